/*
 * Replaces the destination's report history entries with copies of the source's. Because the
 * destination is cleared first, an empty source leaves its history empty.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ReportsHistoryDocExtensions
    {
        public static void CopyTo(this IReportsHistoryDoc source, IReportsHistoryDoc dest)
        {
            dest.Items.Clear();
            foreach (IReportsHistoryEntryDoc item in source.Items)
            {
                IReportsHistoryEntryDoc newItem = dest.CreateItem();
                item.CopyTo(newItem);
                dest.Items.Add(newItem);
            }
        }
    }
}
