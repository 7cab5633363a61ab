/*
 * Defines the item element for the FE question section. It inherits all behaviour from
 * XVQuestionSectionItemInfoDoc and fixes only the element name XV_FE_ITEM_INFO.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVFEItemInfoDoc -----------------------------------------
    public class XVFEItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        public XVFEItemInfoDoc() : base(TAG_NAME)
        { }
        /// <summary>
        /// The peer and parent constructors are marked to require non-null arguments.
        /// </summary>
        public XVFEItemInfoDoc([NotNullAttribute] XVFEItemInfoDoc peer) : base(peer) { }
        public XVFEItemInfoDoc([NotNullAttribute] XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Accepts only another FE item doc and lets the base Assign carry out the copy.
        /// </summary>
        public void Assign([NotNullAttribute] XVFEItemInfoDoc peer)
        { base.Assign(peer); }

        protected override XMLTag EleTag => TAG_NAME;
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_FE_ITEM_INFO");
    }
}
