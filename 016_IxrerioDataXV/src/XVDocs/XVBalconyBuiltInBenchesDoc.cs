/*
 * Defines the container element that holds XVBalconyBuiltInBenchDoc children under the
 * XV_BALCONY_BUILT_IN_BENCHES tag. The constructors only choose how the base is seeded: from the
 * default tag, an existing XML tag, a peer, or a parent document.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVBalconyBuiltInBenchesDoc -----------------------------------------
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVBalconyBuiltInBenchesDoc : XactDocContainer<XVBalconyBuiltInBenchDoc>
    {
        public XVBalconyBuiltInBenchesDoc()
            : base(TAG_NAME)
        { }
        /// <summary>
        /// Unlike the other constructors, this one wraps a tag the caller already has instead of
        /// using TAG_NAME.
        /// </summary>
        public XVBalconyBuiltInBenchesDoc(XMLTag tag)
            : base(tag)
        { }
        public XVBalconyBuiltInBenchesDoc(XVBalconyBuiltInBenchesDoc peer)
            : base(peer)
        { }
        public XVBalconyBuiltInBenchesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag => TAG_NAME;
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_BALCONY_BUILT_IN_BENCHES");
    }
}
