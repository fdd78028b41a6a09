/*
 * Wraps a PPLMultiPoleStructure in typed properties for a property browser. Plain values pass
 * straight to and from the element by key. ReportingMode is stored on the element as text, and the
 * two private switch methods convert it to and from the ReportingMode_val enum on every get and
 * set.
 */
using System;
using System.ComponentModel;
using LanlaNex;

namespace PPL_Plugin_Helper {
public class PPLMultiPoleStructureHelper
{
  /// <summary>
  /// The Description texts equal the stored strings, but the converters below hard-code those
  /// strings instead of reading the attributes, so the two must be changed together.
  /// </summary>
  public enum ReportingMode_val {
    [Description("Active Leg")]
    Active_Leg,
    [Description("Worst Leg")]
    Worst_Leg
  };

  private PPLMultiPoleStructure cElement;

  public PPLMultiPoleStructureHelper(PPLMultiPoleStructure pElement) {
    cElement = pElement;
  }

  public PPLMultiPoleStructure Element { get { return cElement; } }

  [Category("Standard"),Description("Pole Number")]
  public String Pole_Number {
    get {
      return cElement.GetValueString("Pole Number");
    }
    set {
      cElement.SetValue("Pole Number",value);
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

  [Category("Standard"),Description("LineOfLead")]
  public double LineOfLead {
    get {
      return cElement.GetValueDouble("LineOfLead");
    }
    set {
      cElement.SetValue("LineOfLead",value);
    }
  }

  [Category("Standard"),Description("ReportingMode")]
  public ReportingMode_val ReportingMode {
    get {
      return String_to_ReportingMode_val(cElement.GetValueString("ReportingMode"));
    }
    set {
      cElement.SetValue("ReportingMode",ReportingMode_val_to_String(value));
    }
  }

  /// <summary>
  /// The match is exact and case-sensitive: "Worst Leg" gives Worst_Leg, but "worst leg" or any
  /// other text throws, so the ReportingMode getter fails whenever the element holds an unlisted
  /// value.
  /// </summary>
  ReportingMode_val String_to_ReportingMode_val(String pKey) {
    switch (pKey) {
      case "Active Leg": return ReportingMode_val.Active_Leg;
      case "Worst Leg": return ReportingMode_val.Worst_Leg;
    }
    throw new Exception("string does not match enum value");
  }

  /// <summary>
  /// Writes the same text that the reverse switch accepts, so a value that is set and then read
  /// comes back unchanged; a cast outside the two members, such as (ReportingMode_val)5, throws
  /// instead.
  /// </summary>
  String ReportingMode_val_to_String(ReportingMode_val pKey) {
    switch (pKey) {
      case ReportingMode_val.Active_Leg: return "Active Leg";
      case ReportingMode_val.Worst_Leg: return "Worst Leg";
    }
    throw new Exception("enum value unexpected");
  }
}


} // namespace
