namespace LanlaNex
{
    /// <summary>
    /// Denotes the valid structure types for a line.
    /// </summary>
    public enum StructureTypes
    {
        /// <summary>
        /// The user has not selected a structure type yet.
        /// </summary>
        Unset,

        /// <summary>
        /// Used to denote when a pole is NOT guyed (=GUYED), and it is NOT a deadend therefore.
        /// </summary>
        Unguyed_Tangent,

        /// <summary>
        /// Used to denote when a pole IS guyed (=GUYED), but it is NOT a deadend therefore.
        /// </summary>
        Guyed_Tangent,

        /// <summary>
        /// Used to denote when a pole is NOT guyed, but IS a deadend therefore due to a direction change in the line.
        /// </summary>
        Angle,

        /// <summary>
        /// Used to denote when a pole is guyed (=GUYED), but IS a deadend therefore due mostly to a direction change in the line.
        /// </summary>
        /// <remarks>
        /// Pole is a deadend because of the line's direction change.  The pole may also be a deadend for other reasons but the
        /// direction of the line change is the primary reason therefore.
        /// </remarks>
        Junction,

        /// <summary>
        /// Used to denote when a pole IS NOT guyed (=GUYED), but IS a deadend therefore for reasons other riding the direction change of the line.
        /// </summary>
        Deadend
    }
}
