namespace Core.Sys
{
    /// <summary>
    /// What an external file attached to a document holds. The number is stored in the external
    /// file's document, so Unknown (0) is what a file without one reads as; the numbers are those
    /// of Jalterel.Core.Project.ExtFileType.
    /// </summary>
    public enum ExtFileType
    {
        Unknown = 0,
        Image = 1,
        Audio = 2
    }
}
