/*
 * Defines the items container for the Bth question section, built on XVQuestionSectionItemsInfoDoc
 * under the XV_BTH_ITEMS_INFO element name.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVBthItemsInfoDoc -----------------------------------------
    public class XVBthItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        public XVBthItemsInfoDoc() : base(TAG_NAME)
        { }
        public XVBthItemsInfoDoc([NotNullAttribute] XVBthItemsInfoDoc peer) : base(peer) { }
        public XVBthItemsInfoDoc([NotNullAttribute] XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// Each call produces a fresh XVBth item doc through its parameterless constructor, with
        /// its own default tag and no parent attached.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc() => new XVBthItemInfoDoc();
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_BTH_ITEMS_INFO");
    }
}
