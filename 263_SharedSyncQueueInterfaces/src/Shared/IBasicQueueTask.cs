/*
 * A queue item with owner details that processes itself asynchronously and returns a response of
 * success, retry, delete or postpone.
 */
using System.Threading.Tasks;
using Shared.SyncQueue.Interfaces.Data;

namespace Shared.SyncQueue.Interfaces.Shared
{
  public interface IBasicQueueTask : IQueueItem, IQueueTaskOwner
  {
    Task<BasicQueueTaskResponse> Process();
  }
}
