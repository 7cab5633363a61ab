/*
 * Collects XVBalconyStaircaseDoc entries inside one container element named XV_BALCONY_STAIRCASES.
 * Nothing is added beyond the constructors and the element tag.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVBalconyStaircasesDoc -----------------------------------------
    [ClassCertified(NoMonetaryCalculations = true)]
    public class XVBalconyStaircasesDoc : XactDocContainer<XVBalconyStaircaseDoc>
    {
        public XVBalconyStaircasesDoc()
            : base(TAG_NAME)
        { }
        public XVBalconyStaircasesDoc(XVBalconyStaircasesDoc peer)
            : base(peer)
        { }
        /// <summary>
        /// Creates the container as a child of the given parent document instead of a detached
        /// element.
        /// </summary>
        public XVBalconyStaircasesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        protected override XMLTag EleTag => TAG_NAME;
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_BALCONY_STAIRCASES");
    }
}
