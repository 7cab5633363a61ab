/*
 * Adds a chain step that runs its action only when a test passes, and otherwise moves straight on
 * to the next step.
 */
using System;

namespace Core.Sys
{
	public class ConditionalAsyncTask : AsyncTask
	{

		Func<bool> _test;

		public ConditionalAsyncTask(AsyncTask parent, Func<bool> test, Action<AsyncTaskCompleter> action)
			: base(parent, action)
		{
			_test = test;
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
				OnTest(this._test());
			}

		}

		private void OnTest(bool result)
		{
			if (result)
			{
                base.Start();
			}
			else
			{
				// When the test is false the action never runs, so the next step is started
				// directly here.
				if (Continuation != null)
				{
					Continuation.Start();
				}
			}
		}
	}
}
