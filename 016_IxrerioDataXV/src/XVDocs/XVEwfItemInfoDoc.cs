/*
 * Defines the item element for the Ewf question section. Everything comes from
 * XVQuestionSectionItemInfoDoc apart from the element name XV_EWF_ITEM_INFO set here.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVEwfItemInfoDoc -----------------------------------------
    public class XVEwfItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        public XVEwfItemInfoDoc() : base(TAG_NAME)
        { }
        /// <summary>
        /// Both of these constructors are marked so that the argument must not be null.
        /// </summary>
        public XVEwfItemInfoDoc([NotNullAttribute] XVEwfItemInfoDoc peer) : base(peer) { }
        public XVEwfItemInfoDoc([NotNullAttribute] XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Narrows Assign to another Ewf item doc and passes it on to the base Assign for copying.
        /// </summary>
        public void Assign([NotNullAttribute] XVEwfItemInfoDoc peer)
        { base.Assign(peer); }

        protected override XMLTag EleTag => TAG_NAME;
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_EWF_ITEM_INFO");
    }
}
