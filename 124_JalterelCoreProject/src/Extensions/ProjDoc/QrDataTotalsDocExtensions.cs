/*
 * Copies a totals list into new destination items, and finds or updates the entry for a result
 * type by matching item ID against it.
 */
using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;


    public static class QrDataTotalsDocExtensions
    {
        public static void CopyTo(this IQrDataTotalsDoc source, IQrDataTotalsDoc dest)
        {
            dest.Items.Clear();
            foreach (var t in source.Items)
            {
                var item = dest.CreateItem();
                t.CopyTo(item);
                dest.Items.Add(item);
            }
        }

        public static bool GetTotalData(this IQrDataTotalsDoc self, QRDataResultType type, out IQrDataTotalDoc doc)
        {
            doc = self.Items.FirstOrDefault(x => x.ID == type);
            return doc != null;
        }

        public static bool UpdateTotalData(this IQrDataTotalsDoc self, QRDataResultType type, int reason)
        {
            // The reason test is part of the filter, so true means a value actually changed. If
            // the first entry for the type already has this reason but a later one with the same
            // type differs, the later one is updated.
            var doc = self.Items.FirstOrDefault(x => x.ID == type && x.Reason != reason);

            if (doc != null)
            {
                doc.Reason = reason;
                return true;
            }
            return false;
        }
    }
}
