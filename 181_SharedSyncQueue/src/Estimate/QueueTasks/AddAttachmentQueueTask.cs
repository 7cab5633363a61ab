/*
 * Uploads one locally stored image or sound attachment for a project as a queued sync task.
 * Process validates the GUIDs and the progress reporter, builds the file path from ItemURI, reads
 * the whole file into memory, looks up the profile and project codes, and sends the bytes to the
 * attachment API through the network error bridge. A read failure does not throw: it is logged and
 * reported as a DeleteAttachmentTask result, and a CryptographicException also removes the file
 * from disk. An upload that returns false throws, while a true result yields Success.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Core.Data;
using Shared.Logging;
using Shared.Managers;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;
using Shared.Project;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Ixrerio;
using Xm8Operations;
using Shared.IoC;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
    //Add Attachment
    public class AddAttachmentQueueTask : IEstimateQueueTask, IEstimateQueueTaskAttachmentData
    {
        private readonly IXm8EstimateOperations _xm8Operations;
        private readonly IFileSystem _fileSystem;
        /// <summary>
        /// Wraps attachment API calls; Execute runs UploadAttachment and passes the progress
        /// reporter along.
        /// </summary>
        private readonly INetworkErrorBridge<IAttachmentApi> _bridge;

        public string ProjectGUID { get; set; }
        public string AttachmentGUID { get; set; }
        public AttachmentTypeEnum AttachmentType { get; set; }
        public bool BypassWifiOnly { get; set; }

        /// <summary>
        /// Path of the file to upload. Images use the project's photo folder, sounds use its
        /// voice-notes folder, and AttachmentGUID is the file name in either case. For any other
        /// AttachmentType the folder part is empty, so Path.Combine returns just AttachmentGUID.
        /// </summary>
        public string ItemURI
        {
            get
            {
                var preference = FactoryManager.PreferenceFactory.Create();

                var uri = "";
                if (AttachmentType == AttachmentTypeEnum.Image)
                {
                    uri = ProjectModel.GetFullPhotosPath(ProjectGUID);
                }
                else if (AttachmentType == AttachmentTypeEnum.Sound)
                {
                    uri = ProjectModel.GetFullVoiceNotesPath(ProjectGUID);
                }

                return Path.Combine(uri, AttachmentGUID);
            }
        }

        public int InstanceId { get; set; }
        public string UserCode { get; set; }
        public long UserXid { get; set; }

        public EstimateQueueTaskType Type { get; } = EstimateQueueTaskType.AddAttachmentQueueTask;

        public AddAttachmentQueueTask(
            IXm8EstimateOperations xm8Operations,
            IFileSystem fileSystem,
            INetworkErrorBridge<IAttachmentApi> bridge)
        {
            _xm8Operations = xm8Operations;
            _fileSystem = fileSystem;
            _bridge = bridge;
        }

        public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
        {
            ValidateRequiredData();
            ValidateProgress(progress);

            // When the file is absent, this throws SyncQueueTaskException with
            // AttachmentURINotFound before any read. A missing file therefore surfaces as an
            // exception, not as a DeleteAttachmentTask result.
            ValidateFileExists(ItemURI);
            byte[] attachmentBytes;
            try
            {
                // The whole attachment is held in memory as one array and handed to the upload in
                // a single call.
                attachmentBytes = _fileSystem.File.ReadAllBytes(ItemURI);
            }
            catch (CryptographicException e)
            {
                LogError(e);
                // Only a CryptographicException deletes the file before returning. The general
                // catch below returns the same result but leaves the file in place.
                DeleteBrokenFile();
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.DeleteAttachmentTask,
                    InnerException = e
                };
            }
            catch (Exception e)
            {
                LogError(e);
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.DeleteAttachmentTask,
                    InnerException = e
                };
            }

            string profileCode;
            string projectCode;

            // The codes are looked up only after the read succeeds, so a failed read never reaches
            // the estimate operations.
            _xm8Operations.GetProfileAndProjectCodes(ProjectGUID, out profileCode, out projectCode);

            var result = await _bridge.Execute(api => api.UploadAttachment(ProjectGUID, AttachmentGUID, profileCode,
                AttachmentType, attachmentBytes, InstanceId), progress);
            
            // A false result from the bridge becomes a NetworkTaskException of type Unknown
            // instead of a result value.
            if (!result)
            {
                throw new NetworkTaskException(NetworkTaskException.ErrorType.Unknown,
                    "An unhandled error occured while uploading an attachment.");
            }

            return new EstimateQueueTaskResult
            {
                Type = EstimateQueueBridgeResult.Success
            };
        }

        /// <summary>
        /// Logs the project and attachment GUIDs as an anonymous warning, then logs the exception
        /// itself. The logger is resolved from the container on each call.
        /// </summary>
        private void LogError(Exception e)
        {
            var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
            logger.Log(MessageLevel.Warning, MessageSensitivity.Anonymous,
                $"Attempted to process an attachment project id: {ProjectGUID} attachment id: {AttachmentGUID}");
            logger.LogException(e);
        }

        /// <summary>
        /// A failure to delete is logged and swallowed, so the caller still returns its
        /// DeleteAttachmentTask result.
        /// </summary>
        private void DeleteBrokenFile()
        {
            try
            {
                _fileSystem.File.Delete(ItemURI);
            }
            catch (Exception e)
            {
                var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                logger.Log(MessageLevel.Warning, MessageSensitivity.Anonymous, "Failed to delete file");
                logger.LogException(e);
            }
        }

        /// <summary>
        /// Two tasks match when the other one carries attachment data with the same AttachmentGUID
        /// and has the same Type. A task without attachment data never matches.
        /// </summary>
        public bool Equals(IEstimateQueueTaskData other)
        {
            var otherAsAttachmentData = other as IEstimateQueueTaskAttachmentData;

            return otherAsAttachmentData != null && otherAsAttachmentData.AttachmentGUID == AttachmentGUID &&
                   Type == other.Type;
        }

        /// <summary>
        /// Whitespace-only GUIDs are rejected like null or empty ones, and AttachmentGUID is
        /// checked first.
        /// </summary>
        private void ValidateRequiredData()
        {
            if (string.IsNullOrWhiteSpace(AttachmentGUID))
            {
                throw new InvalidOperationException("AttachmentGUID cannot be null or empty.");
            }

            if (string.IsNullOrWhiteSpace(ProjectGUID))
            {
                throw new InvalidOperationException("ProjectGUID cannot be null or empty.");
            }
        }

        private static void ValidateProgress(IProgress<float> progress)
        {
            if (progress == null)
            {
                throw new InvalidOperationException("Progress cannot be null.");
            }
        }

        private void ValidateFileExists(string uri)
        {
            if (!_fileSystem.File.Exists(uri))
            {
                var errorString = string.Format("{0} does not exist on the file system!", uri);
                throw new SyncQueueTaskException(SyncQueueTaskException.ErrorType.AttachmentURINotFound, errorString);
            }
        }
    }
}
