namespace Core.MP.Model
{
    /// <summary>
    /// Comparison used by a view filter; Contains is the default.
    /// </summary>
    public enum ViewFilterOperator
    {
        Contains = 0,
        DoesNotContain,
        EndsWith,
        IsContainedIn,
        IsEqualTo,
        IsGreaterThan,
        IsGreaterThanOrEqualTo,
        IsLessThan,
        IsLessThanOrEqualTo,
        IsNotEqualTo,
        StartsWith,
        // Named by 005 (Ixrerio.MP.ProjMan: its task lists' category filters), which no version of the enum held; added at the
        // end, no number moved.
        None
    }
}
