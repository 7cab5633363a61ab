/*
 * Defines the items container for the CC question section. It derives from
 * XVQuestionSectionItemsInfoDoc and uses the XV_CC_ITEMS_INFO element name.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVCCItemsInfoDoc -----------------------------------------
    public class XVCCItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        public XVCCItemsInfoDoc() : base(TAG_NAME)
        { }
        public XVCCItemsInfoDoc([NotNullAttribute] XVCCItemsInfoDoc peer) : base(peer) { }
        public XVCCItemsInfoDoc([NotNullAttribute] XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// Returns a new XVCCItemInfoDoc on every call, created with its default tag and not yet
        /// attached to any parent.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc() => new XVCCItemInfoDoc();
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_CC_ITEMS_INFO");
    }
}
