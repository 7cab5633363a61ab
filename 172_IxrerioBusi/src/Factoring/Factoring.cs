/*
 * Extension methods that decide whether an estimate item may be factored, based on the estimate's
 * feature availability. A summary item is first loaded into a transfer item, so both overloads end
 * in the same transfer-item checks. Upgrade items are excluded, and either factoring options or
 * the reinspect engine must be available. When outbuilding rules are available, the coverage must
 * be dwelling or other structures. Under the reinspect engine, only items whose Act is "&" or "+"
 * qualify.
 */
using Core.Interface.IDatabase;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using ErrorStatus = Ixrerio.Busi.Transfer.ErrorStatus;
using ItemFlags = Ixrerio.Busi.Transfer.ItemFlags;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace Ixrerio.Busi.Factoring {
	public static class Factoring {
		public static bool CanBeFactored(this TransferItemDoc transferItem, EstData estData) {
			if (ItemDoc.IsUpgradeItem(transferItem.Availability)) {
				return false;
			}

			var isReinspectEngine = estData.Xm8State.IsAvailable(AvailableEnum.ReinspectEngine);
			var canBeFactored = estData.Xm8State.IsAvailable(AvailableEnum.FactoringOptions) || isReinspectEngine;

			if (!canBeFactored) {
				return false;
			}

			CoverageDoc coverage;
			estData.EstimateDoc.Get(transferItem.KnownCoverageID, out coverage);
			// The coverage restriction applies only with the outbuilding variant; otherwise the
			// coverage is not examined.
			if (estData.Xm8State.IsAvailable(AvailableEnum.FactoringOptions_WithRulesForOutbuilding)) {
				var isDwellingOrOtherStructure = EstimateData.EstData.CoverageIsDwellingOrOtherStructures(coverage);
				if (!isDwellingOrOtherStructure) {
					return false;
				}
			}

			if (isReinspectEngine && transferItem.Act != "&" && transferItem.Act != "+") {
				return false;
			}

			return true;
		}

		public static bool CanBeFactored(this SumItemDoc sumItem, EstData estData) {
			var transferItem = TransferItemDoc.Create();
			// The item is loaded with the summary fill (no grouping); any load failure means it
			// cannot be factored.
			var err = transferItem.GetFromSum(estData.EstimateDoc, sumItem.ID, null, ItemFlags.SumFill);
			if (err != ErrorStatus.Success) {
				return false;
			}

			return transferItem.CanBeFactored(estData);
		}
	}
}
