namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Holds the comparable estimates.
    /// </summary>
    public interface IGTAdjustmentDoc
    {
        /// <summary>
        /// Retrieve a reference to the collection of comparable estimates.
        /// </summary>
        IComparableEstimatesDoc ComparableEstimates { get; }
    }
}
