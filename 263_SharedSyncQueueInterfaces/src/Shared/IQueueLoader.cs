/*
 * Loads items into a sync queue for a given state and returns a bool; it is disposable.
 */
using System;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue.Interfaces.Shared
{
	public interface IQueueLoader<T> : IDisposable
	{
		bool Load(ISyncQueue<T> queue, IXm8State xm8State);
	}
}
