/*
 * Defines the items container for the Belrinex question section. It is built on
 * XVQuestionSectionItemsInfoDoc and uses the XV_BELRINEX_ITEMS_INFO element name.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVBelrinexItemsInfoDoc -----------------------------------------
    public class XVBelrinexItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        public XVBelrinexItemsInfoDoc() : base(TAG_NAME)
        { }
        public XVBelrinexItemsInfoDoc([NotNullAttribute] XVBelrinexItemsInfoDoc peer) : base(peer) { }
        public XVBelrinexItemsInfoDoc([NotNullAttribute] XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// Each call returns a new XVBelrinexItemInfoDoc made with the parameterless constructor,
        /// so it carries its default tag and no parent yet.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc() => new XVBelrinexItemInfoDoc();
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_BELRINEX_ITEMS_INFO");
    }
}
