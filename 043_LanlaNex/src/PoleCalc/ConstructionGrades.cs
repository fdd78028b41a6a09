namespace PoleCalc
{
    /// <summary>
    /// The construction grade of the pole being designed.
    /// </summary>
    public enum ConstructionGrades
    {
        /// <summary>
        /// Not yet set by the user.
        /// </summary>
        Unset,

        /// <summary>
        /// NESC Grade B
        /// </summary>
        NESC_Grade_B,

        /// <summary>
        /// NESC Grade C
        /// </summary>
        NESC_Grade_C,

        /// <summary>
        /// NESC Grade C at crossings.
        /// </summary>
        NESC_Grade_C_at_Crossing
    }
}
