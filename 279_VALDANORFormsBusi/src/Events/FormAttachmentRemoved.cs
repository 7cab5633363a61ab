namespace VALDANOR.Forms.Busi.Events
{
    /// <summary>
    /// An attachment was taken off its field.
    /// </summary>
    public class FormAttachmentRemoved : FormChangeEvent
    {
        public FormAttachmentRemoved(Fields.Attachment attachment) : base(attachment, false, true)
        {
        }
    }
}
