/*
 * Represents one miscellaneous balcony item as a contained element with a description string, a
 * tag string and a double value. Each is kept as an XML attribute and accessed only through the
 * base read and write calls.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVBalconyOtherDoc -----------------------------------------
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVBalconyOtherDoc : XactDocContained
    {
        public XVBalconyOtherDoc()
            : base(TAG_NAME)
        { }
        public XVBalconyOtherDoc(XVBalconyOtherDoc peer)
            : base(peer)
        { }

        /// <summary>
        /// Copies only from the same type; the base Assign does the work.
        /// </summary>
        public void Assign(XVBalconyOtherDoc peer)
        { base.Assign(peer); }

        public string Desc
        {
            get => ReadString(ATTR_DESC);
            set => Write(ATTR_DESC, value);
        }

        public string Tag
        {
            get => ReadString(ATTR_TAG);
            set => Write(ATTR_TAG, value);
        }

        /// <summary>
        /// Stored as a double, so it is read back through ReadDouble rather than as text.
        /// </summary>
        public double Value
        {
            get => ReadDouble(ATTR_VALUE);
            set => Write(ATTR_VALUE, value);
        }

        protected override XMLTag EleTag => TAG_NAME;

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_BALCONY_OTHER");
        /// <summary>
        /// The attribute names desc, tag and value belong to this element alone, so reusing them in
        /// other docs does not make them clash.
        /// </summary>
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_TAG = XMLTagStrings.GetTag("tag");
        private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");
    }
}
