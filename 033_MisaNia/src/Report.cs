/*
 * Builds a document of pole photographs, one page section per image. IsApplicable accepts a pole
 * only when at least one of its image files exists on disk. CreateReport keeps the main object and
 * starts an empty document. AddPole then renders each image of a pole through a hidden image
 * control into a numbered JPEG in the temp folder, and ImagesToDocument appends those files to the
 * document, scaled to fit the page. CreateReport must run before AddPole, since the sections are
 * appended to the document it creates, and GetReport returns whatever has built up by then.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Drawing;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.Shapes;

using LanlaNex;
using PPL_CorvusImageViewer;

namespace MisaNia
{
    public class Report : ReportTemplate
    {
        private Document cDocument = null;
        private PPLMain cPPLMain = null;
        /// <summary>
        /// Counts every image AddPole has tried since the object was built, across all poles, and
        /// is not cleared by CreateReport or Reset; it gives each temp file a distinct number.
        /// </summary>
        private int imageNum = 0;

        public override int SubtypesCount
        {
            get
            {
                return 1;
            }
        }

        public override string Name
        {
            get
            {
                // Index 0 names the plain export; any other index names the annotated one,
                // matching the decoration flag passed to SaveImageToFile in AddPole.
                switch (SubtypeIndex)
                {
                    case 0:
                        return "Pole Images (Original)";
                    default:
                        return "Pole Images (Annotated)";
                }
            }
        }

        public override REPORT_TYPE Type
        {
            get
            {
                return REPORT_TYPE.DOCUMENT;
            }
        }

        public override string Description
        {
            get
            {
                return "All Pole Images";
            }
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Returns false when filtered, when the pole, its image set or its list is missing, or
        /// when the list is empty; returns true at the first image whose path exists. Any exception
        /// during the checks counts as not applicable, and the main object is stored even when
        /// false is returned.
        /// </summary>
        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole)
        {
            if (Filtered == true)
                return false;

            cPPLMain = pPPLMain;
            if (pPole == null)
                return false;

            try
            {
                if (pPole.cImages == null)
                    return false;
                if (pPole.cImages.cImages == null)
                    return false;
                if (pPole.cImages.cImages.Count < 1)
                    return false;

                foreach (PPLPole.PoleImageSet.PoleImage pi in pPole.cImages.cImages)
                {
                    if (File.Exists(pi.cImagePath) == true)
                        return true;
                }
            }
            catch
            { }

            return false;
        }

        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            if (Filtered == true)
                return false;

            return true;
        }

        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            cPPLMain = pPPLMain;
            cDocument = new Document();
        }

        public override void AddPole(PPLPole pPole, string pPoleName)
        {
            StringCollection sc = new StringCollection();
            foreach (PPLPole.PoleImageSet.PoleImage pi in pPole.cImages.cImages)
            {
                // Each image is handled inside its own try, so a failure skips only that image;
                // imageNum has already been raised, so its number is never reused.
                try
                {
                    imageNum++;

                    using (CorvusImageControl cic = new CorvusImageControl())
                    {
                        cic.ActivateCorvusImageControl("PelteRel");
                        cic.UseDoubleBuffering = false;
                        cic.Visible = false;

                        CorvusImageData cic_data = new CorvusImageData();
                        cic_data.cEmbeddedImage = pi.cEmbedded;
                        // Pole decorations are copied into the control's data in DarkOrange: a
                        // line keeps both end points, and anything else keeps only its first
                        // point.
                        if (pi.cDecorations != null)
                        {
                            foreach (PPLPole.PoleImageSet.PoleImage.Decoration pd in pi.cDecorations)
                            {
                                if (cic_data.cDecorations == null)
                                    cic_data.cDecorations = new List<CorvusImageData.Decoration>();

                                CorvusImageData.Decoration cd = new CorvusImageData.Decoration();
                                cd.cColor = System.Drawing.Color.DarkOrange;
                                cd.cExternalId = pd.cId; ;
                                cd.cText = pd.cText; ;
                                if (pd.IsLine() == true)
                                {
                                    cd.cPoints = new System.Drawing.PointF[2];
                                    cd.cPoints[0] = new PointF((float)pd.cPoint1_X, (float)pd.cPoint1_Y);
                                    cd.cPoints[1] = new PointF((float)pd.cPoint2_X, (float)pd.cPoint2_Y);
                                }
                                else
                                {
                                    cd.cPoints = new PointF[1];
                                    cd.cPoints[0] = new PointF((float)pd.cPoint1_X, (float)pd.cPoint1_Y);
                                }

                                cic_data.cDecorations.Add(cd);
                            }
                        }
                        cic_data.cImagePath = pi.cImagePath;
                        cic_data.LoadCalibrationPoints();
                        // The control is given a fixed 700 by 800 size before the image is added
                        // and zoomed to fit.
                        cic.Width = 700;
                        cic.Height = 800;
                        cic.AddImage(cic_data);

                        cic.ZoomToFit();

                        // Example: with a batch path named Line7.ppl and imageNum 3, the file is
                        // the temp folder plus Line7_PoleImage0003.jpg; with an empty batch name
                        // it is just PoleImage0003.jpg.
                        string tfn = Path.GetTempPath();
                        if (tfn.EndsWith(Path.DirectorySeparatorChar.ToString()) == false)
                            tfn += "\\";
                        string bfn = string.Empty;
                        try
                        { bfn = Path.GetFileNameWithoutExtension(cPPLMain.LoadedPolePathBatch); }
                        catch
                        { }
                        tfn += bfn;
                        if (bfn != string.Empty)
                            tfn += "_";
                        tfn += "PoleImage" + imageNum.ToString("0000") + ".jpg";
                        // Any earlier file of the same name is removed first, and a failed delete
                        // is ignored, so the save can still be attempted.
                        try
                        { PPLMain.FileDelete(tfn); }
                        catch
                        { }
                        cic.SaveImageToFile(tfn, (SubtypeIndex == 1));  // subtype 1 => export decorations
                        sc.Add(tfn);
                    }
                }
                catch
                { }
            }
            // Only images that were saved without error reach the document, in list order.
            ImagesToDocument(sc);
        }

        private void ImagesToDocument(StringCollection pImagePaths)
        {
            try
            {
                // With no saved paths this index throws, the catch below swallows it, and no
                // section is added for the pole.
                string ip = pImagePaths[0];

                int i_width = 0;
                int i_height = 0;
                foreach (string ipi in pImagePaths)
                {
                    // The bitmap is opened only to read its pixel size and is released before
                    // MigraDoc is handed the same file by path.
                    using (System.Drawing.Image i = CorvusBitmap.FromFile(ipi))
                    {
                        i_width = i.Width;
                        i_height = i.Height;
                        i.Dispose();
                    }

                    Document d = cDocument;
                    Section sec = d.AddSection();
                    Paragraph paragraph = sec.AddParagraph();
                    // Page limits are in inches; in landscape the two limits swap roles, so the
                    // long page side takes max_height.
                    double max_width = 6.76;
                    double max_height = 9.75;
                    double max_scale = 10;
                    if (i_width > i_height)  // landscape
                    {
                        sec.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Landscape;

                        MigraDocCore.DocumentObjectModel.Shapes.Image ii = paragraph.AddImage(ipi);
                        paragraph.Format.Alignment = ParagraphAlignment.Center;

                        // The smaller ratio shows which side limits the fit. Example: a 1600 by
                        // 1200 image gives 9.75/1600 = 0.0061 and 6.76/1200 = 0.0056, so the
                        // height is set to 6.76 inches.
                        double h_scale = max_height / i_width;
                        double v_scale = max_width / i_height;
                        if (h_scale < v_scale)
                            ii.Width = new Unit(max_height, UnitType.Inch);
                        else
                            ii.Height = new Unit(max_width, UnitType.Inch);
                    }
                    else
                    {
                        sec.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Portrait;

                        MigraDocCore.DocumentObjectModel.Shapes.Image ii = paragraph.AddImage(ipi);
                        paragraph.Format.Alignment = ParagraphAlignment.Center;

                        // Example: an 800 by 1000 image gives 6.76/800 = 0.0085 and 9.75/1000 =
                        // 0.0098, so the width is set to 6.76 inches; only one dimension is ever
                        // set.
                        double h_scale = max_width / i_width;
                        double v_scale = max_height / i_height;
                        if (h_scale < v_scale)
                            ii.Width = new Unit(max_width, UnitType.Inch);
                        else
                            ii.Height = new Unit(max_height, UnitType.Inch);
                    }
                }
            }
            catch
            { }
        }

        public override Document GetReport()
        {
            // Null before CreateReport and after Reset.
            return cDocument;
        }

        public override void ShowReport(PPLMain pPPLMain, PPLPole pPole)
        {
            throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
        }

        public override void Reset()
        {
            // Clears the main object and the document so the next CreateReport starts fresh;
            // imageNum keeps counting.
            cPPLMain = null;
            cDocument = null;
        }

    }
}
