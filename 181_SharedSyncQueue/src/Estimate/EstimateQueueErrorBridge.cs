using System;
using System.Linq;
using System.Threading.Tasks;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Errors;
using Shared.Networking.V5.DataModels;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Estimate
{
    /// <summary>
    /// Turns exceptions from an estimate task into result categories instead of letting them
    /// propagate.
    /// </summary>
    public class EstimateQueueErrorBridge : IQueueErrorBridge<EstimateQueueTaskResult>
    {
        public async Task<EstimateQueueTaskResult> Execute(Func<Task<EstimateQueueTaskResult>> task)
        {
            try
            {
                // If task is null, awaiting the null Task throws NullReferenceException, which the
                // last catch turns into UnknownFatal.
                return await task?.Invoke();
            }
            catch (SyncQueueTaskException e)
            {
                // Only write and read errors have their own categories; any other error type
                // becomes UnknownFatal.
                switch (e.Error)
                {
                    case SyncQueueTaskException.ErrorType.EstimateWriteException:
                        return new EstimateQueueTaskResult
                        {
                            Type = EstimateQueueBridgeResult.FatalEstimateBuildOutdatedApplication,
                            InnerException = e
                        };
                    case SyncQueueTaskException.ErrorType.EstimateReadException:
                        return new EstimateQueueTaskResult
                        {
                            Type = EstimateQueueBridgeResult.FatalEstimateCompanyOptionCloud,
                            InnerException = e
                        };
                    default:
                        return new EstimateQueueTaskResult
                        {
                            Type = EstimateQueueBridgeResult.UnknownFatal,
                            InnerException = e
                        };
                }
            }
            catch (ServerErrorCodeException e)
            {
                // Only the server's estimate write error code gets its own category; every other
                // code is UnknownFatal.
                if (e.ResponseErrorCode == ServerResponseErrors.CO_ESTIMATE_WRITE_ERROR)
                {
                    return new EstimateQueueTaskResult
                    {
                        Type = EstimateQueueBridgeResult.FatalEstimateCooSave,
                        InnerException = e
                    };
                }

                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.UnknownFatal,
                    InnerException = e
                };
            }
            catch (NetworkTaskException e)
            {
                // UserNotFound counts as FatalUserNotFound only when the request's instanceId
                // header holds a number that differs from the current instance; a missing header,
                // a non-numeric value or a matching instance gives UnknownFatal.
                if (e.Error == NetworkTaskException.ErrorType.UserNotFound &&
                    e.RequestHeaders != null &&
                    e.RequestHeaders.TryGetValues("instanceId", out var matchedHeaders) &&
                    int.TryParse(matchedHeaders.FirstOrDefault(), out var requestInstanceId) &&
                    requestInstanceId != global::Shared.Data.GlobalXm8StateWrapper.Xm8State.Instance)
                {
                    return new EstimateQueueTaskResult
                    {
                        Type = EstimateQueueBridgeResult.FatalUserNotFound,
                        InnerException = e
                    };
                }

                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.UnknownFatal,
                    InnerException = e
                };
            }
            catch (ProjectStatusClosedException e)
            {
                // Closed, broken and reassigned project statuses all map to the same closed-state
                // result.
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.ProjectStatusClosedStateException,
                    InnerException = e
                };
            }
            catch (ProjectStatusBrokenException e)
            {
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.ProjectStatusClosedStateException,
                    InnerException = e
                };
            }
            catch (ProjectStatusReassignedException e)
            {
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.ProjectStatusClosedStateException,
                    InnerException = e
                };
            }
            catch (Exception e)
            {
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.UnknownFatal,
                    InnerException = e
                };
            }
        }
    }
}
