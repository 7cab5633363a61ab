/*
 * Runs one estimate-queue task and turns any exception it throws into an EstimateQueueTaskResult.
 * The result tells the queue whether to fail the item, retry it, stop the estimate or drop the
 * non-attachment tasks. A normal return passes through unchanged, and no exception escapes:
 * unmatched types fall to the final catch and are retried. The original exception rides along as
 * InnerException for logging.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Estimate
{
    public class EstimateQueueErrorBridge : IQueueErrorBridge<EstimateQueueTaskResult>
    {
        public async Task<EstimateQueueTaskResult> Execute(Func<Task<EstimateQueueTaskResult>> task)
        {
            try
            {
                // When task is null, the await of the null result throws. The final catch then
                // reports that as RetryItem.
                return await task?.Invoke();
            }
            catch (SyncQueueTaskException e)
            {
                // Only the Dequeue and CouldNotLoadProject error types fail the item outright.
                // Every other error type in this enum is treated as transient and retried.
                switch (e.Error)
                {
                    case SyncQueueTaskException.ErrorType.Dequeue:
                        return new EstimateQueueTaskResult
                        {
                            Type = EstimateQueueBridgeResult.Failed,
                            InnerException = e
                        };
                    case SyncQueueTaskException.ErrorType.CouldNotLoadProject:
                        return new EstimateQueueTaskResult
                        {
                            Type = EstimateQueueBridgeResult.Failed,
                            InnerException = e
                        };
                    default:
                        return new EstimateQueueTaskResult
                        {
                            Type = EstimateQueueBridgeResult.RetryItem,
                            InnerException = e
                        };
                }
            }
            catch (ServerErrorCodeException e)
            {
                // Only the attachment-limit code the check-in and complete tasks raise gets its own
                // category (the other in-progress tasks are dropped); every other code is retried.
                if (e.ResponseErrorCode == Ixrerio.Data.NetworkingModels.ErrorCode.AttachmentAddFailed)
                {
                    return new EstimateQueueTaskResult
                    {
                        Type = EstimateQueueBridgeResult.DeleteNonAttachmentTasks,
                        InnerException = e
                    };
                }

                // Any server error code other than AttachmentAddFailed ends up here.
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.RetryItem,
                    InnerException = e
                };
            }
            catch (NetworkTaskException e)
            {
                // An unauthorized response fails the item only when the request's first instanceId
                // header parses as an int different from the current state's instance. For
                // example, a header of 7 while the state is 9 gives Failed. If the header is
                // missing, unparseable or equal to the current instance, the item is retried.
                if (e.Error == NetworkTaskException.ErrorType.NotAuthorized &&
                    e.RequestHeaders != null &&
                    e.RequestHeaders.TryGetValues("instanceId", out var matchedHeaders) &&
                    int.TryParse(matchedHeaders.FirstOrDefault(), out var requestInstanceId) &&
                    requestInstanceId != global::Shared.Data.GlobalXm8StateWrapper.Xm8State.Instance)
                {
                    return new EstimateQueueTaskResult
                    {
                        Type = EstimateQueueBridgeResult.Failed,
                        InnerException = e
                    };
                }

                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.RetryItem,
                    InnerException = e
                };
            }
            catch (ProjectStatusClosedException e)
            {
                // The closed, broken and reassigned project statuses all stop further work on the
                // estimate rather than retrying it.
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.StopProcessingEstimate,
                    InnerException = e
                };
            }
            catch (ProjectStatusBrokenException e)
            {
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.StopProcessingEstimate,
                    InnerException = e
                };
            }
            catch (ProjectStatusReassignedException e)
            {
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.StopProcessingEstimate,
                    InnerException = e
                };
            }
            catch (Exception e)
            {
                // This catch must stay last, because C# rejects a specific catch placed after
                // catch (Exception).
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.RetryItem,
                    InnerException = e
                };
            }
        }
    }
}
