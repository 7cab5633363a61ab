/*
 * Message published when processing a queue item fails. It carries the task as content, plus the
 * item id, the exception and a response error code.
 */
using System;
using TinyMessenger;
using Ixrerio.Data.NetworkingModels;

namespace Shared.SyncQueue.Interfaces.Messages
{
    public class ErrorProcessingQueueItemMessage<T> : GenericTinyMessage<T>
    {
        public ErrorProcessingQueueItemMessage(
            object sender,
            string id,
            T task,
            Exception exception = null,
            ErrorCode errorCode = default(ErrorCode)) : base(sender, task)
        {
            ProcessException = exception;
            Id = id;
            ResponseErrorCode = errorCode;
        }

        public Exception ProcessException { get; private set; }
        public string Id { get; set; }
        public ErrorCode ResponseErrorCode { get; private set; }
    }
}
