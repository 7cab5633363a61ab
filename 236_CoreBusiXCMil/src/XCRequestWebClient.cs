using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using Core.Data;
using Core.Data.Search;
using Core.Data.XCMil;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;

namespace Core.Busi.XCMil
{
    /// <summary>
    /// The XCRequest Webservice client. Requests go through the Xactcontents servers.
    /// Focus: Deals with the construction and transaction of requests and receiving of responses. 
    /// Async API is what should be used primarily.
    /// </summary>
    public class XCRequestWebClient : IXCRequestWebClient
    {
        #region Delegate Defines

        /// <summary>
        /// Delegate method definition for performing web request and getting a response. Defaults
        /// to transactWebRequest, but can be overriden with a different implementation useing
        /// the constructor.
        /// </summary>
        /// <param name="url">URL that is being requested</param>
        /// <param name="payload">Bytes to send as the message body of the web reqeust</param>
        /// <param name="xmlReply">XML response from the remote server</param>
        /// <returns>true if the web request succeeded; false on error such as authentication or 404</returns>
        /// <see cref="TransactWebRequest"/>
        public delegate bool TransactMethod([NotNull] string url, byte[] payload, [NotNull] out string xmlReply);
        /// <summary>
        /// Delegate method definition for performing async web request and getting a response. Defaults
        /// to transactWebRequestAsync, but can be overriden with a different implementation useing
        /// the constructor.
        /// </summary>
        /// <param name="url">URL that is being requested</param>
        /// <param name="payload">Bytes to send as the message body of the web reqeust</param>
        /// <param name="callback">Callback that gets hit when a response is hit.</param>
        /// <see cref="TransactWebRequestAsync"/>
        public delegate void TransactMethodAsync([NotNull] string url, byte[] payload, SimpleStringCallback callback);
        /// <summary>
        /// Delegate method definition for a method that takes a single string and has no return value.
        /// </summary>
        /// <param name="xmlReply">The reply (or xml reply) in string value</param>
        public delegate void SimpleStringCallback(string xmlReply);

        #endregion Delegate Defines

        #region Instance Variables

        private readonly TransactMethod _transact;
        private readonly TransactMethodAsync _transactAsync;

        #endregion Instance Variables

        /// <summary>
        /// The default constructor uses transactWebRequest and transactWebRequestAsync.
        /// </summary>
        public XCRequestWebClient()
            : this(TransactWebRequest, TransactWebRequestAsync)
        {
        }

        /// <summary>
        /// This constructor can be used to set the transact method used by this client. This is useful
        /// if for example you need to add NTLM support or provide proxy support.
        /// </summary>
        /// <param name="transact">Method to use for transacting web requests</param>
        /// <param name="transactAsync">Method to use for transacting async web requests</param>
        public XCRequestWebClient([NotNull] TransactMethod transact, [NotNull] TransactMethodAsync transactAsync)
        {
            _transact = transact;
            _transactAsync = transactAsync;
        }

        #region Services

        /// <summary>
        /// Gets a set of integrated search domains from the Xactcontents servers for the given siteName
        /// </summary>
        /// <param name="coreState">CoreState in use. Will be used for getting the Xactcontents query host.</param>
        /// <param name="siteName">The site name see <see cref="IntegratedSearchDomains.SiteName"/> for possible values</param>
        /// <param name="callback">Asynchronous callback with the result of the web request</param>
        public void GetIntegratedSearchDomains(ICoreState coreState, string siteName, Action<bool, IntegratedSearchDomains> callback)
        {
            // The culture is captured on the calling thread because the host lookup and the
            // response callbacks run on other threads; each callback puts it back before parsing
            // or calling back.
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            List<Option> options = new List<Option>()
                {
                    new Option("v", "1"),
                    new Option("sitename", siteName), 
                };

            MakeXCRequestUrlAsync("getintegratedsearchdomains", options, coreState, url =>
            {
                // Restored here so anything built while issuing the request uses the caller's
                // culture rather than the worker thread's.
                Cultures.CurrentInfo = parentThreadCulture;
                //// Hit the URL and use the result
                _transactAsync(url, null, response =>
                {
                    // Restored again because the response arrives on yet another thread from the
                    // one that built the URL.
                    Cultures.CurrentInfo = parentThreadCulture;
                    // Every transport failure is reported as an empty string, so an empty reply
                    // and a failed request look the same and both give false.
                    bool success = !string.IsNullOrEmpty(response);
                    // On failure the callback still gets an empty domains object, never null.
                    IntegratedSearchDomains domains = success ? new IntegratedSearchDomains(response) : new IntegratedSearchDomains();
                    callback(success, domains);
                });
            });
        }

        /// <summary>
        /// Gets integrated search mapping doc from the Xactcontents servers for the given country
        /// </summary>
        /// <param name="country">Country you wish to retrieve the mapping doc for</param>
        /// <param name="coreState">CoreState in use. Will be used for getting the Xactcontents query host.</param>
        /// <param name="callback">Asynchronous callback with the result of the web request</param>
        public void GetIntegratedSearchMap(CountryType country, ICoreState coreState, Action<bool, IntegratedSearchMappingMappingDoc> callback)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            List<Option> options = new List<Option>()
                {
                    new Option("country", CountryCode.GetCode(country)),
                    new Option("v", "1"), 
                };

            MakeXCRequestUrlAsync("getintegratedsearchmap", options, coreState, url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                //// Hit the URL and use the result
                _transactAsync(url, null, response =>
                {
                    Cultures.CurrentInfo = parentThreadCulture;
                    bool success = !string.IsNullOrEmpty(response);
                    // The document is always created, so the callback gets an empty document
                    // rather than null when the request fails.
                    IntegratedSearchMappingMappingDoc doc = new IntegratedSearchMappingMappingDoc();
                    if (success)
                    {
                        ((XactDoc)doc).Load(Encoding.UTF8.GetBytes(response), false);
                    }
                    callback(success, doc);
                });
            });
        }

        #endregion Services

        /// <summary>
        /// Used for consistently building up a valid xcrequest URL.
        /// </summary>
        /// <param name="operation">Operation to perform on the Xactcontents servers</param>
        /// <param name="options">Enumerable collection of options to append to the URL</param>
        /// <param name="coreState">CoreState in use. Will be used for getting the Xactcontents query host.</param>
        /// <param name="callback">Asynchronous callback with the result of the current URL</param>
        private void MakeXCRequestUrlAsync([NotNull] string operation, [CanBeNull] IEnumerable<Option> options, ICoreState coreState, SimpleStringCallback callback)
        {
            // The base host is resolved asynchronously first, and the URL is only built once it is
            // known.
            MILUtils.GetXactContentsQueryHostAsync(coreState, baseUrl => callback(MakeXCRequestUrl(baseUrl, operation, options)));
        }

        /// <summary>
        /// Used for consistently building up a valid xcrequest URL.
        /// </summary>
        /// <param name="baseURL">Base URL used in the query</param>
        /// <param name="operation">Operation to perform on the Xactcontents servers</param>
        /// <param name="options">Enumerable collection of options to append to the URL</param>
        /// <returns>The final URL that should be queried (will always be a valid URL based on the input)</returns>
        [NotNull]
        private string MakeXCRequestUrl(string baseURL, [NotNull] string operation, [CanBeNull] IEnumerable<Option> options)
        {
            var url = new StringBuilder();
            // The operation goes in unencoded, so callers must pass a name that is already safe in
            // a query string.
            url.AppendFormat("{0}/xcrequest/?operation={1}", baseURL, operation);

            if (options != null)
            {
                foreach (Option option in options)
                {
                    // Null options, options with no name and options with a null value are skipped
                    // silently; an empty value is still appended, e.g. "&sitename=".
                    if (option != null && !string.IsNullOrEmpty(option.Name) && option.Value != null)
                    {
                        // Names and values are appended as given without URL encoding, and
                        // duplicate names are appended twice.
                        url.Append(string.Format("&{0}={1}", option.Name, option.Value));
                    }
                }
            }

            return url.ToString();
        }

        /// <summary>
        /// Default implementation for transacting a web request using a GET or POST (depending on payload)
        /// </summary>
        /// <param name="url">Url to request</param>
        /// <param name="payload">Payload to send as the body to the request (this sets this method to be POST)</param>
        /// <param name="xmlReply">XmlReply from the web request</param>
        /// <returns>True if the web request worked, False otherwise.</returns>
        private static bool TransactWebRequest([NotNull] string url, [CanBeNull] byte[] payload, [NotNull] out string xmlReply)
        {
            bool retVal = false;
            // The reply starts empty so the out value is set even when an exception is caught.
            xmlReply = string.Empty;
            try
            {
                // A 20000 ms timeout applies to both the blocking and the async paths.
                HttpWebRequest request = HttpUtils.CreateWebRequest(url, 20000);

                // A null or zero-length payload makes this a plain request with no body; only a
                // non-empty payload switches it to POST.
                if (payload != null && payload.Length > 0)
                {
                    request.ProtocolVersion = HttpVersion.Version11;
                    request.KeepAlive = true;
                    request.Accept = "text/xml;charset=\"utf-8\"";
                    request.Method = "POST";
                    request.ContentType = "text/xml;charset=\"utf-8\"";
                    // ContentLength must equal the bytes written below, or the request fails when
                    // it is sent.
                    request.ContentLength = payload.Length;
                    request.AllowWriteStreamBuffering = true;

                    //// Send the data.
                    Stream requestStream = request.GetRequestStream();
                    requestStream.Write(payload, 0, payload.Length);
                    requestStream.Close();
                }

                // GetResponse throws for error statuses such as 404, and those land in the catch,
                // so the method returns false.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    Stream dataStream = response.GetResponseStream();

                    if (dataStream != null)
                    {
                        using (var dataReader = new StreamReader(dataStream))
                        {
                            xmlReply = dataReader.ReadToEnd();
                            // True only once a body stream was read; a response with no stream
                            // leaves false and an empty reply.
                            retVal = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure is logged and swallowed; callers learn of it only from the false
                // return.
                Log.WriteLog("Error in XCMILDownloadWebRequest.TransactWebRequest: {0}", url, "Exception Message: " + e.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Default implementation for transacting an async web request using a GET or POST (depending on payload)
        /// </summary>
        /// <param name="url">Url to request</param>
        /// <param name="payload">Payload to send as the body to the request (this sets this method to be POST)</param>
        /// <param name="callback">Callback that will be hit as soon as the response comes back (on a different thread)</param>
        private static void TransactWebRequestAsync([NotNull] string url, byte[] payload, SimpleStringCallback callback)
        {
            try
            {
                HttpWebRequest request = HttpUtils.CreateWebRequest(url, 20000);
                // The request and callback travel together as the async state, because the static
                // ResponseCallback has no other way to reach them.
                var respParams = new ResponseParams { Request = request, Callback = callback };

                if (payload != null && payload.Length > 0)
                {
                    request.Accept = "text/xml;charset=\"utf-8\"";
                    request.Method = "POST";
                    request.ContentType = "text/xml;charset=\"utf-8\"";
                    request.ContentLength = payload.Length;
                    request.AllowWriteStreamBuffering = true;

                    //// Get Response
                    request.BeginGetRequestStream(asynchronousResult =>
                    {
                        // This lambda runs on another thread, so errors here can't reach the outer
                        // catch and must call back with an empty string themselves.
                        try
                        {
                            //// Send the data.
                            using (var writer = new BinaryWriter(request.EndGetRequestStream(asynchronousResult)))
                            {
                                writer.Write(payload, 0, payload.Length);
                            }

                            // The response is only requested after the body writer is disposed, so
                            // the whole payload has been sent first.
                            request.BeginGetResponse(ResponseCallback, respParams);
                        }
                        catch (Exception)
                        {
                            callback(string.Empty);
                        }
                    }, 
                    null);
                }
                else
                {
                    try
                    {
                        request.BeginGetResponse(ResponseCallback, respParams);
                    }
                    catch (Exception)
                    {
                        callback(string.Empty);    
                    }
                }
            }
            catch (Exception)
            {
                // Errors while creating or setting up the request also call back with an empty
                // string, so the callback is hit on every path.
                callback(string.Empty);
            }
        }

        /// <summary>
        /// Completion handler shared by the GET and POST paths; it reads the body and passes it to
        /// the stored callback.
        /// </summary>
        private static void ResponseCallback(IAsyncResult asynchronousResult)
        {
            var respParams = asynchronousResult.AsyncState as ResponseParams;
            // If the state is not a ResponseParams, nothing is called back at all.
            if (respParams != null)
            {
                try
                {
                    using (var response = (HttpWebResponse)respParams.Request.EndGetResponse(asynchronousResult))
                    {
                        Stream dataStream = response.GetResponseStream();

                        // When the response has no stream the callback is never called, so the
                        // caller may wait forever.
                        if (dataStream != null)
                        {
                            using (var dataReader = new StreamReader(dataStream))
                            {
                                respParams.Callback(dataReader.ReadToEnd());
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Error statuses and read failures call back with an empty string, which the
                    // services treat as failure.
                    respParams.Callback(string.Empty);
                }
            }
        }

        /// <summary>
        /// One query string name/value pair; MakeXCRequestUrl skips it when the name is empty or
        /// the value is null.
        /// </summary>
        private class Option
        {
            public Option(string name, string value)
            {
                Name = name;
                Value = value;
            }

            public string Name { get; private set; }

            public string Value { get; private set; }
        }

        /// <summary>
        /// State handed through BeginGetResponse to ResponseCallback.
        /// </summary>
        private class ResponseParams
        {
            public HttpWebRequest Request;
            public SimpleStringCallback Callback;
        }
    }
}
