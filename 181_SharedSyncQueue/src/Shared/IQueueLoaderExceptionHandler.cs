/*
 * Two load-failure strategies for queue loaders: one logs an error naming the loader type, logs
 * the exception and lets loading continue, while the other rethrows.
 */
using System;
using System.Runtime.ExceptionServices;
using Shared.IoC;
using Shared.Logging;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Shared
{
    public class QueueLoaderExceptionLogger : IQueueLoaderExceptionHandler
    {
        public void HandleLoadException<T>(IQueueLoader<T> loader, Exception ex)
        {
            var loaderTypeName = loader.GetType().Name;
            var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
            logger.Log(MessageLevel.Error, MessageSensitivity.Anonymous,
                $"{loaderTypeName} failed to load from persistence. please panic");
            logger.LogException(ex);
        }
    }

    public class QueueLoaderExceptionThrower : IQueueLoaderExceptionHandler
    {
        public void HandleLoadException<T>(IQueueLoader<T> loader, Exception ex)
        {
            // Capturing and rethrowing keeps the original stack trace rather than starting a new
            // one at this line.
            ExceptionDispatchInfo.Capture(ex).Throw();
        }
    }
}
