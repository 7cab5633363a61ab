/*
 * Registers a one-time thread-pool wait on the request's async handle so the callback runs once,
 * on completion or timeout, and keeps the latest registration for cancelling.
 */
using System.Threading;

namespace Core.Busi {
	internal class RequestTimeoutHandler : IRequestTimeoutHandler<RequestState> {
		private RegisteredWaitHandle _timeoutWaitHandle;

		public void Register(RequestState item, WaitOrTimerCallback callback, int timeoutMilliseconds) {
			_timeoutWaitHandle =
				ThreadPool.RegisterWaitForSingleObject(item.AsyncResult.AsyncWaitHandle, callback, item, timeoutMilliseconds, true);
		}

		public void UnRegister(RequestState item) {
			if (_timeoutWaitHandle != null) {
				_timeoutWaitHandle.Unregister(item.AsyncResult.AsyncWaitHandle);
			}
		}
	}
}
