namespace Core.Data
{
    /// <summary>
    /// Between is the default zero value, and inserting a member shifts the values after it.
    /// </summary>
    public enum ComparisonEnum
    {
        Between,
        BeginsWith,
        EndsWith,
        Equals,
        Contains,
        GreaterThan,
        LessThan,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        Ignore,
        // Named by 109 (Core.UI), which no version of the enum held; added at the end, no number moved.
        NotEqualTo = 8,
        EqualTo = Equals,
        // Named by 130, which no version of the enum held; added at the end, no number moved.
        DoesNotContain = 9,
        // Named by 142 (Ixrerio.MP.EWD: the view filter's relational items), which no version of the enum held; added at the end, no number moved.
        GreaterThanEqual,
    }
}
