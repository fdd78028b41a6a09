/*
 * Describes one collected span entry: type and size keys checked against a LoadCase's span or drop
 * templates, a count, a construction style, an insulator name, owner text, an attachment height
 * and a list of distance-bearing pairs. MeanAngleDegrees averages the pair bearings as directions.
 * Save and Restore are overridden to write the attributes, then the height block, then a counted
 * Bays block holding the pairs. Restore keeps default values when the construction or insulator
 * attribute is missing or unreadable.
 */
using System;
using System.Collections.Generic;

namespace LoadCalc
{
    public class CollectedSpan : Serializer
    {
        #region Data Members

        public enum ConstructionCode
        {
            ON_POLE,
            CROSSARM_X1,
            CROSSARM_X2,
            ALLEY_ARM_X1,
            ALLEY_ARM_X2,
            COMM_ARM,
            DAVIT,
            EXTENSION,
        };

        public string SpanTypeKey { get; set; }
        public string SpanSizeKey { get; set; }
        public int Count { get; set; }
        public ConstructionCode Construction { get; set; }
        public string Insulator { get; set; }

        /// <summary>
        /// Analysis.SetLOL rotates each of these pairs. Analysis.RestoreChildren relies on this
        /// span's Bays block coming after the analysis's own Bays block.
        /// </summary>
        public List<DistanceBearingPair> DistancesAndBearings   = new List<DistanceBearingPair>();
        public HeightSpecification HeightSpecification = new HeightSpecification();
        public string Owner { get; set; }
        public string Aux { get; set; }

        #endregion

        #region Constructors

        public CollectedSpan()
        {
            this.SpanTypeKey = string.Empty;
            this.SpanSizeKey = string.Empty;
            this.Count       = 0;
            this.Construction = ConstructionCode.ON_POLE;
            // Insulator uses the literal Unset, not an empty string, and Restore keeps that value
            // when the saved one is empty.
            this.Insulator    = "Unset";

            this.Owner       = string.Empty;
            this.Aux         = string.Empty;
        }

        /// <summary>
        /// The type key is the template's parent collection name and the size key the template's
        /// own, which matches the lookup in TestValid.
        /// </summary>
        public CollectedSpan( LoadCase.SpanTemplate pTemplate )
        {
            this.SpanTypeKey = pTemplate.Parent.Name;
            this.SpanSizeKey = pTemplate.SizeKey;
            this.Count       = 1;
            this.Construction = ConstructionCode.ON_POLE;
            this.Insulator    = "Unset";

            this.HeightSpecification.DistanceInInches = pTemplate.DefaultHeight.DistanceInInches;
            this.HeightSpecification.Type             = pTemplate.DefaultHeight.Type;
            this.Owner                                = string.Empty;
            this.Aux                                  = string.Empty;
        }

        public CollectedSpan( CollectedSpan pOriginal )
        {
            this.SpanTypeKey = pOriginal.SpanTypeKey;
            this.SpanSizeKey = pOriginal.SpanSizeKey;
            this.Count       = pOriginal.Count;

            this.Construction = pOriginal.Construction;
            this.Insulator    = pOriginal.Insulator;

            this.HeightSpecification.DistanceInInches = pOriginal.HeightSpecification.DistanceInInches;
            this.HeightSpecification.Type             = pOriginal.HeightSpecification.Type;
            this.Owner                                = pOriginal.Owner;
            this.Aux                                  = pOriginal.Aux;

            // Each pair is rebuilt from distance and bearing, so copies share no pair objects and
            // their BayKey is empty.
            foreach( DistanceBearingPair aOriginalRunLength in pOriginal.DistancesAndBearings ) this.DistancesAndBearings.Add( new DistanceBearingPair( aOriginalRunLength.DistanceFt , aOriginalRunLength.BearingDeg ) );
        }

        #endregion

        #region Public Methods
        public void TestValid( LoadCase pLoadCase )
        {
            LoadCase.SpanTemplateCollection aTemplates;
            // The type key may name either a span collection or a drop collection. Spans are
            // searched first and drops only if that fails, and aTemplates comes from whichever
            // lookup succeeded.
            if( this.SpanTypeKey == null || (!pLoadCase.AvaliableSpans.TryGet(this.SpanTypeKey,out aTemplates) && !pLoadCase.AvaliableDrops.TryGet(this.SpanTypeKey,out aTemplates)) ) throw new Exception( "SpanTypeKey invalid" );
            if( this.SpanSizeKey == null || ! aTemplates.ContainsKey( this.SpanSizeKey ) ) throw new Exception( "SpanSizeKey invalid" );
            if( this.Count < 1 ) throw new Exception( "Span count invalid" );
            // An empty pair list passes, and any pair whose distance is zero or negative throws.
            foreach( DistanceBearingPair aRunLength in this.DistancesAndBearings )
            {
                if( aRunLength.DistanceFt <= 0 ) throw new Exception( "SpanLength too short" );
            }
        }

        /// <summary>
        /// Averages bearings as unit vectors, not as plain numbers, so wrap-around works: 350° and
        /// 10° give 0°, not 180°. The result lies in (-180, 180], so 180° and 270° give -135°
        /// instead of 225°. With no pairs both sums are divided by zero, giving NaN.
        /// </summary>
        public double MeanAngleDegrees()
        {
            double aXSum = 0.0;
            double aYSum = 0.0;
            int aCount = 0;
            foreach( DistanceBearingPair aPair in this.DistancesAndBearings )
            {
                double aRadian = aPair.BearingRadians();
                aXSum += System.Math.Cos( aRadian );
                aYSum += System.Math.Sin( aRadian );
                aCount++;
            }

            return Math.Atan2( aYSum / aCount , aXSum / aCount ) * 180 / Math.PI;
        }
        #endregion

        public override string ToString()
        {
            return this.SpanTypeKey + " - " + this.SpanSizeKey;
        }
        public override void Save( SerializationWriter pWriter )
        {
            // Every string property is passed through ToString, so all of them must be non-null
            // when saving; Construction is written by enum name.
            pWriter.StartBlock( this.SerializationKey );
            pWriter.SetAttr( "SpanType" , this.SpanTypeKey.ToString() );
            pWriter.SetAttr( "SpanSize" , this.SpanSizeKey.ToString() );
            pWriter.SetAttr( "Count" , this.Count.ToString() );
            pWriter.SetAttr( "Construction" , this.Construction.ToString() );
            pWriter.SetAttr( "Insulator" , this.Insulator.ToString() );
            pWriter.SetAttr( "Owner" , this.Owner.ToString() );
            pWriter.SetAttr( "Aux" , this.Aux.ToString() );

            this.HeightSpecification.Save( pWriter );

            // The pairs go in a nested block named Bays with a Count, the same layout Analysis
            // uses for its top-level bays.
            pWriter.StartBlock( "Bays" );
            pWriter.SetAttr( "Count" , this.DistancesAndBearings.Count.ToString() );
            foreach( DistanceBearingPair aPair in this.DistancesAndBearings )
            {
                aPair.Save( pWriter );
            }
            pWriter.EndBlock();

            pWriter.EndBlock();
        }

        public override void Restore( SerializationReader pReader )
        {
            while( pReader.State != SerializationReader.ReaderState.BlockStart || pReader.BlockName != this.SerializationKey ) pReader.Read();
            this.SpanTypeKey = pReader.GetAttr( "SpanType" );
            this.SpanSizeKey = pReader.GetAttr( "SpanSize" );
            this.Count = pReader.GetAttrInt( "Count" );
            try
            {
                string aConstructionKey = pReader.GetAttr( "Construction" );
                // A missing Construction attribute leaves the current value, and a name that does
                // not parse falls back to ON_POLE.
                if( aConstructionKey != null ) this.Construction = (ConstructionCode) Enum.Parse( typeof( ConstructionCode ) , aConstructionKey );
            }
            catch
            {
                this.Construction = ConstructionCode.ON_POLE;
            }
            try
            {
                string aInsulatorKey = pReader.GetAttr( "Insulator" );
                // An empty or missing insulator leaves the current value, which is Unset on a
                // freshly constructed span.
                if( aInsulatorKey != null && aInsulatorKey != string.Empty ) this.Insulator = aInsulatorKey;
            }
            catch
            {
                this.Insulator = "Unset";
            }
            this.Owner = pReader.GetAttr( "Owner" );
            this.Aux = pReader.GetAttr( "Aux" );

            // The height block and the Bays block are restored in the order Save wrote them, since
            // every nested Restore only scans forward.
            this.HeightSpecification.Restore( pReader );

            while( pReader.State != SerializationReader.ReaderState.BlockStart || pReader.BlockName != "Bays" ) pReader.Read();
            int aCount = pReader.GetAttrInt( "Count" );
            this.DistancesAndBearings.Clear();
            // Each DistanceBearingPair.Restore scans forward to the next DistanceBearingPair
            // block, so the saved count decides how many are taken.
            for( int i = 0 ; i < aCount ; i++ )
            {
                DistanceBearingPair aRunLength = new DistanceBearingPair( 0 , 0 );
                aRunLength.Restore( pReader );
                this.DistancesAndBearings.Add( aRunLength );
            }
        }
    }
}
