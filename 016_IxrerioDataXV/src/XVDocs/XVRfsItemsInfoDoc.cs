/*
 * Concrete item collection with its own fixed element name. Through CreateItemInfoDoc it makes the
 * inherited tag lookups and the section total walk XVRfsItemInfoDoc cursors.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    public class XVRfsItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        public XVRfsItemsInfoDoc()
            : base(TAG_NAME)
        {
        }

        public XVRfsItemsInfoDoc([NotNull] XVRfsItemsInfoDoc peer)
            : base(peer)
        {
        }

        public XVRfsItemsInfoDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get { return (TAG_NAME); }
        }

        /// <summary>
        /// Each call returns a new item built without a parent, which the base class uses as its
        /// traversal cursor.
        /// </summary>
        public override XVQuestionSectionItemInfoDoc CreateItemInfoDoc()
        {
            return (new XVRfsItemInfoDoc());
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_RFS_ITEMS_INFO");
    }
}
