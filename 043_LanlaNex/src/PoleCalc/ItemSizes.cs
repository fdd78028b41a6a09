using System;

namespace PoleCalc
{
    /// <summary>
    /// Enum of possible equipment sizes.
    /// </summary>
    /// <remarks>
    /// This is similar to what we have as an enum for guy states.
    /// </remarks>
    public enum ItemSizes
    {
        /// <summary>
        /// Used when the item size has NOT been selected by the user.
        /// </summary>
        Unset,

        /// <summary>
        /// Extra-small
        /// </summary>
        ExtraSmall,

        /// <summary>
        /// Small
        /// </summary>
        Small,

        /// <summary>
        /// Medium
        /// </summary>
        Medium,

        /// <summary>
        /// Large
        /// </summary>
        Large,

        /// <summary>
        /// Extra-large
        /// </summary>
        ExtraLarge
    }
}
