namespace Jalterel.Core.Project
{
    /// <summary>
    /// Explicit values 0 to 5.
    /// </summary>
    public enum TransferItemType
    {
        Item = 0,
        Note = 1,
        Image = 2,
        Sound = 3,
        Header = 4,
        TopLevelHeader = 5,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        Labor = 6,
        Attachment = 7,
        ExtAttachment = 8,
        ExtAttachmentInfo = 9,
        Predefined = 10,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        Building = 11,
        Furniture = 12,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        Declaration = 13,
        Unknown = 14,
    }
}
