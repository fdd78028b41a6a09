/*
 * Builds a landscape report section for one pole, with one table for each crossarm attached
 * directly to the pole, listing the loads carried by each insulator on that arm and a summed total
 * row. BuildReport gathers the crossarms and sorts them from highest to lowest. For each arm it
 * sorts the insulators by horizontal offset and sums the force summaries of each insulator, its
 * spans and its generic equipment. The same text is written in parallel to a tab-separated buffer
 * exposed through ClipboardText. The wind angle on the shared LoadAnalysisConstants object is
 * overwritten during the build, so callers see the last value it was set to afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LanlaNex;
using static LanlaNex.ReportItems;
using OCalcLE_Engine;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;

namespace CrossarmSummary
{
    /// <summary>
    /// Holds the pole, its load-analysis constants and the main application object for one report
    /// pass. ClipboardText stays empty until BuildReport runs.
    /// </summary>
    class CrossarmSummary
    {
        PPLMain cPPLMain;
        PPLPole cPole;
        /// <summary>
        /// Shared with the caller. BuildReport writes cWindAngle on it before each force-summary
        /// call, so its value changes as a side effect.
        /// </summary>
        LoadAnalysisConstants cLAC;

        private string cFileName = String.Empty;

        /// <summary>
        /// Replaced with a fresh builder at the start of each BuildReport, so only the text of the
        /// most recent build is kept.
        /// </summary>
        StringBuilder cClipboardText = new StringBuilder();

        public string ClipboardText
        {
            get
            {
                return cClipboardText.ToString();
            }
        }

        public CrossarmSummary(PPLPole pPole, LoadAnalysisConstants pLAC, string pFileName, PPLMain pPPLMain)
        {
            cPPLMain = pPPLMain;
            cPole = pPole;
            cLAC = pLAC;
            cFileName = pFileName;
        }

        /// <summary>
        /// Orders crossarms from highest to lowest by subtracting ca1 from ca2. The difference is
        /// rounded to two decimals first, so heights of 360.004 and 360.000 give 0.00 and are
        /// treated as equal instead of being split by tiny floating-point differences.
        /// </summary>
        private int CrossarmSort(PPLCrossArm ca1, PPLCrossArm ca2)
        {
            return Math.Sign(Math.Round(ca2.GetRealWorldHeightFromButt() - ca1.GetRealWorldHeightFromButt(), 2));
        }

        /// <summary>
        /// Orders insulators by ascending CoordinateX with the same two-decimal rounding, so
        /// offsets of -12.0, 15.5 and 0.0 come out as -12.0, 0.0, 15.5.
        /// </summary>
        private int InsulatorSort(PPLInsulator in1, PPLInsulator in2)
        {
            return Math.Sign(Math.Round(in1.CoordinateX - in2.CoordinateX, 2));
        }

        /// <summary>
        /// Fills the section returned by BuildStandardReportHeader. Both the document default and
        /// that section are switched to landscape because the five columns added per table total
        /// 1.75 + 4 × 2.0 = 9.75 inches.
        /// </summary>
        public void BuildReport(Document pDocument)
        {
            Section section = null;

            section = cPPLMain.BuildStandardReportHeader(pDocument, "Crossarm Summary", true);

            pDocument.DefaultPageSetup.Orientation = Orientation.Landscape;
            section.PageSetup.Orientation = Orientation.Landscape;

            Paragraph paragraph = null;
            // An empty paragraph with a blue top border serves as a divider under the header.
            paragraph = section.AddParagraph("\n");
            paragraph.Format.Borders.Top.Color = Colors.Blue;
            paragraph.Format.Borders.Top.Width = new Unit(0.025, UnitType.Inch);

            List<PPLCrossArm> crossarmList = new List<PPLCrossArm>();

            // Only direct children of the pole are scanned, so crossarms nested deeper are not
            // listed. Items whose TypeString is PoleExtension are left out even though they are
            // PPLCrossArm instances.
            foreach (PPLElement item in cPole.Children)
            {
                if (item is PPLCrossArm && item.TypeString != "PoleExtension")
                {
                    crossarmList.Add((PPLCrossArm)item);
                }
            }

            crossarmList.Sort(CrossarmSort);

            cClipboardText = new StringBuilder();

            bool first = false;

            foreach (PPLCrossArm crossarm in crossarmList)
            {
                Table table = section.AddTable();

                table.Style = "Table";
                table.Borders.Color = Colors.Black;
                table.Borders.Width = 0.25;
                table.Borders.Left.Width = 0.25;
                table.Borders.Right.Width = 0.25;
                table.Rows.LeftIndent = 0;

                Column column = table.AddColumn(new Unit(1.75, UnitType.Inch));
                column.Format.Alignment = ParagraphAlignment.Center;

                column = table.AddColumn(new Unit(2.0, UnitType.Inch));
                column.Format.Alignment = ParagraphAlignment.Right;

                column = table.AddColumn(new Unit(2.0, UnitType.Inch));
                column.Format.Alignment = ParagraphAlignment.Right;

                column = table.AddColumn(new Unit(2.0, UnitType.Inch));
                column.Format.Alignment = ParagraphAlignment.Right;

                column = table.AddColumn(new Unit(2.0, UnitType.Inch));
                column.Format.Alignment = ParagraphAlignment.Center;

                // first is never set to true in this method, so a newline is added to the
                // clipboard text before every crossarm's block, including the first.
                if (!first)
                {
                    cClipboardText.Append("\n");
                }

                string inches_or_cm = "in";
                string feet_or_M = "feet";
                string pounds_or_N = "lbs";

                // Only the unit labels are switched here. The numbers themselves go through
                // ReportingUnitsConversion when they are formatted.
                if (LanlaNex.PPLGridModel.Attribute.UnitsConvention == LanlaNex.PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                {
                    inches_or_cm = "cm";
                    feet_or_M = "M";
                    pounds_or_N = "N";
                }

                // Crossarm orientation in radians. It gives the longitudinal direction
                // (forceDirection) directly and, rotated by 90 degrees, the transverse direction.
                double orientation = crossarm.GetRealWorldCoordinateA();

                ///////////////////////////////////////////////////////////////////

                Row row = table.AddRow();
                // HeadingFormat repeats this title row if the table breaks across pages. KeepWith
                // = 5 keeps it on the same page as the next five rows.
                row.HeadingFormat = true;
                row.KeepWith = 5;
                row.Format.Alignment = ParagraphAlignment.Center;
                row.Format.Font.Bold = true;
                row.Format.Font.Size = 18;
                row.Shading.Color = new Color(204, 255, 255);

                string cell_string = crossarm.DisplayedName(PPLElement.DISPLAY_NAME_MODE.GENERAL_AND_GENERIC_TYPE);

                row.Cells[0].AddParagraph(cell_string);
                row.Cells[0].Format.Font.Bold = true;
                row.Cells[0].Format.Font.Italic = true;
                row.Cells[0].Format.Alignment = ParagraphAlignment.Center;
                // MergeRight = 4 spans all five columns. Clearing the bottom border joins this row
                // visually with the height and orientation rows below.
                row.Cells[0].MergeRight = 4;
                row.Cells[0].Borders.Bottom.Clear();

                cClipboardText.Append(cell_string + "\n");

                ///////////////////////////////////////////////////////////////////

                cell_string = " Height(" + feet_or_M + "): ";

                // Height above ground is the height from the butt minus the setting depth, divided
                // by 12 to give feet for FeetOrMeters. Example: 420 from the butt with a depth of
                // 72 gives 348 / 12 = 29.00.
                double height = (crossarm.GetRealWorldHeightFromButt() - cPole.SettingDepth) / 12.0;

                cell_string += ReportingUnitsConversion.FeetOrMeters(height).ToString("0.00");

                row = table.AddRow();
                row.Format.KeepTogether = true;
                row.Shading.Color = new Color(204, 255, 255);

                row.Cells[0].AddParagraph(cell_string);
                row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                row.Cells[0].MergeRight = 4;
                row.Cells[0].Borders.Bottom.Clear();
                row.Cells[0].Borders.Top.Clear();

                cClipboardText.Append(cell_string + "\n");

                ///////////////////////////////////////////////////////////////////

                cell_string = " Orientation(degrees): ";
                // Converts radians to degrees; for example, 1.5708 gives 90.00.
                cell_string += (orientation * 180.0 / Math.PI).ToString("0.00");

                row = table.AddRow();
                row.Format.KeepTogether = true;
                row.Shading.Color = new Color(204, 255, 255);

                row.Cells[0].AddParagraph(cell_string);
                row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                row.Cells[0].MergeRight = 4;
                row.Cells[0].Borders.Top.Clear();

                cClipboardText.Append(cell_string + "\n");

                ///////////////////////////////////////////////////////////////////

                cell_string = "Item";

                // Column heading row. The clipboard gets the same five labels, separated by tabs.
                row = table.AddRow();
                row.Format.KeepTogether = true;
                row.Shading.Color = new Color(221, 221, 221);

                row.Cells[0].AddParagraph(cell_string);
                row.Cells[0].Format.Alignment = ParagraphAlignment.Center;

                cClipboardText.Append(cell_string + "\t");

                cell_string = "Horizontal Offset (" + inches_or_cm + ")";

                row.Cells[1].AddParagraph(cell_string);
                row.Cells[1].Format.Alignment = ParagraphAlignment.Center;

                cClipboardText.Append(cell_string + "\t");

                cell_string = "Transverse Load (" + pounds_or_N + ")";

                row.Cells[2].AddParagraph(cell_string);
                row.Cells[2].Format.Alignment = ParagraphAlignment.Center;

                cClipboardText.Append(cell_string + "\t");

                cell_string = "Longitudinal Load (" + pounds_or_N + ")";

                row.Cells[3].AddParagraph(cell_string);
                row.Cells[3].Format.Alignment = ParagraphAlignment.Center;

                cClipboardText.Append(cell_string + "\t");

                cell_string = "Vertical Load (" + pounds_or_N + ")";

                row.Cells[4].AddParagraph(cell_string);
                row.Cells[4].Format.Alignment = ParagraphAlignment.Center;

                cClipboardText.Append(cell_string + "\n");

                ///////////////////////////////////////////////////////////////////

                List<PPLInsulator> insulatorList = new List<PPLInsulator>();

                // Only direct children of the crossarm that are insulators are listed. Anything
                // else mounted on the arm does not enter the totals.
                foreach (PPLElement item in crossarm.Children)
                {
                    if (item is PPLInsulator)
                    {
                        insulatorList.Add((PPLInsulator)item);
                    }
                }

                insulatorList.Sort(InsulatorSort);

                // Running total of every insulator's allLC, used for the Assembly Force row.
                LoadComponent summaryLC = new LoadComponent();

                // Overwritten inside the insulator loop before any force summary is built, so this
                // value only survives when the crossarm has no insulators.
                cLAC.cWindAngle = orientation;

                // Longitudinal loads are read along the arm's orientation and transverse loads at
                // 90 degrees to it.
                double forceDirection = orientation;
                double widthDirection = orientation + (Math.PI) / 2.0;

                // A bare arm gets a placeholder row but no clipboard line, and the total row below
                // is still printed from summaryLC.
                if (insulatorList.Count == 0)
                {
                    row = table.AddRow();
                    row.Format.KeepTogether = true;

                    cell_string = "Bare Crossarm";

                    row.Cells[0].AddParagraph(cell_string);
                    row.Cells[0].Format.Alignment = ParagraphAlignment.Left;

                    paragraph = section.AddParagraph("\n");
                }

                foreach (PPLInsulator insulator in insulatorList)
                {
                    // Per-insulator total: the insulator's own summary plus those of its attached
                    // spans and generic equipment.
                    LoadComponent allLC = new LoadComponent();

                    //change wind angle(90 degrees to loading direction)
                    cLAC.cWindAngle = orientation + (Math.PI) / 2.0;

                    // The wind angle must be set on cLAC before this call, because cLAC is passed
                    // in. It is reassigned on every pass with the same value.
                    ForceSummary fs = insulator.BuildForceSummary(cLAC, PPLElement.FORCE_SUMMARY_MODE.NORMAL);

                    allLC.Plus(fs);

                    foreach (PPLElement conductor in insulator.Children)
                    {
                        // Spans whose parent is a PPLSpanBundle are skipped. Children that are
                        // neither spans nor generic equipment contribute nothing.
                        if (conductor is PPLSpan && !(conductor.Parent is PPLSpanBundle))
                        {
                            ForceSummary fc = conductor.BuildForceSummary(cLAC, PPLElement.FORCE_SUMMARY_MODE.NORMAL);
                            allLC.Plus(fc);
                        }
                        else if (conductor is PPLGenericEquipment)
                        {
                            ForceSummary fc = conductor.BuildForceSummary(cLAC, PPLElement.FORCE_SUMMARY_MODE.NORMAL);
                            allLC.Plus(fc);
                        }
                    }

                    summaryLC.Plus(allLC);

                    row = table.AddRow();
                    row.Format.KeepTogether = true;

                    cell_string = insulator.DisplayedName(PPLElement.DISPLAY_NAME_MODE.GENERAL_AND_GENERIC_TYPE);

                    row.Cells[0].AddParagraph(cell_string);
                    row.Cells[0].Format.Alignment = ParagraphAlignment.Left;

                    cClipboardText.Append(cell_string + "\t");

                    cell_string = ReportingUnitsConversion.InchesOrCentimeters(insulator.CoordinateX).ToString("0.0");

                    row.Cells[1].AddParagraph(cell_string);
                    row.Cells[1].Format.Alignment = ParagraphAlignment.Left;

                    cClipboardText.Append(cell_string + "\t");

                    // The Transverse column reads the load at widthDirection and the Longitudinal
                    // column at forceDirection. The vertical value is taken straight from
                    // cForceVertical.
                    cell_string = ReportingUnitsConversion.PoundsOrNewtons(allLC.RelativeMagnitude(widthDirection)).ToString("0.0");

                    row.Cells[2].AddParagraph(cell_string);
                    row.Cells[2].Format.Alignment = ParagraphAlignment.Left;

                    cClipboardText.Append(cell_string + "\t");

                    cell_string = ReportingUnitsConversion.PoundsOrNewtons(allLC.RelativeMagnitude(forceDirection)).ToString("0.0");

                    row.Cells[3].AddParagraph(cell_string);
                    row.Cells[3].Format.Alignment = ParagraphAlignment.Left;

                    cClipboardText.Append(cell_string + "\t");

                    cell_string = ReportingUnitsConversion.PoundsOrNewtons(allLC.cForceVertical).ToString("0.0");

                    row.Cells[4].AddParagraph(cell_string);
                    row.Cells[4].Format.Alignment = ParagraphAlignment.Left;

                    cClipboardText.Append(cell_string + "\n");
                }

                // The total row prints the sums collected in summaryLC. Its label cell merges over
                // the offset column, so the clipboard line uses two tabs to keep the load values
                // under their headings.
                row = table.AddRow();
                row.Format.KeepTogether = true;
                row.Shading.Color = new Color(238, 238, 136);

                cell_string = "Assembly Force (Worst Case Total)";

                row.Cells[0].Shading.Color = new Color(51, 221, 255);

                row.Cells[0].AddParagraph(cell_string);
                row.Cells[0].MergeRight = 1;
                row.Cells[0].Format.Alignment = ParagraphAlignment.Left;

                cClipboardText.Append(cell_string + "\t\t");

                cell_string = ReportingUnitsConversion.PoundsOrNewtons(summaryLC.RelativeMagnitude(widthDirection)).ToString("0.0");

                row.Cells[2].AddParagraph(cell_string);
                row.Cells[2].Format.Alignment = ParagraphAlignment.Left;

                cClipboardText.Append(cell_string + "\t");

                cell_string = ReportingUnitsConversion.PoundsOrNewtons(summaryLC.RelativeMagnitude(forceDirection)).ToString("0.0");

                row.Cells[3].AddParagraph(cell_string);
                row.Cells[3].Format.Alignment = ParagraphAlignment.Left;

                cClipboardText.Append(cell_string + "\t");

                cell_string = ReportingUnitsConversion.PoundsOrNewtons(summaryLC.cForceVertical).ToString("0.0");

                row.Cells[4].AddParagraph(cell_string);
                row.Cells[4].Format.Alignment = ParagraphAlignment.Left;

                cClipboardText.Append(cell_string + "\n");

                ///////////////////////////////////////////////////////////////////

                section.AddParagraph("\n");

                ///////////////////////////////////////////////////////////////////
            }
        }
    }
}
