/*
 * Runs an asynchronous while loop. Each pass checks the test, then hands the action a loop
 * completer that calls back into the next iteration.
 */
using System;
using System.Diagnostics;

namespace Core.Sys
{
	public class WhileLoopAsyncTask
		: AsyncTask
	{
		// -------------------- Constructors --------------------

		[DebuggerStepThrough]
		internal WhileLoopAsyncTask(AsyncTask parent, Func<bool> test, Action<AsyncLoopCompleter> action, AsyncTaskCompleter completer)
			: base(parent, null)
		{
			_action = action;
			_test = test;
			if (null != completer)
				_taskCompleter = completer;
		}

		// -------------------- AsyncTask --------------------

		[DebuggerStepThrough]
		public override void Start()
		{
			if (null != Parent)
			{
				var par = Parent;
				// The parent link is cleared before the parent starts, so a later Start call on
				// this task goes straight to the loop.
				Parent = null;
				par.Start();
				return;
			}
			DoIteration(0, 3, _taskCompleter);
		}

		// -------------------- Private members --------------------

		private Action<AsyncLoopCompleter> _action;
		private Func<bool> _test;

		[DebuggerStepThrough]
		private void DoIteration(int start, int end, AsyncTaskCompleter taskCompleter)
		{
			if (true != _test())
			{
				// A false test ends the loop without running the action.
				taskCompleter.CompleteTask();
				return;
			}
			_action(new AsyncLoopCompleter(start, end, DoIteration, taskCompleter));
		}
	}
}
