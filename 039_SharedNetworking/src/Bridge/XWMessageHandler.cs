/*
 * Sits under each bridge's HttpClient and prepares every outgoing request. It refuses to send
 * while the app is forced offline, adds the auth cookie and common headers, and hooks native
 * progress reporting up to the bridge. When request logging is enabled, it logs the start and end
 * of each request with timing. Timeouts come from a per-call override or from the configuration,
 * and exceptions from the send propagate to the bridge, which classifies them.
 */
using Shared.Logging;
using Shared.Networking.Config;
using Shared.IoC;
using Shared.Networking.Errors;
using Shared.Networking.Message;

using ModernHttpClient;
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using TinyMessenger;

namespace Shared.Networking.Bridge
{
    internal class XWMessageHandler : NativeMessageHandler
    {
        /// <summary>
        /// Used only to announce a lost connection when a forced-offline request is refused.
        /// </summary>
        private readonly ITinyMessengerHub _messenger = IoCContainer.Instance.Resolve<ITinyMessengerHub>();

        /// <summary>
        /// Set by NetworkFactory after the bridge exists; it is held weakly, so the handler does
        /// not keep the bridge's delegate alive.
        /// </summary>
        public WeakReference<ProgressDelegate> ProgressHandler { get; set; }

        // Defaults
        public XWMessageHandler(HttpConfiguration configuration) : this(configuration, false, false)
        {
        }

        // Custom Constructors
        public XWMessageHandler ( HttpConfiguration configuration, bool throwOnCaptiveNetwork, bool customSslVerification, int? requestTimeoutOverride = null)
            : base(throwOnCaptiveNetwork, customSslVerification)
        {
            Configuration = configuration;
            // An override is in whole seconds and wins over the configured timeout; for example,
            // 30 gives a 30-second timeout. With neither set, the base handler's default stays.
            if (requestTimeoutOverride.HasValue)
            {
                Timeout = TimeSpan.FromSeconds(requestTimeoutOverride.Value);
                return;
            }
            if (configuration.HttpRequestTimeout.HasValue)
            {
                Timeout = configuration.HttpRequestTimeout.Value;
            }
        }

        public HttpConfiguration Configuration { get; set; }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Runs first, so it throws before any header is added or anything is sent while the
            // app is forced offline.
            HandleForcedOffline();

            // Add stored cookie to request to allow for requests from the Native
            // app to be authenticated on the server
            var cookie = Configuration.AuthCookie;
            if (cookie != null)
            {
                request.Headers.Add("Cookie", $"{cookie.Name}={cookie.Value}");
            }

            // Add the Common Headers
            var headers = Configuration.CommonHeaders;
            // AddHeaderIfExists skips empty values and keys the request already has, so a header
            // set by the API call itself is kept.
            AddHeaderIfExists(request, "instanceId", headers.InstanceId.ToString());
            AddHeaderIfExists(request, "deviceId", headers.DeviceId);
            AddHeaderIfExists(request, "cultureCode", headers.CultureCode);
            AddHeaderIfExists(request, "Authorization", headers.Token);

            // Track progress using the native progress handling
            if (ProgressHandler.TryGetTarget(out var handler))
            {
                RegisterForProgress(request, handler);
            }

            LogRequestStart(request);

            var stopwatch = new Stopwatch();
            stopwatch.Start();

            HttpResponseMessage response = null;
            try
            {
                // Send the request
                response = await base.SendAsync(request, cancellationToken);
                return response;
            }
            finally
            {
                // Stopped in finally, so the end log is written on failure too; the response is
                // still null then, which LogRequestEnd reports at Error level.
                stopwatch.Stop();
                LogRequestEnd(request, response, stopwatch);
            }
        }

        private static void AddHeaderIfExists(HttpRequestMessage request, string key, string value)
        {
            if (!string.IsNullOrEmpty(value) && !request.Headers.Contains(key))
            {
                request.Headers.Add(key, value);
            }
        }

        /// <summary>
        /// GetIsForcedOffline is optional; a missing delegate or a false result lets the request
        /// continue.
        /// </summary>
        private void HandleForcedOffline()
        {
            var isForcedOffline = Configuration.GetIsForcedOffline?.Invoke() == true;
            if (isForcedOffline)
            {
                var errorType = NetworkTaskException.ErrorType.LostInternet;
                var message = NetworkTaskException.GetMessageForNetworkError(errorType);
                _messenger.PublishAsync(new ConnectionMessage(this, false));
                throw new NetworkTaskException(errorType, message);
            }
        }

        /// <summary>
        /// Logs nothing unless ShouldLogAllRequests is set; it records the path and query and
        /// whether the cookie value is empty, never the cookie itself.
        /// </summary>
        private void LogRequestStart(HttpRequestMessage request)
        {
            var logger = Configuration.ShouldLogAllRequests ? Configuration.Logger : null;
            if (logger != null)
            {
                var url = request.RequestUri.PathAndQuery;
                logger.Log(MessageLevel.Debug, MessageSensitivity.Internal,
                    $"InstanceId: {Configuration.CommonHeaders.InstanceId} " +
                    $"BaseUrl: {Configuration.BaseUrl} " +
                    $"AuthCookieEmpty: {string.IsNullOrEmpty(Configuration.AuthCookie?.Value)}\n" +
                    $"Sending request for `{url}`"
                );
            }
        }

        /// <summary>
        /// Uses the same path and query as LogRequestStart; the elapsed time covers only the base
        /// send, not the header setup.
        /// </summary>
        private void LogRequestEnd(HttpRequestMessage request, HttpResponseMessage response, Stopwatch stopwatch)
        {
            var logger = Configuration.ShouldLogAllRequests ? Configuration.Logger : null;
            if (logger != null)
            {
                var elapsedMilliseconds = stopwatch.ElapsedMilliseconds;
                var url = request.RequestUri.PathAndQuery;
                if (response != null)
                {
                    var statusCode = response.StatusCode;
                    logger.Log(MessageLevel.Debug, MessageSensitivity.Internal,
                        $"Received {(int)statusCode} {statusCode} response after {elapsedMilliseconds} ms for `{url}`"
                    );
                }
                else
                {
                    logger.Log(MessageLevel.Error, MessageSensitivity.Internal,
                        $"Encountered exception after {elapsedMilliseconds} ms for `{url}`"
                    );
                }
            }
        }
    }
}
