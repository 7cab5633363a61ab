/*
 * Runs a queue task and turns its outcome into a BasicQueueTaskResponse, so the queue gets a Retry
 * or Pass decision instead of an exception. Network failures that look transient become Retry, and
 * every other failure becomes Pass. In both cases the exception and its message are attached to
 * the response.
 */
namespace Shared.SyncQueue
{
    using System;
    using System.Threading.Tasks;
    using Shared.IoC;
    using Shared.Logging;
    using Shared.Networking;
    using Shared.Networking.Errors;
    using Shared.SyncQueue.Interfaces.Data;
    using Shared.SyncQueue.Interfaces.Shared;

    public class BasicQueueErrorBridge : IQueueErrorBridge<BasicQueueTaskResponse>
    {
        public async Task<BasicQueueTaskResponse> Execute(Func<Task<BasicQueueTaskResponse>> task)
        {
            try
            {
                // A null task makes the await see a null Task, which throws
                // NullReferenceException; the general catch below turns that into a Pass response.
                return await task?.Invoke();
            }
            catch (NetworkTaskException networkException)
            {
                // Server internal errors are also reported remotely. Whether they are retried
                // depends only on the status code check below.
                if (networkException.Error == NetworkTaskException.ErrorType.ServerInternalError)
                {
                    IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ExceptionLevel.Remote, networkException);
                }

                // These errors are because client has no internet connection or an unexpected error occured
                if (networkException.Error == NetworkTaskException.ErrorType.ConnectionFailure ||
                    networkException.Error == NetworkTaskException.ErrorType.RequestTimedOut ||
                    networkException.Error == NetworkTaskException.ErrorType.NoInternetConnection ||
                    networkException.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    // Connection loss, timeouts, no internet and HTTP 500 are treated as
                    // transient, so the task is kept for another attempt.
                    return new BasicQueueTaskResponse()
                    {
                        Response = BasicQueueResponse.Retry,
                        Exception = networkException,
                        ErrorMessage = networkException.Message
                    };
                }

                // Any other error can not be retried
                return new BasicQueueTaskResponse()
                {
                    Response = BasicQueueResponse.Pass,
                    Exception = networkException,
                    ErrorMessage = networkException.Message
                };

            }
            catch (Exception ex)
            {
                // Non-network failures are logged as unhandled and answered with Pass rather than
                // Retry.
                IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ExceptionLevel.Unhandled, ex);
                return new BasicQueueTaskResponse()
                {
                    Response = BasicQueueResponse.Pass,
                    Exception = ex,
                    ErrorMessage = ex.Message
                };
            }
        }
    }
}
