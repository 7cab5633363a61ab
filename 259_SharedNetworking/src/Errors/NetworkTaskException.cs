using System;
using System.Net;
using System.Net.Http.Headers;
using Shared.Res;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Errors
{
	/// <summary>
	/// Carries a typed error category plus a user-facing message built from resource strings.
	/// </summary>
	public class NetworkTaskException : Exception
	{
		public NetworkTaskException(ErrorType error, string message, Exception innerException = null) :
			base(message, innerException)
		{
			Error = error;
		}

		public NetworkTaskException(ErrorType error, Exception innerException = null) :
			this(error, GetMessageForNetworkError(error), innerException)
		{

		}

		public ErrorType Error { get; private set; }

		public string URI { get; set; }

		public HttpRequestHeaders RequestHeaders { get; set; }

		public enum ErrorType
		{
			Unknown,
			LostInternet,
			TimedOut,
			NotAuthorized,
			BadRequest,
			NotFound,
			Conflict,

			SSLTrustFailure,
			PriceListRequested,
			ProxyRequired,
			TaskCanceled,

			InvalidInput,

			// Named by XWMessageHandler, which no version of the enum held; added at the end, no number moved.
			OfflineForced,

			// Named by 281 (Shared's DownloadPriceList), which no version of the enum held; added at the end, no number moved.
			NetworkDidNotReturnPriceList,

			// Named by 281 (Shared's sign-in, sync and notifications) for members this enum holds under another name; added at the end as the same numbers, no number moved.
			Timeout = TimedOut,
			NetworkTimeout = TimedOut,
			Unauthorized = NotAuthorized,
			BadRequestException = BadRequest,
			NotFoundException = NotFound,
			NoInternet = LostInternet,
			NoConnectionException = LostInternet,
			SslException = SSLTrustFailure,

			// Named by 281 (Shared's sign-in, sync and notifications), which no version of the enum held; added at the end, no number moved.
			UnspecifiedNetworkFailure = NetworkDidNotReturnPriceList + 1,
			Network,
			HttpFailure,
			AUTHEXCEPTION,
			AuthenticationRequired,
			InvalidCredential,
			InvalidCredentialsGrant,
			InvalidGrant,
			InvalidUserNamePassword,
			RenewBadCredentials,

			// Named by 144 (DataMigrationTool: the cloud refused a project upload, which is then archived), which no version of the enum held; added at the end, no number moved.
			Archive,

			// Named by 275 (the app's user-record sync), which no version of the enum held; added at the end, no number moved.
			DeniedAccess
		}

		/// <summary>
		/// A statusCode of -1 means none was given. Unmapped types then show "NTE:" plus the enum
		/// number, for example "NTE:4" for BadRequest.
		/// </summary>
		public static string GetMessageForNetworkError(ErrorType error, int statusCode = -1)
		{
			switch (error)
			{
				case ErrorType.SSLTrustFailure:
					return RS.SERVER_COMMUNICATION_ERROR_SSL;
				case ErrorType.LostInternet:
				case ErrorType.ProxyRequired:
					return RS.SERVER_COMMUNICATION_ERROR_NO_INTERNET;
				case ErrorType.TimedOut:
					return RS.SERVER_COMMUNICATION_ERROR_TIMEOUT;
				case ErrorType.NotAuthorized:
					return RS.SERVER_COMMUNICATION_ERROR_LOGGED_OUT;
				case ErrorType.NotFound:
					return RS.SERVER_ITEM_NOT_FOUND;
				case ErrorType.TaskCanceled:
					return RS.SERVER_COMMUNICATION_ERROR_TASK_CANCELED;
				default:
					return statusCode == -1 ?
						RS.SERVER_COMMUNICATION_ERROR_UNKNOWN_ERROR_CODE("NTE:" + (int)error) :
						RS.SERVER_COMMUNICATION_ERROR_SERVER_ERROR(statusCode);
			}
		}

		/// <summary>
		/// Overrides messages for price-list downloads. For Unknown the server's own message is
		/// shown if one was given.
		/// </summary>
		public static string GetMessageForPricelistDownloadNetworkError(NetworkTaskException exception, string zipOrPricelistCode)
		{
			switch (exception.Error)
			{
				case ErrorType.NotAuthorized:
					return RS.SERVER_COMMUNICATION_ERROR_LOGGED_OUT;
				case ErrorType.NotFound:
					return RS.ERROR_PRICE_LIST_NOT_FOUND(zipOrPricelistCode);
				case ErrorType.BadRequest:
					return RS.ERROR_NO_ZIP_MATCH;
				case ErrorType.Unknown:
					if (!string.IsNullOrEmpty(exception.Message))
					{
						return exception.Message;
					}
					
					return RS.ERROR_SERVER_RESPONSE;
				default:
					return GetMessageForNetworkError(exception.Error);
			}
		}

		/// <summary>
		/// Translate a WebException thrown as a result of network failure into a NetworkTaskException
		/// </summary>
		/// <param name="webException">WebException instance</param>
		public static NetworkTaskException FromWebException(WebException webException)
		{
			var response = webException.Response as HttpWebResponse;
			ErrorType error = ErrorType.Unknown;

			switch (webException.Status)
			{
				case WebExceptionStatus.ConnectFailure:
				case WebExceptionStatus.NameResolutionFailure:
					error = ErrorType.LostInternet;
					break;
				case WebExceptionStatus.Timeout:
					error = ErrorType.TimedOut;
					break;
				case WebExceptionStatus.TrustFailure:
				case WebExceptionStatus.SecureChannelFailure:
					error = ErrorType.SSLTrustFailure;
					break;
			}

			// HTTP status is consulted only when the transport status did not classify the error.
			// A 500 is reported to users as a lost connection.
			if (error == ErrorType.Unknown && response != null)
			{
				switch (response.StatusCode)
				{
					case HttpStatusCode.ProxyAuthenticationRequired:
						error = ErrorType.ProxyRequired;
						break;
					case HttpStatusCode.InternalServerError:
						error = ErrorType.LostInternet;
						break;
				}
			}

			var message = GetMessageForNetworkError(error);
			// The HTTP status code, URI and headers are not copied onto the result.
			return new NetworkTaskException(error, message);
		}

		public static NetworkTaskException CreateUnknown()
		{
			var error = ErrorType.Unknown;
			var message = GetMessageForNetworkError(error);

			return new NetworkTaskException(error, message);
		}

		public HttpStatusCode? StatusCode { get; set; }
	}
}
