/*
 * Routes each enqueue request to exactly one of three injected callbacks, chosen by settings fixed
 * at construction. A project moving to Completed with the complete-and-send flag goes to the
 * complete callback. Otherwise the send-to-cloud flag picks the send-to-cloud callback, and
 * without it the save callback runs. Only the send-to-cloud callback receives the incoming status;
 * the other two get just the guid, instance and user code.
 */
using Jalterel.Core.Project;

namespace Ixrerio.MP.EWD.CompleteProject
{
    public class EnqueueSaveOrComplete
    : IAddToEstimateQueue
    {
        private readonly ProjectStatus _newProjectStatus;
        private readonly bool _completeAndSendToCloud;
        private readonly bool _sendToCloudEvenIfNotComplete;

        public void Enqueue(string projectGuid, ProjectStatus status, int instance, string userCode)
        {
            // Both conditions must hold. For example, newProjectStatus Completed with
            // completeAndSendToCloud false falls through, so _sendToCloudEvenIfNotComplete still
            // decides between sending to the cloud and saving.
            if ((_newProjectStatus == ProjectStatus.Completed) && _completeAndSendToCloud) 
            {
                EnqueueCompleteTask(projectGuid, instance, userCode); 
                return;
            }

            if (_sendToCloudEvenIfNotComplete)
                EenqueueSendProjectToCloudTask(projectGuid, status, instance, userCode);
            else
                EnqueueSaveTask(projectGuid, instance, userCode); 
        }

        public EnqueueSaveOrComplete(
            System.Action<string, int, string> enqueueCompleteProjectTask, 
            System.Action<string, int, string> enqueueSaveProjectTask, 
            System.Action<string, ProjectStatus, int, string> enqueueSendProjectToCloudTask,
            ProjectStatus newProjectStatus,
            bool completeAndSendToCloud,
            bool sendToCloudEvenIfNotComplete
        )
        {
            EnqueueCompleteTask = enqueueCompleteProjectTask;
            EnqueueSaveTask = enqueueSaveProjectTask;
            EenqueueSendProjectToCloudTask = enqueueSendProjectToCloudTask;
            _newProjectStatus = newProjectStatus;
            _completeAndSendToCloud = completeAndSendToCloud;
            _sendToCloudEvenIfNotComplete = sendToCloudEvenIfNotComplete;
        }

        private System.Action<string, int, string> EnqueueCompleteTask { get; }

        private System.Action<string, int, string> EnqueueSaveTask { get; }

        private System.Action<string, ProjectStatus, int, string> EenqueueSendProjectToCloudTask { get; }
    }
}
