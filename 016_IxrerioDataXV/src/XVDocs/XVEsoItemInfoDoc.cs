/*
 * Defines the item element for the Eso question section. It relies entirely on
 * XVQuestionSectionItemInfoDoc and adds only the element name XV_ESO_ITEM_INFO.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVEsoItemInfoDoc -----------------------------------------
    public class XVEsoItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        public XVEsoItemInfoDoc() : base(TAG_NAME)
        { }
        /// <summary>
        /// The peer and parent constructors both require a non-null argument, as marked.
        /// </summary>
        public XVEsoItemInfoDoc([NotNullAttribute] XVEsoItemInfoDoc peer) : base(peer) { }
        public XVEsoItemInfoDoc([NotNullAttribute] XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Accepts only another Eso item doc, and the base Assign performs the copy.
        /// </summary>
        public void Assign([NotNullAttribute] XVEsoItemInfoDoc peer)
        { base.Assign(peer); }

        protected override XMLTag EleTag => TAG_NAME;
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_ESO_ITEM_INFO");
    }
}
