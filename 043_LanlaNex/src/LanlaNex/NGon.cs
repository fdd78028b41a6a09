using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// A regular polygon section of a steel pole: FacesCount flat faces whose corners lie on
    /// RadiusInInches, the first corner at AngleInRadians, with a wall of ThicknessInInches.
    /// </summary>
    public class NGon
    {
        public int cFacesCount = 12;
        public double cAngleInRadians = 0;
        public double cRadiusInInches = 10;
        public double cThicknessInInches = 0.25;

        public double AngleInRadians { get { return cAngleInRadians; } set { cAngleInRadians = value; } }
        public double RadiusInInches { get { return cRadiusInInches; } set { cRadiusInInches = value; } }
        public double ThicknessInInches { get { return cThicknessInInches; } set { cThicknessInInches = value; } }

        public int FacesCount
        {
            get { return cFacesCount; }
            set { cFacesCount = value; }
        }

        /// <summary>
        /// Distance from the centre to the middle of a face: R cos(pi / n); 12 faces of radius 10
        /// give 9.66.
        /// </summary>
        public double Apothem
        {
            get { return RadiusInInches * Math.Cos(Math.PI / cFacesCount); }
        }

        /// <summary>
        /// Distance from the centre to the outline along the direction pAngle: the apothem over the
        /// cosine of the angle from the middle of the face that direction crosses.
        /// </summary>
        public double RadiusAtAngle(double pAngle)
        {
            double lFace = 2 * Math.PI / cFacesCount;
            double lRel = (pAngle - AngleInRadians) % lFace;
            if (lRel < 0) lRel += lFace;
            return Apothem / Math.Cos(lRel - lFace / 2);
        }

        private PointF[] Corners(PointF pCentre, double pRadius)
        {
            PointF[] lPoints = new PointF[cFacesCount];
            for (int i = 0; i < cFacesCount; i++)
            {
                double a = AngleInRadians + i * 2 * Math.PI / cFacesCount;
                lPoints[i] = new PointF(pCentre.X + (float)(pRadius * Math.Cos(a)), pCentre.Y - (float)(pRadius * Math.Sin(a)));
            }
            return lPoints;
        }

        /// <summary>
        /// Draws the section scaled to fill pRect: the outer outline, the wall in gray and the
        /// inscribed circle of the apothem.
        /// </summary>
        public void Render(Rectangle pRect, PaintEventArgs e)
        {
            if (RadiusInInches <= 0 || cFacesCount < 3) return;
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            PointF lCentre = new PointF(pRect.X + pRect.Width / 2f, pRect.Y + pRect.Height / 2f);
            double lScale = (Math.Min(pRect.Width, pRect.Height) / 2.0 - 4) / RadiusInInches;
            double lInner = Math.Max(0, RadiusInInches - ThicknessInInches / Math.Cos(Math.PI / cFacesCount));
            using (GraphicsPath lPath = new GraphicsPath())
            {
                lPath.AddPolygon(Corners(lCentre, RadiusInInches * lScale));
                if (lInner > 0) lPath.AddPolygon(Corners(lCentre, lInner * lScale));
                g.FillPath(Brushes.LightGray, lPath);
                g.DrawPath(Pens.Black, lPath);
            }
            float r = (float)(Apothem * lScale);
            g.DrawEllipse(Pens.Blue, lCentre.X - r, lCentre.Y - r, 2 * r, 2 * r);
        }
    }
}
