/*
 * Defines the items container for the FE question section. It is built on
 * XVQuestionSectionItemsInfoDoc and uses the XV_FE_ITEMS_INFO element name.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVFEItemsInfoDoc -----------------------------------------
    public class XVFEItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        public XVFEItemsInfoDoc() : base(TAG_NAME)
        { }
        public XVFEItemsInfoDoc([NotNullAttribute] XVFEItemsInfoDoc peer) : base(peer) { }
        public XVFEItemsInfoDoc([NotNullAttribute] XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// Each call returns a new XVFEItemInfoDoc made with the parameterless constructor,
        /// carrying its default tag and no parent yet.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc() => new XVFEItemInfoDoc();
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_FE_ITEMS_INFO");
    }
}
