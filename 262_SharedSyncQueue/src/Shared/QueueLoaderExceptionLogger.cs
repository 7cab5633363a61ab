/*
 * Logs a load failure without rethrowing. It resolves a logger per call and writes an error naming
 * the loader's runtime type. It then logs the exception at critical level.
 */
using System;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Logging;
using Shared.IoC;

namespace Shared.SyncQueue.Shared 
{
	public class QueueLoaderExceptionLogger : IQueueLoaderExceptionHandler
	{
		public void HandleLoadException<T>(IQueueLoader<T> loader, Exception ex)
		{
			string loaderName = loader.GetType().Name;
			IMobileLogger logger = IoCContainer.Instance.Resolve<IMobileLogger>();
			logger.Log(MessageLevel.Error, MessageSensitivity.None, loaderName + " failed to load from persistence. please panic");
			logger.LogException(ExceptionLevel.Critical, ex);
		}
	}
}
