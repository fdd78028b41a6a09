using System;
using System.Collections.Generic;
using System.IO;
using MigraDocCore.DocumentObjectModel;
using PriteNex;
using LanlaNex;


namespace MisaNia
{
    public class Report : ReportTemplate
    {
        
        /// <summary>
        /// Concatenated: poles are added one after another with AddPole, and ShowReport is never
        /// used.
        /// </summary>
        public override LanlaNex.ReportTemplate.REPORT_TYPE Type { get { return REPORT_TYPE.CONCATENATED; } }

        public override string Name { get { return "Heat Map"; } }
        
        public override string Description { get { return "Heat Map Report"; } }        
        
        private Document cDocument = null;

        private PPLMain cPPLMain = null;
        
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Returns true if this report is applicable for currently loaded pole batch.
        /// </summary>
        /// <param name="pPPLMain">Reference to an instance of PPL Main</param>
        /// <param name="pPole">pPole</param>
        /// <returns>True if the current load info is a finite element one, false otherwise</returns>
        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole)
        {
            // A filtered report is never offered, whatever the pole.
            if (Filtered) return false;            
            cPPLMain = pPPLMain;
            if( cPPLMain.CurrentPoleLoadInfo is PoleLoadInfoFEM ) return true;                      
            return false;            
        }

        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            if (Filtered) return false;
            return true;
        }

        /// <summary>
        /// Creates a report document.
        /// </summary>
        /// <param name="pPPLMain">Instance of PPL_Main</param>
        /// <param name="pSelectedFiles">List of files that need to be concatenated in report</param>
        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            cPPLMain = pPPLMain;
            // Must be called before AddPole, which writes into this document.
            cDocument = new Document();            
        }
        
        /// <summary>
        /// Add a new pole's report to an already existing document. Adds a page break i.e., section in the report.
        /// </summary>
        /// <param name="pPole">Instance of PPLPole containing all the information about a specific pole in this batch.</param>
        /// <param name="pPoleName">Pole's name i.e., pole number.</param>        
        public override void AddPole(PPLPole pPole, string pPoleName)
        {
            double lMainLateralLOL = 0;
            // The lateral line of lead comes from the main structure, not from the pole passed in;
            // it stays 0 when there is no main structure.
            PPLPole lMainPole = cPPLMain.GetMainStructure();
            if (lMainPole != null)
            {
                lMainLateralLOL = lMainPole.GetValueDouble("LineOfLead");
            }

            // Only runs for finite-element load info with a solver enabled; any other pole adds
            // nothing to the document.
            if( cPPLMain.CurrentPoleLoadInfo != null && cPPLMain.CurrentPoleLoadInfo.cLAC.SolverType != LoadAnalysisConstants.SOLVER.DISABLED
                && cPPLMain.CurrentPoleLoadInfo is PoleLoadInfoFEM )             
            {
                PoleLoadInfoFEM lPLI = cPPLMain.CurrentPoleLoadInfo as PoleLoadInfoFEM;
                FiniteElementBase lFEMEngine = lPLI.cCurrentEngine;                                
                if (lFEMEngine != null)
                {                   
                    pPole.GetValueString("Pole Number");                    
                    string lBaseFile = Path.GetTempPath();
                    // GetTempPath normally ends with a backslash; the check keeps the path joined
                    // correctly if it does not.
                    if (!lBaseFile.EndsWith(@"\")) lBaseFile += @"\";
                    string l_prefix = String.Empty;
                    // A missing or malformed batch path only loses the prefix; the image name then
                    // starts with "HeatMap_".
                    try
                    {
                        l_prefix = Path.GetFileNameWithoutExtension(cPPLMain.LoadedPolePathBatch);
                    }
                    catch { }
                    lBaseFile += l_prefix;
                    // The underscore is added only when a prefix exists, e.g. batch "Route7.pplx"
                    // gives "Route7_HeatMap_<id>.png", with a distinct id for each pole.
                    if (l_prefix != String.Empty) lBaseFile += @"_";
                    lBaseFile += @"HeatMap_" + Guid.NewGuid().ToString("N") + @".png";
                    // Clears any file already at this path, so a failed render cannot
                    // attach a stale picture; a delete failure is ignored here.
                    try { PPLMain.FileDelete(lBaseFile); }
                    catch { }

                    // Any failure while building the page or image is swallowed, so one bad pole
                    // does not stop the concatenated report; the section may be left without an
                    // image.
                    try
                    {
                        Section lSection = cPPLMain.BuildStandardReportHeader(cDocument, "Heat Map View", false);
                        lSection.PageSetup.Orientation = Orientation.Portrait;                        

                        Paragraph lParagraph = null;
                        lParagraph = lSection.AddParagraph("\n");
                        lParagraph.Format.Borders.Top.Color = Colors.Blue;
                        lParagraph.Format.Borders.Top.Width = new Unit(0.025, UnitType.Inch);

                        string lFName = lBaseFile;
                        // This second delete is inside the outer try, so a failure here skips this
                        // pole's image instead of the whole report.
                        PPLMain.FileDelete(lFName);                     
                        using (HeatMapControl ldcControl = new HeatMapControl(cPPLMain, lFEMEngine, lMainLateralLOL, null) ) 
                        {
                            ldcControl.Width = 700;
                            ldcControl.Height = 800;
                            System.Drawing.Color lColor = System.Drawing.Color.FromArgb(PPLMain.ImageBackgroundColorA, PPLMain.ImageBackgroundColorR, 
                                PPLMain.ImageBackgroundColorG, PPLMain.ImageBackgroundColorB);
                            // The saved image size matches the control's size so the picture is
                            // not scaled. The background uses the shared image colour.
                            ldcControl.DrawToFile(lFName, 700, 800, lColor);                                                       
                        }
                                            
                        // Added only after the control is disposed, so the image file on disk is
                        // complete when it is attached.
                        lParagraph.AddImage(lBaseFile);
                        lParagraph.Format.Alignment = ParagraphAlignment.Center;
                    }
                    catch {  }
                }                
            }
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
            // After Reset, CreateReport must be called again before AddPole.
            cPPLMain = null;
            cDocument = null;
        }

    }//end of class Report
}//end of namespace MisaNia
