/*
 * Hooks CefSharp request handling for the SSO browser and turns proxy authentication, certificate
 * errors and resource responses into actions or events that SSOBrowser subscribes to.
 */
namespace Ixrerio.MP.Global.SingleSignOn
{
    using System.Collections.Specialized;
    using CefSharp;
    using CefSharp.Handler;
    using Core.Sys;
    using IdentityModel.OidcClient;
    using IdentityModel.OidcClient.Browser;

    public class SSORequestHandler : DefaultRequestHandler
    {
        public delegate void ResourceResponse(string url, IPostData postData, NameValueCollection headers);

        public delegate void BrowserError(BrowserResultType resultType, string error);

        public override bool GetAuthCredentials(IWebBrowser browserControl, CefSharp.IBrowser browser, IFrame frame, bool isProxy,
            string host, int port, string realm, string scheme, IAuthCallback callback)
        {
            // Proxy challenges are answered from WebProxyExt's stored credentials, and
            // SetProxyCredentialsFromUI is called first only when neither the default nor the
            // configured proxy validates.
            if (isProxy)
            {
                if (!WebProxyExt.ValidateDefaultProxy() && !WebProxyExt.ValidateProxy())
                {
                    WebProxyExt.SetProxyCredentialsFromUI(null);
                }

                callback.Continue(WebProxyExt.ProxyCredentials.UserName, WebProxyExt.ProxyCredentials.Password);
                return true;
            }

            // Any non-proxy authentication challenge is reported to subscribers as an UnknownError
            // and refused by returning false.
            HadBrowserError?.Invoke(BrowserResultType.UnknownError, $"Had Authentication Error, IsProxy:{isProxy}");
            return false;
        }

        public override bool OnCertificateError(IWebBrowser browserControl, CefSharp.IBrowser browser, CefErrorCode errorCode, string requestUrl,
            ISslInfo sslInfo, IRequestCallback callback)
        {
            // The name of the CEF error code becomes the error text passed to subscribers.
            HadBrowserError?.Invoke(BrowserResultType.UnknownError, errorCode.ToString());
            return true;
        }

        public event ResourceResponse BeforeProcessingResponse;

        public event BrowserError HadBrowserError;

        public override bool OnResourceResponse(IWebBrowser browserControl, CefSharp.IBrowser browser, IFrame frame, IRequest request, IResponse response)
        {
            // Raised for every resource response, before the default handling, with the request's
            // URL, post data and headers; SSOBrowser decides whether it is the end URL.
            BeforeProcessingResponse?.Invoke(request.Url, request.PostData, request.Headers);
            return base.OnResourceResponse(browserControl, browser, frame, request, response);
        }
    }
}
