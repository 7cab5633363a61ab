/*
 * Wraps HttpWebRequest and web clients for text and binary GET and POST, multipart posts,
 * callback-driven async requests and resumable file downloads with retries. Every request or
 * client is built through CreateWebRequest or CreateWebClient, which read the replaceable proxy
 * option, ask the system proxy for the target and attach proxy credentials. GetProxyCredentials
 * prompts for those credentials through AuthenticateProxy and caches them in a static field shared
 * by all instances. Server credentials from SetCredentials belong to one instance and are attached
 * just before sending. Each request resets the instance's _status to OK and then sets it from the
 * response. On a WebException the request methods other than GetFile clear the cached proxy
 * credentials so the next request prompts again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Security;
using System.Text;
using System.Windows;
using System.Web;
using System.Xml.Linq;
using System.Threading;

namespace Core.Sys
{
    public class HttpUtils : IHttpUtils
    {
        #region Private variables

        /// <summary>
        /// Last status seen by this instance; each request method resets it to OK first, so it
        /// stays OK when a failure carries no response.
        /// </summary>
        private HttpStatusCode _status = HttpStatusCode.OK;
        /// <summary>
        /// Body for PostAsync, kept here because WebRequestComplete writes it later, once the
        /// request stream is available.
        /// </summary>
        private string _postData = "";
        /// <summary>
        /// Server credentials, applied by SetAuthentication and SetAuth only when both are
        /// non-null; an empty password still counts as set.
        /// </summary>
        private string _userName;
        private string _password;
        /// <summary>
        /// Serializes prompting in GetProxyCredentials so that concurrent callers normally see a
        /// single prompt.
        /// </summary>
        private readonly static object _monitorObject = new object();
        /// <summary>
        /// Sleep granularity in SleepBetweenRetries; the abort check runs after each step, so an
        /// abort is noticed within about a second.
        /// </summary>
        private const int RETRY_SLEEP_STEP = 1000; // 1 second
        /// <summary>
        /// Proxy credentials shared by all instances; filled by GetProxyCredentials and cleared
        /// after failed requests to force a new prompt.
        /// </summary>
        private static NetworkCredential _proxyCredentials;
        /// <summary>
        /// Process default proxy captured at type initialization, put back by CreateWebRequest when
        /// the system goes direct for a URL.
        /// </summary>
        private readonly static IWebProxy DEFAULT_SYSTEM_PROXY = WebRequest.DefaultWebProxy;
       
        #endregion Private variables

        #region Public class properties 

        /// <summary>
        /// Raised to obtain proxy credentials; the handler fills UserName, Password and an optional
        /// Domain, or sets Cancel.
        /// </summary>
        public static event ProxyServerCredentialsHandler AuthenticateProxy;
        /// <summary>
        /// Receives async results; GetAsync and PostAsync refuse to start when it has no
        /// subscriber.
        /// </summary>
        public event HttpResponseCompleteEventHandler ResponseComplete;

        /// <summary>
        /// Every proxy decision in this class reads the option through this delegate, so replacing
        /// it changes the option for all later requests.
        /// </summary>
        private static ProxyServerOptionHandler _proxyServerOptionAccessor = () => ProxyServer.Option;

        public static ProxyServerOptionHandler ProxyServerOptionAccessor
        {
            get { return _proxyServerOptionAccessor; }
            set { _proxyServerOptionAccessor = value; }
        }

        #endregion Public class properties

        #region Public instance properties

        /// <summary>
        /// Status of the most recent request made through this instance, including async
        /// completions.
        /// </summary>
        public HttpStatusCode StatusCode
        {
            get { return _status; }
        }

        #endregion Public instance properties

        #region Public class functions

        public static void WriteLog(string msg)
        {
        }

        public static void WriteExceptionToLog(Exception e)
        {
        }

        private static string DumpCredentials(NetworkCredential cred)
        {
            var result = string.Empty;
            return result;
        }

        private static string DumpProxy(IWebProxy proxy)
        {
            var result = string.Empty;
            return result;
        }

        #endregion

        #region Public instance functions

        /// <summary>
        /// Stores server credentials for this instance's later requests; the log line shows only
        /// whether a password is present.
        /// </summary>
        public void SetCredentials(string userName, string password)
        {
            WriteLog(string.Format("SetCredentials({0}, {1}) invoked.", userName, !string.IsNullOrEmpty(password)));
            _userName = userName;
            _password = password;
        }

        public void ClearCredentials()
        {
            WriteLog("ClearCredentials() invoked.");
            _userName = null;
            _password = null;
        }

        /// <summary>
        /// Empties the shared cache so that the next proxied request prompts through
        /// AuthenticateProxy again.
        /// </summary>
        public static void ClearProxyCredentials()
        {
            WriteLog("ClearProxyCredentials() invoked.");
            _proxyCredentials = null;
        }

        /// <summary>
        /// Uses a 60000 ms (one minute) timeout.
        /// </summary>
        [NotNull] public static HttpWebRequest CreateWebRequest([NotNull] string url)
        {
            WriteLog(string.Format("CreateWebRequest({0}) invoked.", url));
            return CreateWebRequest(url, 60000);
        }

        /// <summary>
        /// Prompts only when the option is YesAuthRequired, a handler is subscribed and nothing is
        /// cached yet; otherwise the cached value, possibly null, is returned unchanged.
        /// </summary>
        public static NetworkCredential GetProxyCredentials()
        {
            WriteLog("GetProxyCredentials() invoked.");
            var option = _proxyServerOptionAccessor.Invoke();
            if (option != ProxyServerOption.No && option == ProxyServerOption.YesAuthRequired && AuthenticateProxy != null)
            {
                // After the 60-second wait the block runs even when the lock was not acquired,
                // and Monitor.Exit is called only when it was.
                var lockTaken = Monitor.TryEnter(_monitorObject, 60000);
                try
                {
                    // Checked inside the lock so that a caller who was waiting reuses credentials
                    // the first caller obtained instead of prompting again.
                    if (_proxyCredentials == null)
                    {
                        var args = new ProxyServerEventArgs();
                        AuthenticateProxy.Invoke(args);
                        // A cancelled prompt or a blank user name or password leaves the cache
                        // null, so the next call prompts again.
                        if (!args.Cancel && !String.IsNullOrEmpty(args.UserName) && !String.IsNullOrEmpty(args.Password))
                        {
                            // The domain goes into the credential only when the handler supplied
                            // one.
                            _proxyCredentials = !string.IsNullOrEmpty(args.Domain)
                                    ? new NetworkCredential(args.UserName, args.Password, args.Domain)
                                    : new NetworkCredential(args.UserName, args.Password);
                        }
                        // Blanks the password in the event args once it has been copied into the
                        // credential.
                        args.Password = string.Empty;
                    }
                }
                finally { if (lockTaken) Monitor.Exit(_monitorObject); }
            }
            WriteLog(string.Format("GetProxyCredentials() returning {0}", DumpCredentials(_proxyCredentials)));
            return _proxyCredentials;
        }

        /// <summary>
        /// Replaceable factory; CreateWebClient, and through it the byte[] Post, obtains every
        /// client from it.
        /// </summary>
        public static Func<IWebClient> GetNewWebClient = () => new SysWebClient();

        /// <summary>
        /// Builds a request with the given timeout in milliseconds. Unless the option is No, it
        /// also gets a proxy for that URL from the system settings, carrying either the cached
        /// proxy credentials or the default network credentials.
        /// </summary>
        [NotNull] public static HttpWebRequest CreateWebRequest([NotNull] string url, int timeout)
        {
            WriteLog(string.Format("CreateWebRequest({0}, {1}) invoked.", url, timeout));
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Timeout = timeout;
            if (_proxyServerOptionAccessor.Invoke() != ProxyServerOption.No) 
            {
                var aUri = new Uri(url);
                // GetProxy returns the target URI itself when the system would go direct, which
                // the Address check below detects.
                var proxyUri = WebRequest.GetSystemWebProxy().GetProxy(aUri);
                // The second argument makes the proxy bypass local addresses.
                var proxy = new WebProxy(proxyUri, true);
                WriteLog(string.Format("CreateWebRequest() is beginning with {0}", DumpProxy(proxy)));
                var credentials2 = GetProxyCredentials();
                if (credentials2 != null)
                    proxy.Credentials = credentials2;
                else
                {
                    WriteLog("CreateWebRequest() is fetching default network credentials.");
                    proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
                // Only a real proxy address is installed, both on this request and as the
                // process-wide WebRequest.DefaultWebProxy, which also affects requests created
                // elsewhere; a direct route restores the captured default.
                if (proxyUri != null && !String.IsNullOrEmpty(proxyUri.AbsoluteUri) && !proxy.Address.Equals(aUri))
                {
                    WriteLog("CreateWebRequest() is replacing the proxy object.");
                    httpWebRequest.Proxy = proxy;
                    WebRequest.DefaultWebProxy = proxy;
                }
                else WebRequest.DefaultWebProxy = DEFAULT_SYSTEM_PROXY;
            }
            WriteLog(string.Format("CreateWebRequest() is using {0}", DumpProxy(httpWebRequest.Proxy)));
            return httpWebRequest;
        }

        /// <summary>
        /// Returns null when the option is No. Otherwise it builds a proxy for a fixed HTTPS
        /// address, with credentials chosen as in CreateWebRequest, and returns it even when the
        /// system would go direct for that address.
        /// </summary>
        public static WebProxy CreateWebProxyIfNeeded()
        {
            WebProxy proxy = null;
            if (_proxyServerOptionAccessor.Invoke() != ProxyServerOption.No)
            {
                var aUri = new Uri("https://test.fendanex.com");
                Uri proxyUri = WebRequest.GetSystemWebProxy().GetProxy(aUri);
                proxy = new WebProxy(proxyUri, true);
                WriteLog(string.Format("CreateWebClient() is beginning with {0}", DumpProxy(proxy)));
                NetworkCredential netCredentials2 = GetProxyCredentials();
                if (netCredentials2 != null)
                    proxy.Credentials = netCredentials2;
                else
                {
                    WriteLog("CreateWebClient() is fetching default network credentials.");
                    proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
                if (proxyUri != null && !String.IsNullOrEmpty(proxyUri.AbsoluteUri) && !proxy.Address.Equals(aUri))
                {
                    WriteLog("CreateWebClient() has replaced the proxy object.");
                }
                WriteLog(string.Format("CreateWebClient() is using {0}", DumpProxy(proxy)));
            }
            return proxy;
        }

        /// <summary>
        /// Gets a client from GetNewWebClient and, unless the option is No, resolves the proxy for
        /// a fixed HTTPS address rather than for the URL requested later; the client keeps its own
        /// proxy when the system goes direct.
        /// </summary>
        [NotNull] public static IWebClient CreateWebClient()
        {
            WriteLog("CreateWebClient() invoked.");
            var webClient = GetNewWebClient.Invoke();
            if (_proxyServerOptionAccessor.Invoke() != ProxyServerOption.No)
            {
                var aUri = new Uri("https://test.fendanex.com");
                var proxyUri = WebRequest.GetSystemWebProxy().GetProxy(aUri);
                var proxy = new WebProxy(proxyUri, true);
                WriteLog(string.Format("CreateWebClient() is beginning with {0}", DumpProxy(proxy)));
                var netCredentials2 = GetProxyCredentials();
                if (netCredentials2 != null)
                    proxy.Credentials = netCredentials2;
                else
                {
                    WriteLog("CreateWebClient() is fetching default network credentials.");
                    proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
                }
                if (proxyUri != null && !String.IsNullOrEmpty(proxyUri.AbsoluteUri) && !proxy.Address.Equals(aUri))
                {
                    WriteLog("CreateWebClient() is replacing the proxy object.");
                    webClient.Proxy = proxy;
                }
                WriteLog(string.Format("CreateWebClient() is using {0}", DumpProxy(webClient.Proxy)));
            }
            return webClient;
        }

        /// <summary>
        /// The web client for XidClient's SolveLio login calls, set up as CreateWebClient sets one up.
        /// </summary>
        [NotNull] public static WebClient CreateSFLoginWebclient()
        {
            // The cast succeeds only when GetNewWebClient returns a WebClient; any other
            // IWebClient throws InvalidCastException here.
            return (WebClient)CreateWebClient();
        }

        public bool Get([NotNull] string url, out string response)
        {
            WriteLog(string.Format("Get({0}, out string response) invoked.", url));
            return Get(url, 60000, out response);
        }

        /// <summary>
        /// Returns true only for a 200 response read in full; response stays null on failure.
        /// </summary>
        public bool Get([NotNull] string url, int timeout, out string response)
        {
            WriteLog(string.Format("Get({0}, {1}, out string response) invoked.", url, timeout));
            response = null;
            _status = HttpStatusCode.OK;
            var httpWebRequest = CreateWebRequest(url, timeout);
            httpWebRequest.Timeout = timeout;
            httpWebRequest.Method = "GET";
            SetAuthentication(httpWebRequest);
            try
            {
                // HttpWebRequest throws WebException for error statuses, so the status of a failed
                // response is read from ex.Response below.
                return GetResponse(httpWebRequest, out response) == HttpStatusCode.OK;
            }
            catch (WebException ex)
            {
                WriteExceptionToLog(ex);
                // Forces a new proxy prompt on the next request, whatever caused the failure.
                ClearProxyCredentials();
                // ex.Response is null for failures without a response, such as a name lookup or
                // connection error, and _status then stays OK.
                var resp = (HttpWebResponse)ex.Response;
                if (resp != null)
                    _status = resp.StatusCode;

                return false;
            }
        }

        /// <summary>
        /// Like the string Get, but with the default one-minute timeout and the body returned as
        /// bytes; success does not depend on the status value.
        /// </summary>
        public bool Get([NotNull] string url, out byte[] response)
        {
            WriteLog(string.Format("Get({0}, out byte[] response) invoked.", url));
            response = null;
            _status = HttpStatusCode.OK;
            var httpWebRequest = CreateWebRequest(url);
            httpWebRequest.Method = "GET";
            SetAuthentication(httpWebRequest);
            try
            {
                response = GetRawResponse(httpWebRequest);
            }
            catch (WebException ex)
            {
                WriteExceptionToLog(ex);
                ClearProxyCredentials();
                var resp = (HttpWebResponse)ex.Response;
                if (resp != null)
                    _status = resp.StatusCode;

                return false;
            }
            return true;
        }

        /// <summary>
        /// Downloads url into destFilePath in step-byte chunks, resuming from the file's current
        /// length when startOffset is nonzero; fileLength -1 means unknown. timeout is both the
        /// request timeout and the first retry delay in ms. Each failed attempt sleeps for
        /// retryDelay and doubles it, and the loop stops once retryDelay reaches retryDelayMax. For
        /// example, timeout 5000 and retryDelayMax 30000 allow sleeps of 5, 10 and 20 seconds,
        /// after which the delay is 40000 and the last result set is returned.
        /// </summary>
        public HttpGetFileResult GetFile(string url, string destFilePath, long startOffset, long fileLength, int step,
                                         int timeout, int retryDelayMax, AbortCheckHandler abortCheck,
                                         HttpProgressEventHandler eventHandler, object eventParams)
        {
            WriteLog(string.Format("GetFile({0}, {1}, {2}, {3}, {4}, {5}, {6}) invoked.", url, destFilePath, startOffset,
                                   fileLength, step, timeout, retryDelayMax));

            var result = HttpGetFileResult.OK;
            Stream fStream = null;
            Stream rStream = null;
            HttpWebResponse resp = null;
            // Also drives the loop condition: a successful read resets it to timeout, and
            // finishing a response sets it to retryDelayMax to leave the loop.
            var retryDelay = timeout;
            var e = new HttpProgressEventArgs(eventParams, url, 0);

            // A known fileLength also ends the loop once startOffset reaches it; each attempt
            // rereads startOffset from the file on disk.
            while (retryDelay < retryDelayMax && (fileLength == -1L || startOffset < fileLength))
                try
                {
                    // Offset 0 truncates any existing file; any other offset appends new data to
                    // it.
                    fStream = new FileStream(destFilePath, startOffset == 0 ? FileMode.Create : FileMode.Append,
                                             FileAccess.Write, FileShare.None);
                    startOffset = fStream.Length;
                    e.NextDownloadOffset = startOffset;
                    var httpWebRequest = CreateWebRequest(url, timeout);
                    httpWebRequest.Method = "GET";
                    // Requests everything from startOffset to the end, for example bytes=1048576-
                    // when 1 MB is already on disk.
                    httpWebRequest.AddRange(startOffset);
                    resp = (HttpWebResponse)httpWebRequest.GetResponse();
                    if (startOffset > 0 && resp.StatusCode != HttpStatusCode.PartialContent)
                    {
                        // The server sent the whole file instead of the requested range, so the
                        // file is written again from the start.
                        fStream.Close();
                        fStream = new FileStream(destFilePath, FileMode.Create, FileAccess.Write, FileShare.None);
                        startOffset = 0;
                        e.NextDownloadOffset = 0;
                    }
                    // For a partial response this is the remaining byte count, not the file size,
                    // so FileLength falls back to it only when fileLength is -1.
                    e.BytesToDownload = resp.ContentLength;
                    e.FileLength = fileLength == -1 ? e.BytesToDownload : fileLength;
                    rStream = resp.GetResponseStream();
                    if (rStream != null)
                    {
                        // The buffer holds step bytes, so a single read never returns more than
                        // one progress step.
                        var buffer = new byte[step];
                        var bytesDownloaded = 0;
                        var totalDownloaded = 0;
                        var lastUIupdateTime = DateTime.Now;
                        while (e.BytesToDownload < 0 || bytesDownloaded < e.BytesToDownload)
                        {
                            var sz = rStream.Read(buffer, 0, buffer.Length);
                            // A read of zero bytes means the stream has ended and leaves the loop;
                            // an unknown length (-1) is read until then.
                            if (sz <= 0) break;
                            result = HttpGetFileResult.OK;
                            bytesDownloaded += sz;
                            totalDownloaded += sz;
                            retryDelay = timeout;
                            fStream.Write(buffer, 0, sz);
                            if (eventHandler != null)
                            {
                                // A report goes out once at least step bytes have built up since
                                // the last one, or when the expected count is reached; with step
                                // 65536 and reads of 40000 bytes, a report follows every second
                                // read.
                                if (totalDownloaded >= step || bytesDownloaded == e.BytesToDownload)
                                {
                                    var timeDiff = DateTime.Now.Subtract(lastUIupdateTime);
                                    e.NextDownloadOffset += totalDownloaded;
                                    e.ElapsedMilliSeconds = timeDiff.TotalMilliseconds;
                                    e.BytesRead = totalDownloaded;
                                    // Keeps startOffset in line with reported progress, which the
                                    // outer loop compares against fileLength.
                                    startOffset = e.NextDownloadOffset;
                                    if (eventHandler.Invoke(e) == UpdateProgressAction.Abort)
                                    {
                                        result = HttpGetFileResult.Aborted;
                                        break;
                                    }
                                    totalDownloaded = 0;
                                    lastUIupdateTime = DateTime.Now;
                                    // Skips the abortCheck below for reads that produced a report;
                                    // on those reads the handler's return value decides whether to
                                    // abort.
                                    continue;
                                }
                            }
                            if (abortCheck != null)
                            {
                                if (abortCheck.Invoke())
                                {
                                    result = HttpGetFileResult.Aborted;
                                    break;
                                }
                            }
                        }
                        // Reached after the stream ends or after a break, including an abort, and
                        // stops the outer loop.
                        retryDelay = retryDelayMax; // done here
                    }
                    else
                    {
                        // A response without a body stream counts as a failed attempt and is
                        // retried after the delay.
                        result = HttpGetFileResult.DownloadFailed;
                        if (SleepBetweenRetries(abortCheck, ref retryDelay))
                        {
                            result = HttpGetFileResult.Aborted;
                            break;
                        }
                    }
                }
                catch (HttpListenerException ex)
                {
                    WriteExceptionToLog(ex);
                    // The listener's error code is stored as though it were an HTTP status.
                    _status = (HttpStatusCode)ex.ErrorCode;
                    if (SleepBetweenRetries(abortCheck, ref retryDelay))
                    {
                        result = HttpGetFileResult.Aborted;
                        break;
                    }
                }
                catch (WebException ex)
                {
                    WriteExceptionToLog(ex);
                    var status = ex.Status;
                    var msg = ex.Message.ToLower();
                    // A 416 (Range Not Satisfiable) in the message means the requested range
                    // starts at or past the end, which is taken to mean the file is complete.
                    if (msg.Contains("416"))
                    {
                        result = HttpGetFileResult.OK;
                        retryDelay = retryDelayMax;
                    }
                    else if (msg.Contains("timeout") || msg.Contains("timed out"))
                    {
                        // A timeout doubles the request timeout for the next attempt, without
                        // sleeping and without changing retryDelay.
                        timeout = timeout*2;
                        result = HttpGetFileResult.DownloadFailed;
                    }
                    else
                    {
                        _status = HttpStatusCode.InternalServerError;
                        result = HttpGetFileResult.DownloadFailed;
                        if (SleepBetweenRetries(abortCheck, ref retryDelay))
                        {
                            result = HttpGetFileResult.Aborted;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (ex is IOException)
                    {
                        WriteExceptionToLog(ex);
                        // Disk-full errors propagate to the caller instead of being retried; other
                        // IO errors are retried like any other exception.
                        if (ExceptionHelpers.IsDiskFullException((IOException) ex))
                            throw;
                    }
                    _status = HttpStatusCode.ServiceUnavailable;
                    rStream = null;
                    if (SleepBetweenRetries(abortCheck, ref retryDelay))
                    {
                        result = HttpGetFileResult.Aborted;
                        break;
                    }
                }
                finally
                {
                    // Runs after every attempt, so each retry opens fresh file and response
                    // streams.
                    if (rStream != null)
                        rStream.Close();
                    if (fStream != null)
                        fStream.Close();
                    if (resp != null)
                        resp.Close();
                }
            return result;
        }

        /// <summary>
        /// Sleeps retryDelay ms in RETRY_SLEEP_STEP steps, checking abortCheck after each, then
        /// doubles retryDelay even when aborted. For 2500 the loop runs at i = 2500, 1500 and 500,
        /// sleeps 3 seconds in all and leaves 5000. Returns true when aborted.
        /// </summary>
        private bool SleepBetweenRetries(AbortCheckHandler abortCheck, ref int retryDelay)
        {
            WriteLog(string.Format("SleepBetweenRetries(abortCheck, {0}) invoked.", retryDelay));
            var aborted = false;
            for (var i = retryDelay; i > 0; i -= RETRY_SLEEP_STEP)
            {
                Thread.Sleep(RETRY_SLEEP_STEP);
                if (abortCheck != null)
                    if (abortCheck.Invoke())
                    {
                        aborted = true;
                        break;
                    }
            }
            retryDelay *= 2;
            return aborted;
        }

        /// <summary>
        /// Starts the request and returns at once; WebResponseComplete later delivers the result
        /// through ResponseComplete. Returns false without sending when there is no subscriber or
        /// when starting fails.
        /// </summary>
        public bool GetAsync([NotNull] string url)
        {
            WriteLog(string.Format("GetAsync({0}) invoked.", url));
            if (ResponseComplete == null)
                return false;

            _status = HttpStatusCode.OK;
            var httpWebRequest = CreateWebRequest(url);
            httpWebRequest.Method = "GET";
            SetAuthentication(httpWebRequest);
            try
            {
                httpWebRequest.BeginGetResponse(WebResponseComplete, httpWebRequest);
            }
            catch (WebException ex)
            {
                WriteExceptionToLog(ex);
                ClearProxyCredentials();
                var resp = (HttpWebResponse)ex.Response;
                if (resp != null)
                    _status = resp.StatusCode;

                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends postContent as a form-encoded body and returns true only for a 200 response, with
        /// the response text in response.
        /// </summary>
        public bool Post([NotNull] string url, [NotNull] string postContent, out string response)
        {
            WriteLog(string.Format("Post({0}, {1}, out string response) invoked.", url, postContent));
            response = null;
            _status = HttpStatusCode.OK;
            var httpWebRequest = CreateWebRequest(url);
            httpWebRequest.Method = "POST";
            // ContentLength counts the UTF-8 bytes that StreamWriter writes.
            httpWebRequest.ContentLength = Encoding.UTF8.GetByteCount(postContent);
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";
            SetAuthentication(httpWebRequest);
            try
            {
                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(postContent);
                }
                return GetResponse(httpWebRequest, out response) == HttpStatusCode.OK;
            }
            catch (WebException ex)
            {
                WriteExceptionToLog(ex);
                ClearProxyCredentials();
                var resp = (HttpWebResponse)ex.Response;
                if (resp != null)
                    _status = resp.StatusCode;

                return false;
            }
        }

        /// <summary>
        /// Posts raw bytes through a client from CreateWebClient, using this instance's server
        /// credentials; any UploadData call that does not throw counts as success.
        /// </summary>
        public bool Post([NotNull] string url, [NotNull] byte[] postContent, out byte[] response)
        {
            WriteLog(string.Format("Post({0}, {1}, out byte[] response) invoked.", url, postContent));
            response = null;
            _status = HttpStatusCode.OK;
            var webClient = CreateWebClient();
            SetAuth(webClient);
            try
            {
                response = webClient.UploadData(url, "POST", postContent);
            }
            catch (WebException ex)
            {
                WriteExceptionToLog(ex);
                ClearProxyCredentials();
                var resp = (HttpWebResponse)ex.Response;
                if (resp != null)
                    _status = resp.StatusCode;

                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts a form-encoded POST; WebRequestComplete writes the body and ResponseComplete
        /// delivers the result.
        /// </summary>
        public bool PostAsync([NotNull] string url, [NotNull] string postContent)
        {
            WriteLog(string.Format("PostAsync({0}, {1}) invoked.", url, postContent));
            if (ResponseComplete == null)
                return false;

            _status = HttpStatusCode.OK;
            _postData = postContent;
            var httpWebRequest = CreateWebRequest(url);
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentLength = Encoding.UTF8.GetByteCount(postContent);
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";
            SetAuthentication(httpWebRequest);
            try
            {
                httpWebRequest.BeginGetRequestStream(WebRequestComplete, httpWebRequest);
            }
            catch (WebException ex)
            {
                WriteExceptionToLog(ex);
                ClearProxyCredentials();
                var resp = (HttpWebResponse)ex.Response;
                if (resp != null)
                    _status = resp.StatusCode;

                return false;
            }
            return true;
        }

        /// <summary>
        /// postContent is sent as given and must already hold parts delimited by boundary; the
        /// boundary value itself goes only into the Content-Type header.
        /// </summary>
        public bool MultiPartPost([NotNull] string url, [NotNull] string postContent, string boundary, out string response)
        {
            WriteLog(string.Format("MultiPartPost({0}, {1}, {2}) invoked.", url, postContent, boundary));
            response = null;
            _status = HttpStatusCode.OK;
            var httpWebRequest = CreateWebRequest(url);
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentLength = Encoding.UTF8.GetByteCount(postContent);
            httpWebRequest.ContentType = "multipart/form-data; boundary=" + boundary;
            SetAuthentication(httpWebRequest);
            try
            {
                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(postContent);
                }
                return GetResponse(httpWebRequest, out response) == HttpStatusCode.OK;
            }
            catch (WebException ex)
            {
                WriteExceptionToLog(ex);
                ClearProxyCredentials();
                var resp = (HttpWebResponse)ex.Response;
                if (resp != null)
                    _status = resp.StatusCode;

                return false;
            }
        }

        /// <summary>
        /// Reads the whole body as text, stores the status and passes it to CheckResponse, which
        /// clears the proxy credentials on 403 or 407.
        /// </summary>
        private HttpStatusCode GetResponse([NotNull] WebRequest httpWebRequest, out string response)
        {
            WriteLog(string.Format("GetResponse({0}) invoked.", httpWebRequest));
            using (var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                _status = httpWebResponse.StatusCode;
                using (var streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                {
                    response = streamReader.ReadToEnd();
                }
                CheckResponse(_status);
            }
            return _status;
        }

        /// <summary>
        /// Copies the body into memory in 1 KB reads and returns the bytes, storing and checking
        /// the status as GetResponse does.
        /// </summary>
        private byte[] GetRawResponse([NotNull] WebRequest httpWebRequest)
        {
            WriteLog(string.Format("GetRawResponse({0}) invoked.", httpWebRequest));
            byte[] response;
            using (var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                using (var memoryStream = new MemoryStream())
                {
                    using (var stream = httpWebResponse.GetResponseStream())
                    {
                        var buffer = new byte[1024];
                        int sz;
                        while ((sz = stream.Read(buffer, 0, buffer.Length)) > 0)
                            memoryStream.Write(buffer, 0, sz);
                        _status = httpWebResponse.StatusCode;
                        response = memoryStream.ToArray();
                        CheckResponse(_status);
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// Returns false and clears the cached proxy credentials for 403 Forbidden or 407 Proxy
        /// Authentication Required, so the next request prompts again; every other status returns
        /// true.
        /// </summary>
        public static bool CheckResponse(HttpStatusCode status)
        {
            WriteLog(string.Format("CheckResponse({0}) invoked.", status));
            if (status == HttpStatusCode.Forbidden || status == HttpStatusCode.ProxyAuthenticationRequired)
            {
                ClearProxyCredentials();
                return false;
            }
            return true;
        }

        #endregion Public instance functions

        #region Private functions

        /// <summary>
        /// Applies this instance's server credentials; PreAuthenticate lets later requests to the
        /// same URI send them without waiting for a challenge.
        /// </summary>
        private void SetAuthentication([NotNull] WebRequest httpWebRequest)
        {
            WriteLog(string.Format("SetAuthentication({0}) invoked.", httpWebRequest));
            if (_userName != null && _password != null)
            {
                httpWebRequest.PreAuthenticate = true;
                httpWebRequest.Credentials = new NetworkCredential(_userName, _password);
            }
        }

        /// <summary>
        /// Client counterpart of SetAuthentication, without pre-authentication.
        /// </summary>
        private void SetAuth([NotNull] IWebClient webClient)
        {
            WriteLog("SetAuthentication(webClient) invoked.");
            if (_userName != null && _password != null)
                webClient.Credentials = new NetworkCredential(_userName, _password);
        }

        /// <summary>
        /// Callback for BeginGetRequestStream from PostAsync: it writes _postData when present,
        /// then starts the response read that WebResponseComplete finishes. Failures go out through
        /// ResponseComplete with the exception message as Response and status Forbidden.
        /// </summary>
        private void WebRequestComplete(IAsyncResult a)
        {
            try
            {
                if (a == null) return;
                var request = a.AsyncState as HttpWebRequest;
                if (request == null) return;
                if (!String.IsNullOrEmpty(_postData))
                {
                    using (var streamWriter = new StreamWriter(request.EndGetRequestStream(a)))
                    {
                        streamWriter.Write(_postData);
                    }
                }
                request.BeginGetResponse(WebResponseComplete, request);
            }
            catch (SecurityException ex)
            {
                WriteExceptionToLog(ex);
                if (ResponseComplete != null)
                    ResponseComplete.Invoke(new HttpResponseCompleteEventArgs { Response = ex.Message, RawResponse = null, StatusCode = HttpStatusCode.Forbidden });
            }
            catch (WebException ex)
            {
                WriteExceptionToLog(ex);
                if (ResponseComplete != null)
                    ResponseComplete.Invoke(new HttpResponseCompleteEventArgs { Response = ex.Message, RawResponse = null, StatusCode = HttpStatusCode.Forbidden });
            }
        }

        /// <summary>
        /// Finishes GetAsync and PostAsync by buffering the body and raising ResponseComplete with
        /// it as both text and bytes. A missing body stream returns without raising the event.
        /// </summary>
        private void WebResponseComplete(IAsyncResult a)
        {
            try
            {
                if (a == null) return;
                var request = a.AsyncState as HttpWebRequest;
                if (request == null) return;
                // EndGetResponse throws WebException for error statuses, which the catch below
                // reports with status Forbidden.
                using (var httpResponse = (HttpWebResponse)request.EndGetResponse(a))
                {
                    _status = httpResponse.StatusCode;
                    using (var memoryStream = new MemoryStream())
                    {
                        using (var stream = httpResponse.GetResponseStream())
                        {
                            if (stream == null) return;
                            int sz;
                            var buffer = new byte[1024];
                            while ((sz = stream.Read(buffer, 0, buffer.Length)) > 0)
                                memoryStream.Write(buffer, 0, sz);
                            _status = httpResponse.StatusCode;
                            CheckResponse(StatusCode);
                            // Rewinds so the reader starts at the first byte; ToArray below
                            // returns the whole buffer whatever the position.
                            memoryStream.Position = 0;
                            using (var streamReader = new StreamReader(memoryStream))
                            {
                                string response = streamReader.ReadToEnd();
                                if (ResponseComplete != null)
                                    ResponseComplete.Invoke(new HttpResponseCompleteEventArgs { Response = response, RawResponse = memoryStream.ToArray(), StatusCode = StatusCode });
                            }
                        }
                    }
                }
            }
            catch (SecurityException ex)
            {
                WriteExceptionToLog(ex);
                if (ResponseComplete != null)
                    ResponseComplete.Invoke(new HttpResponseCompleteEventArgs { Response = ex.Message, RawResponse = null, StatusCode = HttpStatusCode.Forbidden });
            }
            catch (WebException ex)
            {
                WriteExceptionToLog(ex);
                if (ResponseComplete != null)
                    ResponseComplete.Invoke(new HttpResponseCompleteEventArgs { Response = ex.Message, RawResponse = null, StatusCode = HttpStatusCode.Forbidden });
            }
        }

        #endregion Private functions

        /// <summary>
        /// Runs downloadFn with the address and callback; only WebException is swallowed, and any
        /// other exception reaches the caller.
        /// </summary>
        public static void DownloadStringAndSwallowWebExceptions(Uri address, Action<Uri, Action<string>> downloadFn, Action<string> callback)
        {
            try
            { downloadFn.Invoke(address, callback); }
            catch (WebException)
            { }
        }

        /// <summary>
        /// Returns the error response of a failed request instead of throwing, so its status and
        /// body can still be read; the result is null when the failure had no response.
        /// </summary>
        public static WebResponse EndGetResponse(WebRequest request, IAsyncResult asyncResult)
        {
            try
            { return request.EndGetResponse(asyncResult); }
            catch (WebException ex)
            { return ex.Response; }
        }

        /// <summary>
        /// Read or parse errors become a failed Result carrying the exception message. The
        /// StreamReader is never read from; disposing it closes the response stream after loading.
        /// </summary>
        public static Result<XDocument> ResponseBodyToXDocument(WebResponse res)
        {
            using (new StreamReader(res.GetResponseStream()))
            {
                try
                { return Result<XDocument>.OK(XDocument.Load(res.GetResponseStream())); }
                catch (Exception ex)
                { return Result<XDocument>.Fail(ex.Message); }
            }
        }

        /// <summary>
        /// Reads the whole body as text, as UTF-8 unless a byte order mark indicates another
        /// encoding, then closes the stream.
        /// </summary>
        public static string ResponseBodyToString(WebResponse res)
        {
            using (var sr = new StreamReader(res.GetResponseStream()))
            {
                return sr.ReadToEnd();
            }
        }

        /// <summary>
        /// Passes the absolute URI string to App.LaunchAppForFile to open it.
        /// </summary>
        public static void OpenPage(Uri uri)
        {
            string errorMessage;
            App.LaunchAppForFile(uri.AbsoluteUri, out errorMessage);
        }
    }

    #region Event Classes

    /// <summary>
    /// Filled in by an AuthenticateProxy handler; GetProxyCredentials reads UserName, Password,
    /// Domain and Cancel, then blanks Password.
    /// </summary>
    public class ProxyServerEventArgs
    {
        public string UserName;
        public string Password;
        public string Domain;
        public bool Cancel;
        public Uri Uri;
    }

    /// <summary>
    /// Payload of ResponseComplete; on failure Response holds the exception message, RawResponse is
    /// null and StatusCode is Forbidden.
    /// </summary>
    public class HttpResponseCompleteEventArgs : EventArgs
    {
        public string Response { get; set; }
        public byte[] RawResponse { get; set; }
        public HttpStatusCode StatusCode { get; set; }
    }

    #endregion Event Classes
}
