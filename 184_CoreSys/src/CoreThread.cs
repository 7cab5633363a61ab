/*
 * Starts threads, thread-pool work items and tasks so that the work runs with the caller's
 * culture, authenticated xid and session id. Each entry point builds a Persist snapshot on the
 * calling thread before handing off. It then wraps the caller's delegate so that Persist.Apply
 * runs on the worker first and the delegate runs after it. Start overloads call Create and then
 * start the thread. StartNew overloads route the delegate through SysAction.RunAction or
 * SysFunc.RunFunc and pass their options, token and scheduler straight to Task.Factory.StartNew.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
namespace Core.Sys
{
	public static class CoreThread
	{
		/// <summary>
		/// The constructor reads the values from whichever thread builds the snapshot, and Apply
		/// writes them to whichever thread calls it.
		/// </summary>
		private class Persist
		{
			internal readonly CultureInfo Culture;
			internal readonly long? AuthenticatedXid;
			internal readonly string SessionId;

			internal Persist()
			{
				Culture = Cultures.CurrentInfo;
				AuthenticatedXid = Auth.CurrentUser.AuthenticatedXid;
				SessionId = Auth.CurrentUser.SessionId;
			}

			/// <summary>
			/// Assigning Cultures.CurrentInfo sets both CurrentCulture and CurrentUICulture of the
			/// worker thread.
			/// </summary>
			internal void Apply ()
			{
				Auth.CurrentUser.SessionIdOverride = SessionId;
				Auth.CurrentUser.AuthenticatedXidOverride = AuthenticatedXid;
				Cultures.CurrentInfo = Culture;
			}
		}

		[NotNull]
		public static Thread Create([NotNull]string name, [NotNull]ThreadStart functionCall)
		{
			// The snapshot is taken here, outside the lambda, so a thread created now and started
			// later still runs with the state that held at creation time.
			var persist = new Persist();
			return new Thread(
				() =>
				{
					persist.Apply();
					functionCall();
				})
			{ Name = name };
		}

		[NotNull]
		public static Thread Create([NotNull]string name, [NotNull] ParameterizedThreadStart functionCall)
		{
			var persist = new Persist();
			return new Thread(
				param =>
				{
					persist.Apply();
					functionCall(param);
				})
			{ Name = name };
		}

		[NotNull]
		public static Thread Start([NotNull]string name, [NotNull]ThreadStart functionCall)
		{
			// Because Create takes the snapshot, Start captures the caller's state just before
			// t.Start runs.
			Thread t = Create(name, functionCall);
			t.Start();
			return t;
		}

		[NotNull]
		public static Thread Start([NotNull]string name, [NotNull]object parameters, [NotNull]ParameterizedThreadStart functionCall)
		{
			// Thread.Start(parameters) hands the object to the wrapper as param, which forwards it
			// unchanged to functionCall.
			Thread t = Create(name, functionCall);
			t.Start(parameters);
			return t;
		}

		public static bool QueueUserWorkItem (WaitCallback callback)
		{
			var persist = new Persist();
			// The returned bool is whatever ThreadPool.QueueUserWorkItem reports. The snapshot is
			// already taken when the item is queued.
			return ThreadPool.QueueUserWorkItem(param =>
				{
					persist.Apply();
					callback(param);
				});
		}

		public static bool QueueUserWorkItem(WaitCallback callback, object state)
		{
			// The state object reaches the wrapper as obj and is forwarded to callback.
			var persist = new Persist();
			return ThreadPool.QueueUserWorkItem(obj =>
			{
				persist.Apply();
				callback(obj);
			}, state);
		}

		public static Task StartNew(Action action)
		{
			var persist = new Persist();
			// The wrapper applies the snapshot and then calls RunAction, so the action never runs
			// before the caller's state is in place.
			Action temp = delegate
			{
				persist.Apply();
				SysAction.RunAction(action);
			};
			return Task.Factory.StartNew(temp);
		}

		public static Task StartNew(Action action, TaskCreationOptions options)
		{
			var persist = new Persist();
			Action temp = delegate
			{
				persist.Apply();
				SysAction.RunAction(action);
			};
			return Task.Factory.StartNew(temp, options);
		}

		public static Task StartNew(Action action, CancellationToken token, TaskCreationOptions options, TaskScheduler scheduler)
		{
			var persist = new Persist();
			Action temp = delegate
			{
				persist.Apply();
				SysAction.RunAction(action);
			};
			return Task.Factory.StartNew(temp, token, options, scheduler);
		}

		public static Task<TResult> StartNew<TResult>(Func<TResult> function)
		{
			var persist = new Persist();
			// The function's return value flows out through RunFunc as the result of the Task.
			Func<TResult> temp = delegate
			{
				persist.Apply();
				return SysFunc.RunFunc(function);
			};
			return Task.Factory.StartNew(temp);
		}

		public static Task<TResult> StartNew<TResult>(Func<TResult> function, TaskCreationOptions options)
		{
			var persist = new Persist();
			Func<TResult> temp = delegate
			{
				persist.Apply();
				return SysFunc.RunFunc(function);
			};
			return Task.Factory.StartNew(temp, options);
		}

		public static Task<TResult> StartNew<TResult>(Func<TResult> function, CancellationToken token)
		{
			var persist = new Persist(); 
			Func<TResult> temp = delegate
			{
				persist.Apply();
				return SysFunc.RunFunc(function);
			};
			return Task.Factory.StartNew(temp, token);
		}

		public static Task<TResult> StartNew<TResult>(Func<TResult> function, CancellationToken token, TaskCreationOptions options, TaskScheduler scheduler)
		{
			var persist = new Persist();
			Func<TResult> temp = delegate
			{
				persist.Apply();
				return SysFunc.RunFunc(function);
			};
			return Task.Factory.StartNew(temp, token, options, scheduler);
		}

		public static Task StartNew(Action<object> action, object param)
		{
			var persist = new Persist();
			// The param is passed as the task's state, reaches the wrapper as obj, and is
			// forwarded to RunAction.
			Action<object> temp = delegate (object obj)
			{
				persist.Apply();
				SysAction.RunAction(action, obj);
			};
			return Task.Factory.StartNew(temp, param);
		}
	}
}
