/*
 * Concrete item type paired with XVRfsItemsInfoDoc. It adds no attributes and only binds the
 * inherited properties to its own element name, which its constructors and its EleTag override
 * both supply.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    public class XVRfsItemInfoDoc : XVQuestionSectionItemInfoDoc
    {
        public XVRfsItemInfoDoc()
            : base(TAG_NAME)
        {
        }

        public XVRfsItemInfoDoc([NotNull] XVRfsItemInfoDoc peer)
            : base(peer)
        {
        }

        public XVRfsItemInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Typed copy that accepts only another item of this class before delegating to the base
        /// Assign.
        /// </summary>
        public void Assign([NotNull] XVRfsItemInfoDoc peer)
        {
            base.Assign(peer);
        }

        protected override XMLTag EleTag
        {
            get { return (TAG_NAME); }
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_RFS_ITEM_INFO");
    }
}
