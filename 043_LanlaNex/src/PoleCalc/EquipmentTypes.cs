using System;

namespace PoleCalc
{
    /// <summary>
    /// Enum of possible equipment types, for eventual pole equipment calculations.
    /// </summary>
    public enum EquipmentTypes
    {
        /// <summary>
        /// Has not yet been selected by user.
        /// </summary>
        Unset,

        /// <summary>
        /// Streetlight.
        /// </summary>
        Streetlight,

        /// <summary>
        /// Transformer.
        /// </summary>
        Transformer,

        /// <summary>
        /// Any item that is not a streetlight or a transformer will be classified here.
        /// </summary>
        Miscellaneous
    }
}
