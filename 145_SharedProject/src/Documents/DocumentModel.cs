/*
 * Holds a document's identifying metadata, location and download state, and orders documents by
 * Description.
 */
using System;

namespace Shared.Project.Documents
{
    public class DocumentModel : IComparable
    {
        public enum DocumentState
        {
            IsDownloading,
            IsFailedDownload,
            IsLocal
        }

        public DocumentState State { get; set; }

        public string ID { get; set; }

        public string Description { get; set; }

        public string ProjectCode { get; set; }

        public string InsuredName { get; set; }

        public DateTime Date { get; set; }

        public string URI { get; set; }

        public int CompareTo(object obj)
        {
            // Comparing with anything that is not a DocumentModel, including null, returns 0
            // (equal); string.Compare places a null Description before any text.
            if (obj is DocumentModel)
            {
                DocumentModel document = obj as DocumentModel;
                return string.Compare(this.Description, document.Description);
            }
            else
            {
                return 0;
            }
        }
    }
}
