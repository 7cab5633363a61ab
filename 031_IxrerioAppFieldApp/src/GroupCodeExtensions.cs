using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;
using System.Collections.Generic;
using Ixrerio.Busi;
using Ixrerio.Db.Windows.Tables;
using Ixrerio.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
    /// <summary>
    /// Turns group code changes into CRUD sync tasks, unless the code is excluded.
    /// </summary>
    public class GroupCodeExtensions : IGroupCodeExtensions
    {
        readonly List<string> _exclusions = new List<string>();

        public void OnAfterAdd(GroupCodeKey key)
        {
            if (_exclusions.Contains(key.Code))
            {
                // do not add those that are excluded (example is bulk adding or restoring)
                return;
            }

            CRUDTaskEnqueuer.EnqueueGroupCode(CRUDQueueOperation.ADD, key);
        }

        public void OnAfterUpdate(GroupCodeKey key, GroupCodeData data)
        {
            // The check uses the new code from data, so excluding only the old key's code does not
            // stop a rename being queued.
            if (_exclusions.Contains(data.Code))
            {
                // do not update those that are excluded (example is bulk updating or restoring)
                return;
            }

            // A renamed code is queued as a DELETE of the old key and then an ADD of the new data;
            // the UPDATE and ADD tasks carry the data and the DELETE carries the key.
            if (data.Code == key.Code)
            {
                CRUDTaskEnqueuer.EnqueueGroupCode(CRUDQueueOperation.UPDATE, data);
            }
            else
            {
                CRUDTaskEnqueuer.EnqueueGroupCode(CRUDQueueOperation.DELETE, key);
                CRUDTaskEnqueuer.EnqueueGroupCode(CRUDQueueOperation.ADD, data);
            }
        }

        public void OnAfterDelete(GroupCodeKey key)
        {
            if (_exclusions.Contains(key.Code))
            {
                // do not delete those that are excluded (example is restoring)
                return;
            }

            CRUDTaskEnqueuer.EnqueueGroupCode(CRUDQueueOperation.DELETE, key);
        }

        public void AddExclusion(string newCode)
        {
            _exclusions.Add(newCode);
        }

        public void RemoveExclusion(string newCode)
        {
            _exclusions.Remove(newCode);
        }
    }
}
