using System.Collections.Generic;
using Shared.IoC;

namespace Shared.Documents
{
    /// <summary>
    /// Pattern before this didn't really work.  The architecture was centered on 
    /// individual document downloaders that tracked and signaled document completion
    /// etc.  This attempt gathers document downloads into a list, and should be the place on
    /// which all document download workers are tracked.  Any document download completion 
    /// or failure events should be routed into this class.  Then publish them via the hub
    /// </summary>
    public class DocumentDownloadManager<T> : IDocumentDownloadManager where T : DocumentDownloadBase, new()
    {
        /// <summary>
        /// Index positions in these lists are published with each message, so listeners can mirror
        /// them.
        /// </summary>
        public List<DocumentDownloadMeta> CurrentDownloads { get; private set; }
        public List<DocumentDownloadMeta> FailedDownloads { get; private set; }

        public DocumentDownloadManager()
        {
            CurrentDownloads = new List<DocumentDownloadMeta>();
            FailedDownloads = new List<DocumentDownloadMeta>();
        }

        /// <summary>
        /// Tracks the doc at the end of CurrentDownloads and sets a T worker on it, which reports back
        /// through DocumentCompletedDownload or DocumentFailedDownload.
        /// </summary>
        public void StartDownload(DocumentDownloadMeta document)
        {
            CurrentDownloads.Add(document);

            var worker = new T
            {
                Document          = document,
                DownloadManager   = this,
                CancellationToken = document.CancellationTokenSource.Token
            };
            worker.DoWorkAsync();
        }

        public void DocumentFailedDownload(DocumentDownloadMeta doc, System.Exception exception = null)
        {
            // A doc not in CurrentDownloads is ignored, so a second failure or completion report
            // for the same doc publishes nothing.
            if (RemoveDocFromCurrentDownloads(doc, out var indexInCurrentDownloads))
            {
                // add to FailedDownloads at the end of list
                var indexInFailedDownloads = FailedDownloads.Count;
                FailedDownloads.Add(doc);

                // publish update
                var docMsg = new DocumentDownloadMessage(this, doc)
                {
                    Success      = false,
                    OldIndex     = indexInCurrentDownloads,
                    NewIndex     = indexInFailedDownloads,
                    DocumentException = exception
                };
                // Published asynchronously, so subscribers may run after this method returns.
                IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>().PublishAsync<DocumentDownloadMessage>(docMsg);
            }
        }

        public void DocumentCompletedDownload(DocumentDownloadMeta doc)
        {
            if (RemoveDocFromCurrentDownloads(doc, out var indexInCurrentDownloads))
            {
                // publish update
                var docMsg = new DocumentDownloadMessage(this, doc)
                {
                    Success  = true,
                    OldIndex = indexInCurrentDownloads,
                    NewIndex = -1
                };
                // NewIndex -1 tells listeners the doc was moved to no list.
                IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>().PublishAsync<DocumentDownloadMessage>(docMsg);
            }
        }

        // out param to track the index of where doc was in CurrentDownloads list, so dependents of the signal know where to remove.
        private bool RemoveDocFromCurrentDownloads(DocumentDownloadMeta doc, out int index)
        {
            // IndexOf uses the overridden Equals, so a different instance with matching fields
            // also matches.
            index = CurrentDownloads.IndexOf(doc);
            if (index >= 0 && index < CurrentDownloads.Count)
            {
                CurrentDownloads.RemoveAt(index);
                return true;
            }

            return false;
        }
    }
}
