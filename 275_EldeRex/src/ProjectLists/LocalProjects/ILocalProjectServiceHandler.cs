/*
 * Processing callbacks for local projects, mostly keyed by EstimatePrimaryKey: start and end,
 * queue progress as a float, success, queue item start, item processed with a dialog message, and
 * update with a new code. ProjectError alone takes an EstimateKeyPlus.
 */
using Ixrerio.Interface.ITables;

namespace EldeRex.ProjectLists.LocalProjects
{
    public interface ILocalProjectServiceHandler
    {
        void ProjectStarted(EstimatePrimaryKey estKey);

        void ProjectEnded(EstimatePrimaryKey estKey);

        void EstimateInQueueProgress(EstimatePrimaryKey estKey, float progress);

        void SucceededProcessingEstimate(EstimatePrimaryKey estKey);

        void QueueItemProcessingStarted(EstimatePrimaryKey estKey);

        void QueueItemProcessed(EstimatePrimaryKey estKey, string dialogMessage);

        void ProjectError(EstimateKeyPlus estKey);

        void ProjectUpdatedWithNewCode(EstimatePrimaryKey estKey);
    }
}
