using System;

namespace PoleCalc
{
    /// <summary>
    /// Enum to define the type of surface for calculation purposes.
    /// </summary>
    public enum SurfaceTypes
    {
        /// <summary>
        /// Hasn't yet been selected by the user.
        /// </summary>
        Unset,

        /// <summary>
        /// Denotes that the surface equipment is mounted to the pole on is flat.
        /// </summary>
        Flat,

        /// <summary>
        /// Denotes that the surface equipment is mounted to the pole on is round.
        /// </summary>
        Round
    }
}
