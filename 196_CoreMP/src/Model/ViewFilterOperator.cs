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
        StartsWith
    }
}
