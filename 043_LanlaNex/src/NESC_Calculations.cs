/*
 * Computes height and gust multipliers for wind on wires, structures and components, and the three
 * ExtremeWindFactor methods combine them by code year. For 2002 and 2007 each combiner multiplies
 * a Kz value by a Grf value. Kz grows with height by a fixed-exponent power law between the 33 and
 * 900 bounds. Grf is a gust factor built from a span term and a turbulence intensity term, divided
 * by kv squared. For 1997 and any other year every factor is 1.0, and since no method keeps state
 * they can be called in any order.
 */
using System;

public class NESC_Calculations
{

    /// <summary>
    /// Height falls into three bands: at or below 33 gives 1.00, above 900 gives 2.01, and in
    /// between 2.01·(h/900)^0.2105 meets both ends, about 1.00 at 33 and 2.01 at 900. For h = 100
    /// the ratio is 0.111 and the result is about 1.27.
    /// </summary>
    public double Calculate_Wire_Kz(double inHeight)
    {


        double lResult = 0.0;

        
            if (inHeight <= 33.0)
            {
                lResult = 1.00;
            }
            else if (inHeight > 900.0)
            {
                lResult = 2.01;
            }
            else
            {
                lResult = 2.01 * System.Math.Pow((double)(inHeight) / 900.0, 0.21052631578947367);
                if (lResult < 0.85)
                {
                    lResult = 0.85;
                }
            }
       
        return lResult;
    }

    public double Calculate_Structure_Kz(double inHeight)
    {


        double lResult = 0.0;

        
            if (inHeight <= 33.0)
            {
                lResult = 0.9;
            }
            else if (inHeight > 900.0)
            {
                lResult = 1.85;
            }
            else
            {
                // The height is first scaled to 0.67h. The formula gives about 0.92 just above 33
                // and about 1.85 at 900. For h = 100 the scaled height is 67 and the result is
                // about 1.16.
                lResult = 2.01 * System.Math.Pow(0.67 * inHeight / 900.0, 0.21052631578947367);
                if (lResult < 0.85)
                {
                    lResult = 0.85;
                }
            }
        

        return lResult;
    }

    /// <summary>
    /// The span factor 1/(1+0.8·L/220) drops as the span grows, and the intensity
    /// 0.346·(33/h)^(1/7) drops with height; the result is (1 + 2.7·intensity·√spanFactor)/1.43².
    /// For L = 220 and h = 33 the span factor is 0.556, the intensity 0.346 and the result about
    /// 0.83; a zero span gives a span factor of 1.
    /// </summary>
    public double Calculate_Wire_Grf(double inSpan, double inHeight)
    {
        double lResult = 0.0;


        double lSpanFactor = 0.0, lIntensity = 0.0; // wire span factor, term for calculating Grf
        double lKv = 0.0; // kv: ratio of the 3-second gust to the 10-minute mean wind speed

        lKv = 1.43;

        // A non-positive height returns 1.00 before 33/h is evaluated, where zero would divide by
        // zero and a negative base to a fractional power gives NaN.
        if (inHeight <= 0.0)
        {
            lResult = 1.00;
        }
        else
        {
            lSpanFactor = 1.0 / (1.0 + 0.8 * inSpan / 220.0);

            lIntensity = 0.346 * System.Math.Pow(33.0 / inHeight, 0.14285714285714285);

            lResult = (1.0 + 2.7 * lIntensity * System.Math.Sqrt(lSpanFactor)) / (lKv * lKv);
        }
        return lResult;

    }

    /// <summary>
    /// The height stands in for the span in the span factor (0.375h), and the intensity uses 0.67h.
    /// For h = 60 the span factor is 0.907, the intensity 0.336 and the result about 0.91.
    /// </summary>
    public double Calculate_Structure_Grf(double inHeight)
    {
        double lResult = 0.0;

        double lSpanFactor = 0.0, lIntensity = 0.0; // wire span factor, term for calculating Grf
        double lKv = 0.0; // kv: ratio of the 3-second gust to the 10-minute mean wind speed

        lKv = 1.43;
        

            if (inHeight <= 33.0)
            {
                lResult = 1.02;
            }
            else
            {
                lSpanFactor = 1.0 / (1.0 + 0.375 * inHeight / 220.0); // Use max height with AML of <= 33'

               
                lIntensity = 0.346 * System.Math.Pow(33.0 / (0.67 * inHeight), 0.14285714285714285);
               
                lResult = (1.0 + 2.7 * lIntensity * System.Math.Sqrt(lSpanFactor)) / (lKv * lKv);
            }
        

        return lResult;
    }

    public double Calculate_Structure_Grf_2007(double inHeight)
    {
        double lResult = 0.0;

        double lSpanFactor = 0.0, lIntensity = 0.0; // wire span factor, term for calculating Grf
        double lKv = 0.0; // kv: ratio of the 3-second gust to the 10-minute mean wind speed

        lKv = 1.43;
        

            if (inHeight <= 33.0)
            {
                lResult = 1.02;
            }
            else
            {
                // 0.56·0.67 = 0.3752, so this span factor is almost equal to the 0.375h one in
                // Calculate_Structure_Grf. The intensity is the same, with the exponent written as
                // 1.0/7.0.
                lSpanFactor = 1.0 / (1.0 + 0.56 * (0.67d * inHeight) / 220.0);

               
                lIntensity = 0.346 * System.Math.Pow(33.0 / (0.67d * inHeight), 1.0 / 7.0);
               
                lResult = (1.0 + 2.7 * lIntensity * System.Math.Sqrt(lSpanFactor)) / (lKv * lKv);
            }
        

        return lResult;
    }



    /// <summary>
    /// pvs is 1.00 in every branch, so the result is Kz·Grf for 2002 and 2007 and exactly 1.0 for
    /// all other years. Abs drops the span's sign before the span factor uses it.
    /// </summary>
    public double WireExtremeWindFactor(short iYear, double inHeight, double Span)
    {
        double pwo = 0.0;// OLF
        double prfl = 0.0; // wind load factor with respect to height of wire
        double pvs = 0.0; // cross arm strength factor

        switch (iYear)
        {
            case 2002:
                pvs = 1.00;
                prfl = Calculate_Wire_Kz(inHeight);
                pwo = Calculate_Wire_Grf(System.Math.Abs(Span), inHeight);
                break;
            case 1997:
                pvs = 1.00;
                prfl = 1.00;
                pwo = 1.00;
                break;
            default:
                if (iYear == 2007)
                {
                    pvs = 1.00;
                    prfl = Calculate_Wire_Kz(inHeight);
                    pwo = Calculate_Wire_Grf(System.Math.Abs(Span), inHeight);
                }//  return Grf (for now, identical to the 2002)
                else
                {
                    pvs = 1.00;
                    prfl = 1.00;
                    pwo = 1.00;
                }
                break;
        }

        return prfl * pwo * pvs;
    }

    /// <summary>
    /// Same year selection as the wire version, but 2007 uses Calculate_Structure_Grf_2007 while
    /// 2002 uses Calculate_Structure_Grf.
    /// </summary>
    public double StructureExtremeWindFactor(short iYear, double inHeight)
    {
        double pwo = 0.0; //OLF
        double pfl = 0.0; //wind load factor
        double pvs = 0.0; //cross arm strength factor

        switch (iYear)
        {
            case 2002:
                pvs = 1.00;
                pfl = Calculate_Structure_Kz(inHeight);
                pwo = Calculate_Structure_Grf(inHeight);
                break;
            case 1997:
                pvs = 1.00;
                pfl = 1.00;
                pwo = 1.00;
                break;
            default:
                if (iYear == 2007)
                {
                    pvs = 1.00;
                    pfl = Calculate_Structure_Kz(inHeight);
                    pwo = Calculate_Structure_Grf_2007(inHeight);
                }
                else
                {
                    pvs = 1.00;
                    pfl = 1.00;
                    pwo = 1.00;
                }
                break;
        }

        return pfl * pwo * pvs;
    }

    /// <summary>
    /// Kz is taken at the component's own height, but Grf uses the structure height, so every
    /// component on one structure shares its gust factor.
    /// </summary>
    public double ComponentExtremeWindFactor(short iYear, double ComponentHeight, double StructureHeight)
    {
        double pwo = 0.0; // OLF
        double pfl = 0.0; //wind factor
        double pvs = 0.0; //strength factor

        switch (iYear)
        {
            case 2002:
                pvs = 1.00;
                pfl = Calculate_Component_Kz(ComponentHeight);
                pwo = Calculate_Component_Grf(StructureHeight);
                break;
            case 1997:
                pvs = 1.00;
                pfl = 1.00;
                pwo = 1.00;
                break;
            default:
                if (iYear == 2007)
                {
                    pvs = 1.00;
                    pfl = Calculate_Component_Kz(ComponentHeight);
                    pwo = Calculate_Component_Grf_2007(StructureHeight);
                }
                else
                {
                    pvs = 1.00;
                    pfl = 1.00;
                    pwo = 1.00;
                }
                break;
        }

        return pfl * pwo * pvs;
    }

    /// <summary>
    /// Same bands and formula as Calculate_Wire_Kz, on the full height rather than 0.67 of it.
    /// </summary>
    public double Calculate_Component_Kz(double inHeight)
    {
        double lResult = 0.0;


        {
            if (inHeight <= 33.0)
            {
                lResult = 1.00;
            }
            else if (inHeight > 900.0)
            {
                lResult = 2.01;
            }
            else
            {
                lResult = 2.01 * System.Math.Pow((double)(inHeight) / 900.0, 0.21052631578947367);
                if (lResult < 0.85)
                {
                    lResult = 0.85;
                }
            }
        }

        return lResult;
    }

    /// <summary>
    /// Same calculation as Calculate_Structure_Grf, fed the structure height by
    /// ComponentExtremeWindFactor.
    /// </summary>
    public double Calculate_Component_Grf(double inHeight)
    {
        double lResult = 0.0;

        double lSpanFactor = 0.0, lIntensity = 0.0; // wire span factor, term for calculating Grf
        double lKv = 0.0; // kv: ratio of the 3-second gust to the 10-minute mean wind speed

        lKv = 1.43;

        {
            if (inHeight <= 33.0)
            {
                lResult = 1.02;
            }
            else
            {
                lSpanFactor = 1.0 / (1.0 + 0.375 * inHeight / 220.0); // Use max height with AML of <= 33'


                lIntensity = 0.346 * System.Math.Pow(33.0 / (0.67 * inHeight), 0.14285714285714285);

                lResult = (1.0 + 2.7 * lIntensity * System.Math.Sqrt(lSpanFactor)) / (lKv * lKv);
            }
        }

        return lResult;
    }

    /// <summary>
    /// Same calculation as Calculate_Structure_Grf_2007, used for year 2007 by
    /// ComponentExtremeWindFactor.
    /// </summary>
    public double Calculate_Component_Grf_2007(double inHeight)
    {
        double lResult = 0.0;

        double lSpanFactor = 0.0, lIntensity = 0.0; // wire span factor, term for calculating Grf
        double lKv = 0.0; // kv: ratio of the 3-second gust to the 10-minute mean wind speed

        lKv = 1.43;

        {
            if (inHeight <= 33.0)
            {
                lResult = 1.02;
            }
            else
            {
                lSpanFactor = 1.0 / (1.0 + 0.56 * (0.67d * inHeight) / 220.0);


                lIntensity = 0.346 * System.Math.Pow(33.0 / (0.67d * inHeight), 1.0 / 7.0);


                lResult = (1.0 + 2.7 * lIntensity * System.Math.Sqrt(lSpanFactor)) / (lKv * lKv);
            }
        }

        return lResult;
    }

}
