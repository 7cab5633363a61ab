/*
 * Extra check-in data: whether to retain the project status.
 */
namespace Shared.SyncQueue.Interfaces.Estimate
{
    public interface IEstimateCheckinTaskData
    {
        bool RetainProjectStatus { get; set; }
    }
}
