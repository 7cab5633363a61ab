using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// Child of Jalterel.idx.  ChangesEstimateTotalCollectionDoc is the container.
    /// IDXCOLLECTION is of type Core.Data.ChangesEstimateTotalCollectionDoc
    /// Currently, this feature is lucky to have Description !SU15+ A/C + Sales Tax Adj Amt +105.  
    /// Well, just Description, but a tripple Phew!  We had Code and !SU15 added back in P161.
    /// </summary>
    public class ChangesEstimateTotalDoc : XactDocContained
    {
        /// <summary>
        /// Hides the base TAG_ID, so these records serialize under the ChangesEstimateTotal
        /// element.
        /// </summary>
        private new static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ChangesEstimateTotal");

        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_SU_INTRODUCED = XMLTagStrings.GetTag("suIntroduced");
        private static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("description");

        public ChangesEstimateTotalDoc() : base(TAG_ID) { /* Nothing */ }

        public ChangesEstimateTotalDoc(ChangesEstimateTotalDoc peer) : base(peer) { /* Nothing */}

        /// <summary>
        /// Overrides XactDoc.GetKey
        /// </summary>
        /// <returns></returns>
        public override string GetKey()
        {
            return Code;
        }

        public string Code
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }

        /// <summary>
        /// The update number that introduced the change. A missing attribute reads back as whatever
        /// ReadInt returns by default.
        /// </summary>
        public int SUIntroduced
        {
            get { return ReadInt(ATTR_SU_INTRODUCED); }
            set { Write(ATTR_SU_INTRODUCED, value); }
        }

        public string Description
        {
            get { return ReadString(ATTR_DESCRIPTION); }
            set { Write(ATTR_DESCRIPTION, value); }
        }

    }
}
