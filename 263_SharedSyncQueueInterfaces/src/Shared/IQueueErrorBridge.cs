/*
 * Runs a queued task's asynchronous work through a wrapper that returns the same result type.
 */
using System;
using System.Threading.Tasks;

namespace Shared.SyncQueue.Interfaces.Shared
{
  public interface IQueueErrorBridge<TResult>
  {
    Task<TResult> Execute(Func<Task<TResult>> task);
  }
}
