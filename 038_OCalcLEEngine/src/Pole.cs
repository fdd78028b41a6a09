/*
 * Models a tapered round pole by its length, setting depth, and radii at tip, groundline and butt,
 * and derives from these the groundline bending capacity, a default embedment depth and per-band
 * wind forces. Radii along the pole are interpolated linearly between the tip and groundline
 * radii. BuildForceSummaryFromPole walks the exposed height in 36-inch bands, turning each band's
 * projected area and the load case's wind pressure into a ForceSummary; Kz and Grf scale that
 * pressure only under CSA or GO 95 with Rule 250C. The several radius setters each read the radii
 * already stored, so the order in which they are called matters. The nested Geo classes describe a
 * circle and a conical frustum independently of the pole's own fields.
 */
#region Using Directives

#endregion





using System;
using System.Collections.Generic;


namespace OCalcLE_Engine
{
    public class Pole
    {

        /// <summary>
        /// SetDefaultDepth runs after LengthInInches is assigned because the depth is derived from
        /// it: 480 × 0.1 + 24 = 72 inches. The groundline radius is set directly rather than
        /// derived from the taper.
        /// </summary>
        public Pole()
        {
            this.Name = "40 4 SP";
            this.LengthInInches = 480;
            this.WindDragCoefficicent = 1;
            this.PoleClass = "4";
            this.SpeciesOrMaterial = "Southern Pine";

            this.ANSI_FsrRatio = 0.3;
            
            
            this.SetDefaultDepth(LoadCase.STANDARDS_BODY.NESC, LoadCase.SOIL_CLASS.Class_4);

            this.UseUltimateCapacity = false;

            this.UltimateCapacyFtLbs = 50000;
            this.ModulusOfRupture = 8000;
            this.ElasticModulus = 1.6e6;

            this.RadiusAtTipInInches = 3.45;
            this.RadiusAtGroundlineInInches = 5.25;
            this.RadiusAtButtInInches = 6;

            this.DensityLbsIn3 = 5.0 / 144;
        }


        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }

        public double LengthInInches { get; set; }

        public string PoleClass { get; set; }

        public string SpeciesOrMaterial { get; set; }

        public double ANSI_FsrRatio { get; set; }


        public double RadiusAtTipInInches { get; set; }

        public double RadiusAtButtInInches { get; set; }

        public double RadiusAtGroundlineInInches { get; set; }

        /// <summary>
        /// Reads and writes RadiusAtGroundlineInInches, as the calliper property below does, so
        /// setting either one changes the groundline radius: a circumference of 33 gives about
        /// 5.25.
        /// </summary>
        public double CircumferenceAtGroundlineInInches
        {
            get
            {
                return RadiusAtGroundlineInInches * (2 * Math.PI);
            }
            set
            {
                RadiusAtGroundlineInInches = value / (2 * Math.PI);
            }
        }

        public double CalliperReadingAtGroundlineInInches
        {
            get
            {
                return RadiusAtGroundlineInInches * 2;
            }
            set
            {
                RadiusAtGroundlineInInches = value / 2;
            }
        }

        /// <summary>
        /// Not linked to LengthInInches; it changes only when assigned directly or when
        /// SetDefaultDepth is called.
        /// </summary>
        public double SettingDepthInInches { get; set; }


        public double ElasticModulus { get; set; }

        public double ModulusOfRupture { get; set; }

        public bool UseUltimateCapacity { get; set; }

        public double UltimateCapacyFtLbs { get; set; }

        public double WindDragCoefficicent { get; set; }

        private double DensityLbsIn3 { get; set; }

        /// <summary>
        /// With UseUltimateCapacity the fixed capacity minus the allowance is returned. Otherwise
        /// the result is factor × (MOR / 12) × section modulus πr³/4, minus the allowance; dividing
        /// by 12 turns inch-pounds into foot-pounds. For example, MOR 8000, factor 1 and radius
        /// 5.25 give 666.7 × 113.65 ≈ 75,770 ft-lb.
        /// </summary>
        public double BendingMomentCapacityAtGroundlineFtLbs(double pMorAtHeight, double pStructureSF, double pLinemanAllowance)
        {
            if (UseUltimateCapacity)
                return UltimateCapacyFtLbs - pLinemanAllowance;

            
            //http://en.wikipedia.org/wiki/Elasticity_(engineering)#Stress_and_strain
            //Section modulus of a circle: http://en.wikipedia.org/wiki/Section_modulus#Section_Modulus

            double currentRadiusInches = RadiusAtGroundlineInInches;
            double CapacityBendingStressPsi = (pStructureSF * (pMorAtHeight / 12)) * Math.PI * Math.Pow(currentRadiusInches, 3) / 4;
            double currentModulusOfRuptureFtLbs = CapacityBendingStressPsi - pLinemanAllowance;

            return currentModulusOfRuptureFtLbs;
        }

        /// <summary>
        /// Turns the capacity back into a stress with moment × 12 / (πr³/4); on the non-ultimate
        /// path with zero allowance this gives factor × MOR, such as 8000 in the example above.
        /// </summary>
        public virtual double AllowableBendingStressAtGroundlinePsi(double pMorAtHeight, double pStructureSF, double pLinemanAllowance)
        {
            double BendingMomentCapacityFtLbs = BendingMomentCapacityAtGroundlineFtLbs(pMorAtHeight, pStructureSF, pLinemanAllowance);
            double currentRadiusInches = RadiusAtGroundlineInInches;
            double AllowableBendingStressPsi = (BendingMomentCapacityFtLbs * 12) / (Math.PI * Math.Pow(currentRadiusInches, 3) / 4);
            return AllowableBendingStressPsi;
        }

        /// <summary>
        /// pSoilClass is passed on, but GetDefaultDepth does not use it when choosing the depth.
        /// </summary>
        public void SetDefaultDepth(LoadCase.STANDARDS_BODY pStandardsBody, LoadCase.SOIL_CLASS pSoilClass)
        {
            SettingDepthInInches = GetDefaultDepth(LengthInInches, pStandardsBody, pSoilClass);
        }

        /// <summary>
        /// Uses ten percent of the length plus 24 inches for every standards body except GO 95,
        /// which uses the stepped table below.
        /// </summary>
        public static double GetDefaultDepth(double pLengthInInches, LoadCase.STANDARDS_BODY pStandardsBody, LoadCase.SOIL_CLASS pSoilClass)
        {
            if (pStandardsBody == LoadCase.STANDARDS_BODY.GO_95)
                return GO95SettingDepth(pLengthInInches);
            else
                return pLengthInInches * 0.1 + 24;
        }

        /// <summary>
        /// The added offset drops by 6 inches per length bracket, and the .1 on each bound keeps
        /// lengths at or just above 360, 660, 780 and 900 inches in the lower bracket. For example,
        /// 600 in gives 78 in, and 1000 in gives 100 in.
        /// </summary>
        private static double GO95SettingDepth(double pLengthInInches)
        {
            if (pLengthInInches <= 360.1)
                return pLengthInInches * 0.1 + 24;
            else if (pLengthInInches <= 660.1)
                return pLengthInInches * 0.1 + 18;
            else if (pLengthInInches <= 780.1)
                return pLengthInInches * 0.1 + 12;
            else if (pLengthInInches <= 900.1)
                return pLengthInInches * 0.1 + 6;
            else
                return pLengthInInches * 0.1;

        }

        /// <summary>
        /// Returns one ForceSummary per 36-inch band of exposed height, with a shorter last band:
        /// length 480 and depth 72 leave 408 in, giving 12 bands that end at 36, 72, …, 396 and
        /// 408. The list is empty if the exposed height is not positive. Kz and Grf are computed
        /// once, for the full exposed height, and not per band.
        /// </summary>
        public List<ForceSummary> BuildForceSummaryFromPole(LoadCase pLoadCase)
        {
            List<ForceSummary> Forces = new List<ForceSummary>();
            double totalHeight = Math.Abs(LengthInInches);
            double settingDepth = Math.Abs(SettingDepthInInches);

            double windLoadFactor = pLoadCase.PoleWindLoadFactor;

            double heightAboveGLInches = (totalHeight - settingDepth);

            double currentKz = (Kz(heightAboveGLInches));
            double currentGrf = (Grf(heightAboveGLInches));
            
            for (int i = 0; i < heightAboveGLInches; i += 36)
            {
                double LastBandheight = i;
                double ForceHeightInches = Math.Min((i + 36), heightAboveGLInches);
                double ForceBandHeightInches = ForceHeightInches - LastBandheight;


                double CurrentHeightFromButtInches = (settingDepth + (LastBandheight));
                // The distance from the butt is the depth plus the band's lower edge, so the area
                // uses the diameter at the bottom of the band while the force acts at its top.
                double currentRadiusInches = RadiusAtDistanceFromButt(CurrentHeightFromButtInches);
                double currentDiameterInches = currentRadiusInches * 2;
                // Diameter times band height in square inches, divided by 144 to give square feet.
                double currentSurfaceAreaSquareFeet = currentDiameterInches * ForceBandHeightInches / 144;
                

                //LOADS APPLIED


                //WIND

                ForceSummary currentForceSummary = new ForceSummary();
                currentForceSummary.cHeightOfForceApplicationAboveGLinInches = ForceHeightInches;
                currentForceSummary.cHeightOfActualForceAboveGLinInches = currentForceSummary.cHeightOfForceApplicationAboveGLinInches;
                currentForceSummary.cElement = this;

                //Pole wind load
                //Check to see what standard we should be applying.
                if (pLoadCase.StandardsBody == LoadCase.STANDARDS_BODY.CSA || pLoadCase.StandardsBody == LoadCase.STANDARDS_BODY.GO_95)
                {
                    // Under Rule 250C the pressure is scaled by Kz, Grf, the drag coefficient and
                    // the load factor; the other rule for these standards leaves out Kz and Grf.
                    if (pLoadCase.WindRuleToApply == LoadCase.WIND_RULE_TO_APPLY.Rule_250C)
                    {
                        double CalculatedForce = currentSurfaceAreaSquareFeet * pLoadCase.WindPressurePSF * currentKz * currentGrf * WindDragCoefficicent * windLoadFactor;
                        currentForceSummary.cWindLoadComponent.SetHorizontalForce(pLoadCase.GetWindAngleRadians(), CalculatedForce, windLoadFactor);
                        Forces.Add(currentForceSummary);
                    }
                    else
                    {
                        double CalculatedForce = currentSurfaceAreaSquareFeet * pLoadCase.WindPressurePSF * WindDragCoefficicent * windLoadFactor;
                        currentForceSummary.cWindLoadComponent.SetHorizontalForce(pLoadCase.GetWindAngleRadians(), CalculatedForce, windLoadFactor);
                        Forces.Add(currentForceSummary);
                    }
                }
                else
                {
                    // For any other standards body the force is area × pressure alone, and
                    // windLoadFactor is still passed on as the applied factor.
                    double CalculatedForce = currentSurfaceAreaSquareFeet * pLoadCase.WindPressurePSF;
                    currentForceSummary.cWindLoadComponent.SetHorizontalForce(pLoadCase.GetWindAngleRadians(), CalculatedForce, windLoadFactor);
                    Forces.Add(currentForceSummary);
                }

            }

            return Forces;
        }


        /// <summary>
        /// Stores only the tip radius; the groundline and butt radii are left unchanged.
        /// </summary>
        public void SetCircumAtTipIn(double pCircumAtTipIn)
        {
            RadiusAtTipInInches = pCircumAtTipIn / (Math.PI * 2);
        }

        /// <summary>
        /// Uses the tip radius already stored, so SetCircumAtTipIn comes first. The 6 ft mark is
        /// taken as 72 in above the butt, and the taper over length − 72 is extended to the full
        /// length: length 480, tip radius 3 and mark radius 6 give a taper of 3/408 and a butt
        /// radius of about 6.53.
        /// </summary>
        public void SetCircumAt6FtMarkIn(double pCircumAt6FtMarkIn)
        {
            double CircumAt6FtMarkIn = pCircumAt6FtMarkIn;
            double CircumAtTipIn = RadiusAtTipInInches * 2 * Math.PI;
            double RadBottomIn = CircumAt6FtMarkIn / (2 * Math.PI);
            double RadTopIn = CircumAtTipIn / (2 * Math.PI);
            double PoleLengthIn = LengthInInches;
            double RadialTaperPerInch = (RadBottomIn - RadTopIn) / (PoleLengthIn - 72);
            double CalculatedRadiusAtButt = RadTopIn + (PoleLengthIn * RadialTaperPerInch);
            RadiusAtButtInInches = CalculatedRadiusAtButt;
        }

        /// <summary>
        /// Interpolates from tip to butt over the full length, with the groundline at Length −
        /// SettingDepth from the tip. Tip 3.45, butt 6, length 480 and depth 72 give 3.45 + 408 ×
        /// 2.55/480 ≈ 5.62.
        /// </summary>
        public void SetRadiusAtGroundline()
        {
            double RadTopIn = RadiusAtTipInInches;
            double RadBottomIn = RadiusAtButtInInches;
            double PoleLengthIn = LengthInInches;
            double RadialTaperPerInch = ((RadBottomIn - RadTopIn) / PoleLengthIn);
            double Depth = PoleLengthIn - SettingDepthInInches;
            double CalculatedRadiusAtGL = RadTopIn + (Depth * RadialTaperPerInch);
            RadiusAtGroundlineInInches = CalculatedRadiusAtGL;
        }

        /// <summary>
        /// The taper comes from the tip and groundline radii over the exposed length, not from the
        /// butt radius, and the same taper is extended below ground. With the defaults, 72 from the
        /// butt gives 5.25 and 480 gives 3.45.
        /// </summary>
        public double RadiusAtDistanceFromButt(double pDistanceToButt)
        {
            double radiusTopInches = RadiusAtTipInInches;
            double radiusGroundLineInches = RadiusAtGroundlineInInches;
            double SetDepthInches = SettingDepthInInches;
            double PoleLengthIn = LengthInInches;
                
            double radialTaperPerInch = (radiusGroundLineInches - radiusTopInches) / (PoleLengthIn - SetDepthInches);
            double _DistanceToButtFromTip = PoleLengthIn - pDistanceToButt;
            double currentRadiusInInches = radiusTopInches + (_DistanceToButtFromTip * radialTaperPerInch);
            return currentRadiusInInches;
        }

        /// <summary>
        /// At 34 ft, 0.67 × 34 / 900 ≈ 0.0253 raised to 2/9.5 is ≈ 0.461, and × 2.01 gives ≈ 0.93.
        /// The 0.85 floor governs low heights, and the formula nearly reaches the fixed 1.85 at 900
        /// ft (≈ 1.848).
        /// </summary>
        public double Kz(double pHeightAboveGLinInches)
        {
            //CSA Standard.
            double heightAboveGLFeet = pHeightAboveGLinInches / 12;
            if (heightAboveGLFeet > 900)
            {
                return 1.85;
            }
            else
            {
                //Gust factor height >10, applies to all power structures.
                double Kz = (2.01 * Math.Pow((0.67 * heightAboveGLFeet) / 900, 2 / 9.5));
                return Math.Max(0.85, Kz);
            }
        }

        /// <summary>
        /// Builds an intensity term 0.346 × (33 / 0.67h)^(1/7) and a size term 1 / (1 + 0.56 ×
        /// 0.67h / 220), then returns (1 + 2.7 × intensity × √size) / 1.43². At 34 ft this is about
        /// 0.96. A height of 0 makes the intensity infinite.
        /// </summary>
        public double Grf(double pHeightAboveGLinInches)
        {

            //CSA
            double heightAboveGLFeet = pHeightAboveGLinInches / 12;
            double currentVerticalTurbulenceIntensity = 0.346 * Math.Pow(33 / (0.67 * heightAboveGLFeet), 1d / 7d);
            double currentROOT = 1 / (1d + 0.56 * ((0.67 * heightAboveGLFeet) / 220d)); //this is the real ROOT this should be measured in feet not meters
            double DragCylinderCoefficient_Approx = 1.43;
            return (1 + 2.7 * currentVerticalTurbulenceIntensity * Math.Pow(currentROOT, 0.5)) / Math.Pow(DragCylinderCoefficient_Approx, 2);
        }

        public class Geo
        {
            /// <summary>
            /// Stores only a radius and derives diameter and circumference on demand. The
            /// constructor assigns the field directly and accepts zero or negative values, while
            /// the Radius setter replaces any non-positive value with 0.001.
            /// </summary>
            public class Circle
            {
                //Constructor and accessor methods.
                //Written in accordance with http://msdn.microsoft.com/en-us/library/system.windows.media.geometry_members(v=vs.80).aspx
                //and with the assumption that we may want a Geometery object later based on inputs provided here.
                public Circle(CIRCLE_DEFINITION_TYPE pMeasurement, double pValue)
                {
                    switch (pMeasurement)
                    {
                        case CIRCLE_DEFINITION_TYPE.RADIUS:
                            _radius = pValue;
                            break;

                        case CIRCLE_DEFINITION_TYPE.DIAMETER:
                            _radius = ConvertDiameterToRadius(pValue);
                            break;

                        case CIRCLE_DEFINITION_TYPE.CIRCUMFERENCE:
                            _radius = ConvertCircumferenceToRadius(pValue);
                            break;
                        default:
                            throw new Exception("Unsupported Circle.Measurements.");
                    }
                }


                //Common use: Access circle geometry via 1 of 3 different measurements Radius, Diameter, Circumference.
                private double _radius;
                public double Radius
                {
                    get
                    {
                        return (_radius);
                    }
                    set
                    {
                        if (value > 0)
                        {
                            _radius = value;
                        }
                        else
                        {
                            _radius = 0.001; //Could said to 0 but will issue errors when trying to divide by 0.
                        }
                    }
                }

                public double Diameter
                {
                    get
                    {
                        return (ConvertRadiusToDiameter(_radius));
                    }
                }

                public double Circumference
                {
                    get
                    {
                        return (ConvertRadiusToCircumference(_radius));
                    }
                }

                //More or less static conversions on arbitrarty inputs.
                private static double ConvertDiameterToRadius(double pDiameter)
                {
                    return (pDiameter / 2.0);
                }

                private static double ConvertRadiusToDiameter(double pRadius)
                {
                    return (pRadius * 2.0);
                }

                private static double ConvertCircumferenceToRadius(double pCircumference)
                {
                    return (pCircumference / (2.0 * Math.PI));
                }

                private static double ConvertRadiusToCircumference(double pRadius)
                {
                    return (2.0 * pRadius * (Math.PI));
                }

                //Static things.
                public enum CIRCLE_DEFINITION_TYPE { RADIUS, DIAMETER, CIRCUMFERENCE };
            }

            /// <summary>
            /// Holds its two Circle objects by reference, so changing either circle later changes
            /// every derived quantity.
            /// </summary>
            public class RightCircularConicalFrustum
            {
                public enum FRUSTUM_END { BUTT_END, TIP_END };


                //Define the ends of the frustum in terms of distance from the "normal" location:
                //    BUTT_END is the end with a larger circle, by "normal" convention this is below the TIP_END and in accord with gravity.
                public Circle Butt { get; set; }

                //    TIP_END is the end with a smaller circle; by "normal" convention this is above the BUTT_END
                public Circle Tip { get; set; }

                public double Length { get; private set; }


                //Constructors:
                public RightCircularConicalFrustum(Circle pButt, Circle pTip, double pLength)
                {
                    // Length has a private setter, so it is fixed here, while Butt and Tip can
                    // still be replaced.
                    Butt = pButt;
                    Tip = pTip;
                    Length = pLength;
                }


                //Calculated Gemetric Quanititites:
                public double Volume
                {
                    get
                    {
                        return (
                                1.0 / 3.0 * (Math.Pow(Butt.Radius, 2.0) + Butt.Radius * Tip.Radius + Math.Pow(Tip.Radius, 2.0))
                                * Length * Math.PI
                               );
                    }
                }

                /// <summary>
                /// Radius change per unit of length, positive when the butt is the larger end.
                /// </summary>
                public double RadialTaper
                {
                    get
                    {
                        return (
                                (Butt.Radius - Tip.Radius) / Length
                               );
                    }
                }

                /// <summary>
                /// Interpolates from the tip: a distance of 0 from the butt returns the butt
                /// radius, and a distance of Length returns the tip radius.
                /// </summary>
                public double RadiusAtLength(double pDistanceToButt)
                {
                    double radiusAtLength;
                    double distanceToTip;
                    distanceToTip = Length - pDistanceToButt;
                    radiusAtLength = Tip.Radius + (distanceToTip * RadialTaper);
                    return (radiusAtLength);
                }
            }
        }

    }
}
