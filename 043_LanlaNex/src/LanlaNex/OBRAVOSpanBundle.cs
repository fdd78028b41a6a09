/*
 * Models a cable bundle: a messenger span whose child spans are the cables lashed or held to it.
 * It registers the bundle's schema on top of the base span schema and works out the bundle's
 * weight, tension forces, envelope geometry and labels. The geometry properties (cross sections,
 * bounding and total circle radii) are cached in NaN-initialized fields until ClearCachedValues
 * resets them. ConstrainCoordinates pins child spans to the messenger and copies its span
 * distance, sag and end-height values to them. FillElementInfo combines these values with pole
 * load results into one report row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using static LanlaNex.ReportItems;
using LanteRio;

using ZedGraph;

namespace LanlaNex
{
  /// <summary>
  /// Only direct children of type OBRAVOSpan count as bundled cables in the sums and envelopes
  /// below; the messenger's own attributes always count as the first member.
  /// </summary>
  public class PPLSpanBundle : OBRAVOSpan
  {
    /// <summary>
    /// Used as the object name in BuildSchema, as the key under which the object is added to
    /// pModel.cObjects, and as the value returned by GetSchemaKey.
    /// </summary>
    public static string SchemaKey = "SpanBundle";

    public static bool cShowClearanceInBundleWarning = true;

    /// <summary>
    /// Geometry choices decoded from the "BundleIceMode" and "BundleWindMode" attributes by
    /// DecodeMode.
    /// </summary>
    public enum WINDICE_MODE : int { INDIVIDUAL, MIN_CIRCLE, CONVEX_HULL, CONCAVE_HULL }
    /// <summary>
    /// Cache fields for the geometry properties below; NaN means not yet computed, and
    /// ClearCachedValues puts all four back to NaN.
    /// </summary>
    double cBundleVerticalCrossSection = double.NaN;
    double cBundleHorizontalCrossSection = double.NaN;
    double cBundleTotalCircleRadius = double.NaN;
    double cBundleBoundingCircleRadius = double.NaN;


    /// <summary>
    /// The base constructor's legal children are cleared, so only spans, clearances, notes and
    /// linked URIs can be nested under a bundle.
    /// </summary>
    public PPLSpanBundle(OBRAVOSchema pSchema) : base(pSchema)
    {
      LegalChildren_Clear();
      LegalChildren_Add(typeof(OBRAVOSpan));
      LegalChildren_Add(typeof(OBRAVOClearance));
      LegalChildren_Add(typeof(OBRAVONotes));
      LegalChildren_Add(typeof(OBRAVOLinkedURI));
    }

    //because OBRAVOSpan exists in the collection of OBRAVOSpan, OBRAVOSpanBundle, make sure we decode properly while loading bundles
    public override string GetSchemaKey()
    {
      // Returns the bundle key rather than the span key, so a saved bundle is decoded as a bundle
      // and not as a plain span.
      return SchemaKey;
    }


    //set to overcapacity if tension is beyond the capacity threshold of rated strength
    public bool OverCapacity
    {
      get
      {
        // Stays false when RatedStrength is zero or negative, so a messenger with no rated
        // strength is never flagged.
        bool overcap = false;

        double ratedtension = GetValueDouble("RatedStrength");
        if (ratedtension > 0)
        {
          //special case for gos
          if (cApplyGO95CableTensionDeduction)
          {
            // Clamped at zero so a deduction larger than the rating does not give a negative
            // strength.
            ratedtension = Math.Max(0, ratedtension - cGO95CableTensionDeduction);
          }

          // cMaxAppliedTension is the largest raw horizontal tension recorded by
          // BuildForceSummary. For example, a rating of 10000 with a threshold of 0.6 flags the
          // bundle once a tension of 6000 or more has been recorded.
          if (cMaxAppliedTension >= ratedtension * gSpanCapacityThreshold)
            overcap = true;
        }


        return overcap;

      }
    }

    public override int ImageIndex(OBRAVOMain pOBRAVOMain, DISPLAY_NAME_MODE pMode)
    {
      if (OverCapacity)
      {
        // The icon is re-evaluated on each call from OverCapacity, so it changes once a larger
        // tension has been recorded.
        return (int)NodeImageIndex.SPANBUNDLE_OVERCAPACITY;
      }
      else
      {
        return (int)NodeImageIndex.SPANBUNDLE;
      }
    }



    public static void BuildSchema(OBRAVOGridModel pModel)
    {
      // Starts from the full span schema from OBRAVOSpan.DoBuildSchema, then changes defaults,
      // adds three bundle attributes and hides or renames span attributes.
      OBRAVOGridModel.Object o = new OBRAVOGridModel.Object();
      o.cObjectName = SchemaKey;
      o.cLabelColor = System.Drawing.Color.Khaki;
      OBRAVOGridModel.Attribute a = null;

      OBRAVOSpan.DoBuildSchema(o);

      string iceWindGroup = "Bundle Ice/Wind";
      // The index is rebuilt after the base attributes are added and before the name lookups that
      // follow; it is rebuilt again at the later lookup block.
      o.RebuildIndex();
      //type set to bundle
      OBRAVOGridModel.Attribute attrBefore = o.GetAttrByName("Type");
      OBRAVOMain.DebugAssert(attrBefore != null);
      attrBefore.cDefaultValue = "Bundle";



      // Each AddAttrDef call receives the attribute returned by the previous step, so
      // Construction, BundleIceMode and BundleWindMode are chained starting from Type.
      attrBefore = o.AddAttrDef(attrBefore, "Construction", "Bundle Construction", OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED, (int)OBRAVOGridModel.Attribute.DISPLAY_UNITS.dimensionless);
      attrBefore.cAttrType = OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED;
      attrBefore.DisplayedName = "Bundle Type";
      attrBefore.AddEnumValue("Overlashed");
      attrBefore.AddEnumValue("Spacers");
      attrBefore.AddEnumValue("Bonded");
      attrBefore.AddEnumValue("Twist/Braid");
      attrBefore.AddEnumValue("Wrapped");
      attrBefore.AddEnumValue("Other");
      attrBefore.cDefaultValue = "Overlashed";


      // These enum strings must match the case labels in DecodeMode exactly; any other text
      // decodes to INDIVIDUAL.
      attrBefore = o.AddAttrDef(attrBefore, "BundleIceMode", "Geometry for ice accumulation", OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED, (int)OBRAVOGridModel.Attribute.DISPLAY_UNITS.dimensionless);
      attrBefore.DisplayedName = "Bundle Ice Mode";
      attrBefore.AddEnumValue("Individual");
      attrBefore.AddEnumValue("Min Circle");
      attrBefore.AddEnumValue("Convex Hull");
      attrBefore.AddEnumValue("Concave Hull");
      attrBefore.cDefaultValue = "Individual";
      attrBefore.cGroup = iceWindGroup;

      attrBefore = o.AddAttrDef(attrBefore, "BundleWindMode", "Geometry for wind area", OBRAVOGridModel.Attribute.ATTR_TYPE.ENUMERATED, (int)OBRAVOGridModel.Attribute.DISPLAY_UNITS.dimensionless);
      attrBefore.DisplayedName = "Bundle Wind Mode";
      attrBefore.AddEnumValue("Individual");
      attrBefore.AddEnumValue("Min Circle");
      attrBefore.AddEnumValue("Convex Hull");
      attrBefore.AddEnumValue("Concave Hull");
      attrBefore.cDefaultValue = "Individual";
      attrBefore.cGroup = iceWindGroup;



      o.RebuildIndex();
      a = o.GetAttrByName("SpanType");

      // Asserts that SpanType is not in cOverlashedAttrsToHide before this code sets its
      // visibility directly.
      OBRAVOMain.DebugAssert(!cOverlashedAttrsToHide.Contains(a.cAttrName));

      a.cVisible = false;  //we prefer bundle over spanbundle
      a.cDefaultValue = "Span Bundle";


      //rename messenger attributes
      a = o.GetAttrByName("ConductorDiameter");
      // The messenger diameter defaults to half an inch and cannot be negative; it feeds the
      // bundle envelope and the Circle built for the messenger.
      a.cDefaultValue = "0.5";
      a.cUnsigned = true;
      a.DisplayedName = "Msgr Diam (in)";


      a = o.GetAttrByName("PoundsPerInch");
      // Each of these prefixes the inherited displayed name rather than replacing it, so the base
      // wording stays and only "Msgr " is added.
      a.DisplayedName="Msgr " + a.DisplayedName;

      a = o.GetAttrByName("RatedStrength");
      a.DisplayedName = "Msgr " + a.DisplayedName;

      a = o.GetAttrByName("ModulusOfElasticity");
      a.DisplayedName = "Msgr " + a.DisplayedName;

      a = o.GetAttrByName("PercentSolid");
      a.DisplayedName = "Msgr " + a.DisplayedName;

      a = o.GetAttrByName("ThermalCoefficient");
      a.DisplayedName = "Msgr " + a.DisplayedName;

      a = o.GetAttrByName("CreepCoefficient");
      a.DisplayedName = "Msgr " + a.DisplayedName;



      // The inline box attributes are hidden on the bundle, each after the same assert that it is
      // not in cOverlashedAttrsToHide.
      a = o.GetAttrByName("HasInlineBox");
      OBRAVOMain.DebugAssert(!cOverlashedAttrsToHide.Contains(a.cAttrName));
      a.cVisible = false;  //we hide box entry

      a = o.GetAttrByName("BoxOffset");
      OBRAVOMain.DebugAssert(!cOverlashedAttrsToHide.Contains(a.cAttrName));
      a.cVisible = false;  //we hide box

      a = o.GetAttrByName("BoxLength");
      OBRAVOMain.DebugAssert(!cOverlashedAttrsToHide.Contains(a.cAttrName));
      a.cVisible = false;  //we hide box

      a = o.GetAttrByName("BoxDiameter");
      OBRAVOMain.DebugAssert(!cOverlashedAttrsToHide.Contains(a.cAttrName));
      a.cVisible = false;  //we hide box

      a = o.GetAttrByName("BoxWeight");
      OBRAVOMain.DebugAssert(!cOverlashedAttrsToHide.Contains(a.cAttrName));
      a.cVisible = false;  //we hide box

      a = o.GetAttrByName("Modifier"); //dead parameter
      a.cVisible = false;

      o.RemoveAttrGroupLabel("Junction");

      // Adds the finished object to the model under SchemaKey.
      pModel.cObjects.Add(SchemaKey, o);

    }

    /// <summary>
    /// Sums pounds per inch for the messenger and each direct child span, for example 0.02 + 0.03 +
    /// 0.01 = 0.06; spans nested deeper are not counted.
    /// </summary>
    public double BundleWeightPerInch()
    {
      double weight = GetValueDouble(OBRAVOSpan.kPoundsPerInch);
      foreach (OBRAVOElement child in Children)
      {
        if (child is OBRAVOSpan)
        {
          weight += child.GetValueDouble(OBRAVOSpan.kPoundsPerInch);

        }
      }
      return weight;
    }

    public override ForceSummary BuildForceSummary(LoadAnalysisConstants pLAC, FORCE_SUMMARY_MODE pMode)
    {
      // The base summary is built first, and only its tension component is set or adjusted below.
      ForceSummary summary = DoBuildForceSummary(pLAC, pMode, false);

      double tensionscalefactor = 1.0;

      //if the parent is a tap and the grandparent is a span, scale the bundle tension by distance
      if (Parent is OBRAVOTap)
      {
        OBRAVOTap lTap = (OBRAVOTap)Parent;
        if (lTap.Parent is OBRAVOSpan)
        {
          OBRAVOSpan parentspan = (OBRAVOSpan)lTap.Parent;
          double offsetinches = lTap.GetValueDouble(OBRAVOElement.kOffsetInches);
          double distanceFromFirst = parentspan.GetValueDouble(OBRAVOSpan.kSpanDistanceInInches);
          // Scales tension by the share of the parent span left beyond the tap, for example a 1200
          // inch span with the tap at 300 inches gives (1200 - 300) / 1200 = 0.75.
          tensionscalefactor = (distanceFromFirst - offsetinches) / distanceFromFirst;
        }
      }




      double coordinateA = GetRealWorldCoordinateA();
      double spanDistanceInInches = GetValueDouble(OBRAVOSpan.kSpanDistanceInInches);

      double verticalforce = 0;
      double horizontalforce = 0;
      double endHeightChangeInQuarterInches = GetValueDouble(kSpanEndHeightDelta);
      double cosTheta = 0;
      // Every applied horizontal force is the computed tension times this load factor times
      // tensionscalefactor, for example 2000 * 1.5 * 0.75 = 2250.
      double tensionairforcemultiplier = pLAC.GetAppliedWireTensionOLF();


      string tensiontype = GetValueString("Tension Type");
      // Each case sets horizontalforce, the raw tension before the load factor and scale factor;
      // the Table case leaves applying it to the shared call after the switch.
      switch (tensiontype)
      {
        case "Static":
          horizontalforce = GetValueDouble("Tension");
          summary.cTensionLoadComponent.SetHorizontalForce(coordinateA, horizontalforce * tensionairforcemultiplier * tensionscalefactor, tensionairforcemultiplier);
          break;
        case "Manual":
          horizontalforce = GetValueDouble("Tension");
          summary.cTensionLoadComponent.SetHorizontalForce(coordinateA, horizontalforce * tensionairforcemultiplier * tensionscalefactor, tensionairforcemultiplier);
          break;
        case "Slack":
          horizontalforce = GetValueDouble(OBRAVOSpan.kSlackTension);
          summary.cTensionLoadComponent.SetHorizontalForce(coordinateA, horizontalforce * tensionairforcemultiplier * tensionscalefactor, tensionairforcemultiplier);
          break;
        case "Sag to Tension":
        case "Sag Table":
          try
          {
            if (tensiontype == "Sag Table")
            {
              // The table case first sets the sag from the table, then solves for tension the same
              // way as "Sag to Tension".
              SetSagFromTable();
            }

            LanteRioEngine engine = new LanteRioEngine();
            engine.cCatenarySpan = new LanteRio.SpanWrapper(this, pLAC, false);
            engine.SagToTensionCalculation(LanteRioEngine.MODE.LOADING);
            // The minimum-temperature catenary's horizontal tension H is taken as the span
            // tension.
            horizontalforce = engine.cMinTempCatenary.H;
          }
          catch (Exception except)
          {
            OBRAVOMain.LogException(except);
            // If the catenary solution throws, the exception is logged and the stored Tension
            // attribute is used instead.
            horizontalforce = GetValueDouble("Tension");
          }
          summary.cTensionLoadComponent.SetHorizontalForce(coordinateA, horizontalforce * tensionairforcemultiplier * tensionscalefactor, tensionairforcemultiplier);
          break;
        case "Table":
          try
          {
            TableDataPairEdit.DataPairSet tpairs = new TableDataPairEdit.DataPairSet();
            // Units are set on static fields of the pair type before parsing, so positions are
            // read as inches and values as pounds.
            TableDataPairEdit.DataPairSet.TableValuePair.gPositionUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            TableDataPairEdit.DataPairSet.TableValuePair.gValueUnits = OBRAVOGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
            tpairs.ParseTokens(GetValueAndConvertToString(OBRAVOSpan.kTensionTable));
            double span = GetValueDouble(OBRAVOSpan.kSpanDistanceInInches);
            // The tension is read from the table at this span's own distance.
            horizontalforce = tpairs.GetValueAtPositionInInches(span);
          }
          catch
          {
            OBRAVOMain.DebugFail("Error computing tension");
            horizontalforce = GetValueDouble("Tension");
          }
          break;
        case "Tension to Sag":
          try
          {
            LanteRioEngine engine = new LanteRioEngine();
            engine.cCatenarySpan = new LanteRio.SpanWrapper(this, pLAC, false);
            engine.TensionToSagCalculation(LanteRioEngine.MODE.LOADING);
            horizontalforce = engine.cMinTempCatenary.H;
          }
          catch
          {
            // Unlike the sag cases, a failure here falls back to the stored Tension without
            // logging.
            horizontalforce = GetValueDouble("Tension");
          }
          summary.cTensionLoadComponent.SetHorizontalForce(coordinateA, horizontalforce * tensionairforcemultiplier * tensionscalefactor, tensionairforcemultiplier);
          break;
        default:
          horizontalforce = GetValueDouble("Tension");
          summary.cTensionLoadComponent.SetHorizontalForce(coordinateA, horizontalforce * tensionairforcemultiplier * tensionscalefactor, tensionairforcemultiplier);
          break;
      };

      // cMaxAppliedTension only ever grows across load cases; it holds the raw tension, without
      // load factor or scale, which OverCapacity compares to the rated strength.
      if (horizontalforce > cMaxAppliedTension)
      {
        cMaxAppliedTension = horizontalforce;
      }
      // The wind angle is converted to degrees and truncated to an int to form the dictionary
      // key, as in PPLSpan. Angles that truncate to the same integer share one slot, and the last
      // call for that slot wins. For example, 0.5 gives 28.6, which truncates to 28.
      int angleIndex = (int)(pLAC.cWindAngle * 180.0 / Math.PI);
      if (cTensionAppliedAtWindAngle.ContainsKey(angleIndex))
      {
        cTensionAppliedAtWindAngle[angleIndex] = horizontalforce;
      }
      else
      {
        cTensionAppliedAtWindAngle.Add(angleIndex, horizontalforce);
      }

      // Applies the final horizontalforce for every tension type, including Table, which sets no
      // force inside the switch.
      summary.cTensionLoadComponent.SetHorizontalForce(coordinateA, horizontalforce * tensionairforcemultiplier * tensionscalefactor, tensionairforcemultiplier);



      // The vertical split runs only when the end-height delta rounds to a nonzero value;
      // Math.Round uses banker's rounding, so 0.4 and 0.5 both give 0 and leave the tension purely
      // horizontal.
      if (Math.Round(endHeightChangeInQuarterInches) != 0)
      {

        double theta = LoadComponent.GetVectorAngle(Math.Abs(spanDistanceInInches), -endHeightChangeInQuarterInches, 0, 0);
        OBRAVOMain.DebugAssert(theta >= 0 && theta <= Math.PI);
        cosTheta = Math.Cos(theta);
        // The vertical part is H times cos(theta), scaled by tensionscalefactor but not by the
        // load factor, which is passed separately.
        verticalforce = horizontalforce * cosTheta;
        summary.cTensionLoadComponent.SetForceVertical(verticalforce * tensionscalefactor, tensionairforcemultiplier);
        //adjust the horizontal force by the sine of the angle
        double sin30 = Math.Abs(Math.Sin(theta));
        // The horizontal axis components already set are scaled down by |sin(theta)|, so a level
        // span (theta near 90 degrees) keeps almost all of its horizontal force.
        summary.cTensionLoadComponent.cForceAxisA *= sin30;
        summary.cTensionLoadComponent.cForceAxisB *= sin30;
      }


      return summary;


    }

    public WINDICE_MODE WindMode
    {
      get
      {
        // Both mode properties read their attribute on each call and are not cached.
        return DecodeMode(GetValueString("BundleWindMode"));
      }
    }
    public WINDICE_MODE IceMode
    {
      get
      {
        return DecodeMode(GetValueString("BundleIceMode"));
      }
    }

    WINDICE_MODE DecodeMode(string smode)
    {
      switch (smode)
      {
        // Any string other than these three, including an empty one, falls to INDIVIDUAL.
        case "Min Circle": return WINDICE_MODE.MIN_CIRCLE;
        case "Convex Hull": return WINDICE_MODE.CONVEX_HULL;
        case "Concave Hull": return WINDICE_MODE.CONCAVE_HULL;
        case "Individual":
        default: return WINDICE_MODE.INDIVIDUAL;
      }


    }


    /// <summary>
    /// A cross-section circle in the plane across the span, used to build the bundle envelope; Y
    /// grows downward, so Top is Y minus Radius.
    /// </summary>
    public class Circle
    {
      public double Radius, X, Y;
      public int cIndex = -1;
      public Circle(double pX, double pY, double pRadius)
      {
        X = pX;
        Y = pY;
        Radius = pRadius;
      }

      public Circle(Circle pCircle)
      {
        X = pCircle.X;
        Y = pCircle.Y;
        Radius = pCircle.Radius;
      }

      public Circle(OBRAVOSpan pSpan)
      {
        // The radius is half the span's conductor diameter.
        Radius = pSpan.GetValueDouble(OBRAVOSpan.kConductorDiameter) / 2.0;
        //Adjust the center to the offset
        if (pSpan is OBRAVOSpanBundle)
        {
          //the bundle handles building the envelope itself
          X = 0.0;
          Y = 0.0;

        }
        else
        {
          // The vertical offset is negated into Y, and the horizontal offset is used as X.
          Y = -pSpan.GetValueDouble(OBRAVOSpan.kVerticalOffset);
          X = pSpan.GetValueDouble(OBRAVOSpan.kHorizontalOffset);
        }

      }



      public bool Contains(Circle pCircle)
      {
        bool result = false;
        double dist = Math.Sqrt(Math.Pow(X - pCircle.X, 2) + Math.Pow(Y - pCircle.Y, 2));
        // Strict containment: the inner circle must lie fully inside without touching. An outer
        // circle of radius 2 at the origin contains a circle of radius 1 at (0.5, 0), since 0.5 +
        // 1 = 1.5 < 2.
        if (dist + pCircle.Radius < Radius)
        {
          result = true;
        }

        return result;
      }

      public double Left { get { return X - Radius; } }
      public double Right { get { return X + Radius; } }
      public double Top { get { return Y - Radius; } }
      public double Bottom { get { return Y + Radius; } }

    }


    /// <summary>
    /// Finds an approximate smallest circle enclosing the messenger and all child span circles by a
    /// grid search that is refined repeatedly. It is recomputed on every access;
    /// BundleBoundingCircleRadius caches its radius.
    /// </summary>
    public Circle MinimumBoundingCircle
    {
      get
      {
        List<Circle> circles = new List<Circle>();
        circles.Add(new Circle(this));


        foreach (OBRAVOElement child in Children)
        {
          if (child is OBRAVOSpan)
          {
            circles.Add(new Circle((OBRAVOSpan)child));
          }
        }

        // Start values are large sentinels, so the first circle always replaces them.
        double left = 99999999;
        double right = -99999999;
        double top = 99999999;
        double bottom = -99999999;

        foreach (Circle circ in circles)
        {
          if (circ.Right > right)
            right = circ.Right;
          if (circ.Left < left)
            left = circ.Left;
          if (circ.Bottom > bottom)
            bottom = circ.Bottom;
          if (circ.Top < top)
            top = circ.Top;
        }


        // The grid steps start at one eighth of the box width and height and keep these values
        // even after the search area is widened below.
        double stepx = (right - left) / 8;
        double stepy = (bottom - top) / 8;

        double centerX = (left + right) / 2;
        double centerY = (top + bottom) / 2;

        // The starting best circle is centered on the box and has half the box diagonal as its
        // radius, so it encloses every circle. For a box from 0 to 4 by 0 to 2, the center is (2,
        // 1) and the radius is sqrt(5), about 2.236.
        Circle bestcircle = new Circle(centerX, centerY, Math.Sqrt(Math.Pow(centerX - left, 2) + Math.Pow(centerY - top, 2)));

        // The first search area is widened to a square of side twice that radius around the box
        // center.
        left = centerX - bestcircle.Radius;
        right = centerX + bestcircle.Radius;
        top = centerY - bestcircle.Radius;
        bottom = centerY + bestcircle.Radius;

        Circle testcircle = new Circle(bestcircle);

        bool tryagain = true;
        while (tryagain)
        {
          // The extra 0.1 lets the last grid point count despite floating-point drift from
          // repeated addition; with small steps it can also add a few points past the edge.
          for (testcircle.X = left; testcircle.X <= right + 0.1; testcircle.X += stepx)
          {

            for (testcircle.Y = top; testcircle.Y <= bottom + 0.1; testcircle.Y += stepy)
            {
              // For each candidate center, the radius needed is the largest center distance plus
              // member radius over all circles.
              testcircle.Radius = 0;


              foreach (Circle circ in circles)
              {
                double radius = Math.Sqrt(Math.Pow(circ.X - testcircle.X, 2) + Math.Pow(circ.Y - testcircle.Y, 2)) + circ.Radius;
                //make sure this circle contains the whole circle
                if (radius > testcircle.Radius)
                  testcircle.Radius = radius;
                // Stops checking members once this center already needs at least the best radius
                // found, since it cannot win.
                if (testcircle.Radius >= bestcircle.Radius)
                  break;
              }




              if (testcircle.Radius < bestcircle.Radius)
              {
                bestcircle.Radius = testcircle.Radius;
                bestcircle.X = testcircle.X;
                bestcircle.Y = testcircle.Y;

              }
            }
          }


          // The next pass searches one old step either side of the best center with half the step.
          // A box 8 inches wide starts at step 1 and runs passes at 1, 0.5, 0.25, 0.125, 0.0625
          // and 0.03125.
          left = bestcircle.X - stepx;
          right = bestcircle.X + stepx;
          top = bestcircle.Y - stepy;
          bottom = bestcircle.Y + stepy;
          stepx /= 2;
          stepy /= 2;

          // The search ends only when both steps are 0.025 or less.
          tryagain = Math.Abs(stepx) > 0.025 || Math.Abs(stepy) > 0.025;
        }

        return bestcircle;
      }
    }



    public double BundleVerticalCrossSection
    {
      get
      {
        // Returns the cached value until ClearCachedValues resets it; a later change of WindMode
        // is not seen until then.
        if (!double.IsNaN(cBundleVerticalCrossSection))
        {
          return cBundleVerticalCrossSection;
        }
        if (WindMode == WINDICE_MODE.MIN_CIRCLE)
        {
          // In MIN_CIRCLE wind mode, the height is the bounding circle diameter.
          cBundleVerticalCrossSection = BundleBoundingCircleRadius * 2;
          return cBundleVerticalCrossSection;
        }

        double lowestY = 0;
        double highestY = 0;

        double conductordiameter = GetValueDouble(kConductorDiameter);
        // Otherwise, the extent starts with the messenger centered at zero and grows to cover each
        // child span. Messenger 0.5 and a child of diameter 1.0 at offset 2 give a span from -0.25
        // to 2.5, so the height is 2.75.
        lowestY = -conductordiameter / 2; //conductor center is zero
        highestY = conductordiameter / 2;//conductor center is zero

        foreach (OBRAVOElement child in Children)
        {
          if (child is OBRAVOSpan)
          {
            conductordiameter = child.GetValueDouble(kConductorDiameter);
            double spanoffset = child.GetValueDouble(kVerticalOffset);
            lowestY = Math.Min(lowestY, spanoffset - conductordiameter / 2);
            highestY = Math.Max(highestY, spanoffset + conductordiameter / 2);
          }
        }

        cBundleVerticalCrossSection = highestY - lowestY;
        return cBundleVerticalCrossSection;
      }
    }


    public double BundleHorizontalCrossSection
    {
      get
      {
        // Same caching as the vertical section, but it always uses the member extents and ignores
        // WindMode.
        if (!double.IsNaN(cBundleHorizontalCrossSection))
        {
          return cBundleHorizontalCrossSection;
        }

        double lowestX = 0.0;
        double highestX = 0.0;

        double conductordiameter = GetValueDouble(kConductorDiameter);
        lowestX = -conductordiameter / 2; //conductor center is zero
        highestX = conductordiameter / 2;//conductor center is zero

        foreach (OBRAVOElement child in Children)
        {
          if (child is OBRAVOSpan)
          {

            conductordiameter = child.GetValueDouble(kConductorDiameter);
            double spanoffset = child.GetValueDouble(kHorizontalOffset);
            lowestX = Math.Min(lowestX, spanoffset - conductordiameter / 2);
            highestX = Math.Max(highestX, spanoffset + conductordiameter / 2);
          }
        }
        cBundleHorizontalCrossSection = highestX - lowestX;
        return cBundleHorizontalCrossSection;
      }
    }


    public override void ClearCachedValues()
    {
      // Resets all four bundle caches to NaN before the base clears its own, so the next read of
      // each property recomputes it.
      cBundleBoundingCircleRadius = double.NaN;
      cBundleTotalCircleRadius = double.NaN;
      cBundleVerticalCrossSection = double.NaN;
      cBundleHorizontalCrossSection = double.NaN;

      base.ClearCachedValues();
    }



    public double BundleTotalCircleRadius
    {
      get
      {
        if (!double.IsNaN(cBundleTotalCircleRadius))
        {
          return cBundleTotalCircleRadius;
        }
        // Sums each member's circumference (diameter times pi) and turns the total back into a
        // radius. Diameters 0.5 and 1.0 give (0.5π + 1.0π) / π / 2 = 0.75.
        double totalarea = GetValueDouble(kConductorDiameter) * Math.PI;

        foreach (OBRAVOElement child in Children)
        {
          if (child is OBRAVOSpan)
          {
            totalarea += child.GetValueDouble(kConductorDiameter) * Math.PI;
          }
        }
        cBundleTotalCircleRadius = totalarea / Math.PI / 2;

        return cBundleTotalCircleRadius;
      }
    }



    public double BundleBoundingCircleRadius
    {
      get
      {
        if (!double.IsNaN(cBundleBoundingCircleRadius))
        {
          return cBundleBoundingCircleRadius;
        }
        // Runs the full grid search once and then serves the cached radius until it is cleared.
        Circle minCircle = MinimumBoundingCircle;
        cBundleBoundingCircleRadius = minCircle.Radius;

        return cBundleBoundingCircleRadius;
      }

    }



    public double BundleBoundingHullEffectiveRadius
    {
      get
      {
        // Averages the height and width and halves the result to get a radius. A height of 2.75
        // and a width of 1 give 3.75 / 4 = 0.9375.
        return (BundleVerticalCrossSection + BundleHorizontalCrossSection) / 4.0;
      }
    }



    public int TotalSpansInBundle
    {
      get
      {
        // Starts at 1 for the messenger, then adds one for each direct child span.
        int bundletotal = 1;
        foreach (OBRAVOElement child in Children)
        {
          if (child is OBRAVOSpan)
          {
            bundletotal += 1;
          }
        }
        return bundletotal;
      }
    }


    //display diameter in synth name
    public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
    {
      // Diameters of 0.01 or less are left out of the name.
      double msgrDiam = GetValueDouble(kConductorDiameter);
      string msgrDiamDesc = string.Empty;
      string lengthDesc = string.Empty;
      if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
      {
        // The length is truncated to whole meters or feet, for example 1250 inches is 104.17 feet
        // and shows as 104'.
        lengthDesc = ((int)OBRAVOGridModel.Attribute.FeetToMeters(GetValueDouble(OBRAVOSpan.kSpanDistanceInInches) / 12)).ToString() + "m";
        if (msgrDiam > 0.01)
        {
          msgrDiamDesc = "  Msgr:" + OBRAVOGridModel.Attribute.InchesToMillimeters(msgrDiam).ToString("0.000") + "mm";
        }
      }
      else
      {
        lengthDesc = ((int)(GetValueDouble(OBRAVOSpan.kSpanDistanceInInches) / 12)).ToString() + "'";
        if (msgrDiam > 0.01)
        {
          msgrDiamDesc = "  Msgr:" + msgrDiam.ToString("0.000") + "\"";
        }
      }

      if (pMode == DISPLAY_NAME_MODE.DIFF)
      {
        // DIFF mode shows only the type and messenger diameter, with no angle, length or offsets.
        return GetValueAndConvertToString(kType) + msgrDiamDesc;
      }

      int degreesOff = 0;
      if (Parent != null)
      {
        // The lead angle is rounded to whole degrees and wrapped into 0 to 359, for example -π/2
        // gives -90, which becomes 270.
        degreesOff = (int)Math.Round(GetRealWorldCoordinateA() * 180 / Math.PI);
        while (degreesOff < 0)
          degreesOff += 360;
        while (degreesOff >= 360)
          degreesOff -= 360;
      }

      if (OBRAVOGridModel.Attribute.UnitsConvention == OBRAVOGridModel.Attribute.UNITS_CONVENTION.METRIC)
      {
        lengthDesc = ((int)OBRAVOGridModel.Attribute.FeetToMeters(GetValueDouble(OBRAVOSpan.kSpanDistanceInInches) / 12)).ToString() + "m";
        if (msgrDiam > 0.01)
        {
          msgrDiamDesc = "  Msgr:" + OBRAVOGridModel.Attribute.InchesToMillimeters(msgrDiam).ToString("0.000") + "mm";
        }
      }
      else
      {
        lengthDesc = ((int)(GetValueDouble(OBRAVOSpan.kSpanDistanceInInches) / 12)).ToString() + "'";
        if (msgrDiam > 0.01)
        {
          msgrDiamDesc = "  Msgr:" + msgrDiam.ToString("0.000") + "\"";
        }
      }

      string longername = GetValueAndConvertToString(kType) + " " + degreesOff.ToString() + "° " + lengthDesc + msgrDiamDesc;

      //notify user of any horizontal or vertical offsets
      double hoff = GetValueDouble("HorizontalOffset");
      double voff = GetValueDouble("VerticalOffset");
      // Offsets are appended only when their magnitude exceeds 0.01, at one decimal place.
      if (Math.Abs(hoff) > 0.01)
      {
        longername += " " + "Hoff=" + hoff.ToString("0.0");
      }
      if (Math.Abs(voff) > 0.01)
      {
        longername += " " + "Voff=" + voff.ToString("0.0");
      }

      return longername;

    }


    public override bool ConstrainCoordinates(string pPrimaryAttribute)
    {
      try
      {
        // The base constraint runs first, and its result is what gets returned.
        bool changed = base.ConstrainCoordinates(pPrimaryAttribute);

        foreach (OBRAVOElement child in Children)
        {
          if (child is OBRAVOSpan)
          {
            // Child spans have their A, X and Z coordinates zeroed.
            child.CoordinateA = 0;//= inherit from parent
            child.CoordinateX = 0;
            child.CoordinateZ = 0;
          }
        }

        // The messenger's sag, span distance and end-height delta are then copied onto every child
        // span.
        TransferToBundledSpans(kMidspanDeflection);
        TransferToBundledSpans(kSpanDistanceInInches);
        TransferToBundledSpans(kSpanEndHeightDelta);

        return changed;
      }
      catch
      {
        // Any exception during the constraint or the copying returns false, even if the base call
        // already changed something.
        return false;
      }
    }
    /// <summary>
    /// a few attributes are sent to each bundle for 3d drawing
    /// </summary>
    /// <param name="pAttrName"></param>
    void TransferToBundledSpans(string pAttrName)
    {
      // Each child span gets the value read here as a double, through SetValue.
      double val = GetValueDouble(pAttrName);
      foreach (OBRAVOElement child in Children)
      {
        if (child is OBRAVOSpan)
        {
          child.SetValue(pAttrName, val);
        }
      }

    }


    public override void AddMesh3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
    {
      // Draws the bundle only as the base span does; child spans are not added here.
      base.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);

    }


    public override void AddLabels3D(System.Windows.Media.Media3D.Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
    {
      // The label is skipped when the element is filtered out, when its height lies outside the
      // side-view filter range, or when its angle is outside the top-view filter window.
      if (!FilterShow)
        return;
      OBRAVOMeshHelper mh = new OBRAVOMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);

      Point3D wirelocation = GetRealWorldSpanOrigin();

      if (PoleSideView.gHeightFilteringEnabled)
      {
        if (wirelocation.Y < PoleSideView.gFilterMin || wirelocation.Y > PoleSideView.gFilterMax)
          return;
      }


      double coordinate = GetRealWorldCoordinateA();

      if (PoleTopView.gAngleFilteringEnabled && OBRAVOPole.AbsoluteAngleDifference(coordinate, PoleTopView.gFilterAngle) > PoleTopView.gFilterRange / 2)
        return;


      //orient the label so it faces the direction of view
      double rotdir = coordinate - Math.PI / 2; //the plane of the label is rotated 90 degrees from span
      // The label's normal points along the span direction rotated by 90 degrees, which faces the
      // viewer.
      double zlo = Math.Sin(rotdir);
      double xlo = Math.Cos(rotdir);


      // The transformed location is taken before the label is moved out, so its Y, the wire
      // height, is what TextLabel receives.
      Point3D loc2 = mh.Transform(wirelocation);
      //move the label out 135 inches in the direction of look
      wirelocation.X += xlo * 135;
      wirelocation.Z += zlo * 135;
      System.Windows.Media.Brush labelbrush = System.Windows.Media.Brushes.Yellow;

      pGroup.Children.Add(mh.TextLabel(DisplayedLabel(DISPLAY_NAME_MODE.INVENTORY), labelbrush, true, 8, wirelocation, new System.Windows.Media.Media3D.Vector3D(xlo, 0, zlo), new System.Windows.Media.Media3D.Vector3D(0, 1, 0), loc2.Y));

    }



    public override bool FillElementInfo(ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
    {
      if (pElementInfo == null || pPoleLoadInfo == null)
      {
        // Returns false without filling anything if either argument is null.
        return false;
      }

      SetAS7000info(pElementInfo);

      //all spans are comm
      pElementInfo.Description = GetValueString(kType);
      // The row defaults to Comm and becomes Power if any direct child span is Primary, Secondary,
      // Service, Sub-Transmission or Neutral.
      pElementInfo.Type = "Comm";

      //figure out if any children are primary or other
      foreach (OBRAVOElement child in Children)
      {
        if (child is OBRAVOSpan)
        {
          string cspantype = child.GetValueString("SpanType");
          if (cspantype == "Primary" || cspantype == "Secondary" || cspantype == "Service" || cspantype == "Sub-Transmission" || cspantype == "Neutral")
          {
            pElementInfo.Type = "Power";
          }
        }
      }


      pElementInfo.SubType = GetValueString("Construction") + " Bundle";
      pElementInfo.Owner = GetValueString(kOwner);
      // The attach height is measured from the butt minus the bury depth, so it is relative to
      // ground.
      pElementInfo.AttachHeight = ReportingUnitsConversion.InchesAsFeetOrMeters(GetRealWorldHeightFromButt() - pPoleLoadInfo.cBuryDepthInInches);
      double midsag = GetValueDouble(kMidspanDeflection);
      pElementInfo.Sag = ReportingUnitsConversion.InchesAsFeetOrMeters(midsag);
      Point3D offset = GetRealWorldSpanOrigin();
      // The offset is the horizontal distance from the pole axis, the length of the origin's X and
      // Z components.
      pElementInfo.Offset = ReportingUnitsConversion.InchesOrCentimeters(Math.Sqrt(Math.Pow(offset.X, 2) + Math.Pow(offset.Z, 2)));
      pElementInfo.CableDiameter = ReportingUnitsConversion.InchesOrMillimeters(GetValueDouble(OBRAVOSpan.kConductorDiameter));
      pElementInfo.CableWeightPerUnitLength = ReportingUnitsConversion.PoundsPerInchAsPoundsPerFootOrKilogramsPerMeter(GetValueDouble(kPoundsPerInch));

      double spanonmeasurement = GetValueDouble(OBRAVOSpan.kSpanDistanceInInches);
      pElementInfo.CableLengthLead = ReportingUnitsConversion.InchesAsFeetOrMeters(spanonmeasurement);
      // The total length is the catenary length for the span distance and midspan sag, so it is
      // longer than the lead length whenever there is sag.
      pElementInfo.CableLengthTotal = ReportingUnitsConversion.InchesAsFeetOrMeters(CatenaryLength(spanonmeasurement, midsag));



      double coordinateA = GetRealWorldCoordinateA();

      pElementInfo.LeadAngle = coordinateA * 180 / Math.PI;
      pElementInfo.OtherEndHeight = pElementInfo.AttachHeight + ReportingUnitsConversion.InchesAsFeetOrMeters(GetValueDouble(OBRAVOSpan.kSpanEndHeightDelta));

      LanteRioEngine tension = GetSagsForClearanceAnalysis(pPoleLoadInfo.cLAC);
      if (tension != null)
      {
        pElementInfo.SagTensionType = GetValueString("Tension Type");
        // Catenary sags D are multiplied by 12 before conversion, so they are taken as feet and
        // reported as inches or centimeters.
        pElementInfo.SagMinimum = ReportingUnitsConversion.InchesOrCentimeters(tension.cMinTempCatenary.D * 12);
        pElementInfo.SagNominal = ReportingUnitsConversion.InchesOrCentimeters(tension.cNominalCatenary.D * 12);
        pElementInfo.SagMaximum = ReportingUnitsConversion.InchesOrCentimeters(tension.cMaxTempCatenary.D * 12);
      }

      double windangle = pPoleLoadInfo.MaximumCapacityUtilization().cWindAngle;
      // The reported tension is the one recorded for the wind angle of the load case with the
      // highest capacity utilization.
      pElementInfo.Tension = ReportingUnitsConversion.PoundsOrNewtons(TensionAppliedAtWindAngle(windangle));
      double loadangle = pPoleLoadInfo.MaximumCapacityUtilization().cLoadAngle;
      pElementInfo.ShapeFactor = WindDragCoefficient_or_NESCShapeFactor();

      List<ForceSummary> summaries = pPoleLoadInfo.GetForceSummariesForElement(this);

      // Vertical stress and load are added to whatever the row already holds.
      pElementInfo.VerticalStress += ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.VerticalStressPsi(summaries, 0));

      pElementInfo.VerticalLoad += ReportingUnitsConversion.PoundsOrNewtons(pPoleLoadInfo.VerticalLoadLbs(summaries));
      foreach (ForceSummary summary in summaries)
      {
        double offsetmoment = pPoleLoadInfo.ResolveToReportingAngle(summary.cOffsetBendingLoadComponent) * 1;
        // Gravity, tension and wind components are multiplied by the force height in feet to give
        // moments at ground line, while the offset moment is used as resolved.
        double leaningmoment = pPoleLoadInfo.ResolveToReportingAngle(summary.cGravityLoadComponent) * summary.cHeightOfActualForceAboveGLinInches / 12;
        double tensionmoment = pPoleLoadInfo.ResolveToReportingAngle(summary.cTensionLoadComponent) * summary.cHeightOfActualForceAboveGLinInches / 12;
        double windmoment = pPoleLoadInfo.ResolveToReportingAngle(summary.cWindLoadComponent) * summary.cHeightOfActualForceAboveGLinInches / 12;
        double sheardriven = pPoleLoadInfo.ResolveToReportingAngle(summary);
        pElementInfo.MomentFromLeaning += ReportingUnitsConversion.FootLbsOrNewtonMeters(leaningmoment);
        pElementInfo.MomentFromOffset += ReportingUnitsConversion.FootLbsOrNewtonMeters(offsetmoment);
        pElementInfo.MomentFromTension += ReportingUnitsConversion.FootLbsOrNewtonMeters(tensionmoment);
        pElementInfo.MomentFromWind += ReportingUnitsConversion.FootLbsOrNewtonMeters(windmoment);

        // The ground-line moment is the sum of the four moments for each summary, totaled over all
        // summaries for this element.
        pElementInfo.MomentSumAtGL += ReportingUnitsConversion.FootLbsOrNewtonMeters((tensionmoment + offsetmoment + leaningmoment + windmoment));

        pElementInfo.ShearLoad += ReportingUnitsConversion.PoundsOrNewtons(sheardriven);
      }

      pElementInfo.BendingStress = ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.ResolveToReportingAngle(pPoleLoadInfo.ComponentBendingStressPsiAtGL(this)));
      pElementInfo.TotalStress = pElementInfo.BendingStress + pElementInfo.VerticalStress;

      double basemoment = ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.MaximumCapacityUtilization().cMoment);
      // The percentages divide this element's share by the pole's total moment for the worst case,
      // its allowable ground-line bending stress and its ground-line moment capacity.
      pElementInfo.PercentAppliedMoment = 100 * (pElementInfo.MomentSumAtGL / basemoment);
      double bendingstressallow = ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.AllowableBendingStressPsiAtHeight(0));
      pElementInfo.PercentPoleStressCapacity = 100 * (pElementInfo.TotalStress / bendingstressallow);
      double basemomentcapacity = ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.BendingMomentCapacityAtHeight(0));
      pElementInfo.PercentPoleMomentCapacity = 100 * (pElementInfo.MomentSumAtGL / basemomentcapacity);

      return true;

    }





  }
}
