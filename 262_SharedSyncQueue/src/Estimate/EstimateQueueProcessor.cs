/*
 * Runs the tasks of each queued estimate item in order through an error bridge, then turns every
 * task outcome into a queue result that tells the base processor whether to complete, retry or
 * hold the item. Progress, start, end, error and long-running-task notices go out through a
 * messenger hub as work proceeds. A project lock filters which tasks may run, and the same filter
 * decides whether anything is worth dequeuing. After a pass, the item's unfinished tasks become
 * its task list, so a later pass resumes where this one stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Busi;
using Shared.Extensions;
using Shared.IoC;
using Shared.Messages;
using Shared.Networking.Errors;
using Shared.Project;
using Shared.SyncQueue.Interfaces;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Messages;
using Shared.SyncQueue.Interfaces.QueueProcessor;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Interfaces.Shared.QueueProcessor;
using Shared.SyncQueue.QueueProcessor;
using Shared.Util;
using Ixrerio;
using Ixrerio.Data.NetworkingModels;
using Xm8Operations;
using TinyMessenger;

namespace Shared.SyncQueue.Estimate
{
    public class EstimateQueueProcessor : AbstractQueueProcessor<IEstimateQueueItem>
    {
        /// <summary>
        /// Delay of 15 seconds, after which a still-running task triggers the extended-task start
        /// notice.
        /// </summary>
        private const int ExtendedNetworkTaskThresholdInMilliseconds = 15000;

        private readonly IQueueErrorBridge<EstimateQueueTaskResult> _errorBridge;
        private readonly IXm8EstimateOperations _xm8EstOps;
        private readonly ITinyMessengerHub _messenger;
        private readonly ILockedProjects _lockedProjects;
        private readonly IEstimateInProgressSyncQueue _queue;
        
        protected override bool HasPreferredConnection
        {
            get
            {
                // If any queued item carries the bypass flag, the whole processor requires a Wi-Fi
                // connection, whatever the general preference says.
                if (_queue.Any(x => x.BypassWifiOnly))
                    return _networkState.HasConnectionWithInterface(NetworkInterface.Wifi);

                return _networkState.HasPreferredConnection;
            }
        }

        public EstimateQueueProcessor(IEstimateInProgressSyncQueue queue, IQueueErrorBridge<EstimateQueueTaskResult> errorBridge, IXm8EstimateOperations estimateOps, INetworkState networkState, ILockedProjects lockedProjects, IQueueProcessorConcurrencyLimiter concurrencyLimiter, IQueueProcessorRetryBehavior retryBehavior)
            : base(queue, networkState, concurrencyLimiter, retryBehavior)
        {
            _xm8EstOps = estimateOps;
            _errorBridge = errorBridge;
            _messenger = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            _lockedProjects = lockedProjects;
            // Holds the base queue cast to the estimate queue type; it is used for enumeration and
            // for FinishedWithTask.
            _queue = _memoryQueue as IEstimateInProgressSyncQueue;
        }

        protected override async Task<ProcessItemResult> ProcessItem(IEstimateQueueItem item, CancellationToken token, IQueueProcessorItemStatistics itemStats)
        {
            bool bypassWifiOnly = item.BypassWifiOnly;

            // An estimate whose ownership changed is reported as Completed without running any of
            // its tasks.
            if (_xm8EstOps.HasOwnershipChanged(item.EstKey))
                return ProcessItemResult.Completed;

            // A paused item is held back as NoConnection rather than failed; ProcessResult adds
            // identifiers to this set on a Paused result.
            if (PausedGuids.Contains(item.Identifier))
                return ProcessItemResult.NoConnection;

            if (itemStats.Failed)
                return ProcessItemResult.Failure;

            _messenger.PublishAsync(new ProjectStartedMessage(this, item.EstKey));

            // Waits out the retry delay, but a cancellation ends the wait early; the loop below
            // then sees the token and runs no task.
            if (itemStats.RetryDelay > 0)
                await Task.WhenAny(
                    Task.Delay(itemStats.RetryDelay),
                    token.WaitHandle.WaitOneAsync()
                );

            var result = ProcessItemResult.Success;
            var taskTypes = new List<EstimateQueueTaskType>();

            foreach (var task in item.Tasks)
            {
                if (PausedGuids.Contains(item.Identifier) || token.IsCancellationRequested)
                    break;

                // Connectivity is checked before every task, using this item's own bypass flag, so
                // a connection lost mid-item stops the remaining tasks.
                if (bypassWifiOnly ? !_networkState.HasConnectionWithInterface(NetworkInterface.Wifi) : !_networkState.HasPreferredConnection)
                {
                    _messenger.PublishAsync(new ErrorProcessingQueueItemMessage<IEstimateQueueTask>(this, item.Identifier, task, new NetworkTaskException(NetworkTaskException.ErrorType.NoConnection, "No connection was detected", null), ErrorCode.None));
                    result = ProcessItemResult.NoConnection;
                    break;
                }

                // While the project is locked, only tasks allowed by ShouldProcessWhenLocked run;
                // others are skipped, not finished, so they stay in RemainingTasks for a later
                // pass.
                if (_lockedProjects.IsLocked(item.EstKey) && !ShouldProcessWhenLocked(task))
                    continue;

                _messenger.PublishAsync(new QueueItemProcessingStarted<IEstimateQueueTask>(this, item.Identifier, task));

                // If the task is still running after the threshold, the timer publishes the
                // extended-task start notice; the matching stop notice is sent after the loop.
                using var extendedTaskTimer = new ActionTimer(ExtendedNetworkTaskThresholdInMilliseconds, () => PublishExtendedTask(item), null);
                extendedTaskTimer.Start();

                var progressHandler = new Progress<float>(progress => ItemProgressReport(progress, item));
                // The bridge runs the task and returns its outcome as a result type rather than as
                // an exception; ProcessResult maps that type onto a queue result.
                var taskResult = await _errorBridge.Execute(() => task.Process(progressHandler));

                extendedTaskTimer.Stop();
                // Any mapped result other than Success, including Retry, ends the pass; the task
                // types of later tasks are not recorded.
                result = ProcessResult(task, item, taskResult);

                if (result != ProcessItemResult.Success)
                    break;

                taskTypes.Add(task.Type);
            }

            // The extended-task stop notice is sent on every exit from the loop, whether or not
            // the start notice fired.
            PublishTasksCompleted(item);

            _messenger.PublishAsync(new ProjectEndedMessage(this, item.EstKey));

            if (result == ProcessItemResult.Success && !token.IsCancellationRequested)
                _messenger.PublishAsync(new SucceededProcessingEstimateMessage(this, item, taskTypes.ToArray()));

            // Tasks not marked finished, whether skipped, unreached or failed, become the task
            // list, and the remaining list is reset to empty.
            item.Tasks = item.RemainingTasks;
            item.RemainingTasks = new List<IEstimateQueueTask>();

            // A clean pass with tasks still left is reported as NoConnection so the item is kept.
            // For example, a locked project with one skipped task ends with a task list of one and
            // is held.
            if (result == ProcessItemResult.Success)
                result = item.Tasks.Any() ? ProcessItemResult.NoConnection : ProcessItemResult.Completed;

            return result;
        }

        private void PublishExtendedTask(IEstimateQueueItem item)
        {
            _messenger.Publish(new ExtendedTaskMessage(this, QueueTaskState.Start, item));
        }

        private void PublishTasksCompleted(IEstimateQueueItem item)
        {
            _messenger.Publish(new ExtendedTaskMessage(this, QueueTaskState.Stop, item));
        }

        /// <summary>
        /// Records the task result, then picks the queue result. Success, FailSkipTask and any
        /// unlisted type return Success, so the caller goes on to the next task.
        /// </summary>
        private ProcessItemResult ProcessResult(IEstimateQueueTask task, IEstimateQueueItem item, EstimateQueueTaskResult result)
        {
            using (var TaskResults = IoCContainer.Instance.Resolve<IEstimateQueueTaskResultsDatabase>())
            {
                // The null-conditional call lets the result go unrecorded when the container
                // resolves no results database.
                TaskResults?.Insert(task, result);
            }
            
            switch (result.Type)
            {
                case EstimateQueueBridgeResult.Success:
                {
                    _queue.FinishedWithTask(item, task);

                    ItemProgressReport(0f, item);
                    _messenger.Publish(new SucceededProcessingQueueItemMessage<IEstimateQueueTask>(this, item.Identifier, task));

                    break;
                }

                // Marks the item paused so that later passes return NoConnection at once, and asks
                // for a retry.
                case EstimateQueueBridgeResult.Paused:
                    PausedGuids.Add(item.Identifier);
                    return ProcessItemResult.Retry;

                case EstimateQueueBridgeResult.DeadServer:
                    _messenger.PublishAsync(new ErrorProcessingQueueItemMessage<IEstimateQueueTask>(this, item.Identifier, task, result.InnerException, ErrorCode.None));
                    return ProcessItemResult.Retry;

                case EstimateQueueBridgeResult.UnknownConnectionError:
                    _messenger.PublishAsync(new ErrorProcessingQueueItemMessage<IEstimateQueueTask>(this, item.Identifier, task, result.InnerException, ErrorCode.None));
                    return ProcessItemResult.Retry;

                // Retries like the connection errors but publishes no error message.
                case EstimateQueueBridgeResult.FailUnknownError:
                    return ProcessItemResult.Retry;

                // The failed task is marked finished and reported, and the result stays Success,
                // so the item moves on to its next task.
                case EstimateQueueBridgeResult.FailSkipTask:
                {
                    _queue.FinishedWithTask(item, task);
                    _messenger.PublishAsync(new ErrorProcessingQueueItemMessage<IEstimateQueueTask>(this, item.Identifier, task, result.InnerException, ErrorCode.None));
                    break;
                }

                // Completed ends the item even though its remaining tasks have not run.
                case EstimateQueueBridgeResult.FailOutOfSpace:
                {
                    _messenger.PublishAsync(new ErrorProcessingQueueItemMessage<IEstimateQueueTask>(this, item.Identifier, task, result.InnerException, ErrorCode.None));
                    return ProcessItemResult.Completed;
                }

                case EstimateQueueBridgeResult.FailNoDirectory:
                {
                    // Every remaining task except delete commands is marked finished, so only
                    // deletes are left for a later pass. The list is copied first because
                    // FinishedWithTask is called on the same item whose remaining tasks are being
                    // enumerated.
                    foreach (var remainingTask in item.RemainingTasks.Where(t => t.Type != EstimateQueueTaskType.DeleteDataCommand).ToList())
                        _queue.FinishedWithTask(item, remainingTask);

                    _messenger.PublishAsync(new ErrorProcessingQueueItemMessage<IEstimateQueueTask>(this, item.Identifier, task, result.InnerException, ErrorCode.None));
                    return ProcessItemResult.NoConnection;
                }
            }

            return ProcessItemResult.Success;
        }

        /// <summary>
        /// Dequeues only when the base allows it and some queued item has runnable work; an empty
        /// queue returns false.
        /// </summary>
        protected override bool ShouldDequeueItem()
        {
            if (!base.ShouldDequeueItem())
                return false;

            foreach (var item in _queue)
                if (!_lockedProjects.IsLocked(item.EstKey) || item.Tasks.Any(ShouldProcessWhenLocked))
                    return true;

            return false;
        }

        /// <summary>
        /// Delete, drawing-download and reopen commands are the only task types that run while the
        /// project is locked.
        /// </summary>
        private bool ShouldProcessWhenLocked(IEstimateQueueTask task)
        {
            return task.Type == EstimateQueueTaskType.DeleteDataCommand || task.Type == EstimateQueueTaskType.DrawingDownloadCommand || task.Type == EstimateQueueTaskType.ReopenCommand;
        }

        /// <summary>
        /// Publishes overall item progress as finished tasks plus the current task's fraction,
        /// divided by the item's total task count.
        /// </summary>
        private void ItemProgressReport(float progress, IEstimateQueueItem item)
        {
            if (item?.RemainingTasks == null || item?.Tasks == null)
                return;

            var estKey = item.EstKey;
            var totalTaskCount = item.RemainingTasks.Count();
            var taskCount = item.Tasks.Count();

            // Finished count is the gap between the task list and the remaining list. For example,
            // with 4 tasks, 3 remaining and progress 0.5, the value is (0.5 + 1) / 4 = 0.375.
            var finishedTaskCount = taskCount - totalTaskCount;
            _messenger.Publish(new EstimateInQueueProgressMessage(this, estKey, (progress + finishedTaskCount) / taskCount));
        }
    }
}
