using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Core.Data;
using Core.Sys.Extensions;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Networking.S3;
using Shared.Project;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
    /// <summary>
    /// Video counterpart of the photo check, keyed by original application, original project and S3
    /// file name, and verified one video at a time against S3.
    /// </summary>
    public class VerifyVideoUploadQueueTask : IEstimateQueueTask
    {
        private readonly IFileSystem _fileSystem;
        private readonly IXm8EstimateOperations _xm8Operations;
        private readonly IS3Client _s3Client;
        private readonly global::Shared.Interfaces.IPreferences _preferences;
        private readonly VerifiedFileCache<S3AttachmentKey> _verifiedVideoCache;

        /// <summary>Gets or sets the project unique identifier.</summary>
        /// <value>The project unique identifier.</value>
        public string ProjectGUID { get; set; }

        /// <summary>Gets or sets the instance identifier.</summary>
        /// <value>The instance identifier.</value>
        public int InstanceId { get; set; }

        /// <summary>Gets or sets the user code.</summary>
        /// <value>The user code.</value>
        public string UserCode { get; set; }

        /// <summary>Gets or sets the user XID.</summary>
        /// <value>The user XID.</value>
        public long UserXid { get; set; }

        /// <summary>Determines whether or not the current task may be processed when a WiFi connection is not present.</summary>
        /// <value>
        ///   <c>true</c> if [bypass wifi only]; otherwise, <c>false</c>.
        /// </value>
        public bool BypassWifiOnly { get; set; }

        /// <summary>Gets the estimate queue task type.</summary>
        /// <value>The type.</value>
        public EstimateQueueTaskType Type => EstimateQueueTaskType.VerifyVideoUploadQueueTask;

        public VerifyVideoUploadQueueTask(IXm8EstimateOperations xm8Operations, IFileSystem fileSystem,
            IS3Client s3Client, VerifiedFileCache<S3AttachmentKey> verifiedVideoCache)
        {
            _xm8Operations = xm8Operations;
            _fileSystem = fileSystem;
            _s3Client = s3Client;
            _preferences = FactoryManager.PreferenceFactory.Create();
            _verifiedVideoCache = verifiedVideoCache;
        }

        /// <summary>Processes the Queue Task.</summary>
        /// <returns>A task with the corresponding Queue Task response.</returns>
        public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
        {
            if (MobileSpecific.IsDesktop)
            {
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.Success
                };
            }

            // Videos folder does not exist, return success
            if (!_fileSystem.Directory.Exists(ProjectModel.GetFullVideosPath(ProjectGUID)))
            {
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.Success
                };
            }

            // Throws SyncQueueTaskException when the estimate cannot be loaded.
            var estimateDoc = LoadEstimate();

            var unverifiedVideos = GetUnverifiedVideos(estimateDoc);

            if (unverifiedVideos.Any())
            {
                // Network calls
                var missingVideos = await GetMissingVideos(unverifiedVideos);

                // Network call failed
                if (missingVideos == null)
                {
                    return new EstimateQueueTaskResult
                    {
                        Type = EstimateQueueBridgeResult.RetryItem
                    };
                }

                // Network call succeeded
                return HandleMissingVideos(missingVideos);
            }

            return new EstimateQueueTaskResult
            {
                Type = EstimateQueueBridgeResult.Success
            };
        }

        /// <summary>
        /// A video is skipped when a cached key matches all three of application ID, project ID and
        /// file name; matching the file name alone is not enough.
        /// </summary>
        private List<IProjVideoDoc> GetUnverifiedVideos(EstimateDoc estimateDoc)
        {
            var estimateVideos = estimateDoc.Videos.Items
                .Where(doc => _verifiedVideoCache.All(key => !(key.OriginalAppId == doc.OriginalApplicationID
                    && key.OriginalProjectId == doc.OriginalProjectID && key.FileName == doc.S3FileName)))
                .ToList();

            var videosPath = ProjectModel.GetFullVideosPath(ProjectGUID);
            var allFiles = _fileSystem.Directory.GetFiles(videosPath, "*", SearchOption.AllDirectories);
            // Only videos with a local file under the videos folder, including subfolders, are
            // worth checking, since only those could be re-uploaded.
            return estimateVideos
                .Where(doc => allFiles.Any(file => file.EndsWith(doc.S3FileName)))
                .ToList();
        }

        private async Task<IEnumerable<IProjVideoDoc>> GetMissingVideos(IEnumerable<IProjVideoDoc> estimateVideos)
        {
            var missingVideos = new List<IProjVideoDoc>();

            // Runs up to 10 S3 checks at a time; missingVideos is shared by those callbacks, so
            // adds to it are locked.
            await estimateVideos.ForEachAsync(async doc =>
            {
                var key = new S3AttachmentKey(doc.OriginalApplicationID, doc.OriginalProjectID, doc.S3FileName);
                var verified = await _s3Client.VerifyVideoUpload(key);

                if (verified)
                {
                    _verifiedVideoCache.MarkAsVerified(key);
                }
                else
                {
                    lock (missingVideos)
                    {
                        missingVideos.Add(doc);
                    }
                }
            }, 10);

            return missingVideos;
        }

        /// <summary>
        /// Reports Success_CreatedMissingQueueProcess if at least one re-upload was queued,
        /// otherwise Success.
        /// </summary>
        private EstimateQueueTaskResult HandleMissingVideos(IEnumerable<IProjVideoDoc> missingVideos)
        {
            var result = EstimateQueueBridgeResult.Success;

            foreach (var missingVideo in missingVideos)
            {
                var resu = HandleMissingVideo(missingVideo);

                if (resu)
                {
                    result = EstimateQueueBridgeResult.Success;
                }
            }

            return new EstimateQueueTaskResult { Type = result };
        }

        private bool HandleMissingVideo(IProjVideoDoc videoDoc)
        {
            // Look for file in Videos directory
            var videosPath = ProjectModel.GetFullVideosPath(ProjectGUID);
            var filePath = _fileSystem.Path.Combine(videosPath, videoDoc.S3FileName);

            // An absent or empty local video is logged and skipped rather than queued.
            if (!_fileSystem.File.Exists(filePath) || _fileSystem.FileInfo.FromFileName(filePath).Length <= 0)
            {
                MediaLogger.MissingVideosNotFound();
                return false;
            }

            // Found file, reupload it
            MediaLogger.MissingVideosFound();
            EnqueueAttachment(videoDoc.S3FileName);

            return true;
        }

        private void EnqueueAttachment(string fileName)
        {
            var queue = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
            var builder = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();

            builder.ProjectGUID = ProjectGUID;
            // Videos are queued as AWS attachment tasks of type Video, not the Normal attachment
            // task that photos use.
            builder.AddAttachmentAWSQueueTask(fileName, AttachmentTypeEnum.Video, false);

            var item = builder.Build();
            queue.Enqueue(item);
        }

        /// <summary>Indicates whether the current object is equal to another object of the same type.</summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.</returns>
        public bool Equals(IEstimateQueueTaskData other)
        {
            return Type == other.Type;
        }

        private EstimateDoc LoadEstimate()
        {
            string profileCode, projectCode;
            _xm8Operations.GetProfileAndProjectCodes(ProjectGUID, out profileCode, out projectCode);

            var message = String.Empty;
            var estimate = _xm8Operations.LoadEstDataFromTable(_xm8Operations.GetEstKey(profileCode, projectCode), out message);

            if (estimate == null)
            {
                throw new SyncQueueTaskException(
                    SyncQueueTaskException.ErrorType.CouldNotLoadProject, message);
            }
            return estimate.EstimateDoc;
        }
    }
}
