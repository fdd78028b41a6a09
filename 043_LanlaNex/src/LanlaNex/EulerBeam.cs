using System;
using System.Collections.Generic;

namespace LanlaNex
{
    /// <summary>
    /// The pole above the groundline as a cantilever fixed at the groundline (Euler-Bernoulli):
    /// nodes every 12 in, point loads and moments on the two horizontal axes, deflection from the
    /// curvature M/EI integrated twice upwards from a zero slope and deflection at the groundline.
    /// Forces in lbs, moments given in ft-lbs, lengths and deflections in inches.
    /// </summary>
    public class EulerBeam
    {
        /// <summary>
        /// Upper bound of the iterations a guy solve may take (set per pole before the sweep).
        /// </summary>
        public static int cDeadmanLimit = 400;

        public class Node
        {
            public double cHeightAboveGLinInches;
            public double cDeflectionA;
            public double cDeflectionB;
            public double cSavedDeflectionA;
            public double cSavedDeflectionB;

            public double MagnitudeOfDeflection { get { return Math.Sqrt(cDeflectionA * cDeflectionA + cDeflectionB * cDeflectionB); } }
            public double AngleOfDeflection { get { return LoadComponent.GetVectorAngle(cDeflectionA, cDeflectionB, 0, 0); } }
            public double MagnitudeOfDeflectionComparedToSaved { get { return Math.Sqrt(Math.Pow(cDeflectionA - cSavedDeflectionA, 2) + Math.Pow(cDeflectionB - cSavedDeflectionB, 2)); } }
            public double AngleOfDeflectionComparedToSaved { get { return LoadComponent.GetVectorAngle(cDeflectionA - cSavedDeflectionA, cDeflectionB - cSavedDeflectionB, 0, 0); } }
        }

        /// <summary>
        /// Tension solver of one guy for the classic (non-FEM) solver: the guy takes the part of
        /// the groundline moment that pushes the pole away from its anchor.
        /// </summary>
        public class Guy
        {
            public PPLPole.GuyVectorWorkingClass.GuyStaticInfo cGuyInfo;

            public Guy(PPLPole.GuyVectorWorkingClass.GuyStaticInfo pGuyInfo)
            {
                cGuyInfo = pGuyInfo;
            }

            /// <summary>
            /// Tension (lbs) whose horizontal part at the guy height cancels the component of the
            /// moment (ft-lbs) pointing away from the anchor; 0 when the moment leans towards it.
            /// </summary>
            public double TensionToResist(BendingComponent pMoment)
            {
                double lAway = -pMoment.RelativeMagnitude(cGuyInfo.cForceAngle);
                if (lAway <= 0 || cGuyInfo.cForceHeightFeet <= 0)
                    return 0;
                double lHorizontal = lAway / cGuyInfo.cForceHeightFeet;
                return lHorizontal / Math.Max(Math.Abs(Math.Sin(cGuyInfo.cTensionAngle)), 0.01);
            }
        }

        struct Load
        {
            public double cHeight, cForceA, cForceB, cMomentA, cMomentB;
        }

        List<Load> cLoads = new List<Load>();
        List<Node> cNodes = new List<Node>();
        PPLPole cPole;
        bool cSolved;
        // Moment loads wait for the next Save (a delayed beam): a P-Delta cycle reads the
        // deflections its cycle started from, not those its own moments make.
        bool cDelayed;

        public EulerBeam(PPLPole pPole, double pHeightAboveGLinInches)
        {
            cPole = pPole;
            for (double h = 0; h < pHeightAboveGLinInches; h += 12.0)
                cNodes.Add(new Node() { cHeightAboveGLinInches = h });
            cNodes.Add(new Node() { cHeightAboveGLinInches = pHeightAboveGLinInches });
        }

        public List<Node> Nodes
        {
            get
            {
                if (cDelayed)
                    Save();
                Solve();
                return cNodes;
            }
        }

        public void AddForce(ForceSummary pForce)
        {
            cLoads.Add(new Load() { cHeight = pForce.cHeightOfForceApplicationAboveGLinInches, cForceA = pForce.ForceAxisA, cForceB = pForce.ForceAxisB, cMomentA = pForce.BendingAxisA, cMomentB = pForce.BendingAxisB });
            cSolved = false;
        }

        public void AddMomentLoad(double pAngle, double pMomentFtLbs, double pHeightAboveGLinInches)
        {
            BendingComponent lMoment = new BendingComponent();
            lMoment.SetBending(pAngle, pMomentFtLbs, 1);
            cLoads.Add(new Load() { cHeight = pHeightAboveGLinInches, cMomentA = lMoment.cBendingLoadAxisA, cMomentB = lMoment.cBendingLoadAxisB });
            cDelayed = true;
        }

        /// <summary>
        /// Keeps the present deflections, then solves with the moments added since: the
        /// ...ComparedToSaved values are what those moments added.
        /// </summary>
        public void Save()
        {
            Solve();
            foreach (Node lNode in cNodes)
            {
                lNode.cSavedDeflectionA = lNode.cDeflectionA;
                lNode.cSavedDeflectionB = lNode.cDeflectionB;
            }
            cDelayed = false;
            cSolved = false;
            Solve();
        }

        /// <summary>
        /// The node nearest the height, clamped to the beam.
        /// </summary>
        public Node GetNode(double pHeightAboveGLinInches)
        {
            Solve();
            Node lBest = cNodes[0];
            foreach (Node lNode in cNodes)
                if (Math.Abs(lNode.cHeightAboveGLinInches - pHeightAboveGLinInches) < Math.Abs(lBest.cHeightAboveGLinInches - pHeightAboveGLinInches))
                    lBest = lNode;
            return lBest;
        }

        void Solve()
        {
            if (cSolved)
                return;
            cSolved = true;
            double lSlopeA = 0, lSlopeB = 0, lDefA = 0, lDefB = 0;
            double lPrevKA = 0, lPrevKB = 0;
            for (int i = 0; i < cNodes.Count; i++)
            {
                double z = cNodes[i].cHeightAboveGLinInches;
                double lMA = 0, lMB = 0;
                foreach (Load lLoad in cLoads)
                {
                    if (lLoad.cHeight <= z)
                        continue;
                    lMA += lLoad.cForceA * (lLoad.cHeight - z) + lLoad.cMomentA * 12.0;
                    lMB += lLoad.cForceB * (lLoad.cHeight - z) + lLoad.cMomentB * 12.0;
                }
                double lRadius = cPole.RadiusAtHeight(z);
                double lEI = cPole.ModulusOfElasticity * Math.PI * Math.Pow(lRadius, 4) / 4.0;
                double lKA = lMA / lEI, lKB = lMB / lEI;
                if (i > 0)
                {
                    double dz = z - cNodes[i - 1].cHeightAboveGLinInches;
                    double lNewSlopeA = lSlopeA + (lPrevKA + lKA) / 2.0 * dz;
                    double lNewSlopeB = lSlopeB + (lPrevKB + lKB) / 2.0 * dz;
                    lDefA += (lSlopeA + lNewSlopeA) / 2.0 * dz;
                    lDefB += (lSlopeB + lNewSlopeB) / 2.0 * dz;
                    lSlopeA = lNewSlopeA;
                    lSlopeB = lNewSlopeB;
                }
                cNodes[i].cDeflectionA = lDefA;
                cNodes[i].cDeflectionB = lDefB;
                lPrevKA = lKA;
                lPrevKB = lKB;
            }
        }
    }
}
