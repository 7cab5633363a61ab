using System.Collections.Generic;


namespace Shared.SyncQueue.Interfaces.Shared
{
  public interface ISyncQueue<T> : IEnumerable<T>
  {
    /// <summary>
    /// Insert and Remove change the queue; Enqueue also stores the item to disk.
    /// </summary>
    void Insert(T item);

    void Remove(T item);

    /// <summary>
    /// Add an item to the queue that will be serialized to disk for execution at a later time
    /// </summary>
    void Enqueue(T item);

    void ClearQueue();
  }
}
