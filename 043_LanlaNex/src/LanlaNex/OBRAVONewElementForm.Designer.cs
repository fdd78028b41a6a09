namespace LanlaNex
{
	partial class PPLNewElementForm
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		private OBRAVOTreeBase obravoTreeBase1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageAttrValues;
		private System.Windows.Forms.TabPage tabPageMaster;
		private System.Windows.Forms.TabPage tabPageUser;
		private System.Windows.Forms.TabPage tabPageInventory;
		private OBRAVOGridPanel corvusGridPanel1;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OBRAVONewElementForm));
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageMaster = new System.Windows.Forms.TabPage();
			this.obravoTreeBase1 = new OBRAVOTreeBase();
			this.tabPageUser = new System.Windows.Forms.TabPage();
			this.tabPageInventory = new System.Windows.Forms.TabPage();
			this.tabPageAttrValues = new System.Windows.Forms.TabPage();
			this.corvusGridPanel1 = new OBRAVOGridPanel();
			this.tabControl1.SuspendLayout();
			this.tabPageMaster.SuspendLayout();
			this.tabPageAttrValues.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.Location = new System.Drawing.Point(194, 371);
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
			this.buttonCancel.Location = new System.Drawing.Point(268, 371);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(95, 40);
			this.buttonCancel.TabIndex = 19;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPageMaster);
			this.tabControl1.Controls.Add(this.tabPageUser);
			this.tabControl1.Controls.Add(this.tabPageInventory);
			this.tabControl1.Controls.Add(this.tabPageAttrValues);
			this.tabControl1.Location = new System.Drawing.Point(12, 12);
			this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = new System.Drawing.Point(0, 0);
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(353, 356);
			this.tabControl1.TabIndex = 22;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPageMaster
			// 
			this.tabPageMaster.Controls.Add(this.obravoTreeBase1);
			this.tabPageMaster.Location = new System.Drawing.Point(4, 22);
			this.tabPageMaster.Name = "tabPageMaster";
			this.tabPageMaster.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageMaster.Size = new System.Drawing.Size(345, 330);
			this.tabPageMaster.TabIndex = 1;
			this.tabPageMaster.Text = "Master Catalog";
			this.tabPageMaster.UseVisualStyleBackColor = true;
			// 
			// obravoTreeBase1
			// 
			this.obravoTreeBase1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.obravoTreeBase1.Location = new System.Drawing.Point(3, 3);
			this.obravoTreeBase1.Name = "obravoTreeBase1";
			this.obravoTreeBase1.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("obravoTreeBase1.SelectedNodes")));
			this.obravoTreeBase1.Size = new System.Drawing.Size(339, 324);
			this.obravoTreeBase1.TabIndex = 0;
			this.obravoTreeBase1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.obravoTreeBase1_AfterSelect);
			this.obravoTreeBase1.MouseLeave += new System.EventHandler(this.obravoTreeBase1_MouseLeave);
			this.obravoTreeBase1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.obravoTreeBase1_MouseMove);
			// 
			// tabPageUser
			// 
			this.tabPageUser.Location = new System.Drawing.Point(4, 22);
			this.tabPageUser.Name = "tabPageUser";
			this.tabPageUser.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageUser.Size = new System.Drawing.Size(345, 330);
			this.tabPageUser.TabIndex = 2;
			this.tabPageUser.Text = "User Catalog";
			this.tabPageUser.UseVisualStyleBackColor = true;
			// 
			// tabPageInventory
			// 
			this.tabPageInventory.Location = new System.Drawing.Point(4, 22);
			this.tabPageInventory.Name = "tabPageInventory";
			this.tabPageInventory.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageInventory.Size = new System.Drawing.Size(345, 330);
			this.tabPageInventory.TabIndex = 3;
			this.tabPageInventory.Text = "Inventory";
			this.tabPageInventory.UseVisualStyleBackColor = true;
			// 
			// tabPageAttrValues
			// 
			this.tabPageAttrValues.AutoScroll = true;
			this.tabPageAttrValues.AutoScrollMinSize = new System.Drawing.Size(100, 100);
			this.tabPageAttrValues.Controls.Add(this.corvusGridPanel1);
			this.tabPageAttrValues.Location = new System.Drawing.Point(4, 22);
			this.tabPageAttrValues.Margin = new System.Windows.Forms.Padding(0);
			this.tabPageAttrValues.Name = "tabPageAttrValues";
			this.tabPageAttrValues.Size = new System.Drawing.Size(345, 330);
			this.tabPageAttrValues.TabIndex = 0;
			this.tabPageAttrValues.Text = "Attribute Values";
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
			this.corvusGridPanel1.Size = new System.Drawing.Size(339, 325);
			this.corvusGridPanel1.TabIndex = 4;
			// 
			// OBRAVONewElementForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(375, 417);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OBRAVONewElementForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Create New Item";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OBRAVONewElementForm_FormClosed);
			this.Load += new System.EventHandler(this.OBRAVONewElementForm_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPageMaster.ResumeLayout(false);
			this.tabPageAttrValues.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
