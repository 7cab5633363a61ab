namespace VALDANOR.Forms.Busi.FormActions
{
    /// <summary>
    /// Where an attachment's file is kept besides the forms API.
    /// </summary>
    public enum AlternateStorageType
    {
        Xss
    }
}
