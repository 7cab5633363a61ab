/*
 * Defines the item element for the Bth question section. It inherits everything from
 * XVQuestionSectionItemInfoDoc and sets only the element name XV_BTH_ITEM_INFO.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVBthItemInfoDoc -----------------------------------------
    public class XVBthItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        public XVBthItemInfoDoc() : base(TAG_NAME)
        { }
        /// <summary>
        /// The peer and parent constructors are marked so that callers must pass a non-null
        /// argument.
        /// </summary>
        public XVBthItemInfoDoc([NotNullAttribute] XVBthItemInfoDoc peer) : base(peer) { }
        public XVBthItemInfoDoc([NotNullAttribute] XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// This overload narrows the argument to the same Bth type before the base Assign copies
        /// it.
        /// </summary>
        public void Assign([NotNullAttribute] XVBthItemInfoDoc peer)
        { base.Assign(peer); }

        protected override XMLTag EleTag => TAG_NAME;
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_BTH_ITEM_INFO");
    }
}
