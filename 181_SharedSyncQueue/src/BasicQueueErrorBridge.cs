/*
 * Runs a queue task and turns any exception it throws into a logged response. Network errors that
 * look temporary become Retry; every other exception becomes Delete. A task that returns normally
 * passes its own response through unchanged.
 */
using Shared.IoC;
using Shared.Logging;
using Shared.Networking;
using Shared.SyncQueue.Interfaces.Data;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Shared;
using System;
using System.Net;
using System.Threading.Tasks;

namespace Shared.SyncQueue
{
    public class BasicQueueErrorBridge : IQueueErrorBridge<BasicQueueTaskResponse>
    {
        public async Task<BasicQueueTaskResponse> Execute(Func<Task<BasicQueueTaskResponse>> task)
        {
            try
            {
                return await task();
            }
            catch (Networking.Errors.NetworkTaskException nete)
            {
                IoCContainer.Instance.Resolve<IMobileLogger>().LogException(nete);

                // Only cancellation, SSL trust failure, timeout or an HTTP 500 status count as
                // retryable; for example, a NetworkTaskException with status 404 and another error
                // type is answered with Delete.
                if (nete.Error == Networking.Errors.NetworkTaskException.ErrorType.TaskCanceled ||
                    nete.Error == Networking.Errors.NetworkTaskException.ErrorType.SSLTrustFailure ||
                    nete.Error == Networking.Errors.NetworkTaskException.ErrorType.TimedOut ||
                    nete.StatusCode == HttpStatusCode.InternalServerError)
                {
                    return new BasicQueueTaskResponse() { Response = BasicQueueResponse.Retry, Exception = nete, ErrorMessage = nete.Message };
                }

                return new BasicQueueTaskResponse() { Response = BasicQueueResponse.Delete, Exception = nete, ErrorMessage = nete.Message };
            }
            catch (Exception e)
            {
                IoCContainer.Instance.Resolve<IMobileLogger>().LogException(e);
                return new BasicQueueTaskResponse() { Response = BasicQueueResponse.Delete, Exception = e, ErrorMessage = e.Message };
            }
        }
    }
}
