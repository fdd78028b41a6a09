global using OBRAVOWorkingDialog = LanlaNex.PPLWorkingDialog;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// The "Working..." window shown, modeless, during long jobs: a message, a progress bar and,
    /// when the job can stop, a Cancel button that the job polls through Cancel().
    /// </summary>
    public class PPLWorkingDialog : Form
    {
        public ProgressBar progressBar1;
        public TextBox textBox1;
        private Button buttonCancel;
        private bool cCancelRequested = false;

        public PPLWorkingDialog(bool pCancelable, PPLMain pPPLMain)
        {
            InitializeComponent();
            buttonCancel.Visible = pCancelable;
            // Without Cancel the window shrinks by the button height plus a 6 px gap: 23 + 6 = 29
            // px.
            if (!pCancelable)
                Height -= buttonCancel.Height + 6;
            // With no owner form the CenterScreen position from InitializeComponent is kept.
            if (pPPLMain != null && pPPLMain.ParentForm != null)
            {
                Form lOwner = pPPLMain.ParentForm;
                StartPosition = FormStartPosition.Manual;
                // Centers this window over the owner: left = owner left + (owner width - own
                // width) / 2.
                Location = new Point(lOwner.Left + (lOwner.Width - Width) / 2, lOwner.Top + (lOwner.Height - Height) / 2);
            }
        }

        /// <summary>
        /// Lets the window handle its clicks, then tells whether Cancel was pressed.
        /// </summary>
        public bool Cancel()
        {
            // Runs queued window messages on this thread, so a Cancel click is seen only as often
            // as the job calls this method.
            Application.DoEvents();
            return cCancelRequested;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            cCancelRequested = true;
            // The flag is never cleared, and disabling the button makes further clicks do nothing.
            buttonCancel.Enabled = false;
            textBox1.Text = "Cancelling...";
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new ProgressBar();
            this.textBox1 = new TextBox();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.BackColor = SystemColors.Control;
            this.textBox1.Location = new Point(12, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(336, 13);
            this.textBox1.TabStop = false;
            this.textBox1.Text = "Working...";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(12, 34);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(336, 18);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new Point(273, 60);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // PPLWorkingDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(360, 92);
            this.ControlBox = false;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PPLWorkingDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Working";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
