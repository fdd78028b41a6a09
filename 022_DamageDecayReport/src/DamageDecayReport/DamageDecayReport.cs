/*
 * Builds the damage and decay part of a MigraDoc report for one pole. It adds a standard header
 * section. Then, for each decay zone the pole reports, it adds a two-column table: a titled
 * heading row, a drawn cross-section image and a text list of the zone's elements and evaluation
 * results. Each cross-section is drawn with System.Drawing and saved to a temporary PNG, and the
 * table then loads it by path. When asked, it also adds unity-check and factor-of-safety charts,
 * each on its own landscape page.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Runtime.InteropServices;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.Shapes.Charts;
using System.Linq;
using static LanlaNex.PPLMain;
using LanlaNex;
using static LanlaNex.ReportItems;

namespace DamageDecayReport
{
    public class DamageDecayReport
    {
        /// <summary>
        /// Supplies the report header, the current load info and the chart form used below.
        /// </summary>
        PPLMain cPPLMain;
        PPLPole cPole;
        /// <summary>
        /// Passed to the pole when it splits its damages into zones.
        /// </summary>
        LoadAnalysisConstants cLAC;

        /// <summary>
        /// Stored by the constructor but not read by BuildReport.
        /// </summary>
        string cFileName = String.Empty;

        public DamageDecayReport(PPLPole pPole, LoadAnalysisConstants pLAC, string pFileName, PPLMain pPPLMain)
        {
            cPPLMain = pPPLMain;
            cPole = pPole;
            cLAC = pLAC;
            cFileName = pFileName;
        }

        /// <summary>
        /// Appends to pDocument and never creates a new Document, so several poles can share one
        /// document. When pIncludeChart is false, only the summary section is added.
        /// </summary>
        public void BuildReport(Document pDocument, Boolean pIncludeChart)
        {

            Section lSection = null;
            lSection = cPPLMain.BuildStandardReportHeader(pDocument, "Damage Decay Summary", true);
            lSection.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Portrait;

            Paragraph lParagraph = null;

            // An empty paragraph whose blue top border acts as a rule under the header.
            lParagraph = lSection.AddParagraph("\n");
            lParagraph.Format.Borders.Top.Color = Colors.Blue;
            lParagraph.Format.Borders.Top.Width = new Unit(0.025, UnitType.Inch);

            var units = "feet";
            // Only the unit label changes here; converting the values is left to
            // ReportingUnitsConversion.
            if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                units = "M";

            // Each item holds a zone's bottom and top heights and the damages inside it, and each
            // item yields one table.
            var mZoneDamages = cPole.GetPoleDamagesAndDecayZones(cLAC);

            foreach (var kvp in mZoneDamages)
            {
                var tab = lSection.AddTable();
                tab.Style = "Table";
                tab.Borders.Color = MigraDocCore.DocumentObjectModel.Colors.Black;
                tab.Borders.Width = 0.25;
                tab.Borders.Left.Width = 0.25;
                tab.Borders.Right.Width = 0.25;
                tab.Rows.LeftIndent = 0;

                var lColumn = tab.AddColumn(new Unit(2.25, UnitType.Inch));
                lColumn.Format.Alignment = ParagraphAlignment.Center;
                lColumn = tab.AddColumn(new Unit(4, UnitType.Inch));
                lColumn.Format.Alignment = ParagraphAlignment.Left;

                var lRow = tab.AddRow();
                // HeadingFormat makes MigraDoc repeat this row when the table breaks across pages.
                lRow.HeadingFormat = true;
                lRow.Format.Alignment = ParagraphAlignment.Center;
                lRow.Format.Font.Bold = true;
                lRow.Format.Font.Size = 14.0;
                lRow.Shading.Color = new MigraDocCore.DocumentObjectModel.Color(204, 255, 255);
                var lTitle = "Damage/Decay affecting ";
                // Heights are divided by 12 before FeetOrMeters and rounded to one decimal. A
                // bottom of 30 gives 30/12 = 2.5, so it reads "2.5" if FeetOrMeters returns feet
                // unchanged.
                lTitle += Math.Round(ReportingUnitsConversion.FeetOrMeters(kvp.cZoneHeightBottomAGL/12), 1).ToString();
                lTitle += " through ";
                lTitle += Math.Round(ReportingUnitsConversion.FeetOrMeters(kvp.cZoneHeightTopAGL / 12), 1).ToString();
                lTitle += " " + units;
                lRow.Cells[0].AddParagraph(lTitle);
                lRow.Cells[0].Format.Font.Bold = true;
                lRow.Cells[0].Format.Font.Italic = true;
                lRow.Cells[0].Format.Alignment = ParagraphAlignment.Center;
                // MergeRight = 1 makes the title span both columns.
                lRow.Cells[0].MergeRight = 1;



                // The section is evaluated at the zone's bottom height, using only that zone's
                // damages.
                var lPoleSectionEvaluation = cPole.BuildPoleSection
                    (cPPLMain.CurrentPoleLoadInfo
                    , kvp.cZoneHeightBottomAGL
                    , kvp.cDamagesInZone);

                var results = new StringBuilder();
                results.AppendLine();
                foreach (var v in lPoleSectionEvaluation.elements)
                {
                    // Pole elements are left out of the text list, so only damages and decay
                    // elements are listed.
                    if (!(v is LanlaNex.DamageDecayHelper.PoleSectionEvaluation.Pole))
                        results.AppendLine("  " + v.ToString());
                }
                results.AppendLine(" ----------------------------------------------");

                var with1 = lPoleSectionEvaluation;


                var cDisplayWidth = 200;
                var imageRect = new Rectangle(0, 0, cDisplayWidth, cDisplayWidth);
                var o = new System.Drawing.Point( imageRect.X + (imageRect.Width / 2),
                       imageRect.Y + (imageRect.Height / 2));
                // The first element is taken as the pole. Its diameter sets the scale, and its
                // methods draw the outline and the neutral axis.
                var pole = with1.elements[0] as LanlaNex.DamageDecayHelper.PoleSectionEvaluation.Pole;
                    var maxPoleDiameter = pole.GetDiameter();
                    // Scales the largest diameter to 7/8 of the 200-pixel square, so a 10-unit
                    // diameter gives 200/10*7/8 = 17.5 pixels per unit and leaves a margin around
                    // the circle.
                    double scale = Math.Min(imageRect.Width, imageRect.Height) / maxPoleDiameter * 7.0 / 8.0;
                // The file name uses the truncated bottom height, so a height of 36.7 gives
                // PSE36.png. Deleting it first removes an earlier file with that name.
                var png = System.IO.Path.GetTempPath() + @"PSE" + ((int)kvp.cZoneHeightBottomAGL).ToString() + ".png";
                LanlaNex.PPLMain.FileDelete(png);
                // These two calls run before the elements are drawn and before GetDisplayedResults
                // reads values from the evaluation.
                lPoleSectionEvaluation.UpdateResults();
                lPoleSectionEvaluation.FindMinCapAngle();
                using (Bitmap bitmap = new Bitmap(cDisplayWidth, cDisplayWidth))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.FillRectangle(Brushes.SkyBlue, imageRect);

                        foreach (var e in lPoleSectionEvaluation.elements)
                        {
                            // A failure while drawing one element skips only that element, and the
                            // rest are still drawn.
                            try { e.Render(g, pole, o, scale); } catch { }
                        }

                        pole.DrawOrigCircum(g, o, scale);
                        try
                        {
                            var evalCenterX = (float)(lPoleSectionEvaluation.NeutralAxisOffsetX * 4);
                            var evalCenterY = (float)(lPoleSectionEvaluation.NeutralAxisOffsetY * 4);
                            pole.DrawNeutralAxis(g, o, evalCenterX, evalCenterY, scale);
                        }
                        catch { }
                    }
                    // The bitmap is saved before the table row refers to the file, because
                    // MigraDoc loads images by path.
                    bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                }
                lRow = tab.AddRow();
                lRow.Cells[0].AddImage(png);
                lRow.Cells[0].Format.Alignment = ParagraphAlignment.Center;

                var lValues = lPoleSectionEvaluation.GetDisplayedResults();

                // The results are added after the element list and the dashed separator, one "key:
                // value" line for each result.
                foreach (var kv in lValues)
                {
                    results.AppendLine(" " + kv.Key + ": " + kv.Value);
                }

                var results_str = results.ToString();

                lRow.Cells[1].AddParagraph(results_str);
                lRow.Cells[1].Format.Alignment = ParagraphAlignment.Left;

                // The empty paragraph separates this zone's table from the next one.
                lSection.AddParagraph("");
            }

            if (pIncludeChart)
            {
                // On pass 0 the chart is UNITY_CHECK, and on pass 1 it is FACTOR_OF_SAFETY.
                for (int i = 0; i < 2; i++)
                {
                    var cType = PPLChartsForm.CHART_TYPE.UNITY_CHECK;
                    if (i > 0) cType = PPLChartsForm.CHART_TYPE.FACTOR_OF_SAFETY;
                    // Spaces and commas in the chart type name become underscores, so the name can
                    // be used in a file name.
                    var lChartName = cType.ToString().Trim().Replace(' ', '_').Replace(',', '_');
                    var lChart_FilePath = System.IO.Path.GetTempPath() + @"OCalc_" + lChartName + @".png";

                    using (var lForm = new PPLChartsForm(cPPLMain.GetPole(), cPPLMain.CurrentPoleLoadInfo, 0, cPPLMain, false))
                    {
                        var lInfoImage = lForm.GetChartAsImage(cPPLMain.CurrentPoleLoadInfo.cLAC.cEnvironment, cType);
                        try
                        {
                            // Clearing the attributes lets Delete remove a read-only file left
                            // from an earlier run. Each step fails silently.
                            try { System.IO.File.SetAttributes(lChart_FilePath, FileAttributes.Normal); }
                            catch { }
                            try { System.IO.File.Delete(lChart_FilePath); }
                            catch { }
                            try { lInfoImage.Save(lChart_FilePath, ImageFormat.Png); }
                            catch { }
                        }
                        finally { if (lInfoImage != null) lInfoImage.Dispose(); }
                    }

                    // Each chart gets its own landscape section, sized 9.5 by 6.5 inches.
                    lSection = pDocument.AddSection();
                    lSection.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Landscape;
                    lParagraph = lSection.AddParagraph();


                    var img = lParagraph.AddImage(lChart_FilePath);
                    img.Width = new Unit(9.5, UnitType.Inch);
                    img.Height = new Unit(6.5, UnitType.Inch);

                }
            }

        }

    }
    
}
