/*
 * Rethrows the load exception through ExceptionDispatchInfo, keeping its original stack trace.
 */
using System;
using System.Runtime.ExceptionServices;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Shared 
{
	public class QueueLoaderExceptionThrower : IQueueLoaderExceptionHandler
	{
		public void HandleLoadException<T>(IQueueLoader<T> loader, Exception ex) {
			ExceptionDispatchInfo.Capture(ex).Throw();
		}
	}
}
