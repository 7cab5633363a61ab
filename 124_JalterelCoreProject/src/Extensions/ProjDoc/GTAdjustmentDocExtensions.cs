using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// GTAdjustmentDoc document extensions
    /// Used to have same file name as a class everywhere
    /// </summary>
    public static class GTAdjustmentDocExtensions
    {
        /// <summary>
        /// Copies GTAdjustment information from one GTAdjustment to another
        /// </summary>
        /// <param name="source"></param>
        /// <param name="dest"></param>
        public static void CopyTo(this IGTAdjustmentDoc source, IGTAdjustmentDoc dest)
        {
            // Comparable estimates are copied into dest's existing collection, then the amount and
            // percent are assigned.
            source.ComparableEstimates.CopyTo(dest.ComparableEstimates);
            dest.Amount = source.Amount;
            dest.Percent = source.Percent;
        }
    }
}
