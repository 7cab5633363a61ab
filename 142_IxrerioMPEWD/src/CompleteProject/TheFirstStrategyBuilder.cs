/*
 * Holds injected enqueue callbacks and a field-assignment check, and on each BuildStrategyFor call
 * assembles a fresh two-layer strategy. The inner EnqueueSaveOrComplete chooses complete, save or
 * send-to-cloud from the given status and flags. The outer EnqueueIfWeArentMakingAFieldAssignment
 * calls it only when the check returns false for the project guid. The builder keeps no per-call
 * state, so each returned strategy carries its own status and flags.
 */
using Jalterel.Core.Project;

namespace Ixrerio.MP.EWD.CompleteProject
{
    /// <summary>
    /// Implements https://en.wikipedia.org/wiki/Decorator_pattern
    /// </summary>
    public class TheFirstStrategyBuilder
    : IBuildEstimateQueueStrategies
    {
        private readonly System.Action<string, int, string> _enqueueCompleteProjectTask;
        private readonly System.Action<string, int, string> _enqueueSaveProjectTask;
        private readonly System.Action<string, int, string> _enqueueSyncProjectTask;
        private readonly System.Action<string, ProjectStatus, int, string> _enqueueSendProjectToCloudTask;
        private readonly System.Func<string, bool> _checkMakingFieldAssignment;

        public IAddToEstimateQueue BuildStrategyFor(
            ProjectStatus newProjectStatus, 
            bool completeAndSendToCloud,
            bool sendToCloudEvenIfNotComplete
        )
        {
            // Every strategy built here shares the same callbacks; only the status and the two
            // flags differ between builds.
            var enqueueSaveOrComplete =  new EnqueueSaveOrComplete(
                _enqueueCompleteProjectTask, 
                _enqueueSaveProjectTask, 
                _enqueueSendProjectToCloudTask,
                newProjectStatus, 
                completeAndSendToCloud,
                sendToCloudEvenIfNotComplete
            );

            // The check is the outer layer, so when it returns true for a guid none of the three
            // callbacks runs, whatever the status or flags.
            return new EnqueueIfWeArentMakingAFieldAssignment(
                _checkMakingFieldAssignment, 
                enqueueSaveOrComplete
            );
        }

        public TheFirstStrategyBuilder(
            System.Action<string, int, string> enqueueCompleteProjectTask, 
            System.Action<string, int, string> enqueueSaveProjectTask, 
            System.Action<string, int, string> enqueueSyncProjectTask, 
            System.Action<string, ProjectStatus, int, string> enqueueSendProjectToCloudTask,    
            System.Func<string, bool> checkMakingFieldAssignment
        )
        {
            _enqueueCompleteProjectTask = enqueueCompleteProjectTask;
            _enqueueSaveProjectTask = enqueueSaveProjectTask;
            _enqueueSyncProjectTask = enqueueSyncProjectTask;
            _enqueueSendProjectToCloudTask = enqueueSendProjectToCloudTask;
            _checkMakingFieldAssignment = checkMakingFieldAssignment;
        }
    }

}
