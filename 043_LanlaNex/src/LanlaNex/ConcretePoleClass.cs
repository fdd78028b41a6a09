using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Lists the concrete pole classes that the catalogs' concrete poles carry. With a pole, OK
    /// writes the chosen class into its "Class" and Custom marks it "Custom"; without one (the
    /// Tools menu) the list is only shown.
    /// </summary>
    public class ConcretePoleClass : Form
    {
        private PPLConcretePole cPole;
        private ListBox listBoxClasses;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonCustom;

        public ConcretePoleClass(PPLConcretePole pPole, PPLMain pPPLMain)
        {
            cPole = pPole;
            this.listBoxClasses = new ListBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.buttonCustom = new Button();
            this.SuspendLayout();
            this.listBoxClasses.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listBoxClasses.Location = new Point(8, 8);
            this.listBoxClasses.Size = new Size(264, 212);
            // Double-clicking a class acts as OK.
            this.listBoxClasses.DoubleClick += new EventHandler(this.buttonOK_Click);
            this.buttonCustom.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonCustom.Location = new Point(8, 228);
            this.buttonCustom.Size = new Size(70, 24);
            this.buttonCustom.Text = "Custom";
            // Custom writes to the pole, so it is only offered when a pole is given.
            this.buttonCustom.Enabled = pPole != null;
            this.buttonCustom.Click += new EventHandler(this.buttonCustom_Click);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new Point(128, 228);
            this.buttonOK.Size = new Size(61, 24);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(194, 228);
            this.buttonCancel.Size = new Size(78, 24);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(280, 260);
            this.Controls.Add(this.listBoxClasses);
            this.Controls.Add(this.buttonCustom);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.ShowInTaskbar = false;
            // The caller positions the dialog.
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Concrete Pole Class";
            this.ResumeLayout(false);

            List<string> lClasses = new List<string>();
            // With no catalog manager the list stays empty.
            if (pPPLMain != null && pPPLMain.cCatalogManager != null)
                CollectClasses(pPPLMain.cCatalogManager.RootNodes, lClasses);
            lClasses.Sort();
            listBoxClasses.Items.AddRange(lClasses.ToArray());
            if (pPole != null)
                listBoxClasses.SelectedItem = pPole.GetValueString("Class");
        }

        private static void CollectClasses(IEnumerable<TreeNode> pNodes, List<string> pClasses)
        {
            foreach (TreeNode lNode in pNodes)
            {
                PPLConcretePole lPole = lNode.Tag as PPLConcretePole;
                string lClass = lPole != null ? lPole.GetValueString("Class") : string.Empty;
                // Empty and "Unset" classes are left out, and each class is listed once.
                if (lClass != string.Empty && lClass != "Unset" && !pClasses.Contains(lClass))
                    pClasses.Add(lClass);
                // TreeNodeCollection is not an IEnumerable<TreeNode>, so the children are copied
                // to recurse through the same method.
                List<TreeNode> lChildren = new List<TreeNode>();
                foreach (TreeNode lChild in lNode.Nodes) lChildren.Add(lChild);
                CollectClasses(lChildren, pClasses);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // OK with no pole or no selection writes nothing, yet still closes with OK.
            if (cPole != null && listBoxClasses.SelectedItem != null)
                cPole.SetValue("Class", listBoxClasses.SelectedItem.ToString());
            // Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }

        public void buttonCustom_Click(object sender, EventArgs e)
        {
            cPole.SetValue("Class", "Custom");
            DialogResult = DialogResult.OK;
        }
    }
}
