/*
 * Builds a fresh error bridge on each call: a new XWMessageHandler and HttpClient, a Refit client
 * for the requested interface, and a link that lets the handler push transfer progress to the
 * bridge. No client or handler is shared between Resolve calls. A passed baseUrl replaces the
 * configured one for that bridge only.
 */
using System;
using System.Net.Http;
using System.Reflection;

using Shared.Networking.Config;
using Shared.Networking.Bridge;

using Refit;
using ModernHttpClient;
using Shared.Networking.Errors;

namespace Shared.Networking.Bridge
{
    internal class NetworkFactory : INetworkFactory
    {
        public HttpConfiguration Configuration { get; set; }

        public INetworkErrorBridge<TaskType> Resolve<TaskType>(string baseUrl = null, int? requestTimeoutOverride = null)
        {
            // Turns on custom SSL verification and passes the per-call timeout override, which
            // wins over the configured request timeout.
            var messageHandler = new XWMessageHandler(Configuration, false, true, requestTimeoutOverride);

            var client = new HttpClient(messageHandler)
            {
                BaseAddress = new Uri(baseUrl ?? Configuration.BaseUrl),
            };

            // The HttpClient timeout keeps its default unless the configuration sets one.
            if (Configuration.HttpClientTimeout.HasValue)
            {
                client.Timeout = Configuration.HttpClientTimeout.Value;
            }

            var settings = new RefitSettings();
            // We need to replace the url parameter formatter so that our date time models
            // will send exactly the dates they want
            settings.UrlParameterFormatter = new UrlParameterFormatter();

            var bridge = new NetworkErrorBridge<TaskType>(RestService.For<TaskType>(client, settings), Configuration);

            // The bridge receives the progress reported by the message handler
            messageHandler.ProgressHandler = new WeakReference<ProgressDelegate>(bridge.ProgressHandler);

            return bridge;
        }

        /// <summary>
        /// Sends DateTime parameters in the round-trip "O" format, which keeps fractional seconds
        /// and kind information; every other value uses Refit's default formatting.
        /// </summary>
        private class UrlParameterFormatter : DefaultUrlParameterFormatter
        {
            public override string Format(object parameterValue, ParameterInfo parameterInfo)
            {
                var dt = parameterValue as DateTime? ?? default(DateTime);
                if (parameterValue is DateTime)
                {
                    return dt.ToString("O");
                }
                return base.Format(parameterValue, parameterInfo);
            }
        }
    }
}
