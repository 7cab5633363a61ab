/*
 * Groups XVBalconyOtherDoc entries under one container element named XV_BALCONY_OTHERS. Only the
 * element name and the constructors are defined here.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVBalconyOthersDoc -----------------------------------------
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVBalconyOthersDoc : XactDocContainer<XVBalconyOtherDoc>
    {
        public XVBalconyOthersDoc()
            : base(TAG_NAME)
        { }
        public XVBalconyOthersDoc(XVBalconyOthersDoc peer)
            : base(peer)
        { }
        /// <summary>
        /// Builds the container already placed under the given parent document rather than standing
        /// alone.
        /// </summary>
        public XVBalconyOthersDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag => TAG_NAME;
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_BALCONY_OTHERS");
    }
}
