/*
 * Wraps one composite pole element so that its keyed attributes can be read and edited as typed
 * properties, for example in a property grid that groups them by the Category attribute and labels
 * them by the Description attribute. Each property reads or writes one named value on the wrapped
 * element through its PPLElement form and passes the key string straight through. Nothing is
 * cached, so every get sees the element's current state and every set changes it at once.
 * Text-valued choices are exposed as nested enums, and paired private switch methods translate
 * between the stored strings and enum members, throwing when a stored string or an enum value has
 * no match.
 */
using System;
using System.ComponentModel;

using LanlaNex;

namespace PPL_Plugin_Helper
{
  /// <summary>
  /// Holds no state of its own beyond the wrapped element, so two helpers built over the same
  /// element see each other's writes immediately.
  /// </summary>
  public class PPLCompositePoleHelper
  {
    /// <summary>
    /// The wrapped element, assigned once in the constructor and never replaced; nothing in this
    /// class checks it for null.
    /// </summary>
    private PPLCompositePole cElement;

    public PPLCompositePoleHelper( PPLCompositePole pElement )
    {
      cElement = pElement;
    }

    /// <summary>
    /// Gives callers the wrapped element itself, so they can reach members that this helper does
    /// not surface as properties.
    /// </summary>
    public PPLCompositePole Element { get { return cElement; } }

    /// <summary>
    /// The key passed to the element is the string literal in the accessors, not the property name,
    /// so renaming the property leaves the stored key unchanged while editing the literal does not.
    /// </summary>
    [CategoryAttribute("Standard"), DescriptionAttribute("Pole Number")]
    public string Pole_Number
	{ 
	  get 
	  { 
		// The cast reaches the keyed GetValueString and SetValue members through the PPLElement
		// type, and every accessor in this class follows the same pattern.
		return (( PPLElement )cElement).GetValueString( "Pole Number" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Pole Number", value );
	  }
    }

    [CategoryAttribute("Standard"), DescriptionAttribute("Owner")]
    public string Owner
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Owner" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Owner", value );
	  }
    }

    /// <summary>
    /// Reading converts the stored text to an enum member, so a stored value outside the five
    /// listed names, including null or a different letter case, makes the getter throw instead of
    /// returning a default.
    /// </summary>
    [CategoryAttribute("Standard"), DescriptionAttribute("Structure Type")]
    public Structure_Type_val Structure_Type
	{ 
	  get 
	  { 
		return String_to_Structure_Type_val((( PPLElement )cElement).GetValueString( "Structure Type" ));
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Structure Type", Structure_Type_val_to_String(value) );
	  }
    }
    /// <summary>
    /// Each member's Description text is the exact string stored on the element, but neither
    /// conversion method reads the attribute, so adding a member means adding a case to both
    /// switches.
    /// </summary>
    public enum Structure_Type_val
    { 
      [DescriptionAttribute( "Auto" ) ]
       Auto, 
      [DescriptionAttribute( "Tangent" ) ]
       Tangent, 
      [DescriptionAttribute( "Angle" ) ]
       Angle, 
      [DescriptionAttribute( "Deadend" ) ]
       Deadend, 
      [DescriptionAttribute( "Junction" ) ]
       Junction
    };

    /// <summary>
    /// Matches by exact, case-sensitive string comparison: "Deadend" gives Deadend, but "deadend",
    /// an empty string or null falls to the default branch and throws.
    /// </summary>
    private Structure_Type_val String_to_Structure_Type_val( string pKey )
    {
      switch( pKey )
      {
        case "Auto": return Structure_Type_val.Auto;
        case "Tangent": return Structure_Type_val.Tangent;
        case "Angle": return Structure_Type_val.Angle;
        case "Deadend": return Structure_Type_val.Deadend;
        case "Junction": return Structure_Type_val.Junction;
        default: throw new Exception( "string does not match enum value" );
      }
    }

    /// <summary>
    /// Used by the setter before anything is written: the default branch is reached only by a value
    /// cast from an integer outside the declared members, such as (Structure_Type_val)7, and then
    /// the exception leaves the element unchanged.
    /// </summary>
    private string Structure_Type_val_to_String( Structure_Type_val pKey )
    {
      switch( pKey )
      {
        case Structure_Type_val.Auto: return "Auto";
        case Structure_Type_val.Tangent: return "Tangent";
        case Structure_Type_val.Angle: return "Angle";
        case Structure_Type_val.Deadend: return "Deadend";
        case Structure_Type_val.Junction: return "Junction";
        default: throw new Exception( "enum value unexpected" );
      }
    }

    [CategoryAttribute("Standard"), DescriptionAttribute("Class")]
    public string Class
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Class" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Class", value );
	  }
    }

    /// <summary>
    /// Numeric properties read through GetValueDouble and hand the double straight to SetValue,
    /// with no unit conversion or range check here, so the element receives exactly the value
    /// given.
    /// </summary>
    [CategoryAttribute("Standard"), DescriptionAttribute("LengthInInches")]
    public double LengthInInches
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "LengthInInches" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "LengthInInches", value);
	  }
    }

    [CategoryAttribute("Standard"), DescriptionAttribute("CatalogName")]
    public string CatalogName
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "CatalogName" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "CatalogName", value );
	  }
    }

    /// <summary>
    /// Same string-to-enum round trip as Structure_Type, but limited to two codes, so any other
    /// stored text makes this getter throw.
    /// </summary>
    [CategoryAttribute("Standard"), DescriptionAttribute("Pole Code")]
    public Pole_Code_val Pole_Code
	{ 
	  get 
	  { 
		return String_to_Pole_Code_val((( PPLElement )cElement).GetValueString( "Pole Code" ));
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Pole Code", Pole_Code_val_to_String(value) );
	  }
    }
    public enum Pole_Code_val
    { 
      [DescriptionAttribute( "NESC" ) ]
       NESC, 
      /// <summary>
      /// The stored text contains a space, which an identifier cannot, so the member name differs
      /// from it and the two conversion methods below supply the mapping between "GO 95" and GO_95.
      /// </summary>
      [DescriptionAttribute( "GO 95" ) ]
       GO_95
    };

    private Pole_Code_val String_to_Pole_Code_val( string pKey )
    {
      switch( pKey )
      {
        case "NESC": return Pole_Code_val.NESC;
        case "GO 95": return Pole_Code_val.GO_95;
        default: throw new Exception( "string does not match enum value" );
      }
    }

    private string Pole_Code_val_to_String( Pole_Code_val pKey )
    {
      switch( pKey )
      {
        case Pole_Code_val.NESC: return "NESC";
        case Pole_Code_val.GO_95: return "GO 95";
        default: throw new Exception( "enum value unexpected" );
      }
    }

    /// <summary>
    /// A stored shape other than "Round" or "Polygonal" makes the getter throw, and the value is
    /// not checked against Faces.
    /// </summary>
    [CategoryAttribute("Standard"), DescriptionAttribute("Shape")]
    public Shape_val Shape
	{ 
	  get 
	  { 
		return String_to_Shape_val((( PPLElement )cElement).GetValueString( "Shape" ));
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Shape", Shape_val_to_String(value) );
	  }
    }
    public enum Shape_val
    { 
      [DescriptionAttribute( "Round" ) ]
       Round, 
      [DescriptionAttribute( "Polygonal" ) ]
       Polygonal
    };

    private Shape_val String_to_Shape_val( string pKey )
    {
      switch( pKey )
      {
        case "Round": return Shape_val.Round;
        case "Polygonal": return Shape_val.Polygonal;
        default: throw new Exception( "string does not match enum value" );
      }
    }

    private string Shape_val_to_String( Shape_val pKey )
    {
      switch( pKey )
      {
        case Shape_val.Round: return "Round";
        case Shape_val.Polygonal: return "Polygonal";
        default: throw new Exception( "enum value unexpected" );
      }
    }

    /// <summary>
    /// Read through GetValueInt, unlike the double-valued properties; nothing here ties it to
    /// Shape, so any count can be set whichever shape is stored.
    /// </summary>
    [CategoryAttribute("Standard"), DescriptionAttribute("Faces")]
    public int Faces
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueInt( "Faces" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Faces", value );
	  }
    }

    /// <summary>
    /// The Installation category groups this with the pedestal values, but setting Mount changes
    /// only the "Mount" key and leaves PedestalRadius and the pedestal capacities as they are.
    /// </summary>
    [CategoryAttribute("Installation"), DescriptionAttribute("Mount")]
    public Mount_val Mount
	{ 
	  get 
	  { 
		return String_to_Mount_val((( PPLElement )cElement).GetValueString( "Mount" ));
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Mount", Mount_val_to_String(value) );
	  }
    }
    public enum Mount_val
    { 
      [DescriptionAttribute( "Embedded" ) ]
       Embedded, 
      [DescriptionAttribute( "Pedestal" ) ]
       Pedestal
    };

    /// <summary>
    /// Exact, case-sensitive match against the two stored names; any other text throws, so a read
    /// of Mount fails for any stored value not listed here.
    /// </summary>
    private Mount_val String_to_Mount_val( string pKey )
    {
      switch( pKey )
      {
        case "Embedded": return Mount_val.Embedded;
        case "Pedestal": return Mount_val.Pedestal;
        default: throw new Exception( "string does not match enum value" );
      }
    }

    private string Mount_val_to_String( Mount_val pKey )
    {
      switch( pKey )
      {
        case Mount_val.Embedded: return "Embedded";
        case Mount_val.Pedestal: return "Pedestal";
        default: throw new Exception( "enum value unexpected" );
      }
    }

    [CategoryAttribute("Installation"), DescriptionAttribute("PedestalRadius")]
    public double PedestalRadius
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "PedestalRadius" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "PedestalRadius", value);
	  }
    }

    /// <summary>
    /// Sits in the Standard category rather than Installation; like the other doubles, it is
    /// forwarded unchanged in both directions.
    /// </summary>
    [CategoryAttribute("Standard"), DescriptionAttribute("BuryDepthInInches")]
    public double BuryDepthInInches
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "BuryDepthInInches" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "BuryDepthInInches", value);
	  }
    }

    [CategoryAttribute("Standard"), DescriptionAttribute("LineOfLead")]
    public double LineOfLead
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "LineOfLead" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "LineOfLead", value);
	  }
    }

    [CategoryAttribute("Standard"), DescriptionAttribute("LeanDirection")]
    public double LeanDirection
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "LeanDirection" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "LeanDirection", value);
	  }
    }

    [CategoryAttribute("Standard"), DescriptionAttribute("LeanAmount")]
    public double LeanAmount
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "LeanAmount" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "LeanAmount", value);
	  }
    }

    /// <summary>
    /// The two radii are independent keys, so this class does not keep tip and base consistent with
    /// each other or with LengthInInches.
    /// </summary>
    [CategoryAttribute("Circumference"), DescriptionAttribute("RadiusAtTipInInches")]
    public double RadiusAtTipInInches
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "RadiusAtTipInInches" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "RadiusAtTipInInches", value);
	  }
    }

    [CategoryAttribute("Circumference"), DescriptionAttribute("RadiusAtBaseInInches")]
    public double RadiusAtBaseInInches
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "RadiusAtBaseInInches" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "RadiusAtBaseInInches", value);
	  }
    }

    [CategoryAttribute("Circumference"), DescriptionAttribute("OverturnMoment")]
    public double OverturnMoment
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "OverturnMoment" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "OverturnMoment", value);
	  }
    }

    /// <summary>
    /// Physical constants are stored and returned as plain doubles; any use of them in calculations
    /// happens outside this class.
    /// </summary>
    [CategoryAttribute("Phys. Consts"), DescriptionAttribute("Modulus of Elasticity")]
    public double Modulus_of_Elasticity
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "Modulus of Elasticity" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Modulus of Elasticity", value);
	  }
    }

    [CategoryAttribute("Phys. Consts"), DescriptionAttribute("PoissonsRatio")]
    public double PoissonsRatio
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "PoissonsRatio" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "PoissonsRatio", value);
	  }
    }

    [CategoryAttribute("Phys. Consts"), DescriptionAttribute("WindDragCoef")]
    public double WindDragCoef
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "WindDragCoef" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "WindDragCoef", value);
	  }
    }

    [CategoryAttribute("Phys. Consts"), DescriptionAttribute("ThermalCoefficient")]
    public double ThermalCoefficient
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "ThermalCoefficient" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "ThermalCoefficient", value);
	  }
    }

    [CategoryAttribute("Phys. Consts"), DescriptionAttribute("Density")]
    public double Density
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "Density" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Density", value);
	  }
    }

    /// <summary>
    /// These four values sit in their own grid category, and this class only stores and reads them
    /// without computing anything from them.
    /// </summary>
    [CategoryAttribute("AS/NZS 7000"), DescriptionAttribute("Characteristic Shear Strength")]
    public double Characteristic_Shear_Strength
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "Characteristic Shear Strength" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Characteristic Shear Strength", value);
	  }
    }

    [CategoryAttribute("AS/NZS 7000"), DescriptionAttribute("Characteristic Compression Strength")]
    public double Characteristic_Compression_Strength
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "Characteristic Compression Strength" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Characteristic Compression Strength", value);
	  }
    }

    [CategoryAttribute("AS/NZS 7000"), DescriptionAttribute("Effective Length")]
    public double Effective_Length
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "Effective Length" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Effective Length", value);
	  }
    }

    [CategoryAttribute("AS/NZS 7000"), DescriptionAttribute("Material Constant")]
    public double Material_Constant
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "Material Constant" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Material Constant", value);
	  }
    }

    /// <summary>
    /// Grouped in its own Multi Pole category and forwarded unchanged like the other numeric
    /// values.
    /// </summary>
    [CategoryAttribute("Multi Pole"), DescriptionAttribute("Offset")]
    public double Offset
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "Offset" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Offset", value);
	  }
    }

    /// <summary>
    /// The eight Aux Data properties are free-text slots keyed "Aux Data 1" through "Aux Data 8",
    /// passed through without parsing or length checks.
    /// </summary>
    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 1")]
    public string Aux_Data_1
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 1" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 1", value );
	  }
    }

    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 2")]
    public string Aux_Data_2
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 2" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 2", value );
	  }
    }

    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 3")]
    public string Aux_Data_3
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 3" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 3", value );
	  }
    }

    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 4")]
    public string Aux_Data_4
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 4" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 4", value );
	  }
    }

    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 5")]
    public string Aux_Data_5
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 5" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 5", value );
	  }
    }

    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 6")]
    public string Aux_Data_6
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 6" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 6", value );
	  }
    }

    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 7")]
    public string Aux_Data_7
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 7" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 7", value );
	  }
    }

    [CategoryAttribute("User Data"), DescriptionAttribute("Aux Data 8")]
    public string Aux_Data_8
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "Aux Data 8" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "Aux Data 8", value );
	  }
    }

    /// <summary>
    /// Exposed as one string, so any table structure inside it is neither parsed nor validated
    /// here.
    /// </summary>
    [CategoryAttribute("Standard"), DescriptionAttribute("ThicknessTable")]
    public string ThicknessTable
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "ThicknessTable" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "ThicknessTable", value );
	  }
    }

    /// <summary>
    /// Like PedestalBucklingCapacity below, this is a separate stored value and is not derived from
    /// PedestalRadius or Mount.
    /// </summary>
    [CategoryAttribute("Installation"), DescriptionAttribute("PedestalMomentCapacity")]
    public double PedestalMomentCapacity
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "PedestalMomentCapacity" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "PedestalMomentCapacity", value);
	  }
    }

    [CategoryAttribute("Installation"), DescriptionAttribute("PedestalBucklingCapacity")]
    public double PedestalBucklingCapacity
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "PedestalBucklingCapacity" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "PedestalBucklingCapacity", value);
	  }
    }

    [CategoryAttribute("Installation"), DescriptionAttribute("DistToGrade")]
    public double DistToGrade
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueDouble( "DistToGrade" );;
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "DistToGrade", value);
	  }
    }

    /// <summary>
    /// The two capacity tables are opaque strings here, and their contents reach the element
    /// exactly as set.
    /// </summary>
    [CategoryAttribute("Capacity"), DescriptionAttribute("MomentCapacityTable")]
    public string MomentCapacityTable
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "MomentCapacityTable" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "MomentCapacityTable", value );
	  }
    }

    [CategoryAttribute("Capacity"), DescriptionAttribute("BucklingCapacityTable")]
    public string BucklingCapacityTable
	{ 
	  get 
	  { 
		return (( PPLElement )cElement).GetValueString( "BucklingCapacityTable" );
	  }
	  set
	  { 
		(( PPLElement )cElement).SetValue( "BucklingCapacityTable", value );
	  }
    }
  }
}
