/*
 * Compares a payment tracker with its state at the last supplement and labels payments from that
 * comparison. GetListOfDifferences builds a PTDiffs with old and new header totals, and one row
 * for each changed worksheet action line, plus RCB-paid and direct-replacement companion rows.
 * GetPaymentFlags runs GetListOfDifferences and GetPriorUnpaidACV on a payment's snapshot to
 * decide whether the payment counts as ACV, supplement or deferred, and to build its label.
 * GetPriorUnusedDeductible and GetPriorUnpaidACV walk payments newest first to find which listed
 * coverages earlier ACV payments paid. Every query is limited to the caller's coverage ID list.
 */
namespace Jalterel.Core.Project.PaymentTracker
{
    #region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Jalterel.Core.Calculations;
	using Jalterel.Core.Collections;
	using Jalterel.Core.Pricelist.Extensions;
	using Jalterel.Core.Project.Busi;
	using Jalterel.Core.Project.Extensions.ProjDoc;
	using Jalterel.Core.Project.ProjDoc;
	using Jalterel.Core.ResourceStrings.Data;

	#endregion

	#region PTInfo

	public partial class PTInfo
    {
        #region Public/Internal Methods

        #region GetListOfDifferences()

        /// <summary>
        /// Builds a PTDiffs for the coverages in covIDList by comparing the tracker's current
        /// values with those stored at the last supplement. Header totals are set first. Then every
        /// header, item and action line of the worksheet is visited in order, and rows are appended
        /// to ptDiffs._items, so the rows follow worksheet order. includeAcvPayments decides
        /// whether ACV payments made are read, and the three print flags decide which item notes
        /// follow an item's rows.
        /// </summary>
        public static PTDiffs GetListOfDifferences(IPaymentTrackerDoc pt, PTInfo ptInfo, CoverageIDList covIDList,
            bool includeAcvPayments, bool printNotes, bool printSystemNotes,
            bool printInternalNotes)
        {
            PTDiffs ptDiffs = new PTDiffs();

            // When the Defect27_5ResetReprice defect check is false, permits and fees are read
            // only if the coverage list counts as permit coverage, and are otherwise left as
            // PTDiffs sets them. When the check is true, additional charges are summed over just
            // the listed coverages.
            if (!ptInfo.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_5ResetReprice))
            {
                if (PaymentTrackerDocExtensions.IsPermitCoverage(ptInfo.EstData.Estimate, covIDList))
                {
                    ptDiffs._oldPermitAndFees = pt.PermitsAndFeesAtLastSupplement;
                    ptDiffs._newPermitAndFees = pt.PermitsAndFees;
                }
            }
            else
            {
                ptDiffs._oldPermitAndFees = pt.GetAdditionalChargesAmtAtLastSupplement(covIDList);
                ptDiffs._newPermitAndFees = pt.GetAdditionalChargesAmt(covIDList);
            }

            // Lump salvage is held at tracker level, so it is reported only when the estimate's
            // salvage coverage is one of the requested coverages.
            if (covIDList.Contains(ptInfo.EstData.Estimate.Prm.SalvageCoverageID))
            {
                ptDiffs._oldLumpSalvage = pt.LumpSalvageAtLastSupplement;
                ptDiffs._newLumpSalvage = pt.LumpSalvage;
            }

            ptDiffs._oldDeduct = pt.GetDeductAtLastSupplement(covIDList);
            ptDiffs._newDeduct = pt.GetDeduct(covIDList);

            // The Defect50982 check chooses between the reduced and the total RCB paid of lines
            // deleted in the current supplement.
            ptDiffs._deletedRCBPaid = ptInfo.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect50982)
                ? pt.GetReducedRCBPaidOfDeletedItems(covIDList, pt.SupplementNum)
                : pt.GetTotalRCBPaidOfDeletedItems(covIDList, pt.SupplementNum);

            ptDiffs._oldSettlementFactor = pt.GetSettlementFactorAtLastSupplement(covIDList);
            ptDiffs._newSettlementFactor = pt.GetSettlementFactor(covIDList);

            ptDiffs._advancedPaymentsMade = pt.Payments.GetAdvancedPaymentsTotal(covIDList, pt.SupplementNum);
            // ACV payments made are read only on request; GetPaymentFlags passes false here
            // because it uses only the line rows.
            if (includeAcvPayments)
            {
                ptDiffs._acvPaymentsMade = pt.GetACVPayments(covIDList, pt.SupplementNum);
            }

            IPTWorksheetDoc wsdoc = pt.Worksheet;
            int newSupp = pt.SupplementNum;
            foreach (IPTHeaderDoc hdr in wsdoc.Items)
            {
                // This setting decides line numbers only for the main row; the RCB-paid and
                // direct-replacement rows below always carry a line number.
                bool printLineNumbers = ptInfo.EstData.Estimate.Setting.PrintOpts.PTIncludeLineNumbers;
                foreach (IPTItemDoc item in hdr.Items)
                {
                    // Items of coverages outside the list add no rows and no notes.
                    if (covIDList.Contains(item.CoverageID))
                    {
                        // addedItemInfo records whether any main row was written for this item,
                        // which gates its notes. itemDiffType ends as the type of the last row
                        // written, or Modified if none was written, and is stamped on those notes.
                        bool addedItemInfo = false;
                        PTDiffType itemDiffType = PTDiffType.Modified;

                        foreach (IPTItemActDoc itemAct in item.Items)
                        {
                            // addItem starts true and is cleared only for lines with nothing to
                            // report. addDRItem marks a line removed in this supplement, so that
                            // it also gets the companion rows below.
                            bool addItem = true;
                            bool addDRItem = false;

                            PTDiffItemInfo diffItemInfo = new PTDiffItemInfo();
                            diffItemInfo.Cat = item.Cat;
                            diffItemInfo.Sel = item.Sel;
                            diffItemInfo.Act = itemAct.Act;
                            diffItemInfo.Desc = ptInfo.GetTranslatedItemDesc(item, itemAct.Act, itemAct.IsPWI, false);
                            diffItemInfo.LinNum = printLineNumbers ? itemAct.LineNumber(item) : null;
                            diffItemInfo.Unit = item.Unit;

                            // A deleted line is reported only in the supplement that deleted it;
                            // lines deleted in earlier supplements are skipped.
                            if (itemAct.Deleted)
                            {
                                if (itemAct.SupplementNum == newSupp)
                                {
                                    diffItemInfo.Type = PTDiffType.Removed;
                                    // Removed rows carry only old amounts. Old RCV is replacement
                                    // cost less non-recoverable depreciation and last-supplement
                                    // salvage, for example 1000 - (100 + 50) = 850. Both new
                                    // amounts are zero.
                                    diffItemInfo.OldACVAmount = itemAct.AdjustedTotal();
                                    diffItemInfo.NewACVAmount = 0.0;
                                    diffItemInfo.OldRCVAmount =
                                        itemAct.GetReplacementCost() - (itemAct.NonRecDepreciation +
                                                                        itemAct.SalvageAtLastSupplement);
                                    diffItemInfo.NewRCVAmount = 0.0;
                                    diffItemInfo.OldQty = (double)itemAct.Quantity;
                                    diffItemInfo.NewQty = 0.0;
                                    addDRItem = true;
                                }
                                else
                                {
                                    addItem = false;
                                }
                            }
                            else
                            {
                                // A line counts as Added when it had no ACV at the last supplement
                                // and either its ACV was never paid or it was added in this
                                // supplement.
                                if (SysMath.CompareDoubles(itemAct.ACVAtLastSupplement, 0.0) == 0 &&
                                    (!itemAct.ACVPaid || itemAct.AddedOnSupplement == newSupp))
                                {
                                    diffItemInfo.Type = PTDiffType.Added;
                                    diffItemInfo.OldACVAmount = 0.0;
                                    diffItemInfo.NewACVAmount = itemAct.AdjustedTotal();
                                    diffItemInfo.OldRCVAmount = 0.0;
                                    // New RCV here, and for Modified rows, subtracts
                                    // SalvageInsured, while old RCV subtracts salvage at last
                                    // supplement.
                                    diffItemInfo.NewRCVAmount = itemAct.GetReplacementCost() -
                                                                (itemAct.NonRecDepreciation +
                                                                 itemAct.SalvageInsured);
                                    diffItemInfo.OldQty = 0.0;
                                    diffItemInfo.NewQty = (double)itemAct.Quantity;
                                }
                                else if (SysMath.CompareDoubles(itemAct.ACVAtLastSupplement - itemAct.SalvageAtLastSupplement,
                                        itemAct.AdjustedTotal()) !=
                                    0 ||
                                    itemAct.IsDirectReplacement != itemAct.DRAtLastSupplement ||
                                    (ptInfo.IsBraveBex &&
                                     ptInfo.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.RCVAtLastSup) &&
                                     SysMath.CompareDoubles((itemAct.RCVAtLastSupplement - (itemAct.NRDAtLastSupplement +
                                                                                            itemAct
                                                                                                .SalvageAtLastSupplement)),
                                         itemAct.GetReplacementCost() -
                                         (itemAct.NonRecDepreciation + itemAct.SalvageInsured)) != 0))
                                {
                                    // Reached when net old ACV differs from the current adjusted
                                    // total (for example 500 - 50 = 450 against 480), or when the
                                    // direct-replacement flag changed, or, for BraveBex with the
                                    // RCVAtLastSup check on, when net old RCV differs from net new
                                    // RCV. Equal amounts with an unchanged flag give no row.
                                    diffItemInfo.Type = PTDiffType.Modified;
                                    diffItemInfo.OldACVAmount = itemAct.ACVAtLastSupplement -
                                                                itemAct.SalvageAtLastSupplement;
                                    diffItemInfo.NewACVAmount = itemAct.AdjustedTotal();
                                    diffItemInfo.OldRCVAmount = itemAct.RCVAtLastSupplement -
                                                                (itemAct.NRDAtLastSupplement +
                                                                 itemAct.SalvageAtLastSupplement);
                                    diffItemInfo.NewRCVAmount = itemAct.GetReplacementCost() -
                                                                (itemAct.NonRecDepreciation + itemAct.SalvageInsured);
                                    diffItemInfo.OldQty = itemAct.QtyAtLastSupplement;
                                    diffItemInfo.NewQty = (double)itemAct.Quantity;

                                    // A change in direct-replacement status is also called out in
                                    // the row's description.
                                    if (itemAct.IsDirectReplacement != itemAct.DRAtLastSupplement)
                                    {
                                        diffItemInfo.Desc += RS.PTD_REPLACE_CHANGED;
                                    }
                                }
                                else
                                {
                                    addItem = false;
                                }
                            }

                            // A kept row gets the header name, and itemDiffType follows the latest
                            // kept row.
                            if (addItem)
                            {
                                diffItemInfo.Header = hdr.Name;
                                ptDiffs._items.Add(diffItemInfo);
                                itemDiffType = diffItemInfo.Type;
                                addedItemInfo = true;
                            }

                            // An RCB-paid row is written for a line removed in this supplement or
                            // currently marked direct replacement, whenever RCBPaid is above zero.
                            // This holds even when the line's main row was skipped as unchanged.
                            // The row's old ACV holds the RCB paid and its new ACV is zero.
                            if (addDRItem || itemAct.IsDirectReplacement)
                            {
                                if (SysMath.CompareDoubles(itemAct.RCBPaid, 0) > 0)
                                {
                                    PTDiffItemInfo drItemInfo = new PTDiffItemInfo();
                                    drItemInfo.Type = PTDiffType.DeletedRCBpaid;
                                    drItemInfo.OldACVAmount = itemAct.RCBPaid;
                                    drItemInfo.NewACVAmount = 0.0;
                                    drItemInfo.OldQty = (double)itemAct.Quantity;
                                    drItemInfo.NewQty = 0.0;
                                    drItemInfo.Cat = item.Cat;
                                    drItemInfo.Sel = item.Sel;
                                    drItemInfo.Act = itemAct.Act;
                                    drItemInfo.Desc = diffItemInfo.Desc;
                                    drItemInfo.LinNum = itemAct.LineNumber(item);
                                    drItemInfo.Unit = item.Unit;
                                    drItemInfo.Header = hdr.Name;
                                    ptDiffs._items.Add(drItemInfo);
                                    itemDiffType = drItemInfo.Type;
                                }
                            }

                            //Xml dataset item info won't show items marked for repair (or previously not marked for repair) that didn't change,
                            //so ignore item entirely when that's the only change
                            if (addDRItem | addItem)
                            {
                                // The direct-replacement row copies the main row's quantities and
                                // negates some of its amounts, so summing the two rows cancels
                                // those amounts. It is added only when the line is direct
                                // replacement now or was at the last supplement.
                                if (itemAct.IsDirectReplacement || itemAct.DRAtLastSupplement)
                                {
                                    PTDiffItemInfo drItemInfo = new PTDiffItemInfo();
                                    drItemInfo.Type = PTDiffType.DirectReplacement;
                                    drItemInfo.Cat = item.Cat;
                                    drItemInfo.Sel = item.Sel;
                                    drItemInfo.Act = itemAct.Act;
                                    drItemInfo.Desc = diffItemInfo.Desc;
                                    drItemInfo.LinNum = itemAct.LineNumber(item);
                                    drItemInfo.Unit = item.Unit;
                                    drItemInfo.Header = hdr.Name;
                                    drItemInfo.OldQty = diffItemInfo.OldQty;
                                    drItemInfo.NewQty = diffItemInfo.NewQty;

                                    // Removed lines, and lines that stopped being direct
                                    // replacement, cancel only the old side: old ACV 450 gives
                                    // -450 old and 0 new.
                                    if (addDRItem || (!itemAct.IsDirectReplacement && itemAct.DRAtLastSupplement))
                                    {
                                        drItemInfo.OldACVAmount = -diffItemInfo.OldACVAmount;
                                        drItemInfo.OldRCVAmount = -diffItemInfo.OldRCVAmount;
                                        drItemInfo.NewACVAmount = 0;
                                        drItemInfo.NewRCVAmount = 0;
                                    }
                                    else if ((diffItemInfo.Type == PTDiffType.Added) ||
                                             (itemAct.IsDirectReplacement && !itemAct.DRAtLastSupplement))
                                    {
                                        drItemInfo.OldACVAmount = 0.0;
                                        drItemInfo.OldRCVAmount = 0.0;
                                        drItemInfo.NewACVAmount = -diffItemInfo.NewACVAmount;
                                        drItemInfo.NewRCVAmount = -diffItemInfo.NewRCVAmount;
                                    }
                                    else if (itemAct.IsDirectReplacement && itemAct.DRAtLastSupplement)
                                    {
                                        drItemInfo.OldACVAmount = -diffItemInfo.OldACVAmount;
                                        drItemInfo.OldRCVAmount = -diffItemInfo.OldRCVAmount;
                                        drItemInfo.NewACVAmount = -diffItemInfo.NewACVAmount;
                                        drItemInfo.NewRCVAmount = -diffItemInfo.NewRCVAmount;
                                    }
                                    else
                                    {
                                        drItemInfo.OldACVAmount = 0.0;
                                        drItemInfo.OldRCVAmount = 0.0;
                                        drItemInfo.NewACVAmount = diffItemInfo.NewACVAmount;
                                        drItemInfo.NewRCVAmount = diffItemInfo.NewRCVAmount;
                                    }

                                    ptDiffs._items.Add(drItemInfo);
                                }
                            }
                        }

                        if (printNotes & addedItemInfo)
                        {
                            // The print flags choose which kinds of notes are returned. A null
                            // list adds nothing. Each note becomes a description-only row carrying
                            // itemDiffType.
                            List<NoteInfo> noteInfoList = ptInfo.EstData.GetNotesForItem(item.RefID, true, true,
                                printSystemNotes, printInternalNotes, covIDList);
                            if (noteInfoList != null)
                            {
                                foreach (NoteInfo noteInfo in noteInfoList)
                                {
                                    PTDiffItemInfo diffItemInfo = new PTDiffItemInfo();
                                    diffItemInfo.Desc = noteInfo.NoteText;
                                    diffItemInfo.Type = itemDiffType;
                                    diffItemInfo.DescOnly = true;
                                    diffItemInfo.Header = hdr.Name;
                                    ptDiffs._items.Add(diffItemInfo);
                                }
                            }
                        }
                    }
                }
            }

            return ptDiffs;
        }

        #endregion

        #region GetPaymentFlags()

        /// <summary>
        /// Classifies one payment, returns its flags and writes a display label to desc. Only
        /// ACV_RCDeferred payments get flags; Advanced, LossOfUse and other types return None with
        /// a fixed label. Supplement checks run against the payment's PaymentTrackerSnapShot, not
        /// the live tracker.
        /// </summary>
        public static PTPayTypeFlags GetPaymentFlags(PTInfo ptInfo, CoverageIDList covIDList,
            IPTPaymentDoc payment, out string desc)
        {
            PTPayTypeFlags flags = PTPayTypeFlags.None;

            PTPaymentType paymentType = payment.PaymentType;
            switch (paymentType)
            {
                case PTPaymentType.ACV_RCDeferred:
                    // Deferred is set at once when part of the payment was deferred as RC, or when
                    // the payment carries no ACV at all.
                    if (SysMath.CompareDoubles(payment.RCDeferredAmount, 0.0) > 0 ||
                        SysMath.CompareDoubles(payment.ACVAmount, 0.0) == 0)
                    {
                        flags |= PTPayTypeFlags.Deferred;
                    }
                    else
                    {
                        //Check for any deferred line items and see if any line items were re-paid first
                        bool foundDeferred = false;
                        // Otherwise, a receipt whose PaidOnCheck equals the number of payments in
                        // the snapshot marks the payment Deferred. The first match ends both loops
                        // through foundDeferred.
                        foreach (IPTGroupReceiptGroupDoc group in payment.PaymentTrackerSnapShot.GroupReceipts.Items)
                        {
                            foreach (IPTGroupReceiptDoc receipt in group.Items)
                            {
                                if (receipt.PaidOnCheck == payment.PaymentTrackerSnapShot.Payments.Items.Count)
                                {
                                    flags |= PTPayTypeFlags.Deferred;
                                    foundDeferred = true;
                                    break;
                                }
                            }
                            if (foundDeferred)
                            {
                                break;
                            }
                        }
                    }
                    if (SysMath.CompareDoubles(payment.ACVAmount, 0.0) > 0)
                    {
                        //This payment has ACV
                        if (payment.SupplementNum == 0)
                        {
                            // A payment made on the original estimate, supplement 0, is plain ACV.
                            flags |= PTPayTypeFlags.ACV;
                        }
                        else
                        {
                            // On a later supplement, the payment is also ACV when earlier payments
                            // left ACV unpaid on some listed coverage.
                            if (GetPriorUnpaidACV(payment.PaymentTrackerSnapShot, ptInfo, covIDList).ItemCount > 0)
                            {
                                flags |= PTPayTypeFlags.ACV;
                            }
                            double acvAdditions, acvDeletions;
                            // Rebuilds the differences on the snapshot without ACV payments or
                            // notes, only to total the ACV that this supplement added and removed.
                            PTInfo.GetListOfDifferences(payment.PaymentTrackerSnapShot, ptInfo, covIDList, false, false,
                                    false,
                                    false)
                                .GetACVAdditionsAndDeletions(out acvAdditions, out acvDeletions, true);
                            // Additions outrank deletions. Any addition gives Supplement;
                            // otherwise deletions give PrintSupp, so additions 0 and deletions 120
                            // give PrintSupp. Otherwise Supplement is set only if no flag is set
                            // yet, so a positive ACV payment always ends with at least one flag.
                            if (SysMath.CompareDoubles(acvAdditions, 0.0) > 0)
                            {
                                flags |= PTPayTypeFlags.Supplement;
                            }
                            else if (SysMath.CompareDoubles(acvDeletions, 0.0) > 0)
                            {
                                flags |= PTPayTypeFlags.PrintSupp;
                            }
                            else if (flags == PTPayTypeFlags.None)
                            {
                                flags |= PTPayTypeFlags.Supplement;
                            }
                        }
                    }
                    else if (SysMath.CompareDoubles(payment.ACVAmount, 0.0) != 0 && payment.SupplementNum > 0)
                    {
                        flags |= PTPayTypeFlags.PrintSupp;
                    }
                    // The label joins its parts with '/' in the order ACV, supplement, deferred.
                    // ACV plus Deferred gives the ACV text, '/', then the deferred text.
                    // Supplement and PrintSupp share one text, and no flags give an empty label.
                    List<string> descs = new List<string>();
                    if ((flags & PTPayTypeFlags.ACV) > 0)
                    {
                        descs.Add(RS.EWD2_ACV);
                    }
                    if ((flags & PTPayTypeFlags.Supplement) > 0 || (flags & PTPayTypeFlags.PrintSupp) > 0)
                    {
                        descs.Add(RS.EWD2_SUPPLEMENT);
                    }
                    if ((flags & PTPayTypeFlags.Deferred) > 0)
                    {
                        descs.Add(RS.PTD_PAY_DEFERRED);
                    }
                    desc = string.Join("/", descs.ToArray());

                    break;
                case PTPaymentType.Advanced:
                    desc = RS.PTD_PAY_ADV;
                    break;
                case PTPaymentType.LossOfUse:
                    desc = RS.PTD_LOU;
                    break;
                default:
                    desc = RS.PTD_PAY_OTHER;
                    break;
            }
            // A reissued payment has the reissue text appended to whichever label was chosen.
            if (payment.Recut)
            {
                desc += RS.PTD_PAY_REISSUE;
            }

            return flags;
        }

        #endregion

		/// <summary>
        /// Gets the Unused Deductible (not deferred) from the previous claim
        /// </summary>
        /// <param name="skipLast">Don't mark last payment deductibles as paid</param>
        public static double GetPriorUnusedDeductible(IPaymentTrackerDoc pt, CoverageIDList covIDList, bool skipLast)
        {
            // canSkip turns true on the first payment visited, which is the last in the list. With
            // skipLast, that one payment is ignored and every other payment is checked.
            bool canSkip = false;
			CoverageIDList lstPaidDistCovIDs = new CoverageIDList();
            foreach (IPTPaymentDoc payment in pt.Payments.Items.Reverse())
            {
                if (skipLast && !canSkip)
                {
                    //Skip last payment in list
                    canSkip = true;
                }
                else
                {
                    // Only non-voided ACV_RCDeferred payments with nonzero ACV count, and within
                    // them only distributions with nonzero ACV on a listed coverage. A coverage
                    // can be added more than once, which does not change the result because the
                    // list is only tested with Contains.
                    if (!payment.Voided && (payment.PaymentType == PTPaymentType.ACV_RCDeferred) &&
                        SysMath.CompareDoubles(payment.ACVAmount, 0.0) != 0)
                    {
                        foreach (IPTPaymentDistDoc paymentDist in payment.PTPaymentDists.Items)
                        {
                            if ((SysMath.CompareDoubles(paymentDist.GetACVAmount(), 0.0) != 0) &&
                                covIDList.Contains(paymentDist.CoverageID))
                            {
                                lstPaidDistCovIDs.Add(paymentDist.CoverageID);
                            }
                        }
                    }
                }
            }
            // The result is the last-supplement deductible summed over listed coverages that no
            // counted payment paid, rounded to two places. Coverages 1 and 2 with only 1 paid and
            // a deductible of 250 on 2 give 250; an empty coverage list gives 0.
            double sum = 0.0;

            foreach (int coverageID in covIDList)
            {
                if (!lstPaidDistCovIDs.Contains(coverageID))
                {
                    sum += pt.GetDeductAtLastSupplement(coverageID);
                }
            }
            return SysMath.Round(sum, 2);
        }

        /// <summary>
        /// Gets PTDiffs for all ACV for unsold coverages on payments (not including most recent payment).
        /// </summary>
        /// <param name="covIDList">List of coverageIDs to check, returns diffs for all coverages passed in</param>
        public static PTDiffs GetPriorUnpaidACV(IPaymentTrackerDoc pt, PTInfo ptInfo, CoverageIDList covIDList)
        {
            // Overload for callers that do not need the list of coverages that produced rows.
            CoverageIDList appliedList;
            return PTInfo.GetPriorUnpaidACV(pt, ptInfo, covIDList, out appliedList);
        }

        /// <summary>
        /// Gets PTDiffs for all ACV for unsold coverages on payments (not including most recent payment).
        /// </summary>
        /// <param name="covIDList">List of coverageIDs to check, returns diffs for all coverages passed in</param>
        /// <param name="appliedList">List of CoverageIDs that returned values</param>
        public static PTDiffs GetPriorUnpaidACV(IPaymentTrackerDoc pt, PTInfo ptInfo, CoverageIDList covIDList, out CoverageIDList appliedList)
        {
            appliedList = new CoverageIDList();
            // Maps each listed coverage to the supplement number of a qualifying ACV payment, not
            // counting the last payment in the list, or to -1 when there is none.
            SysSortedList<int, int> coverageChangedSupp = new SysSortedList<int, int>();

            // Walking the list from its end with the ContainsKey guard keeps, for each coverage,
            // the first qualifying payment met, which is the latest one in the list.
            foreach (IPTPaymentDoc paymentX in pt.Payments.Items.Reverse().Skip(1))//last payment
            {
                if (!paymentX.Voided && (paymentX.PaymentType == PTPaymentType.ACV_RCDeferred) &&
                    SysMath.CompareDoubles(paymentX.ACVAmount, 0.0) != 0)
                {
                    foreach (IPTPaymentDistDoc paymentDist in paymentX.PTPaymentDists.Items)
                    {
                        if (SysMath.CompareDoubles(paymentDist.GetACVAmount(), 0.0) != 0 &&
                            covIDList.Contains(paymentDist.CoverageID) &&
                            !coverageChangedSupp.ContainsKey(paymentDist.CoverageID))
                        {
                            //Not covered by last pay, so mark for any changes from last supp
                            coverageChangedSupp.Add(paymentDist.CoverageID, paymentX.SupplementNum);
                        }
                    }
                }
            }

            //Add coverages with no payment dist (deleted/new coverages)
            foreach (int coverageID in covIDList)
            {
                if (!coverageChangedSupp.ContainsKey(coverageID))
                {
                    // With -1, lines added on supplement 0 or later can qualify below.
                    coverageChangedSupp.Add(coverageID, -1);
                }
            }


            PTDiffs ptDiffs = new PTDiffs();
            IPTWorksheetDoc wsdoc = pt.Worksheet;
            int newSupp = pt.SupplementNum;

            foreach (IPTHeaderDoc hdr in wsdoc.Items)
            {
                foreach (IPTItemDoc item in hdr.Items)
                {
                    // A coverage is examined only when its recorded supplement is below newSupp -
                    // 1, so at least one supplement lies between that supplement and the current
                    // one; recorded 2 with newSupp 3 is skipped.
                    if (covIDList.Contains(item.CoverageID)
                        && coverageChangedSupp.ContainsKey(item.CoverageID)
                        && (coverageChangedSupp[item.CoverageID] < newSupp - 1))
                    {
                        //Show all actLines added after last changed payment
                        foreach (IPTItemActDoc itemAct in item.Items)
                        {
                            // Lines added strictly after the recorded supplement and before the
                            // current one are listed; recorded 1 with newSupp 4 selects lines
                            // added on supplement 2 or 3.
                            if (coverageChangedSupp[item.CoverageID] < itemAct.AddedOnSupplement
                                && itemAct.AddedOnSupplement < newSupp)
                            {
                                PTDiffItemInfo diffItemInfo = new PTDiffItemInfo();
                                diffItemInfo.Cat = item.Cat;
                                diffItemInfo.Sel = item.Sel;
                                diffItemInfo.Act = itemAct.Act;
                                diffItemInfo.Desc = ptInfo.GetTranslatedItemDesc(item, itemAct.Act, itemAct.IsPWI, false);
                                diffItemInfo.LinNum = itemAct.LineNumber(item);
                                diffItemInfo.Unit = item.Unit;
                                diffItemInfo.Type = PTDiffType.Added;
                                diffItemInfo.OldACVAmount = 0.0;
                                // Amounts come from the last-supplement ACV and quantity;
                                // NewRCVAmount is not set here.
                                diffItemInfo.NewACVAmount = itemAct.ACVAtLastSupplement;
                                diffItemInfo.OldRCVAmount = 0.0;
                                diffItemInfo.OldQty = 0;
                                diffItemInfo.NewQty = (double)itemAct.QtyAtLastSupplement;
                                ptDiffs._items.Add(diffItemInfo);
                                // Each coverage that produced a row is added to appliedList once.
                                if (!appliedList.Contains(item.CoverageID))
                                {
                                    appliedList.Add(item.CoverageID);
                                }
                            }
                        }
                    }
                }
            }

            return ptDiffs;
		}

        #endregion

        #region Public/Internal Helpers

        #region public int GetHeaderGroupID(IPTHeaderDoc header)

        /// <summary>
        /// Returns the ID of the group LaborMinimumVirtualizor resolves for the first item in the
        /// header where both lookups succeed and the first one yields a non-null item. Returns 0
        /// when none do, including for an empty header.
        /// </summary>
        public int GetHeaderGroupID(IPTHeaderDoc header)
        {
            foreach (IPTItemDoc item in header.Items)
            {
                IItemDoc mItemX;
                if (LaborMinimumVirtualizor.Get(item, out mItemX) && mItemX != null)
                {
                    IGroupingDoc group;
                    IItemDoc targetItem;
                    if (LaborMinimumVirtualizor.Get(mItemX.ID, out targetItem, out group))
                    {
                        return group.ID;
                    }
                }
            }
            return 0;
        }
        #endregion

        #region public static string ConvertOldGrouping(string original)
        /// <summary>
        /// Splits on the exact separator of two spaces, a hyphen and two spaces, passes each
        /// segment through Item.ConvertInvalidGroupingCode and rejoins with the same separator,
        /// keeping empty segments. Text without the separator is converted as one segment, and a
        /// null string throws.
        /// </summary>
        public static string ConvertOldGrouping(string original)
        {
            string[] groupingArray = original.Split(new[] { "  -  " }, StringSplitOptions.None);
            for (int i = 0; i < groupingArray.Length; i++)
            {
                groupingArray[i] = Item.ConvertInvalidGroupingCode(groupingArray[i]);
            }
            return string.Join("  -  ", groupingArray);
        }
        #endregion
        #endregion

        #region Member Declarations

		/// <summary>
		/// A single static lock object shared by every PTInfo instance.
		/// </summary>
		static readonly object GenerateDataLockObject = new object();

        /// <summary>
        /// Delegate types that produce a BraveBex final draft or a named report as bytes for an
        /// estimate and a UI culture name. The Async forms return nothing and pass the bytes to
        /// onComplete instead.
        /// </summary>
        public delegate byte[] GenerateBraveBexFinalDraft(EstDataBase estData, string currentUICulture);

        public delegate void GenerateBraveBexFinalDraftAsync(EstDataBase estData, Action<byte[]> onComplete, string currentUICulture);

        public delegate byte[] GenerateReportFileDelegate(EstDataBase estData, string rptName, string currentUICulture);

        public delegate void GenerateReportFileDelegateAsync(EstDataBase estData, string rptName, Action<byte[]> onComplete, string currentUICulture);
        #endregion
    }

    #endregion
}
