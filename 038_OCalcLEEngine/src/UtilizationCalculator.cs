/*
 * Computes the groundline bending utilization of a pole under a load case. It gathers the pole's
 * wind bands and each load source's force summary, turns them into bending moments about the
 * groundline, and compares the worst one with the pole's capacity.
 * GetMaxGroundlineCapacityUtilization sweeps the wind direction on the shared load case and
 * records the largest moment and its angle in public fields. PoleRule250C_MaxWindSpeedMPH instead
 * projects each force onto the current wind direction, converts the forces to groundline stresses,
 * and scales the wind pressure until the wind stress uses the capacity left over. Everything reads
 * the inherited cPole, cLoadCase, cGuyGroups and cLoadSources.
 */
#region Using Directives

#endregion





using System;
using System.Collections.Generic;


namespace OCalcLE_Engine
{

    public class UtilizationCalculator : Analysis
    {
        /// <summary>
        /// FSR reduction is considered only for poles at least this long.
        /// </summary>
        const double FsrMinimumLengthInInches = 720;

        /// <summary>
        /// Results of the last GetMaxGroundlineCapacityUtilization run, NaN until it has run.
        /// </summary>
        public double cMomentCapacity = double.NaN;
        public double cMomentApplied = double.NaN;

        public int cWorstWindAngleDegrees = 0;

        public bool cHasCrossarms = false;

        /// <summary>
        /// Steps cLoadCase.cWindAngleDegrees through 0, 10, …, 350 (36 cases) and leaves it at 360
        /// afterwards, so later readers of the load case see that value. The capacity is computed
        /// once, before the sweep.
        /// </summary>
        public double GetMaxGroundlineCapacityUtilization()
        {
            cMomentCapacity = double.NaN;
            cMomentApplied = double.NaN;
            cWorstWindAngleDegrees = 0;

            cMomentCapacity = BendingMomentCapacityAtGroundlineFtLbs();

            cLoadCase.cWindAngleDegrees = 0;
            while (cLoadCase.cWindAngleDegrees < 360)
            {

                // Rebuilt on each pass from the load case as it stands at the current angle.
                BendingComponent bendingComponent = BendingMomentAtGroundlineFtLbs;

                //GUY REACTIONS
                foreach (GuyGroup guyGroup in cGuyGroups)
                {
                    double currentGuyAngleDegrees = guyGroup.MeanAngleDegrees();
                    double currentGuyAngleRadians = currentGuyAngleDegrees * Math.PI / 180;
                    double resolvedBendingMagnitude = bendingComponent.RelativeMagnitude(currentGuyAngleRadians);
                    // A negative projection means the moment points away from this guy group's
                    // mean direction, and adding bending of that size along the guy angle cancels
                    // that component. A positive projection is left as it is. The groups are
                    // applied in turn, so each group sees the moment already corrected by the
                    // groups before it.
                    if (resolvedBendingMagnitude < 0)
                        bendingComponent.AddBending(currentGuyAngleRadians, Math.Abs(resolvedBendingMagnitude), 1);
                }

                // When PDelta is positive the moment grows by max(PDelta, 2) / 97.5 of itself, so
                // any PDelta up to 2 acts as 2: 1000 ft-lb with PDelta 4 becomes ≈ 1041.
                double bendingMomentApplied = bendingComponent.BendingMagnitude;

                //Apply P-Delta
                if (cLoadCase.PDelta > 0)
                    bendingMomentApplied = bendingMomentApplied + (bendingMomentApplied * (Math.Max(cLoadCase.PDelta, 2.0) / 97.5));

                // Only a strictly larger moment replaces the stored one, so on a tie the earlier
                // angle is kept.
                if (double.IsNaN(cMomentApplied) || bendingMomentApplied > cMomentApplied)
                {
                    //First one, or worse than previous.
                    cMomentApplied = bendingMomentApplied;

                    cWorstWindAngleDegrees = cLoadCase.cWindAngleDegrees;
                }
                cLoadCase.cWindAngleDegrees += 10;
            }


            // Worst applied moment divided by capacity; a value above 1 means the moment exceeds
            // the capacity.
            return cMomentApplied / cMomentCapacity;
        }

        /// <summary>
        /// Computed afresh on every read, rebuilding all force summaries through Forces().
        /// </summary>
        public BendingComponent BendingMomentAtGroundlineFtLbs
        {
            get
            {
                return BendingMomentSum(Forces());
            }
        }

        /// <summary>
        /// Lists the pole's bands first, then one summary per load source in list order; the list
        /// is empty when either the pole or the load case is null.
        /// </summary>
        public List<ForceSummary> Forces()
        {
            List<ForceSummary> Forces = new List<ForceSummary>();

            if (cPole != null && cLoadCase != null)
            {
                foreach (ForceSummary force in cPole.BuildForceSummaryFromPole(this.cLoadCase))
                    Forces.Add(force);
                foreach (LoadSource loadSource in this.cLoadSources)
                    Forces.Add(loadSource.BuildForceSummary(cLoadCase));
            }

            return Forces;
        }

        /// <summary>
        /// Each force adds the bending its summary reports at its actual height above the
        /// groundline, using a factor of 1.
        /// </summary>
        public BendingComponent BendingMomentSum(List<ForceSummary> pForces)
        {

            BendingComponent bendingComponent = new BendingComponent();
            foreach (ForceSummary forceSummary in pForces)
            {
                double ForceHeightAboveGL = forceSummary.cHeightOfActualForceAboveGLinInches;
                bendingComponent.AddBending(forceSummary.BendingAngle(ForceHeightAboveGL), forceSummary.BendingMagnitude(ForceHeightAboveGL), 1);
            }
            return bendingComponent;
        }

        /// <summary>
        /// Both capacity paths subtract this from the moment capacity; it is 0 without crossarms.
        /// </summary>
        public double GetLinemanAllowance()
        {
            if (cHasCrossarms)
                return cLoadCase.CrossarmAllowance * 3.5;
            else
                return 0;
        }

        /// <summary>
        /// Below 720 in, or when the load case does not apply FSR, MOR is returned unchanged.
        /// Otherwise MOR falls linearly with height, and the drop stops at half the exposed height.
        /// With MOR 8000, ratio 0.3 and 648 in exposed, 162 in gives 7400, 324 in and above give
        /// 6800, and 0 gives 8000.
        /// </summary>
        public double GetAppliedModulusOfRuptureAtHeight(double pHeightAboveGLinInches)
        {
            double currentModulusOfRupture = cPole.ModulusOfRupture;
            //COnsider effects of the FSR.
            if (cPole.LengthInInches >= FsrMinimumLengthInInches)
            {

                bool FsrApplies = cLoadCase.ApplyFSR_Per_ANSI;
                if (FsrApplies)
                {
                    double FSR_Ratio = cPole.ANSI_FsrRatio;
                    double HeightAboveGlInches = cPole.LengthInInches - cPole.SettingDepthInInches;
                    double groundlineHeight = HeightAboveGlInches / 2;

                    if (pHeightAboveGLinInches >= groundlineHeight)
                    {
                        currentModulusOfRupture = currentModulusOfRupture * (1 - FSR_Ratio * (groundlineHeight / HeightAboveGlInches));
                    }
                    else
                    {
                        currentModulusOfRupture = currentModulusOfRupture * (1 - FSR_Ratio * (pHeightAboveGLinInches / HeightAboveGlInches));
                    }

                }
            }
            return currentModulusOfRupture;
        }

        public double PoleHeightAboveGLinInches
        {
            get
            {
                return cPole.LengthInInches - cPole.SettingDepthInInches;
            }
        }

        /// <summary>
        /// Returns 0 without a pole or load case. MOR is taken at height 0, so no FSR reduction
        /// applies here.
        /// </summary>
        public double BendingMomentCapacityAtGroundlineFtLbs()
        {
            if (cPole == null || cLoadCase == null)
                return 0;

            double CalculatedMtofR = GetAppliedModulusOfRuptureAtHeight(0);
            double CalcMorApplied = cLoadCase.PoleStrengthFactor;
            double CalcLinemanAllowance = GetLinemanAllowance();

            double MomentCapacity = cPole.BendingMomentCapacityAtGroundlineFtLbs(CalculatedMtofR, CalcMorApplied, CalcLinemanAllowance);

            return MomentCapacity;
        }

        /// <summary>
        /// Keeps the load case's current wind angle and sums four groundline stresses: offset
        /// moments, tension and wind forces times their height in feet (each converted to
        /// inch-pounds and divided by πr³/4), and vertical force over the cross-section area. The
        /// wind pressure is then scaled by the ratio of leftover stress to wind stress. For
        /// example, with allowable 8000 psi, other stresses 3000 and wind stress 2500, 10 psf
        /// becomes 20 psf, and √(20 / 0.00256) ≈ 88.4 mph.
        /// </summary>
        public double PoleRule250C_MaxWindSpeedMPH
        {

            get
            {
                if (cPole == null || cLoadCase == null)
                    return 0;

                double CalculatedMtofR = GetAppliedModulusOfRuptureAtHeight(0);
                double CalcMorApplied = cLoadCase.PoleStrengthFactor;
                double CalcLinemanAllowance = GetLinemanAllowance();

                // Heights are measured from this level, so with 0 the moments are taken about the
                // groundline.
                double heightAboveGLInches = 0;

                double AllowableBendingStressPsi = cPole.AllowableBendingStressAtGroundlinePsi(CalculatedMtofR, CalcMorApplied, CalcLinemanAllowance);

                double groundLineCrossSectionalArea = Math.Pow(cPole.RadiusAtGroundlineInInches, 2) * Math.PI;
                double groundLineSectionModulus = Math.PI * Math.Pow(cPole.RadiusAtGroundlineInInches, 3) / 4;

                double externalWindPressurePSF = cLoadCase.WindPressurePSF;

                double WindStress = 0;
                double OffsetStress = 0;
                double TensionStressPsi = 0;
                double GravityStressPsi = 0;

                foreach (ForceSummary currentForce in this.Forces())
                {
                    double ForceBendingMagnitude = ResolveToReportingAngle(currentForce.cOffsetBendingLoadComponent);
                    double ForceBendingStressPsi = ForceBendingMagnitude * 12 / groundLineSectionModulus;
                    OffsetStress += ForceBendingStressPsi;

                    double ForceTensionBendingMagnitude = (currentForce.cHeightOfActualForceAboveGLinInches - heightAboveGLInches) / 12 * ResolveToReportingAngle(currentForce.cTensionLoadComponent);
                    double ForceTensionBendingStressPsi = ForceTensionBendingMagnitude * 12 / groundLineSectionModulus;

                    TensionStressPsi += ForceTensionBendingStressPsi;

                    double ForceWindBendingMagnitude = (currentForce.cHeightOfActualForceAboveGLinInches - heightAboveGLInches) / 12 * ResolveToReportingAngle(currentForce.cWindLoadComponent);
                    double ForceWindBendingStressPsi = ForceWindBendingMagnitude * 12 / groundLineSectionModulus;

                    WindStress += ForceWindBendingStressPsi;

                    double ForceGravityBendingStressPsi = currentForce.cGravityLoadComponent.cForceVertical / groundLineCrossSectionalArea;
                    GravityStressPsi += ForceGravityBendingStressPsi;
                }


                // The leftover stress is clamped at 0, so a pole already over capacity from the
                // other loads gives a speed of 0.
                double AvailableWindStress = Math.Max(0, AllowableBendingStressPsi - OffsetStress - TensionStressPsi - GravityStressPsi);


                double ForceWindPressurePSF = externalWindPressurePSF * (AvailableWindStress / WindStress);

                // Inverts pressure = 0.00256 × V²; Abs keeps the root real when the projected wind
                // stress is negative.
                double v25cWindSpeedMph = (Math.Sqrt(Math.Abs(ForceWindPressurePSF) / 0.00256));


                // A zero wind stress makes the ratio infinite or NaN, and both cases give 0.
                if (double.IsNaN(v25cWindSpeedMph))
                    return 0;
                if (double.IsInfinity(v25cWindSpeedMph))
                    return 0;


                return v25cWindSpeedMph;
            }
        }

        /// <summary>
        /// Squaring the speed and reapplying 0.00256 gives back the size of the scaled pressure, or
        /// 0 when the speed is 0.
        /// </summary>
        public double PoleRule250C_MaxWindPressurePSF
        {
            get
            {
                return Math.Pow(PoleRule250C_MaxWindSpeedMPH, 2) * 0.00256;
            }
        }

        /// <summary>
        /// 144 square inches to the square foot.
        /// </summary>
        public double PoleRule250C_MaxWindPressurePSI
        {
            get
            {
                return PoleRule250C_MaxWindPressurePSF / 144;
            }
        }


        /// <summary>
        /// Without a load case this returns the full magnitude. Otherwise it copies angle,
        /// magnitude and vertical torsion into a new component with factor 1 and projects it onto
        /// the wind angle, so a moment at right angles adds about 0 and an opposing one subtracts.
        /// </summary>
        internal double ResolveToReportingAngle(BendingComponent bendingComponent)
        {

            if (cLoadCase == null)
                return bendingComponent.BendingMagnitude;
            BendingComponent ResultingBendingCombined = new BendingComponent();

            ResultingBendingCombined.SetBending(bendingComponent.BendingAngle, bendingComponent.BendingMagnitude, 1);
            ResultingBendingCombined.SetBendingLoadVerticalTorsion(bendingComponent.GetBendingLoadVerticalTorsion(), 1);
            double ReportingAngleRadians = cLoadCase.GetWindAngleRadians();
            double LoadToApply = ResultingBendingCombined.RelativeMagnitude(ReportingAngleRadians);
            return LoadToApply;
        }

        /// <summary>
        /// Same projection for a force; rebuilding through SetHorizontalForce rounds the magnitude
        /// to five decimals, and the vertical part does not affect the projection.
        /// </summary>
        internal double ResolveToReportingAngle(LoadComponent loadComponent)
        {

            if (cLoadCase == null)
                return loadComponent.ForceHorizontalMagnitude;

            LoadComponent ResultingVector = new LoadComponent();
            ResultingVector.SetHorizontalForce(loadComponent.ForceHorizontalAngle, loadComponent.ForceHorizontalMagnitude, 1);
            ResultingVector.SetForceVertical(loadComponent.cForceVertical, 1);
            return ResultingVector.RelativeMagnitude(cLoadCase.GetWindAngleRadians());
        }
        /// <summary>
        /// Same projection, applied to a ForceSummary's totals.
        /// </summary>
        internal double ResolveToReportingAngle(ForceSummary forceSummary)
        {
            if (cLoadCase == null)
                return forceSummary.ForceHorizontalMagnitude;

            LoadComponent ResultingVector = new LoadComponent();
            ResultingVector.SetHorizontalForce(forceSummary.ForceHorizontalAngle, forceSummary.ForceHorizontalMagnitude, 1);
            ResultingVector.SetForceVertical(forceSummary.ForceVertical, 1);
            return ResultingVector.RelativeMagnitude(cLoadCase.GetWindAngleRadians());
        }


    }


}
