/*
 * Static geometry helpers for a drawing surface: midpoints and distances, a bearing of one point
 * around another, and tests of whether a rectangle overlaps a list of rectangles or is crossed by
 * a list of line segments. IntersectsLineSegs builds the rectangle's four edges and feeds each one
 * with each segment to CheckForIntersection. PointNearLseg3D projects a 3D point onto a segment.
 * Nothing here keeps state between calls.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;

namespace OCalcLE_Test {
    public static class Geo {
        /// <summary>
        /// Small divisor that legaldiv substitutes for an exact zero.
        /// </summary>
        public const double MinPositive = 0.00000000000000000000000001;
        public static PointF GetMidPoint( PointF pPt1, PointF pPt2 ) {
            return new PointF( ( pPt1.X + pPt2.X ) / 2, ( pPt1.Y + pPt2.Y ) / 2 );
        }
        public static double PtPtDist( PointF p1, PointF p2 ) {
            return Math.Sqrt( Math.Pow( p1.X - p2.X, 2 ) + Math.Pow( p1.Y - p2.Y, 2 ) );
        }
        /// <summary>
        /// Returns radians in the range 0 up to 2π, measured from the direction of smaller Y and
        /// turning toward larger X. For example, the point (1, -1) around (0, 0) gives π/2 -
        /// atan(1/1) = π/4, and (-1, -1) gives 3π/2 + atan(1) = 7π/4. A point equal to the center
        /// returns 0.
        /// </summary>
        public static double GenAngle( double point_X, double point_Y, double center_X, double center_Y ) {
            Double C;

            // Calculate the angle depending upon the quadrant
            // First and second quadrant
            if ( point_X > center_X ) {

                // On the line
                if ( point_Y == center_Y ) {
                    C = ( 90 * Math.PI ) / 180;
                } // First quadrant
                else if ( point_Y < center_Y ) {
                    C = ( 90 * Math.PI ) / 180 - Math.Atan( ( center_Y - point_Y ) / legaldiv( ( point_X - center_X ) ) );
                } // Second quadrant
                else {
                    C = ( 90 * Math.PI ) / 180 + Math.Atan( ( point_Y - center_Y ) / legaldiv( ( point_X - center_X ) ) );
                }

                // Third and forth quadrant
            } else if ( point_X < center_X ) {
                // On the line
                if ( point_Y == center_Y ) {
                    C = ( 270 * Math.PI ) / 180;
                } // third quadrant
                else if ( point_Y < center_Y ) {
                    C = ( 270 * Math.PI ) / 180 + Math.Atan( ( center_Y - point_Y ) / legaldiv( ( center_X - point_X ) ) );
                } // fourth quadrant
                else {
                    C = ( 270 * Math.PI ) / 180 - Math.Atan( ( point_Y - center_Y ) / legaldiv( ( center_X - point_X ) ) );
                }

            } else {
                if ( point_Y > center_Y ) {
                    C = ( 180 * Math.PI ) / 180;
                } else {
                    C = 0.0;
                }
            }

            return C;
        }
        /// <summary>
        /// Only an exact 0.0 is replaced; negative and tiny nonzero values pass through unchanged.
        /// </summary>
        public static double legaldiv( double pValue ) {
            return pValue == 0.0 ? MinPositive : pValue;
        }
        /// <summary>
        /// Returns on the first overlapping rectangle; an empty list gives false.
        /// </summary>
        public static bool IntersectsRects( List<RectangleF> rects, RectangleF testRect ) {
            foreach ( RectangleF rect in rects ) {
                if ( rect.IntersectsWith( testRect ) ) {
                    return true;
                }
            }
            return false;
        }
        public class LineSeg {
            public PointF cPt1 = new PointF(), cPt2 = new PointF();
            public LineSeg( PointF pt1, PointF pt2 ) {
                cPt1 = pt1;
                cPt2 = pt2;
            }
        }
        /// <summary>
        /// ua, ub and d are shoelace sums (twice the signed areas) of the polygon p1-p3-p2-p4 and
        /// of the triangles p3-p2-p4 and p1-p2-p4. A crossing is reported only when all three share
        /// a sign and both triangles are strictly smaller in magnitude than the polygon, so a zero
        /// in any of them gives false. Example: p1 (0,0), p2 (2,2), p3 (0,2), p4 (2,0) gives ua -8,
        /// ub -4, d -4, which is true.
        /// </summary>
        public static bool CheckForIntersection( PointF p1, PointF p2, PointF p3, PointF p4 ) {
            //http://stackoverflow.com/questions/6140937/intersect-line-from-one-point-to-another-with-3d-box
            double q, p34, p12, X12, Y34, X34, ua, ub;
            double n, d, Y12;

            // These partial products are shared by the three sums below, and q is then overwritten
            // with the polygon sum.
            X12 = p1.X * p4.Y;
            Y34 = p3.X * p2.Y;
            X34 = p4.X * p2.Y;
            Y12 = p4.X * p1.Y;
            q = p2.X * p3.Y;
            n = p2.X * p4.Y;

            p34 = -q + Y34 + n - X34 - p3.X * p4.Y + p4.X * p3.Y;
            p12 = p1.X * p2.Y - p2.X * p1.Y - X12 + Y12 + n - X34;
            q = p1.X * p3.Y - p3.X * p1.Y - X12 - q + Y12 + Y34 + n - X34;

            ua = q;
            ub = p34;
            d = p12;

            if ( ( ua > 0 ) && ( ub > 0 ) && ( d > 0 ) && ( ub < ua ) && ( d < ua ) ) {
                return true;
            } else if ( ( ua < 0 ) && ( ub < 0 ) && d < 0 && ( ub > ua ) && ( d > ua ) ) {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Only crossings of the rectangle's edges count, taken in the order top, right, bottom,
        /// left; a segment lying wholly inside crosses no edge.
        /// </summary>
        public static bool IntersectsLineSegs( List<LineSeg> lineSegs, RectangleF testRect ) {
            PointF p1 = new PointF( testRect.Left, testRect.Top ),
                   p2 = new PointF( testRect.Right, testRect.Top ),
                   p3 = new PointF( testRect.Left, testRect.Bottom ),
                   p4 = new PointF( testRect.Right, testRect.Bottom );
            foreach ( LineSeg seg in lineSegs ) {
                if ( CheckForIntersection( p1, p2, seg.cPt1, seg.cPt2 ) ) {
                    return true;
                }
                if ( CheckForIntersection( p2, p4, seg.cPt1, seg.cPt2 ) ) {
                    return true;
                }
                if ( CheckForIntersection( p4, p3, seg.cPt1, seg.cPt2 ) ) {
                    return true;
                }
                if ( CheckForIntersection( p3, p1, seg.cPt1, seg.cPt2 ) ) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Nearest point (pQx, pQy, pQz) to P on the segment A-B, clamped to its ends; pDist is
        /// the distance from P to it and pPct how far along A-B it lies, in percent. A zero-length
        /// segment gives A.
        /// </summary>
        public static void PointNearLseg3D( double pAx, double pAy, double pAz, double pBx, double pBy, double pBz, double pPx, double pPy, double pPz,
                                            ref double pQx, ref double pQy, ref double pQz, ref double pDist, ref double pPct ) {
            double dx = pBx - pAx, dy = pBy - pAy, dz = pBz - pAz;
            double len2 = dx * dx + dy * dy + dz * dz;
            // t is the projection of P onto A-B as a fraction of its length; with A (0,0,0), B
            // (10,0,0) and P (4,3,0), t = 40/100 = 0.4, giving Q (4,0,0), pDist 3 and pPct 40.
            double t = len2 == 0.0 ? 0.0 : ( ( pPx - pAx ) * dx + ( pPy - pAy ) * dy + ( pPz - pAz ) * dz ) / len2;
            // Clamping keeps Q on the segment, so a P beyond B yields Q = B and pPct 100.
            t = Math.Max( 0.0, Math.Min( 1.0, t ) );
            pQx = pAx + t * dx;
            pQy = pAy + t * dy;
            pQz = pAz + t * dz;
            pDist = Math.Sqrt( Math.Pow( pPx - pQx, 2 ) + Math.Pow( pPy - pQy, 2 ) + Math.Pow( pPz - pQz, 2 ) );
            pPct = t * 100.0;
        }
    }
}
