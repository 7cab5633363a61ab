/*
 * Adds up the extended prices of every item in a group and in all its nested subgroups, recursing
 * depth-first.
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
            // The current UI culture's currency decimal digits, such as 2, are passed to each
            // item's price calculation.
            int numberOfDecimalPlacesForCurrency = CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalDigits;
            double localExtendedTotal = 0.00;

            foreach (ITransferItemDoc transferItem in itemsGroup.ItemsList)
            {
                localExtendedTotal +=
                    transferItem.GetExtendedPrice(transferItem.Act, transferItem.Qty,
                                                  numberOfDecimalPlacesForCurrency);
            }
            
            foreach (var childGroup in itemsGroup.SubGroups)
            {
                localExtendedTotal += Visit(childGroup);
            }

            return localExtendedTotal;
        }
    }
}
