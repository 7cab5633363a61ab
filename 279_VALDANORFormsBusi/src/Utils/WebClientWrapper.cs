/*
 * Wraps one WebClient per instance behind IWebClientWrapper; each download blocks until done, and
 * disposing the wrapper disposes that client, so it can't be reused afterwards.
 */
using System.Net;

namespace VALDANOR.Forms.Busi.Utils
{
    /// <summary>
    /// IWebClientWrapper over System.Net.WebClient.
    /// </summary>
    public class WebClientWrapper : IWebClientWrapper
    {
        private readonly WebClient _webClient = new WebClient();

        public byte[] DownloadData(string url)
        {
            return _webClient.DownloadData(url);
        }

        public void Dispose()
        {
            _webClient.Dispose();
        }
    }
}
