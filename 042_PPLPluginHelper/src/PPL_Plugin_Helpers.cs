/*
 * Wraps element objects from the LanlaNex namespace in helper classes that expose each named value
 * of an element as a typed .NET property, grouped for property-grid style display by the Category
 * and Description attributes. The helpers keep no data of their own. Every getter reads through
 * GetValueString, GetValueDouble or GetValueBoolean with a fixed string key, and every setter
 * writes back with SetValue under the same key. Values chosen from a fixed list are shown as
 * nested enums, and a pair of private switch methods per enum converts between the stored string
 * and the enum member. A failed conversion raises System.Exception.
 */
using System;
using System.ComponentModel;

namespace PPL_Plugin_Helper
{
    /// <summary>
    /// Presents a riser element's values as properties. Each property is a thin pass-through, so
    /// reading one always returns the element's current value rather than a cached copy.
    /// </summary>
    public class PPLRiserHelper
    {
        /// <summary>
        /// The only state the helper holds. Every property dereferences it, so all reads and writes
        /// land on this one element instance.
        /// </summary>
        private LanlaNex.PPLRiser cElement;
        /// <summary>
        /// The reference is stored as given with no check. A null element shows up as an exception
        /// on the first property access, not here.
        /// </summary>
        public PPLRiserHelper( LanlaNex.PPLRiser pElement )
        {
            this.cElement = pElement;
        }
        /// <summary>
        /// Returns the same instance passed to the constructor, so changes made through the
        /// helper's properties are visible on it and the reverse.
        /// </summary>
        public LanlaNex.PPLRiser Element
        {
            get
            {
                return this.cElement;
            }
        }
        /// <summary>
        /// Category decides which group the property appears under in a grid, and Description
        /// supplies its help text. Here the Description text repeats the storage key, but the key
        /// actually used is the string literal inside the accessors.
        /// </summary>
        [Category("Standard"), Description("Description")]
        public string Description
        {
            get
            {
                return this.cElement.GetValueString("Description");
            }
            set
            {
                this.cElement.SetValue("Description",value);
            }
        }
        [Category("Standard"), Description("Owner")]
        public string Owner
        {
            get
            {
                return this.cElement.GetValueString("Owner");
            }
            set
            {
                this.cElement.SetValue("Owner",value);
            }
        }
        /// <summary>
        /// The property name and its storage key must stay identical character for character. The
        /// lookup is by string, so renaming one without the other breaks the mapping, and the
        /// compiler gives no warning.
        /// </summary>
        [Category("Standard"), Description("CoordinateA")]
        public double CoordinateA
        {
            get
            {
                return this.cElement.GetValueDouble("CoordinateA");
            }
            set
            {
                this.cElement.SetValue("CoordinateA",value);
            }
        }
        /// <summary>
        /// The value passes through unchanged in both directions. The helper does no unit
        /// conversion, and the inch unit is carried only by the key name.
        /// </summary>
        [Category("Standard"), Description("DiameterInInches")]
        public double DiameterInInches
        {
            get
            {
                return this.cElement.GetValueDouble("DiameterInInches");
            }
            set
            {
                this.cElement.SetValue("DiameterInInches",value);
            }
        }
        [Category("Standard"), Description("OffsetInInches")]
        public double OffsetInInches
        {
            get
            {
                return this.cElement.GetValueDouble("OffsetInInches");
            }
            set
            {
                this.cElement.SetValue("OffsetInInches",value);
            }
        }
        [Category("Standard"), Description("LengthAboveGLInInches")]
        public double LengthAboveGLInInches
        {
            get
            {
                return this.cElement.GetValueDouble("LengthAboveGLInInches");
            }
            set
            {
                this.cElement.SetValue("LengthAboveGLInInches",value);
            }
        }
        /// <summary>
        /// This property and the ones after it sit under "Load Analysis", so a grid shows them as a
        /// separate group from the "Standard" values above.
        /// </summary>
        [Category("Load Analysis"), Description("PoundsPerInch")]
        public double PoundsPerInch
        {
            get
            {
                return this.cElement.GetValueDouble("PoundsPerInch");
            }
            set
            {
                this.cElement.SetValue("PoundsPerInch",value);
            }
        }
        /// <summary>
        /// The C# name uses an underscore because identifiers cannot contain spaces, but the
        /// storage key keeps the space: "Apply Wind". Any code that builds keys from property names
        /// must turn underscores back into spaces.
        /// </summary>
        [Category("Load Analysis"), Description("Apply Wind")]
        public bool Apply_Wind
        {
            get
            {
                return this.cElement.GetValueBoolean("Apply Wind");
            }
            set
            {
                this.cElement.SetValue("Apply Wind",value);
            }
        }
        [Category("Load Analysis"), Description("WindDragCoef")]
        public double WindDragCoef
        {
            get
            {
                return this.cElement.GetValueDouble("WindDragCoef");
            }
            set
            {
                this.cElement.SetValue("WindDragCoef",value);
            }
        }
        [Category("Load Analysis"), Description("Wind Shadowing")]
        public bool Wind_Shadowing
        {
            get
            {
                return this.cElement.GetValueBoolean("Wind Shadowing");
            }
            set
            {
                this.cElement.SetValue("Wind Shadowing",value);
            }
        }
        /// <summary>
        /// Like the other booleans, this reads through GetValueBoolean and writes a bool through
        /// SetValue. No conversion to a string happens in this layer.
        /// </summary>
        [Category("Load Analysis"), Description("Self Supporting")]
        public bool Self_Supporting
        {
            get
            {
                return this.cElement.GetValueBoolean("Self Supporting");
            }
            set
            {
                this.cElement.SetValue("Self Supporting",value);
            }
        }
    }
    /// <summary>
    /// Presents a generic equipment element. This adds one enum-backed value, Shape, to the plain
    /// double, string and bool pass-through properties.
    /// </summary>
    public class PPLGenericEquipmentHelper
    {
        private LanlaNex.PPLGenericEquipment cElement;
        public PPLGenericEquipmentHelper( LanlaNex.PPLGenericEquipment pElement )
        {
            this.cElement = pElement;
        }
        public LanlaNex.PPLGenericEquipment Element
        {
            get
            {
                return this.cElement;
            }
        }
        /// <summary>
        /// Setting a coordinate writes only this one key. The helper does not adjust any other
        /// position value to match.
        /// </summary>
        [Category("Standard"), Description("CoordinateX")]
        public double CoordinateX
        {
            get
            {
                return this.cElement.GetValueDouble("CoordinateX");
            }
            set
            {
                this.cElement.SetValue("CoordinateX",value);
            }
        }
        [Category("Standard"), Description("Description")]
        public string Description
        {
            get
            {
                return this.cElement.GetValueString("Description");
            }
            set
            {
                this.cElement.SetValue("Description",value);
            }
        }
        [Category("Standard"), Description("Owner")]
        public string Owner
        {
            get
            {
                return this.cElement.GetValueString("Owner");
            }
            set
            {
                this.cElement.SetValue("Owner",value);
            }
        }
        [Category("Standard"), Description("CoordinateZ")]
        public double CoordinateZ
        {
            get
            {
                return this.cElement.GetValueDouble("CoordinateZ");
            }
            set
            {
                this.cElement.SetValue("CoordinateZ",value);
            }
        }
        /// <summary>
        /// This is stored under its own key, separate from "CoordinateZ". Setting one does not
        /// update the other through this helper.
        /// </summary>
        [Category("Standard"), Description("CoordinateZ_Rel")]
        public double CoordinateZ_Rel
        {
            get
            {
                return this.cElement.GetValueDouble("CoordinateZ_Rel");
            }
            set
            {
                this.cElement.SetValue("CoordinateZ_Rel",value);
            }
        }
        [Category("Standard"), Description("CoordinateA")]
        public double CoordinateA
        {
            get
            {
                return this.cElement.GetValueDouble("CoordinateA");
            }
            set
            {
                this.cElement.SetValue("CoordinateA",value);
            }
        }
        [Category("Standard"), Description("Parent Gap")]
        public double Parent_Gap
        {
            get
            {
                return this.cElement.GetValueDouble("Parent Gap");
            }
            set
            {
                this.cElement.SetValue("Parent Gap",value);
            }
        }
        /// <summary>
        /// Each member's Description text is the exact string stored on the element. The conversion
        /// methods below do not read these attributes. They use their own literals, so the two must
        /// be edited together.
        /// </summary>
        public enum Shape_val
        {
            [Description("Box")]Box,
            [Description("Cylinder")]Cylinder,
            [Description("Imported")]Imported
        }
        /// <summary>
        /// The getter reads the raw string and maps it to an enum member, so an unrecognised stored
        /// value makes reading this property throw rather than return a default.
        /// </summary>
        [Category("Specifications"), Description("Shape")]
        public Shape_val Shape
        {
            get
            {
                return this.String_to_Shape_val(this.cElement.GetValueString("Shape"));
            }
            set
            {
                // The conversion runs before SetValue. An out-of-range enum value therefore throws
                // before anything is written, and the element keeps its previous Shape.
                this.cElement.SetValue("Shape",this.Shape_val_to_String(value));
            }
        }
        /// <summary>
        /// Matching is exact and case-sensitive: "Box" maps to Box, but "box" or " Box" fall to the
        /// default branch. A null key also matches no case and reaches the default.
        /// </summary>
        private Shape_val String_to_Shape_val( string pKey )
        {
            switch(pKey)
            {
                case    "Box":
                    return Shape_val.Box;
                case    "Cylinder":
                    return Shape_val.Cylinder;
                case    "Imported":
                    return Shape_val.Imported;
                default:
                    // Any stored string outside the three literals raises a plain
                    // System.Exception, which reaches whoever read the Shape property.
                    throw new System.Exception("string does not match enum value");            }
        }
        /// <summary>
        /// This is the inverse of String_to_Shape_val. For the three declared members, converting
        /// there and back returns the original value.
        /// </summary>
        private string Shape_val_to_String( Shape_val pKey )
        {
            switch(pKey)
            {
                case    Shape_val.Box:
                    return "Box";
                case    Shape_val.Cylinder:
                    return "Cylinder";
                case    Shape_val.Imported:
                    return "Imported";
                default:
                    // This default is reached only by an integer cast to Shape_val that names no
                    // member, for example (Shape_val)7.
                    throw new System.Exception("enum value unexpected");            }
        }
        /// <summary>
        /// Stored and returned as one opaque string. This helper does not parse, validate or split
        /// the point list.
        /// </summary>
        [Category("Specifications"), Description("Points")]
        public string Points
        {
            get
            {
                return this.cElement.GetValueString("Points");
            }
            set
            {
                this.cElement.SetValue("Points",value);
            }
        }
        [Category("Specifications"), Description("DiameterOrWidthInInches")]
        public double DiameterOrWidthInInches
        {
            get
            {
                return this.cElement.GetValueDouble("DiameterOrWidthInInches");
            }
            set
            {
                this.cElement.SetValue("DiameterOrWidthInInches",value);
            }
        }
        [Category("Specifications"), Description("DepthInInches")]
        public double DepthInInches
        {
            get
            {
                return this.cElement.GetValueDouble("DepthInInches");
            }
            set
            {
                this.cElement.SetValue("DepthInInches",value);
            }
        }
        [Category("Specifications"), Description("HeightInInches")]
        public double HeightInInches
        {
            get
            {
                return this.cElement.GetValueDouble("HeightInInches");
            }
            set
            {
                this.cElement.SetValue("HeightInInches",value);
            }
        }
        /// <summary>
        /// Pitch, Roll and Yaw are declared after the "Specifications" values but are tagged
        /// "Standard". A grid groups them by that category, not by where they appear in the source.
        /// </summary>
        [Category("Standard"), Description("Pitch")]
        public double Pitch
        {
            get
            {
                return this.cElement.GetValueDouble("Pitch");
            }
            set
            {
                this.cElement.SetValue("Pitch",value);
            }
        }
        [Category("Standard"), Description("Roll")]
        public double Roll
        {
            get
            {
                return this.cElement.GetValueDouble("Roll");
            }
            set
            {
                this.cElement.SetValue("Roll",value);
            }
        }
        [Category("Standard"), Description("Yaw")]
        public double Yaw
        {
            get
            {
                return this.cElement.GetValueDouble("Yaw");
            }
            set
            {
                this.cElement.SetValue("Yaw",value);
            }
        }
        [Category("Specifications"), Description("Weight")]
        public double Weight
        {
            get
            {
                return this.cElement.GetValueDouble("Weight");
            }
            set
            {
                this.cElement.SetValue("Weight",value);
            }
        }
        [Category("Specifications"), Description("WindDragCoef")]
        public double WindDragCoef
        {
            get
            {
                return this.cElement.GetValueDouble("WindDragCoef");
            }
            set
            {
                this.cElement.SetValue("WindDragCoef",value);
            }
        }
        /// <summary>
        /// Colours are handled as free text. No format is checked here, so whatever string is set
        /// is handed straight to SetValue.
        /// </summary>
        [Category("Specifications"), Description("Color")]
        public string Color
        {
            get
            {
                return this.cElement.GetValueString("Color");
            }
            set
            {
                this.cElement.SetValue("Color",value);
            }
        }
        [Category("Specifications"), Description("ShowLabel")]
        public bool ShowLabel
        {
            get
            {
                return this.cElement.GetValueBoolean("ShowLabel");
            }
            set
            {
                this.cElement.SetValue("ShowLabel",value);
            }
        }
        [Category("Specifications"), Description("TextColor")]
        public string TextColor
        {
            get
            {
                return this.cElement.GetValueString("TextColor");
            }
            set
            {
                this.cElement.SetValue("TextColor",value);
            }
        }
    }
    /// <summary>
    /// Presents a restoration element, with its Type held as a string on the element and exposed as
    /// an enum.
    /// </summary>
    public class PPLRestorationHelper
    {
        private LanlaNex.PPLRestoration cElement;
        public PPLRestorationHelper( LanlaNex.PPLRestoration pElement )
        {
            this.cElement = pElement;
        }
        public LanlaNex.PPLRestoration Element
        {
            get
            {
                return this.cElement;
            }
        }
        /// <summary>
        /// Seven members, each matched to a stored string by the two switch methods below. Adding a
        /// member means adding a case to both methods, or the new value throws in one direction.
        /// </summary>
        public enum Type_val
        {
            [Description("C")]C,
            [Description("C2")]C2,
            [Description("ET")]ET,
            [Description("FiberWrap")]FiberWrap,
            /// <summary>
            /// This is the one member whose stored text differs from its identifier. The stored
            /// string has a space, "FiberWrap II", which C# identifiers cannot contain.
            /// </summary>
            [Description("FiberWrap II")]FiberWrap_II,
            [Description("Truss")]Truss,
            [Description("Wrap")]Wrap
        }
        /// <summary>
        /// Reading converts the stored string, and writing converts the enum back before SetValue.
        /// An unknown string on either path throws System.Exception, with no fallback value.
        /// </summary>
        [Category("Standard"), Description("Type")]
        public Type_val Type
        {
            get
            {
                return this.String_to_Type_val(this.cElement.GetValueString("Type"));
            }
            set
            {
                this.cElement.SetValue("Type",this.Type_val_to_String(value));
            }
        }
        /// <summary>
        /// Example: a stored "FiberWrap II" matches its case exactly and yields FiberWrap_II, but a
        /// stored "FiberWrap_II" matches no case and throws.
        /// </summary>
        private Type_val String_to_Type_val( string pKey )
        {
            switch(pKey)
            {
                case    "C":
                    return Type_val.C;
                case    "C2":
                    return Type_val.C2;
                case    "ET":
                    return Type_val.ET;
                case    "FiberWrap":
                    return Type_val.FiberWrap;
                // The literal must match the stored text exactly, including the single space.
                case    "FiberWrap II":
                    return Type_val.FiberWrap_II;
                case    "Truss":
                    return Type_val.Truss;
                case    "Wrap":
                    return Type_val.Wrap;
                default:
                    throw new System.Exception("string does not match enum value");            }
        }
        /// <summary>
        /// Returns the stored spelling for each member. FiberWrap_II goes back to "FiberWrap II",
        /// so a read followed by a write keeps the original text.
        /// </summary>
        private string Type_val_to_String( Type_val pKey )
        {
            switch(pKey)
            {
                case    Type_val.C:
                    return "C";
                case    Type_val.C2:
                    return "C2";
                case    Type_val.ET:
                    return "ET";
                case    Type_val.FiberWrap:
                    return "FiberWrap";
                case    Type_val.FiberWrap_II:
                    return "FiberWrap II";
                case    Type_val.Truss:
                    return "Truss";
                case    Type_val.Wrap:
                    return "Wrap";
                default:
                    // Reached only for an integer value cast to Type_val that is not one of the
                    // seven members.
                    throw new System.Exception("enum value unexpected");            }
        }
        [Category("Standard"), Description("Description")]
        public string Description
        {
            get
            {
                return this.cElement.GetValueString("Description");
            }
            set
            {
                this.cElement.SetValue("Description",value);
            }
        }
        [Category("Standard"), Description("Owner")]
        public string Owner
        {
            get
            {
                return this.cElement.GetValueString("Owner");
            }
            set
            {
                this.cElement.SetValue("Owner",value);
            }
        }
        [Category("Standard"), Description("LengthInInches")]
        public double LengthInInches
        {
            get
            {
                return this.cElement.GetValueDouble("LengthInInches");
            }
            set
            {
                this.cElement.SetValue("LengthInInches",value);
            }
        }
        /// <summary>
        /// The table is treated as one string. This helper does not interpret its rows or values.
        /// </summary>
        [Category("Standard"), Description("MomentCapacityTable")]
        public string MomentCapacityTable
        {
            get
            {
                return this.cElement.GetValueString("MomentCapacityTable");
            }
            set
            {
                this.cElement.SetValue("MomentCapacityTable",value);
            }
        }
        [Category("Standard"), Description("CoordinateZ")]
        public double CoordinateZ
        {
            get
            {
                return this.cElement.GetValueDouble("CoordinateZ");
            }
            set
            {
                this.cElement.SetValue("CoordinateZ",value);
            }
        }
        [Category("Standard"), Description("CoordinateA")]
        public double CoordinateA
        {
            get
            {
                return this.cElement.GetValueDouble("CoordinateA");
            }
            set
            {
                this.cElement.SetValue("CoordinateA",value);
            }
        }
    }
    public partial class PPLClearanceHelper
    {
        /// <summary>
        /// Holds the wrapped clearance element. As with the other helpers, all properties read and
        /// write through this one reference.
        /// </summary>
        private LanlaNex.PPLClearance cElement;
        /// <summary>
        /// Stores the element as passed, with no validation.
        /// </summary>
        public PPLClearanceHelper( LanlaNex.PPLClearance pElement )
        {
            this.cElement = pElement;
        }
        public LanlaNex.PPLClearance Element
        {
            get
            {
                return this.cElement;
            }
        }
        [Category("Standard"), Description("Description")]
        public string Description
        {
            get
            {
                return this.cElement.GetValueString("Description");
            }
            set
            {
                this.cElement.SetValue("Description",value);
            }
        }
        public enum Group_val
        {
        }
        [Category("Standard"), Description("Group")]
        public Group_val Group
        {
            get
            {
                return this.String_to_Group_val(this.cElement.GetValueString("Group"));
            }
            set
            {
                this.cElement.SetValue("Group",this.Group_val_to_String(value));
            }
        }
        private Group_val String_to_Group_val( string pKey )
        {
            throw new System.Exception("string does not match enum value");    }
        private string Group_val_to_String( Group_val pKey )
        {
            throw new System.Exception("enum value unexpected");    }
        [Category("Standard"), Description("Render")]
        public bool Render
        {
            get
            {
                return this.cElement.GetValueBoolean("Render");
            }
            set
            {
                this.cElement.SetValue("Render",value);
            }
        }
        /// <summary>
        /// Three modes, stored as the same words used for the member names and Description texts.
        /// </summary>
        public enum Mode_val
        {
            [Description("Manual")]Manual,
            [Description("Automatic")]Automatic,
            [Description("External")]External
        }
        /// <summary>
        /// The getter throws if the stored mode is not one of the three exact strings. The setter
        /// throws before writing if given an undeclared enum value.
        /// </summary>
        [Category("Standard"), Description("Mode")]
        public Mode_val Mode
        {
            get
            {
                return this.String_to_Mode_val(this.cElement.GetValueString("Mode"));
            }
            set
            {
                this.cElement.SetValue("Mode",this.Mode_val_to_String(value));
            }
        }
        /// <summary>
        /// Matching is exact and case-sensitive, so "manual" in lower case does not map to Manual.
        /// A null key falls to the default and throws.
        /// </summary>
        private Mode_val String_to_Mode_val( string pKey )
        {
            switch(pKey)
            {
                case    "Manual":
                    return Mode_val.Manual;
                case    "Automatic":
                    return Mode_val.Automatic;
                case    "External":
                    return Mode_val.External;
                default:
                    // Unrecognised stored text raises System.Exception here, and it reaches
                    // whoever read the Mode property.
                    throw new System.Exception("string does not match enum value");            }
        }
        /// <summary>
        /// This is the inverse of String_to_Mode_val. For each declared member the round trip
        /// returns the same value.
        /// </summary>
        private string Mode_val_to_String( Mode_val pKey )
        {
            switch(pKey)
            {
                case    Mode_val.Manual:
                    return "Manual";
                case    Mode_val.Automatic:
                    return "Automatic";
                case    Mode_val.External:
                    return "External";
                default:
                    throw new System.Exception("enum value unexpected");            }
        }
        /// <summary>
        /// The three sag values are written under separate keys. The helper applies no ordering
        /// between minimum, nominal and maximum, so each setter accepts any double.
        /// </summary>
        [Category("Standard"), Description("SagMinimum")]
        public double SagMinimum
        {
            get
            {
                return this.cElement.GetValueDouble("SagMinimum");
            }
            set
            {
                this.cElement.SetValue("SagMinimum",value);
            }
        }
        [Category("Standard"), Description("SagNominal")]
        public double SagNominal
        {
            get
            {
                return this.cElement.GetValueDouble("SagNominal");
            }
            set
            {
                this.cElement.SetValue("SagNominal",value);
            }
        }
        /// <summary>
        /// The value is passed straight through like the other two sag values. Any rule tying it to
        /// SagMinimum or SagNominal is not enforced in this class.
        /// </summary>
        [Category("Standard"), Description("SagMaximum")]
        public double SagMaximum
        {
            get
            {
                return this.cElement.GetValueDouble("SagMaximum");
            }
            set
            {
                this.cElement.SetValue("SagMaximum",value);
            }
        }
    }
}
