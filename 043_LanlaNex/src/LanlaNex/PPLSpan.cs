/*
 * Models one wire span hung from an insulator, a tap or a span bundle, and turns its stored
 * attributes into loads, sags, weights, 3D meshes, labels and report rows.
 * PrepareForBuildForceSummary must run before BuildForceSummary: it resolves the "Tension Type"
 * mode into cPrecomputedTension, which the force build reads to set tension, wind, gravity and
 * offset-bending components. The force build also records the largest tension seen, overall and
 * per whole-degree wind angle, and ImageIndex, AddMesh3D and FillElementInfo read those records to
 * flag spans over capacity. The static schema code registers every span attribute and fills
 * cOverlashedAttrsToHide, which the grid code uses to hide attributes on spans inside a bundle.
 * ConstrainCoordinates, Serialize and the copy methods keep tension, sag, rated strength and
 * weight consistent after values are edited, loaded or copied.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;

using static LanlaNex.TableDataPairEdit;


using LanteRio;
using System.Collections.Specialized;

namespace LanlaNex
{
    /// <summary>
    /// A span is a conductive or non-conductive wire or cable that stretches from one insulator to the next.  A span can contain Taps.
    /// </summary>
    public class PPLSpan : PPLElement
    {
        /// <summary>
        /// The schema key for this object
        /// </summary>
        public static string SchemaKey = "Span";
        /// <summary>
        /// Attribute key names for the span schema. The method bodies below use the literal strings
        /// rather than these constants, so renaming an attribute in DoBuildSchema means changing
        /// both the constant and every literal.
        /// </summary>
        public const string kType = "Type", kOwner = "Owner", kSpanDistanceInInches = "SpanDistanceInInches", kSpanEndHeightDelta = "SpanEndHeightDelta",
            kConductorDiameter = "ConductorDiameter", kPoundsPerInch = "PoundsPerInch", kMidspanDeflection = "MidspanDeflection",
            kVerticalOffset = "VerticalOffset", kHorizontalOffset = "HorizontalOffset", kSlackTension = "SlackTension", kTensionTable = "TensionTable";
        /// <summary>
        /// Collection of attributes hidden under a span bundle
        /// </summary>
        public static StringCollection cOverlashedAttrsToHide = new StringCollection();

        /// <summary>
        /// Largest tension passed to DoBuildForceSummary since the last ResetTension. ImageIndex
        /// and AddMesh3D compare it with RatedStrength times gSpanCapacityThreshold, and
        /// TensionAppliedAtWindAngle returns it when a wind angle has no entry of its own.
        /// </summary>
        protected double cMaxAppliedTension = 0.0;
        /// <summary>
        /// Set only in DoBuildForceSummary, and only on a bundle that has at least one qualifying
        /// child span. Nothing in this class resets it, so once set it stays set for later capacity
        /// checks.
        /// </summary>
        protected bool cApplyGO95CableTensionDeduction = false;
        /// <summary>
        /// Amount subtracted from RatedStrength before the capacity comparisons in ImageIndex and
        /// AddMesh3D. The result is floored at zero there.
        /// </summary>
        protected double cGO95CableTensionDeduction = 0.0;

        /// <summary>
        /// Tension of the most recent run at each wind angle, keyed by whole degrees.
        /// FillElementInfo reads it back through TensionAppliedAtWindAngle for the angle of maximum
        /// utilization.
        /// </summary>
        protected Dictionary<int, double> cTensionAppliedAtWindAngle = new Dictionary<int, double>();
        /// <summary>
        /// Clears both tension records before a new analysis. Without this call, the maximum from
        /// an earlier analysis carries into the next capacity check.
        /// </summary>
        public void ResetTension()
        {
            cMaxAppliedTension = 0.0;
            cTensionAppliedAtWindAngle.Clear();
        }
        /// <summary>
        /// NaN marks the value as not computed. PrepareForBuildForceSummary resets it to NaN on
        /// entry and fills it for spans outside a bundle. DoBuildForceSummary asserts that it is
        /// filled whenever tension is included.
        /// </summary>
        public double cPrecomputedTension = double.NaN;

        /// <summary>
        /// Used by the normalisation loops that add or subtract whole turns from angles.
        /// </summary>
        private const double TwoPI = 2.0 * Math.PI;

        /// <summary>
        /// span capacity threshold, wires over capacity to this will be treated specially in totals
        /// </summary>
        public static double gSpanCapacityThreshold = 1.0;



        /// <summary>
        /// The span length is stored in the SpanDistanceInInches attribute, so this property and
        /// direct attribute reads always agree.
        /// </summary>
        public override double LengthInInches
        {
            get { return GetValueDouble("SpanDistanceInInches"); }
            set { SetValue("SpanDistanceInInches", value); }
        }
        /// <summary>
        /// needs to run before build forces in order to set up the tension in the context of the span bundle
        /// or tap offset
        /// </summary>
        /// <param name="pLAC"></param>
        public void PrepareForBuildForceSummary(LoadAnalysisConstants pLAC, FORCE_SUMMARY_MODE pMode)
        {
            // Clearing first means a failed or skipped computation never leaves the tension from
            // an earlier load case in place.
            cPrecomputedTension = double.NaN;
            // sag isn't affected by properties of the bundle as whole, so short circuit it
            if (Parent is PPLSpanBundle)
            {
                // Bundle members keep NaN. BuildForceSummary passes pIncludeTension = false for
                // them, so the missing value is never read.
                return;
            }
            double tension = 0.0;
            // Every branch below ends with a value in tension. The three computed branches fall
            // back to the static Tension attribute when anything throws.
            string tensionType = GetValueString("Tension Type");
            switch (tensionType)
            {
                // Static and Manual both use the operator-entered tension as it is, with no
                // catenary solution.
                case "Static":
                case "Manual":
                    tension = GetValueDouble("Tension");
                    break;

                // Slack uses its own attribute, so a slack span keeps its low tension even when
                // the Tension attribute holds a normal stringing value.
                case "Slack":
                    tension = GetValueDouble("SlackTension");
                    break;

                // Table mode looks up tension by span length from the TensionTable attribute.
                case "Table":
                    try
                    {
                        DataPairSet tensionTable = new DataPairSet();
                        // The table unit settings are static and shared. SetSagFromTable sets the
                        // value units to inches, so each parse sets positions to inches and values
                        // to pounds again first. Without this step the previous parse's units
                        // would apply.
                        DataPairSet.TableValuePair.gPositionUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
                        DataPairSet.TableValuePair.gValueUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
                        tensionTable.ParseTokens(GetValueAndConvertToString("TensionTable"));
                        double spanLengthInches = GetValueDouble("SpanDistanceInInches");
                        // The lookup key is the current horizontal span length in inches, so
                        // changing the length changes the tension this mode yields.
                        tension = tensionTable.GetValueAtPositionInInches(spanLengthInches);
                    }
                    catch
                    {
                        // Any parse or lookup failure is reported and the static Tension value is
                        // used instead.
                        PPLMain.DebugFail("Error computing tension", "PrepareForBuildForceSummary");
                        tension = GetValueDouble("Tension");
                    }
                    break;

                // Both sag-driven modes solve the catenary from the stored sag to get the loaded
                // tension.
                case "Sag to Tension":
                case "Sag Table":
                    try
                    {
                        // In Sag Table mode, MidspanDeflection is first rewritten from the table
                        // at the current length, so the engine solves from the table sag rather
                        // than from a stale stored value.
                        if (tensionType == "Sag Table")
                        {
                            SetSagFromTable();  // update from table with the requested span length
                        }
                        // The engine solves in LOADING mode through a wrapper around this span and
                        // the load-case constants.
                        LanteRioEngine engine = new LanteRioEngine();
                        engine.cCatenarySpan = new LanteRio.SpanWrapper(this, pLAC, false);
                        engine.SagToTensionCalculation(LanteRioEngine.MODE.LOADING);
                        // The horizontal component H of the minimum-temperature catenary becomes
                        // the design tension.
                        tension = engine.cMinTempCatenary.H;
                    }
                    catch
                    {
                        PPLMain.DebugFail("Error computing tension", "PrepareForBuildForceSummary");
                        tension = GetValueDouble("Tension");
                    }
                    break;

                // Tension to Sag runs the opposite solution from the stringing tension. The loaded
                // tension is still taken as the minimum-temperature H.
                case "Tension to Sag":
                    try
                    {
                        LanteRioEngine engine = new LanteRioEngine();
                        engine.cCatenarySpan = new LanteRio.SpanWrapper(this, pLAC, false);
                        engine.TensionToSagCalculation(LanteRioEngine.MODE.LOADING);
                        tension = engine.cMinTempCatenary.H;
                    }
                    catch
                    {
                        PPLMain.DebugFail("Error computing tension", "PrepareForBuildForceSummary");
                        tension = GetValueDouble("Tension");
                    }
                    break;

                // Any other or unrecognised Tension Type uses the Tension attribute.
                default:
                    tension = GetValueDouble("Tension");
                    break;
            }
            // This is the only place that fills the value DoBuildForceSummary reads.
            cPrecomputedTension = tension;
        }

        /// <summary>
        /// The code assumes that all wires are held by catenary and not some kind of absurd strength of material standin such as noodles.
        /// </summary>
        /// <param name="pLAC"></param>
        /// <returns></returns>
        public override ForceSummary BuildForceSummary(LoadAnalysisConstants pLAC, FORCE_SUMMARY_MODE pMode)
        {
            // A span inside a bundle contributes wind and weight but no tension, because the
            // bundle element carries tension for the whole group.
            return DoBuildForceSummary(pLAC, pMode, !(Parent is PPLSpanBundle));
        }

        /// <summary>
        /// Builds one ForceSummary for this span. It holds a tension component, a wind component, a
        /// gravity component and an offset-bending component, plus two heights above ground line.
        /// pIncludeTension controls whether cPrecomputedTension is applied and recorded.
        /// </summary>
        public ForceSummary DoBuildForceSummary(LoadAnalysisConstants pLAC, FORCE_SUMMARY_MODE pMode, bool pIncludeTension)
        {
            // The deduction settings are copied only onto a bundle, and only if at least one child
            // span qualifies.
            if (pLAC.cApplyGO95CableTensionDeduction && this is PPLSpanBundle)
            {
                foreach (PPLElement child in Children)
                {
                    // Among the schema's SpanType values, only Primary and Secondary end in "y". A
                    // bundle with any child of another type, or with an empty type, takes the
                    // deduction.
                    if (child is PPLSpan && !child.GetValueString("SpanType").EndsWith("y")) // neutral or secondary
                    {
                        // why loop?  want the deduction if at least one of the wires in the bundle needs it
                        cApplyGO95CableTensionDeduction = pLAC.cApplyGO95CableTensionDeduction;
                        cGO95CableTensionDeduction = pLAC.cGO95CableTensionDeduction;
                        break;
                    }
                }
            }

            // cElement ties the summary back to this span, so report code can gather the summaries
            // belonging to one element.
            ForceSummary span = new ForceSummary();
            span.cElement = this;
            // subtract bury depth from computed so that CL method will be accurate
            span.cHeightOfForceApplicationAboveGLinInches = GetForceHeightFromButt() - BuryDepth;
            // Both heights are measured from the butt, so subtracting the bury depth makes them
            // heights above ground line. The "actual" height is then shifted by the insulator type
            // below, while the application height is not.
            span.cHeightOfActualForceAboveGLinInches = GetRealWorldHeightFromButt() - BuryDepth;

            // Assume a span is a one element array, adjust moment arms based on this assumption
            double tapAdj = 1.0;
            // When this span hangs from a tap on another span, every load is scaled by tapAdj.
            // tapAdj is the fraction of the parent span beyond the tap. Example: a parent 1200 in
            // long with the tap at 300 in gives (1200 - 300) / 1200 = 0.75. ConstrainCoordinates
            // keeps span lengths at least 1 inch, which normally keeps this divisor above zero.
            if (Parent is PPLTap)
            {
                PPLTap tap = (PPLTap)Parent;
                if (tap.Parent is PPLSpan)
                {
                    PPLSpan span2 = (PPLSpan)tap.Parent;
                    double offset = tap.GetValueDouble("OffsetInches");
                    double len2 = span2.GetValueDouble("SpanDistanceInInches");
                    tapAdj = (len2 - offset) / len2;
                }
            }

            // Conductor diameter in inches. It shifts the force height here and sets the bare wind
            // diameter further down.
            double cd = GetValueDouble("ConductorDiameter");
            // Pin and Post insulators hold the wire on top, so its centre sits half a diameter
            // higher. Underhung holds it below. Example: cd 0.5 moves the actual height by +0.25
            // or -0.25 in. Other insulator types leave it unchanged.
            if (Parent is PPLInsulator)
            {
                string insulatorType = Parent.GetValueAndConvertToString("Type");
                switch (insulatorType)
                {
                    case "Pin":
                    case "Post":
                        span.cHeightOfActualForceAboveGLinInches += cd / 2;
                        break;
                    case "Underhung":
                        span.cHeightOfActualForceAboveGLinInches -= cd / 2;
                        break;
                    default:
                         break;
                }
            }

            // World bearing of the span in radians. The horizontal tension acts along it, and the
            // wind direction is measured against it.
            double tensionAngle = GetRealWorldCoordinateA();
            double len = GetValueDouble("SpanDistanceInInches");
            // End height difference in inches. Below, it tilts the wire's wind load into a
            // vertical component.
            double tensionLeft = GetValueDouble("SpanEndHeightDelta");
            // Stays zero when tension is excluded or the span is level. It also enters the offset
            // weight moment further down.
            double tensionVert = 0.0;
            if (pIncludeTension)
            {
                // If this fires, PrepareForBuildForceSummary was not called. A NaN tension would
                // then flow into every tension-derived value and into the wind-angle record.
                PPLMain.DebugAssert(!double.IsNaN(cPrecomputedTension), "Tension not computed:  Call PrepareForBuildForceSummary");
                // Overload factor for wire tension. It multiplies the horizontal tension; the
                // vertical tension component is not multiplied by it here.
                double olf = pLAC.GetAppliedWireTensionOLF();
                double Ht = cPrecomputedTension;

                // The record keeps the raw precomputed tension, before the overload factor and the
                // tap fraction, so capacity checks compare unfactored tension with rated strength.
                if (Ht > cMaxAppliedTension)
                {
                    cMaxAppliedTension = Ht;
                }
                // The wind-angle key is the integer part of cWindAngle in degrees, so angles that
                // give the same integer share one slot and the last run wins.
                int wa = (int)(pLAC.cWindAngle * 180.0 / Math.PI);
                if (cTensionAppliedAtWindAngle.ContainsKey(wa))
                {
                    cTensionAppliedAtWindAngle[wa] = Ht;
                }
                else
                {
                    cTensionAppliedAtWindAngle.Add(wa, Ht);
                }
                // Horizontal tension along the span bearing, in pounds: Ht times the overload
                // factor times the tap fraction. Example: Ht 3000, olf 1.5, tapAdj 1 gives 4500
                // lbs.
                span.cTensionLoadComponent.SetHorizontalForce(tensionAngle, Ht * olf * tapAdj, olf);
                // Same attribute as tensionLeft, read again for the vertical split.
                double tensionVertF = GetValueDouble("SpanEndHeightDelta");
                double cosT = 0.0;
                // Rounding treats end deltas under half an inch as level. 0.4 in rounds to 0 and
                // is skipped; 0.6 in rounds to 1 and is resolved.
                if (Math.Round(tensionVertF) != 0.0)
                {
                    // returns a positive angle between 0 and PI
                    double deltaAngle = LoadComponent.GetVectorAngle(Math.Abs(len), -tensionVertF, 0.0, 0.0);
                    // The angle must lie within 0 to π, so its cosine gives the signed vertical
                    // share and its sine is non-negative.
                    PPLMain.DebugAssert(deltaAngle >= 0.0 && deltaAngle <= Math.PI);
                    // The cosine sets how much of Ht acts vertically. A level wire would give zero
                    // here.
                    cosT = Math.Cos(deltaAngle);
                    tensionVert = Ht * cosT;  // cosT is going to be between -1 and 1, so an end drop will have the same sign as
                    // tensionvert, and an end rise will have the opposite sign.
                    span.cTensionLoadComponent.SetForceVertical(tensionVert * tapAdj, olf);
                    // The horizontal axes are scaled by |sin|, so the horizontal share shrinks as
                    // the vertical share grows on a steep span.
                    double tensionAngleFactor = Math.Abs(Math.Sin(deltaAngle));
                    span.cTensionLoadComponent.cForceAxisA *= tensionAngleFactor;  // tension vert is signed, either end drop or rise
                    span.cTensionLoadComponent.cForceAxisB *= tensionAngleFactor;
                }
            }
            // Wind direction in radians from the load-case constants.
            double delta = pLAC.cWindAngle;
            // Direction perpendicular to the span, a quarter turn past its bearing. The transverse
            // wind force is applied along it.
            double targetAngle = tensionAngle + (Math.PI / 2.0);
            // Lifts the wind angle by whole turns until it is no longer below targetAngle.
            // deltaAngles is used below only through Cos and Sin.
            for (; delta < targetAngle; delta += TwoPI)
            {
            }
            // Example: span bearing 0 and wind π/2 gives targetAngle π/2, the loop does not run,
            // and deltaAngles is 0, so cos is 1 and the full transverse load applies. With wind 0,
            // delta becomes 2π, deltaAngles is 3π/2, and cos is 0, so wind along the wire adds no
            // transverse load.
            double deltaAngles = delta - targetAngle;
            // Scales the transverse wind by how squarely the wind meets the wire.
            double cosDeltaAngle = Math.Cos(deltaAngles);

            // compute the effective diameter of the wire, wind area will be this effective diameter times
            // the length of the catenary plus diameter of the wire times deflection.
            // these amounts to increase the wire projected diameter by a small amount from the catenary sag
            double effectiveDiameter = 0.0;
            // A bundle element uses the bundle cross-section divided among its spans, plus ice on
            // both sides. Example, MIN_CIRCLE: bounding radius 1.5 in, 3 spans, ice 0.5 in gives
            // 3.0 / 3 + 1.0 = 2.0 in.
            if (this is PPLSpanBundle) // single span or spanbundle, effective diameter is the bundle diameter by definition
            {
                PPLSpanBundle bundle = (PPLSpanBundle)this;
                switch (bundle.WindMode)
                {
                    case PPLSpanBundle.WINDICE_MODE.MIN_CIRCLE:
                        // Each member's share of the bounding-circle diameter.
                        effectiveDiameter = bundle.BundleBoundingCircleRadius * 2.0 / bundle.TotalSpansInBundle;
                        effectiveDiameter += pLAC.cIceThickness * 2.0;
                        break;
                    // The vertical cross-section of the hull is shared equally among the spans.
                    case PPLSpanBundle.WINDICE_MODE.CONVEX_HULL:
                        effectiveDiameter = bundle.BundleVerticalCrossSection / bundle.TotalSpansInBundle;
                        effectiveDiameter += pLAC.cIceThickness * 2.0;
                        break;
                    // CONCAVE_HULL averages the member's hull share with one conductor diameter.
                    // Example: share 1.0 and cd 0.5 give 0.75 before ice.
                    case PPLSpanBundle.WINDICE_MODE.CONCAVE_HULL:
                        effectiveDiameter = bundle.BundleVerticalCrossSection / bundle.TotalSpansInBundle;
                        effectiveDiameter += cd;  // plus one cd
                        effectiveDiameter /= 2.0;  // half the cd
                        effectiveDiameter += pLAC.cIceThickness * 2.0;
                        break;
                    // Any other wind mode falls back to the plain conductor diameter plus ice.
                    default:
                        effectiveDiameter = cd;
                        effectiveDiameter += pLAC.cIceThickness * 2.0;
                        break;
                }
            }
            else if (Parent is PPLSpanBundle)  // leaf with bundle parent
            {
                // A member inside a bundle uses the same shares as the bundle. In the MIN_CIRCLE,
                // CONVEX_HULL and CONCAVE_HULL cases no ice is added; ice is added only in the
                // default case.
                PPLSpanBundle bundle = (PPLSpanBundle)Parent;
                switch (bundle.WindMode)
                {
                    case PPLSpanBundle.WINDICE_MODE.MIN_CIRCLE:
                        effectiveDiameter = bundle.BundleBoundingCircleRadius * 2.0 / bundle.TotalSpansInBundle;
                        break;
                    case PPLSpanBundle.WINDICE_MODE.CONVEX_HULL:
                        effectiveDiameter = bundle.BundleVerticalCrossSection / bundle.TotalSpansInBundle;
                        break;
                    case PPLSpanBundle.WINDICE_MODE.CONCAVE_HULL:
                        effectiveDiameter = bundle.BundleVerticalCrossSection / bundle.TotalSpansInBundle;
                        effectiveDiameter += cd;  // plus one cd
                        effectiveDiameter /= 2.0;  // half the cd
                        break;
                    // Default mode for a member: its own diameter plus ice on both sides, as for a
                    // lone span.
                    default:
                        effectiveDiameter = cd;
                        effectiveDiameter += pLAC.cIceThickness * 2.0;
                        break;
                }
            }
            else  // lone span
            {
                // A lone span uses its own diameter plus ice on both sides. Example: 0.5 in with
                // 0.25 in ice gives 1.0 in.
                effectiveDiameter = cd;
                effectiveDiameter += pLAC.cIceThickness * 2.0;
            }
            // Extra wire length from a drip loop, counted in the wind area. It stays zero without
            // a loop.
            double dripLoopLength = 0.0;
            // The loop is treated as an ellipse with semi-axes L/2 and H/2, and its perimeter is
            // approximated by 2π times the square root of the mean of the squared semi-axes.
            if (GetValueBoolean("HasDripLoop"))
            {
                double dripLoopLen = GetValueDouble("DripLoopLength");
                double dripLoopHeight = GetValueDouble("DripLoopHeight");
                // Example with the defaults L = 20 in and H = 10 in: sqrt(2 × (100 + 25)) = 15.81,
                // times π = 49.67 in. Half of that, 24.84 in, is charged to this span.
                double dripLoopWireLength = Math.PI * Math.Sqrt(2.0 * (Math.Pow(dripLoopLen / 2.0, 2.0) + Math.Pow(dripLoopHeight / 2.0, 2.0)));
                dripLoopLength += dripLoopWireLength / 2.0; // half of one drip loop is on this span
            }
            // include catenary sag average
            effectiveDiameter *= len + dripLoopLength;
            // Example: a 1.0 in effective diameter over 600 in gives 600 sq in, halved to 300 sq
            // in.
            effectiveDiameter /= 2.0;  // half area, because of 45 degree angle

            // The box area is added after the halving, so it counts in full. The defaults, 8 in ×
            // 20 in, add 160 sq in.
            if (GetValueBoolean("HasInlineBox"))
            {
                double diam = GetValueDouble("BoxDiameter");
                double len2 = GetValueDouble("BoxLength");
                effectiveDiameter += diam * len2;
            }

            // Converts square inches to square feet for the wind pressure formulas. Example: 460
            // sq in becomes 3.19 sq ft.
            effectiveDiameter /= 144.0; // surface area in sq ft

            // Transverse wind overload factor. It scales both the vertical wind share and the
            // horizontal wind force.
            double olfTransverseWind = pLAC.GetAppliedTransverseWindOLF();

            // if there's an end rise or end drop, where one end is higher than the other, need to include that in wind
            if (Math.Abs(tensionLeft) > 1.0 && len > 1.0)
            {
                // vector angle from the perspective of the wire sagging with the left or right end held
                double af = Math.Sin(Math.Atan(tensionLeft / len));
                // Example: a 60 in rise over 600 in gives af = sin(atan(0.1)) ≈ 0.0995. With
                // deltaAngles 0, the sine is 0 and no vertical share results. With deltaAngles
                // 3π/2, adjustedX is +0.0995.
                double adjustedX = -Math.Sin(deltaAngles) * af; // how much the wire is side tilted by direction and end rise
                // Uses plain wind pressure even when the 250C branch below is chosen for the
                // horizontal load.
                double udl = effectiveDiameter * pLAC.cWindPressure * olfTransverseWind * adjustedX;
                // The sign of adjustedX decides whether this wind share pushes the span up or
                // down.
                span.cWindLoadComponent.SetForceVertical(udl * tapAdj, olfTransverseWind);
            }

            // NESC 250C formula lumps Kz and Gf together because they are a direct result of height about ground.
            // Compute a UDL to apply to wire along horiz axis, then cosine facing angle with what is assumed to be
            // the maximum normally-oriented UDL from wind on spillage of one unit of area on the pole centerline to
            // yield the apparent UDL for this one span from its orientation and wind exposure, then distribute this UDL (W)
            // along the length of the span to solve the BM.
            double totalUDL = 0.0;
            // With 250C, pressure comes from basic wind speed and height-dependent Kz and Gf
            // rather than from a fixed pressure.
            if (pLAC.cApply250C)
            {
                // Kz and Gf use the application height above ground line, not the
                // insulator-adjusted actual height.
                double height = span.cHeightOfForceApplicationAboveGLinInches;
                // Gf comes from this class's Grf override, which also depends on the span length.
                double kz = Kz(height);
                double Gf = Grf(height);
                // The 0.00256 × V² term gives pressure in pounds per square foot from wind speed
                // in mph. Example: 90 mph gives 0.00256 × 8100 ≈ 20.7 psf before Kz, Gf, the shape
                // factor, the overload factor and the facing cosine.
                totalUDL = 0.00256 * effectiveDiameter * Math.Pow(pLAC.cBasicWind, 2.0) * kz * Gf * WindDragCoefficient_or_NESCShapeFactor() * olfTransverseWind * cosDeltaAngle;
                span.cWindLoadComponent.cKz = kz;
                span.cWindLoadComponent.cGrf = Gf;
            }
            else
            {
                // Fixed-pressure path: area in sq ft times the load-case wind pressure times the
                // drag coefficient, the overload factor and the facing cosine.
                totalUDL = effectiveDiameter * pLAC.cWindPressure * WindDragCoefficient_or_NESCShapeFactor() * olfTransverseWind * cosDeltaAngle;
            }
            // The wind force acts perpendicular to the span and is scaled by the tap fraction like
            // the other loads.
            span.cWindLoadComponent.SetHorizontalForce(targetAngle, totalUDL * tapAdj, olfTransverseWind);

            // Passing false excludes child elements. The weight returned is already this span's
            // SplitPercent share of wire and ice, plus any child weights.
            double weight = ElementWeightInLbs(pLAC, false);
            // Vertical overload factor, applied to the weight and to the offset weight moment.
            double vertOLF = pLAC.GetAppliedVerticalOLF();
            weight *= vertOLF;
            // Unlike the tension and wind components, gravity is not scaled by tapAdj here,
            // although the weight moment below is.
            span.cGravityLoadComponent.SetForceVertical(weight, vertOLF);

            // Origin of the span at its attachment, after any horizontal and vertical offsets.
            Point3D realWorldSpanOrigin = GetRealWorldSpanOrigin();

            // The butt-relative height is kept before the bury depth is removed, because
            // RadiusAtDistanceFromButt below expects a distance from the butt.
            double spanHeight = realWorldSpanOrigin.Y;

            // Point3D is a struct, so this changes only the local copy.
            realWorldSpanOrigin.Y -= BuryDepth;

            // go back to world height and back out bury to figure out how much leverage we have
            // about the axis to resolve to the gl point
            double offsetFromCL = Math.Sqrt(Math.Pow(realWorldSpanOrigin.X, 2.0) + Math.Pow(realWorldSpanOrigin.Z, 2.0));

            // if the parent is an insulator, and the insulator is deadend or suspension,
            // then the span is within the pole, and so the offsetFromCL is within the pole
            // the offset from the CL where the load is being applied is not the same

            // if this is a drop, the insulator CL vertical will lean from the pole
            // CL vertical.  If the span is sloped, the offset will effectively sort
            // of  counter it by nature of extending from the centerline
            if (Parent is PPLInsulator)
            {
                // Suspension and deadend attachments put the wire at the pole surface. The lever
                // arm becomes the pole radius at that height instead of the horizontal distance of
                // the insulator tip.
                string pt = Parent.TypeString;
                // Exact string match on the parent's type string; any other insulator type keeps
                // the computed offset.
                if (pt == "Suspension" || pt == "Deadend")
                {
                    PPLPole pole = GetPole();
                    if (pole != null)
                    {
                        // Without a pole, the computed offset from the centreline is kept.
                        offsetFromCL = pole.RadiusAtDistanceFromButt(spanHeight);
                    }
                }
            }
            // the span can also connect to a tap, and in this case it's at the pole CL
            else if (Parent is PPLTap)
            {
                // A tap also uses the pole radius at the attachment height when a pole exists.
                PPLPole pole = GetPole();
                if (pole != null)
                {
                    offsetFromCL = pole.RadiusAtDistanceFromButt(spanHeight);
                }
            }
            // instead of taking slope into account for leverage, just assume it in the angles
            double cLAngle = LoadComponent.GetVectorAngle(realWorldSpanOrigin.X, -realWorldSpanOrigin.Z, 0.0, 0.0);

            // Offset moment in ft-lbs: lever arm in feet times the weight plus the vertical
            // tension. Example: 24 in with 50 lbs and no vertical tension gives 2 × 50 = 100
            // ft-lbs.
            double weightMoment = (offsetFromCL / 12.0) * (weight + tensionVert);
            // The bending acts toward cLAngle, the horizontal direction of the attachment from the
            // pole centreline.
            span.cOffsetBendingLoadComponent.AddBending(cLAngle, weightMoment * tapAdj, vertOLF);
            // Factored horizontal tension times the lever arm in feet.
            double tensionMoment = span.cTensionLoadComponent.ForceHorizontalMagnitude * (offsetFromCL / 12.0);
            // Bearing of the horizontal tension, read back from the component just set.
            double tensionAngle2 = span.cTensionLoadComponent.ForceHorizontalAngle;
            // dont' really know what direction to send this result or what to compare it to,
            // that's why it's just recorded in the VT component
            span.cOffsetBendingLoadComponent.SetBendingLoadVerticalTorsion(tensionMoment * tapAdj * Math.Sin(cLAngle - tensionAngle2) / -1.0, 1.0);

            // Both heights must be real numbers. A NaN here usually comes from the bury depth or
            // the height lookups.
            PPLMain.DebugAssert(!double.IsNaN(span.cHeightOfActualForceAboveGLinInches));
            PPLMain.DebugAssert(!double.IsNaN(span.cHeightOfForceApplicationAboveGLinInches));

            // This ends up getting corrected later because the pole portion gets taken out and applied as a UDL.
            return span;
        }

        /// <summary>
        /// returns the tagged value for the run with the highest magnitude tension, during the maximum load computation
        /// </summary>
        public double TensionAppliedAtWindAngle(double pWindAngleRadians)
        {
            // Same conversion as in DoBuildForceSummary: whole degrees truncated toward zero.
            // Example: 0.79 rad is 45.26°, so key 45 matches a run recorded at 0.7854 rad.
            int wa = (int)(pWindAngleRadians * 180.0 / Math.PI);
            if (cTensionAppliedAtWindAngle.ContainsKey(wa))
            {
                return cTensionAppliedAtWindAngle[wa];
            }
            // An angle never recorded returns the overall maximum, so callers always get a number.
            // It is 0 after ResetTension.
            return cMaxAppliedTension;
        }
        /// <summary>
        /// Read-only view of the running maximum. ResetTension clears it.
        /// </summary>
        public double MaxAppliedTension { get { return cMaxAppliedTension; } }

        /// <summary>
        /// Gust response factor used in the 250C branch of DoBuildForceSummary. It depends on
        /// height above ground and span length. Example: 30 ft and 50 ft give G0 = 0.346 ×
        /// (33/30)^(1/7) ≈ 0.3507 and Rl = 1 / (1 + 40/220) ≈ 0.8462. The result is (1 + 2.7 ×
        /// 0.3507 × 0.9199) / 1.43² ≈ 0.915.
        /// </summary>
        public override double Grf(double pHeightAboveGLinInches)
        {
            // this isn't the height above GL and C / L, this is just the length of the span
            // Grf will be computed in the loading.
            double Lisft = GetValueDouble("SpanDistanceInInches") / 12.0;
            // Height in feet. A height of zero makes 33 / Hbft infinite, and the result is then
            // infinite.
            double Hbft = pHeightAboveGLinInches / 12.0;

            // table 2-4, for obstructed locations
            double G0mtf = 0.346 * Math.Pow((33.0 / Hbft), 1.0 / 7.0);
            // Longer spans give a smaller Rl. 0.8 × length in feet is compared with 220.
            double Rlm = 1.0 / (1.0 + (0.8 * Lisft) / 220.0);
            // Used squared as the final divisor: 1.43² = 2.0449.
            double Zm = 1.43;
            return (1.0 + (2.7) * G0mtf * Math.Pow(Rlm, 1.0 / 2.0)) / Math.Pow(Zm, 2.0);
        }


        /// <summary>
        /// Determine the smallest closest difference between two angles returned as radians
        /// </summary>
        /// <param name="firstAngle"></param>
        /// <param name="secondAngle"></param>
        /// <returns></returns>
        private double DiffAngles(double firstAngle, double secondAngle)
        {
            // Wraps the difference into -π to π, giving the shorter signed turn. Example: from
            // 350° to 10° the raw difference is -340°, and one added turn gives +20°.
            double difference = secondAngle - firstAngle;
            while (difference < -Math.PI) difference += TwoPI;
            while (difference > Math.PI) difference -= TwoPI;
            return difference;
        }

        /// <summary>
        /// a span doesn't have a final sag computed until we feed meteorological loading to it.
        /// this function computes that now
        /// </summary>
        public LanteRioEngine GetSagsForClearanceAnalysis(LoadAnalysisConstants pLAC)
        {
            // Any exception in setup or in the solution makes this return null. FillElementInfo
            // checks for null before reading sags.
            try
            {
                // The same mode string as in PrepareForBuildForceSummary, but each engine here
                // runs in CLEARANCE mode.
                string tensionType = GetValueString("Tension Type");
                switch (tensionType)
                {
                    // Both sag modes solve from the stored MidspanDeflection. SetSagFromTable is
                    // not called here, so Sag Table uses whatever sag was last written.
                    case "Sag to Tension":
                    case "Sag Table":
                        // clearance condition case
                        LanteRioEngine engine = new LanteRioEngine();
                        // A new wrapper per call; nothing is cached between calls.
                        engine.cCatenarySpan = new SpanWrapper(this, pLAC, false);
                        engine.SagToTensionCalculation(LanteRioEngine.MODE.CLEARANCE);
                        return engine;
                    // Slack overrides the wrapper's minimum-temperature tension with SlackTension
                    // before solving for sag.
                    case "Slack":
                        double tension = GetValueDouble("SlackTension");
                        LanteRioEngine engine2 = new LanteRioEngine();
                        engine2.cCatenarySpan = new SpanWrapper(this, pLAC, false);
                        engine2.cCatenarySpan.MinTempTensionLbs = tension;
                        engine2.TensionToSagCalculation(LanteRioEngine.MODE.CLEARANCE);
                        return engine2;
                    // Static, Table, Manual, Tension to Sag and any unknown mode solve sag from
                    // the wrapper's own tension setting.
                    default:
                        LanteRioEngine engine3 = new LanteRioEngine();
                        engine3.cCatenarySpan = new SpanWrapper(this, pLAC, false);
                        engine3.TensionToSagCalculation(LanteRioEngine.MODE.CLEARANCE);
                        return engine3;
                }
            }
            catch
            {
            }
            return null;
        }


        /// <summary>
        /// Compute and return the projected wind area in square inches for a given wind angle.  This is the current setting of
        /// wind angle in the PPLLAC.  This computation is an area of the diameter/ceil(diameter) box intersect the catenary deflected length box,
        /// not really a computation of the unit area of the catenary surface.  If I were to remove the catenary deflection, it would
        /// be accurate however.  Bundled span computation is only within a bundle not across the collection of wires considered 
        /// the bundle.  To compute across the collection of wires from a hash value, use the wind area from the parent bundle elements.
        /// </summary>
        /// <param name="pLAC"></param>
        /// <returns></returns>
        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            // Area sum for this element. Depending on the case, the base comes from the bundle
            // share or from IndividualSpanWindArea. Children are added when asked.
            double ret = 0.0;
            // A bundle element uses its per-span share of the bundle cross-section, in the same
            // way as in DoBuildForceSummary.
            if (this is PPLSpanBundle) // single span or spanbundle, effective diameter is the bundle diameter by definition
            {
                PPLSpanBundle bundle = (PPLSpanBundle)this;
                switch (bundle.WindMode)
                {
                    case PPLSpanBundle.WINDICE_MODE.MIN_CIRCLE:
                        ret = bundle.BundleBoundingCircleRadius * 2.0 / bundle.TotalSpansInBundle;
                        break;
                    case PPLSpanBundle.WINDICE_MODE.CONVEX_HULL:
                        ret = bundle.BundleVerticalCrossSection / bundle.TotalSpansInBundle;
                        break;
                    // CONCAVE_HULL averages the bundle share with this span's individual area.
                    case PPLSpanBundle.WINDICE_MODE.CONCAVE_HULL:
                        ret = bundle.BundleVerticalCrossSection / bundle.TotalSpansInBundle;
                        ret += IndividualSpanWindArea(pLAC);
                        ret /= 2.0;
                        break;
                    default:
                        ret = IndividualSpanWindArea(pLAC);
                        break;
                }
            }
            else if (Parent is PPLSpanBundle) // leaf with bundle parent
            {
                // A member of a bundle uses its parent's share in the same way.
                PPLSpanBundle bundle = (PPLSpanBundle)Parent;
                switch (bundle.WindMode)
                {
                    case PPLSpanBundle.WINDICE_MODE.MIN_CIRCLE:
                        ret = bundle.BundleBoundingCircleRadius * 2.0 / bundle.TotalSpansInBundle;
                        break;
                    case PPLSpanBundle.WINDICE_MODE.CONVEX_HULL:
                        ret = bundle.BundleVerticalCrossSection / bundle.TotalSpansInBundle;
                        break;
                    case PPLSpanBundle.WINDICE_MODE.CONCAVE_HULL:
                        ret = bundle.BundleVerticalCrossSection / bundle.TotalSpansInBundle;
                        ret += IndividualSpanWindArea(pLAC);
                        ret /= 2.0;
                        break;
                    default:
                        ret = IndividualSpanWindArea(pLAC);
                        break;
                }

            }
            else // lone span, bundles are also lone span unless parent is bundle
            {
                // A lone span uses its own projected area.
                ret = IndividualSpanWindArea(pLAC);
            }

            // Children such as taps and additions add their own projected areas recursively.
            if (pIncludeChildren)
            {
                foreach (PPLElement child in Children)
                {
                    ret += child.ProjectedWindArea(pLAC, pIncludeChildren);
                }
            }
            return ret;
        }

        /// <summary>
        /// Individual span absolute area in square inches, this can be added to other spans
        /// </summary>
        /// <param name="pLAC">A load analysis constants data set</param>
        /// <returns>a wind area in square inches</returns>
        public double IndividualSpanWindArea(LoadAnalysisConstants pLAC)
        {
            // Projected area in square inches of one wire for the current wind angle. Its
            // length-facing and sag-facing parts are weighted by the cosine and sine of the wind
            // angle relative to the span.
            double mLen = GetValueDouble("SpanDistanceInInches");
            // Sag in inches, used both to lengthen the wire and as the side-on depth.
            double mPM = GetValueDouble("MidspanDeflection");

            double mDia = GetValueDouble("ConductorDiameter");
            // Ice thickness is added once to the diameter here.
            mDia += pLAC.cIceThickness;

            // project an amount of horizontal area based on the longest edge
            // which would either be the unsagged length when cos t = 1
            // or the sagged deflected length plus nA when cos t = 0
            double unSaggedLength = CatenaryLength(mLen, mPM);
            // this assumes a perpendicular angle to PM will take
            // out the horizontal length first

            double deflectedAngle = GetRealWorldCoordinateA() - pLAC.cWindAngle;
            // Example: a 600 in level span with no sag, diameter 0.5 in, and wind square to the
            // wire axis (deflectedAngle 0) gives |cos 0| × 600 × 0.5 = 300 sq in. At
            // deflectedAngle π/2 only the sag term remains.
            return Math.Abs(Math.Cos(deflectedAngle) * (unSaggedLength * mDia)) + Math.Abs(Math.Sin(deflectedAngle) * (mDia * mPM));
        }

        /// <summary>
        /// returns an estimate of the length of the sagged span
        /// </summary>
        /// <param name="cSpanLength"></param>
        /// <param name="pMidspanDeflection"></param>
        /// <returns></returns>
        protected double CatenaryLength(double cSpanLength, double pMidspanDeflection)
        {
            // Total length of the sagged wire in inches, summed as straight chords over 32 equal
            // horizontal steps.
            double ret = 0.0;
            // A zero span length returns 0 at once. Without this check, the step size would be
            // zero and the loop below could not advance.
            if (cSpanLength == 0.0)
            {
                return ret; // all done
            }
            // a rough computation of at how surface area is impacted from the UDL normal to the point
            // returns a number between 0 and PI

            // the sum of the lengths of each small hypotenuse over the relative vertical height above the lowest positive point.
            //
            // as breakdown increases the accuracy improves, but so does the processing time because of sin, cos, hyperbolic sin and cos etc
            //
            // breakdown of 24 or more is probably good to 0.1%
            //
            // breakdown of 32 or more is probably good to 0.05%
            //
            // breakdown of 64 or higher is probably good to 0.00003%

            // also the same as the sums of the tangent lengths between all points

            int breakdown = 32;
            // using the tangent formula
            // this is the tangent at x =0 of a cosh
            double minTan = Math.Cosh(Math.PI) - Math.Cosh(0); // tan(0 deg)
            // minTan is cosh(π) - 1 ≈ 10.592 and maxTan is 1. They scale the cosh profile so the
            // ends sit at 0 and midspan at -sag.
            double maxTan = Math.Cosh(0); // tan( 90.0 deg)
            // Counts the points visited. The first point only seeds the previous-point values.
            int pt = 0;

            // The previous point's coordinates, used to form each chord.
            double yM1 = 0.0;
            double xM1 = 0.0;
            // x runs from -len/2 to +len/2 in len/32 steps. The +0.001 allowance keeps the last
            // point, despite rounding in the repeated addition, giving 33 points and 32 chords.
            for (double i = -cSpanLength / 2.0; i <= cSpanLength / 2.0 + .001; i += cSpanLength / breakdown)
            {
                // cosh(x π / (len/2)) equals 1 at midspan and cosh(π) ≈ 11.59 at either end.
                double tan = Math.Cosh((i * Math.PI) / (cSpanLength / 2.0));
                // At the ends, (11.59 - 1) / 10.59 = 1 gives y = 0. At midspan, (1 - 1) / 10.59 =
                // 0 gives y = -sag.
                double yPt = -((1.0 - (tan - maxTan) / minTan) * pMidspanDeflection);
                // Chords start from the second point onward.
                if (pt > 0)
                {
                    // H and Z can be used as the lengths on the axis to the power of 2 and added,
                    // these are already unsigned so just take the hypotenuse
                    // a = (Z^2 + H^2)^(1/2)
                    ret += Math.Sqrt(Math.Pow(xM1 - i, 2.0) + Math.Pow(yM1 - yPt, 2.0));
                }
                // The current point becomes the previous point for the next chord.
                yM1 = yPt;
                xM1 = i;
                pt++;
            }
            // Example: zero sag gives straight chords that sum to the span length, so 600 in
            // returns 600 in. Any sag makes the result longer.
            return ret;
        }

        /// <summary>
        /// Returns a precomputed percent,
        /// if the end drop or rise is zero this is automatically 0.5
        /// </summary>
        public double SplitPercent
        {
            // Share of the span's weight carried at this end. It is 0.5 for a level span and moves
            // toward 0 or 1 as the end delta grows.
            get
            {
                // Any exception while reading attributes returns the level-span share of 0.5.
                try
                {
                    double endDrop = GetValueDouble("SpanEndHeightDelta");
                    // As in DoBuildForceSummary, end deltas under half an inch count as level.
                    if (Math.Round(endDrop) == 0.0)
                    {
                        return 0.5;
                    }
                    // returns a positive angle between 0 and PI
                    double deltaAngle = LoadComponent.GetVectorAngle(Math.Abs(GetValueDouble("SpanDistanceInInches")), -endDrop, 0.0, 0.0);
                    // The angle is expected between 0 and π, which keeps the result within 0 to 1.
                    PPLMain.DebugAssert(deltaAngle >= 0.0 && deltaAngle <= Math.PI);
                    // The share is (1 - cos θ) / 2. θ = π/2 gives 0.5, θ near 0 gives about 0, and
                    // θ near π gives about 1.
                    double cosT = Math.Cos(deltaAngle);
                    // shift so it's between 1 and 2
                    cosT += 1.0;
                    // translate to between 0 and 1, then invert
                    cosT /= 2.0;
                    // This is not the same as simply adding tension and end drop.
                    return 1.0 - cosT;
                }
                catch
                {
                }
                // Reached only after an exception.
                return 0.5;
            }
        }

        /// <summary>
        /// Weight charged to this span in pounds. It is the SplitPercent share of the bare wire
        /// plus ice, and, when asked, the full weight of each child.
        /// </summary>
        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            // Weight per inch, multiplied by the horizontal length rather than by the sagged
            // catenary length.
            double pbi = GetValueDouble("PoundsPerInch");
            // Full horizontal length, unless the tap rule below shortens it.
            double dlen = GetValueDouble("SpanDistanceInInches");
            // A bundle member marked StopAtTap weighs only the length up to its first tap.
            // Example: a tap at 150 in on a 600 in member charges 150 in of wire.
            if (Parent is PPLSpanBundle)
            {
                if (GetValueBoolean("StopAtTap"))
                {
                    PPLTap tap = GetTap();
                    if (tap != null)
                    {
                        dlen = tap.GetValueDouble("OffsetInches");
                    }
                }
            }
            // The same length is used for the ice volume below.
            double length = dlen;
            // Example: 0.0076 lb/in over 600 in gives 4.56 lbs of bare wire.
            double lWeightInLbs = pbi * length;

            // Ice thickness in inches. Zero skips all ice weight.
            double rad = pLAC.cIceThickness;
            // With no ice, only bare wire weight is counted and the bundle ice modes are never
            // consulted.
            if (rad > 0)
            {
                // type 'Individual'
                PPLSpanBundle bundle = null;
                // The bundle to use for ice: this element if it is a bundle, otherwise its parent
                // if that is a bundle, otherwise none.
                if (this is PPLSpanBundle) // single span or spanbundle, effective diameter is the bundle diameter by definition
                {
                    bundle = (PPLSpanBundle)this;
                }
                else if (Parent is PPLSpanBundle) // leaf with bundle parent
                {
                    bundle = (PPLSpanBundle)Parent;
                }
                // A lone span, or a bundle in INDIVIDUAL ice mode, gets an ice ring around its own
                // diameter.
                if (bundle == null || bundle.IceMode == PPLSpanBundle.WINDICE_MODE.INDIVIDUAL)
                {
                    double diam = GetValueDouble("ConductorDiameter");
                    // Cross-section of the bare wire, subtracted so that only the ice ring is
                    // weighed.
                    double cSA = Math.PI * Math.Pow(diam / 2.0, 2.0);
                    // Ring area times length times ice density. Example: diameter 0.5 in with 0.5
                    // in ice gives π(0.75² - 0.25²) ≈ 1.571 sq in, times 600 in ≈ 942 cu in,
                    // before density.
                    double iVolume = (Math.PI * Math.Pow(diam / 2.0 + rad, 2.0) - cSA) * length * pLAC.cIceDensity;
                    lWeightInLbs += iVolume;
                }
                else
                {
                    // Only reached when a bundle was found and its ice mode is not INDIVIDUAL.
                    PPLMain.DebugAssert(bundle != null);
                    // Diameter in inches that the shared ice ring forms around.
                    double effectiveDiameter = 0.0;
                    switch (bundle.IceMode)
                    {
                        // MIN_CIRCLE ices the bundle's bounding circle.
                        case PPLSpanBundle.WINDICE_MODE.MIN_CIRCLE:
                            effectiveDiameter = bundle.BundleBoundingCircleRadius * 2.0;
                            break;
                        case PPLSpanBundle.WINDICE_MODE.INDIVIDUAL:
                            effectiveDiameter = bundle.BundleTotalCircleRadius * 2.0;
                            break;
                        // CONCAVE_HULL averages the hull diameter with the total-circle diameter.
                        case PPLSpanBundle.WINDICE_MODE.CONCAVE_HULL:
                            effectiveDiameter = bundle.BundleBoundingHullEffectiveRadius * 2.0;
                            effectiveDiameter += bundle.BundleTotalCircleRadius * 2.0;
                            effectiveDiameter /= 2.0;
                            break;
                        // Any other mode is expected to be CONVEX_HULL and ices the hull's
                        // effective diameter.
                        default:
                            PPLMain.DebugAssert(bundle.IceMode == PPLSpanBundle.WINDICE_MODE.CONVEX_HULL);
                            effectiveDiameter = bundle.BundleBoundingHullEffectiveRadius * 2.0;
                            break;
                    }

                    // Same ring formula as for a single wire, but around the bundle diameter.
                    double cSA = Math.PI * Math.Pow(effectiveDiameter / 2.0, 2.0);
                    double iVolume = (Math.PI * Math.Pow(effectiveDiameter / 2.0 + rad, 2.0) - cSA) * length * pLAC.cIceDensity;
                    // The ring around the whole bundle is split evenly among its spans. Example:
                    // 900 cu in over 3 spans charges 300 cu in to each.
                    iVolume /= bundle.TotalSpansInBundle;
                    lWeightInLbs += iVolume;
                }
            }
            // The SplitPercent share is taken at this point. The box weight below changes
            // lWeightInLbs only after ret has been set from it.
            double ret = lWeightInLbs * SplitPercent;

            // The box weight is added to lWeightInLbs, which is not read again after ret was
            // taken.
            if (GetValueBoolean("HasInlineBox"))
            {
                double boxWeight = GetValueDouble("BoxWeight");
                lWeightInLbs += boxWeight;
            }

            // Children are added at their full recursive weight, not at the SplitPercent share.
            if (pIncludeChildren)
            {
                foreach (PPLElement e in Children)
                {
                    ret += e.ElementWeightInLbs(pLAC, pIncludeChildren);  // missing tap weights were double counted from piecewise sections and now counted once
                }
            }
            // Example: 4.56 lbs of bare wire on a level span with no ice and no children returns
            // 2.28 lbs.
            return ret;
        }

        /// <summary>
        /// Weight per inch as it was at load. ConstrainCoordinates scales weight from it when the
        /// diameter is edited.
        /// </summary>
        private double cOrigLbsPerIn = double.NaN;
        /// <summary>
        /// Diameter as it was at load; the denominator of the weight-scaling ratio.
        /// </summary>
        private double cOrigDiam = double.NaN;
        /// <summary>
        /// Length stored by SaveCurrentLength. RecalculateSagAfterLengthChange asserts that it is
        /// set.
        /// </summary>
        private double cOrigLength = double.NaN;

        /// <summary>
        /// The children a span may hold are taps, additions, clearances, notes and linked URIs.
        /// </summary>
        public PPLSpan(PPLSchema pSchema)
            : base(pSchema)
        {
            LegalChildren_Add(typeof(PPLTap));
            LegalChildren_Add(typeof(PPLSpanAddition));
            LegalChildren_Add(typeof(PPLClearance));
            LegalChildren_Add(typeof(PPLNotes));
            LegalChildren_Add(typeof(PPLLinkedURI));
        }

        /// <summary>
        /// Every span, bundled or not, uses the same schema key.
        /// </summary>
        public override string GetSchemaKey()
        {
            return SchemaKey;
        }
        /// <summary>
        /// Bundle members get a separate grid key, so they can be shown with a different attribute
        /// layout from lone spans.
        /// </summary>
        public override string GetGridKey()
        {
            if (Parent is PPLSpanBundle)
            {
                return "Bundle Span";
            }
            return GetSchemaKey();
        }

        /// <summary>
        /// Hiding applies only inside a bundle, where the bundle element owns the shared geometry
        /// and tension attributes.
        /// </summary>
        public override bool HideGridAttribute(string pAttrName)
        {
            if (Parent is PPLSpanBundle && cOverlashedAttrsToHide.Contains(pAttrName))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Dropping the override returns ImageIndex and AddMesh3D to the computed capacity test.
        /// </summary>
        public override void ClearCachedValues()
        {
            cOverrideCapacityFlag = false;
            cOverrideCapacityValue = false;
            base.ClearCachedValues();
        }
        /// <summary>
        /// When true, cOverrideCapacityValue decides over-capacity outright and the tension test is
        /// skipped.
        /// </summary>
        private bool cOverrideCapacityFlag = false;
        private bool cOverrideCapacityValue = false;

        /// <summary>
        /// Write-only. Setting it forces the over-capacity result either way until
        /// ClearCachedValues runs.
        /// </summary>
        public bool OverCapacity
        {
            set
            {
                cOverrideCapacityFlag = true;
                cOverrideCapacityValue = value;
            }
        }
        /// <summary>
        /// Picks a tree icon by span type, with an alternate index when the span is over capacity.
        /// </summary>
        public override int ImageIndex(PPLMain pPPLMain, DISPLAY_NAME_MODE pMode)
        {
            bool overCapacity = false;

            // An explicit override wins over the computed test.
            if (cOverrideCapacityFlag)
            {
                overCapacity = cOverrideCapacityValue;
            }
            else if (LoadAnalysisConstants.gSpanCapacitySignal)
            {
                // Rated strength in pounds. A value of zero or less disables the tension test.
                double a = GetValueDouble("RatedStrength");
                if (a > 0.0)
                {
                    // Applies only when a force build set the deduction on this element, which
                    // happens only for bundles.
                    if (cApplyGO95CableTensionDeduction)
                    {
                        // cGo95 value is a negative number table added to the computes tension
                        a = Math.Max(0.0, a - cGO95CableTensionDeduction);
                    }
                    // Example: RatedStrength 5000, threshold 1.0 and no deduction means any
                    // recorded maximum of 5000 lbs or more is over capacity.
                    if (cMaxAppliedTension >= a * gSpanCapacityThreshold)
                    {
                        overCapacity = true;
                    }
                }
            }
            // Each type has a normal index and an over-capacity index. Types not listed, such as
            // Sub-Transmission and Unknown, share the Primary pair.
            string spanType = GetValueAndConvertToString("SpanType");
            switch (spanType)
            {
                case "Primary":
                default:
                    if (overCapacity) return 59;  // power pole red
                    return 6;
                case "Secondary":
                    if (overCapacity) return 60;  // power pole red
                    return 25;
                case "Service":
                    if (overCapacity) return 61;  // power pole red
                    return 26;
                case "Telco":
                    if (overCapacity) return 62;  // power pole red
                    return 27;
                case "CATV":
                    if (overCapacity) return 63;  // power pole red
                    return 28;
                case "Neutral":
                    if (overCapacity) return 64;
                    return 56;
                case "Fiber":
                    if (overCapacity) return 78;
                    return 77;
                case "Other":
                    if (overCapacity) return 65;  // power pole red
                    return 55;
            }
        }

        /// <summary>
        /// use this pair of functions to adjust tension slightly for clearance
        /// computations, put it back after so that it's still a valid value if 
        /// someone retries the 
        /// </summary>
        public void SaveCurrentLength()
        {
            // Call this before changing the span length. RecalculateSagAfterLengthChange uses the
            // stored value as the original length.
            cOrigLength = GetValueDouble("SpanDistanceInInches");
        }

        public void SetSagFromTable()
        {
            // Only Sag Table mode writes sag from the table; in any other mode nothing changes.
            if (GetValueString("Tension Type") == "Sag Table")
            {
                try
                {
                    // Parses the SagTable attribute, with positions in inches of span length and
                    // values in inches of sag.
                    DataPairSet sagTable = new DataPairSet();
                    DataPairSet.TableValuePair.gPositionUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
                    // Sag values are in inches. This replaces the pounds setting left by a
                    // tension-table parse, because the unit settings are static and shared.
                    DataPairSet.TableValuePair.gValueUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
                    sagTable.ParseTokens(GetValueAndConvertToString("SagTable"));
                    double spanLengthInches = GetValueDouble("SpanDistanceInInches");
                    // Looks up the sag for the current horizontal span length.
                    double sag = sagTable.GetValueAtPositionInInches(spanLengthInches);
                    // Overwrites any hand-entered sag. PrepareForBuildForceSummary relies on this
                    // before solving for tension.
                    SetValue("MidspanDeflection", sag);
                }
                catch
                {
                    // On failure the stored sag is left as it was.
                    PPLMain.DebugFail("Error getting sag from table");
                }
            }
        }

        /// <summary>
        /// Use this function when length has been adjusted to adjust the sag proportionally to both
        /// the same tension and same weight as it had prior to the span length being changed.
        /// </summary>
        public void RecalculateSagAfterLengthChange()
        {
            // Fires if SaveCurrentLength was not called first.
            PPLMain.DebugAssert(!double.IsNaN(cOrigLength));
            // Only the two sag-driven modes adjust sag. In the other modes, ConstrainCoordinates
            // derives sag from tension.
            string tensionType = GetValueString("Tension Type");
            if (tensionType == "Sag to Tension" || tensionType == "Sag Table")
            {
                // Length before the edit, saved by SaveCurrentLength.
                double origLenIn = cOrigLength;
                // Length after the edit.
                double newLenIn = GetValueDouble("SpanDistanceInInches");

                // Sag Table mode takes the table value at the new length, whatever the old sag
                // was.
                if (tensionType == "Sag Table")
                {
                    // In Sag Table mode, the table sag at the new length is written and kept as
                    // it is.
                    SetSagFromTable();
                }

                else if (Math.Abs(origLenIn - newLenIn) > 1.0)
                {
                    try
                    {
                        // Current sag, which matches the original length.
                        double sag = GetValueDouble("MidspanDeflection");
                        // The catenary works in feet and pounds per foot, so every inch value is
                        // divided by 12, and weight per inch is multiplied by 12.
                        LanteRio.PPLCatenary cat = new PPLCatenary();
                        // The old length is used first, so that H is solved for the old geometry.
                        cat.S = origLenIn / 12.0;
                        cat.D = sag / 12.0;
                        cat.w = (GetValueDouble("PoundsPerInch") * 12.0);
                        cat.h = -GetValueDouble("SpanEndHeightDelta") / 12.0;
                        // Solves the horizontal tension H that produces the stored sag at the old
                        // length.
                        cat.ComputeH();
                        // Recomputes the sag at the old length from the solved H, before the
                        // length is changed.
                        cat.ComputeD();
                        // Switches to the new length and keeps H and w.
                        cat.S = (newLenIn / 12.0);
                        // Same H at the new length. For a shallow span, sag is about wS² / 8H, so
                        // going from 50 to 60 ft raises sag about 1.44 times.
                        cat.ComputeD();  // recompute with new H from LOAD
                        // Converts back to inches.
                        double newSag = cat.D * 12.0;
                        SetValue("MidspanDeflection", newSag);
                    }
                    catch (Exception e)
                    {
                        // A failed solution leaves the old sag in place; the exception is only
                        // logged.
                        PPLMain.LogException(e);
                        // now wasn't a good time to arrive at the sag for tension solution,
                        // so too bad
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pSerializer"></param>
        public override void Serialize(PPLSerializer pSerializer)
        {
            // True when a loaded record has no RatedStrength of its own.
            bool serializeTensionValue = false;
            string ratedStrengthAttrName = "RatedStrength";
            // The presence test runs on the serializer before base.Serialize fills the element, so
            // it sees only what the stored record held.
            if (pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.LOADING)
            {
                // A missing RatedStrength marks an older record whose Tension must be
                // reinterpreted.
                if (!pSerializer.ContainsValue(ratedStrengthAttrName))
                {
                    serializeTensionValue = true;
                }
            }
            
            // The base class reads or writes all attribute values.
            base.Serialize(pSerializer);
            // The post-load steps run only when loading, never when saving.
            if (pSerializer.Mode == PPLSerializer.SERIALIZE_MODE.LOADING)
            {
                // Captures the loaded diameter and weight per inch as the baseline for
                // ConstrainCoordinates' proportional weight change.
                cOrigDiam = GetValueDouble("ConductorDiameter");
                cOrigLbsPerIn = GetValueDouble("PoundsPerInch");
                // Converts when rated strength is missing or not positive. The old Tension value
                // becomes the source of the rated strength.
                if (GetValueDouble(ratedStrengthAttrName) <= 0.0 || serializeTensionValue)
                {
                    // transition from not having rated strength to having rated strength
                    // depending on the catalog alter the interpretation of the original tension
                    string tensionAttrName = "Tension";
                    // Pre-conversion tension in pounds.
                    double olderTensionValue = GetValueDouble(tensionAttrName);
                    // A catalog entry takes the old tension as its rated strength and clears
                    // Tension. ConstrainCoordinates later refills Tension from the rated strength
                    // and the percentage.
                    if (IsInCatalog())
                    {
                        // The catalog value is copied unchanged into rated strength.
                        SetValue(ratedStrengthAttrName, olderTensionValue);
                        SetValue(tensionAttrName, 0.0);
                    }
                    else
                    {
                        // Otherwise the tension is scaled up by the type's percentage. Example:
                        // 3000 lbs on a Primary at 60 % gives 3000 / 0.6 = 5000 lbs.
                        SetValue(ratedStrengthAttrName, olderTensionValue / (PercentOfSpanTension(GetValueString("SpanType")) / 100.0));
                    }
                }
                // Legacy attribute that stored the minimum temperature as an offset from the
                // nominal temperature.
                string av = "TempChangeFromCurrent";
                if (Data.ContainsKey(av))
                {
                    // An unboxing cast, so the stored object must be a double; another type throws
                    // here.
                    double chunk = (double)Data[av];
                    Data.Remove(av);
                    double nomA = GetValueDouble("Temperature");
                    // Example: nominal 65 with an offset of -33 gives TempMin 32. The legacy key
                    // is removed, so it is converted only once.
                    SetValue("TempMin", nomA + chunk);
                }
            }
        }

        /// <summary>
        /// Rated strength times the type's percentage. Example: 5000 lbs at 60 % gives 3000 lbs.
        /// </summary>
        public double DefaultTension
        {
            get
            {
                string ratedStrengthAttrName = "RatedStrength";
                return GetValueDouble(ratedStrengthAttrName) * (PercentOfSpanTension(GetValueString("SpanType")) / 100.0);
            }
        }
        /// <summary>
        /// Brings dependent values into line after an edit: an unset tension, sag in the
        /// tension-driven modes, weight after a diameter change, and minimum weight and length. It
        /// returns true if it changed anything.
        /// </summary>
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            // Any exception returns false. Values already written before the exception stay
            // written.
            try
            {
                bool anyChanges = false;

                // A tension of zero or less is treated as unset and refilled from the rated
                // strength. This does not set anyChanges.
                if (GetValueDouble("Tension") <= 0.0)
                {
                    // Example: 5000 lbs for a Service span at the schema default of 20 % gives
                    // 1000 lbs.
                    double v = GetValueDouble("RatedStrength") * PercentOfSpanTension(GetValueString("SpanType")) / 100.0;
                    SetValue("Tension", v);
                }

                // Bundle members skip the sag work; the bundle holds the shared geometry.
                if (!(Parent is PPLSpanBundle))
                {
                    // Stored sag in inches, compared with each recomputed value.
                    double s = GetValueDouble("MidspanDeflection");
                    string tensionType = GetValueAndConvertToString("Tension Type");
                    // Sag to Tension and Sag Table fall to default, so their entered or table sag
                    // is left alone.
                    switch (tensionType)
                    {
                        // Manual keeps tension and sag both as entered.
                        case "Manual":
                            break;
                        // Static solves sag from the entered tension. The catenary uses feet, and
                        // the end delta is negated to become h.
                        case "Static":
                            {
                                LanteRio.PPLCatenary cat = new PPLCatenary();
                                
                                 // Length in feet.
                                 cat.S = GetValueDouble("SpanDistanceInInches") / 12.0;
                                 cat.H = GetValueDouble("Tension");
                                 cat.w = GetValueDouble("PoundsPerInch") * 12.0;
                                 cat.h = -GetValueDouble("SpanEndHeightDelta") / 12.0;
                                 // If ComputeD throws, d stays at 1.0 inch and is compared as if
                                 // it had been computed.
                                 double d = 1.0;
                                 try
                                 {
                                     // Solves the sag in feet for the given H, w, S and h.
                                     cat.ComputeD();
                                     d = cat.D * 12.0;
                                 }
                                 catch (Exception e)
                                 {
                                     PPLMain.LogException(e);
                                     // now wasn't a good time to arrive at the sag for tension solution,
                                     // so too bad
                                 }

                                // A difference of 0.9 inch or less keeps the stored sag. Example:
                                // stored 18.5 and computed 19.2 leaves 18.5.
                                if (Math.Abs(d - s) > 0.9) // reworded, because there were cases where the stored valued was zero to start
                                {
                                    SetValue("MidspanDeflection", d);
                                    anyChanges = true;
                                }
                            }
                            break;
                        // Table mode takes H from the tension table at the current length, then
                        // solves for sag as Static does.
                        case "Table":
                            {
                                // If the table cannot be read, the stored Tension is the fallback
                                // H.
                                double Ht = GetValueDouble("Tension");
                                 double Hs = GetValueDouble("SpanDistanceInInches");
                                try
                                {
                                    // The units are set before parsing, as in
                                    // PrepareForBuildForceSummary.
                                    DataPairSet tableT = new DataPairSet();
                                    DataPairSet.TableValuePair.gPositionUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
                                    DataPairSet.TableValuePair.gValueUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
                                    tableT.ParseTokens(GetValueAndConvertToString("TensionTable"));
                                    // Tension in pounds for this length.
                                    Ht = tableT.GetValueAtPositionInInches(Hs);
                                }
                                catch (Exception e)
                                {
                                    // A table failure is logged and Ht keeps the stored Tension.
                                    PPLMain.LogException(e);
                                }

                                // Same sag solution as Static, with the tension from the table.
                                LanteRio.PPLCatenary cat = new PPLCatenary();

                                cat.S = Hs / 12.0;
                                cat.H = Ht;
                                cat.w = GetValueDouble("PoundsPerInch") * 12.0;
                                cat.h = -GetValueDouble("SpanEndHeightDelta") / 12.0;
                                double d = 1.0;
                                try
                                {
                                    cat.ComputeD();
                                    d = cat.D * 12.0;
                                }
                                catch (Exception e)
                                {
                                    PPLMain.LogException(e);
                                    // now wasn't a good time to arrive at the sag for tension solution,
                                    // so too bad
                                }

                                if (Math.Abs(d - s) > 0.9) // reworded, because there were cases where the stored valued was zero to start
                                {
                                    SetValue("MidspanDeflection", d);
                                    anyChanges = true;
                                }
                            }
                            break;
                        // Slack solves sag from SlackTension, so a slack span shows a deeper sag
                        // than the same wire at the normal tension.
                        case "Slack":
                            {
                                LanteRio.PPLCatenary cat = new PPLCatenary();

                                cat.S = GetValueDouble("SpanDistanceInInches") / 12.0;
                                // Slack tension in pounds as H.
                                cat.H = GetValueDouble("SlackTension");
                                cat.w = GetValueDouble("PoundsPerInch") * 12.0;
                                cat.h = -GetValueDouble("SpanEndHeightDelta") / 12.0;
                                double d = 1.0;
                                try
                                {
                                    cat.ComputeD();
                                    d = cat.D * 12.0;
                                }
                                catch (Exception e)
                                {
                                    PPLMain.LogException(e);
                                    // now wasn't a good time to arrive at the sag for tension solution,
                                    // so too bad
                                }

                                if (Math.Abs(d - s) > 0.9) // reworded, because there were cases where the stored valued was zero to start
                                {
                                    SetValue("MidspanDeflection", d);
                                    anyChanges = true;
                                }
                            }
                            break;

                        // Tension to Sag solves the displayed sag from the stringing tension, as
                        // Static does.
                        case "Tension to Sag":
                            {
                                LanteRio.PPLCatenary cat = new PPLCatenary();

                                cat.S = GetValueDouble("SpanDistanceInInches") / 12.0;
                                cat.H = GetValueDouble("Tension");
                                cat.w = GetValueDouble("PoundsPerInch") * 12.0;
                                cat.h = -GetValueDouble("SpanEndHeightDelta") / 12.0;
                                double d = 1.0;
                                try
                                {
                                    cat.ComputeD();
                                    d = cat.D * 12.0;
                                }
                                catch (Exception e)
                                {
                                    PPLMain.LogException(e);
                                    // now wasn't a good time to arrive at the sag for tension solution,
                                    // so too bad
                                }

                                if (Math.Abs(d - s) > 0.9) // reworded, because there were cases where the stored valued was zero to start
                                {
                                    SetValue("MidspanDeflection", d);
                                    anyChanges = true;
                                }
                            }
                            break;
                        // Sag to Tension, Sag Table and any unknown mode leave sag untouched.
                        default:
                            break;
                    }
                }

                // Only a diameter edit, and only when positive baselines were captured at load,
                // rescales the weight per inch.
                if (pPrimaryAttribute == "ConductorDiameter" && !double.IsNaN(cOrigDiam) && cOrigDiam > 0.0 && !double.IsNaN(cOrigLbsPerIn) && cOrigLbsPerIn > 0.0)
                {
                    // Diameter the user just entered.
                    double d = GetValueDouble("ConductorDiameter");
                    // The diameter is floored at 0.1 in, and the floor is written back.
                    if (d < 0.1)
                    {
                        d = 0.1;
                        SetValue("ConductorDiameter", d);
                    }

                    // differentiate bundled from solid...  want to do the actual unadulterated formula for a solid wire

                    double l = cOrigLbsPerIn / cOrigDiam * d;
                    // The baselines are positive by the guard above, so l is expected to be
                    // positive.
                    PPLMain.DebugAssert(l > 0.0);
                    PPLMain.DebugAssert(!double.IsNaN(l));
                    // Example: 0.0076 lb/in at 0.5 in scaled to 0.75 in gives 0.0076 / 0.5 × 0.75
                    // = 0.0114 lb/in. The ratio always uses the baseline captured at load, not the
                    // last edited value.
                    SetValue("PoundsPerInch", l);
                    anyChanges = true;
                }
                // A direct weight edit is floored at 0.001 lb/in.
                if (pPrimaryAttribute == "PoundsPerInch")
                {
                    double l = GetValueDouble("PoundsPerInch");
                    // Only values below the floor are rewritten.
                    if (l < 0.001)
                    {
                        l = 0.001;
                        SetValue("PoundsPerInch", l);
                        anyChanges = true;
                    }
                }
                // Span length is kept at 1 inch or more. This guards the divisions by length in
                // the force, weight and tap code.
                if (GetValueDouble("SpanDistanceInInches") < 1.0)
                {
                    SetValue("SpanDistanceInInches", 1.0);
                    anyChanges = true;
                }
                // Reports whether anything other than the unset-tension refill was written.
                return anyChanges;

            }
            catch
            {
                // unset params do not allow the computation to run without throwing exceptions
                // unset conductor diameter and lbs per inch
            }
            // Reached only through the catch above.
            return false;
        }

        /// <summary>
        /// Shows the element dialog modally and reports whether it produced a span.
        /// </summary>
        public override System.Windows.Forms.DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
        {
            // The form is disposed when the using block ends, whatever the result.
            using (PPLNewElementForm newElement = new PPLNewElementForm(pParentWindow, this, pCreate))
            {
                pParentWindow.SetToolFormPosition(newElement, false);
                newElement.Tag = this;
                // Returns OK only when the dialog closes with OK and its Tag is still a PPLSpan.
                // Any other close, or a Tag of another type, reports Cancel.
                if (newElement.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (newElement.Tag is PPLSpan)
                    {
                        return System.Windows.Forms.DialogResult.OK;
                    }
                }
                return System.Windows.Forms.DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Places a freshly created span so that it does not overlap a sibling.
        /// </summary>
        public override void PostCreateFromOriginal(PPLMain pParentWindow)
        {
            // With no parent there is nothing to place against.
            if (Parent == null)
            {
                return; // sorry this is far to complicated already, and the other guys don't look like this at all
            }
            // Inside a bundle, the new span is stacked below the lowest body of the existing
            // spans.
            if (Parent is PPLSpanBundle)
            {
                ((PPLSpanBundle)Parent).ConstrainCoordinates(string.Empty);
                // Starts at the bottom of the bundle itself: minus half the bundle's diameter.
                double lowestBodyOfLine = -Parent.GetValueDouble("ConductorDiameter") / 2.0;
                foreach (PPLElement child in Parent.Children)
                {
                    if (child is PPLSpan)
                    {
                        // Bottom edge of each sibling: its vertical offset minus half its
                        // diameter.
                        double ift = child.GetValueDouble("VerticalOffset") - child.GetValueDouble("ConductorDiameter") / 2.0;
                        if (ift < lowestBodyOfLine)
                        {
                            lowestBodyOfLine = ift;
                        }
                    }
                }
                // Offsets by half of this span's own diameter, so its top touches the lowest edge
                // found. Example: bundle 2.0 in gives -1.0; a sibling at -1.5 with 0.5 in diameter
                // lowers this to -1.75; this 0.5 in span then gets -2.0.
                lowestBodyOfLine -= GetValueDouble("ConductorDiameter") / 2.0;
                // Written once, after all siblings have been checked.
                SetValue("VerticalOffset", lowestBodyOfLine);
            }
            else
            {
                // Outside a bundle, the span is rotated away from any sibling that shares its
                // position and direction.
                bool again = true;
                // The first nudge is half a turn. Each later nudge is half the previous one, with
                // its sign flipped.
                double deviate = Math.PI;
                // At most 6 nudges are made, so the while loop always ends.
                int itts = 0;
                // Each pass rescans all siblings after a nudge, because the new angle may collide
                // with another span.
                while (again && itts < 6)
                {
                    again = false;
                    foreach (PPLElement child in Parent.Children)
                    {
                        if (child is PPLSpan && child != this)
                        {
                            // Siblings more than 1 in apart horizontally cannot collide.
                            if (Math.Abs(child.GetValueDouble("HorizontalOffset") - GetValueDouble("HorizontalOffset")) > 1.0)
                            {
                                continue;
                            }
                            // The same applies to vertical offsets.
                            if (Math.Abs(child.GetValueDouble("VerticalOffset") - GetValueDouble("VerticalOffset")) > 1.0)
                            {
                                continue;
                            }
                            if (child is PPLSpan)
                            {
                                // The sibling's bearing, normalised to the range 0 to 2π.
                                double chCrdnA = child.GetRealWorldCoordinateA();
                                for (; chCrdnA < 0.0; chCrdnA += TwoPI)
                                {
                                }
                                for (; chCrdnA >= TwoPI; chCrdnA -= TwoPI)
                                {
                                }
                                // This span's bearing, normalised the same way.
                                double crdnA = GetRealWorldCoordinateA();
                                for (; crdnA < 0.0; crdnA += TwoPI)
                                {
                                }
                                for (; crdnA >= TwoPI; crdnA -= TwoPI)
                                {
                                }
                                // Lifts the sibling's bearing to at least this span's bearing, so
                                // the difference is never negative.
                                for (; chCrdnA < crdnA; chCrdnA += TwoPI)
                                {
                                }
                                // Rounding to one decimal treats bearings less than about 0.05 rad
                                // apart as the same.
                                if (Math.Round(chCrdnA - crdnA, 1) == 0.0)
                                {
                                    again = true;
                                    // Example: both bearings 0. The first pass adds π; if that
                                    // collides too, the next adds -π/2, leaving π/2 in total.
                                    CoordinateA = CoordinateA + deviate;
                                    // The step sequence is π, -π/2, π/4, and so on.
                                    deviate = -(deviate / 2.0);
                                    // Called after each nudge so the dependent values stay
                                    // consistent.
                                    ConstrainCoordinates(string.Empty);
                                    itts++;
                                    // Leaves the foreach; the while loop decides whether another
                                    // pass is needed.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Registers the span object type in the grid model under SchemaKey.
        /// </summary>
        public static void BuildSchema(PPLGridModel pModel)
        {
            PPLGridModel.Object newObject = new PPLGridModel.Object();
            newObject.cObjectName = SchemaKey;
            newObject.cLabelColor = Color.LightBlue;
            // DoBuildSchema fills the attributes. It is separate so that another object type can
            // reuse the same attribute set.
            DoBuildSchema(newObject);
            pModel.cObjects.Add(SchemaKey, newObject);
        }

        /// <summary>
        /// Adds every span attribute to obj. Each one added to cOverlashedAttrsToHide is hidden for
        /// bundle members. That collection is static and allows duplicates, so building the schema
        /// twice only repeats entries; Contains lookups still work.
        /// </summary>
        public static void DoBuildSchema(PPLGridModel.Object obj)
        {
            PPLGridModel.Attribute block;

            // The coordinates relative to the parent are hidden from the grid.
            block = obj.AddAttrDef("CoordinateX", "The X coordinate relative to parent.  SnapToParent will set the value", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            block.cVisible = false;

            block = obj.AddAttrDef("CoordinateZ", "The Z coordinate relative to parent.  SnapToParent will set the value", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            block.cVisible = false;

            // SpanType values. Each enum tag is the default tension percentage that
            // PercentOfSpanTensionDefault returns when the registry has no value.
            block = obj.AddAttrDef("SpanType", "What type of span is this (CATV, Telco, Primary, Secondary / Service)", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            // Primary defaults to 60 % of rated strength.
            block.AddEnumValue("Primary", "Primary", (object)60);
            block.AddEnumValue("Secondary", "Secondary", (object)60);
            block.AddEnumValue("Service", "Service", (object)20);
            block.AddEnumValue("Neutral", "Neutral", (object)60);
            block.AddEnumValue("Telco", "Telco", (object)60);
            block.AddEnumValue("CATV", "CATV", (object)60);
            block.AddEnumValue("Fiber", "Fiber", (object)60);
            block.AddEnumValue("Sub-Transmission", "Sub-Transmission", (object)60);
            // Other and Unknown default to 100 %.
            block.AddEnumValue("Other", "Other", (object)100);
            block.AddEnumValue("Unknown", "Unknown", (object)100);

            block.cDefaultValue = "Primary";

            // Owner draws on the extensible "Owners" set and is not carried into a substituted
            // element.
            block = obj.AddAttrDef("Owner", "Owner", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            block.cExtensibleEnumSet = "Owners";
            block.cDefaultValue = "<Undefined>";
            block.IncludeWhenSubstituting = false;

            block = obj.AddAttrDef("Type", "The name, type, material, code, or other designation assigned to this span type by the owner", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            block.DisplayedName = "Description";
            block.cDefaultValue = "Generic Span";

            // Rotation is stored in radians and shown in degrees. Bundle members hide it and take
            // the bundle's bearing.
            block = obj.AddAttrDef("CoordinateA", "The relative angle between this span its proximal connection at it's parent insulator or other holding structure", PPLGridModel.Attribute.ATTR_TYPE.TRACKERA, 10);
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_RADIANS_display_as_DEGREES;
            block.cFormat = "0.00";
            block.cDefaultValue = "0.00";
            block.DisplayedName = "Rotation (°)";
            block.IncludeWhenSubstituting = false;
            // Hidden on bundle members.
            cOverlashedAttrsToHide.Add(block.cAttrName);

            // Horizontal span length in inches. The default is 600 in, or 50 ft.
            block = obj.AddAttrDef("SpanDistanceInInches", "The horizontal component of the distance between the proximal and distal ends of the span", PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 10);
            block.cDefaultValue = "600.00";
            block.cUnsigned = true;
            // The tracker range runs from 10 in to 12000 in. ConstrainCoordinates separately
            // enforces a floor of 1 in.
            block.cTrackerRangeMin = 10;
            block.cTrackerRangeMax = 1000 * 12.0;
            block.DisplayedName = "Span Length (ft)";
            block.cFormat = "0.00";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            block.IncludeWhenSubstituting = false;
            cOverlashedAttrsToHide.Add(block.cAttrName);

            // Vertical end difference in inches, with a tracker range of ±240 in. Code elsewhere
            // negates it to form the catenary's h.
            block = obj.AddAttrDef("SpanEndHeightDelta", "The vertical component of the distance between the proximal and distal ends of the span", PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            block.DisplayedName = "End Drop/Rise (ft)";
            block.IncludeWhenSubstituting = false;
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            block.cFormat = "0.00";
            block.cDefaultValue = "0.00";
            // -20 ft to +20 ft on the tracker.
            block.cTrackerRangeMin = -20 * 12.0;
            block.cTrackerRangeMax = 20 * 12.0;
            block.IncludeWhenSubstituting = false;
            cOverlashedAttrsToHide.Add(block.cAttrName);

            string sagGroup = "Tension Sag";

            // Midspan sag in inches. ModifyAttributeDisplay makes it not applicable in every mode
            // that computes it.
            block = obj.AddAttrDef("MidspanDeflection", "The vertical deflection between the proximal end of the span an the maximum deflection point of the catenary curve", PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            block.cUnsigned = true;
            block.DisplayedName = "Span Sag (ft)";
            block.cFormat = "0.00";
            block.cDefaultValue = "0.00";
            block.cTrackerRangeMin = 0;
            block.cTrackerRangeMax = 30 * 12.0;
            block.IncludeWhenSubstituting = false;
            cOverlashedAttrsToHide.Add(block.cAttrName);
            block.cGroup = sagGroup;


            // Selects how PrepareForBuildForceSummary, ConstrainCoordinates and
            // GetSagsForClearanceAnalysis derive tension and sag.
            block = obj.AddAttrDef("Tension Type", "Is the tension value calculated or static", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED);
            block.AddEnumValue("Static", "The tension is a static normal constant supplied by the operator or other data source");
            block.AddEnumValue("Slack", "The tension is a static slack constant supplied by the operator or other data source");
            block.AddEnumValue("Table", "The tension is a table supplied by the operator or other data source");
            block.AddEnumValue("Sag to Tension", "The tension is calculated based on the values entered for sag, weight, and LoadCase");
            block.AddEnumValue("Sag Table", "The tension is calculated based on the sag at a given length, weight, and LoadCase");
            block.AddEnumValue("Tension to Sag", "The tension is based on initial stringing tension and LoadCase");
            // Manual is offered only when the global switch allows it.
            if (PPLMain.gAllowManualTension)
            {
                block.AddEnumValue("Manual", "The tension and sag are both static constants supplied by the operator or other data source");
            }
            block.cDefaultValue = "Static";
            block.DisplayedName = "Tension Type";
            block.IncludeWhenSubstituting = false;
            cOverlashedAttrsToHide.Add(block.cAttrName);
            block.cGroup = sagGroup;

            // A default of 0 means unset. ConstrainCoordinates and the copy methods fill it from
            // rated strength times the type percentage.
            block = obj.AddAttrDef("Tension", "The tension value used only when \"Tension Type\" is \"Static\"", PPLGridModel.Attribute.ATTR_TYPE.FLOAT);
            block.cDefaultValue = "0";
            block.cUnsigned = true;
            block.cFormat = "0.00";
            block.DisplayedName = "Tension (lbs)";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
            cOverlashedAttrsToHide.Add(block.cAttrName);
            block.IncludeWhenSubstituting = true;
            block.cGroup = sagGroup;

            // Parsed by DataPairSet.ParseTokens, with positions in inches and values in pounds, as
            // set before each parse.
            block = obj.AddAttrDef("TensionTable", "The tension values table used only when \"Tension Type\" is \"Table\"", PPLGridModel.Attribute.ATTR_TYPE.TENSION_TABLE);
            block.cDefaultValue = "Tension;0,500;";
            block.DisplayedName = "Tension Table";
            cOverlashedAttrsToHide.Add(block.cAttrName);
            block.IncludeWhenSubstituting = true;
            block.cGroup = sagGroup;

            // Parsed the same way, with positions in inches of span length and values in inches of
            // sag.
            block = obj.AddAttrDef("SagTable", "The sag values table used only when \"Tension Type\" is \"Sag Table\"", PPLGridModel.Attribute.ATTR_TYPE.SAG_TABLE);
            block.cDefaultValue = "Sag;0,12;3600,24;";
            block.DisplayedName = "Sag Table";
            cOverlashedAttrsToHide.Add(block.cAttrName);
            block.IncludeWhenSubstituting = true;
            block.cGroup = sagGroup;

            // Read only in Slack mode, in PrepareForBuildForceSummary, GetSagsForClearanceAnalysis
            // and ConstrainCoordinates.
            block = obj.AddAttrDef("SlackTension", "The tension value used only when \"Tension Type\" is \"Slack\"", PPLGridModel.Attribute.ATTR_TYPE.FLOAT);
            block.cDefaultValue = "10.0";
            block.cUnsigned = true;
            block.cFormat = "0.00";
            block.DisplayedName = "Slack Tension (lbs)";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
            cOverlashedAttrsToHide.Add(block.cAttrName);
            block.cGroup = sagGroup;

            // Capacity reference for ImageIndex and AddMesh3D, and the base for the default
            // tension. 5000 lbs at 60 % gives 3000 lbs.
            block = obj.AddAttrDef("RatedStrength", "The rated strength in pounds.", PPLGridModel.Attribute.ATTR_TYPE.FLOAT);
            block.cDefaultValue = "5000";
            block.cFormat = "0.00";
            block.DisplayedName = "Rated Strength (lbs)";
            block.cUnsigned = true;
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
            block.cGroup = sagGroup;

            // Diameter in inches, including insulation. It feeds the wind area, the ice weight,
            // the force height and the proportional weight change.
            block = obj.AddAttrDef("ConductorDiameter", "The conductor diameter in inches including the insulation.", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            block.cDefaultValue = "0.50";
            block.cFormat = "0.0000";
            block.cUnsigned = true;
            block.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.CONDUCTOR_DIAMETER;
            block.DisplayedName = "Span Diameter (in)";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_MILLIMETERS;

            string tempGroup = "Temperature";

            // ModifyAttributeDisplay compares its text with "True" to decide whether the three
            // temperature fields are shown.
            block = obj.AddAttrDef("OverrideTemp", "Override Nominal Temperature", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN);
            block.DisplayedName = "Override Temp";
            block.cDefaultValue = "No";
            block.cGroup = tempGroup;
            cOverlashedAttrsToHide.Add(block.cAttrName);

            // dascending values should be in order nominal - down - up - temp sag, sag, sag, creep, exist. condit.
            block = obj.AddAttrDef("Temperature", "Temperature", PPLGridModel.Attribute.ATTR_TYPE.FLOAT);
            // Nominal temperature. Serialize uses it as the base when converting the legacy
            // temperature offset.
            block.DisplayedName = "Temp Nom (°f)";
            block.cDefaultValue = "65";
            block.cFormat = "0.0";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_FAHRENHEIT_display_as_FAHRENHEIT_or_CELSIUS;
            block.cGroup = tempGroup;
            cOverlashedAttrsToHide.Add(block.cAttrName);

            // dascending values should be in order nominal - down - up - temp sag, sag, sag, creep, exist. condit.
            block = obj.AddAttrDef("TempMin", "Minimum Temperature", PPLGridModel.Attribute.ATTR_TYPE.FLOAT);
            // Minimum temperature. Serialize can overwrite it from the legacy offset.
            block.DisplayedName = "Temp Min (°f)";
            block.cDefaultValue = "32";
            block.cFormat = "0.0";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_FAHRENHEIT_display_as_FAHRENHEIT_or_CELSIUS;
            block.cGroup = tempGroup;
            cOverlashedAttrsToHide.Add(block.cAttrName);

            // dascending values should be in order nominal - down - up - temp, sag, sag, sag.  creep, exist. condit.
            block = obj.AddAttrDef("TempMax", "Maximum Temperature", PPLGridModel.Attribute.ATTR_TYPE.FLOAT);
            block.DisplayedName = "Temp Max (°f)";
            block.cDefaultValue = "212";
            block.cFormat = "0.0";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_FAHRENHEIT_display_as_FAHRENHEIT_or_CELSIUS;
            block.cGroup = tempGroup;
            cOverlashedAttrsToHide.Add(block.cAttrName);

            // erection or clearance temperature. north America is 60f, but many other countries use different values.

            // duration temperature  60-120 minutes from pole replacement, a 15-30C rise from stringing temperature is reasonable
            string physGroup = "Phys Const";
            // Weight per inch. The default 0.0076 lb/in shows as about 0.091 lb/ft.
            block = obj.AddAttrDef("PoundsPerInch", "The weight per unit of running length", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            block.cDefaultValue = "0.0076";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_PER_IN_display_as_POUNDS_PER_FT_or_KILOGRAMS_PER_METER;
            block.cUnsigned = true;
            block.cFormat = "0.0000";
            block.DisplayedName = "Span Weight (lbs/ft)";
            block.cGroup = physGroup;

            // The physical constants below are stored with display units and edited in the "Phys
            // Const" group.
            block = obj.AddAttrDef("ModulusOfElasticity", "ModulusOfElasticity", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PSI_display_as_PSI_or_KILOPASCAL;
            block.DisplayedName = "Modulus of Elasticity (psi)";
            block.cUnsigned = true;
            block.cDefaultValue = "11200000";
            block.cFormat = "0.00###E+0";
            block.cGroup = physGroup;

            block = obj.AddAttrDef("PercentSolid", "Percent Solid", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PERCENT_0_TO_1_display_as_PERCENT_0_TO_100;
            block.DisplayedName = "Percent Solid";
            block.cUnsigned = true;
            block.cDefaultValue = "0.75";
            block.cGroup = physGroup;

            block = obj.AddAttrDef("ThermalCoefficient", "ThermalCoefficient", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_THERMAL_COEFFICIENT;
            block.cDefaultValue = "0.0000106";
            block.cFormat = "0.00###E+0";
            block.DisplayedName = "Thermal Coef ((in/in)/°f)";
            block.cUnsigned = true;
            block.cGroup = physGroup;

            block = obj.AddAttrDef("CreepCoefficient", "CreepCoefficient", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            block.cDefaultValue = "0.000";
            block.cFormat = "0.00###E+0";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_CREEP_COEFFICIENT;
            block.DisplayedName = "Creep Coef ((in/in)/lb)";
            block.cUnsigned = true;
            block.cGroup = physGroup;

            // Shown only when AS7000 applies or WindTensionFactor is not positive; see
            // ModifyAttributeDisplay.
            block = obj.AddAttrDef("IceAccumulationFactor", "Ice Accumulation Factor for Tension Calculations", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            block.cDefaultValue = "0.75";
            block.cFormat = "0.00###";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.NATIVE;
            block.DisplayedName = "Ice Accum. Factor";
            block.cUnsigned = true;
            block.cGroup = sagGroup;

            // A value of zero or less is displayed as "Auto".
            block = obj.AddAttrDef("WindTensionFactor", "Wind Factor for Tension Calculations", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            // The default of -1 puts new spans in the "Auto" state.
            block.cDefaultValue = "-1";
            block.cFormat = "0.00###E+0";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.INVERTED;
            block.cUnsigned = true;
            block.cGroup = sagGroup;

            // A default of 0. The value is read through WindDragCoefficient_or_NESCShapeFactor in
            // the wind formulas.
            block = obj.AddAttrDef("WindDragCoef", "Wind Drag Coefficient", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            block.cDefaultValue = "0";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.NATIVE;
            block.DisplayedName = "Wind Drag Coef.";
            block.cUnsigned = true;
            block.cFormat = "0.0###";
            block.cGroup = sagGroup;

            // Vertical offset in inches, ±120 in on the tracker. It is added to the origin height
            // in GetRealWorldSpanOrigin and set by PostCreateFromOriginal for bundle members.
            block = obj.AddAttrDef("VerticalOffset", "Vertical Offset in Inches", PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 50);
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            block.DisplayedName = "Vertical Offset (in)";
            block.cDefaultValue = "0.0";
            block.cGroup = physGroup;
            block.cTrackerRangeMin = -12 * 10;
            block.cTrackerRangeMax = 12 * 10;
            block.cTrackingRate = 0.1;
            block.IncludeWhenSubstituting = false;

            // Horizontal offset in inches, applied sideways to the origin along an axis chosen in
            // GetRealWorldSpanOrigin.
            block = obj.AddAttrDef("HorizontalOffset", "Horizontal Offset in Inches", PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 50);
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            block.DisplayedName = "Horizontal Offset (in)";
            block.cDefaultValue = "0.0";
            block.cGroup = physGroup;
            block.cTrackerRangeMin = -12 * 10;
            block.cTrackerRangeMax = 12 * 10;
            block.cTrackingRate = 0.1;
            block.IncludeWhenSubstituting = false;

            // Shown only for bundle members that have a tap. It shortens weight, drawing and
            // reported length to the tap offset.
            block = obj.AddAttrDef("StopAtTap", "Stop at Tap", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN);
            block.cDefaultValue = "No";
            block.DisplayedName = "Stop at Tap";
            block.cGroup = physGroup;
            block.IncludeWhenSubstituting = false;

            string boxGroup = "Junction";

            // Turns on the box area in the wind load, the box mesh, and display of the "Box..."
            // fields.
            block = obj.AddAttrDef("HasInlineBox", "Flag set to indicate whther or not a span has an inline junction box on it", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN);
            block.cDefaultValue = "No";
            block.DisplayedName = "Inline Junction";
            block.cGroup = boxGroup;
            block.IncludeWhenSubstituting = false;

            // Distance along the span to the box; used only in drawing.
            block = obj.AddAttrDef("BoxOffset", "The distance down a line where a junction box is located", PPLGridModel.Attribute.ATTR_TYPE.FLOAT);
            block.cDefaultValue = "15.00";
            block.DisplayedName = "Junc Box Offset (in)";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            block.cUnsigned = true;
            block.cFormat = "0.00";
            block.cGroup = boxGroup;
            block.IncludeWhenSubstituting = false;

            block = obj.AddAttrDef("BoxLength", "Junction box length in inches", PPLGridModel.Attribute.ATTR_TYPE.FLOAT);
            block.cDefaultValue = "20.00";
            block.cFormat = "0.00";
            block.cUnsigned = true;
            block.DisplayedName = "Junc Box Len (in)";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            block.cGroup = boxGroup;
            block.IncludeWhenSubstituting = false;

            block = obj.AddAttrDef("BoxDiameter", "Junction box diameter in inches", PPLGridModel.Attribute.ATTR_TYPE.FLOAT);
            block.cDefaultValue = "8.00";
            block.cFormat = "0.00";
            block.DisplayedName = "Junc Box Diam (in)";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            block.cUnsigned = true;
            block.cGroup = boxGroup;
            block.IncludeWhenSubstituting = false;

            block = obj.AddAttrDef("BoxWeight", "Junction box weight in pounds", PPLGridModel.Attribute.ATTR_TYPE.FLOAT);
            block.cDefaultValue = "5.00";
            block.cFormat = "0.00";
            block.cUnsigned = true;
            block.DisplayedName = "Junc Box Weight (lbs)";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_KILOGRAMS;
            block.cGroup = boxGroup;
            block.IncludeWhenSubstituting = false;

            string dripLoopGroup = "DripLoop";
            // Turns on the extra drip-loop wire in the wind area, the drip-loop mesh, and display
            // of the "Drip..." fields.
            block = obj.AddAttrDef("HasDripLoop", "Flag set to indicate whther or not a span has a drip loop on it", PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN);
            block.cDefaultValue = "No";
            block.DisplayedName = "Drip Loop";
            block.cGroup = dripLoopGroup;
            block.IncludeWhenSubstituting = false;

            // Distance along the span to the loop; used only in drawing.
            block = obj.AddAttrDef("DripLoopOffset", "The distance down a line where a drip loop is located", PPLGridModel.Attribute.ATTR_TYPE.FLOAT);
            block.cDefaultValue = "2.00";
            block.DisplayedName = "Drip Loop Offset (in)";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            block.cUnsigned = true;
            block.cFormat = "0.00";
            block.cGroup = dripLoopGroup;
            block.IncludeWhenSubstituting = false;

            block = obj.AddAttrDef("DripLoopLength", "Drip loop length in inches", PPLGridModel.Attribute.ATTR_TYPE.FLOAT);
            block.cDefaultValue = "20.00";
            block.cFormat = "0.00";
            block.cUnsigned = true;
            block.DisplayedName = "Drip Loop Len (in)";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            block.cGroup = dripLoopGroup;
            block.IncludeWhenSubstituting = false;

            block = obj.AddAttrDef("DripLoopHeight", "Drip loop height in inches", PPLGridModel.Attribute.ATTR_TYPE.FLOAT);
            block.cDefaultValue = "10.00";
            block.cFormat = "0.00";
            block.cUnsigned = true;
            block.DisplayedName = "Drip Loop Height (in)";
            block.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            block.cGroup = dripLoopGroup;
            block.IncludeWhenSubstituting = false;

            // Appended to display names and report subtypes unless it is "None".
            block = obj.AddAttrDef("Modifier", "Special type modifier.", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED);
            block.DisplayedName = "Modifier";
            block.AddEnumValue("Drop");
            block.AddEnumValue("Overlashed");
            block.AddEnumValue("Bundled");
            block.AddEnumValue("Corrugated");
            block.AddEnumValue("Flexpipe");
            block.AddEnumValue("Irregular");
            block.AddEnumValue("None");
            block.AddEnumValue("(See Note)");
            // "None" adds nothing to names.
            block.cDefaultValue = "None";
            block.cGroup = dripLoopGroup;
            cOverlashedAttrsToHide.Add(block.cAttrName);
        }

        /// <summary>
        /// Builds one entry per SpanType value with its effective percentage, plus one for "Span
        /// Bundle".
        /// </summary>
        public List<PercentSpanTensionToApply> GetPercentSpanTensionToApplyList()
        {
            List<PercentSpanTensionToApply> ret = new List<PercentSpanTensionToApply>();

            // Reads the enum values from this element's schema object, so the list follows
            // DoBuildSchema.
            PPLGridModel.Attribute a = Object.GetAttrByName("SpanType");
            for (int i = 0; i < a.cEnumValues.Count; i++)
            {
                string s = a.cEnumValues[i];
                // Registry value if it is 1 or more, otherwise the enum tag, otherwise 60.
                double d = PercentOfSpanTension(s);
                PercentSpanTensionToApply pt = new PercentSpanTensionToApply(s, d);
                ret.Add(pt);

            }
            // "Span Bundle" is not a SpanType value, so without a registry entry it falls to the
            // fixed 60.
            ret.Add(new PercentSpanTensionToApply("Span Bundle", PercentOfSpanTension("Span Bundle")));

            // Entries are in enum order, followed by the bundle entry.
            return ret;
        }
        /// <summary>
        /// Deep copy that also fills an unset rated strength and tension on the copy, and carries
        /// over the baselines captured at load.
        /// </summary>
        public override PPLElement CopyElement()
        {
            // The copy is made first. The checks below read this element and write only to the
            // copy.
            PPLElement ret = base.CopyElement();
            string ratedStrengthAttrName = "RatedStrength";
            double ts = GetValueDouble(ratedStrengthAttrName);
            // A rated strength below 1 lb becomes 1000 lbs on the copy.
            if (ts < 1.0)
            {
                ts = 1000;
                ret.SetValue(ratedStrengthAttrName, ts);
            }
            string tensionValueAttrName = "Tension";
            // An unset tension is filled on the copy from the (possibly replaced) rated strength.
            if (GetValueDouble(tensionValueAttrName) <= 0.0)
            {
                // Example: a rated strength of 0 becomes 1000, and at 60 % the copy gets 600 lbs.
                double ta = ts * (PercentOfSpanTension(GetValueString("SpanType")) / 100.0);
                // Results below 1 lb are raised to 10 lbs.
                if (ta < 1.0)
                {
                    ta = 10.0;
                }
                ret.SetValue(tensionValueAttrName, ta);
            }
            PPLMain.DebugAssert(ret is PPLSpan);
            // The baselines are private, so they are copied here; without this, the copy's weight
            // scaling and length recalculation would start from NaN.
            if (ret is PPLSpan)
            {
                ((PPLSpan)ret).cOrigLbsPerIn = cOrigLbsPerIn;
                ((PPLSpan)ret).cOrigDiam = cOrigDiam;
                ((PPLSpan)ret).cOrigLength = cOrigLength;
            }
            return ret;
        }
        /// <summary>
        /// Percent of rated strength used as the default tension for a span type. The order of
        /// sources is the registry, then the schema enum tag, then 60.
        /// </summary>
        public double PercentOfSpanTension(string pSpanType)
        {
            double ret = 0.0;
            try
            {
                // Per-user registry location of the overrides.
                string regSpanTension = PPLMain.cRegistryBase + "SpanTension";
                // Hyphens and outer spaces are removed for the value name, so "Sub-Transmission"
                // is looked up as "SubTransmission".
                string spanTypeClean = pSpanType.Replace("-", "").Trim();

                // A missing key leaves ret at 0, which falls through to the defaults below.
                PPLMain.PPLRegistry.RegistryKey key = PPLMain.PPLRegistry.Registry.CurrentUser.OpenSubKey(regSpanTension);
                if (key != null)
                {
                    // A missing value converts from null to 0, which also falls through to the
                    // defaults.
                    ret = Convert.ToDouble(key.GetValue(spanTypeClean));
                }
            }
            catch (Exception ex)
            {
                PPLMain.LogException(ex);
            }
            // Values below 1 % are treated as unset, whether they came from the registry or from a
            // failure.
            if (ret < 1.0)
            {
                ret = PercentOfSpanTensionDefault(pSpanType);
            }
            // Last resort, if even the schema tag is below 1.
            if (ret < 1.0)
            {
                ret = 60.0;
            }
            return ret;
        }
        /// <summary>
        /// Looks up the enum tag for an exact SpanType match using the original, unstripped string.
        /// No match or any failure returns 60.
        /// </summary>
        public double PercentOfSpanTensionDefault(string pSpanType)
        {
            try
            {
                // Uses the schema object attached to this element.
                PPLGridModel.Attribute a = Object.GetAttrByName("SpanType");
                for (int i = 0; i < a.cEnumValues.Count; i++)
                {
                    if (a.cEnumValues[i] == pSpanType)
                    {
                        // Tags are stored as objects; for the built-in types they are the integers
                        // given in DoBuildSchema.
                        return Convert.ToDouble(a.cEnumValueTag[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                PPLMain.LogException(ex);
            }
            // Also reached for names that are not SpanType values, such as "Span Bundle".
            return 60.0;
        }
        /// <summary>
        /// Shallow copy with the same rated-strength and tension filling as CopyElement.
        /// </summary>
        public override PPLElement ShallowCopyElement()
        {
            // The base copy is made before the fixes, which are written to it only.
            PPLElement ret = base.ShallowCopyElement();
            string ratedStrengthAttrName = "RatedStrength";
            // A rated strength below 1 lb becomes 1000 lbs on the copy.
            double ts = GetValueDouble(ratedStrengthAttrName);
            if (ts < 1.0)
            {
                ts = 1000;
                ret.SetValue(ratedStrengthAttrName, ts);
            }
            string tensionValueAttrName = "Tension";
            // An unset tension becomes rated strength times the percentage, with a floor of 10
            // lbs.
            if (GetValueDouble(tensionValueAttrName) <= 0.0)
            {
                double ta = ts * (PercentOfSpanTension(GetValueString("SpanType")) / 100.0);
                if (ta < 1.0)
                {
                    ta = 10.0;
                }
                ret.SetValue(tensionValueAttrName, ta);
            }
            // The baselines from load are not transferred here.
            return ret;
        }

        /// <summary>
        /// Returns the first tap child, or null when there is none. Spans with several taps use
        /// only the first one for StopAtTap.
        /// </summary>
        public PPLTap GetTap()
        {
            // Children are checked in their stored order.
            foreach (PPLElement child in Children)
            {
                if (child is PPLTap)
                {
                    return child as PPLTap;
                }
            }
            return null;
        }

        /// <summary>
        /// True only when a pole is found and its own AS7000 flag is set.
        /// </summary>
        private bool AS7000
        {
            get
            {
                // A span without a pole counts as not AS7000.
                PPLPole pole = GetPole();
                if (pole == null) return false;
                return pole.AS7000;
            }
        }
        /// <summary>
        /// Decides per attribute whether the grid shows it, hides it as not applicable, or shows a
        /// substitute text. Returning null means no change.
        /// </summary>
        public override AttributeDisplayModification ModifyAttributeDisplay(PPLGridModel.Attribute pAttribute)
        {
            // The drag-coefficient rule takes precedence over every rule below.
            if (WindDragCoefficientAttrMod(pAttribute) != null) return WindDragCoefficientAttrMod(pAttribute);

            // Bundle members hide every attribute that the bundle owns.
            if (Parent is PPLSpanBundle)
            {
                if (cOverlashedAttrsToHide.Contains(pAttribute.cAttrName))
                {
                    return AttrModNA(null);
                }

                // StopAtTap appears only on a bundle member that actually has a tap.
                if (pAttribute.cAttrName == "StopAtTap" && GetTap() == null)
                {
                    return AttrModNA(null);
                }
            }
            else
            {
                // Outside a bundle, StopAtTap never applies.
                if (pAttribute.cAttrName == "StopAtTap")
                {
                    return AttrModNA(null);
                }
            }

            // The remaining checks are one else-if chain, so each attribute name is handled by at
            // most one branch.
            if (pAttribute.cAttrName == "WindTensionFactor")
            {
                if (AS7000)
                {
                    return AttrModNA(null);
                }
                // Zero or negative shows "Auto", matching the default of -1.
                if (GetValueDouble(pAttribute.cAttrName) <= 0)
                {
                    return new AttributeDisplayModification() { cDisplayedValue = "Auto" };
                }
            }
            else if (pAttribute.cAttrName == "IceAccumulationFactor")
            {
                // The ice factor is not applicable when AS7000 is off and an explicit wind tension
                // factor is set.
                if (!AS7000 && GetValueDouble("WindTensionFactor") > 0)
                {
                    return AttrModNA(null);
                }
            }
            else if (pAttribute.cAttrName == "Tension")
            {
                // Tension is editable only in the modes that read it as the input.
                string tensionMode = GetValueAndConvertToString("Tension Type");
                // Sag to Tension, Sag Table, Table and Slack make it not applicable.
                if (tensionMode != "Static" && tensionMode != "Tension to Sag" && tensionMode != "Manual")
                {
                    return AttrModNA(null);
                }
                // An unset tension of zero or less shows "<unset>" instead of 0.
                if (GetValueDouble("Tension") <= 0)
                {
                    return new AttributeDisplayModification() { cDisplayedValue = "<unset>", cReadOnly = AttributeDisplayModification.OVERRIDE.UNSET };
                }
            }
            else if (pAttribute.cAttrName == "TensionTable")
            {
                if (GetValueAndConvertToString("Tension Type") != "Table")
                {
                    return AttrModNA(null);
                }
            }
            else if (pAttribute.cAttrName == "SagTable")
            {
                if (GetValueAndConvertToString("Tension Type") != "Sag Table")
                {
                    return AttrModNA(null);
                }
            }
            else if (pAttribute.cAttrName == "MidspanDeflection")
            {
                // Sag is editable only in Sag to Tension and Manual, the modes that take it as
                // input.
                string tensionMode = GetValueAndConvertToString("Tension Type");
                // Contains("Table") covers both Table and Sag Table.
                if (tensionMode == "Static" || tensionMode == "Slack" || tensionMode.Contains("Table") || tensionMode == "Tension to Sag")
                {
                    return AttrModNA(null);
                }
            }
            else if (pAttribute.cAttrName == "SlackTension")
            {
                string tensionMode = GetValueAndConvertToString("Tension Type");
                if (tensionMode != "Slack")
                {
                    return AttrModNA(null);
                }
            }
            else if (pAttribute.cAttrName.StartsWith("Box") && !GetValueBoolean("HasInlineBox"))
            {
                // The junction fields are hidden unless the span has an inline box.
                return AttrModNA(null);
            }
            else if (pAttribute.cAttrName.StartsWith("Drip") && !GetValueBoolean("HasDripLoop"))
            {
                // The drip-loop fields are hidden unless the span has a drip loop.
                return AttrModNA(null);
            }
            else if (pAttribute.cAttrName == "Temperature" || pAttribute.cAttrName == "TempMin" || pAttribute.cAttrName == "TempMax")
            {
                // The temperature fields appear only when OverrideTemp reads as the text "True".
                if (GetValueAndConvertToString("OverrideTemp") != "True")
                {
                    return AttrModNA(null);
                }
            }

            // No change for every other attribute.
            return null;
        }

        /// <summary>
        /// Suffix for names. "None" gives an empty string; any other value gives a space and the
        /// value, such as " Drop".
        /// </summary>
        private string Modifier()
        {
            string a = GetValueString("Modifier");
            if (a == "None")
            {
                return "";
            }
            return " " + a;
        }
        /// <summary>
        /// Description mode gives the Type text plus the modifier. Other modes build a summary of
        /// type, angle, length, diameter, offsets and description.
        /// </summary>
        public override string SynthDisplayedName(DISPLAY_NAME_MODE pMode)
        {
            // Example: Type "Generic Span" with Modifier "Drop" gives "Generic Span Drop".
            if (pMode == DISPLAY_NAME_MODE.DESCRIPTION)
            {
                return GetValueAndConvertToString("Type") + Modifier();
            }
            else
            {
                // The angle in degrees stays 0 when there is no parent to resolve the world
                // bearing.
                int a = 0;
                if (Parent != null)
                {
                    // Rounded to whole degrees, then wrapped into 0 to 359. Example: -90.4° rounds
                    // to -90 and becomes 270.
                    a = (int)Math.Round(GetRealWorldCoordinateA() * 180.0 / Math.PI);
                    while (a < 0) a += 360;
                    while (a >= 360) a -= 360;
                }

                // The length is truncated, not rounded. Example: 599 in is 49.9 ft and shows as
                // 49'.
                string spanDist = "";
                double cd = GetValueDouble("ConductorDiameter");

                string cdStr = string.Empty;
                // Metric shows whole metres and the diameter in millimetres; imperial shows whole
                // feet and inches.
                if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                {
                    spanDist = ((int)PPLGridModel.Attribute.FeetToMeters(GetValueDouble("SpanDistanceInInches") / 12.0)).ToString() + "m";
                    cdStr = "  " + PPLGridModel.Attribute.InchesToMillimeters(cd).ToString("0.000") + "mm";
                }
                else
                {
                    // Imperial length in whole feet.
                    spanDist = ((int)(GetValueDouble("SpanDistanceInInches") / 12.0)).ToString() + "'";
                    cdStr = "  " + cd.ToString("0.000") + "\"";
                }
                // Example: a Primary at 270° over 600 in with 0.5 in diameter gives "Primary 270°
                // 50'  0.500\"".
                string ret = GetValueAndConvertToString("SpanType") + Modifier() + " " + a.ToString() + "° " + spanDist + cdStr;
                double offH = GetValueDouble("HorizontalOffset");
                double offV = GetValueDouble("VerticalOffset");
                // Offsets of 0.01 in or less are left out of the name.
                if (Math.Abs(offH) > 0.01)
                {
                    ret += " Hoff=" + offH.ToString("0.0");
                }
                if (Math.Abs(offV) > 0.01)
                {
                    ret += " Voff=" + offV.ToString("0.0");
                }

                // The description is appended in parentheses when it is not blank.
                string prtNum = GetValueAndConvertToString("Type").Trim();

                // Whitespace-only descriptions count as blank after the Trim.
                if (prtNum != string.Empty)
                {
                    ret += "   (" + prtNum + ")";
                }

                return ret;
            }
        }

        /// <summary>
        /// Puts the span at the tip of its parent insulator: X = 0 and Z = the insulator length.
        /// </summary>
        public void SnapToInsulator()
        {
            PPLMain.DebugAssert(Parent != null);
            // An exact type test, so subclasses of PPLInsulator are rejected as well. The method
            // throws after reporting.
            if (Parent.GetType() != typeof(PPLInsulator))
            {
                PPLMain.DebugFail("Cannot snap to insulator.  Parent is not a PPLInsulator");
                throw (new Exception("Cannot snap to insulator.  Parent is not a PPLInsulator"));
            }
            PPLInsulator insulator = (PPLInsulator)Parent;
            // Centred on the insulator.
            CoordinateX = 0.0;
            // At the insulator's far end.
            CoordinateZ = insulator.LengthInInches;
        }

        /// <summary>
        /// Butt-relative height of the origin, including any vertical offset. DoBuildForceSummary
        /// subtracts the bury depth from it.
        /// </summary>
        public override double GetRealWorldHeightFromButt()
        {
            return GetRealWorldSpanOrigin().Y;
        }

        /// <summary>
        /// Spans are loads on the structure, not part of it.
        /// </summary>
        public override bool IsStructure()
        {
            return false;
        }

        /// <summary>
        /// World position of the span's near end. It starts at the parent's attachment point and is
        /// then shifted by the horizontal and vertical offsets.
        /// </summary>
        public Point3D GetRealWorldSpanOrigin()
        {
            PPLMain.DebugAssert(Parent != null);
            Point3D spanBase;
            // A bundle member starts at the bundle's origin, which resolves the same way
            // recursively.
            if (Parent is PPLSpanBundle)
            {
                spanBase = ((PPLSpanBundle)Parent).GetRealWorldSpanOrigin();
            }
            else if (Parent is PPLInsulator)
            {
                spanBase = ((PPLInsulator)Parent).GetTipInRealWorldCoordinates();
            }
            else if (Parent is PPLTap)
            {
                spanBase = ((PPLTap)Parent).GetTapPointInRealWorldCoordinates();
            }
            else
            {
                PPLMain.DebugFail("Unexpected parent type for span " + Parent.GetType().ToString());
                spanBase = new Point3D(0.0, 0.0, 0.0);
            }

            // Offsets in inches, both 0.0 by default.
            double offH = GetValueDouble("HorizontalOffset");
            double offV = GetValueDouble("VerticalOffset");
            // Offsets of 0.01 in or less leave the base point unchanged.
            if (Math.Abs(offH) > 0.01 || Math.Abs(offV) > 0.01)
            {
                // Direction, in radians, along which the horizontal offset moves the point.
                double axis = 0.0;
                // Sign of the horizontal offset. It can flip only for bundle members.
                int dirFromPole = 1;
                if (Parent is PPLSpanBundle)
                {
                    // The bundle's world bearing.
                    axis = Parent.GetRealWorldCoordinateA();
                    // The sign depends on which side of a fixed bearing the bundle's axis lies.
                    dirFromPole = Math.Sign(axis - 0.39451384538750667);
                    // An axis exactly on that bearing counts as positive.
                    if (dirFromPole == 0) dirFromPole = 1;
                    PPLMain.DebugAssert(Math.Abs(dirFromPole) == 1);
                    // The offset is taken on an axis a quarter turn past the bundle's bearing.
                    axis += Math.PI / 4.0;
                }
                else if (Parent is PPLInsulator)
                {
                    // For an insulator, the axis is the direction of the tip from the pole
                    // centreline.
                    axis = Geo.GenAngle(spanBase.X, spanBase.Z, 0.0, 0.0);
                    string insulatorType = ((PPLInsulator)Parent).TypeString;
                    // Pin, Post and Underhung turn that axis by π/4.
                    if (insulatorType == "Pin" || insulatorType == "Post" || insulatorType == "Underhung")
                    {
                        axis += Math.PI / 4.0;
                    }
                }
                else
                {
                    // A tap uses the direction of its point from the centreline.
                    axis = Geo.GenAngle(spanBase.X, spanBase.Z, 0.0, 0.0);
                }
                // The vertical offset simply raises or lowers the point.
                spanBase.Y += offV;
                // The same X-sine, Z-minus-cosine convention as the span end in AddMesh3D.
                // Example: axis 0 and offset 6 in gives Z - 6 with X unchanged.
                spanBase.X += Math.Sin(axis) * offH * dirFromPole;
                spanBase.Z -= Math.Cos(axis) * offH * dirFromPole;
            }

            return spanBase;
        }

        /// <summary>
        /// Two spans are the same type when their SpanType, Type and ConductorDiameter texts match
        /// exactly.
        /// </summary>
        public bool SameTypeAs(PPLSpan pOther)
        {
            // The comparison is on formatted strings, so diameters that format the same are equal.
            return AttrMatches("SpanType", pOther) &&
                AttrMatches("Type", pOther) &&
                AttrMatches("ConductorDiameter", pOther);
        }
        /// <summary>
        /// Collects spans of the same type at this span's position, including this span itself,
        /// since it matches its own attributes.
        /// </summary>
        public List<PPLSpan> GetSameTypeSpans()
        {
            List<PPLSpan> ret = new List<PPLSpan>();
            // Under a crossarm, every insulator on the arm is searched. Otherwise only the
            // siblings under the same parent are searched. The parent must not be null.
            if (Parent.Parent is PPLCrossArm)
            {
                // Two levels down: the arm's children, then their span children.
                foreach (PPLElement element in Parent.Parent.Children)
                {
                    foreach (PPLElement child in element.Children)
                    {
                        if (child is PPLSpan)
                        {
                            PPLSpan testSpan = child as PPLSpan;
                            if (SameTypeAs(testSpan))
                            {
                                ret.Add(testSpan);
                            }
                        }
                    }
                }
            }
            else
            {
                // Siblings only, one level.
                foreach (PPLElement child in Parent.Children)
                {
                    if (child is PPLSpan)
                    {
                        PPLSpan testSpan = child as PPLSpan;
                        if (SameTypeAs(testSpan))
                        {
                            ret.Add(testSpan);
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Case-sensitive comparison of the formatted attribute text on both spans.
        /// </summary>
        private bool AttrMatches(string pAttrNmae, PPLSpan pOther)
        {
            return GetValueAndConvertToString(pAttrNmae) == pOther.GetValueAndConvertToString(pAttrNmae);
        }


        /// <summary>
        /// Spans take part in the side-view height filter and the top-view angle filter used in
        /// AddMesh3D and AddLabels3D.
        /// </summary>
        public override bool FilterableByHeightOrAngle()
        {
            return true;
        }
        /// <summary>
        /// Adds the catenary mesh, plus any box and drip-loop meshes, to the group. Filtered-out
        /// spans add nothing, and they also skip their children, which are drawn only at the end.
        /// </summary>
        public override void AddMesh3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            // Clears this element's filter flags before they are set again below.
            FilterAppliedToThisElementReset();  // not in app diagrams, but this may change
            if (!FilterShow) // not used in applicaion diagramming?
            {
                return;
            }
            // Only these three parent types have an origin rule in GetRealWorldSpanOrigin.
            PPLMain.DebugAssert(Parent is PPLInsulator || Parent is PPLTap || Parent is PPLSpanBundle);
            Point3D spanBase = GetRealWorldSpanOrigin();

            // The height filter tests the origin's butt-relative height. A span outside the window
            // sets the flags and draws nothing.
            if (PoleSideView.gHeightFilteringEnabled)
            {
                if (spanBase.Y < PoleSideView.gFilterMin
                    || spanBase.Y > PoleSideView.gFilterMax)
                {
                    PPLElement.FilterAppliedToAnyElement = true;
                    cHeightFilterApplied = true;
                    return;
                }
            }
            // Multiplier on the drawn line thickness.
            double unloadedLineArea = 2.0;

            // World bearing, used for the angle filter and for the end point.
            double nextAngle = GetRealWorldCoordinateA();
            // The angle filter hides spans whose bearing differs from the filter angle by more
            // than half the range.
            if (PoleTopView.gAngleFilteringEnabled && PPLPole.AbsoluteAngleDifference(nextAngle, PoleTopView.gFilterAngle) > PoleTopView.gFilterRange / 2.0)
            {
                PPLElement.FilterAppliedToAnyElement = true;
                cAngleFilterApplied = true;
                return;
            }
            // Horizontal length in inches.
            double fLen = GetValueDouble("SpanDistanceInInches");
            // Spans shorter than half an inch are skipped.
            if (fLen < 0.5)
            { // don't try and draw what's not visible at real scale for application diagrams
                return;
            }
            // The far end is placed along the bearing at the full horizontal length, and raised or
            // lowered by the end delta.
            Point3D spanEnd = new Point3D(
                spanBase.X + Math.Sin(nextAngle) * fLen,
                spanBase.Y + GetValueDouble("SpanEndHeightDelta"),
                spanBase.Z - Math.Cos(nextAngle) * fLen);

            // Fraction of the span drawn. It is 1 unless StopAtTap shortens it.
            double olf = 1.0;

            // A bundle member that stops at its tap is drawn only up to the tap point on its own
            // sagged curve.
            if (Parent is PPLSpanBundle && GetValueBoolean("StopAtTap"))
            {
                PPLTap tap = GetTap();
                if (tap != null)
                {
                    PPLSpan span = this;
                    double ofLen = tap.GetValueDouble("OffsetInches");
                    // Example: a tap at 150 in on a 600 in span gives 0.25.
                    olf = ofLen / fLen;
                    // The end moves to the tap's point on the curve.
                    spanEnd = span.GetOffsetPointAlongSpan(ofLen);
                }
            }

            double deflection = GetValueDouble("MidspanDeflection");

            // The sag shrinks in proportion. Example: 24 in at 0.25 gives 6 in.
            deflection *= olf;
            // Diameter used for the drawn thickness.
            double lDiam = 0.0;
            // A bundle element is drawn with a nominal 1 in diameter.
            if (this is PPLSpanBundle) // single span or spanbundle, effective diameter is the bundle diameter by definition
            {
                lDiam = 1.0;
            }
            else
            {
                lDiam = GetValueDouble("ConductorDiameter");
            }

            // Applies the pole tilt and offset, so the spans follow a leaning pole.
            PPLMeshHelper meshHelp = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);

            // The thickness is at least 0.75 in times 2. Negative sag is drawn as zero.
            MeshGeometry3D spanMesh = meshHelp.CatenaryTipped(7, 20, spanBase, spanEnd, Math.Max(0.0, deflection), Math.Max(0.75, lDiam) * unloadedLineArea);

            // The first material assigned wins. If none is set by the end, the type colour is
            // used.
            DiffuseMaterial myDiffuseMaterial = null;

            // Bundles are always light cyan, unless an over-capacity override turns them red.
            if (this is PPLSpanBundle)
            {
                myDiffuseMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.LightCyan);
            }

            // With the override set, only a true value colours the span red. A false value skips
            // the computed test.
            if (cOverrideCapacityFlag)
            {
                if (cOverrideCapacityValue)
                {
                    myDiffuseMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.Red);
                }
            }
            else if (myDiffuseMaterial == null)
            {
                // A bundle member takes its red from the parent bundle's capacity state when the
                // global signal is on.
                if (Parent is PPLSpanBundle)
                {
                    // Casts the parent to a bundle to read its capacity flag.
                    if (LoadAnalysisConstants.gSpanCapacitySignal && ((PPLSpanBundle)Parent).OverCapacity)
                    {
                        myDiffuseMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.Red);
                    }
                }
                else if (LoadAnalysisConstants.gSpanCapacitySignal && cMaxAppliedTension > 0.0)
                {
                    // The same rated-strength test as ImageIndex, applied only when some tension
                    // has been recorded.
                    double rs = GetValueDouble("RatedStrength");
                    if (rs > 0.0)
                    {
                        // The deduction applies only if a force build set it on this element.
                        if (cApplyGO95CableTensionDeduction)
                        {
                            rs = Math.Max(0.0, rs - cGO95CableTensionDeduction);
                        }
                        if (cMaxAppliedTension >= rs * gSpanCapacityThreshold)
                        {
                            myDiffuseMaterial = new DiffuseMaterial(System.Windows.Media.Brushes.Red);
                        }
                    }
                }
            }
            // No capacity colouring applied, so the span uses its type colour.
            if (myDiffuseMaterial == null)
            {
                myDiffuseMaterial = new DiffuseMaterial(GetMediaBrush());
            }

            GeometryModel3D gemometryModel = null;
            // Highlighting replaces the material on the geometry. The unhighlighted material is
            // still recorded below.
            if (Highlighted)
            {
                gemometryModel = new GeometryModel3D(spanMesh, PPLElement.GetHighlightMaterial());
            }
            else if (Parent is PPLSpanBundle && Parent.Highlighted)
            {
                gemometryModel = new GeometryModel3D(spanMesh, PPLElement.GetHighlightMaterial());
            }
            else
            {
                // Normal drawing uses the chosen material.
                gemometryModel = new GeometryModel3D(spanMesh, myDiffuseMaterial);
            }

            // Each geometry and material is also kept in the element's lists, so highlighting and
            // material changes can reach them later.
            DisplayedGeometries.Add(gemometryModel);
            DisplayedMaterials.Add(myDiffuseMaterial);
            pGroup.Children.Add(gemometryModel);

            // The box follows the same sagged line and thickness as the span.
            if (GetValueBoolean("HasInlineBox"))
            {
                double boxOffset = GetValueDouble("BoxOffset");
                double boxLength = GetValueDouble("BoxLength");
                double boxDiameter = GetValueDouble("BoxDiameter");

                // Number of whole box lengths in the span, passed to the mesh helper. Example: 600
                // / 20 gives 30.
                int ord = (int)(fLen / boxLength);

                // Box geometry is placed at BoxOffset along the curve with the box's length and
                // diameter.
                MeshGeometry3D boxMesh = meshHelp.JunctionBoxOnSpan(9, ord, spanBase, spanEnd, Math.Max(0.0, deflection), Math.Max(0.75, lDiam) * unloadedLineArea,
                    boxOffset, boxLength, boxDiameter);

                GeometryModel3D gemometryModelBox = null;
                // The box highlights only with this span, not with a highlighted parent bundle.
                if (Highlighted)
                {
                    gemometryModelBox = new GeometryModel3D(boxMesh, PPLElement.GetHighlightMaterial());
                }
                else
                {
                    gemometryModelBox = new GeometryModel3D(boxMesh, myDiffuseMaterial);
                }
                DisplayedGeometries.Add(gemometryModelBox);
                DisplayedMaterials.Add(myDiffuseMaterial);
                pGroup.Children.Add(gemometryModelBox);
            }

            // The drip loop reuses the local names for its own offset, length and height.
            if (GetValueBoolean("HasDripLoop"))
            {
                double boxOffset = GetValueDouble("DripLoopOffset");
                double boxLength = GetValueDouble("DripLoopLength");
                double boxDiameter = GetValueDouble("DripLoopHeight");

                // Loop geometry is placed along the curve at DripLoopOffset.
                MeshGeometry3D boxMesh = meshHelp.DripLoopOnSpan(spanBase, spanEnd, 20, Math.Max(0.0, deflection), Math.Max(0.75, lDiam) * unloadedLineArea, boxOffset, boxLength, boxDiameter);

                GeometryModel3D gemometryModelBox = null;
                if (Highlighted)
                {
                    gemometryModelBox = new GeometryModel3D(boxMesh, PPLElement.GetHighlightMaterial());
                }
                else
                {
                    gemometryModelBox = new GeometryModel3D(boxMesh, myDiffuseMaterial);
                }
                DisplayedGeometries.Add(gemometryModelBox);
                DisplayedMaterials.Add(myDiffuseMaterial);
                pGroup.Children.Add(gemometryModelBox);
            }

            // Children such as taps draw themselves into the same group with the same pole
            // transform.
            foreach (PPLElement child in Children)
            {
                child.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }

        /// <summary>
        /// Converts the type colour into a WPF brush.
        /// </summary>
        public System.Windows.Media.Brush GetMediaBrush()
        {
            Color c = RenderColor();
            // FromRgb drops the alpha channel, so the brush is always opaque.
            return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(c.R, c.G, c.B));
        }

        /// <summary>
        /// Colour by span type. Bundle elements are always light cyan.
        /// </summary>
        public Color RenderColor()
        {
            // Checked before the type, so a bundle ignores its SpanType.
            if (this is PPLSpanBundle)
            {
                return Color.LightCyan;
            }

            // The raw stored SpanType text.
            string spanType = GetValueString("SpanType");
            switch (spanType)
            {
                case "Primary":
                    return Color.Blue;
                case "Secondary":
                    return Color.DarkRed;
                case "Service":
                    return Color.ForestGreen;
                case "Telco":
                    return Color.SlateGray;
                case "CATV":
                    return Color.DarkSlateGray;
                case "Fiber":
                case "Other":
                    return Color.LightGray;
                case "Neutral":
                    return Color.Gray;
                // Unknown shares Primary's blue.
                case "Unknown":
                    return Color.Blue;
                // Types not listed, such as Sub-Transmission, use light blue.
                default:
                    return Color.LightBlue;
            }
        }


        /// <summary>
        /// Point on the sagged span at a horizontal distance from the origin. It uses the same cosh
        /// profile as CatenaryLength, shifts it for the end delta, and rotates it onto the span's
        /// bearing.
        /// </summary>
        public Point3D GetOffsetPointAlongSpan(double pOffsetInInches)
        {
            // The offset is clamped to between 0.25 in and the span length, so points past either
            // end land on that end.
            double len = GetValueDouble("SpanDistanceInInches");
            // Example: 700 on a 600 in span becomes 600; 0 becomes 0.25.
            pOffsetInInches = Math.Max(0.25, Math.Min(len, pOffsetInInches));
            // World origin, including any offsets.
            Point3D spanBase = GetRealWorldSpanOrigin();
            double nextAngle = GetRealWorldCoordinateA();
            // The far end is computed the same way as in AddMesh3D.
            Point3D spanEnd = new Point3D(
                spanBase.X + Math.Sin(nextAngle) * len,
                spanBase.Y + GetValueDouble("SpanEndHeightDelta"),
                spanBase.Z - Math.Cos(nextAngle) * len);

            // Full sag in inches. Unlike AddMesh3D, it is not scaled for StopAtTap.
            double deflection = GetValueDouble("MidspanDeflection");

            double vs = spanBase.Y;
            double ve = spanEnd.Y;
            // Horizontal distance between the ends. It equals the span length unless the length is
            // zero.
            double hl = Math.Sqrt(Math.Pow(spanBase.X - spanEnd.X, 2.0) + Math.Pow(spanBase.Z - spanEnd.Z, 2.0));
            // Keeps the profile's division by hl/2 finite for a zero-length span.
            if (hl == 0.0)
            {
                hl = 1.0;
            }
            // Rotation that maps the in-plane x and y onto the span's world bearing.
            PPL3DPointYaw planeCoord = new PPL3DPointYaw(Geo.GenAngle(spanBase.X, spanBase.Z, spanEnd.X, spanEnd.Z));

            // cosh(π) - 1 ≈ 10.592. The scale maps the ends to no sag and midspan to full sag.
            double minTan =
                Math.Cosh(Math.PI) - Math.Cosh(0);
            double maxTan =
                Math.Cosh(0);
            // Offset measured from midspan instead of from the origin. Example: 300 on a 600 in
            // span gives 0.
            double initX = -hl / 2.0 + pOffsetInInches;
            // cosh is 1 at midspan and about 11.59 at the ends.
            double tan = Math.Cosh((initX * Math.PI) / (hl / 2.0));
            // Drop below the chord from sag alone. At midspan it is the full sag, and at either
            // end it is 0.
            double cy = (1.0 - (tan - maxTan) / minTan) * deflection;
            // Absolute height before the end-delta correction.
            double y = vs - cy;
            double x = 0.0;
            // Linear share of the end height change up to this point. Example: a 60 in rise at
            // halfway gives -30, and subtracting it raises the point 30 in.
            double yy = (vs - ve) * (pOffsetInInches / len);
            double z = 0.0;

            x += z;
            y += x;
            y -= yy;


            // Distance along the span from the origin, which is the clamped offset.
            double vangle = initX + hl / 2.0;
            // Rotates the in-plane point onto the span's bearing.
            Point3D ret = planeCoord.RotatedPoint(x, y, vangle);
            // Rotation works about the origin, so the origin's X and Z are added back afterwards.
            ret.X += spanBase.X;
            ret.Z += spanBase.Z;
            return ret;
        }

        /// <summary>
        /// Adds one yellow inventory label beside the span's origin, then asks the children for
        /// their labels. The same height and angle filters as the mesh skip labels for hidden
        /// spans.
        /// </summary>
        public override void AddLabels3D(Model3DGroup pGroup, double pPoleTiltDirection, double pPoleTiltAmountInRadians, double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            // Filtered spans add no label and no child labels.
            if (!FilterShow)
            { // only removes control points on resulting screen shots, but users don't need to see ajdsutment control points in the diagram
                return;
            }
            // Same tilt transform as the mesh, so the label stays next to the drawn wire.
            PPLMeshHelper meshHelp = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            Point3D spanBase = GetRealWorldSpanOrigin();
            // Unshifted origin, used for the label's reference height.
            Point3D origSpanBase = spanBase;
            // Same height window as AddMesh3D.
            if (PoleSideView.gHeightFilteringEnabled)
            {
                if (spanBase.Y < PoleSideView.gFilterMin
                    || spanBase.Y > PoleSideView.gFilterMax)
                {
                    return;
                }
            }
            // Same angle window as AddMesh3D.
            double nextAngle = GetRealWorldCoordinateA();
            if (PoleTopView.gAngleFilteringEnabled && PPLPole.AbsoluteAngleDifference(nextAngle, PoleTopView.gFilterAngle) > PoleTopView.gFilterRange / 2.0)
            {
                return;
            }
            // A quarter turn back from the span bearing: the direction the label is moved and laid
            // out along.
            double angle = nextAngle - Math.PI / 2.0;

            double axisSine = Math.Sin(angle);
            double axisCosine = Math.Cos(angle);

            // Transformed height of the real origin, passed so the label can relate to it.
            Point3D neutralPt = meshHelp.Transform(origSpanBase);
            // The label is moved 135 in sideways from the origin.
            spanBase.X += axisCosine * 135;
            spanBase.Z += axisSine * 135;
            // Text size 8. It reads along the sideways direction with world up as its vertical.
            pGroup.Children.Add(meshHelp.TextLabel(DisplayedLabel(DISPLAY_NAME_MODE.INVENTORY), System.Windows.Media.Brushes.Yellow, true, 8, spanBase,
                new Vector3D(axisCosine, 0.0, axisSine), new Vector3D(0.0, 1.0, 0.0), neutralPt.Y));

            foreach (PPLElement child in Children)
            {
                child.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians, pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }

        /// <summary>
        /// Label text. A non-empty description override is used as written; otherwise a summary
        /// like SynthDisplayedName's is built. Placeholders are substituted at the end.
        /// </summary>
        public string DisplayedLabel(DISPLAY_NAME_MODE pMode)
        {
            // The override text, which may contain %ANGLE% and %HEIGHT%.
            string ret = cDescriptionOverride;
            // An empty override means the built text is used.
            if (ret == string.Empty)
            {
                // Description mode is the Type text alone, without the modifier.
                if (pMode == DISPLAY_NAME_MODE.DESCRIPTION)
                {
                    ret = GetValueAndConvertToString("Type");
                }
                else
                {
                    // Whole degrees, wrapped into 0 to 359 as in SynthDisplayedName.
                    int a = 0;
                    // Without a parent, the angle stays 0.
                    if (Parent != null)
                    {
                        a = (int)Math.Round(GetRealWorldCoordinateA() * 180.0 / Math.PI);
                        while (a < 0) a += 360;
                        while (a >= 360) a -= 360;
                    }

                    string spanDist = "";
                    double cd = GetValueDouble("ConductorDiameter");

                    string cdStr = string.Empty;
                    // Metric diameters are shown in centimetres here.
                    if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                    {
                        spanDist = ((int)PPLGridModel.Attribute.FeetToMeters(GetValueDouble("SpanDistanceInInches") / 12.0)).ToString() + "m";
                        cdStr = "  " + PPLGridModel.Attribute.InchesToCentimeters(cd).ToString("0.000") + "cm";
                    }
                    else
                    {
                        spanDist = ((int)(GetValueDouble("SpanDistanceInInches") / 12.0)).ToString() + "'";
                        cdStr = "  " + cd.ToString("0.000") + "\"";
                    }
                    // A bundle shows its Type text where a span shows its SpanType.
                    string spanTypeStr = string.Empty;
                    if (this is PPLSpanBundle)
                    {
                        spanTypeStr = GetValueAndConvertToString("Type");
                    }
                    else
                    {
                        spanTypeStr = GetValueAndConvertToString("SpanType");
                    }
                    // Example: "Secondary 90° 50'  0.500\"". The modifier and offsets are not
                    // included, unlike SynthDisplayedName.
                    ret = spanTypeStr + " " + a.ToString() + "° " + spanDist + cdStr;
                }
            }

            // %ANGLE% becomes the world bearing in degrees to one decimal, without wrapping.
            if (ret.Contains("%ANGLE%"))
            {
                ret = ret.Replace("%ANGLE%", (GetRealWorldCoordinateA() * 180.0 / Math.PI).ToString("0.0"));
            }
            // %HEIGHT% becomes the height above ground in feet.
            if (ret.Contains("%HEIGHT%"))
            {
                PPLPole p = GetPole();
                // 72 in is used when no pole is found.
                double buryDepth = 72.0;
                if (p != null)
                {
                    buryDepth = p.SettingDepth;
                }
                // Example: an origin at 432 in with a 72 in setting depth gives (432 - 72) / 12 =
                // 30.0.
                ret = ret.Replace("%HEIGHT%", ((GetRealWorldHeightFromButt() - buryDepth) / 12.0).ToString("0.0"));
            }
            return ret;
        }
        /// <summary>
        /// Fills one report row for this span from its attributes, the clearance sags, the recorded
        /// tension and the force summaries already built. It returns false if either argument is
        /// null.
        /// </summary>
        public override bool FillElementInfo(ReportItems.ElementInfo pElementInfo, PoleLoadInfo pPoleLoadInfo)
        {
            // Nothing is filled when either input is missing.
            if (pElementInfo == null) return false;
            if (pPoleLoadInfo == null) return false;
            // AS7000 details are set first; the remaining fields are filled below.
            SetAS7000info(pElementInfo);
            pElementInfo.Description = TypeString;

            // Telco, Fiber and CATV report as "Comm". Every other type, including unlisted ones,
            // reports as "Power".
            string spanType = GetValueString("SpanType");
            switch (spanType)
            {
                case "Telco":
                case "Fiber":
                case "CATV":
                    pElementInfo.Type = "Comm";
                    break;
                case "Primary":
                case "Secondary":
                case "Service":
                case "Neutral":
                default:
                    pElementInfo.Type = "Power";
                    break;
            }
            // Example: "Service" with Modifier "Drop" gives "Service Drop".
            pElementInfo.SubType = spanType + Modifier();
            pElementInfo.Owner = GetValueString("Owner");
            // Origin height above ground, using the bury depth from the load info rather than from
            // the pole.
            pElementInfo.AttachHeight = ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(GetRealWorldHeightFromButt() - pPoleLoadInfo.cBuryDepthInInches);
            double sag = GetValueDouble("MidspanDeflection");
            pElementInfo.Sag = ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(sag);
            // Origin position; its horizontal distance from the centreline becomes the reported
            // offset.
            Point3D plocation = GetRealWorldSpanOrigin();
            // Distance from the pole centreline in the X-Z plane.
            pElementInfo.Offset = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(Math.Sqrt(Math.Pow(plocation.X, 2.0) + Math.Pow(plocation.Z, 2.0)));
            pElementInfo.CableDiameter = ReportItems.ReportingUnitsConversion.InchesOrMillimeters(GetValueDouble("ConductorDiameter"));
            pElementInfo.CableWeightPerUnitLength = ReportItems.ReportingUnitsConversion.PoundsPerInchAsPoundsPerFootOrKilogramsPerMeter(GetValueDouble("PoundsPerInch"));
            double spanLengthIn = GetValueDouble("SpanDistanceInInches");
            pElementInfo.CableLengthLead = ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(spanLengthIn);
            // The total length follows the sag. Example: 600 in with no sag reports the same as
            // the lead length.
            pElementInfo.CableLengthTotal = ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(CatenaryLength(spanLengthIn, sag));


            // A bundle member that stops at its tap reports the tap offset as both lengths, with
            // no sag added.
            if (Parent is PPLSpanBundle && GetValueBoolean("StopAtTap"))
            {
                PPLTap tap = GetTap();
                if (tap != null)
                {
                    // Offset of the first tap, in inches.
                    spanLengthIn = tap.GetValueDouble("OffsetInches");
                    pElementInfo.CableLengthLead = ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(spanLengthIn);
                    pElementInfo.CableLengthTotal = ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(spanLengthIn);
                }

            }
            // Bearing in degrees, not wrapped into 0 to 360.
            double nextAngle = GetRealWorldCoordinateA();
            pElementInfo.LeadAngle = nextAngle * 180.0 / Math.PI;
            // AttachHeight is already in report units; the end delta is converted and added.
            pElementInfo.OtherEndHeight = pElementInfo.AttachHeight + ReportItems.ReportingUnitsConversion.InchesAsFeetOrMeters(GetValueDouble("SpanEndHeightDelta"));

            // The clearance engine may be null on any failure, and then the three sag fields are
            // left unset.
            LanteRioEngine cat = GetSagsForClearanceAnalysis(pPoleLoadInfo.cLAC);
            // The sags come from the engine's minimum, nominal and maximum temperature catenaries,
            // converted from feet.
            if (cat != null)
            {
                pElementInfo.SagTensionType = GetValueString("Tension Type");
                pElementInfo.SagMinimum = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(cat.cMinTempCatenary.D * 12.0);
                pElementInfo.SagNominal = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(cat.cNominalCatenary.D * 12.0);
                pElementInfo.SagMaximum = ReportItems.ReportingUnitsConversion.InchesOrCentimeters(cat.cMaxTempCatenary.D * 12.0);
            }
            // Marks whether the span is a member of a bundle.
            pElementInfo.Bundled = Parent is PPLSpanBundle;

            // The wind angle of the run with the highest utilization.
            double maxAppliedLoadAngle = pPoleLoadInfo.MaximumCapacityUtilization().cWindAngle;
            // The tension recorded at that angle, or the overall maximum if that angle has no
            // record.
            double maxAppliedTension = TensionAppliedAtWindAngle(maxAppliedLoadAngle);
            pElementInfo.Tension = ReportItems.ReportingUnitsConversion.PoundsOrNewtons(maxAppliedTension);
            pElementInfo.ShapeFactor = WindDragCoefficient_or_NESCShapeFactor();

            // Force summaries for this span, already built and already carrying overload factors.
            List<ForceSummary> forces = pPoleLoadInfo.GetForceSummariesForElement(this);
            // force summaries already have olf applied
            pElementInfo.VerticalStress += ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.VerticalStressPsi(forces, 0.0));
            // Vertical load summed over this span's summaries.
            pElementInfo.VerticalLoad += ReportItems.ReportingUnitsConversion.PoundsOrNewtons(pPoleLoadInfo.VerticalLoadLbs(forces));
            // Each summary adds its moments and shear, resolved onto the reporting direction.
            foreach (ForceSummary f in forces)
            {
                // already have olf applied
                double bendingMomentAngular = pPoleLoadInfo.ResolveToReportingAngle(f.cOffsetBendingLoadComponent);
                // Resolved force times the actual height in feet gives ft-lbs. Example: 100 lbs at
                // 360 in gives 3000 ft-lbs.
                double bendingMomentLoad = pPoleLoadInfo.ResolveToReportingAngle(f.cGravityLoadComponent) * f.cHeightOfActualForceAboveGLinInches / 12.0;
                double bendingMomentTension = pPoleLoadInfo.ResolveToReportingAngle(f.cTensionLoadComponent) * f.cHeightOfActualForceAboveGLinInches / 12.0;
                double bendingMomentWind = pPoleLoadInfo.ResolveToReportingAngle(f.cWindLoadComponent) * f.cHeightOfActualForceAboveGLinInches / 12.0;
                // Shear is the resolved total force of the summary.
                double shear = pPoleLoadInfo.ResolveToReportingAngle(f);
                pElementInfo.MomentFromLeaning += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(bendingMomentLoad);
                pElementInfo.MomentFromOffset += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(bendingMomentAngular);
                pElementInfo.MomentFromTension += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(bendingMomentTension);
                pElementInfo.MomentFromWind += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(bendingMomentWind);
                // The sum at ground line adds the tension, offset, gravity and wind moments.
                pElementInfo.MomentSumAtGL += ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(bendingMomentTension + bendingMomentAngular + bendingMomentLoad + bendingMomentWind);
                pElementInfo.ShearLoad += ReportItems.ReportingUnitsConversion.PoundsOrNewtons(shear);
            }
            // Bending stress at ground line from this element alone.
            pElementInfo.BendingStress = ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.ResolveToReportingAngle(pPoleLoadInfo.ComponentBendingStressPsiAtGL(this)));
            // Total stress is bending plus vertical stress.
            pElementInfo.TotalStress = pElementInfo.BendingStress + pElementInfo.VerticalStress;
            // Moment of the highest-utilization case, used as the denominator for the share this
            // span adds.
            double poleMomentCapacity = ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.MaximumCapacityUtilization().cMoment);
            // Percentage of that moment from this span. These are double divisions, so a zero
            // denominator gives an infinite or NaN percentage rather than an exception.
            pElementInfo.PercentAppliedMoment = 100.0 * (pElementInfo.MomentSumAtGL / poleMomentCapacity);
            // Allowable bending stress at ground line.
            double poleStressCapacity = ReportItems.ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.AllowableBendingStressPsiAtHeight(0.0));
            // Percentage of that allowable stress.
            pElementInfo.PercentPoleStressCapacity = 100.0 * (pElementInfo.TotalStress / poleStressCapacity);
            // Moment capacity at ground line.
            double poleMomentTemp = ReportItems.ReportingUnitsConversion.FootLbsOrNewtonMeters(pPoleLoadInfo.BendingMomentCapacityAtHeight(0.0));
            // Percentage of that moment capacity.
            pElementInfo.PercentPoleMomentCapacity = 100.0 * (pElementInfo.MomentSumAtGL / poleMomentTemp);
            return true;
        }

        /// <summary>
        /// Pairs a span type name with a tension percentage for a list of editable defaults.
        /// </summary>
        public class PercentSpanTensionToApply
        {
            /// <summary>
            /// The type name, or "Span Bundle".
            /// </summary>
            private string cCategory = string.Empty;
            /// <summary>
            /// Overwritten by the constructor, which stores its value without clamping.
            /// </summary>
            private double cValue = 100.0;
            /// <summary>
            /// Stores both values as given. A registry value above 100 is kept until Percent is
            /// set.
            /// </summary>
            public PercentSpanTensionToApply(string pCategory, double pValue)
            {
                cCategory = pCategory;
                cValue = pValue;
            }
            public string SpanType
            {
                get { return cCategory; }
            }
            public double Percent
            {
                get { return cValue; }
                // Rounds to one decimal and clamps to 0 to 100. Example: 33.333 becomes 33.3;
                // 105.37 becomes 100.
                set { cValue = Math.Max(0.0, Math.Min(100.0, Math.Round(value, 1))); }
            }
        }
    }
}
