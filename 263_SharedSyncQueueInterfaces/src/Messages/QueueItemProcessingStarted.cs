/*
 * Messenger message sent when a queue item starts processing, carrying the item as content along
 * with its identifier.
 */
using Shared.SyncQueue.Interfaces;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Interfaces.Messages
{
  public class QueueItemProcessingStarted<T> : TinyMessenger.GenericTinyMessage<T>
  {

    public QueueItemProcessingStarted(object sender,
      string id,
      T content)
      : base(sender, content)
    {
      Id = id;
    }

    /// <summary>
    /// The getter is private, so subscribers cannot read the identifier through this class.
    /// </summary>
    public string Id { private get; set; }
  }
}
