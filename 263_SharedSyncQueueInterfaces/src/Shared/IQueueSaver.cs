/*
 * Records queue items as they are inserted or deleted; it is disposable.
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
