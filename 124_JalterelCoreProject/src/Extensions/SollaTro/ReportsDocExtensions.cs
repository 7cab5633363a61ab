/*
 * Copies a reports document. Its Data value is assigned, then the file info list is cleared and
 * refilled with a copy of each source entry in order.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ReportsDocExtensions
    {
        public static void CopyTo(this IReportsDoc source, IReportsDoc dest)
        {
            dest.Data = source.Data;
            dest.Items.Clear();

            foreach (IReportFileInfoDoc item in source.Items)
            {
                var newItem = dest.CreateItem();

                item.CopyTo(newItem);

                dest.Items.Add(newItem);
            }
        }
    }
}
