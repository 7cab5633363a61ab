using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTReceiptDocExtensions
    {
        /// <summary>
        /// Gets the average cost of a single item.
        /// </summary>
        /// <param name="doc">PTReceiptsDoc.</param>
        /// <returns>The average cost of a single item.</returns>
        public static double AverageCostPerItem(this IPTReceiptDoc doc)
        {
            var qty = doc.Qty;
            // Zero quantity returns 0 and avoids the division.
            if (qty == 0.0) return 0;
            return doc.ReceiptTotal / qty;
        }

        /// <summary>
        /// Overwrites ReceiptTotal with subtotal plus tax dollars, then stores the rate as a
        /// percent to three decimals. Example: 7.50 on 100 gives 7.5. A zero subtotal gives a
        /// rate of 0.
        /// </summary>
        public static void ConvertTaxDollarsToRate(this IPTReceiptDoc doc)
        {
            var subTotal = doc.SubTotal;
            var salesTaxDollars = doc.SalesTaxDeprecated;
            var newTotal = subTotal + salesTaxDollars;
            doc.ReceiptTotal = newTotal;
            var newRate = subTotal == 0 ? 0 : SysMath.Round((salesTaxDollars / subTotal) * 100, 3);
            doc.SalesTaxRate = newRate;
        }
    }
}
