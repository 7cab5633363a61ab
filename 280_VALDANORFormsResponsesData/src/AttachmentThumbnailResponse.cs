/*
 * Pairs an attachment identifier with the URL of its thumbnail.
 */
namespace VALDANOR.Forms.Responses.Data
{
	public class AttachmentThumbnailResponse
	{
		public string ThumbnailUrl { get; set; }
		public string AttachmentId { get; set; }
	}
}
