/*
 * Collects the loads that one source places on a pole: three force components (wind, tension,
 * gravity), one bending component, and the heights where they act. Axis getters sum the three
 * force components, and NoTension variants leave tension out. Bending at a height is force ×
 * height/12 plus the stored offset bending. Combine accumulates another summary into this one in
 * place. Clone shares the wind, tension and bending objects but copies gravity and the secondary
 * summary, so changes to a shared component show in both summaries.
 */
using System;

namespace OCalcLE_Engine
{
    public class ForceSummary
    {
        /// <summary>
        /// NaN until a load source fills in the height.
        /// </summary>
        public double cHeightOfForceApplicationAboveGLinInches = double.NaN;
        public double cHeightOfActualForceAboveGLinInches = double.NaN;

        public LoadComponent cWindLoadComponent = new LoadComponent();
        public LoadComponent cTensionLoadComponent = new LoadComponent();
        public LoadComponent cGravityLoadComponent = new LoadComponent();
        public BendingComponent cOffsetBendingLoadComponent = new BendingComponent();

        public ForceSummary cSecondaryForce;
        public bool cIsSecondaryForce;

        /// <summary>
        /// The load source that built this summary, set by BuildForceSummary.
        /// </summary>
        public object cElement;

        /// <summary>
        /// Wind, tension and offset bending are shared references, while gravity is cloned and the
        /// secondary summary is cloned recursively.
        /// </summary>
        public ForceSummary Clone()
        {
            ForceSummary lSummary = new ForceSummary();
            lSummary.cElement = cElement;
            lSummary.cHeightOfForceApplicationAboveGLinInches = cHeightOfForceApplicationAboveGLinInches;
            lSummary.cHeightOfActualForceAboveGLinInches = cHeightOfActualForceAboveGLinInches;
            lSummary.cWindLoadComponent = cWindLoadComponent;
            lSummary.cGravityLoadComponent = cGravityLoadComponent.Clone();
            lSummary.cOffsetBendingLoadComponent = cOffsetBendingLoadComponent;
            lSummary.cTensionLoadComponent = cTensionLoadComponent;
            lSummary.cIsSecondaryForce = cIsSecondaryForce;
            if (cSecondaryForce != null)
                lSummary.cSecondaryForce = cSecondaryForce.Clone();
            return lSummary;
        }

        /// <summary>
        /// Adds each component of pOther into this summary's components. Heights, element and
        /// secondary summary are left untouched, and pOther must not be null.
        /// </summary>
        public void Combine(ForceSummary pOther)
        {
            cWindLoadComponent.Plus(pOther.cWindLoadComponent);
            cGravityLoadComponent.Plus(pOther.cGravityLoadComponent);
            cOffsetBendingLoadComponent.Plus(pOther.cOffsetBendingLoadComponent);
            cTensionLoadComponent.Plus(pOther.cTensionLoadComponent);
        }

        /// <summary>
        /// Sums the factored axis-A force of the wind, tension and gravity components.
        /// </summary>
        public double ForceAxisA
        {
            get { return cWindLoadComponent.cForceAxisA + cTensionLoadComponent.cForceAxisA + cGravityLoadComponent.cForceAxisA; }
        }
        public double ForceAxisANoTension
        {
            get { return cWindLoadComponent.cForceAxisA + cGravityLoadComponent.cForceAxisA; }
        }

        /// <summary>
        /// Sums each component's factor-free axis-B force, so components with different load
        /// factors are each unscaled before adding.
        /// </summary>
        public double RawForceAxisB
        {
            get { return cWindLoadComponent.RawForceAxisB + cTensionLoadComponent.RawForceAxisB + cGravityLoadComponent.RawForceAxisB; }
        }

        public double RawForceAxisA
        {
            get { return cWindLoadComponent.RawForceAxisA + cTensionLoadComponent.RawForceAxisA + cGravityLoadComponent.RawForceAxisA; }
        }

        public double ForceAxisB
        {
            get { return cWindLoadComponent.cForceAxisB + cTensionLoadComponent.cForceAxisB + cGravityLoadComponent.cForceAxisB; }
        }

        public double ForceAxisBNoTension
        {
            get { return cWindLoadComponent.cForceAxisB + cGravityLoadComponent.cForceAxisB; }
        }

        public double ForceVertical
        {
            get { return cWindLoadComponent.cForceVertical + cTensionLoadComponent.cForceVertical + cGravityLoadComponent.cForceVertical; }
        }

        /// <summary>
        /// Combines the axes into a length, for example A = 3 and B = 4 give 5.
        /// </summary>
        public double ForceHorizontalMagnitude
        {
            get { return Math.Sqrt((Math.Pow(ForceAxisA, 2)) + (Math.Pow(ForceAxisB, 2))); }
        }

        public double RawForceHorizontalMagnitude
        {
            get { return Math.Sqrt((Math.Pow(RawForceAxisA, 2)) + (Math.Pow(RawForceAxisB, 2))); }
        }

        public double ForceHorizontalAngle
        {
            get
            {
                double lAngleNeededInRadians = LoadComponent.GetVectorAngle(ForceAxisA, ForceAxisB, 0, 0);
                return lAngleNeededInRadians;
            }
        }

        public double BendingAxisA
        {
            get
            {
                return cOffsetBendingLoadComponent.cBendingLoadAxisA;
            }
        }

        public double BendingAxisB
        {
            get
            {
                return cOffsetBendingLoadComponent.cBendingLoadAxisB;
            }
        }

        /// <summary>
        /// Height in inches becomes a lever arm in feet: 10 lbs at 360 inches gives 300 ft-lbs,
        /// plus any offset bending on axis A.
        /// </summary>
        public double BendingLoadAxisA(double pHeightInInches)
        {
            return (ForceAxisA * (pHeightInInches / 12)) + cOffsetBendingLoadComponent.cBendingLoadAxisA;
        }

        public double BendingLoadAxisB(double pHeightInInches)
        {
            return (ForceAxisB * (pHeightInInches / 12)) + cOffsetBendingLoadComponent.cBendingLoadAxisB;
        }

        public double BendingLoadAxisANoTension(double pHeightInInches)
        {
            return (ForceAxisANoTension * (pHeightInInches / 12)) + cOffsetBendingLoadComponent.cBendingLoadAxisA;
        }

        public double BendingLoadAxisBNoTension(double pHeightInInches)
        {
            return (ForceAxisBNoTension * (pHeightInInches / 12)) + cOffsetBendingLoadComponent.cBendingLoadAxisB;
        }

        /// <summary>
        /// The height is ignored, because the stored torsion does not depend on where it is
        /// measured.
        /// </summary>
        public double BendingLoadVerticalTorsion(double pHeight)
        {
            return cOffsetBendingLoadComponent.GetBendingLoadVerticalTorsion();
        }

        /// <summary>
        /// Both axes are evaluated at the same height before being combined.
        /// </summary>
        public double BendingMagnitude(double pHeight)
        {
            double lMagnitude = Math.Sqrt((Math.Pow(BendingLoadAxisA(pHeight), 2)) + (Math.Pow(BendingLoadAxisB(pHeight), 2)));
            return lMagnitude;
        }

        public double BendingAngle(double pHeight)
        {
            double lAngleNeededInRadians = LoadComponent.GetVectorAngle(BendingLoadAxisA(pHeight), BendingLoadAxisB(pHeight), 0, 0);
            return lAngleNeededInRadians;
        }

        public double BendingMagnitudeNoTension(double pHeight)
        {
            double lMagnitude = Math.Sqrt((Math.Pow(BendingLoadAxisANoTension(pHeight), 2)) + (Math.Pow(BendingLoadAxisBNoTension(pHeight), 2)));
            return lMagnitude;
        }

        public double BendingAngleNoTension(double pHeight)
        {
            double lAngleNeededInRadians = LoadComponent.GetVectorAngle(BendingLoadAxisANoTension(pHeight), BendingLoadAxisBNoTension(pHeight), 0, 0);
            return lAngleNeededInRadians;
        }

        public double Torque
        {
            get
            {
                return cOffsetBendingLoadComponent.GetBendingLoadVerticalTorsion();
            }
        }
    }
}
