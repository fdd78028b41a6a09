/*
 * Hosts a dockable tool window whose tree lists the current structure's elements and turns tree
 * gestures into edits on that element model through the shared OBRAVOMain object. Each
 * TreeNode.Tag holds an OBRAVOElement. Mouse, key, drag-and-drop and context-menu handlers pick an
 * operation, take an undo snapshot with SnapForUndo, and change the element hierarchy. They then
 * patch the affected nodes or rebuild the whole tree, and call RebuildAllDisplays, ForceReloadDEP
 * and KickIdleTimer so the other views follow. Expansion state is stored on each element's
 * TreeNodeExpanded and the scroll position in a field, so a rebuild can be put back as it was; the
 * static OBRAVOMain.gDraggingElement carries the dragged element from ItemDrag through
 * GetDropEffect to DoDrop. UpdateButtons recomputes toolbar enablement, clipboard text and node
 * colours after most changes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Data;
using System.Drawing;
using Microsoft.Win32;
using WeifenLuo.WinFormsUI.Docking;



namespace LanlaNex
{
    /// <summary>
    /// Dock window built on DockContent. In viewer mode the constructor wires no editing handlers,
    /// so only selection, expansion and mouse-leave events reach this class, and UpdateButtons
    /// hides the editing buttons.
    /// </summary>
    public class PPLInventoryForm : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Chooses how DoMenu builds its popup. CONTEXT offers edit, delete, substitute, action and
        /// add-child items. ADD_ONLY starts with the edit, delete and substitute flags cleared, so
        /// the menu is mostly the add-child submenus plus a few type-specific extras.
        /// </summary>
        public enum MENU_MODE
        {
            CONTEXT,
            ADD_ONLY
        }

        /// <summary>
        /// Signature for MenuEventHandlerEvent. DoMenu raises it once with index -1 before the
        /// popup opens, so handlers can append their own items, and once after with the chosen
        /// index by reference, so they can act on the choice or rewrite it. DoDrop raises it only
        /// in the first way, before the merge/substitute menu.
        /// </summary>
        public delegate void MenuEventHandler(object sender, OBRAVOPopupMenu pMenu, OBRAVOElement elemOver, ref int pItemIndex);
        /// <summary>
        /// Occurs when [menu event handler].
        /// </summary>
        public event MenuEventHandler MenuEventHandlerEvent;

        /// <summary>
        /// Main application object. It holds the current groundline, the catalog, the 3D view and
        /// the menu check items that this form reads, and it receives every edit notification. It
        /// is assigned in the constructor before the first UpdateButtons call, which reads
        /// ViewerMode from it.
        /// </summary>
        public OBRAVOMain cOBRAVOMain;
        public OBRAVOGroundLine CurrentGroundline = null;
        public Guid cGuid;
        /// <summary>
        /// The docking layout saves and matches this window by the Guid string returned here, so
        /// each instance needs its own cGuid value.
        /// </summary>
        protected override string GetPersistString()
        {
            return this.cGuid.ToString();
        }
        /// <summary>
        /// Scroll position -- This is set and used when Saving and Restoring the expansion State.
        /// </summary>
        private System.Drawing.Point cScrollPosition = new Point(0,0);
        /// <summary>
        /// Holds the selection as it was just before SelectElement changed it. DoMenu offers
        /// Extra-Guy (394) only when this holds exactly one anchor, and the 394 handler then reuses
        /// that anchor instead of creating a new one.
        /// </summary>
        public List<OBRAVOElement> cPriorSelection;
        /// <summary>
        /// Content of the info tip: the element, the mode and the load data. MouseMove fills it,
        /// and DoMenu, MouseLeave and MouseMove clear DisplayedElement whenever they close the
        /// popup.
        /// </summary>
        private InfoTipControl cInfoTip;
        /// <summary>
        /// Popup host for cInfoTip. AutoClose is turned off in the constructor, so this class has
        /// to close it on every path that hides the tip.
        /// </summary>
        private Popup cInfoTipPopup;
        /// <summary>
        /// MouseMove over the tree sets this to false. DoInsertKey reads it: when true the add menu
        /// opens at the cursor, otherwise beside the selected node.
        /// </summary>
        public bool cSelectionWasFrom3Dview = false;

        #region FORM AND SESSION MAINTENANCE

        /// <summary>
        /// Initializes a new instance of the <see cref="OBRAVOInventoryForm"/> class.
        /// </summary>
        /// <param name="pOBRAVOMain">The p OBRAVO main.</param>
        public PPLInventoryForm(OBRAVOMain pOBRAVOMain)
        {
          // Creates the toolbar and the tree before any of the handler wiring below touches
          // obravoTreeBase1.
          InitializeComponent();

          // Editing gestures are wired only outside viewer mode. These cover drag and drop, label
          // editing, the '+'/'-' keys and the context menu. A viewer gets selection, expansion and
          // info-tip handling alone.
          if (!pOBRAVOMain.ViewerMode)
          {
            this.obravoTreeBase1.AllowDrop = true;
            this.obravoTreeBase1.LabelEdit = true;
            this.obravoTreeBase1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(obravoTreeBase1_NodeMouseDoubleClick);
            this.obravoTreeBase1.AfterCollapse += new TreeViewEventHandler(obravoTreeBase1_AfterCollapse);
            this.obravoTreeBase1.BeforeLabelEdit += new NodeLabelEditEventHandler(obravoTreeBase1_BeforeLabelEdit);
            this.obravoTreeBase1.AfterLabelEdit += new NodeLabelEditEventHandler(obravoTreeBase1_AfterLabelEdit);
            this.obravoTreeBase1.MouseUp += new MouseEventHandler(obravoTreeBase1_MouseUp);
            this.obravoTreeBase1.DragDrop += new DragEventHandler(obravoTreeBase1_DragDrop);
            this.obravoTreeBase1.MouseMove += new MouseEventHandler(obravoTreeBase1_MouseMove);
            this.obravoTreeBase1.DragEnter += new DragEventHandler(obravoTreeBase1_DragEnter);
            this.obravoTreeBase1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(obravoTreeBase1_ItemDrag);
            this.obravoTreeBase1.DragOver += new DragEventHandler(inventory_DragOver);
            this.obravoTreeBase1.KeyPress +=new KeyPressEventHandler(obravoTreeBase1_KeyPress);
            this.obravoTreeBase1.ShowContextMenu += new OBRAVOTreeBase.ShowContextMenuHandler(obravoTreeBase1_ShowContextMenu);
          }
          // These three handlers are wired in every mode. Selection changes refresh the buttons,
          // expansion can rebuild the filtered 3D view, and leaving the tree hides the info tip.
          this.obravoTreeBase1.AfterSelect += new TreeViewEventHandler(obravoTreeBase1_AfterSelect);
          this.obravoTreeBase1.AfterExpand += new TreeViewEventHandler(obravoTreeBase1_AfterExpand); 
          this.obravoTreeBase1.MouseLeave += new System.EventHandler(this.obravoTreeBase1_MouseLeave);

          // The tip popup takes no focus when it opens and does not close itself, so typing and
          // selection stay with the tree. MouseMove, MouseLeave and DoMenu close it explicitly.
          this.cInfoTip = new InfoTipControl();
          this.cInfoTipPopup = new Popup(this.cInfoTip);
          this.cInfoTipPopup.AutoClose = false;
          this.cInfoTipPopup.FocusOnOpen = false;
          this.cInfoTipPopup.ShowingAnimation = PopupAnimations.Blend;
          this.cInfoTipPopup.HidingAnimation = PopupAnimations.Blend;

          // Must be set before UpdateButtons below, which reads ViewerMode and menu items through
          // this reference.
          this.cOBRAVOMain = pOBRAVOMain;
          // Node icons index into the main object's shared image list. Rebuild and
          // UpdateDisplayForElement set ImageIndex values from elements against this list.
          this.obravoTreeBase1.ImageList = cOBRAVOMain.IconImageList;
          this.obravoTreeBase1.ItemHeight = 15;
          // First button refresh: with no nodes yet, most buttons start disabled, and in viewer
          // mode the editing buttons are hidden.
          this.UpdateButtons();

        }

        #endregion

        #region INVENTORY FORM EVENT HANDLERS

        #pragma warning disable 1591

        /// <summary>
        /// '+' moves the single selected node one place later among its siblings and '-' one place
        /// earlier. Any other key is left to the tree's default handling.
        /// </summary>
        void obravoTreeBase1_KeyPress(object sender, KeyPressEventArgs e)
        {
          if (e.KeyChar == '+')
          {
            this.MoveSelectedNode(true);
            return;
          }
          if (e.KeyChar == '-')
          {
            this.MoveSelectedNode(false);
            return;
          }
        }

        #pragma warning restore 1591

        #endregion

        #region INVENTORY FORM PUBLIC INTERFACE METHODS
#pragma warning disable 1591


        /// <summary>
        /// Swaps the selected node with a neighbour in both the tree and the parent element's
        /// Children list, so the visible order and the model order stay matched. It does nothing
        /// unless exactly one node is selected and that node has a parent node. Exceptions are
        /// logged rather than thrown to the key handler.
        /// </summary>
        private void MoveSelectedNode(bool pDown)
        {
          try
          {
            if (this.obravoTreeBase1.SelectedNodes.Count == 1 && this.obravoTreeBase1.SelectedNode.Parent != null)
            {
              TreeNode lParentNode = this.obravoTreeBase1.SelectedNode.Parent;
              TreeNode lSelNode = this.obravoTreeBase1.SelectedNode;
              OBRAVOMain.DebugAssert(lParentNode.Tag is OBRAVOElement);
              OBRAVOMain.DebugAssert(lSelNode.Tag is OBRAVOElement);
              OBRAVOMain.DebugAssert(lParentNode.Nodes.Contains(lSelNode));
              // This cast will succeed.  The parent node in the tree cannot be a catalog folder

              int lSelIndex = lParentNode.Nodes.IndexOf(lSelNode);
              // Example: a node at index 2 with pDown true gets neighbour index 3. At index 0 with
              // pDown false the neighbour index is -1, which the bound check below rejects.
              int lOtherIndex = lSelIndex;
              if (pDown)
                lOtherIndex++;
              else
                lOtherIndex--;
              // Moving before the first sibling or past the last is a silent no-op, so holding '+'
              // at the end of a list does nothing.
              if (lOtherIndex < 0 || lOtherIndex >= lParentNode.Nodes.Count)
                return;
              TreeNode lOtherNode = lParentNode.Nodes[lOtherIndex];
              OBRAVOMain.DebugAssert(lOtherNode.Tag is OBRAVOElement);
              // This cast will succeed.  The parent node in the tree cannot be a catalog folder
              if (lSelIndex < lOtherIndex)
              {
                // remove the secondmost node to prevent moving initial index if the other node is before lSelNode
                lParentNode.Nodes.RemoveAt(lOtherIndex);
                lParentNode.Nodes.RemoveAt(lSelIndex);
                // With indexes 2 and 3 the neighbour goes back in at 2 and then the selected node
                // at 3, which leaves the two swapped and every other sibling in place.
                lParentNode.Nodes.Insert(lSelIndex, lOtherNode);
                lParentNode.Nodes.Insert(lOtherIndex, lSelNode);
              }
              else
              {
                // Mirror case, where the selected node has the higher index and is removed first.
                // Example: selected at 3 and neighbour at 2 removes 3 and then 2, inserts the
                // selected node at 2 and the neighbour at 3.
                lParentNode.Nodes.RemoveAt(lSelIndex);
                lParentNode.Nodes.RemoveAt(lOtherIndex);
                lParentNode.Nodes.Insert(lOtherIndex, lSelNode);
                lParentNode.Nodes.Insert(lSelIndex, lOtherNode);
              }

              OBRAVOElement lParentElement = lParentNode.Tag as OBRAVOElement;
              OBRAVOElement lSelElement = lSelNode.Tag as OBRAVOElement;
              OBRAVOElement lOtherElement = lOtherNode.Tag as OBRAVOElement;

              // The model swap looks up each element's position in its parent's Children list
              // again rather than reusing the tree indexes. That makes it follow the element
              // list's own order.
              lSelIndex = lParentElement.Children.IndexOf(lSelElement);
              lOtherIndex = lParentElement.Children.IndexOf(lOtherElement);

              // A plain three-step reference swap of the two children in the parent element's
              // list.
              OBRAVOElement lTemp = lParentElement.Children[lSelIndex];
              lParentElement.Children[lSelIndex] = lParentElement.Children[lOtherIndex];
              lParentElement.Children[lOtherIndex] = lTemp;
            }
          }
          catch (Exception lException)
          {
            // Any failure, such as a Tag that is not an element, is logged, and the tree may then
            // have been reordered without the model.
            OBRAVOMain.LogException(lException);
          }
        }

        /// <summary>
        /// Finds the tree node.
        /// </summary>
        /// <param name="pElem">The p elem.</param>
        /// <param name="pNodes">The p nodes.</param>
        /// <returns></returns>
        public TreeNode FindTreeNode(OBRAVOElement pElem, TreeNodeCollection pNodes)
        {
          // Depth-first, pre-order search comparing each Tag with pElem by reference. It returns
          // the first matching node, or null when no node shows the element. Every Tag must be
          // null or an OBRAVOElement, because the cast throws on any other object.
          foreach (TreeNode lNode in pNodes)
          {
            if ((OBRAVOElement)lNode.Tag == pElem)
              return lNode;

            // Searches the whole subtree of a node before moving to that node's next sibling.
            TreeNode lSubNode = FindTreeNode(pElem, lNode.Nodes);
            if (lSubNode != null)
              return lSubNode;
          }
          return null;
        }

        /// <summary>
        /// Sets the filter.
        /// </summary>
        /// <param name="pFilter">if set to <c>true</c> [p filter].</param>
        public void SetFilter(bool pFilter)
        {
          // Applies the filter from every root. With pFilter true, each element's FilterShow
          // becomes whether its node is reachable through expanded ancestors. With false, every
          // element is shown again.
          foreach (TreeNode lNode in this.obravoTreeBase1.Nodes)
          {
            SetFilter(lNode, pFilter);
          }
        }

        /// <summary>
        /// True when every ancestor of the node is expanded, that is, the node is reachable by
        /// scrolling. A root node is always active. Example: a grandchild whose grandparent is
        /// collapsed returns false, even if its own parent is expanded.
        /// </summary>
        private bool NodeIsActive(TreeNode pNode)
        {
          TreeNode lThisNode = pNode;

          while (lThisNode.Parent != null)
          {
            if (!lThisNode.Parent.IsExpanded)
              return false;

            lThisNode = lThisNode.Parent;
          }
          return true;
        }

        private void SetFilter(TreeNode pNode, bool pFilter)
        {
          // Nodes with a null Tag are skipped, but their children are still visited by the loop at
          // the end.
          OBRAVOElement lElement = (OBRAVOElement)pNode.Tag;
          if (lElement != null)
          {
            if (pFilter)
            {
              // A node hidden under a collapsed ancestor gets FilterShow false, so the views built
              // from it leave that element out.
              lElement.FilterShow = NodeIsActive(pNode);
              if (!lElement.FilterShow)
              {
                // This static flag is only ever set here, never cleared. SignalFilter reads it to
                // decide whether filter colouring applies at all.
                OBRAVOElement.FilterAppliedToAnyElement = true;
              }
            }
            else
            {
              lElement.FilterShow = true;
            }
          }
          // Recursion visits every node in the tree, whatever its expansion state, so all elements
          // get a FilterShow value.
          foreach (TreeNode lNode in pNode.Nodes)
          {
            SetFilter(lNode, pFilter);
          }
        }

        /// <summary>
        /// Recolours every node's background from its element's status and filter state.
        /// UpdateButtons calls this at the end of each refresh, so colours follow every selection
        /// change.
        /// </summary>
        public void SignalFilter()
        {
          foreach (TreeNode lNode in this.obravoTreeBase1.Nodes)
          {
            SignalFilter(lNode);
          }
        }

        private void SignalFilter(TreeNode pNode)
        {
          // A node counts as selected when it is in the multi-selection list or is the single
          // SelectedNode.
          bool lSelected = this.obravoTreeBase1.SelectedNodes.Contains(pNode) || this.obravoTreeBase1.SelectedNode == pNode;
          OBRAVOElement lElement = (OBRAVOElement)pNode.Tag;
          // Starts from the node's current colour, so nodes without an element keep whatever
          // background they already had.
          Color lToColor = pNode.BackColor;
          if (lElement != null)
          {
            // With status display on, the background follows TBDstatus: INITIAL is MistyRose,
            // COMPLETE LemonChiffon, ACCEPTED PaleGreen, and anything else White. With it off,
            // every element becomes White.
            if (cOBRAVOMain.showTBDItemStatusToolStripMenuItem.Checked)
            {
              switch (lElement.TBDstatus)
              {
                case OBRAVOElement.TBD_STATUS.INITIAL:
                  {
                    lToColor = Color.MistyRose;
                    break;
                  }
                case OBRAVOElement.TBD_STATUS.COMPLETE:
                  {
                    lToColor = Color.LemonChiffon;
                    break;
                  }
                case OBRAVOElement.TBD_STATUS.ACCEPTED:
                  {
                    lToColor = Color.PaleGreen;
                    break;
                  }
                default:
                  {
                    lToColor = Color.White;
                    break;
                  }
              }
            }
            else lToColor = Color.White;

            // Selection overrides the status colour with DarkBlue.
            if (lSelected) lToColor = Color.DarkBlue;

            // For elements filterable by height or angle, filter colouring replaces the status
            // colour completely. Once the static flag is set, elements for which
            // FilterAppliedToThisElement(ANY) returns false turn Yellow, or DarkGreen when
            // selected. Every other case falls back to White or DarkBlue.
            if (lElement.FilterableByHeightOrAngle())
            {
              if (!OBRAVOElement.FilterAppliedToAnyElement)
              {
                if (lSelected)
                  lToColor = Color.DarkBlue;
                else
                  lToColor = Color.White;
              }
              else
              {
                if (lElement.FilterAppliedToThisElement(OBRAVOElement.FILTER_TYPE.ANY))
                {
                  if (lSelected)
                    lToColor = Color.DarkBlue;
                  else
                    lToColor = Color.White;
                }
                else
                {
                  if (lSelected)
                    lToColor = Color.DarkGreen;
                  else
                    lToColor = Color.Yellow;
                }
              }
            }
          }

          // The colour is written only when it differs from the current one.
          if (pNode.BackColor != lToColor)
          {
            pNode.BackColor = lToColor;
          }

          // Children are recoloured after their parent, down the whole tree.
          foreach (TreeNode lNode in pNode.Nodes)
          {
            SignalFilter(lNode);
          }

        }

        /// <summary>
        /// Save the state of whether nodes are expanded or not. This is used to when restoring a tree view to expanded/contracted state as when returning from the catalog.
        /// </summary>
        /// <param name="pNode">The p node.</param>
        public void SaveExpansionState(TreeNode pNode)
        {
          // Copies each node's IsExpanded into its element's TreeNodeExpanded, recursively.
          // Because the flags live on the elements, they survive Nodes.Clear and a BuildTreeView
          // rebuild, and RestoreExpansionState reads them back afterwards.
          OBRAVOElement E = (OBRAVOElement)pNode.Tag;
          if (E != null)
            E.TreeNodeExpanded = pNode.IsExpanded;
          foreach (TreeNode lNode in pNode.Nodes)
          {
            SaveExpansionState(lNode);
          }
        }

        /// <summary>
        /// Get the scroll position.
        /// </summary>
        private System.Drawing.Point GetTreeViewScrollPos(TreeView treeView)
        {
          // Reads the native horizontal and vertical scroll positions through WinFuncs. X holds
          // the horizontal position and Y the vertical one, which is the layout
          // SetTreeViewScrollPos expects.
          return new Point(
            WinFuncs.GetScrollPos((int)treeView.Handle, (int)WinFuncs.SB_IHORZ),
            WinFuncs.GetScrollPos((int)treeView.Handle, (int)WinFuncs.SB_IVERT));
        }

        /// <summary>
        /// Restore the scroll position.
        /// </summary>
        private void SetTreeViewScrollPos(TreeView treeView, System.Drawing.Point scrollPosition)
        {
          // Writes the saved positions back through WinFuncs, horizontal first and then vertical.
          WinFuncs.SetScrollPos(treeView.Handle, (int)WinFuncs.SB_IHORZ, scrollPosition.X, true);
          WinFuncs.SetScrollPos(treeView.Handle, (int)WinFuncs.SB_IVERT, scrollPosition.Y, true);
        }

        public void ResetScrolPosition()
        {
          // After this, the next RestoreExpansionState scrolls to the top-left corner instead of
          // the last saved position.
          cScrollPosition = new Point(0, 0);
        }
        /// <summary>
        /// Saves the expansion state.
        /// </summary>
        public void SaveExpansionState()
        {
          // The scroll position is captured first, while the old nodes still exist. The save,
          // clear, BuildTreeView, restore sequence used after structural edits relies on that.
          cScrollPosition = GetTreeViewScrollPos(obravoTreeBase1);

          foreach (TreeNode lNode in this.obravoTreeBase1.Nodes)
          {
            SaveExpansionState(lNode);
          }
        }

        /// <summary>
        /// Restores the expansion state.
        /// </summary>
        /// <param name="pNode">The p node.</param>
        public void RestoreExpansionState(TreeNode pNode)
        {
          // Expands or collapses each tagged node to match its element's TreeNodeExpanded.
          // Untagged nodes keep their state, but their children are still visited.
          OBRAVOElement E = (OBRAVOElement)pNode.Tag;
          if (E != null)
          {
            if (E.TreeNodeExpanded)
              pNode.Expand();
            else
              pNode.Collapse();
          }
          // Recurses into children whether or not the parent ends up expanded, so nested states
          // are set in full and show correctly when a collapsed parent is opened later.
          foreach (TreeNode lNode in pNode.Nodes)
          {
            RestoreExpansionState(lNode);
          }
        }

        /// <summary>
        /// Restores the expansion state.
        /// </summary>
        public void RestoreExpansionState()
        {
          // Expands first, then scrolls, because expansion changes how tall the tree's content is
          // and therefore what the saved scroll position points at.
          foreach (TreeNode lNode in this.obravoTreeBase1.Nodes)
          {
            RestoreExpansionState(lNode);
          }

          SetTreeViewScrollPos(obravoTreeBase1, cScrollPosition);

          // Refreshes buttons and colours, since nodes made visible by expansion may need
          // recolouring.
          this.UpdateButtons();
        }

        /// <summary>
        /// Clears the selection.
        /// </summary>
        public void ClearSelection()
        {
          // Resets each selected node's colours to White on Black, because SignalFilter colours
          // only nodes it reaches from the tree and a removed selection would otherwise keep its
          // highlight.
          foreach (TreeNode lNode in this.obravoTreeBase1.SelectedNodes)
          {
            if (lNode != null) lNode.BackColor = Color.White;
            if (lNode != null) lNode.ForeColor = Color.Black;
          }
          if (this.obravoTreeBase1.SelectedNode != null)
          {
            this.obravoTreeBase1.SelectedNode.BackColor = Color.White;
            this.obravoTreeBase1.SelectedNode.ForeColor = Color.Black;
          }
          this.obravoTreeBase1.SelectedNodes.Clear();
          // Adds a temporary 'Dummy' root, makes it the selected node, removes it and clears
          // SelectedNode. This leaves the tree with no selected node at all; the same trick is
          // used on a left click in empty space.
          this.obravoTreeBase1.SelectedNode = this.obravoTreeBase1.Nodes.Add("Dummy");
          this.obravoTreeBase1.SelectedNode.Remove();
          this.obravoTreeBase1.SelectedNode = null;
          // With nothing selected, UpdateButtons disables the single-selection tools.
          this.UpdateButtons();
        }

        /// <summary>
        /// Refreshes icons only. The recursion is wrapped in BeginUpdate and EndUpdate, so the tree
        /// redraws once at the end instead of once per node.
        /// </summary>
        public void UpdateGuys()
        {
          this.obravoTreeBase1.BeginUpdate();
          this.UpdateElementOverloadedSignal(this.obravoTreeBase1.Nodes);
          this.obravoTreeBase1.EndUpdate();
        }

        private void UpdateElementOverloadedSignal(TreeNodeCollection pNodes)
        {
          foreach (TreeNode lTreeNode in pNodes)
          {
            if (lTreeNode.Tag is OBRAVOElement)
            {
              OBRAVOElement lElem = lTreeNode.Tag as OBRAVOElement;
              // Only guy/brace, anchor, span and crossarm nodes get their icon recomputed. Their
              // ImageIndex is asked for in INVENTORY mode, and the selected icon is kept equal to
              // it.
              if (lElem is OBRAVOGuyBrace || lElem is OBRAVOAnchor || lElem is OBRAVOSpan || lElem is OBRAVOCrossArm)
              {
                lTreeNode.ImageIndex = lElem.ImageIndex(this.cOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                lTreeNode.SelectedImageIndex = lTreeNode.ImageIndex;
              }
            }
            // Recurses through every node, including those under elements of other types.
            UpdateElementOverloadedSignal(lTreeNode.Nodes);
          }
        }

        /// <summary>
        /// Rebuilds this instance from updated data.
        /// </summary>
        public void Rebuild()
        {
          // With no current groundline there is nothing to refresh. Otherwise the groundline
          // element's monitor is held during the refresh, which keeps out any other code that
          // locks that same object.
          if (cOBRAVOMain.cCurrentGroundlineElement == null)  
            return;

          lock (cOBRAVOMain.cCurrentGroundlineElement)
          {
            this.obravoTreeBase1.BeginUpdate();
            Rebuild(this.obravoTreeBase1.Nodes);
            this.obravoTreeBase1.EndUpdate();
          }
        }

        /// <summary>
        /// Rebuilds the specified p nodes.
        /// </summary>
        /// <param name="pNodes">The p nodes.</param>
        private void Rebuild(TreeNodeCollection pNodes)
        {
          // Rewrites the text and icons in place without adding or removing nodes. Elements added
          // or removed since the last build therefore need a full BuildTreeView instead.
          foreach (TreeNode lTreeNode in pNodes)
          {
            if (lTreeNode.Tag != null)
            {
              OBRAVOElement lElem = (OBRAVOElement)lTreeNode.Tag;
              if (lElem != null)
              {
                // Text and icon both come from the element in INVENTORY display mode, the same
                // mode BuildTreeView is called with throughout this form.
                lTreeNode.Text = lElem.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                lTreeNode.ImageIndex = lElem.ImageIndex(this.cOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                lTreeNode.SelectedImageIndex = lTreeNode.ImageIndex;
              }
            }
            Rebuild(lTreeNode.Nodes);
          }
        }

        /// <summary>
        /// Get all the selected elements in a list of OBRAVOElements.
        /// </summary>
        /// <returns>A collection of OBRAVOElements</returns>
        public List<OBRAVOElement> GetSelectedElements()
        {
          // Returns a new list in SelectedNodes order, skipping nodes with no Tag. It is never
          // null; it is empty when nothing is selected. The single SelectedNode property is not
          // consulted, only the multi-selection list.
          List<OBRAVOElement> lList = new List<OBRAVOElement>();

          foreach (TreeNode lNode in this.obravoTreeBase1.SelectedNodes)
          {
            if (lNode.Tag != null)
            {
              OBRAVOElement lElem = (OBRAVOElement)lNode.Tag;
              if (lElem != null)
              {
                lList.Add(lElem);
              }
            }
          }

          return lList;
        }

        /// <summary>
        /// Selects the specified p element.
        /// </summary>
        /// <param name="pElement">The p element.</param>
        /// <param name="pToggle">if set to <c>true</c> [p toggle].</param>
        /// <returns></returns>
        public bool SelectElement(OBRAVOElement pElement, bool pToggle)
        {
          // Records the previous selection, then selects pElement's node. With pToggle true the
          // node is added to or removed from the multi-selection; with false it becomes the only
          // selected node. Returns true only when a node was found and it is not the groundline.
          // Any exception ends in a debug failure and false.
          try
          {
            try
            {
              // save prior selection
              cPriorSelection = null;
              // Snapshot taken before any change. DoMenu's Extra-Guy item and its handler rely on
              // this being the selection from before the latest click.
              cPriorSelection = this.GetSelectedElements();
            }
            catch { OBRAVOMain.DebugFail("Unexpected error in GetSelectedElement"); }

            // Full-tree search. An element with no node gets a button refresh and a false result.
            TreeNode lNode = this.FindTreeNode(pElement, this.obravoTreeBase1.Nodes);
            if (lNode != null)
            {
              // do select node
              if (lNode.Tag != null && lNode.Tag is OBRAVOElement && !(lNode.Tag is OBRAVOGroundLine))
              {

                if (pToggle)
                {
                  // toggle node in selections
                  List<TreeNode> lNodes = new List<TreeNode>();

                  try
                  {
                    bool lFound = false;
                    // Rebuilds the selection without the target element and appends the target if
                    // it was not there. Example: with {A, B} selected, toggling B gives {A} and
                    // toggling C gives {A, B, C}. Matching is by Tag, so two nodes for one element
                    // count as the same.
                    foreach (TreeNode lSelNode in this.obravoTreeBase1.SelectedNodes)
                    {
                      if (lSelNode.Tag != lNode.Tag)
                        lNodes.Add(lSelNode);
                      else
                        lFound = true;
                    }
                    if (!lFound)
                      lNodes.Add(lNode);
                  }
                  catch
                  {
                    // unexpected, protect for safety
                    lNodes.Add(lNode);
                  }
                  // Assigning a new list replaces the whole multi-selection in one step.
                  this.obravoTreeBase1.SelectedNodes = lNodes;
                }
                else
                {
                  // set one node in selected nodes
                  List<TreeNode> lNodes = new List<TreeNode>();
                  lNodes.Add(lNode);
                  this.obravoTreeBase1.SelectedNodes = lNodes;
                }
                // Expands ancestors and scrolls as needed so the chosen node is on screen.
                lNode.EnsureVisible();
                this.UpdateButtons();
                return true;
              }
            }
            this.UpdateButtons();
          }
          catch
          {
            OBRAVOMain.DebugFail("Unexpected error in SelectElement");
          }

          return false;
        }

        /// <summary>
        /// Patches one node's text and icons after its element changed. Returns false when no node
        /// shows the element; the tree is then left as it is.
        /// </summary>
        public bool UpdateDisplayForElement(OBRAVOElement pElement)
        {
          TreeNode lElemNode = this.FindTreeNode(pElement, this.obravoTreeBase1.Nodes);
          if (lElemNode != null)
          {
            lElemNode.Text = pElement.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
            lElemNode.ImageIndex = pElement.ImageIndex(this.cOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
            lElemNode.SelectedImageIndex = lElemNode.ImageIndex;
            return true;
          }
          return false;
        }

        #endregion

        #region PRIVATE INVENTORY FORM DOCKING METHODS

        /// <summary>
        /// Handles the ItemDrag event of the obravoTreeBase1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The e.</param>
        private void obravoTreeBase1_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
          // Only element nodes other than the groundline can be dragged. The dragged element is
          // published in the static gDraggingElement, from which GetDropEffect and DoDrop read it,
          // and it is cleared once DragElementAsDataItem returns.
          TreeNode lNode = (TreeNode)e.Item;
          if (!(lNode.Tag is OBRAVOElement))
            return;
          if (lNode.Tag is OBRAVOGroundLine)
            return;

          OBRAVOMain.gDraggingElement = (OBRAVOElement)lNode.Tag;
          // Stores the dragged subtree's expansion flags on its elements before the drag starts.
          this.SaveExpansionState(lNode);
          this.cOBRAVOMain.DragElementAsDataItem(this, OBRAVOMain.gDraggingElement);
          OBRAVOMain.gDraggingElement = null;
        }

        /// <summary>
        /// Saves the element to stream.
        /// </summary>
        /// <param name="pElement">The p element.</param>
        /// <param name="pStream">The p stream.</param>
        private void SaveElementToStream(OBRAVOElement pElement, Stream pStream)
        {
          // The element is written under a single "OBRAVO" root.
          OBRAVOSerializer lSerializer = new OBRAVOSerializer(pElement.GetSchemaKey());
          // Serialises through OBRAVOSerializer keyed by the element's schema key, and writes an
          // indented UTF-8 XML document with one 'OBRAVO' root around the serializer's output. The
          // caller owns pStream; it is not closed here.
          pElement.Serialize(lSerializer);
          XmlTextWriter lWriter = new XmlTextWriter(pStream, Encoding.UTF8);

          lWriter.Formatting = Formatting.Indented;
          lWriter.WriteStartDocument();
          lWriter.WriteStartElement("OBRAVO");
          lSerializer.SaveToXMLstream(lWriter);
          lWriter.WriteEndElement();
          lWriter.WriteEndDocument();
          lWriter.Flush();
          // Rewinds after Flush so that whoever reads the stream next starts at the document's
          // first byte rather than at its end.
          pStream.Seek(0, SeekOrigin.Begin);
        }

        private void obravoTreeBase1_DragEnter(object sender, DragEventArgs e)
        {
          // Leaves the entry effect to the main object, which handles both element and catalog
          // folder drags.
          e.Effect = this.cOBRAVOMain.DoDragEnterElementOrFolder(e);
        }

        /// <summary>
        /// Sets the cursor effect while dragging over the tree. A single .pplx file over empty
        /// space is a Copy. An element over empty space is a Copy only when it is a pole. Over an
        /// element node the decision goes to GetDropEffect.
        /// </summary>
        void inventory_DragOver(object sender, DragEventArgs e)
        {
          // Screen coordinates from the event are mapped to the tree's client coordinates before
          // hit-testing for a node.
          Point lMousePoint = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
          TreeNode lOverNode = ((TreeView)sender).GetNodeAt(lMousePoint);

          if (lOverNode == null && e.Data.GetDataPresent(DataFormats.FileDrop, false))
          {
            String[] strFileNames = (String[])e.Data.GetData(DataFormats.FileDrop);
            // The file match is case-insensitive after trimming, so 'job.PPLX ' qualifies. Two
            // files, or a different extension, fall through to the element rules.
            if (strFileNames.Length == 1 && strFileNames[0].Trim().ToUpper().EndsWith(".PPLX"))
            {
              e.Effect = DragDropEffects.Copy;
              return;
            }
          }

          if (sender == null)
            return;

          if (!(sender is TreeView))
            return;

          // Empty space accepts only a pole, which DoDrop turns into a new pole built from it as a
          // template.
          if (lOverNode == null)
          {
            if (OBRAVOMain.gDraggingElement != null && OBRAVOMain.gDraggingElement is OBRAVOPole)
              e.Effect = DragDropEffects.Copy;
            else
              e.Effect = DragDropEffects.None;
            return;
          }

          // A node without an element leaves the effect as it was last set.
          if (!(lOverNode.Tag is OBRAVOElement))
            return;

          OBRAVOElement lCandidateDropTargetElement = (OBRAVOElement)lOverNode.Tag;

          // Drags within the tree pass no 3D flag, so GetDropEffect's 3D-view span branch never
          // applies here.
          e.Effect = this.GetDropEffect(lCandidateDropTargetElement);
        }

        public bool StubPoleMenuEnable()
        {
          // True when exactly one element is selected and it passes IsStubPoleCandidate. Suitable
          // for enabling a stub command.
          List <OBRAVOElement> lSel = this.GetSelectedElements();
          return lSel != null && lSel.Count == 1 && this.IsStubPoleCandidate(lSel[0]);
        }

        public void StubPoleMenu(bool pNewVersion)
        {
          List <OBRAVOElement> lSel = this.GetSelectedElements();
          // The same test as StubPoleMenuEnable, then the stub popup for that anchor. pNewVersion
          // is passed on unchanged to BuildStubPole.
          if (lSel != null && lSel.Count == 1 && this.IsStubPoleCandidate(lSel[0]))
          {
            this.StubPoleMenu(lSel[0] as OBRAVOAnchor, pNewVersion);
          }
        }

        public void StubPoleMenu(OBRAVOAnchor pAnchorToConvert, bool pNewVersion)
        {
          // Shows a popup of pole choices for turning an anchor into a stub pole. 99 copies the
          // current pole, 100 plus an offset builds a new pole of that type, and 0 cancels. An
          // anchor that fails the candidate test trips a debug assertion and is ignored.
          if (!this.IsStubPoleCandidate(pAnchorToConvert))
          {
            OBRAVOMain.DebugAssert(false);
            return;
          }

          OBRAVOPopupMenu lMenu = new OBRAVOPopupMenu();
          lMenu.AppendString(99, "&Copy Current Pole");

          lMenu.AppendSeparator();

          // ... Pole Types
          int lPoleIndex = 100;
          // Single poles
          lMenu.AppendString(lPoleIndex, "&Wood Pole");

          // Each further pole type appears only when its global allow flag is set. The result is
          // cast straight to POLE_TYPE after subtracting 100, so these offsets must follow that
          // enum's order.
          if (OBRAVOMain.gAllowSteelPoles)
            lMenu.AppendString(lPoleIndex + 1, "&Steel Pole");
          if (OBRAVOMain.gAllowConcretePoles)
            lMenu.AppendString(lPoleIndex + 2, "Conc&rete Pole");
          if (OBRAVOMain.gAllowCompositePoles)
            lMenu.AppendString(lPoleIndex + 3, "Com&posite Pole");
          if (OBRAVOMain.gAllowSegmentedPoles)
            lMenu.AppendString(lPoleIndex + 4, "Se&gmented Pole");
          if (OBRAVOMain.gAllowMultiPoleStructures)
            lMenu.AppendString(lPoleIndex + 5, "&MultiPole Structure");
          if (OBRAVOMain.gAllowLatticeStructures)
            lMenu.AppendString(lPoleIndex + 6, "&Lattice Structure");
          lMenu.AppendSeparator();

          lMenu.AppendString(0, "&Cancel");
          Point lPoint = System.Windows.Forms.Control.MousePosition;
          // TrackPopupMenu returns the chosen item's ID. The menu is destroyed before the choice
          // is acted on.
          int lAddChoice = lMenu.TrackPopupMenu(lPoint, this);
          lMenu.DestroyMenu();
          if (lAddChoice == 0)
          {
            // Cancel
            return;
          }
          else if (lAddChoice == 99)
          {
            // Copy path: a shallow copy of the main pole becomes the stub. It returns silently if
            // there is no main pole or the copy is not a pole.
            OBRAVOPole lCopyPole = cOBRAVOMain.GetPole();
            if (lCopyPole == null)
            {
              return;
            }

            OBRAVOPole lNewPole =  lCopyPole.ShallowCopyElement() as OBRAVOPole;
            if (lNewPole == null)
            {
              return;
            }
            this.cOBRAVOMain.BuildStubPole(pAnchorToConvert, lNewPole, pNewVersion);
            return;
          }
          else
          {
            // Example: choosing 'Steel Pole' returns 101, which becomes POLE_TYPE value 1.
            OBRAVOMain.POLE_TYPE lPoleType = (OBRAVOMain.POLE_TYPE)(lAddChoice - 100);
            OBRAVOPole lNewPole = this.cOBRAVOMain.MakePole(lPoleType);
            if (lNewPole == null)
            {
              return;
            }
            // The new pole's creation dialog must end in OK; otherwise nothing is built and the
            // anchor stays as it was.
            if (lNewPole.CreateNewElementFromScratchOrSubstitute(cOBRAVOMain, true) != DialogResult.OK)
            {
              return;
            }
            this.cOBRAVOMain.BuildStubPole(pAnchorToConvert, lNewPole, pNewVersion);
            return;
          }
        }

        public bool IsStubPoleCandidate(OBRAVOElement pElement)
        {
          // An element qualifies only when all of these hold: stub creation is allowed globally,
          // it is an anchor, it is not in the catalog, and one of its direct children is a
          // guy/brace whose TypeString is exactly 'Span/Head'. Deeper descendants are not checked.
          if (!OBRAVOMain.gAllowStubPoleCreation)
            return false;
          if (!(pElement is OBRAVOAnchor))
            return false;
          if (pElement.IsInCatalog())
            return false;
          foreach (OBRAVOElement lChild in pElement.Children)
          {
            if (lChild is OBRAVOGuyBrace && lChild.TypeString == "Span/Head")
            {
              return true;
            }
          }
          return false;
        }

        public DragDropEffects GetDropEffect(OBRAVOElement pCandidateDropTargetElement, bool pSourceIs3Dview = false)
        {
          // Maps a candidate target and the dragged element to an effect. None rejects the drop,
          // Copy adds something as a child or as a new item, and Link stands for substitute, merge
          // or connect. Branches are tested in order and the first match wins. A null target or no
          // dragged element gives None.
          if (pCandidateDropTargetElement == null || OBRAVOMain.gDraggingElement == null)
            return DragDropEffects.None;

          // Note: The drop pocess is two part.  To drop you first must have a candidate drop target
          // and a dragging element.  At this point you check that the two are not the same (which would be silly)

          if (pCandidateDropTargetElement == OBRAVOMain.gDraggingElement)
          {
            return DragDropEffects.None;
          }
          else if (this.IsStubPoleCandidate(pCandidateDropTargetElement) && OBRAVOMain.gDraggingElement is OBRAVOPole)
          {
            return DragDropEffects.Copy;
          }
          else if (pCandidateDropTargetElement.GetType() == OBRAVOMain.gDraggingElement.GetType() &&
            pCandidateDropTargetElement != OBRAVOMain.gDraggingElement &&
            !(pCandidateDropTargetElement is OBRAVOGenericEquipment) &&
            !(pCandidateDropTargetElement is OBRAVONotes) && 
            !(pCandidateDropTargetElement is OBRAVOLinkedURI))
          {
            return DragDropEffects.Link;
          }
          else if ((pCandidateDropTargetElement is OBRAVOWoodPole || pCandidateDropTargetElement is OBRAVOSteelPole || pCandidateDropTargetElement is OBRAVOSegmentedPole) &&
            (OBRAVOMain.gDraggingElement is OBRAVOWoodPole || OBRAVOMain.gDraggingElement is OBRAVOSteelPole || OBRAVOMain.gDraggingElement is OBRAVOSegmentedPole))
          {
            // pole of the wrong type, offer to substitute
            return DragDropEffects.Link;
          }
          else if (pCandidateDropTargetElement is OBRAVONode && OBRAVOMain.gDraggingElement is OBRAVOJunctionNode ||
                   pCandidateDropTargetElement is OBRAVOJunctionNode && OBRAVOMain.gDraggingElement is OBRAVONode)
          {
            return DragDropEffects.Link;
          }
          else if (OBRAVOMain.gDraggingElement is OBRAVOCatalogFolder)
          {
            foreach (OBRAVOElement lElement in OBRAVOMain.gDraggingElement.Children)
            {
              if (!pCandidateDropTargetElement.LegalChildren_Contains(lElement.GetType()))
              {
                return DragDropEffects.None;
              }
            }
            return DragDropEffects.Copy;
          }
          else if (pCandidateDropTargetElement.LegalChildren_Contains(OBRAVOMain.gDraggingElement.GetType()))
          {
            return DragDropEffects.Copy;
          }
          else if (pCandidateDropTargetElement is OBRAVOSegment)
          {
            // dragging a child element over a segment results in normal behavior for the parent element
            return this.GetDropEffect(pCandidateDropTargetElement.Parent, false);
          }
          else if (pCandidateDropTargetElement is OBRAVOCrossArm && OBRAVOMain.gDraggingElement is OBRAVOSpan)
          {
            // dragging a span over a crossarm results in adding or substiting a span under the first branch insulator becasue that is what the attachment geometry is itended to be, NOT what is visually obvious to the ignorant user staring at the display
            if (pCandidateDropTargetElement.Children_Include_Type(typeof(OBRAVOSpan), true))
            {
              return DragDropEffects.Link;
            }
            return DragDropEffects.None;
          }
          else if(pSourceIs3Dview && pCandidateDropTargetElement is OBRAVOPole && OBRAVOMain.gDraggingElement is OBRAVOSpan)
          {
            // dragging a span over a pole in the 3D view suggests the user wants to add or substitute at height.
            // Note: if the user drops this in a different place, the tree display will have to assist them in resolving an add or substitute choice, there may be more than one other span at this height, but usually not if they add or replace one from the 3D view
            double lBuryDepth = (pCandidateDropTargetElement as OBRAVOPole).SettingDepth;
            double lTolerance = 18.0d;
            bool lAddSpanOK = false;

            foreach (OBRAVOElement lChild in pCandidateDropTargetElement.Children)
            {
              if (lChild is OBRAVOInsulator)
              {

                // Height in pole is from BUTT, height in the view is height from GL.
                double lDelta = Math.Abs(lChild.CoordinateZ - lBuryDepth - this.cOBRAVOMain.c3DView.pole3Dview1.HitCoordinateZ);

                // The tolerance shrinks to each closer match, so the final flag reflects the
                // nearest insulator. The test is strict, so on a tie the earlier insulator wins.
                if (lDelta < lTolerance)
                {
                  lTolerance = lDelta;
                  lAddSpanOK = lChild.Children_Include_Type(typeof(OBRAVOSpan), false);
                }
              }
            }
            if (lAddSpanOK)
            {
              return DragDropEffects.Link;
            }
            return DragDropEffects.None;
          }

          // otherwise no drop
          return DragDropEffects.None;
        }

        public void PerformDrop(OBRAVOElement pDragDropTarget, double pOverrideCoordinateZ)
        {
          // Lets other code drop onto an element rather than a tree node. pOverrideCoordinateZ
          // carries a drop height, or 0 for none. Nothing happens when the element has no node.
          TreeNode lTargetTreeNode = this.FindTreeNode(
                                                        pDragDropTarget, 
                                                        this.obravoTreeBase1.Nodes
                                                      );

          if (lTargetTreeNode != null)
          {
            this.DoDrop(lTargetTreeNode, pOverrideCoordinateZ);
          }
        }
        
        /// <summary>
        /// Handles the DragDrop event of the obravoTreeBase1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The e.</param>
        private void obravoTreeBase1_DragDrop(object sender, DragEventArgs e)
        {
          // The same file test as DragOver. A single .pplx dropped on empty space is loaded once
          // TestAndPromptSave returns true. Every other drop goes to DoDrop with no height
          // override.
          Point lPoint = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
          TreeNode lTargetTreeNode = ((TreeView)sender).GetNodeAt(lPoint);
          if (lTargetTreeNode == null && e.Data.GetDataPresent(DataFormats.FileDrop, false))
          {
            String[] strFileNames = (String[])e.Data.GetData(DataFormats.FileDrop);
            if (strFileNames.Length == 1 && strFileNames[0].Trim().ToUpper().EndsWith(".PPLX"))
            {
              // A false result from TestAndPromptSave stops the load and leaves the current work
              // open.
              if (!this.cOBRAVOMain.TestAndPromptSave())
                return;

              this.cOBRAVOMain.LoadPoleFromFile(strFileNames[0].Trim(), true, true);
              return;
            }
          }
          this.DoDrop(lTargetTreeNode, 0.0);
        }

        /// <summary>
        /// For Drop Target and Dragging Element.
        /// </summary>
        /// <param name="overNode"></param>
        public void DoDrop(TreeNode overNode, double pOverrideCoordinateZ)
        {
          // Note: The drop pocess is two part.  To drop you first must have a candidate drop target
          // and a dragging element.  At this point you check that the two are not the same (which would be silly)
          if (overNode == null)
          {
            // drop to outside, special, adding elements from the catalog (eg a pole) to the tree
            if (OBRAVOMain.gDraggingElement != null && OBRAVOMain.gDraggingElement is OBRAVOPole)
            {
              // new pole from catalog instead of copy and edit
              if (cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.NEW_POLE_FROM_TEMPLATE, OBRAVOMain.gDraggingElement)
                && OBRAVOWarningPrompt.Show("New pole using this pole as a template?", "New Pole?", MessageBoxButtons.YesNo, OBRAVOWarningPrompt.MESSAGE_ID.New_Pole_From_Template_Warning, DialogResult.Yes) == DialogResult.Yes)
              {
                // A pole dropped on empty space becomes a new pole with it as template. This needs
                // the NEW_POLE_FROM_TEMPLATE permission and a Yes to the prompt.
                this.cOBRAVOMain.NewPoleFromTemplate((OBRAVOPole)OBRAVOMain.gDraggingElement);
              }
            }
            // Empty-space drops of anything other than a pole are ignored.
            return;
          }
          // From here on a drop needs an element node and a dragged element. The cases below are
          // tried in order: substituting a crossarm's spans, spans at height on a pole, spans on
          // an insulator, segment redirection, node/junction snapping, node-to-node beams, moving
          // into a lattice group, stubbing, pole type change, merge or substitute, and finally
          // folder or single-element adds.
          if (!(overNode.Tag is OBRAVOElement) || OBRAVOMain.gDraggingElement == null)
            return;

          OBRAVOElement lDragDropTarget = (OBRAVOElement)overNode.Tag;

          // A span on a crossarm that already has spans asks to substitute every span hanging from
          // an insulator anywhere below that crossarm. On No, control falls through to the later
          // general cases.
          if (OBRAVOMain.gDraggingElement is OBRAVOSpan && lDragDropTarget is OBRAVOCrossArm && lDragDropTarget.Children_Include_Type(typeof(OBRAVOSpan), true))
          {
            if (OBRAVOWarningPrompt.Show("Substitute all spans on crossarm?", "Substitute?", MessageBoxButtons.YesNo, OBRAVOWarningPrompt.MESSAGE_ID.Substitute_All_Spans_on_Crossarm_Prompt, DialogResult.Yes) == DialogResult.Yes)
            {
              // dropping a new span over a crossarm, offer to replace all spans already on the crossarm
              this.cOBRAVOMain.SnapForUndo("Substitute", lDragDropTarget);
              // GetElementList walks the crossarm's subtree. Only spans whose parent is an
              // insulator are substituted; each is then constrained, given wind/ice data and
              // repainted in place, without a tree rebuild.
              foreach (OBRAVOElement lChild in lDragDropTarget.GetElementList())
              {
                if (lChild is OBRAVOSpan && lChild.Parent is OBRAVOInsulator)
                {
                  lChild.Substitute(OBRAVOMain.gDraggingElement, this.cOBRAVOMain);
                  lChild.ConstrainCoordinatesIncludingChildren();
                  this.cOBRAVOMain.PopulateWindIce(lChild);
                  this.UpdateDisplayForElement(lChild);
                }
              }
              // The display data is reloaded and all displays rebuilt once, after the whole batch.
              this.cOBRAVOMain.ForceReloadDEP();
              this.cOBRAVOMain.RebuildAllDisplays();
              if (lDragDropTarget is OBRAVOEnvironment)
                this.cOBRAVOMain.FillEnvironmentCombo();
              cOBRAVOMain.KickIdleTimer();
              return;
            }
          }
          else if (OBRAVOMain.gDraggingElement is OBRAVOSpan && lDragDropTarget is OBRAVOPole && pOverrideCoordinateZ > 0.0d)
          {
            // 3D view implliies a replacement or addition at height, a none parent may occur after the change of height
            if (OBRAVOWarningPrompt.Show("Substitute all spans at height?", "Substitute?", MessageBoxButtons.YesNo, OBRAVOWarningPrompt.MESSAGE_ID.Substitute_All_Spans_at_Height, DialogResult.Yes) == DialogResult.Yes)
            {
              this.cOBRAVOMain.SnapForUndo("Substitute", lDragDropTarget);

              // Same geometry as in GetDropEffect: insulator CoordinateZ is measured from the butt
              // and the hit height from the ground line, so setting depth is subtracted before
              // comparing.
              double lBuryDepth = (lDragDropTarget as OBRAVOPole).SettingDepth;
              double lTolerance = 18.0d;
              List<OBRAVOSpan> lReplaceList = new List<OBRAVOSpan>();

              foreach (OBRAVOElement lChild in lDragDropTarget.Children)
              {
                if (lChild is OBRAVOInsulator && lChild.Children_Include_Type(typeof(OBRAVOSpan), false))
                {
                  // Height in pole is from BUTT, height in the view is height from GL.
                  double lDelta = Math.Abs(lChild.CoordinateZ - lBuryDepth - this.cOBRAVOMain.c3DView.pole3Dview1.HitCoordinateZ);
                  // Round to interger inches, could be smaller difference and this is the closest height, further decisions depend on if the difference is same as the best found
                  lDelta = Math.Round(lDelta);
                  // Rounded deltas tie exactly. An equal delta adds that insulator's spans to the
                  // list, and a smaller one clears the list first. Example: rounded deltas 7, 4, 4
                  // keep the spans of both insulators at 4 and drop those at 7. Nothing within 18
                  // leaves the list empty.
                  if (lDelta <= lTolerance)
                  {
                    if (lDelta < lTolerance)
                      lReplaceList.Clear();
                    lTolerance = lDelta;
                    foreach (OBRAVOElement lSpan in lChild.Children)
                    {
                      if (lSpan is OBRAVOSpan)
                      {
                        lReplaceList.Add(lSpan as OBRAVOSpan);
                      }
                    }
                  }
                }
              }

              // Only spans still hanging from an insulator are substituted; each is constrained,
              // given wind/ice data and repainted.
              foreach (OBRAVOElement lChild in lReplaceList)
              {
                if (lChild is OBRAVOSpan && lChild.Parent is OBRAVOInsulator)
                {
                  lChild.Substitute(OBRAVOMain.gDraggingElement, this.cOBRAVOMain);
                  lChild.ConstrainCoordinatesIncludingChildren();
                  this.cOBRAVOMain.PopulateWindIce(lChild);
                  this.UpdateDisplayForElement(lChild);
                }
              }
              this.cOBRAVOMain.ForceReloadDEP();
              this.cOBRAVOMain.RebuildAllDisplays();
              if (lDragDropTarget is OBRAVOEnvironment)
                this.cOBRAVOMain.FillEnvironmentCombo();
              cOBRAVOMain.KickIdleTimer();
              return;
            }
          }
          else if(OBRAVOMain.gDraggingElement is OBRAVOSpan && lDragDropTarget is OBRAVOInsulator && lDragDropTarget.Children_Include_Type(typeof(OBRAVOSpan), true))
          {
            // dragging a span over a insulator with spans, option to add or substitute all connected spans

            OBRAVOElementCollection lCheckElems = lDragDropTarget.GetElementList();

            bool lHasSiblings = false;
            foreach (OBRAVOElement lElem in lCheckElems)
            {
              if (lElem is OBRAVOSpan && lElem.Parent is OBRAVOInsulator)
              {
                if (!(OBRAVOMain.gDraggingElement as OBRAVOSpan).SameTypeAs(lElem as OBRAVOSpan))
                {
                  lHasSiblings = true;
                  break;
                }
              }
            }
            // When all existing spans are already the dragged type, no menu appears and the drop
            // continues to the rules below.
            if (lHasSiblings)
            {
              OBRAVOPopupMenu lMenu = new OBRAVOPopupMenu();
              lMenu.AppendString(100, "&Add Span");
              lMenu.AppendString(200, "&Substitute Spans");

              lMenu.AppendSeparator();

              lMenu.AppendString(0, "&Cancel");
              Point lPoint = System.Windows.Forms.Control.MousePosition;
              int lChoice = lMenu.TrackPopupMenu(lPoint, this);
              lMenu.DestroyMenu();
              if (lChoice == 0)
              {
                // Cancel
                return;
              }
              else if (lChoice == 200)
              {
                // Substitute replaces every span under an insulator in the target's subtree, the
                // same steps as the crossarm case.
                this.cOBRAVOMain.SnapForUndo("Substitute", lDragDropTarget);
                foreach (OBRAVOElement lChild in lCheckElems)
                {
                  if (lChild is OBRAVOSpan && lChild.Parent is OBRAVOInsulator)
                  {
                    lChild.Substitute(OBRAVOMain.gDraggingElement, this.cOBRAVOMain);
                    lChild.ConstrainCoordinatesIncludingChildren();
                    this.cOBRAVOMain.PopulateWindIce(lChild);
                    this.UpdateDisplayForElement(lChild);
                  }
                }
                this.cOBRAVOMain.ForceReloadDEP();
                this.cOBRAVOMain.RebuildAllDisplays();
                if (lDragDropTarget is OBRAVOEnvironment)
                  this.cOBRAVOMain.FillEnvironmentCombo();
                cOBRAVOMain.KickIdleTimer();
                return;
              }
              // else 100, add parallel is the behavior of the next if block
            }
          }
          // A segment redirects to its parent element and parent node for every dragged type
          // except materials, notes and linked URIs, which stay on the segment. A null parent
          // element or parent node ends the drop.
          if (lDragDropTarget is OBRAVOSegment && !(OBRAVOMain.gDraggingElement is OBRAVOMaterial)
            && !(OBRAVOMain.gDraggingElement is OBRAVONotes)
            && !(OBRAVOMain.gDraggingElement is OBRAVOLinkedURI))
          {
            // dragging a child element over a segment results in normal behavior for the parent element
            lDragDropTarget = lDragDropTarget.Parent;
            if (lDragDropTarget == null)
              return;
            overNode = overNode.Parent;
            if (overNode == null)
              return;
          }
          // A node and a junction node, neither in the catalog, in either order. The junction's
          // Node attribute becomes 'section.node' of the base node and the junction snaps to it.
          // Example: node N3 in section Base gives 'Base.N3'.
          if ((lDragDropTarget is OBRAVONode && !OBRAVOMain.gDraggingElement.IsInCatalog() && !lDragDropTarget.IsInCatalog() && OBRAVOMain.gDraggingElement is OBRAVOJunctionNode) ||
              (lDragDropTarget is OBRAVOJunctionNode && !OBRAVOMain.gDraggingElement.IsInCatalog() && !lDragDropTarget.IsInCatalog() && OBRAVOMain.gDraggingElement is OBRAVONode))
          {
            // adding a junction node whose location is derived from an original node
            // build a path to the node:
            // my structure origin combined with the new node containing the junction node
            OBRAVONode lBase = null;
            OBRAVOJunctionNode lConnection = null;
            if (lDragDropTarget is OBRAVONode)
            {
              lBase = lDragDropTarget as OBRAVONode;
              lConnection = OBRAVOMain.gDraggingElement as OBRAVOJunctionNode;

            }
            else
            {
              lBase = OBRAVOMain.gDraggingElement as OBRAVONode;
              lConnection = lDragDropTarget as OBRAVOJunctionNode;
            }
            string lNodeSpecString = lBase.GetLatticeSection(lBase).Name + "." + lBase.Name;
            this.cOBRAVOMain.SnapForUndo("Snap node", lDragDropTarget);
            lConnection.SetValue("Node", lNodeSpecString);
            lConnection.SnapNodeToJunction();

            // rebuild tree
            SaveExpansionState();
            this.obravoTreeBase1.Nodes.Clear();
            this.cOBRAVOMain.cCurrentGroundlineElement.BuildTreeView(this.obravoTreeBase1.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
            RestoreExpansionState();
            this.SelectElement(lBase, false);
            this.cOBRAVOMain.RebuildAllDisplays();
            this.cOBRAVOMain.ForceReloadDEP();
            this.cOBRAVOMain.KickIdleTimer();

          }
          // A node dropped on a node offers the available materials and creates a beam between the
          // two. The dragged node becomes Node1 and the target Node2.
          if (lDragDropTarget is OBRAVONode && !OBRAVOMain.gDraggingElement.IsInCatalog() && !lDragDropTarget.IsInCatalog() && OBRAVOMain.gDraggingElement is OBRAVONode)
          {
            // adding a node and a beam under it
            OBRAVOLatticeSection lSection = ((OBRAVONode)lDragDropTarget).GetLatticeSection(lDragDropTarget);

            List<OBRAVOMaterial> lSectionMaterials = new List<OBRAVOMaterial>();

            // Materials of the target's section are listed by plain name. Materials from the whole
            // main structure follow, each prefixed with its own section's name, after a separator
            // when both lists are non-empty.
            OBRAVOLatticeGroup.NodeBeamMaterialHelper.GetSectionMaterials(lSection, ref lSectionMaterials);
            List<OBRAVOMaterial> lStructureMaterials = new List<OBRAVOMaterial>();
            OBRAVOLatticeGroup.NodeBeamMaterialHelper.GetAllMaterials(this.cOBRAVOMain.GetMainStructure(), ref lStructureMaterials);

            List<string> lMaterialNames = new List<string>();
            if (lSectionMaterials.Count > 0 || lStructureMaterials.Count > 0)
            {
              OBRAVOPopupMenu lMenu = new OBRAVOPopupMenu();

              // Menu IDs start at 100 and follow lMaterialNames order, so the ID minus 100 indexes
              // the chosen name. Example: two section materials and one structure material give
              // IDs 100, 101, 102, and choosing 102 picks lMaterialNames[2].
              int lChoice = 100;
              foreach (OBRAVOMaterial lMaterial in lSectionMaterials)
              {
                string s = lMaterial.Name;
                lMaterialNames.Add(s);
                lMenu.AppendString(lChoice, s);
                lChoice++;
              }
              if (lSectionMaterials.Count > 0 && lStructureMaterials.Count > 0)
              {
                lMenu.AppendSeparator();
              }
              foreach (OBRAVOMaterial lMaterial in lStructureMaterials)
              {
                string s = OBRAVOLatticeGroup.NodeBeamMaterialHelper.GetLatticeSection(lMaterial).Name + "." + lMaterial.Name;
                lMaterialNames.Add(s);
                lMenu.AppendString(lChoice, s);
                lChoice++;
              }
              lMenu.AppendSeparator();
              lMenu.AppendString(0, "&Cancel");
              Point lPoint = System.Windows.Forms.Control.MousePosition;
              int lChoice2 = lMenu.TrackPopupMenu(lPoint, this);
              lMenu.DestroyMenu();
              // 0 is Cancel and leaves the model untouched; any other ID creates the beam.
              if (lChoice2 == 0)
              {
                // Cancel
                return;
              }
              else
              {
                this.cOBRAVOMain.SnapForUndo("Create beam", lDragDropTarget);

                OBRAVOBeam lElem = new OBRAVOBeam(this.cOBRAVOMain.cSchema);
                lElem.SetValue("Material", lMaterialNames[lChoice2 - 100]);
                lElem.SetValue("Node1", (OBRAVOMain.gDraggingElement as OBRAVONode).FullName);
                lElem.SetValue("Node2", (lDragDropTarget as OBRAVONode).FullName);
                // The beam takes its name from the section's CreateUniqueBeamName before it is
                // added to the section.
                lElem.SetValue("Name", lSection.CreateUniqueBeamName());

                lSection.AddChild(lElem);

                // With auto-lathe on, a second undo snapshot comes before the new beam is lathed.
                if (OBRAVOMain.gAutoLatheBeam)
                {
                  this.cOBRAVOMain.SnapForUndo("Lathe " + lDragDropTarget.GetSchemaKey(), lDragDropTarget);
                  OBRAVOLatticeGroup.NodeBeamMaterialHelper.Lathe(lElem, OBRAVOLatticeGroup.NodeBeamMaterialHelper.LatheMode.LATHE, false);
                }

                // rebuild tree
                SaveExpansionState();
                this.obravoTreeBase1.Nodes.Clear();
                this.cOBRAVOMain.cCurrentGroundlineElement.BuildTreeView(this.obravoTreeBase1.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
                RestoreExpansionState();
                this.SelectElement(lElem, false);

                this.cOBRAVOMain.RebuildAllDisplays();
                this.cOBRAVOMain.ForceReloadDEP();
                this.cOBRAVOMain.KickIdleTimer();
                return;
              }
            }
            else
            {
              // With no materials at all, the user gets a message and nothing changes.
              OBRAVOMessageBox.Show("No materials available for creating beam.");
              return;
            }
          }

          // A lattice group target with a legal dragged element that has a parent, neither in the
          // catalog, while exactly one node is selected. Holding Alt moves the element directly;
          // otherwise a menu offers Move (100) or Copy (200).
          bool lSimpleDropOnLattice = false;
          if (lDragDropTarget is OBRAVOLatticeGroup && lDragDropTarget.LegalChildren_Contains(OBRAVOMain.gDraggingElement.GetType()) 
            && !OBRAVOMain.gDraggingElement.IsInCatalog() 
            && !lDragDropTarget.IsInCatalog() 
            && OBRAVOMain.gDraggingElement.Parent != null
            && this.obravoTreeBase1.SelectedNodes.Count == 1)
          {
            if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
            {
              lSimpleDropOnLattice = true;
            }
            else
            {
              // move operation
              OBRAVOPopupMenu lMenu = new OBRAVOPopupMenu();
              lMenu.AppendString(100, "&Move to this Lattice Group");
              lMenu.AppendString(200, "Co&py to this Lattice Group");
              lMenu.AppendSeparator();
              lMenu.AppendString(0, "&Cancel");
              Point lPoint = System.Windows.Forms.Control.MousePosition;
              int lChoice = lMenu.TrackPopupMenu(lPoint, this);
              lMenu.DestroyMenu();
              if (lChoice == 0)
              {
                // Cancel
                return;
              }
              // Copy (200) leaves the flag false, so the drop continues to the general add path
              // below, which copies the element.
              lSimpleDropOnLattice = lChoice == 100;
            }
          }

          if (lSimpleDropOnLattice)
          {
            // Move path. It detaches the selected node and the element from their old parents,
            // attaches the element under the target, and builds only that element's subtree under
            // the target node. SelectedNode is taken to be the dragged element's node, which is
            // why exactly one node had to be selected.
            OBRAVOElement lElem = OBRAVOMain.gDraggingElement;
            this.cOBRAVOMain.SnapForUndo("Move lattice element to group", lElem);
            this.obravoTreeBase1.SelectedNode.Parent.Nodes.Remove(this.obravoTreeBase1.SelectedNode);
            lElem.Parent.Children.Remove(lElem);
            lDragDropTarget.Children.Add(lElem);
            lElem.Parent = lDragDropTarget;
            // Marking the target expanded makes the RestoreExpansionState call below open it, so
            // the moved element is visible.
            lDragDropTarget.TreeNodeExpanded = true;
            lElem.BuildTreeView(overNode.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
            this.RestoreExpansionState(overNode);

            this.SelectElement(lElem, false);
            this.cOBRAVOMain.RebuildAllDisplays();
            this.cOBRAVOMain.ForceReloadDEP();
            this.cOBRAVOMain.KickIdleTimer();
            return;
          }
          else if (IsStubPoleCandidate(lDragDropTarget) && OBRAVOMain.gDraggingElement is OBRAVOPole)
          {
            OBRAVOMain.DebugAssert(lDragDropTarget is OBRAVOAnchor);
            if (!(lDragDropTarget is OBRAVOAnchor))
              return;

            // dragging a pole over an anchor, means "Stub" that pole
            OBRAVOPopupMenu lMenu = new OBRAVOPopupMenu();

            int lPoleIndex = 100;
            lMenu.AppendString(lPoleIndex, "Stub Pole as &New Pole", this.cOBRAVOMain.stubCreateAsNewPoleToolStripMenuItem.Checked);
            lMenu.AppendString(lPoleIndex + 100, "Stub Pole as &Version", this.cOBRAVOMain.stubCreateAsVersionToolStripMenuItem.Checked);

            lMenu.AppendSeparator();

            lMenu.AppendString(10, "&Cancel");
            Point lPoint = System.Windows.Forms.Control.MousePosition;
            int lChoice = lMenu.TrackPopupMenu(lPoint, this);
            lMenu.DestroyMenu();
            if (lChoice > 10)
            {
              this.cOBRAVOMain.BuildStubPole(lDragDropTarget as OBRAVOAnchor, OBRAVOMain.gDraggingElement as OBRAVOPole, lChoice == lPoleIndex + 100);
            }
            return;
          }
          else

          if (lDragDropTarget.GetType() != OBRAVOMain.gDraggingElement.GetType())
          {
            if ((lDragDropTarget is OBRAVOWoodPole || lDragDropTarget is OBRAVOSteelPole || lDragDropTarget is OBRAVOSegmentedPole) &&
                (OBRAVOMain.gDraggingElement is OBRAVOWoodPole || OBRAVOMain.gDraggingElement is OBRAVOSteelPole || (OBRAVOMain.gDraggingElement is OBRAVOSegmentedPole && OBRAVOMain.gDraggingElement.Children.Count > 0)))
            {
              // pole of the wrong type, offer to substitute
              this.DoChangePole(lDragDropTarget, OBRAVOMain.gDraggingElement);
              return;
            }
          }
          // Same concrete type, except generic equipment: merge or substitute.
          if (lDragDropTarget.GetType() == OBRAVOMain.gDraggingElement.GetType() && !(lDragDropTarget is OBRAVOGenericEquipment))
          {
            // offer to merge the elements..
            if ((lDragDropTarget is OBRAVOCrossArm && OBRAVOMain.gDraggingElement is OBRAVOCrossArm) || (lDragDropTarget is OBRAVOInsulator && OBRAVOMain.gDraggingElement is OBRAVOInsulator))
            {
              if (lDragDropTarget.Children.Count > 0 && OBRAVOMain.gDraggingElement.Children.Count > 0)
              {
                OBRAVOPopupMenu lMenu = new OBRAVOPopupMenu();
                lMenu.AppendString(100, "&Merge " + lDragDropTarget.GetSchemaKey() + "s");
                lMenu.AppendString(200, "&Substitute " + lDragDropTarget.GetSchemaKey());

                lMenu.AppendSeparator();

                lMenu.AppendString(0, "&Cancel");
                Point lPoint;
                int lChoice;
                if (this.MenuEventHandlerEvent != null && !cOBRAVOMain.ViewerMode)
                {
                  int lIndx = -1;
                  this.MenuEventHandlerEvent(this, lMenu, lDragDropTarget, ref lIndx);
                }
                lPoint = System.Windows.Forms.Control.MousePosition;
                lChoice = lMenu.TrackPopupMenu(lPoint, this);
                lMenu.DestroyMenu();
                if (lChoice == 0)
                {
                  // Cancel
                  return;
                }
                else if (lChoice == 100)
                {
                  // merge
                  DoMergeElements(lDragDropTarget, OBRAVOMain.gDraggingElement);
                  return;
                }
              }
            }

            // If the target is part of a multi-selection whose members all share the dragged type,
            // every selected element is substituted; otherwise only the target. Example: three
            // selected insulators, the target among them, give three substitutions.
            bool lMultiSelect = false;
            IList lSelList = this.GetSelectedElements();
            if (lSelList.Contains(lDragDropTarget) && lSelList.Count > 1)
            {
              lMultiSelect = true;
              foreach (OBRAVOElement lElem in lSelList)
              {
                if (lElem.GetType() != OBRAVOMain.gDraggingElement.GetType())
                {
                  lMultiSelect = false;
                  break;
                }
              }
            }
            if (!lMultiSelect)
            {
              lSelList = new List<OBRAVOElement>();
              lSelList.Add(lDragDropTarget);
            }

            // The confirmation text lists each target and the source. A catalog source is named in
            // CATALOG display mode, an inventory source in INVENTORY mode.
            StringBuilder lDescr = new StringBuilder();
            lDescr.Append("Do you want to substitute:");
            lDescr.Append(Environment.NewLine);
            foreach (OBRAVOElement lSub in lSelList)
            {
              lDescr.Append("    ");
              lDescr.Append(lSub.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
              lDescr.Append(Environment.NewLine);
            }
            lDescr.Append(Environment.NewLine);
            lDescr.Append("With selected attributes of:");
            lDescr.Append(Environment.NewLine);
            lDescr.Append("    ");
            if (OBRAVOMain.gDraggingElement.IsInCatalog())
            {
              lDescr.Append(OBRAVOMain.gDraggingElement.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.CATALOG));
            }
            else
            {
              lDescr.Append(OBRAVOMain.gDraggingElement.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
            }

            // Listeners may veto the substitution before the prompt appears; a veto ends the drop
            // with no snapshot taken.
            bool lVetoSubst = false;
            cOBRAVOMain.RaiseBeforeSubstitutionEvent(lDragDropTarget, ref lVetoSubst);
            if (lVetoSubst)
            {
              return;
            }

            if (OBRAVOWarningPrompt.Show(lDescr.ToString(), "Substitute?", MessageBoxButtons.YesNo, OBRAVOWarningPrompt.MESSAGE_ID.Substitute_Element_Prompt, DialogResult.Yes) == DialogResult.Yes)
            {
              this.cOBRAVOMain.SnapForUndo("Substitute", lDragDropTarget);
              // Poles are height-checked first. Cancelling any one check drops the undo snapshot
              // through UndoSkipRedo and returns before anything is substituted.
              foreach (OBRAVOElement lSubElement in lSelList)
              {
                if (lSubElement is OBRAVOPole)
                {
                  if (this.CheckForHeightAdjustments(lSubElement as OBRAVOPole, OBRAVOMain.gDraggingElement as OBRAVOPole) != DialogResult.OK)
                  {
                    cOBRAVOMain.UndoSkipRedo();
                    return;
                  }
                }
              }

              foreach (OBRAVOElement lSubElement in lSelList)
              {
                // Each target takes the source's attributes, is constrained with its children,
                // gets wind/ice data and is repainted in place.
                lSubElement.Substitute(OBRAVOMain.gDraggingElement, this.cOBRAVOMain);
                lSubElement.ConstrainCoordinatesIncludingChildren();

                this.cOBRAVOMain.PopulateWindIce(lSubElement);
                this.UpdateDisplayForElement(lSubElement);
              }

              this.cOBRAVOMain.ForceReloadDEP();
              this.cOBRAVOMain.RebuildAllDisplays();
              if (lDragDropTarget is OBRAVOEnvironment)
                this.cOBRAVOMain.FillEnvironmentCombo();
              cOBRAVOMain.KickIdleTimer();
              return;
            }

          }
          else
          {
            // A catalog folder adds a copy of each of its children under the target, each as its
            // own tree branch, and then gives all of them heights together.
            if (OBRAVOMain.gDraggingElement is OBRAVOCatalogFolder)
            {
              String lAdditionalMessage = String.Empty;
              this.cOBRAVOMain.SnapForUndo("Bulk add from Catalog", lDragDropTarget);
              bool lHasNewEnvironment = false;
              List<OBRAVOElement> lAddedElements = new List<OBRAVOElement>();
              foreach (OBRAVOElement lFolderElement in OBRAVOMain.gDraggingElement.Children)
              {
                OBRAVOElement lElem = lFolderElement.CopyElement();
                lAddedElements.Add(lElem);
                this.cOBRAVOMain.PopulateWindIce(lElem);
                if (lElem is OBRAVOEnvironment)
                {
                  lHasNewEnvironment = true;
                }
                lDragDropTarget.Children.Add(lElem);
                lElem.Parent = lDragDropTarget;
                lDragDropTarget.TreeNodeExpanded = true;
                // PostCreateFromOriginal runs after the copy is attached, so it sees the copy's
                // new parent.
                lElem.PostCreateFromOriginal(this.cOBRAVOMain);
                lElem.BuildTreeView(overNode.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
                this.RestoreExpansionState(overNode);
                // Each new element is selected as it is added, so the last one stays selected.
                SelectElement(lElem, false);
              }
              // A drop height above 1.0 becomes the prompt text. Pole targets subtract their
              // setting depth and other targets a fixed 96.0, then the value is converted to
              // metres or feet with two decimals. Example: override 300 on a pole 72 deep gives
              // 228 before conversion.
              if (pOverrideCoordinateZ > 1.0d)
              {
                double lDepth = pOverrideCoordinateZ;
                // steal computations from element: ConstrainCoordinates
                if (lDragDropTarget is OBRAVOPole)
                {
                  lDepth -= (lDragDropTarget as OBRAVOPole).SettingDepth;
                }
                else
                {
                  lDepth -= 96.0d;
                }
                if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                {
                  lAdditionalMessage = OBRAVOGridModel.Attribute.InchesToMeters(lDepth).ToString("0.##");
                }
                else
                {
                  lAdditionalMessage = OBRAVOGridModel.Attribute.InchesToFeet(lDepth).ToString("0.##");
                }
              }

              // A pin insulator placed directly on a pole replaces that text with 'Tip'.
              foreach (OBRAVOElement lAdded in lAddedElements)
              {
                if (lAdded.Parent is OBRAVOPole && lAdded is OBRAVOInsulator && lAdded.TypeString == "Pin")
                {
                  lAdditionalMessage = "Tip";
                }
              }

              // SetHeightOfElements gets all the added elements and the prefilled text, and each
              // element is constrained once it returns.
              this.cOBRAVOMain.SetHeightOfElements(lAddedElements, lAdditionalMessage);
              foreach (OBRAVOElement lAdded in lAddedElements)
              {
                lAdded.ConstrainCoordinates(String.Empty);
              }

              this.cOBRAVOMain.RebuildAllDisplays();
              this.cOBRAVOMain.ForceReloadDEP();
              if (lHasNewEnvironment)
                this.cOBRAVOMain.FillEnvironmentCombo();
              cOBRAVOMain.KickIdleTimer();
            }
            else if (lDragDropTarget.LegalChildren_Contains(OBRAVOMain.gDraggingElement.GetType()))
            {
              OBRAVOElement lNewElement = OBRAVOMain.gDraggingElement.CopyElement();
              this.cOBRAVOMain.PopulateWindIce(lNewElement);
              this.cOBRAVOMain.SnapForUndo("Add from source", lNewElement);
              lDragDropTarget.Children.Add(lNewElement);
              lNewElement.Parent = lDragDropTarget;
              lDragDropTarget.TreeNodeExpanded = true;
              // announcing for editor handling
              this.cOBRAVOMain.SignalEditCompleted(lNewElement, "INV_ADD");

              // special steps:
              // Add insulator onto pole and set under, set any rotations on priot element for children
              OBRAVOElement lDraggingParent = OBRAVOMain.gDraggingElement;
              // Applies only when the dragged element sits directly in a catalog folder and lands
              // on a single pole rather than a multi-pole structure.
              if (lDraggingParent != null && 
                  lDraggingParent.Parent != null && 
                  lDraggingParent.Parent is OBRAVOCatalogFolder &&
                  lNewElement.Parent is OBRAVOPole && 
                  !(lNewElement.Parent is OBRAVOMultiPoleStructure))
              {
                OBRAVOPole lPole = lNewElement.Parent as OBRAVOPole;
                // Pole catalog distance is stored against butt, must now store using local geometry.
                int lOffsetIndx;
                // the offset is stored with underground height
                if (lNewElement.Object.cAttrIndexes.TryGetValue("CoordinateZ", out lOffsetIndx))
                {
                  OBRAVOGridModel.Attribute lAttr = lNewElement.Object.cAttributes[lOffsetIndx];
                  if (lAttr.cDisplayUnits == OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS 
                    || lAttr.cDisplayUnits == OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_FROM_GL_in_INCHES_or_CENTIMETERS)
                  {
                    lNewElement.CoordinateZ += lPole.SettingDepth;
                  }
                }
              }
              lNewElement.ConstrainCoordinates(String.Empty);
              lNewElement.PostCreateFromOriginal(this.cOBRAVOMain);
              lNewElement.ConstrainCoordinates(String.Empty);

              // handle drag height - close in tree node drag and drop
              if (pOverrideCoordinateZ > 1.0d)
              {
                String lCoordAttrName = "CoordinateZ";
                if (lNewElement is OBRAVOAnchor)
                {
                  // anchors lose attributes, look for guy to set values onto..
                  foreach (OBRAVOElement lChild in lNewElement.Children)
                  {
                    if (lChild is OBRAVOGuyBrace && lChild.Data.ContainsKey(lCoordAttrName))
                    {
                      lChild.SetValue(lCoordAttrName, pOverrideCoordinateZ);
                    }
                  }
                }
                else if (lNewElement.Data.ContainsKey(lCoordAttrName))
                {
                  lNewElement.SetValue(lCoordAttrName, pOverrideCoordinateZ);
                }
              }


              // Builds the new element's subtree under the drop node, then restores that node's
              // expansion, which the TreeNodeExpanded flag set above opens.
              lNewElement.BuildTreeView(overNode.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
              this.RestoreExpansionState(overNode);
              SelectElement(lNewElement, false);
              this.cOBRAVOMain.RebuildAllDisplays();
              this.cOBRAVOMain.ForceReloadDEP();
              // Environments refresh the load case combo. Other new elements on a pole that have a
              // CoordinateZ attribute go through the height prompt instead.
              if (lNewElement is OBRAVOEnvironment)
              {
                this.cOBRAVOMain.FillEnvironmentCombo();
              }
              else
              {
                if (lNewElement.Parent is OBRAVOPole && lNewElement.Object.cAttrIndexes.ContainsKey("CoordinateZ"))
                {
                  // Now change that to height from GL if we're placing above GL
                  List<OBRAVOElement> lSetHeightElems = new List<OBRAVOElement>();
                  lSetHeightElems.Add(lNewElement);
                  string lAdditionalMessage = String.Empty;
                  // The text is the drop height above ground when a height was given, otherwise
                  // the element's current height from ground, in metres or feet.
                  if (pOverrideCoordinateZ > 1.0d)
                  {
                    double lDepth = pOverrideCoordinateZ;
                    // steal computations from element: ConstrainCoordinates
                    if (lDragDropTarget is OBRAVOPole)
                    {
                      lDepth -= (lDragDropTarget as OBRAVOPole).SettingDepth;
                    }
                    else
                    {
                      lDepth -= 96.0d;
                    }
                    if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                    {
                      lAdditionalMessage = OBRAVOGridModel.Attribute.InchesToMeters(lDepth).ToString("0.##");
                    }
                    else
                    {
                      lAdditionalMessage = OBRAVOGridModel.Attribute.InchesToFeet(lDepth).ToString("0.##");
                    }
                  }
                  else if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                  {
                    lAdditionalMessage = OBRAVOGridModel.Attribute.InchesToMeters(lNewElement.GetRealWorldHeightFromGL()).ToString("0.##");
                  }
                  else
                  {
                    lAdditionalMessage = OBRAVOGridModel.Attribute.InchesToFeet(lNewElement.GetRealWorldHeightFromGL()).ToString("0.##");
                  }
                  

                  {
                    this.cOBRAVOMain.SetHeightOfElements(lSetHeightElems, lAdditionalMessage);
                    foreach(OBRAVOElement lElem in lSetHeightElems)
                    {
                      lElem.ConstrainCoordinates(String.Empty);
                    }
                  }
                }
              }
              cOBRAVOMain.KickIdleTimer();
            }
          }
        }

        /// <summary>
        /// Handles the ShowContextMenu event of the obravoTreeBase1 control.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void obravoTreeBase1_ShowContextMenu(MouseEventArgs e)
        {
          // A right-click over an element node opens the full context menu at the cursor. Empty
          // space and untagged nodes show nothing.
          TreeNode lTreeNode = this.obravoTreeBase1.GetNodeAt(e.Location);
          if (lTreeNode == null)
            return;
          if (!(lTreeNode.Tag is OBRAVOElement))
            return;

          OBRAVOElement lElement = (OBRAVOElement)lTreeNode.Tag;

          this.DoMenu(lElement, MENU_MODE.CONTEXT, this, Cursor.Position);
          this.UpdateButtons();
        }

        /// <summary>
        /// Handles the MouseUp event of the obravoTreeBase1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void obravoTreeBase1_MouseUp(object sender, MouseEventArgs e)
        {
          // A left click on empty space clears the selection with the same add-and-remove 'Dummy'
          // node step that ClearSelection uses.
          if (e.Button == MouseButtons.Left)
          {
            if (this.obravoTreeBase1.GetNodeAt(e.Location) == null)
            {
              // header clicked, add dummy selected node
              this.obravoTreeBase1.SelectedNode = this.obravoTreeBase1.Nodes.Add("Dummy");
              this.obravoTreeBase1.SelectedNode.Remove();
            }
          }
        }

        public void DoMenuCurrentSelection()
        {
          // Opens the context menu at the mouse for a single selected element. It does nothing in
          // viewer mode or with a multi-selection, and swallows any exception.
          try
          {
            if (cOBRAVOMain.ViewerMode)
            {
              return;
            }
            if (this.obravoTreeBase1.SelectedNodes.Count == 1)
            {
              if (this.obravoTreeBase1.SelectedNode.Tag is OBRAVOElement)
              {
                this.DoMenu(this.obravoTreeBase1.SelectedNode.Tag as OBRAVOElement, MENU_MODE.CONTEXT, this, Control.MousePosition);
              }
            }
          }
          catch (Exception) { }
        }

        public void DoMenu(OBRAVOElement elemOver, MENU_MODE pMode, Control pSender, Point pMenuPoint)
        {
          // Builds and runs one popup for elemOver. Each item carries a numeric command ID and the
          // dispatch after TrackPopupMenu matches on those IDs, so an ID must stay the same in its
          // menu entry and its handler. pSender being the 3D view adds lattice and auto-guy items
          // and makes added children take the hit height. Any exception is swallowed at the end.
          try
          {
            // Closes an open info tip so it does not cover the menu.
            if (this.cInfoTip.DisplayedElement != null)
            {
              this.cInfoTipPopup.Close();
              this.cInfoTip.DisplayedElement = null;
            }

            OBRAVOPopupMenu lMenu = new OBRAVOPopupMenu();

            // lAddAllowed gates the Delete item, lModifyAllowed the Edit group, and
            // lSubstituteAllowed the Substitute items. ADD_ONLY and viewer mode clear all three.
            bool lAddAllowed = true;
            bool lModifyAllowed = true;
            bool lSubstituteAllowed = true;

            if (pMode == MENU_MODE.ADD_ONLY || cOBRAVOMain.ViewerMode)
            {
              lAddAllowed = false;
              lModifyAllowed = false;
              lSubstituteAllowed = false;
            }

            if (!cOBRAVOMain.ViewerMode)
            {
              // Lattice groups, lattice structures and linked URIs never offer Substitute.
              if (elemOver is OBRAVOLatticeGroup || elemOver is OBRAVOLatticeStructure || elemOver is OBRAVOLinkedURI)
              {
                lSubstituteAllowed = false;
              }

              // OBRAVOElement Specific MENU Items, not in Node Tree events
              if (pSender is Pole3Dview)
              {
                // Node and beam items from the 3D view: 3735 selects the containing section, and
                // 5160 to 5163 duplicate by lathe or mirror, where the ID minus 5160 is cast to
                // LatheMode.
                if (elemOver is OBRAVONode || elemOver is OBRAVOBeam)
                {
                  lMenu.AppendString(3735, "&Select Section");
                  lMenu.AppendSeparator();
                  // Lathe, Mirrors in X, Mirros in Y, Diagonal Mirrors
                  lMenu.AppendString(5160, "Duplicate &Lathe");
                  if (elemOver is OBRAVONode)
                  {
                    lMenu.AppendString(5161, "Dupl. Mirror &X");
                    lMenu.AppendString(5162, "Dupl. Mirror &Y");
                    lMenu.AppendString(5163, "Dupl. &Daigonal");
                  }
                  lMenu.AppendSeparator();

                }
              }

              // Set Relative Heights/Snap Sections
              if (elemOver is OBRAVOLatticeStructure || elemOver is OBRAVOSegmentedPole)
              {
                // Snap all sections (4999) is for lattice structures and segmented poles. Beams
                // get Split (5152), Split at Height (5153) and Set Material (5151).
                lMenu.AppendString(4999, "&Snap all sections");
                lMenu.AppendSeparator();
              }
              else if (elemOver is OBRAVOBeam)
              {
                lMenu.AppendString(5152, "&Split Beam");
                lMenu.AppendString(5153, "Split Beam at &Height");
                lMenu.AppendString(5151, "Set &Material");
                lMenu.AppendSeparator();
              }
              else if (elemOver is OBRAVOLatticeSection)
              {
                if (elemOver.Parent is OBRAVOLatticeStructure)
                {
                  // Counts sibling sections first so that an empty submenu is never created.
                  int lCount = 0;
                  foreach (OBRAVOElement lElement in elemOver.Parent.Children)
                  {
                    if (lElement != elemOver && lElement is OBRAVOLatticeSection)
                    {
                      lCount++;
                    }
                  }
                  if (lCount > 0)
                  {
                    OBRAVOPopupMenu lSubMenu = lMenu.MakeSubmenu();

                    // Sibling sections get IDs from 4000 in Children order. The dispatch recounts
                    // siblings the same way to find the chosen one.
                    int lIndx = 4000;
                    foreach (OBRAVOElement lElement in elemOver.Parent.Children)
                    {
                      if (lElement != elemOver && lElement is OBRAVOLatticeSection)
                      {
                        lSubMenu.AppendString(lIndx, "Section:" + lElement.SynthDisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
                        lIndx++;
                      }
                    }
                    lMenu.AppendPopupMenu(lSubMenu, "&Snap to top of");
                    lMenu.AppendSeparator();
                  }
                }
                // Lattice sections never offer Substitute.
                lSubstituteAllowed = false;
              }

              // No Delete for a pole in context mode, unless further down it turns out to have
              // several versions or sit in a multi-pole structure.
              if (elemOver is OBRAVOPole && pMode != MENU_MODE.ADD_ONLY)
              {
                lAddAllowed = false;
              }

              OBRAVOPopupMenu lNewSubMenu = null;
              // NEW / VERSION MENU ITEMS
              if (elemOver is OBRAVOPole && pMode != MENU_MODE.ADD_ONLY)
              {
                if (this.cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.NEW_POLE_FROM_TEMPLATE))
                {
                  if (lNewSubMenu == null)
                    lNewSubMenu = lMenu.MakeSubmenu();
                  lNewSubMenu.AppendString(22, "&Pole Using This Pole as Template");
                }
                if (this.cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.VERSION_POLE))
                {
                  if (lNewSubMenu == null)
                    lNewSubMenu = lMenu.MakeSubmenu();
                  lNewSubMenu.AppendString(222, "&Version of This Pole");
                }
                if (lNewSubMenu != null)
                {
                  lMenu.AppendPopupMenu(lNewSubMenu, "&New");
                  lMenu.AppendSeparator();
                }
              }

              // VERSIONING MENU ITEMS
              if (elemOver is OBRAVOPole)
              {
                OBRAVOPole lPole = (OBRAVOPole)elemOver;

                // A pole with other versions, or inside a multi-pole structure, can be deleted
                // again.
                if (lPole.VersionsCount > 1 || lPole.Parent is OBRAVOMultiPoleStructure)
                {
                  lAddAllowed = true;
                }

                // Steel Pole Explorer
                if (elemOver.GetType() == typeof(OBRAVOSteelPole))
                {
                  lMenu.AppendString(583, "&Steel Pole Explorer");
                  lMenu.AppendSeparator();
                }

                // An inactive version can be made the active one (99).
                if (!lPole.ActiveVersion)
                {
                  lMenu.AppendString(99, "Set Active &Version");
                  lMenu.AppendSeparator();
                }
              }
            }

            if (elemOver is OBRAVOLinkedURI && pMode != MENU_MODE.ADD_ONLY)
            {
              lMenu.AppendString(7375, "&View Linked Item");
              lMenu.AppendSeparator();
            }

            // Action Menu Items
            if (elemOver is OBRAVOEnvironment && pMode != MENU_MODE.ADD_ONLY)
            {
              lMenu.AppendString(42, "&Select as current LoadCase");
              lMenu.AppendSeparator();
            }

            // 5659 appears only when IsMerged returns true for the anchor.
            if (elemOver is OBRAVOAnchor && (elemOver as OBRAVOAnchor).IsMerged())
            {
              lMenu.AppendString(5659, "&Merge Anchors");
              lMenu.AppendSeparator();
            }

            // 5669 appears only when the insulator reports it can merge.
            if (elemOver is OBRAVOInsulator && (elemOver as OBRAVOInsulator).CanMerge())
            {
              lMenu.AppendString(5669, "&Merge Insulators");
              lMenu.AppendSeparator();
            }

            // 3031 and 3032 run StubPoleMenu, the latter as a version. Their check marks mirror
            // the main form's stub option items.
            if (IsStubPoleCandidate(elemOver) && pMode != MENU_MODE.ADD_ONLY)
            {
              lMenu.AppendString(3031, "Stub Pole as New &Pole", this.cOBRAVOMain.stubCreateAsNewPoleToolStripMenuItem.Checked);
              lMenu.AppendString(3032, "&Stub Pole as Version", this.cOBRAVOMain.stubCreateAsVersionToolStripMenuItem.Checked);
              lMenu.AppendSeparator();
            }

            // A catalog folder does not belong in the inventory tree, so the menu is abandoned
            // with a debug failure.
            if (elemOver is OBRAVOCatalogFolder)
            {
              OBRAVOMain.DebugFail("something has gone very wrong, there is a catalog in the inventory tree");
              return;
            }

            int lLogicalChildIndex = 0;

            if (lModifyAllowed)
            {
              if (!cOBRAVOMain.ViewerMode)
              {
                // Edit (20) always comes first in the Edit group. Load cases add seal items when
                // the user level is 50 or more: Unseal (173) on sealed cases, and Re-seal (1733)
                // only at level 100 or more.
                lMenu.AppendString(20, "&Edit " + elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
                if (elemOver is OBRAVOEnvironment && OBRAVOGridPanel.cUserLevelCurrent >= 50)
                {
                  if (((OBRAVOEnvironment)elemOver).cSealed)
                    lMenu.AppendString(173, "&Unseal this LoadCase");
                  else if (OBRAVOGridPanel.cUserLevelCurrent >= 100)
                    lMenu.AppendString(1733, "&Re-seal this LoadCase");
                }
              }

              // Actions that begin with "Set ___ of Element"
              if (elemOver is OBRAVONotes)
              {
                if (!cOBRAVOMain.ViewerMode)
                {
                  // Notes get Edit Contents (736) and View/Print (7366).
                  lMenu.AppendString(736, "&Edit Note Contents: " + elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
                  lMenu.AppendString(7366, "&View / Print Note: " + elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
                }
              }
              else if (elemOver is OBRAVOSpan || elemOver is OBRAVOSpanBundle)
              {
                if (!cOBRAVOMain.ViewerMode)
                {
                  // Span bundles add the bundle editor (757). Spans and bundles get Tension (77)
                  // only while load info is current.
                  if (elemOver is OBRAVOSpanBundle)
                    lMenu.AppendString(757, "&Bundle Editor for " + elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
                  if (cOBRAVOMain.CurrentPoleLoadInfo != null)
                    lMenu.AppendString(77, "&Tension of " + elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
                }
              }
              else if (elemOver is OBRAVOInsulator || elemOver is OBRAVOCrossArm)
              {
                if (!cOBRAVOMain.ViewerMode)
                {
                  // Insulators and crossarms can be rotated to span angles (7127).
                  lMenu.AppendString(7127, "&Rotate to Span Angles");
                }
              }
              else if (elemOver is OBRAVOPole)
              {
                if(!cOBRAVOMain.ViewerMode){
                  // Auto-Guy (393) needs the 3D view, the AUTO_GUY permission, a main structure
                  // that is not multi-pole, and current load info. Extra-Guy (394) also needs
                  // cPriorSelection to be exactly one anchor.
                  if(pSender is Pole3Dview &&
                      cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.AUTO_GUY) &&
                      !(cOBRAVOMain.GetMainStructure() is OBRAVOMultiPoleStructure))
                  {
                    if (cOBRAVOMain.CurrentPoleLoadInfo != null)
                    {
                      lMenu.AppendSeparator();
                      lMenu.AppendString(393, "&Auto-Guy");
                      // cPriorSelection is from a 3d view select, or from a Inventor Tree selection precessed by the 3d view - tests joinings
                      if (cPriorSelection != null && cPriorSelection.Count == 1 && cPriorSelection[0] is OBRAVOAnchor)
                      {
                        lMenu.AppendString(394, "E&xtra-Guy");
                      }
                      lMenu.AppendSeparator();
                    }
                  }
                  // The Length and Depth submenu is created at most once, for setting depth (390)
                  // and above-ground length (3990) and, on wood poles only, length (391). Each
                  // part needs edit permission on its attribute.
                  OBRAVOPopupMenu lSettingMenu = null;
                  if (cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.EDIT_ATTRIBUTE, elemOver, elemOver.Object.GetAttrByName("BuryDepthInInches"))
                    && !(elemOver is OBRAVOMultiPoleStructure))
                  {
                    if (lSettingMenu == null)
                    {
                      lSettingMenu = new OBRAVOPopupMenu();
                      lMenu.AppendPopupMenu(lSettingMenu, "Set &Length and Depth");
                    }
                    lSettingMenu.AppendString(390, "&Setting Depth of " + elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
                    lSettingMenu.AppendString(3990, "&Above Ground Length of " + elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
                  }
                  if (elemOver is OBRAVOWoodPole
                    && cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.EDIT_ATTRIBUTE, elemOver, elemOver.Object.GetAttrByName("LengthInInches")))
                  {
                    if (lSettingMenu == null)
                    {
                      lSettingMenu = new OBRAVOPopupMenu();
                      lMenu.AppendPopupMenu(lSettingMenu, "Set &Length and Depth");
                    }
                    lSettingMenu.AppendString(391, "&Length of " + elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
                  }
                }
              }
              else if (elemOver is OBRAVOGuyBrace)
              {
                if(!cOBRAVOMain.ViewerMode){
                  // Crossarm Guy Snap (271) appears only if the main pole has at least one
                  // crossarm among its direct children.
                  OBRAVOPole lPole = cOBRAVOMain.GetPole();
                  if (lPole != null)
                  {
                    foreach (OBRAVOElement lChild in lPole.Children)
                    {
                      if (lChild is OBRAVOCrossArm)
                      {
                        lMenu.AppendString(271, "&Crossarm Guy Snap");
                        break;
                      }
                    }
                  }
                }
              }

              if(!cOBRAVOMain.ViewerMode){
                // Description (72) is offered on every element type outside viewer mode.
                lMenu.AppendString(72, "Descri&ption of " + elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
              }
            }
            // Delete (21) needs both lAddAllowed and the DELETE_FROM_INVENTORY permission.
            if (lAddAllowed && this.cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.DELETE_FROM_INVENTORY, elemOver))
            {
              lMenu.AppendString(21, "&Delete " + elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
            }
            if (lSubstituteAllowed && this.cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.SUBSTITUTE_IN_INVENTORY, elemOver))
            {
              // Substitute (71). Wood, steel and segmented poles also get a Change Pole Type
              // submenu, IDs 71001 to 71004, leaving out the pole's current type. Its Cancel uses
              // ID 0, like the main one.
              lMenu.AppendString(71, "S&ubstitute " + elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
              if (elemOver is OBRAVOWoodPole || elemOver is OBRAVOSteelPole || elemOver is OBRAVOSegmentedPole)
              {
                if (OBRAVOMain.gAllowSteelPoles || OBRAVOMain.gAllowConcretePoles || OBRAVOMain.gAllowCompositePoles)
                {
                  OBRAVOPopupMenu lSubMenu = lMenu.MakeSubmenu();
                  lMenu.AppendPopupMenu(lSubMenu, "C&hange Pole Type");
                  if (elemOver.GetType() != typeof(OBRAVOWoodPole))
                    lSubMenu.AppendString(71001, "&Wood Pole");
                  if (OBRAVOMain.gAllowSteelPoles && elemOver.GetType() != typeof(OBRAVOSteelPole))
                    lSubMenu.AppendString(71002, "&Steel Pole");
                  if (OBRAVOMain.gAllowConcretePoles && elemOver.GetType() != typeof(OBRAVOConcretePole))
                    lSubMenu.AppendString(71003, "&Concrete Pole");
                  if (OBRAVOMain.gAllowCompositePoles && elemOver.GetType() != typeof(OBRAVOCompositePole))
                    lSubMenu.AppendString(71004, "Com&posite Pole");
                  lSubMenu.AppendSeparator();
                  lSubMenu.AppendString(0, "&Cancel");
                }
              }
            }
            if (!(elemOver is OBRAVOPole))
            {
              // Elements other than poles get Select All of Type (211). Those with both
              // CoordinateA and CoordinateZ also get 683.
              lMenu.AppendString(211, "&Select All of Type");
              if (elemOver.Data.ContainsKey("CoordinateA") && elemOver.Data.ContainsKey("CoordinateZ"))
                lMenu.AppendString(683, "Set as Reference Origin for Data Entry");
            }

            if (elemOver.LegalChildren_Count > 0 && pMode != MENU_MODE.ADD_ONLY)
              lMenu.AppendSeparator();

            lLogicalChildIndex = 0;

            // Add submenus. Each legal child type not filtered out by the allow flags gets ID 100
            // plus its position among the unfiltered types, grouped into one submenu per category,
            // or a single 'Element' submenu. The index advances even when permission hides an
            // item, so IDs stay aligned with the dispatch loop at the end, which counts the same
            // way.
            if (elemOver.LegalChildren_Count > 0 && !cOBRAVOMain.ViewerMode)
            {
              if (pMode == MENU_MODE.ADD_ONLY)
              {
                Dictionary<string, OBRAVOPopupMenu> lHashSubMenus = new Dictionary<string, OBRAVOPopupMenu>();
                foreach (OBRAVOElement.LegalChildrenIterator.LegalChild lLegalChild in elemOver.LegalChildren_Iterator.cLegalList)
                {
                  Type lT = lLegalChild.cType;
                  if (lT == typeof(OBRAVOCatalogFolder)
                    || (!OBRAVOMain.gAllowConcretePoles && lT == typeof(OBRAVOConcretePole))
                    || (!OBRAVOMain.gAllowCompositePoles && lT == typeof(OBRAVOCompositePole))
                    || (!OBRAVOMain.gAllowSteelPoles && lT == typeof(OBRAVOSteelPole))
                    || (!OBRAVOMain.gAllowMultiPoleStructures && lT == typeof(OBRAVOMultiPoleStructure))
                    || (!OBRAVOMain.gAllowLatticeStructures && lT == typeof(OBRAVOLatticeStructure))
                    || (!OBRAVOMain.gAllowSegmentedPoles && lT == typeof(OBRAVOSegmentedPole)))
                  {
                  }
                  else
                  {
                    if (cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.ADD_TO_INVENTORY, lT))
                    {
                      string lCategoryName = cOBRAVOMain.divideAddMenuItemsByCategoryToolStripMenuItem.Checked ? lLegalChild.cCategory : "Element";
                      OBRAVOPopupMenu lChildsubMenu = null;
                      // hashed menus by category
                      if (lHashSubMenus.ContainsKey(lCategoryName))
                        lChildsubMenu = lHashSubMenus[lCategoryName];
                      else
                      {
                        lChildsubMenu = lMenu.MakeSubmenu();
                        lHashSubMenus.Add(lCategoryName, lChildsubMenu);
                        lMenu.AppendPopupMenu(lChildsubMenu, "Add &" + lCategoryName);
                      }
                      lChildsubMenu.AppendString(100 + lLogicalChildIndex, "&" + OBRAVOElement.SchemaNameOf(lT));
                    }
                    lLogicalChildIndex++;
                  }
                }
                // A segment of a segmented pole also lists the parent pole's non-segment child
                // types. The same index carries on, so these IDs come after the segment's own.
                if (elemOver is OBRAVOSegment
                  && elemOver.Parent is OBRAVOSegmentedPole)
                {
                  // add descriptions for segments
                  lMenu.AppendSeparator();
                  foreach (OBRAVOElement.LegalChildrenIterator.LegalChild lLegalChild in elemOver.Parent.LegalChildren_Iterator.cLegalList)
                  {
                    Type lT = lLegalChild.cType;
                    if (lT != typeof(OBRAVOSegment))
                    {
                      if (cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.ADD_TO_INVENTORY, lT))
                      {
                        string lCategoryName = cOBRAVOMain.divideAddMenuItemsByCategoryToolStripMenuItem.Checked ? lLegalChild.cCategory : "Element";
                        OBRAVOPopupMenu lChildsubMenu = null;
                        // hashed menus by category
                        if (lHashSubMenus.ContainsKey(lCategoryName))
                          lChildsubMenu = lHashSubMenus[lCategoryName];
                        else
                        {
                          lChildsubMenu = lMenu.MakeSubmenu();
                          lHashSubMenus.Add(lCategoryName, lChildsubMenu);
                          lMenu.AppendPopupMenu(lChildsubMenu, "Add &" + lCategoryName);
                        }
                        lChildsubMenu.AppendString(100 + lLogicalChildIndex, "&" + OBRAVOElement.SchemaNameOf(lT));
                      }
                      lLogicalChildIndex++;
                    }
                  }
                }
              }
              else
              {
                // Same construction as the ADD_ONLY branch, except there is no separator before
                // the parent pole's types.
                Dictionary<string, OBRAVOPopupMenu> lHashSubMenus = new Dictionary<string, OBRAVOPopupMenu>();
                foreach (OBRAVOElement.LegalChildrenIterator.LegalChild lLegalChild in elemOver.LegalChildren_Iterator.cLegalList)
                {
                  Type lT = lLegalChild.cType;
                  if (lT == typeof(OBRAVOCatalogFolder)
                    || (!OBRAVOMain.gAllowConcretePoles && lT == typeof(OBRAVOConcretePole))
                    || (!OBRAVOMain.gAllowCompositePoles && lT == typeof(OBRAVOCompositePole))
                    || (!OBRAVOMain.gAllowSteelPoles && lT == typeof(OBRAVOSteelPole))
                    || (!OBRAVOMain.gAllowMultiPoleStructures && lT == typeof(OBRAVOMultiPoleStructure))
                    || (!OBRAVOMain.gAllowLatticeStructures && lT == typeof(OBRAVOLatticeStructure))
                    || (!OBRAVOMain.gAllowSegmentedPoles && lT == typeof(OBRAVOSegmentedPole)))
                  {
                  }
                  else
                  {
                    if (cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.ADD_TO_INVENTORY, lT))
                    {
                      string lCategoryName = cOBRAVOMain.divideAddMenuItemsByCategoryToolStripMenuItem.Checked ? lLegalChild.cCategory : "Element";
                      OBRAVOPopupMenu lChildsubMenu = null;
                      // hashed menus by category
                      if (lHashSubMenus.ContainsKey(lCategoryName))
                        lChildsubMenu = lHashSubMenus[lCategoryName];
                      else
                      {
                        lChildsubMenu = lMenu.MakeSubmenu();
                        lHashSubMenus.Add(lCategoryName, lChildsubMenu);
                        lMenu.AppendPopupMenu(lChildsubMenu, "Add &" + lCategoryName);
                      }
                      lChildsubMenu.AppendString(100 + lLogicalChildIndex, "&" + OBRAVOElement.SchemaNameOf(lT));
                    }
                    lLogicalChildIndex++;
                  }
                }
                if (elemOver is OBRAVOSegment
                  && elemOver.Parent is OBRAVOSegmentedPole)
                {
                  // add descriptions for segments
                  foreach (OBRAVOElement.LegalChildrenIterator.LegalChild lLegalChild in elemOver.Parent.LegalChildren_Iterator.cLegalList)
                  {
                    Type lT = lLegalChild.cType;
                    if (lT != typeof(OBRAVOSegment))
                    {
                      if (cOBRAVOMain.AllowEditOperation(OBRAVOMain.EditControlEventArgs.OPERATION.ADD_TO_INVENTORY, lT))
                      {
                        string lCategoryName = cOBRAVOMain.divideAddMenuItemsByCategoryToolStripMenuItem.Checked ? lLegalChild.cCategory : "Element";
                        OBRAVOPopupMenu lChildsubMenu = null;
                        // hashed menus by category
                        if (lHashSubMenus.ContainsKey(lCategoryName))
                          lChildsubMenu = lHashSubMenus[lCategoryName];
                        else
                        {
                          lChildsubMenu = lMenu.MakeSubmenu();
                          lHashSubMenus.Add(lCategoryName, lChildsubMenu);
                          lMenu.AppendPopupMenu(lChildsubMenu, "Add &" + lCategoryName);
                        }
                        lChildsubMenu.AppendString(100 + lLogicalChildIndex, "&" + OBRAVOElement.SchemaNameOf(lT));
                      }
                      lLogicalChildIndex++;
                    }
                  }
                }
              }
            }

            lMenu.AppendSeparator();
            lMenu.AppendString(0, "&Cancel");

            // Subscribers get the menu before it opens, with index -1, and may append their own
            // items.
            if (this.MenuEventHandlerEvent != null && !cOBRAVOMain.ViewerMode)
            {
              int lIndx = -1;
              this.MenuEventHandlerEvent(this, lMenu, elemOver, ref lIndx);
            }

            int lItemIndex = lMenu.TrackPopupMenu(pMenuPoint, this);
            lMenu.DestroyMenu();

            // They get it again afterwards with the chosen ID by reference. A subscriber can act
            // on its own items or change lItemIndex, and the dispatch below uses whatever value it
            // leaves.
            if (this.MenuEventHandlerEvent != null && !cOBRAVOMain.ViewerMode)
            {
              this.MenuEventHandlerEvent(this, lMenu, elemOver, ref lItemIndex);
            }

            // Cancel (0) and anything not above zero do nothing.
            if (lItemIndex > 0)
            {
              if (lItemIndex >= 5160 && lItemIndex <= 5163)
              {
                OBRAVOMain.DebugAssert(elemOver is OBRAVONode || elemOver is OBRAVOBeam);
                this.cOBRAVOMain.SnapForUndo("Lathe " + elemOver.GetSchemaKey(), elemOver);
                // The tree is rebuilt and the element reselected only when Lathe reports true.
                if (OBRAVOLatticeGroup.NodeBeamMaterialHelper.Lathe(elemOver, (OBRAVOLatticeGroup.NodeBeamMaterialHelper.LatheMode)(lItemIndex - 5160), false))
                {

                  // rebuild tree
                  SaveExpansionState();
                  this.obravoTreeBase1.Nodes.Clear();
                  this.cOBRAVOMain.cCurrentGroundlineElement.BuildTreeView(this.obravoTreeBase1.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
                  RestoreExpansionState();
                  this.SelectElement(elemOver, false);

                  this.cOBRAVOMain.RebuildAllDisplays();
                  this.cOBRAVOMain.ForceReloadDEP();
                  this.cOBRAVOMain.KickIdleTimer();
                }
              }
              else if (lItemIndex == 5151)
              {
                OBRAVOMain.DebugAssert(elemOver is OBRAVOBeam);
                // The same material menu as a node-to-node drop in DoDrop: IDs from 100 index
                // lMaterialNames, section materials first.
                OBRAVOLatticeSection lSection = (elemOver as OBRAVOBeam).GetLatticeSection(elemOver);

                List<OBRAVOMaterial> lSectionMaterials = new List<OBRAVOMaterial>();
                OBRAVOLatticeGroup.NodeBeamMaterialHelper.GetSectionMaterials(lSection, ref lSectionMaterials);
                List<OBRAVOMaterial> lStructureMaterials = new List<OBRAVOMaterial>();
                OBRAVOLatticeGroup.NodeBeamMaterialHelper.GetAllMaterials(cOBRAVOMain.GetMainStructure(), ref lStructureMaterials);

                List<string> lMaterialNames = new List<string>();
                if (lSectionMaterials.Count > 0 || lStructureMaterials.Count > 0)
                {
                  OBRAVOPopupMenu lMenu2 = new OBRAVOPopupMenu();

                  int lChoice = 100;
                  foreach (OBRAVOMaterial lMaterial in lSectionMaterials)
                  {
                    string s = lMaterial.Name;
                    lMaterialNames.Add(s);
                    lMenu2.AppendString(lChoice, s);
                    lChoice++;
                  }
                  if (lSectionMaterials.Count > 0 && lStructureMaterials.Count > 0)
                  {
                    lMenu2.AppendSeparator();
                  }
                  foreach (OBRAVOMaterial lMaterial in lStructureMaterials)
                  {
                    string s = OBRAVOLatticeGroup.NodeBeamMaterialHelper.GetLatticeSection(lMaterial).Name + "." + lMaterial.Name;
                    lMaterialNames.Add(s);
                    lMenu2.AppendString(lChoice, s);
                    lChoice++;
                  }
                  lMenu2.AppendSeparator();
                  lMenu2.AppendString(0, "&Cancel");
                  Point lPoint2 = System.Windows.Forms.Control.MousePosition;
                  int lChoice2 = lMenu2.TrackPopupMenu(lPoint2, this);
                  lMenu2.DestroyMenu();
                  if (lChoice2 != 0)
                  {
                    this.cOBRAVOMain.SnapForUndo("Set material", elemOver);
                    elemOver.SetValue("Material", lMaterialNames[lChoice2 - 100]);
                    this.cOBRAVOMain.ForceReloadDEP();
                    this.cOBRAVOMain.RebuildAllDisplays();
                    this.cOBRAVOMain.KickIdleTimer();
                  }
                }
              }
              else if (lItemIndex == 5152 || lItemIndex == 5153)
              {
                OBRAVOMain.DebugAssert(elemOver is OBRAVOBeam);
                if (elemOver is OBRAVOBeam)
                {
                  OBRAVOBeam lBeam = elemOver as OBRAVOBeam;

                  System.Windows.Media.Media3D.Point3D p = lBeam.Center;

                  // Split at Height proposes a height and accepts only values strictly between
                  // MinZ+0.25 and MaxZ-0.25. From the 3D view it proposes the hit height minus the
                  // section's base, otherwise the beam's centre. Example: MinZ 0 and MaxZ 120
                  // accept only values above 0.25 and below 119.75; anything else shows a message
                  // and aborts.
                  if (lItemIndex == 5153)
                  {
                    // note: may have to move coordinates into new section location....
                    if (pSender is Pole3Dview)
                    {
                      p.Z = cOBRAVOMain.c3DView.pole3Dview1.HitCoordinateZ - lBeam.GetSection().CoordinateZ;
                    }
                    string lUnitText;
                    string lMinZ;
                    string lMaxZ;
                    string lCurZ;
                    if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                    {
                      lMinZ = OBRAVOGridModel.Attribute.InchesToMeters(lBeam.MinZ + 0.25d).ToString("0.00");
                      lMaxZ = OBRAVOGridModel.Attribute.InchesToMeters(lBeam.MaxZ - 0.25d).ToString("0.00");
                      lCurZ = OBRAVOGridModel.Attribute.InchesToMeters(p.Z).ToString("0.00");
                      lUnitText = "Meters";
                    }
                    else
                    {
                      lMinZ = OBRAVOGridModel.Attribute.InchesToFeet(lBeam.MinZ + 0.25d).ToString("0.00");
                      lMaxZ = OBRAVOGridModel.Attribute.InchesToFeet(lBeam.MaxZ - 0.25d).ToString("0.00");
                      lCurZ = OBRAVOGridModel.Attribute.InchesToFeet(p.Z).ToString("0.00");
                      lUnitText = "Feet";
                    }
                    // The dialog works in feet or metres, and the answer is converted back with
                    // FeetToInches or MetersToInches before the range test.
                    using (GetValue lNewZHeight = new GetValue("Z between " + lMinZ + " and " + lMaxZ, lUnitText))
                    {
                      lNewZHeight.Location = Cursor.Position;
                      lNewZHeight.Value = lCurZ;
                      if (lNewZHeight.ShowDialog() == DialogResult.OK)
                      {
                        double lNewZ;
                        if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                        {
                          lNewZ = OBRAVOGridModel.Attribute.MetersToInches(Convert.ToDouble(lNewZHeight.Value));
                        }
                        else
                        {
                          lNewZ = OBRAVOGridModel.Attribute.FeetToInches(Convert.ToDouble(lNewZHeight.Value));
                        }
                        if (lNewZ <= lBeam.MinZ + 0.25d || lNewZ >= lBeam.MaxZ - 0.25d)
                        {
                          OBRAVOMessageBox.Show("Z value out of range for selected beam.");
                          return;
                        }
                        p = lBeam.PointAtZ(lNewZ);
                      }
                      else
                        return;
                    }
                  }
                  // Splitting copies the beam and copies Node1 to make the split point. The
                  // original beam now ends at the new node and the copy starts there, keeping the
                  // original Node2. The chain then runs Node1, new node, Node2.
                  this.cOBRAVOMain.SnapForUndo("Split beam", elemOver);
                  OBRAVONode lNode1 = lBeam.GetNode(lBeam.GetValueString("Node1"));
                  OBRAVONode lNode2 = lBeam.GetNode(lBeam.GetValueString("Node2"));
                  if (lNode1 == null || lNode2 == null)
                  {
                    OBRAVOMessageBox.Show("Nodes not set in beam");
                  }
                  else
                  {
                    OBRAVOBeam lNewBeam = lBeam.CopyElement() as OBRAVOBeam;

                    OBRAVONode lCopyNode = lNode1.CopyElement() as OBRAVONode;

                    lBeam.Parent.AddChild(lNewBeam);
                    lNode1.Parent.AddChild(lCopyNode);

                    // The copied node gets a unique name before the beams reference its FullName.
                    lCopyNode.MakeNodeNameUnique();

                    lBeam.SetValue("Node2", lCopyNode.FullName);
                    lNewBeam.SetValue("Node1", lCopyNode.FullName);

                    lCopyNode.Location = p;
                    // With auto-lathe on, the new node is lathed under its own undo snapshot once
                    // it has its final location.
                    if (OBRAVOMain.gAutoLatheNode)
                    {
                      this.cOBRAVOMain.SnapForUndo("Lathe Split " + lCopyNode.GetSchemaKey(), lCopyNode);
                      OBRAVOLatticeGroup.NodeBeamMaterialHelper.Lathe(lCopyNode, OBRAVOLatticeGroup.NodeBeamMaterialHelper.LatheMode.LATHE, true);
                    }

                    // rebuild tree
                    SaveExpansionState();
                    this.obravoTreeBase1.Nodes.Clear();
                    this.cOBRAVOMain.cCurrentGroundlineElement.BuildTreeView(this.obravoTreeBase1.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
                    RestoreExpansionState();
                    this.SelectElement(lCopyNode, false);
                    this.cOBRAVOMain.RebuildAllDisplays();
                    this.cOBRAVOMain.ForceReloadDEP();
                    this.cOBRAVOMain.KickIdleTimer();
                  }
                }
              }
              else if (lItemIndex == 7375)
              {
                cOBRAVOMain.ShowURI(elemOver);
              }
              else if (lItemIndex >= 4000 && lItemIndex <= 4999)
              {
                // snap a structure section(s) so they're aligned on top of one another
                if (lItemIndex == 4999)
                {
                  // snap all sections together - nested ifs due to too many casts/is evals in a straight shot grouping
                  this.cOBRAVOMain.SnapForUndo("Snap all sections", elemOver);
                  // Segments are sorted by height from the butt. The lowest moves to 0 and each
                  // next one starts at the previous segment's TipHeight. Example: if the first
                  // segment's tip is then at 240, the second starts at 240.
                  if (elemOver is OBRAVOSegmentedPole)
                  {
                    List<OBRAVOSegment> lSegments = new List<OBRAVOSegment>();
                    foreach (OBRAVOElement lElement in elemOver.Children)
                    {
                      if (lElement is OBRAVOSegment)
                      {
                        lSegments.Add((OBRAVOSegment)lElement);
                      }
                    }
                    if (lSegments.Count > 0)
                    {
                      lSegments.Sort(
                        delegate(OBRAVOSegment e1, OBRAVOSegment e2)
                          { return e1.GetRealWorldHeightFromButt().CompareTo(e2.GetRealWorldHeightFromButt()); }
                      );
                      lSegments[0].CoordinateZ = 0;
                      for (int i = 1; i < lSegments.Count; i++)
                      {
                        OBRAVOSegment s1 = lSegments[i - 1];
                        lSegments[i].CoordinateZ = s1.TipHeight;
                      }
                    }
                  }
                  else
                  {
                    // The lowest lattice section stays where it is. Each next section is placed at
                    // the previous one's CoordinateZ plus the Z size of its node envelope.
                    // Example: a first section at 0 with envelope height 300 puts the second at
                    // 300.
                    OBRAVOMain.DebugAssert(elemOver is OBRAVOLatticeStructure);
                    List<OBRAVOLatticeSection> lSections = new List<OBRAVOLatticeSection>();
                    foreach (OBRAVOElement lElement in elemOver.Children)
                    {
                      if (lElement is OBRAVOLatticeSection)
                      {
                        lSections.Add((OBRAVOLatticeSection)lElement);
                      }
                    }
                    if (lSections.Count > 0)
                    {
                      lSections.Sort(
                        delegate(OBRAVOLatticeSection e1, OBRAVOLatticeSection e2)
                        { return e1.GetRealWorldHeightFromButt().CompareTo(e2.GetRealWorldHeightFromButt()); }
                      );

                      for (int i = 1; i < lSections.Count; i++)
                      {
                        OBRAVOLatticeSection s1 = lSections[i - 1];
                        OBRAVOLatticeSection s2 = lSections[i];
                        System.Windows.Media.Media3D.Size3D lEnvelope = OBRAVOLatticeGroup.NodeBeamMaterialHelper.GetNodeEnvelope(s1);
                        double lHeight = s1.CoordinateZ;
                        lHeight += lEnvelope.Z;
                        s2.CoordinateZ = lHeight;
                      }
                    }
                  }
                  this.cOBRAVOMain.RebuildAllDisplays();
                  this.cOBRAVOMain.ForceReloadDEP();
                  this.cOBRAVOMain.KickIdleTimer();
                }
                else
                {
                  // set height using current element to snap onto a related elements coordinate
                  int lChoice = 4000;
                  // Finds the chosen sibling by counting sections in the same order as the
                  // submenu, then puts elemOver on top of it with the same
                  // CoordinateZ-plus-envelope rule.
                  foreach (OBRAVOElement lElement in elemOver.Parent.Children)
                  {
                    if (lElement != elemOver && lElement is OBRAVOLatticeSection)
                    {
                      if (lChoice == lItemIndex)
                      {
                        this.cOBRAVOMain.SnapForUndo("Snap section", elemOver);
                        System.Windows.Media.Media3D.Size3D lEnvelope = OBRAVOLatticeGroup.NodeBeamMaterialHelper.GetNodeEnvelope((OBRAVOLatticeSection)lElement);
                        double lHeight = ((OBRAVOLatticeSection)lElement).CoordinateZ;
                        lHeight += lEnvelope.Z;
                        elemOver.CoordinateZ = lHeight;
                        this.cOBRAVOMain.RebuildAllDisplays();
                        this.cOBRAVOMain.ForceReloadDEP();
                        this.cOBRAVOMain.KickIdleTimer();
                        break;
                      }
                      lChoice++;
                    }
                  }
                }
              }
              else
              {
                if (lItemIndex == 20)
                {
                  // The edit dialog changes the element in place. Only OK reloads the display
                  // data.
                  using (OBRAVOEditElementDialog dlg = new OBRAVOEditElementDialog(elemOver, cOBRAVOMain, true))
                  {
                    cOBRAVOMain.SetToolFormPosition(dlg, false);
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                      this.cOBRAVOMain.ForceReloadDEP();
                      cOBRAVOMain.KickIdleTimer();
                    }
                  }
                }
                else if (lItemIndex == 683)
                {
                  // Sets the side and top views' static reference origin to this element's height
                  // above ground and its angle, then redraws every display.
                  PoleSideView.gReferenceHeightIn = elemOver.GetRealWorldHeightFromGL();
                  PoleTopView.gReferenceAngleRad = elemOver.GetRealWorldCoordinateA();
                  this.cOBRAVOMain.RebuildAllDisplays();
                }
                else if (lItemIndex == 211)
                {
                  try
                  {
                    // Selects the element alone, then toggles in every sibling of exactly the same
                    // type. Descendants and more distant relatives are not included.
                    this.SelectElement(elemOver, false);
                    foreach (OBRAVOElement lChild in elemOver.Parent.Children)
                    {
                      if (lChild != elemOver && lChild.GetType() == elemOver.GetType())
                      {
                        this.SelectElement(lChild, true);
                      }
                    }
                    this.cOBRAVOMain.ForceReloadDEP();
                  }
                  catch (Exception lExcept)
                  {
                    OBRAVOMain.LogException(lExcept);
                  }
                }
                else if (lItemIndex == 5659)
                {
                  // merge anchors
                  OBRAVOMain.DebugAssert(elemOver is OBRAVOAnchor);
                  if (!(elemOver is OBRAVOAnchor))
                    return;

                  this.cOBRAVOMain.SnapForUndo("Merge Anchors", elemOver);
                  (elemOver as OBRAVOAnchor).MergeAnchors();

                  // Merging changes children, so the whole tree is rebuilt with expansion
                  // restored.
                  SaveExpansionState();
                  this.obravoTreeBase1.Nodes.Clear();
                  this.cOBRAVOMain.cCurrentGroundlineElement.BuildTreeView(this.obravoTreeBase1.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
                  RestoreExpansionState();
                  this.cOBRAVOMain.ForceReloadDEP();
                  this.cOBRAVOMain.RebuildAllDisplays();
                  this.cOBRAVOMain.KickIdleTimer();
                }
                else if (lItemIndex == 5669)
                {
                  // merge insulators
                  OBRAVOMain.DebugAssert(elemOver is OBRAVOInsulator);
                  if (!(elemOver is OBRAVOInsulator))
                    return;

                  this.cOBRAVOMain.SnapForUndo("Merge Insulators", elemOver);
                  (elemOver as OBRAVOInsulator).Merge();

                  SaveExpansionState();
                  this.obravoTreeBase1.Nodes.Clear();
                  this.cOBRAVOMain.cCurrentGroundlineElement.BuildTreeView(this.obravoTreeBase1.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
                  RestoreExpansionState();
                  this.cOBRAVOMain.ForceReloadDEP();
                  this.cOBRAVOMain.RebuildAllDisplays();
                  this.cOBRAVOMain.KickIdleTimer();
                }
                else if (lItemIndex == 3031 || lItemIndex == 3032)
                {
                  OBRAVOMain.DebugAssert(elemOver is OBRAVOAnchor);
                  if (!(elemOver is OBRAVOAnchor))
                    return;

                  // Stub menu for the anchor; 3032 makes the stub a version.
                  this.StubPoleMenu(elemOver as OBRAVOAnchor, lItemIndex == 3032);
                  return;
                }
                else if (lItemIndex == 583)
                {
                  using (SteelPoleExplorer lExplorer = new SteelPoleExplorer())
                  {
                    // The explorer is filled from the main pole, not from elemOver. Radius is
                    // ground-line circumference over 2π, so 62.83 gives about 10.
                    OBRAVOPole lPole = cOBRAVOMain.GetPole();
                    
                    lExplorer.cNGon.cAngleInRadians = lPole.GetValueDouble("LineOfLead");
                    lExplorer.cNGon.cFacesCount = lPole.GetValueInt("Faces");
                    lExplorer.cNGon.cRadiusInInches = lPole.GroundLineCircumference / (2.0d * Math.PI);
                    lExplorer.cNGon.cThicknessInInches = lPole.GetValueDouble("ThicknessBaseIn");
                    cOBRAVOMain.SetToolFormPosition(lExplorer, false);
                    lExplorer.ShowDialog();
                  }
                }
                else if (lItemIndex == 7127)
                {
                  // offer to force the axis to be fixed along the span angle
                  if (elemOver is OBRAVOInsulator)
                  {
                    // Each rotation is an undoable step and is followed by a full display refresh.
                    this.cOBRAVOMain.SnapForUndo("Bisect Insulator", elemOver);
                    (elemOver as OBRAVOInsulator).BisectSpanAngles();
                    this.cOBRAVOMain.ForceReloadDEP();
                    this.cOBRAVOMain.RebuildAllDisplays();
                    this.cOBRAVOMain.KickIdleTimer();
                  }
                  else if (elemOver is OBRAVOCrossArm)
                  {
                    this.cOBRAVOMain.SnapForUndo("Bisect Crossarm", elemOver);
                    (elemOver as OBRAVOCrossArm).BisectSpanAngles();
                    this.cOBRAVOMain.ForceReloadDEP();
                    this.cOBRAVOMain.RebuildAllDisplays();
                    this.cOBRAVOMain.KickIdleTimer();
                  }
                }
                else if (lItemIndex == 757)
                {
                  OBRAVOMain.DebugAssert(elemOver is OBRAVOSpanBundle);
                  if (elemOver is OBRAVOSpanBundle)
                  {
                    // The bundle editor works on the bundle after a snapshot. Cancel drops the
                    // snapshot. When the dialog reports changes to the inventory the tree is
                    // rebuilt; otherwise only the other displays refresh.
                    this.cOBRAVOMain.SnapForUndo("BundleGeometry", elemOver);
                    using (BundleMaker dlg = new BundleMaker(this.cOBRAVOMain, (OBRAVOSpanBundle)elemOver))
                    {
                      this.cOBRAVOMain.SetToolFormPosition(dlg);
                      if (dlg.ShowDialog() != DialogResult.OK)
                      {
                        this.cOBRAVOMain.UndoSkipRedo();
                        return;
                      }
                      if (dlg.cInventoryHasChanged)
                      {
                        // rebuild tree
                        SaveExpansionState();
                        this.obravoTreeBase1.Nodes.Clear();
                        this.cOBRAVOMain.cCurrentGroundlineElement.BuildTreeView(this.obravoTreeBase1.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
                        RestoreExpansionState();
                      }
                      this.cOBRAVOMain.ForceReloadDEP();
                      this.cOBRAVOMain.RebuildAllDisplays();
                      cOBRAVOMain.KickIdleTimer();
                    }
                  }
                }
                else if (lItemIndex == 77)
                {
                  if (cOBRAVOMain.CurrentPoleLoadInfo != null)
                  {
                    this.cOBRAVOMain.SnapForUndo("Tension", elemOver);

                    OBRAVOSpan lElement = elemOver as OBRAVOSpan;

                    // Table-type spans edit pairs of length and tension, in feet and pounds or
                    // metres and newtons, stored back as tokens in TensionTable. Other spans open
                    // the sag form with the current load info. Cancel in either drops the
                    // snapshot.
                    if (lElement.GetValueString("Tension Type") == "Table")
                    {
                      string lTableLengthCaption = "Length (ft)";
                      string lTableTensionCaption = "Tension (lbs)";
                      string lTableLengthUnitText = "Span Length in Feet";
                      string lTableTensionUnitText = "Tension in Pounds";
                      if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
                      {
                        lTableLengthCaption = "Length (m)";
                        lTableTensionCaption = "Tension (N)";
                        lTableLengthUnitText = "Span Length in Meters";
                        lTableTensionUnitText = "Tension in Newtons";
                      }

                      string s = lElement.GetValueString("TensionTable");
                      using (TableDataPairEdit lTable = new TableDataPairEdit("Span Tension vs Length",
                        lTableLengthCaption, lTableTensionCaption,
                        lTableLengthUnitText, lTableTensionUnitText, false, 2, 2))
                      {
                        // These statics set the units for every table pair before parsing, per the
                        // enum names: positions in inches, values in pounds.
                        TableDataPairEdit.DataPairSet.TableValuePair.gPositionUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
                        TableDataPairEdit.DataPairSet.TableValuePair.gValueUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;

                        lTable.cDataPairSet.ParseTokens(s);
                        cOBRAVOMain.SetToolFormPosition(lTable);
                        if (lTable.ShowDialog() != DialogResult.OK)
                        {
                          this.cOBRAVOMain.UndoSkipRedo();
                          cOBRAVOMain.KickIdleTimer();
                          return;
                        }
                        s = lTable.cDataPairSet.BuildTokens();
                        lElement.SetValue("TensionTable", s);
                        // The selected node is relabelled on the assumption that it is the one for
                        // elemOver.
                        this.obravoTreeBase1.SelectedNode.Text = elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                        this.obravoTreeBase1.SelectedNode.ImageIndex = elemOver.ImageIndex(this.cOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                        this.obravoTreeBase1.SelectedNode.SelectedImageIndex = this.obravoTreeBase1.SelectedNode.ImageIndex;
                        this.cOBRAVOMain.ForceReloadDEP();
                      }
                    }
                    else
                    {
                      using (LanteRio.LanteRioForm lSagForm = new LanteRio.LanteRioForm(lElement, cOBRAVOMain.CurrentPoleLoadInfo.cLAC, cOBRAVOMain, false))
                      {
                        this.cOBRAVOMain.SetToolFormPosition(lSagForm);
                        if (lSagForm.ShowDialog() != DialogResult.OK)
                        {
                          this.cOBRAVOMain.UndoSkipRedo();
                          cOBRAVOMain.KickIdleTimer();
                          return;
                        }
                        this.obravoTreeBase1.SelectedNode.Text = elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                        this.obravoTreeBase1.SelectedNode.ImageIndex = elemOver.ImageIndex(this.cOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                        this.obravoTreeBase1.SelectedNode.SelectedImageIndex = this.obravoTreeBase1.SelectedNode.ImageIndex;
                        this.cOBRAVOMain.ForceReloadDEP();
                      }
                    }

                    cOBRAVOMain.KickIdleTimer();
                  }
                }
                else if (lItemIndex == 271)
                {
                  try
                  {
                    OBRAVOPole lPole = cOBRAVOMain.GetPole();
                    if (lPole != null && elemOver is OBRAVOGuyBrace)
                    {
                      OBRAVOGuyBrace lGuyBrace = (OBRAVOGuyBrace)elemOver;
                      List<OBRAVOCrossArm> lCrossArmList = new List<OBRAVOCrossArm>();
                      // Orders the main pole's crossarms highest first by insertion, so the popup
                      // lists them from the top down with IDs from 100. Example: crossarms at
                      // heights 300, 400 and 350, in child order, are listed 400, 350, 300.
                      foreach (OBRAVOElement lChild in lPole.Children)
                      {
                        if (lChild is OBRAVOCrossArm)
                        {
                          if (lCrossArmList.Count < 1)
                            lCrossArmList.Add((OBRAVOCrossArm)lChild);
                          else
                          {
                            bool lFound = false;
                            for (int i = 0; i < lCrossArmList.Count; i++)
                            {
                              if (lCrossArmList[i].GetRealWorldHeightFromButt() < lChild.GetRealWorldHeightFromButt())
                              {
                                lCrossArmList.Insert(i, (OBRAVOCrossArm)lChild);
                                lFound = true;
                                break;
                              }
                            }
                            if (!lFound)
                              lCrossArmList.Add((OBRAVOCrossArm)lChild);
                          }
                        }
                      }
                      if (lCrossArmList.Count == 0)
                      {
                        OBRAVOMessageBox.Show("No Crossarms found to snap to", "Not Found");
                      }
                      else
                      {
                        // A fresh popup replaces lMenu, and lItemIndex is reused for this second
                        // choice.
                        lMenu = new OBRAVOPopupMenu();
                        int lChoice = 100;
                        foreach (OBRAVOCrossArm lElement in lCrossArmList)
                        {
                          lMenu.AppendString(lChoice, lElement.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY));
                          lChoice++;
                        }

                        lMenu.AppendSeparator();
                        lMenu.AppendString(0, "&Cancel");
                        lItemIndex = lMenu.TrackPopupMenu(pMenuPoint, this);
                        lMenu.DestroyMenu();
                        if (lItemIndex > 0)
                        {
                          OBRAVOCrossArm lElement = lCrossArmList[lItemIndex - 100];
                          this.cOBRAVOMain.SnapForUndo("Crossarm Guy Snap", lGuyBrace);
                          String lType = "Type";
                          String lValue = lGuyBrace.GetValueString(lType);
                          // The guy's Type moves to a crossarm variant: values starting with
                          // 'Down' become 'Crossarm', those starting with 'Span' become
                          // 'CrossarmSpan', and others keep their type. The height becomes the
                          // crossarm's butt height and the horizontal offset its depth; vertical
                          // and lateral offsets are zeroed.
                          if (lValue.StartsWith("Down"))
                          {
                            lGuyBrace.SetValue(lType, "Crossarm");
                          }
                          else if (lValue.StartsWith("Span"))
                          {
                            lGuyBrace.SetValue(lType, "CrossarmSpan");
                          }
                          lGuyBrace.CoordinateZ = lElement.GetRealWorldHeightFromButt();
                          lGuyBrace.SetValue("HorizontalOffset", lElement.DepthInInches);
                          lGuyBrace.SetValue("VerticalOffset", 0.0d);
                          lGuyBrace.SetValue("LateralOffset", 0.0d);
                          this.cOBRAVOMain.ForceReloadDEP();
                          this.cOBRAVOMain.RebuildAllDisplays();
                          this.cOBRAVOMain.KickIdleTimer();
                        }
                      }
                    }
                  }
                  catch
                  {
                    OBRAVOMain.DebugFail("Crossarm Guy Snap Failed");
                  }
                }
                else if (lItemIndex == 3735)
                {
                  // select section - set the selected node to containing lattice section
                  OBRAVOElement lElem = elemOver;
                  // Walks up through parents until it reaches a lattice section or runs out.
                  // Nothing is selected if none is found.
                  while (lElem != null && !(lElem is OBRAVOLatticeSection))
                  {
                    lElem = lElem.Parent;
                  }
                  if (lElem is OBRAVOLatticeSection)
                  {
                    this.SelectElement(lElem, false);
                  }
                  return;
                }
                else if (lItemIndex == 393 || lItemIndex == 394)
                {
                  try
                  {
                    OBRAVOPole lPole = cOBRAVOMain.GetPole();
                    if (lPole != null)
                    {
                      OBRAVOAnchor lNewAnchor = null;

                      this.cOBRAVOMain.SnapForUndo("Auto-Guy", lPole);

                      // Explore the loading condition at the mast/crossarm top - height of tower guy on cantilevered lattice tower
                      double lGuyDropHeight = cOBRAVOMain.c3DView.pole3Dview1.HitCoordinateZ;
                      double lForceHghtAngleDrop = lGuyDropHeight;

                      lGuyDropHeight += lPole.SettingDepth;
                      // The force angle is taken at the hit height above ground, before setting
                      // depth is added.
                      double lForceHorzAngle = this.cOBRAVOMain.CurrentPoleLoadInfo.DeflectionAtHeight(lForceHghtAngleDrop).ForceHorizontalAngle;

                      OBRAVOAnchor lPromptedPreferedAnchorStyle = cOBRAVOMain.GetDefaultAutoGuy();
                      // Without a default assembly the user is told the first catalog anchor will
                      // be used, and the catalog default anchor is taken.
                      if (lPromptedPreferedAnchorStyle == null)
                      {
                        StringBuilder lMessage = new StringBuilder();
                        lMessage.AppendLine("There is no default Auto-Guy assembly set.  The system");
                        lMessage.AppendLine("will use the first assembly in the catalog.");
                        lMessage.AppendLine(String.Empty);
                        lMessage.AppendLine("To set the default Auto-Guy assembly right click on an");
                        lMessage.AppendLine("anchor or a guy that is part of an assembly in the catalog");
                        lMessage.AppendLine("consisting of one guy and an anchor, then select the menu");
                        lMessage.AppendLine("item: \"Set as the default 'Auto-Guy' assembly\"");
                        OBRAVOMessageBox.Show(
                          lMessage.ToString(),
                          "No Default Auto-Guy",
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Information
                          );
                      }

                      OBRAVOElement lPeferredTop = cOBRAVOMain.cCatalogManager.GetDefaultElement(OBRAVOAnchor.SchemaKey);
                      OBRAVOElement lPeferredBottom = null;
                      if (lPromptedPreferedAnchorStyle != null
                        && lPromptedPreferedAnchorStyle is OBRAVOAnchor)
                      {
                        // get default style
                        lPeferredTop = lPromptedPreferedAnchorStyle;
                        OBRAVOAnchor lPreferedAnchor = lPromptedPreferedAnchorStyle as OBRAVOAnchor;
                        // A default assembly of exactly one guy under an anchor is split. The guy
                        // is detached here and added back below, after the anchor has been placed.
                        if (lPreferedAnchor.Children.Count == 1 && lPreferedAnchor.Children[0] is OBRAVOGuyBrace)
                        {
                          lPeferredBottom = lPreferedAnchor.Children[0];
                          lPreferedAnchor.Children.Clear();
                          lPeferredBottom.Parent = null;
                        }
                      }

                      bool lUseSelectionAnchor = false;
                      // Extra-Guy reuses the previously selected anchor as it is. It is not added
                      // again or repositioned, and it only gets a new guy.
                      if (lItemIndex == 394)
                      {
                        OBRAVOMain.DebugAssert(this.cPriorSelection != null);
                        if (this.cPriorSelection != null)
                        {
                          OBRAVOMain.DebugAssert(this.cPriorSelection.Count == 1);
                          if (this.cPriorSelection.Count == 1)
                          {
                            OBRAVOMain.DebugAssert(this.cPriorSelection[0] is OBRAVOAnchor);
                            if (this.cPriorSelection[0] is OBRAVOAnchor)
                            {
                              lPeferredTop = this.cPriorSelection[0];
                              lUseSelectionAnchor = true;
                            }
                          }
                        }
                      }
                      if (lPeferredTop != null)
                      {
                        lNewAnchor = (OBRAVOAnchor)lPeferredTop;
                        if (!lUseSelectionAnchor)
                        {
                          lPole.Children.Add(lNewAnchor);
                          lNewAnchor.Parent = lPole;
                          // The anchor angle is the force's horizontal angle minus the pole's
                          // LineOfLead.
                          lNewAnchor.CoordinateA = lForceHorzAngle - lPole.GetValueDouble("LineOfLead");
                          lNewAnchor.CoordinateX = (lGuyDropHeight / 3.0d) * 2.0d;
                          lNewAnchor.ConstrainCoordinates(String.Empty);
                        }

                        lPeferredTop = cOBRAVOMain.cCatalogManager.GetDefaultElement(OBRAVOGuyBrace.SchemaKey);

                        // The guy comes from the catalog default, overridden by the one split from
                        // the default assembly.
                        if (lPeferredBottom != null)
                          lPeferredTop = lPeferredBottom;

                        if (lPeferredTop != null)
                        {
                          OBRAVOGuyBrace lNewGuy = (OBRAVOGuyBrace)lPeferredTop;
                          lNewAnchor.Children.Add(lNewGuy);
                          lNewGuy.Parent = lNewAnchor;
                          lNewGuy.CoordinateZ = lGuyDropHeight;
                          lNewGuy.ConstrainCoordinates(String.Empty);
                        }
                      }

                      lPole.ConstrainCoordinatesIncludingChildren();
                      this.SaveExpansionState();
                      this.obravoTreeBase1.Nodes.Clear();
                      this.cOBRAVOMain.cCurrentGroundlineElement.BuildTreeView(this.obravoTreeBase1.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
                      this.RestoreExpansionState();
                      this.SelectElement(lNewAnchor, false);

                      // Only a newly created anchor opens the editor, and Cancel there drops the
                      // undo snapshot through UndoSkipRedo.
                      if (!lUseSelectionAnchor)
                        using (OBRAVOEditElementDialog lEdit = new OBRAVOEditElementDialog(lNewAnchor, this.cOBRAVOMain, false))
                        {
                          this.cOBRAVOMain.SetToolFormPosition(lEdit, false);
                          if (lEdit.ShowDialog() == DialogResult.Cancel)
                          {
                            cOBRAVOMain.UndoSkipRedo();
                          }
                        }

                      this.cOBRAVOMain.ForceReloadDEP();
                      this.cOBRAVOMain.RebuildAllDisplays();
                      cOBRAVOMain.KickIdleTimer();
                    }
                  }
                  catch
                  {
                    OBRAVOMain.DebugFail("Auto-Guy Failed");
                  }

                }

                else if (lItemIndex == 390 || lItemIndex == 3990 || lItemIndex == 391)
                {
                  // Mode: 390 is depth, 3990 above-ground length, 391 length. The dialog starts
                  // from depth, length, or length minus depth. Example: length 480 and depth 72
                  // show 408 in AGL mode.
                  SettingDepth.MODE lMode = SettingDepth.MODE.DEPTH;
                  if (lItemIndex == 3990)
                  {
                    lMode = SettingDepth.MODE.AGL;
                  }
                  else if (lItemIndex == 391)
                  {
                    lMode = SettingDepth.MODE.LENGTH;
                  }

                  using (SettingDepth lSettingDepth = new SettingDepth(lMode))
                  {
                    OBRAVOPole lPole = cOBRAVOMain.GetPole();
                    if (lPole != null)
                    {
                      // The setting depth is measured from the butt, not the GL
                      double lDepth = lPole.GetValueDouble("BuryDepthInInches");
                      double lLength = lPole.LengthInInches;
                      lSettingDepth.cValue = lDepth;
                      if (lMode == SettingDepth.MODE.LENGTH)
                      {
                        lSettingDepth.cValue = lLength;
                      }
                      else if (lMode == SettingDepth.MODE.AGL)
                      {
                        lSettingDepth.cValue = lLength - lDepth;
                      }
                      cOBRAVOMain.SetToolFormPosition(lSettingDepth, false);
                      if (lSettingDepth.ShowDialog() == DialogResult.OK)
                      {
                        // lHeightChange is how far the ground line moved relative to the
                        // butt-based heights. Examples: depth 72 to 84 gives -12; in AGL mode, 480
                        // - 72 - 400 gives 8.
                        double lHeightChange = 0;
                        if (lMode == SettingDepth.MODE.LENGTH)
                        {
                          this.cOBRAVOMain.SnapForUndo("Pole Length", lPole);
                          lPole.ChangeLengthPreserveTaper(lSettingDepth.cValue);
                          lHeightChange = lLength - lSettingDepth.cValue;
                        }
                        else if (lMode == SettingDepth.MODE.AGL)
                        {
                          this.cOBRAVOMain.SnapForUndo("Pole AGL", lPole);
                          lPole.SettingDepth = lLength - (double)lSettingDepth.cValue;
                          lHeightChange = lLength - lDepth - lSettingDepth.cValue;
                        }
                        else
                        {
                          this.cOBRAVOMain.SnapForUndo("Setting Depth", lPole);
                          lPole.SettingDepth = (double)lSettingDepth.cValue;
                          lHeightChange = lDepth - lSettingDepth.cValue;
                        }

                        // Children are shifted by subtracting lHeightChange only when the combo
                        // choice is non-zero in depth mode, or zero in length mode. Guys under
                        // anchors are shifted through their anchor. Example: depth 72 to 84 raises
                        // every CoordinateZ by 12, so items keep their height above ground.
                        if (lSettingDepth.comboBox1.SelectedIndex != 0 && lMode == SettingDepth.MODE.DEPTH ||
                          (lSettingDepth.comboBox1.SelectedIndex == 0 && lMode == SettingDepth.MODE.LENGTH))
                        {
                          foreach (OBRAVOElement lElem in lPole.Children)
                          {
                            String lSynthName = "CoordinateZ";
                            if (lElem is OBRAVOAnchor)
                            {
                              foreach (OBRAVOElement lGuy in lElem.Children)
                              {
                                if (lGuy is OBRAVOGuyBrace)
                                {
                                  double lVal = lGuy.GetValueDouble(lSynthName);
                                  lVal -= lHeightChange;
                                  lGuy.SetValue(lSynthName, lVal);
                                }
                              }
                            }
                            else
                            {
                              if (lElem.Data.ContainsKey(lSynthName))
                              {
                                double lVal = lElem.GetValueDouble(lSynthName);
                                lVal -= lHeightChange;
                                lElem.SetValue(lSynthName, lVal);

                              }
                            }
                          }
                        }
                        // The edit is announced as a bury-depth change before all children are
                        // constrained and the displays refresh.
                        cOBRAVOMain.SignalEditCompleted(lPole, "BuryDepthInInches");
                        lPole.ConstrainCoordinatesIncludingChildren();
                        cOBRAVOMain.ForceReloadDEP();
                        cOBRAVOMain.RebuildAllDisplays();
                        cOBRAVOMain.KickIdleTimer();

                      }
                    }
                  }
                }

                else
                {

                  if (lItemIndex == 736)
                  {
                    // Note edit under a snapshot. Cancel drops the snapshot; otherwise the node is
                    // reselected and relabelled.
                    OBRAVONotes lNotes = (OBRAVONotes)elemOver;

                    this.cOBRAVOMain.SnapForUndo("Notes", elemOver);
                    if (lNotes.Edit(this.cOBRAVOMain) != DialogResult.OK)
                    {
                      this.cOBRAVOMain.UndoSkipRedo();
                      return;
                    }

                    SelectElement(elemOver, false);
                    this.obravoTreeBase1.SelectedNode.Text = elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                    this.obravoTreeBase1.SelectedNode.ImageIndex = elemOver.ImageIndex(this.cOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                    this.obravoTreeBase1.SelectedNode.SelectedImageIndex = this.obravoTreeBase1.SelectedNode.ImageIndex;
                  }
                  else if (lItemIndex == 7366)
                  {
                    OBRAVONotes lNotes = (OBRAVONotes)elemOver;

                    // Builds a portrait document with the standard report header, a blue top rule
                    // and the note's content, then hands it to the report viewer.
                    MigraDocCore.DocumentObjectModel.Document lDocument = new MigraDocCore.DocumentObjectModel.Document();
                    MigraDocCore.DocumentObjectModel.Section lSection = this.cOBRAVOMain.BuildStandardReportHeader(lDocument, lNotes.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY), true);
                    lSection.PageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Portrait;

                    MigraDocCore.DocumentObjectModel.Paragraph lParagraph = null;

                    lParagraph = lSection.AddParagraph("\n");
                    lParagraph.Format.Borders.Top.Color = MigraDocCore.DocumentObjectModel.Colors.Blue;
                    lParagraph.Format.Borders.Top.Width = new MigraDocCore.DocumentObjectModel.Unit(0.025, MigraDocCore.DocumentObjectModel.UnitType.Inch);

                    lParagraph = lSection.AddParagraph();
                    lNotes.ToMigradoc(lParagraph);

                    this.cOBRAVOMain.cReports.ShowDocument(this.cOBRAVOMain, lDocument);
                  }
                  else if (lItemIndex == 173)
                  {
                    // After confirmation the seal is cleared. The name becomes 'User defined
                    // LoadCase' and grade, district and method become 'N/A', then the combo is
                    // refilled.
                    if (elemOver.Parent != null && elemOver is OBRAVOEnvironment)
                    {
                      OBRAVOEnvironment lEnv = (OBRAVOEnvironment)elemOver;
                      if (OBRAVOWarningPrompt.Show("Do you really want to unseal this LoadCase?", "Unseal?", MessageBoxButtons.YesNo, OBRAVOWarningPrompt.MESSAGE_ID.Unseal_LoadCase_Warning, DialogResult.Yes) == DialogResult.Yes)
                      {
                        this.cOBRAVOMain.SnapForUndo("Unsealed", elemOver);
                        lEnv.SetValue("Name", "User defined LoadCase");
                        lEnv.SetValue("Construction Grade", "N/A");
                        lEnv.SetValue("District", "N/A");
                        lEnv.SetValue("Method", "N/A");
                        lEnv.cSealed = false;
                        this.obravoTreeBase1.SelectedNode.Text = elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                        this.obravoTreeBase1.SelectedNode.ImageIndex = elemOver.ImageIndex(this.cOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                        this.obravoTreeBase1.SelectedNode.SelectedImageIndex = this.obravoTreeBase1.SelectedNode.ImageIndex;
                        this.cOBRAVOMain.ForceReloadDEP();
                        this.cOBRAVOMain.RebuildAllDisplays();
                        this.obravoTreeBase1.SelectedNode = null;
                        this.UpdateButtons();
                        this.cOBRAVOMain.FillEnvironmentCombo();
                        cOBRAVOMain.KickIdleTimer();
                      }
                    }
                  }
                  else if (lItemIndex == 1733)
                  {
                    // After confirmation the seal is set again; no values are changed.
                    if (elemOver.Parent != null && elemOver is OBRAVOEnvironment)
                    {
                      OBRAVOEnvironment lEnv = (OBRAVOEnvironment)elemOver;
                      if (OBRAVOWarningPrompt.Show("Do you really want to re-seal this LoadCase?", "Re-seal?", MessageBoxButtons.YesNo, OBRAVOWarningPrompt.MESSAGE_ID.ReSeal_LoadCase_Warning, DialogResult.Yes) == DialogResult.Yes)
                      {
                        this.cOBRAVOMain.SnapForUndo("Re-sealed", elemOver);
                        lEnv.cSealed = true;
                        this.obravoTreeBase1.SelectedNode.Text = elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                        this.obravoTreeBase1.SelectedNode.ImageIndex = elemOver.ImageIndex(this.cOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                        this.obravoTreeBase1.SelectedNode.SelectedImageIndex = this.obravoTreeBase1.SelectedNode.ImageIndex;
                        this.cOBRAVOMain.ForceReloadDEP();
                        this.cOBRAVOMain.RebuildAllDisplays();
                        this.obravoTreeBase1.SelectedNode = null;
                        this.UpdateButtons();
                        this.cOBRAVOMain.FillEnvironmentCombo();
                        cOBRAVOMain.KickIdleTimer();
                      }
                    }
                  }
                  else if (lItemIndex == 72)
                  {
                    // Description edit under a snapshot. Cancel drops the snapshot; otherwise the
                    // node is relabelled and the selection cleared.
                    if (elemOver.Parent != null)
                    {
                      this.cOBRAVOMain.SnapForUndo("Description", elemOver);
                      if (elemOver.SetDescription(this.cOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY) != DialogResult.OK)
                      {
                        this.cOBRAVOMain.UndoSkipRedo();
                        return;
                      }
                      this.obravoTreeBase1.SelectedNode.Text = elemOver.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                      this.obravoTreeBase1.SelectedNode.ImageIndex = elemOver.ImageIndex(this.cOBRAVOMain, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY);
                      this.obravoTreeBase1.SelectedNode.SelectedImageIndex = this.obravoTreeBase1.SelectedNode.ImageIndex;
                      this.cOBRAVOMain.RebuildAllDisplays();
                      this.obravoTreeBase1.SelectedNode = null;
                      this.UpdateButtons();
                      // Heights may depend on user description
                      if (elemOver is OBRAVOEnvironment)
                      {
                        this.cOBRAVOMain.FillEnvironmentCombo();
                      }
                      cOBRAVOMain.KickIdleTimer();
                    }
                  }
                  else if (lItemIndex == 21)
                  {
                    // Elements without a parent are not deleted. Removal touches only the parent's
                    // Children and the selected node, which is taken to be the node for elemOver.
                    if (elemOver.Parent != null)
                    {
                      this.cOBRAVOMain.SnapForUndo("Delete", elemOver);
                      this.cOBRAVOMain.SignalEditCompleted(elemOver, "INV_DEL");
                      elemOver.Parent.Children.Remove(elemOver);
                      this.obravoTreeBase1.SelectedNode.Remove();
                      this.cOBRAVOMain.RebuildAllDisplays();
                      this.obravoTreeBase1.SelectedNode = null;
                      this.UpdateButtons();
                      if (elemOver is OBRAVOEnvironment)
                      {
                        this.cOBRAVOMain.FillEnvironmentCombo();
                      }
                      cOBRAVOMain.KickIdleTimer();
                    }
                  }
                  else if (lItemIndex == 71)
                  {
                    // A listener veto ends the action. Otherwise a copy of the element is edited
                    // in the substitute dialog, poles are height-checked, and the result is
                    // substituted into the original element. Cancelling the dialog or the height
                    // check drops the snapshot.
                    if (elemOver.Parent != null)
                    {
                      bool lVetoSubst = false;
                      cOBRAVOMain.RaiseBeforeSubstitutionEvent(elemOver, ref lVetoSubst);
                      if (lVetoSubst)
                      {
                        return;
                      }

                      this.cOBRAVOMain.SnapForUndo("Substitute", elemOver);

                      OBRAVOElement lNewElement = elemOver.CopyElement();
                      if (lNewElement.CreateNewElementFromScratchOrSubstitute(cOBRAVOMain, false) != DialogResult.OK)
                      {
                        this.cOBRAVOMain.UndoSkipRedo();
                        return;
                      }

                      if (elemOver is OBRAVOPole)
                      {
                        if (this.CheckForHeightAdjustments(elemOver as OBRAVOPole, lNewElement as OBRAVOPole) != DialogResult.OK)
                        {
                          this.cOBRAVOMain.UndoSkipRedo();
                          return;
                        }
                      }

                      if (elemOver is OBRAVOEnvironment)
                      {
                        this.cOBRAVOMain.PopulateWindIce(lNewElement);
                      }

                      elemOver.Substitute(lNewElement, this.cOBRAVOMain);
                      this.cOBRAVOMain.SignalEditCompleted(elemOver, "INV_SUBST");

                      elemOver.ConstrainCoordinatesIncludingChildren();
                      // For poles a bury-depth edit is announced as well, so listeners recompute
                      // children heights.
                      if (elemOver is OBRAVOPole)
                      {
                        // hack in correction of children heights were shifted
                        this.cOBRAVOMain.SignalEditCompleted(elemOver, "BuryDepthInInches");
                      }
                      this.UpdateDisplayForElement(elemOver);

                      this.cOBRAVOMain.cDEP.Clear();
                      this.obravoTreeBase1.SelectedNode = null;
                      this.UpdateButtons();
                      if (elemOver is OBRAVOEnvironment)
                      {
                        this.cOBRAVOMain.FillEnvironmentCombo();
                      }
                      this.cOBRAVOMain.RebuildAllDisplays();
                      cOBRAVOMain.KickIdleTimer();

                    }
                  }
                  else if (lItemIndex >= 71001 && lItemIndex <= 71004)
                  {
                    if (elemOver.Parent != null && elemOver is OBRAVOPole)
                    {
                      OBRAVOElement lNewElement = null;
                      // 71001, and any ID not matched here, falls to the default and makes a wood
                      // pole.
                      switch (lItemIndex)
                      {
                        case 71002:
                          lNewElement = new OBRAVOSteelPole(cOBRAVOMain.cSchema);
                          break;
                        case 71003:
                          lNewElement = new OBRAVOConcretePole(cOBRAVOMain.cSchema);
                          break;
                        case 71004:
                          lNewElement = new OBRAVOCompositePole(cOBRAVOMain.cSchema);
                          break;
                        default:
                          lNewElement = new OBRAVOWoodPole(cOBRAVOMain.cSchema);
                          break;
                      }

                      // The new pole's creation dialog must end in OK before the type change runs.
                      if (lNewElement.CreateNewElementFromScratchOrSubstitute(cOBRAVOMain, true) != DialogResult.OK)
                      {
                        return;
                      }
                      this.DoChangePole(elemOver, lNewElement);
                    }
                  }
                  else if (lItemIndex == 22)
                  {
                    // not inventory, if compareable things can be substituited by select an replace button
                    // NEW poles in the bottom creating from a pole selected in the top is not replacement, it's New and Edit
                    if (elemOver is OBRAVOPole)
                    {
                      this.cOBRAVOMain.NewPoleFromTemplate((OBRAVOPole)elemOver);
                    }
                  }
                  else if (lItemIndex == 222)
                  {
                    if (elemOver is OBRAVOPole)
                    {
                      this.cOBRAVOMain.NewVersionFromTemplate((OBRAVOPole)elemOver);
                    }
                  }
                  else if (lItemIndex == 99)
                  {
                    if (elemOver is OBRAVOPole)
                    {
                      this.cOBRAVOMain.SetActiveVersion((OBRAVOPole)elemOver);
                    }
                  }
                  else if (lItemIndex == 42)
                  {
                    if (elemOver is OBRAVOEnvironment)
                    {
                      OBRAVOEnvironment lEnv = (OBRAVOEnvironment)elemOver;
                      this.cOBRAVOMain.SelectLoadCase(lEnv);
                    }
                  }
                  else
                  {
                    // Any other ID is an add-child choice. The loop recounts the unfiltered legal
                    // types exactly as the menu did, until lLogicalChildIndex + 100 equals the ID.
                    // Example: with unfiltered types Insulator, Crossarm, Span, ID 101 adds a
                    // Crossarm.
                    lLogicalChildIndex = 0;
                    bool lFound = false;
                    foreach (Type lType in elemOver.LegalChildren_Iterator)
                    {
                      if (lType == typeof(OBRAVOCatalogFolder)
                        || (!OBRAVOMain.gAllowConcretePoles && lType == typeof(OBRAVOConcretePole))
                        || (!OBRAVOMain.gAllowCompositePoles && lType == typeof(OBRAVOCompositePole))
                        || (!OBRAVOMain.gAllowSteelPoles && lType == typeof(OBRAVOSteelPole))
                        || (!OBRAVOMain.gAllowMultiPoleStructures && lType == typeof(OBRAVOMultiPoleStructure))
                        || (!OBRAVOMain.gAllowLatticeStructures && lType == typeof(OBRAVOLatticeStructure))
                        || (!OBRAVOMain.gAllowSegmentedPoles && lType == typeof(OBRAVOSegmentedPole)))
                      {
                      }
                      else
                      {
                        if (lLogicalChildIndex + 100 == lItemIndex)
                        {
                          // The child is created from its schema name, given wind/ice data,
                          // attached and then edited. A cancelled edit detaches it again and ends
                          // the search.
                          OBRAVOElement lChildElement = OBRAVOElement.ClassFactory(OBRAVOElement.SchemaNameOf(lType), cOBRAVOMain.cSchema);
                          this.cOBRAVOMain.PopulateWindIce(lChildElement);
                          this.cOBRAVOMain.SnapForUndo("Add", lChildElement);
                          elemOver.Children.Add(lChildElement);
                          lChildElement.Parent = elemOver;
                          if (lChildElement.CreateNewElementFromScratchOrSubstitute(cOBRAVOMain, true) != DialogResult.OK)
                          {
                            elemOver.Children.Remove(lChildElement);
                            lFound = true;
                            break;
                          }
                          this.cOBRAVOMain.SignalEditCompleted(lChildElement, "INV_ADD");
                          // knowing the user dragged the pole from the 3d view, compute positions based on the drop height as the height at which it lands
                          if (elemOver is OBRAVOPole && pSender is Pole3Dview)
                          {
                            OBRAVOPole lWithinPole = elemOver as OBRAVOPole;
                            // Drag and drop only posible for pole elements, insulator and crossarmm positions are heights from the butt
                            if (lChildElement.Object.cAttrIndexes.ContainsKey("CoordinateZ"))
                            {
                              // NOTE: compute height difference, bury depth plus height from GL to height from butt
                              double lUnformattedDroppedZ = this.cOBRAVOMain.c3DView.pole3Dview1.HitCoordinateZ;
                              lUnformattedDroppedZ += lWithinPole.SettingDepth;
                              lChildElement.CoordinateZ = lUnformattedDroppedZ;
                            }
                          }
                          lChildElement.ConstrainCoordinates(String.Empty);
                          if (lChildElement is OBRAVOEnvironment)
                          {
                            this.cOBRAVOMain.FillEnvironmentCombo();
                            this.cOBRAVOMain.PopulateWindIce(lChildElement);
                          }
                          // Selecting the parent first makes SelectedNode the parent's node, and
                          // the child's subtree is built under it.
                          this.SelectElement(elemOver, false);
                          lChildElement.BuildTreeView(this.obravoTreeBase1.SelectedNode.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
                          this.obravoTreeBase1.SelectedNode.Expand();
                          this.SelectElement(lChildElement, false);

                          // New nodes or beams are lathed when the matching auto-lathe flag is on,
                          // and the tree is rebuilt if lathing reports success.
                          if ((lChildElement is OBRAVONode && OBRAVOMain.gAutoLatheNode) ||
                            (lChildElement is OBRAVOBeam && OBRAVOMain.gAutoLatheBeam))
                          {
                            this.cOBRAVOMain.SnapForUndo("Lathe " + lChildElement.GetSchemaKey(), lChildElement);
                            if (OBRAVOLatticeGroup.NodeBeamMaterialHelper.Lathe(lChildElement, OBRAVOLatticeGroup.NodeBeamMaterialHelper.LatheMode.LATHE, false))
                            {
                              // rebuild tree
                              SaveExpansionState();
                              this.obravoTreeBase1.Nodes.Clear();
                              this.cOBRAVOMain.cCurrentGroundlineElement.BuildTreeView(this.obravoTreeBase1.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
                              RestoreExpansionState();
                              this.SelectElement(lChildElement, false);
                            }
                          }
                          this.cOBRAVOMain.RebuildAllDisplays();
                          this.cOBRAVOMain.ForceReloadDEP();
                          this.cOBRAVOMain.KickIdleTimer();
                          lFound = true;
                          break;
                        }
                        lLogicalChildIndex++;
                      }
                    }
                    // If none of its own types matched and elemOver is a segment of a segmented
                    // pole, the search goes on over the parent pole's non-segment types with the
                    // index carried on. The child is then added to the pole, not the segment. Here
                    // the height is set before the edit dialog, the reverse of the first loop.
                    if (elemOver is OBRAVOSegment && elemOver.Parent is OBRAVOSegmentedPole && !lFound)
                    {
                      elemOver = elemOver.Parent;
                      foreach (Type lType in elemOver.LegalChildren_Iterator)
                      {

                        if (lType != typeof(OBRAVOSegment))
                        {
                          if (lLogicalChildIndex + 100 == lItemIndex)
                          {
                            OBRAVOElement lChildElement = OBRAVOElement.ClassFactory(OBRAVOElement.SchemaNameOf(lType), cOBRAVOMain.cSchema);
                            this.cOBRAVOMain.PopulateWindIce(lChildElement);
                            this.cOBRAVOMain.SnapForUndo("Add", lChildElement);
                            elemOver.Children.Add(lChildElement);
                            lChildElement.Parent = elemOver;
                            // knowing the user dragged the pole from the 3d view, compute positions based on the drop height as the height at which it lands
                            if (elemOver is OBRAVOPole && pSender is Pole3Dview)
                            {
                              OBRAVOPole lWithinPole = elemOver as OBRAVOPole;
                              // Drag and drop only posible for pole elements, insulator and crossarmm positions are heights from the butt
                              if (lChildElement.Object.cAttrIndexes.ContainsKey("CoordinateZ"))
                              {
                                double lUnformattedDroppedZ = this.cOBRAVOMain.c3DView.pole3Dview1.HitCoordinateZ;
                                lUnformattedDroppedZ += lWithinPole.SettingDepth;
                                lChildElement.CoordinateZ = lUnformattedDroppedZ;
                              }
                            }
                            if (lChildElement.CreateNewElementFromScratchOrSubstitute(cOBRAVOMain, true) != DialogResult.OK)
                            {
                              elemOver.Children.Remove(lChildElement);
                              break;
                            }
                            lChildElement.ConstrainCoordinates(String.Empty);
                            if (lChildElement is OBRAVOEnvironment)
                            {
                              this.cOBRAVOMain.FillEnvironmentCombo();
                              this.cOBRAVOMain.PopulateWindIce(lChildElement);
                            }
                            this.SelectElement(elemOver, false);
                            lChildElement.BuildTreeView(this.obravoTreeBase1.SelectedNode.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
                            this.obravoTreeBase1.SelectedNode.Expand();
                            this.SelectElement(lChildElement, false);
                            this.cOBRAVOMain.RebuildAllDisplays();
                            this.cOBRAVOMain.ForceReloadDEP();
                            this.cOBRAVOMain.KickIdleTimer();
                            break;
                          }
                          lLogicalChildIndex++;
                        }
                      }
                    }
                  }
                }
              }
            }
          }
          catch (Exception) { }
        }

        public DialogResult CheckForHeightAdjustments(OBRAVOPole obravoPole, OBRAVOPole obravoPoleTemplate)
        {
          // Shows the height adjustment dialog for replacing obravoPole. It works on a shallow
          // copy of the template, with shallow copies of the segments for a segmented pole. On OK
          // it applies the chosen depth to both poles and moves the dialog's element groups.
          // Cancel returns before anything changes.
          OBRAVOPole obravoCopyTemplate = obravoPoleTemplate.ShallowCopyElement() as OBRAVOPole;
          if (obravoPoleTemplate is OBRAVOSegmentedPole)
          {
            foreach (OBRAVOElement lChild in obravoPoleTemplate.Children)
            {
              obravoCopyTemplate.AddChild(lChild.ShallowCopyElement());
            }
          }
          using (LanlaNex.ControlsAndForms.InventoryAndCatalog.OBRAVOHeightAdjustmentForm dlg = new LanlaNex.ControlsAndForms.InventoryAndCatalog.OBRAVOHeightAdjustmentForm(this.cOBRAVOMain, obravoPole, obravoCopyTemplate))
          {
            this.cOBRAVOMain.SetToolFormPosition(dlg);
            if (dlg.ShowDialog() == DialogResult.Cancel)
            {
              return DialogResult.Cancel;
            }
            // Span heights from the butt are recorded first, so span end deltas can make up for
            // the moves later.
            double lOriginalDepth = obravoPole.SettingDepth;
            obravoPole.SettingDepth = dlg.Depth;
            obravoCopyTemplate.SettingDepth = dlg.Depth;
            Dictionary<OBRAVOSpan, double> lHashSpansOriginalHeight = new Dictionary<OBRAVOSpan, double>();

            foreach (OBRAVOElement lElement in obravoPole.GetElementList())
            {
              if (lElement is OBRAVOSpan)
              {
                lHashSpansOriginalHeight.Add(lElement as OBRAVOSpan, lElement.GetRealWorldHeightFromButt());
              }
            }

            // adjust elements

            double lOldBury = lOriginalDepth;
            double lNewBury = obravoPole.SettingDepth;

            // lOldAGL combines the pole's total length with the new depth, since SettingDepth has
            // already been changed above.
            double lOldAGL = obravoPole.TotalLength - lNewBury;

            double lNewTemplBury = obravoCopyTemplate.SettingDepth;
            double lNewTemplAGL = obravoCopyTemplate.TotalLength - lNewTemplBury;

            // Tip-relative elements keep their distance below the tip. Example: old AGL 400 and an
            // element 380 above ground is 20 below the tip; a template AGL of 450 and bury 80 give
            // CoordinateZ 430 + 80 = 510.
            foreach (OBRAVOElement lElem in dlg.ElementsRelativeToTip)
            {
              // rehieght in AGL
              double lOldElemAGL = lOldAGL - lElem.GetRealWorldHeightFromGL();
              // if element changes height by A%, taking proportionatly more space then compute the ratio to keep it's butt releative height
              double lTemplElemAGL = lNewTemplAGL - lOldElemAGL;
              // set height
              lElem.CoordinateZ = lTemplElemAGL + lNewTemplBury;
            }

            // Ground-relative elements keep their height above ground, so their butt height shifts
            // by the change in bury depth. Example: 300 from the butt, with bury going from 72 to
            // 84, becomes 312.
            foreach (OBRAVOElement lElem in dlg.ElementsRelativeToGL)
            {
              // rehieght in AGL
              double lHeight = lElem.GetRealWorldHeightFromButt();
              // if element changes height by A%, then compute the ratio to keep it's butt releative height
              lElem.CoordinateZ = lHeight - (lOldBury - lNewBury);
            }

            // With end heights kept, each span's SpanEndHeightDelta absorbs its own height change.
            // Example: a span moved from 300 to 312 has -12 added to its delta.
            if (dlg.KeepPoleEndHeights)
            {
              foreach (OBRAVOElement lElem in obravoPole.GetElementList())
              {
                if (lElem is OBRAVOSpan)
                {
                  double lPreviousHeight = lHashSpansOriginalHeight[lElem as OBRAVOSpan];
                  double lCurHeight = lElem.GetRealWorldHeightFromButt();
                  double lDelta = lPreviousHeight - lCurHeight;
                  lElem.SetValue("SpanEndHeightDelta", lElem.GetValueDouble("SpanEndHeightDelta") + lDelta);
                }
              }
            }
          }
          return DialogResult.OK;
        }

        /// <summary>
        /// Handles the Resize event of the OBRAVOInventoryForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OBRAVOInventoryForm_Resize(object sender, EventArgs e)
        {
          // Lays the tree out below the toolbar with a one-pixel gap, filling the rest of the
          // client area.
          this.obravoTreeBase1.Left = base.ClientRectangle.X;
          this.obravoTreeBase1.Top = this.toolStrip1.Bottom + 1;
          this.obravoTreeBase1.Width = base.ClientRectangle.Width;
          this.obravoTreeBase1.Height = base.ClientRectangle.Height - (this.toolStrip1.Height + 1);
        }

        /// <summary>
        /// Handles the AfterSelect event of the obravoTreeBase1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeViewEventArgs"/> instance containing the event data.</param>
        private void obravoTreeBase1_AfterSelect(object sender, TreeViewEventArgs e)
        {
          // Every selection change refreshes buttons, clipboard text and colours.
          UpdateButtons();
        }

        /// <summary>
        /// Updates the buttons.
        /// </summary>
        public void UpdateButtons()
        {
          // Viewer mode hides and disables every editing button, then carries on below, where some
          // enabled states are recomputed even though those buttons stay hidden.
          if (cOBRAVOMain.ViewerMode)
          {
            this.toolStripButtonAdd.Enabled = false;
            this.toolStripButtonEdit.Enabled = false;
            this.toolStripButtonSubstitute.Enabled = false;
            this.toolStripButtonSort.Enabled = false;
            this.toolStripButtonDelete.Enabled = false;
            this.toolStripButtonInsulatorRotation.Enabled = false;
            this.setOwners.Enabled = false;
            this.toolStripButtonAdd.Visible = false;
            this.toolStripButtonEdit.Visible = false;
            this.toolStripButtonSubstitute.Visible = false;
            this.toolStripButtonSort.Visible = false;
            this.toolStripButtonDelete.Visible = false;
            this.toolStripButtonInsulatorRotation.Visible = false;
            this.setOwners.Visible = false;

            this.toolStripButtonFilter.Enabled = this.obravoTreeBase1.Nodes.Count > 0;
            cOBRAVOMain.elementToolStripMenuItem.Enabled = false;
            this.SignalFilter();
          }

          // Any selection copies each element's ClipboardText to the clipboard, one per line, on
          // every refresh.
          int lCount = this.obravoTreeBase1.SelectedNodes.Count;
          if (lCount > 0)
          {
            StringBuilder lBuilder = new StringBuilder();
            foreach (TreeNode lSelNode in this.obravoTreeBase1.SelectedNodes)
            {
              if (lSelNode.Tag is OBRAVOElement)
              {
                lBuilder.AppendLine(((OBRAVOElement)lSelNode.Tag).ClipboardText());
              }
            }
            cOBRAVOMain.SetClipboardText(lBuilder.ToString());
          }

          // One element selected: Add, Edit and the main Element menu are enabled. Delete is
          // enabled for non-poles, and for poles only with more than one version or inside a
          // multi-pole structure.
          if (lCount == 1 && this.obravoTreeBase1.SelectedNode.Tag is OBRAVOElement)
          {
            this.cOBRAVOMain.elementToolStripMenuItem.Enabled = true;
            toolStripButtonAdd.Enabled = true;
            toolStripButtonEdit.Enabled = true;

            if (this.obravoTreeBase1.SelectedNode.Tag is OBRAVOPole)
            {
              OBRAVOPole lPole = (OBRAVOPole)this.obravoTreeBase1.SelectedNode.Tag;
              toolStripButtonDelete.Enabled = lPole.VersionsCount > 1 || lPole.Parent is OBRAVOMultiPoleStructure;

            }
            else
            {
              toolStripButtonDelete.Enabled = true;
            }

            this.toolStripButtonInsulatorRotation.Enabled = this.obravoTreeBase1.SelectedNode.Tag is OBRAVOInsulator;
          }
          else
          {
            cOBRAVOMain.elementToolStripMenuItem.Enabled = false;
            toolStripButtonAdd.Enabled = false;
            toolStripButtonEdit.Enabled = false;
            this.toolStripButtonInsulatorRotation.Enabled = false;

            // A multi-selection can be deleted only if every node has an element and none is being
            // edited. When poles are selected, Delete is refused if the first pole's VersionsCount
            // is at least the number of poles selected. Example: VersionsCount 3 with two poles
            // selected gives 3 >= 2, so Delete stays off.
            if (lCount > 1)
            {
              bool lTest = true;
              int lPoleCount = 0;
              int lPolePossibleVersions = 0;
              foreach (TreeNode lSelNode in this.obravoTreeBase1.SelectedNodes)
              {
                if (lSelNode == null)
                {
                  lTest = false;
                }
                else if (!(lSelNode.Tag is OBRAVOElement))
                {
                  lTest = false;
                }
                else if (lSelNode.IsEditing)
                {
                  lTest = false;
                }
                else if (lSelNode.Tag is OBRAVOPole)
                {
                  OBRAVOPole lPole = (OBRAVOPole)lSelNode.Tag;
                  if (lPolePossibleVersions == 0)
                  {
                    lPolePossibleVersions = lPole.VersionsCount;
                  }
                  lPoleCount++;
                }
                if (lSelNode.Tag is OBRAVOInsulator)
                {
                  this.toolStripButtonInsulatorRotation.Enabled = true;
                }
              }
              if (lTest && lPoleCount > 0 && lPolePossibleVersions >= lPoleCount)
              {
                lTest = false;
              }
              this.toolStripButtonDelete.Enabled = lTest;
            }
            else
            {
              this.toolStripButtonDelete.Enabled = false;
            }
          }

          {
            // Substitute is enabled only when every selected node is an element and all share one
            // schema key. No selection leaves it off.
            bool lTest = false;
            String lKey = String.Empty;
            foreach (TreeNode lSelNode in this.obravoTreeBase1.SelectedNodes)
            {
              lTest = true;
              if (lSelNode == null)
              {
                lTest = false;
                break;
              }
              if (!(lSelNode.Tag is OBRAVOElement))
              {
                lTest = false;
                break;
              }
              OBRAVOElement lE = (OBRAVOElement)lSelNode.Tag;
              if (lKey == String.Empty)
              {
                lKey = lE.GetSchemaKey();
              }
              else
              {
                if ((lKey != lE.GetSchemaKey()))
                {
                  lTest = false;
                  break;
                }
              }
            }
            this.toolStripButtonSubstitute.Enabled = lTest;
          }
          this.setOwners.Enabled = this.obravoTreeBase1.SelectedNodes.Count > 0;
          this.toolStripButtonFilter.Enabled = this.obravoTreeBase1.Nodes.Count > 0;
          // Sort and Query follow the Filter button, which is enabled whenever the tree has any
          // nodes.
          this.toolStripButtonSort.Enabled = this.toolStripButtonFilter.Enabled;
          this.toolStripButtonInventoryQuery.Enabled = this.toolStripButtonFilter.Enabled;
          this.SignalFilter();
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonEdit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void toolStripButtonEdit_Click(object sender, EventArgs e)
        {
          // Edits the single selected element in place. Only OK restarts the idle timer.
          OBRAVOMain.DebugAssert(this.obravoTreeBase1.SelectedNodes.Count == 1);
          if (this.obravoTreeBase1.SelectedNodes.Count == 1)
          {
            TreeNode lTreeNode = this.obravoTreeBase1.SelectedNode;
            if (lTreeNode == null)
              return;
            if (!(lTreeNode.Tag is OBRAVOElement))
              return;

            using (OBRAVOEditElementDialog dlg = new OBRAVOEditElementDialog((OBRAVOElement)lTreeNode.Tag, cOBRAVOMain, true))
            {
              cOBRAVOMain.SetToolFormPosition(dlg, false);
              if (dlg.ShowDialog() == DialogResult.OK)
              {
                cOBRAVOMain.KickIdleTimer();
              }
            }
          }
          UpdateButtons();
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonAdd control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void toolStripButtonAdd_Click(object sender, EventArgs e)
        {
          // Opens the ADD_ONLY menu at the cursor for the single selected element.
          OBRAVOMain.DebugAssert(this.obravoTreeBase1.SelectedNodes.Count == 1);
          if (this.obravoTreeBase1.SelectedNodes.Count == 1)
          {
            TreeNode lTreeNode = this.obravoTreeBase1.SelectedNode;
            if (!(lTreeNode.Tag is OBRAVOElement))
              return;
            OBRAVOElement lOverElement = (OBRAVOElement)lTreeNode.Tag;
            this.DoMenu(lOverElement, MENU_MODE.ADD_ONLY, this, Cursor.Position);
            this.UpdateButtons();
          }
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonDelete control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
          // Deletes every selected element under one undo snapshot labelled 'Delete ' or 'Delete
          // Multiple '. INV_DEL is announced for the first element only.
          if (this.obravoTreeBase1.SelectedNodes.Count >= 1)
          {
            bool lEnvFound = false;
            List<TreeNode> lNodeList = new List<TreeNode>();
            foreach (TreeNode lTreeNode in this.obravoTreeBase1.SelectedNodes)
            {
              lNodeList.Add(lTreeNode);
              if (lTreeNode.Tag is OBRAVOEnvironment)
                lEnvFound = true;
            }

            TreeNode lFirstNode = this.obravoTreeBase1.SelectedNode;
            if (lFirstNode == null)
              return;
            if (!(lFirstNode.Tag is OBRAVOElement))
              return;
            OBRAVOElement lFirstElement = (OBRAVOElement)lFirstNode.Tag;

            String lDescription = "Delete ";
            if (this.obravoTreeBase1.SelectedNodes.Count > 1)
              lDescription += "Multiple ";
            this.cOBRAVOMain.SnapForUndo(lDescription, lFirstElement);
            this.cOBRAVOMain.SignalEditCompleted(lFirstElement, "INV_DEL");

            // The loop walks a copy of the selection, so changes to SelectedNodes while nodes are
            // removed cannot disturb it.
            foreach (TreeNode lTreeNode in lNodeList)
            {
              try
              {
                lFirstElement = (OBRAVOElement)lTreeNode.Tag;
                if (lFirstElement == null)
                  continue;
                if (lFirstElement.Parent == null)
                  continue;
                // Elements already gone from their parent's Children are skipped. A failure on one
                // node is logged and the rest continue.
                if (!lFirstElement.Parent.Children.Contains(lFirstElement))
                  continue;

                lFirstElement.Parent.Children.Remove(lFirstElement);
                lTreeNode.Remove();
              }
              catch (Exception lException)
              {
                OBRAVOMain.LogException(lException);
              }
            }
            this.cOBRAVOMain.RebuildAllDisplays();
            if (lEnvFound)
              this.cOBRAVOMain.FillEnvironmentCombo();
            ClearSelection();
            UpdateButtons();
            cOBRAVOMain.KickIdleTimer();
          }
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonSort control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void toolStripButtonSort_Click(object sender, EventArgs e)
        {
          SortInventory();
        }

        /// <summary>
        /// Sorts by height again and again, on the main structure and on each pole of a multi-pole
        /// structure, until a full pass reports no change. Then it rebuilds the tree with expansion
        /// restored.
        /// </summary>
        public void SortInventory()
        {
          // Save the expansion state
          SaveExpansionState();

          // Get the inventory
          OBRAVOPole lPole = this.cOBRAVOMain.GetMainStructure();
          if (lPole == null)
          {
            OBRAVOMessageBox.Show("No items available to sort.", "No Sort");
            return;
          }
          // One undo snapshot covers all sort passes.
          cOBRAVOMain.SnapForUndo("Sort by Height", lPole);

          bool lSorted = false;
          while (!lSorted)
          {
            lSorted = true;
            if (lPole.SortChildrenByHeight())
            {
              lSorted = false;
            }
            {
              if (lPole is OBRAVOMultiPoleStructure)
              {
                foreach (OBRAVOElement lElem in lPole.Children)
                {
                  if (lElem is OBRAVOPole && ((OBRAVOPole)lElem).SortChildrenByHeight())
                  {
                    lSorted = false;
                  }
                }
              }
            }
          }

          

          // The selection is cleared before the rebuild, since the old nodes are about to be
          // thrown away.
          this.obravoTreeBase1.SelectedNodes.Clear();
          this.obravoTreeBase1.SelectedNode = null;
          UpdateButtons();

          // Now rebuild inventory tree
          this.obravoTreeBase1.Nodes.Clear();
          this.cOBRAVOMain.cCurrentGroundlineElement.BuildTreeView(this.obravoTreeBase1.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
          RestoreExpansionState();
        }

        /// <summary>
        /// Handles the AfterCollapse event of the obravoTreeBase1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeViewEventArgs"/> instance containing the event data.</param>
        private void obravoTreeBase1_AfterCollapse(object sender, TreeViewEventArgs e)
        {
          // Collapsing clears the selection. With the filter on, the 3D view is rebuilt so it
          // follows the new visibility.
          this.obravoTreeBase1.SelectedNode = null;
          this.obravoTreeBase1.SelectedNodes.Clear();
          UpdateButtons();

          // must rebuild display, otherwise node collapsed stay yellow
          if (this.toolStripButtonFilter.Checked)
          {
            cOBRAVOMain.Rebuild3DDisplay();
          }
        }

        /// <summary>
        /// Mirrors the Filter button's checked state, so other code can read or set filtering.
        /// </summary>
        public bool Filtered
        {
          get { return this.toolStripButtonFilter.Checked; }
          set { this.toolStripButtonFilter.Checked = value; }
        }

        /// <summary>
        /// Handles the AfterExpand event of the obravoTreeBase1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeViewEventArgs"/> instance containing the event data.</param>
        private void obravoTreeBase1_AfterExpand(object sender, TreeViewEventArgs e)
        {
          // must rebuild display, otherwise newly visible nodes stay yellow
          if (this.toolStripButtonFilter.Checked)
          {
            cOBRAVOMain.Rebuild3DDisplay();
          }
        }

        /// <summary>
        /// Handles the MouseMove event of the obravoTreeBase1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void obravoTreeBase1_MouseMove(object sender, MouseEventArgs e)
        {
          // No info tip appears while a popup menu is open. A tip shows only when tips are
          // enabled, a main pole exists, and the pointer is over the icon square left of the node
          // text. It reopens only when the element under the pointer changes.
          if (OBRAVOPopupMenu.gMenuVisible)
            return;
          cSelectionWasFrom3Dview = false;
          if (sender == null)
            return;
          if (cOBRAVOMain.infoTipsEnabledToolStripMenuItem.Checked || cOBRAVOMain.componentLoadInfoTipsEnabledToolStripMenuItem.Checked)
          {
            this.cInfoTip.PoleLoadInfo = null;
            if (cOBRAVOMain.infoTipsEnabledToolStripMenuItem.Checked)
              this.cInfoTip.Mode = InfoTipControl.MODE.ATTRIBUTES;
            else if (cOBRAVOMain.componentLoadInfoTipsEnabledToolStripMenuItem.Checked)
            {
              this.cInfoTip.Mode = InfoTipControl.MODE.LOAD;
              this.cInfoTip.PoleLoadInfo = cOBRAVOMain.CurrentPoleLoadInfo;
            }

            OBRAVOPole lPole = cOBRAVOMain.GetPole();
            // only if the main pole is loaded
            if (lPole != null)
            {
              TreeNode lTreeNode = ((TreeView)sender).GetNodeAt(e.Location);
              if (lTreeNode != null)
              {
                // The hit box is a square the size of the node's height, placed just left of the
                // text bounds. Example: bounds X 40 and height 15 give a box from 25 to 40
                // horizontally.
                Rectangle lR = lTreeNode.Bounds;
                lR.Width = lR.Height;
                lR.X = lR.X - lR.Width;
                if (!lR.Contains(e.Location))
                {
                  lTreeNode = null;
                  if (cInfoTip.DisplayedElement != null)
                  {
                    this.cInfoTipPopup.Close();
                    this.cInfoTip.DisplayedElement = null;
                  }
                }
              }
              else if (cInfoTip.DisplayedElement != null)
              {
                this.cInfoTipPopup.Close();
                this.cInfoTip.DisplayedElement = null;
              }
              if (lTreeNode != null)
              {
                if (lTreeNode.Tag == null)
                {
                  if (cInfoTip.DisplayedElement != null)
                  {
                    this.cInfoTipPopup.Close();
                    this.cInfoTip.DisplayedElement = null;
                    return;
                  }
                }
                else if (lTreeNode.Tag is OBRAVOElement)
                {
                  OBRAVOElement lElementToDisplay = (OBRAVOElement)lTreeNode.Tag;

                  // Load tips skip poles and environments, and close any tip already open.
                  if (cOBRAVOMain.componentLoadInfoTipsEnabledToolStripMenuItem.Checked)
                  {
                    // load info tip on structure overall load elements only
                    if (lElementToDisplay is OBRAVOPole || lElementToDisplay is OBRAVOEnvironment)
                    {
                      this.cInfoTipPopup.Close();
                      this.cInfoTip.DisplayedElement = null;
                      return;
                    }
                  }

                  if (lElementToDisplay != this.cInfoTip.DisplayedElement)
                  {
                    if (this.cInfoTip.DisplayedElement != null)
                    {
                      this.cInfoTipPopup.Close();
                    }
                    // The tip needs the pole's setting depth to show heights.
                    this.cInfoTip.cBuryDepth = lPole.SettingDepth;

                    this.cInfoTip.DisplayedElement = lElementToDisplay;
                    this.cInfoTipPopup.Size = cInfoTip.CalculateSize();

                    // The tip goes 8 right and 10 down from the pointer, or flips to the left or
                    // above when OBRAVOMain reports the cursor is not on the left or top side.
                    int lAdjustableX = e.X + 8;
                    int lAdjustableY = e.Y + 10;
                    if (!this.cOBRAVOMain.CursorOnLeft())
                    {
                      lAdjustableX = e.X - (this.cInfoTipPopup.Size.Width + 8);
                    }
                    if (!this.cOBRAVOMain.CursorOnTop())
                    {
                      lAdjustableY = e.Y - (this.cInfoTipPopup.Size.Height + 10);
                    }
                    cInfoTipPopup.Show(obravoTreeBase1, lAdjustableX, lAdjustableY);
                  }
                }
              }
            }
          }
        }

        /// <summary>
        /// Handles the MouseLeave event of the obravoTreeBase1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void obravoTreeBase1_MouseLeave(object sender, System.EventArgs e)
        {
          // Leaving the tree closes the tip, since the popup never closes itself.
          if (this.cInfoTip.DisplayedElement != null)
          {
            this.cInfoTipPopup.Close();
            this.cInfoTip.DisplayedElement = null;
          }
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonFilter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void toolStripButtonFilter_Click(object sender, EventArgs e)
        {
          // Toggles filtering; the 3D view rebuild applies it.
          this.toolStripButtonFilter.Checked = !this.toolStripButtonFilter.Checked;
          this.cOBRAVOMain.Rebuild3DDisplay();
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonExpandAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void toolStripButtonExpandAll_Click(object sender, EventArgs e)
        {
          // Expanding changes which nodes are active, so a filtered 3D view is rebuilt.
          this.obravoTreeBase1.ExpandAll();
          if (this.toolStripButtonFilter.Checked)
          {
            this.cOBRAVOMain.Rebuild3DDisplay();
          }
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonCompact control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void toolStripButtonCompact_Click(object sender, EventArgs e)
        {
          // Collapsing likewise rebuilds a filtered 3D view.
          this.obravoTreeBase1.CollapseAll();
          if (this.toolStripButtonFilter.Checked)
          {
            this.cOBRAVOMain.Rebuild3DDisplay();
          }
        }

        /// <summary>
        /// Handles the Click event of the toolStripButtonSubstitute control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void toolStripButtonSubstitute_Click(object sender, EventArgs e)
        {
          // Substitutes the first selected element through the dialog, then copies the result into
          // every other selected element of the same type; other types are skipped with a debug
          // failure. No veto event is raised on this path.
          IList lSelList = this.GetSelectedElements();
          if (lSelList.Count <= 0)
            return;

          OBRAVOElement lToReplace = lSelList[0] as OBRAVOElement;

          this.cOBRAVOMain.SnapForUndo("Substitute", lToReplace);
          OBRAVOElement lNewElement = lToReplace.CopyElement();
          if (lNewElement.CreateNewElementFromScratchOrSubstitute(cOBRAVOMain, false) != DialogResult.OK)
          {
            this.cOBRAVOMain.UndoSkipRedo();
            return;
          }
          if (lToReplace is OBRAVOPole)
          {
            if (this.CheckForHeightAdjustments(lToReplace as OBRAVOPole, lNewElement as OBRAVOPole) != DialogResult.OK)
            {
              this.cOBRAVOMain.UndoSkipRedo();
              return;
            }
          }
          lToReplace.Substitute(lNewElement, this.cOBRAVOMain);
          lToReplace.ConstrainCoordinatesIncludingChildren();
          foreach (OBRAVOElement lSubElement in lSelList)
          {
            if (lSubElement.GetType() != lToReplace.GetType())
            {
              OBRAVOMain.DebugFail("Substitute not same element type");
              continue;
            }
            if ((lSubElement != lToReplace))
            {
              lSubElement.Substitute(lToReplace, this.cOBRAVOMain);
            }

            this.cOBRAVOMain.PopulateWindIce(lSubElement);
            this.UpdateDisplayForElement(lSubElement);
          }
          this.cOBRAVOMain.ForceReloadDEP();
          this.cOBRAVOMain.RebuildAllDisplays();
          if (lToReplace is OBRAVOEnvironment)
            this.cOBRAVOMain.FillEnvironmentCombo();
          cOBRAVOMain.KickIdleTimer();
        }

        public void DoDeleteKey()
        {

          // A node being label-edited disables Delete, so the key edits text instead of deleting.
          // An optional warning prompt comes before the same handler the toolbar button uses.
          foreach (TreeNode lTreeNode in this.obravoTreeBase1.SelectedNodes)
          {
            if (lTreeNode != null && lTreeNode.IsEditing)
            {
              this.toolStripButtonDelete.Enabled = false;
            }
          }
          if (this.toolStripButtonDelete.Enabled)
          {
            if (cOBRAVOMain.warnOnKeyboardDeleteToolStripMenuItem.Checked &&
               OBRAVOWarningPrompt.Show("Delete the selected items?", "Delete", MessageBoxButtons.YesNo, OBRAVOWarningPrompt.MESSAGE_ID.Delete_Elements_Warning, DialogResult.Yes) != DialogResult.Yes)
              return;
            this.toolStripButtonDelete_Click(this, new EventArgs());
          }
        }
        public void DoInsertKey(bool pCtrlOrAltPressed)
        {
          // Ctrl or Alt runs Substitute. Plain Insert opens the add menu beside the selected node
          // when the selection came from the tree, and at the cursor otherwise.
          if (cOBRAVOMain.ViewerMode)
            return;

          if (pCtrlOrAltPressed)
          {
            if (this.toolStripButtonSubstitute.Enabled)
            {
              this.toolStripButtonSubstitute_Click(this, new EventArgs());
            }
          }
          else if (this.toolStripButtonAdd.Enabled)
          {
            OBRAVOMain.DebugAssert(this.obravoTreeBase1.SelectedNodes.Count == 1);
            if (this.obravoTreeBase1.SelectedNodes.Count == 1)
            {
              TreeNode lTreeNode = this.obravoTreeBase1.SelectedNode;
              if (!(lTreeNode.Tag is OBRAVOElement))
                return;
              OBRAVOElement lOverElement = (OBRAVOElement)lTreeNode.Tag;
              if (!cSelectionWasFrom3Dview)
              {
                // A point just inside the node's bounds, converted to screen coordinates for the
                // menu.
                Point p = new Point(lTreeNode.Bounds.X + 10, lTreeNode.Bounds.Y + 5);
                this.DoMenu(lOverElement, MENU_MODE.ADD_ONLY, this, this.obravoTreeBase1.PointToScreen(p));
              }
              else
                this.DoMenu(lOverElement, MENU_MODE.ADD_ONLY, this, Cursor.Position);

              this.UpdateButtons();
            }
          }
        }
        /// <summary>
        /// Handles the BeforeLabelEdit event of the obravoTreeBase1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.NodeLabelEditEventArgs"/> instance containing the event data.</param>
        void obravoTreeBase1_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
          // Delete is disabled while a label is being edited.
          if (cOBRAVOMain.ViewerMode)
            return;
          toolStripButtonDelete.Enabled = false;
        }
        /// <summary>
        /// Handles the AfterLabelEdit event of the obravoTreeBase1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.NodeLabelEditEventArgs"/> instance containing the event data.</param>
        void obravoTreeBase1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
          // A null Label means the edit was cancelled. The typed text becomes the element's
          // description override and the node text is rendered again; CancelEdit then stops the
          // tree from keeping the raw typed text.
          if (cOBRAVOMain.ViewerMode)
            return;

          if (e.Label == null)
            return;

          if (e.Node.Tag is OBRAVOElement)
          {
            OBRAVOElement lElement = (OBRAVOElement)e.Node.Tag;
            this.cOBRAVOMain.SnapForUndo("Description", lElement);
            lElement.cDescriptionOverride = e.Label.Trim();
            e.Node.Text = lElement.DisplayedName(OBRAVOElement.DISPLAY_NAME_MODE.CATALOG);
          }
          e.CancelEdit = true;
          UpdateButtons();
        }
        /// <summary>
        /// Handles the NodeMouseDoubleClick event of the obravoTreeBase1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeNodeMouseClickEventArgs"/> instance containing the event data.</param>
        void obravoTreeBase1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
          // A double-click starts label editing on the selected element, outside viewer mode.
          if (this.obravoTreeBase1.SelectedNode != null && this.obravoTreeBase1.SelectedNode.Tag is OBRAVOElement)
          {
            if (cOBRAVOMain.ViewerMode)
              return;
            this.obravoTreeBase1.SelectedNode.BeginEdit();
          }
        }

        private void toolStripButtonInsulatorRotation_Click(object sender, EventArgs e)
        {
          // Bisects span angles for each selected insulator under one snapshot. Errors on one node
          // are logged and the rest continue.
          if (this.obravoTreeBase1.SelectedNodes.Count >= 1)
          {
            List<TreeNode> lNodeList = new List<TreeNode>();
            foreach (TreeNode lTreeNode in this.obravoTreeBase1.SelectedNodes)
            {
              lNodeList.Add(lTreeNode);
            }

            TreeNode lFirstNode = this.obravoTreeBase1.SelectedNode;
            if (lFirstNode == null)
              return;
            if (!(lFirstNode.Tag is OBRAVOElement))
              return;
            OBRAVOElement lFirstElement = (OBRAVOElement)lFirstNode.Tag;

            String lDescription = "Bisect Insulator";
            if (this.obravoTreeBase1.SelectedNodes.Count > 1)
              lDescription += "s";
            this.cOBRAVOMain.SnapForUndo(lDescription, lFirstElement);

            foreach (TreeNode lTreeNode in lNodeList)
            {
              try
              {
                if (lTreeNode.Tag is OBRAVOInsulator)
                  (lTreeNode.Tag as OBRAVOInsulator).BisectSpanAngles();
              }
              catch (Exception lException)
              {
                OBRAVOMain.LogException(lException);
              }
            }

            this.cOBRAVOMain.RebuildAllDisplays();
            cOBRAVOMain.KickIdleTimer();
          }
        }

        private void setOwners_Click(object sender, EventArgs e)
        {
          // In each selected element's subtree, every insulator takes the Owner of its first span,
          // or of a bundle's first child, which the bundle also takes. Only the first span or
          // bundle child counts.
          if (this.obravoTreeBase1.SelectedNodes.Count >= 1)
          {
            List<TreeNode> lNodeList = new List<TreeNode>();
            foreach (TreeNode lTreeNode in this.obravoTreeBase1.SelectedNodes)
            {
              lNodeList.Add(lTreeNode);
            }

            TreeNode lFirstNode = this.obravoTreeBase1.SelectedNode;
            if (lFirstNode == null)
              return;
            if (!(lFirstNode.Tag is OBRAVOElement))
              return;
            OBRAVOElement lFirstElement = (OBRAVOElement)lFirstNode.Tag;

            String lDescription = "Set Owners";
            this.cOBRAVOMain.SnapForUndo(lDescription, lFirstElement);

            String lText = "Owner";
            foreach (TreeNode lTreeNode in lNodeList)
            {
              try
              {
                if (lTreeNode.Tag is OBRAVOElement)
                {
                  foreach (OBRAVOElement lElement in (lTreeNode.Tag as OBRAVOElement).GetElementList())
                  {
                    if (lElement is OBRAVOInsulator)
                    {
                      foreach (OBRAVOElement lChild in lElement.Children)
                      {
                        if (lChild is OBRAVOSpanBundle)
                        {
                          foreach (OBRAVOElement lBChild in lChild.Children)
                          {
                            lChild.SetValue(lText, lBChild.GetValueString(lText));
                            lElement.SetValue(lText, lBChild.GetValueString(lText));
                            break;
                          }
                          break;
                        }
                        else if (lChild is OBRAVOSpan)
                        {
                          lElement.SetValue(lText, lChild.GetValueString(lText));
                          break;
                        }
                      }
                    }
                  }
                }
              }
              catch (Exception lException)
              {
                OBRAVOMain.LogException(lException);
              }
            }

            this.cOBRAVOMain.ForceReloadDEP();
            this.cOBRAVOMain.RebuildAllDisplays();
            cOBRAVOMain.KickIdleTimer();
          }
        }

        protected override void Dispose(bool disposing)
        {
          // Disposes designer components before the base window.
          if (disposing && (components != null))
          {
            components.Dispose();
          }
          base.Dispose(disposing);
        }

        private void DoMergeElements(OBRAVOElement pElementToMergeTo, OBRAVOElement pElementToMergeFrom)
        {
          // Moves all children from the source to the target, keeping absolute rotations across
          // the reparenting. It then removes the empty source from its parent, bisects span angles
          // again and rebuilds the tree.
          this.cOBRAVOMain.SnapForUndo("Merge Elements", pElementToMergeTo);
          while (pElementToMergeFrom.Children.Count > 0)
          {
            // Always takes index 0 because Remove shrinks the list, and stops once the source has
            // no children left.
            OBRAVOElement lChild = pElementToMergeFrom.Children[0] as OBRAVOElement;
            lChild.SaveAbsoluteChildRotations();
            pElementToMergeFrom.Children.Remove(lChild);
            pElementToMergeTo.AddChild(lChild);
            lChild.RestoreAbsoluteChildRotations();
          }
          pElementToMergeFrom.Parent.Children.Remove(pElementToMergeFrom);

          if (pElementToMergeTo is OBRAVOCrossArm)
            (pElementToMergeTo as OBRAVOCrossArm).BisectSpanAngles();
          else if (pElementToMergeTo is OBRAVOInsulator)
            (pElementToMergeTo as OBRAVOInsulator).BisectSpanAngles();


          this.SaveExpansionState();
          pElementToMergeTo.ConstrainCoordinatesIncludingChildren();
          this.cOBRAVOMain.SignalEditCompleted(pElementToMergeTo, "MergeElements");
          this.cOBRAVOMain.cDEP.Clear();
          this.obravoTreeBase1.SelectedNodes.Clear();
          this.obravoTreeBase1.SelectedNode = null;
          this.obravoTreeBase1.Nodes.Clear();
          this.cOBRAVOMain.cCurrentGroundlineElement.BuildTreeView(this.obravoTreeBase1.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
          this.RestoreExpansionState();
          UpdateButtons();
          this.cOBRAVOMain.RebuildAllDisplays();
          this.cOBRAVOMain.KickIdleTimer();
        }

        private void DoChangePole(OBRAVOElement pPoleToReplace, OBRAVOElement pTemplateOfPoleToChangeTo)
        {
          // Replaces a pole with a copy of a template of another type. The copy loses its children
          // unless it is segmented, goes through the height check, and is appended to the parent.
          // It then takes over the old pole's legal non-segment children and setting depth.
          this.cOBRAVOMain.SnapForUndo("Change Pole", pPoleToReplace);
          OBRAVOPole lNewElement = pTemplateOfPoleToChangeTo.CopyElement() as OBRAVOPole;
          if (!(lNewElement is OBRAVOSegmentedPole))
          {
            lNewElement.Children.Clear();
          }
          lNewElement.TreeNodeExpanded = pPoleToReplace.TreeNodeExpanded;
          if (this.CheckForHeightAdjustments(pPoleToReplace as OBRAVOPole, lNewElement) != DialogResult.OK)
          {
            this.cOBRAVOMain.UndoSkipRedo();
            return;
          }
          // The new pole is appended at the end of the parent's Children, not at the old pole's
          // index.
          pPoleToReplace.Parent.Children.Remove(pPoleToReplace);
          pPoleToReplace.Parent.Children.Add(lNewElement);
          lNewElement.Parent = pPoleToReplace.Parent;
          lNewElement.SettingDepth = (pPoleToReplace as OBRAVOPole).SettingDepth;
          foreach (OBRAVOElement lElement in pPoleToReplace.Children)
          {
            if (!(lElement is OBRAVOSegment) && lNewElement.LegalChildren_Contains(lElement.GetType()))
            {
              lElement.Parent = lNewElement;
              lNewElement.Children.Add(lElement);
            }
          }
          pPoleToReplace.Children.Clear();
          pPoleToReplace.Parent = null;

          // Only double and string values are carried over. Attributes missing on either pole are
          // skipped.
          List<String> lLATAList = new List<String>();
          lLATAList.Add("Owner");
          lLATAList.Add("Pole Number");
          lLATAList.Add("Aux Data 1");
          lLATAList.Add("Aux Data 2");
          lLATAList.Add("Aux Data 3");
          lLATAList.Add("Aux Data 4");
          lLATAList.Add("Aux Data 5");
          lLATAList.Add("Aux Data 6");
          lLATAList.Add("Aux Data 7");
          lLATAList.Add("Aux Data 8");
          lLATAList.Add("Offset");
          foreach (String lAttrName in lLATAList)
          {
            if (pPoleToReplace.Data.ContainsKey(lAttrName) && lNewElement.Data.ContainsKey(lAttrName))
            {
              object lVal = pPoleToReplace.Data[lAttrName];
              if (lVal is double)
              {
                lNewElement.SetValue(lAttrName, (double)lVal);
              }
              else if (lVal is String)
              {
                lNewElement.SetValue(lAttrName, (String)lVal);
              }
            }
          }

          if (pPoleToReplace is OBRAVOPole && lNewElement is OBRAVOPole)
          {
            // carry the pole images over to the new pole
            OBRAVOPole lOld = pPoleToReplace as OBRAVOPole;
            OBRAVOPole lNew = lNewElement as OBRAVOPole;
            if (lOld.cImages != null)
            {
              lNew.cImages = new OBRAVOPole.PoleImageSet();
              foreach (OBRAVOPole.PoleImageSet.PoleImage lI in lOld.cImages.cImages)
              {
                lNew.cImages.cImages.Add(lI.Copy());
              }
            }
          }

          // Expansion is saved with the new pole in place, so its TreeNodeExpanded copied from the
          // old pole is restored.
          this.SaveExpansionState();
          lNewElement.ConstrainCoordinatesIncludingChildren();
          this.cOBRAVOMain.SignalEditCompleted(lNewElement, "BuryDepthInInches");
          this.cOBRAVOMain.cDEP.Clear();
          this.obravoTreeBase1.SelectedNodes.Clear();
          this.obravoTreeBase1.SelectedNode = null;
          this.obravoTreeBase1.Nodes.Clear();
          this.cOBRAVOMain.cCurrentGroundlineElement.BuildTreeView(this.obravoTreeBase1.Nodes, OBRAVOElement.DISPLAY_NAME_MODE.INVENTORY, this.cOBRAVOMain);
          this.RestoreExpansionState();
          UpdateButtons();
          this.cOBRAVOMain.RebuildAllDisplays();
          this.cOBRAVOMain.KickIdleTimer();
        }

        private void toolStripButtonInventoryQuery_Click(object sender, EventArgs e)
        {
          // Opens the query dialog at the cursor; errors are logged.
          try
          {
            using (InventoryQuery lQueryForm = new InventoryQuery(this.cOBRAVOMain, null))
            {
              lQueryForm.StartPosition = FormStartPosition.Manual;
              lQueryForm.Location = Cursor.Position;
              lQueryForm.ShowDialog();
            }
          }
          catch (Exception lExcept)
          {
            OBRAVOMain.LogException(lExcept);
          }
        }

        #endregion

        #region #INITIALIZE_COMPONENT

        /// <summary>
        /// Designer-built layout: a toolbar of eleven buttons above an anchored tree. Each button's
        /// Click handler is wired here, while tree events are wired in the constructor according to
        /// viewer mode.
        /// </summary>
        private void InitializeComponent()
        {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OBRAVOInventoryForm));
          this.toolStrip1 = new System.Windows.Forms.ToolStrip();
          this.toolStripButtonFilter = new System.Windows.Forms.ToolStripButton();
          this.toolStripButtonSort = new System.Windows.Forms.ToolStripButton();
          this.toolStripButtonInventoryQuery = new System.Windows.Forms.ToolStripButton();
          this.toolStripButtonEdit = new System.Windows.Forms.ToolStripButton();
          this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
          this.toolStripButtonAdd = new System.Windows.Forms.ToolStripButton();
          this.toolStripButtonExpandAll = new System.Windows.Forms.ToolStripButton();
          this.toolStripButtonCollapse = new System.Windows.Forms.ToolStripButton();
          this.toolStripButtonSubstitute = new System.Windows.Forms.ToolStripButton();
          this.toolStripButtonInsulatorRotation = new System.Windows.Forms.ToolStripButton();
          this.setOwners = new System.Windows.Forms.ToolStripButton();
          this.obravoTreeBase1 = new OBRAVOTreeBase();
          this.toolStrip1.SuspendLayout();
          this.SuspendLayout();
          // 
          // toolStrip1
          // 
          this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonFilter,
            this.toolStripButtonSort,
            this.toolStripButtonInventoryQuery,
            this.toolStripButtonEdit,
            this.toolStripButtonDelete,
            this.toolStripButtonAdd,
            this.toolStripButtonExpandAll,
            this.toolStripButtonCollapse,
            this.toolStripButtonSubstitute,
            this.toolStripButtonInsulatorRotation,
            this.setOwners});
          this.toolStrip1.Location = new System.Drawing.Point(0, 0);
          this.toolStrip1.Name = "toolStrip1";
          this.toolStrip1.Size = new System.Drawing.Size(800, 25);
          this.toolStrip1.TabIndex = 1;
          this.toolStrip1.Text = "toolStrip1";
          // 
          // toolStripButtonFilter
          // 
          this.toolStripButtonFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonFilter.Image")));
          this.toolStripButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.toolStripButtonFilter.Name = "toolStripButtonFilter";
          this.toolStripButtonFilter.Size = new System.Drawing.Size(53, 22);
          this.toolStripButtonFilter.Text = "Filter";
          this.toolStripButtonFilter.Click += new System.EventHandler(this.toolStripButtonFilter_Click);
          // 
          // toolStripButtonSort
          // 
          this.toolStripButtonSort.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSort.Image")));
          this.toolStripButtonSort.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.toolStripButtonSort.Name = "toolStripButtonSort";
          this.toolStripButtonSort.Size = new System.Drawing.Size(48, 22);
          this.toolStripButtonSort.Text = "Sort";
          this.toolStripButtonSort.Click += new System.EventHandler(this.toolStripButtonSort_Click);
          // 
          // toolStripButtonInventoryQuery
          // 
          this.toolStripButtonInventoryQuery.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonInventoryQuery.Image")));
          this.toolStripButtonInventoryQuery.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.toolStripButtonInventoryQuery.Name = "toolStripButtonInventoryQuery";
          this.toolStripButtonInventoryQuery.Size = new System.Drawing.Size(59, 22);
          this.toolStripButtonInventoryQuery.Text = "Query";
          this.toolStripButtonInventoryQuery.Click += new System.EventHandler(this.toolStripButtonInventoryQuery_Click);
          // 
          // toolStripButtonEdit
          // 
          this.toolStripButtonEdit.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonEdit.Image")));
          this.toolStripButtonEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.toolStripButtonEdit.Name = "toolStripButtonEdit";
          this.toolStripButtonEdit.Size = new System.Drawing.Size(47, 22);
          this.toolStripButtonEdit.Text = "Edit";
          this.toolStripButtonEdit.Click += new System.EventHandler(this.toolStripButtonEdit_Click);
          // 
          // toolStripButtonDelete
          // 
          this.toolStripButtonDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDelete.Image")));
          this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.toolStripButtonDelete.Name = "toolStripButtonDelete";
          this.toolStripButtonDelete.Size = new System.Drawing.Size(60, 22);
          this.toolStripButtonDelete.Text = "Delete";
          this.toolStripButtonDelete.Click += new System.EventHandler(this.toolStripButtonDelete_Click);
          // 
          // toolStripButtonAdd
          // 
          this.toolStripButtonAdd.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAdd.Image")));
          this.toolStripButtonAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.toolStripButtonAdd.Name = "toolStripButtonAdd";
          this.toolStripButtonAdd.Size = new System.Drawing.Size(49, 22);
          this.toolStripButtonAdd.Text = "Add";
          this.toolStripButtonAdd.Click += new System.EventHandler(this.toolStripButtonAdd_Click);
          // 
          // toolStripButtonExpandAll
          // 
          this.toolStripButtonExpandAll.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonExpandAll.Image")));
          this.toolStripButtonExpandAll.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.toolStripButtonExpandAll.Name = "toolStripButtonExpandAll";
          this.toolStripButtonExpandAll.Size = new System.Drawing.Size(65, 22);
          this.toolStripButtonExpandAll.Text = "Expand";
          this.toolStripButtonExpandAll.Click += new System.EventHandler(this.toolStripButtonExpandAll_Click);
          // 
          // toolStripButtonCollapse
          // 
          this.toolStripButtonCollapse.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCollapse.Image")));
          this.toolStripButtonCollapse.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.toolStripButtonCollapse.Name = "toolStripButtonCollapse";
          this.toolStripButtonCollapse.Size = new System.Drawing.Size(72, 22);
          this.toolStripButtonCollapse.Text = "Collapse";
          this.toolStripButtonCollapse.Click += new System.EventHandler(this.toolStripButtonCompact_Click);
          // 
          // toolStripButtonSubstitute
          // 
          this.toolStripButtonSubstitute.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSubstitute.Image")));
          this.toolStripButtonSubstitute.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.toolStripButtonSubstitute.Name = "toolStripButtonSubstitute";
          this.toolStripButtonSubstitute.Size = new System.Drawing.Size(80, 22);
          this.toolStripButtonSubstitute.Text = "Substitute";
          this.toolStripButtonSubstitute.Click += new System.EventHandler(this.toolStripButtonSubstitute_Click);
          // 
          // toolStripButtonInsulatorRotation
          // 
          this.toolStripButtonInsulatorRotation.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonInsulatorRotation.Image")));
          this.toolStripButtonInsulatorRotation.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.toolStripButtonInsulatorRotation.Name = "toolStripButtonInsulatorRotation";
          this.toolStripButtonInsulatorRotation.Size = new System.Drawing.Size(100, 22);
          this.toolStripButtonInsulatorRotation.Text = "Insul Rotation";
          this.toolStripButtonInsulatorRotation.Click += new System.EventHandler(this.toolStripButtonInsulatorRotation_Click);
          // 
          // setOwners
          // 
          this.setOwners.Image = ((System.Drawing.Image)(resources.GetObject("setOwners.Image")));
          this.setOwners.ImageTransparentColor = System.Drawing.Color.Magenta;
          this.setOwners.Name = "setOwners";
          this.setOwners.Size = new System.Drawing.Size(86, 22);
          this.setOwners.Text = "Set Owners";
          this.setOwners.Click += new System.EventHandler(this.setOwners_Click);
          // 
          // obravoTreeBase1
          // 
          this.obravoTreeBase1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.obravoTreeBase1.Location = new System.Drawing.Point(3, 23);
          this.obravoTreeBase1.Name = "obravoTreeBase1";
          this.obravoTreeBase1.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("obravoTreeBase1.SelectedNodes")));
          this.obravoTreeBase1.Size = new System.Drawing.Size(797, 273);
          this.obravoTreeBase1.TabIndex = 2;
          // 
          // OBRAVOInventoryForm
          // 
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
          this.ClientSize = new System.Drawing.Size(800, 295);
          this.CloseButton = false;
          this.CloseButtonVisible = false;
          this.Controls.Add(this.obravoTreeBase1);
          this.Controls.Add(this.toolStrip1);
          this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
          this.Name = "OBRAVOInventoryForm";
          this.Text = "OBRAVOElementTreeForm";
          this.Resize += new System.EventHandler(this.OBRAVOInventoryForm_Resize);
          this.toolStrip1.ResumeLayout(false);
          this.toolStrip1.PerformLayout();
          this.ResumeLayout(false);
          this.PerformLayout();

        }
        private System.ComponentModel.IContainer components;
        public ToolStrip toolStrip1;
        public ToolStripButton toolStripButtonEdit;
        public ToolStripButton toolStripButtonAdd;
        public ToolStripButton toolStripButtonDelete;
        #endregion  // Inner form designer area
        public ToolStripButton toolStripButtonSort;
        public ToolStripButton toolStripButtonFilter;
        private ToolStripButton toolStripButtonExpandAll;
        private ToolStripButton toolStripButtonCollapse;
        private ToolStripButton toolStripButtonSubstitute;
        public OBRAVOTreeBase obravoTreeBase1;
        private ToolStripButton toolStripButtonInsulatorRotation;
        private ToolStripButton toolStripButtonInventoryQuery;
        private ToolStripButton setOwners;

    }
}
