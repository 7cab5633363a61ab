/*
 * Runs a per-item asynchronous step over a collection by handing indexes to a ForLoopAsyncTask,
 * which moves on only when each item's callback calls Continue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Sys
{
	public class ForEachLoopAsyncTask<T> : AsyncTask
	{
		IEnumerable<T> _collection;
		Action<T, AsyncLoopCompleter> _action;
        AsyncTaskCompleter _completer;

		internal ForEachLoopAsyncTask(AsyncTask parent, IEnumerable<T> collection, Action<T, AsyncLoopCompleter> action, AsyncTaskCompleter completer) 
            : base(parent, null)
		{
			_collection = collection;
			_action = action;
            _completer = completer;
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
                // The loop reuses the predecessor's completer, which by now points at this step,
                // so when the loop ends this step's continuation starts; Count is taken once here.
                new ForLoopAsyncTask(null, 0, _collection.Count(), DoIteration, _completer).Start();
			}
		}

		void DoIteration(int index, AsyncLoopCompleter loopCompleter)
		{
			// Each iteration fetches its item by index with ElementAt instead of keeping an
			// enumerator.
			_action(_collection.ElementAt(index), loopCompleter);
		}
	}
}
