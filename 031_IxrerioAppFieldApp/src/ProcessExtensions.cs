using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
    /// <summary>
    /// Turns process changes into sync tasks keyed by process name only.
    /// </summary>
    public class ProcessExtensions : IProcessExtensions
    {
        readonly List<string> _exclusions = new List<string>();

        public void OnAfterAdd(ProcessData data)
        {
            // An add is read from data.Process and a delete from key.Process, so the exclusion
            // must hold the process name.
            if (_exclusions.Contains(data.Process))
            {
                // do not add those that are excluded (example is bulk adding or restoring)
                return;
            }

            CRUDTaskEnqueuer.EnqueueProcess(CRUDQueueOperation.ADD, data.Process);
        }

        public void OnAfterDelete(ProcessKey key)
        {
            if (_exclusions.Contains(key.Process))
            {
                // do not delete those that are excluded (example is restoring)
                return;
            }

            CRUDTaskEnqueuer.EnqueueProcess(CRUDQueueOperation.DELETE, key.Process);
        }

        public void OnAfterUpdate(ProcessData newData, ProcessKey oldKey)
        {
            // The check uses the new process name, so excluding only the old name does not stop a
            // rename being queued.
            if (_exclusions.Contains(newData.Process))
            {
                // do not update those that are excluded (example is bulk updating or restoring)
                return;
            }

            if (newData.Process == oldKey.Process)
            {
                CRUDTaskEnqueuer.EnqueueProcess(CRUDQueueOperation.UPDATE, newData.Process);

            }
            else
            {
                // A rename is queued as a delete of the old process and then an add of the new
                // one.
                CRUDTaskEnqueuer.EnqueueProcess(CRUDQueueOperation.DELETE, oldKey.Process);
                CRUDTaskEnqueuer.EnqueueProcess(CRUDQueueOperation.ADD, newData.Process);
            }
        }

        public void AddExclusion(string processName)
        {
            _exclusions.Add(processName);
        }

        public void RemoveExclusion(string processName)
        {
            _exclusions.Remove(processName);
        }
    }
}
