using System;

namespace OCalcLE_Engine
{
    /// <summary>
    /// One set of loading conditions: wind, ice, design rules, soil class and load factors.
    /// </summary>
    public class LoadCase
    {

        public LoadCase()
        {
            Name = nameof(LoadCase);
            // Wind speed is held only as pressure; 39.53 mph gives about 4 psf, and reading it
            // back takes the square root.
            WindSpeedMPH = 39.53;
            IceThicknessIn = 0.25;
            // Density in pounds per cubic inch; times 1728 it is about 57 lb/ft³.
            IceDensityLbsIn3 = 0.032986;
            StandardsBody = STANDARDS_BODY.NESC;
            WindDistrict = DISTRICT.Light;
            WindCalculation = WIND_CALCULATION.NESC_2002;
            PoleStrengthFactor = 1;
            PoleWindLoadFactor = 1;
            VerticalLoadFactor = 1;
            WireTensionLoadFactor = 1;
            ConstructionGrade = CONSRUCTION_GRADE.B;
            AtCrossing = false;
            WindRuleToApply = WIND_RULE_TO_APPLY.Rule_250B;
            SoilClass = SOIL_CLASS.Class_4;
            ApplyFSR_Per_ANSI = false;
            PDelta = 0;
            CrossarmAllowance = 0;
        }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }

        public double WindSpeedMPH
        {
            // A negative pressure makes this return NaN.
            get { return Math.Sqrt(WindPressurePSF / 0.00256); }
            set { WindPressurePSF = Math.Pow(value, 2) * 0.00256; }
        }

        public double WindPressurePSF { get; set; }

        public double WindPressurePSI
        {
            // One psf is 1/144 psi, since a square foot is 144 square inches.
            get { return WindPressurePSF / 144; }
            set { WindPressurePSF = value * 144; }
        }

        public enum WIND_CALCULATION { NESC_1997, NESC_2002, NESC_2005, NESC_2012, NA };
        public WIND_CALCULATION WindCalculation { get; set; }

        public double IceThicknessIn { get; set; }

        public double IceDensityLbsIn3 { get; set; }

        public double IceDensityLbsFt3
        {
            get { return (IceDensityLbsIn3 * Math.Pow(12, 3)); }
            set { IceDensityLbsIn3 = value / Math.Pow(12, 3); }
        }

        public enum STANDARDS_BODY { NESC, GO_95, ASCE, CSA, ASNZS_7000, Other };
        public STANDARDS_BODY StandardsBody { get; set; }

        public enum DISTRICT { Light, Medium, Medium_A, Medium_B, Heavy, Severe, Warm_Island, Special, Unset };
        public DISTRICT WindDistrict { get; set; }

        public double PoleStrengthFactor { get; set; }
        public double PoleWindLoadFactor { get; set; }
        public double VerticalLoadFactor { get; set; }
        public double WireTensionLoadFactor { get; set; }

        public bool AtCrossing { get; set; }

        public enum CONSRUCTION_GRADE { A, F, B, C, CSA_1, CSA_2, CSA_3, NA };
        public CONSRUCTION_GRADE ConstructionGrade { get; set; }

        public enum INSTALLATION_OR_REPLACEMENT { Installation, Replacement };
        public INSTALLATION_OR_REPLACEMENT InstallationOrReplacement { get; set; }

        public enum WIND_RULE_TO_APPLY { Rule_250B, Rule_250B_Alternate, Rule_250C, Rule_250D, NA };
        public WIND_RULE_TO_APPLY WindRuleToApply { get; set; }

        public enum SOIL_CLASS
        {
            Class_0 = 0, // Sound hard rock, bedrock, unweathered
            Class_1,     // Very dense and/or cemented sands, coarse gravel and cobbles
            Class_2,     // Dense fine sand, very hard silts and clays (may be preloaded)
            Class_3,     // Dense sands and gravel, hard silts and clays
            Class_4,     // Medium dense sandy gravel, very stiff to hard silts and clays
            Class_5,     // Medium dense coarse sand and sandy gravels, stiff to very stiff silts and clays
            Class_6,     // Loose to medium dense fine to coarse sand, firm to stiff clays and silts
            Class_7,     // Loose fine sand, alluvium, loess clays, soft-firm clays, varied clays, fill
            Class_8      // Peat, organic silts, inundated silts, fly ash, very loose sands, very soft to soft clays
        }
        public SOIL_CLASS SoilClass { get; set; }

        /// <summary>
        /// Gives a readable text for each soil class; any value outside the enum falls to the
        /// default text.
        /// </summary>
        public string SoilClassDescription(SOIL_CLASS pSoilClass)
        {
            switch (pSoilClass)
            {
                case SOIL_CLASS.Class_0: // Sound hard rock, bedrock, unweathered
                    return "Sound hard rock, bedrock, unweathered";
                case SOIL_CLASS.Class_1:     // Very dense and/or cemented sands, coarse gravel and cobbles
                    return "Very dense and/or cemented sands, coarse gravel and cobbles";
                case SOIL_CLASS.Class_2:     // Dense fine sand, very hard silts and clays (may be preloaded)
                    return "Dense fine sand, very hard silts and clays (may be preloaded)";
                case SOIL_CLASS.Class_3:     // Dense sands and gravel, hard silts and clays
                    return "Dense sands and gravel, hard silts and clays";
                case SOIL_CLASS.Class_4:     // Medium dense sandy gravel, very stiff to hard silts and clays
                    return "Medium dense sandy gravel, very stiff to hard silts and clays";
                case SOIL_CLASS.Class_5:     // Medium dense coarse sand and sandy gravels, stiff to very stiff silts and clays
                    return "Medium dense coarse sand and sandy gravels, stiff to very stiff silts and clays";
                case SOIL_CLASS.Class_6:     // Loose to medium dense fine to coarse sand, firm to stiff clays and silts
                    return "Loose to medium dense fine to coarse sand, firm to stiff clays and silts";
                case SOIL_CLASS.Class_7:     // Loose fine sand, alluvium, loess clays, soft-firm clays, varied clays, fill
                    return "Loose fine sand, alluvium, loess clays, soft-firm clays, varied clays, fill";
                case SOIL_CLASS.Class_8:     // Peat, organic silts, inundated silts, fly ash, very loose sands, very soft to soft clays
                    return "Peat, organic silts, inundated silts, fly ash, very loose sands, very soft to soft clays";
                default:
                    return "Unknown soile class";
            }
        }

        public bool ApplyFSR_Per_ANSI { get; set; }

        public double PDelta { get; set; }

        public double CrossarmAllowance { get; set; }

        /// <summary>
        /// Wind direction in whole degrees, stepped by cWindIncrementDegrees when sweeping
        /// directions.
        /// </summary>
        public int cWindAngleDegrees = 0;

        public const int cWindIncrementDegrees = 10;

        public double GetWindAngleRadians() { return cWindAngleDegrees * Math.PI / 180.0; }
    }
}
