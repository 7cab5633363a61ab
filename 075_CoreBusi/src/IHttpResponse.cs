/*
 * Exposes nothing of an HTTP response but its status code.
 */
using System.Net;

namespace Core.Busi
{
    internal interface IHttpResponse
    {
        HttpStatusCode StatusCode { get; }
    }
}
