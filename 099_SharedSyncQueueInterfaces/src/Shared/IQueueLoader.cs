/*
 * Loaders fill a sync queue for an IXm8State and return a bool. A separate handler receives the
 * loader and any exception raised while loading.
 */
using System;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue.Interfaces.Shared
{
    public interface IQueueLoaderExceptionHandler
    {
        void HandleLoadException<T>(IQueueLoader<T> loader, Exception exception);
    }

    public interface IQueueLoader<T> : IDisposable
    {
        bool Load(ISyncQueue<T> queue, IXm8State xm8State);
    }
}
