namespace VALDANOR.Forms.Busi.Events
{
    /// <summary>
    /// An attachment's name or description changed.
    /// </summary>
    public class FormAttachmentInformationChanged : FormChangeEvent
    {
        public FormAttachmentInformationChanged(Fields.Attachment attachment) : base(attachment, false, true)
        {
        }
    }
}
