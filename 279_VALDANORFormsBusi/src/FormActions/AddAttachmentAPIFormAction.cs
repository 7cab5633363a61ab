using System;

namespace VALDANOR.Forms.Busi.FormActions
{
    /// <summary>
    /// Uploads a new attachment, either from a local file (FullFilename) or from alternate storage
    /// (AlternateStorage and AlternateStorageId).
    /// </summary>
    public class AddAttachmentAPIFormAction : APIFormAction
    {
        public AddAttachmentAPIFormAction(Guid formId, string attachmentId) : base(formId)
        {
            AttachmentId = attachmentId;
        }

        public string AttachmentId { get; set; }

        public string FullFilename { get; set; }

        public string AlternateStorageId { get; set; }

        public AlternateStorageType? AlternateStorage { get; set; }
    }
}
