namespace Core.MP.Model
{
    /// <summary>
    /// Display format of a calculation box; Text is the default.
    /// </summary>
    public enum CalcBoxFormat
    {
        Text = 0,
        Currency,
        Rate,
        Number,
        // Named by 067, which no version of the enum held; added at the end, no number moved.
        F0104,
        // Named by 102 (Ixrerio.UI.PLCompareMerge), which no version of the enum held; added at the end, no number moved.
        MasterFormat,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        Default,
        PERCENT,
    }
}
