/*
 * Supplies client settings: application number 1, a server URL built from a base URL, and a proxy
 * chosen on each read.
 */
using Core.Data;
using Core.Sys;
using Fendanex.Services;
using System.Net;

namespace Core.Busi {
	public class XidIniContextConfiguration : IContextConfiguration {

		private readonly System.Uri _serverUrl;

		public XidIniContextConfiguration(string baseUrl) {
			var combined = Urls.Combine(baseUrl, "/xid/external/doExtRequest?source=xid");
			// A null from Combine leaves ServerUrl null instead of throwing.
			_serverUrl = combined != null ? new System.Uri(combined) : null;
		}

		public int Application {
			get {
				var appId = 1;
				return appId;
			}
		}

		public System.Uri ServerUrl {
			get {
				return _serverUrl;
			}
		}

		public IWebProxy Proxy {
			get {
				//Test whether any proxy is necessary
				var url = new System.Uri("https://test.vendor.example");
				var wantsProxy = WebProxyExt.CheckProxyNeeded(url, WebRequest.GetSystemWebProxy().GetProxy);
				// When no proxy is needed, the system default is returned.
				if(!wantsProxy) {
					return WebRequest.DefaultWebProxy;
				}
				var proxy = WebProxyExt.CreateWebProxyIfNeeded();
				return proxy;
			}
		}
	}
}
