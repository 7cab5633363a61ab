/*
 * Runs an action repeatedly while a test holds, one asynchronous step at a time. The test is
 * checked before every call. The body must call Continue on the completer it gets for the next
 * check to happen, or Break to stop.
 */
using System;
using System.Diagnostics;
using System.Windows.Threading;

namespace Core.Sys
{
    public class WhileLoopAsyncTask : AsyncTask
    {
        private Action<AsyncLoopCompleter> _action;
        private Func<bool> _test;

        [DebuggerStepThrough]
        internal WhileLoopAsyncTask(AsyncTask parent, Func<bool> test, Action<AsyncLoopCompleter> action, AsyncTaskCompleter completer) : base(parent, null)
        {
            _action = action;
            _test = test;
            if (completer != null)
            {
                cl = completer;
            }
        }

        [DebuggerStepThrough]
        public override void Start()
        {
            if (Parent != null)
            {
                AsyncTask oldparent = Parent;
                Parent = null;

                // start our parent if we have one
                oldparent.Start();
            }
            else
            {
                // do a first iteration, we will loop from here.
                DoIteration(0, 3, cl);
            }
        }

        /// <summary>
        /// The start and end values are only handed on unchanged through each AsyncLoopCompleter;
        /// the loop is governed by _test alone.
        /// </summary>
        [DebuggerStepThrough]
        private void DoIteration(int start, int end, AsyncTaskCompleter taskCompleter)
        {
            // If the test is false at the first check, the action never runs and the task
            // completes at once.
            if (_test() == false)
            {
                taskCompleter.CompleteTask();
                return;
            }
            _action(new AsyncLoopCompleter(start, end, DoIteration, taskCompleter));            
        }
   }
}
