/*
 * Compares two estimates and fills an EstimateComparisonResults. Compare can first rewrite
 * qualifying "+" items in the first estimate as "&" items. It then totals both estimates under
 * IgnoreFlags, builds the shared coverage index list, and runs the grouping and item comparisons.
 * PerformRemainingComparisons adds the BSC, subroom, tax, category and additional-charge results
 * that the flags select. UpdateComparisonResults reuses an existing result object: it regenerates
 * item amounts and reruns only those remaining comparisons. Grouping must run before the remaining
 * steps, because the subroom pass reads estResults.Groups.
 */
using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjComparison
{
	public static class EstimateComparison
	{
		/// <summary>
		/// Passed to both CalculateProjAmounts calls so that the two estimates are totalled under
		/// the same ignore rules.
		/// </summary>
		public const ProjAmountsIgnore IgnoreFlags = ProjAmountsIgnore.IgnoreAllExceptCompQty;

		/// <summary>
		/// Compares two estimates.
		/// </summary>
		/// <remarks>
		/// For performance reasons, minimal pricing should be done on the estimates before
		/// calling this method.
		/// </remarks>
		/// <param name="estData1">The first estimate.</param>
		/// <param name="estData2">The second estimate.</param>
		/// <param name="flags">Flags for the items to compare.</param>
		/// <param name="log">Log of process.</param>
		/// <returns>The results of comparing the two estimates.</returns>
		[NotNull]
		public static EstimateComparisonResults Compare(
			[NotNull] EstData estData1,
			[NotNull] EstData estData2,
			EstimateComparisonFlags flags,
			out string log)
		{
			// Assigned first because log is an out parameter; when the plus-to-ampersand pass
			// runs, it assigns log again.
			log = "";
			// Read once here and passed on to the grouping step and to every remaining comparison.
			bool isModification = ((uint) flags).IsFlagOn((uint) EstimateComparisonFlags.Modification);

			// Runs before any amounts are calculated because it can modify items in estData1, so
			// the amounts below reflect the rewritten items.
			if (((uint) flags).IsFlagOn((uint) EstimateComparisonFlags.CheckPlusToAmpersandChanges))
				CheckPlusToAmpersandChanges(estData1, estData2, out log);

			// The LaborMinimumVirtualizor of each result feeds the grouping, item, subroom and
			// category comparisons.
			ProjAmounts projAmts1;
			ProjAccumUtils.CalculateProjAmounts(estData1, IgnoreFlags, out projAmts1);
			ProjAmounts projAmts2;
			ProjAccumUtils.CalculateProjAmounts(estData2, IgnoreFlags, out projAmts2);

			var estResults = new EstimateComparisonResults();
			// Coverage indexes are built first, so the result holds the shared coverage list
			// before the other comparisons run.
			GenerateCoverageMapping(estData1, estData2, ref estResults);
			estResults.Admin = CompareAdmin(estData1, estData2);
			// Assigning Groups through its setter also clears every total cached on the result.
			estResults.Groups = GroupingComparison.CompareGroupingStructures(
				projAmts1.LaborMinimumVirtualizor, projAmts2.LaborMinimumVirtualizor, isModification);
			ItemComparison.CompareItemsInAllRooms(estResults,
				projAmts1.LaborMinimumVirtualizor, projAmts2.LaborMinimumVirtualizor, flags);

			PerformRemainingComparisons(estResults, projAmts1, projAmts2, flags, isModification);
			return estResults;
		}

		/// <summary>
		/// Does all the remaining comparisons.
		/// </summary>
		/// <remarks>
		/// This function enables us to reuse items that are already compared if estimates
		/// are compared multiple times with small alterations.
		/// </remarks>
		private static void PerformRemainingComparisons(
			EstimateComparisonResults estResults,
			ProjAmounts projAmts1,
			ProjAmounts projAmts2,
			EstimateComparisonFlags flags,
			bool modification)
		{
			// BSCs are always compared; the flag only decides whether per-BSC detail is gathered.
			BSCComparison.CompareBSCs(
				estResults,
				projAmts1,
				projAmts2,
				((uint)flags).IsFlagOn((uint)EstimateComparisonFlags.GatherIndividualBscComparisonInfo),
				modification);
			// Subrooms are compared inside the group results, so this pass is skipped when
			// grouping produced no Groups.
			if (((uint) flags).IsFlagOn((uint) EstimateComparisonFlags.GatherSubroomComparisonInfo)
				&& estResults.Groups != null)
			{
				SubroomComparison.CompareSubrooms(estResults.Groups,
					projAmts1.LaborMinimumVirtualizor, projAmts2.LaborMinimumVirtualizor, modification);
			}
			// Taxes are compared on the EstData carried by each ProjAmounts rather than on a
			// virtualizor.
			if (((uint) flags).IsFlagOn((uint) EstimateComparisonFlags.GatherTaxComparisonInfo))
				SalesTaxComparison.CompareSalesTaxes(estResults, projAmts1.EstData, projAmts2.EstData, modification);
			if (((uint) flags).IsFlagOn((uint) EstimateComparisonFlags.GatherCategoryComparisonInfo))
			{
				CategoryComparison.CompareCategories(
					estResults.CategoryResults,
					projAmts1.LaborMinimumVirtualizor,
					projAmts2.LaborMinimumVirtualizor,
					modification);
			}
			if (((uint)flags).IsFlagOn((uint)EstimateComparisonFlags.GatherAdditionalChargesInfo))
				AddlChargeComparison.CompareAdditionalCharges(estResults, projAmts1, projAmts2);
		}

		/// <summary>
		/// Updates the results to match changes between estimates.
		/// </summary>
		/// <remarks>
		/// When making changes between the two estimates (such as neutralizing an item),
		/// use this method to update the comparison results instead of recomparing from
		/// scratch, which can be extremely slow.
		/// </remarks>
		/// <param name="estResults">The results to update.</param>
		/// <param name="projAmts1">The virtualizor for the first estimate.</param>
		/// <param name="projAmts2">The virtualizor for the second estimate.</param>
		/// <param name="flags">Flags for the items to compare.</param>
		public static void UpdateComparisonResults(
			[NotNull] EstimateComparisonResults estResults,
			[NotNull] ProjAmounts projAmts1,
			[NotNull] ProjAmounts projAmts2,
			EstimateComparisonFlags flags)
		{
			// The mapping is built only when no coverages exist yet, so repeated updates keep the
			// indexes assigned by the first comparison.
			if (estResults.Coverages.Count == 0)
				GenerateCoverageMapping(projAmts1.EstData, projAmts2.EstData, ref estResults);
			// Item amounts are regenerated from the new virtualizors instead of matching items
			// again; the remaining comparisons then rerun with the same flag handling as Compare.
			ItemComparison.RegenerateItemAmounts(estResults,
				projAmts1.LaborMinimumVirtualizor, projAmts2.LaborMinimumVirtualizor);
			PerformRemainingComparisons(estResults, projAmts1, projAmts2, flags,
				((uint) flags).IsFlagOn((uint) EstimateComparisonFlags.Modification));
		}

		/// <summary>
		/// Feeds both estimates' coverages into results in interleaved order, so the shared list
		/// indexes are assigned alternately from each side.
		/// </summary>
		private static void GenerateCoverageMapping(
			[NotNull] EstData estData1,
			[NotNull] EstData estData2,
			[NotNull] ref EstimateComparisonResults results)
		{
			var covList1 = GetCoverages(estData1);
			var covList2 = GetCoverages(estData2);

			int coverageCount1 = covList1.Count;
			int coverageCount2 = covList2.Count;

			// For example, est1 [A, B] and est2 [B, C] give A→0 and B→1 on the first pass; on the
			// second pass est1's B reuses index 1 if IndexOf finds it equal to est2's B, and C→2.
			for (int i = 0, maxCount = Math.Max(coverageCount1, coverageCount2); i < maxCount; i++)
			{
				if (i < coverageCount1)
					results.AddCoverage(covList1[i], true);
				if (i < coverageCount2)
					results.AddCoverage(covList2[i], false);
			}
		}

		/// <summary>
		/// Lists coverages with each primary coverage followed directly by its additional
		/// coverages, and returns an empty list when there is no primary coverage. A primary's name
		/// falls back to one built from its ID and type when the translated name is null or empty.
		/// An additional coverage falls back only when GetCovDisplayName returns null.
		/// </summary>
		public static System.Collections.Generic.List<CoverageDataRow> GetCoverages([NotNull] EstData estData)
		{
			var newCoverageList = new System.Collections.Generic.List<CoverageDataRow>();

			CoveragesDoc coverages = estData.Adm.CoverageLossInfo.Coverages;
			CoverageDoc coverageDoc;

			if (coverages.GetFirst(false, out coverageDoc))
			{
				do
				{
					int primaryCoverageId = coverageDoc.ID;
					string primaryName = estData.Translator.CoverageDescToDisplay(coverageDoc.Name);
					primaryName = !string.IsNullOrEmpty(primaryName) ? primaryName : estData.GetCoverageDescContructedFromIdAndType(primaryCoverageId, coverageDoc.Type);

					newCoverageList.Add(
						new CoverageDataRow(primaryCoverageId, primaryName, coverageDoc.Type,
											isAddlCov: false));

					CoverageDoc additionalCoverageDoc;
					if (coverages.GetFirstAdditionalCoverage(primaryCoverageId, out additionalCoverageDoc))
					{
						do
						{
							string additionName = estData.GetCovDisplayName(additionalCoverageDoc)
								?? estData.GetCoverageDescContructedFromIdAndType(additionalCoverageDoc.ID, coverageDoc.Type);
							newCoverageList.Add(
								new CoverageDataRow(additionalCoverageDoc.ID, additionName, additionalCoverageDoc.Type,
													isAddlCov: true));
						}
						while (coverages.GetNextAdditionalCoverage(primaryCoverageId, ref additionalCoverageDoc));
					}
				}
				while (coverages.GetNext(false, ref coverageDoc));
			}

			return newCoverageList;
		}

		public static AdminComparisonResults CompareAdmin(EstData estData1, EstData estData2)
		{
			var results = new AdminComparisonResults();
			return results;
		}

		/// <summary>
		/// Pairs each item from GetFirstItemForSum/GetNextItemForSum (argument 0) in estData1 with
		/// the estData2 item of the same ID, and collects the IDs that qualify. The items are
		/// rewritten in a second loop, so estData1 is changed only after the walk over its items
		/// ends. Each item is reloaded by ID before it is changed.
		/// </summary>
		private static void CheckPlusToAmpersandChanges(
			[NotNull] EstData estData1,
			[NotNull] EstData estData2,
			out string log)
		{
			var linIDsToProcess = new System.Collections.Generic.List<int>();
			log = "";

			ItemDoc item1;
			if (estData1.GetFirstItemForSum(0, out item1))
			{
				ItemDoc item2;
				do
				{
					if (estData2.Get(item1.ID, out item2))
						CheckPlusToAmpersandChanges(estData1, item1, estData2, item2, linIDsToProcess);
				}
				while (estData1.GetNextItemForSum(0, item1, out item1));
			}

			foreach (int lin in linIDsToProcess)
			{
				var trItem1 = TransferItemDoc.Create();
				trItem1.GetFromLinObj(estData1, lin);

				var trItem2 = TransferItemDoc.Create();
				trItem2.GetFromLinObj(estData2, lin);

				ChangeItemToAmpersandItem(estData1, trItem1, trItem2, ref log);
			}
		}

		/// <summary>
		/// An item qualifies only when it is "+" in the first estimate and "&amp;" in the second,
		/// and both give a non-zero "+" extended price with no error message. In any other case the
		/// method returns without adding the ID.
		/// </summary>
		private static void CheckPlusToAmpersandChanges(
			[NotNull] EstData estData1,
			[NotNull] ItemDoc itemDoc1,
			[NotNull] EstData estData2,
			ItemDoc itemDoc2,
			[NotNull] System.Collections.Generic.List<int> linIDsToProcess)
		{
			var trItem1 = TransferItemDoc.Create();
			trItem1.GetFromLinObj(estData1, itemDoc1);

			var trItem2 = TransferItemDoc.Create();
			trItem2.GetFromLinObj(estData2, itemDoc2);

			if (trItem1.Act == "+" && trItem2.Act == "&")
			{
				string errorMessage;
				if (SysMath.CompareDoubles(trItem1.GetExtendedPrice(
					"+", trItem1.Qty, out errorMessage, estData1.QuickLookup.UnitPriceDecPlaces), 0) == 0)
				{
					return;
				}
				if (!string.IsNullOrEmpty(errorMessage))
					return;
				if (SysMath.CompareDoubles(trItem2.GetExtendedPrice(
					"+", trItem2.Qty, out errorMessage, estData2.QuickLookup.UnitPriceDecPlaces), 0) == 0)
				{
					return;
				}
				if (!string.IsNullOrEmpty(errorMessage))
					return;

				linIDsToProcess.Add(itemDoc1.ID);
			}
		}

		/// <summary>
		/// Splits the first item's "+" unit price between "+" and "-" in the same ratio as the
		/// second item's ACVs, then stores the item as "&amp;". For example, acv2Plus 80 and
		/// acv2Minus 20 give plusPct2 0.8; a unit cost of 50 then becomes 40 for "+" and 10 for
		/// "-", so plusAdj is -10.
		/// </summary>
		private static void ChangeItemToAmpersandItem(
			[NotNull] EstData estData1,
			[NotNull] TransferItemDoc trItem1,
			TransferItemDoc trItem2,
			ref string log)
		{
			var epc = new ProjExtendedPriceCalculator(estData1);

			double acv2Plus = GetACVForItemAct(epc, trItem2, "+");
			double acv2Minus = GetACVForItemAct(epc, trItem2, "-");
			double acvTotal2 = acv2Plus + acv2Minus;

			// A zero ACV total would make the division below divide by zero, so the item is left
			// unchanged.
			if (SysMath.CompareDoubles(acvTotal2, 0) == 0)
			{
				return;
			}

			double plusPct2 = acv2Plus / acvTotal2;

			double unitCost = trItem1.GetUnitPrice("+", epc.NumUnitPriceDecPlaces);
			double newPlusUnitCost = SysMath.Round(unitCost * plusPct2, epc.NumUnitPriceDecPlaces);
			double newMinusUnitCost = SysMath.Round(unitCost - newPlusUnitCost, epc.NumUnitPriceDecPlaces);

			int unitPriceDecPlaces = estData1.QuickLookup.UnitPriceDecPlaces;

			TransferItemActivityDoc plusActDoc = trItem1.FindActivity("+");
			// The "+" activity is shifted by the difference through AddToDistributedTotal. The "-"
			// activity, created if missing, receives the remainder, so the two unit prices add
			// back to the original unit cost.
			double plusAdj = SysMath.Round(newPlusUnitCost - unitCost, epc.NumUnitPriceDecPlaces);
			plusActDoc.AddToDistributedTotal(plusAdj, trItem1.CatDoc, trItem1.Homeowner, unitPriceDecPlaces);

			TransferItemActivityDoc minusActDoc = trItem1.FindActivityCreateIfNeeded("-");
			minusActDoc.SetUnitPrice(newMinusUnitCost, trItem1.Homeowner, unitPriceDecPlaces);

			// The action becomes "&" before the modified transfer item is written back to estData1
			// under its RefItemID.
			trItem1.Act = "&";
			estData1.LIN_ModifyItemNoPLCheck(trItem1.RefItemID, trItem1, false, false, true);
		}

		/// <summary>
		/// Returns an action's ACV as the item total price minus the recoverable depreciation
		/// total, each rounded first; a missing part counts as 0. For example, an item total of 120
		/// with depreciation of 20 gives 100.
		/// </summary>
		private static double GetACVForItemAct(ProjExtendedPriceCalculator epc, TransferItemDoc trItem, string act)
		{
			string errorMessage;
			var extPriceData = new ProjExtendedPriceData();
			extPriceData.GetFromTransferItem(epc, trItem, act, out errorMessage);
			ExtendedPriceData epItem = extPriceData.GetItem();
			if (epItem != null)
				epItem.Round();
			ExtendedPriceData epRecDepr = extPriceData.GetRecDeprec();
			if (epRecDepr != null)
				epRecDepr.Round();

			double itemTotalPrice = epItem != null ? epItem.TotalPrice : 0;
			double recDeprecTotalPrice = epRecDepr != null ? epRecDepr.TotalPrice : 0;

			return itemTotalPrice - recDeprecTotalPrice;
		}
	}
}
