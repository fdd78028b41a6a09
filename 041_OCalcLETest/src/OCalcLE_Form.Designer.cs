namespace OCalcLE_Test
{
    partial class OCalcLE_Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OCalcLE_Form));
            this.oCalcLE_Control1 = new OCalcLE_Control();
            this.SuspendLayout();
            // 
            // oCalcLE_Control1
            // 
            this.oCalcLE_Control1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oCalcLE_Control1.Location = new System.Drawing.Point(0, 0);
            this.oCalcLE_Control1.Name = "oCalcLE_Control1";
            this.oCalcLE_Control1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oCalcLE_Control1.TabIndex = 0;
            // 
            // OCalcLE_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 562);
            this.Controls.Add(this.oCalcLE_Control1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(250, 500);
            this.Name = "OCalcLE_Form";
            this.Text = "OCalcLE Analysis Editor";
            this.Load += new System.EventHandler(this.OCalcLE_Form_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private OCalcLE_Control oCalcLE_Control1;
    }
}
