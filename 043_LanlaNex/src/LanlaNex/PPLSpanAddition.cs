/*
 * Models an attachment on a span (cut-out, splice, damper, aviation ball, perch stopper,
 * maintenance loop or other) as a grid element. It covers the element's attribute schema, its wind
 * and weight load, its 3D geometry and its report row. The "Type" attribute string is classified
 * by its first two letters into ADDITION_TYPE. That classification drives the wind-area formula,
 * the mesh shapes and colours, and which maintenance-loop attributes can be edited. Load,
 * placement and drawing code checks that the parent is a PPLSpan: "OffsetInches" becomes a share
 * of the span distance for loads and a point along the span for drawing. BuildSchema must register
 * the "SpanAddition" object before ReloadClearanceGroups can refill its "Group" choices.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PriteNex;
using LanlaNex;
using static LanlaNex.ReportItems;
using System.Windows.Media.Media3D;

namespace LanlaNex
{
    /// <summary>
    /// Span addition element
    /// </summary>
    public class PPLSpanAddition : PPLElement
    {
        /// <summary>
        /// This schema key is needed so that the same element can exist in multiple
        /// different grids (for normal, proposed, and previous).
        /// </summary>
        public static string SchemaKey = "SpanAddition";

        /// <summary>
        /// The clearance table whose groups are offered for this element.
        /// </summary>
        public static Clearance gClearance = null;

        /// <summary>
        /// Constructor; notes and linked URIs may be attached as children.
        /// </summary>
        /// <param name="pSchema"></param>
        public PPLSpanAddition(PPLSchema pSchema)
            : base(pSchema)
        {
            // Only notes and linked URIs are registered as legal children; AddMesh3D later asks
            // every child to add its own mesh, so children are drawn with the addition.
            LegalChildren_Add(typeof(PPLNotes));
            LegalChildren_Add(typeof(PPLLinkedURI));
        }

        /// <summary>
        /// The addition type
        /// </summary>
        public enum ADDITION_TYPE
        {
            CUTOUT,
            SPLICE,
            DAMPER,
            AVIATION_BALL,
            PERCH_STOPPER,
            MAINTENANCE_LOOP,
            OTHER
        }

        /// <summary>
        /// Returns the type of addition
        /// </summary>
        public ADDITION_TYPE AdditionType
        {
            get
            {
                // Only the first two characters are compared, case-sensitively, against the schema
                // labels: "Cut-Out" gives "Cu", "Splice" "Sp", "Aviation Ball" "Av", "Perch
                // Stopper" "Pe", "Damper" "Da", "Maintenance Loop" "Ma". Renaming a label in
                // BuildSchema without keeping its prefix changes how the element is loaded and
                // drawn.
                string addition_type = GetValueAndConvertToString("Type");
                if (addition_type.StartsWith("Cu"))
                {
                    return ADDITION_TYPE.CUTOUT;
                }
                else if (addition_type.StartsWith("Sp"))
                {
                    return ADDITION_TYPE.SPLICE;
                }
                else if (addition_type.StartsWith("Av"))
                {
                    return ADDITION_TYPE.AVIATION_BALL;
                }
                else if (addition_type.StartsWith("Pe"))
                {
                    return ADDITION_TYPE.PERCH_STOPPER;
                }
                else if (addition_type.StartsWith("Da"))
                {
                    return ADDITION_TYPE.DAMPER;
                }
                else if (addition_type.StartsWith("Ma"))
                {
                    return ADDITION_TYPE.MAINTENANCE_LOOP;
                }
                // "Other", an empty string and any unrecognised text all end here, so only the
                // seven enum members can ever be returned.
                return ADDITION_TYPE.OTHER;
            }
        }

        /// <summary>
        /// Compute the projected horizontal area of the addtion
        /// </summary>
        /// <param name="pLAC"></param>
        /// <param name="pIncludeChildren"></param>
        /// <returns></returns>
        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            // Half of the "Size" attribute is the working dimension in every formula below; the
            // default Size of 20 gives 10.
            double diameter = GetValueDouble("Size") / 2;
            double addition_area = 0;

            // An addition not hung on a span contributes no wind area, and this return skips
            // DistPercent entirely.
            if (!(Parent is PPLSpan))
            {
                return 0.0;
            }

            // The parent's conductor diameter enters only the cut-out and maintenance-loop
            // formulas.
            double conductor_diameter = ((PPLSpan)Parent).GetValueDouble("ConductorDiameter");

            // Worked with a working dimension of 10 (Size 20) and a conductor diameter of 1:
            // cut-out 1×10×2.5 = 25, aviation ball π×10² ≈ 314.16, perch stopper 10²/2 = 50,
            // splice 10×3.5 = 35, damper 10×4 = 40, other 10² = 100.
            switch (AdditionType)
            {
                case ADDITION_TYPE.CUTOUT:
                    addition_area = conductor_diameter * diameter * 2.5;
                    break;

                case ADDITION_TYPE.AVIATION_BALL:
                    addition_area = Math.PI * Math.Pow(diameter, 2);
                    break;

                case ADDITION_TYPE.PERCH_STOPPER:
                    addition_area = Math.Pow(diameter, 2) / 2;
                    break;

                case ADDITION_TYPE.SPLICE:
                    addition_area = diameter * 3.5;
                    break;

                case ADDITION_TYPE.DAMPER:
                    addition_area = diameter * 4.0;
                    break;

                case ADDITION_TYPE.MAINTENANCE_LOOP:
                    // The two squared terms differ by 4×dimension×conductor, so after halving, the
                    // ring area is 2×dimension×conductor before the lead multiplier: (11² − 9²)/2
                    // = 20 for dimension 10 and conductor 1.
                    double loop_diameter1 = diameter + conductor_diameter;
                    double loop_diameter2 = diameter - conductor_diameter;
                    addition_area = Math.Pow(loop_diameter1, 2)/2;
                    addition_area -= Math.Pow(loop_diameter2, 2) / 2;
                    // Each enabled lead adds half the ring area again, so the multiplier is 1.0,
                    // 1.5 or 2.0; with both leads on, as the schema defaults are, the example
                    // above becomes 40.
                    double loop_multiplier = 1.0;
                    if (GetValueBoolean("LeadOne"))
                    {
                        loop_multiplier += .5;
                    }
                    if (GetValueBoolean("LeadTwo"))
                    {
                        loop_multiplier += .5;
                    }
                    addition_area *= loop_multiplier;
                    break;

                case ADDITION_TYPE.OTHER:
                    addition_area = Math.Pow(diameter, 2);
                    break;

                default:
                    // Every member AdditionType can return has a case above, so this branch does
                    // not run; if it did, the area would stay 0.
                    PPLMain.DebugAssert(
                        false,
                        "Unknonw addition type",
                        "ProjectedWindArea",
                        102);
                    break;
            }

            // The area is scaled by the share of the span beyond the offset: an aviation ball of
            // 314.16 at 120 inches on a 1200 inch span reports 314.16 × 0.9 ≈ 282.7.
            return addition_area * DistPercent();
        }

        /// <summary>
        /// Return the controlling element's weight.
        /// </summary>
        /// <param name="pLAC"></param>
        /// <returns></returns>
        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            // Uses the same span share as the wind area, so the 7 lb default weight at 120 inches
            // on a 1200 inch span yields 6.3 lb; without a span parent the full weight is
            // returned.
            return GetValueDouble("Weight") * DistPercent();
        }

        /// <summary>
        /// Return the percent of the span the addition takes over (based on offset and span distance)
        /// If we don't have reasonable stats, return 100%.  In this way we always respond with
        /// a number greater than zero as we mess around a grid.
        /// </summary>
        /// <returns></returns>
        private double DistPercent()
        {
            // The null test is also covered by the type test, since `is` is false for null.
            if (Parent != null && Parent is PPLSpan)
            {
                double offset_dist_from_pole = GetValueDouble("OffsetInches");
                // The span distance comes from the parent's "SpanDistanceInInches" attribute, in
                // the same inch units as "OffsetInches".
                double span_dist = Parent.GetValueDouble("SpanDistanceInInches");
                // Requiring a positive span longer than the offset avoids dividing by zero and
                // keeps the result above 0; an offset at or beyond the span end falls back to 1.0
                // rather than giving 0 or less.
                if(span_dist > 0 && span_dist > offset_dist_from_pole)
                {
                    // For offset 300 on a 1200 inch span: 1 − 300/1200 = 0.75; an offset of 0
                    // gives 1.0.
                    return (1.0 - (offset_dist_from_pole / span_dist));
                }
            }

            // Reached when there is no span parent or the span distance is not usable.
            return 1.0;
        }

        /// <summary>
        /// Span additions add no labels to the 3D model.
        /// </summary>
        /// <param name="pGroup"></param>
        /// <param name="pModel"></param>
        public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            // We don't do any labeling here.
        }

        /// <summary>
        /// Create new or edit existing
        /// </summary>
        /// <param name="pParentWindow"></param>
        /// <returns></returns>
        public override DialogResult CreateNewElementFromScratchOrSubstitute(
            PPLMain pParentWindow,
            bool pCreate)
        {
            // The using block disposes the form on every exit path, including the early OK return.
            using (PPLNewElementForm new_element_form = new PPLNewElementForm(pParentWindow, this, pCreate))
            {
                pParentWindow.SetToolFormPosition(new_element_form, false);
                // The element is handed over through Tag as well, and the result counts as OK only
                // when the dialog returns OK and its Tag still holds a PPLSpanAddition afterwards.
                new_element_form.Tag = this;
                DialogResult dlg_result = new_element_form.ShowDialog();
                if (dlg_result == DialogResult.OK && new_element_form.Tag is PPLSpanAddition)
                {
                    return DialogResult.OK;
                }
            }
            // Any other dialog result, or an OK whose Tag no longer holds a span addition, is
            // reported as Cancel.
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Returns the type name of the element
        /// </summary>
        /// <returns></returns>
        public override string GetSchemaKey()
        {
            // All instances share this static key, which also names the schema object registered
            // in BuildSchema and looked up in ReloadClearanceGroups.
            return SchemaKey;
        }

        /// <summary>
        /// Return the image index for this element
        /// </summary>
        /// <param name="pPPLMain"></param>
        /// <param name="pMode"></param>
        /// <returns></returns>
        public override int ImageIndex(
            PPLMain pPPLMain,
            DISPLAY_NAME_MODE pMode)
        {
            // Uses the same two-letter prefixes as AdditionType: aviation balls and perch stoppers
            // each get their own index, and every other type shares the last one.
            string control_type = GetValueAndConvertToString("Type");
            if (control_type.StartsWith("Av"))
            {
                return 52;
            }
            if (control_type.StartsWith("Pe"))
            {
                return 54;
            }
            return 53;
        }

        /// <summary>
        /// Load up the shapes extensible enumerated set based on the shapes
        /// in the clearance table on this computer.
        /// </summary>
        /// <param name="pModel"></param>
        public static void ReloadClearanceGroups(
            PPLGridModel pModel)
        {
            // Looks up the object registered under SchemaKey, so BuildSchema must already have run
            // on this model, an attribute named "Group" must exist on that object, and gClearance
            // must be assigned before the call.
            PPLGridModel.Attribute a = pModel.cObjects[SchemaKey].GetAttrByName("Group");
            // Clearing first means repeated reloads replace the list instead of appending
            // duplicates.
            a.ClearEnumValues();
            foreach (Clearance.ClearanceGroup cg in gClearance.cClearanceGroups)
            {
                // Each clearance group contributes its Name as the value and its Description as
                // the text, in the order of gClearance.cClearanceGroups.
                a.AddEnumValue(cg.Name, cg.Description);
            }
        }

        /// <summary>
        /// Builds the schemas for this element type.
        /// </summary>
        public static void BuildSchema(PPLGridModel pModel)
        {
            // All attributes are attached to this object before it is registered with the model at
            // the very end.
            PPLGridModel.Object aOb = new PPLGridModel.Object();
            aOb.cObjectName = PPLSpanAddition.SchemaKey;
            aOb.cLabelColor = Color.PeachPuff;

            // Attributes (common to all span additions).
            PPLGridModel.Attribute a = aOb.AddAttrDef(
                "Description",
                "Description of the span addition item",
                PPLGridModel.Attribute.ATTR_TYPE.STRING,
                10);
            a.cDefaultValue = "Span Addition";

            PPLGridModel.Attribute b = aOb.AddAttrDef(
                "Owner",
                "Owner",
                PPLGridModel.Attribute.ATTR_TYPE.STRING,
                10);
            // Choices come from the shared "Owners" extensible set; FillElementInfo copies the
            // chosen owner into the report.
            b.cExtensibleEnumSet = "Owners";
            b.cDefaultValue = "<Undefined>";

            PPLGridModel.Attribute c = aOb.AddAttrDef(
                "Type",
                "The type of the span addition item",
                PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED,
                10);
            c.DisplayedName = "Addition Type";
            // AdditionType and ImageIndex match the first two letters of these labels, so each
            // label must keep a distinct prefix; "Other" is matched only by falling through.
            c.AddEnumValue("Cut-Out");
            c.AddEnumValue("Splice");
            c.AddEnumValue("Damper");
            c.AddEnumValue("Aviation Ball");
            c.AddEnumValue("Perch Stopper");
            c.AddEnumValue("Maintenance Loop");
            c.AddEnumValue("Other");
            // The default must be one of the labels above; "Aviation Ball" classifies as
            // AVIATION_BALL.
            c.cDefaultValue = "Aviation Ball";

            PPLGridModel.Attribute d = aOb.AddAttrDef(
                "OffsetInches",
                "Offset distance from pole",
                PPLGridModel.Attribute.ATTR_TYPE.TRACKERX,
                10);
            // The offset is stored in inches, the unit DistPercent, ConstrainCoordinates,
            // PostCreateFromOriginal and GetOffsetPointAlongSpan all work in, while the grid shows
            // feet or metres.
            d.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            // This offset and the two lead offsets are the only attributes here with
            // IncludeWhenSubstituting set to false.
            d.IncludeWhenSubstituting = false;
            d.DisplayedName = "Offset Dist (ft)";
            d.cFormat = "0.00";
            d.cDefaultValue = "120.00";
            d.cTrackerRangeMin = 1.0;       // In native units here (INCHES)
            d.cTrackingRate = .25;          // ft/px

            PPLGridModel.Attribute e = aOb.AddAttrDef(
                "Size",
                "Size of the addition in the primary dimension",
                PPLGridModel.Attribute.ATTR_TYPE.FLOAT,
                10);
            // Size is read in inches by the wind-area formulas, the offset clamp, the clash
            // spacing and the mesh dimensions, so changing its unit changes all of them.
            e.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            e.DisplayedName = "Size (in)";
            e.cFormat = "0.00";
            e.cDefaultValue = "20.00";

            PPLGridModel.Attribute f = aOb.AddAttrDef(
                "Weight",
                "Weight of the addition",
                PPLGridModel.Attribute.ATTR_TYPE.FLOAT,
                10);
            // Read raw in pounds by ElementWeightInLbs and converted for reports in
            // FillElementInfo.
            f.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
            f.DisplayedName = "Weight (lbs)";
            f.cFormat = "0.00";
            f.cDefaultValue = "7.00";

            PPLGridModel.Attribute WindDragCoefficient = aOb.AddAttrDef(
                "WindDragCoef",
                "Wind Drag Coefficient",
                PPLGridModel.Attribute.ATTR_TYPE.FLOAT,
                50);
            // Defaults to 0 and is unsigned; ModifyAttributeDisplay lets
            // WindDragCoefficientAttrMod decide about attributes before any loop rule applies.
            WindDragCoefficient.cDefaultValue = "0";
            WindDragCoefficient.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.NATIVE;
            WindDragCoefficient.DisplayedName = "Wind Drag Coef.";
            WindDragCoefficient.cUnsigned = true;
            WindDragCoefficient.cFormat = "0.0###";

            // ModifyAttributeDisplay compares cGroup against the literal "Loop", so this string
            // and that comparison must change together.
            String maintenance_group = "Loop";

            PPLGridModel.Attribute g = aOb.AddAttrDef(
                "LoopOrientation",
                "The loop orientation",
                PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED,
                10);
            g.DisplayedName = "Loop Orientation";
            // ModifyAttributeDisplay and the ring drawing test only for "Horizontal", while the
            // lead drawing tests for "Vertical".
            g.AddEnumValue("Vertical");
            g.AddEnumValue("Horizontal");
            g.cDefaultValue = "Vertical";
            g.cGroup = maintenance_group;

            PPLGridModel.Attribute h = aOb.AddAttrDef(
                "LoopPosition",
                "The loop position",
                PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED,
                10);
            h.DisplayedName = "Loop Position";
            // In AddMesh3D, Plus and Minus move a vertical ring up or down by half_cyl_length;
            // Center leaves it on the span.
            h.AddEnumValue("Plus");
            h.AddEnumValue("Center");
            h.AddEnumValue("Minus");
            h.cDefaultValue = "Minus";
            h.cGroup = maintenance_group;

            // AddMesh3D builds names by concatenating "Lead", "One" or "Two", and "Position" or
            // "Offset", so the six lead attribute names must keep this pattern.
            PPLGridModel.Attribute i = aOb.AddAttrDef(
                "LeadOne",
                "Lead one",
                PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN,
                10);
            i.DisplayedName = "Lead One";
            // Both leads are enabled by default, which gives a maintenance loop the 2.0 wind-area
            // multiplier.
            i.cDefaultValue = "Yes";
            i.cGroup = maintenance_group;

            PPLGridModel.Attribute j = aOb.AddAttrDef(
                "LeadOnePosition",
                "The lead one position",
                PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED,
                10);
            j.DisplayedName = "Lead One Position";
            j.AddEnumValue("Plus");
            j.AddEnumValue("Center");
            j.AddEnumValue("Minus");
            j.cDefaultValue = "Minus";
            j.cGroup = maintenance_group;

            PPLGridModel.Attribute k = aOb.AddAttrDef(
                "LeadOneOffset",
                "Lead One offset distance from pole",
                PPLGridModel.Attribute.ATTR_TYPE.TRACKERX,
                10);
            k.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            k.IncludeWhenSubstituting = false;
            k.DisplayedName = "Lead One Offset (ft)";
            k.cFormat = "0.00";
            // Like OffsetInches, a lead offset is a distance from the pole along the span, not
            // from the loop; AddMesh3D ends each lead at the span point found for it.
            k.cDefaultValue = "80.00";
            k.cTrackerRangeMin = 1.0;       // In native units here (INCHES)
            k.cTrackingRate = .25;          // ft/px
            k.cGroup = maintenance_group;

            PPLGridModel.Attribute l = aOb.AddAttrDef(
                "LeadTwo",
                "Lead two",
                PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN,
                10);
            l.DisplayedName = "Lead Two";
            l.cDefaultValue = "Yes";
            l.cGroup = maintenance_group;

            PPLGridModel.Attribute m = aOb.AddAttrDef(
                "LeadTwoPosition",
                "The lead one position",
                PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED,
                10);
            m.DisplayedName = "Lead Two Position";
            m.AddEnumValue("Plus");
            m.AddEnumValue("Center");
            m.AddEnumValue("Minus");
            m.cDefaultValue = "Plus";
            m.cGroup = maintenance_group;

            PPLGridModel.Attribute n = aOb.AddAttrDef(
                "LeadTwoOffset",
                "Loop top ffset distance from pole",
                PPLGridModel.Attribute.ATTR_TYPE.TRACKERX,
                10);
            n.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            n.IncludeWhenSubstituting = false;
            n.DisplayedName = "Lead Two Offset (ft)";
            n.cFormat = "0.00";
            n.cDefaultValue = "80.00";
            n.cTrackerRangeMin = 1.0;       // In native units here (INCHES)
            n.cTrackingRate = .25;          // ft/px
            n.cGroup = maintenance_group;

            // Registration comes after all attributes, including the "Loop" group, are defined.
            pModel.cObjects.Add(aOb.cObjectName, aOb);
        }

        /// <summary>
        /// The Schema attribute decides if an attribute will be shown based on a given
        /// element's parameters.  In PPLSpanAddition, there some fields that
        /// are activated selectively.
        /// </summary>
        /// <param name="pAttribute"></param>
        /// <returns></returns>
        public override AttributeDisplayModification ModifyAttributeDisplay(PPLGridModel.Attribute pAttribute)
        {
            // The wind drag coefficient rule runs first and wins whenever it returns a
            // modification, so the loop rules never override it.
            AttributeDisplayModification mod = WindDragCoefficientAttrMod(pAttribute);
            if (mod != null)
            {
                return mod;
            }

            // Every rule below applies only to attributes in the "Loop" group; attributes outside
            // it reach the final null return.
            if (pAttribute.cGroup == "Loop")
            {
                // For any addition that is not a maintenance loop, every loop attribute is marked
                // not applicable.
                if (!(GetValueString("Type").StartsWith("Ma")))
                {
                    // Allow displaying, but don't allow editing.
                    return AttrModNA(null);
                }
                // Matches LoopPosition, LeadOnePosition and LeadTwoPosition; a horizontal ring
                // marks all three not applicable, before the lead checks run.
                if (pAttribute.cAttrName.Contains("Position"))
                {
                    if (GetValueString("LoopOrientation") == "Horizontal")
                    {
                        return AttrModNA(null);
                    }
                }
                // Matches LeadOnePosition and LeadOneOffset but not the LeadOne switch itself, so
                // the switch stays editable while its dependent fields follow it.
                if (pAttribute.cAttrName.Contains("One") &&
                    pAttribute.cAttrName != "LeadOne")
                {
                    if (!GetValueBoolean("LeadOne"))
                    {
                        return AttrModNA(null); 
                    }
                }
                // Same rule for LeadTwoPosition and LeadTwoOffset against the LeadTwo switch.
                if (pAttribute.cAttrName.Contains("Two") &&
                    pAttribute.cAttrName != "LeadTwo")
                {
                    if (!GetValueBoolean("LeadTwo"))
                    {
                        return AttrModNA(null);
                    }
                }
            }
            // No rule applied; for a maintenance loop, LoopOrientation, LeadOne and LeadTwo always
            // land here.
            return null;
        }

        /// <summary>
        /// Return a synthesized display name given the parameters for
        /// this model and the display mode.
        /// </summary>
        /// <param name="pMode"></param>
        /// <returns></returns>
        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            // TypeString is followed by the size and, in inventory mode, the offset; for Size 20
            // at 120 inches in imperial units the inventory name is TypeString followed by "
            // 20.0\" at 10.0'".
            string type = TypeString + " ";

            if(PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
            {
                // The metric branch converts Size from stored inches to centimetres and formats it
                // with one decimal.
                type += PPLGridModel.Attribute.InchesToCentimeters(GetValueDouble("Size")).ToString("0.0") + "cm";
            }
            else
            {
                type += GetValueDouble("Size").ToString("0.0") + "\"";
            }
            // Only inventory mode appends the offset; other modes show the type and size only.
            if (pMode == DISPLAY_NAME_MODE.INVENTORY)
            {
                type += " at ";

                if(PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                {
                    // The offset in inches is divided by 12 to get feet, then converted to metres.
                    type += (PPLGridModel.Attribute.FeetToMeters(GetValueDouble("OffsetInches") / 12)).ToString("0.0") + "m";
                }
                else
                {
                    type += ((GetValueDouble("OffsetInches") / 12)).ToString("0.0") + "'";
                }
            }
            return type;
        }

        /// <summary>
        /// Returns the real-world coordinate angle for this addition
        /// </summary>
        /// <returns></returns>
        public override double GetRealWorldCoordinateA()
        {
            // The addition takes the angle of whatever it is attached to; FillElementInfo converts
            // this value from radians to degrees.
            if (Parent != null)
            {
                return Parent.GetRealWorldCoordinateA();
            }
            return 0;
        }

        /// <summary>
        /// Return the height of the bottom plate of the element.
        /// </summary>
        /// <returns></returns>
        public override double GetRealWorldHeightFromButt()
        {
            // Span additions are attached to a span; otherwise a fixed height is returned.

            if (Parent is PPLSpan)
            {
                // The height is the Y coordinate of the tap point at this offset on the span;
                // FillElementInfo subtracts the bury depth from it.
                return GetTapPointInRealWorldCoordinates().Y;
            }
            else
            {
                // Without a span there is no tap point to measure, so a fixed 240.0 is returned.
                return 240.0;
            }
        }

        /// <summary>
        /// Get the tap point in real-world coordinates 
        /// </summary>
        /// <returns></returns>
        public Point3D GetTapPointInRealWorldCoordinates()
        {
            if (!(Parent is PPLSpan))
            {
                // Callers get the origin, not an exception, when the parent is not a span.
                return new Point3D(0, 0, 0);
            }

            // The span turns the stored inch offset into a point; AddMesh3D uses the same call for
            // every point placed along the span.
            return ((PPLSpan)Parent).GetOffsetPointAlongSpan(GetValueDouble("OffsetInches"));
        }

        /// <summary>
        /// We may need to reset the tap point so it won't clash with an existing tap point,
        /// so enable that here.
        /// </summary>
        /// <param name="pParentWindow"></param>
        public override void PostCreateFromOriginal(PPLMain pParentWindow)
        {
            // Without a parent there are no siblings to check.
            if (Parent == null)
            {
                return;
            }
            if (Parent is PPLSpan)
            {
                bool adjusted_original_value = true;
                // Two additions clash when their offsets are closer than this addition's Size, and
                // each clash pushes this one further along the span by 2.5 × Size, which is 50
                // inches for Size 20. A Size of 0 never clashes, since no distance is below 0.
                double this_tap_diameter = GetValueDouble("Size");
                double tap_point_delta = this_tap_diameter * 2.5;
                int loop_count = 0;
                // At most six shifts are made, so the loop ends even if every new position
                // clashes; with Size 20 the offset can move at most 300 inches.
                while (adjusted_original_value && loop_count < 6)
                {
                    PPLElement sibling;
                    adjusted_original_value = false;
                    // After a shift each pass rescans all siblings from the start, because the new
                    // offset can clash with a sibling already passed.
                    foreach (PPLElement c in Parent.Children)
                    {
                        sibling = c;
                        if (sibling != this && sibling is PPLSpanAddition)
                        {
                            double sibling_offset = sibling.GetValueDouble("OffsetInches");
                            double original_offset = GetValueDouble("OffsetInches");
                            // Example: Size 20, a sibling at 120 and this addition at 125 give
                            // |120 − 125| = 5 < 20, so the offset becomes 175 and the scan
                            // restarts; at 175 the distance is 55 and no shift follows.
                            if (Math.Abs(sibling_offset - original_offset) < this_tap_diameter)
                            {
                                // This is a clash.  Set a new offset
                                adjusted_original_value = true;
                                SetValue("OffsetInches", GetValueDouble("OffsetInches") + tap_point_delta);
                                loop_count++;
                                // Leaving the foreach after a shift is needed so the next pass
                                // starts over with the new offset.
                                break;
                            }
                            else
                            {
                                // For each sibling that does not clash, this addition's own offset
                                // is clamped into the span, which can pull a shifted offset back
                                // from the span end.
                                ConstrainCoordinates(String.Empty);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the addition's offset within the span.
        /// </summary>
        /// <param name="pAttribute"></param>
        /// <returns></returns>
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            // Any exception while reading or writing values is swallowed and reported as no
            // change.
            try
            {
                if (Parent != null && Parent is PPLSpan)
                {
                    // The offset is clamped to the range from the radius to span distance minus
                    // the radius, keeping the whole addition within the span; true means the value
                    // was changed.
                    double offset = GetValueDouble("OffsetInches");
                    double additionRadius = GetValueDouble("Size") / 2;
                    // Example with Size 20, radius 10: an offset of 4 becomes 10.
                    if (offset < additionRadius)
                    {
                        SetValue("OffsetInches", additionRadius);
                        return true;
                    }
                    double spanDistance = Parent.GetValueDouble("SpanDistanceInInches");
                    // With a 1200 inch span and radius 10, an offset of 1195 becomes 1190; an
                    // offset exactly at a bound is left alone and the method returns false.
                    if (offset > spanDistance - additionRadius)
                    {
                        SetValue("OffsetInches", spanDistance - additionRadius);
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Add a mesh3D for this addition spatially attached to our parent.
        /// </summary>
        /// <param name="pGroup"></param>
        /// <param name="pModel"></param>
        public override void AddMesh3D(
            Model3DGroup pGroup,
            double pPoleTiltDirection,
            double pPoleTiltAmountInRadians,
            double pPoleOffsetDirection,
            double pPoleOffset,
            double pPoleSettingDepth)
        {
            // A hidden element and its children add nothing to the scene, because this return
            // comes before the child loop at the end.
            if (!FilterShow)
            {
                return;
            }

            if (!(Parent is PPLSpan))
            {
                return;
            }

            PPLSpan owning_span = ((PPLSpan)Parent);
            ADDITION_TYPE addition_type = AdditionType;
            double tip_offset_x = 0;
            double tip_offset_y = 0;
            double tip_offset_z = 0;

            // With a tilted pole, the span origin is rotated about a horizontal axis set by the
            // tilt direction. The gap between the rotated and original origin is the shift added
            // to points taken from the span. With zero tilt all three shifts stay 0.
            if (pPoleTiltAmountInRadians != 0)
            {
                // AxisAngleRotation3D takes degrees, so the radian tilt is multiplied by 180/π; a
                // tilt of 0.1 rad becomes about 5.73°.
                AxisAngleRotation3D ra = new AxisAngleRotation3D(new Vector3D(Math.Sin(pPoleTiltDirection), 0, Math.Cos(pPoleTiltDirection)), pPoleTiltAmountInRadians * 180 / Math.PI);
                Transform3DGroup g = new Transform3DGroup();
                g.Children.Add(new RotateTransform3D(ra, new Point3D()));

                Point3D a = owning_span.GetRealWorldSpanOrigin();
                Point3D pTransformedTip = g.Transform(a);

                tip_offset_x = pTransformedTip.X - a.X;
                tip_offset_y = pTransformedTip.Y - a.Y;
                tip_offset_z = pTransformedTip.Z - a.Z;
            }

            PPLMeshHelper h = new PPLMeshHelper(
                0,
                0,
                pPoleOffsetDirection,
                pPoleOffset,
                pPoleSettingDepth);

            DiffuseMaterial addition_material = null;
            String loopPlacement = GetValueString("LoopPosition");
            String loopOrientation = GetValueString("LoopOrientation");
            // The tube radius is at least 0.75: a conductor of 0.5 gives 0.75, one of 1.2 gives
            // 1.2. It sizes the cut-out and splice tubes (tripled), the cut-out rod, the ring tube
            // and the lead tubes.
            double addition_radius = Math.Max(.75, owning_span.GetValueDouble("ConductorDiameter"));
            switch (addition_type)
            {
                case ADDITION_TYPE.AVIATION_BALL:
                    addition_material = new DiffuseMaterial(System.Windows.Media.Brushes.OrangeRed);
                    break;

                case ADDITION_TYPE.PERCH_STOPPER:
                    addition_material = new DiffuseMaterial(System.Windows.Media.Brushes.Silver);
                    break;

                case ADDITION_TYPE.CUTOUT:
                case ADDITION_TYPE.SPLICE:
                case ADDITION_TYPE.DAMPER:
                    addition_material = new DiffuseMaterial(System.Windows.Media.Brushes.Gray);
                    break;

                case ADDITION_TYPE.MAINTENANCE_LOOP:
                    // The loop colour follows the parent span's "SpanType"; "Unknown" and any
                    // unlisted value share the default blue.
                    switch (owning_span.GetValueString("SpanType"))
                    {
                        case "Primary":
                            addition_material = new DiffuseMaterial(System.Windows.Media.Brushes.Blue);
                            break;
                        case "Secondary":
                            addition_material = new DiffuseMaterial(System.Windows.Media.Brushes.DarkRed);
                            break;
                        case "Service":
                            addition_material = new DiffuseMaterial(System.Windows.Media.Brushes.ForestGreen);
                            break;
                        case "Telco":
                            addition_material = new DiffuseMaterial(System.Windows.Media.Brushes.SlateGray);
                            break;
                        case "CATV":
                            addition_material = new DiffuseMaterial(System.Windows.Media.Brushes.DarkSlateGray);
                            break;
                        case "Other":
                        case "Fiber":
                            addition_material = new DiffuseMaterial(System.Windows.Media.Brushes.LightGray);
                            break;
                        case "Neutral":
                            addition_material = new DiffuseMaterial(System.Windows.Media.Brushes.Gray);
                            break;
                        default:
                        case "Unknown":
                            addition_material = new DiffuseMaterial(System.Windows.Media.Brushes.Blue);
                            break;
                    }
                    break;

                case ADDITION_TYPE.OTHER:
                    addition_material = new DiffuseMaterial(System.Windows.Media.Brushes.Olive);
                    break;

                default:
                    // AdditionType returns only members handled above, so this branch does not
                    // run; if it did, olive would be used.
                    PPLMain.DebugAssert(
                        false,
                        "Unexpected addition type",
                        "AddMesh3D",
                        563);
                    addition_material = new DiffuseMaterial(System.Windows.Media.Brushes.Olive);
                    break;
            }

            double tap_offset = GetValueDouble("OffsetInches");
            Point3D offset_point = owning_span.GetOffsetPointAlongSpan(tap_offset);
            offset_point.X += tip_offset_x;
            offset_point.Y += tip_offset_y;
            offset_point.Z += tip_offset_z;

            // Half the Size plus 2 inches, so Size 20 gives 12; this is passed to the shapes below
            // as their main dimension.
            double half_cyl_length = GetValueDouble("Size") / 2 + 2;

            MeshGeometry3D mesh = null;
            switch (addition_type)
            {
                // A cut-out is drawn as two thick tubes along the span with a gap around the tap
                // point. For Size 20 this tube runs from tap−12 to tap−4; the second, drawn in the
                // later switch, runs from tap+4 to tap+12.
                case ADDITION_TYPE.CUTOUT:
                    Point3D pt1 = owning_span.GetOffsetPointAlongSpan(
                        tap_offset - half_cyl_length);
                    pt1.X += tip_offset_x;
                    pt1.Y += tip_offset_y;
                    pt1.Z += tip_offset_z;
                    Point3D pt2 = owning_span.GetOffsetPointAlongSpan(
                        tap_offset - (half_cyl_length / 3));
                    pt2.X += tip_offset_x;
                    pt2.Y += tip_offset_y;
                    pt2.Z += tip_offset_z;
                    mesh = h.Cylinder(
                        6,
                        (addition_radius * 3),
                        (addition_radius * 3),
                        pt1,
                        pt2,
                        true,
                        true);
                    break;

                case ADDITION_TYPE.SPLICE:
                    // A splice is one thick tube centred on the tap point, from tap−12 to tap+12
                    // for Size 20.
                    Point3D splice_start = owning_span.GetOffsetPointAlongSpan(
                        tap_offset - half_cyl_length);
                    splice_start.X += tip_offset_x;
                    splice_start.Y += tip_offset_y;
                    splice_start.Z += tip_offset_z;
                    Point3D splice_end = owning_span.GetOffsetPointAlongSpan(
                        tap_offset + half_cyl_length);
                    splice_end.X += tip_offset_x;
                    splice_end.Y += tip_offset_y;
                    splice_end.Z += tip_offset_z;
                    mesh = h.Cylinder(
                        6,
                        (addition_radius * 3),
                        (addition_radius * 3),
                        splice_start,
                        splice_end,
                        true,
                        true);
                    break;

                case ADDITION_TYPE.AVIATION_BALL:
                    mesh = h.Sphere(
                        offset_point,
                        half_cyl_length,
                        8);
                    break;

                case ADDITION_TYPE.PERCH_STOPPER:
                    // Uses the Cylinder overload that takes a coordinate triple, placed at the tap
                    // point's X and Z with Y lowered by twice half_cyl_length, 24 for Size 20.
                    mesh = h.Cylinder(
                        6,
                        half_cyl_length,
                        1,
                        half_cyl_length * 2,
                        offset_point.X,
                        offset_point.Y - (half_cyl_length * 2),
                        offset_point.Z);
                    break;

                case ADDITION_TYPE.DAMPER:
                    // The damper stem runs straight down from the tap point by half_cyl_length /
                    // 1.75, about 6.86 for Size 20.
                    Point3D start_pt = new Point3D(
                        offset_point.X,
                        offset_point.Y - (half_cyl_length / 1.75),
                        offset_point.Z);
                    start_pt.X += tip_offset_x;
                    start_pt.Y += tip_offset_y;
                    start_pt.Z += tip_offset_z;
                    mesh = h.Cylinder(
                        6,
                        1.0,
                        1.0,
                        offset_point,
                        start_pt,
                        true,
                        true);
                    break;

                case ADDITION_TYPE.MAINTENANCE_LOOP:
                     // Only a ring that is not horizontal is moved by LoopPosition before the
                     // toroid is built; both orientations use the span's angle plus π/2 and differ
                     // in the last flag.
                     if (loopOrientation != "Horizontal")
                    {
                        if (loopPlacement == "Minus")
                        {
                            offset_point.Y -= half_cyl_length;
                        }
                        else if (loopPlacement == "Plus")
                        {
                            offset_point.Y += half_cyl_length;
                        }
                        mesh =
                            h.Toroid(
                                6,
                                17,
                                owning_span.GetRealWorldCoordinateA() + (Math.PI / 2),
                                offset_point,
                                half_cyl_length,
                                addition_radius,
                                true);
                    }
                    else
                    {
                        mesh =
                            h.Toroid(
                                6,
                                17,
                                owning_span.GetRealWorldCoordinateA() + (Math.PI / 2),
                                offset_point,
                                half_cyl_length,
                                addition_radius,
                                false);
                    }
                    break;

                case ADDITION_TYPE.OTHER:
                    mesh = h.Cylinder(
                        6,
                        half_cyl_length,
                        half_cyl_length,
                        half_cyl_length * 2,
                        offset_point.X,
                        offset_point.Y - (half_cyl_length * 2),
                        offset_point.Z);
                    break;

                default:
                    PPLMain.DebugAssert(
                        false,
                        "Unexpected addition type",
                        "AddMesh3D",
                        640);
                    mesh = h.Cylinder(
                        6,
                        half_cyl_length,
                        half_cyl_length,
                        half_cyl_length * 2,
                        offset_point.X,
                        offset_point.Y - (half_cyl_length * 2),
                        offset_point.Z);
                    break;
            }

            GeometryModel3D gm = null;
            // A highlighted element uses the highlight material for the geometry, yet
            // DisplayedMaterials still receives the regular material, so the two lists stay paired
            // one to one.
            if (Highlighted)
            {
                gm = new GeometryModel3D(
                    mesh,
                    GetHighlightMaterial());
            }
            else
            {
                gm = new GeometryModel3D(
                    mesh,
                    addition_material);
            }

            // Each part drawn below is added to the same three lists in the same order.
            DisplayedGeometries.Add(gm);
            DisplayedMaterials.Add(addition_material);
            pGroup.Children.Add(gm);

            // Add what's necessary for the addition type.
            // Generally this is structure connecting the main displayed
            // item to the cable passing by.
            switch (addition_type)
            {
                // Second half of the cut-out, mirroring the first tube across the tap point.
                case ADDITION_TYPE.CUTOUT:
                    Point3D pt3 = owning_span.GetOffsetPointAlongSpan(
                        tap_offset + (half_cyl_length / 3));
                    pt3.X += tip_offset_x;
                    pt3.Y += tip_offset_y;
                    pt3.Z += tip_offset_z;
                    Point3D pt4 = owning_span.GetOffsetPointAlongSpan(
                        tap_offset + half_cyl_length);
                    pt4.X += tip_offset_x;
                    pt4.Y += tip_offset_y;
                    pt4.Z += tip_offset_z;
                    MeshGeometry3D mesh2 = h.Cylinder(
                        6,
                        (addition_radius * 3),
                        (addition_radius * 3),
                        pt3,
                        pt4,
                        true,
                        true);
                    GeometryModel3D gm2 = null;
                    if (Highlighted)
                    {
                        gm2 = new GeometryModel3D(
                            mesh2,
                            GetHighlightMaterial());
                    }
                    else
                    {
                        gm2 = new GeometryModel3D(
                            mesh2,
                            addition_material);
                    }
                    DisplayedGeometries.Add(gm2);
                    DisplayedMaterials.Add(addition_material);
                    pGroup.Children.Add(gm2);

                    // The rod starts half_cyl_length/2 before the tap point and is dropped by
                    // half_cyl_length/1.25 (9.6 for Size 20). It ends half_cyl_length/2 past the
                    // tap point at span height, so it slants across the gap.
                    Point3D pt5 = owning_span.GetOffsetPointAlongSpan(
                        tap_offset - (half_cyl_length / 2));
                    pt5.X += tip_offset_x;
                    pt5.Y += tip_offset_y;
                    pt5.Y -= (half_cyl_length / 1.25);
                    pt5.Z += tip_offset_z;
                    Point3D pt6 = owning_span.GetOffsetPointAlongSpan(
                        tap_offset + (half_cyl_length / 2));
                    pt6.X += tip_offset_x;
                    pt6.Y += tip_offset_y;
                    pt6.Z += tip_offset_z;
                    // The rod has its own brown material, and that material, not
                    // addition_material, is recorded for it.
                    DiffuseMaterial rod_material = new DiffuseMaterial(System.Windows.Media.Brushes.Brown);
                    MeshGeometry3D mesh3 = h.Cylinder(
                        6,
                        addition_radius,
                        addition_radius,
                        pt5,
                        pt6,
                        true,
                        true);
                    GeometryModel3D gm3 = null;
                    if (Highlighted)
                    {
                        gm3 = new GeometryModel3D(
                            mesh3,
                            GetHighlightMaterial());
                    }
                    else
                    {
                        gm3 = new GeometryModel3D(
                            mesh3,
                            rod_material);
                    }
                    DisplayedGeometries.Add(gm3);
                    DisplayedMaterials.Add(rod_material);
                    pGroup.Children.Add(gm3);
                    break;

                case ADDITION_TYPE.DAMPER:
                    // pt7 repeats the lower end of the stem drawn above; two arms run from it to
                    // points half_cyl_length before and after the tap point, lowered by the same
                    // amount.
                    Point3D pt7 = new Point3D(
                        offset_point.X,
                        offset_point.Y - (half_cyl_length / 1.75),
                        offset_point.Z);
                    double offset_dist = GetValueDouble("OffsetInches");
                    Point3D pt8 = owning_span.GetOffsetPointAlongSpan(offset_dist - half_cyl_length);
                    pt8.Y -= (half_cyl_length / 1.75);
                    Point3D pt9 = owning_span.GetOffsetPointAlongSpan(offset_dist + half_cyl_length);
                    pt9.Y -= (half_cyl_length / 1.75);
                    MeshGeometry3D mesh4 = h.Cylinder(
                        6,
                        1.0,
                        4,
                        pt7,
                        pt8,
                        true,
                        true);
                    GeometryModel3D gm4 = null;
                    if (Highlighted)
                    {
                        gm4 = new GeometryModel3D(
                            mesh4,
                            GetHighlightMaterial());
                    }
                    else
                    {
                        gm4 = new GeometryModel3D(
                            mesh4,
                            addition_material);
                    }
                    DisplayedGeometries.Add(gm4);
                    DisplayedMaterials.Add(addition_material);
                    pGroup.Children.Add(gm4);

                    MeshGeometry3D mesh5 = h.Cylinder(
                        6,
                        1.0,
                        4,
                        pt7,
                        pt9,
                        true,
                        true);
                    GeometryModel3D gm5 = null;
                    if (Highlighted)
                    {
                        gm5 = new GeometryModel3D(
                            mesh5,
                            GetHighlightMaterial());
                    }
                    else
                    {
                        gm5 = new GeometryModel3D(
                            mesh5,
                            addition_material);
                    }
                    DisplayedGeometries.Add(gm5);
                    DisplayedMaterials.Add(addition_material);
                    pGroup.Children.Add(gm5);
                    break;

                case ADDITION_TYPE.MAINTENANCE_LOOP:
                    // Draw the leads at the Y used on the ring
                    for (int i = 0; i < 2; i++)
                    {
                        String leadStr;
                        if (i == 0) leadStr = "One";
                        else leadStr = "Two";
                        if (GetValueBoolean("Lead" + leadStr))
                        {
                            // Starts from the ring centre, which for a vertical ring has already
                            // been moved by LoopPosition.
                            Point3D leadStartPt = new Point3D(
                                offset_point.X,
                                offset_point.Y,
                                offset_point.Z);
                            String leadPlacement = GetValueString("Lead" + leadStr + "Position");
                            // On a vertical ring, Plus and Minus move the lead start up or down by
                            // the ring radius; Center keeps the ring centre.
                            if (loopOrientation == "Vertical")
                            {
                                if (leadPlacement == "Minus")
                                {
                                    leadStartPt.Y -= half_cyl_length;
                                }
                                else if (leadPlacement == "Plus")
                                {
                                    leadStartPt.Y += half_cyl_length;
                                }
                            }
                            else
                            {
                                // On a horizontal ring the start moves along the span direction by
                                // half_cyl_length: Minus adds the cosine and sine of the span
                                // angle to X and Z, and Plus subtracts them. With angle 0 and Size
                                // 20, Minus adds 12 to X.
                                double loopAngle = owning_span.GetRealWorldCoordinateA();
                                if (leadPlacement == "Minus")
                                {
                                    leadStartPt.X += Math.Cos(loopAngle) * half_cyl_length;
                                    leadStartPt.Z += Math.Sin(loopAngle) * half_cyl_length;
                                }
                                else if (leadPlacement == "Plus")
                                {
                                    leadStartPt.X -= Math.Cos(loopAngle) * half_cyl_length;
                                    leadStartPt.Z -= Math.Sin(loopAngle) * half_cyl_length;
                                }
                            }
                            // The lead ends on the span at its own offset, 80 inches by default,
                            // shifted for pole tilt like the other span points.
                            Point3D leadEndPt = owning_span.GetOffsetPointAlongSpan(GetValueDouble("Lead" + leadStr + "Offset"));
                            leadEndPt.X += tip_offset_x;
                            leadEndPt.Y += tip_offset_y;
                            leadEndPt.Z += tip_offset_z;
                            MeshGeometry3D meshLead = h.Cylinder(
                                6,
                                addition_radius,
                                addition_radius,
                                leadStartPt,
                                leadEndPt,
                                true,
                                true);
                            GeometryModel3D gmLead = null;
                            if (Highlighted)
                            {
                                gmLead = new GeometryModel3D(
                                    meshLead,
                                    GetHighlightMaterial());
                            }
                            else
                            {
                                gmLead = new GeometryModel3D(
                                    meshLead,
                                    addition_material);
                            }
                            DisplayedGeometries.Add(gmLead);
                            DisplayedMaterials.Add(addition_material);
                            pGroup.Children.Add(gmLead);
                        }
                    }
                    break;
            }

            // Children such as notes and linked URIs are drawn with the same pole parameters after
            // the addition's own parts.
            foreach(PPLElement e in Children)
            {
                e.AddMesh3D(pGroup, pPoleTiltDirection,
                    pPoleTiltAmountInRadians,
                    pPoleOffsetDirection,
                    pPoleOffset,
                    pPoleSettingDepth);
            }
        }

        /// <summary>
        /// Return the stress that the element imposes at the height of the pole.
        /// Effectively, we're summing the applied bending loads with the vertical stress load
        /// and then resolving to the reporting angle that the loads were computed against.
        /// </summary>
        /// <param name="pElementInfo"></param>
        /// <returns></returns>
        public override bool FillElementInfo(ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            // Nothing is filled when either argument is null, and false tells the caller so.
            if (pElementInfo == null || pPoleLoadInfo == null)
            {
                return false;
            }

            SetAS7000info(pElementInfo);
            pElementInfo.Description = DescriptionString;
            pElementInfo.Type = GetSchemaKey();
            pElementInfo.SubType = TypeString;
            pElementInfo.Owner = GetValueString("Owner");
            // Height above ground is the height from the butt less the bury depth, reported in
            // feet or metres.
            pElementInfo.AttachHeight = ReportingUnitsConversion.InchesAsFeetOrMeters(GetRealWorldHeightFromButt() - pPoleLoadInfo.cBuryDepthInInches);
            pElementInfo.Offset = ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("OffsetInches"));
            // Offset and gap to pole both carry the distance along the span from the pole.
            pElementInfo.GapToPole = pElementInfo.Offset;
            // The angle is converted from radians to degrees, so π/2 gives 90.
            pElementInfo.OffsetAngle = GetRealWorldCoordinateA() * 180 / Math.PI;              // Absolute template units in degrees
            pElementInfo.RotateAngle = GetRealWorldCoordinateA() * 180 / Math.PI;              // Absolute template units in degrees
            pElementInfo.InclineAngle = 0;
            // The single Size value fills all four unit dimensions.
            double size = ReportingUnitsConversion.InchesOrCentimeters(GetValueDouble("Size"));
            pElementInfo.UnitWeight = ReportingUnitsConversion.PoundsOrKilograms(GetValueDouble("Weight"));
            pElementInfo.UnitHeight = size;
            pElementInfo.UnitWidth = size;
            pElementInfo.UnitDiameter = size;
            pElementInfo.UnitLength = size;
            pElementInfo.ShapeFactor = WindDragCoefficient_or_NESCShapeFactor();
            double reporting_angle = pPoleLoadInfo.MaximumCapacityUtilization().cLoadAngle;
            List<ForceSummary> force_summaries = pPoleLoadInfo.GetForceSummariesForElement(this);
            // VerticalStress and VerticalLoad add to whatever the ElementInfo already holds,
            // whereas BendingStress and TotalStress are overwritten.
            pElementInfo.VerticalStress += ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.VerticalStressPsi(force_summaries, 0)); // No surge considered
            pElementInfo.VerticalLoad += ReportingUnitsConversion.PoundsOrNewtons(pPoleLoadInfo.VerticalLoadLbs(force_summaries));
            pElementInfo.BendingStress = ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.ResolveToReportingAngle(pPoleLoadInfo.ComponentBendingStressPsiAtGL(this)));
            pElementInfo.TotalStress = pElementInfo.BendingStress + pElementInfo.VerticalStress;
            foreach (ForceSummary forceSummary in force_summaries)
            {
                // The offset component is resolved and used as is. The gravity, tension and wind
                // components are multiplied by the force height in inches over 12, giving
                // foot-pounds: a resolved wind load of 10 lbs at 300 inches becomes 250.
                double offsetLoadAtSpanHgt = pPoleLoadInfo.ResolveToReportingAngle(forceSummary.cOffsetBendingLoadComponent);
                double leaningLoadAtSpanHgt = pPoleLoadInfo.ResolveToReportingAngle(forceSummary.cGravityLoadComponent) * forceSummary.cHeightOfActualForceAboveGLinInches / 12.0;
                double tensionLoadAtSpanHgt = pPoleLoadInfo.ResolveToReportingAngle(forceSummary.cTensionLoadComponent) * forceSummary.cHeightOfActualForceAboveGLinInches / 12.0;
                double windLoadAtSpanHgt = pPoleLoadInfo.ResolveToReportingAngle(forceSummary.cWindLoadComponent) * forceSummary.cHeightOfActualForceAboveGLinInches / 12.0;
                pElementInfo.MomentFromLeaning += ReportingUnitsConversion.FootLbsOrNewtonMeters(leaningLoadAtSpanHgt);
                pElementInfo.MomentFromOffset += ReportingUnitsConversion.FootLbsOrNewtonMeters(offsetLoadAtSpanHgt);
                pElementInfo.MomentFromTension += ReportingUnitsConversion.FootLbsOrNewtonMeters(tensionLoadAtSpanHgt);
                pElementInfo.MomentFromWind += ReportingUnitsConversion.FootLbsOrNewtonMeters(windLoadAtSpanHgt);
                // The ground-line moment sum adds all four moments from every force summary; like
                // the separate moment fields, it accumulates with +=.
                pElementInfo.MomentSumAtGL += ReportingUnitsConversion.FootLbsOrNewtonMeters(tensionLoadAtSpanHgt + offsetLoadAtSpanHgt + leaningLoadAtSpanHgt + windLoadAtSpanHgt);
                //
                //	Getting the shear force is done using the actual resolved forces, rather than the component forces.
                //
                double shearForce = pPoleLoadInfo.ResolveToReportingAngle(forceSummary);
                // Shear uses the whole resolved force summary, not its components, and also
                // accumulates over all summaries.
                pElementInfo.ShearLoad += ReportingUnitsConversion.PoundsOrNewtons(shearForce);
            }
            double theMaxMoment = ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.MaximumCapacityUtilization().cMoment);
            // Share of the largest applied moment found for the pole; double division yields
            // infinity or NaN rather than an exception if that moment is 0.
            pElementInfo.PercentAppliedMoment = 100.0 * (pElementInfo.MomentSumAtGL / theMaxMoment);
            //
            //	Stress and moment percentage at groundline.
            //
            double yieldStrengthAtGL = ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.AllowableBendingStressPsiAtHeight(0.0));
            // Total stress as a percentage of the allowable bending stress at height 0, the ground
            // line.
            pElementInfo.PercentPoleStressCapacity = 100.0 * (pElementInfo.TotalStress / yieldStrengthAtGL);
            //
            double maxEquivalentBendingMoment = ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.BendingMomentCapacityAtHeight(0.0));
            // The same moment sum as a percentage of the bending moment capacity at the ground
            // line.
            pElementInfo.PercentPoleMomentCapacity = 100.0 * (pElementInfo.MomentSumAtGL / maxEquivalentBendingMoment);
            return true;
        }
    }
}
