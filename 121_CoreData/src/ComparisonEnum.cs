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
        LessThan
    }
}
