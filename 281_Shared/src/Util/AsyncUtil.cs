/*
 * RunSync blocks the calling thread until an async delegate finishes. It installs a
 * single-threaded SynchronizationContext whose queue the caller pumps in BeginMessageLoop. The
 * delegate is posted as the first work item, so continuations after its awaits capture this
 * context and are queued back to run on the calling thread. When the delegate ends, EndMessageLoop
 * queues an item that stops the loop. A caught exception is stored in InnerException and thrown by
 * the loop wrapped in an AggregateException. In every case the caller's previous context is put
 * back.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.Util
{
    /// <summary>
    /// AsyncUtil
    /// </summary>
    public static class AsyncUtil
    {
        /// <summary>
        /// Run Task synchronously.
        /// </summary>
        /// <param name="task">Task function.</param>
        public static void RunSync(Func<Task> task)
        {
            // Saved so the finally block can restore it after the loop.
            var oldContext = SynchronizationContext.Current;
            var synch = new ExclusiveSynchronizationContext();
            // The context must be current while the loop runs, so that awaits inside the delegate
            // capture it.
            SynchronizationContext.SetSynchronizationContext(synch);
            
            synch.Post(async _ =>
            {
                try
                {
                    await task();
                }
                catch (Exception ex)
                {
                    synch.InnerException = ex;
                    throw;
                }
                finally
                {
                    // Runs on success and on failure, so the loop always gets a stop item. Because
                    // the item is posted, the loop stops only after the items ahead of it have
                    // run.
                    synch.EndMessageLoop();
                }
            }, null);
            
            try
            {
                synch.BeginMessageLoop();
            }
            finally
            {
                // The caller's context is restored even if the loop throws.
                SynchronizationContext.SetSynchronizationContext(oldContext);
            }
        }

        /// <summary>
        /// Run Task<T> synchronously.
        /// </summary>
        /// <param name="task">Task<T> function.</param>
        /// <typeparam name="T">Return type.</typeparam>
        /// <returns>Result of Task execution.</returns>
        public static T RunSync<T>(Func<Task<T>> task)
        {
            var oldContext = SynchronizationContext.Current;
            var synch = new ExclusiveSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(synch);
            
            // The continuation that assigns ret runs on this thread inside the loop, before the
            // stop item. That means the read after the loop sees the result.
            T ret = default(T);
            synch.Post(async _ =>
            {
                try
                {
                    ret = await task();
                }
                catch (Exception ex)
                {
                    synch.InnerException = ex;
                    throw;
                }
                finally
                {
                    synch.EndMessageLoop();
                }
            }, null);
            
            try
            {
                synch.BeginMessageLoop();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(oldContext);
            }
            
            return ret;
        }

        /// <summary>
        /// ExclusiveSynchronizationContext
        /// </summary>
        private class ExclusiveSynchronizationContext : SynchronizationContext
        {
            /// <summary>
            /// Set only by a queued item, so it is written and read on the loop thread alone.
            /// </summary>
            private bool done;
            /// <summary>
            /// The event stays set if Post signals between the empty check and WaitOne, so that
            /// WaitOne returns at once and the item is not missed.
            /// </summary>
            private readonly AutoResetEvent workItemsWaiting = new AutoResetEvent(false);
            private readonly Queue<Tuple<SendOrPostCallback, object>> items = 
                new Queue<Tuple<SendOrPostCallback, object>>();

            /// <summary>
            /// Gets or sets the inner exception.
            /// </summary>
            /// <value>The inner exception.</value>
            public Exception InnerException { get; set; }

            /// <summary>
            /// Send the specified d and state.
            /// </summary>
            /// <param name="d">D.</param>
            /// <param name="state">State.</param>
            public override void Send(SendOrPostCallback d, object state)
            {
                throw new NotSupportedException("We cannot send to our same thread");
            }

            /// <summary>
            /// Post the specified d and state.
            /// </summary>
            /// <param name="d">D.</param>
            /// <param name="state">State.</param>
            public override void Post(SendOrPostCallback d, object state)
            {
                lock (items)
                {
                    items.Enqueue(Tuple.Create(d, state));
                }

                workItemsWaiting.Set();
            }

            /// <summary>
            /// Ends the message loop.
            /// </summary>
            public void EndMessageLoop()
            {
                // The flag is set through the queue rather than directly, so it takes effect in
                // order after earlier posted work.
                Post(_ => done = true, null);
            }

            /// <summary>
            /// Begin the message loop.
            /// </summary>
            public void BeginMessageLoop()
            {
                while (!done)
                {
                    Tuple<SendOrPostCallback, object> task = null;
                    lock (items)
                    {
                        if (items.Count > 0)
                        {
                            task = items.Dequeue();
                        }
                    }

                    if (task != null)
                    {
                        task.Item1(task.Item2);
                        // Checked after each item, so a fault stored by the delegate's catch ends
                        // the loop right after that item returns.
                        if (InnerException != null)
                        {
                            throw new AggregateException("AsyncHelpers.Run method threw an exception.", InnerException);
                        }
                    }
                    else
                    {
                        // With nothing queued, the thread sleeps until the next Post signals.
                        workItemsWaiting.WaitOne();
                    }
                }
            }

            /// <summary>
            /// Create a copy of the object.
            /// </summary>
            /// <returns>Sync Context.</returns>
            public override SynchronizationContext CreateCopy()
            {
                // Returning the same instance means any copy posts into this one queue.
                return this;
            }
        }
    }
}
