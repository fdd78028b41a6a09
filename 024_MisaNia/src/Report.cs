/*
 * Builds a batch-only chart report with one page per pole. Each page holds a picture of the chart
 * type picked by SubtypeIndex. CreateReport must run first: it stores the main object, starts an
 * empty MigraDoc document and resets the page counter. For each pole, AddPole saves the chart as a
 * PNG in the temp folder, and ImageToDocument reads that file back into a new section sized to the
 * picture. GetReport hands out the built document, and Reset drops both references.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using PPL_CorvusImageViewer;
using LanlaNex;

namespace MisaNia
{
    public class Report : ReportTemplate
    {
        private Document cDocument;

        private PPLMain cPPLMain;

        /// <summary>
        /// Counts AddPole calls since CreateReport and numbers the temp picture files so names
        /// differ within one report.
        /// </summary>
        private int cPageIndex;

        public override int SubtypesCount
        {
            get
            {
                // The count is the number of chart type names less one.
                return Enum.GetNames(typeof(PPLChartsForm.CHART_TYPE)).Length - 1;
            }
        }

        public override string Name
        {
            get
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("Chart - ");
                // Underscores become spaces, so a name "A_B" gives "Chart - A B".
                stringBuilder.Append(Enum.GetNames(typeof(PPLChartsForm.CHART_TYPE))[SubtypeIndex].Replace("_", " "));
                // Type in this class returns CONTRIBUTING, so the batch suffix is added here.
                if (Type == REPORT_TYPE.CONTRIBUTING)
                {
                    stringBuilder.Append(" (Batch Only)");
                }
                return stringBuilder.ToString();
            }
        }

        public override REPORT_TYPE Type => REPORT_TYPE.CONTRIBUTING;

        public override string Description => Name;

        public override string ToString()
        {
            return Name;
        }

        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole)
        {
            // The pole and main arguments are ignored; only the Filtered flag decides.
            if (Filtered)
            {
                return false;
            }
            return true;
        }

        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            if (Filtered)
            {
                return false;
            }
            return true;
        }

        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            cPPLMain = pPPLMain;
            cDocument = new Document();
            cPageIndex = 0;
        }

        public override void AddPole(PPLPole pPole, string pPoleName)
        {
            // The subtype index is cast straight to a chart type, so subtype order matches the
            // enum's order.
            PPLChartsForm.CHART_TYPE sChartType = (PPLChartsForm.CHART_TYPE)SubtypeIndex;
            pPole.GetValueString("Pole Number");
            // The picture path is the temp folder plus the batch file name, an underscore, the
            // chart type name, an underscore and the page number, for example "Batch1_Type_0.png";
            // without a batch it starts with the chart type name.
            string imagePath = Path.GetTempPath();
            // A backslash is added only when the temp path does not already end in the platform
            // separator.
            if (!imagePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                imagePath += "\\";
            }
            string batchName = string.Empty;
            try
            {
                // If reading the batch path throws, batchName stays empty and the name starts with
                // the chart type.
                batchName = Path.GetFileNameWithoutExtension(cPPLMain.LoadedPolePathBatch);
            }
            catch
            {
            }
            imagePath += batchName;
            if (batchName != string.Empty)
            {
                imagePath += "_";
            }
            imagePath += Enum.GetNames(typeof(PPLChartsForm.CHART_TYPE))[SubtypeIndex];
            // Post-increment means the first picture is numbered 0, and the counter advances even
            // if the chart below fails.
            imagePath += "_" + cPageIndex++;
            imagePath += ".png";
            try
            {
                // A picture left under this name by an earlier report is deleted first; a failed
                // delete is ignored.
                PPLMain.FileDelete(imagePath);
            }
            catch
            {
            }
            try
            {
                // The chart comes from the current pole load in cPPLMain, not from pPole; any
                // failure in drawing, saving or placing it is swallowed, so that pole adds no
                // page.
                System.Drawing.Image chartAsImage = cPPLMain.cCharts.GetChartAsImage(cPPLMain.CurrentPoleLoadInfo.cLAC.cEnvironment, sChartType);
                chartAsImage.Save(imagePath);
                ImageToDocument(imagePath);
            }
            catch
            {
            }
        }

        private void ImageToDocument(string pImagePath)
        {
            try
            {
                int width = 0;
                int height = 0;
                // The file is opened only to read its pixel size, and the using block releases it
                // before MigraDoc refers to the same path.
                using (System.Drawing.Image image = CorvusBitmap.FromFile(pImagePath))
                {
                    width = image.Width;
                    height = image.Height;
                    image.Dispose();
                }
                // Each picture gets its own section, so each gets its own page and orientation.
                Section section = cDocument.AddSection();
                Paragraph paragraph = section.AddParagraph();
                double longSide = 9.75;
                double shortSide = 6.76;
                // A picture wider than tall goes landscape; a square one goes portrait.
                if (width > height)
                {
                    section.PageSetup.Orientation = Orientation.Landscape;
                    MigraDocCore.DocumentObjectModel.Shapes.Image landscapeImage = paragraph.AddImage(pImagePath);
                    paragraph.Format.Alignment = ParagraphAlignment.Center;
                    // Each ratio is inches per pixel on one side, and the smaller one is the side
                    // that limits. For 1200x600, 9.75/1200 = 0.0081 is below 6.76/600 = 0.0113, so
                    // the width is set.
                    double widthRatio = longSide / (double)width;
                    double heightRatio = shortSide / (double)height;
                    if (widthRatio < heightRatio)
                    {
                        landscapeImage.Width = new Unit(10.0, UnitType.Inch);
                    }
                    else
                    {
                        landscapeImage.Height = new Unit(shortSide, UnitType.Inch);
                    }
                }
                else
                {
                    section.PageSetup.Orientation = Orientation.Portrait;
                    MigraDocCore.DocumentObjectModel.Shapes.Image portraitImage = paragraph.AddImage(pImagePath);
                    paragraph.Format.Alignment = ParagraphAlignment.Center;
                    // For 600x1200, 6.76/600 = 0.0113 exceeds 9.75/1200 = 0.0081, so the height is
                    // set to 10 inches.
                    double widthRatio = shortSide / (double)width;
                    double heightRatio = longSide / (double)height;
                    if (widthRatio < heightRatio)
                    {
                        portraitImage.Width = new Unit(7.5, UnitType.Inch);
                    }
                    else
                    {
                        portraitImage.Height = new Unit(10.0, UnitType.Inch);
                    }
                }
            }
            catch
            {
            }
        }

        public override Document GetReport()
        {
            // Null before CreateReport or after Reset.
            return cDocument;
        }

        public override void ShowReport(PPLMain pPPLMain, PPLPole pPole)
        {
            // This report only contributes to batch runs, so showing it on its own is not
            // supported.
            throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
        }

        public override void Reset()
        {
            // cPageIndex is left as is here; CreateReport sets it back to zero.
            cPPLMain = null;
            cDocument = null;
        }
    }
}
