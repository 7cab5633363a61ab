/*
 * Holds an asynchronous operation's state in settable IAsyncResult properties, plus an
 * AsyncCallback property. Dispose closes the wait handle, when one is set, only on the first
 * explicit call.
 */
using System;
using System.Threading;

namespace Ixrerio.Busi
{
    class DownloadNowResult : IAsyncResult, IDisposable
    {
        private bool _disposed;

        public bool IsCompleted { get; set; }
        public WaitHandle AsyncWaitHandle { get; set; }
        public Object AsyncState { get; set; }
        public bool CompletedSynchronously { get; set; }

        public AsyncCallback Callback { get; set; }

        #region IDisposable portion

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing && AsyncWaitHandle != null)
                {
                    AsyncWaitHandle.Close();
                }
            }
            // Set outside the check, so a second Dispose finds it true and skips closing the
            // handle.
            _disposed = true;
        }
        #endregion
    }
}
