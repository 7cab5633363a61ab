/*
 * Manages per-activity payment state for a payment tracker: it spreads an overridden deferred
 * amount across item activities, reads and sets partial-payment flags, checks for excess ARC,
 * gathers activity IDs, and merges a previous tracker into the current one. Activities are found
 * by ID through _estData.Estimate cast to IProjectDoc, and deleted or direct-replacement
 * activities are filtered out in most paths. The merge runs in a fixed order: carry over
 * last-supplement values, reset per-merge diff state, index the new worksheet, transfer items,
 * apply differences, then recompute receipt ARCs and copy receipt images.
 * GetPTItemDocIdFromItemDocId reads the lookup that FillNewItemList builds during that merge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Pricelist;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.PaymentTracker
{
	public partial class PTInfo
    {
        /// <summary>
        /// Distributes amount over the eligible activities in three passes that all use the same
        /// filter, so overrideI addresses the same array slot for the same activity in each pass.
        /// The first pass builds total targets. The second subtracts what is already paid, clamps
        /// each slot to the range 0 to its limit, and collects the excess. The third gives that
        /// excess to slots still under their limit, then applies each result.
        /// </summary>
        private void SetOverrideDeferredAmountLessRC(ItemActIDList itemActIDs, double amount, bool ignoreMinTotal)
        {
            int validItemCount;
            // Only the out count is used; it sizes the arrays. It must match the number of
            // activities that pass the loop filters below, or overrideI runs past the arrays or
            // leaves unused zero slots.
            IsOverrideDeferredOptionAvailable(itemActIDs, out validItemCount, true);

            double[] overrides = new double[validItemCount];
            double?[] previousOverrides = new double?[validItemCount];
            double[] maxLimits = new double[validItemCount];
            int overrideI = 0;

            // first pass to get the proportional amounts
            for (int i = 0; i < itemActIDs.Count; i++)
            {
                IPTItemActDoc itemAct;
                var estimate = _estData.Estimate as IProjectDoc;
                if (estimate.Get(itemActIDs[i], out itemAct) && !itemAct.Deleted && !itemAct.IsDirectReplacement
                    && itemAct.IsOverrideDeferredOptionAvailableForGT())
                {
                    previousOverrides[overrideI] = itemAct.RCBPaid;
                    // The limit is the smaller of RC and effective ARC, less ACV and RCB already
                    // paid, floored at 0. Example: RC 1000, ARC 900, ACV 600, paid 100 gives 900 -
                    // 600 - 100 = 200.
                    maxLimits[overrideI] = Math.Max(Math.Min(itemAct.GetReplacementCost(), itemAct.GetEffectiveARC()) - itemAct.GetACV() - itemAct.RCBPaid, 0);
                    // Both branches hold totals that include money already paid, because the
                    // second pass subtracts RCBPaid from every slot. An unpaid activity with
                    // recoverable depreciation starts from RecDepreciation; any other starts from
                    // its default RCB payment plus RCBPaid.
                    if (SysMath.CompareDoubles(itemAct.RecDepreciation, 0) > 0 && SysMath.CompareDoubles(itemAct.RCBPaid, 0) == 0) // RecDepreciation should be release via PARTIAL payment not override deferred amount
                        overrides[overrideI++] = itemAct.RecDepreciation;
                    else
                        overrides[overrideI++] = itemAct.DefaultRCBPayment(PaymentTracker) + itemAct.RCBPaid;
                }
            }

            // Scales the overrides array toward amount at two decimals, passing the prior RCBPaid
            // values and the two flags along. The array is read again afterwards, so the call's
            // changes to it carry into the next passes.
            SysMath.ProportionallyAdjustTotal(overrides, previousOverrides, amount, 2, true, ignoreMinTotal);

            double totalExcess = 0;
            overrideI = 0;
            for (int i = 0; i < itemActIDs.Count; i++)
            {
                IPTItemActDoc itemAct;
                var estimate = _estData.Estimate as IProjectDoc;
                if (estimate.Get(itemActIDs[i], out itemAct) && !itemAct.Deleted && !itemAct.IsDirectReplacement
                    && itemAct.IsOverrideDeferredOptionAvailableForGT())
                {
                    // Turns the total back into the amount beyond what is already paid. A negative
                    // result means more is already paid than the share, so it becomes 0.
                    overrides[overrideI] -= itemAct.RCBPaid;

                    if (SysMath.CompareDoubles(overrides[overrideI], 0) < 0)
                        overrides[overrideI] = 0;

                    // Excess example: a slot at 250 with limit 200 adds 50 to totalExcess and is
                    // capped at 200.
                    if (SysMath.CompareDoubles(overrides[overrideI], maxLimits[overrideI]) > 0)
                    {
                        totalExcess += overrides[overrideI] - maxLimits[overrideI];
                        overrides[overrideI] = maxLimits[overrideI];
                    }
                    overrideI++;
                }
            }

            overrideI = 0;
            for (int i = 0; i < itemActIDs.Count; i++)
            {
                IPTItemActDoc itemAct;
                var estimate = _estData.Estimate as IProjectDoc;
                if (estimate.Get(itemActIDs[i], out itemAct) && !itemAct.Deleted && !itemAct.IsDirectReplacement
                    && itemAct.IsOverrideDeferredOptionAvailableForGT())
                {
                    // Excess is handed out in list order. Example: excess 50 and a slot at 180 of
                    // 200 adds 20, leaving 30 for later slots. Any excess still left after the
                    // last slot is not applied anywhere.
                    if (SysMath.CompareDoubles(totalExcess, 0) > 0 && SysMath.CompareDoubles(overrides[overrideI], maxLimits[overrideI]) < 0)
                    {
                        double toAdd = Math.Min(totalExcess, maxLimits[overrideI] - overrides[overrideI]);
                        // Rounds to two decimals after the top-up, so a slot may end a fraction of
                        // a cent away from its limit.
                        overrides[overrideI] = SysMath.Round(overrides[overrideI] + toAdd, 2);
                        totalExcess -= toAdd;
                    }

                    itemAct.OverrideDeferredAmount(overrides[overrideI++], null, null, null);
                }
            }
        }

        /// <summary>
        /// True only when the activity exists, is not deleted, is not a direct replacement, has an
        /// ARC above 0 (a null ARC counts as 0), and its ARC is not locked.
        /// </summary>
        public bool CanBePartialPayment(int itemActID)
        {
            IPTItemActDoc itemAct;
            var estimate = _estData.Estimate as IProjectDoc;
            if (estimate.Get(itemActID, out itemAct) && !itemAct.Deleted && !itemAct.IsDirectReplacement
                && SysMath.CompareDoubles(itemAct.ARC ?? 0, 0) > 0
                && !itemAct.ARCLocked)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// All IDs must qualify. An empty list returns true.
        /// </summary>
        public bool CanBePartialPayment(ItemActIDList itemActIDs)
        {
            foreach (int itemActID in itemActIDs)
            {
                if (!CanBePartialPayment(itemActID))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// An unknown ID reads as not partial.
        /// </summary>
        public bool IsPartialPayment(int itemActID)
        {
            IPTItemActDoc itemAct;
            var estimate = _estData.Estimate as IProjectDoc;
            if (estimate.Get(itemActID, out itemAct) && itemAct.IsPartial)
                return true;
            return false;
        }

        /// <summary>
        /// All IDs must be partial. An empty list returns true.
        /// </summary>
        public bool IsPartialPayment(ItemActIDList itemActIDs)
        {
            foreach (int itemActID in itemActIDs)
            {
                if (!IsPartialPayment(itemActID))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// IDs that do not resolve to an activity are skipped, with no error.
        /// </summary>
        public void SetPartialPayment(int itemActID, bool partial)
        {
            IPTItemActDoc itemAct;
            var estimate = _estData.Estimate as IProjectDoc;
            if (estimate.Get(itemActID, out itemAct))
            {
                itemAct.IsPartial = partial;
            }
        }

        public void SetPartialPayment(ItemActIDList itemActIDs, bool partial)
        {
            foreach (int itemActID in itemActIDs)
            {
                SetPartialPayment(itemActID, partial);
            }
        }

        public bool ExcessARC(int itemActID)
        {
            IPTItemActDoc itemAct;
            var estimate = _estData.Estimate as IProjectDoc;
            return estimate.Get(itemActID, out itemAct) && itemAct.ExcessARC();
        }

        /// <summary>
        /// True as soon as any one ID shows excess ARC. An empty list returns false.
        /// </summary>
        public bool ExcessARC(ItemActIDList itemActIDs)
        {
            foreach (int itemActID in itemActIDs)
            {
                if (ExcessARC(itemActID))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Decides whether ptItem and the tracker item after it belong together. The grouping type
        /// comes from the item's coverage when GroupByCoverage is set, otherwise from the tracker
        /// type. By room, the neighbour is checked within the item's room section; for other types
        /// it is checked in the embedded pricelist's sum items. It can return true while ptNextItem
        /// is null, when ptItem is last in its header, so callers must test both.
        /// </summary>
        private bool ShouldNextItemBeInSameOrder(IPTItemDoc ptItem, IPTHeaderDoc ptHeader, out IPTItemDoc ptNextItem)
        {
            ptNextItem = null;
            if (ptItem.Deleted()) { return false; }
            var groupTypeByCoverage = PaymentTracker.GroupByCoverage
                ? PaymentTracker.GetGroupingTypeFromCoverageID(ptItem.CoverageID)
                : PaymentTracker.Type;

            if (groupTypeByCoverage == PaymentTrackerType.ByRoom)
            {
                IItemDoc item;
                IGroupingDoc roomSection;
                if (!LaborMinimumVirtualizor.Get(ptItem, out item, out roomSection))
                {
                    return false;
                }
                if (item == null)
                {
                    return false;
                }
                // The position after item in its room section; the bounds check below skips the
                // pairing when item is last.
                var idx = roomSection.Items.Items.IndexOf(item) + 1;
                if (idx < roomSection.Items.Items.Count)
                {
                    var nextGroupItem = roomSection.Items.Items[idx];
                    if (ShouldItemsBeInSameOrder(item, nextGroupItem))
                    {
                        // The paired tracker item is taken by position in the header, not by
                        // looking up nextGroupItem, so this relies on the header keeping the same
                        // order as the grouping.
                        var ii = ptHeader.Items.IndexOf(ptItem);
                        ptNextItem = ptHeader.Items.ElementAtOrDefault(ii + 1);
                        return true;
                    }
                }
            }
            else
            {
                ISumItemDoc item;
                if (!LaborMinimumVirtualizor.Get(ptItem, out item))
                {
                    return false;
                }
                if (item == null)
                {
                    return false;
                }

                var sumItems = LaborMinimumVirtualizor.EstData.Estimate.EmbeddedPL.SumItems;
                // ElementAtOrDefault yields null when item is the last sum item, which ends the
                // check below.
                var idx = sumItems.Items.IndexOf(item);
                var gi = sumItems.Items.ElementAtOrDefault(idx + 1);

                if (gi != null)
                {
                    if (ShouldItemsBeInSameOrder(item, gi))
                    {
                        var ii = ptHeader.Items.IndexOf(ptItem);
                        ptNextItem = ptHeader.Items.ElementAtOrDefault(ii + 1);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns null, not an empty list, when the item or its header cannot be found.
        /// </summary>
        public ItemActIDList GetItemActIDsFromItem(int itemID)
        {
            IPTItemDoc item;
            IPTHeaderDoc header;
            var estimate = _estData.Estimate as IProjectDoc;
            if (estimate.Get(itemID, out item, out header))
            {
                return GetItemActIDs(item, header);
            }
            return null;
        }

        /// <summary>
        /// Returns the non-deleted activity IDs of item, plus those of the next item when
        /// ShouldNextItemBeInSameOrder pairs the two. Both are appended to the same list.
        /// </summary>
        public ItemActIDList GetItemActIDs(IPTItemDoc item, IPTHeaderDoc header)
        {
            var ids = GetItemActIDsInternal(item);

            IPTItemDoc nextItem;
            if (ShouldNextItemBeInSameOrder(item, header, out nextItem) && nextItem != null)
            {
                ItemActIDList nextIDs = GetItemActIDsInternal(nextItem);
                ids.AddRange(nextIDs);
            }

            return ids;
        }

        private static ItemActIDList GetItemActIDsInternal(IPTItemDoc item)
        {
            var ids = new ItemActIDList();
            foreach (IPTItemActDoc itemAct in item.Items)
            {
                if (!itemAct.Deleted)
                {
                    ids.Add(itemAct.ID);
                }
            }

            return ids;
        }

        /// <summary>
        /// A negative covID means every coverage. A zero or positive value keeps only items with
        /// that coverage.
        /// </summary>
        public static ItemActIDList GetItemActIDs(IPTHeaderDoc header, int covID)
        {
            var ids = new ItemActIDList();
            foreach (IPTItemDoc item in header.Items)
            {
                if (covID >= 0 && item.CoverageID != covID)
                    continue;
                foreach (IPTItemActDoc itemAct in item.Items)
                {
                    if (!itemAct.Deleted)
                    {
                        ids.Add(itemAct.ID);
                    }
                }
            }

            return ids;
        }

		/// <summary>
		/// Gathers IDs from every header in the worksheet into one list. Unlike the static
		/// overload, the helper it calls matches covID exactly, so a negative covID matches nothing
		/// unless an item carries that coverage ID.
		/// </summary>
		public ItemActIDList GetItemActIDs(int covID)
		{
			ItemActIDList ids = new ItemActIDList();
			foreach (IPTHeaderDoc header in PaymentTracker.Worksheet.Items)
			{
				GetItemActIDs(header, covID, ref ids);
			}

			return ids;
		}

        private void GetItemActIDs(IPTHeaderDoc header, int covID, ref ItemActIDList ids)
        {
            foreach (IPTItemDoc item in header.Items)
            {
                if (item.CoverageID != covID)
                    continue;
                foreach (IPTItemActDoc itemAct in item.Items)
                {
                    if (!itemAct.Deleted)
                    {
                        ids.Add(itemAct.ID);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters here. Per-merge state is reset before FillNewItemList and the transfers,
        /// which fill it. Transfer by exact ID is tried first, and transfer by item key is used
        /// only when that returns false. Differences are applied before receipt ARCs are
        /// recomputed. changed is set only by the final worksheet comparison.
        /// </summary>
        private void MergeDataFromOld(IPaymentTrackerDoc oldPT, bool isSupplement, out bool changed)
        {
            changed = false;
            PaymentTracker.PermitsAndFeesAtLastSupplement = oldPT.PermitsAndFeesAtLastSupplement;
            this.PaymentTracker.AdditionalChargesAmts.FillLastSupplementAmts(oldPT.AdditionalChargesAmts);
            PaymentTracker.LumpSalvageAtLastSupplement = oldPT.LumpSalvageAtLastSupplement;
            // Deducts are paired by CovID. A new deduct with no old match keeps its values. If
            // several old deducts share a CovID, the last one wins.
            foreach (IPTDeductDoc deduct in this.PaymentTracker.Deducts.Items)
            {
                foreach (IPTDeductDoc oldDeduct in oldPT.Deducts.Items)
                {
                    if (oldDeduct.CovID == deduct.CovID)
                    {
                        deduct.DeductAtLastSupplement = oldDeduct.DeductAtLastSupplement;
                        deduct.SettlementFactorAtLastSupplement = oldDeduct.SettlementFactorAtLastSupplement;
                    }
                }
            }
            oldPT.GroupReceipts.CopyTo(this.PaymentTracker.GroupReceipts);

            bool salesTaxesAreDifferent = !this.PaymentTracker.SalesTaxes.TaxesAreEqual(oldPT.SalesTaxes, false);
            // This only ever sets _globalChange to true; nothing in this method clears it.
            if (oldPT.HasOPTaxInfo)
            {
                if (salesTaxesAreDifferent
                    || SysMath.CompareDoubles(PaymentTracker.Overhead, oldPT.Overhead) != 0
                    || SysMath.CompareDoubles(PaymentTracker.Profit, oldPT.Profit) != 0
                    || PaymentTracker.CumulativeOP != oldPT.CumulativeOP
                    || !PaymentTracker.PriceAdjustments.IsEquivalentTo(oldPT.PriceAdjustments))
                {
                    _globalChange = true;
                }
            }
            // Both operands are already computed bools, so & gives the same result as &&.
            _salesTaxesChanged = oldPT.HasOPTaxInfo & salesTaxesAreDifferent;

            // Resets the floating-difference totals and their last-seen markers so nothing from an
            // earlier merge carries into the diffs this merge applies.
            _floatingAddonsDiff = 0;
            _floatingSalesTaxDiff = 0;
            _floatingRecDeprecDiff = 0;
            _floatingNonRecDeprecDiff = 0;

            _lastDiffAddons = null;
            _lastSameAddons = null;
            _lastDiffSalesTax = null;
            _lastSameSalesTax = null;
            _lastDiffRecDeprec = null;
            _lastSameRecDeprec = null;
            _lastDiffNonRecDeprec = null;
            _lastSameNonRecDeprec = null;
            _bscDifferences = new SysSortedList<string, BscDiffs>();

            _notNewItemActIDs = new SysSortedList<int>();
            _processedActIDs = new List<int>();

            FillNewItemList();

            // Transfer by item key is the fallback when matching by exact ID does not succeed.
            if (!TransferToNewUsingExactID(oldPT))
            {
                TransferToNewUsingItemKey(oldPT, isSupplement);
            }

            TransferDeletedItems(oldPT);

            // A correction wipes the ACV payments and clears the flag, so the wipe happens once.
            if (oldPT.NextIsCorrection)
            {
                WipeACVPayments();
                NextIsCorrection = false;
            }

            ApplyBscDiffs();

            ApplyFloatingDiffs();

            ResetReceiptARCs();

            // no need to update new supplement num if this is a new pt lodge
            if (PaymentTracker.SupplementNum > 0)
            {
                // Rebuilds the ID set and RefID lookup from the worksheet as it stands after the
                // transfers, before renumbering supplements.
                FillNewItemList();
                ResetSupplementNumbers(oldPT);
            }

            var receiptImageIDs = GetReceiptImageIDsInUse(PaymentTracker);
            // Copies only the receipt images still used by a receipt in this tracker. ToList takes
            // a snapshot before any images are added.
            foreach (IProjImageDoc projImageDoc in (from image in oldPT.ReceiptImages.Items
                                                   where receiptImageIDs.Contains(image.ID)
                                                   select image).ToList())
            {
                var mergedImgDoc = this.PaymentTracker.ReceiptImages.CreateItem();
                projImageDoc.CopyTo(mergedImgDoc, true);
                this.PaymentTracker.ReceiptImages.Items.Add(mergedImgDoc);
            }

            // changed depends only on this worksheet comparison, not on the tax, overhead or
            // profit checks above.
            if (!ComparePaymentTrackerWorksheets(oldPT, this.PaymentTracker))
            {
                changed = true;
            }
        }

        private void ResetReceiptARCs()
        {
            foreach (var header in this.PaymentTracker.Worksheet.Items)
            {
                ResetReceiptARCs(header);
            }
        }

        /// <summary>
        /// ARC is recomputed from receipts only for activities that have receipts; the others keep
        /// their current ARC. Deleted activities are not excluded here.
        /// </summary>
        private void ResetReceiptARCs(IPTHeaderDoc header)
        {
            foreach (IPTItemDoc item in header.Items)
            {
                foreach (var itemAct in item.Items)
                {
                    if (!itemAct.HasReceipts())
                        continue;
                    itemAct.ARC = itemAct.GetActualReplacementCost(PaymentTracker, itemAct.Receipts);
                }
            }
        }

        /// <summary>
        /// Distinct image IDs of receipts that have an image, across every header, item and
        /// activity, including deleted activities.
        /// </summary>
        private static IEnumerable<int> GetReceiptImageIDsInUse(IPaymentTrackerDoc pt)
        {
            return pt.Worksheet.Items.SelectMany(header => header.Items).
                SelectMany(item => item.Items).
                SelectMany(itemAct => itemAct.Receipts.Items).
                Where(receipt => receipt.HasImage).
                Select(receipt => receipt.ImageID).Distinct();
        }

        /// <summary>
        /// Unlike MergeDataFromOld, which copies the old tracker's AtLastSupplement fields, this
        /// takes the old tracker's current values (PermitsAndFees, LumpSalvage, Deduct,
        /// SettlementFactor) as the new last-supplement baselines.
        /// </summary>
        private void AssignPreviousInformation(IPaymentTrackerDoc oldPT, IPaymentTrackerDoc pt)
        {
            AssignPrevACVsToACVAtLastSupplement(oldPT, pt);
            this.PaymentTracker.PermitsAndFeesAtLastSupplement = oldPT.PermitsAndFees;
            this.PaymentTracker.AdditionalChargesAmts.FillLastSupplementAmts(oldPT.AdditionalChargesAmts);
            this.PaymentTracker.LumpSalvageAtLastSupplement = oldPT.LumpSalvage;
            foreach (IPTDeductDoc deduct in this.PaymentTracker.Deducts.Items)
            {
                // Looking up by CovID with create-if-necessary means a coverage with no old deduct
                // still gets a baseline, and the old tracker may gain a deduct entry as a result.
                IPTDeductDoc oldDeduct = oldPT.Deducts.GetByIDCreateIfNecessary(deduct.CovID);
                deduct.DeductAtLastSupplement = oldDeduct.Deduct;
                deduct.SettlementFactorAtLastSupplement = oldDeduct.SettlementFactor;
            }
        }

        private void AssignPrevACVsToACVAtLastSupplement(IPaymentTrackerDoc oldPT, IPaymentTrackerDoc pt)
        {
            foreach (var header in pt.Worksheet.Items)
            {
                AssignPrevACVsToACVAtLastSupplement(header, oldPT);
            }
        }

        /// <summary>
        /// Snapshots the old activity's ACV, salvage, RCV, non-recoverable depreciation,
        /// direct-replacement flag and quantity onto each non-deleted new activity, matched through
        /// OldItemActID.
        /// </summary>
        private void AssignPrevACVsToACVAtLastSupplement(IPTHeaderDoc header, IPaymentTrackerDoc oldPT)
        {
            foreach (IPTItemDoc item in header.Items)
            {
                foreach (IPTItemActDoc itemAct in item.Items)
                {
                    if (itemAct.Deleted) { continue; }

                    IPTItemActDoc oldItemAct;
                	var estimate = _estData.Estimate as IProjectDoc;
                    // Activities with no resolvable old activity are skipped.
                    if (!estimate.Get(itemAct.OldItemActID, out oldItemAct)) { continue; }
                    itemAct.ACVAtLastSupplement = oldItemAct.GetACV();
                    itemAct.SalvageAtLastSupplement = oldItemAct.SalvageInsured;
                    itemAct.RCVAtLastSupplement = oldItemAct.GetReplacementCost();
                    itemAct.NRDAtLastSupplement = oldItemAct.NonRecDepreciation;
                    itemAct.DRAtLastSupplement = oldItemAct.IsDirectReplacement;
                    itemAct.QtyAtLastSupplement = oldItemAct.Quantity;
                }
            }
        }

        /// <summary>
        /// Both collections are replaced, not cleared, so each call reflects only the current
        /// worksheet.
        /// </summary>
        private void FillNewItemList()
        {
            _newItems = new SysSortedList<int>();
            _lineItemIdToPtItemDoc = new Dictionary<int, int>();
            foreach (IPTHeaderDoc newHeader in PaymentTracker.Worksheet.Items)
            {
                FillNewItemList(newHeader);
            }
        }

        private void FillNewItemList(IPTHeaderDoc newHeader)
        {
            foreach (IPTItemDoc item in newHeader.Items)
            {
                // Maps the item's RefID to its tracker item ID. When several items share a RefID,
                // the later item overwrites the earlier one.
                AddToLineItemQuickLookup(item.RefID, item.ID);

                foreach (IPTItemActDoc act in item.Items)
                {
                    // Guards against adding an activity ID twice to the sorted list.
                    if (!_newItems.Contains(act.ID))
                    {
                        _newItems.Add(act.ID);
                    }
                }
            }
        }

        /// <summary>
        /// Same effect as assigning through the indexer: the last item ID stored for a RefID wins.
        /// </summary>
        private void AddToLineItemQuickLookup(int refId, int itemId)
        {
            if (!_lineItemIdToPtItemDoc.ContainsKey(refId))
            {
                _lineItemIdToPtItemDoc.Add(refId, itemId);
            }
            else
            {
                _lineItemIdToPtItemDoc[refId] = itemId;
            }
        }

        /// <summary>
        /// False, with ptItemDocID set to 0, when the ID was not recorded by the last
        /// FillNewItemList call.
        /// </summary>
        public bool GetPTItemDocIdFromItemDocId(int id, out int ptItemDocID)
        {
            return _lineItemIdToPtItemDoc.TryGetValue(id, out ptItemDocID);
        }
    }
}
