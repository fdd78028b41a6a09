namespace OCalcMeasure
{
    partial class OCalcMeasureForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OCalcMeasureForm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.selectImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectPPLXFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.printReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyViewportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownButtonEdit = new System.Windows.Forms.ToolStripDropDownButton();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.defaultFontSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultColorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.descriptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetDescriptionsSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoNextDescriptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDropDownHelp = new System.Windows.Forms.ToolStripDropDownButton();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.imagePathToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listView1 = new System.Windows.Forms.ListView();
            this.listView2 = new System.Windows.Forms.ListView();
            this.corvusImageWrapper1 = new CorvusImageWrapper();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.toolStripDropDownButtonEdit,
            this.toolStripDropDownHelp});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(252, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetToolStripMenuItem,
            this.loadToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.toolStripMenuItem3,
            this.selectImagesToolStripMenuItem,
            this.selectPPLXFileToolStripMenuItem,
            this.toolStripMenuItem4,
            this.printReportToolStripMenuItem,
            this.copyDataToolStripMenuItem,
            this.copyImageToolStripMenuItem,
            this.copyViewportToolStripMenuItem});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(38, 22);
            this.toolStripDropDownButton1.Text = "&File";
            // 
            // resetToolStripMenuItem
            // 
            this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
            this.resetToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.resetToolStripMenuItem.Text = "&New";
            this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetToolStripMenuItem_Click);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.loadToolStripMenuItem.Text = "&Load";
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(170, 6);
            // 
            // selectImagesToolStripMenuItem
            // 
            this.selectImagesToolStripMenuItem.Name = "selectImagesToolStripMenuItem";
            this.selectImagesToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.selectImagesToolStripMenuItem.Text = "Select Images";
            this.selectImagesToolStripMenuItem.Click += new System.EventHandler(this.selectImagesToolStripMenuItem_Click);
            // 
            // selectPPLXFileToolStripMenuItem
            // 
            this.selectPPLXFileToolStripMenuItem.Name = "selectPPLXFileToolStripMenuItem";
            this.selectPPLXFileToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.selectPPLXFileToolStripMenuItem.Text = "Select PPLX file";
            this.selectPPLXFileToolStripMenuItem.Click += new System.EventHandler(this.selectPPLXFileToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(170, 6);
            // 
            // printReportToolStripMenuItem
            // 
            this.printReportToolStripMenuItem.Name = "printReportToolStripMenuItem";
            this.printReportToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.printReportToolStripMenuItem.Text = "View / Print Report";
            this.printReportToolStripMenuItem.Click += new System.EventHandler(this.printReportToolStripMenuItem_Click);
            // 
            // copyDataToolStripMenuItem
            // 
            this.copyDataToolStripMenuItem.Name = "copyDataToolStripMenuItem";
            this.copyDataToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.copyDataToolStripMenuItem.Text = "Copy Data";
            // 
            // copyImageToolStripMenuItem
            // 
            this.copyImageToolStripMenuItem.Name = "copyImageToolStripMenuItem";
            this.copyImageToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.copyImageToolStripMenuItem.Text = "Copy Image";
            this.copyImageToolStripMenuItem.Click += new System.EventHandler(this.copyImageToolStripMenuItem_Click);
            // 
            // copyViewportToolStripMenuItem
            // 
            this.copyViewportToolStripMenuItem.Name = "copyViewportToolStripMenuItem";
            this.copyViewportToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.copyViewportToolStripMenuItem.Text = "Copy Viewport";
            this.copyViewportToolStripMenuItem.Click += new System.EventHandler(this.copyViewportToolStripMenuItem_Click);
            // 
            // toolStripDropDownButtonEdit
            // 
            this.toolStripDropDownButtonEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButtonEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.toolStripMenuItem2,
            this.defaultFontSizeToolStripMenuItem,
            this.defaultColorToolStripMenuItem,
            this.toolStripMenuItem1,
            this.descriptionsToolStripMenuItem,
            this.resetDescriptionsSetToolStripMenuItem,
            this.autoNextDescriptionsToolStripMenuItem});
            this.toolStripDropDownButtonEdit.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonEdit.Image")));
            this.toolStripDropDownButtonEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonEdit.Name = "toolStripDropDownButtonEdit";
            this.toolStripDropDownButtonEdit.Size = new System.Drawing.Size(40, 22);
            this.toolStripDropDownButtonEdit.Text = "&Edit";
            this.toolStripDropDownButtonEdit.DropDownOpening += new System.EventHandler(this.toolStripDropDownButtonEdit_DropDownOpening);
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.undoToolStripMenuItem.Text = "&Undo";
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(194, 6);
            // 
            // defaultFontSizeToolStripMenuItem
            // 
            this.defaultFontSizeToolStripMenuItem.Name = "defaultFontSizeToolStripMenuItem";
            this.defaultFontSizeToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.defaultFontSizeToolStripMenuItem.Text = "Default Font Size";
            this.defaultFontSizeToolStripMenuItem.Click += new System.EventHandler(this.defaultFontSizeToolStripMenuItem_Click);
            // 
            // defaultColorToolStripMenuItem
            // 
            this.defaultColorToolStripMenuItem.Name = "defaultColorToolStripMenuItem";
            this.defaultColorToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.defaultColorToolStripMenuItem.Text = "Default Color";
            this.defaultColorToolStripMenuItem.Click += new System.EventHandler(this.defaultColorToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(194, 6);
            // 
            // descriptionsToolStripMenuItem
            // 
            this.descriptionsToolStripMenuItem.Name = "descriptionsToolStripMenuItem";
            this.descriptionsToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.descriptionsToolStripMenuItem.Text = "Load Descriptions Set";
            this.descriptionsToolStripMenuItem.Click += new System.EventHandler(this.descriptionsToolStripMenuItem_Click);
            // 
            // resetDescriptionsSetToolStripMenuItem
            // 
            this.resetDescriptionsSetToolStripMenuItem.Name = "resetDescriptionsSetToolStripMenuItem";
            this.resetDescriptionsSetToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.resetDescriptionsSetToolStripMenuItem.Text = "Reset Descriptions Set";
            this.resetDescriptionsSetToolStripMenuItem.Click += new System.EventHandler(this.resetDescriptionsSetToolStripMenuItem_Click);
            // 
            // autoNextDescriptionsToolStripMenuItem
            // 
            this.autoNextDescriptionsToolStripMenuItem.Checked = true;
            this.autoNextDescriptionsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoNextDescriptionsToolStripMenuItem.Name = "autoNextDescriptionsToolStripMenuItem";
            this.autoNextDescriptionsToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.autoNextDescriptionsToolStripMenuItem.Text = "Auto-Next Descriptions";
            this.autoNextDescriptionsToolStripMenuItem.Click += new System.EventHandler(this.autoNextDescriptionsToolStripMenuItem_Click);
            // 
            // toolStripDropDownHelp
            // 
            this.toolStripDropDownHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.toolStripDropDownHelp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownHelp.Image")));
            this.toolStripDropDownHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownHelp.Name = "toolStripDropDownHelp";
            this.toolStripDropDownHelp.Size = new System.Drawing.Size(45, 22);
            this.toolStripDropDownHelp.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.imagePathToolStripStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 620);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1018, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // imagePathToolStripStatusLabel
            // 
            this.imagePathToolStripStatusLabel.Name = "imagePathToolStripStatusLabel";
            this.imagePathToolStripStatusLabel.Size = new System.Drawing.Size(117, 17);
            this.imagePathToolStripStatusLabel.Text = "<No Image Loaded>";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 28);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listView2);
            this.splitContainer1.Size = new System.Drawing.Size(252, 589);
            this.splitContainer1.SplitterDistance = 400;
            this.splitContainer1.TabIndex = 5;
            // 
            // listView1
            // 
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(252, 400);
            this.listView1.TabIndex = 2;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // listView2
            // 
            this.listView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView2.FullRowSelect = true;
            this.listView2.HideSelection = false;
            this.listView2.Location = new System.Drawing.Point(0, 0);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(252, 185);
            this.listView2.TabIndex = 2;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            // 
            // corvusImageWrapper1
            // 
            this.corvusImageWrapper1.AllowDrop = true;
            this.corvusImageWrapper1.AllowReferenceMeasurements = false;
            this.corvusImageWrapper1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.corvusImageWrapper1.cIsIke = false;
            this.corvusImageWrapper1.DrawTaskDecorations = false;
            this.corvusImageWrapper1.EnableTaskNotes = false;
            this.corvusImageWrapper1.Location = new System.Drawing.Point(255, 0);
            this.corvusImageWrapper1.Name = "corvusImageWrapper1";
            this.corvusImageWrapper1.ReadOnly = false;
            this.corvusImageWrapper1.Size = new System.Drawing.Size(763, 617);
            this.corvusImageWrapper1.TabIndex = 4;
            this.corvusImageWrapper1.UseDoubleBuffering = true;
            this.corvusImageWrapper1.DragDrop += new System.Windows.Forms.DragEventHandler(this.corvusImageWrapper1_DragDrop);
            this.corvusImageWrapper1.DragEnter += new System.Windows.Forms.DragEventHandler(this.corvusImageWrapper1_DragEnter);
            // 
            // OCalcMeasureForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1018, 642);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.corvusImageWrapper1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "OCalcMeasureForm";
            this.Text = "O-Calc Measure";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem selectImagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel imagePathToolStripStatusLabel;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonEdit;
        private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyViewportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyImageToolStripMenuItem;
        private CorvusImageWrapper corvusImageWrapper1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.ToolStripMenuItem descriptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoNextDescriptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownHelp;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectPPLXFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem defaultFontSizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defaultColorToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem resetDescriptionsSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
    }
}
