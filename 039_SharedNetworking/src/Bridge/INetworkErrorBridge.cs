/*
 * Wraps a network call on a client of type TaskType, with or without a result and with an optional
 * progress callback.
 */
namespace Shared.Networking.Bridge
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// The overloads differ only in how progress is reported: as a float through an Action or
    /// IProgress, or as two long values.
    /// </summary>
    public interface INetworkErrorBridge<TaskType>
    {
        Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask);
        Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, Action<float> progress);
        Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, IProgress<float> progress);
        Task<ReturnType> Execute<ReturnType>(Func<TaskType, Task<ReturnType>> networkTask, Action<long, long> progress);
        Task Execute(Func<TaskType, Task> networkTask);
        Task Execute(Func<TaskType, Task> networkTask, Action<float> progress);
        Task Execute(Func<TaskType, Task> networkTask, IProgress<float> progress);
        Task Execute(Func<TaskType, Task> networkTask, Action<long, long> progress);
    }
}
