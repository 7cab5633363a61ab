/*
 * Runs the tasks of each queued estimate item in order and turns each task's result into an
 * outcome for the base queue processor. Each task runs through the error bridge, and the messenger
 * hub is told when a project starts and ends, how far it has got, and which tasks fail. Items
 * share the base class's paused-identifier set, the in-progress queue's remaining tasks and the
 * locked-project list. After the task loop, the item's task list is replaced by the queue's
 * remaining tasks, so an item sent for retry keeps only unfinished work.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Errors;
using Shared.Project;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Messages;
using Shared.SyncQueue.Interfaces.Shared;
using Xm8Operations;
using Ixrerio.Data.NetworkingModels;
using TinyMessenger;
using Shared.Messages;
using Core.Busi;

namespace Shared.SyncQueue.Estimate
{
	public class EstimateQueueProcessor : AbstractQueueProcessor<IEstimateQueueItem>
	{
		private readonly IQueueErrorBridge<EstimateQueueTaskResult> _errorBridge;
		private readonly IXm8EstimateOperations _xm8EstOps;
		private readonly ITinyMessengerHub _messenger;
		private readonly ILockedProjects _lockedProjects;
		
		/// <summary>
		/// Casts the base queue to the in-progress type, which gives access to RemainingTasks and
		/// FinishedWithTask.
		/// </summary>
		protected IEstimateInProgressSyncQueue Queue => _queue as IEstimateInProgressSyncQueue;
		
		protected override bool HasPreferredConnection
		{
			get
			{
				// If even one queued item may bypass the Wi-Fi-only rule, a Wi-Fi or WWAN
				// connection counts as good enough for the whole queue.
				if (_queue.Any(x => x.BypassWifiOnly)) return _networkState.HasConnectionWithInterface(NetworkInterface.WifiOrWWAN);
				return _networkState.HasPreferredConnection;
			}
		}

		public EstimateQueueProcessor(
			IEstimateInProgressSyncQueue queue,
			IQueueErrorBridge<EstimateQueueTaskResult> errorBridge,
			IXm8EstimateOperations estimateOps,
			INetworkState networkState,
			ILockedProjects lockedProjects) : base(queue, networkState)
		{
			_xm8EstOps = estimateOps;
			_errorBridge = errorBridge;
			_messenger = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
			_lockedProjects = lockedProjects;
		}

		protected override async Task<ProcessItemResult> ProcessItem(IEstimateQueueItem item, CancellationToken token)
		{
			bool bypassWifiOnly = item.BypassWifiOnly;
			// An item whose ownership has changed returns Success at once, with no tasks run and
			// no messages published.
			if (_xm8EstOps.HasOwnershipChanged(_xm8EstOps.GetEstKey(item.Identifier))) return ProcessItemResult.Success;
			// A paused item returns Retry before the started message, so no start/end pair is
			// published for it.
			if (PausedGuids.Contains(item.Identifier)) return ProcessItemResult.Retry;

			_messenger.PublishAsync(new ProjectStartedMessage(this, new Ixrerio.Interface.ITables.EstimateKeyPlus(item.InstanceId, null, null, item.Identifier)));

			ProcessItemResult result = ProcessItemResult.Continue;
			foreach (var task in item.Tasks)
			{
				// Cancelling leaves the result as Continue, so the success message below is
				// skipped and the item becomes Retry while tasks remain.
				if (PausedGuids.Contains(item.Identifier) || token.IsCancellationRequested) break;
				// The connection is checked again before every task, using the item's own bypass
				// flag to pick the interface rule.
				if (bypassWifiOnly ? !_networkState.HasConnectionWithInterface(NetworkInterface.WifiOrWWAN): !_networkState.HasPreferredConnection)
				{
					_messenger.PublishAsync(new ErrorProcessingQueueItemMessage<IEstimateQueueTask>(this, item.Identifier, task, new NetworkTaskException(NetworkTaskException.ErrorType.LostInternet, "No connection was detected", null), ErrorCode.None));
					result = ProcessItemResult.Retry;
					break;
				}

				// While the project is locked, only sync-project and create-estimate tasks run.
				// Other tasks are skipped without being marked finished, so they stay among the
				// remaining tasks.
				if (!_lockedProjects.IsLocked(item.Identifier) || task.Type == EstimateQueueTaskType.SyncProjectQueueTask || task.Type == EstimateQueueTaskType.CreateEstimate)
				{
					_messenger.PublishAsync(new QueueItemProcessingStarted<IEstimateQueueTask>(this, item.Identifier, task));
					
					var progressHandler = new Progress<float>(progress =>
					{
						ItemProgressReport(progress, item);
					});				

					
					// The bridge runs the task and turns its outcome into a typed result, which
					// ProcessResult then maps.
					EstimateQueueTaskResult taskResult = await _errorBridge.Execute(() =>
					{
						return task.Process(progressHandler);
					});

					result = ProcessResult(task, item, taskResult);

					// Any outcome other than Continue stops the rest of the item's tasks.
					if (result != ProcessItemResult.Continue) break;
				}
			}

			// The run has ended, a failed one too (as 262's processor says it): the field app's local list clears the
			// project's upload mark on it.
			_messenger.PublishAsync(new ProjectEndedMessage(this, new Ixrerio.Interface.ITables.EstimateKeyPlus(item.InstanceId, null, null, item.Identifier)));

			if (result == ProcessItemResult.Continue && !token.IsCancellationRequested) 
			{
				_messenger.PublishAsync(new SucceededProcessingEstimateMessage(this, item));
			}
			item.Tasks = Queue.RemainingTasks;

			// For example, with three tasks where two succeed and one is skipped because of a
			// lock, the result is still Continue here, so one remaining task makes it Retry.
			if (result == ProcessItemResult.Continue)
				result = Queue.RemainingTasks.Any() ? ProcessItemResult.Retry : ProcessItemResult.Success;

			return result;
		}

		/// <summary>
		/// Success and DeleteAttachmentTask mark the task finished and fall through to Continue.
		/// Failed ends the item as Success, even though later tasks are never run. Result types not
		/// listed here also yield Continue.
		/// </summary>
		private ProcessItemResult ProcessResult(IEstimateQueueTask task, IEstimateQueueItem item, EstimateQueueTaskResult result)
		{

			switch (result.Type)
			{
				case EstimateQueueBridgeResult.Success:
					Queue.FinishedWithTask(task);
					// Resets the progress after the finished count has gone up. With four tasks,
					// finishing the first reports (0 + 1) / 4 = 0.25.
					ItemProgressReport(0, item);

					_messenger.Publish(new SucceededProcessingQueueItemMessage<IEstimateQueueTask>(this, item.Identifier, task));
					break;
				case EstimateQueueBridgeResult.PauseEstimate:
					// Later calls to ProcessItem return Retry for this identifier for as long as
					// it stays in PausedGuids.
					PausedGuids.Add(item.Identifier);
					return ProcessItemResult.RetryWithDelay;
				case EstimateQueueBridgeResult.RetryItem:
					_messenger.PublishAsync(new ErrorProcessingQueueItemMessage<IEstimateQueueTask>(this, item.Identifier, task, result.InnerException, ErrorCode.None));
					return ProcessItemResult.RetryWithDelay;
				case EstimateQueueBridgeResult.StopProcessingEstimate:
					_messenger.PublishAsync(new ErrorProcessingQueueItemMessage<IEstimateQueueTask>(this, item.Identifier, task, result.InnerException, ErrorCode.None));
					return ProcessItemResult.RetryWithDelay;
				case EstimateQueueBridgeResult.SaveAndReenqueue:
					return ProcessItemResult.RetryWithDelay;
				case EstimateQueueBridgeResult.DeleteAttachmentTask:
					Queue.FinishedWithTask(task);
					_messenger.PublishAsync(new ErrorProcessingQueueItemMessage<IEstimateQueueTask>(this, item.Identifier, task, result.InnerException, ErrorCode.None));
					break;
				case EstimateQueueBridgeResult.Failed:
					var message = new ErrorProcessingQueueItemMessage<IEstimateQueueTask>(this, item.Identifier, task, result.InnerException, ErrorCode.None);
					_messenger.PublishAsync(message);
					return ProcessItemResult.Success;
				case EstimateQueueBridgeResult.DeleteNonAttachmentTasks:
					// ToList takes a snapshot, so finishing tasks does not change the sequence
					// being looped over. Sync-project tasks are kept.
					foreach (var t in Queue.RemainingTasks.Where(t => t.Type != EstimateQueueTaskType.SyncProjectQueueTask).ToList())
					{
						Queue.FinishedWithTask(t);
					}

					_messenger.PublishAsync(new ErrorProcessingQueueItemMessage<IEstimateQueueTask>(this, item.Identifier, task, result.InnerException, ErrorCode.None));
					return ProcessItemResult.Retry;
			}

			return ProcessItemResult.Continue;
		}

		/// <summary>
		/// Returns true as soon as one item can make progress despite locks; an empty queue returns
		/// false.
		/// </summary>
		protected override bool CanProcessQueue()
		{
			foreach (var e in _queue)
			{
				if (!_lockedProjects.IsLocked(e.Identifier)) return true;
				if (e.Tasks.Any(x => x.Type == EstimateQueueTaskType.SyncProjectQueueTask)) return true;
				if (e.Tasks.Any(x => x.Type == EstimateQueueTaskType.CreateEstimate)) return true;

			}

			return false;
		}

		private void ItemProgressReport(float progress, IEstimateQueueItem item)
		{
			if (Queue?.RemainingTasks == null || item?.Tasks == null) return;

			var identifier = item.Identifier;
			int remaining = Queue.RemainingTasks.Count();
			int totalTasks = item.Tasks.Count();
			// item.Tasks still holds the original list during the loop. With five tasks, three
			// remaining and the current task half done, the reported value is (0.5 + 2) / 5 = 0.5.
			int finished = checked(totalTasks - remaining);

			_messenger.Publish(new EstimateInQueueProgressMessage(this, identifier, (progress + finished) / totalTasks));
		}
	}
}
