/*
 * Basic queue tasks process themselves asynchronously and report a response.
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
