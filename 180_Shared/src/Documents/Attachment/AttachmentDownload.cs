/*
 * Downloads one attachment for the Document set on the base class and saves it as a file.
 * DoWorkAsync uses the element's Code as the server-side name, fetches the bytes through
 * IAttachmentApi, saves them with SaveDocumentToFileSystem and reports the outcome to
 * DownloadManager. Document and DownloadManager must be set before DoWorkAsync runs.
 */
using System;
using System.Threading.Tasks;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Documents.Attachment
{
    public class AttachmentDownload : DocumentDownloadBase
    {
        public override async void DoWorkAsync() {
            var fileName = GetXssFileNameForAttachment(Document);
            // A null result means DownloadAttachment already reported the failure.
            // DocumentDownloadManager ignores the second report in the else branch because the
            // document has left CurrentDownloads.
            var downloadResponse = await DownloadAttachment( fileName );
            if ( downloadResponse != null ) {
                try {
                    Document.FilePath = SaveDocumentToFileSystem(downloadResponse.AttachmentBytes, Document);
                } catch ( Exception ) {
                    DocumentFailedDownload( Document );
                    return;
                }
                DocumentCompletedDownload( Document );
            } else {
                DocumentFailedDownload( Document );
            }
        }

        private async Task<AttachmentResponse> DownloadAttachment( string xssFileName ) {
            try {
                var api = NetworkApi.Resolve<IAttachmentApi>();
                var response = await api.Execute( t => t.DownloadAttachment( Document.ProjectGUID, xssFileName ) );
                // A missing response and a non-empty ErrorMessage both count as failure.
                if ( response == null || !string.IsNullOrEmpty( response.ErrorMessage ) ) {
                    DocumentFailedDownload( Document );
                    return null;
                }
                return response;
            } catch ( NetworkTaskException e ) {
                DocumentFailedDownload( Document, e );
                return null;
            }
        }

        private string GetXssFileNameForAttachment( DocumentDownloadMeta attachment ) {
            return attachment.Element.Code;
        }
    }
}
