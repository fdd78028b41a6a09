/*
 * Wraps one PPLSpanBundle and exposes its string-keyed values as typed properties, so callers work
 * with fields instead of key strings. Each getter calls GetValueDouble, GetValueString or
 * GetValueBoolean on the wrapped element at the moment it is read, and each setter calls SetValue
 * at once, so the wrapper holds no copy that could drift from the element. Choice-valued fields
 * are stored as text and pass through a private pair of switch converters into nested enums. The
 * Category and Description attributes group and label the properties for property-grid style
 * editors.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using LanlaNex;

namespace PPL_Plugin_Helper
{
	/// <summary>
	/// Holds no state of its own beyond the wrapped element, so several wrappers over the same
	/// bundle all see the same values.
	/// </summary>
	public class PPLSpanBundleHelper
	{
		/// <summary>
		/// The only field; every property reads and writes through it, and nothing but the
		/// constructor assigns it.
		/// </summary>
		PPLSpanBundle cElement;
		/// <summary>
		/// Stores the reference without checking it, so a null argument only shows up later, as a
		/// NullReferenceException on the first property access.
		/// </summary>
		public PPLSpanBundleHelper(PPLSpanBundle pElement)
		{
			cElement = pElement;
		}

		/// <summary>
		/// Gives back the same object passed to the constructor, so changes made through it and
		/// through this wrapper's properties land in one place.
		/// </summary>
		public PPLSpanBundle Element
		{
			get
			{
				return cElement;
			}
		}

		/// <summary>
		/// Double-valued properties like this one forward to GetValueDouble and SetValue with the
		/// same key literal in getter and setter; changing one literal without the other would send
		/// writes to a key that reads never see.
		/// </summary>
		[Category("Standard")]
		[Description("CoordinateX")]
		public double CoordinateX
		{
			get
			{
				return cElement.GetValueDouble("CoordinateX");
			}
			set
			{
				cElement.SetValue("CoordinateX", (value));
			}
		}

		[Category("Standard")]
		[Description("CoordinateZ")]
		public double CoordinateZ
		{
			get
			{
				return cElement.GetValueDouble("CoordinateZ");
			}
			set
			{
				cElement.SetValue("CoordinateZ", (value));
			}
		}

		/// <summary>
		/// String properties return whatever GetValueString gives and pass the new value straight
		/// to SetValue, with no trimming or validation.
		/// </summary>
		[Category("Standard")]
		[Description("Owner")]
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

		[Category("Standard")]
		[Description("Type")]
		public string Type
		{
			get
			{
				return cElement.GetValueString("Type");
			}
			set
			{
				cElement.SetValue("Type", value);
			}
		}

		/// <summary>
		/// The getter throws if the stored text is none of the six known spellings, so a bundle
		/// holding an unexpected or null Construction value makes this read fail rather than return
		/// a default.
		/// </summary>
		[Category("Standard")]
		[Description("Construction")]
		public Construction_val Construction
		{
			get
			{
				return String_to_Construction_val(cElement.GetValueString("Construction"));
			}
			set
			{
				cElement.SetValue("Construction", Construction_val_to_String(value));
			}
		}

		/// <summary>
		/// Matches exactly and case-sensitively, as C# string switches do: "Twist/Braid" gives
		/// Twist_Braid, while "twist/braid" or a null string falls to default and throws.
		/// </summary>
		private Construction_val String_to_Construction_val(string pKey)
		{
			switch (pKey)
			{
				case "Overlashed":
					return Construction_val.Overlashed;
				case "Spacers":
					return Construction_val.Spacers;
				case "Bonded":
					return Construction_val.Bonded;
				case "Twist/Braid":
					return Construction_val.Twist_Braid;
				case "Wrapped":
					return Construction_val.Wrapped;
				case "Other":
					return Construction_val.Other;
				// A plain Exception is thrown, so only a handler catching Exception itself will
				// stop it.
				default:
					throw new Exception("string does not match enum value");
			}
		}

		/// <summary>
		/// Inverse of String_to_Construction_val; the two switches must list the same pairs, or a
		/// value written through the setter could not be read back by the getter.
		/// </summary>
		private string Construction_val_to_String(Construction_val pKey)
		{
			switch (pKey)
			{
				case Construction_val.Overlashed:
					return "Overlashed";
				case Construction_val.Spacers:
					return "Spacers";
				case Construction_val.Bonded:
					return "Bonded";
				case Construction_val.Twist_Braid:
					return "Twist/Braid";
				case Construction_val.Wrapped:
					return "Wrapped";
				case Construction_val.Other:
					return "Other";
				// Reached only by an integer cast to the enum that names no member, for example
				// (Construction_val)6.
				default:
					throw new Exception("enum value unexpected");
			}
		}

		/// <summary>
		/// The Description text mirrors the stored spelling, but neither converter reads these
		/// attributes; the switches alone decide the mapping, so adding a member means editing the
		/// enum and both switches.
		/// </summary>
		public enum Construction_val
		{
			[Description("Overlashed")]
			Overlashed,
			[Description("Spacers")]
			Spacers,
			[Description("Bonded")]
			Bonded,
			[Description("Twist/Braid")]
			Twist_Braid,
			[Description("Wrapped")]
			Wrapped,
			[Description("Other")]
			Other
		}

		/// <summary>
		/// Follows the same converter pattern as Construction; an unknown stored mode makes the
		/// getter throw.
		/// </summary>
		[Category("Bundle Ice/Wind")]
		[Description("BundleIceMode")]
		public BundleIceMode_val BundleIceMode
		{
			get
			{
				return String_to_BundleIceMode_val(cElement.GetValueString("BundleIceMode"));
			}
			set
			{
				cElement.SetValue("BundleIceMode", BundleIceMode_val_to_String(value));
			}
		}

		/// <summary>
		/// Spellings with spaces map to underscore names, for example "Min Circle" to Min_Circle
		/// and "Convex Hull" to Convex_Hull.
		/// </summary>
		private BundleIceMode_val String_to_BundleIceMode_val(string pKey)
		{
			switch (pKey)
			{
				case "Individual":
					return BundleIceMode_val.Individual;
				case "Min Circle":
					return BundleIceMode_val.Min_Circle;
				case "Convex Hull":
					return BundleIceMode_val.Convex_Hull;
				case "Concave Hull":
					return BundleIceMode_val.Concave_Hull;
				default:
					throw new Exception("string does not match enum value");
			}
		}

		/// <summary>
		/// The strings here must match those in String_to_BundleIceMode_val exactly, spaces
		/// included, for a written mode to read back.
		/// </summary>
		private string BundleIceMode_val_to_String(BundleIceMode_val pKey)
		{
			switch (pKey)
			{
				case BundleIceMode_val.Individual:
					return "Individual";
				case BundleIceMode_val.Min_Circle:
					return "Min Circle";
				case BundleIceMode_val.Convex_Hull:
					return "Convex Hull";
				case BundleIceMode_val.Concave_Hull:
					return "Concave Hull";
				default:
					throw new Exception("enum value unexpected");
			}
		}

		public enum BundleIceMode_val
		{
			[Description("Individual")]
			Individual,
			[Description("Min Circle")]
			Min_Circle,
			[Description("Convex Hull")]
			Convex_Hull,
			[Description("Concave Hull")]
			Concave_Hull
		}

		/// <summary>
		/// Stored under its own key, apart from BundleIceMode, so the two modes can hold different
		/// values even though both accept the same four spellings.
		/// </summary>
		[Category("Bundle Ice/Wind")]
		[Description("BundleWindMode")]
		public BundleWindMode_val BundleWindMode
		{
			get
			{
				return String_to_BundleWindMode_val(cElement.GetValueString("BundleWindMode"));
			}
			set
			{
				cElement.SetValue("BundleWindMode", BundleWindMode_val_to_String(value));
			}
		}

		/// <summary>
		/// Same four strings as the ice converter but a distinct enum type, so an ice value cannot
		/// be assigned here without converting it.
		/// </summary>
		private BundleWindMode_val String_to_BundleWindMode_val(string pKey)
		{
			switch (pKey)
			{
				case "Individual":
					return BundleWindMode_val.Individual;
				case "Min Circle":
					return BundleWindMode_val.Min_Circle;
				case "Convex Hull":
					return BundleWindMode_val.Convex_Hull;
				case "Concave Hull":
					return BundleWindMode_val.Concave_Hull;
				default:
					throw new Exception("string does not match enum value");
			}
		}

		/// <summary>
		/// Writes "Min Circle", "Convex Hull" and "Concave Hull" with spaces, which is the form the
		/// reading switch above expects.
		/// </summary>
		private string BundleWindMode_val_to_String(BundleWindMode_val pKey)
		{
			switch (pKey)
			{
				case BundleWindMode_val.Individual:
					return "Individual";
				case BundleWindMode_val.Min_Circle:
					return "Min Circle";
				case BundleWindMode_val.Convex_Hull:
					return "Convex Hull";
				case BundleWindMode_val.Concave_Hull:
					return "Concave Hull";
				default:
					throw new Exception("enum value unexpected");
			}
		}

		public enum BundleWindMode_val
		{
			[Description("Individual")]
			Individual,
			[Description("Min Circle")]
			Min_Circle,
			[Description("Convex Hull")]
			Convex_Hull,
			[Description("Concave Hull")]
			Concave_Hull
		}

		[Category("Standard")]
		[Description("CoordinateA")]
		public double CoordinateA
		{
			get
			{
				return cElement.GetValueDouble("CoordinateA");
			}
			set
			{
				cElement.SetValue("CoordinateA", (value));
			}
		}

		/// <summary>
		/// Values pass through as given; no range check or unit conversion happens here, so any
		/// double, negatives included, reaches the element.
		/// </summary>
		[Category("Standard")]
		[Description("SpanDistanceInInches")]
		public double SpanDistanceInInches
		{
			get
			{
				return cElement.GetValueDouble("SpanDistanceInInches");
			}
			set
			{
				cElement.SetValue("SpanDistanceInInches", (value));
			}
		}

		[Category("Standard")]
		[Description("SpanEndHeightDelta")]
		public double SpanEndHeightDelta
		{
			get
			{
				return cElement.GetValueDouble("SpanEndHeightDelta");
			}
			set
			{
				cElement.SetValue("SpanEndHeightDelta", (value));
			}
		}

		[Category("Tension Sag")]
		[Description("MidspanDeflection")]
		public double MidspanDeflection
		{
			get
			{
				return cElement.GetValueDouble("MidspanDeflection");
			}
			set
			{
				cElement.SetValue("MidspanDeflection", (value));
			}
		}

		/// <summary>
		/// This key contains a space, "Tension Type", while the property is named Tension_Type; the
		/// key literal, not the property name, is what the element is asked for.
		/// </summary>
		[Category("Tension Sag")]
		[Description("Tension Type")]
		public Tension_Type_val Tension_Type
		{
			get
			{
				return String_to_Tension_Type_val(cElement.GetValueString("Tension Type"));
			}
			set
			{
				cElement.SetValue("Tension Type", Tension_Type_val_to_String(value));
			}
		}

		/// <summary>
		/// "Sag to Tension" and "Tension to Sag" are separate cases; swapping them would hand back
		/// the other member for each stored string.
		/// </summary>
		private Tension_Type_val String_to_Tension_Type_val(string pKey)
		{
			switch (pKey)
			{
				case "Static":
					return Tension_Type_val.Static;
				case "Slack":
					return Tension_Type_val.Slack;
				case "Table":
					return Tension_Type_val.Table;
				case "Sag to Tension":
					return Tension_Type_val.Sag_to_Tension;
				case "Tension to Sag":
					return Tension_Type_val.Tension_to_Sag;
				default:
					throw new Exception("string does not match enum value");
			}
		}

		/// <summary>
		/// Writes the spaced forms back, so Sag_to_Tension is stored as "Sag to Tension", which the
		/// reading switch accepts again.
		/// </summary>
		private string Tension_Type_val_to_String(Tension_Type_val pKey)
		{
			switch (pKey)
			{
				case Tension_Type_val.Static:
					return "Static";
				case Tension_Type_val.Slack:
					return "Slack";
				case Tension_Type_val.Table:
					return "Table";
				case Tension_Type_val.Sag_to_Tension:
					return "Sag to Tension";
				case Tension_Type_val.Tension_to_Sag:
					return "Tension to Sag";
				default:
					throw new Exception("enum value unexpected");
			}
		}

		/// <summary>
		/// Member order gives Static the number 0 through Tension_to_Sag 4, but the element stores
		/// the text, not this number.
		/// </summary>
		public enum Tension_Type_val
		{
			[Description("Static")]
			Static,
			[Description("Slack")]
			Slack,
			[Description("Table")]
			Table,
			[Description("Sag to Tension")]
			Sag_to_Tension,
			[Description("Tension to Sag")]
			Tension_to_Sag
		}

		[Category("Tension Sag")]
		[Description("Tension")]
		public double Tension
		{
			get
			{
				return cElement.GetValueDouble("Tension");
			}
			set
			{
				cElement.SetValue("Tension", (value));
			}
		}

		/// <summary>
		/// Kept as free text rather than an enum, so whatever string the element holds is returned
		/// unchanged.
		/// </summary>
		[Category("Tension Sag")]
		[Description("TensionTable")]
		public string TensionTable
		{
			get
			{
				return cElement.GetValueString("TensionTable");
			}
			set
			{
				cElement.SetValue("TensionTable", value);
			}
		}

		[Category("Tension Sag")]
		[Description("SlackTension")]
		public double SlackTension
		{
			get
			{
				return cElement.GetValueDouble("SlackTension");
			}
			set
			{
				cElement.SetValue("SlackTension", (value));
			}
		}

		[Category("Tension Sag")]
		[Description("RatedStrength")]
		public double RatedStrength
		{
			get
			{
				return cElement.GetValueDouble("RatedStrength");
			}
			set
			{
				cElement.SetValue("RatedStrength", (value));
			}
		}

		[Category("Standard")]
		[Description("ConductorDiameter")]
		public double ConductorDiameter
		{
			get
			{
				return cElement.GetValueDouble("ConductorDiameter");
			}
			set
			{
				cElement.SetValue("ConductorDiameter", (value));
			}
		}

		/// <summary>
		/// Boolean properties read with GetValueBoolean and write with the same SetValue call used
		/// for doubles.
		/// </summary>
		[Category("Temperature")]
		[Description("OverrideTemp")]
		public bool OverrideTemp
		{
			get
			{
				return cElement.GetValueBoolean("OverrideTemp");
			}
			set
			{
				cElement.SetValue("OverrideTemp", (value));
			}
		}

		[Category("Temperature")]
		[Description("Temperature")]
		public double Temperature
		{
			get
			{
				return cElement.GetValueDouble("Temperature");
			}
			set
			{
				cElement.SetValue("Temperature", (value));
			}
		}

		[Category("Temperature")]
		[Description("TempMin")]
		public double TempMin
		{
			get
			{
				return cElement.GetValueDouble("TempMin");
			}
			set
			{
				cElement.SetValue("TempMin", (value));
			}
		}

		[Category("Temperature")]
		[Description("TempMax")]
		public double TempMax
		{
			get
			{
				return cElement.GetValueDouble("TempMax");
			}
			set
			{
				cElement.SetValue("TempMax", (value));
			}
		}

		[Category("Phys Const")]
		[Description("PoundsPerInch")]
		public double PoundsPerInch
		{
			get
			{
				return cElement.GetValueDouble("PoundsPerInch");
			}
			set
			{
				cElement.SetValue("PoundsPerInch", (value));
			}
		}

		[Category("Phys Const")]
		[Description("ModulusOfElasticity")]
		public double ModulusOfElasticity
		{
			get
			{
				return cElement.GetValueDouble("ModulusOfElasticity");
			}
			set
			{
				cElement.SetValue("ModulusOfElasticity", (value));
			}
		}

		[Category("Phys Const")]
		[Description("PercentSolid")]
		public double PercentSolid
		{
			get
			{
				return cElement.GetValueDouble("PercentSolid");
			}
			set
			{
				cElement.SetValue("PercentSolid", (value));
			}
		}

		[Category("Phys Const")]
		[Description("ThermalCoefficient")]
		public double ThermalCoefficient
		{
			get
			{
				return cElement.GetValueDouble("ThermalCoefficient");
			}
			set
			{
				cElement.SetValue("ThermalCoefficient", (value));
			}
		}

		[Category("Phys Const")]
		[Description("CreepCoefficient")]
		public double CreepCoefficient
		{
			get
			{
				return cElement.GetValueDouble("CreepCoefficient");
			}
			set
			{
				cElement.SetValue("CreepCoefficient", (value));
			}
		}

		[Category("Tension Sag")]
		[Description("IceAccumulationFactor")]
		public double IceAccumulationFactor
		{
			get
			{
				return cElement.GetValueDouble("IceAccumulationFactor");
			}
			set
			{
				cElement.SetValue("IceAccumulationFactor", (value));
			}
		}

		[Category("Tension Sag")]
		[Description("WindTensionFactor")]
		public double WindTensionFactor
		{
			get
			{
				return cElement.GetValueDouble("WindTensionFactor");
			}
			set
			{
				cElement.SetValue("WindTensionFactor", (value));
			}
		}

		[Category("Tension Sag")]
		[Description("WindDragCoef")]
		public double WindDragCoef
		{
			get
			{
				return cElement.GetValueDouble("WindDragCoef");
			}
			set
			{
				cElement.SetValue("WindDragCoef", (value));
			}
		}

		[Category("Phys Const")]
		[Description("VerticalOffset")]
		public double VerticalOffset
		{
			get
			{
				return cElement.GetValueDouble("VerticalOffset");
			}
			set
			{
				cElement.SetValue("VerticalOffset", (value));
			}
		}

		[Category("Phys Const")]
		[Description("HorizontalOffset")]
		public double HorizontalOffset
		{
			get
			{
				return cElement.GetValueDouble("HorizontalOffset");
			}
			set
			{
				cElement.SetValue("HorizontalOffset", (value));
			}
		}

		[Category("Phys Const")]
		[Description("StopAtTap")]
		public bool StopAtTap
		{
			get
			{
				return cElement.GetValueBoolean("StopAtTap");
			}
			set
			{
				cElement.SetValue("StopAtTap", (value));
			}
		}

		/// <summary>
		/// HasInlineBox and the Box properties below are separate keys; setting it to false here
		/// leaves BoxOffset, BoxLength, BoxDiameter and BoxWeight as they were.
		/// </summary>
		[Category("Standard")]
		[Description("HasInlineBox")]
		public bool HasInlineBox
		{
			get
			{
				return cElement.GetValueBoolean("HasInlineBox");
			}
			set
			{
				cElement.SetValue("HasInlineBox", (value));
			}
		}

		[Category("Standard")]
		[Description("BoxOffset")]
		public double BoxOffset
		{
			get
			{
				return cElement.GetValueDouble("BoxOffset");
			}
			set
			{
				cElement.SetValue("BoxOffset", (value));
			}
		}

		[Category("Standard")]
		[Description("BoxLength")]
		public double BoxLength
		{
			get
			{
				return cElement.GetValueDouble("BoxLength");
			}
			set
			{
				cElement.SetValue("BoxLength", (value));
			}
		}

		[Category("Standard")]
		[Description("BoxDiameter")]
		public double BoxDiameter
		{
			get
			{
				return cElement.GetValueDouble("BoxDiameter");
			}
			set
			{
				cElement.SetValue("BoxDiameter", (value));
			}
		}

		[Category("Standard")]
		[Description("BoxWeight")]
		public double BoxWeight
		{
			get
			{
				return cElement.GetValueDouble("BoxWeight");
			}
			set
			{
				cElement.SetValue("BoxWeight", (value));
			}
		}

		/// <summary>
		/// As with the inline box, turning this flag off does not change the DripLoop offset,
		/// length or height values.
		/// </summary>
		[Category("DripLoop")]
		[Description("HasDripLoop")]
		public bool HasDripLoop
		{
			get
			{
				return cElement.GetValueBoolean("HasDripLoop");
			}
			set
			{
				cElement.SetValue("HasDripLoop", (value));
			}
		}

		[Category("DripLoop")]
		[Description("DripLoopOffset")]
		public double DripLoopOffset
		{
			get
			{
				return cElement.GetValueDouble("DripLoopOffset");
			}
			set
			{
				cElement.SetValue("DripLoopOffset", (value));
			}
		}

		[Category("DripLoop")]
		[Description("DripLoopLength")]
		public double DripLoopLength
		{
			get
			{
				return cElement.GetValueDouble("DripLoopLength");
			}
			set
			{
				cElement.SetValue("DripLoopLength", (value));
			}
		}

		[Category("DripLoop")]
		[Description("DripLoopHeight")]
		public double DripLoopHeight
		{
			get
			{
				return cElement.GetValueDouble("DripLoopHeight");
			}
			set
			{
				cElement.SetValue("DripLoopHeight", (value));
			}
		}

		/// <summary>
		/// Modifier has its own converter even though "Overlashed" also appears in Construction;
		/// the two are separate keys and separate enum types.
		/// </summary>
		[Category("Standard")]
		[Description("Modifier")]
		public Modifier_val Modifier
		{
			get
			{
				return String_to_Modifier_val(cElement.GetValueString("Modifier"));
			}
			set
			{
				cElement.SetValue("Modifier", Modifier_val_to_String(value));
			}
		}

		/// <summary>
		/// The stored text "(See Note)" holds parentheses and a space, which an enum name cannot,
		/// so it maps to _See_Note_.
		/// </summary>
		private Modifier_val String_to_Modifier_val(string pKey)
		{
			switch (pKey)
			{
				case "Drop":
					return Modifier_val.Drop;
				case "Overlashed":
					return Modifier_val.Overlashed;
				case "Bundled":
					return Modifier_val.Bundled;
				case "Corrugated":
					return Modifier_val.Corrugated;
				case "Flexpipe":
					return Modifier_val.Flexpipe;
				case "Irregular":
					return Modifier_val.Irregular;
				case "None":
					return Modifier_val.None;
				case "(See Note)":
					return Modifier_val._See_Note_;
				default:
					throw new Exception("string does not match enum value");
			}
		}

		private string Modifier_val_to_String(Modifier_val pKey)
		{
			switch (pKey)
			{
				case Modifier_val.Drop:
					return "Drop";
				case Modifier_val.Overlashed:
					return "Overlashed";
				case Modifier_val.Bundled:
					return "Bundled";
				case Modifier_val.Corrugated:
					return "Corrugated";
				case Modifier_val.Flexpipe:
					return "Flexpipe";
				case Modifier_val.Irregular:
					return "Irregular";
				case Modifier_val.None:
					return "None";
				case Modifier_val._See_Note_:
					return "(See Note)";
				// As in the other converters, reached only for an integer cast that names none of
				// the eight members.
				default:
					throw new Exception("enum value unexpected");
			}
		}

		public enum Modifier_val
		{
			[Description("Drop")]
			Drop,
			[Description("Overlashed")]
			Overlashed,
			[Description("Bundled")]
			Bundled,
			[Description("Corrugated")]
			Corrugated,
			[Description("Flexpipe")]
			Flexpipe,
			[Description("Irregular")]
			Irregular,
			[Description("None")]
			None,
			[Description("(See Note)")]
			_See_Note_
		}
	}
}
