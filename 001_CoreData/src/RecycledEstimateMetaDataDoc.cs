/*
 * XML document describing one project placed in the recycle bin. Its name, insured, claim, status,
 * profile, owner, totals, ids and modification and deletion dates are written as attributes of an
 * element tagged RecycleBin, the same tag string RecycleBinDoc uses. Most properties are
 * write-only; only ProjectName and Grandtotal can be read back through this class.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    public class RecycledEstimateMetaDataDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("RecycleBin");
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
        public string ProjectName
        {
            get => ReadString(ATTR_PROJ_NAME);
            set => Write(ATTR_PROJ_NAME, value);
        }
        public string InsuredName { set => Write(ATTR_INS_NAME, value); }
        public string ClaimNumber { set => Write(ATTR_CLAIM_NUM, value); }
        public string Status { set => Write(ATTR_STATUS, value); }
        public string Profile { set => Write(ATTR_PROFILE, value); }
        public double Grandtotal
        {
            get => ReadDouble(ATTR_GRAND_TOTAL);
            set => Write(ATTR_GRAND_TOTAL, value);
        }
        /// <summary>
        /// Unlike its neighbours, CurrencyId is a plain auto-property. It is not written to the XML
        /// element with the other values.
        /// </summary>
        public int CurrencyId { get; set; }
        public string Owner { set => Write(ATTR_OWNER, value); }
        public XWDateTime DateModified { set => Write(ATTR_DATE_MODIFIED, value); }
        public XWDateTime DateDeleted { set => Write(ATTR_DATE_DELETED, value); }
        public string DeletedBy { set => Write(ATTR_DELETED_BY, value); }
        public string ProjectID { set => Write(ATTR_PROJ_ID, value); }
        /// <summary>
        /// Written as an integer attribute. There is no getter, so the count cannot be read back
        /// through this property.
        /// </summary>
        public int TotalLineItems { set => Write(ATTR_TOTAL_LINE_ITEMS, value); }
    }
}
