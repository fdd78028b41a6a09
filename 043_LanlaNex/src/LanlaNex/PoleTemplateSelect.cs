using System;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Picks a pole from the loaded catalogs: the catalog folders with the poles in them, as the
    /// catalog panels show them. After OK cTemplate is the chosen catalog pole (the caller copies
    /// it into a new pole).
    /// </summary>
    public partial class PoleTemplateSelect : Form
    {
        public PPLPole cTemplate = null;
        private PPLMain cPPLMain;

        public PoleTemplateSelect(PPLMain pPPLMain)
        {
            cPPLMain = pPPLMain;
            InitializeComponent();
            treeViewCatalog.ImageList = cPPLMain.IconImageList;
            foreach (TreeNode lNode in cPPLMain.cCatalogManager.RootNodes)
            {
                TreeNode lCopy = CopyFoldersAndPoles(lNode);
                if (lCopy != null)
                    treeViewCatalog.Nodes.Add(lCopy);
            }
        }

        /// <summary>
        /// Null for a node that neither is a pole nor holds one.
        /// </summary>
        private TreeNode CopyFoldersAndPoles(TreeNode pNode)
        {
            TreeNode lCopy = new TreeNode(pNode.Text, pNode.ImageIndex, pNode.SelectedImageIndex);
            lCopy.Tag = pNode.Tag;
            if (pNode.Tag is PPLPole)
                return lCopy;
            if (!(pNode.Tag is PPLCatalogFolder))
                return null;
            foreach (TreeNode lChild in pNode.Nodes)
            {
                TreeNode lChildCopy = CopyFoldersAndPoles(lChild);
                if (lChildCopy != null)
                    lCopy.Nodes.Add(lChildCopy);
            }
            return lCopy.Nodes.Count > 0 ? lCopy : null;
        }

        private void treeViewCatalog_AfterSelect(object sender, TreeViewEventArgs e)
        {
            cTemplate = e.Node.Tag as PPLPole;
            buttonOK.Enabled = cTemplate != null;
        }

        private void treeViewCatalog_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Tag is PPLPole)
            {
                cTemplate = e.Node.Tag as PPLPole;
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }
}
