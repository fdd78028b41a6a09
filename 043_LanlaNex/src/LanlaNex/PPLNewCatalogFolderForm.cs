global using OBRAVONewCatalogFolderForm = LanlaNex.PPLNewCatalogFolderForm;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// Asks for a catalog folder's name; the callers read folderNameTextBox themselves.
    /// </summary>
    public class PPLNewCatalogFolderForm : Form
    {
        public TextBox folderNameTextBox;
        private Label label1;
        private Button buttonOK;
        private Button buttonCancel;

        public PPLNewCatalogFolderForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// StartPosition is Manual, so the form opens where the caller places it. Enter and Esc map
        /// to OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.folderNameTextBox = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Folder Name:";
            // 
            // folderNameTextBox
            // 
            this.folderNameTextBox.Location = new Point(86, 12);
            this.folderNameTextBox.Name = "folderNameTextBox";
            this.folderNameTextBox.Size = new Size(220, 20);
            this.folderNameTextBox.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(150, 44);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(231, 44);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 24);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // PPLNewCatalogFolderForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(318, 76);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.folderNameTextBox);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PPLNewCatalogFolderForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "New Catalog Folder";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
