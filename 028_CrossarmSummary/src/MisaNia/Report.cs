/*
 * Report plugin that wraps CrossarmSummary. CreateReport stores the main object and starts a new
 * document, AddPole appends one pole's crossarm report to it, GetReport hands the document back
 * and Reset drops both references. AddPole needs CreateReport to have run first, since it reads
 * cPPLMain and writes into cDocument.
 */
using System;
using System.Collections.Generic;
using System.IO;

using MigraDocCore.DocumentObjectModel;

using LanlaNex;

namespace MisaNia
{
    public class Report : ReportTemplate
    {
        private MigraDocCore.DocumentObjectModel.Document cDocument;
        private PPLMain cPPLMain;
        
        public override ReportTemplate.REPORT_TYPE Type
        {
            get { return ReportTemplate.REPORT_TYPE.REPORT_TEMPLATE; }
        }
        public override string Name
        {
            get { return "Crossarm Summary"; }
        }
        public override string Description
        {
            get { return "Crossarm Summary Report"; }
        }

        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Rejects filtered templates and multipole or lattice structures, then offers the report
        /// only when a crossarm exists anywhere under the pole.
        /// </summary>
        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole)
        {
            if (this.Filtered)
                return false;

            if (this.IsMultipoleOrLatticeStructure(pPole))
                return false;
            
            return HasCrossarms(pPole);
        }
        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            if (this.Filtered)
                return false;

            return true;
        }

        /// <summary>
        /// Depth-first search of the element tree that stops at the first PPLCrossArm found. A null
        /// element counts as having none.
        /// </summary>
        private bool HasCrossarms(PPLElement pElem)
        {
            if (pElem == null)
                return false;

            if (pElem is PPLCrossArm)
                return true;

            foreach (var item in pElem.Children)
	        {
                if (HasCrossarms(item))
                    return true;
	        }

            return false;
        }

        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            cPPLMain = pPPLMain;

            cDocument = new Document();
        }

        public override void AddPole(PPLPole pPole, string pPoleName)
        {
            try
            {
                PPLPole pole = pPole;

                // The load constants come from the current load info, so without it no report is
                // built and a message is shown instead.
                if (cPPLMain.CurrentPoleLoadInfo != null)
                {
                    // Shown when no pole path is loaded. If reading the file name throws, the
                    // exception is swallowed and this value is kept.
                    string filename = "Not Saved";
                    if (cPPLMain.LoadedPolePath != String.Empty)
                    {
                        try
                        {
                            filename = Path.GetFileName(cPPLMain.LoadedPolePath);
                        }
                        catch
                        {
                        }
                    }

                    CrossarmSummary.CrossarmSummary crossarmSummary = new CrossarmSummary.CrossarmSummary(pole, cPPLMain.CurrentPoleLoadInfo.cLAC, filename, cPPLMain);

                    Document d = cDocument;

                    crossarmSummary.BuildReport(d);
                }
                else
                {
                    PPLMessageBox.Show("Pole not loaded or not computed.", "Not Ready");
                }
            }
            catch (Exception e)
            {
                // Errors from building the report are shown to the user and not rethrown.
                PPLMessageBox.Show(e, "Error");
            }
        }

        public override Document GetReport()
        {
            return cDocument;
        }

        /// <summary>
        /// Only the template flow is supported, so calling this always throws.
        /// </summary>
        public override void ShowReport(PPLMain pPPLMain, PPLPole pPole)
        {
            throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
        }

        public override void Reset()
        {
            cPPLMain = null;
            cDocument = null;
        }

    }
}
