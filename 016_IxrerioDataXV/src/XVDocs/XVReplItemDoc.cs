/*
 * Holds one pairing of an original item with its replacement as a single XML element. Each
 * property reads or writes one named attribute through the XactDoc helpers. Together they cover
 * the original tag, description and cost; the replacement tag, description, quality and cost; and
 * a percent, a quantity and a checkbox flag. Nothing here derives one value from another, so costs
 * and percent come back as they were written. XVReplItemsDoc holds these as its children.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVReplItemDoc : XactDoc
    {
        public string OriginalTag
        {
            get { return (ReadString(ATTR_ORIG_TAG)); }
            set { Write(ATTR_ORIG_TAG, value); }
        }

        public string OriginalDesc
        {
            get { return (ReadString(ATTR_ORIG_DESC)); }
            set { Write(ATTR_ORIG_DESC, value); }
        }

        /// <summary>
        /// Percent and both costs are doubles and Quantity is an int. No range is enforced here, so
        /// zero or negative values are stored as given.
        /// </summary>
        public double Percent
        {
            get { return (ReadDouble(ATTR_PERCENT)); }
            set { Write(ATTR_PERCENT, value); }
        }

        public int Quantity
        {
            get { return (ReadInt(ATTR_QUANTITY)); }
            set { Write(ATTR_QUANTITY, value); }
        }

        public string ReplacementTag
        {
            get { return (ReadString(ATTR_REPL_TAG)); }
            set { Write(ATTR_REPL_TAG, value); }
        }

        public string ReplacementDesc
        {
            get { return (ReadString(ATTR_REPL_DESC)); }
            set { Write(ATTR_REPL_DESC, value); }
        }

        public string ReplacementQuality
        {
            get { return (ReadString(ATTR_REPL_QUAL)); }
            set { Write(ATTR_REPL_QUAL, value); }
        }

        public double OriginalCost
        {
            get { return (ReadDouble(ATTR_ORIG_COST)); }
            set { Write(ATTR_ORIG_COST, value); }
        }

        public double ReplacementCost
        {
            get { return (ReadDouble(ATTR_REPL_COST)); }
            set { Write(ATTR_REPL_COST, value); }
        }

        /// <summary>
        /// A plain stored flag; no other property in this class reads it or depends on it.
        /// </summary>
        public bool CheckboxChecked
        {
            get { return (ReadBool(ATTR_CB_CHECKED)); }
            set { Write(ATTR_CB_CHECKED, value); }
        }

        /// <summary>
        /// The parameterless and parent constructors bind the element to the fixed replacement-item
        /// tag, while the copy constructor takes its state from peer.
        /// </summary>
        public XVReplItemDoc()
            : base(TAG_NAME)
        {
        }

        public XVReplItemDoc(XVReplItemDoc peer)
            : base(peer)
        {
        }

        public XVReplItemDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Typed copy that accepts only another replacement item before delegating to the base
        /// Assign.
        /// </summary>
        public void Assign(XVReplItemDoc peer)
        {
            base.Assign(peer);
        }

        protected override XMLTag EleTag
        {
            get { return (TAG_NAME); }
        }

        /// <summary>
        /// The element name is fixed for this class, and the attribute names below are the keys in
        /// the stored XML. Renaming one changes which stored attribute its property reads and
        /// writes.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_REPLACEMENT_ITEM");
        private static readonly XMLTag ATTR_ORIG_TAG = XMLTagStrings.GetTag("originalTag");
        private static readonly XMLTag ATTR_ORIG_DESC = XMLTagStrings.GetTag("originalDesc");
        private static readonly XMLTag ATTR_PERCENT = XMLTagStrings.GetTag("percent");
        private static readonly XMLTag ATTR_QUANTITY = XMLTagStrings.GetTag("quantity");
        private static readonly XMLTag ATTR_REPL_TAG = XMLTagStrings.GetTag("replacementTag");
        private static readonly XMLTag ATTR_REPL_DESC = XMLTagStrings.GetTag("replacementDesc");
        private static readonly XMLTag ATTR_REPL_QUAL = XMLTagStrings.GetTag("replacementQuality");
        private static readonly XMLTag ATTR_ORIG_COST = XMLTagStrings.GetTag("originalCost");
        private static readonly XMLTag ATTR_REPL_COST = XMLTagStrings.GetTag("replacementCost");
        private static readonly XMLTag ATTR_CB_CHECKED = XMLTagStrings.GetTag("checkboxChecked");
    }
}
