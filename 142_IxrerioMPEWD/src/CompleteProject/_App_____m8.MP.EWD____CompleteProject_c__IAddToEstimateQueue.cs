/*
 * Declares the single call that queues work for a project instance.
 */
using Jalterel.Core.Project;

namespace Ixrerio.MP.EWD.CompleteProject
{
    public interface IAddToEstimateQueue
    {
        void Enqueue(string projectGuid, ProjectStatus status, int instance, string userCode);
    }
}
