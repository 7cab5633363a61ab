using System;
using System.Threading;

namespace Ixrerio.MP.Proj
{
    /// <summary>
    /// This class is used for performing an asynchronous operation which once completed, result needs to be returned and the caller notified.
    /// </summary>
    public sealed class NotifyAsyncCompletion<TResult>
    {
        /// <summary>
        /// Callback raised when the asynchronous operation has completed, with the state it completed in.
        /// </summary>
        public Action<NotifyAsyncCompletion<TResult>, NotifyAsyncState> PropertyChanged;

        /// <summary>
        /// This can only be read through Result, and only while State is Ready.
        /// </summary>
        private TResult _result;

        /// <summary>
        /// Gets the generic result type instance associated with this object and available to read(once cached and successful).
        /// </summary>
        public TResult Result
        {
            get
            {
                return this.State != NotifyAsyncState.Ready ? default(TResult) : this._result;
            }
        }

        /// <summary>
        /// Gets the <see cref="NotifyAsyncState"/> to determine the state of cache/async object.
        /// </summary>
        public NotifyAsyncState State { get; private set; }

        /// <summary>
        /// Gets the <see cref="Exception"/> in the event of external operation failing(read<see cref="State"/> to determine fail state).
        /// </summary>
        public Exception InnerException { get; private set; }

        /// <summary>
        /// Perform the function provided by the client and return it's result to the caller.
        /// </summary>
        public void RunAsync(Action<Action<TResult>> asyncOperation)
        {
            // State is set before the work is queued, so the caller sees InProgress as soon as
            // RunAsync returns.
            this.State = NotifyAsyncState.InProgress;
                        
            ThreadPool.QueueUserWorkItem(status =>
            {
                try
                {
                    // The operation reports success by calling the supplied delegate. If it never
                    // calls it, State stays InProgress and PropertyChanged never fires. An
                    // exception from the operation, or from a PropertyChanged handler run inside
                    // the delegate, is reported as ExceptionThrown.
                    asyncOperation(result =>
                    {
                        this._result = result;
                        this.OnComplete(NotifyAsyncState.Ready, NotifyAsyncState.Complete);
                    });
                }
                catch (Exception ex)
                {
                    this.OnComplete(NotifyAsyncState.ExceptionThrown, NotifyAsyncState.Error, ex);
                }
            });
        }
        
        private void OnComplete(NotifyAsyncState changedState, NotifyAsyncState finalState, Exception exception = null)
        {
            // Subscribers see Ready or ExceptionThrown only while the callback runs. Afterwards
            // State moves to Complete or Error, and from then on Result returns default(TResult).
            this.State = changedState;
            this.InnerException = exception;

            // This is raised on a thread-pool thread.
            this.PropertyChanged?.Invoke(this, this.State);

            this.State = finalState;
        }
    }

}
