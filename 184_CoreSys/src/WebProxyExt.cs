using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;

namespace Core.Sys
{
	public class WebProxyExt : IDisposable
	{
        private static readonly object MonitorObject = new object();
        private static readonly Uri DEFAULT_URI = new Uri("https://www.vendor.example");
        public static readonly IWebProxy DEFAULT_SYSTEM_PROXY = WebRequest.DefaultWebProxy;

        /// <summary>
        /// Called when the proxy credentials are captured or updated.
        /// </summary>
        public static Action<NetworkCredential> OnProxyCredentialsChanged { get; set; }

		public static event ProxyServerCredentialsHandler AuthenticateProxy;

		private static bool _settingProxyFromUI;

		private static NetworkCredential _proxyCredentials;

		public static NetworkCredential ProxyCredentials
		{
			get { return _proxyCredentials; }
			set
			{
				_proxyCredentials = value;
				WebRequest.DefaultWebProxy.Credentials = value;
			}
		}

		public static Action<string> Log { get; set; }

		[SuppressMessage("Code Quality", "IDE0079:Remove unnecessary suppression", Justification = "SonarCloud")]
		[SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", Justification = "We return the WebProxy for use by the caller")]
		public static WebProxy CreateWebProxyIfNeeded()
		{
			var defaultProxyUri = new Uri("https://test.vendor.example");
			Uri proxyUri = WebRequest.GetSystemWebProxy().GetProxy(defaultProxyUri);

			var xmProxy = new WebProxy(proxyUri, BypassOnLocal: true);

			WriteLog($"{nameof(CreateWebProxyIfNeeded)} is beginning with {DumpProxy(xmProxy)}");

			if (ProxyCredentials != null)
			{
				xmProxy.Credentials = ProxyCredentials;
			}
			else
			{
				WriteLog($"{nameof(CreateWebProxyIfNeeded)} is fetching default network credentials.");
				xmProxy.Credentials = CredentialCache.DefaultNetworkCredentials;
			}

			if (proxyUri != null && !string.IsNullOrEmpty(proxyUri.AbsoluteUri) && !xmProxy.Address.Equals(defaultProxyUri))
			{
				WriteLog($"{nameof(CreateWebProxyIfNeeded)} has replaced the proxy object.");
            }

			WriteLog($"{nameof(CreateWebProxyIfNeeded)} is using {DumpProxy(xmProxy)}");

			return xmProxy;
		}

		/// <summary>
		/// Determines if proxy should be used for a specific URI by comparing the proxy with the test URL
		/// </summary>
		public static bool CheckProxyNeeded(Uri testUri, Func<Uri, Uri> getProxyUri)
		{
			var proxyUri = getProxyUri(testUri);
			return proxyUri != null && !proxyUri.Equals(testUri);
		}

		public static bool ValidateProxy()
		{
			return ValidateProxy(ProxyCredentials, null);
		}

		public static bool ValidateDefaultProxy()
		{
			return ValidateProxy(null, null);
		}

		public static bool ValidateProxy(NetworkCredential credential, Uri uri)
		{
			WriteLog("Validating Proxy Credentials");

			try
			{
#pragma warning disable SYSLIB0014 // use HttpClient

				// Get the system proxy...
				Uri proxyUri = WebRequest.GetSystemWebProxy().GetProxy(uri ?? DEFAULT_URI);

				// If the credentials are null, let's use the default network credentials...
				WebProxy xmProxy = credential != null
					 ? new WebProxy(proxyUri) {Credentials = credential}
					 : new WebProxy(proxyUri) {UseDefaultCredentials = true};

				// Create our request...
				var request = (HttpWebRequest)WebRequest.Create(uri ?? DEFAULT_URI);

				// We still need a User Agent...
				request.UserAgent = "Jalterel";

				// Set the proxy method...
				request.Proxy = xmProxy;

				// 5 seconds instead of the default 100...
				request.Timeout = 5000;

				// Request a response...
				using (var response = (HttpWebResponse)request.GetResponse())
				{
					if (response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
					{
						return false;
					}

					// If we didn't blow up then the proxy is fine...
					return true;
				}
#pragma warning restore SYSLIB0014 // use HttpClient
			}
			catch (WebException e)
			{
				WriteLog($"ValidateProxy() Validation Failed {e.Message}");
			}

			// We seem to have an issue with the proxy, we may call this with a new credentials...
			return false;
		}

		public static bool ValidateProxy(string userName, string password, Uri uri)
		{
			return ValidateProxy(new NetworkCredential(userName, password), uri);
		}

		public static void ClearProxyCredentials()
		{
			WriteLog("ClearProxyCredentials() invoked.");

			if (ProxyCredentials != null)
			{
				ProxyCredentials = null;
				OnProxyCredentialsChanged?.Invoke(null);
			}
		}

		public static bool SetProxyCredentialsFromUI(Uri uri = null)
		{
			// If the proxy event isn't hooked up we can't get credentials, so
			//   bail with a false return...
			//-----------------------------------------------------------------
			if (AuthenticateProxy == null) return false;

			// If we're already setting the proxy, break out 
			// with a true status...
			//-------------------------------------------------
			if (_settingProxyFromUI)
			{
				return true;
			}

			_settingProxyFromUI = true;

			WriteLog("GetProxyCredentialsFromUI() invoked.");

			// Set our credentials from the UI...
			//--------------------------------------
			System.Threading.Monitor.TryEnter(MonitorObject, 60000);

			try
			{
				var serverEventArgs = new ProxyServerEventArgs { Uri = uri ?? DEFAULT_URI };
                AuthenticateProxy(serverEventArgs);

				if (!serverEventArgs.Cancel && 
					!string.IsNullOrEmpty(serverEventArgs.UserName) && 
					!string.IsNullOrEmpty(serverEventArgs.Password))
				{
					if (!string.IsNullOrEmpty(serverEventArgs.Domain))
					{
						ProxyCredentials = new NetworkCredential(serverEventArgs.UserName, serverEventArgs.Password, serverEventArgs.Domain);
					}
					else
					{
						ProxyCredentials = new NetworkCredential(serverEventArgs.UserName, serverEventArgs.Password);
					}

					OnProxyCredentialsChanged?.Invoke(ProxyCredentials);
				}

				serverEventArgs.Password = string.Empty;
			}
			finally
			{
				_settingProxyFromUI = false;
				System.Threading.Monitor.Exit(MonitorObject);
			}

			WriteLog($"GetProxyCredentials() returning {DumpCredentials(ProxyCredentials)}");

			_settingProxyFromUI = false;

			return true;
		}

		public static bool HandlePossibleProxyAuthenticationRequiredException(WebException exception)
		{
			if (exception == null) return false;

			// Determine if a HttpStatus.ProxyAuthenticationRequired exception
			return exception.Response is HttpWebResponse response
				&& response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired
				&& SetProxyCredentialsFromUI()
				&& ValidateProxy();
		}

		public static void WriteLog(string message)
		{
			Log?.Invoke(message);
		}

		private static string DumpCredentials(NetworkCredential cred)
		{
			return string.Empty;
		}

		public static string DumpProxy(IWebProxy proxy)
		{
			return string.Empty;
		}

		public void Dispose()
		{
			OnProxyCredentialsChanged = null;
			Log = null;
		}
	}
}
