/*
 * One row of a depreciation table: a DEPRECIATION_AGE element with age and depreciation
 * attributes, both read and written as doubles.
 */
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data.CustomDepreciation
{
    public class DepreciationAgeDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DEPRECIATION_AGE");

        private static readonly XMLTag ATTR_AGE = XMLTagStrings.GetTag("age");
        private static readonly XMLTag ATTR_DEPRECIATION_AMOUNT = XMLTagStrings.GetTag("depreciation");

        public DepreciationAgeDoc() : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public double Age
        {
            get { return ReadDouble(ATTR_AGE); }
            set { Write(ATTR_AGE, value); }
        }

        /// <summary>
        /// Stored as entered; lookups pass it through DepreciationAgesDoc.GetDepreciationAmount, so
        /// callers of GetDepreciationOfSpecificAge get 100 minus this value, not the raw number.
        /// </summary>
        public double DepreciationAmount
        {
            get { return ReadDouble(ATTR_DEPRECIATION_AMOUNT); }
            set { Write(ATTR_DEPRECIATION_AMOUNT, value); }
        }
    }
}
