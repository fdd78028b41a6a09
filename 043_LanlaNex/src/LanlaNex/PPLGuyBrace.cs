/*
 * Models a guy wire, span guy, pushbrace, sidewalk guy or truss guy that sits under a PPLAnchor on
 * a PPLPole, and supplies what the load analysis, reports and views need from it. Geometry methods
 * turn attributes read through GetValueDouble into 3D points for the pole end, anchor end and
 * strut tips. LengthOfCablePortion sums the straight segments between those points, and that
 * length drives weight, wind area and the per-analysis GuyBraceReportingSummary. BuildMaterial,
 * BuildStrutMaterial and BuildForceSummary feed the finite element model and the pole loads, while
 * the summary collects tension and strut compression results and resolves them through the
 * inclination angle. SetInclinationAngle writes angle fields on the element itself, so it must run
 * before those angles are read, and strut partial loads must be set before the cached merged total
 * is first read.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Windows.Forms;

using System.Windows.Media;
using System.Windows.Media.Media3D;

using static LanlaNex.ReportItems;

namespace LanlaNex
{
    /// <summary>
    /// Guy or brace element. Most geometry paths assert that Parent is a PPLAnchor whose own Parent
    /// is a PPLPole. When that chain is missing, the point getters fall back to the origin and
    /// ConstrainCoordinates falls back to its catch block.
    /// </summary>
    public class PPLGuyBrace : PPLElement
    {
        /// <summary>
        /// Capacity result for the cable portion, assigned outside this class. ImageIndex and
        /// AddMesh3D read it only while LoadAnalysisConstants.gGuyCapacitySignal is on, and only
        /// AtCapacity, NearCapacity and Fail change the picture.
        /// </summary>
        public PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS cGuyStatus;
        /// <summary>
        /// Capacity result for the strut. It picks the Sidewalk icon on Fail, and in AddMesh3D it
        /// chooses the colour and the doubled radius of the strut cylinders.
        /// </summary>
        public PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS cStrutStatus;

        /// <summary>
        /// Cable angle from horizontal in radians, written only by SetInclinationAngle. It stays
        /// NaN until a call finds both an anchor parent and a pole, and every force resolution
        /// reads whatever value was written last.
        /// </summary>
        private double cInclinationAngle = double.NaN;
        /// <summary>
        /// Angle of the strut-to-anchor segment of a sidewalk guy. Only the Sidewalk branch of
        /// SetInclinationAngle writes it, so for every other type it keeps its initial NaN.
        /// </summary>
        private double cInclinationAngleSidewalkLower = double.NaN;

        #region Reporting Classes

        /// <summary>
        /// Per-analysis record for one guy. At construction it captures geometry, cable properties
        /// and capacity. The analysis then writes tensions, statuses and strut compression into its
        /// public fields and setters, and reporting code reads resolved forces and capacities back
        /// out.
        /// </summary>
        public class GuyBraceReportingSummary
        {
            /// <summary>
            /// Capacity classification. ReportingStatus maps it to text, and the element's
            /// cGuyStatus and cStrutStatus use it to pick icons and mesh colours.
            /// </summary>
            public enum REPORTING_STATUS
            {
                Adequate,
                AtCapacity,
                NearCapacity,
                Fail
            }

            #region Public, Private, and Protected Members

            /// <summary>
            /// Element this summary describes. Every force helper returns 0 when it is null instead
            /// of touching it.
            /// </summary>
            public PPLGuyBrace cGuyBrace;
            LoadAnalysisConstants cLAC;

            /// <summary>
            /// Horizontal distance from the pole axis to the anchor end, computed from X and Z of
            /// GetAnchorEnd because Y is height in these points. For example, X 144 and Z −192 give
            /// sqrt(20736 + 36864) = 240 inches.
            /// </summary>
            public double cAncorDistanceInches;
            /// <summary>
            /// Guy attachment height above groundline in inches: the real-world height from the
            /// butt, including VerticalOffset, minus the bury depth.
            /// </summary>
            public double cGuyingHeightInches;
            /// <summary>
            /// Real-world direction of the parent anchor in radians, taken from the anchor and not
            /// from the guy itself.
            /// </summary>
            public double cGuyAngle;

            public bool cIsBrace;
            public bool cIsSpanGuy;
            /// <summary>
            /// True for both the Sidewalk and Truss types. It selects the two-segment resting
            /// length and the split stretch formula, and it loads the strut capacity.
            /// </summary>
            public bool cIsSidewalkGuy;

            /// <summary>
            /// Set when the "Tension Mode" attribute reads "Manual". cTensionApplied then starts
            /// from the user's "Tension" value instead of 0.
            /// </summary>
            public bool cManualMode;

            /// <summary>
            /// Pole setting depth in inches, or 72 when no pole is found. Every force accessor
            /// passes it to SetInclinationAngle, so it decides the groundline used for the angle.
            /// </summary>
            public double cPoleBuryDepth;
            public double cGuyHeightFromButt;
            public string cOwner;

            /// <summary>
            /// Plan-view anchor coordinates. The 3D points keep height in Y, so the second plan
            /// coordinate stored here comes from Point3D.Z.
            /// </summary>
            public double cAnchorX;
            public double cAnchorY;

            /// <summary>
            /// Rated tensile strength in pounds, read from the "RTS Strength" attribute.
            /// </summary>
            public double cRatedTensileStrengthLbs;
            /// <summary>
            /// Strength reduction factor. It starts as LoadAnalysisConstants.GuySF and
            /// SetReportingParameters may replace it.
            /// </summary>
            public double cGuyStrengthFactor;
            /// <summary>
            /// Rated strength times the strength factor. It is assigned only when the guy has a
            /// pole, so without one it stays 0.
            /// </summary>
            public double cAllowableCapacityLbs;
            /// <summary>
            /// Capacity left after the applied tension. SetReportingParameters floors it at 0, so
            /// an overloaded guy reports 0 here rather than a negative number.
            /// </summary>
            public double cRemainingCapacityLbs;

            // we don't do exact force balancing, so the strut
            // will take all of its load even if the loads conspire
            // to put the strut in a tensile mode.  Apply load to 
            // all struts before doing anything else
            public double cAllowableStrutLoadLbs;
            /// <summary>
            /// This guy's own share of strut compression in pounds, set through
            /// SetPartialAppliedStrutLoadLbs. Merged like struts read each other's shares from this
            /// field.
            /// </summary>
            protected double cPartialCompressionInLbs;
            /// <summary>
            /// Largest share of strut compression for this guy. It is summed across merged guys the
            /// same way as the current share.
            /// </summary>
            protected double cMaxPartialCompressionInLbs;
            /// <summary>
            /// Guys whose struts were merged with this one, with this guy first. It stays null
            /// until GetTotalAppliedStrutLoadLbs runs while CanMergeStruts is true.
            /// </summary>
            List<PPLGuyBrace> cGuysSharedByStrut;

            /// <summary>
            /// Pre-tension in pounds, read from the "PreTension" attribute.
            /// </summary>
            public double cPretension;
            /// <summary>
            /// Current cable tension in pounds. HorizontalForce and VerticalForce resolve it, and
            /// the stretch properties use it.
            /// </summary>
            public double cTensionApplied;
            /// <summary>
            /// Largest tension reached in the analysis. The CrossaArm properties resolve it, and
            /// FillElementInfo reports it as the element's tension.
            /// </summary>
            public double cMaxTensionApplied;
            public double cWindAtMaxTensionApplied;
            /// <summary>
            /// Above-ground anchor rod length in inches. The constructor replaces the initial 30
            /// with the parent's "RodLengthAboveGLInInches", and that length is subtracted from,
            /// then added back to, the cable length.
            /// </summary>
            public double cNominalAnchorLength = 30;
            /// <summary>
            /// Effective cable cross-section in square inches. It is floored at 0.001 so the
            /// stretch formulas never divide by zero.
            /// </summary>
            public double cArea;
            /// <summary>
            /// Cable modulus in psi, the E in the stretch formula ΔL = L·T/(A·E).
            /// </summary>
            public double cModulusOfElasticity;

            // Components of lengths.  Relevant if we have a sidewalk guy.
            public double cLengthUpper;
            /// <summary>
            /// Strut-tip-to-anchor segment length. StretchAtCurrentTension scales its tension by
            /// cLowerCableTensionPercent, and the default of 1.0 means the lower segment carries
            /// the full cable tension.
            /// </summary>
            public double cLengthLower;
            public double cLowerCableTensionPercent = 1.0;

            /// <summary>
            /// Unstretched cable length in inches, with the above-ground rod removed and a floor of
            /// 1 inch. Non-sidewalk stretch and length are computed from it.
            /// </summary>
            public double cLengthResting;

            /// <summary>
            /// Cached merged strut compression, where NaN means not computed yet. Once set it is
            /// returned as is, so every partial load must be in place before the first read.
            /// </summary>
            private double cTotalCompressionInLbs = double.NaN;
            /// <summary>
            /// Cached merged maximum compression. It is filled in the same pass as the total, so
            /// both caches are set together.
            /// </summary>
            private double cMaxCompressionInLbs = double.NaN;

            /// <summary>
            /// Wind angle the stored results belong to, exposed unchanged by ReportingWindAngle.
            /// </summary>
            public double cReportingWindAngle;

            // Results of the wind analysis
            public REPORTING_STATUS cReportingStatus;

            /// <summary>
            /// Reports whether pGuy was gathered as a like strut in the last merge pass. It returns
            /// false before GetTotalAppliedStrutLoadLbs has built the list or when merging is off.
            /// Because the list starts with this guy, passing cGuyBrace returns true once a merge
            /// pass has run.
            /// </summary>
            public bool MergedWithGuy(PPLGuyBrace pGuy)
            {
                if (cGuysSharedByStrut == null)
                {
                    return false;
                }
                return cGuysSharedByStrut.Contains(pGuy);
            }

            #endregion

            #region Constructors

            /// <summary>
            /// Reads attributes and geometry once, in order: strength and type, pole and bury
            /// depth, end points, area, resting length, then tension mode. Later attribute edits
            /// are not seen by an existing summary.
            /// </summary>
            public GuyBraceReportingSummary(
                PPLGuyBrace pGuyBrace,
                LoadAnalysisConstants pLAC)
            {
                cGuyBrace = pGuyBrace;
                cGuyStrengthFactor = pLAC.GuySF;

                cLAC = pLAC;

                // Owner text is copied here so reports can read it through the Owner property
                // without going back to the element.
                cOwner = cGuyBrace.GetValueString("Owner");
                double lTensileStrengthFromSchema = cGuyBrace.GetValueDouble("RTS Strength");

                string lGuyType = pGuyBrace.TypeString;

                // Sidewalk and Truss guys both carry a strut, so both get the strut capacity here
                // and the two-segment length below.
                if (lGuyType == "Sidewalk" || lGuyType == "Truss")
                {
                    cIsSidewalkGuy = true;
                    cAllowableStrutLoadLbs = cGuyBrace.GetValueDouble("StrutCapacity");
                }
                
                cRatedTensileStrengthLbs = lTensileStrengthFromSchema;
                // cAllowableCapacityLbs has not been assigned yet at this point, so this stores 0.
                // SetReportingParameters recomputes the remaining capacity later.
                cRemainingCapacityLbs = cAllowableCapacityLbs;

                // Get the pole information
                PPLPole lPole = cGuyBrace.GetPole();

                // A missing pole leaves the allowable capacity at 0 and falls back to a 72-inch
                // bury depth, so the height above groundline still has a value.
                if (lPole != null)
                {
                    cPoleBuryDepth = lPole.SettingDepth;

                    // Allowable capacity is the rated strength times the factor. For example,
                    // 26900 lbs with a factor of 0.9 gives 24210 lbs.
                    cAllowableCapacityLbs = lTensileStrengthFromSchema * cGuyStrengthFactor;
                }
                else
                {
                    // assume a 6 foot bury depth
                    cPoleBuryDepth = 72;
                }

                // Now we measure the "b" value from the grid.
                cGuyingHeightInches = cGuyBrace.GetRealWorldHeightFromButt() - cPoleBuryDepth;

                // The anchor parent supplies the rod length. It replaces the initial 30 before the
                // resting length is computed, so it always affects that length.
                cNominalAnchorLength = cGuyBrace.Parent.GetValueDouble("RodLengthAboveGLInInches");
               

                cGuyHeightFromButt = cGuyBrace.GetRealWorldHeightFromButt();

                // Both ends come from the geometry getters, which return the origin when the
                // anchor and pole chain is broken.
                System.Windows.Media.Media3D.Point3D lGuyPoleEnd = cGuyBrace.GetPoleEnd();
                System.Windows.Media.Media3D.Point3D lAnchorEnd = cGuyBrace.GetAnchorEnd();

                cAnchorX = lAnchorEnd.X;
                cAnchorY = lAnchorEnd.Z;
                // The anchor distance uses only the horizontal plane. The anchor's height in Y is
                // left out.
                cAncorDistanceInches = Math.Sqrt(Math.Pow(lAnchorEnd.X, 2) + Math.Pow(lAnchorEnd.Z, 2));
                
                // Angle from straight out from anchor
                cGuyAngle = pGuyBrace.Parent.GetRealWorldCoordinateA();
                
                // Pre-tension is copied here but not used in any formula of this class.
                cPretension = cGuyBrace.GetValueDouble("PreTension");

                // Area is π(d/2)² scaled by PercentSolid. For example, a 0.5 in diameter at 1.00
                // gives about 0.196 sq in, and at 0.80 about 0.157.
                cArea = Math.PI * Math.Pow(cGuyBrace.GetValueDouble("Diameter") / 2, 2);
                cArea *= cGuyBrace.GetValueDouble("PercentSolid");
                // A zero diameter or zero PercentSolid would make the stretch divide by zero. The
                // 0.001 floor keeps those results finite.
                if (cArea < 0.001)
                {
                    cArea = 0.001;
                }

                // A sidewalk guy bends at the strut tip, so its resting length is the pole-to-tip
                // distance plus the tip-to-anchor distance rather than one straight line.
                if (cIsSidewalkGuy)
                {
                    System.Windows.Media.Media3D.Point3D lGuyStrutEnd = cGuyBrace.GetStrutGuyEnd();
                    cLengthUpper = Math.Sqrt(Math.Pow(lGuyPoleEnd.X - lGuyStrutEnd.X, 2) + Math.Pow(lGuyPoleEnd.Y - lGuyStrutEnd.Y, 2) + Math.Pow(lGuyPoleEnd.Z - lGuyStrutEnd.Z, 2));
                    cLengthLower = Math.Sqrt(Math.Pow(lGuyStrutEnd.X - lAnchorEnd.X, 2) + Math.Pow(lGuyStrutEnd.Y - lAnchorEnd.Y, 2) + Math.Pow(lGuyStrutEnd.Z - lAnchorEnd.Z, 2));

                    cLengthResting = cLengthUpper + cLengthLower;
                }
                else
                {
                    // Plain guys use the straight 3D distance between the pole end and the anchor
                    // end.
                    cLengthResting = Math.Sqrt(Math.Pow(lGuyPoleEnd.X - lAnchorEnd.X, 2) + Math.Pow(lGuyPoleEnd.Y - lAnchorEnd.Y, 2) + Math.Pow(lGuyPoleEnd.Z - lAnchorEnd.Z, 2));
                }


                // Removing the above-ground rod leaves only cable in the length. For example, 500
                // in between the ends less a 30 in rod leaves 470 in.
                if (!cIsSpanGuy)
                {
                    cLengthResting -= cNominalAnchorLength;
                }

                // The 1-inch floor keeps the length positive when the ends nearly meet or the rod
                // is longer than the gap.
                if (cLengthResting < 1.0)
                {
                    cLengthResting = 1.0;
                }

                // Modulus of Elasticity
                cModulusOfElasticity = cGuyBrace.GetValueDouble("ModulusOfElasticity");

                // In manual mode the stored user tension is used as the applied tension from the
                // start.
                if (cGuyBrace.GetValueString("Tension Mode") == "Manual")
                {
                    cManualMode = true;
                    cTensionApplied = cGuyBrace.GetValueDouble("Tension");
                }
            }

            #endregion

            #region Component Accessors

            /// <summary>
            /// Sums strut compression for this guy and for every mergeable like strut on any anchor
            /// of the same pole whose angle is within one degree. The first call caches both the
            /// total and the maximum, so later calls, and GetMaxAppliedStrutLoadLbs, return those
            /// cached values even if partial loads change.
            /// </summary>
            public double GetTotalAppliedStrutLoadLbs(PoleLoadInfo pPoleLoadInfo)
            {
                if (!double.IsNaN(cTotalCompressionInLbs))
                {
                    return cTotalCompressionInLbs;
                }

                // Start from this guy's own shares. Shares of merged guys are added to them in the
                // loop below.
                cTotalCompressionInLbs = cPartialCompressionInLbs;
                cMaxCompressionInLbs = cMaxPartialCompressionInLbs;

                // Only Sidewalk guys with MergeStruts on take part in merging. Otherwise the total
                // is just this guy's own share.
                if (cGuyBrace.CanMergeStruts)
                {
                    // loop through all the guys on the pole, looking for guys of the same height as ourselves.
                    cGuysSharedByStrut = new List<PPLGuyBrace>();
                    // Putting this guy first in the list lets MergedWithGuy recognise it as part
                    // of the group.
                    cGuysSharedByStrut.Add(cGuyBrace);

                    PPLMain.DebugAssert(cGuyBrace.Parent is PPLAnchor,
                             "Assert Fails", "GetTotalAppliedStrutLoadLbs", 228);
                    // The walk needs the anchor and pole chain. Without that chain the list keeps
                    // only this guy and the total stays its own share.
                    if ((cGuyBrace.Parent is PPLAnchor) && (cGuyBrace.Parent.Parent is PPLPole))
                    {
                        // The comparison uses the anchors' CoordinateA values, not their
                        // real-world angles.
                        double lMyAng = cGuyBrace.Parent.CoordinateA;

                        foreach (PPLElement le in cGuyBrace.Parent.Parent.Children)
                        {
                            if (le is PPLAnchor)
                            {
                                double lOtherAng = le.CoordinateA;
                                // Anchors within π/180 radians, one degree, count as the same
                                // direction. This includes the guy's own anchor, so sibling guys
                                // on it are also checked.
                                if (PPLPole.AbsoluteAngleDifference(lMyAng, lOtherAng) <= (Math.PI / 180))
                                {
                                    foreach (PPLElement lpgb in le.Children)
                                    {
                                        if (lpgb is PPLGuyBrace)
                                        {
                                            // Skipping cGuyBrace keeps the guy from adding its own
                                            // share twice. IsSameStrut then applies the height,
                                            // length, diameter, weight and capacity tolerances.
                                            PPLGuyBrace lgb = lpgb as PPLGuyBrace;

                                            // only do this is the given strut can merge and is also the same.
                                            if (lgb != cGuyBrace &&
                                                lgb.CanMergeStruts && cGuyBrace.IsSameStrut(lgb))
                                            {
                                                // add up the max load for this strut
                                                cGuysSharedByStrut.Add(lgb);
                                                // The other guy's summary comes from the pole load
                                                // info, so its partial load must already be set when
                                                // this runs.
                                                GuyBraceReportingSummary gbrs =
                                                    pPoleLoadInfo.GetGuyBraceReportingSummary(lgb);

                                                // Each guy in a group gets the same sum. For
                                                // example, two like struts with shares of 800 and
                                                // 1100 lbs each report 1900 lbs.
                                                cTotalCompressionInLbs += gbrs.cPartialCompressionInLbs;
                                                cMaxCompressionInLbs += gbrs.cMaxPartialCompressionInLbs;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return cTotalCompressionInLbs;
            }

            /// <summary>
            /// Returns the cached maximum if there is one. Otherwise it runs the total computation,
            /// which fills the maximum as a side effect.
            /// </summary>
            public double GetMaxAppliedStrutLoadLbs(PoleLoadInfo pPoleLoadInfo)
            {
                if (!double.IsNaN(cMaxCompressionInLbs))
                {
                    return cMaxCompressionInLbs;
                }

                // The return value is discarded because the call is made only to fill
                // cMaxCompressionInLbs.
                GetTotalAppliedStrutLoadLbs(pPoleLoadInfo);
                return cMaxCompressionInLbs;
            }

            /// <summary>
            /// Must be called on every guy in a group before any of them reads its total, because
            /// the cached totals never pick up later changes.
            /// </summary>
            public void SetPartialAppliedStrutLoadLbs(double pPartialCompressionInLbs)
            {
                cPartialCompressionInLbs = pPartialCompressionInLbs;
            }

            /// <summary>
            /// Same ordering rule as the current share, since the maximum is cached in the same
            /// pass.
            /// </summary>
            public void SetMaxPartialAppliedStrutLoadLbs(double pPartialCompressionInLbs)
            {
                cMaxPartialCompressionInLbs = pPartialCompressionInLbs;
            }

            /// <summary>
            /// Returns only this guy's share, without merging and without touching the caches.
            /// </summary>
            public double GetPartialAppliedStrutLoadLbs()
            {
                return cPartialCompressionInLbs;
            }

            /// <summary>
            /// The result is negative when the merged load exceeds the allowable strut load. For
            /// example, 2500 − 3100 gives −600.
            /// </summary>
            public double GetRemainingStrutCapacityLbs(PoleLoadInfo pPoleLoadInfo)
            {
                double lStrutLoad = GetTotalAppliedStrutLoadLbs(pPoleLoadInfo);
                return cAllowableStrutLoadLbs - lStrutLoad;
            }


            #endregion
            /// <summary>
            /// Replaces the strength factor, then recomputes the remaining capacity from the stored
            /// allowable capacity and the applied tension. For example, an allowable of 24210 with
            /// 25000 applied gives 0, not −790.
            /// </summary>
            public void SetReportingParameters(
                double pGuyTensionLoadFactor,
                double pGuyTensionStrengthFactor)
            {
                cGuyStrengthFactor = pGuyTensionStrengthFactor;

                cRemainingCapacityLbs = Math.Max(0, cAllowableCapacityLbs - cTensionApplied);
            }

            public string Owner
            {
                get
                {
                    return cOwner;
                }
            }

            public double TensionAppliedTotal
            {
                get
                {
                    return cTensionApplied;
                }
            }

            /// <summary>
            /// Computed on every read, and each read also runs SetInclinationAngle on the element.
            /// </summary>
            public double TensionAppliedHorizontal
            {
                get
                {
                    return HorizontalForce();
                }
            }

            public double TensionAppliedVertical
            {
                get
                {
                    return VerticalForce();
                }
            }

            /// <summary>
            /// Resolves cMaxTensionApplied, not the current tension, along the element's
            /// inclination angle. The cosine gives the horizontal part.
            /// </summary>
            public double CrossaArmTensionAppliedHorizontal
            {
                get
                {
                    if (cGuyBrace == null)
                    {
                        return 0;
                    }

                    // Refreshes the element's shared angle field with this summary's bury depth
                    // before reading it.
                    cGuyBrace.SetInclinationAngle(cPoleBuryDepth);

                    double lResolveForceForAngleOfMaxLoad = cMaxTensionApplied;

                    return Math.Cos(cGuyBrace.cInclinationAngle) * lResolveForceForAngleOfMaxLoad;
                }
            }


            /// <summary>
            /// Vertical counterpart of the property above, using the sine. For example, 1000 lbs at
            /// 30° resolves to 866 lbs horizontal and 500 lbs vertical.
            /// </summary>
            public double CrossaArmTensionAppliedVertical
            {
                get
                {
                    if (cGuyBrace == null)
                    {
                        return 0;
                    }

                    cGuyBrace.SetInclinationAngle(cPoleBuryDepth);

                    double lResolveForceForAngleOfMaxLoad = cMaxTensionApplied;

                    return Math.Sin(cGuyBrace.cInclinationAngle) * lResolveForceForAngleOfMaxLoad;
                }
            }




            public double ReportingWindAngle
            {
                get
                {
                    return cReportingWindAngle;
                }
            }

            /// <summary>
            /// Converts the enum to report text. Any value outside the four named cases falls to
            /// the default and reads "Adequate".
            /// </summary>
            public string ReportingStatus
            {
                get
                {
                    switch (cReportingStatus)
                    {
                        case REPORTING_STATUS.Adequate:
                            return "Adequate";

                        case REPORTING_STATUS.AtCapacity:
                            return "At Capacity";

                        case REPORTING_STATUS.NearCapacity:
                            return "Near Capacity";

                        case REPORTING_STATUS.Fail:
                            return "Fail";

                        default:
                            return "Adequate";
                    }
                }
            }

            // don't save in member variables since you never know if they are cached 
            public double HorizontalForce()
            {
                // With no element there is nothing to resolve, so the result is 0 rather than an
                // exception.
                if (cGuyBrace == null)
                {
                    return 0;
                }

                // If SetInclinationAngle cannot find the anchor and pole, the previous angle stays
                // in place. Before any successful call that is NaN, and the result is then NaN.
                cGuyBrace.SetInclinationAngle(cPoleBuryDepth);
                 
                double lResolveForceForAngleOfMaxLoad = cTensionApplied;

                // For example, 1500 lbs at an angle of 56.1° gives cos 0.558 × 1500 ≈ 837 lbs
                // horizontal.
                return Math.Cos(cGuyBrace.cInclinationAngle) * lResolveForceForAngleOfMaxLoad;
            }

            /// <summary>
            /// Resolves the current tension along the lower sidewalk segment. The refresh call
            /// writes that angle only for the Sidewalk type, so other types get NaN.
            /// </summary>
            public double HorizontalForceSidewalkLower()
            {
                if (cGuyBrace == null)
                {
                    return 0;
                }

                cGuyBrace.SetInclinationAngle(cPoleBuryDepth);

                double lResolveForceForAngleOfMaxLoad = cTensionApplied;

                return Math.Cos(cGuyBrace.cInclinationAngleSidewalkLower) * lResolveForceForAngleOfMaxLoad;
            }

            /// <summary>
            /// Vertical part of the current tension, using the sine of the same angle as
            /// HorizontalForce.
            /// </summary>
            public double VerticalForce()
            {
                if (cGuyBrace == null)
                {
                    return 0;
                }

                cGuyBrace.SetInclinationAngle(cPoleBuryDepth);

                double lResolveForceForAngleOfMaxLoad = cTensionApplied;

                return Math.Sin(cGuyBrace.cInclinationAngle) * lResolveForceForAngleOfMaxLoad;
            }

            /// <summary>
            /// Vertical part along the lower sidewalk segment. It is NaN for types that never set
            /// the lower angle.
            /// </summary>
            public double VerticalForceSidewalkLower()
            {
                if (cGuyBrace == null)
                {
                    return 0;
                }

                cGuyBrace.SetInclinationAngle(cPoleBuryDepth);

                double lResolveForceForAngleOfMaxLoad = cTensionApplied;

                return Math.Sin(cGuyBrace.cInclinationAngleSidewalkLower) * lResolveForceForAngleOfMaxLoad;
            }

            /// <summary>
            /// Applies ΔL = L·T/(A·E), and for a sidewalk guy the lower segment sees the tension
            /// scaled by cLowerCableTensionPercent. For example, L 400 in, T 1000 lbs, A 0.196 sq
            /// in and E 26,000,000 psi give about 0.078 in.
            /// </summary>
            public double StretchAtCurrentTension
            {
                get
                {
                    if (cIsSidewalkGuy)
                    {
                        double lDeltaLUpper = cLengthUpper * cTensionApplied / (cArea * cModulusOfElasticity);
                        double lDeltaLLower = cLengthLower * (cTensionApplied * cLowerCableTensionPercent) / (cArea * cModulusOfElasticity);

                        return lDeltaLUpper + lDeltaLLower;
                    }
                    else
                    {
                        return cLengthResting * cTensionApplied / (cArea * cModulusOfElasticity);
                    }
                }
            }

            public double LengthAtCurrentTension
            {
                get
                {
                    if (cIsSidewalkGuy)
                    {
                        // The segment lengths already span the anchor rod, so the rod length is
                        // not added again.
                        return cLengthUpper + cLengthLower + StretchAtCurrentTension;
                    }
                    else
                    {
                        // Adds the rod back because the constructor removed it from
                        // cLengthResting. The result is the end-to-end length under the current
                        // tension.
                        return cLengthResting + StretchAtCurrentTension + cNominalAnchorLength;
                    }
                }
            }
        }

        #endregion

        #region Construction/Destruction

        /// <summary>
        /// Declares the allowed child types. Material children supply named overrides that
        /// GetMaterial finds and ModifyAttributeDisplay uses to hide attributes.
        /// </summary>
        public PPLGuyBrace(PPLSchema pSchema)
            : base(pSchema)
        {
            LegalChildren_Add(typeof(PPLClearance));
            LegalChildren_Add(typeof(PPLMaterial));
            LegalChildren_Add(typeof(PPLNotes));
            LegalChildren_Add(typeof(PPLLinkedURI));
        }

        #endregion

        #region Load Analysis

        /// <summary>
        /// Adds a cable material to the finite element model. A child PPLMaterial named by
        /// "GuyMaterial" fills every property when it exists; otherwise the properties are computed
        /// from the guy's own attributes.
        /// </summary>
        public PriteNex.Material BuildMaterial(
            PriteNex.FiniteElementBase pFEM,
            PPLEnvironment pEnvironment,
            LoadAnalysisConstants pLAC,
            StringCollection cErrors)
        {
            // The material is added before the override check, so both paths fill and return the
            // same newly added object.
            PriteNex.Material lMaterial =
                pFEM.AddMaterial();

            // An override applies only when a child with exactly that name exists. Any other name,
            // including the default text, falls through to the computed path.
            PPLMaterial lPPLMaterial = GetMaterial(GetValueString("GuyMaterial"));
            if (lPPLMaterial != null)
            {
                lPPLMaterial.PopulateMaterial(lMaterial);
                return lMaterial;
            }

            double lPreTension = GetValueDouble("PreTension");

            // The diameter attribute is a full diameter, so it is halved to get the radius used
            // for area and inertia.
            double lRadiusInInches = GetValueDouble("Diameter") / 2;
            double lAreaOfCrossSectionInSquareInches = Math.PI * Math.Pow(lRadiusInInches, 2);

            double lPercentSolid = GetValueDouble("PercentSolid");
            lAreaOfCrossSectionInSquareInches *= lPercentSolid;

            // This is only temporary because our engine might be unstable at 0
            if (lAreaOfCrossSectionInSquareInches < 0.02)
            {
                lAreaOfCrossSectionInSquareInches = 0.02;
            }

            double lModulusOfElasticity = GetValueDouble("ModulusOfElasticity");

            string lTypeString = TypeString;

            // Uses the solid round section, I = πr⁴/4; for example, r 0.25 in gives about 0.00307
            // in⁴. The axial value is set to half of it.
            lMaterial.cMomentOfInertiaY = lMaterial.cMomentOfInertiaZ = 
                Math.PI * Math.Pow(lRadiusInInches, 4) / 4;
            lMaterial.cMomentOfInertiaAxial = lMaterial.cMomentOfInertiaY / 2;

            // Poisson's ratio and the thermal coefficient come from the element's base properties,
            // not from the attributes read above.
            lMaterial.cPoissonsRatio = PoissonsRatio;
            lMaterial.cThermCoef = ThermalCoefficient;

            double lPoundsPerInch = GetValueDouble("PoundsPerInch");
            // The density handed to the engine is PoundsPerInch times the reduced area, divided by
            // 1000.
            lMaterial.cDensity = lPoundsPerInch * lAreaOfCrossSectionInSquareInches / 1000;

            lMaterial.cModulusOfElasticity = lModulusOfElasticity;

            lMaterial.cCrossSectionArea = lAreaOfCrossSectionInSquareInches;

            // Shear area is nine tenths of the section area. The shear modulus is E / (2(1 + ν)),
            // so E 26,000,000 and ν 0.3 give 10,000,000.
            lMaterial.cShearAreaY = lMaterial.cShearAreaZ = 9.0 * lAreaOfCrossSectionInSquareInches / 10.0;
            lMaterial.cShearModulus = lMaterial.cModulusOfElasticity / (2 * (lMaterial.cPoissonsRatio + 1));

            // we can't take these, don't compute them.  Set them to 1 to avoid singular
            // matricies since they are theoretically worthless anyways
            lMaterial.cCapMomentY = 1.0;
            lMaterial.cCapMomentZ = 1.0;
            lMaterial.cCapMomentX = 1.0;
            lMaterial.cCapShearY = 1.0;
            lMaterial.cCapShearZ = 1.0;

            // Same as PPLEdge capcompression
            lMaterial.cCapTension = GetValueDouble("RTS Strength");
            // Only types whose name starts with "Push" resist compression, with the same capacity
            // as in tension. Cables get zero compressive capacity.
            if (lTypeString.StartsWith("Push"))
            {
                lMaterial.cCapCompression = lMaterial.cCapTension;
            }
            else
            {
                // we will special-case this always as zero.
                lMaterial.cCapCompression = 0;
            }

            return lMaterial;
        }

        /// <summary>
        /// Same override pattern, keyed on "StrutMaterial". Without an override the strut is a
        /// hollow tube with a 1.5 in outer and 1.0 in inner diameter, a fixed modulus and a fixed
        /// density.
        /// </summary>
        public PriteNex.Material BuildStrutMaterial(
            PriteNex.FiniteElementBase pFEM,
            PPLEnvironment pEnvironment,
            LoadAnalysisConstants pLAC,
            StringCollection cErrors)
        {
            PriteNex.Material lMaterial =
                pFEM.AddMaterial();

            PPLMaterial lPPLMaterial = GetMaterial(GetValueString("StrutMaterial"));
            if (lPPLMaterial != null)
            {
                lPPLMaterial.PopulateMaterial(lMaterial);
                return lMaterial;
            }

            double lRadiusInInches = 1.5 / 2;
            // Outer solid area is π·0.75² ≈ 1.767 sq in. With the π·0.5² ≈ 0.785 hollow removed,
            // the net area is about 0.982 sq in.
            double lAreaOfCrossSectionInSquareInches = Math.PI * Math.Pow(lRadiusInInches, 2);

            double lInnerRadiusInInches = 1.0 / 2;
            double lAreaOfHollowInSquareInches = Math.PI * Math.Pow(lInnerRadiusInInches, 2);

            double lModulusOfElasticity = 2000000;

            // Tube inertia is π(R⁴ − r⁴)/4 = π(0.3164 − 0.0625)/4 ≈ 0.199 in⁴.
            lMaterial.cMomentOfInertiaY = lMaterial.cMomentOfInertiaZ = 
                Math.PI * Math.Pow(lRadiusInInches, 4) / 4 - 
                Math.PI * Math.Pow(lInnerRadiusInInches, 4) / 4;

            lMaterial.cMomentOfInertiaAxial = lMaterial.cMomentOfInertiaY / 2;

            lMaterial.cPoissonsRatio = PoissonsRatio;
            lMaterial.cThermCoef = ThermalCoefficient;

            lMaterial.cDensity = 0.2835992422;

            lMaterial.cModulusOfElasticity = lModulusOfElasticity;

            lMaterial.cCrossSectionArea = lAreaOfCrossSectionInSquareInches - lAreaOfHollowInSquareInches;

            // Shear area here is taken from the outer solid area, 0.9 × 1.767 ≈ 1.59 sq in, not
            // from the net area.
            lMaterial.cShearAreaY = lMaterial.cShearAreaZ = 9.0 * lAreaOfCrossSectionInSquareInches / 10.0;
            lMaterial.cShearModulus = lMaterial.cModulusOfElasticity / (2 * (lMaterial.cPoissonsRatio + 1));

            // One attribute sets all three moment capacities, so the strut gets the same bending
            // capacity about every axis.
            double lMaxMoment = GetValueDouble("StrutBendingMomentMax");
            lMaterial.cCapMomentY = lMaxMoment;
            lMaterial.cCapMomentZ = lMaxMoment;
            lMaterial.cCapMomentX = lMaxMoment;

            // Treat the shear bearings as much tougher than the capacity
            lMaterial.cCapShearY = lMaxMoment * 12;
            // Shear capacities are twelve times the moment capacity. For example, the default 800
            // gives 9600.
            lMaterial.cCapShearZ = lMaxMoment * 12;

            // Same as PPLEdge capcompression
            lMaterial.cCapCompression = GetValueDouble("StrutCapacity");
            // Tensile capacity is twice the compressive capacity. For example, the default 2500
            // lbs gives 5000 lbs.
            lMaterial.cCapTension = lMaterial.cCapCompression * 2;

            return lMaterial;
        }

        /// <summary>
        /// Searches direct children only, in order, for a PPLMaterial whose Name equals pName
        /// exactly. The first match wins, and null comes back when none matches.
        /// </summary>
        private PPLMaterial GetMaterial(string pName)
        {
            foreach (PPLElement le in Children)
            {
                if (le is PPLMaterial)
                {
                    PPLMaterial lMaterial = le as PPLMaterial;

                    if (lMaterial.Name == pName)
                    {
                        return lMaterial;
                    }
                }
            }

            return null;
        }

        #endregion

        // exists namely for conversion from a span guy to a regular guy
        public override string GetSchemaKey()
        {
            // Returns the static key "GuyBrace" whatever the guy's type.
            return SchemaKey;
        }

        /// <summary>
        /// Builds the loads this guy puts on the pole for one load case: its weight and the wind on
        /// its cable at the attachment height. For the Sidewalk type only, it adds a secondary
        /// force at the strut height that carries the strut's wind, weight and offset bending.
        /// </summary>
        public override ForceSummary BuildForceSummary(
            LoadAnalysisConstants pLAC,
            PPLElement.FORCE_SUMMARY_MODE pMode)
        {
            ForceSummary lForceSummary = new ForceSummary();

            lForceSummary.cElement = this;

            // Force height is the real-world height from the butt minus the bury depth, so
            // VerticalOffset is included.
            lForceSummary.cHeightOfForceApplicationAboveGLinInches =
                GetForceHeightFromButt() - BuryDepth;

            lForceSummary.cHeightOfActualForceAboveGLinInches =
                lForceSummary.cHeightOfForceApplicationAboveGLinInches;

            // A reporting summary is built here only so cGuyAngle can be read from it.
            PPLGuyBrace.GuyBraceReportingSummary gb = 
                new GuyBraceReportingSummary(this, pLAC);

            string lGuyType = TypeString;

            double lAppliedVerticalOLF = pLAC.GetAppliedVerticalOLF();

            // add the weight of the guy
            lForceSummary.cGravityLoadComponent.SetForceVertical(
                ElementWeightInLbs(pLAC, false), lAppliedVerticalOLF);

            // Wind humping is a real annoyance
            double lWindAngle = pLAC.cWindAngle;
            // The angle factor below compares the wind with a direction at right angles to the
            // anchor line.
            double lGuyAngle = gb.cGuyAngle + (PPLMain.NinetyDegreesInRadians);

            // Adds whole turns until the wind angle is no longer below the guy direction. For
            // example, a wind of 0 and a guy direction of π/2 become 2π, and cos(2π − π/2) is 0.
            while (lWindAngle < lGuyAngle)
            {
                lWindAngle += 2 * Math.PI;
            }

            // The cosine factor scales the wind from full at zero difference down to zero at a
            // right angle. It goes negative past a right angle.
            double lResolveForceForAngleOfMaxLoad =
                Math.Cos(lWindAngle - lGuyAngle);


            // The projected area in square inches is halved and divided by 144 to get square feet.
            // For example, 480 in of 0.5 in cable without ice gives 240 → 120 → 0.833 sq ft.
            double lCrossArea = ProjectedWindArea(pLAC, false);
            lCrossArea *= 0.5;
            lCrossArea /= 144;

            // Add the wind of the guy
            double lAppliedTransverseWindOLF = pLAC.GetAppliedTransverseWindOLF();
            double lWindLoad = 0;

            // With cApply250C the load is 0.00256 × area × basic wind² × Kz × Grf × drag or shape
            // factor × OLF × angle factor, and Kz and Grf are kept on the summary. Otherwise the
            // load is area × wind pressure × OLF × angle factor.
            if (pLAC.cApply250C)
            {
                double lHeightAboveGLInInches = lForceSummary.cHeightOfForceApplicationAboveGLinInches;

                double lKz = Kz(lHeightAboveGLInInches);
                double lGrf = Grf(lHeightAboveGLInInches);

                lWindLoad = 0.00256 * lCrossArea *
                              Math.Pow(pLAC.cBasicWind, 2) *
                              lKz * lGrf *
                              WindDragCoefficient_or_NESCShapeFactor() * lAppliedTransverseWindOLF *
                              lResolveForceForAngleOfMaxLoad;

                lForceSummary.cWindLoadComponent.cKz = lKz;
                lForceSummary.cWindLoadComponent.cGrf = lGrf;
            }
            else
            {
                lWindLoad = lCrossArea *
                            pLAC.cWindPressure * 
                            lAppliedTransverseWindOLF * lResolveForceForAngleOfMaxLoad;
            }

            // Both wind branches apply their load horizontally in the lGuyAngle direction.
            lForceSummary.cWindLoadComponent.AddHorizontalForce(lGuyAngle, lWindLoad, lAppliedTransverseWindOLF);

            // Only "Sidewalk" gets the extra lower force. "Truss" guys end with the primary
            // summary alone.
            if (lGuyType == "Sidewalk")
            {
                // we need to apply the lower portion of the guy as its own wind
                ForceSummary lSecondaryForce = new ForceSummary();
                lSecondaryForce.cIsSecondaryForce = true;
                lSecondaryForce.cElement = this;

                // set the height of the force at the bottom portion of the guy
                lSecondaryForce.cHeightOfForceApplicationAboveGLinInches =
                    GetValueDouble("StrutHeightInInches") - BuryDepth;

                lSecondaryForce.cHeightOfActualForceAboveGLinInches =
                    lSecondaryForce.cHeightOfForceApplicationAboveGLinInches;

                // Strut length and weight per inch come from the attributes even when a strut
                // material override exists.
                double lStrutLength = GetValueDouble("StrutLengthInInches");
                double lLowerCableWeightPerIn = GetValueDouble("StrutWeightPerIn");
                double lFormulaA = GetRealWorldCoordinateA();

                // Strut wind area is the strut length times 1.25 square inches. For example, a 48
                // in strut gives 60 sq in, or 0.417 sq ft.
                double lCrossAreaInSqrIn = lStrutLength * 1.25;
                double lCrossAreaInSqrFt = lCrossAreaInSqrIn / 144;

                if (pLAC.cApply250C)
                {
                    double lHeightAboveGLInInches = lForceSummary.cHeightOfForceApplicationAboveGLinInches;

                    double lKz = Kz(lHeightAboveGLInInches);
                    double lGrf = Grf(lHeightAboveGLInInches);

                    lWindLoad = 0.00256 *
                                  lCrossAreaInSqrFt *
                                  Math.Pow(pLAC.cBasicWind, 2) *
                                  lKz * lGrf *
                                  WindDragCoefficient_or_NESCShapeFactor() * lAppliedTransverseWindOLF *
                                  lResolveForceForAngleOfMaxLoad;

                    lSecondaryForce.cWindLoadComponent.cKz = lKz;
                    lSecondaryForce.cWindLoadComponent.cGrf = lGrf;
                }
                else
                {
                    lWindLoad = lCrossAreaInSqrFt *
                           pLAC.cWindPressure *
                           lAppliedTransverseWindOLF *
                           lResolveForceForAngleOfMaxLoad;
                }

                // The strut wind is applied in the same lGuyAngle direction as the cable wind.
                lSecondaryForce.cWindLoadComponent.AddHorizontalForce(
                    lGuyAngle, lWindLoad, lAppliedTransverseWindOLF);

                // add that weight on this pole designated by the offset
                lSecondaryForce.cGravityLoadComponent.SetForceVertical(lStrutLength * lLowerCableWeightPerIn,
                                                                       lAppliedVerticalOLF);

                // Half the strut weight acts as an offset bending load at the guy's real-world
                // angle. For example, 48 in at 0.189167 lb/in weighs about 9.08 lb, so 4.54 is
                // used.
                lSecondaryForce.cOffsetBendingLoadComponent.SetBending(
                    lFormulaA, lStrutLength * lLowerCableWeightPerIn / 2, lAppliedVerticalOLF);

                // The secondary force travels on the primary summary rather than being returned
                // separately.
                lForceSummary.cSecondaryForce = lSecondaryForce;

                PPLMain.DebugAssert(
                 !double.IsNaN(lSecondaryForce.cHeightOfActualForceAboveGLinInches),
                 "Assert Fails", "BuildForceSummary", 671);
                PPLMain.DebugAssert(
                    !double.IsNaN(lSecondaryForce.cHeightOfForceApplicationAboveGLinInches),
                    "Assert Fails", "BuildForceSummary", 672);
            }


            PPLMain.DebugAssert(
                !double.IsNaN(lForceSummary.cHeightOfActualForceAboveGLinInches),
                "Assert Fails", "BuildForceSummary", 676);
            PPLMain.DebugAssert(
                !double.IsNaN(lForceSummary.cHeightOfForceApplicationAboveGLinInches),
                "Assert Fails", "BuildForceSummary", 677);
             
            return lForceSummary;
        }

        // in this case, ignore the draw into the 3-dimensional pole and
        // return the true area, as the pole profile
        public override double ProjectedWindArea(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            // Area is cable length times the iced width, diameter plus ice on both sides. For
            // example, 480 in of 0.5 in cable with 0.25 in ice gives 480 sq in.
            double lLengthOfCablePortion = LengthOfCablePortion();
            double lArea = lLengthOfCablePortion * (GetValueDouble("Diameter") + 2 * pLAC.cIceThickness);

            // With pIncludeChildren, child elements' areas are added using the same ice setting.
            if (pIncludeChildren)
            {
                foreach (PPLElement le in Children)
                {
                    lArea += le.ProjectedWindArea(pLAC, pIncludeChildren);
                }
            }
            return lArea;
        }

        #region Utility Functions

        /// <summary>
        /// Only Sidewalk guys can merge. Truss guys return false here, even though the MergeStruts
        /// attribute is also shown for them.
        /// </summary>
        public bool CanMergeStruts
        {
            get
            {
                if (TypeString != "Sidewalk")
                {
                    return false;
                }

                return GetValueBoolean("MergeStruts");
            }
        }

        /// <summary>
        /// Two struts match when height, length, diameter, weight and capacity each differ by no
        /// more than 2, 1, 0.25, 1 and 1; a difference equal to the tolerance still matches. Null
        /// or this guy is rejected. Only pOther's merge flag is checked here.
        /// </summary>
        public bool IsSameStrut(PPLGuyBrace pOther)
        {
            if (pOther == null ||
                pOther == this)
            {
                PPLMain.DebugAssert(
                    false, "Assert Fails", "IsSameStrut", 713);
                return false;
            }

            if (pOther.CanMergeStruts)
            {
                string lLabel = "StrutHeightInInches";
                double lAbsD = Math.Abs(GetValueDouble(lLabel) - pOther.GetValueDouble(lLabel));

                if (lAbsD > 2)
                {
                    return false;
                }

                lLabel = "StrutLengthInInches";
                lAbsD = Math.Abs(GetValueDouble(lLabel) - pOther.GetValueDouble(lLabel));

                if (lAbsD > 1)
                {
                    return false;
                }

                lLabel = "StrutDiameter";
                lAbsD = Math.Abs(GetValueDouble(lLabel) - pOther.GetValueDouble(lLabel));

                if (lAbsD > 0.25)
                {
                    return false;
                }

                lLabel = "StrutWeightPerIn";
                lAbsD = Math.Abs(GetValueDouble(lLabel) - pOther.GetValueDouble(lLabel));

                if (lAbsD > 1)
                {
                    return false;
                }

                lLabel = "StrutCapacity";
                lAbsD = Math.Abs(GetValueDouble(lLabel) - pOther.GetValueDouble(lLabel));

                if (lAbsD > 1)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Sums straight segments between the computed points. A plain guy has one segment,
        /// Sidewalk runs pole → strut tip → anchor, and Truss runs pole → upper tip → lower tip →
        /// anchor. The anchor rod is not removed here, unlike the summary's resting length.
        /// </summary>
        public double LengthOfCablePortion()
        {
            double lLengthOfCablePortion = 0;

            if (TypeString == "Sidewalk")
            {
                Point3D lAnchorEnd = GetAnchorEnd();
                Point3D lGuyStrutEnd = GetStrutGuyEnd();
                Point3D lPoleEnd = GetPoleEnd();

                lLengthOfCablePortion = Math.Sqrt(
                    Math.Pow(lPoleEnd.X - lGuyStrutEnd.X, 2) +
                    Math.Pow(lPoleEnd.Y - lGuyStrutEnd.Y, 2) +
                    Math.Pow(lPoleEnd.Z - lGuyStrutEnd.Z, 2));

                lLengthOfCablePortion += Math.Sqrt(
                    Math.Pow(lAnchorEnd.X - lGuyStrutEnd.X, 2) +
                    Math.Pow(lAnchorEnd.Y - lGuyStrutEnd.Y, 2) +
                    Math.Pow(lAnchorEnd.Z - lGuyStrutEnd.Z, 2));

            }
            else if (TypeString == "Truss")
            {
                Point3D lAnchorEnd = GetAnchorEnd();
                Point3D lGuyStrutEnd = GetStrutGuyEnd();
                Point3D lLowerGuyStrutEnd = GetLowerStrutGuyEnd();

                Point3D lPoleEnd = GetPoleEnd();

                lLengthOfCablePortion = Math.Sqrt(
                    Math.Pow(lPoleEnd.X - lGuyStrutEnd.X, 2) +
                    Math.Pow(lPoleEnd.Y - lGuyStrutEnd.Y, 2) +
                    Math.Pow(lPoleEnd.Z - lGuyStrutEnd.Z, 2));

                lLengthOfCablePortion += Math.Sqrt(
                    Math.Pow(lGuyStrutEnd.X - lLowerGuyStrutEnd.X, 2) +
                    Math.Pow(lGuyStrutEnd.Y - lLowerGuyStrutEnd.Y, 2) +
                    Math.Pow(lGuyStrutEnd.Z - lLowerGuyStrutEnd.Z, 2));

                lLengthOfCablePortion += Math.Sqrt(
                    Math.Pow(lAnchorEnd.X - lLowerGuyStrutEnd.X, 2) +
                    Math.Pow(lAnchorEnd.Y - lLowerGuyStrutEnd.Y, 2) +
                    Math.Pow(lAnchorEnd.Z - lLowerGuyStrutEnd.Z, 2));
            }
            else
            {
                // Every type other than Sidewalk and Truss, including span guys and pushbraces,
                // uses the single straight distance.
                Point3D lAnchorEnd = GetAnchorEnd();
                Point3D lPoleEnd = GetPoleEnd();

                lLengthOfCablePortion = Math.Sqrt(Math.Pow(lPoleEnd.X - lAnchorEnd.X, 2) + Math.Pow(lPoleEnd.Y - lAnchorEnd.Y, 2) + Math.Pow(
                    lPoleEnd.Z - lAnchorEnd.Z, 2));
            }

            return lLengthOfCablePortion;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Computes bare weight plus ice, then keeps a fraction of it for this pole: half for span
        /// types and two thirds for all others.
        /// </summary>
        public override double ElementWeightInLbs(LoadAnalysisConstants pLAC, bool pIncludeChildren)
        {
            double lLengthOfCablePortion = LengthOfCablePortion();

            double lPPI = GetValueDouble("PoundsPerInch");
            double lWeightOfElement = lLengthOfCablePortion * lPPI;

            string lTypeString = TypeString;
            // Contains("Span") matches both "Span/Head" and "CrossarmSpan".
            bool lIsSpanGuy = lTypeString.Contains("Span");

            double lIceThickness = pLAC.cIceThickness;

            // add on the ice
            if (!lTypeString.StartsWith("Push") &&
                lIceThickness > 0)
            {
                // Ice volume is the annulus between the bare and iced radii times the length. For
                // example, 0.5 in cable with 0.5 in ice gives π(0.75² − 0.25²) ≈ 1.571 sq in,
                // times 480 in ≈ 754 cu in, then times cIceDensity.
                double lDiameterInInches = GetValueDouble("Diameter");
                double lAreaOfCrossSectionInSquareInches = Math.PI * Math.Pow(lDiameterInInches / 2.0, 2);

                double lAreaOfCrossSectionIcedInSquareInches =
                        (Math.PI * Math.Pow(lDiameterInInches / 2.0 + lIceThickness, 2) - lAreaOfCrossSectionInSquareInches) * lLengthOfCablePortion;

                double lWeightOfIce = lAreaOfCrossSectionIcedInSquareInches * pLAC.cIceDensity;
                lWeightOfElement += lWeightOfIce;
            }

            // For example, 480 in at 0.03408 lb/in weighs 16.36 lb bare, which becomes 8.18 lb for
            // a span guy or 10.91 lb for a down guy.
            if (lIsSpanGuy)
            {
                lWeightOfElement /= 2;
            }
            else
            {
                lWeightOfElement *= 2.0 / 3.0;
            }

            return lWeightOfElement;
        }

        /// <summary>
        /// Forces act at the real-world height, so VerticalOffset moves the load point.
        /// </summary>
        public override double GetForceHeightFromButt()
        {
            return GetRealWorldHeightFromButt();
        }

        /// <summary>
        /// The guy has no direction of its own and follows its parent's. It is 0 when detached.
        /// </summary>
        public override double GetRealWorldCoordinateA()
        {
            if (Parent != null)
            {
                return Parent.GetRealWorldCoordinateA();
            }

            return 0;
        }
        #endregion

        #region Guy Factory

        /// <summary>
        /// Allow the display of the MaterialArgumentsForm and have the user create a derivative of this element.
        /// </summary>
        /// <param name="pParentWindow">(in) The parent window for displaying messages etc</param>
        /// <param name="pCreate">(in) True if the object is to be created in the grid, false if just a replacement</param>
        /// <returns></returns>
        public override DialogResult CreateNewElementFromScratchOrSubstitute(PPLMain pParentWindow, bool pCreate)
        {
            // The using block disposes the form. The result is OK only when the dialog is accepted
            // and its Tag still holds a PPLGuyBrace afterwards.
            using (PPLNewElementForm lPPLNewElementForm = new PPLNewElementForm(pParentWindow, this, pCreate))
            {
                pParentWindow.SetToolFormPosition(lPPLNewElementForm, false);

                lPPLNewElementForm.Tag = this;

                DialogResult lResult = lPPLNewElementForm.ShowDialog();

                if (lResult == DialogResult.OK && lPPLNewElementForm.Tag is PPLGuyBrace)
                {
                    return DialogResult.OK;
                }
                else
                {
                    return DialogResult.Cancel;
                }
            }
        }

        /// <summary>
        /// Runs after a copy is placed. It clamps the height to the pole length, resets
        /// HorizontalOffset to 0, then moves the guy away from any sibling under the same parent
        /// that sits within 12 inches.
        /// </summary>
        public override void PostCreateFromOriginal(PPLMain pParentWindow)
        {
            if (Parent == null)
            {
                // error in the program!
                return;
            }

            // Starting true lets the loop run at least once.
            bool lOffsetUpApplied = true;
            double lOffsetUp = 24.0;
            int lTries = 0;

            PPLPole lPole = GetPole();
            if (lPole != null)
            {
                double lHeight = CoordinateZ;
                double lMaxHeight = lPole.LengthInInches;

                if (lHeight > lMaxHeight)
                {
                    CoordinateZ = lMaxHeight;
                }

                double lH = 0;

                SetValue("HorizontalOffset", lH);
            }

            // The step alternates in sign and grows by 1.25 each time (+24, −30, +37.5, −46.875
            // …), leaving the guy at +24, −6, +31.5, −15.375 inches from its start, with at most
            // six moves.
            while (lOffsetUpApplied && lTries < 6)
            {
                lOffsetUpApplied = false;

                foreach (PPLElement lPPLE in Parent.Children)
                {
                    if (lPPLE != this && lPPLE is PPLGuyBrace)
                    {
                        // if another guy brace is too close, move this one.
                        double lOtherGuyHeight = lPPLE.GetRealWorldHeightFromButt();

                        double lThisGuyHeight = this.GetRealWorldHeightFromButt();

                        // Heights are compared with VerticalOffset included. The break restarts
                        // the scan after each move, and ConstrainCoordinates may clamp the new
                        // height.
                        if (Math.Abs(lOtherGuyHeight - lThisGuyHeight) < 12)
                        {
                            lOffsetUpApplied = true;
                            CoordinateZ += lOffsetUp;

                            lOffsetUp = -(lOffsetUp * 1.25);

                            ConstrainCoordinates(string.Empty);
                            lTries++;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Allow loading from a set of default element types.
        /// </summary>
        /// <param name="pModel"></param>
        public static void BuildSchema(PPLGridModel pModel)
        {
            // Registers the attribute definitions for the "GuyBrace" object and fills the static
            // sets of attributes that a material override hides. The default guy sits 453 in from
            // the butt with its strut 48 in lower, at 405 in.
            double lGuyHeight = 453;
            double lStrutOffsetBelowGuy = 48;
            double lStrutHeight = lGuyHeight - lStrutOffsetBelowGuy;

            double lStrutLength = 48;

            PPLGridModel.Object lObj = new PPLGridModel.Object();
            PPLGridModel.Attribute lAttr = null;
            lObj.cObjectName = SchemaKey;
            lObj.cLabelColor = System.Drawing.Color.LightGoldenrodYellow;

            lAttr = lObj.AddAttrDef("Description", "Guy wire description", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttr.cDefaultValue = "";
            lAttr.DisplayedName = "Description";

            lAttr = lObj.AddAttrDef("Owner", "Owner", PPLGridModel.Attribute.ATTR_TYPE.STRING, 10);
            lAttr.cExtensibleEnumSet = "Owners";
            lAttr.cDefaultValue = "<Undefined>";

            // The stored keys here are the strings the rest of the class compares TypeString
            // against.
            lAttr = lObj.AddAttrDef("Type", "Type", PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            lAttr.AddEnumValue("Down", "Down Guy");
            lAttr.AddEnumValue("Span/Head", "Span Guy");
            lAttr.AddEnumValue("Sidewalk", "Sidewalk Guy");
            lAttr.AddEnumValue("Crossarm", "Crossarm Down Guy");
            lAttr.AddEnumValue("CrossarmSpan", "Crossarm Span Guy");
            lAttr.AddEnumValue("Pushbrace", "Pushbrace");
            lAttr.AddEnumValue("Truss", "Truss Guy");
            lAttr.cDefaultValue = "Down";
            lAttr.DisplayedName = "Type";

            //==> Height from butt, stored in inches, displayed in feet
            lAttr = lObj.AddAttrDef("CoordinateZ", "",
                PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            lAttr.cPhotoMeasureTaskType = PPLGridModel.Attribute.PHOTO_MEASURE_TASK_TYPE.HEIGHT_ABOVE_GROUND;
            lAttr.cFormat = "0.00";
            lAttr.cTrackerRangeMin = 0;
            lAttr.cTrackerRangeMax = 125;
            lAttr.cTrackingRate = 0.25;
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS;
            lAttr.DisplayedName = "Install Height (ft)";
            // In substitute mode, ModifyAttributeDisplay shows attributes with this flag off as
            // read-only.
            lAttr.IncludeWhenSubstituting = false;
            lAttr.cDefaultValue = lGuyHeight.ToString();

            string lSidewalkString = "Sidewalk";
            string lTrussString = "Truss";

            //==> Strut height, stored in inches, display in feet.
            lAttr = lObj.AddAttrDef("StrutHeightInInches", "Height of the strut from groundline if it is a sidewalk or truss guy",
                PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            lAttr.DisplayedName = "Strut Height (ft)";
            lAttr.cFormat = "0.00";
            lAttr.cTrackerRangeMin = 0;
            lAttr.cTrackerRangeMax = 8 * 12;
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS;
            lAttr.cDefaultValue = lStrutHeight.ToString();
            // cGroup and cGroupAlt tie the strut attributes to both the Sidewalk and Truss groups.
            lAttr.cGroup = lSidewalkString;
            lAttr.cGroupAlt = lTrussString;
            lAttr.IsCoreAttribute = false;

            //==> Lower strut height, stored in inches, displayed in feet.
            lAttr = lObj.AddAttrDef("LowerStrutHeightInInches", "Height of the strut from groundline if it is a truss guy",
                PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            lAttr.DisplayedName = "Lower Strut Height (ft)";
            lAttr.cFormat = "0.00";
            lAttr.cTrackerRangeMin = 0;
            lAttr.cTrackerRangeMax = 8 * 12;
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_HEIGHT_from_BUTT_in_INCHES_display_as_HEIGHT_from_GL_in_FEET_or_METERS;
            // Math.Round rounds halves to even, so the default 405 / 2 = 202.5 becomes 202.
            lAttr.cDefaultValue = Math.Round(lStrutHeight / 2).ToString();
            lAttr.cGroup = lTrussString;
            lAttr.IsCoreAttribute = false;

            lAttr = lObj.AddAttrDef("StrutLengthInInches", "The length of the strut if it is a sidewalk guy",
              PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 10);
            lAttr.DisplayedName = "Strut Length (ft)";
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            lAttr.cFormat = "0.00";
            lAttr.cTrackerRangeMin = 0;
            lAttr.cTrackerRangeMax = 12 * 12;
            lAttr.cDefaultValue = lStrutLength.ToString();
            lAttr.cGroup = lSidewalkString;
            lAttr.cGroupAlt = lTrussString;
            lAttr.IsCoreAttribute = false;

            lAttr = lObj.AddAttrDef("StrutDiameter", "The diameter of the strut",
                PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttr.DisplayedName = "Strut Diameter (in)";
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
            lAttr.cFormat = "0.00";
            lAttr.cDefaultValue = "1.25";
            lAttr.cGroup = lSidewalkString;
            lAttr.cGroupAlt = lTrussString;

            // Strut diameter, weight, capacity and moment go into this set, which
            // ModifyAttributeDisplay hides when a strut material override is found.
            cItemsToSkipIfStrutMaterialSet.Add(lAttr.cAttrName);

            lAttr = lObj.AddAttrDef("StrutWeightPerIn", "The weight of the strut in lbs per unit length",
                PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttr.DisplayedName = "Strut Weight/Len (lbs/ft)";
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_PER_IN_display_as_POUNDS_PER_FT_or_KILOGRAMS_PER_METER;
            lAttr.cFormat = "0.00";
            lAttr.cDefaultValue = "0.189167";
            lAttr.cGroup = lSidewalkString;
            lAttr.cGroupAlt = lTrussString;

            cItemsToSkipIfStrutMaterialSet.Add(lAttr.cAttrName);

            lAttr = lObj.AddAttrDef("StrutCapacity", "The capacity of the strut in lbs",
                PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttr.DisplayedName = "Allowable Strut Load (lbs)";
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
            lAttr.cFormat = "0";
            lAttr.cDefaultValue = "2500";
            lAttr.cGroup = lSidewalkString;
            lAttr.cGroupAlt = lTrussString;
            
            cItemsToSkipIfStrutMaterialSet.Add(lAttr.cAttrName);

            lAttr = lObj.AddAttrDef("StrutBendingMomentMax", "The bending moment capacity of the strut in ft-lbs",
                PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttr.DisplayedName = "Max Strut Moment Cap (ft-lbs)";
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_FTLBS_display_as_FTLBS_or_NEWTONMETERS;
            lAttr.cFormat = "0.0";
            lAttr.cDefaultValue = "800";
            lAttr.cGroup = lSidewalkString;
            lAttr.cGroupAlt = lTrussString;

            cItemsToSkipIfStrutMaterialSet.Add(lAttr.cAttrName);

            lAttr = lObj.AddAttrDef("StrutFixity", "The fixity of the strut",
                PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
            lAttr.DisplayedName = "Strut Fixity";
            lAttr.AddEnumValue("Fixed", "Strut Fixed");
            lAttr.AddEnumValue("Pinned", "Strut Pinned");
            lAttr.cDefaultValue = "Pinned";
            lAttr.cGroup = lSidewalkString;
            lAttr.cGroupAlt = lTrussString;

            // Merging defaults to on, but CanMergeStruts also requires the Sidewalk type.
            lAttr = lObj.AddAttrDef("MergeStruts", "Merge with like struts at same position,",
                PPLGridModel.Attribute.ATTR_TYPE.BOOLEAN, 10);
            lAttr.DisplayedName = "Merge Like Struts";
            lAttr.cDefaultValue = "Yes";
            lAttr.cGroup = lSidewalkString;
            lAttr.cGroupAlt = lTrussString;

            // Used as the far-end rise by SetInclinationAngle, GetAnchorEnd and FillElementInfo.
            // It is displayed only for span types.
            lAttr = lObj.AddAttrDef("DeltaHeightInInches", "Difference in height of the far end if it is a span guy",
                PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 10);
            lAttr.DisplayedName = "Span Guy DeltaHt (ft)";
            lAttr.cFormat = "0.00";
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_FEET_or_METERS;
            lAttr.cTrackerRangeMin = -100;
            lAttr.cTrackerRangeMax = 100;
            lAttr.IncludeWhenSubstituting = false;
            lAttr.cDefaultValue = "0";

            lAttr = lObj.AddAttrDef("Diameter", "Guy wire diameter in inches", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            
            lAttr.cDefaultValue = "0.5";
            lAttr.cFormat = "0.000";
            lAttr.DisplayedName = "Diameter (in)";
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;

            // Diameter, PercentSolid, RTS Strength, PoundsPerInch, ModulusOfElasticity and
            // PoissonsRatio go into this set, hidden when a guy material override is found.
            cItemsToSkipIfGuyMaterialSet.Add(lAttr.cAttrName);
                
            lAttr = lObj.AddAttrDef("PercentSolid", "Percent Solid", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PERCENT_0_TO_1_display_as_PERCENT_0_TO_100;
            lAttr.DisplayedName = "Percent Solid";
            lAttr.cDefaultValue = "1.00";
            cItemsToSkipIfGuyMaterialSet.Add(lAttr.cAttrName);

            lAttr = lObj.AddAttrDef("PreTension", "Pre-tension in pounds", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttr.cDefaultValue = "700";
            lAttr.DisplayedName = "Pre-tension (lbs)";
            lAttr.cFormat = "0.00";
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;


            string lControlGroup = "Control";

            //==> Vertical Offset stored in inches, displayed in inches
            lAttr = lObj.AddAttrDef("VerticalOffset",
                "Vertical Offset in Inches",
                PPLGridModel.Attribute.ATTR_TYPE.TRACKERZ, 50);
             
             lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
             lAttr.DisplayedName = "Vertical Offset (in)";
             lAttr.cTrackerRangeMax = 300;
             lAttr.cTrackerRangeMin = -300;
             lAttr.cDefaultValue = "0.0";
             lAttr.IncludeWhenSubstituting = false;
             lAttr.cGroup = lControlGroup;

             lAttr = lObj.AddAttrDef("HorizontalOffset",
                 "Horizontal Offset in Inches",
                 PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 50);

             lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
             lAttr.cTrackerRangeMax = 300;
             lAttr.cTrackerRangeMin = 0;
             lAttr.DisplayedName = "Horizontal Offset (in)";
             lAttr.cDefaultValue = "0.0";
             lAttr.IncludeWhenSubstituting = false;
             lAttr.cGroup = lControlGroup;

             lAttr = lObj.AddAttrDef("LateralOffset",
                "LateralOffset Offset in Inches",
                PPLGridModel.Attribute.ATTR_TYPE.TRACKERX, 50);

             lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_INCHES_display_as_INCHES_or_CENTIMETERS;
             lAttr.cTrackerRangeMax = 100;
             lAttr.cTrackerRangeMin = -100;
             lAttr.DisplayedName = "Lateral Offset (in)";
             lAttr.cDefaultValue = "0.0";
             lAttr.cFormat = "0.00";
             lAttr.IncludeWhenSubstituting = false;
             lAttr.cGroup = lControlGroup;

             // "Manual" makes the summary take "Tension" as applied tension, and it makes the
             // Tension attribute visible.
             lAttr = lObj.AddAttrDef("Tension Mode", "Tension mode", 
                PPLGridModel.Attribute.ATTR_TYPE.ENUMERATED, 10);
             lAttr.cDefaultValue = "Calculated";
             lAttr.DisplayedName = "Tension Mode";
             lAttr.AddEnumValue("Calculated");
             lAttr.AddEnumValue("Manual");
             lAttr.cGroup = lControlGroup;

             lAttr = lObj.AddAttrDef("Tension", "Tension in pounds", 
                PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
             lAttr.cDefaultValue = "1500";
             lAttr.DisplayedName = "Man Tension (lbs)";
             lAttr.cFormat = "0.00";
             lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
             lAttr.cGroup = lControlGroup;

             lAttr = lObj.AddAttrDef("RTS Strength", "RTS Strength in pounds",
                    PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            
            lAttr.cDefaultValue = "26900";

            lAttr.DisplayedName = "Strength (lbs)";
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_display_as_POUNDS_or_NEWTONS;
                    lAttr.cFormat = "0.00";
                    // Editing this attribute needs user level 100, the same level as the modulus
                    // below.
                    lAttr.cUserLevelRequiredForEdit = 100;
                    cItemsToSkipIfGuyMaterialSet.Add(lAttr.cAttrName);

            //
            // CONSTANTS
            //
              
             string lPhysConstsGroup = "Phys. Consts";

             lAttr = lObj.AddAttrDef("PoundsPerInch",
                                     "Linear weight in pounds per inch of length",
                                     PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttr.DisplayedName = "Weight (lbs/ft)";
             
            lAttr.cDefaultValue = "0.03408";

            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_POUNDS_PER_IN_display_as_POUNDS_PER_FT_or_KILOGRAMS_PER_METER;

            lAttr.cFormat = "0.0000";
                cItemsToSkipIfGuyMaterialSet.Add(lAttr.cAttrName);
            lAttr.cGroup = lPhysConstsGroup;

             lAttr = lObj.AddAttrDef("ModulusOfElasticity", "ModulusOfElasticity",
                     PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
             lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_PSI_display_as_PSI_or_KILOPASCAL;
             lAttr.DisplayedName = "Modulus of Elasticity (psi)";
             lAttr.cDefaultValue = "26000000";
             lAttr.cFormat = "0.00###E+0";                    
             lAttr.cUserLevelRequiredForEdit = 100;
                    cItemsToSkipIfGuyMaterialSet.Add(lAttr.cAttrName);
                    lAttr.cGroup = lPhysConstsGroup;
             

            lAttr = lObj.AddAttrDef("PoissonsRatio", "Poisson's Ratio",
                    PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttr.DisplayedName = "Poisson's Ratio";
            lAttr.cDefaultValue = "0.3";
            lAttr.cFormat = "0.0####";
            lAttr.cUnsigned = true;
                    cItemsToSkipIfGuyMaterialSet.Add(lAttr.cAttrName);
                lAttr.cGroup = lPhysConstsGroup;

            lAttr = lObj.AddAttrDef("WindDragCoef",
                "Wind Drag Coefficient", PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 50);
            lAttr.cDefaultValue = "0";
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.NATIVE;
            lAttr.DisplayedName = "Wind Drag Coef.";
            lAttr.cUnsigned = true;
            lAttr.cFormat = "0.0###";
            lAttr.cGroup = lPhysConstsGroup;

            lAttr = lObj.AddAttrDef("ThermalCoefficient", "ThermalCoefficient",
                PPLGridModel.Attribute.ATTR_TYPE.FLOAT, 10);
            lAttr.cDisplayUnits = PPLGridModel.Attribute.DISPLAY_UNITS.store_as_THERMAL_COEFFICIENT;
            lAttr.cDefaultValue = "0.0000027";
            lAttr.cFormat = "0.00###E+0";
            lAttr.DisplayedName = "Thermal Coef ((in/in)/°f)";
            lAttr.cUnsigned = true;
            lAttr.cGroup = lPhysConstsGroup;

            // The group name variable is reused so the two override selectors land in their own
            // group.
            lControlGroup = "Material Override";
            
            // Holds a child material name. Any name other than "<Default>" is treated by
            // ModifyAttributeDisplay as a possible override.
            lAttr = lObj.AddAttrDef("GuyMaterial",
                "Guy Material", PPLGridModel.Attribute.ATTR_TYPE.CHILD_MATERIAL_NAME, 10);
            
            lAttr.DisplayedName = "Guy Material";
            lAttr.cDefaultValue = "<Default>";
            lAttr.cGroup = lControlGroup;

            lAttr = lObj.AddAttrDef("StrutMaterial",
                    "Strut Material", PPLGridModel.Attribute.ATTR_TYPE.CHILD_MATERIAL_NAME, 10);

            lAttr.DisplayedName = "Strut Material";
            lAttr.cDefaultValue = "<Default>";
            lAttr.cGroup = lControlGroup;

            // The object is stored under the shared SchemaKey that GetSchemaKey returns.
            pModel.cObjects.Add(SchemaKey, lObj);
        }
        #endregion

        #region Filter Functions
        /// <summary>
        /// Returns null to show an attribute normally, AttrModRO to make it read-only, or AttrModNA
        /// to mark it not applicable. It checks in order: wind drag handling, material overrides,
        /// type-specific attributes, then the substitute-mode read-only rule.
        /// </summary>
        public override PPLElement.AttributeDisplayModification ModifyAttributeDisplay(PPLGridModel.Attribute pAttribute)
        {
            // include it by default
            string lItemName = pAttribute.cAttrName;

            if (WindDragCoefficientAttrMod(pAttribute) != null)
            {
                return WindDragCoefficientAttrMod(pAttribute);
            }

            // Material checks run only when the guy has children, because overrides are child
            // PPLMaterial elements.
            if (Children.Count > 0)
            {
                Children_Include_Type(typeof(PPLMaterial), false);

                // A guy material name other than "<Default>" hides the attributes that material
                // supplies, but only when a child with that name exists.
                if (cItemsToSkipIfGuyMaterialSet.Contains(lItemName))
                {
                    string lMaterialName = GetValueString("GuyMaterial");
                    if (lMaterialName != "<Default>")
                    {
                        if (GetMaterial(lMaterialName) != null)
                        {
                            return AttrModNA(null);
                        }
                    }
                }

                if (cItemsToSkipIfStrutMaterialSet.Contains(lItemName))
                {
                    string lMaterialName = GetValueString("StrutMaterial");
                    if (lMaterialName != "<Default>")
                    {
                        if (GetMaterial(lMaterialName) != null)
                        {
                            return AttrModNA(null);
                        }
                    }
                }
            }

            // don't add the non-used members
            switch (lItemName)
            {
                // Tension is not applicable unless the mode is Manual. Otherwise it breaks to the
                // substitute-mode check at the end.
                case "Tension":
                    if (GetValueString("Tension Mode") != "Manual")
                    {
                        return AttrModNA(null);
                    }
                    break;

                // Delta height applies only to the two span types. Elsewhere it is not applicable.
                case "DeltaHeightInInches":
                    string lGuyType = TypeString;
                    if (lGuyType == "Span/Head" ||
                        lGuyType == "CrossarmSpan")
                    {
                        if (cSubstituteMode &&
                            !pAttribute.IncludeWhenSubstituting)
                        {
                            return AttrModRO();
                        }
                        return null;
                    }

                    return AttrModNA(null);

                // All strut attributes apply to both Sidewalk and Truss guys.
                case "StrutHeightInInches":
                case "StrutLengthInInches":
                case "StrutWeightPerIn":
                case "StrutDiameter":
                case "StrutCapacity":
                case "StrutFixity":
                case "MergeStruts":

                    string lStrutType = TypeString;

                    if (lStrutType == "Sidewalk" ||
                        lStrutType == "Truss")
                    {
                        if (cSubstituteMode &&
                            !pAttribute.IncludeWhenSubstituting)
                        {
                            return AttrModRO();
                        }
                        return null;
                    }

                    return AttrModNA(null);

               // The lower strut exists only on a Truss guy.
               case "LowerStrutHeightInInches":

                    string lLowerStrutType = TypeString;

                    if (lLowerStrutType == "Truss")
                    {
                        if (cSubstituteMode &&
                            !pAttribute.IncludeWhenSubstituting)
                        {
                            return AttrModRO();
                        }
                        return null;
                    }

                    return AttrModNA(null);

                // A Pushbrace has no strand fill, so PercentSolid is not applicable to it.
                case "PercentSolid":

                    if (TypeString == "Pushbrace")
                    {
                        return AttrModNA(null);
                    }

                    break;

                default:

                    if (cSubstituteMode &&
                        !pAttribute.IncludeWhenSubstituting)
                    {
                        return AttrModRO();
                    }

                    return null;
            }

            // Reached only by cases that break, and it applies the same substitute-mode rule as
            // the default case.
            if (cSubstituteMode &&
                !pAttribute.IncludeWhenSubstituting)
            {
                return AttrModRO();
            }

            return null;
        }
        #endregion


        #region GUI Functions
        /// <summary>
        /// Synthesize a display name from
        /// 
        /// "h: 33 ftHgt, 55° ang"
        /// </summary>
        /// <returns></returns>
        public override string SynthDisplayedName(PPLElement.DISPLAY_NAME_MODE pMode)
        {
            // For the site request form it builds description, diameter and strength, for example
            // "<unk>  0.500"  26900.0 lb Strength" when the description is empty. Otherwise it
            // builds type, height and, except for span types, cable angle.
            string lDescription = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(DescriptionString).Trim();

            if (pMode == DISPLAY_NAME_MODE.for_SITE_REQUEST_form)
            {
                string lCompositeName = lDescription;
                if (lCompositeName == string.Empty)
                {
                    lCompositeName = "<unk>";
                }
                lCompositeName += "  ";

                if (PPLGridModel.Attribute.UnitsConvention == PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                {
                    lCompositeName +=
                    PPLGridModel.Attribute.InchesToMillimeters(GetValueDouble("Diameter")).ToString("0.000") + " mm  ";

                    lCompositeName +=
                    PPLGridModel.Attribute.PoundsToNewtons(GetValueDouble("RTS Strength")).ToString("0.0") + " N Strength";
                }
                else
                {
                    lCompositeName +=
                    GetValueDouble("Diameter").ToString("0.000") + "\"  ";

                    lCompositeName +=
                    GetValueDouble("RTS Strength").ToString("0.0") + " lb Strength";
                }

                return lCompositeName;
            }

            // The shown height is CoordinateZ minus the setting depth. VerticalOffset is not
            // included.
            double lGLInInches = 0;
            double lLeadInInches = 0;

            if (Parent is PPLAnchor)
            {
                PPLAnchor lAnchor = (PPLAnchor)Parent;
                lLeadInInches = lAnchor.LeadLength;

                if (lAnchor.Parent is PPLPole)
                {
                    PPLPole lPole = (PPLPole)lAnchor.Parent;
                    lGLInInches = lPole.SettingDepth;
                }
            }
            double lHeightInFeet = ReportingUnitsConversion.InchesAsFeetOrMeters(
                CoordinateZ - lGLInInches);

            string lGuyType = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(TypeString);

            // Sidewalk guys return early with only type and height, with no " Guy" suffix and no
            // angle.
            if (TypeString == "Sidewalk")
            {
                if (lDescription != string.Empty)
                {
                    lGuyType = lDescription + " " + lGuyType;
                }

                return lGuyType + "  " + lHeightInFeet.ToString("0.0") + " " + LabelFtOrM + " height";
            }
            
            // Title-casing leaves "Pushbrace" unchanged, so it is the one type that gets no " Guy"
            // suffix.
            if (lGuyType != "Pushbrace")
            {
                lGuyType += " Guy";
            }

            if (lDescription != string.Empty)
            {
                lGuyType = lDescription + " " + lGuyType;
            }

            double lDeltaHeight = 0;
            if (Parent is PPLAnchor)
            {
                lDeltaHeight = ReportingUnitsConversion.InchesAsFeetOrMeters(
                    Parent.GetValueDouble("DeltaHeight"));
            }
            // Angle from horizontal is 90 minus atan(lead / (height − delta)); both values are in
            // the same display units. For example, height 30 ft, lead 20 ft and delta 0 give
            // atan(0.667) = 33.7°, so 56.3°.
            double lCableAngle = Math.Atan(
                                ReportingUnitsConversion.InchesAsFeetOrMeters(lLeadInInches) /
                                (lHeightInFeet - lDeltaHeight)
                                    ) * 180 / Math.PI;
            lCableAngle = 90 - lCableAngle;

            lGuyType = lGuyType + "  " + lHeightInFeet.ToString("0.0") + " " + LabelFtOrM + " hgt";

            // Span types show no angle because their far end is not an anchor on the ground.
            if (!TypeString.Contains("Span"))
            {
                lGuyType = lGuyType + ", " + lCableAngle.ToString("0.0") + "° angle";
            }
            
            return lGuyType;
        }
        #endregion

        #region Images
        /// <summary>
        /// Picks an icon index by type. With gGuyCapacitySignal on, AtCapacity and NearCapacity
        /// share one index, Fail has its own, and Adequate falls through to the plain icon for the
        /// type.
        /// </summary>
        public override int ImageIndex(
            PPLMain pPPLMain,
            PPLElement.DISPLAY_NAME_MODE pMode)
        {
            string lType = GetValueAndConvertToString("Type");

            if (lType == "Span/Head" ||
                lType == "CrossarmSpan")
            {
                if (LoadAnalysisConstants.gGuyCapacitySignal)
                {
                    switch (cGuyStatus)
                    {
                        case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.AtCapacity:
                        case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.NearCapacity:
                            return 45;

                        case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.Fail:
                            return 46;
                    }
                }

                return 31;
            }
            else if (lType == "Sidewalk")
            {
                if (LoadAnalysisConstants.gGuyCapacitySignal)
                {
                    // the strut always wins.
                    if (cStrutStatus == PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.Fail)
                    {
                        return 48;
                    }

                    switch (cGuyStatus)
                    {
                        case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.AtCapacity:
                        case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.NearCapacity:
                            return 47;

                        case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.Fail:
                            return 48;
                    }
                }

                return 30;
            }
            else if (lType == "Pushbrace")
            {
                if (LoadAnalysisConstants.gGuyCapacitySignal)
                {
                    switch (cGuyStatus)
                    {
                        case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.AtCapacity:
                        case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.NearCapacity:
                            return 49;

                        case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.Fail:
                            return 50;
                    }
                }

                return 11;
            }

            // Down, Crossarm and any other type
            if (LoadAnalysisConstants.gGuyCapacitySignal)
            {
                switch (cGuyStatus)
                {
                    case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.AtCapacity:
                    case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.NearCapacity:
                        return 43;

                    case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.Fail:
                        return 44;
                }
            }

            return 10;
        }
        #endregion

        #region 3D Images

        /// <summary>
        /// Computes the cable angle from horizontal as atan2(rise, run) and stores it on the
        /// element. For a Sidewalk guy it also stores the lower segment angle. Without an anchor
        /// parent and a pole it writes nothing.
        /// </summary>
        public void SetInclinationAngle(double pBuryDepthInInches)
        {
            PPLAnchor lAnchor = Parent as PPLAnchor;
            PPLPole lPole = GetPole();

            if (lAnchor != null && lPole != null)
            {
                // Attachment height above groundline for the given bury depth.
                double lHeight = GetRealWorldHeightFromButt() - pBuryDepthInInches;
                double lAnchorLeadInInches = lAnchor.GetValueDouble("CoordinateX");
                
                // The anchor offset is measured downward from the attachment, so
                // lGuyHeightInInches reduces to the anchor's DeltaHeight.
                double lAnchorHeight = -lHeight + lAnchor.GetValueDouble("DeltaHeight");
                double lGuyHeightInInches = lHeight + lAnchorHeight;
                // Pole radius at groundline minus radius at the attachment height. This taper is
                // added to the horizontal run below.
                double lPoleRadius = lPole.RadiusAtHeight(0) - lPole.RadiusAtHeight(lHeight);

                string lType = GetValueString("Type");
                // For span types the far end sits DeltaHeightInInches above the attachment, so the
                // angle is atan2(−delta, run). A delta of 0 gives a level guy at 0.
                if (lType.Contains("Span"))
                {
                    lAnchorHeight = GetValueDouble("DeltaHeightInInches");
                    lGuyHeightInInches = lHeight + lAnchorHeight;
                }
                else if (lType == "Sidewalk")
                {
                    double lSupEnd = lGuyHeightInInches;
                    double lSubEnd = lAnchorLeadInInches;

                    // you have to go all the way to the bottom
                    lGuyHeightInInches = GetValueDouble("StrutHeightInInches") - pBuryDepthInInches;

                    double lGuyHeightLowerEnd = lGuyHeightInInches;
                    lAnchorLeadInInches = GetValueDouble("StrutLengthInInches");

                    double lStrut = lAnchorLeadInInches;

                    // The lower segment rises from the anchor's DeltaHeight to the strut height
                    // over the anchor lead less the strut length. For example, a strut 338 in
                    // above groundline, delta 0, lead 240 and strut 48 give atan2(338, 192) ≈
                    // 60.4°.
                    cInclinationAngleSidewalkLower = Math.Atan2(lGuyHeightLowerEnd - lSupEnd, lSubEnd - lStrut);
                }

                // For a sidewalk guy the run is now the strut length, so the main angle covers
                // only the attachment-to-strut-tip segment.
                lAnchorLeadInInches += lPoleRadius;

                // For example, a down guy 360 in above groundline with DeltaHeight 0, lead 240 and
                // taper 2 gives atan2(360, 242) ≈ 56.1°.
                cInclinationAngle = Math.Atan2(lHeight - lGuyHeightInInches, lAnchorLeadInInches);
            }
        }

        /// <summary>
        /// Returns the stored angle without computing it, so SetInclinationAngle must have
        /// succeeded first.
        /// </summary>
        public double InclinationAngle()
        {
            PPLMain.DebugAssert(
              !double.IsNaN(cInclinationAngle),
              "Assert Fails", "InclinationAngle", 1517);
            return cInclinationAngle;
        }

        /// <summary>
        /// Same as InclinationAngle, for the lower sidewalk segment. It stays NaN for other types.
        /// </summary>
        public double InclinationAngleSidewalkLower()
        {
            PPLMain.DebugAssert(
                !double.IsNaN(cInclinationAngleSidewalkLower),
                "Assert Fails", "InclinationAngleSidewalkLower", 1523);
            return cInclinationAngleSidewalkLower;
        }

        public double LateralOffset()
        {
            return GetValueDouble("LateralOffset");
        }
        #endregion

        #region Build Load Summary Signature

        /// <summary>
        /// Fills one report row with attachment data, cable properties, tension, the moments and
        /// shear from this guy's force summaries, and percentages of pole capacity. It returns
        /// false only for null arguments.
        /// </summary>
        public override bool FillElementInfo(
            ReportItems.ElementInfo pElementInfo,
            PoleLoadInfo pPoleLoadInfo)
        {
            if (pElementInfo == null || pPoleLoadInfo == null)
            {
                return false;
            }

            SetAS7000info(pElementInfo);

            // needed to calc InclinationAngle
            SetInclinationAngle(pPoleLoadInfo.cBuryDepthInInches);

            pElementInfo.Description = DescriptionString;
            pElementInfo.Type = GetSchemaKey();
            pElementInfo.SubType = TypeString;

            pElementInfo.Owner = GetValueString("Owner");
            // Height above groundline is computed from the load info's bury depth, which can
            // differ from the element's own.
            double lHeightInInches = GetRealWorldHeightFromButt() - pPoleLoadInfo.cBuryDepthInInches;
            double lRadiusInInches = pPoleLoadInfo.cPole.RadiusAtHeight(lHeightInInches);

            pElementInfo.AttachHeight = ReportingUnitsConversion.InchesAsFeetOrMeters(
                lHeightInInches);

            pElementInfo.CableDiameter = ReportingUnitsConversion.InchesOrMillimeters(
                GetValueDouble("Diameter"));

            pElementInfo.CableWeightPerUnitLength = ReportingUnitsConversion.PoundsPerInchAsPoundsPerFootOrKilogramsPerMeter(
                GetValueDouble("PoundsPerInch"));

            pElementInfo.CableModulusOfElasticity = ReportingUnitsConversion.PoundsOrNewtons(
                GetValueDouble("ModulusOfElasticity"));

            pElementInfo.CableRTSstrength = ReportingUnitsConversion.PoundsOrNewtons(
                GetValueDouble("RTS Strength"));

            pElementInfo.CableInitialTension = ReportingUnitsConversion.PoundsOrNewtons(
                GetValueDouble("PreTension"));

            pElementInfo.CableAppliedTension = ReportingUnitsConversion.PoundsOrNewtons(
                 GetValueDouble("Tension"));

            // The reported offset is the pole radius at the attachment height.
            pElementInfo.Offset = ReportingUnitsConversion.InchesOrCentimeters(lRadiusInInches);

            PPLAnchor lAnchor = Parent as PPLAnchor;
            if (lAnchor != null)
            {
                double lAnchorLeadInInches = lAnchor.CoordinateX;

                pElementInfo.CableLengthLead = ReportingUnitsConversion.InchesAsFeetOrMeters(lAnchorLeadInInches);

                // The far end sits at the anchor's DeltaHeight, or at DeltaHeightInInches above
                // the attachment for span types. That offset is added to the attachment height.
                double lAnchorHeight = -lHeightInInches + lAnchor.GetValueDouble("DeltaHeight");

                if (pElementInfo.SubType.Contains("Span"))
                {
                    lAnchorHeight = GetValueDouble("DeltaHeightInInches");
                }

                pElementInfo.OtherEndHeight = pElementInfo.AttachHeight + ReportingUnitsConversion.InchesAsFeetOrMeters(lAnchorHeight);

                // The guy needs its angle set when we do our load analysis - and we might be loading a file...
                 
                SetInclinationAngle(pPoleLoadInfo.cBuryDepthInInches);
                // The stored radians are converted to degrees for the report.
                pElementInfo.InclineAngle = 180.0 / Math.PI * InclinationAngle();
            }

            double lLeadCableLength = LengthOfCablePortion();

            pElementInfo.GuyLengthAtMcu = ReportingUnitsConversion.InchesAsFeetOrMeters(lLeadCableLength);

            double lAngleInRadians = GetRealWorldCoordinateA();
            pElementInfo.LeadAngle = lAngleInRadians * 180.0 / Math.PI;
            pElementInfo.OffsetAngle = pElementInfo.LeadAngle;

            // The summary can be missing, in which case tension is reported as NaN rather than 0.
            GuyBraceReportingSummary lGuyBraceReportingSummary = pPoleLoadInfo.GetGuyBraceReportingSummary(this);

            if (lGuyBraceReportingSummary != null)
            {
                pElementInfo.Tension = ReportingUnitsConversion.PoundsOrNewtons(
                lGuyBraceReportingSummary.cMaxTensionApplied);
            }
            else
            {
                // this only happens if we made a catalog change.
                pElementInfo.Tension = double.NaN;  
            }

            pPoleLoadInfo.MaximumCapacityUtilization();

            pElementInfo.ShapeFactor = 1;

            // Add up all the portions on this guy
            List<ForceSummary> lForceSummaries = pPoleLoadInfo.GetForceSummariesForElement(this);

            // These use += so values add onto whatever pElementInfo already holds.
            pElementInfo.VerticalStress +=
                ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.VerticalStressPsi(lForceSummaries, 0));

            pElementInfo.VerticalLoad +=
                ReportingUnitsConversion.PoundsOrNewtons(pPoleLoadInfo.VerticalLoadLbs(lForceSummaries));

            // add up all stresses and such
            foreach (ForceSummary lForceSummary in lForceSummaries)
            {
                // resolve the dependent forces into vectors that the pole would see
                double lMFO =
                pPoleLoadInfo.ResolveToReportingAngle(
                lForceSummary.cOffsetBendingLoadComponent);

                // A force in pounds times its height in inches, divided by 12, gives foot-pounds.
                // For example, 100 lb at 360 in gives 3000 ft-lb.
                double lMFL =
                     pPoleLoadInfo.ResolveToReportingAngle(lForceSummary.cGravityLoadComponent) *
                        lForceSummary.cHeightOfActualForceAboveGLinInches / 12.0;

                double lMFT =
                    pPoleLoadInfo.ResolveToReportingAngle(lForceSummary.cTensionLoadComponent) *
                        lForceSummary.cHeightOfActualForceAboveGLinInches / 12.0;

                double lMFW =
                    pPoleLoadInfo.ResolveToReportingAngle(lForceSummary.cWindLoadComponent) *
                        lForceSummary.cHeightOfActualForceAboveGLinInches / 12.0;

                pElementInfo.MomentFromLeaning +=
                    ReportingUnitsConversion.FootLbsOrNewtonMeters(lMFL);

                pElementInfo.MomentFromOffset +=
                    ReportingUnitsConversion.FootLbsOrNewtonMeters(lMFO);

                pElementInfo.MomentFromTension +=
                    ReportingUnitsConversion.FootLbsOrNewtonMeters(lMFT);

                pElementInfo.MomentFromWind +=
                    ReportingUnitsConversion.FootLbsOrNewtonMeters(lMFW);

                // The ground-line total adds all four moment parts for each force summary, the
                // secondary strut force included.
                pElementInfo.MomentSumAtGL +=
                    ReportingUnitsConversion.FootLbsOrNewtonMeters(lMFT + lMFO + lMFL + lMFW);

                // Shear is the horizontal force resolved to the reporting angle and summed over
                // every summary.
                double lPoleLoadHoriz =
                    pPoleLoadInfo.ResolveToReportingAngle(lForceSummary);

                pElementInfo.ShearLoad += 
                    ReportingUnitsConversion.PoundsOrNewtons(lPoleLoadHoriz);
            }

            // indicative of performance
            pElementInfo.BendingStress =
                ReportingUnitsConversion.PsiOrKpa(pPoleLoadInfo.ResolveToReportingAngle(
                            pPoleLoadInfo.ComponentBendingStressPsiAtGL(this)));

            pElementInfo.TotalStress =
                pElementInfo.BendingStress + pElementInfo.VerticalStress;

            // these are measured at the ground, so we dont need anything
            // other than the groundline moment and stress and capacity
            double lCapacityMoment =
                ReportingUnitsConversion.FootLbsOrNewtonMeters(
                    pPoleLoadInfo.MaximumCapacityUtilization().cMoment);

            // Percentages divide this guy's groundline values by pole limits. For example, 3000
            // ft-lb against a capacity of 60000 gives 5 percent.
            pElementInfo.PercentAppliedMoment =
                100.0 * (pElementInfo.MomentSumAtGL / lCapacityMoment);

            double lAllowableStress =
                    ReportingUnitsConversion.PsiOrKpa(
                        pPoleLoadInfo.AllowableBendingStressPsiAtHeight(0));

            pElementInfo.PercentPoleStressCapacity =
                100.0 * (pElementInfo.TotalStress / lAllowableStress);

            double lPoleMomentCapacity =
                 ReportingUnitsConversion.FootLbsOrNewtonMeters(
                     pPoleLoadInfo.BendingMomentCapacityAtHeight(0));

            pElementInfo.PercentPoleMomentCapacity =
                100.0 * (pElementInfo.MomentSumAtGL / lPoleMomentCapacity);

            return true;
        }

        #endregion

        #region Drawing
        /// <summary>
        /// Keeps the guy between its anchor's CoordinateZ and the pole top, or the top of a pole
        /// extension if that is higher. For Sidewalk it also keeps the strut at least 12 in above
        /// groundline, 12 in below the guy, and at least 12 in long. It returns whether anything
        /// changed.
        /// </summary>
        public override bool ConstrainCoordinates(string pPrimaryAttribute)
        {
            try
            {
                bool lModified = false;

                // find the anchor!
                PPLMain.DebugAssert(Parent != null,
                    "Assert Fails", "ConstrainCoordinates", 1642);
                PPLMain.DebugAssert(Parent.GetType() == typeof(PPLAnchor) ||
                    Parent.GetType() == typeof(PPLCatalogFolder),
                    "Assert Fails", "ConstrainCoordinates", 1643);
                // For a guy under a PPLCatalogFolder this cast throws. The catch then returns
                // false and no constraint is applied.
                PPLAnchor lAnchor = (PPLAnchor)Parent;

                PPLMain.DebugAssert(lAnchor.Parent != null,
                    "Assert Fails", "ConstrainCoordinates", 1647);
                PPLMain.DebugAssert(lAnchor.Parent is PPLPole,
                    "Assert Fails", "ConstrainCoordinates", 1648);
                PPLPole lPole = (PPLPole)lAnchor.Parent;

                double lMaxZ = lPole.TotalLength;

                foreach (PPLElement lChild in lPole.Children)
                {
                    // the pole might have a pole extension on it, which will shove the top
                    // of the guy higher up on the pole and allow it to actually climb
                    // that pole.  Since there are no guys on pole extensions, this seems safe.
                    if (lChild is PPLCrossArm &&
                        lChild.TypeString == "Pole Extension")
                    {
                        // An extension's top is its CoordinateZ plus half its height. For example,
                        // an extension at 480 that is 96 tall allows up to 528.
                        double lTestZ = lChild.CoordinateZ + (lChild.HeightInInches / 2);
                        if (lTestZ > lMaxZ)
                        {
                            lMaxZ = lTestZ;
                        }
                    }
                }

                // The guy may not go below its own anchor's Z coordinate.
                double lMinZ = lAnchor.CoordinateZ;

                // enforce constraints
                double lZ = CoordinateZ;
                if (lZ > lMaxZ)
                {
                    CoordinateZ = lMaxZ;
                    lModified = true;
                }
                else if (lZ < lMinZ)
                {
                    CoordinateZ = lMinZ;
                    lModified = true;
                }

                if (TypeString == "Sidewalk")
                {
                    // Constrain the strut height between 12 inches above groundline and
                    // 12" below the top of the guy

                    double lGLHeight = 72;
                    if (lPole != null)
                    {
                        lGLHeight = lPole.SettingDepth;
                    }

                    double lMinHeight = lGLHeight + 12;
                    // The upper strut bound uses the guy height read before any clamp above.
                    double lMaxHeight = lZ - 12;

                    double lStrutHeight = GetValueDouble("StrutHeightInInches");
                    if (lStrutHeight > lMaxHeight)
                    {
                        SetValue("StrutHeightInInches", lMaxHeight);
                        lModified = true;
                    }

                    // Both checks use the value read before either write. When the range is empty,
                    // the lower bound is written last and wins.
                    if (lStrutHeight < lMinHeight)
                    {
                        SetValue("StrutHeightInInches", lMinHeight);
                        lModified = true;
                    }

                    // And that the length of the strut is never shorter than a foot
                    if (GetValueDouble("StrutLengthInInches") < 12)
                    {
                        SetValue("StrutLengthInInches", 12.0);
                        lModified = true;
                    }
                }
                
                return lModified;
            }
            catch
            {
                // Any exception, including failed casts or a missing parent, is reported as no
                // change.
                return false;
            }
        }

        /// <summary>
        /// Point where the cable meets the pole, from CoordinateZ plus VerticalOffset and the pole
        /// radius plus HorizontalOffset. It returns the origin when the parent is not an anchor.
        /// </summary>
        public Point3D GetPoleEnd()
        {
            PPLMain.DebugAssert(Parent != null, "Assert Fails", "GetPoleEnd", 1725);
            PPLMain.DebugAssert(Parent is PPLAnchor, "Assert Fails", "GetPoleEnd", 1726);
            if (Parent == null) return new Point3D(0, 0, 0);
            if (!(Parent is PPLAnchor)) return new Point3D(0, 0, 0);
            PPLAnchor lAnchor = (PPLAnchor)Parent;

            PPLMain.DebugAssert(lAnchor.Parent != null, "Assert Fails", "GetPoleEnd", 1733);
            PPLMain.DebugAssert(lAnchor.Parent is PPLPole, "Assert Fails", "GetPoleEnd", 1734);
            PPLPole lPole = (PPLPole)lAnchor.Parent;

            double lCoordinateZ = CoordinateZ;
            double lStrandRadius = lPole.RadiusAtDistanceFromButt(lCoordinateZ);

            double lHorizontalOffset = GetValueDouble("HorizontalOffset");
            double lLateralOffset = GetValueDouble("LateralOffset");
            double lVerticalOffset = GetValueDouble("VerticalOffset");

            lCoordinateZ += lVerticalOffset;
            lStrandRadius += lHorizontalOffset;

            // Taking the absolute value keeps a large negative VerticalOffset from placing the
            // point below the butt.
            lCoordinateZ = Math.Abs(lCoordinateZ);

            // The point is given as lateral offset, height and negative radius, then handed to
            // PPL3DPointYaw, which is built from the guy's real-world angle.
            PPL3DPointYaw lPPL3DPointYaw = new PPL3DPointYaw(GetRealWorldCoordinateA());
            return lPPL3DPointYaw.RotatedPoint(lLateralOffset, lCoordinateZ,
                                                            -lStrandRadius);
        }


        /// <summary>
        /// Point where the strut meets the pole for Sidewalk and Truss guys. Every other type gets
        /// the origin.
        /// </summary>
        public Point3D GetStrutPoleEnd()
        {
            if (TypeString != "Sidewalk" && TypeString != "Truss")
            {
                return new Point3D(0, 0, 0);
            }

            PPLMain.DebugAssert(Parent != null, "Assert Fails", "GetStrutPoleEnd", 1764);
            PPLMain.DebugAssert(Parent.GetType() == typeof(PPLAnchor), "Assert Fails", "GetStrutPoleEnd", 1765);
            if (Parent == null) return new Point3D(0, 0, 0);
            if (Parent.GetType() != typeof(PPLAnchor))
            {
                return new Point3D(0, 0, 0);
            }
            PPLAnchor lAnchor = (PPLAnchor)Parent;

            PPLMain.DebugAssert(lAnchor.Parent != null, "Assert Fails", "GetStrutPoleEnd", 1772);
            PPLMain.DebugAssert(lAnchor.Parent is PPLPole, "Assert Fails", "GetStrutPoleEnd", 1773);
            PPLPole lPole = (PPLPole)lAnchor.Parent;

            double lStrutY = GetValueDouble("StrutHeightInInches");
            double lPoleRadius = lPole.RadiusAtDistanceFromButt(lStrutY);

            double lStrutA = lAnchor.GetRealWorldCoordinateA();

            lStrutY = Math.Abs(lStrutY);
            // Lies on the pole surface at strut height in the anchor's direction. An angle of 0
            // gives (0, height, −radius).
            return new Point3D(
                Math.Sin(lStrutA) * lPoleRadius,
                lStrutY,
                -Math.Cos(lStrutA) * lPoleRadius);
        }

        /// <summary>
        /// Same as GetStrutPoleEnd, but at the lower strut height and only for Truss guys.
        /// </summary>
        public Point3D GetLowerStrutPoleEnd()
        {
            if (TypeString != "Truss")
            {
                return new Point3D(0, 0, 0);
            }
            PPLMain.DebugAssert(Parent != null, "Assert Fails", "GetLowerStrutPoleEnd", 1797);
            PPLMain.DebugAssert(Parent.GetType() == typeof(PPLAnchor), "Assert Fails", "GetLowerStrutPoleEnd", 1798);
            if (Parent == null) return new Point3D(0, 0, 0);
            if (Parent.GetType() != typeof(PPLAnchor))
            {
                return new Point3D(0, 0, 0);
            }
            PPLAnchor lAnchor = (PPLAnchor)Parent;

            PPLMain.DebugAssert(lAnchor.Parent != null, "Assert Fails", "GetLowerStrutPoleEnd", 1805);
            PPLMain.DebugAssert(lAnchor.Parent is PPLPole, "Assert Fails", "GetLowerStrutPoleEnd", 1806);
            PPLPole lPole = (PPLPole)lAnchor.Parent;

            double lStrutY = GetValueDouble("LowerStrutHeightInInches");
            double lPoleRadius = lPole.RadiusAtDistanceFromButt(lStrutY);

            double lStrutA = lAnchor.GetRealWorldCoordinateA();

            lStrutY = Math.Abs(lStrutY);
            return new Point3D(
                Math.Sin(lStrutA) * lPoleRadius,
                lStrutY,
                -Math.Cos(lStrutA) * lPoleRadius);
        }

        /// <summary>
        /// Outer tip of the strut, measured from the pole axis by the strut length and not from the
        /// surface.
        /// </summary>
        public Point3D GetStrutGuyEnd()
        {
            if (TypeString != "Sidewalk" && TypeString != "Truss")
            {
                return new Point3D(0, 0, 0);
            }

            PPLMain.DebugAssert(Parent != null, "Assert Fails", "GetStrutGuyEnd", 1831);
            PPLMain.DebugAssert(Parent.GetType() == typeof(PPLAnchor), "Assert Fails", "GetStrutGuyEnd", 1832);
            if (Parent == null) return new Point3D(0, 0, 0);
            if (Parent.GetType() != typeof(PPLAnchor))
            {
                return new Point3D(0, 0, 0);
            }
            PPLAnchor lAnchor = (PPLAnchor)Parent;

            PPLMain.DebugAssert(lAnchor.Parent != null, "Assert Fails", "GetStrutGuyEnd", 1839);
            PPLMain.DebugAssert(lAnchor.Parent is PPLPole, "Assert Fails", "GetStrutGuyEnd", 1840);
            PPLPole lPole = (PPLPole)lAnchor.Parent;

            double lStrutY = GetValueDouble("StrutHeightInInches");
            double lStrutLength = GetValueDouble("StrutLengthInInches");
            double lStrutA = lAnchor.GetRealWorldCoordinateA();

            lStrutY = Math.Abs(lStrutY);
            // For example, angle π/2 and a 48 in strut put the tip at about (48, height, 0).
            return new Point3D(
                Math.Sin(lStrutA) * lStrutLength,
                lStrutY,
                -Math.Cos(lStrutA) * lStrutLength);
        }

        /// <summary>
        /// Outer tip of the lower Truss strut. It uses the same strut length as the upper strut.
        /// </summary>
        public Point3D GetLowerStrutGuyEnd()
        {
            if (TypeString != "Truss")
            {
                return new Point3D(0, 0, 0);
            }

            PPLMain.DebugAssert(Parent != null, "Assert Fails", "GetLowerStrutGuyEnd", 1865);
            PPLMain.DebugAssert(Parent.GetType() == typeof(PPLAnchor), "Assert Fails", "GetLowerStrutGuyEnd", 1866);
            if (Parent == null) return new Point3D(0, 0, 0);
            if (Parent.GetType() != typeof(PPLAnchor))
            {
                return new Point3D(0, 0, 0);
            }
            PPLAnchor lAnchor = (PPLAnchor)Parent;

            PPLMain.DebugAssert(lAnchor.Parent != null, "Assert Fails", "GetLowerStrutGuyEnd", 1873);
            PPLMain.DebugAssert(lAnchor.Parent is PPLPole, "Assert Fails", "GetLowerStrutGuyEnd", 1874);
            PPLPole lPole = (PPLPole)lAnchor.Parent;

            double lStrutY = GetValueDouble("LowerStrutHeightInInches");
            double lStrutLength = GetValueDouble("StrutLengthInInches");
            double lStrutA = lAnchor.GetRealWorldCoordinateA();

            lStrutY = Math.Abs(lStrutY);
            return new Point3D(
                Math.Sin(lStrutA) * lStrutLength,
                lStrutY,
                -Math.Cos(lStrutA) * lStrutLength);
        }

        /// <summary>
        /// Real-world height adds VerticalOffset to CoordinateZ. This value drives force height,
        /// inclination and the height checks between sibling guys.
        /// </summary>
        public override double GetRealWorldHeightFromButt()
        {
            double lCoordinateZ = CoordinateZ;
            lCoordinateZ += GetValueDouble("VerticalOffset");
            return lCoordinateZ;
        }

        /// <summary>
        /// Anchor point in the same X–Z plan frame with Y up. Its distance and direction come from
        /// the parent anchor, and its height from the anchor's DeltaHeight.
        /// </summary>
        public Point3D GetAnchorEnd()
        {
            PPLMain.DebugAssert(Parent != null, "Assert Fails", "GetAnchorEnd", 1900);
            PPLMain.DebugAssert(Parent is PPLAnchor, "Assert Fails", "GetAnchorEnd", 1901);
            if (Parent == null) return new Point3D(0, 0, 0);
            if (!(Parent is PPLAnchor)) return new Point3D(0, 0, 0);
            PPLAnchor lAnchor = (PPLAnchor)Parent;

            double lDistance = lAnchor.CoordinateX;
            double lCoordinateA = lAnchor.GetRealWorldCoordinateA();

            // Sidewalk anchors add their OffsetAngle to the anchor direction.
            if(lAnchor.IsSidewalkAnchor())
            {
                lCoordinateA += lAnchor.GetValueDouble("OffsetAngle");
            }

            double lAnchorHeight = lAnchor.GetValueDouble("DeltaHeight");

            // A Truss guy ends back on the pole. Its distance becomes the pole radius at the
            // DeltaHeight value.
            if (TypeString == "Truss")
            {
                lDistance = GetPole().RadiusAtDistanceFromButt(lAnchorHeight);                
            }

            // For span types the far end sits at the guy's height above groundline plus
            // DeltaHeightInInches.
            if (GetValueAndConvertToString("Type").Contains("Span"))
            {
                lAnchorHeight = GetRealWorldHeightFromGL();
                lAnchorHeight += GetValueDouble("DeltaHeightInInches");
            }

            return new Point3D(Math.Sin(lCoordinateA) * lDistance,
                               lAnchorHeight,
                               -Math.Cos(lCoordinateA) * lDistance);
        }

        public override bool FilterableByHeightOrAngle()
        {
            return true;
        }

        /// <summary>
        /// Adds cylinders for the cable segments and struts, coloured by capacity status, unless
        /// the element's filter hides it or its pole end falls outside the side-view height or
        /// top-view angle filters. It then lets children add their own meshes.
        /// </summary>
        public override void AddMesh3D(Model3DGroup pGroup,
            double pPoleTiltDirection, double pPoleTiltAmountInRadians,
            double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            FilterAppliedToThisElementReset();

            // The logic for this filter was chopped out and moved up a level, so now we're using "Show"
            // as the filter.

            if (FilterShow == false)
            {
                return;
            }

            // lMeshHelper0 applies only the pole offset when building cylinders. lMeshHelper
            // applies tilt and setting depth to points on the pole.
            PPLMeshHelper lMeshHelper0 = new PPLMeshHelper(0, 0, pPoleOffsetDirection, pPoleOffset, 0);

            PPLMeshHelper lMeshHelper = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians,
                0, 0, pPoleSettingDepth);

            Point3D lGuyPoleEnd = lMeshHelper.Transform(GetPoleEnd());

            // A filtered guy sets both the global flag and its own flag, then draws nothing,
            // children included.
            if (PoleSideView.gHeightFilteringEnabled &&
               (lGuyPoleEnd.Y < PoleSideView.gFilterMin ||
               lGuyPoleEnd.Y > PoleSideView.gFilterMax))
            {
                PPLElement.FilterAppliedToAnyElement = true;
                cHeightFilterApplied = true;
                return;
            }
            else if (PoleTopView.gAngleFilteringEnabled &&
                PPLPole.AbsoluteAngleDifference(GetRealWorldCoordinateA(),
                                                PoleTopView.gFilterAngle) >
                                PoleTopView.gFilterRange / 2)
            {
                PPLElement.FilterAppliedToAnyElement = true;
                cAngleFilterApplied = true;
                return;
            }

            // The anchor end is not passed through the tilt transform, unlike the points on the
            // pole.
            Point3D lAnchorEnd = GetAnchorEnd();

            GetPole();

            // count back in the distance of the strut
            Point3D lStrutPoleEnd = lMeshHelper.Transform(GetStrutPoleEnd());
            // For types without struts these transform the origin, and the results are not drawn.
            Point3D lGuyStrutEnd = lMeshHelper.Transform(GetStrutGuyEnd());

            Point3D lLowerStrutPoleEnd = lMeshHelper.Transform(GetLowerStrutPoleEnd());
            Point3D lLowerGuyStrutEnd = lMeshHelper.Transform(GetLowerStrutGuyEnd());

            // Pushbraces are drawn four times thicker than cables.
            double lRadius = 1;
            DiffuseMaterial lDiffuseMaterial = new DiffuseMaterial(Brushes.Tan);
            DiffuseMaterial lStrutDiffuseMaterial = null;

            string lString = TypeString;
            if(lString == "Pushbrace")
            {
                lRadius = 4;
            }

            double lStrutRadius = lRadius;
            
            // lDiffuseMaterial follows cStrutStatus and paints strut cylinders, while
            // lStrutDiffuseMaterial follows cGuyStatus and paints cable cylinders. Each
            // non-Adequate status doubles the matching radius.
            if (LoadAnalysisConstants.gGuyCapacitySignal)
            {
                switch (cStrutStatus)
                {
                    case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.NearCapacity:
                    case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.AtCapacity:
                        lDiffuseMaterial = new DiffuseMaterial(Brushes.Orange);
                        lStrutRadius *= 2;
                        break;

                    case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.Fail:

                        lDiffuseMaterial = new DiffuseMaterial(Brushes.Red);
                        lStrutRadius *= 2;
                        break;
                }

                switch (cGuyStatus)
                {
                    case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.NearCapacity:
                    case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.AtCapacity:
                        lRadius *= 2;
                        lStrutDiffuseMaterial = new DiffuseMaterial(Brushes.Orange);
                        break;

                    case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.Fail:
                        lRadius *= 2;
                        lStrutDiffuseMaterial = new DiffuseMaterial(Brushes.Red);
                        break;

                    case PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS.Adequate:
                    default:
                        if (lString == "Pushbrace")
                        {
                            lStrutDiffuseMaterial = new DiffuseMaterial(Brushes.Brown);
                        }
                        else
                        {
                            lStrutDiffuseMaterial = new DiffuseMaterial(Brushes.Silver);
                        }
                        break;
                }
            }
            else
            {
                if (lString == "Pushbrace")
                {
                    lStrutDiffuseMaterial = new DiffuseMaterial(Brushes.Brown);
                }
                else
                {
                    lStrutDiffuseMaterial = new DiffuseMaterial(Brushes.Silver);
                }
            }

            // and the anchor end
            GeometryModel3D lGM3D = null;

            // Three cylinders: anchor to strut tip, strut tip to pole end, and the strut itself.
            if (lString == "Sidewalk")
            {
                for (int i = 0; i < 3; i++)
                {
                    MeshGeometry3D lMG3D = null;
                    if (i == 0)
                    {
                        lMG3D = lMeshHelper0.Cylinder(14, lRadius, lRadius, lAnchorEnd, lGuyStrutEnd, true, true);
                    }
                    else if (i == 1)
                    {
                        lMG3D = lMeshHelper0.Cylinder(14, lRadius, lRadius, lGuyStrutEnd, lGuyPoleEnd, true, true);
                    }
                    else if (i == 2)
                    {
                        lMG3D = lMeshHelper0.Cylinder(14, lStrutRadius, lStrutRadius, lStrutPoleEnd, lGuyStrutEnd, true, true);
                    }

                    // Highlighting replaces every segment's material.
                    if (Highlighted)
                    {
                        lGM3D = new GeometryModel3D(lMG3D, PPLElement.GetHighlightMaterial());
                    }
                    else if(i == 2)
                    {
                        lGM3D = new GeometryModel3D(lMG3D, lDiffuseMaterial);
                    }
                    else 
                    {
                       lGM3D = new GeometryModel3D(lMG3D, lStrutDiffuseMaterial);
                    }

                    DisplayedGeometries.Add(lGM3D);
                    DisplayedMaterials.Add(lStrutDiffuseMaterial);
                    pGroup.Children.Add(lGM3D);
                }
            }
            else if (lString == "Truss")
            {
                // Five cylinders: three cable segments and two struts, matching the path in
                // LengthOfCablePortion.
                for (int i = 0; i < 5; i++)
                {
                    MeshGeometry3D lMG3D = null;
                    if (i == 0)
                    {
                        // from anchor to lower strut
                        lMG3D = lMeshHelper0.Cylinder(14, lRadius, lRadius, lAnchorEnd, lLowerGuyStrutEnd, true, true);
                    }
                    else if (i == 1)
                    {
                        // from lower strut to upper strut
                        lMG3D = lMeshHelper0.Cylinder(14, lRadius, lRadius, lLowerGuyStrutEnd, lGuyStrutEnd, true, true);
                    }
                    else if (i == 2)
                    {
                        // from upper strut to top of guy with pole
                        lMG3D = lMeshHelper0.Cylinder(14, lRadius, lRadius, lGuyStrutEnd, lGuyPoleEnd, true, true);
                    }
                    else if (i == 3)
                    {
                        // upper strut to the pole
                        lMG3D = lMeshHelper0.Cylinder(14, lStrutRadius, lStrutRadius, lStrutPoleEnd, lGuyStrutEnd, true, true);
                    }
                    else if (i == 4)
                    {
                        // lower strut to the pole
                        lMG3D = lMeshHelper0.Cylinder(14, lStrutRadius, lStrutRadius, lLowerStrutPoleEnd, lLowerGuyStrutEnd, true, true);
                    }

                    if (Highlighted)
                    {
                        lGM3D = new GeometryModel3D(lMG3D, PPLElement.GetHighlightMaterial());
                    }
                    else if (i == 3 || i == 4)
                    {
                        lGM3D = new GeometryModel3D(lMG3D, lDiffuseMaterial);
                    }
                    else
                    {
                        lGM3D = new GeometryModel3D(lMG3D, lStrutDiffuseMaterial);
                    }

                    DisplayedGeometries.Add(lGM3D);
                    DisplayedMaterials.Add(lStrutDiffuseMaterial);
                    pGroup.Children.Add(lGM3D);
                }
            }
            else
            {
                // All other types draw one cylinder from the anchor to the pole end.
                MeshGeometry3D lMeshGeometry3Dtemp = lMeshHelper0.Cylinder(14, lRadius, lRadius, lAnchorEnd, lGuyPoleEnd, true, true);

                if (Highlighted)
                {
                    lGM3D = new GeometryModel3D(lMeshGeometry3Dtemp, PPLElement.GetHighlightMaterial());
                }
                else
                {
                    lGM3D = new GeometryModel3D(lMeshGeometry3Dtemp, lStrutDiffuseMaterial);
                }

                DisplayedGeometries.Add(lGM3D);
                DisplayedMaterials.Add(lStrutDiffuseMaterial);
                pGroup.Children.Add(lGM3D);
            }

            // And render all the children, which will add the collar

            foreach (PPLElement lPPLE in Children)
            {
                // Children receive the original tilt and offset arguments, not the transformed
                // points.
                lPPLE.AddMesh3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians,
                pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }

        /// <summary>
        /// Returns the description, or when it is empty, type, height and cable angle atan(height /
        /// lead) in degrees. For example, 30 ft high with a 20 ft lead gives atan(1.5) = 56.3°.
        /// </summary>
        private string Label()
        {
            // build the composite name
            string lDescription = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(DescriptionString).Trim();

            if (lDescription == string.Empty)
            {
                // use the Z and the angle
                double lGLInInches = 0;
                double lLeadInInches = 0;
                PPLAnchor lAnchor = Parent as PPLAnchor;
                if (lAnchor != null)
                {
                    lLeadInInches = lAnchor.LeadLength;

                    PPLPole lPole = lAnchor.Parent as PPLPole;

                    if (lPole != null)
                    {
                        lGLInInches = lPole.SettingDepth;
                    }
                }
                double lHeightInFeet = ReportingUnitsConversion.InchesAsFeetOrMeters(
                    CoordinateZ - lGLInInches);

                string lGuyType = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(TypeString);

                double lCableAngle = Math.Atan(
                                    lHeightInFeet /
                                    ReportingUnitsConversion.InchesAsFeetOrMeters(lLeadInInches)) * 180 / Math.PI;

                lDescription = lGuyType + " " +
                    lHeightInFeet.ToString("0.0") + " " + PPLElement.LabelFtOrM + " hgt" + ", " +
                    lCableAngle.ToString("0.0") + "°";
            }

            return lDescription;
        }

        /// <summary>
        /// Places a yellow label near the cable midpoint, pushed 135 units sideways from it. It
        /// skips the label when the filter or the height and angle filters exclude it, then labels
        /// the children.
        /// </summary>
        public override void AddLabels3D(Model3DGroup pGroup,
            double pPoleTiltDirection, double pPoleTiltAmountInRadians,
            double pPoleOffsetDirection, double pPoleOffset, double pPoleSettingDepth)
        {
            if (FilterShow == false)
            {
                return;
            }

            PPLMeshHelper lMeshHelper = new PPLMeshHelper(pPoleTiltDirection, pPoleTiltAmountInRadians,
                pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);

            Point3D lAnchorEnd = GetAnchorEnd();
            Point3D lGuyPoleEnd = GetPoleEnd();

            // figure out where the text will go
            Point3D lTextPoint =
                new Point3D((lAnchorEnd.X + lGuyPoleEnd.X) / 2, (lAnchorEnd.Y + lGuyPoleEnd.Y) / 2, (lAnchorEnd.Z + lGuyPoleEnd.Z) / 2);

            // The height filter checks the untransformed midpoint, not the pole end used in
            // AddMesh3D.
            if (PoleSideView.gHeightFilteringEnabled &&
                (lTextPoint.Y < PoleSideView.gFilterMin ||
                lTextPoint.Y > PoleSideView.gFilterMax))
            {
                return;
            }

            double lAngle = GetRealWorldCoordinateA();


            if (PoleTopView.gAngleFilteringEnabled &&
               PPLPole.AbsoluteAngleDifference(lAngle, PoleTopView.gFilterAngle) >
               PoleTopView.gFilterRange / 2)
            {
                return;
            }

            // Side and front are the unit directions at right angles to the guy, and they set the
            // label offset and facing.
            double lAngleRelativeToPole = lAngle - PPLMain.NinetyDegreesInRadians;
            double lFront = Math.Sin(lAngleRelativeToPole);
            double lSide = Math.Cos(lAngleRelativeToPole);

            // Transformed before the sideways offset. Only its Y is passed on to TextLabel.
            Point3D lTextPointTransformed = lMeshHelper.Transform(lTextPoint);

            lTextPoint.X += lSide * 135;
            lTextPoint.Z += lFront * 135;

            pGroup.Children.Add(lMeshHelper.TextLabel(Label(), Brushes.Yellow, true, 8.0, lTextPoint,
                new Vector3D(lSide, 0, lFront),
                new Vector3D(0, 1, 0), lTextPointTransformed.Y));

            // And render all the children, which will add the collar

            foreach (PPLElement lPPLE in Children)
            {
                lPPLE.AddLabels3D(pGroup, pPoleTiltDirection, pPoleTiltAmountInRadians,
                pPoleOffsetDirection, pPoleOffset, pPoleSettingDepth);
            }
        }
        #endregion

        #region Consts
        /// <summary>
        /// Shared key for the schema object, used both to register the attributes and by
        /// GetSchemaKey.
        /// </summary>
        public static string SchemaKey = "GuyBrace";

        /// <summary>
        /// Static sets filled by BuildSchema with the attribute names a guy or strut material
        /// override supplies. ModifyAttributeDisplay tests names against them.
        /// </summary>
        private static HashSet<string> cItemsToSkipIfGuyMaterialSet = new HashSet<string>();
        private static HashSet<string> cItemsToSkipIfStrutMaterialSet = new HashSet<string>();
         #endregion
      }
}
