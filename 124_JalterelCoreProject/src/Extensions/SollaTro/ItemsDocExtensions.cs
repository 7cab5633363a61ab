/*
 * Replaces the destination item list with copies of the source items, in order. The list is
 * cleared first, and each item is filled by ItemDocExtensions.CopyTo.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ItemsDocExtensions
    {
        public static void CopyTo(this IItemsDoc source, IItemsDoc dest)
        {
            dest.Items.Clear();

            foreach (IItemDoc item in source.Items)
            {
                IItemDoc newItem = dest.CreateItem();
                item.CopyTo(newItem);
                dest.Items.Add(newItem);
            }
        }
    }
}
