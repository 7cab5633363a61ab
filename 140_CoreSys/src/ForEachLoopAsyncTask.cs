/*
 * Runs an asynchronous step for each element of a sequence by delegating to a ForLoopAsyncTask
 * over indices 0 to Count()-1 and passing the element at each index to the callback. The loop
 * finishes through the completer handed in, so completion continues from wherever that completer
 * currently points.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Core.Sys
{
	public class ForEachLoopAsyncTask<T> : AsyncTask
	{
		private IEnumerable<T> _collection;
		private Action<T, AsyncLoopCompleter> _action;
		private AsyncTaskCompleter _completer;

		[DebuggerStepThrough]
		internal ForEachLoopAsyncTask(AsyncTask parent, IEnumerable<T> collection, Action<T, AsyncLoopCompleter> action, AsyncTaskCompleter completer)
			: base(parent, null /* action is invoked below */)
		{
			_collection = collection;
			_action = action;
			_completer = completer;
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
			// Count and ElementAt each walk the sequence, so the sequence must yield the same
			// items on every pass.
			new ForLoopAsyncTask(null, 0, _collection.Count(), DoIteration, _completer).Start();
		}

		[DebuggerStepThrough]
		private void DoIteration(int index, AsyncLoopCompleter loopCompleter)
		{
			_action(_collection.ElementAt(index), loopCompleter);
		}
	}
}
