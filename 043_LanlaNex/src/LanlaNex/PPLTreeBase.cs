global using OBRAVOTreeBase = LanlaNex.PPLTreeBase;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// The tree of the inventory and the catalogs: a TreeView where Ctrl+click adds or removes a
    /// node from the selection and Shift+click selects the run of visible nodes from the last
    /// one, kept in SelectedNodes and drawn highlighted; a right click raises ShowContextMenu.
    /// </summary>
    public class PPLTreeBase : TreeView
    {
        public delegate void ShowContextMenuHandler(MouseEventArgs e);
        public event ShowContextMenuHandler ShowContextMenu;

        private List<TreeNode> cSelectedNodes = new List<TreeNode>();
        private TreeNode cLastNode = null;

        public PPLTreeBase()
        {
            HideSelection = false;
        }

        public List<TreeNode> SelectedNodes
        {
            // A node removed from the tree (the inventory's throwaway "Dummy") is no longer selected.
            get { cSelectedNodes.RemoveAll(n => (n == null) || (n.TreeView != this)); return cSelectedNodes; }
            set
            {
                UnpaintSelection();
                cSelectedNodes = value != null ? new List<TreeNode>(value) : new List<TreeNode>();
                PaintSelection();
            }
        }

        public void ClearSelectedNodes()
        {
            UnpaintSelection();
            cSelectedNodes.Clear();
        }

        /// <summary>
        /// Expands the nodes down to pDepth levels (all of them for -1), but only those holding a
        /// folder or nothing, so elements stay folded.
        /// </summary>
        public void ExpandAllFolders(int pDepth)
        {
            BeginUpdate();
            ExpandFolders(Nodes, pDepth, 1);
            EndUpdate();
        }

        private void ExpandFolders(TreeNodeCollection pNodes, int pDepth, int pLevel)
        {
            if (pDepth >= 0 && pLevel > pDepth) return;
            foreach (TreeNode lNode in pNodes)
            {
                if (lNode.Tag == null || lNode.Tag is PPLCatalogFolder)
                {
                    lNode.Expand();
                    ExpandFolders(lNode.Nodes, pDepth, pLevel + 1);
                }
            }
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            // Ctrl+click on a node already selected takes it out without moving the focus node.
            if ((ModifierKeys & Keys.Control) != 0 && e.Node != null && cSelectedNodes.Contains(e.Node) && cSelectedNodes.Count > 1)
            {
                e.Cancel = true;
                UnpaintSelection();
                cSelectedNodes.Remove(e.Node);
                PaintSelection();
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            TreeNode lNode = e.Node;
            UnpaintSelection();
            if ((ModifierKeys & Keys.Control) != 0)
            {
                if (!cSelectedNodes.Contains(lNode)) cSelectedNodes.Add(lNode);
            }
            else if ((ModifierKeys & Keys.Shift) != 0 && cLastNode != null && cLastNode.TreeView == this)
            {
                cSelectedNodes.Clear();
                bool lDown = cLastNode.Bounds.Top <= lNode.Bounds.Top;
                for (TreeNode n = cLastNode; n != null; n = lDown ? n.NextVisibleNode : n.PrevVisibleNode)
                {
                    cSelectedNodes.Add(n);
                    if (n == lNode) break;
                }
            }
            else
            {
                cSelectedNodes.Clear();
                cSelectedNodes.Add(lNode);
            }
            if ((ModifierKeys & Keys.Shift) == 0) cLastNode = lNode;
            PaintSelection();
            base.OnAfterSelect(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right && ShowContextMenu != null)
                ShowContextMenu(e);
        }

        private void PaintSelection()
        {
            foreach (TreeNode n in cSelectedNodes)
            {
                if (n == null) continue;
                n.BackColor = SystemColors.Highlight;
                n.ForeColor = SystemColors.HighlightText;
            }
        }

        private void UnpaintSelection()
        {
            foreach (TreeNode n in cSelectedNodes)
            {
                if (n == null) continue;
                n.BackColor = BackColor;
                n.ForeColor = ForeColor;
            }
        }
    }
}
