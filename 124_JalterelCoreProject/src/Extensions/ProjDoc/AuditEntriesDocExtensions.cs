/*
 * Keeps an audit entry list in which repeated estimate-total changes collapse into one entry. For
 * a total-changing operation, Add first removes every EstTotalChanged entry after the last
 * PlaceMark, plus that PlaceMark. It then either folds the new entry into a trailing
 * EstTotalChanged entry from the same user or appends it.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class AuditEntriesDocExtensions
    {
        public static void Add(this IAuditEntriesDoc entries, IAuditEntryDoc entryDoc)
        {
            var isTotalChangingOpDoc = entryDoc.GetIsTotalChangingOperation();

            if (isTotalChangingOpDoc)
                RemoveEstTotalChangedEntries(entries);
            if (!UpdateLastEstTotalChanged(entries, entryDoc))
                entries.Items.Add(entryDoc);
        }

        /// <summary>
        /// Merges only when the new entry and the current last entry are both EstTotalChanged with
        /// the same UserID. The last entry then takes the new AfterAmt and Time, its other fields
        /// stay as they were, and true tells Add not to append.
        /// </summary>
        private static bool UpdateLastEstTotalChanged(IAuditEntriesDoc entries, IAuditEntryDoc entryDoc)
        {
            var succeeded = false;
            IAuditEntryDoc lastEntryDoc;
            if (entryDoc.Type == AuditType.EstTotalChanged && entries.GetLast(out lastEntryDoc))
            {
                if (lastEntryDoc.Type == AuditType.EstTotalChanged)
                {
                    if (lastEntryDoc.UserID == entryDoc.UserID)
                    {
                        lastEntryDoc.AfterAmt = entryDoc.AfterAmt;
                        lastEntryDoc.Time = entryDoc.Time;
                        succeeded = true;
                    }
                }
            }
            return succeeded;
        }

        private static void RemoveEstTotalChangedEntries(IAuditEntriesDoc entries)
        {
            var deleteList = new List<IAuditEntryDoc>();
            IAuditEntryDoc cur = null;
            // Walks from the newest entry back and stops at the first PlaceMark. cur ends on that
            // PlaceMark, or on the oldest entry when there is none; in that case EstTotalChanged
            // entries are removed from the whole list.
            foreach (var auditEntry in entries.Items.Reverse())
            {
                cur = auditEntry;
                if (auditEntry.Type == AuditType.PlaceMark)
                    break;
                if (auditEntry.Type == AuditType.EstTotalChanged)
                    deleteList.Add(auditEntry);
            }
            if (cur != null && cur.Type == AuditType.PlaceMark)
            {
                deleteList.Add(cur);
            }
            // Removal happens after the walk, so the list is not changed while it is being
            // enumerated.
            foreach (var auditEntry in deleteList)
            {
                entries.Items.Remove(auditEntry);
            }
        }

        /// <summary>
        /// Returns false with null when the list is empty.
        /// </summary>
        public static bool GetLast(this IAuditEntriesDoc entries, out IAuditEntryDoc childDoc)
        {
            childDoc = entries.Items.LastOrDefault();
            return childDoc != null;
        }

        public static void RemoveLastIfPlaceMark(this IAuditEntriesDoc entries)
        {
            IAuditEntryDoc auditDoc;
            if (entries.GetLast(out auditDoc))
            {
                if (auditDoc.Type == AuditType.PlaceMark)
                {
                    entries.Items.Remove(auditDoc);
                }
            }
        }

        public static bool Contains(this IAuditEntriesDoc entries, AuditType auditType)
        {
            return entries.Items.Any(x => x.Type == auditType);
        }

        public static void CopyTo(this IAuditEntriesDoc source, IAuditEntriesDoc dest)
        {
            dest.Items.Clear();
            foreach (var catDoc in source.Items)
            {
                var destDoc = dest.CreateItem();
                catDoc.CopyTo(destDoc);
                dest.Items.Add(destDoc);
            }
        }
    }
}
