/*
 * Exposes the properties of a steel pole element as typed C# properties, each of which reads or
 * writes one named value on the wrapped element. Text, number and integer values are passed
 * straight to the element's GetValueString, GetValueDouble, GetValueInt and SetValue calls under a
 * fixed key string. Enum-typed properties go through a pair of private switch methods that turn
 * the stored text into an enum member and back, and these throw when the text or enum value is not
 * one they list. The Description and Category attributes from System.ComponentModel give each
 * property a label and a group for tools that read component-model metadata, such as a property
 * grid.
 */
using System;
using LanlaNex;
using System.ComponentModel;


namespace PPL_Plugin_Helper
{
    /// <summary>
    /// Holds a single wrapped element and no other state, so every property get reads the element's
    /// current value rather than a cached copy.
    /// </summary>
    public class PPLSteelPoleHelper
    {
        /// <summary>
        /// Every property reads and writes through this reference. Because nothing is cached here,
        /// a value set through SetValue is seen by the next get on any property that uses the same
        /// key.
        /// </summary>
        PPLSteelPole cElement;
        /// <summary>
        /// Only stores the reference and does not check it, so a null element is not reported here
        /// but surfaces at the first property access.
        /// </summary>
        public PPLSteelPoleHelper(PPLSteelPole pElement)
        {
            cElement = pElement;
        }


		/// <summary>
		/// Lets callers reach members of the element that have no property here. There is no
		/// setter, so a helper stays bound to the element it was constructed with.
		/// </summary>
		public PPLSteelPole Element
		{
			get
			{
				return cElement;
			}
		}

        /// <summary>
        /// The key passed to the element is the literal string below, not the property name.
        /// Renaming the C# property leaves the stored key unchanged, but changing the string makes
        /// the property read and write a different value.
        /// </summary>
        [Description("Pole Number")]
        [Category("Standard")]
        public string Pole_Number
        {
            get
            {
                return cElement.GetValueString("Pole Number");

            }
            set
            {
                cElement.SetValue("Pole Number", value);
            }
        }

        [Description("Owner")]
        [Category("Standard")]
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
        /// The Description texts match the strings the converters use, but the converters do not
        /// read these attributes. Editing a Description alone therefore changes nothing that is
        /// stored or parsed; the switch cases must be changed in step with it.
        /// </summary>
        public enum Structure_Type_val
        {
            [Description("Auto")]			
            Auto,
            [Description("Tangent")]			
            Tangent,
            [Description("Angle")]			
            Angle,
            [Description("Deadend")]			
            Deadend,
            [Description("Junction")]			
            Junction,
        }

        [Description("Structure Type")]
        [Category("Standard")]
        public Structure_Type_val Structure_Type
        {
            get
            {
                // Reading this property throws if the element holds text the converter does not
                // list, so a caller that shows or copies every property can fail on such a pole.
                return String_to_Structure_Type_val(cElement.GetValueString("Structure Type"));
            }
            set
            {
                cElement.SetValue("Structure Type", Structure_Type_val_to_String(value));
            }
        }


		/// <summary>
		/// Matches by exact, case-sensitive string comparison. For example, "Deadend" returns
		/// Deadend, while "deadend" or "Dead End" matches no case and falls through to the throw.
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
			// Reached for any text not listed above, including an empty string and null, because a
			// string switch on null matches no case.
			throw (new Exception("string does not match enum value"));
		}

		/// <summary>
		/// Inverse of the method above, so a value that is set and then read gets back the same
		/// member. The throw is reached only by a value outside the declared members, such as a
		/// cast from an integer like (Structure_Type_val)7.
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
			throw (new Exception("enum value unexpected"));
		}


        [Description("Class")]
        [Category("Standard")]
        public string Class
        {
            get
            {
                return cElement.GetValueString("Class");

            }
            set
            {
                cElement.SetValue("Class", value);
            }
        }

        /// <summary>
        /// The unit appears only in the key name. The helper does not convert or check the number,
        /// so zero or a negative length is passed to the element as given.
        /// </summary>
        [Description("LengthInInches")]
        [Category("Standard")]
        public double LengthInInches
        {
            get
            {
                return cElement.GetValueDouble("LengthInInches");

            }
            set
            {
                cElement.SetValue("LengthInInches", value);
            }
        }

        [Description("CatalogName")]
        [Category("Standard")]
        public string CatalogName
        {
            get
            {
                return cElement.GetValueString("CatalogName");

            }
            set
            {
                cElement.SetValue("CatalogName", value);
            }
        }

        /// <summary>
        /// C# member names cannot contain spaces, dots or hyphens, so these names differ from the
        /// stored text. For example, GO_95.ToString() gives "GO_95", not "GO 95", which is why the
        /// explicit mapping below is used instead of the enum's own name.
        /// </summary>
        public enum Pole_Code_val
        {
            [Description("NESC C2-2007")]			
            NESC_C2_2007,
            [Description("GO 95")]			
            GO_95,
            [Description("CSA C22.3 No. 1-10")]			
            CSA_C22_3_No__1_10,
        }

        [Description("Pole Code")]
        [Category("Standard")]
        public Pole_Code_val Pole_Code
        {
            get
            {
                // Like Structure_Type, this getter throws when the stored code text is not one of
                // the three spellings the converter lists.
                return String_to_Pole_Code_val(cElement.GetValueString("Pole Code"));
            }
            set
            {
                cElement.SetValue("Pole Code", Pole_Code_val_to_String(value));
            }
        }


		/// <summary>
		/// Trace: the stored text "CSA C22.3 No. 1-10" returns CSA_C22_3_No__1_10, where each dot,
		/// space and hyphen in the text corresponds to an underscore in the member name. A variant
		/// spelling such as "GO95" reaches the throw.
		/// </summary>
		private Pole_Code_val String_to_Pole_Code_val(string pKey)
		{
			switch (pKey)
			{
				case "NESC C2-2007": return Pole_Code_val.NESC_C2_2007;
				case "GO 95": return Pole_Code_val.GO_95;
				case "CSA C22.3 No. 1-10": return Pole_Code_val.CSA_C22_3_No__1_10;
			}
			throw (new Exception("string does not match enum value"));
		}

		/// <summary>
		/// Returns exactly the text the converter above accepts, so a round trip through Pole_Code
		/// keeps the same value.
		/// </summary>
		private string Pole_Code_val_to_String(Pole_Code_val pKey)
		{
			switch (pKey)
			{
				case Pole_Code_val.NESC_C2_2007: return "NESC C2-2007";
				case Pole_Code_val.GO_95: return "GO 95";
				case Pole_Code_val.CSA_C22_3_No__1_10: return "CSA C22.3 No. 1-10";
			}
			throw (new Exception("enum value unexpected"));
		}

        /// <summary>
        /// Stored as the text "Round" or "Polygonal". Any other stored text makes the Shape getter
        /// throw.
        /// </summary>
        public enum Shape_val
        {
            [Description("Round")]			
            Round,
            [Description("Polygonal")]			
            Polygonal,
        }

        [Description("Shape")]
        [Category("Standard")]
        public Shape_val Shape
        {
            get
            {
                return String_to_Shape_val(cElement.GetValueString("Shape"));
            }
            set
            {
                cElement.SetValue("Shape", Shape_val_to_String(value));
            }
        }


		private Shape_val String_to_Shape_val(string pKey)
		{
			switch (pKey)
			{
				case "Round": return Shape_val.Round;
				case "Polygonal": return Shape_val.Polygonal;
			}
			throw (new Exception("string does not match enum value"));
		}

		private string Shape_val_to_String(Shape_val pKey)
		{
			switch (pKey)
			{
				case Shape_val.Round: return "Round";
				case Shape_val.Polygonal: return "Polygonal";
			}
			throw (new Exception("enum value unexpected"));
		}

        /// <summary>
        /// Read with GetValueInt rather than as text. The helper does not check it against Shape,
        /// so a face count can be read or set on a pole whose Shape is Round.
        /// </summary>
        [Description("Faces")]
        [Category("Standard")]
        public int Faces
        {
            get
            {
                return cElement.GetValueInt("Faces");

            }
            set
            {
                cElement.SetValue("Faces", value);
            }
        }

        /// <summary>
        /// Stored as the text "Embedded" or "Pedestal", which the two converters below map exactly
        /// and case-sensitively.
        /// </summary>
        public enum Mount_val
        {
            [Description("Embedded")]			
            Embedded,
            [Description("Pedestal")]			
            Pedestal,
        }

        /// <summary>
        /// The Category value only changes the group a property appears under. It does not affect
        /// how the value is stored.
        /// </summary>
        [Description("Mount")]
        [Category("Installation")]
        public Mount_val Mount
        {
            get
            {
                return String_to_Mount_val(cElement.GetValueString("Mount"));
            }
            set
            {
                cElement.SetValue("Mount", Mount_val_to_String(value));
            }
        }


		/// <summary>
		/// Any stored text other than the two listed spellings, including null, ends in the throw.
		/// </summary>
		private Mount_val String_to_Mount_val(string pKey)
		{
			switch (pKey)
			{
				case "Embedded": return Mount_val.Embedded;
				case "Pedestal": return Mount_val.Pedestal;
			}
			throw (new Exception("string does not match enum value"));
		}

		private string Mount_val_to_String(Mount_val pKey)
		{
			switch (pKey)
			{
				case Mount_val.Embedded: return "Embedded";
				case Mount_val.Pedestal: return "Pedestal";
			}
			throw (new Exception("enum value unexpected"));
		}

        /// <summary>
        /// The helper does not link this value to Mount, so it can be read or set whether the pole
        /// is Embedded or Pedestal.
        /// </summary>
        [Description("PedestalRadius")]
        [Category("Installation")]
        public double PedestalRadius
        {
            get
            {
                return cElement.GetValueDouble("PedestalRadius");

            }
            set
            {
                cElement.SetValue("PedestalRadius", value);
            }
        }

        /// <summary>
        /// Like the other double properties, this passes the value through without unit conversion
        /// or range checks.
        /// </summary>
        [Description("BuryDepthInInches")]
        [Category("Standard")]
        public double BuryDepthInInches
        {
            get
            {
                return cElement.GetValueDouble("BuryDepthInInches");

            }
            set
            {
                cElement.SetValue("BuryDepthInInches", value);
            }
        }

        /// <summary>
        /// This and the following lean and radius values are plain doubles under their own keys.
        /// The helper does not compare them with one another, for example tip radius against base
        /// radius.
        /// </summary>
        [Description("LineOfLead")]
        [Category("Standard")]
        public double LineOfLead
        {
            get
            {
                return cElement.GetValueDouble("LineOfLead");

            }
            set
            {
                cElement.SetValue("LineOfLead", value);
            }
        }

        [Description("LeanDirection")]
        [Category("Standard")]
        public double LeanDirection
        {
            get
            {
                return cElement.GetValueDouble("LeanDirection");

            }
            set
            {
                cElement.SetValue("LeanDirection", value);
            }
        }

        [Description("LeanAmount")]
        [Category("Standard")]
        public double LeanAmount
        {
            get
            {
                return cElement.GetValueDouble("LeanAmount");

            }
            set
            {
                cElement.SetValue("LeanAmount", value);
            }
        }

        [Description("RadiusAtTipInInches")]
        [Category("Circumference")]
        public double RadiusAtTipInInches
        {
            get
            {
                return cElement.GetValueDouble("RadiusAtTipInInches");

            }
            set
            {
                cElement.SetValue("RadiusAtTipInInches", value);
            }
        }

        [Description("RadiusAtBaseInInches")]
        [Category("Circumference")]
        public double RadiusAtBaseInInches
        {
            get
            {
                return cElement.GetValueDouble("RadiusAtBaseInInches");

            }
            set
            {
                cElement.SetValue("RadiusAtBaseInInches", value);
            }
        }

        /// <summary>
        /// Read and written directly under its own key. It is not computed from the other values
        /// here.
        /// </summary>
        [Description("OverturnMoment")]
        [Category("Circumference")]
        public double OverturnMoment
        {
            get
            {
                return cElement.GetValueDouble("OverturnMoment");

            }
            set
            {
                cElement.SetValue("OverturnMoment", value);
            }
        }

        /// <summary>
        /// These material constants are passed through as given. Zero or negative values are not
        /// rejected by the helper.
        /// </summary>
        [Description("Modulus of Elasticity")]
        [Category("Phys. Consts")]
        public double Modulus_of_Elasticity
        {
            get
            {
                return cElement.GetValueDouble("Modulus of Elasticity");

            }
            set
            {
                cElement.SetValue("Modulus of Elasticity", value);
            }
        }

        [Description("PoissonsRatio")]
        [Category("Phys. Consts")]
        public double PoissonsRatio
        {
            get
            {
                return cElement.GetValueDouble("PoissonsRatio");

            }
            set
            {
                cElement.SetValue("PoissonsRatio", value);
            }
        }

        [Description("WindDragCoef")]
        [Category("Phys. Consts")]
        public double WindDragCoef
        {
            get
            {
                return cElement.GetValueDouble("WindDragCoef");

            }
            set
            {
                cElement.SetValue("WindDragCoef", value);
            }
        }

        [Description("ThermalCoefficient")]
        [Category("Phys. Consts")]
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

        [Description("Density")]
        [Category("Phys. Consts")]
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
        /// The AS/NZS 7000 category only groups these four values. Their meaning and units come
        /// from the element, not from this code.
        /// </summary>
        [Description("Characteristic Shear Strength")]
        [Category("AS/NZS 7000")]
        public double Characteristic_Shear_Strength
        {
            get
            {
                return cElement.GetValueDouble("Characteristic Shear Strength");

            }
            set
            {
                cElement.SetValue("Characteristic Shear Strength", value);
            }
        }

        [Description("Characteristic Compression Strength")]
        [Category("AS/NZS 7000")]
        public double Characteristic_Compression_Strength
        {
            get
            {
                return cElement.GetValueDouble("Characteristic Compression Strength");

            }
            set
            {
                cElement.SetValue("Characteristic Compression Strength", value);
            }
        }

        [Description("Effective Length")]
        [Category("AS/NZS 7000")]
        public double Effective_Length
        {
            get
            {
                return cElement.GetValueDouble("Effective Length");

            }
            set
            {
                cElement.SetValue("Effective Length", value);
            }
        }

        [Description("Material Constant")]
        [Category("AS/NZS 7000")]
        public double Material_Constant
        {
            get
            {
                return cElement.GetValueDouble("Material Constant");

            }
            set
            {
                cElement.SetValue("Material Constant", value);
            }
        }

        /// <summary>
        /// A plain double pass-through under the key "Offset".
        /// </summary>
        [Description("Offset")]
        [Category("Multi Pole")]
        public double Offset
        {
            get
            {
                return cElement.GetValueDouble("Offset");

            }
            set
            {
                cElement.SetValue("Offset", value);
            }
        }
        /// <summary>
        /// Free-text fields that differ only in the digit in their key. Any further field of this
        /// kind must use a key that exactly matches what the element stores.
        /// </summary>
        [Description("Aux Data 1")]
        [Category("User Data")]
        public string Aux_Data_1
        {
            get
            {
                return cElement.GetValueString("Aux Data 1");

            }
            set
            {
                cElement.SetValue("Aux Data 1", value);
            }
        }

        [Description("Aux Data 2")]
        [Category("User Data")]
        public string Aux_Data_2
        {
            get
            {
                return cElement.GetValueString("Aux Data 2");

            }
            set
            {
                cElement.SetValue("Aux Data 2", value);
            }
        }

        [Description("Aux Data 3")]
        [Category("User Data")]
        public string Aux_Data_3
        {
            get
            {
                return cElement.GetValueString("Aux Data 3");

            }
            set
            {
                cElement.SetValue("Aux Data 3", value);
            }
        }

        [Description("Aux Data 4")]
        [Category("User Data")]
        public string Aux_Data_4
        {
            get
            {
                return cElement.GetValueString("Aux Data 4");

            }
            set
            {
                cElement.SetValue("Aux Data 4", value);
            }
        }

        [Description("Aux Data 5")]
        [Category("User Data")]
        public string Aux_Data_5
        {
            get
            {
                return cElement.GetValueString("Aux Data 5");

            }
            set
            {
                cElement.SetValue("Aux Data 5", value);
            }
        }

        [Description("Aux Data 6")]
        [Category("User Data")]
        public string Aux_Data_6
        {
            get
            {
                return cElement.GetValueString("Aux Data 6");

            }
            set
            {
                cElement.SetValue("Aux Data 6", value);
            }
        }

        [Description("Aux Data 7")]
        [Category("User Data")]
        public string Aux_Data_7
        {
            get
            {
                return cElement.GetValueString("Aux Data 7");

            }
            set
            {
                cElement.SetValue("Aux Data 7", value);
            }
        }

        [Description("Aux Data 8")]
        [Category("User Data")]
        public string Aux_Data_8
        {
            get
            {
                return cElement.GetValueString("Aux Data 8");

            }
            set
            {
                cElement.SetValue("Aux Data 8", value);
            }
        }

        /// <summary>
        /// Returned and set as a single raw string. The helper does not parse or check the table's
        /// layout.
        /// </summary>
        [Description("ThicknessTable")]
        [Category("Standard")]
        public string ThicknessTable
        {
            get
            {
                return cElement.GetValueString("ThicknessTable");

            }
            set
            {
                cElement.SetValue("ThicknessTable", value);
            }
        }

        /// <summary>
        /// Pass-through doubles under their own keys. They are not derived from the capacity tables
        /// or from Mount.
        /// </summary>
        [Description("PedestalMomentCapacity")]
        [Category("Installation")]
        public double PedestalMomentCapacity
        {
            get
            {
                return cElement.GetValueDouble("PedestalMomentCapacity");

            }
            set
            {
                cElement.SetValue("PedestalMomentCapacity", value);
            }
        }

        [Description("PedestalBucklingCapacity")]
        [Category("Installation")]
        public double PedestalBucklingCapacity
        {
            get
            {
                return cElement.GetValueDouble("PedestalBucklingCapacity");

            }
            set
            {
                cElement.SetValue("PedestalBucklingCapacity", value);
            }
        }

        [Description("DistToGrade")]
        [Category("Installation")]
        public double DistToGrade
        {
            get
            {
                return cElement.GetValueDouble("DistToGrade");

            }
            set
            {
                cElement.SetValue("DistToGrade", value);
            }
        }

        /// <summary>
        /// Stored and returned unchanged as text. Any structure inside the string is not
        /// interpreted here.
        /// </summary>
        [Description("MomentCapacityTable")]
        [Category("Capacity")]
        public string MomentCapacityTable
        {
            get
            {
                return cElement.GetValueString("MomentCapacityTable");

            }
            set
            {
                cElement.SetValue("MomentCapacityTable", value);
            }
        }

        /// <summary>
        /// Same handling as MomentCapacityTable, under its own key.
        /// </summary>
        [Description("BucklingCapacityTable")]
        [Category("Capacity")]
        public string BucklingCapacityTable
        {
            get
            {
                return cElement.GetValueString("BucklingCapacityTable");

            }
            set
            {
                cElement.SetValue("BucklingCapacityTable", value);
            }
        }
    }
}
