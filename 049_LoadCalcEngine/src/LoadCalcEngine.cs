using System;
using System.Collections.Generic;
using System.Reflection;
using LoadCalc;
using OCalcLE_Engine;

namespace LoadCalcEngine
{
    /// <summary>
    /// Bridge from the collected data (LoadCalc) to the groundline engine (OCalcLE_Engine).
    /// </summary>
    public static class LoadCalcEngine
    {
        /// <summary>
        /// A standard wood pole key ("Standard,Length,Class,Species") with the species row and the
        /// length/class dimensions it names. The dimensions stay zero when LengthClass holds no row.
        /// </summary>
        public class WoodPoleKeyHelperAdvanced : LoadCalc.Analysis.WoodPoleKeyHelper
        {
            public PredefinedWoodPoles.WoodPole cWoodPole;
            public LengthClass.PoleDef cDimensions;

            /// <summary>
            /// This hides the base method rather than overriding it, so the lookup runs only when
            /// called through this type.
            /// </summary>
            public new void ParseWoodPoleKey(string pKey, bool pThrowOnError = true)
            {
                base.ParseWoodPoleKey(pKey, pThrowOnError);
                List<PredefinedWoodPoles.WoodPole> lTable = StandardsBody == STANDARDS_BODY.CSA ? PredefinedWoodPoles.CSA : PredefinedWoodPoles.ANSI;
                // The species combo lists names and codes, so either form names the row.
                cWoodPole = lTable.Find(w => w.Name == Species || w.Code == Species);
                // This throws whatever pThrowOnError says.
                if (cWoodPole.Name == null) throw new ArgumentException("Unknown species " + Species);
                // Circumferences stay zero unless a table row matches length and class.
                cDimensions = new LengthClass.PoleDef(Convert.ToInt32(Length), Class, 0, 0);
                List<LengthClass.PoleDef> lDefs;
                if (LengthClass.cPoleLengthClass != null && LengthClass.cPoleLengthClass.TryGetValue(cWoodPole.Table, out lDefs))
                {
                    foreach (LengthClass.PoleDef lDef in lDefs)
                        if (lDef.cLengthFt == cDimensions.cLengthFt && lDef.cClass == Class) cDimensions = lDef;
                }
            }
        }

        public class Calculator
        {
            public List<string> cDetails = new List<string>();
            private LoadCalc.Analysis cAnalysis;
            private LoadCalc.LoadCase cLoadCase;

            public Calculator(LoadCalc.Analysis pAnalysis, LoadCalc.LoadCase pLoadCase)
            {
                cAnalysis = pAnalysis;
                cLoadCase = pLoadCase;
            }

            /// <summary>
            /// Runs the engine's wind sweep on the analysis under the load case. pTestValid checks
            /// every span, equipment and guy against the load case first; pStoreResults writes the
            /// utilization, worst wind angle and guy status back into the analysis.
            /// </summary>
            public void Calculate(Schema pSchema, bool pTestValid, bool pStoreResults)
            {
                cDetails.Clear();
                if (pTestValid)
                {
                    foreach (CollectedSpan lSpan in cAnalysis.Spans) lSpan.TestValid(cLoadCase);
                    foreach (CollectedEquipment lEquipment in cAnalysis.Equipment) lEquipment.TestValid(cLoadCase);
                    foreach (CollectedGuy lGuy in cAnalysis.Guys) lGuy.TestValid(cLoadCase);
                }

                UtilizationCalculator lCalc = new UtilizationCalculator();
                lCalc.cLoadCase = BuildLoadCase();
                // The pole is built after the load case because a standard wood pole takes its
                // default setting depth from the load case's standards body and soil class.
                lCalc.cPole = BuildPole(pSchema, lCalc.cLoadCase);
                cDetails.Add("Load case: " + lCalc.cLoadCase.Name + " (" + lCalc.cLoadCase.StandardsBody + ", " + lCalc.cLoadCase.WindPressurePSF.ToString("0.##") + " psf, ice " + lCalc.cLoadCase.IceThicknessIn + " in)");
                cDetails.Add("Pole: " + lCalc.cPole.Name + ", " + Math.Round(lCalc.cPole.LengthInInches / 12.0, 2) + " ft, " + Math.Round(lCalc.PoleHeightAboveGLinInches / 12.0, 2) + " ft above groundline, groundline circumference " + lCalc.cPole.CircumferenceAtGroundlineInInches.ToString("0.#") + " in, MOR " + lCalc.cPole.ModulusOfRupture + " psi");

                foreach (CollectedSpan lSpan in cAnalysis.Spans)
                {
                    LoadCalc.LoadCase.SpanTemplate lTemplate = cLoadCase.GetSpanOrDropTemplate(lSpan);
                    // Crossarm constructions bring in the load case's lineman allowance.
                    if (lSpan.Construction.ToString().Contains("ARM")) lCalc.cHasCrossarms = true;
                    // Each bay pulls along its own bearing with the tension its length gives.
                    foreach (DistanceBearingPair lBay in lSpan.DistancesAndBearings)
                    {
                        // Each bay becomes its own source and carries the span's full Count, so a
                        // span with two bays adds two sources.
                        SpanLoadSource lSource = new SpanLoadSource(lCalc.cPole);
                        lSource.Name = lSpan.ToString();
                        lSource.Quantity = lSpan.Count;
                        lSource.HeightFromGroundlineInInches = lSpan.HeightSpecification.AbsHeightInches(cAnalysis);
                        lSource.SpanLengthInInches = lBay.DistanceInches();
                        lSource.SpanAngleInDegrees = lBay.BearingDeg;
                        lSource.DiameterInInches = lTemplate.CrossSectionIn;
                        lSource.WeightLbsPerIn = lTemplate.WeightPerLinearInchLbs;
                        lSource.WindDragCoefficient = lTemplate.WindDragCoefficient;
                        lSource.TensionInLbs = lTemplate.GetTensionValueAtLengthInFeet(lBay.DistanceFt);
                        lCalc.cLoadSources.Add(lSource);
                        cDetails.Add("Span: " + lSource);
                    }
                }

                foreach (CollectedEquipment lEquipment in cAnalysis.Equipment)
                {
                    LoadCalc.LoadCase.EquipmentTemplate lTemplate = cLoadCase.AvailableEquipment.Get(lEquipment.EquipmentTypeKey).Get(lEquipment.EquipmentSizeKey);
                    EquipmentLoadSource lSource = new EquipmentLoadSource(lCalc.cPole);
                    lSource.Name = lEquipment.ToString();
                    lSource.Quantity = lEquipment.Count;
                    lSource.HeightFromGroundlineInInches = lEquipment.HeightSpecification.AbsHeightInches(cAnalysis);
                    lSource.AngleInDegrees = lEquipment.BearingDeg;
                    lSource.OffsetInInches = lTemplate.OffestDistanceIn;
                    lSource.WeightPerUnitInLbs = lTemplate.WeightPerUnitLbs;
                    lSource.WindDragCoefficient = lTemplate.WindDragCoefficient;
                    // The template gives the wind face as an area; a square face of that area.
                    lSource.WidthInInches = lSource.HeightInInches = Math.Sqrt(lTemplate.WindAreaIn2);
                    lCalc.cLoadSources.Add(lSource);
                    cDetails.Add("Equipment: " + lSource + " X" + lSource.Quantity + " Hgt:" + Math.Round(lSource.HeightFromGroundlineInInches / 12.0) + "' Ang:" + lSource.AngleInDegrees + "°");
                }

                foreach (CollectedGuy lCollected in cAnalysis.Guys)
                {
                    GuyGroup.Guy lGuy = new GuyGroup.Guy();
                    lGuy.Key = lCollected.Key;
                    // This maps by name and throws ArgumentException if the collected guy type has
                    // no engine type of the same name.
                    lGuy.Type = (GuyGroup.Guy.GuyType)Enum.Parse(typeof(GuyGroup.Guy.GuyType), lCollected.Type.ToString());
                    lGuy.HeightIn = lCollected.HeightSpecification.AbsHeightInches(cAnalysis);
                    lGuy.LeadLengthIn = lCollected.DistanceAndBearing.DistanceInches();
                    lGuy.LeadAngleDegrees = lCollected.DistanceAndBearing.BearingDeg;
                    lGuy.WireDiameterIn = lCollected.WireDiameterIn;
                    LoadCalc.LoadCase.GuyTemplate lTemplate;
                    // A guy with no template keeps the engine's default allowed tension.
                    if (cLoadCase.AvailableGuys.TryGet(lCollected.Key, out lTemplate)) lGuy.AllowedTension = lTemplate.Capacity;
                    // The guy joins the first group that accepts it; the group's angle is
                    // recomputed after each guy is added.
                    GuyGroup lGroup = lCalc.cGuyGroups.Find(g => g.BelongsInGroup(lGuy));
                    if (lGroup == null)
                    {
                        lGroup = new GuyGroup();
                        lCalc.cGuyGroups.Add(lGroup);
                    }
                    lGroup.Guys.Add(lGuy);
                    lGroup.AngleDegrees = lGroup.MeanAngleDegrees();
                }
                foreach (GuyGroup lGroup in lCalc.cGuyGroups)
                    cDetails.Add("Guys: " + lGroup.Guys.Count + " at " + Math.Round(lGroup.AngleDegrees) + "°");

                // This call must come first, because it fills cMomentCapacity, cMomentApplied and
                // cWorstWindAngleDegrees, which are read below.
                double lUtilization = lCalc.GetMaxGroundlineCapacityUtilization();
                // A utilization of 1 (100%) or more already counts as inadequate.
                string lGuyStatus = lCalc.cGuyGroups.Count == 0 ? "Not Applicable" : (lUtilization >= 1 ? "Guys Inadequate" : "Guys Adequate");
                cDetails.Add("Moment capacity: " + lCalc.cMomentCapacity.ToString("0") + " ft-lbs");
                cDetails.Add("Applied moment: " + lCalc.cMomentApplied.ToString("0") + " ft-lbs, wind at " + lCalc.cWorstWindAngleDegrees + "°");
                cDetails.Add("Groundline capacity utilization: " + (lUtilization * 100).ToString("0.#") + "%");
                cDetails.Add("Guy status: " + lGuyStatus);

                if (pStoreResults)
                {
                    // cDetails is rebuilt on every run; the analysis changes only when
                    // pStoreResults is true.
                    cAnalysis.GroundlineCapacityUtilization = lUtilization;
                    cAnalysis.WorstWindAngleDegrees = lCalc.cWorstWindAngleDegrees;
                    cAnalysis.GuyStatus = lGuyStatus;
                }
            }

            /// <summary>
            /// Each AnalysisEnvironment entry sets the engine load case property of the same name;
            /// an empty entry keeps the engine's default.
            /// </summary>
            private OCalcLE_Engine.LoadCase BuildLoadCase()
            {
                OCalcLE_Engine.LoadCase lLoadCase = new OCalcLE_Engine.LoadCase();
                lLoadCase.Name = cLoadCase.Name;
                foreach (KeyValuePair<string, string> lPair in cLoadCase.AnalysisEnvironment)
                {
                    PropertyInfo lProp = typeof(OCalcLE_Engine.LoadCase).GetProperty(lPair.Key);
                    // Unknown property names and blank values are skipped without a note; only
                    // values that fail to convert are listed.
                    if (lProp == null || lPair.Value == null || lPair.Value.Trim() == string.Empty) continue;
                    try
                    {
                        // Enum values are trimmed and matched case-insensitively; other values go
                        // untrimmed to ChangeType in the current culture.
                        lProp.SetValue(lLoadCase, lProp.PropertyType.IsEnum ? Enum.Parse(lProp.PropertyType, lPair.Value.Trim(), true) : Convert.ChangeType(lPair.Value, lProp.PropertyType));
                    }
                    catch
                    {
                        cDetails.Add("Ignored " + lPair.Key + " = " + lPair.Value);
                    }
                }
                // This comes after the environment entries, so a GO 95 load case overrides any
                // StandardsBody entry.
                if (cLoadCase.IsGO95()) lLoadCase.StandardsBody = OCalcLE_Engine.LoadCase.STANDARDS_BODY.GO_95;
                return lLoadCase;
            }

            /// <summary>
            /// The pole key names a manufactured pole, a special wood pole of the schema or a
            /// standard wood pole. The collected height above groundline and groundline
            /// circumference win over nominal values.
            /// </summary>
            private Pole BuildPole(Schema pSchema, OCalcLE_Engine.LoadCase pLoadCase)
            {
                Pole lPole = new Pole();
                lPole.Name = cAnalysis.PoleKey;
                double lAglIn = cAnalysis.LengthAboveGroundlineIn;
                ManufacturedPole lManufactured;
                LoadCalc.WoodPole lWood;
                if (pSchema.ManufacturedPoles.TryGet(cAnalysis.PoleKey, out lManufactured))
                {
                    lPole.UseUltimateCapacity = true;
                    lPole.UltimateCapacyFtLbs = lManufactured.MomentCap;
                    // With a setting depth of 0, the pole length is its height above groundline.
                    lPole.LengthInInches = lAglIn > 0 ? lAglIn : lManufactured.LenAglFt * 12.0;
                    lPole.SettingDepthInInches = 0;
                }
                else if (pSchema.WoodPoles.TryGet(cAnalysis.PoleKey, out lWood))
                {
                    lPole.ModulusOfRupture = lWood.MOR;
                    lPole.ElasticModulus = lWood.MOE;
                    lPole.ANSI_FsrRatio = lWood.FSR;
                    lPole.LengthInInches = lAglIn > 0 ? lAglIn : lWood.LenAglFt * 12.0;
                    lPole.SettingDepthInInches = 0;
                }
                else
                {
                    WoodPoleKeyHelperAdvanced lKey = new WoodPoleKeyHelperAdvanced();
                    lKey.ParseWoodPoleKey(cAnalysis.PoleKey, true);
                    lPole.PoleClass = lKey.Class;
                    lPole.SpeciesOrMaterial = lKey.cWoodPole.Name;
                    lPole.ModulusOfRupture = lKey.cWoodPole.MOR;
                    lPole.ElasticModulus = lKey.cWoodPole.MOE;
                    lPole.ANSI_FsrRatio = lKey.cWoodPole.FSR;
                    // This uses the key's length even when no table row matched.
                    lPole.LengthInInches = lKey.cDimensions.cLengthFt * 12.0;
                    lPole.SetDefaultDepth(pLoadCase.StandardsBody, pLoadCase.SoilClass);
                    // For example, a 40 ft pole (480 in) with 414 in above groundline gets a
                    // setting depth of 66 in.
                    if (lAglIn > 0) lPole.SettingDepthInInches = lPole.LengthInInches - lAglIn;
                    // Without table circumferences the pole keeps the engine's defaults.
                    if (lKey.cDimensions.cCircumAtTipIn > 0)
                    {
                        lPole.SetCircumAtTipIn(lKey.cDimensions.cCircumAtTipIn);
                        lPole.SetCircumAt6FtMarkIn(lKey.cDimensions.cCircumAt6FtMarkIn);
                        lPole.SetRadiusAtGroundline();
                    }
                }
                // This applies to all three pole kinds and comes last, so the collected value wins
                // over the radius set from table data.
                if (cAnalysis.GroundlineCircumferenceIn > 0) lPole.CircumferenceAtGroundlineInInches = cAnalysis.GroundlineCircumferenceIn;
                return lPole;
            }
        }
    }
}
