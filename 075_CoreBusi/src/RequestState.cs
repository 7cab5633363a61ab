using System;
using System.Net;
using Core.Sys;

namespace Core.Busi
{
	/// <summary>
	/// State object passed to AsyncWebRequest when converted to an APM,
	/// storing the current state of the operation
	/// </summary>
	public class RequestState 
	{
		/// <summary>
		/// Creates a new instance of <see cref="RequestState"/>
		/// </summary>
		public RequestState()
		{
			// A new request is NotStarted. AsyncWebRequest sets InProgress when a request begins,
			// and Finished when the response arrives or the timeout callback runs. It sets
			// TimedOut only when that callback reports a real timeout.
			CurrentState = State.NotStarted;
        }

        /// <summary>
        /// Indicates the current state of this operation
        /// </summary>
        public enum State
        {
            /// <summary>
            /// The request has not started
            /// </summary>
            NotStarted,

            /// <summary>
            /// The request is currently in progress
            /// </summary>
            InProgress,

            /// <summary>
            /// The request timed out
            /// </summary>
            TimedOut,

            /// <summary>
            /// The request has finished
            /// </summary>
            Finished
        }

        /// <summary>
        /// Current state of this request
        /// </summary>
        public State CurrentState { get; set; }

        /// <summary>
        /// Request to perform
        /// </summary>
        [NotNull]
        public WebRequest Request { get; set; }

        /// <summary>
        /// Async result of the pending operation on this request
        /// </summary>
        [NotNull]
        public IAsyncResult AsyncResult { get; set; }

        /// <summary>
        /// Data to be posted
        /// </summary>
        [CanBeNull]
        public byte[] PostData { get; set; }

	}
}
