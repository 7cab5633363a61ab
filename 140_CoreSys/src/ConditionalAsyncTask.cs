using System;
using System.Diagnostics;

namespace Core.Sys
{
	/// <summary>
	/// Runs its action only when the test is true. Otherwise it jumps straight to its continuation.
	/// </summary>
	public class ConditionalAsyncTask : AsyncTask
	{
		Func<bool> _test;
        
		[DebuggerStepThrough]
		public ConditionalAsyncTask(AsyncTask parent, Func<bool> test, Action<AsyncTaskCompleter> action) : base(parent, action)
		{
			_test = test;
		}
		
		[DebuggerStepThrough]
		public override void Start()
		{
			// Climb to the root
			if (Parent != null)
			{
				var prior = Parent;
				Parent = null; // break the chain to prevent recursion
				prior.Start();
				return;
			}
			// run our test
			OnTest(_test());
		}

		[DebuggerStepThrough]
		void OnTest(bool result)
		{
            if (result)
			{
				// Parent is already null here, so base.Start runs the action instead of climbing.
				base.Start();
			}
			else
			{
				// skip us and go to the next one
				if (Continuation != null)
				{
					// With no continuation, a false test ends the chain.
					Continuation.Start();
				}
			}
		}
	}
}
