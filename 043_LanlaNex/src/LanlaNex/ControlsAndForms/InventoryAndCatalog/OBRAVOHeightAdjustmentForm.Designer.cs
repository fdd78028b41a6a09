namespace LanlaNex.ControlsAndForms.InventoryAndCatalog
{
    partial class OBRAVOHeightAdjustmentForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OBRAVOHeightAdjustmentForm));
            this.buttonOK = new System.Windows.Forms.Button();
            this.lblPoleDepth = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbPoleDepth = new System.Windows.Forms.NumericUpDown();
            this.heightAdjustmentPanel = new OBRAVOHeightAdjustmentPanel();
            this.lblOrigDepth = new System.Windows.Forms.Label();
            this.buttonAllTip = new System.Windows.Forms.Button();
            this.buttonAllGL = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.tbPoleDepth)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(224, 370);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 40);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // lblPoleDepth
            // 
            this.lblPoleDepth.AutoSize = true;
            this.lblPoleDepth.Location = new System.Drawing.Point(12, 15);
            this.lblPoleDepth.Name = "lblPoleDepth";
            this.lblPoleDepth.Size = new System.Drawing.Size(90, 13);
            this.lblPoleDepth.TabIndex = 3;
            this.lblPoleDepth.Text = "Setting Depth (ft):";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(305, 370);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 40);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tbPoleDepth
            // 
            this.tbPoleDepth.DecimalPlaces = 1;
            this.tbPoleDepth.Location = new System.Drawing.Point(108, 12);
            this.tbPoleDepth.Name = "tbPoleDepth";
            this.tbPoleDepth.Size = new System.Drawing.Size(84, 20);
            this.tbPoleDepth.TabIndex = 5;
            // 
            // heightAdjustmentPanel
            // 
            this.heightAdjustmentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.heightAdjustmentPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.heightAdjustmentPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.heightAdjustmentPanel.Location = new System.Drawing.Point(12, 67);
            this.heightAdjustmentPanel.Name = "heightAdjustmentPanel";
            this.heightAdjustmentPanel.Size = new System.Drawing.Size(368, 297);
            this.heightAdjustmentPanel.TabIndex = 1;
            // 
            // lblOrigDepth
            // 
            this.lblOrigDepth.AutoSize = true;
            this.lblOrigDepth.Location = new System.Drawing.Point(198, 15);
            this.lblOrigDepth.Name = "lblOrigDepth";
            this.lblOrigDepth.Size = new System.Drawing.Size(110, 13);
            this.lblOrigDepth.TabIndex = 6;
            this.lblOrigDepth.Text = "( Original  Depth: 6 ft )";
            // 
            // buttonAllTip
            // 
            this.buttonAllTip.Location = new System.Drawing.Point(15, 38);
            this.buttonAllTip.Name = "buttonAllTip";
            this.buttonAllTip.Size = new System.Drawing.Size(102, 23);
            this.buttonAllTip.TabIndex = 7;
            this.buttonAllTip.Text = "All Tip Relative";
            this.buttonAllTip.UseVisualStyleBackColor = true;
            this.buttonAllTip.Click += new System.EventHandler(this.buttonAllTip_Click);
            // 
            // buttonAllGL
            // 
            this.buttonAllGL.Location = new System.Drawing.Point(123, 38);
            this.buttonAllGL.Name = "buttonAllGL";
            this.buttonAllGL.Size = new System.Drawing.Size(102, 23);
            this.buttonAllGL.TabIndex = 8;
            this.buttonAllGL.Text = "All GL Relative";
            this.buttonAllGL.UseVisualStyleBackColor = true;
            this.buttonAllGL.Click += new System.EventHandler(this.buttonAllGL_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(240, 42);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(140, 17);
            this.checkBox1.TabIndex = 9;
            this.checkBox1.Text = "Keep Span End Heights";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // OBRAVOHeightAdjustmentForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(392, 416);
            this.ControlBox = false;
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.buttonAllGL);
            this.Controls.Add(this.buttonAllTip);
            this.Controls.Add(this.lblOrigDepth);
            this.Controls.Add(this.tbPoleDepth);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblPoleDepth);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.heightAdjustmentPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(700, 900);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "OBRAVOHeightAdjustmentForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Height Adjustments";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OBRAVOHeightAdjustmentForm_FormClosing);
            this.Load += new System.EventHandler(this.RelativeHeightForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tbPoleDepth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private OBRAVOHeightAdjustmentPanel heightAdjustmentPanel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label lblPoleDepth;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.NumericUpDown tbPoleDepth;
        private System.Windows.Forms.Label lblOrigDepth;
        private System.Windows.Forms.Button buttonAllTip;
        private System.Windows.Forms.Button buttonAllGL;
        private System.Windows.Forms.CheckBox checkBox1;
    }
}
