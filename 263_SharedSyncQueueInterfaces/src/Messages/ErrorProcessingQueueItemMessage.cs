/*
 * Messenger message sent when a queue item fails. It carries the item as content, its identifier,
 * an optional exception, and an error code that defaults to UNDEFINED.
 */
using System;
using Ixrerio.Data.NetworkingModels;

namespace Shared.SyncQueue.Interfaces.Messages
{
  public class ErrorProcessingQueueItemMessage<T> : TinyMessenger.GenericTinyMessage<T>
  {
    private ErrorCode responseErrorCode;

    public ErrorProcessingQueueItemMessage (object sender,
      string id,
      T task,
      Exception exception = null,
      ErrorCode errorCode = ErrorCode.UNDEFINED) : base (sender, task)
    {
      ProcessException = exception;
      Id = id;
      ResponseErrorCode = errorCode;
    }

    /// <summary>
    /// Set only through the constructor; it is null when no exception was passed.
    /// </summary>
    public Exception ProcessException { get; private set; }

    public string Id { get; set; }

    private ErrorCode ResponseErrorCode { set { responseErrorCode = value; } }
  }

}
