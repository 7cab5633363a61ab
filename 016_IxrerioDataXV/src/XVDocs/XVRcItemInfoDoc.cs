/*
 * Concrete item type paired with XVRcItemsInfoDoc. It adds no attributes of its own and only binds
 * the inherited properties to its own element name, which both its constructors and its EleTag
 * override supply.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    public class XVRcItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        public XVRcItemInfoDoc()
            : base(TAG_NAME)
        {
        }

        public XVRcItemInfoDoc([NotNull] XVRcItemInfoDoc peer)
            : base(peer)
        {
        }

        public XVRcItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Typed copy that accepts only another item of this class before delegating to the base
        /// Assign.
        /// </summary>
        public void Assign([NotNull] XVRcItemInfoDoc peer)
        {
            base.Assign(peer);
        }

        protected override XMLTag EleTag
        {
            get { return (TAG_NAME); }
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_RC_ITEM_INFO");
    }
}
