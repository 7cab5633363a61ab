/*
 * Builds Refit clients that send an API key header on every request. Each Resolve call creates a
 * fresh message handler and HttpClient from the stored configuration and wraps the Refit client in
 * a NetworkErrorBridge. It then points the handler's progress reporting at that bridge.
 */
using System;
using Refit;

using Shared.Networking.Api;
using Shared.Networking.Config;
using ModernHttpClient;
using TinyMessenger;
using System.Net.Http;
using System.Threading;
using Shared.Logging;
using Shared.Networking.Message;
using Shared.Networking.Errors;
using Shared.IoC;
namespace Shared.Networking.Bridge
{
    public class SmartServicesNetworkFactory : ISmartServicesNetworkFactory
    {
        public SmartServicesNetworkFactory(HttpConfiguration configuration, string apiKey)
        {
            Configuration = configuration;
            APIKey = apiKey;
        }

        public HttpConfiguration Configuration { get; }

        public string APIKey { get; }

        public INetworkErrorBridge<TaskType> Resolve<TaskType>()
        {
            // Captive-network throwing stays off, and custom SSL verification is turned on.
            var httpHandler = new XWMessageHandler(Configuration, false, true);
            var httpClient = new HttpClient(httpHandler)
            {
                BaseAddress = new Uri(Configuration.BaseUrl)
            };

            httpClient.DefaultRequestHeaders.Add("x-api-key", APIKey);

            // Without a configured timeout, the HttpClient keeps its own default.
            if (Configuration.HttpClientTimeout.HasValue)
            {
                httpClient.Timeout = Configuration.HttpClientTimeout.Value;
            }

            var taskBridge = new NetworkErrorBridge<TaskType>(RestService.For<TaskType>(httpClient, new RefitSettings(new NewtonsoftJsonContentSerializer()) { TransportExceptionFactory = (request, exception, cancellationToken) => exception }), Configuration);
            // This must come after the bridge exists and before any request, because the handler
            // reads ProgressHandler on every send. The weak reference keeps the handler from
            // holding the bridge's delegate alive.
            httpHandler.ProgressHandler = new WeakReference<ProgressDelegate>(taskBridge.ProgressHandler);

            return taskBridge;
        }
    }
}
