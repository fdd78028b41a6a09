using System;
using System.Collections.Generic;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;

namespace LanlaNex
{
    /// <summary>
    /// The load analysis of one pole under one load case with the classic solver: the forces of
    /// the pole and its attachments at the current wind angle (cForces), the moments and stresses
    /// they give at any height, the capacities there, and the worst results of the wind sweep
    /// that PPLPole.GetPoleLoadInfo runs. Moments in ft-lbs, heights above the groundline in
    /// inches, angles in radians, utilizations as fractions.
    /// </summary>
    public class PoleLoadInfo
    {
        /// <summary>
        /// Deflection on the two horizontal axes at height cZ. For example, cX 3 and cY 4 give a
        /// magnitude of 5.
        /// </summary>
        public class BeamNode
        {
            public double cX, cY, cZ;
            public double MagnitudeOfDeflection { get { return Math.Sqrt(cX * cX + cY * cY); } }
            public double AngleOfDeflection { get { return LoadComponent.GetVectorAngle(cX, cY, 0, 0); } }
        }

        public class LoadComponent : OCalcLE_Engine.LoadComponent
        {
            public void SetForceVertical(double pForceVertical)
            {
                // A load factor of 1.0 keeps the vertical force unfactored.
                SetForceVertical(pForceVertical, 1.0);
            }
        }

        public class ChartHeight : IComparable<ChartHeight>
        {
            public double cHeight;
            public PPLElement cElement;
            public int cIndex;
            /// <summary>
            /// Ordered by height only. List.Sort is not stable, so entries at equal heights may
            /// come out in any order.
            /// </summary>
            public int CompareTo(ChartHeight pOther) { return cHeight.CompareTo(pOther.cHeight); }
        }

        public class LoadSummary
        {
            public double cLoadPercent;
            public double cLoadHeight;
            public double cLoadAngle;
            public double cWindAngle;
        }

        public class MCULoadSummary : LoadSummary
        {
            public class MomentCapacity
            {
                public double cHeight;
                public double cMoment;
                public double cCapacity;
            }
            public double cMoment;
            public List<MomentCapacity> cMomentCaps = new List<MomentCapacity>();
            /// <summary>
            /// The load height is in inches above GL: 120 in gives 10 ft.
            /// </summary>
            public double cHeightInFeet { get { return cLoadHeight / 12.0; } }
        }

        public class ShearLoadSummary : LoadSummary
        {
            public double cPercent { get { return cLoadPercent; } }
        }

        public class GroundlineMoment
        {
            public double cFootLbs;
            public double cAngle;
        }

        public enum STATUS_TYPE { SHORT, LONG }

        /// <summary>
        /// What one force (an attachment) contributes to the pole's utilizations.
        /// </summary>
        public class LoadCentroid
        {
            public double cHeightAboveGLinInches;
            public string cType = "";
            public string cDescription = "";
            public double cPercentMaxCU;
            public double cPercentGLCU;
            public double cPercentVertCU;

            public LoadCentroid(ForceSummary pForce, PoleLoadInfo pPoleLoadInfo)
            {
                // With a null force or info, every field keeps its default: 0 and empty strings.
                if (pForce == null || pPoleLoadInfo == null)
                    return;
                PPLElement lElement = pForce.cElement as PPLElement;
                cHeightAboveGLinInches = pForce.cHeightOfActualForceAboveGLinInches;
                if (lElement != null)
                {
                    cType = lElement.TypeString;
                    cDescription = lElement.DisplayedName();
                }
                // The full maximum utilization is recomputed for every centroid built.
                MCULoadSummary lMCU = pPoleLoadInfo.MaximumCapacityUtilization();
                // Fractions of capacity, so 0.25 means the force uses a quarter of it: at the
                // groundline, at the height of maximum utilization, and of the buckling capacity.
                cPercentGLCU = pPoleLoadInfo.ForceMomentAtHeight(pForce, 0) / pPoleLoadInfo.BendingMomentCapacityAtHeight(0);
                cPercentMaxCU = pPoleLoadInfo.ForceMomentAtHeight(pForce, lMCU.cLoadHeight) / pPoleLoadInfo.BendingMomentCapacityAtHeight(lMCU.cLoadHeight);
                cPercentVertCU = pForce.ForceVertical / pPoleLoadInfo.VerticalCapacity();
            }
        }

        public PPLPole cStructure;
        public LoadAnalysisConstants cLAC;
        public double cLengthInInches;
        public double cBuryDepthInInches;
        public ForcesAtWindAngles cForcesAtWindAngles;
        protected ForcesAtWindAngles.BasicForces cForcesBackingStore;
        public List<LoadCentroid> cLoadcentroids = new List<LoadCentroid>();
        /// <summary>
        /// NaN means not computed yet. BucklingColumnHeight fills it once and returns it from then
        /// on; nothing in this class resets it when cForces changes.
        /// </summary>
        protected double cBucklingColumnHeight = double.NaN;

        // Worst results of the sweep: ground-line (GCU) and maximum along the pole (MCU)
        // utilization, each without and with the guys' reactions.
        public double worstPercent_GCU_NoGuys = double.MinValue;
        public double worstPercent_GCU_WithGuys = double.MinValue;
        public double worstPercent_MCU_NoGuys = double.MinValue;
        public double worstPercent_MCU_WithGuys = double.MinValue;
        /// <summary>
        /// The percents start at MinValue so that any first result replaces them. The values and
        /// angles stay NaN until a sweep fills them.
        /// </summary>
        public double worst_GCU_NoGuys = double.NaN;
        public double worst_GCU_WithGuys = double.NaN;
        public double worst_MCU_NoGuys = double.NaN;
        public double worst_MCU_WithGuys = double.NaN;
        public double worstAngle_GCU_NoGuys = double.NaN;
        public double worstAngle_GCU_WithGuys = double.NaN;
        public double worstAngle_MCU_NoGuys = double.NaN;
        public double worstAngle_MCU_WithGuys = double.NaN;

        // Damage and decay zones replace the capacity at their height.
        SortedDictionary<double, double> cAdjustedCapacities = new SortedDictionary<double, double>();
        /// <summary>
        /// Each entry holds the twelve worst values, in the order Push writes and Pop reads them.
        /// </summary>
        Stack<double[]> cPushedStresses = new Stack<double[]>();

        public virtual ForcesAtWindAngles.BasicForces cForces
        {
            get { return cForcesBackingStore; }
            set { cForcesBackingStore = value; }
        }

        public virtual PPLPole Structure { get { return cStructure; } }

        /// <summary>
        /// Here the leg is the pole itself, and setting it replaces cStructure.
        /// </summary>
        public virtual PPLPole LegBeingProcessed
        {
            get { return cStructure; }
            set { cStructure = value; }
        }

        public PPLPole cPole { get { return LegBeingProcessed; } }

        /// <summary>
        /// For example, a 480 in pole set 72 in deep gives 408 in above GL.
        /// </summary>
        public double PoleHeightAboveGLinInches { get { return cLengthInInches - cBuryDepthInInches; } }

        public bool AS7000 { get { return cLAC.cMethod == LoadAnalysisConstants.METHOD.AS7000; } }

        #region Moments and stresses

        /// <summary>
        /// Guys and braces are left out only when pIncludeGuys is false.
        /// </summary>
        bool Included(ForceSummary pForce, bool pIncludeGuys)
        {
            return pIncludeGuys || !(pForce.cElement is PPLGuyBrace);
        }

        /// <summary>
        /// The moment (ft-lbs) one force gives at the height: its horizontal force times the lever
        /// arm above the height plus its offset moment; forces at or below the height give none.
        /// </summary>
        public double ForceMomentAtHeight(ForceSummary pForce, double pHeightAboveGLinInches)
        {
            // Only forces strictly above the height bend it; a force exactly at the height gives
            // 0.
            if (pForce.cHeightOfForceApplicationAboveGLinInches <= pHeightAboveGLinInches)
                return 0;
            return pForce.BendingMagnitude(pForce.cHeightOfForceApplicationAboveGLinInches - pHeightAboveGLinInches);
        }

        /// <summary>
        /// Components are summed per axis before the magnitude is taken, so opposing forces cancel.
        /// For example, +100 and -100 on axis A give 0.
        /// </summary>
        BendingComponent MomentOfForces(List<ForceSummary> pForces, double pHeightAboveGLinInches, bool pIncludeGuys)
        {
            BendingComponent lMoment = new BendingComponent();
            foreach (ForceSummary lForce in pForces)
            {
                if (!Included(lForce, pIncludeGuys) || lForce.cHeightOfForceApplicationAboveGLinInches <= pHeightAboveGLinInches)
                    continue;
                double lArm = lForce.cHeightOfForceApplicationAboveGLinInches - pHeightAboveGLinInches;
                lMoment.cBendingLoadAxisA += lForce.BendingLoadAxisA(lArm);
                lMoment.cBendingLoadAxisB += lForce.BendingLoadAxisB(lArm);
            }
            return lMoment;
        }

        public virtual BendingComponent PoleBendingMomentAtHeight(double pHeightAboveGLinInches)
        {
            return PoleBendingMomentAtHeight(pHeightAboveGLinInches, true);
        }

        public virtual BendingComponent PoleBendingMomentAtHeight(double pHeightAboveGLinInches, bool pIncludeGuys)
        {
            return MomentOfForces(cForces.cBasicForces, pHeightAboveGLinInches, pIncludeGuys);
        }

        public virtual double BendingMomentAtHeight(List<ForceSummary> pForces, double pHeightAboveGLinInches)
        {
            // A null list means the current forces.
            return MomentOfForces(pForces ?? cForces.cBasicForces, pHeightAboveGLinInches, true).BendingMagnitude;
        }

        public double BendingMomentAtHeight(List<ForceSummary> pForces)
        {
            return BendingMomentAtHeight(pForces, 0);
        }

        public GroundlineMoment GLMoment(bool pIncludeGuys)
        {
            BendingComponent lMoment = PoleBendingMomentAtHeight(0, pIncludeGuys);
            return new GroundlineMoment() { cFootLbs = lMoment.BendingMagnitude, cAngle = lMoment.BendingAngle };
        }

        public double TorqueAtHeight(double pHeightAboveGLinInches)
        {
            // Like bending, torque counts only forces strictly above the height.
            double lTorque = 0;
            foreach (ForceSummary lForce in cForces.cBasicForces)
                if (lForce.cHeightOfForceApplicationAboveGLinInches > pHeightAboveGLinInches)
                    lTorque += lForce.Torque;
            return lTorque;
        }

        public double SectionModulus(double pHeightAboveGLinInches)
        {
            // S = π r³ / 4 for a solid round section: r = 6 in gives about 169.6 in³.
            return Math.PI * Math.Pow(cPole.RadiusAtHeight(pHeightAboveGLinInches), 3) / 4.0;
        }

        public double SectionArea(double pHeightAboveGLinInches)
        {
            // r = 6 in gives about 113.1 in².
            return Math.PI * Math.Pow(cPole.RadiusAtHeight(pHeightAboveGLinInches), 2);
        }

        public virtual double BendingStressPsiAtHeight(List<ForceSummary> pForces, double pHeightAboveGLinInches)
        {
            // Times 12 converts ft-lbs to in-lbs. For example, 10,000 ft-lbs over S 169.6 in³
            // gives about 707 psi.
            return BendingMomentAtHeight(pForces, pHeightAboveGLinInches) * 12 / SectionModulus(pHeightAboveGLinInches);
        }

        public double VerticalLoadLbs(List<ForceSummary> pForces)
        {
            double lLoad = 0;
            foreach (ForceSummary lForce in pForces)
                lLoad += lForce.ForceVertical;
            return lLoad;
        }

        public virtual double VerticalStressPsi(List<ForceSummary> pForces, double pHeightAboveGLinInches)
        {
            // Unlike bending, a force exactly at the height still counts here (>=).
            double lLoad = 0;
            foreach (ForceSummary lForce in pForces)
                if (lForce.cHeightOfForceApplicationAboveGLinInches >= pHeightAboveGLinInches)
                    lLoad += lForce.ForceVertical;
            return lLoad / SectionArea(pHeightAboveGLinInches);
        }

        public double TotalStressPsi(List<ForceSummary> pForces, double pHeightAboveGLinInches)
        {
            return BendingStressPsiAtHeight(pForces, pHeightAboveGLinInches) + VerticalStressPsi(pForces, pHeightAboveGLinInches);
        }

        /// <summary>
        /// Bending stress (psi) at the groundline from the forces of one element.
        /// </summary>
        public BendingComponent ComponentBendingStressPsiAtGL(PPLElement pElement)
        {
            BendingComponent lStress = MomentOfForces(GetForceSummariesForElement(pElement), 0, true);
            double lS = SectionModulus(0);
            // The same ft-lbs to in-lbs conversion, applied to each axis.
            lStress.cBendingLoadAxisA *= 12 / lS;
            lStress.cBendingLoadAxisB *= 12 / lS;
            return lStress;
        }

        public virtual double TotalVerticalLoad()
        {
            return TotalVerticalLoadAtHeight(0);
        }

        public virtual double TotalVerticalLoadAtHeight(double pHeightAboveGLinInches)
        {
            double lLoad = 0;
            foreach (ForceSummary lForce in cForces.cBasicForces)
                if (lForce.cHeightOfForceApplicationAboveGLinInches >= pHeightAboveGLinInches)
                    lLoad += lForce.ForceVertical;
            return lLoad;
        }

        public virtual LoadComponent VerticalLoadAtHeight(double pHeightAboveGLinInches)
        {
            LoadComponent lLoad = new LoadComponent();
            lLoad.SetForceVertical(TotalVerticalLoadAtHeight(pHeightAboveGLinInches));
            return lLoad;
        }

        public List<ForceSummary> GetForceSummariesForElement(PPLElement pElement)
        {
            PPLElementCollection lElements = new PPLElementCollection();
            lElements.Add(pElement);
            return GetForceSummariesForElement(lElements);
        }

        public List<ForceSummary> GetForceSummariesForElement(PPLElementCollection pElements)
        {
            List<ForceSummary> lList = new List<ForceSummary>();
            foreach (ForceSummary lForce in cForces.cBasicForces)
                if (pElements.Contains(lForce.cElement as PPLElement))
                    lList.Add(lForce);
            return lList;
        }

        #endregion

        #region Reporting angle

        /// <summary>
        /// The direction results are resolved to: the wind, a fixed angle, one relative to the
        /// wind, the tip deflection or (default) the groundline load.
        /// </summary>
        public double ReportingAngle
        {
            get
            {
                // The mode string must match exactly. Any other value, including an empty one,
                // falls back to the angle of the groundline moment.
                switch (cLAC.cEnvironment.GetValueString("ReportingAngleMode"))
                {
                    case "Wind": return cLAC.cWindAngle;
                    case "Fixed": return cLAC.cEnvironment.GetValueDouble("ReportingAngle");
                    case "Relative": return cLAC.cWindAngle + cLAC.cEnvironment.GetValueDouble("ReportingAngle");
                    case "Tip Deflection": return BeamTip().AngleOfDeflection;
                    default: return PoleBendingMomentAtHeight(0).BendingAngle;
                }
            }
        }

        public double ResolveToReportingAngle(BendingComponent pBending)
        {
            return pBending.RelativeMagnitude(ReportingAngle);
        }

        public double ResolveToReportingAngle(OCalcLE_Engine.LoadComponent pLoad)
        {
            return pLoad.RelativeMagnitude(ReportingAngle);
        }

        public double ResolveToReportingAngle(ForceSummary pForce)
        {
            OCalcLE_Engine.LoadComponent lLoad = new OCalcLE_Engine.LoadComponent();
            lLoad.SetHorizontalForce(pForce.ForceHorizontalAngle, pForce.ForceHorizontalMagnitude, 1);
            return lLoad.RelativeMagnitude(ReportingAngle);
        }

        #endregion

        #region Capacity

        /// <summary>
        /// Modulus of rupture at the height, with the ANSI O5.1 fiber strength reduction for wood
        /// poles of 60 ft or more when the load case applies it (as PPLWoodPole.VerticalCapacityAtHeight).
        /// </summary>
        public double GetAppliedModulusOfRuptureAtHeight(double pHeightAboveGLinInches)
        {
            double lMOR = cPole.GetValueDouble("Modulus of Rupture");
            // 720 in is a 60 ft total length, including the buried part.
            if (cPole.LengthInInches >= 720.0 && cLAC.cEnvironment.GetValueBoolean("Apply FSR"))
            {
                string lSpecies = cPole.GetValueString("Species");
                // The factor is 0.3 for these three species and 0.5 for others. The reduction
                // grows with height up to half the height above GL and then stays flat. For
                // example, L = 600 in at 150 in gives 1 - 0.3 × 0.25 = 0.925; at or above 300 in
                // it gives 0.85.
                double lF = (lSpecies == "SOUTHERN PINE" || lSpecies == "DOUGLAS FIR" || lSpecies == "WESTERN RED CEDAR") ? 0.3 : 0.5;
                double lL = PoleHeightAboveGLinInches;
                lMOR *= 1.0 - lF * (Math.Min(pHeightAboveGLinInches, lL / 2.0) / lL);
            }
            return lMOR;
        }

        /// <summary>
        /// Wood pole moment capacity (ft-lbs): strength factor x MOR x section modulus (of the
        /// effective radius where the pole applies one near the groundline), less the GO 95 arm
        /// deduction, never below zero.
        /// </summary>
        public double WoodPopulateBendingMomentCapacityAtHeight(double pHeightAboveGLinInches)
        {
            // The effective groundline radius replaces the tapered radius wherever the pole says
            // it applies.
            double lRadius = cPole.ApplyEffectiveRadiusGL(pHeightAboveGLinInches) ? cPole.EffectiveRadiusGL : cPole.RadiusAtHeight(pHeightAboveGLinInches);
            // Dividing by 12 turns in-lbs into ft-lbs. For example, SF 1.0, MOR 8000 psi and r 6
            // in give 8000 × 169.6 / 12, about 113,100 ft-lbs.
            double lMoment = cLAC.GetPoleSF(cPole) * GetAppliedModulusOfRuptureAtHeight(pHeightAboveGLinInches) * Math.PI * Math.Pow(lRadius, 3) / 4.0 / 12.0;
            if (cLAC.cApplyGO95ArmDeduction)
                lMoment -= cLAC.cGO95ArmMomentDeduction;
            // A deduction larger than the capacity gives 0, never a negative capacity.
            return Math.Max(lMoment, 0);
        }

        /// <summary>
        /// Wood from its fiber strength; other poles from their own capacity (tables, ratings).
        /// </summary>
        public double OriginalBendingMomentCapacityAtHeight(double pHeightAboveGLinInches)
        {
            if (cPole is PPLWoodPole)
                return WoodPopulateBendingMomentCapacityAtHeight(pHeightAboveGLinInches);
            return cPole.BendingMomentCapacityAtHeight(cLAC, pHeightAboveGLinInches);
        }

        public virtual double BendingMomentCapacityAtHeight(double pHeightAboveGLinInches)
        {
            // A zone applies within 6 in (strictly) of its height. Keys are in ascending order, so
            // where zones overlap the lowest one wins.
            foreach (KeyValuePair<double, double> lZone in cAdjustedCapacities)
                if (Math.Abs(lZone.Key - pHeightAboveGLinInches) < 6.0)
                    return lZone.Value;
            return OriginalBendingMomentCapacityAtHeight(pHeightAboveGLinInches);
        }

        /// <summary>
        /// A damage or decay zone evaluated at the height replaces the capacity there.
        /// </summary>
        public void AdjustCapacityAtHeight(double pHeightAboveGLinInches, DamageDecayHelper.PoleSectionEvaluation pEvaluation)
        {
            DamageDecayHelper.PoleSectionEvaluation.Pole lPole = pEvaluation.elements[0] as DamageDecayHelper.PoleSectionEvaluation.Pole;
            // The first element of the evaluation must be the Pole. A second evaluation at the
            // same height replaces the first.
            cAdjustedCapacities[pHeightAboveGLinInches] = lPole.BendingMomentCapacity;
        }

        public virtual double AllowableBendingStressPsiAtHeight(double pHeightAboveGLinInches)
        {
            return BendingMomentCapacityAtHeight(pHeightAboveGLinInches) * 12 / SectionModulus(pHeightAboveGLinInches);
        }

        public virtual double AllowableTotalStressPsiAtHeight(double pHeightAboveGLinInches)
        {
            // In this solver the allowable total stress equals the allowable bending stress.
            return AllowableBendingStressPsiAtHeight(pHeightAboveGLinInches);
        }

        public double TotalStressCapacityAtHeight(double pHeightAboveGLinInches)
        {
            return AllowableTotalStressPsiAtHeight(pHeightAboveGLinInches);
        }

        #endregion

        #region Utilization

        /// <summary>
        /// Heights the results are evaluated at: every foot from the groundline to the top, each
        /// force height, and either side of restorations and segment tips.
        /// </summary>
        public virtual List<ChartHeight> GetChartHeights()
        {
            List<ChartHeight> lList = new List<ChartHeight>();
            // Steps of 12 in below the top, then the top itself. For example, 408 in gives 0, 12,
            // …, 396, 408.
            for (double h = 0; h < PoleHeightAboveGLinInches; h += 12)
                lList.Add(new ChartHeight() { cHeight = h, cElement = cStructure });
            lList.Add(new ChartHeight() { cHeight = PoleHeightAboveGLinInches, cElement = cStructure });
            // Forces at or above the top, and the pole's own forces, add no height.
            foreach (ForceSummary lForce in cForces.cBasicForces)
                if (lForce.cHeightOfForceApplicationAboveGLinInches < PoleHeightAboveGLinInches && !(lForce.cElement is PPLPole))
                    lList.Add(new ChartHeight() { cHeight = lForce.cHeightOfForceApplicationAboveGLinInches, cElement = lForce.cElement as PPLElement });
            foreach (PPLElement lElement in cPole.Children)
            {
                double lHeight = double.NaN;
                if (lElement is PPLRestoration)
                    lHeight = lElement.GetRealWorldHeightFromGL();
                else if (lElement is PPLSegment)
                    lHeight = (lElement as PPLSegment).TipHeight;
                if (double.IsNaN(lHeight))
                    continue;
                // One inch either side, so the capacity change at a restoration or segment tip is
                // seen on both sides of it.
                lList.Add(new ChartHeight() { cHeight = lHeight - 1, cElement = lElement });
                lList.Add(new ChartHeight() { cHeight = lHeight + 1, cElement = lElement });
            }
            // Sorting comes first; cIndex is the position in the sorted list.
            lList.Sort();
            for (int i = 0; i < lList.Count; i++)
                lList[i].cIndex = i;
            return lList;
        }

        MCULoadSummary MaximumUtilization(bool pIncludeGuys)
        {
            // MinValue makes sure the first height evaluated sets the maximum.
            MCULoadSummary lSummary = new MCULoadSummary() { cLoadPercent = double.MinValue, cWindAngle = cLAC.cWindAngle };
            foreach (ChartHeight lHeight in GetChartHeights())
            {
                BendingComponent lMoment = PoleBendingMomentAtHeight(lHeight.cHeight, pIncludeGuys);
                double lCapacity = BendingMomentCapacityAtHeight(lHeight.cHeight);
                // Moment and capacity are recorded at every height, not only at the maximum.
                lSummary.cMomentCaps.Add(new MCULoadSummary.MomentCapacity() { cHeight = lHeight.cHeight, cMoment = lMoment.BendingMagnitude, cCapacity = lCapacity });
                double lPercent = lMoment.BendingMagnitude / lCapacity;
                if (lPercent > lSummary.cLoadPercent)
                {
                    lSummary.cLoadPercent = lPercent;
                    lSummary.cLoadHeight = lHeight.cHeight;
                    lSummary.cLoadAngle = lMoment.BendingAngle;
                    lSummary.cMoment = lMoment.BendingMagnitude;
                }
            }
            return lSummary;
        }

        /// <summary>
        /// Utilizations at the current forces: groundline moment over groundline capacity (GCU),
        /// and the highest moment over capacity along the pole (MCU) with its moment and
        /// allowable stress.
        /// </summary>
        public void CapacityUtilizationSweep(bool pIncludeGuys, out double pMoment, out double pCapUtilPerc, out double pMomentComparedToCap, out double pMomentCapUtilPerc, out double pFinalCapacityPsi)
        {
            pMoment = PoleBendingMomentAtHeight(0, pIncludeGuys).BendingMagnitude;
            pCapUtilPerc = pMoment / BendingMomentCapacityAtHeight(0);
            MCULoadSummary lMCU = MaximumUtilization(pIncludeGuys);
            pMomentComparedToCap = lMCU.cMoment;
            pMomentCapUtilPerc = lMCU.cLoadPercent;
            pFinalCapacityPsi = AllowableBendingStressPsiAtHeight(lMCU.cLoadHeight);
        }

        public MCULoadSummary MaximumCapacityUtilization()
        {
            return MaximumUtilization(true);
        }

        public virtual MCULoadSummary MaximumCapacityUtilizationAtWindAngle(double pAngle)
        {
            // Wind angle and forces are swapped in for the evaluation and put back afterwards, so
            // the object reports its own angle again.
            double lOriginalWindAngle = cLAC.cWindAngle;
            ForcesAtWindAngles.BasicForces lOriginalForces = cForces;
            cLAC.cWindAngle = pAngle;
            cForces = cForcesAtWindAngles.ForceListAtWindAngleAndPressure(cPole, cLAC, pAngle, cLAC.cWindPressure, false);
            MCULoadSummary lLoad = MaximumCapacityUtilization();
            cLAC.cWindAngle = lOriginalWindAngle;
            cForces = lOriginalForces;
            return lLoad;
        }

        public MCULoadSummary ReportMaxCapacityUtilization()
        {
            return MaximumCapacityUtilization();
        }

        public double HeightOfMaximumCapacityUtilizationAboveGLinInches()
        {
            return MaximumCapacityUtilization().cLoadHeight;
        }

        public double CapacitySummaryMCU()
        {
            // This is the worst value from the sweep, not the value for the current forces.
            return worstPercent_MCU_WithGuys;
        }

        public LoadSummary GroundlineBendingMomentCapacityUtilization()
        {
            BendingComponent lMoment = PoleBendingMomentAtHeight(0);
            return new LoadSummary() { cLoadPercent = lMoment.BendingMagnitude / BendingMomentCapacityAtHeight(0), cLoadAngle = lMoment.BendingAngle, cWindAngle = cLAC.cWindAngle };
        }

        /// <summary>
        /// Bending plus axial stress at the groundline over the allowable stress.
        /// </summary>
        public LoadSummary GroundlineTotalCapacityUtilization()
        {
            // The angle is that of the groundline bending moment alone.
            return new LoadSummary() { cLoadPercent = TotalStressPsi(cForces.cBasicForces, 0) / AllowableTotalStressPsiAtHeight(0), cLoadAngle = PoleBendingMomentAtHeight(0).BendingAngle, cWindAngle = cLAC.cWindAngle };
        }

        /// <summary>
        /// The highest shear along the pole over the strength factor times the characteristic
        /// shear strength on the section area.
        /// </summary>
        public ShearLoadSummary MaximumShearUtilization()
        {
            // cLoadPercent starts at 0. If no height has positive shear, the summary keeps height
            // 0 and angle 0.
            ShearLoadSummary lSummary = new ShearLoadSummary() { cWindAngle = cLAC.cWindAngle };
            // Strength factor times characteristic shear strength (psi) is the allowable shear
            // stress.
            double lStrength = cPole.GetValueDouble("Characteristic Shear Strength") * cLAC.GetPoleSF(cPole);
            foreach (ChartHeight lHeight in GetChartHeights())
            {
                OCalcLE_Engine.LoadComponent lShear = new OCalcLE_Engine.LoadComponent();
                foreach (ForceSummary lForce in cForces.cBasicForces)
                    if (lForce.cHeightOfForceApplicationAboveGLinInches > lHeight.cHeight)
                        lShear.Plus(lForce);
                // Shear is the horizontal sum of the forces strictly above the height, divided by
                // the allowable shear force of the section there.
                double lPercent = lShear.ForceHorizontalMagnitude / (lStrength * SectionArea(lHeight.cHeight));
                if (lPercent > lSummary.cLoadPercent)
                {
                    lSummary.cLoadPercent = lPercent;
                    lSummary.cLoadHeight = lHeight.cHeight;
                    lSummary.cLoadAngle = lShear.ForceHorizontalAngle;
                }
            }
            return lSummary;
        }

        public void PushCurrentStresses()
        {
            // The order of these twelve values must match the indices in PopCurrentStresses.
            cPushedStresses.Push(new double[] { worstPercent_GCU_NoGuys, worstPercent_GCU_WithGuys, worstPercent_MCU_NoGuys, worstPercent_MCU_WithGuys, worst_GCU_NoGuys, worst_GCU_WithGuys, worst_MCU_NoGuys, worst_MCU_WithGuys, worstAngle_GCU_NoGuys, worstAngle_GCU_WithGuys, worstAngle_MCU_NoGuys, worstAngle_MCU_WithGuys });
        }

        public void PopCurrentStresses()
        {
            // Each Pop needs an earlier Push; Stack.Pop throws on an empty stack.
            double[] v = cPushedStresses.Pop();
            worstPercent_GCU_NoGuys = v[0]; worstPercent_GCU_WithGuys = v[1]; worstPercent_MCU_NoGuys = v[2]; worstPercent_MCU_WithGuys = v[3];
            worst_GCU_NoGuys = v[4]; worst_GCU_WithGuys = v[5]; worst_MCU_NoGuys = v[6]; worst_MCU_WithGuys = v[7];
            worstAngle_GCU_NoGuys = v[8]; worstAngle_GCU_WithGuys = v[9]; worstAngle_MCU_NoGuys = v[10]; worstAngle_MCU_WithGuys = v[11];
        }

        public void BuildLoadCentroids()
        {
            cLoadcentroids.Clear();
            // The pole's own forces get no centroid.
            foreach (ForceSummary lForce in cForces.cBasicForces)
                if (!(lForce.cElement is PPLPole))
                    cLoadcentroids.Add(new LoadCentroid(lForce, this));
        }

        #endregion

        #region Deflection

        public virtual EulerBeam GetBeamForDeflectionReporting()
        {
            return cForces.cBeamWithLoadFactorsApplied;
        }

        /// <summary>
        /// The deflection at the height on the two horizontal axes; a solver without a beam
        /// (FEM) gives it through DeflectionAtHeight, which reports it reversed.
        /// </summary>
        public BeamNode GetNodeForDeflectionReporting(double pHeightAboveGLinInches)
        {
            EulerBeam lBeam = GetBeamForDeflectionReporting();
            if (lBeam == null)
            {
                LoadComponent lDeflection = DeflectionAtHeight(pHeightAboveGLinInches);
                // The signs are negated to undo the reversed direction in which DeflectionAtHeight
                // reports.
                return new BeamNode() { cX = -lDeflection.cForceAxisA, cY = -lDeflection.cForceAxisB, cZ = pHeightAboveGLinInches };
            }
            // Nodes brings in P-Delta's last moments, which GetNode leaves waiting.
            _ = lBeam.Nodes;
            EulerBeam.Node lNode = lBeam.GetNode(pHeightAboveGLinInches);
            return new BeamNode() { cX = lNode.cDeflectionA, cY = lNode.cDeflectionB, cZ = lNode.cHeightAboveGLinInches };
        }

        public virtual BeamNode BeamTip()
        {
            return GetNodeForDeflectionReporting(PoleHeightAboveGLinInches);
        }

        public virtual LoadComponent DeflectionAtHeight(double pHeightAboveGLinInches)
        {
            LoadComponent lDeflection = new LoadComponent();
            // No beam (a sweep left before its first angle): no deflection.
            if (GetBeamForDeflectionReporting() == null)
                return lDeflection;
            BeamNode lNode = GetNodeForDeflectionReporting(pHeightAboveGLinInches);
            // Reported opposite the deflection, as the FEM solver reports it.
            lDeflection.SetHorizontalForce(Math.PI + lNode.AngleOfDeflection, lNode.MagnitudeOfDeflection, 1.0);
            return lDeflection;
        }

        public virtual LoadComponent DeflectionAtIndex(int pSegmentIndex)
        {
            return DeflectionAtHeight(GetBeamForDeflectionReporting().Nodes[pSegmentIndex].cHeightAboveGLinInches);
        }

        #endregion

        #region Buckling

        /// <summary>
        /// Buckling column height (in): the root mean square height of the vertical loads, each
        /// weighted by its height squared; the pole's own weight acts at its center of gravity.
        /// </summary>
        public virtual double BucklingColumnHeight()
        {
            // The cached value is returned even if the forces changed since it was computed.
            if (!double.IsNaN(cBucklingColumnHeight))
                return cBucklingColumnHeight;
            // The pole's factored weight acts at its center of gravity, in feet above GL.
            double lLoad = Weight_Above_GL() * cLAC.cVerticalOLF;
            double lMoment = lLoad * Math.Pow(Center_Of_Gravity_Above_GL(), 2);
            foreach (ForceSummary lForce in cForces.cBasicForces)
            {
                // The pole's own forces are already counted as its weight above. Forces applied
                // below 12 in are left out.
                if (lForce.cElement is PPLPole || lForce.cHeightOfForceApplicationAboveGLinInches < 12)
                    continue;
                // Each load is weighted by its actual height in feet, squared, so the square root
                // below gives feet.
                lMoment += lForce.ForceVertical * Math.Pow(lForce.cHeightOfActualForceAboveGLinInches / 12, 2);
                lLoad += lForce.ForceVertical;
            }
            // With no load the height is 300 in (25 ft), and it is never less than 1 in. For
            // example, only 1000 lb at 30 ft gives √(1000 × 900 / 1000) = 30 ft, or 360 in.
            cBucklingColumnHeight = lLoad <= 0 ? 300 : Math.Max(1, Math.Sqrt(Math.Max(0, lMoment) / lLoad) * 12);
            return cBucklingColumnHeight;
        }

        public double BucklingColumnHeightInFeet { get { return BucklingColumnHeight() / 12; } }

        public double BucklingPercentColumnHeight()
        {
            if (cLAC.cEnvironment.GetValueString("SectionHeightMethod") == "Percent BCH")
                return cLAC.cEnvironment.GetValueDouble("BucklingSectionPercentBCH");
            // This is the fraction of the column above the section, (BCH - h) / BCH. With the
            // Percent BCH method it equals the setting, because h = BCH × (1 - p).
            return (BucklingColumnHeight() - BucklingSectionHeight()) / BucklingColumnHeight();
        }

        /// <summary>
        /// Height (in) of the buckling section: a percent of the column height, or by default
        /// where the pole has the effective diameter of the tapered column
        /// (top + (bottom - top) x (0.7 - 0.15 (1 - top/bottom))).
        /// </summary>
        double BucklingSectionHeight()
        {
            double lBCH = BucklingColumnHeight();
            if (cLAC.cEnvironment.GetValueString("SectionHeightMethod") == "Percent BCH")
                return lBCH * (1 - cLAC.cEnvironment.GetValueDouble("BucklingSectionPercentBCH"));
            double lBottom = cPole.RadiusAtHeight(0) * 2;
            double lTop = cPole.RadiusAtHeight(lBCH) * 2;
            // For example, bottom 12 in and top 8 in give 0.7 - 0.15 × (1/3) = 0.65, so the
            // diameter is 8 + 4 × 0.65 = 10.6 in.
            double lDiameter = lTop + (lBottom - lTop) * (.7 - .15 * (1 - lTop / lBottom));
            // The linear taper puts that diameter at BCH × (12 - 10.6) / (12 - 8) = 0.35 BCH. A
            // pole without taper returns 0, which avoids dividing by zero.
            return lBottom == lTop ? 0 : lBCH * (lBottom - lDiameter) / (lBottom - lTop);
        }

        public virtual double BucklingSectionDiameter()
        {
            return cPole.RadiusAtHeight(BucklingSectionHeight()) * 2;
        }

        public virtual double Center_Of_Gravity_Above_GL()
        {
            return cPole.VerticalLoadHeightInInches(cLAC, false) / 12;
        }

        public virtual double Weight_Above_GL()
        {
            return cPole.ElementWeightInLbs(cLAC, false);
        }

        /// <summary>
        /// The vertical loads lumped at the column: the pole's factored weight and every other
        /// vertical force, guys' only when asked.
        /// </summary>
        public virtual double Buckling_Load_For_Forces(List<ForceSummary> pForces, bool IncludeGuys)
        {
            double lLoad = Weight_Above_GL() * cLAC.cVerticalOLF;
            foreach (ForceSummary lForce in pForces)
                if (!(lForce.cElement is PPLPole) && Included(lForce, IncludeGuys))
                    lLoad += lForce.ForceVertical;
            return lLoad;
        }

        public virtual double Buckling_Load_Applied(bool IncludeGuys)
        {
            return Buckling_Load_For_Forces(cForces.cBasicForces, IncludeGuys);
        }

        /// <summary>
        /// Euler load C x pi^2 x E x I / L^2 of the section at the buckling column height.
        /// </summary>
        public virtual double CriticalVerticalLoad()
        {
            double lI = Math.PI * Math.Pow(BucklingSectionDiameter(), 4) / 64;
            return cLAC.ColumnEndConditionConstant * Math.PI * Math.PI * cPole.ModulusOfElasticity * lI / Math.Pow(BucklingColumnHeight(), 2);
        }

        public virtual double Buckling_Load_Capacity()
        {
            return CriticalVerticalLoad() * cLAC.GetPoleSF(cPole);
        }

        public double VerticalCapacity()
        {
            return Buckling_Load_Capacity();
        }

        public virtual LoadSummary VerticalCapacityUtilization()
        {
            return new LoadSummary() { cLoadPercent = Buckling_Load_Applied(true) / Buckling_Load_Capacity(), cLoadHeight = BucklingSectionHeight(), cWindAngle = cLAC.cWindAngle };
        }

        public virtual double WorstWindAngleForVerticalLoad()
        {
            // Equal loads (no load that changes with the wind) keep the reported angle.
            double lWorstAngle = cLAC.cWindAngle;
            double lWorstLoad = Buckling_Load_For_Forces(cForces.cBasicForces, true);
            foreach (ForcesAtWindAngles.BasicForces lForces in cForcesAtWindAngles.cBasicForcesAtWindAngles.Values)
            {
                double lLoad = Buckling_Load_For_Forces(lForces.cBasicForces, true);
                // Strictly greater, so ties keep the earlier angle.
                if (lLoad > lWorstLoad)
                {
                    lWorstLoad = lLoad;
                    lWorstAngle = lForces.cWindAngle;
                }
            }
            return lWorstAngle;
        }

        /// <summary>
        /// The groundline diameter whose Euler load would just carry the applied vertical load.
        /// </summary>
        public double Min_Buckling_Diameter_GL()
        {
            double lI = Buckling_Load_Applied(true) * Math.Pow(BucklingColumnHeight(), 2) / (cLAC.ColumnEndConditionConstant * Math.PI * Math.PI * cPole.ModulusOfElasticity * cLAC.GetPoleSF(cPole));
            return Math.Pow(64 * lI / Math.PI, 0.25);
        }

        public double PoleVerticalFactorOfSafety(PPLMain pPPLMain, PPLPole pPole)
        {
            // Capacity over applied load: 2.0 means the pole could carry twice the load.
            return Buckling_Load_Capacity() / Buckling_Load_Applied(true);
        }

        public double PoleBendingFactorOfSafety(PPLMain pPPLMain, PPLPole pPole)
        {
            // The inverse of the maximum utilization: 0.5 gives 2.0.
            return 1.0 / MaximumCapacityUtilization().cLoadPercent;
        }

        public double PoleFactorOfSafety(PPLPole pPole)
        {
            // The smaller of the vertical and bending factors governs.
            return Math.Min(PoleVerticalFactorOfSafety(null, pPole), PoleBendingFactorOfSafety(null, pPole));
        }

        #endregion

        #region Guys and anchors

        PPLPole.GuyVectorWorkingClass GuyVectorFor(PPLGuyBrace pGuy)
        {
            // No forces yet means there is no guy vector.
            if (cForces == null)
                return null;
            // Guys are matched by reference.
            foreach (PPLPole.GuyVectorWorkingClass lVector in cForces.cGuyVectors)
                if (lVector.cGuyInfo.cGuyBrace == pGuy)
                    return lVector;
            return null;
        }

        /// <summary>
        /// The guy's tension at the reported wind angle against its allowable capacity, or null
        /// when the analysis holds no working guy for it.
        /// </summary>
        public PPLGuyBrace.GuyBraceReportingSummary GetGuyBraceReportingSummary(PPLGuyBrace pGuy)
        {
            PPLPole.GuyVectorWorkingClass lVector = GuyVectorFor(pGuy);
            if (lVector == null)
                return null;
            PPLGuyBrace.GuyBraceReportingSummary lSummary = new PPLGuyBrace.GuyBraceReportingSummary(pGuy, cLAC);
            // In manual mode the tension set by the summary's constructor is kept.
            if (!lSummary.cManualMode)
                lSummary.cTensionApplied = lVector.cTensionLbs;
            lSummary.cMaxTensionApplied = lVector.cGuyInfo.cHighestObservedTensionLbs;
            lSummary.cWindAtMaxTensionApplied = lVector.cGuyInfo.cWindAtHighestObservedTensionLbs;
            lSummary.cReportingWindAngle = cLAC.cWindAngle;
            lSummary.SetReportingParameters(cLAC.GetAppliedGuyTensionOLF(), cLAC.GuySF);
            // Percent used is 100 × tension / allowable. For example, 2500 lb over 5000 lb gives
            // 50.
            lSummary.cReportingStatus = (PPLGuyBrace.GuyBraceReportingSummary.REPORTING_STATUS)cLAC.ReportingStatusForPercentUsed(100.0 * lSummary.cTensionApplied / lSummary.cAllowableCapacityLbs);
            return lSummary;
        }

        /// <summary>
        /// The anchor's load, the sum of its guys' tensions, against its allowable capacity.
        /// </summary>
        public PPLAnchor.AnchorReportingSummary GetAnchorReportingSummary(PPLAnchor pAnchor)
        {
            PPLAnchor.AnchorReportingSummary lSummary = new PPLAnchor.AnchorReportingSummary(pAnchor, cLAC);
            double lLoad = 0, lMaxLoad = 0;
            bool lHasGuys = false;
            foreach (PPLElement lChild in pAnchor.Children)
            {
                PPLPole.GuyVectorWorkingClass lVector = GuyVectorFor(lChild as PPLGuyBrace);
                // Children that are not guys, or that have no working vector, are skipped. An
                // anchor with none returns null.
                if (lVector == null)
                    continue;
                lHasGuys = true;
                lLoad += lVector.cTensionLbs;
                lMaxLoad += lVector.cGuyInfo.cHighestObservedTensionLbs;
            }
            if (!lHasGuys)
                return null;
            // Fractions of the allowable capacity; the status below uses percent.
            lSummary.cReportingCapacityUsed = lLoad / lSummary.cAllowableCapacity;
            lSummary.cReportingMaxCapacityUsed = lMaxLoad / lSummary.cAllowableCapacity;
            lSummary.cAnchorReportingStatus = (PPLAnchor.AnchorReportingSummary.REPORTING_STATUS)cLAC.ReportingStatusForPercentUsed(100.0 * lSummary.cReportingCapacityUsed);
            return lSummary;
        }

        public double PercentAllowableGuyTensionApplied()
        {
            double lWorst = 0;
            foreach (PPLPole.GuyVectorWorkingClass lVector in cForces.cGuyVectors)
            {
                PPLGuyBrace.GuyBraceReportingSummary lSummary = GetGuyBraceReportingSummary(lVector.cGuyInfo.cGuyBrace);
                lWorst = Math.Max(lWorst, 100.0 * lSummary.cTensionApplied / lSummary.cAllowableCapacityLbs);
            }
            return lWorst;
        }

        public string GuySystemStatus(STATUS_TYPE pType)
        {
            // SHORT gives the short texts for narrow cells; LONG gives the full wording.
            switch (cLAC.GetGuyStatus(this))
            {
                case LoadAnalysisConstants.GUY_STATUS.NO_GUYS: return "Unguyed";
                case LoadAnalysisConstants.GUY_STATUS.FAILED_TO_SOLVE: return "Guys Not Solved";
                case LoadAnalysisConstants.GUY_STATUS.STRUT_FAILURE: return pType == STATUS_TYPE.SHORT ? "Strut Fail" : "Guy Strut Failure";
                case LoadAnalysisConstants.GUY_STATUS.GUY_WIRES_INADEQUATE: return pType == STATUS_TYPE.SHORT ? "Guys Fail" : "Guy Wires Inadequate";
                case LoadAnalysisConstants.GUY_STATUS.GUY_WIRES_AT_CAPACITY: return pType == STATUS_TYPE.SHORT ? "Guys At Cap" : "Guy Wires at Capacity";
                case LoadAnalysisConstants.GUY_STATUS.GUY_WIRES_NEAR_CAPACITY: return pType == STATUS_TYPE.SHORT ? "Guys Near Cap" : "Guy Wires Near Capacity";
                case LoadAnalysisConstants.GUY_STATUS.ANCHORS_INADEQUATE: return pType == STATUS_TYPE.SHORT ? "Anchors Fail" : "Anchors Inadequate";
                case LoadAnalysisConstants.GUY_STATUS.ANCHORS_AT_CAPACITY: return pType == STATUS_TYPE.SHORT ? "Anchors At Cap" : "Anchors at Capacity";
                case LoadAnalysisConstants.GUY_STATUS.ANCHORS_NEAR_CAPACITY: return pType == STATUS_TYPE.SHORT ? "Anchors Near Cap" : "Anchors Near Capacity";
                default: return "Adequate";
            }
        }

        /// <summary>
        /// The worst status over the pole's anchors.
        /// </summary>
        public string AnchorStatus(STATUS_TYPE pType)
        {
            PPLAnchor.AnchorReportingSummary lWorst = null;
            foreach (PPLElement lChild in cPole.Children)
            {
                if (!(lChild is PPLAnchor))
                    continue;
                PPLAnchor.AnchorReportingSummary lSummary = GetAnchorReportingSummary(lChild as PPLAnchor);
                // Anchors without a summary are skipped. On equal use the first anchor found is
                // kept.
                if (lSummary != null && (lWorst == null || lSummary.cReportingCapacityUsed > lWorst.cReportingCapacityUsed))
                    lWorst = lSummary;
            }
            if (lWorst == null)
                return "N/A";
            return lWorst.AnchorReportingStatusString;
        }

        #endregion

        /// <summary>
        /// A table of every force at the reported wind angle, for the forces summary report.
        /// </summary>
        public void DumpForces(Section pSection, PPLPole pPole, PPLElement pElement, LoadAnalysisConstants pLAC)
        {
            // The wind angle is stored in radians and shown in degrees.
            pSection.AddParagraph(pPole.DisplayedName() + " - wind " + (pLAC.cWindAngle / LoadAnalysisConstants.DEGREES_TO_RADIANS).ToString("0.0") + " deg");
            MigraDocCore.DocumentObjectModel.Tables.Table lTable = pSection.AddTable();
            string[] lHeads = { "Element", "Height (ft)", "Wind (lbs)", "Tension (lbs)", "Vertical (lbs)", "Offset Moment (ft-lbs)", "GL Moment (ft-lbs)" };
            // Seven columns of 3.5 cm, 24.5 cm in all.
            foreach (string lHead in lHeads)
                lTable.AddColumn(Unit.FromCentimeter(3.5));
            MigraDocCore.DocumentObjectModel.Tables.Row lRow = lTable.AddRow();
            // The first row holds the headings.
            for (int i = 0; i < lHeads.Length; i++)
                lRow.Cells[i].AddParagraph(lHeads[i]);
            foreach (ForceSummary lForce in cForces.cBasicForces)
            {
                lRow = lTable.AddRow();
                PPLElement lElement = lForce.cElement as PPLElement;
                lRow.Cells[0].AddParagraph(lElement == null ? "" : lElement.DisplayedName());
                lRow.Cells[1].AddParagraph((lForce.cHeightOfForceApplicationAboveGLinInches / 12).ToString("0.00"));
                lRow.Cells[2].AddParagraph(lForce.cWindLoadComponent.ForceHorizontalMagnitude.ToString("0.0"));
                lRow.Cells[3].AddParagraph(lForce.cTensionLoadComponent.ForceHorizontalMagnitude.ToString("0.0"));
                lRow.Cells[4].AddParagraph(lForce.ForceVertical.ToString("0.0"));
                lRow.Cells[5].AddParagraph(lForce.cOffsetBendingLoadComponent.BendingMagnitude.ToString("0.0"));
                // The last column is each force's own moment at the groundline.
                lRow.Cells[6].AddParagraph(ForceMomentAtHeight(lForce, 0).ToString("0.0"));
            }
        }

        public static string ConvertToDisplayUnitString(PPLElement pElement, double pStoredValue, PPLGridModel.Attribute.DISPLAY_UNITS pDisplayUnits, string pFormatString)
        {
            // A pole is used as it is; any other element uses its pole. A null element passes a
            // null pole on.
            PPLPole lPole = pElement as PPLPole ?? (pElement == null ? null : pElement.GetPole());
            return PPLGridModel.Attribute.StoredToDisplayed(pDisplayUnits, lPole, pStoredValue).ToString(pFormatString);
        }
    }
}
