using System;

namespace Shared.Logging
{
    /// <summary>
    /// Times network calls with start and end events named after the call; the end event carries
    /// the status Value. Errors are logged separately as an untimed event under NetworkError.Error.
    /// </summary>
    public static class NetworkingLogger
    {
        private const string UriPath = "Uri Path";

        public static void NetworkingStarted(NetworkCall networkCall)
        {
            new AnalyticsEvent(AnalyticsEventType.Networking, networkCall, true).Log();
        }
        public static void NetworkingEnded(NetworkCall networkCall, NetworkStatus status)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Networking, networkCall, true);
            // The status is attached to the end event only; the start carries no parameters.
            analyticsEvent.AddParameter("Status", status.Value);
            analyticsEvent.EndLog();
        }
        public static void NetworkingError(NetworkStatus status, Uri uri)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Networking, NetworkError.Error);
            analyticsEvent.AddParameter("Status", status.Value);
            analyticsEvent.AddParameter(UriPath, uri.PathAndQuery);
            analyticsEvent.Log();
        }
    }
}
