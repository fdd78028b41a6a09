/*
 * Builds the loads one wire span puts on a pole. Tension acts along the span angle, scaled by
 * Quantity and the tension factor, and is split into vertical and horizontal parts when the far
 * end is at a different height. Wind acts on the ice-thickened wire area over half the span, at
 * right angles to the span, scaled by how squarely the wind meets it. Half the span's wire and ice
 * weight is applied as gravity.
 */
using System;

namespace OCalcLE_Engine
{
    public class SpanLoadSource : LoadSource
    {
        public SpanLoadSource(Pole pPoleAttachedTo)
            : base(pPoleAttachedTo)
        {
            Name = "unset";
            Quantity = 1;
            SpanLengthInInches = 12 * 100;
            SpanAngleInDegrees = 0;
            SpanEndHeightDeltaInInches = 0;
            DiameterInInches = 0.25;
            WeightLbsPerIn = 0;
            TensionInLbs = 1000;
            WindDragCoefficient = 1.0;
            Zone = ZONE.Communications;
        }

        public override string ToString()
        {
            return $"{Name} X{Quantity} Hgt:{SFeet(HeightFromGroundlineInInches)} Len:{SFeet(SpanLengthInInches)} Ang:{SAngle(SpanAngleInDegrees)} Ten:{TensionInLbs:0.#}";
        }

        public double DiameterInInches { get; set; }
        public double SpanLengthInInches { get; set; }
        public double SpanAngleInDegrees { get; set; }
        public double WeightLbsPerIn { get; set; }
        public double TensionInLbs { get; set; }
        public double SpanEndHeightDeltaInInches { get; set; }

        public override ForceSummary BuildForceSummary(LoadCase pLoadCase)
        {
            ForceSummary lForceSummary = new ForceSummary();
            lForceSummary.cElement = this;

            lForceSummary.cHeightOfForceApplicationAboveGLinInches = HeightFromGroundlineInInches;
            lForceSummary.cHeightOfActualForceAboveGLinInches = HeightFromGroundlineInInches;

            double lDiameterIn = DiameterInInches;
            double lSpanAngleInRadians = SpanAngleInDegrees * Math.PI / 180.0;
            double lSpanLengthInInches = SpanLengthInInches;
            double lSpanEndHeightDeltaInInches = SpanEndHeightDeltaInInches;

            double lHorizontalTension = 0;
            double lWireTensionLoadFactor = pLoadCase.WireTensionLoadFactor;
            // Quantity multiplies the tension, so three identical wires pull three times as hard.
            double lTensionInLbs = TensionInLbs * Quantity;
            lForceSummary.cTensionLoadComponent.SetHorizontalForce(lSpanAngleInRadians, lTensionInLbs * lWireTensionLoadFactor, lWireTensionLoadFactor);

            double lVerticalLoadFromDelta = SpanEndHeightDeltaInInches;
            // Slope correction runs only when the height difference rounds to a nonzero value,
            // that is from half an inch up.
            if (Math.Round(lVerticalLoadFromDelta) != 0)
            {
                double l31Span = lSpanLengthInInches;
                double l33Hdiff = lSpanEndHeightDeltaInInches;
                double l34Slope = LoadComponent.GetVectorAngle(Math.Abs(l31Span), -l33Hdiff, 0, 0);
                double l35Cos = Math.Cos(l34Slope);
                // l34Slope is measured from the vertical (pi/2 plus or minus the slope), so its
                // cosine gives the vertical part, negative when the far end is higher, and its sine
                // scales the horizontal axes by the cosine of the slope.
                lHorizontalTension = lTensionInLbs * l35Cos;
                // The slope's vertical share of the tension becomes the tension component's
                // vertical force.
                lForceSummary.cTensionLoadComponent.SetForceVertical(lHorizontalTension, lWireTensionLoadFactor);
                double l39 = Math.Abs(Math.Sin(l34Slope));
                // Shrinks the horizontal axes already set from the full tension to their
                // slope-corrected share.
                lForceSummary.cTensionLoadComponent.cForceAxisA *= l39;
                lForceSummary.cTensionLoadComponent.cForceAxisB *= l39;
            }

            // Wind loading
            double lWindAngleInRadians = pLoadCase.GetWindAngleRadians();
            // Wind is measured against the span's normal, a quarter turn from the span direction.
            double lEffectiveWindAngle = lSpanAngleInRadians + (Math.PI / 2.0);
            // Adds full turns until the wind angle reaches the normal, so lTheta falls in [0, 2π).
            // For span 0 and wind 0, the wind becomes 2π and theta 3π/2, so the cosine is 0 and
            // wind along the span loads nothing. For span 90° and wind 0, theta is π and the
            // cosine is −1, which reverses the force along the normal.
            for (; lWindAngleInRadians < lEffectiveWindAngle; lWindAngleInRadians += 2.0 * Math.PI) ;
            double lTheta = lWindAngleInRadians - lEffectiveWindAngle;
            double lCos = Math.Cos(lTheta);

            // Projected area in ft² is (diameter + 2 × ice) × span × Quantity / 2 / 144. With the
            // defaults, 0.75 × 1200 / 2 / 144 = 3.125 ft².
            double l45WireDiamIn = 0;
            l45WireDiamIn = lDiameterIn;
            l45WireDiamIn += pLoadCase.IceThicknessIn * 2;
            l45WireDiamIn *= lSpanLengthInInches;
            l45WireDiamIn *= Quantity;
            l45WireDiamIn /= 2.0;
            l45WireDiamIn /= 144.0;
            double lWireTensionLoadFactor1 = pLoadCase.PoleWindLoadFactor;
            // The vertical wind part is computed only for spans over an inch with more than an
            // inch of height difference. It is scaled by the sine of the slope and by −sin θ.
            if (Math.Abs(lSpanEndHeightDeltaInInches) > 1 && lSpanLengthInInches > 1)
            {
                double l33Span = Math.Atan(lSpanEndHeightDeltaInInches / lSpanLengthInInches);
                double l34Span = Math.Sin(l33Span);
                double l35Span = -Math.Sin(lTheta);
                double l37Span = l35Span * l34Span;
                double l35 = l45WireDiamIn * pLoadCase.WindPressurePSF * lWireTensionLoadFactor1 * l37Span;
                lForceSummary.cWindLoadComponent.SetForceVertical(l35, lWireTensionLoadFactor1);
            }

            double lCalc145 = 0;
            // Rule 250C rebuilds pressure from speed and adds Kz, Grf and the drag coefficient.
            // The other rules use the pressure without the drag coefficient: 3.125 ft² × 4.0 psf ×
            // cos π gives −12.5 lbs.
            if (pLoadCase.WindRuleToApply == LoadCase.WIND_RULE_TO_APPLY.Rule_250C)
            {
                double lHeightAboutGLInFeet = lForceSummary.cHeightOfForceApplicationAboveGLinInches;
                double lKz = Kz(lHeightAboutGLInFeet);
                double lGrf = Grf(lHeightAboutGLInFeet);
                lCalc145 = (0.00256 * l45WireDiamIn * Math.Pow(pLoadCase.WindSpeedMPH, 2.0) * lKz * lGrf * WindDragCoefficient * lWireTensionLoadFactor1 * lCos);
                lForceSummary.cWindLoadComponent.cKz = lKz;
                lForceSummary.cWindLoadComponent.cGrf = lGrf;
            }
            else
            {
                lCalc145 = (l45WireDiamIn * pLoadCase.WindPressurePSF * lWireTensionLoadFactor1 * lCos);
            }

            lForceSummary.cWindLoadComponent.SetHorizontalForce(lEffectiveWindAngle, lCalc145, lWireTensionLoadFactor1);
            // Weight for one wire is multiplied by Quantity and then by the vertical factor.
            double lCalc195 = ElementWeightInLbs(pLoadCase, false);
            lCalc195 *= Quantity;
            double lVerticalLoadFactor = pLoadCase.VerticalLoadFactor;
            lCalc195 *= lVerticalLoadFactor;
            lForceSummary.cGravityLoadComponent.SetForceVertical(lCalc195, lVerticalLoadFactor);
            return lForceSummary;
        }

        /// <summary>
        /// The same height curve as the equipment version: above 900 ft it is capped at 2.01, and
        /// below that it is floored at 0.85.
        /// </summary>
        public double Kz(double pHeightAboveGLinInches)
        {
            double lHeightAboutGLInFeet = pHeightAboveGLinInches / 12.0;
            if (lHeightAboutGLInFeet > 900.0) return 2.01;
            double lCalc = 2.01 * Math.Pow((lHeightAboutGLInFeet / 900.0), 2 / 9.5);
            return Math.Max(0.85, lCalc);
        }

        /// <summary>
        /// Unlike the equipment version, the second term uses the span length in feet, and the
        /// first uses 33 over the actual height.
        /// </summary>
        public double Grf(double pHeightAboveGLinInches)
        {
            double lSpanLengthInFeet = SpanLengthInInches / 12.0;
            double lHeightAboutGLInFeet = pHeightAboveGLinInches / 12.0;

            double lCalc17 = 0.346 * Math.Pow(33.0 / lHeightAboutGLInFeet, 1 / 7.0);
            double lCalc18 = 1 / (1.0 + 0.8 * lSpanLengthInFeet / 220.0);
            double lEquipmentHeightUnknown = 1.43;
            return (1.0 + 2.7 * lCalc17 * Math.Pow(lCalc18, 0.5)) / Math.Pow(lEquipmentHeightUnknown, 2.0);
        }

        /// <summary>
        /// Bare weight per inch times length, plus the ice ring's area × length × density, then
        /// halved. With a 0.25-inch wire and 0.25-inch ice over 1200 inches, the ring is π ×
        /// (0.375² − 0.125²) ≈ 0.393 in². That gives about 15.5 lbs of ice, and about 7.8 lbs after
        /// halving.
        /// </summary>
        public double ElementWeightInLbs(LoadCase pLAC, bool pIncludeChildren)
        {
            double lWeightPerInch = WeightLbsPerIn;
            double lLengthInInches = SpanLengthInInches;
            double lBareWeightInPounds = (lWeightPerInch * lLengthInInches);
            double lIceThicknessInInches = pLAC.IceThicknessIn;
            if (lIceThicknessInInches > 0)
            {
                double lDiameterInInches = DiameterInInches;
                double lAreaOriginal = Math.PI * Math.Pow(lDiameterInInches / 2.0, 2.0);
                double lAreaIce = Math.PI * Math.Pow(lDiameterInInches / 2 + lIceThicknessInInches, 2.0);
                double lIceAreaInInches = lAreaIce - lAreaOriginal;
                double lIceWeight = lIceAreaInInches * lLengthInInches * pLAC.IceDensityLbsIn3;
                lBareWeightInPounds += lIceWeight;
            }
            double lWeightInPounds = (0.5 * lBareWeightInPounds); // Calc 195
            return lWeightInPounds;
        }
    }
}
