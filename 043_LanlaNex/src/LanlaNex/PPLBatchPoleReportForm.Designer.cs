namespace LanlaNex
{
    partial class PPLBatchPoleReportForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PPLBatchPoleReportForm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddPoles = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemovePoles = new System.Windows.Forms.ToolStripButton();
            this.printerSetup = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrintBatch = new System.Windows.Forms.ToolStripButton();
            this.namedLayoutDeleteButton = new System.Windows.Forms.ToolStripButton();
            this.namedReportLayoutComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxPrintToFile = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboPrintToFileMode = new System.Windows.Forms.ComboBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.batchReportAllVersions = new System.Windows.Forms.CheckBox();
            this.batchReportAllLoadcases = new System.Windows.Forms.CheckBox();
            this.batchReportSortFiles = new System.Windows.Forms.CheckBox();
            this.cCheckedListBoxBulkReports = new ReorderCheckedListBox();
            this.cListBoxBatch = new ReorderListBox();
            this.cCheckedListBoxReports = new ReorderCheckedListBox();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddPoles,
            this.toolStripButtonRemovePoles,
            this.printerSetup,
            this.toolStripButtonPrintBatch,
            this.namedLayoutDeleteButton,
            this.namedReportLayoutComboBox});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(648, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButtonAddPoles
            // 
            this.toolStripButtonAddPoles.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddPoles.Image")));
            this.toolStripButtonAddPoles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddPoles.Name = "toolStripButtonAddPoles";
            this.toolStripButtonAddPoles.Size = new System.Drawing.Size(80, 22);
            this.toolStripButtonAddPoles.Text = "Add Poles";
            this.toolStripButtonAddPoles.Click += new System.EventHandler(this.toolStripButtonAddPoles_Click);
            // 
            // toolStripButtonRemovePoles
            // 
            this.toolStripButtonRemovePoles.Enabled = false;
            this.toolStripButtonRemovePoles.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRemovePoles.Image")));
            this.toolStripButtonRemovePoles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemovePoles.Name = "toolStripButtonRemovePoles";
            this.toolStripButtonRemovePoles.Size = new System.Drawing.Size(101, 22);
            this.toolStripButtonRemovePoles.Text = "Remove Poles";
            this.toolStripButtonRemovePoles.Click += new System.EventHandler(this.toolStripButtonRemovePoles_Click);
            // 
            // printerSetup
            // 
            this.printerSetup.Image = ((System.Drawing.Image)(resources.GetObject("printerSetup.Image")));
            this.printerSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printerSetup.Name = "printerSetup";
            this.printerSetup.Size = new System.Drawing.Size(95, 22);
            this.printerSetup.Text = "Printer Setup";
            this.printerSetup.Click += new System.EventHandler(this.printerSetup_Click);
            // 
            // toolStripButtonPrintBatch
            // 
            this.toolStripButtonPrintBatch.Enabled = false;
            this.toolStripButtonPrintBatch.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPrintBatch.Image")));
            this.toolStripButtonPrintBatch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrintBatch.Name = "toolStripButtonPrintBatch";
            this.toolStripButtonPrintBatch.Size = new System.Drawing.Size(95, 22);
            this.toolStripButtonPrintBatch.Text = "Print Reports";
            this.toolStripButtonPrintBatch.Click += new System.EventHandler(this.toolStripButtonPrintBatch_Click);
            // 
            // namedLayoutDeleteButton
            // 
            this.namedLayoutDeleteButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.namedLayoutDeleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.namedLayoutDeleteButton.Enabled = false;
            this.namedLayoutDeleteButton.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.namedLayoutDeleteButton.ForeColor = System.Drawing.Color.DarkRed;
            this.namedLayoutDeleteButton.Image = ((System.Drawing.Image)(resources.GetObject("namedLayoutDeleteButton.Image")));
            this.namedLayoutDeleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.namedLayoutDeleteButton.Name = "namedLayoutDeleteButton";
            this.namedLayoutDeleteButton.Size = new System.Drawing.Size(23, 22);
            this.namedLayoutDeleteButton.Text = "X";
            this.namedLayoutDeleteButton.ToolTipText = "Delete named view";
            this.namedLayoutDeleteButton.Click += new System.EventHandler(this.namedLayoutDeleteButton_Click);
            // 
            // namedReportLayoutComboBox
            // 
            this.namedReportLayoutComboBox.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.namedReportLayoutComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.namedReportLayoutComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.namedReportLayoutComboBox.Name = "namedReportLayoutComboBox";
            this.namedReportLayoutComboBox.Size = new System.Drawing.Size(121, 25);
            this.namedReportLayoutComboBox.ToolTipText = "Named view";
            this.namedReportLayoutComboBox.SelectedIndexChanged += new System.EventHandler(this.namedReportLayoutComboBox_SelectedIndexChanged);
            this.namedReportLayoutComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.namedReportLayoutComboBox_KeyUp);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Poles to Process:";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(326, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Bulk Reports:";
            // 
            // checkBoxPrintToFile
            // 
            this.checkBoxPrintToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxPrintToFile.AutoSize = true;
            this.checkBoxPrintToFile.Checked = true;
            this.checkBoxPrintToFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPrintToFile.Location = new System.Drawing.Point(421, 31);
            this.checkBoxPrintToFile.Name = "checkBoxPrintToFile";
            this.checkBoxPrintToFile.Size = new System.Drawing.Size(80, 17);
            this.checkBoxPrintToFile.TabIndex = 9;
            this.checkBoxPrintToFile.Text = "Print to files";
            this.checkBoxPrintToFile.UseVisualStyleBackColor = true;
            this.checkBoxPrintToFile.CheckedChanged += new System.EventHandler(this.checkBoxPrintToFile_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(326, 197);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(171, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Per-Pole Reports (drag to re-order):";
            // 
            // comboPrintToFileMode
            // 
            this.comboPrintToFileMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboPrintToFileMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboPrintToFileMode.FormattingEnabled = true;
            this.comboPrintToFileMode.Items.AddRange(new object[] {
            "File Per Report",
            "File Per Pole",
            "Single File "});
            this.comboPrintToFileMode.Location = new System.Drawing.Point(516, 29);
            this.comboPrintToFileMode.Name = "comboPrintToFileMode";
            this.comboPrintToFileMode.Size = new System.Drawing.Size(120, 21);
            this.comboPrintToFileMode.TabIndex = 12;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 569);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(648, 22);
            this.statusStrip1.TabIndex = 13;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(17, 17);
            this.toolStripStatusLabel1.Text = "--";
            // 
            // batchReportAllVersions
            // 
            this.batchReportAllVersions.AutoSize = true;
            this.batchReportAllVersions.Location = new System.Drawing.Point(86, 31);
            this.batchReportAllVersions.Name = "batchReportAllVersions";
            this.batchReportAllVersions.Size = new System.Drawing.Size(80, 17);
            this.batchReportAllVersions.TabIndex = 14;
            this.batchReportAllVersions.Text = "All Versions";
            this.batchReportAllVersions.UseVisualStyleBackColor = true;
            // 
            // batchReportAllLoadcases
            // 
            this.batchReportAllLoadcases.AutoSize = true;
            this.batchReportAllLoadcases.Location = new System.Drawing.Point(177, 31);
            this.batchReportAllLoadcases.Name = "batchReportAllLoadcases";
            this.batchReportAllLoadcases.Size = new System.Drawing.Size(93, 17);
            this.batchReportAllLoadcases.TabIndex = 15;
            this.batchReportAllLoadcases.Text = "All LoadCases";
            this.batchReportAllLoadcases.UseVisualStyleBackColor = true;
            // 
            // batchReportSortFiles
            // 
            this.batchReportSortFiles.AutoSize = true;
            this.batchReportSortFiles.Location = new System.Drawing.Point(12, 31);
            this.batchReportSortFiles.Name = "batchReportSortFiles";
            this.batchReportSortFiles.Size = new System.Drawing.Size(69, 17);
            this.batchReportSortFiles.TabIndex = 16;
            this.batchReportSortFiles.Text = "Sort Files";
            this.batchReportSortFiles.UseVisualStyleBackColor = true;
            // 
            // cCheckedListBoxBulkReports
            // 
            this.cCheckedListBoxBulkReports.AllowDrop = true;
            this.cCheckedListBoxBulkReports.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cCheckedListBoxBulkReports.CheckOnClick = true;
            this.cCheckedListBoxBulkReports.FormattingEnabled = true;
            this.cCheckedListBoxBulkReports.IntegralHeight = false;
            this.cCheckedListBoxBulkReports.Location = new System.Drawing.Point(326, 80);
            this.cCheckedListBoxBulkReports.Name = "cCheckedListBoxBulkReports";
            this.cCheckedListBoxBulkReports.Size = new System.Drawing.Size(312, 114);
            this.cCheckedListBoxBulkReports.TabIndex = 10;
            this.cCheckedListBoxBulkReports.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.cCheckedListBoxBulkReports_ItemCheck);
            this.cCheckedListBoxBulkReports.SelectedIndexChanged += new System.EventHandler(this.cCheckedListBoxBulkReports_SelectedIndexChanged);
            // 
            // cListBoxBatch
            // 
            this.cListBoxBatch.AllowDrop = true;
            this.cListBoxBatch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cListBoxBatch.FormattingEnabled = true;
            this.cListBoxBatch.IntegralHeight = false;
            this.cListBoxBatch.Location = new System.Drawing.Point(10, 80);
            this.cListBoxBatch.Name = "cListBoxBatch";
            this.cListBoxBatch.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.cListBoxBatch.Size = new System.Drawing.Size(305, 486);
            this.cListBoxBatch.TabIndex = 8;
            this.cListBoxBatch.SelectedIndexChanged += new System.EventHandler(this.cListBoxBatch_SelectedIndexChanged);
            this.cListBoxBatch.DragDrop += new System.Windows.Forms.DragEventHandler(this.cListBoxBatch_DragDrop);
            this.cListBoxBatch.DragEnter += new System.Windows.Forms.DragEventHandler(this.cListBoxBatch_DragEnter);
            this.cListBoxBatch.DragOver += new System.Windows.Forms.DragEventHandler(this.cListBoxBatch_DragOver);
            this.cListBoxBatch.MouseMove += new System.Windows.Forms.MouseEventHandler(this.cListBoxBatch_MouseMove);
            // 
            // cCheckedListBoxReports
            // 
            this.cCheckedListBoxReports.AllowDrop = true;
            this.cCheckedListBoxReports.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cCheckedListBoxReports.CheckOnClick = true;
            this.cCheckedListBoxReports.FormattingEnabled = true;
            this.cCheckedListBoxReports.IntegralHeight = false;
            this.cCheckedListBoxReports.Location = new System.Drawing.Point(326, 214);
            this.cCheckedListBoxReports.Name = "cCheckedListBoxReports";
            this.cCheckedListBoxReports.Size = new System.Drawing.Size(312, 352);
            this.cCheckedListBoxReports.TabIndex = 6;
            this.cCheckedListBoxReports.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.cCheckedListBoxReports_ItemCheck);
            this.cCheckedListBoxReports.SelectedIndexChanged += new System.EventHandler(this.cCheckedListBoxReports_SelectedIndexChanged);
            // 
            // PPLBatchPoleReportForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(648, 591);
            this.Controls.Add(this.batchReportSortFiles);
            this.Controls.Add(this.batchReportAllLoadcases);
            this.Controls.Add(this.batchReportAllVersions);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.comboPrintToFileMode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cCheckedListBoxBulkReports);
            this.Controls.Add(this.checkBoxPrintToFile);
            this.Controls.Add(this.cListBoxBatch);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cCheckedListBoxReports);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(664, 598);
            this.Name = "PPLBatchPoleReportForm";
            this.ShowInTaskbar = false;
            this.Text = "Batch Pole Reporting";
            this.Load += new System.EventHandler(this.PPLBatchPoleReportForm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Label label1;
        private ReorderCheckedListBox cCheckedListBoxReports;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddPoles;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemovePoles;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrintBatch;
        private ReorderListBox cListBoxBatch;
        private System.Windows.Forms.CheckBox checkBoxPrintToFile;
        private System.Windows.Forms.ToolStripButton printerSetup;
        private ReorderCheckedListBox cCheckedListBoxBulkReports;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStripComboBox namedReportLayoutComboBox;
        private System.Windows.Forms.ToolStripButton namedLayoutDeleteButton;
        private System.Windows.Forms.ComboBox comboPrintToFileMode;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.CheckBox batchReportAllVersions;
        private System.Windows.Forms.CheckBox batchReportAllLoadcases;
        private System.Windows.Forms.CheckBox batchReportSortFiles;

    }
}
