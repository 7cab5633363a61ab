/*
 * Aggregates over a receipt collection: sums of quantity and total, the tax rate shared by all
 * receipts, conversion of every receipt's tax dollars to a rate, and copying into another
 * collection.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using System.Linq;

    using Jalterel.Core.Project.ProjDoc;

    public static class PTReceiptsDocExtensions
    {
        #region Get Quantities

        public static double GetTotalQuantity(this IPTReceiptsDoc source)
        {
            // An empty collection sums to 0 here and in GetTotalReceiptsTotal.
            return source.Items.Sum(recDoc => recDoc.Qty);
        }

        #endregion

        #region Get Totals

        public static double GetTotalReceiptsTotal(this IPTReceiptsDoc source)
        {
            return source.Items.Sum(recDoc => recDoc.ReceiptTotal);
        }

        /// <summary>
        /// The tax rate the receipts share; false when a receipt's rate differs from the first one's.
        /// No receipts give true with a rate of zero.
        /// </summary>
        public static bool GetTotalReceiptsTaxPct(this IPTReceiptsDoc source, out double taxRate)
        {
            taxRate = 0;
            var first = source.Items.FirstOrDefault();
            if (first == null)
            {
                return true;
            }

            taxRate = first.SalesTaxRate;
            // The out parameter is copied to a local because a lambda cannot capture an out
            // parameter. Rates must match exactly, so 7.5 and 7.500001 differ.
            double rate = taxRate;
            return source.Items.All(recDoc => recDoc.SalesTaxRate == rate);
        }

        #endregion

        #region Tax

        public static void ConvertTaxDollarsToRate(this IPTReceiptsDoc doc)
        {
            foreach (var item in doc.Items)
            {
                item.ConvertTaxDollarsToRate();
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// dest is cleared first and refilled with new receipts from dest.CreateItem, so copying a
        /// collection onto itself leaves it empty.
        /// </summary>
        public static void CopyTo(this IPTReceiptsDoc source, IPTReceiptsDoc dest)
        {
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var newDoc = dest.CreateItem();
                item.CopyTo(newDoc);
                dest.Items.Add(newDoc);
            }
        }

        #endregion
    }
}
