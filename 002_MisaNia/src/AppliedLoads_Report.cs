/*
 * Builds the "Applied Loads Summary" dashboard report as a MigraDoc document, one section of
 * content per pole. CreateReport must run first: it stores the PPLMain, creates the document with
 * the standard header and draws a blue rule under it. AddPole then reads the current pole's load
 * info and writes a four-column table of force summaries, highest load first, in metric or
 * imperial units. Below the table it adds a ZedGraph chart of the load heights, rendered to a
 * temporary JPEG and embedded as an image. The table helpers share cCurrentTable and cCurrentRow
 * and must be called in order: CreateTable, then AddRow with Cell definitions, then FinalizeTable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ZedGraph;
using PPL_CorvusImageViewer;
using LanlaNex;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using Color = MigraDocCore.DocumentObjectModel.Color;
using Font = MigraDocCore.DocumentObjectModel.Font;
using Image = System.Drawing.Image;
using OCalcLE_Engine;

namespace MisaNia
{
    /// <summary>
    /// Shared page and font constants; the fields are static and writable, so a change here affects
    /// every Report instance and every table width derived from cPageWidth.
    /// </summary>
    public static class ReportFont
    {
        //Page Setup
        public static double cPageWidth = 6.5;      //Print Area Horizontal Size  = 8.5 - 1.00 - 1.00

        //Font-Setup
        public static string cFontName = "Arial";
        /// <summary>
        /// The large size feeds StandardFont and the small size feeds SmallFont, which AddPole
        /// applies to each load table.
        /// </summary>
        public static Unit cFontSizeLarge = Unit.FromPoint(9.75);
        public static Unit cFontSizeSmall = Unit.FromPoint(7.85);
    }

    /// <summary>
    /// Dashboard report whose document is built incrementally: CreateReport, then AddPole once per
    /// pole, then GetReport.
    /// </summary>
    public class Report : ReportTemplate
    {
        public Report() : base() { }
        private Color Yellow = Colors.LightYellow;
        private Color White = Colors.White;

        private ParagraphAlignment JustifyLeft = ParagraphAlignment.Left;
        private ParagraphAlignment JustifyRight = ParagraphAlignment.Right;
        private ParagraphAlignment JustifyCenter = ParagraphAlignment.Center;

        /// <summary>
        /// SmallFont is cloned when assigned to a table, so table-level edits do not change this
        /// shared instance.
        /// </summary>
        private Font SmallFont = new Font(ReportFont.cFontName, ReportFont.cFontSizeSmall);
        private Font StandardFont = new Font(ReportFont.cFontName, ReportFont.cFontSizeLarge);
        /// <summary>
        /// Passed to Cell to turn on bold only; underline and italic are set to false at the same
        /// time.
        /// </summary>
        private FontModifier Bold = new FontModifier(true, false, false);

        /// <summary>
        /// Set by CreateReport and cleared by Reset; AddPole and the table helpers dereference it,
        /// so calling them outside that window throws NullReferenceException.
        /// </summary>
        private Document cDocument;
        private PPLMain cPPLMain;

        private Unit cMaxRowHeight = 0;
        /// <summary>
        /// Table under construction; non-null only between CreateTable and FinalizeTable, and
        /// AddRow requires it.
        /// </summary>
        private Table cCurrentTable;
        /// <summary>
        /// Last row created by AddRow, indexed by column when the cells are filled.
        /// </summary>
        private Row cCurrentRow;
        private int cIndentStore = 0;

        public override int SubtypesCount { get { return 0; } }
        /// <summary>
        /// As a DASHBOARD report its content comes from GetReport, which is why ShowReport throws.
        /// </summary>
        public override REPORT_TYPE Type { get { return REPORT_TYPE.DASHBOARD;  } }
        public override string Name { get { return "Applied Loads Summary"; } }
        public override string Description { get { return this.Name; } }
        public override string ToString() { return this.Name; }
        /// <summary>
        /// Ignores both arguments; the only test is the Filtered flag inherited from the base
        /// class.
        /// </summary>
        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole) { 
            if (Filtered)   //pole was filtered out
              return false;
            return true;
        }

        /// <summary>
        /// Same rule as IsApplicable: the pole type plays no part, only Filtered.
        /// </summary>
        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            if (Filtered)   //pole was filtered out
                return false;
            return true;
        }

        //Record the pPPLMain object, and prepare a blank document
        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            cPPLMain = pPPLMain;
            cDocument = new Document();

            // The header creates the section, so the orientation is forced afterwards on both the
            // default setup and that section, whose own PageSetup would otherwise take precedence.
            Section cSection = cPPLMain.BuildStandardReportHeader(cDocument, this.Name, true);

            // Enum.Parse on "Portrait" yields Orientation.Portrait.
            cDocument.DefaultPageSetup.Orientation = (MigraDocCore.DocumentObjectModel.Orientation)(Enum.Parse(typeof(MigraDocCore.DocumentObjectModel.Orientation), "Portrait"));
            cDocument.LastSection.PageSetup.Orientation = (MigraDocCore.DocumentObjectModel.Orientation)(Enum.Parse(typeof(MigraDocCore.DocumentObjectModel.Orientation), "Portrait"));

            //Insert shaded paragraph after date, time and user
            Paragraph p = null;
            // A paragraph holding a newline whose 0.025-inch blue top border draws a rule between
            // the header and the pole content.
            p = cSection.AddParagraph("\n");
            p.Format.Borders.Top.Color = Colors.Blue;
            p.Format.Borders.Top.Width = new Unit(0.025, UnitType.Inch);
        }

        /// <summary>
        /// Called once for each pole, add the pole information.
        /// </summary>
        public override void AddPole(PPLPole pPole, string pPoleName)
        {
            // The load case (cLAC) of this pole's load info drives every force summary below.
            PoleLoadInfo lPoleLoadInfo = cPPLMain.CurrentPoleLoadInfo;

            // Four equal columns, each 6.5 / 4 = 1.625 inches wide.
            CreateTable(ReportFont.cPageWidth, 4);
            cCurrentTable.Format.Font = SmallFont.Clone();
            cCurrentTable.Borders.Visible = true;

            List<ForceSummary> lSummary = new List<ForceSummary>();
            foreach (PPLElement lElem in pPole.Children)
            {
                // Each direct child is summarised together with its descendants; a child is kept
                // only if one of its horizontal forces is nonzero, so a purely vertical load is
                // dropped.
                ForceSummary lForce = lElem.BuildForceSummaryIncludingChildren(lPoleLoadInfo.cLAC, PPLElement.FORCE_SUMMARY_MODE.LAC_CASE_LIMITS_OPTIMIZED);
                if (lForce.ForceAxisA != 0 || lForce.ForceAxisB != 0)
                    lSummary.Add(lForce);
            }
            // Compares f2 to f1, giving descending height: loads at 300, 480 and 120 inches are
            // listed as 480, 300, 120, which orders both the table rows and the chart points.
            lSummary.Sort(delegate(ForceSummary f1, ForceSummary f2) { return f2.cHeightOfForceApplicationAboveGLinInches.CompareTo(f1.cHeightOfForceApplicationAboveGLinInches); });

            // Heights are held in inches and forces in pounds; metric output converts both, while
            // imperial output converts only heights to feet.
            if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
            {
                // The AliceBlue background makes AddRow shade these header cells and force them
                // bold.
                AddRow(Cell("Height (M)", Colors.AliceBlue), Cell("Force A (N)", Colors.AliceBlue), Cell("Force B (N)", Colors.AliceBlue), Cell("Force V (N)", Colors.AliceBlue));
                // "0.##" keeps at most two decimals and drops trailing zeros (3.0 becomes "3"); a
                // result longer than eight characters is turned into scientific notation by Cell,
                // for example "123456.78" becomes "1.23e+5".
                foreach (ForceSummary lForceSummary in lSummary)
                    AddRow(Cell(PPLGridModel.Attribute.InchesToMeters(lForceSummary.cHeightOfForceApplicationAboveGLinInches).ToString("0.##")),
                        Cell(PPLGridModel.Attribute.PoundsToNewtons(lForceSummary.ForceAxisA).ToString("0.##")),
                        Cell(PPLGridModel.Attribute.PoundsToNewtons(lForceSummary.ForceAxisB).ToString("0.##")),
                        Cell(PPLGridModel.Attribute.PoundsToNewtons(lForceSummary.ForceVertical).ToString("0.##")));
            }
            else
            {
                AddRow(Cell("Height (ft)", Colors.AliceBlue), Cell("Force A (lbs)", Colors.AliceBlue), Cell("Force B (lbs)", Colors.AliceBlue), Cell("Force V (lbs)", Colors.AliceBlue));
                foreach (ForceSummary lForceSummary in lSummary)
                    AddRow(Cell(PPLGridModel.Attribute.InchesToFeet(lForceSummary.cHeightOfForceApplicationAboveGLinInches).ToString("0.##")),
                        Cell(lForceSummary.ForceAxisA.ToString("0.##")),
                        Cell(lForceSummary.ForceAxisB.ToString("0.##")),
                        Cell(lForceSummary.ForceVertical.ToString("0.##")));
            }

            // Padding is set before FinalizeTable, because that call clears cCurrentTable.
            cCurrentTable.BottomPadding = Unit.FromInch(0.03);
            cCurrentTable.TopPadding = Unit.FromInch(0.03);
            FinalizeTable();

            // This blank paragraph becomes the section's LastParagraph, which is where the chart
            // image is later inserted, centered below the table.
            cDocument.LastSection.AddParagraph("\n");

            // The control is never shown; it exists only to lay out and render the chart to an
            // image, and the using block disposes it.
            using (ZedGraphControl lGraph = new ZedGraphControl())
            {
                GraphPane lPane = lGraph.GraphPane;
                lPane.CurveList.Clear();
                lPane.Title.Text = "Load Heights";
                lPane.XAxis.Title.Text = " ";
                if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                    lPane.YAxis.Title.Text = "Height Meters";
                else
                    lPane.YAxis.Title.Text = "Height Feet";

                // Resets the pane to automatic scaling before the axes are configured.
                lGraph.RestoreScale(lPane);

                lPane.YAxis.Type = AxisType.Linear;
                // Magnitude 0 with MagAuto and IsUseTenPower off makes tick labels show plain
                // values instead of values scaled by a power of ten.
                lPane.YAxis.Scale.Mag = 0;
                lPane.YAxis.Scale.MagAuto = false;
                lPane.YAxis.Scale.IsUseTenPower = false;
                lPane.XAxis.Type = AxisType.Linear;
                lPane.XAxis.Scale.Mag = 0;
                lPane.XAxis.Scale.MagAuto = false;
                lPane.XAxis.Scale.IsUseTenPower = false;

                lPane.XAxis.MinorGrid.IsVisible = false;
                lPane.YAxis.MinorGrid.IsVisible = false;
                // Every load is plotted at x = 0 at its height, so the points form a vertical
                // column like the pole itself.
                PointPairList lPoints = new PointPairList();
                foreach (ForceSummary ls in lSummary)
                {
                    PointPair lPoint;
                    if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                        lPoint = new PointPair(0, PPLGridModel.Attribute.InchesToMeters(ls.cHeightOfForceApplicationAboveGLinInches));
                    else
                        lPoint = new PointPair(0, PPLGridModel.Attribute.InchesToFeet(ls.cHeightOfForceApplicationAboveGLinInches));
                    lPoints.Add(lPoint);
                }
                // Since the list runs from the highest load down, this ground point closes the
                // line at the bottom.
                lPoints.Add(0, 0);  //One empty point for the x-axis scale, required for proper sizing
                LineItem lCurve1 = lPane.AddCurve("Attachment Points", lPoints, System.Drawing.Color.Blue, SymbolType.Circle);
                lCurve1.Line.Width = 2.0F;
                // The chart is drawn at 640 by 500 pixels; AxisChange recomputes the axis ranges
                // and must follow both the curve and the size.
                lGraph.Width = 640;
                lGraph.Height = 500;
                lGraph.AxisChange();

                Image lImage = lGraph.GetImage();
                // GetTempFileName creates an empty file; appending ".jpg" gives a separate path,
                // and that new path is the one the image is written to.
                string lPath = Path.GetTempFileName() + ".jpg";
                lImage.Save(lPath);

                // Any failure while reading or inserting the image is swallowed, so the pole's
                // table stays in the report without a chart.
                try
                {
                    int width = 0;
                    int height = 0;
                    // The saved file is reopened only to read its pixel size, and the using block
                    // releases the file right away.
                    using (Image tempBMP = CorvusBitmap.FromFile(lPath))
                    {
                        width = tempBMP.Width;
                        height = tempBMP.Height;
                    }

                    Section section = cDocument.LastSection;
                    Paragraph paragraph = section.LastParagraph;

                    double pageWidth = ReportFont.cPageWidth;
                    // 6.5 × 3 / 4 = 4.875 inches; the same value is used as the maximum height.
                    double maxWidth = pageWidth * 3 / 4;
                    double maxHeight = maxWidth;

                    MigraDocCore.DocumentObjectModel.Shapes.Image image = paragraph.AddImage(lPath);
                    paragraph.Format.Alignment = ParagraphAlignment.Center;
                    double scaleX = pageWidth / width;
                    double scaleY = maxHeight / height;
                    // Only the height is fixed, at 4.875 inches.
                    image.Height = new Unit(maxHeight, UnitType.Inch);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns null before CreateReport and after Reset.
        /// </summary>
        public override MigraDocCore.DocumentObjectModel.Document GetReport() { return cDocument; }
        public override void ShowReport(PPLMain pPPLMain, PPLPole pPole) { throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE"); }
        /// <summary>
        /// Drops the document and PPLMain reference; CreateReport must run again before AddPole.
        /// </summary>
        public override void Reset() { cPPLMain = null; cDocument = null; }

        //############################################################################################
        #region Helper Routines
        private int cIndent { get { return cIndentStore; } set { cIndentStore = Math.Max(0, value); } }
        /// <summary>
        /// Three non-breaking spaces per indent level, so level 2 gives six; the cIndent setter
        /// clamps negative values to 0.
        /// </summary>
        private string Indent()
        {
            return new string(Convert.ToChar(0x00a0), cIndentStore * 3);  //Use nbsp in place of space
        }

        //Class used for a single-pass cell entry
        private class CellDefinition
        {
            /// <summary>
            /// Defaults describe one column of black text on white; a white background means AddRow
            /// applies no shading.
            /// </summary>
            public string cText = string.Empty;
            public bool cFontBold = false;
            public bool cFontUnderline = false;
            public bool cFontItalic = false;
            /// <summary>
            /// Left at the enum's default value unless a ParagraphAlignment is passed to Cell.
            /// </summary>
            public ParagraphAlignment cAllignment;
            public int cWidthInCells = 1;
            /// <summary>
            /// Each cell gets a fresh 10-point font unless Cell receives a Font, which then
            /// replaces it.
            /// </summary>
            public Font cFont = new Font(ReportFont.cFontName, Unit.FromPoint(10.0));
            public Color cTextColor = Colors.Black;
            public Color cBackgroundColor = Colors.White;
            /// <summary>
            /// Column span; AddRow merges span − 1 cells to the right.
            /// </summary>
            public CellDefinition(int pWidthInCells) { cWidthInCells = pWidthInCells; }
        }

        //Class used for Cell Props Only
        private class FontModifier
        {
            /// <summary>
            /// Cell copies all three flags together, so passing a modifier also clears any flag it
            /// leaves false.
            /// </summary>
            public bool cFontBold = false;
            public bool cFontUnderline = false;
            public bool cFontItalic = false;
            public FontModifier(bool pFontBold, bool pFontUnderline, bool pFontItalic) { cFontBold = pFontBold; cFontUnderline = pFontUnderline; cFontItalic = pFontItalic; }
        }

        private class TextColor
        {
            /// <summary>
            /// Wraps a Color so Cell can tell a text colour from a bare Color, which it treats as
            /// the background.
            /// </summary>
            public Color cColor = Colors.Black;
            public TextColor(Color pColor) { cColor = pColor; }
        }

        /// <summary>
        /// Collects notes depth-first, starting with the element itself and then each child in
        /// order.
        /// </summary>
        private void GetNotes(PPLElement pElem, List<PPLNotes> pNotes)
        {
            if (pElem is PPLNotes)
                pNotes.Add((PPLNotes)pElem);
            foreach (PPLElement lElem in pElem.Children)
                GetNotes(lElem, pNotes);
        }

        /// <summary>
        /// Turns "_" into a space and puts a space before a capital that follows a non-space
        /// character: "poleHeight_ft" becomes "pole Height ft". Runs of capitals such as "ABC" stay
        /// together, and no leading space is added because the flag starts true.
        /// </summary>
        private string ScrubLabel(string pLabel)
        {
            bool lPreviousWasSpace = true;
            StringBuilder lComposition = new StringBuilder();
            foreach (char lChar in pLabel)
            {
                if ((lChar == ' ') || (lChar == '_'))
                {
                    lComposition.Append(' ');
                    lPreviousWasSpace = true;
                }
                else if ((lChar >= 'A') && (lChar <= 'Z'))
                {
                    if (!lPreviousWasSpace)
                        lComposition.Append(' ');
                    lComposition.Append(lChar);
                    lPreviousWasSpace = true;
                }
                else
                {
                    lComposition.Append(lChar);
                    lPreviousWasSpace = false;
                }
            }
            return lComposition.ToString();
        }

        /// <summary>
        /// Renders the pole's first image, rotated by its calibration file, into a 480 by 480 JPEG
        /// at a fixed temp path, and returns that path or an empty string.
        /// </summary>
        private string PoleImage()
        {
            string lPath = Path.GetTempPath() + "OCalc_Pole_Image.jpg";
            try
            {
                // The fixed-name file is removed first so the final File.Exists check cannot
                // return an image left by an earlier call.
                PPLMain.FileDelete(lPath);    //garbage collect
            }
            catch { }

            int lIndex = 0;
            int lWidth = 480;
            int lHeight = 480;
            RectangleF lTempRect = new RectangleF(0.0f, 0.0f, lWidth, lHeight);

            // With no pole, the result depends only on whether the earlier delete removed the
            // file.
            PPLPole lPole = cPPLMain.GetPole();
            if (lPole != null)
            {
                if (lPole.cImages.cImages.Count > lIndex)
                {
                    PPLPole.PoleImageSet.PoleImage lPoleImage = lPole.cImages.cImages[lIndex];
                    using (Image lImage = CorvusBitmap.FromFile(lPoleImage.cImagePath))
                    {
                        //Optimize the bitmap orientation
                        int lExt = lPoleImage.cImagePath.LastIndexOf('.');
                        // The calibration file shares the image path with its extension replaced
                        // by ".imcl".
                        string lCal = lPoleImage.cImagePath.Substring(0, lExt) + ".imcl";
                        if (File.Exists(lCal))
                        {
                            try
                            {
                                using (StreamReader lCalibration = new StreamReader(lCal))
                                {
                                    // Only the first line is read; it must hold six or eight
                                    // comma-separated numbers, and the first six form three
                                    // points.
                                    string lNew = lCalibration.ReadLine();
                                    string[] lLine = lNew.Split(',');
                                    if ((lLine.Length == 6) || (lLine.Length == 8))
                                    {
                                        PointF lOrigin = default(PointF);
                                        PointF lWidthX = default(PointF);
                                        PointF lHeightY = default(PointF);

                                        lOrigin.X = (float)System.Convert.ToDouble(lLine[0]);
                                        lOrigin.Y = (float)System.Convert.ToDouble(lLine[1]);
                                        lWidthX.X = (float)System.Convert.ToDouble(lLine[2]);
                                        lWidthX.Y = (float)System.Convert.ToDouble(lLine[3]);
                                        lHeightY.X = (float)System.Convert.ToDouble(lLine[4]);
                                        lHeightY.Y = (float)System.Convert.ToDouble(lLine[5]);

                                        // The first matching test wins: origin (-5, -3) gives 90
                                        // rather than 180, and 270 is chosen only when both origin
                                        // coordinates are non-negative.
                                        int lDelta = 0;
                                        if (lOrigin.X < 0)
                                            lDelta = 90;
                                        else if (lOrigin.Y < 0)
                                            lDelta = 180;
                                        else if (lHeightY.X < 0)
                                            lDelta = 270;

                                        // RotateFlip changes lImage in place before it is drawn;
                                        // any other value leaves the image unrotated.
                                        switch (lDelta)
                                        {
                                            case 90: lImage.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
                                            case 180: lImage.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
                                            case 270: lImage.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }

                        // The canvas is always 480 by 480, so the image is stretched to a square
                        // whatever its aspect ratio.
                        using (Bitmap lPictureBitmap = new Bitmap((int)lTempRect.Width, (int)lTempRect.Height))
                        {
                            try
                            {
                                using (Graphics lGrapics = Graphics.FromImage(lPictureBitmap))
                                {
                                    if (lImage != null)
                                    {
                                        lGrapics.DrawImage(lImage, 0, 0, lWidth, lHeight);
                                        lPictureBitmap.Save(lPath, System.Drawing.Imaging.ImageFormat.Jpeg);
                                    }
                                }
                            }
                            catch
                            {
                                // A drawing or save failure gives an empty path instead of an
                                // exception.
                                return string.Empty;
                            }
                        }
                    }
                }
                else
                    return string.Empty;
            }
            return File.Exists(lPath) ? lPath : string.Empty;
        }
        #region Table Routines
        //Make cell, with nested parameters, String, correspondes to Text, colors, alignments, etc
        private CellDefinition Cell(params object[] pParams)
        {
            // Parameters are read by runtime type, and a later one of the same type overrides an
            // earlier one: int sets the span, string the text, Color the background, TextColor the
            // text colour; other types are ignored.
            CellDefinition lCell = new CellDefinition(1);
            foreach (object lParam in pParams)
            {
                if (lParam is int)
                {
                    lCell.cWidthInCells = (int)lParam;
                }
                else if (lParam is string)
                {
                    double lDouble = 0.0;
                    string lFullString = (string)lParam;
                    // Only strings longer than eight characters that parse as numbers are
                    // reformatted; negatives keep one mantissa decimal, so "-123456.78" becomes
                    // "-1.2e+5", and text such as "Height (ft)" fails the parse and is kept.
                    if ((lFullString.Length > 8) && Double.TryParse(lFullString, out lDouble))
                    {
                        if (lDouble < 0)
                            lFullString = lDouble.ToString("0.0e+0");
                        else
                            lFullString = lDouble.ToString("0.00e+0");
                    }
                    lCell.cText = lFullString;
                }
                else if (lParam is Color)
                    lCell.cBackgroundColor = (Color)lParam;
                else if (lParam is ParagraphAlignment)
                    lCell.cAllignment = (ParagraphAlignment)lParam;
                else if (lParam is Font)
                    lCell.cFont = (Font)lParam;
                else if (lParam is FontModifier)
                {
                    FontModifier lFontModifier = (FontModifier)lParam;
                    lCell.cFontBold = lFontModifier.cFontBold;
                    lCell.cFontUnderline = lFontModifier.cFontUnderline;
                    lCell.cFontItalic = lFontModifier.cFontItalic;
                }
                else if (lParam is TextColor)
                {
                    lCell.cTextColor = ((TextColor)lParam).cColor;
                }
            }
            return lCell;
        }

        //Create a blank table, with empty rows.  Use this to setup formatting before inserting data
        private void CreateTable(double pWidth, int pColumns)
        {
            //Create the table
            cCurrentTable = cDocument.LastSection.AddTable();
            // Appends the table to the document's last section and gives each column pWidth /
            // pColumns inches.
            for (int lIndex = 0; lIndex < pColumns; lIndex++)
                cCurrentTable.AddColumn(new Unit(pWidth / pColumns, UnitType.Inch));
        }

        //We want to make sure that the table's header will always display if splitting over multple pages. pKeepWith must be > 
        //underlying percent as the ulderlying tables can desync, with one table being as long as 20 and the other being as 
        //short as 15
        private void FinalizeTable(int pKeepWith = 20)
        {
            //Previously was set to 90, or 90% of the table.  Most cases, set to 20, as (most) tables are only 20 - 30 rows.
            //Only for really long tables will the 20-keepwith switch back to the standard header row.

            //make sure the report doesn't crash
            cCurrentTable.Rows[0].KeepWith = Math.Min(pKeepWith, cCurrentTable.Rows.Count - 1);
            // The KeepWith set above is min(pKeepWith, rows − 1): a header plus 8 load rows gives
            // 8, keeping the header with all rows, while 40 rows gives 20. Clearing the field
            // means an AddRow without a new CreateTable fails.
            cCurrentTable = null;
        }

        //Takes a variable length, variable type, group of parameters that implement the 
        //CellDefinition nested class, so that we know exactly what to add to each table entry.
        private Table AddRow(params CellDefinition[] pItems)
        {
            int lWidth = 0;
            foreach (CellDefinition lItem in pItems)
                lWidth += lItem.cWidthInCells;

            // Cells are addressed by lIndex, which advances by each span so merged columns are
            // skipped: spans 2, 1, 1 fill columns 0, 2 and 3.
            cCurrentRow = cCurrentTable.AddRow();
            int lIndex = 0;
            foreach (CellDefinition lItem in pItems)
            {
                // MergeRight counts the extra columns, so a span of 3 merges the two cells to the
                // right.
                if (lItem.cWidthInCells > 1)
                    cCurrentRow[lIndex].MergeRight = lItem.cWidthInCells - 1;
                Paragraph lParagraph = cCurrentRow[lIndex].AddParagraph();
                FormattedText lFormattedText = lParagraph.AddFormattedText(lItem.cText);
                lFormattedText.Bold = lItem.cFontBold;
                lFormattedText.Italic = lItem.cFontItalic;
                if (lItem.cFontUnderline)
                    lFormattedText.Underline = Underline.Single;
                lFormattedText.Font.Size = lItem.cFont.Size;
                lFormattedText.Font.Name = lItem.cFont.Name;
                // Any non-white background shades the cell and forces bold, overriding a
                // FontModifier that asked for normal weight.
                if (lItem.cBackgroundColor != Colors.White)
                {
                    cCurrentRow[lIndex].Shading.Color = lItem.cBackgroundColor;
                    lFormattedText.Bold = true;
                }
                // Underline is set again here, and this later setting is the one that takes
                // effect.
                if (lItem.cFontUnderline)
                    lFormattedText.Underline = Underline.Single;
                else
                    lFormattedText.Underline = Underline.None;

                lFormattedText.Color = lItem.cTextColor;
                // Alignment is set on the cell, so it applies to every paragraph in it.
                cCurrentRow[lIndex].Format.Alignment = lItem.cAllignment;
                lIndex += lItem.cWidthInCells;
            }
            return cCurrentTable;
        }

        /// <summary>
        /// Thresholds use strict less-than and are expected to ascend: with 50, 75 and 100, a value
        /// of 49.9 is dark green, 50 goldenrod, 99 dark orange and 100 dark red.
        /// </summary>
        private TextColor GetColorFromValueAndTolerance(double pValue, double pToleranceGreen, double pToleranceYellow, double pToleranceOrange)
        {
            if (pValue < pToleranceGreen)
                return new TextColor(Colors.DarkGreen);
            else if (pValue < pToleranceYellow)
                return new TextColor(Colors.Goldenrod);
            else if (pValue < pToleranceOrange)
                return new TextColor(Colors.DarkOrange);
            return new TextColor(Colors.DarkRed);
        }

        /// <summary>
        /// Returns the input unchanged when its measured width is below cellWidth; otherwise it
        /// tries ever shorter prefixes, each followed by three bullets, and returns the longest one
        /// that is at least 0.15 inch narrower than the cell.
        /// </summary>
        private string AddEllipses(string sInputString, Font textFont, double cellWidth)
        {
            PdfSharpCore.Drawing.XSize newStringSize;
            string appendedString = string.Empty;

            // The 2000 by 2000 point context is used only for measuring and is never drawn to.
            TextMeasurement textMeasurement = new TextMeasurement(PdfSharpCore.Drawing.XGraphics.CreateMeasureContext(new PdfSharpCore.Drawing.XSize(2000, 2000), PdfSharpCore.Drawing.XGraphicsUnit.Point, PdfSharpCore.Drawing.XPageDirection.Downwards), textFont);

            newStringSize = textMeasurement.MeasureString(sInputString, UnitType.Inch);
            //If text fits into the cell but is modified place holders, just display the text directly, otherwise add ellipses to
            //alert the user and prevent the report from breaking.
            if (cellWidth <= newStringSize.Width)
            {
                char[] lString = sInputString.ToCharArray();
                int lSize = sInputString.Length;
                for (int lIndex = lSize; lIndex >= 0; lIndex--)
                {
                    appendedString = sInputString.Substring(0, lIndex);
                    for (int jIndex = 0; jIndex < 3; jIndex++)
                        appendedString += '•';
                    newStringSize = textMeasurement.MeasureString(appendedString, UnitType.Inch);
                    // The 0.15-inch margin leaves room for cell padding, so the chosen string is
                    // narrower than the width just tested.
                    if (newStringSize.Width + 0.15 < cellWidth)
                        return appendedString;  //We found the highest possible char's, which can fit into this cell.
                }
            }
            // appendedString stays empty only when the text already fit; if no prefix fits, the
            // last one tried, the three bullets alone, is returned.
            if (appendedString != string.Empty)
                return appendedString;
            else return sInputString;
        }
        #endregion

        private void SetDocumentStyles()
        {
            // Sets the document-wide Normal style to the report font at 10 points.
            Style lStyle = cDocument.Styles["Normal"];
            lStyle.Font.Name = ReportFont.cFontName;
            lStyle.Font.Size = new Unit(10.0, UnitType.Point);
        }
        #endregion

        /// <summary>
        /// Compares an upper-cased, trimmed copy; a value wrapped in angle brackets that contains
        /// "UND" yields an empty string, so " &lt;und&gt; " is cleared. Any other input is returned
        /// exactly as given, without trimming.
        /// </summary>
        private string ScrubOwner(string pInput)
        {
            //CR-18520 Update, pass landbase file specific owners
            string lExternalOwner = (pInput).ToUpper().Trim();//Just to check for external Ownership
            if ((lExternalOwner.StartsWith("<")) && (lExternalOwner.EndsWith(">")) && (lExternalOwner.Contains("UND")))
                return string.Empty;
            return pInput;
        }
    }
}
