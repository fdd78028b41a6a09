/*
 * Wraps a single junction-node element and exposes its named values as typed properties. Each
 * property reads from and writes to the element on every access, so the helper itself holds no
 * copy of any value. String and double properties pass their key straight to the element's typed
 * getter or to SetValue. Only the Side property goes through a pair of private converters between
 * the Side_val enum and its text form. Every property carries a Description attribute and a
 * Category attribute, and all categories here are "Standard", which groups them under one heading
 * in a property grid.
 */
namespace PPL_Plugin_Helper
{
    /// <summary>
    /// PPLJunctionNode helper class.
    /// </summary>
    public  class PPLJunctionNodeHelper
    {
        /// <summary>
        /// Element.
        /// </summary>
        private LanlaNex.PPLJunctionNode cElement;
        
        /// <summary>
        /// To initialize with an element.
        /// </summary>
        /// <param name="pElement">element</param>
        public PPLJunctionNodeHelper(LanlaNex.PPLJunctionNode pElement)
        {
            // No null check is made here. A null element fails later, as a NullReferenceException
            // on the first property access, because every accessor dereferences cElement.
            cElement = pElement;
        }
        
        /// <summary>
        /// Element.
        /// </summary>
        public LanlaNex.PPLJunctionNode Element
        {
            get
            {
                // Returns the element passed to the constructor, so callers can make calls that
                // the typed properties do not cover.
                return cElement;
            }
        }


        /// <summary>
        /// Description
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Description")]
        [System.ComponentModel.Category("Standard")]
        public string Description
        {
            get
            {
                // The key text is the same as the property name. Renaming the property would not
                // change the key, so it would still reach the same stored value.
                return cElement.GetValueString("Description");
            }
            set
            {
                // Writes go straight to the element. Reading Description back afterwards asks the
                // element again rather than a cached copy.
                cElement.SetValue("Description", value);
            }
        }

        /// <summary>
        /// Owner
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Owner")]
        [System.ComponentModel.Category("Standard")]
        public string Owner
        {
            get
            {
                return cElement.GetValueString("Owner");
            }
            set
            {
                cElement.SetValue("Owner", value);
            }
        }

        /// <summary>
        /// Node
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Node")]
        [System.ComponentModel.Category("Standard")]
        public string Node
        {
            get
            {
                return cElement.GetValueString("Node");
            }
            set
            {
                cElement.SetValue("Node", value);
            }
        }

        /// <summary>
        /// CoordinateZ
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("CoordinateZ")]
        [System.ComponentModel.Category("Standard")]
        public double CoordinateZ
        {
            get
            {
                // CoordinateZ and CoordinateA go through the double getter. SetValue is handed a
                // double here and a string for Side, so it accepts both kinds of value.
                return cElement.GetValueDouble("CoordinateZ");
            }
            set
            {
                cElement.SetValue("CoordinateZ", value);
            }
        }

        /// <summary>
        /// CoordinateA
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("CoordinateA")]
        [System.ComponentModel.Category("Standard")]
        public double CoordinateA
        {
            get
            {
                return cElement.GetValueDouble("CoordinateA");
            }
            set
            {
                cElement.SetValue("CoordinateA", value);
            }
        }

        /// <summary>
        /// Enum: Side_val
        /// </summary>
        public enum Side_val {
            /// <summary>
            /// In declaration order Tip has the value 0 and Both the value 6. Each member's
            /// DescriptionAttribute text equals the string the converters use, but the converters
            /// never read the attribute.
            /// </summary>
            [System.ComponentModel.DescriptionAttribute("Tip")]
            Tip,
            [System.ComponentModel.DescriptionAttribute("Street")]
            Street,
            [System.ComponentModel.DescriptionAttribute("Field")]
            Field,
            [System.ComponentModel.DescriptionAttribute("Inline")]
            Inline,
            [System.ComponentModel.DescriptionAttribute("Front")]
            Front,
            [System.ComponentModel.DescriptionAttribute("Back")]
            Back,
            [System.ComponentModel.DescriptionAttribute("Both")]
            Both
        }

        /// <summary>
        /// String to enum conversion
        /// </summary>
        /// <param name="pKey">string</param>
        /// <returns>Enum value</returns>
        private Side_val String_to_Side_val(string pKey)
        {
            // The switch is an exact, case-sensitive match. "Street" returns Side_val.Street,
            // while "street", " Street" or a null string falls to default and throws.
            switch (pKey)
            {
                case "Tip":
                    return Side_val.Tip;
                case "Street":
                    return Side_val.Street;
                case "Field":
                    return Side_val.Field;
                case "Inline":
                    return Side_val.Inline;
                case "Front":
                    return Side_val.Front;
                case "Back":
                    return Side_val.Back;
                case "Both":
                    return Side_val.Both;
                default:
                    // A plain System.Exception is raised, so a caller must catch the base type.
                    // The Side getter lets it propagate.
                    throw new System.Exception("string does not match enum value");
            }
        }

        /// <summary>
        /// Enum to string conversion
        /// </summary>
        /// <param name="pKey">Enum value</param>
        /// <returns>string</returns>
        private string Side_val_to_String(Side_val pKey)
        {
            // This switch maps the same seven pairs as String_to_Side_val, so Front converts to
            // "Front" and back to Front. Both lists must stay in step when a member is added.
            switch (pKey)
            {
                case Side_val.Tip:
                    return "Tip";
                case Side_val.Street:
                    return "Street";
                case Side_val.Field:
                    return "Field";
                case Side_val.Inline:
                    return "Inline";
                case Side_val.Front:
                    return "Front";
                case Side_val.Back:
                    return "Back";
                case Side_val.Both:
                    return "Both";
                default:
                    // Reachable only with a cast integer outside 0 to 6, such as (Side_val)7,
                    // because every declared member has its own case.
                    throw new System.Exception("enum value unexpected");
            }
        }

        /// <summary>
        /// Side
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Side")]
        [System.ComponentModel.Category("Standard")]
        public Side_val Side
        {
            get
            {
                // The stored text is converted on each call, so any stored text other than the
                // seven names makes reading Side throw.
                return String_to_Side_val(cElement.GetValueString("Side"));
            }
            set
            {
                // The enum is stored by its name, not its integer, so Side_val.Both is written as
                // "Both".
                cElement.SetValue("Side", Side_val_to_String(value));
            }
        }

        /// <summary>
        /// CoordinateX
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("CoordinateX")]
        [System.ComponentModel.Category("Standard")]
        public double CoordinateX
        {
            get
            {
                // CoordinateX reads and writes doubles like CoordinateZ and CoordinateA. This
                // class has no CoordinateY property.
                return cElement.GetValueDouble("CoordinateX");
            }
            set
            {
                cElement.SetValue("CoordinateX", value);
            }
        }

        /// <summary>
        /// WidthInInches
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("WidthInInches")]
        [System.ComponentModel.Category("Standard")]
        public double WidthInInches
        {
            get
            {
                return cElement.GetValueDouble("WidthInInches");
            }
            set
            {
                // No unit conversion or range check is applied, so any double, negatives and NaN
                // included, goes to SetValue unchanged.
                cElement.SetValue("WidthInInches", value);
            }
        }

        /// <summary>
        /// Weight
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Weight")]
        [System.ComponentModel.Category("Standard")]
        public double Weight
        {
            get
            {
                // Weight follows the same double pattern as WidthInInches. The class ends here.
                return cElement.GetValueDouble("Weight");
            }
            set
            {
                cElement.SetValue("Weight", value);
            }
        }
    }
}
