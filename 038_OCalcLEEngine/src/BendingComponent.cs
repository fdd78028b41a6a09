/*
 * Holds a bending moment as two horizontal axis parts plus a separate vertical torsion, each with
 * the load factor that scaled it. SetBending and AddBending turn an angle and magnitude into axis
 * parts, with sine going to axis A and cosine to axis B. Plus merges another component in, and the
 * getters read the result back as a magnitude, an angle or a factor-free raw value. A NaN factor
 * means no factor was ever recorded: FactorApplied then reports 1, while the raw getters report 0.
 */
using System;

namespace OCalcLE_Engine
{
    public class BendingComponent
    {
        public double cBendingLoadAxisA;
        public double cBendingLoadAxisB;

        // This is the factor that was applied when the member was originally set
        private double cFactorApplied = double.NaN;
        /// <summary>
        /// Falls back to 1 while no factor has been recorded, so callers can multiply or divide by
        /// it without getting NaN.
        /// </summary>
        public double FactorApplied
        {
            get
            {
                if (double.IsNaN(cFactorApplied))
                    return 1;
                return cFactorApplied;
            }
        }

        private double cBendingLoadVerticalTorsion;
        private double cFactorAppliedTorsional = double.NaN;

        public BendingComponent Clone()
        {
            BendingComponent lCopy = new BendingComponent();
            lCopy.Copy(this);
            return lCopy;
        }

        public void Reset()
        {
            cBendingLoadAxisA = 0;
            cBendingLoadAxisB = 0;
            cFactorApplied = double.NaN;
            cBendingLoadVerticalTorsion = 0;
            cFactorAppliedTorsional = double.NaN;
        }

        public void Copy(BendingComponent pOther)
        {
            cBendingLoadAxisA = pOther.cBendingLoadAxisA;
            cBendingLoadAxisB = pOther.cBendingLoadAxisB;
            cBendingLoadVerticalTorsion = pOther.cBendingLoadVerticalTorsion;
            cFactorApplied = pOther.cFactorApplied;
            cFactorAppliedTorsional = pOther.cFactorAppliedTorsional;
        }

        /// <summary>
        /// Sums all three moments. The receiver keeps its own factor unless it has none yet, in
        /// which case it adopts the other's. The torsional factor is not merged.
        /// </summary>
        public void Plus(BendingComponent pOther)
        {
            cBendingLoadAxisA += pOther.cBendingLoadAxisA;
            cBendingLoadAxisB += pOther.cBendingLoadAxisB;
            cBendingLoadVerticalTorsion += pOther.cBendingLoadVerticalTorsion;
            if (double.IsNaN(cFactorApplied))
                cFactorApplied = pOther.cFactorApplied;
        }

        /// <summary>
        /// Rounds to three decimals, so residues such as 0.0004 from trigonometric round-off count
        /// as no load.
        /// </summary>
        public bool HasValue
        {
            get
            {
                if (Math.Round(cBendingLoadAxisA, 3) != 0) return true;
                if (Math.Round(cBendingLoadAxisB, 3) != 0) return true;
                if (Math.Round(cBendingLoadVerticalTorsion, 3) != 0) return true;
                return false;
            }
        }

        /// <summary>
        /// Divides the load factor back out, for example 150 stored with factor 1.5 gives 100.
        /// Returns 0 rather than NaN when no factor was recorded.
        /// </summary>
        public double RawBendingLoadAxisA
        {
            get
            {
                if (double.IsNaN(cFactorApplied))
                    return 0;
                return cBendingLoadAxisA / cFactorApplied;
            }
        }

        public double RawBendingLoadAxisB
        {
            get
            {
                if (double.IsNaN(cFactorApplied))
                    return 0;
                return cBendingLoadAxisB / cFactorApplied;
            }
        }

        public void SetBendingLoadVerticalTorsion(double pTorque, double pFactorAppliedTorsional)
        {
            cFactorAppliedTorsional = pFactorAppliedTorsional;
            cBendingLoadVerticalTorsion = pTorque;
        }

        public double GetBendingLoadVerticalTorsion()
        {
            return cBendingLoadVerticalTorsion;
        }

        public double BendingMagnitude
        {
            get { return Math.Sqrt((Math.Pow(cBendingLoadAxisA, 2)) + (Math.Pow(cBendingLoadAxisB, 2))); }
        }

        public double BendingMagnitudeSquared
        {
            get { return (Math.Pow(cBendingLoadAxisA, 2)) + (Math.Pow(cBendingLoadAxisB, 2)); }
        }

        public double RawBendingMagnitude
        {
            get { return Math.Sqrt((Math.Pow(RawBendingLoadAxisA, 2)) + (Math.Pow(RawBendingLoadAxisB, 2))); }
        }

        /// <summary>
        /// Projects the bending vector onto a direction: a magnitude of 10 with a 60° angle
        /// difference gives 10 × cos 60° = 5.
        /// </summary>
        public double RelativeMagnitude(double pRelativeAngle)
        {
            double lMagnitude = BendingMagnitude;
            double lThisAngle = BendingAngle;
            return Math.Cos(pRelativeAngle - lThisAngle) * lMagnitude;
        }

        /// <summary>
        /// Both charting coordinates are the negated axis values, so a chart shows the moment
        /// pointing the opposite way to the stored axes.
        /// </summary>
        public double ChartingEasting()
        {
            return -cBendingLoadAxisA;
        }

        public double ChartingNorthing()
        {
            return -cBendingLoadAxisB;
        }

        public double BendingAngle
        {
            get { return LoadComponent.GetVectorAngle(cBendingLoadAxisA, cBendingLoadAxisB, 0, 0); }
        }

        /// <summary>
        /// Overwrites any previous bending, with the magnitude rounded to five decimals. Angle 0
        /// puts the whole magnitude on axis B, and π/2 puts it on axis A.
        /// </summary>
        public void SetBending(double pAngle, double pMagnitude, double pFactorApplied)
        {
            pMagnitude = Math.Round(pMagnitude, 5);
            cFactorApplied = pFactorApplied;
            cBendingLoadAxisB = Math.Cos(pAngle) * pMagnitude;
            cBendingLoadAxisA = Math.Sin(pAngle) * pMagnitude;
        }

        /// <summary>
        /// Accumulates onto the existing axes without rounding, but replaces the recorded factor
        /// with the one given.
        /// </summary>
        public void AddBending(double pAngle, double pMagnitude, double pFactorApplied)
        {
            cFactorApplied = pFactorApplied;
            cBendingLoadAxisB += Math.Cos(pAngle) * pMagnitude;
            cBendingLoadAxisA += Math.Sin(pAngle) * pMagnitude;
        }
    }
}
