using VALDANOR.Forms.Busi.FormActions;

namespace VALDANOR.Forms.Busi.Events
{
    /// <summary>
    /// Carries the API action that uploads a newly added attachment; the form passes it on.
    /// </summary>
    public class FormAddAttachmentAction : FormChangeEvent
    {
        public FormAddAttachmentAction(Fields.AttachmentField field, AddAttachmentAPIFormAction attachmentAction) : base(field, false, false)
        {
            AttachmentAction = attachmentAction;
        }

        public AddAttachmentAPIFormAction AttachmentAction { get; private set; }
    }
}
