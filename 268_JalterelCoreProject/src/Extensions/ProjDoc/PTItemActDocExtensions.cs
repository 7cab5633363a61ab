using System;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTItemActDocExtensions
    {
        /// <summary>
        /// Actual cash value of the whole line: replacement cost less both kinds of depreciation.
        /// </summary>
        public static double GetACV(this IPTItemActDoc doc)
        {
            return doc.GetReplacementCost() - doc.Depreciation();
        }

        public static double GetReplacementCost(this IPTItemActDoc doc)
        {
            // Replacement cost sums base, BSC, both add-on parts and both sales-tax parts.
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
        /// Returns an empty string for line number zero. When the item has more than one activity,
        /// a suffix tells them apart: "a" for act "-", "b" for any other act.
        /// </summary>
        public static string LineNumber(this IPTItemActDoc doc, IPTItemDoc item)
        {
            var num = item.LineNumber;
            if (num == 0) return "";
            var strLineID = "";
            if (item.Items.Count > 1) strLineID = doc.Act == "-" ? "a" : "b";
            // Example: line 1234 with two activities and act "-" gives "1,234a".
            return num.ToString("n0") + strLineID;
        }

        public static double GetRCBenefitsTotal(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPaymentTrackerDoc tracker)
        {
            var amount = 0.0;

            foreach (var receipt in receipts.Items)
            {
                amount += doc.GetRCBenefits(receipts, receipt, tracker);
            }

            return amount;
        }

        /// <summary>
        /// Benefit for one receipt is the allowed amount, capped at the receipt total, less this
        /// receipt's share of ACV, and never below zero.
        /// </summary>
        public static double GetRCBenefits(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPTReceiptDoc receipt, IPaymentTrackerDoc tracker)
        {
            return Math.Max(Math.Min(doc.GetTotalAllowed(receipts, receipt, tracker), receipt.ReceiptTotal) 
                            - doc.GetACV(receipts, receipt), 0.0);
        }

        /// <summary>
        /// ACV share for one receipt uses the lesser of receipt and line quantity. The whole-line
        /// rounding remainder goes only to the first receipt, so the receipts add up to the line
        /// ACV.
        /// </summary>
        public static double GetACV(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPTReceiptDoc receipt)
        {
            var qty = Math.Min(receipt.Qty, doc.Quantity);
            if (SysMath.CompareDoubles(qty,0) == 0) return 0;

            double averageACV;
            var totalACVDiff = doc.CalculateReceiptACVRoundingDiff(receipts, receipt, out averageACV);

            // Example: ACV 10.00 over 3 units gives 3.33 each; 3 x 3.33 = 9.99, so the first
            // receipt gets the extra 0.01.
            return (SysMath.Round(averageACV * qty,2) + totalACVDiff);
        }

        /// <summary>
        /// Get the ACV per single item.
        /// </summary>
        /// <param name="doc">PTItemsActDoc.</param>
        /// <returns>ACV per quantity.</returns>
        public static double GetACVPerItem(this IPTItemActDoc doc)
        {
            var qty = doc.Quantity;
            if (SysMath.CompareDoubles(qty,0) == 0) return 0;
            return doc.GetACV() / qty;
        }

        /// <summary>
        /// Get the ACV of Unpurchased Items.
        /// </summary>
        /// <param name="doc">PTItemsActDoc.</param>
        /// <param name="receipts">List of receipts.</param>
        /// <returns>ACV of unpurchased items.</returns>
        public static double GetACVOfUnpurchasedItems(this IPTItemActDoc doc, IPTReceiptsDoc receipts)
        {
            // With no receipts this returns 0 even when nothing has been bought yet.
            if (receipts.Items.Count == 0) return 0; // If there are no purchases, no ACV will be available.
            var qtyNotReplaced = doc.GetQuantityNotReplaced(receipts);
            // Over-purchase leaves a non-positive remainder, which yields no ACV.
            if (SysMath.CompareDoubles(qtyNotReplaced,0) <= 0) return 0;
            return doc.GetACVPerItem() * qtyNotReplaced;
        }

        /// <summary>
        /// Get the total quantity of replaced items.
        /// </summary>
        /// <param name="doc">PTItemsActDoc.</param>
        /// <param name="receipts">List of receipts.</param>
        /// <returns>Quantity replaced.</returns>
        public static double GetQuantityReplaced(this IPTItemActDoc doc, IPTReceiptsDoc receipts)
        {
            var qtyPurchased = 0.0;
            foreach (var receipt in receipts.Items)
            {
                qtyPurchased += receipt.Qty;
            }
            return qtyPurchased;
        }

        /// <summary>
        /// Get the total quantity of items that have not been replaced.
        /// </summary>
        /// <param name="doc">PTItemsActDoc.</param>
        /// <param name="receipts">List of receipts.</param>
        /// <returns>Quantity Not Replaced.</returns>
        public static double GetQuantityNotReplaced(this IPTItemActDoc doc, IPTReceiptsDoc receipts)
        {
            var qtyNotPurchased = doc.Quantity - doc.GetQuantityReplaced(receipts);
            // Clamped at zero so buying more than the line quantity does not give a negative
            // count.
            return Math.Max(0, qtyNotPurchased);
        }

        /// <summary>
        /// Only the first receipt in the list carries a nonzero difference, so a per-receipt sum
        /// counts the remainder once. Receipt order decides which one that is.
        /// </summary>
        private static double CalculateReceiptACVRoundingDiff(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPTReceiptDoc receipt, out double averageACV)
        {
            averageACV = SysMath.Round(doc.GetACVPerItem(), 2);
            var receiptACVRoundingDiff = 0.0;

            var firstReceipt = receipt.Equals(receipts.Items.FirstOrDefault());
            if (firstReceipt)
            {
                var totalAveACV = SysMath.Round(doc.Quantity * averageACV, 2);
                if (SysMath.CompareDoubles(totalAveACV, doc.GetACV()) != 0)
                {
                    receiptACVRoundingDiff = doc.GetACV() - totalAveACV;
                }
            }

            return receiptACVRoundingDiff;
        }

        /// <summary>
        /// Applies only under the new rounding flag. It puts on the first receipt the gap between
        /// the rounded per-item cost times quantity and the rounded unrounded total.
        /// </summary>
        private static double CalculateReceiptRCBRoundingDiff(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPTReceiptDoc receipt, IPaymentTrackerDoc tracker)
        {
            var receiptRCBRoundingDiff = 0.0;
            if (tracker.NewReceiptRCBRoundingCalc && receipt.Equals(receipts.Items.FirstOrDefault()))
            {
                var totalReceiptRCB = SysMath.Round(doc.Quantity * doc.GetReplacementCostPerItem(tracker), 2);
                var totalItemActRCB = SysMath.Round(doc.GetReplacementCostPerItemUnrounded() * doc.Quantity, 2);

                if (SysMath.CompareDoubles(totalReceiptRCB, totalItemActRCB) != 0)
                {
                    receiptRCBRoundingDiff = totalItemActRCB - totalReceiptRCB;
                }
            }

            return receiptRCBRoundingDiff;
        }

        /// <summary>
        /// Gets the sum of the TotalAllowed for all receipts for a given iteam.
        /// </summary>
        /// <param name="doc">The item to sum on.</param>
        /// <param name="receipts">The receipts that relate to this item.</param>
        /// <param name="ptDoc">Needed for replacement cost promise calc.</param>
        /// <returns>Sum of total allowed for each receipt for this activty line item.</returns>
        public static double GetTotalAllowedTotal(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPaymentTrackerDoc ptDoc)
        {
            var amount = 0.0;

            foreach (var receipt in receipts.Items)
            {
                amount += doc.GetTotalAllowed(receipts, receipt, ptDoc);
            }

            return amount;
        }

        /// <summary>
        /// Allowed is never below this receipt's ACV share. It is otherwise limited by the receipt
        /// total and by replacement cost plus overage, rounded to cents.
        /// </summary>
        public static double GetTotalAllowed(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPTReceiptDoc receipt, IPaymentTrackerDoc ptDoc)
        {
            var totalACV = doc.GetACV(receipts, receipt);
            var rpPromise = doc.GetTotalReplacementCost(receipts, receipt, ptDoc);
            var overage = doc.GetTotalAllowedOverage(receipt, ptDoc);

            var allowedWithCalc = Math.Max(totalACV, Math.Min(receipt.ReceiptTotal, SysMath.Round(rpPromise + overage, 2)));
            return allowedWithCalc;
        }

        /// <summary>
        /// Gets the usable total allowed overage.</summary>
        /// <remarks>Will return the greater of the two total allowed overages if the benefits are within coverage. 
        /// Otherwise, the lesser of the total allowed overages will be returned.</remarks>
        /// <param name="doc">this document.</param>
        /// <param name="receipt">The receipt doc</param>
        /// <param name="ptDoc">The payment tracker doc</param>
        public static double GetTotalAllowedOverage(this IPTItemActDoc doc, IPTReceiptDoc receipt, IPaymentTrackerDoc ptDoc)
        {
            return receipt.PTBenefitsWithinCoverage ? 
                Math.Max(doc.GetMaxOverageWithoutRoundingDiff(receipt, ptDoc), receipt.TotalAllowedOverageUserEntered) :
                Math.Min(doc.GetMaxOverageWithoutRoundingDiff(receipt, ptDoc), receipt.TotalAllowedOverageUserEntered);
        }

        public static double GetMaxOverageWithoutRoundingDiff(this IPTItemActDoc doc, IPTReceiptDoc receipt, IPaymentTrackerDoc ptDoc)
        {
            var rawValue = doc.GetOveragePerItem(receipt, ptDoc) * receipt.Qty;
            var allowedWithoutCalcs = SysMath.Round(rawValue, 2);
            return allowedWithoutCalcs;
        }

        /// <summary>
        /// Overage is the amount the receipt's average unit price exceeds the per-item replacement
        /// cost, floored at zero.
        /// </summary>
        public static double GetOveragePerItem(this IPTItemActDoc doc, IPTReceiptDoc receipt, IPaymentTrackerDoc ptDoc)
        {
            var replacementCost = doc.GetReplacementCostPerItem(ptDoc);
            return Math.Max(receipt.AverageCostPerItem() - replacementCost,0);
        }

        public static double GetTotalReplacementCost(this IPTItemActDoc doc, IPTReceiptsDoc receipts, IPTReceiptDoc receipt, IPaymentTrackerDoc ptDoc)
        {
            // The rounding difference is nonzero only for the first receipt.
            return receipt.Qty * doc.GetReplacementCostPerItem(ptDoc) + doc.CalculateReceiptRCBRoundingDiff(receipts, receipt, ptDoc);
        }

        /// <summary>
        /// Gets the Replacement Cost Per Item.
        /// </summary>
        /// <param name="doc">The item activity doc.</param>
        /// <param name="ptDoc">The Payment Tracker doc.</param>
        /// <returns>The replacement cost per item.</returns>
        public static double GetReplacementCostPerItem(this IPTItemActDoc doc, IPaymentTrackerDoc ptDoc)
        {
            // Without the new flag the unrounded cost is used, and the per-receipt rounding
            // difference is zero.
            if(!ptDoc.NewReceiptRCBRoundingCalc)
                return doc.GetReplacementCostPerItemUnrounded();

            return SysMath.Round(doc.GetReplacementCostPerItemUnrounded(), 2);
        }

        public static double GetReplacementCostPerItemUnrounded(this IPTItemActDoc doc)
        {
            var qty = doc.Quantity;
            // Zero quantity yields zero rather than dividing by zero.
            return SysMath.CompareDoubles(qty,0) == 0 ? 0 : doc.GetReplacementCost() / qty;
        }

        public static void ConvertTaxDollarsToRate(this IPTItemActDoc doc)
        {
            doc.Receipts.ConvertTaxDollarsToRate();
        }
    }
}
