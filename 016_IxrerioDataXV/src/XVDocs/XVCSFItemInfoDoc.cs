/*
 * Defines the item element for the CSF question section. All its data handling is inherited from
 * XVQuestionSectionItemInfoDoc, and this type only names the element XV_CSF_ITEM_INFO.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVCSFItemInfoDoc -----------------------------------------
    public class XVCSFItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        public XVCSFItemInfoDoc() : base(TAG_NAME)
        { }
        /// <summary>
        /// The peer and parent arguments are marked as required to be non-null.
        /// </summary>
        public XVCSFItemInfoDoc([NotNullAttribute] XVCSFItemInfoDoc peer) : base(peer) { }
        public XVCSFItemInfoDoc([NotNullAttribute] XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// This typed overload accepts only a CSF item doc; the copy itself is done by the base
        /// Assign.
        /// </summary>
        public void Assign([NotNullAttribute] XVCSFItemInfoDoc peer)
        { base.Assign(peer); }

        protected override XMLTag EleTag => TAG_NAME;
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_CSF_ITEM_INFO");
    }
}
