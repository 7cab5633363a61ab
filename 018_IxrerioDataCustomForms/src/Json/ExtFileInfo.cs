/*
 * Holds identifiers for a file and its thumbnail; Id, IsImage, FolderId and ThumbnailId are fixed
 * at construction, while XssId and ThumbnailXssId stay settable.
 */
namespace Ixrerio.Data.CustomForms.Json {
	internal class ExtFileInfo
	{
		public string Id { get; }
		public bool IsImage { get; }
		public string FolderId { get; }
		public string XssId { get; set; }
		public string ThumbnailId { get; }
		public string ThumbnailXssId { get; set; }

		public ExtFileInfo(string id, bool isImage, string folderId, string thumbnailId)
		{
			Id = id;
			IsImage = isImage;
			FolderId = folderId;
			ThumbnailId = thumbnailId;
		}
	}
}
