/*
 * Runs a callback for each index from start up to, but not including, end. It advances only when
 * the callback calls Continue on the AsyncLoopCompleter it receives, and completes the task when
 * the range runs out or Break is called.
 */
using System;
using System.Diagnostics;

namespace Core.Sys
{

	public class ForLoopAsyncTask : AsyncTask
	{
		int _start;
		int _end;
		Action<int, AsyncLoopCompleter> _action;

		[DebuggerStepThrough]
		internal ForLoopAsyncTask(AsyncTask parent, int start, int end, Action<int, AsyncLoopCompleter> action)
			: this(parent, start, end, action, null)
		{
		}

		[DebuggerStepThrough]
		internal ForLoopAsyncTask(AsyncTask parent, int start, int end, Action<int, AsyncLoopCompleter> action, AsyncTaskCompleter completer)
			: base(parent, null /* action is invoked below */)
		{
			_start = start;
			_end = end;
			_action = action;
			// A supplied completer replaces the task's own, so completion advances that
			// completer's chain instead.
			if (completer != null)
			{
				g = completer;
			}
		}
		
		[DebuggerStepThrough]
		public override void Start()
		{
			if (Parent != null)
			{
				var prior = Parent;
				Parent = null; // break the chain to prevent recursion
				prior.Start();
				return;
			}
			DoIteration(_start, _end, g);
		}

		[DebuggerStepThrough]
		private void DoIteration(int start, int end, AsyncTaskCompleter taskCompleter)
		{
			// An empty range, such as start 5 and end 5, completes at once without calling the
			// callback.
			if (start >= end)
			{
				taskCompleter.CompleteTask();
			}
			else
			{
				_action(start, new AsyncLoopCompleter(start + 1, end, DoIteration, taskCompleter));
			}
		}
	}
}
