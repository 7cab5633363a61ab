/*
 * Flat list of CustomDepreciationScheduleDoc entries under a DEPRECIATION_SCHEDULES element, with
 * a lookup by schedule code.
 */
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data.CustomDepreciation
{
    public class CustomDepreciationSchedulesDoc : XactDocContainer<CustomDepreciationScheduleDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DEPRECIATION_SCHEDULES");

        public CustomDepreciationSchedulesDoc() : base(TAG_ID)
        {
        }

        public CustomDepreciationSchedulesDoc(XactDoc parent) : base(parent, TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Linear scan that returns the first child whose Code equals code; any later duplicate is
        /// never reached. Null or empty code returns null at once, and a miss also yields null.
        /// </summary>
        public CustomDepreciationScheduleDoc GetScheduleWithSpecificCode(string code)
        {
            if (string.IsNullOrEmpty(code))
                return null;

            CustomDepreciationScheduleDoc result = null;
            foreach (CustomDepreciationScheduleDoc schedule in this)
            {
                if (code != schedule.Code)
                    continue;

                result = schedule;
                break;
            }

            return result;
        }
    }
}
