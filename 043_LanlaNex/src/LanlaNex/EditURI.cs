using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Edits a linked URI: a web address or a file path, typed or browsed. cURI holds the
    /// result once the dialog closes with OK.
    /// </summary>
    public class EditURI : Form
    {
        public string cURI;
        private TextBox textBoxURI;
        private Button buttonBrowse;
        private Button buttonOK;
        private Button buttonCancel;

        public EditURI(string pURI)
        {
            // Set before the form is built, so Cancel or closing the window leaves cURI exactly as
            // passed in.
            cURI = pURI;
            InitializeComponent();
            textBoxURI.Text = pURI;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog vDialog = new OpenFileDialog())
            {
                vDialog.Title = "Link to File";
                vDialog.Filter = "All Files (*.*)|*.*";
                // Cancelling the file dialog leaves whatever was typed in the box.
                if (vDialog.ShowDialog() == DialogResult.OK) textBoxURI.Text = vDialog.FileName;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Only OK copies the text back, trimmed; an emptied box gives an empty string.
            cURI = textBoxURI.Text.Trim();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.textBoxURI = new TextBox();
            this.buttonBrowse = new Button();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // textBoxURI
            // 
            this.textBoxURI.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxURI.Location = new Point(9, 12);
            this.textBoxURI.Name = "textBoxURI";
            this.textBoxURI.Size = new Size(360, 20);
            this.textBoxURI.TabIndex = 0;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonBrowse.Location = new Point(375, 10);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new Size(30, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new Point(249, 44);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(330, 44);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 24);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // EditURI
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(414, 76);
            this.Controls.Add(this.textBoxURI);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(300, 110);
            this.Name = "EditURI";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Edit URI";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
