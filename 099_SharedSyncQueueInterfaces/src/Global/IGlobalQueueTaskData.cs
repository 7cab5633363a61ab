/*
 * Exposes which kind of global task this is.
 */
namespace Shared.SyncQueue.Interfaces.Global
{
    public interface IGlobalQueueTaskData
    {
        GlobalQueueTaskType Type { get; }
    }
}
