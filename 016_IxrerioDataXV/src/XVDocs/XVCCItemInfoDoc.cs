/*
 * Defines the item element for the CC question section. The base XVQuestionSectionItemInfoDoc
 * supplies all behaviour, and only the XV_CC_ITEM_INFO element name is set here.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    // XVCCItemInfoDoc -----------------------------------------
    public class XVCCItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        public XVCCItemInfoDoc() : base(TAG_NAME)
        { }
        /// <summary>
        /// Both the copy and parent constructors expect a non-null argument, as their attribute
        /// marks.
        /// </summary>
        public XVCCItemInfoDoc([NotNullAttribute] XVCCItemInfoDoc peer) : base(peer) { }
        public XVCCItemInfoDoc([NotNullAttribute] XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Limits copying to another CC item doc and leaves the work to the base Assign.
        /// </summary>
        public void Assign([NotNullAttribute] XVCCItemInfoDoc peer)
        { base.Assign(peer); }

        protected override XMLTag EleTag => TAG_NAME;
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_CC_ITEM_INFO");
    }
}
