/*
 * Identifies who owns a queued task: instance ID, user code and UserXid.
 */
namespace Shared.SyncQueue.Interfaces.Shared
{
  public interface IQueueTaskOwner
  {
    int InstanceId { get; }

    string UserCode { get; }

    long UserXid { get; }
  }
}
