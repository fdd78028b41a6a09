using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Selects every element of one kind whose attribute passes a comparison: in the given
    /// catalog, or in the inventory when pCatalog is null. Values that both read as numbers are
    /// compared as numbers, anything else as text (ignoring case).
    /// </summary>
    public class InventoryQuery : Form
    {
        private static readonly string[] cOperators = { "=", "<>", "<", ">", "<=", ">=", "Contains" };

        private PPLMain cPPLMain;
        private PPLCatalogForm cCatalog;
        private Dictionary<string, List<PPLElement>> cByKind = new Dictionary<string, List<PPLElement>>();
        private ComboBox comboBoxKind, comboBoxAttribute, comboBoxOperator;
        private TextBox textBoxValue;
        private Button buttonSelect, buttonClose;

        public InventoryQuery(PPLMain pPPLMain, PPLCatalogForm pCatalog)
        {
            cPPLMain = pPPLMain;
            cCatalog = pCatalog;
            InitializeComponent();
            Collect((pCatalog != null) ? pCatalog.cRootElement : pPPLMain.cCurrentGroundlineElement);
            List<string> lKinds = new List<string>(cByKind.Keys);
            lKinds.Sort();
            comboBoxKind.Items.AddRange(lKinds.ToArray());
            comboBoxOperator.Items.AddRange(cOperators);
            comboBoxOperator.SelectedIndex = 0;
            if (comboBoxKind.Items.Count > 0) comboBoxKind.SelectedIndex = 0;
        }

        private void Collect(PPLElement pElement)
        {
            if (pElement == null) return;
            // The groundline is not offered as a kind, but its children are still walked.
            if (!(pElement is PPLGroundLine))
            {
                string lKind = pElement.GetSchemaKey();
                // Each kind's list keeps tree order, parent before children.
                if (!cByKind.ContainsKey(lKind)) cByKind[lKind] = new List<PPLElement>();
                cByKind[lKind].Add(pElement);
            }
            foreach (PPLElement lChild in pElement.Children) Collect(lChild);
        }

        private void comboBoxKind_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboBoxAttribute.Items.Clear();
            // The attribute list comes from the kind's first element. Lists in cByKind are never
            // empty, since one is created only when an element is added.
            foreach (PPLGridModel.Attribute lAttribute in cByKind[comboBoxKind.Text][0].Object.cAttributes)
            {
                comboBoxAttribute.Items.Add(lAttribute.cAttrName);
            }
            if (comboBoxAttribute.Items.Count > 0) comboBoxAttribute.SelectedIndex = 0;
        }

        public static bool Matches(string pValue, string pOperator, string pTarget)
        {
            double lValue, lTarget;
            int lCompare;
            if (pOperator == "Contains") return pValue.IndexOf(pTarget, StringComparison.OrdinalIgnoreCase) >= 0;
            // Both sides must parse to compare as numbers. "10" against "9" gives 10 > 9, but "10"
            // against "9a" compares as text, where "10" sorts first. Parsing uses the current
            // culture.
            if (Double.TryParse(pValue, out lValue) && Double.TryParse(pTarget, out lTarget)) lCompare = lValue.CompareTo(lTarget);
            else lCompare = String.Compare(pValue, pTarget, StringComparison.OrdinalIgnoreCase);
            switch (pOperator)
            {
                case "=": return lCompare == 0;
                case "<>": return lCompare != 0;
                case "<": return lCompare < 0;
                case ">": return lCompare > 0;
                case "<=": return lCompare <= 0;
                default: return lCompare >= 0;
            }
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            if (comboBoxKind.SelectedIndex < 0 || comboBoxAttribute.SelectedIndex < 0) return;
            int lCount = 0;
            foreach (PPLElement lElement in cByKind[comboBoxKind.Text])
            {
                string lValue;
                try
                {
                    // An element that throws for this attribute is left out rather than ending the
                    // query.
                    lValue = lElement.GetValueAndConvertToString(comboBoxAttribute.Text);
                }
                catch
                {
                    continue;
                }
                // The target is trimmed, and a missing value counts as empty. With "Contains", an
                // empty target matches every element.
                if (!Matches(lValue ?? String.Empty, comboBoxOperator.Text, textBoxValue.Text.Trim())) continue;
                // The first match replaces the selection, the rest are added to it.
                if (cCatalog != null) cCatalog.SelectElement(lElement, lCount > 0);
                else cPPLMain.cInventory.SelectElement(lElement, lCount > 0);
                lCount++;
            }
            // The dialog stays open so the query can be changed.
            if (lCount == 0)
            {
                PPLMessageBox.Show("No element matches the query.", "Query");
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private ComboBox AddCombo(int pX, int pWidth)
        {
            ComboBox c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(pX, 12), Size = new Size(pWidth, 21) };
            Controls.Add(c);
            return c;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.comboBoxKind = AddCombo(9, 130);
            this.comboBoxKind.Name = "comboBoxKind";
            this.comboBoxKind.SelectedIndexChanged += new EventHandler(this.comboBoxKind_SelectedIndexChanged);
            this.comboBoxAttribute = AddCombo(145, 160);
            this.comboBoxAttribute.Name = "comboBoxAttribute";
            this.comboBoxOperator = AddCombo(311, 70);
            this.comboBoxOperator.Name = "comboBoxOperator";
            this.textBoxValue = new TextBox { Location = new Point(387, 12), Size = new Size(120, 20), Name = "textBoxValue" };
            this.Controls.Add(this.textBoxValue);
            // 
            // buttonSelect
            // 
            this.buttonSelect = new Button { Location = new Point(351, 44), Size = new Size(75, 24), Text = "Select", Name = "buttonSelect", UseVisualStyleBackColor = true };
            this.buttonSelect.Click += new EventHandler(this.buttonSelect_Click);
            // 
            // buttonClose
            // 
            this.buttonClose = new Button { Location = new Point(432, 44), Size = new Size(75, 24), Text = "Close", Name = "buttonClose", DialogResult = DialogResult.Cancel, UseVisualStyleBackColor = true };
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.buttonClose);
            // 
            // InventoryQuery
            // 
            this.AcceptButton = this.buttonSelect;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(516, 76);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InventoryQuery";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Select Inventory Query";
            this.ResumeLayout(false);
        }
    }
}
