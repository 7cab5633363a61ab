// Stand-in for IXm8EstimateOperations of the Xm8Operations library (not in the tree, served by no registry): the
// estimate operations a sync-queue task builder is handed (Shared.SyncQueue.Interfaces' IEstimateQueueTaskBuilder).
// The parts built so far only pass it on; members are added as their callers name them.
namespace Xm8Operations
{
    /// <summary>The estimate operations handed to the sync queue's task builders and tasks.</summary>
    public interface IXm8EstimateOperations
    {
    }
}
