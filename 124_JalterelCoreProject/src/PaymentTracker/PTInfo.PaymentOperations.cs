using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.PaymentTracker
{
    /// <summary>
    /// Helper class to retrieve and update payment tracker-related data
    /// </summary>
    public partial class PTInfo
    {
        #region Operations
        /// <summary>
        /// Indicates if a payment can be voided
        /// </summary>
        /// <param name="payment"></param>
        /// <returns></returns>
        public bool CanPaymentBeVoided(IPTPaymentDoc payment)
        {
            // Advance and loss-of-use payments can always be voided; any other payment only
            // if it was made on the current supplement.
            if (payment.PaymentType == PTPaymentType.Advanced || payment.PaymentType == PTPaymentType.LossOfUse)
                return true;

            return payment.SupplementNum == PaymentTracker.SupplementNum;
        }

        /// <summary>
        /// Voids the payment
        /// </summary>
        /// <param name="payment"></param>
        public void VoidPayment(IPTPaymentDoc payment)
        {
            // Voiding twice would undo the payment's amounts a second time, so an already voided
            // payment is left alone.
            if (payment.Voided)
                return;

            // Amounts are undone before the check is marked void, while the payment still reads as
            // active.
            UndoPayment(payment);

            payment.SetVoidCheck();

            //mark all coverages in the payment so that the next autopayment knows to reset
            //RCBEstimatedRemaining the next time this coverage is paid (we can't do it now 'cuz
            //it's needed to calculate the totals in paymenttracker
            foreach (int id in Amounts.UsedCovs)
                PaymentTracker.ResetRCBEstimatedRemaining(id);
        }

        /// <summary>
        /// Reissues the payment on a new check.  The old is voided, and a correction check is 
        /// generated.
        /// </summary>
        /// <param name="oldPayment"></param>
        public void RecutPayment(IPTPaymentDoc oldPayment, string newCheckNum, DateTime newDate, string newNote, Action<IPTPaymentDoc> generateReportCallback = null)
        {
            // A voided payment has no check left to reissue, so nothing is created or changed.
            if (oldPayment.Voided)
                return;

            var newPayment = PaymentTracker.Payments.CreateItem();

            // The copy is taken before the old payment is marked as recut, so the new check starts
            // from the live state rather than from the recut marking.
            oldPayment.CopyTo(newPayment);

            newPayment.CheckNumber = newCheckNum;
            // Only the calendar day is kept, so a time of day passed in never reaches the new
            // check.
            newPayment.Date = newDate.Date;

            // A null note keeps the note copied from the old payment; an empty string replaces it.
            if (newNote != null)
                newPayment.Note = newNote;

            oldPayment.SetRecutCheck();

            // 66360
            //capture a snapshot that isn't just a reference to the current paymenttracker so we can generate a branding recut
            //we need the snapshot pre correction
            _estData.CreateNewPaymentTrackerDoc().CopyTo(oldPayment.PaymentTrackerSnapShot);

            // 66360
            PaymentTracker.Payments.AddAfter(oldPayment, newPayment);

            // 65631 - mark all coverages in the payment so that the next autopayment knows to reset
            // RCBEstimatedRemaining the next time this coverage is paid (we can't do it now 'cuz
            // it's needed to calculate the totals in paymenttracker)
            foreach (int id in Amounts.UsedCovs)
                PaymentTracker.ResetRCBEstimatedRemaining(id);

            // 66360            
            //gen report callback
            if (generateReportCallback != null)
                generateReportCallback(newPayment);
        }

        /// <summary>
        /// Order matters here: payments are reset first, then group receipts touched by this
        /// coverage are dropped, then worksheet items for the coverage are pruned, and only then is
        /// the data regenerated.
        /// </summary>
        public void ResetAllPaymentsAndCurrentCoverage(int coverage)
        {
            ResetPayments();

            var covData = Amounts.CovDataList[coverage];
            // Receipt ids already handled, so each group receipt is looked up once even when many
            // segments share it.
            var resetGroupReceiptIds = new HashSet<int>();

            foreach (var seg in covData.WSData)
            {
                var recID = seg.PTAct.GroupReceiptID;

                if (!resetGroupReceiptIds.Contains(recID))
                {
                    // Removing from Items while enumerating it relies on this collection
                    // tolerating removal during the loop.
                    foreach (var grg in PaymentTracker.GroupReceipts.Items)
                    {
                        if (grg.ContainsRecID(recID))
                        {
                            resetGroupReceiptIds.Add(recID);
                            PaymentTracker.GroupReceipts.Items.Remove(grg);
                        }
                    }
                }

                // Segments whose receipt group was removed drop back to ungrouped (-1), including
                // later segments that share an id handled earlier.
                if (resetGroupReceiptIds.Contains(recID))
                    seg.PTAct.GroupReceiptID = -1;

                //remove this item if we only had one tax column (ant it's the current one)
                if (seg.Item.Items.Count < 2 || seg.Item.Items[seg.Item.Items.Count - 1].ID == seg.PTAct.ID)
                    seg.Header.Items.Remove(seg.Item);
            }
            // The out value from the regeneration is not used by this method.
            bool valueChanged = false;
            ResetPTBenefitsWithinCoverage();

            GenerateDataIfNecessary(forceGeneration: true, changed: out valueChanged);
        }

        /// <summary>
        /// Worksheet rows and the last-generated mark are cleared while the payment list stays
        /// intact.
        /// </summary>
        public void ClearAllButPayments()
        {
            PaymentTracker.Worksheet.Items.Clear();
            PaymentTracker.LastGenerated = null;
        }

        /// <summary>
        /// Writes the audit entry first, using the payment count and supplement number before
        /// anything is cleared, then strips percentage payments and per-item payment state.
        /// </summary>
        public void ResetPayments()
        {
            EstData.Estimate.ProjectAuditTrail(AuditType.ResetPayments, RS.REMOVED_PAYMENTS_PRIOR_SUPPLEMENT(
                PaymentTracker.Payments.Items.Count, PaymentTracker.SupplementNum),
                EstData.GetGeneralDataProvider().GetUserCode(),
                EstData.GetGeneralDataProvider().GetUserRecordUserName(),
                EstData.GetGeneralDataProvider().GetUserRecordLoginXid(),
                EstData.GetTotal(),
                EstData.Estimate.TotalLineItems,
                EstData.GetGeneralDataProvider().GetJalterelPlatform(),
                EstData.GetXnAddress(),
                "",
                "",
                "");

            // 65631 -
            foreach (int n in Amounts.UsedCovs)
                PaymentTracker.ResetRCBEstimatedRemaining(n);
            // Only ACV/RC-deferred and Total payments are removed; other payment types stay in the
            // list.
            RemoveACVAndAdvancedPayments();
            ResetPaymentsInfoInItems();
            ResetPaymentsInfoInGroupReceipts();

            // Supplement counters and all per-coverage "at last supplement" values go back to
            // zero, so the next payment behaves like the first.
            PaymentTracker.SupplementNum = 0;
            PaymentTracker.NextIsCorrection = false;
            PaymentTracker.LumpSalvageAtLastSupplement = 0.0;
            PaymentTracker.PermitsAndFeesAtLastSupplement = 0.0;

            // #42583
            foreach (int coverage in Amounts.UsedCovs)
            {
                PaymentTracker.SetDeductAtLastSupplement(coverage, 0.0);
                PaymentTracker.SetSettlementFactorAtLastSupplement(coverage, 0.0);
                PaymentTracker.SetAdditionalChargesAmtAtLastSupplement(coverage, 0.0);
            }
        }

        /// <summary>
        /// The flag is only ever turned on here, never off, and only when the feature is available
        /// and the flag is not already set.
        /// </summary>
        public void ResetPTBenefitsWithinCoverage()
        {
            // 33569 we always apply PTBenefitsWithinCov and only write the value if it is non-default.
            // If this is BRAVEBEX and paymenttracker is not supported, then set this value
            // in the estimate
            if ((_estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.PTBenefitsWithinCoverage))
                && !_estData.Estimate.Info.PTBenefitsWithinCoverage)
            {
                _estData.Estimate.Info.PTBenefitsWithinCoverage = true;
            }
        }
        #endregion

        #region Helper methods
        private void ResetPaymentsInfoInItems()
        {
            var ws = PaymentTracker.Worksheet;
            // Headers, items and acts are iterated over copies, because empty or deleted entries
            // are removed from the live lists inside the loops.
            foreach (IPTHeaderDoc header in new List<IPTHeaderDoc>(ws.Items))
            {
                bool isEmptyHeader = true;

                foreach (IPTItemDoc item in header.Items.ToList())
                {
                    bool isEmptyItem = true;
                    foreach (IPTItemActDoc itemAct in item.Items.ToList())
                    {
                        // Deleted acts are dropped rather than reset; an item with no remaining
                        // acts, and a header with no remaining items, is removed as well.
                        if (itemAct.Deleted)
                            item.Items.Remove(itemAct);
                        else
                        {
                            isEmptyItem = false;

                            //Reset the payments info of the item act
                            ResetPaymentsItemActInfo(itemAct);
                        }
                    }
                    if (isEmptyItem)
                        header.Items.Remove(item);
                    else
                        isEmptyHeader = false;
                }

                if (isEmptyHeader)
                    ws.Items.Remove(header);
            }
        }

        /// <summary>
        /// -1 marks a group receipt as not paid on any check.
        /// </summary>
        private void ResetPaymentsInfoInGroupReceipts()
        {
            foreach (IPTGroupReceiptGroupDoc group in PaymentTracker.GroupReceipts.Items)
                foreach (IPTGroupReceiptDoc groupReceipt in group.Items)
                    groupReceipt.PaidOnCheck = -1;
        }

        /// <summary>
        /// The previous RCB paid and deferred amounts are read before being zeroed, because an
        /// overridden deferred amount must be rebuilt from their sum.
        /// </summary>
        private void ResetPaymentsItemActInfo(IPTItemActDoc itemAct)
        {
            // Keep track of previous values
            var previousRCBPaid = itemAct.RCBPaid;
            var previousDeferredPayment = itemAct.GetRCBDeferredPayment(PaymentTracker);
            var hasOverwrittenDeferredPayment = itemAct.RCBDeferredPaymentOverwritten;

            itemAct.ACVPaid = false;
            itemAct.RCBCurrentPayment = 0.0;
            itemAct.ClearOverrideDeferredAmount();
            itemAct.RCBPaid = 0.0;
            itemAct.RCBPreviouslyPaid = 0.0;

            // An overridden deferral keeps its note and reasons but absorbs what had been paid;
            // for example 300 paid plus 200 deferred becomes a 500 override.
            if (hasOverwrittenDeferredPayment)
                itemAct.OverrideDeferredAmount(previousRCBPaid + previousDeferredPayment, itemAct.RCBDeferredNote, itemAct.RCBDeferredOverrideReason, itemAct.RCBDeferredOverrideReasonOther);

            itemAct.SingleLimitWarned = false;
            itemAct.ARCAtLastPayment = 0.0;
            itemAct.ARCLocked = false;
            itemAct.NRDAtLastSupplement = 0.0;
            itemAct.DRAtLastSupplement = false;
            itemAct.RCVAtLastSupplement = 0.0;
            itemAct.SalvageAtLastSupplement = 0.0;

            // Acts that still have an actual replacement cost and a replacement cost are flagged
            // so they stand out once payments are gone.
            if (itemAct.ARC > 0.0 && itemAct.GetReplacementCost() > 0.0)
                itemAct.Highlight = true;

            // If there are payment checks associated with the recipts, remove them.
            // However, there is a Catch-22 with retaining the non-branding receipts on voided payment checks.
            // Receipts can be in groups with any other receipt. If the other receipts have not been voided,
            // this will cause us to have an orphaned receipt within a group that will re-appear upon re-generation.
            // However, if we allow the other receipt to be removed, that will be the catch-22. So, do not resurrect
            // receipts that have correction/void check numbers.

            foreach (var receipt in itemAct.Receipts.Items)
                receipt.PaidByCheck = 0;

            // Zeroing both supplement fields makes the act look as if it came from the first
            // supplement.
            itemAct.SupplementNum = 0;
            itemAct.AddedOnSupplement = 0;
        }

        // percentage payments are only removed during reset
        // 66961, 66960
        private void RemoveACVAndAdvancedPayments()
        {
            // Copied with ToList so payments can be removed from the live list during the loop.
            foreach (IPTPaymentDoc payment in PaymentTracker.Payments.Items.ToList())
                if (payment.PaymentType == PTPaymentType.ACV_RCDeferred || payment.PaymentType == PTPaymentType.Advanced)
                    PaymentTracker.Payments.Items.Remove(payment);
        }

        /// <summary>
        /// If the full amount of the residential deduction was not deducted from this payment.
        /// We will want to deduct the parts of it that were not deducted (50255)
        /// </summary>
        public double GetResDedFromPayment(IPTPaymentDoc payment)
        {
            // Sums, per coverage, the part of a negative adjusted ACV settlement not covered by
            // credit items, returned as a positive amount rounded to cents.
            double result = 0.0;

            foreach (int coverageID in payment.PTPaymentDists.GetCoverageIDList())
            {
                // 4.7 28848 fix so existing estimates that were not funtioning correctly get
                // the res ded restored to them in paymenttracker
                var arrayList = new CoverageIDList { coverageID };

                double adjustedACVSettlement = payment.PaymentTrackerSnapShot.GetAdjustedACVSettlement(EstData.Estimate, coverageID);

                // Only a negative settlement adds anything; for example a settlement of -150 with
                // credit-item ACV of -50 adds 100.
                if (SysMath.CompareDoubles(adjustedACVSettlement, 0.0) < 0)
                {
                    result -= adjustedACVSettlement - payment.PaymentTrackerSnapShot.GetTotalACVOfCreditItems(arrayList, false);
                }
            }

            return SysMath.Round(result, 2);
        }

        /// <summary>
        /// Totals only the coinsurance and excess ACV from the payment's snapshot for the given
        /// coverages; the result stays zero if no payment exists at that position.
        /// </summary>
        public PTPaymentAdjustments GetPaymentAdjustmentsUnpaidACV(int paymentPos, CoverageIDList covIDList)
        {
            PTPaymentAdjustments paymentAdjustments = new PTPaymentAdjustments { PmtPosition = paymentPos };

            if (PaymentTracker.Payments.GetNth(paymentPos, out var payment))
            {
                var snapShop = payment.PaymentTrackerSnapShot;

                foreach (var payDist in payment.PTPaymentDists.Items)
                {
                    if (covIDList.Contains(payDist.CoverageID))
                    {
                        var ptDeduct = snapShop.Deducts.GetByIDCreateIfNecessary(payDist.CoverageID);

                        paymentAdjustments.CoInsACV += ptDeduct.CoInsACV;
                        paymentAdjustments.ExcessACV += ptDeduct.ExcessACV;
                    }
                }
            }

            return paymentAdjustments;
        }

        /// <summary>
        /// Builds one payment's adjustments from the snapshot taken when the payment was made,
        /// together with the worksheet amounts at that payment's position.
        /// </summary>
        public PTPaymentAdjustments GetPaymentAdjustments(int paymentPos)
        {
            PTPaymentAdjustments paymentAdjustments = new PTPaymentAdjustments { PmtPosition = paymentPos };

            if (PaymentTracker.Payments.GetNth(paymentPos, out var payment))
            {
                var amounts = Amounts.WSAmounts.GetAmountsForPayment(paymentPos);
                var snapShot = payment.PaymentTrackerSnapShot;

                CoverageIDList coverageIDList = new CoverageIDList();

                double overpayment = 0.0;

                foreach (var paymentDist in payment.PTPaymentDists.Items)
                {
                    // A coverage with no deduct record in the snapshot gets one created, so every
                    // distribution contributes.
                    var ptDeduct = snapShot.Deducts.GetByIDCreateIfNecessary(paymentDist.CoverageID);

                    paymentAdjustments.Deduct += ptDeduct.Deduct;

                    var coIns = ptDeduct.CoInsACV + ptDeduct.CoInsRC;

                    var coveragesToTest = new CoverageIDList { paymentDist.CoverageID };

                    var currentPayment = amounts.GetRCBCurrentPayment(coveragesToTest);
                    var deferredAmount = paymentDist.Deferred;

                    // Coinsurance is limited to the current payment net of the deferred amount and
                    // never goes below zero; for example a payment of 800 with 300 deferred and
                    // coinsurance of 600 gives 500.
                    var currentOutStandingCoIns = Math.Max(0, Math.Min(currentPayment - deferredAmount, coIns));

                    if (SysMath.CompareDoubles(ptDeduct.CoInsACV, 0.0) > 0)
                        paymentAdjustments.CoInsACV += currentOutStandingCoIns;
                    else if (SysMath.CompareDoubles(ptDeduct.CoInsRC, 0.0) > 0)
                        paymentAdjustments.CoInsRC += currentOutStandingCoIns;

                    paymentAdjustments.ExcessACV += ptDeduct.ExcessACV;
                    paymentAdjustments.SettlementFactor += ptDeduct.SettlementFactor;

                    coverageIDList.Add(paymentDist.CoverageID);

                    // Credit-item ACV is only counted as an overpayment on supplement 0 with a
                    // negative ACV distribution, and only for that distribution's own coverage.
                    overpayment -= (payment.SupplementNum == 0 && SysMath.CompareDoubles(paymentDist.GetACVAmount(), 0.0) < 0)
                                   ? snapShot.GetTotalACVOfCreditItems(coveragesToTest, true)
                                   : 0.0;
                }

                paymentAdjustments.Salvage = snapShot.GetSalvageInsured(EstData.Estimate, coverageIDList);
                paymentAdjustments.OverPayment = overpayment;

                // ExcessACV is topped up by whatever ACV is left over after every other
                // adjustment, and never by less than zero. The ExcessACV already gathered is
                // subtracted inside, so this adds the remainder rather than doubling it.
                if (EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect50982)) // Defect 43389
                {
                    var acvTotal = amounts.GetACVTotal(coverageIDList);

                    // This is a little funky as changes to ExcessACV affect the result of GetACVTotal
                    // and is reason for why we use the fixed code to correctly calculate.

                    paymentAdjustments.ExcessACV += Math.Max(acvTotal
                        - paymentAdjustments.Deduct
                        - paymentAdjustments.Salvage
                        - paymentAdjustments.CoInsACV
                        - paymentAdjustments.ExcessACV
                        - paymentAdjustments.SettlementFactor
                        - paymentAdjustments.OverPayment
                        - amounts.GetACVPaid(coverageIDList)
                        - amounts.GetDirectReplacement(coverageIDList)
                        , 0.0);
                }

                // Excess RC is what remains of the current RCB payment after deferral, RC
                // coinsurance, overpayment and the residential deduction, and never goes below
                // zero.
                paymentAdjustments.ExcessRC = Math.Max(amounts.GetRCBCurrentPayment(coverageIDList)
                    - payment.RCDeferredAmount
                    - paymentAdjustments.CoInsRC
                    - paymentAdjustments.OverPayment
                    - GetResDedFromPayment(payment)
                    , 0.0);
            }

            return paymentAdjustments;
        }

        /// <summary>
        /// Same idea as GetPaymentAdjustments, but it walks every deduct in the snapshot instead of
        /// only the payment's distributions.
        /// </summary>
        public PTPaymentAdjustments GetPaymentAdjustmentsAllCovs(IProjectDoc projDoc, int paymentPos)
        {
            bool fixed50982 = EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect50982);
            PTPaymentAdjustments paymentAdjustments = new PTPaymentAdjustments { PmtPosition = paymentPos };

            if (PaymentTracker.Payments.GetNth(paymentPos, out var payment))
            {
                var amounts = Amounts.WSAmounts.GetAmountsForPayment(paymentPos);
                var snapshot = payment.PaymentTrackerSnapShot;

                var snapshotCoverageIDList = new CoverageIDList();

                double outstandingACVSettlement = 0.0, totalDeductAllCoverage = 0.0;

                foreach (IPTDeductDoc deduct in snapshot.Deducts.Items)
                {
                    totalDeductAllCoverage += deduct.Deduct;

                    var covID = deduct.CovID;
                    var coverageIDList = new CoverageIDList { covID };

                    var summedACVOfItemsPaid = snapshot.GetSummedACVOfItemsPaid(coverageIDList);

                    if (SysMath.CompareDoubles(summedACVOfItemsPaid, 0.0) > 0)
                    {
                        // The deduct applied is limited by the ACV actually paid on the coverage;
                        // for example a deduct of 1000 with 400 paid applies 400.
                        paymentAdjustments.Deduct += Math.Min(deduct.Deduct, Math.Max(summedACVOfItemsPaid, 0.0));
                    }

                    var coIns = deduct.CoInsACV + deduct.CoInsRC;

                    var currentPayment = amounts.GetWorksheetDataPiece(PTDataPiece.RCBPaid, covID, -1);
                    var rcPaid = amounts.GetRCPaid(covID);

                    var currentOutstandingCoIns = Math.Max(0, Math.Min(currentPayment - rcPaid, coIns));

                    if (SysMath.CompareDoubles(deduct.CoInsACV, 0.0) > 0)
                        paymentAdjustments.CoInsACV += currentOutstandingCoIns;
                    else if (SysMath.CompareDoubles(deduct.CoInsRC, 0.0) > 0)
                        paymentAdjustments.CoInsRC += currentOutstandingCoIns;

                    paymentAdjustments.ExcessACV += deduct.ExcessACV;
                    paymentAdjustments.SettlementFactor += deduct.SettlementFactor;

                    outstandingACVSettlement += amounts.GetOutstandingACVSettlementCov(covID);

                    snapshotCoverageIDList.Add(covID);
                }

                paymentAdjustments.Salvage = amounts.GetWorksheetDataPiece(PTDataPiece.SalvageInsured, snapshotCoverageIDList);

                // With a negative payment ACV, the overpayment is reduced by that ACV plus the RCB
                // paid on deleted items, less credit-item ACV. Which deleted-items total is used
                // depends on the defect flag.
                var overPayment = amounts.GetOverpayment(snapshotCoverageIDList)
                    - ((SysMath.CompareDoubles(payment.ACVAmount, 0.0) < 0)
                       ? payment.ACVAmount
                         + (fixed50982
                            ? amounts.GetReducedRCBPaidOfDeletedItems(snapshotCoverageIDList, payment.SupplementNum)
                            : amounts.GetTotalRCBPaidOfDeletedItems(snapshotCoverageIDList, payment.SupplementNum)) // 42334 & 42521
                       - amounts.GetTotalACVOfCreditItems(snapshotCoverageIDList, true)
                       : 0.0);

                paymentAdjustments.OverPayment = overPayment - GetResDedFromPayment(payment);

                if (fixed50982) // Defect 43389
                {
                    var acvTotal = amounts.GetACVTotal(snapshotCoverageIDList);

                    // This is a little funky as changes to ExcessACV affect the result of GetACVTotal
                    // and is reason for why we use the fixed code to correctly calculate.
                    paymentAdjustments.ExcessACV += Math.Max(acvTotal
                            - totalDeductAllCoverage - outstandingACVSettlement
                            - paymentAdjustments.Salvage
                            - paymentAdjustments.CoInsACV
                            - paymentAdjustments.ExcessACV
                            - paymentAdjustments.SettlementFactor
                            - paymentAdjustments.OverPayment
                            - amounts.GetACVPaid((IEnumerable<int>)snapshotCoverageIDList)
                            - amounts.GetDirectReplacement((IEnumerable<int>)snapshotCoverageIDList)
                            , 0.0) - amounts.GetAdvancesPaid(snapshotCoverageIDList);
                }

                // Unlike the per-payment version, the residential deduction is taken off after the
                // zero floor, so ExcessRC can be negative here.
                paymentAdjustments.ExcessRC = Math.Max(amounts.GetWorksheetDataPiece(PTDataPiece.RCBPaid, snapshotCoverageIDList)
                    - amounts.GetRCPaid(snapshotCoverageIDList)
                    - paymentAdjustments.CoInsRC
                    - paymentAdjustments.OverPayment
                    , 0.0) - GetResDedFromPayment(payment);
            }

            return paymentAdjustments;
        }

        /// <summary>
        /// Only the last receipt in each group counts; when it has not been paid on a check
        /// (PaidOnCheck below 0), the group is still open.
        /// </summary>
        public List<int> GetUpaidReceiptsForCoverages(CoverageIDList covs)
        {
            //we need the last groupreceipt in the item that is unpaid
            var gr = new List<int>();

            foreach (var grGroup in PaymentTracker.GroupReceipts.Items)
            {
                var lastGR = grGroup.Items.LastOrDefault();

                if (lastGR != null && lastGR.PaidOnCheck < 0)
                    gr.Add(lastGR.ID);
            }

            // No open receipts means there is nothing to match against the worksheet.
            if (gr.Count == 0)
                return gr;

            var ret = new List<int>();

            foreach (var header in PaymentTracker.Worksheet.Items)
            {
                foreach (var item in header.Items)
                {
                    if (covs.Contains(item.CoverageID))
                    {
                        foreach (var act in item.Items)
                        {
                            var grID = act.GroupReceiptID;

                            if (grID >= 0)
                            {
                                if (gr.Contains(grID) && !ret.Contains(grID))
                                {
                                    ret.Add(grID);
                                }
                                else if (SysMath.CompareDoubles(act.GetRCBDeferredPayment(PaymentTracker), 0.0) > 0)
                                {
                                    List<int> list = GetGroupRecIDsFromRecID(PaymentTracker, grID);

                                    // This assumes the group list for a receipt id that is 0 or
                                    // above is never empty.
                                    int lastGRID = list[list.Count - 1];

                                    if (gr.Contains(lastGRID) && !ret.Contains(lastGRID))
                                        ret.Add(lastGRID);
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }

        public PTCoverageList GetCoverageList()
        {
            return _ptAmounts.WSAmounts.GetCoverageList();
        }

        public bool CovHasTaxColumn(int covID)
        {
            // The tax-coverage ids are worked out once and reused on later calls.
            if (_covsWithTaxColumn == null)
            {
                _covsWithTaxColumn = new CoverageIDList();

                foreach (var cov in EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetList(true))
                    if (cov.Type == CovBaseType.Contents)
                        _covsWithTaxColumn.Add(cov.ID);
            }

            return _covsWithTaxColumn.Contains(covID);
        }

        public PTPaymentGrpReceipts GetPaymentGrpReceipts(int paymentPos)
        {
            var ret = new PTPaymentGrpReceipts(paymentPos);

            // Payments are stored in PaidOnCheck as 1-based check numbers, while paymentPos is
            // 0-based.
            int pmtNum = paymentPos + 1;

            if (PaymentTracker.Payments.GetNth(paymentPos, out var payment))
            {
                var snapShot = payment.PaymentTrackerSnapShot;

                foreach (var grGroup in snapShot.GroupReceipts.Items)
                {
                    foreach (var gr in grGroup.Items)
                    {
                        if (gr.PaidOnCheck == pmtNum && !ret.ContainsRecID(gr.ID))
                            ret.Add(gr.ID, GetGroupRecIDsFromRecID(snapShot, gr.ID), grGroup.Name, gr.Total);
                    }
                }

                // 33045 Throw in an ungrouped row for this payment at the very end so that it will display after the defined groups
                var listUngrouped = new List<int>(1) { -1 };
                // The ungrouped row is added last so it displays after the named groups, and the
                // empty-row pruning below can remove it by position.
                ret.Add(-1, listUngrouped, RS.PTD_UNGROUPED, 0.0);

                // grab receipt totals per groupreceipt
                var covIDList = payment.PTPaymentDists.GetCoverageIDList();

                // 65904 - re-organize all of these conditionals to make the logic work better
                // original code would add to the ungrouped receipt if is was was not zero even if the item was not included in the payment
                // note, 63037 ended up not being fixed and still works the same as Jalterel 8
                foreach (var header in snapShot.Worksheet.Items)
                {
                    foreach (var item in header.Items)
                    {
                        if (!item.Show() && _isBraveBex)
                            continue;

                        foreach (var act in item.Items)
                        {
                            // An act outside the payment's coverages is kept only if its receipt
                            // belongs to a row already in this payment.
                            if (!covIDList.Contains(item.CoverageID) && (act.GroupReceiptID < 0 || !ret.AnyContainsRecID(act.GroupReceiptID)))
                                continue;

                            if (!act.Show() && _isBraveBex)
                                continue;

                            if (!ret.AnyContainsRecID(act.GroupReceiptID))
                                continue;

                            // Ungrouped is not in the act! So, we need to set this flag
                            if ((act.GroupReceiptID < 0) &&
                                (SysMath.CompareDoubles(act.RCBCurrentPayment, 0.0) == 0) &&
                                (SysMath.CompareDoubles(act.ARC ?? 0.0, act.ARCAtLastPayment) == 0))
                            {
                                continue;
                            }

                            var row = ret.Get(act.GroupReceiptID);
                            if (row == null)
                                continue;

                            var originalDeferredAmount = act.GetACV() + act.RCBPaid + act.GetRCBDeferredPayment(PaymentTracker);
                            // When ARC is at or above ACV, the original amount counted is ACV +
                            // RCB paid + deferred; otherwise ARC itself is used.
                            row.AddAmounts(SysMath.CompareDoubles(act.ARC ?? 0.0, act.GetACV()) >= 0 ? originalDeferredAmount : (act.ARC ?? 0.0),
                                    act.GetACV(),
                                    SysMath.Round(act.RCBPaid - act.RCBCurrentPayment, 2),
                                    SysMath.CompareDoubles(act.NonRecDepreciation, 0.0) > 0);
                                    
                            // For the ungrouped row, ARC is added to its amount as well.
                            if (row.ReceiptID == -1)
                                row.Amount += act.ARC ?? 0.0;
                        }
                    }
                }

                // 48755 - ResDed and Ins D are calculated as if they are left grouped, so if somehow the grouped receipt ended up
                // empty, remove it from the payment rendering (this would happen if the item act was excluded from a payment intentionally or accidentally)
                if (SysMath.CompareDoubles(ret.Get(-1).Subtotal, 0.0) <= 0)
                {
                    var pmtHasBrandingToARC = false;

                    foreach (var pr in payment.PTPaymentRefs.Items)
                    {
                        if (pr.ARCAdjustedBelowACV && _estData.Estimate.Get(pr.refID, out IPTItemActDoc act))
                            if (act.GroupReceiptID < 0)
                            {
                                pmtHasBrandingToARC = true;
                                break;
                            }
                    }

                    // The grouped receipt only belongs if the there are non-zero amounts in there or if this payment has branding under it.
                    // The payment itself has been adjusted in this case to account for this
                    if (!pmtHasBrandingToARC)
                        ret.RemoveAt(ret.Count - 1);
                }

            }

            return ret;
        }
        #endregion

        #region Grouping actions
        public bool StartGroupReceipt(ItemActIDList itemActs)
        {
            return StartGroupReceipt(-1, itemActs);
        }

        public bool StartGroupReceipt(int receiptID)
        {
            return StartGroupReceipt(receiptID, null);
        }

        public bool StartGroupReceipt(int receiptID, ItemActIDList itemActs)
        {
            // A grouping already in progress blocks a new one, so false is returned.
            if (GroupActIDs == null)
            {
                _groupRecID = receiptID;

                // in case they are adjusting a receipt that is already in a group
                if (receiptID >= 0)
                    GroupActIDs = GetActsForReceipt(receiptID);

                if (itemActs != null && itemActs.Count > 0)
                {
                    // 66674 - Remove items not in the current receipt to group
                    foreach (int actID in itemActs.ToArray())
                    {
                        if (_estData.Estimate.Get(actID, out IPTItemActDoc itemAct) &&
                            itemAct.GroupReceiptID >= 0 &&
                            itemAct.GroupReceiptID != receiptID)
                        {
                            itemActs.Remove(actID);
                        }
                    }

                    // Without a seeded receipt, the caller's list instance becomes GroupActIDs, so
                    // later changes to either are shared.
                    if (GroupActIDs == null)
                        GroupActIDs = itemActs;
                    else
                        GroupActIDs.AddRange(itemActs.ToArray()); // 63927
                }

                if (GroupActIDs != null)
                {
                    // 66961, 66962
                    // !!WARNING!! SAVING SNAPSHOT UNDER FIRE! restore should point to a COPY of the original in this regard
                    _origWS = _ws;

                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
