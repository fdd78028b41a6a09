/*
 * Wraps three element objects from the LanlaNex namespace (transformer, streetlight and guy/brace)
 * in helper classes that expose each named attribute of the element as a typed .NET property.
 * Every getter reads through the wrapped element's GetValueDouble, GetValueString, GetValueInt or
 * GetValueBoolean with a fixed string key. Every setter writes through SetValue with that same
 * key, so the helpers keep no copy of any value and each read goes back to the element. Attributes
 * whose stored value is one of a fixed set of words go through a nested enum and a pair of private
 * switch converters that map between enum members and the exact stored strings. The
 * System.ComponentModel Description and Category attributes give each property a caption and a
 * group for property-browsing tools such as a PropertyGrid.
 */
using System;

namespace PPL_Plugin_Helper
{
    //-------------------------------------------------------------------------
    public class PPLTransformerHelper
    {
        /// <summary>
        /// The wrapped transformer. Every property below reads and writes through it, and it is
        /// assigned only in the constructor, so a helper stays bound to the element it was built
        /// with.
        /// </summary>
        private LanlaNex.PPLTransformer cElement;

        /// <summary>
        /// Takes the element without a null check; a null reference is stored as given and only
        /// fails, with a NullReferenceException, on the first property access.
        /// </summary>
        public PPLTransformerHelper( LanlaNex.PPLTransformer pElement)
        {
            cElement = pElement;
        }

        /// <summary>
        /// Gives callers the wrapped element itself, for members this helper does not surface;
        /// changes made through it and through the helper's properties act on the same object.
        /// </summary>
        public LanlaNex.PPLTransformer Element
        {
            get { return cElement; }
        }

        //---------------------------------------------------------------------
        [System.ComponentModel.Description("CoordinateX")]
        [System.ComponentModel.Category("Standard")]
        public double CoordinateX
        {
            // The key string must match the element's attribute name exactly. The property name is
            // only the .NET face, so renaming the property leaves the key untouched, while editing
            // the key changes which stored value is reached.
            get { return cElement.GetValueDouble("CoordinateX"); }
            // Writes straight through with no range check in the helper, so the next get returns
            // whatever the element now holds for this key.
            set { cElement.SetValue("CoordinateX", value ); }
        }

        [System.ComponentModel.Description("Description")]
        [System.ComponentModel.Category("Standard")]
        public string Description
        {
            get { return cElement.GetValueString("Description"); }
            set { cElement.SetValue("Description", value ); }
        }

        [System.ComponentModel.Description("Owner")]
        [System.ComponentModel.Category("Standard")]
        public string Owner
        {
            get { return cElement.GetValueString("Owner"); }
            set { cElement.SetValue("Owner", value ); }
        }

        [System.ComponentModel.Description("CoordinateZ")]
        [System.ComponentModel.Category("Standard")]
        public double CoordinateZ
        {
            get { return cElement.GetValueDouble("CoordinateZ"); }
            set { cElement.SetValue("CoordinateZ", value ); }
        }

        [System.ComponentModel.Description("CoordinateA")]
        [System.ComponentModel.Category("Standard")]
        public double CoordinateA
        {
            get { return cElement.GetValueDouble("CoordinateA"); }
            set { cElement.SetValue("CoordinateA", value ); }
        }

        [System.ComponentModel.Description("Pole Gap")]
        [System.ComponentModel.Category("Standard")]
        public double Pole_Gap
        {
            // The stored key has a space ("Pole Gap") while the property name uses an underscore,
            // since a C# identifier cannot contain a space; both the getter and the setter must
            // keep the spaced key.
            get { return cElement.GetValueDouble("Pole Gap"); }
            set { cElement.SetValue("Pole Gap", value ); }
        }

        //------------------------
        public enum Type_val
        {
            /// <summary>
            /// Members map one to one onto the words the two converters below handle. The
            /// Description text matches each stored word, but the converters use their own literal
            /// cases, so a new member has to be added here and to both switches.
            /// </summary>
            [System.ComponentModel.Description("Transformer")]
            Transformer,      
            [System.ComponentModel.Description("Regulator")]
            Regulator,      
            [System.ComponentModel.Description("Capacitor")]
            Capacitor,      
            [System.ComponentModel.Description("Switch")]
            Switch,      
            [System.ComponentModel.Description("Fuse")]
            Fuse,      
            [System.ComponentModel.Description("Box")]
            Box      
        }

        [System.ComponentModel.Description("Type")]
        [System.ComponentModel.Category("Standard")]
        public Type_val Type
        {
            // Type round-trips through text: a stored "Fuse" reads as Type_val.Fuse, and setting
            // Type_val.Box stores "Box". An unrecognised stored word makes this getter throw
            // instead of returning a fallback.
            get { return String_to_Type_val( cElement.GetValueString("Type") ); }
            set { cElement.SetValue("Type", Type_val_to_String(value) );}
        }
       
         /// <summary>
         /// Matches with an ordinal, case-sensitive string switch, so "fuse" or "Fuse " fall
         /// through to the default and throw System.Exception. A null or empty stored value also
         /// matches no case and throws.
         /// </summary>
         private Type_val String_to_Type_val( string pKey )
        {
            switch (pKey)
            {
                case "Transformer":
                    return Type_val.Transformer;
                case "Regulator":
                    return Type_val.Regulator;
                case "Capacitor":
                    return Type_val.Capacitor;
                case "Switch":
                    return Type_val.Switch;
                case "Fuse":
                    return Type_val.Fuse;
                case "Box":
                    return Type_val.Box;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }

        /// <summary>
        /// The reverse mapping. The members run from Transformer = 0 to Box = 5, so the default
        /// branch is reached only by a value cast from an integer outside that range, such as
        /// (Type_val)6.
        /// </summary>
        private string Type_val_to_String( Type_val pKey)
        {
            switch (pKey)
            {
                case Type_val.Transformer:
                    return "Transformer";
                case Type_val.Regulator:
                    return "Regulator";
                case Type_val.Capacitor:
                    return "Capacitor";
                case Type_val.Switch:
                    return "Switch";
                case Type_val.Fuse:
                    return "Fuse";
                case Type_val.Box:
                    return "Box";
                default:
                    throw new System.Exception("enum value unexpected");
            }
        }
 
        //------------------------
        public enum Mount_val
        {
            /// <summary>
            /// Only these two mount forms are recognised; any other stored word makes the Mount
            /// getter throw.
            /// </summary>
            [System.ComponentModel.Description("Pole")]
            Pole,      
            [System.ComponentModel.Description("Rack")]
            Rack      
        }

        [System.ComponentModel.Category("Standard")]
        [System.ComponentModel.Description("Mount")]
        public Mount_val Mount
        {
            // Same text round-trip as Type: a stored "Rack" reads as Mount_val.Rack, and setting
            // Mount_val.Pole writes "Pole".
            get { return String_to_Mount_val(cElement.GetValueString("Mount")); }
            set { cElement.SetValue("Mount", Mount_val_to_String(value));}
        }
       
         /// <summary>
         /// Exact, case-sensitive match; a null, empty or differently spelled value throws.
         /// </summary>
         private Mount_val String_to_Mount_val( string pKey )
        {
            switch (pKey)
            {
                case "Pole":
                    return Mount_val.Pole;
                case "Rack":
                    return Mount_val.Rack;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }

        /// <summary>
        /// Pole is 0 and Rack is 1, so only an undeclared value such as (Mount_val)2 reaches the
        /// default.
        /// </summary>
        private string Mount_val_to_String( Mount_val pKey)
        {
            switch (pKey)
            {
                case Mount_val.Pole:
                    return "Pole";
                case Mount_val.Rack:
                    return "Rack";
                default:
                    throw new System.Exception("enum value unexpected");
            }
        }

        [System.ComponentModel.Description("Qty")]
        [System.ComponentModel.Category("Standard")]
        public int Qty
        {
            // Read through the integer accessor, unlike the surrounding double values, and the
            // setter hands SetValue an int.
            get { return cElement.GetValueInt("Qty"); }
            set { cElement.SetValue("Qty", value ); }
        }

        [System.ComponentModel.Description("Array Angle")]
        [System.ComponentModel.Category("Standard")]
        public double Array_Angle
        {
            // Another key with a space ("Array Angle") behind an underscored property name.
            get { return cElement.GetValueDouble("Array Angle"); }
            set { cElement.SetValue("Array Angle", value ); }
        }

        [System.ComponentModel.Description("Rack Spacing")]
        [System.ComponentModel.Category("Standard")]
        public double Rack_Spacing
        {
            // The key is "Rack Spacing" with a space, not the property name.
            get { return cElement.GetValueDouble("Rack Spacing"); }
            set { cElement.SetValue("Rack Spacing", value ); }
        }
        /// <summary>
        /// Dimension keys carry the unit in their name. The helper does no unit conversion, so the
        /// number stored is exactly the number given.
        /// </summary>
        [System.ComponentModel.Description("DiameterInInches")]
        [System.ComponentModel.Category("Standard")]
        public double DiameterInInches
        {
            get { return cElement.GetValueDouble("DiameterInInches"); }
            set { cElement.SetValue("DiameterInInches", value ); }
        }

        [System.ComponentModel.Description("HeightInInches")]
        [System.ComponentModel.Category("Standard")]
        public double HeightInInches
        {
            get { return cElement.GetValueDouble("HeightInInches"); }
            set { cElement.SetValue("HeightInInches", value ); }
        }

        [System.ComponentModel.Description("DepthInInches")]
        [System.ComponentModel.Category("Standard")]
        public double DepthInInches
        {
            get { return cElement.GetValueDouble("DepthInInches"); }
            set { cElement.SetValue("DepthInInches", value ); }
        }

        [System.ComponentModel.Description("Weight")]
        [System.ComponentModel.Category("Standard")]
        public double Weight
        {
            // Passed through unchanged, like every double property here.
            get { return cElement.GetValueDouble("Weight"); }
            set { cElement.SetValue("Weight", value ); }
        }

        [System.ComponentModel.Description("WindDragCoef")]
        [System.ComponentModel.Category("Standard")]
        public double WindDragCoef
        {
            // The same key is read by the streetlight and guy/brace helpers, each against its own
            // wrapped element.
            get { return cElement.GetValueDouble("WindDragCoef"); }
            set { cElement.SetValue("WindDragCoef", value ); }
        }

    }

    //-------------------------------------------------------------------------
    public class PPLStreetlightHelper
    {
        /// <summary>
        /// The wrapped streetlight, assigned only in the constructor and used by every property of
        /// this helper.
        /// </summary>
        private LanlaNex.PPLStreetlight cElement;

        /// <summary>
        /// Stores the reference without checking it; a null only surfaces when a property is first
        /// read or written.
        /// </summary>
        public PPLStreetlightHelper( LanlaNex.PPLStreetlight pElement)
        {
            cElement = pElement;
        }

        /// <summary>
        /// Returns the same object the properties act on, so edits made through either are visible
        /// to the other.
        /// </summary>
        public LanlaNex.PPLStreetlight Element
        {
            get { return cElement; }
        }

        //---------------------------------------------------------------------
        [System.ComponentModel.Description("CoordinateX")]
        [System.ComponentModel.Category("Standard")]
        public double CoordinateX
        {
            // Same direct pass-through as the transformer helper: no caching, and the key must
            // match the element's attribute name.
            get { return cElement.GetValueDouble("CoordinateX"); }
            set { cElement.SetValue("CoordinateX", value ); }
        }

        [System.ComponentModel.Description("Description")]
        [System.ComponentModel.Category("Standard")]
        public string Description
        {
            // Strings are passed through as they are, with no trimming or validation.
            get { return cElement.GetValueString("Description"); }
            set { cElement.SetValue("Description", value ); }
        }

        [System.ComponentModel.Description("Owner")]
        [System.ComponentModel.Category("Standard")]
        public string Owner
        {
            get { return cElement.GetValueString("Owner"); }
            set { cElement.SetValue("Owner", value ); }
        }

        //------------------------
        public enum Type_val
        {
            /// <summary>
            /// Three stored words contain a space ("Spot Light", "Flood Light", "Traffic Signal")
            /// while the members use underscores. Enum.ToString would give "Spot_Light", which is
            /// not the stored word, so each member is mapped explicitly in both converters.
            /// </summary>
            [System.ComponentModel.Description("General")]
            General,      
            [System.ComponentModel.Description("Decorative")]
            Decorative,      
            [System.ComponentModel.Description("Spot Light")]
            Spot_Light,      
            [System.ComponentModel.Description("Flood Light")]
            Flood_Light,      
            [System.ComponentModel.Description("Traffic Signal")]
            Traffic_Signal      
        }

        [System.ComponentModel.Description("Type")]
        [System.ComponentModel.Category("Standard")]
        public Type_val Type
        {
            // Parses the stored word on every get and converts back on every set; no parsed value
            // is kept in the helper.
            get { return String_to_Type_val(cElement.GetValueString("Type")); }
            set { cElement.SetValue("Type", Type_val_to_String(value));}
        }
       
         /// <summary>
         /// A stored "Flood Light" returns Type_val.Flood_Light, but "Flood_Light" or "flood light"
         /// match no case and throw System.Exception, as does a null value.
         /// </summary>
         private Type_val String_to_Type_val( string pKey )
        {
            switch (pKey)
            {
                case "General":
                    return Type_val.General;
                case "Decorative":
                    return Type_val.Decorative;
                case "Spot Light":
                    return Type_val.Spot_Light;
                case "Flood Light":
                    return Type_val.Flood_Light;
                case "Traffic Signal":
                    return Type_val.Traffic_Signal;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }

        /// <summary>
        /// The members run from General = 0 to Traffic_Signal = 4, so (Type_val)5 or any other
        /// undeclared value reaches the default and throws.
        /// </summary>
        private string Type_val_to_String( Type_val pKey)
        {
            switch (pKey)
            {
                case Type_val.General:
                    return "General";
                case Type_val.Decorative:
                    return "Decorative";
                case Type_val.Spot_Light:
                    return "Spot Light";
                case Type_val.Flood_Light:
                    return "Flood Light";
                case Type_val.Traffic_Signal:
                    return "Traffic Signal";
                default:
                    throw new System.Exception("enum value unexpected");
            }
        }

        [System.ComponentModel.Description("CoordinateZ")]
        [System.ComponentModel.Category("Standard")]
        public double CoordinateZ
        {
            // CoordinateZ and CoordinateA use the same keys as the transformer helper but read
            // this streetlight's own values.
            get { return cElement.GetValueDouble("CoordinateZ"); }
            set { cElement.SetValue("CoordinateZ", value ); }
        }

        [System.ComponentModel.Description("CoordinateA")]
        [System.ComponentModel.Category("Standard")]
        public double CoordinateA
        {
            get { return cElement.GetValueDouble("CoordinateA"); }
            set { cElement.SetValue("CoordinateA", value ); }
        }

        [System.ComponentModel.Description("LengthInInches")]
        [System.ComponentModel.Category("Standard")]
        public double LengthInInches
        {
            // The arm and can dimension keys state inches in their names; values go through as
            // given with no conversion.
            get { return cElement.GetValueDouble("LengthInInches"); }
            set { cElement.SetValue("LengthInInches", value ); }
        }

        [System.ComponentModel.Description("ArmDiameterInInches")]
        [System.ComponentModel.Category("Standard")]
        public double ArmDiameterInInches
        {
            get { return cElement.GetValueDouble("ArmDiameterInInches"); }
            set { cElement.SetValue("ArmDiameterInInches", value ); }
        }

        [System.ComponentModel.Description("ArmRiseInInches")]
        [System.ComponentModel.Category("Standard")]
        public double ArmRiseInInches
        {
            get { return cElement.GetValueDouble("ArmRiseInInches"); }
            set { cElement.SetValue("ArmRiseInInches", value ); }
        }

        [System.ComponentModel.Description("CanDiameterInInches")]
        [System.ComponentModel.Category("Standard")]
        public double CanDiameterInInches
        {
            // Can and arm values are separate keys; setting one does not adjust another within
            // this helper.
            get { return cElement.GetValueDouble("CanDiameterInInches"); }
            set { cElement.SetValue("CanDiameterInInches", value ); }
        }

        [System.ComponentModel.Description("CanHeightInInches")]
        [System.ComponentModel.Category("Standard")]
        public double CanHeightInInches
        {
            get { return cElement.GetValueDouble("CanHeightInInches"); }
            set { cElement.SetValue("CanHeightInInches", value ); }
        }
 

         [System.ComponentModel.Description("Weight")]
        [System.ComponentModel.Category("Standard")]
        public double Weight
        {
            // Written and read directly with no bounds check in the helper.
            get { return cElement.GetValueDouble("Weight"); }
            set { cElement.SetValue("Weight", value ); }
        }

         [System.ComponentModel.Description("WindDragCoef")]
        [System.ComponentModel.Category("Standard")]
        public double WindDragCoef
        {
            // Same key as in the other helpers, read here from the streetlight.
            get { return cElement.GetValueDouble("WindDragCoef"); }
            set { cElement.SetValue("WindDragCoef", value ); }
        }

   }


    //-------------------------------------------------------------------------
    public class PPLGuyBraceHelper
    {
        /// <summary>
        /// The wrapped guy or brace element. It is assigned only in the constructor, and every
        /// property below reads and writes through it.
        /// </summary>
        private LanlaNex.PPLGuyBrace cElement;

        /// <summary>
        /// No null check; a null element fails at the first property access.
        /// </summary>
        public PPLGuyBraceHelper( LanlaNex.PPLGuyBrace pElement)
        {
            cElement = pElement;
        }

        /// <summary>
        /// Direct access to the wrapped element for members this helper does not expose.
        /// </summary>
        public LanlaNex.PPLGuyBrace Element
        {
            get { return cElement; }
        }

        //---------------------------------------------------------------------
        [System.ComponentModel.Description("Description")]
        [System.ComponentModel.Category("Standard")]
        public string Description
        {
            // Plain string pass-through with no validation.
            get { return cElement.GetValueString("Description"); }
            set { cElement.SetValue("Description", value ); }
        }

        [System.ComponentModel.Description("Owner")]
        [System.ComponentModel.Category("Standard")]
        public string Owner
        {
            get { return cElement.GetValueString("Owner"); }
            set { cElement.SetValue("Owner", value ); }
        }

        //------------------------
        public enum Type_val
        {
            /// <summary>
            /// "Span/Head" is stored with a slash that an identifier cannot hold, so the member is
            /// Span_Head and the converters map it by hand.
            /// </summary>
            [System.ComponentModel.Description("Down")]
            Down,      
            [System.ComponentModel.Description("Span/Head")]
            Span_Head,      
            [System.ComponentModel.Description("Sidewalk")]
            Sidewalk,      
            [System.ComponentModel.Description("Crossarm")]
            Crossarm,      
            [System.ComponentModel.Description("Pushbrace")]
            Pushbrace      
        }

        [System.ComponentModel.Description("Type")]
        [System.ComponentModel.Category("Standard")]
        public Type_val Type
        {
            // Reads and writes through the text converters: a stored "Span/Head" reads as
            // Type_val.Span_Head, and setting Pushbrace writes "Pushbrace".
            get { return String_to_Type_val(cElement.GetValueString("Type")); }
            set { cElement.SetValue("Type", Type_val_to_String(value));}
        }
       
         /// <summary>
         /// Exact, case-sensitive match; "Span_Head", "span/head" or a null value throw
         /// System.Exception.
         /// </summary>
         private Type_val String_to_Type_val( string pKey )
        {
            switch (pKey)
            {
                case "Down":
                    return Type_val.Down;
                case "Span/Head":
                    return Type_val.Span_Head;
                case "Sidewalk":
                    return Type_val.Sidewalk;
                case "Crossarm":
                    return Type_val.Crossarm;
                case "Pushbrace":
                    return Type_val.Pushbrace;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }

        /// <summary>
        /// The members run from Down = 0 to Pushbrace = 4, so only an undeclared value such as
        /// (Type_val)5 reaches the default.
        /// </summary>
        private string Type_val_to_String( Type_val pKey)
        {
            switch (pKey)
            {
                case Type_val.Down:
                    return "Down";
                case Type_val.Span_Head:
                    return "Span/Head";
                case Type_val.Sidewalk:
                    return "Sidewalk";
                case Type_val.Crossarm:
                    return "Crossarm";
                case Type_val.Pushbrace:
                    return "Pushbrace";
                default:
                    throw new System.Exception("enum value unexpected");
            }
        }

        [System.ComponentModel.Description("CoordinateZ")]
        [System.ComponentModel.Category("Standard")]
        public double CoordinateZ
        {
            get { return cElement.GetValueDouble("CoordinateZ"); }
            set { cElement.SetValue("CoordinateZ", value ); }
        }

        [System.ComponentModel.Description("StrutHeightInInches")]
        [System.ComponentModel.Category("Sidewalk")]
        public double StrutHeightInInches
        {
            // The strut values are grouped under the "Sidewalk" category, matching
            // Type_val.Sidewalk. The helper reads and writes them whatever Type currently holds,
            // with no check that the brace is of that type.
            get { return cElement.GetValueDouble("StrutHeightInInches"); }
            set { cElement.SetValue("StrutHeightInInches", value ); }
        }

        [System.ComponentModel.Description("StrutLengthInInches")]
        [System.ComponentModel.Category("Sidewalk")]
        public double StrutLengthInInches
        {
            get { return cElement.GetValueDouble("StrutLengthInInches"); }
            set { cElement.SetValue("StrutLengthInInches", value ); }
        }

        [System.ComponentModel.Description("StrutDiameter")]
        [System.ComponentModel.Category("Sidewalk")]
        public double StrutDiameter
        {
            get { return cElement.GetValueDouble("StrutDiameter"); }
            set { cElement.SetValue("StrutDiameter", value ); }
        }

        [System.ComponentModel.Description("StrutWeightPerIn")]
        [System.ComponentModel.Category("Sidewalk")]
        public double StrutWeightPerIn
        {
            get { return cElement.GetValueDouble("StrutWeightPerIn"); }
            set { cElement.SetValue("StrutWeightPerIn", value ); }
        }

        [System.ComponentModel.Description("StrutCapacity")]
        [System.ComponentModel.Category("Sidewalk")]
        public double StrutCapacity
        {
            // Passed through unchanged like the other strut doubles; the helper derives nothing
            // from them.
            get { return cElement.GetValueDouble("StrutCapacity"); }
            set { cElement.SetValue("StrutCapacity", value ); }
        }

        [System.ComponentModel.Description("StrutBendingMomentMax")]
        [System.ComponentModel.Category("Sidewalk")]
        public double StrutBendingMomentMax
        {
            get { return cElement.GetValueDouble("StrutBendingMomentMax"); }
            set { cElement.SetValue("StrutBendingMomentMax", value ); }
        }

        //------------------------
        public enum StrutFixity_val
        {
            /// <summary>
            /// Fixed is 0 and Pinned is 1; these two words are the only stored values the getter
            /// accepts.
            /// </summary>
            [System.ComponentModel.Description("Fixed")]
            Fixed,      
            [System.ComponentModel.Description("Pinned")]
            Pinned      
        }

        [System.ComponentModel.Description("StrutFixity")]
        [System.ComponentModel.Category("Sidewalk")]
        public StrutFixity_val StrutFixity
        {
            // A stored "Pinned" reads as StrutFixity_val.Pinned; any other word makes this getter
            // throw.
            get { return String_to_StrutFixity_val(cElement.GetValueString("StrutFixity")); }
            set { cElement.SetValue("StrutFixity", StrutFixity_val_to_String(value));}
        }
       
         /// <summary>
         /// Case-sensitive exact match, so a null or unexpected stored value throws
         /// System.Exception.
         /// </summary>
         private StrutFixity_val String_to_StrutFixity_val( string pKey )
        {
            switch (pKey)
            {
                case "Fixed":
                    return StrutFixity_val.Fixed;
                case "Pinned":
                    return StrutFixity_val.Pinned;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }

        /// <summary>
        /// Only an undeclared value such as (StrutFixity_val)2 reaches the default.
        /// </summary>
        private string StrutFixity_val_to_String( StrutFixity_val pKey)
        {
            switch (pKey)
            {
                case StrutFixity_val.Fixed:
                    return "Fixed";
                case StrutFixity_val.Pinned:
                    return "Pinned";
                default:
                    throw new System.Exception("enum value unexpected");
            }
        }

        [System.ComponentModel.Description("MergeStruts")]
        [System.ComponentModel.Category("Sidewalk")]
        public bool MergeStruts
        {
            // The one boolean attribute here, read through GetValueBoolean and written as a bool.
            get { return cElement.GetValueBoolean("MergeStruts"); }
            set { cElement.SetValue("MergeStruts", value ); }
        }

        [System.ComponentModel.Description("DeltaHeightInInches")]
        [System.ComponentModel.Category("Standard")]
        public double DeltaHeightInInches
        {
            // Grouped under "Standard", not with the strut values, although its key also carries
            // inches in its name.
            get { return cElement.GetValueDouble("DeltaHeightInInches"); }
            set { cElement.SetValue("DeltaHeightInInches", value ); }
        }

        [System.ComponentModel.Description("Diameter")]
        [System.ComponentModel.Category("Standard")]
        public double Diameter
        {
            get { return cElement.GetValueDouble("Diameter"); }
            set { cElement.SetValue("Diameter", value ); }
        }

        [System.ComponentModel.Description("PercentSolid")]
        [System.ComponentModel.Category("Standard")]
        public double PercentSolid
        {
            // Passed through as given; the helper applies no range to it.
            get { return cElement.GetValueDouble("PercentSolid"); }
            set { cElement.SetValue("PercentSolid", value ); }
        }

        [System.ComponentModel.Description("PreTension")]
        [System.ComponentModel.Category("Standard")]
        public double PreTension
        {
            // Set independently of Tension and Tension_Mode; the helper does not link these
            // values.
            get { return cElement.GetValueDouble("PreTension"); }
            set { cElement.SetValue("PreTension", value ); }
        }

        //Offset
        [System.ComponentModel.Description("VerticalOffset")]
        [System.ComponentModel.Category("Control")]
        public double VerticalOffset
        {
            // The three offsets are grouped under "Control" and are read and written independently
            // of each other.
            get { return cElement.GetValueDouble("VerticalOffset"); }
            set { cElement.SetValue("VerticalOffset", value ); }
        }

        [System.ComponentModel.Description("HorizontalOffset")]
        [System.ComponentModel.Category("Control")]
        public double HorizontalOffset
        {
            get { return cElement.GetValueDouble("HorizontalOffset"); }
            set { cElement.SetValue("HorizontalOffset", value ); }
        }

        [System.ComponentModel.Description("LateralOffset")]
        [System.ComponentModel.Category("Control")]
        public double LateralOffset
        {
            get { return cElement.GetValueDouble("LateralOffset"); }
            set { cElement.SetValue("LateralOffset", value ); }
        }


        //------------------------
        public enum Tension_Mode_val
        {
            /// <summary>
            /// Calculated is 0 and Manual is 1; these are the only stored words the getter accepts.
            /// </summary>
            [System.ComponentModel.Description("Calculated")]
            Calculated,      
            [System.ComponentModel.Description("Manual")]
            Manual      
        }

        [System.ComponentModel.Description("Tension Mode")]
        [System.ComponentModel.Category("Control")]
        public Tension_Mode_val Tension_Mode
        {
            // The key is "Tension Mode" with a space, not the underscored property name.
            get { return String_to_Tension_Mode_val(cElement.GetValueString("Tension Mode")); }
            set { cElement.SetValue("Tension Mode", Tension_Mode_val_to_String(value));}
        }
       
         /// <summary>
         /// An exact match on "Calculated" or "Manual"; a null or other value throws
         /// System.Exception.
         /// </summary>
         private Tension_Mode_val String_to_Tension_Mode_val( string pKey )
        {
            switch (pKey)
            {
                case "Calculated":
                    return Tension_Mode_val.Calculated;
                case "Manual":
                    return Tension_Mode_val.Manual;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }

        /// <summary>
        /// Only a value cast from outside 0 to 1 reaches the default and throws.
        /// </summary>
        private string Tension_Mode_val_to_String( Tension_Mode_val pKey)
        {
            switch (pKey)
            {
                case Tension_Mode_val.Calculated:
                    return "Calculated";
                case Tension_Mode_val.Manual:
                    return "Manual";
                default:
                    throw new System.Exception("enum value unexpected");
            }
        }

        [System.ComponentModel.Description("Tension")]
        [System.ComponentModel.Category("Control")]
        public double Tension
        {
            // The helper does not tie this value to Tension_Mode: either can be set alone and in
            // any order.
            get { return cElement.GetValueDouble("Tension"); }
            set { cElement.SetValue("Tension", value ); }
        }


        //Material Properties
        [System.ComponentModel.Description("RTS Strength")]
        [System.ComponentModel.Category("Standard")]
        public double RTS_Strength
        {
            // The key is "RTS Strength" with a space, and this value sits under "Standard" rather
            // than "Phys. Consts".
            get { return cElement.GetValueDouble("RTS Strength"); }
            set { cElement.SetValue("RTS Strength", value ); }
        }

        [System.ComponentModel.Description("PoundsPerInch")]
        [System.ComponentModel.Category("Phys. Consts")]
        public double PoundsPerInch
        {
            // The physical constants below are grouped under "Phys. Consts" and are passed through
            // with no conversion.
            get { return cElement.GetValueDouble("PoundsPerInch"); }
            set { cElement.SetValue("PoundsPerInch", value ); }
        }

        [System.ComponentModel.Description("ModulusOfElasticity")]
        [System.ComponentModel.Category("Phys. Consts")]
        public double ModulusOfElasticity
        {
            get { return cElement.GetValueDouble("ModulusOfElasticity"); }
            set { cElement.SetValue("ModulusOfElasticity", value ); }
        }

        [System.ComponentModel.Description("PoissonsRatio")]
        [System.ComponentModel.Category("Phys. Consts")]
        public double PoissonsRatio
        {
            get { return cElement.GetValueDouble("PoissonsRatio"); }
            set { cElement.SetValue("PoissonsRatio", value ); }
        }

        [System.ComponentModel.Description("WindDragCoef")]
        [System.ComponentModel.Category("Phys. Consts")]
        public double WindDragCoef
        {
            // The same key the transformer and streetlight helpers use, grouped here under "Phys.
            // Consts" instead of "Standard".
            get { return cElement.GetValueDouble("WindDragCoef"); }
            set { cElement.SetValue("WindDragCoef", value ); }
        }

        [System.ComponentModel.Description("ThermalCoefficient")]
        [System.ComponentModel.Category("Phys. Consts")]
        public double ThermalCoefficient
        {
            get { return cElement.GetValueDouble("ThermalCoefficient"); }
            set { cElement.SetValue("ThermalCoefficient", value ); }
        }

        //Override
        [System.ComponentModel.Description("GuyMaterial")]
        [System.ComponentModel.Category("Material Override")]
        public string GuyMaterial
        {
            // A free string rather than an enum, so any text is written as given and any stored
            // text, null included, is returned without the throwing that the enum properties do.
            get { return cElement.GetValueString("GuyMaterial"); }
            set { cElement.SetValue("GuyMaterial", value ); }
        }

        [System.ComponentModel.Description("StrutMaterial")]
        [System.ComponentModel.Category("Material Override")]
        public string StrutMaterial
        {
            // Like GuyMaterial, a plain string pass-through with no check on its content.
            get { return cElement.GetValueString("StrutMaterial"); }
            set { cElement.SetValue("StrutMaterial", value ); }
        }

    }
}
