/*
 * Uploads one locally stored estimate attachment to S3 as a sync-queue task. Process checks the
 * required GUIDs, the progress argument and that the local file exists, then uploads it under a
 * key built from application, project and attachment IDs and reports success. The local path comes
 * from the preferences data directory, the project GUID, a Videos or Attachments folder, and the
 * attachment GUID. Equality by attachment GUID and task type lets the queue merge duplicate
 * uploads.
 */
using System;
using System.IO.Abstractions;
using System.Threading.Tasks;
using Core.Data;
using Shared.Interfaces;
using Shared.Managers;
using Shared.Networking.S3;
using Shared.SyncQueue.Estimate;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
    public class AddAttachmentAWSQueueTask : IEstimateQueueTask, IEstimateQueueTaskAttachmentData
    {
        private readonly IFileSystem _fileSystem;
        private readonly IS3Client _s3Client;
        public EstimateQueueTaskType Type { get; } = EstimateQueueTaskType.AddAttachmentAWSQueueTask;
        public string ProjectGUID { get; set; }
        public string AttachmentGUID { get; set; }
        public AttachmentTypeEnum AttachmentType { get; set; }
        public int InstanceId { get; set; }
        public string ApplicationID { get; set; }
        public bool BypassWifiOnly { get; set; }
        public string UserCode { get; set; }
        public long UserXid { get; set; }
        /// <summary>
        /// Rebuilt on every read, so preferences are fetched again each time. Example: DataDir
        /// "/data", project "P1", a video, attachment "A1" gives "/data/P1/Videos/A1".
        /// </summary>
        private string ItemURI
        {
            get
            {
                IPreferences prefs = FactoryManager.PreferenceFactory.Create();
                string photoDir = prefs.DataDir;
                string pathType = AttachmentType == AttachmentTypeEnum.Video 
                    ? "Videos"
                    : "Attachments";
                string propertyPhotoDir = System.IO.Path.Combine(photoDir, ProjectGUID, pathType);

                return System.IO.Path.Combine(propertyPhotoDir, AttachmentGUID);
            }
        }

        public AddAttachmentAWSQueueTask(IFileSystem fileSystem, IS3Client s3Client)
        {
            _fileSystem = fileSystem;
            _s3Client = s3Client;
        }

        public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
        {

            // The IDs are checked before ItemURI is read, so a missing GUID fails with a clear
            // message instead of inside path building.
            ValidateRequiredData();
            ValidateProgress(progress);
            ValidateFileExists(ItemURI);

            var attachmentKey = new S3AttachmentKey(ApplicationID, ProjectGUID, AttachmentGUID);

            // Exceptions from the upload propagate to the caller; only a completed upload produces
            // a result.
            await _s3Client.UploadFileAsync(attachmentKey, ItemURI, InstanceId, null);

            var result = new EstimateQueueTaskResult
            {
                Type = EstimateQueueBridgeResult.Success
            };

            return result;
        }

        public bool Equals(IEstimateQueueTaskData other)
        {
            // The other task must also carry attachment data; ProjectGUID is not compared, so the
            // same attachment GUID under two projects counts as equal.
            if(!(other is IEstimateQueueTaskAttachmentData ad)) return false;

            // Ordinal, case-sensitive comparison; a photo task with the same GUID differs by Type
            // and so is not equal.
            if (AttachmentGUID != ad.AttachmentGUID || Type != other.Type) return false;

            return true;
        }

        private void ValidateRequiredData()
        {
            // Whitespace-only values are rejected as well as null or empty ones.
            if (string.IsNullOrWhiteSpace(AttachmentGUID))
                throw new InvalidOperationException("AttachmentGUID cannot be null or empty.");

            if (string.IsNullOrWhiteSpace(ProjectGUID))
                throw new InvalidOperationException("ProjectGUID cannot be null or empty.");
        }

        private static void ValidateProgress(IProgress<float> progress)
        {
            if (progress is null)
                throw new InvalidOperationException("Progress cannot be null.");
        }

        private void ValidateFileExists(string uri)
        {
            if (!_fileSystem.File.Exists(uri))
            {
                string errorMessage = $"{uri} does not exist on the file system!";
                // A missing file raises SyncQueueTaskException with AttachmentURINotFound rather
                // than InvalidOperationException, so callers can tell it apart from bad input.
                throw new SyncQueueTaskException(SyncQueueTaskException.ErrorType.AttachmentURINotFound, errorMessage);
            }
        }
    }
}
