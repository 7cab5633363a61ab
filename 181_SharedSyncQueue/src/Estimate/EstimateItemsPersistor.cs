/*
 * Adapts a per-task saver to whole estimate items: Insert and Delete walk the item's task list in
 * order and pass each task to the wrapped saver. Dispose passes straight through to that saver.
 */
using System;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Estimate
{
    public class EstimateItemsPersistor : IQueueSaver<IEstimateQueueItem>, IDisposable
    {
        private IQueueSaver<IEstimateQueueTaskData> _saver;
      
        public EstimateItemsPersistor(IQueueSaver<IEstimateQueueTaskData> saver)
        {
            _saver = saver;
        }

        /// <summary>
        /// An item with no tasks writes nothing. An exception on one task ends the loop, so the
        /// tasks before it stay deleted.
        /// </summary>
        public void Delete(IEstimateQueueItem item)
        {
            foreach (var task in item.Tasks)
            {
                _saver.Delete(task);
            }
        }

        public void Insert(IEstimateQueueItem item)
        {
            foreach (var task in item.Tasks)
            {
                _saver.Insert(task);
            }
        }

        public void Dispose()
        {
            _saver.Dispose();
        }
    }
}
