/*
 * Builds a dashboard report of crossarm analysis for poles that have crossarms and are not
 * multipole or lattice structures. The host is expected to call IsApplicable to check a pole,
 * CreateReport to start an empty MigraDoc document, then AddPole once per pole. Each AddPole runs
 * a CrossarmAnalysis that appends to that shared document. GetReport returns the document, and
 * Reset clears it along with the stored PPLMain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using LanlaNex;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using CrossarmAnalysis;
namespace MisaNia
{
    public class Report : ReportTemplate
    {
        /// <summary>
        /// Created by CreateReport, appended to by each AddPole call and returned by GetReport; it
        /// is null before CreateReport and after Reset.
        /// </summary>
        Document cDocument;
        /// <summary>
        /// Set by both IsApplicable and CreateReport; Name reads its load case list only when it is
        /// non-null.
        /// </summary>
        PPLMain cPPLMain;

        public override REPORT_TYPE Type
        {
            get { return REPORT_TYPE.DASHBOARD; }
        }

        public override int SubtypesCount
        {
            get { return 1; }
        }

        public override string Name
        {
            get
            {

                int aSubtypeIndex = this.SubtypeIndex;
                // Subtype 0 is the worst-load-case variant. Any other index is the
                // selected-load-case variant, whose title drops the qualifier when cPPLMain is set
                // and exactly one load case exists.
                switch (aSubtypeIndex)
                {
                    case 0:
                        return "Crossarm Analysis (Worst LoadCase)";

                    default:
                        if ((this.cPPLMain != null) && (this.cPPLMain.toolStripComboBoxActiveLoadCase.Items.Count == 1))
                        {
                            return "Crossarm Analysis";
                        }
                        return "Crossarm Analysis (Selected LoadCase)";
                }
            }
        }

        public override string Description
        {
            get { return "Crossarm Detailed Analysis Report"; }
        }

        public override string ToString()
        {
            return this.Name;
        }

        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            if (this.Filtered == true)
            {
                return false;
            }

            return true;
        }


        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole)
        {
            // Stored before the checks so that Name can read the load case count afterwards.
            this.cPPLMain = pPPLMain;

            if (this.Filtered == true)
            {
                return false;
            }

            if (this.IsMultipoleOrLatticeStructure(pPole) == true)
            {
                return false;
            }

            if (HasCrossarms(pPole) == false)
            {
                return false;
            }

            if (this.cPPLMain.toolStripComboBoxActiveLoadCase.Items.Count < 1)
            {
                return false;
            }

            // With exactly one load case, subtype 0 (worst load case) is not offered; the other
            // subtype still applies.
            if ((this.cPPLMain.toolStripComboBoxActiveLoadCase.Items.Count == 1) && (this.SubtypeIndex == 0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Depth-first search of the element tree that stops at the first PPLCrossArm found; a null
        /// element or a tree with no crossarm gives false.
        /// </summary>
        private bool HasCrossarms(PPLElement pElem)
        {
            if (pElem == null)
            {
                return false;
            }

            if (pElem is PPLCrossArm)
            {
                return true;
            }

            foreach (PPLElement aChild in pElem.Children)
            {
                if (HasCrossarms(aChild) == true)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
		/// Creates a new report document
		/// </summary>
		/// <param name="pPPLMain">Instance of base class PPLMain.</param>
		/// <param name="pSelectedFiles">List of FileInfo objects representing files to be processed.</param>
        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            this.cPPLMain = pPPLMain;
            this.cDocument = new Document();

        }

        public override void AddPole(PPLPole pPole, String pPoleName)
        {
            try
            {
                PPLPole aPole = pPole;
                // CurrentPoleLoadInfo supplies the cLAC used by the analysis; without it the user
                // gets a message and nothing is appended.
                if ((this.cPPLMain.CurrentPoleLoadInfo != null))
                {
                    string aFileName = "Not Saved";
                    // The name stays "Not Saved" when the path is empty or when GetFileName
                    // throws.
                    if (cPPLMain.LoadedPolePath != String.Empty)
                    {
                        try
                        {
                            aFileName = Path.GetFileName(cPPLMain.LoadedPolePath);
                        }
                        catch
                        {

                        }
                    }
                    CrossarmAnalysis.CrossarmAnalysis cAnalysis = new CrossarmAnalysis.CrossarmAnalysis(aPole, this.cPPLMain.CurrentPoleLoadInfo.cLAC, aFileName, cPPLMain);
                    Document aDoc = this.cDocument;
                    // Appends this pole's analysis to the shared document, so CreateReport must
                    // have run first. The flag is true only for subtype 0, the worst-load-case
                    // variant.
                    cAnalysis.BuildCrossarmAnalysisReport(aDoc, this.SubtypeIndex == 0);
                }
                else
                {
                    PPLMessageBox.Show("Pole not loaded or not computed.", "Not Ready");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown to the user and not rethrown to the caller.
                PPLMessageBox.Show(ex, "Error");
            }
        }

        /// <summary>
        /// Returns the Filled report
        /// </summary>
        /// <returns>Document Information</returns>
        public override MigraDocCore.DocumentObjectModel.Document GetReport()
        {
            return this.cDocument;
        }

        public override void ShowReport(PPLMain pPPLMain, PPLPole pPole)
        {
            // This report is a dashboard type, so the standalone display path is not supported.
            throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
        }

        public override void Reset()
        {
            // After this call, CreateReport must run again before AddPole or GetReport can give a
            // document.
            this.cPPLMain = null;
            this.cDocument = null;
        }


    }

}
