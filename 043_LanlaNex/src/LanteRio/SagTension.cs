/*
 * Computes conductor sag and tension for one span at nominal, minimum and maximum temperature, and
 * hosts the dialog that shows and applies the results. SpanWrapper gathers a span's geometry,
 * conductor properties (area-weighted for a bundle) and load-case values into feet-and-pound
 * fields, and can save or restore them as a text file. LanteRioEngine takes a filled wrapper and
 * builds a nominal catenary from its sag, first deriving that sag from a stringing tension when
 * asked. It then finds the unstressed cable length and bisects for the tension at which catenary
 * length equals the temperature-shifted length plus elastic stretch. LanteRioForm reads results
 * from its explorer control's cCatenarySpan and, on Apply, writes tension type, tension, sag, ice
 * and wind factors back onto the span.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanteRio
    {
    /// <summary>
    /// Flat set of span inputs and results in feet, pounds, degrees Fahrenheit and inches, shared
    /// by the engine and the explorer dialog; the field defaults apply only when the parameterless
    /// constructor is used.
    /// </summary>
    public class SpanWrapper
        {
        /// <summary>
        /// Height of the span above ground line in feet, converted from inches by the constructor.
        /// </summary>
        public double SpanHeightFt;
        /// <summary>
        /// Height difference between the span ends in feet, with its sign flipped from the span's
        /// stored inch value.
        /// </summary>
        public double DeltaHeightFt;
        public double SpanLengthFt;
        /// <summary>
        /// Span direction in degrees, converted from the span's radian coordinate.
        /// </summary>
        public double SpanAngleDegrees;

        /// <summary>
        /// Starting midspan sag in feet; TensionToSagCalculation overwrites it with the sag derived
        /// from the stringing tension.
        /// </summary>
        public double InitialSagFt;
        /// <summary>
        /// Copy of the sag as first read, left unchanged by the engine.
        /// </summary>
        public double OriginalSagFt;

        public double ModulusOfElasticity;
        public double UnitWeightLbPerFt;
        /// <summary>
        /// Half of the conductor diameter value; the engine multiplies it by PercentSolid/100 and
        /// squares it in the elastic-stretch term.
        /// </summary>
        public double ConductorRadiusIn;
        /// <summary>
        /// Ice perimeter in inches: pi times the diameter for one conductor, or 2*pi times a
        /// mode-chosen radius for a bundle.
        /// </summary>
        public double ConductorIceCircumferenceIn;
        /// <summary>
        /// Width presented to wind: the diameter for one conductor, or the bundle's vertical
        /// cross-section.
        /// </summary>
        public double ConductorWindCrossSectionIn;

        /// <summary>
        /// Length change per degree, scaled by the unstressed length and the temperature difference
        /// in the engine.
        /// </summary>
        public double ThermalCoefficient;
        /// <summary>
        /// Length change per pound of average tension, applied only in the maximum-temperature
        /// solve.
        /// </summary>
        public double CreepCoefficient;

        public double NominalTemperatureF;
        public double MinimumTemperatureF;
        public double MaximumTemperatureF;

        /// <summary>
        /// Radial ice thickness taken from the load-analysis constants.
        /// </summary>
        public double IceThicknessIn;
        /// <summary>
        /// Ice density converted from pounds per cubic inch to pounds per cubic foot.
        /// </summary>
        public double IceDensityLbPerFt3;

        /// <summary>
        /// Tension the engine uses to derive sag in TensionToSagCalculation; set from the initial
        /// tension by the constructor.
        /// </summary>
        public double StringingTensionLbs;
        public double WindPressurePSI;
        public double WindAngleDeg;
        public double SpanReductionFactor = 1;
        public double WindDragCoefficient = 1;
        /// <summary>
        /// Overwritten by the constructor with the tension used to build the wrapper.
        /// </summary>
        public double OriginalTensionLbs = 1000;
        /// <summary>
        /// Percent scale 0 to 100; the constructor multiplies a fraction by 100 to fill it.
        /// </summary>
        public double PercentSolid = 75;

        public double IceFactor = 0.75;
        /// <summary>
        /// A value of zero or below makes the form lock the wind factor control; the constructor
        /// sets -1 for spans on AS7000 poles.
        /// </summary>
        public double WindFactor = 24;

        public double RatedStrength = 4500;
        /// <summary>
        /// Remaining capacity percent; the constructor sets it to 100 minus the environment's span
        /// cap threshold, so a threshold of 20 gives 80.
        /// </summary>
        public double SpanLoadThresh = 90;

        // Computed

        public double MinTempTensionLbs;
        /// <summary>
        /// The engine stores the same horizontal tension H here and in MinTempTensionLbs.
        /// </summary>
        public double MinTempHorizTensLbs;
        public double MinTempCableLengthFt;
        public double MinTempMidspanSagFt;

        public double MaxTempTensionLbs;
        public double MaxTempHorizTensLbs;
        public double MaxTempCableLengthFt;
        public double MaxTempMidspanSagFt;

        /// <summary>
        /// The nominal results are written only by a non-LOADING run of SagToTensionCalculation.
        /// </summary>
        public double NomTempTensionLbs;
        public double NomTempHorizTensLbs;
        public double NomTempCableLengthFt;
        public double NomTempMidspanSagFt;

        /// <summary>
        /// Leaves every field at its declared default so values can be set by hand or loaded with
        /// Restore.
        /// </summary>
        public SpanWrapper()
            {
            }

        /// <summary>
        /// Reads a span and optional load constants and converts everything to the wrapper's units;
        /// temperatures come from built-in defaults, then the environment, then the span's own
        /// override. With pUseDefaultTension the span's default tension is preferred over its
        /// stored tension, and any tension below 10 lb becomes 100 lb.
        /// </summary>
        public SpanWrapper(LanlaNex.PPLSpan pSpan, LanlaNex.LoadAnalysisConstants pLAC, bool pUseDefaultTension)
            {
            // Sag and span length arrive in inches and are divided by 12 further down.
            double tInitialSag = pSpan.GetValueDouble("MidspanDeflection");
            double tSpanLengthIn = pSpan.GetValueDouble("SpanDistanceInInches");
            double tDeltaHeightIn = pSpan.GetValueDouble("SpanEndHeightDelta");
            double tRatedStrength = pSpan.GetValueDouble("RatedStrength");
            WindDragCoefficient = pSpan.GetValueDouble("WindDragCoef");
            // A zero or negative drag coefficient is replaced by 1.
            if (WindDragCoefficient <= 0) WindDragCoefficient = 1;

            // Fallback temperatures used when there are no load constants and no span override.
            double tNomTmpF = 60;
            double tMinTmpF = 0;
            double tMaxTmpF = 250;

            pSpan.ClearCachedValues();

            if (pLAC != null)
                {
                tNomTmpF = pLAC.cEnvironment.GetValueDouble("Temperature");
                tMinTmpF = pLAC.cEnvironment.GetValueDouble("TempMin");
                tMaxTmpF = pLAC.cEnvironment.GetValueDouble("TempMax");
                }

            // Span override compared as a string; when set, the span's temperatures replace the
            // environment's.
            if (pSpan.GetValueAndConvertToString("OverrideTemp") == "True")
                {
                tNomTmpF = pSpan.GetValueDouble("Temperature");
                tMinTmpF = pSpan.GetValueDouble("TempMin");
                tMaxTmpF = pSpan.GetValueDouble("TempMax");
                }

            double tInitTensionLbs = 0;
            // A default tension below 10 lb counts as unset, so the stored tension is used
            // instead; for example DefaultTension 5 falls back to "Tension".
            if (pUseDefaultTension)
                {
                tInitTensionLbs = pSpan.DefaultTension;
                if (tInitTensionLbs < 10)
                    tInitTensionLbs = pSpan.GetValueDouble("Tension");
                }
            else
                {
                tInitTensionLbs = pSpan.GetValueDouble("Tension");
                }
            // A final floor: a stored tension of 0 becomes 100 lb so the later solves never start
            // from zero.
            if (tInitTensionLbs < 10)
                tInitTensionLbs = 100;


            // Starting values that the bundle or single-conductor branch below replaces.
            double tPercentSolid = 1;
            double tConductorRadiusIn = 0.5;
            double tModulusOfElasticity = 1.12e6;
            double tUnitWeightLbPerIn = 0.1;
            double tThermalCoefficient = 0;
            double tCreepCoefficient = 0;

            // Pi times the diameter value gives the ice perimeter of a round conductor.
            double tConductorIceCircumferenceIn = tConductorRadiusIn * Math.PI;
            double tConductorWindCrossSectionIn = tConductorRadiusIn;

            double tIceFactor = 0.75;
            double tWindFactor = 24;

            // A bundle combines its child conductors into one equivalent conductor; a plain span
            // takes its own values in the else branch.
            if (pSpan is LanlaNex.PPLSpanBundle)
                {
                double tTotalCrossSectionalArea = 0;
                // Weight is summed from zero: the bundle's own pounds per inch plus each child's.
                tUnitWeightLbPerIn = 0;

                var tAreaList = new List<double>();
                var tEList = new List<double>();
                var tThermalList = new List<double>();
                var tCreepList = new List<double>();

                double tTempValue = pSpan.GetValueDouble("PoundsPerInch");
                tUnitWeightLbPerIn += tTempValue;

                // Children that are not spans contribute nothing.
                foreach (var tx in pSpan.Children)
                    {
                    if (tx is LanlaNex.PPLSpan)
                        {
                        double tCondPercentSolid = tx.GetValueDouble("PercentSolid");
                        double tCondDiameter = tx.GetValueDouble("ConductorDiameter");
                        double tCondEValue = tx.GetValueDouble("ModulusOfElasticity");
                        // Solid area is pi times the radius squared times the solid fraction; a
                        // 0.5 in diameter at 0.75 solid gives about 0.147 square inches.
                        double tCrossSectionalArea = Math.PI * Math.Pow(tCondDiameter / 2, 2) * tCondPercentSolid;
                        tTotalCrossSectionalArea += tCrossSectionalArea;
                        tAreaList.Add(tCrossSectionalArea);
                        tEList.Add(tCondEValue);
                        double tWeightScale = 1.0;
                        // A conductor that stops at a tap adds only the share of its weight up to
                        // the tap, offset over span length; a 600 in offset on a 2400 in span
                        // scales its weight by 0.25.
                        if (tx.GetValueBoolean("StopAtTap"))
                            {
                            var tap = (tx as LanlaNex.PPLSpan).GetTap();
                            if (tap != null)
                                {
                                // Both lengths are floored at 0.1 in so the ratio never divides by
                                // zero.
                                double tOffsetIn = Math.Max(0.1, tap.GetValueDouble("OffsetInches"));
                                double tSpanLengthIn2 = Math.Max(0.1, tx.GetValueDouble("SpanDistanceInInches"));
                                tWeightScale = tOffsetIn / tSpanLengthIn2;
                                }
                            }
                        tTempValue = tx.GetValueDouble("PoundsPerInch") * tWeightScale;
                        tUnitWeightLbPerIn += tTempValue;

                        double tThermalCoeff = tx.GetValueDouble("ThermalCoefficient");
                        tThermalList.Add(tThermalCoeff);

                        double tCreepCoeff = tx.GetValueDouble("CreepCoefficient");
                        tCreepList.Add(tCreepCoeff);
                        }
                    }

                tPercentSolid = 1;
                // Diameter of one circle with the total area; 0.147 square inches gives about
                // 0.433 in, which is halved later into ConductorRadiusIn.
                tConductorRadiusIn = Math.Sqrt(tTotalCrossSectionalArea / Math.PI) * 2;
                tModulusOfElasticity = 0;
                tThermalCoefficient = 0;
                tCreepCoefficient = 0;
                // Area-weighted averages of modulus, thermal and creep; areas 0.2 and 0.6 with
                // moduli 10e6 and 2e6 average to 4e6. With no child spans the loop does not run
                // and all three stay zero.
                for (int i = 0; i < tAreaList.Count; ++i)
                    {
                    tModulusOfElasticity += tEList[i] * tAreaList[i] / tTotalCrossSectionalArea;
                    tThermalCoefficient += tThermalList[i] * tAreaList[i] / tTotalCrossSectionalArea;
                    tCreepCoefficient += tCreepList[i] * tAreaList[i] / tTotalCrossSectionalArea;
                    }

                LanlaNex.PPLSpanBundle tSpanBundle = (LanlaNex.PPLSpanBundle)pSpan;
                tSpanBundle.ClearCachedValues();
                double tem_rad = tConductorRadiusIn;
                // The ice circumference uses a radius chosen by ice mode. INDIVIDUAL and
                // CONCAVE_HULL both use the total circle radius, and any other mode is expected to
                // be CONVEX_HULL.
                if (tSpanBundle.IceMode == LanlaNex.PPLSpanBundle.WINDICE_MODE.MIN_CIRCLE)
                    {
                    // MIN_CIRCLE sizes ice on the smallest circle around the whole bundle.
                    tem_rad = tSpanBundle.BundleBoundingCircleRadius;
                    }
                else if (tSpanBundle.IceMode == LanlaNex.PPLSpanBundle.WINDICE_MODE.INDIVIDUAL)
                    {
                    tem_rad = tSpanBundle.BundleTotalCircleRadius;
                    }
                else if (tSpanBundle.IceMode == LanlaNex.PPLSpanBundle.WINDICE_MODE.CONCAVE_HULL)
                    {
                    tem_rad = tSpanBundle.BundleTotalCircleRadius;
                    }
                else
                    {
                    // Any mode not matched above takes the convex-hull effective radius.
                    LanlaNex.PPLMain.DebugAssert(tSpanBundle.IceMode == LanlaNex.PPLSpanBundle.WINDICE_MODE.CONVEX_HULL);
                    tem_rad = tSpanBundle.BundleBoundingHullEffectiveRadius;
                    }
                // The chosen radius becomes a full circle perimeter for ice accumulation.
                tConductorIceCircumferenceIn = tem_rad * 2 * Math.PI;
                tConductorWindCrossSectionIn = tSpanBundle.BundleVerticalCrossSection;

                // Unless the bundle is "Bonded", its own solid fraction, diameter and modulus
                // replace the values derived from the children; a bonded bundle keeps the derived
                // ones.
                if (pSpan.TypeString != "Bonded")
                    {
                    tPercentSolid = pSpan.GetValueDouble("PercentSolid");
                    tConductorRadiusIn = pSpan.GetValueDouble("ConductorDiameter");
                    tModulusOfElasticity = pSpan.GetValueDouble("ModulusOfElasticity");
                    }
                // The bundle's own thermal and creep values replace the area-weighted averages for
                // every bundle type.
                tThermalCoefficient = pSpan.GetValueDouble("ThermalCoefficient");
                tCreepCoefficient = pSpan.GetValueDouble("CreepCoefficient");
                tIceFactor = pSpan.GetValueDouble("IceAccumulationFactor");
                tWindFactor = pSpan.GetValueDouble("WindTensionFactor");

                LanlaNex.PPLPole tPole0 = pSpan.GetPole();
                // A span whose pole has AS7000 set gets wind factor -1, which the form treats as
                // locked.
                if (tPole0?.AS7000 == true) tWindFactor = -1;
                }
            else
                {
                // A single conductor reads every material property directly from the span.
                tPercentSolid = pSpan.GetValueDouble("PercentSolid");
                tConductorRadiusIn = pSpan.GetValueDouble("ConductorDiameter");
                tModulusOfElasticity = pSpan.GetValueDouble("ModulusOfElasticity");
                tUnitWeightLbPerIn = pSpan.GetValueDouble("PoundsPerInch");
                tThermalCoefficient = pSpan.GetValueDouble("ThermalCoefficient");
                tCreepCoefficient = pSpan.GetValueDouble("CreepCoefficient");
                tConductorIceCircumferenceIn = tConductorRadiusIn * Math.PI;
                tConductorWindCrossSectionIn = tConductorRadiusIn;
                tIceFactor = pSpan.GetValueDouble("IceAccumulationFactor");
                tWindFactor = pSpan.GetValueDouble("WindTensionFactor");

                LanlaNex.PPLPole tPole1 = pSpan.GetPole();
                if (tPole1?.AS7000 == true) tWindFactor = -1;
                }

            // The span override is checked again, here as a boolean, before the values are copied
            // into the fields.
            if (pSpan.GetValueBoolean("OverrideTemp"))
                {
                tNomTmpF = pSpan.GetValueDouble("Temperature");
                tMinTmpF = pSpan.GetValueDouble("TempMin");
                tMaxTmpF = pSpan.GetValueDouble("TempMax");
                }

            // The minimum-temperature tension and the stringing tension both start from the same
            // initial tension.
            MinTempTensionLbs = tInitTensionLbs;
            StringingTensionLbs = tInitTensionLbs;
            // Inch values from the span are divided by 12 to give feet.
            SpanHeightFt = pSpan.GetRealWorldHeightFromGL() / 12;
            SpanLengthFt = tSpanLengthIn / 12;
            SpanAngleDegrees = pSpan.GetRealWorldCoordinateA() * 180 / Math.PI;
            // The negation flips the sign convention of the span's end-height delta.
            DeltaHeightFt = -tDeltaHeightIn / 12;

            InitialSagFt = tInitialSag / 12;
            OriginalSagFt = InitialSagFt;
            OriginalTensionLbs = tInitTensionLbs;
            MinTempMidspanSagFt = tInitialSag / 12;

            ModulusOfElasticity = tModulusOfElasticity;
            // Halves the diameter value held in tConductorRadiusIn.
            ConductorRadiusIn = tConductorRadiusIn / 2;
            ConductorIceCircumferenceIn = tConductorIceCircumferenceIn;
            ConductorWindCrossSectionIn = tConductorWindCrossSectionIn;

            // Fraction to percent, so 0.75 is stored as 75.
            PercentSolid = tPercentSolid * 100;
            // Pounds per inch times 12 gives pounds per foot.
            UnitWeightLbPerFt = tUnitWeightLbPerIn * 12;
            NominalTemperatureF = tNomTmpF;
            MinimumTemperatureF = tMinTmpF;
            MaximumTemperatureF = tMaxTmpF;
            ThermalCoefficient = tThermalCoefficient;
            CreepCoefficient = tCreepCoefficient;
            RatedStrength = tRatedStrength;

            // Without load constants the ice, wind and threshold fields keep their declared
            // defaults.
            if (pLAC != null)
                {
                IceThicknessIn = pLAC.cIceThickness;
                // Multiplying by 12 cubed turns a per-cubic-inch density into a per-cubic-foot
                // one.
                IceDensityLbPerFt3 = pLAC.cIceDensity * Math.Pow(12, 3);
                WindAngleDeg = pLAC.cWindAngle * 180 / Math.PI;
                // Dividing by 144 turns a per-square-foot pressure into a per-square-inch one.
                WindPressurePSI = pLAC.cWindPressure / 144;
                if (pLAC.cEnvironment != null)
                    {
                    SpanLoadThresh = 100 - pLAC.cEnvironment.GetValueDouble("Span Cap Thresh");
                    }
                }

            IceFactor = tIceFactor;
            WindFactor = tWindFactor;
            }

        /// <summary>
        /// Span length converted for metric display.
        /// </summary>
        public double SpanLengthMeters => LanlaNex.PPLGridModel.Attribute.FeetToMeters(SpanLengthFt);

        /// <summary>
        /// Writes 29 fields as text, one per line, to pPath or to TensionCalcSave.dat in the temp
        /// folder; Restore reads them back in the same order, so both lists must change together.
        /// Any delete or write error is swallowed, leaving no file or a partial one.
        /// </summary>
        public void Save(string pPath = null)
            {
            // Serialization, using straight up text to save program state.
            string tpath = System.IO.Path.GetTempPath() + @"\TensionCalcSave.dat";
            if (pPath != null)
                tpath = pPath;

            // Delete the file if it exists.
            try
                {
                LanlaNex.PPLMain.FileDelete(tpath);
                }
            catch
                {
                }

            //Create the file.
            try
                {
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(tpath))
                    {
                    sw.WriteLine(SpanHeightFt.ToString());
                    sw.WriteLine(DeltaHeightFt.ToString());
                    sw.WriteLine(SpanLengthFt.ToString());
                    sw.WriteLine(SpanAngleDegrees.ToString());
                    sw.WriteLine(InitialSagFt.ToString());

                    sw.WriteLine(MinTempMidspanSagFt.ToString());
                    sw.WriteLine(ModulusOfElasticity.ToString());
                    sw.WriteLine(UnitWeightLbPerFt.ToString());
                    sw.WriteLine(ConductorRadiusIn.ToString());
                    sw.WriteLine(ThermalCoefficient.ToString());
                    sw.WriteLine(NominalTemperatureF.ToString());
                    sw.WriteLine(MinimumTemperatureF.ToString());
                    sw.WriteLine(MaximumTemperatureF.ToString());
                    sw.WriteLine(IceThicknessIn.ToString());
                    sw.WriteLine(IceDensityLbPerFt3.ToString());
                    sw.WriteLine(StringingTensionLbs.ToString());
                    sw.WriteLine(MinTempTensionLbs.ToString());
                    sw.WriteLine(MinTempHorizTensLbs.ToString());
                    sw.WriteLine(MinTempCableLengthFt.ToString());
                    sw.WriteLine(WindPressurePSI.ToString());
                    sw.WriteLine(WindAngleDeg.ToString());
                    sw.WriteLine(PercentSolid.ToString());
                    sw.WriteLine(CreepCoefficient.ToString());
                    sw.WriteLine(ConductorIceCircumferenceIn.ToString());
                    sw.WriteLine(ConductorWindCrossSectionIn.ToString());
                    sw.WriteLine(RatedStrength.ToString());
                    sw.WriteLine(SpanLoadThresh.ToString());
                    sw.WriteLine(IceFactor.ToString());
                    sw.WriteLine(WindFactor.ToString());
                    }
                }
            catch
                {
                }
            }

        public void Restore(string pPath = null)
            {
            // Serialization, using straight up text to save and restore program state.
            string tpath = System.IO.Path.GetTempPath() + @"\TensionCalcSave.dat";
            if (pPath != null) tpath = pPath;

            if (System.IO.File.Exists(tpath))
                {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(tpath))
                    {
                    if (sr.EndOfStream) throw new Exception();
                    SpanHeightFt = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    DeltaHeightFt = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    SpanLengthFt = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    SpanAngleDegrees = Convert.ToDouble(sr.ReadLine());

                    if (sr.EndOfStream) throw new Exception();
                    InitialSagFt = Convert.ToDouble(sr.ReadLine());

                    if (sr.EndOfStream) throw new Exception();
                    MinTempMidspanSagFt = Convert.ToDouble(sr.ReadLine());

                    if (sr.EndOfStream) throw new Exception();
                    ModulusOfElasticity = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    UnitWeightLbPerFt = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    ConductorRadiusIn = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    ThermalCoefficient = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    NominalTemperatureF = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    MinimumTemperatureF = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    MaximumTemperatureF = Convert.ToDouble(sr.ReadLine());

                    if (sr.EndOfStream) throw new Exception();
                    IceThicknessIn = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    IceDensityLbPerFt3 = Convert.ToDouble(sr.ReadLine());

                    if (sr.EndOfStream) throw new Exception();
                    StringingTensionLbs = Convert.ToDouble(sr.ReadLine());

                    if (sr.EndOfStream) throw new Exception();
                    MinTempTensionLbs = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    MinTempHorizTensLbs = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    MinTempCableLengthFt = Convert.ToDouble(sr.ReadLine());

                    if (sr.EndOfStream) throw new Exception();
                    WindPressurePSI = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    WindAngleDeg = Convert.ToDouble(sr.ReadLine());

                    if (sr.EndOfStream) throw new Exception();
                    PercentSolid = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    CreepCoefficient = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    ConductorIceCircumferenceIn = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    ConductorWindCrossSectionIn = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    RatedStrength = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    SpanLoadThresh = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    IceFactor = Convert.ToDouble(sr.ReadLine());
                    if (sr.EndOfStream) throw new Exception();
                    WindFactor = Convert.ToDouble(sr.ReadLine());
                    }
                }
            }
        }

    /// <summary>
    /// Solves a span's catenary at nominal, minimum and maximum temperature; cCatenarySpan must be
    /// set before either calculation is called.
    /// </summary>
    public class LanteRioEngine
        {
        #region MEMBERS

        /// <summary>
        /// Catenary as built from the nominal sag, kept for display and for the nominal results.
        /// </summary>
        public OBRAVOCatenary cNominalCatenary;
        /// <summary>
        /// Catenary solved at minimum temperature; its average tension also feeds the creep term of
        /// the maximum-temperature solve.
        /// </summary>
        public OBRAVOCatenary cMinTempCatenary;
        /// <summary>
        /// Set only by a non-LOADING run.
        /// </summary>
        public OBRAVOCatenary cMaxTempCatenary;
        public SpanWrapper cCatenarySpan;

        /// <summary>
        /// LOADING solves only the minimum-temperature case; CLEARANCE also solves maximum
        /// temperature and writes all results into cCatenarySpan.
        /// </summary>
        public enum MODE
            {
            LOADING,
            CLEARANCE
            }

        /// <summary>
        /// Turns the stringing tension into a sag and then runs the sag-based solve, so both entry
        /// points end in SagToTensionCalculation.
        /// </summary>
        public void TensionToSagCalculation(MODE pMode)
            {
            OBRAVOCatenary tNominalCatenary = new OBRAVOCatenary(cCatenarySpan, false);
            tNominalCatenary.w = cCatenarySpan.UnitWeightLbPerFt;
            tNominalCatenary.H = cCatenarySpan.StringingTensionLbs;
            tNominalCatenary.ComputeD();
            // The derived sag replaces the wrapper's sag before the sag-based solve reads it.
            cCatenarySpan.InitialSagFt = tNominalCatenary.D;
            SagToTensionCalculation(pMode);
            }

        /// <summary>
        /// Builds the nominal catenary from the sag, finds its unstressed length, then bisects
        /// tension at minimum and, outside LOADING, maximum temperature.
        /// </summary>
        public void SagToTensionCalculation(MODE pMode)
            {
            OBRAVOCatenary tNominalCatenary = null;
            // The minimum-temperature sag is set to the input sag before the OBRAVOCatenary
            // constructor receives cCatenarySpan.
            cCatenarySpan.MinTempMidspanSagFt = cCatenarySpan.InitialSagFt;
            tNominalCatenary = new OBRAVOCatenary(cCatenarySpan, false);

            // Nominal results are computed on a clone, in this order, so tNominalCatenary stays
            // free for the solves below.
            cNominalCatenary = tNominalCatenary.Clone();
            cNominalCatenary.w = cCatenarySpan.UnitWeightLbPerFt;
            cNominalCatenary.ComputeH();
            cNominalCatenary.ComputeXl();
            cNominalCatenary.ComputeXr();
            cNominalCatenary.ComputeDl();
            cNominalCatenary.ComputeDr();
            cNominalCatenary.ComputeTl();
            cNominalCatenary.ComputeTr();
            cNominalCatenary.ComputeTav();
            cNominalCatenary.ComputeL();

            // Unstressed length that both temperature lengths are scaled from.
            double tL = tNominalCatenary.ZeroTensionLength();

            double tDeltaT = cCatenarySpan.MinimumTemperatureF - cCatenarySpan.NominalTemperatureF;
            // Thermal scaling: with 300 ft, coefficient 1e-5 and a 60 degree drop, 300 -
            // 300*1e-5*60 = 299.82 ft.
            double tLengthAtTmpMin = tL + tL * cCatenarySpan.ThermalCoefficient * tDeltaT;
            // The length is not allowed below half the unstressed length.
            tLengthAtTmpMin = Math.Max(tL / 2, tLengthAtTmpMin);
            LanlaNex.PPLMain.DebugAssert(tL > 1);
            LanlaNex.PPLMain.DebugAssert(tLengthAtTmpMin > 1);

            //	Remember the nominal catenary tension for later (restore at the end)
            OBRAVOCatenary tNominalCatenaryNominal = tNominalCatenary.Clone();

            // The nominal state is saved just before this, so the maximum-temperature solve can
            // start from it instead of the changed minimum-temperature state.
            tNominalCatenary.Computew(true);

            // Area-like term built from ConductorRadiusIn and the solid fraction, floored so the
            // stretch formula never divides by zero.
            double tCondCrossSectionIn2 = cCatenarySpan.ConductorRadiusIn * (cCatenarySpan.PercentSolid / 100);
            tCondCrossSectionIn2 = Math.Max(tCondCrossSectionIn2, 1e-07);

            //	Sag/tension solution at temperature min
            //	We need to solve the catenary with the horizontal tension adjested so the
            //	field length computed via the length equations equals the length at min tmp (tLengthAtTmpMin)
            bool tLoopDone = false;
            // Bisection starts at 500 lb with an upward step of 100 lb.
            double tTension = 500;
            double tInitTenDelta = 100;

            while (!tLoopDone)
                {
                // Elastic stretch in feet for this tension: length times tension over (pi times
                // the term squared times modulus), with the inch conversion undone at the next
                // line.
                double tLoaded1 = tLengthAtTmpMin * 12 * tTension / (Math.PI * Math.Pow(tCondCrossSectionIn2, 2) * cCatenarySpan.ModulusOfElasticity);
                tLoaded1 = tLoaded1 / 12;
                // The catenary is evaluated at the current guess before the guess is stepped, so
                // the catenary keeps the last evaluated tension, not the final tTension.
                tNominalCatenary.H = tTension;
                tNominalCatenary.ComputeL();
                tNominalCatenary.ComputeD();
                tNominalCatenary.ComputeDl();
                tNominalCatenary.ComputeDr();

                // Extra length the catenary has over the thermal length; the target is where this
                // equals the elastic stretch.
                double tLoadedLengthWithTension = tNominalCatenary.L - tLengthAtTmpMin;
                // Stepping up, the tension keeps rising while the catenary's extra length still
                // exceeds the stretch.
                if (tInitTenDelta > 0)
                    {
                    if (tLoadedLengthWithTension > tLoaded1)
                        {
                        tTension += tInitTenDelta;
                        }
                    else
                        {
                        // Overshoot reverses the direction and halves the step: 100, -50, 25,
                        // -12.5 and so on.
                        tInitTenDelta = -tInitTenDelta / 2;
                        tTension += tInitTenDelta;
                        // The loop ends once the step falls below 0.25 lb, after nine reversals
                        // from the 100 lb start (0.195 lb).
                        if (Math.Abs(tInitTenDelta) < 0.25) tLoopDone = true;
                        }
                    }
                else
                    {
                    // Stepping down, the tension keeps falling while the extra length is below the
                    // stretch.
                    if (tLoadedLengthWithTension < tLoaded1)
                        {
                        tTension += tInitTenDelta;
                        }
                    else
                        {
                        tInitTenDelta = -tInitTenDelta / 2;
                        tTension += tInitTenDelta;
                        if (Math.Abs(tInitTenDelta) < 0.25) tLoopDone = true;
                        }
                    }
                }

            // End tensions and their average are computed only once H is settled.
            tNominalCatenary.ComputeTl();
            tNominalCatenary.ComputeTr();
            tNominalCatenary.ComputeTav();
            // A clone is kept because the same catenary object is reused for the
            // maximum-temperature solve.
            cMinTempCatenary = tNominalCatenary.Clone();

            // LOADING stops here with only cMinTempCatenary set; no results are written into
            // cCatenarySpan.
            if (pMode != MODE.LOADING)
                {
                // copy nominal back
                tNominalCatenary.Copy(tNominalCatenaryNominal);

                // Maximum-temperature length: thermal growth from the same unstressed length.
                tDeltaT = cCatenarySpan.MaximumTemperatureF - cCatenarySpan.NominalTemperatureF;
                double tLengthAtTmpMax = tL + tL * cCatenarySpan.ThermalCoefficient * tDeltaT;
                // Creep adds length in proportion to the minimum-temperature average tension, so
                // the order of the two solves matters.
                tLengthAtTmpMax += tL * cCatenarySpan.CreepCoefficient * cMinTempCatenary.Tav;
                tLengthAtTmpMax = Math.Max(tL / 2, tLengthAtTmpMax);
                LanlaNex.PPLMain.DebugAssert(tL > 1);
                LanlaNex.PPLMain.DebugAssert(tLengthAtTmpMax > 1);

                //	Sag/tension solution at temperature max
                tNominalCatenary.Computew(false);

                // The second bisection restarts at 500 lb and 100 lb, with the same rules as the
                // first.
                tLoopDone = false;
                tTension = 500;
                tInitTenDelta = 100;

                while (!tLoopDone)
                    {
                    // Elastic stretch for the maximum-temperature length at the current guess.
                    double tLoaded2 = tLengthAtTmpMax * 12 * tTension / (Math.PI * Math.Pow(tCondCrossSectionIn2, 2) * cCatenarySpan.ModulusOfElasticity);
                    tLoaded2 = tLoaded2 / 12;
                    tNominalCatenary.H = tTension;
                    tNominalCatenary.ComputeL();
                    tNominalCatenary.ComputeD();
                    tNominalCatenary.ComputeDl();
                    tNominalCatenary.ComputeDr();

                    double tLoadedLengthWithTension = tNominalCatenary.L - tLengthAtTmpMax;
                    if (tInitTenDelta > 0)
                        {
                        if (tLoadedLengthWithTension > tLoaded2)
                            {
                            tTension += tInitTenDelta;
                            }
                        else
                            {
                            tInitTenDelta = -tInitTenDelta / 2;
                            tTension += tInitTenDelta;
                            if (Math.Abs(tInitTenDelta) < 0.25) tLoopDone = true;
                            }
                        }
                    else
                        {
                        if (tLoadedLengthWithTension < tLoaded2)
                            {
                            tTension += tInitTenDelta;
                            }
                        else
                            {
                            tInitTenDelta = -tInitTenDelta / 2;
                            tTension += tInitTenDelta;
                            if (Math.Abs(tInitTenDelta) < 0.25) tLoopDone = true;
                            }
                        }
                    }

                // No end tensions are computed for the maximum-temperature catenary before
                // cloning.
                cMaxTempCatenary = tNominalCatenary.Clone();

                // Results are copied into the wrapper, where the form reads them on Apply.
                cCatenarySpan.MinTempTensionLbs = cMinTempCatenary.H;
                cCatenarySpan.MinTempHorizTensLbs = cMinTempCatenary.H;
                cCatenarySpan.MinTempCableLengthFt = cMinTempCatenary.L;
                cCatenarySpan.MinTempMidspanSagFt = cMinTempCatenary.D;

                cCatenarySpan.MaxTempTensionLbs = cMaxTempCatenary.H;
                cCatenarySpan.MaxTempHorizTensLbs = cMaxTempCatenary.H;
                cCatenarySpan.MaxTempCableLengthFt = cMaxTempCatenary.L;
                cCatenarySpan.MaxTempMidspanSagFt = cMaxTempCatenary.D;

                cCatenarySpan.NomTempTensionLbs = cNominalCatenary.H;
                cCatenarySpan.NomTempHorizTensLbs = cNominalCatenary.H;
                cCatenarySpan.NomTempCableLengthFt = cNominalCatenary.L;
                cCatenarySpan.NomTempMidspanSagFt = cNominalCatenary.D;
                }
            }

        #endregion MEMBERS
        }

    /// <summary>
    /// Dialog around the catenary explorer; with a span it applies results back to that span,
    /// without one it runs standalone and keeps its values through the explorer's save and load.
    /// </summary>
    public class LanteRioForm : Form
        {
        private LanlaNex.PPLSpan cSpan;
        private LanlaNex.PPLMain cOBRAVOMain;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the working SpanWrapper as cCatenarySpan and the sag and tension text boxes read
        /// on Apply.
        /// </summary>
        private OBRAVOCatenaryExplorer obravoCatenaryExplorer1;

        /// <summary>
        /// Fields are set before InitializeComponent because building the explorer reads
        /// cOBRAVOMain.FlatVisualStyle.
        /// </summary>
        public LanteRioForm(LanlaNex.PPLSpan pSpan, LanlaNex.LoadAnalysisConstants pLAC, LanlaNex.PPLMain pOBRAVOMain, bool pReferenceOnly)
            {
            this.cSpan = pSpan;
            this.cOBRAVOMain = pOBRAVOMain;
            InitializeComponent();
            this.obravoCatenaryExplorer1.cOBRAVOMain = cOBRAVOMain;
            // Restores the saved checked state of the explorer's auto-scale checkbox.
            cOBRAVOMain.RestoreCheckedState(obravoCatenaryExplorer1.autoScaleYaxisCatenary);

            if (!DesignMode)
                {
                // Cancel is the result unless Apply succeeds.
                DialogResult = DialogResult.Cancel;

                obravoCatenaryExplorer1.Initialize(pSpan, pLAC, pReferenceOnly);

                if (pSpan != null)
                    {
                    // Apply is wired only when there is a span to write to.
                    obravoCatenaryExplorer1.buttonApply.Click += buttonApply_Click;
                    }
                }
            }

        /// <summary>
        /// Lets the user keep or change the span's tension type, then writes the values that type
        /// needs and closes with OK.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
            {
            if (cSpan != null)
                {
                // Index order here defines the menu ids 200 and up, so entries must not be
                // reordered without checking the lookup below.
                StringCollection tTypeCollection = new StringCollection();
                tTypeCollection.Add("Static");
                tTypeCollection.Add("Slack");
                tTypeCollection.Add("Sag to Tension");
                tTypeCollection.Add("Tension to Sag");
                // "Manual" is offered only when manual tension is globally allowed.
                if (LanlaNex.PPLMain.gAllowManualTension)
                    {
                    tTypeCollection.Add("Manual");
                    }

                string tExistingTenType = cSpan.GetValueString("Tension Type");

                LanlaNex.PPLPopupMenu tPopupMenu = new LanlaNex.PPLPopupMenu();
                // Id 100 keeps the current type; id 0 cancels.
                tPopupMenu.AppendString(100, "&Apply Keeping Mode as \"" + tExistingTenType + "\"");
                tPopupMenu.AppendSeparator();
                // The counter advances for every type, including the skipped current one, so id
                // 200 plus index always maps back to the collection; with "Slack" current the ids
                // are 200, 202 and 203.
                int cnt = 0;
                foreach (string s in tTypeCollection)
                    {
                    if (s != tExistingTenType)
                        {
                        tPopupMenu.AppendString(200 + cnt, "Change Type to \"&" + s + "\" and Apply");
                        }
                    ++cnt;
                    }

                tPopupMenu.AppendSeparator();
                tPopupMenu.AppendString(0, "&Cancel");
                Point tLocation = Cursor.Position;
                // Shows the menu at the cursor and returns the chosen id.
                int tRetVal = tPopupMenu.TrackPopupMenu(tLocation, this);
                tPopupMenu.DestroyMenu();

                string tNew = String.Empty;
                // Cancel, or closing the menu without a choice, returns below 100 and leaves the
                // span unchanged.
                if (tRetVal >= 100)
                    {
                    tNew = tExistingTenType;
                    // Ids of 200 and up map to a type index clamped to the collection; 202 gives
                    // "Sag to Tension".
                    if (tRetVal >= 200) tNew = tTypeCollection[Math.Min(Math.Max(0, tRetVal - 200), tTypeCollection.Count - 1)];

                    cSpan.SetValue("Tension Type", tNew);
                    switch (tNew)
                        {
                        case "Static":
                        case "Manual":
                            // Static and Manual store the minimum-temperature tension and sag,
                            // with sag converted from feet to inches.
                            cSpan.SetValue("Tension", obravoCatenaryExplorer1.cCatenarySpan.MinTempTensionLbs);
                            cSpan.SetValue("MidspanDeflection", obravoCatenaryExplorer1.cCatenarySpan.MinTempMidspanSagFt * 12);

                            break;

                        case "Slack":
                            // Slack stores its tension under SlackTension instead of Tension.
                            cSpan.SetValue("SlackTension", obravoCatenaryExplorer1.cCatenarySpan.MinTempTensionLbs);
                            cSpan.SetValue("MidspanDeflection", obravoCatenaryExplorer1.cCatenarySpan.MinTempMidspanSagFt * 12);

                            break;

                        case "Sag to Tension":
                            try
                                {
                                cSpan.SetValue("Tension", obravoCatenaryExplorer1.cCatenarySpan.NomTempTensionLbs);

                                // The typed sag is in feet or meters depending on the units
                                // convention and is converted to inches below; text that does not
                                // parse is logged, and the ice and wind factors are still written
                                // and the dialog still closes.
                                double tSpanSag = Convert.ToDouble(obravoCatenaryExplorer1.sag.Text);

                                // These values are entered in feet or meters, depending on your units convention
                                if (LanlaNex.PPLGridModel.Attribute.UnitsConvention == LanlaNex.PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                    cSpan.SetValue("MidspanDeflection", LanlaNex.PPLGridModel.Attribute.MetersToInches(tSpanSag));
                                else
                                    cSpan.SetValue("MidspanDeflection", LanlaNex.PPLGridModel.Attribute.FeetToInches(tSpanSag));
                                }
                            catch (Exception ex)
                                {
                                LanlaNex.PPLMain.LogException(ex);
                                }

                            break;

                        default:
                            try
                                {
                                LanlaNex.PPLMain.DebugAssert(tNew == "Tension to Sag");
                                // The typed tension is in newtons under metric units and in pounds
                                // otherwise; bad text is logged the same way.
                                double tTension = Convert.ToDouble(obravoCatenaryExplorer1.stringingTension.Text);
                                if (LanlaNex.PPLGridModel.Attribute.UnitsConvention == LanlaNex.PPLGridModel.Attribute.UNITS_CONVENTION.METRIC)
                                    cSpan.SetValue("Tension", LanlaNex.PPLGridModel.Attribute.NewtonsToPounds(tTension));
                                else
                                    cSpan.SetValue("Tension", tTension);

                                // Sag stored is the nominal-temperature sag, converted from feet
                                // to inches.
                                cSpan.SetValue("MidspanDeflection", obravoCatenaryExplorer1.cCatenarySpan.NomTempMidspanSagFt * 12);
                                }
                            catch (Exception ex)
                                {
                                LanlaNex.PPLMain.LogException(ex);
                                }

                            break;
                            }

                    // Ice and wind factors are written for every tension type.
                    cSpan.SetValue("IceAccumulationFactor", obravoCatenaryExplorer1.cCatenarySpan.IceFactor);
                    cSpan.SetValue("WindTensionFactor", obravoCatenaryExplorer1.cCatenarySpan.WindFactor);

                    // Coordinates of the span and its children are re-constrained after the new
                    // values.
                    cSpan.ConstrainCoordinatesIncludingChildren();
                    DialogResult = DialogResult.OK;
                    Close();
                    }
                }
            }

        /// <summary>
        /// Standalone use reloads saved values; with a span, the wind factor is locked for AS7000
        /// poles or for a non-positive wind factor.
        /// </summary>
        private void LanteRioForm_Load(object sender, EventArgs e)
            {
            if (cSpan == null)
                {
                obravoCatenaryExplorer1.LoadStandaloneValues(null);
                }
            else
                {
                var tPole = cSpan.GetPole();
                if (tPole?.AS7000 == true)
                    {
                    obravoCatenaryExplorer1.LockWindFactor();
                    }
                else
                    {
                    // Covers the -1 wind factor set by SpanWrapper and any other value of zero or
                    // below.
                    if (obravoCatenaryExplorer1.cCatenarySpan.WindFactor <= 0) obravoCatenaryExplorer1.LockWindFactor();
                    }
                }
            }

        /// <summary>
        /// Standalone values are saved on close so the next standalone open can reload them.
        /// </summary>
        private void LanteRioForm_FormClosing(object sender, FormClosingEventArgs e)
            {
            if (cSpan == null)
                {
                obravoCatenaryExplorer1.SaveStandaloneValues(null);
                }
            }

        /// <summary>
        /// Whitens the explorer and its group boxes and hides Apply before drawing it to a PNG;
        /// these display changes stay in place after the call.
        /// </summary>
        public void SaveToImage(string pFileName)
            {
            obravoCatenaryExplorer1.BackColor = Color.White;
            foreach (Control x in obravoCatenaryExplorer1.Controls)
                {
                if (x is GroupBox)
                    {
                    x.BackColor = Color.White;
                    }
                }

            obravoCatenaryExplorer1.buttonApply.Visible = false;

            Control ctrl = obravoCatenaryExplorer1;
            Bitmap bmp = new Bitmap(ctrl.Width, ctrl.Height);
            // Draws the control at its current size into the bitmap.
            ctrl.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
            bmp.Save(pFileName, System.Drawing.Imaging.ImageFormat.Png);
            }

        #region Windows designer stuffs

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
            {
            // Disposes the designer component container only on an explicit dispose.
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// Builds the explorer with the main object's flat style, docks it to fill the form, and
        /// wires the Load and FormClosing handlers.
        /// </summary>
        private void InitializeComponent()
            {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanteRioForm));

            this.obravoCatenaryExplorer1 = new OBRAVOCatenaryExplorer(cOBRAVOMain.FlatVisualStyle);

            SuspendLayout();

            // obravoCatenaryExplorer1
            this.obravoCatenaryExplorer1.Dock = DockStyle.Fill;
            this.obravoCatenaryExplorer1.Location = new Point(0, 0);
            this.obravoCatenaryExplorer1.MinimumSize = new Size(823, 520);
            this.obravoCatenaryExplorer1.Name = "obravoCatenaryExplorer1";
            this.obravoCatenaryExplorer1.Size = new Size(823, 637);
            this.obravoCatenaryExplorer1.TabIndex = 0;

            // LanteRioForm
            this.AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(823, 637);
            Controls.Add(this.obravoCatenaryExplorer1);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MinimizeBox = false;
            MinimumSize = new Size(839, 675);
            Name = "LanteRioForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Sag Tension Calculator";
            FormClosing += LanteRioForm_FormClosing;
            Load += LanteRioForm_Load;
            ResumeLayout(false);
            }

        #endregion Windows designer stuffs
        }
    }
