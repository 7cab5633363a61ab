/*
 * Fetches department lists, country lists and integrated-search data from the XC request service
 * and turns the XML replies into document objects. Each call first asks MILUtils for the query
 * host and builds a URL of the form host/xcrequest/?operation=name plus options. It sends that URL
 * through one of two injected transact delegates and loads the reply text. By default those
 * delegates are the static HttpWebRequest helpers at the end of the class, which report failure as
 * false or an empty string rather than throwing. The callback-based methods capture the caller's
 * culture and put it back on whatever thread runs each callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

using Core.Data;

using Core.Data.Search;
using Core.Data.XCMil;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi.XCMil
{
    public class XCRequestWebClient : IXCRequestWebClient
    {
        /// <summary>
        /// Pluggable transport: TransactMethod blocks and returns the reply through xmlReply, while
        /// TransactMethodAsync hands it to a SimpleStringCallback. In the default implementations,
        /// a null or empty payload means a plain request and a non-empty one means a POST of that
        /// payload.
        /// </summary>
        public delegate bool TransactMethod([Core.Sys.NotNull] string url, byte[] payload, [Core.Sys.NotNull] out string xmlReply);
        public delegate void TransactMethodAsync([Core.Sys.NotNull] string url, byte[] payload, SimpleStringCallback callback);
        public delegate void SimpleStringCallback(string xmlReply);
        /// <summary>
        /// Receives the loaded department document from GetDownloadDepartmentListAsync, typed as
        /// Object.
        /// </summary>
        public delegate void DownloadComplete([Core.Sys.NotNull] Object departments);

        public const string SUCCESSFUL_OPERATION = "Successful Operation";
        /// <summary>
        /// Passed to HttpUtils.CreateWebRequest by both the blocking and the callback request
        /// paths.
        /// </summary>
        private const int REQUEST_TIMEOUT = 20000;

        private readonly TransactMethod _transact;
        private readonly TransactMethodAsync _transactAsync;

        /// <summary>
        /// Uses the real HTTP helpers below; the other constructor lets tests supply their own
        /// transport.
        /// </summary>
        public XCRequestWebClient()
            : this(TransactWebRequest, TransactWebRequestAsync)
        {
        }

        public XCRequestWebClient([Core.Sys.NotNull] TransactMethod transact, [Core.Sys.NotNull] TransactMethodAsync transactAsync)
        {
            _transact = transact;
            _transactAsync = transactAsync;
        }

        #region IXCRequestWebClient implementation

        public bool GetAllCountryDepartments(DepartmentRequestType requestType, ICoreState coreState, [Core.Sys.NotNull] out XCMILUIDepartmentsDoc allCountryDepartments)
        {
            var success = false;
            // The out document is created before anything else, so callers get an empty, non-null
            // document even when the request fails.
            allCountryDepartments = new XCMILUIDepartmentsDoc();
            var options = new List<Option>
            {
                new Option("deptReqType", requestType.ToString())
            };
            var url = MakeXCRequestUrl("getxcmilalldownloadabledepartments", options, coreState);

            string reply;
            // A reply is rejected if the transport fails, if it is empty, or if it contains the
            // text Invalid anywhere; only an accepted reply is parsed as XML.
            if (_transact(url, null, out reply) && !String.IsNullOrEmpty(reply) && !reply.Contains("Invalid"))
            {
                // It's xml - load it
                var replyAsBytes = Encoding.UTF8.GetBytes(reply);
                success = allCountryDepartments.Load(replyAsBytes, false);
                // IsUpToDate is set once a reply is accepted, whether or not Load succeeded; the
                // method's return value is the Load result.
                allCountryDepartments.IsUpToDate = true;
            }
            return success;
        }


        public void GetDownloadDepartmentListAsync(CountryType country, ICoreState coreState, DownloadComplete callback)
        {
            var updateDepartments = new XCMILUpdateDepartmentsDoc();
            // Captured on the calling thread because the host lookup and the response may complete
            // elsewhere; each nested lambda restores it before doing work.
            var parentThreadCulture = Cultures.CurrentInfo;

            var options = new[] { new Option("country", CountryCode.GetCode(country)) };
            MakeXCRequestUrlAsync("getxcmildownloaddepartments", options, coreState, (url) =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                _transactAsync.Invoke(url, null, (response) =>
                {
                    Cultures.CurrentInfo = parentThreadCulture;
                    // Check if it's xml
                    var isSuccess = !String.IsNullOrEmpty(response) && !response.Contains("Invalid");
                    if (isSuccess)
                    {
                        var replyAsBytes = Encoding.UTF8.GetBytes(response);
                        // The Load result is ignored and the callback always receives the
                        // document, which stays empty when the reply was rejected, so a rejected
                        // reply and an empty list arrive the same way.
                        updateDepartments.Load(replyAsBytes, false);
                    }
                    callback(updateDepartments);
                });
            });
        }

        public bool GetDownloadDepartmentList(CountryType country, ICoreState coreState, [Core.Sys.NotNull] out XCMILUpdateDepartmentsDoc updateDepartments)
        {
            var success = false;
            updateDepartments = new XCMILUpdateDepartmentsDoc();
            var options = new[] { new Option("country", CountryCode.GetCode(country)) };
            // Blocking twin of the method above; unlike it, this one returns the Load result, so
            // callers know whether parsing worked.
            var url = MakeXCRequestUrl("getxcmildownloaddepartments", options, coreState);

            string reply;
            if (_transact(url, null, out reply) &&
                !String.IsNullOrEmpty(reply) && !reply.Contains("Invalid"))
            {
                var replyAsBytes = Encoding.UTF8.GetBytes(reply);
                success = updateDepartments.Load(replyAsBytes, false);
            }
            return success;
        }

        public void GetMilCountriesAsync(ICoreState coreState, Action<bool, AvailableMilCountries> callback)
        {
            var parentThreadCulture = Cultures.CurrentInfo;

            var options = new List<Option>
            {
                new Option("v", "1")
            };

            MakeXCRequestUrlAsync("getmilcountries", options, coreState, (url) =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                _transactAsync.Invoke(url, null, (response) =>
                {
                    Cultures.CurrentInfo = parentThreadCulture;
                    // Only a null or empty reply counts as an error here; there is no Invalid
                    // check. On error the callback still gets an empty AvailableMilCountries
                    // together with false.
                    var error = String.IsNullOrEmpty(response);
                    var result = !error ? AvailableMilCountries.GetFromXml(response) : new AvailableMilCountries();
                    callback(!error, result);
                });
            });
        }

        public void GetIntegratedSearchDomains(ICoreState coreState, string siteName, Action<bool, IntegratedSearchDomains> callback)
        {
            var parentThreadCulture = Cultures.CurrentInfo;

            var options = new List<Option>
            {
                new Option("v", "1"),
                new Option("sitename", siteName)
            };

            MakeXCRequestUrlAsync("getintegratedsearchdomains", options, coreState, (url) =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                _transactAsync.Invoke(url, null, (response) =>
                {
                    Cultures.CurrentInfo = parentThreadCulture;
                    var error = String.IsNullOrEmpty(response);
                    // A non-empty reply is passed straight to the IntegratedSearchDomains
                    // constructor; otherwise an empty collection goes back with false.
                    var result = !error ? new IntegratedSearchDomains(response) : new IntegratedSearchDomains();
                    callback(!error, result);
                });
            });
        }

        public void GetIntegratedSearchMap(CountryType country, ICoreState coreState, Action<bool, IntegratedSearchMappingMappingDoc> callback)
        {
            var parentThreadCulture = Cultures.CurrentInfo;
            var options = new[] { new Option("country", CountryCode.GetCode(country)), new Option("v", "1") };
            MakeXCRequestUrlAsync("getintegratedsearchmap", options, coreState, (url) =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                _transactAsync.Invoke(url, null, (response) =>
                {
                    Cultures.CurrentInfo = parentThreadCulture;
                    var error = String.IsNullOrEmpty(response);
                    // The document is created up front so the callback never gets null; success
                    // reflects only that a reply arrived, not whether Load parsed it.
                    var result = new IntegratedSearchMappingMappingDoc();

                    if (!error)
                    {
                        // It's xml - load it
                        result.Load(Encoding.UTF8.GetBytes(response), false);
                    }

                    callback(!error, result);
                });
            });
        }

        #endregion

        [Core.Sys.NotNull]
        private string MakeXCRequestUrl([Core.Sys.NotNull] string operation, [Core.Sys.CanBeNull] IEnumerable<Option> options, ICoreState coreState)
        {
            // result is set inside the host-lookup callback, so a URL comes back only if that
            // callback has already run when GetXactContentsQueryHostAsync returns; otherwise this
            // returns null.
            var result = (string)null;

            MILUtils.GetXactContentsQueryHostAsync(coreState, (url) =>
            {
                result = MakeXCRequestUrl(url, operation, options);
            });

            return result;
        }

        private void MakeXCRequestUrlAsync([Core.Sys.NotNull] string operation, [Core.Sys.CanBeNull] IEnumerable<Option> options, ICoreState coreState, SimpleStringCallback callback)
        {
            MILUtils.GetXactContentsQueryHostAsync(coreState, (baseUrl) =>
            {
                callback(MakeXCRequestUrl(baseUrl, operation, options));
            });
        }

        /// <summary>
        /// Example: base H, operation getmilcountries and one option v=1 give
        /// H/xcrequest/?operation=getmilcountries&amp;v=1. Options that are null, have an empty
        /// name or have a null value are skipped. An empty value still yields name=, and names and
        /// values are appended as given.
        /// </summary>
        [Core.Sys.NotNull]
        private string MakeXCRequestUrl(string baseURL, [Core.Sys.NotNull] string operation, [Core.Sys.CanBeNull] IEnumerable<Option> options)
        {
            var sb = new StringBuilder();
            sb.AppendFormat("{0}/xcrequest/?operation={1}", baseURL, operation);
            if (options != null)
            {
                foreach (var option in options)
                {
                    if (option != null && !String.IsNullOrEmpty(option.Name) && option.Value != null)
                    {
                        sb.Append(String.Format("&{0}={1}", option.Name, option.Value));
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Carries the request and the caller's callback through BeginGetResponse as its state
        /// object, so the static ResponseCallback can finish the right request.
        /// </summary>
        private class ResponseParams
        {
            public HttpWebRequest Request;
            public SimpleStringCallback Callback;
        }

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
        /// Sends a GET when payload is null or empty, and otherwise a POST of the payload as XML,
        /// then reads the whole response as text. Any exception, including an error status raised
        /// by GetResponse, is logged and yields false with an empty reply.
        /// </summary>
        private static bool TransactWebRequest([Core.Sys.NotNull] string url, [Core.Sys.CanBeNull] byte[] payload, [Core.Sys.NotNull] out string xmlReply)
        {
            var success = false;
            xmlReply = string.Empty;
            try
            {
                var request = HttpUtils.CreateWebRequest(url, REQUEST_TIMEOUT);

                if ((payload != null) && (payload.Length > 0))
                {
                    // Fill in posting stuff
                    request.ProtocolVersion = HttpVersion.Version11;
                    request.KeepAlive = true;
                    request.Accept = "text/xml;charset=\"utf-8\"";
                    request.Method = "POST";
                    request.ContentType = "text/xml;charset=\"utf-8\"";
                    request.ContentLength = payload.Length;
                    request.AllowWriteStreamBuffering = true;

                    var newStream = request.GetRequestStream();
                    newStream.Write(payload, 0, payload.Length);
                    newStream.Close();
                }

                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var responseStream = response.GetResponseStream();

                    // success is set only after the body is read, so a response without a stream
                    // leaves it false.
                    if (responseStream != null)
                    {
                        using (var reader = new StreamReader(responseStream))
                        {
                            xmlReply = reader.ReadToEnd();
                            success = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.WriteLog("Error in XCMILDownloadWebRequest.TransactWebRequest: {0}",
                    new object[] { url, "Exception Message: " + e.Message });
            }
            return success;
        }

        /// <summary>
        /// Callback counterpart of TransactWebRequest. A POST first writes the payload via
        /// BeginGetRequestStream and only then starts BeginGetResponse, while a GET starts it at
        /// once. Every failure path here hands the callback an empty string, which the callers
        /// above read as an error.
        /// </summary>
        private static void TransactWebRequestAsync([Core.Sys.NotNull] string url, byte[] payload, SimpleStringCallback callback)
        {
            try
            {
                var request = HttpUtils.CreateWebRequest(url, REQUEST_TIMEOUT);
                var respParams = new ResponseParams {Request = request, Callback = callback};

                if ((payload != null) && (payload.Length > 0))
                {
                    // Fill in posting stuff
                    request.Accept = "text/xml;charset=\"utf-8\"";
                    request.Method = "POST";
                    request.ContentType = "text/xml;charset=\"utf-8\"";
                    request.ContentLength = payload.Length;
                    request.AllowWriteStreamBuffering = true;
                    request.BeginGetRequestStream((AsyncCallback) ((asynchronousResult) =>
                    {
                        try
                        {
                            using (var postStream = new BinaryWriter(request.EndGetRequestStream(asynchronousResult)))
                            {
                                postStream.Write(payload, 0, payload.Length);
                            }
                            request.BeginGetResponse(new AsyncCallback(ResponseCallback), respParams);
                        }
                        catch (Exception)
                        {
                            callback(string.Empty);
                        }
                    }), null);
                }
                else
                {
                    try
                    {
                        request.BeginGetResponse(new AsyncCallback(ResponseCallback), respParams);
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
        /// Runs when the response completes. It acts only when the state object is a
        /// ResponseParams, reads the body to the end and passes it to the stored callback. Any
        /// exception, such as an error status thrown by EndGetResponse, becomes an empty string
        /// instead.
        /// </summary>
        private static void ResponseCallback(IAsyncResult asynchronousResult)
        {
            if (asynchronousResult.AsyncState is ResponseParams responseParams)
            {
                try
                {
                    using (var responseStream =
                        ((HttpWebResponse) responseParams.Request.EndGetResponse(asynchronousResult)).GetResponseStream())
                    {
                        if (responseStream != null)
                        {
                            using (var reader = new StreamReader(responseStream))
                            {
                                responseParams.Callback(reader.ReadToEnd());
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    responseParams.Callback(string.Empty);
                }
            }
        }
    }
}
