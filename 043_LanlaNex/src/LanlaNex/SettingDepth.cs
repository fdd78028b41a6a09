using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Asks for a pole's setting depth, above-ground length or length. cValue is in inches both
    /// ways and is shown in feet or meters. comboBox1 says what the attachments keep; the caller
    /// shifts them when DEPTH is on its second entry or LENGTH on its first.
    /// </summary>
    public class SettingDepth : Form
    {
        public enum MODE { DEPTH, AGL, LENGTH }

        public double cValue = 0.0;
        public ComboBox comboBox1;
        private Label label1;
        private TextBox textBoxValue;
        private Button buttonOK;
        private Button buttonCancel;
        /// <summary>
        /// Read once per dialog, so the label and both conversions use the same units.
        /// </summary>
        private bool cMetric = PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC;

        public SettingDepth(MODE pMode)
        {
            this.label1 = new Label();
            this.textBoxValue = new TextBox();
            this.comboBox1 = new ComboBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(8, 11);
            this.label1.Text = (pMode == MODE.DEPTH ? "Setting Depth" : pMode == MODE.AGL ? "Above Ground Length" : "Length") + (cMetric ? " (m)" : " (ft)");
            this.textBoxValue.Location = new Point(150, 8);
            this.textBoxValue.Size = new Size(100, 20);
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(8, 36);
            this.comboBox1.Size = new Size(242, 21);
            // The entries' order is what the caller checks by index, so keep it.
            if (pMode == MODE.DEPTH)
                this.comboBox1.Items.AddRange(new object[] { "Attachments keep their height above the butt", "Attachments keep their height above ground" });
            else
                this.comboBox1.Items.AddRange(new object[] { "Attachments keep their distance from the top", "Attachments keep their height above the butt" });
            // Index 0 is the default, and it stays selected even while the box is hidden for AGL.
            this.comboBox1.SelectedIndex = 0;
            this.comboBox1.Visible = pMode != MODE.AGL;
            this.buttonOK.Location = new Point(106, 66);
            this.buttonOK.Size = new Size(61, 24);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // Only Cancel closes by itself; OK closes only after the text parses.
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(172, 66);
            this.buttonCancel.Size = new Size(78, 24);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(258, 98);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = label1.Text;
            // The text is filled in on Load, because the caller sets cValue after constructing the
            // dialog.
            this.Load += delegate
            {
                // Shown to two decimals, so OK with an unedited text stores the rounded value,
                // e.g. 6.125 comes back as 6.13.
                textBoxValue.Text = (cMetric ? PPLGridModel.Attribute.InchesToMeters(cValue) : PPLGridModel.Attribute.InchesToFeet(cValue)).ToString("0.##");
            };
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            double lValue;
            // Text that is not a number keeps the dialog open and leaves cValue unchanged.
            if (!double.TryParse(textBoxValue.Text, out lValue))
            {
                PPLMessageBox.Show("Please enter a number.");
                return;
            }
            // Converted back to inches, so cValue is in inches both ways.
            cValue = cMetric ? PPLGridModel.Attribute.MetersToInches(lValue) : PPLGridModel.Attribute.FeetToInches(lValue);
            DialogResult = DialogResult.OK;
        }
    }
}
