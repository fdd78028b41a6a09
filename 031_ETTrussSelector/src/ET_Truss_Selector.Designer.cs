namespace ET_Truss_Selector
{
    partial class ET_Truss_Selector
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ET_Truss_Selector));
            this.label1 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.button1 = new System.Windows.Forms.Button();
            this.allowDoubleTrusses = new System.Windows.Forms.CheckBox();
            this.maxFitAngle = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.trussCount = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.calculatedValues = new System.Windows.Forms.Button();
            this.effectivePoleClass = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.trussInfo = new System.Windows.Forms.Button();
            this.autoSelectTruss = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.runReport = new System.Windows.Forms.Button();
            this.applyToPole = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.trussLength = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.selectedTruss = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.zedGraphControl1 = new ZedGraph.ZedGraphControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxFitAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trussCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trussLength)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Pole Information";
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.GridLines = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView1.Location = new System.Drawing.Point(3, 31);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Scrollable = false;
            this.listView1.ShowGroups = false;
            this.listView1.Size = new System.Drawing.Size(301, 311);
            this.listView1.TabIndex = 3;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SizeChanged += new System.EventHandler(this.listView1_SizeChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.button1);
            this.splitContainer1.Panel1.Controls.Add(this.allowDoubleTrusses);
            this.splitContainer1.Panel1.Controls.Add(this.maxFitAngle);
            this.splitContainer1.Panel1.Controls.Add(this.label7);
            this.splitContainer1.Panel1.Controls.Add(this.trussCount);
            this.splitContainer1.Panel1.Controls.Add(this.label8);
            this.splitContainer1.Panel1.Controls.Add(this.calculatedValues);
            this.splitContainer1.Panel1.Controls.Add(this.effectivePoleClass);
            this.splitContainer1.Panel1.Controls.Add(this.label6);
            this.splitContainer1.Panel1.Controls.Add(this.trussInfo);
            this.splitContainer1.Panel1.Controls.Add(this.autoSelectTruss);
            this.splitContainer1.Panel1.Controls.Add(this.label5);
            this.splitContainer1.Panel1.Controls.Add(this.runReport);
            this.splitContainer1.Panel1.Controls.Add(this.applyToPole);
            this.splitContainer1.Panel1.Controls.Add(this.label4);
            this.splitContainer1.Panel1.Controls.Add(this.trussLength);
            this.splitContainer1.Panel1.Controls.Add(this.label3);
            this.splitContainer1.Panel1.Controls.Add(this.selectedTruss);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            this.splitContainer1.Panel1.Controls.Add(this.listView1);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.zedGraphControl1);
            this.splitContainer1.Size = new System.Drawing.Size(923, 584);
            this.splitContainer1.SplitterDistance = 307;
            this.splitContainer1.TabIndex = 4;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(29, 519);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(254, 25);
            this.button1.TabIndex = 24;
            this.button1.Text = "Send to Galrovik for Analysis";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // allowDoubleTrusses
            // 
            this.allowDoubleTrusses.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.allowDoubleTrusses.AutoSize = true;
            this.allowDoubleTrusses.Location = new System.Drawing.Point(220, 383);
            this.allowDoubleTrusses.Name = "allowDoubleTrusses";
            this.allowDoubleTrusses.Size = new System.Drawing.Size(67, 17);
            this.allowDoubleTrusses.TabIndex = 23;
            this.allowDoubleTrusses.Text = "Allow 2X";
            this.allowDoubleTrusses.UseVisualStyleBackColor = true;
            this.allowDoubleTrusses.CheckedChanged += new System.EventHandler(this.allowDoubleTrusses_CheckedChanged);
            // 
            // maxFitAngle
            // 
            this.maxFitAngle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.maxFitAngle.DecimalPlaces = 1;
            this.maxFitAngle.Increment = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.maxFitAngle.Location = new System.Drawing.Point(227, 436);
            this.maxFitAngle.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.maxFitAngle.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.maxFitAngle.Name = "maxFitAngle";
            this.maxFitAngle.Size = new System.Drawing.Size(56, 20);
            this.maxFitAngle.TabIndex = 22;
            this.maxFitAngle.Value = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.maxFitAngle.ValueChanged += new System.EventHandler(this.maxFitAngle_ValueChanged);
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(162, 438);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "Max fit deg:";
            // 
            // trussCount
            // 
            this.trussCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.trussCount.Location = new System.Drawing.Point(56, 434);
            this.trussCount.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.trussCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.trussCount.Name = "trussCount";
            this.trussCount.Size = new System.Drawing.Size(66, 20);
            this.trussCount.TabIndex = 20;
            this.trussCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.trussCount.ValueChanged += new System.EventHandler(this.trussCount_ValueChanged);
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(13, 436);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(38, 13);
            this.label8.TabIndex = 19;
            this.label8.Text = "Count:";
            // 
            // calculatedValues
            // 
            this.calculatedValues.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.calculatedValues.Location = new System.Drawing.Point(253, 350);
            this.calculatedValues.Name = "calculatedValues";
            this.calculatedValues.Size = new System.Drawing.Size(30, 20);
            this.calculatedValues.TabIndex = 18;
            this.calculatedValues.Text = "?";
            this.calculatedValues.UseVisualStyleBackColor = true;
            this.calculatedValues.Click += new System.EventHandler(this.calculatedValues_Click);
            // 
            // effectivePoleClass
            // 
            this.effectivePoleClass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.effectivePoleClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.effectivePoleClass.FormattingEnabled = true;
            this.effectivePoleClass.Location = new System.Drawing.Point(56, 460);
            this.effectivePoleClass.Name = "effectivePoleClass";
            this.effectivePoleClass.Size = new System.Drawing.Size(66, 21);
            this.effectivePoleClass.TabIndex = 17;
            this.effectivePoleClass.DropDown += new System.EventHandler(this.effectivePoleClass_DropDown);
            this.effectivePoleClass.SelectedIndexChanged += new System.EventHandler(this.effectivePoleClass_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(13, 463);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 13);
            this.label6.TabIndex = 16;
            this.label6.Text = "Class:";
            // 
            // trussInfo
            // 
            this.trussInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.trussInfo.Location = new System.Drawing.Point(161, 350);
            this.trussInfo.Name = "trussInfo";
            this.trussInfo.Size = new System.Drawing.Size(86, 20);
            this.trussInfo.TabIndex = 15;
            this.trussInfo.Text = "Available Trusses";
            this.trussInfo.UseVisualStyleBackColor = true;
            this.trussInfo.Click += new System.EventHandler(this.trussesInfo_Click);
            // 
            // autoSelectTruss
            // 
            this.autoSelectTruss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.autoSelectTruss.Location = new System.Drawing.Point(178, 380);
            this.autoSelectTruss.Name = "autoSelectTruss";
            this.autoSelectTruss.Size = new System.Drawing.Size(37, 20);
            this.autoSelectTruss.TabIndex = 14;
            this.autoSelectTruss.Text = "Auto";
            this.autoSelectTruss.UseVisualStyleBackColor = true;
            this.autoSelectTruss.Click += new System.EventHandler(this.autoSelectTruss_Click);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(6, 352);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(127, 16);
            this.label5.TabIndex = 13;
            this.label5.Text = "Truss Information";
            // 
            // runReport
            // 
            this.runReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.runReport.Location = new System.Drawing.Point(29, 548);
            this.runReport.Name = "runReport";
            this.runReport.Size = new System.Drawing.Size(254, 25);
            this.runReport.TabIndex = 12;
            this.runReport.Text = "ET Truss Report";
            this.runReport.UseVisualStyleBackColor = true;
            this.runReport.Click += new System.EventHandler(this.runReport_Click);
            // 
            // applyToPole
            // 
            this.applyToPole.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.applyToPole.Location = new System.Drawing.Point(29, 490);
            this.applyToPole.Name = "applyToPole";
            this.applyToPole.Size = new System.Drawing.Size(254, 25);
            this.applyToPole.TabIndex = 11;
            this.applyToPole.Text = "Apply ET Truss to Pole";
            this.applyToPole.UseVisualStyleBackColor = true;
            this.applyToPole.Click += new System.EventHandler(this.applyToPole_Click);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(130, 409);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(28, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Feet";
            // 
            // trussLength
            // 
            this.trussLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.trussLength.Location = new System.Drawing.Point(56, 407);
            this.trussLength.Name = "trussLength";
            this.trussLength.Size = new System.Drawing.Size(66, 20);
            this.trussLength.TabIndex = 9;
            this.trussLength.ValueChanged += new System.EventHandler(this.trussLength_ValueChanged);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 409);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Length:";
            // 
            // selectedTruss
            // 
            this.selectedTruss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectedTruss.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectedTruss.FormattingEnabled = true;
            this.selectedTruss.Location = new System.Drawing.Point(56, 380);
            this.selectedTruss.Name = "selectedTruss";
            this.selectedTruss.Size = new System.Drawing.Size(116, 21);
            this.selectedTruss.TabIndex = 5;
            this.selectedTruss.SelectedIndexChanged += new System.EventHandler(this.selectedTruss_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 383);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(30, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Size:";
            // 
            // zedGraphControl1
            // 
            this.zedGraphControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphControl1.Location = new System.Drawing.Point(0, 0);
            this.zedGraphControl1.Name = "zedGraphControl1";
            this.zedGraphControl1.ScrollGrace = 0D;
            this.zedGraphControl1.ScrollMaxX = 0D;
            this.zedGraphControl1.ScrollMaxY = 0D;
            this.zedGraphControl1.ScrollMaxY2 = 0D;
            this.zedGraphControl1.ScrollMinX = 0D;
            this.zedGraphControl1.ScrollMinY = 0D;
            this.zedGraphControl1.ScrollMinY2 = 0D;
            this.zedGraphControl1.Size = new System.Drawing.Size(612, 584);
            this.zedGraphControl1.TabIndex = 0;
            // 
            // ET_Truss_Selector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(923, 584);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(939, 623);
            this.Name = "ET_Truss_Selector";
            this.Text = "Galrovik ET Truss Selector";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ET_Truss_Selector_FormClosed);
            this.Load += new System.EventHandler(this.ET_Truss_Selector_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.maxFitAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trussCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trussLength)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private ZedGraph.ZedGraphControl zedGraphControl1;
        private System.Windows.Forms.ComboBox selectedTruss;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown trussLength;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button runReport;
        private System.Windows.Forms.Button applyToPole;
        private System.Windows.Forms.Button trussInfo;
        private System.Windows.Forms.Button autoSelectTruss;
        private System.Windows.Forms.ComboBox effectivePoleClass;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button calculatedValues;
        public System.Windows.Forms.NumericUpDown trussCount;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown maxFitAngle;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox allowDoubleTrusses;
        private System.Windows.Forms.Button button1;
    }
}
