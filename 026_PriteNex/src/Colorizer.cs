/*
 * Maps a percentage to a color by blending between color stops. The static gSpectrumType picks one
 * of three stop tables for every caller. GetColorFromPercentZeroToHundred clamps its input, walks
 * the chosen table in ascending key order and blends the two stops around the value, one RGB
 * channel at a time through InterpolateValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;

namespace PriteNex
{
  public class Colorizer
  {
    public enum SPECTRUM_TYPE
    {
      RG=0,
      RGB=1,
      FULL=2
    };

    /// <summary>
    /// This is shared by all callers, so changing it affects every later color lookup.
    /// </summary>
    static public SPECTRUM_TYPE gSpectrumType = SPECTRUM_TYPE.RGB;
    
    static SortedDictionary<int, Color> FullSpectrum = new SortedDictionary<int, Color>()
      {
        { 0, Color.Violet },
        { 17, Color.Indigo},
        { 34,Color.Blue },
        {51, Color.Green},
        {68,Color.Yellow },
        {83, Color.Orange},
        {97,Color.Red }
      };

    static SortedDictionary<int, Color> RedGreenSpectrum = new SortedDictionary<int, Color>()
      {
        { 0, Color.ForestGreen},
        { 15, Color.Green },
        {68,Color.Yellow },
        {99,Color.Red }
      };

    static SortedDictionary<int, Color> RedGreenBlueSpectrum = new SortedDictionary<int, Color>()
      {
        { 0, Color.Blue},
        { 15, Color.Green },
        {68,Color.Yellow },
        {99,Color.Red }
      };


    /// <summary>
    /// Gives weight p to b; for p in 0..1 the result stays within 0..255, and the cast drops the
    /// fraction.
    /// </summary>
    static byte InterpolateValue(byte a, byte b, double p)
    {
      return (byte)((a * (1.0 - p)) + (b * (p)));
    }

    static public Color GetColorFromPercentZeroToHundred(int pPctZeroToHundred)
    {
      pPctZeroToHundred = Math.Max(0, Math.Min(100, pPctZeroToHundred));

      // With key -1 the ratio at percent 0 is 1, so the first stop (key 0) comes back exactly and
      // the divisor is never zero.
      KeyValuePair<int, Color> lLow = new KeyValuePair<int, Color>(-1, Color.Blue);
      SortedDictionary<int, Color> lSpectrum=null;
      switch(gSpectrumType) {

        case SPECTRUM_TYPE.RGB:
        lSpectrum = RedGreenBlueSpectrum;
        lLow = new KeyValuePair<int, Color>(-1, Color.Blue);
        break;

        case SPECTRUM_TYPE.RG:
        lLow = new KeyValuePair<int, Color>(-1, Color.Green);
        lSpectrum=RedGreenSpectrum;
        break;

        default:
        lLow = new KeyValuePair<int, Color>(-1, Color.Violet);
        lSpectrum=FullSpectrum;
        break;

      }

      foreach (KeyValuePair<int, Color> lHigh in lSpectrum)
      {
        // Example with RGB and 40: Green (0,128,0) at 15 and Yellow (255,255,0) at 68 give p =
        // 25/53 ≈ 0.472 and the color (120,187,0).
        if (lHigh.Key >= pPctZeroToHundred)
        {
          double lTarget = (double)(pPctZeroToHundred - lLow.Key) / (double)(lHigh.Key - lLow.Key);
          Color lcLow = lLow.Value;
          Color lcHigh = lHigh.Value;

          Color lcInt = Color.FromArgb(InterpolateValue(lcLow.R, lcHigh.R, lTarget),
            InterpolateValue(lcLow.G, lcHigh.G, lTarget),
            InterpolateValue(lcLow.B, lcHigh.B, lTarget));

          return lcInt;
        }
        lLow = lHigh;
      }

      // This is reached when the percent exceeds the last key, e.g. 100 with RGB, and returns that
      // last stop's color.
      return lLow.Value;
    }
  }
}
