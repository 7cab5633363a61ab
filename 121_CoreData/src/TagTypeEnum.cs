namespace Core.Data
{
    /// <summary>
    /// Text is zero, and the tag types after it number up from there.
    /// </summary>
    public enum TagTypeEnum
    {
        Text = 0,
        Date,
        DateTime,
        Currency,
        Contact,
        Number,
        Resource,
        PickList,
        // Named by Ixrerio.Data (017), which no version of the enum held; added at the end, no number moved.
        Unspecified,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        MultipleLineText = 9,
        MultipleSelection = 10,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        TagRho = 11,
        TagTime = 12,
        // Named by 130, which no version of the enum held; added at the end, no number moved.
        AlphaNumeric = 13,
        Range = 14,
        // Named by 142 (Ixrerio.MP.EWD: the view filter dialog's tag rules), which no version of the enum held; added at the end, no number moved.
        Year = 15,
        Phone = 16,
    }
}
