/*
 * Reconciles the local notification table with a server snapshot for one filtered range. Local
 * records missing from the server are deleted, new server records are added, and changed ones are
 * updated. IDs are compared lowercased, so matching ignores case. A failed delete, add or update
 * does not stop the remaining steps, and the result is true only when every step succeeded.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;

namespace Core.Busi
{
    public class NotificationUtils
    {
        public static bool SyncRangeFromServer(INotifications tbl, List<long> xids, List<int> instances, List<int> types, List<int> statuses, XWDateTime from, XWDateTime to, List<NotificationRecord> serverRecs)
        {
            // Get all currently local notifications in the range.
            List<NotificationRecord> localRecs = tbl.GetRecs(false, xids, instances, from, to, types, statuses);
            // A failed local read aborts before any change is made.
            if (localRecs == null)
            {
                return false;
            }

            Dictionary<string, NotificationRecord> serverIds = new Dictionary<string, NotificationRecord>();
            foreach (NotificationRecord serverRec in serverRecs)
            {
                // Dictionary.Add throws if two server records share an ID, ignoring case.
                serverIds.Add(serverRec.ID.ToLower(), serverRec);
            }

            // Find notifications to delete.
            List<NotificationKey> localIdsToDelete = new List<NotificationKey>();
            Dictionary<string, NotificationRecord> localIds = new Dictionary<string, NotificationRecord>();
            foreach (NotificationRecord localRec in localRecs)
            {
                string id = localRec.ID.ToLower();
                if (!serverIds.ContainsKey(id))
                {
                    localIdsToDelete.Add(localRec);
                }

                localIds.Add(id, localRec);
            }

            // Delete missing notificaitons.
            int errors = 0;
            // Delete is called even when the list is empty.
            if (!tbl.Delete(localIdsToDelete))
            {
                ++errors;
            }

            // Add or update notifications.
            foreach (KeyValuePair<string, NotificationRecord> pair in serverIds)
            {
                NotificationRecord localRec;
                if (localIds.TryGetValue(pair.Key, out localRec))
                {
                    // Records that IsDifferent reports as unchanged are not written.
                    if (localRec.IsDifferent(pair.Value))
                    {
                        if (!tbl.Update(localRec, pair.Value))
                        {
                            ++errors;
                        }
                    }
                }
                else
                {
                    if (!tbl.Add(pair.Value))
                    {
                        ++errors;
                    }
                }
            }

            return (errors == 0);
        }
    }
}
