/*
 * Searches for the wind at which a structure's load reaches a chosen threshold percentage by
 * repeatedly setting a wind pressure, recalculating loads and reading load summaries.
 * CalculateMaximumWindSpeed first samples loads at zero pressure and at 25.6. It extrapolates
 * where each of three modes (maximum capacity, vertical capacity and guy load) reaches its limit,
 * then iterates on whichever mode gets there at the lowest pressure. Choose selects among the
 * three per-mode values by a zero-based index. Each summary read follows a SetWindValues call and
 * then a CalculateLoads call, in that order. Speeds are derived from pressures as sqrt(|p| /
 * 0.00256) with the sign kept.
 */
using System;

namespace LanlaNex
{
    //**************************************************************************
    //Name: Test
    //Purpose:
    //     Temporary, just moving the functions here so that the formatting of
    //     the existing function is consistent with all the other functions
    //     in the assembly.  So, when I move the functions I can reference
    //     the 'global' variables by adding a '.'.
    //**************************************************************************
    public partial class Test
    {
        #region "Stub functions"
        /// <summary>
        /// Written back at the end of CalculateMaximumWindSpeed with the override flag that was
        /// read from the load analysis constants when the search began.
        /// </summary>
        public bool OverrideWindAngle = false;
        /// <summary>
        /// Read as the guy load percentage after each CalculateLoads call. The search compares it
        /// to a fixed 100 rather than to Threshold when extrapolating from the first two samples
        /// and when testing convergence.
        /// </summary>
        public double GetHighestLoadPercentForGuys = 0;

        #endregion

        /// <summary>
        /// Works on pressures throughout and converts only the final estimate to a speed; for
        /// example, a pressure of 25.6 gives sqrt(25.6 / 0.00256) = 100. If an exception is caught,
        /// the method returns 0.
        /// </summary>
        public double CalculateMaximumWindSpeed(bool bExtremeWind, int ApplyRule, double Threshold)
        {
            double calculateMaximumWindSpeedRet = default(double);

            //------------------------------------------------------------------------
            //Name: CalculateMaximumWindSpeed
            //Purpose:
            //   Calculate the maximum wind speed the structure can take with
            //   the present environmental conditions, modifications and
            //   applicable standard.
            //Notes:
            //   The Threshold value tells us what level we deem unacceptable.
            //   Some people want to check the structure up to 100% of it's
            //   capacity, some up to 90% and some up to 80%.
            //   A Threshold of zero or less is treated as 100%.
            //   This returns the max wind that would bring the structure to Threshold %
            //
            // Output Variables:
            //    PreFailureSpeed.
            //    Equal to -2
            //       No wind speed could be calculated.
            //    Equal to -1
            //       Structure is already over the Threshold without any wind,
            //       or the guy status does not allow the calculation.
            //    Otherwise
            //       Wind speed has been successfully calculated
            //
            //------------------------------------------------------------------------

            double t_PreFailureSpeed = 0;
            // Supplies the rule name, wind type, current wind pressure and override flag, all read
            // before the search changes any wind values.
            LoadAnalysisConstants t_LA = new LoadAnalysisConstants(cEnv);

            double sSavedWindPressure = 0;
            Load_Summary Maxload = new Load_Summary();
            Load_Summary Vertload = new Load_Summary();
            // Identifies the controlling mode: 0 none, 1 maximum capacity, 2 vertical, 3 guys.
            // Choose is indexed with this value minus one.
            int HighestLoadCAseNo = 0;
            string sRule;
            bool VertFailureExists = false;
            // Each flag marks a mode whose load grew between the first two samples. Only flagged
            // modes are tracked in the main loop, and a mode is dropped when three samples give
            // the same load.
            bool GeomFailureExists = false;
            bool GuyFailureExists = false;
            bool SavedOverrideWind = false;

            // sP0, sP1 and sP2 are a lower sample, an upper sample and the newest trial pressure.
            // The s, sV and sG loads with the same 0, 1 or 2 suffix are the maximum, vertical and
            // guy percentages measured at those pressures.
            double sP0 = 0;
            double sP1 = 0;
            double sP2 = 0;

            double s0Load = 0;
            double s1Load = 0;
            double s2Load = 0;

            double sWindAtP0 = 0;
            double sP0Wind = 0;
            double sP1Wind = 0;
            double sP2Wind = 0;

            double sV0_Load = 0;
            double sV1_Load = 0;
            double sV2_Load = 0;

            double sG0_Load = 0;
            double sG1_Load = 0;
            double sG2_Load = 0;

            // Per-mode pressure estimates at which each load reaches its limit. A value of zero
            // means the mode produced no estimate.
            double sP_Limit = 0;
            double sP_Limit_Vertical = 0;
            double sP_Limit_Guy = 0;
            double sP_Next = 0;

            double sH_Load_Calc = 0;
            double sH3_Load = 0;
            int iii = 0;
            try
            {
                #region "var setup stuff"

                VertFailureExists = false;
                GeomFailureExists = false;
                GuyFailureExists = false;
                // Captured before any wind change so it can be written back to OverrideWindAngle
                // at the end.
                SavedOverrideWind = t_LA.cOverrideWind;

                sRule = t_LA.cEnvironment.GetValueString("NESC Rule");
                int.Parse(t_LA.cEnvironment.GetValueString("WindType"));
                // The pressure is saved under every rule, 250C too, for the final restore at the
                // end of the method.
                sSavedWindPressure = t_LA.cWindPressure;
                if (sRule != "250C")
                {
                    double stempAngle = t_LA.cBasicWind;
                }

                // The result stays -1 if the structure already exceeds Threshold at zero pressure
                // or if the guy status blocks the analysis.
                t_PreFailureSpeed = -1;
                // For example, a Threshold of 0 or -5 becomes 100, while a Threshold of 90 is
                // kept.
                if (Threshold <= 0)
                {
                    Threshold = 100;
                }

                #endregion

                #region "00MPH Loading analysis at very low speed"

                sP0 = 0;
                sWindAtP0 = 0;

                // Zero pressure gives the baseline loads without wind, and every later
                // extrapolation is measured from these.
                SetWindValues((sP0));

                CalculateLoads(true);

                s0Load = GetLoadSummary(LOAD_SUMMARY_TYPE.LOAD_SUMMARY_MAX_CAPACITY).LoadPercent;

                // Only a load strictly above Threshold stops the search; a load exactly equal to
                // it goes on.
                if (!(s0Load > (Threshold)))
                {
                    sV0_Load = GetLoadSummary(LOAD_SUMMARY_TYPE.LOAD_SUMMARY_VERTICAL_CAPACITY).LoadPercent;

                    if (!(sV0_Load > (Threshold)))
                    {
                        bool bGuysAllowAnalysis = true;
                        if (PoleIsGuyed())
                        {
                            // A guy status of 1 stops the search with -1. The field starts at 1,
                            // so a guyed pole is analysed only after another status is set.
                            if (Guy_Status == 1)
                            {
                                bGuysAllowAnalysis = false;
                            }
                            else
                            {
                                // The guy baseline is read after the zero-pressure CalculateLoads,
                                // like the other two baselines.
                                sG0_Load = GetHighestLoadPercentForGuys;
                            }
                        }
                        else
                        {
                            // An unguyed pole keeps a guy baseline of zero. The guy mode can only
                            // be switched on inside a PoleIsGuyed check.
                            sG0_Load = 0;
                        }

                        #endregion

                        if (bGuysAllowAnalysis)
                        {
                            #region "Load analysis at very large speed"

                            // From here on, -2 is the result unless the loop converges.
                            t_PreFailureSpeed = -2;

                            double sThresholdLimt = 100;
                            // Second sample pressure. Its speed is sqrt(25.6 / 0.00256) = 100,
                            // which matches the 100 placed in sP0Wind.
                            sP1 = 25.6;
                            sP0Wind = sThresholdLimt;

                            SetWindValues((sP1));

                            CalculateLoads(true);


                            s1Load = GetLoadSummary(LOAD_SUMMARY_TYPE.LOAD_SUMMARY_MAX_CAPACITY).LoadPercent;
                            HighestLoadCAseNo = 0;
                            sP_Limit = 0;

                            // A mode counts only if its load rose between the two samples. A flat
                            // or falling load has no crossing to extrapolate and is ignored.
                            if (s1Load > s0Load)
                            {
                                GeomFailureExists = true;
                                // Straight-line extrapolation through the two samples to the
                                // pressure where the load equals Threshold. With s0Load 20, s1Load
                                // 120 and Threshold 100: 25.6 + (100 - 120) * (25.6 / 100) =
                                // 20.48, a speed of about 89.4.
                                sP_Limit = sP1 + (Threshold - s1Load) * ((sP1 - sP0) / (s1Load - s0Load));
                                HighestLoadCAseNo = 1;
                            }

                            sV1_Load = GetLoadSummary(LOAD_SUMMARY_TYPE.LOAD_SUMMARY_VERTICAL_CAPACITY).LoadPercent;
                            sP_Limit_Vertical = 0;

                            if (sV1_Load > sV0_Load)
                            {
                                VertFailureExists = true;
                                sP_Limit_Vertical = sP1 + (Threshold - sV1_Load) * ((sP1 - sP0) / (sV1_Load - sV0_Load));
                                if (HighestLoadCAseNo == 0)
                                {
                                    HighestLoadCAseNo = 2;
                                }
                                else
                                {
                                    // When both modes have estimates, the one reaching its limit
                                    // at the lower pressure controls.
                                    if (sP_Limit_Vertical < sP_Limit)
                                    {
                                        HighestLoadCAseNo = 2;
                                    }
                                }
                            }

                            sP_Limit_Guy = 0;

                            if (PoleIsGuyed())
                            {
                                sG1_Load = GetHighestLoadPercentForGuys;
                                if (sG1_Load > sG0_Load)
                                {
                                    GuyFailureExists = true;
                                    // The guy load is extrapolated to 100 percent here, not to
                                    // Threshold.
                                    sP_Limit_Guy = sP1 + (sThresholdLimt - sG1_Load) * ((sP1 - sP0) / (sG1_Load - sG0_Load));
                                    // The guy estimate takes over only if it is lower than the
                                    // estimate of the mode that currently controls.
                                    switch (HighestLoadCAseNo)
                                    {
                                        case 0:
                                            HighestLoadCAseNo = 3;
                                            break;
                                        case 1:
                                            if (sP_Limit_Guy < sP_Limit)
                                            {
                                                HighestLoadCAseNo = 3;
                                            }
                                            break;
                                        case 2:
                                            if (sP_Limit_Guy < sP_Limit_Vertical)
                                            {
                                                HighestLoadCAseNo = 3;
                                            }
                                            break;
                                    }
                                }
                            }

                            // With no controlling mode the index clamps to 0 and picks sP_Limit,
                            // which is then 0. The clamp below raises sP2 to 0.25 * 25.6 = 6.4,
                            // and the loop then finds no active mode on its first pass, leaving
                            // -2.
                            sP2 = Choose(System.Math.Max(HighestLoadCAseNo - 1, 0), sP_Limit, sP_Limit_Vertical, sP_Limit_Guy);
                            sH_Load_Calc = Choose(System.Math.Max(HighestLoadCAseNo - 1, 0), s0Load, sV0_Load, sG0_Load);

                            Choose(System.Math.Max(HighestLoadCAseNo - 1, 0), s1Load, sV1_Load, sG1_Load);

                            // sP1Wind takes the 100 stored earlier and sP0Wind the zero-pressure
                            // speed, so the wind values line up with sP1 and sP0.
                            sP1Wind = sP0Wind;
                            sP0Wind = sWindAtP0;

                            //--------------------------------------------------------------
                            //Upper bound and lower bound of wind based on structure loading
                            //--------------------------------------------------------------
                            if (sP2 > 4 * sP1)
                            {
                                // Keeps the first trial within a factor of four of sP1. With sP1 =
                                // 25.6, sP2 ends between 6.4 and 102.4.
                                sP2 = 4 * sP1;
                            }
                            if (sP2 < 0.25 * sP1)
                            {
                                sP2 = 0.25 * sP1;
                            }

                            #endregion

                            #region "Main Load analysis loop"

                            //-------------------------------------------------------------------
                            sP2Wind = System.Math.Sqrt(System.Math.Abs((sP2)) / 0.00256) * System.Math.Sign(sP2);
                            //-------------------------------------------------------------------

                            iii = 0;
                            // At most 51 passes run, since iii is raised at the top of the body
                            // and the test still admits iii = 50. If no pass converges, the result
                            // stays -2.
                            while (iii <= 50)
                            {
                                iii = iii + 1;
                                // Each pass applies the trial pressure and recalculates before
                                // reading any summary, so the readings below belong to sP2.
                                SetWindValues((sP2));

                                CalculateLoads(true);

                                // All estimates are reset each pass, so an inactive or dropped
                                // mode cannot keep a limit from an earlier pass.
                                HighestLoadCAseNo = 0;
                                sP_Next = 0;
                                sP_Limit = 0;
                                sP_Limit_Vertical = 0;
                                sP_Limit_Guy = 0;

                                if (GeomFailureExists)
                                {
                                    s2Load = GetLoadSummary(LOAD_SUMMARY_TYPE.LOAD_SUMMARY_MAX_CAPACITY).LoadPercent;
                                    if (s2Load == Threshold)
                                    {
                                        // Exact hit: the trial pressure is itself the limit.
                                        sP_Limit = sP2;
                                    }
                                    else if (s2Load > Threshold)
                                    {
                                        // Overshoot case. If the upper sample was still below
                                        // Threshold, sP1 and sP2 bracket the crossing and are
                                        // interpolated. Otherwise sP0 and sP2 are used, falling
                                        // back to their midpoint when the two loads are equal,
                                        // which avoids dividing by zero.
                                        if (s1Load < Threshold)
                                        {
                                            sP_Limit = sP2 + (Threshold - s2Load) * ((sP2 - sP1) / (s2Load - s1Load));
                                        }
                                        else if (s2Load == s0Load)
                                        {
                                            sP_Limit = (sP0 + sP2) / 2;
                                        }
                                        else
                                        {
                                            sP_Limit = sP2 + (Threshold - s2Load) * ((sP2 - sP0) / (s2Load - s0Load));
                                        }
                                    }
                                    else
                                    {
                                        // Undershoot with no change from sP1. If the load also
                                        // matches sP0, the mode never responds to wind and is
                                        // dropped for later passes. In both cases the estimate
                                        // jumps outward to 4 * sP1.
                                        if (s2Load == s1Load)
                                        {
                                            if (s2Load == s0Load)
                                            {
                                                GeomFailureExists = false;
                                            }
                                            sP_Limit = 4 * sP1;
                                        }
                                        else
                                        {
                                            // Otherwise the estimate follows the straight line
                                            // through the sP1 and sP2 samples to Threshold.
                                            sP_Limit = sP2 + (Threshold - s2Load) * ((sP2 - sP1) / (s2Load - s1Load));
                                        }
                                    }

                                    // Only an estimate above sP0 may become the controlling mode.
                                    if (sP_Limit > sP0)
                                    {
                                        HighestLoadCAseNo = 1;
                                    }
                                }

                                // Same steps as the maximum capacity block, applied to the
                                // vertical load percent.
                                if (VertFailureExists)
                                {
                                    sV2_Load = GetLoadSummary(LOAD_SUMMARY_TYPE.LOAD_SUMMARY_VERTICAL_CAPACITY).LoadPercent;
                                    if (sV2_Load == Threshold)
                                    {
                                        sP_Limit_Vertical = sP2;
                                    }
                                    else if (sV2_Load > Threshold)
                                    {
                                        if (sV1_Load < Threshold)
                                        {
                                            sP_Limit_Vertical = sP2 + (Threshold - sV2_Load) * ((sP2 - sP1) / (sV2_Load - sV1_Load));
                                        }
                                        else if (sV2_Load == sV0_Load)
                                        {
                                            sP_Limit_Vertical = (sP0 + sP2) / 2;
                                        }
                                        else
                                        {
                                            sP_Limit_Vertical = sP2 + (Threshold - sV2_Load) * ((sP2 - sP0) / (sV2_Load - sV0_Load));
                                        }
                                    }
                                    else
                                    {
                                        if (sV2_Load == sV1_Load)
                                        {
                                            if (sV2_Load == sV0_Load)
                                            {
                                                VertFailureExists = false;
                                            }
                                            sP_Limit_Vertical = 4 * sP1;
                                        }
                                        else
                                        {
                                            sP_Limit_Vertical = sP2 + (Threshold - sV2_Load) * ((sP2 - sP1) / (sV2_Load - sV1_Load));
                                        }
                                    }

                                    if (sP_Limit_Vertical > sP0)
                                    {
                                        if (HighestLoadCAseNo == 0)
                                        {
                                            HighestLoadCAseNo = 2;
                                        }
                                        else if (sP_Limit_Vertical < sP_Limit)
                                        {
                                            HighestLoadCAseNo = 2;
                                        }
                                    }
                                }

                                // Same steps for the guy load. These comparisons use Threshold,
                                // while the convergence test further down uses 100 for guys.
                                if (GuyFailureExists)
                                {
                                    sG2_Load = GetHighestLoadPercentForGuys;
                                    if (sG2_Load == Threshold)
                                    {
                                        sP_Limit_Guy = sP2;
                                    }
                                    else if (sG2_Load > Threshold)
                                    {
                                        if (sG1_Load < Threshold)
                                        {
                                            sP_Limit_Guy = sP2 + (Threshold - sG2_Load) * ((sP2 - sP1) / (sG2_Load - sG1_Load));
                                        }
                                        else if (sG2_Load == sG0_Load)
                                        {
                                            sP_Limit_Guy = (sP0 + sP2) / 2;
                                        }
                                        else
                                        {
                                            sP_Limit_Guy = sP2 + (Threshold - sG2_Load) * ((sP2 - sP0) / (sG2_Load - sG0_Load));
                                        }
                                    }
                                    else
                                    {
                                        if (sG2_Load == sG1_Load)
                                        {
                                            if (sG2_Load == sG0_Load)
                                            {
                                                GuyFailureExists = false;
                                            }
                                            sP_Limit_Guy = 4 * sP1;
                                        }
                                        else
                                        {
                                            sP_Limit_Guy = sP2 + (Threshold - sG2_Load) * ((sP2 - sP1) / (sG2_Load - sG1_Load));
                                        }
                                    }

                                    if (sP_Limit_Guy > sP0)
                                    {
                                        switch (HighestLoadCAseNo)
                                        {
                                            case 0:
                                                HighestLoadCAseNo = 3;
                                                break;
                                            case 1:
                                                if (sP_Limit_Guy < sP_Limit)
                                                {
                                                    HighestLoadCAseNo = 3;
                                                }
                                                break;
                                            case 2:
                                                if (sP_Limit_Guy < sP_Limit_Vertical)
                                                {
                                                    HighestLoadCAseNo = 3;
                                                }
                                                break;
                                        }
                                    }
                                }

                                // No active mode produced an estimate above sP0, so the search
                                // stops with the result still -2.
                                if (HighestLoadCAseNo == 0)
                                {
                                    break;
                                }
                                Choose(HighestLoadCAseNo - 1, s0Load, sV0_Load, sG0_Load);
                                sH_Load_Calc = Choose(HighestLoadCAseNo - 1, s1Load, sV1_Load, sG1_Load);
                                // sH3_Load is the controlling mode's load at the current trial
                                // pressure. The index is 0 to 2 here because a case number of zero
                                // has already left the loop.
                                sH3_Load = Choose(HighestLoadCAseNo - 1, s2Load, sV2_Load, sG2_Load);

                                sP_Next = Choose(HighestLoadCAseNo - 1, sP_Limit, sP_Limit_Vertical, sP_Limit_Guy);

                                // Converged when that load is within 0.005 percentage points of
                                // its target: 100 for guys, Threshold otherwise. The speed comes
                                // from sP_Next, the newest estimate, so for example 20.48 gives
                                // sqrt(8000), about 89.44.
                                if (System.Math.Abs(((HighestLoadCAseNo == 3) ? 100 : Threshold) - sH3_Load) < 0.005)
                                {
                                    t_PreFailureSpeed = System.Math.Sqrt(System.Math.Abs((sP_Next)) / 0.00256) * System.Math.Sign(sP_Next);
                                    break;
                                }

                                // An estimate above sP1 slides the window forward: the old upper
                                // sample becomes the lower one and the trial becomes the upper
                                // one. All three modes shift together so their samples stay at the
                                // same pressures.
                                if (sP_Next > sP1)
                                {
                                    s0Load = s1Load;
                                    s1Load = s2Load;
                                    sV0_Load = sV1_Load;
                                    sV1_Load = sV2_Load;
                                    sG0_Load = sG1_Load;
                                    sG1_Load = sG2_Load;
                                    sP0 = sP1;
                                    sP1 = sP2;
                                    sP0Wind = sP1Wind;
                                    sP1Wind = sP2Wind;
                                    sH_Load_Calc = sH3_Load;
                                }
                                else
                                {
                                    // Otherwise the trial replaces one end of the bracket: the
                                    // lower end if its load is at or under the target, the upper
                                    // end if it is above.
                                    if (sH3_Load <= ((HighestLoadCAseNo == 3) ? 100 : Threshold))
                                    {
                                        s0Load = s2Load;
                                        sV0_Load = sV2_Load;
                                        sG0_Load = sG2_Load;
                                        sP0 = sP2;
                                        sP0Wind = sP2Wind;
                                    }
                                    else
                                    {
                                        s1Load = s2Load;
                                        sV1_Load = sV2_Load;
                                        sG1_Load = sG2_Load;
                                        sP1 = sP2;
                                        sP1Wind = sP2Wind;
                                        sH_Load_Calc = sH3_Load;
                                    }
                                }

                                // Caps growth per pass at four times the current trial. For
                                // example, with sP2 = 10 an estimate of 50 becomes a next trial of
                                // 40.
                                if (sP_Next > (4 * sP2))
                                {
                                    sP_Next = (4 * sP2);
                                }
                                sP2 = sP_Next;
                                sP2Wind = System.Math.Sqrt(System.Math.Abs((sP_Next)) / 0.00256) * System.Math.Sign(sP_Next);
                            }

                            #endregion
                        }
                    }
                }

                #region "Finalize and Report back results"

                // Reached only when no exception occurred. Restores the override flag and the
                // pressure captured at the start, then recalculates so the loads match the
                // restored wind.
                OverrideWindAngle = SavedOverrideWind;
                SetWindValues((sSavedWindPressure));
                CalculateLoads(true);
                return t_PreFailureSpeed;
                #endregion
            }
            catch (System.Exception excep)
            {
                // After an exception the restore steps are not run, and the method returns the
                // default 0, which is neither the -1 nor the -2 code.
                OBRAVOMain.DebugFail(excep.Message, "CalculateMaximumWindSpeed", 1139);
            }
            return calculateMaximumWindSpeedRet;
        }

        /// <summary>
        /// Returns the value for a zero-based mode index. Any index outside 0 to 2 is reported
        /// through DebugFail, and 0 is returned.
        /// </summary>
        public double Choose(int pIndex, double pVal1, double pVal2, double pVal3)
        {
            switch (pIndex)
            {
                case 0:
                    return pVal1;
                case 1:
                    return pVal2;
                case 2:
                    return pVal3;
                default:
                    OBRAVOMain.DebugFail("Bad index value passed into Choose() function", "Choose", 1179);
                    return 0;
            }
        }

        /// <summary>
        /// Starts at 1, the value that makes CalculateMaximumWindSpeed return -1 for a guyed pole.
        /// </summary>
        public int Guy_Status = 1;
        /// <summary>
        /// Environment passed to LoadAnalysisConstants at the start of each
        /// CalculateMaximumWindSpeed call.
        /// </summary>
        public OBRAVOEnvironment cEnv = new OBRAVOEnvironment(new OBRAVOSchema());
    }
}
