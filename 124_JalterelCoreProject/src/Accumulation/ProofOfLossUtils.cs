/*
 * Computes the building and contents figures of a proof-of-loss form: insurance amount,
 * replacement cost value, repair cost, depreciation, deductible applied and net claim. Most
 * figures come in pairs chosen by ClaimInfo.AutoUpdateCM. When it is true, the value is computed
 * through FloodFormUtils from Adm.CoverageLossInfo and the project type. When it is false, the
 * value is read from summed policy limits or from ClaimInfo.LossInfo. Repair cost and deductible
 * applied have no such switch and always use FloodFormUtils. The net claim methods combine the
 * other public results, so each term follows that method's own branch.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Accumulation
{
	public static class ProofOfLossUtils
	{
		/// <summary>
		/// With AutoUpdateCM the building insurance amount is the FloodFormUtils total over the
		/// building coverages; without it, the summed structural policy limit.
		/// </summary>
		public static double BuildingInsuranceAmount(EstDataBase estData)
		{
			return estData.Estimate.ClaimInfo.AutoUpdateCM
					   ? BuildingInsuranceAmtBetter(estData)
					   : BuildingInsuranceAmtOld(estData);
		}

		public static double BuildingInsuranceAmtBetter(EstDataBase estData)
		{
			var coverageToInclude = estData.Estimate.ClaimInfo.ReplacementCostRpt.BuildingCoveragesToInclude();
			return FloodFormUtils.RC_GetTotalInsuranceAmt(estData, coverageToInclude);
		}

		public static double BuildingInsuranceAmtOld(EstDataBase estData)
		{
			// Reads the summed policy limit for CovBaseType.Structural from the estimate data; the
			// replacement cost report is not consulted on this path.
			return estData.GetSummedPolicyLimit(CovBaseType.Structural);
		}

		public static double ContentsInsuranceAmount(EstDataBase estData)
		{
			return estData.Estimate.ClaimInfo.AutoUpdateCM
					   ? ContentsInsuranceAmtBetter(estData)
					   : ContentsInsuranceAmtOld(estData);
		}

		public static double ContentsInsuranceAmtBetter(EstDataBase estData)
		{
			// Only the Contents coverage type is passed, so no report filtering applies to
			// contents.
			return FloodFormUtils.RC_GetTotalInsuranceAmt(estData, new[] { CovBaseType.Contents });
		}

		public static double ContentsInsuranceAmtOld(EstDataBase estData)
		{
			return estData.GetSummedPolicyLimit(CovBaseType.Contents);
		}
		private static CovBaseType[] BuildingCoveragesToInclude(this IReplacementCostRptDoc doc)
		{
			return new CovBaseType[1];
		}
		public static double BuildingReplacementCostValue(EstDataBase estData)
		{
			return estData.Estimate.ClaimInfo.AutoUpdateCM
					   ? BuildingReplacementCostValueBetter(estData)
					   : BuildingReplacementCostValueOld(estData);
		}

		public static double BuildingReplacementCostValueBetter(EstDataBase estData)
		{
			var coverageToInclude = estData.Estimate.ClaimInfo.ReplacementCostRpt.BuildingCoveragesToInclude();
			// The full replacement cost is calculated from Adm.CoverageLossInfo and the project
			// type, not from the stored LossInfo values the old path returns.
			return FloodFormUtils.RC_GetFullReplacementCostAmt(estData.Estimate.Adm.CoverageLossInfo, coverageToInclude, estData.Estimate.Info.ProjType);
		}

		public static double BuildingReplacementCostValueOld(EstDataBase estData)
		{
			// Stored building value from ClaimInfo.LossInfo; nothing is calculated.
			return estData.Estimate.ClaimInfo.LossInfo.EstimatedReplacementCost.Building;
		}

		public static double ContentsReplacementCostValue(EstDataBase estData)
		{
			return estData.Estimate.ClaimInfo.AutoUpdateCM
					   ? ContentsReplacementCostValueBetter(estData)
					   : ContentsReplacementCostValueOld(estData);
		}

		public static double ContentsReplacementCostValueBetter(EstDataBase estData)
		{
			var coveragetoInclude = new[] { CovBaseType.Contents };
			return FloodFormUtils.RC_GetFullReplacementCostAmt(estData.Estimate.Adm.CoverageLossInfo, coveragetoInclude, estData.Estimate.Info.ProjType);
		}

		public static double ContentsReplacementCostValueOld(EstDataBase estData)
		{
			return estData.Estimate.ClaimInfo.LossInfo.EstimatedReplacementCost.Contents;
		}

		//	Repair Cost
		public static double BuildingRepairCost(EstDataBase estData)
		{
			var coveragetoInclude = estData.Estimate.ClaimInfo.ReplacementCostRpt.BuildingCoveragesToInclude();
			return FloodFormUtils.RC_GetFullRepairAmt(estData.Estimate.Adm.CoverageLossInfo, coveragetoInclude, estData.Estimate.Info.ProjType);
		}

		public static double ContentsRepairCost(EstDataBase estData)
		{
			var coveragetoInclude = new[] { CovBaseType.Contents };
			return FloodFormUtils.RC_GetFullRepairAmt(estData.Estimate.Adm.CoverageLossInfo, coveragetoInclude, estData.Estimate.Info.ProjType);
		}

		//	Depreciation Amount
		public static double BuildingDepreciation(EstDataBase estData)
		{
			return estData.Estimate.ClaimInfo.AutoUpdateCM
					   ? BuildingDepreciationBetter(estData)
					   : BuildingDepreciationOld(estData);
		}

		public static double BuildingDepreciationBetter(EstDataBase estData)
		{
			var coveragetoInclude = estData.Estimate.ClaimInfo.ReplacementCostRpt.BuildingCoveragesToInclude();
			return FloodFormUtils.RC_GetDepreciationAmt(estData.Estimate.Adm.CoverageLossInfo, coveragetoInclude, estData.Estimate.Info.ProjType);
		}

		public static double BuildingDepreciationOld(EstDataBase estData)
		{
			// The old path returns the building depreciation stored in LossInfo as it is.
			return estData.Estimate.ClaimInfo.LossInfo.Depreciation.Building;
		}

		//	Deductible Applied
		public static double BuildingDeductibleApplied(EstDataBase estData)
		{
			var coveragetoInclude = estData.Estimate.ClaimInfo.ReplacementCostRpt.BuildingCoveragesToInclude();
			return FloodFormUtils.RC_GetDeductiblesAndExcessAmt(estData.Estimate.Adm.CoverageLossInfo, coveragetoInclude, estData.Estimate.Info.ProjType);
		}

		public static double ContentsDeductibleApplied(EstDataBase estData)
		{
			var coveragetoInclude = new[] { CovBaseType.Contents };
			return FloodFormUtils.RC_GetDeductiblesAndExcessAmt(estData.Estimate.Adm.CoverageLossInfo, coveragetoInclude, estData.Estimate.Info.ProjType);
		}

		//	Total Net Claim
		public static double BuildingNetClaim(EstDataBase estData)
		{
			return BuildingRepairCost(estData)
				   - BuildingDepreciation(estData)
				   - BuildingDeductibleApplied(estData);
		}

		public static double ContentsNetClaim(EstDataBase estData)
		{
			return ContentsRepairCost(estData)
				   - ContentsDeductibleApplied(estData);
		}
	}
}
