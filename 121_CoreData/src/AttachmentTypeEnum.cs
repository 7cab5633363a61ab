namespace Core.Data
{
    /// <summary>
    /// Values are explicit, so renumbering would change what stored attachments mean.
    /// </summary>
    public enum AttachmentTypeEnum
    {
        Note = 0,
        Image = 1,
        Sound = 2,
        LineBreak = 3,
        Video = 4,
        // Named by 142 (Ixrerio.MP.EWD: the macro item rows), which no version of the enum held; added at the end, no number moved.
        Unknown,
    }
}
