/*
 * Defines the items container for the Ewf question section, derived from
 * XVQuestionSectionItemsInfoDoc and named XV_EWF_ITEMS_INFO.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVEwfItemsInfoDoc -----------------------------------------
    public class XVEwfItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        public XVEwfItemsInfoDoc() : base(TAG_NAME)
        { }
        public XVEwfItemsInfoDoc([NotNullAttribute] XVEwfItemsInfoDoc peer) : base(peer) { }
        public XVEwfItemsInfoDoc([NotNullAttribute] XactDoc parent) : base(parent, TAG_NAME) { }

        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// Produces a fresh XVEwfItemInfoDoc on each call through the parameterless constructor, so
        /// it has its default tag and no parent.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc() => new XVEwfItemInfoDoc();
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_EWF_ITEMS_INFO");
    }
}
