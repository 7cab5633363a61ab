/*
 * Runs an async step once per element of a collection by delegating to a ForLoopAsyncTask over the
 * index range from 0 to the element count, passing along the completer it was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Core.Sys
{
  public class ForEachLoopAsyncTask<T> : AsyncTask
  {
    private IEnumerable<T> _collection;
    private Action<T, AsyncLoopCompleter> _action;

    private AsyncTaskCompleter _completer;

    internal ForEachLoopAsyncTask(AsyncTask parent, IEnumerable<T> collection, Action<T, AsyncLoopCompleter> action, AsyncTaskCompleter completer): base(parent, null)
    {
      _collection = collection;
      _action = action;
      _completer = completer;
    }


    public override void Start()
    {
      if (Parent != null)
      {
        var p = Parent;
        Parent = null;
        p.Start();
      }
      else
      {
      // Count() is taken when the task starts, not when it is built.
      var loop = new ForLoopAsyncTask(null, 0, _collection.Count(), DoIteration, _completer);
      loop.Start();
      }
    }

    /// <summary>
    /// ElementAt re-enumerates the collection for each index unless the collection implements
    /// IList&lt;T&gt;.
    /// </summary>
    private void DoIteration(int index, AsyncLoopCompleter loopCompleter)
    {
      _action(_collection.ElementAt(index), loopCompleter);
    }
  }
}
