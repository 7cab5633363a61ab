/*
 * Root of the country-grouped schedule tree: a DEPRECIATION_SCHEDULES element holding
 * CountryCustomDepreciationScheduleDoc children. Each country holds per-state groups, and each
 * state group holds individual StateCustomDepreciationSchedule entries. The single lookup walks
 * all three levels in document order.
 */
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data.CustomDepreciation
{

    public class CountryCustomDepreciationSchedulesDoc : XactDocContainer<CountryCustomDepreciationScheduleDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DEPRECIATION_SCHEDULES");
        public CountryCustomDepreciationSchedulesDoc() : base(TAG_ID)
        {
        }

        public CountryCustomDepreciationSchedulesDoc(XactDoc parent) : base(parent, TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Returns the first schedule whose Code equals code exactly, searching country by country,
        /// then state by state. Null or empty code returns null without scanning, and so does a
        /// miss. Country and State are ignored, so a code repeated in two states resolves to the
        /// first one found.
        /// </summary>
        public StateCustomDepreciationSchedule GetCustomScheduleWithSpecificCode(string code)
        {
            if (string.IsNullOrEmpty(code))
                return null;

            foreach (CountryCustomDepreciationScheduleDoc countryCustomDepreciationScheduleDoc in this)
            {
                foreach (StateCustomDepreciationSchedules stateCustomDepreciationSchedules in countryCustomDepreciationScheduleDoc)
                {
                    foreach (
                        StateCustomDepreciationSchedule stateCustomDepreciationSchedule in
                            stateCustomDepreciationSchedules)
                    {
                        if (stateCustomDepreciationSchedule.Code == code)
                            return stateCustomDepreciationSchedule;
                    }
                }
            }
            return null;
        }
    }
}
