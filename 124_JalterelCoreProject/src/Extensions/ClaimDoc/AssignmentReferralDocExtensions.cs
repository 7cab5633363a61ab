/*
 * Copies an assignment referral by delegating to the nested billing arrangement and return product
 * preference copies. Dest's existing nested objects are filled in place and nothing else is
 * assigned.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> AssignmentReferralDoc helpers. </summary>
    public static class AssignmentReferralDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IAssignmentReferralDoc source, IAssignmentReferralDoc dest)
        {
            source.BillingArrangement.CopyTo(dest.BillingArrangement);
            source.ReturnProductPreference.CopyTo(dest.ReturnProductPreference);
        }
    }
}
