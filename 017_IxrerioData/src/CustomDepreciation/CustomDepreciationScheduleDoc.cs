/*
 * Read-only view of one DEPRECIATION_SCHEDULE element: its code, original and filter attributes,
 * plus one nested DepreciationAgesDoc table of age/depreciation rows.
 * StateCustomDepreciationSchedule uses the same tag and attribute names but adds setters.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.CustomDepreciation
{
    public class CustomDepreciationScheduleDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DEPRECIATION_SCHEDULE");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_ORIGINAL_CODE = XMLTagStrings.GetTag("original");
        private static readonly XMLTag ATTR_FILTER = XMLTagStrings.GetTag("filter");

        public CustomDepreciationScheduleDoc() : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public string Code
        {
            get { return ReadString(ATTR_CODE); }
        }

        public string OriginalString
        {
            get { return ReadString(ATTR_ORIGINAL_CODE); }
        }

        public string Filter
        {
            get { return ReadString(ATTR_FILTER); }
        }

        /// <summary>
        /// Cached child wrapper, built with this element as parent on the first DepreciationAges
        /// get.
        /// </summary>
        private DepreciationAgesDoc _depreciationAges;
        public DepreciationAgesDoc DepreciationAges
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return _depreciationAges ?? (_depreciationAges = new DepreciationAgesDoc(this)); }
        }

        /// <summary>
        /// Clearing the cache makes the next DepreciationAges access build a new wrapper instead of
        /// returning one tied to sub-elements just torn down; the base call then does its own
        /// teardown.
        /// </summary>
        protected override void DestroySubElements()
        {
            _depreciationAges = null;
            base.DestroySubElements();
        }
    }
}
