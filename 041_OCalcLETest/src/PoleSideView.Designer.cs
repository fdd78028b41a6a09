using System.Drawing;
using System.Windows.Forms;

namespace OCalcLE_Test
{
    partial class PoleSideView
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.ButtonShadow;
            this.DoubleBuffered = true;
            this.Name = "PoleSideView";
            this.Size = new Size(438, 579);
            this.Paint += new PaintEventHandler(this.PoleSideView_Paint);
            this.MouseUp += new MouseEventHandler(this.PoleSideView_MouseUp);
            this.SizeChanged += new System.EventHandler(this.PoleSideView_SizeChanged);
            this.ResumeLayout(false);
        }

        public class GroupLabel
        {
            public PoleSideView.GroupDisplay cDisplayedGroup;
            public Color cOutlineColor;
            public string cLabelText;
            public string cLabelType;
            public PointF cLabelPoint;
            public RectangleF cLabelRect;

            public GroupLabel(PoleSideView.GroupDisplay pDisplayedGroup, string pLabelText, string pLabelType, PointF pLabelPt, Color pOutlineColor)
            {
                cDisplayedGroup = pDisplayedGroup;
                cLabelText = pLabelText;
                cLabelPoint = pLabelPt;
                cLabelType = pLabelType;
                cOutlineColor = pOutlineColor;
            }
        }

        public class Point3D
        {
            public double X;
            public double Y;
            public double Z;

            public Point3D() { }
        }

        private class Line
        {
            public PoleSideView.Point3D p1;
            public PoleSideView.Point3D p2;

            public PointF FlatPoint(int pId, double pLeftOffset, double pTopOffset, double pZoom)
            {
                double ax;
                double ay;

                if (pId == 0)
                {
                    ax = p1.X; ay = -p1.Z;
                }
                else
                {
                    ax = p2.X; ay = -p2.Z;

                }

                ay = ay - pTopOffset;
                ax = ax - pLeftOffset;

                ay = ay / pZoom;
                ax = ax / pZoom;

                return new PointF((float)ax, (float)ay);
            }
        }
    }
}
