namespace LanlaNex
{
    partial class PoleCapacitySummary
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

        private static void SetupValueBox(System.Windows.Forms.TextBox pBox, string pName, int pX, int pY, int pWidth, int pTabIndex, string pText, bool pVisible)
        {
            pBox.AcceptsReturn = true;
            pBox.BackColor = System.Drawing.SystemColors.Window;
            pBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            pBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            pBox.ForeColor = System.Drawing.SystemColors.WindowText;
            pBox.Location = new System.Drawing.Point(pX, pY);
            pBox.MaxLength = 0;
            pBox.Multiline = true;
            pBox.Name = pName;
            pBox.ReadOnly = true;
            pBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            pBox.Size = new System.Drawing.Size(pWidth, 20);
            pBox.TabIndex = pTabIndex;
            pBox.Text = pText;
            pBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            if (!pVisible)
                pBox.Visible = false;
        }

        private static void SetupCaption(System.Windows.Forms.Label pLabel, string pName, System.Drawing.Color pBackColor, int pX, int pY, int pWidth, int pHeight, int pTabIndex, string pText, System.Drawing.ContentAlignment pAlign)
        {
            pLabel.AutoEllipsis = true;
            pLabel.BackColor = pBackColor;
            pLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            pLabel.Cursor = System.Windows.Forms.Cursors.Default;
            pLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            pLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            pLabel.Location = new System.Drawing.Point(pX, pY);
            pLabel.Name = pName;
            pLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            pLabel.Size = new System.Drawing.Size(pWidth, pHeight);
            pLabel.TabIndex = pTabIndex;
            pLabel.Text = pText;
            pLabel.TextAlign = pAlign;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PercentVerticalLoad = new System.Windows.Forms.TextBox();
            this.PercentAtGL = new System.Windows.Forms.TextBox();
            this.ShearPercent = new System.Windows.Forms.TextBox();
            this.PercentAtMCU = new System.Windows.Forms.TextBox();
            this.BucklingColumnHeight = new System.Windows.Forms.TextBox();
            this.HeightOfMCU = new System.Windows.Forms.TextBox();
            this.WindAngleOfMaxVerticalLoad = new System.Windows.Forms.TextBox();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.HeightOfMaxLoadAtGL = new System.Windows.Forms.TextBox();
            this.ShearHeight = new System.Windows.Forms.TextBox();
            this.WindAngleOfMaxLoadAtGL = new System.Windows.Forms.TextBox();
            this.ShearWindAngle = new System.Windows.Forms.TextBox();
            this.WindAngleOfMaxMCU = new System.Windows.Forms.TextBox();
            this.LoadAngleOfMaxVerticalLoad = new System.Windows.Forms.TextBox();
            this.LoadAngleAtGL = new System.Windows.Forms.TextBox();
            this.ShearLoadAngle = new System.Windows.Forms.TextBox();
            this.LoadAngleAtMCU = new System.Windows.Forms.TextBox();
            this.lblVertical = new System.Windows.Forms.Label();
            this.lblGroundLine = new System.Windows.Forms.Label();
            this.lblBS = new System.Windows.Forms.Label();
            this.lblPercent = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.GuyWireStatus = new PoleCapacitySummary.CapProgressBar();
            this.label3 = new System.Windows.Forms.Label();
            this.MomentAtGL = new System.Windows.Forms.TextBox();
            this.MomentAtMCU = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();

            SetupValueBox(this.PercentVerticalLoad, "PercentVerticalLoad", 70, 131, 52, 37, "3", true);
            SetupValueBox(this.PercentAtGL, "PercentAtGL", 70, 108, 52, 36, "2", true);
            SetupValueBox(this.ShearPercent, "ShearPercent", 70, 108, 52, 36, "2", false);
            SetupValueBox(this.PercentAtMCU, "PercentAtMCU", 70, 85, 52, 35, "1", true);
            SetupValueBox(this.BucklingColumnHeight, "BucklingColumnHeight", 128, 131, 52, 33, "6", true);
            SetupValueBox(this.HeightOfMCU, "HeightOfMCU", 128, 85, 52, 31, "4", true);
            SetupValueBox(this.WindAngleOfMaxVerticalLoad, "WindAngleOfMaxVerticalLoad", 186, 131, 52, 29, "9", true);
            SetupValueBox(this.HeightOfMaxLoadAtGL, "HeightOfMaxLoadAtGL", 128, 108, 52, 32, "5", true);
            SetupValueBox(this.ShearHeight, "ShearHeight", 128, 108, 52, 32, "5", false);
            SetupValueBox(this.WindAngleOfMaxLoadAtGL, "WindAngleOfMaxLoadAtGL", 186, 108, 52, 28, "8", true);
            SetupValueBox(this.ShearWindAngle, "ShearWindAngle", 186, 108, 52, 28, "8", false);
            SetupValueBox(this.WindAngleOfMaxMCU, "WindAngleOfMaxMCU", 186, 85, 52, 27, "7", true);
            SetupValueBox(this.LoadAngleOfMaxVerticalLoad, "LoadAngleOfMaxVerticalLoad", 244, 131, 52, 25, "12", false);
            SetupValueBox(this.LoadAngleAtGL, "LoadAngleAtGL", 244, 108, 52, 24, "11", true);
            SetupValueBox(this.ShearLoadAngle, "ShearLoadAngle", 244, 108, 52, 24, "11", false);
            SetupValueBox(this.LoadAngleAtMCU, "LoadAngleAtMCU", 244, 85, 52, 23, "10", true);

            SetupCaption(this.lblVertical, "lblVertical", System.Drawing.SystemColors.Control, 6, 131, 58, 20, 41, "Buckling", System.Drawing.ContentAlignment.MiddleCenter);
            SetupCaption(this.lblGroundLine, "lblGroundLine", System.Drawing.SystemColors.Control, 6, 108, 58, 20, 40, "GL", System.Drawing.ContentAlignment.MiddleCenter);
            SetupCaption(this.lblBS, "lblBS", System.Drawing.SystemColors.Control, 6, 85, 58, 20, 39, "Max", System.Drawing.ContentAlignment.MiddleCenter);
            SetupCaption(this.lblPercent, "lblPercent", System.Drawing.Color.Transparent, 70, 53, 52, 29, 38, "%", System.Drawing.ContentAlignment.TopCenter);
            SetupCaption(this.Label1, "Label1", System.Drawing.Color.Transparent, 128, 53, 52, 29, 34, "Height", System.Drawing.ContentAlignment.TopCenter);
            SetupCaption(this.Label2, "Label2", System.Drawing.Color.Transparent, 186, 53, 52, 29, 30, " Wind Angle", System.Drawing.ContentAlignment.TopCenter);
            SetupCaption(this.Label4, "Label4", System.Drawing.Color.Transparent, 244, 53, 52, 29, 26, " Load Angle", System.Drawing.ContentAlignment.TopCenter);

            this.GuyWireStatus.BackColor = System.Drawing.SystemColors.Menu;
            this.GuyWireStatus.Cursor = System.Windows.Forms.Cursors.Default;
            this.GuyWireStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GuyWireStatus.ForeColor = System.Drawing.SystemColors.Menu;
            this.GuyWireStatus.Location = new System.Drawing.Point(5, 156);
            this.GuyWireStatus.Name = "GuyWireStatus";
            this.GuyWireStatus.ProgressBarBlockSpace = 0;
            this.GuyWireStatus.ProgressBarBlockWidth = 4;
            this.GuyWireStatus.ProgressBarFillColor = System.Drawing.Color.LightSteelBlue;
            this.GuyWireStatus.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.GuyWireStatus.Size = new System.Drawing.Size(291, 18);
            this.GuyWireStatus.TabIndex = 22;
            this.GuyWireStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            SetupCaption(this.label3, "label3", System.Drawing.SystemColors.Control, 6, 30, 58, 20, 42, "Moment", System.Drawing.ContentAlignment.MiddleCenter);
            SetupValueBox(this.MomentAtGL, "MomentAtGL", 70, 30, 110, 43, "Moment", true);
            SetupValueBox(this.MomentAtMCU, "MomentAtMCU", 186, 30, 110, 45, "Moment", true);
            SetupCaption(this.label5, "label5", System.Drawing.SystemColors.Control, 70, 7, 110, 20, 46, "Groundline", System.Drawing.ContentAlignment.MiddleCenter);
            SetupCaption(this.label6, "label6", System.Drawing.SystemColors.Control, 186, 7, 110, 20, 47, "Max Cap Util", System.Drawing.ContentAlignment.MiddleCenter);

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.MomentAtMCU);
            this.Controls.Add(this.MomentAtGL);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.PercentVerticalLoad);
            this.Controls.Add(this.PercentAtGL);
            this.Controls.Add(this.ShearPercent);
            this.Controls.Add(this.PercentAtMCU);
            this.Controls.Add(this.BucklingColumnHeight);
            this.Controls.Add(this.HeightOfMCU);
            this.Controls.Add(this.WindAngleOfMaxVerticalLoad);
            this.Controls.Add(this.HeightOfMaxLoadAtGL);
            this.Controls.Add(this.ShearHeight);
            this.Controls.Add(this.WindAngleOfMaxLoadAtGL);
            this.Controls.Add(this.ShearWindAngle);
            this.Controls.Add(this.WindAngleOfMaxMCU);
            this.Controls.Add(this.LoadAngleOfMaxVerticalLoad);
            this.Controls.Add(this.LoadAngleAtGL);
            this.Controls.Add(this.ShearLoadAngle);
            this.Controls.Add(this.LoadAngleAtMCU);
            this.Controls.Add(this.lblVertical);
            this.Controls.Add(this.lblGroundLine);
            this.Controls.Add(this.lblBS);
            this.Controls.Add(this.lblPercent);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.GuyWireStatus);
            this.Name = "PoleCapacitySummary";
            this.Size = new System.Drawing.Size(304, 181);
            this.Load += new System.EventHandler(this.PoleCapacitySummary_Load);
            this.Resize += new System.EventHandler(this.PoleCapacitySummary_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.TextBox PercentVerticalLoad;
        public System.Windows.Forms.TextBox PercentAtGL;
        public System.Windows.Forms.TextBox ShearPercent;
        public System.Windows.Forms.TextBox PercentAtMCU;
        public System.Windows.Forms.TextBox BucklingColumnHeight;
        public System.Windows.Forms.TextBox HeightOfMCU;
        public System.Windows.Forms.TextBox WindAngleOfMaxVerticalLoad;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.TextBox HeightOfMaxLoadAtGL;
        public System.Windows.Forms.TextBox ShearHeight;
        public System.Windows.Forms.TextBox WindAngleOfMaxLoadAtGL;
        public System.Windows.Forms.TextBox ShearWindAngle;
        public System.Windows.Forms.TextBox WindAngleOfMaxMCU;
        public System.Windows.Forms.TextBox LoadAngleOfMaxVerticalLoad;
        public System.Windows.Forms.TextBox LoadAngleAtGL;
        public System.Windows.Forms.TextBox ShearLoadAngle;
        public System.Windows.Forms.TextBox LoadAngleAtMCU;
        public System.Windows.Forms.Label lblVertical;
        public System.Windows.Forms.Label lblGroundLine;
        public System.Windows.Forms.Label lblBS;
        public System.Windows.Forms.Label lblPercent;
        public System.Windows.Forms.Label Label1;
        public System.Windows.Forms.Label Label2;
        public System.Windows.Forms.Label Label4;
        public PoleCapacitySummary.CapProgressBar GuyWireStatus;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.TextBox MomentAtGL;
        public System.Windows.Forms.TextBox MomentAtMCU;
        public System.Windows.Forms.Label label5;
        public System.Windows.Forms.Label label6;
    }
}
