/*
 * Exposes each legacy RDLC report as a standalone report subtype. The list of reports comes from
 * LegacyReportsViewerForm, is cached in a static dictionary shared by every instance, and is
 * walked in enumeration order so that SubtypeIndex picks an entry by position. IsApplicable stores
 * the PPLMain used later by Name and ShowReport, and the list must be loaded (through
 * SubtypesCount) before IsApplicable, ShowReport or printing can match an entry. Reports are
 * shown, saved as PDF or printed through a viewer form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MigraDocCore.DocumentObjectModel;
using LegacyReports;
using LanlaNex;

namespace MisaNia
{
    public class Report : ReportTemplate
    {
        private PPLMain cPPLMain;

        /// <summary>
        /// Static, so it is loaded once and shared by all Report instances; it stays null until
        /// SubtypesCount first runs.
        /// </summary>
        public static Dictionary<string, string> cAvailableRDLCfiles;

        /// <summary>
        /// Loads the cache on first read using a viewer form built with the current cPPLMain. With
        /// an empty list this returns -1.
        /// </summary>
        public override Int32 SubtypesCount
        {
            get
            {
                if (cAvailableRDLCfiles == null)
                {
                    using (LegacyReportsViewerForm vForm = new LegacyReportsViewerForm(cPPLMain, false))
                    {
                        cAvailableRDLCfiles = vForm.GetAvailableRDLClist();
                    }
                }

                //Subtract one for the group label
                return cAvailableRDLCfiles.Count() - 1;
            }
        }

        public override REPORT_TYPE Type
        {
            get
            {
                return REPORT_TYPE.STANDALONE;
            }
        }

        public override String Name
        {
            get
            {
                // Reading SubtypesCount only loads the cache; the value itself is not used.
                // Without a PPLMain the list cannot be loaded, so the error text is returned
                // instead.
                if (cAvailableRDLCfiles == null)
                {
                    if (cPPLMain != null)
                    {
                        Int32 vCount = SubtypesCount;
                    }
                    else
                    {
                        return "**Error in Legacy Report Index**";
                    }
                }

                // Positions count from 0 in dictionary order. For example, SubtypeIndex 2 returns
                // the third key followed by " (Legacy)". An index past the end falls through to
                // the error text.
                Int32 vIndex = 0;
                foreach (KeyValuePair<String, String> vKVP in cAvailableRDLCfiles)
                {
                    if (SubtypeIndex == vIndex)
                    {
                        return vKVP.Key + " (Legacy)";
                    }
                    ++vIndex;
                }

                return "**Error in Legacy Report Index**";
            }
        }

        public override String Description
        {
            get
            {
                return Name;
            }
        }

        public override String ToString()
        {
            return Name;
        }

        public override Boolean IsApplicable(PPLMain pPPLMain, PPLPole pPole)
        {
            // Stored before any check so that Name and ShowReport have a PPLMain later, even when
            // this returns false.
            cPPLMain = pPPLMain;
            if (cAvailableRDLCfiles == null)
            {
                return false;
            }

            if (cAvailableRDLCfiles.Count() < 1)
            {
                return false;
            }

            if (Filtered)
            {
                return false;
            }

            // Index 0 is never offered, which matches the one entry taken off in SubtypesCount.
            if (SubtypeIndex == 0)
            {
                return false;
            }

            // Only single wood poles qualify: multipole or lattice structures, and any other pole
            // class, return false.
            return !IsMultipoleOrLatticeStructure(pPole) && pPole is PPLWoodPole;
        }

        /// <summary>
        /// Uses the same cache and filter checks as IsApplicable, without the index-0 check, and
        /// accepts only the WOOD type.
        /// </summary>
        public override Boolean IsApplicableForType(PPLMain.POLE_TYPE pType)
        {
            if (cAvailableRDLCfiles == null)
            {
                return false;
            }

            if (cAvailableRDLCfiles.Count() < 1)
            {
                return false;
            }

            if (Filtered)
            {
                return false;
            }

            return pType == PPLMain.POLE_TYPE.WOOD;
        }

        public override Boolean BatchReportingSupported
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Standalone reports are not built pole by pole. Output goes through ShowReport,
        /// SaveStandaloneReportToPDF or PrintStandaloneReport instead, so this method and the two
        /// that follow throw.
        /// </summary>
        public override void CreateReport(PPLMain pPPLMain, List<System.IO.FileInfo> pSelectedFiles)
        {
            throw new NotImplementedException("Report is REPORT_TYPE.STANDALONE");
        }

        public override void AddPole(PPLPole pPole, String pPoleName)
        {
            throw new NotImplementedException("Report is REPORT_TYPE.STANDALONE");
        }

        public override Document GetReport()
        {
            throw new NotImplementedException("Report is REPORT_TYPE.STANDALONE");
        }

        /// <summary>
        /// Opens the viewer as a modal dialog for the chosen entry. The loop expects
        /// cAvailableRDLCfiles to be already loaded.
        /// </summary>
        public override void ShowReport(PPLMain pPPLMain, PPLPole pPole)
        {
            cPPLMain = pPPLMain;//save in case needed later
            using (LegacyReportsViewerForm vForm = new LegacyReportsViewerForm(cPPLMain, true))
            {
                cPPLMain.SetToolFormPosition(vForm);
                // Counting here starts at 0, as in Name, so SubtypeIndex n selects the entry Name
                // shows. If no entry matches, cSelectedReport is left unset.
                Int32 vIndex = 0;
                foreach (KeyValuePair<String, String> vKVP in cAvailableRDLCfiles)
                {
                    if (SubtypeIndex == vIndex)
                    {
                        vForm.cSelectedReport = vKVP.Key;
                    }
                    ++vIndex;
                }

                vForm.ShowDialog();
            }
        }

        /// <summary>
        /// Renders the selected entry to pPath with a minimized viewer. Any exception, including
        /// one raised when the cache was never loaded, gives an empty string instead of the path.
        /// </summary>
        public override String SaveStandaloneReportToPDF(PPLMain pPPLMain, String pPath)
        {
            try
            {
                cPPLMain = pPPLMain;
                using (LegacyReportsViewerForm vForm = new LegacyReportsViewerForm(cPPLMain, false))
                {
                    Int32 vIndex = 0;
                    foreach (KeyValuePair<String, String> vKVP in cAvailableRDLCfiles)
                    {
                        // The form is minimized and shown on every pass until the entry matches,
                        // so it exists on screen when the report is printed.
                        vForm.WindowState = FormWindowState.Minimized;
                        vForm.Show();
                        if (SubtypeIndex == vIndex)
                        {
                            vForm.cSelectedReport = vKVP.Key;
                            vForm.PrintReportToFile(vKVP.Key, pPath);

                            return pPath;
                        }
                        ++vIndex;
                    }
                }
            }
            catch
            {
                return String.Empty;
            }

            return pPath;
        }

        /// <summary>
        /// Renders the selected entry to streams and sends them to pPrinterName. Exceptions are
        /// caught and ignored, so a failure gives no signal to the caller.
        /// </summary>
        public override void PrintStandaloneReport(PPLMain pPPLMain, String pPrinterName)
        {
            try
            {
                cPPLMain = pPPLMain;
                using (LegacyReportsViewerForm vForm = new LegacyReportsViewerForm(cPPLMain, false))
                {
                    Int32 vIndex = 0;
                    foreach (KeyValuePair<String, String> vKVP in cAvailableRDLCfiles)
                    {
                        vForm.WindowState = FormWindowState.Minimized;
                        vForm.Show();
                        if (SubtypeIndex == vIndex)
                        {
                            vForm.cSelectedReport = vKVP.Key;
                            List<System.IO.Stream> vStreams = new List<System.IO.Stream>();
                            vForm.PrintReportToStream(vKVP.Key, ref vStreams);

                            if (vStreams.Count > 0)
                            {
                                foreach (System.IO.Stream vStream in vStreams)
                                {
                                    // Rewound to position 0 so that PrintStreams reads each stream
                                    // from its beginning.
                                    vStream.Position = 0;
                                }
                                cPPLMain.PrintStreams(ref vStreams, pPrinterName);
                            }
                            // The streams are closed and disposed whether or not any were printed.
                            foreach (System.IO.Stream vStream in vStreams)
                            {
                                vStream.Close();
                                vStream.Dispose();
                            }
                            vStreams.Clear();
                        }
                        ++vIndex;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears only the PPLMain reference. The static report list stays cached.
        /// </summary>
        public override void Reset()
        {
            cPPLMain = null;
        }
    }
}
