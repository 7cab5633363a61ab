/*
 * Turns sync-queue messages published on a TinyMessenger hub into Android local broadcasts,
 * updating the local project list's state along the way. The constructor subscribes one handler
 * per message type. Most handlers first run a local handler that adjusts in-progress tracking, the
 * local-processing flag, failure flags or list rows. The handler then builds an Intent whose
 * action is one of the static action strings, attaches the estimate key and any extras, and sends
 * it through LocalBroadcastManager. Receivers read the text extras back with the static getters,
 * and Dispose must be called to end the subscriptions.
 */
using System;
using Android.Content;
using Android.Support.V4.Content;
using Core.Sys;
using Shared;
using Shared.Data;
using Shared.IoC;
using Shared.Messages;
using Shared.Models;
using Shared.Networking.Errors;
using Shared.Project.Sync;
using Shared.Res;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Messages;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Util;
using TinyMessenger;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Utilities;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace EldeRex.ProjectLists.LocalProjects
{
    public class LocalProjectListener : IDisposable
    {
        #region Event Handlers

        /// <summary>
        /// Every action and extra key shares this prefix; for example, ProjectStarted becomes
        /// "LocalProjectServiceProjectStarted".
        /// </summary>
        private static readonly string ServiceName = "LocalProjectService";

        public static readonly string ProjectStarted = ServiceName + nameof(ProjectStarted);
        public static readonly string ProjectEnded = ServiceName + nameof(ProjectEnded);
        public static readonly string EstimateInQueueProgress = ServiceName + nameof(EstimateInQueueProgress);
        public static readonly string SucceededProcessingEstimate = ServiceName + nameof(SucceededProcessingEstimate);
        public static readonly string QueueItemProcessed = ServiceName + nameof(QueueItemProcessed);
        public static readonly string QueueItemStarted = ServiceName + nameof(QueueItemStarted);
        public static readonly string ProjectAuthError = ServiceName + nameof(ProjectAuthError);
        /// <summary>
        /// This action takes the literal suffix "ProjectError" rather than its field name, so its
        /// action string is "LocalProjectServiceProjectError"; receivers must filter on this field.
        /// </summary>
        public static readonly string ProjectMessageError = ServiceName + "ProjectError";
        public static readonly string ProjUpdatedWithNewCode = ServiceName + nameof(ProjUpdatedWithNewCode);

        public static readonly string EstimateDataKey = ServiceName + "EstimateData";
        public static readonly string ProgressKey = ServiceName + "Progress";

        private static readonly string EstKeyKey = ServiceName + "EstKey";
        public static readonly string ErrorMessageKey = ServiceName + "ErrorMessage";
        public static readonly string SuccessMessageKey = ServiceName + "SuccessMessage";

        public static Exception ProcessException { get; protected set; }


        /// <summary>
        /// Each token holds one live hub subscription, and each is released in Dispose.
        /// </summary>
        TinyMessageSubscriptionToken _startedProcessingEstimateToken;
        TinyMessageSubscriptionToken _endedProcessingEstimateToken;
        TinyMessageSubscriptionToken _estimateProgressToken;
        TinyMessageSubscriptionToken _succeededProcessingEstimateToken;
        TinyMessageSubscriptionToken _queueItemStartedToken;
        TinyMessageSubscriptionToken _queueItemProcessedToken;
        TinyMessageSubscriptionToken _errorProcessingEstimateToken;
        TinyMessageSubscriptionToken _projectErrorToken;
        TinyMessageSubscriptionToken _projectUpdatedToken;

        public LocalProjectListener()
        {
            // Registration runs before Resolve so that the container can supply a hub on first
            // use.
            TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
            var tinyMessengerHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            
            // Subscriptions are live from construction onward. TinyMessenger matches message types
            // exactly, so the started handler gets only IEstimateQueueItem messages while the
            // processed and error handlers get only IEstimateQueueTask messages.
            _startedProcessingEstimateToken = tinyMessengerHub.Subscribe<ProjectStartedMessage>(OnProjectStarted);
            _endedProcessingEstimateToken = tinyMessengerHub.Subscribe<ProjectEndedMessage>(OnProjectEnded);
            _estimateProgressToken = tinyMessengerHub.Subscribe<EstimateInQueueProgressMessage>(OnEstimateInQueueProgress);
            _succeededProcessingEstimateToken = tinyMessengerHub.Subscribe<SucceededProcessingEstimateMessage>(OnSucceededProcessingEstimate);
            _queueItemStartedToken = tinyMessengerHub.Subscribe<QueueItemProcessingStarted<IEstimateQueueItem>>(OnQueueItemStarted);
            _queueItemProcessedToken = tinyMessengerHub.Subscribe<SucceededProcessingQueueItemMessage<IEstimateQueueTask>>(OnQueueItemProcessed);
            _errorProcessingEstimateToken = tinyMessengerHub.Subscribe<ErrorProcessingQueueItemMessage<IEstimateQueueTask>>(OnErrorProcessingQueueItem);
            _projectErrorToken = tinyMessengerHub.Subscribe<ProjectErrorMessage>(OnProjectError);
            _projectUpdatedToken = tinyMessengerHub.Subscribe<ProjectUpdatedWithNewCodeMessage>(OnProjectUpdatedWithNewCode);
        }

        /// <summary>
        /// Returns null when the extra is absent, as on a ProjectAuthError broadcast, which carries
        /// no message text.
        /// </summary>
        public static string GetProjectErrorMessage(Intent intent)
        {
            return intent.GetStringExtra(ErrorMessageKey);
        }

        /// <summary>
        /// On QueueItemProcessed broadcasts this is never null, because an empty string is put when
        /// no success text applies.
        /// </summary>
        public static string GetProjectSuccessMessage(Intent intent)
        {
            return intent.GetStringExtra(SuccessMessageKey);
        }

        /// <summary>
        /// Local state is updated before the broadcast, so receivers that query ProjectsInProgress
        /// or the list row already see the started state. Content serves both as the list lookup
        /// key and as the broadcast key.
        /// </summary>
        void OnProjectStarted(ProjectStartedMessage message)
        {
            HandleLocalProjectStarted(message);

            SendProjectGuid(ProjectStarted, message.Content);
        }

        /// <summary>
        /// Ending copies CurrentUploadFailed into LastUploadFailed before receivers hear of it.
        /// </summary>
        void OnProjectEnded(ProjectEndedMessage message)
        {
            HandleLocalProjectEnded(message);

            SendProjectGuid(ProjectEnded, message.Content);
        }

        private void OnEstimateInQueueProgress(EstimateInQueueProgressMessage message)
        {
            // The intent carries the progress value under ProgressKey and the project's estimate
            // key.
            var intent = new Intent(EstimateInQueueProgress);
            FlattenEstimateInQueueProgressMessage(intent, message);

            LocalBroadcastManager.GetInstance(XactApplication.Instance).SendBroadcast(intent);
        }

        void OnSucceededProcessingEstimate(SucceededProcessingEstimateMessage message)
        {
            HandleLocalSucceededProcessingEstimate(message);

            // The GUID is resolved to a full key through the list, falling back to a GUID-only
            // key.
            SendProjectGuid(SucceededProcessingEstimate, KeyForGuid(message.ProjectGuid));
        }

        void OnQueueItemProcessed(SucceededProcessingQueueItemMessage<IEstimateQueueTask> message)
        {
            HandleQueueTaskProcessed(message);

            var intent = new Intent(QueueItemProcessed);
            intent.SetEstimateKey(KeyForGuid(message.ProjectGuid));

            var successMessage = string.Empty;
            // Only sync-project tasks produce success text, worded for an assignment or an
            // estimate depending on EstimateItem.Assignment. Other task types, or a GUID not in
            // the list, leave it empty.
            if (message.Content.Type == EstimateQueueTaskType.SyncProjectQueueTask)
            {
                var project = ModelManager.LocalProjectListModel.GetProjectForGUID(message.ProjectGuid) as EstimateProjectListDisplayItem;
                if (project != null)
                {
                    successMessage = project.EstimateItem.Assignment
                        ? RS.COMPLETE_USER_WAIT_TIME_MESSAGE_ASSIGNMENT(project.ProjectCode)
                        : RS.COMPLETE_USER_WAIT_TIME_MESSAGE_ESTIMATE(project.ProjectCode);
                }
            }

            intent.PutExtra(SuccessMessageKey, successMessage);

            LocalBroadcastManager.GetInstance(XactApplication.Instance).SendBroadcast(intent);
        }

        void OnQueueItemStarted(QueueItemProcessingStarted<IEstimateQueueItem> message)
        {
            // The message's Id is treated as the project GUID here.
            SendProjectGuid(QueueItemStarted, KeyForGuid(message.Id));
        }

        void OnErrorProcessingQueueItem(ErrorProcessingQueueItemMessage<IEstimateQueueTask> message)
        {
            // The broadcast is skipped when the local handler returns false, which happens for a
            // ProjectStatusException; in that case only the row refresh happens.
            if (HandleLocalErrorProcessingQueueItem(message))
            {
                SendErrorProcessingQueueIntent(message);
            }
        }

        void OnProjectError(ProjectErrorMessage message)
        {
            HandleLocalProjectError(message);
            // This path uses the message's own EstKey directly, whereas the queue-error path
            // rebuilds the key from the message Id.
            SendProjectErrorIntent(message.ProcessException, message.EstKey);
        }

        public void OnProjectUpdatedWithNewCode(ProjectUpdatedWithNewCodeMessage message)
        {
            // The new project is saved first. Then the intent carries the original key plus the
            // new data, so receivers can match the old row to its replacement.
            HandleProjectUpdatedWithNewCode(message);

            var intent = new Intent(ProjUpdatedWithNewCode);
            intent.SetEstimateKey(OriginalKey(message));
            intent.PutExtra(EstimateDataKey, message.NewEstimateData);

            LocalBroadcastManager.GetInstance(XactApplication.Instance).SendBroadcast(intent);
        }

        #endregion

        #region Send Messages

        /// <summary>
        /// The operation string becomes the intent action, and the key is the only payload.
        /// </summary>
        private void SendProjectGuid(string operation, EstimateKeyPlus estKey)
        {
            var intent = new Intent(operation);
            intent.SetEstimateKey(estKey);

            LocalBroadcastManager.GetInstance(XactApplication.Instance).SendBroadcast(intent);
        }

        /// <summary>
        /// The built queue's messages (181's) name the project by its GUID; the list row gives the full estimate key.
        /// A project not in the list gets a key of its GUID alone (keys compare and name their flags by instance and
        /// project ID).
        /// </summary>
        private static EstimateKeyPlus KeyForGuid(string projectGuid)
        {
            var project = ModelManager.LocalProjectListModel.GetProjectForGUID(projectGuid) as EstimateProjectListDisplayItem;
            // When the GUID is not in the list, the key holds only the current instance and the
            // GUID, with empty profile and project codes.
            return project != null ? project.ToKeyPlus() : new EstimateKeyPlus(GlobalXm8StateWrapper.Xm8State.Instance, string.Empty, string.Empty, projectGuid);
        }

        private static void FlattenEstimateInQueueProgressMessage(Intent intent, EstimateInQueueProgressMessage message)
        {
            intent.PutExtra(ProgressKey, message.Content);
            intent.SetEstimateKey(KeyForGuid(message.ProjectGuid));
        }

        #endregion

        #region Local handlers

        void HandleLocalProjectStarted(ProjectStartedMessage message)
        {
            var estimate = ModelManager.LocalProjectListModel.GetProject(message.Content) as EstimateProjectListDisplayItem;
            var estKey = estimate.ToKeyPlus();
            // This registers the upload in progress and sets the processing flag. It then resets
            // CurrentUploadFailed so that failure tracking starts fresh for this run.
            ProjectsInProgress.Add(SelectedListTypeIndex.LocalList, estKey, ProjectsInProgress.ProjectActionTypeEnum.UploadEstimate);
            ProjectProperties.SetIsLocalProcessing(estKey, true);
            estimate.CurrentUploadFailed = false;
        }

        void HandleLocalProjectEnded(ProjectEndedMessage message)
        {
            var estimate = ModelManager.LocalProjectListModel.GetProject(message.Content) as EstimateProjectListDisplayItem;
            var estKey = estimate.ToKeyPlus();
            ProjectsInProgress.Remove(SelectedListTypeIndex.LocalList, estKey, ProjectsInProgress.ProjectActionTypeEnum.UploadEstimate);
            ProjectProperties.SetIsLocalProcessing(estKey, false);

            // Example: a run that hits an HTTP 500 has CurrentUploadFailed set true in the error
            // handler, so LastUploadFailed becomes true here; a clean run leaves it false.
            estimate.LastUploadFailed = estimate.CurrentUploadFailed;
        }

        void HandleLocalSucceededProcessingEstimate(SucceededProcessingEstimateMessage message)
        {
            var estKey = KeyForGuid(message.ProjectGuid);
            ProjectProperties.SetIsLocalProcessing(estKey, false);

            // Remove is repeated until IsInProgress reports false, so every upload entry for this
            // key is cleared, not just one.
            while (ProjectsInProgress.IsInProgress(SelectedListTypeIndex.LocalList, estKey, ProjectsInProgress.ProjectActionTypeEnum.UploadEstimate))
            {
                ProjectsInProgress.Remove(SelectedListTypeIndex.LocalList, estKey, ProjectsInProgress.ProjectActionTypeEnum.UploadEstimate);
            }
        }

        void HandleQueueTaskProcessed(SucceededProcessingQueueItemMessage<IEstimateQueueTask> message)
        {
            // Every processed task type reaches UpdateLastTimeSynced (the built queue has no reject or
            // re-open task).
            UpdateLastTimeSynced(KeyForGuid(message.ProjectGuid));
        }

        bool HandleLocalErrorProcessingQueueItem(ErrorProcessingQueueItemMessage<IEstimateQueueTask> message)
        {
            // The message Id is used as the project GUID for the list lookup.
            var estimate = ModelManager.LocalProjectListModel.GetProjectForGUID(message.Id) as EstimateProjectListDisplayItem;
            var estKey = estimate.ToKeyPlus();

            ProjectProperties.SetIsLocalProcessing(estKey, false);

            var exception = message.ProcessException;
            if (exception == null)
            {
                // With no exception, only the in-progress entry is dropped. The method still
                // returns true, but SendErrorProcessingQueueIntent then sends nothing for a null
                // exception.
                ProjectsInProgress.Remove(SelectedListTypeIndex.LocalList, estKey, ProjectsInProgress.ProjectActionTypeEnum.UploadEstimate);
            }
            else
            {
                // A status exception refreshes just this row and returns false, so no error
                // broadcast follows and the in-progress entry stays.
                var projectStatusException = exception as ProjectStatusException;
                if (projectStatusException != null)
                {
                    ModelManager.LocalProjectListModel.RefreshListItem(estimate.ProfileCode, estimate.ProjectCode);
                    return false;
                }

                var networkTaskException = exception as NetworkTaskException;
                // An HTTP 500 marks the current upload as failed and refreshes only this row.
                // Every other exception refreshes the whole list instead.
                if (networkTaskException != null && networkTaskException.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    var localModel = ModelManager.LocalProjectListModel;
                    estimate.CurrentUploadFailed = true;
                    localModel.RefreshListItem(estimate.ProfileCode, estimate.ProjectCode);
                }
                else
                {
                    var syncQueueTaskException = exception as SyncQueueTaskException;
                    // After too many failures, the item is removed from the estimate queue manager
                    // by its Id.
                    if (syncQueueTaskException != null && syncQueueTaskException.Error == SyncQueueTaskException.ErrorType.TooManyFailures)
                    {
                        IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>().Remove(message.Id);
                    }

                    ModelManager.LocalProjectListModel.RefreshList();
                }
            }

            // Return it was handled successfully.
            return true;
        }

        void HandleLocalProjectError(ProjectErrorMessage message)
        {
            // The project is looked up by the message's EstKey, and its plain ToKey is used for
            // the processing flag.
            var project = ModelManager.LocalProjectListModel.GetProject(message.EstKey) as EstimateProjectListDisplayItem;
            var estKey = project.ToKey();
            var exception = message.ProcessException;

            ProjectProperties.SetIsLocalProcessing(estKey, false);

            var projectStatusException = exception as ProjectStatusException;
            if (projectStatusException != null)
            {
                ModelManager.LocalProjectListModel.RefreshListItem(project.ProfileCode, project.ProjectCode);
            }
        }
        #endregion

        #region SendIntent

        /// <summary>
        /// Broadcasts only for a network error or for a sync queue error.
        /// Any other exception, or none at all, sends nothing.
        /// </summary>
        private void SendErrorProcessingQueueIntent(ErrorProcessingQueueItemMessage<IEstimateQueueTask> message)
        {           
            var exception = message.ProcessException;
            Intent intent = null;
            var networkTaskException = exception as NetworkTaskException;
            if (networkTaskException != null)
            {
                // NotAuthorized maps to ProjectAuthError with no message extra. Other network
                // errors use the exception text, or the error type's stock text when that is
                // empty.
                if (networkTaskException.Error == NetworkTaskException.ErrorType.NotAuthorized)
                {
                    intent = new Intent(ProjectAuthError);
                }
                else
                {
                    var errorMessage = exception.Message;
                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = NetworkTaskException.GetMessageForNetworkError(networkTaskException.Error);
                    }

                    intent = new Intent(ProjectMessageError);
                    intent.PutExtra(ErrorMessageKey, errorMessage);
                }

            }
            else if (exception is SyncQueueTaskException)
            {
	            var syncException = exception as SyncQueueTaskException;
	            // The built enum has no GeneralError (the one error the other version passed over).
	            intent = new Intent(ProjectMessageError);
	            intent.PutExtra(ErrorMessageKey, syncException.Message);
            }

            if (intent == null)
            {
                return;
            }

            // The key is rebuilt from the message Id through KeyForGuid, so a project missing from
            // the list gets a GUID-only key.
            intent.SetEstimateKey(KeyForGuid(message.Id));
            LocalBroadcastManager.GetInstance(XactApplication.Instance).SendBroadcast(intent);
        }

        private void SendProjectErrorIntent(Exception exception, EstimateKeyPlus estKey)
        {
	        if (exception is ProjectStatusBrokenException)
	        {
		        //error attempting to bring the project up-to-date
		        //should be no reason to display anything
		        return;
	        }
	        
            var networkTaskException = exception as NetworkTaskException;
            // Only network exceptions reach a broadcast here; any other exception, or null, sends
            // nothing.
            if (networkTaskException != null)
            {
                Intent intent;
                if (networkTaskException.Error == NetworkTaskException.ErrorType.NotAuthorized)
                {
                    intent = new Intent(ProjectAuthError);
                }
                else
                {
                    var errorMessage = exception.Message;

                    if (string.IsNullOrEmpty(errorMessage))
                    {
                        errorMessage = NetworkTaskException.GetMessageForNetworkError(networkTaskException.Error);
                    }

                    intent = new Intent(ProjectMessageError);
                    intent.PutExtra(ErrorMessageKey, errorMessage);
                }

                intent.SetEstimateKey(estKey);
                LocalBroadcastManager.GetInstance(XactApplication.Instance).SendBroadcast(intent);
            }
        }

        #endregion

        private void HandleProjectUpdatedWithNewCode(ProjectUpdatedWithNewCodeMessage message)
        {
            // The save handler receives two callbacks: the list fragment's queued-image update,
            // and DeleteEstimate, which removes a row by key and does nothing if the row is not
            // found.
            var saveAsHandler = new SaveAsNewModel
            {
                UpdateQueuedImagesHandler = LocalProjectListFragment.UpdateQueuedImagesIfNeeded,
                DeleteEstimateHandler = DeleteEstimate,
            };

            saveAsHandler.UpdateNewProject(OriginalKey(message), message.NewEstimateData, message.InstanceId);
        }

        /// <summary>
        /// The built message (145's) names the project by its original code and profile.
        /// </summary>
        private static EstimateKeyPlus OriginalKey(ProjectUpdatedWithNewCodeMessage message)
        {
            // A null InstanceId falls back to the current state's instance, and the GUID slot is
            // null, so the key is identified by instance, profile code and project code.
            return new EstimateKeyPlus(message.InstanceId ?? GlobalXm8StateWrapper.Xm8State.Instance, message.OriginalProfileCode, message.OriginalProjectCode, null);
        }

        public static void DeleteEstimate(EstimatePrimaryKey estKey)
        {
            var localModel = ModelManager.LocalProjectListModel;
            // GetIndexOfProject returns -1 when the key is absent, and the guard stops
            // DeleteItemFromDB from being given that index.
            var location = localModel.GetIndexOfProject(estKey);

            if (location == -1)
            {
                return;
            }

            localModel.DeleteItemFromDB(location);
        }

        private void UpdateLastTimeSynced(EstimatePrimaryKey estKey)
        {
            // The semaphore guards only the read of the Estimate table reference from the shared
            // state; the Get and UpdateRec calls run after Release.
            LocalProjectListModel.Xm8StateSemaphore.Wait();
            var tableEstimate = GlobalXm8StateWrapper.Xm8State.Xm8Tables.Estimate;
            LocalProjectListModel.Xm8StateSemaphore.Release();

            EstimateRecord estimate;
            // Only a record that is found gets LastTimeSynced set to a new XWDateTime built with
            // true and is written back; a missing record is left alone.
            if (tableEstimate.Get(estKey, out estimate))
            {
                estimate.LastTimeSynced = new XWDateTime(true);
                tableEstimate.UpdateRec(estKey, estimate);
            }
        }

        #region Dispose

        public void Dispose()
        {
            // Disposing each token ends its subscription, so no handler in this class runs for
            // later messages.
            _startedProcessingEstimateToken.Dispose();
            _endedProcessingEstimateToken.Dispose();
            _estimateProgressToken.Dispose();
            _queueItemStartedToken.Dispose();
            _queueItemProcessedToken.Dispose();
            _succeededProcessingEstimateToken.Dispose();
            _errorProcessingEstimateToken.Dispose();
            _projectErrorToken.Dispose();
            _projectUpdatedToken.Dispose();
        }

        #endregion
    }
}
