using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Asks for the wind of a load case that has none. The caller reads textBox1 and whether
    /// comboBox1's text names the speed (km/h or mph) or the horizontal pressure (Pa or psf).
    /// </summary>
    public class WindEnter : Form
    {
        public TextBox textBox1;
        public ComboBox comboBox1;
        private Label label1;
        private Button buttonOK;

        public WindEnter(PPLEnvironment pEnvironment)
        {
            InitializeComponent();
            // Units are read once, when the dialog is built.
            bool lMetric = PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC;
            label1.Text = "Load case \"" + pEnvironment.DisplayedName() + "\" has no wind. Enter its wind speed or pressure:";
            // Speed is always index 0 and pressure index 1; the text also names the unit.
            comboBox1.Items.Add(lMetric ? "Wind Speed (km/h)" : "Wind Speed (mph)");
            comboBox1.Items.Add(lMetric ? "Horiz Wind Pressure (Pa)" : "Horiz Wind Pressure (psf)");
            comboBox1.SelectedIndex = 0;
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.comboBox1 = new ComboBox();
            this.buttonOK = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(290, 30);
            this.label1.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(12, 45);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(100, 20);
            this.textBox1.TabIndex = 1;
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.Location = new Point(118, 45);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(181, 21);
            this.comboBox1.TabIndex = 2;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(224, 75);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 24);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // WindEnter
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(310, 107);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WindEnter";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Enter Wind";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
