/*
 * Matches line items between two estimates, one group set at a time, and turns the matches into
 * per-item comparison results with amounts and reasons for any ACV difference.
 * CompareItemsInAllRooms gathers each group set's items from both estimates and scores every
 * first-estimate item against the second-estimate items with CompareItems. SetBestMatch lets only
 * the highest-scoring first item hold each second-estimate key, and sends a displaced item back to
 * search again. CreateItemResultsFromMatches then rebuilds both item sets and emits matched,
 * removed and added results, keeping the second estimate's '+' and '-' items with the same ID next
 * to each other. Each result's amounts come from one extended price calculator per estimate, and
 * FillACVDiffReason splits an ACV change among item code, unit price, calculation, measurements
 * and depreciation; RegenerateItemAmounts reruns only these amount and reason steps on existing
 * results.
 */
using System;
using System.Collections.Generic;
using Sketch.CoreInterface;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Comparison
{
    /// <summary>
    /// Every method of the class is static; the only shared state is the partial category table,
    /// which the static constructor builds and which is read-only afterwards.
    /// </summary>
    public static class ItemComparison
    {
        // Categories are tested against each other to see if they fit the criteria stored in the partial
        // match table.  The table stores what tests need to pass for the categories in order to produce
        // some degree of match for the items.  The most specific tests should be done first.
        private static readonly PartialCatMatch[] _partialCatMatches;

        /// <summary>
        /// Matches scoring below this are dropped in CreateItemResultsFromMatches. The first item
        /// is reported as removed, and because the second item is never marked as done, it is later
        /// reported as added. A best score of 0.2 splits the pair, while 0.25 keeps it.
        /// </summary>
        private const double DISCARD_MATCH_BELOW_CONFIDENCE = .25;

        /// <summary>
        /// Weight of the ID test, which CompareItems applies only when bit 1 of the comparison
        /// flags is set. Each SUCCESS/FAIL pair below goes to the two-weight overload of
        /// AddWeightedValue, success weight first; a single WEIGHT constant goes to the one-weight
        /// overload.
        /// </summary>
        private const double WEIGHT_ID = 107;
        private const double WEIGHT_UNIT_CODE_FAIL = 50;
        private const double WEIGHT_UNIT_CODE_SUCCESS = 10;
        private const double WEIGHT_ACT_FAIL = 30;
        private const double WEIGHT_ACT_SUCCESS = 15;
        private const double WEIGHT_CAT_FAIL = 65;
        private const double WEIGHT_CAT_SUCCESS = 30;
        private const double WEIGHT_SEL_FAIL = 30;
        private const double WEIGHT_SEL_SUCCESS = 15;
        /// <summary>
        /// Calculation, quantity and unit price use a single weight each, and they are scored only
        /// for TransferItemType.Item pairs.
        /// </summary>
        private const double WEIGHT_CALC = 15;
        private const double WEIGHT_QTY = 12;
        private const double WEIGHT_UNIT_PRICE = 10;


        // ACTIVITY
        /// <summary>
        /// Activity code symbol swaps have a high similarity. Activity for different activity colors 
        /// would barely qualify.
        /// Example: 'I' vs '*I'. 'L' vs 'L-'.
        /// </summary>
        public const double PROB_ACT_CODE_CONTAINS = .7;

        /// <summary>
        /// Some activity codes are frequently swapped in their usage. If all other parts of the 
        /// items are the same, this can be a match.
        /// Example: '+' vs 'R'
        /// </summary>
        public const double PROB_ACT_CODE_R_VERSUS_PLUS = .4;


        // SELECTOR
        private const string SEL_CODE_SYMBOLS = "+-<>";
        /// <summary>
        /// Digits recognized by StripNumbersFromSelCode and by
        /// StripCharsFromEndIfNotSymbolsOrNumbers, which refuses to cut a trailing digit.
        /// </summary>
        private const string SEL_CODE_NUMBERS = "01234567890";

        /// <summary>
        /// (.85) Changed if symbols are in both, but are not the same, or if one has a symbol and the other does not. 
        /// Example: 'REMA+' vs 'REMAV'
        /// </summary>
        public const double FACT_SEL_CODE_SYMBOLS_REMOVED = .85;

        /// <summary>
        /// (.80) Changed if both have numbers in them. 
        /// Example: 'REM2B' vs 'REM3B'
        /// </summary>
        public const double FACT_SEL_CODE_NUMBERS_REMOVED = .8;

        /// <summary>
        /// (.75) Changed if they don't match and either one is missing both the last and second to last 
        /// characters. Since we are going to change more frequently to the last than the second to last, 
        /// we prefer this one for checking. 
        /// Example: 'REM' vs 'REE'
        /// </summary>
        public const double FACT_SEL_CODE_LAST_CHAR_MISSING = .75;

        /// <summary>
        /// (.70) Changed if they don't match and one has only 1 character missing. 
        /// Example: 'REMO' vs 'REEO'
        /// </summary>
        public const double FACT_SEL_CODE_LAST_CHAR_DIFF = .7;

        /// <summary>
        /// (.5) Changed if they don't match and either one is missing both the last and second to last 
        /// characters. 
        /// Example: 'RE' vs 'EE'
        /// </summary>
        public const double FACT_SEL_CODE_LAST_TWO_CHARS_MISSING = .5;

        /// <summary>
        /// (.40) changed if they don't match and they both have 2 characters missing. 
        /// Example: "REMO" vs 'REEE'
        /// </summary>
        public const double FACT_SEL_CODE_LAST_TWO_CHARS_DIFF = .4;

        /// <summary>
        /// Bit flags naming the alterations ComparSelCodesOnFlags may apply to two selector codes.
        /// A value combines any of them, and 0 compares the codes unchanged. CompareItems also
        /// tests bit 1 and bit 4 of the EstimateComparisonFlags through
        /// FLAG_SEL_CODE_SYMBOLS_REMOVED and FLAG_SEL_CODE_LAST_CHAR_DIFF: these turn on the ID
        /// test and its early exit.
        /// </summary>
        public const uint FLAG_SEL_CODE_NO_ALTERATIONS = 0;
        public const uint FLAG_SEL_CODE_SYMBOLS_REMOVED = 1;
        public const uint FLAG_SEL_CODE_NUMBERS_REMOVED = 2;
        public const uint FLAG_SEL_CODE_LAST_CHAR_DIFF = 4;
        public const uint FLAG_SEL_CODE_LAST_TWO_CHARS_DIFF = 8;
        public const uint FLAG_SEL_CODE_LAST_CHAR_MISSING = 16;
        public const uint FLAG_SEL_CODE_LAST_TWO_CHARS_MISSING = 32;
        /// <summary>
        /// Bound for the combinations CompareSelCodes tries. Its loop runs while the value is below
        /// this minus one, so it covers 0 through 62.
        /// </summary>
        public const uint FLAG_SEL_CODE_NEXT_BIT_TO_USE = 64;


        // The partial matches table.
        /// <summary>
        /// Partial match table
        /// </summary>
        public static PartialCatMatch[] PartialCatMatches => _partialCatMatches;


        /// <summary>
        /// Runs once before the class is first used, so the table is filled before any
        /// CompareCatCodes call.
        /// </summary>
        static ItemComparison()
        {
            _partialCatMatches = new PartialCatMatch[2];
            // Table order matters, because CompareCatCodes returns the first entry with a positive
            // confidence. A pair tagged as both APP_APM and WALL_WINDOW scores 0.75.
            _partialCatMatches[0] = new PartialCatMatch { Cat = CategoryTag.APP_APM, Confidence = FACT_SEL_CODE_LAST_CHAR_MISSING };
            // A pair whose categories both carry WALL_WINDOW, but do not both carry APP_APM,
            // scores 0.5.
            _partialCatMatches[1] = new PartialCatMatch { Cat = CategoryTag.WALL_WINDOW, Confidence = .5 };
        }


        /// <summary>
        /// Brute-force comparison of all items in the first set with all items in the second set until 
        /// the best API match is found. Prepares a list and adds this list to the rest of the 
        /// ComparisonResult. Copies significant fields from the ITransferItem to the ItemComparisonResult. 
        /// </summary>
        public static void CompareItemsInAllRooms(EstimateComparisonResults results, LaborMinimumVirtualizor est1, LaborMinimumVirtualizor est2, EstimateComparisonFlags flags)
        {
            // Each estimate gets its own price calculator built from its own data. Unit price
            // decimal places and depreciation settings read later therefore come from the estimate
            // the item belongs to.
            EstCompareData ecd1 = new EstCompareData(est1, new ProjExtendedPriceCalculator(est1.EstData));
            EstCompareData ecd2 = new EstCompareData(est2, new ProjExtendedPriceCalculator(est2.EstData));

            foreach (GroupingComparisonResult grpResult in results.Groups)
            {
                // Null entries in the group list are skipped.
                if (grpResult == null)
                {
                    continue;
                }

                // Each group set is matched on its own, so items are never paired across different
                // group sets.
                CompareItemsInGroupSet(grpResult, ecd1, ecd2, flags, ref results);
            }
        }


        /// <summary>
        /// Override prices and other combined amount fields must be regenerated, since their basis are likely to have 
        /// changed since the estimates were compared.
        /// </summary>
        public static void RegenerateItemAmounts(EstimateComparisonResults results, LaborMinimumVirtualizor est1, LaborMinimumVirtualizor est2)
        {
            // Uses the same per-estimate calculators as CompareItemsInAllRooms. The existing
            // results and their pairings are kept; only their amounts and ACV reasons are
            // recomputed.
            EstCompareData ecd1 = new EstCompareData(est1, new ProjExtendedPriceCalculator(est1.EstData));
            EstCompareData ecd2 = new EstCompareData(est2, new ProjExtendedPriceCalculator(est2.EstData));

            foreach (GroupingComparisonResult grpResult in results.Groups)
            {
                if (grpResult == null)
                {
                    continue;
                }

                foreach (ItemComparisonResult result in grpResult.ItemResults)
                {
                    // Called before the fills, so each result is rebuilt from the current item
                    // data.
                    result.ResetAmounts();

                    ITransferContainerWithItem trContainer1 = null;
                    ITransferContainerWithItem trContainer2 = null;
                    // An ID of 0 marks a side with no item: added results leave ItemID1 unset and
                    // removed results leave ItemID2 unset. That side's container then stays null,
                    // and FillACVDiffReason reports the item as added or removed.
                    if (result.ItemID1 != 0)
                    {
                        est1.GetTransferItem(result.ItemID1, result.ItemAct1, out trContainer1);
                        FillEstimate1Amts(ecd1, trContainer1, result);
                    }

                    if (result.ItemID2 != 0)
                    {
                        est2.GetTransferItem(result.ItemID2, result.ItemAct2, out trContainer2);
                        FillEstimate2Amts(ecd2, trContainer2, result);
                    }

                    // Over- and underwrites are built only after both sides' amounts are in place.
                    // The reason comes last because it reads result.ACV1 and ACV2.
                    FillOverandUnderwrites(result);

                    FillACVDiffReason(result, ecd1, ecd2, trContainer1, trContainer2);
                }
            }
        }


        private static void CompareItemsInGroupSet(GroupingComparisonResult grpResult, EstCompareData ecd1, EstCompareData ecd2, 
                                                   EstimateComparisonFlags flags, ref EstimateComparisonResults estResults)
        {
            // matches maps each first-estimate key to the second-estimate key it claimed. The
            // confidence table maps each claimed second-estimate key to the score of its current
            // owner. Both are shared by all first-estimate items of this group set.
            ItemMatches matches = new ItemMatches();
            ItemMatchConfidences highestConfidenceLevelsForSecondEst = new ItemMatchConfidences();

            // One container per side holds the items of every group the group set lists for that
            // estimate.
            ITransferContainerDoc tc1 = GetItemsInRooms(ecd1.Virtualizor, grpResult.GroupIDs1);
            ITransferContainerDoc tc2 = GetItemsInRooms(ecd2.Virtualizor, grpResult.GroupIDs2);

            // Items are processed in container order. A later item with a higher score can take
            // over a second-estimate item and send the earlier owner back to search again.
            foreach (ITransferItemDoc item1 in tc1.Items.Items)
            {
                CompareItemAgainstFullSet(tc1, ecd1.EstData, item1, ecd2.EstData, tc2, flags, matches, highestConfidenceLevelsForSecondEst);
            }

            // Refill this with "unplucked" items
            tc1 = GetItemsInRooms(ecd1.Virtualizor, grpResult.GroupIDs1);
            // SetBestMatch removed every perfect match from tc2 during matching, so fresh
            // containers are built that again hold all items of both sides for result creation.
            tc2 = GetItemsInRooms(ecd2.Virtualizor, grpResult.GroupIDs2);

            grpResult.ItemResults = CreateItemResultsFromMatches(ecd1, tc1, ecd2, tc2, matches, highestConfidenceLevelsForSecondEst, ref estResults);
        }


        /// <summary>
        /// Collects the items of every listed group of one estimate into a single new container
        /// created by that estimate's data.
        /// </summary>
        private static ITransferContainerDoc GetItemsInRooms(LaborMinimumVirtualizor virtualizor, List<int> grpIDs)
        {
            ITransferContainerDoc container = virtualizor.EstData.CreateNewTransferContainer();

            int numGroupIDs = grpIDs.Count;
            for (int s = 0; s < numGroupIDs; s++)
            {
                var groupID = grpIDs[s];
                GetItemsInRoom(virtualizor, groupID, container);
            }

            return container;
        }


        private static void GetItemsInRoom(LaborMinimumVirtualizor virtualizor, int grpId, ITransferContainerDoc tc)
        {
            IGroupingDoc grp;
            // A group ID the virtualizor cannot resolve adds nothing to the container.
            if (!virtualizor.Get(grpId, out grp))
            {
                return;
            }

            virtualizor.AddLineItemsToContainer(grp, tc, true, true, false, false);
        }


        private static void CompareItemAgainstFullSet(ITransferContainerDoc tc1, EstDataBase estData1, ITransferItemDoc item1, EstDataBase estData2, ITransferContainerDoc tc2, EstimateComparisonFlags flags,
                                                      ItemMatches bestMatches, ItemMatchConfidences highestConfidenceLevelsForSecondEst)
        {
            // Scores item1 against the items still in tc2, then lets SetBestMatch claim the best
            // of them. SetBestMatch re-enters this pair of calls for any item it displaces.
            ItemMatchConfidences matches2 = FindMatches(estData1, item1, estData2, tc2, flags);

            SetBestMatch(tc1, estData1, item1, estData2, tc2, flags, matches2, bestMatches, highestConfidenceLevelsForSecondEst);
        }


        private static ItemComparisonResults CreateItemResultsFromMatches(EstCompareData ecd1, ITransferContainerDoc tc1, EstCompareData ecd2, ITransferContainerDoc tc2, ItemMatches matches, ItemMatchConfidences highestConfidenceLevelsForSecondEst, ref EstimateComparisonResults estResults)
        {
            ItemComparisonResults itemResults = new ItemComparisonResults();
            // Second-estimate keys already reported. This keeps the '+'/'-' pairing and the final
            // loop from emitting any of them twice.
            HashSet<string> doNotDoItems = new HashSet<string>();

            // Set up Transfer Items
            foreach (ITransferItemDoc item1 in tc1.Items.Items)
            {
                // Every result path for this item needs a container with the item, so it is made
                // before the key checks.
                ITransferContainerWithItem trContainer1 = ecd1.EstData.CreateNewTransferContainerWithItem(item1, tc1);

                string key1 = BuildKey(item1.RefItemID, item1.Act);
                if (key1 == null) continue;

                string key2;
                // With no claim, or a claim lost to a higher-scoring item with nothing else found,
                // the item is reported as removed.
                if (!matches.TryGetValue(key1, out key2) || key2 == null)
                {
                    itemResults.Add(CreateRemovedItemResult(trContainer1, estResults, ecd1, ecd2));
                    continue;
                }

                double confidence;
                // The score comes from the owners table, which SetBestMatch updates whenever it
                // records a claim.
                if (highestConfidenceLevelsForSecondEst.TryGetValue(key2, out confidence))
                {
                    if (SysMath.CompareDoubles(confidence, DISCARD_MATCH_BELOW_CONFIDENCE) < 0)
                    {
                        itemResults.Add(CreateRemovedItemResult(trContainer1, estResults, ecd1, ecd2));
                        continue;
                    }
                }


                int itemID2;
                string act2;
                // SplitKey takes the key's first character as the activity and the rest as the ID.
                SplitKey(key2, out itemID2, out act2);

                // Check if key2 is a '+' act and the matching '-' item hasn't been done yet. 
                if (act2 == "+")
                {
                    // When the match is a '+' item, its '-' counterpart with the same reference ID
                    // is emitted as added just before the matched result. This is skipped if the
                    // counterpart was already reported or some first-estimate item claimed it. The
                    // pair thus stays adjacent in the list.
                    string minusBrefKey = BuildKey(itemID2, "-");
                    string minusOwner;
                    if (minusBrefKey != null && !doNotDoItems.Contains(minusBrefKey)
                        && !matches.FindEst1KeyfromEst2Key(minusBrefKey, out minusOwner))
                    {
                        ITransferItemDoc item2Minus = tc2.Items.GetByItemRefIDAndAct(itemID2, "-");

                        if (item2Minus != null)
                        {
                            ITransferContainerWithItem trContainer2Minus = ecd1.EstData.CreateNewTransferContainerWithItem(item2Minus, tc2);
                            itemResults.Add(CreateAddedItemResult(trContainer2Minus, estResults, ecd1, ecd2));
                            doNotDoItems.Add(minusBrefKey);
                        }
                    }
                }

                // The confidence passed here is the owner's recorded score for key2.
                itemResults.Add(CreateItemResult(ecd1, trContainer1, ecd2, tc2, itemID2, act2, confidence, ref estResults));

                if (key2 != null)
                {
                    if (!doNotDoItems.Contains(key2))
                    {
                        // Marks the matched second-estimate item as done so the final loop does
                        // not also report it as added.
                        doNotDoItems.Add(key2);
                    }
                }


                // Check if item1 is a '-' act and the match hasn't been done yet.
                if (act2 == "-")
                {
                    string key2Change;
                    // Mirrors the '+' case: for a matched '-' item, the unclaimed '+' counterpart
                    // follows the matched result as an added item.
                    string key1Two = BuildKey(itemID2, "+");
                    if (key1Two != null && !doNotDoItems.Contains(key1Two)
                        && !matches.FindEst1KeyfromEst2Key(key1Two, out key2Change))
                    {
                        ITransferItemDoc item2Plus = tc2.Items.GetByItemRefIDAndAct(itemID2, "+");
                        if (item2Plus != null)
                        {
                            ITransferContainerWithItem trContainer2Plus = ecd1.EstData.CreateNewTransferContainerWithItem(item2Plus, tc2);
                            itemResults.Add(CreateAddedItemResult(trContainer2Plus, estResults, ecd1, ecd2));
                            doNotDoItems.Add(key1Two);
                        }
                    }
                }

            }

            // Every second-estimate item that was neither matched nor emitted as a counterpart is
            // reported as added, in container order.
            foreach (ITransferItemDoc item2 in tc2.Items.Items)
            {
                string key2 = BuildKey(item2.RefItemID, item2.Act);
                if (key2 == null || doNotDoItems.Contains(key2))
                {
                    continue;
                }

                ITransferContainerWithItem trContainer2 = ecd1.EstData.CreateNewTransferContainerWithItem(item2, tc2);
                itemResults.Add(CreateAddedItemResult(trContainer2, estResults, ecd1, ecd2));
            }

            return itemResults;
        }


        /// <summary>
        /// Builds a result holding only the second-estimate side. The coverage index is looked up
        /// for the second estimate and stored whether or not the lookup succeeds. Only
        /// TransferItemType.Item entries get differences, amounts and the ItemAdded reason; other
        /// types carry just their ID, activity and coverage index.
        /// </summary>
        private static ItemComparisonResult CreateAddedItemResult(ITransferContainerWithItem container2, EstimateComparisonResults estResults, EstCompareData ecd1, EstCompareData ecd2)
        {
            var trItem2 = container2.Item;

            ItemComparisonResult itemResult = new ItemComparisonResult { ItemID2 = trItem2.RefItemID, ItemAct2 = trItem2.Act };

            int covIdx;
            estResults.GetCoverageIndexFromID(trItem2.KnownCoverageID, false, out covIdx);
            itemResult.ItemCovIndex2 = covIdx;

            if (trItem2.Type == TransferItemType.Item)
            {
                itemResult.SetAllDifferencesTrue();

                FillEstimate2Amts(ecd2, container2, itemResult);

                FillOverandUnderwrites(itemResult);

                FillACVDiffReason(itemResult, ecd1, ecd2, null, container2);
            }

            return itemResult;
        }


        /// <summary>
        /// Mirrors CreateAddedItemResult for the first-estimate side. The reason becomes
        /// ItemRemoved, and the removed item's category is copied into the result when it is not
        /// empty.
        /// </summary>
        private static ItemComparisonResult CreateRemovedItemResult(ITransferContainerWithItem trContainer1, EstimateComparisonResults estResults, EstCompareData ecd1, EstCompareData ecd2)
        {
            ITransferItemDoc trItem1 = trContainer1.Item;

            ItemComparisonResult itemResult = new ItemComparisonResult { ItemID1 = trItem1.RefItemID, ItemAct1 = trItem1.Act };

            int covIdx;
            estResults.GetCoverageIndexFromID(trItem1.KnownCoverageID, true, out covIdx);
            itemResult.ItemCovIndex1 = covIdx;

            if (trItem1.Type == TransferItemType.Item)
            {
                itemResult.SetAllDifferencesTrue();

                FillEstimate1Amts(ecd1, trContainer1, itemResult);

                FillOverandUnderwrites(itemResult);
                FillACVDiffReason(itemResult, ecd1, ecd2, trContainer1, null);
            }

            return itemResult;
        }


        /// <summary>
        /// Prices the item through the estimate's calculator at the item's own activity; the
        /// modifier output is not used. The item part and the recoverable depreciation part are
        /// rounded when present, so every ACV computed from this data uses rounded values.
        /// </summary>
        internal static ProjExtendedPriceData CreateExtendedPriceDataFromItem(EstCompareData ecd, ITransferContainerWithItem trContainer)
        {
            ProjExtendedPriceData epd = new ProjExtendedPriceData();
            string modifier;
            epd.GetFromTransferItem(ecd.Epc, trContainer, trContainer.Item.Act, out modifier);

            var tmpItem = epd.GetItem();
            tmpItem?.Round();

            var tmpRecDeprec = epd.GetRecDeprec();
            tmpRecDeprec?.Round();

            return epd;
        }


        /// <summary>
        /// ACV here is the RCV subtotal minus the base price of the recoverable depreciation part,
        /// or minus 0 when there is no such part. For example, an RCV subtotal of 500 with
        /// depreciation of 120 gives 380.
        /// </summary>
        private static double GetACVFromItem(EstCompareData ecd, ITransferContainerWithItem trContainer)
        {
            ProjExtendedPriceData epd = CreateExtendedPriceDataFromItem(ecd, trContainer);

            double item = epd.GetRcvSubtotal();

            ExtendedPriceData recDeprec = epd.GetRecDeprec();
            double depTotal = recDeprec?.BasePrice ?? 0;

            return item - depTotal;
        }


        /// <summary>
        /// Prices the item as if it had the given quantity. The quantity is written to the shared
        /// item, the ACV is computed, and the old quantity is written back, so callers see the item
        /// unchanged afterwards.
        /// </summary>
        private static double GetACVFromItemWithQty(EstCompareData ecd, ITransferContainerWithItem trContainer, double qty)
        {
            ITransferItemDoc trItem = trContainer.Item;
            double oldQty = trItem.Qty;

            trItem.Qty = qty;
            double newACV = ItemComparison.GetACVFromItem(ecd, trContainer);
            trItem.Qty = oldQty;

            return newACV;
        }


        /// <summary>
        /// Gives the size of the ACV change the quantity alone would cause. Suppose an item has ACV
        /// 120 at quantity 12 and 100 at quantity 10: asking for 10 with prevACV 120 returns 20.
        /// The absolute value makes the direction of the change irrelevant.
        /// </summary>
        private static double ACVDiffFromChangedQty(EstCompareData ecd, ITransferContainerWithItem trContainer, double newQty, double prevACV)
        {
            double itemACV = GetACVFromItemWithQty(ecd, trContainer, newQty);

            return Math.Abs(prevACV - itemACV);
        }


        /// <summary>
        /// Builds a result for a matched pair. The second item is found again in tc2 by reference
        /// ID and activity. Each coverage index is stored only when its lookup succeeds.
        /// </summary>
        private static ItemComparisonResult CreateItemResult(EstCompareData ecd1, ITransferContainerWithItem trContainer1, EstCompareData ecd2, ITransferContainerDoc tc2, int itemID2, string act2, double confidence, ref EstimateComparisonResults estResults)
        {
            ITransferItemDoc trItem1 = trContainer1.Item;
            ITransferItemDoc trItem2 = tc2.Items.GetByItemRefIDAndAct(itemID2, act2);

            ITransferContainerWithItem trContainer2 = ecd1.EstData.CreateNewTransferContainerWithItem(trItem2, tc2);
            ItemComparisonResult itemResult = new ItemComparisonResult
            {
                ItemID1 = trItem1.RefItemID,
                ItemAct1 = trItem1.Act,
                ItemID2 = itemID2,
                ItemAct2 = act2,
                Confidence = confidence
            };

            int covIdx;
            if (estResults.GetCoverageIndexFromID(trItem1.KnownCoverageID, true, out covIdx))
            {
                itemResult.ItemCovIndex1 = covIdx;
            }

            if (estResults.GetCoverageIndexFromID(trItem2.KnownCoverageID, false, out covIdx))
            {
                itemResult.ItemCovIndex2 = covIdx;
            }

            // Differences, amounts and reasons are set only when the first item is a
            // TransferItemType.Item. Pairs of different types score 0 in CompareItems and never
            // become matches, so both sides share the type.
            if (trItem1.Type == TransferItemType.Item)
            {
                itemResult.CategoryDifferent       = trItem1.Cat != trItem2.Cat;
                itemResult.SelectorDifferent       = trItem1.Sel != trItem2.Sel;
                itemResult.ActivityDifferent       = trItem1.Act != trItem2.Act;
                itemResult.DescriptionDifferent    = trItem1.Desc != trItem2.Desc;
                itemResult.CalcDifferent           = trItem1.Calc != trItem2.Calc;
                itemResult.QtyDifferent            = SysMath.CompareDoubles(trItem1.Qty, trItem2.Qty) != 0;
                itemResult.UnitCodeDifferent       = trItem1.Unit != trItem2.Unit;
                // Unit prices are compared rounded to 2 decimal places, each side at its own
                // activity.
                itemResult.UnitPriceDifferent      = SysMath.CompareDoubles(trItem1.GetUnitPrice(trItem1.Act, 2), trItem2.GetUnitPrice(act2, 2)) != 0;
                // ApplyAddonsDifferent records whether IsOPable differs between the two sides.
                itemResult.ApplyAddonsDifferent    = trItem1.IsOPable() != trItem2.IsOPable();
                itemResult.TaxableDifferent        = trItem1.Taxable != trItem2.Taxable;

                FillEstimate1Amts(ecd1, trContainer1, itemResult);
                FillEstimate2Amts(ecd2, trContainer2, itemResult);

                FillOverandUnderwrites(itemResult);
                FillACVDiffReason(itemResult, ecd1, ecd2, trContainer1, trContainer2);
            }

            return itemResult;
        }


        /// <summary>
        /// Sets the default ACV difference reason and ORs the detailed reasons into AcvDiffReasons.
        /// A null first container means an added item and a null second one a removed item; both
        /// take a fixed reason and return early. Every caller fills the amounts first, since the
        /// comparison reads result.ACV1 and ACV2.
        /// </summary>
        private static void FillACVDiffReason(ItemComparisonResult result, EstCompareData ecd1, EstCompareData ecd2, ITransferContainerWithItem trContainer1, ITransferContainerWithItem trContainer2)
        {
            if (trContainer1 == null)
            {
                result.AcvDiffDefaultReason = ItemACVDiffReasons.ItemAdded;
                result.AcvDiffReasons = ItemACVDiffReasons.ItemAdded;
                return;
            }

            if (trContainer2 == null) // Removed Item
            {
                ITransferItemDoc trItem = trContainer1.Item;

                result.AcvDiffDefaultReason = ItemACVDiffReasons.ItemRemoved;
                result.AcvDiffReasons = ItemACVDiffReasons.ItemRemoved;

                if (!string.IsNullOrEmpty(trItem.Cat))
                {
                    result.Category = trItem.Cat;
                }

                return;
            }

            // When the ACVs agree, nothing is set here, so the reasons keep whatever the result
            // already held.
            if (SysMath.CompareDoubles(result.ACV1, result.ACV2) != 0)
            {
                ITransferItemDoc trItem1 = trContainer1.Item;
                ITransferItemDoc trItem2 = trContainer2.Item;

                // Item Code: UnitPrice
                double diffDueToItemCode;
                double diffDueToUnitPrice;
                SetItemResultForUnitPriceDiff(result, trItem1, trItem2, out diffDueToItemCode, out diffDueToUnitPrice);

                // Item Code: Calc, Measurement
                double diffDueToCalculation;
                double diffDueToMeasurements;
                SetItemResultForQtyDiff(ecd2, result, trContainer1, trContainer2, out diffDueToCalculation, out diffDueToMeasurements);

                // Item Code: Depreciation
                double diffDueToDeprec;
                SetItemResultForDeprecDiff(ecd1, ecd2, result, trContainer1, trContainer2, out diffDueToDeprec);


                // The default reason is the factor with the largest contribution. The comparisons
                // are strict, so on a tie the earlier factor wins, in the order item code, unit
                // price, calculation, measurements, depreciation. For example, 24 for unit price
                // and 24 for measurements picks UnitPrice. If every contribution is 0, the reason
                // stays None.
                ItemACVDiffReasons result1 = ItemACVDiffReasons.None;
                double greatest = 0;
                if (SysMath.CompareDoubles(diffDueToItemCode, greatest) > 0)
                {
                    result1 = ItemACVDiffReasons.ItemCode;
                    greatest = diffDueToItemCode;
                }

                if (SysMath.CompareDoubles(diffDueToUnitPrice, greatest) > 0)
                {
                    result1 = ItemACVDiffReasons.UnitPrice;
                    greatest = diffDueToUnitPrice;
                }

                if (SysMath.CompareDoubles(diffDueToCalculation, greatest) > 0)
                {
                    result1 = ItemACVDiffReasons.Calculation;
                    greatest = diffDueToCalculation;
                }

                if (SysMath.CompareDoubles(diffDueToMeasurements, greatest) > 0)
                {
                    result1 = ItemACVDiffReasons.Measurements;
                    greatest = diffDueToMeasurements;
                }

                if (SysMath.CompareDoubles(diffDueToDeprec, greatest) > 0)
                {
                    result1 = ItemACVDiffReasons.Depreciation;
                }

                result.AcvDiffDefaultReason = result1;
            }
        }


        /// <summary>
        /// Handles a unit price that comes back as non-empty text. In that case that side's four
        /// amount groups are cleared instead of priced, and returning true tells the caller to
        /// stop. Otherwise nothing is touched and the caller fills the amounts from the extended
        /// price data.
        /// </summary>
        private static bool FillPriceNoteItemAmts(ITransferItemDoc trItem, ItemComparisonResult result, bool fillAmount1, int numDecPlaces)
        {
            string unitPrice;
            trItem.GetUnitPrice(trItem.Act, out unitPrice, numDecPlaces);

            if (unitPrice.Length > 0)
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
        /// Stores estimate 1's calculator and extended price data on the result first, so
        /// SetItemResultForUnitPriceDiff can later read EPC1's decimal places. The amounts go into
        /// the first side's slots at ItemCovIndex1, so every caller sets that index beforehand.
        /// </summary>
        public static void FillEstimate1Amts(EstCompareData ecd, ITransferContainerWithItem trContainer, ItemComparisonResult result)
        {
            ProjExtendedPriceData epd = CreateExtendedPriceDataFromItem(ecd, trContainer);

            result.EPC1 = ecd.Epc;
            result.EPD1 = epd;

            if (FillPriceNoteItemAmts(trContainer.Item, result, true, result.EPC1.NumUnitPriceDecPlaces))
            {
                return;
            }

            ItemComparison.FillEstimateAmts(result.ItemCovIndex1, epd, result.BaseAmounts.Amounts1, result.SalesTaxes.Amounts1, result.Addons1.Amounts1, result.Addons2.Amounts1);
        }


        /// <summary>
        /// Second-estimate counterpart of FillEstimate1Amts, writing to the Amounts2 slots at
        /// ItemCovIndex2.
        /// </summary>
        public static void FillEstimate2Amts(EstCompareData ecd, ITransferContainerWithItem trContainer, ItemComparisonResult result)
        {
            ProjExtendedPriceData epd = CreateExtendedPriceDataFromItem(ecd, trContainer);

            result.EPC2 = ecd.Epc;
            result.EPD2 = epd;

            if (FillPriceNoteItemAmts(trContainer.Item, result, false, result.EPC2.NumUnitPriceDecPlaces))
            {
                return;
            }

            ItemComparison.FillEstimateAmts(result.ItemCovIndex2, epd, result.BaseAmounts.Amounts2, result.SalesTaxes.Amounts2, result.Addons1.Amounts2, result.Addons2.Amounts2);
        }


        /// <summary>
        /// Fills one side's four amount groups at the given coverage index. For base price, tax,
        /// addons 1 and addons 2 in turn, the item part gives the RCV, the recoverable depreciation
        /// part gives the depreciation, and Calculate.Acv derives the ACV from the two. A missing
        /// part is replaced with a new ExtendedPriceData, so the same calls work for items without
        /// depreciation.
        /// </summary>
        public static void FillEstimateAmts(int covIdx, ProjExtendedPriceData epd, ItemComparisonAmounts baseAmts, ItemComparisonAmounts taxAmts, ItemComparisonAmounts addons1Amts, ItemComparisonAmounts addons2Amts)
        {
            var tmpItem = epd.GetItem() ?? new ExtendedPriceData();
            var tmpRecDeprec = epd.GetRecDeprec() ?? new ExtendedPriceData();

            double value1 = tmpItem.BasePrice;
            baseAmts.SetRcv(covIdx, value1);

            double value2 = tmpRecDeprec.BasePrice;
            baseAmts.SetRecDeprec(covIdx, value2);

            baseAmts.SetAcv(covIdx, Calculate.Acv(value1, value2, null));


            value1 = tmpItem.GetTax();
            taxAmts.SetRcv(covIdx, value1);

            value2 = tmpRecDeprec.GetTax();
            taxAmts.SetRecDeprec(covIdx, value2);

            taxAmts.SetAcv(covIdx, Calculate.Acv(value1, value2, null));


            value1 = tmpItem.GetAddons1Total();
            addons1Amts.SetRcv(covIdx, value1);

            value2 = tmpRecDeprec.GetAddons1Total();
            addons1Amts.SetRecDeprec(covIdx, value2);

            addons1Amts.SetAcv(covIdx, Calculate.Acv(value1, value2, null));


            value1 = tmpItem.GetAddons2Total();
            addons2Amts.SetRcv(covIdx, value1);

            value2 = tmpRecDeprec.GetAddons2Total();
            addons2Amts.SetRecDeprec(covIdx, value2);

            addons2Amts.SetAcv(covIdx, Calculate.Acv(value1, value2, null));
        }


        /// <summary>
        /// Builds the over- and underwrite figures of all four amount groups. Every caller runs it
        /// after filling the amounts of the sides it has.
        /// </summary>
        private static void FillOverandUnderwrites(ItemComparisonResult result)
        {
            result.BaseAmounts.CreateOverAndUnderwrites();
            result.SalesTaxes.CreateOverAndUnderwrites();
            result.Addons1.CreateOverAndUnderwrites();
            result.Addons2.CreateOverAndUnderwrites();
        }


        /// <summary>
        /// Set the result for unit price discrepancies.  Check for changes in the itemCode or unitPrice.
        /// </summary>
        private static void SetItemResultForUnitPriceDiff(ItemComparisonResult result, ITransferItemDoc trItem1, ITransferItemDoc trItem2, 
                                                          out double diffDueToItemCode, out double diffDueToUnitPrice)
        {
            diffDueToItemCode = 0;
            diffDueToUnitPrice = 0;

            // Each side's unit price is rounded to its own estimate's unit price decimal places.
            // These are read from the calculators that FillEstimate1Amts and FillEstimate2Amts
            // stored on the result.
            double unitPrice1 = trItem1.GetUnitPrice(trItem1.Act, result.EPC1.NumUnitPriceDecPlaces);
            double unitPrice2 = trItem2.GetUnitPrice(trItem2.Act, result.EPC2.NumUnitPriceDecPlaces);

            if (SysMath.CompareDoubles(unitPrice1, unitPrice2) == 0)
            {
                return;
            }
            
            double priceImpact;
            // A zero unit price on one side charges the whole ACV of the other side to the price
            // change.
            if (SysMath.CompareDoubles(unitPrice1, 0) == 0)
            {
                priceImpact = result.ACV2;
            }
            else if (SysMath.CompareDoubles(unitPrice2, 0) == 0)
            {
                priceImpact = result.ACV1;
            }
            else
            {
                // Scales the second ACV by the price ratio and takes the change as the impact. For
                // unit prices 10 and 12 and an ACV2 of 120, the ratio is 1.2, the revised price is
                // 144 and the impact is 24.
                double percentDiff = (unitPrice2 / unitPrice1);
                
                // Use ExtCalcAmts.Rcv rather than result.ACV2 if you want to consider depreciation. 
                // Currently, depreciation is considered for calcs, but deprec is not considered for unit prices.
                double revisedExtPrice = SysMath.Round(result.ACV2 * percentDiff, result.EPC1.NumUnitPriceDecPlaces);
                priceImpact = Math.Abs(result.ACV2 - revisedExtPrice);
            }
            
            // Same category, selector and activity mean only the price changed. Otherwise the item
            // code counts as changed and the impact is charged to it. If either side's price is
            // marked as modified, UnitPrice is flagged too, but the amount still goes to the item
            // code.
            if (!result.CategoryDifferent && !result.SelectorDifferent && !result.ActivityDifferent)
            {
                result.AcvDiffReasons |= ItemACVDiffReasons.UnitPrice; // Safe, because the item codes are the same
                diffDueToUnitPrice = priceImpact;
            }
            else
            {
                result.AcvDiffReasons |= ItemACVDiffReasons.ItemCode;
            
                if (!trItem1.UnitPriceModified && !trItem2.UnitPriceModified)
                {
                    diffDueToItemCode = priceImpact;
                }
                else
                {
                    result.AcvDiffReasons |= ItemACVDiffReasons.UnitPrice;
                    diffDueToItemCode = priceImpact;
                }
            }
        }


        /// <summary>
        /// Set the result for qty differences.  Check for changes in the qty or calc.
        /// </summary>
        private static void SetItemResultForQtyDiff(EstCompareData ecd2, ItemComparisonResult result, ITransferContainerWithItem trContainer1, ITransferContainerWithItem trContainer2, 
                                                    out double diffDueToCalculation, out double diffDueToMeasurements)
        {
            ITransferItemDoc trItem1 = trContainer1.Item;
            ITransferItemDoc trItem2 = trContainer2.Item;

            diffDueToCalculation = 0;
            diffDueToMeasurements = 0;

            // Equal quantities contribute nothing to calculation or measurements.
            if (SysMath.CompareDoubles(trItem1.Qty, trItem2.Qty) == 0)
            {
                return;
            }
            
            // qtyChangedACV is how far the second ACV moves if the second item takes the first
            // item's quantity.
            double qtyChangedACV = ItemComparison.ACVDiffFromChangedQty(ecd2, trContainer2, trItem1.Qty, result.ACV2);
            // Identical calculation text, ignoring spaces, means the quantity change came from
            // measurements alone.
            if (SysMath.CompareDoubles(ItemComparison.CompareCalcs(trItem1, trItem2), 1) == 0)
            {
                result.AcvDiffReasons |= ItemACVDiffReasons.Measurements;
                diffDueToMeasurements = qtyChangedACV;
                return;
            }

            result.AcvDiffReasons |= ItemACVDiffReasons.Calculation;

            double val;
            bool calcNotHalted;
            string note;
            // Evaluates the first item's calculation in the second estimate for the second item's
            // group and item. If that yields a quantity other than the first item's, the change is
            // split between calculation and measurements. Example: quantities 10 and 12, ACV2 of
            // 120, ACV 100 at 10, and the calc evaluating to 11 with ACV 110. Then qtyChangedACV
            // is 20 and qty2ChangedACV is 10, so calculation gets 10 and measurements gets 10.
            if (ecd2.EstData.EvaluateCalculationAndFormula(null, trItem2, trItem1.Calc, trItem2.RefGrpID, trItem2.RefItemID, out val, out calcNotHalted, true, false, out note, true))
            {
                if (SysMath.CompareDoubles(trItem1.Qty, val) != 0)
                {
                    result.AcvDiffReasons |= ItemACVDiffReasons.Measurements;
                    double qty2ChangedACV = ItemComparison.ACVDiffFromChangedQty(ecd2, trContainer2, val, result.ACV2);
                    diffDueToCalculation = qty2ChangedACV;
                    diffDueToMeasurements = (qtyChangedACV - qty2ChangedACV);
                }
                else
                {
                    diffDueToCalculation = qtyChangedACV;
                }
            }
            else
            {
                // If evaluation fails, measurements are flagged, but the whole quantity change is
                // charged to the calculation.
                result.AcvDiffReasons |= ItemACVDiffReasons.Measurements;
                diffDueToCalculation = qtyChangedACV;
            }
        }

        private static void SetItemResultForDeprecDiff(EstCompareData ecd1, EstCompareData ecd2, ItemComparisonResult result, ITransferContainerWithItem trContainer1, ITransferContainerWithItem trContainer2, out double diffDueToDeprec)
        {
            ITransferItemDoc trItem1 = trContainer1.Item;
            ITransferItemDoc trItem2 = trContainer2.Item;

            diffDueToDeprec = 0;

            // Nothing is charged when both items would get the same depreciation under their
            // estimates' settings.
            if (ItemComparison.WillGenerateSameDeprecPercentages(ecd1, ecd2, trItem1, trItem2))
            {
                return;
            }

            result.AcvDiffReasons |= ItemACVDiffReasons.Depreciation;

            // Create a new local epc object from the received epc object.  Set the deprec properties from the epc of estimate 1.
            ProjExtendedPriceCalculator epc = new ProjExtendedPriceCalculator(ecd2.Epc)
            {
                MaxDepRate = ecd1.Epc.MaxDepRate,
                IgnoreItemDeprUnder = ecd1.Epc.IgnoreItemDeprUnder,

                IsDepreciateAddons = ecd1.Epc.IsDepreciateAddons,
                IsDepreciateMaterial = ecd1.Epc.IsDepreciateMaterial,
                IsDepreciateNonMaterial = ecd1.Epc.IsDepreciateNonMaterial,
                IsDepreciateRemoval = ecd1.Epc.IsDepreciateRemoval,
                IsDepreciateTaxes = ecd1.Epc.IsDepreciateTaxes
            };

            // Pairs the altered calculator with the second estimate's virtualizor, so the second
            // item is priced within its own estimate.
            EstCompareData ecd = new EstCompareData(ecd2.Virtualizor, epc);

            // The second item's depreciation fields are saved, overwritten with the first item's,
            // used for one pricing, and then written back, so the second item ends unchanged. The
            // impact is how far the second ACV moves under the first estimate's depreciation.
            bool tmpReco = trItem2.Recoverable;
            DeprecType tmpDepType = trItem2.DeprecType;
            double tmpDeprec = trItem2.Deprec;
            double tmpLifeExp = trItem2.LifeExpectancy;
            double tmpAge = trItem2.Age;

            trItem2.Recoverable = trItem1.Recoverable;
            trItem2.DeprecType = trItem1.DeprecType;
            trItem2.Deprec = trItem1.Deprec;
            trItem2.LifeExpectancy = trItem1.LifeExpectancy;
            trItem2.Age = trItem1.Age;

            double depMethodChangedACV = ItemComparison.GetACVFromItem(ecd, trContainer2);

            trItem2.Recoverable = tmpReco;
            trItem2.DeprecType = tmpDepType;
            trItem2.Deprec = tmpDeprec;
            trItem2.LifeExpectancy = tmpLifeExp;
            trItem2.Age = tmpAge;

            diffDueToDeprec = Math.Abs(result.ACV2 - depMethodChangedACV);
        }


        /// <summary>
        /// Returns false at the first difference found. It checks the recoverable flag, the
        /// depreciation type, the calculators' limits and depreciate switches, and finally the
        /// items' depreciation value, which is compared for every type.
        /// </summary>
        private static bool WillGenerateSameDeprecPercentages(EstCompareData ecd1, EstCompareData ecd2, ITransferItemDoc trItem1, ITransferItemDoc trItem2)
        {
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


            // Age, maximum percent, life expectancy and condition are compared only for the
            // age type.
            if (trItem1.DeprecType == DeprecType.Age)
            {
                if (SysMath.CompareDoubles(trItem1.Age, trItem2.Age) != 0) return false;
                if (SysMath.CompareDoubles(trItem1.MaxDeprecPercent, trItem2.MaxDeprecPercent) != 0) return false;
                if (SysMath.CompareDoubles(trItem1.LifeExpectancy, trItem2.LifeExpectancy) != 0) return false;
                if (trItem1.DeprecCondition != trItem2.DeprecCondition) return false;
            }


            if (SysMath.CompareDoubles(trItem1.Deprec, trItem2.Deprec) != 0) return false;

            return true;
        }


        /// <summary>
        /// Claims at most one second-estimate key for item1, taking the candidate FindBestMatch
        /// returns on each pass. A key already held at an equal or higher score is dropped and the
        /// next candidate tried, so the earlier holder wins ties. A key held at a lower score is
        /// taken over, and the displaced first-estimate item is searched again. If the candidates
        /// run out, item1 stays unmatched.
        /// </summary>
        private static void SetBestMatch(ITransferContainerDoc tc1, EstDataBase estData1, ITransferItemDoc item1, EstDataBase estData2, ITransferContainerDoc tc2, EstimateComparisonFlags flags,
                                         ItemMatchConfidences matches2, ItemMatches bestMatches, ItemMatchConfidences highestConfidenceLevelsForSecondEst)
        {
            string key1 = BuildKey(item1.RefItemID, item1.Act);
            string key2;
            double conf;

            // While loop required because the match may subsequently be removed.
            while (key1 != null && (matches2.FindBestMatch(out key2, out conf) && key2 != null))
            {
                // Remove a perfect match from possible dups. Other confidences may be discarded later if we learn 
                // they are no longer the best match for this estimate.
                if (SysMath.CompareDoubles(conf, 1) == 0)
                {
                    int id;
                    string act;
                    SplitKey(key2, out id, out act);
                    
                    // A perfect match is taken out of tc2 so later first-estimate items no longer
                    // score against it. This is why CompareItemsInGroupSet rebuilds the containers
                    // afterwards.
                    tc2.Items.RemoveByItemRefIDAndAct(id, act);
                }

                double otherConf;
                if (highestConfidenceLevelsForSecondEst.TryGetValue(key2, out otherConf))
                {
                    if (SysMath.CompareDoubles(otherConf, conf) >= 0)
                    {
                        // Removing the key lets the next FindBestMatch call return another
                        // candidate.
                        matches2.Remove(key2);
                        continue;
                    }

                    string otherEstKey1;
                    // The previous match for this second estimate is stored.
                    bool prevFound = bestMatches.FindEst1KeyfromEst2Key(key2, out otherEstKey1);

                    // The new claim and score are written before the previous owner is released.
                    // When that owner searches again, it sees key2 held at a higher score and
                    // passes over it.
                    bestMatches.Add(key1, key2);
                    highestConfidenceLevelsForSecondEst[key2] = conf;

                    if (prevFound && otherEstKey1 != null)
                    {
                        bestMatches.Remove(otherEstKey1);

                        int otherEstID;
                        string otherEstAct;
                        SplitKey(otherEstKey1, out otherEstID, out otherEstAct);
                        ITransferItemDoc otherItem1 = tc1.Items.GetByItemRefIDAndAct(otherEstID, otherEstAct);
                        if (otherItem1 != null)
                        {
                            // The recursive search recomputes the displaced item's scores against
                            // what is left in tc2 and may in turn displace another owner.
                            CompareItemAgainstFullSet(tc1, estData1, otherItem1, estData2, tc2, flags, bestMatches, highestConfidenceLevelsForSecondEst);
                        }
                    }
                }
                else
                {
                    // First claim on key2, recorded in both tables.
                    bestMatches.Add(key1, key2);
                    highestConfidenceLevelsForSecondEst.Add(key2, conf);
                }

                break;
            }
        }

        
        /// <summary>
        /// Scores item1 against every item still in tc2 and keeps only positive scores, keyed by
        /// the second item's key. A perfect score replaces all earlier candidates and ends the
        /// scan, leaving that one key with score 1.
        /// </summary>
        private static ItemMatchConfidences FindMatches(EstDataBase estData1, ITransferItemDoc item1, 
                                                        EstDataBase estData2, ITransferContainerDoc tc2, EstimateComparisonFlags flags)
        {
            ItemMatchConfidences matches = new ItemMatchConfidences();

            foreach (ITransferItemDoc item2 in tc2.Items.Items)
            {
                if (item2 == null)
                {
                    continue;
                }

                double conf = ItemComparison.CompareItems(estData1, item1, estData2, item2, flags);

                if (SysMath.CompareDoubles(conf, 0) <= 0)
                {
                    continue;
                }

                string key2 = BuildKey(item2.RefItemID, item2.Act);

                // Time to optimize CompareItems!
                if (SysMath.CompareDoubles(conf, 1) == 0)
                {
                    matches.Clear();
                    matches.Add(key2, 1);
                    break;
                }

                matches.Add(key2, conf);
            }

            return matches;
        }


        /// <summary>
        /// When constructing an API, the item codes are compared individually to produce a percentage 
        /// match, which is then compared to the percentage matches of other items. The best match is 
        /// the one with the best combined percentage.  
        /// 
        /// Each variable is compared to each other to determine a confidence level, which is a value 
        /// from 0 to 1. Certain variables determine a specific threshold of importance for determining 
        /// the overall confidence level.  For example, Unit Code is the most important item code, 
        /// because if it is different, the API is reset to 0.  Act is the second most important item code.
        /// </summary>
        public static double CompareItems(EstDataBase estData1, ITransferItemDoc item1, EstDataBase estData2, ITransferItemDoc item2, EstimateComparisonFlags flags)
        {
            // Items of different types never match, nor does a labor minimum against a plain item.
            if (item1.Type != item2.Type || IsMixedItemAndLaborMinimum(item1, item2))
            {
                return 0;
            }

            ConfidenceFactor conf = new ConfidenceFactor();

            double val;
            if (SysMath.IsFlagOn((uint)flags, FLAG_SEL_CODE_SYMBOLS_REMOVED))
            {
                // IDs score only 1 or 0. With bit 4 also set, a pair whose IDs and activities both
                // score 1 gets 1 without the other tests.
                val = ItemComparison.CompareIDs(item1, item2);

                // OPTIMIZATION - If the DB is the same, we can cut out here and save a lot of processing time.
                if (SysMath.IsFlagOn((uint)flags, FLAG_SEL_CODE_LAST_CHAR_DIFF)
                    && SysMath.CompareDoubles(val, 1d) == 0
                    && SysMath.CompareDoubles(ItemComparison.CompareActivities(item1, item2), 1d) == 0)
                {
                    return 1;
                }

                // Without the early exit, the ID score is weighed together with the other tests.
                conf.AddWeightedValue(val, WEIGHT_ID);
            }

            switch (item1.Type)
            {
                case TransferItemType.Item:

                    conf.AddWeightedValue(ItemComparison.CompareUnitCodes(item1, item2), WEIGHT_UNIT_CODE_SUCCESS, WEIGHT_UNIT_CODE_FAIL);

                    conf.AddWeightedValue(ItemComparison.CompareActivities(item1, item2), WEIGHT_ACT_SUCCESS, WEIGHT_ACT_FAIL);


                    val = ItemComparison.CompareCatCodes(estData1, item1.Cat, estData2, item2.Cat);

                    conf.AddWeightedValue(val, WEIGHT_CAT_SUCCESS, WEIGHT_CAT_FAIL);

                    // The selector test is told whether item1 is a labor minimum and whether the
                    // category score was exactly 1. CompareSelCodes uses this to give labor
                    // minimums in differing categories a selector score of 0.
                    conf.AddWeightedValue(ItemComparison.CompareSelCodes(item1.Sel, item2.Sel, item1.RefLabMinID > 0, SysMath.CompareDoubles(val, 1) == 0), WEIGHT_SEL_SUCCESS, WEIGHT_SEL_FAIL);

                    conf.AddWeightedValue(ItemComparison.CompareCalcs(item1, item2), WEIGHT_CALC);

                    conf.AddWeightedValue(ItemComparison.CompareQty(item1, item2), WEIGHT_QTY);

                    conf.AddWeightedValue(ItemComparison.CompareUnitPrices(item1, item2), WEIGHT_UNIT_PRICE);

                    break;

                // Notes, images and sounds add no tests beyond the optional ID test.
                case TransferItemType.Note:
                    break;
                case TransferItemType.Image:
                    break;
                case TransferItemType.Sound:
                    break;
            }


            return conf.Value;
        }


        /// <summary>
        /// True when exactly one of the two items is a labor minimum, that is, has a positive
        /// RefLabMinID.
        /// </summary>
        private static bool IsMixedItemAndLaborMinimum(ITransferItemDoc item1, ITransferItemDoc item2)
        {
            return (((item1.RefLabMinID > 0) != (item2.RefLabMinID > 0)));
        }


        /// <summary>
        /// Decides on item1 alone: a zero RefLabMinID compares reference item IDs, otherwise labor
        /// minimum IDs. CompareItems has already rejected mixed pairs, so both items are of the
        /// same kind here.
        /// </summary>
        public static double CompareIDs(ITransferItemDoc item1, ITransferItemDoc item2)
        {
            if (item1.RefLabMinID == 0)
            {
                // Only use this flag when ref_lab_min_id are both zero.
                return item1.RefItemID == item2.RefItemID ? 1 : 0;
            }

            // If they are labor minimums, check if the ref_lab_min_id are the same.
            return item1.RefLabMinID == item2.RefLabMinID ? 1 : 0;
        }


        /// <summary>
        /// Exact, case-sensitive string match; any difference scores 0.
        /// </summary>
        public static double CompareUnitCodes(ITransferItemDoc item1, ITransferItemDoc item2)
        {
            string code = item1.Unit;
            return (code == item2.Unit) ? 1 : 0;
        }


        /// <summary>
        /// Tests both directions and keeps the larger score, so the result is symmetric even though
        /// the R-versus-plus rule is one-sided. 'R' against '+' and '+' against 'R' both give 0.4.
        /// </summary>
        public static double CompareActivities(ITransferItemDoc item1, ITransferItemDoc item2)
        {
            double actConf = CompareAct1AgainstAct2(item1.Act, item2.Act);
            double actConf2 = CompareAct1AgainstAct2(item2.Act, item1.Act);

            return Math.Max(actConf, actConf2);
        }


        /// <summary>
        /// Checks in order: equal codes give 1, IsPartOf gives 0.7, act1 'R' with act2 '+' gives
        /// 0.4, and anything else gives 0.
        /// </summary>
        internal static double CompareAct1AgainstAct2(string act1, string act2)
        {
            if (act1 == act2)
            {
                return 1;
            }

            if (Activity.IsPartOf(act1, act2))
            {
                return PROB_ACT_CODE_CONTAINS;
            }

            if (act1 == "R" && act2 == "+")
            {
                return PROB_ACT_CODE_R_VERSUS_PLUS;
            }

            return 0;
        }


        // Evaluates to 1 if same, otherwise to the confidence of the first partial match whose
        //  category tag both categories carry.
        // Best case - 1
        // Worst case - 0
        public static double CompareCatCodes(EstDataBase estData1, string cat1, EstDataBase estData2, string cat2)
        {
            // Identical category strings return before any tag lookup.
            if (cat1 == cat2)
            {
                return 1;
            }

            // compare the tags of the partial match categories
            foreach (var partialCatMatch in _partialCatMatches)
            {
                double conf = ItemComparison.ComparePartialCatMatch(partialCatMatch, estData1, cat1, estData2, cat2);

                if (SysMath.CompareDoubles(conf, 0) > 0)
                {
                    return conf;
                }
            }

            return 0;
        }


        /// <summary>
        /// Scores only when both categories carry the entry's tag, each checked in its own
        /// estimate; a tag on one side alone gives 0.
        /// </summary>
        public static double ComparePartialCatMatch(PartialCatMatch partialCatMatch, EstDataBase estData1, string cat1, EstDataBase estData2, string cat2)
        {
            bool cat1HasTag = false, cat2HasTag = false;

            if (estData1.Estimate.CategoryHasTag(cat1, partialCatMatch.Cat))
            {
                cat1HasTag = true;
            }


            if (estData2.Estimate.CategoryHasTag(cat2, partialCatMatch.Cat))
            {
                cat2HasTag = true;
            }


            if (cat1HasTag && cat2HasTag)
            {
                return partialCatMatch.Confidence;
            }


            return 0;
        }


        /// <summary>
        /// Tries every combination of alterations and keeps the highest score, so the combination
        /// with the largest factor product that makes the codes equal wins. 'REM2B' against 'REM3B'
        /// gives 0.8 by removing numbers. 'REMA+' against 'REMAV' gives 0.85 times 0.75, about
        /// 0.64, by removing symbols and then the last character. Unaltered equal codes give 1.
        /// </summary>
        public static double CompareSelCodes(string sel1, string sel2, bool areLabMins, bool catsMatchExactly)
        {
            double bestMatch = 0;

            // We don't want to match labor minimums unless the categories are a 100% match.
            if (areLabMins && !catsMatchExactly)
            {
                return bestMatch;
            }

            // i runs over the values 0 through 62, each read as a set of FLAG_SEL_CODE bits.
            for (uint i = FLAG_SEL_CODE_NO_ALTERATIONS; i < FLAG_SEL_CODE_NEXT_BIT_TO_USE - 1; i++)
            {
                double conf = ItemComparison.ComparSelCodesOnFlags(sel1, sel2, i);

                if (SysMath.CompareDoubles(conf, bestMatch) > 0)
                {
                    bestMatch = conf;
                }
            }

            return bestMatch;
        }


        public static double ComparSelCodesOnFlags(string selCode1, string selCode2, uint alterTypes)
        {
            // Starts at 1 and is multiplied by each applied alteration's factor. Because of the
            // else-if chains, the one-character bit wins over the two-character bit when both are
            // set.
            double value = 1;

            // since all versions will include symbols and numbers NOT bing a match, it does come earlier
            //  than the following blocks, which only leaves the case of symbols and numbers not existing
            //  in both sel codes.
            if (SysMath.IsFlagOn(alterTypes, FLAG_SEL_CODE_SYMBOLS_REMOVED))
            {
                value *= FACT_SEL_CODE_SYMBOLS_REMOVED;

                selCode1 = StripSymbolsFromSelCode(selCode1);
                selCode2 = StripSymbolsFromSelCode(selCode2);
            }

            if (SysMath.IsFlagOn(alterTypes, FLAG_SEL_CODE_NUMBERS_REMOVED))
            {
                value *= FACT_SEL_CODE_NUMBERS_REMOVED;

                selCode1 = StripNumbersFromSelCode(selCode1);
                selCode2 = StripNumbersFromSelCode(selCode2);
            }


            // Handle case if both missing 1
            if (SysMath.IsFlagOn(alterTypes, FLAG_SEL_CODE_LAST_CHAR_DIFF))
            {
                // This branch multiplies by PROB_ACT_CODE_CONTAINS, which is 0.7.
                value *= PROB_ACT_CODE_CONTAINS;

                // Need to strip off both since they could both have the same last character, and
                //  we are trying to mimic one missing character.
                if (selCode1.Length > 2 && selCode2.Length > 2)
                {
                    // Both codes lose their last character only if each is longer than 2; shorter
                    // codes are compared as they are, still with the 0.7 factor. A trailing symbol
                    // or digit refuses the cut, and the combination scores 0.
                    if (!StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode1, 1) ||
                        !StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode2, 1))
                    {
                        return 0;
                    }
                }
            }
            else if (SysMath.IsFlagOn(alterTypes, FLAG_SEL_CODE_LAST_TWO_CHARS_DIFF))
            {
                value *= FACT_SEL_CODE_LAST_TWO_CHARS_DIFF;

                if (selCode1.Length > 3 && selCode2.Length > 3)
                {
                    if (!StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode1, 2) ||
                        !StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode2, 2))
                    {
                        return 0;
                    }
                }
            }


            // Handle case if last character is missing
            if (SysMath.IsFlagOn(alterTypes, FLAG_SEL_CODE_LAST_CHAR_MISSING))
            {
                value *= FACT_SEL_CODE_LAST_CHAR_MISSING;

                // Only a length difference of exactly one lets the longer code drop its last
                // letter, so 'REMAV' against 'REMA' becomes 'REMA' against 'REMA'. Any other
                // length difference scores 0 for this combination.
                if (selCode1.Length == selCode2.Length + 1)
                {
                    if (!StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode1, 1))
                    {
                        return 0;
                    }
                }
                else if (selCode2.Length == selCode1.Length + 1)
                {
                    if (!StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode2, 1))
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            else if (SysMath.IsFlagOn(alterTypes, FLAG_SEL_CODE_LAST_TWO_CHARS_MISSING))
            {
                value *= FACT_SEL_CODE_LAST_TWO_CHARS_MISSING;

                // Same as the one-character case, for a length difference of exactly two.
                if (selCode1.Length == selCode2.Length + 2)
                {
                    if (!StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode1, 2))
                    {
                        return 0;
                    }
                }
                else if (selCode2.Length == selCode1.Length + 2)
                {
                    if (!StripCharsFromEndIfNotSymbolsOrNumbers(ref selCode2, 2))
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }


            // Returns the product of the applied factors; for example, removing symbols and
            // numbers gives 0.85 times 0.8, which is 0.68.
            if (selCode1 == selCode2)
            {
                return value;
            }

            return 0;
        }


        /// <summary>
        /// Equal text scores 1. Otherwise both are compared again with every space removed, so '2 *
        /// 3' matches '2*3'; any other difference scores 0.
        /// </summary>
        public static double CompareCalcs(ITransferItemDoc item1, ITransferItemDoc item2)
        {
            if (item1.Calc == item2.Calc)
            {
                return 1;
            }

            string calc1 = item1.Calc.Replace(" ", "");
            string calc2 = item2.Calc.Replace(" ", "");

            return (calc1 == calc2) ? 1 : 0;
        }


        /// <summary>
        /// Compares the quantities without the credit adjustment, so quantities of opposite sign
        /// give a negative score.
        /// </summary>
        public static double CompareQty(ITransferItemDoc item1, ITransferItemDoc item2)
        {
            double qty1 = item1.Qty;
            double qty2 = item2.Qty;

            return ItemComparison.CompareAmounts(qty1, qty2);
        }


        public static double CompareUnitPrices(ITransferItemDoc item1, ITransferItemDoc item2)
        {
            string unitPrice1;
            string unitPrice2;
            double val1 = item1.GetUnitPrice(item1.Act, out unitPrice1, 6);
            double val2 = item2.GetUnitPrice(item2.Act, out unitPrice2, 6);

            // Unit prices are read at 6 decimal places. When both come with text, the texts must
            // be equal; text on one side only scores 0.
            if (unitPrice1.Length > 0 && unitPrice2.Length > 0)
            {
                return unitPrice1 == unitPrice2 ? 1 : 0;
            }
            else if ((unitPrice1.Length > 0 && unitPrice2.Length == 0) ||
                     (unitPrice1.Length == 0 && unitPrice2.Length > 0))
            {
                return 0;
            }
            else
            {
                // With no text on either side, the numeric prices are compared as amounts, using
                // the credit adjustment when DoCreditComparison allows it.
                bool isCreditComparison = ItemComparison.DoCreditComparison(item1.CreditItem, item2.CreditItem, val1, val2);
                return ItemComparison.CompareAmounts(val1, val2, isCreditComparison);
            }
        }


        /// <summary>
        /// Creates a comparison value for amt1 versus amt2, adjusting for credits.
        /// </summary>
        public static double CompareAmounts(double amt1, double amt2, bool isCreditComparison = false)
        {
            // Both zero is a perfect match and exactly one zero is no match, which also keeps the
            // division below from dividing by zero.
            bool amt1IsZero = SysMath.IsZero(amt1);
            bool amt2IsZero = SysMath.IsZero(amt2);

            if (amt1IsZero && amt2IsZero)
            {
                return 1;
            }

            if (amt1IsZero || amt2IsZero)
            {
                return 0;
            }

            double comparison;
            // Divides the smaller magnitude by the larger, so same-sign values score up to 1: 4
            // against 5 gives 0.8. Opposite signs give a negative ratio, such as -0.5 for 10
            // against -5, which the credit case turns into 0.5.
            if (SysMath.CompareDoubles(Math.Abs(amt1), Math.Abs(amt2)) > 0)
            {
                comparison = (amt2 / amt1);
            }
            else
            {
                comparison = (amt1 / amt2);
            }

            // if the comparison is between a positive and a negative, make the comparison positive
            if (isCreditComparison && SysMath.CompareDoubles(comparison, 0) == -1)
            {
                comparison = Math.Abs(comparison);
            }

            return comparison;
        }

        
        /// <summary>
        /// Tests to see if we should to a comparison taking into account credits.
        /// </summary>
        internal static bool DoCreditComparison(bool amt1IsCredit, bool amt2IsCredit, double amt1, double amt2)
        {
            // We should compare credits if either item is a credit, and the amount is negative
            return (amt1IsCredit && SysMath.CompareDoubles(amt1, 0) == -1) ||
                   (amt2IsCredit && SysMath.CompareDoubles(amt2, 0) == -1);
        }


        /// <summary>
        /// Removes numChars characters from the end of sel one at a time. It returns false if sel
        /// is too short or the character about to go is a symbol or digit. Characters already
        /// removed stay removed in the ref argument, and callers then return 0. For 'REMO' with 2,
        /// the result is 'RE'.
        /// </summary>
        public static bool StripCharsFromEndIfNotSymbolsOrNumbers(ref string sel, int numChars)
        {
            if (sel.Length < numChars)
            {
                return false;
            }

            for (int i = 0; i < numChars; i++)
            {
                char lastChar = sel[sel.Length - 1];

                if (SEL_CODE_SYMBOLS.IndexOf(lastChar) >= 0 || SEL_CODE_NUMBERS.IndexOf(lastChar) >= 0)
                {
                    return false;
                }

                sel = sel.Substring(0, sel.Length - 1);
            }

            return true;
        }


        /// <summary>
        /// Used by the symbols-removed alteration, applied to both codes before they are compared.
        /// </summary>
        public static string StripSymbolsFromSelCode(string sel)
        {
            return CompareRoutines.RemoveCharactersFromString(sel, SEL_CODE_SYMBOLS);
        }


        public static string StripNumbersFromSelCode(string sel)
        {
            return CompareRoutines.RemoveCharactersFromString(sel, SEL_CODE_NUMBERS);
        }


        // Note: It is very important that we don't use a ref, since this is a main looping funciton of 
        //  this entire set! Must use the id and act, otherwise we may be adjusting the value of the 
        //  original object.
        public static string BuildKey(int id, string act)
        {
            // The key is the activity followed by the decimal ID, so activity 'R' and ID 123 give
            // 'R123'. The key is what tells '+' and '-' items with the same ID apart.
            return act + id.ToString();
        }


        public static void SplitKey(string key, out int id, out string act)
        {
            // Takes the first character as the activity and parses the rest as the ID; if the
            // parse fails, int.TryParse leaves id at 0.
            act = key.Substring(0, 1);
            int.TryParse(key.Substring(1), out id);
        }


        /// <summary>
        /// Pairs an estimate's virtualizor with the price calculator used to price its items.
        /// SetItemResultForDeprecDiff also builds one with an altered calculator for a single
        /// what-if pricing.
        /// </summary>
        public class EstCompareData
        {
            public LaborMinimumVirtualizor Virtualizor { get; private set; }


            public ProjExtendedPriceCalculator Epc { get; private set; }


            /// <summary>
            /// Read through the virtualizor each time it is used.
            /// </summary>
            public EstDataBase EstData => Virtualizor.EstData;


            public EstCompareData(LaborMinimumVirtualizor virtualizor, ProjExtendedPriceCalculator epc)
            {
                Virtualizor = virtualizor;
                Epc = epc;
            }
        }


        /// <summary>
        /// One row of the partial category table: the tag both categories must carry and the
        /// confidence that pair then earns.
        /// </summary>
        public struct PartialCatMatch
        {
            public CategoryTag Cat;


            public double Confidence;
        }
    }
}
