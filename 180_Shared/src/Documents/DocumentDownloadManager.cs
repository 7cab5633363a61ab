/*
 * Tracks document downloads in two lists and announces each finished one. Workers call
 * DocumentCompletedDownload or DocumentFailedDownload, and each call removes the document from
 * CurrentDownloads. Failures are appended to FailedDownloads. A DocumentDownloadMessage with the
 * old and new list positions is then published on the TinyMessenger hub so listeners can update
 * their views. A report for a document not in CurrentDownloads does nothing, so repeated reports
 * publish only once. DocumentDownloadMeta.Equals decides which records count as the same document.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks; 
using System.Xml.Serialization;
using Ixrerio.Data.NetworkingModels;
using Task = System.Threading.Tasks.Task;

namespace Shared.Documents
{
    public class DocumentDownloadManager<T> : IDocumentDownloadManager where T : DocumentDownloadBase, new()
    {
        public List<DocumentDownloadMeta> CurrentDownloads { get; private set; }
        public List<DocumentDownloadMeta> FailedDownloads { get; private set; }
        public DocumentDownloadManager() {
            CurrentDownloads = new List<DocumentDownloadMeta>();
            FailedDownloads = new List<DocumentDownloadMeta>();
        }

        public void DocumentFailedDownload( DocumentDownloadMeta doc, Exception exception = null ) {
            if ( RemoveDocFromCurrentDownloads(doc, out var oldIndex))
            {                
                // NewIndex is the count before the add, which is where the document lands: with
                // two earlier failures it is 2.
                var failedDownloadsNewIndex = FailedDownloads.Count;
                FailedDownloads.Add( doc );
                var messenger = Shared.IoC.IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>();
                var documentDownloadMessage = new DocumentDownloadMessage(this, doc){ Success = false, OldIndex = oldIndex, NewIndex = failedDownloadsNewIndex, DocumentException = exception };
                messenger.PublishAsync(documentDownloadMessage);
            }
        }

        public void DocumentCompletedDownload( DocumentDownloadMeta doc ) {
            if ( RemoveDocFromCurrentDownloads(doc, out var oldIndex))
            {                
                var messenger = Shared.IoC.IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>();
                // NewIndex -1 tells listeners that the document went to neither list.
                var documentDownloadMessage = new DocumentDownloadMessage(this, doc){ Success = true, OldIndex = oldIndex, NewIndex = -1 };
                messenger.PublishAsync(documentDownloadMessage);
            }
        }

        private bool RemoveDocFromCurrentDownloads(DocumentDownloadMeta doc, out int index)
        {
            // IndexOf uses DocumentDownloadMeta.Equals, so a different instance with equal codes,
            // culture and base path and the same Element object also matches. The bounds test
            // reduces to index >= 0.
            index = CurrentDownloads.IndexOf(doc);
            var valid = index >= 0 && index < CurrentDownloads.Count;
            if (valid)
            {                                
                CurrentDownloads.RemoveAt(index);
            }
            // On false the index is -1 and no list is changed.
            return valid;
        }
    }

    /// <summary>
    /// The payload is the document itself; the extra properties carry the outcome and list
    /// positions for listeners.
    /// </summary>
    public class DocumentDownloadMessage : TinyMessenger.GenericTinyMessage<DocumentDownloadMeta>
    {
        public bool Success { get; set; }
        public int OldIndex { get; set; }
        public int NewIndex { get; set; }
        public Exception DocumentException { get; set; }
        public DocumentDownloadMessage( object sender, DocumentDownloadMeta content ) : base (sender, content) {
        }
    }

    public class DocumentDownloadMeta
    {
        /// <summary>
        /// Set to the creation time. SaveDocumentToFileSystem puts it into the file name.
        /// </summary>
        public DateTime Date { get; private set;  }
        public CancellationTokenSource CancellationTokenSource { get; private set; }
        public DocumentListElement Element;
        public string ProjectGUID;
        public string ProjectCode;
        public string ProfileCode;
        public string CultureCode;
        public System.IO.Abstractions.IFileSystem FileSystem;
        public string BasePath;
        public string FilePath;

        public DocumentDownloadMeta() {
            Date = DateTime.Now;
            CancellationTokenSource = new CancellationTokenSource();
        }

        public static bool operator==( DocumentDownloadMeta lhs, DocumentDownloadMeta rhs ) {
            // Casts to object so the null checks compare references instead of recursing into this
            // operator.
            if ( ((object) lhs) == null ) {
                return ((object)rhs) == null;
            }
            return lhs.Equals( rhs );
        }

        public static bool operator !=( DocumentDownloadMeta lhs, DocumentDownloadMeta rhs ) {
            return !( lhs == rhs );
        }

        public override bool Equals( Object obj ) {
            return Equals( obj as DocumentDownloadMeta );
        }

        public bool Equals( DocumentDownloadMeta obj ) {
            if ( ((object) obj) == null ) {
                return false;
            }
                     
            if (ReferenceEquals( this, obj )) {
                return true;
            }

            // ProjectGUID, FileSystem, FilePath, Date and the token source are not compared.
            // Element must be the very same object, not just an equal one.
            return ProjectCode == obj.ProjectCode
                   && ProfileCode == obj.ProfileCode
                   && CultureCode == obj.CultureCode
                   && BasePath == obj.BasePath
                   && ReferenceEquals( Element, obj.Element );
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }
    }
}
