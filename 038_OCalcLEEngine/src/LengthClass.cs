/*
 * Holds a shared, static lookup from string keys to PoleDef lists.
 */
using System.Collections.Generic;

namespace OCalcLE_Engine
{
    public static partial class LengthClass
    {
        /// <summary>
        /// Declared without an initializer, so it is null until something assigns it.
        /// </summary>
        public static Dictionary<string, List<PoleDef>> cPoleLengthClass;
    }
}
