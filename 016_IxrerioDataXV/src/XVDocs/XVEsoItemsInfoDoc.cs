/*
 * Defines the items container for the Eso question section. It is derived from
 * XVQuestionSectionItemsInfoDoc and uses the XV_ESO_ITEMS_INFO element name.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVEsoItemsInfoDoc -----------------------------------------
    public class XVEsoItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        public XVEsoItemsInfoDoc() : base(TAG_NAME)
        { }
        public XVEsoItemsInfoDoc([NotNullAttribute] XVEsoItemsInfoDoc peer) : base(peer) { }
        public XVEsoItemsInfoDoc([NotNullAttribute] XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// Every call returns a new XVEsoItemInfoDoc built with its default tag and not yet placed
        /// under a parent.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc() => new XVEsoItemInfoDoc();
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_ESO_ITEMS_INFO");
    }
}
