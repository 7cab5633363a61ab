namespace VALDANOR.Forms.Busi.Events
{
    /// <summary>
    /// An attachment's alternate storage file and thumbnail ids were recorded.
    /// </summary>
    public class FormAttachmentAlternateStorageIdsRecorded : FormChangeEvent
    {
        public FormAttachmentAlternateStorageIdsRecorded(Fields.Attachment attachment) : base(attachment, false, true)
        {
        }
    }
}
