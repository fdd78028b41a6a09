namespace PoleCalc
{
    /// <summary>
    /// Defines different vertical load zones on a pole.
    /// </summary>
    public enum PoleZones
    {
        /// <summary>
        /// Not set.  Should not ever occur in normal operation.
        /// </summary>
        Unset,

        /// <summary>
        /// For communication equipment
        /// </summary>
        Communication,

        /// <summary>
        /// For low voltage, power equipment
        /// </summary>
        PowerLow,

        /// <summary>
        /// For high voltage power equipment
        /// </summary>
        PowerTop
    }
}
