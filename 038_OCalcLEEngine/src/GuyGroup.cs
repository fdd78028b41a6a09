/*
 * Gathers guys whose lead angles lie within 5° of a guy already in the group, and finds the
 * group's mean direction by averaging unit vectors.
 */
using System;
using System.Collections.Generic;

namespace OCalcLE_Engine
{
    public class GuyGroup
    {
        public double AngleDegrees;

        public class Guy
        {
            public enum GuyType { DOWN, SIDEWALK, SPAN_HEAD, PUSHBRACE };

            public string Key = string.Empty;
            public GuyType Type;
            public double HeightIn;
            public double LeadLengthIn;
            public double LeadAngleDegrees;
            public double WireDiameterIn = 0.125;
            public double AllowedTension;
            public double AppliedTension;

            /// <summary>
            /// Folds the difference into 0–180°: 350° and 10° give 340, which becomes 20.
            /// </summary>
            public static double AngleDiff(double pAngleOneDegrees, double pAngleTwoDegrees)
            {
                double lAngleDifferenceDegrees = Math.Abs(pAngleOneDegrees - pAngleTwoDegrees) % 360.0;
                if (lAngleDifferenceDegrees > 180)
                    lAngleDifferenceDegrees = 360 - lAngleDifferenceDegrees;
                return Math.Abs(lAngleDifferenceDegrees);
            }
        }

        public List<Guy> Guys = new List<Guy>();

        /// <summary>
        /// Compares against every member. An empty group accepts nothing, so the first guy has to
        /// be added directly to Guys.
        /// </summary>
        public bool BelongsInGroup(Guy pGuy)
        {
            foreach (Guy lGuy in Guys)
                if (Guy.AngleDiff(pGuy.LeadAngleDegrees, lGuy.LeadAngleDegrees) <= 5)
                    return true;
            return false;
        }

        /// <summary>
        /// Vector averaging handles wrap-around: 350° and 10° average to 0° rather than 180°. The
        /// result lies in −180° to 180°, and an empty list yields NaN.
        /// </summary>
        public double MeanAngleDegrees()
        {
            double lX = 0.0;
            double lY = 0.0;
            int lCount = 0;
            foreach (Guy i in Guys)
            {
                // Convert degrees to radians
                double lRadians = i.LeadAngleDegrees * Math.PI / 180.0;
                lX += Math.Cos(lRadians);
                lY += Math.Sin(lRadians);
                lCount += 1;
            }
            // Convert average back to degrees
            double lMeanDegrees = Math.Atan2(lY / lCount, lX / lCount) * 180.0 / Math.PI;
            return lMeanDegrees;
        }
    }
}
