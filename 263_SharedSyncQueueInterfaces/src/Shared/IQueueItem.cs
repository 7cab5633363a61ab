/*
 * Anything held in a queue, identified by a string that managers use for removal, retry and
 * lookup.
 */
namespace Shared.SyncQueue.Interfaces.Shared
{
  public interface IQueueItem
  {
    string Identifier { get; }
  }
}
