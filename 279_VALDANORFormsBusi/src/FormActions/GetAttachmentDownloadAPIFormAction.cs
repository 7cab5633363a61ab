using System;

namespace VALDANOR.Forms.Busi.FormActions
{
    /// <summary>
    /// Asks for the download addresses of one attachment.
    /// </summary>
    public class GetAttachmentDownloadAPIFormAction : APIFormAction
    {
        public GetAttachmentDownloadAPIFormAction(Guid formId, string attachmentId) : base(formId)
        {
            AttachmentId = attachmentId;
        }

        public string AttachmentId { get; set; }
    }
}
