/*
 * Describes one attachment on a control response: separate identifiers for its image, thumbnail,
 * original upload and attachment, along with its file details and upload flag, plus who added or
 * took it and when.
 */
using System;

namespace VALDANOR.Forms.Responses.Data
{
	public class AttachmentResponseDTO
	{
		public string ImageId { get; set; }
		public string ThumbnailId { get; set; }
		public string OriginalUploadId { get; set; }
		public string AttachmentId { get; set; }
		public string FileName { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public bool Uploaded { get; set; }
		/// <summary>
		/// Nullable, so a missing date stays null instead of DateTime.MinValue.
		/// </summary>
		public DateTime? AddedDate { get; set; }
		public long AddedBy { get; set; }
		public DateTime? DateTaken { get; set; }
		public string TakenBy { get; set; }
		public string Extension { get; set; } 
		public AttachmentType AttachmentType { get; set; }
	}
}
