/*
 * Extension methods on IPTItemActDoc that work out an item action's money figures. Replacement
 * cost is the sum of base, BSC, addons and sales tax, and ACV is that minus recoverable and
 * non-recoverable depreciation. Replacement cost benefit (RCB) amounts come from these figures
 * together with ARC, amounts already paid and the payment tracker. Receipt methods split the
 * action's ACV and replacement cost across receipts per item, and put any rounding difference on
 * the first receipt so the parts add up to the action totals. Tracker flags such as
 * NewReceiptRCBRoundingCalc and NewQtyCalc choose which formula runs, and GetRemainingRCBenefits
 * briefly raises the tracker's GetRecDepreciationCount to change how RCBEstimatedTotal behaves.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// Most members read properties of `doc` and return a figure, and some accept a null tracker.
    /// GetACVTotal and IsWholeQuantity dereference their tracker or project argument directly, so
    /// those arguments must not be null there.
    /// </summary>
    public static class PTItemActDocExtensions
    {
        public static void ClearActualReplacementCost(this IPTItemActDoc doc)
        {
            // ARC fields are reset only when nothing has been paid against RCB and ARC at last
            // payment is zero, so an ARC that a recorded payment relied on is kept. Both tests use
            // exact equality with zero.
            if (doc.RCBPaid == 0 && doc.ARCAtLastPayment == 0)
            {
                doc.ARCBase = 0.0;
                doc.ARC = null;
                doc.ARCAdjustedBelowACV = false;
            }
        }

        public static double GetModifiedReplacementCostForMostExpensiveUpgradeItem(this IPTItemActDoc doc)
        {
            // When the upgrade flag is set, the stored replacement cost replaces the computed one.
            // When it is clear, this equals GetReplacementCost.
            return !doc.MostExpensiveUpgradeItem ? doc.GetReplacementCost() : doc.ReplacementCostForMostExpensiveUpgradeItem;
        }

        public static double GetRCBDeferredPayment(this IPTItemActDoc doc, IPaymentTrackerDoc paymentTracker)
        {
            // When the override flag is set, the stored amount is returned and the tracker is not
            // consulted; otherwise the tracker is only passed to DefaultRCBPayment.
            return !doc.RCBDeferredPaymentOverwritten ? doc.DefaultRCBPayment(paymentTracker) : doc.RCBDeferredPaymentOverwrittenAmount;
        }

        public static bool Show(this IPTItemActDoc doc)
        {
            // Any non-zero replacement cost counts, including a negative credit, and the test uses
            // exact inequality.
            return doc.GetReplacementCost() != 0.0;
        }

        public static double GetACV(this IPTItemActDoc doc)
        {
            // Example: replacement cost 1000, recoverable depreciation 200, non-recoverable 50
            // gives ACV 750.
            return doc.GetReplacementCost() - doc.Depreciation();
        }

        public static double GetReplacementCost(this IPTItemActDoc doc)
        {
            // Example: base 800, BSC 100, addons 60, sales tax 40 gives 1000.
            return doc.BaseAmount + doc.BSCAmount + doc.GetAddons() + doc.GetSalesTax();
        }

        public static double GetAddons(this IPTItemActDoc doc)
        {
            return doc.BaseAddons + doc.AddonsOnBSC;
        }

        public static double GetSalesTax(this IPTItemActDoc doc)
        {
            return doc.BaseSalesTax + doc.SalesTaxOnBSC;
        }

        public static double Depreciation(this IPTItemActDoc doc)
        {
            return doc.RecDepreciation + doc.NonRecDepreciation;
        }

        /// <summary>
        /// Despite its name this changes state: it lowers RCBPaid by amt and, while a deferred
        /// override is active, raises the overwritten deferred amount by the same amt, so
        /// GetRCBDeferredPayment grows by what was backed out.
        /// </summary>
        public static void GetBackoutRCBPayment(this IPTItemActDoc doc, double amt)
        {
            doc.RCBPaid -= amt;

            if (doc.RCBDeferredPaymentOverwritten)
            {
                doc.RCBDeferredPaymentOverwrittenAmount += amt;
            }
        }

        public static double GetMaxRCBPaymentPossible(this IPTItemActDoc doc, IPaymentTrackerDoc paymentTracker, IPTItemDoc itemDoc)
        {
            // Direct replacement actions never receive an RCB payment.
            if (doc.IsDirectReplacement)
            {
                return 0;
            }

            // Negative ACV is floored at zero before the estimated RCB is added. Example: ACV 750
            // plus estimate 200 gives 950.
            var maxRCBPayment = Math.Max(doc.GetACV(), 0.0) + doc.RCBEstimatedTotal(paymentTracker, itemDoc);
            double arcValue = doc.ARC ?? 0.0;
            // The larger of that figure and ARC less non-recoverable depreciation is returned,
            // never below zero. Example: ARC 1100, non-recoverable 50 gives 1050, which beats 950.
            return Math.Max(Math.Max(maxRCBPayment, arcValue - doc.NonRecDepreciation), 0.0);
        }

        /// <summary>
        /// This returns the ARC for the item not taking into consideration the pricelist specific logic
        /// that determines if the ARC is set based on the ACV being below RCV
        /// </summary>
        public static double GetEffectiveARC(this IPTItemActDoc doc)
        {
            // A null ARC is treated as zero.
            double arc = doc.ARC ?? 0;

            // A blank or zero ARC yields zero rather than ACV, so callers can tell that no ARC was
            // entered.
            if (SysMath.CompareDoubles(arc, 0) == 0)
            {
                // ARC was blank
                return 0;
            }

            double acv = doc.GetACV();

            // Once ARC is set, the result never drops below ACV. Example: ARC 600 with ACV 750
            // returns 750; ARC 900 returns 900.
            if (SysMath.CompareDoubles(arc, acv) >= 0)
            {
                return arc;
            }
            else
            {
                return acv;
            }
        }

        public static bool ExcessARC(this IPTItemActDoc doc)
        {
            // Compares effective ARC, which is never below ACV, with the full replacement cost
            // using SysMath.CompareDoubles.
            if (SysMath.CompareDoubles(doc.GetEffectiveARC(), doc.GetReplacementCost()) > 0)
            {
                return true;
            }

            return false;
        }

        // Returns the number of receipt images for the item
        public static int ReceiptImagesCount(this IPTItemActDoc doc)
        {
            // Only receipts flagged HasImage are counted, not all receipts.
            return doc.Receipts.Items.Count(ptReceiptDoc => ptReceiptDoc.HasImage);
        }

        public static double RCBEstimatedRemaining(this IPTItemActDoc doc,
                                                   IPaymentTrackerDoc ptDoc, IPTItemDoc item)
        {
            var rcbPaid = doc.RCBPaid;

            // A remaining amount is produced only for partial actions, or for actions with no RCB
            // paid, no positive ARC and a zero ARC at last payment. Every other case returns zero.
            if (doc.IsPartial || (SysMath.CompareDoubles(rcbPaid, 0) == 0 && (SysMath.CompareDoubles
                               (doc.ARC ?? 0, 0) <= 0 && SysMath.CompareDoubles(doc.ARCAtLastPayment, 0) == 0)))
            {
                var rcbEstimated = doc.RCBEstimatedTotal(ptDoc, item);

                // With receipts, each of two figures is floored at zero and the smaller is
                // returned. The receipt-adjusted figure starts from recoverable depreciation and
                // adds the receipts' overage (positive) or underage (negative). Example:
                // recoverable 200, paid 0, default payment 0, underage −30 gives 170; estimate 200
                // gives 200; result 170.
                if (doc.Receipts.Items.Count > 0)
                {
                    //adjust for receipts

                    var receiptAdjusted = Math.Max(0, doc.RecDepreciation - rcbPaid - doc.DefaultRCBPayment(ptDoc) + doc.GetOverageOrUnderageTotal(doc.Receipts, ptDoc));
                    var unadjusted = Math.Max(0, rcbEstimated - rcbPaid - doc.DefaultRCBPayment(ptDoc));

                    return Math.Min(receiptAdjusted, unadjusted);
                }

                // Without receipts, the estimate less what is paid now and what would be paid by
                // default, never below zero.
                return Math.Max(0, rcbEstimated - rcbPaid - doc.DefaultRCBPayment(ptDoc));
            }

            return 0;
        }

        public static double GetRemainingRCBenefits(this IPTItemActDoc doc,
                                                    IPaymentTrackerDoc ptDoc, IPTItemDoc itemDoc, IPTReceiptsDoc receipts)
        {
            // Raising the tracker's counter makes RCBEstimatedTotal return plain recoverable
            // depreciation and skip the coverage remaining and single-limit adjustments. This
            // happens only when the action itself has receipts.
            if (ptDoc != null && doc.Receipts.Items.Count > 0)
            {
                ptDoc.GetRecDepreciationCount++;
            }

            var rcbEstimatedTotal = doc.RCBEstimatedTotal(ptDoc, itemDoc);

            // The counter is lowered again with the same condition, so the tracker ends where it
            // started. Being a counter rather than a flag, it keeps working when such calls nest.
            if (ptDoc != null && doc.Receipts.Items.Count > 0)
            {
                ptDoc.GetRecDepreciationCount--;
            }

            // Benefits already earned on the given receipts are subtracted, and the result is
            // floored at zero. Note that the counter test above looks at doc.Receipts, not at the
            // receipts argument.
            return Math.Max(rcbEstimatedTotal - doc.GetRCBenefitsTotal(receipts, ptDoc), 0);
        }

        public static double GetOverageOrUnderageTotal(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPaymentTrackerDoc tracker)
        {
            double overage = 0;

            // Overage receipts add positive amounts and underage receipts add negative ones, so
            // the total can be negative.
            foreach (IPTReceiptDoc receipt in receipts.Items)
            {
                overage += doc.GetOverageOrUnderage(receipts, receipt, tracker);
            }

            return overage;
        }

        public static double GetOverageOrUnderage(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPTReceiptDoc receipt, IPaymentTrackerDoc tracker)
        {
            double overage = doc.GetTotalAllowedOverage(receipt, tracker);

            // A positive allowed overage is returned as is, and no underage is computed for that
            // receipt.
            if (SysMath.CompareDoubles(overage, 0) > 0)
            {
                return overage;
            }

            // Calculate underage
            return -System.Math.Max(0, doc.GetTotalReplacementCost(receipts, receipt, tracker) -
                                    System.Math.Max(receipt.ReceiptTotal, doc.GetACVPerItem() * receipt.Qty));
        }

        //default to full payout if we are allowed or if we have receipts and no NRD.  If the action has receipts, we will have an NRD portion of the receipt.
        public static double DefaultRCBPayment(this IPTItemActDoc doc, IPaymentTrackerDoc tracker)
        {
            // Direct replacement actions get no default payment.
            if (doc.IsDirectReplacement)
            {
                return 0;
            }

            // Without a tracker the pay-actual-replacement-cost option counts as off.
            bool payActRepCostChecked = false;

            if (tracker != null)
            {
                payActRepCostChecked = tracker.PayActRepCost;
            }

            double replacementCost = doc.GetReplacementCost();
            double arc = doc.ARC ?? 0;

            // Full ARC is the ceiling when the option is on or receipts exist, provided
            // non-recoverable depreciation is zero. Otherwise ARC is capped by replacement cost:
            // Min for a non-negative cost, Max for a negative (credit) cost. Example: ARC 1100,
            // replacement cost 1000, non-recoverable 50 gives ceiling 1000.
            double maxRCBPayment = (payActRepCostChecked || doc.HasReceipts()) && SysMath.CompareDoubles(doc.NonRecDepreciation, 0) == 0 ? arc :
                SysMath.CompareDoubles(replacementCost, 0) >= 0 ? Math.Min(arc, replacementCost) : Math.Max(arc, replacementCost);

            // For credits, we swap the order we do the comparisons/calcs, and return the negative value instead of the positive value
            if (SysMath.CompareDoubles(maxRCBPayment, 0) < 0)
            {
                // For a negative ceiling the result is never above zero, and only a negative ACV
                // is subtracted.
                return Math.Min(maxRCBPayment - doc.NonRecDepreciation - Math.Min(doc.GetACV(), 0) - doc.RCBPaid, 0);
            }

            // Example: ceiling 1000 − non-recoverable 50 − ACV 750 − paid 0 = 200. Payments
            // already made reduce this toward zero.
            return Math.Max(maxRCBPayment - doc.NonRecDepreciation - Math.Max(doc.GetACV(), 0) - doc.RCBPaid, 0);
        }

        public static bool HasReceipts(this IPTItemActDoc doc)
        {
            return doc.Receipts.Items.Count > 0;
        }

        public static double RCBEstimatedTotal(this IPTItemActDoc doc, IPaymentTrackerDoc ptDoc, IPTItemDoc item, IProjectDoc projectDoc = null)
        {
            // A positive ARC on a non-partial action sets the estimate to zero, whatever the
            // tracker holds.
            if (SysMath.CompareDoubles(doc.ARC ?? 0, 0) > 0 && !doc.IsPartial)
            {
                return 0;
            }

            // Without a tracker, the estimate is recoverable depreciation (see the end of the
            // method). With a tracker, item must be non-null because its coverage IDs are read.
            if (ptDoc != null)
            {
                // Set by GetRemainingRCBenefits while it runs, to bypass the coverage lookups
                // below.
                if (ptDoc.GetRecDepreciationCount > 0)
                {
                    return doc.RecDepreciation;
                }

                var rcbEstimated = doc.RecDepreciation;

                if (SysMath.CompareDoubles(rcbEstimated, 0) == 0)
                {
                    return 0;
                }

                // The tracker's remaining amount for this coverage and subcoverage may be null
                // when it has not been calculated.
                double? rcbEstimatedRemaining = ptDoc.RCBEstimatedRemaining(item.CoverageID, item.SubCoverage);
                int cov = item.CoverageID;
                int sub = item.SubCoverage;

                // When no value exists it is recalculated only if a project was passed. Otherwise
                // it stays null and the estimate below falls back to recoverable depreciation.
                if (rcbEstimatedRemaining == null)
                {
                    if (projectDoc != null)
                    {
                        ptDoc.CalculateAdjustedRCBEstimatedRemaining(projectDoc, cov);
                        rcbEstimatedRemaining = ptDoc.RCBEstimatedRemaining(cov, sub);
                    }
                }
                else if (ptDoc.Deducts.GetByID(cov)?.SubDeductsDoc?.GetByID(sub) is IPTSubDeductDoc subded && (SysMath.CompareDoubles(doc.Quantity, 1) == 0 &&
                    SysMath.CompareDoubles(subded.SingleLimit, 0) > 0 && SysMath.CompareDoubles(doc.GetReplacementCost(), subded.SingleLimit) >= 0))
                {
                    // Example: recoverable 200, cost 1000, limit 900 gives 100. With cost 1200 the
                    // subtraction goes negative and AtLeastZero makes it 0.
                    rcbEstimated = SysMath.AtLeastZero(doc.RecDepreciation - (doc.GetReplacementCost() - subded.SingleLimit));
                }

                // RCB already paid is added back to the coverage remaining before capping.
                // Example: estimate 200, remaining 50, paid 100 gives min(200, 150) = 150.
                double remaining = (rcbEstimatedRemaining ?? rcbEstimated) + doc.RCBPaid;

                return SysMath.AtLeastZero(Math.Min(rcbEstimated, remaining));
            }

            return doc.RecDepreciation;
        }

        public static double GetRCBEstimatedPerItem(this IPTItemActDoc doc, IPaymentTrackerDoc ptDoc, IPTItemDoc item)
        {
            var quantity = doc.Quantity;

            // A zero quantity gives zero instead of dividing by zero.
            return SysMath.CompareDoubles(quantity, 0) == 0 ? 0 : doc.RCBEstimatedTotal(ptDoc, item) / quantity;
        }

        public static string LineNumber(this IPTItemActDoc doc, IPTItemDoc item)
        {
            int lineNum = item.LineNumber;

            // Items without a line number produce an empty string.
            if (lineNum != 0)
            {
                string group = "";
                if (item.Items.Count > 1)
                {
                    group = (doc.Act == "-" ? "a" : "b");
                }

                // The "n0" format uses the current culture's group separator, so 1234 may appear
                // as "1,234".
                var x = lineNum.ToString("n0") + group;

                return x;
            }

            return "";
        }

        public static double GetRCBenefitsTotal(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPaymentTrackerDoc tracker)
        {
            double rcBenefits = 0;

            // Sums per-receipt benefits; an empty receipt collection gives zero.
            foreach (IPTReceiptDoc receipt in receipts.Items)
            {
                rcBenefits += doc.GetRCBenefits(receipts, receipt, tracker);
            }

            return rcBenefits;
        }

        public static double GetRCBenefits(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPTReceiptDoc receipt, IPaymentTrackerDoc tracker)
        {
            // Example: allowed 180, receipt total 150, receipt ACV 120 gives 30; the result is
            // never negative.
            return System.Math.Max(System.Math.Min(doc.GetTotalAllowed(receipts, receipt, tracker), receipt.ReceiptTotal) - doc.GetACV(receipts, receipt), 0);
        }

        public static double GetACV(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPTReceiptDoc receipt)
        {
            // Calculate min replaced qty as - (Math.Min(receipt qty, Act Qty))
            double replaceQty = System.Math.Min(receipt.Qty, doc.Quantity);

            // A zero replaced quantity gives zero, and the first-receipt rounding difference is
            // then not applied.
            if (SysMath.CompareDoubles(replaceQty, 0) == 0)
            {
                return 0;
            }

            double averageACV;
            // averageACV is the per-item ACV rounded to cents, and roundingDiff is non-zero only
            // for the first receipt.
            var roundingDiff = doc.CalculateReceiptACVRoundingDiff(receipts, receipt, out averageACV);

            // Example: ACV 100, quantity 3, average 33.33; a first receipt for 3 gives 99.99 +
            // 0.01 = 100.00.
            return SysMath.Round(averageACV * replaceQty, 2) + roundingDiff;
        }

        public static double GetACVPerItem(this IPTItemActDoc doc)
        {
            double quantity = doc.Quantity;

            // A zero quantity gives zero per-item ACV.
            if (SysMath.CompareDoubles(quantity, 0) == 0)
            {
                return 0;
            }

            return doc.GetACV() / quantity;
        }

        public static double GetACVOfUnpurchasedItems(this IPTItemActDoc doc, IPTReceiptsDoc receipts)
        {
            // With no receipts nothing counts as unpurchased, so the result is zero, not the full
            // ACV.
            if (receipts.Items.Count == 0)
            {
                return 0;
            }

            double extraQty = doc.GetQuantityNotReplaced(receipts);

            // Example: ACV per item 50, quantity 4, receipts for 1 gives 150.
            return SysMath.CompareDoubles(extraQty, 0) <= 0 ? 0 : doc.GetACVPerItem() * extraQty;
        }

        public static double GetQuantityReplaced(this IPTItemActDoc doc, IPTReceiptsDoc receipts)
        {
            double qtyReplaced = 0;

            // Receipt quantities are summed without a cap, so the total can exceed the action
            // quantity.
            foreach (IPTReceiptDoc receipt in receipts.Items)
            {
                qtyReplaced += receipt.Qty;
            }

            return qtyReplaced;
        }

        public static double GetQuantityNotReplaced(this IPTItemActDoc doc, IPTReceiptsDoc receipts)
        {
            double extraQty = doc.Quantity - doc.GetQuantityReplaced(receipts);
            // Over-replacement is floored at zero.
            return System.Math.Max(0, extraQty);
        }

        // The receipt AC may not round out to the action ACV.  This function calculates the needed rounding diff
        // so that we always add up to the act acv
        public static double CalculateReceiptRoundingDiff(this IPTItemActDoc doc)
        {
            var receipt = doc.Receipts.Items.FirstOrDefault();
            // Uses the action's own first receipt and discards the average ACV. No receipts gives
            // zero.
            return receipt == null ? 0 : doc.CalculateReceiptACVRoundingDiff(doc.Receipts, receipt, out _);
        }

        private static double CalculateReceiptACVRoundingDiff(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPTReceiptDoc receipt, out double averageACV)
        {
            // The rounded average is passed back on every call, whether or not this is the first
            // receipt.
            averageACV = SysMath.Round(doc.GetACVPerItem(), 2);
            var roundingDiff = 0.0;

            // Calculate rounding diff for first item so the receipt ACVs add up to the act ACV
            if (receipt.Equals(receipts.Items.FirstOrDefault()))
            {
                // Example: quantity 3 × 33.33 = 99.99 against ACV 100 gives a difference of 0.01.
                var averageRoundedTotal = SysMath.Round(doc.Quantity * averageACV, 2);

                if (SysMath.CompareDoubles(averageRoundedTotal, doc.GetACV()) != 0)
                {
                    roundingDiff = doc.GetACV() - averageRoundedTotal;
                }
            }

            return roundingDiff;
        }

        private static double CalculateReceiptRCBRoundingDiff(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPTReceiptDoc receipt, IPaymentTrackerDoc tracker)
        {
            var roundingDiff = 0.0;

            // Calculate rounding diff for first item to account for rounding diff when adjusting the rcb payment to match the rc
            if (tracker != null && tracker.NewReceiptRCBRoundingCalc && receipt.Equals(receipts.Items.FirstOrDefault()))
            {
                // With the flag on, GetReplacementCostPerItem rounds to cents. Example: cost 100,
                // quantity 3: 33.33 × 3 = 99.99 against an unrounded total of 100.00 gives 0.01.
                var averageRoundedTotal = SysMath.Round(doc.Quantity * doc.GetReplacementCostPerItem(tracker), 2);
                var totalRounded = SysMath.Round(doc.GetReplacementCostPerItemUnrounded() * doc.Quantity, 2);

                if (SysMath.CompareDoubles(averageRoundedTotal, totalRounded) != 0)
                {
                    roundingDiff = totalRounded - averageRoundedTotal;
                }
            }

            return roundingDiff;
        }

        public static double GetTotalAllowedTotal(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPaymentTrackerDoc ptDoc)
        {
            double totalAllowedTotal = 0;

            // Sums the allowed amount of each receipt; no receipts gives zero.
            foreach (IPTReceiptDoc receipt in receipts.Items)
            {
                totalAllowedTotal += doc.GetTotalAllowed(receipts, receipt, ptDoc);
            }

            return totalAllowedTotal;
        }

        public static double GetTotalAllowed(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPTReceiptDoc receipt, IPaymentTrackerDoc ptDoc)
        {
            double receiptACV = doc.GetACV(receipts, receipt);

            // calculate the total cost based on the actual and average cost per item
            double totalRepCost = doc.GetTotalReplacementCost(receipts, receipt, ptDoc);

            // add the overage if it's below the maximum
            double maxOverage = doc.GetTotalAllowedOverage(receipt, ptDoc);

            // repCost vs. overage...
            return System.Math.Max(receiptACV, System.Math.Min(receipt.ReceiptTotal, SysMath.Round(totalRepCost + maxOverage, 2)));
        }

        // When the benefits are outside of coverage, the user entered overage caps the computed overage;
        // otherwise the greater of the two is returned
        public static double GetTotalAllowedOverage(this IPTItemActDoc doc, IPTReceiptDoc receipt, IPaymentTrackerDoc ptDoc)
        {
            if (!receipt.PTBenefitsWithinCoverage)
            {
                // Example: computed 40 and user-entered 25 give 25 here, and 40 in the
                // within-coverage branch below.
                return System.Math.Min(doc.GetMaxOverageWithoutRoundingDiff(receipt, ptDoc), receipt.TotalAllowedOverageUserEntered);
            }
            else
            {
                return System.Math.Max(doc.GetMaxOverageWithoutRoundingDiff(receipt, ptDoc), receipt.TotalAllowedOverageUserEntered);
            }
        }

        public static bool IsOverrideDeferredOptionAvailable(this IPTItemActDoc doc, IPaymentTrackerDoc ptDoc, IPTItemDoc item)
        {
            // Only actions with no receipts that are not direct replacements can offer the
            // override.
            if (doc.Receipts.Items.Count <= 0 && !doc.IsDirectReplacement)
            {
                // Deferred RCB counts as existing when the paid amount is below the estimate, or
                // when the estimate is zero.
                var deferredsExist = SysMath.CompareDoubles(doc.RCBPaid, doc.RCBEstimatedTotal(ptDoc, item)) < 0 ||
                                     SysMath.CompareDoubles(doc.RCBEstimatedTotal(ptDoc, item), 0) == 0;
                // ARC less RCB paid must exceed ACV. Example: ARC 1000, paid 100, ACV 750: 900 >
                // 750 is true.
                var arcgreatedthanRCBpaid = SysMath.CompareDoubles((doc.ARC ?? 0) - doc.RCBPaid, doc.GetACV()) > 0;

                return (deferredsExist || doc.ARCOverridden) && arcgreatedthanRCBpaid;
            }

            return false;
        }

        public static bool IsOverrideDeferredOptionAvailableForGT(this IPTItemActDoc doc)
        {
            // Same ARC test as IsOverrideDeferredOptionAvailable, without the deferred or
            // overridden conditions and without needing a tracker.
            if (doc.Receipts.Items.Count <= 0 && !doc.IsDirectReplacement)
            {
                return SysMath.CompareDoubles((doc.ARC ?? 0) - doc.RCBPaid, doc.GetACV()) > 0;
            }

            return false;
        }

        public static double GetMaxOverageWithoutRoundingDiff(this IPTItemActDoc doc, IPTReceiptDoc receipt,
            IPaymentTrackerDoc ptDoc)
        {
            // Rounded to cents after multiplying by the receipt quantity. The first-receipt
            // rounding difference is not applied here.
            return SysMath.Round(doc.GetOveragePerItem(receipt, ptDoc) * receipt.Qty, 2);
        }

        public static double GetMaxOverage(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPTReceiptDoc receipt,
                                           IPaymentTrackerDoc ptDoc)
        {
            // The first-receipt rounding difference is taken off, and the result is floored at
            // zero and rounded to cents.
            return SysMath.Round(SysMath.AtLeastZero(doc.GetMaxOverageWithoutRoundingDiff(receipt, ptDoc) -
                doc.CalculateReceiptRCBRoundingDiff(receipts, receipt, ptDoc)), 2);
        }

        public static double GetOveragePerItem(this IPTItemActDoc doc, IPTReceiptDoc receipt, IPaymentTrackerDoc ptDoc)
        {
            // Example: receipt average 120 per item against replacement cost 100 per item gives
            // 20; a cheaper receipt gives 0.
            return System.Math.Max(receipt.AverageCostPerItem() - doc.GetReplacementCostPerItem(ptDoc), 0);
        }

        public static double GetTotalReplacementCost(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPTReceiptDoc receipt,
            IPaymentTrackerDoc ptDoc)
        {
            // The receipt quantity is not capped by the action quantity here, unlike in the
            // receipt-level GetACV.
            return receipt.Qty * doc.GetReplacementCostPerItem(ptDoc) + doc.CalculateReceiptRCBRoundingDiff(receipts, receipt, ptDoc);
        }

        public static double GetReplacementCostPerItem(this IPTItemActDoc doc, IPaymentTrackerDoc ptDoc)
        {
            // Rounding to cents happens only when a tracker exists and has
            // NewReceiptRCBRoundingCalc set.
            return ptDoc == null || !ptDoc.NewReceiptRCBRoundingCalc ? doc.GetReplacementCostPerItemUnrounded() :
                    SysMath.Round(doc.GetReplacementCostPerItemUnrounded(), 2);
        }

        public static double GetReplacementCostPerItemUnrounded(this IPTItemActDoc doc)
        {
            var quantity = doc.Quantity;

            // A zero quantity gives zero instead of dividing by zero.
            return SysMath.CompareDoubles(quantity, 0) == 0 ? 0 : doc.GetReplacementCost() / quantity;
        }

        public static double GetActualReplacementCost(this IPTItemActDoc doc,
                                                      IPaymentTrackerDoc tracker, IPTReceiptsDoc receipts)
        {
            // Under NewQtyCalc, ARC is ACV plus the benefits earned on the receipts. Otherwise it
            // is the receipts' allowed totals plus the ACV of unreplaced quantity. Both are
            // rounded to cents.
            if (tracker != null && tracker.NewQtyCalc)
            {
                return SysMath.Round(doc.GetACV() + doc.GetRCBenefitsTotal(receipts, tracker), 2);
            }

            return SysMath.Round(doc.GetTotalAllowedTotal(receipts, tracker) + doc.GetACVOfUnpurchasedItems(receipts), 2);
        }

        public static bool IsPayRCBenefitsOptionAvailable(this IPTItemActDoc doc)
        {
            // Requires ARC to have no value at all; a zero ARC hides the option, unlike
            // PayRCBenefits, which also accepts zero.
            return !doc.ARC.HasValue && doc.Show();
        }

        public static double ModifiedACVForMostExpensiveUpgradeItem(this IPTItemActDoc doc)
        {
            // A non-PWI upgrade item uses the modified replacement cost in place of ACV.
            return doc.MostExpensiveUpgradeItem && !doc.IsPWI ? doc.GetModifiedReplacementCostForMostExpensiveUpgradeItem() : doc.GetACV();
        }
        public static double ModifiedRecDepreciationForMostExpensiveUpgradeItem(this IPTItemActDoc doc)
        {
            // A PWI upgrade item uses the modified replacement cost in place of recoverable
            // depreciation.
            return doc.MostExpensiveUpgradeItem && doc.IsPWI ? doc.GetModifiedReplacementCostForMostExpensiveUpgradeItem() : doc.RecDepreciation;
        }

        public static bool PayRCBenefits(this IPTItemActDoc doc)
        {
            // Fills ARC with the full replacement cost only when ARC is null or zero, and reports
            // whether it did so. An existing ARC is left unchanged.
            if (doc.ARC == null || SysMath.CompareDoubles(doc.ARC.Value, 0) == 0)
            {
                doc.ARC = doc.GetReplacementCost();

                return true;
            }

            return false;
        }

        public static void OverrideDeferredAmount(this IPTItemActDoc doc, double amount, string note, string overrideReason, string overrideReasonOther)
        {
            // The flag and amount are always set, while empty reason and note arguments leave
            // earlier values in place.
            doc.RCBDeferredPaymentOverwritten = true;
            doc.RCBDeferredPaymentOverwrittenAmount = amount;

            if (!string.IsNullOrEmpty(overrideReason))
            {
                doc.RCBDeferredOverrideReason = overrideReason;
            }

            if (!string.IsNullOrEmpty(overrideReasonOther))
            {
                doc.RCBDeferredOverrideReasonOther = overrideReasonOther;
            }

            if (!string.IsNullOrEmpty(note))
            {
                doc.RCBDeferredNote = note;
            }
        }

        public static void ClearOverrideDeferredAmount(this IPTItemActDoc doc)
        {
            // Only the flag and note are cleared. The amount and reasons remain, but
            // GetRCBDeferredPayment ignores the amount once the flag is false.
            doc.RCBDeferredPaymentOverwritten = false;
            doc.RCBDeferredNote = string.Empty;
        }

        public static double SalvageTotal(this IPTItemActDoc doc)
        {
            return doc.SalvageInsured + doc.SalvageOther;
        }

        public static double AdjustedTotal(this IPTItemActDoc doc)
        {
            // Only insured salvage is subtracted. Example: ACV 750 with insured salvage 50 gives
            // 700.
            return doc.GetACV() - doc.SalvageInsured;
        }

        public static double GetDataPiece(this IPTItemActDoc doc, PTDataPiece dp, IPaymentTrackerDoc paymentTracker)
        {
            switch (dp)
            {
                case PTDataPiece.BaseAmount:
                    return doc.BaseAmount;
                case PTDataPiece.BSC:
                    return doc.BSCAmount;
                case PTDataPiece.Addons:
                    return doc.GetAddons();
                case PTDataPiece.SalesTax:
                    return doc.GetSalesTax();
                case PTDataPiece.ReplacementCost:
                    return doc.GetReplacementCost();
                case PTDataPiece.RecoverableDepreciation:
                    return doc.RecDepreciation;
                case PTDataPiece.NonRecoverableDepreciation:
                    return doc.NonRecDepreciation;
                case PTDataPiece.Depreciation:
                    return doc.Depreciation();
                case PTDataPiece.ACV:
                    return doc.GetACV();
                case PTDataPiece.SalvageInsured:
                    return doc.SalvageInsured;
                case PTDataPiece.SalvageOther:
                    return doc.SalvageOther;
                case PTDataPiece.SalvageTotal:
                    return doc.SalvageTotal();
                case PTDataPiece.AdjustedTotal:
                    return doc.AdjustedTotal();
                case PTDataPiece.ARC:
                    return doc.ARC ?? 0;
                case PTDataPiece.EffectiveARC:
                    return doc.GetEffectiveARC();
                case PTDataPiece.RCBEstimatedTotal:
                    // Passing null tracker and item makes the estimate either 0 (positive ARC, not
                    // partial) or recoverable depreciation.
                    return doc.RCBEstimatedTotal(null, null);
                case PTDataPiece.RCBPaid:
                    return doc.RCBPaid;
                case PTDataPiece.RCBPreviouslyPaid:
                    return doc.RCBPreviouslyPaid;
                case PTDataPiece.RCBEstimatedRemaining:
                    return doc.RCBEstimatedRemaining(null, null);
                case PTDataPiece.RCBDeferredPayment:
                    return doc.GetRCBDeferredPayment(paymentTracker);
                case PTDataPiece.RCBCurrentPayment:
                    return doc.RCBCurrentPayment;
                default:
                    // Any data piece not listed above throws.
                    throw new Exception("Unknown data piece");
            }
        }

        public static bool Compare(this IPTItemActDoc doc, IPTItemActDoc peer)
        {
            // Just compare the values that should only be set by the user
            if (doc.GetACV() == peer.GetACV() &&
                doc.NonRecDepreciation == peer.NonRecDepreciation &&
                doc.RecDepreciation == peer.RecDepreciation &&
                doc.SalvageInsured == peer.SalvageInsured &&
                doc.SalvageOther == peer.SalvageOther &&
                doc.ARC == peer.ARC &&
                doc.RCBDeferredPaymentOverwrittenAmount == peer.RCBDeferredPaymentOverwrittenAmount &&
                doc.RCBDeferredNote == peer.RCBDeferredNote &&
                doc.RCBDeferredOverrideReason == peer.RCBDeferredOverrideReason &&
                doc.RCBDeferredOverrideReasonOther == peer.RCBDeferredOverrideReasonOther &&
                doc.RCBPaid == peer.RCBPaid)
            {
                return true;
            }

            return false;
        }

        public static bool IsWholeQuantity(this IPTItemActDoc doc, IPTItemDoc item, IProjectDoc projDoc)
        {
            // Example: 2.0 rounds to 2 and passes the first test; 2.5 fails it. projDoc must be
            // non-null for the unit check.
            var roundQuantity = SysMath.Round(doc.Quantity, 0);

            // A fractional quantity is not whole, and neither is any quantity whose unit is not
            // tagged EA.
            if (SysMath.CompareDoubles(doc.Quantity, roundQuantity) != 0)
            {
                return false;
            }

            if (!projDoc.UnitHasTag(item.Unit, UnitTag.EA))
            {
                return false;
            }

            return true;
        }

        public static bool GetTotalReceiptsTaxPct(IPTReceiptsDoc receipts, out double taxRate)
        {
            // With no receipts, the result is true and the rate is 0.
            taxRate = 0;

            if (receipts.Items.Count != 0)
            {
                taxRate = receipts.Items.First().SalesTaxRate;

                foreach (IPTReceiptDoc receipt in receipts.Items)
                {
                    // Exact comparison. On the first mismatch the result is false, and taxRate
                    // keeps the first receipt's rate.
                    if (receipt.SalesTaxRate != taxRate)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public static bool HasReceiptImages(this IPTItemActDoc doc)
        {
            // Stops at the first receipt that has an image.
            foreach (IPTReceiptDoc receipt in doc.Receipts.Items)
            {
                if (receipt.HasImage)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool ExcessRCPayment(this IPTItemActDoc doc)
        {
            // True when RCB paid exceeds recoverable depreciation, as judged by
            // SysMath.CompareDoubles.
            if (SysMath.CompareDoubles(doc.RCBPaid, doc.RecDepreciation) > 0)
            {
                return true;
            }

            return false;
        }

        public static double GetACVTotal(this IPTItemActDoc doc, IPaymentTrackerDoc ptDoc, IPTReceiptsDoc receipts)
        {
            // Under NewQtyCalc, the receipt ACVs, first-receipt rounding difference included, are
            // summed and capped at the action's ACV.
            if (ptDoc.NewQtyCalc)
            {
                double acv = 0;

                foreach (var receipt in receipts.Items)
                {
                    acv += doc.GetACV(receipts, receipt);
                }

                return SysMath.Round(System.Math.Min(acv, doc.GetACV()), 2);
            }
            var replaced = doc.GetQuantityReplaced(receipts);
            // Otherwise per-item ACV times the replaced quantity, capped at the action quantity.
            // Example: 50 per item, quantity 4, receipts for 6 gives 200.
            return SysMath.Round(doc.GetACVPerItem() * System.Math.Min(replaced, doc.Quantity), 2);
        }

        public static void ConvertTaxDollarsToRate(this IPTItemActDoc doc)
        {
            doc.Receipts.ConvertTaxDollarsToRate();
        }

        public static void CopyTo(this IPTItemActDoc source, IPTItemActDoc dest)
        {
            // Copies identity, money, ARC, RCB, supplement and flag fields. ARC is copied as is,
            // so a null ARC stays null.
            dest.ID = source.ID;
            dest.Act = source.Act;
            dest.Deleted = source.Deleted;
            dest.AddedOnSupplement = source.AddedOnSupplement;
            dest.SupplementNum = source.SupplementNum;
            dest.Order = source.Order;
            dest.OldItemActID = source.OldItemActID;
            dest.LineNumberPre25_2 = source.LineNumberPre25_2;
            // Receipts and history are copied into the destination's existing collections through
            // their own CopyTo.
            source.Receipts.CopyTo(dest.Receipts);
            source.History.CopyTo(dest.History);

            dest.BaseAmount = source.BaseAmount;
            dest.BSCAmount = source.BSCAmount;
            dest.BSCCode = source.BSCCode;
            dest.BaseAddons = source.BaseAddons;
            dest.BaseSalesTax = source.BaseSalesTax;
            dest.AddonsOnBSC = source.AddonsOnBSC;
            dest.SalesTaxOnBSC = source.SalesTaxOnBSC;
            dest.RecDepreciation = source.RecDepreciation;
            dest.NonRecDepreciation = source.NonRecDepreciation;
            dest.SalvageInsured = source.SalvageInsured;
            dest.SalvageOther = source.SalvageOther;
            dest.ARC = source.ARC;
            dest.ARCBase = source.ARCBase;
            dest.ARCTax = source.ARCTax;
            dest.ARCAdjustedBelowACV = source.ARCAdjustedBelowACV;
            dest.ARCOverridden = source.ARCOverridden;
            dest.ARCLocked = source.ARCLocked;
            dest.ARCAtLastPayment= source.ARCAtLastPayment;
            dest.RCBPaid = source.RCBPaid;
            dest.RCBPreviouslyPaid = source.RCBPreviouslyPaid;
            dest.RCBDeferredPaymentOverwritten = source.RCBDeferredPaymentOverwritten;
            dest.RCBDeferredPaymentOverwrittenAmount = source.RCBDeferredPaymentOverwrittenAmount;
            dest.RCBCurrentPayment = source.RCBCurrentPayment;
            dest.RCBDeferredNote = source.RCBDeferredNote;
            dest.RCBDeferredOverrideReason = source.RCBDeferredOverrideReason;
            dest.RCBDeferredOverrideReasonOther = source.RCBDeferredOverrideReasonOther;
            dest.IsPartial = source.IsPartial;
            dest.Quantity = source.Quantity;
            dest.ACVPaid = source.ACVPaid;
            dest.ACVAtLastSupplement = source.ACVAtLastSupplement;
            dest.SalvageAtLastSupplement = source.SalvageAtLastSupplement;
            dest.RCVAtLastSupplement = source.RCVAtLastSupplement;
            dest.NRDAtLastSupplement = source.NRDAtLastSupplement;
            dest.DRAtLastSupplement = source.DRAtLastSupplement;
            dest.QtyAtLastSupplement = source.QtyAtLastSupplement;
            dest.SingleLimitWarned = source.SingleLimitWarned;
            dest.GroupReceiptID = source.GroupReceiptID;
            dest.IsPWI = source.IsPWI;
            dest.IsDirectReplacement = source.IsDirectReplacement;
            dest.Highlight = source.Highlight;
            dest.CovApplyTo = source.CovApplyTo;
            dest.Notes = source.Notes;
            dest.NotesCount = source.NotesCount;
            dest.MostExpensiveUpgradeItem = source.MostExpensiveUpgradeItem;
            dest.ReplacementCostForMostExpensiveUpgradeItem = source.ReplacementCostForMostExpensiveUpgradeItem;
        }

        public static void CopyToThisLevel(this IPTItemActDoc source, IPTItemActDoc dest)
        {
            // Same fields as CopyTo, but receipts and history are not copied.
            dest.ID = source.ID;
            dest.Act = source.Act;
            dest.Deleted = source.Deleted;
            dest.AddedOnSupplement = source.AddedOnSupplement;
            dest.SupplementNum = source.SupplementNum;
            dest.Order = source.Order;
            dest.OldItemActID = source.OldItemActID;
            dest.LineNumberPre25_2 = source.LineNumberPre25_2;

            dest.BaseAmount = source.BaseAmount;
            dest.BSCAmount = source.BSCAmount;
            dest.BSCCode = source.BSCCode;
            dest.BaseAddons = source.BaseAddons;
            dest.BaseSalesTax = source.BaseSalesTax;
            dest.AddonsOnBSC = source.AddonsOnBSC;
            dest.SalesTaxOnBSC = source.SalesTaxOnBSC;
            dest.RecDepreciation = source.RecDepreciation;
            dest.NonRecDepreciation = source.NonRecDepreciation;
            dest.SalvageInsured = source.SalvageInsured;
            dest.SalvageOther = source.SalvageOther;
            // A null ARC becomes 0 in the destination, so IsPayRCBenefitsOptionAvailable there
            // turns false while PayRCBenefits still fills it.
            dest.ARC = source.ARC ?? 0;
            dest.ARCBase = source.ARCBase;
            dest.ARCTax = source.ARCTax;
            dest.ARCAdjustedBelowACV= source.ARCAdjustedBelowACV;
            dest.ARCOverridden = source.ARCOverridden;
            dest.ARCLocked = source.ARCLocked;
            dest.ARCAtLastPayment= source.ARCAtLastPayment;
            dest.RCBPaid = source.RCBPaid;
            dest.RCBPreviouslyPaid = source.RCBPreviouslyPaid;
            dest.RCBDeferredPaymentOverwritten = source.RCBDeferredPaymentOverwritten;
            dest.RCBDeferredPaymentOverwrittenAmount = source.RCBDeferredPaymentOverwrittenAmount;
            dest.RCBCurrentPayment = source.RCBCurrentPayment;
            dest.RCBDeferredNote = source.RCBDeferredNote;
            dest.RCBDeferredOverrideReason = source.RCBDeferredOverrideReason;
            dest.RCBDeferredOverrideReasonOther = source.RCBDeferredOverrideReasonOther;
            dest.IsPartial = source.IsPartial;
            dest.Quantity = source.Quantity;
            dest.ACVPaid = source.ACVPaid;
            dest.ACVAtLastSupplement = source.ACVAtLastSupplement;
            dest.SalvageAtLastSupplement = source.SalvageAtLastSupplement;
            dest.RCVAtLastSupplement = source.RCVAtLastSupplement;
            dest.NRDAtLastSupplement = source.NRDAtLastSupplement;
            dest.DRAtLastSupplement = source.DRAtLastSupplement;
            dest.QtyAtLastSupplement = source.QtyAtLastSupplement;
            dest.SingleLimitWarned = source.SingleLimitWarned;
            dest.GroupReceiptID = source.GroupReceiptID;
            dest.IsPWI = source.IsPWI;
            dest.IsDirectReplacement = source.IsDirectReplacement;
            dest.Highlight = source.Highlight;
            dest.CovApplyTo = source.CovApplyTo;
            dest.Notes = source.Notes;
            dest.NotesCount = source.NotesCount;
            dest.MostExpensiveUpgradeItem = source.MostExpensiveUpgradeItem;
            dest.ReplacementCostForMostExpensiveUpgradeItem = source.ReplacementCostForMostExpensiveUpgradeItem;
        }
        public static double GetTotalReceiptsBase(IPTReceiptsDoc receipts)
        {
            // Sums receipt subtotals; an empty collection gives 0.
            return receipts.Items.Sum(receipt => receipt.SubTotal);
        }
        public static double GetTotalReceiptsTotal(IPTReceiptsDoc receipts)
        {
            // Sums receipt totals; an empty collection gives 0.
            return receipts.Items.Sum(receipt => receipt.ReceiptTotal);
        }
    }
}
