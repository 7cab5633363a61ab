using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Busi;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Interfaces.Shared.QueueProcessor;
using Shared.IoC;
using TinyMessenger;

namespace Shared.SyncQueue.QueueProcessor 
{
	public class BasicQueueProcessor<TaskType> 
		: AbstractQueueProcessor<TaskType>
		where TaskType : IBasicQueueTask
	{
		private readonly IQueueErrorBridge<BasicQueueTaskResponse> _errorBridge;
		
		public Func<Task> UploadCompletedHandler;
		ITinyMessengerHub _messageHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();

		public BasicQueueProcessor(
			IInProgressSyncQueue<TaskType> queue,
			IQueueErrorBridge<BasicQueueTaskResponse> errorBridge,
			INetworkState networkState,
			IQueueProcessorConcurrencyLimiter concurrencyLimiter,
			IQueueProcessorRetryBehavior retryBehavior)
			: base(queue,networkState, concurrencyLimiter, retryBehavior)
		{
			_errorBridge = errorBridge;
		}

		protected override async Task<ProcessItemResult> ProcessItem(TaskType item, CancellationToken token,
			IQueueProcessorItemStatistics itemStats)
		{
			// The task's own Process runs on a further thread pool task.
			BasicQueueTaskResponse response = await Task.Run(() => item.Process());

			// explicit cancellation request
			if (response?.Status == BasicQueueTaskStatus.Cancel)
				return ProcessItemResult.CancelProcessing;

			// item is unsatisfied, fall back to optimistic strategy
			if (!item.IsSatisfied)
				return ProcessItemResult.Successful;

			// nothing much to do on failure
			if (response?.Status == BasicQueueTaskStatus.Error || string.IsNullOrEmpty(response?.Response))
				return ProcessItemResult.Failed;

			// The response error bridge will handle polling for the session state if its cancelled
			if (_errorBridge.ConvertToResult(response, item.IsSatisfied, this.Statistics.AttemptsCount) == ProcessItemResult.Successful)
			{
				//This action should happen when the item is ACTUALLY done processing not when it had the chance to retry. 
				await Task.Factory.StartNew(UploadCompleted);

				//This is for dataloss in some xml upload processors.
				_messageHub.Publish(new TinyMessageBase(this, "PhotoInventoryCompleted"));

				return ProcessItemResult.Successful;
			}

			return ProcessItemResult.Failed;
		}

		private async Task UploadCompleted()
		{
			// Awaiting a null handler result throws, so UploadCompletedHandler must be set before
			// an item can succeed.
			await UploadCompletedHandler?.Invoke();
		}
	}
}
