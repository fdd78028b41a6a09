namespace LanlaNex.ControlsAndForms.InventoryAndCatalog
{
    partial class OBRAVOHeightAdjustmentControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbElement = new System.Windows.Forms.TextBox();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.SuspendLayout();
            // 
            // tbElement
            // 
            this.tbElement.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbElement.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tbElement.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbElement.Location = new System.Drawing.Point(24, 5);
            this.tbElement.Multiline = true;
            this.tbElement.Name = "tbElement";
            this.tbElement.Size = new System.Drawing.Size(132, 22);
            this.tbElement.TabIndex = 4;
            this.tbElement.TabStop = false;
            this.tbElement.Text = "Element Description";
            // 
            // pbImage
            // 
            this.pbImage.Location = new System.Drawing.Point(5, 5);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(14, 14);
            this.pbImage.TabIndex = 5;
            this.pbImage.TabStop = false;
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "Maintian Distance from Tip",
            "Maintain Height from Ground",
            "Unset"});
            this.comboBox1.Location = new System.Drawing.Point(162, 3);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(164, 21);
            this.comboBox1.TabIndex = 6;
            // 
            // OBRAVOHeightAdjustmentControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.pbImage);
            this.Controls.Add(this.tbElement);
            this.Name = "OBRAVOHeightAdjustmentControl";
            this.Size = new System.Drawing.Size(330, 34);
            this.SizeChanged += new System.EventHandler(this.OBRAVOHeightAdjustmentControl_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OBRAVOHeightAdjustmentControl_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tbElement;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.ComboBox comboBox1;
    }
}
