/*
 * Builds the loads that one pole-mounted box puts on the pole under a load case. Wind on the box's
 * width × height face becomes a horizontal wind force. That force times the offset becomes a
 * torsion that depends on the angle between the box and the wind. The box weight times the offset
 * becomes bending along the box's angle. Under rule 250C, Kz and Grf scale the wind by height.
 */
using System;

namespace OCalcLE_Engine
{
    public class EquipmentLoadSource : LoadSource
    {
        /// <summary>
        /// Defaults describe a 24 × 24 inch box mounted 36 inches off the pole, weightless, with a
        /// drag coefficient of 1.6.
        /// </summary>
        public EquipmentLoadSource(Pole pPoleAttachedTo)
            : base(pPoleAttachedTo)
        {
            Name = "Transformer";
            Quantity = 1;
            AngleInDegrees = 0;
            OffsetInInches = 36;
            WidthInInches = 24;
            HeightInInches = 24;
            WeightPerUnitInLbs = 0;
            WindDragCoefficient = 1.6;
        }

        public double OffsetInInches { get; set; }
        public double WidthInInches { get; set; }
        public double HeightInInches { get; set; }
        public double AngleInDegrees { get; set; }
        public double WeightPerUnitInLbs { get; set; }

        private double WindAreaIn2()
        {
            return WidthInInches * HeightInInches;
        }

        public override ForceSummary BuildForceSummary(LoadCase pLoadCase)
        {
            ForceSummary lForceSummary = new ForceSummary();
            lForceSummary.cElement = this;
            lForceSummary.cElement = this;
            lForceSummary.cHeightOfForceApplicationAboveGLinInches = HeightFromGroundlineInInches;
            lForceSummary.cHeightOfActualForceAboveGLinInches = HeightFromGroundlineInInches;

            double lWPU = WeightPerUnitInLbs;
            double lOffsetInInches = OffsetInInches;
            double lHeightInInches = HeightFromGroundlineInInches;
            double lWireTensionLoadFactor = pLoadCase.PoleWindLoadFactor;

            // Converts the face area from square inches to square feet: 24 × 24 = 576 / 144 = 4
            // ft².
            double lAreaIn2 = WindAreaIn2() / 144.0;
            double lCalc145B = 0;
            // Both branches are given the application height in inches, which is what Kz and Grf
            // expect. Rule 250C rebuilds pressure from 0.00256 × speed² and scales it by Kz and
            // Grf.
            if (pLoadCase.WindRuleToApply == LoadCase.WIND_RULE_TO_APPLY.Rule_250C)
            {
                double lHeightAboutGLInFeet = lForceSummary.cHeightOfForceApplicationAboveGLinInches;
                double lKz = Kz(lHeightAboutGLInFeet);
                double lGrf = Grf(lHeightAboutGLInFeet);
                lCalc145B = (0.00256 * lAreaIn2 * Math.Pow(pLoadCase.WindSpeedMPH, 2.0) * lKz * lGrf * WindDragCoefficient * lWireTensionLoadFactor);
                lForceSummary.cWindLoadComponent.cKz = lKz;
                lForceSummary.cWindLoadComponent.cGrf = lGrf;
            }
            else
            {
                // With the default case (about 4.0 psf, factor 1): 4 ft² × 4.0 × 1.6 = 25.6 lbs.
                lCalc145B = (lAreaIn2 * pLoadCase.WindPressurePSF * WindDragCoefficient * lWireTensionLoadFactor);
            }
            lForceSummary.cWindLoadComponent.SetHorizontalForce(pLoadCase.GetWindAngleRadians(), lCalc145B, lWireTensionLoadFactor);

            // Moment arm is the offset in feet: 25.6 lbs × 36/12 = 76.8 ft-lbs.
            double lBendingLoadMagnitude = lCalc145B * (lOffsetInInches / 12.0);
            double lPoleAngleInRadians = pLoadCase.GetWindAngleRadians();
            double lEquipmentAngleInRadians = AngleInDegrees * Math.PI / 180.0;
            // The torsion is the negated moment times the sine of the angle from the wind to the
            // box, so it is zero when the box sits in line with the wind. The factor is recorded
            // as 1 because the wind force is already factored.
            lForceSummary.cOffsetBendingLoadComponent.SetBendingLoadVerticalTorsion(lBendingLoadMagnitude * Math.Sin(lEquipmentAngleInRadians - lPoleAngleInRadians) * -1, 1);

            double lFactor = (double)pLoadCase.VerticalLoadFactor;
            // Adds the weight moment once per unit of Quantity, each time along the box's angle
            // and scaled by the vertical load factor.
            for (int i = 0; i < Quantity; i++)
                lForceSummary.cOffsetBendingLoadComponent.AddBending(lEquipmentAngleInRadians, (lOffsetInInches / 12.0) * lWPU * lFactor, lFactor);

            return lForceSummary;
        }

        /// <summary>
        /// The height is converted to feet. Above 900 ft the result is capped at 2.01. Below that,
        /// a power law is floored at 0.85: at 30 ft it gives about 0.98, and at 10 ft it gives
        /// 0.78, which is raised to 0.85.
        /// </summary>
        public double Kz(double pHeightAboveGLinInches)
        {
            double lHeightAboutGLInFeet = pHeightAboveGLinInches / 12.0;
            if (lHeightAboutGLInFeet > 900.0)
                return 2.01;

            double lCalc = 2.01 * Math.Pow((lHeightAboutGLInFeet / 900), 2 / 9.5);
            return Math.Max(0.85, lCalc);
        }

        /// <summary>
        /// Uses a fixed 33 ft in the height term and 0.67 × height in both terms, then divides the
        /// result by 1.43².
        /// </summary>
        public double Grf(double pHeightAboveGLinInches)
        {
            double lHeightAboutGLInFeet = pHeightAboveGLinInches / 12.0;

            double lPoleLengthInFeet = 33;
            double lCalc17 = 0.346 * Math.Pow(lPoleLengthInFeet / (0.67 * lHeightAboutGLInFeet), 1 / 7.0);
            double lCalc18 = 1 / (1.0 + 0.56 * (0.67 * lHeightAboutGLInFeet) / 220.0);
            double lEquipmentHeightUnknown = 1.43;
            return (1.0 + 2.7 * lCalc17 * Math.Pow(lCalc18, 0.5)) / Math.Pow(lEquipmentHeightUnknown, 2.0);
        }

    }
}
