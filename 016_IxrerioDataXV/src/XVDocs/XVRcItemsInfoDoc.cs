/*
 * Concrete item collection with its own fixed element name. Through CreateItemInfoDoc it makes the
 * inherited tag lookups and the section total walk XVRcItemInfoDoc cursors.
 */
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.XV.XVDocs
{
    public class XVRcItemsInfoDoc : XVQuestionSectionItemsInfoDoc
    {
        public XVRcItemsInfoDoc()
            : base(TAG_NAME)
        {
        }

        public XVRcItemsInfoDoc([NotNull] XVRcItemsInfoDoc peer)
            : base(peer)
        {
        }

        public XVRcItemsInfoDoc([NotNull] XactDoc parent)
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
            return (new XVRcItemInfoDoc());
        }

        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_RC_ITEMS_INFO");
    }
}
