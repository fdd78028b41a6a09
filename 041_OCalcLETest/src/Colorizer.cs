/*
 * Maps a percentage from 0 to 100 onto a color by blending linearly between keyed stops of one of
 * three fixed spectra. The static gSpectrumType field picks the spectrum and is shared by every
 * caller. GetColorFromPercentZeroToHundred clamps the input and walks the chosen sorted table to
 * the first stop at or above it. It then blends that stop with the previous one, channel by
 * channel, through InterpolateValue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace OCalcLE_Test
{
    public static class Colorizer
    {
        
        /// <summary>
        /// Blends one channel: p of 0 gives a and p of 1 gives b, and the cast truncates, so 165.9
        /// becomes 165.
        /// </summary>
        private static byte InterpolateValue(byte a, byte b, double p)
        {
            return (byte)((double)(a) * (1.0 - p) + (double)(b) * p);
        }

        public static Color GetColorFromPercentZeroToHundred(int pPctZeroToHundred)
        {
            pPctZeroToHundred = Math.Max(0, Math.Min(100, pPctZeroToHundred));
            KeyValuePair<int, Color> lLastKeyValue;
            SortedDictionary<int, Color> spectrumDict = null;
            switch (gSpectrumType)
            {
                case SPECTRUM_TYPE.RGB:
                    spectrumDict = Colorizer.RedGreenBlueSpectrum;
                    lLastKeyValue = new KeyValuePair<int, Color>(-1, Color.Blue);                    
                    break;
                case SPECTRUM_TYPE.RG:
                    lLastKeyValue = new KeyValuePair<int, Color>(-1, Color.Green);
                    spectrumDict = Colorizer.RedGreenSpectrum;
                    break;
               default:
                    lLastKeyValue = new KeyValuePair<int, Color>(-1, Color.Violet);
                    spectrumDict = Colorizer.FullSpectrum;
                    break;
            }

            // SortedDictionary enumerates in ascending key order, which the search relies on.
            // Example, FULL at 40: stops 0, 17 and 34 pass as the previous stop and 51 matches, so
            // p = (40-34)/(51-34) ≈ 0.353, which blends Blue (0,0,255) and Green (0,128,0) into
            // (0,45,165).
            foreach (KeyValuePair<int, Color> lKeyValue in spectrumDict)
            {
                if (lKeyValue.Key >= pPctZeroToHundred)
                {
                    // The seed key of -1 keeps the divisor nonzero when the input is 0; p is then
                    // 1 and the first stop's color comes out unchanged.
                    double p = (double)(pPctZeroToHundred - lLastKeyValue.Key) / (double)(lKeyValue.Key - lLastKeyValue.Key);
                    Color a = lLastKeyValue.Value;
                    Color b = lKeyValue.Value;
                    Color lInterpolatedColor = Color.FromArgb(InterpolateValue(a.R, b.R, p),
                                                              InterpolateValue(a.G, b.G, p),
                                                              InterpolateValue(a.B, b.B, p));
                    return lInterpolatedColor;
                }
                else lLastKeyValue = lKeyValue;
            }


            // Reached only when the input is above the last key, such as 98 to 100 in FULL, whose
            // last stop is 97.
            return lLastKeyValue.Value;
        }

        private static SortedDictionary<int, Color> FullSpectrum = new SortedDictionary<int, Color>()
        {
            {00, Color.Violet},
            {17, Color.Indigo},
            {34, Color.Blue},
            {51, Color.Green},
            {68, Color.Yellow},
            {83, Color.Orange},
            {97, Color.Red}
        };

        private static SortedDictionary<int, Color> RedGreenSpectrum = new SortedDictionary<int, Color>()
        {
            {00, Color.ForestGreen},
            {15, Color.Green},
            {68, Color.Yellow},
            {99, Color.Red}
        };

        private static SortedDictionary<int, Color> RedGreenBlueSpectrum = new SortedDictionary<int, Color>()
        {
            {00, Color.Blue},
            {15, Color.Green},
            {68, Color.Yellow},
            {99, Color.Red}
        };

        public enum SPECTRUM_TYPE {RG, RGB, FULL};
        /// <summary>
        /// Static and mutable, so a change here affects every later call from anywhere.
        /// </summary>
        public static SPECTRUM_TYPE gSpectrumType = SPECTRUM_TYPE.RGB;
    }
}
