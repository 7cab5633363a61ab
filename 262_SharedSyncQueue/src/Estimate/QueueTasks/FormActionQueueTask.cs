/*
 * Runs one queued form action against the forms service for an estimate and announces the result.
 * Process first fills in missing attachment bytes for add-attachment actions, reading the file
 * from the estimate's photos folder or downloading it by AlternateStorageId. It then hands the
 * action to FormActionServiceCaller, which handles the bearer tokens. Every value Process returns
 * is Complete, including when there is no action, no bytes or no token; only a rejected action
 * leaves through NetworkTaskException. On success, or on a tolerated 409 for form creation, the
 * response is published on the message hub together with the project ID.
 */
using System;
using System.Threading.Tasks;
using VALDANOR.Forms.Busi.FormActions;
using Newtonsoft.Json;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.Networking.Bridge;
using Shared.Res;
using Shared.SyncQueue.Estimate.QueueTasks.Payloads;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Shared.Serializer;
using VALDANOR.Forms.FormActionConsumer;
using FormActionResponse = VALDANOR.Forms.FormActionConsumer.FormActionResponse;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Shared.SyncQueue.Interfaces.Shared;
using TinyMessenger;
using Ixrerio.Data.Forms;
using System.IO.Abstractions;
using System.IO;
using Shared.Project;
using Jalterel.Core.Project;
using Core.Data;


namespace Shared.SyncQueue.Estimate.QueueTasks
{
    public class FormActionQueueTask : IEstimateQueueTask, IEstimateFormActionTaskData, IPayloadContainer<FormActionQueueTaskPayload>, IPayloadSerializer
    {
        #region Constructors

        /// <summary>
        /// Supplies the live instance and user values that the owner properties below read.
        /// </summary>
        private readonly Xm8Operations.IXm8EstimateOperations _xm8Operations;
        private readonly FormActionServiceCaller _formActionServiceCaller;
        private readonly ITinyMessengerHub _messageHub;
        private readonly INetworkErrorBridge<IAttachmentApi> _xssBridge;
        private readonly IFileSystem _fileSystem;

        public FormActionQueueTask(Xm8Operations.IXm8EstimateOperations xm8Operations, INetworkErrorBridge<IAttachmentApi> xssBridge, IFileSystem fileSystem)
        {
            _xm8Operations = xm8Operations;
            // The service caller and the message hub come from the container rather than the
            // constructor, so they must be registered before any task is built.
            _formActionServiceCaller = IoCContainer.Instance.Resolve<FormActionServiceCaller>();
            _messageHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            _xssBridge = xssBridge;
            _fileSystem = fileSystem;
        }

        #endregion

        #region IEstimateQueueTask

        public EstimateQueueTaskType Type => EstimateQueueTaskType.FormAction;
        public EstimateKeyPlus EstKey { get; set; }

        public bool BypassWifiOnly { get; set; }

        #endregion

        #region IQueueTaskOwner Properties

        /// <summary>
        /// These owner values are read from Xm8State on every access rather than captured when the
        /// task is constructed.
        /// </summary>
        public int InstanceId => _xm8Operations.Xm8State.Instance;
        public string UserCode => _xm8Operations.Xm8State.UserCode;
        public long UserXid => _xm8Operations.Xm8State.UserXid;

        #endregion

        #region IEstimateFormActionTaskData

        /// <summary>
        /// Payload must be set, directly or through DeserializePayload, before FormAction, Equals
        /// or Process are used, because each of them dereferences it.
        /// </summary>
        public FormActionQueueTaskPayload Payload { get; set; }

        public APIFormAction FormAction => Payload.FormAction;

        public string AttachmentGUID { get; set; }
        public AttachmentTypeEnum AttachmentType { get; set; }
        public DateTime ActionCreateOn => FormAction.CreatedOn;

        #endregion

        #region IEquatable

        /// <summary>
        /// Two tasks match when the other one also carries form action data with the same ActionId;
        /// any other kind of task never matches.
        /// </summary>
        public bool Equals(IEstimateQueueTaskData other)
        {
            if (other is IEstimateFormActionTaskData real)
            {
                return FormAction.ActionId == real.FormAction.ActionId;
            }

            return false;
        }

        #endregion

        #region Processing

        public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
        {
            // A payload without an action is reported as Complete, so it leaves the queue with
            // nothing sent and nothing logged.
            if (FormAction == null)
            {
                var noFormActionResult = new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.Complete
                };

                return noFormActionResult;
            }

            // Bytes are fetched only when the action does not already carry them.
            if (FormAction is AddAttachmentAPIFormAction addAttachmentAction && addAttachmentAction.Attachment == null)
            {
                var fileBytes = await GetImageFileBytes(addAttachmentAction);
                if (fileBytes == null)
                {
                    LogFileByteError(addAttachmentAction);
                    var invalidFileBytesResult = new EstimateQueueTaskResult
                    {
                        Type = EstimateQueueBridgeResult.Complete
                    };

                    return invalidFileBytesResult;
                }

                // This writes into the payload's own action object, so running this same instance
                // again skips the file lookup and the download.
                addAttachmentAction.Attachment = fileBytes;
            }

            // A null response means the cached bearer token for the form was empty, and no request
            // was sent.
            var response = await ExecuteFormAction(FormAction);
            if (response == null)
            {
                LogEmptyBearerTokenError();
                var errorResult = new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.Complete
                };

                return errorResult;
            }

            if (!response.Success)
            {
                // A failure is tolerated only for a CreateFormAPIFormAction that returns 409. For
                // example, CreateForm with 409 gives trueConflict false, and the response is still
                // published as Complete; an attachment action with 500 gives true and throws.
                var trueConflict = !(FormAction is CreateFormAPIFormAction) || response.StatusCode != 409;
                if (trueConflict)
                {
                    LogActionError(response);
                    throw new NetworkTaskException(NetworkTaskException.ErrorType.Complete, RS.FORM_ACTION_COULD_NOT_COMPLETE_POOR_CONNECTION);
                }
            }

            // The task itself is the sender, so subscribers can read the action and the attachment
            // fields back from it.
            _messageHub.PublishAsync(new FormActionResponseMessage(this, response, EstKey.ProjectID));
            var result = new EstimateQueueTaskResult
            {
                Type = EstimateQueueBridgeResult.Complete
            };

            return result;
        }

        /// <summary>
        /// Returns null when both names are empty or the photos folder is unknown. The path is
        /// built from AlternateStorageId, or from FullFilename when that id is empty, so an action
        /// with only FullFilename still yields a folder-based path.
        /// </summary>
        private string GetImageFilePath(AddAttachmentAPIFormAction addAttachment)
        {
            if (string.IsNullOrEmpty(addAttachment.FullFilename) && string.IsNullOrEmpty(addAttachment.AlternateStorageId))
            {
                return null;
            }

            if (!GetXssFolderPath(out var xssProjectFolder))
            {
                return null;
            }

            var fileName = string.IsNullOrEmpty(addAttachment.AlternateStorageId) ? addAttachment.FullFilename : addAttachment.AlternateStorageId;
            var absoluteFilename = Path.Combine(xssProjectFolder, fileName);
            return absoluteFilename;
        }

        /// <summary>
        /// The local file is tried first. A download happens only when AlternateStorageId is set,
        /// so an action that has only FullFilename and no file on disk yields null.
        /// </summary>
        private async Task<byte[]> GetImageFileBytes(AddAttachmentAPIFormAction addAttachmentAction)
        {
            var absolutePath = GetImageFilePath(addAttachmentAction);

            if (_fileSystem.File.Exists(absolutePath))
            {
                return _fileSystem.File.ReadAllBytes(absolutePath);
            }

            if (!string.IsNullOrEmpty(addAttachmentAction.AlternateStorageId))
            {
                var result = await _xssBridge.Execute(api =>
                    api.DownloadAttachment(EstKey.ProjectID, addAttachmentAction.AlternateStorageId));
                if (result.AttachmentBytes == null)
                {
                    return null;
                }

                return result.AttachmentBytes;
            }

            return null;
        }

        public async Task<FormActionResponse> ExecuteFormAction(APIFormAction action)
        {
            // EstKey.ProjectID must be a GUID string; Guid.Parse throws FormatException otherwise.
            var response = await _formActionServiceCaller.HandleAction(action, Guid.Parse(EstKey.ProjectID));
            return response;
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Together with DeserializePayload, this lets the queue store the task as JSON and rebuild
        /// Payload later.
        /// </summary>
        public string SerializePayload()
        {
            return PayloadJsonSerializer.Instance.Serialize(Payload);
        }

        public void DeserializePayload(string str)
        {
            Payload = PayloadJsonSerializer.Instance.Deserialize<FormActionQueueTaskPayload>(str);
        }
        #endregion

        #region File Helpers
        /// <summary>
        /// Reports false when the estimate has no photos path, which makes GetImageFilePath return
        /// null.
        /// </summary>
        private bool GetXssFolderPath(out string xssPath)
        {
            xssPath = ProjectModel.GetFullPhotosPath(EstKey);
            return xssPath != null;
        }

        #endregion
        #region Logging Helpers

        /// <summary>
        /// Used when the service caller returned null because the token it fetched for the form was
        /// empty.
        /// </summary>
        private void LogEmptyBearerTokenError()
        {
            var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
            logger.Log(MessageLevel.Error, MessageSensitivity.None,
                $"Attempt to get Bearer Token to perform the form action for {FormAction.ActionType} failed. An empty string was returned."
                + $"EstimateKey: {EstKey.ToKey()}; " + $"Form Id: {FormAction.FormId}; ");
        }

        private void LogActionError(FormActionResponse response)
        {
            var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
            logger.Log(MessageLevel.Error, MessageSensitivity.None, $"Attempt to execute the form action for {FormAction.ActionType} failed. "
                                                                    + $"EstimateKey: {EstKey.ToKey()}; "
                                                                    + $"Form Id: {FormAction.FormId}; "
                                                                    + $"Status Code of Response from Forms Service: {response.StatusCode}; "
                                                                    + $"Error Message from Forms Service: {response.ErrorMessage}");
        }

        /// <summary>
        /// Logged just before Process returns Complete for an attachment whose bytes could not be
        /// found, so the action is dropped.
        /// </summary>
        private void LogFileByteError(AddAttachmentAPIFormAction action)
        {
            var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
            logger.Log(MessageLevel.Error, MessageSensitivity.None,
                "Attempt to get file bytes for AddAttachmentAPIFormAction failed."
                + "This has been removed from the queue as it cannot be processed."
                + $"EstimateKey: {EstKey.ToKey()}; "
                + $"Form Id: {action.FormId}; "
                + $"AttachmentId in Form: {action.AttachmentId}");
        }

        #endregion
    }
}
