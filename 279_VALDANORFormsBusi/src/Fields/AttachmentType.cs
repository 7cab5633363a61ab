namespace VALDANOR.Forms.Busi.Fields
{
    /// <summary>
    /// Kind of an attached file as shown on the form, worked out from its extension; Error marks
    /// a failed upload.
    /// </summary>
    public enum AttachmentType
    {
        Image,
        Video,
        Sound,
        Spreadsheet,
        Text,
        Pdf,
        GenericFile,
        Error
    }
}
