/*
 * Base for download workers: DocumentDownloadManager.StartDownload fills Document, DownloadManager
 * and CancellationToken, then calls DoWorkAsync. Subclasses report results only through
 * DocumentCompletedDownload and DocumentFailedDownload, which forward to the manager, and they
 * write bytes under the document's BasePath with SaveDocumentToFileSystem.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Shared.Documents
{
    /// <summary>
    /// Derived classes download and save documents
    /// </summary>
    public abstract class DocumentDownloadBase
    {
		[JsonIgnore]
		public DocumentDownloadMeta Document { get; set; }

        [JsonIgnore]
        public IDocumentDownloadManager DownloadManager { get; set; }

        [JsonIgnore]
        public CancellationToken CancellationToken { get; set; }

        public abstract void DoWorkAsync();

        protected void DocumentCompletedDownload(DocumentDownloadMeta doc)
        {
            DownloadManager.DocumentCompletedDownload(doc);
        }

        protected void DocumentFailedDownload(DocumentDownloadMeta doc, Exception exception = null)
        {
            DownloadManager.DocumentFailedDownload(doc, exception);
        }

        protected string SaveDocumentToFileSystem(byte[] reportBytes, DocumentDownloadMeta doc)
        {
            var firstName = ReplaceInvalidCharactersWithSpaces(doc.Element.Description, new[] { '.' }); // Need to filter some characters before we pass to invalid set. This one, periods , breaks things
            var documentFileName = $"{doc.Element.Code}.{firstName}.{doc.Date.ToFileTime()}.pdf";
            // Each invalid file-name character, such as '/', becomes a space, so the length never
            // changes and Code cannot add subfolders.
            documentFileName = ReplaceInvalidCharactersWithSpaces(documentFileName, Path.GetInvalidFileNameChars());

            var pathToDoc = Path.Combine(doc.BasePath, documentFileName);
	        // Creates BasePath and any missing parent folders on the real file system; the write
	        // below goes through doc.FileSystem instead.
	        new FileInfo(pathToDoc).Directory.Create();     // Cannot create a unitTestable solution for this, mackbook file IO Abstractions fails

            doc.FileSystem.File.WriteAllBytes(pathToDoc, reportBytes);
            return pathToDoc;
        }

        private string ReplaceInvalidCharactersWithSpaces(string stringToFix, char[] invalidChars)
        {
            var nameBuilder = new StringBuilder();
            // A null string makes this loop throw, and the catch blocks in AttachmentDownload and
            // ReportDownload turn that into a failed download.
            foreach (var aChar in stringToFix)
            {
                if (invalidChars.Contains(aChar))
                {
                    nameBuilder.Append(' ');
                }
                else
                {
                    nameBuilder.Append(aChar);
                }
            }

            return nameBuilder.ToString();
        }
    }
}
