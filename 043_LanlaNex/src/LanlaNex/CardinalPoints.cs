namespace LanlaNex
{
    /// <summary>
    /// Denotes valid cardinal directions to which a pole may be leaning, for instance.
    /// </summary>
    /// <remarks>
    /// Since enums in C# are immutable, there is no way to make this string-based other than to create a class out
    /// of the entity and to make the directions into objects of this class. However, this seems like overkill here,
    /// because at this point there are no plans to save these string-based values in a database, and the overhead of
    /// validating user input in as string values is negligible, it is believed. Therefore, it will suffice to do it
    /// as enum values.
    /// </remarks>
    public enum CardinalPoints
    {
        /// <summary>
        /// Denotes north.
        /// </summary>
        N,

        /// <summary>
        /// Denotes east.
        /// </summary>
        E,

        /// <summary>
        /// Denotes west.
        /// </summary>
        W,

        /// <summary>
        /// Denotes south.
        /// </summary>
        S,

        /// <summary>
        /// Denotes northeast.
        /// </summary>
        NE,

        /// <summary>
        /// Denotes northwest.
        /// </summary>
        NW,

        /// <summary>
        /// Denotes southeast.
        /// </summary>
        SE,

        /// <summary>
        /// Denotes southwest.
        /// </summary>
        SW
    };
}
