/*
 * Wraps a span for the tree and rates how far its conductor diameter is from the measured one.
 * Example: spans 0.48 and 0.53 against a measured 0.5 rate 0.02 and 0.03.
 */
using System;
using System.Windows.Forms;

namespace LanlaNex
{
    public class SpanData
    {

        PPLSpan cSpan;

        double cDiameterRating;

        public PPLSpan Span
        {
            get
            {
                return cSpan;
            }
        }

        public double DiameterRating
        {
            get
            {
                return cDiameterRating;
            }
        }

        public SpanData(PPLSpan pSpan, double pMeasuredDiameter)
        {
            cSpan = pSpan;

            cDiameterRating = Math.Abs(pSpan.GetValueDouble("ConductorDiameter") - pMeasuredDiameter);

        }


    }

}
