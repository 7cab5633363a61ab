using System;
using System.Net;
using System.Threading;
using Core.Data;
using Core.Sys;

namespace Core.Busi
{
	[NotNull]
	public interface IInternetConnection : IDisposable
	{
		event Action<bool> StatusChanged;
		bool IsDisposed { get; }
		bool HasConnection { get; set; }
		/// <summary>
		/// Whether the machine's network connection is one fit for general use (the application
		/// sets it from its network-change messages; ImageCache and ResourceCache read it to tell
		/// "no network" from "service not reached"). Written for those callers, as INetworkState
		/// has it.
		/// </summary>
		bool HasPreferredConnection { get; set; }
		void StartChecking();
		/// <summary>
		/// Raised after StatusChanged when the connection comes back or goes (the dashboard's sync button follows
		/// them); InternetConnection raises both.
		/// </summary>
		event Action ConnectionEstablished;
		event Action ConnectionLost;
	}

	// Also the INetworkState the sync queue takes (Ixrerio.MP.Proj hands it InternetConnection.Current, as the
	// installer registers it): the same connection, announced through ConnectionEstablished and ConnectionLost too.
	public class InternetConnection : IInternetConnection, INetworkState
	{
		private class RequestState
		{
			public IWebRequestHelper Request { get; set; }
			public bool TimedOut { get; set; }
			public IAsyncResult AsyncResult { get; set; }
		}

		private class HttpUtilsHelper : IHttpUtilsHelper
		{
			#region IHttpUtilsHelper Members

			[NotNull]
			public IWebRequestHelper CreateWebRequest([NotNull]string url)
			{
				return new WebRequestHelper { WebRequest = HttpUtils.CreateWebRequest(url) };
			}

			public bool CheckResponse(HttpStatusCode status)
			{
				return HttpUtils.CheckResponse(status);
			}

			public ProxyServerOption GetProxyServerOption()
			{
				return HttpUtils.ProxyServerOptionAccessor();
			}

			#endregion
		}

		private class WebRequestHelper : IWebRequestHelper
		{
			public HttpWebRequest WebRequest;

			#region IWebRequestHelper Members

			public IAsyncResult BeginGetResponse(AsyncCallback callback, object state)
			{
				return WebRequest.BeginGetResponse(callback, state);
			}

			public IHttpResponse EndGetResponse(IAsyncResult asyncResult)
			{
				return new HttpResponse { Response = (HttpWebResponse)WebRequest.EndGetResponse(asyncResult) };
			}

			public ICredentials ProxyCredentials
			{
				get
				{
					return WebRequest.Proxy.Credentials;
				}
				set
				{
					WebRequest.Proxy.Credentials = value;
				}
			}

			public string Method
			{
				set
				{
					WebRequest.Method = value;
				}
			}

			public void Abort()
			{
				WebRequest.Abort();
			}

			#endregion
		}

		internal class HttpResponse : IHttpResponse, IDisposable
		{

			public HttpWebResponse Response;
			private bool _disposed;

			#region IHttpReponse Members

			public HttpStatusCode StatusCode
			{
				get
				{
					return Response.StatusCode;
				}
			}

			#endregion

			#region IDisposable Members

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
			protected virtual void Dispose(Boolean disposing)
			{
				if (!this._disposed)
				{
					if (disposing)
					{
						if (Response != null)
						{
							Response.Close();
						}
					}
				}
				this._disposed = true;
			}
			#endregion
		}

		public event Action<bool> StatusChanged;

		/// <summary>
		/// Milliseconds: a request is aborted after 9 seconds, and the check repeats every 30
		/// seconds.
		/// </summary>
		private const int IS_CONNECTED_TIMEOUT = 9000;
		private const int INTERNET_CHECK_INTERVAL = 30000;

		private bool _hasConnection;
		private bool _requestPending;
		private int _proxyPromptCount;
		private Thread _workerThread;
		private RegisteredWaitHandle _timeoutWaitHandle;
		private IHttpUtilsHelper _httpUtils;
		private AutoResetEvent _workerThreadSem;
		private bool _workerThreadExit;

		static InternetConnection()
		{
			Current = new InternetConnection();
		}

		[NotNull]
		public static IInternetConnection Current { get; private set; }

		[NotNull]
		internal IHttpUtilsHelper UnitTestHttpUtilsHelper
		{
			set
			{
				_httpUtils = value;
			}
		}

		public static void SetInternetConnectionForTesting(IInternetConnection connection)
		{
			if (Current != null)
			{
				// The old connection is disposed first, which aborts its worker thread.
				Current.Dispose();
			}
			Current = connection;
		}

		public static void ResetToDefaultConnection()
		{
			SetInternetConnectionForTesting(new InternetConnection());
		}

		public InternetConnection()
		{
			_proxyPromptCount = 0;
			_httpUtils = new HttpUtilsHelper();
		}

		public bool IsDisposed { get; private set; }

		/// <summary>
		/// True until the application reports otherwise.
		/// </summary>
		public bool HasPreferredConnection { get; set; } = true;

		// As Shared's InternetConnectionModel: the interface asked about is not told apart.
		public bool HasConnectionWithInterface(NetworkInterface networkInterface)
		{
			return HasPreferredConnection;
		}

		public event Action ConnectionEstablished;
		public event Action ConnectionLost;

		public bool HasConnection
		{ 
			get { return _hasConnection; }
			set
			{
				// StatusChanged fires only when the value changes, and on the thread that sets it.
				if (_hasConnection != value)
				{
					_hasConnection = value;

					var ev = StatusChanged;
					if (ev != null) { ev(value); }
					var changed = value ? ConnectionEstablished : ConnectionLost;
					if (changed != null) { changed(); }
				}
			}
		}

		public void StartChecking()
		{
			// Only Offline builds poll; other builds set the field directly, so StatusChanged
			// never fires for them.
			if (BuildType.Online == BuildOnlineEnum.NotOnline)
			{
				// Make sure the worker thread is free
				CreateWorkerThread();
				if (!_workerThread.IsAlive)
				{
					// Fire it off
					_workerThread.Start();
				}
			}
			else
			{
				// Always on
				_hasConnection = true;
			}
		}

		private void CreateWorkerThread()
		{
			if (_workerThread == null)
			{
				_workerThread = CoreThread.Create("InternetConnection background",
															CheckInternetConnectionThread);
				// STA on a background thread, so the thread does not keep the process alive at
				// exit.
				_workerThread.SetApartmentState(ApartmentState.STA);
				_workerThread.IsBackground = true;
				_workerThreadSem = new AutoResetEvent(false);
			}

			IsDisposed = false;
		}

		private void CheckInternetConnectionThread(Object state)
		{
			_workerThreadExit = false;
			do
			{
				if (!CheckInternetConnection())
					return;

				// The semaphore lets shutdown wake the thread before the 30 seconds are up.
				_workerThreadSem.WaitOne(INTERNET_CHECK_INTERVAL);
			}
			while (!_workerThreadExit);
		}

		private bool CheckInternetConnection()
		{
			// After two proxy failures, polling stops for good; HasConnection keeps its last
			// value.
			if (_proxyPromptCount > 1)
			{
				_workerThread = null;
				_workerThreadExit = true;

				// Wakes up the suspended thread for Abort
				_workerThreadSem.Set();
				return false;
			}

			// The host lookup is asynchronous, so this returns true before any request is sent.
			MILUtils.GetXactContentsQueryHostAsync(null, url =>
			{
				UrlHelper urlHelper;
				if (UrlHelper.TryParse(url, out urlHelper))
				{
					DoRequest(urlHelper);
				}
			});

			return true;
		}

		private void DoRequest(UrlHelper urlHelper)
		{
			// Check if previous request completed
			if (_requestPending || urlHelper == null)
				return;

			_requestPending = true;
			urlHelper.Path = "/webrequest/"; // this is what DoRequest expects. This is XC Server specific.

			var httpRequest = _httpUtils.CreateWebRequest(urlHelper.ToString());
			var stateObject = new RequestState { Request = httpRequest };

			// With a config-file proxy and no credentials, no request is sent, which counts toward
			// the two-failure limit.
			if (httpRequest.ProxyCredentials == null && ProxyRequired())
			{
				// Don't problem prompt for credentials if there's no internet connection
				// otherwise every time we search the user gets a proxy prompt. Kind of lame if they're 
				// not online anyway
				_proxyPromptCount++;
				_requestPending = false;
				return;
			}

			//browsers use GET
			httpRequest.Method = "GET";

			// Start async operation and associate with state object
			stateObject.AsyncResult = httpRequest.BeginGetResponse(IsConnectedCallback, stateObject);
			// Timeout stuff
			_timeoutWaitHandle = ThreadPool.RegisterWaitForSingleObject(stateObject.AsyncResult.AsyncWaitHandle,
																		IsConnectedTimeOut,
																		stateObject,
																		IS_CONNECTED_TIMEOUT,
																		true);
		}

		private void IsConnectedTimeOut(Object state, bool timedOut)
		{
			var requestState = state as RequestState;

			// Async stub now defunct - so shutdown
			if (_timeoutWaitHandle != null)
			{
				// The wait is registered to run once, but it is still unregistered here to release
				// the handle.
				_timeoutWaitHandle.Unregister(requestState.AsyncResult.AsyncWaitHandle);
			}

			if (timedOut && requestState != null)
			{
				requestState.TimedOut = true;
				// Abort makes the callback run; TimedOut makes that callback report no connection
				// without reading the response.
				requestState.Request.Abort();
			}
		}

		private void IsConnectedCallback(IAsyncResult asyncResult)
		{
			if (asyncResult != null
				&& asyncResult.IsCompleted)
			{
				_requestPending = false;

				var connected = false;

				var requestState = (RequestState)asyncResult.AsyncState;
				try
				{
					if (!requestState.TimedOut)
					{
						using (var response = (HttpResponse)requestState.Request.EndGetResponse(asyncResult))
						{
							var status = response.StatusCode;
							connected = CheckHTTPResult(status);
						}
					}
				}
				catch // NB: No logging
				{
				}

				HasConnection = connected;
			}
		}

		private bool CheckHTTPResult(HttpStatusCode status)
		{
			var connected = false;

			if (_httpUtils.CheckResponse(status))
			{
				// Ok, we got a response, this means there's some
				// propcessing of the URL and eventually internet connection
				connected = status == HttpStatusCode.OK;
			}
			else if (ProxyRequired())
			{
				// or, we could have an error. Note, InternetExplorer can
				// launch the login dialog here, but here we don't have a 
				// message loop and we want to avoid handling a modal dialog
				// for the user. So, we let the process continue which prompts
				// silently for the username and password.
				_proxyPromptCount++;
			}

			return connected;
		}

		private bool ProxyRequired()
		{
			return _httpUtils.GetProxyServerOption() != ProxyServerOption.No;
		}

		/// <summary>
		/// Aborting the thread also stops any request still being made.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!IsDisposed)
			{
				if (disposing)
				{
					if (_workerThread != null)
					{
						// We probably didn't get the IsConnectedCallback
						// Clean up resources
						_workerThread.Abort();
						_workerThread = null;
					}

					IsDisposed = true;
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}
	}
}
