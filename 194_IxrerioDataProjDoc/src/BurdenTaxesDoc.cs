/*
 * Holds a list of BurdenTaxDoc entries and reports their combined rate as a fraction.
 * AccumulatedRate sums each entry's Percent, multiplies by 0.01, and stores the result in a
 * rateSumCache attribute on this element; later reads return that attribute until ResetCachedRate
 * removes it. Add, Remove and RemoveAll call that reset, as do the entries' Percent setter and
 * Assign, so the cache follows the list.
 */
using System;

using Core.Data;

using Core.Sys;



namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified( NoMonetaryCalculations = true)]
    public partial class BurdenTaxesDoc : XactDocContainer<BurdenTaxDoc>
    {
        #region Constants
        #region XMLTags

        private static readonly XMLTag TYPE_NAME                 = XMLTagStrings.GetTag( "BURDENTAXES" );
        #endregion
        #region XMLAttributes
        private static readonly XMLTag ATTR_RATE_SUM_CACHE       = XMLTagStrings.GetTag("rateSumCache");
        #endregion

        #endregion


        #region Constructors
        public BurdenTaxesDoc()
            : base(TYPE_NAME)
        { }

        public BurdenTaxesDoc(BurdenTaxesDoc peer)
            : base((XactDocContainer<BurdenTaxDoc>)peer)
        {}

        public BurdenTaxesDoc(XactDoc parent)
            : base(parent, TYPE_NAME)
        { }
        #endregion


        public void Add(BurdenTaxDoc burdenTaxDoc)
        {
            base.Add(burdenTaxDoc);
            ResetCachedRate();
        }

        public void Remove(BurdenTaxDoc doc)
        {
            base.Remove(doc);
            ResetCachedRate();
        }

        public void RemoveAll()
        {
            base.RemoveAll();
            ResetCachedRate();
        }

        internal void RemoveMySelf()
        {
            // Destroy this BurdenTaxesDoc
            RemoveSelf( false );
        }


        #region Data Access

        protected override XMLTag EleTag
        {
            get { return BurdenTaxesDoc.TYPE_NAME; }
        }

        [MethodCertified]
        public double AccumulatedRate
        {
            [SchemaMethod(
                SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_double,
                Use = SchemaUsage.required,
                RequiresReview = true
            )]
            get
            {
                double rateSum;
                // Check for cached rate
                if( ReadDouble(ATTR_RATE_SUM_CACHE, out rateSum) )
                {
                    // return cached rate
                    return rateSum;
                }

                // accumulate rate
                rateSum = 0.0;
                BurdenTaxDoc burdenTaxDoc;
                // With no entries the loop is skipped and 0.0 is cached.
                if( GetFirst(out burdenTaxDoc) )
                {
                    do
                    {
                        rateSum += burdenTaxDoc.Percent;
                    }
                    while( GetNext(ref burdenTaxDoc) );
                }

                // Percentages become a fraction here: entries of 6 and 2.5 sum to 8.5, giving
                // 0.085.
                rateSum *= 0.01;

                // cache calculated rate in attribute
                Write(ATTR_RATE_SUM_CACHE, rateSum);

                // fetch cached rate
                ReadDouble(ATTR_RATE_SUM_CACHE, out rateSum);

                // The value is re-read from the attribute before returning, so the first call
                // returns the same stored value that later cached calls will.
                return rateSum;
            }
        }

        #endregion

        /// <summary>
        /// Removing the attribute makes the ReadDouble check in AccumulatedRate fail, forcing a
        /// fresh sum.
        /// </summary>
        internal void ResetCachedRate()
        {
            RemoveAttribute( ATTR_RATE_SUM_CACHE );
        }
    }
}
