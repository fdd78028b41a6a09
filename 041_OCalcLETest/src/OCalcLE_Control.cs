/*
 * Lets a user build a pole loading analysis against a loaded schema, edit it across the Setup,
 * Targets, Collection, Top View, Side View and Results tabs, and save or reload it as XML or
 * Base64 text files. The schema and the analysis live in the public fields cSchema and cAnalysis,
 * which the handlers read and write; LoadConfig swaps in a fresh Analysis, so a caller supplying
 * its own analysis must assign it afterwards. Leaving the Setup tab runs TestSetup, which turns
 * the pole choice and identifiers into analysis fields and cancels the tab change on error, while
 * entering each other tab rebuilds that tab from cAnalysis. Add, copy, delete and change-type
 * actions use popup menus whose numeric item ids map back to templates through dictionaries, and
 * the Results tab feeds the analysis and its load case to the calculator. Two flags, cLoadingBays
 * and cLoading, keep event handlers quiet while the grid and combos are refilled in code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using OCalcLE_Engine;

using LoadCalc;
using LoadCalcEngine;

using LoadCase = LoadCalc.LoadCase;
using Analysis = LoadCalc.Analysis;

namespace OCalcLE_Test
{
    /// <summary>
    /// Public members are the host's entry points: LoadSchema, LoadAnalysis and LoadDirect fill the
    /// control, SelectAnalysis picks a file, and the context-menu methods are public while each row
    /// control is handed this control when it is built.
    /// </summary>
    public class OCalcLE_Control : UserControl
    {
        /// <summary>
        /// Current configuration. It is set to null while a schema file is read and stays null if
        /// that read fails, which then blocks the startup analysis load and makes TestSetup throw.
        /// </summary>
        public Schema cSchema = new Schema();
        /// <summary>
        /// The analysis being edited. LoadConfig, Reset and LoadAnalysis (through Reset) replace it
        /// with a fresh instance; TestSetup, the bays grid, the collection actions and the combo
        /// handlers write into whichever instance is current.
        /// </summary>
        public Analysis cAnalysis = new Analysis();
        /// <summary>
        /// Raised with the file path after a schema file has been read, from LoadSchema and from
        /// the Load Configuration menu; LoadDirect does not raise it.
        /// </summary>
        public delegate void SchamaPathChangedEventHandler(string pPath);
        public event SchamaPathChangedEventHandler SchamaPathChanged;
        /// <summary>
        /// Key into LengthClass.cPoleLengthClass: ANSI9 by default, CSA7 when the standard combo
        /// text contains CSA. The length handler reads it, so the standard has to be chosen before
        /// the length.
        /// </summary>
        private string cTableKey = "ANSI9";
        /// <summary>
        /// Path returned by the last Load Analysis dialog, or an empty string when that dialog was
        /// cancelled.
        /// </summary>
        private string cLoadedAnalysisPath = string.Empty;
        /// <summary>
        /// Starts true so grid events raised while the control is built do not touch
        /// cAnalysis.Bays. RebuildBaysGrid clears it once its rows are in and Reset sets it again,
        /// so after a reset grid edits are stored only once the Targets tab has been entered and
        /// rebuilt.
        /// </summary>
        private volatile bool cLoadingBays = true;
        /// <summary>
        /// True only while Reload sets the species combo, so the species handler's TestSetup call
        /// returns at once instead of building a key from half-restored combos.
        /// </summary>
        private bool cLoading = false;
        /// <summary>
        /// When true the Load event restores the last schema and analysis files named in the
        /// registry; a host sets it false before the control loads to start empty.
        /// </summary>
        public bool cLoadDefault = true;
        /// <summary>
        /// The grid adds and deletes rows itself; its row and cell events are hooked here and each
        /// ends in UpdateBaysData, which does nothing until cLoadingBays is cleared.
        /// </summary>
        public OCalcLE_Control()
        {
            InitializeComponent();

            baysGrid.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
            baysGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            baysGrid.AllowUserToAddRows = true;
            baysGrid.AllowUserToDeleteRows = true;
            baysGrid.RowsAdded += new DataGridViewRowsAddedEventHandler(baysGrid_RowsAdded);
            baysGrid.RowsRemoved += new DataGridViewRowsRemovedEventHandler(baysGrid_RowsRemoved);
            baysGrid.CellValueChanged += new DataGridViewCellEventHandler(baysGrid_CellValueChanged);
        }

        /// <summary>
        /// Runs on the Load event. A missing registry value becomes the default NA, which is then
        /// checked as a path like any other; when no such file exists, LoadConfig runs on the empty
        /// schema the field was initialised with.
        /// </summary>
        private void OCalcLE_Control_Loaded(object sender, EventArgs e)
        {
            string configPath = PPLRegistry.GetValueString("ConfigFile", "Last", "NA");
            string analysisPath = PPLRegistry.GetValueString("AnalysisFile", "Last", "NA");

            // A stored config file is used only when cLoadDefault allows it.
            if (File.Exists(configPath) && cLoadDefault)
            {
                LoadSchema(configPath);
            }
            else
            {
                LoadConfig();
            }

            // cSchema is null here only when LoadSchema failed, so a broken schema file also stops
            // the last analysis from being restored.
            if (cSchema != null && File.Exists(analysisPath) && cLoadDefault)
            {
                LoadAnalysis(analysisPath);
            }
        }

        /// <summary>
        /// Reads a schema XML file into a new Schema and assigns it only after Restore returns,
        /// then refills the load case list and raises SchamaPathChanged. Any failure is shown in a
        /// message box and leaves cSchema null.
        /// </summary>
        public void LoadSchema(string pPath)
        {
            try
            {
                cSchema = null;


                Schema schema = new Schema();
                using (XmlReader reader = XmlReader.Create(pPath))
                {
                    SerializationReaderXml srx = new SerializationReaderXml(reader);
                    schema.Restore(srx);
                    cSchema = schema;
                }

                // LoadConfig also replaces cAnalysis, so loading a schema discards the analysis
                // being edited.
                LoadConfig();

                if (null != SchamaPathChanged)
                    SchamaPathChanged(pPath);
            }
            catch (Exception exe)
            {
                MessageBox.Show(exe.Message, "Error loading schema");
            }
        }

        /// <summary>
        /// Takes an in-memory schema and analysis from a host. LoadConfig replaces cAnalysis with a
        /// fresh object, so pAnalysis has to be assigned after it; swapping the two lines would
        /// drop the supplied analysis. The File menu is hidden, so the user cannot load another
        /// configuration or analysis over it.
        /// </summary>
        public void LoadDirect(Schema pSchema, Analysis pAnalysis)
        {
            cSchema = pSchema;
            LoadConfig();
            cAnalysis = pAnalysis;
            configurationToolStripMenuItem.Visible = false;
            Reload();
        }

        /// <summary>
        /// Resets the form, then restores cAnalysis from an .lcanx (XML) or .lcanb (Base64 text)
        /// file chosen by its extension, records the path as the last analysis, shows it in the
        /// menu bar and calls Reload to push the values into the controls.
        /// </summary>
        public void LoadAnalysis(string pAnalysisPath)
        {
            try
            {
                // Reset runs before the file is read, so a failed load still leaves an empty form
                // and a fresh analysis object.
                Reset();
                string ext = Path.GetExtension(pAnalysisPath).ToUpper();
                if (ext.Contains("LCANX"))
                {
                    using (XmlReader reader = XmlReader.Create(pAnalysisPath))
                    {
                        SerializationReaderXml srx = new SerializationReaderXml(reader);
                        cAnalysis.Restore(srx);
                        // The registry value is written only after Restore returns, so a file that
                        // cannot be read is not offered again at the next start.
                        PPLRegistry.SetValue("AnalysisFile", "Last", pAnalysisPath);
                        loadedAnalysis.Text = pAnalysisPath + "   ";
                    }
                }
                else if (ext.Contains("LCANB"))
                {
                    string encoded = File.ReadAllText(pAnalysisPath);
                    SerializationReaderBase64String reader = new SerializationReaderBase64String(encoded);
                    cAnalysis.Restore(reader);
                    PPLRegistry.SetValue("AnalysisFile", "Last", pAnalysisPath);
                    loadedAnalysis.Text = pAnalysisPath;
                }
                else
                {
                    // Any other extension ends in the catch below and is shown as an error
                    // message.
                    throw new Exception("Invalid file extension " + ext);
                }

                Reload();
            }
            catch (Exception exe)
            {
                MessageBox.Show(exe.Message, "Error loading analysis");
            }
        }

        /// <summary>
        /// Asks for an .lccfg file, remembers its folder and path in the registry, reads it into a
        /// new Schema and raises SchamaPathChanged. cSchema is cleared before the dialog opens, so
        /// a cancel or a failed read leaves it null; LoadConfig runs after the try in every case
        /// and then empties the load case list.
        /// </summary>
        private void loadConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                cSchema = null;
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Filter = "Configuration (.lccfg)|*.lccfg";
                    ofd.Title = "Load Configuration";
                    ofd.InitialDirectory = PPLRegistry.GetValueString("ConfigPath", "Last", Path.GetTempPath());
                    if (DialogResult.OK == ofd.ShowDialog())
                    {
                        // The registry paths are stored before the file is parsed, so a file that
                        // fails to load is still remembered and is tried again by the Load event
                        // at the next start.
                        PPLRegistry.SetValue("ConfigPath", "Last", Path.GetDirectoryName(ofd.FileName));
                        PPLRegistry.SetValue("ConfigFile", "Last", ofd.FileName);
                        Schema schema = new Schema();
                        using (XmlReader reader = XmlReader.Create(ofd.FileName))
                        {
                            SerializationReaderXml srx = new SerializationReaderXml(reader);
                            schema.Restore(srx);
                            cSchema = schema;
                        }
                        if (null != SchamaPathChanged)
                            SchamaPathChanged(ofd.FileName);
                    }
                }
            }
            catch (Exception exe)
            {
                MessageBox.Show(exe.Message);
            }
            LoadConfig();
        }

        /// <summary>
        /// Keeps each row in the collection panel 7 pixels narrower than the panel's client area
        /// when the whole control is resized; flowLayoutPanel1_SizeChanged does the same for the
        /// panel's own resizes.
        /// </summary>
        private void OCalcLE_Form_SizeChanged(object sender, EventArgs e)
        {
            foreach (Control ctrl in flowLayoutPanel1.Controls)
            {
                ctrl.Width = flowLayoutPanel1.ClientRectangle.Width - 7;
            }
        }

        /// <summary>
        /// Starts a new empty analysis and refills the load case combo with the schema's load case
        /// names in collection order. The length and class lists are cleared but not refilled; they
        /// come back only when a standard is selected. With a null schema the load case list stays
        /// empty.
        /// </summary>
        private void LoadConfig()
        {
            cAnalysis = new Analysis();
            loadCaseCombo.Items.Clear();
            lengthCombo.Items.Clear();
            classCombo.Items.Clear();
            if (null != cSchema)
            {
                foreach (LoadCase env in cSchema.LoadCases)
                {
                    loadCaseCombo.Items.Add(env.Name);
                }
            }
        }

        /// <summary>
        /// Refills species from the chosen standard's predefined wood poles, first every name and
        /// then every code, so each pole appears twice in the list, and refills lengths from the
        /// matching length/class table.
        /// </summary>
        private void standardCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            lengthCombo.Items.Clear();
            classCombo.Items.Clear();
            speciesCombo.Items.Clear();


            // Any standard text without CSA falls to the ANSI list.
            if (standardCombo.Text.ToUpper().Contains("CSA"))
            {
                foreach (PredefinedWoodPoles.WoodPole wp in PredefinedWoodPoles.CSA)
                {
                    speciesCombo.Items.Add(wp.Name);
                }
                foreach (PredefinedWoodPoles.WoodPole wp in PredefinedWoodPoles.CSA)
                {
                    speciesCombo.Items.Add(wp.Code);
                }
            }
            else
            {
                foreach (PredefinedWoodPoles.WoodPole wp in PredefinedWoodPoles.ANSI)
                {
                    speciesCombo.Items.Add(wp.Name);
                }
                foreach (PredefinedWoodPoles.WoodPole wp in PredefinedWoodPoles.ANSI)
                {
                    speciesCombo.Items.Add(wp.Code);
                }
            }

            // The table key is recomputed on each change; an exception here, such as a key absent
            // from cPoleLengthClass, is swallowed and the length list stays empty.
            try
            {
                cTableKey = "ANSI9";
                if (standardCombo.Text.Contains("CSA"))
                    cTableKey = "CSA7";
                foreach (LengthClass.PoleDef pd in LengthClass.cPoleLengthClass[cTableKey])
                {
                    // Entries repeat a length once per class, so Contains keeps one item per
                    // length; e.g. entries 40/1, 40/2 and 45/1 give the items 40 and 45.
                    if (!lengthCombo.Items.Contains(pd.cLengthFt.ToString()))
                        lengthCombo.Items.Add(pd.cLengthFt.ToString());
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Suggests a height above ground for the chosen length and lists the classes offered at
        /// that length. The embedment depth comes from Pole.GetDefaultDepth, with the standards
        /// body taken from the selected load case.
        /// </summary>
        private void lengthCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            classCombo.Items.Clear();
            try
            {
                // Length in feet becomes inches for the depth lookup, e.g. 40 ft gives 480 in.
                double groundLineIn = Convert.ToDouble(lengthCombo.Text) * 12.0;
                LoadCase env = cSchema.LoadCases.Get(loadCaseCombo.Text);
                // NESC depths are the default. GO 95 depths are used only when the load case's
                // StandardsBody entry contains "95".
                OCalcLE_Engine.LoadCase.STANDARDS_BODY sb = OCalcLE_Engine.LoadCase.STANDARDS_BODY.NESC;
                string tmp;
                if (env.AnalysisEnvironment.TryGetValue("StandardsBody", out tmp))
                {
                    if (tmp.Contains("95"))
                    {
                        sb = OCalcLE_Engine.LoadCase.STANDARDS_BODY.GO_95;
                    }
                }
                // The soil class is fixed, so only the length and the load case's standards body
                // change the suggested depth.
                double groundEmbedmentIn = Pole.GetDefaultDepth(groundLineIn, sb, OCalcLE_Engine.LoadCase.SOIL_CLASS.Class_4);

                // The depth is turned back into feet and rounded to two decimals before it is
                // subtracted; e.g. a 40 ft pole with a 72 in depth gives 40 − 6.00 = 34 ft,
                // clamped into lengthAGL's range.
                MakeLegalNumericUpDownValue(lengthAGL, Convert.ToDouble(lengthCombo.Text) - Math.Round(groundEmbedmentIn / 12.0, 2));
            }
            catch { }

            // Classes are added in table order, once each, for entries whose length text equals
            // the combo text exactly as ToString formats it.
            try
            {
                foreach (LengthClass.PoleDef pd in LengthClass.cPoleLengthClass[cTableKey])
                {
                    if (pd.cLengthFt.ToString() == lengthCombo.Text)
                    {
                        if (!classCombo.Items.Contains(pd.cClass))
                            classCombo.Items.Add(pd.cClass);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The picked template becomes a CollectedSpan appended to cAnalysis.Spans, and its
        /// SpanControl goes to the end of the panel without sorting; a cancelled menu adds nothing.
        /// </summary>
        private void addSpan_Click(object sender, EventArgs e)
        {
            LoadCase.SpanTemplate stx = SelectSpanOrDrop(true, false);
            if (null == stx) return;
            CollectedSpan cs = new CollectedSpan(stx);
            cAnalysis.Spans.Add(cs);

            SpanControl sc = new SpanControl(cs, cAnalysis, cSchema, this);
            sc.Width = flowLayoutPanel1.ClientRectangle.Width - 7;
            flowLayoutPanel1.Controls.Add(sc);
        }

        /// <summary>
        /// Same as addSpan_Click but offers only the load case's drop templates; the result still
        /// goes into cAnalysis.Spans.
        /// </summary>
        private void addDrop_Click(object sender, EventArgs e)
        {
            LoadCase.SpanTemplate stx = SelectSpanOrDrop(false, true);
            if (null == stx) return;
            CollectedSpan cs = new CollectedSpan(stx);
            cAnalysis.Spans.Add(cs);

            SpanControl sc = new SpanControl(cs, cAnalysis, cSchema, this);
            sc.Width = flowLayoutPanel1.ClientRectangle.Width - 7;
            flowLayoutPanel1.Controls.Add(sc);
        }

        /// <summary>
        /// Builds a two-level popup menu, one submenu per template collection, from the current
        /// load case's spans, drops or both, and returns the template whose item was clicked. Item
        /// ids rise by one across all submenus, so spans and drops never share an id, and the
        /// dictionary maps the returned id back to its template.
        /// </summary>
        private LoadCase.SpanTemplate SelectSpanOrDrop(bool pSpans, bool pDrops)
        {
            LoadCase.SpanTemplate rv = null;
            PPLPopupMenu ppm = new PPLPopupMenu();
            try
            {
                // Ids start at 100 to keep clear of 0, the Cancel item; e.g. two span collections
                // of 3 and 2 templates get ids 100–102 and 103–104, and drops continue at 105.
                int ix = 100;
                Dictionary<int, LoadCase.SpanTemplate> dict = new Dictionary<int, LoadCase.SpanTemplate>();
                for (int b = 0; b < 2; b++)
                {
                    LoadCase.SpanTemplateCollectionByType stcbt;
                    if (0 == b)
                    {
                        if (!pSpans) continue;
                        stcbt = cSchema.LoadCases.Get(loadCaseCombo.Text).AvaliableSpans;
                    }
                    else
                    {
                        if (!pDrops) continue;
                        stcbt = cSchema.LoadCases.Get(loadCaseCombo.Text).AvaliableDrops;
                    }

                    foreach (LoadCase.SpanTemplateCollection stc in stcbt)
                    {
                        PPLPopupMenu pm = new PPLPopupMenu();
                        foreach (LoadCase.SpanTemplate st in stc)
                        {
                            pm.AppendString(ix, st.SizeKey);
                            dict.Add(ix, st);
                            ix++;
                        }
                        ppm.AppendPopupMenu(pm, stc.Name);
                    }
                }

                ppm.AppendSeparator();
                ppm.AppendString(0, "&Cancel");

                Point p = Cursor.Position;
                // A result of 0 or less means Cancel or no choice, and null is returned.
                ix = ppm.TrackPopupMenu(p, this);
                if (ix > 0) rv = dict[ix];
            }
            catch { }
            // The menu is destroyed on every path, including after an exception.
            ppm.DestroyMenu();
            return rv;
        }

        /// <summary>
        /// Adds equipment the same way spans are added, through SelectEquipment and
        /// cAnalysis.Equipment.
        /// </summary>
        private void addEquipment_Click(object sender, EventArgs e)
        {
            LoadCase.EquipmentTemplate se = SelectEquipment();
            if (null == se) return;
            CollectedEquipment ce = new CollectedEquipment(se);
            cAnalysis.Equipment.Add(ce);

            EquipmentControl ec = new EquipmentControl(ce, cAnalysis, cSchema, this);
            ec.Width = flowLayoutPanel1.ClientRectangle.Width - 7;
            flowLayoutPanel1.Controls.Add(ec);
        }

        /// <summary>
        /// Equipment counterpart of SelectSpanOrDrop: one submenu per equipment collection of the
        /// current load case, ids from 100, Cancel as 0, and null on cancel or on any exception.
        /// </summary>
        private LoadCase.EquipmentTemplate SelectEquipment()
        {
            LoadCase.EquipmentTemplate rv = null;
            PPLPopupMenu ppm = new PPLPopupMenu();
            try
            {
                int ix = 100;
                Dictionary<int, LoadCase.EquipmentTemplate> dict = new Dictionary<int, LoadCase.EquipmentTemplate>();
                foreach (LoadCase.EquipmentTemplateCollection etc in cSchema.LoadCases.Get(loadCaseCombo.Text).AvailableEquipment)
                {
                    PPLPopupMenu pm = new PPLPopupMenu();
                    foreach (LoadCase.EquipmentTemplate et in etc)
                    {
                        pm.AppendString(ix, et.SizeKey);
                        dict.Add(ix, et);
                        ix++;
                    }
                    ppm.AppendPopupMenu(pm, etc.Name);
                }
                ppm.AppendSeparator();
                ppm.AppendString(0, "&Cancel");

                Point p = Cursor.Position;
                ix = ppm.TrackPopupMenu(p, this);
                if (ix > 0) rv = dict[ix];
            }
            catch { }
            ppm.DestroyMenu();
            return rv;
        }

        /// <summary>
        /// NaN and null tell AutoGuy to leave the new guy's height, bearing and distance as
        /// constructed.
        /// </summary>
        private void addGuy_Click(object sender, EventArgs e)
        {
            AutoGuy(double.NaN, null);
        }

        /// <summary>
        /// Lets the user pick a guy kind and adds a CollectedGuy, with its GuyControl, to the panel
        /// and to cAnalysis.Guys. When the load case has guy templates each gets a submenu of three
        /// kinds; otherwise a flat three-item menu is shown and the guy gets no Key. Given an angle
        /// and a height, the guy also gets that height, the bearing and a default distance.
        /// </summary>
        private void AutoGuy(double pGuyAngleDegrees, HeightSpecification pHeight)
        {
            LoadCase lse;
            // If the load case lookup throws, nothing is shown or added.
            try
            {
                lse = cSchema.LoadCases.Get(loadCaseCombo.Text);
            }
            catch
            {
                return;
            }
            if (lse.AvailableGuys.Count > 0)
            {
                PPLPopupMenu ppm = new PPLPopupMenu();
                try
                {
                    // Each template gets its own block of 100 ids: the template key is stored at
                    // the block base and the three kinds use base+0, +1 and +2.
                    int ix = 100;
                    Dictionary<int, string> dict = new Dictionary<int, string>();
                    foreach (LoadCase.GuyTemplate gt in lse.AvailableGuys)
                    {
                        dict.Add(ix, gt.Key);
                        PPLPopupMenu pm = new PPLPopupMenu();
                        ppm.AppendPopupMenu(pm, gt.Key);
                        pm.AppendString(ix, "&Down Guy");
                        pm.AppendString(ix + 1, "&Sidewalk Guy");
                        pm.AppendString(ix + 2, "Span / &Head Guy");
                        ix += 100;
                    }
                    ppm.AppendSeparator();
                    ppm.AppendString(0, "&Cancel");

                    Point p = Cursor.Position;
                    ix = ppm.TrackPopupMenu(p, this);
                    if (ix > 0)
                    {
                        CollectedGuy cg = new CollectedGuy();
                        // Rounding the id down to its hundred recovers the template and the
                        // remainder is the kind; e.g. 201 gives keyIx 200, the second template,
                        // and offset 1, the Sidewalk item. The offset is cast straight to GuyType,
                        // so the menu order and that enum's values have to line up.
                        int keyIx = (ix / 100) * 100;
                        cg.Key = dict[keyIx];
                        cg.Type = (CollectedGuy.GuyType)(ix - keyIx);
                        // Both an angle and a height are needed for placement; otherwise the guy
                        // keeps its constructor values.
                        if (!double.IsNaN(pGuyAngleDegrees) && (null != pHeight))
                        {
                            cg.HeightSpecification.Type = pHeight.Type;
                            cg.HeightSpecification.DistanceInFeet = pHeight.DistanceInFeet;
                            cg.DistanceAndBearing.BearingDeg = pGuyAngleDegrees;
                            // Span/head guys are set 200 ft out and sidewalk guys 10 ft; a down
                            // guy is set at two thirds of AbsHeightFeet rounded to whole feet,
                            // e.g. 30 ft gives 20 ft and 25 ft gives 17 ft.
                            if (cg.Type == CollectedGuy.GuyType.SPAN_HEAD)
                                cg.DistanceAndBearing.DistanceFt = 200.0;
                            else if (cg.Type == CollectedGuy.GuyType.SIDEWALK)
                                cg.DistanceAndBearing.DistanceFt = 10.0;
                            else
                                cg.DistanceAndBearing.DistanceFt = Math.Round(cg.HeightSpecification.AbsHeightFeet(cAnalysis) * 2 / 3);
                        }

                        // The new row goes to the end of the panel; rows are ordered by height
                        // only on a rebuild or the Sort button.
                        GuyControl gc = new GuyControl(cg, cAnalysis, this);
                        gc.Width = flowLayoutPanel1.ClientRectangle.Width - 7;
                        flowLayoutPanel1.Controls.Add(gc);
                        cAnalysis.Guys.Add(cg);
                    }
                }
                catch { }
                ppm.DestroyMenu();
                // Returning here keeps the flat menu below for load cases without guy templates.
                return;
            }
            {
                // Flat fallback: ids 100–102 become kind offsets 0–2 by subtracting 100, the same
                // order as the submenu items above.
                PPLPopupMenu ppm = new PPLPopupMenu();
                try
                {
                    ppm.AppendString(100, "&Down Guy");
                    ppm.AppendString(101, "&Sidewalk Guy");
                    ppm.AppendString(102, "Span / &Head Guy");
                    ppm.AppendSeparator();
                    ppm.AppendString(0, "&Cancel");

                    Point p = Cursor.Position;
                    int ix = ppm.TrackPopupMenu(p, this);
                    if (ix > 0)
                    {
                        CollectedGuy cg = new CollectedGuy();
                        cg.Type = (CollectedGuy.GuyType)(ix - 100);
                        if (!double.IsNaN(pGuyAngleDegrees) && (null != pHeight))
                        {
                            cg.HeightSpecification.Type = pHeight.Type;
                            cg.HeightSpecification.DistanceInFeet = pHeight.DistanceInFeet;
                            cg.DistanceAndBearing.BearingDeg = pGuyAngleDegrees;
                            if (cg.Type == CollectedGuy.GuyType.SPAN_HEAD)
                                cg.DistanceAndBearing.DistanceFt = 200.0;
                            else if (cg.Type == CollectedGuy.GuyType.SIDEWALK)
                                cg.DistanceAndBearing.DistanceFt = 10.0;
                            else
                                cg.DistanceAndBearing.DistanceFt = Math.Round(cg.HeightSpecification.AbsHeightFeet(cAnalysis) * 2 / 3);
                        }

                        GuyControl gc = new GuyControl(cg, cAnalysis, this);
                        gc.Width = flowLayoutPanel1.ClientRectangle.Width - 7;
                        flowLayoutPanel1.Controls.Add(gc);
                        cAnalysis.Guys.Add(cg);
                    }
                }
                catch { }
                ppm.DestroyMenu();
            }
        }

        /// <summary>
        /// New Analysis only resets the form and the analysis; the schema and the load case list
        /// stay.
        /// </summary>
        private void newTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Reset();
        }

        /// <summary>
        /// Index changes raise the combo handlers; the species handler's TestSetup error is not
        /// shown then because no species is selected.
        /// </summary>
        private void ClearStandardPole()
        {
            standardCombo.SelectedIndex = -1;
            lengthCombo.SelectedIndex = -1;
            classCombo.SelectedIndex = -1;
            speciesCombo.SelectedIndex = -1;
        }

        /// <summary>
        /// Returns the form to a blank analysis: Setup tab, no load case, 34 ft and 30 in defaults,
        /// empty identifiers, an empty bays grid and collection panel, and no pole key. The schema
        /// and its load case list are kept.
        /// </summary>
        private void Reset()
        {
            ClearStandardPole();
            loadedAnalysis.Text = string.Empty;
            // Moving to the Setup tab is never blocked, since tabControl_Selecting checks only the
            // other tabs.
            tabControl.SelectedTab = setupTab;
            cAnalysis = new Analysis();
            loadCaseCombo.SelectedIndex = -1;
            lengthAGL.Value = 34;
            circumGL.Value = 30;
            projectId.Text = string.Empty;
            poniId.Text = string.Empty;

            RebuildBaysGrid();
            // RebuildBaysGrid clears the flag as it finishes, and setting it again here keeps the
            // blank grid from writing into the new analysis until the Targets tab rebuilds it.
            cLoadingBays = true;

            flowLayoutPanel1.Controls.Clear();

            selectedSpecialWoodPole.Text = string.Empty;
            selectedManufacturedPole.Text = string.Empty;
            selectedPoleKey.Text = string.Empty;
        }

        /// <summary>
        /// Pushes cAnalysis into the setup controls. The pole key is matched first against the
        /// schema's special wood poles, then its manufactured poles, and otherwise parsed as a
        /// standard wood pole key whose parts select the standard, length, class and species
        /// combos.
        /// </summary>
        private void Reload()
        {
            try
            {
                // Selecting Setup first also means a later switch to another tab raises Selecting
                // and Selected again, which is how the collection is rebuilt after the
                // context-menu actions.
                tabControl.SelectedTab = setupTab;
                // An EnvironmentKey not in the list gives index -1, no load case.
                loadCaseCombo.SelectedIndex = loadCaseCombo.Items.IndexOf(cAnalysis.EnvironmentKey);

                Analysis.WoodPoleKeyHelper ak = new Analysis.WoodPoleKeyHelper();

                selectedPoleKey.Text = string.Empty;
                selectedSpecialWoodPole.Text = string.Empty;
                selectedManufacturedPole.Text = string.Empty;

                if (cSchema.WoodPoles.ContainsKey(cAnalysis.PoleKey))
                {
                    poleKeyTabControl.SelectedIndex = 1;
                    selectedSpecialWoodPole.Text = cAnalysis.PoleKey;
                }
                else if (cSchema.ManufacturedPoles.ContainsKey(cAnalysis.PoleKey))
                {
                    poleKeyTabControl.SelectedIndex = 2;
                    selectedManufacturedPole.Text = cAnalysis.PoleKey;
                }
                else
                {
                    poleKeyTabControl.SelectedIndex = 0;
                    ak.ParseWoodPoleKey(cAnalysis.PoleKey, true);
                    // Order matters: the standard's change handler fills the length list, the
                    // length's handler fills the class list, and only then can IndexOf find the
                    // saved length and class. The enum's numeric value is used as the combo index,
                    // with ANSI at 0 and CSA at 1 in the designer list.
                    standardCombo.SelectedIndex = (int)ak.StandardsBody;
                    lengthCombo.SelectedIndex = lengthCombo.Items.IndexOf(ak.Length);
                    classCombo.SelectedIndex = classCombo.Items.IndexOf(ak.Class);
                    // cLoading stops the species handler from calling TestSetup while the rest of
                    // the setup is still unrestored; the catch clears it if IndexOf or the handler
                    // throws.
                    cLoading = true;
                    speciesCombo.SelectedIndex = speciesCombo.Items.IndexOf(ak.Species);
                    cLoading = false;
                }
                selectedPoleKey.Text = cAnalysis.PoleKey;


                // Stored inches are shown in feet, e.g. 408 in as 34 ft; values outside the
                // up-down ranges are clamped rather than rejected.
                MakeLegalNumericUpDownValue(lengthAGL, cAnalysis.LengthAboveGroundlineIn / 12.0);
                MakeLegalNumericUpDownValue(circumGL, cAnalysis.GroundlineCircumferenceIn);
                projectId.Text = cAnalysis.ProjectID;
                poniId.Text = cAnalysis.PoniID.ToString();
            }
            catch (Exception exe)
            {
                cLoading = false;
                MessageBox.Show(exe.Message);
            }
        }

        /// <summary>
        /// Replaces the panel contents with one row control per span, equipment item and guy in
        /// cAnalysis, sorted by AbsHeight from highest to lowest; e.g. heights 30, 25 and 40 ft end
        /// up in the order 40, 30, 25.
        /// </summary>
        private void RebuildCollection()
        {
            try
            {
                flowLayoutPanel1.Controls.Clear();
                List<Control> cList = new List<Control>();
                foreach (CollectedSpan cs in cAnalysis.Spans)
                {
                    SpanControl sc = new SpanControl(cs, cAnalysis, cSchema, this);
                    sc.Width = flowLayoutPanel1.ClientRectangle.Width - 7;
                    cList.Add(sc);
                }
                foreach (CollectedEquipment ce in cAnalysis.Equipment)
                {
                    EquipmentControl ec = new EquipmentControl(ce, cAnalysis, cSchema, this);
                    ec.Width = flowLayoutPanel1.ClientRectangle.Width - 7;
                    cList.Add(ec);
                }
                foreach (CollectedGuy cg in cAnalysis.Guys)
                {
                    GuyControl gc = new GuyControl(cg, cAnalysis, this);
                    gc.Width = flowLayoutPanel1.ClientRectangle.Width - 7;
                    cList.Add(gc);
                }
                // Comparing p2 with p1 reverses the default order, giving a descending sort;
                // List.Sort is not stable, so rows of equal height may come out in any order.
                cList.Sort((p1, p2) => AbsHeight(p2).CompareTo(AbsHeight(p1)));
                flowLayoutPanel1.Controls.AddRange(cList.ToArray());
            }
            catch (Exception exe)
            {
                cLoading = false;
                MessageBox.Show(exe.Message);
            }

        }

        /// <summary>
        /// Saves cAnalysis in the format picked by the file's extension: indented UTF-8 XML for
        /// .lcanx or a Base64 string for .lcanb. The folder is kept under the LoadCalcTest registry
        /// key, defaulting to the user's Personal folder, and shared with SelectAnalysis.
        /// </summary>
        private void saveTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "LoadCalc Analysis (XML)|*.lcanx|LoadCalc Analysis (Base64)|*.lcanb";
            sfd.Title = "LoadCalc Analysis";

            string regPath = PPLRegistry.cRegistryBase + "LoadCalcTest";
            string regKey = "TestFile";

            PPLRegistry.RegistryKey rk = PPLRegistry.Registry.CurrentUser.OpenSubKey(regPath);
            // The subkey is created on first use so GetValue has a key to read from.
            if (null == rk) rk = PPLRegistry.Registry.CurrentUser.CreateSubKey(regPath);
            sfd.InitialDirectory = rk.GetValue(regKey, Environment.GetFolderPath(Environment.SpecialFolder.Personal)).ToString();
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                string path = sfd.FileName;
                string ext = Path.GetExtension(path).ToUpper();
                if (ext.Contains("LCANX"))
                {
                    using (XmlTextWriter w = new XmlTextWriter(sfd.FileName, Encoding.UTF8))
                    {
                        w.Formatting = Formatting.Indented;
                        w.Indentation = 4;
                        SerializationWriterXml s = new SerializationWriterXml(w);
                        cAnalysis.Save(s);
                        w.Flush();
                    }
                    PPLRegistry.SetValue("AnalysisFile", "Last", path);
                }
                else if (ext.Contains("LCANB"))
                {
                    SerializationWriterBase64String s = new SerializationWriterBase64String();
                    cAnalysis.Save(s);
                    File.WriteAllText(sfd.FileName, s.GetBase64String());
                    PPLRegistry.SetValue("AnalysisFile", "Last", path);
                }
                else
                {
                    // Other extensions raise an exception out of the click handler before the
                    // folder is recorded.
                    throw new Exception("Invalid file extension " + ext);
                }

                // The key is opened again through CreateSubKey before the folder is written.
                rk = PPLRegistry.Registry.CurrentUser.CreateSubKey(regPath);
                rk.SetValue(regKey, Path.GetDirectoryName(sfd.FileName));
            }
        }

        /// <summary>
        /// Stores the chosen path, or an empty string when the dialog is cancelled.
        /// </summary>
        private void loadTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cLoadedAnalysisPath = SelectAnalysis(true);
        }

        /// <summary>
        /// Shows an open dialog for analysis files starting in the remembered folder. With pLoad
        /// true the file goes through LoadAnalysis and its folder is remembered; either way the
        /// chosen path is returned, or an empty string on cancel.
        /// </summary>
        public string SelectAnalysis(bool pLoad)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "LoadCalc Analysis (XML)|*.lcanx|LoadCalc Analysis (Base64)|*.lcanb";
            ofd.Title = "LoadCalc Analysis";

            string regPath = PPLRegistry.cRegistryBase + "LoadCalcTest";
            string regKey = "TestFile";

            PPLRegistry.RegistryKey rk = PPLRegistry.Registry.CurrentUser.OpenSubKey(regPath);
            if (null == rk) rk = PPLRegistry.Registry.CurrentUser.CreateSubKey(regPath);
            ofd.InitialDirectory = rk.GetValue(regKey, Environment.GetFolderPath(Environment.SpecialFolder.Personal)).ToString();
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (pLoad)
                {
                    // The folder is recorded even when LoadAnalysis reported an error, since that
                    // method handles its own exceptions.
                    LoadAnalysis(ofd.FileName);
                    rk = PPLRegistry.Registry.CurrentUser.CreateSubKey(regPath);
                    rk.SetValue(regKey, Path.GetDirectoryName(ofd.FileName));
                }
                return ofd.FileName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Cell edits, new rows and removed rows each rewrite the whole Bays collection from the
        /// grid rather than patching one entry.
        /// </summary>
        private void baysGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            UpdateBaysData();
        }

        private void baysGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            UpdateBaysData();
        }

        private void baysGrid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            UpdateBaysData();
        }

        /// <summary>
        /// Rebuilds cAnalysis.Bays from every grid row: rows with a blank target are skipped,
        /// including the grid's empty new row, and unreadable distances or angles become 0.
        /// </summary>
        private void UpdateBaysData()
        {
            // Clearing the columns and adding rows raise the grid events. Without this guard,
            // Bays would be cleared and refilled from a half-filled grid.
            if (cLoadingBays) return;
            cAnalysis.Bays.Clear();
            foreach (DataGridViewRow dr in baysGrid.Rows)
            {
                // Trim makes a target of only spaces count as blank and stores a padded target
                // without its spaces.
                string baykey = ParseString(dr.Cells[0].Value).Trim();
                if (baykey != string.Empty)
                {
                    try
                    {
                        // A repeated target keeps the first row's values.
                        cAnalysis.Bays.Add(baykey, new DistanceBearingPair(baykey,
                            ParseDval(dr.Cells[1].Value), ParseDval(dr.Cells[2].Value)));
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Copies cAnalysis.Bays into the grid as three columns: target, distance in feet and angle
        /// in degrees.
        /// </summary>
        private void RebuildBaysGrid()
        {
            cLoadingBays = true;
            // The table only supplies the column names and the row value arrays; the grid itself
            // is filled unbound.
            DataTable dtbl = new DataTable();

            dtbl.Columns.Add("Target", typeof(string));
            dtbl.Columns.Add("Dist (ft)", typeof(double));
            dtbl.Columns.Add("Angle (deg)", typeof(double));

            foreach (KeyValuePair<string, DistanceBearingPair> kvp in cAnalysis.Bays)
            {
                dtbl.Rows.Add(kvp.Value.BayKey, kvp.Value.DistanceFt, kvp.Value.BearingDeg);
            }
            // The grid holds copies of the rows: under Mono a grid bound to the table binds again
            // when its window is made, and cannot take a row typed into its new row.
            baysGrid.Columns.Clear();
            // Columns.Add with a name and header text creates one text box column per table
            // column, named and headed alike.
            foreach (DataColumn dc in dtbl.Columns) baysGrid.Columns.Add(dc.ColumnName, dc.ColumnName);
            foreach (DataRow dr in dtbl.Rows) baysGrid.Rows.Add(dr.ItemArray);
            // Edits are written back only after the rows are in.
            cLoadingBays = false;
        }

        /// <summary>
        /// Cell values arrive as object; null, as in an untouched cell, becomes an empty string.
        /// </summary>
        private string ParseString(object pInput)
        {
            if (pInput == null)
                return string.Empty;
            return pInput.ToString();
        }

        /// <summary>
        /// Turns a cell value into a double through its text, using the current culture; null or
        /// unparseable text gives 0, e.g. "12.5" gives 12.5 and "abc" gives 0.
        /// </summary>
        private double ParseDval(object pInput)
        {
            if (pInput == null)
                return 0.0;

            double rv;
            if (double.TryParse(pInput.ToString(), out rv))
                return rv;
            return 0.0;
        }

        /// <summary>
        /// The combo text is written straight into the analysis, so clearing the selection writes
        /// an empty key, and Reload relies on this text matching a schema load case name.
        /// </summary>
        private void loadCaseCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            cAnalysis.EnvironmentKey = loadCaseCombo.Text;
        }

        /// <summary>
        /// Runs TestSetup without the project checks, so the pole key label follows the standard
        /// pole choice as soon as the species changes.
        /// </summary>
        private void speciesCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // On the Standard Poles page a species pick drops any special or manufactured pole
            // choice, so TestSetup takes the standard-pole branch.
            if (tabControl.SelectedTab == setupTab && poleKeyTabControl.SelectedTab == tabPagePredefinedPoles)
            {
                selectedPoleKey.Text = string.Empty;
                selectedSpecialWoodPole.Text = string.Empty;
                selectedManufacturedPole.Text = string.Empty;
            }
            try
            {
                TestSetup(false);
            }
            catch (Exception exe)
            {
                // Errors are shown only when a species is selected; clearing the combo to -1 fails
                // silently.
                if (speciesCombo.SelectedIndex >= 0)
                    MessageBox.Show(exe.Message);
            }
        }

        /// <summary>
        /// Builds cAnalysis.PoleKey from the setup page and, when asked, validates and copies the
        /// project data. A special wood pole wins over a manufactured pole, which wins over the
        /// standard pole combos; each choice must exist in the schema or be fully specified, or an
        /// exception names what is missing.
        /// </summary>
        private void TestSetup(bool pCheckPoniAndProject = true)
        {
            // Returns early while Reload restores the combos, leaving cAnalysis untouched.
            if (cLoading) return;
            if (cSchema == null)
                throw new Exception("Schema is not loaded");
            if (selectedSpecialWoodPole.Text != string.Empty)
            {
                if (cSchema.WoodPoles.ContainsKey(selectedSpecialWoodPole.Text))
                {
                    selectedPoleKey.Text = selectedSpecialWoodPole.Text;
                    cAnalysis.PoleKey = selectedPoleKey.Text;
                }
                else
                {
                    throw new Exception("Special wood pole not found " + selectedSpecialWoodPole.Text);
                }
            }
            else if (selectedManufacturedPole.Text != string.Empty)
            {
                if (cSchema.ManufacturedPoles.ContainsKey(selectedManufacturedPole.Text))
                {
                    selectedPoleKey.Text = selectedManufacturedPole.Text;
                    cAnalysis.PoleKey = selectedPoleKey.Text;
                }
                else
                {
                    throw new Exception("Manufactured pole not found " + selectedManufacturedPole.Text);
                }
            }
            else
            {
                if (standardCombo.SelectedIndex < 0)
                    throw new Exception("LoadCase not selected");
                if (lengthCombo.SelectedIndex < 0)
                    throw new Exception("Length not selected");
                if (classCombo.SelectedIndex < 0)
                    throw new Exception("Class not selected");
                if (speciesCombo.SelectedIndex < 0)
                    throw new Exception("Species not selected");
                Analysis.WoodPoleKeyHelper ak = new Analysis.WoodPoleKeyHelper();
                ak.StandardsBody = (Analysis.WoodPoleKeyHelper.STANDARDS_BODY)standardCombo.SelectedIndex;
                ak.Length = lengthCombo.Text;
                ak.Class = classCombo.Text;
                ak.Species = speciesCombo.Text;
                // The four parts become one key string here, which Reload splits again with
                // ParseWoodPoleKey.
                selectedPoleKey.Text = ak.GetWoodPoleKey();
                cAnalysis.PoleKey = selectedPoleKey.Text;
            }
            // Only leaving the Setup tab asks for these checks; the species handler skips them.
            if (pCheckPoniAndProject)
            {
                if (projectId.Text.Trim().Length == 0)
                    throw new Exception("Project ID Not Set");
                if (poniId.Text.Trim().Length == 0)
                    throw new Exception("PONI ID Not Set");
                Guid tst;
                // The PONI text must parse as a GUID in a format Guid.TryParse accepts, such as
                // the string the Set button writes.
                if (!Guid.TryParse(poniId.Text, out tst))
                    throw new Exception("PONI ID is invalid (must be a GUID)");

                // The up-down values reach the analysis only on this path, and height is stored in
                // inches: 34 ft becomes 408 in.
                cAnalysis.GroundlineCircumferenceIn = (double)circumGL.Value;
                cAnalysis.LengthAboveGroundlineIn = (double)lengthAGL.Value * 12.0;
                cAnalysis.SchemaID = cSchema.SchemaID;
                cAnalysis.ProjectID = projectId.Text.Trim();
                cAnalysis.PoniID = tst;
            }
        }

        /// <summary>
        /// Every tab except Setup requires a passing TestSetup, so no other tab opens until the
        /// pole key, the project ID and a GUID PONI ID are valid; a failure shows the message and
        /// keeps the current tab.
        /// </summary>
        private void tabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (e.TabPage != setupTab)
            {
                try
                {
                    TestSetup();
                    e.Cancel = false;
                }
                catch (Exception exe)
                {
                    MessageBox.Show(exe.Message);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Each tab is rebuilt from cAnalysis as it is entered and the Results tab recalculates, so
        /// those views show the analysis as of the tab switch.
        /// </summary>
        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage == baysTab)
                RebuildBaysGrid();
            else if (e.TabPage == collectionTab)
                RebuildCollection();
            else if (e.TabPage == tabTopView)
                RebuildTopView();
            else if (e.TabPage == tabSideView)
                RebuildSideView();
            else if (e.TabPage == resultsTab)
                Calculate();
        }

        /// <summary>
        /// The views take the analysis itself as their scene and are zoomed to fit.
        /// </summary>
        private void RebuildTopView()
        {
            poleTopView1.SceneToRender = cAnalysis;
            poleTopView1.ZoomToFit();
        }

        private void RebuildSideView()
        {
            poleSideView1.SceneToRender = cAnalysis;
            poleSideView1.ZoomToFit();
        }

        /// <summary>
        /// A new GUID string always passes TestSetup's GUID check.
        /// </summary>
        private void newPoniGuid_Click(object sender, EventArgs e)
        {
            poniId.Text = Guid.NewGuid().ToString();
        }

        private void buttonSort_Click(object sender, EventArgs e)
        {
            SortCollectedData();
        }

        /// <summary>
        /// Reorders the rows already in the panel by AbsHeight, highest first, without rebuilding
        /// them from cAnalysis.
        /// </summary>
        private void SortCollectedData()
        {
            List<Control> cList = new List<Control>();
            foreach (Control ctl in flowLayoutPanel1.Controls)
            {
                cList.Add(ctl);
            }
            flowLayoutPanel1.Controls.Clear();
            cList.Sort((p1, p2) => AbsHeight(p2).CompareTo(AbsHeight(p1)));
            flowLayoutPanel1.Controls.AddRange(cList.ToArray());
        }
        /// <summary>
        /// Height used for sorting; any other control type counts as 0.
        /// </summary>
        private double AbsHeight(Control pControl)
        {
            double rv = 0;
            if (pControl is SpanControl) rv = (pControl as SpanControl).AbsHeight();
            else if (pControl is EquipmentControl) rv = (pControl as EquipmentControl).AbsHeight();
            else if (pControl is GuyControl) rv = (pControl as GuyControl).AbsHeight();
            return rv;
        }

        private void recalculate_Click(object sender, EventArgs e)
        {
            Calculate();
        }

        /// <summary>
        /// Clears the results, runs the calculator for cAnalysis under the load case named by its
        /// EnvironmentKey, and shows its detail lines, the utilization percentage, the worst wind
        /// angle and the guy status. On an exception the labels stay at N/A in gray and the error
        /// text is appended to the detail list.
        /// </summary>
        private void Calculate()
        {
            details.Items.Clear();
            gcu.Text = "N/A";
            worstWindAngle.Text = "N/A";
            guyStatus.Text = string.Empty;
            gcu.ForeColor = System.Drawing.Color.Gray;
            try
            {
                LoadCalcEngine.LoadCalcEngine.Calculator ce = new LoadCalcEngine.LoadCalcEngine.Calculator(cAnalysis, cSchema.LoadCases.Get(cAnalysis.EnvironmentKey));
                ce.Calculate(cSchema, true, true);

                foreach (string line in ce.cDetails)
                {
                    details.Items.Add(line);
                }

                // Utilization is multiplied by 100 and rounded to a whole percent, e.g. 0.873
                // gives 87%; the same rounded value picks the label colour.
                double gcuResult = Math.Round(cAnalysis.GroundlineCapacityUtilization * 100);
                gcu.Text = gcuResult.ToString() + "%";
                worstWindAngle.Text = cAnalysis.WorstWindAngleDegrees.ToString() + "°";
                gcu.ForeColor = Colorizer.GetColorFromPercentZeroToHundred((int)Math.Round(gcuResult));
                guyStatus.Text = cAnalysis.GuyStatus;
            }
            catch (Exception exe)
            {
                details.Items.Add("*** Error during calculation ***");
                details.Items.Add(exe.Message);
            }
        }

        /// <summary>
        /// Writes the current detail lines, skipping null items, to a temporary .txt file and opens
        /// it with the shell's handler for that extension.
        /// </summary>
        private void report_Click(object sender, EventArgs e)
        {
            string htmlFile = Path.GetTempFileName() + ".txt";
            using (StreamWriter sw = new StreamWriter(htmlFile))
            {
                foreach (object o in details.Items)
                {
                    if (o != null)
                        sw.WriteLine(o.ToString());
                }
            }
            ProcessStartInfo psi = new ProcessStartInfo();
            psi.UseShellExecute = true;
            psi.FileName = htmlFile;
            Process.Start(psi);
        }

        #region Show Doc
        /// <summary>
        /// A SerializationWriter that renders whatever an object saves into indented plain text for
        /// viewing: each block becomes a heading boxed by dash rules and each attribute a line of
        /// name : value, six columns deeper per nesting level.
        /// </summary>
        public class DocumentationWriter : SerializationWriter
        {
            private StringBuilder cStringBuilder = new StringBuilder();
            /// <summary>
            /// Current left margin in spaces; starts at 2 and moves by cTabSize at each block start
            /// and end.
            /// </summary>
            private int cIndent = 2;
            private const int cTabSize = 6;
            public DocumentationWriter()
            {
            }

            /// <summary>
            /// Builds a run of pCount copies of the character; zero or a negative count gives an
            /// empty string.
            /// </summary>
            private string Repeat(char pChar, int pCount)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < pCount; i++)
                    sb.Append(pChar);
                return sb.ToString();
            }

            /// <summary>
            /// Rules are 80 minus the indent long, so with the margin they end at column 80: 78
            /// dashes at indent 2, 72 at indent 8, and none past indent 80. The indent grows only
            /// after the heading is written, so the heading sits at its parent's level and its
            /// contents below it.
            /// </summary>
            public override void StartBlock(string pKey)
            {
                cStringBuilder.Append(Repeat(' ', cIndent));
                cStringBuilder.AppendLine(Repeat('-', 80 - cIndent));
                cStringBuilder.Append(Repeat(' ', cIndent));
                cStringBuilder.Append("|  ");
                cStringBuilder.AppendLine(pKey);
                cStringBuilder.Append(Repeat(' ', cIndent));
                cStringBuilder.AppendLine(Repeat('-', 80 - cIndent));

                cIndent += cTabSize;
            }

            public override void SetAttr(string pAttrName, string pValue)
            {
                cStringBuilder.Append(Repeat(' ', cIndent));
                cStringBuilder.Append(pAttrName);
                cStringBuilder.Append(" : ");
                cStringBuilder.AppendLine(pValue);
            }

            /// <summary>
            /// Writes nothing; closing a block only pulls the margin back.
            /// </summary>
            public override void EndBlock()
            {
                cIndent -= cTabSize;
            }

            public string GetString()
            {
                return cStringBuilder.ToString();
            }
        }

        /// <summary>
        /// Renders the whole schema through DocumentationWriter to a temp text file and opens it;
        /// with no schema nothing happens.
        /// </summary>
        private void showSchemaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cSchema != null)
            {
                DocumentationWriter dw = new DocumentationWriter();
                cSchema.Save(dw);
                string docFile = Path.GetTempFileName() + ".txt";
                File.WriteAllText(docFile, dw.GetString());
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.UseShellExecute = true;
                psi.FileName = docFile;
                Process.Start(psi);
            }
        }

        /// <summary>
        /// Same text dump for the current analysis.
        /// </summary>
        private void showAnalysisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (cAnalysis != null)
            {
                DocumentationWriter dw = new DocumentationWriter();
                cAnalysis.Save(dw);
                string docFile = Path.GetTempFileName() + ".txt";
                File.WriteAllText(docFile, dw.GetString());
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.UseShellExecute = true;
                psi.FileName = docFile;
                Process.Start(psi);
            }
        }
        #endregion

        #region Update Enabled
        /// <summary>
        /// Items are enabled as the menu opens rather than kept in step continuously.
        /// </summary>
        private void toolsToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            showSchemaToolStripMenuItem.Enabled = (cSchema != null);
            // Show Analysis needs a non-empty ProjectID, which TestSetup sets after its project
            // and PONI checks.
            showAnalysisToolStripMenuItem.Enabled = (cAnalysis.ProjectID != null && cAnalysis.ProjectID != string.Empty);
        }

        /// <summary>
        /// Loading or starting an analysis needs a schema; saving needs a ProjectID, as Show
        /// Analysis does.
        /// </summary>
        private void configurationToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            loadTestToolStripMenuItem.Enabled = (cSchema != null);
            newTestToolStripMenuItem.Enabled = (cSchema != null);
            saveTestToolStripMenuItem.Enabled = (cAnalysis.ProjectID != null && cAnalysis.ProjectID != string.Empty);
        }
        #endregion

        /// <summary>
        /// Offers the schema's special wood poles in a popup and, on a pick, makes that pole's full
        /// key path the selected special pole and pole key, clearing the standard and manufactured
        /// choices.
        /// </summary>
        private void selectSpecialWoodPole_Click(object sender, EventArgs e)
        {
            if (cSchema == null)
            {
                MessageBox.Show("Schema Not Loaded");
                return;
            }
            if (cSchema.WoodPoles.Count == 0)
            {
                MessageBox.Show("No specialized wood poles are available.");
                return;
            }

            PoleMenuNode pmn = new PoleMenuNode();
            pmn.cPopupMenu = new PPLPopupMenu();

            Dictionary<int, string> clickKeys = new Dictionary<int, string>();
            int clickTag = 100;
            foreach (WoodPole wp in cSchema.WoodPoles)
            {
                // The full key path is kept for the selection; only the menu text is shortened.
                string poleKey = wp.GetKeyPath();
                clickKeys.Add(clickTag, poleKey);
                // Drops the first two backtick-separated segments, e.g. A`B`C`D becomes C`D; a
                // path without a backtick stays whole because IndexOf returns -1 and Substring(0)
                // returns the entire string.
                for (int i = 0; i < 2; i++)
                {
                    poleKey = poleKey.Substring(poleKey.IndexOf('`') + 1);
                }
                pmn.Add(poleKey, clickTag);
                // Tags start at 100 and rise by one per pole, so each menu item maps to one key in
                // clickKeys.
                clickTag++;
            }


            Point pt = Cursor.Position;
            clickTag = pmn.cPopupMenu.TrackPopupMenu(pt, this);
            pmn.cPopupMenu.DestroyMenu();

            if (clickTag > 0)
            {
                // The standard combos and the manufactured label are cleared so the page shows a
                // single pole choice; TestSetup would check this label first in any case.
                ClearStandardPole();
                selectedManufacturedPole.Text = string.Empty;
                selectedSpecialWoodPole.Text = clickKeys[clickTag];
                selectedPoleKey.Text = selectedSpecialWoodPole.Text;
            }
        }

        /// <summary>
        /// Manufactured pole counterpart of selectSpecialWoodPole_Click, with the same tag
        /// numbering and path shortening.
        /// </summary>
        private void selectManufacturedPole_Click(object sender, EventArgs e)
        {
            if (cSchema == null)
            {
                MessageBox.Show("Schema Not Loaded");
                return;
            }
            if (cSchema.ManufacturedPoles.Count == 0)
            {
                MessageBox.Show("No manufactured poles are available.");
                return;
            }

            PoleMenuNode pmn = new PoleMenuNode();
            pmn.cPopupMenu = new PPLPopupMenu();

            Dictionary<int, string> clickKeys = new Dictionary<int, string>();
            int clickTag = 100;
            foreach (ManufacturedPole mp in cSchema.ManufacturedPoles)
            {
                string poleKey = mp.GetKeyPath();
                clickKeys.Add(clickTag, poleKey);
                for (int i = 0; i < 2; i++)
                {
                    poleKey = poleKey.Substring(poleKey.IndexOf('`') + 1);
                }
                pmn.Add(poleKey, clickTag);
                clickTag++;
            }


            Point pt = Cursor.Position;
            clickTag = pmn.cPopupMenu.TrackPopupMenu(pt, this);
            pmn.cPopupMenu.DestroyMenu();

            if (clickTag > 0)
            {
                ClearStandardPole();
                // The special label has to be cleared, since TestSetup checks it before the
                // manufactured one.
                selectedSpecialWoodPole.Text = string.Empty;
                selectedManufacturedPole.Text = clickKeys[clickTag];
                selectedPoleKey.Text = selectedManufacturedPole.Text;
            }
        }

        /// <summary>
        /// Context menu for a span row. Delete, copy and change type edit cAnalysis, reload the
        /// setup controls and reopen the Collection tab, which rebuilds the rows; Info opens a text
        /// dump of the span; Apply Guy starts AutoGuy on the side opposite the span.
        /// </summary>
        public void CollctedItemContextMenu(CollectedSpan pCollectedSpan)
        {
            string info = pCollectedSpan.SpanTypeKey + "." + pCollectedSpan.SpanSizeKey;
            PPLPopupMenu ppm = new PPLPopupMenu();
            ppm.AppendString(500, "&Apply Guy to " + info);
            ppm.AppendString(100, "&Delete " + info);
            ppm.AppendString(200, "&Make a Copy of " + info);
            ppm.AppendString(300, "Change Type of " + info);
            ppm.AppendString(400, "&Info About " + info);
            ppm.AppendSeparator();
            ppm.AppendString(0, "&Cancel");

            Point pt = Cursor.Position;
            int resp = ppm.TrackPopupMenu(pt, this);
            ppm.DestroyMenu();
            switch (resp)
            {
                case 0:
                    return;
                case 100: // Delete
                    cAnalysis.Spans.Remove(pCollectedSpan);
                    break;
                case 200://Make Copy
                    {
                        // The copy is made by saving the span to a Base64 string and restoring it
                        // into a newly constructed CollectedSpan, added at the end of Spans.
                        SerializationWriterBase64String sw = new SerializationWriterBase64String();
                        pCollectedSpan.Save(sw);
                        SerializationReaderBase64String sr = new SerializationReaderBase64String(sw.GetBase64String());
                        CollectedSpan newSpan = new CollectedSpan();
                        newSpan.Restore(sr);
                        cAnalysis.Spans.Add(newSpan);
                    }
                    break;
                case 300://Change Type
                    {
                        // Drops as well as spans are offered; the span takes the chosen template's
                        // collection name as its type key and its size key. A cancel returns
                        // without reloading.
                        LoadCase.SpanTemplate stx = SelectSpanOrDrop(true, true);
                        if (null == stx) return;
                        pCollectedSpan.SpanTypeKey = stx.Parent.Name;
                        pCollectedSpan.SpanSizeKey = stx.SizeKey;
                    }
                    break;
                case 400://Info
                    {
                        DocumentationWriter dw = new DocumentationWriter();
                        pCollectedSpan.Save(dw);
                        string docFile = Path.GetTempFileName() + ".txt";
                        File.WriteAllText(docFile, dw.GetString());
                        ProcessStartInfo psi = new ProcessStartInfo();
                        psi.UseShellExecute = true;
                        psi.FileName = docFile;
                        Process.Start(psi);
                        return;
                    }
                case 500://Calc Guy
                    {
                        // Adding 180° points the guy opposite the span's mean direction, then the
                        // loops bring it into 0–360: a mean of 250 gives 430 then 70, and −200
                        // gives −20 then 340.
                        double angle = pCollectedSpan.MeanAngleDegrees() + 180.0;
                        while (angle < 0) angle += 360.0;
                        while (angle >= 360) angle -= 360.0;
                        AutoGuy(angle, pCollectedSpan.HeightSpecification);
                    }
                    // Apply Guy and Info return early, so the form is not reloaded.
                    return;
            }
            // Reload leaves the Setup tab selected, so switching to Collection raises
            // tabControl_Selecting; if TestSetup fails there, the Setup tab stays with an error
            // message and the rows are not rebuilt.
            Reload();
            tabControl.SelectedTab = collectionTab;
        }

        /// <summary>
        /// Context menu for an equipment row, with the same delete, copy, change type and info
        /// actions as for spans but no guy action; change type offers the load case's equipment
        /// templates.
        /// </summary>
        public void CollectedItemContextMenu(CollectedEquipment pCollectedEquipment)
        {
            string info = pCollectedEquipment.EquipmentTypeKey + "." + pCollectedEquipment.EquipmentSizeKey;
            PPLPopupMenu ppm = new PPLPopupMenu();
            ppm.AppendString(100, "&Delete " + info);
            ppm.AppendString(200, "&Make a Copy of " + info);
            ppm.AppendString(300, "Change Type of " + info);
            ppm.AppendString(400, "&Info About " + info);
            ppm.AppendSeparator();
            ppm.AppendString(0, "&Cancel");

            Point pt = Cursor.Position;
            int resp = ppm.TrackPopupMenu(pt, this);
            ppm.DestroyMenu();
            switch (resp)
            {
                case 0:
                    return;
                case 100: // Delete
                    cAnalysis.Equipment.Remove(pCollectedEquipment);
                    break;
                case 200://Make Copy
                    {
                        // Copied by the same Base64 save and restore round trip as spans.
                        SerializationWriterBase64String sw = new SerializationWriterBase64String();
                        pCollectedEquipment.Save(sw);
                        SerializationReaderBase64String sr = new SerializationReaderBase64String(sw.GetBase64String());
                        CollectedEquipment newEquipment = new CollectedEquipment();
                        newEquipment.Restore(sr);
                        cAnalysis.Equipment.Add(newEquipment);
                    }
                    break;
                case 300://Change Type
                    {
                        // A cancel returns without reloading; otherwise the item takes the
                        // template's collection name and size key.
                        LoadCase.EquipmentTemplate et = SelectEquipment();
                        if (null == et) return;
                        pCollectedEquipment.EquipmentTypeKey = et.Parent.Name;
                        pCollectedEquipment.EquipmentSizeKey = et.SizeKey;
                    }
                    break;
                case 400://Info
                    {
                        DocumentationWriter dw = new DocumentationWriter();
                        pCollectedEquipment.Save(dw);
                        string docFile = Path.GetTempFileName() + ".txt";
                        File.WriteAllText(docFile, dw.GetString());
                        ProcessStartInfo psi = new ProcessStartInfo();
                        psi.UseShellExecute = true;
                        psi.FileName = docFile;
                        Process.Start(psi);
                        return;
                    }
            }
            Reload();
            tabControl.SelectedTab = collectionTab;
        }

        /// <summary>
        /// Context menu for a guy row: delete, copy and info only, with no change-type item.
        /// </summary>
        public void CollctedItemContextMenu(CollectedGuy pCollectedGuy)
        {
            string info = pCollectedGuy.Type.ToString() + "." + pCollectedGuy.Key;
            PPLPopupMenu ppm = new PPLPopupMenu();
            ppm.AppendString(100, "&Delete " + info);
            ppm.AppendString(200, "&Make a Copy of " + info);
            ppm.AppendString(400, "&Info About " + info);
            ppm.AppendSeparator();
            ppm.AppendString(0, "&Cancel");

            Point pt = Cursor.Position;
            int resp = ppm.TrackPopupMenu(pt, this);
            ppm.DestroyMenu();
            switch (resp)
            {
                case 0:
                    return;
                case 100: // Delete
                    cAnalysis.Guys.Remove(pCollectedGuy);
                    break;
                case 200://Make Copy
                    {
                        // Copied by the same Base64 save and restore round trip into a new
                        // CollectedGuy.
                        SerializationWriterBase64String sw = new SerializationWriterBase64String();
                        pCollectedGuy.Save(sw);
                        SerializationReaderBase64String sr = new SerializationReaderBase64String(sw.GetBase64String());
                        CollectedGuy newSpan = new CollectedGuy();
                        newSpan.Restore(sr);
                        cAnalysis.Guys.Add(newSpan);
                    }
                    break;
                case 400://Info
                    {
                        DocumentationWriter dw = new DocumentationWriter();
                        pCollectedGuy.Save(dw);
                        string docFile = Path.GetTempFileName() + ".txt";
                        File.WriteAllText(docFile, dw.GetString());
                        ProcessStartInfo psi = new ProcessStartInfo();
                        psi.UseShellExecute = true;
                        psi.FileName = docFile;
                        Process.Start(psi);
                        return;
                    }
            }
            Reload();
            tabControl.SelectedTab = collectionTab;
        }

        /// <summary>
        /// Assigns a double to a NumericUpDown, clamping to its range instead of letting Value
        /// throw: with lengthAGL's 10–200 range, 250 becomes 200 and 5 becomes 10.
        /// Convert.ToDecimal throws for NaN or values beyond decimal's range, which the calling try
        /// blocks absorb.
        /// </summary>
        public static void MakeLegalNumericUpDownValue(NumericUpDown pControl, double pValue)
        {
            decimal val = Convert.ToDecimal(pValue);
            if (val < pControl.Minimum)
            {
                pControl.Value = pControl.Minimum;
                return;
            }
            if (val > pControl.Maximum)
            {
                pControl.Value = pControl.Maximum;
                return;
            }
            pControl.Value = val;
        }

        /// <summary>
        /// Keeps each row 7 pixels narrower than the panel's client width as the panel resizes,
        /// matching the width rows get when created.
        /// </summary>
        private void flowLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            foreach (Control ctl in flowLayoutPanel1.Controls)
            {
                ctl.Width = flowLayoutPanel1.ClientRectangle.Width - 7;
            }
        }

        /// <summary>
        /// When the top view raises GGE_Performed the collection panel is rebuilt from cAnalysis;
        /// the side view's handler below does the same.
        /// </summary>
        private void GGE_Performed_Top(object pSender, EventArgs pEventArgs)
        {
            RebuildCollection();
        }

        private void GGE_Performed_Side(object pSender, EventArgs pEventArgs)
        {
            RebuildCollection();
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer component container, released by Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu bar and the six tabs in the order Setup, Targets, Collection, Top View,
        /// Side View and Results, and hooks the menu, combo, button, tab, view, Load and
        /// SizeChanged handlers the rest of this class depends on. The standard combo gets the
        /// items ANSI then CSA, whose indexes TestSetup and Reload use as the standards enum.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.newTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showSchemaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showAnalysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadedAnalysis = new ToolStripSpringTextBox();
            this.loadCaseCombo = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.standardCombo = new System.Windows.Forms.ComboBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.setupTab = new System.Windows.Forms.TabPage();
            this.selectedPoleKey = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.circumGL = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.newPoniGuid = new System.Windows.Forms.Button();
            this.poniId = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.projectId = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lengthAGL = new System.Windows.Forms.NumericUpDown();
            this.poleKeyTabControl = new System.Windows.Forms.TabControl();
            this.tabPagePredefinedPoles = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.lengthCombo = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.classCombo = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.speciesCombo = new System.Windows.Forms.ComboBox();
            this.specialWoodPoleTab = new System.Windows.Forms.TabPage();
            this.selectSpecialWoodPole = new System.Windows.Forms.Button();
            this.selectedSpecialWoodPole = new System.Windows.Forms.Label();
            this.manufacturedPolesTab = new System.Windows.Forms.TabPage();
            this.selectManufacturedPole = new System.Windows.Forms.Button();
            this.selectedManufacturedPole = new System.Windows.Forms.Label();
            this.baysTab = new System.Windows.Forms.TabPage();
            this.baysGrid = new System.Windows.Forms.DataGridView();
            this.collectionTab = new System.Windows.Forms.TabPage();
            this.buttonSort = new System.Windows.Forms.Button();
            this.addDrop = new System.Windows.Forms.Button();
            this.addGuy = new System.Windows.Forms.Button();
            this.addEquipment = new System.Windows.Forms.Button();
            this.addSpan = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.tabTopView = new System.Windows.Forms.TabPage();
            this.poleTopView1 = new PoleTopView();
            this.tabSideView = new System.Windows.Forms.TabPage();
            this.poleSideView1 = new PoleSideView();
            this.resultsTab = new System.Windows.Forms.TabPage();
            this.worstWindAngle = new System.Windows.Forms.Label();
            this.atSignLabel = new System.Windows.Forms.Label();
            this.report = new System.Windows.Forms.Button();
            this.guyStatus = new System.Windows.Forms.Label();
            this.recalculate = new System.Windows.Forms.Button();
            this.details = new System.Windows.Forms.ListBox();
            this.gcu = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.setupTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.circumGL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lengthAGL)).BeginInit();
            this.poleKeyTabControl.SuspendLayout();
            this.tabPagePredefinedPoles.SuspendLayout();
            this.specialWoodPoleTab.SuspendLayout();
            this.manufacturedPolesTab.SuspendLayout();
            this.baysTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.baysGrid)).BeginInit();
            this.collectionTab.SuspendLayout();
            this.tabTopView.SuspendLayout();
            this.tabSideView.SuspendLayout();
            this.resultsTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configurationToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.loadedAnalysis});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(554, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadConfigurationToolStripMenuItem,
            this.toolStripMenuItem1,
            this.newTestToolStripMenuItem,
            this.loadTestToolStripMenuItem,
            this.saveTestToolStripMenuItem});
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.configurationToolStripMenuItem.Text = "File";
            this.configurationToolStripMenuItem.DropDownOpening += new System.EventHandler(this.configurationToolStripMenuItem_DropDownOpening);
            // 
            // loadConfigurationToolStripMenuItem
            // 
            this.loadConfigurationToolStripMenuItem.Name = "loadConfigurationToolStripMenuItem";
            this.loadConfigurationToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.loadConfigurationToolStripMenuItem.Text = "Load Configuration";
            this.loadConfigurationToolStripMenuItem.Click += new System.EventHandler(this.loadConfigurationToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(174, 6);
            // 
            // newTestToolStripMenuItem
            // 
            this.newTestToolStripMenuItem.Name = "newTestToolStripMenuItem";
            this.newTestToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.newTestToolStripMenuItem.Text = "New Analysis";
            this.newTestToolStripMenuItem.Click += new System.EventHandler(this.newTestToolStripMenuItem_Click);
            // 
            // loadTestToolStripMenuItem
            // 
            this.loadTestToolStripMenuItem.Name = "loadTestToolStripMenuItem";
            this.loadTestToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.loadTestToolStripMenuItem.Text = "Load Analysis";
            this.loadTestToolStripMenuItem.Click += new System.EventHandler(this.loadTestToolStripMenuItem_Click);
            // 
            // saveTestToolStripMenuItem
            // 
            this.saveTestToolStripMenuItem.Name = "saveTestToolStripMenuItem";
            this.saveTestToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.saveTestToolStripMenuItem.Text = "Save Analysis";
            this.saveTestToolStripMenuItem.Click += new System.EventHandler(this.saveTestToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showSchemaToolStripMenuItem,
            this.showAnalysisToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            this.toolsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.toolsToolStripMenuItem_DropDownOpening);
            // 
            // showSchemaToolStripMenuItem
            // 
            this.showSchemaToolStripMenuItem.Name = "showSchemaToolStripMenuItem";
            this.showSchemaToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.showSchemaToolStripMenuItem.Text = "Show Schema";
            this.showSchemaToolStripMenuItem.Click += new System.EventHandler(this.showSchemaToolStripMenuItem_Click);
            // 
            // showAnalysisToolStripMenuItem
            // 
            this.showAnalysisToolStripMenuItem.Name = "showAnalysisToolStripMenuItem";
            this.showAnalysisToolStripMenuItem.Size = new System.Drawing.Size(149, 22);
            this.showAnalysisToolStripMenuItem.Text = "Show Analysis";
            this.showAnalysisToolStripMenuItem.Click += new System.EventHandler(this.showAnalysisToolStripMenuItem_Click);
            // 
            // loadedAnalysis
            // 
            this.loadedAnalysis.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.loadedAnalysis.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.loadedAnalysis.Name = "loadedAnalysis";
            this.loadedAnalysis.ReadOnly = true;
            this.loadedAnalysis.Size = new System.Drawing.Size(370, 20);
            this.loadedAnalysis.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // loadCaseCombo
            // 
            this.loadCaseCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.loadCaseCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.loadCaseCombo.FormattingEnabled = true;
            this.loadCaseCombo.Location = new System.Drawing.Point(123, 20);
            this.loadCaseCombo.Name = "loadCaseCombo";
            this.loadCaseCombo.Size = new System.Drawing.Size(407, 21);
            this.loadCaseCombo.TabIndex = 1;
            this.loadCaseCombo.SelectedIndexChanged += new System.EventHandler(this.loadCaseCombo_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(36, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Load Case:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Standard:";
            // 
            // standardCombo
            // 
            this.standardCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.standardCombo.FormattingEnabled = true;
            this.standardCombo.Items.AddRange(new object[] {
            "ANSI",
            "CSA"});
            this.standardCombo.Location = new System.Drawing.Point(107, 16);
            this.standardCombo.Name = "standardCombo";
            this.standardCombo.Size = new System.Drawing.Size(98, 21);
            this.standardCombo.TabIndex = 3;
            this.standardCombo.SelectedIndexChanged += new System.EventHandler(this.standardCombo_SelectedIndexChanged);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.setupTab);
            this.tabControl.Controls.Add(this.baysTab);
            this.tabControl.Controls.Add(this.collectionTab);
            this.tabControl.Controls.Add(this.tabTopView);
            this.tabControl.Controls.Add(this.tabSideView);
            this.tabControl.Controls.Add(this.resultsTab);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 24);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(554, 576);
            this.tabControl.TabIndex = 5;
            this.tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Selecting);
            this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Selected);
            // 
            // setupTab
            // 
            this.setupTab.Controls.Add(this.selectedPoleKey);
            this.setupTab.Controls.Add(this.label11);
            this.setupTab.Controls.Add(this.circumGL);
            this.setupTab.Controls.Add(this.label6);
            this.setupTab.Controls.Add(this.newPoniGuid);
            this.setupTab.Controls.Add(this.poniId);
            this.setupTab.Controls.Add(this.label9);
            this.setupTab.Controls.Add(this.projectId);
            this.setupTab.Controls.Add(this.label8);
            this.setupTab.Controls.Add(this.label7);
            this.setupTab.Controls.Add(this.lengthAGL);
            this.setupTab.Controls.Add(this.loadCaseCombo);
            this.setupTab.Controls.Add(this.label1);
            this.setupTab.Controls.Add(this.poleKeyTabControl);
            this.setupTab.Location = new System.Drawing.Point(4, 22);
            this.setupTab.Name = "setupTab";
            this.setupTab.Padding = new System.Windows.Forms.Padding(3);
            this.setupTab.Size = new System.Drawing.Size(546, 550);
            this.setupTab.TabIndex = 0;
            this.setupTab.Text = "Setup";
            this.setupTab.UseVisualStyleBackColor = true;
            // 
            // selectedPoleKey
            // 
            this.selectedPoleKey.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.selectedPoleKey.BackColor = System.Drawing.SystemColors.Control;
            this.selectedPoleKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.selectedPoleKey.Location = new System.Drawing.Point(124, 225);
            this.selectedPoleKey.Name = "selectedPoleKey";
            this.selectedPoleKey.Size = new System.Drawing.Size(406, 20);
            this.selectedPoleKey.TabIndex = 25;
            this.selectedPoleKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(37, 228);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(52, 13);
            this.label11.TabIndex = 24;
            this.label11.Text = "Pole Key:";
            // 
            // circumGL
            // 
            this.circumGL.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.circumGL.Location = new System.Drawing.Point(124, 278);
            this.circumGL.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.circumGL.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.circumGL.Name = "circumGL";
            this.circumGL.Size = new System.Drawing.Size(84, 20);
            this.circumGL.TabIndex = 22;
            this.circumGL.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(36, 280);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 13);
            this.label6.TabIndex = 23;
            this.label6.Text = "GL Curcum (in):";
            // 
            // newPoniGuid
            // 
            this.newPoniGuid.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.newPoniGuid.Location = new System.Drawing.Point(491, 356);
            this.newPoniGuid.Name = "newPoniGuid";
            this.newPoniGuid.Size = new System.Drawing.Size(39, 22);
            this.newPoniGuid.TabIndex = 20;
            this.newPoniGuid.Text = "Set";
            this.newPoniGuid.UseVisualStyleBackColor = true;
            this.newPoniGuid.Click += new System.EventHandler(this.newPoniGuid_Click);
            // 
            // poniId
            // 
            this.poniId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.poniId.Location = new System.Drawing.Point(124, 356);
            this.poniId.Name = "poniId";
            this.poniId.Size = new System.Drawing.Size(361, 20);
            this.poniId.TabIndex = 19;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(36, 359);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(50, 13);
            this.label9.TabIndex = 18;
            this.label9.Text = "PONI ID:";
            // 
            // projectId
            // 
            this.projectId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.projectId.Location = new System.Drawing.Point(124, 330);
            this.projectId.Name = "projectId";
            this.projectId.Size = new System.Drawing.Size(406, 20);
            this.projectId.TabIndex = 17;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(36, 333);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(57, 13);
            this.label8.TabIndex = 16;
            this.label8.Text = "Projcet ID:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(36, 306);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 13);
            this.label7.TabIndex = 14;
            this.label7.Text = "Height AGL (ft):";
            // 
            // lengthAGL
            // 
            this.lengthAGL.Increment = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.lengthAGL.Location = new System.Drawing.Point(124, 304);
            this.lengthAGL.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.lengthAGL.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.lengthAGL.Name = "lengthAGL";
            this.lengthAGL.Size = new System.Drawing.Size(84, 20);
            this.lengthAGL.TabIndex = 13;
            this.lengthAGL.Value = new decimal(new int[] {
            34,
            0,
            0,
            0});
            // 
            // poleKeyTabControl
            // 
            this.poleKeyTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.poleKeyTabControl.Controls.Add(this.tabPagePredefinedPoles);
            this.poleKeyTabControl.Controls.Add(this.specialWoodPoleTab);
            this.poleKeyTabControl.Controls.Add(this.manufacturedPolesTab);
            this.poleKeyTabControl.Location = new System.Drawing.Point(12, 64);
            this.poleKeyTabControl.Name = "poleKeyTabControl";
            this.poleKeyTabControl.SelectedIndex = 0;
            this.poleKeyTabControl.Size = new System.Drawing.Size(523, 156);
            this.poleKeyTabControl.TabIndex = 21;
            // 
            // tabPagePredefinedPoles
            // 
            this.tabPagePredefinedPoles.Controls.Add(this.standardCombo);
            this.tabPagePredefinedPoles.Controls.Add(this.label2);
            this.tabPagePredefinedPoles.Controls.Add(this.label3);
            this.tabPagePredefinedPoles.Controls.Add(this.lengthCombo);
            this.tabPagePredefinedPoles.Controls.Add(this.label4);
            this.tabPagePredefinedPoles.Controls.Add(this.classCombo);
            this.tabPagePredefinedPoles.Controls.Add(this.label5);
            this.tabPagePredefinedPoles.Controls.Add(this.speciesCombo);
            this.tabPagePredefinedPoles.Location = new System.Drawing.Point(4, 22);
            this.tabPagePredefinedPoles.Name = "tabPagePredefinedPoles";
            this.tabPagePredefinedPoles.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePredefinedPoles.Size = new System.Drawing.Size(515, 130);
            this.tabPagePredefinedPoles.TabIndex = 0;
            this.tabPagePredefinedPoles.Text = "Standard Poles";
            this.tabPagePredefinedPoles.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Length:";
            // 
            // lengthCombo
            // 
            this.lengthCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lengthCombo.FormattingEnabled = true;
            this.lengthCombo.Location = new System.Drawing.Point(107, 43);
            this.lengthCombo.Name = "lengthCombo";
            this.lengthCombo.Size = new System.Drawing.Size(98, 21);
            this.lengthCombo.TabIndex = 5;
            this.lengthCombo.SelectedIndexChanged += new System.EventHandler(this.lengthCombo_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Class:";
            // 
            // classCombo
            // 
            this.classCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.classCombo.FormattingEnabled = true;
            this.classCombo.Location = new System.Drawing.Point(107, 70);
            this.classCombo.Name = "classCombo";
            this.classCombo.Size = new System.Drawing.Size(98, 21);
            this.classCombo.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 100);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Species:";
            // 
            // speciesCombo
            // 
            this.speciesCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.speciesCombo.FormattingEnabled = true;
            this.speciesCombo.Location = new System.Drawing.Point(107, 97);
            this.speciesCombo.Name = "speciesCombo";
            this.speciesCombo.Size = new System.Drawing.Size(180, 21);
            this.speciesCombo.TabIndex = 9;
            this.speciesCombo.SelectedIndexChanged += new System.EventHandler(this.speciesCombo_SelectedIndexChanged);
            // 
            // specialWoodPoleTab
            // 
            this.specialWoodPoleTab.Controls.Add(this.selectSpecialWoodPole);
            this.specialWoodPoleTab.Controls.Add(this.selectedSpecialWoodPole);
            this.specialWoodPoleTab.Location = new System.Drawing.Point(4, 22);
            this.specialWoodPoleTab.Name = "specialWoodPoleTab";
            this.specialWoodPoleTab.Padding = new System.Windows.Forms.Padding(3);
            this.specialWoodPoleTab.Size = new System.Drawing.Size(515, 130);
            this.specialWoodPoleTab.TabIndex = 1;
            this.specialWoodPoleTab.Text = "Special Wood Poles";
            this.specialWoodPoleTab.UseVisualStyleBackColor = true;
            // 
            // selectSpecialWoodPole
            // 
            this.selectSpecialWoodPole.Location = new System.Drawing.Point(107, 35);
            this.selectSpecialWoodPole.Name = "selectSpecialWoodPole";
            this.selectSpecialWoodPole.Size = new System.Drawing.Size(119, 25);
            this.selectSpecialWoodPole.TabIndex = 3;
            this.selectSpecialWoodPole.Text = "Select";
            this.selectSpecialWoodPole.UseVisualStyleBackColor = true;
            this.selectSpecialWoodPole.Click += new System.EventHandler(this.selectSpecialWoodPole_Click);
            // 
            // selectedSpecialWoodPole
            // 
            this.selectedSpecialWoodPole.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.selectedSpecialWoodPole.Location = new System.Drawing.Point(107, 13);
            this.selectedSpecialWoodPole.Name = "selectedSpecialWoodPole";
            this.selectedSpecialWoodPole.Size = new System.Drawing.Size(402, 19);
            this.selectedSpecialWoodPole.TabIndex = 0;
            // 
            // manufacturedPolesTab
            // 
            this.manufacturedPolesTab.Controls.Add(this.selectManufacturedPole);
            this.manufacturedPolesTab.Controls.Add(this.selectedManufacturedPole);
            this.manufacturedPolesTab.Location = new System.Drawing.Point(4, 22);
            this.manufacturedPolesTab.Name = "manufacturedPolesTab";
            this.manufacturedPolesTab.Padding = new System.Windows.Forms.Padding(3);
            this.manufacturedPolesTab.Size = new System.Drawing.Size(515, 130);
            this.manufacturedPolesTab.TabIndex = 2;
            this.manufacturedPolesTab.Text = "Manufactured Poles";
            this.manufacturedPolesTab.UseVisualStyleBackColor = true;
            // 
            // selectManufacturedPole
            // 
            this.selectManufacturedPole.Location = new System.Drawing.Point(107, 35);
            this.selectManufacturedPole.Name = "selectManufacturedPole";
            this.selectManufacturedPole.Size = new System.Drawing.Size(119, 25);
            this.selectManufacturedPole.TabIndex = 2;
            this.selectManufacturedPole.Text = "Select";
            this.selectManufacturedPole.UseVisualStyleBackColor = true;
            this.selectManufacturedPole.Click += new System.EventHandler(this.selectManufacturedPole_Click);
            // 
            // selectedManufacturedPole
            // 
            this.selectedManufacturedPole.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.selectedManufacturedPole.Location = new System.Drawing.Point(107, 13);
            this.selectedManufacturedPole.Name = "selectedManufacturedPole";
            this.selectedManufacturedPole.Size = new System.Drawing.Size(402, 19);
            this.selectedManufacturedPole.TabIndex = 1;
            // 
            // baysTab
            // 
            this.baysTab.Controls.Add(this.baysGrid);
            this.baysTab.Location = new System.Drawing.Point(4, 22);
            this.baysTab.Name = "baysTab";
            this.baysTab.Padding = new System.Windows.Forms.Padding(3);
            this.baysTab.Size = new System.Drawing.Size(546, 550);
            this.baysTab.TabIndex = 3;
            this.baysTab.Text = "Targets";
            this.baysTab.UseVisualStyleBackColor = true;
            // 
            // baysGrid
            // 
            this.baysGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.baysGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.baysGrid.Location = new System.Drawing.Point(6, 6);
            this.baysGrid.Name = "baysGrid";
            this.baysGrid.Size = new System.Drawing.Size(534, 538);
            this.baysGrid.TabIndex = 0;
            // 
            // collectionTab
            // 
            this.collectionTab.Controls.Add(this.buttonSort);
            this.collectionTab.Controls.Add(this.addDrop);
            this.collectionTab.Controls.Add(this.addGuy);
            this.collectionTab.Controls.Add(this.addEquipment);
            this.collectionTab.Controls.Add(this.addSpan);
            this.collectionTab.Controls.Add(this.flowLayoutPanel1);
            this.collectionTab.Location = new System.Drawing.Point(4, 22);
            this.collectionTab.Name = "collectionTab";
            this.collectionTab.Padding = new System.Windows.Forms.Padding(3);
            this.collectionTab.Size = new System.Drawing.Size(546, 550);
            this.collectionTab.TabIndex = 1;
            this.collectionTab.Text = "Collection";
            this.collectionTab.UseVisualStyleBackColor = true;
            // 
            // buttonSort
            // 
            this.buttonSort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSort.Location = new System.Drawing.Point(463, 6);
            this.buttonSort.Name = "buttonSort";
            this.buttonSort.Size = new System.Drawing.Size(80, 22);
            this.buttonSort.TabIndex = 5;
            this.buttonSort.Text = "Sort";
            this.buttonSort.UseVisualStyleBackColor = true;
            this.buttonSort.Click += new System.EventHandler(this.buttonSort_Click);
            // 
            // addDrop
            // 
            this.addDrop.Location = new System.Drawing.Point(129, 6);
            this.addDrop.Name = "addDrop";
            this.addDrop.Size = new System.Drawing.Size(52, 22);
            this.addDrop.TabIndex = 4;
            this.addDrop.Text = "Drop";
            this.addDrop.UseVisualStyleBackColor = true;
            this.addDrop.Click += new System.EventHandler(this.addDrop_Click);
            // 
            // addGuy
            // 
            this.addGuy.Location = new System.Drawing.Point(187, 6);
            this.addGuy.Name = "addGuy";
            this.addGuy.Size = new System.Drawing.Size(45, 22);
            this.addGuy.TabIndex = 3;
            this.addGuy.Text = "Guy";
            this.addGuy.UseVisualStyleBackColor = true;
            this.addGuy.Click += new System.EventHandler(this.addGuy_Click);
            // 
            // addEquipment
            // 
            this.addEquipment.Location = new System.Drawing.Point(52, 6);
            this.addEquipment.Name = "addEquipment";
            this.addEquipment.Size = new System.Drawing.Size(71, 22);
            this.addEquipment.TabIndex = 2;
            this.addEquipment.Text = "Equipment";
            this.addEquipment.UseVisualStyleBackColor = true;
            this.addEquipment.Click += new System.EventHandler(this.addEquipment_Click);
            // 
            // addSpan
            // 
            this.addSpan.Location = new System.Drawing.Point(3, 6);
            this.addSpan.Name = "addSpan";
            this.addSpan.Size = new System.Drawing.Size(43, 22);
            this.addSpan.TabIndex = 1;
            this.addSpan.Text = "Span";
            this.addSpan.UseVisualStyleBackColor = true;
            this.addSpan.Click += new System.EventHandler(this.addSpan_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 31);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(537, 513);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.SizeChanged += new System.EventHandler(this.flowLayoutPanel1_SizeChanged);
            // 
            // tabTopView
            // 
            this.tabTopView.Controls.Add(this.poleTopView1);
            this.tabTopView.Location = new System.Drawing.Point(4, 22);
            this.tabTopView.Name = "tabTopView";
            this.tabTopView.Padding = new System.Windows.Forms.Padding(3);
            this.tabTopView.Size = new System.Drawing.Size(546, 550);
            this.tabTopView.TabIndex = 2;
            this.tabTopView.Text = "Top View";
            this.tabTopView.UseVisualStyleBackColor = true;
            // 
            // poleTopView1
            // 
            this.poleTopView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.poleTopView1.Location = new System.Drawing.Point(8, 6);
            this.poleTopView1.Name = "poleTopView1";
            this.poleTopView1.Size = new System.Drawing.Size(532, 538);
            this.poleTopView1.TabIndex = 0;
            this.poleTopView1.GGE_Performed += new PoleTopView.GGE_EventHandler(this.GGE_Performed_Top);
            // 
            // tabSideView
            // 
            this.tabSideView.Controls.Add(this.poleSideView1);
            this.tabSideView.Location = new System.Drawing.Point(4, 22);
            this.tabSideView.Name = "tabSideView";
            this.tabSideView.Padding = new System.Windows.Forms.Padding(3);
            this.tabSideView.Size = new System.Drawing.Size(546, 550);
            this.tabSideView.TabIndex = 4;
            this.tabSideView.Text = "Side View";
            this.tabSideView.UseVisualStyleBackColor = true;
            // 
            // poleSideView1
            // 
            this.poleSideView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.poleSideView1.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.poleSideView1.Location = new System.Drawing.Point(8, 6);
            this.poleSideView1.Name = "poleSideView1";
            this.poleSideView1.Size = new System.Drawing.Size(532, 538);
            this.poleSideView1.TabIndex = 0;
            this.poleSideView1.GGE_Performed += new PoleSideView.GGE_EventHandler(this.GGE_Performed_Side);
            // 
            // resultsTab
            // 
            this.resultsTab.Controls.Add(this.worstWindAngle);
            this.resultsTab.Controls.Add(this.atSignLabel);
            this.resultsTab.Controls.Add(this.report);
            this.resultsTab.Controls.Add(this.guyStatus);
            this.resultsTab.Controls.Add(this.recalculate);
            this.resultsTab.Controls.Add(this.details);
            this.resultsTab.Controls.Add(this.gcu);
            this.resultsTab.Controls.Add(this.label10);
            this.resultsTab.Location = new System.Drawing.Point(4, 22);
            this.resultsTab.Name = "resultsTab";
            this.resultsTab.Padding = new System.Windows.Forms.Padding(3);
            this.resultsTab.Size = new System.Drawing.Size(546, 550);
            this.resultsTab.TabIndex = 5;
            this.resultsTab.Text = "Results";
            this.resultsTab.UseVisualStyleBackColor = true;
            // 
            // worstWindAngle
            // 
            this.worstWindAngle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.worstWindAngle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.worstWindAngle.Location = new System.Drawing.Point(160, 8);
            this.worstWindAngle.Name = "worstWindAngle";
            this.worstWindAngle.Size = new System.Drawing.Size(53, 20);
            this.worstWindAngle.TabIndex = 7;
            this.worstWindAngle.Text = "90°";
            // 
            // atSignLabel
            // 
            this.atSignLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.atSignLabel.Location = new System.Drawing.Point(127, 8);
            this.atSignLabel.Name = "atSignLabel";
            this.atSignLabel.Size = new System.Drawing.Size(27, 20);
            this.atSignLabel.TabIndex = 6;
            this.atSignLabel.Text = "@";
            // 
            // report
            // 
            this.report.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.report.Location = new System.Drawing.Point(477, 8);
            this.report.Name = "report";
            this.report.Size = new System.Drawing.Size(60, 20);
            this.report.TabIndex = 5;
            this.report.Text = "Report";
            this.report.UseVisualStyleBackColor = true;
            this.report.Click += new System.EventHandler(this.report_Click);
            // 
            // guyStatus
            // 
            this.guyStatus.AutoSize = true;
            this.guyStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.guyStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.guyStatus.Location = new System.Drawing.Point(219, 6);
            this.guyStatus.Name = "guyStatus";
            this.guyStatus.Size = new System.Drawing.Size(101, 22);
            this.guyStatus.TabIndex = 4;
            this.guyStatus.Text = "Guy Status";
            // 
            // recalculate
            // 
            this.recalculate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.recalculate.Location = new System.Drawing.Point(404, 8);
            this.recalculate.Name = "recalculate";
            this.recalculate.Size = new System.Drawing.Size(70, 20);
            this.recalculate.TabIndex = 3;
            this.recalculate.Text = "Recalc";
            this.recalculate.UseVisualStyleBackColor = true;
            this.recalculate.Click += new System.EventHandler(this.recalculate_Click);
            // 
            // details
            // 
            this.details.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.details.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.details.FormattingEnabled = true;
            this.details.IntegralHeight = true;
            this.details.ItemHeight = 14;
            this.details.Location = new System.Drawing.Point(8, 34);
            this.details.Name = "details";
            this.details.Size = new System.Drawing.Size(532, 510);
            this.details.TabIndex = 2;
            // 
            // gcu
            // 
            this.gcu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gcu.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gcu.Location = new System.Drawing.Point(67, 8);
            this.gcu.Name = "gcu";
            this.gcu.Size = new System.Drawing.Size(53, 20);
            this.gcu.TabIndex = 1;
            this.gcu.Text = "0%";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(12, 8);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(49, 20);
            this.label10.TabIndex = 0;
            this.label10.Text = "GCU:";
            // 
            // OCalcLE_Control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.menuStrip1);
            this.Name = "OCalcLE_Control";
            this.Size = new System.Drawing.Size(554, 600);
            this.Load += new System.EventHandler(this.OCalcLE_Control_Loaded);
            this.SizeChanged += new System.EventHandler(this.OCalcLE_Form_SizeChanged);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.setupTab.ResumeLayout(false);
            this.setupTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.circumGL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lengthAGL)).EndInit();
            this.poleKeyTabControl.ResumeLayout(false);
            this.tabPagePredefinedPoles.ResumeLayout(false);
            this.tabPagePredefinedPoles.PerformLayout();
            this.specialWoodPoleTab.ResumeLayout(false);
            this.manufacturedPolesTab.ResumeLayout(false);
            this.baysTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.baysGrid)).EndInit();
            this.collectionTab.ResumeLayout(false);
            this.tabTopView.ResumeLayout(false);
            this.tabSideView.ResumeLayout(false);
            this.resultsTab.ResumeLayout(false);
            this.resultsTab.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        /// <summary>
        /// Shown as the File menu; LoadDirect hides it.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem newTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadTestToolStripMenuItem;
        /// <summary>
        /// Holds the schema's load case names; its text is the key for every template and guy
        /// lookup.
        /// </summary>
        private System.Windows.Forms.ComboBox loadCaseCombo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Items ANSI and CSA; the index doubles as the standards body value.
        /// </summary>
        private System.Windows.Forms.ComboBox standardCombo;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage setupTab;
        private System.Windows.Forms.TabPage collectionTab;
        private System.Windows.Forms.ComboBox lengthCombo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox classCombo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox speciesCombo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Height above ground in feet: 10 to 200, step 0.25, default 34.
        /// </summary>
        private System.Windows.Forms.NumericUpDown lengthAGL;
        private System.Windows.Forms.Button addGuy;
        private System.Windows.Forms.Button addEquipment;
        private System.Windows.Forms.Button addSpan;
        /// <summary>
        /// Holds the span, equipment and guy rows, each kept 7 pixels narrower than its client
        /// area.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.TabPage tabTopView;
        private PoleTopView poleTopView1;
        private System.Windows.Forms.TabPage baysTab;
        /// <summary>
        /// Rows are added unbound by RebuildBaysGrid; user-added rows reach the analysis through
        /// UpdateBaysData.
        /// </summary>
        private System.Windows.Forms.DataGridView baysGrid;
        /// <summary>
        /// Must hold a GUID before any tab but Setup can be opened.
        /// </summary>
        private System.Windows.Forms.TextBox poniId;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox projectId;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button newPoniGuid;
        private System.Windows.Forms.Button buttonSort;
        private System.Windows.Forms.Button addDrop;
        private System.Windows.Forms.TabPage tabSideView;
        private System.Windows.Forms.TabPage resultsTab;
        private PoleSideView poleSideView1;
        private System.Windows.Forms.Button recalculate;
        /// <summary>
        /// Receives the calculator's detail lines; the Report button writes these same lines to a
        /// file.
        /// </summary>
        private System.Windows.Forms.ListBox details;
        private System.Windows.Forms.Label gcu;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label guyStatus;
        private System.Windows.Forms.Button report;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showSchemaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showAnalysisToolStripMenuItem;
        /// <summary>
        /// Shows the path of the last analysis file loaded.
        /// </summary>
        private ToolStripSpringTextBox loadedAnalysis;
        private System.Windows.Forms.Label worstWindAngle;
        private System.Windows.Forms.Label atSignLabel;
        /// <summary>
        /// Page 0 is standard poles, 1 special wood poles and 2 manufactured poles, as Reload
        /// selects them.
        /// </summary>
        private System.Windows.Forms.TabControl poleKeyTabControl;
        private System.Windows.Forms.TabPage tabPagePredefinedPoles;
        private System.Windows.Forms.TabPage specialWoodPoleTab;
        private System.Windows.Forms.Button selectSpecialWoodPole;
        private System.Windows.Forms.Label selectedSpecialWoodPole;
        private System.Windows.Forms.TabPage manufacturedPolesTab;
        private System.Windows.Forms.Button selectManufacturedPole;
        private System.Windows.Forms.Label selectedManufacturedPole;
        /// <summary>
        /// Groundline circumference in inches: 8 to 300, step 0.5, default 30.
        /// </summary>
        private System.Windows.Forms.NumericUpDown circumGL;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Shows the pole key TestSetup last built or the selected special or manufactured pole.
        /// </summary>
        private System.Windows.Forms.Label selectedPoleKey;
        private System.Windows.Forms.Label label11;
        #endregion
    }
}
