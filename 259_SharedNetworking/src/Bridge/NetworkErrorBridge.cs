/*
 * Runs calls against a Refit-generated API instance and gives their outcomes one shape. A result
 * gets its error text filled in and triggers a connection-up message, while failures are rethrown
 * as NetworkTaskException. Each public Execute overload may store a progress callback and then
 * funnels into ExecuteInternal. The non-generic overloads wrap the task so it returns true and
 * reuse the generic path. The factory wires ProgressHandler to the message handler, and a 401 can
 * trigger one retry through the configured deauthentication handler.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Refit;
using TinyMessenger;
using Shared.Networking.Config;
using Shared.Networking.Errors;
using Shared.Networking.Message;
using Shared.Logging;
using Shared.IoC;
using System.Linq;
using System.Collections.Generic;

namespace Shared.Networking.Bridge
{
	internal class NetworkErrorBridge<TaskType> : INetworkErrorBridge<TaskType>
	{
		/// <summary>
		/// The hub is resolved from the IoC container when the bridge is constructed, so it must be
		/// registered before any factory creates a bridge.
		/// </summary>
		private readonly ITinyMessengerHub _messenger = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
		private readonly TaskType _task;
		private readonly HttpConfiguration _config;
		/// <summary>
		/// The Execute overloads set these progress fields and never clear them, so a callback
		/// stays active for later calls on the same bridge.
		/// </summary>
		private Action<float> _progressPercent;
		private IProgress<float> _iprogress;
		private Action<long, long> _progressBytes;

		public NetworkErrorBridge(TaskType task, HttpConfiguration config)
		{
			_task = task;
			_config = config;
		}

		public Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, Action<float> progress)
		{
			_progressPercent = progress;
			return ExecuteInternal(networkTask);
		}
        

		public Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, IProgress<float> progress)
		{
			_iprogress = progress;
			return ExecuteInternal(networkTask);
		}

		public Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, Action<long, long> progress)
		{
			_progressBytes = progress;
			return ExecuteInternal(networkTask);
		}

		public Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, bool handleDeauth)
		{
			return ExecuteInternal(networkTask, handleDeauth);
		}


		public Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask)
		{
			return ExecuteInternal(networkTask);
		}

		#region Internal API

		/// <summary>
		/// Exceptions thrown inside a catch block are not caught by the sibling catches. The retry
		/// result and the rethrown NetworkTaskExceptions therefore leave this method directly, and
		/// only the finally block still runs.
		/// </summary>
		private async Task<ReturnType> ExecuteInternal<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, bool handleDeauth = true)
		{
			try
			{
				// The finally block turns this off again, so the indicator clears on success, on
				// failure and after a retry.
				SetNetworkActivityVisible(true);
				var result = await networkTask.Invoke(_task);
				// The caller receives a result whose ErrorMessage is already filled in.
				_config?.ErrorMessageBuilder?.BuildErrorMessage(result);
				_messenger?.PublishAsync(new ConnectionMessage(this, true));
				return result;
			}
			catch (ApiException apiEx)
			{
				var errorType = GetExceptionErrorFromStatusCode(apiEx.StatusCode);
				var message = GetMessageForServerError(apiEx);

				// Unknown statuses and timeouts are logged. 400, 404, 409 and 401 responses skip
				// logging and are thrown below.
				if (errorType == NetworkTaskException.ErrorType.Unknown || apiEx.StatusCode == HttpStatusCode.GatewayTimeout || apiEx.StatusCode == HttpStatusCode.RequestTimeout)
				{
					LogTimeoutAnalytic(errorType, apiEx.StatusCode, apiEx.Uri);
					_config?.Logger.Log(MessageLevel.Error, MessageSensitivity.Anonymous, GetApiExceptionLogMessage(apiEx, message));
				}
				else if(handleDeauth && errorType == NetworkTaskException.ErrorType.NotAuthorized)
				{
					var message401 = new ServerDeauthenticationMessage(this);
					// The default ServerDeauthenticationHandler publishes a deauthentication
					// message and returns false. Without a custom handler, the 401 is therefore
					// thrown as NotAuthorized.
					if(_config != null && await _config.ServerDeauthenticationHandler.HandleServerDeauthentication(_messenger, message401))
					{
						// The retry runs with handleDeauth false, so a second 401 is thrown
						// instead of retrying again.
						return await ExecuteInternal(networkTask, false);
					}
				}
				throw new NetworkTaskException(errorType, message)
				{
					URI = apiEx.Uri.ToString(),
					StatusCode = apiEx.StatusCode,
					RequestHeaders = apiEx.RequestMessage?.Headers
				};
			}
			catch (HttpRequestException httpRequestEx)
			{
				// When the HttpRequestException wraps a WebException, it gets the same mapping and
				// connection notification as a directly thrown one.
				var webEx = httpRequestEx.InnerException as WebException;
				if(webEx != null)
				{
					throw ProcessWebException(webEx);
				}

				_config?.Logger.LogException(ExceptionLevel.Error, httpRequestEx);
				throw NetworkTaskException.CreateUnknown();
			}
			catch (WebException webEx)
			{
				throw ProcessWebException(webEx);
			}
			catch (TaskCanceledException timeoutEx)
			{
				// HttpClient reports its own Timeout by cancelling the request, so any
				// TaskCanceledException here is reported as TimedOut.
				_config?.Logger.LogException(ExceptionLevel.Error, timeoutEx);
				var message = NetworkTaskException.GetMessageForNetworkError(NetworkTaskException.ErrorType.TimedOut);
				throw new NetworkTaskException(NetworkTaskException.ErrorType.TimedOut, message, timeoutEx);
			}
			catch (Exception ex)
			{
				
				// Only exceptions from the call itself reach this block, such as a
				// NetworkTaskException thrown inside networkTask. Timeouts and 401s of that type
				// are rethrown without logging.
				if (ShouldLogException(ex))
				{
					_config?.Logger.LogException(ExceptionLevel.Error, ex);
				}

				var ntEx = ex as NetworkTaskException;
				if (ntEx != null) throw ntEx;

				throw NetworkTaskException.CreateUnknown();
			}
			finally
			{
				SetNetworkActivityVisible(false);
			}
		}

		NetworkTaskException ProcessWebException(WebException webEx)
		{
			//This error happens when we try to connect to the server but cannot reach it.
			var exception = NetworkTaskException.FromWebException(webEx);
			// Only LostInternet publishes a connection-down message; other web errors are returned
			// without notifying subscribers.
			if (exception.Error == NetworkTaskException.ErrorType.LostInternet)
			{
				_messenger.PublishAsync(new ConnectionMessage(this, false));
			}

			return exception;
		}

		bool ShouldLogException(Exception e)
		{
			var ex = e as NetworkTaskException;
			if (ex == null) return true;

			//We do not want to log time outs or authorization errors to the analytics engine.
			switch (ex.Error)
			{
				case NetworkTaskException.ErrorType.TimedOut:
				case NetworkTaskException.ErrorType.NotAuthorized:
					return false;
			}
			return true;
		}

		void SetNetworkActivityVisible(bool visible)
		{
			var iCare = _config.NetworkActivity;

			// NetworkActivity is optional; when none is configured, toggling the indicator does
			// nothing.
			if (iCare != null)
			{
				iCare.IsNetworkActivityVisible = visible;
			}
		}

		internal void ProgressHandler(long bytes, long totalBytes, long totalBytesExpected)
		{
			// This is a fraction from 0 to 1, not a percentage: 512 of 2048 expected bytes gives
			// 0.25. Because it is float division, a zero expected size yields NaN or Infinity
			// instead of throwing.
			var p = (float)totalBytes / (float)totalBytesExpected;
			_progressPercent?.Invoke(p);
			_iprogress?.Report(p);
			_progressBytes?.Invoke(totalBytes, totalBytesExpected);
		}
		#endregion

		#region Refit 0.24.0 -> Shared.Networking adapters

		/// <summary>
		/// Only these status codes get a specific type. Anything else, such as 500, becomes
		/// Unknown, and ExecuteInternal logs it.
		/// </summary>
		NetworkTaskException.ErrorType GetExceptionErrorFromStatusCode(HttpStatusCode statusCode)
		{
			switch (statusCode)
			{
				case HttpStatusCode.Unauthorized:
					return NetworkTaskException.ErrorType.NotAuthorized;
				case HttpStatusCode.BadRequest:
					return NetworkTaskException.ErrorType.BadRequest;
				case HttpStatusCode.NotFound:
					return NetworkTaskException.ErrorType.NotFound;
				case HttpStatusCode.Conflict:
					return NetworkTaskException.ErrorType.Conflict;
				case HttpStatusCode.RequestTimeout:
				case HttpStatusCode.GatewayTimeout:
					return NetworkTaskException.ErrorType.TimedOut;
				default:
					return NetworkTaskException.ErrorType.Unknown;
			}
		}

		/// <summary>
		/// Picks the message in priority order: fixed text for a 401, then the response body for a
		/// 400 that has one, then the first value of an "error" content header. Otherwise it
		/// returns a generic message with the numeric status code, for example 503.
		/// </summary>
		string GetMessageForServerError(ApiException ex)
		{
			if(ex.StatusCode == HttpStatusCode.Unauthorized)
			{
				return NetworkTaskException.GetMessageForNetworkError(NetworkTaskException.ErrorType.NotAuthorized);
			}

			if (ex.StatusCode == HttpStatusCode.BadRequest && !string.IsNullOrEmpty(ex.Content))
			{
				return ex.Content;
			}

			IEnumerable<string> errors;
			if (ex.ContentHeaders?.TryGetValues("error", out errors) == true)
			{
				return errors.First();
			}

			return NetworkTaskException.GetMessageForNetworkError(NetworkTaskException.ErrorType.Unknown, (int)ex.StatusCode);
		}

		#endregion


		#region Custom ApiException Logging
		string GetApiExceptionLogMessage(ApiException exception, string message)
		{
			var log = message;

			if(exception.Uri != null)
			{
				var uri = exception.Uri.ToString();

				//Refit has the Url message with all of the parameters attached.  In the interest of keeping the useful parts,
				//but not having the messages grouped incorrectly in Analytics (since each message is unique with the parameters),
				//we are shortening it down to just the last element of the path, sans Query parameters
				var queryLoc = uri.IndexOf('?');
				uri = uri.Substring(0, queryLoc == -1 ? uri.Length : queryLoc);
				// For "/api/projects/42?x=1", the query is cut off to leave "/api/projects/42",
				// and lastPath is "/42" with the slash included.
				var lastPath = uri.Substring(uri.LastIndexOf('/'));
				log += "\nLast URI Path Element: " + lastPath;
			}

			return log + "\nStatus Code: " + exception.StatusCode + "\n" + exception.StackTrace;
		}

		void LogTimeoutAnalytic(NetworkTaskException.ErrorType errorType, HttpStatusCode statusCode, Uri uri)
		{
			// This is called for every logged ApiException but records an analytic only for
			// TimedOut, tagging 504 as GatewayTimeout and 408 as Timeout.
			if(errorType == NetworkTaskException.ErrorType.TimedOut)
			{
				NetworkingLogger.NetworkingError(statusCode == HttpStatusCode.GatewayTimeout ? NetworkStatus.GatewayTimeout : NetworkStatus.Timeout, uri);
			}
		}

		#endregion
		#region INetworkErrorBridge<TaskType>

		public Task Execute(Func<TaskType, Task> networkTask, Action<float> progress)
		{
			_progressPercent = progress;
			return Execute(networkTask);
		}

		public Task Execute(Func<TaskType, Task> networkTask, IProgress<float> progress)
		{
			_iprogress = progress;
			return Execute(networkTask);
		}

		public Task Execute(Func<TaskType, Task> networkTask, Action<long, long> progress)
		{
			_progressBytes = progress;
			return Execute(networkTask);
		}

		/// <summary>
		/// Wraps the void task in one that returns true, so it runs through the generic
		/// ExecuteInternal path with the same error handling.
		/// </summary>
		public async Task Execute(Func<TaskType, Task> networkTask)
		{
			await Execute(async api =>
			{
				await networkTask(api);
				return true;
			});
		}

		public async Task Execute(Func<TaskType, Task> networkTask, bool handleDeauth)
		{
			await Execute(async api =>
			{
				await networkTask(api);
				return true;
			}, handleDeauth);
		}

		#endregion INetworkErrorBridge<TaskType>
	}
}
