using System.Collections.Generic;
using Math = System.Math;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Comparison
{
	/// <summary>
	/// Compares the summary items of two estimates.
	/// </summary>
	public static class SummaryItemComparison
	{
		/// <summary>
		/// Weights feed ConfidenceFactor; the ones with a SUCCESS and a FAIL value weigh a mismatch
		/// more heavily than a match, so a differing unit, activity, category or sel code pulls
		/// confidence down harder than a match pushes it up.
		/// </summary>
		private const double WEIGHT_ID = 87;
		/// <summary>
		/// A pairing whose best confidence for the est2 key is below this value is reported as two
		/// unmatched items instead of a match.
		/// </summary>
		private const double DISCARD_MATCH_BELOW_CONFIDENCE = .25;
		// Unit Code
		private const double WEIGHT_UNIT_CODE_FAIL = 50;
		private const double WEIGHT_UNIT_CODE_SUCCESS = 10;
		private const double WEIGHT_ACT_FAIL = 30;
		private const double WEIGHT_ACT_SUCCESS = 15;
		private const double WEIGHT_CAT_SUCCESS = 10;
		private const double WEIGHT_CAT_FAIL = 50;
		private const double WEIGHT_SEL_FAIL = 30;
		private const double WEIGHT_SEL_SUCCESS = 15;
		private const double WEIGHT_DESC = 15;
		private const double WEIGHT_QTY = 12;
		// Unit Price
		private const double WEIGHT_UNIT_PRICE = 10;


		/// <summary>
		/// Entry point for one category. The match tables start empty on each call, so pairings
		/// never carry over between categories.
		/// </summary>
		public static void CompareSumItems(CategoryComparisonResult catResult, string cat, LaborMinimumVirtualizor est1, LaborMinimumVirtualizor est2, bool modification, bool accumRemoveWithDMO)
		{
			var bestMatches = new ItemMatches();
			var highestConfidenceLevelsForSecondEst = new ItemMatchConfidences();
			CompareIDs1AgainstIDs2FullSet(catResult, cat, est1, est2, bestMatches, highestConfidenceLevelsForSecondEst, modification, accumRemoveWithDMO);
		}

		private static List<string> GetSumIDsByCategory(string cat, LaborMinimumVirtualizor virtualizor, bool accumRemoveWithDMO)
		{
			var sumIDs = new List<string>();

			// In the remove category, every non-settlement summary item with a "-" or "&" activity
			// is collected first, whatever its own category, so removals can pair across
			// categories.
			bool isRemoveCategory = cat == virtualizor.EstData.Estimate.EmbeddedPL.CategoryForRemove;
			if (isRemoveCategory)
				GetSumIDsByActivity(ref sumIDs, virtualizor); //get sum ids for all of the dmo's, remove, and remove/replace in the RMV category

			var si = (ISumItemDoc)null; //si = summary item
			if (virtualizor.GetFirstSum(cat, null, null, null, SumType.All, out si) && si != null)
				do
				{
					// Fully settlement items never get a key of their own.
					if (virtualizor.IsSummaryItemCompletelySettlementType(si.ID, false))
						continue; //settlement items are taken into account in the evaluation of their related activities - Remove and Replace (R+#), Remove (R-#), Demo and Remove (D&#), Demo Only (D-#)
					string act = si.Act;
					// An "&" item is split into "-" and "+" keys. When removal is merged with DMO,
					// the "-" half exists only in the remove category, so it is not listed twice
					// across categories.
					if (act == "&")
						if (accumRemoveWithDMO) //used to consider the sum item quantity total as auto-merged in a Split Room so matching can take place
						{
							if (isRemoveCategory) AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(si.ID, "-"));
							AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(si.ID, "+"));
						}
						else
						{
							AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(si.ID, "-"));
							AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(si.ID, "+"));
						}
					else if (act == "-")
						if (accumRemoveWithDMO)
						{
							if (isRemoveCategory) AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(si.ID, act));
						}
						else AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(si.ID, act));
					else
						AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(si.ID, act));
				} while (virtualizor.GetNextSum(cat, null, null, null, SumType.All, si, out si) && si != null);

			return sumIDs;
		}

		/// <summary>
		/// Both "-" and "&amp;" items get a "-" key here, so a removal can pair with either one.
		/// Keys are deduplicated, so an item found by both searches appears once.
		/// </summary>
		private static void GetSumIDsByActivity(ref List<string> sumIDs, LaborMinimumVirtualizor virtualizor) //for all activities
		{ //capture all of the settlement sum items in the Removal category and mark the activity as both R-# and D&#, because if an R-# activity quantity is
		  // greater than the D&# quantity, we want to match to the "-"; if the D&# quantity is greater than R-#, then we want to match to "&". We need to
		  // capture both so we can match against either one as best we can.
			GetSumIDsForDMO(ref sumIDs, "-", virtualizor);
			GetSumIDsForDMO(ref sumIDs, "&", virtualizor);
		}

		private static void GetSumIDsForDMO(ref List<string> sumIDs, string act, LaborMinimumVirtualizor virtualizor)
		{
			var si = (ISumItemDoc)null;
			if (virtualizor.GetFirstSum(null, null, act, null, SumType.All, out si) && si != null)
				do
				{
					if (virtualizor.IsSummaryItemCompletelySettlementType(si.ID, false))
						continue;
					AddToSumIDList(ref sumIDs, ItemComparison.BuildKey(si.ID, "-"));
				} while (virtualizor.GetNextSum(null, null, act, null, SumType.All, si, out si) && si != null);
		}

		/// <summary>
		/// Keeps the list free of duplicates and empty keys, so each est2 key can be matched and
		/// reported at most once.
		/// </summary>
		private static void AddToSumIDList(ref List<string> sumIDs, string key)
		{
			if (!string.IsNullOrEmpty(key) && !sumIDs.Contains(key))
				sumIDs.Add(key);
		}

		private static void CompareIDs1AgainstIDs2FullSet(CategoryComparisonResult catResult, string cat, LaborMinimumVirtualizor est1, LaborMinimumVirtualizor est2,
			ItemMatches bestMatches, ItemMatchConfidences highestConfidenceLevelsForSecondEst, bool modification, bool accumRemoveWithDMO)
		{
			//capture the sum item IDs of the category we're comparing and remove the items that are completely NE adjustment type item
			List<string> sumIDs1 = GetSumIDsByCategory(cat, est1, accumRemoveWithDMO); //get the items for est1 category
			// sumIDs2 is changed while matching: keys that match at confidence 1 are removed from
			// it. The result builder still reads it afterwards.
			List<string> sumIDs2 = GetSumIDsByCategory(cat, est2, accumRemoveWithDMO); //get the items for est2 category

			var cat1 = est1.EstData.Estimate.EmbeddedPL.CategoryForRemove;
			var cat2 = est2.EstData.Estimate.EmbeddedPL.CategoryForRemove;
			foreach (string key in sumIDs1)
			{ //go through each sum item for est1 and determine if there's a similar sum item in est2
				if (key == null)
					continue;
				int sID; string act;
				ItemComparison.SplitKey(key, out sID, out act);
				var si = (ISumItemDoc)null;
				if (est1.Get(sID, out si) && si != null && !string.IsNullOrEmpty(act))
					CompareSumItem1AgainstSumItems2(si, act, est1, est2, sumIDs2, bestMatches, highestConfidenceLevelsForSecondEst, modification, accumRemoveWithDMO && (cat == cat1 || cat == cat2) && act == "-");
			}
			catResult.SummaryItemResults = CreateSummaryItemResultsFromMatches(est1, est2, sumIDs1, sumIDs2, bestMatches, highestConfidenceLevelsForSecondEst);
		}

		private static void CompareSumItem1AgainstSumItems2(ISumItemDoc sumItem1, string act1, LaborMinimumVirtualizor est1, LaborMinimumVirtualizor est2,
			List<string> sumIDs2, ItemMatches bestMatches, ItemMatchConfidences highestConfidenceLevelsForSecondEst, bool modification, bool allowMatchWhenCatsDontMatch)
		{
			// Candidates are scored against the est2 keys still in sumIDs2, so a key already taken
			// at confidence 1 is never offered again.
			var matches2 = FindMatches(sumItem1, act1, est1, est2, sumIDs2, modification, allowMatchWhenCatsDontMatch);
			SetBestMatch(est1, est2, sumItem1, act1, sumIDs2, modification, matches2, bestMatches, highestConfidenceLevelsForSecondEst, allowMatchWhenCatsDontMatch);
		}

		private static ItemMatchConfidences FindMatches(ISumItemDoc sumItem1, string act1, LaborMinimumVirtualizor est1, LaborMinimumVirtualizor est2, List<string> sumIDs2, bool modification, bool allowMatchWhenCatsDontMatch)
		{
			var matches2 = new ItemMatchConfidences();
			foreach (string key in sumIDs2)
			{
				if (key == null)
					continue;
				int sID; string act;
				ItemComparison.SplitKey(key, out sID, out act);
				var si = (ISumItemDoc)null;
				if (!est2.Get(sID, out si) || si == null || string.IsNullOrEmpty(act)) continue;
				double confidence = CompareSumItems(sumItem1, si, act1, act, est1, est2, modification, allowMatchWhenCatsDontMatch && act == "-");
				// Zero or negative scores are not candidates. An exact score of 1 discards the
				// other candidates and stops the search.
				if (SysMath.CompareDoubles(confidence, 0) != 1) continue;
				if (SysMath.CompareDoubles(confidence, 1) == 0)
				{
					matches2.Clear();
					matches2.Add(key, 1.0);
					break;
				} //clear any previous matches because at this point it is definitely the best match
				matches2.Add(key, confidence);
			}
			return matches2;
		}

		private static double CompareSumItems(ISumItemDoc sumItem1, ISumItemDoc sumItem2, string act1, string act2, LaborMinimumVirtualizor est1, LaborMinimumVirtualizor est2, bool modification, bool allowMatchWhenCatsDontMatch)
		{
			int unusedQty;
			// Labor-minimum items only ever pair with labor-minimum items; a mismatch returns 0
			// before any weighting.
			bool isSumItem1RemoveOrMinimum = est1.IsSumItemLaborMinimum(sumItem1.ID, out unusedQty);
			if (isSumItem1RemoveOrMinimum != est2.IsSumItemLaborMinimum(sumItem2.ID, out unusedQty)) return 0;

			double catSim = ItemComparison.CompareCatCodes(est1.EstData, sumItem1.Cat, est2.EstData, sumItem2.Cat);
			// A category similarity of 0 always rules a pair out. A partial category match is
			// accepted only when cross-category matching is allowed.
			if (SysMath.IsZero(catSim) || (SysMath.CompareDoubles(catSim, 1) < 0 && !allowMatchWhenCatsDontMatch )) return 0;

			var confidence = new ConfidenceFactor();
			// In a modification, the same ID with an equivalent activity is taken as certain, and
			// nothing else is scored.
			if (modification)
			{
				double idSim = CompareIDs(sumItem1, sumItem2);
				if (SysMath.CompareDoubles(idSim, 1) == 0 && SysMath.CompareDoubles(CompareActivities(act1, act2), 1) == 0)
					return 1.0;
				confidence.AddWeightedValue(idSim, WEIGHT_ID);
			}
			confidence.AddWeightedValue(CompareUnitCodes(sumItem1, sumItem2), WEIGHT_UNIT_CODE_SUCCESS, WEIGHT_UNIT_CODE_FAIL);
			confidence.AddWeightedValue(CompareActivities(act1, act2), WEIGHT_ACT_SUCCESS, WEIGHT_ACT_FAIL);
			confidence.AddWeightedValue(catSim, WEIGHT_CAT_SUCCESS, WEIGHT_CAT_FAIL);
			// The last argument tells the sel comparison whether the categories match exactly.
			confidence.AddWeightedValue(ItemComparison.CompareSelCodes(sumItem1.Sel, sumItem2.Sel, isSumItem1RemoveOrMinimum, SysMath.CompareDoubles(catSim, 1) == 0), WEIGHT_SEL_SUCCESS, WEIGHT_SEL_FAIL);
			confidence.AddWeightedValue(CompareDescriptions(sumItem1, sumItem2), WEIGHT_DESC);
			confidence.AddWeightedValue(CompareQuantities(sumItem1, sumItem2, est1, est2), WEIGHT_QTY);
			confidence.AddWeightedValue(CompareUnitPrices(sumItem1, sumItem2, est1.EstData, est2.EstData, act1, act2), WEIGHT_UNIT_PRICE);

			return confidence.Value;
		}

		private static double CompareIDs(ISumItemDoc sumItem1, ISumItemDoc sumItem2)
		{
			if (sumItem1.ID != sumItem2.ID) return 0.0;
			return 1.0;
		}

		private static double CompareActivities(string act1, string act2)
		{
			// The activity comparison may not be symmetric, so both directions are tried and the
			// better score is used.
			double access1VsAccess2 = ItemComparison.CompareAct1AgainstAct2(act1, act2);
			double access2VsAccess1 = ItemComparison.CompareAct1AgainstAct2(act2, act1);
			return Math.Max(access1VsAccess2, access2VsAccess1);
		}

		private static double CompareDescriptions(ISumItemDoc sumItem1, ISumItemDoc sumItem2)
		{
			// Desc is read without a null check, so a summary item must always have a description.
			string desc1 = sumItem1.Desc.ToLower().Replace(" ", ""); //remove spaces so we don't drop confidence because someone typed in garbage with spaces everywhere
			string desc2 = sumItem2.Desc.ToLower(); desc2 = desc2.Replace(" ", "");
			if (!string.Equals(desc1, desc2)) return 0.0;
			return 1.0;
		}

		private static double CompareUnitCodes(ISumItemDoc sumItem1, ISumItemDoc sumItem2)
		{
			string unit1 = sumItem1.Unit;
			string unit2 = sumItem2.Unit;
			if (!string.Equals(unit1, unit2)) return 0.0;
			return 1.0;
		}

		private static double CompareUnitPrices(ISumItemDoc sumItem1, ISumItemDoc sumItem2, EstDataBase estData1, EstDataBase estData2, string act1, string act2)
		{
			double actUnitPrice1 = GetSumItemUnitPrice(estData1, sumItem1, act1);
			double actUnitPrice2 = GetSumItemUnitPrice(estData2, sumItem2, act2);
			return ItemComparison.CompareAmounts(actUnitPrice1, actUnitPrice2, ItemComparison.DoCreditComparison(sumItem1.IsCredit, sumItem2.IsCredit, actUnitPrice1, actUnitPrice2));
		}

		private static double GetSumItemUnitPrice(EstDataBase estData, ISumItemDoc sumItem, string act)
		{
			var sia = sumItem.SumActivities.Get(act);
			if (sia != null) return estData.SUM_GetActUnitPrice(sia, sumItem.IsCredit, sumItem);
			return 0.0;
		}

		private static double CompareQuantities(ISumItemDoc sumItem1, ISumItemDoc sumItem2, LaborMinimumVirtualizor est1, LaborMinimumVirtualizor est2)
		{
			double qty1 = est1.GetSumItemTotalQty(sumItem1.ID);
			double qty2 = est2.GetSumItemTotalQty(sumItem2.ID);
			return ItemComparison.CompareAmounts(qty1, qty2, false);
		}

		/// <summary>
		/// Gives key1 its best est2 key. If that key is already held by an est1 key with equal or
		/// higher confidence, the next candidate is tried. If key1 scores higher, it takes the key,
		/// and the old holder is rematched recursively against what remains.
		/// </summary>
		private static void SetBestMatch(LaborMinimumVirtualizor est1, LaborMinimumVirtualizor est2, ISumItemDoc sumItem1, string act1, List<string> sumIDs2, bool modification, ItemMatchConfidences matches2, ItemMatches bestMatches, ItemMatchConfidences highestConfidenceLevelsForSecondEst, bool allowMatchWhenCatsDontMatch)
		{
			string key1 = ItemComparison.BuildKey(sumItem1.ID, act1);
			while (key1 != null && (matches2.FindBestMatch(out string key2, out double confidence) && key2 != null))
			{ //go through all matches until we find a better match than this
				// A confidence-1 key is taken out of the pool, so the rematch of a displaced item
				// cannot claim it again.
				if (SysMath.CompareDoubles(confidence, 1.0) == 0) sumIDs2.Remove(key2); //these will stay consistent until we get a match with one of them
				if (highestConfidenceLevelsForSecondEst.TryGetValue(key2, out double otherConfidence))
				{ //if we already have a confidence level calculated for this key, and the one we're trying to put in is better, we must recheck the other sum items
					if (SysMath.CompareDoubles(otherConfidence, confidence) >= 0) //this one's confidence is higher than or equal to the confidence we're trying to add in, keep it and try the next one
					{
						matches2.Remove(key2); //The second item is still a better match, but if the item key isn't in the matches, then it won't be useful
						continue;
					}
					// else this one's confidence is lower, we should add in the new one and find a new match for the old sumItem1
					bool oldconfidence1MatchFound = bestMatches.FindEst1KeyfromEst2Key(key2, out string key1Old);
					bestMatches.Add(key1, key2);
					highestConfidenceLevelsForSecondEst[key2] = confidence;
					if (oldconfidence1MatchFound && key1Old != null)
					{
						bestMatches.Remove(key1Old);
						int sID; string act;
						ItemComparison.SplitKey(key1Old, out sID, out act);
						var si = (ISumItemDoc)null;
						if (est1.Get(sID, out si) && si != null && !string.IsNullOrEmpty(act))
							CompareSumItem1AgainstSumItems2(si, act, est1, est2, sumIDs2, bestMatches, highestConfidenceLevelsForSecondEst, modification, allowMatchWhenCatsDontMatch);
					}
				}
				else
				{ //we've found an item we haven't processed yet, so default set the confidence and bestMatch
					bestMatches.Add(key1, key2);
					highestConfidenceLevelsForSecondEst.Add(key2, confidence);
				}
				// At most one pairing is made for each call.
				break;
			}
		}

		/// <summary>
		/// Builds the report in est1 order. A matched est2 key is marked as processed so that the
		/// final pass does not also list it as added.
		/// </summary>
		private static SummaryItemComparisonResults CreateSummaryItemResultsFromMatches(LaborMinimumVirtualizor est1, LaborMinimumVirtualizor est2, List<string> sumIDs1, List<string> sumIDs2, ItemMatches matches, ItemMatchConfidences highestConfidenceLevelsForSecondEst)
		{
			var sumResults = new SummaryItemComparisonResults();
			var items2AlreadyProcessed = new HashSet<string>();
			var pepc1 = new ProjExtendedPriceCalculator(est1.EstData);
			var pepc2 = new ProjExtendedPriceCalculator(est2.EstData);
			foreach (string key1 in sumIDs1)
			{
				if (key1 == null)
					continue;
				if (matches.TryGetValue(key1, out string key2) && key2 != null)
				{
					bool hasKey2AMatch = highestConfidenceLevelsForSecondEst.TryGetValue(key2, out double confidenceForKey2Match);
					if (hasKey2AMatch && SysMath.CompareDoubles(DISCARD_MATCH_BELOW_CONFIDENCE, confidenceForKey2Match) == 1)
					{
						sumResults.Add(CreateNonMatchedSumItemResult(key1, true, est1, pepc1));    //this is actually no longer a match, simply create 2 non-matches instead
						continue;
					}
					int sID1, sID2; string act1, act2;
					ItemComparison.SplitKey(key1, out sID1, out act1);
					ItemComparison.SplitKey(key2, out sID2, out act2);
					// When an est2 "+" key is matched, its "-" half is listed right away as
					// unmatched, so it appears beside the pair rather than at the end.
					if (act2 == "+") //when matching remove/replace up to the R+#, we pair the D&# and R-# together side by side in the report as the R-#, so we must also remove the D&#
					{
						string sisrd2 = ItemComparison.BuildKey(sID2, "-"); //find the D&# to remove
						if (sisrd2 != null && !items2AlreadyProcessed.Contains(sisrd2)
							&& !matches.FindEst1KeyfromEst2Key(sisrd2, out string removeOwner) && sumIDs2.Contains(sisrd2)) // we haven't processed it yet, so set it as a non-match sum item result
						{
							sumResults.Add(CreateNonMatchedSumItemResult(sisrd2, false, est2, pepc2));
							items2AlreadyProcessed.Add(sisrd2);
						}
					}
					SummaryItemComparisonResult result = new SummaryItemComparisonResult { SumItemID1 = sID1, SumItemID2 = sID2 };
					var sumItem1 = (ISumItemDoc)null;
					var sumItem2 = (ISumItemDoc)null;
					est1.Get(sID1, out sumItem1);
					est2.Get(sID2, out sumItem2);
					if (sumItem1 != null && sumItem2 != null && !string.IsNullOrEmpty(act1) && !string.IsNullOrEmpty(act2))
						SetVariableDifferences(sumItem1, act1, sumItem2, act2, result, est1, est2);

					if (!string.IsNullOrEmpty(act1) && !string.IsNullOrEmpty(act2))
					{
						result.Act1 = act1;
						result.Act2 = act2;
						SetItemAmount(sumItem1, act1, est1, pepc1, result, true);
						SetItemAmount(sumItem2, act2, est2, pepc2, result, false);
					}
					sumResults.Add(result);
					items2AlreadyProcessed.Add(key2);
					// A matched "-" key brings along its "+" half as unmatched, unless some est1
					// key already matched that "+" key.
					if (act2 == "-")
					{  //we need to make sure we add the R+# activity here so it has a partner for sorting in the report, just like if you have a provisional scope that 
					   // has an R+# but no R-#.
						string sisrp2 = ItemComparison.BuildKey(sID2, "+"); //find the R+# to add
						if (sisrp2 != null && !items2AlreadyProcessed.Contains(sisrp2)
							&& !matches.FindEst1KeyfromEst2Key(sisrp2, out string item) && sumIDs2.Contains(sisrp2)) // we haven't processed it yet, so set it as a non - match sum item result
						{  //have to make sure there isn't another sumItem1 activity that matches with sisrp2, if there is, do not add.
							sumResults.Add(CreateNonMatchedSumItemResult(sisrp2, false, est2, pepc2));
							items2AlreadyProcessed.Add(sisrp2);
						}
					}
				}
				else
				{
					sumResults.Add(CreateNonMatchedSumItemResult(key1, true, est1, pepc1));
				}
			}
			// for items 2 that do not match items 1, simply create a non-match
			CreateSummaryItemResultsFromNonMatches(sumIDs2, items2AlreadyProcessed, est2, pepc2, false, ref sumResults);
			return sumResults;
		}

		private static void CreateSummaryItemResultsFromNonMatches(List<string> sumIDs, HashSet<string> items2AlreadyProcessed, LaborMinimumVirtualizor virtualizor, ProjExtendedPriceCalculator pepc, bool isFirstEstimate, ref SummaryItemComparisonResults sumResults)
		{
			foreach (string key in sumIDs)
			{
				if (key != null && !items2AlreadyProcessed.Contains(key))
					sumResults.Add(CreateNonMatchedSumItemResult(key, isFirstEstimate, virtualizor, pepc));
			}
		}

		/// <summary>
		/// Builds a one-sided result. Setting only one of the two IDs makes it Added or Removed,
		/// and all of its differ flags are set.
		/// </summary>
		private static SummaryItemComparisonResult CreateNonMatchedSumItemResult(string sumKey, bool isFirstEstimate, LaborMinimumVirtualizor virtualizor, ProjExtendedPriceCalculator pepc)
		{
			int sID;
			string act;
			ItemComparison.SplitKey(sumKey, out int result, out string value);
			sID = result;
			act = value;
			var snm = new SummaryItemComparisonResult();
			double laborHours = 0;
			bool hadItem = virtualizor.Get(sID, out ISumItemDoc si);
			if (hadItem && !string.IsNullOrEmpty(act))
			{
				SetItemAmount(si, act, virtualizor, pepc, snm, isFirstEstimate);
				if (si != null)
					laborHours = SysMath.Round(virtualizor.EstData.SUM_GetLaborHours(si, act, null, true, out int unusedCount), 2);
			}
			if (isFirstEstimate)
			{
				snm.SumItemID1 = sID;
				snm.Act1 = act;
				snm.Quantity1 = virtualizor.GetSumItemTotalQty(sID);
				snm.LaborHours1 = laborHours;
			}
			else
			{
				snm.SumItemID2 = sID;
				snm.Act2 = act;
				snm.Quantity2 = virtualizor.GetSumItemTotalQty(sID);
				snm.LaborHours2 = laborHours;
			}
			snm.UnitCodeDiffers = true;
			snm.SelDiffers = true;
			snm.UnitPriceDiffers = true;
			return snm;
		}

		private static void SetVariableDifferences(ISumItemDoc sumItem1, string act1, ISumItemDoc sumItem2, string act2, SummaryItemComparisonResult result, LaborMinimumVirtualizor est1, LaborMinimumVirtualizor est2)
		{
			// A similarity of 0 from the unit or description comparison means the value differs.
			result.UnitCodeDiffers = SysMath.CompareDoubles(CompareUnitCodes(sumItem1, sumItem2), 0.0) == 0;
			result.SelDiffers = sumItem1.Sel != sumItem2.Sel;
			result.DescDiffers = SysMath.CompareDoubles(CompareDescriptions(sumItem1, sumItem2), 0.0) == 0;
			double actUnitPrice1 = GetSumItemUnitPrice(est1.EstData, sumItem1, act1);
			double actUnitPrice2 = GetSumItemUnitPrice(est2.EstData, sumItem2, act2);
			result.UnitPriceDiffers = SysMath.CompareDoubles(actUnitPrice1, actUnitPrice2) != 0;
			result.Quantity1 = est1.GetSumItemTotalQty(sumItem1.ID);
			result.Quantity2 = est2.GetSumItemTotalQty(sumItem2.ID);
			int unusedCount;
			result.LaborHours1 = SysMath.Round(est1.EstData.SUM_GetLaborHours(sumItem1, act1, null, true, out unusedCount), 2);
			result.LaborHours2 = SysMath.Round(est2.EstData.SUM_GetLaborHours(sumItem2, act2, null, true, out unusedCount), 2);
		}

		private static void SetItemAmount(ISumItemDoc sumItem, string act, LaborMinimumVirtualizor virtualizor, ProjExtendedPriceCalculator pepc, SummaryItemComparisonResult result, bool isFirstEstimate)
		{
			if (sumItem != null)
			{
				// Totals are rounded to 2 decimals, so NetChange and the difference checks work on
				// cents.
				double total = SysMath.Round(virtualizor.SUM_GetExtendedPriceData(sumItem.ID, pepc, act, null, true).TotalPrice, 2);
				if (isFirstEstimate)
					result.Total1 = total;
				else
					result.Total2 = total;
			}
		}
	}
}
