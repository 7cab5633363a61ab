/*
 * Asks for attachments of one project and profile, listing each attachment by a file-name string.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class AttachmentsDownloadRequest
    {
        public string ProjectId { get; set; }

        public string ProfileCode { get; set; }

        public List<string> AttachmentXssFilenames { get; set; }

    }
}
