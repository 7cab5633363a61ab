using System;
using System.Collections.Generic;

namespace VALDANOR.Forms.Busi.FormActions
{
    /// <summary>
    /// Asks for the thumbnails of the listed attachments.
    /// </summary>
    public class GetAttachmentThumbnailsAPIFormAction : APIFormAction
    {
        public GetAttachmentThumbnailsAPIFormAction(Guid formId, List<string> attachmentIds) : base(formId)
        {
            AttachmentIds = attachmentIds;
        }

        public List<string> AttachmentIds { get; set; }
    }
}
