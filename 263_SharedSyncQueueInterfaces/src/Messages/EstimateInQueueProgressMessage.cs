/*
 * Messenger message reporting an estimate's progress in the queue; the float progress is the
 * content and the public field names the estimate.
 */
using Ixrerio.Interface.ITables;

namespace Shared.SyncQueue.Interfaces.Messages
{
  public class EstimateInQueueProgressMessage : TinyMessenger.GenericTinyMessage<float>
  {
    public EstimateKeyPlus EstKey;

    public EstimateInQueueProgressMessage(object sender, 
      EstimateKeyPlus estKey, 
      float progress) : base(sender, progress)
    {
      EstKey = estKey;
    }
  }
}
