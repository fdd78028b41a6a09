namespace LanlaNex
{
    partial class PPLNewWoodPoleForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OBRAVONewWoodPoleForm));
            this.comboBoxTable_No = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxClass = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxLength = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxCircum6ft = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxSpeciesType = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxSpeciesCode = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxModulus = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxElasticity = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxDensity = new System.Windows.Forms.ComboBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tableDescription = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBoxTipCircum = new System.Windows.Forms.ComboBox();
            this.tabControlSelectOptions = new System.Windows.Forms.TabControl();
            this.tabPageMaster = new System.Windows.Forms.TabPage();
            this.obravoTreeBasePoleCatalog = new OBRAVOTreeBase();
            this.tabPageUser = new System.Windows.Forms.TabPage();
            this.obravoTreeBaseUserCatalog = new OBRAVOTreeBase();
            this.tabPageAttrValues = new System.Windows.Forms.TabPage();
            this.corvusGridPanel1 = new OBRAVOGridPanel();
            this.tabPageStandards = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbCapacity = new System.Windows.Forms.TextBox();
            this.lblCapacity = new System.Windows.Forms.Label();
            this.btnPoleSolver = new System.Windows.Forms.Button();
            this.tabControlSelectOptions.SuspendLayout();
            this.tabPageMaster.SuspendLayout();
            this.tabPageUser.SuspendLayout();
            this.tabPageAttrValues.SuspendLayout();
            this.tabPageStandards.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxTable_No
            // 
            this.comboBoxTable_No.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTable_No.Enabled = false;
            this.comboBoxTable_No.FormattingEnabled = true;
            this.comboBoxTable_No.Location = new System.Drawing.Point(105, 34);
            this.comboBoxTable_No.Name = "comboBoxTable_No";
            this.comboBoxTable_No.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTable_No.TabIndex = 0;
            this.comboBoxTable_No.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Table Designation";
            this.label1.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 176);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Pole Class";
            // 
            // comboBoxClass
            // 
            this.comboBoxClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxClass.FormattingEnabled = true;
            this.comboBoxClass.Location = new System.Drawing.Point(121, 173);
            this.comboBoxClass.Name = "comboBoxClass";
            this.comboBoxClass.Size = new System.Drawing.Size(99, 21);
            this.comboBoxClass.TabIndex = 2;
            this.comboBoxClass.SelectedIndexChanged += new System.EventHandler(this.comboBoxClass_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 149);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Pole Length";
            // 
            // comboBoxLength
            // 
            this.comboBoxLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLength.FormattingEnabled = true;
            this.comboBoxLength.Location = new System.Drawing.Point(121, 146);
            this.comboBoxLength.Name = "comboBoxLength";
            this.comboBoxLength.Size = new System.Drawing.Size(99, 21);
            this.comboBoxLength.TabIndex = 4;
            this.comboBoxLength.SelectedIndexChanged += new System.EventHandler(this.comboBoxLength_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(155, 37);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(81, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Circum at 6 feet";
            this.label4.Visible = false;
            // 
            // comboBoxCircum6ft
            // 
            this.comboBoxCircum6ft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCircum6ft.Enabled = false;
            this.comboBoxCircum6ft.FormattingEnabled = true;
            this.comboBoxCircum6ft.Location = new System.Drawing.Point(242, 34);
            this.comboBoxCircum6ft.Name = "comboBoxCircum6ft";
            this.comboBoxCircum6ft.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCircum6ft.TabIndex = 6;
            this.comboBoxCircum6ft.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 122);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Species Type";
            // 
            // comboBoxSpeciesType
            // 
            this.comboBoxSpeciesType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpeciesType.FormattingEnabled = true;
            this.comboBoxSpeciesType.Location = new System.Drawing.Point(121, 119);
            this.comboBoxSpeciesType.Name = "comboBoxSpeciesType";
            this.comboBoxSpeciesType.Size = new System.Drawing.Size(214, 21);
            this.comboBoxSpeciesType.TabIndex = 8;
            this.comboBoxSpeciesType.SelectedIndexChanged += new System.EventHandler(this.comboBoxSpeciesType_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 95);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "Code";
            // 
            // comboBoxSpeciesCode
            // 
            this.comboBoxSpeciesCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpeciesCode.FormattingEnabled = true;
            this.comboBoxSpeciesCode.Location = new System.Drawing.Point(121, 92);
            this.comboBoxSpeciesCode.Name = "comboBoxSpeciesCode";
            this.comboBoxSpeciesCode.Size = new System.Drawing.Size(149, 21);
            this.comboBoxSpeciesCode.TabIndex = 10;
            this.comboBoxSpeciesCode.SelectedIndexChanged += new System.EventHandler(this.comboBoxSpeciesCode_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(209, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 13);
            this.label7.TabIndex = 13;
            this.label7.Text = "Modulus";
            this.label7.Visible = false;
            // 
            // comboBoxModulus
            // 
            this.comboBoxModulus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxModulus.Enabled = false;
            this.comboBoxModulus.FormattingEnabled = true;
            this.comboBoxModulus.Location = new System.Drawing.Point(262, 13);
            this.comboBoxModulus.Name = "comboBoxModulus";
            this.comboBoxModulus.Size = new System.Drawing.Size(44, 21);
            this.comboBoxModulus.TabIndex = 12;
            this.comboBoxModulus.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(105, 16);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(48, 13);
            this.label8.TabIndex = 15;
            this.label8.Text = "Elasticity";
            this.label8.Visible = false;
            // 
            // comboBoxElasticity
            // 
            this.comboBoxElasticity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxElasticity.Enabled = false;
            this.comboBoxElasticity.FormattingEnabled = true;
            this.comboBoxElasticity.Location = new System.Drawing.Point(159, 13);
            this.comboBoxElasticity.Name = "comboBoxElasticity";
            this.comboBoxElasticity.Size = new System.Drawing.Size(44, 21);
            this.comboBoxElasticity.TabIndex = 14;
            this.comboBoxElasticity.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 16);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(42, 13);
            this.label9.TabIndex = 17;
            this.label9.Text = "Density";
            this.label9.Visible = false;
            // 
            // comboBoxDensity
            // 
            this.comboBoxDensity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDensity.Enabled = false;
            this.comboBoxDensity.FormattingEnabled = true;
            this.comboBoxDensity.Location = new System.Drawing.Point(54, 13);
            this.comboBoxDensity.Name = "comboBoxDensity";
            this.comboBoxDensity.Size = new System.Drawing.Size(44, 21);
            this.comboBoxDensity.TabIndex = 16;
            this.comboBoxDensity.Visible = false;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(283, 302);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(66, 40);
            this.buttonOk.TabIndex = 18;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(355, 302);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(95, 40);
            this.buttonCancel.TabIndex = 19;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // tableDescription
            // 
            this.tableDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableDescription.AutoEllipsis = true;
            this.tableDescription.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tableDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableDescription.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tableDescription.Location = new System.Drawing.Point(6, 3);
            this.tableDescription.Name = "tableDescription";
            this.tableDescription.Padding = new System.Windows.Forms.Padding(10);
            this.tableDescription.Size = new System.Drawing.Size(420, 58);
            this.tableDescription.TabIndex = 20;
            this.tableDescription.Text = "Description";
            this.tableDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(312, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(57, 13);
            this.label10.TabIndex = 21;
            this.label10.Text = "Tip Circum";
            this.label10.Visible = false;
            // 
            // comboBoxTipCircum
            // 
            this.comboBoxTipCircum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTipCircum.Enabled = false;
            this.comboBoxTipCircum.FormattingEnabled = true;
            this.comboBoxTipCircum.Location = new System.Drawing.Point(375, 13);
            this.comboBoxTipCircum.Name = "comboBoxTipCircum";
            this.comboBoxTipCircum.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTipCircum.TabIndex = 22;
            this.comboBoxTipCircum.Visible = false;
            // 
            // tabControlSelectOptions
            // 
            this.tabControlSelectOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlSelectOptions.Controls.Add(this.tabPageMaster);
            this.tabControlSelectOptions.Controls.Add(this.tabPageUser);
            this.tabControlSelectOptions.Controls.Add(this.tabPageAttrValues);
            this.tabControlSelectOptions.Controls.Add(this.tabPageStandards);
            this.tabControlSelectOptions.Location = new System.Drawing.Point(12, 12);
            this.tabControlSelectOptions.Name = "tabControlSelectOptions";
            this.tabControlSelectOptions.SelectedIndex = 0;
            this.tabControlSelectOptions.Size = new System.Drawing.Size(438, 284);
            this.tabControlSelectOptions.TabIndex = 23;
            this.tabControlSelectOptions.SelectedIndexChanged += new System.EventHandler(this.tabControlSelectOptions_SelectedIndexChanged);
            // 
            // tabPageMaster
            // 
            this.tabPageMaster.Controls.Add(this.obravoTreeBasePoleCatalog);
            this.tabPageMaster.Location = new System.Drawing.Point(4, 22);
            this.tabPageMaster.Name = "tabPageMaster";
            this.tabPageMaster.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMaster.Size = new System.Drawing.Size(430, 258);
            this.tabPageMaster.TabIndex = 1;
            this.tabPageMaster.Text = "Master Catalog";
            this.tabPageMaster.UseVisualStyleBackColor = true;
            // 
            // obravoTreeBasePoleCatalog
            // 
            this.obravoTreeBasePoleCatalog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.obravoTreeBasePoleCatalog.Location = new System.Drawing.Point(6, 6);
            this.obravoTreeBasePoleCatalog.Name = "obravoTreeBasePoleCatalog";
            this.obravoTreeBasePoleCatalog.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("obravoTreeBasePoleCatalog.SelectedNodes")));
            this.obravoTreeBasePoleCatalog.Size = new System.Drawing.Size(418, 246);
            this.obravoTreeBasePoleCatalog.TabIndex = 0;
            this.obravoTreeBasePoleCatalog.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.obravoTreeBasePoleCatalog_AfterSelect);
            // 
            // tabPageUser
            // 
            this.tabPageUser.Controls.Add(this.obravoTreeBaseUserCatalog);
            this.tabPageUser.Location = new System.Drawing.Point(4, 22);
            this.tabPageUser.Name = "tabPageUser";
            this.tabPageUser.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUser.Size = new System.Drawing.Size(432, 372);
            this.tabPageUser.TabIndex = 2;
            this.tabPageUser.Text = "User Catalog";
            this.tabPageUser.UseVisualStyleBackColor = true;
            // 
            // obravoTreeBaseUserCatalog
            // 
            this.obravoTreeBaseUserCatalog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.obravoTreeBaseUserCatalog.Location = new System.Drawing.Point(6, 6);
            this.obravoTreeBaseUserCatalog.Name = "obravoTreeBaseUserCatalog";
            this.obravoTreeBaseUserCatalog.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("obravoTreeBaseUserCatalog.SelectedNodes")));
            this.obravoTreeBaseUserCatalog.Size = new System.Drawing.Size(420, 360);
            this.obravoTreeBaseUserCatalog.TabIndex = 1;
            this.obravoTreeBaseUserCatalog.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.obravoTreeBaseUserCatalog_AfterSelect);
            // 
            // tabPageAttrValues
            // 
            this.tabPageAttrValues.Controls.Add(this.corvusGridPanel1);
            this.tabPageAttrValues.Location = new System.Drawing.Point(4, 22);
            this.tabPageAttrValues.Name = "tabPageAttrValues";
            this.tabPageAttrValues.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAttrValues.Size = new System.Drawing.Size(432, 372);
            this.tabPageAttrValues.TabIndex = 3;
            this.tabPageAttrValues.Text = "Attr Values";
            this.tabPageAttrValues.UseVisualStyleBackColor = true;
            // 
            // corvusGridPanel1
            // 
            this.corvusGridPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.corvusGridPanel1.AutoScroll = true;
            this.corvusGridPanel1.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.corvusGridPanel1.Location = new System.Drawing.Point(3, 3);
            this.corvusGridPanel1.Name = "corvusGridPanel1";
            this.corvusGridPanel1.Size = new System.Drawing.Size(426, 366);
            this.corvusGridPanel1.TabIndex = 4;
            // 
            // tabPageStandards
            // 
            this.tabPageStandards.Controls.Add(this.tableDescription);
            this.tabPageStandards.Controls.Add(this.comboBoxClass);
            this.tabPageStandards.Controls.Add(this.label2);
            this.tabPageStandards.Controls.Add(this.groupBox1);
            this.tabPageStandards.Controls.Add(this.comboBoxLength);
            this.tabPageStandards.Controls.Add(this.label3);
            this.tabPageStandards.Controls.Add(this.comboBoxSpeciesType);
            this.tabPageStandards.Controls.Add(this.label5);
            this.tabPageStandards.Controls.Add(this.comboBoxSpeciesCode);
            this.tabPageStandards.Controls.Add(this.label6);
            this.tabPageStandards.Location = new System.Drawing.Point(4, 22);
            this.tabPageStandards.Name = "tabPageStandards";
            this.tabPageStandards.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageStandards.Size = new System.Drawing.Size(432, 372);
            this.tabPageStandards.TabIndex = 0;
            this.tabPageStandards.Text = "Standards";
            this.tabPageStandards.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.comboBoxCircum6ft);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.comboBoxTipCircum);
            this.groupBox1.Controls.Add(this.comboBoxTable_No);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.comboBoxDensity);
            this.groupBox1.Controls.Add(this.comboBoxModulus);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.comboBoxElasticity);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Location = new System.Drawing.Point(6, 306);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(426, 60);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Hidden Controls";
            this.groupBox1.Visible = false;
            // 
            // tbCapacity
            // 
            this.tbCapacity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCapacity.Location = new System.Drawing.Point(214, 308);
            this.tbCapacity.Name = "tbCapacity";
            this.tbCapacity.ReadOnly = true;
            this.tbCapacity.Size = new System.Drawing.Size(63, 20);
            this.tbCapacity.TabIndex = 24;
            // 
            // lblCapacity
            // 
            this.lblCapacity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCapacity.AutoSize = true;
            this.lblCapacity.Location = new System.Drawing.Point(108, 311);
            this.lblCapacity.Name = "lblCapacity";
            this.lblCapacity.Size = new System.Drawing.Size(100, 13);
            this.lblCapacity.TabIndex = 26;
            this.lblCapacity.Text = "Estimated Capacity:";
            // 
            // btnPoleSolver
            // 
            this.btnPoleSolver.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPoleSolver.Location = new System.Drawing.Point(4, 302);
            this.btnPoleSolver.Name = "btnPoleSolver";
            this.btnPoleSolver.Size = new System.Drawing.Size(98, 40);
            this.btnPoleSolver.TabIndex = 27;
            this.btnPoleSolver.Text = "Use Pole Solver";
            this.btnPoleSolver.UseVisualStyleBackColor = true;
            this.btnPoleSolver.Click += new System.EventHandler(this.btnPoleSolver_Click);
            // 
            // OBRAVONewWoodPoleForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(462, 349);
            this.Controls.Add(this.btnPoleSolver);
            this.Controls.Add(this.lblCapacity);
            this.Controls.Add(this.tbCapacity);
            this.Controls.Add(this.tabControlSelectOptions);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(478, 341);
            this.Name = "OBRAVONewWoodPoleForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Create New Pole";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OBRAVONewPoleForm_FormClosed);
            this.Load += new System.EventHandler(this.OBRAVONewPoleForm_Load);
            this.tabControlSelectOptions.ResumeLayout(false);
            this.tabPageMaster.ResumeLayout(false);
            this.tabPageUser.ResumeLayout(false);
            this.tabPageAttrValues.ResumeLayout(false);
            this.tabPageStandards.ResumeLayout(false);
            this.tabPageStandards.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.ComboBox comboBoxTable_No;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.ComboBox comboBoxClass;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.ComboBox comboBoxLength;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.ComboBox comboBoxCircum6ft;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.ComboBox comboBoxSpeciesType;
        private System.Windows.Forms.Label label6;
        public System.Windows.Forms.ComboBox comboBoxSpeciesCode;
        private System.Windows.Forms.Label label7;
        public System.Windows.Forms.ComboBox comboBoxModulus;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.ComboBox comboBoxElasticity;
        private System.Windows.Forms.Label label9;
        public System.Windows.Forms.ComboBox comboBoxDensity;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label tableDescription;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.ComboBox comboBoxTipCircum;
        private System.Windows.Forms.TabControl tabControlSelectOptions;
        private System.Windows.Forms.TabPage tabPageStandards;
        private System.Windows.Forms.TabPage tabPageMaster;
        private OBRAVOTreeBase obravoTreeBasePoleCatalog;
        private System.Windows.Forms.TabPage tabPageUser;
        private OBRAVOTreeBase obravoTreeBaseUserCatalog;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox tbCapacity;
        private System.Windows.Forms.Label lblCapacity;
        private System.Windows.Forms.Button btnPoleSolver;
        private OBRAVOGridPanel corvusGridPanel1;
        private System.Windows.Forms.TabPage tabPageAttrValues;
    }
}
