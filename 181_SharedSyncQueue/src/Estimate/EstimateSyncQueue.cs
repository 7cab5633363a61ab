/*
 * Keeps a queue of estimate items, each carrying a list of tasks, and folds items that share an
 * Identifier into one queued entry. On enqueue, duplicate tasks are collapsed, tasks already
 * pending on the running item are dropped, empty items are discarded, and the rest are ordered and
 * persisted. On insert, tasks are merged and ordered without touching the saver. GetNextItem
 * snapshots the chosen item's tasks into RemainingTasks and opens a task saver, FinishedWithTask
 * removes tasks one by one under the write lock, and ItemFinished or ItemFailed releases the saver
 * and clears the snapshot.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Shared;

namespace Shared.SyncQueue.Estimate
{
    public class EstimateSyncQueue : AbstractSyncQueue<IEstimateQueueItem>, IEstimateInProgressSyncQueue
    {
        private IQueueSaver<IEstimateQueueTaskData> _taskSaver;
        private List<IEstimateQueueTask> _remainingTasks;
        public IEnumerable<IEstimateQueueTask> RemainingTasks => _remainingTasks;

        public EstimateSyncQueue() : base(new List<IEstimateQueueItem>()) { }

        protected override IEstimateQueueItem NextItemForDequeue()
        {
            // The first queued item flagged BypassWifiOnly, in list order, wins over whatever the
            // base class would pick.
            return _queueItems.FirstOrDefault(x => x.BypassWifiOnly) ?? base.NextItemForDequeue();
        }

        private void ResolveDuplicateQueueTasksIfNeeded(IEstimateQueueItem queueItem)
        {
            var otherItems = _queueItems.Where(item => item.Identifier == queueItem.Identifier).ToList();
            var tasks = new List<IEstimateQueueTask>();
            foreach (var otherItem in otherItems)
            {
                foreach (var itemTask in otherItem.Tasks)
                {
                    // A task is skipped when there is no current item, or the current item has
                    // this identifier, and the task matches one still in RemainingTasks; a null
                    // RemainingTasks makes the comparison false, so nothing is skipped.
                    if ((CurrentItem == null
                        || CurrentItem.Identifier == queueItem.Identifier)
                        && RemainingTasks?.Any(task => task.Equals(itemTask)) == true)
                    {
                        continue;
                    }

                    var dupe = tasks.FirstOrDefault(task => task.Equals(itemTask));
                    if (dupe == null)
                    {
                        tasks.Add(itemTask);
                    }
                    else
                    {
                        // The first copy is kept but inherits the flag if either copy set it:
                        // false plus true gives true.
                        dupe.BypassWifiOnly = dupe.BypassWifiOnly || itemTask.BypassWifiOnly;
                    }
                }
                // Each matched item leaves memory and its persisted record is deleted, so its
                // tasks now live only in queueItem.
                _queueItems.Remove(otherItem);
                _saver.Delete(otherItem);
            }

            // queueItem's task list is replaced by the merged, de-duplicated tasks gathered from
            // the queued items with its identifier.
            queueItem.Tasks = tasks;
            _queueItems.Add(queueItem);
        }

        protected override void SatisfyQueueOnEnqueue(IEstimateQueueItem queueItem)
        {
            ResolveDuplicateQueueTasksIfNeeded(queueItem);

            // If every task was already pending on the running item, the entry is removed and
            // never persisted.
            if (!queueItem.Tasks.Any())
            {
                _queueItems.Remove(queueItem);
                return;
            }

            var taskList = SortTasks(queueItem);
            queueItem.Tasks = taskList;
            _saver.Insert(queueItem);
        }

        /// <summary>
        /// Unlike the enqueue path, duplicate tasks are kept here and nothing is deleted from the
        /// saver; SortTasks later trims single-slot types.
        /// </summary>
        private void MergeDuplicatesForInsert(IEstimateQueueItem queueItem)
        {
            var existingItem = _queueItems.Where(item => item.Identifier == queueItem.Identifier).ToList();
            var tasks = new List<IEstimateQueueTask>();

            foreach (var item in existingItem)
            {
                tasks.AddRange(item.Tasks);
                _queueItems.Remove(item);
            }

            queueItem.Tasks = tasks;
            _queueItems.Add(queueItem);
        }

        protected override void SatisfyQueueOnInsert(IEstimateQueueItem queueItem)
        {
            MergeDuplicatesForInsert(queueItem);

            var taskList = SortTasks(queueItem);
            queueItem.Tasks = taskList;
        }

        /// <summary>
        /// Builds the run order: tasks of unlisted types first, then every photo task, then every
        /// cloud upload, then at most one each of structure, structure deletion, CAD, worksheet,
        /// other, cloud removal, and one from the item group. Example: [Worksheet A, Photo P,
        /// Worksheet B, Move M] gives [P, A, M]; B is dropped.
        /// </summary>
        private List<IEstimateQueueTask> SortTasks(IEstimateQueueItem item)
        {
            var photoTasks = item.Tasks.Where(task => task.Type == EstimateQueueTaskType.AddAttachmentQueueTask);
            var attachmentCloudUploadTasks = item.Tasks.Where(task => task.Type == EstimateQueueTaskType.AddAttachmentAWSQueueTask);
            var structureTasks = item.Tasks.Where(task => task.Type == EstimateQueueTaskType.StructureType);
            var deleteStructureTasks = item.Tasks.Where(task => task.Type == EstimateQueueTaskType.StructureDeletion);
            var cadTasks = item.Tasks.Where(task => task.Type == EstimateQueueTaskType.CadData);
            var worksheetTasks = item.Tasks.Where(task => task.Type == EstimateQueueTaskType.Worksheet);
            var otherTasks = item.Tasks.Where(task => task.Type == EstimateQueueTaskType.Other);
            var attachmentCloudRemoveTasks = item.Tasks.Where(task => task.Type == EstimateQueueTaskType.RemoveAttachmentFromCloudStorage);
            var itemTasks = item.Tasks.Where(task => task.Type == EstimateQueueTaskType.AssignedItems);
            var deleteTasks = item.Tasks.Where(task => task.Type == EstimateQueueTaskType.ItemDeletion);
            var moveTasks = item.Tasks.Where(task => task.Type == EstimateQueueTaskType.MoveItem);
            // Because only one task of this combined group survives, an assigned-items task is
            // kept ahead of any deletion, and a deletion ahead of any move.
            itemTasks = itemTasks
                .Concat(deleteTasks).Concat(moveTasks);


            var taskList = item.Tasks.Except(photoTasks)
                .Except(attachmentCloudUploadTasks)
                .Except(structureTasks)
                .Except(deleteStructureTasks)
                .Except(cadTasks)
                .Except(worksheetTasks)
                .Except(otherTasks)
                .Except(itemTasks)
                .Except(attachmentCloudRemoveTasks)
                .Concat(photoTasks)
                .Concat(attachmentCloudUploadTasks)
                .Concat(structureTasks.Take(1))
                .Concat(deleteStructureTasks.Take(1))
                .Concat(cadTasks.Take(1))
                .Concat(worksheetTasks.Take(1))
                .Concat(otherTasks.Take(1))
                .Concat(attachmentCloudRemoveTasks.Take(1))
                .Concat(itemTasks.Take(1)).ToList();

            return taskList;
        }

        public override IEstimateQueueItem GetNextItem()
        {
            var item = base.GetNextItem();
            // A copy, so removals in FinishedWithTask leave item.Tasks unchanged; null when the
            // queue yields no item.
            _remainingTasks = item?.Tasks.ToList();
            // Any saver left from the previous item is disposed before a fresh one is resolved
            // from the container.
            _taskSaver?.Dispose();
            _taskSaver = IoCContainer.Instance.Resolve<IQueueSaver<IEstimateQueueTaskData>>();
            return item;
        }

        public override void ItemFailed()
        {
            _remainingTasks = null;
            _taskSaver?.Dispose();
            _taskSaver = null;
            base.ItemFailed();
        }

        public override void ItemFinished()
        {
            _taskSaver?.Dispose();
            _taskSaver = null;
            _remainingTasks = null;
            base.ItemFinished();
        }

        /// <summary>
        /// Takes the write lock so removal from the snapshot and deletion from storage happen
        /// together; after ItemFinished or ItemFailed both fields are null and the call does
        /// nothing.
        /// </summary>
        public void FinishedWithTask(IEstimateQueueTask task)
        {
            _lock.EnterWriteLock();
            try
            {
                _remainingTasks?.Remove(task);
                _taskSaver?.Delete(task);
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }
    }
}
