using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Asks for the radial ice of a load case that has none. The caller reads textBox1, in
    /// millimeters when metric and inches otherwise.
    /// </summary>
    public class IceEnter : Form
    {
        public TextBox textBox1;
        private Label label1;
        private Label labelUnits;
        private Button buttonOK;

        public IceEnter(PPLEnvironment pEnvironment)
        {
            InitializeComponent();
            label1.Text = "Load case \"" + pEnvironment.DisplayedName() + "\" has no ice. Enter its radial ice thickness:";
            // The unit is fixed when the dialog is built. The caller must read textBox1 under the
            // same units convention as at that moment.
            labelUnits.Text = (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC) ? "mm" : "in";
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.labelUnits = new Label();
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
            // labelUnits
            // 
            this.labelUnits.AutoSize = true;
            this.labelUnits.Location = new Point(118, 48);
            this.labelUnits.Name = "labelUnits";
            this.labelUnits.TabIndex = 2;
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
            // IceEnter
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(310, 107);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.labelUnits);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IceEnter";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Enter Ice";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
