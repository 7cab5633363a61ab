/*
 * Exception for failures of sync queue tasks. Along with the message and an optional inner
 * exception, it records an ErrorType for project loading, attachment lookup, too many failures or
 * dequeue problems.
 */
using System;

namespace Shared.SyncQueue.Interfaces.Shared
{
    public class SyncQueueTaskException : Exception
    {
        public enum ErrorType
        {
            CouldNotLoadProject,
            AttachmentURINotFound,
            TooManyFailures,
            Dequeue,
        }
        public SyncQueueTaskException(ErrorType error, string message, Exception innerException = null) : base(message, innerException)
        {
            Error = error;
        }

        public ErrorType Error { get; private set; }
    }
}
