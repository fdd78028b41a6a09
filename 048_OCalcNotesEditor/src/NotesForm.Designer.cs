namespace OCalcNotesEditor
{
    partial class NotesForm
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
            this.notesControl1 = new OCalcNotesEditor.NotesControl();
            this.SuspendLayout();
            // 
            // notesControl1
            // 
            this.notesControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notesControl1.Name = "notesControl1";
            this.notesControl1.TabIndex = 0;
            // 
            // NotesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 500);
            this.Controls.Add(this.notesControl1);
            this.Name = "NotesForm";
            this.ShowInTaskbar = false;
            this.Text = "Note";
            this.ResumeLayout(false);
        }

        #endregion

        public NotesControl notesControl1;
    }
}
