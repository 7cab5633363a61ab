/*
 * Copies the ClientSpecific, TandE, FeeScheduled and LimitedAssignment values of a billing
 * arrangement onto an existing destination. Nothing is derived.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IARBillingArrangementDoc helpers. </summary>
    public static class ARBillingArrangementDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IARBillingArrangementDoc source, IARBillingArrangementDoc dest)
        {
            dest.ClientSpecific = source.ClientSpecific;
            dest.TandE = source.TandE;
            dest.FeeScheduled = source.FeeScheduled;
            dest.LimitedAssignment = source.LimitedAssignment;
        }
    }
}
