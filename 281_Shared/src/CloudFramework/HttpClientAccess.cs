/*
 * Wraps one HttpClient for JSON POSTs: callers set URL, Body and optionally Authorization and
 * TimeOut, then call PostRequestAsync, which builds the content and sends it.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Shared.CloudFramework
{
    public class HttpClientAccess : INetworkAccess
    {
        private readonly HttpClient _client;
        public HttpClientAccess()
        {
            _client = new HttpClient ();
            Authorization = string.Empty;
        }

        /// <summary>
        /// Body goes out as an application/json string. A non-blank Authorization such as "Bearer
        /// abc" is parsed into scheme and parameter and stored on the client's default headers, so
        /// it stays on later posts even after Authorization is cleared.
        /// </summary>
        private HttpContent SetupHttpContent ()
        {
            var content = new StringContent (Body);
            content.Headers.ContentType = new MediaTypeHeaderValue ("application/json");
            if (!string.IsNullOrWhiteSpace (Authorization)) {
                _client.DefaultRequestHeaders.Authorization = AuthenticationHeaderValue.Parse (Authorization);
            }

            return content;
        }

        public string URL { get; set; }
        public string Body { get; set; }

        public TimeSpan TimeOut {
            get {
                return _client.Timeout;
            }

            set {
                _client.Timeout = value;
            }
        }

        public string Authorization { get; set; }

        public async Task<HttpResponseMessage> PostRequestAsync ()
        {
            return await _client.PostAsync (URL, SetupHttpContent());
        }
    }
}
