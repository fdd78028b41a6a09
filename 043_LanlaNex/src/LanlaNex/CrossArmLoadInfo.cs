/*
 * Measures how heavily one crossarm is loaded. CrossArmLoadAtPole folds a list of force summaries
 * into forces at the pole connection and bending moments along the arm. PercentOfArmCapacity and
 * PercentOfAllowableConnectionLoad compare that load with the arm's bending and connection
 * capacities by the arm's analysis method, and PercentOfTotalCapacity keeps the larger of the two.
 * Capacities come from the crossarm's own values and from the environment in cLAC. The worst angle
 * and percent fields are saved and restored as a pair through a stack, so pushes and pops must
 * match.
 */
using System;
using System.Collections.Generic;

namespace LanlaNex
{
    /// <summary>
    /// The load analysis of one crossarm: the loads its attachments put on the arm at the pole
    /// connection, its capacities, and the worst wind angle of its sweep. The arm is mounted on
    /// the pole face that points to its CoordinateA: "longitudinal" is along that direction (a
    /// pull off the pole face is positive), "transverse" is along the arm. Moments in ft-lbs.
    /// </summary>
    public class CrossArmLoadInfo
    {
        public enum ANALYSIS_METHOD { Simplified, Redline, ThreeD_Redline }

        public class CrossArmLoad
        {
            public double cVerticalMomentInArm;
            public double cLongitudinalMomentInArm;
            public double cCompressionInArm;
            public double cVerticalForceAtConnection;
            public double cTransverseForceAtConnection;
            public double cLongitudinalForceAtConnection;
        }

        public PPLCrossArm cCrossArm;
        public LoadAnalysisConstants cLAC;
        public ForcesAtWindAngles.BasicForces cForces;
        public ForcesAtWindAngles cForcesAtWindAngles;
        /// <summary>
        /// Both stay NaN until something assigns a result.
        /// </summary>
        public double worstAngle_CrossArmAnalysis = double.NaN;
        public double worstPercentCapacity_CrossArmAnalysis = double.NaN;
        public int IterationsToConverge;
        /// <summary>
        /// Each entry is a pair: the worst angle, then the worst percent.
        /// </summary>
        Stack<double[]> cPushed = new Stack<double[]>();

        public CrossArmLoadInfo(LoadAnalysisConstants pLAC, PPLCrossArm pCrossArm)
        {
            cLAC = pLAC;
            cCrossArm = pCrossArm;
        }

        /// <summary>
        /// Unlike the first constructor, which leaves cForces null, this one also takes the pole's
        /// basic forces.
        /// </summary>
        public CrossArmLoadInfo(PoleLoadInfo pPoleLoadInfo, PPLCrossArm pCrossArm) : this(pPoleLoadInfo.cLAC, pCrossArm)
        {
            cForces = pPoleLoadInfo.cForces;
        }

        /// <summary>
        /// "Superposition" maps to Simplified and "Worst Axis" to ThreeD_Redline; any other value,
        /// empty included, falls to Redline.
        /// </summary>
        public ANALYSIS_METHOD AnalysisMethod
        {
            get
            {
                switch (cCrossArm.GetValueString("Analysis Method"))
                {
                    case "Superposition": return ANALYSIS_METHOD.Simplified;
                    case "Worst Axis": return ANALYSIS_METHOD.ThreeD_Redline;
                    default: return ANALYSIS_METHOD.Redline;
                }
            }
        }

        /// <summary>
        /// The arm's own StrengthFactor wins only when OverrideStrength is set.
        /// </summary>
        public double CrossarmSF
        {
            get
            {
                if (cCrossArm.GetValueBoolean("OverrideStrength"))
                    return cCrossArm.GetValueDouble("StrengthFactor");
                return cLAC.cEnvironment.GetValueDouble("Crossarm Strength Factor");
            }
        }

        public double StressCapacityUnfactored { get { return cCrossArm.GetValueDouble("Modulus of Rupture"); } }
        public double AreaOfCrossarmSection { get { return cCrossArm.DepthInInches * cCrossArm.HeightInInches; } }
        /// <summary>
        /// b·h²/6 about each axis; a 3.5 in deep, 4.5 in high arm gives 3.5·20.25/6 ≈ 11.81 in³
        /// vertically and an area of 15.75 in².
        /// </summary>
        public double SectionModulusVertical { get { return cCrossArm.DepthInInches * Math.Pow(cCrossArm.HeightInInches, 2) / 6.0; } }
        public double SectionModulusHorizontal { get { return cCrossArm.HeightInInches * Math.Pow(cCrossArm.DepthInInches, 2) / 6.0; } }

        bool Manual { get { return cCrossArm.GetValueString("Analysis Mode") == "Manual"; } }

        /// <summary>
        /// In Manual mode the entered allowable moment is used as is; otherwise stress × factor ×
        /// section modulus gives in-lbs, and /12 turns that into ft-lbs, e.g. 7400 · 0.5 · 11.81 /
        /// 12 ≈ 3642.
        /// </summary>
        public double VerticalBendingMomentCapacity
        {
            get { return Manual ? cCrossArm.GetValueDouble("AllowableMomentVertical") : StressCapacityUnfactored * CrossarmSF * SectionModulusVertical / 12.0; }
        }

        public double LongitudinalBendingMomentCapacity
        {
            get { return Manual ? cCrossArm.GetValueDouble("AllowableMomentLongitudinal") : StressCapacityUnfactored * CrossarmSF * SectionModulusHorizontal / 12.0; }
        }

        public double AllowableLoadTransverse { get { return cCrossArm.GetValueDouble("AllowableLoadTransverse"); } }
        public double AllowableLoadLongitudinal { get { return cCrossArm.GetValueDouble("AllowableLoadLongitudinal"); } }
        /// <summary>
        /// An allowable load of 0.01 or less counts as absent: it shows "N/A", and the connection
        /// check then returns 0.
        /// </summary>
        public string AllowableLoadTransverseString { get { return AllowableLoadTransverse > 0.01 ? AllowableLoadTransverse.ToString("0.0") : "N/A"; } }
        public string AllowableLoadLongitudinalString { get { return AllowableLoadLongitudinal > 0.01 ? AllowableLoadLongitudinal.ToString("0.0") : "N/A"; } }

        /// <summary>
        /// Sums the forces at the connection and the moments they make along the arm; each
        /// attachment's lever arm is the offset along the arm (CoordinateX) of what it hangs from
        /// on the arm (a span that of its insulator), a crossarm guy's its lateral offset; the arm's
        /// own forces act at the pole.
        /// </summary>
        public CrossArmLoad CrossArmLoadAtPole(PPLCrossArm pCrossArm, List<ForceSummary> pForces)
        {
            CrossArmLoad lLoad = new CrossArmLoad();
            // The direction the arm's face points, which the longitudinal and transverse
            // components below are measured against.
            double lFace = pCrossArm.GetRealWorldCoordinateA();
            // Each side of the pole is its own cantilever: the arm's moment is the larger side's.
            double[] lVerticalMoment = new double[2], lLongitudinalMoment = new double[2];
            foreach (ForceSummary lForce in pForces)
            {
                PPLElement lElement = lForce.cElement as PPLElement;
                // A guy brace starts from its lateral offset. Walking up the parents replaces it
                // with the CoordinateX of the ancestor that hangs directly from this arm, and the
                // walk stops at the arm or a null parent. The arm's own forces keep offset 0.
                double lOffset = lElement is PPLGuyBrace ? (lElement as PPLGuyBrace).LateralOffset() : 0;
                for (PPLElement lOnArm = lElement; lOnArm != null && lOnArm != pCrossArm; lOnArm = lOnArm.Parent)
                    if (lOnArm.Parent == pCrossArm)
                        lOffset = lOnArm.CoordinateX;
                OCalcLE_Engine.LoadComponent lHorizontal = new OCalcLE_Engine.LoadComponent();
                lHorizontal.Plus(lForce);
                // The horizontal force is projected on the face direction and on the direction 90°
                // from it, along the arm.
                double lLongitudinal = lHorizontal.RelativeMagnitude(lFace);
                double lTransverse = lHorizontal.RelativeMagnitude(lFace + Math.PI / 2.0);
                lLoad.cVerticalForceAtConnection += lForce.ForceVertical;
                lLoad.cLongitudinalForceAtConnection += lLongitudinal;
                lLoad.cTransverseForceAtConnection += lTransverse;
                // Offset 0 goes to side 1 but adds no moment, and Math.Sign(0) adds no
                // compression.
                int lSide = lOffset < 0 ? 0 : 1;
                // For example, 500 lbs down at an offset of -36 in adds 1500 ft-lbs to side 0.
                lVerticalMoment[lSide] += lForce.ForceVertical * Math.Abs(lOffset) / 12.0;
                lLongitudinalMoment[lSide] += lLongitudinal * Math.Abs(lOffset) / 12.0;
                // A pull along the arm towards the pole compresses the arm.
                lLoad.cCompressionInArm += -Math.Sign(lOffset) * lTransverse;
            }
            // The sign of the chosen side is kept; on a tie side 1 is taken.
            lLoad.cVerticalMomentInArm = Math.Abs(lVerticalMoment[0]) > Math.Abs(lVerticalMoment[1]) ? lVerticalMoment[0] : lVerticalMoment[1];
            lLoad.cLongitudinalMomentInArm = Math.Abs(lLongitudinalMoment[0]) > Math.Abs(lLongitudinalMoment[1]) ? lLongitudinalMoment[0] : lLongitudinalMoment[1];
            return lLoad;
        }

        public double PercentOfArmCapacity(CrossArmLoad pLoad)
        {
            // Each ratio is 1.0 exactly at capacity.
            double lVertical = Math.Abs(pLoad.cVerticalMomentInArm) / VerticalBendingMomentCapacity;
            double lLongitudinal = Math.Abs(pLoad.cLongitudinalMomentInArm) / LongitudinalBendingMomentCapacity;
            switch (AnalysisMethod)
            {
                // Superposition adds the bending stresses (moment × 12 / section modulus) and the
                // axial stress. Negative compression, that is tension, lowers the total. The sum
                // is divided by the factored rupture stress.
                case ANALYSIS_METHOD.Simplified:
                    double lStress = Math.Abs(pLoad.cVerticalMomentInArm) * 12 / SectionModulusVertical + Math.Abs(pLoad.cLongitudinalMomentInArm) * 12 / SectionModulusHorizontal + pLoad.cCompressionInArm / AreaOfCrossarmSection;
                    return lStress / (StressCapacityUnfactored * CrossarmSF);
                // For vertical 0.4 and longitudinal 0.3, this method gives 0.4, while Redline
                // gives 0.7.
                case ANALYSIS_METHOD.ThreeD_Redline:
                    return Math.Max(lVertical, lLongitudinal);
                default:
                    return lVertical + lLongitudinal;
            }
        }

        /// <summary>
        /// The connection against its allowable shear and pull-off loads; none when the arm has no
        /// allowable connection loads.
        /// </summary>
        public double PercentOfAllowableConnectionLoad(CrossArmLoad pLoad)
        {
            if (AllowableLoadTransverse <= 0.01 || AllowableLoadLongitudinal <= 0.01)
                return 0;
            // Here vertical and transverse forces are each charged against the transverse
            // allowable, and all three absolute ratios are summed.
            if (AnalysisMethod == ANALYSIS_METHOD.ThreeD_Redline)
                return Math.Abs(pLoad.cVerticalForceAtConnection) / AllowableLoadTransverse + Math.Abs(pLoad.cLongitudinalForceAtConnection) / AllowableLoadLongitudinal + Math.Abs(pLoad.cTransverseForceAtConnection) / AllowableLoadTransverse;
            // Otherwise transverse and vertical combine as a vector. Longitudinal is added only
            // when it pulls off the face and Count is below 2: with 300 and 400 against 1000, then
            // 200 against 800, the result is 0.5 + 0.25 = 0.75.
            double lPercent = Math.Sqrt(Math.Pow(pLoad.cTransverseForceAtConnection, 2) + Math.Pow(pLoad.cVerticalForceAtConnection, 2)) / AllowableLoadTransverse;
            if (pLoad.cLongitudinalForceAtConnection > 0 && cCrossArm.GetValueInt("Count") < 2)
                lPercent += pLoad.cLongitudinalForceAtConnection / AllowableLoadLongitudinal;
            return lPercent;
        }

        public double PercentOfTotalCapacity(CrossArmLoad pLoad)
        {
            return Math.Max(PercentOfArmCapacity(pLoad), PercentOfAllowableConnectionLoad(pLoad));
        }

        /// <summary>
        /// Saves the current worst angle and percent so that a trial analysis can overwrite them
        /// and be undone.
        /// </summary>
        public void PushCurrentStresses()
        {
            cPushed.Push(new double[] { worstAngle_CrossArmAnalysis, worstPercentCapacity_CrossArmAnalysis });
        }

        public void PopCurrentStresses()
        {
            // Stack.Pop throws InvalidOperationException when nothing was pushed.
            double[] v = cPushed.Pop();
            worstAngle_CrossArmAnalysis = v[0];
            worstPercentCapacity_CrossArmAnalysis = v[1];
        }
    }
}
