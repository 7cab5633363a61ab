/*
 * Records queue item inserts and deletes; dispose it when done.
 */
using System;

namespace Shared.SyncQueue.Interfaces.Shared
{
    public interface IQueueSaver<T> : IDisposable
    {
        void Insert(T item);
        void Delete(T item);
    }
}
