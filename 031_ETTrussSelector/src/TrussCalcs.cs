using System;
using System.Collections.Generic;
using LanlaNex;

namespace ET_Truss_Selector
{
    /// <summary>
    /// The sizing values of an ET-Truss restoration for the calculated wood pole, named after the
    /// cells of the selection sheet they stand for (C19 ... C84). Moments are in ft-lbs at the
    /// groundline, as the pole's load info gives them. The form lists the public properties by
    /// reflection, so only the sheet values are properties.
    /// </summary>
    public class TrussCalcs
    {
        /// <summary>
        /// One ET-Truss size: inside widths in inches at the groundline end, taper in inches per
        /// foot of length, moments in ft-lbs, moment of inertia in in^4.
        /// </summary>
        public class Truss
        {
            internal TrussCalcs cCalcs;
            public string Size { get; set; }
            public double BaseGLInsideWidth { get; set; }
            public double TopGLInsideWidth { get; set; }
            public double Taper { get; set; }
            public int MaxLengthFt { get; set; }
            public double WorkingMoment { get; set; }
            public double UltimateCapacity { get; set; }
            public double MOI { get; set; }

            /// <summary>
            /// Share of the truss's groundline capacity it adds at a height (inches above
            /// groundline): all of it at the groundline, falling straight to none at the truss top.
            /// </summary>
            public double CapacityPercentAtHeight(double pHeightInches)
            {
                double lTopInches = cCalcs.cLengthFt * 12.0;
                if (lTopInches <= 0)
                {
                    return 0;
                }
                return Math.Max(0, Math.Min(1, 1 - pHeightInches / lTopInches));
            }
        }

        /// <summary>
        /// The ET-Truss sizes offered, smallest first (FindTruss keeps the first that passes). The
        /// maker's table of sizes and ratings stands in no file of the first commit and is not made
        /// up here, so the list is empty until it is supplied: the form then offers "None" only.
        /// </summary>
        public List<Truss> cTrusses = new List<Truss>();
        /// <summary>
        /// The truss the form has picked; "None" (no capacity) until it picks one.
        /// </summary>
        public Truss cSelectedTruss;

        private PPLMain cPPLMain;
        private PPLWoodPole cPole;
        private ET_Truss_Selector cForm;

        public TrussCalcs(PPLMain pPPLMain, PPLWoodPole pPole, ET_Truss_Selector pForm)
        {
            cPPLMain = pPPLMain;
            cPole = pPole;
            cForm = pForm;
            foreach (Truss lTruss in cTrusses)
            {
                lTruss.cCalcs = this;
            }
            cSelectedTruss = new Truss() { cCalcs = this, Size = "None" };
        }

        /// <summary>
        /// Truss length in whole feet.
        /// </summary>
        public int cLengthFt { get; set; }

        public int cNumTrusses_C19
        {
            get { return (int)cForm.trussCount.Value; }
        }

        public double cBoleBendingMomentCapacityAtGL_C29
        {
            get { return cPPLMain.CurrentPoleLoadInfo.BendingMomentCapacityAtHeight(0); }
        }

        public double cMomentAppliedAtGL_C31
        {
            get { return cPPLMain.CurrentPoleLoadInfo.PoleBendingMomentAtHeight(0).BendingMagnitude; }
        }

        /// <summary>
        /// The groundline moment the pole cannot carry itself, for all trusses together.
        /// </summary>
        public double cMinTrussWorkingCapacityRequired_C39
        {
            get { return cMomentAppliedAtGL_C31 - cBoleBendingMomentCapacityAtGL_C29; }
        }

        /// <summary>
        /// Working capacity is the ultimate one times the pole strength factor.
        /// </summary>
        public double cMinTrussUltimateCapacityRequired_C40
        {
            get { return cMinTrussWorkingCapacityRequired_C39 / cPPLMain.CurrentPoleLoadInfo.cLAC.StructureSF; }
        }

        /// <summary>
        /// Flexural rigidity E*I of the pole at the groundline, lb-in^2 (I of a solid round
        /// section, pi r^4 / 4).
        /// </summary>
        public double cPoleRigidity_C43
        {
            get { return cPole.ModulusOfElasticity * Math.PI * Math.Pow(cPole.RadiusGL, 4) / 4.0; }
        }

        /// <summary>
        /// Strength factor times modulus of rupture times the section modulus pi r^3 / 4 at the
        /// groundline, over 12: the form works the same value out for an effective pole class.
        /// </summary>
        public double cMinimumTotalTrussMomentOfInertiaRequired_C45
        {
            get
            {
                PoleLoadInfo lPoleLoadInfo = cPPLMain.CurrentPoleLoadInfo;
                return lPoleLoadInfo.cLAC.StructureSF * (lPoleLoadInfo.GetAppliedModulusOfRuptureAtHeight(0) / 12) * Math.PI * Math.Pow(cPole.RadiusGL, 3) / 4;
            }
        }

        /// <summary>
        /// The pole's groundline capacity plus the working moment of each truss.
        /// </summary>
        public double cStructureMaxRatedCapacity_C84
        {
            get { return cBoleBendingMomentCapacityAtGL_C29 + cNumTrusses_C19 * cSelectedTruss.WorkingMoment; }
        }
    }
}
