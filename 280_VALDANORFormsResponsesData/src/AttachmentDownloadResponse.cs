/*
 * Plain data holder for an attachment's source, forced-download, stream and thumbnail links, plus
 * cookie pairs kept as a list.
 */
using System.Collections.Generic;

namespace VALDANOR.Forms.Responses.Data
{
	public class AttachmentDownloadResponse
	{
		public string SourceUrl { get; set; }
		public string ForceDownloadUrl { get; set; }
		public string StreamUrl { get; set; }
		public string Thumbnail { get; set; }
		public List<KeyValuePair<string, string>> StreamCookies { get; set; }
	}
}
