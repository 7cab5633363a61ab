/*
 * Stores one depreciation line as XML attributes on a VI_DEPR_ITEM element, reading and writing
 * each value by its tag through the XactDoc base, and derives depreciation figures from those
 * values. DepreciationPct comes from Age and LifeExp, and RDF picks a factor from the stored
 * FinalDeprPct. The adjustment basis is kept as an integer that maps to and from resource text
 * through DeprAdjBasisEnum.
 */
using System;
using System.Linq;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified( NoMonetaryCalculations = false )]
    public partial class VIDeprItemDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "VI_DEPR_ITEM" );
        private static readonly XMLTag ATTR_ITEM = XMLTagStrings.GetTag( "item" );
        private static readonly XMLTag ATTR_AGE = XMLTagStrings.GetTag( "age" );
        private static readonly XMLTag ATTR_LIFE_EXP = XMLTagStrings.GetTag( "lifeExp" );
        private static readonly XMLTag ATTR_DEPR_BASIS = XMLTagStrings.GetTag( "deprBasis" );
        private static readonly XMLTag ATTR_FINAL_DEPR_PCT = XMLTagStrings.GetTag( "finalDeprPct" );

        /// <summary>
        /// The numeric values match the integer stored in BasisForDeprAdjustment and the index
        /// returned by GetDeprAdjBasisIndex, so reordering members changes what stored integers
        /// mean.
        /// </summary>
        public enum DeprAdjBasisEnum
        {
            Average = 0,
            Below,
            Above
        }

        public VIDeprItemDoc()
            : base( TAG_NAME )
        {
        }

        public VIDeprItemDoc( VIDeprItemDoc peer )
            : base( peer )
        {
        }

        public VIDeprItemDoc( XactDoc parent )
            : base( parent, TAG_NAME )
        {
        }

        protected override XMLTag EleTag  { get { return TAG_NAME; } }

        public string Item
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadString( ATTR_ITEM ); }
            set { Write( ATTR_ITEM, value ); }
        }

        public double Age
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDouble( ATTR_AGE ); }
            set { Write( ATTR_AGE, value ); }
        }

        public double LifeExp
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDouble( ATTR_LIFE_EXP ); }
            set { Write( ATTR_LIFE_EXP, value ); }
        }
        
        [MethodCertified]
        public double DepreciationPct
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get {
                // Age as a percentage of LifeExp: Age 10 and LifeExp 40 give 25. A zero LifeExp
                // returns 0 instead of dividing, because double division would yield infinity or
                // NaN.
                if ( LifeExp == 0 )
                    return 0;
                else
                    return ( Age / LifeExp ) * 100;
            }
        }

        public int BasisForDeprAdjustment
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadInt( ATTR_DEPR_BASIS ); }
            set { Write( ATTR_DEPR_BASIS, value ); }
        }

        public double FinalDeprPct
        {
            [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
            get { return ReadDouble( ATTR_FINAL_DEPR_PCT ); }
            set { Write( ATTR_FINAL_DEPR_PCT, value ); }
        }

        public double RDF
        {
            [SchemaMethod( ExcludeFromSchema = true )]
            get
            {
                // The default factor of 2 holds for any truncated FinalDeprPct of 66 or more.
                double rdf = 2;
                // The cast truncates toward zero, so 35.9 becomes 35 and gets factor 1, 65.99
                // gives 1.5, and 66 gives 2; negative values fall below 36 and give 1. In a
                // checked context, a value outside int range or NaN throws OverflowException
                // instead of wrapping.
                int finalDeprPct = checked( (int)FinalDeprPct );
                if ( finalDeprPct < 36 )
                    rdf = 1;
                else if ( finalDeprPct < 66 )
                    rdf = 1.5;

                return rdf;
            }
        }

        /// <summary>
        /// Maps resource text back to the integer basis stored in BasisForDeprAdjustment, in enum
        /// order; the comparison is ordinal string equality, and null or any unrecognized text
        /// falls back to 0 (Average).
        /// </summary>
        public static int GetDeprAdjBasisIndex( string deprAdjBasis )
        {
            if ( deprAdjBasis == RS.DEPR_ADJ_BASIS_BELOW_AVG )
                return 1;
            else if ( deprAdjBasis == RS.DEPR_ADJ_BASIS_ABOVE_AVG )
                return 2;
            else
                return 0;
        }

        public string GetDeprAdjBasisText()
        {
            string deprAdjBasisText = "";

            // The stored integer is cast without a range check; any value other than 0, 1 or 2
            // matches no branch and leaves the result empty.
            DeprAdjBasisEnum deprAdjBasis = (DeprAdjBasisEnum)this.BasisForDeprAdjustment;

            if ( deprAdjBasis == DeprAdjBasisEnum.Average )
                deprAdjBasisText = RS.DEPR_ADJ_BASIS_AVG;
            else if ( deprAdjBasis == DeprAdjBasisEnum.Below )
                deprAdjBasisText = RS.DEPR_ADJ_BASIS_BELOW_AVG;
            else if ( deprAdjBasis == DeprAdjBasisEnum.Above )
                deprAdjBasisText = RS.DEPR_ADJ_BASIS_ABOVE_AVG;

            return deprAdjBasisText;
        }
    }
}
