/*
 * Sums the extended prices of every item in a group and, recursively, in all its subgroups. Each
 * item is priced using the currency decimal digits of the current UI culture.
 */
using System.Globalization;
using Jalterel.Core.Project.Busi.Transfer;

namespace Shared.Data.Visitor
{
    public class TotalGroupPriceVisitor
    {
        public TotalGroupPriceVisitor()
        {
        }

        public double Visit(ItemsGroup itemsGroup)
        {
            int CurrencyDecimalDigits = CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalDigits;

            double sumPrice = 0.0;
            foreach (ITransferItemDoc item in itemsGroup.ItemsList)
            {
                sumPrice += item.GetExtendedPrice(item.Act, item.Qty, CurrencyDecimalDigits);
            }

            // Each subgroup adds its own total, so every item in the tree is counted once.
            foreach (ItemsGroup subGroup in itemsGroup.SubGroups)
            {
                sumPrice += Visit(subGroup);
            }

            return sumPrice;
        }
    }
}
