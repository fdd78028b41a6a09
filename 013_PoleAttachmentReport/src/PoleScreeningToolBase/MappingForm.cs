using System;
using System.Windows.Forms;
using LanlaNex;

namespace PoleScreeningToolBase
{
    /// <summary>
    /// Picks the catalog element a field item key maps to, from the loaded catalogs. After OK,
    /// cResultElement is the picked element and cResult its displayed name and Guid separated by
    /// a backtick.
    /// </summary>
    public class MappingForm : Form
    {
        public PPLMain cPPLMain;
        public string cResult = string.Empty;
        public PPLElement cResultElement;
        private TreeView treeView1 = new TreeView();
        private Button buttonOK = new Button();
        private Button buttonCancel = new Button();

        public MappingForm()
        {
            this.treeView1.SetBounds(8, 8, 376, 380);
            this.treeView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Keeps the picked node highlighted while focus moves to the OK button.
            this.treeView1.HideSelection = false;
            // A double-click acts as OK, so it passes through the same folder check.
            this.treeView1.NodeMouseDoubleClick += (s, e) => this.buttonOK_Click(s, e);
            this.buttonOK.Text = "OK";
            this.buttonOK.SetBounds(228, 396, 75, 23);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Click += this.buttonOK_Click;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.SetBounds(309, 396, 75, 23);
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(392, 427);
            this.Controls.AddRange(new Control[] { this.treeView1, this.buttonOK, this.buttonCancel });
            this.StartPosition = FormStartPosition.CenterParent;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Without a catalog manager the tree stays empty, and OK can never return a result.
            if (this.cPPLMain.cCatalogManager == null)
            {
                return;
            }
            foreach (PPLCatalogManager.CatalogDefinition lCatalog in this.cPPLMain.cCatalogManager.cCatalogs)
            {
                if (lCatalog.cPPLCatalogFolderElement != null)
                {
                    TreeNode lNode = this.AddNode(this.treeView1.Nodes, lCatalog.cPPLCatalogFolderElement);
                    // The catalog's name replaces the folder element's own displayed name on the
                    // top node.
                    lNode.Text = lCatalog.cName;
                    lNode.Expand();
                }
            }
        }

        /// <summary>
        /// Adds the whole subtree recursively; each node's Tag is the element it shows, which
        /// buttonOK_Click reads back.
        /// </summary>
        private TreeNode AddNode(TreeNodeCollection pNodes, PPLElement pElement)
        {
            TreeNode lNode = pNodes.Add(pElement.DisplayedName());
            lNode.Tag = pElement;
            foreach (PPLElement lChild in pElement.Children)
            {
                this.AddNode(lNode.Nodes, lChild);
            }
            return lNode;
        }

        /// <summary>
        /// Only an element, not a catalog folder, can be the result.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            PPLElement lElement = (this.treeView1.SelectedNode != null) ? this.treeView1.SelectedNode.Tag as PPLElement : null;
            if ((lElement == null) || (lElement is PPLCatalogFolder))
            {
                return;
            }
            this.cResultElement = lElement;
            // For example "Crossarm`" followed by the Guid text.
            this.cResult = lElement.DisplayedName() + "`" + lElement.Guid.ToString();
            // Only this line closes the form with OK, because buttonOK carries no DialogResult of
            // its own. A rejected pick leaves the dialog open.
            this.DialogResult = DialogResult.OK;
        }
    }
}
