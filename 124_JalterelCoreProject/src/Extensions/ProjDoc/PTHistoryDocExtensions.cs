/*
 * Rebuilds a destination history document's item list as item-by-item copies of the source's
 * items, keeping source order.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTHistoryDocExtensions
    {
        public static void CopyTo(this IPTHistoryDoc source, IPTHistoryDoc dest)
        {
            // Clearing first means none of dest's old items survive.
            dest.Items.Clear();

            foreach (var sItem in source.Items)
            {
                var dItem = dest.CreateItem();
                sItem.CopyTo(dItem);
                dest.Items.Add(dItem);
            }
        }
    }
}
