/*
 * Moves an asynchronous task chain forward. CompleteTask replaces the held task with its
 * continuation and starts it, and does nothing once there is no continuation, so each call
 * advances one step.
 */
using System.Diagnostics;
using System.Windows.Threading;

namespace Core.Sys
{
    public class AsyncTaskCompleter
    {
        private AsyncTask curTask;

        [DebuggerStepThrough]
        internal AsyncTaskCompleter(AsyncTask task)
        {
            curTask = task;
        }

        [DebuggerStepThrough]
        public void CompleteTask()
        {
            if (curTask != null && curTask.Continuation != null)
            {
                curTask = curTask.Continuation;
                curTask.Start();
            }
        }
    }
}
