/*
 * Runs a WebRequest asynchronously with a thread-pool timeout and hands the response or any
 * exception to caller-supplied callbacks, together with a context value. A GET starts at
 * BeginGetResponse(). A POST starts at BeginGetResponse(byte[]); its stream callback writes the
 * data and then calls the GET path. Each start registers a one-shot wait on the request state's
 * wait handle, so that both completion and timeout reach RequestTimeout. The start methods and
 * both callbacks share the one registered wait in _timeoutWaitHandle, and _sync guards it.
 */
using System;
using System.Net;
using System.Threading;
using Core.Data;
using Core.Sys;
using Core.Sys.NoRes;

namespace Core.Busi
{
    public class AsyncWebRequest<T> : IRequest<T>
    {
        [NotNull]
        private readonly RequestState _requestState;
        private readonly int _timeout;
        private readonly Action<WebResponse, T> _processResponse;
        private readonly Action<Exception, T> _errorHandler;
        /// <summary>
        /// Holds the wait registered by the latest start call. UnRegister sets it to null, so a
        /// second unregister from the other callback does nothing.
        /// </summary>
        private RegisteredWaitHandle _timeoutWaitHandle;

        public RequestState.State CurrentState
        {
            get { return _requestState.CurrentState; }
        }

        [CanBeNull]
        public T CurrentContext { get; private set; }

        private readonly object _sync = new object();

        public AsyncWebRequest([NotNull] WebRequest request, int timeout, [CanBeNull] T context,
            [CanBeNull] Action<WebResponse, T> processResponse,
            [CanBeNull] Action<Exception, T> errorHandler)
        {
            _requestState = new RequestState {Request = request};
            _timeout = timeout;
            _processResponse = processResponse;
            _errorHandler = errorHandler;
            CurrentContext = context;
        }

        public AsyncWebRequest([NotNull] WebRequest request, int timeout)
            : this(request, timeout, default(T), null, null)
        {
        }

        /// <summary>
        /// Use this method to call the required url of an http get method.
        /// </summary>
        public void BeginGetResponse()
        {
            _requestState.CurrentState = RequestState.State.InProgress;
            lock (_sync)
            {
                // The lock is taken before the request begins. A callback that fires early on
                // another thread then blocks in UnRegister until Register has stored
                // _timeoutWaitHandle, instead of finding it still null.
                _requestState.AsyncResult = _requestState.Request.BeginGetResponse(OnGetResponse, _requestState);
                Register(_requestState, RequestTimeout, _timeout);
            }
        }

        /// <summary>
        /// Use this method to call the required url with post data input.
        /// </summary>
        /// <param name="postData">
        /// The post data.
        /// </param>
        public void BeginGetResponse([CanBeNull]byte[] postData)
        {
            _requestState.CurrentState = RequestState.State.InProgress;
            _requestState.PostData = postData;
            lock (_sync)
            {
                // OnGetRequestStream later calls BeginGetResponse(). That call sets InProgress
                // again and registers a new wait, which replaces this one in _timeoutWaitHandle.
                _requestState.AsyncResult = _requestState.Request.BeginGetRequestStream(OnGetRequestStream, _requestState);
                Register(_requestState, RequestTimeout, _timeout);
            }
        }

        private void Register(RequestState item, WaitOrTimerCallback callback, int timeoutMilliseconds)
        {
            // With executeOnlyOnce set to true, the callback runs at most once per registration.
            // timedOut is false when the handle is signalled and true when timeoutMilliseconds
            // passes first.
            _timeoutWaitHandle = ThreadPool.RegisterWaitForSingleObject(item.AsyncWaitHandle, callback, item,
                timeoutMilliseconds, true);
        }

        private void UnRegister(RequestState item)
        {
            if (_timeoutWaitHandle != null)
            {
                _timeoutWaitHandle.Unregister(item.AsyncWaitHandle);
                _timeoutWaitHandle = null;
            }
        }

        /// <summary>
        /// Request Timeout Event Handler
        /// </summary>
        /// <param name="state">RequestState</param>
        /// <param name="timedOut">Operation Timeout</param>
        private void RequestTimeout([CanBeNull] object state, bool timedOut)
        {
            var requestState = (RequestState)state;
            lock (_sync)
            {
                UnRegister(requestState);
            }
            requestState.CurrentState = RequestState.State.Finished;
            // When the handle is signalled rather than timed out, the request is only marked
            // Finished and OnGetResponse deals with the result.
            if (!timedOut)
            {
                return;
            }
            // TimedOut overwrites the Finished set just above. Abort makes EndGetResponse in
            // OnGetResponse throw, and its catch block passes that exception to _errorHandler.
            requestState.CurrentState = RequestState.State.TimedOut;
            // unblock the request. an exception "Request Canceled" occurs.
            requestState.Request.Abort();
        }

        private void OnGetRequestStream([CanBeNull] IAsyncResult asyncResult)
        {
            // A null result, or a state that is not a RequestState, returns without calling either
            // handler.
            var requestState = asyncResult == null ? null : asyncResult.AsyncState as RequestState;
            if (requestState == null)
            {
                return;
            }
            try
            {
                var stream = requestState.Request.EndGetRequestStream(asyncResult);
                var postData = requestState.PostData;
                if (postData != null)
                {
                    stream.Write(postData, 0, postData.Length);
                }
                // Closing the stream completes the request body before the response is requested.
                // With null PostData nothing is written before the close.
                stream.Close();
                BeginGetResponse();
            }
            catch (Exception exception)
            {
                SysAction.RunAction(_errorHandler, exception, CurrentContext);
            }
        }

        private void OnGetResponse([CanBeNull] IAsyncResult asyncResult)
        {
            var requestState = asyncResult == null ? null : asyncResult.AsyncState as RequestState;
            if (requestState != null)
            {
                lock (_sync)
                {
                    UnRegister(requestState);
                }
                requestState.CurrentState = RequestState.State.Finished;
                try
                {
                    // The using block disposes the response once _processResponse returns, so the
                    // callback must read everything it needs before it returns.
                    using (var webResponse = requestState.Request.EndGetResponse(asyncResult))
                    {
                        if (_processResponse != null)
                        {
                            // The status check runs only when a response callback exists. Any
                            // exception from the check or from the callback goes to _errorHandler.
                            HttpUtils.CheckResponse(GetStatusCode(webResponse));
                            _processResponse(webResponse, CurrentContext);
                        }
                    }
                }
                catch (Exception exception)
                {
                    SysAction.RunAction(_errorHandler, exception, CurrentContext);
                }
            }
        }

        private static HttpStatusCode GetStatusCode(WebResponse response)
        {
            // Responses that are not HTTP, such as file responses, report Unused.
            var statusCode = HttpStatusCode.Unused;
            var httpResponse = response as HttpWebResponse;
            if (httpResponse != null)
            {
                statusCode = httpResponse.StatusCode;
            }
            return statusCode;
        }
    }
}
