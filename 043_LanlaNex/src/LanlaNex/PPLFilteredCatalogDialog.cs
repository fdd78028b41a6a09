using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Picks one catalog entry of a given type from the master and user catalogs. Only folders
    /// holding such an entry are shown; OK is enabled while an entry of the type is selected and
    /// cSelectedElement holds it.
    /// </summary>
    public class PPLFilteredCatalogDialog : Form
    {
        /// <summary>
        /// Holds the catalog's own element object, because the copied nodes share their Tag. It is
        /// null while a folder or an entry of another type is selected.
        /// </summary>
        public PPLElement cSelectedElement;
        private Type cType;
        private TreeView treeView1;
        private Button buttonOK, buttonCancel;

        public PPLFilteredCatalogDialog(PPLMain pPPLMain, Type pType)
        {
            cType = pType;
            InitializeComponent();
            treeView1.ImageList = pPPLMain.IconImageList;
            // Master catalogs come first, then user catalogs, each in its own order.
            List<TreeNode> lSource = new List<TreeNode>(pPPLMain.cCatalogManager.MasterNodes);
            lSource.AddRange(pPPLMain.cCatalogManager.UserNodes);
            foreach (TreeNode lNode in lSource)
            {
                // Copies are added because a TreeNode can belong to only one tree. Adding the
                // catalog's own nodes would take them from the catalog view or throw.
                TreeNode lCopy = CopyIfHolding(lNode);
                if (lCopy != null) treeView1.Nodes.Add(lCopy);
            }
            treeView1.ExpandAll();
            buttonOK.Enabled = false;
        }

        /// <summary>
        /// A copy of the node with only the branches that lead to an entry of the type, or null.
        /// </summary>
        private TreeNode CopyIfHolding(TreeNode pNode)
        {
            // The same image is shown whether or not the node is selected.
            TreeNode lCopy = new TreeNode(pNode.Text, pNode.ImageIndex, pNode.ImageIndex);
            lCopy.Tag = pNode.Tag;
            foreach (TreeNode lChild in pNode.Nodes)
            {
                TreeNode lChildCopy = CopyIfHolding(lChild);
                if (lChildCopy != null) lCopy.Nodes.Add(lChildCopy);
            }
            // IsInstanceOfType also accepts subclasses of the type.
            bool lIsType = pNode.Tag != null && cType.IsInstanceOfType(pNode.Tag);
            // A folder is dropped when no entry of the type lies below it. A matching entry is
            // kept together with any matching entries below it.
            return (lIsType || lCopy.Nodes.Count > 0) ? lCopy : null;
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            cSelectedElement = (e.Node != null && e.Node.Tag != null && cType.IsInstanceOfType(e.Node.Tag)) ? (PPLElement)e.Node.Tag : null;
            buttonOK.Enabled = cSelectedElement != null;
        }

        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A double-click on a folder leaves the dialog open, because OK is enabled only for an
            // entry of the type.
            if (buttonOK.Enabled)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void InitializeComponent()
        {
            this.treeView1 = new TreeView();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new Point(9, 9);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new Size(300, 380);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(153, 397);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 24);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(234, 397);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 24);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // PPLFilteredCatalogDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(318, 429);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MinimizeBox = false;
            this.Name = "PPLFilteredCatalogDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Select";
            this.ResumeLayout(false);
        }
    }
}
