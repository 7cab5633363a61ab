/*
 * Holds one balcony staircase entry as a contained element with a description, a tag and a double
 * value. Its attribute set is the same as that of XVBalconyOtherDoc and differs only in the
 * element name XV_BALCONY_STAIRCASE, which is what tells the two apart in the XML.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVBalconyStaircaseDoc -----------------------------------------
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVBalconyStaircaseDoc : XactDocContained
    {
        public XVBalconyStaircaseDoc()
            : base(TAG_NAME)
        { }
        public XVBalconyStaircaseDoc(XVBalconyStaircaseDoc peer)
            : base(peer)
        { }

        /// <summary>
        /// This typed overload accepts only another staircase doc and hands the copy to the base
        /// Assign.
        /// </summary>
        public void Assign(XVBalconyStaircaseDoc peer)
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
        /// Read with ReadDouble, so the attribute is treated as a number, not a string.
        /// </summary>
        public double Value
        {
            get => ReadDouble(ATTR_VALUE);
            set => Write(ATTR_VALUE, value);
        }

        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// Because this is static, it is set once per type before any constructor uses it.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_BALCONY_STAIRCASE");
        private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        private static readonly XMLTag ATTR_TAG = XMLTagStrings.GetTag("tag");
        private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag("value");
    }
}
