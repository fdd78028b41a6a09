using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNex
{
    /// <summary>
    /// A track bar with two thumbs that pick a sub-range of TotalMinimum..TotalMaximum. Dragging a
    /// thumb raises RangeChanging; releasing the mouse raises RangeChanged.
    /// </summary>
    public class RangeTrackBar : UserControl
    {
        public enum RangeBarOrientation { horizontal, vertical }
        public enum TopBottomOrientation { top, bottom, both }

        public delegate void RangeChangedEventHandler(object sender, EventArgs e);
        public event RangeChangedEventHandler RangeChanged;
        public event RangeChangedEventHandler RangeChanging;

        private double cTotalMinimum = 0, cTotalMaximum = 10, cRangeMinimum = 0, cRangeMaximum = 10;
        private int cDivisionNum = 10, cHeightOfTick = 6, cHeightOfMark = 24, cHeightOfBar = 8;
        private RangeBarOrientation cOrientation = RangeBarOrientation.horizontal;
        private TopBottomOrientation cScaleOrientation = TopBottomOrientation.bottom;
        private Color cInnerColor = Color.LightGreen;
        private int cMoving = 0; // 0 none, 1 PosL thumb, 2 PosR thumb

        public RangeTrackBar()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Each setter clamps straight away, so order matters: set TotalMinimum and TotalMaximum
        /// before RangeMinimum and RangeMaximum, or the range is cut to the old total.
        /// </summary>
        public double TotalMinimum { get { return cTotalMinimum; } set { cTotalMinimum = value; ClampRange(); Invalidate(); } }
        public double TotalMaximum { get { return cTotalMaximum; } set { cTotalMaximum = value; ClampRange(); Invalidate(); } }
        public double RangeMinimum { get { return cRangeMinimum; } set { cRangeMinimum = value; ClampRange(); Invalidate(); } }
        public double RangeMaximum { get { return cRangeMaximum; } set { cRangeMaximum = value; ClampRange(); Invalidate(); } }
        /// <summary>
        /// At least 1, because OnPaint divides by it when spacing the ticks.
        /// </summary>
        public int DivisionNum { get { return cDivisionNum; } set { cDivisionNum = Math.Max(1, value); Invalidate(); } }
        public int HeightOfTick { get { return cHeightOfTick; } set { cHeightOfTick = value; Invalidate(); } }
        public int HeightOfMark { get { return cHeightOfMark; } set { cHeightOfMark = value; Invalidate(); } }
        public int HeightOfBar { get { return cHeightOfBar; } set { cHeightOfBar = value; Invalidate(); } }
        public RangeBarOrientation Orientation { get { return cOrientation; } set { cOrientation = value; Invalidate(); } }
        public TopBottomOrientation ScaleOrientation { get { return cScaleOrientation; } set { cScaleOrientation = value; Invalidate(); } }
        public Color InnerColor { get { return cInnerColor; } set { cInnerColor = value; Invalidate(); } }

        /// <summary>
        /// Pixel position of the first thumb along the bar: the left thumb (RangeMinimum) when
        /// horizontal, the upper thumb (RangeMaximum) when vertical, where the total maximum is at
        /// the top.
        /// </summary>
        public int PosL { get { return cOrientation == RangeBarOrientation.vertical ? ValueToPixel(cRangeMaximum) : ValueToPixel(cRangeMinimum); } }

        /// <summary>
        /// Pixel position of the second thumb: RangeMaximum when horizontal, the lower thumb
        /// (RangeMinimum) when vertical.
        /// </summary>
        public int PosR { get { return cOrientation == RangeBarOrientation.vertical ? ValueToPixel(cRangeMinimum) : ValueToPixel(cRangeMaximum); } }

        private int Length { get { return cOrientation == RangeBarOrientation.vertical ? ClientSize.Height : ClientSize.Width; } }
        private int Margin0 { get { return cHeightOfBar; } }

        /// <summary>
        /// Keeps TotalMinimum &lt;= RangeMinimum &lt;= RangeMaximum &lt;= TotalMaximum. A
        /// RangeMinimum above RangeMaximum drags the maximum up: with total 0..10 and range 2..5,
        /// setting RangeMinimum to 7 gives 7..7.
        /// </summary>
        private void ClampRange()
        {
            if (cTotalMaximum < cTotalMinimum) cTotalMaximum = cTotalMinimum;
            cRangeMinimum = Math.Max(cTotalMinimum, Math.Min(cTotalMaximum, cRangeMinimum));
            cRangeMaximum = Math.Max(cRangeMinimum, Math.Min(cTotalMaximum, cRangeMaximum));
        }

        /// <summary>
        /// A zero span returns 0 instead of dividing by zero, so every value maps to the first end.
        /// </summary>
        private double Fraction(double pValue)
        {
            double lSpan = cTotalMaximum - cTotalMinimum;
            return lSpan <= 0 ? 0 : (pValue - cTotalMinimum) / lSpan;
        }

        /// <summary>
        /// With width 100 and a bar of 8, usable is 84, so value 5 of 0..10 lands at 8 + 42 = 50.
        /// Vertical flips it so the maximum is at the top.
        /// </summary>
        private int ValueToPixel(double pValue)
        {
            // At least 1, so a control narrower than both margins still gives a position and
            // PixelToValue never divides by zero.
            int lUsable = Math.Max(1, Length - 2 * Margin0);
            double f = Fraction(pValue);
            if (cOrientation == RangeBarOrientation.vertical) f = 1 - f;
            return Margin0 + (int)Math.Round(f * lUsable);
        }

        private double PixelToValue(int pPixel)
        {
            int lUsable = Math.Max(1, Length - 2 * Margin0);
            // Clamped to 0..1, so dragging past either end stops at TotalMinimum or TotalMaximum.
            double f = Math.Max(0, Math.Min(1, (pPixel - Margin0) / (double)lUsable));
            if (cOrientation == RangeBarOrientation.vertical) f = 1 - f;
            return cTotalMinimum + f * (cTotalMaximum - cTotalMinimum);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            bool lVert = cOrientation == RangeBarOrientation.vertical;
            int lThick = lVert ? ClientSize.Width : ClientSize.Height;
            int lBarOff = (lThick - cHeightOfBar) / 2;
            int l1 = Math.Min(PosL, PosR), l2 = Math.Max(PosL, PosR);
            Rectangle lBar = lVert ? new Rectangle(lBarOff, Margin0, cHeightOfBar, Length - 2 * Margin0) : new Rectangle(Margin0, lBarOff, Length - 2 * Margin0, cHeightOfBar);
            Rectangle lInner = lVert ? new Rectangle(lBarOff, l1, cHeightOfBar, l2 - l1) : new Rectangle(l1, lBarOff, l2 - l1, cHeightOfBar);
            g.FillRectangle(Brushes.White, lBar);
            using (SolidBrush b = new SolidBrush(cInnerColor)) g.FillRectangle(b, lInner);
            g.DrawRectangle(Pens.Gray, lBar);
            int lUsable = Length - 2 * Margin0;
            for (int i = 0; i <= cDivisionNum; i++)
            {
                // With usable 84 and 10 divisions, ticks fall every 8.4 px, rounded per tick so
                // the last lands exactly on the far end.
                int p = Margin0 + (int)Math.Round(i * lUsable / (double)cDivisionNum);
                // Only top puts the ticks at the top or left edge; any other value puts them at
                // the bottom or right edge.
                int t0 = cScaleOrientation == TopBottomOrientation.top ? 0 : lThick - cHeightOfTick;
                if (lVert) g.DrawLine(Pens.DimGray, t0, p, t0 + cHeightOfTick, p);
                else g.DrawLine(Pens.DimGray, p, t0, p, t0 + cHeightOfTick);
            }
            foreach (int lPos in new int[] { PosL, PosR })
            {
                int lMark = Math.Min(cHeightOfMark, lThick);
                int lOff = (lThick - lMark) / 2;
                // The thumb is 6 px across, centred on its position, and never thicker than the
                // control.
                Rectangle lThumb = lVert ? new Rectangle(lOff, lPos - 3, lMark - 1, 6) : new Rectangle(lPos - 3, lOff, 6, lMark - 1);
                g.FillRectangle(SystemBrushes.Control, lThumb);
                g.DrawRectangle(Pens.Black, lThumb);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            int lPos = cOrientation == RangeBarOrientation.vertical ? e.Y : e.X;
            // Picks the nearer thumb; a tie goes to the first thumb.
            cMoving = Math.Abs(lPos - PosL) <= Math.Abs(lPos - PosR) ? 1 : 2;
            // When both thumbs sit on one pixel, the side of the click decides, so they can be
            // pulled apart either way.
            if (PosL == PosR) cMoving = lPos < PosL ? 1 : 2;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (cMoving == 0) return;
            double v = PixelToValue(cOrientation == RangeBarOrientation.vertical ? e.Y : e.X);
            // Horizontal, the second thumb moves the maximum; vertical, the first thumb does,
            // since the maximum is on top.
            bool lMovesMax = (cMoving == 1) == (cOrientation == RangeBarOrientation.vertical);
            // Clamped against the other bound so the thumbs never cross; v is already inside the
            // total range.
            if (lMovesMax) cRangeMaximum = Math.Max(cRangeMinimum, v);
            else cRangeMinimum = Math.Min(cRangeMaximum, v);
            Invalidate();
            // Raised on every move while dragging, even when the value did not change.
            if (RangeChanging != null) RangeChanging(this, EventArgs.Empty);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // RangeChanged fires on every mouse-up, including one that moved no thumb.
            cMoving = 0;
            if (RangeChanged != null) RangeChanged(this, EventArgs.Empty);
        }
    }
}
