/*
 * Wraps a concrete pole element so its named values can be read and written as typed, attributed
 * properties. Each property forwards to the element's GetValueString, GetValueDouble or
 * GetValueInt and to SetValue, using a fixed key string. The helper keeps no state besides the
 * wrapped element, so every read goes back to the element. Enum-typed properties convert through
 * paired private switch methods that map enum members to and from the stored strings, and throw
 * when nothing matches. The Description and Category attributes from System.ComponentModel label
 * and group the properties for tools that read them, such as a property grid.
 */
using LanlaNex;
using System;
using System.ComponentModel;

namespace PPL_Plugin_Helper
{
    /// <summary>
    /// Holds no values of its own. Every getter reads from the element when it is called, so two
    /// helpers around the same element see the same data.
    /// </summary>
    public class PPLConcretePoleHelper
    {
        /// <summary>
        /// This is the only field. It is assigned once in the constructor and never replaced.
        /// </summary>
        private PPLConcretePole cElement;

        /// <summary>
        /// The argument is not checked. A missing element shows up only when a property is first
        /// read or written, not here.
        /// </summary>
        public PPLConcretePoleHelper(PPLConcretePole pElement)
        {
            this.cElement = pElement;
        }

        /// <summary>
        /// Gives callers the wrapped element back, for operations the typed properties do not
        /// cover.
        /// </summary>
        public PPLConcretePole Element
        {
            get { return cElement; }
        }


        /// <summary>
        /// The key literal in each accessor is what reaches the element. The attribute text only
        /// labels the property, so renaming one does not change the other.
        /// </summary>
        [DescriptionAttribute("Pole Number"), CategoryAttribute("Standard")]
        public string Pole_Number
        {
            get { return cElement.GetValueString("Pole Number"); }
            set { cElement.SetValue("Pole Number", value); }
        }

        [DescriptionAttribute("Owner"), CategoryAttribute("Standard")]
        public string Owner
        {
            get { return cElement.GetValueString("Owner"); }
            set { cElement.SetValue("Owner", value); }
        }

        /// <summary>
        /// The getter throws when the stored text is not one of the five exact spellings. For
        /// example, "tangent" in lower case reaches the throw, because the switch comparison is
        /// case-sensitive.
        /// </summary>
        [DescriptionAttribute("Structure Type"), CategoryAttribute("Standard")]
        public Structure_Type_val Structure_Type
        {
            get { return String_to_Structure_Type_val(cElement.GetValueString("Structure Type")); }
            set { cElement.SetValue("Structure Type", Structure_Type_val_to_String(value)); }
        }
        /// <summary>
        /// The Description attributes here are not read by the conversion methods. The two switch
        /// methods below carry the real mapping, so a new member needs a case added to both.
        /// </summary>
        public enum Structure_Type_val
        {
            [DescriptionAttribute("Auto")]
            Auto,
            [DescriptionAttribute("Tangent")]
            Tangent,
            [DescriptionAttribute("Angle")]
            Angle,
            [DescriptionAttribute("Deadend")]
            Deadend,
            [DescriptionAttribute("Junction")]
            Junction
        }
        /// <summary>
        /// Matches pKey by exact, case-sensitive string comparison. A null pKey matches no case and
        /// falls through to the throw, as does an empty string.
        /// </summary>
        private Structure_Type_val String_to_Structure_Type_val(string pKey)
        {
            switch (pKey)
            {
                case "Auto": return Structure_Type_val.Auto;
                case "Tangent": return Structure_Type_val.Tangent;
                case "Angle": return Structure_Type_val.Angle;
                case "Deadend": return Structure_Type_val.Deadend;
                case "Junction": return Structure_Type_val.Junction;
            }
 
            // Throws a plain System.Exception rather than a more specific type, so a caller that
            // wants to catch this failure has to catch Exception.
            throw new System.Exception("string does not match enum value");
        }

        /// <summary>
        /// Every declared member has a case, so the throw below is reached only by an integer cast
        /// to the enum type. For example, (Structure_Type_val)7 reaches it.
        /// </summary>
        private string Structure_Type_val_to_String(Structure_Type_val pKey)
        {
            switch (pKey)
            {
                case Structure_Type_val.Auto: return "Auto";
                case Structure_Type_val.Tangent: return "Tangent";
                case Structure_Type_val.Angle: return "Angle";
                case Structure_Type_val.Deadend: return "Deadend";
                case Structure_Type_val.Junction: return "Junction";
            }

            throw new System.Exception("enum value unexpected");
        }


        [DescriptionAttribute("Class"), CategoryAttribute("Standard")]
        public string Class
        {
            get { return cElement.GetValueString("Class"); }
            set { cElement.SetValue("Class", value); }
        }

        /// <summary>
        /// Read with GetValueDouble and written through the double overload of SetValue. The
        /// property's C# type picks the SetValue overload at compile time.
        /// </summary>
        [DescriptionAttribute("LengthInInches"), CategoryAttribute("Standard")]
        public double LengthInInches
        {
            get { return cElement.GetValueDouble("LengthInInches"); }
            // Hands the value over unchanged. The helper does no range or sign check, so a
            // negative length is passed to the element as is.
            set { cElement.SetValue("LengthInInches", value); }
        }

        [DescriptionAttribute("CatalogName"), CategoryAttribute("Standard")]
        public string CatalogName
        {
            get { return cElement.GetValueString("CatalogName"); }
            set { cElement.SetValue("CatalogName", value); }
        }

        /// <summary>
        /// Like Structure_Type, this getter throws on any stored text that the converter below does
        /// not recognise.
        /// </summary>
        [DescriptionAttribute("Pole Code"), CategoryAttribute("Standard")]
        public Pole_Code_val Pole_Code
        {
            get { return String_to_Pole_Code_val(cElement.GetValueString("Pole Code")); }
            set { cElement.SetValue("Pole Code", Pole_Code_val_to_String(value)); }
        }
        /// <summary>
        /// The C# member name GO_95 cannot contain a space, so its stored form differs from its
        /// name. The converters below map between the two spellings.
        /// </summary>
        public enum Pole_Code_val
        {
            [DescriptionAttribute("NESC")]
            NESC,
            [DescriptionAttribute("GO 95")]
            GO_95
        }
        /// <summary>
        /// "GO 95" with a single space maps to GO_95. "GO_95" or "GO95" fall through to the throw,
        /// so the stored spelling must match exactly.
        /// </summary>
        private Pole_Code_val String_to_Pole_Code_val(string pKey)
        {
            switch (pKey)
            {
                case "NESC": return Pole_Code_val.NESC;
                case "GO 95": return Pole_Code_val.GO_95;
            }

            throw new System.Exception("string does not match enum value");
        }

        /// <summary>
        /// Writes "GO 95" back with the space, so a value read and then written keeps the same
        /// stored text.
        /// </summary>
        private string Pole_Code_val_to_String(Pole_Code_val pKey)
        {
            switch (pKey)
            {
                case Pole_Code_val.NESC: return "NESC";
                case Pole_Code_val.GO_95: return "GO 95";
            }

            throw new System.Exception("enum value unexpected");
        }


        /// <summary>
        /// Enum-backed with two members. Any other stored shape name makes the getter throw instead
        /// of returning a default.
        /// </summary>
        [DescriptionAttribute("Shape"), CategoryAttribute("Standard")]
        public Shape_val Shape
        {
            get { return String_to_Shape_val(cElement.GetValueString("Shape")); }
            set { cElement.SetValue("Shape", Shape_val_to_String(value)); }
        }
        public enum Shape_val
        {
            [DescriptionAttribute("Round")]
            Round,
            [DescriptionAttribute("Polygonal")]
            Polygonal
        }
        /// <summary>
        /// Exact-match lookup. Unrecognised, empty or null input ends at the exception.
        /// </summary>
        private Shape_val String_to_Shape_val(string pKey)
        {
            switch (pKey)
            {
                case "Round": return Shape_val.Round;
                case "Polygonal": return Shape_val.Polygonal;
            }
 
            throw new System.Exception("string does not match enum value");
        }

        private string Shape_val_to_String(Shape_val pKey)
        {
            switch (pKey)
            {
                case Shape_val.Round: return "Round";
                case Shape_val.Polygonal: return "Polygonal";
            }

            throw new System.Exception("enum value unexpected");
        }


        /// <summary>
        /// The only property read with GetValueInt, so the int overload of SetValue is used when
        /// writing it.
        /// </summary>
        [DescriptionAttribute("Faces"), CategoryAttribute("Standard")]
        public int Faces
        {
            get { return cElement.GetValueInt("Faces"); }
            set { cElement.SetValue("Faces", value); }
        }

        /// <summary>
        /// Grouped under "Installation" with the pedestal values. It is enum-backed, so reading a
        /// stored mount string other than "Embedded" or "Pedestal" throws.
        /// </summary>
        [DescriptionAttribute("Mount"), CategoryAttribute("Installation")]
        public Mount_val Mount
        {
            get { return String_to_Mount_val(cElement.GetValueString("Mount")); }
            set { cElement.SetValue("Mount", Mount_val_to_String(value)); }
        }
        public enum Mount_val
        {
            [DescriptionAttribute("Embedded")]
            Embedded,
            [DescriptionAttribute("Pedestal")]
            Pedestal
        }
        /// <summary>
        /// Uses the same case-sensitive exact matching as the other string-to-enum converters.
        /// </summary>
        private Mount_val String_to_Mount_val(string pKey)
        {
            switch (pKey)
            {
                case "Embedded": return Mount_val.Embedded;
                case "Pedestal": return Mount_val.Pedestal;
            }
 
            throw new System.Exception("string does not match enum value");
        }

        /// <summary>
        /// The throw below is reached only for integers cast to Mount_val, because both declared
        /// members are handled.
        /// </summary>
        private string Mount_val_to_String(Mount_val pKey)
        {
            switch (pKey)
            {
                case Mount_val.Embedded: return "Embedded";
                case Mount_val.Pedestal: return "Pedestal";
            }

            throw new System.Exception("enum value unexpected");
        }


        /// <summary>
        /// A plain double pass-through. The helper does not tie this value to Mount, so it can be
        /// set whichever mount is chosen.
        /// </summary>
        [DescriptionAttribute("PedestalRadius"), CategoryAttribute("Installation")]
        public double PedestalRadius
        {
            get { return cElement.GetValueDouble("PedestalRadius"); }
            set { cElement.SetValue("PedestalRadius", value); }
        }

        /// <summary>
        /// Category "Standard" puts this with the length rather than with the installation group,
        /// although the value is still a plain double pass-through.
        /// </summary>
        [DescriptionAttribute("BuryDepthInInches"), CategoryAttribute("Standard")]
        public double BuryDepthInInches
        {
            get { return cElement.GetValueDouble("BuryDepthInInches"); }
            set { cElement.SetValue("BuryDepthInInches", value); }
        }

        [DescriptionAttribute("LineOfLead"), CategoryAttribute("Standard")]
        public double LineOfLead
        {
            get { return cElement.GetValueDouble("LineOfLead"); }
            set { cElement.SetValue("LineOfLead", value); }
        }

        [DescriptionAttribute("LeanDirection"), CategoryAttribute("Standard")]
        public double LeanDirection
        {
            get { return cElement.GetValueDouble("LeanDirection"); }
            set { cElement.SetValue("LeanDirection", value); }
        }

        [DescriptionAttribute("LeanAmount"), CategoryAttribute("Standard")]
        public double LeanAmount
        {
            get { return cElement.GetValueDouble("LeanAmount"); }
            set { cElement.SetValue("LeanAmount", value); }
        }

        [DescriptionAttribute("RadiusAtTipInInches"), CategoryAttribute("Circumference")]
        public double RadiusAtTipInInches
        {
            get { return cElement.GetValueDouble("RadiusAtTipInInches"); }
            set { cElement.SetValue("RadiusAtTipInInches", value); }
        }

        [DescriptionAttribute("RadiusAtBaseInInches"), CategoryAttribute("Circumference")]
        public double RadiusAtBaseInInches
        {
            get { return cElement.GetValueDouble("RadiusAtBaseInInches"); }
            set { cElement.SetValue("RadiusAtBaseInInches", value); }
        }

        /// <summary>
        /// Grouped under "Circumference" with the tip and base radii. The helper derives nothing
        /// from them and only stores what it is given.
        /// </summary>
        [DescriptionAttribute("OverturnMoment"), CategoryAttribute("Circumference")]
        public double OverturnMoment
        {
            get { return cElement.GetValueDouble("OverturnMoment"); }
            set { cElement.SetValue("OverturnMoment", value); }
        }

        /// <summary>
        /// Material values in the "Phys. Consts" group are plain doubles, with no unit handling or
        /// validation in the helper.
        /// </summary>
        [DescriptionAttribute("Modulus of Elasticity"), CategoryAttribute("Phys. Consts")]
        public double Modulus_of_Elasticity
        {
            get { return cElement.GetValueDouble("Modulus of Elasticity"); }
            set { cElement.SetValue("Modulus of Elasticity", value); }
        }

        [DescriptionAttribute("PoissonsRatio"), CategoryAttribute("Phys. Consts")]
        public double PoissonsRatio
        {
            get { return cElement.GetValueDouble("PoissonsRatio"); }
            set { cElement.SetValue("PoissonsRatio", value); }
        }

        [DescriptionAttribute("WindDragCoef"), CategoryAttribute("Phys. Consts")]
        public double WindDragCoef
        {
            get { return cElement.GetValueDouble("WindDragCoef"); }
            set { cElement.SetValue("WindDragCoef", value); }
        }

        [DescriptionAttribute("ThermalCoefficient"), CategoryAttribute("Phys. Consts")]
        public double ThermalCoefficient
        {
            get { return cElement.GetValueDouble("ThermalCoefficient"); }
            set { cElement.SetValue("ThermalCoefficient", value); }
        }

        [DescriptionAttribute("Density"), CategoryAttribute("Phys. Consts")]
        public double Density
        {
            get { return cElement.GetValueDouble("Density"); }
            set { cElement.SetValue("Density", value); }
        }

        /// <summary>
        /// Values under the "AS/NZS 7000" category are stored and read like any other double.
        /// Nothing in this helper checks which code Pole_Code selects.
        /// </summary>
        [DescriptionAttribute("Characteristic Shear Strength"), CategoryAttribute("AS/NZS 7000")]
        public double Characteristic_Shear_Strength
        {
            get { return cElement.GetValueDouble("Characteristic Shear Strength"); }
            set { cElement.SetValue("Characteristic Shear Strength", value); }
        }

        [DescriptionAttribute("Characteristic Compression Strength"), CategoryAttribute("AS/NZS 7000")]
        public double Characteristic_Compression_Strength
        {
            get { return cElement.GetValueDouble("Characteristic Compression Strength"); }
            set { cElement.SetValue("Characteristic Compression Strength", value); }
        }

        [DescriptionAttribute("Effective Length"), CategoryAttribute("AS/NZS 7000")]
        public double Effective_Length
        {
            get { return cElement.GetValueDouble("Effective Length"); }
            set { cElement.SetValue("Effective Length", value); }
        }

        [DescriptionAttribute("Material Constant"), CategoryAttribute("AS/NZS 7000")]
        public double Material_Constant
        {
            get { return cElement.GetValueDouble("Material Constant"); }
            set { cElement.SetValue("Material Constant", value); }
        }

        /// <summary>
        /// The single value in the "Multi Pole" category. It is passed straight through like the
        /// other doubles.
        /// </summary>
        [DescriptionAttribute("Offset"), CategoryAttribute("Multi Pole")]
        public double Offset
        {
            get { return cElement.GetValueDouble("Offset"); }
            set { cElement.SetValue("Offset", value); }
        }

        /// <summary>
        /// The eight Aux Data properties are free-text strings with keys "Aux Data 1" to "Aux Data
        /// 8". No conversion is applied, so any text, including empty, is stored as given.
        /// </summary>
        [DescriptionAttribute("Aux Data 1"), CategoryAttribute("User Data")]
        public string Aux_Data_1
        {
            get { return cElement.GetValueString("Aux Data 1"); }
            set { cElement.SetValue("Aux Data 1", value); }
        }

        [DescriptionAttribute("Aux Data 2"), CategoryAttribute("User Data")]
        public string Aux_Data_2
        {
            get { return cElement.GetValueString("Aux Data 2"); }
            set { cElement.SetValue("Aux Data 2", value); }
        }

        [DescriptionAttribute("Aux Data 3"), CategoryAttribute("User Data")]
        public string Aux_Data_3
        {
            get { return cElement.GetValueString("Aux Data 3"); }
            set { cElement.SetValue("Aux Data 3", value); }
        }

        [DescriptionAttribute("Aux Data 4"), CategoryAttribute("User Data")]
        public string Aux_Data_4
        {
            get { return cElement.GetValueString("Aux Data 4"); }
            set { cElement.SetValue("Aux Data 4", value); }
        }

        [DescriptionAttribute("Aux Data 5"), CategoryAttribute("User Data")]
        public string Aux_Data_5
        {
            get { return cElement.GetValueString("Aux Data 5"); }
            set { cElement.SetValue("Aux Data 5", value); }
        }

        [DescriptionAttribute("Aux Data 6"), CategoryAttribute("User Data")]
        public string Aux_Data_6
        {
            get { return cElement.GetValueString("Aux Data 6"); }
            set { cElement.SetValue("Aux Data 6", value); }
        }

        [DescriptionAttribute("Aux Data 7"), CategoryAttribute("User Data")]
        public string Aux_Data_7
        {
            get { return cElement.GetValueString("Aux Data 7"); }
            set { cElement.SetValue("Aux Data 7", value); }
        }

        [DescriptionAttribute("Aux Data 8"), CategoryAttribute("User Data")]
        public string Aux_Data_8
        {
            get { return cElement.GetValueString("Aux Data 8"); }
            set { cElement.SetValue("Aux Data 8", value); }
        }

        /// <summary>
        /// The table is exposed as one string. The helper does not parse or check its format; it
        /// passes the text through unchanged.
        /// </summary>
        [DescriptionAttribute("ThicknessTable"), CategoryAttribute("Standard")]
        public string ThicknessTable
        {
            get { return cElement.GetValueString("ThicknessTable"); }
            set { cElement.SetValue("ThicknessTable", value); }
        }

        /// <summary>
        /// Both pedestal capacity values are plain doubles. They are not derived from
        /// MomentCapacityTable or BucklingCapacityTable.
        /// </summary>
        [DescriptionAttribute("PedestalMomentCapacity"), CategoryAttribute("Installation")]
        public double PedestalMomentCapacity
        {
            get { return cElement.GetValueDouble("PedestalMomentCapacity"); }
            set { cElement.SetValue("PedestalMomentCapacity", value); }
        }

        [DescriptionAttribute("PedestalBucklingCapacity"), CategoryAttribute("Installation")]
        public double PedestalBucklingCapacity
        {
            get { return cElement.GetValueDouble("PedestalBucklingCapacity"); }
            set { cElement.SetValue("PedestalBucklingCapacity", value); }
        }

        [DescriptionAttribute("DistToGrade"), CategoryAttribute("Installation")]
        public double DistToGrade
        {
            get { return cElement.GetValueDouble("DistToGrade"); }
            set { cElement.SetValue("DistToGrade", value); }
        }

        /// <summary>
        /// The moment and buckling tables under "Capacity" are opaque strings here, like
        /// ThicknessTable. Any parsing is left to the code that consumes them.
        /// </summary>
        [DescriptionAttribute("MomentCapacityTable"), CategoryAttribute("Capacity")]
        public string MomentCapacityTable
        {
            get { return cElement.GetValueString("MomentCapacityTable"); }
            set { cElement.SetValue("MomentCapacityTable", value); }
        }

        [DescriptionAttribute("BucklingCapacityTable"), CategoryAttribute("Capacity")]
        public string BucklingCapacityTable
        {
            get { return cElement.GetValueString("BucklingCapacityTable"); }
            set { cElement.SetValue("BucklingCapacityTable", value); }
        }

        /// <summary>
        /// Torque is the last double pass-through. Like the others, reading it returns whatever
        /// GetValueDouble reports for the "Torque" key.
        /// </summary>
        [DescriptionAttribute("Torque"), CategoryAttribute("Standard")]
        public double Torque
        {
            get { return cElement.GetValueDouble("Torque"); }
            set { cElement.SetValue("Torque", value); }
        }
    }
}
