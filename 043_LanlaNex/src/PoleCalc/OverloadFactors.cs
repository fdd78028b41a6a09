using System;

namespace PoleCalc
{
    /// <summary>
    /// Enum listing out the different types of NESC over-load factors.
    /// </summary>
    public enum OverloadFactors
    {
        /// <summary>
        /// NESC Transverse Wind overload factor.
        /// </summary>
        TransverseWind,

        /// <summary>
        /// NESC Transverse Wire overload factor.
        /// </summary>
        TransverseWire,

        /// <summary>
        /// NESC Vertical overload factor.
        /// </summary>
        Vertical,

        /// <summary>
        /// NESC Longitudinal overload factor.
        /// </summary>
        Longitudinal
    }
}
