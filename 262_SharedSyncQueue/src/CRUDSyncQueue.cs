/*
 * Queue of create, update and delete sync tasks that drops or prunes tasks when they clash with
 * others for the same identifier. On enqueue, a task is discarded if a queued or in-progress task
 * conflicts with it. A delete also removes every other queued task for its identifier, both from
 * the list and from the store held in _saver. A task that survives these checks is then written to
 * that store.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Shared;
using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Shared;

namespace Shared.SyncQueue
{
    public class CRUDSyncQueue : AbstractSyncQueue<ICRUDQueueTask>
    {
        public CRUDSyncQueue() : 
            base(new List<ICRUDQueueTask>())
        {
        }

        protected override void SatisfyQueueOnEnqueue(ICRUDQueueTask item)
        {
            // A conflicting task is taken out of the list and is never persisted.
            if (!ShouldQueueItem(item))
            {
                _queueItems.Remove(item);
                return;
            }
            RemoveConflictItemsIfNeeded(item);
            // Persist only while the item is still in the list; RemoveConflictItemsIfNeeded
            // removes other tasks, never this one.
            if (_queueItems.Contains(item))
            {
                _saver.Insert(item);
            }
        }

        /// <summary>
        /// A conflict needs the same identifier. A new Create clashes with an existing Update or
        /// Delete, and a new Update with a Create or Delete; a Delete never clashes. Example: with
        /// Create "A" queued, enqueuing Update "A" returns true and the update is dropped, while a
        /// second Create "A" does not clash.
        /// </summary>
        bool DoesItemConflict(ICRUDQueueTask existingItem, ICRUDQueueTask newItem)
        {
            if (existingItem == null)
            {
                return false;
            }

            if (existingItem.Identifier != newItem.Identifier)
            {
                return false;
            }

            switch (newItem.Op)
            {
                case CRUDQueueOperation.Create:
                    return (existingItem.Op == CRUDQueueOperation.Update) || 
                        (existingItem.Op == CRUDQueueOperation.Delete);
                case CRUDQueueOperation.Update:
                    return (existingItem.Op == CRUDQueueOperation.Create) || 
                        (existingItem.Op == CRUDQueueOperation.Delete);
                default:
                    return false;
            }
        }

        protected bool ShouldQueueItem(ICRUDQueueTask item)
        {
            var itemsToExamine = _queueItems.ToList();
            // The item itself is excluded so it cannot count as its own conflict.
            itemsToExamine.Remove(item);

            // The item being processed counts as well (this queue processes one at a time), so a
            // create is held back while an update or delete for the same identifier is in flight.
            var processingAny = CurrentItem != null && DoesItemConflict(CurrentItem, item);

            return !processingAny && !itemsToExamine.Any((x) => DoesItemConflict(x, item));
        }

        protected void RemoveConflictItemsIfNeeded(ICRUDQueueTask item)
        {
            //Remove all other queued items for the item if we are deleting the item
            var itemsToExamine = _queueItems.ToList();
            itemsToExamine.Remove(item);

            if (item.Op == CRUDQueueOperation.Delete)
            {
                // The loop walks a copy, so removing entries from _queueItems does not disturb it.
                foreach (var x in itemsToExamine.Where((x) => x.Identifier == item.Identifier).ToList())
                {
                    _queueItems.Remove(x);
                    _saver.Delete(x);
                }
            }
        }
    }

}
