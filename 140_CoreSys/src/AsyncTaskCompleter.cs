/*
 * Moves a task chain forward: CompleteTask advances to the current task's continuation and starts
 * it, and does nothing when there is none.
 */
using System.Diagnostics;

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
			if (curTask != null && 
                curTask.Continuation != null)
			{
				curTask = curTask.Continuation;
				curTask.Start();
			}
		}
	}
}
