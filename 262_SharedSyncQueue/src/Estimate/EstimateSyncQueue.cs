/*
 * Keeps a queue of estimate sync work in which each item carries a task list for one estimate key,
 * and merges items that share a key into a single queued entry. On enqueue, tasks from queued
 * items with a matching key are pooled, tasks still pending on the item in progress are dropped,
 * and the rest are reordered, trimmed and persisted through the base saver. On insert, matching
 * items are merged the same way, but nothing is deleted or saved. Dequeue copies an item's tasks
 * into RemainingTasks, and FinishedWithTask removes each completed task from that copy and from
 * task storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.IoC;
using Shared.SyncQueue.Estimate.QueueTasks;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Shared;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue.Estimate
{
    public class EstimateSyncQueue : AbstractSyncQueue<IEstimateQueueItem>, IEstimateInProgressSyncQueue
    {
        public EstimateSyncQueue()
            : base(new List<IEstimateQueueItem>()) { }

        protected override IEnumerable<IEstimateQueueItem> SortQueueItems(IEnumerable<IEstimateQueueItem> queueItems)
        {
            // Bool orders false before true, so descending puts items flagged BypassWifiOnly ahead
            // of the rest.
            return queueItems.OrderByDescending(x => x.BypassWifiOnly);
        }

        private void ResolveDuplicateQueueTasksIfNeeded(IEstimateQueueItem queueItem)
        {
            // Matching uses CompareEstKeys returning zero rather than reference equality, so a new
            // item object for the same estimate still finds older queued ones.
            var existingInQueue = _queueItems.Where(item => item.EstKey.CompareEstKeys(queueItem.EstKey) == 0).ToList();
            // this guy is currently in progress
            var currentlyBeingProcessed = _queueItemProcessingStates.Select(state => state.QueueItem).FirstOrDefault(itemProcessing => itemProcessing.EstKey.CompareEstKeys(queueItem.EstKey) == 0);
            var newTasksForItem = new List<IEstimateQueueTask>();

            foreach (var item in existingInQueue)
            {
                foreach (var itemTask in item.Tasks)
                {
                    // With nothing in progress the null-conditional gives null, which is not true,
                    // so the task is kept. A task still in the in-progress item's RemainingTasks
                    // is dropped because that run will handle it.
                    if (currentlyBeingProcessed?.RemainingTasks.Any(task => task.Equals(itemTask)) != true)
                    {
                        // Equal tasks collapse into the first one seen, and if any copy bypassed
                        // the Wi-Fi-only rule, the kept copy does too.
                        var existingTask = newTasksForItem.FirstOrDefault(task => task.Equals(itemTask));
                        if (existingTask == null)
                        {
                            newTasksForItem.Add(itemTask);
                        }
                        else
                        {
                            existingTask.BypassWifiOnly = existingTask.BypassWifiOnly || itemTask.BypassWifiOnly;
                        }
                    }
                }

                // Replaced items leave both the in-memory list and storage; the merged item is
                // saved again by the caller.
                _queueItems.Remove(item);
                _saver.Delete(item);
            }

            // The incoming item's own tasks survive only if it was itself among the matching
            // queued items; otherwise Tasks becomes the pooled list.
            queueItem.Tasks = newTasksForItem;
            _queueItems.Add(queueItem);
        }

        protected override void SatisfyQueueOnEnqueue(IEstimateQueueItem item)
        {
            ResolveDuplicateQueueTasksIfNeeded(item);

            // An empty list can result when every pooled task is already pending on the item in
            // progress.
            if (!item.Tasks.Any())
            {
                // Dont add because there is nothing to handle.
                _queueItems.Remove(item);
                return;
            }

            var tasks = SortAndSometimesRemoveDuplicateTasks(item);
            item.Tasks = tasks;
            // Saved only after ordering, so storage holds the trimmed task list.
            _saver.Insert(item);
        }

        private void MergeDuplicatesForInsert(IEstimateQueueItem queueItem)
        {
            var existingInQueue = _queueItems.Where(item => item.EstKey.CompareEstKeys(queueItem.EstKey) == 0).ToList();
            var newTasksForItem = new List<IEstimateQueueTask>();

            foreach (var item in existingInQueue)
            {
                // Tasks are concatenated without removing duplicates;
                // SortAndSometimesRemoveDuplicateTasks trims them afterwards.
                newTasksForItem.AddRange(item.Tasks);
                // because we get the same item back... don't delete it from the _saver
                _queueItems.Remove(item);
            }

            queueItem.Tasks = newTasksForItem;
            _queueItems.Add(queueItem);
        }

        protected override void SatisfyQueueOnInsert(IEstimateQueueItem item)
        {
            MergeDuplicatesForInsert(item);

            // Unlike enqueue, this path writes nothing to the saver.
            var tasks = SortAndSometimesRemoveDuplicateTasks(item);
            item.Tasks = tasks;
        }

        private List<IEstimateQueueTask> SortAndSometimesRemoveDuplicateTasks(IEstimateQueueItem item)
        {
            // Tasks of types not listed below stay at the front in their original order, and the
            // listed types follow in a fixed order. Except is a set operation, so equal unlisted
            // tasks also collapse to one.
            var items = item.Tasks;

            var marketConditionTasks = items.Where(task => task.Type == EstimateQueueTaskType.UploadMarketConditions);
            var creatFromTemplateTasks = items.Where(task => task.Type == EstimateQueueTaskType.CreateFormFromTemplate);
            var autoCalcTasks = items.Where(task => task.Type == EstimateQueueTaskType.AutoCalc);
            var jobTotalTasks = items.Where(task => task.Type == EstimateQueueTaskType.JobTotals);
            var sketchUploadTasks = items.Where(task => task.Type == EstimateQueueTaskType.UploadSketch);
            var sketchDownloadTasks = items.Where(task => task.Type == EstimateQueueTaskType.DownloadSketch);

            var formActionQueueTasks = items.Where(x => x.Type == EstimateQueueTaskType.CreateForm).ToList();
            formActionQueueTasks.Sort(SortFormActionQueueTasks);

            var deleteFormTasks = items.Where(task => task.Type == EstimateQueueTaskType.DeleteForms);
            var estimateUploadTasks = items.Where(task => task.Type == EstimateQueueTaskType.UploadEstimate);
            var photoDownloadTasks = items.Where(task => task.Type == EstimateQueueTaskType.PhotoDownload);
            var photoUploadTasks = items.Where(task => task.Type == EstimateQueueTaskType.PhotoUpload);
            var scopeTasks = items.Where(task => task.Type == EstimateQueueTaskType.ScopeSubmission);
            var claimPayTasks = items.Where(task => task.Type == EstimateQueueTaskType.UploadClaimPrices);
            var estimatorPayTasks = items.Where(task => task.Type == EstimateQueueTaskType.UploadEstimatorPrices);

            // Photo downloads, photo uploads and scope submissions share one slot, and Take(1)
            // keeps only the first of the combined sequence. For example, [ScopeSubmission,
            // PhotoUpload] with no download keeps only PhotoUpload, because uploads come before
            // scope tasks here.
            photoDownloadTasks = photoDownloadTasks.Concat(photoUploadTasks).Concat(scopeTasks);

            // Market-condition, create-from-template and create-form tasks are all kept. For every
            // other listed type, only the first in the item's task order remains, so three
            // AutoCalc tasks become one.
            return items.Except(marketConditionTasks)
                .Except(creatFromTemplateTasks)
                .Except(autoCalcTasks)
                .Except(jobTotalTasks)
                .Except(sketchUploadTasks)
                .Except(sketchDownloadTasks)
                .Except(formActionQueueTasks)
                .Except(deleteFormTasks)
                .Except(photoDownloadTasks)
                .Except(estimateUploadTasks)
                .Except(claimPayTasks)
                .Except(estimatorPayTasks)
                .Concat(marketConditionTasks)
                .Concat(creatFromTemplateTasks)
                .Concat(autoCalcTasks.Take(1))
                .Concat(jobTotalTasks.Take(1))
                .Concat(sketchUploadTasks.Take(1))
                .Concat(sketchDownloadTasks.Take(1))
                .Concat(formActionQueueTasks)
                .Concat(deleteFormTasks.Take(1))
                .Concat(estimateUploadTasks.Take(1))
                .Concat(photoDownloadTasks.Take(1))
                .Concat(claimPayTasks.Take(1))
                .Concat(estimatorPayTasks.Take(1))
                .ToList();
        }

        /// <summary>
        /// Orders create-form tasks by ActionCreateOn, earliest first. A task that is not a
        /// FormActionQueueTask is placed ahead of the other task.
        /// </summary>
        private int SortFormActionQueueTasks(IEstimateQueueTask first, IEstimateQueueTask second)
        {
            var firstTask = first as FormActionQueueTask;
            var secondTask = second as FormActionQueueTask;

            if (firstTask == null)
                return -1;
            if (secondTask == null)
                return 1;

            return firstTask.ActionCreateOn.CompareTo(secondTask.ActionCreateOn);
        }

        public override IEstimateQueueItem Dequeue()
        {
            var item = base.Dequeue();
            if (item != null)
            {
                // RemainingTasks is a new list, so removing finished tasks leaves Tasks intact. A
                // null Tasks gives an empty list.
                item.RemainingTasks = item.Tasks?.ToList() ?? new List<IEstimateQueueTask>();
            }

            return item;
        }

        public void FinishedWithTask(IEstimateQueueItem item, IEstimateQueueTask task)
        {
            // Write lock around the removal, because enqueue reads RemainingTasks to decide which
            // tasks to drop.
            _lock.EnterWriteLock();
            try
            {
                item.RemainingTasks.Remove(task);
                // The task store is resolved for each call and disposed by using. A null
                // resolution skips the delete, but the task is still removed from RemainingTasks.
                using (var saver = IoCContainer.Instance.Resolve<IQueueSaver<IEstimateQueueTaskData>>())
                {
                    saver?.Delete(task);
                }
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }
    }
}
