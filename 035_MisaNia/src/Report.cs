/*
 * Builds a clearance analysis report as a dashboard report, collecting content into a MigraDoc
 * document. CreateReport must run first: it stores the main object and a new Document that the
 * other members share. AddPole checks the current pole for clearance elements and has a
 * clearances-and-violations builder write into that document, which GetReport returns. Reset
 * clears both fields. IsApplicable hides the report when filtered, for multipole or lattice
 * structures, or when no clearance element exists in the pole's tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using LanlaNex;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;

namespace MisaNia
{
    public class Report : ReportTemplate
    {
        /// <summary>
        /// Shared output document; null before CreateReport and after Reset.
        /// </summary>
        private Document cDocument;
        private PPLMain cPPLMain;

        #region Overrides

        // Report Type
        public override ReportTemplate.REPORT_TYPE Type
        {
            get { return ReportTemplate.REPORT_TYPE.DASHBOARD; }
        }

        // Menu Title
        public override string Name
        {
            get { return "Clearance Report"; }
        }

        // Tool tip description
        public override string Description
        {
            get { return "Clearance Analysis Report"; }
        }

        // Return description
        public override string ToString()
        {
            return this.Name;
        }

        // Check visible
        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole)
        {
            if (this.Filtered)
                return false;

            if (this.IsMultipoleOrLatticeStructure(pPole))
                return false;

            return this.HasClearanceElements(pPole);
        }

        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            return !this.Filtered;
        }

        /// <summary>
        /// Depth-first walk of the element tree that stops at the first PPLClearance found, so a
        /// clearance two levels below the pole returns true without visiting later siblings.
        /// </summary>
        private bool HasClearanceElements(PPLElement pElem)
        {
            if (pElem == null)
                return false;

            if (pElem is PPLClearance)
                return true;

            foreach (PPLElement lChild in pElem.Children)
            {
                if (this.HasClearanceElements(lChild))
                    return true;
            }

            return false;
        }

        // Create Report
        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            cPPLMain = pPPLMain;
            cDocument = new Document();
        }

        // Add Pole
        public override void AddPole(PPLPole pPole, string pPoleName)
        {
            // Any exception is caught and discarded, so a failing pole adds nothing and the caller
            // carries on.
            try
            {
                // The pole comes from cPPLMain's current pole; without clearance elements a
                // message box is shown and nothing is written.
                PPLPole lPole = cPPLMain.GetPole();
                cPPLMain.InitializeClearanceElements(lPole, cPPLMain.CurrentPoleLoadInfo.cLAC);
                if (!cPPLMain.HasClearanceElements(lPole))
                {
                    PPLMessageBox.Show("No Clearance Elements are present on pole.", "No Clearance");
                    return;
                }

                cPPLMain.InitializeClearanceElements(lPole, cPPLMain.CurrentPoleLoadInfo.cLAC);
                // The builder writes into the cDocument created by CreateReport and is disposed
                // once done.
                using (ClearancesAndViolations lClearanceReport = new ClearancesAndViolations(cPPLMain, cPPLMain.CurrentPoleLoadInfo.cLAC))
                {
                    lClearanceReport.BuildReport(cDocument, true, true);
                }
            }
            catch
            {
            }
        }

        // Get report 
        public override Document GetReport()
        {
            return cDocument;
        }

        // Show report
        public override void ShowReport(PPLMain pPPLMain, PPLPole pPole)
        {
            // Declared DASHBOARD, so this standalone entry point always throws.
            throw new NotImplementedException(@"Report is not REPORT_TYPE.STANDALONE");
        }

        // Reset report
        public override void Reset()
        {
            // After Reset, GetReport returns null until CreateReport runs again.
            cPPLMain = null;
            cDocument = null;
        }

        #endregion
    }
}
