/*
 * Paints bevelled button faces with GDI+. Each public method fills an outer shape with a diagonal
 * linear gradient, shrinks the rectangle by three pixels per side, fills an inner shape, then
 * draws content on that inner area. DrawRoundRect supplies the rounded-rectangle shape whenever an
 * ellipse is not requested. Draw3DButton and Draw3DPlusMinusButton swap gradient colors when
 * pressed, while Draw3DColorButton fills its inner face with one solid color. Every method turns
 * on anti-aliasing and high-quality pixel offset on the passed Graphics, and those settings remain
 * on it after return.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace OCalcLE_Test
{
    public class Corvus3DButton
    {
        /// <summary>
        /// Builds one closed figure clockwise from the top-left: top edge, top-right arc (from 270
        /// degrees, sweeping 90), right edge, bottom-right arc, bottom edge, bottom-left arc, left
        /// edge, then the top-left arc. Each arc sits in a square whose side is twice the radius,
        /// tucked into its corner, and GraphicsPath joins each new segment to the previous one's
        /// end with a straight line, so the outline stays continuous.
        /// </summary>
        static void DrawRoundRect(Graphics pGraphics, Brush pBrush, RectangleF pRect, float pCornerRadius)
        {
            float X = pRect.X;
            float Y = pRect.Y;
            float Width = pRect.Width;
            float Height = pRect.Height;

            // Create the path.
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddLine(X + pCornerRadius, Y, X + Width - (pCornerRadius * 2), Y);
                path.AddArc(X + Width - (pCornerRadius * 2), Y, pCornerRadius * 2, pCornerRadius * 2, 270, 90);
                path.AddLine(X + Width, Y + pCornerRadius, X + Width, Y + Height - (pCornerRadius * 2));
                path.AddArc(X + Width - (pCornerRadius * 2), Y + Height - (pCornerRadius * 2), pCornerRadius * 2, pCornerRadius * 2, 0, 90);
                path.AddLine(X + Width - (pCornerRadius * 2), Y + Height, X + pCornerRadius, Y + Height);
                path.AddArc(X, Y + Height - (pCornerRadius * 2), pCornerRadius * 2, pCornerRadius * 2, 90, 90);
                path.AddLine(X, Y + Height - (pCornerRadius * 2), X, Y + pCornerRadius);
                path.AddArc(X, Y, pCornerRadius * 2, pCornerRadius * 2, 180, 90);
                // Joins the end of the last arc back to the start of the top edge so the fill
                // covers one closed region.
                path.CloseFigure();
                // Fill the path.
                pGraphics.FillPath(pBrush, path);
                path.Dispose();
            }
        }

        /// <summary>
        /// pTargetRect is a struct passed by value, so the Inflate calls below change only this
        /// copy, not the caller's rectangle. The track flags add overlays on the inner face:
        /// pTrackX a horizontal double-headed arrow, pTrackY a vertical one, and pTrackA a circle.
        /// </summary>
        public static void Draw3DButton(Rectangle pTargetRect, string pText, Graphics pGraphics, bool pButtonDown, Color pStartColor, Color pEndColor, Color pTextColor,
                                        double pCornerRadius, bool pEllipse, bool pTrackX, bool pTrackY, bool pTrackA)
        {
            using (Brush lStringBrush = new SolidBrush(pTextColor))
            {
                using (StringFormat lStringFormat = new StringFormat() )
                {
                    lStringFormat.Alignment = StringAlignment.Center;
                    lStringFormat.LineAlignment = StringAlignment.Center;
                    pGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                    pGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                    // Grows the rectangle by one pixel on each side, so the outer face reaches
                    // slightly past the target; a 40x20 target at (10,10) becomes 42x22 at (9,9).
                    pTargetRect.Inflate(1, 1);
                    LinearGradientBrush lBackgroundGradientBrush = null;
                    // The outer gradient runs from the top-left corner to the bottom-right and
                    // pressing swaps its colors; the inner gradient is always the reverse of the
                    // outer one, which gives the raised or sunken bevel.
                    if (pButtonDown)
                    {
                        lBackgroundGradientBrush = new LinearGradientBrush(
                                new Point(pTargetRect.Left, pTargetRect.Top),
                                new Point(pTargetRect.Right, pTargetRect.Bottom),
                                pEndColor, pStartColor);
                    }
                    else
                    {
                        lBackgroundGradientBrush = new LinearGradientBrush(
                                new Point(pTargetRect.Left, pTargetRect.Top),
                                new Point(pTargetRect.Right, pTargetRect.Bottom),
                                pStartColor, pEndColor);
                    }
                    if (pEllipse)
                    {
                        pGraphics.FillEllipse(lBackgroundGradientBrush, pTargetRect);
                    }
                    else
                    {
                        Corvus3DButton.DrawRoundRect(pGraphics, lBackgroundGradientBrush, pTargetRect, (float)pCornerRadius);
                    }
                    // Shrinks by three pixels per side, so the example 42x22 at (9,9) becomes
                    // 36x16 at (12,12); the inner radius drops by 2 to follow the outer corners.
                    pTargetRect.Inflate(-3, -3);
                    LinearGradientBrush lInnerGradientBrush = null;
                    if (pButtonDown)
                    {
                        lInnerGradientBrush = new LinearGradientBrush(
                                new Point(pTargetRect.Left, pTargetRect.Top),
                                new Point(pTargetRect.Right, pTargetRect.Bottom),
                                pStartColor, pEndColor);
                    }
                    else
                    {
                        lInnerGradientBrush = new LinearGradientBrush(
                                new Point(pTargetRect.Left, pTargetRect.Top),
                                new Point(pTargetRect.Right, pTargetRect.Bottom),
                                pEndColor, pStartColor);
                    }
                    if (pEllipse)
                    {
                        pGraphics.FillEllipse(lInnerGradientBrush, pTargetRect);
                    }
                    else
                    {
                        Corvus3DButton.DrawRoundRect(pGraphics, lInnerGradientBrush, pTargetRect, (float)pCornerRadius - 2f);
                    }
                    // Text is centered both ways within the inner rectangle; an empty string skips
                    // drawing.
                    if (pText != String.Empty)
                    {
                        pGraphics.DrawString(pText, new Font("System", 6.5f, FontStyle.Bold), lStringBrush, pTargetRect, lStringFormat);
                    }

                    if (pTrackX || pTrackY)
                    {
                        // With a margin of 0, each arrow crosses the full width or height of the
                        // inner rectangle through its center, capped by arrow anchors at both
                        // ends.
                        float margins = 0;
                        using (Pen trackingPen = new Pen(pTextColor, 1.15f))
                        {
                            trackingPen.StartCap = LineCap.ArrowAnchor;
                            trackingPen.EndCap = LineCap.ArrowAnchor;
                            if (pTrackX)
                            {
                                pGraphics.DrawLine(trackingPen, pTargetRect.X + margins, pTargetRect.Y + (pTargetRect.Height / 2f),
                                                   pTargetRect.X + pTargetRect.Width - margins, pTargetRect.Y + (pTargetRect.Height / 2f));
                            }
                            if (pTrackY)
                            {
                                pGraphics.DrawLine(trackingPen, pTargetRect.X + (pTargetRect.Width / 2f), pTargetRect.Y + margins,
                                                   pTargetRect.X + (pTargetRect.Width / 2f), pTargetRect.Y + pTargetRect.Height - margins);
                            }
                            trackingPen.Dispose();
                        }
                    }

                    if (pTrackA)
                    {
                        // The circle is inset two more pixels per side from the inner face; this
                        // Inflate changes only the local rectangle, which nothing uses after this
                        // block.
                        int margins = 2;
                        using (Pen trackingPen = new Pen(pTextColor, 1.5f))
                        {
                            pTargetRect.Inflate(-margins, - margins);

                            pGraphics.DrawEllipse(trackingPen, pTargetRect);
                            trackingPen.Dispose();
                        }
                    }

                    // The gradient brushes are not in using blocks, so they are released here at
                    // the end.
                    lBackgroundGradientBrush.Dispose();
                    lInnerGradientBrush.Dispose();
                }
            }
        }

        /// <summary>
        /// Paints the same bevel as Draw3DButton, then draws a minus or plus sign in place of text.
        /// </summary>
        public static void Draw3DPlusMinusButton(Rectangle pTargetRect, Graphics pGraphics, bool pButtonDown, Color pStartColor, Color pEndColor, Color pTextColor,
                                        double pCornerRadius, bool pEllipse, bool pPlus)
        {
            using (Brush lStringBrush = new SolidBrush(pTextColor))
            {
                using (StringFormat lStringFormat = new StringFormat())
                {
                    lStringFormat.Alignment = StringAlignment.Center;
                    lStringFormat.LineAlignment = StringAlignment.Center;
                    pGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                    pGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                    pTargetRect.Inflate(1, 1);
                    LinearGradientBrush lBackgroundGradientBrush = null;
                    if (pButtonDown)
                    {
                        lBackgroundGradientBrush = new LinearGradientBrush(
                                new Point(pTargetRect.Left, pTargetRect.Top),
                                new Point(pTargetRect.Right, pTargetRect.Bottom),
                                pEndColor, pStartColor);
                    }
                    else
                    {
                        lBackgroundGradientBrush = new LinearGradientBrush(
                                new Point(pTargetRect.Left, pTargetRect.Top),
                                new Point(pTargetRect.Right, pTargetRect.Bottom),
                                pStartColor, pEndColor);
                    }
                    if (pEllipse)
                    {
                        pGraphics.FillEllipse(lBackgroundGradientBrush, pTargetRect);
                    }
                    else
                    {
                        Corvus3DButton.DrawRoundRect(pGraphics, lBackgroundGradientBrush, pTargetRect, (float)pCornerRadius);
                    }
                    pTargetRect.Inflate(-3, -3);
                    LinearGradientBrush lInnerGradientBrush = null;
                    if (pButtonDown)
                    {
                        lInnerGradientBrush = new LinearGradientBrush(
                                new Point(pTargetRect.Left, pTargetRect.Top),
                                new Point(pTargetRect.Right, pTargetRect.Bottom),
                                pStartColor, pEndColor);
                    }
                    else
                    {
                        lInnerGradientBrush = new LinearGradientBrush(
                                new Point(pTargetRect.Left, pTargetRect.Top),
                                new Point(pTargetRect.Right, pTargetRect.Bottom),
                                pEndColor, pStartColor);
                    }
                    if (pEllipse)
                    {
                        pGraphics.FillEllipse(lInnerGradientBrush, pTargetRect);
                    }
                    else
                    {
                        Corvus3DButton.DrawRoundRect(pGraphics, lInnerGradientBrush, pTargetRect, (float)pCornerRadius - 2f);
                    }

                    // Strokes stop 1.5 pixels short of the inner rectangle's edges. The horizontal
                    // bar runs through the vertical center, and pPlus adds a vertical bar through
                    // the horizontal center, both in pTextColor.
                    float lMargin = 1.5f;
                    using (Pen whitePen = new Pen(pTextColor, 1.15f))
                    {
                        pGraphics.DrawLine(whitePen, pTargetRect.X + lMargin, pTargetRect.Y + (pTargetRect.Height / 2f),
                                           pTargetRect.X + pTargetRect.Width - lMargin, pTargetRect.Y + (pTargetRect.Height / 2f));
                        if (pPlus)
                        {
                            pGraphics.DrawLine(whitePen, pTargetRect.X + (pTargetRect.Width / 2f), pTargetRect.Y + lMargin,
                                               pTargetRect.X + (pTargetRect.Width / 2f), pTargetRect.Y + pTargetRect.Height - lMargin);
                        }
                        whitePen.Dispose();
                    }

                    lBackgroundGradientBrush.Dispose();
                    lInnerGradientBrush.Dispose();
                }
            }
        }



            /// <summary>
            /// Draws a color swatch: a gradient frame with no pressed state, always running from
            /// pStartColor at top-left to pEndColor at bottom-right, around a rounded face filled
            /// with pColor. It takes a RectangleF, so fractional layout positions are kept.
            /// </summary>
            public static void Draw3DColorButton(RectangleF pTargetRect, Graphics pGraphics, Color pStartColor, Color pEndColor, Color pColor,
                double pCornerRadius)
            {
                pGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                pGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                pTargetRect.Inflate(1, 1);

                using (LinearGradientBrush lBackgroundGradientBrush = new LinearGradientBrush(
                        new PointF(pTargetRect.Left, pTargetRect.Top),
                        new PointF(pTargetRect.Right, pTargetRect.Bottom),
                        pStartColor, pEndColor))
                {
                    DrawRoundRect(pGraphics, lBackgroundGradientBrush, pTargetRect, (float)pCornerRadius);
                    // Same three-pixel inset and radius less 2 as the other buttons, which leaves
                    // a three-pixel gradient band between the outer edge and the swatch.
                    pTargetRect.Inflate(-3f, -3f);
                    using (Brush lColorBrush = new SolidBrush(pColor))
                    {
                        DrawRoundRect(pGraphics, lColorBrush, pTargetRect, (float)pCornerRadius - 2f);
                        lColorBrush.Dispose();
                    }

                    lBackgroundGradientBrush.Dispose();
                }
            }
        }
}
