/*
 * Runs an action once per index in the half-open range from start to end. Each following iteration
 * happens only when the body calls Continue on the AsyncLoopCompleter it receives.
 */
using System;
using System.Diagnostics;
using System.Windows.Threading;

namespace Core.Sys
{
    public class ForLoopAsyncTask : AsyncTask
    {
        private int _start;
        private int _end;
        private Action<int, AsyncLoopCompleter> _action;

        [DebuggerStepThrough]
        internal ForLoopAsyncTask(AsyncTask parent, int start, int end, Action<int, AsyncLoopCompleter> action) : this(parent, start, end, action, null)
        {
        }

        [DebuggerStepThrough]
        internal ForLoopAsyncTask(AsyncTask parent, int start, int end, Action<int, AsyncLoopCompleter> action, AsyncTaskCompleter completer) : base(parent, null)
        {
            _start = start;
            _end = end;
            _action = action;
            // A supplied completer replaces cl; null leaves cl as the base constructor left it.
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

                // start our parent
                oldparent.Start();
            }
            else
            {                
                // do a first iteration, we will loop from here.
                DoIteration(_start, _end, cl);
            }
        }
        
        [DebuggerStepThrough]
        private void DoIteration(int start, int end, AsyncTaskCompleter taskCompleter)
        {
            // Example with start 0 and end 3: the action gets 0, 1 and 2, each with a completer
            // holding the next index, and at 3 the task completes. If start is already at or past
            // end, the action never runs.
            if (start >= end)
            {
                taskCompleter.CompleteTask();
                return;
            }
            _action(start, new AsyncLoopCompleter(start + 1, end, DoIteration, taskCompleter));
        }
    }
}
