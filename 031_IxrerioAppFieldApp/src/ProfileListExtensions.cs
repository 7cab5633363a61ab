/*
 * Forwards profile list changes to the CRUD sync queue, identified by header code, profile code
 * and ProfileListType. Header codes put in the exclusion list through AddExclusion are skipped
 * until RemoveExclusion removes them. An update with the same header code queues UPDATE. A changed
 * header code queues DELETE of the old code and then ADD of the new one, both with the same
 * profile code and type.
 */
using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;
using System.Collections.Generic;
using Core.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
    public class ProfileListExtensions : IProfileListExtensions
    {
        /// <summary>
        /// Excluded header codes; exact matching, and duplicate entries each need their own
        /// removal.
        /// </summary>
        readonly List<string> _exclusions = new List<string>();

        public void OnAfterAdd(string headerCode, string profileCode, ProfileListType type)
        {
            if (_exclusions.Contains(headerCode))
            {
                // do not add those that are excluded (example is bulk adding or restoring)
                return;
            }

            CRUDTaskEnqueuer.EnqueueProfileList(CRUDQueueOperation.ADD, headerCode, profileCode, type);
        }

        public void OnAfterDelete(string headerCode, string profileCode, ProfileListType type)
        {
            if (_exclusions.Contains(headerCode))
            {
                return;
            }

            CRUDTaskEnqueuer.EnqueueProfileList(CRUDQueueOperation.DELETE, headerCode, profileCode, type);
        }

        /// <summary>
        /// The new code is the one looked up in the exclusions, so excluding only the old code does
        /// not suppress a rename.
        /// </summary>
        public void OnAfterUpdate(string newCode, string oldCode, string profileCode, ProfileListType type)
        {
            if (_exclusions.Contains(newCode))
            {
                // do not update those that are excluded (example is bulk updating or restoring)
                return;
            }

            // Ordinal comparison: "h1" to "H1" counts as a rename and produces two tasks.
            if (newCode == oldCode)
            {
                CRUDTaskEnqueuer.EnqueueProfileList(CRUDQueueOperation.UPDATE, newCode, profileCode, type);
            }
            else
            {
                // Both tasks reuse the same profile code and type; only the header code differs
                // between the DELETE and the ADD.
                CRUDTaskEnqueuer.EnqueueProfileList(CRUDQueueOperation.DELETE, oldCode, profileCode, type);
                CRUDTaskEnqueuer.EnqueueProfileList(CRUDQueueOperation.ADD, newCode, profileCode, type);
            }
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
