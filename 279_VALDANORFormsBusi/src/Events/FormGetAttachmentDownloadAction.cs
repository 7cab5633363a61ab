using VALDANOR.Forms.Busi.FormActions;

namespace VALDANOR.Forms.Busi.Events
{
    /// <summary>
    /// Carries the API action that asks for an attachment's download addresses; the form passes it
    /// on.
    /// </summary>
    public class FormGetAttachmentDownloadAction : FormChangeEvent
    {
        public FormGetAttachmentDownloadAction(Fields.Attachment attachment, GetAttachmentDownloadAPIFormAction attachmentAction) : base(attachment, false, false)
        {
            AttachmentAction = attachmentAction;
        }

        public GetAttachmentDownloadAPIFormAction AttachmentAction { get; private set; }
    }
}
