/*
 * Copies a mapped room together with its items, and adds items keyed by their CurrentID and
 * OriginalID pair. Add removes the first item with the same pair before inserting the new one, so
 * it acts as replace-or-insert and does not merge fields.
 */
using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class QrDataMappedRoomDocExtensions
    {
        public static void CopyTo(this IQrDataMappedRoomDoc source, IQrDataMappedRoomDoc dest)
        {
            dest.CurrentID = source.CurrentID;
            dest.OriginalID = source.OriginalID;
            dest.Type = source.Type;
            // Items are rebuilt through dest.CreateItem and filled by the item CopyTo, so dest
            // gets its own item objects.
            dest.Items.Clear();
            foreach (var t in source.Items)
            {
                var item = dest.CreateItem();
                t.CopyTo(item);
                dest.Items.Add(item);
            }
        }

        public static IQrDataMappedItemDoc GetMappedItem(this IQrDataMappedRoomDoc self, IQrDataMappedItemDoc mappedItemDoc)
        {
            return self.Items.FirstOrDefault(x => x.CurrentID == mappedItemDoc.CurrentID && x.OriginalID == mappedItemDoc.OriginalID);
        }

        public static void Add(this IQrDataMappedRoomDoc self, IQrDataMappedItemDoc mappedItemDoc)
        {
            var doc = self.GetMappedItem(mappedItemDoc);
            if (doc != null)
            {
                self.Items.Remove(doc);
            }
            self.Items.Add(mappedItemDoc);
        }
    }
}
