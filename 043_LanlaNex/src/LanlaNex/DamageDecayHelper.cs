using System;
using System.Collections.Generic;
using System.Drawing;

namespace LanlaNex
{
    /// <summary>
    /// The cross-section of a wood pole at one height with its damages and decays, and the bending
    /// strength that is left of it.
    /// </summary>
    public class DamageDecayHelper
    {
        public class PoleSectionEvaluation
        {
            // The section is sampled on a square grid of kGrid x kGrid cells over the pole's
            // diameter; the intact pole is sampled on the same grid, so an undamaged section keeps
            // exactly its full strength.
            private const int kGrid = 100;

            /// <summary>
            /// The pole outline comes first, then one element per damage or decay.
            /// </summary>
            public List<Element> elements = new List<Element>();

            public double NeutralAxisOffsetX = 0;
            public double NeutralAxisOffsetY = 0;
            public double OriginalArea = 0;
            public double RemainingArea = 0;
            public double MinCapAngle = 0;
            public double RemainingStrengthRatio = 1;

            private List<PointF> cRemaining = new List<PointF>();
            private List<PointF> cIntact = new List<PointF>();
            private double cCellArea = 0;
            // The sampled intact section is symmetric, so its moment of inertia is the same
            // about every axis through the centre.
            private double cIntactI = 0;

            private Pole GetPole()
            {
                return elements.Count > 0 ? elements[0] as Pole : null;
            }

            /// <summary>
            /// Samples the section: the cells of the pole that no element removes make the
            /// remaining section, whose centroid is the neutral axis offset.
            /// </summary>
            public void UpdateResults()
            {
                Pole lPole = GetPole();
                double lR = lPole.GetDiameter() / 2;
                double lStep = 2 * lR / kGrid;
                cCellArea = lStep * lStep;
                cRemaining.Clear();
                cIntact.Clear();
                double lSumX = 0, lSumY = 0;
                cIntactI = 0;
                for (int i = 0; i < kGrid; i++)
                {
                    for (int j = 0; j < kGrid; j++)
                    {
                        double x = -lR + (i + 0.5) * lStep;
                        double y = -lR + (j + 0.5) * lStep;
                        if (x * x + y * y > lR * lR)
                            continue;
                        cIntact.Add(new PointF((float)x, (float)y));
                        cIntactI += y * y;
                        if (IsRemoved(x, y))
                            continue;
                        cRemaining.Add(new PointF((float)x, (float)y));
                        lSumX += x;
                        lSumY += y;
                    }
                }
                OriginalArea = cIntact.Count * cCellArea;
                RemainingArea = cRemaining.Count * cCellArea;
                NeutralAxisOffsetX = cRemaining.Count > 0 ? lSumX / cRemaining.Count : 0;
                NeutralAxisOffsetY = cRemaining.Count > 0 ? lSumY / cRemaining.Count : 0;
            }

            private bool IsRemoved(double x, double y)
            {
                foreach (Element lElement in elements)
                    if (lElement.Removes(x, y))
                        return true;
                return false;
            }

            /// <summary>
            /// Bends the remaining section about neutral axes through its centroid every degree
            /// from 0 to 179; the weakest ratio of its section modulus (I / c) to the intact
            /// section's about the same direction is the strength left,
            /// and the pole's bending moment capacity becomes its original capacity times that.
            /// </summary>
            public void FindMinCapAngle()
            {
                Pole lPole = GetPole();
                RemainingStrengthRatio = 0;
                MinCapAngle = 0;
                if (cRemaining.Count > 0)
                {
                    RemainingStrengthRatio = double.MaxValue;
                    for (int lDegrees = 0; lDegrees < 180; lDegrees++)
                    {
                        double lAngle = lDegrees * Math.PI / 180;
                        double lSin = Math.Sin(lAngle), lCos = Math.Cos(lAngle);
                        double lI = 0, lMax = 0, lIntactMax = 0;
                        foreach (PointF p in cIntact)
                            lIntactMax = Math.Max(lIntactMax, Math.Abs(-p.X * lSin + p.Y * lCos));
                        foreach (PointF p in cRemaining)
                        {
                            // Distance from the neutral axis that runs along (cos, sin).
                            double d = -(p.X - NeutralAxisOffsetX) * lSin + (p.Y - NeutralAxisOffsetY) * lCos;
                            lI += d * d;
                            lMax = Math.Max(lMax, Math.Abs(d));
                        }
                        double lRatio = lMax > 0 ? (lI / lMax) / (cIntactI / lIntactMax) : 0;
                        if (lRatio < RemainingStrengthRatio)
                        {
                            RemainingStrengthRatio = lRatio;
                            MinCapAngle = lAngle;
                        }
                    }
                }
                lPole.MinCapAngle = MinCapAngle;
                lPole.BendingMomentCapacity = lPole.OriginalBendingMomentCapacity * RemainingStrengthRatio;
            }

            public Dictionary<string, string> GetDisplayedResults()
            {
                Pole lPole = GetPole();
                Dictionary<string, string> lResults = new Dictionary<string, string>();
                lResults.Add("Original Area (in²)", OriginalArea.ToString("0.0"));
                lResults.Add("Remaining Area (in²)", RemainingArea.ToString("0.0"));
                lResults.Add("Remaining Strength (%)", (RemainingStrengthRatio * 100).ToString("0.0"));
                lResults.Add("Weakest Bending Direction (°)", (MinCapAngle * 180 / Math.PI).ToString("0"));
                lResults.Add("Original Moment Capacity", lPole.OriginalBendingMomentCapacity.ToString("0"));
                lResults.Add("Reduced Moment Capacity", lPole.BendingMomentCapacity.ToString("0"));
                return lResults;
            }

            /// <summary>
            /// A part of the section, in inches about the pole's centre with y pointing up.
            /// </summary>
            public abstract class Element
            {
                public abstract bool Removes(double x, double y);

                /// <summary>
                /// Fills, row by row, the part of the pole this element removes.
                /// </summary>
                public virtual void Render(Graphics g, Pole pPole, Point pCenter, double pScale)
                {
                    double lR = pPole.GetDiameter() / 2;
                    int lPixels = (int)Math.Ceiling(lR * pScale);
                    for (int py = -lPixels; py <= lPixels; py++)
                    {
                        int lRunStart = int.MinValue;
                        for (int px = -lPixels; px <= lPixels + 1; px++)
                        {
                            double x = px / pScale, y = -py / pScale;
                            bool lIn = px <= lPixels && x * x + y * y <= lR * lR && Removes(x, y);
                            if (lIn && lRunStart == int.MinValue)
                                lRunStart = px;
                            else if (!lIn && lRunStart != int.MinValue)
                            {
                                g.FillRectangle(Brushes.DarkRed, pCenter.X + lRunStart, pCenter.Y + py, px - lRunStart, 1);
                                lRunStart = int.MinValue;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The pole's outline at the height evaluated and its capacities there.
            /// </summary>
            public class Pole : Element
            {
                public double Circumference = 0;
                public double OriginalBendingMomentCapacity = 0;
                public double BendingMomentCapacity = 0;
                public double MinCapAngle = 0;

                public double GetDiameter()
                {
                    return Circumference / Math.PI;
                }

                public override bool Removes(double x, double y)
                {
                    return false;
                }

                public override void Render(Graphics g, Pole pPole, Point pCenter, double pScale)
                {
                    float lR = (float)(GetDiameter() / 2 * pScale);
                    g.FillEllipse(Brushes.BurlyWood, pCenter.X - lR, pCenter.Y - lR, 2 * lR, 2 * lR);
                }

                public void DrawOrigCircum(Graphics g, Point pCenter, double pScale)
                {
                    float lR = (float)(GetDiameter() / 2 * pScale);
                    g.DrawEllipse(Pens.Black, pCenter.X - lR, pCenter.Y - lR, 2 * lR, 2 * lR);
                }

                /// <summary>
                /// Draws the weakest neutral axis through the centroid, offset from the centre by
                /// pOffsetX, pOffsetY inches.
                /// </summary>
                public void DrawNeutralAxis(Graphics g, Point pCenter, float pOffsetX, float pOffsetY, double pScale)
                {
                    float lR = (float)(GetDiameter() / 2 * pScale);
                    float x = pCenter.X + (float)(pOffsetX * pScale);
                    float y = pCenter.Y - (float)(pOffsetY * pScale);
                    float dx = (float)Math.Cos(MinCapAngle) * lR, dy = -(float)Math.Sin(MinCapAngle) * lR;
                    g.DrawLine(Pens.Blue, x - dx, y - dy, x + dx, y + dy);
                }

                public override string ToString()
                {
                    return "Pole: circumference " + Circumference.ToString("0.00") + " in";
                }
            }

            /// <summary>
            /// One damage or decay, facing pAngle (radians from the section's y axis towards x).
            /// A cut or pocket is described by the wood it removes: its depth in from the surface,
            /// its width across, the shell left outside it and the width of its entry hole.
            /// </summary>
            public class Damage : Element
            {
                public string cType;
                public double cRadius, cAngle, cWidth, cDepth, cShell, cEntryWidth, cReducedRadius;

                public override bool Removes(double x, double y)
                {
                    // u: distance from the centre towards the damage; v: distance across it.
                    double u = x * Math.Sin(cAngle) + y * Math.Cos(cAngle);
                    double v = x * Math.Cos(cAngle) - y * Math.Sin(cAngle);
                    switch (cType)
                    {
                        case "Vehicle Scrape":
                        case "Saw Cut":
                        case "Mower Cut":
                            return u >= cRadius - cDepth && Math.Abs(v) <= cWidth / 2;
                        case "Heart Rot":
                            return x * x + y * y < (cRadius - cShell) * (cRadius - cShell);
                        case "Shell Reduction":
                            return cReducedRadius > 0 && x * x + y * y > cReducedRadius * cReducedRadius;
                        case "Woodpecker Hole":
                            return u >= cRadius - cDepth && Math.Abs(v) <= cEntryWidth / 2;
                        case "Exposed Pocket":
                            return InCavity(u, v, 0) || (u >= cRadius - cDepth / 2 && Math.Abs(v) <= cEntryWidth / 2);
                        case "Woodpecker Nest":
                            return InCavity(u, v, cShell) || (u >= cRadius - cShell - 0.5 && Math.Abs(v) <= cEntryWidth / 2);
                        default: // Enclosed Pocket, Void
                            return InCavity(u, v, cShell);
                    }
                }

                /// <summary>
                /// An elliptic cavity from pShell below the surface down to cDepth, cWidth across.
                /// </summary>
                private bool InCavity(double u, double v, double pShell)
                {
                    double lHalfDepth = (cDepth - pShell) / 2;
                    if (lHalfDepth <= 0 || cWidth <= 0)
                        return false;
                    double du = (u - (cRadius - pShell - lHalfDepth)) / lHalfDepth;
                    double dv = v / (cWidth / 2);
                    return du * du + dv * dv <= 1;
                }

                public override string ToString()
                {
                    return cType + ": width " + cWidth.ToString("0.00") + " in, depth " + cDepth.ToString("0.00") + " in, shell " + cShell.ToString("0.00")
                        + " in, entry " + cEntryWidth.ToString("0.00") + " in at " + (cAngle * 180 / Math.PI).ToString("0") + "°";
                }
            }
        }
    }
}
