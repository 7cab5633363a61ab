/*
 * Lets code await a WaitHandle without blocking a thread, through a thread-pool wait that
 * completes a task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.Extensions
{
    public static class WaitHandleExtensions
    {
        public static Task WaitOneAsync(this WaitHandle waitHandle)
        {
            if(waitHandle == null) throw new ArgumentNullException(nameof(waitHandle));

            var tcs = new TaskCompletionSource<bool>();
            // An infinite timeout with executeOnlyOnce set: the callback fires once on signal, and
            // the task never completes if the handle is never signaled.
            var rwh = ThreadPool.RegisterWaitForSingleObject(
                waitHandle,
                (state, timedOut) => tcs.TrySetResult(true),
                null/* state */,
                Timeout.Infinite,
                true);
            var t = tcs.Task;
            // Unregisters the pool wait once the task has finished.
            t.ContinueWith(_ => rwh.Unregister(null));
            return t;
        }
    }
}
