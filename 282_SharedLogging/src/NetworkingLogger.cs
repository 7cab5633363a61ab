/*
 * Logs network calls. NetworkingStarted and NetworkingEnded start and end an interval event for a
 * call, and the end adds the call's status. NetworkingError logs a single error event with the
 * status and the request path.
 */
using System;
using Sketch;

namespace Shared.Logging
{
	public static class NetworkingLogger
	{
		const string UriPath = "Uri Path";

		public static void NetworkingStarted(NetworkCall networkCall)
		{
			new AnalyticsEvent(AnalyticsEventType.Networking, networkCall, true).Log();
		}

		public static void NetworkingEnded(NetworkCall networkCall, NetworkStatus status)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Networking, networkCall, true);
			analyticsEvent.AddParameter("Status", status.Value);
			analyticsEvent.EndLog();
		}

		public static void NetworkingError(NetworkStatus status, Uri uri)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Networking, NetworkError.Error, isInterval: false);
			analyticsEvent.AddParameter("Status", status.Value);
			analyticsEvent.AddParameter(UriPath, uri.PathAndQuery);
			analyticsEvent.Log();
		}
	}
}
