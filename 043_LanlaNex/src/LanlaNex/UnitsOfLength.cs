namespace LanlaNex
{
    /// <summary>
    /// Denotes units for long distances.
    /// </summary>
    public enum UnitsOfLength
    {
        /// <summary>
        /// Statute miles.
        /// </summary>
        Mile,

        /// <summary>
        /// Nautical miles.
        /// </summary>
        NauticalMiles,

        /// <summary>
        /// Kilometers.
        /// </summary>
        Kilometer
    }
}
