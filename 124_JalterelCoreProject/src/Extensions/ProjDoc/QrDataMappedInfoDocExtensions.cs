/*
 * Copies a mapped-info document and finds or replaces its room entries. Every lookup is a linear
 * scan of Items that returns the first match or null. Add calls GetMappedRoom to find an entry
 * with the same CurrentID and OriginalID pair and removes it before inserting, so rooms added only
 * through Add stay unique per pair.
 */
using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class QrDataMappedInfoDocExtensions
    {
        public static void CopyTo(this IQrDataMappedInfoDoc source, IQrDataMappedInfoDoc dest)
        {
            dest.FullComparison = source.FullComparison;

            // Clearing first means the copy replaces dest's rooms rather than appending to them.
            dest.Items.Clear();
            foreach (var t in source.Items)
            {
                var item = dest.CreateItem();
                t.CopyTo(item);
                dest.Items.Add(item);
            }
        }

        public static IQrDataMappedRoomDoc GetMappedRoom(this IQrDataMappedInfoDoc self, IQrDataMappedRoomDoc mappedRoomDoc)
        {
            // Both IDs must match; an entry with only one equal ID is not found.
            return self.Items.FirstOrDefault(x => x.CurrentID == mappedRoomDoc.CurrentID && x.OriginalID == mappedRoomDoc.OriginalID);
        }

        public static bool GetRoomByID(this IQrDataMappedInfoDoc self, int id, out IQrDataMappedRoomDoc mappedRoomDoc)
        {
            mappedRoomDoc = self.Items.FirstOrDefault(x => x.CurrentID == id);
            return mappedRoomDoc != null;
        }

        public static bool GetRoomByValue(this IQrDataMappedInfoDoc self, int orgId, out IQrDataMappedRoomDoc mappedRoomDoc)
        {
            mappedRoomDoc = self.Items.FirstOrDefault(x => x.OriginalID == orgId);
            return mappedRoomDoc != null;
        }

        public static bool GetNoneMappedType(this IQrDataMappedInfoDoc self, out IQrDataMappedRoomDoc mappedRoomDoc)
        {
            mappedRoomDoc = self.Items.FirstOrDefault(x => x.Type == QRMappedType.None);
            return mappedRoomDoc != null;
        }

        public static void Add(this IQrDataMappedInfoDoc self, IQrDataMappedRoomDoc mappedRoomDoc)
        {
            var doc = self.GetMappedRoom(mappedRoomDoc);
            if (doc != null)
            {
                // The new object takes the old one's place; nothing from the removed entry is
                // merged in.
                self.Items.Remove(doc);
            }
            self.Items.Add(mappedRoomDoc);
        }
    }
}
