/*
 * Builds chains of callback-driven steps. Begin or Do creates a root task, and Next, For, ForEach,
 * While and If each create a follow-on task whose Parent is the task they were called on, storing
 * it as that task's Continuation. Start may be called on any task in the chain: it climbs the
 * Parent links to the root and runs only the root's action, handing it the root's completer.
 */
using System;
using System.Collections.Generic;


namespace Core.Sys
{
  public class AsyncTask
  {
    protected AsyncTaskCompleter cl;
    protected AsyncTask Parent { get; set; }
    private Action<AsyncTaskCompleter> Action { get; set; }

    internal AsyncTask Continuation { get; private set; }

    private static void CompleteTask(AsyncTaskCompleter task)
    {
      task.CompleteTask();
    }

    public static AsyncTask Begin()
    {
      Action<AsyncTaskCompleter> action = CompleteTask;
      return Do(action);
    }

    internal AsyncTask(Action<AsyncTaskCompleter> action) : this(null, action)
    {
    }

    protected AsyncTask(AsyncTask parent, Action<AsyncTaskCompleter> action)
    {
      Parent = parent;
      Action = action;
      cl = new AsyncTaskCompleter(this);
    }

    /// <summary>
    /// Each step of the climb clears Parent before starting the parent, so a later Start on this
    /// same task runs its own Action instead of climbing again.
    /// </summary>
    public virtual void Start()
    {
      if (Parent != null)
      {
        AsyncTask parent = Parent;
        Parent = null;
        parent.Start();
      }
      else
      {
        Action(cl);
      }
    }

    public static AsyncTask Do(Action<AsyncTaskCompleter> action)
    {
      return new AsyncTask(action);
    }

    /// <summary>
    /// Each chaining call overwrites Continuation, so a task keeps only its most recent follow-on.
    /// </summary>
    public AsyncTask Next(Action<AsyncTaskCompleter> continuationAction)
    {
      Continuation = new AsyncTask(this, continuationAction);
      return Continuation;
    }


    public ForLoopAsyncTask For(int start, int end, Action<int, AsyncLoopCompleter> action)
    {
      Continuation = new ForLoopAsyncTask(this, start, end, action);
      return (ForLoopAsyncTask) Continuation;
    }

    public ForEachLoopAsyncTask<T> ForEach<T>(IEnumerable<T> collection, Action<T, AsyncLoopCompleter> action)
    {
      Continuation = new ForEachLoopAsyncTask<T>(this, collection, action, cl);
      return (ForEachLoopAsyncTask<T>) Continuation;
    }

    public WhileLoopAsyncTask While(Func<bool> test, Action<AsyncLoopCompleter> action)
    {
      Continuation = new WhileLoopAsyncTask(this, test, action, cl);
      return (WhileLoopAsyncTask) Continuation;
    }

    public AsyncTask If(Func<bool> test, Action<AsyncTaskCompleter> action)
    {
      Continuation = new ConditionalAsyncTask(this, test, action);
      return Continuation;
    }
  }
}
