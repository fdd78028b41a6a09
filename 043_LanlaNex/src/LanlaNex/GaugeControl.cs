using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// A half-dial gauge of pole capacity use, 0 to 1 across the dial: green up to cAdequate,
    /// yellow to cNearCapacity, orange to cAtCapacity and red beyond, with a needle at Value and
    /// label1 showing the percentage in the colour of its band.
    /// </summary>
    public class GaugeControl : UserControl
    {
        public Label label1;
        public double cAdequate = 0.8;
        public double cNearCapacity = 0.9;
        public double cAtCapacity = 1.0;
        private double cValue = 0;
        private bool cShowNeedle = true;

        public GaugeControl()
        {
            // Painting is all done here, double-buffered; ResizeRedraw repaints the whole dial
            // when the control is resized.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            label1 = new Label();
            label1.Dock = DockStyle.Bottom;
            label1.TextAlign = ContentAlignment.MiddleCenter;
            label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            label1.Height = 20;
            Controls.Add(label1);
            BackColor = Color.White;
        }

        public bool ShowNeedle
        {
            get { return cShowNeedle; }
            set { cShowNeedle = value; Invalidate(); }
        }

        public double Value
        {
            get { return cValue; }
            set
            {
                cValue = value;
                // 0.853 shows as "85.3%".
                label1.Text = (cValue * 100.0).ToString("0.0") + "%";
                label1.BackColor = BandColor(cValue);
                // White text at or above cAtCapacity, where the band colour is red.
                label1.ForeColor = cValue >= cAtCapacity ? Color.White : Color.Black;
                Invalidate();
            }
        }

        private Color BandColor(double pValue)
        {
            if (pValue < cAdequate) return Color.LimeGreen;
            if (pValue < cNearCapacity) return Color.Yellow;
            if (pValue < cAtCapacity) return Color.Orange;
            return Color.Red;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The dial gets the area above the 20-pixel label docked at the bottom.
            Draw(new RectangleF(0, 0, ClientSize.Width, ClientSize.Height - label1.Height), e.Graphics);
        }

        /// <summary>
        /// Draws the dial into pRect (also used for the saved capacity image). The dial runs from
        /// 180 degrees (0) clockwise to 0 degrees (1).
        /// </summary>
        public void Draw(RectangleF pRect, Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // A half dial needs only half the width but the full height, less a 6-pixel margin:
            // 200 x 100 gives min(100, 100) - 6 = 94.
            float lRadius = Math.Min(pRect.Width / 2f, pRect.Height) - 6;
            // Too small to draw rings and ticks, so nothing is drawn.
            if (lRadius <= 4) return;
            PointF lCentre = new PointF(pRect.X + pRect.Width / 2f, pRect.Bottom - 4);
            RectangleF lArc = new RectangleF(lCentre.X - lRadius, lCentre.Y - lRadius, 2 * lRadius, 2 * lRadius);
            // Thresholds are capped at 1, so bands past full scale collapse to nothing and the
            // skip below drops them, as it does any band whose stops are out of order.
            double[] lStops = { 0, Math.Min(1, cAdequate), Math.Min(1, cNearCapacity), Math.Min(1, cAtCapacity), 1 };
            Color[] lColors = { Color.LimeGreen, Color.Yellow, Color.Orange, Color.Red };
            float lWidth = Math.Max(4, lRadius / 5);
            for (int i = 0; i < 4; i++)
            {
                if (lStops[i + 1] <= lStops[i]) continue;
                // Inset by half the pen width so the stroke stays inside lArc; angles run
                // clockwise from 180, so green with cAdequate 0.8 spans 180 to 324 degrees.
                using (Pen p = new Pen(lColors[i], lWidth))
                    g.DrawArc(p, lArc.X + lWidth / 2, lArc.Y + lWidth / 2, lArc.Width - lWidth, lArc.Height - lWidth, 180f + (float)(lStops[i] * 180), (float)((lStops[i + 1] - lStops[i]) * 180));
            }
            g.DrawArc(Pens.Gray, lArc, 180, 180);
            for (int i = 0; i <= 10; i++)
            {
                // Eleven ticks, one per tenth: i = 0 points left, i = 10 right; y is subtracted
                // because screen y grows downwards.
                double a = Math.PI * (1 - i / 10.0);
                float c = (float)Math.Cos(a), s = (float)Math.Sin(a);
                g.DrawLine(Pens.Black, lCentre.X + c * (lRadius - lWidth - 6), lCentre.Y - s * (lRadius - lWidth - 6), lCentre.X + c * (lRadius - lWidth), lCentre.Y - s * (lRadius - lWidth));
            }
            if (cShowNeedle)
            {
                // Clamped to 0..1, so an overloaded pole pins the needle at the right end while
                // the label still shows the full percentage.
                double a = Math.PI * (1 - Math.Max(0, Math.Min(1, cValue)));
                using (Pen p = new Pen(Color.Black, 3))
                {
                    p.EndCap = LineCap.ArrowAnchor;
                    g.DrawLine(p, lCentre, new PointF(lCentre.X + (float)Math.Cos(a) * (lRadius - lWidth - 2), lCentre.Y - (float)Math.Sin(a) * (lRadius - lWidth - 2)));
                }
                g.FillEllipse(Brushes.Black, lCentre.X - 5, lCentre.Y - 5, 10, 10);
            }
        }
    }
}
