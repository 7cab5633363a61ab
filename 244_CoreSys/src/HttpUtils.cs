/*
 * Creates HTTP requests with a timeout and interprets response status codes. It raises a
 * replaceable callback when a proxy asks for authentication. Both that callback and the web client
 * factory are public static delegates that callers can swap.
 */
using Core.Sys.NoRes;

namespace Core.Sys
{
    using System;
    using System.Net;

    public class HttpUtils
    {
        public static Action ShowProxyRequired;

        public static void WriteLog(string msg)
        {
        }

        public static void HandleNeedsProxyAuthentication()
        {
            SysAction.RunAction(ShowProxyRequired);
        }

        [NotNull]
        public static HttpWebRequest CreateWebRequest([NotNull] string url)
        {
            WriteLog($"CreateWebRequest({url}) invoked.");

            // The default timeout is 60000 milliseconds, which is one minute.
            return CreateWebRequest(url, 60000);
        }

        [NotNull]
        public static HttpWebRequest CreateWebRequest([NotNull] string url, int timeout)
        {
            WriteLog($"CreateWebRequest({url}, {timeout}) invoked.");

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Timeout = timeout;
            return request;
        }

        public static bool CheckResponse(HttpStatusCode status)
        {
            WriteLog($"CheckResponse({status}) invoked.");

            // Status 407 runs the ShowProxyRequired callback through SysAction.RunAction before
            // the check below reports failure.
            if (status == HttpStatusCode.ProxyAuthenticationRequired)
            {
                HandleNeedsProxyAuthentication();
            }

            // Only 403 and 407 count as failures; every other status, including 404 or 500,
            // returns true.
            if (status == HttpStatusCode.Forbidden || status == HttpStatusCode.ProxyAuthenticationRequired)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates a fresh client per call; replacing this delegate changes the client type for
        /// every caller.
        /// </summary>
        public static Func<IWebClient> GetNewWebClient = () => new SysWebClient();
    }
}
