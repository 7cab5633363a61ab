/*
 * Describes one estimate in the recycle bin as a RecycleBin XML element. Each property reads or
 * writes its own attribute through the XactDoc helpers, so the values live in the element rather
 * than in fields. CurrencyId is the exception: it is a plain in-memory property that is never
 * written to the element. ProjectID and TotalLineItems can only be written.
 */
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// Summary description for RecycleEstimateMetaDataDoc.
    /// </summary>
    public class RecycledEstimateMetaDataDoc : XactDoc
    {
        /// <summary>
        /// Hides the base TAG_ID with new, so the parameterless and parent constructors create a
        /// RecycleBin element.
        /// </summary>
        private new static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("RecycleBin");
        private static readonly XMLTag ATTR_PROJ_NAME = XMLTagStrings.GetTag("ProjectName");
        private static readonly XMLTag ATTR_INS_NAME = XMLTagStrings.GetTag("InsuredName");
        private static readonly XMLTag ATTR_CLAIM_NUM = XMLTagStrings.GetTag("ClaimNumber");
        private static readonly XMLTag ATTR_STATUS = XMLTagStrings.GetTag("Status");
        private static readonly XMLTag ATTR_PROFILE = XMLTagStrings.GetTag("Profile");
        private static readonly XMLTag ATTR_GRAND_TOTAL = XMLTagStrings.GetTag("GrandTotal");
        private static readonly XMLTag ATTR_OWNER = XMLTagStrings.GetTag("Owner");
        private static readonly XMLTag ATTR_DATE_MODIFIED = XMLTagStrings.GetTag("DateModified");
        private static readonly XMLTag ATTR_DATE_DELETED = XMLTagStrings.GetTag("DateDeleted");
        private static readonly XMLTag ATTR_DELETED_BY = XMLTagStrings.GetTag("DeletedBy");
        private static readonly XMLTag ATTR_RECYCLED_ESTIMATE_PATH = XMLTagStrings.GetTag("RecycleEstimatePath");
        private static readonly XMLTag ATTR_PROJ_ID = XMLTagStrings.GetTag("ProjectID");
        private static readonly XMLTag ATTR_TOTAL_LINE_ITEMS = XMLTagStrings.GetTag("TotalLineItems");

        public RecycledEstimateMetaDataDoc() : base(TAG_ID) { }

        /// <summary>
        /// Copies the peer through the base XactDoc copy constructor.
        /// </summary>
        public RecycledEstimateMetaDataDoc(RecycleBinDoc peer) : base(peer) { }

        public RecycledEstimateMetaDataDoc(XactDoc parent) : base(parent, TAG_ID) { }

        public string ProjectName
        {
            get { return ReadString(ATTR_PROJ_NAME); }
            set { Write(ATTR_PROJ_NAME, value); }
        }

        public string InsuredName
        {
            get { return ReadString(ATTR_INS_NAME); }
            set { Write(ATTR_INS_NAME, value); }
        }

        public string ClaimNumber
        {
            get { return ReadString(ATTR_CLAIM_NUM); }
            set { Write(ATTR_CLAIM_NUM, value); }
        }

        public string Status
        {
            get { return ReadString(ATTR_STATUS); }
            set { Write(ATTR_STATUS, value); }
        }

        public string Profile
        {
            get { return ReadString(ATTR_PROFILE); }
            set { Write(ATTR_PROFILE, value); }
        }

        /// <summary>
        /// Read and written as a double in the GrandTotal attribute.
        /// </summary>
        public double Grandtotal
        {
            get { return ReadDouble(ATTR_GRAND_TOTAL); }
            set { Write(ATTR_GRAND_TOTAL, value); }
        }
        /// <summary>
        /// Not backed by an attribute: it lives only on this object and starts at zero on any newly
        /// created or loaded document.
        /// </summary>
        public int CurrencyId { get; set; }

        public string Owner
        {
            get { return ReadString(ATTR_OWNER); }
            set { Write(ATTR_OWNER, value); }
        }

        /// <summary>
        /// DateModified and DateDeleted go through ReadDateTime as XWDateTime values, the same way
        /// LastModifiedDoc handles its date.
        /// </summary>
        public XWDateTime DateModified
        {
            get { return ReadDateTime(ATTR_DATE_MODIFIED); }
            set { Write(ATTR_DATE_MODIFIED, value); }
        }

        public XWDateTime DateDeleted
        {
            get { return ReadDateTime(ATTR_DATE_DELETED); }
            set { Write(ATTR_DATE_DELETED, value); }
        }

        public string DeletedBy
        {
            get { return ReadString(ATTR_DELETED_BY); }
            set { Write(ATTR_DELETED_BY, value); }
        }

        public string RecycledEstimatePath
        {
            get { return ReadString(ATTR_RECYCLED_ESTIMATE_PATH); }
            set { Write(ATTR_RECYCLED_ESTIMATE_PATH, value); }
        }

        /// <summary>
        /// Setter-only: these two values can be written into the element but cannot be read back
        /// through this class.
        /// </summary>
        public string ProjectID { set { Write(ATTR_PROJ_ID, value); } }
        public int TotalLineItems { set { Write(ATTR_TOTAL_LINE_ITEMS, value); } }
    }
}
