/*
 * Message sent when an estimate queue item has succeeded.
 */
using Shared.SyncQueue.Interfaces.Estimate;
using TinyMessenger;

namespace Shared.SyncQueue.Interfaces.Messages
{
    public class SucceededProcessingEstimateMessage : GenericTinyMessage<IEstimateQueueItem>
    {
        public SucceededProcessingEstimateMessage(object sender, IEstimateQueueItem item) : base(sender, item)
        {
        }

        public IEstimateQueueItem EstimateQueueItem => base.Content;
        /// <summary>
        /// Reads the item's Identifier, so it throws NullReferenceException if the message holds a
        /// null item.
        /// </summary>
        public string ProjectGuid => Content.Identifier;
    }
}
