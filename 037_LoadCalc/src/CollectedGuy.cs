/*
 * Describes one guy on the pole: its kind, wire diameter, attachment height, a separate strut
 * height used only for sidewalk guys, and a distance-bearing pair. Unlike the other collected
 * items it overrides Save and Restore outright. It writes its own attributes and then nested
 * blocks for the height, for the strut height when the type is SIDEWALK, and for the
 * distance-bearing pair.
 */
using System;

namespace LoadCalc
{
    public class CollectedGuy: Serializer
    {
        public enum GuyType
        {
            DOWN,
            SIDEWALK,
            SPAN_HEAD,
            PUSHBRACE
        };

        #region Data Members
        public GuyType Type { get; set; }
        public string Key { get; set; }
        public double WireDiameterIn { get; set; }

        public HeightSpecification HeightSpecification      = new HeightSpecification();
        public HeightSpecification StrutHeightSpecification = new HeightSpecification();

        /// <summary>
        /// Analysis.SetLOL rotates this pair's bearing together with all the other bearings in the
        /// analysis.
        /// </summary>
        public DistanceBearingPair DistanceAndBearing = new DistanceBearingPair( 0, 0 );
        public string Owner { get; set; }
        public string Aux { get; set; }

        #endregion
        #region Constructors

        public CollectedGuy()
        {
            this.Key            = string.Empty;
            this.Type           = GuyType.DOWN;
            // A new guy starts at 0.25 in diameter, which passes TestValid's 0.01 in minimum.
            this.WireDiameterIn = 0.25;
            this.Aux            = string.Empty;
            this.Owner          = string.Empty;
        }

        /// <summary>
        /// StrutHeightSpecification is copied along with the main height.
        /// </summary>
        public CollectedGuy( CollectedGuy pOriginal )
        {
            this.Key            = pOriginal.Key;
            this.Type           = pOriginal.Type;
            this.WireDiameterIn = pOriginal.WireDiameterIn;

            this.HeightSpecification.DistanceInInches = pOriginal.HeightSpecification.DistanceInInches;
            this.HeightSpecification.Type             = pOriginal.HeightSpecification.Type;

            this.StrutHeightSpecification.DistanceInInches = pOriginal.StrutHeightSpecification.DistanceInInches;
            this.StrutHeightSpecification.Type             = pOriginal.StrutHeightSpecification.Type;

            // A fresh pair is built from distance and bearing only, so the copy shares no pair
            // object with the original and gets an empty BayKey.
            this.DistanceAndBearing = new DistanceBearingPair( pOriginal.DistanceAndBearing.DistanceFt , pOriginal.DistanceAndBearing.BearingDeg );
            this.Owner              = pOriginal.Owner;
            this.Aux                = pOriginal.Aux;
        }

        #endregion
        #region Methods

        public void TestValid( LoadCase pLoadCase )
        {
            // Only the diameter is checked; the LoadCase argument is not consulted.
            if( this.WireDiameterIn < 0.01 ) throw new Exception( "Guy Diameter invalid" );
        }

        public override string ToString()
        {
            return this.Type + " " + this.Key + " " + this.WireDiameterIn;
        }

        public override void Save( SerializationWriter pWriter )
        {
            pWriter.StartBlock( this.SerializationKey );
            pWriter.SetAttr( "Type" , this.Type.ToString() );
            // The diameter is written with invariant culture so it parses back whatever the
            // machine's decimal separator is.
            pWriter.SetAttr( "Diam" , this.WireDiameterIn.ToString( System.Globalization.CultureInfo.InvariantCulture ) );
            pWriter.SetAttr( "Owner" , this.Owner );
            pWriter.SetAttr( "Aux"  , this.Aux );

            this.HeightSpecification.Save( pWriter );
            // The strut height gets its own block name, StrutHeight, so it cannot be mistaken for
            // the main HeightSpecification block. Restore applies the same SIDEWALK test, and the
            // two conditions must stay identical or the reader would scan for a block that was
            // never written.
            if( this.Type == GuyType.SIDEWALK ) this.StrutHeightSpecification.Save( pWriter , "StrutHeight" );

            this.DistanceAndBearing.Save( pWriter );

            pWriter.EndBlock();
        }

        public override void Restore( SerializationReader pReader )
        {
            while( pReader.State != SerializationReader.ReaderState.BlockStart || pReader.BlockName != this.SerializationKey ) pReader.Read();
            // Enum.Parse throws on an unknown type name, which aborts the restore.
            this.Type = (GuyType) Enum.Parse( typeof( GuyType ) , pReader.GetAttr( "Type" ) );
            this.WireDiameterIn = pReader.GetAttrDouble( "Diam" );
            this.Owner = pReader.GetAttr( "Owner" );
            this.Aux = pReader.GetAttr( "Aux" );

            // No Read is needed after the attributes, because each nested Restore scans forward to
            // its own block start.
            this.HeightSpecification.Restore( pReader );
            if( this.Type == GuyType.SIDEWALK ) this.StrutHeightSpecification.Restore( pReader , "StrutHeight" );

            this.DistanceAndBearing.Restore( pReader );
        }
        #endregion

    }
}
