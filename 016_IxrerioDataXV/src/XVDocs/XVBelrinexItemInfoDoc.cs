/*
 * Defines the item element for the Belrinex question section. All fields and behaviour come from
 * XVQuestionSectionItemInfoDoc, and this type only fixes the element name XV_BELRINEX_ITEM_INFO.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVBelrinexItemInfoDoc -----------------------------------------
    public class XVBelrinexItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        public XVBelrinexItemInfoDoc() : base(TAG_NAME)
        { }
        /// <summary>
        /// Both the peer and parent constructors are marked to require a non-null argument.
        /// </summary>
        public XVBelrinexItemInfoDoc([NotNullAttribute] XVBelrinexItemInfoDoc peer) : base(peer) { }
        public XVBelrinexItemInfoDoc([NotNullAttribute] XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Takes only another Belrinex item doc; the base Assign does the copying.
        /// </summary>
        public void Assign([NotNullAttribute] XVBelrinexItemInfoDoc peer)
        { base.Assign(peer); }

        protected override XMLTag EleTag => TAG_NAME;
        /// <summary>
        /// Must stay paired with CreateItemInfoDoc in XVBelrinexItemsInfoDoc, which builds this type.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_BELRINEX_ITEM_INFO");
    }
}
