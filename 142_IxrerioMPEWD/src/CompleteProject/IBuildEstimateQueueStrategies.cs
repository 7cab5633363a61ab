/*
 * Declares the factory that turns a target status and two cloud-sending flags into a ready
 * queue-adding strategy.
 */
using Jalterel.Core.Project;

namespace Ixrerio.MP.EWD.CompleteProject
{
    /// <summary>
    /// Implements https://en.wikipedia.org/wiki/Decorator_pattern
    /// </summary>
    public interface IBuildEstimateQueueStrategies
    {
        IAddToEstimateQueue BuildStrategyFor(
            ProjectStatus newProjectStatus, 
            bool completeAndSendToCloud, 
            bool sendToCloudEvenIfNotComplete
        );
    }
}
