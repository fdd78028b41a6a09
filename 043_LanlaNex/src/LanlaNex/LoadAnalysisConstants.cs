global using ForceSummary = OCalcLE_Engine.ForceSummary;
global using LoadComponent = OCalcLE_Engine.LoadComponent;
global using BendingComponent = OCalcLE_Engine.BendingComponent;
global using Circle = OCalcLE_Engine.Pole.Geo.Circle;
global using RightCircularConicalFrustum = OCalcLE_Engine.Pole.Geo.RightCircularConicalFrustum;
using System;

namespace LanlaNex
{
    /// <summary>
    /// The values of one load case (PPLEnvironment) as the analysis reads them, plus the wind angle
    /// the sweep is currently working at.
    /// </summary>
    public class LoadAnalysisConstants
    {
        public const double DEGREES_TO_RADIANS = Math.PI / 180.0;

        public enum SOLVER { DISABLED, NO_SOLVER = DISABLED, OCP, FEM }
        public static class SOLVERTYPE { public const SOLVER EXHAUSTIVE = SOLVER.OCP; }
        public enum METHOD { NESC, GO95, ASCE, CSA, AS7000, NA }
        public enum GUY_STATUS { NO_GUYS, FAILED_TO_SOLVE, PROOF_TEST, GUY_WIRES_ADEQUATE, GUY_WIRES_NEAR_CAPACITY, GUY_WIRES_AT_CAPACITY, GUY_WIRES_INADEQUATE, ANCHORS_ADEQUATE, ANCHORS_NEAR_CAPACITY, ANCHORS_AT_CAPACITY, ANCHORS_INADEQUATE, STRUT_FAILURE }

        // Set from the active load case's "...CapSignal" attributes: flag over-capacity elements in the tree.
        public static bool gSpanCapacitySignal = true;
        public static bool gCrossArmCapacitySignal = true;
        public static bool gGuyCapacitySignal = true;
        public static bool gAnchorCapacitySignal = true;

        public PPLEnvironment cEnvironment;
        public SOLVER SolverType;
        public METHOD cMethod;
        public double cWindAngle;
        public double cWindPressure;
        public double cBasicWind;
        public double cIceThickness;
        public double cIceDensity;
        public bool cOverrideWind;
        public double cOverrideWindAngle;
        public bool cApply250C;
        public double cVerticalOLF;
        public double cTransverseWindOLF;
        public double cPoleCapacityThreshhold;
        public bool cApplyGO95ArmDeduction;
        public double cGO95ArmMomentDeduction;
        public double cGO95ArmVerticalDeduction;
        public bool cApplyGO95CableTensionDeduction;
        public double cGO95CableTensionDeduction;

        public LoadAnalysisConstants(PPLEnvironment pEnvironment)
        {
            cEnvironment = pEnvironment;
            switch (pEnvironment.GetValueString("Solver"))
            {
                case "Legacy": SolverType = SOLVER.OCP; break;
                case "Advanced": SolverType = SOLVER.FEM; break;
                default: SolverType = SOLVER.DISABLED; break;
            }
            switch (pEnvironment.GetValueString("Method"))
            {
                case "NESC": cMethod = METHOD.NESC; break;
                case "GO 95": cMethod = METHOD.GO95; break;
                case "ASCE": cMethod = METHOD.ASCE; break;
                case "CSA": cMethod = METHOD.CSA; break;
                case "AS/NZS 7000": cMethod = METHOD.AS7000; break;
                default: cMethod = METHOD.NA; break;
            }
            cWindPressure = pEnvironment.GetValueDouble("Horiz Wind Pres");
            cBasicWind = pEnvironment.GetValueDouble("Wind Speed");
            cIceThickness = pEnvironment.GetValueDouble("Radial Ice");
            cIceDensity = pEnvironment.GetValueDouble("Ice Density");
            cOverrideWind = pEnvironment.GetValueBoolean("Override Wind");
            cOverrideWindAngle = pEnvironment.GetValueDouble("NomWindAngle");
            cWindAngle = cOverrideWind ? cOverrideWindAngle : 0.0;
            cApply250C = cMethod == METHOD.NESC && pEnvironment.GetValueString("250 Rule").Contains("250C");
            cVerticalOLF = pEnvironment.GetValueDouble("Vertical LF");
            cTransverseWindOLF = pEnvironment.GetValueDouble("TransWind LF");
            cPoleCapacityThreshhold = pEnvironment.GetValueDouble("PoleCapacityThreshhold");
            // GO 95 deducts the cable chair (lbs) on the arm as a vertical load and as its moment
            // at the arm's lever arm of 3.5 ft; the cable allowance comes off the wire tensions.
            cApplyGO95ArmDeduction = pEnvironment.ApplyGO95CrossarmAllowance;
            cGO95ArmVerticalDeduction = cApplyGO95ArmDeduction ? pEnvironment.GetValueDouble("CrossarmAllowance") : 0.0;
            cGO95ArmMomentDeduction = cGO95ArmVerticalDeduction * 3.5;
            cApplyGO95CableTensionDeduction = pEnvironment.ApplyGO95CableAllowance;
            cGO95CableTensionDeduction = cApplyGO95CableTensionDeduction ? pEnvironment.GetValueDouble("CableAllowance") : 0.0;
            gSpanCapacitySignal = pEnvironment.GetValueBoolean("SpanCapSignal");
            gCrossArmCapacitySignal = pEnvironment.GetValueBoolean("ArmCapSignal");
            gGuyCapacitySignal = pEnvironment.GetValueBoolean("GuyCapSignal");
            gAnchorCapacitySignal = pEnvironment.GetValueBoolean("AnchorCapSignal");
        }

        public double GetAppliedVerticalOLF() { return cVerticalOLF; }
        public double GetAppliedTransverseWindOLF() { return cTransverseWindOLF; }
        public double GetAppliedWireTensionOLF() { return cEnvironment.GetValueDouble("TransTension LF"); }
        public double GetAppliedGuyVerticalOLF() { return cEnvironment.GetValueDouble("Guy Vertical LF"); }
        public double GetAppliedGuyTensionOLF() { return cEnvironment.GetValueDouble("Guy TransTension LF"); }

        public double StructureSF { get { return cEnvironment.GetValueDouble("Pole Strength Factor"); } }
        public double ManufacturedStructureSF { get { return cEnvironment.GetValueDouble("Manufactured Pole Strength Factor"); } }
        public double GuySF { get { return cEnvironment.GetValueDouble("Guy Strength Factor"); } }
        public double AnchorSF { get { return cEnvironment.GetValueDouble("Anchor Strength Factor"); } }

        /// <summary>
        /// Wood poles take the pole strength factor, manufactured (steel, concrete, composite) poles theirs.
        /// </summary>
        public double GetPoleSF(PPLPole pPole)
        {
            return (pPole is PPLWoodPole) ? StructureSF : ManufacturedStructureSF;
        }

        /// <summary>
        /// Linear analysis runs no P-Delta cycle, the single iteration one, a converged one five.
        /// </summary>
        public int PDeltaCycles
        {
            get
            {
                string lMode = cEnvironment.GetValueString("Deflection");
                if (lMode.StartsWith("1 Iteration"))
                    return 1;
                if (lMode.StartsWith("2nd Order"))
                    return 5;
                return 0;
            }
        }

        PPLPole Pole { get { return cEnvironment.Parent as PPLPole; } }

        public bool PoleIsGuyed()
        {
            PPLPole lPole = Pole;
            if (lPole == null)
                return false;
            foreach (PPLElement lAnchor in lPole.Children)
                if (lAnchor is PPLAnchor)
                    foreach (PPLElement lGuy in lAnchor.Children)
                        if (lGuy is PPLGuyBrace)
                            return true;
            return false;
        }

        /// <summary>
        /// Column end condition constant of the Euler buckling load: a guyed pole is held at the
        /// guy, a deadend guyed one is held against both directions.
        /// </summary>
        public double BucklingConstant
        {
            get
            {
                if (!PoleIsGuyed())
                    return cEnvironment.GetValueDouble("BucklingConstUnguyed");
                PPLPole lPole = Pole;
                foreach (PPLElement lAnchor in lPole.Children)
                    if (lAnchor is PPLAnchor && (lAnchor as PPLAnchor).IsSpanHeadAnchor())
                        return cEnvironment.GetValueDouble("BucklingConstGuyedDeadend");
                return cEnvironment.GetValueDouble("BucklingConstGuyed");
            }
        }

        public double ColumnEndConditionConstant { get { return BucklingConstant; } }

        /// <summary>
        /// A pole set pinned at the groundline has no moment capacity there; without guys it falls over.
        /// </summary>
        public bool Overturned(PoleLoadInfo pPoleLoadInfo)
        {
            return cEnvironment.GetValueString("Fixity") == "Pinned" && !PoleIsGuyed() && pPoleLoadInfo.GLMoment(false).cFootLbs > 0;
        }

        /// <summary>
        /// The worst status over the guys, struts and anchors of the pole at the reported wind angle.
        /// </summary>
        public GUY_STATUS GetGuyStatus(PoleLoadInfo pPoleLoadInfo)
        {
            if (!PoleIsGuyed())
                return GUY_STATUS.NO_GUYS;
            if (pPoleLoadInfo.cForces == null || pPoleLoadInfo.cForces.cGuyVectors.Count == 0)
                return GUY_STATUS.FAILED_TO_SOLVE;
            GUY_STATUS lGuys = GUY_STATUS.GUY_WIRES_ADEQUATE;
            GUY_STATUS lAnchors = GUY_STATUS.ANCHORS_ADEQUATE;
            foreach (PPLElement lElem in pPoleLoadInfo.cPole.Children)
            {
                PPLAnchor lAnchor = lElem as PPLAnchor;
                if (lAnchor == null)
                    continue;
                PPLAnchor.AnchorReportingSummary lAnchorSummary = pPoleLoadInfo.GetAnchorReportingSummary(lAnchor);
                if (lAnchorSummary != null)
                    lAnchors = (GUY_STATUS)Math.Max((int)lAnchors, (int)GUY_STATUS.ANCHORS_ADEQUATE + StatusRank((int)lAnchorSummary.cAnchorReportingStatus));
                foreach (PPLElement lChild in lAnchor.Children)
                {
                    PPLGuyBrace.GuyBraceReportingSummary lSummary = pPoleLoadInfo.GetGuyBraceReportingSummary(lChild as PPLGuyBrace);
                    if (lSummary == null)
                        continue;
                    if (lSummary.cIsSidewalkGuy && lSummary.GetTotalAppliedStrutLoadLbs(pPoleLoadInfo) >= lSummary.cAllowableStrutLoadLbs)
                        return GUY_STATUS.STRUT_FAILURE;
                    lGuys = (GUY_STATUS)Math.Max((int)lGuys, (int)GUY_STATUS.GUY_WIRES_ADEQUATE + StatusRank((int)lSummary.cReportingStatus));
                }
            }
            if (lGuys != GUY_STATUS.GUY_WIRES_ADEQUATE)
                return lGuys;
            return lAnchors;
        }

        // REPORTING_STATUS runs Adequate, AtCapacity, NearCapacity, Fail; GUY_STATUS runs adequate, near, at, inadequate.
        static int StatusRank(int pReportingStatus)
        {
            return new int[] { 0, 2, 1, 3 }[pReportingStatus];
        }

        /// <summary>
        /// Thresholds are the remaining capacity in percent: below "Guy Inadequate Thresh" fails,
        /// below "Guy At Cap Thresh" is at capacity, below "Guy Near Cap Thresh" is near it.
        /// </summary>
        public int ReportingStatusForPercentUsed(double pPercentUsed)
        {
            double lRemaining = 100.0 - pPercentUsed;
            if (lRemaining < cEnvironment.GetValueDouble("Guy Inadequate Thresh"))
                return 3;
            if (lRemaining < cEnvironment.GetValueDouble("Guy At Cap Thresh"))
                return 1;
            if (lRemaining < cEnvironment.GetValueDouble("Guy Near Cap Thresh"))
                return 2;
            return 0;
        }
    }
}
