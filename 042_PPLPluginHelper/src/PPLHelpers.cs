/*
 * Wraps four LanlaNex element types (notes, linked URIs, pole info points and segments) in typed
 * property classes that read and write the element's values by string key. Each helper holds the
 * element passed to its constructor and hands it back unchanged through Element. Every getter
 * calls GetValueString, GetValueDouble or GetValueInt with a fixed key, and every setter calls
 * SetValue with the same key, so a helper keeps no copy of any value. Choice-valued keys are
 * stored as display strings and mapped to nested enums through paired private switch methods, one
 * per direction, which throw when a value falls outside the known set.
 */
using System;
using LanlaNex;


namespace PPL_Plugin_Helper
{
    /// <summary>
    /// Typed view over a PPLNotes element, holding no state of its own besides the element
    /// reference; Category and Description attributes label each property for tools that read
    /// System.ComponentModel metadata, such as a property grid.
    /// </summary>
    public class PPLNotesHelper
    {
        /// <summary>
        /// Set only by the constructor and never checked for null, so a null argument surfaces as a
        /// NullReferenceException on the first property access rather than at construction.
        /// </summary>
        PPLNotes cElement;
        public PPLNotesHelper(PPLNotes pElement)
        {
            cElement = pElement;
        }
        /// <summary>
        /// Allowed choices for the Type key. The Description text on each member matches the
        /// strings the conversion switches use, but those switches hard-code their strings and
        /// never read these attributes, so editing a Description alone changes nothing that is
        /// stored or parsed.
        /// </summary>
        public enum Type_val
        {
            [System.ComponentModel.Description("Normal")]
            Normal,
            [System.ComponentModel.Description("High Priority")]
            High_Priority,
            [System.ComponentModel.Description("TBD Initial")]
            TBD_Initial,
            [System.ComponentModel.Description("TBD Complete")]
            TBD_Complete,
            [System.ComponentModel.Description("TBD Accepted")]
            TBD_Accepted,
        }

        /// <summary>
        /// Returns the same instance given to the constructor, so callers can reach element members
        /// this helper does not wrap.
        /// </summary>
        public PPLNotes Element
        {
            get { return cElement; }
        }
        [System.ComponentModel.Description("Description")]
        [System.ComponentModel.Category("Standard")]
        public string Description
        {
            get { return cElement.GetValueString("Description"); }
            set { cElement.SetValue("Description",value); }
        }
        [System.ComponentModel.Description("Type")]
        [System.ComponentModel.Category("Standard")]
        public Type_val Type
        {
            // Parsing happens on every read; if the stored text is anything outside the five known
            // strings, for example an empty string or "normal" in lowercase, the getter throws
            // instead of returning a default.
            get { return String_to_Type_val(cElement.GetValueString("Type")); }
            // Stores the display form, so Type_val.High_Priority is written as "High Priority"
            // with a space, not as the identifier with an underscore.
            set { cElement.SetValue("Type", Type_val_to_String(value)); }
        }
        /// <summary>
        /// Exact, case-sensitive match of stored text to enum member; a null string matches no case
        /// in a C# string switch and also reaches the default throw.
        /// </summary>
        private Type_val String_to_Type_val(string pKey)
        {
            switch (pKey)
            {
                case "Normal":
                    return Type_val.Normal;
                case "High Priority":
                    return Type_val.High_Priority;
                case "TBD Initial":
                    return Type_val.TBD_Initial;
                case "TBD Complete":
                    return Type_val.TBD_Complete;
                case "TBD Accepted":
                    return Type_val.TBD_Accepted;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }
        /// <summary>
        /// Inverse of String_to_Type_val; the default branch is reached only by an integer cast to
        /// Type_val outside the five declared members, such as (Type_val)7.
        /// </summary>
        private string Type_val_to_String(Type_val pKey)
        {
            switch (pKey)
            {
                case Type_val.Normal:
                    return "Normal";
                case Type_val.High_Priority:
                    return "High Priority";
                case Type_val.TBD_Initial:
                    return "TBD Initial";
                case Type_val.TBD_Complete:
                    return "TBD Complete";
                case Type_val.TBD_Accepted:
                    return "TBD Accepted";
                default:
                    throw new System.Exception("enum value unexpected");
            }
        }

        [System.ComponentModel.Category("Standard")]
        [System.ComponentModel.Description("Owner")]
        public string Owner
        {
            get { return cElement.GetValueString("Owner"); }
            set { cElement.SetValue("Owner", value); }
        }
        [System.ComponentModel.Category("Standard")]
        [System.ComponentModel.Description("Author")]
        public string Author
        {
            get { return cElement.GetValueString("Author"); }
            set { cElement.SetValue("Author", value); }
        }
        [System.ComponentModel.Category("Standard")]
        [System.ComponentModel.Description("Date")]
        public string Date
        {
            // Date is passed through as raw text; nothing here parses it or checks its format.
            get { return cElement.GetValueString("Date"); }
            set { cElement.SetValue("Date", value); }
        }
        [System.ComponentModel.Category("Standard")]
        [System.ComponentModel.Description("Contents")]
        public string Contents
        {
            get { return cElement.GetValueString("Contents"); }
            set { cElement.SetValue("Contents", value); }
        }
        [System.ComponentModel.Description("Grid")]
        [System.ComponentModel.Category("Standard")]
        public string Grid
        {
            get { return cElement.GetValueString("Grid"); }
            set { cElement.SetValue("Grid",value); }
        }
        [System.ComponentModel.Category("Standard")]
        [System.ComponentModel.Description("SplitPercent")]
        public double SplitPercent
        {
            // Read and written as a double under its own key; the helper neither clamps nor
            // validates the value in either direction.
            get { return cElement.GetValueDouble("SplitPercent"); }
            set { cElement.SetValue("SplitPercent", value); }
        }
    }
    /// <summary>
    /// Same wrapper pattern for a PPLLinkedURI element, with one enum-mapped key, Viewer, and the
    /// rest plain strings.
    /// </summary>
    public class PPLLinkedURIHelper
    {
        PPLLinkedURI cElement;
        public PPLLinkedURIHelper(PPLLinkedURI pElement)
        {
            cElement = pElement;
        }
        /// <summary>
        /// Two viewer choices; Built_in is stored as "Built in" with a space, External as
        /// "External".
        /// </summary>
        public enum Viewer_val
        {
            [System.ComponentModel.Description("Built in")]
            Built_in,
            [System.ComponentModel.Description("External")]
            External,
        }

        public PPLLinkedURI Element
        {
            get { return cElement; }
        }
        [System.ComponentModel.Category("Standard")]
        [System.ComponentModel.Description("Description")]
        public string Description
        {
            get { return cElement.GetValueString("Description"); }
            set { cElement.SetValue("Description", value); }
        }
        [System.ComponentModel.Description("Owner")]
        [System.ComponentModel.Category("Standard")]
        public string Owner
        {
            get { return cElement.GetValueString("Owner"); }
            set { cElement.SetValue("Owner", value); }
        }
        [System.ComponentModel.Category("Standard")]
        [System.ComponentModel.Description("URI")]
        public string URI
        {
            get { return cElement.GetValueString("URI"); }
            // The URI is kept as a plain string; it is not parsed or checked with System.Uri here.
            set { cElement.SetValue("URI", value); }
        }
        [System.ComponentModel.Description("Viewer")]
        [System.ComponentModel.Category("Standard")]
        public Viewer_val Viewer
        {
            // Throws on read when the stored Viewer text is neither "Built in" nor "External",
            // including when it is empty.
            get { return String_to_Viewer_val(cElement.GetValueString("Viewer")); }
            set { cElement.SetValue("Viewer", Viewer_val_to_String(value)); }
        }
        /// <summary>
        /// Case-sensitive: "built in" or "Built_in" both fall to the default and throw.
        /// </summary>
        private Viewer_val String_to_Viewer_val(string pKey)
        {
            switch (pKey)
            {
                case "Built in":
                    return Viewer_val.Built_in;
                case "External":
                    return Viewer_val.External;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }
        /// <summary>
        /// Only an out-of-range cast such as (Viewer_val)2 reaches the default throw, since both
        /// declared members have cases.
        /// </summary>
        private string Viewer_val_to_String(Viewer_val pKey)
        {
            switch (pKey)
            {
                case Viewer_val.Built_in:
                    return "Built in";
                case Viewer_val.External:
                    return "External";
                default:
                    throw new System.Exception("enum value unexpected");
            }

        }
    }
    /// <summary>
    /// Wrapper for a PPLPoleInfoPoint with only string and double keys, so it has no enum mapping
    /// and none of its own code throws.
    /// </summary>
    public class PPLPoleInfoPointHelper
    {
        PPLPoleInfoPoint cElement;
        public PPLPoleInfoPointHelper(PPLPoleInfoPoint pElement)
        {
            cElement = pElement;
        }
        public PPLPoleInfoPoint Element
        {
            get { return cElement; }
        }
        [System.ComponentModel.Description("Description")]
        [System.ComponentModel.Category("Standard")]
        public string Description
        {
            get { return cElement.GetValueString("Description"); }
            set { cElement.SetValue("Description", value); }
        }
        [System.ComponentModel.Category("Standard")]
        [System.ComponentModel.Description("Owner")]
        public string Owner
        {
            get { return cElement.GetValueString("Owner"); }
            set { cElement.SetValue("Owner", value); }
        }
        [System.ComponentModel.Category("Standard")]
        [System.ComponentModel.Description("CoordinateZ")]
        public double CoordinateZ
        {
            get { return cElement.GetValueDouble("CoordinateZ"); }
            // The Z and A coordinates are independent double keys; the helper applies no unit
            // conversion or range check to either.
            set { cElement.SetValue("CoordinateZ", value); }
        }
        [System.ComponentModel.Category("Standard")]
        [System.ComponentModel.Description("CoordinateA")]
        public double CoordinateA
        {
            get { return cElement.GetValueDouble("CoordinateA"); }
            set { cElement.SetValue("CoordinateA", value); }
        }
    }
    /// <summary>
    /// Largest wrapper: a PPLSegment with four enum-mapped keys (Type, LapMode, Shape, Blend by)
    /// and its properties grouped under the Standard, Dimensions, Section, Capacity and Materials
    /// categories.
    /// </summary>
    public class PPLSegmentHelper
    {
        PPLSegment cElement;
        public PPLSegmentHelper(PPLSegment pElement)
        {
            cElement = pElement;
        }
        /// <summary>
        /// Blend choices; Area_Squared is stored as "Area Squared", the other three under their
        /// identifier text.
        /// </summary>
        public enum Blend_by_val
        {
            [System.ComponentModel.Description("Height")]
            Height,
            [System.ComponentModel.Description("Radius")]
            Radius,
            [System.ComponentModel.Description("Area")]
            Area,
            [System.ComponentModel.Description("Area Squared")]
            Area_Squared,
        }


        /// <summary>
        /// None is a real stored choice, the string "None", and is distinct from an empty or
        /// missing value, which throws when LapMode is read.
        /// </summary>
        public enum LapMode_val
        {
            [System.ComponentModel.Description("Top")]
            Top,
            [System.ComponentModel.Description("Bottom")]
            Bottom,
            [System.ComponentModel.Description("None")]
            None,
        }

        public enum Shape_val
        {
            [System.ComponentModel.Description("Round")]
            Round,
            [System.ComponentModel.Description("Polygonal")]
            Polygonal,
        }

        /// <summary>
        /// Separate type from PPLNotesHelper.Type_val despite the shared name, with different
        /// members, so values cannot pass between the two without a cast.
        /// </summary>
        public enum Type_val
        {
            [System.ComponentModel.Description("Simple")]
            Simple,
            [System.ComponentModel.Description("Advanced")]
            Advanced,
        }



        public PPLSegment Element
        {
            get { return cElement; }
        }
        [System.ComponentModel.Category("Standard")]
        [System.ComponentModel.Description("Description")]
        public string Description
        {
            get { return cElement.GetValueString("Description"); }
            set { cElement.SetValue("Description", value); }
        }
        [System.ComponentModel.Description("Name")]
        [System.ComponentModel.Category("Standard")]
        public string Name
        {
            get { return cElement.GetValueString("Name"); }
            set { cElement.SetValue("Name", value); }
        }
        [System.ComponentModel.Category("Standard")]
        [System.ComponentModel.Description("CoordinateZ")]
        public double CoordinateZ
        {
            get { return cElement.GetValueDouble("CoordinateZ"); }
            set { cElement.SetValue("CoordinateZ", value); }
        }
        [System.ComponentModel.Description("Type")]
        [System.ComponentModel.Category("Standard")]
        public Type_val Type
        {
            // Same read-time parse as the notes helper: only "Simple" or "Advanced" are accepted,
            // anything else throws.
            get { return String_to_Type_val(cElement.GetValueString("Type")); }
            set { cElement.SetValue("Type", Type_val_to_String(value)); }
        }
        private Type_val String_to_Type_val(string pKey)
        {
            switch (pKey)
            {
                case "Simple":
                    return Type_val.Simple;
                case "Advanced":
                    return Type_val.Advanced;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }
        private string Type_val_to_String(Type_val pKey)
        {
            switch (pKey)
            {
                case Type_val.Simple:
                    return "Simple";
                case Type_val.Advanced:
                    return "Advanced";
                default:
                    throw new System.Exception("enum value unexpected");
            }

        }

        [System.ComponentModel.Category("Standard")]
        [System.ComponentModel.Description("Color")]
        public string Color
        {
            get { return cElement.GetValueString("Color"); }
            set { cElement.SetValue("Color", value); }
        }
        [System.ComponentModel.Description("LengthInInches")]
        [System.ComponentModel.Category("Dimensions")]
        public double LengthInInches
        {
            get { return cElement.GetValueDouble("LengthInInches"); }
            set { cElement.SetValue("LengthInInches", value); }
        }
        [System.ComponentModel.Category("Dimensions")]
        [System.ComponentModel.Description("LapLengthInInches")]
        public double LapLengthInInches
        {
            // Lap length and LapMode are separate keys; nothing here ties one to the other, so a
            // lap length can be set while LapMode is None.
            get { return cElement.GetValueDouble("LapLengthInInches"); }
            set { cElement.SetValue("LapLengthInInches", value); }
        }
        [System.ComponentModel.Category("Dimensions")]
        [System.ComponentModel.Description("LapMode")]
        public LapMode_val LapMode
        {
            // Each read parses the stored string, so a LapMode value written by other code in a
            // different spelling makes this getter throw.
            get { return String_to_LapMode_val(cElement.GetValueString("LapMode")); }
            set { cElement.SetValue("LapMode", LapMode_val_to_String(value)); }
        }
        /// <summary>
        /// Maps "Top", "Bottom" and "None" exactly; case matters, so "none" throws.
        /// </summary>
        private LapMode_val String_to_LapMode_val(string pKey)
        {
            switch (pKey)
            {
                case "Top":
                    return LapMode_val.Top;
                case "Bottom":
                    return LapMode_val.Bottom;
                case "None":
                    return LapMode_val.None;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }
        private string LapMode_val_to_String(LapMode_val pKey)
        {
            switch (pKey)
            {
                case LapMode_val.Top:
                    return "Top";
                case LapMode_val.Bottom:
                    return "Bottom";
                case LapMode_val.None:
                    return "None";
                default:
                    throw new System.Exception("enum value unexpected");
            }

        }
        [System.ComponentModel.Description("RadiusAtTipInInches")]
        [System.ComponentModel.Category("Dimensions")]
        public double RadiusAtTipInInches
        {
            get { return cElement.GetValueDouble("RadiusAtTipInInches"); }
            set { cElement.SetValue("RadiusAtTipInInches", value); }
        }
        [System.ComponentModel.Category("Dimensions")]
        [System.ComponentModel.Description("RadiusAtBaseInInches")]
        public double RadiusAtBaseInInches
        {
            get { return cElement.GetValueDouble("RadiusAtBaseInInches"); }
            set { cElement.SetValue("RadiusAtBaseInInches", value); }
        }
        [System.ComponentModel.Description("Weight")]
        [System.ComponentModel.Category("Dimensions")]
        public double Weight
        {
            get { return cElement.GetValueDouble("Weight"); }
            set { cElement.SetValue("Weight", value); }
        }
        [System.ComponentModel.Category("Section")]
        [System.ComponentModel.Description("Shape")]
        public Shape_val Shape
        {
            // Stored as "Round" or "Polygonal"; any other text makes the read throw.
            get { return String_to_Shape_val(cElement.GetValueString("Shape")); }
            set { cElement.SetValue("Shape", Shape_val_to_String(value)); }
        }
        private Shape_val String_to_Shape_val(string pKey)
        {
            switch (pKey)
            {
                case "Round":
                    return Shape_val.Round;
                case "Polygonal":
                    return Shape_val.Polygonal;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }
        private string Shape_val_to_String(Shape_val pKey)
        {
            switch (pKey)
            {
                case Shape_val.Round:
                    return "Round";
                case Shape_val.Polygonal:
                    return "Polygonal";
                default:
                    throw new System.Exception("enum value unexpected");
            }

        }
        [System.ComponentModel.Category("Section")]
        [System.ComponentModel.Description("Faces")]
        public int Faces
        {
            get { return cElement.GetValueInt("Faces"); }
            set { cElement.SetValue("Faces", value); }
        }
        [System.ComponentModel.Category("Capacity")]
        [System.ComponentModel.Description("ThicknessTable")]
        public string ThicknessTable
        {
            get { return cElement.GetValueString("ThicknessTable"); }
            set { cElement.SetValue("ThicknessTable", value); }
        }
        [System.ComponentModel.Category("Capacity")]
        [System.ComponentModel.Description("Modulus of Elasticity")]
        public double Modulus_of_Elasticity
        {
            get { return cElement.GetValueDouble("Modulus of Elasticity"); }
            set { cElement.SetValue("Modulus of Elasticity", value); }
        }
        [System.ComponentModel.Description("MomentCapacityTable")]
        [System.ComponentModel.Category("Capacity")]
        public string MomentCapacityTable
        {
            get { return cElement.GetValueString("MomentCapacityTable"); }
            set { cElement.SetValue("MomentCapacityTable", value); }
        }
        [System.ComponentModel.Description("BucklingCapacityTable")]
        [System.ComponentModel.Category("Capacity")]
        public string BucklingCapacityTable
        {
            get { return cElement.GetValueString("BucklingCapacityTable"); }
            set { cElement.SetValue("BucklingCapacityTable", value); }
        }
        [System.ComponentModel.Category("Materials")]
        [System.ComponentModel.Description("MaterialTip")]
        public string MaterialTip
        {
            get { return cElement.GetValueString("MaterialTip"); }
            set { cElement.SetValue("MaterialTip", value); }
        }
        [System.ComponentModel.Category("Materials")]
        [System.ComponentModel.Description("MaterialBase")]
        public string MaterialBase
        {
            get { return cElement.GetValueString("MaterialBase"); }
            set { cElement.SetValue("MaterialBase", value); }
        }
        [System.ComponentModel.Category("Materials")]
        [System.ComponentModel.Description("Blend by")]
        public Blend_by_val Blend_by
        {
            get { return String_to_Blend_by_val(cElement.GetValueString("Blend by")); }
            set { cElement.SetValue("Blend by", Blend_by_val_to_String(value)); }
        }
        /// <summary>
        /// Worked case: stored "Area Squared" returns Area_Squared, while "AreaSquared" or
        /// "Area_Squared" matches no case and throws.
        /// </summary>
        private Blend_by_val String_to_Blend_by_val(string pKey)
        {
            switch (pKey)
            {
                case "Height":
                    return Blend_by_val.Height;
                case "Radius":
                    return Blend_by_val.Radius;
                case "Area":
                    return Blend_by_val.Area;
                case "Area Squared":
                    return Blend_by_val.Area_Squared;
                default:
                    throw new System.Exception("string does not match enum value");
            }
        }
        /// <summary>
        /// Inverse mapping; the default is reached only by an integer cast outside the four
        /// declared members, such as (Blend_by_val)4.
        /// </summary>
        private string Blend_by_val_to_String(Blend_by_val pKey)
        {
            switch (pKey)
            {
                case Blend_by_val.Height:
                    return "Height";
                case Blend_by_val.Radius:
                    return "Radius";
                case Blend_by_val.Area:
                    return "Area";
                case Blend_by_val.Area_Squared:
                    return "Area Squared";
                default:
                    throw new System.Exception("enum value unexpected");
            }

        }
    }
}
