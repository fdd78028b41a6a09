/*
 * Wraps a PPLWoodPoleDamageOrDecay so that its values can be edited as typed properties in a
 * property browser. The damage kind is kept on the element as text and is converted to and from
 * the Type_val enum on every access through a pair of private switch methods. All other values are
 * strings or doubles that are read and written directly by key. The helper holds only the element
 * reference, so each read returns the element's current value.
 */
using System;
using System.ComponentModel;
using LanlaNex;

namespace PPL_Plugin_Helper {
public class PPLWoodPoleDamageOrDecayHelper
{
  /// <summary>
  /// Ten members, each with its stored text in the Description attribute; the converters repeat
  /// that text by hand, so adding a member means updating the enum and both switches.
  /// </summary>
  public enum Type_val {
    [Description("Vehicle Scrape")]
    Vehicle_Scrape,
    [Description("Saw Cut")]
    Saw_Cut,
    [Description("Mower Cut")]
    Mower_Cut,
    [Description("Exposed Pocket")]
    Exposed_Pocket,
    [Description("Enclosed Pocket")]
    Enclosed_Pocket,
    [Description("Void")]
    Void,
    [Description("Heart Rot")]
    Heart_Rot,
    [Description("Shell Reduction")]
    Shell_Reduction,
    [Description("Woodpecker Hole")]
    Woodpecker_Hole,
    [Description("Woodpecker Nest")]
    Woodpecker_Nest
  };

  private PPLWoodPoleDamageOrDecay cElement;

  /// <summary>
  /// Keeps the element by reference without a null check.
  /// </summary>
  public PPLWoodPoleDamageOrDecayHelper(PPLWoodPoleDamageOrDecay pElement) {
    cElement = pElement;
  }

  public PPLWoodPoleDamageOrDecay Element { get { return cElement; } }

  /// <summary>
  /// Reading throws when the stored "Type" text is not one of the ten listed strings.
  /// </summary>
  [Category("Standard"),Description("Type")]
  public Type_val Type {
    get {
      return String_to_Type_val(cElement.GetValueString("Type"));
    }
    set {
      cElement.SetValue("Type",Type_val_to_String(value));
    }
  }

  /// <summary>
  /// Exact, case-sensitive lookup; for example "Heart Rot" gives Heart_Rot, and "Heart rot" throws
  /// the generic Exception.
  /// </summary>
  Type_val String_to_Type_val(String pKey) {
    switch (pKey) {
      case "Vehicle Scrape": return Type_val.Vehicle_Scrape;
      case "Saw Cut": return Type_val.Saw_Cut;
      case "Mower Cut": return Type_val.Mower_Cut;
      case "Exposed Pocket": return Type_val.Exposed_Pocket;
      case "Enclosed Pocket": return Type_val.Enclosed_Pocket;
      case "Void": return Type_val.Void;
      case "Heart Rot": return Type_val.Heart_Rot;
      case "Shell Reduction": return Type_val.Shell_Reduction;
      case "Woodpecker Hole": return Type_val.Woodpecker_Hole;
      case "Woodpecker Nest": return Type_val.Woodpecker_Nest;
    }
    throw new Exception("string does not match enum value");
  }

  /// <summary>
  /// Maps each member back to the text that String_to_Type_val accepts, so a set followed by a get
  /// returns the same member; only an undefined cast value such as (Type_val)20 throws.
  /// </summary>
  String Type_val_to_String(Type_val pKey) {
    switch (pKey) {
      case Type_val.Vehicle_Scrape: return "Vehicle Scrape";
      case Type_val.Saw_Cut: return "Saw Cut";
      case Type_val.Mower_Cut: return "Mower Cut";
      case Type_val.Exposed_Pocket: return "Exposed Pocket";
      case Type_val.Enclosed_Pocket: return "Enclosed Pocket";
      case Type_val.Void: return "Void";
      case Type_val.Heart_Rot: return "Heart Rot";
      case Type_val.Shell_Reduction: return "Shell Reduction";
      case Type_val.Woodpecker_Hole: return "Woodpecker Hole";
      case Type_val.Woodpecker_Nest: return "Woodpecker Nest";
    }
    throw new Exception("enum value unexpected");
  }

  [Category("Standard"),Description("Description")]
  public String Description {
    get {
      return cElement.GetValueString("Description");
    }
    set {
      cElement.SetValue("Description",value);
    }
  }

  [Category("Standard"),Description("Owner")]
  public String Owner {
    get {
      return cElement.GetValueString("Owner");
    }
    set {
      cElement.SetValue("Owner",value);
    }
  }

  /// <summary>
  /// The size values are passed through as doubles; the helper does not check that they are
  /// positive or that they agree with one another.
  /// </summary>
  [Category("Standard"),Description("WidthInInches")]
  public double WidthInInches {
    get {
      return cElement.GetValueDouble("WidthInInches");
    }
    set {
      cElement.SetValue("WidthInInches",value);
    }
  }

  [Category("Standard"),Description("HeightInInches")]
  public double HeightInInches {
    get {
      return cElement.GetValueDouble("HeightInInches");
    }
    set {
      cElement.SetValue("HeightInInches",value);
    }
  }

  [Category("Standard"),Description("DepthInInches")]
  public double DepthInInches {
    get {
      return cElement.GetValueDouble("DepthInInches");
    }
    set {
      cElement.SetValue("DepthInInches",value);
    }
  }

  [Category("Standard"),Description("ShellThicknessInInches")]
  public double ShellThicknessInInches {
    get {
      return cElement.GetValueDouble("ShellThicknessInInches");
    }
    set {
      cElement.SetValue("ShellThicknessInInches",value);
    }
  }

  [Category("Standard"),Description("ReducedCircumference")]
  public double ReducedCircumference {
    get {
      return cElement.GetValueDouble("ReducedCircumference");
    }
    set {
      cElement.SetValue("ReducedCircumference",value);
    }
  }

  [Category("Standard"),Description("EntryWidthInInches")]
  public double EntryWidthInInches {
    get {
      return cElement.GetValueDouble("EntryWidthInInches");
    }
    set {
      cElement.SetValue("EntryWidthInInches",value);
    }
  }

  /// <summary>
  /// CoordinateZ and CoordinateA are stored under their own keys, with no conversion in the helper.
  /// </summary>
  [Category("Standard"),Description("CoordinateZ")]
  public double CoordinateZ {
    get {
      return cElement.GetValueDouble("CoordinateZ");
    }
    set {
      cElement.SetValue("CoordinateZ",value);
    }
  }

  [Category("Standard"),Description("CoordinateA")]
  public double CoordinateA {
    get {
      return cElement.GetValueDouble("CoordinateA");
    }
    set {
      cElement.SetValue("CoordinateA",value);
    }
  }
}


} // namespace
