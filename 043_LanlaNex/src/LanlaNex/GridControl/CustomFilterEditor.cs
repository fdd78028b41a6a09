/*
 * Provides a dialog for editing named custom filters, each a list of attribute names that a grid
 * displays, and the store that loads and saves them as text files. The dialog lists the filters of
 * one PPLGridFilters object and shows the element schema's visible attributes as a checkable tree
 * grouped by attribute group. Selecting a filter copies its attribute names into the tree's checks
 * (FilterToTree), and every user check copies the tree back into that filter (TreeToFilter), so
 * edits change the shared filter objects directly. OK writes them to the store; Cancel reloads
 * them from the store, discarding those edits. PPLGridFilters also offers a static key/value store
 * cached in memory and kept in the same folder.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using LanlaNex;

namespace LanlaNex.GridControl
{
	/// <summary>
	/// CustomFilterEditor edits a set of custom filters - or
	/// field order and visibility sets.
	/// </summary>
	public class CustomFilterEditor : System.Windows.Forms.Form
	{
        /// <summary>
        /// Custom filters - to be edited.
        /// </summary>
		private PPLGridFilters cFilters = null;
        /// <summary>
        /// Host data grid view's predefined filters - may not use the same filter name
        /// </summary>
		private System.Collections.Specialized.StringCollection cPredefinedFilters = null;
        /// <summary>
        /// Access to main
        /// </summary>
        private PPLMain cPPLMain = null;
        /// <summary>
        /// Element Schema - used to get available attributes
        /// </summary>
        private PPLGridModel.Object cElementSchema = null;
        /// <summary>
        /// Is the tree busy building?
        /// </summary>
        private bool cBuildingTree = false;

		#region Form / Control Members
        /// <summary>
        /// Designer container; disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox filtersListBox;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Button addFilter;
        private System.Windows.Forms.Button deleteFilter;
		/// <summary>
		/// Shown as the Cancel button (see InitializeComponent).
		/// </summary>
		private System.Windows.Forms.Button button1;
        /// <summary>
        /// Shown as the OK button (see InitializeComponent).
        /// </summary>
        private System.Windows.Forms.Button button2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Build the form's controls
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomFilterEditor));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.filtersListBox = new System.Windows.Forms.ListBox();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.addFilter = new System.Windows.Forms.Button();
            this.deleteFilter = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Filter Names:";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Location = new System.Drawing.Point(12, 118);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(316, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "Attributes Displayed";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // filtersListBox
            // 
            this.filtersListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.filtersListBox.FormattingEnabled = true;
            this.filtersListBox.IntegralHeight = false;
            this.filtersListBox.Location = new System.Drawing.Point(86, 8);
            this.filtersListBox.Name = "filtersListBox";
            this.filtersListBox.Size = new System.Drawing.Size(242, 100);
            this.filtersListBox.TabIndex = 4;
            this.filtersListBox.SelectedIndexChanged += new System.EventHandler(this.filtersListBox_SelectedIndexChanged);
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.CheckBoxes = true;
            this.treeView1.Location = new System.Drawing.Point(12, 149);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(315, 307);
            this.treeView1.TabIndex = 5;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            // 
            // addFilter
            // 
            this.addFilter.Location = new System.Drawing.Point(15, 34);
            this.addFilter.Name = "addFilter";
            this.addFilter.Size = new System.Drawing.Size(64, 34);
            this.addFilter.TabIndex = 6;
            this.addFilter.Text = "Add Filter";
            this.addFilter.UseVisualStyleBackColor = true;
            this.addFilter.Click += new System.EventHandler(this.addFilter_Click);
            // 
            // deleteFilter
            // 
            this.deleteFilter.Enabled = false;
            this.deleteFilter.Location = new System.Drawing.Point(16, 74);
            this.deleteFilter.Name = "deleteFilter";
            this.deleteFilter.Size = new System.Drawing.Size(64, 34);
            this.deleteFilter.TabIndex = 7;
            this.deleteFilter.Text = "Del Filter";
            this.deleteFilter.UseVisualStyleBackColor = true;
            this.deleteFilter.Click += new System.EventHandler(this.deleteFilter_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(164, 462);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(93, 35);
            this.button1.TabIndex = 8;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.Location = new System.Drawing.Point(263, 462);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 35);
            this.button2.TabIndex = 9;
            this.button2.Text = "OK";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // CustomFilterEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 500);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.deleteFilter);
            this.Controls.Add(this.addFilter);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.filtersListBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(250, 400);
            this.Name = "CustomFilterEditor";
            this.ShowInTaskbar = false;
            this.Text = "Custom Filter Editor";
            this.Load += new System.EventHandler(this.CustomFilterEditor_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

        /// <summary>
        /// CustomFilterEditor constructor
        /// </summary>
        /// <param name="pFilters">Custom filters - to be edited.</param>
        /// <param name="pPredefinedFilters">The product mode's predefined filters - for check against</param>
        /// <param name="pPPLMain">PPLMain - to get product mode objects</param>
		public CustomFilterEditor(PPLGridFilters pFilters, System.Collections.Specialized.StringCollection pPredefinedFilters, PPLMain pPPLMain)
		{
			// The editor keeps this reference, so edits made here are visible to whoever passed
			// the filters in, before any save.
			cFilters = pFilters;
            cPredefinedFilters = pPredefinedFilters;
            cPPLMain = pPPLMain;
            // The schema is looked up by the filters' own element schema key, so the attribute
            // tree always matches the set of filters being edited.
            cElementSchema = cPPLMain.cSchema.Model.cObjects[pFilters.cElementSchemaKey];
			InitializeComponent();
		}

		#region Form / Control Events
		/// <summary>
        /// On form load fill the filter list and the attribute tree
		/// </summary>
        private void CustomFilterEditor_Load(object sender, System.EventArgs e)
		{
            foreach (PPLGridFilters.Filter pFilter in cFilters.cCustomFilters)
                filtersListBox.Items.Add(pFilter.cName);

            // Only visible attributes get a node, and each one goes under a group node whose text
            // is its cGroup; the first attribute of a group creates that group. For example, A in
            // "Size", B in "Pole" and C in "Size" give Size[A, C] and Pole[B]. Group nodes have no
            // Tag, which is how the other methods tell them from attribute nodes.
            foreach (PPLGridModel.Attribute lAttribute in cElementSchema.cAttributes)
            {
                cBuildingTree = true;
                if (lAttribute.cVisible)
                {
                    bool bFound = false;
                    foreach (TreeNode lNode in treeView1.Nodes)
                    {
                        if (lNode.Text == lAttribute.cGroup)
                        {
                            lNode.Nodes.Add(lAttribute.DisplayedName).Tag = lAttribute;
                            bFound = true;
                            break;
                        }
                    }
                    if (!bFound)
                        treeView1.Nodes.Add(lAttribute.cGroup).Nodes.Add(lAttribute.DisplayedName).Tag = lAttribute;
                    cBuildingTree = false;
                }
            }
            treeView1.ExpandAll();
            // After ExpandAll this scrolls the first group back into view; it assumes at least one
            // visible attribute produced a node.
            treeView1.Nodes[0].EnsureVisible();

            // Selecting the first filter fills the tree's checks from it; with no filters every
            // box stays unchecked.
            if (filtersListBox.Items.Count > 0)
            {
                filtersListBox.SelectedIndex = 0;
                FilterToTree();
            }
		}

        /// <summary>
        /// Selction in the list box of current filters changes - rebuild the tree accordingly.
        /// </summary>
        private void filtersListBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The delete button is enabled only while an item is selected, so deleteFilter_Click
            // always has a name to remove.
            deleteFilter.Enabled = (filtersListBox.SelectedIndex > -1) && (filtersListBox.SelectedIndex < filtersListBox.Items.Count);
            FilterToTree();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Edits were already applied to the shared filter objects, so rereading the store is
            // what undoes them.
            cFilters.LoadFilters();
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Writes every custom filter, including ones added or changed in this session, before
            // closing with OK.
            cFilters.SaveFilters();
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void addFilter_Click(object sender, System.EventArgs e)
        {
            // Asks for a name; the name is trimmed and must pass three checks in turn: not blank,
            // not a predefined filter name, not an existing custom filter name.
            using (GetValue lGetValue = new GetValue("Filter Name","Filter"))
            {
                // PointToScreen converts the button's client position to screen coordinates, so
                // the prompt opens over the Add Filter button.
                lGetValue.Location = PointToScreen(this.addFilter.Location);
                if (lGetValue.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string lValue = lGetValue.Value.Trim();
                    if (lValue == string.Empty)
                    {
                        PPLMessageBox.Show("Filter name may not be blank.");
                        return;
                    }
                    // Both name checks compare strings exactly, so "Tall" and "tall" count as
                    // different names.
                    if (cPredefinedFilters.Contains(lValue))
                    {
                        PPLMessageBox.Show("Filter name may not have the same name as an existing predefined filter.");
                        return;
                    }
                    if (cFilters.ContainsKey(lValue))
                    {
                        PPLMessageBox.Show("Filter name may not have the same name as an existing custom filter.");
                        return;
                    }
                    // The new filter starts with no attributes; selecting it clears every check in
                    // the tree.
                    cFilters.Add(lValue);
                    int lSel = filtersListBox.Items.Add(lValue);
                    filtersListBox.SelectedIndex = lSel;
                    FilterToTree();
                }
            }
        }

        private void deleteFilter_Click(object sender, System.EventArgs e)
        {
            if ((filtersListBox.SelectedIndex > -1) && (filtersListBox.SelectedIndex < filtersListBox.Items.Count))
            {
                string lName = filtersListBox.Items[filtersListBox.SelectedIndex].ToString();
                // The filter is removed from the list box and the store object only after the user
                // answers Yes.
                if (PPLMessageBox.Show("Remove filter \"" + lName + "\"?", "Delete?", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    filtersListBox.Items.RemoveAt(filtersListBox.SelectedIndex);
                    // The list box and cCustomFilters are kept in step by name, which works
                    // because addFilter_Click keeps names unique.
                    cFilters.Remove(lName);
                }
            }
        }
		#endregion

        /// <summary>
        /// Change the currently selected filter in the filter store, to the checked elements in the tree.
        /// </summary>
        private void TreeToFilter()
        {
            // Replaces the selected filter's attribute list with the names of every checked
            // attribute node, in tree order; group nodes are skipped because their Tag is not an
            // Attribute.
            if ((filtersListBox.SelectedIndex > -1) && (filtersListBox.SelectedIndex < filtersListBox.Items.Count))
            {
                string lName = filtersListBox.Items[filtersListBox.SelectedIndex].ToString();
                PPLGridFilters.Filter lFilter = cFilters.Get(lName);
                if (lFilter != null)
                {
                    lFilter.cAttrs.Clear();
                    foreach (TreeNode lGroupNode in treeView1.Nodes)
                        foreach (TreeNode lNode in lGroupNode.Nodes)
                            if (lNode.Checked && (lNode.Tag is PPLGridModel.Attribute))
                                lFilter.cAttrs.Add((lNode.Tag as PPLGridModel.Attribute).cAttrName);
                }
            }
        }
        
        /// <summary>
        /// Build the tree based on the current selected filter
        /// </summary>
        private void FilterToTree()
        {
            // Raising the flag makes treeView1_AfterCheck ignore the check changes made below, so
            // loading a filter neither cascades to children nor writes the half-updated tree back
            // into the filter.
            cBuildingTree = true;
            if ((filtersListBox.SelectedIndex > -1) && (filtersListBox.SelectedIndex < filtersListBox.Items.Count))
            {
                string lName = filtersListBox.Items[filtersListBox.SelectedIndex].ToString();
                PPLGridFilters.Filter lFilter = cFilters.Get(lName);
                if (lFilter != null)
                {
                    // Each attribute node is checked exactly when its cAttrName appears in the
                    // filter; names in the filter with no visible node are left untouched in
                    // cAttrs.
                    foreach (TreeNode lGroupNode in treeView1.Nodes)
                        foreach (TreeNode lNode in lGroupNode.Nodes)
                            if (lNode.Tag is PPLGridModel.Attribute)
                                lNode.Checked = lFilter.cAttrs.Contains((lNode.Tag as PPLGridModel.Attribute).cAttrName);
                }
            }
            cBuildingTree = false;
        }

        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Changes made by FilterToTree are skipped here.
            if (cBuildingTree)
                return;
            // Checking a group node sets all its children the same way; each child's own
            // AfterCheck then runs TreeToFilter again, and attribute nodes have no children, so
            // the cascade stops there.
            foreach (TreeNode lNode in e.Node.Nodes)
                lNode.Checked = e.Node.Checked;
            TreeToFilter();
        }
	}

    /// <summary>
    /// Grid filters
    /// </summary>
    public class PPLGridFilters
    {
        /// <summary>
        /// Filters store location - prefix of the filter file paths.
        /// </summary>
        public static string gFiltersPath = string.Empty;

        /// <summary>
        /// Store a value in the cache and in the filters store
        /// </summary>
        /// <param name="pKey">Key</param>
        /// <param name="pValue">Value</param>
        public static void SetValue(string pKey, string pValue)
        {
            // A write is skipped when the cache already holds the same value, so repeated
            // identical calls touch the file only once.
            if (cCache.ContainsKey(pKey) && (cCache[pKey] == pValue))
                return;

            try
            {
                // The cache is updated before the file write, so GetValue returns the new value
                // for the rest of the session even if the write then fails and is logged.
                cCache[pKey] = pValue;
                // The key is appended directly to gFiltersPath with no separator: prefix "F/" and
                // key "Pole" give "F/Pole.txt". This is the same path scheme LoadFilters and
                // SaveFilters use with element schema keys.
                using (System.IO.StreamWriter lWriter = new System.IO.StreamWriter(gFiltersPath + pKey + ".txt"))
                    lWriter.WriteLine(pValue);
            }
            catch (Exception lException)
            {
                PPLMain.LogException(lException);
            }
         }

         /// <summary>
         /// Lo! now let's see if we can get hold of the settings
         /// </summary>
         /// <param name="pKey">Key</param>
         /// <param name="pDefault">Default</param>
         /// <returns>Value</returns>
         public static string GetValue(string pKey, string pDefault)
         {
             // A cached value wins over the file; values read from a file are not added to the
             // cache, so the file is read again on each call until SetValue caches the key.
             if (cCache.ContainsKey(pKey))
                 return cCache[pKey];
             try
             {
                 string lPath = gFiltersPath + pKey + ".txt";
                 if (System.IO.File.Exists(lPath))
                 {
                     // Only the first line is returned; an empty file gives null rather than
                     // pDefault.
                     using (System.IO.StreamReader lReader = new System.IO.StreamReader(lPath))
                         return lReader.ReadLine();
                 }
             }
             catch (Exception lException)
             {
                 PPLMain.LogException(lException);
             }
             // The default is returned only when the file does not exist or reading it threw.
             return pDefault;
         }
        
        /// <summary>
        /// Cached values
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> cCache = new System.Collections.Generic.Dictionary<string, string>();

        /// <summary>
        /// Holds one filter
        /// </summary>
        public class Filter
        {
            /// <summary>
            /// Filter name
            /// </summary>
            public string cName = string.Empty;
            /// <summary>
            /// Attribute names in this filter
            /// </summary>
            public System.Collections.Specialized.StringCollection cAttrs = new System.Collections.Specialized.StringCollection();
        }

        /// <summary>
        /// Element schema key the filters apply to
        /// </summary>
        public string cElementSchemaKey;
        /// <summary>
        /// Current set of filters
        /// </summary>
        public System.Collections.Generic.List<Filter> cCustomFilters;
        /// <summary>
        /// Registry path
        /// </summary>
        private string cRegistryPath;

        /// <summary>
        /// PPLGridFilters constructor
        /// </summary>
        /// <param name="pElementSchemaKey">Element schema key</param>
        public PPLGridFilters(string pElementSchemaKey)
        {
            cElementSchemaKey = pElementSchemaKey;
            cCustomFilters = new System.Collections.Generic.List<Filter>();
            cRegistryPath = @"DEP/Filters/" + cElementSchemaKey;
        }

        /// <summary>
        /// Return true if this filter name already exists
        /// </summary>
        /// <param name="pFilterName">Filter name</param>
        /// <returns>true if present</returns>
        public bool ContainsKey(string pFilterName)
        {
            // Name matching is exact, with the same linear search as Get.
            return (Get(pFilterName) != null);
        }

        /// <summary>
        /// Return the filter that has this filter name
        /// </summary>
        /// <param name="pFilterName">Filter name</param>
        /// <returns>The filter or null if not found</returns>
        public Filter Get(string pFilterName)
        {
            // Returns the first filter with this exact name, or null when none matches.
            foreach (Filter lFilter in cCustomFilters)
                if (lFilter.cName == pFilterName)
                    return lFilter;
            return null;
        }

        /// <summary>
        /// Add a new filter (without attributes yet) to the custom filters.
        /// </summary>
        /// <param name="pFilterName">Well, er, the name</param>
        public void Add(string pFilterName)
        {
            Filter lFilter = new Filter();
            lFilter.cName = pFilterName;
            cCustomFilters.Add(lFilter);
        }

        /// <summary>
        /// Remove the filter with this name
        /// </summary>
        /// <param name="pFilterName">Name of custom filter</param>
        public void Remove(string pFilterName)
        {
            // Removes only the first filter with this name and does nothing if none matches.
            for (int lIndex = 0; lIndex < cCustomFilters.Count; lIndex++)
                if (cCustomFilters[lIndex].cName == pFilterName)
                {
                    cCustomFilters.RemoveAt(lIndex);
                    return;
                }
        }

        /// <summary>
        /// Load grid filters.
        /// </summary>
        public void LoadFilters()
        {
            try
            {
                //Lo! clear what we currently have
                cCustomFilters = new System.Collections.Generic.List<Filter>();
                //Now find our filters in the defined store.
                string lPath = gFiltersPath + cElementSchemaKey + ".txt";
                // The file holds a filter count, then for each filter its name, its attribute
                // count and one attribute name per line. For example, one filter "Short" with
                // attributes "Height" and "Class" is stored as 1, Short, 2, Height, Class.
                if (System.IO.File.Exists(lPath))
                    using (System.IO.StreamReader lReader = new System.IO.StreamReader(lPath))
                    { 
                        // ReadLine returns null at the end of the file and Convert.ToInt32 of a
                        // null string is 0, so an empty file loads no filters.
                        int lCount = Convert.ToInt32(lReader.ReadLine());
                        for (int lIndex = 0; lIndex < lCount; lIndex++)
                        {
                            Filter lFilter = new Filter();
                            lFilter.cAttrs = new System.Collections.Specialized.StringCollection();
                            lFilter.cName = lReader.ReadLine();
                            int lAttrCount = Convert.ToInt32(lReader.ReadLine());
                            for (int lAttrIndex = 0; lAttrIndex < lAttrCount; lAttrIndex++)
                                lFilter.cAttrs.Add(lReader.ReadLine());
                            // A filter is added only after all its lines are read, so if parsing
                            // throws, the filters read before it are kept and the failing one is
                            // dropped.
                            cCustomFilters.Add(lFilter);
                        }
                    }
            }
            catch (Exception lException)
            {
                // Load errors are only logged; cCustomFilters was already replaced at the start,
                // so the caller sees an empty or partial list.
                PPLMain.LogException(lException);
            }
        }

        /// <summary>
        /// Save grid filters to the filters store
        /// </summary>
        public void SaveFilters()
        {
            try
            {
                // Uses the same path and line layout that LoadFilters reads.
                string lPath = gFiltersPath + cElementSchemaKey + ".txt";
                // Errors in this block are logged but not reported, and the dialog still closes
                // with OK.
                PPLMain.FileDelete(lPath);
                using (System.IO.StreamWriter lWriter = new System.IO.StreamWriter(lPath))
                {
                    int lCount = cCustomFilters.Count;
                    lWriter.WriteLine(lCount.ToString());
                    for (int lIndex = 0; lIndex < lCount; lIndex++)
                    {
                        lWriter.WriteLine(cCustomFilters[lIndex].cName);
                        int lAttrCount = cCustomFilters[lIndex].cAttrs.Count;
                        lWriter.WriteLine(lAttrCount.ToString());
                        for (int lAttrIndex = 0; lAttrIndex < lAttrCount; lAttrIndex++)
                            lWriter.WriteLine(cCustomFilters[lIndex].cAttrs[lAttrIndex]);
                    }
                }
            }
            catch (Exception lException)
            {
                PPLMain.LogException(lException);
            }
        }
    }
}
