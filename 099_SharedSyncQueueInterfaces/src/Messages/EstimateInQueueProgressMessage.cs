/*
 * Progress message for a queued estimate; the float progress is the content and ProjectGuid names
 * the estimate.
 */
using TinyMessenger;

namespace Shared.SyncQueue.Interfaces.Messages
{
    public class EstimateInQueueProgressMessage : GenericTinyMessage<float>
    {
        public string ProjectGuid;

        public EstimateInQueueProgressMessage(object sender, string projectGuid, float progress) : base(sender, progress)
        {
            ProjectGuid = projectGuid;
        }
    }
}
