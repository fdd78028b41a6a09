using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// A custom report of the loaded pole for a spreadsheet: one row per element of the chosen
    /// kind, one column per ticked attribute, written as a CSV file that Excel opens.
    /// </summary>
    public class PPLExcelReportsForm : Form
    {
        private PPLMain cPPLMain;
        /// <summary>
        /// Each list is created on the first element of its kind, so a list held here is never
        /// empty.
        /// </summary>
        private Dictionary<string, List<PPLElement>> cByKind = new Dictionary<string, List<PPLElement>>();
        private ComboBox comboBoxKind;
        private CheckedListBox checkedListBoxAttributes;
        private Button buttonExport, buttonClose;

        public PPLExcelReportsForm(PPLMain pPPLMain)
        {
            cPPLMain = pPPLMain;
            InitializeComponent();
            // The groundline is the root of the walk but gets no row of its own; every element
            // below it is listed under its schema key.
            Collect(pPPLMain.cCurrentGroundlineElement);
            List<string> lKinds = new List<string>(cByKind.Keys);
            lKinds.Sort();
            comboBoxKind.Items.AddRange(lKinds.ToArray());
            // Setting the index raises SelectedIndexChanged, which fills the attribute list.
            // InitializeComponent has already wired that handler, so it must stay ahead of this.
            if (comboBoxKind.Items.Count > 0) comboBoxKind.SelectedIndex = 0;
            // With no elements there is no kind to pick, and Export stays off so no handler looks
            // up an empty kind.
            buttonExport.Enabled = comboBoxKind.Items.Count > 0;
        }

        private void Collect(PPLElement pElement)
        {
            if (pElement == null) return;
            if (!(pElement is PPLGroundLine))
            {
                string lKind = pElement.GetSchemaKey();
                if (!cByKind.ContainsKey(lKind)) cByKind[lKind] = new List<PPLElement>();
                cByKind[lKind].Add(pElement);
            }
            // Depth first, so rows come out in tree order: a parent, then its children.
            foreach (PPLElement lChild in pElement.Children) Collect(lChild);
        }

        private void comboBoxKind_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkedListBoxAttributes.Items.Clear();
            // The columns offered are those of the first element found of the kind. Index 0 exists
            // because Collect only makes a list when it adds to it.
            foreach (PPLGridModel.Attribute lAttribute in cByKind[comboBoxKind.Text][0].Object.cAttributes)
            {
                // Every attribute starts ticked.
                checkedListBoxAttributes.Items.Add(lAttribute.cAttrName, true);
            }
        }

        /// <summary>
        /// CSV quoting: null gives an empty field. A field with a comma, quote or line break is
        /// wrapped in quotes, with inner quotes doubled: a,b"c becomes "a,b""c".
        /// </summary>
        public static string CsvField(string pText)
        {
            if (pText == null) return String.Empty;
            if (pText.IndexOfAny(new char[] { ',', '"', '\n', '\r' }) < 0) return pText;
            return "\"" + pText.Replace("\"", "\"\"") + "\"";
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog lDialog = new SaveFileDialog())
            {
                lDialog.Filter = "CSV (Excel)|*.csv";
                lDialog.Title = "Save Custom Report";
                lDialog.FileName = comboBoxKind.Text + ".csv";
                if (lDialog.ShowDialog() != DialogResult.OK) return;
                StringBuilder lText = new StringBuilder("Element");
                // The header and every row walk CheckedItems in the same order, so the values line
                // up under their names.
                foreach (string lName in checkedListBoxAttributes.CheckedItems) lText.Append("," + CsvField(lName));
                lText.AppendLine();
                foreach (PPLElement lElement in cByKind[comboBoxKind.Text])
                {
                    lText.Append(CsvField(lElement.DisplayedName()));
                    foreach (string lName in checkedListBoxAttributes.CheckedItems)
                    {
                        string lValue;
                        // A value that cannot be read becomes an empty cell. The row keeps its
                        // column count and the rest of the report is still written.
                        try
                        {
                            lValue = lElement.GetValueAndConvertToString(lName);
                        }
                        catch
                        {
                            lValue = String.Empty;
                        }
                        lText.Append("," + CsvField(lValue));
                    }
                    lText.AppendLine();
                }
                try
                {
                    // Any existing file of that name is replaced. A write failure is shown to the
                    // user instead of being thrown.
                    File.WriteAllText(lDialog.FileName, lText.ToString());
                    PPLMessageBox.Show("Report saved to \"" + lDialog.FileName + "\"", "Custom Report");
                }
                catch (Exception ex)
                {
                    PPLMessageBox.Show(ex, "Custom Report");
                }
            }
        }

        private void InitializeComponent()
        {
            this.comboBoxKind = new ComboBox();
            this.checkedListBoxAttributes = new CheckedListBox();
            this.buttonExport = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();
            // 
            // comboBoxKind
            // 
            this.comboBoxKind.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxKind.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxKind.Location = new Point(9, 9);
            this.comboBoxKind.Name = "comboBoxKind";
            this.comboBoxKind.Size = new Size(280, 21);
            this.comboBoxKind.TabIndex = 0;
            this.comboBoxKind.SelectedIndexChanged += new EventHandler(this.comboBoxKind_SelectedIndexChanged);
            // 
            // checkedListBoxAttributes
            // 
            this.checkedListBoxAttributes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.checkedListBoxAttributes.CheckOnClick = true;
            this.checkedListBoxAttributes.Location = new Point(9, 36);
            this.checkedListBoxAttributes.Name = "checkedListBoxAttributes";
            this.checkedListBoxAttributes.Size = new Size(280, 334);
            this.checkedListBoxAttributes.TabIndex = 1;
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonExport.Location = new Point(133, 378);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new Size(75, 24);
            this.buttonExport.TabIndex = 2;
            this.buttonExport.Text = "Export...";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new EventHandler(this.buttonExport_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.Location = new Point(214, 378);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 24);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // PPLExcelReportsForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(298, 410);
            this.Controls.Add(this.comboBoxKind);
            this.Controls.Add(this.checkedListBoxAttributes);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.buttonClose);
            this.MinimizeBox = false;
            this.Name = "PPLExcelReportsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Custom Reports";
            this.ResumeLayout(false);
        }
    }
}
