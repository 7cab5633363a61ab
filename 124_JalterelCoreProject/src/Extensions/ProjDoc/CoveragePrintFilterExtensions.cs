using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// There are extension methods to facilitate management and manipulation of
    /// CoveragePrintFilters and its collection.
    /// </summary>
    public static class CoveragePrintFilterExtensions
    {
        /// <summary>
        /// Copies the contents of this filter to another filter.
        /// </summary>
        /// <param name="source">The Filter that content will be copied from.</param>
        /// <param name="dest">The filter that we want the content copied to.</param>
        public static void CopyTo(this ICoveragePrintFilter source, ICoveragePrintFilter dest)
        {
            // Only the three matching keys are copied; these are exactly the fields that the Find
            // overloads compare.
            dest.CovName = source.CovName;
            dest.CovType = source.CovType;
            dest.AdditionalCoverageType = source.AdditionalCoverageType;
        }
    }
}
