/*
 * Presents a PPLLatticeStructure through typed properties so that it can be edited in a property
 * browser. Each getter fetches a string, double or boolean from the wrapped element by a fixed
 * key, and each setter stores the new value under that key. The helper holds nothing but the
 * element reference, so a read returns the element's current value. The properties fall into two
 * categories, Standard and Gravity.
 */
using System;
using System.ComponentModel;
using LanlaNex;

namespace PPL_Plugin_Helper {
public class PPLLatticeStructureHelper
{
  private PPLLatticeStructure cElement;

  public PPLLatticeStructureHelper(PPLLatticeStructure pElement) {
    cElement = pElement;
  }

  /// <summary>
  /// Exposes the wrapped element so callers can reach members that this helper does not wrap.
  /// </summary>
  public PPLLatticeStructure Element { get { return cElement; } }

  /// <summary>
  /// The property name has an underscore where the key has a space, because C# identifiers cannot
  /// contain spaces; the element sees only the key string, never the property name.
  /// </summary>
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

  [Category("Standard"),Description("NodeRenderDiam")]
  public double NodeRenderDiam {
    get {
      return cElement.GetValueDouble("NodeRenderDiam");
    }
    set {
      cElement.SetValue("NodeRenderDiam",value);
    }
  }

  [Category("Standard"),Description("BeamRenderDiam")]
  public double BeamRenderDiam {
    get {
      return cElement.GetValueDouble("BeamRenderDiam");
    }
    set {
      cElement.SetValue("BeamRenderDiam",value);
    }
  }

  /// <summary>
  /// Stored and returned as a boolean by key, with no conversion in the helper.
  /// </summary>
  [Category("Standard"),Description("RenderLoads")]
  public bool RenderLoads {
    get {
      return cElement.GetValueBoolean("RenderLoads");
    }
    set {
      cElement.SetValue("RenderLoads",value);
    }
  }

  /// <summary>
  /// The three gravity components share the Gravity category, so a property browser shows them
  /// together and apart from the Standard values.
  /// </summary>
  [Category("Gravity"),Description("GravitationalAccellerationX")]
  public double GravitationalAccellerationX {
    get {
      return cElement.GetValueDouble("GravitationalAccellerationX");
    }
    set {
      cElement.SetValue("GravitationalAccellerationX",value);
    }
  }

  [Category("Gravity"),Description("GravitationalAccellerationY")]
  public double GravitationalAccellerationY {
    get {
      return cElement.GetValueDouble("GravitationalAccellerationY");
    }
    set {
      cElement.SetValue("GravitationalAccellerationY",value);
    }
  }

  [Category("Gravity"),Description("GravitationalAccellerationZ")]
  public double GravitationalAccellerationZ {
    get {
      return cElement.GetValueDouble("GravitationalAccellerationZ");
    }
    set {
      cElement.SetValue("GravitationalAccellerationZ",value);
    }
  }
}


} // namespace
