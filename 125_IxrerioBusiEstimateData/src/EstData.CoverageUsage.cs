/*
 * Coverage and sub-coverage bookkeeping for an estimate document. The code moves coverage and
 * sub-coverage IDs between records in payment tracker distributions, permits and fees, labor
 * minimums, summary items and item notes. It checks whether a coverage or sub-coverage is still
 * referenced, removes the ones that are not, and merges another coverage set into this one while
 * filling old-to-new ID maps for the caller. It also walks the grouping tree depth first from
 * RootGrpID to collect transfer items for management information review and jewelry import, and it
 * answers variable lookups for groupings. MergeCoverages must finish its base-coverage pass before
 * MergeAdditionalCoverages runs, because that second pass reads the ID map the first pass built.
 * Every collection is walked with the GetFirst/GetNext do-while pattern, so an empty collection
 * skips the loop body entirely.
 */
using System;
using System.Collections.Generic;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{
    public partial class EstData : EstimateDoc, IJewelryInformationProvider
    {
        /// <summary>
        /// Moves one coverage's payment distribution onto another in every payment, then repeats
        /// the same work in that payment's snapshot collection. For each payment, the first
        /// distribution with covIDToRemove is taken out, and its Amount and Deferred are added to
        /// the first distribution with intoCovID, or to a new one. Example: {cov 3: 100/20, cov 5:
        /// 50/0} collapsed from 3 into 5 becomes {cov 5: 150/20}.
        /// </summary>
        private void CollapseCoverageInPaymentTracker
        (
            [NotNull] PTPaymentsDoc     payments,
            int                         covIDToRemove,
            int                         intoCovID
        )
        {
            PTPaymentDoc payment;
            if (payments.GetFirst(out payment))
            {
                do
                {
                    // These are reset for each payment, so amounts taken from one payment never
                    // land in another payment's distributions.
                    bool    foundPaymentDistToRemove = false;
                    double  amount                   =  0;
                    double  deferred                 =  0;
                    PTPaymentDistsDoc    paymentDists = payment.PTPaymentDists;
                    PTPaymentDistDoc paymentDist;
                    if (paymentDists.GetFirst(out paymentDist))
                    {
                        do
                        {
                            if (paymentDist.CoverageID == covIDToRemove)
                            {
                                foundPaymentDistToRemove = true;
                                amount                   = paymentDist.Amount;
                                deferred                 = paymentDist.Deferred;
                                // The loop breaks right after Remove, so GetNext is never called
                                // with the removed entry as its cursor. Only the first matching
                                // distribution per payment is moved.
                                paymentDists.Remove(paymentDist);
                                break;
                            }
                        } while (paymentDists.GetNext(ref paymentDist));
                    }

                    if (foundPaymentDistToRemove)
                    {
                        bool foundIntoCov = false;
                        // The second scan restarts from the first entry of the list that has
                        // already been shortened.
                        if (paymentDists.GetFirst(out paymentDist))
                        {
                            do
                            {
                                if (paymentDist.CoverageID == intoCovID)
                                {
                                    foundIntoCov          = true;
                                    paymentDist.Amount   += amount;
                                    paymentDist.Deferred += deferred;
                                    break;
                                }
                            } while (paymentDists.GetNext(ref paymentDist));
                        }

                        // If there is no distribution for the target coverage, a new one carries
                        // the removed Amount and Deferred, so the payment's totals are unchanged.
                        if (!foundIntoCov)
                        {
                            paymentDist = new PTPaymentDistDoc {CoverageID = intoCovID, Amount = amount, Deferred = deferred};
                            paymentDists.Add(paymentDist);
                        }
                    }

                    // Recursion into the snapshot runs for every payment, whether or not a
                    // distribution was moved, and stops when a snapshot collection has no first
                    // entry.
                    CollapseCoverageInPaymentTracker(payment.PaymentTrackerSnapShot, covIDToRemove, intoCovID);
                } while (payments.GetNext(ref payment));
            }
        }

        /// <summary>
        /// Removes only the first deduct whose CovID matches and then returns at once. Nothing is
        /// merged into another coverage, since this overload takes no target ID.
        /// </summary>
        private static void CollapseCoverageInPaymentTracker
        (
            [NotNull] PTDeductsDoc      deducts,
            int                         covIDToRemove
        )
        {
            PTDeductDoc deduct;
            if (deducts.GetFirst(out deduct))
            {
                do
                {
                    if (deduct.CovID == covIDToRemove)
                    {
                        deducts.Remove(deduct);
                        return;
                    }
                } while (deducts.GetNext(ref deduct));
            }
        }

        /// <summary>
        /// Repoints permits and fees from one coverage to another. Only entries whose calculation
        /// type carries a coverage ID are changed; other entries are left alone even if their
        /// KnownCoverageID equals covIDToRemove.
        /// </summary>
        private void CollapseCoverageInPermitsAndFees(int covIDToRemove, int intoCovID)
        {
            PermitsFeesDoc permitsAndFees = Prm.PermitsAndFees;
            PermitFeeDoc permitAndFee;
            if (permitsAndFees.GetFirst(out permitAndFee))
            {
                do
                {
                    if (permitAndFee.IsCalcTypeThatHasACovID && permitAndFee.KnownCoverageID == covIDToRemove)
                        permitAndFee.KnownCoverageID = intoCovID;
                } while (permitsAndFees.GetNext(ref permitAndFee));
            }
        }

        /// <summary>
        /// Repoints each labor minimum on the removed coverage to the target coverage. Amounts are
        /// not combined, so after the call two minimums may share one coverage ID.
        /// </summary>
        private void CollapseCoverageInLaborMinimums(int covIDToRemove, int intoCovID)
        {
            MinimumDoc      minimum;
            MinimumsDoc     minimums = EmbeddedPL.Minimums;
            if (minimums.GetFirst(out minimum))
            {
                do
                {
                    if (minimum.CoverageID == covIDToRemove)
                        minimum.CoverageID = intoCovID;
                } while (minimums.GetNext(ref minimum));
            }
        }

        /// <summary>
        /// Passes covID as both source and target coverage, so only the SublimitCoverage of
        /// matching summary items changes.
        /// </summary>
        public void ReassignSubCoverage(int covID, int subCovIDToRemove, int intoSubCovID)
        {
            ReassignCoverageAndSubCoverage(covID, covID, subCovIDToRemove, intoSubCovID);
        }

        /// <summary>
        /// Reassigns summary items that match both covIDToRemove and subCovIDToRemove to the new
        /// pair. A negative intoSubCovID skips the whole step. Example: moving (4,2) to (4,0)
        /// changes an item at (4,2) and leaves an item at (4,1) untouched.
        /// </summary>
        public void ReassignCoverageAndSubCoverage
        (
            int     covIDToRemove,
            int     intoCovID,
            int     subCovIDToRemove,
            int     intoSubCovID
        )
        {
            SumItemsDoc sumItems = SumItems;
            SumItemDoc  sumItem;

            // Summary line items
            if (intoSubCovID >= 0 && sumItems.GetFirst(out sumItem))
            {
                do
                {
                    // Make sure to consider both covID and subCovID when identifying summary items to be reassigned
                    if (sumItem.CoverageID == covIDToRemove && sumItem.SublimitCoverage == subCovIDToRemove)
                    {
                        sumItem.CoverageID        = intoCovID;
                        sumItem.SublimitCoverage  = intoSubCovID;
    
                        // The last-used pair on the coverage loss info follows the move only when
                        // at least one summary item matched. After the first update it no longer
                        // equals the old pair, so later matches leave it as it is.
                        CoveragesDoc    covsLossInfo = Adm.CoverageLossInfo.Coverages;
                        if (covsLossInfo.LastUsedCov == covIDToRemove && covsLossInfo.LastUsedSub == subCovIDToRemove)
                        {
                            covsLossInfo.LastUsedCov = intoCovID;
                            covsLossInfo.LastUsedSub = intoSubCovID;
                        }
                    }
                } while (sumItems.GetNext(ref sumItem));
            }
        }

        /// <summary>
        /// Runs in this order: summary items first, then notes throughout the grouping tree, and
        /// finally the sub-limit is deleted from its coverage. The deletion is skipped without
        /// error if either the coverage or the sub-limit ID cannot be found.
        /// </summary>
        public void CollapseSubCoverage(int covID, int subCovIDToRemove, int intoSubCovID)
        {
            ReassignSubCoverage(covID, subCovIDToRemove, intoSubCovID);

            // Finding items attached to notes with the selected subCoverage, and reassigning to different subCoverage.
            CollapseSubCoverageInNotes(RootGroup, covID, subCovIDToRemove, intoSubCovID);

            CoverageDoc     cov;
            SubLimitDoc     subLim;
            if (Adm.CoverageLossInfo.Coverages.GetByID(covID, out cov) && cov.SubLimits.GetByID(subCovIDToRemove, out subLim))
                cov.SubLimits.Remove(subLim);
        }

        /// <summary>
        /// Recurses depth first from grpDoc. It rewrites SublimitCoverage only on notes whose
        /// coverage is covID and whose sub-coverage is subCovIDToRemove. Items without a note are
        /// passed over, and the note's CoverageID is never changed.
        /// </summary>
        private static void CollapseSubCoverageInNotes
        (
            [NotNull]   GroupingDoc     grpDoc,
            int                         covID,
            int                         subCovIDToRemove,
            int                         intoSubCovID
        )
        {
            ItemDoc         item;
            ItemsDoc        items   = grpDoc.Items;
            if (items.GetFirst(out item))
            {
                do
                {
                    ItemNoteDoc note;
                    if (item.GetNote(out note) && note.CoverageID == covID && note.SublimitCoverage == subCovIDToRemove)
                        note.SublimitCoverage = intoSubCovID;
                } while (items.GetNext(ref item));
            }

            GroupingDoc subGrp;
            if (grpDoc.GetFirst(out subGrp))
            {
                do
                {
                    CollapseSubCoverageInNotes(subGrp, covID, subCovIDToRemove, intoSubCovID);
                } while (grpDoc.GetNext(ref subGrp));
            }
        }

        /// <summary>
        /// Returns true only when the CoverageFactor feature is available and the item's resolved
        /// coverage exists with a Factor above zero. A zero or negative factor, or an unknown
        /// coverage ID, gives false.
        /// </summary>
        public bool CoverageIsFactored([NotNull] TransferItemDoc trItem)
        {
            if (Xm8State.IsAvailable(AvailableEnum.CoverageFactor))
            {
                int covID, subCovID;
                ResolveCoverageIDs(trItem, false, out covID, out subCovID);

                CoverageDoc cov;
                if (Get(covID, out cov) && cov.Factor > 0)
                    return true;
            }
            return false;
        }

        // Returns true if any item uses one of the coverages specified
        public bool CoverageInUseByItems
        (
            [NotNull]   List<int>   covIDs,
            bool                    skipExcluded,
            bool                    includeUnattachedNotes,
            bool                    includeLaborMinimums,
            bool                    skipZeroValueLabMins
        )
        {
            // Checks summary items first, then unattached notes, then labor minimums, and returns
            // at the first hit. skipExcluded drops summary items that are completely excluded, and
            // it is inverted into includeExcluded for the notes check. An empty covIDs list makes
            // every Contains call fail, so the result is false.
            SumItemsDoc sumItems = SumItems;
            SumItemDoc  sumItem;
            if (sumItems.GetFirst(out sumItem))
            {
                do
                {
                    if (covIDs.Contains(sumItem.CoverageID) && (!skipExcluded || !IsSummaryItemCompletelyExcluded(null, sumItem.ID)))
                        return true;
                } while (sumItems.GetNext(ref sumItem));
            }

            if (includeUnattachedNotes && CoverageInUseByUnattachedNotes(covIDs, !skipExcluded))
                return true;

            // Labor minimums are checked only when includeLaborMinimums is set. With
            // skipZeroValueLabMins, minimums whose Amount SysMath.IsZero treats as zero do not
            // count as uses.
            return includeLaborMinimums && CoveragesInUseByLaborMinimums(covIDs, skipZeroValueLabMins);
        }
        public bool CoverageInUseByItems
        (
            int     covID,
            bool    skipExcluded,
            bool    includeUnattachedNotes,
            bool    includeLaborMinimums,
            bool    skipZeroValueLabMins
        )
        {
            // Wraps the single ID in a one-element list so the same multi-ID check runs.
            List<int> coverageList = new List<int>(1) {covID};
            return CoverageInUseByItems(coverageList, skipExcluded, includeUnattachedNotes, includeLaborMinimums, skipZeroValueLabMins);
        }
        public bool CoverageTypeInUseByItems(CovBaseType covType, bool skipExcluded, bool includeUnattachedNotes, bool includeLaborMinimums, bool skipZeroValueLabMins)
        {
            // Collects the IDs of every coverage of covType. If none exist, the list is empty and
            // the check returns false.
            List<int> covIDs = GetCoverageTypeIds(covType);
            return CoverageInUseByItems(covIDs, skipExcluded, includeUnattachedNotes, includeLaborMinimums, skipZeroValueLabMins);
        }
        public bool ContentsCoverageTypeInUseByItems()
        {
            // The Contents check counts only summary items that are not completely excluded. It
            // ignores notes and labor minimums.
            return CoverageTypeInUseByItems(CovBaseType.Contents, true, false, false, false);
        }
        public bool CoverageInUseByLaborMinimums(int covID, bool skipZeroValue)
        {
            return CoveragesInUseByLaborMinimums(new List<int> {covID}, skipZeroValue);
        }
        /// <summary>
        /// Returns at the first minimum on one of the coverages. With skipZeroValue, a zero-amount
        /// minimum is treated as unused, and the scan moves on.
        /// </summary>
        public bool CoveragesInUseByLaborMinimums(List<int> covIDs, bool skipZeroValue)
        {
            MinimumDoc  minimum;
            MinimumsDoc minimums = EmbeddedPL.Minimums;
            if (minimums.GetFirst(out minimum))
            {
                do
                {
                    if (covIDs.Contains(minimum.CoverageID) && (!skipZeroValue || !SysMath.IsZero(minimum.Amount)))
                        return true;

                } while (minimums.GetNext(ref minimum));
            }
            return false;
        }

        /// <summary>
        /// Uses the same calculation-type filter as CollapseCoverageInPermitsAndFees, so both agree
        /// on which permits and fees reference a coverage.
        /// </summary>
        public bool CoverageInUseByPermitsOrFees(int covID)
        {
            PermitsFeesDoc permitsAndFees = Prm.PermitsAndFees;
            PermitFeeDoc permitAndFee;
            if (permitsAndFees.GetFirst(out permitAndFee))
            {
                do
                {
                    if (permitAndFee.IsCalcTypeThatHasACovID && permitAndFee.KnownCoverageID == covID)
                        return true;
                } while (permitsAndFees.GetNext(ref permitAndFee));
            }
            return false;
        }

        /// <summary>
        /// Returns a dictionary keyed by a running index that starts at 0 and follows depth-first
        /// grouping order. The out value counts qualifying items that were left out because their
        /// coverage base type is not Contents. If the root grouping is missing, the dictionary is
        /// empty and the count is 0.
        /// </summary>
        [NotNull]
        public Dictionary<int, ManagementInformationReviewItem> FillManagementInformationReviewList(out int itemsWereExcludedByCoverage)
        {
            Dictionary<int, ManagementInformationReviewItem> miList = new Dictionary<int, ManagementInformationReviewItem>();
            itemsWereExcludedByCoverage = 0;

            int  colID = 0;
            GroupingDoc groupingDoc;
            if (Get(RootGrpID, out groupingDoc))
                FillManagementInformationReviewList(groupingDoc, ref colID, miList, out itemsWereExcludedByCoverage);

            return miList;
        }
        /// <summary>
        /// colID is shared by ref across the whole recursion, so keys stay unique and consecutive
        /// over all groupings. An item qualifies if it converts successfully, is Labor with Sel
        /// "MISC", is not yet reviewed, and is either on an Auto project or not distributed. The
        /// root grouping is labelled with the project code and sub-groupings with their Desc.
        /// </summary>
        private void FillManagementInformationReviewList
        (
            [NotNull]                                                           GroupingDoc                                         groupingDoc,
            ref int                                                             colID,
            [NotNull]                                                           Dictionary<int, ManagementInformationReviewItem>    list,
            out int                                                             itemsWereExcludedByCoverage
        )
        {
            // An out parameter must be assigned in every call; this starts the tally of this
            // grouping's subtree at zero.
            itemsWereExcludedByCoverage = 0;

            string      groupCode   = groupingDoc.ID == RootGrpID ? Info.ProjCode : groupingDoc.Desc;
            ItemsDoc    items       = groupingDoc.Items;
            ItemDoc     item;
            if (items.GetFirst(out item))
            {
                do
                {
                    if (item != null)
                    {
                        TransferItemDoc trItem    = TransferItemDoc.Create();
                        ErrorStatus     trErr     = trItem.GetFromLinObj(this, item);
                        if (trErr == ErrorStatus.Success && trItem.Type == Jalterel.Core.Project.TransferItemType.Labor && trItem.Sel == "MISC" && !trItem.ManagementInformationReviewed &&
                            (Info.ProjType == ProjectType.Auto || !trItem.Distributed))
                        {
                            // Only Contents items enter the list; qualifying items on other
                            // coverage types are only counted.
                            if (trItem.CoverageBaseType == CovBaseType.Contents)
                            {
                                int  grpID  = groupingDoc.ID;
                                int  itmID  = item.ID;
                                string desc;
                                ExpandDescAndTranslate(trItem, out desc);

                                list.Add(colID, new ManagementInformationReviewItem(grpID, itmID, groupCode, trItem, null, null, desc, false));
                                // checked makes an overflow throw OverflowException instead of
                                // wrapping to a negative key.
                                colID = checked(colID + 1);
                            }
                            else
                                itemsWereExcludedByCoverage = checked(itemsWereExcludedByCoverage + 1);
                        }
                    }
                } while (items.GetNext(ref item));
            }

            GroupingDoc subGroupingDoc;
            if (groupingDoc.GetFirst(out subGroupingDoc))
            {
                do
                {
                    int subItemsWereExcludedByCoverage;
                    FillManagementInformationReviewList(subGroupingDoc, ref colID, list, out subItemsWereExcludedByCoverage);
                    // Sub-totals bubble up to the caller. Example: the root excludes 1 item, and
                    // its two sub-groupings exclude 2 and 0, so the result is 3.
                    itemsWereExcludedByCoverage = checked(itemsWereExcludedByCoverage + subItemsWereExcludedByCoverage);
                } while (groupingDoc.GetNext(ref subGroupingDoc));
            }
        }

        /// <summary>
        /// A lazy iterator: items are converted only as the caller enumerates. A missing root
        /// grouping yields nothing.
        /// </summary>
        public IEnumerable<TransferItemDoc> GetAllItems()
        {
            GroupingDoc groupingDoc;
            if (Get(RootGrpID, out groupingDoc))
            {
                foreach (TransferItemDoc trItem in GetAllItems(groupingDoc))
                    yield return trItem;
            }
        }

        // The items of a grouping and of its sub-groupings, depth first.
        private IEnumerable<TransferItemDoc> GetAllItems([NotNull] GroupingDoc groupingDoc)
        {
            // Each yielded TransferItemDoc is a fresh conversion, so enumerating twice builds new
            // objects each time.
            ItemDoc     item;
            ItemsDoc    items       = groupingDoc.Items;
            if (items.GetFirst(out item))
            {
                do
                {
                    // Only items that convert without error are yielded; the rest are skipped.
                    TransferItemDoc trItem = TransferItemDoc.Create();
                    if (trItem.GetFromLinObj(this, item) == ErrorStatus.Success)
                        yield return trItem;
                } while (items.GetNext(ref item));
            }

            GroupingDoc itemGroup;
            if (groupingDoc.GetFirst(out itemGroup))
            {
                do
                {
                    foreach (TransferItemDoc childTrItem in GetAllItems(itemGroup))
                        yield return childTrItem;
                } while (groupingDoc.GetNext(ref itemGroup));
            }
        }

        /// <summary>
        /// Walks the same tree as GetAllItems, but pairs each converted item with the grouping that
        /// holds it. A missing root yields nothing.
        /// </summary>
        public IEnumerable<ItemPair> GetAllItemPairs()
        {
            GroupingDoc groupingDoc;
            if (Get(RootGrpID, out groupingDoc))
            {
                foreach (ItemPair itemPair in GetAllItemPairs(groupingDoc))
                    yield return itemPair;
            }
        }

        // Each item of a grouping and of its sub-groupings with the grouping that holds it, depth first.
        private IEnumerable<ItemPair> GetAllItemPairs([NotNull] GroupingDoc groupingDoc)
        {
            ItemDoc     item;
            ItemsDoc    items       = groupingDoc.Items;
            if (items.GetFirst(out item))
            {
                do
                {
                    // Items that fail to convert are skipped here as well, so pairs and
                    // GetAllItems cover the same items.
                    TransferItemDoc trItem = TransferItemDoc.Create();
                    if (trItem.GetFromLinObj(this, item) == ErrorStatus.Success)
                        yield return new ItemPair { Grouping = groupingDoc, TransferItem = trItem };
                } while (items.GetNext(ref item));
            }

            GroupingDoc itemGroup;
            if (groupingDoc.GetFirst(out itemGroup))
            {
                do
                {
                    foreach (ItemPair childItmPair in GetAllItemPairs(itemGroup))
                        yield return childItmPair;
                } while (groupingDoc.GetNext(ref itemGroup));
            }
        }

        /// <summary>
        /// Collects undistributed Labor items on Contents coverages. Unlike the management review
        /// list, there is no MISC or reviewed filter, and sub-groupings are labelled by Code rather
        /// than Desc. A missing root gives an empty list.
        /// </summary>
        public List<OldJewelryImportItem> FillJewelryImportItemList()
        {
            List<OldJewelryImportItem> jewelryImportItemList = new List<OldJewelryImportItem>();

            GroupingDoc groupingDoc;
            if (Get(RootGrpID, out groupingDoc))
                FillJewelryImportItemList(groupingDoc, jewelryImportItemList);

            return jewelryImportItemList;
        }
        /// <summary>
        /// Recurses depth first and appends to the one shared list, so the list order is the order
        /// of the tree walk.
        /// </summary>
        private void FillJewelryImportItemList([NotNull] GroupingDoc groupingDoc, [NotNull] List<OldJewelryImportItem> list)
        {
            string      groupCode   = groupingDoc.ID == RootGrpID ? Info.ProjCode : groupingDoc.Code;
            ItemsDoc    items       = groupingDoc.Items;
            ItemDoc     item;
            if (items.GetFirst(out item))
            {
                do
                {
                    TransferItemDoc trItem    = TransferItemDoc.Create();
                    ErrorStatus     trErr     = trItem.GetFromLinObj(this, item);

                    // All four conditions must hold; an item that fails to convert is skipped
                    // without error.
                    if (trErr == ErrorStatus.Success && trItem.Type == Jalterel.Core.Project.TransferItemType.Labor && trItem.CoverageBaseType == CovBaseType.Contents && !trItem.Distributed)
                    {
                        string cat = trItem.Cat;
                        int grpID  = groupingDoc.ID;
                        int itmID  = item.ID;
                        string desc;
                        ExpandDescAndTranslate(trItem, out desc);

                        list.Add(new OldJewelryImportItem(grpID, itmID, groupCode, cat, desc));
                    }
                } while (items.GetNext(ref item));
            }

            GroupingDoc subGroupingDoc;
            if (groupingDoc.GetFirst(out subGroupingDoc))
            {
                do
                {
                    FillJewelryImportItemList(subGroupingDoc, list);
                } while (groupingDoc.GetNext(ref subGroupingDoc));
            }
        }

        /// <summary>
        /// Returns the IDs of coverages whose Type equals covType, in collection order, or an empty
        /// list. Callers use it to build the ID lists for the in-use and review checks.
        /// </summary>
        [NotNull]
        public List<int> GetCoverageTypeIds(CovBaseType covType)
        {
            List<int>   contentCovIDs   = new List<int>();
            CoveragesDoc coveragesDoc   = Adm.CoverageLossInfo.Coverages;
            CoverageDoc  coverageDoc;
            if (coveragesDoc.GetFirst(true, out coverageDoc))
            {
                do
                {
                    if (coverageDoc.Type == covType)
                        contentCovIDs.Add(coverageDoc.ID);
                } while (coveragesDoc.GetNext(true, ref coverageDoc));
            }

            return contentCovIDs;
        }

        /// <summary>
        /// Returns false at the first linked line item that is not yet reviewed, under a MISC
        /// summary item on a Contents coverage. Links are read through QuickLookup by count and
        /// index. Null links and line IDs that Get cannot resolve are passed over. With no
        /// qualifying summary items the result is true.
        /// </summary>
        public bool ManagementInformationReviewIsComplete()
        {
            List<int>   contentCovIDs   = GetCoverageTypeIds(CovBaseType.Contents);
            SumItemsDoc sumItemsDoc     = SumItems;
            SumItemDoc  sumItemDoc;

            if (sumItemsDoc.GetFirst(out sumItemDoc))
            {
                do
                {
                    if (sumItemDoc.Sel == "MISC" && contentCovIDs.Contains(sumItemDoc.CoverageID))
                    {
                        int sumID       = sumItemDoc.ID;
                        // When the count is zero the for loop does not run, and the summary item
                        // adds nothing to the check.
                        int cntLinItems = QuickLookup.GetSumNumLinLinks(sumID);

                        for (int i = 0; i < cntLinItems; ++i)
                        {
                            QLLinItem qlLinItem = QuickLookup.GetSumNthLinLink(sumID, i);
                            if (qlLinItem != null)
                            {
                                int linID = qlLinItem.LinID;
                                ItemDoc itemDoc;
                                if (Get(linID, out itemDoc) && !itemDoc.ManagementInformationReviewed)
                                    return false;
                            }
                        }
                    }
                } while (sumItemsDoc.GetNext(ref sumItemDoc));
            }

            return true;
        }

        /// <summary>
        /// Returns true at the first note whose coverage is in covIDs. includeExcluded decides
        /// whether notes on excluded items are scanned.
        /// </summary>
        public bool CoverageInUseByUnattachedNotes([NotNull] List<int> covIDs, bool includeExcluded)
        {
            ItemNoteDoc note;
            if (GetFirstItemNote(false, includeExcluded, out note))
            {
                do
                {
                    if (covIDs.Contains(note.CoverageID))
                        return true;
                } while (GetNextItemNote(note, false, includeExcluded, out note));
            }

            return false;
        }

        /// <summary>
        /// Matches the exact coverage and sub-coverage pair on summary items. If none match, it
        /// falls back to unattached notes, which are scanned with excluded notes included.
        /// </summary>
        public bool SubCoverageInUseByItems(int covID, int subCovID)
        {
            SumItemsDoc sumItems = SumItems;
            SumItemDoc  sumItem;
            if (sumItems.GetFirst(out sumItem))
            {
                do
                {
                    if (sumItem.CoverageID == covID && sumItem.SublimitCoverage == subCovID)
                        return true;
                } while (sumItems.GetNext(ref sumItem));
            }
            return SubCoverageInUseByUnattachedNotes(covID, subCovID);
        }

        /// <summary>
        /// Excluded notes are always included here; there is no parameter to leave them out.
        /// </summary>
        public bool SubCoverageInUseByUnattachedNotes(int covID, int subCovID)
        {
            ItemNoteDoc note;
            if (GetFirstItemNote(false, true, out note))
            {
                do
                {
                    if (note.CoverageID == covID && note.SublimitCoverage == subCovID)
                        return true;
                } while (GetNextItemNote(note, false, true, out note));
            }

            return false;
        }

        /// <summary>
        /// Walks coverages from last to first and removes each one that has no use. Use is counted
        /// over all summary items including excluded ones, plus unattached notes and labor
        /// minimums, including zero-amount minimums. Permits and fees are not consulted.
        /// </summary>
        public void RemoveUnusedCoverages()
        {
            CoveragesDoc    covs = Adm.CoverageLossInfo.Coverages;
            CoverageDoc     cov;
            if (covs.GetLast(out cov))
            {
                do
                {
                    if (!CoverageInUseByItems(cov.ID, false, true, true, false))
                        covs.Remove(cov);
                } while (covs.GetPrev(ref cov));
            }
        }

        /// <summary>
        /// For each coverage, walks its sub-limits from last to first and removes those that no
        /// summary item or unattached note references.
        /// </summary>
        public void RemoveUnusedSubLimits()
        {
            CoverageDoc         cov;
            SubLimitDoc     subLim;
            if (Adm.CoverageLossInfo.Coverages.GetFirst(false, out cov))
            {
                do
                {
                    if (cov.SubLimits.GetLast(out subLim))
                    {
                        do
                        {
                            if (!SubCoverageInUseByItems(cov.ID, subLim.ID))
                                cov.SubLimits.Remove(subLim);
                        } while (cov.SubLimits.GetPrev(ref subLim));
                    }
                } while (Adm.CoverageLossInfo.Coverages.GetNext(cov, false, out cov));
            }
        }

        /// <summary>
        /// Applies RemoveEmptySubCoverages to each coverage, using the same collection walk as
        /// RemoveUnusedSubLimits.
        /// </summary>
        public void RemoveAllEmptySubCoverages()
        {
            CoverageDoc         cov;
            if (Adm.CoverageLossInfo.Coverages.GetFirst(false, out cov))
            {
                do
                {
                    int covID = cov.ID;
                    RemoveEmptySubCoverages(covID);
                } while (Adm.CoverageLossInfo.Coverages.GetNext(cov, false, out cov));
            }
        }

        /// <summary>
        /// Removes sub-limits that have an empty Feature and no references. The next sub-limit and
        /// the last flag are read before any removal, so the loop can still move forward after the
        /// current entry is gone; CloneReferenceFrom then points subLim at that next entry.
        /// </summary>
        public void RemoveEmptySubCoverages(int covID)
        {
            CoverageDoc cov;
            Get(covID, out cov);

            SubLimitDoc subLim;
            if (cov.SubLimits.GetFirst(out subLim))
            {
                bool last;
                do
                {
                    SubLimitDoc nextSubLim;
                    last = !cov.SubLimits.GetNext(subLim, out nextSubLim);

                    if (subLim.Feature.Length == 0 && !SubCoverageInUseByItems(covID, subLim.ID))
                        cov.SubLimits.Remove(subLim);

                    if (!last)
                        subLim.CloneReferenceFrom(nextSubLim);
                } while (!last);
            }
        }

        /// <summary>
        /// For every coverage, summary items on any referenced sub-limit are moved to sub-coverage
        /// 0 first, and then all of that coverage's sub-limits are cleared. Sub-coverage 0 is not
        /// negative, so ReassignCoverageAndSubCoverage does not skip the move.
        /// </summary>
        public void ReassignAndRemoveAllSubCoverages()
        {
            CoverageDoc         cov;
            if (Adm.CoverageLossInfo.Coverages.GetFirst(false, out cov))
            {
                do
                {
                    int covID = cov.ID;
                    CoverageDoc useThisForGov;
                    Get(covID, out useThisForGov);
                    SubLimitDoc subLim;
                    if (useThisForGov.SubLimits.GetFirst(out subLim))
                    {
                        do
                        {
                            if (SubCoverageInUseByItems(covID, subLim.ID))
                                ReassignSubCoverage(covID, subLim.ID, 0);
                        } while (useThisForGov.SubLimits.GetNext(ref subLim));
                    }

                    RemoveAllSubCoverages(covID);
                } while (Adm.CoverageLossInfo.Coverages.GetNext(cov, false, out cov));
            }
        }

        /// <summary>
        /// Clears every sub-limit of the coverage without checking whether any item still refers to
        /// them.
        /// </summary>
        public void RemoveAllSubCoverages(int covID)
        {
            CoverageDoc cov;
            Get(covID, out cov);
            cov.SubLimits.RemoveAll();
        }

        /// <summary>
        /// Returns true at the first coverage that has at least one sub-limit, and false when there
        /// are none.
        /// </summary>
        public bool SubCoveragesExist()
        {
            CoveragesDoc    covs = Adm.CoverageLossInfo.Coverages;
            CoverageDoc     cov;
            if (covs.GetFirst(false, out cov))
            {
                do
                {
                    if (cov.SubLimits.Count > 0)
                        return true;
                } while (covs.GetNext(false, ref cov));
            }

            return false;
        }

        // returns false if there is a split between two coverages
        public bool MergeCoverages
        (
            [NotNull] CoveragesDoc                                          srcCovs,
            [NotNull] ref Dictionary<int, int>                              coverageChangeIDs,
            [NotNull] ref Dictionary<List<int>, List<int>>                  sublimitChangeIDs
        )
        {
            // Named source coverages are matched by name in this estimate; unnamed ones are
            // skipped. A type mismatch returns false at once, and merges already made stay
            // applied. A matched coverage merges its sub-limits and maps its source ID to the
            // existing ID, for example source "Dwelling" 1 onto existing 3 gives 1→3. An unmatched
            // coverage is copied under NextAvailableID.
            CoverageDoc cov;
            if (srcCovs.GetFirst(false, out cov))
            {
                do
                {
                    string covName  = cov.Name;
                    if (covName.Length != 0)
                    {
                        CoverageDoc existing;
                        bool exists = Adm.CoverageLossInfo.Coverages.Get(covName, out existing);
                        if (exists)
                        {
                            if (cov.Type != existing.Type)
                                return false;

                            MergeSubLimits(cov, ref existing, ref sublimitChangeIDs);

                            if (cov.ID != existing.ID)
                                coverageChangeIDs.Add(cov.ID, existing.ID);
                        }
                        else
                        {
                            int covID       = cov.ID;
                            int newCovID    = Adm.CoverageLossInfo.Coverages.NextAvailableID;
                            Adm.CoverageLossInfo.Coverages.AddCoverage(null, cov, newCovID);

                            // Only IDs that actually change are recorded, so callers can apply the
                            // map without checking for identity pairs.
                            if (covID != newCovID)
                                coverageChangeIDs.Add(covID, newCovID);
                        }
                    }
                } while (srcCovs.GetNext(false, ref cov));
            }

            // Runs only after all base coverages are merged, because the additional-coverage pass
            // remaps associations through coverageChangeIDs.
            return MergeAdditionalCoverages(srcCovs, ref coverageChangeIDs);
        }

        /// <summary>
        /// Matches sub-limits by Feature and records remaps keyed by [coverage ID, sub-limit ID]
        /// lists. List keys are compared by reference, so callers read the map by enumerating its
        /// entries. Example: source cov 1 sub 2 merged into cov 3, where that Feature is sub 5,
        /// records [1,2]→[3,5].
        /// </summary>
        private static void MergeSubLimits
        (
            [NotNull] CoverageDoc                       srcCov,
            [NotNull] ref CoverageDoc                   cov,
            [NotNull] ref Dictionary<List<int>, List<int>>  changeIDs
        )
        {
            SubLimitDoc subLim;
            if (srcCov.SubLimits.Count != 0 &&
                srcCov.SubLimits.GetFirst(out subLim))
            {
                do
                {
                    int subLimID = subLim.ID;

                    SubLimitDoc existing;
                    bool exists = cov.SubLimits.Get(subLim.Feature, out existing);
                    if (exists)
                    {
                        if (srcCov.ID != cov.ID || subLimID != existing.ID)
                        {
                            List<int> oldIDs    = new List<int> { srcCov.ID, subLimID };
                            List<int> newIDs    = new List<int> { cov.ID, existing.ID };
                            changeIDs.Add(oldIDs, newIDs);
                        }
                    } else
                    {
                        // Add returns the ID the sub-limit received in the target coverage, and
                        // that ID is what gets recorded as the new sub-limit ID.
                        int newSubLimID = cov.SubLimits.Add(subLim);
                        if (srcCov.ID != cov.ID || subLimID != newSubLimID)
                        {
                            List<int> oldIDs    = new List<int> { srcCov.ID, subLimID };
                            List<int> newIDs    = new List<int> { cov.ID, newSubLimID };
                            changeIDs.Add(oldIDs, newIDs);
                        }
                    }
                } while (srcCov.SubLimits.GetNext(ref subLim));
            }
        }

        /// <summary>
        /// A second pass that handles only named additional coverages, matched by both name and
        /// type. For a match, the existing coverage's AssociatedCoverageID is remapped when the map
        /// from the base pass holds the source association. Example: an association to 1 with map
        /// 1→3 becomes 3. Unmatched coverages are copied under NextAvailableID.
        /// </summary>
        private bool MergeAdditionalCoverages
        (
            [NotNull] CoveragesDoc                                          srcCovs,
            [NotNull] ref Dictionary<int, int>                              coverageChangeIDs
        )
        {
            CoverageDoc cov;
            if (srcCovs.GetFirst(true, out cov))
            {
                do
                {
                    string covName  = cov.Name;
                    if (covName.Length != 0 && cov.IsAdditionalCoverage)
                    {
                        CoverageDoc existing;
                        bool exists = Adm.CoverageLossInfo.Coverages.Get(covName, cov.Type, out existing);
                        if (exists)
                        {
                            if (cov.Type != existing.Type)
                                return false;

                            int changedID;
                            if (coverageChangeIDs.TryGetValue(cov.AssociatedCoverageID, out changedID))
                                existing.AssociatedCoverageID = changedID;

                            if (cov.ID != existing.ID)
                                coverageChangeIDs.Add(cov.ID, existing.ID);
                        }
                        else
                        {
                            int covID       = cov.ID;
                            int newCovID    = Adm.CoverageLossInfo.Coverages.NextAvailableID;
                            Adm.CoverageLossInfo.Coverages.AddCoverage(null, cov, newCovID);

                            if (covID != newCovID)
                                coverageChangeIDs.Add(covID, newCovID);
                        }
                    }
                } while (srcCovs.GetNext(true, ref cov));
            }
            // Returning true here lets MergeCoverages report success only when both passes finish
            // without a type mismatch.
            return true;
        }

        // Overloaded for compatibility reasons.
        public bool GetVariableValueForGrp(int grpID, int itemID, [NotNull] string var, out object retValue, bool trySketchOnly)
        {
            // Keeps the older signature working by passing false for treatMissingAsOK.
            return GetVariableValueForGrp(grpID, itemID, var, out retValue, trySketchOnly, false);
        }
        /// <summary>
        /// retValue starts at 0.0, so paths that return without a lookup leave 0.0. A missing
        /// grouping returns false. GLA, compared case-insensitively, returns the gross living area
        /// when that feature is available. Groupings sourced from a List try their dimensions, then
        /// sketch variables; other groupings use only their dimensions.
        /// </summary>
        public bool GetVariableValueForGrp(int grpID, int itemID, [NotNull] string var, out object retValue, bool trySketchOnly, bool treatMissingAsOK)
        {
            retValue = 0.0;

            GroupingDoc grpDoc;
            if (!Get(grpID, out grpDoc))
                return false;

            if (string.Compare(var, "GLA", StringComparison.CurrentCultureIgnoreCase)  == 0 &&
                Xm8State.IsAvailable(AvailableEnum.XceedwFormattingRules))
            {
                retValue = Prm.GrossLivingArea;
                return true;
            }

            // Overriding because Sketch doesn't yet have the ability to compute these types of variables.
            if (grpDoc.Source == GroupingSource.List)
            {
                // With trySketchOnly set, the dimension lookup is skipped and only the sketch is
                // consulted.
                if (!trySketchOnly && GetVariableValue(grpDoc.Dim, var, out retValue))
                    return true;

                // SW and LW are compared case-sensitively, unlike GLA. They report success without
                // a sketch lookup, so retValue keeps whatever the earlier step left.
                if (var == "SW" || var == "LW")
                    return true;

                double num;
                // The checked cast makes a negative grpID throw OverflowException instead of
                // turning into a large unsigned value.
                if (GetSketchVariable(checked((uint) grpID), itemID, var, out num, treatMissingAsOK))
                {
                    retValue = num;
                    return true;
                }
                return false;
            }

            // A grouping not sourced from a List, with trySketchOnly set, reports success and
            // leaves retValue at 0.0.
            if (trySketchOnly)
                return true;

            return GetVariableValue(grpDoc.Dim, var, out retValue);
        }

        /// <summary>
        /// Sets result to null and returns false when the grouping is missing. Otherwise it looks
        /// up the variable for subroom srNum in the grouping's dimensions.
        /// </summary>
        public bool GetVariableValueForSubroom(int grpID, int srNum, [NotNull] string var, out object result)
        {
            GroupingDoc grpDoc;
            if (!Get(grpID, out grpDoc))
            {
                result = null;
                return false;
            }

            return GetVariableValue(grpDoc.Dim, srNum, var, out result);
        }
    }
}
