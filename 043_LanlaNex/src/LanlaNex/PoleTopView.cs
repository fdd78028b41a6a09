using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// The top (overhead) view of the loaded pole: each element drawn along its real-world angle
    /// (0 up, clockwise), spans, guys and anchors long, equipment short. With angle filtering on,
    /// a left drag sweeps the wedge of angles that the other views show (gFilterAngle is its
    /// middle, gFilterRange its width) and a right click clears it. The reference angle picked in
    /// the inventory is drawn as a dashed ray.
    /// </summary>
    public class PoleTopView : UserControl
    {
        public static bool gAngleFilteringEnabled = false;
        public static double gFilterAngle = 0;
        public static double gFilterRange = 2 * Math.PI;
        public static double gReferenceAngleRad = double.NaN;

        public PPLMain cOBRAVOMain;
        private double cDragStart = double.NaN;
        private double cDragEnd = double.NaN;

        public PoleTopView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
        }

        public void ResetFilter()
        {
            gFilterAngle = 0;
            gFilterRange = 2 * Math.PI;
            cDragStart = cDragEnd = double.NaN;
            Invalidate();
        }

        /// <summary>
        /// The 3D camera moved: redraw the camera's bearing marker.
        /// </summary>
        public void CompassHasChanged()
        {
            Invalidate();
        }

        private PointF Centre { get { return new PointF(ClientSize.Width / 2f, ClientSize.Height / 2f); } }
        private float Radius { get { return Math.Max(10, Math.Min(ClientSize.Width, ClientSize.Height) / 2f - 20); } }

        private PointF AtAngle(double pAngle, double pRadius)
        {
            PointF c = Centre;
            return new PointF(c.X + (float)(pRadius * Math.Sin(pAngle)), c.Y - (float)(pRadius * Math.Cos(pAngle)));
        }

        private double AngleOf(Point p)
        {
            PointF c = Centre;
            double a = Math.Atan2(p.X - c.X, c.Y - p.Y);
            return a < 0 ? a + 2 * Math.PI : a;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!gAngleFilteringEnabled) return;
            if (e.Button == MouseButtons.Left)
                cDragStart = cDragEnd = AngleOf(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (double.IsNaN(cDragStart) || e.Button != MouseButtons.Left) return;
            cDragEnd = AngleOf(e.Location);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!gAngleFilteringEnabled) return;
            if (e.Button == MouseButtons.Right)
            {
                ResetFilter();
            }
            else if (e.Button == MouseButtons.Left && !double.IsNaN(cDragStart))
            {
                // The wedge is swept clockwise from where the drag began; a click with no sweep
                // leaves the filter as it was.
                double lSweep = cDragEnd - cDragStart;
                if (lSweep < 0) lSweep += 2 * Math.PI;
                if (lSweep > 0.01)
                {
                    gFilterRange = lSweep;
                    gFilterAngle = cDragStart + lSweep / 2;
                    if (gFilterAngle >= 2 * Math.PI) gFilterAngle -= 2 * Math.PI;
                }
                cDragStart = cDragEnd = double.NaN;
                Invalidate();
            }
            else return;
            if (cOBRAVOMain != null) cOBRAVOMain.Rebuild3DDisplay();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            PointF c = Centre;
            float r = Radius;
            g.DrawEllipse(Pens.LightGray, c.X - r, c.Y - r, 2 * r, 2 * r);
            g.DrawString("N", Font, Brushes.Gray, c.X - 4, c.Y - r - 16);
            if (gAngleFilteringEnabled && gFilterRange < 2 * Math.PI)
            {
                using (SolidBrush b = new SolidBrush(Color.FromArgb(60, Color.SteelBlue)))
                    g.FillPie(b, c.X - r, c.Y - r, 2 * r, 2 * r, (float)((gFilterAngle - gFilterRange / 2) * 180 / Math.PI) - 90, (float)(gFilterRange * 180 / Math.PI));
            }
            if (!double.IsNaN(cDragStart))
            {
                double lSweep = cDragEnd - cDragStart;
                if (lSweep < 0) lSweep += 2 * Math.PI;
                using (Pen p = new Pen(Color.SteelBlue) { DashStyle = DashStyle.Dash })
                    g.DrawPie(p, c.X - r, c.Y - r, 2 * r, 2 * r, (float)(cDragStart * 180 / Math.PI) - 90, (float)(lSweep * 180 / Math.PI));
            }
            if (!double.IsNaN(gReferenceAngleRad))
            {
                using (Pen p = new Pen(Color.Green, 1.5f) { DashStyle = DashStyle.Dash })
                    g.DrawLine(p, c, AtAngle(gReferenceAngleRad, r));
            }
            PPLPole lPole = cOBRAVOMain != null ? cOBRAVOMain.GetPole() : null;
            if (lPole != null)
            {
                foreach (PPLElement lElem in lPole.GetElementList())
                {
                    if (lElem == lPole) continue;
                    double a;
                    try { a = lElem.GetRealWorldCoordinateA(); }
                    catch { continue; }
                    if (double.IsNaN(a)) continue;
                    bool lLong = lElem is PPLSpan || lElem is PPLGuyBrace || lElem is PPLAnchor;
                    bool lFiltered = gAngleFilteringEnabled && PPLPole.AbsoluteAngleDifference(a, gFilterAngle) > gFilterRange / 2;
                    Color lColor = lFiltered ? Color.LightGray : (lElem is PPLSpan ? Color.Blue : lElem is PPLGuyBrace || lElem is PPLAnchor ? Color.DarkGreen : Color.DarkRed);
                    using (Pen p = new Pen(lColor, lLong ? 1.5f : 3f))
                        g.DrawLine(p, AtAngle(a, 8), AtAngle(a, lLong ? r : r / 3));
                    if (lLong)
                        using (SolidBrush b = new SolidBrush(lColor))
                            g.DrawString(lElem.DisplayedName(), Font, b, AtAngle(a, r * 0.7));
                }
            }
            g.FillEllipse(Brushes.SaddleBrown, c.X - 8, c.Y - 8, 16, 16);
            try
            {
                DrawCameraBearing(g);
            }
            catch (Exception ex)
            {
                // The 3D view's camera is not available everywhere (no WPF under Mono).
                OBRAVOMain.LogException(ex);
            }
        }

        private void DrawCameraBearing(Graphics g)
        {
            if (cOBRAVOMain == null || cOBRAVOMain.c3DView == null) return;
            System.Windows.Media.Media3D.ProjectionCamera cam = cOBRAVOMain.c3DView.pole3Dview1.cViewport3D.Camera as System.Windows.Media.Media3D.ProjectionCamera;
            if (cam == null) return;
            // The camera's X and Z are the plan position (the 3D view is Y-up); its bearing from
            // the pole is shown as a small eye on the rim.
            double a = Math.Atan2(cam.Position.X, -cam.Position.Z);
            PointF p = AtAngle(a, Radius + 8);
            g.FillEllipse(Brushes.Orange, p.X - 5, p.Y - 5, 10, 10);
            g.DrawEllipse(Pens.Black, p.X - 5, p.Y - 5, 10, 10);
        }
    }
}
