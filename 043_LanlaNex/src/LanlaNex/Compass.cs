using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace LanlaNex
{
    /// <summary>
    /// The compass over the 3D view: shows the camera's bearing, height and field of view, and
    /// moves the camera of its parent view. A left drag orbits the camera round the pole and
    /// raises or lowers it, a right drag moves it nearer or further, the wheel zooms.
    /// </summary>
    public class Compass : UserControl
    {
        public Pole3Dview cParent;
        public bool cBirdsEye = false;
        private int cBearing = 0, cHeight = 0, cFieldOfView = 0;
        private enum TRACKING { NONE, LEFT, RIGHT }
        private TRACKING cTracking = TRACKING.NONE;
        private System.Drawing.Point cLastMouse;
        private bool cHooked = false;

        public Compass()
        {
            // Double buffering with full repaint on resize keeps the dial from flickering while
            // the camera is dragged.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        private ProjectionCamera Camera
        {
            // This is null when there is no parent, no viewport, or a camera that is not a
            // ProjectionCamera. Every camera method returns early on null.
            get { return (cParent != null && cParent.cViewport3D != null) ? cParent.cViewport3D.Camera as ProjectionCamera : null; }
        }

        public void SetBearing(int pBearing, int pHeight, int pFieldOfView)
        {
            cBearing = pBearing;
            cHeight = pHeight;
            cFieldOfView = pFieldOfView;
            Invalidate();
        }

        /// <summary>
        /// Points the camera back at the pole from where it stands, or straight down from above it
        /// in bird's-eye view.
        /// </summary>
        public void ResetCameraPosition()
        {
            ProjectionCamera cam = Camera;
            cTracking = TRACKING.NONE;
            if (cam == null) return;
            // Clearing the Transform lets the position and directions set below fully define the
            // view.
            cam.Transform = null;
            if (cBirdsEye)
            {
                // Bird's-eye view puts the camera 3000 units above the origin, looking straight
                // down, with screen-up along −Z.
                cam.Position = new Point3D(0, 3000, 0);
                cam.LookDirection = new Vector3D(0, -1, 0);
                cam.UpDirection = new Vector3D(0, 0, -1);
            }
            else
            {
                // The look direction's level part points from the camera back to the vertical axis
                // through the origin. The fixed Y of 100 tilts it up, and the tilt is smaller the
                // further out the camera stands.
                cam.LookDirection = new Vector3D(-cam.Position.X, 100, -cam.Position.Z);
                cam.UpDirection = new Vector3D(0, 1, 0);
            }
        }

        /// <summary>
        /// Turns the camera by pAngleRad round the pole and raises it by pRaiseInches, then
        /// updates the compass.
        /// </summary>
        public void SetCameraPosition(double pAngleRad, double pRaiseInches)
        {
            Orbit(pAngleRad, pRaiseInches);
        }

        public void Spin(double pAngleRad)
        {
            Orbit(pAngleRad, 0);
        }

        private void Orbit(double pAngleRad, double pRaiseInches)
        {
            ProjectionCamera cam = Camera;
            if (cam == null) return;
            if (!cBirdsEye)
            {
                // AxisAngleRotation3D takes degrees. The turn is about the vertical axis through
                // the origin.
                RotateTransform3D lTurn = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 1, 0), pAngleRad * 180 / Math.PI));
                Point3D p = lTurn.Transform(cam.Position);
                Vector3D d = lTurn.Transform(cam.LookDirection);
                // The camera rises while its target stays, so it looks further down.
                cam.Position = new Point3D(p.X, p.Y + pRaiseInches, p.Z);
                // The look point is Position + LookDirection. Raising one and lowering the other
                // by the same amount keeps it fixed, because LookDirection is not normalised here.
                cam.LookDirection = new Vector3D(d.X, d.Y - pRaiseInches, d.Z);
            }
            else
            {
                RotateTransform3D lTurn = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 1, 0), pAngleRad * 180 / Math.PI));
                // In bird's-eye view the camera stays overhead. Only the picture turns, through
                // the up direction.
                cam.UpDirection = lTurn.Transform(cam.UpDirection);
            }
            if (cParent != null) cParent.UpdateCompass();
        }

        /// <summary>
        /// Moves the camera along its line of sight by pFraction of its distance to the pole.
        /// </summary>
        private void Dolly(double pFraction)
        {
            ProjectionCamera cam = Camera;
            if (cam == null) return;
            if (cam is OrthographicCamera)
            {
                OrthographicCamera o = (OrthographicCamera)cam;
                // An orthographic view zooms by narrowing its width, never below 10.
                o.Width = Math.Max(10, o.Width * (1 - pFraction));
            }
            else
            {
                Vector3D d = cam.LookDirection;
                d.Normalize();
                // The step is a share of the level distance to the pole axis, or of the height in
                // bird's-eye view. A fraction of 0.05 at 1000 moves 50 along the line of sight. A
                // negative fraction backs away.
                double lDistance = new Vector3D(cam.Position.X, 0, cam.Position.Z).Length;
                if (cBirdsEye) lDistance = cam.Position.Y;
                cam.Position = cam.Position + d * (lDistance * pFraction);
            }
            if (cParent != null) cParent.UpdateCompass();
        }

        private void Zoom(int pDelta)
        {
            ProjectionCamera cam = Camera;
            if (cam is PerspectiveCamera)
            {
                PerspectiveCamera p = (PerspectiveCamera)cam;
                // One notch (120) narrows the field of view by 5%.
                p.FieldOfView = Math.Max(1, Math.Min(170, p.FieldOfView * (1 - 0.05 * pDelta / 120.0)));
                if (cParent != null) cParent.UpdateCompass();
            }
            else
            {
                // Cameras without a field of view move 5% of their distance per notch instead.
                Dolly(0.05 * pDelta / 120.0);
            }
        }

        public void ExternalMouseWheel(object sender, MouseEventArgs args)
        {
            Zoom(args.Delta);
        }

        public void ExternalMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs args)
        {
            Zoom(args.Delta);
        }

        public void TrackerBall_MouseDown(object sender, MouseEventArgs e)
        {
            // Screen coordinates keep the deltas consistent whether the drag runs over this
            // control or over the WPF viewport.
            cLastMouse = Cursor.Position;
            cTracking = (e.Button == MouseButtons.Right) ? TRACKING.RIGHT : TRACKING.LEFT;
            // The viewport handlers are attached only once. Without the flag, each press would add
            // another pair and every move would be tracked several times.
            if (!cHooked && cParent != null && cParent.cViewport3D != null)
            {
                cParent.cViewport3D.MouseMove += (s, a) => Track(a.LeftButton == System.Windows.Input.MouseButtonState.Pressed || a.RightButton == System.Windows.Input.MouseButtonState.Pressed);
                cParent.cViewport3D.MouseUp += (s, a) => cTracking = TRACKING.NONE;
                cHooked = true;
            }
        }

        public void StartTrackingLeft()
        {
            cTracking = TRACKING.LEFT;
        }

        public void StartTrackingRight()
        {
            cTracking = TRACKING.RIGHT;
        }

        private void Track(bool pPressed)
        {
            if (cTracking == TRACKING.NONE) return;
            // A move with no button down ends the drag, covering a release that happened outside
            // both controls.
            if (!pPressed)
            {
                cTracking = TRACKING.NONE;
                return;
            }
            System.Drawing.Point p = Cursor.Position;
            int dx = p.X - cLastMouse.X, dy = p.Y - cLastMouse.Y;
            cLastMouse = p;
            if (cTracking == TRACKING.LEFT)
                // Half a degree per pixel across, four inches per pixel up or down.
                Orbit(-dx * Math.PI / 360.0, dy * 4.0);
            else
                Dolly(-dy / 200.0);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            TrackerBall_MouseDown(this, e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Track(e.Button != MouseButtons.None);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            cTracking = TRACKING.NONE;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            string lUnits = OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC ? "m" : "ft";
            string lText = cBearing + "\u00B0 " + cHeight + lUnits + (cFieldOfView > 0 ? " " + cFieldOfView + "\u00B0" : "");
            // A control at most 30 pixels high shows only the text line, with no dial.
            if (Height <= 30)
            {
                g.FillRectangle(Brushes.White, ClientRectangle);
                g.DrawString(lText, Font, Brushes.Black, 2, 3);
                return;
            }
            // 16 pixels at the bottom are kept for the text line under the dial.
            int lSize = Math.Min(Width, Height - 16) - 4;
            RectangleF lDial = new RectangleF((Width - lSize) / 2f, 2, lSize, lSize);
            PointF c = new PointF(lDial.X + lSize / 2f, lDial.Y + lSize / 2f);
            g.FillEllipse(Brushes.WhiteSmoke, lDial);
            g.DrawEllipse(Pens.DimGray, lDial);
            // The dial turns with the camera: north sits at the bearing the camera looks from.
            string[] lPoints = { "N", "E", "S", "W" };
            for (int i = 0; i < 4; i++)
            {
                double a = (i * 90 - cBearing) * Math.PI / 180;
                float r = lSize / 2f - 8;
                PointF p = new PointF(c.X + (float)(Math.Sin(a) * r) - 5, c.Y - (float)(Math.Cos(a) * r) - 6);
                g.DrawString(lPoints[i], Font, i == 0 ? Brushes.Red : Brushes.Black, p);
            }
            // The red needle always points straight up from the centre, toward the camera's
            // facing.
            g.DrawLine(Pens.Red, c.X, c.Y, c.X, lDial.Y + 14);
            g.DrawString(lText, Font, Brushes.Black, 2, Height - 15);
        }
    }
}
