using System;
using System.Collections.Generic;

namespace Shared.Documents
{
    /// <summary>
    /// Manager that controls the downloading of file type documents.
    /// </summary>
    public interface IDocumentDownloadManager
    {
        /// <summary>
        /// Starts the download.
        /// </summary>
        /// <param name="document">Document.</param>
        void StartDownload(DocumentDownloadMeta document);

        /// <summary>
        /// Gets the current downloads.
        /// </summary>
        /// <value>The current downloads.</value>
        List<DocumentDownloadMeta> CurrentDownloads { get; }

        /// <summary>
        /// Gets list of failed document downloads.
        /// </summary>
        /// <value>The current downloads.</value>
        List<DocumentDownloadMeta> FailedDownloads { get; }

        /// <summary>
        /// Documents the failed download.
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <param name="exception">Exception</param>
        void DocumentFailedDownload(DocumentDownloadMeta doc, Exception exception = null);

        /// <summary>
        /// Documents the completed download.
        /// </summary>
        /// <param name="doc">Document.</param>
        void DocumentCompletedDownload(DocumentDownloadMeta doc);
    }
}
