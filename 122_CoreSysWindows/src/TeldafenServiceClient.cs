using System;
using System.Net;
using System.Xml.Linq;
using System.IO;

namespace Core.Sys.Windows
{
    /// <summary>
    /// Base class for all clients that communicate with an TELDAFEN service.
    /// </summary>
    public class TeldafenServiceClient
    {
        #region Data

        protected const string ATTR_AUTHHASH = "authhash";

        protected Uri _url;
        protected readonly string _culture;
        protected bool _fromLocalServer = false;

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="url">property URL value.</param>
        /// <param name="culture">client culture.</param>
        public TeldafenServiceClient(string url, string culture, bool fromLocalServer = false)
        {
            _url = new Uri(url);
            _culture = culture;
            _fromLocalServer = fromLocalServer;
        }

        /// <summary>
        /// Creates a web client and assigns the necessary headers. caller must dispose when complete.
        /// </summary>
        /// <returns>returns an <see cref="SysWebClient"/> object.</returns>
        protected IWebClient CreateWebClient()
        {
            // create the web client with SYS specific code for http/https
            IWebClient webClient = null;
            if (_fromLocalServer)
            {
                webClient = new SysWebClient();
                webClient.Proxy = null;
            }
            else
            {
                webClient = HttpUtils.CreateWebClient();
            }
            // TELDAFEN works with text not binary data so we use add the text header and agent string.
            webClient.Headers.Add(HttpRequestHeader.ContentType, "text/xml");
            webClient.Headers.Add(HttpRequestHeader.UserAgent, "Mozilla/4.0 (compatible; MSIE 5.5; Windows NT 4.0)");
            webClient.Headers.Add(HttpRequestHeader.AcceptLanguage, _culture);

            return webClient;
        }

        /// <summary>
        /// Generates an XID authhash value for the current date and time.
        /// </summary>
        /// <remarks>For auth hash documentation, see even 828 in DRS.</remarks>
        /// <returns>returns an auth hash value.</returns>
        protected static string GenAuthHash()
        {
            // Authentication Hash Values are built as  "DDMMXIDYY" for UTC time
            // where
            //    DD = Two Digit Day
            //    MM = Two Digit Month
            //    XID = Literal Three Character String
            //    YY = Two Digit Year String
            return DateTime.UtcNow.ToString("ddMMXIDyy");
        }

        /// <summary>
        /// Converts a string representation of XML into an object that can be manipulated via 
        /// LINQ to XML.
        /// </summary>
        /// <param name="xml">xml A valid XML string to store in the object.</param>
        /// <returns>Returns an instance of XDocument.</returns>
        protected static XDocument LoadXml(string xml)
        {
            return XDocument.Load(new StringReader(xml));
        }
    }
}
