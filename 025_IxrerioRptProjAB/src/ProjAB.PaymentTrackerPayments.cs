/*
 * Answers report questions about the payment tracker by walking a chain of filter pairs. Each
 * filter's Next link either narrows the target (a receipt, a payment, a distribution, a group
 * receipt) or is null, at which point QuestionID picks the value that is written to _answer. Every
 * method returns OK when it stored an answer, Error when the selected item is out of range or
 * lacks the data, and NotHandled when the question or the next filter is not recognised. The
 * methods share _answer, _estData, PayTrackInfo and the cached adjustment fields filled by
 * GetPTPmtAdj and GetPTPmtAdjAllCovs. The ACV adjustment helpers merge per-coverage deductions
 * from earlier unpaid and supplement payments into one total.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Core.Data;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Rpt.ProjAB
{
    public partial class ProjAB
    {
        #region Payment tracker 1

        /// <summary>
        /// Returns value of column(ITEM ACT) from payment tracker
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="itemAct"></param>
        /// <returns></returns>
        private ABStatus GetValueFromPaymentTrackerItemActReceipts([NotNull] ABPair filter,
            [NotNull] PTItemActDoc itemAct)
        {
            // A null Next means this filter is the end of the chain, so the question applies to
            // all receipts of the item act rather than to one receipt.
            var next = filter.Next;
            var receipts = itemAct.Receipts;

            if (next == null)
            {
                switch (QuestionID)
                {
                    case ABID.QTY:
                        // Totals over the whole receipt list; the static helpers take only the
                        // list, while the instance ones also use the item act's own values.
                        _answer = PTItemActDoc.GetQuantityReplaced(receipts);
                        return ABStatus.OK;

                    case ABID.AMOUNT:
                        _answer = PTItemActDoc.GetTotalReceiptsTotal(receipts);
                        return ABStatus.OK;

                    case ABID.Qst_PaymentTrackerItemActReceiptACVTotal:
                        _answer = itemAct.GetACVTotal(receipts);
                        return ABStatus.OK;

                    case ABID.Qst_PaymentTrackerItemActReceiptAmountAllowedTotal:
                        _answer = itemAct.GetTotalAllowedTotal(receipts);
                        return ABStatus.OK;

                    case ABID.Qst_PaymentTrackerItemActReceiptRepRedTotal:
                        _answer = itemAct.GetRCBenefitsTotal(receipts);
                        return ABStatus.OK;

                    case ABID.QTY_NOT_REPLACED:
                        _answer = itemAct.GetQuantityNotReplaced(receipts);
                        return ABStatus.OK;

                    case ABID.Qst_PaymentTrackerItemActRCBenefitsForNotReplaced:
                        _answer = itemAct.GetRemainingRCBenefits(receipts);
                        return ABStatus.OK;

                    default:
                        return ABStatus.NotHandled;
                }
            }

            // A further filter must name a receipt; its answer is used as the zero-based index
            // into Receipts.
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.RECEIPT:
                    return GetValueFromPaymentTrackerItemActReceipt(next, itemAct, next.Answer.GetInt());

                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Return values from a specific receipt from an Item Act
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="itemAct"></param>
        /// <param name="receiptIdx"></param>
        /// <returns></returns>
        private ABStatus GetValueFromPaymentTrackerItemActReceipt([NotNull] ABPair filter,
            [NotNull] PTItemActDoc itemAct, int receiptIdx)
        {
            // A receipt is a leaf, so any filter after it cannot be resolved here.
            var next = filter.Next;

            if (next != null)
            {
                return ABStatus.NotHandled;
            }

            var receipts = itemAct.Receipts;
            // The index must be below Count: with 3 receipts, index 2 is the last valid one and 3
            // returns Error.
            if (receiptIdx >= receipts.Count)
            {
                return ABStatus.Error;
            }

            var receipt = receipts[receiptIdx];
            // A list slot can hold null, which is reported as Error rather than dereferenced.
            if (receipt == null)
            {
                return ABStatus.Error;
            }

            switch (QuestionID)
            {
                case ABID.DESC:
                    _answer = receipt.Desc;
                    return ABStatus.OK;

                case ABID.QTY:
                    _answer = receipt.Qty;
                    return ABStatus.OK;

                case ABID.AMOUNT:
                    _answer = receipt.ReceiptTotal;
                    return ABStatus.OK;

                case ABID.Qst_PaymentTrackerItemActReceiptAmountAllowed:
                    // Allowed amount, ACV and RC benefits are computed by the item act for the
                    // given receipt, not read directly from the receipt.
                    _answer = itemAct.GetTotalAllowed(receipt);
                    return ABStatus.OK;

                case ABID.ACV:
                    _answer = itemAct.GetACV(receipt);
                    return ABStatus.OK;

                case ABID.Qst_PaymentTrackerItemActReceiptRepRed:
                    _answer = itemAct.GetRCBenefits(receipt);
                    return ABStatus.OK;

                case ABID.DATE:
                    _answer = receipt.Date;
                    return ABStatus.OK;

                case ABID.NOTE:
                    _answer = receipt.Note;
                    return ABStatus.OK;

                case ABID.IMAGE_EXISTS:
                    _answer = receipt.HasImage;
                    return ABStatus.OK;

                case ABID.Qst_PaymentTrackerItemActReceiptImageName:
                    // The image name is only available when the receipt has an image; otherwise
                    // Error is returned before any lookup.
                    if (!receipt.HasImage)
                    {
                        return ABStatus.Error;
                    }

                    ProjImageDoc image;
                    // The receipt's ImageID selects the image in the tracker's receipt image list,
                    // and the attachment for its image file becomes the answer.
                    _estData.PaymentTracker.ReceiptImages.GetFromID(receipt.ImageID, out image);
                    _answer = _estData.GetAttachmentSync(image.GetImageFile(false));
                    return ABStatus.OK;

                case ABID.IMAGE_ID:
                    // As with the image name, no ID is reported for a receipt without an image.
                    if (!receipt.HasImage)
                    {
                        return ABStatus.Error;
                    }

                    _answer = receipt.ImageID;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }
        #endregion

        #region Payment tracker 2

        /// <summary>
        /// Return values for a specific Payment in the payment tracker or the Totals of all receipts
        /// </summary>
        /// <param name="filter"></param>
        /// <returns>Status</returns>
        private ABStatus GetValueFromPaymentTrackerPayments([NotNull] ABPair filter)
        {
            var next = filter.Next;
            if (next == null)
            {
                switch (QuestionID)
                {
                    case ABID.Qst_PaymentTrackerPaymentNum:
                        // With no further filter, the answer is either the number of payments or
                        // the total of all payments.
                        _answer = _estData.PaymentTracker.Payments.Count;
                        return ABStatus.OK;

                    case ABID.TOTAL_PAYMENTS:
                        // The total is taken over every coverage of the project, so the coverage
                        // list is filled with all coverages before the call.
                        var coverageIdList = new CoverageIDList();
                        coverageIdList.SetAllCoverages((ProjectDoc)_estData);
                        _answer = _estData.PaymentTracker.GetTotalPayments(_estData, coverageIdList);
                        return ABStatus.OK;

                    // This question and any unlisted one return Error here rather than NotHandled.
                    case ABID.Qst_PaymentTrackerPaymentsTotalKey:
                    default:
                        return ABStatus.Error;
                }
            }

            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.PAYMENT:
                    int paymentNum;
                    // The payment filter's answer is turned into a zero-based index; an index
                    // outside the list makes the whole request NotHandled.
                    if (!GetPaymentNum(next, out paymentNum))
                    {
                        return ABStatus.NotHandled;
                    }

                    return GetValueFromPaymentTrackerPayment(next, paymentNum);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// This gets the payment number from the given filter.  It takes C or a number.
        /// </summary>
        private bool GetPaymentNum([NotNull] ABPair filter, out int paymentNum)
        {
            // The letter C, in any case, selects the current payment; anything else is read as an
            // integer index.
            if (filter.Answer.Answer is string &&
                string.Compare(filter.Answer.GetString(), "C", true) == 0)
            {
                paymentNum = _estData.CurrentPaymentTrackerPayment;
            }
            else
            {
                paymentNum = filter.Answer.GetInt();
            }

            // Both paths are range-checked: with 4 payments, "c" resolving to 3 or the answer 3 is
            // valid, while -1 or 4 returns false.
            if (paymentNum < 0 || paymentNum >= _estData.PaymentTracker.Payments.Count)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Return Values for a Payment from the Payment Tracker
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="paymentNum"></param>
        /// <returns></returns>
        private ABStatus GetValueFromPaymentTrackerPayment([NotNull] ABPair filter, int paymentNum)
        {
            PTPaymentDoc payment;
            // The payment is fetched by position; a failed lookup or a null entry returns Error.
            if (!_estData.PaymentTracker.Payments.GetNth(paymentNum, out payment) ||
                payment == null)
            {
                return ABStatus.Error;
            }

            // Worksheet amounts for this payment may be null, so every use below checks for that
            // or falls back to the tracker-wide amounts.
            WorksheetAmounts wsAmounts = PayTrackInfo.Amounts.WSAmounts.GetAmountsForPayment(paymentNum);

            var next = filter.Next;
            if (next == null)
            {
                switch (QuestionID)
                {
                    case ABID.TYPE:
                        _answer = payment.PaymentType;
                        return ABStatus.OK;

                    case ABID.SUPPLEMENT:
                        _answer = payment.SupplementNum;
                        return ABStatus.OK;

                    case ABID.VOIDED:
                        _answer = payment.Voided;
                        return ABStatus.OK;

                    case ABID.RECUT:
                        _answer = payment.Recut;
                        return ABStatus.OK;

                    case ABID.Qst_PaymentTrackerPaymentStatus:
                        string fullStatus;
                        // The payment flags are worked out from the tracker info, the coverages in
                        // this payment's distributions and the payment; fullStatus receives the
                        // status text.
                        PTPayTypeFlags flags = PTInfo.GetPaymentFlags(PayTrackInfo,
                            payment.PTPaymentDists.GetCoverageIDList(), payment, out fullStatus);
                        _answer = ((flags & PTPayTypeFlags.None) > 0 ||
                            (flags & PTPayTypeFlags.Supplement) > 0);
                        return ABStatus.OK;

                    case ABID.TYPE_TEXT:
                        // Same flag calculation as above, but only the status text it returns
                        // through the out parameter becomes the answer.
                        string status;
                        PTInfo.GetPaymentFlags(PayTrackInfo, payment.PTPaymentDists.GetCoverageIDList(), payment,
                            out status);
                        _answer = status;
                        return ABStatus.OK;

                    case ABID.DATE:
                        _answer = payment.Date;
                        return ABStatus.OK;

                    case ABID.Qst_PaymentTrackerPaymentTotal:
                        _answer = payment.Amount;
                        return ABStatus.OK;

                    case ABID.RCD_AMOUNT:
                        _answer = payment.RCDeferredAmount;
                        return ABStatus.OK;

                    case ABID.ACV:
                        _answer = payment.ACVAmount;
                        return ABStatus.OK;

                    case ABID.RCB_DEFERRED_PAYMENT:
                        // Uses this payment's worksheet amounts when present; otherwise the
                        // tracker-wide worksheet amounts give the RCB current payment for the same
                        // coverages.
                        _answer = wsAmounts != null
                            ? wsAmounts.GetRCBCurrentPayment(payment.PTPaymentDists.GetCoverageIDList())
                            : PayTrackInfo.Amounts.WSAmounts.GetRCBCurrentPayment(
                                payment.PTPaymentDists.GetCoverageIDList());
                        return ABStatus.OK;

                    case ABID.ACV_PAID:
                        // ACV paid is summed from the payment's own snapshot of the tracker,
                        // limited to the coverages the payment distributes to.
                        _answer = payment.PaymentTrackerSnapShot.GetSummedACVOfItemsPaid(
                            payment.PTPaymentDists.GetCoverageIDList());
                        return ABStatus.OK;

                    case ABID.Qst_PaymentTrackerPaymentPriorUnpaidAdded:
                        if (SysMath.CompareDoubles(payment.Amount, payment.RCDeferredAmount) != 0) // Not all RCB
                        {
                            var covList = payment.PTPaymentDists.GetCoverageIDList();
                            // Example: Amount 1000 and RCDeferredAmount 1000 means the payment is
                            // all RCB, so the answer is 0.0 and no prior unpaid lookup is made.
                            var diffs = PTInfo.GetPriorUnpaidACV(payment.PaymentTrackerSnapShot, PayTrackInfo, covList);

                            _answer = diffs.TotalItemsAddedACV;
                        }
                        else
                        {
                            _answer = 0.0;
                        }
                        return ABStatus.OK;

                    case ABID.DEDUCT_ADJUSTED:
                        // The adjusted deductible adds the prior unused deductible for this
                        // payment's coverages to the residual deductible taken from the payment.
                        _answer = PTInfo.GetPriorUnusedDeductible(payment.PaymentTrackerSnapShot,
                                      payment.PTPaymentDists.GetCoverageIDList(), true) +
                                  PayTrackInfo.GetResDedFromPayment(payment);
                        return ABStatus.OK;

                    case ABID.Qst_PaymentTrackerPaymentPriorUnpaidDeletions:
                    case ABID.Qst_PaymentTrackerPaymentPriorUnpaidAdditions:
                        // Adds and deletions
                        if (SysMath.CompareDoubles(payment.Amount, payment.RCDeferredAmount) != 0) // Not all RCB
                        {
                            var covList = payment.PTPaymentDists.GetCoverageIDList();
                            // Additions and deletions come from the same list of differences
                            // between the payment's snapshot and the tracker; the question decides
                            // which one is returned.
                            var diffs = PTInfo.GetListOfDifferences(payment.PaymentTrackerSnapShot, PayTrackInfo,
                                covList, false, false, false, false);

                            double additionsACV;
                            double deletionsACV;
                            diffs.GetACVAdditionsAndDeletions(out additionsACV, out deletionsACV, false);

                            _answer = QuestionID == ABID.Qst_PaymentTrackerPaymentPriorUnpaidAdditions
                                ? additionsACV
                                : deletionsACV;
                        }
                        else
                        {
                            _answer = 0.0;
                        }
                        return ABStatus.OK;

                    case ABID.COINSURANCE:
                        // Must run before _cachedPTPmtAdj is read below; the call's return value
                        // is not used.
                        GetPTPmtAdj(paymentNum);

                        // The RC coinsurance and, when supplement ACV adjustments exist, their ACV
                        // coinsurance are each rounded with two digits before being added.
                        double priorCoIns = SysMath.Round(_cachedPTPmtAdj.CoInsRC, 2);

                        PTPaymentAdjustments supplementAdj;
                        // Returns false when the payment is all RCB, in which case only the RC
                        // part is reported.
                        if (GetACVAdjForPrevUnpaidAndSupplement(paymentNum, payment, out supplementAdj))
                        {
                            priorCoIns += SysMath.Round(supplementAdj.CoInsACV, 2);
                        }

                        _answer = priorCoIns;
                        return ABStatus.OK;

                    case ABID.EXCEEDING_LIMITS:
                        // Same pattern as coinsurance, using the excess-over-limits amounts
                        // instead.
                        GetPTPmtAdj(paymentNum);

                        double priorExcess = SysMath.Round(_cachedPTPmtAdj.ExcessRC, 2);

                        PTPaymentAdjustments excessSupplementAdj;
                        if (GetACVAdjForPrevUnpaidAndSupplement(paymentNum, payment, out excessSupplementAdj))
                        {
                            priorExcess += SysMath.Round(excessSupplementAdj.ExcessACV, 2);
                        }

                        _answer = priorExcess;
                        return ABStatus.OK;

                    case ABID.DEFERRED_NOTES:
                        _answer = payment.DeferredNotes;
                        return ABStatus.OK;

                    case ABID.NOTE:
                        _answer = payment.Note;
                        return ABStatus.OK;

                    case ABID.USER_ID:
                        _answer = payment.UserID;
                        return ABStatus.OK;

                    case ABID.CHECK_NUM:
                        _answer = payment.CheckNumber;
                        return ABStatus.OK;

                    case ABID.OVERAGE:
                        // The overpayment is read from the same cached adjustments, so the call
                        // must come first.
                        GetPTPmtAdj(paymentNum);
                        _answer = _cachedPTPmtAdj.OverPayment;
                        return ABStatus.OK;

                    case ABID.Qst_PaymentTrackerPaymentNumPaymentDists:
                        _answer = payment.PTPaymentDists.Count;
                        return ABStatus.OK;

                    case ABID.Qst_PaymentTrackerPaymentNumPaymentRefs:
                        _answer = payment.PTPaymentRefs.Count;
                        return ABStatus.OK;

                    case ABID.PMT_GRP_RECEIPTS_CNT:
                        PTPaymentGrpReceipts grpReceipts;
                        // When no group receipts are found for the payment the count is 0.
                        _answer = GetPTPmtGrpReceipts(paymentNum, out grpReceipts)
                            ? grpReceipts.Count
                            : 0;
                        return ABStatus.OK;

                    case ABID.Qst_PaymentTrackerPaymentGrpReceiptsContainsNonRecurringDep:
                        PTPaymentGrpReceipts grpReceipts2;
                        // Likewise, a payment without group receipts answers false.
                        _answer = GetPTPmtGrpReceipts(paymentNum, out grpReceipts2)
                            ? grpReceipts2.HasNonRecDep
                            : false;
                        return ABStatus.OK;

                    default:
                        return ABStatus.NotHandled;
                }
            }

            // With a further filter, the payment's own snapshot, distributions, references, loss
            // of use, group receipts or totals are queried next.
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.PAYMENT_TRACKER:
                    // The snapshot answers the rest of the chain, which starts after the
                    // PAYMENT_TRACKER filter, together with this payment's worksheet amounts.
                    return GetValueFromPaymentTracker(next.Next, payment.PaymentTrackerSnapShot,
                        wsAmounts, true);

                case ABID.PAYMENT_DIST:
                    int paymentDistIdx = next.Answer.GetInt();
                    // The filter answer is the index of the distribution within this payment.
                    return GetValueFromPaymentTrackerPaymentDist(next, payment, paymentDistIdx);

                case ABID.PAYMENT_REF:
                    int refIdx = next.Answer.GetInt();
                    // References are looked up by payment number and reference index rather than
                    // by the payment document.
                    return GetValueFromPaymentTrackerPaymentRef(next, paymentNum, refIdx);

                case ABID.LOSS_OF_USE:
                    return GetValueFromPaymentTrackerPaymentLossOfUse(next, payment, null, null);

                case ABID.GROUP_RECEIPT:
                    return GetValueFromPTPmtGrpReceipt(next, paymentNum);

                case ABID.TOTAL_PAYMENTS:
                    // Totals for the payment are handled by GetValueFromPTPaymentTotalPayments,
                    // which accepts only a leaf filter.
                    return GetValueFromPTPaymentTotalPayments(next, paymentNum, payment, wsAmounts);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Gets the ACV adjustments for a payment.
        /// If this payment has unpaid line item(s) and any line items that are part of the payment are paid at ACV,
        /// we MUST get the ACV deductions from the payment preceding the previous unpaid payment plus any prior supplement payments.
        /// </summary>
        private bool GetACVAdjForPrevUnpaidAndSupplement(int paymentIdx, [NotNull] PTPaymentDoc payment,
            out PTPaymentAdjustments adj)
        {
            // All-RCB payments have no ACV part, so adj stays null and false is returned.
            if (SysMath.CompareDoubles(payment.Amount, payment.RCDeferredAmount) != 0) // Not all RCB
            {
                var paymentCoverageIdList = payment.PTPaymentDists.GetCoverageIDList();//Covs in this payment
                CoverageIDList coverageIdListWithPriorACV;
                // Finds which of this payment's coverages have prior unpaid items at ACV; the out
                // list drives the adjustments fetched next.
                PTInfo.GetPriorUnpaidACV(payment.PaymentTrackerSnapShot, PayTrackInfo, paymentCoverageIdList, out coverageIdListWithPriorACV);//Covs with prior unpaid at ACV

                //Gets adjustments for any previous unpaid payments.
                adj = PayTrackInfo.GetPaymentAdjustmentsUnpaidACV(paymentIdx, coverageIdListWithPriorACV);

                CoverageIDList suppCovs;
                PTPaymentAdjustments supplementAdj;
                // Supplement adjustments are added only for coverages not already covered by the
                // prior unpaid list.
                if (GetACVAdjForSupplement(paymentIdx, payment, coverageIdListWithPriorACV, out supplementAdj, out suppCovs))
                {
                    adj.ExcessACV += supplementAdj.ExcessACV;
                    adj.CoInsACV += supplementAdj.CoInsACV;
                }

                //Get a diff between this payment's snapshot and the previous unpaid payment(s) or predecessor payment.
                if (payment.PaymentTrackerSnapShot.SupplementNum > 0)
                {
                    // Only for supplement snapshots, each coverage with neither prior unpaid ACV
                    // nor a supplement adjustment is checked on its own.
                    foreach (var covID in paymentCoverageIdList)
                    {
                        if (!coverageIdListWithPriorACV.Contains(covID) &&
                            !suppCovs.Contains(covID))//Not one of the payments with prior unpaids at ACV
                        {
                            // A single-coverage list isolates the differences for this coverage
                            // alone.
                            var coverageTypeIDList = new CoverageIDList {covID};
                            var diffs = PTInfo.GetListOfDifferences(payment.PaymentTrackerSnapShot, PayTrackInfo,
                                coverageTypeIDList, false, false, false, false);

                            // Only a positive ACV difference adds that coverage's excess and
                            // coinsurance deductions from the snapshot.
                            if (SysMath.CompareDoubles(diffs.TotalACV, 0.0) > 0)
                            {//Calculate ACV deductions based on diffs
                                var deduct = payment.PaymentTrackerSnapShot.Deducts.GetByIDCreateIfNecessary(covID);
                                adj.ExcessACV += deduct.ExcessACV;
                                adj.CoInsACV += deduct.CoInsACV;

                                // When this flag check is true, extra excess is added for ACV not
                                // already accounted for. Example: TotalACV 500, deductions,
                                // salvage, coinsurance, excess, settlement and overpayment summing
                                // to 300, and ACVAmount 150 add 50; a negative result adds 0.
                                if (_estData.IsDefect50982FlagSet())
                                {
                                    //Currently ExcessACV is coming from Deduct, Salvage, RecRepairSettlement.  
                                    //Now we need to add in what, if anything came from addtl ACV.
                                    //Diff on overall pymt - cur deductions - finalACVPaid - prev deductions on this pymt 
                                    //(this is for doubling up case of both replacements and addt'l ACV in same payment, 
                                    //which we do not pay on and already deducted on a previous pymt)
                                    adj.ExcessACV += Math.Max(diffs.TotalACV - adj.Deduct - adj.Salvage - adj.CoInsACV
                                                                - adj.ExcessACV - adj.SettlementFactor - adj.OverPayment -
                                                                payment.ACVAmount,
                                        0.0);
                                }
                            }
                        }
                    }
                }

                // True means adj holds the combined prior unpaid, supplement and difference-based
                // ACV adjustments.
                return true;
            }

            adj = null;
            return false;
        }

        /// <summary>
        /// Gets the ACV adjustments for a payment.
        /// If this payment has unpaid line item(s) and any line items that are part of the payment are paid at ACV,
        /// we MUST get the ACV deductions from the payment preceding the previous unpaid payment(s)
        /// and any supplement payments.
        /// </summary>
        private bool GetACVAdjForSupplement(int paymentIdx, [NotNull] PTPaymentDoc payment,
            [NotNull] CoverageIDList covsWithPriorACV,
            out PTPaymentAdjustments adj, out CoverageIDList suppCovs)
        {
            // suppCovs is always created, even on the false path, because the caller reads it
            // after a false return as well.
            suppCovs = new CoverageIDList();
            var paymentCoverageIdList = payment.PTPaymentDists.GetCoverageIDList();//Covs in this payment

            string all;
            // Only the flags are needed; the status text is discarded.
            var type = PTInfo.GetPaymentFlags(PayTrackInfo, paymentCoverageIdList, payment, out all);

            // Non-supplement payments return false with adj null and an empty suppCovs.
            if ((type & PTPayTypeFlags.Supplement) > 0)
            {
                //Compile list of all supp covs that are NOT in covsWithPriorACV list
                PTPaymentDistDoc paymentDist;
                // A coverage qualifies when it has no prior unpaid ACV and this payment
                // distributes a positive ACV amount to it.
                foreach (var covID in paymentCoverageIdList)
                {
                    if (!covsWithPriorACV.Contains(covID) &&
                        payment.PTPaymentDists.GetByCov(covID, out paymentDist) &&
                        SysMath.CompareDoubles(paymentDist.ACVAmount, 0.0) > 0)
                    {
                        suppCovs.Add(covID);
                    }
                }

                var snapNow = payment.PaymentTrackerSnapShot;
                PTPaymentDoc payNow;
                // The walk starts from the last payment in the snapshot; the first GetPrev steps
                // back before it, so the last payment itself is never checked.
                if (suppCovs.Count > 0 &&
                    snapNow.Payments.GetLast(out payNow))
                {
                    // Walks backward through earlier payments until there are none left or every
                    // candidate coverage has been found.
                    do
                    {
                        //Get prior payment.
                        if (!snapNow.Payments.GetPrev(ref payNow) ||
                            suppCovs.Count == 0)
                        {
                            break;
                        }

                        //We only want payments with ACV for these suppCovs
                        var covToAdd = new CoverageIDList();
                        // Any candidate coverage paid at a positive ACV in an earlier payment is
                        // collected, then removed from suppCovs.
                        foreach (var cov in suppCovs)
                        {
                            if (payNow.PTPaymentDists.GetByCov(cov, out paymentDist) &&
                                SysMath.CompareDoubles(paymentDist.ACVAmount, 0.0) > 0 &&
                                    !covToAdd.Contains(cov))
                            {
                                covToAdd.Add(cov);
                            }
                        }

                        //Remove covs from supp list which I just found at ACV payment within snapshot list
                        foreach (var cov in covToAdd)
                        {
                            suppCovs.Remove(cov);
                        }
                    } while (true);

                    // Example: candidates {A, B}, and an earlier payment paid A at ACV 200; A is
                    // removed, so adjustments are fetched for B alone and true is returned.
                    if (suppCovs.Count > 0)
                    {
                        adj = PayTrackInfo.GetPaymentAdjustmentsUnpaidACV(paymentIdx, suppCovs);
                        return true;
                    }
                }
            }

            // Also reached when no candidate coverages remain after the walk.
            adj = null;
            return false;
        }

        /// <summary>
        /// Returns summed values for all payments.
        /// NOTE, this only calculates for the given payment, since all covs are included, there will be no
        /// difference in the answer here.
        /// </summary>
        private ABStatus GetValueFromPTPaymentTotalPayments([NotNull] ABPair filter, int paymentNum,
            [NotNull] PTPaymentDoc payment, [CanBeNull] WorksheetAmounts wsAmounts)
        {
            var next = filter.Next;

            // Totals are always leaf questions, so any further filter is NotHandled.
            if (next != null)//no next qstId for this
            {
                return ABStatus.NotHandled;
            }

            double rcbEstRem;
            double rcbCoIns;
            double estRemAdj;
            double priorUnusedDed;

            switch (QuestionID)
            {
                case ABID.Qst_PaymentTrackerPaymentTotalPayments:
                    // Worksheet-based totals use all coverages and answer 0.0 when the payment has
                    // no worksheet amounts.
                    _answer = wsAmounts != null
                        ? wsAmounts.GetWorksheetDataPiece(PTDataPiece.TotalPayments, AllCoverageIDList)
                        : 0.0;
                    return ABStatus.OK;

                case ABID.ACV_PAID:
                    _answer = payment.PaymentTrackerSnapShot.GetSummedACVOfItemsPaid(AllCoverageIDList);
                    return ABStatus.OK;

                case ABID.COINS_RC:
                    // Fills _cachedPTPmtAdjAllCovs for this payment before the field is read; the
                    // same call precedes every cached read below.
                    GetPTPmtAdjAllCovs(paymentNum);
                    _answer = _cachedPTPmtAdjAllCovs.CoInsRC;
                    return ABStatus.OK;
                case ABID.COINS_ACV:
                    GetPTPmtAdjAllCovs(paymentNum);
                    _answer = _cachedPTPmtAdjAllCovs.CoInsACV;
                    return ABStatus.OK;

                case ABID.Qst_PaymentTrackerPaymentTotalTXPs:
                    // Only the RCB coinsurance is returned; the estimate remaining adjustment is
                    // not used for this question.
                    _answer = GetPaymentTotalRCBCoins(payment.PaymentTrackerSnapShot, out rcbEstRem);
                    return ABStatus.OK;

                case ABID.DEDUCT:
                    GetPTPmtAdjAllCovs(paymentNum);
                    _answer = _cachedPTPmtAdjAllCovs.Deduct;
                    return ABStatus.OK;

                case ABID.DEDUCT_ADJUSTED:
                    // Unlike the single-payment case, only the residual deductible from the
                    // payment is reported here.
                    _answer = PayTrackInfo.GetResDedFromPayment(payment);
                    return ABStatus.OK;

                case ABID.OVER_LIMITS_ACV:
                    GetPTPmtAdjAllCovs(paymentNum);
                    _answer = _cachedPTPmtAdjAllCovs.ExcessACV;
                    return ABStatus.OK;

                case ABID.OVER_LIMITS_RC:
                    GetPTPmtAdjAllCovs(paymentNum);
                    _answer = _cachedPTPmtAdjAllCovs.ExcessRC;
                    return ABStatus.OK;

                case ABID.SALVAGE:
                    GetPTPmtAdjAllCovs(paymentNum);
                    _answer = _cachedPTPmtAdjAllCovs.Salvage;
                    return ABStatus.OK;

                case ABID.Qst_PaymentTrackerPaymentTotalPriorUnpaidDeductions:
                    // Example: ACV paid 400, advances 100, prior unused deductible 50 and residual
                    // deductible 25 give 575; without worksheet amounts the first two terms count
                    // as 0.
                    var priorACV = (wsAmounts != null ? wsAmounts.GetACVPaid(AllCoverageIDList) : 0.0) +
                                    (wsAmounts != null ? wsAmounts.GetAdvancesPaid(AllCoverageIDList) : 0.0);
                    // The prior unused deductible is limited to the coverages in this payment's
                    // distributions, not all coverages.
                    priorUnusedDed = PTInfo.GetPriorUnusedDeductible(payment.PaymentTrackerSnapShot,
                        payment.PTPaymentDists.GetCoverageIDList(), false);//Ded on pymt
                    _answer = priorACV + priorUnusedDed +
                                PayTrackInfo.GetResDedFromPayment(payment);//Resdeds on pymt
                    return ABStatus.OK;

                case ABID.RC_PAYMENTS:
                    _answer = wsAmounts != null ? wsAmounts.GetRCPaid(AllCoverageIDList) : 0.0;
                    return ABStatus.OK;

                case ABID.RCB_ESTIMATED_REMAINING:
                    _answer = payment.PaymentTrackerSnapShot.GetRCBEstimatedRemainingUnadjusted(AllCoverageIDList);
                    return ABStatus.OK;

                case ABID.Qst_PaymentTrackerPaymentTotalCurrentNPunpaid:
                    rcbCoIns = GetPaymentTotalRCBCoins(payment.PaymentTrackerSnapShot, out estRemAdj);
                    // Example: unadjusted estimated remaining 1000, adjustment 100 and RCB
                    // coinsurance 50 give 850.
                    _answer = payment.PaymentTrackerSnapShot.GetRCBEstimatedRemainingUnadjusted(AllCoverageIDList) -
                                estRemAdj - rcbCoIns;
                    return ABStatus.OK;

                case ABID.OVERAGE:
                    GetPTPmtAdjAllCovs(paymentNum);
                    _answer = _cachedPTPmtAdjAllCovs.OverPayment;
                    return ABStatus.OK;

                case ABID.SETTLEMENT:
                    GetPTPmtAdjAllCovs(paymentNum);
                    _answer = _cachedPTPmtAdjAllCovs.SettlementFactor;
                    return ABStatus.OK;

                case ABID.RCB_ESTIMATED_REMAINING_ADJ:
                    // The adjusted value comes from the worksheet amounts, while
                    // RCB_ESTIMATED_REMAINING above is read unadjusted from the snapshot.
                    _answer = wsAmounts != null ? wsAmounts.GetRCBEstRem(AllCoverageIDList) : 0.0;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Returns the total RCB coins (ALL covs) on the payment.  Also 
        /// returns the adjustment for the estimate remaining for this payment.
        /// </summary>
        private double GetPaymentTotalRCBCoins([NotNull] PaymentTrackerDoc pt, out double estRemainingAdj)
        {
            double rcbCoIns;
            // A single call yields both values: the estimated remaining adjustment is returned
            // directly and the RCB coinsurance comes back through the out parameter.
            estRemainingAdj = pt.GetRCBEstimatedRemaining(_estData, AllCoverageIDList, out rcbCoIns);

            return rcbCoIns;
        }
        #endregion
    }
}
