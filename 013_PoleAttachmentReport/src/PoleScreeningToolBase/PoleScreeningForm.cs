/*
 * Edits a pole-screening mapping configuration and starts pole processing that a derived form
 * supplies through ProcessPole. An XML config file holds a few general settings and a MappingSet
 * of named framings. Each framing maps text keys to catalog elements and stores four spacing
 * values, which the numeric inputs show. Loading builds one tab per framing, and ShowCurrConfig
 * renders the selected framing. Edits write back into the MappingSet and set cConfigHasChanged,
 * which SaveConfigXML and the closing prompt check. GetElement is the key lookup used while
 * building poles, and it can add an unset key to every framing. Registry values under cRegBase
 * remember paths and the pole code between sessions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using LanlaNex;
using PPLforPortal;

namespace PoleScreeningToolBase
{
    /// <summary>
    /// ProcessPole, cRegBase, cOfdFilter and cOfdTitle throw in this class, so a derived form must
    /// override them. The constructor already reads cRegBase, and its catch blocks swallow the base
    /// exception, so a missing override there shows only as paths that are not restored.
    /// </summary>
    public class PoleScreeningForm : Form
    {
        /// <summary>
        /// Supplies catalogs, schema and registry helpers; GetElement, ClearDescription and the
        /// mapping dialogs all read it.
        /// </summary>
        public PPLMain cPPLMain;
        /// <summary>
        /// Null until LoadConfigXML finishes, and replaced on every successful load;
        /// input_ValueChanged tests for null because the spinners can change before any config is
        /// loaded.
        /// </summary>
        public MappingSet cMappingSet;
        /// <summary>
        /// Holds the global PPLMain.gExpandAllCategoriesInEdit value from before the constructor
        /// forced it to true; FormClosed puts it back.
        /// </summary>
        private bool cSaveExpansionMode;
        /// <summary>
        /// When true, a Build Pole click closes the form after ProcessPole returns or after its
        /// error message is shown.
        /// </summary>
        public bool cAutoClose = true;
        /// <summary>
        /// Kept false during a load so that tabControl1_SelectedIndexChanged ignores the tab
        /// changes caused by clearing and refilling the tabs.
        /// </summary>
        public bool cConfigLoaded;
        private bool configHasChanged;
        /// <summary>
        /// Dirty flag that every edit handler sets; SaveConfigXML writes only when it is true, and
        /// the closing handler asks about saving only when it is true.
        /// </summary>
        private bool cConfigHasChanged;
        /// <summary>
        /// True while ShowCurrConfig fills the spinners, so input_ValueChanged does not copy partly
        /// updated values back or mark the config dirty.
        /// </summary>
        private bool showingConfig;
        /// <summary>
        /// Cached result of the ClearDescription registry read; m_ReadReg below makes sure the read
        /// happens only once.
        /// </summary>
        private bool m_Clear;
        private bool m_ReadReg = true;
        /// <summary>
        /// Clipboard for the Copy and Paste buttons. It holds its own copy, and each paste takes a
        /// fresh copy of it, so no two rows share one element instance.
        /// </summary>
        private PPLElement cCopyElement;

        private IContainer components;
        private Label label1;
        public TextBox inputPath;
        private Button browseInput;
        private Button buttonCreatePoles;
        private Label label4;
        private ListView mappingCurr;
        private Button setMapping;
        private Button browsePhotos;
        public TextBox photoPath;
        private Label label5;
        private Button button1;
        private TextBox configPath;
        private Label label6;
        private Label label8;
        private Button button2;
        private Label label10;
        public NumericUpDown powerSpacingCurr;
        private Label label11;
        private Label label12;
        public NumericUpDown commsSpacingCurr;
        private Label label13;
        private Label label14;
        public NumericUpDown bottomCommCurr;
        private Label label15;
        private Label label16;
        public NumericUpDown serviceSpacingCurr;
        private Label label17;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Label label18;
        private ToolStrip toolStrip1;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem copyCurrentFramingToolStripMenuItem;
        private ToolStripMenuItem newBlankFramingToolStripMenuItem;
        private ToolStripMenuItem deleteCurrentFramingToolStripMenuItem;
        private ToolStripMenuItem saveMappingConfigToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem renameCurrentFramingToolStripMenuItem;
        private Button editPPLElement;
        private CheckBox embedImages;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem printRepToolStripMenuItem;
        private ToolStripMenuItem currentFramingToolStripMenuItem;
        private ToolStripMenuItem allFramingsToolStripMenuItem;
        private Button buttonCopy;
        private Button buttonPaste;
        private Label label19;
        private Label label22;
        private Button buttonAddKey;
        private Button buttonDelKey;
        private Button buttonCancel;
        public Label status;
        private Button buttonSort;
        private Label poleCodeLabel;
        private ComboBox poleCode;

        /// <summary>
        /// Restores the last input file, photo folder and pole code from the registry. Each lookup
        /// has its own try block, so a failure falls back to the designer defaults instead of
        /// stopping construction.
        /// </summary>
        public PoleScreeningForm(PPLMain pPPLMain)
        {
            InitializeComponent();

            this.cPPLMain = pPPLMain;
            // The previous global value is saved first so that FormClosed can restore it after
            // this form has forced category expansion on.
            this.cSaveExpansionMode = PPLMain.gExpandAllCategoriesInEdit;
            PPLMain.gExpandAllCategoriesInEdit = true;

            // Every spinner change is routed to input_ValueChanged, which copies all four values
            // into the displayed framing.
            this.powerSpacingCurr.ValueChanged += this.input_ValueChanged;
            this.powerSpacingCurr.ValueChanged += this.input_ValueChanged;
            this.commsSpacingCurr.ValueChanged += this.input_ValueChanged;
            this.serviceSpacingCurr.ValueChanged += this.input_ValueChanged;
            this.bottomCommCurr.ValueChanged += this.input_ValueChanged;
            // Any exception in this block, for example a key that has no Last value so that
            // ToString is called on null, goes to the empty catch and skips the lookups after it.
            try
            {
                string tSubKey = this.cRegBase + @"\InputFolder";
                string tKey = "Last";
                PPLMain.PPLRegistry.RegistryKey tRegKey =
                    PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(tSubKey);
                if (tRegKey != null)
                {
                    this.inputPath.Text = tRegKey.GetValue(tKey).ToString();
                }

                tSubKey = this.cRegBase + @"\PhotosFolder";
                tRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(tSubKey);
                if (tRegKey != null)
                {
                    this.photoPath.Text = tRegKey.GetValue(tKey).ToString();
                }
            }
            catch
            {
            }
            // Setting SelectedIndex raises poleCode_SelectedIndexChanged, which writes the index
            // straight back to StandardsBody. A stored index outside the five items, such as 7,
            // makes the setter throw, and the catch then selects item 0.
            try
            {
                string tKeyBodyPole = "StandardsBody";
                PPLMain.PPLRegistry.RegistryKey tRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(this.cRegBase);
                if (tRegKey != null)
                    this.poleCode.SelectedIndex = Convert.ToInt32(tRegKey.GetValue(tKeyBodyPole, 0));
                else
                    this.poleCode.SelectedIndex = 0;
            }
            catch
            {
                this.poleCode.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Runs after closing is confirmed and puts the expansion mode that the constructor
        /// overrode back into the shared PPLMain flag.
        /// </summary>
        private void TabEditToOCPForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            PPLMain.gExpandAllCategoriesInEdit = this.cSaveExpansionMode;
        }

        /// <summary>
        /// The config path comes from the registry before LoadConfigXML uses it. A load failure
        /// only shows a message: the form stays open with an empty mapping list, and cConfigLoaded
        /// is still set to true afterwards.
        /// </summary>
        private void TabEditToOCPForm_Load(object sender, EventArgs e)
        {
            this.RegistryGet(this.configPath);
            // The columns are sized from thirds of the list width, so the total is wider than the
            // control. For example, a width of 629 gives 209, then 418 and 418.
            int tWidth = this.mappingCurr.ClientRectangle.Width / 3;
            this.mappingCurr.Columns.Add("Name", tWidth);
            this.mappingCurr.Columns.Add("Element to create", tWidth * 2);
            this.mappingCurr.Columns.Add("GUID of Catalog Entry", tWidth * 2);
            this.cConfigLoaded = false;
            try
            {
                this.LoadConfigXML();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

            this.cConfigLoaded = true;
            this.cConfigHasChanged = false;
        }

        /// <summary>
        /// Writes one empty element with the key and value as attributes, for example
        /// &lt;GENERAL_CONFIG_ITEM NAME="photoPath" VALUE="..."/&gt;.
        /// </summary>
        private void SaveToXMLstream(XmlTextWriter pWriter, string pElement, string pKey, string pValue)
        {
            pWriter.WriteStartElement(pElement);
            pWriter.WriteAttributeString("NAME", pKey);
            pWriter.WriteAttributeString("VALUE", pValue);
            pWriter.WriteEndElement();
        }

        /// <summary>
        /// Returns at once when nothing is dirty, which is why the Save menu item sets the flag
        /// before calling it. Otherwise it overwrites the file at configPath with this nesting:
        /// POLE_SCREENINGS, then SCREENING, then three GENERAL_CONFIG_ITEMs, then whatever
        /// MappingSet writes. Exceptions go to the caller.
        /// </summary>
        private void SaveConfigXML()
        {
            if (!this.cConfigHasChanged)
            {
                return;
            }

            // The XmlTextWriter constructor creates or truncates the file right away, so a failure
            // later in the write leaves a partial file behind.
            using (XmlTextWriter tWriter = new XmlTextWriter(this.configPath.Text, Encoding.UTF8))
            {
                tWriter.Formatting = Formatting.Indented;
                tWriter.WriteStartDocument();
                tWriter.WriteStartElement("POLE_SCREENINGS");
                tWriter.WriteStartElement("SCREENING");
                this.SaveToXMLstream(tWriter, "GENERAL_CONFIG_ITEM", "inputPath", this.inputPath.Text);
                this.SaveToXMLstream(tWriter, "GENERAL_CONFIG_ITEM", "photoPath", this.photoPath.Text);
                this.SaveToXMLstream(tWriter, "GENERAL_CONFIG_ITEM", "embedImages", this.embedImages.Checked.ToString());
                this.cMappingSet.SaveConfigXML(tWriter);
                tWriter.WriteEndElement();
                tWriter.WriteEndElement();
                tWriter.WriteEndDocument();
                tWriter.Close();
            }

            // The flag is cleared only after the file is written.
            this.cConfigHasChanged = false;
        }

        /// <summary>
        /// Reads the file forward in one pass. It finds POLE_SCREENINGS, then SCREENING, and
        /// collects GENERAL_CONFIG_ITEMs until POLE_TEMPLATES, where it hands the reader to
        /// MappingSet. It throws when the file is missing or a required element never appears. The
        /// caller shows the message.
        /// </summary>
        private void LoadConfigXML()
        {
            this.cConfigLoaded = false;
            this.cConfigHasChanged = false;

            if (!File.Exists(this.configPath.Text))
            {
                throw new Exception("Please specify an existing mapping config file");
            }

            using (XmlTextReader tReader = new XmlTextReader(this.configPath.Text))
            {
                // Each loop calls Read until the reader stands on the wanted start tag. Read
                // returning false means the end of the file was reached, which is reported as the
                // element missing.
                while ((tReader.NodeType != XmlNodeType.Element) || (tReader.Name != "POLE_SCREENINGS"))
                {
                    if (!tReader.Read())
                    {
                        throw new Exception("POLE_SCREENINGS element not found");
                    }
                }

                while ((tReader.NodeType != XmlNodeType.Element) || (tReader.Name != "SCREENING"))
                {
                    if (!tReader.Read())
                    {
                        throw new Exception("SCREENING element not found");
                    }
                }

                while ((tReader.NodeType != XmlNodeType.Element) || (tReader.Name != "POLE_TEMPLATES"))
                {
                    // Only embedImages is applied from the file. The inputPath and photoPath cases
                    // leave the text boxes as the registry or the user set them.
                    if ((tReader.NodeType == XmlNodeType.Element) && (tReader.Name == "GENERAL_CONFIG_ITEM"))
                    {
                        string tName = tReader.GetAttribute("NAME");
                        string tValue = tReader.GetAttribute("VALUE");
                        switch (tName)
                        {
                            default:
                                break;
                            case "inputPath":
                                break;

                            case "photoPath":
                                break;

                            case "embedImages":
                                this.embedImages.Checked = Convert.ToBoolean(tValue);
                                break;
                        }
                    }

                    if (!tReader.Read())
                    {
                        throw new Exception("MAPPINGS element not found");
                    }
                }

                // The new set replaces the previous one, together with any unsaved edits in it.
                // MappingSet.LoadConfigXML starts with the reader on the POLE_TEMPLATES tag.
                this.cMappingSet = new MappingSet();
                this.cMappingSet.LoadConfigXML(tReader, this.cPPLMain);

                // One tab is added per mapping, in list order, so tab index and mapping index stay
                // equal. Rename, delete, tab switching and NewPoleType all rely on that.
                this.cMappingSet.SetCurrentMapping(0);
                this.tabControl1.TabPages.Clear();
                foreach (MappingSet.Mapping tMapping in this.cMappingSet.cMappings)
                {
                    this.tabControl1.TabPages.Add(tMapping.cName);
                }

                this.ShowCurrConfig();
            }

            this.cConfigLoaded = true;
        }

        /// <summary>
        /// Rebuilds the list and the spinners from cCurrentlyDisplayedMapping. Rows are added in
        /// cObjectMap order, so a row's index is also its index in cObjectMap, which the Set, Copy,
        /// Paste, Edit and Del Key handlers depend on.
        /// </summary>
        private void ShowCurrConfig()
        {
            this.showingConfig = true;
            this.mappingCurr.Items.Clear();
            // The NumericUpDown Value setter throws for values outside its range. The ranges are
            // 8–120 inches for power and service spacing, 4–120 for comms, and 4–60 feet for
            // bottom comm height.
            this.powerSpacingCurr.Value = Convert.ToDecimal(this.cMappingSet.cCurrentlyDisplayedMapping.cPowerSpacingIn);
            this.commsSpacingCurr.Value = Convert.ToDecimal(this.cMappingSet.cCurrentlyDisplayedMapping.cCommsSpacingIn);
            this.serviceSpacingCurr.Value = Convert.ToDecimal(this.cMappingSet.cCurrentlyDisplayedMapping.cServiceSpacingIn);
            this.bottomCommCurr.Value = Convert.ToDecimal(this.cMappingSet.cCurrentlyDisplayedMapping.cBottomCommHeightFt);
            foreach (MappingSet.Mapping.ObjMap tMap in this.cMappingSet.cCurrentlyDisplayedMapping.cObjectMap)
            {
                ListViewItem tItem = this.mappingCurr.Items.Add(tMap.cMobileKey);
                tItem.SubItems.Add(tMap.cOcalcKey);
                tItem.SubItems.Add(tMap.cOcalcGuid.Trim());
                // The Tag keeps the mapped element on the row; the handlers still read and write
                // the ObjMap itself through the shared index.
                tItem.Tag = tMap.cElement;
            }

            this.showingConfig = false;
        }

        /// <summary>
        /// The config path is written to the registry before the prompt, so it is kept even when
        /// closing is cancelled. Choosing Cancel, or a failed save, keeps the form open.
        /// </summary>
        private void TabEditToOCPForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.RegistrySet(this.configPath);
            try
            {
                if (this.cConfigHasChanged)
                {
                    DialogResult tResult = MessageBox.Show("You have changed the mapping config.  Save changes?", "Save?", MessageBoxButtons.YesNoCancel);
                    if (tResult == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (tResult == DialogResult.Yes)
                    {
                        this.SaveConfigXML();
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Derived forms put the actual pole building here. The base version throws, and
        /// buttonCreatePoles_Click shows that exception as a message.
        /// </summary>
        protected virtual void ProcessPole()
        {
            throw new Exception("Do not call base class implementation of ProcessPole()");
        }

        public bool EmbedImagesChecked
        {
            get { return this.embedImages.Checked; }
        }

        /// <summary>
        /// Exceptions from ProcessPole become a message box. Whether the form then closes depends
        /// only on cAutoClose.
        /// </summary>
        private void buttonCreatePoles_Click(object sender, EventArgs e)
        {
            this.Status = "Beginning Process Pole Operation";
            try
            {
                this.ProcessPole();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }

            if (this.cAutoClose)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Root registry path under the current user. The text-box values, the mapping values,
        /// StandardsBody and the InputFolder, PhotosFolder and ConfigPath subkeys all sit below it.
        /// </summary>
        protected virtual string cRegBase
        {
            get
            {
                throw new Exception("Do not call base cRegBase");
            }
        }

        /// <summary>
        /// Uses the control's Name as the registry value name, for example "configPath" under
        /// cRegBase. A missing key or value leaves the text as it is, and errors are swallowed.
        /// </summary>
        private void RegistryGet(TextBox pTextBox)
        {
            try
            {
                string tName = pTextBox.Name;
                PPLMain.PPLRegistry.RegistryKey tRegKey =
                    PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(this.cRegBase);
                if (tRegKey != null)
                {
                    object tValue = tRegKey.GetValue(tName);
                    if (tValue != null)
                    {
                        pTextBox.Text = tValue.ToString();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// CreateSubKey opens the key or creates it, so this works the first time too. The text is
        /// stored under the control's Name, and errors are swallowed.
        /// </summary>
        private void RegistrySet(TextBox pTextBox)
        {
            try
            {
                string tName = pTextBox.Name;
                PPLMain.PPLRegistry.RegistryKey tRegKey =
                    PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(this.cRegBase);
                if (tRegKey != null)
                {
                    tRegKey.SetValue(tName, pTextBox.Text);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The item text is the value name under cRegBase\Mapping. SubItems includes the item
        /// itself at index 0, so a Count below 2 means the second column does not exist yet.
        /// </summary>
        private void RegistryGet(ListViewItem pItem)
        {
            try
            {
                string tName = pItem.Text;
                PPLMain.PPLRegistry.RegistryKey tRegKey =
                    PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(this.cRegBase + @"\Mapping");
                if (tRegKey != null)
                {
                    object tValue = tRegKey.GetValue(tName);
                    if (tValue != null)
                    {
                        if (pItem.SubItems.Count < 2)
                        {
                            pItem.SubItems.Add(tValue.ToString());
                        }
                        else
                        {
                            pItem.SubItems[1].Text = tValue.ToString().Trim();
                        }
                    }
                }
            }
            catch
            {
            }

            // Even when the read fails, the item ends up with a second column, which shows
            // "<unset>" if nothing was stored.
            if (pItem.SubItems.Count < 2)
            {
                pItem.SubItems.Add("<unset>");
            }
        }

        /// <summary>
        /// Stores column 1 under the item text in cRegBase\Mapping. An item without a second column
        /// makes the index throw, and the empty catch absorbs that.
        /// </summary>
        private void RegistrySet(ListViewItem pItem)
        {
            try
            {
                string tName = pItem.Text;
                PPLMain.PPLRegistry.RegistryKey tRegKey =
                    PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(this.cRegBase + @"\Mapping");
                if (tRegKey != null)
                {
                    tRegKey.SetValue(tName, pItem.SubItems[1].Text);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// InputFolder\Last stores the full file path. The starting folder is its directory, or the
        /// temp path when nothing is stored; there GetDirectoryName only drops the trailing
        /// separator, so the temp folder itself opens.
        /// </summary>
        private void browseInput_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog tOpenFile = new OpenFileDialog())
            {
                tOpenFile.Filter = this.cOfdFilter;
                tOpenFile.Title = this.cOfdTitle;
                // With CheckFileExists off, the dialog accepts a file name that does not exist
                // yet.
                tOpenFile.CheckFileExists = false;
                tOpenFile.CheckPathExists = true;

                string tSubKey = this.cRegBase + @"\InputFolder";
                string tKey = "Last";
                PPLMain.PPLRegistry.RegistryKey tRegKey =
                    PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(tSubKey);
                if (tRegKey == null)
                {
                    tRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(tSubKey);
                }

                string tDir = Path.GetTempPath();
                try
                {
                    tOpenFile.InitialDirectory = Path.GetDirectoryName(tRegKey.GetValue(tKey, tDir).ToString());
                }
                catch
                {
                }

                if (tOpenFile.ShowDialog() == DialogResult.OK)
                {
                    // The chosen path is saved twice: under InputFolder\Last for the next dialog,
                    // and under the inputPath value name, which RegistryGet(TextBox) reads.
                    tRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(tSubKey);
                    tRegKey.SetValue(tKey, tOpenFile.FileName);
                    this.inputPath.Text = tOpenFile.FileName;
                    this.RegistrySet(this.inputPath);
                }
            }
        }

        /// <summary>
        /// Works like browseInput_Click but stores a folder rather than a file. The dialog
        /// description comes from label5, so "Photo Location:" becomes "Select Photo Location", and
        /// a relabel through PhotoLabel carries over.
        /// </summary>
        private void browsePhotos_Click(object sender, EventArgs e)
        {
            using (PPLFolderSelectDialog fbdPhotos = new PPLFolderSelectDialog())
            {
                string tSubKey = this.cRegBase + @"\PhotosFolder";
                string tKey = "Last";
                PPLMain.PPLRegistry.RegistryKey tRegKey =
                    PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(tSubKey);
                if (tRegKey == null)
                {
                    tRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(tSubKey);
                }

                // When no Last value exists, the dialog keeps its own SelectedPath as the default.
                fbdPhotos.SelectedPath = tRegKey.GetValue(tKey, fbdPhotos.SelectedPath).ToString();

                fbdPhotos.Description = "Select " + this.label5.Text.Replace(":", "");
                if (fbdPhotos.ShowDialog() == DialogResult.OK)
                {
                    tRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(tSubKey);
                    if (tRegKey != null)
                    {
                        tRegKey.SetValue(tKey, fbdPhotos.SelectedPath);
                    }

                    this.photoPath.Text = fbdPhotos.SelectedPath;
                    this.RegistrySet(this.photoPath);
                }
            }
        }

        /// <summary>
        /// Update repaints the label at once, so messages show during long synchronous work on the
        /// UI thread, such as ProcessPole.
        /// </summary>
        public string Status
        {
            set
            {
                this.status.Text = value;
                this.status.Update();
            }
        }

        /// <summary>
        /// Reads the ModelBuilder ClearDescription flag once, the first time cPPLMain is available,
        /// and then returns the cached value (false by default).
        /// </summary>
        private bool ClearDescription
        {
            get
            {
                if (this.m_ReadReg && (this.cPPLMain != null))
                {
                    this.m_ReadReg = false;
                    this.m_Clear = this.cPPLMain.GetRegistryValueBool("ModelBuilder", "ClearDescription", false);
                }

                return this.m_Clear;
            }
        }

        /// <summary>
        /// Looks up pKey in cCurrentFramingMapping. An "&lt;unset&gt;" entry, an invalid GUID or
        /// any error returns null, and a mapped key returns a fresh copy of its element. An unknown
        /// key is added as unset to every framing, and the user may map it at once; that mapping is
        /// returned, and otherwise null.
        /// </summary>
        public PPLElement GetElement(string pKey)
        {
            // Every lookup pays for a full garbage collection and a wait for pending finalizers.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            foreach (MappingSet.Mapping.ObjMap tObjMap in this.cMappingSet.cCurrentFramingMapping.cObjectMap)
            {
                if (tObjMap.cMobileKey == pKey)
                {
                    try
                    {
                        string tKey = tObjMap.cOcalcKey;
                        if (tKey == "<unset>")
                        {
                            return null;
                        }

                        // Constructing a Guid only checks the stored text; a null or malformed
                        // value throws, and the catch below turns that into null.
                        tKey = tObjMap.cOcalcGuid;
                        new Guid(tKey);
                        // The template stays untouched because the caller gets a copy; a null copy
                        // is returned as it is.
                        PPLElement tElement = tObjMap.cElement.CopyElement();
                        if (tElement == null)
                        {
                            return tElement;
                        }

                        // Children are removed from every element type except span bundles, so
                        // only a span bundle arrives with its children.
                        if (!(tElement is PPLSpanBundle))
                        {
                            tElement.Children.Clear();
                        }

                        // When the registry flag is set, insulators are labelled with their
                        // displayed name plus the key, for example "<name> (PrimaryInsulator)",
                        // and the override is blanked for every other element.
                        if (this.ClearDescription)
                        {
                            if (tElement is PPLInsulator)
                            {
                                tElement.cDescriptionOverride = tElement.DisplayedName() + " (" + pKey + ")";
                            }
                            else
                            {
                                tElement.cDescriptionOverride = string.Empty;
                            }
                        }

                        return tElement;
                    }
                    catch
                    {
                        return null;
                    }
                }
            }

            // The new key goes into the visible list and, as an unset entry, into the current
            // framing and then into every other framing, so all framings keep the same set of
            // keys. These entries stay unset if the user declines or cancels.
            ListViewItem tNewItem = this.mappingCurr.Items.Add(pKey);
            tNewItem.SubItems.Add("<unset>");
            tNewItem.SubItems.Add("");
            MappingSet.Mapping.ObjMap tNewObjMap = new MappingSet.Mapping.ObjMap();
            tNewObjMap.cMobileKey = pKey;
            tNewObjMap.cOcalcKey = "<unset>";
            // Collects the new entry of every framing, so that a mapping chosen below can be
            // applied to all of them in one pass.
            List<MappingSet.Mapping.ObjMap> tAllFramingObjMaps = new List<MappingSet.Mapping.ObjMap>();
            this.cMappingSet.cCurrentFramingMapping.cObjectMap.Add(tNewObjMap);
            tAllFramingObjMaps.Add(tNewObjMap);
            foreach (MappingSet.Mapping tMapping in this.cMappingSet.cMappings)
            {
                if (tMapping != this.cMappingSet.cCurrentFramingMapping)
                {
                    MappingSet.Mapping.ObjMap tNewObjMapOther = new MappingSet.Mapping.ObjMap();
                    tNewObjMapOther.cMobileKey = pKey;
                    tNewObjMapOther.cOcalcKey = "<unset>";
                    tMapping.cObjectMap.Add(tNewObjMapOther);
                    tAllFramingObjMaps.Add(tNewObjMapOther);
                }
            }

            if (MessageBox.Show(
                                "There is no mapping for \"" + pKey + "\".  Would you like to set it now?",
                                "Set Mapping",
                                MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                using (MappingForm tMapper = new MappingForm())
                {
                    tMapper.Text = "Mapping for:" + pKey;
                    tMapper.cPPLMain = this.cPPLMain;
                    if (tMapper.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            this.cConfigHasChanged = true;

                            // cResult is split on the backquote, and parts 0 and 1 fill the name
                            // and GUID columns. A result with no backquote makes index 1 throw,
                            // and the catch returns null.
                            string[] tStuff = tMapper.cResult.Split('`');
                            tNewItem.SubItems[1].Text = tStuff[0];
                            tNewItem.SubItems[2].Text = tStuff[1].Trim();
                            PPLElement tElement = (PPLElement)tMapper.cResultElement.CopyElement();
                            tNewItem.Tag = tElement;
                            // Each framing receives its own copy of the element. Its stored name
                            // and GUID come from that copy rather than from cResult.
                            foreach (MappingSet.Mapping.ObjMap tFramingObjMap in
                                tAllFramingObjMaps)
                            {
                                tFramingObjMap.cElement = tElement.CopyElement();
                                tFramingObjMap.cMobileKey = pKey;
                                tFramingObjMap.cOcalcKey = tElement.DisplayedName();
                                tFramingObjMap.cOcalcGuid = tFramingObjMap.cElement.Guid.ToString();
                            }

                            return tElement;
                        }
                        catch
                        {
                            return null;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Needs at least one loaded catalog and exactly one selected row. Unlike GetElement, only
        /// the displayed framing changes, at the row's index in cObjectMap. The stored GUID is the
        /// trimmed second part of cResult.
        /// </summary>
        private void setMapping_Click(object sender, EventArgs e)
        {
            if ((this.cPPLMain.cCatalogManager != null) && (this.cPPLMain.cCatalogManager.cCatalogs.Count > 0))
            {
                if (this.mappingCurr.SelectedIndices.Count == 1)
                {
                    using (MappingForm tMapper = new MappingForm())
                    {
                        tMapper.Text = "Mapping for:" + this.mappingCurr.SelectedItems[0].Text;
                        tMapper.cPPLMain = this.cPPLMain;
                        if (tMapper.ShowDialog() == DialogResult.OK)
                        {
                            this.cConfigHasChanged = true;
                            int tIndex = this.mappingCurr.SelectedIndices[0];
                            string[] tStuff = tMapper.cResult.Split('`');
                            this.mappingCurr.Items[tIndex].SubItems[1].Text = tStuff[0];
                            this.mappingCurr.Items[tIndex].SubItems[2].Text = tStuff[1].Trim();
                            PPLElement tElement = (PPLElement)tMapper.cResultElement.CopyElement();
                            this.mappingCurr.Items[tIndex].Tag = tElement;
                            MappingSet.Mapping.ObjMap tObjMap = this.cMappingSet.cCurrentlyDisplayedMapping.cObjectMap[tIndex];
                            tObjMap.cOcalcKey = tStuff[0];
                            tObjMap.cOcalcGuid = tStuff[1].Trim();
                            tObjMap.cElement = tElement;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// File filter for the input-file dialog; a derived form must supply it, since the base
        /// throws.
        /// </summary>
        protected virtual string cOfdFilter
        {
            get
            {
                throw new Exception("Do not call base cOfdFilter");
            }
        }

        /// <summary>
        /// Title for the input-file dialog; a derived form must supply it as well.
        /// </summary>
        protected virtual string cOfdTitle
        {
            get
            {
                throw new Exception("Do not call base cOfdTitle");
            }
        }

        /// <summary>
        /// Picks the mapping config file. The ConfigPath subkey stores the file's folder, not the
        /// file, and the path itself is also saved under the configPath value name.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog tOpenFile = new OpenFileDialog())
            {
                tOpenFile.Filter = "Pole Screening Config File|*.cpsxml";
                tOpenFile.Title = "Pole Screening Config File";
                tOpenFile.CheckFileExists = false;
                tOpenFile.CheckPathExists = true;

                string tSubKey = this.cRegBase + @"\ConfigPath";
                string tKey = "Last";
                PPLMain.PPLRegistry.RegistryKey tRegKey =
                    PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(tSubKey);
                if (tRegKey == null)
                {
                    tRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(tSubKey);
                }

                string tDir = Path.GetTempPath();
                tOpenFile.InitialDirectory = tRegKey.GetValue(tKey, tDir).ToString();
                if (tOpenFile.ShowDialog() == DialogResult.OK)
                {
                    tRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(tSubKey);
                    tRegKey.SetValue(tKey, Path.GetDirectoryName(tOpenFile.FileName));
                    this.configPath.Text = tOpenFile.FileName;
                    this.RegistrySet(this.configPath);
                    // A file that does not exist ends the handler after the prompt whichever
                    // button is chosen, so only an existing file reaches LoadConfigXML.
                    if (!File.Exists(this.configPath.Text))
                    {
                        if (MessageBox.Show(
                                            "Create new config file : " + this.configPath.Text + " ?",
                                            "Create?",
                                            MessageBoxButtons.YesNo) != DialogResult.Yes)
                        {
                            return;
                        }

                        MessageBox.Show("Error creating new config : TBD");
                        return;
                    }

                    // Loading throws away the current MappingSet and clears the dirty flag; errors
                    // only show a message.
                    try
                    {
                        this.LoadConfigXML();
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the selected row's element. An unset row, or a missing catalog, leaves the
        /// previous clipboard as it was, and Paste is enabled whenever anything has been copied.
        /// </summary>
        private void buttonCopy_Click(object sender, EventArgs e)
        {
            if ((this.cPPLMain.cCatalogManager != null) && (this.cPPLMain.cCatalogManager.cCatalogs.Count > 0))
            {
                if (this.mappingCurr.SelectedIndices.Count == 1)
                {
                    int tIndex = this.mappingCurr.SelectedIndices[0];
                    MappingSet.Mapping.ObjMap tObjMap = this.cMappingSet.cCurrentlyDisplayedMapping.cObjectMap[tIndex];
                    PPLElement tElement = tObjMap.cElement;
                    if (tElement != null)
                    {
                        this.cCopyElement = tElement.CopyElement();
                    }
                }
            }

            this.buttonPaste.Enabled = this.cCopyElement != null;
        }

        /// <summary>
        /// Each paste takes a new copy with no parent. The name and GUID are read from that copy
        /// before it is stored in both the ObjMap and the list row.
        /// </summary>
        private void buttonPaste_Click(object sender, EventArgs e)
        {
            if ((this.cPPLMain.cCatalogManager != null) && (this.cPPLMain.cCatalogManager.cCatalogs.Count > 0))
            {
                if ((this.mappingCurr.SelectedIndices.Count == 1) && (this.cCopyElement != null))
                {
                    int tIndex = this.mappingCurr.SelectedIndices[0];
                    MappingSet.Mapping.ObjMap tObjMap = this.cMappingSet.cCurrentlyDisplayedMapping.cObjectMap[tIndex];
                    PPLElement tElement = this.cCopyElement.CopyElement();
                    string tElemName = tElement.DisplayedName();
                    string tElemGuid = tElement.Guid.ToString();
                    tElement.Parent = null;
                    tObjMap.cElement = tElement;
                    tObjMap.cOcalcGuid = tElemGuid.Trim();
                    tObjMap.cOcalcKey = tElemName;
                    this.mappingCurr.Items[tIndex].Tag = tElement;
                    this.mappingCurr.Items[tIndex].SubItems[1].Text = tElemName;
                    this.mappingCurr.Items[tIndex].SubItems[2].Text = tElemGuid.Trim();
                    this.cConfigHasChanged = true;
                }
            }
        }

        /// <summary>
        /// Opens the element editor in edit mode, where OK stores the changes in the mapping.
        /// </summary>
        private void editPPLElement_Click(object sender, EventArgs e)
        {
            this.EditShowPPLElement(true);
        }

        /// <summary>
        /// Opens the same dialog for viewing only, so nothing is written back.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.EditShowPPLElement(false);
        }

        /// <summary>
        /// The dialog works on a copy that has a temporary catalog-folder parent. Only OK in edit
        /// mode stores the copy, after its parent is set back to null, and updates the row. In view
        /// mode the dialog is changed so that it cannot return OK.
        /// </summary>
        private void EditShowPPLElement(bool pEdit)
        {
            if ((this.cPPLMain.cCatalogManager != null) && (this.cPPLMain.cCatalogManager.cCatalogs.Count > 0))
            {
                if (this.mappingCurr.SelectedIndices.Count == 1)
                {
                    int tIndex = this.mappingCurr.SelectedIndices[0];
                    MappingSet.Mapping.ObjMap tObjMap = this.cMappingSet.cCurrentlyDisplayedMapping.cObjectMap[tIndex];
                    PPLElement tElement = tObjMap.cElement;
                    if (tElement == null)
                    {
                        MessageBox.Show("Valid mapping is not currently set (unset or not in catalog).");
                        return;
                    }

                    PPLElement tCopyElement = tElement.CopyElement();
                    tCopyElement.Parent = new PPLCatalogFolder(this.cPPLMain.cSchema);
                    using (PPLEditElementDialog tEditDialog = new PPLEditElementDialog(tCopyElement, this.cPPLMain, false))
                    {
                        if (!pEdit)
                        {
                            // Only the dialog's direct child controls are searched, and buttons
                            // are matched by their text without regard to case.
                            foreach (Control tControl in tEditDialog.Controls)
                            {
                                if (tControl is Button)
                                {
                                    if (tControl.Text.ToUpper() == "OK")
                                    {
                                        tControl.Visible = false;
                                    }
                                    else if (tControl.Text.ToUpper() == "CANCEL")
                                    {
                                        tControl.Text = "Done";
                                    }
                                }
                            }

                            tEditDialog.Text = "Element Info";
                        }

                        tEditDialog.StartPosition = FormStartPosition.WindowsDefaultLocation;
                        if (tEditDialog.ShowDialog() == DialogResult.OK)
                        {
                            if (pEdit)
                            {
                                string tElemName = tCopyElement.DisplayedName();
                                string tElemGuid = tCopyElement.Guid.ToString();
                                tCopyElement.Parent = null;
                                tObjMap.cElement = tCopyElement;
                                tObjMap.cOcalcGuid = tElemGuid.Trim();
                                tObjMap.cOcalcKey = tElemName;
                                this.mappingCurr.Items[tIndex].Tag = tCopyElement;
                                this.mappingCurr.Items[tIndex].SubItems[1].Text = tElemName;
                                this.mappingCurr.Items[tIndex].SubItems[2].Text = tElemGuid.Trim();
                                this.cConfigHasChanged = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes all four spinner values into the displayed framing, not only the one that
        /// changed, and marks the config dirty.
        /// </summary>
        private void input_ValueChanged(object sender, EventArgs e)
        {
            if ((this.cMappingSet != null) && !this.showingConfig)
            {
                this.cMappingSet.cCurrentlyDisplayedMapping.cPowerSpacingIn = Convert.ToDouble(this.powerSpacingCurr.Value);
                this.cMappingSet.cCurrentlyDisplayedMapping.cCommsSpacingIn = Convert.ToDouble(this.commsSpacingCurr.Value);
                this.cMappingSet.cCurrentlyDisplayedMapping.cServiceSpacingIn = Convert.ToDouble(this.serviceSpacingCurr.Value);
                this.cMappingSet.cCurrentlyDisplayedMapping.cBottomCommHeightFt = Convert.ToDouble(this.bottomCommCurr.Value);
                this.cConfigHasChanged = true;
            }
        }

        /// <summary>
        /// Tab index equals mapping index, so the selected tab directly becomes the current mapping
        /// and is redrawn. Before a load completes, the event is ignored.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cConfigLoaded)
            {
                this.cMappingSet.SetCurrentMapping(this.tabControl1.SelectedIndex);
                this.ShowCurrConfig();
            }
        }

        /// <summary>
        /// Adds a framing, either copied from the displayed one or built from a fixed list of unset
        /// keys. The name is trimmed and must be non-blank and different, case-sensitively, from
        /// every existing framing name.
        /// </summary>
        private void NewPoleType(bool pCopy)
        {
            using (PoleType tPoleType = new PoleType())
            {
                if (tPoleType.ShowDialog() == DialogResult.OK)
                {
                    string tName = tPoleType.textBox1.Text.Trim();
                    if (tName == string.Empty)
                    {
                        MessageBox.Show("Blank framing type key not allowed");
                        return;
                    }

                    foreach (MappingSet.Mapping tNewMapping in this.cMappingSet.cMappings)
                    {
                        if (tName == tNewMapping.cName)
                        {
                            MessageBox.Show("Duplicate framing type key not allowed");
                            return;
                        }
                    }

                    MappingSet.Mapping tMapping = null;
                    if (pCopy)
                    {
                        tMapping = this.cMappingSet.cCurrentlyDisplayedMapping.Copy();
                    }
                    else
                    {
                        tMapping = new MappingSet.Mapping();
                        string[] tKeys =
                            { "LoadCaseC", "LoadCaseB", "PrimaryXS", "PrimaryS", "PrimaryM", "PrimaryL", "PrimaryXL", "SecondaryXS", "SecondaryS",
                              "SecondaryM", "SecondaryL", "SecondaryXL", "ServiceXS", "ServiceS", "ServiceM", "ServiceL", "ServiceXL", "Neutral", "CATV",
                              "CATV Drop", "TELCO", "TELCO Drop", "Fiber", "Fiber Drop", "Messenger", "Municipal", "Other", "PoleTopInsulator",
                              "CrossarmInsulator", "PrimaryInsulator", "SecSrvcInsulator", "CommInsulator", "Crossarm", "TransformerXS", "TransformerS",
                              "TransformerM", "TransformerL", "TransformerXL", "Streetlight", "PrimaryGuy", "FiberGuy", "TELCOGuy", "CATVGuy", "Span Guy", "Anchor" };
                        foreach (string tKey in tKeys)
                        {
                            MappingSet.Mapping.ObjMap tNewObjMap = new MappingSet.Mapping.ObjMap();
                            tNewObjMap.cMobileKey = tKey;
                            tNewObjMap.cOcalcKey = "<unset>";
                            tMapping.cObjectMap.Add(tNewObjMap);
                        }
                    }

                    // The mapping and its tab are both added at the end, which keeps the indexes
                    // aligned. Selecting the new tab raises the tab-change handler, which displays
                    // the framing.
                    tMapping.cName = tName;
                    this.cMappingSet.cMappings.Add(tMapping);
                    this.tabControl1.TabPages.Add(tName);
                    this.cMappingSet.SetCurrentMapping(this.cMappingSet.cMappings.Count - 1);
                    this.tabControl1.SelectedIndex = this.cMappingSet.cMappings.Count - 1;
                    this.cConfigHasChanged = true;
                }
            }
        }

        private void copyCurrentFramingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.NewPoleType(true);
        }

        private void newBlankFramingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.NewPoleType(false);
        }

        /// <summary>
        /// The selected tab and the mapping at the same index are removed together, and the first
        /// framing is shown. If only one tab is left, deletion is refused.
        /// </summary>
        private void deleteCurrentFramingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int tIndex = this.tabControl1.SelectedIndex;
            if ((tIndex >= 0) && (this.tabControl1.TabCount > 1))
            {
                if (MessageBox.Show(
                                    "Do you really want to delete Framing \"" + this.tabControl1.TabPages[tIndex].Text + "\"?",
                                    "Delete?",
                                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.tabControl1.TabPages.RemoveAt(tIndex);
                    this.cMappingSet.cMappings.RemoveAt(tIndex);
                    this.cMappingSet.SetCurrentMapping(0);
                    this.tabControl1.SelectedIndex = 0;
                    this.ShowCurrConfig();
                    this.cConfigHasChanged = true;
                }
            }
            else
            {
                MessageBox.Show("You can not delete all Framings");
            }
        }

        /// <summary>
        /// The flag is set first because SaveConfigXML writes nothing when the config is clean.
        /// </summary>
        private void saveMappingConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.cConfigHasChanged = true;
                this.SaveConfigXML();
                this.cConfigHasChanged = false;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Uses the same name checks as NewPoleType, so entering the current framing's own name is
        /// rejected as a duplicate. The tab at the selected index and the mapping at that index are
        /// renamed together.
        /// </summary>
        private void renameCurrentFramingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (PoleType tPoleType = new PoleType())
            {
                if (tPoleType.ShowDialog() == DialogResult.OK)
                {
                    string tName = tPoleType.textBox1.Text.Trim();
                    if (tName == string.Empty)
                    {
                        MessageBox.Show("Blank framing type key not allowed");
                        return;
                    }

                    foreach (MappingSet.Mapping tNewMapping in this.cMappingSet.cMappings)
                    {
                        if (tName == tNewMapping.cName)
                        {
                            MessageBox.Show("Duplicate framing type key not allowed");
                            return;
                        }
                    }

                    int tCurr = this.tabControl1.SelectedIndex;
                    if (tCurr >= 0)
                    {
                        this.cMappingSet.cMappings[tCurr].cName = tName;
                        this.tabControl1.TabPages[tCurr].Text = this.cMappingSet.cMappings[tCurr].cName;
                        this.cConfigHasChanged = true;
                    }
                }
            }
        }

        private void currentFramingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.PrintReport(false);
        }

        private void allFramingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.PrintReport(true);
        }

        /// <summary>
        /// CSV quoting: the text is wrapped in double quotes and inner quotes are doubled, so He
        /// said "hi" becomes "He said ""hi""".
        /// </summary>
        private string EscapeChars(string pString)
        {
            return '"' + pString.Replace(Convert.ToString('"'), "\"\"") + '"';
        }

        /// <summary>
        /// Writes one line in the form "label":,value. Only the label is quoted; the value is
        /// written as it is.
        /// </summary>
        private void ReportWrite(StreamWriter pSw, string pLabel, string pValue)
        {
            pSw.Write(this.EscapeChars(pLabel));
            pSw.Write(":,");
            pSw.WriteLine(pValue);
        }

        /// <summary>
        /// Writes the general settings and then each chosen framing's DumpReport to
        /// FramingReport.csv in the temp folder. It then opens the file with the shell's default
        /// handler for .csv. Any error is shown as a message.
        /// </summary>
        private void PrintReport(bool pAllFramings)
        {
            try
            {
                string tFileName = Path.GetTempPath() + "FramingReport.csv";
                try
                {
                    // A failed delete, for example because the file is still open elsewhere, is
                    // ignored; the StreamWriter then overwrites the file or throws into the outer
                    // catch.
                    File.Delete(tFileName);
                }
                catch
                {
                }

                using (StreamWriter tSw = new StreamWriter(tFileName))
                {
                    this.ReportWrite(tSw, "Configuration", this.configPath.Text);
                    this.ReportWrite(tSw, "Input Path", this.inputPath.Text);
                    this.ReportWrite(tSw, "Photo Path", this.photoPath.Text);
                    this.ReportWrite(tSw, "Embed Images", this.embedImages.Checked.ToString());
                    foreach (MappingSet.Mapping tMapping in this.cMappingSet.cMappings)
                    {
                        // The current framing is matched by name, which works because adding and
                        // renaming keep framing names unique.
                        if (pAllFramings || (tMapping.cName == this.cMappingSet.cCurrentlyDisplayedMapping.cName))
                        {
                            tMapping.DumpReport(tSw);
                        }
                    }

                    tSw.Close();
                }

                System.Diagnostics.Process.Start(tFileName);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Makes the displayed framing current, so that GetElement adds the new key there and to
        /// every other framing. Duplicates are checked only against the displayed framing. The
        /// config is marked dirty even if the user declines the mapping, because the unset key has
        /// already been added.
        /// </summary>
        private void buttonAddKey_Click(object sender, EventArgs e)
        {
            this.cMappingSet.cCurrentFramingMapping = this.cMappingSet.cCurrentlyDisplayedMapping;

            using (EnterKey tKey = new EnterKey())
            {
                if (tKey.ShowDialog() == DialogResult.OK)
                {
                    if (tKey.key.Trim() == string.Empty)
                    {
                        MessageBox.Show("Blank key not allowed");
                        return;
                    }

                    foreach (MappingSet.Mapping.ObjMap tObjMap in this.cMappingSet.cCurrentlyDisplayedMapping.cObjectMap)
                    {
                        if (tObjMap.cMobileKey == tKey.key.Trim())
                        {
                            MessageBox.Show("Duplicate key not allowed");
                            return;
                        }
                    }

                    this.GetElement(tKey.key.Trim());
                    this.cConfigHasChanged = true;
                }
            }
        }

        /// <summary>
        /// The key comes from the selected row of the displayed framing and is removed from every
        /// framing. The list is redrawn even when nothing was deleted.
        /// </summary>
        private void buttonDelKey_Click(object sender, EventArgs e)
        {
            if (this.mappingCurr.SelectedIndices.Count == 1)
            {
                int tIndex = this.mappingCurr.SelectedIndices[0];
                if (MessageBox.Show(
                                    "Really delete selected key?",
                                    "Delete?",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Warning,
                                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    this.cConfigHasChanged = true;
                    string tDelKey = this.cMappingSet.cCurrentlyDisplayedMapping.cObjectMap[tIndex].cMobileKey;
                    foreach (MappingSet.Mapping tMapping in this.cMappingSet.cMappings)
                    {
                        // Removal is by key, since framings may list their keys in different
                        // orders.
                        tMapping.cObjectMap.RemoveAll(o => o.cMobileKey == tDelKey);
                    }
                }
            }

            this.ShowCurrConfig();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Sorts every framing's key list with List.Sort, which is not stable. Mapped entries come
        /// before unmapped ones. Two mapped entries with the same schema key compare as equal, and
        /// every other pair is ordered by cMobileKey.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            foreach (MappingSet.Mapping tFramingMapping in this.cMappingSet.cMappings)
            {
                tFramingMapping.cObjectMap.Sort
                    ((MappingSet.Mapping.ObjMap o1, MappingSet.Mapping.ObjMap o2) =>
                                                               {
                                                                   if ((o1.cElement != null) && (o2.cElement != null))
                                                                   {
                                                                       if (o1.cElement.GetSchemaKey() == o2.cElement.GetSchemaKey())
                                                                       {
                                                                           return o1.cElement.GetSchemaKey().CompareTo(o2.cElement.GetSchemaKey());
                                                                       }
                                                                   }
                                                                   else if ((o1.cElement != null) && (o2.cElement == null))
                                                                   {
                                                                       return -1;
                                                                   }
                                                                   else if ((o2.cElement != null) && (o1.cElement == null))
                                                                   {
                                                                       return 1;
                                                                   }

                                                                   return o1.cMobileKey.CompareTo(o2.cMobileKey);
                                                               });
            }

            this.cConfigHasChanged = true;
            this.ShowCurrConfig();
        }

        /// <summary>
        /// Turns the combo index into a code. Index 0 ("ANY") and index 1 both give NESC, 2 gives
        /// GO95, 3 CSA and 4 AS7000, and any other index, such as -1 when nothing is selected,
        /// falls back to NESC.
        /// </summary>
        protected PPLforPortal.PoleModelBuilder.PoleDefinition.CODE PoleCode
        {
            get
            {
                switch (this.poleCode.SelectedIndex)
                {
                    case 0:
                    case 1:
                        return PPLforPortal.PoleModelBuilder.PoleDefinition.CODE.NESC;
                    case 2:
                        return PPLforPortal.PoleModelBuilder.PoleDefinition.CODE.GO95;
                    case 3:
                        return PPLforPortal.PoleModelBuilder.PoleDefinition.CODE.CSA;
                    case 4:
                        return PPLforPortal.PoleModelBuilder.PoleDefinition.CODE.AS7000;
                    default:
                        return PPLforPortal.PoleModelBuilder.PoleDefinition.CODE.NESC;
                }
            }
        }

        /// <summary>
        /// The setter shows or hides the combo as asked, but it hides the label in either case.
        /// </summary>
        public bool PoleCodeVisible
        {
            get
            {
                return this.poleCode.Visible;
            }

            set
            {
                this.poleCode.Visible = value;
                this.poleCodeLabel.Visible = false;
            }
        }

        /// <summary>
        /// Saves the index under StandardsBody each time it changes, including the change the
        /// constructor makes. Registry errors are ignored.
        /// </summary>
        private void poleCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string tKeyPole = "StandardsBody";
                PPLMain.PPLRegistry.RegistryKey tRegKey =
                    PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(this.cRegBase);
                if (tRegKey != null)
                {
                    tRegKey.SetValue(tKeyPole, this.poleCode.SelectedIndex);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gives outside code the photo label, path box and browse button, so they can be
        /// relabelled or hidden; browsePhotos_Click builds its dialog description from this label's
        /// text.
        /// </summary>
        public Label PhotoLabel
        {
            get { return this.label5; }
        }

        public TextBox PhotoPath
        {
            get { return this.photoPath; }
        }

        public Button PhotoBrowseButton
        {
            get { return this.browsePhotos; }
        }

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on an explicit dispose, then lets
            // the base Form clean up its controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///   Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PoleScreeningForm));
            this.label1 = new Label();
            this.inputPath = new TextBox();
            this.browseInput = new Button();
            this.buttonCreatePoles = new Button();
            this.label4 = new Label();
            this.mappingCurr = new ListView();
            this.setMapping = new Button();
            this.browsePhotos = new Button();
            this.photoPath = new TextBox();
            this.label5 = new Label();
            this.button1 = new Button();
            this.configPath = new TextBox();
            this.label6 = new Label();
            this.label8 = new Label();
            this.button2 = new Button();
            this.label10 = new Label();
            this.powerSpacingCurr = new NumericUpDown();
            this.label11 = new Label();
            this.label12 = new Label();
            this.commsSpacingCurr = new NumericUpDown();
            this.label13 = new Label();
            this.label14 = new Label();
            this.bottomCommCurr = new NumericUpDown();
            this.label15 = new Label();
            this.label16 = new Label();
            this.serviceSpacingCurr = new NumericUpDown();
            this.label17 = new Label();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.label18 = new Label();
            this.toolStrip1 = new ToolStrip();
            this.toolStripDropDownButton1 = new ToolStripDropDownButton();
            this.copyCurrentFramingToolStripMenuItem = new ToolStripMenuItem();
            this.newBlankFramingToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripSeparator();
            this.renameCurrentFramingToolStripMenuItem = new ToolStripMenuItem();
            this.deleteCurrentFramingToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.saveMappingConfigToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripSeparator();
            this.printRepToolStripMenuItem = new ToolStripMenuItem();
            this.currentFramingToolStripMenuItem = new ToolStripMenuItem();
            this.allFramingsToolStripMenuItem = new ToolStripMenuItem();
            this.editPPLElement = new Button();
            this.embedImages = new CheckBox();
            this.buttonCopy = new Button();
            this.buttonPaste = new Button();
            this.label19 = new Label();
            this.label22 = new Label();
            this.buttonAddKey = new Button();
            this.buttonDelKey = new Button();
            this.buttonCancel = new Button();
            this.status = new Label();
            this.buttonSort = new Button();
            this.poleCodeLabel = new Label();
            this.poleCode = new ComboBox();
            ((ISupportInitialize)(this.powerSpacingCurr)).BeginInit();
            ((ISupportInitialize)(this.commsSpacingCurr)).BeginInit();
            ((ISupportInitialize)(this.bottomCommCurr)).BeginInit();
            ((ISupportInitialize)(this.serviceSpacingCurr)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(61, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Input file:";
            // 
            // inputPath
            // 
            this.inputPath.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                                                       | AnchorStyles.Right))));
            this.inputPath.Location = new System.Drawing.Point(119, 53);
            this.inputPath.Name = "inputPath";
            this.inputPath.Size = new System.Drawing.Size(591, 20);
            this.inputPath.TabIndex = 1;
            // 
            // browseInput
            // 
            this.browseInput.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.browseInput.Location = new System.Drawing.Point(716, 53);
            this.browseInput.Name = "browseInput";
            this.browseInput.Size = new System.Drawing.Size(32, 20);
            this.browseInput.TabIndex = 2;
            this.browseInput.Text = "···";
            this.browseInput.UseVisualStyleBackColor = true;
            this.browseInput.Click += new EventHandler(this.browseInput_Click);
            // 
            // buttonCreatePoles
            // 
            this.buttonCreatePoles.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCreatePoles.Location = new System.Drawing.Point(528, 606);
            this.buttonCreatePoles.Name = "buttonCreatePoles";
            this.buttonCreatePoles.Size = new System.Drawing.Size(146, 28);
            this.buttonCreatePoles.TabIndex = 6;
            this.buttonCreatePoles.Text = "Build Pole";
            this.buttonCreatePoles.UseVisualStyleBackColor = true;
            this.buttonCreatePoles.Click += new EventHandler(this.buttonCreatePoles_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 152);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Element Mapping:";
            // 
            // mappingCurr
            // 
            this.mappingCurr.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom)
                                                      | AnchorStyles.Left)
                                       | AnchorStyles.Right);
            this.mappingCurr.FullRowSelect = true;
            this.mappingCurr.GridLines = true;
            this.mappingCurr.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.mappingCurr.LabelEdit = true;
            this.mappingCurr.Location = new System.Drawing.Point(119, 147);
            this.mappingCurr.MultiSelect = false;
            this.mappingCurr.Name = "mappingCurr";
            this.mappingCurr.Size = new System.Drawing.Size(629, 371);
            this.mappingCurr.TabIndex = 10;
            this.mappingCurr.UseCompatibleStateImageBehavior = false;
            this.mappingCurr.View = View.Details;
            // 
            // setMapping
            // 
            this.setMapping.Location = new System.Drawing.Point(51, 176);
            this.setMapping.Name = "setMapping";
            this.setMapping.Size = new System.Drawing.Size(60, 46);
            this.setMapping.TabIndex = 11;
            this.setMapping.Text = "Set";
            this.setMapping.UseVisualStyleBackColor = true;
            this.setMapping.Click += new EventHandler(this.setMapping_Click);
            // 
            // browsePhotos
            // 
            this.browsePhotos.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.browsePhotos.Location = new System.Drawing.Point(716, 77);
            this.browsePhotos.Name = "browsePhotos";
            this.browsePhotos.Size = new System.Drawing.Size(32, 20);
            this.browsePhotos.TabIndex = 14;
            this.browsePhotos.Text = "···";
            this.browsePhotos.UseVisualStyleBackColor = true;
            this.browsePhotos.Click += new EventHandler(this.browsePhotos_Click);
            // 
            // photoPath
            // 
            this.photoPath.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                                                      | AnchorStyles.Right))));
            this.photoPath.Location = new System.Drawing.Point(119, 77);
            this.photoPath.Name = "photoPath";
            this.photoPath.Size = new System.Drawing.Size(591, 20);
            this.photoPath.TabIndex = 13;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(30, 79);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Photo Location:";
            // 
            // button1
            // 
            this.button1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(716, 29);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(32, 20);
            this.button1.TabIndex = 18;
            this.button1.Text = "···";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // configPath
            // 
            this.configPath.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                                                       | AnchorStyles.Right))));
            this.configPath.Location = new System.Drawing.Point(119, 29);
            this.configPath.Name = "configPath";
            this.configPath.Size = new System.Drawing.Size(591, 20);
            this.configPath.TabIndex = 17;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(27, 33);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(84, 13);
            this.label6.TabIndex = 16;
            this.label6.Text = "Mapping Config:";
            // 
            // label8
            // 
            this.label8.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(40, 581);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "Status:";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(51, 323);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(60, 23);
            this.button2.TabIndex = 26;
            this.button2.Text = "Info";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // label10
            // 
            this.label10.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(189, 526);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(82, 13);
            this.label10.TabIndex = 27;
            this.label10.Text = "Power Spacing:";
            // 
            // powerSpacingCurr
            // 
            this.powerSpacingCurr.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.powerSpacingCurr.Location = new System.Drawing.Point(277, 524);
            this.powerSpacingCurr.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            this.powerSpacingCurr.Minimum = new decimal(new int[] { 8, 0, 0, 0 });
            this.powerSpacingCurr.Name = "powerSpacingCurr";
            this.powerSpacingCurr.Size = new System.Drawing.Size(67, 20);
            this.powerSpacingCurr.TabIndex = 28;
            this.powerSpacingCurr.Value = new decimal(new int[] { 12, 0, 0, 0 });
            // 
            // label11
            // 
            this.label11.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(350, 526);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(38, 13);
            this.label11.TabIndex = 29;
            this.label11.Text = "inches";
            // 
            // label12
            // 
            this.label12.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(350, 551);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(38, 13);
            this.label12.TabIndex = 32;
            this.label12.Text = "inches";
            // 
            // commsSpacingCurr
            // 
            this.commsSpacingCurr.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.commsSpacingCurr.Location = new System.Drawing.Point(277, 549);
            this.commsSpacingCurr.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            this.commsSpacingCurr.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
            this.commsSpacingCurr.Name = "commsSpacingCurr";
            this.commsSpacingCurr.Size = new System.Drawing.Size(67, 20);
            this.commsSpacingCurr.TabIndex = 31;
            this.commsSpacingCurr.Value = new decimal(new int[] { 7, 0, 0, 0 });
            // 
            // label13
            // 
            this.label13.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(184, 551);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(86, 13);
            this.label13.TabIndex = 30;
            this.label13.Text = "Comms Spacing:";
            // 
            // label14
            // 
            this.label14.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(604, 551);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(25, 13);
            this.label14.TabIndex = 35;
            this.label14.Text = "feet";
            // 
            // bottomCommCurr
            // 
            this.bottomCommCurr.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.bottomCommCurr.Location = new System.Drawing.Point(529, 549);
            this.bottomCommCurr.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.bottomCommCurr.Minimum = new decimal(new int[] { 4, 0, 0, 0 });
            this.bottomCommCurr.Name = "bottomCommCurr";
            this.bottomCommCurr.Size = new System.Drawing.Size(67, 20);
            this.bottomCommCurr.TabIndex = 34;
            this.bottomCommCurr.Value = new decimal(new int[] { 18, 0, 0, 0 });
            // 
            // label15
            // 
            this.label15.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(414, 551);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(109, 13);
            this.label15.TabIndex = 33;
            this.label15.Text = "Bottom Comm Height:";
            // 
            // label16
            // 
            this.label16.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(604, 526);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(38, 13);
            this.label16.TabIndex = 38;
            this.label16.Text = "inches";
            // 
            // serviceSpacingCurr
            // 
            this.serviceSpacingCurr.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.serviceSpacingCurr.Location = new System.Drawing.Point(529, 524);
            this.serviceSpacingCurr.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            this.serviceSpacingCurr.Minimum = new decimal(new int[] { 8, 0, 0, 0 });
            this.serviceSpacingCurr.Name = "serviceSpacingCurr";
            this.serviceSpacingCurr.Size = new System.Drawing.Size(67, 20);
            this.serviceSpacingCurr.TabIndex = 37;
            this.serviceSpacingCurr.Value = new decimal(new int[] { 12, 0, 0, 0 });
            // 
            // label17
            // 
            this.label17.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(435, 526);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(88, 13);
            this.label17.TabIndex = 36;
            this.label17.Text = "Service Spacing:";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                                                        | AnchorStyles.Right))));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(119, 124);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(544, 23);
            this.tabControl1.TabIndex = 40;
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(536, 0);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(536, 0);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(37, 128);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(74, 13);
            this.label18.TabIndex = 42;
            this.label18.Text = "Framing Type:";
            // 
            // toolStrip1
            // 
            this.toolStrip1.AllowMerge = false;
            this.toolStrip1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Dock = DockStyle.None;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripDropDownButton1 });
            this.toolStrip1.Location = new System.Drawing.Point(666, 121);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(78, 25);
            this.toolStrip1.TabIndex = 44;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.copyCurrentFramingToolStripMenuItem,
                this.newBlankFramingToolStripMenuItem,
                this.toolStripMenuItem2,
                this.renameCurrentFramingToolStripMenuItem,
                this.deleteCurrentFramingToolStripMenuItem,
                this.toolStripMenuItem1,
                this.saveMappingConfigToolStripMenuItem,
                this.toolStripMenuItem3,
                this.printRepToolStripMenuItem
            });
            this.toolStripDropDownButton1.ImageTransparentColor =
                System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(40, 22);
            this.toolStripDropDownButton1.Text = "Edit";
            // 
            // copyCurrentFramingToolStripMenuItem
            // 
            this.copyCurrentFramingToolStripMenuItem.Name =
                "copyCurrentFramingToolStripMenuItem";
            this.copyCurrentFramingToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.copyCurrentFramingToolStripMenuItem.Text = "Copy Current Framing";
            this.copyCurrentFramingToolStripMenuItem.Click +=
                new EventHandler(this.copyCurrentFramingToolStripMenuItem_Click);
            // 
            // newBlankFramingToolStripMenuItem
            // 
            this.newBlankFramingToolStripMenuItem.Name = "newBlankFramingToolStripMenuItem";
            this.newBlankFramingToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.newBlankFramingToolStripMenuItem.Text = "New Blank Framing";
            this.newBlankFramingToolStripMenuItem.Click +=
                new EventHandler(this.newBlankFramingToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(204, 6);
            // 
            // renameCurrentFramingToolStripMenuItem
            // 
            this.renameCurrentFramingToolStripMenuItem.Name =
                "renameCurrentFramingToolStripMenuItem";
            this.renameCurrentFramingToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.renameCurrentFramingToolStripMenuItem.Text =
                "Rename Current Framing";
            this.renameCurrentFramingToolStripMenuItem.Click +=
                new EventHandler(this.renameCurrentFramingToolStripMenuItem_Click);
            // 
            // deleteCurrentFramingToolStripMenuItem
            // 
            this.deleteCurrentFramingToolStripMenuItem.Name =
                "deleteCurrentFramingToolStripMenuItem";
            this.deleteCurrentFramingToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.deleteCurrentFramingToolStripMenuItem.Text =
                "Delete Current Framing";
            this.deleteCurrentFramingToolStripMenuItem.Click +=
                new EventHandler(this.deleteCurrentFramingToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(204, 6);
            // 
            // saveMappingConfigToolStripMenuItem
            // 
            this.saveMappingConfigToolStripMenuItem.Name =
                "saveMappingConfigToolStripMenuItem";
            this.saveMappingConfigToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.saveMappingConfigToolStripMenuItem.Text = "Save Mapping Config";
            this.saveMappingConfigToolStripMenuItem.Click +=
                new EventHandler(this.saveMappingConfigToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(204, 6);
            // 
            // printRepToolStripMenuItem
            // 
            this.printRepToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.currentFramingToolStripMenuItem,
                this.allFramingsToolStripMenuItem
            });
            this.printRepToolStripMenuItem.Name = "printRepToolStripMenuItem";
            this.printRepToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.printRepToolStripMenuItem.Text = "Mapping Config Report";
            // 
            // currentFramingToolStripMenuItem
            // 
            this.currentFramingToolStripMenuItem.Name = "currentFramingToolStripMenuItem";
            this.currentFramingToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.currentFramingToolStripMenuItem.Text = "Current Framing";
            this.currentFramingToolStripMenuItem.Click +=
                new EventHandler(this.currentFramingToolStripMenuItem_Click);
            // 
            // allFramingsToolStripMenuItem
            // 
            this.allFramingsToolStripMenuItem.Name = "allFramingsToolStripMenuItem";
            this.allFramingsToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.allFramingsToolStripMenuItem.Text = "All Framings";
            this.allFramingsToolStripMenuItem.Click +=
                new EventHandler(this.allFramingsToolStripMenuItem_Click);
            // 
            // editPPLElement
            // 
            this.editPPLElement.Location = new System.Drawing.Point(51, 352);
            this.editPPLElement.Name = "editPPLElement";
            this.editPPLElement.Size = new System.Drawing.Size(60, 23);
            this.editPPLElement.TabIndex = 45;
            this.editPPLElement.Text = "Edit";
            this.editPPLElement.UseVisualStyleBackColor = true;
            this.editPPLElement.Click += new EventHandler(this.editPPLElement_Click);
            // 
            // embedImages
            // 
            this.embedImages.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.embedImages.AutoSize = true;
            this.embedImages.Location = new System.Drawing.Point(426, 613);
            this.embedImages.Name = "embedImages";
            this.embedImages.Size = new System.Drawing.Size(96, 17);
            this.embedImages.TabIndex = 46;
            this.embedImages.Text = "Embed Images";
            this.embedImages.UseVisualStyleBackColor = true;
            // 
            // buttonCopy
            // 
            this.buttonCopy.Location = new System.Drawing.Point(51, 393);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(60, 23);
            this.buttonCopy.TabIndex = 47;
            this.buttonCopy.Text = "Copy";
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Click += new EventHandler(this.buttonCopy_Click);
            // 
            // buttonPaste
            // 
            this.buttonPaste.Enabled = false;
            this.buttonPaste.Location = new System.Drawing.Point(51, 422);
            this.buttonPaste.Name = "buttonPaste";
            this.buttonPaste.Size = new System.Drawing.Size(60, 23);
            this.buttonPaste.TabIndex = 48;
            this.buttonPaste.Text = "Paste";
            this.buttonPaste.UseVisualStyleBackColor = true;
            this.buttonPaste.Click += new EventHandler(this.buttonPaste_Click);
            // 
            // label19
            // 
            this.label19.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                                                     | AnchorStyles.Right))));
            this.label19.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label19.BorderStyle = BorderStyle.Fixed3D;
            this.label19.FlatStyle = FlatStyle.System;
            this.label19.Font =
                new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                                         ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), GraphicsUnit.Point,
                                         ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(3, 6);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(744, 18);
            this.label19.TabIndex = 50;
            this.label19.Text = "--- General Configuration ---";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label22
            // 
            this.label22.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left)
                                                     | AnchorStyles.Right))));
            this.label22.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label22.BorderStyle = BorderStyle.Fixed3D;
            this.label22.FlatStyle = FlatStyle.System;
            this.label22.Font =
                new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                                         ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), GraphicsUnit.Point,
                                         ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(3, 100);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(744, 18);
            this.label22.TabIndex = 56;
            this.label22.Text = "--- Framing Configuration(s) ---";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonAddKey
            // 
            this.buttonAddKey.Location = new System.Drawing.Point(51, 228);
            this.buttonAddKey.Name = "buttonAddKey";
            this.buttonAddKey.Size = new System.Drawing.Size(60, 23);
            this.buttonAddKey.TabIndex = 57;
            this.buttonAddKey.Text = "Add Key";
            this.buttonAddKey.UseVisualStyleBackColor = true;
            this.buttonAddKey.Click += new EventHandler(this.buttonAddKey_Click);
            // 
            // buttonDelKey
            // 
            this.buttonDelKey.Location = new System.Drawing.Point(51, 257);
            this.buttonDelKey.Name = "buttonDelKey";
            this.buttonDelKey.Size = new System.Drawing.Size(60, 23);
            this.buttonDelKey.TabIndex = 58;
            this.buttonDelKey.Text = "Del Key";
            this.buttonDelKey.UseVisualStyleBackColor = true;
            this.buttonDelKey.Click += new EventHandler(this.buttonDelKey_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(680, 606);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(68, 28);
            this.buttonCancel.TabIndex = 59;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // status
            // 
            this.status.Anchor = ((AnchorStyles)((((AnchorStyles.Bottom | AnchorStyles.Left)
                                                   | AnchorStyles.Right))));
            this.status.BorderStyle = BorderStyle.FixedSingle;
            this.status.Location = new System.Drawing.Point(89, 581);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(659, 18);
            this.status.TabIndex = 60;
            this.status.Text = "status";
            // 
            // buttonSort
            // 
            this.buttonSort.Location = new System.Drawing.Point(52, 286);
            this.buttonSort.Name = "buttonSort";
            this.buttonSort.Size = new System.Drawing.Size(60, 23);
            this.buttonSort.TabIndex = 61;
            this.buttonSort.Text = "Sort";
            this.buttonSort.UseVisualStyleBackColor = true;
            this.buttonSort.Click += new EventHandler(this.button3_Click);
            // 
            // poleCodeLabel
            // 
            this.poleCodeLabel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.poleCodeLabel.AutoSize = true;
            this.poleCodeLabel.Location = new System.Drawing.Point(12, 526);
            this.poleCodeLabel.Name = "poleCodeLabel";
            this.poleCodeLabel.Size = new System.Drawing.Size(55, 13);
            this.poleCodeLabel.TabIndex = 62;
            this.poleCodeLabel.Text = "PoleType:";
            // 
            // poleCode
            // 
            this.poleCode.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.poleCode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.poleCode.FormattingEnabled = true;
            this.poleCode.Items.AddRange(new object[]
            {
                "ANY",
                "NESC",
                "GO 95",
                "CSA",
                "AS/NZS 7000"
            });
            this.poleCode.Location = new System.Drawing.Point(74, 524);
            this.poleCode.Name = "poleCode";
            this.poleCode.Size = new System.Drawing.Size(88, 21);
            this.poleCode.TabIndex = 63;
            this.poleCode.SelectedIndexChanged += new EventHandler(this.poleCode_SelectedIndexChanged);
            // 
            // PoleScreeningForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(753, 637);
            this.Controls.Add(this.poleCode);
            this.Controls.Add(this.poleCodeLabel);
            this.Controls.Add(this.buttonSort);
            this.Controls.Add(this.status);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonDelKey);
            this.Controls.Add(this.buttonAddKey);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.embedImages);
            this.Controls.Add(this.buttonPaste);
            this.Controls.Add(this.buttonCopy);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.editPPLElement);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.serviceSpacingCurr);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.bottomCommCurr);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.commsSpacingCurr);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.powerSpacingCurr);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.configPath);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.browsePhotos);
            this.Controls.Add(this.photoPath);
            this.Controls.Add(this.setMapping);
            this.Controls.Add(this.mappingCurr);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonCreatePoles);
            this.Controls.Add(this.browseInput);
            this.Controls.Add(this.inputPath);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(712, 580);
            this.Name = "PoleScreeningForm";
            this.Text = "OCalc Pro Pole Screening Tool";
            this.FormClosing +=
                new FormClosingEventHandler(this.TabEditToOCPForm_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.TabEditToOCPForm_FormClosed);
            this.Load += new EventHandler(this.TabEditToOCPForm_Load);
            ((ISupportInitialize)(this.powerSpacingCurr)).EndInit();
            ((ISupportInitialize)(this.commsSpacingCurr)).EndInit();
            ((ISupportInitialize)(this.bottomCommCurr)).EndInit();
            ((ISupportInitialize)(this.serviceSpacingCurr)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
