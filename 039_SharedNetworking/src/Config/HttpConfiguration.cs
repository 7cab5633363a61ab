/*
 * Holds the settings the networking layer is built from: base address, shared headers, auth
 * cookie, logging, activity display, timeouts, error-message builder and an offline check. Every
 * property except ServerDeauthenticationHandler starts null, false or unset. The two timeouts are
 * nullable, so leaving one unset can be told apart from setting a zero span.
 */
using System;
using System.Net;
using Shared.Logging;
using Shared.Networking.Bridge;

namespace Shared.Networking.Config
{
    public class HttpConfiguration
    {
        public string BaseUrl { get; set; }
        public CommonHeaders CommonHeaders { get; set; }
        public IServerDeauthenticationHandler ServerDeauthenticationHandler { get; set; } = new ServerDeauthenticationHandler();
        public Cookie AuthCookie { get; set; }
        public IMobileLogger Logger { get; set; }
        public bool ShouldLogAllRequests { get; set; }
        public INetworkActivity NetworkActivity { get; set; }
        public TimeSpan? HttpClientTimeout { get; set; }
        public TimeSpan? HttpRequestTimeout { get; set; }
        public IErrorMessageBuilder ErrorMessageBuilder { get; set; }
        public Func<bool> GetIsForcedOffline  { get; set; }
    }
}
