/*
 * Per-state group in the country tree: a DEPRECIATION_STATE element holding
 * StateCustomDepreciationSchedule children, with the state kept in its state attribute.
 */
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data.CustomDepreciation
{
    public class StateCustomDepreciationSchedules : XactDocContainer<StateCustomDepreciationSchedule>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DEPRECIATION_STATE");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("state");

        public StateCustomDepreciationSchedules() : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Only labels the group; the code lookup walks past it without reading it.
        /// </summary>
        public string State
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }
    }
}
