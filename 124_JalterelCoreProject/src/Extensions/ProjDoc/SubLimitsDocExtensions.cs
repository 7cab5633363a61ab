/*
 * Looks up, removes and adds sub-limit entries in a sub-limits document's Items list, and copies
 * one whole list into another. Lookups return the first match or null, and removals do nothing
 * when no match is found. Add and Append give the entry a new ID from NextAvailID before storing
 * it. AddWithExistingID keeps the caller's ID, so keeping IDs unique is then up to the caller.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class SubLimitsDocExtensions
    {
        public static ISubLimitDoc GetByID(this ISubLimitsDoc subLimitsDoc, int id)
        {
            // Returns null when no item has this ID; when IDs are duplicated only the first match
            // is found.
            return subLimitsDoc.Items.FirstOrDefault(x => x.ID == id);
        }

        public static ISubLimitDoc Get(this ISubLimitsDoc self,string feature)
        {
            return self.Items.FirstOrDefault( x => x.Feature == feature);
        }

        public static void Remove(this ISubLimitsDoc subLimitsDoc, ISubLimitDoc subLimitDoc)
        {
            if (subLimitDoc == null) return;

            subLimitsDoc.Items.Remove(subLimitDoc);
        }

        public static void Remove(this ISubLimitsDoc subLimitsDoc, string feature)
        {
            // Only the first entry with this feature is removed; the feature is matched with
            // ordinal, case-sensitive string equality.
            var doc = subLimitsDoc.Items.FirstOrDefault(x => x.Feature == feature);

            if (doc == null) return;

            subLimitsDoc.Items.Remove(doc);
        }

        public static void RemoveAll(this ISubLimitsDoc self)
        {
            self.Items.Clear();
        }

        public static void RemoveById(this ISubLimitsDoc subLimitsDoc, int id)
        {
            var doc = subLimitsDoc.Items.FirstOrDefault(x => x.ID == id);

            if (doc == null) return;

            subLimitsDoc.Items.Remove(doc);
        }

        public static int Append(this ISubLimitsDoc self, ISubLimitDoc subLimitDoc)
        {
            // Any ID the caller already set is overwritten; the new ID is also returned so the
            // caller can refer to the entry.
            subLimitDoc.ID = NextAvailID(self);

            self.Items.Add(subLimitDoc);

            return subLimitDoc.ID;
        }

        public static int Add(this ISubLimitsDoc subLimitsDoc, ISubLimitDoc subLimitDoc)
        {
            subLimitDoc.ID = NextAvailID(subLimitsDoc);
            subLimitsDoc.Items.Add(subLimitDoc);

            return subLimitDoc.ID;
        }

        public static void AddWithExistingID(this ISubLimitsDoc self, ISubLimitDoc subLimitDoc)
        {
            self.Items.Add(subLimitDoc);
        }

        public static int NextAvailID(this ISubLimitsDoc subLimitsDoc)
        {
            // Adding 0 to the sequence keeps Max from throwing on an empty list and keeps the
            // result at least 1: no items gives 1, IDs {3, 7} give 8, and IDs {-5} give 1.
            return subLimitsDoc.Items.Select(subLimitDoc => subLimitDoc.ID).Concat(new[] { 0 }).Max() + 1;
        }

        public static void CopyTo(this ISubLimitsDoc source, ISubLimitsDoc dest)
        {
            dest.Items.Clear();

            foreach (var item in source.Items)
            {
                // Items are made by the destination's own factory and filled field by field, so
                // dest ends up with its own entries rather than the source's objects.
                var doc = dest.CreateItem();
                item.CopyTo(doc);
                dest.Items.Add(doc);
            }

        }
    }
}
