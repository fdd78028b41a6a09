/*
 * Holds a distance in feet and a bearing in degrees, optionally tagged with a bay key; Analysis,
 * CollectedSpan and CollectedGuy all use it. It relies on the inherited reflection-based Save and
 * Restore, so its three properties BayKey, DistanceFt and BearingDeg are its whole saved form.
 */
using System;

namespace LoadCalc
{
    public class DistanceBearingPair: Serializer
    {
        #region Data Members

        public DistanceBearingPair( double pDistanceFt = 0 , double pBearingDeg = 0 )
        {
            this.BayKey = string.Empty;
            this.DistanceFt = pDistanceFt;
            this.BearingDeg = pBearingDeg;
        }

        public DistanceBearingPair( string pBayKey , double pDistanceFt = 0 , double pBearingDeg = 0 )
        {
            this.BayKey = pBayKey;
            this.DistanceFt = pDistanceFt;
            this.BearingDeg = pBearingDeg;
        }

        #endregion

        #region Public Methods
        public string BayKey { get; set; }
        public double DistanceFt { get; set; }
        public double BearingDeg { get; set; }

        public void SetLOL( double pLOL )
        {
            // Uses the same rotate, wrap and round steps as CollectedEquipment.SetLOL, so 355.0 +
            // 10 gives 5.0.
            this.BearingDeg = Math.Round( this.BearingDeg + pLOL , 1 );
            while( this.BearingDeg < 0 ) this.BearingDeg += 360;
            while( this.BearingDeg >= 360 ) this.BearingDeg -= 360;
            this.BearingDeg = Math.Round( this.BearingDeg , 1 );
        }

        public DistanceBearingPair Copy()
        {
            DistanceBearingPair aCopy = new DistanceBearingPair(0,0);
            aCopy.BayKey = this.BayKey;
            aCopy.BearingDeg = this.BearingDeg;
            aCopy.DistanceFt = this.DistanceFt;
            return aCopy;
        }

        public bool IsValid()
        {
            // NaN fails explicitly because every comparison with NaN is false, so the <= 0 test
            // alone would let it through.
            if( double.IsNaN( this.DistanceFt ) ) return false;
            if( this.DistanceFt <= 0 ) return false;
            return true;
        }

        public double DistanceInches()
        {
            return this.DistanceFt * 12.0;
        }

        /// <summary>
        /// The result lies from 0 to 2π inclusive, so 450° becomes π/2.
        /// </summary>
        public double BearingRadians()
        {
            double aRadians = (Math.PI * this.BearingDeg) / 180.0;
            for( ; aRadians < 0; aRadians += 2 * Math.PI ) { }
            for( ; aRadians > 2 * Math.PI; aRadians -= 2 * Math.PI ) { }
            return aRadians;
        }
        #endregion

        public override string ToString()
        {
            // An unkeyed pair displays as its numbers, and a keyed one displays by its key only.
            if( this.BayKey == string.Empty ) return ("( " + this.DistanceFt + ",  " + this.BearingDeg + ")").Trim();
            return this.BayKey;
        }
    }
}
