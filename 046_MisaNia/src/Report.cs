/*
 * Renders the 3D view of the main structure to a PNG in the temp folder for each added pole, and
 * places each image centred on its own section of a MigraDoc document. CreateReport must run
 * first, because it stores the main object and creates the document that AddPole and
 * ImageToDocument write to. GetReport returns that document, and Reset drops both references.
 * Errors while rendering or loading are caught, so that pole simply gets no section.
 */
using System;
using System.Collections.Generic;
using LanlaNex;
using System.IO;
using PPL_CorvusImageViewer;
using MisaNia;
using MigraDocCore.DocumentObjectModel;

namespace MisaNia
{
    public class Report : ReportTemplate
    {
        private Document cDocument;
        private PPLMain cPPLMain;

        public override int SubtypesCount { get { return 1; } }
        public override string Name { get { return (SubtypeIndex == 0) ? "View 3D" : "View BirdsEye"; } }
        public override REPORT_TYPE Type { get { return REPORT_TYPE.IMAGE; } }
        public override string Description { get { return "View 3D"; } }

        public override string ToString()
        {
            return Name;
        }

        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole)
        {
            if (Filtered) return false;
            return true;
        }

        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            if (Filtered) return false;
            return true;
        }

        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            cPPLMain = pPPLMain;

            cDocument = new Document();
        }

        public override void AddPole(PPLPole pPole, string pPoleName)
        {
            // SubtypeIndex 1 picks the bird's-eye output file name and is passed to the renderer
            // as its flag.
            bool vIs3D = SubtypeIndex == 1;

            string vPoleNumber = pPole.GetValueString("Pole Number");
            

            // temporary filename:
            string vFilename = Path.GetTempPath();
            // The path is built by appending text, so it needs a trailing separator before the
            // file name is added.
            if (!vFilename.EndsWith(@"\")) vFilename += @"\";
            string vMakeUnique = string.Empty;
            // If the batch path is unavailable or throws, the prefix stays empty and the
            // underscore is skipped. For example, "C:\jobs\Line7.xyz" gives "Line7_Pole3D.png".
            try { vMakeUnique = Path.GetFileNameWithoutExtension(cPPLMain.LoadedPolePathBatch); }
            catch { }
            vFilename += vMakeUnique;
            if(vMakeUnique != string.Empty) vFilename += "_";
            if(vIs3D) vFilename += "BirdsEye3D.png";
            else vFilename += "Pole3D.png";
            // Any file left from an earlier run is removed first, so that a failed render cannot
            // place an old image.
            try { PPLMain.FileDelete(vFilename); }
            catch { }

            
            try
            {
                cPPLMain.c3DView.SaveToFileForPrinting(cPPLMain.GetMainStructure(), vFilename, vPoleNumber, cPPLMain.Get3DImageSize(), vIs3D, false);
                ImageToDocument(vFilename);
            }
            catch { } 
        }

        private void ImageToDocument(string pImagePath)
        {
            try
            {
                int vActualWidth = 0, vActualHeight = 0;
                using (System.Drawing.Image vBitmap = CorvusBitmap.FromFile(pImagePath))
                {
                    vActualWidth = vBitmap.Width;
                    vActualHeight = vBitmap.Height;
                }


                const double vWidth_Landscape = 9.75;
                const double vHeight_Landscape = 6.76;

                Section vSection = cDocument.AddSection();
                Paragraph vParagraph = vSection.AddParagraph();

                // A square image goes to the portrait branch.
                if (vActualWidth > vActualHeight)
                {
                    vSection.PageSetup.Orientation = Orientation.Landscape;

                    MigraDocCore.DocumentObjectModel.Shapes.Image vImage = vParagraph.AddImage(pImagePath);
                    vParagraph.Format.Alignment = ParagraphAlignment.Center;

                    // Each ratio gives the inches per pixel needed to fill the 9.75 by 6.76 inch
                    // box along one axis, and the smaller one is the axis that fits. For a
                    // 1600x900 image, 9.75/1600≈0.0061 is less than 6.76/900≈0.0075, so only the
                    // width is set, to 9.75 inches.
                    double vImageRatio = vWidth_Landscape / (double)vActualWidth;
                    double vRatio2 = vHeight_Landscape / (double)vActualHeight;

                    if (vImageRatio < vRatio2)
                        vImage.Width = new Unit(vWidth_Landscape, UnitType.Inch);
                    else
                        vImage.Height = new Unit(vHeight_Landscape, UnitType.Inch);
                }
                else
                {
                    vSection.PageSetup.Orientation = Orientation.Portrait;

                    MigraDocCore.DocumentObjectModel.Shapes.Image vImage = vParagraph.AddImage(pImagePath);
                    vParagraph.Format.Alignment = ParagraphAlignment.Center;

                    // In portrait the same constants are swapped, which makes the box 6.76 inches
                    // wide and 9.75 inches tall. For 900x1200, 6.76/900≈0.0075 is less than
                    // 9.75/1200≈0.0081, so the width is set to 6.76 inches.
                    double vImageRatio = vHeight_Landscape / (double)vActualWidth;
                    double vRatio2 = vWidth_Landscape / (double)vActualHeight;

                    if (vImageRatio < vRatio2)
                        vImage.Width = new Unit(vHeight_Landscape, UnitType.Inch);
                    else
                        vImage.Height = new Unit(vWidth_Landscape, UnitType.Inch);
                }
            }
            catch { }
        }

        public override Document GetReport()
        {
            return cDocument;
        }

        public override void ShowReport(PPLMain pPPLMain, PPLPole pPole)
        {
            throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
        }

        public override void Reset()
        {
            // After this, CreateReport has to be called again before any AddPole call.
            cPPLMain = null;

            cDocument = null;
        }
    }
}
