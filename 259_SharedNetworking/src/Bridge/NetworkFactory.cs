/*
 * Creates a new message handler, HttpClient and Refit client on each Resolve call, optionally
 * overriding the base URL and the per-request timeout. It then connects the handler's progress
 * reports to the returned bridge.
 */
using System;
using TinyMessenger;
using System.Net.Http;
using System.Reflection;
using ModernHttpClient;
using Refit;
using Shared.Networking.Config;
using Shared.IoC;

namespace Shared.Networking.Bridge
{
	class NetworkFactory : INetworkFactory
	{
		public HttpConfiguration Configuration { get; set; }

		public INetworkErrorBridge<TaskType> Resolve<TaskType>(string baseUrl = null, int? requestTimeoutOverride = null)
		{
			var messageHandler = new XWMessageHandler(Configuration, false, true, requestTimeoutOverride);
			var httpClient = new HttpClient(messageHandler);
			httpClient.BaseAddress = new Uri(baseUrl ?? Configuration.BaseUrl);

			if (Configuration.HttpClientTimeout.HasValue)
				httpClient.Timeout = Configuration.HttpClientTimeout.Value;

			var settings = new RefitSettings {
				ContentSerializer = new NewtonsoftJsonContentSerializer(),
				TransportExceptionFactory = (request, exception, cancellationToken) => exception,
				UrlParameterFormatter = new UrlParameterFormatter()
			};

			var bridge = new NetworkErrorBridge<TaskType>(RestService.For<TaskType>(httpClient, settings), Configuration);
			// The delegate is held through a WeakReference, so the handler alone does not keep the
			// bridge alive.
			messageHandler.ProgressHandler = new WeakReference<ProgressDelegate>(bridge.ProgressHandler);
			return bridge;
		}

		private class UrlParameterFormatter : DefaultUrlParameterFormatter
		{
			public override string Format(object parameterValue, ICustomAttributeProvider parameterInfo, Type type)
			{
				if (parameterValue is DateTime)
				{
					// DateTime URL parameters use the round-trip "O" format, which keeps
					// fractional seconds and time-zone information; other types use Refit's
					// default formatting.
					return ((DateTime)parameterValue).ToString("O");
				}
				else
				{
					return base.Format(parameterValue, parameterInfo, type);
				}
			}
		}
	}
}
