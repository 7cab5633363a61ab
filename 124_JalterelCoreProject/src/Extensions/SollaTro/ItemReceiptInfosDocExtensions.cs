/*
 * Copies an item's receipt info list. The two previous price and quantity values are assigned
 * first; then the list is cleared and each source entry is copied into a fresh item in order.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ItemReceiptInfosDocExtensions
    {
        public static void CopyTo(this IItemReceiptInfosDoc source, IItemReceiptInfosDoc dest)
        {
            dest.PreviousPuchasePrice = source.PreviousPuchasePrice;
            dest.PreviousQuantityReplaced = source.PreviousQuantityReplaced;

            dest.Items.Clear();
            foreach (IItemReceiptInfoDoc item in source.Items)
            {
                IItemReceiptInfoDoc newItem = dest.CreateItem();
                item.CopyTo(newItem);
                dest.Items.Add(newItem);
            }
        }
    }
}
