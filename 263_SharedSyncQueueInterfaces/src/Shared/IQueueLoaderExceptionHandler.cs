/*
 * Handles an exception raised by a queue loader, given that loader.
 */
using System;

namespace Shared.SyncQueue.Interfaces.Shared
{
	
	public interface IQueueLoaderExceptionHandler
  	{
    	void HandleLoadException<T>(IQueueLoader<T> loader, Exception exception);
  	}
}
