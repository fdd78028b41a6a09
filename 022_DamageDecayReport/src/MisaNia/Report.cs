/*
 * Plugs the damage and decay report into the host's report framework as a post-analysis report.
 * CreateReport stores the host and starts an empty Document, AddPole appends each pole's pages to
 * it, GetReport returns it, and Reset clears both. A pole counts as applicable when its element
 * tree contains a wood pole damage or decay element.
 */
using System;
using System.IO;
using System.Drawing.Imaging;
using System.Collections.Generic;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.Shapes.Charts;
using static LanlaNex.PPLMain;
using DamageDecayReport;
using LanlaNex;
using static LanlaNex.ReportItems;

namespace MisaNia
{
    public class Report : ReportTemplate
    {
        Document cDocument;
        PPLMain cPPLMain;
        public override REPORT_TYPE Type { get { return REPORT_TYPE.POST_ANALYSIS; } }
        public override string Name { get { return "Decay Damage"; } }
        public override string Description { get { return "Decay Damage Report"; } }
        public override string ToString()
        {
            return Name;
        }
        public override bool IsApplicable(PPLMain pPPLMain, PPLPole pPole)
        {
            // A filtered report is never applicable, whatever the pole holds.
            if (Filtered) return false;
            return HasDamageElements(pPole);
        }

        public override bool IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            if (Filtered) return false;
            return true;
        }

        /// <summary>
        /// Does a depth-first search of the element tree and stops at the first damage or decay
        /// element. A null element gives false.
        /// </summary>
        private bool HasDamageElements(PPLElement pElem)
        {
            if (pElem == null) return false;
            if (pElem is PPLWoodPoleDamageOrDecay)
                return true;

            foreach (PPLElement lElem in pElem.Children)
            {
                if (HasDamageElements(lElem)) return true;
            }

            return false;
        }

        /// <summary>
        /// Must run before AddPole, which reads both fields set here. pSelectedFiles is ignored.
        /// </summary>
        public override void CreateReport(PPLMain pPPLMain, List<FileInfo> pSelectedFiles)
        {
            cPPLMain = pPPLMain;
            cDocument = new Document();
        }

        public override void AddPole(PPLPole pPole, string pPoleName)
        {
            try
            {
                // For a multi-pole structure, only child poles that hold damage are reported. Each
                // one is built with the structure's current load constants.
                if (pPole is PPLMultiPoleStructure)
                {
                    var mChildren = pPole.Children;
                    foreach (PPLElement mElement in mChildren)
                    {
                        var lPole = mElement as PPLPole;

                        if (cPPLMain.HasDamageElements(lPole))
                        {
                            var lLAC = cPPLMain.CurrentPoleLoadInfo.cLAC;
                            var lRpt = new DamageDecayReport.DamageDecayReport(lPole, lLAC, cPPLMain.ReportingLoadedPolePath, cPPLMain);
                            var lDocument = cDocument;
                            // Charts are left out for each pole in this report.
                            lRpt.BuildReport(lDocument, false);
                        }
                    }
                }
                else
                {
                    var lRpt = new DamageDecayReport.DamageDecayReport(pPole, cPPLMain.CurrentPoleLoadInfo.cLAC, cPPLMain.ReportingLoadedPolePath, cPPLMain);
                    var lDocument = cDocument;
                    lRpt.BuildReport(lDocument, false);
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
            // Always throws, because this report runs only as POST_ANALYSIS.
            throw new NotImplementedException("Report is not REPORT_TYPE.STANDALONE");
        }

        public override void Reset()
        {
            cPPLMain = null;
            cDocument = null;
        }
    }
}
