/*
 * Groups XVBalconyInfoDoc entries in one container element named XV_BALCONY_INFOS. It adds no
 * members of its own beyond the constructors and the element tag.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVBalconyInfosDoc -----------------------------------------
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVBalconyInfosDoc : XactDocContainer<XVBalconyInfoDoc>
    {
        public XVBalconyInfosDoc()
            : base(TAG_NAME)
        { }
        public XVBalconyInfosDoc(XVBalconyInfosDoc peer)
            : base(peer)
        { }
        /// <summary>
        /// Creates the container already attached under the given parent document.
        /// </summary>
        public XVBalconyInfosDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag => TAG_NAME;
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_BALCONY_INFOS");
    }
}
