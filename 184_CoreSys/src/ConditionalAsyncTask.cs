/*
 * An asynchronous task whose action runs only if a test passes at the moment the task is reached.
 */
using System;
using System.Diagnostics;
using System.Windows.Threading;

namespace Core.Sys
{
    public class ConditionalAsyncTask : AsyncTask
    {
        private Func<bool> _test;

        [DebuggerStepThrough]
        public ConditionalAsyncTask(AsyncTask parent, Func<bool> test, Action<AsyncTaskCompleter> action)
            : base(parent, action)
        {
            _test = test;
        }

        [DebuggerStepThrough]
        public override void Start()
        {
            // Parent is cleared before it is started, so the next Start on this task skips this
            // branch and evaluates the test instead.
            if (Parent != null)
            {
                AsyncTask oldparent = Parent;
                Parent = null;
                // start our parent if we have one
                oldparent.Start();
            }
            else
            {                
                // test it for execution...
                bool result = _test();
                OnTest(result);
            }
        }

        [DebuggerStepThrough]
        private void OnTest(bool result)
        {
            // On a false test the action is skipped and the continuation, if any, starts directly,
            // so the chain goes on either way.
            if (result)
            {
                base.Start();
                return;
            }
            
            if (Continuation != null)
            {
                Continuation.Start();
            }
        }
    }
}
