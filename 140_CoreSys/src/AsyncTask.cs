using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Sys
{
	/// <summary>
	/// A chain of callback steps. Each step must call CompleteTask on its completer to start the
	/// next step. If it never calls it, the chain stops there.
	/// </summary>
	public class AsyncTask
	{
	    protected AsyncTaskCompleter g;
		protected AsyncTask Parent { get; set; }
		private Action<AsyncTaskCompleter> Action { get; set; }
		internal AsyncTask Continuation { get; private set; }

		// design style:
		// AsyncTask.Begin()
		// .For().Do();

		[DebuggerStepThrough]
		public static AsyncTask Begin()
		{
			// just a noop to get us off the ground
			return Do(CompleteTask);
		}

		/// <summary>
		/// No-op first step: it completes at once so the chain can move on.
		/// </summary>
		[DebuggerStepThrough]
		static void CompleteTask(AsyncTaskCompleter task)
		{
			task.CompleteTask();
		}

		// these are the object-dependent constructors, which require the parent constructor to be called first
		// The Do() calls handle this for the clients.
		[DebuggerStepThrough]
		internal AsyncTask(Action<AsyncTaskCompleter> action) : this(null /*Parent*/, action /*Action*/)
		{
		}

		/// <summary>
		/// Every task owns a completer that points at itself. Loop subclasses may swap in a shared
		/// one.
		/// </summary>
		[DebuggerStepThrough]
		protected AsyncTask(AsyncTask parent, Action<AsyncTaskCompleter> action)
		{
			Parent = parent;
			Action = action;
            g = new AsyncTaskCompleter(this);
        }

		/// <summary>
		/// Start can be called on any task in the chain; the call walks up to the root so execution
		/// always begins at the first step.
		/// </summary>
		[DebuggerStepThrough]
		public virtual void Start()
		{
			// Climb to the root
			if (Parent != null)
			{
				AsyncTask prior = Parent;
				// Clearing Parent before climbing means a later Start on this task runs its action
				// instead of climbing again.
				Parent = null; // break the chain to prevent recursion
				prior.Start();
				return;
			}
			// run our method, handing it the exiting controller
			Action(g);
		}

		[DebuggerStepThrough]
		public static AsyncTask Do(Action<AsyncTaskCompleter> action)
		{
			return new AsyncTask(action);
		}

		[DebuggerStepThrough]
		public AsyncTask Next(Action<AsyncTaskCompleter> continuationAction)
		{
		    // A task has a single Continuation, so calling Next twice on the same task replaces
		    // the first continuation.
		    Continuation = new AsyncTask(this, continuationAction);
		    return Continuation;
		}

		// control constructs return tasks specific to the semantics of the operation
		[DebuggerStepThrough]
		public ForLoopAsyncTask For(int start, int end, Action<int, AsyncLoopCompleter> action)
		{
		    Continuation = new ForLoopAsyncTask(this, start, end, action);
		    return (ForLoopAsyncTask)Continuation;
		}

		[DebuggerStepThrough]
		public ForEachLoopAsyncTask<T> ForEach<T>(IEnumerable<T> collection, Action<T, AsyncLoopCompleter> action)
		{
		    // Passes this task's completer, so finishing the loop advances this task's chain.
		    Continuation = new ForEachLoopAsyncTask<T>(this, collection, action, g);
		    return (ForEachLoopAsyncTask<T>)Continuation;
		}

		[DebuggerStepThrough]
		public WhileLoopAsyncTask While(Func<bool> test, Action<AsyncLoopCompleter> action)
		{
		    Continuation = new WhileLoopAsyncTask(this, test, action, g);
		    return (WhileLoopAsyncTask)Continuation;
		}

		[DebuggerStepThrough]
		public AsyncTask If(Func<bool> test, Action<AsyncTaskCompleter> action)
		{
		    Continuation = new ConditionalAsyncTask(this, test, action);
		    return Continuation;
		}
	}
}
