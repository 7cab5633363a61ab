/*
 * Concrete item type paired with XVRoItemsInfoDoc. It adds no attributes and only binds the
 * inherited properties to its own element name, which its constructors and its EleTag override
 * both supply.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    public class XVRoItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        public XVRoItemInfoDoc()
            : base(TAG_NAME)
        {
        }

        public XVRoItemInfoDoc([NotNull] XVRoItemInfoDoc peer)
            : base(peer)
        {
        }

        public XVRoItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Typed copy that accepts only another item of this class before delegating to the base
        /// Assign.
        /// </summary>
        public void Assign([NotNull] XVRoItemInfoDoc peer)
        {
            base.Assign(peer);
        }

        protected override XMLTag EleTag
        {
            get { return (TAG_NAME); }
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_RO_ITEM_INFO");
    }
}
