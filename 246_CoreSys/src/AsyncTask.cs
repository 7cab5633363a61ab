/*
 * Chains callback-driven steps: Do, Next, ForEach and If each create a task whose Parent is the
 * previous task, and record it as that task's Continuation. Starting any task climbs the Parent
 * links to the root and runs the root. Each action gets a completer, and calling CompleteTask on
 * it starts the next Continuation, so a step that never calls it stops the chain.
 */
using System;
using System.Collections.Generic;

namespace Core.Sys
{
	public class AsyncTask
	{
		#region Properties

		protected AsyncTask Parent { get; set; }

		private Action<AsyncTaskCompleter> Action { get; set; }
		internal AsyncTask Continuation { get; private set; }

		protected AsyncTaskCompleter completer;

		#endregion

		public static AsyncTask Begin()
		{
			return Do(CompleteTask);
		}

		/// <summary>
		/// Begin's root action finishes at once and hands control to the first step added after it.
		/// </summary>
		static void CompleteTask(AsyncTaskCompleter task) { task.CompleteTask(); }

		#region Constructors

		internal AsyncTask(Action<AsyncTaskCompleter> action) : this(null, action) { }

		protected AsyncTask(AsyncTask parent, Action<AsyncTaskCompleter> action)
		{
			Parent = parent;
			Action = action;
            this.completer = new AsyncTaskCompleter(this);
		}
		#endregion

		#region Public Methods

		public virtual void Start()
		{
			if (Parent != null)
			{
                var parentClear = Parent;
                // Parent is cleared before the climb, so when the completer later starts this task
                // it runs its own action instead of restarting the chain.
                Parent = null;
                parentClear.Start();
			}
			else
			{
				Action(completer);
			}
		}

		public static AsyncTask Do(Action<AsyncTaskCompleter> action)
		{
			var task = new AsyncTask(action);
			return task;
		}

		public AsyncTask Next(Action<AsyncTaskCompleter> continuationAction)
		{
			Continuation = new AsyncTask(this, continuationAction);
			return Continuation;
		}

		public ForEachLoopAsyncTask<T> ForEach<T>(IEnumerable<T> collection, Action<T, AsyncLoopCompleter> action)
		{
			Continuation = new ForEachLoopAsyncTask<T>(this, collection, action, completer);
			return (ForEachLoopAsyncTask<T>)Continuation;
		}

		public AsyncTask If(Func<bool> test, Action<AsyncTaskCompleter> action)
		{
			Continuation = new ConditionalAsyncTask(this, test, action);
			return Continuation;
		}
		#endregion
	}

	public class AsyncTaskCompleter
	{
		AsyncTask curTask = null;

		internal AsyncTaskCompleter(AsyncTask task)
		{
			this.curTask = task;
		}

		public void CompleteTask()
		{
			if (curTask != null && curTask.Continuation != null)
			{
				curTask = curTask.Continuation;
				curTask.Start();
			}
		}
	}
}
