/*
 * Queues company header changes as CRUD tasks keyed by header code, passing the profile code along
 * unchanged. Codes listed through AddExclusion are ignored until RemoveExclusion takes them out.
 * An update that keeps the header code becomes one UPDATE. A changed header code becomes a DELETE
 * of the old code followed by an ADD of the new one, both under the same profile code.
 */
using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
    public class CompanyHeaderExtensions : ICompanyHeaderExtensions
    {
        /// <summary>
        /// Excluded header codes; duplicates are kept, so each AddExclusion needs its own
        /// RemoveExclusion.
        /// </summary>
        readonly List<string> _exclusions = new List<string>();

        public void OnAfterAdd(string headerCode, string profileCode)
        {
            if (_exclusions.Contains(headerCode))
            {
                // do not add those that are excluded (example is bulk adding or restoring)
                return;
            }

            CRUDTaskEnqueuer.EnqueueCompanyHeader(CRUDQueueOperation.ADD, headerCode, profileCode);
        }

        public void OnAfterDelete(string headerCode, string profileCode)
        {
            if (_exclusions.Contains(headerCode))
            {
                return;
            }

            CRUDTaskEnqueuer.EnqueueCompanyHeader(CRUDQueueOperation.DELETE, headerCode, profileCode);
        }

        /// <summary>
        /// The new code comes first here, and it is the new code that is looked up in the
        /// exclusions.
        /// </summary>
        public void OnAfterUpdate(string newCode, string oldCode, string profileCode)
        {
            if (_exclusions.Contains(newCode))
            {
                // do not update those that are excluded (example is bulk updating or restoring)
                return;
            }

            if (newCode == oldCode)
            {
                CRUDTaskEnqueuer.EnqueueCompanyHeader(CRUDQueueOperation.UPDATE, newCode, profileCode);
            }
            else
            {
                // The DELETE for the old header code is enqueued before the ADD for the new one.
                CRUDTaskEnqueuer.EnqueueCompanyHeader(CRUDQueueOperation.DELETE, oldCode, profileCode);
                CRUDTaskEnqueuer.EnqueueCompanyHeader(CRUDQueueOperation.ADD, newCode, profileCode);
            }
        }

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
