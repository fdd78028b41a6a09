namespace LanlaNex
{
    /// <summary>
    /// Denotes the access level granted to a user.
    /// </summary>
    public enum OBRAVODepAccessLevel
    {
        /// <summary>
        /// Limited access.
        /// </summary>
        Limited = 10,

        /// <summary>
        /// Normal access.
        /// </summary>
        Normal = 50,

        /// <summary>
        /// Administrative access.
        /// </summary>
        Administrative = 100
    }
}
