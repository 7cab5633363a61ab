/*
 * Pairs up the line items of two estimates, one matched group at a time, and builds a comparison
 * result for each item with its amounts and the main reason its ACV differs. Each estimate is
 * wrapped in an EstCompareData that holds its virtualizor and its own price calculator. For each
 * group, the items of both sides are loaded into containers. Every first-estimate item is scored
 * against the second-estimate items with weighted confidence factors, and each second-estimate
 * item keeps only its best claimant. The containers are then reloaded and turned into matched,
 * removed (first side only) and added (second side only) results. Items are keyed by a string made
 * of the activity code followed by the item reference ID.
 */
using System;
using System.Linq;
using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using ItemType = Jalterel.Core.Project.TransferItemType;

namespace Ixrerio.Busi.ProjComparison
{
	/// <summary>
	/// Contains the methods used to compare item details in the Estimate Compare screen.
	/// </summary>
	public static class ItemComparison
	{
		/********************************
		 * Constants                    *
		 ********************************/
		private const double DISCARD_MATCH_BELOW_CONFIDENCE = 0.25; // used at the end of match-list generation to throw out poor matches

		// Activity codes (replace, remove, remove and replace) and the demolition trade, as the
		// line items and summary items store them.
		internal const string ACT_INSTALL_NEW = "+";
		internal const string ACT_REMOVE_OLD = "-";
		internal const string ACT_SHARED = "&";
		internal const string DMO_TRADE = "DMO";

		/// <summary>
		/// Weight of the item-ID factor. CompareItems adds it only when the Modification flag is
		/// set, and it is the largest weight in this class.
		/// </summary>
		private const double WEIGHT_ID = 107;

		/// <summary>
		/// Success and fail weights passed as a pair to ConfidenceFactor.AddWeightedValue for the
		/// unit-code comparison.
		/// </summary>
		private const double WEIGHT_UNIT_CODE_FAIL = 50;
		private const double WEIGHT_UNIT_CODE_SUCCESS = 10;

		/// <summary>
		/// Success and fail weights for the activity comparison, passed the same way as the
		/// unit-code pair.
		/// </summary>
		private const double WEIGHT_ACT_FAIL = 30;
		private const double WEIGHT_ACT_SUCCESS = 15;
		// == ACT ==
		private const double PROB_ACT_CODE_CONTAINS = 0.7;
		/// <summary>
		/// Returned by CompareAct1AgainstAct2 for the pair "R" and "+". CompareActivities tries
		/// both argument orders, so the order of the two codes does not matter.
		/// </summary>
		private const double PROB_ACT_CODE_R_VERSUS_PLUS = 0.4;

		/// <summary>
		/// Success and fail weights for the category comparison. The fail weight is the largest of
		/// the paired fail weights.
		/// </summary>
		private const double WEIGHT_CAT_FAIL = 65;
		private const double WEIGHT_CAT_SUCCESS = 30;
		/// <summary>
		/// Groups of category codes that count as partial matches. CompareCatCodes checks the
		/// groups in order and returns the confidence of the first group that holds both codes, so
		/// "APP" against "APM" scores 0.75.
		/// </summary>
		private static readonly PartialCatMatch[] _partialCatMatches =
			new[]
			{
				new PartialCatMatch
				{
					Cats = new[] { "APP", "APM" },
					Confidence = 0.75
				},
				new PartialCatMatch
				{
					Cats = new[] { "WDA", "WDV", "WDW" }, // paint
					Confidence = 0.5
				}
			};

		/// <summary>
		/// Success and fail weights for the selector comparison.
		/// </summary>
		private const double WEIGHT_SEL_FAIL = 30;
		private const double WEIGHT_SEL_SUCCESS = 15;

		/// <summary>
		/// Single weights for the calculation, quantity and unit-price factors, which CompareItems
		/// passes without a separate fail weight.
		/// </summary>
		private const double WEIGHT_CALC = 15;
		private const double WEIGHT_QTY = 12;
		private const double WEIGHT_UNIT_PRICE = 10;
		// == SELECTORS ==
		private const String SEL_CODE_SYMBOLS = "+-<>";
		/// <summary>
		/// Characters treated as digits. StripNumbersFromSelCode removes them, and
		/// StripCharsFromEndIfNotSymbolsOrNumbers refuses to drop them.
		/// </summary>
		private const String SEL_CODE_NUMBERS = "01234567890";
		/// <summary>
		/// ComparSelCodesOnFlags multiplies these factors together, one for each alteration it
		/// applies. Removing both symbols and numbers gives 0.85 × 0.8 = 0.68.
		/// </summary>
		private const double FACT_SEL_CODE_SYMBOLS_REMOVED = 0.85;
		private const double FACT_SEL_CODE_NUMBERS_REMOVED = 0.8;
		private const double FACT_SEL_CODE_LAST_CHAR_MISSING = 0.75;
		private const double FACT_SEL_CODE_LAST_CHAR_DIFF = 0.7;
		private const double FACT_SEL_CODE_LAST_TWO_CHARS_MISSING = 0.5;
		private const double FACT_SEL_CODE_LAST_TWO_CHARS_DIFF = 0.4;
		/// <summary>
		/// Bit flags combined into the alterTypes value. CompareSelCodes tries every value from 0
		/// to 62. The two "DIFF" bits are tested with else-if, and so are the two "MISSING" bits,
		/// so when both bits of a pair are set, only the single-character one takes effect.
		/// </summary>
		private const UInt32 FLAG_SEL_CODE_NO_ALTERATIONS = 0;
		private const UInt32 FLAG_SEL_CODE_SYMBOLS_REMOVED = 1;
		private const UInt32 FLAG_SEL_CODE_NUMBERS_REMOVED = 2;
		private const UInt32 FLAG_SEL_CODE_LAST_CHAR_DIFF = 4;
		private const UInt32 FLAG_SEL_CODE_LAST_TWO_CHARS_DIFF = 8;
		private const UInt32 FLAG_SEL_CODE_LAST_CHAR_MISSING = 16;
		private const UInt32 FLAG_SEL_CODE_LAST_TWO_CHARS_MISSING = 32;
		/// <summary>
		/// Upper bound for the alteration loop in CompareSelCodes. A new alteration flag would take
		/// this value.
		/// </summary>
		private const UInt32 FLAG_SEL_CODE_NEXT_BIT_TO_USE = 64;

		/********************************
		 * Comparison methods           *
		 ********************************/
		public static void CompareItemsInAllRooms([NotNull] EstimateComparisonResults results, [NotNull] LaborMinimumVirtualizor est1, [NotNull] LaborMinimumVirtualizor est2, EstimateComparisonFlags flags)
		{
			// Each side gets its own price calculator, built once per call and shared by all
			// groups.
			EstCompareData ecd1 = new EstCompareData(est1, new ProjExtendedPriceCalculator(est1.EstData));
			EstCompareData ecd2 = new EstCompareData(est2, new ProjExtendedPriceCalculator(est2.EstData));
			// Groups arrive already paired through GroupIDs1 and GroupIDs2. This method only fills
			// each group's ItemResults, and null entries are skipped.
			foreach (GroupingComparisonResult grpResult in results.Groups)
			{
				if (grpResult != null)
				{
					CompareItemsInGroupSet(grpResult, ecd1, ecd2, flags, ref results);
				}
			}
		}

		/// <summary>
		/// Recomputes amounts and ACV reasons for the ItemResults already present, without matching
		/// again. Each item is looked up in its estimate by the stored ID and activity.
		/// </summary>
		public static void RegenerateItemAmounts([NotNull] EstimateComparisonResults results, [NotNull] LaborMinimumVirtualizor est1, [NotNull] LaborMinimumVirtualizor est2)
		{
			EstCompareData ecd1 = new EstCompareData(est1, new ProjExtendedPriceCalculator(est1.EstData));
			EstCompareData ecd2 = new EstCompareData(est2, new ProjExtendedPriceCalculator(est2.EstData));
			foreach (GroupingComparisonResult grpResult in results.Groups)
			{
				if (grpResult == null)
				{
					continue;
				}
                foreach (ItemComparisonResult itemResult in grpResult.ItemResults)
				{
					// The amounts are reset first because the Fill calls below write only the side
					// whose ID is non-zero.
					itemResult.ResetAmounts();
					TransferItemDoc item1 = null, item2 = null;
					// An ID of 0 marks a side with no item. CreateAddedItemResult and
					// CreateRemovedItemResult each set only one side's ID.
					if (itemResult.ItemID1 != 0)
					{
						est1.GetTransferItem(itemResult.ItemID1, itemResult.ItemAct1, out item1);
						FillEstimate1Amts(ecd1, item1, itemResult);
					}
					if (itemResult.ItemID2 != 0)
					{
						est2.GetTransferItem(itemResult.ItemID2, itemResult.ItemAct2, out item2);
						FillEstimate2Amts(ecd2, item2, itemResult);
					}
					FillOverandUnderwrites(itemResult);
					// A null item1 or item2 makes FillACVDiffReason record ItemAdded or
					// ItemRemoved instead of analysing a difference.
					FillACVDiffReason(itemResult, ecd1, ecd2, item1, item2);
				}
			}
		}

		/// <summary>
		/// Matches one group in two passes. The first pass scores every first-estimate item and
		/// records the best pairs. The second pass builds results from freshly loaded containers.
		/// </summary>
		private static void CompareItemsInGroupSet([NotNull] GroupingComparisonResult grpResult, [NotNull] EstCompareData ecd1, [NotNull] EstCompareData ecd2, EstimateComparisonFlags flags, [NotNull] ref EstimateComparisonResults estResults)
		{
			// matches maps a first-estimate key to a second-estimate key.
			// highestConfidenceLevelsForSecondEst maps each second-estimate key to the best
			// confidence claimed for it so far.
			var matches = new ItemMatches();
			var highestConfidenceLevelsForSecondEst = new ItemMatchConfidences();
			TransferContainerDoc tc1 = GetItemsInRooms(ecd1.Virtualizor, grpResult.GroupIDs1);
			TransferContainerDoc tc2 = GetItemsInRooms(ecd2.Virtualizor, grpResult.GroupIDs2);
			// find matches for each item
			TransferItemsDoc items1 = tc1.Items;
			TransferItemDoc item1;
			// The walk stops at the first entry that comes back null.
			if (items1.GetFirstEntry(out item1) && item1 != null)
			{
				do
				{
					CompareItemAgainstFullSet(tc1, item1, tc2, flags, matches, highestConfidenceLevelsForSecondEst);
				} while (items1.GetNextEntry(ref item1) && item1 != null);
			}

			// do it again to pick up all the matches (this time, they'll all be filtered now that we know which are
			// the best matches)
			// refresh containers?  not sure why we need to reload them...
			tc1 = GetItemsInRooms(ecd1.Virtualizor, grpResult.GroupIDs1);
			// A reload is needed because SetBestMatch removes every full-confidence
			// second-estimate item from tc2 during matching. CreateItemResultsFromMatches looks
			// matched items up in tc2 and then lists all unused ones as added, so it needs the
			// complete set.
			tc2 = GetItemsInRooms(ecd2.Virtualizor, grpResult.GroupIDs2);
			grpResult.ItemResults = CreateItemResultsFromMatches(ecd1, tc1, ecd2, tc2, matches, highestConfidenceLevelsForSecondEst, ref estResults);
		}

		/// <summary>
		/// Collects the line items of every listed group into one new container. A group that the
		/// virtualizor cannot find adds nothing.
		/// </summary>
		[NotNull]
        private static TransferContainerDoc GetItemsInRooms([NotNull] LaborMinimumVirtualizor virtualizor, [NotNull] IDRefList grpIDs)
		{
            var tc = new TransferContainerDoc();
			// d holds the count so that it is read only once.
			for (int d = grpIDs.Count, p = 0; p < d; p++)
			{
				int grpID = grpIDs[p];
                GetItemsInRoom(virtualizor, grpID, tc);
			}
			return tc;
		}

		private static void GetItemsInRoom([NotNull] LaborMinimumVirtualizor virtualizor, int grpId, [NotNull] TransferContainerDoc tc)
		{
			GroupingDoc grpDoc;
			if (!virtualizor.Get(grpId, out grpDoc))
			{
				return;
			}

			// Items with zero quantity are kept, so an item zeroed out on one side can still be
			// paired with its counterpart.
			const bool INCLUDE_ITEMS_WITH_ZERO_QTY = true;
			virtualizor.AddLineItemsToContainer(grpDoc, tc, true, true, false,
				INCLUDE_ITEMS_WITH_ZERO_QTY);
		}

		/// <summary>
		/// Scores item1 against the items still in tc2 and records its best acceptable match.
		/// SetBestMatch calls it again for an item that has lost its match.
		/// </summary>
		private static void CompareItemAgainstFullSet([NotNull] TransferContainerDoc tc1, [NotNull] TransferItemDoc item1, [NotNull] TransferContainerDoc tc2, EstimateComparisonFlags flags, [NotNull] ItemMatches bestMatches, [NotNull] ItemMatchConfidences highestConfidenceLevelsForSecondEst)
		{
			ItemMatchConfidences matches2 = FindMatches(item1, tc2, flags);
			SetBestMatch(tc1, item1, tc2, flags, matches2, bestMatches, highestConfidenceLevelsForSecondEst);
		}

		/// <summary>
		/// Results follow the order of the first estimate's items, each either matched or removed.
		/// An unclaimed "-" or "+" partner of a matched second-estimate item is added next to the
		/// match. Every second-estimate item not used by then is appended as added.
		/// </summary>
		[NotNull]
		private static ItemComparisonResults CreateItemResultsFromMatches([NotNull] EstCompareData ecd1, [NotNull] TransferContainerDoc tc1, [NotNull] EstCompareData ecd2, [NotNull] TransferContainerDoc tc2, [NotNull] ItemMatches matches, [NotNull] ItemMatchConfidences highestConfidenceLevelsForSecondEst, [NotNull] ref EstimateComparisonResults estResults)
		{
			var itemResults = new ItemComparisonResults();
			// Holds the second-estimate keys already placed in a result, so no second-estimate
			// item appears twice.
			var usedEst2Items = new SysDictionary<String>();
			TransferItemDoc item1;
			double confidence = 0;
			if (tc1.Items.GetFirstEntry(out item1))
			{
				do
				{
					String key1 = BuildKey(item1.RefItemID, item1.Act);
					if (key1 != null)
					{
						String key2;
						if (matches.TryGetValue(key1, out key2) && key2 != null)
						{
							// A pair whose recorded confidence is below 0.25 (for example 0.2) is
							// dropped. The first-estimate item becomes a removed result. Its
							// partner is not marked as used, so the final loop lists it as added.
							if (highestConfidenceLevelsForSecondEst.TryGetValue(key2, out confidence) && SysMath.CompareDoubles(confidence, DISCARD_MATCH_BELOW_CONFIDENCE) < 0)
							{
								itemResults.Add(CreateRemovedItemResult(item1, estResults, ecd1, ecd2));
								continue;
							}
							int itemID2;
							String act2;
							SplitKey(key2, out itemID2, out act2);

							// see if there's an unused remains-item on est2 that we can match this to add'l-item with
							if (act2 == "+")
							{
								// The match went to the "+" half of a second-estimate item. If the
								// "-" item with the same ID is neither used nor claimed by any
								// first-estimate item, it is emitted as added just before the
								// match. For example, with "+42" matched and "-42" unclaimed,
								// "-42" is placed first.
								String key1a = BuildKey(itemID2, "-");
								String key1aOwner;
								TransferItemDoc t1remains;
								if (key1a != null && !usedEst2Items.Contains(key1a)
									&& !matches.FindEst1KeyfromEst2Key(key1a, out key1aOwner)
									&& tc2.Items.GetByItemRefIDAndAct(itemID2, "-", out t1remains)
									&& t1remains != null)
								{
									itemResults.Add(CreateAddedItemResult(t1remains, estResults, ecd1, ecd2));
									usedEst2Items.Add(key1a);
								}
							}

							// CreateItemResult finds the second-estimate item by ID and activity
							// in the reloaded tc2.
							itemResults.Add(CreateItemResult(ecd1, item1, ecd2, tc2, itemID2, act2, confidence,
															 ref estResults));
							// The key is marked as used so the final loop does not list this item
							// again as added.
							usedEst2Items.Add(key2);

							// see if there's an unused add'l-item on est2 that we can match this to remains-item with
							if (act2 == "-")
							{
								// This mirrors the "+" case above. An unclaimed "+" partner of a
								// matched "-" item is emitted as added after the match.
								String key2a = BuildKey(itemID2, "+");
								String key1a;
								TransferItemDoc t1add;
								if (key2a != null && !usedEst2Items.Contains(key2a)
									&& !matches.FindEst1KeyfromEst2Key(key2a, out key1a)
									&& tc2.Items.GetByItemRefIDAndAct(itemID2, "+", out t1add)
									&& t1add != null)
								{
									itemResults.Add(CreateAddedItemResult(t1add, estResults, ecd1, ecd2));
									usedEst2Items.Add(key2a);
								}
							}
						}
						else
						{
							itemResults.Add(CreateRemovedItemResult(item1, estResults, ecd1, ecd2));
						}
					}
				} while (tc1.Items.GetNextEntry(ref item1));
			}

			TransferItemDoc item2;
			// Every second-estimate item not yet used is added here, including the partners of
			// pairs discarded for low confidence.
			if (tc2.Items.GetFirstEntry(out item2))
			{
				do
				{
					String key2 = BuildKey(item2.RefItemID, item2.Act);
					if (key2 != null && !usedEst2Items.Contains(key2))
					{
						itemResults.Add(CreateAddedItemResult(item2, estResults, ecd1, ecd2));
					}
				} while (tc2.Items.GetNextEntry(ref item2));
			}
			return itemResults;
		}

		/// <summary>
		/// A second-estimate-only result. For line items, every difference flag is set and only the
		/// second-estimate amounts are filled. Notes, images and other non-item types carry only
		/// their ID, activity and coverage index.
		/// </summary>
		[NotNull]
		private static ItemComparisonResult CreateAddedItemResult([NotNull] TransferItemDoc item2, [NotNull] EstimateComparisonResults estResults, [NotNull] EstCompareData ecd1, [NotNull] EstCompareData ecd2)
		{
			var rslt = new ItemComparisonResult
			{
				ItemID2 = item2.RefItemID,
				ItemAct2 = item2.Act
			};
			int covIdx;
			// Maps the item's coverage ID to the coverage column index that the amount setters
			// use.
			estResults.GetCoverageIndexFromID(item2.KnownCoverageID, isEst1: false, coverageIdx: out covIdx);
			rslt.ItemCovIndex2 = covIdx;
			if (item2.Type == ItemType.Item)
			{
				rslt.SetAllDifferencesTrue();
				FillEstimate2Amts(ecd2, item2, rslt);
				FillOverandUnderwrites(rslt);
				FillACVDiffReason(rslt, ecd1, ecd2, null, item2);
			}
			return rslt;
		}

		/// <summary>
		/// A first-estimate-only result, built the same way as CreateAddedItemResult but filling
		/// the first-estimate side.
		/// </summary>
		[NotNull]
		private static ItemComparisonResult CreateRemovedItemResult([NotNull] TransferItemDoc item1, [NotNull] EstimateComparisonResults estResults, [NotNull] EstCompareData ecd1, [NotNull] EstCompareData ecd2)
		{
			var rslt = new ItemComparisonResult
			{
				ItemID1 = item1.RefItemID,
				ItemAct1 = item1.Act
			};
			int covIdx;
			estResults.GetCoverageIndexFromID(item1.KnownCoverageID, isEst1: true, coverageIdx: out covIdx);
			rslt.ItemCovIndex1 = covIdx;
			if (item1.Type == ItemType.Item)
			{
				rslt.SetAllDifferencesTrue();
				FillEstimate1Amts(ecd1, item1, rslt);
				FillOverandUnderwrites(rslt);
				FillACVDiffReason(rslt, ecd1, ecd2, item1, null);
			}
			return rslt;
		}

		/// <summary>
		/// Prices the item with that estimate's calculator, using the item's own activity. The item
		/// part and the recoverable-depreciation part are then each rounded when present.
		/// </summary>
		internal static ProjExtendedPriceData CreateExtendedPriceDataFromItem([NotNull] EstCompareData ecd, [NotNull] TransferItemDoc trItem)
		{
			String errMsg;
			var epd = new ProjExtendedPriceData();
			epd.GetFromTransferItem(ecd.Epc, trItem, trItem.Act, out errMsg);
			// we round 'cause the epc doesn't always
			ExtendedPriceData epdItem = epd.GetItem();
			if (epdItem != null)
			{
				epdItem.Round();
			}
			ExtendedPriceData epdRd = epd.GetRecDeprec();
			if (epdRd != null)
			{
				epdRd.Round();
			}
			return epd;
		}

		/// <summary>
		/// ACV is the RCV subtotal minus the base price of the recoverable depreciation, which
		/// counts as 0 when there is none. For example, an RCV of 120 and depreciation of 20 give
		/// 100.
		/// </summary>
		private static double GetACVFromItem([NotNull] EstCompareData ecd, [NotNull] TransferItemDoc trItem)
		{
			ProjExtendedPriceData epd = CreateExtendedPriceDataFromItem(ecd, trItem);
			double rcvSubTotal = epd.GetRcvSubtotal();
			ExtendedPriceData epdRd = epd.GetRecDeprec();
			double deprecTotal = epdRd != null ? epdRd.BasePrice : 0;
			return rcvSubTotal - deprecTotal;
		}

		/// <summary>
		/// Prices the item as if it had qty. The quantity is changed on the shared item in place
		/// and then set back to the value it had before.
		/// </summary>
		private static double GetACVFromItemWithQty([NotNull] EstCompareData ecd, [NotNull] TransferItemDoc trItem, double qty)
		{
            double oldQty = trItem.Qty;
            trItem.Qty = qty;
            double newAcv = GetACVFromItem(ecd, trItem);
            trItem.Qty = oldQty;
            return newAcv;
        }

        /// <summary>
        /// Indicates how much the newQty would change the ACV of the original item.
        /// </summary>
        private static double ACVDiffFromChangedQty([NotNull] EstCompareData ecd, [NotNull] TransferItemDoc trItem, double newQty, double prevACV)
        {
            // The absolute change, so the direction is lost. A previous ACV of 200 and a new ACV
            // of 150 give 50.
            double newAcv = GetACVFromItemWithQty(ecd, trItem, newQty);
            return Math.Abs(prevACV - newAcv);
        }

		/// <summary>
		/// Builds a matched result. The second-estimate item comes from tc2 by ID and activity.
		/// </summary>
		private static ItemComparisonResult CreateItemResult([NotNull] EstCompareData ecd1, [NotNull] TransferItemDoc trItem1, [NotNull] EstCompareData ecd2, [NotNull] TransferContainerDoc tc2, int itemID2, String act2, double confidence, [NotNull] ref EstimateComparisonResults estResults)
		{
			TransferItemDoc trItem2;
			tc2.Items.GetByItemRefIDAndAct(itemID2, act2, out trItem2);
            var rslt = new ItemComparisonResult
            {
                ItemID1 = trItem1.RefItemID,
                ItemAct1 = trItem1.Act,
                ItemID2 = itemID2,
                ItemAct2 = act2,
                Confidence = confidence,
            };

            int covIdx;
            // If the coverage lookup fails, the index keeps the value the new result already had.
            rslt.ItemCovIndex1 = estResults.GetCoverageIndexFromID(trItem1.KnownCoverageID, isEst1: true, coverageIdx: out covIdx) ? covIdx : rslt.ItemCovIndex1;
            rslt.ItemCovIndex2 = estResults.GetCoverageIndexFromID(trItem2.KnownCoverageID, isEst1: false, coverageIdx: out covIdx) ? covIdx : rslt.ItemCovIndex2;
			// Checking trItem1's type is enough, because CompareItems gives no confidence to pairs
			// of different types, so matched items share a type.
			if (trItem1.Type == ItemType.Item)
			{
				rslt.CategoryDifferent = trItem1.Cat != trItem2.Cat;
				rslt.SelectorDifferent = trItem1.Sel != trItem2.Sel;
				rslt.ActivityDifferent = trItem1.Act != trItem2.Act;
				rslt.DescriptionDifferent = trItem1.Desc != trItem2.Desc;
				rslt.CalcDifferent = trItem1.Calc != trItem2.Calc;
				rslt.QtyDifferent = SysMath.CompareDoubles(trItem1.Qty, trItem2.Qty) != 0;
				rslt.UnitCodeDifferent = trItem1.Unit != trItem2.Unit;
				// Unit prices are compared at 2 decimals, so differences beyond the second decimal
				// do not set this flag.
				rslt.UnitPriceDifferent = SysMath.CompareDoubles(trItem1.GetUnitPrice(trItem1.Act, 2), trItem2.GetUnitPrice(act2, 2)) != 0;
				rslt.ApplyAddonsDifferent = trItem1.OPable != trItem2.OPable;
				rslt.TaxableDifferent = trItem1.Taxable != trItem2.Taxable;

				// This is the same fill order as the added and removed paths: amounts for both
				// sides, then over/underwrites, then the ACV reason. The reason step reads EPC1
				// and EPC2, which the amount fills store.
				FillEstimate1Amts(ecd1, trItem1, rslt);
				FillEstimate2Amts(ecd2, trItem2, rslt);
				FillOverandUnderwrites(rslt);
				FillACVDiffReason(rslt, ecd1, ecd2, trItem1, trItem2);
			}
			return rslt;
		}

		/// <summary>
		/// When both items exist and their ACVs differ, three analyses add flags to AcvDiffReasons
		/// and each returns a dollar share. The default reason is the largest share. Each test
		/// needs a strictly larger share, so a tie goes to the reason checked first, in the order
		/// item code, unit price, calculation, measurements, depreciation. For example, shares of
		/// 0, 12, 12, 5 and 3 give UnitPrice. When the ACVs are equal, nothing is set.
		/// </summary>
		private static void FillACVDiffReason([NotNull] ItemComparisonResult result, [NotNull] EstCompareData ecd1, [NotNull] EstCompareData ecd2, [CanBeNull] TransferItemDoc trItem1, [CanBeNull] TransferItemDoc trItem2)
		{
			if (trItem1 == null)
			{
				result.AcvDiffDefaultReason = ItemACVDiffReasons.ItemAdded;
				result.AcvDiffReasons = ItemACVDiffReasons.ItemAdded;
			}
			else if (trItem2 == null)
			{
				result.AcvDiffDefaultReason = ItemACVDiffReasons.ItemRemoved;
				result.AcvDiffReasons = ItemACVDiffReasons.ItemRemoved;
				if (!String.IsNullOrEmpty(trItem1.Cat))
				{
					result.Category = trItem1.Cat;
				}
			}
			else if (SysMath.CompareDoubles(result.ACV1, result.ACV2) != 0)
			{
				double diffDueToItemCode, diffDueToUnitPrice;
				SetItemResultForUnitPriceDiff(result, trItem1, trItem2, out diffDueToItemCode, out diffDueToUnitPrice);

                double diffDueToCalculation, diffDueToMeasurements;
                SetItemResultForQtyDiff(ecd2, result, trItem1, trItem2, out diffDueToCalculation, out diffDueToMeasurements);

				double diffDueToDeprec;
				SetItemResultForDeprecDiff(ecd1, ecd2, result, trItem1, trItem2, out diffDueToDeprec);

				// -------- Figure out what the most important thing that changed about the item was
				ItemACVDiffReasons acvDiffReason = ItemACVDiffReasons.None;
				// This tracks the largest share so far and starts at 0, so a reason is chosen only
				// for a positive share. If every share is zero, the reason stays None.
				double extPriceDiff = 0;
				if (SysMath.CompareDoubles(diffDueToItemCode, extPriceDiff) > 0)
				{
					acvDiffReason = ItemACVDiffReasons.ItemCode;
					extPriceDiff = diffDueToItemCode;
				}
				if (SysMath.CompareDoubles(diffDueToUnitPrice, extPriceDiff) > 0)
				{
					acvDiffReason = ItemACVDiffReasons.UnitPrice;
					extPriceDiff = diffDueToUnitPrice;
				}
                if (SysMath.CompareDoubles(diffDueToCalculation, extPriceDiff) > 0)
                {
                    acvDiffReason = ItemACVDiffReasons.Calculation;
                    extPriceDiff = diffDueToCalculation;
                }
                if (SysMath.CompareDoubles(diffDueToMeasurements, extPriceDiff) > 0)
                {
                    acvDiffReason = ItemACVDiffReasons.Measurements;
                    extPriceDiff = diffDueToMeasurements;
                }
				if (SysMath.CompareDoubles(diffDueToDeprec, extPriceDiff) > 0)
				{
					acvDiffReason = ItemACVDiffReasons.Depreciation;
				}
				result.AcvDiffDefaultReason = acvDiffReason;
			}
		}

		/// <summary>
		/// When the item's unit price comes with a non-empty price note, this side's amounts are
		/// cleared and true is returned, so the caller skips the normal amount fill.
		/// </summary>
		private static bool FillPriceNoteItemAmts([NotNull] TransferItemDoc trItem, [NotNull] ItemComparisonResult result, bool fillAmount1, int numDecPlaces)
		{
			String priceNote;
			trItem.GetUnitPrice(trItem.Act, out priceNote, numDecPlaces);
			if (priceNote.Length > 0)
			{
				if (fillAmount1)
				{
					result.BaseAmounts.Amounts1.ClearAmounts();
					result.SalesTaxes.Amounts1.ClearAmounts();
					result.Addons1.Amounts1.ClearAmounts();
					result.Addons2.Amounts1.ClearAmounts();
				}
				else
				{
					result.BaseAmounts.Amounts2.ClearAmounts();
                    result.SalesTaxes.Amounts2.ClearAmounts();
					result.Addons1.Amounts2.ClearAmounts();
					result.Addons2.Amounts2.ClearAmounts();
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// The calculator and price data are stored on the result before anything else, because
		/// SetItemResultForUnitPriceDiff later reads EPC1 for the number of unit-price decimal
		/// places.
		/// </summary>
		private static void FillEstimate1Amts([NotNull] EstCompareData ecd, [NotNull] TransferItemDoc trItem, [NotNull] ItemComparisonResult result)
		{
			ProjExtendedPriceData epd = CreateExtendedPriceDataFromItem(ecd, trItem);
			result.EPC1 = ecd.Epc;
			result.EPD1 = epd;
			if (FillPriceNoteItemAmts(trItem, result, true, result.EPC1.NumUnitPriceDecPlaces))
			{
				return;
			}
			FillEstimateAmts(result.ItemCovIndex1, epd, result.BaseAmounts.Amounts1, result.SalesTaxes.Amounts1, result.Addons1.Amounts1, result.Addons2.Amounts1);
		}

		/// <summary>
		/// This is the second-estimate counterpart and stores EPC2 for the same reason.
		/// </summary>
		private static void FillEstimate2Amts([NotNull] EstCompareData ecd, [NotNull] TransferItemDoc trItem, [NotNull] ItemComparisonResult result)
		{
			ProjExtendedPriceData epd = CreateExtendedPriceDataFromItem(ecd, trItem);
			result.EPC2 = ecd.Epc;
			result.EPD2 = epd;
			if (FillPriceNoteItemAmts(trItem, result, false, result.EPC2.NumUnitPriceDecPlaces))
			{
				return;
			}
			FillEstimateAmts(result.ItemCovIndex2, epd, result.BaseAmounts.Amounts2, result.SalesTaxes.Amounts2, result.Addons1.Amounts2, result.Addons2.Amounts2);
		}

        /// <summary>
        /// Fills four amount sets (base, sales tax, addons 1, addons 2) under the coverage column.
        /// Each set gets an RCV, a recoverable depreciation and an ACV. A missing item part or
        /// depreciation part is replaced by a new ExtendedPriceData.
        /// </summary>
        private static void FillEstimateAmts(int covIdx, [NotNull] ProjExtendedPriceData epd, [NotNull] ItemComparisonAmounts baseAmts, [NotNull] ItemComparisonAmounts taxAmts, [NotNull] ItemComparisonAmounts addons1Amts, [NotNull] ItemComparisonAmounts addons2Amts)
		{
            ExtendedPriceData itemAmts = epd.GetItem() ?? new ExtendedPriceData();
            ExtendedPriceData depAmts = epd.GetRecDeprec() ?? new ExtendedPriceData();

			double rcv = itemAmts.BasePrice;
			baseAmts.SetRcv(covIdx, rcv);
			double rd = depAmts.BasePrice;
			baseAmts.SetRecDeprec(covIdx, rd);
			baseAmts.SetAcv(covIdx, Calculate.Acv(rcv, rd, null));

			rcv = itemAmts.GetTax();
			taxAmts.SetRcv(covIdx, rcv);
			rd = depAmts.GetTax();
			taxAmts.SetRecDeprec(covIdx, rd);
			taxAmts.SetAcv(covIdx, Calculate.Acv(rcv, rd, null));

			rcv = itemAmts.GetAddons1Total();
			addons1Amts.SetRcv(covIdx, rcv);
			rd = depAmts.GetAddons1Total();
			addons1Amts.SetRecDeprec(covIdx, rd);
			addons1Amts.SetAcv(covIdx, Calculate.Acv(rcv, rd, null));

			rcv = itemAmts.GetAddons2Total();
			addons2Amts.SetRcv(covIdx, rcv);
			rd = depAmts.GetAddons2Total();
			addons2Amts.SetRecDeprec(covIdx, rd);
			addons2Amts.SetAcv(covIdx, Calculate.Acv(rcv, rd, null));
		}

		/// <summary>
		/// Derives over/underwrites in each of the four amount sets from the values both sides have
		/// filled in.
		/// </summary>
		private static void FillOverandUnderwrites([NotNull] ItemComparisonResult result)
		{
			result.BaseAmounts.CreateOverAndUnderwrites();
			result.SalesTaxes.CreateOverAndUnderwrites();
			result.Addons1.CreateOverAndUnderwrites();
			result.Addons2.CreateOverAndUnderwrites();
		}

		/// <summary>
		/// A difference only in unit price goes to UnitPrice. If category, selector or activity
		/// also differ, the ItemCode flag is set and the share goes to item code. The UnitPrice
		/// flag is added too when either price was modified. Worked example: prices 10 and 12 with
		/// an ACV2 of 240 give a ratio of 1.2, a scaled value of 288 and a share of 48.
		/// </summary>
		private static void SetItemResultForUnitPriceDiff([NotNull] ItemComparisonResult result, [NotNull] TransferItemDoc trItem1, [NotNull] TransferItemDoc trItem2, out double diffDueToItemCode, out double diffDueToUnitPrice)
		{
			// was the extended price different due to a change in unit price?
			diffDueToItemCode = 0;
			diffDueToUnitPrice = 0;

			// Each side's price uses its own calculator's decimal places, so FillEstimate1Amts and
			// FillEstimate2Amts must run first.
			double unitPrice1 = trItem1.GetUnitPrice(trItem1.Act, result.EPC1.NumUnitPriceDecPlaces);
			double unitPrice2 = trItem2.GetUnitPrice(trItem2.Act, result.EPC2.NumUnitPriceDecPlaces);
			if (SysMath.CompareDoubles(unitPrice1, unitPrice2) == 0)
			{
				return;
			}

			double extPriceDiff;
			// When one side's price is zero, the whole ACV of the other side counts as the share.
			if (SysMath.CompareDoubles(unitPrice1, 0) == 0)
			{
				extPriceDiff = result.ACV2;
			}
			else if (SysMath.CompareDoubles(unitPrice2, 0) == 0)
			{
				extPriceDiff = result.ACV1;
			}
			else
			{
				double priceRatio = unitPrice2 / unitPrice1;
				double extPrice1 = SysMath.Round(result.ACV2 * priceRatio, result.EPC1.NumUnitPriceDecPlaces);
				extPriceDiff = Math.Abs(result.ACV2 - extPrice1);
				// NOTE: it'd be best to do the math backwards from acv2 since that's what is in the report,
                // but this is fine, since we are only using it for discovery of differences
			}

			if (!result.CategoryDifferent && !result.SelectorDifferent && !result.ActivityDifferent)
			{
				result.AcvDiffReasons |= ItemACVDiffReasons.UnitPrice;
				diffDueToUnitPrice = extPriceDiff;
				return;
			}

			result.AcvDiffReasons |= ItemACVDiffReasons.ItemCode;

			if (!trItem1.UnitPriceModified && !trItem2.UnitPriceModified)
			{
				// neither of them were stated, so it's really a itemcode diff
				diffDueToItemCode = extPriceDiff;
				return;
			}

			// Both flags are set, but the share still goes to item code.
			result.AcvDiffReasons |= ItemACVDiffReasons.UnitPrice;
			diffDueToItemCode = extPriceDiff;
		}

		/// <summary>
		/// Runs only when the quantities differ. The share is the ACV change item2 would show at
		/// item1's quantity, priced by the second estimate. With equal calculations the share goes
		/// to measurements. Otherwise item1's calculation is evaluated for item2, and the share is
		/// split when the result differs from item1's quantity. For example, a share of 100 with an
		/// evaluated-quantity change of 30 gives 30 to calculation and 70 to measurements.
		/// </summary>
		private static void SetItemResultForQtyDiff([NotNull] EstCompareData ecd2, [NotNull] ItemComparisonResult result, [NotNull] TransferItemDoc trItem1, [NotNull] TransferItemDoc trItem2, out double diffDueToCalculation, out double diffDueToMeasurements)
		{
            // was the extended price different due to a change in the qty (i.e. calculation, measurements)?
			diffDueToCalculation = 0;
			diffDueToMeasurements = 0;
            if (SysMath.CompareDoubles(trItem1.Qty, trItem2.Qty) != 0)
            {
                double extPriceDiff = ACVDiffFromChangedQty(ecd2, trItem2, trItem1.Qty, result.ACV2);
                if (SysMath.CompareDoubles(CompareCalcs(trItem1, trItem2), ConfidenceFactor.FULL_PROBABILITY) == 0)
                {
                    result.AcvDiffReasons |= ItemACVDiffReasons.Measurements;
                    diffDueToMeasurements = extPriceDiff;
                    return;
                }

                result.AcvDiffReasons |= ItemACVDiffReasons.Calculation;

                double est2Meas; // estimate 2's qty.  bleh.
                bool qtyOverridden;
                string errorMsg;
                // The calculation being evaluated is item1's, but in the second estimate's
                // context, using item2's group and item ID.
                if (ecd2.EstData.EvaluateCalculationAndFormula(null, trItem2, trItem1.Calc, trItem2.RefGrpID,
                                                               trItem2.RefItemID, out est2Meas, out qtyOverridden, true,
                                                               false, out errorMsg, true))
                {
                    if (SysMath.CompareDoubles(trItem1.Qty, est2Meas) != 0)
                    {
                        result.AcvDiffReasons |= ItemACVDiffReasons.Measurements;
                        double apparentQtyResultsExtPrice = ACVDiffFromChangedQty(ecd2, trItem2, est2Meas, result.ACV2); // how much would item2's calc change the item2's qty?
                        diffDueToCalculation = apparentQtyResultsExtPrice; 
                        diffDueToMeasurements = extPriceDiff - apparentQtyResultsExtPrice;
                    }
                    else
                    {
                        // qtys matched, but the calcs didn't
                        diffDueToCalculation = extPriceDiff;
                    }
                }
                else
                {
                    // couldn't evaluate the estimate2's calc.
                    result.AcvDiffReasons |= ItemACVDiffReasons.Measurements;
                    // When the evaluation fails, the Measurements flag is set but the whole share
                    // is counted as calculation.
                    diffDueToCalculation = extPriceDiff;
                }
            }
		}

		/// <summary>
		/// Prices item2 as if it had item1's depreciation inputs and the first estimate's
		/// depreciation settings, while keeping item2's quantity. The share is the absolute gap to
		/// ACV2. The share is zero when WillGenerateSameDeprecPercentages finds nothing different.
		/// </summary>
		private static void SetItemResultForDeprecDiff([NotNull] EstCompareData ecd1, [NotNull] EstCompareData ecd2, [NotNull] ItemComparisonResult result, [NotNull] TransferItemDoc trItem1, [NotNull] TransferItemDoc trItem2, out double diffDueToDeprec)
		{
			diffDueToDeprec = 0;

			if (WillGenerateSameDeprecPercentages(ecd1, ecd2, trItem1, trItem2))
			{
				return;
			}

			result.AcvDiffReasons |= ItemACVDiffReasons.Depreciation;

			// this is hard.  we need to generate the RCVs and ACVs for estimate 2's item as though its depec params
			// were what estimate 1's item's were, and see how much that would effect the ACV (but ignoring qty diffs)
			// first modify epc2 as cloned from epc1 so that the epc2 is generating the data as epc1 would have generated for item2
			var tmpEpc2 = new ProjExtendedPriceCalculator(ecd2.Epc);
			tmpEpc2.MaxDepRate = ecd1.Epc.MaxDepRate;
			tmpEpc2.IgnoreItemDeprUnder = ecd1.Epc.IgnoreItemDeprUnder;
			tmpEpc2.IsDepreciateAddons = ecd1.Epc.IsDepreciateAddons;
			tmpEpc2.IsDepreciateMaterial = ecd1.Epc.IsDepreciateMaterial;
			tmpEpc2.IsDepreciateNonMaterial = ecd1.Epc.IsDepreciateNonMaterial;
			tmpEpc2.IsDepreciateRemoval = ecd1.Epc.IsDepreciateRemoval;
			tmpEpc2.IsDepreciateTaxes = ecd1.Epc.IsDepreciateTaxes;
			var tmpEcd = new EstCompareData(ecd2.Virtualizor, tmpEpc2);
			// now save off the item's existing depreciation data and put in the deprec data from item1.
			bool recoverable = trItem2.Recoverable;
			DeprecType deprecType = trItem2.DeprecType;
			double deprec = trItem2.Deprec;
			double lifespan = trItem2.LifeExpectancy;
			double age = trItem2.Age;
			trItem2.Recoverable = trItem1.Recoverable;
			trItem2.DeprecType = trItem1.DeprecType;
			trItem2.Deprec = trItem1.Deprec;
			trItem2.LifeExpectancy = trItem1.LifeExpectancy;
			trItem2.Age = trItem1.Age;
			double diffEpc2Acv = GetACVFromItem(tmpEcd, trItem2);
			// now restore the dep data on item2
			trItem2.Recoverable = recoverable;
			trItem2.DeprecType = deprecType;
			trItem2.Deprec = deprec;
			trItem2.LifeExpectancy = lifespan;
			trItem2.Age = age;
			// and finally measure by how much the lack of deprec on item1's data would have played into the ACV getting above acv1
			diffDueToDeprec = Math.Abs(result.ACV2 - diffEpc2Acv);
		}

		/// <summary>
		/// Returns false at the first difference found. It checks item recoverability and
		/// depreciation type, then the seven calculator depreciation settings. For the Age type it
		/// also checks age, maximum percent, life expectancy and use, and for every type it checks
		/// Deprec.
		/// </summary>
		private static bool WillGenerateSameDeprecPercentages([NotNull] EstCompareData ecd1, [NotNull] EstCompareData ecd2, [NotNull] TransferItemDoc trItem1, [NotNull] TransferItemDoc trItem2)
		{
			// This is overly simple -- it assumes that (even though staying labeled as the same type)
			//  that no other bits of depreciation data are used if it doesn't match the deprecType
			if (trItem1.Recoverable != trItem2.Recoverable) return false;
			if (trItem1.DeprecType != trItem2.DeprecType) return false;

			ProjExtendedPriceCalculator epc1 = ecd1.Epc;
			ProjExtendedPriceCalculator epc2 = ecd2.Epc;
			if (SysMath.CompareDoubles(epc1.MaxDepRate, epc2.MaxDepRate) != 0) return false;
			if (SysMath.CompareDoubles(epc1.IgnoreItemDeprUnder, epc2.IgnoreItemDeprUnder) != 0) return false;
			if (epc1.IsDepreciateRemoval != epc2.IsDepreciateRemoval) return false;
			if (epc1.IsDepreciateMaterial != epc2.IsDepreciateMaterial) return false;
			if (epc1.IsDepreciateNonMaterial != epc2.IsDepreciateNonMaterial) return false;
			if (epc1.IsDepreciateAddons != epc2.IsDepreciateAddons) return false;
			if (epc1.IsDepreciateTaxes != epc2.IsDepreciateTaxes) return false;

			// Age, maximum percent, life expectancy and use matter only for the Age type. Other types
			// are compared on Deprec alone.
			if (trItem1.DeprecType == DeprecType.Age)
			{
				if (SysMath.CompareDoubles(trItem1.Age, trItem2.Age) != 0) return false;
				if (SysMath.CompareDoubles(trItem1.MaxDeprecPercent, trItem2.MaxDeprecPercent) != 0) return false;
				if (SysMath.CompareDoubles(trItem1.GetLifeExpectancy(), trItem2.GetLifeExpectancy()) != 0) return false;
				if (trItem1.DeprecUse != trItem2.DeprecUse) return false;
			}
			if (SysMath.CompareDoubles(trItem1.Deprec, trItem2.Deprec) != 0) return false;
			// got this far, they're dep data's the same (and the dep type if we got this far - quick return above handled diff dep types)
			return true;
		}

		/// <summary>
		/// Takes item1's candidates from best to worst. A candidate already claimed at equal or
		/// higher confidence is dropped and the next one is tried, so ties go to the earlier
		/// claimant. A stronger claim takes the key over and sends the displaced first-estimate
		/// item back through matching, which can cascade. If every candidate runs out, item1 stays
		/// unmatched.
		/// </summary>
		private static void SetBestMatch([NotNull] TransferContainerDoc tc1, [NotNull] TransferItemDoc item1, [NotNull] TransferContainerDoc tc2, EstimateComparisonFlags flags, [NotNull] ItemMatchConfidences matches2, [NotNull] ItemMatches bestMatches, [NotNull] ItemMatchConfidences highestConfidenceLevelsForSecondEst)
		{
			String key1 = BuildKey(item1.RefItemID, item1.Act);
			String key2;
			double confidence;
			double oldHighestConfidenceLevelForSecondEst = 0;
			while (key1 != null && matches2.FindBestMatch(out key2, out confidence) && key2 != null)
			{
				// check and see if this is a 1-confidence match -- if so, we can remove the matches2 entry from ests2 and, hence, this round of matching
				if (SysMath.CompareDoubles(confidence, ConfidenceFactor.FULL_PROBABILITY) == 0)
				{
					int itemID2;
					String act2;
					SplitKey(key2, out itemID2, out act2);
					// Once removed, the item is no longer offered to later first-estimate items.
					// This removal is why CompareItemsInGroupSet reloads tc2.
					tc2.Items.RemoveByItemRefIDAndAct(itemID2, act2);
				}

				if (highestConfidenceLevelsForSecondEst.TryGetValue(key2, out oldHighestConfidenceLevelForSecondEst))
				{
					if (SysMath.CompareDoubles(oldHighestConfidenceLevelForSecondEst, confidence) >= 0)
					{
						// this confidence level isn't good enough, so remove it so that it doesn't get checked in the future
						matches2.Remove(key2);
						continue;
					}
					String key1Old;
					// The old owner is looked up before Add records the new pair for key2.
					bool foundKey1 = bestMatches.FindEst1KeyfromEst2Key(key2, out key1Old);
					bestMatches.Add(key1, key2);
					highestConfidenceLevelsForSecondEst[key2] = confidence;

					// we need to find a match for the best match that's being overwritten here
					if (foundKey1 && key1Old != null)
					{
						// The old owner loses its pair before matching again, so its rematch
						// starts from an unmatched state.
						bestMatches.Remove(key1Old);
						int itemIdxOld;
						String actOld;
						SplitKey(key1Old, out itemIdxOld, out actOld);
						TransferItemDoc t1Old;
						if (tc1.Items.GetByItemRefIDAndAct(itemIdxOld, actOld, out t1Old) && t1Old != null)
						{
							// The taken key is offered again, but it must now beat the new, higher
							// confidence to be claimed.
							CompareItemAgainstFullSet(tc1, t1Old, tc2, flags, bestMatches, highestConfidenceLevelsForSecondEst);
						}
					}
				}
				else
				{
					bestMatches.Add(key1, key2);
					highestConfidenceLevelsForSecondEst.Add(key2, confidence);
				}
				break;
			}
		}

		/// <summary>
		/// Scores item1 against every item in tc2 and keeps each score above none. A
		/// full-confidence score clears the list and ends the scan, so the first perfect hit is the
		/// only candidate.
		/// </summary>
		[NotNull]
		private static ItemMatchConfidences FindMatches([NotNull] TransferItemDoc item1, [NotNull] TransferContainerDoc tc2, EstimateComparisonFlags flags)
		{
			var matches = new ItemMatchConfidences();
			TransferItemsDoc itms2 = tc2.Items;
			TransferItemDoc item2;
			if (itms2.GetFirstEntry(out item2))
			{
				do
				{
					if (item2 != null)
					{
						double confidence = CompareItems(item1, item2, flags);
						if (SysMath.CompareDoubles(confidence, ConfidenceFactor.NONE_PROBABILITY) > 0)
						{
							String key2 = BuildKey(item2.RefItemID, item2.Act);
							if (SysMath.CompareDoubles(confidence, ConfidenceFactor.FULL_PROBABILITY) == 0)
							{
								// we found a perfect match -- don't have to look for anything else
								matches.Clear();
								matches.Add(key2, ConfidenceFactor.FULL_PROBABILITY);
								break;
							}
							matches.Add(key2, confidence);
						}
					}
				} while (itms2.GetNextEntry(ref item2));
			}
			return matches;
		}

		/// <summary>
		/// Items of different types, or a labor-minimum item against an ordinary one, score none.
		/// For line items, seven weighted factors are added. Other types add no factors here, so
		/// their score rests on the ID factor when the Modification flag is set.
		/// </summary>
		private static double CompareItems([NotNull] TransferItemDoc item1, [NotNull] TransferItemDoc item2, EstimateComparisonFlags flags)
		{
			if (item1.Type != item2.Type || IsMixedItemAndLaborMinimum(item1, item2))
			{
				return ConfidenceFactor.NONE_PROBABILITY;
			}

			var cf = new ConfidenceFactor();

			// With ItemIDMatchIsAlwaysPositive set, equal IDs and identical activities return full
			// confidence at once. This skips weighting, which could otherwise produce two
			// different full-confidence pairings.
			if (SysMath.IsFlagOn((uint)flags, (uint)EstimateComparisonFlags.Modification))
			{
				double confidenceID = CompareIDs(item1, item2);
				// if we can, short circut everything, so we can avoid the risk of getting two 1-confidence items matched wrongly
				if (SysMath.IsFlagOn((uint)flags, (uint)EstimateComparisonFlags.ItemIDMatchIsAlwaysPositive) &&
					SysMath.CompareDoubles(confidenceID, ConfidenceFactor.FULL_PROBABILITY) == 0 &&
					SysMath.CompareDoubles(CompareActivities(item1, item2), ConfidenceFactor.FULL_PROBABILITY) == 0)
				{
					return ConfidenceFactor.FULL_PROBABILITY;
				}
				cf.AddWeightedValue(confidenceID, WEIGHT_ID);
			}
			switch (item1.Type)
			{
				case ItemType.Item:
					cf.AddWeightedValue(CompareUnitCodes(item1, item2), WEIGHT_UNIT_CODE_SUCCESS, WEIGHT_UNIT_CODE_FAIL);
					cf.AddWeightedValue(CompareActivities(item1, item2), WEIGHT_ACT_SUCCESS, WEIGHT_ACT_FAIL);
					double confidenceCats = CompareCatCodes(item1.Cat, item2.Cat);
					cf.AddWeightedValue(confidenceCats, WEIGHT_CAT_SUCCESS, WEIGHT_CAT_FAIL);
					// Only item1's labor-minimum state is passed in. IsMixedItemAndLaborMinimum
					// has already ruled out pairs where the two differ.
					cf.AddWeightedValue(CompareSelCodes(item1.Sel, item2.Sel, item1.RefLabMinID > 0, SysMath.CompareDoubles(confidenceCats, ConfidenceFactor.FULL_PROBABILITY) == 0), WEIGHT_SEL_SUCCESS, WEIGHT_SEL_FAIL);
					cf.AddWeightedValue(CompareCalcs(item1, item2), WEIGHT_CALC);
					cf.AddWeightedValue(CompareQty(item1, item2), WEIGHT_QTY);
					cf.AddWeightedValue(CompareUnitPrices(item1, item2), WEIGHT_UNIT_PRICE);
					break;
				case ItemType.Note:
				case ItemType.Image:
				case ItemType.Sound:
				default:
					break;
			}

			return cf.Value;
		}

		private static bool IsMixedItemAndLaborMinimum([NotNull] TransferItemDoc item1, [NotNull] TransferItemDoc item2)
		{
			// Returns true when exactly one of the two items has a labor-minimum reference above
			// zero.
			return (item1.RefLabMinID > 0) != (item2.RefLabMinID > 0);
		}

		/// <summary>
		/// Labor-minimum items are compared by RefLabMinID and other items by RefItemID. The result
		/// is either full or none.
		/// </summary>
		private static double CompareIDs([NotNull] TransferItemDoc item1, [NotNull] TransferItemDoc item2)
		{
			if (item1.RefLabMinID == 0)
			{
				if (item1.RefItemID != item2.RefItemID)
				{
					return ConfidenceFactor.NONE_PROBABILITY;
				}
			}
			else
			{
				if (item1.RefLabMinID != item2.RefLabMinID)
				{
					return ConfidenceFactor.NONE_PROBABILITY;
				}
			}
			return ConfidenceFactor.FULL_PROBABILITY;
		}

		private static double CompareUnitCodes([NotNull] TransferItemDoc item1, [NotNull] TransferItemDoc item2)
		{
			String unit1 = item1.Unit;
			String unit2 = item2.Unit;
			// The unit codes must be exactly equal, using ordinal string equality.
			return unit1 == unit2 ? ConfidenceFactor.FULL_PROBABILITY : ConfidenceFactor.NONE_PROBABILITY;
		}

		/// <summary>
		/// The better of the two directions is used, so "R" against "+" gives 0.4 either way.
		/// </summary>
		private static double CompareActivities([NotNull] TransferItemDoc item1, [NotNull] TransferItemDoc item2)
		{
			double conf1 = CompareAct1AgainstAct2(item1.Act, item2.Act);
			double conf2 = CompareAct1AgainstAct2(item2.Act, item1.Act);
			return Math.Max(conf1, conf2);
		}

		/// <summary>
		/// Checks are made in order: identical codes, then a code contained in the other through
		/// Act.IsPartOf, then the one-way "R" against "+" pair.
		/// </summary>
		internal static double CompareAct1AgainstAct2(String act1, String act2)
		{
			if (act1 == act2)
			{
				return ConfidenceFactor.FULL_PROBABILITY;
			}
            if (Act.IsPartOf(act1, act2))
			{
				return PROB_ACT_CODE_CONTAINS;
			}
            if (act1 == "R" && act2 == "+")
			{
				return PROB_ACT_CODE_R_VERSUS_PLUS;
			}
			return ConfidenceFactor.NONE_PROBABILITY;
		}

		internal static double CompareCatCodes(String cat1, String cat2)
		{
			if (cat1 == cat2)
			{
				return ConfidenceFactor.FULL_PROBABILITY;
			}
			foreach (PartialCatMatch pcm in _partialCatMatches)
			{
				double confidence = ComparePartialCatMatch(pcm, cat1, cat2);
				if (SysMath.CompareDoubles(confidence, ConfidenceFactor.NONE_PROBABILITY) > 0)
				{
					return confidence;
				}
			}
			return ConfidenceFactor.NONE_PROBABILITY;
		}

		/// <summary>
		/// Returns the group's confidence only if both codes appear in the group. For example,
		/// "WDA" and "WDW" give 0.5.
		/// </summary>
		private static double ComparePartialCatMatch(PartialCatMatch partialCatMatch, String cat1, String cat2)
		{
			bool foundCat1 = false, foundCat2 = false;
			foreach (String cat in partialCatMatch.Cats)
			{
				if (cat == cat1)
				{
					foundCat1 = true;
				}
				else if (cat == cat2)
				{
					foundCat2 = true;
				}

				if (foundCat1 && foundCat2)
				{
					return partialCatMatch.Confidence;
				}
			}
			return ConfidenceFactor.NONE_PROBABILITY;
		}

		/// <summary>
		/// Tries each combination of alterations and keeps the highest factor whose altered codes
		/// match, so an exact match gives full confidence. Worked example: "ABC+" against "ABC"
		/// gives 0 with no alteration and 0.85 with symbols removed. The last-character-missing
		/// alteration fails because "+" is a symbol, so the result is 0.85.
		/// </summary>
		internal static double CompareSelCodes([NotNull] String sel1, [NotNull] String sel2, bool areLabMins, bool catsMatchExactly)
		{
			double confidenceMax = ConfidenceFactor.NONE_PROBABILITY;
			if (areLabMins && !catsMatchExactly)
			{
				// for labor mins, only try to compare the selectors if the categories match exactly
				return confidenceMax;
			}
			UInt32 alterTypes;
			// check lots of combos
			for (alterTypes = FLAG_SEL_CODE_NO_ALTERATIONS; alterTypes < FLAG_SEL_CODE_NEXT_BIT_TO_USE - 1; alterTypes++)
			{
				double confidence = ComparSelCodesOnFlags(sel1, sel2, alterTypes);
				if (SysMath.CompareDoubles(confidence, confidenceMax) > 0)
				{
					confidenceMax = confidence;
				}
			}
			return confidenceMax;
		}

		/// <summary>
		/// Alterations are applied in this order: symbols removed, numbers removed, then trailing
		/// characters dropped from both codes, then trailing characters dropped from the longer
		/// code. Each alteration applied multiplies the factor. Dropping a symbol or digit at the
		/// end fails the whole combination.
		/// </summary>
		private static double ComparSelCodesOnFlags([NotNull] String selCode1, [NotNull] String selCode2, UInt32 alterTypes)
		{
			double factor = ConfidenceFactor.FULL_PROBABILITY;
			if (SysMath.IsFlagOn(alterTypes, FLAG_SEL_CODE_SYMBOLS_REMOVED))
			{
				factor *= FACT_SEL_CODE_SYMBOLS_REMOVED;
				selCode1 = StripSymbolsFromSelCode(selCode1);
				selCode2 = StripSymbolsFromSelCode(selCode2);
			}
			if (SysMath.IsFlagOn(alterTypes, FLAG_SEL_CODE_NUMBERS_REMOVED))
			{
				factor *= FACT_SEL_CODE_NUMBERS_REMOVED;
				selCode1 = StripNumbersFromSelCode(selCode1);
				selCode2 = StripNumbersFromSelCode(selCode2);
			}
			if (SysMath.IsFlagOn(alterTypes, FLAG_SEL_CODE_LAST_CHAR_DIFF))
			{
				factor *= FACT_SEL_CODE_LAST_CHAR_DIFF;
				// If either code has 2 characters or fewer, nothing is stripped but the factor
				// still applies. The comparison then continues on the unstripped codes.
				if (selCode1.Length > 2 && selCode2.Length > 2
					&& (!StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode1, 1) || !StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode2, 1)))
				{
					// was last char symbol or number?
					return ConfidenceFactor.NONE_PROBABILITY;
				}
			}
			else if (SysMath.IsFlagOn(alterTypes, FLAG_SEL_CODE_LAST_TWO_CHARS_DIFF))
			{
				factor *= FACT_SEL_CODE_LAST_TWO_CHARS_DIFF;
				if (selCode1.Length > 3 && selCode2.Length > 3
					&& (!StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode1, 2) || !StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode2, 2)))
				{
					// was one of last two chars symbol or number?
					return ConfidenceFactor.NONE_PROBABILITY;
				}
			}
			if (SysMath.IsFlagOn(alterTypes, FLAG_SEL_CODE_LAST_CHAR_MISSING))
			{
				factor *= FACT_SEL_CODE_LAST_CHAR_MISSING;
				// Only a length difference of exactly one character qualifies. The longer code
				// loses its last character.
				if (selCode1.Length == selCode2.Length + 1)
				{
					if (!StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode1, 1))
					{
						// was last char symbol or number?
						return ConfidenceFactor.NONE_PROBABILITY;
					}
				}
				else if (selCode2.Length == selCode1.Length + 1)
				{
					if (!StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode2, 1))
					{
						// was last char symbol or number?
						return ConfidenceFactor.NONE_PROBABILITY;
					}
				}
				else
				{
					return ConfidenceFactor.NONE_PROBABILITY;
				}
			}
			else if (SysMath.IsFlagOn(alterTypes, FLAG_SEL_CODE_LAST_TWO_CHARS_MISSING))
			{
				factor *= FACT_SEL_CODE_LAST_TWO_CHARS_MISSING;
				// Only a length difference of exactly two characters qualifies. The longer code
				// loses its last two characters.
				if (selCode1.Length == selCode2.Length + 2)
				{
					if (!StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode1, 2))
					{
						// was one of last two chars symbol or number?
						return ConfidenceFactor.NONE_PROBABILITY;
					}
				}
				else if (selCode2.Length == selCode1.Length + 2)
				{
					if (!StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode2, 2))
					{
						// was one of last two chars symbol or number?
						return ConfidenceFactor.NONE_PROBABILITY;
					}
				}
				else
				{
					return ConfidenceFactor.NONE_PROBABILITY;
				}
			}

			// The factor counts only if the altered codes are identical.
			return selCode1 == selCode2 ? factor : ConfidenceFactor.NONE_PROBABILITY;
		}

		/// <summary>
		/// Calculations match when they are equal as written or equal after every space is removed.
		/// SetItemResultForQtyDiff also uses this to tell measurement changes from calculation
		/// changes.
		/// </summary>
		private static double CompareCalcs([NotNull] TransferItemDoc item1, [NotNull] TransferItemDoc item2)
		{
			if (item1.Calc == item2.Calc)
			{
				return ConfidenceFactor.FULL_PROBABILITY;
			}
			String calc1 = item1.Calc.Replace(" ", "");
			String calc2 = item2.Calc.Replace(" ", "");
			if (calc1 == calc2)
			{
				return ConfidenceFactor.FULL_PROBABILITY;
			}
			return ConfidenceFactor.NONE_PROBABILITY;
		}

		private static double CompareQty([NotNull] TransferItemDoc item1, [NotNull] TransferItemDoc item2)
		{
			double qty1 = item1.Qty;
			double qty2 = item2.Qty;
			return CompareAmounts(qty1, qty2);
		}

		/// <summary>
		/// Unit prices are taken at 6 decimals. If both items have price notes, they match only
		/// when the notes are equal. If only one has a note, they do not match. Otherwise the
		/// prices go to CompareAmounts.
		/// </summary>
		private static double CompareUnitPrices([NotNull] TransferItemDoc item1, [NotNull] TransferItemDoc item2)
		{
			String priceNote1, priceNote2;
			double unitPrice1 = item1.GetUnitPrice(item1.Act, out priceNote1, 6);
			double unitPrice2 = item2.GetUnitPrice(item2.Act, out priceNote2, 6);
			if (priceNote1.Length > 0 && priceNote2.Length > 0)
			{
				// if they're both varprice, then match; otherwise, no match
				return priceNote1 == priceNote2 ? ConfidenceFactor.FULL_PROBABILITY : ConfidenceFactor.NONE_PROBABILITY;
			}
			// This condition is true when exactly one of the two price notes is non-empty.
			if (priceNote1.Length > 0 && priceNote2.Length == 0 || priceNote1.Length == 0 && priceNote2.Length > 0)
			{
				// if just one of them is a varprice, then they can't match
				return ConfidenceFactor.NONE_PROBABILITY;
			}

			return CompareAmounts(unitPrice1, unitPrice2);
		}

		/// <summary>
		/// Both zero gives full confidence, and only one zero gives none. Otherwise the result is
		/// the smaller magnitude divided by the larger, carrying the sign of the division. For
		/// example, 8 and 10 give 0.8, and -5 and 10 give -0.5.
		/// </summary>
		internal static double CompareAmounts(double amt1, double amt2)
		{
			bool z1 = SysMath.CompareDoubles(amt1, 0) == 0;
			bool z2 = SysMath.CompareDoubles(amt2, 0) == 0;
			if (z1 && z2)
			{
				return ConfidenceFactor.FULL_PROBABILITY;
			}
			if (z1 || z2)
			{
				return ConfidenceFactor.NONE_PROBABILITY;
			}
			double confidence = SysMath.CompareDoubles(Math.Abs(amt1), Math.Abs(amt2)) > 0 ? amt2 / amt1 : amt1 / amt2;
			return confidence;
		}

		/// <summary>
		/// Removes numChars characters from the end one at a time. It returns false when the code
		/// is too short or when a character to be removed is a symbol or digit. Because sel is
		/// passed by reference, any characters already removed stay removed on false.
		/// </summary>
		private static bool StripCharsFromEndIfNotSymbolsOrNumbers([NotNull] ref String sel, int numChars)
		{
			if (sel.Length < numChars)
			{
				return false;
			}
			for (int c = 0; c < numChars; ++c)
			{
				var chLast = sel[sel.Length - 1];
                if (SEL_CODE_SYMBOLS.IndexOf(chLast) >= 0 || SEL_CODE_NUMBERS.IndexOf(chLast) >= 0)
				{
					return false;
				}
				sel = sel.Substring(0, sel.Length - 1);
			}
			return true;
		}

		[NotNull]
		private static String StripSymbolsFromSelCode(String sel)
		{
			// Passes SEL_CODE_SYMBOLS as the set of characters to remove.
			return CompareRoutines.RemoveCharactersFromString(sel, SEL_CODE_SYMBOLS);
		}

		[NotNull]
		private static String StripNumbersFromSelCode(String sel)
		{
			// Passes SEL_CODE_NUMBERS as the set of characters to remove.
			return CompareRoutines.RemoveCharactersFromString(sel, SEL_CODE_NUMBERS);
		}

        /// <summary>
        /// The key is the activity code followed by the ID, so "-" and 42 give "-42".
        /// </summary>
        internal static String BuildKey(int id, String act)
        {
            return act + SysConvert.IntToString(id);
        }

		/// <summary>
		/// The inverse of BuildKey. It treats the first character as the activity and the rest as
		/// the ID, so "+42" gives "+" and 42.
		/// </summary>
		internal static void SplitKey([NotNull] String key, out int id, out String act)
		{
			act = key.Substring(0, 1);
            SysConvert.StringToInt(key.Substring(1), out id);
		}

		/// <summary>
		/// One group of category codes with the confidence used when both compared codes are in the
		/// group.
		/// </summary>
		private struct PartialCatMatch
		{
			public String[] Cats;
			public double Confidence;
		}

		/// <summary>
		/// Pairs an estimate's virtualizor with the calculator used to price its items.
		/// SetItemResultForDeprecDiff builds one with the second estimate's virtualizor and a
		/// modified calculator.
		/// </summary>
		internal class EstCompareData
		{
			[NotNull]
			public LaborMinimumVirtualizor Virtualizor { get; private set; }

			[NotNull]
			public ProjExtendedPriceCalculator Epc { get; private set; }

			public EstCompareData([NotNull] LaborMinimumVirtualizor virtualizor, [NotNull] ProjExtendedPriceCalculator epc)
			{
				Virtualizor = virtualizor;
				Epc = epc;
			}

			[NotNull]
			public EstData EstData
			{
				// Forwards to the virtualizor's estimate data.
				get { return Virtualizor.EstData; }
			}
		}
	}
}
