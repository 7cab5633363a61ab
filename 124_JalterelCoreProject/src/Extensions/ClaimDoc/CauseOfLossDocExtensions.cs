/*
 * Copies a whole cause-of-loss document by delegating its nested parts to their own CopyTo calls
 * and assigning its remaining scalar fields directly.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// ICauseOfLossDoc extensions.
    /// </summary>
    public static class CauseOfLossDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this ICauseOfLossDoc source, ICauseOfLossDoc dest)
        {
            // Cause, Insured and Party are copied into the destination's existing part objects
            // rather than replaced, so dest keeps its own instances and only their contents
            // change.
            source.Cause.CopyTo(dest.Cause);
            dest.FurtherInvestigation = source.FurtherInvestigation;
            source.Insured.CopyTo(dest.Insured);
            dest.LimitingStatutes = source.LimitingStatutes;
            source.Party.CopyTo(dest.Party);
            dest.StateInvestigation = source.StateInvestigation;
        }
    }
}
