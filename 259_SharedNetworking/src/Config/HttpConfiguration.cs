/*
 * Holds the settings shared by the network factories and bridges. The factories read BaseUrl and
 * HttpClientTimeout on each Resolve, and the bridge uses Logger, NetworkActivity,
 * ErrorMessageBuilder and the deauthentication handler.
 */
using System;
using System.Net;
using Shared.Networking.Bridge;
using Shared.Logging;

namespace Shared.Networking.Config
{
	public class HttpConfiguration
	{
		public string BaseUrl { get; set; }
		public CommonHeaders CommonHeaders { get; set; }
		public Cookie AuthCookie { get; set; }
		public IMobileLogger Logger { get; set; }
		public bool ShouldLogAllRequests { get; set; }
		public INetworkActivity NetworkActivity { get; set; }
		public TimeSpan? HttpClientTimeout { get; set; }
		public TimeSpan? HttpRequestTimeout { get; set; }
		/// <summary>
		/// The default handler never asks for a retry.
		/// </summary>
		public IServerDeauthenticationHandler ServerDeauthenticationHandler { get; set; } = new ServerDeauthenticationHandler();
		public IErrorMessageBuilder ErrorMessageBuilder { get; set; }
		public Func<bool> GetIsForcedOffline { get; set; }
	}
}
