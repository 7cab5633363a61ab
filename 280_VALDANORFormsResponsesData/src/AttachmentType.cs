/*
 * Sorts attachments into image, video or document by file extension, and any extension not listed
 * falls back to document.
 */
using System;

namespace VALDANOR.Forms.Responses.Data
{
	public enum AttachmentType
	{
		Image,
		Video,
		Document
	}

	public static class AttachmentTypes
	{
		public static AttachmentType FromExtension(string ext)
		{
			// Lowercasing makes the match case-insensitive, so "JPG" gives Image; a leading dot is
			// not stripped, so ".jpg" reaches the default and gives Document.
			ext = ext.ToLowerInvariant();

			switch (ext)
			{
				case "png":
				case "jpg":
				case "jpeg":
				case "heif":
				case "heic":
					return AttachmentType.Image;

				case "avi":
				case "flv":
				case "wmv":
				case "mov":
				case "mp4":
				case "3gp":
					return AttachmentType.Video;

				default:
					return AttachmentType.Document;
			}
		}
	}
}
