/*
 * Plain attached document that uses the shared document fields under its own tag. It leaves
 * _fileType at its default, so its data-file helpers pass that default.
 */
using Core.Sys;

namespace Core.Data.SollaTro
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class DocumentDoc : BaseDocumentDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("DOC");

        public DocumentDoc()
            : base(TAG_NAME)
        {
        }

        public DocumentDoc(DocumentDoc peer)
            : base(peer)
        {
        }

        public void Assign(DocumentDoc peer)
        {
            base.Assign(peer);
        }
    }
}
