/*
 * Holds one load as two horizontal components (axis A and axis B) plus a vertical component,
 * together with the load factors applied to them, so factored forces can be summed and the
 * unfactored values recovered by dividing the factor back out. The setters take an angle in
 * radians and a magnitude and split it onto the axes. ForceHorizontalAngle and RelativeMagnitude
 * turn the axes back into a direction and project the horizontal resultant onto another direction.
 * The factor fields start as NaN, meaning no factor is set, and Reset returns to that state; the
 * Plus methods add forces only and leave factors untouched.
 */
#region Using Directives

#endregion





using System;

namespace OCalcLE_Engine
{
    public class LoadComponent
    {
        public double cForceAxisA;
        public double cForceAxisB;
        public double cForceVertical;

        /// <summary>
        /// Copies the private factors and cKz/cGrf as well as the forces, so the copy divides back
        /// to the same raw values.
        /// </summary>
        public LoadComponent Clone()
        {
            LoadComponent Vector = new LoadComponent();

            Vector.cForceAxisA = cForceAxisA;
            Vector.cForceAxisB = cForceAxisB;
            Vector.cForceVertical = cForceVertical;
            Vector.cFactorApplied = cFactorApplied;
            Vector.cFactorAppliedVertical = cFactorAppliedVertical;
            Vector.cKz = cKz;
            Vector.cGrf = cGrf;
            return Vector;
        }

        /// <summary>
        /// Each component is rounded to three decimals first, so components smaller than about
        /// 0.0005 in size count as zero; the factors are not checked.
        /// </summary>
        public bool HasValue
        {
            get
            {
                if(Math.Round(this.cForceAxisA, 3) != 0)
                    return true;
                if (Math.Round(this.cForceAxisB, 3) != 0)
                    return true;
                if (Math.Round(this.cForceVertical, 3) != 0)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// NaN, not zero, marks the factors as unset, which makes the raw accessors return 0 until
        /// a setter supplies a factor again.
        /// </summary>
        public void Reset()
        {
            this.cForceAxisA = 0;
            this.cForceAxisB = 0;
            this.cForceVertical = 0;
            this.cFactorApplied = double.NaN;
            this.cFactorAppliedVertical = double.NaN;
            this.cKz = double.NaN;
            this.cGrf = double.NaN;
        }

        /// <summary>
        /// Divides the horizontal factor back out: cForceAxisA 30 with a factor of 1.5 gives 20.
        /// Returns 0 while no factor is set.
        /// </summary>
        public double RawForceAxisA
        {
            get
            {
                if (double.IsNaN(cFactorApplied))
                {
                    return 0;
                }
                else
                {
                    return cForceAxisA / cFactorApplied;
                }
            }
        }

        /// <summary>
        /// Shares cFactorApplied with axis A, because both horizontal setters assign one factor to
        /// both axes together.
        /// </summary>
        public double RawForceAxisB
        {
            get
            {
                if (double.IsNaN(cFactorApplied))
                {
                    return 0;
                }
                else
                {
                    return cForceAxisB / cFactorApplied;
                }
            }
        }

        public double GetRawGravityLoad()
        {
            // As with the horizontal raw accessors, 0 is returned while no vertical factor is set;
            // a factor of 0 gives infinity or NaN.
            if (double.IsNaN(cFactorAppliedVertical))
            {
                return 0;
            }
            return cForceVertical / cFactorAppliedVertical;
        }

        /// <summary>
        /// Overwrites both force and factor, whereas AddVerticalForce sums the force.
        /// </summary>
        public void SetForceVertical(double pForceVertical, double pFactorAppliedVertical)
        {
            cFactorAppliedVertical = pFactorAppliedVertical;
            cForceVertical = pForceVertical;
        }

        /// <summary>
        /// Sums field by field; this instance keeps its own factors, cKz and cGrf, so raw values of
        /// the sum are divided by this instance's factors.
        /// </summary>
        public void Plus(LoadComponent pVector2)
        {

            cForceAxisA += pVector2.cForceAxisA;
            cForceAxisB += pVector2.cForceAxisB;
            cForceVertical += pVector2.cForceVertical;

        }

        /// <summary>
        /// Same accumulation, taking the totals of a ForceSummary.
        /// </summary>
        public void Plus(ForceSummary pSummary)
        {

            cForceAxisA += pSummary.ForceAxisA;
            cForceAxisB += pSummary.ForceAxisB;
            cForceVertical += pSummary.ForceVertical;

        }

        /// <summary>
        /// Adds the other component's unfactored values into this one's fields; a source with no
        /// factor set adds 0 on that axis.
        /// </summary>
        public void PlusRaw(LoadComponent pVector2)
        {

            cForceAxisA += pVector2.RawForceAxisA;
            cForceAxisB += pVector2.RawForceAxisB;
            cForceVertical += pVector2.GetRawGravityLoad();

        }

        /// <summary>
        /// Length of the two horizontal components with the vertical ignored: A = 3, B = 4 gives 5.
        /// </summary>
        public double ForceHorizontalMagnitude
        {
            get
            {
                return Math.Sqrt(Math.Pow(this.cForceAxisA, 2) + Math.Pow(this.cForceAxisB, 2));
            }
        }

        /// <summary>
        /// Uses the same convention as SetHorizontalForce, so SetHorizontalForce(a, m) with m &gt;
        /// 0 and a in [0, 2π) reads back as a here; A = 1, B = 1 gives π/4.
        /// </summary>
        public double ForceHorizontalAngle
        {
            get
            {
                return GetVectorAngle(this.cForceAxisA, this.cForceAxisB, 0, 0);
            }
        }

        /// <summary>
        /// Magnitude times the cosine of the angle difference: magnitude 10 at angle 0 projected
        /// onto π/3 gives 5, and a direction more than π/2 away gives a negative value.
        /// </summary>
        public double RelativeMagnitude(double pRelativeAngle)
        {
            double VectorTotal = this.ForceHorizontalMagnitude;
            double VectorAngle = this.ForceHorizontalAngle;
            double RelativeVector = Math.Cos(pRelativeAngle - VectorAngle) * VectorTotal;
            return RelativeVector;
        }

        /// <summary>
        /// Returns axis A with the sign reversed; ChartingNorthing does the same for axis B.
        /// </summary>
        public double ChartingEasting()
        {
            return -cForceAxisA;
        }

        public double ChartingNorthing()
        {
            return -cForceAxisB;
        }

        /// <summary>
        /// Replaces both horizontal components: angle 0 puts the whole magnitude on axis B and π/2
        /// on axis A, so π/6 with magnitude 10 gives B ≈ 8.66 and A = 5. The magnitude is rounded
        /// to five decimals first, unlike in AddHorizontalForce.
        /// </summary>
        public void SetHorizontalForce(double pAngle, double pMagnitude, double pFactorApplied)
        {
            pMagnitude = Math.Round(pMagnitude, 5);
            cFactorApplied = pFactorApplied;

            cForceAxisB = Math.Cos(pAngle) * pMagnitude;
            cForceAxisA = Math.Sin(pAngle) * pMagnitude;
        }

        /// <summary>
        /// Sums the components but replaces the factor, so after adds with different factors the
        /// raw values divide the whole sum by the last factor given.
        /// </summary>
        public void AddHorizontalForce(double pAngle, double pMagnitude, double pFactorApplied)
        {

            cFactorApplied = pFactorApplied;

            cForceAxisB += Math.Cos(pAngle) * pMagnitude;
            cForceAxisA += Math.Sin(pAngle) * pMagnitude;
        }

        /// <summary>
        /// Same rule vertically: the force is summed, and the factor is replaced by the latest one.
        /// </summary>
        public void AddVerticalForce(double pForceVertical, double pFactorAppliedVertical)
        {

            cFactorAppliedVertical = pFactorAppliedVertical;
            cForceVertical += pForceVertical;
        }

        /// <summary>
        /// Turns an exact zero into 1e-26 so the quotient comes out very large and finite; any
        /// other value passes through unchanged.
        /// </summary>
        public static double legaldiv(double pValue)
        {
            if (pValue == 0) return 1e-26;
            return pValue;
        }

        /// <summary>
        /// Negates Y, then in each half-plane adds or subtracts an arctangent from that half's axis
        /// angle, giving 0 when the offset lies only along +Y, π/2 along +X, π along −Y and 3π/2
        /// along −X. A point on the centre gives 0. The final loops keep the result in [0, 2π).
        /// </summary>
        public static double GetVectorAngle(double point_X, double point_Y, double center_X, double center_Y)
        {
            point_Y = -point_Y;



            double result = 0;
            if (point_X > center_X)
            {
                if (point_Y == center_Y)
                {
                    result = 1.5707963267948966;
                }
                else if (point_Y < center_Y)
                {
                    result = 1.5707963267948966 - (Math.Atan((double)(center_Y - point_Y) / legaldiv((double)(point_X - center_X))));
                }
                else
                {
                    result = 1.5707963267948966 + (Math.Atan((double)(point_Y - center_Y) / legaldiv((double)(point_X - center_X))));
                }
            }
            else if (point_X < center_X)
            {
                if (point_Y == center_Y)
                {
                    result = 4.71238898038469;

                }
                else if (point_Y < center_Y)
                {
                    result = 4.71238898038469 + (Math.Atan((double)(center_Y - point_Y) / legaldiv((double)(center_X - point_X))));

                }
                else
                {
                    result = 4.71238898038469 - (Math.Atan((double)(point_Y - center_Y) / legaldiv((double)(center_X - point_X))));
                }
            }
            else if (point_Y > center_Y)
            {
                result = 3.141592653589793;
            }
            else if (point_Y < center_Y)
            {
                result = 0;
            }
            else
            {
                result = 0;
            }



            while (result < 0) result += 6.283185307179586;
            while (result >= 6.283185307179586) result -= 6.283185307179586;

            return result;
        }


        /// <summary>
        /// Stay NaN until a setter or Clone assigns them; a single horizontal factor serves both
        /// axes.
        /// </summary>
        private double cFactorApplied = double.NaN;
        private double cFactorAppliedVertical = double.NaN;
        public double cKz = double.NaN;
        public double cGrf = double.NaN;

    }
}
