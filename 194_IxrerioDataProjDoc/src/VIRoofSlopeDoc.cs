/*
 * Represents one roof slope as attributes on a VI_ROOF_SLOPE element: damage counts, a replacement
 * threshold and the slope's square footage. GetPercentTotalRoof combines these with a roof total
 * supplied by the caller to give the slope's share of the roof. A slope counts only when its
 * damage reaches the threshold.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified( NoMonetaryCalculations = false )]
    public class VIRoofSlopeDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "VI_ROOF_SLOPE" );
        private static readonly XMLTag ATTR_SLOPE_FACING = XMLTagStrings.GetTag( "slopeFacing" );
        private static readonly XMLTag ATTR_HAIL_HITS = XMLTagStrings.GetTag( "hailHits" );
        private static readonly XMLTag ATTR_FOOT_FALL = XMLTagStrings.GetTag( "footFall" );
        private static readonly XMLTag ATTR_REPL_THRESHOLD = XMLTagStrings.GetTag( "replThreshold" );
        private static readonly XMLTag ATTR_SF_PER_SLOPE = XMLTagStrings.GetTag( "sfPerSlope" );

        public VIRoofSlopeDoc()
            : base( TAG_NAME )
        {
        }

        public VIRoofSlopeDoc( VIRoofSlopeDoc peer )
            : base( peer )
        {
        }

        public VIRoofSlopeDoc( XactDoc parent )
            : base( parent, TAG_NAME )
        {
        }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        public string SlopeFacing
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadString( ATTR_SLOPE_FACING ); }
            set { Write( ATTR_SLOPE_FACING, value ); }
        }

        public double HailHits
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDouble( ATTR_HAIL_HITS ); }
            set { Write( ATTR_HAIL_HITS, value ); }
        }

        public double FootFall
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDouble( ATTR_FOOT_FALL ); }
            set { Write( ATTR_FOOT_FALL, value ); }
        }

        /// <summary>
        /// The sum of both damage counts, compared against ReplacementThreshold in
        /// GetPercentTotalRoof.
        /// </summary>
        public double TotalCount
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get { return HailHits + FootFall; }
        }

        public double ReplacementThreshold
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDouble( ATTR_REPL_THRESHOLD ); }
            set { Write( ATTR_REPL_THRESHOLD, value ); }
        }

        public double SFPerSlope
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDouble( ATTR_SF_PER_SLOPE ); }
            set { Write( ATTR_SF_PER_SLOPE, value ); }
        }

        [MethodCertified]
        public double GetPercentTotalRoof( double totalSFRoof )
        {
            // A slope whose TotalCount is below the threshold contributes nothing; equality
            // counts, so 8 hits against a threshold of 8 qualifies. A zero roof total also returns
            // 0, which avoids dividing by zero.
            if ( TotalCount < ReplacementThreshold || totalSFRoof == 0 )
                return 0;

            // For example, 500 square feet on a 2000 square foot roof gives 25; nothing caps the
            // result at 100 if SFPerSlope exceeds the total.
            return ( SFPerSlope / totalSFRoof ) * 100;
        }
    }
}
