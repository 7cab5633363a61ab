/*
 * Editable DEPRECIATION_SCHEDULE element inside the country/state tree. It has settable code,
 * filter and original attributes, a lazily created DepreciationAgesDoc child, and a write-only
 * Language hook that stores an arbitrary attribute. It shares its tag and attribute names with
 * CustomDepreciationScheduleDoc, so both read the same XML shape.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.CustomDepreciation
{
    public class StateCustomDepreciationSchedule : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DEPRECIATION_SCHEDULE");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_ORIGINAL_CODE = XMLTagStrings.GetTag("original");
        private static readonly XMLTag ATTR_FILTER = XMLTagStrings.GetTag("filter");

        public StateCustomDepreciationSchedule() : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public string Code
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }

        public string Filter
        {
            get { return ReadString(ATTR_FILTER); }
            set { Write(ATTR_FILTER, value); }
        }

        public string OriginalString
        {
            get { return ReadString(ATTR_ORIGINAL_CODE); }
            set { Write(ATTR_ORIGINAL_CODE, value); }
        }

        /// <summary>
        /// Always reads as empty. A set needs text containing '=': it splits at the first '=' and
        /// writes the right-hand part to the attribute named by the left-hand part. For example,
        /// "label=Ten years" writes "Ten years" to attribute label.
        /// </summary>
        public string Language
        {
            get { return string.Empty; }
            set
            {
                int index = value.IndexOf("=");
                var tag = XMLTagStrings.GetTag(value.Substring(0, index));
                Write(tag, value.Substring(index+1));
            }
        }

        private DepreciationAgesDoc _depreciationAges;
        public DepreciationAgesDoc DepreciationAges
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return _depreciationAges ?? (_depreciationAges = new DepreciationAgesDoc(this)); }
            // Passes value to Assign on the existing child, creating that child first if needed,
            // rather than swapping the cached wrapper, so the child stays bound to this element.
            set { DepreciationAges.Assign(value); }
        }

        /// <summary>
        /// Dropping the cached wrapper makes the next DepreciationAges get build a fresh one after
        /// the base teardown.
        /// </summary>
        protected override void DestroySubElements()
        {
            _depreciationAges = null;
            base.DestroySubElements();
        }
    }
}
