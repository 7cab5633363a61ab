/*
 * Provides the payment-tracker operations of PTInfo: it reads combined ACV and deferred RC amounts
 * and coverage-limit overruns, and it voids, recuts and resets payments. The read helpers take
 * figures from Amounts.WSAmounts and walk the worksheet tree of headers, items and item actions.
 * The commands change that same tree, plus the payments list and the group receipts. Voiding an
 * ACV/RC-deferred payment backs out its RC amounts and unpays receipts whose check position is the
 * payment's Position + 1. Resetting removes ACV/RC-deferred and advanced payments, prunes deleted
 * item actions and emptied items and headers, and zeroes the per-supplement state.
 */
using System;
using System.Collections.Generic;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.PaymentTracker

{

    #region PTInfo



    public partial class PTInfo

    {

        #region helper methods (get only)

        /// <summary>
        /// Fills the four parts of one combined payment over the given coverages. When benefits
        /// within coverage are on, deferred is the pending payment total minus RC already paid;
        /// otherwise it is the RCB deferred payment. The check amount is acv + deferred - overage,
        /// rounded to cents.
        /// </summary>
        public void GetCombinedACVRCDeferredPaymentsAmounts(CoverageIDList covIDList, out double acv, out double deferred, out double overage, out double checkAmount)
        {
            WorksheetAmounts amount = Amounts.WSAmounts;

            // acv:
            acv = amount.GetEffectiveOutstandingACVSettlementCov(covIDList);

            // deferred:
            if (amount.PTBenefitsWithinCoverage)
                deferred = amount.PTBenefitsWithinCoverageItems.GetTotalPendingPayment(covIDList) - amount.GetRCPaid(covIDList);
            else
                deferred = amount.GetRCBDeferredPaymentCov(covIDList);

            // overage:
            overage = amount.GetOverpayment(covIDList);

            // Example: acv 100.004, deferred 50 and overage 20 give a check amount of 130.00.
            checkAmount = SysMath.Round(acv + deferred - overage, 2);
        }



        /// <summary>
        /// Reports whether a combined payment can be made even when it nets to nothing. A positive
        /// check amount is enough on its own; otherwise it looks for a reason elsewhere in the
        /// worksheet or the group receipts.
        /// </summary>
        public bool CombinedACVRCDeferredPaymentIsPossible([NotNull] CoverageIDList covIDList)
        {
            double acv, deferred, overage, checkAmt;
            GetCombinedACVRCDeferredPaymentsAmounts(covIDList, out acv, out deferred, out overage, out checkAmt);

            // Only a strictly positive amount returns early; zero or a negative amount falls
            // through to the other checks.
            if (SysMath.CompareDoubles(checkAmt, 0) > 0)
                return true;

            // Only items whose coverage is in the list are examined for an ARC adjusted below ACV.
            foreach (PTHeaderDoc header in PaymentTracker.Worksheet)
                foreach (PTItemDoc item in header)
                    if (covIDList.Contains(item.CoverageID))
                        foreach (PTItemActDoc itemAct in item)
                            if (itemAct.ARCAdjustedBelowACV)
                                return true;

            // This scan ignores the coverage list. A negative PaidOnCheck is the -1 unpaid marker
            // that the unset and reset methods write, so any unpaid group receipt makes a payment
            // possible.
            foreach (PTGroupReceiptGroupDoc gr in PaymentTracker.GroupReceipts)
                foreach (PTGroupReceiptDoc r in gr)
                    if (r.PaidOnCheck < 0)
                        return true;

            return false;
        }



        /// <summary>
        /// Returns true and fills exceedsList with one entry per coverage or subcoverage over its
        /// limit. When ApplyLimits or CollapseOldTOLOnPrint is set, the check is skipped and the
        /// result is false with a null list. The list is created lazily, so null always pairs with
        /// false.
        /// </summary>
        public bool WillCombinedACVRCDeferredPaymentExceedCoverageLimits([NotNull] CoverageIDList covIDs,
                                                                         [CanBeNull] out PTExceedsCoverageLimitList exceedsList)
        {
            exceedsList = null;

            if (EstData.Adm.CoverageLossInfo.Coverages.ApplyLimits ||
                EstData.Adm.CoverageLossInfo.CollapseOldTOLOnPrint)
            {
                return false;
            }

            var covList = GetCoverageList();

            foreach (int covID in covIDs)
            {
                // A coverage ID that is not in the list is not guarded against here.
                var cov = covList.GetFromCoverageID(covID);

                // Example: outstanding 300, already applied 800 and effective limit 1000 record an
                // overrun of 100 for the coverage.
                if (!cov.NoLimit && SysMath.CompareDoubles(cov.TotalOutstanding, 0) > 0)
                {
                    double amount = cov.TotalOutstanding + cov.AmountAlreadyApplied;
                    double diff = amount - cov.EffectiveLimit;
                    if (SysMath.CompareDoubles(diff, 0) > 0)
                    {
                        if (exceedsList == null)
                            exceedsList = new PTExceedsCoverageLimitList();

                        var exceedsInfo = new PTExceedsCoverageLimitInfo();
                        exceedsInfo._covID = covID;
                        exceedsInfo._amount = diff;

                        exceedsList.Add(exceedsInfo);
                    }
                }

                // Each subcoverage gets at most one entry. The aggregate and single-limit checks
                // share it through exceedsCovInfo.
                int subCovCount = cov.SubCoverageCount;
                for (int i = 0; i < subCovCount; i++)
                {
                    var subCovInfo = cov.GetNthSubCoverageInfo(i);
                    int subCovID = subCovInfo.SubCoverageID;
                    double amountUnpaid = subCovInfo.TotalOutstanding;

                    PTExceedsCoverageLimitInfo exceedsCovInfo = null;

                    // aggregate limit:
                    if (!subCovInfo.NoAggregateLimit && SysMath.CompareDoubles(amountUnpaid, 0.0) > 0)
                    {
                        // Same arithmetic as the coverage level, measured against the
                        // subcoverage's aggregate limit.
                        double amount = amountUnpaid + subCovInfo.AmountAlreadyApplied;
                        double diff = amount - subCovInfo.AggregateLimit;
                        if (SysMath.CompareDoubles(diff, 0) > 0)
                        {
                            if (exceedsList == null)
                                exceedsList = new PTExceedsCoverageLimitList();

                            exceedsCovInfo = new PTExceedsCoverageLimitInfo();
                            exceedsCovInfo._covID = covID;
                            exceedsCovInfo._subCovID = subCovID;
                            exceedsCovInfo._amount = diff;

                            exceedsList.Add(exceedsCovInfo);
                        }
                    }

                    // single loss limit:
                    if (!subCovInfo.NoSingleLimit && SysMath.CompareDoubles(amountUnpaid, 0.0) > 0)
                    {
                        // Walks the worksheet and collects into the subcoverage info any items
                        // whose per-unit cost is over the single limit. The collected list is then
                        // read back from subCovInfo.
                        CollectItemsThatExceedSingleCoverageLimit(subCovInfo);
                        if (subCovInfo._itemsExceedingSingleLimit != null)
                        {
                            if (exceedsList == null)
                                exceedsList = new PTExceedsCoverageLimitList();

                            // When the aggregate limit was not exceeded, an entry is still added,
                            // with a zero amount, so that the offending items have an entry to
                            // attach to.
                            if (exceedsCovInfo == null)
                            {
                                exceedsCovInfo = new PTExceedsCoverageLimitInfo();
                                exceedsCovInfo._covID = covID;
                                exceedsCovInfo._subCovID = subCovID;
                                exceedsCovInfo._amount = 0.0;
                                exceedsList.Add(exceedsCovInfo);
                            }
                            exceedsCovInfo._itemsExceedingSingleLimit = subCovInfo._itemsExceedingSingleLimit;
                        }
                    }
                }
            }

            return (exceedsList != null);
        }



        /// <summary>
        /// Sums, for each worksheet item in this subcoverage, a per-unit cost over its non-deleted
        /// actions. Each action adds AdjustedTotal/Quantity when its ARC is empty or AdjustedTotal
        /// ≥ EffectiveARC; otherwise it adds EffectiveARC/Quantity. Example: quantity 2,
        /// AdjustedTotal 600 and EffectiveARC 500 add 300. The item is recorded when the rounded
        /// sum exceeds SingleLimit and at least one counted action has not been warned.
        /// </summary>
        private void CollectItemsThatExceedSingleCoverageLimit([NotNull] PTSubCoverageInfo subCovInfo)
        {
            int subCovID = subCovInfo._subCoverageID;
            double singleLimit = subCovInfo.SingleLimit;

            if (!PaymentTracker.Worksheet.GetFirst(out PTHeaderDoc hdr))
                return;

            do
            {
                // Inside a do-while, continue jumps to the loop condition, so the walk still
                // advances to the next header.
                if (!hdr.GetFirst(out PTItemDoc item))
                    continue;

                do
                {
                    // Skips items that have no actions or that belong to another subcoverage. The
                    // continue still evaluates hdr.GetNext, so the walk moves on.
                    if (!item.GetFirst(out PTItemActDoc act) || item.SubCoverage != subCovID)
                        continue;

                    double costPerUnit = 0.0;

                    // Starts true and becomes false when any non-deleted action lacks
                    // SingleLimitWarned. If every action is deleted, it stays true and the item is
                    // never reported.
                    bool singleLimitWarned = true;
                    do
                    {
                        // Deleted actions add no cost and do not affect the warned flag; continue
                        // still moves to the next action.
                        if (act.Deleted)
                            continue;

                        var itemAct = act;

                        // Only a positive quantity is divided by, so a zero quantity adds nothing.
                        if (SysMath.CompareDoubles(itemAct.Quantity, 0.0) > 0)
                        {
                            if (itemAct.ActualReplacementCostIsEmpty ||
                                SysMath.CompareDoubles(itemAct.AdjustedTotal, itemAct.EffectiveARC) >= 0)
                            {
                                costPerUnit += itemAct.AdjustedTotal / itemAct.Quantity;
                            }
                            else
                            {
                                costPerUnit += itemAct.EffectiveARC / itemAct.Quantity;
                            }
                        }

                        if (!itemAct.SingleLimitWarned)
                            singleLimitWarned = false;
                    } while (item.GetNext(ref act));

                    // Round due to rounding issues in EffectiveARC.
                    costPerUnit = SysMath.Round(costPerUnit, EstData.QuickLookup.UnitPriceDecPlaces);

                    // Both conditions must hold. An item whose actions were all warned before is
                    // not reported again, even when it is over the limit.
                    if (SysMath.CompareDoubles(costPerUnit, singleLimit) > 0 && !singleLimitWarned)
                    {
                        var singleLimitInfo = new PTSubCoverageSingleLimitInfo();
                        singleLimitInfo._itemID = item.ID;
                        singleLimitInfo._desc = item.Desc;
                        singleLimitInfo._costPerUnit = costPerUnit;

                        subCovInfo.AddItemExceedingSingleLimit(singleLimitInfo);
                    }
                } while (hdr.GetNext(ref item));
            } while (PaymentTracker.Worksheet.GetNext(ref hdr));
        }



        /// <summary>
        /// Builds one line per receipt ID that resolves. The line uses the updated label when the
        /// receipt's group holds more than one receipt, otherwise the add label, followed by the
        /// group name. IDs that do not resolve are skipped. The header is prepended only when at
        /// least one line was written, so an empty list, or one with no resolvable IDs, returns an
        /// empty string.
        /// </summary>
        public string GetGroupReceiptNotes([NotNull] List<int> recIDs)
        {
            string note = String.Empty;
            PTGroupReceiptDoc r = null;
            foreach (int recID in recIDs)
            {
                if (!EstData.Get(recID, out r))
                    continue;

                var group = r.GetGroup();
                note += string.Format("\r\n{0} {1}", group.Count > 1 ? RS.PTD_UPDATED : RS.PTD_ADD,
                                      group.Name);
            }
            if (note.Length > 0)
                note = note.Insert(0, RS.PTD_GR_HEADER);

            return note;
        }

        #endregion



        #region commands (change data)

        public void OverrideDeferredAmount([NotNull] PTItemActDoc itemAct, double amount, string note,
                                           string overrideReason, string overrideReasonOther)
        {
            // The stored note is prefixed with the current user and the local time, followed by a
            // newline.
            note = _estData.Info.User + ":" + DateTime.Now + "\n" + note;
            itemAct.OverrideDeferredAmount(amount, note, overrideReason, overrideReasonOther);
        }



        /// <summary>
        /// True if the check number has already been used in a payment or an adjustment.  As such it
        /// can not be used again.
        /// </summary>
        public bool HasCheckNumberBeenUsed(string checkNum)
        {
            // Only the payments list is scanned. The comparison is string equality with ==, so a
            // null checkNum matches a payment whose check number is null.
            PTPaymentsDoc payments = PaymentTracker.Payments;
            if (payments.GetFirst(out PTPaymentDoc payment))
            {
                do
                {
                    if (payment.CheckNumber == checkNum)
                    {
                        return true;
                    }
                }
                while (payments.GetNext(ref payment));
            }
            return false;
        }



        /// <summary>
        /// Reverses an ACV/RC-deferred payment. For each payment reference, it backs out the
        /// referenced RCB amount on the item action and restores the two Method 6 states saved in
        /// the reference. It then unpays the receipts tied to this check.
        /// </summary>
        private void UndoACV_RCDeferredPayment([NotNull] PTPaymentDoc payment)
        {
            var refs = payment.PTPaymentRefs;
            if (refs.GetFirst(out PTPaymentRefDoc refDoc))
            {
                do
                {
                    // Each reference's refID is treated as an item action ID and looked up in
                    // EstData.
                    int actID = refDoc.refID;
                    if (EstData.Get(actID, out PTItemActDoc itemAct))
                    {
                        // Allow the RC to be entered if it was deferred in a previous payment.
                        if (itemAct.ARC > 0 && itemAct.ReplacementCost > 0)
                            itemAct.Highlight = true;
                        itemAct.BackoutRCBPayment(refDoc.Amount);
                    }

                    // Restore Method 6 states from the appropriate reference.
                    itemAct.ARCAdjustedBelowACV = refDoc.ARCAdjustedBelowACV;
                    itemAct.ARCAtLastPayment = refDoc.ARCAtLastPayment;
                } while (refs.GetNext(ref refDoc));
            }

            // Check positions are one more than the payment's Position, so the first payment is
            // check 1. This leaves 0 free to mean unpaid for item receipts.
            int checkPos = payment.Position + 1;
            UnsetReceiptsWithPaidCheck(checkPos);
            UnsetGroupReceiptsWithPaidCheck(checkPos);
        }



        /// <summary>
        /// Sets the paid flag back to false for all receipts paid by the specified check.
        /// This gets called when payments are deleted.
        /// </summary>
        private void UnsetReceiptsWithPaidCheck(int checkPos)
        {
            // Visits every receipt of every item action in every item and header, regardless of
            // coverage or deletion.
            var worksheet = PaymentTracker.Worksheet;
            if (worksheet.GetFirst(out PTHeaderDoc header))
            {
                do
                {
                    if (header.GetFirst(out PTItemDoc item))
                    {
                        do
                        {
                            if (item.GetFirst(out PTItemActDoc itemAct))
                            {
                                do
                                {
                                    var receipts = itemAct.Receipts;
                                    if (receipts.GetFirst(out PTReceiptDoc receipt))
                                    {
                                        do
                                        {
                                            if (receipt.PaidByCheck == checkPos)
                                                receipt.PaidByCheck = 0;
                                        } while (receipts.GetNext(ref receipt));
                                    }
                                } while (item.GetNext(ref itemAct));
                            }
                        } while (header.GetNext(ref item));
                    }
                } while (worksheet.GetNext(ref header));
            }
        }

        /// <summary>
        /// Group receipts use -1 rather than 0 as the unpaid marker.
        /// CombinedACVRCDeferredPaymentIsPossible reads that as a negative PaidOnCheck.
        /// </summary>
        private void UnsetGroupReceiptsWithPaidCheck(int checkPos)
        {
            foreach (PTGroupReceiptGroupDoc group in PaymentTracker.GroupReceipts)
                foreach (PTGroupReceiptDoc r in group)
                    if (r.PaidOnCheck == checkPos)
                        r.PaidOnCheck = -1;
        }



        private void UndoPayment([NotNull] PTPaymentDoc payment)
        {
            // Only ACV/RC-deferred payments change worksheet state, so they are the only type with
            // something to reverse. Any other type, listed or not, falls through with no action.
            switch (payment.PaymentType)
            {
                case PTPaymentType.ACV_RCDeferred:
                    UndoACV_RCDeferredPayment(payment);
                    break;
                case PTPaymentType.Advanced:
                case PTPaymentType.LossOfUse:
                    // no action
                    break;
            }
        }



        /// <summary>
        /// Advanced and loss-of-use payments can always be voided. Other types can be voided only
        /// while their supplement number equals the tracker's current one.
        /// </summary>
        public bool CanPaymentBeVoided([NotNull] PTPaymentDoc payment)
        {
            if (payment.PaymentType == PTPaymentType.Advanced || payment.PaymentType == PTPaymentType.LossOfUse)
                return true;
            return (payment.SupplementNum == PaymentTracker.SupplementNum);
        }



        public void VoidPayment([NotNull] PTPaymentDoc payment)
        {
            // This guard makes voiding idempotent, so RC amounts are never backed out twice for
            // the same payment.
            if (payment.Voided)
                return;

            UndoPayment(payment);
            payment.SetVoidCheck();
        }



        /// <summary>
        /// Replaces a check: the old payment is marked as recut, and a copy is inserted directly
        /// after it in the payments list. The copy gets the new check number and date. It keeps the
        /// old note unless newNote is non-null. An already voided payment is left as it is.
        /// </summary>
        public void RecutPayment([NotNull] PTPaymentDoc oldPayment, string newCheckNum,
                                 XWDateTime newDate, string newNote)
        {
            if (oldPayment.Voided)
                return;

            // Clone the existing payment.
            var cloned = new PTPaymentDoc(oldPayment);
            cloned.CheckNumber = newCheckNum;
            cloned.Date = newDate;
            if (newNote != null)
                cloned.Note = newNote;

            oldPayment.SetRecutCheck();
            // The old payment's snapshot is overwritten with an empty PaymentTrackerDoc.
            // Adjustment figures read from its snapshot afterwards therefore come from empty data.
            oldPayment.PaymentTrackerSnapShot.Assign(new PaymentTrackerDoc());

            PaymentTracker.Payments.AddAfter(oldPayment, cloned);
        }



        /// <summary>
        /// Discards the worksheet and marks it as never generated. Payments, group receipts and
        /// supplement counters are left untouched.
        /// </summary>
        public void ClearAllButPayments()
        {
            PaymentTracker.Worksheet = new PTWorksheetDoc();
            PaymentTracker.LastGenerated = XWDateTime.MinValue;
        }



        /// <summary>
        /// Resets entire payment tracker worksheet.  This is used when user wants to start over.
        /// </summary>
        public void ResetPayments()
        {
            // The audit entry is written first, while the payment count and the supplement number
            // still hold their pre-reset values.
            _estData.ProjectAuditTrail(AuditType.ResetPayments, RS.REMOVED_PAYMENTS_PRIOR_SUPPLEMENT(PaymentTracker.Payments.Count, PaymentTracker.SupplementNum), _estData.Xm8State.UserCode, _estData.Xm8State.UserRecord.UserDoc.UserName, _estData.QuickLookup.Total, string.Empty, string.Empty, string.Empty);

            // Loss-of-use payments survive the reset; only ACV/RC-deferred and advanced payments
            // are removed.
            RemoveACVAndAdvancedPayments();

            ResetPaymentsInfoInItems();
            ResetPaymentsInfoInGroupReceipts();

            // supplement number back to zero
            PaymentTracker.SupplementNum = 0;

            PaymentTracker.NextIsCorrection = false;

            // Reset lump sum.
            PaymentTracker.LumpSalvageAtLastSupplement = 0;

            // Reset permits and fees.
            PaymentTracker.PermitsAndFeesAtLastSupplement = 0;

            // The per-coverage snapshot values are zeroed only for coverages currently in use.
            foreach (int covID in Amounts.UsedCovs)
            {
                PaymentTracker.SetDeductAtLastSupplement(covID, 0);
                PaymentTracker.SetSettlementFactorAtLastSupplement(covID, 0);
                PaymentTracker.SetAdditionalChargesAmtAtLastSupplement(covID, 0);
            }
        }



        /// <summary>
        /// Turns on payment benefits within coverage when the feature is available and it is not yet set.
        /// </summary>
        public void ResetPTBenefitsWithinCoverage()
        {
            // Only ever switches the setting on; it never turns it off.
            if (EstData.Xm8State.IsAvailable(AvailableEnum.PTBenefitsWithinCoverage) && !_estData.Info.PTBenefitsWithinCoverage)
            {
                _estData.Info.PTBenefitsWithinCoverage = true;
            }
        }

        #endregion



        #region private commands

        /// <summary>
        /// Resets all flags that hold the state of all payments so users can start over with the
        /// payments in the worksheet.
        /// </summary>
        private void ResetPaymentsInfoInItems()
        {
            // Removes items while iterating. The next sibling is fetched before the current one
            // may be removed, and the current reference is then repointed with CloneReferenceFrom.
            // Deleted actions are dropped, an item with no surviving action is removed, and a
            // header with no surviving item is removed. Example: a header whose single item has
            // only deleted actions loses the item, and then the header too.
            PTWorksheetDoc worksheet = PaymentTracker.Worksheet;
            PTHeaderDoc hdr;
            bool hasMore;
            PTHeaderDoc nextHdr = null;

            if (worksheet.GetFirst(out hdr))
            {
                do
                {
                    // The next header must be fetched before the current one can be removed, so
                    // the walk can continue past it.
                    hasMore = worksheet.GetNext(hdr, out nextHdr);

                    bool removeHdr = true;
                    PTItemDoc i;
                    if (hdr.GetFirst(out i))
                    {
                        bool more;
                        PTItemDoc nextI = null;
                        do
                        {
                            more = hdr.GetNext(i, out nextI);

                            // Stays true only if no action survives. An item with no actions at
                            // all is removed as well.
                            bool removeItem = true;
                            if (i.GetFirst(out PTItemActDoc itemAct))
                            {
                                do
                                {
                                    if (itemAct.Deleted)
                                    {
                                        i.Remove(itemAct);
                                    }
                                    else
                                    {
                                        removeItem = false;
                                        ResetPaymentsItemActInfo(itemAct);
                                    }
                                } while (i.GetNext(itemAct, out itemAct));
                            }

                            if (removeItem)
                                hdr.Remove(i);
                            else
                                removeHdr = false;

                            // Points i at the saved next item so that the next pass resumes from
                            // there.
                            if (more)
                                i.CloneReferenceFrom(nextI);
                        } while (more);
                    }

                    if (removeHdr)
                        worksheet.Remove(hdr);

                    if (hasMore)
                        hdr.CloneReferenceFrom(nextHdr);
                } while (hasMore);
            }
        }

        private void ResetPaymentsInfoInGroupReceipts()
        {
            foreach (PTGroupReceiptGroupDoc group in PaymentTracker.GroupReceipts)
                foreach (PTGroupReceiptDoc r in group)
                    r.PaidOnCheck = -1;
        }



        /// <summary>
        /// Reads RCBPaid and RCBDeferredPayment before clearing them. Their sum is then stored as
        /// the override deferred amount, so the whole RC becomes deferred again. Example: 40 paid
        /// and 60 deferred give an override of 100. The existing deferred note and reasons are
        /// kept.
        /// </summary>
        private static void ResetPaymentsItemActInfo([NotNull] PTItemActDoc itemAct)
        {
            double rcbPaid = itemAct.RCBPaid;
            double rcbDeferredPayment = itemAct.RCBDeferredPayment;

            itemAct.ACVPaid = false;
            itemAct.RCBCurrentPayment = 0.0;
            itemAct.ClearOverrideDeferredAmount();
            itemAct.RCBPaid = 0.0;
            itemAct.RCBPreviouslyPaid = 0.0;
            itemAct.OverrideDeferredAmount(rcbPaid + rcbDeferredPayment, itemAct.RCBDeferredNote,
                                           itemAct.RCBDeferredOverrideReason,
                                           itemAct.RCBDeferredOverrideReasonOther);
            itemAct.SingleLimitWarned = false;
            itemAct.ARCAtLastPayment = 0.0;
            itemAct.ARCLocked = false;
            itemAct.NRDAtLastSupplement = 0.0;
            itemAct.DRAtLastSupplement = false;
            itemAct.RCVAtLastSupplement = 0.0;
            itemAct.SalvageAtLastSupplement = 0.0;

            // Allow the RC to be entered if it was deferred in a previous supplement.
            if (itemAct.ARC > 0 && itemAct.ReplacementCost > 0)
                itemAct.Highlight = true;

            if (itemAct.Receipts.GetFirst(out PTReceiptDoc receipt))
            {
                do
                {
                    // Zero is the unpaid marker for item receipts, matching what
                    // UnsetReceiptsWithPaidCheck writes.
                    receipt.PaidByCheck = 0;
                } while (itemAct.Receipts.GetNext(ref receipt));
            }

            itemAct.SupplementNum = 0;
            itemAct.AddedOnSupplement = 0;
        }



        /// <summary>
        /// Removes payments of the ACV/RC-deferred and advanced types, and keeps loss-of-use
        /// payments. It uses the same pattern of fetching the next payment and then cloning the
        /// reference, so removing a payment does not end the walk.
        /// </summary>
        private void RemoveACVAndAdvancedPayments()
        {
            PTPaymentsDoc payments = PaymentTracker.Payments;
            PTPaymentDoc payment;
            PTPaymentDoc nextPayment = null;

            if (payments.GetFirst(out payment))
            {
                bool more;
                do
                {
                    more = payments.GetNext(payment, out nextPayment);
                    if (payment.PaymentType == PTPaymentType.ACV_RCDeferred ||
                        payment.PaymentType == PTPaymentType.Advanced)
                    {
                        payments.Remove(payment);
                    }
                    if (more)
                        payment.CloneReferenceFrom(nextPayment);
                } while (more);
            }
        }



        /// <summary>
        /// Residual deductible across the payment's distributed coverages. A coverage adds to it
        /// only when its snapshot's adjusted ACV settlement is negative, and adds the negated
        /// difference between that settlement and the ACV of its credit items. Example: settlement
        /// -150 and credit-item ACV -50 add 100. The total is rounded to cents.
        /// </summary>
        public double GetResDedFromPayment([NotNull] PTPaymentDoc payment)
        {
            double resDed = 0;
            var distCoverageIDs = payment.PTPaymentDists.GetCoverageIDList();
            foreach (int distCoverageID in distCoverageIDs)
            {
                var distCoverageIDList = new CoverageIDList() { distCoverageID };
                double adjustedACVSettlement = payment.PaymentTrackerSnapShot.GetAdjustedACVSettlement(_estData, distCoverageID);
                if (SysMath.CompareDoubles(adjustedACVSettlement, 0) < 0)
                {
                    resDed -= adjustedACVSettlement -
                             payment.PaymentTrackerSnapShot.GetTotalACVOfCreditItems(distCoverageIDList, false);
                }
            }
            return SysMath.Round(resDed, 2);
        }



        /// <summary>
        /// Gets the amounts deducted in the specified payment so we may display the total amount
        /// that was actually paid in a recut payment.
        /// </summary>
        public PTPaymentAdjustments GetPaymentAdjustmentsUnpaidACV(int paymentPos, [NotNull] CoverageIDList covIDList)
        {
            // If no payment exists at paymentPos, the result holds only PmtPosition, with every
            // amount at its default.
            var paymentAdjustments = new PTPaymentAdjustments();
            paymentAdjustments.PmtPosition = paymentPos;
            if (PaymentTracker.Payments.GetNth(paymentPos, out PTPaymentDoc payment))
            {
                var snapShot = payment.PaymentTrackerSnapShot;
                foreach (PTPaymentDistDoc dist in payment.PTPaymentDists)
                {
                    // Only distributions whose coverage is in the given list contribute to the
                    // sums.
                    if (covIDList.Contains(dist.CoverageID))
                    {
                        var deduct = snapShot.Deducts.GetByIDCreateIfNecessary(dist.CoverageID);
                        paymentAdjustments.CoInsACV += deduct.CoInsACV;
                        paymentAdjustments.ExcessACV += deduct.ExcessACV;
                    }
                }
            }
            return paymentAdjustments;
        }

        /// <summary>
        /// Gets the amounts deducted in the specified payment so we may display the total amount
        /// that was actually paid in a recut payment.
        /// </summary>
        public PTPaymentAdjustments GetPaymentAdjustments(int paymentPos)
        {
            // Rebuilds what one payment deducted, from its snapshot deducts and from the worksheet
            // amounts as of that payment. ExcessRC is what is left of the RC current payment after
            // the deferred amount, RC coinsurance, overpayment and residual deductible are
            // subtracted, floored at zero. A missing payment returns only PmtPosition.
            var paymentAdjustments = new PTPaymentAdjustments();
            paymentAdjustments.PmtPosition = paymentPos;
            if (PaymentTracker.Payments.GetNth(paymentPos, out PTPaymentDoc payment))
            {
                WorksheetAmounts wsAmount = Amounts.WSAmounts.GetAmountsForPayment(paymentPos);
                var snapShot = payment.PaymentTrackerSnapShot;
                CoverageIDList covIDList = new CoverageIDList();
                double totalACVOfCreditItems = 0;
                foreach (PTPaymentDistDoc dist in payment.PTPaymentDists)
                {
                    var deduct = snapShot.Deducts.GetByIDCreateIfNecessary(dist.CoverageID);
                    paymentAdjustments.Deduct += deduct.Deduct;
                    double coIns = deduct.CoInsACV + deduct.CoInsRC;
                    var distCovIDs = new CoverageIDList() { dist.CoverageID };
                    double totalPay = wsAmount.GetRCBCurrentPayment(distCovIDs);
                    double deferredPayment = dist.Deferred;
                    // Coinsurance counts only up to what was actually paid now. Example: total
                    // 500, deferred 350 and coinsurance 200 give 150; total 300 with deferred 350
                    // gives 0.
                    double paidCoInsurance = Math.Max(0, Math.Min(totalPay - deferredPayment, coIns));
                    // The paid coinsurance goes to the ACV bucket when there is ACV coinsurance,
                    // otherwise to the RC bucket when there is RC coinsurance. If neither is
                    // positive, it is dropped.
                    if (SysMath.CompareDoubles(deduct.CoInsACV, 0) > 0)
                        paymentAdjustments.CoInsACV += paidCoInsurance;
                    else if (SysMath.CompareDoubles(deduct.CoInsRC, 0) > 0)
                        paymentAdjustments.CoInsRC += paidCoInsurance;
                    paymentAdjustments.ExcessACV += deduct.ExcessACV;
                    paymentAdjustments.SettlementFactor += deduct.SettlementFactor;
                    covIDList.Add(dist.CoverageID);
                    // Each distribution adds only the credit items of its own coverage.
                    totalACVOfCreditItems -= payment.SupplementNum == 0 && SysMath.CompareDoubles(dist.ACVAmount, 0) < 0 ? snapShot.GetTotalACVOfCreditItems(distCovIDs, true) : 0;
                }
                paymentAdjustments.Salvage = snapShot.GetSalvageInsured(EstData, covIDList);
                paymentAdjustments.OverPayment = totalACVOfCreditItems;

                // When EstData's flag is set, any ACV left unexplained after every other
                // deduction, ACV already paid and direct replacement are subtracted is added to
                // ExcessACV, floored at zero.
                if (EstData.IsDefect50982FlagSet())
                {
                    // Handles mixed receipts.
                    paymentAdjustments.ExcessACV += Math.Max(
                        wsAmount.GetACVTotal(covIDList)
                        - paymentAdjustments.Deduct
                        - paymentAdjustments.Salvage
                        - paymentAdjustments.CoInsACV
                        - paymentAdjustments.ExcessACV
                        - paymentAdjustments.SettlementFactor
                        - paymentAdjustments.OverPayment
                        - wsAmount.GetACVPaid(covIDList)
                        - wsAmount.GetDirectReplacement(covIDList), 0);
                }

                // Calls GetResDedFromPayment, so the residual deductible is taken from the same
                // payment snapshot.
                paymentAdjustments.ExcessRC = Math.Max(wsAmount.GetRCBCurrentPayment(covIDList)
                    - payment.RCDeferredAmount
                    - paymentAdjustments.CoInsRC
                    - paymentAdjustments.OverPayment
                    - GetResDedFromPayment(payment), 0);
            }

            return paymentAdjustments;
        }
        #endregion
    }

    #endregion
}
