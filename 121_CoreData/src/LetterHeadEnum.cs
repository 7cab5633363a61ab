namespace Core.Data
{
    /// <summary>
    /// Count equals the number of letterhead styles above it (3), so keep it last.
    /// </summary>
    public enum LetterHeadEnum
    {
        Plain = 0,
        PageOneLetterHead,
        LetterHead,
        Count,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        None,
    };

    public enum LicenseTypeEnum
    {
        None = 0,
        Standard,
        Pro,
        // Named by 281 (Shared's UserRightsUtil: the free, limited user), as 001's copy holds it; added at the end, no number moved.
        Limited = 3
    }
}
