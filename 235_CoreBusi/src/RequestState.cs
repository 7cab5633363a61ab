/*
 * Carries the data for one asynchronous web request: the request, an optional POST body, a wait
 * handle and a progress state that starts at NotStarted.
 */
using System.Net;
using System.Threading;
using Core.Sys.NoRes;

namespace Core.Busi
{
    public class RequestState
    {
        public enum State
        {
            NotStarted,
            InProgress,
            TimedOut,
            Finished
        }

        public RequestState()
        {
            CurrentState = State.NotStarted;
            // Created unsignaled, so anything waiting on AsyncWaitHandle blocks until it is set.
            AsyncWaitHandle = new ManualResetEvent(false);
        }

        public State CurrentState { get; set; }

        [NotNull]
        public WebRequest Request { get; set; }
        private System.IAsyncResult _asyncResult;
        [NotNull]
        public System.IAsyncResult AsyncResult
        {
            set { _asyncResult = value; }
        }
        [CanBeNull]
        public byte[] PostData { get; set; }

        [NotNull]
        public WaitHandle AsyncWaitHandle { get; set; }
    }   
}
