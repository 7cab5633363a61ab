using System;
using System.IO;
using System.Net;
using Core.Sys;

namespace Core.Busi
{
    /// <summary>
    /// Converts the synchronous <see cref="WebRequest"/> into an asynchronous 
    /// implementation that supports timeouts
    /// </summary>
    public class AsyncWebRequest<T> : IRequest<T>
    {
        [NotNull]
        private readonly RequestState _requestState;
        
        [NotNull]
        private readonly RequestTimeoutHandler _timeoutHandler;
        
        /// <summary>
        /// The timeout is in milliseconds and is applied to each begin step separately.
        /// </summary>
        private readonly int _timeout;
        
        /// <summary>
        /// This is optional. When it is null, the response is disposed unread and its status is
        /// never checked.
        /// </summary>
        private readonly Action<WebResponse, T> _processResponse;

        /// <summary>
        /// This is optional. It gets exceptions from the stream and response callbacks with the
        /// current context, so they never escape the callback thread.
        /// </summary>
        private readonly Action<Exception, T> _errorHandler;

        /// <summary>
        /// The state of this web request
        /// </summary>
        public RequestState.State CurrentState
        {
            get { return _requestState.CurrentState; }
        }

        /// <summary>
        /// Context the client wishes to pass along with the transaction
        /// </summary>
        /// <remarks>
        /// must be thread-safe as it is invoked on a request thread
        /// </remarks>
        [CanBeNull]
        public T CurrentContext { get; private set; }

        /// <summary>
        /// Creates and initializes a new <see cref="AsyncWebRequest{T}"/> instance 
        /// </summary>
        /// <param name="request">request being performed</param>
        /// <param name="timeout">time (ms) for timeout</param>
        /// <param name="context">context to be carried along with request</param>
        /// <param name="processResponse">processing to perform on a successful response</param>
        /// <param name="errorHandler"></param>
        public AsyncWebRequest([NotNull] WebRequest request, int timeout, [CanBeNull] T context, [CanBeNull] Action<WebResponse, T> processResponse, [CanBeNull] Action<Exception, T> errorHandler)
        {
            _timeoutHandler = new RequestTimeoutHandler();
            _requestState = new RequestState { Request = request };
            _timeout = timeout;
            _processResponse = processResponse;
            _errorHandler = errorHandler;
            CurrentContext = context;
        }

        /// <summary>
        /// Creates and initializes a new <see cref="AsyncWebRequest{T}"/> instance 
        /// that will initiate the GET request (i.e. no response is required from the server, other than the fact that the call worked
        /// </summary>
        /// <param name="request">request being performed</param>
        /// <param name="timeout">time (ms) for timeout</param>
        public AsyncWebRequest([NotNull] WebRequest request, int timeout) : this(request, timeout, default(T), null, null)
        {
        }

        /// <summary>
        /// Begins a request to the remote server for the response.
        /// </summary>
        public void BeginGetResponse()
        {
            // InProgress is set before the begin call because the callback may run on another
            // thread before the call returns. Setting it afterwards could overwrite the Finished
            // state that OnGetResponse sets.
            _requestState.CurrentState = RequestState.State.InProgress;

            _requestState.AsyncResult = _requestState.Request.BeginGetResponse(OnGetResponse, _requestState);

            // The timeout is registered only after the begin call succeeds. If BeginGetResponse
            // throws, no timeout is left registered and the exception reaches the caller, not the
            // error handler.
            _timeoutHandler.Register(_requestState, RequestTimeout, _timeout);
        }

        /// <summary>
        /// Begins a request to the remote server by sending the given data
        /// </summary>
        /// <param name="postData">data to send to the server in the body of the request</param>
        public void BeginGetResponse([CanBeNull] byte[] postData)
        {
            _requestState.CurrentState = RequestState.State.InProgress;

            // The data is kept on the shared state so the stream callback can read it on its own
            // thread.
            _requestState.PostData = postData;

            // setup the request object, before the client can send the data
            _requestState.AsyncResult = _requestState.Request.BeginGetRequestStream(OnGetRequestStream, _requestState);

            // register the timeout process
            _timeoutHandler.Register(_requestState, RequestTimeout, _timeout);
        }

        /// <summary>
        /// Called at detection of a timeout condition
        /// </summary>
        /// <param name="state">RequestState</param>
        /// <param name="timedOut">true if this request timed out; false indicates that the request has already completed </param>
        private void RequestTimeout([CanBeNull] object state, bool timedOut)
        {
            var requestState = state as RequestState;
            // Unregister first, so the handler no longer holds this state on either path.
            _timeoutHandler.UnRegister(requestState);

            requestState.CurrentState = RequestState.State.Finished;

            // When timedOut is false, the request completed first and is left alone. Aborting on a
            // real timeout makes the pending End call throw in the response callback, and that
            // exception goes to the error handler.
            if (!timedOut)
                return;

            requestState.CurrentState = RequestState.State.TimedOut;

            // abort the timed out request
            requestState.Request.Abort();
        }

        /// <summary>
        /// The request is made after using GetRequestStream to initiate the request (i.e. POST)
        /// </summary>
        /// <param name="asyncResult"></param>
        private void OnGetRequestStream([CanBeNull] IAsyncResult asyncResult)
        {
            // A null result or an AsyncState that is not a RequestState is ignored, and neither
            // handler runs.
            var requestState = (asyncResult != null ? asyncResult.AsyncState : null) as RequestState;
            if (requestState == null)
                return;

            try
            {
                // create a reference to the request stream 
                Stream requestStream = requestState.Request.EndGetRequestStream(asyncResult);

                // write the required bytes to the stream like usual
                byte[] postData = requestState.PostData;
                // When PostData is null, an empty body is sent.
                if (postData != null)
                    requestStream.Write(postData, 0, postData.Length);

                // Close the stream before asking for the response. BeginGetResponse then sets
                // InProgress again and registers a timeout for the response phase.
                requestStream.Close();

                // now we can get a response
                BeginGetResponse();
            }
            catch (Exception ex)
            {
                SysAction.RunAction(_errorHandler, ex, CurrentContext);
            }
        }

        /// <summary>
        /// process the actual response from the server
        /// </summary>
        /// <param name="asyncResult"></param>
        private void OnGetResponse([CanBeNull] IAsyncResult asyncResult)
        {
            var requestState = (asyncResult != null ? asyncResult.AsyncState : null) as RequestState;
            if (requestState != null)
            {
                // must release timeout handler immediately so we don't time out on the client ...
                // not that there's anything you could do if the client takes forever to process the response
                // other than stop listening; if we don't do this, there'll just be a spurious warning in the log later
                _timeoutHandler.UnRegister(requestState);

                // Finished is set before EndGetResponse, so CurrentState reads Finished even when
                // the response then fails.
                requestState.CurrentState = RequestState.State.Finished;

                try
                {
                    // The response is disposed even when the status check or the client handler
                    // throws.
                    using (WebResponse response = requestState.Request.EndGetResponse(asyncResult))
                    {
                        // call the client processing
                        if (_processResponse != null)
                        {
                            // this will throw an exception for a bad server status that we then aggregate into the error handler
                            // placed inside the if block as no point processing response if there is nothing further to do
                            HttpStatusCode status = GetStatusCode(response);
                            HttpUtils.CheckResponse(status);

                            _processResponse.Invoke(response, CurrentContext);
                        }
                    }
                }
                catch (Exception ex)
                {
                    SysAction.RunAction(_errorHandler, ex, CurrentContext);
                }
            }
        }

        private HttpStatusCode GetStatusCode(WebResponse response)
        {
            // Non-HTTP responses carry no status code and report Unused.
            HttpStatusCode status = HttpStatusCode.Unused; // invalid status
            var httpResponse = response as HttpWebResponse;
            if (httpResponse != null)
                status = httpResponse.StatusCode;
            return status;
        }
    }
}
