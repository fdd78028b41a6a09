/*
 * Builds a dashboard report that charts, for a pole analysed with the finite-element load engine,
 * how many element eigenvalues fall into each band of width 10. CreateReport has to run first,
 * because it keeps the PPLMain and creates the landscape MigraDoc document that AddPole fills and
 * GetReport returns. AddPole works through the engines stored per wind angle and takes the first
 * PPLFEM_GEN2 engine that gets through without an exception. For each element of that engine it
 * solves a generalized eigenvalue problem on the global stiffness and mass matrices, then counts
 * the real eigenvalues per band. The counts are drawn as a ZedGraph line chart and embedded in the
 * document as an image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.IO;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.Rendering;
using ZedGraph;
using LanlaNex;
using OBRAVOFiniteElementSolver;
using PPLFiniteElementSolver = OBRAVOFiniteElementSolver;
using PriteNex;
using PPL_CorvusImageViewer;
using Accord.Math.Decompositions;

namespace MisaNia
{
    public class Report : ReportTemplate
    {
        /// <summary>
        /// Created by CreateReport and written to by BuildReport through its LastSection; Reset
        /// sets it back to null.
        /// </summary>
        Document cDocument;
        /// <summary>
        /// Holds the section returned by the standard header builder, while BuildReport writes to
        /// cDocument.LastSection.
        /// </summary>
        Section section;
        PPLMain cPPLMain;


        #region Properties

        public override string Name
        {
            get { return "Resonant Frequency Analysis"; }
        }

        public override REPORT_TYPE Type
        {
            get { return REPORT_TYPE.DASHBOARD; }
        }

        public override string Description
        {
            get { return Name; }
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion

        /// <summary>
        /// Besides answering, this stores pPPLMain in cPPLMain, so later calls see the PPLMain from
        /// the most recent check.
        /// </summary>
        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole)
        {
            if (Filtered) return false;
            this.cPPLMain = pPPLMain;
            if (cPPLMain.CurrentPoleLoadInfo is PoleLoadInfoFEM)
                return true;
            else
                return false;
        }



        /// <summary>
        /// Every pole type is accepted unless the report is filtered; the real test happens in
        /// IsApplicable against the current load info.
        /// </summary>
        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            return !Filtered;
        }

        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            cPPLMain = pPPLMain;
            cDocument = new Document();
            // The header is built before the orientation is set, and both the default setup and
            // the last section are switched to landscape so that the header section is landscape
            // as well.
            section = cPPLMain.BuildStandardReportHeader(cDocument, Name, pShowPoleInfo: true);
            cDocument.DefaultPageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Landscape;
            cDocument.LastSection.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Landscape;
        }

        /// <summary>
        /// Both arguments are ignored, and the chart is built from cPPLMain.CurrentPoleLoadInfo, so
        /// CreateReport must have set cPPLMain and cDocument beforehand.
        /// </summary>
        public override void AddPole(PPLPole pPole, string pPoleName)
        {
            BuildReport();
        }

        public override Document GetReport()
        {
            return cDocument;
        }

        public override void ShowReport(PPLMain pPPLMain, PPLPole pPole)
        {
            // A dashboard report is built through CreateReport, AddPole and GetReport rather than
            // through this method.
            throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
        }

        /// <summary>
        /// The section field is left as it is, so CreateReport has to run again before another
        /// AddPole.
        /// </summary>
        public override void Reset()
        {
            cPPLMain = null;
            cDocument = null;
        }

        private void BuildReport()
        {
            if (cPPLMain.CurrentPoleLoadInfo is PoleLoadInfoFEM)
            {
                PoleLoadInfoFEM lPoleLoadInfoFEM = cPPLMain.CurrentPoleLoadInfo as PoleLoadInfoFEM;
                // Keys are wind angles, and the loop stops at the first PPLFEM_GEN2 engine whose
                // whole try block completes.
                foreach (KeyValuePair<double, FiniteElementBase> lKeyValuePair in lPoleLoadInfoFEM.cEngineAtWindAngles)
                {
                    if (lKeyValuePair.Value is PPLFEM_GEN2)
                    {
                        PPLFEM_GEN2 lFEMGen2 = lKeyValuePair.Value as PPLFEM_GEN2;
                        try
                        {
                            // A fresh dictionary is made per engine, so counts from an engine that
                            // threw are discarded.
                            SortedDictionary<uint, uint> lSortedDictionary = new SortedDictionary<uint, uint>();
                            // The engine is solved before its elements are read, so the element
                            // matrices come from this solve.
                            lFEMGen2.SolveCycle(FiniteElementBase.Algorithm.CholeskyDecomposition);
                            foreach (BeamBase lBeamBase in lFEMGen2.Solver.Elements)
                            {
                                PPLFiniteElementSolver.Matrix lStifnessMatrix = lBeamBase.GetGlobalStifnessMatrix();
                                PPLFiniteElementSolver.Matrix lMassMatrix = lBeamBase.GetGlobalMassMatrix();
                                // Each element is treated on its own, with stiffness as the left
                                // matrix and mass as the right; eigenvalues from all elements go
                                // into the same histogram.
                                GeneralizedEigenvalueDecomposition lEigenvalueDecomp = new GeneralizedEigenvalueDecomposition(MatrixToArray(lStifnessMatrix), MatrixToArray(lMassMatrix));

                                foreach (double lEigenValue in lEigenvalueDecomp.RealEigenvalues)
                                {
                                    Double lFreq = (Double)lEigenValue;
                                    // Only eigenvalues from 1 to 1000 inclusive are counted, and
                                    // any others are skipped.
                                    if (lFreq < 1 || lFreq > 1000) continue;

                                    // Truncating and adding one gives 1-based bands of width 10,
                                    // for example 57.3 becomes 5.73, then 5, then bucket 6; 1
                                    // lands in bucket 1 and 1000 in bucket 101.
                                    uint lFrequency = (uint)(lFreq / 10);
                                    lFrequency++;

                                    if (lSortedDictionary.ContainsKey(lFrequency))
                                        lSortedDictionary[lFrequency]++;
                                    else
                                        lSortedDictionary.Add(lFrequency, 1);
                                }
                            }

                            cDocument.LastSection.AddParagraph("\n");

	                        // Buckets always start at 1, so key 0 is never present and this Add
	                        // cannot throw; it anchors the curve at the origin.
	                        lSortedDictionary.Add(0,0);

	                        ZedGraphControl lZedGraphControl = new ZedGraphControl();
	                        try
	                        {
	                            GraphPane lGraphPane = lZedGraphControl.GraphPane;
	                            lGraphPane.CurveList.Clear();

	                            lGraphPane.Title.Text = "Frequency Response";
	                            lGraphPane.YAxis.Title.Text = "Response";
	                            lGraphPane.XAxis.Title.Text = "Rad/Sec";
	                            lZedGraphControl.RestoreScale(lGraphPane);

	                            PointPairList lPointPairList = new PointPairList();
	                            // SortedDictionary enumerates keys in ascending order, so the
	                            // points come out ordered by band.
	                            foreach (KeyValuePair<uint, uint> lKeyValue in lSortedDictionary)
	                            {
	                                PointPair lPointPair = new PointPair((Double)lKeyValue.Key, (Double)lKeyValue.Value);
	                                lPointPairList.Add(lPointPair);
	                            }


	                            LineItem lLineItem = lGraphPane.AddCurve("Response", lPointPairList, System.Drawing.Color.Blue, SymbolType.Star);

	                            lLineItem.Line.Width = 2.0F;
	                            // The size is set before AxisChange and GetImage so that the
	                            // axes are laid out for, and rendered at, 640 by 500.
	                            lZedGraphControl.Width = 640;
	                            lZedGraphControl.Height = 500;
	                            lZedGraphControl.AxisChange();

	                            System.Drawing.Image lImage = lZedGraphControl.GetImage();
	                            // A .jpg suffix is added to a fresh temp file name, and the image
	                            // is written to that new path.
	                            String lImage_File_Name = Path.GetTempFileName() + ".jpg";
	                            lImage.Save(lImage_File_Name);

	                            // Add graph image
	                            try
	                            {
	                                // Get Image Size...
	                                int lImage_Width = 0;
	                                int lImage_Height = 0;
	                                // The using block releases the file once its pixel size has
	                                // been read, before MigraDoc is given the same path.
	                                using (System.Drawing.Image lCorvusBitmap = CorvusBitmap.FromFile(lImage_File_Name))
	                                {
	                                    lImage_Width = lCorvusBitmap.Width;
	                                    lImage_Height = lCorvusBitmap.Height;
	                                }

	                                Section lSection = cDocument.LastSection;
	                                // This is the paragraph holding the newline added above, so
	                                // the chart goes directly after it.
	                                Paragraph lProposed_Image_Paragraph = lSection.LastParagraph;

	                                const double cImage_Width = 6.5;
									const double cScale_Factor = 3d/4d;
                                    // 6.5 inches times 3/4 gives a fixed height of 4.875 inches,
                                    // whatever the pixel size of the image.
                                    double lImage_Height_Inches = cImage_Width * cScale_Factor;

	                                // The image is referenced by file path, so the temp file has
	                                // to still exist when the document is rendered.
	                                MigraDocCore.DocumentObjectModel.Shapes.Image lImage_Address_Labels = lProposed_Image_Paragraph.AddImage(lImage_File_Name);
	                                lImage_Address_Labels.Height = new Unit(lImage_Height_Inches, UnitType.Inch);
	                                lProposed_Image_Paragraph.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;
	                            }
	                            catch
	                            {

	                            }
	                        }
	                        finally
	                        {
	                            // The chart control is disposed even when building or saving the
	                            // image throws.
	                            if (lZedGraphControl != null)
	                                lZedGraphControl.Dispose();
	                        }
	                        // Reached only when the chart step for this engine did not throw, so
	                        // one chart is added per call; an earlier exception falls to the empty
	                        // catch and the next engine is tried.
	                        break;
                        }
                        catch
                        {

                        }
                    }
                }
            }
        }


        /// <summary>
        /// Copies the solver matrix element by element into the two-dimensional array that the
        /// Accord decomposition takes; the first index runs up to ColumnCount and the second up to
        /// RowCount.
        /// </summary>
        double[,] MatrixToArray(PPLFiniteElementSolver.Matrix pMatrix)
        {
            double[,] lRV = new double[pMatrix.ColumnCount, pMatrix.RowCount];
            for (int i = 0; i < pMatrix.ColumnCount; i++)
                for (int j = 0; j < pMatrix.RowCount; j++)
                    lRV[i, j] = pMatrix[i, j];

            return lRV;
        }
    }
}
