/*
 * Downloads one attachment for the document that the manager assigned, saves its bytes to disk and
 * reports completion or failure through the base class helpers. The attachment is requested by the
 * element's Code within the document's project.
 */
using System;
using System.Threading.Tasks;
using Shared.Networking;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Documents.Attachment
{
	public class AttachmentDownload : DocumentDownloadBase
	{
		public override async void DoWorkAsync()
		{
			var xssFileName = GetXssFileNameForAttachment(Document);
			var attachment = await DownloadAttachment(xssFileName);
			// A null result has already been reported inside DownloadAttachment; the second
			// failure call has no further effect, because the manager publishes only while the
			// document is still in CurrentDownloads.
			if (attachment != null)
			{
				try
				{
					Document.FilePath = SaveDocumentToFileSystem(attachment.AttachmentBytes, Document);
				}
				catch (Exception)
				{
					DocumentFailedDownload(Document);
					return;
				}
				DocumentCompletedDownload(Document);
			}
			else
			{
				DocumentFailedDownload(Document);
			}
		}
		private async Task<AttachmentResponse> DownloadAttachment(string xssFileName)
		{
			try
			{
				var bridge = NetworkApi.Resolve<IAttachmentApi>();
				var attachment = await bridge.Execute(t => { return t.DownloadAttachment(Document.ProjectGUID, xssFileName); });
                if (attachment == null || !string.IsNullOrEmpty(attachment.ErrorMessage))
				{
					DocumentFailedDownload(Document);
					return null;
				}
				return attachment;
			}
			catch (NetworkTaskException e)
			{
				DocumentFailedDownload(Document, e);
				return null;
			}
		}

		private string GetXssFileNameForAttachment(DocumentDownloadMeta attachment)
		{
			return attachment.Element.Code;
		}
	}
}
