namespace PPL_CorvusImageViewer
{
    partial class CorvusImageControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                if (cImage != null)
                    cImage.Dispose();
                if (cBuffer != null)
                    cBuffer.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownFile = new System.Windows.Forms.ToolStripDropDownButton();
            this.addImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabelMeasurement = new System.Windows.Forms.ToolStripLabel();
            this.panelModeButtons = new System.Windows.Forms.Panel();
            this.buttonConductor = new System.Windows.Forms.Button();
            this.buttonAngle = new System.Windows.Forms.Button();
            this.buttonArbitrary = new System.Windows.Forms.Button();
            this.buttonHeight = new System.Windows.Forms.Button();
            this.buttonCalibrate = new System.Windows.Forms.Button();
            this.thumbnailsListBox = new System.Windows.Forms.ListBox();
            this.toolStrip1.SuspendLayout();
            this.panelModeButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownFile,
            this.toolStripLabelMeasurement});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(600, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // toolStripDropDownFile
            // 
            this.toolStripDropDownFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addImagesToolStripMenuItem});
            this.toolStripDropDownFile.Name = "toolStripDropDownFile";
            this.toolStripDropDownFile.Text = "&File";
            // 
            // addImagesToolStripMenuItem
            // 
            this.addImagesToolStripMenuItem.Name = "addImagesToolStripMenuItem";
            this.addImagesToolStripMenuItem.Text = "&Add Images...";
            this.addImagesToolStripMenuItem.Click += new System.EventHandler(this.addImagesToolStripMenuItem_Click);
            // 
            // toolStripLabelMeasurement
            // 
            this.toolStripLabelMeasurement.Name = "toolStripLabelMeasurement";
            // 
            // panelModeButtons
            // 
            this.panelModeButtons.Controls.Add(this.buttonConductor);
            this.panelModeButtons.Controls.Add(this.buttonAngle);
            this.panelModeButtons.Controls.Add(this.buttonArbitrary);
            this.panelModeButtons.Controls.Add(this.buttonHeight);
            this.panelModeButtons.Controls.Add(this.buttonCalibrate);
            this.panelModeButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelModeButtons.Name = "panelModeButtons";
            this.panelModeButtons.Size = new System.Drawing.Size(600, 28);
            this.panelModeButtons.TabIndex = 1;
            this.panelModeButtons.Visible = false;
            // 
            // mode buttons
            // 
            this.buttonCalibrate.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonCalibrate.Name = "buttonCalibrate";
            this.buttonCalibrate.Size = new System.Drawing.Size(90, 28);
            this.buttonCalibrate.Text = "Calibrate";
            this.buttonCalibrate.Tag = MEASURE_MODE.CALIBRATE;
            this.buttonCalibrate.Click += new System.EventHandler(this.modeButton_Click);
            this.buttonHeight.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonHeight.Name = "buttonHeight";
            this.buttonHeight.Size = new System.Drawing.Size(90, 28);
            this.buttonHeight.Text = "Height";
            this.buttonHeight.Tag = MEASURE_MODE.HEIGHT;
            this.buttonHeight.Click += new System.EventHandler(this.modeButton_Click);
            this.buttonArbitrary.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonArbitrary.Name = "buttonArbitrary";
            this.buttonArbitrary.Size = new System.Drawing.Size(90, 28);
            this.buttonArbitrary.Text = "Arbitrary";
            this.buttonArbitrary.Tag = MEASURE_MODE.ARBITRARY;
            this.buttonArbitrary.Click += new System.EventHandler(this.modeButton_Click);
            this.buttonAngle.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonAngle.Name = "buttonAngle";
            this.buttonAngle.Size = new System.Drawing.Size(90, 28);
            this.buttonAngle.Text = "Angle";
            this.buttonAngle.Tag = MEASURE_MODE.ANGLE;
            this.buttonAngle.Click += new System.EventHandler(this.modeButton_Click);
            this.buttonConductor.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonConductor.Name = "buttonConductor";
            this.buttonConductor.Size = new System.Drawing.Size(110, 28);
            this.buttonConductor.Text = "Cond. Diameter";
            this.buttonConductor.Tag = MEASURE_MODE.CONDUCTOR_DIAMETER;
            this.buttonConductor.Click += new System.EventHandler(this.modeButton_Click);
            // 
            // thumbnailsListBox
            // 
            this.thumbnailsListBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.thumbnailsListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.thumbnailsListBox.IntegralHeight = false;
            this.thumbnailsListBox.ItemHeight = 90;
            this.thumbnailsListBox.Name = "thumbnailsListBox";
            this.thumbnailsListBox.Size = new System.Drawing.Size(110, 400);
            this.thumbnailsListBox.TabIndex = 2;
            this.thumbnailsListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.thumbnailsListBox_DrawItem);
            this.thumbnailsListBox.SelectedIndexChanged += new System.EventHandler(this.thumbnailsListBox_SelectedIndexChanged);
            // 
            // CorvusImageControl
            // 
            this.Controls.Add(this.thumbnailsListBox);
            this.Controls.Add(this.panelModeButtons);
            this.Controls.Add(this.toolStrip1);
            this.Name = "CorvusImageControl";
            this.Size = new System.Drawing.Size(600, 450);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelModeButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.ToolStrip toolStrip1;
        public System.Windows.Forms.ToolStripDropDownButton toolStripDropDownFile;
        private System.Windows.Forms.ToolStripMenuItem addImagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel toolStripLabelMeasurement;
        public System.Windows.Forms.Panel panelModeButtons;
        private System.Windows.Forms.Button buttonCalibrate;
        private System.Windows.Forms.Button buttonHeight;
        private System.Windows.Forms.Button buttonArbitrary;
        private System.Windows.Forms.Button buttonAngle;
        private System.Windows.Forms.Button buttonConductor;
        public System.Windows.Forms.ListBox thumbnailsListBox;
    }
}
