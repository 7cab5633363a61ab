/*
 * Applies a fractional discount to the unit price of every activity of one transfer item.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.VendorExchange
{
    public class DiscountableTransferItem : IDiscountable
    {
        private TransferItemDoc TransferItem { get; }

        public DiscountableTransferItem(TransferItemDoc transferItem)
        {
            TransferItem = transferItem;
        }

        public void ApplyDiscount(double discountDecimal)
        {
            foreach (TransferItemActivityDoc transferItemActivityDoc in TransferItem.ItemActivities)
            {
                // discountDecimal is a fraction: with 0.1, a price of 19.99 becomes 17.991 and is
                // rounded to 17.99. Each changed activity is then flagged as having a modified
                // unit price.
                var discountedUnitPrice = SysMath.Round((1 - discountDecimal) * TransferItem.GetUnitPrice(transferItemActivityDoc.Act, 2), 2);
                transferItemActivityDoc.SetUnitPrice(discountedUnitPrice, TransferItem.Homeowner, 2);
                transferItemActivityDoc.UnitPriceModified = true;
            }
        }
    }
}
