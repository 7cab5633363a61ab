namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Project.ProjDoc;

    public static class AuditEntriesDocExtensions
    {

        /// <summary>
        /// Adds the specified audit item, performing any grooming on the list
        /// </summary>
        /// <param name="entries">The audit entries list</param>
        /// <param name="entryDoc">The audit item to add</param>
        public static void Add(this IAuditEntriesDoc entries, IAuditEntryDoc entryDoc)
        {
            // If a total changing operation is going to be added
            // Remove all EstTotalChanged entries until the end.
            // Or until the last EstTotalChanged is encountered.
            if (entryDoc.GetIsTotalChangingOperation())
            {
                // Remove all previously-added estimate total messages, since this operation will replace them.
                RemoveEstTotalChangedEntries(entries);
            }

            // Combine a new audit message with the previous if it's an 
            // EstTotalChanged item, and just update the value.
            if (!UpdateLastEstTotalChanged(entries, entryDoc))
            {
                entries.Items.Add(entryDoc);
            }
        }

        private static bool UpdateLastEstTotalChanged(IAuditEntriesDoc entries, IAuditEntryDoc entryDoc)
        {
            var updated = false;
            IAuditEntryDoc lastEntryDoc;
            // Merging happens only when the new entry and the current last entry are both
            // EstTotalChanged and have the same UserID.
            if (entryDoc.Type == AuditType.EstTotalChanged
                && entries.GetLast(out lastEntryDoc)
                && lastEntryDoc.Type == AuditType.EstTotalChanged
                && lastEntryDoc.UserID == entryDoc.UserID)
            {
                // The merged entry keeps its original before amount and takes the new after amount
                // and time. The new entry object itself is discarded.
                lastEntryDoc.AfterAmt = entryDoc.AfterAmt;
                lastEntryDoc.Time = entryDoc.Time;
                updated = true;
            }
            return updated;
        }

        private static void RemoveEstTotalChangedEntries(IAuditEntriesDoc entries)
        {
            var toBeRemoved = new List<IAuditEntryDoc>();

            IAuditEntryDoc lastEntryDoc = null;

            // Walks from newest to oldest and collects EstTotalChanged entries until it meets the
            // first PlaceMark. The whole list is scanned if there is none.
            foreach (var item in entries.Items.Reverse())
            {
                lastEntryDoc = item;

                // if we hit a place mark on our reverse trek to the beginning,
                // we should abort, not wanting to remove estimate totals before a place mark.
                if (item.Type == AuditType.PlaceMark)
                {
                    break;
                }

                if (item.Type == AuditType.EstTotalChanged)
                {
                    toBeRemoved.Add(item);
                }
            }

            // The PlaceMark that stopped the walk is removed as well. When the list begins with a
            // PlaceMark and none stopped the walk, that oldest entry is also removed because it
            // was the last visited.
            if (lastEntryDoc != null && lastEntryDoc.Type == AuditType.PlaceMark)
            {
                toBeRemoved.Add(lastEntryDoc);
            }

            // Removal happens after the walk so the collection is not modified while it is being
            // enumerated.
            foreach (var item in toBeRemoved)
            {
                entries.Items.Remove(item);
            }
        }

        /// <summary>
        /// Gets the last audit item
        /// </summary>
        /// <param name="entries">The entries to look through</param>
        /// <param name="childDoc">The last item in the list</param>
        /// <returns>True if an entry was found, false otherwise</returns>
        public static bool GetLast(this IAuditEntriesDoc entries, out IAuditEntryDoc childDoc)
        {
            childDoc = entries.Items.LastOrDefault();
            return childDoc != null;
        }
    }
}
