/*
 * Base contract of every queue item: a string Identifier.
 */
namespace Shared.SyncQueue.Interfaces.Shared
{
    public interface IQueueItem
    {
        string Identifier { get; }
    }
}
