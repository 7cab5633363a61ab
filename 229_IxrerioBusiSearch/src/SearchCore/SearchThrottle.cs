/*
 * Limits how many callers can hold a slot at once with a counting semaphore; callers take a slot
 * with WaitOne and give it back with Release. Init must run first, since the semaphore is null
 * until then.
 */
using System;
using System.Threading;

namespace Ixrerio.Busi.Search.SearchCore
{
    public class SearchThrottle : IDisposable
    {
        private bool _disposed;
        readonly TimeSpan _waitTimeout = new TimeSpan(0, 0, 0, 2, 0);
        private Semaphore _semaphore;

        /// <summary>
        /// Only the first call creates the semaphore, with all max slots free; later calls are
        /// ignored, even with a different max.
        /// </summary>
        public void Init(int max)
        {
            if (_semaphore == null)
                _semaphore = new Semaphore(max, max);
        }

        public void WaitOne()
        {
            // Waits in 2 second steps until a slot is acquired, so each Release matches an
            // acquired slot.
            while (!_semaphore.WaitOne(_waitTimeout))
            {
            }
        }

        public void Release()
        {
            // Releasing more slots than were taken makes the semaphore throw
            // SemaphoreFullException.
            _semaphore.Release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;

            if (disposing)
            {
                if (_semaphore != null)
                {
                    _semaphore.Dispose();
                    _semaphore = null;
                }
            }
            _disposed = true;
        }
    }
}
