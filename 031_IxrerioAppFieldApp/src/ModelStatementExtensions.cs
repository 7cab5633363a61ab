using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
    /// <summary>
    /// Turns model statement changes into sync tasks keyed by statement name and profile code.
    /// </summary>
    public class ModelStatementExtensions : IModelStatementExtensions
    {
        readonly List<string> _exclusions = new List<string>();

        public void OnAfterAdd(string statementName, string profileCode)
        {
            if (_exclusions.Contains(statementName))
            {
                // do not add those that are excluded (example is bulk adding or restoring)
                return;
            }

            CRUDTaskEnqueuer.EnqueueModelStatement(CRUDQueueOperation.ADD, statementName, profileCode);
        }

        public void OnAfterDelete(string statementName, string profileCode)
        {
            if (_exclusions.Contains(statementName))
            {
                return;
            }

            CRUDTaskEnqueuer.EnqueueModelStatement(CRUDQueueOperation.DELETE, statementName, profileCode);
        }

        public void OnAfterUpdate(string newName, string oldName, string profileCode)
        {
            // The check uses the new name, so a rename is skipped only when the new name is
            // excluded.
            if (_exclusions.Contains(newName))
            {
                // do not update those that are excluded (example is bulk updating or restoring)
                return;
            }

            if (newName == oldName)
            {
                CRUDTaskEnqueuer.EnqueueModelStatement(CRUDQueueOperation.UPDATE, newName, profileCode);
            }
            else
            {
                // Delete then add, both under the same profile code, because a task carries only
                // one name.
                CRUDTaskEnqueuer.EnqueueModelStatement(CRUDQueueOperation.DELETE, oldName, profileCode);
                CRUDTaskEnqueuer.EnqueueModelStatement(CRUDQueueOperation.ADD, newName, profileCode);
            }
        }

        /// <summary>
        /// The exclusion key is the statement name, even though the parameter is called code.
        /// </summary>
        public void AddExclusion(string code)
        {
            _exclusions.Add(code);
        }

        public void RemoveExclusion(string code)
        {
            _exclusions.Remove(code);
        }
    }
}
