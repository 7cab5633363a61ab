/*
 * Global sync queue that drops duplicate tasks by Identifier when they are enqueued and saves the
 * rest.
 */
using Core.Data;
using Shared.Managers;
using Shared.SyncQueue.Global;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue
{
	public class GlobalQueue : AbstractSyncQueue<IGlobalQueueTask>
	{
		public GlobalQueue() : base(new List<IGlobalQueueTask>())
		{
		}

		protected override void SatisfyQueueOnEnqueue(IGlobalQueueTask item)
		{
            // The new item is already in the list, so a count above one means an earlier queued
            // task shares its Identifier. A match with the running item also drops it.
            if (_queueItems.Count(i => item.Identifier == i.Identifier) > 1 || CurrentItem?.Identifier == item.Identifier)
            {
                _queueItems.Remove(item);
                return;
            }

            if (_queueItems.Contains(item))
            {
                _saver.Insert(item);
            }
        }
	}
}
