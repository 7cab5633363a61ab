/*
 * Copies commercial loss data by handing each of its seven parts to that part's own CopyTo.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// Holds only the copy; no values are computed here.
    /// </summary>
    public static class CommercialLossDataDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this ICommercialLossDataDoc source, ICommercialLossDataDoc dest)
        {
            // Item1 to Item6 and then LossOfUse are copied into dest's existing part objects
            // rather than replaced.
            source.Item1.CopyTo(dest.Item1);
            source.Item2.CopyTo(dest.Item2);
            source.Item3.CopyTo(dest.Item3);
            source.Item4.CopyTo(dest.Item4);
            source.Item5.CopyTo(dest.Item5);
            source.Item6.CopyTo(dest.Item6);
            source.LossOfUse.CopyTo(dest.LossOfUse);
        }
    }
}
