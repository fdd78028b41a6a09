/*
 * Wraps one LanlaNex.PPLAnchor so its named values can be read and written as typed .NET
 * properties. Each getter asks the wrapped element for the value under a fixed string key, using
 * GetValueString, GetValueDouble or GetValueBoolean. Each setter passes the new value to SetValue
 * under the same key. Nothing is cached in the helper, so every read reflects the element's state
 * at that moment. SoilClass is the only enum-typed property, and two private switch methods
 * translate between its members and the exact strings stored on the element.
 */
using System;
namespace PPL_Plugin_Helper {
  public class PPLAnchorHelper {
    /// <summary>
    /// Shared by every accessor below; it is assigned only in the constructor, so a helper always
    /// targets the element it was built with.
    /// </summary>
    private LanlaNex.PPLAnchor cElement;

    /// <summary>
    /// Stores pElement as given, without checking it; every property dereferences cElement, so a
    /// helper built from null constructs fine but throws NullReferenceException on its first
    /// property access.
    /// </summary>
    public PPLAnchorHelper( LanlaNex.PPLAnchor pElement ) {
      cElement = pElement;
    }

    /// <summary>
    /// Exposes the wrapped element for values this helper has no property for; writes made through
    /// it and through the helper land on the same object.
    /// </summary>
    public LanlaNex.PPLAnchor Element { 
      get {
        return cElement;
      }
    }

    /// <summary>
    /// Category and Description are System.ComponentModel metadata that consumers such as a
    /// property grid use to group and label properties; the string key passed to the element is
    /// separate, so renaming a property or its attributes leaves the stored key unchanged.
    /// </summary>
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
    System.ComponentModel.Description( "CoordinateA" )]
    public double CoordinateA { 
      get {
        return cElement.GetValueDouble( "CoordinateA" );
      }
      set {
        cElement.SetValue( "CoordinateA", value );
      }
    }

    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "DeltaHeight" )]
    public double DeltaHeight { 
      get {
        return cElement.GetValueDouble( "DeltaHeight" );
      }
      set {
        cElement.SetValue( "DeltaHeight", value );
      }
    }

    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "OffsetAngle" )]
    public double OffsetAngle { 
      get {
        return cElement.GetValueDouble( "OffsetAngle" );
      }
      set {
        cElement.SetValue( "OffsetAngle", value );
      }
    }

    /// <summary>
    /// The number passes straight through with no unit conversion or range check.
    /// </summary>
    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "RodDiameterInInches" )]
    public double RodDiameterInInches { 
      get {
        return cElement.GetValueDouble( "RodDiameterInInches" );
      }
      set {
        cElement.SetValue( "RodDiameterInInches", value );
      }
    }

    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "RodLengthAboveGLInInches" )]
    public double RodLengthAboveGLInInches { 
      get {
        return cElement.GetValueDouble( "RodLengthAboveGLInInches" );
      }
      set {
        cElement.SetValue( "RodLengthAboveGLInInches", value );
      }
    }

    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "RodDescription" )]
    public String RodDescription { 
      get {
        return cElement.GetValueString( "RodDescription" );
      }
      set {
        cElement.SetValue( "RodDescription", value );
      }
    }

    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "RodStrength" )]
    public double RodStrength { 
      get {
        return cElement.GetValueDouble( "RodStrength" );
      }
      set {
        cElement.SetValue( "RodStrength", value );
      }
    }

    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "MergeAnchors" )]
    public bool MergeAnchors { 
      get {
        return cElement.GetValueBoolean( "MergeAnchors" );
      }
      set {
        cElement.SetValue( "MergeAnchors", value );
      }
    }

    /// <summary>
    /// The Description attributes mirror the stored strings, but the converters never read them;
    /// adding a class means editing the enum and both switch methods.
    /// </summary>
    public enum SoilClass_val {
      [System.ComponentModel.Description( "Class 0" )]
      Class_0,
      [System.ComponentModel.Description( "Class 1" )]
      Class_1,
      [System.ComponentModel.Description( "Class 2" )]
      Class_2,
      [System.ComponentModel.Description( "Class 3" )]
      Class_3,
      [System.ComponentModel.Description( "Class 4" )]
      Class_4,
      [System.ComponentModel.Description( "Class 5" )]
      Class_5,
      [System.ComponentModel.Description( "Class 6" )]
      Class_6,
      [System.ComponentModel.Description( "Class 7" )]
      Class_7,
      [System.ComponentModel.Description( "Class 8" )]
      Class_8
    }

    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "SoilClass" )]
    public SoilClass_val SoilClass { 
      // Any stored text outside the nine exact strings makes this getter throw rather than return
      // a default member.
      get {
        return String_to_SoilClass_val( cElement.GetValueString( "SoilClass" ) );
      }
      set {
        // Conversion runs before SetValue, so an undefined enum value throws and leaves the
        // element unchanged.
        cElement.SetValue( "SoilClass", SoilClass_val_to_String( value ) );
      }
    }

    /// <summary>
    /// Exact, case-sensitive match: "Class 4" gives Class_4, while "class 4", "Class 9" or a null
    /// key all reach default and throw.
    /// </summary>
    private SoilClass_val String_to_SoilClass_val( String pKey ) {
      switch ( pKey ) {
        case "Class 0": return SoilClass_val.Class_0;
        case "Class 1": return SoilClass_val.Class_1;
        case "Class 2": return SoilClass_val.Class_2;
        case "Class 3": return SoilClass_val.Class_3;
        case "Class 4": return SoilClass_val.Class_4;
        case "Class 5": return SoilClass_val.Class_5;
        case "Class 6": return SoilClass_val.Class_6;
        case "Class 7": return SoilClass_val.Class_7;
        case "Class 8": return SoilClass_val.Class_8;
        default: throw new Exception( "string does not match enum value" );
      }
    }

    /// <summary>
    /// Inverse of String_to_SoilClass_val, so Class_4 becomes "Class 4"; default catches values
    /// cast from integers outside 0 to 8, such as (SoilClass_val)9.
    /// </summary>
    private String SoilClass_val_to_String( SoilClass_val pKey ) {
      switch ( pKey ) {
        case SoilClass_val.Class_0: return "Class 0";
        case SoilClass_val.Class_1: return "Class 1";
        case SoilClass_val.Class_2: return "Class 2";
        case SoilClass_val.Class_3: return "Class 3";
        case SoilClass_val.Class_4: return "Class 4";
        case SoilClass_val.Class_5: return "Class 5";
        case SoilClass_val.Class_6: return "Class 6";
        case SoilClass_val.Class_7: return "Class 7";
        case SoilClass_val.Class_8: return "Class 8";
        default: throw new Exception( "enum value unexpected" );
      }
    }

    /// <summary>
    /// Same pass-through as the other double properties; zero or negative values reach the element
    /// unchanged.
    /// </summary>
    [System.ComponentModel.Category( "Standard" ),
    System.ComponentModel.Description( "HoldingStrength" )]
    public double HoldingStrength { 
      get {
        return cElement.GetValueDouble( "HoldingStrength" );
      }
      set {
        cElement.SetValue( "HoldingStrength", value );
      }
    }
  }

}
