/*
 * Builds and draws a top-down picture of a pole. BuildOverheadView walks a PPLElement tree and
 * records each span's direction and length and each transformer or streetlight. ZoomToRectangle
 * fits the longest span into a target rectangle, and Draw paints a compass rose with span lines
 * and equipment dots around that rectangle's centre. The state shared between these steps is
 * cSpans, cEquips, cZoom and cRotationAngle, so the expected order is BuildOverheadView on the
 * root element, then ZoomToRectangle with the rectangle to be drawn, then Draw. Every direction is
 * measured clockwise from screen-up (x = sin, y = −cos), and cRotationAngle is added to each one
 * to turn the whole picture.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanlaNex;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
namespace PoleAttachment_Report
{
    public class PoleTopView : IDisposable
    {
        /// <summary>
        /// Filled by BuildOverheadView in tree order and scanned by ZoomToRectangle for the longest
        /// span; being public, callers can read or change it between building and drawing.
        /// </summary>
        public List<DisplayedSpan> cSpans = new List<DisplayedSpan>();
        public List<DisplayedEquip> cEquips = new List<DisplayedEquip>();
        /// <summary>
        /// Added to every span, equipment and compass angle when drawing, so a positive value turns
        /// the whole picture clockwise on screen.
        /// </summary>
        public double cRotationAngle = 0;//radians
        /// <summary>
        /// Screen pixels per foot of span length. It stays 10 until ZoomToRectangle recalculates
        /// it, and only span lines use it; equipment dots and the compass use fixed or
        /// rectangle-based pixel sizes.
        /// </summary>
        private double cZoom = 10.0;
        private const double TwoPI = Math.PI * 2.0;
        /// <summary>
        /// Length in feet of the longest span, or 10 when there are no spans, as set by
        /// ZoomToRectangle.
        /// </summary>
        private double cRadius = 10;
        /// <summary>
        /// Paints the area outside the circle and the circle's interior, but only when Draw is not
        /// rendering to a bitmap.
        /// </summary>
        private Color BackColor = Color.SkyBlue;
        #region "Dispose"
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only the disposing path does work. Both public lists are cleared, so any caller holding
        /// the same list also sees it empty, and then set to null. Afterwards BuildOverheadView
        /// throws, and Draw stops silently once it reaches cEquips. The finalizer passes false and
        /// so changes nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {

            if (disposing)
            {
                cSpans.Clear();
                cEquips.Clear();

                cSpans = null;
                cEquips = null;
            }
            
        }
        ~PoleTopView()
        {
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// Depth-first walk that appends to cSpans and cEquips. Nothing is cleared first, so
        /// calling it twice on the same tree duplicates every entry. Elements of any other type add
        /// nothing, but their children are still searched.
        /// </summary>
        public void BuildOverheadView(PPLElement pElement)
        {
            if (pElement is PPLSpan)
            {
                try
                {
                    DisplayedSpan lSpan = new DisplayedSpan();
                    lSpan.cRealWorldAngle = pElement.GetRealWorldCoordinateA();
                    // Inches are converted to feet and rounded to one decimal, e.g. 1506 inches /
                    // 12 = 125.5 feet.
                    lSpan.cSpanLength = System.Math.Round(pElement.GetValueDouble("SpanDistanceInInches") / 12, 1);
                    cSpans.Add(lSpan);
                }
                catch
                {
                }
            }
            else if ((pElement is PPLTransformer) || (pElement is PPLStreetlight))
            {
                // If reading an element's angle or Qty throws, the exception is swallowed and that
                // element is left out of the list.
                try
                {
                    DisplayedEquip equip = new DisplayedEquip();
                    equip.cIsStreetlight = pElement is PPLStreetlight;
                    equip.cIsXfr = pElement is PPLTransformer;
                    equip.cRealWorldAngle = pElement.GetRealWorldCoordinateA();
                    // Streetlights keep a count of 1; only transformers read Qty. A Qty of zero or
                    // less still adds the entry, but Draw's per-unit loop then draws no dot for
                    // it.
                    equip.cCount = 1;
                    if (equip.cIsXfr)
                    {
                        equip.cCount = pElement.GetValueInt("Qty");
                    }
                    cEquips.Add(equip);
                }
                catch
                {
                }

            }
            // This loop sits outside both try blocks, so children are still visited when their
            // parent failed to be recorded.
            foreach (PPLElement child in pElement.Children)
            {
                BuildOverheadView(child);
            }
        }
        #region "MATH STUFF"
        /// <summary>
        /// Returns second minus first wrapped into the range −π to π by adding or removing whole
        /// turns. For example, first 0.1 and second 6.2 give 6.1, which is above π, so 6.1 − 2π ≈
        /// −0.18. Values of exactly −π or π are left as they are.
        /// </summary>
        private double DiffAngles(double firstAngle, double secondAngle)
        {
            double diff = secondAngle - firstAngle;
            while (diff < (-Math.PI))
            {
                diff += TwoPI;
            }
            while (diff > (Math.PI))
            {
                diff -= TwoPI;
            }
            return diff;
        }
        #endregion

        /// <summary>
        /// Makes the longest span reach half the rectangle's smaller side. Example: 400×300 with a
        /// longest span of 125 feet gives radius 150 and cZoom 1.2. Draw's circle uses 95% of that
        /// half-side (142.5 px), so the longest span line ends about 7.5 px beyond the drawn
        /// circle.
        /// </summary>
        public void ZoomToRectangle(Rectangle pRectangle)
        {
            if (cSpans.Count > 0)
            {
                cRadius = 0;
                foreach (DisplayedSpan currentSpan in cSpans)
                {
                    if (currentSpan.cSpanLength > cRadius)
                    {
                        cRadius = currentSpan.cSpanLength;
                    }
                }

            }
            else
            {
                cRadius = 10;
            }
            
            // Both operands are int, so halving truncates before the value becomes double, e.g. a
            // 301 px side gives 150.
            double radius = Math.Min(pRectangle.Width, pRectangle.Height) / 2;
            cZoom = radius / cRadius;
        }
        /// <summary>
        /// Rotates by pAngle minus a quarter turn, then translates to pCenter. For example, with
        /// pAngle = π/2, sa = 1 and ca = 0, so the point is only shifted by the centre. Because
        /// screen y grows downward, a positive net angle turns the point clockwise.
        /// </summary>
        private PointF RotatePoint(PointF pPoint, double pAngle, PointF pCenter)
        {
            double sa = Math.Sin(pAngle);
            double ca = Math.Cos(pAngle);
            double pointX = pPoint.X;
            double pointY = pPoint.Y;
            pPoint.X = (float)(sa * pointX + ca * pointY + pCenter.X);
            pPoint.Y = (float)(sa * pointY - ca * pointX + pCenter.Y);
            return pPoint;
        }

        // pAngleInDegrees should be the heading of the object relative to the map, and should be from 0 -> 360
        // larger pDistFromCenter and pLength will draw a longer line pointer
        // pBaseWidth is the width of the base of the pointer
        private void DrawCompassPoint(Graphics pGraphics, PointF pCenter, Color pColor, double pAngleInDegrees,
                                     double pDistFromCenter, double pLength, double pBaseWidth)
        {
            // Adding π/2 cancels the quarter turn taken inside RotatePoint, so a heading of 0
            // points the pointer straight up and 90 points it right.
            double temp = pAngleInDegrees * Math.PI / 180.0;
            temp += (Math.PI / 2.0);
            PointF[] pt = new PointF[3];

            // The base corners sit at ±pBaseWidth, so the base is twice pBaseWidth wide,
            // pDistFromCenter above the centre. The tip is at pDistFromCenter + pLength.
            pt[0] = RotatePoint(new PointF((float)-pBaseWidth, (float)-pDistFromCenter),
                                temp, pCenter);
            pt[1] = RotatePoint(new PointF(0, (float)-(pDistFromCenter + pLength)),
                                temp, pCenter);
            pt[2] = RotatePoint(new PointF((float)pBaseWidth, (float)-pDistFromCenter),
                                temp, pCenter);

            // An alpha of 80 out of 255 keeps the pointers translucent, so overlapping pointers
            // and anything drawn beneath them stay visible.
            using (SolidBrush brshPointer = new SolidBrush(Color.FromArgb(80, pColor)))
            {
                pGraphics.FillPolygon(brshPointer, pt);
            }


        }

        //this function draws our cardinal indicators
        private void DrawCompass(Graphics pGraphics, double pRotationRad, Rectangle pRect)
        {
            double rotationDegrees = pRotationRad * 180 / Math.PI;
            //sets the multiple so we're always rendering the compass at the right size for the rectangle
            //600 is a magic number
            double dFactor = Math.Min(pRect.Width, pRect.Height) / 2 / (double)600;
            PointF ptCenter = new PointF(pRect.X + pRect.Width / 2, pRect.Y + pRect.Height / 2);
            //first draw an arrow showing north
            DrawCompassPoint(pGraphics, ptCenter, Color.Blue, rotationDegrees, 100 * dFactor, 410 * dFactor, 30 * dFactor);

            //draw the corners between each cardinal direction, 180 is because we don't want the 
            //indicators colliding into each other
            for (int i = 45; i < 360; i += 90)
            {
                DrawCompassPoint(pGraphics, ptCenter, Color.LightCoral, i + rotationDegrees, 180 * dFactor, 100 * dFactor, 15 * dFactor);
            }

            //draw the cardinal directions after the center-corners, 100 is because we don't want the 
            //indicators colliding into each other
            for (int i = 90; i < 360; i += 90)
            {
                DrawCompassPoint(pGraphics, ptCenter, Color.Red, i + rotationDegrees, 100 * dFactor, 200 * dFactor, 20 * dFactor);
            }

            // Draws 35 gray ticks from 10 to 350 degrees in outer ring (400 to 440 units from the
            // centre); 0 is not included.
            for (int i = 10; i < 360; i += 10)
            {
                DrawCompassPoint(pGraphics, ptCenter, Color.Gray, i + rotationDegrees, 400 * dFactor, 40 * dFactor, 10 * dFactor);
            }
        }

        /// <summary>
        /// Painting order decides layering: background and outline, rotation line, compass,
        /// streetlights, transformers, other equipment, and span lines last, on top. The whole body
        /// is wrapped in a try whose catch is empty, so an exception ends drawing silently and
        /// leaves whatever was already painted.
        /// </summary>
        public void Draw(Graphics pGraphics, Rectangle pRectangle, bool pToBitmap)
        {
            int dotSize = 14;

            try
            {
                using (Pen poleTipPen = new Pen(System.Drawing.Brushes.Brown, 2))
                {
                    using (Pen spanPen = new Pen(System.Drawing.Brushes.Blue, 4))
                    {
                        using (Pen usedspanPen = new Pen(System.Drawing.Brushes.Gray, 4))
                        {
                            using (Pen xfrPen = new Pen(System.Drawing.Brushes.Cyan, 6))
                            {
                                using (Pen slPen = new Pen(System.Drawing.Brushes.Orange, 1))
                                {
                                    using (Pen savePen = new Pen(System.Drawing.Brushes.LightGray, 4))
                                    {
                                        using (Pen fullPen = new Pen(System.Drawing.Brushes.Pink, 2))
                                        {
                                            using (SolidBrush backBrush = new SolidBrush(this.BackColor))
                                            {
                                                PointF center = new PointF((pRectangle.Left + pRectangle.Right) / 2, (pRectangle.Top + pRectangle.Bottom) / 2);
                                                // Min and the halving are integer operations before
                                                // scaling to 95%, e.g. 400×300 gives 150 * 0.95 =
                                                // 142.5 px.
                                                double radius = Math.Min(pRectangle.Width, pRectangle.Height) / 2 * 0.95;

                                                RectangleF fullRect = new RectangleF((float)(center.X - radius), (float)(center.Y - radius), (float)(radius * 2), (float)(radius * 2));
                                                //fill the rectangle outside the circle
                                                if (!pToBitmap)
                                                {
                                                    // On screen, the rectangle minus a circle one pixel
                                                    // larger than fullRect is painted with the
                                                    // background. When rendering to a bitmap, that area
                                                    // is not touched.
                                                    using (Region itemsToErase = new Region(pRectangle))
                                                    {
                                                        using (GraphicsPath circlePath = new GraphicsPath())
                                                        {
                                                            circlePath.AddEllipse(fullRect.X - 1, fullRect.Y - 1, fullRect.Width + 2, fullRect.Height + 2);

                                                            itemsToErase.Exclude(circlePath);
                                                            pGraphics.FillRegion(backBrush, itemsToErase);
                                                        }
                                                    }
                                                }

                                                // The 4 px outline is stroked centred on the
                                                // circle's edge.
                                                pGraphics.DrawEllipse(savePen, fullRect);

                                                //draw the rotation line
                                                PointF rotPoint = new PointF((float)(radius * Math.Sin(cRotationAngle)), (float)(radius * -Math.Cos(cRotationAngle)));

                                                try
                                                {
                                                    if (!pToBitmap)
                                                    {
                                                        // On screen, this clears the interior one pixel
                                                        // inside the circle, covering part of the outline's
                                                        // inner edge, before anything else is drawn inside.
                                                        pGraphics.FillEllipse(backBrush, fullRect.X + 1, fullRect.Y + 1, fullRect.Width - 2, fullRect.Height - 2);
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                                rotPoint.X += center.X;
                                                rotPoint.Y += center.Y;
                                                pGraphics.DrawLine(savePen, center, rotPoint);

                                                // The compass is sized from pRectangle, not from the
                                                // 95% circle radius used above.
                                                DrawCompass(pGraphics, cRotationAngle, pRectangle);

                                                Rectangle dotRect = new Rectangle((int)(center.X - dotSize / 2), (int)(center.Y - dotSize / 2), dotSize, dotSize);
                                                PointF pt = new PointF(0, 0);

                                                // Equipment is drawn in three separate passes so the
                                                // layering is fixed: streetlights, then
                                                // transformers, then everything else. The offsets
                                                // are fixed pixel distances that ignore cZoom.
                                                if (cEquips.Count > 0)
                                                {
                                                    using (Pen streetLight = new Pen(System.Drawing.Brushes.Gray, 7.5f))
                                                    {
                                                        foreach (DisplayedEquip equip in cEquips)
                                                        {
                                                            if (equip.cIsStreetlight)
                                                            {
                                                                // Each streetlight is a 16 px gray dot centred 32 px
                                                                // out along its direction, joined to the pole centre
                                                                // by a 7.5 px line.
                                                                double distFromCenter = 32;
                                                                pt = new PointF((float)(distFromCenter * Math.Sin(equip.cRealWorldAngle + cRotationAngle)), (float)(distFromCenter * -Math.Cos(equip.cRealWorldAngle + cRotationAngle)));
                                                                pt.X += center.X;
                                                                pt.Y += center.Y;
                                                                distFromCenter = 16;

                                                                pGraphics.FillEllipse(System.Drawing.Brushes.Gray, new RectangleF(pt.X - (float)(distFromCenter / 2.0), pt.Y - (float)(distFromCenter / 2.0), (float)distFromCenter, (float)distFromCenter));
                                                                pGraphics.DrawLine(streetLight, center, pt);
                                                            }
                                                        }
                                                    }

                                                    foreach (DisplayedEquip equip in cEquips)
                                                    {
                                                        if (equip.cIsXfr)
                                                        {
                                                            // Spreads the units around their direction. Qty 2
                                                            // gives +36° and −36°, and Qty 3 gives +45°, 0 and
                                                            // −45°. Any other Qty puts every unit at offset 0,
                                                            // so they all overlap in one dot.
                                                            for (int i = 0; i < equip.cCount; i++)
                                                            {
                                                                double angleAdder = 0;
                                                                //if just 2, place one on each side
                                                                if (equip.cCount == 2)
                                                                {
                                                                    angleAdder = Math.PI * 0.2;
                                                                    if (i > 0)
                                                                    {
                                                                        angleAdder = -angleAdder;
                                                                    }
                                                                }
                                                                else if (equip.cCount == 3)
                                                                {
                                                                    //if 3, place 1 each side, and 1 in center
                                                                    angleAdder = Math.PI * 0.25;
                                                                    if (i == 2)
                                                                    {
                                                                        angleAdder = -angleAdder;
                                                                    }
                                                                    else if (i > 0)
                                                                    {
                                                                        angleAdder = 0;
                                                                    }
                                                                }

                                                                // The 22 px dot is centred 11 px from the pole
                                                                // centre, so its edge passes through the centre
                                                                // point.
                                                                double distFromCenter = 22;
                                                                Brush brushxfr = System.Drawing.Brushes.DarkKhaki;
                                                                pt = new PointF((float)(distFromCenter / 2 * Math.Sin(equip.cRealWorldAngle + cRotationAngle + angleAdder)), (float)(distFromCenter / 2 * -Math.Cos(equip.cRealWorldAngle + cRotationAngle + angleAdder)));
                                                                pt.X += center.X;
                                                                pt.Y += center.Y;
                                                                pGraphics.FillEllipse(brushxfr, new RectangleF(pt.X - (float)(distFromCenter / 2.0), pt.Y - (float)(distFromCenter / 2.0), (float)distFromCenter, (float)distFromCenter));
                                                            }
                                                        }
                                                    }

                                                    foreach (DisplayedEquip equip in cEquips)
                                                    {
                                                        // Entries with neither flag set, which
                                                        // BuildOverheadView never creates, get the same
                                                        // spread but with 11 px magenta dots centred 5.5 px
                                                        // out.
                                                        if ((!equip.cIsStreetlight) && (!equip.cIsXfr))
                                                        {
                                                            for (int i = 0; i < equip.cCount; i++)
                                                            {
                                                                double angleAdder = 0;
                                                                //if just 2, place one on each side
                                                                if (equip.cCount == 2)
                                                                {
                                                                    angleAdder = Math.PI * 0.2;
                                                                    if (i > 0)
                                                                    {
                                                                        angleAdder = -angleAdder;
                                                                    }
                                                                }
                                                                else if (equip.cCount == 3)
                                                                {
                                                                    //if 3, place 1 each side, and 1 in center
                                                                    angleAdder = Math.PI * 0.25;
                                                                    if (i == 2)
                                                                    {
                                                                        angleAdder = -angleAdder;
                                                                    }
                                                                    else if (i > 0)
                                                                    {
                                                                        angleAdder = 0;
                                                                    }
                                                                }

                                                                double distFromCenter = 11;
                                                                Brush brushxfr = System.Drawing.Brushes.DarkMagenta;
                                                                pt = new PointF((float)(distFromCenter / 2 * Math.Sin(equip.cRealWorldAngle + cRotationAngle + angleAdder)), (float)(distFromCenter / 2 * -Math.Cos(equip.cRealWorldAngle + cRotationAngle + angleAdder)));
                                                                pt.X += center.X;
                                                                pt.Y += center.Y;
                                                                pGraphics.FillEllipse(brushxfr, new RectangleF(pt.X - (float)(distFromCenter / 2.0), pt.Y - (float)(distFromCenter / 2.0), (float)distFromCenter, (float)distFromCenter));
                                                            }
                                                        }
                                                    }

                                                }

                                                // Span ends are scaled by cZoom. Example: a 125 foot
                                                // span at angle 0, with rotation 0 and cZoom 1.2,
                                                // gives (0, −150), so the line runs 150 px straight
                                                // up from the centre.
                                                foreach (DisplayedSpan currentSpan in cSpans)
                                                {
                                                    pt = new PointF((float)(currentSpan.cSpanLength * Math.Sin(currentSpan.cRealWorldAngle + cRotationAngle)), (float)(currentSpan.cSpanLength * -Math.Cos(currentSpan.cRealWorldAngle + cRotationAngle)));
                                                    pt.X *= (float)cZoom;
                                                    pt.Y *= (float)cZoom;

                                                    pt.X += center.X;
                                                    pt.Y += center.Y;
                                                    pGraphics.DrawLine(spanPen, center, pt);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
    
        #region Nested Classes
        /// <summary>
        /// The angle is used as radians, taken straight from GetRealWorldCoordinateA; the length is
        /// in feet, rounded to a tenth.
        /// </summary>
        public class DisplayedSpan
        {
            public double cRealWorldAngle = 0;
            public double cSpanLength = 0;

        }
        /// <summary>
        /// When built by BuildOverheadView, exactly one of the two flags is set. cCount is how many
        /// dots Draw places for the entry.
        /// </summary>
        public class DisplayedEquip
        {

            public double cRealWorldAngle = 0;
            public bool cIsStreetlight = false;
            public bool cIsXfr = false;
            public int cCount = 1;
        }
        #endregion

    }

}
