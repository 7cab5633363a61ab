using System;
using System.Net;

namespace Core.Busi
{
    //using NET wrapper because it's hard to mock HttpWebRequest (it's one of the GOD classes)
    internal interface IWebRequestHelper
    {
        /// <summary>
        /// Mirrors the asynchronous request pair: EndGetResponse must get the IAsyncResult that
        /// BeginGetResponse returned.
        /// </summary>
        IAsyncResult BeginGetResponse(AsyncCallback callback, object state);
        IHttpResponse EndGetResponse(IAsyncResult asyncResult);
        /// <summary>
        /// Method is write-only; set it before BeginGetResponse.
        /// </summary>
        ICredentials ProxyCredentials { get; set; }
        string Method { set; }
        void Abort();
    }
}
