/*
 * Handle given to each loop iteration. Continue runs the loop body for the next index, which is
 * already stored as the current index plus one. Break completes the whole task and skips the
 * remaining indices.
 */
using System;
using System.Diagnostics;

namespace Core.Sys
{
	public class AsyncLoopCompleter
	{
		readonly int _start;
		readonly int _end;
		readonly Action<int, int, AsyncTaskCompleter> _DoIteration;
		readonly AsyncTaskCompleter _taskCompleter;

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
