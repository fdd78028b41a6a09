/*
 * Wraps one LanlaNex.PPLCrossArm so its named values can be edited as typed properties, grouped by
 * Category attribute into Standard, Brace, Dimensions, Physical, Analysis, Multi Pole and Material
 * sections. Each property reads its value from the wrapped element under a fixed string key on
 * every get, and writes it back under the same key on every set. The helper keeps no copy of any
 * value. Five properties are enum-typed: Type, Braced, Analysis_Mode, Analysis_Method and
 * Material. Each of these has a private pair of switch methods that maps enum members to the exact
 * text stored on the element and back, throwing on anything unmatched.
 */
using System;
namespace PPL_Plugin_Helper {
  public class PPLCrossArmHelper {
    /// <summary>
    /// The only state in the helper; every accessor reads and writes through it, and only the
    /// constructor assigns it.
    /// </summary>
    private LanlaNex.PPLCrossArm cElement;

    /// <summary>
    /// Keeps pElement exactly as passed; since every property dereferences it, a null element
    /// surfaces as NullReferenceException on first property use rather than here.
    /// </summary>
    public PPLCrossArmHelper( LanlaNex.PPLCrossArm pElement ) {
      cElement = pElement;
    }

    /// <summary>
    /// Returns the wrapped element itself, so callers can reach keys with no property here; changes
    /// through either path affect the same object.
    /// </summary>
    public LanlaNex.PPLCrossArm Element { 
      get {
        return cElement;
      }
    }

    /// <summary>
    /// The Category text only groups properties for System.ComponentModel consumers such as a
    /// property grid; the string passed to GetValueDouble and SetValue is the actual key on the
    /// element.
    /// </summary>
    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "CoordinateX" )]
    public double CoordinateX { 
      get {
        return cElement.GetValueDouble( "CoordinateX" );
      }
      set {
        cElement.SetValue( "CoordinateX", value );
      }
    }

    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "Description" )]
    public String Description { 
      get {
        return cElement.GetValueString( "Description" );
      }
      set {
        cElement.SetValue( "Description", value );
      }
    }

    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "Owner" )]
    public String Owner { 
      get {
        return cElement.GetValueString( "Owner" );
      }
      set {
        cElement.SetValue( "Owner", value );
      }
    }

    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "CoordinateZ" )]
    public double CoordinateZ { 
      get {
        return cElement.GetValueDouble( "CoordinateZ" );
      }
      set {
        cElement.SetValue( "CoordinateZ", value );
      }
    }

    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "CoordinateA" )]
    public double CoordinateA { 
      get {
        return cElement.GetValueDouble( "CoordinateA" );
      }
      set {
        cElement.SetValue( "CoordinateA", value );
      }
    }

    /// <summary>
    /// Member names swap spaces for underscores, so Pole_Extension is stored as "Pole Extension";
    /// the Description attributes show that text, but the converters hard-code it separately, so
    /// both must change together.
    /// </summary>
    public enum Type_val {
      [System.ComponentModel.Description( "Normal" )]
      Normal,
      [System.ComponentModel.Description( "Offset" )]
      Offset,
      [System.ComponentModel.Description( "Pole Extension" )]
      Pole_Extension,
      [System.ComponentModel.Description( "Full Gull" )]
      Full_Gull,
      [System.ComponentModel.Description( "Half Gull" )]
      Half_Gull,
      [System.ComponentModel.Description( "Standoff" )]
      Standoff
    }

    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "Type" )]
    public Type_val Type { 
      get {
        // Any stored text the converter does not recognise, including a different casing, makes
        // this getter throw.
        return String_to_Type_val( cElement.GetValueString( "Type" ) );
      }
      set {
        // The enum is converted before SetValue runs, so an undefined member throws and leaves the
        // element's Type unchanged.
        cElement.SetValue( "Type", Type_val_to_String( value ) );
      }
    }

    /// <summary>
    /// Matches exactly: "Full Gull" returns Full_Gull, but "Full gull", "FullGull" or null fall to
    /// default and throw.
    /// </summary>
    private Type_val String_to_Type_val( String pKey ) {
      switch ( pKey ) {
        case "Normal": return Type_val.Normal;
        case "Offset": return Type_val.Offset;
        case "Pole Extension": return Type_val.Pole_Extension;
        case "Full Gull": return Type_val.Full_Gull;
        case "Half Gull": return Type_val.Half_Gull;
        case "Standoff": return Type_val.Standoff;
        default: throw new Exception( "string does not match enum value" );
      }
    }

    /// <summary>
    /// Inverse of String_to_Type_val; default is reached only by values cast from integers outside
    /// the six declared members, e.g. (Type_val)6.
    /// </summary>
    private String Type_val_to_String( Type_val pKey ) {
      switch ( pKey ) {
        case Type_val.Normal: return "Normal";
        case Type_val.Offset: return "Offset";
        case Type_val.Pole_Extension: return "Pole Extension";
        case Type_val.Full_Gull: return "Full Gull";
        case Type_val.Half_Gull: return "Half Gull";
        case Type_val.Standoff: return "Standoff";
        default: throw new Exception( "enum value unexpected" );
      }
    }

    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "Count" )]
    public int Count { 
      get {
        // Count is the only integer property, read with GetValueInt; the helper applies no lower
        // or upper bound, so zero or negative counts pass through.
        return cElement.GetValueInt( "Count" );
      }
      set {
        cElement.SetValue( "Count", value );
      }
    }

    /// <summary>
    /// Member order differs from none-to-most, but only the strings matter, since the converters
    /// match names, not underlying integers.
    /// </summary>
    public enum Braced_val {
      [System.ComponentModel.Description( "Double" )]
      Double,
      [System.ComponentModel.Description( "Single" )]
      Single,
      [System.ComponentModel.Description( "None" )]
      None
    }

    /// <summary>
    /// Braced and the three properties after it share the Brace category, so a property grid shows
    /// them together; the helper does not link their values.
    /// </summary>
    [System.ComponentModel.Category( "Brace" ),
    System.ComponentModel.Description( "Braced" )]
    public Braced_val Braced { 
      get {
        return String_to_Braced_val( cElement.GetValueString( "Braced" ) );
      }
      set {
        cElement.SetValue( "Braced", Braced_val_to_String( value ) );
      }
    }

    /// <summary>
    /// Accepts only "Double", "Single" or "None" exactly; any other text, including null, throws.
    /// </summary>
    private Braced_val String_to_Braced_val( String pKey ) {
      switch ( pKey ) {
        case "Double": return Braced_val.Double;
        case "Single": return Braced_val.Single;
        case "None": return Braced_val.None;
        default: throw new Exception( "string does not match enum value" );
      }
    }

    /// <summary>
    /// Inverse mapping of String_to_Braced_val; an integer cast such as (Braced_val)3 reaches
    /// default and throws.
    /// </summary>
    private String Braced_val_to_String( Braced_val pKey ) {
      switch ( pKey ) {
        case Braced_val.Double: return "Double";
        case Braced_val.Single: return "Single";
        case Braced_val.None: return "None";
        default: throw new Exception( "enum value unexpected" );
      }
    }

    [System.ComponentModel.Category( "Brace" ),
    System.ComponentModel.Description( "BraceAll" )]
    public bool BraceAll { 
      get {
        return cElement.GetValueBoolean( "BraceAll" );
      }
      set {
        cElement.SetValue( "BraceAll", value );
      }
    }

    [System.ComponentModel.Category( "Brace" ),
    System.ComponentModel.Description( "BraceOffset" )]
    public double BraceOffset { 
      get {
        return cElement.GetValueDouble( "BraceOffset" );
      }
      set {
        cElement.SetValue( "BraceOffset", value );
      }
    }

    [System.ComponentModel.Category( "Brace" ),
    System.ComponentModel.Description( "BraceDrop" )]
    public double BraceDrop { 
      get {
        return cElement.GetValueDouble( "BraceDrop" );
      }
      set {
        cElement.SetValue( "BraceDrop", value );
      }
    }

    [System.ComponentModel.Category( "Dimensions" ),
    System.ComponentModel.Description( "LengthInInches" )]
    public double LengthInInches { 
      get {
        return cElement.GetValueDouble( "LengthInInches" );
      }
      set {
        cElement.SetValue( "LengthInInches", value );
      }
    }

    [System.ComponentModel.Category( "Dimensions" ),
    System.ComponentModel.Description( "HeightInInches" )]
    public double HeightInInches { 
      get {
        return cElement.GetValueDouble( "HeightInInches" );
      }
      set {
        cElement.SetValue( "HeightInInches", value );
      }
    }

    [System.ComponentModel.Category( "Dimensions" ),
    System.ComponentModel.Description( "DepthInInches" )]
    public double DepthInInches { 
      get {
        return cElement.GetValueDouble( "DepthInInches" );
      }
      set {
        cElement.SetValue( "DepthInInches", value );
      }
    }

    [System.ComponentModel.Category( "Physical" ),
    System.ComponentModel.Description( "Tilt" )]
    public double Tilt { 
      get {
        return cElement.GetValueDouble( "Tilt" );
      }
      set {
        cElement.SetValue( "Tilt", value );
      }
    }

    [System.ComponentModel.Category( "Physical" ),
    System.ComponentModel.Description( "VerticalOffset" )]
    public double VerticalOffset { 
      get {
        return cElement.GetValueDouble( "VerticalOffset" );
      }
      set {
        cElement.SetValue( "VerticalOffset", value );
      }
    }

    [System.ComponentModel.Category( "Physical" ),
    System.ComponentModel.Description( "HorizontalOffset" )]
    public double HorizontalOffset { 
      get {
        return cElement.GetValueDouble( "HorizontalOffset" );
      }
      set {
        cElement.SetValue( "HorizontalOffset", value );
      }
    }

    [System.ComponentModel.Category( "Physical" ),
    System.ComponentModel.Description( "LateralOffset" )]
    public double LateralOffset { 
      get {
        return cElement.GetValueDouble( "LateralOffset" );
      }
      set {
        cElement.SetValue( "LateralOffset", value );
      }
    }

    [System.ComponentModel.Category( "Physical" ),
    System.ComponentModel.Description( "Weight" )]
    public double Weight { 
      get {
        return cElement.GetValueDouble( "Weight" );
      }
      set {
        cElement.SetValue( "Weight", value );
      }
    }

    [System.ComponentModel.Category( "Physical" ),
    System.ComponentModel.Description( "Modulus of Rupture" )]
    public double Modulus_of_Rupture { 
      get {
        return cElement.GetValueDouble( "Modulus of Rupture" );
      }
      set {
        cElement.SetValue( "Modulus of Rupture", value );
      }
    }

    [System.ComponentModel.Category( "Physical" ),
    System.ComponentModel.Description( "Modulus of Elasticity" )]
    public double Modulus_of_Elasticity { 
      get {
        return cElement.GetValueDouble( "Modulus of Elasticity" );
      }
      set {
        cElement.SetValue( "Modulus of Elasticity", value );
      }
    }

    [System.ComponentModel.Category( "Physical" ),
    System.ComponentModel.Description( "PoissonsRatio" )]
    public double PoissonsRatio { 
      get {
        return cElement.GetValueDouble( "PoissonsRatio" );
      }
      set {
        cElement.SetValue( "PoissonsRatio", value );
      }
    }

    [System.ComponentModel.Category( "Physical" ),
    System.ComponentModel.Description( "WindDragCoef" )]
    public double WindDragCoef { 
      get {
        return cElement.GetValueDouble( "WindDragCoef" );
      }
      set {
        cElement.SetValue( "WindDragCoef", value );
      }
    }

    [System.ComponentModel.Category( "Physical" ),
    System.ComponentModel.Description( "ThermalCoefficient" )]
    public double ThermalCoefficient { 
      get {
        return cElement.GetValueDouble( "ThermalCoefficient" );
      }
      set {
        cElement.SetValue( "ThermalCoefficient", value );
      }
    }

    /// <summary>
    /// Only two members; the stored text matches each member name exactly.
    /// </summary>
    public enum Analysis_Mode_val {
      [System.ComponentModel.Description( "Automatic" )]
      Automatic,
      [System.ComponentModel.Description( "Manual" )]
      Manual
    }

    [System.ComponentModel.Category( "Analysis" ),
    System.ComponentModel.Description( "Analysis Mode" )]
    public Analysis_Mode_val Analysis_Mode { 
      get {
        return String_to_Analysis_Mode_val( cElement.GetValueString( "Analysis Mode" ) );
      }
      set {
        cElement.SetValue( "Analysis Mode", Analysis_Mode_val_to_String( value ) );
      }
    }

    /// <summary>
    /// "Automatic" and "Manual" are the only accepted texts; anything else throws.
    /// </summary>
    private Analysis_Mode_val String_to_Analysis_Mode_val( String pKey ) {
      switch ( pKey ) {
        case "Automatic": return Analysis_Mode_val.Automatic;
        case "Manual": return Analysis_Mode_val.Manual;
        default: throw new Exception( "string does not match enum value" );
      }
    }

    /// <summary>
    /// Inverse of String_to_Analysis_Mode_val; values cast from integers other than 0 or 1 reach
    /// default.
    /// </summary>
    private String Analysis_Mode_val_to_String( Analysis_Mode_val pKey ) {
      switch ( pKey ) {
        case Analysis_Mode_val.Automatic: return "Automatic";
        case Analysis_Mode_val.Manual: return "Manual";
        default: throw new Exception( "enum value unexpected" );
      }
    }

    [System.ComponentModel.Category( "Analysis" ),
    System.ComponentModel.Description( "AllowableMomentVertical" )]
    public double AllowableMomentVertical { 
      get {
        return cElement.GetValueDouble( "AllowableMomentVertical" );
      }
      set {
        cElement.SetValue( "AllowableMomentVertical", value );
      }
    }

    [System.ComponentModel.Category( "Analysis" ),
    System.ComponentModel.Description( "AllowableMomentLongitudinal" )]
    public double AllowableMomentLongitudinal { 
      get {
        return cElement.GetValueDouble( "AllowableMomentLongitudinal" );
      }
      set {
        cElement.SetValue( "AllowableMomentLongitudinal", value );
      }
    }

    [System.ComponentModel.Category( "Analysis" ),
    System.ComponentModel.Description( "AllowableLoadTransverse" )]
    public double AllowableLoadTransverse { 
      get {
        return cElement.GetValueDouble( "AllowableLoadTransverse" );
      }
      set {
        cElement.SetValue( "AllowableLoadTransverse", value );
      }
    }

    [System.ComponentModel.Category( "Analysis" ),
    System.ComponentModel.Description( "AllowableLoadLongitudinal" )]
    public double AllowableLoadLongitudinal { 
      get {
        return cElement.GetValueDouble( "AllowableLoadLongitudinal" );
      }
      set {
        cElement.SetValue( "AllowableLoadLongitudinal", value );
      }
    }

    [System.ComponentModel.Category( "Analysis" ),
    System.ComponentModel.Description( "OverrideStrength" )]
    public bool OverrideStrength { 
      get {
        return cElement.GetValueBoolean( "OverrideStrength" );
      }
      set {
        cElement.SetValue( "OverrideStrength", value );
      }
    }

    [System.ComponentModel.Category( "Analysis" ),
    System.ComponentModel.Description( "StrengthFactor" )]
    public double StrengthFactor { 
      get {
        return cElement.GetValueDouble( "StrengthFactor" );
      }
      set {
        cElement.SetValue( "StrengthFactor", value );
      }
    }

    /// <summary>
    /// Worst_Axis is stored as "Worst Axis"; the underscore exists only in the enum member name.
    /// </summary>
    public enum Analysis_Method_val {
      [System.ComponentModel.Description( "Superposition" )]
      Superposition,
      [System.ComponentModel.Description( "Interaction" )]
      Interaction,
      [System.ComponentModel.Description( "Worst Axis" )]
      Worst_Axis
    }

    [System.ComponentModel.Category( "Analysis" ),
    System.ComponentModel.Description( "Analysis Method" )]
    public Analysis_Method_val Analysis_Method { 
      get {
        return String_to_Analysis_Method_val( cElement.GetValueString( "Analysis Method" ) );
      }
      set {
        cElement.SetValue( "Analysis Method", Analysis_Method_val_to_String( value ) );
      }
    }

    /// <summary>
    /// Exact matches only, so "Worst Axis" gives Worst_Axis and "worst axis" throws.
    /// </summary>
    private Analysis_Method_val String_to_Analysis_Method_val( String pKey ) {
      switch ( pKey ) {
        case "Superposition": return Analysis_Method_val.Superposition;
        case "Interaction": return Analysis_Method_val.Interaction;
        case "Worst Axis": return Analysis_Method_val.Worst_Axis;
        default: throw new Exception( "string does not match enum value" );
      }
    }

    /// <summary>
    /// Inverse of String_to_Analysis_Method_val, e.g. Interaction becomes "Interaction"; undefined
    /// casts throw.
    /// </summary>
    private String Analysis_Method_val_to_String( Analysis_Method_val pKey ) {
      switch ( pKey ) {
        case Analysis_Method_val.Superposition: return "Superposition";
        case Analysis_Method_val.Interaction: return "Interaction";
        case Analysis_Method_val.Worst_Axis: return "Worst Axis";
        default: throw new Exception( "enum value unexpected" );
      }
    }

    [System.ComponentModel.Category( "Multi Pole" ),
    System.ComponentModel.Description( "Offset" )]
    public double Offset { 
      get {
        return cElement.GetValueDouble( "Offset" );
      }
      set {
        cElement.SetValue( "Offset", value );
      }
    }

    /// <summary>
    /// Other is an ordinary member with its own stored text "Other", not a fallback; unmatched
    /// strings still throw.
    /// </summary>
    public enum Material_val {
      [System.ComponentModel.Description( "Wood" )]
      Wood,
      [System.ComponentModel.Description( "Steel" )]
      Steel,
      [System.ComponentModel.Description( "Composite" )]
      Composite,
      [System.ComponentModel.Description( "Other" )]
      Other
    }

    [System.ComponentModel.Category( "Material" ),
    System.ComponentModel.Description( "Material" )]
    public Material_val Material { 
      get {
        return String_to_Material_val( cElement.GetValueString( "Material" ) );
      }
      set {
        cElement.SetValue( "Material", Material_val_to_String( value ) );
      }
    }

    /// <summary>
    /// Exact-match lookup; "Steel" gives Steel, while "steel" or null throws.
    /// </summary>
    private Material_val String_to_Material_val( String pKey ) {
      switch ( pKey ) {
        case "Wood": return Material_val.Wood;
        case "Steel": return Material_val.Steel;
        case "Composite": return Material_val.Composite;
        case "Other": return Material_val.Other;
        default: throw new Exception( "string does not match enum value" );
      }
    }

    /// <summary>
    /// Inverse of String_to_Material_val; (Material_val)4 or any other undefined cast reaches
    /// default and throws.
    /// </summary>
    private String Material_val_to_String( Material_val pKey ) {
      switch ( pKey ) {
        case Material_val.Wood: return "Wood";
        case Material_val.Steel: return "Steel";
        case Material_val.Composite: return "Composite";
        case Material_val.Other: return "Other";
        default: throw new Exception( "enum value unexpected" );
      }
    }

    [System.ComponentModel.Category( "Material" ),
    System.ComponentModel.Description( "Species" )]
    public String Species { 
      get {
        return cElement.GetValueString( "Species" );
      }
      set {
        cElement.SetValue( "Species", value );
      }
    }

    [System.ComponentModel.Category( "Material" ),
    System.ComponentModel.Description( "ArmMaterial" )]
    public String ArmMaterial { 
      get {
        return cElement.GetValueString( "ArmMaterial" );
      }
      set {
        cElement.SetValue( "ArmMaterial", value );
      }
    }

    [System.ComponentModel.Category( "Material" ),
    System.ComponentModel.Description( "BraceMaterial" )]
    public String BraceMaterial { 
      get {
        return cElement.GetValueString( "BraceMaterial" );
      }
      set {
        cElement.SetValue( "BraceMaterial", value );
      }
    }
  }

}
