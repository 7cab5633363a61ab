/*
 * Fills the additional-charge totals on the comparison results from each side's permits-and-fees
 * amounts and estimate data.
 */
using Jalterel.Core.Project.Accumulation;

namespace Jalterel.Core.Project.Comparison
{
	public static class AddlChargeComparison
	{
		public static void CompareAdditionalCharges(EstimateComparisonResults results, ProjAmounts projAmts1, ProjAmounts projAmts2)
		{
			results.AdditionalCharges.FillTotalsFromActBD(results, projAmts1.PermitsAndFees, projAmts2.PermitsAndFees,
				projAmts1.Settings.EstData, projAmts2.Settings.EstData);
		}
	}
}
