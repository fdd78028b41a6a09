namespace LanlaNex
{
    partial class ArchivedPoleSelect
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.listViewRevisions = new System.Windows.Forms.ListView();
            this.columnRevision = new System.Windows.Forms.ColumnHeader();
            this.columnDate = new System.Windows.Forms.ColumnHeader();
            this.columnUser = new System.Windows.Forms.ColumnHeader();
            this.columnWorkstation = new System.Windows.Forms.ColumnHeader();
            this.columnSize = new System.Windows.Forms.ColumnHeader();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listViewRevisions
            // 
            this.listViewRevisions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewRevisions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnRevision,
            this.columnDate,
            this.columnUser,
            this.columnWorkstation,
            this.columnSize});
            this.listViewRevisions.FullRowSelect = true;
            this.listViewRevisions.HideSelection = false;
            this.listViewRevisions.Location = new System.Drawing.Point(8, 8);
            this.listViewRevisions.MultiSelect = false;
            this.listViewRevisions.Name = "listViewRevisions";
            this.listViewRevisions.Size = new System.Drawing.Size(484, 280);
            this.listViewRevisions.TabIndex = 0;
            this.listViewRevisions.UseCompatibleStateImageBehavior = false;
            this.listViewRevisions.View = System.Windows.Forms.View.Details;
            this.listViewRevisions.SelectedIndexChanged += new System.EventHandler(this.listViewRevisions_SelectedIndexChanged);
            this.listViewRevisions.DoubleClick += new System.EventHandler(this.buttonOK_Click);
            // 
            // columnRevision
            // 
            this.columnRevision.Text = "Revision";
            this.columnRevision.Width = 60;
            // 
            // columnDate
            // 
            this.columnDate.Text = "Saved";
            this.columnDate.Width = 150;
            // 
            // columnUser
            // 
            this.columnUser.Text = "User";
            this.columnUser.Width = 90;
            // 
            // columnWorkstation
            // 
            this.columnWorkstation.Text = "Workstation";
            this.columnWorkstation.Width = 100;
            // 
            // columnSize
            // 
            this.columnSize.Text = "Size";
            this.columnSize.Width = 60;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(336, 296);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "Load";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(417, 296);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ArchivedPoleSelect
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(500, 327);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listViewRevisions);
            this.MinimizeBox = false;
            this.Name = "ArchivedPoleSelect";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Select Archived Pole Revision";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listViewRevisions;
        private System.Windows.Forms.ColumnHeader columnRevision;
        private System.Windows.Forms.ColumnHeader columnDate;
        private System.Windows.Forms.ColumnHeader columnUser;
        private System.Windows.Forms.ColumnHeader columnWorkstation;
        private System.Windows.Forms.ColumnHeader columnSize;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
