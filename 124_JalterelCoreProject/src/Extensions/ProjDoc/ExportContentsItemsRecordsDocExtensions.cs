/*
 * Replaces dest's records. Dest is cleared, then for each source record dest creates an item,
 * fills it via the record CopyTo and appends it in source order.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class ExportContentsItemsRecordsDocExtensions
    {
        public static void CopyTo(this IExportContentsItemsRecordsDoc source, IExportContentsItemsRecordsDoc dest)
        {
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var itemDoc = dest.CreateItem();
                item.CopyTo(itemDoc);
                dest.Items.Add(itemDoc);
            }
        }
    }
}
