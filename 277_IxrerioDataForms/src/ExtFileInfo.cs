namespace Ixrerio.Data.Forms
{
	/// <summary>
	/// Holds the basic information related to one external file referenced by a form
	/// but stored (probably) locally.
	/// </summary>
	class ExtFileInfo
	{
		public string Id { get; }
		public bool IsImage { get; }
		public string FilterId { get; }
		public string XssId { get; set; }
		public string Filename { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }

		/// <summary>
		/// Id used when image displayed as an external option
		/// when selecting a file.
		/// </summary>
		public string ThumbnailId { get; }

		/// <summary>
		/// Xss name of the corresponding thumbnail
		/// </summary>
		public string ThumbnailXssId { get; set; }
		public ExtFileInfo( string id, bool isImage, string filterId, string thumbnailId = null )
		{
			Id = id;
			IsImage = isImage;
			FilterId = filterId;
			ThumbnailId = thumbnailId;
		}
	}
}
