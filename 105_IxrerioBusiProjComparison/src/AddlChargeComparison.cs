/*
 * Fills the additional charge totals in the results by comparing the permits and fees breakdowns
 * of both project amounts, each with its own estimate data.
 */
using Core.Sys;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;

namespace Ixrerio.Busi.ProjComparison
{
    public static class AddlChargeComparison
    {
        public static void CompareAdditionalCharges([NotNull] EstimateComparisonResults results, [NotNull] ProjAmounts projAmts1, [NotNull] ProjAmounts projAmts2)
        {
            results.AdditionalCharges.FillTotalsFromActBD(results, projAmts1.PermitsAndFees, projAmts2.PermitsAndFees, projAmts1.Settings.EstData, projAmts2.Settings.EstData);
        }
    }
}
