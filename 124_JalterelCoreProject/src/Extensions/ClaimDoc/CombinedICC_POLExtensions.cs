/*
 * Copies a combined ICC proof-of-loss section field by field, with seven direct assignments and no
 * nested parts.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// ICombinedICC_POL extensions.
    /// </summary>
    public static class CombinedICC_POLExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this ICombinedICC_POL source, ICombinedICC_POL dest)
        {
            dest.Comments = source.Comments;
            dest.FileDate = source.FileDate;
            dest.InsuranceAmount = source.InsuranceAmount;
            dest.ComplianceAmount = source.ComplianceAmount;
            // The paid amounts are copied as stored; nothing here recomputes them or checks them
            // against InsuranceAmount or ComplianceAmount.
            dest.AmountPaidCovA = source.AmountPaidCovA;
            dest.AmountPaidICC = source.AmountPaidICC;
            dest.Mitigation = source.Mitigation;
        }
    }
}
