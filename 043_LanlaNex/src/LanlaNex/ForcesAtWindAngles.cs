using System;
using System.Collections.Generic;

namespace LanlaNex
{
    /// <summary>
    /// The forces on a pole (or a crossarm) built per wind angle and kept by angle, so a sweep
    /// that comes back to an angle reuses them.
    /// </summary>
    public class ForcesAtWindAngles
    {
        public class BasicForces
        {
            public double cWindAngle;
            public double cWindPressure;
            public bool cSweepHasBeenProcessed;
            public bool cFineSweep;
            public List<ForceSummary> cBasicForces = new List<ForceSummary>();
            public List<PPLPole.GuyVectorWorkingClass> cGuyVectors = new List<PPLPole.GuyVectorWorkingClass>();
            public EulerBeam cBeamWithLoadFactorsApplied;
        }

        /// <summary>
        /// Keyed by the wind angle in microradians.
        /// </summary>
        public SortedDictionary<int, BasicForces> cBasicForcesAtWindAngles = new SortedDictionary<int, BasicForces>();

        static int Key(double pWindAngle)
        {
            return (int)Math.Round(pWindAngle * 1e6);
        }

        /// <summary>
        /// The pole's forces at the wind angle (pLAC.cWindAngle must be that angle); an angle
        /// already built is returned as it is. pFineSweep marks the sweep's refinement passes.
        /// For the classic solver the
        /// pole's working guys are solved here: each guy takes its share of the groundline moment
        /// as tension, which is added to the guy's force summary.
        /// </summary>
        public BasicForces ForceListAtWindAngleAndPressure(PPLPole pPole, LoadAnalysisConstants pLAC, double pWindAngle, double pWindPressure, bool pFineSweep)
        {
            BasicForces lForces;
            if (cBasicForcesAtWindAngles.TryGetValue(Key(pWindAngle), out lForces))
                return lForces;
            lForces = new BasicForces();
            lForces.cWindAngle = pWindAngle;
            lForces.cFineSweep = pFineSweep;
            lForces.cWindPressure = pWindPressure;
            lForces.cBasicForces = pPole.ForceListAtWindAngleAndPressure(pLAC, pWindAngle, pWindPressure);

            if (pPole.GuyVectors != null && pLAC.SolverType == LoadAnalysisConstants.SOLVER.OCP)
            {
                BendingComponent lMoment = new BendingComponent();
                foreach (ForceSummary lSummary in lForces.cBasicForces)
                {
                    double lHeight = lSummary.cHeightOfForceApplicationAboveGLinInches;
                    lMoment.AddBending(lSummary.BendingAngle(lHeight), lSummary.BendingMagnitude(lHeight), 1);
                }
                foreach (PPLPole.GuyVectorWorkingClass lMaster in pPole.GuyVectors)
                {
                    PPLPole.GuyVectorWorkingClass lGuy = new PPLPole.GuyVectorWorkingClass();
                    lGuy.Copy(lMaster);
                    PPLPole.GuyVectorWorkingClass.GuyStaticInfo lInfo = lGuy.cGuyInfo;
                    if (!lInfo.cManualTension)
                        lGuy.cTensionLbs = lInfo.cGuySolver.TensionToResist(lMoment);
                    double lTension = lGuy.cTensionLbs;
                    // The guy's horizontal pull at its height takes its moment off what the next guy sees.
                    lMoment.AddBending(lInfo.cForceAngle, lInfo.HorizontalForceAtBolt(lTension) * lInfo.cForceHeightFeet, 1);
                    lGuy.cFinalForceAngle = lInfo.cForceAngle;
                    foreach (ForceSummary lSummary in lForces.cBasicForces)
                    {
                        if (lSummary.cElement != lInfo.cGuyBrace || lSummary.cIsSecondaryForce)
                            continue;
                        lSummary.cTensionLoadComponent.AddVerticalForce(lInfo.VerticalForceAtBolt(lTension), pLAC.GetAppliedGuyVerticalOLF());
                        lSummary.cTensionLoadComponent.AddHorizontalForce(lInfo.cForceAngle, lInfo.HorizontalForceAtBolt(lTension), pLAC.GetAppliedGuyTensionOLF());
                    }
                    if (lTension > lInfo.cHighestObservedTensionLbs)
                    {
                        lInfo.cHighestObservedTensionLbs = lTension;
                        lInfo.cWindAtHighestObservedTensionLbs = pWindAngle;
                    }
                    lForces.cGuyVectors.Add(lGuy);
                }
            }

            lForces.cBeamWithLoadFactorsApplied = new EulerBeam(pPole, Math.Abs(pPole.TotalLength) - Math.Abs(pPole.SettingDepth));
            foreach (ForceSummary lSummary in lForces.cBasicForces)
                lForces.cBeamWithLoadFactorsApplied.AddForce(lSummary);

            cBasicForcesAtWindAngles[Key(pWindAngle)] = lForces;
            return lForces;
        }

        /// <summary>
        /// The crossarm's forces at the wind angle, with the crossarm guys' tensions as the pole's
        /// analysis reported them.
        /// </summary>
        public BasicForces ForceListAtWindAngleAndPressure(PPLCrossArm pCrossArm, LoadAnalysisConstants pLAC, double pWindAngle, double pWindPressure, List<PPLGuyBrace> pCrossarmGuys, PoleLoadInfo pPoleLoadInfo, bool pFineSweep)
        {
            BasicForces lForces;
            if (cBasicForcesAtWindAngles.TryGetValue(Key(pWindAngle), out lForces))
                return lForces;
            lForces = new BasicForces();
            lForces.cWindAngle = pWindAngle;
            lForces.cFineSweep = pFineSweep;
            lForces.cWindPressure = pWindPressure;
            lForces.cBasicForces = pCrossArm.ForceListAtWindAngleAndPressure(pLAC, pWindAngle, pWindPressure);
            if (pCrossarmGuys != null && pPoleLoadInfo != null)
            {
                foreach (PPLGuyBrace lGuy in pCrossarmGuys)
                {
                    ForceSummary lSummary = lGuy.BuildForceSummary(pLAC, PPLElement.FORCE_SUMMARY_MODE.MAX_PRECISION);
                    PPLGuyBrace.GuyBraceReportingSummary lReport = pPoleLoadInfo.GetGuyBraceReportingSummary(lGuy);
                    if (lReport != null)
                    {
                        lSummary.cTensionLoadComponent.AddVerticalForce(lReport.CrossaArmTensionAppliedVertical, pLAC.GetAppliedGuyTensionOLF());
                        lSummary.cTensionLoadComponent.AddHorizontalForce(lGuy.GetRealWorldCoordinateA(), lReport.CrossaArmTensionAppliedHorizontal, pLAC.GetAppliedGuyTensionOLF());
                    }
                    lForces.cBasicForces.Add(lSummary);
                }
            }
            cBasicForcesAtWindAngles[Key(pWindAngle)] = lForces;
            return lForces;
        }
    }
}
