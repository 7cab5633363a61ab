/*
 * Creates wrapped web requests for a URL, judges HTTP status codes and returns proxy server
 * settings.
 */
using System.Net;
using Core.Sys;

namespace Core.Busi
{
    internal interface IHttpUtilsHelper
    {
        [NotNull] IWebRequestHelper CreateWebRequest([NotNull] string url);
        bool CheckResponse(HttpStatusCode status);
        ProxyServerOption GetProxyServerOption();
    }
}
