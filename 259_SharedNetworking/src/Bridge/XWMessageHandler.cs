/*
 * Wraps each request sent through the native handler. SendAsync first stops when the configuration
 * reports forced offline. Otherwise it adds the auth cookie and the common headers, registers
 * progress if the delegate is still alive, and times the call, logging its start and outcome when
 * request logging is on. The shared HttpConfiguration is read again on every send for the cookie,
 * headers, offline check and logger.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Shared.Logging;
using Shared.Networking.Message;
using Shared.Networking.Errors;
using Shared.IoC;
using Shared.Networking.Config;
using Shared.Networking.Bridge;
using TinyMessenger;
using System.Diagnostics;

namespace Shared.Networking.Bridge
{
    internal class XWMessageHandler : ModernHttpClient.NativeMessageHandler
    {
        /// <summary>
        /// Resolved from the IoC container at construction; the shown code uses it only to announce
        /// the forced-offline state.
        /// </summary>
        private readonly ITinyMessengerHub _messenger;

        public XWMessageHandler(HttpConfiguration configuration) : this(configuration, false, false)
        {
        }

        /// <summary>
        /// The timeout is taken from requestTimeoutOverride in seconds first, then from the
        /// configured request timeout. For example, an override of 30 gives 30 seconds whatever the
        /// configuration says, and with neither set the base timeout is left unchanged.
        /// </summary>
        public XWMessageHandler(HttpConfiguration configuration, bool throwOnCaptiveNetwork, bool customSslVerification, int? requestTimeoutOverride = null) : base(throwOnCaptiveNetwork, customSslVerification)
        {
            _messenger = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            Configuration = configuration;

            // Priority to request timeout override
            if (requestTimeoutOverride.HasValue)
            {
                Timeout = TimeSpan.FromSeconds(requestTimeoutOverride.Value);
            }
            else if (configuration.HttpRequestTimeout.HasValue)
            {
                Timeout = configuration.HttpRequestTimeout.Value;
            }
        }

		/// <summary>
		/// SendAsync dereferences this on every request, so it has to be assigned before the first
		/// send.
		/// </summary>
		public WeakReference<ModernHttpClient.ProgressDelegate> ProgressHandler { get; set; }

		public HttpConfiguration Configuration { get; set; }

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Runs before any header work, so a forced-offline state throws before the request is
            // touched or sent.
            HandleForcedOffline();

            var authCookie = Configuration.AuthCookie;
            if (authCookie != null)
                request.Headers.Add("Cookie", $"{authCookie.Name}={authCookie.Value}");

            var headers = Configuration.CommonHeaders;
            // Each header is skipped when its value is empty or when the request already carries
            // it.
            AddHeaderIfExists(request, "instanceId", headers.InstanceId.ToString());
            AddHeaderIfExists(request, "deviceId", headers.DeviceId);
            AddHeaderIfExists(request, "cultureCode", headers.CultureCode);

            // Don't overwrite an existing value, because we may want to override default auth behavior in some cases
            AddHeaderIfExists(request, "Authorization", headers.Token);

            ModernHttpClient.ProgressDelegate d;
            if (ProgressHandler.TryGetTarget(out d))
                RegisterForProgress(request, d);

            LogRequestStart(request);

            var stopwatch = new Stopwatch();
            stopwatch.Start();
            // Stays null unless the base handler returns, which lets the end log tell a response
            // from an exception.
            HttpResponseMessage response = null;
            try
            {
                response = await base.SendAsync(request, cancellationToken);
                return response;
            }
            finally
            {
                // End logging runs on both success and failure, and any exception still reaches
                // the caller.
                stopwatch.Stop();
                LogRequestEnd(request, response, stopwatch);
            }
        }

        private static void AddHeaderIfExists(HttpRequestMessage request, string key, string value)
        {
            if (!string.IsNullOrEmpty(value) && !request.Headers.Contains(key))
                request.Headers.Add(key, value);
        }

        private void HandleForcedOffline()
        {
            // If no GetIsForcedOffline delegate is set, the comparison with true fails and the
            // request proceeds.
            if (Configuration.GetIsForcedOffline?.Invoke() == true)
            {
                var errorType = NetworkTaskException.ErrorType.OfflineForced;
                var errorMessage = NetworkTaskException.GetMessageForNetworkError(errorType, -1);

                // The disconnected message is published asynchronously and is not awaited before
                // the exception is thrown.
                _messenger.PublishAsync(new ConnectionMessage(this, false));

                throw new NetworkTaskException(errorType, errorMessage);
            }
        }

        private void LogRequestStart(HttpRequestMessage request)
        {
            // Logs only when ShouldLogAllRequests is set and a logger exists, and it records only
            // whether the cookie value is empty, not the value itself.
            var logger = Configuration.ShouldLogAllRequests ?
                         Configuration.Logger : null;

            if (logger != null)
            {
                var pathAndQuery = request.RequestUri.PathAndQuery;
                logger.Log(MessageLevel.Info, MessageSensitivity.Anonymous,
                           $"InstanceId: {Configuration.CommonHeaders.InstanceId} " +
                           $"BaseUrl: {Configuration.BaseUrl} " +
                           $"AuthCookieEmpty: {string.IsNullOrEmpty(Configuration.AuthCookie?.Value)}\n" +
                           $"Sending request for `{pathAndQuery}`");
            }
        }

        private void LogRequestEnd(HttpRequestMessage request, HttpResponseMessage response, Stopwatch stopwatch)
        {
            var logger = Configuration.ShouldLogAllRequests ?
                                      Configuration.Logger : null;
            if (logger != null)
            {
                var elapsedMs = stopwatch.ElapsedMilliseconds;
                var pathAndQuery = request.RequestUri.PathAndQuery;

                // A null response means the base send threw, so a warning with the elapsed time
                // replaces the status. A 404 would log as "Received 404 NotFound response after
                // 120 ms".
                if (response != null)
                {
                    var responseStatusCode = response.StatusCode;
                    logger.Log(MessageLevel.Info, MessageSensitivity.Anonymous, $"Received {(int)responseStatusCode} {responseStatusCode} response after {elapsedMs} ms for `{pathAndQuery}`");
                }
                else
                {
                    logger.Log(MessageLevel.Warning, MessageSensitivity.Anonymous, $"Encountered exception after {elapsedMs} ms for `{pathAndQuery}`");
                }
            }
        }
    }
}
