/*
 * Copying and lookup for smart list documents. A single list copies its ID and view. A collection
 * is copied by clearing and rebuilding its items. Lookup by ID drives AddOrUpdate.
 */
using System.Linq;

namespace Jalterel.Core.Project.Extensions
{
    public static class SmartListDocExtensions
    {
        public static void CopyTo(this ISmartListDoc source, ISmartListDoc dest)
        {
            dest.ID = source.ID;
            source.View.CopyTo(dest.View);
        }
    }

    public static class SmartListsDocExtensions
    {
        public static void CopyTo(this ISmartListsDoc source, ISmartListsDoc dest)
        {
            dest.Items.Clear();

            foreach (var item in source.Items)
            {
                var itemDest = dest.CreateItem();
                item.CopyTo(itemDest);
                dest.Items.Add(itemDest);
            }
        }

        public static void AddOrUpdate(this ISmartListsDoc self, ISmartListDoc doc)
        {
            ISmartListDoc existingDoc;
            // Only the first item with a matching ID is removed. The new doc is then appended at
            // the end, so an updated list moves to the last position.
            if (self.GetFromID(doc.ID, out existingDoc))
            {
                self.Items.Remove(existingDoc);
            }

            self.Items.Add(doc);
        }

        public static bool GetFromID(this ISmartListsDoc self, int id, out ISmartListDoc doc)
        {
            doc = self.Items.FirstOrDefault(s => s.ID == id);
            return doc != null;
        }
    }
}
