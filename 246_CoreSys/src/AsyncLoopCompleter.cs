/*
 * Holds the rest of an asynchronous loop's range, so the per-item callback can call Continue once
 * its own work finishes.
 */
using System;

namespace Core.Sys
{
	public class AsyncLoopCompleter
	{
		readonly int _start;
		readonly int _end;
		readonly Action<int, int, AsyncTaskCompleter> _DoIteration;
        readonly AsyncTaskCompleter _taskCompleter;

		internal AsyncLoopCompleter(int start, int end, Action<int, int, AsyncTaskCompleter> doIteration, AsyncTaskCompleter taskCompleter)
		{
			_start = start;
			_end = end;
			_DoIteration = doIteration;
            _taskCompleter = taskCompleter;
		}

		/// <summary>
		/// Re-enters the loop's iteration method with the stored next index, end and task
		/// completer.
		/// </summary>
		public void Continue()
		{
			_DoIteration(_start, _end, _taskCompleter);
		}
	}
}
