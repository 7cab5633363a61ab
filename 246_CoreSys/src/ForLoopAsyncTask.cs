/*
 * Walks the integers from start up to, but not including, end, one callback at a time, and each
 * callback decides when to continue.
 */
using System;

namespace Core.Sys
{
	public class ForLoopAsyncTask : AsyncTask
	{
		int _start;
		int _end;
		Action<int, AsyncLoopCompleter> _action;

		internal ForLoopAsyncTask(AsyncTask parent, int start, int end, Action<int, AsyncLoopCompleter> action, AsyncTaskCompleter completer)
			: base(parent, null)
		{
			_start = start;
			_end = end;
			_action = action;
            // A supplied completer replaces this task's own, so the loop's end advances the chain
            // that completer belongs to.
            if (completer != null)
            {
                this.completer = completer;
            }
		}

		public override void Start()
		{	
			if (Parent != null)
			{
                var parentClear = Parent;
                Parent = null;
                parentClear.Start();
			}
			else
			{
				DoIteration(_start, _end, this.completer);
			}
		}

		private void DoIteration(int start, int end, AsyncTaskCompleter taskCompleter)
		{
			if (start >= end)
			{
				taskCompleter.CompleteTask();
			}
			else
			{
				// For example, start 0 and end 2 calls the action with 0, then with 1 on Continue,
				// then completes the task on the next Continue, while an empty range completes at
				// once.
				AsyncLoopCompleter loopCompleter = new AsyncLoopCompleter(start + 1, end, DoIteration, taskCompleter);
				_action(start, loopCompleter);
			}
		}
	}
}
