/*
 * Messenger message for an estimate item that has finished processing, carrying the item and an
 * array of task types.
 */
using Shared.SyncQueue.Interfaces.Estimate;
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue.Interfaces.Messages
{
	public class SucceededProcessingEstimateMessage : TinyMessenger.GenericTinyMessage<IEstimateQueueItem>
	{
    public readonly EstimateQueueTaskType[] Types;

    /// <summary>
    /// Read from the item on each access, so it follows the item's current key and throws if the
    /// item is null.
    /// </summary>
    public EstimateKeyPlus EstKey { get { return Content.EstKey; } }

    public SucceededProcessingEstimateMessage(object sender, IEstimateQueueItem item, EstimateQueueTaskType[] types)
      :base(sender, item)
		{
      Types = types;
		}
	}
}
