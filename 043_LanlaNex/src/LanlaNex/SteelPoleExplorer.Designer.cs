namespace LanlaNex
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using ZedGraph;
    using Label = System.Windows.Forms.Label;

    public partial class SteelPoleExplorer
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SteelPoleExplorer));
            this.label1 = new System.Windows.Forms.Label();
            this.numberOfFaces = new System.Windows.Forms.TextBox();
            this.initialAngle = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.radiusInches = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.thicknessInches = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.status = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.apothemInInches = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.zedGraphControl1 = new ZedGraph.ZedGraphControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Number of Faces:";
            // 
            // numberOfFaces
            // 
            this.numberOfFaces.Location = new System.Drawing.Point(104, 4);
            this.numberOfFaces.Name = "numberOfFaces";
            this.numberOfFaces.Size = new System.Drawing.Size(80, 20);
            this.numberOfFaces.TabIndex = 1;
            this.numberOfFaces.Text = "8";
            // 
            // initialAngle
            // 
            this.initialAngle.Location = new System.Drawing.Point(283, 4);
            this.initialAngle.Name = "initialAngle";
            this.initialAngle.Size = new System.Drawing.Size(80, 20);
            this.initialAngle.TabIndex = 3;
            this.initialAngle.Text = "0.0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(190, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Initial Angle Deg:";
            // 
            // radiusInches
            // 
            this.radiusInches.Location = new System.Drawing.Point(464, 4);
            this.radiusInches.Name = "radiusInches";
            this.radiusInches.Size = new System.Drawing.Size(80, 20);
            this.radiusInches.TabIndex = 5;
            this.radiusInches.Text = "12.0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(369, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Radius in Inches:";
            // 
            // thicknessInches
            // 
            this.thicknessInches.Location = new System.Drawing.Point(645, 4);
            this.thicknessInches.Name = "thicknessInches";
            this.thicknessInches.Size = new System.Drawing.Size(80, 20);
            this.thicknessInches.TabIndex = 7;
            this.thicknessInches.Text = "1.0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(554, 7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(94, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Thickness Inches:";
            // 
            // status
            // 
            this.status.Location = new System.Drawing.Point(53, 28);
            this.status.Name = "status";
            this.status.ReadOnly = true;
            this.status.Size = new System.Drawing.Size(310, 20);
            this.status.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 31);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Status:";
            // 
            // apothemInInches
            // 
            this.apothemInInches.Location = new System.Drawing.Point(464, 28);
            this.apothemInInches.Name = "apothemInInches";
            this.apothemInInches.ReadOnly = true;
            this.apothemInInches.Size = new System.Drawing.Size(80, 20);
            this.apothemInInches.TabIndex = 13;
            this.apothemInInches.Text = "Unset";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(406, 31);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(52, 13);
            this.label6.TabIndex = 12;
            this.label6.Text = "Apothem:";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(4, 53);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.zedGraphControl1);
            this.splitContainer1.Size = new System.Drawing.Size(732, 243);
            this.splitContainer1.SplitterDistance = 244;
            this.splitContainer1.TabIndex = 14;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(244, 243);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // zedGraphControl1
            // 
            this.zedGraphControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zedGraphControl1.Location = new System.Drawing.Point(0, 0);
            this.zedGraphControl1.Name = "zedGraphControl1";
            this.zedGraphControl1.ScrollGrace = 0;
            this.zedGraphControl1.ScrollMaxX = 0;
            this.zedGraphControl1.ScrollMaxY = 0;
            this.zedGraphControl1.ScrollMaxY2 = 0;
            this.zedGraphControl1.ScrollMinX = 0;
            this.zedGraphControl1.ScrollMinY = 0;
            this.zedGraphControl1.ScrollMinY2 = 0;
            this.zedGraphControl1.Size = new System.Drawing.Size(484, 243);
            this.zedGraphControl1.TabIndex = 0;
            // 
            // SteelPoleExplorer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(738, 300);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.apothemInInches);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.status);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.thicknessInches);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.radiusInches);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.initialAngle);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numberOfFaces);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(746, 334);
            this.Name = "SteelPoleExplorer";
            this.ShowInTaskbar = false;
            this.Text = "SteelPoleExplorer";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label label1;
        private TextBox numberOfFaces;
        private TextBox initialAngle;
        private Label label2;
        private TextBox radiusInches;
        private Label label3;
        private TextBox thicknessInches;
        private Label label4;
        private TextBox status;
        private Label label5;
        private TextBox apothemInInches;
        private Label label6;
        private SplitContainer splitContainer1;
        private Panel panel1;
        private ZedGraphControl zedGraphControl1;
    }
}
