/*
 * Models one country's group in a depreciation schedule tree. It is a DEPRECIATION_COUNTRY element
 * whose children are StateCustomDepreciationSchedules, and the country code is kept in its country
 * attribute.
 */
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data.CustomDepreciation
{
    public class CountryCustomDepreciationScheduleDoc : XactDocContainer<StateCustomDepreciationSchedules>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DEPRECIATION_COUNTRY");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("country");

        public CountryCustomDepreciationScheduleDoc() : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Backed by the country attribute; the code lookup in
        /// CountryCustomDepreciationSchedulesDoc never reads it.
        /// </summary>
        public string Country
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }
    }
}
