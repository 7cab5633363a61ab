/*
 * Rebuilds the receipts history: the destination's entries are cleared, then each source entry is
 * copied into a new item from CreateItem and appended in source order.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ReceiptsHistoryDocExtensions
    {
        public static void CopyTo(this IReceiptsHistoryDoc source, IReceiptsHistoryDoc dest)
        {
            dest.Items.Clear();
            foreach (IReceiptsHistoryEntryDoc item in source.Items)
            {
                IReceiptsHistoryEntryDoc newItem = dest.CreateItem();
                item.CopyTo(newItem);
                dest.Items.Add(newItem);
            }
        }
    }
}
