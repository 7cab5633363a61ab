/*
 * Replaces the destination history's entries with copies of the source's. The destination list is
 * cleared first, then each source entry is copied into a fresh item from dest.CreateItem and
 * appended in order.
 */
using System.Collections.Generic;
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class AdditionalInfoHistoryDocExtensions
    {
        public static void CopyTo(this IAdditionalInfoHistoryDoc source, IAdditionalInfoHistoryDoc dest)
        {
            dest.Items.Clear();

            foreach (IAdditionalInfoHistoryEntryDoc item in source.Items)
            {
                IAdditionalInfoHistoryEntryDoc newItem = dest.CreateItem();
                 item.CopyTo(newItem);
                 dest.Items.Add(newItem);
            }
        }
    }
}
