using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using PPL_CorvusImageViewer;
using LanlaNex;
using LanteRio;

/// <summary>
/// Span reports
/// </summary>
namespace MisaNia
{
    /// <summary>
    /// Class to create OCalcPro span report
    /// </summary>
    public class Report : ReportTemplate
    {
        /// <summary>
        /// Property to store the report document
        /// </summary>
        private Document cDocument;
        /// <summary>
        /// Property to store the pole file
        /// </summary>
        private PPLMain cPPLMain;

        /// <summary>
        /// Gets the number of report subtypes defined
        /// </summary>
        public override int SubtypesCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Gets the report type
        /// </summary>
        public override REPORT_TYPE Type
        {
            get
            {
                return REPORT_TYPE.POLE;
            }
        }

        /// <summary>
        /// Gets the report name
        /// </summary>
        public override string Name
        {
            get
            {
                // Index 1 selects every span on the pole, and any other value selects the chosen
                // spans. SubtypesCount is 1, so only index 0 is offered.
                switch (SubtypeIndex)
                {
                    case 0:
                        return "Span Info (Selected Spans)";
                    case 1:
                        return "Span Info (All Spans on Pole)";
                    default:
                        return "Selected Spans";
                }
            }
        }

        /// <summary>
        /// Gets the report description to be displayed when report is loaded
        /// </summary>
        public override string Description
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// Gets the string representation of the report
        /// </summary>
        /// <returns>Name of report</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Method to check if the report can be run on pole
        /// </summary>
        /// <param name="pPPLMain">OCalcPPL file</param>
        /// <param name="pPole">Pole element</param>
        /// <returns>True if pole has to be included in report</returns>
        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole)
        {
            if (Filtered)
            {
                return false;
            }

            // The file is cached here even when the method returns false afterwards.
            cPPLMain = pPPLMain;

            if (cPPLMain == null)
            {
                return false;
            }

            // Subtype 0 applies only when the current selection holds at least one span that is
            // not inside a span bundle.
            if (SubtypeIndex == 0)
            {
                List<PPLElement> lElems = pPPLMain.cInventory.GetSelectedElements();

                foreach (PPLElement lElem in lElems)
                {
                    if (lElem is PPLSpan && !(lElem.Parent is PPLSpanBundle))
                    {
                        return true;
                    }
                }

                return false;
            }

            // Other subtypes apply when any element in the pole's subtree is a span. Bundled spans
            // count here too, although AddPole later leaves them out.
            return HasSpans(pPole);
        }

        /// <summary>
        /// Method to check if the pole has spans
        /// </summary>
        /// <param name="pElem">Parent element</param>
        /// <returns>True if pole has span recursively</returns>
        private bool HasSpans(PPLElement pElem)
        {
            // A depth-first search that stops at the first PPLSpan it finds, which can be the
            // element itself.
            if (pElem == null)
            {
                return false;
            }

            if (pElem is PPLSpan)
            {
                return true;
            }

            foreach (PPLElement lElem in pElem.Children)
            {
                if (HasSpans(lElem))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the list of all elements on pole and its children
        /// </summary>
        /// <param name="pElem">Parent element</param>
        /// <param name="pElems">List of all elements on pole</param>
        private void GetAllElems(PPLElement pElem, ref List<PPLElement> pElems)
        {
            // The parent is added before its children in pre-order, so the order of spans follows
            // the pole tree.
            if (pElem == null)
            {
                return;
            }

            pElems.Add(pElem);

            foreach (PPLElement lElem in pElem.Children)
            {
                GetAllElems(lElem, ref pElems);
            }
        }

        /// <summary>
        /// Method to check report filter
        /// </summary>
        /// <param name="pType">Pole type</param>
        /// <returns>True if pole type is applicable for selected report</returns>
        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            if (Filtered)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method to create pole report
        /// </summary>
        /// <param name="pPPLMain">PPLMain file</param>
        /// <param name="pSelectedFiles">List of selected PPL files</param>
        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            cPPLMain = pPPLMain;

            cDocument = new Document();
        }

        /// <summary>
        /// Method to add pole report for selected pole
        /// </summary>
        /// <param name="pPole">Selected pole element</param>
        /// <param name="pPoleName">Name given to pole to be displayed in report</param>
        public override void AddPole(PPLPole pPole, string pPoleName)
        {
            List<PPLElement> lElems = null;

            // Subtype 0 takes the inventory's selected elements and does not use pPole. Any other
            // subtype walks every element under pPole.
            if (SubtypeIndex == 0)
            {
                // CreateReport must run before this method, because it sets cPPLMain and
                // cDocument.
                lElems = cPPLMain.cInventory.GetSelectedElements();
            }
            else
            {
                lElems = new List<PPLElement>();
                GetAllElems(pPole, ref lElems);
            }

            List<PPLElement> lSpans = new List<PPLElement>();

            foreach (PPLElement lElem in lElems)
            {
                // Spans whose parent is a span bundle are skipped. This is the same test
                // IsApplicable uses.
                if (lElem is PPLSpan && !(lElem.Parent is PPLSpanBundle))
                {
                    lSpans.Add(lElem);
                }
            }

            foreach (PPLElement lElem in lSpans)
            {
                PPLSpan lSpan = (PPLSpan)lElem;

                string lTempPath = Path.GetTempPath();
                // Path.GetTempPath normally ends with a separator already. This check keeps the
                // concatenation right if it does not.
                if (!lTempPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    lTempPath += "\\";
                }

                // Each span gets its own file name from a new GUID, so several charts in one run
                // never write over one another.
                lTempPath += "PPLTempImage" + Guid.NewGuid().ToString("N") + ".png";

                // Any error from the delete is ignored.
                try
                {
                    PPLMain.FileDelete(lTempPath);
                }
                catch
                {
                    // No handle
                }

                // If any span fails, its page is left out and the loop moves on to the next span.
                // ImageToDocument also swallows its own errors, so a failed image adds no page, or
                // an empty section if the failure comes after AddSection.
                try
                {
                    using (LanteRioForm lSTReport = new LanteRioForm(lSpan, cPPLMain.CurrentPoleLoadInfo.cLAC, cPPLMain, false))
                    {
                        lSTReport.Size = new System.Drawing.Size(950, 600);
                        // The form is shown and then hidden right away, before SaveToImage runs.
                        // The 950 x 600 size set above is the size of the chart image saved.
                        lSTReport.Show();
                        lSTReport.Hide();

                        lSTReport.SaveToImage(lTempPath);

                        // Write image to document
                        ImageToDocument(lTempPath);
                    }
                }
                catch
                {
                    // No handle
                }
            }
        }

        /// <summary>
        /// Method to write image to document
        /// </summary>
        /// <param name="pImagePath"></param>
        private void ImageToDocument(string pImagePath)
        {
            try
            {
                int lWidth = 0;
                int lHeight = 0;

                // The bitmap is opened only to read its pixel size, and it is disposed before the
                // path goes to the document.
                using (System.Drawing.Image lImage = CorvusBitmap.FromFile(pImagePath))
                {
                    lWidth = lImage.Width;
                    lHeight = lImage.Height;

                    lImage.Dispose();
                }

                Section lSection = cDocument.AddSection();

                Paragraph lParagraph = lSection.AddParagraph();

                double WIDTH = 9.75; // Inches
                double HEIGHT = 6.76; // Inches

                // Wider-than-tall images get a landscape page; square or taller images fall to
                // portrait. WIDTH and HEIGHT are the landscape fit box of 9.75 by 6.76 inches.
                if (lWidth > lHeight)
                {
                    lSection.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Landscape;

                    // MigraDoc stores only the path here and reads the file when the document is
                    // rendered, so the temp PNG has to stay on disk until then.
                    MigraDocCore.DocumentObjectModel.Shapes.Image lMetaImage = lParagraph.AddImage(pImagePath);
                    lParagraph.Format.Alignment = ParagraphAlignment.Center;
                    double lxFactor = WIDTH / lWidth;
                    double lyFactor = HEIGHT / lHeight;

                    // The smaller factor is the side that binds. A 950 x 600 image gives 9.75/950
                    // ≈ 0.0103 against 6.76/600 ≈ 0.0113, so width binds. Only one dimension is
                    // set, so MigraDoc keeps the aspect ratio.
                    if (lxFactor < lyFactor)
                    {
                        // The width set here is 10 inches, not WIDTH.
                        lMetaImage.Width = new Unit(10, UnitType.Inch);
                    }
                    else
                    {
                        lMetaImage.Height = new Unit(HEIGHT, UnitType.Inch);
                    }
                }
                else
                {
                    lSection.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Portrait;
                    MigraDocCore.DocumentObjectModel.Shapes.Image lMetaImage = lParagraph.AddImage(pImagePath);
                    lParagraph.Format.Alignment = ParagraphAlignment.Center;
                    // In portrait the box is turned, so HEIGHT is divided by the image width and
                    // WIDTH by the image height.
                    double lxFactor = HEIGHT / lWidth;
                    double lyFactor = WIDTH / lHeight;

                    if (lxFactor < lyFactor)
                    {
                        // The sizes set here are 7.5 and 10 inches, not the HEIGHT and WIDTH used
                        // to pick the branch.
                        lMetaImage.Width = new Unit(7.5, UnitType.Inch);
                    }
                    else
                    {
                        lMetaImage.Height = new Unit(10, UnitType.Inch);
                    }
                }
            }
            catch
            {
                // No handle
            }
        }

        /// <summary>
        /// Method to return the report document
        /// </summary>
        /// <returns>Report document</returns>
        public override Document GetReport()
        {
            return cDocument;
        }

        /// <summary>
        /// Method to show report
        /// </summary>
        /// <param name="pPPLMain">PPLMain file</param>
        /// <param name="pPole">Selected pole</param>
        public override void ShowReport(PPLMain pPPLMain, PPLPole pPole)
        {
            // This is a POLE report, so its output comes through GetReport and not through
            // ShowReport.
            throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
        }

        /// <summary>
        /// Method to reset report template at end of each report generation
        /// </summary>
        public override void Reset()
        {
            // After a reset the report holds no file or document until CreateReport runs again.
            cPPLMain = null;
            cDocument = null;
        }
        /// <summary>
        /// Default constructor
        /// </summary>
        public Report() { }
    }
}
