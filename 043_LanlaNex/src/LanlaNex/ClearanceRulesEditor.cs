/*
 * Presents the global clearance configuration held in OBRAVOClearance.gClearance as a tree with
 * three fixed roots: surface definitions split into Structures, Surfaces and Foliage, then
 * clearance groups, then rules. Each leaf node's Tag is the live object from the global lists, so
 * the property grid edits that object in place, and add or delete changes both the tree and the
 * list at once. Every change sets cDirty. Save checks names and the single default surface before
 * writing to cConfigPath, and closing with unsaved edits asks for confirmation. A report of the
 * in-memory rules can be built and shown through MigraDoc.
 */
using System;
using System.IO.Compression;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Reflection;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;

namespace LanlaNex
{
    public partial class ClearanceRulesEditor : Form
    {

        /// <summary>
        /// Must be assigned before ShowReport or BuildReport runs, because both dereference it
        /// without a null check.
        /// </summary>
        public OBRAVOMain cOBRAVOMain;

        /// <summary>
        /// Splitter position in pixels, applied again through MoveSplitter each time the grid's
        /// SelectedObject changes.
        /// </summary>
        const int cGridSplit = 115;
        /// <summary>
        /// Set by every add, delete or property edit and cleared only after a successful save;
        /// FormClosing reads it to decide whether to warn.
        /// </summary>
        bool cDirty = false;

        public ClearanceRulesEditor()
        {
            // Starts as Cancel, and nothing in this class sets any other result.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            InitializeComponent();
        }
        /// <summary>
        /// Root order is a contract. DoAdd picks the target list by root index (0, 1, 2) and the
        /// category by child index 0, 1 and 2 under the first root. Right-click and delete treat
        /// roots and those categories as fixed. Category and root nodes keep a null Tag, which is
        /// what disables Delete for them.
        /// </summary>
        private void ClearanceRulesEditor_Load(object sender, EventArgs e)
        {
            TreeNode tn = null;

            tn = treeView1.Nodes.Add("Structures / Surfaces / Foliage");

            TreeNode tns = tn.Nodes.Add("Structures");
            // Three passes over the same list, one per TYPE. An item whose cType matches none of
            // the three gets no node.
            foreach (Clearance.StructureSurface ss in OBRAVOClearance.gClearance.cSurfaceDefinitions)
            {
                if (ss.cType == Clearance.StructureSurface.TYPE.Structure)
                {
                    tns.Nodes.Add(ss.cName).Tag = ss;
                }
            }

            tns = tn.Nodes.Add("Surfaces");
            foreach (Clearance.StructureSurface ss in OBRAVOClearance.gClearance.cSurfaceDefinitions)
            {
                if (ss.cType == Clearance.StructureSurface.TYPE.Surface)
                {
                    tns.Nodes.Add(ss.cName).Tag = ss;
                }
            }

            tns = tn.Nodes.Add("Foliage");
            foreach (Clearance.StructureSurface ss in OBRAVOClearance.gClearance.cSurfaceDefinitions)
            {
                if (ss.cType == Clearance.StructureSurface.TYPE.Foliage)
                {
                    tns.Nodes.Add(ss.cName).Tag = ss;
                }
            }

            tn = treeView1.Nodes.Add("Clearance Groups");
            foreach (Clearance.ClearanceGroup cg in OBRAVOClearance.gClearance.cClearanceGroups)
            {
                tn.Nodes.Add(cg.Name).Tag = cg;
            }

            tn = treeView1.Nodes.Add("Rules and Violations");
            foreach (Clearance.Rule rule in OBRAVOClearance.gClearance.cRules)
            {
                tn.Nodes.Add(rule.Name).Tag = rule;
            }

            treeView1.ExpandAll();

        }

        /// <summary>
        /// Checks run in order: group names, rule names, surface items, then the default count. The
        /// first failure shows a message and returns, so nothing is written. Trim makes a name of
        /// only spaces count as blank.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {

            int numDefaults = 0;
            int numTotalSurfaces = 0;

            //validate
            foreach (Clearance.ClearanceGroup cg in OBRAVOClearance.gClearance.cClearanceGroups)
            {
                if (cg.Name.Trim() == string.Empty)
                {
                    OBRAVOMessageBox.Show("Clearance group field:\"Name\" may not be blank.", "Blank Name");
                    return;
                }
            }

            foreach (Clearance.Rule rule in OBRAVOClearance.gClearance.cRules)
            {
                if (rule.Name.Trim() == string.Empty)
                {
                    OBRAVOMessageBox.Show("Clearance rule field:\"Name\" may not be blank.", "Blank Name");
                    return;
                }
            }

            foreach (Clearance.StructureSurface ss in OBRAVOClearance.gClearance.cSurfaceDefinitions)
            {
                if (ss.cType == Clearance.StructureSurface.TYPE.Surface)
                {
                    numTotalSurfaces++;
                    if (ss.cDefault) numDefaults++;
                }
                else
                {
                    // Only surfaces keep a default flag. This reset changes the in-memory objects
                    // even when a later check aborts the save.
                    ss.cDefault = false;
                }


                if (ss.cName.Trim() == string.Empty)
                {
                    OBRAVOMessageBox.Show("Structure / Surface / Foliage field:\"Name\" may not be blank.", "Blank Name");
                    return;
                }


            }

            // With at least one surface, exactly one must be default. For example, 3 surfaces with
            // 2 defaults gives the "Too Many" message, and 0 defaults gives the "must set"
            // message. With no surfaces the check is skipped.
            if (numTotalSurfaces > 0)
            {
                if (numDefaults < 1)
                {
                    OBRAVOMessageBox.Show("You must set one of the surfaces to be the default surface type.", "Default Surface");
                    return;
                }
                if (numDefaults > 1)
                {
                    OBRAVOMessageBox.Show("You can have only one of the surfaces be the default surface type.", "Too Many Default Surfaces");
                    return;
                }
                
            }

            // If Save reports failure, cDirty stays true and closing still warns.
            if (!OBRAVOClearance.gClearance.Save(OBRAVOClearance.gClearance.cConfigPath)) return;

            cDirty = false;
            OBRAVOMessageBox.Show("Clearance rules save done.", "Saved");

        }

        /// <summary>
        /// Add is enabled for any selection, Delete only for nodes carrying an object. Roots and
        /// categories have a null Tag, so the grid shows nothing for them. cCurrentRule changes
        /// only when a rule is selected; choosing another kind of node leaves the previous rule in
        /// place.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            buttonAdd.Enabled = (treeView1.SelectedNode != null);
            buttonDelete.Enabled = ( (treeView1.SelectedNode != null) && (treeView1.SelectedNode.Tag != null) );
            propertyGrid1.SelectedObject = treeView1.SelectedNode.Tag;
            if (treeView1.SelectedNode.Tag is Clearance.Rule)
            {
                OBRAVOClearance.gClearance.cCurrentRule = (Clearance.Rule)treeView1.SelectedNode.Tag;
            }

            MoveSplitter(propertyGrid1, cGridSplit);
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            DoAdd(false);
        }

        /// <summary>
        /// Climbs to the root to decide which list receives the new object. pFromMenu is true when
        /// called from the right-click menu and false from the toolbar.
        /// </summary>
        private void DoAdd(bool pFromMenu)
        {

            try
            {


                TreeNode tn = treeView1.SelectedNode;
                if (tn == null) return;
                while (tn.Parent != null) tn = tn.Parent;

                int i = treeView1.Nodes.IndexOf(tn);
                switch (i)
                {

                    case 0:

                        int MenuPick = 0;
                        bool rightClicked = false;
                        OBRAVOPopupMenu mainMenu = new OBRAVOPopupMenu();
                        // On the first root itself, the user must choose a type from the popup.
                        // Below it, the code walks up to the category node (the child of the first
                        // root) and preselects its ID.
                        if (treeView1.SelectedNode == treeView1.Nodes[0])
                        {
                            mainMenu.AppendString(200, "&Structure");
                            mainMenu.AppendString(201, "S&urface");
                            mainMenu.AppendString(202, "&Foliage");
                        }
                        else
                        {
                            TreeNode tns = treeView1.SelectedNode;
                            while (tns.Parent != treeView1.Nodes[0]) tns = tns.Parent;

                            // tns.Parent is the first root here. Its children at positions 0, 1
                            // and 2 are Structures, Surfaces and Foliage, as Load created them.
                            if (tns.Parent.Nodes[0] == tns)
                            {
                                mainMenu.AppendString(200, "&Structure");
                                MenuPick = 200;
                                rightClicked = true;
                            }
                            else if (tns.Parent.Nodes[1] == tns)
                            {
                                mainMenu.AppendString(201, "S&urface");
                                MenuPick = 201;
                                rightClicked = true;
                            }
                            else if (tns.Parent.Nodes[2] == tns)
                            {
                                mainMenu.AppendString(202, "&Foliage");
                                MenuPick = 202;
                                rightClicked = true;
                            }
                            else
                            {
                                return;
                            }
                        }

                        mainMenu.AppendSeparator();
                        mainMenu.AppendString(0, "&Cancel");

                        System.Drawing.Point clickPoint = Cursor.Position;

                        // From the toolbar the popup is always shown, even with a preselected
                        // category. From the right-click menu a preselected category skips it. On
                        // the first root rightClicked stays false, so the popup is shown either
                        // way.
                        if (!pFromMenu) rightClicked = false; //from the toolbar, always show the menu.
                        if (!rightClicked)
                        {
                            // Returns the ID of the chosen entry. Cancel is 0, which reaches the
                            // final else and adds nothing.
                            MenuPick = mainMenu.TrackPopupMenu(clickPoint, this);
                        }
                        mainMenu.DestroyMenu();

                        // IDs 200, 201 and 202 each choose a child index (0, 1, 2) of the first
                        // root, a TYPE and a concrete subclass. tn moves from the root to that
                        // category node.
                        Clearance.StructureSurface.TYPE type = Clearance.StructureSurface.TYPE.Surface;
                        string nm = string.Empty;
                        Clearance.StructureSurface ss = null;
                        if (MenuPick == 200)
                        {
                            tn = tn.Nodes[0];
                            type = Clearance.StructureSurface.TYPE.Structure;
                            nm = "New Structure";
                            ss = new Clearance.Structure();
                        }
                        else if (MenuPick == 201)
                        {
                            tn = tn.Nodes[1];
                            type = Clearance.StructureSurface.TYPE.Surface;
                            nm = "New Surface";
                            ss = new Clearance.Surface();
                        }
                        else if (MenuPick == 202)
                        {
                            tn = tn.Nodes[2];
                            type = Clearance.StructureSurface.TYPE.Foliage;
                            nm = "New Foliage";
                            ss = new Clearance.Foliage();
                        }
                        else
                        {
                            return;
                        }

                        // Set only after a valid pick, so cancelling the popup leaves the flag
                        // unchanged.
                        cDirty = true;

                        ss.cType = type;
                        ss.cName = nm;
                        TreeNode tn2 = tn.Nodes.Add(ss.cName);
                        tn2.Tag = ss;
                        propertyGrid1.SelectedObject = tn2.Tag;
                        MoveSplitter(propertyGrid1, cGridSplit);


                        // Selecting the new node raises AfterSelect, which enables Delete and sets
                        // the grid and splitter again.
                        treeView1.SelectedNode = tn2;

                        // Added to the global list right away, so the item is live for the rest of
                        // the program before any save.
                        OBRAVOClearance.gClearance.cSurfaceDefinitions.Add(ss);

                        break;


                    case 1:

                        cDirty = true;

                        Clearance.ClearanceGroup cg = new Clearance.ClearanceGroup();
                        cg.Name = "New Clearance Group";
                        TreeNode tn1 = tn.Nodes.Add(cg.Name);
                        tn1.Tag = cg;
                        propertyGrid1.SelectedObject = tn1.Tag;
                        MoveSplitter(propertyGrid1, cGridSplit);

                        treeView1.SelectedNode = tn1;

                        OBRAVOClearance.gClearance.cClearanceGroups.Add(cg);

                        break;


                    case 2:

                        cDirty = true;
                        // Rules come from the Clearance.NewRule factory rather than a constructor.
                        Clearance.Rule rule = Clearance.NewRule();

                        rule.Name = "New Clearance Rule";
                        TreeNode tn3 = tn.Nodes.Add(rule.Name);
                        tn3.Tag = rule;
                        propertyGrid1.SelectedObject = tn3.Tag;
                        MoveSplitter(propertyGrid1, cGridSplit);


                        treeView1.SelectedNode = tn3;

                        OBRAVOClearance.gClearance.cRules.Add(rule);

                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above is logged and not rethrown. Steps already
                // done before the throw, such as an added node, stay in place.
                OBRAVOMain.LogException(ex);
            }
        }

        /// <summary>
        /// Uses reflection to read PropertyGrid's non-public field "gridView" and call its
        /// non-public MoveSplitterTo with x pixels. If the framework lacks those members,
        /// InvokeMember throws, or the second call fails on a null target.
        /// </summary>
        private void MoveSplitter(PropertyGrid propertyGrid, int x)
        {
            object edit = typeof(PropertyGrid).
                        InvokeMember("gridView",
                                        BindingFlags.NonPublic |
                                        BindingFlags.Instance |
                                        BindingFlags.GetField,
                                        null, propertyGrid, null);

            edit.GetType().
                        InvokeMember("MoveSplitterTo",
                                       BindingFlags.NonPublic |
                                       BindingFlags.Instance |
                                       BindingFlags.InvokeMethod,
                                       null,
                                       edit,
                                       new object[] { x });
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The tree label is copied again from the edited object's name, so renames appear at once.
        /// Any property change marks the form dirty, not just a rename.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            cDirty = true;
            if (treeView1.SelectedNode.Tag is Clearance.StructureSurface)
            {
                treeView1.SelectedNode.Text = ((Clearance.StructureSurface)treeView1.SelectedNode.Tag).cName;
            }
            else if (treeView1.SelectedNode.Tag is Clearance.ClearanceGroup)
            {
                treeView1.SelectedNode.Text = ((Clearance.ClearanceGroup)treeView1.SelectedNode.Tag).Name;
            }
            else if (treeView1.SelectedNode.Tag is Clearance.Rule)
            {
                treeView1.SelectedNode.Text = ((Clearance.Rule)treeView1.SelectedNode.Tag).Name;
            }
        }

        /// <summary>
        /// When edits are unsaved, any answer other than Yes cancels the close.
        /// </summary>
        private void ClearanceRulesEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (cDirty)
            {
                if (OBRAVOWarningPrompt.Show("You have unsaved edits, are you sure you want to close?", "Not Saved",
                    MessageBoxButtons.YesNo, OBRAVOWarningPrompt.MESSAGE_ID.Unsaved_Clearance_Edits, DialogResult.Yes) != DialogResult.Yes)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// A right-click first selects the node under the cursor, so DoAdd and delete act on it.
        /// Clicking empty space clears the selection and shows no menu.
        /// </summary>
        private void treeView1_MouseUp(object sender, MouseEventArgs e)
        {

            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                TreeNode tn = treeView1.GetNodeAt(e.Location);
                treeView1.SelectedNode = tn;

                if (tn == null) return;


                OBRAVOPopupMenu mainMenu = new OBRAVOPopupMenu();

                string AddString = "&Add";

                mainMenu.AppendString(200, AddString);
                // Delete is offered only for item nodes, not for the three roots or the three
                // categories under the first root.
                if ( (!treeView1.Nodes[0].Nodes.Contains(tn)) &&
                     (!treeView1.Nodes.Contains(tn)) )
                {
                    mainMenu.AppendString(201, "&Delete");
                }

                mainMenu.AppendSeparator();
                mainMenu.AppendString(0, "&Cancel");
                Point clickPoint = Cursor.Position;

                int MenuPick = mainMenu.TrackPopupMenu(clickPoint, this);
                mainMenu.DestroyMenu();

                if (MenuPick == 200)
                {
                    // Passing true lets a right-click on a category or an item skip the type popup
                    // in DoAdd.
                    DoAdd(true);
                    return;
                }
                else if (MenuPick == 201)
                {
                    buttonDelete_Click(this, new EventArgs());
                }

            }


        }

        /// <summary>
        /// Roots are ignored, and other nodes are handled by their Tag type. Category nodes have a
        /// null Tag, so no branch matches them. After a Yes, the node is removed, then the same
        /// object is removed from its global list by reference.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            TreeNode tn = treeView1.SelectedNode;

            string Msg = System.Environment.NewLine + "Deleting this item may invalidate" + System.Environment.NewLine + "existing clearance elements or rules!";
            if (!treeView1.Nodes.Contains(tn))
            {
                if (tn.Tag is Clearance.Rule)
                {
                    if (OBRAVOWarningPrompt.Show("Delete selected Rule / Violation?" + Msg, "Delete", 
                        MessageBoxButtons.YesNo, OBRAVOWarningPrompt.MESSAGE_ID.Delete_Clearance_Rule_Warning, DialogResult.Yes) ==
                        System.Windows.Forms.DialogResult.Yes)
                    {
                        cDirty = true;
                        tn.Parent.Nodes.Remove(tn);
                        OBRAVOClearance.gClearance.cRules.Remove((Clearance.Rule)tn.Tag);

                        // The grid is cleared because the removed object no longer belongs to the
                        // configuration.
                        propertyGrid1.SelectedObject = null;
                        MoveSplitter(propertyGrid1, cGridSplit);
                    }

                }
                else if (tn.Tag is Clearance.StructureSurface)
                {
                    if (OBRAVOWarningPrompt.Show("Delete selected Structure / Surface / Foliage item?" + Msg, "Delete",
                        MessageBoxButtons.YesNo, OBRAVOWarningPrompt.MESSAGE_ID.Delete_Clearance_Surface_Warning, DialogResult.Yes) ==
                        System.Windows.Forms.DialogResult.Yes)
                    {
                        cDirty = true;
                        tn.Parent.Nodes.Remove(tn);
                        OBRAVOClearance.gClearance.cSurfaceDefinitions.Remove((Clearance.StructureSurface)tn.Tag);

                        propertyGrid1.SelectedObject = null;
                        MoveSplitter(propertyGrid1, cGridSplit);
                    }
                }
                else if (tn.Tag is Clearance.ClearanceGroup)
                {
                    if (OBRAVOWarningPrompt.Show("Delete selected Clearance Group?" + Msg, "Delete",
                        MessageBoxButtons.YesNo, OBRAVOWarningPrompt.MESSAGE_ID.Delete_Clearance_Group_Warning, DialogResult.Yes) ==
                        System.Windows.Forms.DialogResult.Yes)
                    {
                        cDirty = true;
                        tn.Parent.Nodes.Remove(tn);
                        OBRAVOClearance.gClearance.cClearanceGroups.Remove((Clearance.ClearanceGroup)tn.Tag);

                        propertyGrid1.SelectedObject = null;
                        MoveSplitter(propertyGrid1, cGridSplit);
                    }
                }

            }

        }

        /// <summary>
        /// Shows the report modally in a MigraDocReportForm placed by the main form and disposed by
        /// the using block. A full garbage collection and finalizer wait follow once it closes.
        /// </summary>
        public void ShowReport()
        {
            using (MigraDocReportForm f = new MigraDocReportForm(BuildReport(), "Clearance Rules", cOBRAVOMain, null))
            {

                cOBRAVOMain.SetToolFormPosition(f);
                f.ShowDialog();
            }

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Adds the standard header, then a centred paragraph with a blue top border 0.025 inch
        /// wide. The rest of the content comes from gClearance.DumpToMigraDoc, which receives that
        /// paragraph.
        /// </summary>
        public MigraDocCore.DocumentObjectModel.Document BuildReport()
        {
            MigraDocCore.DocumentObjectModel.Document doc = new MigraDocCore.DocumentObjectModel.Document();

            cOBRAVOMain.BuildStandardReportHeader(doc, "Clearance Analysis Rules", false);

            Paragraph Param = doc.LastSection.AddParagraph("\n");
            Param.Format.Borders.Top.Color = MigraDocCore.DocumentObjectModel.Colors.Blue;
            Param.Format.Borders.Top.Width = new MigraDocCore.DocumentObjectModel.Unit(0.025, MigraDocCore.DocumentObjectModel.UnitType.Inch);
            Param.Format.Alignment = MigraDocCore.DocumentObjectModel.ParagraphAlignment.Center;

            OBRAVOClearance.gClearance.DumpToMigraDoc(Param);

            return doc;
        }

        /// <summary>
        /// The report reads the in-memory configuration, so unsaved edits appear in it.
        /// </summary>
        private void rulesReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowReport();
        }
    }
}
