/*
 * Builds a landscape pole-analysis report as a MigraDoc document and tells the host which poles
 * and pole types it can handle. CreateReport must run first, because it sets cPPLMain and a fresh
 * cDocument that every later call writes into. Each AddPole call then appends a section with
 * tables built through CreateTable, AddRow and FinalizeTable, which share cCurrentTable as the
 * table being filled. Multi-leg FEM load info is reported leg by leg, switching LegBeingProcessed
 * and refreshing capacity utilization as it goes; other load info is reported once. GetReport
 * hands back the document and Reset drops it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MigraDocCore.DocumentObjectModel;
using System.Data;
using System.Drawing;
using LanlaNex;
using MigraDocCore.DocumentObjectModel.Tables;
using System.IO;
using System.Runtime.InteropServices;
using PPL_CorvusImageViewer;

namespace MisaNia
{
    public partial class Report : ReportTemplate
    {
        /// <summary>
        /// Builds a 24-column summary grid. The label/value spans in every row add up to 24, e.g.
        /// the first row is 2+4+4+2+3+3+3+3. Any edit to one cell's span needs a matching change
        /// elsewhere in that row.
        /// </summary>
        private void GO95summaryTable(ReportItems.ReportParameters ReportParameters, PPLPole pPole)
        {
            // Species is the default; the first matching pole-type branch below replaces the label
            // and value, and any other pole type keeps species.
            string tempLabel = "Species:";
            string tempValue = ReportParameters.Pole_Species;

            if (pPole is PPLConcretePole)
            {
                tempLabel = "Material:";
                tempValue = "Concrete";
            }
            else if (pPole is PPLCompositePole)
            {
                tempLabel = "Material:";
                tempValue = "Composite (";
                // Composite and steel poles append the pole's "Mount" value in parentheses, giving
                // "Composite (<mount>)" or "Steel (<mount>)".
                tempValue += pPole.GetValueAndConvertToString("Mount") + ")";
            }
            else if (pPole is PPLSegmentedPole)
            {
                tempLabel = "Construction:";
                tempValue = "Segmented";
            }
            else if (pPole is PPLSteelPole)
            {
                tempLabel = "Material:";
                tempValue = "Steel (";
                tempValue += pPole.GetValueAndConvertToString("Mount") + ")";
            }

            // The page width is split into 24 equal columns, and the integer passed to each Cell
            // call spans that many of them.
            CreateTable(ReportFont.cPageWidth, 24);
            // The table gets a clone of SmallFont, so it holds its own Font object rather than
            // SmallFont itself.
            cCurrentTable.Format.Font = SmallFont.Clone();

            // IDs, codes and the length/class text go through CellStrictString, so MakeCell never
            // turns a long numeric-looking value into scientific notation. A pole number such as
            // "123456789" stays as typed.
            AddRow(Cell("Pole Num: ", 2, JustifyLeft),
                CellStrictString(ReportParameters.Pole_ID, 4, Yellow, JustifyRight),
                Cell("Pole Length / Class:", 4, JustifyLeft),
                CellStrictString((ReportParameters.Pole_Actual_length).ToString("0.###") + " / " + ReportParameters.Pole_Class, (2), Yellow, JustifyRight),
                Cell("Code:", 3, JustifyLeft), CellStrictString(ReportParameters.Pole_Code, (3), Yellow, JustifyRight),
                Cell("Structure Type:", 3, JustifyLeft), CellStrictString(ReportParameters.Pole_Structure_Type, (3), Yellow, JustifyRight));

            // Rows two to seven each open with one auxiliary data label and its value in a 3+3
            // span.
            AddRow(Cell(ReportParameters.Pole_Aux_Data_1_Label, (3), JustifyLeft),
                CellStrictString(ReportParameters.Pole_Aux_Data_1, (3), Yellow, JustifyRight),
                Cell(tempLabel, (2), JustifyLeft), Cell(tempValue, (4), Yellow, JustifyRight),
                Cell("GO 95 Rule:", (2), JustifyLeft), CellStrictString(ReportParameters.Pole_Installation_Or_Replacement, (4), Yellow, JustifyRight),
                Cell("Pole Strength Factor:", (4), JustifyLeft), CellStrictString((ReportParameters.Pole_Strength_Factor).ToString("0.00"), (2), Yellow, JustifyRight));

            AddRow(Cell(ReportParameters.Pole_Aux_Data_2_Label, (3), JustifyLeft),
                CellStrictString(ReportParameters.Pole_Aux_Data_2, (3), Yellow, JustifyRight),
                Cell("Setting Depth (" + ReportParameters.Units_Len_Large_Abrev + "):", (4), JustifyLeft),
                Cell((ReportParameters.Pole_SettingDepth).ToString("0.00"), (2), Yellow, JustifyRight),
                Cell("Contstruction Grade:", (4), JustifyLeft), Cell(ReportParameters.Pole_Construction_Grade, (2), Yellow, JustifyRight),
                Cell("Transverse Wind LF:", (4), JustifyLeft),
                Cell((ReportParameters.Pole_Transverse_Wind_Load_Factor).ToString("0.00"), (2), Yellow, JustifyRight));

            AddRow(Cell(ReportParameters.Pole_Aux_Data_3_Label, (3), JustifyLeft),
                CellStrictString(ReportParameters.Pole_Aux_Data_3, (3), Yellow, JustifyRight),
                Cell("G/L Circumference (" + ReportParameters.Units_Len_Small_Abrev + "):", (4), JustifyLeft),
                Cell((ReportParameters.Pole_Circum_GL_Applied).ToString("0.00"), (2), Yellow, JustifyRight),
                Cell("Loading District:", (4), JustifyLeft),
                Cell(ReportParameters.Pole_Loading_District, (2), Yellow, JustifyRight),
                Cell("Wire Tension LF:", (4), JustifyLeft),
                Cell((ReportParameters.Pole_Wire_Tension_Load_Factor).ToString("0.00"), (2), Yellow, JustifyRight));

            AddRow(Cell(ReportParameters.Pole_Aux_Data_4_Label, (3), JustifyLeft),
                CellStrictString(ReportParameters.Pole_Aux_Data_4, (3), Yellow, JustifyRight),
                Cell("G/L Fiber Stress (" + ReportParameters.Units_Press_Small + "):", (4), JustifyLeft),
                Cell((ReportParameters.Pole_Fiber_MOR_At_GL).ToString("N0"), (2), Yellow, JustifyRight),
                Cell("Ice Thickness (" + ReportParameters.Units_Len_Tiny_Abrev + "):", (4), JustifyLeft),
                Cell((ReportParameters.Pole_Ice_Thickness).ToString("0.00"), (2), Yellow, JustifyRight),
                Cell("Vertical LF:", (4), JustifyLeft),
                Cell((ReportParameters.Pole_Vertical_Load_Factor).ToString("0.00"), (2), Yellow, JustifyRight));

            AddRow(Cell(ReportParameters.Pole_Aux_Data_5_Label, (3), JustifyLeft),
                CellStrictString(ReportParameters.Pole_Aux_Data_5, (3), Yellow, JustifyRight),
                Cell("Allowable Stress (" + ReportParameters.Units_Press_Small + "):", (4), JustifyLeft),
                Cell((ReportParameters.Pole_Allowable_Stress_GL).ToString("N0"), (2), Yellow, JustifyRight),
                Cell("Wind Speed (" + ReportParameters.Units_Vel_Abrev + "):", (4), JustifyLeft),
                Cell((ReportParameters.Pole_Wind_Speed_Applied).ToString("0.00"), (2), Yellow, JustifyRight),
                Cell("Bending Factor of Safety:", (4), JustifyLeft),
                Cell((ReportParameters.Pole_Factor_Of_Safety).ToString("0.00"), (2), Yellow, JustifyRight));

            AddRow(Cell(ReportParameters.Pole_Aux_Data_6_Label, (3), JustifyLeft),
                CellStrictString(ReportParameters.Pole_Aux_Data_6, (3), Yellow, JustifyRight),
                Cell("Fiber Stress Ht. Reduc:", (4), JustifyLeft),
                Cell(ReportParameters.Pole_ANSI_FSR_Applied, (2), Yellow, JustifyRight),
                Cell("Wind Pressure (" + ReportParameters.Units_Press_Large + "):", (4), JustifyLeft),
                Cell((ReportParameters.Pole_Wind_Pressure).ToString("0.00"), (2), Yellow, JustifyRight),
                Cell("Vertical Factor of Safety:", (4), JustifyLeft),
                Cell((ReportParameters.Pole_Vertical_Factor_Of_Safety).ToString("0.00"), (2), Yellow, JustifyRight));

            // The latitude/longitude row is added only when a main structure exists and sits
            // directly under a ground line; otherwise the table ends after seven rows.
            PPLPole tempMain = cPPLMain.GetMainStructure();

            if (tempMain != null && tempMain.Parent is PPLGroundLine)
            {
                // The GeoLocation is disposed in the finally block, so it is released even if
                // copying the coordinate or adding the row throws.
                GeoLocation tempLocation = new GeoLocation();

                try
                {
                    // Copies the ground line's pole location into the GeoLocation; its Latitude,
                    // Longitude and Elevation properties are then read for display.
                    tempLocation.cCoordinate.Copy((tempMain.Parent as PPLGroundLine).cPoleLocation);

                    AddRow(
                        Cell("Latitude:", (3), JustifyLeft),
                        Cell(tempLocation.Latitude, (6), Yellow, JustifyRight),
                        Cell("Longitude:", (3), JustifyLeft),
                        Cell(tempLocation.Longitude, (6), Yellow, JustifyRight),
                        Cell("Elevation:", (3), JustifyLeft),
                        Cell(tempLocation.Elevation, (3), Yellow, JustifyRight)
                    );
                }
                finally
                {
                    if (tempLocation != null)
                    {
                        tempLocation.Dispose();
                    }
                }
            }

            // Inner grid lines are hidden, then SetEdge draws one 1-point black box from column 0,
            // row 0 across every column and row, framing the table as a whole.
            cCurrentTable.Borders.Visible = false;

            cCurrentTable.SetEdge(0, 0, cCurrentTable.Columns.Count, cCurrentTable.Rows.Count,
                Edge.Box, BorderStyle.Single, Unit.FromPoint(1), Colors.Black);

            // A 0.03 inch top and bottom padding is applied table-wide so the small-font rows do
            // not touch each other.
            cCurrentTable.BottomPadding = Unit.FromInch(0.03);
            cCurrentTable.TopPadding = Unit.FromInch(0.03);

            //end the table.
            FinalizeTable();

            //next table will be on a new line
            cDocument.LastSection.AddParagraph("\n");
         }

        /// <summary>
        /// Reports the number of subtypes the host can offer; Name below maps each SubtypeIndex to
        /// a display title.
        /// </summary>
        public override int SubtypesCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// INTEGRATED marks the report as driven by CreateReport and AddPole rather than by
        /// ShowReport, which throws for this report.
        /// </summary>
        public override LanlaNex.ReportTemplate.REPORT_TYPE Type
        {
            get { return LanlaNex.ReportTemplate.REPORT_TYPE.INTEGRATED; }
        }

        public override string Name
        {
            get
            {
                // Indexes 0 and 2 are the summary variants and 1 and 3 the full reports; AddPole
                // uses the same indexes to decide where to stop.
                switch (SubtypeIndex)
                {
                    case 0: return "Analysis Summary";
                    case 1: return "Analysis Report";
                    case 2: return "GO95 Analysis Summary";
                    case 3: return "GO95 Analysis Report";
                }
                // Any index not matched by the switch falls back to the plain "Analysis Report"
                // title.
                return "Analysis Report";
            }
        }

        /// <summary>
        /// Descibe the report for tool tips.
        /// </summary>
        public override string Description
        {
            get { return Name; }
        }

        /// <summary>
        /// Should just return the human readable name.
        /// </summary>
        /// <returns>Name</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// A filtered report never applies; otherwise every pole except a lattice structure does.
        /// </summary>
        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole)
        {
            if (Filtered)
            {
                return false;
            }

            if (pPole is PPLLatticeStructure)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tests a potential report against the info currently loaded into the Main GUI Form. 
        /// Implement this function to make an internal determination of whether this report 
        /// applies to this type of pole or PLA.
        /// </summary>
        /// <param name="pType">type of the pole</param>
        /// <returns>True if it is applicable</returns>
        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            // Same filter rule as IsApplicable, but keyed on the pole type enum, with GENERIC
            // excluded instead of lattice structures.
            if (Filtered)
            {
                return false;
            }

            if (pType == PPLMain.POLE_TYPE.GENERIC)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Should create the report initializing data structures to be shown
        /// later.  Usually called by the GUI when the user has selected
        /// this report from a list.  Base implementation will call ShowReport
        /// </summary>
        /// <param name="pPPLMain">public data to Main</param>
        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            // Stores the main data object and starts an empty Document; AddPole, CreateTable and
            // GetReport all rely on these two fields.
            cPPLMain = pPPLMain;
            cDocument = new Document();

            // Setting the Normal style's font gives every paragraph and table without its own font
            // the standard report font.
            Style style = cDocument.Styles["Normal"];

            style.Font = this.StandardFont.Clone();
        }

        /// <summary>
        /// This is the core function of building the report and
        /// should be called after CreateReport is called and 
        /// overridden by the subclasses.
        /// </summary>
        /// <param name="pPole">data to print</param>
        /// <param name="pPoleName">pole name</param>
        public override void AddPole(PPLPole pPole, string pPoleName)
        {
            // Every AddPole call adds its own section, so each pole gets separate page setup and
            // starts on a new page.
            Section tempSection = cDocument.AddSection();

            cPPLMain.AddLogoToReport(cDocument);
            // Letter-size dimensions with Landscape orientation give an 11 by 8.5 inch printed
            // page; the narrow side margins leave room for the 24-column tables.
            tempSection.PageSetup.PageWidth = Unit.FromInch(8.5);
            tempSection.PageSetup.PageHeight = Unit.FromInch(11.0);
            tempSection.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Landscape;
            tempSection.PageSetup.TopMargin = new Unit(0.6, UnitType.Inch);
            tempSection.PageSetup.LeftMargin = new Unit(0.25, UnitType.Inch);
            tempSection.PageSetup.RightMargin = new Unit(0.25, UnitType.Inch);
            tempSection.PageSetup.BottomMargin = Unit.FromInch(0.50);

            tempSection.AddParagraph("\n");

            //create summary table for the pole on the first pages
            string temp = cPPLMain.ReportingLoadedPolePath;

            try
            {
                temp = System.IO.Path.GetFileName(temp);
            }
            catch (Exception)
            {
            }

            // The load info type picks the layout: multi-pole FEM results are reported leg by leg,
            // and anything else goes through the single-pole branch.
            PoleLoadInfo tempLoadInfo = cPPLMain.CurrentPoleLoadInfo;

            ReportItems tempItems;
            ReportItems.ReportParameters tempReportParameters;

            if (tempLoadInfo is PoleLoadInfoMultiPoleFEM)
            {
                PoleLoadInfoMultiPoleFEM tempMulti = tempLoadInfo as PoleLoadInfoMultiPoleFEM;

                List<ReportItems> tempItems2 = new List<ReportItems>();

                // The leg that was current is saved because the loop below switches
                // LegBeingProcessed for every leg, and it is restored afterwards.
                PPLPole tempBeingProcessed = tempMulti.LegBeingProcessed;

                int tempMainIndex = 0;
     
                bool tempFirst = true;

                ReportItems tempItem;
                ReportItems.ReportParameters tempParam;

                foreach (PPLPole tempLeg in tempMulti.cLegs)
                {
                    // The current leg is switched before its ReportItems is built, so shared state
                    // on the load info refers to the leg being reported.
                    tempMulti.LegBeingProcessed = tempLeg;

                    tempItem = new ReportItems(tempMulti.cLegInfos[tempLeg], cPPLMain, temp);

                    tempParam = tempItem.cReportParameters;

                    tempItems2.Add(tempItem);

                    // Records the list position of the originally current leg. If no leg matches,
                    // the index stays 0 and the first leg's parameters drive the image and
                    // utilization table.
                    if (tempLeg == tempBeingProcessed)
                    {
                        tempMainIndex = tempItems2.Count - 1;
                    }

                    // Styles and headers are set once, from the first leg's parameters; the true
                    // flag is passed only on this multi-leg path.
                    if (tempFirst)
                    {
                        SetDocumentStyles();
                        AddHeadersAndFooters(tempParam, true);
                        tempFirst = false;
                    }

                    // One summary table per leg, in cLegs order, all placed before the images.
                    AddSummaryTable(tempParam, tempLeg);
                }

                tempMulti.LegBeingProcessed = tempBeingProcessed;

                // Capacity utilization is refreshed with the original leg restored, so the images
                // and utilization table reflect that leg.
                cPPLMain.cCapReport.ShowPoleCapacityUtilization(tempLoadInfo);

                AddImagesAndCapUtilizationTable(tempBeingProcessed, tempItems2[tempMainIndex].cReportParameters);

                // Two passes over the legs put every guy/anchor table before any notes. With legs
                // A and B the order is A guy, B guy, A notes, B notes.
                for (int j = 0; j < 2; j++)
                {
                    for (int i = 0; i < tempMulti.cLegs.Count; i++)
                    {
                        PPLPole tempLeg = tempMulti.cLegs[i];

                        tempMulti.LegBeingProcessed = tempLeg;

                        // Refreshes capacity utilization for each leg before its tables, since
                        // LegBeingProcessed has just changed.
                        cPPLMain.cCapReport.ShowPoleCapacityUtilization(tempLoadInfo);

                        ReportItems tempItem3 = tempItems2[i];

                        ReportItems.ReportParameters tempParam3 = tempItem3.cReportParameters;

                        switch (j)
                        {
                            case 0:
                                {
                                    AddGuyAndAnchorTable(tempItem3.cDataSet.Tables["Anchor"], tempItem3.cDataSet.Tables["Guy"],
                                        tempItem3.cDataSet.Tables["Strut"], tempParam3);
                                    break;
                                }

                            case 1:
                                {
                                    AddNotes(tempItem3.cDataSet.Tables["Element"]);
                                    break;
                                }
                        }
                    }
                }

                // The summary variants stop here after a final capacity refresh, leaving the
                // refresh for the leg that was current last.
                if (SubtypeIndex == 0 || SubtypeIndex == 2)
                {
                    cPPLMain.cCapReport.ShowPoleCapacityUtilization(tempLoadInfo);
                    return;
                }

                // The full variants add detailed tables per leg. Each ReportItems here is built
                // from the shared load info with the leg switched, rather than from cLegInfos.
                foreach (PPLPole tempLeg3 in tempMulti.cLegs)
                {
                    tempMulti.LegBeingProcessed = tempLeg3;

                    cPPLMain.cCapReport.ShowPoleCapacityUtilization(tempLoadInfo);

                    tempItems = new ReportItems(tempLoadInfo, cPPLMain, temp);

                    tempReportParameters = tempItems.cReportParameters;

                    AddGroundLineLoadSummary(tempItems.cDataSet.Tables["Element"], tempReportParameters);

                    AddLoadSummaryByOwner(tempItems.cDataSet.Tables["Element"], tempReportParameters);

                    AddDetailedLoadTables(tempItems.cDataSet.Tables["Element"], tempReportParameters);

                    AddGuyDetailTable(tempItems.cDataSet.Tables["Guy"], tempReportParameters);

                    AddGuyLoadAndReactions(tempItems.cDataSet.Tables["Guy"], tempReportParameters);

                    AddGuyAnchorRodLoadSummary(tempItems.cDataSet.Tables["Anchor"], tempReportParameters);

                    // The buckling section is added only for wood legs; other leg types skip it.
                    if (tempLeg3 is PPLWoodPole)
                    {
                        AddPoleBuckling(tempReportParameters);
                    }
                }

                // After the loop LegBeingProcessed is the last leg, and this last refresh runs
                // with that leg current.
                cPPLMain.cCapReport.ShowPoleCapacityUtilization(tempLoadInfo);
            }
            else
            {
                // Single-pole path: items are built once from the load info, and the same
                // parameters feed every table.
                tempItems = new ReportItems(tempLoadInfo, cPPLMain, temp);

                tempReportParameters = tempItems.cReportParameters;

                SetDocumentStyles();

                AddHeadersAndFooters(tempReportParameters, false);

                AddSummaryTable(tempReportParameters, pPole);

                AddImagesAndCapUtilizationTable(pPole, tempReportParameters);

                AddGuyAndAnchorTable(tempItems.cDataSet.Tables["Anchor"], tempItems.cDataSet.Tables["Guy"],
                    tempItems.cDataSet.Tables["Strut"], tempReportParameters);

                // Summary variants end after the guy and anchor table. The full variants continue
                // with load and guy detail, then put the notes last, whereas the multi-leg path
                // puts notes before its detailed tables.
                if (SubtypeIndex == 0 || SubtypeIndex == 2)
                {
                    return;
                }

                AddGroundLineLoadSummary(tempItems.cDataSet.Tables["Element"], tempReportParameters);

                AddLoadSummaryByOwner(tempItems.cDataSet.Tables["Element"], tempReportParameters);

                AddDetailedLoadTables(tempItems.cDataSet.Tables["Element"], tempReportParameters);

                AddGuyDetailTable(tempItems.cDataSet.Tables["Guy"], tempReportParameters);

                AddGuyLoadAndReactions(tempItems.cDataSet.Tables["Guy"], tempReportParameters);

                AddGuyAnchorRodLoadSummary(tempItems.cDataSet.Tables["Anchor"], tempReportParameters);

                if (pPole is PPLWoodPole)
                {
                    AddPoleBuckling(tempReportParameters);
                }

                AddNotes(tempItems.cDataSet.Tables["Element"]);
            }
        }

        /// <summary>
        /// This function will return a MigraDoc report constructed by the previous functions.
        /// </summary>
        /// <returns>MigraDoc Report</returns>
        public override Document GetReport()
        {
            // Returns the document built so far; after Reset it is null until CreateReport runs
            // again.
            return cDocument;
        }

        /// <summary>
        /// This is an example of a standalone report.  CreateReport may
        /// return before this function is called.  This function should call
        /// CreateReport on the data.  If you are implementing a standalone
        /// report override this function.  The base implementation throws
        /// a NotImplementedError cause it cannot know how to create a report
        /// without data.  The base class will show a PDF file containing the report.
        /// </summary>
        /// <param name="pPPLMain">public data to Main</param>
        /// <param name="pPole">Pole data</param>
        public override void ShowReport(PPLMain pPPLMain, PPLPole pPole)
        {
            // Standalone display is not offered; the host is expected to use CreateReport, AddPole
            // and GetReport instead.
            throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
        }

        /// <summary>
        /// Cleanup data to be called after attempting to show report even if
        /// it fails.  This allows resetting for multiple use reports maybe
        /// eliminating the need to have a CreateReport method.
        /// </summary>
        public override void Reset()
        {
            // Clearing both fields means CreateReport must be called again before AddPole,
            // CreateTable or GetReport can be used.
            cPPLMain = null;
            cDocument = null;
        }

        /// <summary>
        /// Recursive search for ALL the notes attached to pElem and 
        /// its all its children.
        /// </summary>
        /// <param name="pElem">Element to start search at</param>
        /// <param name="pNotes">list of notes to add notes to</param>
        private void GetNotes(PPLElement pElem, List<PPLNotes> pNotes)
        {
            // Depth-first, pre-order walk: a notes element is added before anything beneath it,
            // and pNotes must be a non-null list the caller owns.
            if (pElem is PPLNotes)
            {
                pNotes.Add(pElem as PPLNotes);
            }

            foreach (PPLElement tempElem in pElem.Children)
            {
                GetNotes(tempElem, pNotes);
            }
        }

        /// <summary>
        /// Cleans a name that is an attribute of a pole for printing
        /// in a report or panel.ie. UltimateMOR becomes Ultimate MOR
        /// </summary>
        /// <param name="pLabel"></param>
        /// <returns></returns>
        private string ScrubLabel(string pLabel)
        {
            // tempFirst means the previous character was the start, a separator or a capital,
            // which suppresses the extra space. Tracing "UltimateMOR": 'U' is appended, lower-case
            // letters clear the flag, 'M' gets a space before it, and 'O' and 'R' follow with
            // none, giving "Ultimate MOR".
            bool tempFirst = true;
            StringBuilder tempBuilder = new StringBuilder();

            foreach (char tempChar in pLabel)
            {
                // Spaces and underscores both become one space, so "Pole_ID" becomes "Pole ID"
                // with no second space before 'I'.
                if (tempChar == ' ' || tempChar == '_')
                {
                    tempBuilder.Append(' ');
                    tempFirst = true;
                    continue;
                }
                else if ((int)tempChar >= (int)'A' && (int)tempChar <= (int)'Z')
                {
                    if (!tempFirst)
                    {
                        tempBuilder.Append(' ');
                    }

                    tempBuilder.Append(tempChar);
                    tempFirst = true;
                    continue;
                }

                tempBuilder.Append(tempChar);
                tempFirst = false;
            }

            return tempBuilder.ToString();
        }

        /// <summary>
        /// Create the Jpg file to be added to the report and return the file path
        /// </summary>
        /// <returns>Returns "" if there's an error creating the image</returns>
        private string PoleImage()
        {
            // The image always goes to one fixed name in the temp folder, so each call replaces
            // the previous image; a failed delete is ignored.
            string tempFile = Path.GetTempPath() + "OCalc_Pole_Image.jpg";

            try
            {
                PPLMain.FileDelete(tempFile);
            }
            catch
            { }

            // Only the first pole image is used, and it is drawn into a 480 by 480 pixel square
            // whatever its original aspect ratio.
            int tempIndex = 0;
            int tempWidth = 480;
            int tempHeight = 480;

            RectangleF tempRFPixel = new RectangleF(0, 0, tempWidth, tempHeight);

            PPLPole tempLeg = cPPLMain.GetPole();

            if (tempLeg != null)
            {
                // A pole with no images returns an empty string at once.
                if (tempLeg.cImages.cImages.Count > tempIndex)
                {
                    PPLPole.PoleImageSet.PoleImage tempPoleImage = tempLeg.cImages.cImages[tempIndex];

                    using (System.Drawing.Image tempImg = CorvusBitmap.FromFile(tempPoleImage.cImagePath))
                    {
                        // The calibration file sits beside the image with the extension swapped,
                        // e.g. "pole1.jpg" pairs with "pole1.imcl".
                        int i = tempPoleImage.cImagePath.LastIndexOf('.');

                        string tempCalibrationFile = tempPoleImage.cImagePath.Substring(0, i) + ".imcl";

                        if (File.Exists(tempCalibrationFile))
                        {
                            try
                            {
                                using (StreamReader tempSr = new StreamReader(tempCalibrationFile))
                                {
                                    // Only the first line is read; a line of 6 or 8
                                    // comma-separated fields is accepted, and its first six are
                                    // read as the up, left and right points.
                                    string tempLoadCalStr = tempSr.ReadLine();
                                    string[] tempLoadCalStrArr = tempLoadCalStr.Split(',');

                                    if (tempLoadCalStrArr.Length == 6 || tempLoadCalStrArr.Length == 8)
                                    {
                                        PointF tempUp = new PointF();
                                        PointF tempLeft = new PointF();
                                        PointF tempRight = new PointF();

                                        tempUp.X = (float)Convert.ToDouble(tempLoadCalStrArr[0]);
                                        tempUp.Y = (float)Convert.ToDouble(tempLoadCalStrArr[1]);
                                        tempLeft.X = (float)Convert.ToDouble(tempLoadCalStrArr[2]);
                                        tempLeft.Y = (float)Convert.ToDouble(tempLoadCalStrArr[3]);
                                        tempRight.X = (float)Convert.ToDouble(tempLoadCalStrArr[4]);
                                        tempRight.Y = (float)Convert.ToDouble(tempLoadCalStrArr[5]);

                                        // The rotation comes from signs, checked in order: a
                                        // negative up X gives 90, else a negative up Y gives 180,
                                        // else a negative right X gives 270, else none. A line
                                        // starting "-1,0" rotates by 90.
                                        int tempAngle = 0;

                                        if (tempUp.X < 0)
                                        {
                                            tempAngle = 90;
                                        }
                                        else if (tempUp.Y < 0)
                                        {
                                            tempAngle = 180;
                                        }
                                        else if (tempRight.X < 0)
                                        {
                                            tempAngle = 270;
                                        }

                                        switch (tempAngle)
                                        {
                                            case 90:
                                                {
                                                    tempImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                                    break;
                                                }

                                            case 180:
                                                {
                                                    tempImg.RotateFlip(RotateFlipType.Rotate180FlipNone);
                                                    break;
                                                }

                                            case 270:
                                                {
                                                    tempImg.RotateFlip(RotateFlipType.Rotate270FlipNone);
                                                    break;
                                                }
                                        }
                                    }
                                }
                            }
                            catch
                            { }
                        }

                        // The image, rotated or not, is stretched onto the 480 by 480 bitmap and
                        // saved as JPEG; any drawing or saving error returns an empty string.
                        using (Bitmap tempBitmap = new Bitmap((int)tempRFPixel.Width, (int)tempRFPixel.Height))
                        {
                            try
                            {
                                using (Graphics tempG = Graphics.FromImage(tempBitmap))
                                {
                                    if (tempImg != null)
                                    {
                                        tempG.DrawImage(tempImg, 0, 0, tempWidth, tempHeight);

                                        tempBitmap.Save(tempFile, System.Drawing.Imaging.ImageFormat.Jpeg);
                                    }
                                }
                            }
                            catch
                            {
                                return "";
                            }
                        }
                    }
                }
                else
                {
                    return "";
                }
            }

            // The path is returned only if the file is on disk; callers treat an empty string as
            // no image.
            if (File.Exists(tempFile))
            {
                return tempFile;
            }

            return "";
        }

        /// <summary>
        /// Utility function used to create cells for a table.
        /// Just create lists of cell declarations and pass them 
        /// to AddRow to add them to a table.
        /// </summary>
        /// <param name="pParams">
        /// Attributes for a cell.  this function will look at each one and if it is:
        ///         An int will declare how many columns this cell should span
        ///         A string will create a cell with the text of that string
        ///         A Color will set the cell background to that color
        ///         A ParagraphAlignment will determine the justification of the text
        /// </param>
        /// <returns>A new cell defined with the given parameters</returns>
        private CellDefinition Cell(params object[] pParams)
        {
            // Cell may reformat long numeric strings, while CellStrictString keeps text exactly as
            // given.
            return MakeCell(pParams, false);
        }

        private CellDefinition CellStrictString(params object[] pParams)
        {
            return MakeCell(pParams, true);
        }

        /// <summary>
        /// Each cell starts with a span of 1. Arguments are matched by runtime type, a later
        /// argument of the same type overrides an earlier one, and arguments of any other type are
        /// ignored.
        /// </summary>
        private CellDefinition MakeCell(object[] pParams, bool pStrictString)
        {
            CellDefinition tempCell = new CellDefinition(1);

            foreach (object tempParam in pParams)
            {
                if (tempParam is int)
                {
                    tempCell.cWidthInCells = (int)tempParam;
                }
                else if (tempParam is string)
                {
                    double tempTest = 0;

                    string tempTheString = (string)tempParam;

                    // A non-strict string longer than 8 characters that parses as a double is
                    // shown in scientific notation. "123456.789" becomes "1.23e+5", while a
                    // negative such as "-123456.78" keeps one decimal, "-1.2e+5".
                    if (tempTheString.Length > 8 && !pStrictString && double.TryParse(tempTheString, out tempTest))
                    {
                        if (tempTest < 0)
                        {
                            tempTheString = tempTest.ToString("0.0e+0");
                        }
                        else
                        {
                            tempTheString = tempTest.ToString("0.00e+0");
                        }
                    }

                    tempCell.cText = tempTheString;
                }
                else if (tempParam is MigraDocCore.DocumentObjectModel.Color)
                {
                    tempCell.cBackgroundColor = (MigraDocCore.DocumentObjectModel.Color)tempParam;
                }
                else if (tempParam is ParagraphAlignment)
                {
                    tempCell.cAllignment = (ParagraphAlignment)tempParam;
                }
                else if (tempParam is MigraDocCore.DocumentObjectModel.Font)
                {
                    tempCell.cFont = (MigraDocCore.DocumentObjectModel.Font)tempParam;
                }
                else if (tempParam is FontModifier)
                {
                    FontModifier tempFM = (FontModifier)tempParam;
                    tempCell.cFontBold = tempFM.cFontBold;
                    tempCell.cFontUnderline = tempFM.cFontUnderline;
                    tempCell.cFontItalic = tempFM.cFontUnderline;
                }
                else if (tempParam is TextColor)
                {
                    // TextColor is a wrapper type, so the text color is matched separately from
                    // the background Color argument.
                    tempCell.cTextColor = ((TextColor)tempParam).cColor;
                }
            }

            return tempCell;
        }

        /// <summary>
        /// Use this function to add a table to the report.
        /// You can then call AddRow many times for each
        /// row in the table.  Do not declare a table
        /// inside another table.  Call FinalizeTable
        /// to wrap up and add this table to the report.
        /// </summary>
        /// <param name="pWidth">Width in inches of the entire table</param>
        /// <param name="pColumns">The number of columns this table will have</param>
        private void CreateTable(double pWidth, int pColumns)
        {
            // The table is added to the document's last section, so CreateReport and the
            // AddSection in AddPole must have run first.
            cCurrentTable = cDocument.LastSection.AddTable();

            for (int i = 0; i < pColumns; i++)
            {
                // Columns share the width equally; a 10 inch table with 24 columns gets columns of
                // about 0.417 inch.
                cCurrentTable.AddColumn(new Unit(pWidth / pColumns, UnitType.Inch));
            }
        }

        /// <summary>
        /// Finalizes a table being created to be added to the report.
        /// </summary>
        /// <param name="pKeepWith">hints to keep your table
        /// with that number of rows;
        /// be carefull cause keep with may create another blank page!</param>
        private void FinalizeTable(int pKeepWith = 20)
        {
            // KeepWith on the first row is capped at the row count minus one. A 7-row table with
            // the default 20 gets 6, so the whole table is kept on one page.
            cCurrentTable.Rows[0].KeepWith = (Math.Min(pKeepWith, cCurrentTable.Rows.Count - 1));

            // Clearing cCurrentTable ends the table, so the next CreateTable starts a new one
            // rather than adding rows here.
            cCurrentTable = null;
        }
    }
}
