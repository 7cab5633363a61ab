namespace VALDANOR.Forms.Busi.FormActions
{
    /// <summary>
    /// The kind of a form action, as the forms service reports it back (written from its callers: Ixrerio.Data.Forms
    /// and the sync queue's troubleshooting labels). The tree gives no numbers.
    /// </summary>
    public enum APIFormActionType
    {
        CreateForm,
        UpdateForm,
        DownloadForm,
        UploadFormAttachment,
        DownloadFormAttachment,
        DownloadFormAttachmentThumbnail
    }
}
