/*
 * Basic enumerable queue of T with insert, remove, enqueue, dequeue and clear.
 */
using System.Collections.Generic;

namespace Shared.SyncQueue.Interfaces.Shared
{
    public interface ISyncQueue<T> : IEnumerable<T>
    {
        void Insert(T item);
        void Remove(T item);
        T Dequeue();
        void Enqueue(T item);
        void ClearQueue();
    }
}
