using System;
using TinyMessenger;

namespace Shared.Documents
{
	public class DocumentDownloadMessage : GenericTinyMessage<DocumentDownloadMeta>
    {
        public bool Success { get; set; }
        public int OldIndex { get; set; }
        public int NewIndex { get; set; }
        public Exception DocumentException { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentDownloadMessage"/> class.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="content">Content.</param>
		public DocumentDownloadMessage(object sender, DocumentDownloadMeta content) : base(sender, content)
		{
		}
    }
}
