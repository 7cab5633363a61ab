/*
 * A handle given to a loop body so it can decide how an asynchronous loop goes on. It carries the
 * next bounds and the loop's iteration delegate. Continue runs that delegate with those bounds.
 * Break ends the loop by completing the owning task, which starts its continuation.
 */
using System;
using System.Diagnostics;
using System.Windows.Threading;

namespace Core.Sys
{
    public class AsyncLoopCompleter
    {
        private readonly int _start;
        private readonly int _end;
        private readonly Action<int, int, AsyncTaskCompleter> _DoIteration;
        private readonly AsyncTaskCompleter _taskCompleter;

        [DebuggerStepThrough]
        internal AsyncLoopCompleter(int start, int end, Action<int, int, AsyncTaskCompleter> doIteration, AsyncTaskCompleter taskCompleter)
        {
            _start = start;
            _end = end;
            _DoIteration = doIteration;
            _taskCompleter = taskCompleter;
        }

        [DebuggerStepThrough]
        public void Continue()
        {
            _DoIteration(_start, _end, _taskCompleter);
        }

        [DebuggerStepThrough]
        public void Break()
        {
            _taskCompleter.CompleteTask();
        }
    }
}
