/*
 * Receipt helpers for paid status, average cost, turning a stored tax dollar amount into a
 * percentage rate, and field copying. ConvertTaxDollarsToRate writes ReceiptTotal and SalesTaxRate
 * from SubTotal and SalesTaxDeprecated. CopyTo carries both SalesTaxDeprecated and SalesTaxRate,
 * so a copied receipt keeps whichever form it has.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Calculations;
    using Jalterel.Core.Project.ProjDoc;

    public static class PTReceiptDocExtensions
    {
        /// <summary>
        /// Any PaidByCheck value other than NotPaid counts as paid.
        /// </summary>
        public static bool IsPaid(this IPTReceiptDoc doc)
        {
            return doc.PaidByCheck != PaidByCheckType.NotPaid;
        }

        public static double AverageCostPerItem(this IPTReceiptDoc doc)
        {
            var qty = doc.Qty;
            // Zero quantity returns 0 instead of dividing; otherwise a total of 215 over a
            // quantity of 2 gives 107.5.
            if (qty == 0)
            {
                return 0;
            }
            return doc.ReceiptTotal / qty;
        }

        /// <summary>
        /// Rebuilds ReceiptTotal as SubTotal plus the deprecated tax dollars and stores the tax as
        /// a percent rounded to 3 places. Example: 200 and 15 give 215 and 7.5. A zero SubTotal
        /// gives a rate of 0.
        /// </summary>
        public static void ConvertTaxDollarsToRate(this IPTReceiptDoc doc)
        {
            var subTotalTmp = doc.SubTotal;
            var taxTmp = doc.SalesTaxDeprecated;

            var receiptTotalTmp = subTotalTmp + taxTmp;
            doc.ReceiptTotal = receiptTotalTmp;

            // Only the rate is rounded; ReceiptTotal keeps the exact sum.
            var taxRateTmp = subTotalTmp == 0 ? 0 : SysMath.Round((taxTmp / subTotalTmp) * 100, 3);
            doc.SalesTaxRate = taxRateTmp;
        }

        #region Copy

        /// <summary>
        /// Overwrites each of dest's receipt values with source's, one field at a time.
        /// </summary>
        public static void CopyTo(this IPTReceiptDoc source, IPTReceiptDoc dest)
        {
            dest.Qty = source.Qty;
            dest.Date = source.Date;
            dest.Desc = source.Desc;
            dest.SubTotal = source.SubTotal;
            dest.SalesTaxDeprecated = source.SalesTaxDeprecated;
            dest.SalesTaxRate = source.SalesTaxRate;
            dest.ReceiptTotal = source.ReceiptTotal;
            dest.PTBenefitsWithinCoverage = source.PTBenefitsWithinCoverage;
            dest.TotalAllowedOverageUserEntered = source.TotalAllowedOverageUserEntered;
            dest.Note = source.Note;
            dest.PaidByCheck = source.PaidByCheck;
            dest.HasImage = source.HasImage;
            dest.ImageID = source.ImageID;
            dest.RCBDeferredOverrideReason = source.RCBDeferredOverrideReason;
            dest.RCBDeferredOverrideReasonOther = source.RCBDeferredOverrideReasonOther;
        }

        #endregion
    }
}
