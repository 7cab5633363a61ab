/*
 * Forwards company add, delete and update notifications to the CRUD sync queue through
 * CRUDTaskEnqueuer. A company code is skipped while it is in an exclusion list, which callers fill
 * with AddExclusion and empty with RemoveExclusion. An update that keeps the code is queued as one
 * UPDATE. One that changes the code is queued as a DELETE of the old code followed by an ADD of
 * the new one.
 */
using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
    public class CompanyExtensions : ICompanyExtensions
    {
        /// <summary>
        /// Excluded codes, matched exactly and case-sensitively; adding a code twice means it stays
        /// excluded until RemoveExclusion has been called twice.
        /// </summary>
        readonly List<string> _exclusions = new List<string>();

        public void OnAfterAdd(string code, string type)
        {
            if (_exclusions.Contains(code))
            {
                // do not add those that are excluded (example is bulk adding or restoring)
                return;
            }

            CRUDTaskEnqueuer.EnqueueCompany(CRUDQueueOperation.ADD, code, type);
        }

        public void OnAfterDelete(string code, string type)
        {
            if (_exclusions.Contains(code))
            {
                return;
            }

            CRUDTaskEnqueuer.EnqueueCompany(CRUDQueueOperation.DELETE, code, type);
        }

        public void OnAfterUpdate(string oldCode, string newCode, string type)
        {
            // The exclusion is checked against the old code only, so a rename is still queued when
            // only the new code is excluded.
            if (_exclusions.Contains(oldCode))
            {
                // do not update those that are excluded (example is bulk updating or restoring)
                return;
            }

            // Ordinal comparison: renaming "acme" to "ACME" takes the DELETE plus ADD path, not
            // UPDATE.
            if (oldCode == newCode)
            {
                CRUDTaskEnqueuer.EnqueueCompany(CRUDQueueOperation.UPDATE, newCode, type);
            }
            else
            {
                CRUDTaskEnqueuer.EnqueueCompany(CRUDQueueOperation.DELETE, oldCode, type);
                CRUDTaskEnqueuer.EnqueueCompany(CRUDQueueOperation.ADD, newCode, type);
            }
        }

        public void AddExclusion(string code)
        {
            _exclusions.Add(code);
        }

        public void RemoveExclusion(string code)
        {
            // Removes one occurrence; returns quietly when the code is absent.
            _exclusions.Remove(code);
        }
    }
}
