/*
 * Wraps one material element and presents its physical and section constants as double properties,
 * plus Name and Description as strings. Each property reads and writes the element under a key
 * equal to its name. No value is cached or derived in the helper: Area, ShearModulus and the rest
 * are each stored on their own, and none is computed from the others. The Category attributes sort
 * the properties into Standard, Constants, Shear, Capacity, Dimensions and Moments groups, and the
 * declaration order follows that grouping.
 */
namespace PPL_Plugin_Helper
{
    /// <summary>
    /// PPLMaterial helper class.
    /// </summary>
    public  class PPLMaterialHelper
    {
        /// <summary>
        /// Element.
        /// </summary>
        private LanlaNex.PPLMaterial cElement;
        
        /// <summary>
        /// To initialize with an element.
        /// </summary>
        /// <param name="pElement">element</param>
        public PPLMaterialHelper(LanlaNex.PPLMaterial pElement)
        {
            // No null check is made. A null element fails with a NullReferenceException on the
            // first property access.
            cElement = pElement;
        }
        
        /// <summary>
        /// Element.
        /// </summary>
        public LanlaNex.PPLMaterial Element
        {
            get
            {
                // Returns the wrapped element for calls the typed properties do not cover.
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
                return cElement.GetValueString("Description");
            }
            set
            {
                cElement.SetValue("Description", value);
            }
        }

        /// <summary>
        /// Name
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Name")]
        [System.ComponentModel.Category("Standard")]
        public string Name
        {
            get
            {
                // Name and Description are strings, and a null value is passed to SetValue without
                // a check.
                return cElement.GetValueString("Name");
            }
            set
            {
                cElement.SetValue("Name", value);
            }
        }

        /// <summary>
        /// YoungsModulus
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("YoungsModulus")]
        [System.ComponentModel.Category("Constants")]
        public double YoungsModulus
        {
            get
            {
                // YoungsModulus, PoissonsRatio, Density and ThermalCoefficient form the Constants
                // group. The helper does no unit conversion, so values stay in whatever units the
                // element uses.
                return cElement.GetValueDouble("YoungsModulus");
            }
            set
            {
                cElement.SetValue("YoungsModulus", value);
            }
        }

        /// <summary>
        /// PoissonsRatio
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("PoissonsRatio")]
        [System.ComponentModel.Category("Constants")]
        public double PoissonsRatio
        {
            get
            {
                return cElement.GetValueDouble("PoissonsRatio");
            }
            set
            {
                // PoissonsRatio has no range check, so any double is written exactly as given.
                cElement.SetValue("PoissonsRatio", value);
            }
        }

        /// <summary>
        /// Density
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Density")]
        [System.ComponentModel.Category("Constants")]
        public double Density
        {
            get
            {
                return cElement.GetValueDouble("Density");
            }
            set
            {
                cElement.SetValue("Density", value);
            }
        }

        /// <summary>
        /// ThermalCoefficient
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("ThermalCoefficient")]
        [System.ComponentModel.Category("Constants")]
        public double ThermalCoefficient
        {
            get
            {
                return cElement.GetValueDouble("ThermalCoefficient");
            }
            set
            {
                cElement.SetValue("ThermalCoefficient", value);
            }
        }

        /// <summary>
        /// ShearAreaY
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("ShearAreaY")]
        [System.ComponentModel.Category("Shear")]
        public double ShearAreaY
        {
            get
            {
                // ShearAreaY and ShearAreaZ use two separate keys, one per axis, and share no
                // value.
                return cElement.GetValueDouble("ShearAreaY");
            }
            set
            {
                cElement.SetValue("ShearAreaY", value);
            }
        }

        /// <summary>
        /// ShearAreaZ
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("ShearAreaZ")]
        [System.ComponentModel.Category("Shear")]
        public double ShearAreaZ
        {
            get
            {
                return cElement.GetValueDouble("ShearAreaZ");
            }
            set
            {
                cElement.SetValue("ShearAreaZ", value);
            }
        }

        /// <summary>
        /// ShearModulus
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("ShearModulus")]
        [System.ComponentModel.Category("Shear")]
        public double ShearModulus
        {
            get
            {
                // ShearModulus is stored directly. Setting YoungsModulus or PoissonsRatio does not
                // change it.
                return cElement.GetValueDouble("ShearModulus");
            }
            set
            {
                cElement.SetValue("ShearModulus", value);
            }
        }

        /// <summary>
        /// ShearStrengthY
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("ShearStrengthY")]
        [System.ComponentModel.Category("Shear")]
        public double ShearStrengthY
        {
            get
            {
                // The shear strengths come as a Y and Z pair, like the shear areas, each under its
                // own key.
                return cElement.GetValueDouble("ShearStrengthY");
            }
            set
            {
                cElement.SetValue("ShearStrengthY", value);
            }
        }

        /// <summary>
        /// ShearStrengthZ
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("ShearStrengthZ")]
        [System.ComponentModel.Category("Shear")]
        public double ShearStrengthZ
        {
            get
            {
                return cElement.GetValueDouble("ShearStrengthZ");
            }
            set
            {
                cElement.SetValue("ShearStrengthZ", value);
            }
        }

        /// <summary>
        /// BucklingStrength
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("BucklingStrength")]
        [System.ComponentModel.Category("Capacity")]
        public double BucklingStrength
        {
            get
            {
                // BucklingStrength and TensionStrength are separate doubles in Capacity. The
                // helper does not compare them with each other or with the moment capacities.
                return cElement.GetValueDouble("BucklingStrength");
            }
            set
            {
                cElement.SetValue("BucklingStrength", value);
            }
        }

        /// <summary>
        /// TensionStrength
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("TensionStrength")]
        [System.ComponentModel.Category("Capacity")]
        public double TensionStrength
        {
            get
            {
                return cElement.GetValueDouble("TensionStrength");
            }
            set
            {
                cElement.SetValue("TensionStrength", value);
            }
        }

        /// <summary>
        /// MomentCapacityY
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("MomentCapacityY")]
        [System.ComponentModel.Category("Capacity")]
        public double MomentCapacityY
        {
            get
            {
                // The moment capacities are declared in the order Y, Z, X. Each uses its own key,
                // so the order of declaration does not affect what is stored.
                return cElement.GetValueDouble("MomentCapacityY");
            }
            set
            {
                cElement.SetValue("MomentCapacityY", value);
            }
        }

        /// <summary>
        /// MomentCapacityZ
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("MomentCapacityZ")]
        [System.ComponentModel.Category("Capacity")]
        public double MomentCapacityZ
        {
            get
            {
                return cElement.GetValueDouble("MomentCapacityZ");
            }
            set
            {
                cElement.SetValue("MomentCapacityZ", value);
            }
        }

        /// <summary>
        /// MomentCapacityX
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("MomentCapacityX")]
        [System.ComponentModel.Category("Capacity")]
        public double MomentCapacityX
        {
            get
            {
                return cElement.GetValueDouble("MomentCapacityX");
            }
            set
            {
                cElement.SetValue("MomentCapacityX", value);
            }
        }

        /// <summary>
        /// Area
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Area")]
        [System.ComponentModel.Category("Dimensions")]
        public double Area
        {
            get
            {
                // Area is stored rather than computed. Changing DimensionY or DimensionZ leaves
                // Area as it was.
                return cElement.GetValueDouble("Area");
            }
            set
            {
                cElement.SetValue("Area", value);
            }
        }

        /// <summary>
        /// DimensionY
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("DimensionY")]
        [System.ComponentModel.Category("Dimensions")]
        public double DimensionY
        {
            get
            {
                // DimensionY and DimensionZ are independent doubles, and neither is checked
                // against Area.
                return cElement.GetValueDouble("DimensionY");
            }
            set
            {
                cElement.SetValue("DimensionY", value);
            }
        }

        /// <summary>
        /// DimensionZ
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("DimensionZ")]
        [System.ComponentModel.Category("Dimensions")]
        public double DimensionZ
        {
            get
            {
                return cElement.GetValueDouble("DimensionZ");
            }
            set
            {
                cElement.SetValue("DimensionZ", value);
            }
        }

        /// <summary>
        /// IcePerimiter
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("IcePerimiter")]
        [System.ComponentModel.Category("Dimensions")]
        public double IcePerimiter
        {
            get
            {
                // IcePerimiter is spelled the same way in the property name and in the key, as
                // every property here uses its own name as the key.
                return cElement.GetValueDouble("IcePerimiter");
            }
            set
            {
                cElement.SetValue("IcePerimiter", value);
            }
        }

        /// <summary>
        /// WindArea
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("WindArea")]
        [System.ComponentModel.Category("Dimensions")]
        public double WindArea
        {
            get
            {
                // WindArea is a separate double from Area, and neither is derived from the other.
                return cElement.GetValueDouble("WindArea");
            }
            set
            {
                cElement.SetValue("WindArea", value);
            }
        }

        /// <summary>
        /// Iyy
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Iyy")]
        [System.ComponentModel.Category("Moments")]
        public double Iyy
        {
            get
            {
                // Iyy, Izz and Jxx form the Moments group. Each is stored as given, and none is
                // computed from the dimensions.
                return cElement.GetValueDouble("Iyy");
            }
            set
            {
                cElement.SetValue("Iyy", value);
            }
        }

        /// <summary>
        /// Izz
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Izz")]
        [System.ComponentModel.Category("Moments")]
        public double Izz
        {
            get
            {
                return cElement.GetValueDouble("Izz");
            }
            set
            {
                cElement.SetValue("Izz", value);
            }
        }

        /// <summary>
        /// Jxx
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Jxx")]
        [System.ComponentModel.Category("Moments")]
        public double Jxx
        {
            get
            {
                // Jxx is the last property. Like the others, it is a plain double with no range
                // check.
                return cElement.GetValueDouble("Jxx");
            }
            set
            {
                cElement.SetValue("Jxx", value);
            }
        }
    }
}
