using System;

namespace Shared.SyncQueue.Interfaces.Shared
{

  /// <summary>
  /// Carries an ErrorType, so handlers can branch on the kind of failure and need not parse the
  /// message.
  /// </summary>
  public class SyncQueueTaskException : Exception
  {
    public enum ErrorType
    {
      /// <summary>
      /// The first value is pinned to zero. Keep the order if these values are stored or compared
      /// as integers.
      /// </summary>
      CouldNotLoadProject = 0,
      AttachmentURINotFound,
      TooManyFailures,
      Dequeue,
      // Named by 103 (Ixrerio.MP.ControlCenter: the queue errors the project list passes over), which no version of the
      // enum held; added at the end, no number moved.
      HashesInConsistent,
      HashesRequired
    };

    public SyncQueueTaskException(ErrorType error, string message, Exception innerException = null)
      : base(message, innerException)
    {
      Error = error;
    }
     
    public ErrorType Error { get; private set; }
  }

}
