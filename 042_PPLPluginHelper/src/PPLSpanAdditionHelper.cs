/*
 * Exposes a PPLSpanAddition as typed, categorised properties for a property browser. Numeric,
 * boolean and free-text values go straight to and from the wrapped element by key. Five values are
 * stored on the element as text but shown as enums. Each of them has a pair of private switch
 * methods that map the text to an enum member on get and back to text on set, throwing on anything
 * unlisted. The Loop category groups the loop orientation and position with the settings for two
 * leads, and each lead has an on/off flag, a position and an offset.
 */
using System;
using System.ComponentModel;
using LanlaNex;

namespace PPL_Plugin_Helper {
public class PPLSpanAdditionHelper
{
  public enum LoopOrientation_val {
    [Description("Vertical")]
    Vertical,
    [Description("Horizontal")]
    Horizontal
  };

  /// <summary>
  /// LoopPosition, LeadOnePosition and LeadTwoPosition use separate enums with identical members
  /// and identical strings, so a value of one cannot be assigned to another property without a cast
  /// or conversion.
  /// </summary>
  public enum LoopPosition_val {
    [Description("Plus")]
    Plus,
    [Description("Center")]
    Center,
    [Description("Minus")]
    Minus
  };

  public enum LeadOnePosition_val {
    [Description("Plus")]
    Plus,
    [Description("Center")]
    Center,
    [Description("Minus")]
    Minus
  };

  public enum LeadTwoPosition_val {
    [Description("Plus")]
    Plus,
    [Description("Center")]
    Center,
    [Description("Minus")]
    Minus
  };

  /// <summary>
  /// Member names replace spaces and the hyphen with underscores; the stored text, such as
  /// "Cut-Out" or "Aviation Ball", is kept in the Description attribute and repeated in the
  /// converters.
  /// </summary>
  public enum Type_val {
    [Description("Cut-Out")]
    Cut_Out,
    [Description("Splice")]
    Splice,
    [Description("Damper")]
    Damper,
    [Description("Aviation Ball")]
    Aviation_Ball,
    [Description("Perch Stopper")]
    Perch_Stopper,
    [Description("Maintenance Loop")]
    Maintenance_Loop,
    [Description("Other")]
    Other
  };

  private PPLSpanAddition cElement;

  /// <summary>
  /// Stores the element by reference with no null check; all properties read and write through it.
  /// </summary>
  public PPLSpanAdditionHelper(PPLSpanAddition pElement) {
    cElement = pElement;
  }

  public PPLSpanAddition Element { get { return cElement; } }

  /// <summary>
  /// Getting Type throws if the element's "Type" text is not one of the seven listed strings;
  /// setting it writes the matching text.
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
  /// The match on the stored text is exact and case-sensitive; for example "Maintenance Loop" gives
  /// Maintenance_Loop, while "Maintenance loop" reaches the throw.
  /// </summary>
  Type_val String_to_Type_val(String pKey) {
    switch (pKey) {
      case "Cut-Out": return Type_val.Cut_Out;
      case "Splice": return Type_val.Splice;
      case "Damper": return Type_val.Damper;
      case "Aviation Ball": return Type_val.Aviation_Ball;
      case "Perch Stopper": return Type_val.Perch_Stopper;
      case "Maintenance Loop": return Type_val.Maintenance_Loop;
      case "Other": return Type_val.Other;
    }
    throw new Exception("string does not match enum value");
  }

  /// <summary>
  /// The inverse of String_to_Type_val: each member maps back to the same text, so a set followed
  /// by a get returns the same member, and only an undefined cast value reaches the throw.
  /// </summary>
  String Type_val_to_String(Type_val pKey) {
    switch (pKey) {
      case Type_val.Cut_Out: return "Cut-Out";
      case Type_val.Splice: return "Splice";
      case Type_val.Damper: return "Damper";
      case Type_val.Aviation_Ball: return "Aviation Ball";
      case Type_val.Perch_Stopper: return "Perch Stopper";
      case Type_val.Maintenance_Loop: return "Maintenance Loop";
      case Type_val.Other: return "Other";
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
  /// OffsetInches, Size, Weight and WindDragCoef are passed through unchecked; the helper applies
  /// no unit conversion and no range limits.
  /// </summary>
  [Category("Standard"),Description("OffsetInches")]
  public double OffsetInches {
    get {
      return cElement.GetValueDouble("OffsetInches");
    }
    set {
      cElement.SetValue("OffsetInches",value);
    }
  }

  [Category("Standard"),Description("Size")]
  public double Size {
    get {
      return cElement.GetValueDouble("Size");
    }
    set {
      cElement.SetValue("Size",value);
    }
  }

  [Category("Standard"),Description("Weight")]
  public double Weight {
    get {
      return cElement.GetValueDouble("Weight");
    }
    set {
      cElement.SetValue("Weight",value);
    }
  }

  [Category("Standard"),Description("WindDragCoef")]
  public double WindDragCoef {
    get {
      return cElement.GetValueDouble("WindDragCoef");
    }
    set {
      cElement.SetValue("WindDragCoef",value);
    }
  }

  /// <summary>
  /// Only "Vertical" and "Horizontal" are accepted on read; any other stored text makes this getter
  /// throw.
  /// </summary>
  [Category("Loop"),Description("LoopOrientation")]
  public LoopOrientation_val LoopOrientation {
    get {
      return String_to_LoopOrientation_val(cElement.GetValueString("LoopOrientation"));
    }
    set {
      cElement.SetValue("LoopOrientation",LoopOrientation_val_to_String(value));
    }
  }

  LoopOrientation_val String_to_LoopOrientation_val(String pKey) {
    switch (pKey) {
      case "Vertical": return LoopOrientation_val.Vertical;
      case "Horizontal": return LoopOrientation_val.Horizontal;
    }
    throw new Exception("string does not match enum value");
  }

  String LoopOrientation_val_to_String(LoopOrientation_val pKey) {
    switch (pKey) {
      case LoopOrientation_val.Vertical: return "Vertical";
      case LoopOrientation_val.Horizontal: return "Horizontal";
    }
    throw new Exception("enum value unexpected");
  }

  [Category("Loop"),Description("LoopPosition")]
  public LoopPosition_val LoopPosition {
    get {
      return String_to_LoopPosition_val(cElement.GetValueString("LoopPosition"));
    }
    set {
      cElement.SetValue("LoopPosition",LoopPosition_val_to_String(value));
    }
  }

  /// <summary>
  /// Uses the same three strings as the two lead-position converters; changing one set of strings
  /// without the others would let the same stored text parse for one property and throw for
  /// another.
  /// </summary>
  LoopPosition_val String_to_LoopPosition_val(String pKey) {
    switch (pKey) {
      case "Plus": return LoopPosition_val.Plus;
      case "Center": return LoopPosition_val.Center;
      case "Minus": return LoopPosition_val.Minus;
    }
    throw new Exception("string does not match enum value");
  }

  String LoopPosition_val_to_String(LoopPosition_val pKey) {
    switch (pKey) {
      case LoopPosition_val.Plus: return "Plus";
      case LoopPosition_val.Center: return "Center";
      case LoopPosition_val.Minus: return "Minus";
    }
    throw new Exception("enum value unexpected");
  }

  /// <summary>
  /// LeadOne is a plain boolean flag, and its position and offset are read and written separately,
  /// so clearing it does not reset them.
  /// </summary>
  [Category("Loop"),Description("LeadOne")]
  public bool LeadOne {
    get {
      return cElement.GetValueBoolean("LeadOne");
    }
    set {
      cElement.SetValue("LeadOne",value);
    }
  }

  [Category("Loop"),Description("LeadOnePosition")]
  public LeadOnePosition_val LeadOnePosition {
    get {
      return String_to_LeadOnePosition_val(cElement.GetValueString("LeadOnePosition"));
    }
    set {
      cElement.SetValue("LeadOnePosition",LeadOnePosition_val_to_String(value));
    }
  }

  /// <summary>
  /// Same mapping as String_to_LoopPosition_val but returns LeadOnePosition_val; "Center" gives
  /// LeadOnePosition_val.Center.
  /// </summary>
  LeadOnePosition_val String_to_LeadOnePosition_val(String pKey) {
    switch (pKey) {
      case "Plus": return LeadOnePosition_val.Plus;
      case "Center": return LeadOnePosition_val.Center;
      case "Minus": return LeadOnePosition_val.Minus;
    }
    throw new Exception("string does not match enum value");
  }

  String LeadOnePosition_val_to_String(LeadOnePosition_val pKey) {
    switch (pKey) {
      case LeadOnePosition_val.Plus: return "Plus";
      case LeadOnePosition_val.Center: return "Center";
      case LeadOnePosition_val.Minus: return "Minus";
    }
    throw new Exception("enum value unexpected");
  }

  /// <summary>
  /// The offset is passed through as a double, and the helper checks no range.
  /// </summary>
  [Category("Loop"),Description("LeadOneOffset")]
  public double LeadOneOffset {
    get {
      return cElement.GetValueDouble("LeadOneOffset");
    }
    set {
      cElement.SetValue("LeadOneOffset",value);
    }
  }

  /// <summary>
  /// The second lead mirrors the first: a flag, a position enum and an offset, each stored under
  /// its own key.
  /// </summary>
  [Category("Loop"),Description("LeadTwo")]
  public bool LeadTwo {
    get {
      return cElement.GetValueBoolean("LeadTwo");
    }
    set {
      cElement.SetValue("LeadTwo",value);
    }
  }

  [Category("Loop"),Description("LeadTwoPosition")]
  public LeadTwoPosition_val LeadTwoPosition {
    get {
      return String_to_LeadTwoPosition_val(cElement.GetValueString("LeadTwoPosition"));
    }
    set {
      cElement.SetValue("LeadTwoPosition",LeadTwoPosition_val_to_String(value));
    }
  }

  /// <summary>
  /// Exact, case-sensitive match; "Minus" gives Minus, and any unlisted text throws.
  /// </summary>
  LeadTwoPosition_val String_to_LeadTwoPosition_val(String pKey) {
    switch (pKey) {
      case "Plus": return LeadTwoPosition_val.Plus;
      case "Center": return LeadTwoPosition_val.Center;
      case "Minus": return LeadTwoPosition_val.Minus;
    }
    throw new Exception("string does not match enum value");
  }

  String LeadTwoPosition_val_to_String(LeadTwoPosition_val pKey) {
    switch (pKey) {
      case LeadTwoPosition_val.Plus: return "Plus";
      case LeadTwoPosition_val.Center: return "Center";
      case LeadTwoPosition_val.Minus: return "Minus";
    }
    throw new Exception("enum value unexpected");
  }

  [Category("Loop"),Description("LeadTwoOffset")]
  public double LeadTwoOffset {
    get {
      return cElement.GetValueDouble("LeadTwoOffset");
    }
    set {
      cElement.SetValue("LeadTwoOffset",value);
    }
  }
}


} // namespace
