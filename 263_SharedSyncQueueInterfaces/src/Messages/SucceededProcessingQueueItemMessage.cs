/*
 * Messenger message for a queue item that processed successfully, carrying the item as content
 * along with a public identifier.
 */
using Shared.SyncQueue.Interfaces;

namespace Shared.SyncQueue.Interfaces.Messages
{
  public class SucceededProcessingQueueItemMessage<T>:TinyMessenger.GenericTinyMessage<T>
  {
		public SucceededProcessingQueueItemMessage(object sender,
			string id,
			T content):base(sender, content)
		{
			Id = id;
		}

		public string Id { get; set; }
  }
}
