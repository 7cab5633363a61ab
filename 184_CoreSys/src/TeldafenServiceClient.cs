/*
 * Base for clients of a remote XML service. It keeps the service URL and a culture string, and
 * builds web clients that send XML with a fixed user-agent and the culture as Accept-Language. It
 * also makes a time-based auth string and parses response text into an XDocument.
 */
namespace Core.Sys
{
    using System;
    using System.IO;
    using System.Net;
    using System.Xml.Linq;

    using JetBrains.Annotations;


    public class TeldafenServiceClient
    {
        protected const string ATTR_AUTHHASH = "authhash";

        protected Uri _url;
        protected readonly string _culture;
        public TeldafenServiceClient(string url, string culture, bool fromLocalServer = false)
        {
            _url = new Uri(url);
            _culture = culture;
            _fromLocalServer = fromLocalServer;
        }

        /// <summary>
        /// Chooses the client type in CreateWebClient: when true, no proxy is used.
        /// </summary>
        protected bool _fromLocalServer;

        protected IWebClient CreateWebClient()
        {
            IWebClient webClient;
            if (_fromLocalServer)
            {
                // Proxy is set to null so requests to the local server do not go through any
                // configured proxy.
                webClient = new SysWebClient() { Proxy = null };
            }
            else
            {
                webClient = HttpUtils.CreateWebClient();
            }
            webClient.Headers.Add(HttpRequestHeader.ContentType, "text/xml");
            webClient.Headers.Add(HttpRequestHeader.UserAgent, "Mozilla/4.0 (compatible; MSIE 5.5; Windows NT 4.0)");
            // The culture given to the constructor is sent with every request made by this client.
            webClient.Headers.Add(HttpRequestHeader.AcceptLanguage, _culture);
            return webClient;
        }

        protected static string GenAuthHash()
        {
            // Built from the current UTC time with a fixed pattern, so the result depends on when
            // it is called.
            return DateTime.UtcNow.ToString(@"ddMMXIDyy");
        }

        protected static XDocument LoadXml(string xml)
        {
            return XDocument.Load(new StringReader(xml));
        }
    }
}
