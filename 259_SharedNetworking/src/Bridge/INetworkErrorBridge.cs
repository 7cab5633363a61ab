/*
 * Defines how a request runs against a client of type TaskType. Every overload takes a delegate
 * that receives the client and returns the call's task. The variants add a progress callback (a
 * float Action, an IProgress, or a two-long Action) or a handleDeauth flag.
 */
using System;
using System.Threading.Tasks;

namespace Shared.Networking.Bridge
{
    /// <summary>
    /// Wraps a request made through a generated Refit client so that service errors can be handled in one place.
    /// </summary>
    public interface INetworkErrorBridge<TaskType>
    {
        /// <summary>
        /// Callers pass a lambda such as api =&gt; api.IsRegistered(), and Execute returns a task
        /// of the same ReturnType.
        /// </summary>
        Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask);
        Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, Action<float> progress);
        Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, IProgress<float> progress);
        Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, Action<long, long> progress);
        Task Execute(Func<TaskType, Task> networkTask);
        Task Execute(Func<TaskType, Task> networkTask, bool handleDeauth);
        Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, bool handleDeauth);
        Task Execute(Func<TaskType, Task> networkTask, Action<float> progress);
        Task Execute(Func<TaskType, Task> networkTask, IProgress<float> progress);
        Task Execute(Func<TaskType, Task> networkTask, Action<long, long> progress);
    }
}
