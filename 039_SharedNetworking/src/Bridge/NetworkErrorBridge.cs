/*
 * Wraps calls on a Refit-generated API object so that failures surface as NetworkTaskException
 * with a classified error type and a user-facing message. Each public Execute overload stores its
 * progress callback in a field, runs the shared private Execute, and then clears the field. The
 * message handler reports progress back through ProgressHandler, which passes it to whichever
 * callbacks are set. The private Execute toggles the configured network activity indicator around
 * the call and publishes ConnectionMessage on success or on a lost connection. It maps Refit
 * ApiException status codes and WebException statuses to error types, and on a 401 it can ask the
 * deauthentication handler whether to retry once.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using TinyMessenger;
using Newtonsoft.Json;
using Refit;
using ModernHttpClient;
using Shared.Logging;
using Shared.Networking.Errors;
using Shared.Networking.Config;
using Shared.Networking.Message;
using Shared.IoC;

namespace Shared.Networking.Bridge
{
    internal class NetworkErrorBridge<TaskType> : INetworkErrorBridge<TaskType>
    {
        /// <summary>
        /// The Refit client instance that the network task receives as its argument.
        /// </summary>
        private readonly TaskType _task;
        private readonly HttpConfiguration _config;
        /// <summary>
        /// Resolved once per bridge when it is created; used to publish ConnectionMessage on
        /// success and on a lost connection, and passed to the deauthentication handler.
        /// </summary>
        private readonly ITinyMessengerHub _messenger = IoC.IoCContainer.Instance.Resolve<ITinyMessengerHub>();

        // Can be variable because the networkTask is always assigned just before calling it and it's only used within the function
        // but changes each time the Execute function is called
        private Action<float> _progressPercent;
        /// <summary>
        /// Same lifetime as _progressPercent, but for IProgress callers; ProgressHandler reports
        /// the same fraction to both.
        /// </summary>
        private IProgress<float> _iprogress;
        /// <summary>
        /// Receives the running byte total and the expected total instead of a fraction.
        /// </summary>
        private Action<long, long> _progressBytes;

        public NetworkErrorBridge(TaskType task, HttpConfiguration config)
        {
            _task = task;
            _config = config;
        }

        /// <summary>
        /// Stores the callback for ProgressHandler, then runs the task through the no-progress
        /// Execute, so deauthentication handling stays on.
        /// </summary>
        public async Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, Action<float> progress)
        {
            _progressPercent = progress;
            try
            {
                return await Execute(networkTask);
            }
            finally
            {
                // Clears the field only if it still holds this call's callback, so a later Execute
                // on the same bridge that replaced it is not cut off.
                if (_progressPercent == progress) _progressPercent = null;
            }
        }

        public async Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, IProgress<float> progress)
        {
            _iprogress = progress;
            try
            {
                return await Execute(networkTask);
            }
            finally
            {
                if (_iprogress == progress) _iprogress = null;
            }
        }

        /// <summary>
        /// Byte-count variant; it uses the same store, run and conditional clear as the fraction
        /// overloads.
        /// </summary>
        public async Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, Action<long, long> progress)
        {
            _progressBytes = progress;
            try
            {
                return await Execute(networkTask);
            }
            finally
            {
                if (_progressBytes == progress) _progressBytes = null;
            }
        }

        /// <summary>
        /// Entry point without progress; passes handleDeauth true, so a 401 may trigger one retry.
        /// </summary>
        public Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask)
        {
            return Execute(networkTask, true);
        }

        /// <summary>
        /// Catch order matters: ApiException carries the HTTP status from Refit,
        /// HttpRequestException may wrap a WebException, and a bare WebException is handled
        /// directly. The final filter lets a NetworkTaskException raised inside the task pass
        /// through unchanged. An exception thrown inside a catch block is not caught by the later
        /// clauses of the same try.
        /// </summary>
        private async Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, bool handleDeauth)
        {
            try
            {
                // Make the networkTask request and return the result
                SetNetworkActivityVisible(true);
                var result = await networkTask(_task);
                // Runs the configured error message builder on the successful result when both the
                // config and the builder exist; anything it throws falls into the catch clauses
                // below.
                _config?.ErrorMessageBuilder?.BuildErrorMessage(result);
                // Reports a working connection; the returned task is not awaited.
                _messenger?.PublishAsync(new ConnectionMessage(this, true));
                return result;
            }
            // This exception arises for use by the RefitService. 
            // It is only thrown when the RefitService gets back a non-success status code.
            // We want a more standardized catch all. We will format many notable status responses into Network exceptions
            // All other ApiException will be bundled also
            catch (ApiException e)
            {
                // Example: a 500 maps to Unknown, so it takes the logging branch below and is then
                // thrown with the server's message.
                var errorType = GetExceptionErrorFromStatusCode(e.StatusCode);
                var message = GetMessageForServerError(e);

                // Unknown codes, 408 and 504 are logged with the trimmed URI; only 408 and 504 map
                // to TimedOut, so only they also record an analytic inside LogTimeoutAnalytic.
                if (errorType == NetworkTaskException.ErrorType.Unknown // if error type not known, then similar error is thrown as timeout error so we are logging to help with debugging
                    || e.StatusCode == HttpStatusCode.GatewayTimeout || e.StatusCode == HttpStatusCode.RequestTimeout)
                {
                    LogTimeoutAnalytic(errorType, e.StatusCode, e.Uri);
                    _config?.Logger.Log(MessageLevel.Error, MessageSensitivity.Internal, GetApiExceptionLogMessage(e, message));
                }
                else if (handleDeauth && errorType == NetworkTaskException.ErrorType.NotAuthorized)
                {
                    var m = new ServerDeauthenticationMessage(this);
                    // The handler decides whether a retry is worthwhile; the default
                    // ServerDeauthenticationHandler only publishes a message and returns false, so
                    // the 401 is thrown.
                    if (await _config.ServerDeauthenticationHandler.HandleServerDeauthentication(_messenger, m))
                    {
                        // The retry runs with handleDeauth false, so a second 401 is thrown
                        // instead of retrying again.
                        return await Execute(networkTask, false);
                    }
                }
                // Reached for each ApiException that was not retried successfully; the request
                // details are copied onto the exception for callers.
                throw new NetworkTaskException(errorType, message)
                {
                    URI = e.Uri.ToString(),
                    StatusCode = e.StatusCode,
                    RequestHeaders = e.RequestHeaders,
                };
            }
            catch (HttpRequestException e)
            {
                // Only a wrapped WebException can be classified; any other HttpRequestException is
                // logged and reported as Unknown.
                var webException = e.InnerException as WebException;
                if (webException == null)
                {
                    _config?.Logger.LogException(e);
                    throw CreateUnknownNetworkTaskException();
                }
                throw ProcessWebException(webException);
            }
            // This exception arises from use of the .Net HttpWebRequest. 
            // It is thrown when there is a failed response from a HttpWebResponse
            // We simply want to report that the internet connection was lost
            catch (WebException e)
            {
                throw ProcessWebException(e);
            }
            catch (Exception e) when (!(e is NetworkTaskException))
            {
                if (ShouldLogException(e))
                {
                    _config?.Logger.LogException(e);
                }
                throw CreateUnknownNetworkTaskException();
            }
            finally
            {
                // Runs after any return or throw; on the retry path the nested call hides the
                // indicator in its own finally, and this outer finally hides it again.
                SetNetworkActivityVisible(false);
            }
        }

        // There can be this weird exception thrown by Refit when there is a webException thrown under the hood.
        // We are going to unroll this into it's proper network form
        private NetworkTaskException ProcessWebException(WebException webEx)
        {
            var nte = ExceptionFromWebException(webEx);

            // Only LostInternet publishes a lost-connection message; timeouts and SSL failures are
            // just returned.
            if (nte.Error == NetworkTaskException.ErrorType.LostInternet)
            {
                _messenger.PublishAsync(new ConnectionMessage(this, false));
            }
            return nte;
        }


        /// <summary>
        /// Returns false for TimedOut and ProxyRequired NetworkTaskExceptions and true for
        /// everything else, so expected failures stay out of the log.
        /// </summary>
        private bool ShouldLogException(Exception e)
        {
            switch (e)
            {
                case NetworkTaskException networkTaskException:
                    var error = networkTaskException.Error;
                    return (error != NetworkTaskException.ErrorType.TimedOut)
                        && (error != NetworkTaskException.ErrorType.ProxyRequired);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Builds the generic Unknown error with the standard message, used when a failure cannot
        /// be classified.
        /// </summary>
        internal static NetworkTaskException CreateUnknownNetworkTaskException()
        {
            const NetworkTaskException.ErrorType errorType = NetworkTaskException.ErrorType.Unknown;
            var message = NetworkTaskException.GetMessageForNetworkError(errorType);

            return new NetworkTaskException(errorType, message);
        }

        private void SetNetworkActivityVisible(bool visible)
        {
            var networkActivity = _config.NetworkActivity;
            if (networkActivity != null)
            {
                networkActivity.IsNetworkActivityVisible = visible;
            }
        }

        /// <summary>
        /// Called by the message handler through ProgressDelegate, with totalBytes as the running
        /// total. Casting to float before dividing keeps the fraction from being truncated to 0 by
        /// integer division. Example: 250 of 1000 bytes reports 0.25 to the fraction callbacks and
        /// (250, 1000) to the byte callback.
        /// </summary>
        internal void ProgressHandler(long bytes, long totalBytes, long totalBytesExpected)
        {
            var progress = (float) totalBytes / totalBytesExpected;
            _progressPercent?.Invoke(progress);
            _iprogress?.Report(progress);
            _progressBytes?.Invoke(totalBytes, totalBytesExpected);
        }

        /// <summary>
        /// Classifies by transport status first; the HTTP status is checked only when the transport
        /// status gave no answer and a response exists. Example: ConnectFailure gives LostInternet,
        /// a ProtocolError with a 407 response gives ProxyRequired, and any other case stays
        /// Unknown.
        /// </summary>
        internal static NetworkTaskException ExceptionFromWebException(WebException ex)
        {
            var response = ex.Response as HttpWebResponse;
            var errorType = NetworkTaskException.ErrorType.Unknown;
            switch (ex.Status)
            {
                case WebExceptionStatus.ConnectFailure:
                case WebExceptionStatus.NameResolutionFailure:
                    errorType = NetworkTaskException.ErrorType.LostInternet;
                    break;
                case WebExceptionStatus.Timeout:
                    errorType = NetworkTaskException.ErrorType.TimedOut;
                    break;
                case WebExceptionStatus.SecureChannelFailure:
                case WebExceptionStatus.TrustFailure:
                    errorType = NetworkTaskException.ErrorType.SSLTrustFailure;
                    break;
            }
            if (errorType == NetworkTaskException.ErrorType.Unknown && response != null)
            {
                switch (response.StatusCode)
                {
                    case HttpStatusCode.InternalServerError:
                        // On iOS this will give an confusing error message, such as "This is a custom message", so we just pretend like the
                        // server is offline
                        errorType = NetworkTaskException.ErrorType.LostInternet;
                        break;
                    case HttpStatusCode.ProxyAuthenticationRequired:
                        errorType = NetworkTaskException.ErrorType.ProxyRequired;
                        break;
                }
            }
            var message = NetworkTaskException.GetMessageForNetworkError(errorType);
            return new NetworkTaskException(errorType, message);
        }

        /// <summary>
        /// Only 400, 401, 404, 408, 409 and 504 get specific types; 407 and every other code, such
        /// as 500, become Unknown.
        /// </summary>
        private NetworkTaskException.ErrorType GetExceptionErrorFromStatusCode(HttpStatusCode statusCode)
        {
            switch (statusCode)
            {
                case HttpStatusCode.Unauthorized: // 401
                    return NetworkTaskException.ErrorType.NotAuthorized;

                case HttpStatusCode.BadRequest: // 400
                    return NetworkTaskException.ErrorType.BadRequest;

                case HttpStatusCode.NotFound: // 404
                    return NetworkTaskException.ErrorType.NotFound;

                case HttpStatusCode.Conflict: // 409
                    return NetworkTaskException.ErrorType.Conflict;

                case HttpStatusCode.RequestTimeout: // 408
                case HttpStatusCode.GatewayTimeout: // 504
                    return NetworkTaskException.ErrorType.TimedOut;

                case HttpStatusCode.ProxyAuthenticationRequired:
                default:
                    return NetworkTaskException.ErrorType.Unknown;
            }
        }

        /// <summary>
        /// Picks the message in this order: the standard not-authorized text for 401, the response
        /// body for a 400 with non-empty content, the first value of an "error" content header, and
        /// otherwise the Unknown text with the numeric status. Example: a 404 without that header
        /// gets the Unknown message built with 404.
        /// </summary>
        private string GetMessageForServerError(ApiException ex)
        {

            if (ex.StatusCode == HttpStatusCode.Unauthorized)
            {
                return NetworkTaskException.GetMessageForNetworkError(NetworkTaskException.ErrorType.NotAuthorized);
            }
            // A bad request carries its error message in the content
            else if (ex.StatusCode == HttpStatusCode.BadRequest && !string.IsNullOrEmpty(ex.Content))
            {
                return ex.Content;
            }
            // Conjure a message from the errors that may or may not exist on the server
            if (ex.ResponseContentHeaders.TryGetValues("error", out var errors))
            {
                return errors.First();
            }

            return NetworkTaskException.GetMessageForNetworkError(NetworkTaskException.ErrorType.Unknown, (int)ex.StatusCode);
        }

        /// <summary>
        /// Builds a log entry from the message, the last URI path segment with the query removed,
        /// the status code and the stack trace. Example: a URI ending in items/42?x=1 gives "/42",
        /// keeping the leading slash.
        /// </summary>
        private string GetApiExceptionLogMessage(ApiException exception, string message)
        {
            var result = message;
            if (exception.Uri != null)
            {
                var uri = exception.Uri.ToString();
                var indexOfQuestionMark = uri.IndexOf('?');
                uri = uri.Substring(0, indexOfQuestionMark == -1 ? uri.Length : indexOfQuestionMark);
                var lastPath = uri.Substring(uri.LastIndexOf('/'));
                result += $"\nLast URI Path Element: {lastPath}";
 
            }
            return $"{result}\nStatus Code: {exception.StatusCode}\n{exception.StackTrace}";
        }

        /// <summary>
        /// Records an analytic only for TimedOut; a 504 is reported as GatewayTimeout and a 408 as
        /// Timeout.
        /// </summary>
        private void LogTimeoutAnalytic(NetworkTaskException.ErrorType errorType, HttpStatusCode statusCode, Uri uri)
        {
            if (errorType == NetworkTaskException.ErrorType.TimedOut)
            {
                NetworkingLogger.NetworkingError(statusCode == HttpStatusCode.GatewayTimeout ? NetworkStatus.GatewayTimeout : NetworkStatus.Timeout, uri);
            }
        }

        #region Action signature
        /// <summary>
        /// These overloads mirror the generic ones for tasks with no result and share the same
        /// progress fields and conditional clearing.
        /// </summary>
        public async Task Execute(Func<TaskType, Task> networkTask, Action<float> progress)
        {
            _progressPercent = progress;
            try
            {
                await Execute(networkTask);
            }
            finally
            {
                if (_progressPercent == progress) _progressPercent = null;
            }
        }

        public async Task Execute(Func<TaskType, Task> networkTask, IProgress<float> progress)
        {
            _iprogress = progress;
            try
            {
                await Execute(networkTask);
            }
            finally
            {
                if (_iprogress == progress) _iprogress = null;
            }
        }

        public async Task Execute(Func<TaskType, Task> networkTask, Action<long, long> progress)
        {
            _progressBytes = progress;
            try
            {
                await Execute(networkTask);
            }
            finally
            {
                if (_progressBytes == progress) _progressBytes = null;
            }
        }

        public async Task Execute(Func<TaskType, Task> networkTask)
        {
            // Wraps the task so that it returns a placeholder true, which lets it reuse the
            // generic path and its error handling; the value is discarded.
            await Execute(async (api) =>
            {
                await networkTask(api);
                return true;
            });
        }
        #endregion
    }
}
