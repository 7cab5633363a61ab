/*
 * Holds one document's metadata and download state, and orders documents by Description.
 */
using System;

namespace Shared.Project.Documents
{
    /// <summary>
    /// Document model that represents Documents.
    /// </summary>
    public class DocumentModel : IComparable
    {
        public enum DocumentState { IsDownloading, IsFailedDownload, IsLocal }

        public DocumentState State { get; set; }

        public string ID { get; set; }

        public string Description { get; set; }

        public string ProjectCode { get; set; }

        public string InsuredName { get; set; }

        public DateTime Date { get; set; }

        public string URI { get; set; }

        #region IComparable implementation

        public int CompareTo(object obj)
        {
            var other = obj as DocumentModel;

            // A null or non-DocumentModel argument returns 0, so it counts as equal. Otherwise the
            // Descriptions are compared culture-sensitively, with null sorting before any string.
            return other != null ? string.Compare(Description, other.Description) : 0;
        }

        #endregion
    }
}
