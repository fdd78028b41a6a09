using System;
using System.IO;
using System.Collections.Generic;

using MigraDocCore.DocumentObjectModel;
using PPL_CorvusImageViewer;

namespace LanlaNex {

    /// <summary>
    /// Base for pole reports. Each subclass supplies its type, name and report building; this base
    /// keeps the per-report filter flag in the registry.
    /// </summary>
    public abstract class ReportTemplate {

        #region ABSTRACT DEFINITIONS
        #region TYPES
        public enum REPORT_TYPE {
            INTEGRATED, STANDALONE, BULK_SUMMARY, BATCH_ONLY,
            // The names the host and the report parts use: shown in the reports pane and built per pole,
            // built once over the selected files, or per pole in batch only.
            DASHBOARD = INTEGRATED, NONE = INTEGRATED, STATISTICS = INTEGRATED, ADDPOLE = INTEGRATED, POST_ANALYSIS = INTEGRATED, CONCATENATED = INTEGRATED,
            CUSTOM = INTEGRATED, REPORT_TEMPLATE = INTEGRATED, DOCUMENT = INTEGRATED, POLE = INTEGRATED, IMAGE = INTEGRATED,
            GROUP = BULK_SUMMARY, CONTRIBUTING = BATCH_ONLY
        };
        #endregion TYPES
        #region PROPERTIES

        /// <summary>
        /// The type of the report.
        /// </summary>
        public abstract REPORT_TYPE Type { get; }
        /// <summary>
        /// The name of the report.
        /// </summary>
        public abstract String Name { get; }
        /// <summary>
        /// The description of the report.
        /// </summary>
        public abstract String Description { get; }
        #endregion PROPERTIES
        #region METHODS
        /// <summary>
        /// Whether the given pole is applicable to the report.
        /// </summary>
        /// <param name="pPole">The pole.</param>
        /// <returns>Whether the given pole is applicable to the report.</returns>
        public abstract Boolean IsApplicable(PPLMain pOBRAVOMain, PPLPole pPole);

        public abstract Boolean IsApplicableForType(PPLMain.POLE_TYPE pType);

        /// <summary>
        /// Creates the report.
        /// </summary>
        /// <param name="pSelectedFiles">The selected files, if any.</param>
        public abstract void CreateReport(PPLMain pOBRAVOMain, List<FileInfo> pSelectedFiles);
        /// <summary>
        /// Adds the given pole to the report.
        /// </summary>
        /// <param name="pPole">The pole.</param>
        /// <param name="pPoleName">The name of the pole.</param>
        public abstract void AddPole(PPLPole pPole, String pPoleName);
        /// <summary>
        /// Gets the report.
        /// </summary>
        /// <returns>The report.</returns>
        public abstract Document GetReport();

        /// <summary>
        /// Shows the report.
        /// </summary>
        /// <param name="pPole">The pole.</param>
        public abstract void ShowReport(PPLMain pOBRAVOMain, PPLPole pPole);
        /// <summary>
        /// Resets the report.
        /// </summary>
        public abstract void Reset();
        #endregion METHODS

        #endregion ABSTRACT DEFINITIONS

        public Int32 SubtypeIndex = 0;

        protected PPLMain cPPLMain;
        protected Document cDocument;

        public virtual Int32 SubtypesCount {
            get {
                return 0;
            }
        }

        private Boolean cFiltered = false;
        private Boolean cFilterSet = false;

        /// <summary>
        /// The flag is stored under ReportFilters with the report Name as the value name, so two
        /// reports with the same Name share one flag.
        /// </summary>
        public Boolean Filtered {
            set {
                // A failed registry write is only logged; the in-memory flag has already changed
                // and is still returned by the getter.
                try {
                    cFiltered = value;
                    OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(OBRAVOMain.cRegistryBase + @"ReportFilters").SetValue(this.Name, this.cFiltered);
                } catch (Exception ex) {
                    OBRAVOMain.LogException(ex);
                }
            }
            get {
                try {
                    // The registry is read only on the first successful get and cached after that.
                    // If it throws, cFilterSet stays false and the next get tries again.
                    if (!cFilterSet) {
                        String vKeyPath = OBRAVOMain.cRegistryBase + @"ReportFilters";
                        var vKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(vKeyPath);
                        // With no key or no value yet, the current default (false) is written so
                        // later reads find a stored value.
                        if (vKey == null) { //no report filters stored so far, so let's create such a key
                            vKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey((String)vKeyPath);
                            vKey.SetValue(this.Name, cFiltered);
                        } else {
                            var vValue = vKey.GetValue(this.Name);
                            if(vValue == null) {
                                vKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey((String)vKeyPath);
                                vKey.SetValue(this.Name, cFiltered);
                            } else {
                                // Convert.ToBoolean also accepts a string such as "True", not only
                                // a boxed bool.
                                cFiltered = Convert.ToBoolean(vValue);
                            }
                        }
                        cFilterSet = true;
                    }
                } catch (Exception ex) {
                    OBRAVOMain.LogException(ex);
                }
                return cFiltered;
            }
        }

        public override String ToString() {
            return this.Name;
        }

        #region BATCH REPORTING
        /// <summary>
        /// Only STANDALONE is excluded. Any enum value not listed falls through to false.
        /// </summary>
        public virtual Boolean BatchReportingSupported {
            get {
                switch (this.Type) {
                    case REPORT_TYPE.STANDALONE: {
                            return false;
                        }
                    case REPORT_TYPE.BATCH_ONLY:
                    case REPORT_TYPE.INTEGRATED:
                    case REPORT_TYPE.BULK_SUMMARY: {
                            return true;
                        }
                    default: {
                            break;
                        }
                }
                return false;
            }
        }
        /// <summary>
        /// Standalone Only If Applicable
        /// </summary>
        /// <returns>Path to the pdf file</returns>
        public virtual String SaveStandaloneReportToPDF(PPLMain pOBRAVOMain, String pPath) {
            throw new NotImplementedException("Not implemented");
        }
        public virtual void PrintStandaloneReport(PPLMain pOBRAVOMain, String pPrinterName) {
            throw new NotImplementedException("Not implemented");

        }
        #endregion BATCH REPORTING

        #region Helpers
        /// <summary>
        /// Any pole inside a multi-pole structure is judged by its whole structure. This check runs
        /// before the wood check, so a wood pole beside a steel one yields false.
        /// </summary>
        protected Boolean IsAllWood(OBRAVOPole pPole) {
            if (pPole == null)
                return false;
            if (pPole.Parent is OBRAVOMultiPoleStructure) {
                return IsAllWood((OBRAVOPole)pPole.Parent);
            }
            if (pPole is OBRAVOWoodPole) {
                return true;
            }
            // Non-pole children are ignored. The result is true only with at least one pole child
            // and all of them wood: wood, wood, insulator gives true; wood, steel gives false; no
            // poles gives false.
            if (pPole is OBRAVOMultiPoleStructure) {
                int poleCount = 0;
                foreach (OBRAVOElement element in pPole.Children) {
                    if (element is OBRAVOPole) {
                        if (element is OBRAVOWoodPole) {
                            poleCount++;
                        } else {
                            return false;
                        }
                    }
                }
                return poleCount > 0;
            }
            return false;
        }
        /// <summary>
        /// Checks only the pole itself and its direct parent.
        /// </summary>
        protected Boolean IsMultipoleOrLatticeStructure(OBRAVOPole pPole) {
            if (pPole == null)
                return false;
            if (pPole is OBRAVOMultiPoleStructure || pPole is OBRAVOLatticeStructure) {
                return true;
            }
            if (pPole.Parent == null)
                return false;
            if (pPole.Parent is OBRAVOMultiPoleStructure || pPole.Parent is OBRAVOLatticeStructure) {
                return true;
            }
            return false;
        }

        #endregion
    }

}
