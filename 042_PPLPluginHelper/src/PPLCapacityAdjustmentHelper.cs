/*
 * Wraps one PPLCapacityAdjustment so that its named values appear as typed properties. Each getter
 * reads a value from the element by a fixed key string, and each setter writes the value back
 * under the same key; the helper itself caches nothing. The Category and Description attributes
 * let a property browser such as PropertyGrid group and label the properties.
 */
using System;
using System.ComponentModel;
using LanlaNex;

namespace PPL_Plugin_Helper {
public class PPLCapacityAdjustmentHelper
{
  private PPLCapacityAdjustment cElement;

  /// <summary>
  /// Keeps the passed element by reference and does not check it for null; every property after
  /// this reads and writes through it.
  /// </summary>
  public PPLCapacityAdjustmentHelper(PPLCapacityAdjustment pElement) {
    cElement = pElement;
  }

  public PPLCapacityAdjustment Element { get { return cElement; } }

  /// <summary>
  /// Each accessor passes its key literal straight to the element, so a key string must match the
  /// element's stored name exactly.
  /// </summary>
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

  [Category("Standard"),Description("HeightInInches")]
  public double HeightInInches {
    get {
      return cElement.GetValueDouble("HeightInInches");
    }
    set {
      cElement.SetValue("HeightInInches",value);
    }
  }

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

  [Category("Standard"),Description("MomentCapacity")]
  public double MomentCapacity {
    get {
      return cElement.GetValueDouble("MomentCapacity");
    }
    set {
      cElement.SetValue("MomentCapacity",value);
    }
  }

  [Category("Standard"),Description("BucklingCapacity")]
  public double BucklingCapacity {
    get {
      return cElement.GetValueDouble("BucklingCapacity");
    }
    set {
      cElement.SetValue("BucklingCapacity",value);
    }
  }
}


} // namespace
