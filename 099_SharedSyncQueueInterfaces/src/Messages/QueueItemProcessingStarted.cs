/*
 * Message announcing that a queue item started processing, carrying its id and content.
 */
using TinyMessenger;

namespace Shared.SyncQueue.Interfaces.Messages
{
    public class QueueItemProcessingStarted<T> : GenericTinyMessage<T>
    {
        public QueueItemProcessingStarted(object sender, string id, T content) : base(sender, content)
        {
            Id = id;
        }

        public string Id { get; set; }
    }
}
