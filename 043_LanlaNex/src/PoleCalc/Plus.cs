/*
 * Provides a deep copy by serialization round trip, degree/radian conversion with rounding, and
 * ReductionLocation, an angle kept in [0, 2π) at six decimals. The named constants use the same
 * rounding, so they compare equal to normalized locations.
 */
using System;

namespace PoleCalc
{
    public static class DataHelper
    {
        /// <summary>
        /// The item is serialized to a memory stream, rewound, and read back, so it and everything
        /// it references must be [Serializable], as the reduction classes are.
        /// </summary>
        public static T DeepCopy<T>(T item)
        {
            using (var memory = new System.IO.MemoryStream())
            {
                var binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                binaryFormatter.Serialize(memory, item);
                memory.Seek(0, System.IO.SeekOrigin.Begin);
                T result = (T)binaryFormatter.Deserialize(memory);
                return result;
            }
        }

        public static double RadiansToDegrees(double pRadians)
        {
            // Rounds to whole degrees, so 0.785398 becomes 45.
            return Math.Round(pRadians * 180.0 / Math.PI, 0);
        }

        public static double DegreesToRadians(double pDegrees)
        {
            // Rounds to six decimals, the precision the location properties keep, so 45 gives
            // 0.785398.
            return Math.Round(pDegrees * Math.PI / 180.0, 6);
        }
    }

    public struct ReductionLocation
    {
        private double cAngleInRadians;

        /// <summary>
        /// The angle is wrapped by whole turns into [0, 2π) and then rounded; -π/2 becomes
        /// 4.712389, equal to Minus90.
        /// </summary>
        public ReductionLocation(double pAngleInRadians)
        {
            double dTentativeValue = pAngleInRadians;
            while (dTentativeValue >= (2 * Math.PI))
            {
                dTentativeValue -= (2 * Math.PI);
            }
            while (dTentativeValue < 0.0)
            {
                dTentativeValue += (2 * Math.PI);
            }
            cAngleInRadians = Math.Round(dTentativeValue, 6);
        }

        /// <summary>
        /// Lets a double be assigned wherever a ReductionLocation is expected, normalizing it on
        /// the way.
        /// </summary>
        public static implicit operator ReductionLocation(double pValue)
        {
            return new ReductionLocation(pValue);
        }

        public static explicit operator double(ReductionLocation pReductionLocation)
        {
            return pReductionLocation.cAngleInRadians;
        }

        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Eight angles at 45° steps: the Plus values run from 0 to 3π/4 and the Minus values from
        /// π to 7π/4.
        /// </summary>
        public static double PlusLOL { get { return 0.0; } }
        public static double Plus45 { get { return Math.Round(Math.PI / 4.0, 6); } }
        public static double Plus90 { get { return Math.Round(Math.PI / 2.0, 6); } }
        public static double Plus135 { get { return Math.Round((3.0 / 4.0) * Math.PI, 6); } }
        public static double MinusLOL { get { return Math.Round(Math.PI, 6); } }
        public static double Minus135 { get { return Math.Round((5.0 / 4.0) * Math.PI, 6); } }
        public static double Minus90 { get { return Math.Round((3.0 / 2.0) * Math.PI, 6); } }
        public static double Minus45 { get { return Math.Round((7.0 / 4.0) * Math.PI, 6); } }
    }
}
