/*
 * Adds a "FEM Model Export" entry to the host application's menu. When clicked, it writes the
 * currently loaded pole structure as a Frame3DD control text file. AddToMenu stores the host
 * reference, inserts the entry and wires two handlers: one enables the entry only while the active
 * pole uses FEM load info, the other runs the export. The export builds a model through the pole's
 * BuildFiniteElementModel, sets pole capacities, then calls WriteControlFile. WriteControlFile
 * walks the model's nodes, beams and single static load case and prints each as a fixed-column
 * section, converting units on the way.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.IO;
using LanlaNex;
using PriteNex;

namespace OCalcProPlugin
{
    /// <summary>
    /// Host-facing tool plugin. The host must call AddToMenu before either handler can fire,
    /// because that call is what sets cPPLMain and cFEMbutton.
    /// </summary>
    public class Plugin : PPLPluginInterface
    {

        /// <summary>
        /// Host main-window reference, captured in AddToMenu and then read by both the enable check
        /// and the export.
        /// </summary>
        PPLMain cPPLMain;
        /// <summary>
        /// The menu entry created in AddToMenu; its Enabled flag is recomputed each time the parent
        /// drop-down opens.
        /// </summary>
        ToolStripMenuItem cFEMbutton;

        public PLUGIN_TYPE Type
        {
            // TOOL type: the plugin only contributes a menu entry, which is why AddForm refuses to
            // run.
            get { return PLUGIN_TYPE.TOOL; }
        }

        public string Name
        {
            get { return "FEM Model Export"; }
        }

        public string Description
        {
            // Description reuses Name, so both report "FEM Model Export".
            get { return Name; }
        }

        public void AddForm(PPLMain pPPLMain)
        {

            // Throws on every call, since this plugin has no docked form to add.
            throw new NotImplementedException(Name + " is not a docked plugin.");

        }

        public void AddToMenu(PPLMain pPPLMain, ToolStrip pToolStrip)
        {

            // Stored first because both handlers wired below dereference it.
            cPPLMain = pPPLMain;

            cFEMbutton = new ToolStripMenuItem(Name);

            // Only the strip's first item is examined. If it is not a drop-down button, the entry
            // still gets its click handler but is never placed on any menu. The strip must hold at
            // least one item, or indexing it throws.
            int I = 0;
            if (pToolStrip.Items[I] is ToolStripDropDownButton)
            {
                ToolStripDropDownButton tsb = (pToolStrip.Items[I] as ToolStripDropDownButton);
                // Inserting at Count - 1 twice gives the order "..., FEM entry, separator, last
                // existing entry", because the second insert sees the count already grown by one.
                // The drop-down must already hold at least one entry; with none, the index is -1
                // and Insert throws.
                tsb.DropDownItems.Insert(tsb.DropDownItems.Count - 1, cFEMbutton);
                tsb.DropDownItems.Insert(tsb.DropDownItems.Count - 1, new ToolStripSeparator());

                // Re-evaluates the entry's enabled state every time the menu opens, so it follows
                // whichever pole is currently loaded.
                tsb.DropDownOpened += tsb_DropDownOpened;
            }

            cFEMbutton.Click += FEM_Click;

        }

        /// <summary>
        /// Any exception escaping the export is shown as a message box instead of propagating into
        /// the host's event handling.
        /// </summary>
        private void FEM_Click(object sender, EventArgs e)
        {
            try
            {
                FEM_Export();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The entry stays disabled when there is no host reference, no main structure is loaded,
        /// or the current pole load info is not the FEM kind.
        /// </summary>
        private void tsb_DropDownOpened(object sender, EventArgs e)
        {

            Boolean lIsFEM = false;

            if (cPPLMain != null)
            {
                lIsFEM = false;

                if (cPPLMain.GetMainStructure()!=null)
                {
                    lIsFEM = (cPPLMain.CurrentPoleLoadInfo is PoleLoadInfoFEM);
                }
            }

            cFEMbutton.Enabled = lIsFEM;

        }

        /// <summary>
        /// This plugin supplies no clearance sag provider, so the host always receives null.
        /// </summary>
        public PPLClearance.ClearanceSagProvider GetClearanceSagProvider(PPLMain pMain)
        {
            return null;
        }

        /// <summary>
        /// Runs the whole export in order: confirm FEM load info, ask for a file, pick the
        /// environment, build the model, check its messages, set capacities, then write. Each
        /// return inside the writing block leaves the method at once. Those returns skip both the
        /// "saved" message and the remembered-directory update at the end.
        /// </summary>
        private void FEM_Export()
        {
            if (cPPLMain.CurrentPoleLoadInfo is PoleLoadInfoFEM)
            {

                using (SaveFileDialog lSFD = new SaveFileDialog())
                {

                    lSFD.Filter = "Frame3DD control file|*.f3dd";
                    lSFD.Title = "Frame3DD";
                    // Starts in the folder last stored under Plugins/Frame3DD "Path", falling back
                    // to the user's documents folder when nothing is stored yet.
                    lSFD.InitialDirectory = cPPLMain.GetRegistryValueString("Plugins/Frame3DD", "Path", Environment.GetFolderPath(Environment.SpecialFolder.Personal).ToString());

                    if (lSFD.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            // The file is opened, and truncated if it already exists, before the
                            // structure checks below. It therefore exists on disk even when a
                            // check stops the export.
                            using (StreamWriter lSw = new StreamWriter(lSFD.FileName))
                            {
                                // The same main structure that the enable check looked at is the
                                // one exported.
                                PPLPole lPole = cPPLMain.GetMainStructure();

                                // Only these five structure kinds are exported; anything else
                                // falls to the "No FEM capable structure" message.
                                if (lPole is PPLLatticeStructure || lPole is PPLWoodPole || lPole is PPLMultiPoleStructure || lPole is PPLSteelPole || lPole is PPLSegmentedPole)
                                {
                                    PPLEnvironment lPPLEnv = null;
                                    LoadAnalysisConstants lLAC=null;

                                    // The environment supplies the load analysis constants used
                                    // both for the model build and for the capacity step further
                                    // down.
                                    List<PPLEnvironment> lEnvironments = lPole.GetEnvironments();
                                    if (lEnvironments.Count > 0)
                                    {
                                        // The active load case combo box's selected index picks
                                        // the environment, so its item order must match the order
                                        // GetEnvironments returns. An index of -1 or one past the
                                        // list end would throw here.
                                        lPPLEnv = lEnvironments[cPPLMain.toolStripComboBoxActiveLoadCase.SelectedIndex];
                                        lLAC = new LoadAnalysisConstants(lPPLEnv);
                                    }
                                    else if (!(lPole is PPLMultiPoleStructure))
                                    {
                                        // Only a multi-pole structure may continue without any
                                        // environment, entering the build with lPPLEnv and lLAC
                                        // still null; every other kind stops here.
                                        PPLMessageBox.Show("No LoadCase available.");
                                        return;
                                    }

                                    // A fresh, empty model for each export, filled by the pole's
                                    // build call that follows.
                                    Frame3DD lFEM = new Frame3DD();

                                    StringCollection lErrs = new StringCollection();
                                    // Environment and constants go by ref, so the build can supply
                                    // or replace them before they are reused for capacities.
                                    if (lPole.BuildFiniteElementModel(lFEM, ref lPPLEnv, ref lLAC, lErrs, true, null))
                                    {

                                        // Even a successful build is abandoned when it reports
                                        // messages. They are shown together, one per line, and
                                        // nothing is written.
                                        if (lErrs.Count > 0)
                                        {
                                            StringBuilder lSb = new StringBuilder();
                                            foreach (String lErr in lErrs)
                                            {
                                                lSb.AppendLine(lErr);
                                            }
                                            PPLMessageBox.Show(lSb.ToString(), "FEM Engine Creation Error");
                                            return;
                                        }

                                        try
                                        {
                                            // Lattice structures skip the capacity step. The other
                                            // accepted kinds recompute pole load info from the
                                            // same constants, and that result must be the FEM
                                            // variant to continue.
                                            if(!(lPole is PPLLatticeStructure))
                                            {

                                                PPLPole lPPLP = (PPLPole)lPole;
                                                PoleLoadInfo lPoleLoadInfo = lPPLP.GetPoleLoadInfo(lLAC, true);
                                                if (lPoleLoadInfo is PoleLoadInfoFEM)
                                                {
                                                    lPPLP.SetFiniteElementCapacities(lFEM, (lPoleLoadInfo as PoleLoadInfoFEM));
                                                }
                                                else
                                                {
                                                    PPLMessageBox.Show("Pole is not FEM capable.");
                                                    return;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            // Any exception from computing load info or setting
                                            // capacities is replaced by this generic message, and
                                            // the export stops before anything is written.
                                            PPLMessageBox.Show("Unable to set pole capacities.");
                                            return;
                                        }

                                        // The only place the file receives content.
                                        // WriteControlFile can throw, for example on triangular
                                        // loads; the outer catch then reports the error together
                                        // with the file name.
                                        lFEM.WriteControlFile(lSw);
                                        lSw.Flush();
                                        lSw.Close();
                                        // Drops the model and forces a full collection plus a
                                        // finalizer pass before control returns to the UI.
                                        lFEM = null;
                                        GC.Collect();
                                        GC.WaitForPendingFinalizers();

                                    }
                                    else
                                    {
                                        // The build returned false; its messages are shown under a
                                        // separate title, and the code continues past the using
                                        // block.
                                        StringBuilder lSb = new StringBuilder();
                                        foreach (String lErr in lErrs)
                                        {
                                            lSb.AppendLine(lErr);
                                        }
                                        PPLMessageBox.Show(lSb.ToString(), "FEM Creation Errors");
                                    }
                                }
                                else
                                {
                                    PPLMessageBox.Show("No FEM capable structure");
                                }
                            }
                            // Reached after the using block has closed the file, from whichever
                            // branch did not return.
                            PPLMessageBox.Show("Frame3DD control file saved to \"" + lSFD.FileName + "\"");
                        }
                        catch (Exception ex)
                        {
                            // Reports both the chosen path and the exception text.
                            PPLMessageBox.Show("Error saving to \"" + lSFD.FileName + "\"" + ".  " + ex.Message);
                        }

                        // Runs after success and after a caught exception alike, so the next
                        // dialog opens in this folder.
                        cPPLMain.SetRegistryValue("Plugins/Frame3DD", "Path", Path.GetDirectoryName(lSFD.FileName).ToString());
                    }

                }
            }
            else
            {
                // Reached when the current pole load info is not the FEM kind, so no dialog is
                // shown.
                PPLMessageBox.Show("FEM Solver is not selected for current pole");
            }

        }

        /// <summary>
        /// Holds a finite-element model and serializes it as Frame3DD control text; it never
        /// solves. WriteControlFile is the only member that sets cSw, which every private writing
        /// helper uses.
        /// </summary>
        public class Frame3DD : FiniteElementBase
        {

            /// <summary>
            /// Chooses output units. ENGLISH keeps inches and scales pounds to kips; METRIC
            /// converts to millimetres, newtons and megapascals.
            /// </summary>
            public enum UNITS_CONVENTION
            {
                ENGLISH,
                METRIC
            }
            /// <summary>
            /// Flags reported to the model builder through GetCapabilities.
            /// </summary>
            private Capabilities cCapabilities;
            /// <summary>
            /// When left unset, it is ENGLISH, the enum's zero value, so every conversion helper
            /// takes its ENGLISH branch.
            /// </summary>
            public UNITS_CONVENTION cUnitsConvention;
            /// <summary>
            /// Written together with cDescription as "name:description" on the file's first line.
            /// </summary>
            public String cName = "Name not set";
            public String cDescription = "Description not set";
            /// <summary>
            /// Set at the start of WriteControlFile; Skip, Format and Write all write through it.
            /// </summary>
            private System.IO.StreamWriter cSw;

            /// <summary>
            /// Advertises every load kind the writer can emit. Triangular beam loads are turned off
            /// because WriteControlFile throws when it meets one.
            /// </summary>
            public Frame3DD()
                : base("UNKEYED")
            {

                cCapabilities = new Capabilities();
                cCapabilities.PointLoadAtNode = true;
                cCapabilities.HeavingRackingAtNode = true;
                cCapabilities.PointLoadOnBeam = true;
                cCapabilities.DistributedLoadOnBeam = true;
                cCapabilities.TrapezoidalLoadOnBeam = true;
                cCapabilities.TriangularLoadOnBeam = false;  //Need to convert to (2) trapezoidal loads
                cCapabilities.InherentGravityOnElements = true;

            }

            /// <summary>
            /// Returns the same instance on every call, so changes made by a caller persist for
            /// later callers.
            /// </summary>
            public override Capabilities GetCapabilities()
            {
                return cCapabilities;
            }

            /// <summary>
            /// Always returns false, since this class only exports and has no solver.
            /// </summary>
            public override bool SolveCycle(Algorithm pAlgorithm)
            {
                return false;
            }

            /// <summary>
            /// Blank line used to separate the file's sections.
            /// </summary>
            private void Skip()
            {
                cSw.WriteLine();
            }

            /// <summary>
            /// Builds the trailing "# name" field of a row. Null and empty names both return null,
            /// which Format skips, so unnamed items get no trailing comment.
            /// </summary>
            private String Comment(String pInput)
            {

                if (pInput == null)
                {
                    return null;
                }

                if (pInput == String.Empty)
                {
                    return null;
                }

                return "# " + pInput;
            }

            /// <summary>
            /// Writes up to fifteen fields on one line, with field n aimed at column 1 + 10*(n-1).
            /// A null field writes nothing, but later fields still pad to their own columns,
            /// leaving a blank gap. Example: Format("12", "3.5") writes "12 ", which leaves the
            /// column at 4, then seven spaces to reach column 11, then "3.5 ".
            /// </summary>
            private void Format(String p1 = null, String p2 = null,
                String p3 = null, String p4 = null,
                String p5 = null, String p6 = null,
                String p7 = null, String p8 = null,
                String p9 = null, String p10 = null,
                String p11 = null, String p12 = null,
                String p13 = null, String p14 = null,
                String p15 = null)
            {

                // cI tracks the 1-based column already reached on the line; lCurrentCol is where
                // the next field should start.
                int cI = 1;
                int lCurrentCol = 1;
                int lTargetCol = 10;

                Write(p1, lCurrentCol, ref cI);
                lCurrentCol = lCurrentCol + lTargetCol;
                Write(p2, lCurrentCol, ref cI);
                lCurrentCol = lCurrentCol + lTargetCol;
                Write(p3, lCurrentCol, ref cI);
                lCurrentCol = lCurrentCol + lTargetCol;
                Write(p4, lCurrentCol, ref cI);
                lCurrentCol = lCurrentCol + lTargetCol;
                Write(p5, lCurrentCol, ref cI);
                lCurrentCol = lCurrentCol + lTargetCol;
                Write(p6, lCurrentCol, ref cI);
                lCurrentCol = lCurrentCol + lTargetCol;
                Write(p7, lCurrentCol, ref cI);
                lCurrentCol = lCurrentCol + lTargetCol;
                Write(p8, lCurrentCol, ref cI);
                lCurrentCol = lCurrentCol + lTargetCol;
                Write(p9, lCurrentCol, ref cI);
                lCurrentCol = lCurrentCol + lTargetCol;
                Write(p10, lCurrentCol, ref cI);
                lCurrentCol = lCurrentCol + lTargetCol;
                Write(p11, lCurrentCol, ref cI);
                lCurrentCol = lCurrentCol + lTargetCol;
                Write(p12, lCurrentCol, ref cI);
                lCurrentCol = lCurrentCol + lTargetCol;
                Write(p13, lCurrentCol, ref cI);
                lCurrentCol = lCurrentCol + lTargetCol;
                Write(p14, lCurrentCol, ref cI);
                lCurrentCol = lCurrentCol + lTargetCol;
                Write(p15, lCurrentCol, ref cI);
                lCurrentCol = lCurrentCol + lTargetCol;

                // Every call ends the line, even when all arguments are null.
                cSw.WriteLine();
            }

            /// <summary>
            /// Pads with spaces up to the target column, writes the text, then one separating
            /// space. A field of ten or more characters runs past the next target column, so the
            /// following field starts right after that single space instead of at its aligned
            /// position.
            /// </summary>
            private void Write(String pString, Int32 pTargetCol, ref Int32 pCurrentCol)
            {

                if (pString == null)
                {
                    return;
                }

                while (pCurrentCol < pTargetCol)
                {
                    cSw.Write(" ");
                    pCurrentCol++;
                }
                cSw.Write(pString);
                pCurrentCol = pCurrentCol + pString.Length;
                cSw.Write(" ");
                pCurrentCol++;

            }

            /// <summary>
            /// Fixity and option flags are written as 1 for true and 0 for false.
            /// </summary>
            private String SBool(Boolean pValue)
            {
                if (pValue)
                {
                    return "1";
                }
                else
                {
                    return "0";
                }
            }

            /// <summary>
            /// METRIC multiplies by 25.4, so 10 in becomes "254". The invariant culture keeps a
            /// period as the decimal separator on any machine locale.
            /// </summary>
            private String InchesToLengthUnits(Double pInches)
            {
                if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                {
                    return pInches.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    return (pInches * 25.4).ToString(CultureInfo.InvariantCulture);
                }
            }

            /// <summary>
            /// Inverse of InchesToLengthUnits: 254 mm in METRIC returns 10 in, while ENGLISH
            /// returns the value unchanged.
            /// </summary>
            private Double UnitsToInches(Double pUnits)
            {
                if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                {
                    return pUnits;
                }
                else
                {
                    return pUnits / 25.4;
                }
            }

            private String RadiansToRotationUnits(Double pRadians)
            {
                // Converts to degrees rounded to two decimals, independent of the units
                // convention: π/4 gives "45" and 0.1 rad gives "5.73".
                return Math.Round((pRadians * 180) / Math.PI, 2).ToString(CultureInfo.InvariantCulture);
            }

            /// <summary>
            /// The METRIC factor 645.16 is 25.4 squared, so 1 in² becomes 645.16 mm². The "G8"
            /// format keeps eight significant digits.
            /// </summary>
            private String In2toAreaUnits(Double pInput)
            {
                if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                {
                    return pInput.ToString("G8", CultureInfo.InvariantCulture);
                }
                else
                {
                    return (pInput * 645.16).ToString("G8", CultureInfo.InvariantCulture);
                }
            }

            /// <summary>
            /// 416231.426 is 25.4 to the fourth power, so 1 in⁴ prints as "416231.43" under "G8".
            /// </summary>
            private String In4toSecondMomentUnits(Double pInput)
            {
                if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                {
                    return pInput.ToString("G8", CultureInfo.InvariantCulture);
                }
                else
                {
                    return (pInput * 416231.426).ToString("G8", CultureInfo.InvariantCulture);
                }
            }

            /// <summary>
            /// ENGLISH divides psi by 1000 to give ksi, turning 29,000,000 into 29000. METRIC
            /// multiplies by the psi-to-MPa factor, giving about 199948 for the same input.
            /// </summary>
            private String Psi2units(Double pInput)
            {
                if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                {
                    Double F = pInput / 1000;
                    return F.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    return (pInput * 0.006894759086775369).ToString(CultureInfo.InvariantCulture);
                }
            }

            /// <summary>
            /// ENGLISH divides by 1000 to match the klbs/in^3 header, so 0.283 becomes 0.000283.
            /// METRIC scales to the tonne/mm^3 header.
            /// </summary>
            private String LbsPerIn3toDensityUnits(Double pInput)
            {
                if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                {
                    Double F = pInput / 1000;
                    return F.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    return (pInput * 2.76799047E-8).ToString(CultureInfo.InvariantCulture);
                }
            }

            /// <summary>
            /// Pounds become kips or newtons in exponent form with two to five decimals. 1500 lb
            /// gives "1.50E+0" in ENGLISH, and 1000 lb gives "4.44822E+3" in METRIC.
            /// </summary>
            private String LbsToForceUnits(Double pInput)
            {
                if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                {
                    Double F = pInput / 1000;
                    return F.ToString("0.00###E+0", CultureInfo.InvariantCulture);
                }
                else
                {
                    return (pInput * 4.448_221_628_25).ToString("0.00###E+0", CultureInfo.InvariantCulture);
                }
            }

            /// <summary>
            /// Turns a force in output units back into pounds; in ENGLISH, 1.5 kips returns 1500.
            /// </summary>
            private Double ForceToLbs(Double pInput)
            {
                if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                {
                    return pInput * 1000;
                }
                else
                {
                    return pInput / 4.448_221_628_25;
                }
            }

            /// <summary>
            /// ENGLISH gives kip-in by dividing by 1000. METRIC multiplies by about 4.448 times 25.4 and is
            /// labelled N_mm in the header.
            /// </summary>
            private String InLbsToMomentUnits(Double pInput)
            {
                // ENGLISH example: 12000 in-lb prints as 12, matching the kin_lbs header.
                if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                {
                    Double F = pInput / 1000;
                    return F.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    return (pInput * 4.448_221_609 * 25.4).ToString(CultureInfo.InvariantCulture);
                }
            }

            /// <summary>
            /// Turns an output moment back toward inch-pounds; in ENGLISH, 12 returns 12000.
            /// </summary>
            private Double MomentToInLbs(Double pInput)
            {
                if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                {
                    return pInput * 1000;
                }
                else
                {
                    return pInput / 4.448_221_609;
                }
            }

            /// <summary>
            /// 0.175126835 is the pound-to-newton factor divided by 25.4, so 1 lb/in becomes about
            /// 0.1751 N/mm. ENGLISH gives kips per inch.
            /// </summary>
            private String LbsPerInToForcePerUnitLen(Double pInput)
            {
                if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                {
                    Double F = pInput / 1000;
                    return F.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    return (pInput * 0.175126835).ToString(CultureInfo.InvariantCulture);
                }
            }

            /// <summary>
            /// ENGLISH passes the coefficient through unchanged; METRIC divides it by 1.8, the same
            /// scaling DegFarenToTempUnits applies to the temperature differences.
            /// </summary>
            private String ThermExpInInFtoExpUnits(Double pInput)
            {
                if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                {
                    return pInput.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    return (pInput / 1.8).ToString(CultureInfo.InvariantCulture);
                }
            }

            /// <summary>
            /// Converts a temperature difference: 180 F becomes 100 C. This is applied to the DeltaT
            /// fields.
            /// </summary>
            private String DegFarenToTempUnits(Double pFahrenheit)
            {
                if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                {
                    return pFahrenheit.ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    return (pFahrenheit / 1.8).ToString(CultureInfo.InvariantCulture);
                }
            }

            /// <summary>
            /// Writes sections in a fixed sequence: title, nodes, reactions, elements, analysis
            /// options, then one static load case. The load case holds gravity, node loads,
            /// uniform, trapezoidal, concentrated, thermal and prescribed-displacement blocks. Each
            /// block starts with its count line. Header and unit rows follow only when a load block
            /// is non-empty, and the node, reaction and element blocks always get them. One row per
            /// item comes next, and blank lines separate the blocks.
            /// </summary>
            public void WriteControlFile(System.IO.StreamWriter pSw)
            {

                // Must come before any helper call, since Skip and Format write through cSw.
                cSw = pSw;

                pSw.Write(cName);
                pSw.Write(":");
                pSw.Write(cDescription);
                // This title suffix is fixed text and does not change with cUnitsConvention.
                pSw.WriteLine(" --- static and dynamic analysis (kip,in)");
                Skip();

                // Node count first, then column headers whose positions line up with the data rows
                // because they go through the same Format columns.
                Format(cNodes.Count.ToString(), "# number of nodes");
                Format("#ID", "X", "Y", "Z", "R");

                if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                {
                    Format("#", "in", "in", "in", "in");
                }
                else
                {
                    Format("#", "mm", "mm", "mm", "mm");
                }

                // Rows follow list order. Coordinates and the node radius all pass through
                // InchesToLengthUnits, and the node name becomes an optional trailing comment.
                foreach (Node lNode in cNodes)
                {
                    Format(lNode.cNodeId.ToString(),
                        InchesToLengthUnits(lNode.cCoordinateX),
                        InchesToLengthUnits(lNode.cCoordinateY),
                        InchesToLengthUnits(lNode.cCoordinateZ),
                        InchesToLengthUnits(lNode.cNodeRadius),
                        Comment(lNode.cNodeName));
                }

                Skip();

                {
                    // Constrained nodes are gathered first because their count line must be
                    // written before their rows.
                    List<Node> lConstrainedNodes = new List<Node>();
                    foreach (Node lNode in cNodes)
                    {
                        if (lNode.IsConstrained)
                        {
                            lConstrainedNodes.Add(lNode);
                        }
                    }
                    Format(lConstrainedNodes.Count.ToString(), "# number of nodes with reactions");
                    Format("#ID", "X", "Y", "Z", "XX", "YY", "ZZ", "0: Free; 1: Fixed");

                    foreach (Node lNode in lConstrainedNodes)
                    {
                        // Six 0/1 flags per node: translations X, Y, Z, then rotations XX, YY, ZZ,
                        // where 1 means fixed.
                        Format(lNode.cNodeId.ToString(),
                            SBool(lNode.cXconst),
                            SBool(lNode.cYconst),
                            SBool(lNode.cZconst),
                            SBool(lNode.cXXconst),
                            SBool(lNode.cYYconst),
                            SBool(lNode.cZZconst));
                    }
                }

                Skip();

                // Every beam becomes one element row.
                Format(cBeams.Count.ToString(), "# number of elements");
                Format("#ID", "node1", "node2",
                    "Ax", "Asy", "Asz", "Jxx", "Iyy", "Izz", "E", "G", "roll", "density");

                if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                {
                    Format("#", "*", "*",
                        "in^2", "in^2", "in^2",
                        "in^4", "in^4", "in^4",
                        "ksi", "ksi",
                        "deg", "klbs/in^3");
                }
                else
                {
                    Format("#", "*", "*",
                        "mm^2", "mm^2", "mm^2",
                        "mm^4", "mm^4", "mm^4",
                        "MPa", "MPa",
                        "deg", "tonne/mm^3");
                }
                // Each row names its two end nodes by id, so both must appear in the node section.
                // Section and material values come from the beam's material, and the roll angle is
                // printed in degrees.
                foreach (Beam lBeam in cBeams)
                {
                    Format(lBeam.cBeamId.ToString(),
                        lBeam.cNode1.cNodeId.ToString(),
                        lBeam.cNode2.cNodeId.ToString(),
                        In2toAreaUnits(lBeam.cMaterial.cCrossSectionArea),
                        In2toAreaUnits(lBeam.cMaterial.cShearAreaY),
                        In2toAreaUnits(lBeam.cMaterial.cShearAreaZ),
                        In4toSecondMomentUnits(lBeam.cMaterial.cMomentOfInertiaAxial),
                        In4toSecondMomentUnits(lBeam.cMaterial.cMomentOfInertiaY),
                        In4toSecondMomentUnits(lBeam.cMaterial.cMomentOfInertiaZ),
                        Psi2units(lBeam.cMaterial.cModulusOfElasticity),
                        Psi2units(lBeam.cMaterial.cShearModulus),
                        RadiansToRotationUnits(lBeam.cRollInRadians),
                        LbsPerIn3toDensityUnits(lBeam.cMaterial.cDensity),
                        Comment(lBeam.cBeamName));
                }
                Skip();

                // The two option flags and the exaggeration factor, written with invariant
                // formatting.
                Format(SBool(cSheerDeformation), "# include shear deformation");
                Format(SBool(cGeometricStiffness), "# include geometric stiffness");
                Format(Convert.ToString(cExagStatic, CultureInfo.InvariantCulture), "# exaggerate static mesh deformations");

                // When internal forces are off, cInternalForceIncr is ignored and -1 goes in its
                // place.
                if (cInternalForce == false)
                {
                    Format("-1", "# x-axis increment for internal forces (if -1 then internal force calculations are skipped)");
                }
                else
                {
                    Format(Convert.ToString(cInternalForceIncr, CultureInfo.InvariantCulture), "# x-axis increment for internal forces");
                }

                Skip();

                // Exactly one static load case is written, taken from cLoadCase.
                Format("1", "# number of static load cases");

                LoadCase lLC = cLoadCase;

                cSw.WriteLine("#---------------------------------------------------------------------------------");
                Format("# Begin Static Load Case");
                Skip();
                {
                    String lAccelUnit = String.Empty;
                    if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                    {
                        lAccelUnit = "in/second^2";
                    }
                    else
                    {
                        lAccelUnit = "mm/second^2";
                    }

                    Format("# gravitational acceleration for self-weight loading", lAccelUnit, "(global)");
                    Format("#" + lAccelUnit + " X", lAccelUnit + " Y", lAccelUnit + " Z");
                    // Gravity uses the length conversion only, since the per-second-squared part
                    // is unchanged. A component of -386.4 becomes -9814.56 in METRIC.
                    Format(InchesToLengthUnits(lLC.cGravitationalAccellerationX),
                            InchesToLengthUnits(lLC.cGravitationalAccellerationY),
                            InchesToLengthUnits(lLC.cGravitationalAccellerationZ),
                            "# gravity X, Y, Z");
                }
                Skip();

                // The count row is always written, even when zero, so the block keeps its place in
                // the sequence.
                Format(lLC.cNodeLoads.Count.ToString(), "# number of loaded nodes (forces and bending moments)");
                if (lLC.cNodeLoads.Count > 0)
                {
                    Format("#Node", "Fx", "Fy", "Fz", "Mxx", "Myy", "Mzz");

                    if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                    {
                        Format("#", "klbs", "klbs", "klbs", "kin_lbs", "kin_lbs", "kin_lbs");

                    }
                    else
                    {
                        Format("#", "N", "N", "N", "N_mm", "N_mm", "N_mm");
                    }

                    // One row per node load keyed by node id: forces through LbsToForceUnits,
                    // moments through InLbsToMomentUnits.
                    foreach (LoadCase.NodeLoad lNodeLoad in lLC.cNodeLoads)
                    {
                        Format(lNodeLoad.cNode.cNodeId.ToString(),
                            LbsToForceUnits(lNodeLoad.cForceX),
                            LbsToForceUnits(lNodeLoad.cForceY),
                            LbsToForceUnits(lNodeLoad.cForceZ),
                            InLbsToMomentUnits(lNodeLoad.cMomentX),
                            InLbsToMomentUnits(lNodeLoad.cMomentY),
                            InLbsToMomentUnits(lNodeLoad.cMomentZ),
                            Comment(lNodeLoad.cNodeLoadName));
                    }

                }
                Skip();

                Format(lLC.cBeamUniformLoads.Count.ToString(), "#  number of uniformly distributed element loads (in element local coordinates)");
                if (lLC.cBeamUniformLoads.Count > 0)
                {
                    Format("#Element", "Lx", "Ly", "Lz");
                    if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                    {
                        Format("#", "klbs/in", "klbs/in", "klbs/in");
                    }
                    else
                    {
                        Format("#", "N/mm", "N/mm", "N/mm");
                    }
                    foreach (LoadCase.BeamUniformLoad lBeamUniformLoad in lLC.cBeamUniformLoads)
                    {
                        // Loads already in the beam's local axes are converted and written
                        // directly.
                        if (lBeamUniformLoad.cCoordinateSpace == LoadCase.BeamUniformLoad.COORDINATE_SPACE.BEAM_LOCAL)
                        {
                            Format(lBeamUniformLoad.cBeam.cBeamId.ToString(),
                            LbsPerInToForcePerUnitLen(lBeamUniformLoad.cBeamUniformLoadX),
                            LbsPerInToForcePerUnitLen(lBeamUniformLoad.cBeamUniformLoadY),
                            LbsPerInToForcePerUnitLen(lBeamUniformLoad.cBeamUniformLoadZ),
                            Comment(lBeamUniformLoad.cBeamUniformLoadName));
                        }
                        else
                        {

                            Double pLocalX;
                            Double pLocalY;
                            Double pLocalZ;
                            // Loads given in global axes are rotated into the beam's local axes
                            // first, because this section is read in element local coordinates.
                            lBeamUniformLoad.cBeam.GlobalToLocal(lBeamUniformLoad.cBeamUniformLoadX, lBeamUniformLoad.cBeamUniformLoadY, lBeamUniformLoad.cBeamUniformLoadZ,
                                out pLocalX, out pLocalY, out pLocalZ);

                            Format(lBeamUniformLoad.cBeam.cBeamId.ToString(),
                            LbsPerInToForcePerUnitLen(pLocalX),
                            LbsPerInToForcePerUnitLen(pLocalY),
                            LbsPerInToForcePerUnitLen(pLocalZ),
                            Comment(lBeamUniformLoad.cBeamUniformLoadName));
                        }
                    }
                }
                Skip();

                // Triangular loads abort the write by throwing after all earlier sections are
                // already in the stream; the capabilities block turns them off.
                if (lLC.cBeamTriangularLoads.Count > 0)
                {
                    throw new Exception("Frame3DD does not support triangular loads (see capabilities block).  Convert to two trapezoidal loads)");
                }

                Format(lLC.cBeamTrapezoidalLoads.Count.ToString(), "#  number of trapezoidal element loads (in element local X coordinate)");
                if (lLC.cBeamTrapezoidalLoads.Count > 0)
                {
                    Format("#Element", "Start Pos", "End Pos", "Load Start", "Load End");
                    if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                    {
                        Format("#", "in", "in", "klbs/in", "klbs/in");
                    }
                    else
                    {
                        Format("#", "mm", "mm", "N/mm", "N/mm");
                    }
                    foreach (LoadCase.BeamTrapezoidalLoad lBeamTrapezoidalLoad in lLC.cBeamTrapezoidalLoads)
                    {
                        // Start and end positions along the element are converted as lengths, and
                        // the two load intensities as force per length.
                        Format(lBeamTrapezoidalLoad.cBeam.cBeamId.ToString(), InchesToLengthUnits(lBeamTrapezoidalLoad.cStartX),
                            InchesToLengthUnits(lBeamTrapezoidalLoad.cStopX),
                            LbsPerInToForcePerUnitLen(lBeamTrapezoidalLoad.cLstartX),
                            LbsPerInToForcePerUnitLen(lBeamTrapezoidalLoad.cLstopX),
                            Comment(lBeamTrapezoidalLoad.cBeamTrapezoidalLoadName));
                    }
                }
                Skip();

                Format(lLC.cBeamPointLoads.Count.ToString(), "#  number of internal concentrated loads (in element local coordinates)");
                if (lLC.cBeamPointLoads.Count > 0)
                {
                    Format("#Element", "Lx", "Ly", "Lz", "Position");
                    if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                    {
                        Format("#", "klbs", "klbs", "klbs", "in");
                    }
                    else
                    {
                        Format("#", "N", "N", "N", "mm");
                    }
                    foreach (LoadCase.BeamPointLoad lBeamPointLoad in lLC.cBeamPointLoads)
                    {

                        // Same split as the uniform loads: local-axis loads go through unchanged
                        // apart from unit conversion.
                        if (lBeamPointLoad.cCoordinateSpace == LoadCase.BeamPointLoad.COORDINATE_SPACE.BEAM_LOCAL)
                        {
                            Format(lBeamPointLoad.cBeam.cBeamId.ToString(),
                                LbsToForceUnits(lBeamPointLoad.cBeamPointLoadX),
                                LbsToForceUnits(lBeamPointLoad.cBeamPointLoadY),
                                LbsToForceUnits(lBeamPointLoad.cBeamPointLoadZ),
                                InchesToLengthUnits(lBeamPointLoad.cLocation),
                                Comment(lBeamPointLoad.cBeamPointLoadName));
                        }
                        else
                        {

                            Double pLocalX;
                            Double pLocalY;
                            Double pLocalZ;
                            // Global point loads are rotated into local axes, while the position
                            // along the beam is converted as a length without rotation.
                            lBeamPointLoad.cBeam.GlobalToLocal(lBeamPointLoad.cBeamPointLoadX, lBeamPointLoad.cBeamPointLoadY, lBeamPointLoad.cBeamPointLoadZ,
                                out pLocalX, out pLocalY, out pLocalZ);

                            Format(lBeamPointLoad.cBeam.cBeamId.ToString(),
                                LbsToForceUnits(pLocalX),
                                LbsToForceUnits(pLocalY),
                                LbsToForceUnits(pLocalZ),
                                InchesToLengthUnits(lBeamPointLoad.cLocation),
                                Comment(lBeamPointLoad.cBeamPointLoadName));

                        }
                    }
                }
                Skip();

                Format(lLC.cBeamThermalLoads.Count.ToString(), "#  number of thermal expansion loads");
                if (lLC.cBeamThermalLoads.Count > 0)
                {
                    Format("#Element", "Coef", "DepthY", "DepthZ", "DeltaTy+", "DeltaTy-", "DeltaTx+", "DeltaTx-");
                    if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                    {
                        Format("#", "(in/in)/f°", "in", "in", "f°", "f°", "f°", "f°");
                    }
                    else
                    {
                        Format("#", "(mm/mm)/C°", "mm", "mm", "C°", "C°", "C°", "C°");
                    }
                    foreach (LoadCase.BeamThermalLoad lBeamThermalLoad in lLC.cBeamThermalLoads)
                    {
                        // Each row holds the coefficient, two section depths and four temperature
                        // differences, all converted by the matching helpers.
                        Format(lBeamThermalLoad.cBeam.cBeamId.ToString(),
                            ThermExpInInFtoExpUnits(lBeamThermalLoad.cThermalCoefficient),
                            InchesToLengthUnits(lBeamThermalLoad.cDepthY),
                            InchesToLengthUnits(lBeamThermalLoad.cDepthZ),
                            DegFarenToTempUnits(lBeamThermalLoad.cTPy),
                            DegFarenToTempUnits(lBeamThermalLoad.cTNy),
                            DegFarenToTempUnits(lBeamThermalLoad.cTPz),
                            DegFarenToTempUnits(lBeamThermalLoad.cTNz),
                            Comment(lBeamThermalLoad.cBeamThermalLoadName));
                    }
                }
                Skip();

                Format(lLC.cNodeSettlings.Count.ToString(), "#  number of prescribed displacements (settling, heaving, racking)");
                if (lLC.cNodeSettlings.Count > 0)
                {
                    Format("#Node", "Dx", "Dy", "Dz", "Dxx", "Dyy", "Dzz");
                    if (cUnitsConvention == UNITS_CONVENTION.ENGLISH)
                    {
                        Format("#", "in", "in", "in", "radian", "radian", "radian");
                    }
                    else
                    {
                        Format("#", "mm", "mm", "mm", "radian", "radian", "radian");
                    }
                    foreach (LoadCase.NodeSettling lNodeSettling in lLC.cNodeSettlings)
                    {
                        // Displacements are converted as lengths. Rotations are written as raw
                        // radian values in both conventions, matching the radian header.
                        Format(lNodeSettling.cNode.cNodeId.ToString(),
                            InchesToLengthUnits(lNodeSettling.cNodeSettlingX),
                            InchesToLengthUnits(lNodeSettling.cNodeSettlingY),
                            InchesToLengthUnits(lNodeSettling.cNodeSettlingZ),
                            Convert.ToString(lNodeSettling.cNodeRackingX, CultureInfo.InvariantCulture),
                            Convert.ToString(lNodeSettling.cNodeRackingY, CultureInfo.InvariantCulture),
                            Convert.ToString(lNodeSettling.cNodeRackingZ, CultureInfo.InvariantCulture),
                            Comment(lNodeSettling.cNodeSettlingName));
                    }
                }
                Skip();

                // Closes the single static load case with a marker row and a rule line.
                Format("# End of Static Load Case");

                cSw.WriteLine("#---------------------------------------------------------------------------------");
                Skip();
            }
        }

    }
}
