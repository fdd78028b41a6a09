namespace SpanTensionSagCalculator
{
    partial class SpanTensionSagCalculatorForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpanTensionSagCalculatorForm));
            this.pplCatenaryExplorer1 = new LanteRio.PPLCatenaryExplorer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButtonFile = new System.Windows.Forms.ToolStripDropDownButton();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownView = new System.Windows.Forms.ToolStripDropDownButton();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.englishUnitsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.metricUnitsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flatVisualStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.basicReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.basicDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.includeCatenaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButtonHelp = new System.Windows.Forms.ToolStripDropDownButton();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabelPath = new System.Windows.Forms.ToolStripLabel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pplCatenaryExplorer1
            // 
            this.pplCatenaryExplorer1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            this.pplCatenaryExplorer1.FlatStyle = false;
            this.pplCatenaryExplorer1.Location = new System.Drawing.Point(0, 28);
            this.pplCatenaryExplorer1.MinimumSize = new System.Drawing.Size(823, 585);
            this.pplCatenaryExplorer1.Name = "pplCatenaryExplorer1";
            this.pplCatenaryExplorer1.Size = new System.Drawing.Size(898, 643);
            this.pplCatenaryExplorer1.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonFile,
            this.toolStripDropDownView,
            this.toolStripDropDownButtonHelp,
            this.toolStripLabelPath});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(898, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButtonFile
            // 
            this.toolStripDropDownButtonFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveasToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.toolStripDropDownButtonFile.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonFile.Image")));
            this.toolStripDropDownButtonFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonFile.Name = "toolStripDropDownButtonFile";
            this.toolStripDropDownButtonFile.Size = new System.Drawing.Size(38, 22);
            this.toolStripDropDownButtonFile.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveasToolStripMenuItem
            // 
            this.saveasToolStripMenuItem.Name = "saveasToolStripMenuItem";
            this.saveasToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.saveasToolStripMenuItem.Text = "Save &as";
            this.saveasToolStripMenuItem.Click += new System.EventHandler(this.saveasToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(109, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolStripDropDownView
            // 
            this.toolStripDropDownView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem,
            this.reportsToolStripMenuItem});
            this.toolStripDropDownView.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownView.Image")));
            this.toolStripDropDownView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownView.Name = "toolStripDropDownView";
            this.toolStripDropDownView.Size = new System.Drawing.Size(45, 22);
            this.toolStripDropDownView.Text = "&View";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.englishUnitsToolStripMenuItem,
            this.metricUnitsToolStripMenuItem,
            this.flatVisualStyleToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.optionsToolStripMenuItem.Text = "&Options";
            // 
            // englishUnitsToolStripMenuItem
            // 
            this.englishUnitsToolStripMenuItem.Checked = true;
            this.englishUnitsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.englishUnitsToolStripMenuItem.Name = "englishUnitsToolStripMenuItem";
            this.englishUnitsToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.englishUnitsToolStripMenuItem.Text = "English Units";
            this.englishUnitsToolStripMenuItem.Click += new System.EventHandler(this.englishUnitsToolStripMenuItem_Click);
            // 
            // metricUnitsToolStripMenuItem
            // 
            this.metricUnitsToolStripMenuItem.Name = "metricUnitsToolStripMenuItem";
            this.metricUnitsToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.metricUnitsToolStripMenuItem.Text = "Metric Units";
            this.metricUnitsToolStripMenuItem.Click += new System.EventHandler(this.metricUnitsToolStripMenuItem_Click);
            // 
            // flatVisualStyleToolStripMenuItem
            // 
            this.flatVisualStyleToolStripMenuItem.Name = "flatVisualStyleToolStripMenuItem";
            this.flatVisualStyleToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.flatVisualStyleToolStripMenuItem.Text = "&Flat Visual Style";
            this.flatVisualStyleToolStripMenuItem.Click += new System.EventHandler(this.flatVisualStyleToolStripMenuItem_Click);
            // 
            // reportsToolStripMenuItem
            // 
            this.reportsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.basicReportToolStripMenuItem,
            this.exportToCSVToolStripMenuItem});
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.reportsToolStripMenuItem.Text = "Reports";
            // 
            // basicReportToolStripMenuItem
            // 
            this.basicReportToolStripMenuItem.Name = "basicReportToolStripMenuItem";
            this.basicReportToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.basicReportToolStripMenuItem.Text = "&Report";
            this.basicReportToolStripMenuItem.Click += new System.EventHandler(this.basicReportToolStripMenuItem_Click);
            // 
            // exportToCSVToolStripMenuItem
            // 
            this.exportToCSVToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.basicDataToolStripMenuItem,
            this.includeCatenaryToolStripMenuItem});
            this.exportToCSVToolStripMenuItem.Name = "exportToCSVToolStripMenuItem";
            this.exportToCSVToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exportToCSVToolStripMenuItem.Text = "&Export to CSV";
            // 
            // basicDataToolStripMenuItem
            // 
            this.basicDataToolStripMenuItem.Name = "basicDataToolStripMenuItem";
            this.basicDataToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.basicDataToolStripMenuItem.Text = "Basic Data";
            this.basicDataToolStripMenuItem.Click += new System.EventHandler(this.basicDataToolStripMenuItem_Click);
            // 
            // includeCatenaryToolStripMenuItem
            // 
            this.includeCatenaryToolStripMenuItem.Name = "includeCatenaryToolStripMenuItem";
            this.includeCatenaryToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.includeCatenaryToolStripMenuItem.Text = "Include Catenary";
            this.includeCatenaryToolStripMenuItem.Click += new System.EventHandler(this.includeCatenaryToolStripMenuItem_Click);
            // 
            // toolStripDropDownButtonHelp
            // 
            this.toolStripDropDownButtonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.toolStripDropDownButtonHelp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonHelp.Image")));
            this.toolStripDropDownButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonHelp.Name = "toolStripDropDownButtonHelp";
            this.toolStripDropDownButtonHelp.Size = new System.Drawing.Size(45, 22);
            this.toolStripDropDownButtonHelp.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStripLabelPath
            // 
            this.toolStripLabelPath.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabelPath.Name = "toolStripLabelPath";
            this.toolStripLabelPath.Size = new System.Drawing.Size(104, 22);
            this.toolStripLabelPath.Text = "Analysis not saved";
            // 
            // SpanTensionSagCalculatorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(898, 671);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.pplCatenaryExplorer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(914, 709);
            this.Name = "SpanTensionSagCalculatorForm";
            this.Text = "O-Calc® Span";
            this.Load += new System.EventHandler(this.SpanTensionSagCalculatorForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private LanteRio.PPLCatenaryExplorer pplCatenaryExplorer1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonFile;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownView;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem englishUnitsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem metricUnitsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonHelp;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPath;
        private System.Windows.Forms.ToolStripMenuItem saveasToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem basicReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem flatVisualStyleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem basicDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem includeCatenaryToolStripMenuItem;
    }
}
