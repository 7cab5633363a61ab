using Shared.IoC;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Shared;
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Busi;
using Shared.Logging;
using Shared.Networking.Errors;

namespace Shared.SyncQueue
{
    /// <summary>
    /// Processor for tasks that report a BasicQueueResponse; maps it onto the retry rules of the
    /// base class.
    /// </summary>
    public class BasicQueueProcessor<TaskType> : AbstractQueueProcessor<TaskType> where TaskType : IBasicQueueTask
    {
        private TinyMessenger.ITinyMessengerHub _messageHub = IoCContainer.Instance.Resolve<TinyMessenger.ITinyMessengerHub>();
        private readonly IQueueErrorBridge<BasicQueueTaskResponse> _errorBridge;

        public Func<Task> UploadCompletedHandler;

        public BasicQueueProcessor(IInProgressSyncQueue<TaskType> queue, IQueueErrorBridge<BasicQueueTaskResponse> errorBridge, INetworkState networkState) : base(queue, networkState)
        {
            _errorBridge = errorBridge;
        }

        protected override async Task<ProcessItemResult> ProcessItem(TaskType item, CancellationToken token)
        {
            var result = await _errorBridge.Execute(() => item.Process());
#if false // No part holds UploadStatusUpdatedMessage, IBasicQueueTask.Identifiers or BasicQueueTaskResponse.FileName;
           // nothing subscribes to the message, and nothing sets this processor's UploadCompletedHandler.
            // Status is published after every attempt, success or failure, so listeners can
            // refresh progress.
            _messageHub.Publish(new UploadStatusUpdatedMessage() { EstimateIdentifier = item.Identifiers.EstimateIdentifier ?? "NA", Identifier = item.Identifier, Type = item.GetType().Name });

            // A returned file name triggers the completion handler even if the response is not
            // Success.
            if(result?.FileName != null)
            {
                await UploadCompleted();
            }
#endif

            if (result?.Response == BasicQueueResponse.Success)
            {
                return ProcessItemResult.Success;
            }

            if(result?.Response == BasicQueueResponse.Retry)
            {
                return ProcessItemResult.RetryWithDelay;
            }

            // A null result also lands here and counts as a failure without retry delay.
            return ProcessItemResult.Failed;
        }

        private async Task UploadCompleted()
        {
            if (UploadCompletedHandler != null)
            {
                await UploadCompletedHandler();
            }
        }
    }
}
