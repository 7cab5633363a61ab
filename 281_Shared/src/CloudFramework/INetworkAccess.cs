using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Shared.CloudFramework
{
    /// <summary>
    /// Generic interface to request and send data with a service.
    /// </summary>
    public interface INetworkAccess
    {
        /// <summary>
        /// URL for the request to be sent to.
        /// </summary>
        string URL { get; set; }

        /// <summary>
        /// Body of the request to be sent.
        /// </summary>
        string Body { get; set; }

        /// <summary>
        /// Optional timeout value for the request.
        /// </summary>
        TimeSpan TimeOut { get; set; }

        /// <summary>
        /// Authorization parameters added to the POST request header.
        /// </summary>
        string Authorization { get; set; }

        /// <summary>
        /// posts a request to the server asynchronously
        /// </summary>
        /// <returns></returns>
        Task<HttpResponseMessage> PostRequestAsync();
    }
}
