/*
 * Task queue that drops duplicate work by Identifier. After an item is added, it is removed again
 * if another queued item or an item being processed has the same Identifier. Otherwise it is
 * persisted through the saver.
 */
using System.Collections.Generic;
using System.Linq;

using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Shared;

namespace Shared.SyncQueue
{
    public class GlobalQueue : AbstractSyncQueue<IGlobalQueueTask>
    {
        public GlobalQueue() : base(new List<IGlobalQueueTask>())
        {

        }

        protected override void SatisfyQueueOnEnqueue(IGlobalQueueTask item)
        {
            var queueItemsCurrentlyProcessing = _queueItemProcessingStates.Select(state => state.QueueItem);
            // The threshold is more than one because the count includes the new item itself.
            if (_queueItems.Count(i => item.Identifier == i.Identifier) > 1 ||
                queueItemsCurrentlyProcessing.Any(itemProcesing => itemProcesing?.Identifier == item.Identifier))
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
