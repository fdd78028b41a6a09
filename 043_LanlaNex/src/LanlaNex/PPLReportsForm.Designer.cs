namespace LanlaNex
{
    partial class PPLReportsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPLReportsForm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.reportsComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.prevReportButton = new System.Windows.Forms.ToolStripButton();
            this.nextReportButton = new System.Windows.Forms.ToolStripButton();
            this.showReportButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.batchReportButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.customReports = new System.Windows.Forms.ToolStripButton();
            this.autoLoadReport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonFilterReports = new System.Windows.Forms.ToolStripButton();
            this.migraDocReportControl1 = new LanlaNex.MigraDocReportControl();
            this.working = new System.Windows.Forms.PictureBox();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.working)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.reportsComboBox,
            this.prevReportButton,
            this.nextReportButton,
            this.showReportButton,
            this.toolStripSeparator1,
            this.batchReportButton,
            this.toolStripSeparator2,
            this.customReports,
            this.autoLoadReport,
            this.toolStripSeparator3,
            this.toolStripButtonFilterReports});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(931, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(45, 22);
            this.toolStripLabel1.Text = "Report:";
            // 
            // reportsComboBox
            // 
            this.reportsComboBox.DropDownHeight = 360;
            this.reportsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.reportsComboBox.DropDownWidth = 350;
            this.reportsComboBox.IntegralHeight = false;
            this.reportsComboBox.MaxDropDownItems = 100;
            this.reportsComboBox.Name = "reportsComboBox";
            this.reportsComboBox.Size = new System.Drawing.Size(221, 25);
            this.reportsComboBox.Sorted = true;
            this.reportsComboBox.DropDown += new System.EventHandler(this.reportsComboBox_DropDown);
            this.reportsComboBox.SelectedIndexChanged += new System.EventHandler(this.reportsComboBox_SelectedIndexChanged);
            // 
            // prevReportButton
            // 
            this.prevReportButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.prevReportButton.Image = ((System.Drawing.Image)(resources.GetObject("prevReportButton.Image")));
            this.prevReportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.prevReportButton.Name = "prevReportButton";
            this.prevReportButton.Size = new System.Drawing.Size(27, 22);
            this.prevReportButton.Text = "<<";
            this.prevReportButton.Click += new System.EventHandler(this.prevReportButton_Click);
            // 
            // nextReportButton
            // 
            this.nextReportButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.nextReportButton.Image = ((System.Drawing.Image)(resources.GetObject("nextReportButton.Image")));
            this.nextReportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nextReportButton.Name = "nextReportButton";
            this.nextReportButton.Size = new System.Drawing.Size(27, 22);
            this.nextReportButton.Text = ">>";
            this.nextReportButton.Click += new System.EventHandler(this.nextReportButton_Click);
            // 
            // showReportButton
            // 
            this.showReportButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.showReportButton.Image = ((System.Drawing.Image)(resources.GetObject("showReportButton.Image")));
            this.showReportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.showReportButton.Name = "showReportButton";
            this.showReportButton.Size = new System.Drawing.Size(50, 22);
            this.showReportButton.Text = "Refresh";
            this.showReportButton.Click += new System.EventHandler(this.showReportButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // batchReportButton
            // 
            this.batchReportButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.batchReportButton.Image = ((System.Drawing.Image)(resources.GetObject("batchReportButton.Image")));
            this.batchReportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.batchReportButton.Name = "batchReportButton";
            this.batchReportButton.Size = new System.Drawing.Size(79, 22);
            this.batchReportButton.Text = "Batch Report";
            this.batchReportButton.Click += new System.EventHandler(this.batchReportButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // customReports
            // 
            this.customReports.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.customReports.Image = ((System.Drawing.Image)(resources.GetObject("customReports.Image")));
            this.customReports.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.customReports.Name = "customReports";
            this.customReports.Size = new System.Drawing.Size(96, 22);
            this.customReports.Text = "Custom Reports";
            this.customReports.Click += new System.EventHandler(this.customReports_Click);
            // 
            // autoLoadReport
            // 
            this.autoLoadReport.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.autoLoadReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.autoLoadReport.Image = ((System.Drawing.Image)(resources.GetObject("autoLoadReport.Image")));
            this.autoLoadReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.autoLoadReport.Name = "autoLoadReport";
            this.autoLoadReport.Size = new System.Drawing.Size(37, 22);
            this.autoLoadReport.Text = "Auto";
            this.autoLoadReport.Click += new System.EventHandler(this.autoLoadReport_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonFilterReports
            // 
            this.toolStripButtonFilterReports.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonFilterReports.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonFilterReports.Image")));
            this.toolStripButtonFilterReports.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFilterReports.Name = "toolStripButtonFilterReports";
            this.toolStripButtonFilterReports.Size = new System.Drawing.Size(97, 22);
            this.toolStripButtonFilterReports.Text = "Manage Reports";
            this.toolStripButtonFilterReports.Click += new System.EventHandler(this.toolStripButtonFilterReports_Click);
            // 
            // migraDocReportControl1
            // 
            this.migraDocReportControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.migraDocReportControl1.Location = new System.Drawing.Point(0, 25);
            this.migraDocReportControl1.Name = "migraDocReportControl1";
            this.migraDocReportControl1.Size = new System.Drawing.Size(931, 608);
            this.migraDocReportControl1.TabIndex = 1;
            // 
            // working
            // 
            this.working.BackColor = System.Drawing.Color.White;
            this.working.Image = ((System.Drawing.Image)(resources.GetObject("working.Image")));
            this.working.Location = new System.Drawing.Point(415, 278);
            this.working.Name = "working";
            this.working.Size = new System.Drawing.Size(64, 64);
            this.working.TabIndex = 2;
            this.working.TabStop = false;
            // 
            // PPLReportsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(931, 633);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add(this.working);
            this.Controls.Add(this.migraDocReportControl1);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PPLReportsForm";
            this.Text = "ReportsForm";
            this.Load += new System.EventHandler(this.ReportsForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.working)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripComboBox reportsComboBox;
        private System.Windows.Forms.ToolStripButton showReportButton;
        private MigraDocReportControl migraDocReportControl1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton batchReportButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton customReports;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton prevReportButton;
        private System.Windows.Forms.ToolStripButton nextReportButton;
        private System.Windows.Forms.ToolStripButton autoLoadReport;
        private System.Windows.Forms.ToolStripButton toolStripButtonFilterReports;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.PictureBox working;

    }
}
