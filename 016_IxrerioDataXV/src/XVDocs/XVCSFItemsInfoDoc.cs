/*
 * Defines the items container for the CSF question section on top of
 * XVQuestionSectionItemsInfoDoc, with XV_CSF_ITEMS_INFO as its element name.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVCSFItemsInfoDoc -----------------------------------------
    public class XVCSFItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        public XVCSFItemsInfoDoc() : base(TAG_NAME)
        { }
        public XVCSFItemsInfoDoc([NotNullAttribute] XVCSFItemsInfoDoc peer) : base(peer) { }
        public XVCSFItemsInfoDoc([NotNullAttribute] XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// Each call yields a fresh XVCSFItemInfoDoc from its parameterless constructor, so it has
        /// the default tag and no parent.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc() => new XVCSFItemInfoDoc();
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_CSF_ITEMS_INFO");
    }
}
