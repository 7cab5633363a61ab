/*
 * Copies a line item's RCDetail, ACVDetail, value, loss, claim, description, Bold flag and policy
 * limit onto another item. Nothing is computed, and amounts are taken as stored.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class SOLItemDocExtensions
    {
        public static void CopyTo(this ISOLItemDoc source, ISOLItemDoc dest)
        {
            dest.RCDetail = source.RCDetail;
            dest.ACVDetail = source.ACVDetail;
            dest.Value = source.Value;
            dest.Loss = source.Loss;
            dest.Claim = source.Claim;
            dest.Description = source.Description;
            dest.Bold = source.Bold;
            dest.PolicyLimit = source.PolicyLimit;
        }
    }
}
