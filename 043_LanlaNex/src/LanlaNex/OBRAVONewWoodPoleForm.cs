/*
 * Dialog for choosing a wood pole, either as a new pole or as a substitute for the current one,
 * through four tabs: the master catalog tree, the user catalog tree, an attribute grid that edits
 * a detached copy of the passed element, and a Standards tab of cascading combo boxes filtered
 * from species, pole class, dimension and tip circumference tables. On the Standards tab each
 * combo is refilled by FillCombo from the choice above it and then selected by ComboSelect, which
 * restores the last choice saved under the registry key; each selection change refills the next
 * level, from species code through type, table and length down to class and circumferences.
 * cPoleLengths is the shared link between filling the length combo and building the filters that
 * follow it. The chosen element leaves through Tag, CreateMode and DialogResult. In substitute
 * mode each change also recomputes an estimated capacity percentage from the current pole's stress
 * and the pole class solver.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Specialized;


namespace LanlaNex
{
    public partial class PPLNewWoodPoleForm : Form {

        /// <summary>
        /// FromAttrValues is the default and is set for the Standards tab; FromMasterCatalog is set
        /// for either catalog tab and makes UpdateEstimatedCapacity read values from the selected
        /// element instead of the combo texts.
        /// </summary>
        public enum CreateModes { FromAttrValues, FromMasterCatalog}
        public CreateModes CreateMode { get; set; }
        /// <summary>
        /// True only when the dialog substitutes an existing pole (pCreate false); it gates
        /// building the solver, the capacity calculation and whether the capacity controls are
        /// visible.
        /// </summary>
        bool cUsePoleClassSolver = false;
        OBRAVOMain cOBRAVOMain = null;
        OBRAVOPoleClassSolver cPoleClassSolver = null;
        /// <summary>
        /// Values of the current pole, kept for RelativeCapacity; they stay 0 when there is no
        /// current wood pole or no load info.
        /// </summary>
        double cCurrentMor = 0;
        double cCurrent6FtCircum = 0;
        double cCurrentAllowableStress = 0;


        /// <summary>
        /// Total stress at the height of maximum capacity utilization; it is the numerator of the
        /// capacity percentage.
        /// </summary>
        double cCurrentStress = 0;
        double cCurrentMcuHeight = 0;

        /// <summary>
        /// Subkey under the current user holding the last text of each combo, keyed by the
        /// control's Name; FillCombo and buttonOk_Click write it and ComboSelect reads it.
        /// </summary>
        private const string registryKey = @"Software\OBRAVO\NewPoleEnglish";

        /// <summary>
        /// Lookup tables queried with DataView RowFilter expressions built by the expression
        /// helpers at the end of the class.
        /// </summary>
        private OBRAVOPoleClassDataTable cPoleClassData = new OBRAVOPoleClassDataTable();
        private DataTable cSpeciesData = new OBRAVOSpeciesDataTable();
        private DataTable cTables = new OBRAVODimensionTables();
        private DataTable cTipCircumData = new OBRAVOTopCircumferenceTable();
        /// <summary>
        /// Maps the text shown in comboBoxLength to the length in whole feet: the text is the feet
        /// value itself in English units, or metres formatted with one decimal in metric. It is
        /// rebuilt each time the length combo is filled, and PoleLength needs the current length
        /// text to be one of its keys.
        /// </summary>
        public Dictionary<string, int> cPoleLengths = new Dictionary<string, int>();

        // Keep track of the string for the mode we are in for the form title
        string cModeName = string.Empty;
        /// <summary>
        /// Shallow copy of the passed element, edited by the attribute grid; a further copy of it
        /// becomes Tag when OK is pressed on the Attr Values tab.
        /// </summary>
        private OBRAVOWoodPole cCreateElement;
        /// <summary>
        /// Holds the global grid user level while the form raises it to 100 in Load; FormClosed
        /// puts it back.
        /// </summary>
        private int cCacheUserLevelCurrent = 50;



        public enum ChartedValues { ExistingCapacity, SubstituteCapacity, CurrentLoad }
        /// <summary>
        /// Sets up, in this order, the grid around the copied element, the current pole's stress
        /// and rupture values, the optional solver, the species code list, the title and both
        /// catalog trees. The catalog tabs that hold no element of the copy's type are then
        /// removed.
        /// </summary>
        public PPLNewWoodPoleForm(OBRAVOMain pOBRAVOMain, OBRAVOWoodPole pElement, bool pCreate) {
            InitializeComponent();



            // Create a stand-alone element to hold the new user selections
            cCreateElement = pElement.ShallowCopyElement() as OBRAVOWoodPole;

            // Default to cancel
            DialogResult = DialogResult.Cancel;

            // Use PoleClassSolver if in replace mode
            cUsePoleClassSolver = !pCreate;

            // Without main data or an element the dialog shows a message and closes, and the rest
            // of the setup is skipped.
            if (pOBRAVOMain == null || pElement == null) {
                OBRAVOMessageBox.Show("Pole data must be available for use with this operation");
                Close();
                return;
            }

            cOBRAVOMain = pOBRAVOMain;

            // Layout stays suspended while the grid gets the schema model and the main object and
            // the element is added to it.
            corvusGridPanel1.SuspendLayout();
            corvusGridPanel1.cModel = cOBRAVOMain.cSchema.Model;
            // The copy knows it is a substitute whenever the dialog is not in create mode.
            cCreateElement.cSubstituteMode = !pCreate;
            corvusGridPanel1.cOBRAVOMain = cOBRAVOMain;

            // A copy with no parent is placed in a new catalog folder of the current schema before
            // it is added to the grid.
            if (cCreateElement.Parent == null) {
                var folder = new OBRAVOCatalogFolder(cOBRAVOMain.cSchema);
                folder.AddChild(cCreateElement);
            }
            cCreateElement.AddToDEP(corvusGridPanel1, false);

            // The first grid fills the panel, and every grid is marked as laid out before the
            // scroll bars are computed.
            corvusGridPanel1.cGrids[0].Dock = DockStyle.Fill;
            corvusGridPanel1.Invalidate();
            foreach (var it in corvusGridPanel1.cGrids) {
                it.LayoutComplete = true;
            }

            corvusGridPanel1.SetScrollBars();
            corvusGridPanel1.ResumeLayout();



            // Without load info the height and both stresses stay 0, so the capacity ratio then
            // comes out as 0%.
            if (pOBRAVOMain.CurrentPoleLoadInfo != null) {
                double heightInInches = pOBRAVOMain.CurrentPoleLoadInfo.HeightOfMaximumCapacityUtilizationAboveGLinInches();
                cCurrentMcuHeight = heightInInches;
                cCurrentAllowableStress = pOBRAVOMain.CurrentPoleLoadInfo.AllowableTotalStressPsiAtHeight(heightInInches);
                cCurrentStress = pOBRAVOMain.CurrentPoleLoadInfo.TotalStressPsi(pOBRAVOMain.CurrentPoleLoadInfo.cForces.cBasicForces, heightInInches);
            }

            // Keep the current pole's values for the capacity comparison
            OBRAVOPole _thePole = pOBRAVOMain.GetPole();

            // Without a current wood pole, MOR and circumference stay 0 and are passed to
            // RelativeCapacity as they are.
            if (_thePole is OBRAVOWoodPole) {
                cCurrentMor = _thePole.GetValueDouble("Modulus of Rupture");
                cCurrent6FtCircum = _thePole.GetValueDouble("Circum6ft");
            }

            // The solver is built only in substitute mode for a wood pole. A failure is logged and
            // leaves cPoleClassSolver null, and UpdateEstimatedCapacity then ends in its catch
            // block until the solver button builds one.
            if (cUsePoleClassSolver && pOBRAVOMain.GetPole() as OBRAVOWoodPole != null)
            {
                // The Solver uses the PL data.
                try
                {
                    cPoleClassSolver = new OBRAVOPoleClassSolver(GetMasterCatalogPoles(), cOBRAVOMain.GetPole(), cOBRAVOMain.CurrentPoleLoadInfo);
                }
                catch (Exception e)
                {
                    OBRAVOMain.LogException(e);
                }
            }

            // An empty filter lists the code of every species row, which is the top of the
            // cascade; the code is chosen later in Load.
            FillCombo(this.comboBoxSpeciesCode, cSpeciesData, string.Empty, "Code");

            // Update the title bar
            if (pCreate == false) {
                cModeName = "Substitute";
            } else {
                cModeName = "New";
            }
            this.Text = cModeName + " Wood Pole";

            // Update the tree views
            obravoTreeBasePoleCatalog.BeginUpdate();
            // Each tree gets the catalog image list and a node list that BuildTreeData builds from
            // the catalog nodes for pElement. Folders are expanded four levels deep and the first
            // root is shown and selected when there is one.
            obravoTreeBasePoleCatalog.ImageList = pOBRAVOMain.cCatalogManager.ImageList;
            List<TreeNode> _nodesMaster = pOBRAVOMain.cCatalogManager.MasterNodes;
            List<TreeNode> _newNodesMaster = new List<TreeNode>();
            OBRAVONewElementForm.BuildTreeData(_nodesMaster, pElement, _newNodesMaster);
            obravoTreeBasePoleCatalog.Nodes.AddRange(_newNodesMaster.ToArray());
            obravoTreeBasePoleCatalog.ExpandAllFolders(4);
            if (obravoTreeBasePoleCatalog.Nodes.Count > 0) {
                obravoTreeBasePoleCatalog.Nodes[0].EnsureVisible();
                obravoTreeBasePoleCatalog.SelectedNode = obravoTreeBasePoleCatalog.Nodes[0];
            }
            obravoTreeBasePoleCatalog.EndUpdate();

            // Update the tree views
            obravoTreeBaseUserCatalog.BeginUpdate();
            obravoTreeBaseUserCatalog.ImageList = pOBRAVOMain.cCatalogManager.ImageList;
            List<TreeNode> _nodesUser = pOBRAVOMain.cCatalogManager.UserNodes;
            List<TreeNode> _newNodesUser = new List<TreeNode>();
            OBRAVONewElementForm.BuildTreeData(_nodesUser, pElement, _newNodesUser);
            obravoTreeBaseUserCatalog.Nodes.AddRange(_newNodesUser.ToArray());
            obravoTreeBaseUserCatalog.ExpandAllFolders(4);
            if (obravoTreeBaseUserCatalog.Nodes.Count > 0) {
                obravoTreeBaseUserCatalog.Nodes[0].EnsureVisible();
                obravoTreeBaseUserCatalog.SelectedNode = obravoTreeBaseUserCatalog.Nodes[0];
            }
            obravoTreeBaseUserCatalog.EndUpdate();

            // Remove the catalog if it does not test positive for containing the pole
            if (!ContainsType(cOBRAVOMain.cCatalogManager.MasterNodes, cCreateElement.GetType()))
                tabControlSelectOptions.TabPages.Remove(tabPageMaster);
            if (!ContainsType(cOBRAVOMain.cCatalogManager.UserNodes, cCreateElement.GetType()))
                tabControlSelectOptions.TabPages.Remove(tabPageUser);

            // The dialog starts in attribute value mode whichever tab is first.
            CreateMode = CreateModes.FromAttrValues;
        }

        /// <summary>
        /// Depth-first search for a node whose Tag has exactly pType. The two overloads exist
        /// because the catalog roots come as a List and the children as a TreeNodeCollection.
        /// </summary>
        private bool ContainsType(List<TreeNode> pNodes, Type pType) {
            foreach (TreeNode iNode in pNodes) {
                if (iNode.Tag != null && iNode.Tag.GetType() == pType)
                    return true;
                if (ContainsType(iNode.Nodes, pType))
                    return true;

            }
            return false;
        }
        private bool ContainsType(TreeNodeCollection pNodes, Type pType) {
            foreach (TreeNode iNode in pNodes) {
                if (iNode.Tag != null && iNode.Tag.GetType() == pType)
                    return true;
                if (ContainsType(iNode.Nodes, pType))
                    return true;

            }
            return false;
        }

        /// <summary>
        /// Needs Tag to hold an OBRAVOElement already, as the AfterSelect handlers set it. It fills
        /// that element from pOBRAVOElement and then copies its attributes into the combos in the
        /// order they are added below, skipping any attribute the schema object lacks.
        /// </summary>
        private void PopulateFormFromSelection(OBRAVOElement pOBRAVOElement) {

            OBRAVOElement cOBRAVOElement = this.Tag as OBRAVOElement;
            OBRAVOMain.DebugAssert(cOBRAVOElement != null, "Assert Fails");
            cOBRAVOElement.ShallowFillFromElement(pOBRAVOElement);
            OBRAVOGridModel.Object _object = null;
            if (cOBRAVOElement.Schema.Model.cObjects.TryGetValue(cOBRAVOElement.GetSchemaKey(), out _object)) {
                // Each combo is paired with the schema attribute name whose value it shows.
                OrderedDictionary _controlAttributeKeys = new OrderedDictionary();
                _controlAttributeKeys.Add(this.comboBoxSpeciesCode, "Species Code");
                _controlAttributeKeys.Add(this.comboBoxSpeciesType, "Species");
                _controlAttributeKeys.Add(this.comboBoxModulus, "Modulus of Rupture");
                _controlAttributeKeys.Add(this.comboBoxElasticity, "Modulus of Elasticity");
                _controlAttributeKeys.Add(this.comboBoxDensity, "Density");
                _controlAttributeKeys.Add(this.comboBoxTable_No, "Table No");
                _controlAttributeKeys.Add(this.comboBoxLength, "LengthInInches");
                _controlAttributeKeys.Add(this.comboBoxClass, "Class");
                _controlAttributeKeys.Add(this.comboBoxCircum6ft, "Circum6ft");
                _controlAttributeKeys.Add(this.comboBoxTipCircum, "RadiusAtTipInInches");
                foreach (object key in _controlAttributeKeys.Keys) {
                    string _attributeSchemaKey = _controlAttributeKeys[key].ToString();
                    ComboBox _control = key as ComboBox;
                    OBRAVOGridModel.Attribute _attribute = _object.GetAttrByName(_attributeSchemaKey);
                    if (_attribute != null) {
                        switch (_attribute.cAttrType) {
                            // String attributes are copied as they are.
                            case OBRAVOGridModel.Attribute.ATTR_TYPE.STRING: {
                                    _control.Text = cOBRAVOElement.GetValueString(_attributeSchemaKey);
                                    break;
                                }
                            case OBRAVOGridModel.Attribute.ATTR_TYPE.FLOAT:
                            case OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ: {
                                    double value = cOBRAVOElement.GetValueDouble(_attributeSchemaKey);
                                    double displayValue = value;
                                    // TRACKERZ values go through ConvertStoredValueToDisplay and,
                                    // in metric, are rounded to one decimal: 12.345 becomes 12.3
                                    // and shows as "12.3". FLOAT values are converted to inches
                                    // from metres in metric and from feet otherwise.
                                    if (_attribute.cAttrType == OBRAVOGridModel.Attribute.ATTR_TYPE.TRACKERZ) {
                                        //contrary to what conversion is expected  --->   actually convert Stored To Diplayed rather than Diplayed To Stored
                                        displayValue = ConvertStoredValueToDisplay(value, _attribute.cDisplayUnits);
                                        if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC) {
                                            displayValue = System.Math.Round(displayValue, 1);
                                        }
                                        _control.Text = string.Format("{0:g}", displayValue);
                                    } else {
                                        if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC) {
                                            displayValue = OBRAVOGridModel.Attribute.MetersToInches(value);
                                        } else { // Default to english
                                            displayValue = OBRAVOGridModel.Attribute.FeetToInches(value);
                                        }
                                        _control.Text = string.Format("{0:g}", displayValue);
                                    }
                                    break;
                                }
                            // Any other attribute type only raises a debug failure and leaves the
                            // combo as it was.
                            default: {
                                    OBRAVOMain.DebugFail("Unexpected attr type encountered");
                                    break;
                                }
                        }
                    }
                }
            }

            // Capacity is recomputed after all combos have been refreshed from the selection.
            UpdateEstimatedCapacity();
        }

        /// <summary>
        /// Does nothing outside substitute mode. It takes the new pole's 6 ft circumference and
        /// rupture modulus from the hidden combo texts in FromAttrValues mode, and from the Tag
        /// element otherwise. RelativeCapacity compares these with the current pole's values.
        /// </summary>
        private void UpdateEstimatedCapacity() {
            if (cUsePoleClassSolver) {
                try {
                    OBRAVOElement cOBRAVOElement = this.Tag as OBRAVOElement;
                    double _circum6ft;
                    double _mor;
                    if (this.CreateMode == CreateModes.FromAttrValues) {
                        _circum6ft = Convert.ToDouble(comboBoxCircum6ft.Text);
                        _mor = Convert.ToDouble(comboBoxModulus.Text);
                    } else {
                        _circum6ft = cOBRAVOElement.GetValueDouble("Circum6ft");
                        _mor = cOBRAVOElement.GetValueDouble("Modulus of Rupture");
                    }
                    double _scale = cPoleClassSolver.RelativeCapacity(cCurrent6FtCircum, cCurrentMor, _circum6ft, _mor);
                    // With a current stress of 4000 and a scale of 5000 the ratio is 80, which
                    // shows as "80.0%".
                    double _ratio = cCurrentStress / _scale * 100.0; // Scale is Fc, so Current Fc / New Fc = ratio (% capacity)

                    tbCapacity.Text = string.Format("{0:f1}%", _ratio);
                    // A ratio above the load case's capacity threshold shows white on red, and any
                    // other ratio black on white.
                    if (_ratio > cOBRAVOMain.CurrentPoleLoadInfo.cLAC.cPoleCapacityThreshhold)
                    {
                        tbCapacity.BackColor = Color.Red;
                        tbCapacity.ForeColor = Color.White;
                    }
                    else
                    {
                        tbCapacity.BackColor = Color.White;
                        tbCapacity.ForeColor = Color.Black;
                    }
                } catch {
                    OBRAVOMain.DebugFail("Problem with OBRAVOPoleClassSolver");
                }
            }
        }

        /// <summary>
        /// Depth-first search among the descendants of node, not node itself, for the first node
        /// whose Tag equals pOBRAVOElement under ==. It returns null when none matches.
        /// </summary>
        private TreeNode GetNodeByElement(OBRAVOElement pOBRAVOElement, TreeNode node) {
            TreeNode _result = null;
            foreach (TreeNode iNode in node.Nodes) {
                if (iNode.Tag as OBRAVOElement == pOBRAVOElement) {
                    _result = iNode;
                    break;
                } else {
                    _result = GetNodeByElement(pOBRAVOElement, iNode);
                    if (_result != null)
                        break;
                }
            }
            return _result;
        }

        /// <summary>
        /// Raises the grid user level to 100 until the form closes, adjusts the circumference label
        /// for metric, and starts the combo cascade by selecting a species code.
        /// </summary>
        private void OBRAVONewPoleForm_Load(object sender, EventArgs e) {
            cCacheUserLevelCurrent = OBRAVOGridPanel.cUserLevelCurrent;
            OBRAVOGridPanel.cUserLevelCurrent = 100;
            if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC) {
                label4.Text = "Circ at 1.8 meters";
            }

            // ComboSelect picks the saved code or the first one; the resulting selection change
            // drives the handlers that fill the combos below it.
            ComboSelect(comboBoxSpeciesCode);

            // Update the create mode
            if (tabControlSelectOptions.SelectedTab == tabPageStandards) {
                buttonOk.Enabled = true;
            }

            // Capacity controls and the solver button are shown only in substitute mode.
            if (cUsePoleClassSolver) {
                lblCapacity.Visible = true;
                btnPoleSolver.Visible = true;
                tbCapacity.Visible = true;
            } else {
                lblCapacity.Visible = false;
                btnPoleSolver.Visible = false;
                tbCapacity.Visible = false;
            }
        }

        /// <summary>
        /// The species type list is rebuilt from the rows that match the chosen code.
        /// </summary>
        private void comboBoxSpeciesCode_SelectedIndexChanged(object sender, EventArgs e) {

            comboBoxSpeciesType.Items.Clear();
            FillCombo(comboBoxSpeciesType, cSpeciesData, SpeciesCode(false), "Type");
            ComboSelect(comboBoxSpeciesType);
            UpdateEstimatedCapacity();
        }

        /// <summary>
        /// The filter joins code and type, for a code X and type Y giving "Code='X' and Type='Y'".
        /// The hidden modulus, elasticity, density and table combos all come from the species rows
        /// that match it.
        /// </summary>
        private void comboBoxSpeciesType_SelectedIndexChanged(object sender, EventArgs e) {

            // Find matching species length information
            FillCombo(comboBoxModulus, cSpeciesData, SpeciesCode(false) + SpeciesType(true), "Modulus");
            ComboSelect(comboBoxModulus);
            FillCombo(comboBoxElasticity, cSpeciesData, SpeciesCode(false) + SpeciesType(true), "Elasticity");
            ComboSelect(comboBoxElasticity);
            FillCombo(comboBoxDensity, cSpeciesData, SpeciesCode(false) + SpeciesType(true), "Density");
            ComboSelect(comboBoxDensity);
            FillCombo(comboBoxTable_No, cSpeciesData, SpeciesCode(false) + SpeciesType(true), "Table_No");
            ComboSelect(comboBoxTable_No);

            // Lengths come from the pole class rows of the chosen table; this FillCombo also
            // rebuilds cPoleLengths.
            FillCombo(comboBoxLength, cPoleClassData, Table_No(false), "Class_Length");
            ComboSelect(comboBoxLength);
            UpdateDescription();

            UpdateEstimatedCapacity();
        }

        private void comboBoxLength_SelectedIndexChanged(object sender, EventArgs e) {
            // Classes are limited to the table and to the length in feet looked up from the
            // displayed length text.
            FillCombo(comboBoxClass, cPoleClassData, Table_No(false) + PoleLength(true), "Class");
            ComboSelect(comboBoxClass);
            UpdateEstimatedCapacity();
        }

        private void comboBoxClass_SelectedIndexChanged(object sender, EventArgs e) {
            // The 6 ft circumference is filtered by table, class and length, and the tip
            // circumference by class alone in its own table.
            FillCombo(comboBoxCircum6ft, cPoleClassData, Table_No(false) + PoleClass(true) + PoleLength(true), "Pole6FtCirc");
            ComboSelect(comboBoxCircum6ft);
            FillCombo(comboBoxTipCircum, cTipCircumData, PoleClass(false), "Circ_At_Top");
            ComboSelect(comboBoxTipCircum);
            UpdateEstimatedCapacity();
        }

        /// <summary>
        /// Cancel needs no state change because nothing is applied before OK.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// What OK returns depends on the tab. Standards saves four combo texts to the registry. A
        /// catalog tab switches to catalog mode and keeps the dialog open unless Tag holds a wood
        /// pole. Attr Values sets Tag to a fresh copy of the edited element.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e) {
            // Retain in registry
            if (tabControlSelectOptions.SelectedTab == tabPageStandards) {
                var _registryKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(registryKey);
                _registryKey.SetValue(comboBoxSpeciesCode.Name, this.comboBoxSpeciesCode.Text);
                _registryKey.SetValue(comboBoxSpeciesType.Name, this.comboBoxSpeciesType.Text);
                _registryKey.SetValue(comboBoxLength.Name, this.comboBoxLength.Text);
                _registryKey.SetValue(comboBoxClass.Name, this.comboBoxClass.Text);
            } else if (this.tabControlSelectOptions.SelectedTab == this.tabPageMaster || this.tabControlSelectOptions.SelectedTab == this.tabPageUser) {
                this.CreateMode = OBRAVONewWoodPoleForm.CreateModes.FromMasterCatalog;
                if (!(this.Tag is OBRAVOWoodPole)) {
                    OBRAVOMessageBox.Show("Please select a pole from the catalog.", "No Pole Selected");
                    return;
                }
            } else if (this.tabControlSelectOptions.SelectedTab == this.tabPageAttrValues) {
                this.Tag = cCreateElement.ShallowCopyElement();
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// On a catalog tab OK stays disabled and the selection is cleared until a non-folder node
        /// is chosen. Other tabs enable OK, and the Attr Values tab leaves CreateMode unchanged.
        /// </summary>
        private void tabControlSelectOptions_SelectedIndexChanged(object sender, EventArgs e) {
            if (tabControlSelectOptions.SelectedTab == tabPageMaster) {
                buttonOk.Enabled = false;
                obravoTreeBasePoleCatalog.SelectedNode = null;
            } else if (tabControlSelectOptions.SelectedTab == tabPageUser) {
                buttonOk.Enabled = false;
                obravoTreeBaseUserCatalog.SelectedNode = null;
            } else if (tabControlSelectOptions.SelectedTab == tabPageStandards) {
                buttonOk.Enabled = true;
            } else {
                buttonOk.Enabled = true;
            }

            if (tabControlSelectOptions.SelectedTab == tabPageStandards) {
                CreateMode = CreateModes.FromAttrValues;
            } else if (tabControlSelectOptions.SelectedTab == tabPageMaster || tabControlSelectOptions.SelectedTab == tabPageUser) {
                CreateMode = CreateModes.FromMasterCatalog;
            }


        }

        /// <summary>
        /// Tag is set before PopulateFormFromSelection runs because that method reads it. The
        /// tree's selection list is reduced to this one node, and OK is enabled only for a node
        /// tagged with something other than a folder.
        /// </summary>
        private void obravoTreeBasePoleCatalog_AfterSelect(object sender, TreeViewEventArgs e) {

            this.Tag = obravoTreeBasePoleCatalog.SelectedNode.Tag as OBRAVOElement;
            List<TreeNode> _newSelectedNodes = new List<TreeNode>();
            _newSelectedNodes.Add(obravoTreeBasePoleCatalog.SelectedNode);
            obravoTreeBasePoleCatalog.SelectedNodes = _newSelectedNodes;
            bool _enableOk = false;

            if (e.Node.Tag != null && !(e.Node.Tag is OBRAVOCatalogFolder)) {
                PopulateFormFromSelection(e.Node.Tag as OBRAVOElement);
                _enableOk = true;
            }
            buttonOk.Enabled = _enableOk;
        }

        /// <summary>
        /// Same steps as the master catalog handler, applied to the user catalog tree.
        /// </summary>
        private void obravoTreeBaseUserCatalog_AfterSelect(object sender, TreeViewEventArgs e) {
            this.Tag = obravoTreeBaseUserCatalog.SelectedNode.Tag as OBRAVOElement;
            List<TreeNode> _newSelectedNodes = new List<TreeNode>();
            _newSelectedNodes.Add(obravoTreeBaseUserCatalog.SelectedNode);
            obravoTreeBaseUserCatalog.SelectedNodes = _newSelectedNodes;
            bool _enableOk = false;

            if (e.Node.Tag != null && !(e.Node.Tag is OBRAVOCatalogFolder)) {
                PopulateFormFromSelection(e.Node.Tag as OBRAVOElement);
                _enableOk = true;
            }
            buttonOk.Enabled = _enableOk;
        }

        /// <summary>
        /// Builds a new solver from every master catalog pole on each click and selects the node of
        /// its solution pole. It searches only under the first root node of the master tree and
        /// leaves the selection unchanged when there is no match.
        /// </summary>
        private void btnPoleSolver_Click(object sender, EventArgs e) {
            try {
                if (cOBRAVOMain.GetPole() as OBRAVOWoodPole == null) {
                    OBRAVOMessageBox.Show("Pole Class Solver not applicable for this pole type.");
                    return;
                }
                cPoleClassSolver = new OBRAVOPoleClassSolver(GetMasterCatalogPoles(), cOBRAVOMain.GetPole(), cOBRAVOMain.CurrentPoleLoadInfo);
                OBRAVOPoleClassSolver.SolverPoleData _solutionPole = cPoleClassSolver.SolutionPoleData;
                // Get the treenode that relates to the selected data.
                TreeNode _result = GetNodeByElement(_solutionPole.PPLPole, obravoTreeBasePoleCatalog.Nodes[0]);
                if (_result != null) {
                    obravoTreeBasePoleCatalog.SelectedNode = _result;
                    obravoTreeBasePoleCatalog.SelectedNode.EnsureVisible();
                    obravoTreeBasePoleCatalog.Tag = _result.Tag;
                }
            } catch (Exception ex) {
                OBRAVOMessageBox.Show("Pole Class Solver was unable to find a solution. " + ex.Message, "Pole Class Solver", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Starts from the species code text and replaces it with the distinct Description of the
        /// dimension table rows matching the chosen table. When several rows match, the last one
        /// wins; when none match, the code text stays.
        /// </summary>
        void UpdateDescription() {
            tableDescription.Text = this.comboBoxSpeciesCode.Text;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            using (DataView dv = new DataView(cTables)) {
                dv.RowFilter = Table_No(false);
                DataTable dvTable = dv.ToTable(true, "Description");
                OBRAVOMain.DebugAssert(dvTable.Rows.Count == 1, "Expected to match exactly 1 Table Description based on the selected Species Code.");
                foreach (DataRow _row in dvTable.Rows) {
                    tableDescription.Text = _row.ItemArray[0].ToString();
                }
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;


        }

        /// <summary>
        /// Saves the combo's current text to the registry before clearing it, so the previous
        /// choice can be restored later. It then lists the distinct values of column pRowName among
        /// the rows matching pWhere; an empty pWhere matches every row.
        /// </summary>
        private void FillCombo(ComboBox pCombo, DataTable pTable, string pWhere, string pRowName) {
            // Store the current selection in the registry
            if (pCombo.Text != string.Empty) {
                var _registryKey = OBRAVOMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(registryKey);
                _registryKey.SetValue(pCombo.Name, pCombo.Text);

            }
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            pCombo.Items.Clear();
            using (DataView dv = new DataView(pTable)) {
                dv.RowFilter = pWhere;
                DataTable dvTable = dv.ToTable(true, pRowName);
                if (pCombo == comboBoxLength) {
                    cPoleLengths.Clear();
                }
                foreach (DataRow _row in dvTable.Rows) {
                    string _value = _row.ItemArray[0].ToString();
                    // Length values must be whole feet for Convert.ToInt32; in metric the shown
                    // text becomes metres with one decimal, and the lookup keeps the feet value.
                    if (pCombo == comboBoxLength) {
                        int _lengthFeet = Convert.ToInt32(_value);
                        if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC) {
                            _value = OBRAVOGridModel.Attribute.FeetToMeters(_lengthFeet).ToString("0.0");
                        }
                        // Construct a lookup so we can get the length later on. There is no attr to hold the real TopHeight
                        cPoleLengths.Add(_value, _lengthFeet);
                    }
                    pCombo.Items.Add(_value);
                }
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;

        }

        /// <summary>
        /// Chooses the saved text, or else the first item; an empty list gets index -1. FindString
        /// matches the first item that begins with the saved text, ignoring case, so with items
        /// "40" and "45" a saved "4" selects "40". A missing subkey makes OpenSubKey return null,
        /// and the exception falls back to the first item.
        /// </summary>
        private void ComboSelect(ComboBox pCombo) {
            if (pCombo.Items.Count > 0) {
                try {
                    string _value = OBRAVOMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(registryKey).GetValue(pCombo.Name, "UNSET").ToString();
                    int _index = pCombo.FindString(_value);
                    if (_index > -1) {
                        pCombo.SelectedIndex = _index;

                    } else {
                        pCombo.SelectedIndex = 0;

                    }
                } catch { // Thrown when registry key does not exist - default to the first item
                    pCombo.SelectedIndex = 0;
                }
            } else {
                pCombo.SelectedIndex = -1;
            }

        }

        /// <summary>
        /// Walks up from the parent of the Tag element to the first ancestor that is a pole, and
        /// converts the value for that pole, which may be null when there is none.
        /// </summary>
        double ConvertStoredValueToDisplay(double pStoredValue, OBRAVOGridModel.Attribute.DISPLAY_UNITS pDisplayUnits) {
            OBRAVOElement _element = (this.Tag as OBRAVOElement).Parent;
            OBRAVOPole _pole = _element as OBRAVOPole;
            while (_pole == null && _element != null) {
                _element = _element.Parent;
                _pole = _element as OBRAVOPole;
            }
            if (_pole != null) {
                var settingDepth = _pole.SettingDepth;
            }

            return OBRAVOGridModel.Attribute.StoredToDisplayed(pDisplayUnits, _pole, pStoredValue);
        }

        /// <summary>
        /// Returns null when the main object or its catalog manager is missing. Otherwise it
        /// returns every pole-tagged master catalog node at any depth, children listed before their
        /// parent.
        /// </summary>
        public List<OBRAVOPole> GetMasterCatalogPoles() {
            if (cOBRAVOMain == null)
                return null;
            if (cOBRAVOMain.cCatalogManager == null)
                return null;
            return GetCatalogPoles(cOBRAVOMain.cCatalogManager.MasterNodes);
        }

        /// <summary>
        /// Two overloads again cover the root List and the child TreeNodeCollection.
        /// </summary>
        private List<OBRAVOPole> GetCatalogPoles(List<TreeNode> catalogNodeCollection) {
            List<OBRAVOPole> _result = new List<OBRAVOPole>();
            foreach (TreeNode iNode in catalogNodeCollection) {
                foreach (var _node in GetCatalogPoles(iNode.Nodes)) {
                    _result.Add(_node);
                }
                if (iNode.Tag != null && iNode.Tag is OBRAVOPole)
                    _result.Add((OBRAVOPole)iNode.Tag);
            }
            return _result;
        }

        private List<OBRAVOPole> GetCatalogPoles(TreeNodeCollection catalogNodeCollection) {
            List<OBRAVOPole> _result = new List<OBRAVOPole>();
            foreach (TreeNode iNode in catalogNodeCollection) {
                foreach (var _node in GetCatalogPoles(iNode.Nodes)) {
                    _result.Add(_node);
                }
                if (iNode.Tag != null && iNode.Tag is OBRAVOPole)
                    _result.Add((OBRAVOPole)iNode.Tag);
            }
            return _result;
        }

        #region Expressions using some of the form controls
        /// <summary>
        /// Each helper builds one equality term of a DataView RowFilter, doubling single quotes
        /// inside the value and prefixing " and " when pAppend is true. For a table text O'K,
        /// Table_No(false) gives "Table_No='O''K'".
        /// </summary>
        string Table_No(bool pAppend) {
            return (pAppend ? " and " : "") + "Table_No='" + comboBoxTable_No.Text.Replace("'", "''") + "'";
        }

        string PoleClass(bool pAppend) {
            return (pAppend ? " and " : "") + "Class='" + comboBoxClass.Text.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Uses the whole-feet value from cPoleLengths instead of the displayed text, so metric
        /// lengths match the feet stored in the table.
        /// </summary>
        string PoleLength(bool pAppend) {
            return (pAppend ? " and " : "") + "Class_Length='" + cPoleLengths[comboBoxLength.Text].ToString() + "'";
        }

        string SpeciesType(bool pAppend) {
            return (pAppend ? " and " : "") + "Type='" + comboBoxSpeciesType.Text.Replace("'", "''") + "'";
        }

        string SpeciesCode(bool pAppend) {
            return (pAppend ? " and " : "") + "Code='" + comboBoxSpeciesCode.Text.Replace("'", "''") + "'";
        }

        string Modulus(bool pAppend) {
            return (pAppend ? " and " : "") + "Modulus='" + comboBoxModulus.Text.Replace("'", "''") + "'";
        }

        string Elasticity(bool pAppend) {
            return (pAppend ? " and " : "") + "Elasticity='" + comboBoxElasticity.Text.Replace("'", "''") + "'";
        }
        #endregion

        /// <summary>
        /// Restores the grid user level that Load replaced.
        /// </summary>
        private void OBRAVONewPoleForm_FormClosed(object sender, FormClosedEventArgs e) {
            OBRAVOGridPanel.cUserLevelCurrent = cCacheUserLevelCurrent;
        }
    }
}
