using System;
using System.Net;

// These classes are an alternative to asynchronous callbacks.
//
// There are a lot of factors that can lead to a failed/incomplete price sheet download.
// Most of those factors are outside our control. Generic exceptions are of little use
// because they cannot tell the user *what* is wrong with their environment.
// These classes have been purpose-built with users' needs in-mind
//
namespace Ixrerio.Busi.Windows.ECS
{
	/// <summary>
	/// Types of status associated with a price sheet download
	/// </summary>
	public class DownloadStatus
	{
		/// <summary>
		/// Set when the validity period of the currently-downloaded web service
		/// response in the slot for this country has expired.
		/// </summary>
		public static DownloadStatus DownloadPending { get; } = new DownloadStatus();

		/// <summary>
		/// Cannot request always-on updates for a country (or source language) that
		/// isn't valid
		/// </summary>
		public static DownloadStatus NotRequestedBecauseCountryInvalid { get; } = new DownloadStatus();

		/// <summary>
		/// Offer url is blank
		/// </summary>
		public static DownloadStatus EmptyUrl { get; } = new DownloadStatus();

		/// <summary>
		/// The server refused the request with HTTP 403 Forbidden. This is
		/// reported separately because it's a common issue.
		/// </summary>
		public static DownloadStatus RequestFailed403 { get; } = new DownloadStatus();

		/// <summary>
		/// Server successfully responded with any HTTP status code.
		/// </summary>
		public bool ReceivedResponse => this is ResponseReceived;

		/// <summary>
		/// This download attempt issued a web request but there was no response because the
		/// name did not resolve. This means the network environment is configured badly.
		/// </summary>
		/// <param name="host">host name that can't be resolved</param>
		public static DownloadStatus RemoteNameNotResolved(string host)
		{
			// Each call makes a new instance carrying the host, unlike the shared singleton
			// statuses, so compare these by type rather than by reference.
			return new RemoteNameNotResolved(host);
		}

		/// <summary>
		/// Status for a web exception: unresolved host, 403 Forbidden, or a generic exception
		/// </summary>
		public static DownloadStatus FromWebException(string ecsUrl, WebException e)
		{
			// Name resolution is checked first because no HTTP response exists in that case; the
			// host is taken from the configured URL instead.
			if (e.Status == WebExceptionStatus.NameResolutionFailure)
			{
				// Throws if ecsUrl is not an absolute URI, so a bad URL surfaces as an exception
				// here rather than as a status.
				return RemoteNameNotResolved(new Uri(ecsUrl).Host);
			}

			// Response is null or not an HTTP response for transport failures, so the
			// null-conditional yields null and the check falls through.
			if ((e.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Forbidden)
			{
				return RequestFailed403;
			}

			// Any other HTTP status or transport failure ends here, keeping the exception so its
			// details can be reported.
			return new ExceptionThrown(e);
		}

		/// <summary>
		/// Generic exception due to reasons we haven't handled completely
		/// </summary>
		public static DownloadStatus FromGenericException(Exception e)
		{
			return new ExceptionThrown(e);
		}

		/// <summary>
		/// Status for a received response body
		/// </summary>
		public static DownloadStatus FromResponse(string responseBody)
		{
			// The body may be an error page, since any HTTP status counts as received; callers
			// must still check its content.
			return new ResponseReceived(responseBody);
		}
	}

	/// <summary>
	/// Web service responded with any HTTP status code.
	/// </summary>
	public class ResponseReceived : DownloadStatus
	{
		/// <summary>
		/// Body of response 
		/// </summary>
		public string ResponseBody { get; }

		/// <summary>
		/// Construct a response received object
		/// </summary>
		public ResponseReceived(string responseBody)
		{
			ResponseBody = responseBody;
		}
	}

	/// <summary>
	/// All other errors
	/// </summary>
	public class ExceptionThrown : DownloadStatus
	{
		/// <summary>
		/// The exception that was thrown.
		/// </summary>
		public Exception Exception { get; }

		/// <summary>
		/// Construct the exception thrown
		/// </summary>
		public ExceptionThrown(Exception e)
		{
			Exception = e;
		}
	}


	/// <summary>
	/// Host of url back-end containing ECS webservice would not resolve
	/// </summary>
	public class RemoteNameNotResolved : DownloadStatus
	{
		/// <summary>
		/// Host name that could not be resolved.
		/// </summary>
		public string Host { get; }

		/// <summary>
		/// Construct the remote name not resolved
		/// </summary>
		public RemoteNameNotResolved(string host)
		{
			Host = host;
		}
	}
}
