/*
 * Message that a queue item succeeded, carrying its content and a settable project GUID.
 */
using TinyMessenger;

namespace Shared.SyncQueue.Interfaces.Messages
{
    public class SucceededProcessingQueueItemMessage<T> : GenericTinyMessage<T>
    {
        public SucceededProcessingQueueItemMessage(object sender, string projectGuid, T content) : base(sender, content)
        {
            ProjectGuid = projectGuid;
        }

        public string ProjectGuid { get; set; }
    }
}
