/*
 * Asks the contents query host for XCMIL department lists and loads the XML replies into
 * department documents. Each public method builds a request URL from the host, an operation name
 * and query options, then sends it through a transport delegate. The reply is loaded only when it
 * is non-empty and lacks the text "Invalid". The synchronous pair returns whether loading
 * succeeded. The asynchronous pair resolves the host and sends the request through callbacks, then
 * hands the document, left empty if the reply was rejected, to a DownloadComplete callback. The
 * default constructor wires in the static HttpWebRequest-based transports, and the second
 * constructor accepts any pair of transport delegates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Core.Data;
using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// provides logic for asking the server for updates
    /// </summary>
    public interface IXCMilDownloadWebRequest
    {
        /// <summary>
        /// Asks the server for a list of countries to offer an update for
        /// </summary>
        /// <param name="country">Which country is requesting updates</param>
        /// <param name="updateDepartments">List of countries and possible departments to offer updates for</param>
        /// <returns>True if list was successfully requested</returns>
        bool GetDownloadDepartmentList(CountryType country, out XCMILUpdateDepartmentsDoc updateDepartments);

        /// <summary>
        /// Callback version of GetDownloadDepartmentList: the DownloadComplete callback receives an
        /// XCMILUpdateDepartmentsDoc, which stays empty when the reply is empty or rejected.
        /// </summary>
        void GetDownloadDepartmentListAsync(CountryType country, XCMilDownloadWebRequest.DownloadComplete callback);

        /// <summary>
        /// Asks the server for departments in all countries that offer XCMIL downloads
        /// </summary>
        /// <param name="requestType">a value to indicate what type of department list is being requested</param>
        /// <param name="allCountryDepartments">result document</param>
        /// <returns>True if list was successfully requested</returns>
        bool GetAllCountryDepartments(DepartmentRequestType requestType, out XCMILUIDepartmentsDoc allCountryDepartments);

        /// <summary>
        /// Callback version of GetAllCountryDepartments; the document passed to the callback is
        /// marked up to date only when the reply was accepted.
        /// </summary>
        void GetAllCountryDepartmentsAsync(DepartmentRequestType requestType, XCMilDownloadWebRequest.DownloadComplete callback);
    }

    /// <summary>
    /// sends XCMIL department requests to the server
    /// </summary>
    public class XCMilDownloadWebRequest : IXCMilDownloadWebRequest
    {
        /// <summary>
        /// Synchronous transport: returns true when a reply was read and leaves it in xmlReply; a
        /// null or empty payload means a request without a body.
        /// </summary>
        public delegate bool TransactMethod([NotNull]string url, byte[] payload, [NotNull]out string xmlReply);
        /// <summary>
        /// Asynchronous transport: delivers the reply text through the callback, and the default
        /// implementation passes string.Empty on failure.
        /// </summary>
        public delegate void TransactMethodAsync([NotNull]string url, byte[] payload, SimpleStringCallback callback);

        public delegate void SimpleStringCallback(string xmlReply);
        /// <summary>
        /// The object is an XCMILUpdateDepartmentsDoc or an XCMILUIDepartmentsDoc, depending on
        /// which async method made the request.
        /// </summary>
        public delegate void DownloadComplete([NotNull]object departments);

        /// <summary>
        /// Operation names placed in the operation query parameter of the request URL.
        /// </summary>
        public const string GET_XCMIL_ALL_DOWNLOADABLE_DEPARTMENTS = "getxcmilalldownloadabledepartments";
        public const string GET_XCMIL_DOWNLOAD_DEPARTMENTS = "getxcmildownloaddepartments";
        public const string SUCCESSFUL_OPERATION = "Successful Operation";
        /// <summary>
        /// Passed to HttpUtils.CreateWebRequest by both the synchronous and asynchronous default
        /// transports.
        /// </summary>
        private const int REQUEST_TIMEOUT = 20000;

        [NotNull] private readonly TransactMethod     _transact;
        [NotNull] private readonly TransactMethodAsync _transactAsync;

        public XCMilDownloadWebRequest()
            : this(TransactWebRequest, TransactWebRequestAsync)
        {
        }

        /// <summary>
        /// Neither delegate is checked for null here, and every request goes through one of them.
        /// </summary>
        public XCMilDownloadWebRequest([NotNull]TransactMethod transact, [NotNull]TransactMethodAsync transactAsync)
        {
            _transact = transact;
            _transactAsync = transactAsync;
        }

        /// <summary>
        /// Asks the server for departments in all countries that offer XCMIL downloads
        /// </summary>
        /// <param name="requestType">a value to indicate what type of department list is being requested</param>
        /// <param name="allCountryDepartments">result document</param>
        /// <returns>True if list was successfully requested</returns>
        public bool GetAllCountryDepartments(DepartmentRequestType requestType, [NotNull]out XCMILUIDepartmentsDoc allCountryDepartments)
        {
            bool success = false;
            // The out document is created before any request, so a failed request still yields an
            // empty document rather than null.
            allCountryDepartments = new XCMILUIDepartmentsDoc();


            // The enum name produced by ToString becomes the deptReqType value.
            List<Option> requestOptions = new List<Option> { new Option("deptReqType", requestType.ToString()) };
            string xmlRequest = MakeXCRequestUrl(GET_XCMIL_ALL_DOWNLOADABLE_DEPARTMENTS, requestOptions);

            string xmlReply;
            byte[] finalResults;
            // The transport must report success and the reply must be non-empty and free of
            // "Invalid"; Load then decides the return value. IsUpToDate is set once those first
            // checks pass, even if Load returns false.
            if (_transact(xmlRequest, null, out xmlReply) && !string.IsNullOrEmpty(xmlReply) && !xmlReply.Contains("Invalid"))
            {
                finalResults = Encoding.UTF8.GetBytes(xmlReply);
                success = allCountryDepartments.Load(finalResults, false);
                allCountryDepartments.IsUpToDate = true;
            }

            return success;
        }

        public void GetDownloadDepartmentListAsync(CountryType country, DownloadComplete callback)
        {
            XCMILUpdateDepartmentsDoc updateDepartments = new XCMILUpdateDepartmentsDoc();

            // The country is sent as the code returned by CountryCode.GetCode.
            Option[] requestOptions = { new Option("country", CountryCode.GetCode(country)) };

            // Two hops run before loading: the host is resolved, then the URL is sent. The
            // document is captured by the inner lambda and filled when the reply arrives, possibly
            // after this method has returned.
            MakeXCRequstUrlAsync(GET_XCMIL_DOWNLOAD_DEPARTMENTS, requestOptions,
                                 (url) => _transactAsync(url, null, (response) =>
                                    {
                                        if (!string.IsNullOrEmpty(response) && !response.Contains("Invalid"))
                                        {
                                            var finalResults = Encoding.UTF8.GetBytes(response);
                                            updateDepartments.Load(finalResults, false);
                                        }
                                        // Called whether or not the reply was accepted, so the
                                        // receiver can get an empty document.
                                        callback(updateDepartments);
                                    }));

        }

        public bool GetDownloadDepartmentList(CountryType country, [NotNull]out XCMILUpdateDepartmentsDoc updateDepartments)
        {
            bool success = false;
            updateDepartments = new XCMILUpdateDepartmentsDoc();

            Option[] requestOptions = { new Option("country", CountryCode.GetCode(country)) };

            string xmlRequest = MakeXCRequestUrl(GET_XCMIL_DOWNLOAD_DEPARTMENTS, requestOptions);

            string xmlReply;
            // Unlike GetAllCountryDepartments, no IsUpToDate flag is set here; success rests on
            // the transport, the reply checks and Load.
            if (_transact(xmlRequest, null, out xmlReply) && !string.IsNullOrEmpty(xmlReply) && !xmlReply.Contains("Invalid"))
            {
                var finalResults = Encoding.UTF8.GetBytes(xmlReply);
                success = updateDepartments.Load(finalResults, false);
            }

            return success;
        }

        public void GetAllCountryDepartmentsAsync(DepartmentRequestType requestType, DownloadComplete callback)
        {
            XCMILUIDepartmentsDoc allCountryDepartments = new XCMILUIDepartmentsDoc();

            List<Option> requestOptions = new List<Option> { new Option("deptReqType", requestType.ToString()) };

            MakeXCRequstUrlAsync(GET_XCMIL_ALL_DOWNLOADABLE_DEPARTMENTS, requestOptions,
                                 url => _transactAsync(url, null, response =>
                                     {
                                         if (!string.IsNullOrEmpty(response) && !response.Contains("Invalid"))
                                         {
                                             var finalResults = Encoding.UTF8.GetBytes(response);
                                             allCountryDepartments.Load(finalResults, false);
                                             allCountryDepartments.IsUpToDate = true;
                                         }
                                         callback(allCountryDepartments);
                                     }));
        }

        /// <summary>
        /// Returns the request url for the operation on the contents query host
        /// </summary>
        [NotNull]
        private string MakeXCRequestUrl([NotNull]string operation, [CanBeNull]IEnumerable<Option> options)
        {
            // Resolves the host synchronously through MILUtils and defers to the three-argument
            // overload.
            return MakeXCRequestUrl(MILUtils.GetXactContentsQueryHost(), operation, options);
        }

        private void MakeXCRequstUrlAsync([NotNull]string operation, [CanBeNull]IEnumerable<Option> options, SimpleStringCallback callback)
        {
            // The URL is built only once the host arrives, so the callback runs wherever
            // GetXactContentsQueryHostAsync invokes it.
            MILUtils.GetXactContentsQueryHostAsync((baseUrl =>
                {
                    callback(MakeXCRequestUrl(baseUrl, operation, options));
                }));
        }

        [NotNull]
        private string MakeXCRequestUrl(string baseURL, [NotNull]string operation, [CanBeNull]IEnumerable<Option> options)
        {
            var url = new StringBuilder();
            // Example: base URL B, operation getxcmildownloaddepartments and option country=C give
            // "B/xcrequest/?operation=getxcmildownloaddepartments&country=C".
            url.AppendFormat("{0}/xcrequest/?operation={1}", baseURL, operation);
            if (options != null)
            {
                foreach (var option in options)
                {
                    // A null option, an empty name or a null value is left out, while an empty
                    // value is kept and yields "&name=". Names and values are appended verbatim,
                    // without URL encoding.
                    if (option != null && !string.IsNullOrEmpty(option.Name) && option.Value != null)
                    {
                        url.Append(string.Format("&{0}={1}", option.Name, option.Value));
                    }
                }
            }

            return url.ToString();
        }

        /// <summary>
        /// represents a single query parameter in a request url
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
        /// Sends a POST with a UTF-8 XML body when a payload is given; otherwise it leaves the
        /// method as CreateWebRequest set it. The whole response is read as text. Any exception is
        /// logged and leaves xmlReply empty with a false result, and a null response stream also
        /// returns false.
        /// </summary>
        private static bool TransactWebRequest([NotNull]string url, [CanBeNull]byte[] payload, [NotNull]out string xmlReply)
        {
            bool success = false;
            xmlReply = String.Empty;

            try
            {
                var webrequest = HttpUtils.CreateWebRequest(url, REQUEST_TIMEOUT);

                if (payload != null && payload.Length > 0)
                {
                    // Set properties if this is a POST request
                    webrequest.ProtocolVersion = HttpVersion.Version11;
                    webrequest.KeepAlive = true;
                    webrequest.Accept = "text/xml;charset=\"utf-8\"";
                    webrequest.Method = "POST";
                    webrequest.ContentType = "text/xml;charset=\"utf-8\"";
                    webrequest.ContentLength = (long)payload.Length;
                    webrequest.AllowWriteStreamBuffering = true;

                    // Open a stream, write the document to upload
                    Stream requestStream = webrequest.GetRequestStream();
                    // ContentLength must equal the bytes written here; the stream is closed before
                    // GetResponse so the body is complete when the response is requested.
                    requestStream.Write(payload, 0, payload.Length);
                    requestStream.Close();
                }

                // Get response
                using (HttpWebResponse response = (HttpWebResponse)webrequest.GetResponse())
                {
                    // Get XML stream off response
                    Stream xmlstream = response.GetResponseStream();
                    if (xmlstream != null)
                    {
                        // Disposing the reader also closes the response stream, and the outer
                        // using disposes the response itself.
                        using (StreamReader reader = new StreamReader(xmlstream))
                        {
                            xmlReply = reader.ReadToEnd();
                            success = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteLog("Error in XCMILDownloadWebRequest.TransactWebRequest: {0}", url, "Exception Message: " + e.Message);
            }

            return success;
        }

        /// <summary>
        /// Each failure caught in this method or in its request-stream callback reports
        /// string.Empty, which the callers' reply checks then reject.
        /// </summary>
        private static void TransactWebRequestAsync([NotNull]string url, byte[] payload, SimpleStringCallback callback)
        {
            try
            {
                var request = HttpUtils.CreateWebRequest(url, REQUEST_TIMEOUT);
                // Carried as AsyncState so the static ResponseCallback can reach both the request
                // and the caller's callback.
                ResponseParams respParams = new ResponseParams { Request = request, Callback = callback };

                if (payload != null && payload.Length > 0)
                {
                    request.Accept = "text/xml;charset=\"utf-8\"";
                    request.Method = "POST";
                    request.ContentType = "text/xml;charset=\"utf-8\"";
                    request.ContentLength = (long)payload.Length;
                    request.AllowWriteStreamBuffering = true;

                    request.BeginGetRequestStream(asynchronousResult =>
                        {
                            try
                            {
                                // Disposing the writer closes the request stream, so the body is
                                // complete before BeginGetResponse is called.
                                using (BinaryWriter postStream = new BinaryWriter(request.EndGetRequestStream(asynchronousResult)))
                                {
                                    postStream.Write(payload, 0, payload.Length);
                                }

                                request.BeginGetResponse(ResponseCallback, respParams);
                            }
                            catch (Exception)
                            {
                                callback(string.Empty);
                            }
                        }, null);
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
                callback(string.Empty);
            }
        }

        /// <summary>
        /// Pulls the request and callback back out of AsyncState, ends the response and passes the
        /// full reply text on; an exception while ending or reading passes string.Empty instead.
        /// </summary>
        private static void ResponseCallback(IAsyncResult asynchronousResult)
        {
            ResponseParams paramObj = asynchronousResult.AsyncState as ResponseParams;
            if (paramObj != null)
            {
                try
                {
                    var response = (HttpWebResponse)paramObj.Request.EndGetResponse(asynchronousResult);

                    Stream xmlstream = response.GetResponseStream();
                    if (xmlstream != null)
                    {
                        using (StreamReader reader = new StreamReader(xmlstream))
                        {
                            paramObj.Callback(reader.ReadToEnd());
                        }
                    }
                }
                catch (Exception)
                {
                    paramObj.Callback(string.Empty);
                }
            }
        }

        class ResponseParams
        {
            public HttpWebRequest Request;
            public SimpleStringCallback Callback;
        }
    }
}
