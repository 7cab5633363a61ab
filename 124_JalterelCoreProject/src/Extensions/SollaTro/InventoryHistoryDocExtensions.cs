/*
 * Copies an inventory history. The LastItemNumber counter is carried over, then the entry list is
 * cleared and refilled with a copy of each source entry in order.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class InventoryHistoryDocExtensions
    {
        public static void CopyTo(this IInventoryHistoryDoc source, IInventoryHistoryDoc dest)
        {
            dest.LastItemNumber = source.LastItemNumber;

            dest.Items.Clear();
            foreach (IInventoryHistoryEntryDoc item in source.Items)
            {
                IInventoryHistoryEntryDoc newItem = dest.CreateItem();
                 item.CopyTo(newItem);
                 dest.Items.Add(newItem);
            }
        }
    }
}
