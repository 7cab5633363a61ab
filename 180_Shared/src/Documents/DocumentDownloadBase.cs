/*
 * Shared base for the download workers. A subclass implements DoWorkAsync for its Document and
 * calls the protected helpers to report the result to DownloadManager. The same helpers store
 * fetched bytes as a PDF under the document's BasePath. Document and DownloadManager are set from
 * outside before work starts.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.IO.Abstractions;
using System.Threading;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Documents
{
    public abstract class DocumentDownloadBase
    {
        public DocumentDownloadMeta Document { get; set; }
        public IDocumentDownloadManager DownloadManager { get; set; }
        public CancellationToken CancellationToken { get; set; }
        public abstract void DoWorkAsync();

        protected void DocumentCompletedDownload(DocumentDownloadMeta doc) {

            DownloadManager.DocumentCompletedDownload(doc);
        }

        protected void DocumentFailedDownload(DocumentDownloadMeta doc, Exception exception = null) {

            DownloadManager.DocumentFailedDownload(doc, exception);
        }

        protected string SaveDocumentToFileSystem(byte[] reportBytes, DocumentDownloadMeta doc) {

            var cleanDescription = ReplaceInvalidCharactersWithSpaces(doc.Element.Description, new char[] { '.' });
            var fileName = $"{doc.Element.Code}.{cleanDescription}.{doc.Date.ToFileTime()}.pdf";
            // Characters not allowed in a file name are then replaced by spaces across the whole
            // name, Code included.
            fileName = ReplaceInvalidCharactersWithSpaces( fileName, Path.GetInvalidFileNameChars() );
            var savePath = Path.Combine(doc.BasePath, fileName);
            FileInfo fileInfo = new FileInfo(savePath);
            // The folder is created through System.IO directly, while the bytes are written
            // through the document's FileSystem abstraction.
            fileInfo.Directory.Create();
            doc.FileSystem.File.WriteAllBytes(savePath, reportBytes);
            return savePath;
        }

        private string ReplaceInvalidCharactersWithSpaces( string stringToFix, char[] invalidChars)
        {
            // The output keeps the input length: each listed character becomes exactly one space.
            StringBuilder stringBuilder = new StringBuilder();
            foreach ( var c in stringToFix )
            {
                if ( !invalidChars.Contains ( c))
                {
                    stringBuilder.Append ( c );
                }
                else
                {
                    stringBuilder.Append ( ' ' );
                }
            }
            return stringBuilder.ToString();
        }
    }
}
