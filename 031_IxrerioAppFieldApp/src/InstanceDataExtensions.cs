/*
 * Sends instance data changes to the CRUD sync queue, but only for records of type
 * INSTANCE_SERVICE and only when their code is not excluded. Every other type is dropped silently,
 * whatever its code. Exclusions are managed by AddExclusion and RemoveExclusion. An update that
 * keeps the code queues UPDATE. A renamed code queues DELETE of the old code, then ADD of the new
 * one, with the same type.
 */
using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;

namespace Ixrerio.App.FieldApp
{
    public class InstanceDataExtensions : IInstanceDataExtensions
    {
        /// <summary>
        /// Excluded codes, matched exactly; a code added twice needs two RemoveExclusion calls
        /// before it is queued again.
        /// </summary>
        readonly List<string> _exclusions = new List<string>();

        public void OnAfterAdd(string code, InstanceDataType type)
        {
            // Either condition is enough to skip: an excluded code of an included type, or any
            // code of another type.
            if (_exclusions.Contains(code) || !IsIncludedType(type))
            {
                // do not add those that are excluded (example is bulk adding or restoring)
                return;
            }

            CRUDTaskEnqueuer.EnqueueInstanceData(CRUDQueueOperation.ADD, code, type);
        }

        public void OnAfterDelete(string code, InstanceDataType type)
        {
            if (_exclusions.Contains(code) || !IsIncludedType(type))
            {
                return;
            }

            CRUDTaskEnqueuer.EnqueueInstanceData(CRUDQueueOperation.DELETE, code, type);
        }

        /// <summary>
        /// The new code comes before the old one here, and it is the new code that is looked up in
        /// the exclusions.
        /// </summary>
        public void OnAfterUpdate(string newCode, string oldCode, InstanceDataType type)
        {
            if (_exclusions.Contains(newCode) || !IsIncludedType(type))
            {
                // do not update those that are excluded (example is bulk updating or restoring)
                return;
            }

            // Ordinal, case-sensitive comparison decides between UPDATE and the DELETE plus ADD
            // pair.
            if (newCode == oldCode)
            {
                CRUDTaskEnqueuer.EnqueueInstanceData(CRUDQueueOperation.UPDATE, newCode, type);
            }
            else
            {
                CRUDTaskEnqueuer.EnqueueInstanceData(CRUDQueueOperation.DELETE, oldCode, type);
                CRUDTaskEnqueuer.EnqueueInstanceData(CRUDQueueOperation.ADD, newCode, type);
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

        /// <summary>
        /// Acts as a whitelist with a single member; any other InstanceDataType value returns
        /// false.
        /// </summary>
        private bool IsIncludedType(InstanceDataType type)
        {
            if (type == InstanceDataType.INSTANCE_SERVICE)
            {
                return true;
            }

            return false;
        }
    }
}
