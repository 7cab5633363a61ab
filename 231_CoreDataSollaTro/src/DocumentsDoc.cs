/*
 * Container of plain document entries that keeps its element tag in a field.
 */
using Core.Sys;

namespace Core.Data.SollaTro
{
    public partial class DocumentsDoc : XactDocContainer<DocumentDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DOCUMENTS");
        /// <summary>
        /// Field initializers run before the base constructor, so EleTag already returns TAG_NAME
        /// during base construction; the copy constructor then replaces it with the peer's tag.
        /// </summary>
        private XMLTag _tag = TAG_NAME;

        public DocumentsDoc()
            : base(TAG_NAME)
        {
        }

        public DocumentsDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        public DocumentsDoc(DocumentsDoc peer)
            : base(peer)
        {
            _tag = peer.EleTag;
        }

        protected override XMLTag EleTag
        {
            get
            {
                return _tag;
            }
        }

        public void Assign(DocumentsDoc peer)
        {
            base.Assign(peer);
        }
    }
}
