/*
 * Wraps one PPLSpan and exposes its named values as typed properties, each reading through
 * GetValueDouble, GetValueString or GetValueBoolean and writing through SetValue with a fixed
 * string key. Three properties are enums. They turn the stored text into an enum member, and back,
 * through a pair of switch methods, and any text those methods don't list throws. The wrapped
 * element is the only state, so every get and set goes straight to it and nothing is cached. The
 * Category and Description attributes let System.ComponentModel consumers such as a property grid
 * group and label the properties.
 */
using System;
using LanlaNex;

namespace PPL_Plugin_Helper
{
    public class PPLSpanHelper
    {
        /// <summary>
        /// The single wrapped element. It is assigned only in the constructor, and every property
        /// reads from it and writes to it, so this helper never holds values of its own.
        /// </summary>
        private PPLSpan cElement;

        /// <summary>
        /// Keeps the reference exactly as passed in. Nothing here checks it, so a bad element only
        /// shows up when a property is first used.
        /// </summary>
        public PPLSpanHelper(PPLSpan pElement)
        { cElement = pElement; }

        #region Helper methods

        /// <summary>
        /// Hands back the same instance the helper wraps, so changes made through this reference
        /// and through the helper's properties land on the same data.
        /// </summary>
        public PPLSpan Element
        {
            get { return cElement; }
        }

        #endregion

		#region Standard Category

        /// <summary>
        /// The Category string decides the group the property appears under, and the Description
        /// simply repeats the key. The properties below follow the same pattern, grouped by region.
        /// </summary>
        [System.ComponentModel.Category(@"Standard")]
        [System.ComponentModel.Description(@"CoordinateX")]
        public double CoordinateX
		{
			// The key is a literal that must match the name stored on the element exactly.
			// Renaming the C# property does not change it, and changing the literal points the
			// property at a different value.
			get { return cElement.GetValueDouble(@"CoordinateX"); }
			set { cElement.SetValue(@"CoordinateX", value); }
		}

        [System.ComponentModel.Category(@"Standard")]
        [System.ComponentModel.Description(@"CoordinateZ")]
        public double CoordinateZ
		{
			get { return cElement.GetValueDouble(@"CoordinateZ"); }
			set { cElement.SetValue(@"CoordinateZ", value); }
		}

        /// <summary>
        /// Each Description attribute holds the stored text for its member, but the switch methods
        /// below do the real mapping and never read these attributes. A new member needs a matching
        /// case in both converters, or reading or writing it throws.
        /// </summary>
        public enum SpanType_val { 
            [System.ComponentModel.Description(@"Primary")]
            Primary, 
            [System.ComponentModel.Description(@"Secondary")]
            Secondary, 
            [System.ComponentModel.Description(@"Service")]
            Service, 
            [System.ComponentModel.Description(@"Neutral")]
            Neutral, 
            [System.ComponentModel.Description(@"Telco")]
            Telco, 
            [System.ComponentModel.Description(@"CATV")]
            CATV, 
            [System.ComponentModel.Description(@"Fiber")]
            Fiber, 
            [System.ComponentModel.Description(@"Sub-Transmission")]
            Sub_Transmission, 
            [System.ComponentModel.Description(@"Other")]
            Other, 
            [System.ComponentModel.Description(@"Unknown")]
            Unknown
        }

        /// <summary>
        /// Matches are exact and case-sensitive. For example, "Sub-Transmission" with a hyphen maps
        /// to Sub_Transmission, while "primary", "Sub_Transmission" or an empty string reach
        /// default and throw. A null key also falls to default, because no case is null.
        /// </summary>
        private SpanType_val String_to_SpanType_val(string pKey)
        {
            switch(pKey)
            {
                case @"Primary": return SpanType_val.Primary;
                case @"Secondary": return SpanType_val.Secondary;
                case @"Service": return SpanType_val.Service;
                case @"Neutral": return SpanType_val.Neutral;
                case @"Telco": return SpanType_val.Telco;
                case @"CATV": return SpanType_val.CATV;
                case @"Fiber": return SpanType_val.Fiber;
                case @"Sub-Transmission": return SpanType_val.Sub_Transmission;
                case @"Other": return SpanType_val.Other;
                case @"Unknown": return SpanType_val.Unknown;
                default: throw new Exception(@"string does not match enum value");
            }
        }

        /// <summary>
        /// Inverse of the method above, and it restores the hyphen so that Sub_Transmission is
        /// written as "Sub-Transmission" and reads back unchanged. The default branch is only
        /// reached by casting an out-of-range number to the enum, such as (SpanType_val)42.
        /// </summary>
        private string SpanType_val_to_String(SpanType_val pKey)
        {
            switch(pKey)
            {
                case SpanType_val.Primary: return @"Primary";
                case SpanType_val.Secondary: return @"Secondary";
                case SpanType_val.Service: return @"Service";
                case SpanType_val.Neutral: return @"Neutral";
                case SpanType_val.Telco: return @"Telco";
                case SpanType_val.CATV: return @"CATV";
                case SpanType_val.Fiber: return @"Fiber";
                case SpanType_val.Sub_Transmission: return @"Sub-Transmission";
                case SpanType_val.Other: return @"Other";
                case SpanType_val.Unknown: return @"Unknown";
                default: throw new Exception(@"enum value unexpected");
            }
        }

        /// <summary>
        /// The getter throws whenever the stored SpanType text is not one of the ten listed
        /// strings. A span whose value is blank or spelled differently therefore can't be read
        /// through this property, though the raw text is still available from the element itself.
        /// </summary>
        [System.ComponentModel.Category(@"Standard")]
        [System.ComponentModel.Description(@"SpanType")]
		public SpanType_val SpanType
		{
            get { return String_to_SpanType_val(cElement.GetValueString(@"SpanType")); }
            // The setter stores text, not the enum's number, so the value on the element stays
            // readable by anything that looks the key up as a string.
            set { cElement.SetValue(@"SpanType", SpanType_val_to_String(value)); }
		}

        [System.ComponentModel.Category(@"Standard")]
        [System.ComponentModel.Description(@"Owner")]
        public string Owner
		{
			// Passed through unchanged in both directions. Any string, including an empty one, is
			// written with no check.
			get { return cElement.GetValueString(@"Owner"); }
			set { cElement.SetValue(@"Owner", value); }
		}

        [System.ComponentModel.Category(@"Standard")]
        [System.ComponentModel.Description(@"Type")]
        public string Type
		{
			// A free-form string kept under its own key. Nothing in this class links it to the
			// SpanType enum above.
			get { return cElement.GetValueString(@"Type"); }
			set { cElement.SetValue(@"Type", value); }
		}

        [System.ComponentModel.Category(@"Standard")]
        [System.ComponentModel.Description(@"CoordinateA")]
        public double CoordinateA
		{
			get { return cElement.GetValueDouble(@"CoordinateA"); }
			set { cElement.SetValue(@"CoordinateA", value); }
		}

        [System.ComponentModel.Category(@"Standard")]
        [System.ComponentModel.Description(@"SpanDistanceInInches")]
        public double SpanDistanceInInches
		{
			// Written as given. This class converts no units and checks no range, so a negative or
			// zero distance is stored as is.
			get { return cElement.GetValueDouble(@"SpanDistanceInInches"); }
			set { cElement.SetValue(@"SpanDistanceInInches", value); }
		}

        [System.ComponentModel.Category(@"Standard")]
        [System.ComponentModel.Description(@"SpanEndHeightDelta")]
        public double SpanEndHeightDelta
		{
			// Like every double property here, the getter returns whatever GetValueDouble yields
			// for the key. No default or fallback is applied in this class.
			get { return cElement.GetValueDouble(@"SpanEndHeightDelta"); }
			set { cElement.SetValue(@"SpanEndHeightDelta", value); }
		}

        /// <summary>
        /// The stored texts match the member names except for _See_Note_, whose text is "(See
        /// Note)" with parentheses and a space.
        /// </summary>
        public enum Modifier_val { 
            [System.ComponentModel.Description(@"Drop")]
            Drop, 
            [System.ComponentModel.Description(@"Overlashed")]
            Overlashed, 
            [System.ComponentModel.Description(@"Bundled")]
            Bundled, 
            [System.ComponentModel.Description(@"Corrugated")]
            Corrugated, 
            [System.ComponentModel.Description(@"Flexpipe")]
            Flexpipe, 
            [System.ComponentModel.Description(@"Irregular")]
            Irregular, 
            [System.ComponentModel.Description(@"None")]
            None, 
            [System.ComponentModel.Description(@"(See Note)")]
            _See_Note_
        }

        /// <summary>
        /// For example, "(See Note)" maps to _See_Note_, but "See Note" without the parentheses, or
        /// "none" in lower case, falls to default and throws.
        /// </summary>
        private Modifier_val String_to_Modifier_val(string pKey)
        {
            switch(pKey)
            {
                case @"Drop": return Modifier_val.Drop;
                case @"Overlashed": return Modifier_val.Overlashed;
                case @"Bundled": return Modifier_val.Bundled;
                case @"Corrugated": return Modifier_val.Corrugated;
                case @"Flexpipe": return Modifier_val.Flexpipe;
                case @"Irregular": return Modifier_val.Irregular;
                case @"None": return Modifier_val.None;
                case @"(See Note)": return Modifier_val._See_Note_;
                default: throw new Exception(@"string does not match enum value");
            }
        }

        /// <summary>
        /// Inverse of String_to_Modifier_val, and it writes "(See Note)" back with its parentheses
        /// so that a write followed by a read returns the same member.
        /// </summary>
        private string Modifier_val_to_String(Modifier_val pKey)
        {
            switch(pKey)
            {
                case Modifier_val.Drop: return @"Drop";
                case Modifier_val.Overlashed: return @"Overlashed";
                case Modifier_val.Bundled: return @"Bundled";
                case Modifier_val.Corrugated: return @"Corrugated";
                case Modifier_val.Flexpipe: return @"Flexpipe";
                case Modifier_val.Irregular: return @"Irregular";
                case Modifier_val.None: return @"None";
                case Modifier_val._See_Note_: return @"(See Note)";
                default: throw new Exception(@"enum value unexpected");
            }
        }

        [System.ComponentModel.Category(@"Standard")]
        [System.ComponentModel.Description(@"Modifier")]
		public Modifier_val Modifier
		{
            // Like SpanType, reading throws if the stored Modifier text is outside the eight
            // listed strings, so the whole getter fails rather than returning a fallback member.
            get { return String_to_Modifier_val(cElement.GetValueString(@"Modifier")); }
            set { cElement.SetValue(@"Modifier", Modifier_val_to_String(value)); }
		}

        [System.ComponentModel.Category(@"Standard")]
        [System.ComponentModel.Description(@"ConductorDiameter")]
        public double ConductorDiameter
		{
			get { return cElement.GetValueDouble(@"ConductorDiameter"); }
			// Stored as given, with no check against other sizes on the span.
			set { cElement.SetValue(@"ConductorDiameter", value); }
		}

		#endregion

		#region Tension Sag Category

        [System.ComponentModel.Category(@"Tension Sag")]
        [System.ComponentModel.Description(@"MidspanDeflection")]
        public double MidspanDeflection
		{
			// Stored and returned with no link to Tension or Tension_Type in this class, so
			// keeping these values consistent is left to the caller.
			get { return cElement.GetValueDouble(@"MidspanDeflection"); }
			set { cElement.SetValue(@"MidspanDeflection", value); }
		}

        /// <summary>
        /// Two members carry spaces in their stored text, and the converters below map the
        /// underscores to those spaces.
        /// </summary>
        public enum Tension_Type_val { 
            [System.ComponentModel.Description(@"Static")]
            Static, 
            [System.ComponentModel.Description(@"Slack")]
            Slack, 
            [System.ComponentModel.Description(@"Table")]
            Table, 
            [System.ComponentModel.Description(@"Sag to Tension")]
            Sag_to_Tension, 
            [System.ComponentModel.Description(@"Tension to Sag")]
            Tension_to_Sag
        }

        /// <summary>
        /// "Sag to Tension" and "Tension to Sag" must match with single spaces and this exact
        /// capitalisation, or the method throws.
        /// </summary>
        private Tension_Type_val String_to_Tension_Type_val(string pKey)
        {
            switch(pKey)
            {
                case @"Static": return Tension_Type_val.Static;
                case @"Slack": return Tension_Type_val.Slack;
                case @"Table": return Tension_Type_val.Table;
                case @"Sag to Tension": return Tension_Type_val.Sag_to_Tension;
                case @"Tension to Sag": return Tension_Type_val.Tension_to_Sag;
                default: throw new Exception(@"string does not match enum value");
            }
        }

        /// <summary>
        /// Inverse mapping. The underscores in Sag_to_Tension and Tension_to_Sag become spaces in
        /// the written text.
        /// </summary>
        private string Tension_Type_val_to_String(Tension_Type_val pKey)
        {
            switch(pKey)
            {
                case Tension_Type_val.Static: return @"Static";
                case Tension_Type_val.Slack: return @"Slack";
                case Tension_Type_val.Table: return @"Table";
                case Tension_Type_val.Sag_to_Tension: return @"Sag to Tension";
                case Tension_Type_val.Tension_to_Sag: return @"Tension to Sag";
                default: throw new Exception(@"enum value unexpected");
            }
        }

        /// <summary>
        /// This key, "Tension Type", contains a space, unlike the other keys in this class. The
        /// getter and the setter both use that exact spelling.
        /// </summary>
        [System.ComponentModel.Category(@"Tension Sag")]
        [System.ComponentModel.Description(@"Tension Type")]
		public Tension_Type_val Tension_Type
		{
            get { return String_to_Tension_Type_val(cElement.GetValueString(@"Tension Type")); }
            set { cElement.SetValue(@"Tension Type", Tension_Type_val_to_String(value)); }
		}

        [System.ComponentModel.Category(@"Tension Sag")]
        [System.ComponentModel.Description(@"Tension")]
        public double Tension
		{
			// Written whatever Tension_Type holds. The choice of tension type does not gate this
			// property here.
			get { return cElement.GetValueDouble(@"Tension"); }
			set { cElement.SetValue(@"Tension", value); }
		}

        [System.ComponentModel.Category(@"Tension Sag")]
        [System.ComponentModel.Description(@"TensionTable")]
        public string TensionTable
		{
			// Kept as plain text. This class neither parses it nor checks it against Tension_Type
			// being Table.
			get { return cElement.GetValueString(@"TensionTable"); }
			set { cElement.SetValue(@"TensionTable", value); }
		}

        [System.ComponentModel.Category(@"Tension Sag")]
        [System.ComponentModel.Description(@"SlackTension")]
        public double SlackTension
		{
			// A separate value from Tension under its own key. Setting one does not touch the
			// other.
			get { return cElement.GetValueDouble(@"SlackTension"); }
			set { cElement.SetValue(@"SlackTension", value); }
		}

        [System.ComponentModel.Category(@"Tension Sag")]
        [System.ComponentModel.Description(@"RatedStrength")]
        public double RatedStrength
		{
			get { return cElement.GetValueDouble(@"RatedStrength"); }
			set { cElement.SetValue(@"RatedStrength", value); }
		}

        [System.ComponentModel.Category(@"Tension Sag")]
        [System.ComponentModel.Description(@"IceAccumulationFactor")]
        public double IceAccumulationFactor
		{
			// Like the other factors and coefficients in this region, it is stored and returned
			// without any check or scaling.
			get { return cElement.GetValueDouble(@"IceAccumulationFactor"); }
			set { cElement.SetValue(@"IceAccumulationFactor", value); }
		}

        [System.ComponentModel.Category(@"Tension Sag")]
        [System.ComponentModel.Description(@"WindTensionFactor")]
        public double WindTensionFactor
		{
			get { return cElement.GetValueDouble(@"WindTensionFactor"); }
			set { cElement.SetValue(@"WindTensionFactor", value); }
		}

        [System.ComponentModel.Category(@"Tension Sag")]
        [System.ComponentModel.Description(@"WindDragCoef")]
        public double WindDragCoef
		{
			get { return cElement.GetValueDouble(@"WindDragCoef"); }
			set { cElement.SetValue(@"WindDragCoef", value); }
		}

		#endregion

		#region Temperature Category

        [System.ComponentModel.Category(@"Temperature")]
        [System.ComponentModel.Description(@"OverrideTemp")]
        public bool OverrideTemp
		{
			// Read with GetValueBoolean and written through the same SetValue call used for
			// doubles and strings.
			get { return cElement.GetValueBoolean(@"OverrideTemp"); }
			set { cElement.SetValue(@"OverrideTemp", value); }
		}

        [System.ComponentModel.Category(@"Temperature")]
        [System.ComponentModel.Description(@"Temperature")]
        public double Temperature
		{
			// Nothing here ties Temperature to OverrideTemp or keeps it between TempMin and
			// TempMax. Each of the four values is read and written on its own.
			get { return cElement.GetValueDouble(@"Temperature"); }
			set { cElement.SetValue(@"Temperature", value); }
		}

        [System.ComponentModel.Category(@"Temperature")]
        [System.ComponentModel.Description(@"TempMin")]
        public double TempMin
		{
			get { return cElement.GetValueDouble(@"TempMin"); }
			set { cElement.SetValue(@"TempMin", value); }
		}

        [System.ComponentModel.Category(@"Temperature")]
        [System.ComponentModel.Description(@"TempMax")]
        public double TempMax
		{
			// TempMax is not compared with TempMin, so setting a maximum below the minimum is not
			// rejected by this class.
			get { return cElement.GetValueDouble(@"TempMax"); }
			set { cElement.SetValue(@"TempMax", value); }
		}

		#endregion

		#region Phys Const Category

        [System.ComponentModel.Category(@"Phys Const")]
        [System.ComponentModel.Description(@"PoundsPerInch")]
        public double PoundsPerInch
		{
			// The physical-constant values in this region are plain pass-through doubles, each
			// under its own key, with no validation.
			get { return cElement.GetValueDouble(@"PoundsPerInch"); }
			set { cElement.SetValue(@"PoundsPerInch", value); }
		}

        [System.ComponentModel.Category(@"Phys Const")]
        [System.ComponentModel.Description(@"ModulusOfElasticity")]
        public double ModulusOfElasticity
		{
			get { return cElement.GetValueDouble(@"ModulusOfElasticity"); }
			set { cElement.SetValue(@"ModulusOfElasticity", value); }
		}

        [System.ComponentModel.Category(@"Phys Const")]
        [System.ComponentModel.Description(@"PercentSolid")]
        public double PercentSolid
		{
			// No range is enforced here. For example, 150 or -5 is stored exactly as given.
			get { return cElement.GetValueDouble(@"PercentSolid"); }
			set { cElement.SetValue(@"PercentSolid", value); }
		}

        [System.ComponentModel.Category(@"Phys Const")]
        [System.ComponentModel.Description(@"ThermalCoefficient")]
        public double ThermalCoefficient
		{
			get { return cElement.GetValueDouble(@"ThermalCoefficient"); }
			set { cElement.SetValue(@"ThermalCoefficient", value); }
		}

        [System.ComponentModel.Category(@"Phys Const")]
        [System.ComponentModel.Description(@"CreepCoefficient")]
        public double CreepCoefficient
		{
			get { return cElement.GetValueDouble(@"CreepCoefficient"); }
			set { cElement.SetValue(@"CreepCoefficient", value); }
		}

        [System.ComponentModel.Category(@"Phys Const")]
        [System.ComponentModel.Description(@"VerticalOffset")]
        public double VerticalOffset
		{
			// The vertical and horizontal offsets are independent keys, and writing one leaves the
			// other unchanged.
			get { return cElement.GetValueDouble(@"VerticalOffset"); }
			set { cElement.SetValue(@"VerticalOffset", value); }
		}

        [System.ComponentModel.Category(@"Phys Const")]
        [System.ComponentModel.Description(@"HorizontalOffset")]
        public double HorizontalOffset
		{
			get { return cElement.GetValueDouble(@"HorizontalOffset"); }
			set { cElement.SetValue(@"HorizontalOffset", value); }
		}

        [System.ComponentModel.Category(@"Phys Const")]
        [System.ComponentModel.Description(@"StopAtTap")]
        public bool StopAtTap
		{
			// A boolean flag stored under its own key. This class reads no other property based on
			// it.
			get { return cElement.GetValueBoolean(@"StopAtTap"); }
			set { cElement.SetValue(@"StopAtTap", value); }
		}

		#endregion

		#region Junction Category

        [System.ComponentModel.Category(@"Junction")]
        [System.ComponentModel.Description(@"HasInlineBox")]
        public bool HasInlineBox
		{
			// The Box values below can be read and written whatever this flag holds. Nothing here
			// clears or ignores them when it is false.
			get { return cElement.GetValueBoolean(@"HasInlineBox"); }
			set { cElement.SetValue(@"HasInlineBox", value); }
		}

        [System.ComponentModel.Category(@"Junction")]
        [System.ComponentModel.Description(@"BoxOffset")]
        public double BoxOffset
		{
			get { return cElement.GetValueDouble(@"BoxOffset"); }
			set { cElement.SetValue(@"BoxOffset", value); }
		}

        [System.ComponentModel.Category(@"Junction")]
        [System.ComponentModel.Description(@"BoxLength")]
        public double BoxLength
		{
			get { return cElement.GetValueDouble(@"BoxLength"); }
			set { cElement.SetValue(@"BoxLength", value); }
		}

        [System.ComponentModel.Category(@"Junction")]
        [System.ComponentModel.Description(@"BoxDiameter")]
        public double BoxDiameter
		{
			get { return cElement.GetValueDouble(@"BoxDiameter"); }
			set { cElement.SetValue(@"BoxDiameter", value); }
		}

        [System.ComponentModel.Category(@"Junction")]
        [System.ComponentModel.Description(@"BoxWeight")]
        public double BoxWeight
		{
			// Stored as given, like the other box dimensions, with no check against HasInlineBox.
			get { return cElement.GetValueDouble(@"BoxWeight"); }
			set { cElement.SetValue(@"BoxWeight", value); }
		}

		#endregion

		#region DripLoop Category

        [System.ComponentModel.Category(@"DripLoop")]
        [System.ComponentModel.Description(@"HasDripLoop")]
        public bool HasDripLoop
		{
			// As with HasInlineBox, the DripLoop values below are independent of this flag within
			// this class.
			get { return cElement.GetValueBoolean(@"HasDripLoop"); }
			set { cElement.SetValue(@"HasDripLoop", value); }
		}

        [System.ComponentModel.Category(@"DripLoop")]
        [System.ComponentModel.Description(@"DripLoopOffset")]
        public double DripLoopOffset
		{
			get { return cElement.GetValueDouble(@"DripLoopOffset"); }
			set { cElement.SetValue(@"DripLoopOffset", value); }
		}

        [System.ComponentModel.Category(@"DripLoop")]
        [System.ComponentModel.Description(@"DripLoopLength")]
        public double DripLoopLength
		{
			get { return cElement.GetValueDouble(@"DripLoopLength"); }
			set { cElement.SetValue(@"DripLoopLength", value); }
		}

        [System.ComponentModel.Category(@"DripLoop")]
        [System.ComponentModel.Description(@"DripLoopHeight")]
        public double DripLoopHeight
		{
			// Last of the pass-through properties. Like the others, it writes straight to the
			// wrapped element under a fixed key.
			get { return cElement.GetValueDouble(@"DripLoopHeight"); }
			set { cElement.SetValue(@"DripLoopHeight", value); }
		}

		#endregion


    }
}
