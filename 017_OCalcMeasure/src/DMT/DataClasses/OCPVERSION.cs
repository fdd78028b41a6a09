/*
 * Supplies one program-wide version string through a static field.
 */
using System.Runtime.CompilerServices;

namespace DMT.DataClasses
{
    public static class OCPVERSION
    {
        /// <summary>
        /// Not readonly, so any code can reassign this value at runtime.
        /// </summary>
        public static string gVersion = "5.0.2.16109";
    }
}
