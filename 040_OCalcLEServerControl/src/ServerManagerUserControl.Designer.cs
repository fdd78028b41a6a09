namespace OCalcLE_ServerControl
{
    partial class ServerManagerUserControl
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
            this.connectToServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToServerToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addNewCustomerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editCustomerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setPrimaryUserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setSecondaryUserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.makeActiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeInactiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.editCustomerRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.customersTab = new System.Windows.Forms.TabPage();
            this.customerInfo = new System.Windows.Forms.PropertyGrid();
            this.customersDataGridView = new System.Windows.Forms.DataGridView();
            this.menuStrip4 = new System.Windows.Forms.MenuStrip();
            this.refreshToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.customersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.customerInfoTabControl = new System.Windows.Forms.TabControl();
            this.collectorsTab = new System.Windows.Forms.TabPage();
            this.collectorsGridView = new System.Windows.Forms.DataGridView();
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.refreshToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.addCollectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addNewCollectorToCustomerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectExitingCollectorFromAnotherCustomerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editCollectorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateCollectorInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetPasswordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectsTab = new System.Windows.Forms.TabPage();
            this.projectsGridView = new System.Windows.Forms.DataGridView();
            this.menuStrip3 = new System.Windows.Forms.MenuStrip();
            this.refreshToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inactiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.assignCollectorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.schemaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.schemaManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewActiveSchemaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.analysesTab = new System.Windows.Forms.TabPage();
            this.filterToolStrip = new System.Windows.Forms.ToolStrip();
            this.analysesGridView = new System.Windows.Forms.DataGridView();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.getAnalysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reviewAnalysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.analysisLocationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.analysisContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.associatedImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collectedDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.customersTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customersDataGridView)).BeginInit();
            this.menuStrip4.SuspendLayout();
            this.customerInfoTabControl.SuspendLayout();
            this.collectorsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.collectorsGridView)).BeginInit();
            this.menuStrip2.SuspendLayout();
            this.projectsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.projectsGridView)).BeginInit();
            this.menuStrip3.SuspendLayout();
            this.analysesTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.analysesGridView)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // connectToServerToolStripMenuItem
            // 
            this.connectToServerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToServerToolStripMenuItem1});
            this.connectToServerToolStripMenuItem.Name = "connectToServerToolStripMenuItem";
            this.connectToServerToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
            this.connectToServerToolStripMenuItem.Text = "Server";
            // 
            // connectToServerToolStripMenuItem1
            // 
            this.connectToServerToolStripMenuItem1.Name = "connectToServerToolStripMenuItem1";
            this.connectToServerToolStripMenuItem1.Size = new System.Drawing.Size(170, 22);
            this.connectToServerToolStripMenuItem1.Text = "Connect To Server";
            // 
            // addNewCustomerToolStripMenuItem
            // 
            this.addNewCustomerToolStripMenuItem.Name = "addNewCustomerToolStripMenuItem";
            this.addNewCustomerToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.addNewCustomerToolStripMenuItem.Text = "Add New Customer";
            this.addNewCustomerToolStripMenuItem.Click += new System.EventHandler(this.addNewCustomerToolStripMenuItem_Click);
            // 
            // editCustomerToolStripMenuItem
            // 
            this.editCustomerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setPrimaryUserToolStripMenuItem,
            this.setSecondaryUserToolStripMenuItem,
            this.toolStripMenuItem1,
            this.makeActiveToolStripMenuItem,
            this.makeInactiveToolStripMenuItem,
            this.toolStripMenuItem2,
            this.editCustomerRecordToolStripMenuItem});
            this.editCustomerToolStripMenuItem.Name = "editCustomerToolStripMenuItem";
            this.editCustomerToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.editCustomerToolStripMenuItem.Text = "Edit Customer";
            this.editCustomerToolStripMenuItem.DropDownOpening += new System.EventHandler(this.editCustomerToolStripMenuItem_DropDownOpening);
            // 
            // setPrimaryUserToolStripMenuItem
            // 
            this.setPrimaryUserToolStripMenuItem.Name = "setPrimaryUserToolStripMenuItem";
            this.setPrimaryUserToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.setPrimaryUserToolStripMenuItem.Text = "Set Primary User";
            // 
            // setSecondaryUserToolStripMenuItem
            // 
            this.setSecondaryUserToolStripMenuItem.Name = "setSecondaryUserToolStripMenuItem";
            this.setSecondaryUserToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.setSecondaryUserToolStripMenuItem.Text = "Set Secondary User";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(186, 6);
            // 
            // makeActiveToolStripMenuItem
            // 
            this.makeActiveToolStripMenuItem.Name = "makeActiveToolStripMenuItem";
            this.makeActiveToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.makeActiveToolStripMenuItem.Text = "Make Active";
            // 
            // makeInactiveToolStripMenuItem
            // 
            this.makeInactiveToolStripMenuItem.Name = "makeInactiveToolStripMenuItem";
            this.makeInactiveToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.makeInactiveToolStripMenuItem.Text = "Make Inactive";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(186, 6);
            // 
            // editCustomerRecordToolStripMenuItem
            // 
            this.editCustomerRecordToolStripMenuItem.Name = "editCustomerRecordToolStripMenuItem";
            this.editCustomerRecordToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.editCustomerRecordToolStripMenuItem.Text = "Edit Customer Record";
            this.editCustomerRecordToolStripMenuItem.Click += new System.EventHandler(this.editCustomerRecordToolStripMenuItem_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.customerInfoTabControl);
            this.splitContainer1.Size = new System.Drawing.Size(921, 641);
            this.splitContainer1.SplitterDistance = 307;
            this.splitContainer1.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.customersTab);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(307, 641);
            this.tabControl1.TabIndex = 0;
            // 
            // customersTab
            // 
            this.customersTab.Controls.Add(this.customerInfo);
            this.customersTab.Controls.Add(this.customersDataGridView);
            this.customersTab.Controls.Add(this.menuStrip4);
            this.customersTab.Location = new System.Drawing.Point(4, 22);
            this.customersTab.Name = "customersTab";
            this.customersTab.Padding = new System.Windows.Forms.Padding(3);
            this.customersTab.Size = new System.Drawing.Size(299, 615);
            this.customersTab.TabIndex = 0;
            this.customersTab.Text = "Customers";
            this.customersTab.UseVisualStyleBackColor = true;
            // 
            // customerInfo
            // 
            this.customerInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.customerInfo.CommandsVisibleIfAvailable = false;
            this.customerInfo.HelpVisible = false;
            this.customerInfo.Location = new System.Drawing.Point(0, 411);
            this.customerInfo.Name = "customerInfo";
            this.customerInfo.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.customerInfo.Size = new System.Drawing.Size(296, 203);
            this.customerInfo.TabIndex = 1;
            this.customerInfo.ToolbarVisible = false;
            // 
            // customersDataGridView
            // 
            this.customersDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.customersDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.customersDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.customersDataGridView.Location = new System.Drawing.Point(3, 34);
            this.customersDataGridView.Name = "customersDataGridView";
            this.customersDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.customersDataGridView.Size = new System.Drawing.Size(293, 371);
            this.customersDataGridView.TabIndex = 0;
            this.customersDataGridView.SelectionChanged += new System.EventHandler(this.customersDataGridView_SelectionChanged);
            // 
            // menuStrip4
            // 
            this.menuStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem3,
            this.customersToolStripMenuItem});
            this.menuStrip4.Location = new System.Drawing.Point(3, 3);
            this.menuStrip4.Name = "menuStrip4";
            this.menuStrip4.Size = new System.Drawing.Size(293, 24);
            this.menuStrip4.TabIndex = 2;
            this.menuStrip4.Text = "menuStrip4";
            // 
            // refreshToolStripMenuItem3
            // 
            this.refreshToolStripMenuItem3.Name = "refreshToolStripMenuItem3";
            this.refreshToolStripMenuItem3.Size = new System.Drawing.Size(58, 20);
            this.refreshToolStripMenuItem3.Text = "Refresh";
            this.refreshToolStripMenuItem3.Click += new System.EventHandler(this.refreshToolStripMenuItem3_Click);
            // 
            // customersToolStripMenuItem
            // 
            this.customersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addNewCustomerToolStripMenuItem,
            this.editCustomerToolStripMenuItem});
            this.customersToolStripMenuItem.Name = "customersToolStripMenuItem";
            this.customersToolStripMenuItem.Size = new System.Drawing.Size(76, 20);
            this.customersToolStripMenuItem.Text = "Customers";
            // 
            // customerInfoTabControl
            // 
            this.customerInfoTabControl.Controls.Add(this.collectorsTab);
            this.customerInfoTabControl.Controls.Add(this.projectsTab);
            this.customerInfoTabControl.Controls.Add(this.analysesTab);
            this.customerInfoTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customerInfoTabControl.Location = new System.Drawing.Point(0, 0);
            this.customerInfoTabControl.Name = "customerInfoTabControl";
            this.customerInfoTabControl.SelectedIndex = 0;
            this.customerInfoTabControl.Size = new System.Drawing.Size(610, 641);
            this.customerInfoTabControl.TabIndex = 0;
            // 
            // collectorsTab
            // 
            this.collectorsTab.Controls.Add(this.collectorsGridView);
            this.collectorsTab.Controls.Add(this.menuStrip2);
            this.collectorsTab.Location = new System.Drawing.Point(4, 22);
            this.collectorsTab.Name = "collectorsTab";
            this.collectorsTab.Padding = new System.Windows.Forms.Padding(3);
            this.collectorsTab.Size = new System.Drawing.Size(602, 615);
            this.collectorsTab.TabIndex = 0;
            this.collectorsTab.Text = "Collectors";
            this.collectorsTab.UseVisualStyleBackColor = true;
            // 
            // collectorsGridView
            // 
            this.collectorsGridView.AllowUserToAddRows = false;
            this.collectorsGridView.AllowUserToDeleteRows = false;
            this.collectorsGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.collectorsGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.collectorsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.collectorsGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.collectorsGridView.Location = new System.Drawing.Point(3, 27);
            this.collectorsGridView.Name = "collectorsGridView";
            this.collectorsGridView.ReadOnly = true;
            this.collectorsGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.collectorsGridView.Size = new System.Drawing.Size(596, 585);
            this.collectorsGridView.TabIndex = 0;
            // 
            // menuStrip2
            // 
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem2,
            this.addCollectorToolStripMenuItem,
            this.editCollectorToolStripMenuItem});
            this.menuStrip2.Location = new System.Drawing.Point(3, 3);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Size = new System.Drawing.Size(596, 24);
            this.menuStrip2.TabIndex = 1;
            this.menuStrip2.Text = "menuStrip2";
            // 
            // refreshToolStripMenuItem2
            // 
            this.refreshToolStripMenuItem2.Name = "refreshToolStripMenuItem2";
            this.refreshToolStripMenuItem2.Size = new System.Drawing.Size(58, 20);
            this.refreshToolStripMenuItem2.Text = "Refresh";
            this.refreshToolStripMenuItem2.Click += new System.EventHandler(this.refreshToolStripMenuItem2_Click);
            // 
            // addCollectorToolStripMenuItem
            // 
            this.addCollectorToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addNewCollectorToCustomerToolStripMenuItem,
            this.selectExitingCollectorFromAnotherCustomerToolStripMenuItem});
            this.addCollectorToolStripMenuItem.Name = "addCollectorToolStripMenuItem";
            this.addCollectorToolStripMenuItem.Size = new System.Drawing.Size(92, 20);
            this.addCollectorToolStripMenuItem.Text = "Add Collector";
            // 
            // addNewCollectorToCustomerToolStripMenuItem
            // 
            this.addNewCollectorToCustomerToolStripMenuItem.Name = "addNewCollectorToCustomerToolStripMenuItem";
            this.addNewCollectorToCustomerToolStripMenuItem.Size = new System.Drawing.Size(324, 22);
            this.addNewCollectorToCustomerToolStripMenuItem.Text = "Add New Collector to Customer";
            this.addNewCollectorToCustomerToolStripMenuItem.Click += new System.EventHandler(this.addNewCollectorToCustomerToolStripMenuItem_Click);
            // 
            // selectExitingCollectorFromAnotherCustomerToolStripMenuItem
            // 
            this.selectExitingCollectorFromAnotherCustomerToolStripMenuItem.Name = "selectExitingCollectorFromAnotherCustomerToolStripMenuItem";
            this.selectExitingCollectorFromAnotherCustomerToolStripMenuItem.Size = new System.Drawing.Size(324, 22);
            this.selectExitingCollectorFromAnotherCustomerToolStripMenuItem.Text = "Select Exiting Collector from Another Customer";
            this.selectExitingCollectorFromAnotherCustomerToolStripMenuItem.Click += new System.EventHandler(this.selectExitingCollectorFromAnotherCustomerToolStripMenuItem_Click);
            // 
            // editCollectorToolStripMenuItem
            // 
            this.editCollectorToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.updateCollectorInfoToolStripMenuItem,
            this.resetPasswordToolStripMenuItem});
            this.editCollectorToolStripMenuItem.Name = "editCollectorToolStripMenuItem";
            this.editCollectorToolStripMenuItem.Size = new System.Drawing.Size(90, 20);
            this.editCollectorToolStripMenuItem.Text = "Edit Collector";
            this.editCollectorToolStripMenuItem.DropDownOpening += new System.EventHandler(this.editCollectorToolStripMenuItem_DropDownOpening);
            // 
            // updateCollectorInfoToolStripMenuItem
            // 
            this.updateCollectorInfoToolStripMenuItem.Name = "updateCollectorInfoToolStripMenuItem";
            this.updateCollectorInfoToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.updateCollectorInfoToolStripMenuItem.Text = "Update Collector Info";
            this.updateCollectorInfoToolStripMenuItem.Click += new System.EventHandler(this.updateCollectorInfoToolStripMenuItem_Click);
            // 
            // resetPasswordToolStripMenuItem
            // 
            this.resetPasswordToolStripMenuItem.Name = "resetPasswordToolStripMenuItem";
            this.resetPasswordToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.resetPasswordToolStripMenuItem.Text = "Reset Password";
            this.resetPasswordToolStripMenuItem.Click += new System.EventHandler(this.resetPasswordToolStripMenuItem_Click);
            // 
            // projectsTab
            // 
            this.projectsTab.Controls.Add(this.projectsGridView);
            this.projectsTab.Controls.Add(this.menuStrip3);
            this.projectsTab.Location = new System.Drawing.Point(4, 22);
            this.projectsTab.Name = "projectsTab";
            this.projectsTab.Padding = new System.Windows.Forms.Padding(3);
            this.projectsTab.Size = new System.Drawing.Size(602, 615);
            this.projectsTab.TabIndex = 1;
            this.projectsTab.Text = "Projects";
            this.projectsTab.UseVisualStyleBackColor = true;
            // 
            // projectsGridView
            // 
            this.projectsGridView.AllowUserToAddRows = false;
            this.projectsGridView.AllowUserToDeleteRows = false;
            this.projectsGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.projectsGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.projectsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.projectsGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectsGridView.Location = new System.Drawing.Point(3, 27);
            this.projectsGridView.Name = "projectsGridView";
            this.projectsGridView.ReadOnly = true;
            this.projectsGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.projectsGridView.Size = new System.Drawing.Size(596, 585);
            this.projectsGridView.TabIndex = 1;
            this.projectsGridView.SelectionChanged += new System.EventHandler(this.projectsGridView_SelectionChanged);
            // 
            // menuStrip3
            // 
            this.menuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem1,
            this.addProjectToolStripMenuItem,
            this.projectStatusToolStripMenuItem,
            this.assignCollectorsToolStripMenuItem,
            this.schemaToolStripMenuItem});
            this.menuStrip3.Location = new System.Drawing.Point(3, 3);
            this.menuStrip3.Name = "menuStrip3";
            this.menuStrip3.Size = new System.Drawing.Size(596, 24);
            this.menuStrip3.TabIndex = 2;
            this.menuStrip3.Text = "menuStrip3";
            // 
            // refreshToolStripMenuItem1
            // 
            this.refreshToolStripMenuItem1.Name = "refreshToolStripMenuItem1";
            this.refreshToolStripMenuItem1.Size = new System.Drawing.Size(58, 20);
            this.refreshToolStripMenuItem1.Text = "Refresh";
            this.refreshToolStripMenuItem1.Click += new System.EventHandler(this.refreshToolStripMenuItem1_Click);
            // 
            // addProjectToolStripMenuItem
            // 
            this.addProjectToolStripMenuItem.Name = "addProjectToolStripMenuItem";
            this.addProjectToolStripMenuItem.Size = new System.Drawing.Size(81, 20);
            this.addProjectToolStripMenuItem.Text = "Add Project";
            this.addProjectToolStripMenuItem.Click += new System.EventHandler(this.addProjectToolStripMenuItem_Click);
            // 
            // projectStatusToolStripMenuItem
            // 
            this.projectStatusToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.activeToolStripMenuItem,
            this.inactiveToolStripMenuItem});
            this.projectStatusToolStripMenuItem.Name = "projectStatusToolStripMenuItem";
            this.projectStatusToolStripMenuItem.Size = new System.Drawing.Size(91, 20);
            this.projectStatusToolStripMenuItem.Text = "Project Status";
            // 
            // activeToolStripMenuItem
            // 
            this.activeToolStripMenuItem.Name = "activeToolStripMenuItem";
            this.activeToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.activeToolStripMenuItem.Text = "Active";
            this.activeToolStripMenuItem.Click += new System.EventHandler(this.activeToolStripMenuItem_Click);
            // 
            // inactiveToolStripMenuItem
            // 
            this.inactiveToolStripMenuItem.Name = "inactiveToolStripMenuItem";
            this.inactiveToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.inactiveToolStripMenuItem.Text = "Inactive";
            this.inactiveToolStripMenuItem.Click += new System.EventHandler(this.inactiveToolStripMenuItem_Click);
            // 
            // assignCollectorsToolStripMenuItem
            // 
            this.assignCollectorsToolStripMenuItem.Name = "assignCollectorsToolStripMenuItem";
            this.assignCollectorsToolStripMenuItem.Size = new System.Drawing.Size(110, 20);
            this.assignCollectorsToolStripMenuItem.Text = "Assign Collectors";
            this.assignCollectorsToolStripMenuItem.Click += new System.EventHandler(this.assignCollectorsToolStripMenuItem_Click);
            // 
            // schemaToolStripMenuItem
            // 
            this.schemaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.schemaManagerToolStripMenuItem,
            this.viewActiveSchemaToolStripMenuItem});
            this.schemaToolStripMenuItem.Name = "schemaToolStripMenuItem";
            this.schemaToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.schemaToolStripMenuItem.Text = "Schema";
            // 
            // schemaManagerToolStripMenuItem
            // 
            this.schemaManagerToolStripMenuItem.Name = "schemaManagerToolStripMenuItem";
            this.schemaManagerToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.schemaManagerToolStripMenuItem.Text = "Schema Manager";
            this.schemaManagerToolStripMenuItem.Click += new System.EventHandler(this.schemaManagerToolStripMenuItem_Click);
            // 
            // viewActiveSchemaToolStripMenuItem
            // 
            this.viewActiveSchemaToolStripMenuItem.Name = "viewActiveSchemaToolStripMenuItem";
            this.viewActiveSchemaToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.viewActiveSchemaToolStripMenuItem.Text = "View Active Schema";
            // 
            // analysesTab
            // 
            this.analysesTab.Controls.Add(this.filterToolStrip);
            this.analysesTab.Controls.Add(this.analysesGridView);
            this.analysesTab.Controls.Add(this.menuStrip1);
            this.analysesTab.Location = new System.Drawing.Point(4, 22);
            this.analysesTab.Name = "analysesTab";
            this.analysesTab.Padding = new System.Windows.Forms.Padding(3);
            this.analysesTab.Size = new System.Drawing.Size(602, 615);
            this.analysesTab.TabIndex = 2;
            this.analysesTab.Text = "Analyses";
            this.analysesTab.UseVisualStyleBackColor = true;
            // 
            // filterToolStrip
            // 
            this.filterToolStrip.Location = new System.Drawing.Point(3, 27);
            this.filterToolStrip.Name = "filterToolStrip";
            this.filterToolStrip.Size = new System.Drawing.Size(596, 25);
            this.filterToolStrip.TabIndex = 2;
            this.filterToolStrip.Text = "toolStrip1";
            // 
            // analysesGridView
            // 
            this.analysesGridView.AllowUserToAddRows = false;
            this.analysesGridView.AllowUserToDeleteRows = false;
            this.analysesGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.analysesGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.analysesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.analysesGridView.Location = new System.Drawing.Point(3, 55);
            this.analysesGridView.Name = "analysesGridView";
            this.analysesGridView.ReadOnly = true;
            this.analysesGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.analysesGridView.Size = new System.Drawing.Size(596, 557);
            this.analysesGridView.TabIndex = 1;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.getAnalysisToolStripMenuItem,
            this.reviewAnalysisToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(3, 3);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(596, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // getAnalysisToolStripMenuItem
            // 
            this.getAnalysisToolStripMenuItem.Name = "getAnalysisToolStripMenuItem";
            this.getAnalysisToolStripMenuItem.Size = new System.Drawing.Size(105, 20);
            this.getAnalysisToolStripMenuItem.Text = "Process Analysis";
            this.getAnalysisToolStripMenuItem.Click += new System.EventHandler(this.getAnalysisToolStripMenuItem_Click);
            // 
            // reviewAnalysisToolStripMenuItem
            // 
            this.reviewAnalysisToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.collectedDataToolStripMenuItem,
            this.analysisLocationToolStripMenuItem,
            this.analysisContentsToolStripMenuItem,
            this.associatedImagesToolStripMenuItem});
            this.reviewAnalysisToolStripMenuItem.Name = "reviewAnalysisToolStripMenuItem";
            this.reviewAnalysisToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.reviewAnalysisToolStripMenuItem.Text = "View";
            // 
            // analysisLocationToolStripMenuItem
            // 
            this.analysisLocationToolStripMenuItem.Name = "analysisLocationToolStripMenuItem";
            this.analysisLocationToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.analysisLocationToolStripMenuItem.Text = "Analysis Location";
            this.analysisLocationToolStripMenuItem.Click += new System.EventHandler(this.analysisLocationToolStripMenuItem_Click);
            // 
            // analysisContentsToolStripMenuItem
            // 
            this.analysisContentsToolStripMenuItem.Name = "analysisContentsToolStripMenuItem";
            this.analysisContentsToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.analysisContentsToolStripMenuItem.Text = "Analysis Contents";
            this.analysisContentsToolStripMenuItem.Click += new System.EventHandler(this.analysisContentsToolStripMenuItem_Click);
            // 
            // associatedImagesToolStripMenuItem
            // 
            this.associatedImagesToolStripMenuItem.Name = "associatedImagesToolStripMenuItem";
            this.associatedImagesToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.associatedImagesToolStripMenuItem.Text = "Associated Images";
            this.associatedImagesToolStripMenuItem.Click += new System.EventHandler(this.associatedImagesToolStripMenuItem_Click);
            // 
            // collectedDataToolStripMenuItem
            // 
            this.collectedDataToolStripMenuItem.Name = "collectedDataToolStripMenuItem";
            this.collectedDataToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.collectedDataToolStripMenuItem.Text = "Collected Data";
            this.collectedDataToolStripMenuItem.Click += new System.EventHandler(this.collectedDataToolStripMenuItem_Click);
            // 
            // ServerManagerUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ServerManagerUserControl";
            this.Size = new System.Drawing.Size(921, 641);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.customersTab.ResumeLayout(false);
            this.customersTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.customersDataGridView)).EndInit();
            this.menuStrip4.ResumeLayout(false);
            this.menuStrip4.PerformLayout();
            this.customerInfoTabControl.ResumeLayout(false);
            this.collectorsTab.ResumeLayout(false);
            this.collectorsTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.collectorsGridView)).EndInit();
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.projectsTab.ResumeLayout(false);
            this.projectsTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.projectsGridView)).EndInit();
            this.menuStrip3.ResumeLayout(false);
            this.menuStrip3.PerformLayout();
            this.analysesTab.ResumeLayout(false);
            this.analysesTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.analysesGridView)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage customersTab;
        private System.Windows.Forms.DataGridView customersDataGridView;
        private System.Windows.Forms.ToolStripMenuItem connectToServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToServerToolStripMenuItem1;
        private System.Windows.Forms.PropertyGrid customerInfo;
        private System.Windows.Forms.ToolStripMenuItem addNewCustomerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editCustomerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setPrimaryUserToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setSecondaryUserToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem makeActiveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem makeInactiveToolStripMenuItem;
        private System.Windows.Forms.TabControl customerInfoTabControl;
        private System.Windows.Forms.TabPage collectorsTab;
        private System.Windows.Forms.DataGridView collectorsGridView;
        private System.Windows.Forms.TabPage projectsTab;
        private System.Windows.Forms.DataGridView projectsGridView;
        private System.Windows.Forms.MenuStrip menuStrip2;
        private System.Windows.Forms.ToolStripMenuItem addCollectorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editCollectorToolStripMenuItem;
        private System.Windows.Forms.MenuStrip menuStrip3;
        private System.Windows.Forms.ToolStripMenuItem addProjectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem projectStatusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inactiveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem assignCollectorsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateCollectorInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetPasswordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addNewCollectorToCustomerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectExitingCollectorFromAnotherCustomerToolStripMenuItem;
        private System.Windows.Forms.MenuStrip menuStrip4;
        private System.Windows.Forms.ToolStripMenuItem customersToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem editCustomerRecordToolStripMenuItem;
        private System.Windows.Forms.TabPage analysesTab;
        private System.Windows.Forms.DataGridView analysesGridView;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem getAnalysisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reviewAnalysisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem schemaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem schemaManagerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem viewActiveSchemaToolStripMenuItem;
        private System.Windows.Forms.ToolStrip filterToolStrip;
        private System.Windows.Forms.ToolStripMenuItem analysisLocationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem analysisContentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem associatedImagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem collectedDataToolStripMenuItem;
    }
}
