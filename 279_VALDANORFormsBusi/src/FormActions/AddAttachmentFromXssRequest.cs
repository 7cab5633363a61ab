namespace VALDANOR.Forms.Busi.FormActions
{
    /// <summary>
    /// A file already held in Xss storage, to be attached to a field.
    /// </summary>
    public class AddAttachmentFromXssRequest
    {
        public AddAttachmentFromXssRequest()
        {
        }

        public AddAttachmentFromXssRequest(string shortFileName, string name, string fileId, string thumbnailId, string description, string formId)
        {
            ShortFileName = shortFileName;
            Name = name;
            FileId = fileId;
            ThumbnailId = thumbnailId;
            Description = description;
            FormId = formId;
        }

        /// <summary>The form the file is attached to.</summary>
        public string FormId { get; set; }

        public string ShortFileName { get; set; }

        public string Name { get; set; }

        public string FileId { get; set; }

        public string ThumbnailId { get; set; }

        public string Description { get; set; }
    }
}
