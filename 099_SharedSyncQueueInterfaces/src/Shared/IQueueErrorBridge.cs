/*
 * Wraps execution of an async delegate that yields TResult.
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
