/*
 * Builds a Refit client for a given API interface on top of one shared native message handler,
 * reads the base URL and timeout from Configuration on each call, and wraps the client in a
 * NetworkErrorBridge that translates its errors.
 */
using System;
using Shared.Networking.Config;
using ModernHttpClient;
using System.Net.Http;
using TinyMessenger;
using Newtonsoft.Json;
using Refit;

namespace Shared.Networking.Bridge
{
    internal class ClaimXNetworkFactory : IClaimXNetworkFactory
    {
        NativeMessageHandler _messageHandler = new NativeMessageHandler(false, false);
        public HttpConfiguration Configuration { get; set; }

        public INetworkErrorBridge<ClaimXApi> Resolve<ClaimXApi>()
        {
            // Passing false means disposing this client leaves the shared handler usable for the
            // next Resolve.
            var httpClient = new HttpClient(_messageHandler, false);
            httpClient.BaseAddress = new Uri(Configuration.BaseUrl);
            if (Configuration.HttpClientTimeout.HasValue)
                httpClient.Timeout = Configuration.HttpClientTimeout.Value;

            var jsonSerializerSettings = new JsonSerializerSettings();
            jsonSerializerSettings.TypeNameHandling = TypeNameHandling.None;
            var settings = new RefitSettings(new NewtonsoftJsonContentSerializer(jsonSerializerSettings));
            // Returning the exception unchanged lets the bridge's HttpRequestException,
            // WebException and TaskCanceledException handlers see the original type.
            settings.TransportExceptionFactory = (request, exception, cancellationToken) => exception;

            var api = RestService.For<ClaimXApi>(httpClient, settings);

            return new NetworkErrorBridge<ClaimXApi>(api, Configuration);
        }
    }

}
