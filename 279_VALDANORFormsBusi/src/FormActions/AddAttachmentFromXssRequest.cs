namespace VALDANOR.Forms.Busi.FormActions
{
    /// <summary>
    /// A file already held in Xss storage, to be attached to a field.
    /// </summary>
    public class AddAttachmentFromXssRequest
    {
        public string ShortFileName { get; set; }

        public string Name { get; set; }

        public string FileId { get; set; }

        public string ThumbnailId { get; set; }

        public string Description { get; set; }
    }
}
