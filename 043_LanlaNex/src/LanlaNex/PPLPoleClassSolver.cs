/*
 * Picks a replacement wood pole from a set of candidates by estimating how heavily each one would
 * be loaded under the current pole's load analysis. The constructor turns the PPLPole objects into
 * SolverPoleData snapshots, stores the PoleLoadInfo and runs Solve at once, so SolutionPoleData is
 * ready when construction returns. Solve reads the stress and threshold from the load info.
 * SolveMinimumRequired then scales the current capacity to each candidate through RelativeCapacity
 * and keeps the best fit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LanlaNex
{
    #region Primary Classes

    public class PPLPoleClassSolver
    {
        #region Private Member Data

        PoleLoadInfo cCurrentPLI = null;

        #endregion

        #region Constructors

        /// <summary>
        /// CurrentPoleData and cCurrentPLI must both be set before Solve, which reads them. The
        /// list overload drops non-wood candidates, but the current pole is wrapped without that
        /// check.
        /// </summary>
        public PPLPoleClassSolver(List<PPLPole> candidatePoles, PPLPole currentPole, PoleLoadInfo currentPLI)
        {
            CandidatePoleData = GetPoleData(candidatePoles);
            CurrentPoleData = GetPoleData(currentPole);
            cCurrentPLI = currentPLI;

            Solve();
        }

        #endregion

        #region Class SolverPoleData

        public class SolverPoleData
        {
            public SolverPoleData(PPLPole pPole)
            {
                PPLPole = pPole;
                Mor = pPole.GetValueDouble("Modulus of Rupture");
                PoleClass = pPole.GetValueString("Class");
                SixFtCircum = pPole.GetValueDouble("Circum6ft");
                // Circumference from the tip radius, 2πr, so a 4 in radius gives about 25.13 in.
                TipCircum = 2 * Math.PI * pPole.RadiusAtTipInInches;
            }

            #region Public Properties

            public PPLPole PPLPole { get; set; }
            public string PoleClass { get; set; }
            public double Mor { get; set; }
            public double SixFtCircum { get; set; }
            public double TipCircum { get; set; }

            #endregion
        }
        #endregion

        #region Public Properties
        public List<SolverPoleData> CandidatePoleData { get; private set; }
        public SolverPoleData CurrentPoleData { get; private set; }
        public SolverPoleData SolutionPoleData { get; private set; }

        /// <summary>
        /// Capacity of the pole from a bending-moment sense only
        /// from 6 feet above ground to tip.
        /// </summary>
        private double CurrentCapacity
        {
            get
            {
                if (cCurrentPLI == null)
                    return 0.0;

                return cCurrentPLI.BendingMomentCapacityAtHeight(cCurrentPLI.cBuryDepthInInches);
            }
        }

        /// <summary>
        /// Capacity percentage used of the pole from a bending-moment sense only
        /// from 6 feet above ground to tip.
        /// </summary>
        private double CurrentCapacityUsed
        {
            get
            {
                if (cCurrentPLI == null)
                    return 0.0;

                // The fraction is scaled to a percentage, so 0.85 becomes 85.
                return 100.0 * cCurrentPLI.GroundlineBendingMomentCapacityUtilization().cLoadPercent;
            }
        }
        #endregion


        #region Public Methods
        /// <summary>
        /// Other pole types are skipped, so a list with no wood poles comes back empty and
        /// SolveMinimumRequired returns null.
        /// </summary>
        private List<SolverPoleData> GetPoleData(List<PPLPole> pplPoleList)
        {
            List<SolverPoleData> lPoleDataList = new List<SolverPoleData>();

            foreach (PPLPole item in pplPoleList)
            {
                if ((item is PPLWoodPole))
                   lPoleDataList.Add(GetPoleData(item));
            }

            return lPoleDataList;
        }

        private SolverPoleData GetPoleData(PPLPole pplPole)
        {
            return new SolverPoleData(pplPole);
        }

        /// <summary>
        /// Only candidates whose Species, Species Code and PoleMfgLength equal the current pole's
        /// are considered, with length compared as doubles using ==. Among them, the highest
        /// utilization still at or below threshold wins, which is the smallest capacity that
        /// passes. Example: a moment of 800 against capacities 1000, 1200 and 2000 gives 80, 66.7
        /// and 40, and with a threshold of 100 the first is chosen.
        /// </summary>
        private SolverPoleData SolveMinimumRequired(List<SolverPoleData> candidates, double bendingMoment, double threshold)
        {
            if (candidates.Count == 0)
                return null;

            List<SolverPoleData> matchingSCLL = new List<SolverPoleData>();
            foreach (SolverPoleData item in candidates)
            {
                if (item.PPLPole.GetValueString("Species") == CurrentPoleData.PPLPole.GetValueString("Species") &&
                    item.PPLPole.GetValueString("Species Code") == CurrentPoleData.PPLPole.GetValueString("Species Code") &&
                    item.PPLPole.GetValueDouble("PoleMfgLength") == CurrentPoleData.PPLPole.GetValueDouble("PoleMfgLength"))
                    matchingSCLL.Add(item);

            }

            SolverPoleData lSolution = null;
            double lMaximumUtilization = 0;
            foreach (SolverPoleData item in matchingSCLL)
            {
                double lModifiedCapacity = RelativeCapacity(CurrentPoleData.SixFtCircum, CurrentPoleData.Mor, item.SixFtCircum, item.Mor);
                double lUtilizationAfterSolve = (100 * bendingMoment) / lModifiedCapacity;

                // Because the maximum starts at 0 and the test is strict, a zero utilization never
                // selects anything and ties keep the first candidate seen. A zero capacity yields
                // infinity or NaN, which fails these tests.
                if ((lUtilizationAfterSolve > lMaximumUtilization) &&
                    (lUtilizationAfterSolve <= threshold))
                {
                    lSolution = item;
                    lMaximumUtilization = (100 * bendingMoment) / lModifiedCapacity;
                }
            }

            return lSolution;

        }

        private void Solve()
        {
            // With no load info or no cLAC, both values stay 0, so no candidate can pass and
            // SolutionPoleData ends up null.
            double lTargetUtilizationThreashold = 0.0;
            double lBendingMoment = 0.0;
            if (cCurrentPLI == null ||
                cCurrentPLI.cLAC == null)
            {
                lTargetUtilizationThreashold = 0.0;
                lBendingMoment = 0.0;
            }
            else
            {
                lTargetUtilizationThreashold = cCurrentPLI.cLAC.cPoleCapacityThreshhold;
                // The threshold is compared with 100 × stress / capacity, so it is read on a
                // percent scale.
                lBendingMoment = cCurrentPLI.TotalStressPsi(cCurrentPLI.cForces.cBasicForces, cCurrentPLI.HeightOfMaximumCapacityUtilizationAboveGLinInches());
            }

            SolutionPoleData = SolveMinimumRequired(CandidatePoleData, lBendingMoment, lTargetUtilizationThreashold);
        }

        /// <summary>
        /// The current total stress capacity at the height of maximum utilization is scaled by the
        /// cube of the circumference ratio and by the Mor ratio, since a round section's section
        /// modulus grows with the cube of its size. For example, 30 in against 33 in at equal Mor
        /// gives 1.1³ = 1.331 times the capacity.
        /// </summary>
        public double RelativeCapacity(double current6ftCircum, double currentMor, double compare6ftCircum, double compareMor)
        {
            if (cCurrentPLI == null)
                return 0.0;

            double lAtHeightInInches = cCurrentPLI.MaximumCapacityUtilization().cLoadHeight;
            return cCurrentPLI.TotalStressCapacityAtHeight(lAtHeightInInches) * Math.Pow(compare6ftCircum / current6ftCircum, 3) * (compareMor / currentMor);
        }

        #endregion
    }
    #endregion
}
