/*
 * Turns contact add, delete and update notifications into CRUD sync-queue tasks, carrying the
 * contact's ContactBaseTypeEnum with each task. Contacts whose code was passed to AddExclusion
 * produce no tasks until RemoveExclusion is called. An update with an unchanged code queues
 * UPDATE. A changed code queues DELETE of the old code, then ADD of the new code, with the same
 * type.
 */
using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
    public class ContactExtensions : IContactExtensions
    {
        /// <summary>
        /// Codes whose notifications are dropped; list semantics, so a code added twice must be
        /// removed twice to be queued again.
        /// </summary>
        readonly List<string> _exclusions = new List<string>();

        public void OnAfterAdd(string code, ContactBaseTypeEnum type)
        {
            if (_exclusions.Contains(code))
            {
                // do not add those that are excluded (example is bulk adding or restoring)
                return;
            }

            CRUDTaskEnqueuer.EnqueueContact(CRUDQueueOperation.ADD, code, type);
        }

        public void OnAfterDelete(string code, ContactBaseTypeEnum type)
        {
            if (_exclusions.Contains(code))
            {
                return;
            }

            CRUDTaskEnqueuer.EnqueueContact(CRUDQueueOperation.DELETE, code, type);
        }

        public void OnAfterUpdate(string oldCode, string newCode, ContactBaseTypeEnum type)
        {
            // Only the old code is checked, so excluding the new code alone does not stop a rename
            // from being queued.
            if (_exclusions.Contains(oldCode))
            {
                // do not update those that are excluded (example is bulk updating or restoring)
                return;
            }

            // Case-sensitive: "c1" to "C1" is treated as a rename.
            if (oldCode == newCode)
            {
                CRUDTaskEnqueuer.EnqueueContact(CRUDQueueOperation.UPDATE, newCode, type);
            }
            else
            {
                CRUDTaskEnqueuer.EnqueueContact(CRUDQueueOperation.DELETE, oldCode, type);
                CRUDTaskEnqueuer.EnqueueContact(CRUDQueueOperation.ADD, newCode, type);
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
