/*
 * Shows one catalog as a dockable tree, where each TreeNode's Tag holds the PPLElement it displays
 * (folders, poles, spans, load cases and so on). Edits arrive through drag and drop, the context
 * menu built in DoMenu, the toolbar buttons and in-place label edits. Each edit changes the
 * element model (Parent and Children) and the matching tree nodes in step, then sets HasChanged on
 * the nearest enclosing PPLCatalogFolder. Permissions come from PPLGridPanel.cUserLevelCurrent: a
 * level of 10 or below blocks editing, and 100 or above lifts the master-catalog lock checked by
 * MasterCatalog. Expansion flags are copied between nodes and elements by SaveExpansionState and
 * RestoreExpansionState, and a shared static, PPLMain.gDraggingElement, carries the dragged
 * element from ItemDrag to DragOver and DragDrop. The form can also write its contents to per-type
 * CSV files in the temp folder and warn when a catalog grows past size limits kept in the
 * registry.
 */
using System;
using System.Collections.Generic;//ContainsKey
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using LanteRio;
using System.Data.SqlClient;
using PPLRegistry = Microsoft.Win32;
using System.IO;
using System.Text;
using WeifenLuo.WinFormsUI.Docking;

namespace LanlaNex
{
    /// <summary>
    /// One instance per catalog window; the catalog manager's cCatalogs list holds these forms so
    /// that AfterSelect can clear the selection in the others.
    /// </summary>
    public class PPLCatalogForm : DockContent
    {
        /// <summary>
        /// Main application form, used for the schema, the icon list, permission checks
        /// (AllowEditOperation), preview and new-pole actions, and the catalog manager; it is
        /// assigned after InitializeComponent but before UpdateButtons, which needs it.
        /// </summary>
        public PPLMain cPPLMain;

        /// <summary>
        /// Decides which folder icon SetImageIndexes applies and which rule catalog_DragOver uses
        /// to accept drops into folders.
        /// </summary>
        public enum CATALOG_TYPE { MASTER, USER }

        public PPLCatalogForm.CATALOG_TYPE cCatalogType = CATALOG_TYPE.USER;
        /// <summary>
        /// File path handed out as a FileDrop when the root node is dragged out of the tree.
        /// </summary>
        public string cCatalogPath = string.Empty;

        public PPLGroundLine CurrentGroundline;
        /// <summary>
        /// Returned by GetPersistString as this window's identity in the saved docking layout.
        /// </summary>
        public Guid cGuid;

        public string cExpansionStatePath = string.Empty;

        /// <summary>
        /// Starts true and can only be set to false, either by an "Enabled" registry value of "No"
        /// or by the user declining further warnings; after that WarnCatalogSize returns without
        /// counting.
        /// </summary>
        private bool cWarnCatalogSize = true;

        /// <summary>
        /// The tip control's DisplayedElement records what the popup is showing; the code treats
        /// null as "popup hidden" and clears it whenever it closes the popup.
        /// </summary>
        private InfoTipControl cInfoTip;
        private Popup cInfoTipPopup;

        /// <summary>
        /// True while the Preview split button's drop-down is open, so a click on the button part
        /// is ignored.
        /// </summary>
        private bool cPreviewMenuActive = false;

        public PPLElement cRootElement;

        /// <summary>
        /// In viewer mode none of the tree's edit, drag, context-menu or mouse handlers are
        /// attached, so the tree is browse-only and no info tips appear.
        /// </summary>
        public PPLCatalogForm(PPLMain pPPLMain)
        {
            InitializeComponent();
            if (!pPPLMain.ViewerMode)
            {
                pplTreeBase1.AllowDrop = true;
                pplTreeBase1.HideSelection = false;
                pplTreeBase1.LabelEdit = true;
                pplTreeBase1.NodeMouseDoubleClick += pplTreeBase1_NodeMouseDoubleClick;
                pplTreeBase1.AfterCollapse += pplTreeBase1_AfterCollapse;
                pplTreeBase1.AfterLabelEdit += pplTreeBase1_AfterLabelEdit;
                pplTreeBase1.ShowContextMenu += pplTreeBase1_ShowContextMenu;
                pplTreeBase1.DragDrop += pplTreeBase1_DragDrop;
                pplTreeBase1.AfterSelect += pplTreeBase1_AfterSelect;
                pplTreeBase1.MouseMove += pplTreeBase1_MouseMove;
                pplTreeBase1.DragEnter += pplTreeBase1_DragEnter;
                pplTreeBase1.ItemDrag += pplTreeBase1_ItemDrag;
                pplTreeBase1.DragOver += catalog_DragOver;
                pplTreeBase1.MouseLeave += pplTreeBase1_MouseLeave;
            }

            // The popup is set not to close on its own and not to take focus, so it stays up until
            // MouseMove, MouseLeave or DoMenu closes it, and keyboard focus stays with the tree.
            cInfoTip = new InfoTipControl();
            cInfoTipPopup = new Popup(cInfoTip);
            cInfoTipPopup.AutoClose = false;
            cInfoTipPopup.FocusOnOpen = false;
            cInfoTipPopup.ShowingAnimation = PopupAnimations.Blend;
            cInfoTipPopup.HidingAnimation = PopupAnimations.Blend;

            cPPLMain = pPPLMain;

            pplTreeBase1.ImageList = cPPLMain.IconImageList;
            pplTreeBase1.ItemHeight = 15;
            // Sets the toolbar's initial enabled and visible state before anything is selected.
            UpdateButtons();
        }

        /// <summary>
        /// DockContent uses this string to match this window to its saved docking layout, so it
        /// must stay stable for a given catalog.
        /// </summary>
        protected override string GetPersistString()
        {
            return cGuid.ToString();
        }

        /// <summary>
        /// Depth-first search that compares each node's Tag with pElem by reference and returns the
        /// first match; it returns null when no node in the subtree holds that element.
        /// </summary>
        private TreeNode FindTreeNode(PPLElement pElem, TreeNodeCollection pNodes)
        {
            foreach (TreeNode tn in pNodes)
            {
                if ((PPLElement)tn.Tag == pElem)
                {
                    return tn;
                }
                TreeNode x = FindTreeNode(pElem, tn.Nodes);
                if (x != null)
                {
                    return x;
                }
            }
            return null;
        }

        /// <summary>
        /// Copies each node's IsExpanded into its element's TreeNodeExpanded, recursing through all
        /// descendants, so that RestoreExpansionState can reapply the state later to nodes built
        /// from the same elements.
        /// </summary>
        public void SaveExpansionState(TreeNode pNode)
        {
            PPLElement xElem = (PPLElement)pNode.Tag;
            // Nodes without an element are skipped, but their children are still visited.
            if (xElem != null)
            {
                xElem.TreeNodeExpanded = pNode.IsExpanded;
            }

            foreach (TreeNode child in pNode.Nodes)
            {
                SaveExpansionState(child);
            }
        }

        /// <summary>
        /// Saves expansion flags for every root node of this catalog's tree.
        /// </summary>
        public void SaveExpansionState()
        {
            foreach (TreeNode tn in pplTreeBase1.Nodes)
            {
                SaveExpansionState(tn);
            }
        }

        /// <summary>
        /// Expands or collapses each node to match its element's TreeNodeExpanded flag,
        /// recursively; nodes whose Tag is null keep their current state, but their children are
        /// still processed.
        /// </summary>
        public void RestoreExpansionState(TreeNode pNode)
        {
            PPLElement xElem = (PPLElement)pNode.Tag;
            if (xElem != null)
            {
                if (xElem.TreeNodeExpanded)
                {
                    pNode.Expand();
                }
                else
                {
                    pNode.Collapse();
                }
            }

            foreach (TreeNode child in pNode.Nodes)
            {
                RestoreExpansionState(child);
            }
        }

        /// <summary>
        /// Applies each folder's stored cImageIndex to both the normal and selected icon,
        /// recursively; the icons of non-folder nodes are left unchanged.
        /// </summary>
        public void SetIcons(TreeNode pNode)
        {
            if (pNode.Tag is PPLCatalogFolder)
            {
                PPLCatalogFolder xFolder = pNode.Tag as PPLCatalogFolder;
                pNode.ImageIndex = xFolder.cImageIndex;
                pNode.SelectedImageIndex = xFolder.cImageIndex;
            }

            foreach (TreeNode child in pNode.Nodes)
            {
                SetIcons(child);
            }
        }

        /// <summary>
        /// Reapplies saved expansion flags to every root node; NewFolder sets the flags it needs
        /// before nodes are built so that this call opens the new branch.
        /// </summary>
        public void RestoreExpansionState()
        {
            foreach (TreeNode tn in pplTreeBase1.Nodes)
            {
                RestoreExpansionState(tn);
            }
        }

        /// <summary>
        /// Looks only at SelectedNode, not at the multi-selection list, and returns its element or
        /// null when nothing is selected.
        /// </summary>
        public PPLElement GetSelectedElement()
        {
            PPLElement xResult = null;
            if (pplTreeBase1.SelectedNode != null)
            {
                if (pplTreeBase1.SelectedNode.Tag != null)
                {
                    PPLElement xElem = (PPLElement)pplTreeBase1.SelectedNode.Tag;
                    if (xElem != null)
                    {
                        xResult = xElem;
                    }
                }
            }
            return xResult;
        }

        /// <summary>
        /// Starts a drag for exactly one selected, non-ground-line element. Dragging the root node
        /// exports the whole catalog file, while dragging any other node publishes its element
        /// through PPLMain.gDraggingElement for the duration of the drag.
        /// </summary>
        private void pplTreeBase1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode tn = (TreeNode)e.Item;

            if (!(tn.Tag is PPLElement))
            {
                return;
            }
            if (tn.Tag is PPLGroundLine)
            {
                return;
            }
            if (pplTreeBase1.SelectedNodes.Count != 1)
            {
                return;
            }
            // Cleared first so that an early return below leaves no stale element for
            // catalog_DragOver to act on.
            PPLMain.gDraggingElement = null;

            // The root node stands for the whole catalog: the catalogs are saved first so the file
            // on disk is current, then its path is offered as a file drop, the same .pplc form
            // that catalog_DragOver and DragDrop accept for import.
            if (tn.Parent == null)
            {
                cPPLMain.SaveCatalogs();
                String[] xStringArray = new string[1] { cCatalogPath };
                DataObject xDataObject = new DataObject(DataFormats.FileDrop, xStringArray);  
                DoDragDrop(xDataObject, DragDropEffects.Copy);
                return;
            }

            PPLMain.gDraggingElement = (PPLElement)tn.Tag;
            // For a user below admin level, a span sitting directly in a master-catalog folder is
            // dragged as a copy, so the drop target never receives the master catalog's own
            // instance.
            if (MasterCatalog(PPLMain.gDraggingElement))
            {
                if (PPLMain.gDraggingElement is PPLSpan && PPLMain.gDraggingElement.Parent is PPLCatalogFolder)
                {
                    PPLMain.gDraggingElement = PPLMain.gDraggingElement.CopyElement();
                }
            }
    
            cPPLMain.DragElementAsDataItem(this, PPLMain.gDraggingElement);
            // Reset after the drag call returns so later DragOver events see no element and refuse
            // the drop.
            PPLMain.gDraggingElement = null;
        }

        private void pplTreeBase1_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = cPPLMain.DoDragEnterElementOrFolder(e);
        }

        /// <summary>
        /// True when pNode2 is pNode1 itself or one of its ancestors, found by walking up the
        /// Parent chain until it reaches null.
        /// </summary>
        private bool SubitemOf(TreeNode pNode1, TreeNode pNode2)
        {
            for (TreeNode xNode = pNode1; xNode != null; xNode = xNode.Parent)
            {
                if (xNode == pNode2)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only for two different non-root nodes where pNode2 is in pNode1's parent's child
        /// collection; a null node or a root node gives false.
        /// </summary>
        private bool SiblingOf(TreeNode pNode1, TreeNode pNode2)
        {
            if (pNode1 == null)
            {
                return false;
            }
            if (pNode2 == null)
            {
                return false;
            }
            if (pNode1 == pNode2)
            {
                return false;
            }
            if (pNode1.Parent == null)
            {
                return false;
            }
            if (pNode2.Parent == null)
            {
                return false;
            }
            return pNode1.Parent.Nodes.Contains(pNode2);
        }

        /// <summary>
        /// Decides the drop effect shown while dragging over the tree. A user level of 10 or below
        /// never accepts a drop, and a single .pplc file from outside is accepted as a copy.
        /// Otherwise the drop needs a dragged element and a folder under the cursor whose legal
        /// children include that element's type. A master catalog folder accepts it only at level
        /// 100 or above, and a user catalog folder accepts it at any level above 10.
        /// </summary>
        private void catalog_DragOver(object sender, DragEventArgs e)
        {
            if (PPLGridPanel.cUserLevelCurrent <= 10)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                //Catalog Import From External Location
                string[] xNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Only a single-file drop is treated as a catalog import; several files fall
                // through to the element checks and are refused there, because no element is being
                // dragged.
                if (xNames.Length == 1)
                {
                    // The extension test is trimmed and case-insensitive, so " Poles.pplc" and
                    // "POLES.PPLC" are both accepted.
                    if (xNames[0].Trim().ToUpper().EndsWith(".PPLC"))
                    {
                        e.Effect = DragDropEffects.Copy;
                        return;
                    }
                }
            }

            if (PPLMain.gDraggingElement == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // Drag coordinates are in screen space and must be converted to client space before
            // GetNodeAt can find the node under the cursor.
            Point pt = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));

            if (sender == null)
            {
                return;
            }
            if (!(sender is TreeView))
            {
                return;
            }
            TreeNode xOverNode = ((TreeView)sender).GetNodeAt(pt);
            if (xOverNode == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            if (xOverNode.Tag is PPLCatalogFolder)
            {
                if (!(xOverNode.Tag as PPLCatalogFolder).LegalChildren_Contains(PPLMain.gDraggingElement.GetType()))
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                // In a master catalog with a level between 11 and 99 this branch sets nothing and
                // falls through to the final None.
                if (cCatalogType == CATALOG_TYPE.MASTER)
                {
                    if (PPLGridPanel.cUserLevelCurrent >= 100)
                    {
                        e.Effect = DragDropEffects.Copy;
                        return;
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
            }
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Completes a drop: a single .pplc file is registered with the catalog manager, and a
        /// dragged element dropped on a legal folder is offered through a small menu and, if
        /// confirmed, added to that folder as a copy. Any exception in the element path is reported
        /// in a message box rather than propagated.
        /// </summary>
        private void pplTreeBase1_DragDrop(object sender, DragEventArgs e)
        {
            //Check for catalog drop
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                //Catalog Import From External Location
                string[] xNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (xNames.Length == 1)
                {
                    if (xNames[0].Trim().ToUpper().EndsWith(".PPLC"))
                    {
                        // The file import path returns right after registering the catalog and
                        // never touches the tree under the cursor.
                        cPPLMain.cCatalogManager.AddCatalog(xNames[0]);
                        return;
                    }
                }
            }

            //See what is being dragging
            try
            {
                Point Pt = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
                TreeNode xOverNode = ((TreeView)sender).GetNodeAt(Pt);

                if (!(xOverNode.Tag is PPLCatalogFolder))
                {
                    return;
                }
                PPLCatalogFolder xFolderOver = (PPLCatalogFolder)xOverNode.Tag;
               
                if (PPLMain.gDraggingElement == null)
                {
                    return;
                }
                // Dropping a folder onto itself is ignored.
                if (xFolderOver == PPLMain.gDraggingElement)
                {
                    return;
                }
                if (xFolderOver.LegalChildren_Contains(PPLMain.gDraggingElement.GetType()))
                {
                    // The menu returns 100 for "Add Copy to Folder" and 0 for Cancel; only 100
                    // adds anything.
                    PPLPopupMenu xMenu = new PPLPopupMenu();

                    xMenu.AppendString(100, "&Add Copy to Folder");
                    xMenu.AppendSeparator();
                    xMenu.AppendString(0, "&Cancel");
                    Point ppp = Cursor.Position;
                    if (xMenu.TrackPopupMenu(ppp, this) == 100)
                    {
                        // The copy is made before any adjustment, so the element on its source
                        // (for example a pole in the inventory) is never modified.
                        PPLElement xElem = PPLMain.gDraggingElement.CopyElement();

                        // Reads the shared static once into a local so that every check below
                        // works on the same reference.
                        var x = PPLMain.gDraggingElement; //Multithread issue
                        // Applies only when the source's parent is a single pole; elements on a
                        // PPLMultiPoleStructure keep their CoordinateZ as it is.
                        if (x != null && x.Parent != null && x.Parent is PPLPole && !(x.Parent is PPLMultiPoleStructure))
                        {
                            //Dragging from a pole
                            PPLPole xParent = x.Parent as PPLPole;

                            int xIndex;
                            if (x.Object.cAttrIndexes.TryGetValue("CoordinateZ", out xIndex))
                            {
                                var xAttr = x.Object.cAttributes[xIndex];
                                // Only for a CoordinateZ stored as height from the butt, the
                                // copy's value is reduced by the pole's SettingDepth; for example
                                // 480 minus 72 gives 408 on the copy.
                                if (xAttr.cDisplayUnits == PPLGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS
                                    || xAttr.cDisplayUnits == PPLGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_FROM_GL_in_INCHES_or_CENTIMETERS)
                                {
                                    xElem.CoordinateZ -= xParent.SettingDepth;
                                }
                            }
                        }
                        
                        
                        // The model is linked first (Children and Parent), then the node subtree
                        // is built, then this catalog's folder icons and the saved expansion flags
                        // are applied to the target folder's branch.
                        xFolderOver.Children.Add(xElem);
                        xElem.Parent = xFolderOver;
                        xElem.BuildTreeView(xOverNode.Nodes, PPLElement.DISPLAY_NAME_MODE.CATALOG, cPPLMain);
                        SetImageIndexes(xOverNode);
                        RestoreExpansionState(xOverNode);
                    }
                }
            }
            catch (Exception ex)
            {
                PPLMessageBox.Show("There was a problem: " + ex.Message + "\nPlease contact support if this error continues.", "Error");
            }
        }
        
        /// <summary>
        /// Sets both the stored cImageIndex and the node icons of every folder in the subtree to
        /// the master or user folder icon, chosen by cCatalogType, so folders copied in take on
        /// this catalog's kind.
        /// </summary>
        private void SetImageIndexes(TreeNode pNode)
        {
            if (pNode.Tag is PPLCatalogFolder)
            {
                if (cCatalogType == CATALOG_TYPE.MASTER)
                {
                    (pNode.Tag as PPLCatalogFolder).cImageIndex = ((int)PPLElement.IMAGE_INDEX.TreeIcon_master_folder);
                    pNode.ImageIndex = ((int)PPLElement.IMAGE_INDEX.TreeIcon_master_folder);
                    pNode.SelectedImageIndex = ((int)PPLElement.IMAGE_INDEX.TreeIcon_master_folder);
                }
                else
                {
                    (pNode.Tag as PPLCatalogFolder).cImageIndex = ((int)PPLElement.IMAGE_INDEX.TreeIcon_user_folder);
                    pNode.ImageIndex = ((int)PPLElement.IMAGE_INDEX.TreeIcon_user_folder);
                    pNode.SelectedImageIndex = ((int)PPLElement.IMAGE_INDEX.TreeIcon_user_folder);
                }
            }

            foreach (TreeNode child in pNode.Nodes)
            {
                SetImageIndexes(child);
            }
        }

        /// <summary>
        /// Reads the warning settings from the current user's registry (Enabled, MasterLimit,
        /// UserLimit), creating them with defaults of "Yes" and 10000 when the key is missing, then
        /// counts the nodes under each root and shows one combined warning for the roots that go
        /// over their limit.
        /// </summary>
        public void WarnCatalogSize()
        {
            int xMasterLimit = 10000;
            int xUserLimit = 10000;

            string xRoot = PPLMain.cRegistryBase + "CatalogSizeWarning";
            string xEnabledValueName = "Enabled";
            string xMasterLimitValueName = "MasterLimit";
            string xUserLimitValueName = "UserLimit";

            PPLMain.PPLRegistry.RegistryKey xRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(xRoot);

            // When the key is first created, the default limits of 10000 apply for this call and
            // cWarnCatalogSize keeps its current value.
            if (xRegKey == null)
            {
                //Set up defaults
                try
                {
                    xRegKey = PPLMain.PPLRegistry.Registry.CurrentUser.CreateSubKey(xRoot);
                    xRegKey.SetValue(xEnabledValueName, "Yes");
                    xRegKey.SetValue(xMasterLimitValueName, xMasterLimit);
                    xRegKey.SetValue(xUserLimitValueName, xUserLimit);
                }
                catch (Exception ex)
                {
                    PPLMain.LogException(ex);
                }
            }
            else
            {
                //Get From Registry
                object xResult = xRegKey.GetValue(xEnabledValueName);
                if (xResult != null)
                {
                    // Only the exact string "No" turns warnings off; any other value, or a missing
                    // value, leaves them on.
                    if (xResult.ToString() == "No")
                    {
                        cWarnCatalogSize = false;
                    }
                }

                xResult = xRegKey.GetValue(xMasterLimitValueName);
                if (xResult != null)
                {
                    try
                    {
                        // A value that cannot be converted to an int falls back to 10000 instead
                        // of failing.
                        xMasterLimit = Convert.ToInt32(xResult);
                    }
                    catch
                    {
                        xMasterLimit = 10000;
                    }
                }

                xResult = xRegKey.GetValue(xUserLimitValueName);
                if (xResult != null)
                {
                    try
                    {
                        xUserLimit = Convert.ToInt32(xResult);
                    }
                    catch
                    {
                        xUserLimit = 10000;
                    }
                }
            }

            if (!cWarnCatalogSize)
            {
                return;
            }

            int xCounter = 0;
            StringBuilder xMessage = new StringBuilder();
            bool xWarn = false;

            // The first root is checked against the master limit and every later root against the
            // user limit, so the root order in the tree must put the master catalog first.
            foreach (TreeNode tn in pplTreeBase1.Nodes)
            {
                PPLMain.DebugAssert(tn.Tag is PPLElement, "Assert Fails", "WarnCatalogSize", 463);
                int xDepth = Depth(tn);
                // && binds tighter than ||, so this reads as (first root and over master limit) or
                // (later root and over user limit); with limits of 10000, a second root with 12000
                // nodes triggers and a first root with 9000 does not.
                if (xCounter == 0 && xDepth > xMasterLimit || xCounter > 0 && xDepth > xUserLimit)
                {
                    xWarn = true;
                    xMessage.Append("Your ");
                    if (xCounter == 0)
                    {
                        xMessage.Append("Master ");
                    }
                    else
                    {
                        xMessage.Append("User ");
                    }
                    xMessage.Append("Catalog has become very large  (");
                    xMessage.Append(xDepth.ToString());
                    xMessage.AppendLine(" items)");
                }
                xCounter++;
            }
            if (xWarn)
            {
                xMessage.AppendLine("");
                xMessage.AppendLine("This may negatively impact the performance and stability of O-Calc® Pro.");
                xMessage.AppendLine("");
                xMessage.AppendLine("Please consider removing items that are no longer needed from your catalog.");
                xMessage.AppendLine("");
                xMessage.AppendLine("Continue receiving this message for this session?");
                // Answering No sets cWarnCatalogSize to false, which silences the warning for the
                // rest of this form's lifetime whatever the registry says.
                if (PPLMessageBox.Show(xMessage.ToString(), "Catalog Size Warning", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    cWarnCatalogSize = false;
                }
            }
        }

        /// <summary>
        /// Counts a node plus all its descendants; for example a root with three children that each
        /// have two children gives 1 + 3 × (1 + 2) = 10.
        /// </summary>
        private int Depth(TreeNode pTn)
        {
            int xResult = 1;
            foreach (TreeNode tn in pTn.Nodes)
            {
                xResult += Depth(tn);
            }
            return xResult;
        }

        /// <summary>
        /// Sets the given icon on folder nodes only, recursively, without changing the folders'
        /// stored cImageIndex, unlike SetImageIndexes.
        /// </summary>
        private void SetFolderImages(TreeNode pNode, int pImageIndex)
        {
            if (pNode.Tag is PPLCatalogFolder)
            {
                pNode.ImageIndex = pImageIndex;
                pNode.SelectedImageIndex = pImageIndex;
            }
            foreach (TreeNode child in pNode.Nodes)
            {
                SetFolderImages(child, pImageIndex);
            }
        }
        
        /// <summary>
        /// Answers whether an element is locked master content for this user. It returns false for
        /// null and for users at level 100 or above. Otherwise it walks up the Parent chain to the
        /// nearest folder and reports whether that folder shows the master folder icon.
        /// </summary>
        private bool MasterCatalog(PPLElement pElem)
        {
            if (pElem == null)
            {
                return false;
            }
            if (PPLGridPanel.cUserLevelCurrent >= 100)
            {
                return false;
            }
            if (pElem is PPLCatalogFolder)
            {
                return pElem.ImageIndex(cPPLMain, PPLElement.DISPLAY_NAME_MODE.CATALOG) == ((int)PPLElement.IMAGE_INDEX.TreeIcon_master_folder);
            }
            else
            {
                return MasterCatalog(pElem.Parent);
            }
        }

        /// <summary>
        /// Same walk as MasterCatalog but without the admin exemption, so it reports master-catalog
        /// membership whatever the user level.
        /// </summary>
        private bool InMasterCatalog(PPLElement pElem)
        {
            if (pElem == null)
            {
                return false;
            }
            if (pElem is PPLCatalogFolder)
            {
                return pElem.ImageIndex(cPPLMain, PPLElement.DISPLAY_NAME_MODE.CATALOG) == ((int)PPLElement.IMAGE_INDEX.TreeIcon_master_folder);
            }
            else
            {
                return InMasterCatalog(pElem.Parent);
            }
        }

        /// <summary>
        /// Opens the context menu for the node under the mouse, or does nothing if the mouse is
        /// over empty space.
        /// </summary>
        private void pplTreeBase1_ShowContextMenu(MouseEventArgs e)
        {
            TreeNode xOverNode = pplTreeBase1.GetNodeAt(e.Location);
            DoMenu(xOverNode);
        }

        /// <summary>
        /// Builds a native popup menu whose items carry numeric ids, shows it at the cursor, then
        /// dispatches on the chosen id. The ids used are 20 edit, 72 description, 77 tension,
        /// 100–199 add child, 900 remove, 901 add folder, 911 rename folder, 902 and 9022 new pole
        /// or version, 922 preview, 1103 auto-guy default, 9991–9995 move, 31900–31907 default load
        /// case, and 39020–39022 segment actions. Choosing Cancel returns 0, which matches no
        /// branch.
        /// </summary>
        private void DoMenu(TreeNode overNode)
        {
            // Closes any open info tip so it does not sit on top of the menu.
            if (cInfoTip.DisplayedElement != null)
            {
                cInfoTipPopup.Close(); 
                cInfoTip.DisplayedElement = null;
            }

            if (overNode == null)
            {
                return;
            }
            if (!(overNode.Tag is PPLElement))
            {
                return;
            }

            PPLElement elemOver = (PPLElement)overNode.Tag;

            PPLPopupMenu xMenu = new PPLPopupMenu();
            bool xEnableRenameItem = true;
            // Segments get pole actions: with a segmented pole open as the main structure there
            // are three options (add, new version, new pole); otherwise only a new pole built from
            // the segment is offered.
            if (elemOver is PPLSegment)
            {                
                if (cPPLMain.GetMainStructure() is PPLSegmentedPole)
                {
                    if (cPPLMain.AllowEditOperation(PPLMain.EditControlEventArgs.OPERATION.ADD_TO_INVENTORY))
                    {
                        xMenu.AppendString(39021, "&Add Segment to Pole");
                    }

                    if (cPPLMain.AllowEditOperation(PPLMain.EditControlEventArgs.OPERATION.VERSION_POLE))
                    {
                        xMenu.AppendString(39022, "New &Version Using This Segment as Base");
                    }

                    if (cPPLMain.AllowEditOperation(PPLMain.EditControlEventArgs.OPERATION.NEW_POLE_FROM_TEMPLATE))
                    {
                        xMenu.AppendString(39020, "&New Pole Using This Segment as Base");
                    }
                }
                else if (cPPLMain.AllowEditOperation(PPLMain.EditControlEventArgs.OPERATION.NEW_POLE_FROM_TEMPLATE))
                {
                    xMenu.AppendString(39020, "&New Pole Using This Segnment as Base");
                }
                xMenu.AppendSeparator();
            }
            else if (elemOver is PPLPole)
            {
                if (cPPLMain.AllowEditOperation(PPLMain.EditControlEventArgs.OPERATION.PREVIEW_POLE) && !cPPLMain.ViewerMode)
                {
                    xMenu.AppendString(922, "&Preview This Pole");
                }
                xMenu.AppendSeparator();

                // With a pole open, new-pole and new-version go under a "New" submenu that is
                // created only once the first allowed item needs it, so an empty submenu never
                // appears.
                if (cPPLMain.GetPole() != null)
                {
                    PPLPopupMenu xNewMenu = null;                    
                    if (cPPLMain.AllowEditOperation(PPLMain.EditControlEventArgs.OPERATION.NEW_POLE_FROM_TEMPLATE))
                    {
                        if (xNewMenu == null)
                        {
                            xNewMenu = xMenu.MakeSubmenu();
                        }
                        xNewMenu.AppendString(902, "&Pole Using This Pole as Template");
                    }
                    if (cPPLMain.AllowEditOperation(PPLMain.EditControlEventArgs.OPERATION.VERSION_POLE))
                    {
                        if (xNewMenu == null)
                        {
                            xNewMenu = xMenu.MakeSubmenu();
                        }
                        xNewMenu.AppendString(9022, "&Version Using This Pole as Template");
                    }
                    if (xNewMenu != null)
                    {
                        xMenu.AppendPopupMenu(xNewMenu, "&New");
                    }
                }
                else if (cPPLMain.AllowEditOperation(PPLMain.EditControlEventArgs.OPERATION.NEW_POLE_FROM_TEMPLATE))
                {
                    xMenu.AppendString(902, "&New Pole Using This Pole as Template");
                }
                xMenu.AppendSeparator();
            }
            else if (elemOver is PPLEnvironment && PPLGridPanel.cUserLevelCurrent > 10)
            {
                if (InMasterCatalog(elemOver) && elemOver.Parent != null && elemOver.Parent is PPLCatalogFolder)
                {
                    PPLPopupMenu xMenu2 = xMenu.MakeSubmenu();
                    xMenu2.AppendString(31900, "&Wood Pole");
                    xMenu2.AppendString(31901, "&Multi-Pole");
                    xMenu2.AppendString(31902, "&Steel Pole");
                    xMenu2.AppendString(31903, "&Concrete Pole");
                    xMenu2.AppendString(31904, "Com&posite Pole");
                    xMenu2.AppendString(31905, "Se&gmented Pole");
                    xMenu2.AppendString(31906, "&Lattice Structure");
                    xMenu2.AppendString(31907, "&Other");
                    xMenu.AppendPopupMenu(xMenu2, "Set as the &default LoadCase");
                    xMenu.AppendSeparator();
                }
                xEnableRenameItem = (!MasterCatalog(elemOver));
            }
            else if (PPLGridPanel.cUserLevelCurrent > 10)
            {
                try
                {
                    if (elemOver.IsInCatalog())
                    {
                        // Auto-guy is offered for a guy brace that is the only child of an anchor,
                        // or for an anchor whose only child is a guy brace; the 1103 handler
                        // relies on this same shape.
                        if ((elemOver is PPLGuyBrace && elemOver.Parent != null && elemOver.Parent is PPLAnchor && elemOver.Parent.Children.Count == 1)
                            || (elemOver is PPLAnchor && elemOver.Children.Count == 1 && elemOver.Children[0] is PPLGuyBrace)
                            )
                        {                       
                            xMenu.AppendString(1103, "Set as the default \"&Auto-Guy\" assembly"); 
                            xMenu.AppendSeparator();
                        }
                    }
                }
                catch
                {
                    PPLMain.DebugFail("Unexpected error in set auto-guy default", "DoMenu", 665);
                }
                xEnableRenameItem = (!MasterCatalog(elemOver));
            }
            else if (elemOver is PPLCatalogFolder)
            {
                xEnableRenameItem = (!MasterCatalog(elemOver));
            }

            bool xSealed = false;
            // A sealed load case cannot be renamed, edited, described or removed, and it gets no
            // separator after the edit items.
            if (elemOver is PPLEnvironment)
            {
                if (((PPLEnvironment)elemOver).cSealed)
                {
                    xSealed = true;
                    xEnableRenameItem = false;
                }
            }

            // Any span gets the sag/tension option, in any catalog and at any user level.
            if (elemOver is PPLSpan)
            {
                xMenu.AppendString(77, "&Tension Seeded by " + elemOver.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG));
            }

            if (PPLGridPanel.cUserLevelCurrent <= 10)
            {
                xEnableRenameItem = false;
            }

            // Every editing item below (remove, folder items, edit, move, add) is offered only
            // when the element is not locked master content for this user.
            if (!MasterCatalog(elemOver))
            {
                if (xEnableRenameItem)
                {
                    // Root nodes never offer Remove, which also keeps DeleteItem from being called
                    // on an element that has no parent.
                    if (!pplTreeBase1.Nodes.Contains(overNode)) //not root
                    {
                        xMenu.AppendString(900, "&Remove " + elemOver.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG));
                    }
                }

                if (elemOver is PPLCatalogFolder && PPLGridPanel.cUserLevelCurrent > 10)
                {
                    xMenu.AppendString(901, "&Add Subfolder");
                    xMenu.AppendString(911, "&Rename Folder");
                }
                else
                {
                    if (PPLGridPanel.cUserLevelCurrent > 10 && !xSealed)
                    {
                        xMenu.AppendString(20, "&Edit " + elemOver.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG));
                        xMenu.AppendString(72, "Descri&ption of " + elemOver.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG));
                    }
                }
                if (!xSealed)
                {
                    xMenu.AppendSeparator();
                }

                // Move and Add need a non-root node and a user level above 10; Move also needs at
                // least one sibling, since moving a lone child would do nothing.
                if (!pplTreeBase1.Nodes.Contains(overNode) && PPLGridPanel.cUserLevelCurrent > 10)
                {
                    if (overNode.Parent.Nodes.Count > 1)
                    {
                        PPLPopupMenu xSortMenu = xMenu.MakeSubmenu();
                        xSortMenu.AppendString(9991, "&Up");
                        xSortMenu.AppendString(9992, "&Down");
                        xSortMenu.AppendString(9993, "&First");
                        xSortMenu.AppendString(9994, "&Last");
                        xSortMenu.AppendString(9995, "&Sort");

                        xMenu.AppendPopupMenu(xSortMenu, "&Move");
                        xMenu.AppendSeparator();
                    }

                    if (elemOver.LegalChildren_Count > 0)
                    {
                        PPLPopupMenu xAddMenu = xMenu.MakeSubmenu();
                        int xItem = 0;
                        Dictionary<string, PPLPopupMenu> xAddCategories = new Dictionary<string, PPLPopupMenu>();
                        // Gives each surviving legal child type the id 100 plus its position after
                        // filtering; for example, with legal types [Folder, WoodPole, SteelPole]
                        // and steel poles allowed, WoodPole gets 100 and SteelPole 101. The
                        // handler for 100–199 repeats the same filters in the same order to map
                        // the id back to a type, so the two loops must be kept identical.
                        foreach (PPLElement.LegalChildrenIterator.LegalChild xLegalChild in elemOver.LegalChildren_Iterator.cLegalList)
                        {
                            Type xType = xLegalChild.cType;
                            if (xType == typeof(PPLCatalogFolder))
                            {
                                continue;
                            }
                            if (!PPLMain.gAllowConcretePoles)
                            {
                                if (xType == typeof(PPLConcretePole))
                                {
                                    continue;
                                }
                            }
                            if (!PPLMain.gAllowCompositePoles)
                            {
                                if (xType == typeof(PPLCompositePole))
                                {
                                    continue;
                                }
                            }
                            if (!PPLMain.gAllowSteelPoles)
                            {
                                if (xType == typeof(PPLSteelPole))
                                {
                                    continue;
                                }
                            }
                            if (!PPLMain.gAllowMultiPoleStructures)
                            {
                                if (xType == typeof(PPLMultiPoleStructure))
                                {
                                    continue;
                                }
                            }

                            // When "divide by category" is checked, each category gets its own
                            // "Add <category>" submenu, kept in xAddCategories so later types
                            // reuse it; otherwise every type goes into a single "Add Element"
                            // submenu.
                            string xCat = (cPPLMain.divideAddMenuItemsByCategoryToolStripMenuItem.Checked) ? xLegalChild.cCategory : "Element";

                            if (xAddCategories.ContainsKey(xCat))
                            {
                                xAddMenu = xAddCategories[xCat];
                            }
                            else
                            {
                                xAddMenu = xMenu.MakeSubmenu();                                
                                xAddCategories.Add(xCat, xAddMenu);
                                xMenu.AppendPopupMenu(xAddMenu, "Add &" + xCat);
                            }

                            xAddMenu.AppendString(100 + xItem, "&" + PPLElement.SchemaNameOf(xType));
                            xItem++;
                        }
                        xMenu.AppendSeparator();
                    }
                }
            }
            xMenu.AppendString(0, "&Cancel");
            Point ppp = Cursor.Position;
            int midx = xMenu.TrackPopupMenu(ppp, this);
            // The native menu is released right after tracking, and only the returned id is used
            // after this point.
            xMenu.DestroyMenu();
            
            // Maps ids 9991–9995 to MoveNode directions 1–5 (up, down, first, last, sort); these
            // ids match no case in the switch further down.
            if (midx > 9990 && midx < 9999)
            {
                MoveNode(overNode, midx - 9990);
            }
            // The edit dialog's result is not checked: the node's text and icon are recomputed
            // from the element whenever the dialog closes.
            if (midx == 20)
            {
                using (PPLEditElementDialog xDlg = new PPLEditElementDialog(elemOver, cPPLMain, false))
                {
                    cPPLMain.SetToolFormPosition(xDlg, false);
                    xDlg.ShowDialog();
                    overNode.Text = elemOver.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG);
                    overNode.ImageIndex = elemOver.ImageIndex(cPPLMain, PPLElement.DISPLAY_NAME_MODE.CATALOG);
                    overNode.SelectedImageIndex = overNode.ImageIndex;
                }
            }
            else if (midx == 72)
            {
                //Description of
                if (elemOver.SetDescription(cPPLMain, PPLElement.DISPLAY_NAME_MODE.CATALOG) != DialogResult.OK)
                {
                    return;
                }
                overNode.Text = elemOver.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG);
                overNode.ImageIndex = elemOver.ImageIndex(cPPLMain, PPLElement.DISPLAY_NAME_MODE.CATALOG);
                overNode.SelectedImageIndex = overNode.ImageIndex;
                pplTreeBase1.SelectedNode = overNode;
            }
            else if (midx >= 100 && midx < 200)
            {
                //New
                int xItem = 0;
                // Walks the legal child types with the same filters used to build the Add
                // submenus, counting survivors until the count matches the chosen id.
                foreach (Type xType in elemOver.LegalChildren_Iterator)
                {
                    if (xType == typeof(PPLCatalogFolder))
                    {
                        continue;
                    }
                    if (!PPLMain.gAllowConcretePoles)
                    {
                        if (xType == typeof(PPLConcretePole))
                        {
                            continue;
                        }
                    }
                    if (!PPLMain.gAllowCompositePoles)
                    {
                        if (xType == typeof(PPLCompositePole))
                        {
                            continue;
                        }
                    }
                    if (!PPLMain.gAllowSteelPoles)
                    {
                        if (xType == typeof(PPLSteelPole))
                        {
                            continue;
                        }
                    }
                    if (!PPLMain.gAllowMultiPoleStructures)
                    {
                        if (xType == typeof(PPLMultiPoleStructure))
                        {
                            continue;
                        }
                    }

                    if (xItem + 100 == midx)
                    {
                        PPLElement xElemNew = PPLElement.ClassFactory(PPLElement.SchemaNameOf(xType), cPPLMain.cSchema);

                        // The new element is attached to its parent before
                        // CreateNewElementFromScratchOrSubstitute runs, and is removed from
                        // Children again if that step does not return OK, so no node is built for
                        // a cancelled add.
                        elemOver.Children.Add(xElemNew);
                        xElemNew.Parent = elemOver; 
                        if (xElemNew.CreateNewElementFromScratchOrSubstitute(cPPLMain, true) != DialogResult.OK)
                        {
                            elemOver.Children.Remove(xElemNew);
                            return;
                        }
                        xElemNew.BuildTreeView(overNode.Nodes, PPLElement.DISPLAY_NAME_MODE.CATALOG, cPPLMain);
                        overNode.Expand();
                        return;
                    }
                    xItem++;
                }
            }
            else if (midx == 77)
            {
                //Sag/Tension Override
                using (LanteRioForm xForm = new LanteRioForm((PPLSpan)elemOver, null, cPPLMain, true))
                {
                    cPPLMain.SetToolFormPosition(xForm);
                    xForm.ShowDialog();
                }
            }
            else if (midx >= 900)
            {
                switch (midx)
                {
                    case 900:
                        DeleteItem(elemOver, overNode);
                        break;
                    case 922:
                        if (elemOver is PPLPole)
                        {
                            try
                            {
                                cPPLMain.PreviewPole((PPLPole)elemOver);
                            }
                            catch (Exception ex)
                            {
                                PPLMain.LogException(ex);
                            }
                        }
                        break;
                    case 902:
                        if (elemOver is PPLPole)
                        {
                            cPPLMain.NewPoleFromTemplate((PPLPole)elemOver);
                        }
                        break;
                    case 9022:
                        if (elemOver is PPLPole)
                        {
                            cPPLMain.NewVersionFromTemplate((PPLPole)elemOver);
                        }
                        break;
                    case (39020):
                    case (39021):
                    case (39022):
                        // Puts a copy of the segment into the shared dragging slot. For 39020 and
                        // 39022 it first creates a new pole or version from a fresh segmented
                        // pole; 39021 uses the current main structure. It then calls DoDrop on the
                        // inventory node of the main structure.
                        PPLMain.DebugAssert(elemOver is PPLSegment, "Assert Fails", "DoMenu", 880);
                        if (elemOver is PPLSegment)
                        {
                            PPLSegmentedPole xNewPole = new PPLSegmentedPole(cPPLMain.cSchema);
            
                            PPLMain.gDraggingElement = elemOver.CopyElement();
                            switch (midx)
                            {
                                case (39020):
                                    cPPLMain.NewPoleFromTemplate(xNewPole);
                                    break;
                                case (39021):
                                    break;
                                case (39022):
                                    cPPLMain.NewVersionFromTemplate((PPLPole)xNewPole);
                                    break;
                                default:
                                    PPLMain.DebugAssert(false, "unexpected midx", "DoMenu", 902);
                                    return;
                            }

                            // The drop target is the inventory's node for the main structure,
                            // found with the inventory's own FindTreeNode after the new pole or
                            // version has been set up.
                            TreeNode xTn = cPPLMain.cInventory.FindTreeNode(cPPLMain.GetMainStructure(), cPPLMain.cInventory.obravoTreeBase1.Nodes);
                            PPLMain.DebugAssert(xTn != null, "Assert Fails", "DoMenu", 895);
                            if (xTn != null)
                            {
                                cPPLMain.cInventory.DoDrop(xTn, 0);
                            }
                        }
                        break;
                    case (31900):
                    case (31901):
                    case (31902):
                    case (31903):
                    case (31904):
                    case (31905):
                    case (31906):
                    case (31907):
                    case (31999):
                        // Each offered id maps to one structure kind's schema key; 31907, and any
                        // other id in this group, falls to the default and registers the load case
                        // under "Other".
                        switch (midx)
                        {
                            case (31900):
                                cPPLMain.SetDefaultEnvironment((PPLEnvironment)elemOver, PPLWoodPole.SchemaKeyWoodPole);
                                break;
                            case (31901):
                                cPPLMain.SetDefaultEnvironment((PPLEnvironment)elemOver, PPLMultiPoleStructure.SchemaKey);
                                break;
                            case (31902):
                                cPPLMain.SetDefaultEnvironment((PPLEnvironment)elemOver, PPLSteelPole.SchemaKeySteelPole);
                                break;
                            case (31903):
                                cPPLMain.SetDefaultEnvironment((PPLEnvironment)elemOver, PPLConcretePole.SchemaKeyConcretePole);
                                break;
                            case (31904):
                                cPPLMain.SetDefaultEnvironment((PPLEnvironment)elemOver, PPLCompositePole.SchemaKeyCompositePole);
                                break;
                            case (31905):
                                cPPLMain.SetDefaultEnvironment((PPLEnvironment)elemOver, PPLSegmentedPole.SchemaKey);
                                break;
                            case (31906):
                                cPPLMain.SetDefaultEnvironment((PPLEnvironment)elemOver, PPLLatticeStructure.SchemaKey);
                                break;
                            default:
                                cPPLMain.SetDefaultEnvironment((PPLEnvironment)elemOver, "Other");
                                break;
                        }
                        break;
                    case 901:
                        NewFolder(elemOver, overNode);
                        break;
                    case 911:
                        RenameFolder(elemOver, overNode); 
                        break;
                    // For an anchor, its single guy-brace child becomes the default, which matches
                    // the shape checked when the item was offered.
                    case 1103:
                        try
                        {
                            if (elemOver is PPLGuyBrace)
                            {
                                cPPLMain.SetDefaultAutoGuy((PPLGuyBrace)elemOver);
                            }
                            else if (elemOver is PPLAnchor)
                            {
                                cPPLMain.SetDefaultAutoGuy((PPLGuyBrace)elemOver.Children[0]);
                            }   
                        }
                        catch (Exception ex)
                        {
                            PPLMain.LogException(ex);
                        }    
                        break;
                }
            }
        }

        /// <summary>
        /// Moves one element within its parent, keeping the model's Children order and the tree's
        /// Nodes order in step. Directions are 1 up, 2 down, 3 first, 4 last and 5 sort. It does
        /// nothing unless the element has a parent that contains it with at least one sibling, and
        /// the node's parent node holds that same parent element.
        /// </summary>
        private void MoveNode(TreeNode pNode, int pDirection)
        {
            if (!(pNode.Tag is PPLElement))
            {
                return;
            }
            PPLElement xElem = pNode.Tag as PPLElement;
            if (xElem.Parent == null)
            {
                return;
            }
            if (!xElem.Parent.Children.Contains(xElem))
            {
                return;
            }
            if (xElem.Parent.Children.Count < 2)
            {
                return;
            }
            TreeNode xParentNode = pNode.Parent;
            if (xParentNode == null)
            {
                return;
            }
            if (xParentNode.Tag != xElem.Parent)
            {
                return;
            }

            switch (pDirection)
            {
                // Index 0 cannot move up; otherwise the element and its node are each removed and
                // reinserted one place earlier, and the debug assert checks that both lists held
                // the item at the same index.
                case 1: //Up
                    int xIdx = xElem.Parent.Children.IndexOf(xElem);
                    if (xIdx <= 0)
                    {
                        return;
                    }
                    xElem.Parent.Children.Remove(xElem);
                    xElem.Parent.Children.Insert(xIdx - 1, xElem);
                    int xTnIdx = xParentNode.Nodes.IndexOf(pNode);
                    PPLMain.DebugAssert(xTnIdx == xIdx, "Assert Fails", "MoveNode", 985);
                    xParentNode.Nodes.Remove(pNode);
                    xParentNode.Nodes.Insert(xTnIdx - 1, pNode);
                    break;
                // The last child cannot move down; for example, with three children, index 2
                // returns at once while index 1 moves to 2.
                case 2: //Down
                    xIdx = xElem.Parent.Children.IndexOf(xElem);
                    if (xIdx >= xElem.Parent.Children.Count - 1)
                    {
                        return;
                    }
                    xElem.Parent.Children.Remove(xElem);
                    xElem.Parent.Children.Insert(xIdx + 1, xElem);
                    xTnIdx = xParentNode.Nodes.IndexOf(pNode);
                    PPLMain.DebugAssert(xTnIdx == xIdx, "Assert Fails", "MoveNode", 998);
                    xParentNode.Nodes.Remove(pNode);
                    xParentNode.Nodes.Insert(xTnIdx + 1, pNode);
                    break;
                case 3: //First
                    xElem.Parent.Children.Remove(xElem);
                    xElem.Parent.Children.Insert(0, xElem);
                    xParentNode.Nodes.Remove(pNode);
                    xParentNode.Nodes.Insert(0, pNode);
                    break;
                case 4: //Last
                    xElem.Parent.Children.Remove(xElem);
                    xElem.Parent.Children.Add(xElem);
                    xParentNode.Nodes.Remove(pNode);
                    xParentNode.Nodes.Add(pNode);
                    break;
                // Bubble sort by DisplayedName using string.CompareTo. Each pass moves the first
                // out-of-order neighbour down one place through MoveNode(…, 2) and starts scanning
                // again, until a pass finds no pair out of order; for example C, A, B becomes A,
                // C, B, then A, B, C. It indexes tree nodes by model position, so both orders must
                // already agree.
                case 5: //Sort
                    bool xDone = false;
                    while (!xDone)
                    {
                        xDone = true;
                        for (int xIdx2 = 1; xIdx2 < xElem.Parent.Children.Count; xIdx2++)
                        {
                            string xPrior = xElem.Parent.Children[xIdx2 - 1].DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG);
                            string xThis = xElem.Parent.Children[xIdx2].DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG);
                            if (xPrior.CompareTo(xThis) > 0)
                            {
                                MoveNode(xParentNode.Nodes[xIdx2 - 1], 2);
                                xDone = false;
                                break;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Creates a folder through its creation dialog and, only on OK, attaches it under
        /// elemOver, builds its node and expands the parent node. A folder created under a master
        /// folder takes the master folder icon. Both expansion flags are set so that a later
        /// RestoreExpansionState keeps the new branch open.
        /// </summary>
        private void NewFolder(PPLElement elemOver, TreeNode overNode)
        {
            PPLCatalogFolder xNewElem = new PPLCatalogFolder(cPPLMain.cSchema);
            if (xNewElem.CreateNewElementFromScratchOrSubstitute(cPPLMain, true) == DialogResult.OK)
            {
                if (elemOver is PPLCatalogFolder && ((PPLCatalogFolder)elemOver).ImageIndex(cPPLMain, PPLElement.DISPLAY_NAME_MODE.CATALOG) == ((int)PPLElement.IMAGE_INDEX.TreeIcon_master_folder))
                {
                    xNewElem.cImageIndex = ((int)PPLElement.IMAGE_INDEX.TreeIcon_master_folder);
                }
                xNewElem.HasChanged = true;
                elemOver.Children.Add(xNewElem);
                xNewElem.Parent = elemOver;
                xNewElem.TreeNodeExpanded = true;
                elemOver.TreeNodeExpanded = true;
                xNewElem.BuildTreeView(overNode.Nodes, PPLElement.DISPLAY_NAME_MODE.CATALOG, cPPLMain);
                overNode.Expand();
            }
        }

        /// <summary>
        /// Renames a folder through a dialog; a name that is blank after trimming is refused with a
        /// message and the old name is kept, though the folder is still marked changed and its node
        /// refreshed.
        /// </summary>
        private void RenameFolder(PPLElement elemOver, TreeNode overNode)
        {
            if (elemOver == null)
            {
                return;
            }
            if (!(elemOver is PPLCatalogFolder))
            {
                return;
            }
            using (PPLNewCatalogFolderForm xForm = new PPLNewCatalogFolderForm())
            {
                xForm.Text = "Rename Catalog Folder";
                PPLCatalogFolder xFolder = (PPLCatalogFolder)elemOver;
                string xOldName = xFolder.Name;
                xForm.folderNameTextBox.Text = xFolder.Name;
                cPPLMain.SetToolFormPosition(xForm);
                if (xForm.ShowDialog() == DialogResult.OK)
                {
                    string xNewName = xForm.folderNameTextBox.Text.Trim();
                    if (xNewName.Length < 1)
                    {
                        PPLMessageBox.Show("Blank name is not allowed", "Not Allowed");
                        xNewName = xOldName;
                    }
                    xFolder.Name = xNewName;
                    xFolder.HasChanged = true;
                    overNode.Text = elemOver.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG);
                    overNode.ImageIndex = elemOver.ImageIndex(cPPLMain, PPLElement.DISPLAY_NAME_MODE.CATALOG);
                    overNode.SelectedImageIndex = overNode.ImageIndex;
                }
            }
        }

        /// <summary>
        /// Seals the selected load case, which the confirmation prompt calls irreversible. It needs
        /// level 100 or above, a selected PPLEnvironment and an unsealed load case. In catalog
        /// maintenance mode the confirmation is skipped.
        /// </summary>
        public void SealLoadCase()
        {
            if (PPLGridPanel.cUserLevelCurrent < 100)
            {
                PPLMessageBox.Show("LoadCase re-sealing operation may only be performed with Administrative privilege", "Admin Required");
                return;
            }
            TreeNode tn = pplTreeBase1.SelectedNode;
            if (tn == null || !(tn.Tag is PPLEnvironment))
            {
                PPLMessageBox.Show("Please select a LoadCase to re-seal", "Select");
                return;
            }
            PPLEnvironment xEnv = (PPLEnvironment)tn.Tag;
            if (xEnv.cSealed)
            {
                PPLMessageBox.Show("The selected LoadCase is already sealed", "Sealed");
                return;
            }
            if (Cell.gCatalogMaintenanceMode || PPLWarningPrompt.Show("This operation cannot be un-done.  Are you sure you want to seal the selected LoadCase?", "Seal?",
                MessageBoxButtons.YesNo, PPLWarningPrompt.MESSAGE_ID.ReSeal_LoadCase_Warning, DialogResult.Yes) == DialogResult.Yes)
            {
                xEnv.cSealed = true;
                //mark catalog modified
                try
                {
                    // Marks only the nearest enclosing folder as changed, stopping at the first
                    // folder found on the walk up the Parent chain.
                    for (PPLElement xElem = xEnv; xElem != null; xElem = xElem.Parent)
                    {
                        if (xElem is PPLCatalogFolder)
                        {
                            ((PPLCatalogFolder)xElem).HasChanged = true;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    PPLMain.LogException(ex);
                }

                // The node is refreshed because its text and icon are computed from the element,
                // which is now sealed.
                tn.Text = xEnv.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG);
                tn.ImageIndex = xEnv.ImageIndex(cPPLMain, PPLElement.DISPLAY_NAME_MODE.CATALOG);
                tn.SelectedImageIndex = tn.ImageIndex;
            }
        }

        /// <summary>
        /// Removes an element from its parent and its node from the tree. Only folders ask for
        /// confirmation, and that prompt is skipped in catalog maintenance mode; other elements go
        /// without a prompt. The element must have a parent, which callers ensure by never offering
        /// root nodes for removal.
        /// </summary>
        private void DeleteItem(PPLElement elemOver, TreeNode overNode)
        {            
            if (elemOver is PPLCatalogFolder)
            {
                if (!Cell.gCatalogMaintenanceMode)
                {
                    if (PPLWarningPrompt.Show("Are you sure you wish to remove " + elemOver.GetSchemaKey() + "\"" + elemOver.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG) + "\"?\n\n" +
                    "This operation is permanent and cannot be undone!", "Remove?", MessageBoxButtons.YesNo, PPLWarningPrompt.MESSAGE_ID.Delete_Catalog_Item_Warning, DialogResult.Yes) != DialogResult.Yes)
                    {
                        return;
                    }
                }
            }
            // The parent folder is marked changed so the catalog is known to need saving.
            if (elemOver.Parent is PPLCatalogFolder)
            {
                ((PPLCatalogFolder)elemOver.Parent).HasChanged = true;
            }
            elemOver.Parent.Children.Remove(elemOver);
            overNode.Remove();
        }

        /// <summary>
        /// Lays the tree out to fill the client area below the toolbar, one pixel under it, on
        /// every resize.
        /// </summary>
        private void PPLCatalogForm_Resize(object sender, EventArgs e)
        {
            pplTreeBase1.Left = this.ClientRectangle.X;
            pplTreeBase1.Top = toolStrip1.Bottom + 1;
            pplTreeBase1.Width = this.ClientRectangle.Width;
            pplTreeBase1.Height = this.ClientRectangle.Height - (toolStrip1.Height + 1);
        }

        /// <summary>
        /// Keeps a selection in only one catalog at a time: selecting here clears the selection in
        /// every other registered catalog form and updates its buttons.
        /// </summary>
        private void pplTreeBase1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateButtons();
            foreach (PPLCatalogManager.CatalogDefinition xCat in cPPLMain.cCatalogManager.cCatalogs)
            {
                if (xCat.cCatalog != this)
                {
                    if (xCat.cCatalog.pplTreeBase1.SelectedNodes.Count > 0 || xCat.cCatalog.pplTreeBase1.SelectedNode != null)
                    {
                        xCat.cCatalog.pplTreeBase1.ClearSelectedNodes();
                        xCat.cCatalog.UpdateButtons();
                    }
                }
            }
            // In catalog maintenance mode every selection change forces ForceReloadDEP on the main
            // form.
            if (cPPLMain.CatalogMaintenanceMode)
            {
                cPPLMain.ForceReloadDEP();
            }
        }

        /// <summary>
        /// Recomputes which toolbar buttons are enabled from the current selection and user level.
        /// With several nodes selected, only Remove can be enabled: it needs a level above 10 and
        /// no root node among the selection, and below level 100 none of the selected elements may
        /// be in the master catalog. With a single non-root node, an admin can remove and add
        /// folders for any element, a user at level 10 or below can only preview poles, and users
        /// in between are limited by the master-catalog lock. With a root node selected, or nothing
        /// selected, every button stays disabled.
        /// </summary>
        public void UpdateButtons()
        {
            bool xAllowAddFolder = false;
            bool xAllowPreview = false;
            bool xAllowDelete = false;
            // The preview button is hidden when the preview operation is not allowed or in viewer
            // mode; the enable flags set at the end do not make it visible again.
            if (!cPPLMain.AllowEditOperation(PPLMain.EditControlEventArgs.OPERATION.PREVIEW_POLE))
            {
                previewPole.Visible = previewPole.Enabled = false;
            }
            if (cPPLMain.ViewerMode)
            {
                if (previewPole.Visible)
                {
                    previewPole.Visible = previewPole.Enabled = false;
                }
            }
            if (pplTreeBase1.SelectedNodes.Count > 1)
            {
                if (PPLGridPanel.cUserLevelCurrent <= 10)
                {
                    xAllowDelete = false; //No Deletes for non-admin
                }
                else
                {
                    xAllowDelete = true;
                    foreach (TreeNode xTn in pplTreeBase1.SelectedNodes)
                    {
                        if (!(xTn.Tag is PPLElement) || pplTreeBase1.Nodes.Contains(xTn))
                        {
                            xAllowDelete = false;
                            break;
                        }
                        else
                        {
                            if (((PPLElement)xTn.Tag).IsInMasterCatalog() && PPLGridPanel.cUserLevelCurrent < 100)
                            {
                                xAllowDelete = false;
                                break;
                            }
                        }
                    }
                }
            }
            else if (pplTreeBase1.SelectedNode != null && !pplTreeBase1.Nodes.Contains(pplTreeBase1.SelectedNode))
            {
                if (PPLGridPanel.cUserLevelCurrent >= 100)
                {
                    PPLElement xElem = GetSelectedElement();
                    if (xElem != null)
                    {
                        xAllowDelete = true;
                        xAllowAddFolder = true;
                        if (xElem is PPLPole)
                        {
                            xAllowPreview = true;
                        }
                    }
                }
                else if (PPLGridPanel.cUserLevelCurrent <= 10)
                {
                    PPLElement xElem = GetSelectedElement();
                    if (xElem != null)
                    {
                        if (xElem is PPLPole)
                        {
                            xAllowPreview = true;
                        }
                    }
                }
                else
                {
                    PPLElement xElem = GetSelectedElement();
                    if (xElem != null)
                    {
                        xAllowDelete = true;
                        if (xElem is PPLCatalogFolder)
                        {
                            // Between levels 11 and 99, a folder can be removed or given
                            // subfolders only if it does not show the master folder icon.
                            xAllowDelete = false; //Since deletes are now recursive on a folder, Allow deletes only for items in MasterCatalog, not Folders in MasterCatlaog
                            if (((PPLCatalogFolder)xElem).ImageIndex(cPPLMain, PPLElement.DISPLAY_NAME_MODE.CATALOG) != ((int)PPLElement.IMAGE_INDEX.TreeIcon_master_folder))
                            {
                                xAllowAddFolder = true;
                                xAllowDelete = true;
                            }
                        }
                        else
                        {
                            xAllowDelete = (!MasterCatalog(xElem));
                        }
                        if (xElem is PPLPole)
                        {
                            xAllowPreview = true;
                        }
                    }
                }
            }

            toolStripButtonAddFolder.Enabled = xAllowAddFolder;
            toolStripButtonDeleteElement.Enabled = xAllowDelete;
            // The New Pole button uses the same rule as Preview: it is enabled only when the
            // single selected element is a pole.
            toolStripButtonNewPoleFromTemplate.Enabled = xAllowPreview;
            previewPole.Enabled = xAllowPreview;
        }

        private void toolStripButtonNewPoleFromTemplate_Click(object sender, EventArgs e)
        {
            PPLElement elemOver = GetSelectedElement();
            if (elemOver != null && pplTreeBase1.SelectedNode != null)
            {
                if (elemOver is PPLPole)
                {
                    cPPLMain.NewPoleFromTemplate((PPLPole)elemOver);
                }
            }	
        }

        /// <summary>
        /// Adds a subfolder under whatever element is selected; UpdateButtons decides when this
        /// button is enabled.
        /// </summary>
        private void toolStripButtonAddFolder_Click(object sender, EventArgs e)
        {
            PPLElement elemOver = GetSelectedElement();
            if (elemOver != null && pplTreeBase1.SelectedNode != null)
            {
                NewFolder(elemOver, pplTreeBase1.SelectedNode);
            }
        }

        /// <summary>
        /// Removes every selected element node through DeleteItem (each folder asks for
        /// confirmation), then clears the selection and refreshes the buttons.
        /// </summary>
        private void toolStripButtonDeleteFolder_Click(object sender, EventArgs e)
        {
            foreach (TreeNode tn in pplTreeBase1.SelectedNodes)
            {
                if (tn.Tag is PPLElement)
                {
                    PPLElement xElem = (PPLElement)tn.Tag;
                    DeleteItem(xElem, tn);
                }
            }
            pplTreeBase1.SelectedNodes.Clear();
            pplTreeBase1.SelectedNode = null;
            UpdateButtons();
        }

        /// <summary>
        /// Any collapse clears the selection and refreshes the buttons, so no button acts on a node
        /// that may now be hidden.
        /// </summary>
        private void pplTreeBase1_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            pplTreeBase1.SelectedNode = null;
            UpdateButtons();
        }

        /// <summary>
        /// Refreshes the text and icons of existing nodes from their elements without rebuilding
        /// them; BeginUpdate and EndUpdate suppress repainting while the walk runs.
        /// </summary>
        public void Rebuild()
        {
            pplTreeBase1.BeginUpdate();
            Rebuild(pplTreeBase1.Nodes);
            pplTreeBase1.EndUpdate();
        }

        private void Rebuild(TreeNodeCollection pNodes)
        {
            foreach (TreeNode tn in pNodes)
            {
                if (tn.Tag != null)
                {
                    PPLElement xElem = (PPLElement)tn.Tag;
                    if (xElem != null)
                    {
                        tn.Text = xElem.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG);
                        tn.ImageIndex = xElem.ImageIndex(cPPLMain, PPLElement.DISPLAY_NAME_MODE.CATALOG);
                        tn.SelectedImageIndex = tn.ImageIndex;
                    }
                }
                Rebuild(tn.Nodes);
            }
        }

        /// <summary>
        /// Shows the info tip for the element whose node icon is under the mouse, when catalog info
        /// tips are enabled in the main menu. The hover area is a square as tall as the node, just
        /// left of its text: a node with Bounds.X 40 and height 15 reacts between X 25 and 40.
        /// Folders and nodes without an element close any tip that is open.
        /// </summary>
        private void pplTreeBase1_MouseMove(object sender, MouseEventArgs e)
        {
            if (sender == null)
            {
                return;
            }

            if (cPPLMain.catalogInfoTipsEnabledToolStripMenuItem.Checked)
            {
                TreeNode xTn = (((TreeView)sender).GetNodeAt(e.Location));
                if (xTn != null)
                {
                    Rectangle xRect = xTn.Bounds;
                    xRect.Width = xRect.Height; //square
                    xRect.X -= xRect.Width; //box is left of text
                    if (!xRect.Contains(e.Location))
                    {
                        xTn = null;
                        if (cInfoTip.DisplayedElement != null)
                        {
                            cInfoTipPopup.Close(); 
                            cInfoTip.DisplayedElement = null;
                        }
                    }
                }
                else
                {
                    if (cInfoTip.DisplayedElement != null)
                    {
                        cInfoTipPopup.Close();
                        cInfoTip.DisplayedElement = null;
                    }
                }

                if (xTn != null)
                {
                    if (xTn.Tag == null)
                    {
                        if (cInfoTip.DisplayedElement != null)
                        {
                            cInfoTipPopup.Close();
                            cInfoTip.DisplayedElement = null;
                        }
                        return;
                    }
                    else if (xTn.Tag is PPLElement)
                    {
                        PPLElement xElem = (PPLElement)xTn.Tag;
                        if (xElem is PPLCatalogFolder)
                        {
                            if (cInfoTip.DisplayedElement != null)
                            {
                                cInfoTipPopup.Close(); 
                                return;
                            }
                        }
                        else if (xElem != cInfoTip.DisplayedElement)
                        {
                            if (cInfoTip.DisplayedElement != null)
                            {
                                cInfoTipPopup.Close(); 
                            }
                            cInfoTip.cBuryDepth = 0;
                            cInfoTip.DisplayedElement = xElem;
                            cInfoTipPopup.Size = cInfoTip.CalculateSize();

                            // The popup opens 8 px right of and 10 px below the cursor, and is
                            // flipped to the left or above when the cursor is not on that side of
                            // the screen; for example a 200 px wide tip at e.X 300 opens at X =
                            // 300 − 208 = 92.
                            int xY = e.Y + 10;
                            int xX = e.X + 8;

                            if (!cPPLMain.CursorOnLeft())
                            {
                                xX = e.X - (cInfoTipPopup.Size.Width + 8);
                            }
                            if (!cPPLMain.CursorOnTop())
                            {
                                xY = e.Y - (cInfoTipPopup.Size.Height + 10);
                            }

                            cInfoTipPopup.Show(pplTreeBase1, xX, xY);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leaving the tree always hides any open tip.
        /// </summary>
        private void pplTreeBase1_MouseLeave(object sender, EventArgs e)
        {
            if (cInfoTip.DisplayedElement != null)
            {
                cInfoTipPopup.Close();
                cInfoTip.DisplayedElement = null;
            }
        }

        /// <summary>
        /// Wraps a value in double quotes after replacing inner quotes and backslashes with the
        /// tokens &amp;quote; and &amp;back;, so a value like a"b\c is written as
        /// "a&amp;quote;b&amp;back;c".
        /// </summary>
        private string Quote(string pString)
        {
            pString = pString.Replace("\"", "&quote;");
            pString = pString.Replace("\\", "&back;");
            return "\"" + pString + "\"";
        }

        /// <summary>
        /// Writes one CSV row per node whose element has exactly the same runtime type as pElement
        /// (subclasses do not match), then recurses into all child nodes. A row holds the folder
        /// path, one field per attribute in the element's attribute order, and finally
        /// cDescriptionOverride. The Name attribute is written as the displayed name, table-valued
        /// attributes as the literal word Table, and all other attributes as their value converted
        /// to a string.
        /// </summary>
        private void DumpElements(string fname, StreamWriter sw, TreeNode node, PPLElement pElement)
        {
            if (node.Tag is PPLElement)
            {
                PPLElement xElem = (PPLElement)node.Tag;

                if (xElem.GetType() == pElement.GetType())
                {
                    string xRow = Quote(fname);
                    foreach (PPLGridModel.Attribute xAttr in xElem.Object.cAttributes)
                    {
                        if (xAttr.cAttrName == "Name")
                        {
                            xRow += "," + Quote(xElem.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG));
                        }
                        else if (xAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.TENSION_TABLE || xAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.MOMENT_TABLE 
                            || xAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.BUCKLING_TABLE
                            || xAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.SAG_TABLE || xAttr.cAttrType == PPLGridModel.Attribute.ATTR_TYPE.THICKNESS_TABLE)
                        {
                            xRow += ",Table";
                        }
                        else
                        {
                            xRow += "," + Quote(xElem.GetValueAndConvertToString(xAttr.cAttrName));
                        }
                    }
                    xRow += "," + Quote(xElem.cDescriptionOverride);
                    sw.WriteLine(xRow);
                }
            }

            // Children of the matching type recurse with the same path. Any other child adds a
            // backslash, a type label in brackets (not added for folders) and the node text; the
            // label is the type name with "PPL" and "_Lib." removed.
            foreach (TreeNode xNode in node.Nodes)
            {
                if (xNode.Tag.GetType() == pElement.GetType())
                {
                    DumpElements(fname, sw, xNode, pElement);
                }
                else
                {
                    string xText = string.Empty;
                    if (xNode.Tag is PPLElement)
                    {
                        if (!(xNode.Tag is PPLCatalogFolder))
                        {
                            xText = "(" + ((PPLElement)xNode.Tag).GetType().ToString().Replace("PPL", "").Replace("_Lib.", "") + ")";
                        }
                    }

                    DumpElements(fname + "\\" + xText + xNode.Text, sw, xNode, pElement);
                }
            }
        }

        /// <summary>
        /// Returns a detached copy of the first element, in depth-first tree order, whose schema
        /// key equals pSchemaKey, or null if no element matches.
        /// </summary>
        public PPLElement GetDefaultElement(string pSchemaKey)
        {
            return GetDefaultElement(pSchemaKey, pplTreeBase1.Nodes);
        }

        private PPLElement GetDefaultElement(string pSchemaKey, TreeNodeCollection pNodes)
        {
            if (pNodes == null)
            {
                return null;
            }

            foreach (TreeNode tn in pNodes)
            {

                if (tn.Tag is PPLElement)
                {
                    PPLElement xElem = (PPLElement)tn.Tag;
                    if (xElem.GetSchemaKey() == pSchemaKey)
                    {
                        // The copy is cut loose from the tree (Parent null, Children cleared), so
                        // the caller gets a single element with none of its catalog children.
                        PPLElement xResult = xElem.CopyElement();
                        xResult.Parent = null;
                        xResult.Children.Clear();
                        return xResult;
                    }
                }

                if (tn.Nodes != null && tn.Nodes.Count > 0)
                {
                    PPLElement xResult = GetDefaultElement(pSchemaKey, tn.Nodes);
                    if (xResult != null)
                    {
                        return xResult;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Writes one CSV file per schema object type, skipping ground lines, folders, notes and
        /// linked URIs. A fresh instance from ClassFactory serves only as the type and column
        /// template. The file name is the object key without "PPL" plus "s.csv", so a key
        /// "PPLAnchor" gives "Anchors.csv".
        /// </summary>
        public void DumpCatalog()
        {
            foreach (KeyValuePair<string,PPLGridModel.Object> xObject in cPPLMain.cSchema.Model.cObjects)
            {
                if (xObject.Value.cObjectName == PPLGroundLine.SchemaKey
                    || xObject.Value.cObjectName == PPLCatalogFolder.SchemaKey
                    || xObject.Value.cObjectName == PPLNotes.SchemaKey
                    || xObject.Value.cObjectName == PPLLinkedURI.SchemaKey)
                {
                    continue;
                }
                string fname = xObject.Key.Replace("PPL","").Trim() + "s.csv";
                DumpCatalog(fname, PPLElement.ClassFactory(xObject.Value.cObjectName, cPPLMain.cSchema));
            }
        }

        /// <summary>
        /// Creates or overwrites the named file in the user's temp folder; a header row lists
        /// "Folder Path", every attribute name of pElement and "DescriptionOverride", then rows are
        /// written starting from the first root node, whose text begins every folder path. The tree
        /// must have at least one root node.
        /// </summary>
        public void DumpCatalog(string pFname, PPLElement pElement)
        {
            string fname = Path.GetTempPath() + pFname;
            TreeNode xNode = pplTreeBase1.Nodes[0];
            string xText = xNode.Text;           

            using (StreamWriter sw = new StreamWriter(fname))
            {
                string xHeader = Quote("Folder Path");
                foreach (PPLGridModel.Attribute xAttr in pElement.Object.cAttributes)
                {
                    xHeader += "," + Quote(xAttr.cAttrName);
                }
                xHeader += "," + Quote("DescriptionOverride");
                sw.WriteLine(xHeader);

                DumpElements(xText, sw, xNode, pElement);
            }
        }        

        /// <summary>
        /// Applies an in-place label edit to the model. A folder takes the trimmed label as its
        /// Name, with blank labels refused and its description override cleared. Any other element
        /// keeps its name and stores the label as cDescriptionOverride instead. A null label means
        /// no change and is ignored.
        /// </summary>
        private void pplTreeBase1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Label == null)
            {
                return;
            }
            if ((e.Node.Tag is PPLElement))
            {
                if (e.Node.Tag is PPLCatalogFolder)
                {
                    PPLCatalogFolder xFolder = (PPLCatalogFolder)e.Node.Tag;
                    if (e.Label.Trim() == string.Empty)
                    {
                        PPLMessageBox.Show("Blank name not allowed for folders.", "Blank");
                        e.CancelEdit = true;
                        return;
                    }
                    xFolder.Name = e.Label.Trim();
                    xFolder.cDescriptionOverride = string.Empty;
                    xFolder.HasChanged = true;
                    e.Node.Text = xFolder.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG);
                }
                else
                {
                    PPLElement xElem = (PPLElement)e.Node.Tag;
                    xElem.cDescriptionOverride = e.Label.Trim();
                    // Only elements inside a catalog mark their nearest enclosing folder as
                    // changed.
                    if (xElem.IsInCatalog())
                    {
                        for (PPLElement xWalk = xElem; xWalk != null; xWalk = xWalk.Parent)
                        {
                            if (xWalk is PPLCatalogFolder)
                            {
                                (xWalk as PPLCatalogFolder).HasChanged = true;
                                break;
                            }
                        }
                    }
                    e.Node.Text = xElem.DisplayedName(PPLElement.DISPLAY_NAME_MODE.CATALOG);
                }
            }
            // The raw edit is always cancelled, so the node shows the text recomputed from the
            // element by DisplayedName rather than what was typed.
            e.CancelEdit = true;
        }

        /// <summary>
        /// A double-click starts a label edit on the selected node; items in the master catalog
        /// need level 100 or above, and other users get a message instead.
        /// </summary>
        private void pplTreeBase1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (pplTreeBase1.SelectedNode != null)
            {
                if (pplTreeBase1.SelectedNode.Tag is PPLElement)
                {
                    if ((pplTreeBase1.SelectedNode.Tag as PPLElement).IsInMasterCatalog())
                    {
                        if (PPLGridPanel.cUserLevelCurrent >= 100)
                        {
                            pplTreeBase1.SelectedNode.BeginEdit();
                        }
                        else
                        {
                            PPLMessageBox.Show("Master catalog rename requires \"Administrative\" access.", "Admin Required");
                        }
                    }
                    else
                    {
                        pplTreeBase1.SelectedNode.BeginEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Previews only when exactly one node is selected and it holds a pole; while the drop-down
        /// is open the click is ignored, and any failure from the preview is logged.
        /// </summary>
        private void previewPole_Click(object sender, EventArgs e)
        {
            if (cPreviewMenuActive)
            {
                return;
            }
            try
            {
                if (pplTreeBase1.SelectedNodes.Count == 1 && pplTreeBase1.SelectedNode.Tag is PPLPole)
                {
                    cPPLMain.PreviewPole(pplTreeBase1.SelectedNode.Tag as PPLPole);
                }
            }
            catch (Exception ex)
            {
                PPLMain.LogException(ex);
            }
        }

        private void previewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.previewPole_Click(sender, e);
        }

        private void newPoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cPPLMain.PreviewToNewPole();
        }

        private void newVersionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cPPLMain.PreviewToNewVersion();
        }

        private void previewCancelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            cPPLMain.PreviewRestoreSavedPole();
        }

        /// <summary>
        /// Enables Close Preview and New Pole only while a preview is active, and New Version only
        /// when that preview also allows a new version.
        /// </summary>
        private void previewPole_DropDownOpened(object sender, EventArgs e)
        {
            cPreviewMenuActive = true;
            previewCancelToolStripMenuItem.Enabled = cPPLMain.PreviewMode;
            newPoleToolStripMenuItem.Enabled = cPPLMain.PreviewMode;
            newVersionToolStripMenuItem.Enabled = cPPLMain.PreviewMode && cPPLMain.PreviewNewVersion;
        }

        private void previewPole_DropDownClosed(object sender, EventArgs e)
        {
            cPreviewMenuActive = false;
        }

        /// <summary>
        /// Opens the catalog query dialog modally with this form passed in; failures are logged,
        /// not shown.
        /// </summary>
        private void toolStripButtonInventoryQuery_Click(object sender, EventArgs e)
        {
            try
            {
                using (InventoryQuery xForm = new InventoryQuery(cPPLMain, this))
                {
                    xForm.Text = "Select Catalog Query";
                    cPPLMain.SetToolFormPosition(xForm);
                    xForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                PPLMain.LogException(ex);
            }
        }

        /// <summary>
        /// Snapshot of the elements that were selected when SelectElement was last called, taken
        /// before it changes the selection.
        /// </summary>
        public List<PPLElement> cPriorSelection;

        /// <summary>
        /// Lists the elements of all selected nodes, in the order of SelectedNodes, skipping nodes
        /// without a Tag.
        /// </summary>
        public List<PPLElement> GetSelectedElements()
        {
            List<PPLElement> xResult = new List<PPLElement>();
            foreach (TreeNode tn in pplTreeBase1.SelectedNodes)
            {
                if (tn.Tag != null)
                {
                    PPLElement xElem = (PPLElement)tn.Tag;
                    if (xElem != null)
                    {
                        xResult.Add(xElem);
                    }
                }
            }
            return xResult;
        }

        /// <summary>
        /// Selects the node holding pElement and returns true, or returns false if no such node
        /// exists or it holds a ground line. With pToggle, the element's node is added to the
        /// multi-selection, or taken out if it is already there: with [A, B] selected, toggling B
        /// gives [A] and toggling C gives [A, C]. Without pToggle the selection becomes that node
        /// alone. The node is scrolled into view and the buttons refreshed.
        /// </summary>
        public bool SelectElement(PPLElement pElement, bool pToggle)
        {
            try
            {
                try
                {                    
                    cPriorSelection = null;
                    cPriorSelection = GetSelectedElements();                    
                }
                catch
                {
                    PPLMain.DebugFail("Unexpected error in GetSelectedElement", "SelectElement", 1756);
                }

                TreeNode xNode = FindTreeNode(pElement, pplTreeBase1.Nodes);
                if (xNode != null && xNode.Tag != null && xNode.Tag is PPLElement && !(xNode.Tag is PPLGroundLine))
                {
                    if (pToggle)
                    {
                        //Toggle Multiselect
                        List<TreeNode> xNodes = new List<TreeNode>();
                        try
                        {
                            bool xFound = false;
                            foreach (TreeNode tn in pplTreeBase1.SelectedNodes)
                            {                                
                                if (tn.Tag != xNode.Tag)
                                {
                                    xNodes.Add(tn);
                                }
                                else
                                {
                                    xFound = true;
                                }
                            }
                            if (!xFound)
                            {
                                xNodes.Add(xNode);
                            }
                        }
                        catch
                        {
                            xNodes.Add(xNode);
                        }
                        pplTreeBase1.SelectedNodes = xNodes;
                    }
                    else
                    {
                        //Single Select
                        List<TreeNode> xNodes = new List<TreeNode>();
                        xNodes.Add(xNode);
                        pplTreeBase1.SelectedNodes = xNodes;
                    }
                    xNode.EnsureVisible();
                    UpdateButtons();
                    return true;
                }
                UpdateButtons();
                return false;
            }
            catch
            {
                PPLMain.DebugFail("Unexpected error in SelectElement", "SelectElement", 1806);
            }
            return false;
        }

        /// <summary>
        /// Collapses the whole tree, then reopens the first root so that its top level stays
        /// visible.
        /// </summary>
        private void toolStripButtonCollapse_Click(object sender, EventArgs e)
        {
            pplTreeBase1.CollapseAll();
            if (pplTreeBase1.Nodes.Count > 0)
            {
                pplTreeBase1.Nodes[0].Expand();
            }
        }

        /// <summary>
        /// Designer-created components and controls; pplTreeBase1 and toolStrip1 are public so
        /// other code, such as the AfterSelect handler of another catalog form, can reach them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonAddFolder;
        private ToolStripButton toolStripButtonDeleteElement;
        private ToolStripButton toolStripButtonNewPoleFromTemplate;
        public PPLTreeBase pplTreeBase1;
        private ToolStripSplitButton previewPole;
        private ToolStripMenuItem previewToolStripMenuItem;
        private ToolStripMenuItem newPoleToolStripMenuItem;
        private ToolStripMenuItem newVersionToolStripMenuItem;
        private ToolStripMenuItem previewCancelToolStripMenuItem;
        private ToolStripButton toolStripButtonInventoryQuery;
        private ToolStripButton toolStripButtonCollapse;

        /// <summary>
        /// Standard designer dispose that releases the component container before the base
        /// DockContent cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: builds the toolbar (buttons in the order Query, Add, Remove, Preview
        /// split button, New Pole, Collapse), wires the toolbar click and drop-down handlers,
        /// anchors the tree on all sides and sets the window so it cannot be closed from its tab.
        /// The tree's event handlers are attached in the constructor instead, and only outside
        /// viewer mode.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPLCatalogForm));
            this.toolStrip1 = new ToolStrip();
            this.toolStripButtonAddFolder = new ToolStripButton();
            this.toolStripButtonDeleteElement = new ToolStripButton();
            this.previewPole = new ToolStripSplitButton();
            this.previewToolStripMenuItem = new ToolStripMenuItem();
            this.newPoleToolStripMenuItem = new ToolStripMenuItem();
            this.newVersionToolStripMenuItem = new ToolStripMenuItem();
            this.previewCancelToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripButtonNewPoleFromTemplate = new ToolStripButton();
            this.toolStripButtonCollapse = new ToolStripButton();
            this.toolStripButtonInventoryQuery = new ToolStripButton();
            this.pplTreeBase1 = new PPLTreeBase();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButtonInventoryQuery,
            this.toolStripButtonAddFolder,
            this.toolStripButtonDeleteElement,
            this.previewPole,
            this.toolStripButtonNewPoleFromTemplate,
            this.toolStripButtonCollapse});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(541, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAddFolder
            // 
            this.toolStripButtonAddFolder.Image = ((Image)(resources.GetObject("toolStripButtonAddFolder.Image")));
            this.toolStripButtonAddFolder.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonAddFolder.Name = "toolStripButtonAddFolder";
            this.toolStripButtonAddFolder.Size = new Size(49, 22);
            this.toolStripButtonAddFolder.Text = "Add";
            this.toolStripButtonAddFolder.Click += new EventHandler(this.toolStripButtonAddFolder_Click);
            // 
            // toolStripButtonDeleteElement
            // 
            this.toolStripButtonDeleteElement.Image = ((Image)(resources.GetObject("toolStripButtonDeleteElement.Image")));
            this.toolStripButtonDeleteElement.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonDeleteElement.Name = "toolStripButtonDeleteElement";
            this.toolStripButtonDeleteElement.Size = new Size(70, 22);
            this.toolStripButtonDeleteElement.Text = "Remove";
            this.toolStripButtonDeleteElement.Click += new EventHandler(this.toolStripButtonDeleteFolder_Click);
            // 
            // previewPole
            // 
            this.previewPole.DropDownItems.AddRange(new ToolStripItem[] {
            this.previewToolStripMenuItem,
            this.newPoleToolStripMenuItem,
            this.newVersionToolStripMenuItem,
            this.previewCancelToolStripMenuItem});
            this.previewPole.Image = ((Image)(resources.GetObject("previewPole.Image")));
            this.previewPole.ImageTransparentColor = Color.Magenta;
            this.previewPole.Name = "previewPole";
            this.previewPole.Size = new Size(80, 22);
            this.previewPole.Text = "Preview";
            this.previewPole.DropDownClosed += new EventHandler(this.previewPole_DropDownClosed);
            this.previewPole.DropDownOpened += new EventHandler(this.previewPole_DropDownOpened);
            this.previewPole.Click += new EventHandler(this.previewPole_Click);
            // 
            // previewToolStripMenuItem
            // 
            this.previewToolStripMenuItem.Name = "previewToolStripMenuItem";
            this.previewToolStripMenuItem.Size = new Size(147, 22);
            this.previewToolStripMenuItem.Text = "&Preview";
            this.previewToolStripMenuItem.Click += new EventHandler(this.previewToolStripMenuItem_Click);
            // 
            // newPoleToolStripMenuItem
            // 
            this.newPoleToolStripMenuItem.Name = "newPoleToolStripMenuItem";
            this.newPoleToolStripMenuItem.Size = new Size(147, 22);
            this.newPoleToolStripMenuItem.Text = "&New Pole";
            this.newPoleToolStripMenuItem.Click += new EventHandler(this.newPoleToolStripMenuItem_Click);
            // 
            // newVersionToolStripMenuItem
            // 
            this.newVersionToolStripMenuItem.Name = "newVersionToolStripMenuItem";
            this.newVersionToolStripMenuItem.Size = new Size(147, 22);
            this.newVersionToolStripMenuItem.Text = "&New Version";
            this.newVersionToolStripMenuItem.Click += new EventHandler(this.newVersionToolStripMenuItem_Click);
            // 
            // previewCancelToolStripMenuItem
            // 
            this.previewCancelToolStripMenuItem.Name = "previewCancelToolStripMenuItem";
            this.previewCancelToolStripMenuItem.Size = new Size(147, 22);
            this.previewCancelToolStripMenuItem.Text = "&Close Preview";
            this.previewCancelToolStripMenuItem.Click += new EventHandler(this.previewCancelToolStripMenuItem_Click);
            // 
            // toolStripButtonNewPoleFromTemplate
            // 
            this.toolStripButtonNewPoleFromTemplate.Image = ((Image)(resources.GetObject("toolStripButtonNewPoleFromTemplate.Image")));
            this.toolStripButtonNewPoleFromTemplate.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonNewPoleFromTemplate.Name = "toolStripButtonNewPoleFromTemplate";
            this.toolStripButtonNewPoleFromTemplate.Size = new Size(77, 22);
            this.toolStripButtonNewPoleFromTemplate.Text = "New Pole";
            this.toolStripButtonNewPoleFromTemplate.Click += new EventHandler(this.toolStripButtonNewPoleFromTemplate_Click);
            // 
            // toolStripButtonCollapse
            // 
            this.toolStripButtonCollapse.Image = ((Image)(resources.GetObject("toolStripButtonCollapse.Image")));
            this.toolStripButtonCollapse.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonCollapse.Name = "toolStripButtonCollapse";
            this.toolStripButtonCollapse.Size = new Size(72, 22);
            this.toolStripButtonCollapse.Text = "Collapse";
            this.toolStripButtonCollapse.Click += new EventHandler(this.toolStripButtonCollapse_Click);
            // 
            // toolStripButtonInventoryQuery
            // 
            this.toolStripButtonInventoryQuery.Image = ((Image)(resources.GetObject("toolStripButtonInventoryQuery.Image")));
            this.toolStripButtonInventoryQuery.ImageTransparentColor = Color.Magenta;
            this.toolStripButtonInventoryQuery.Name = "toolStripButtonInventoryQuery";
            this.toolStripButtonInventoryQuery.Size = new Size(59, 22);
            this.toolStripButtonInventoryQuery.Text = "Query";
            this.toolStripButtonInventoryQuery.Click += new EventHandler(this.toolStripButtonInventoryQuery_Click);
            // 
            // pplTreeBase1
            // 
            this.pplTreeBase1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.pplTreeBase1.Location = new Point(-1, 29);
            this.pplTreeBase1.Name = "pplTreeBase1";
            this.pplTreeBase1.SelectedNodes = ((List<TreeNode>)(resources.GetObject("pplTreeBase1.SelectedNodes")));
            this.pplTreeBase1.Size = new Size(541, 217);
            this.pplTreeBase1.TabIndex = 2;
            // 
            // PPLCatalogForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(541, 248);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.pplTreeBase1);
            this.Controls.Add(this.toolStrip1);
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PPLCatalogForm";
            this.Text = "PPLElementTreeForm";
            this.Resize += new EventHandler(this.PPLCatalogForm_Resize);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
