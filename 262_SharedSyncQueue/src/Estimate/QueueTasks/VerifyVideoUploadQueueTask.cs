/*
 * Checks that the estimate's videos on this device have reached S3, and queues a fresh AWS upload
 * for any that haven't. On desktop it returns Success at once. On mobile, Process loads the
 * estimate and picks the videos that have no cached key and whose S3 file name matches a local
 * file. It asks the S3 client about each one, with 10 passed to ForEachAsync. Confirmed keys go
 * into the injected cache, and unconfirmed videos with a non-empty local file are enqueued again.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Core.Sys;
using Core.Sys.Extensions;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Networking.S3;
using Shared.Project;
using Shared.SyncQueue.Interfaces;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Core.Data;
using Core.Interface.IDatabase;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Shared.Interfaces;
using Shared.Networking.Bridge;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
    public class VerifyVideoUploadQueueTask : IEstimateQueueTask
    {
        private readonly IFileSystem _fileSystem;
        private readonly IXm8EstimateOperations _xm8Operations;
        private readonly IS3Client _s3Client;
        private readonly IPreferences _preferences;
        /// <summary>
        /// Videos already confirmed on S3. A key matches a video only when its original app id,
        /// original project id and S3 file name all agree.
        /// </summary>
        private readonly VerifiedFileCache<S3AttachmentKey> _verifiedVideoCache;

        public EstimateKeyPlus EstKey { get; set; }
        public int InstanceId { get; set; }
        public string UserCode { get; set; }
        public long UserXid { get; set; }
        public bool BypassWifiOnly { get; set; }
        public EstimateQueueTaskType Type => EstimateQueueTaskType.VerifyVideoUpload;

        public VerifyVideoUploadQueueTask(IXm8EstimateOperations xm8Operations, IFileSystem fileSystem, IS3Client s3Client, VerifiedFileCache<S3AttachmentKey> verifiedVideoCache)
        {
            this._xm8Operations = xm8Operations;
            this._fileSystem = fileSystem;
            _s3Client = s3Client;
            _preferences = FactoryManager.PreferenceFactory.Create();
            _verifiedVideoCache = verifiedVideoCache;
        }

        public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
        {
            if (MobileSpecific.IsDesktop)
            {
                return new EstimateQueueTaskResult { Type = EstimateQueueBridgeResult.Success };
            }

            // With no videos folder there is nothing local to verify, so the task succeeds at
            // once.
            if (!_fileSystem.Directory.Exists(ProjectModel.GetFullVideosPath(EstKey)))
            {
                return new EstimateQueueTaskResult { Type = EstimateQueueBridgeResult.Success };
            }

            var estimateDoc = LoadEstimate();

            var unverifiedVideos = GetUnverifiedVideos(estimateDoc);

            // With no video to check the task succeeds; otherwise the missing list decides between
            // Success and ConflictHandled.
            if (unverifiedVideos.Any())
            {
                var missingVideos = await GetMissingVideos(unverifiedVideos);

                if (missingVideos != null)
                {
                    return HandleMissingVideos(missingVideos);
                }

                IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Error, MessageSensitivity.None, $"Failed to process a {Type.ToString()}. There was an error retrieving the missing video for ProjectGuid: {EstKey.ProjectID}");
                
                return new EstimateQueueTaskResult { Type = EstimateQueueBridgeResult.Failure };
            }

            return new EstimateQueueTaskResult { Type = EstimateQueueBridgeResult.Success };
        }

        /// <summary>
        /// A video qualifies when no cached key matches all three of its identifiers and some file
        /// under the videos folder, at any depth, ends with its S3FileName.
        /// </summary>
        private List<IProjVideoDoc> GetUnverifiedVideos(EstimateDoc estimateDoc)
        {
            bool IsSameVideo(IProjVideoDoc videoDoc, S3AttachmentKey key) =>
                key.OriginalAppId == videoDoc.OriginalApplicationID && key.OriginalProjectId == videoDoc.OriginalProjectID && key.FileName == videoDoc.S3FileName;

            var estimateVideos = estimateDoc.Videos.Items.Where(doc => !_verifiedVideoCache.Any(key => IsSameVideo(doc, key))).ToList();

            var fullPath = ProjectModel.GetFullVideosPath(EstKey);
            var allFiles = _fileSystem.Directory.GetFiles(fullPath, "*", System.IO.SearchOption.AllDirectories);

            bool FileExists(IProjVideoDoc doc) => allFiles.Any(file => file.EndsWith(doc.S3FileName));

            return estimateVideos.Where(estimateVideo => FileExists(estimateVideo)).ToList();
        }

        /// <summary>
        /// Each video gets its own S3AttachmentKey and one VerifyVideoUpload call, and ForEachAsync
        /// is passed 10 as its last argument. The lock keeps additions to missingVideos serialized
        /// if callbacks overlap.
        /// </summary>
        private async Task<IEnumerable<IProjVideoDoc>> GetMissingVideos(IEnumerable<IProjVideoDoc> estimateVideos)
        {
            var missingVideos = new List<IProjVideoDoc>();

            await estimateVideos.ForEachAsync(async doc =>
            {
                var key = new S3AttachmentKey(doc.OriginalApplicationID, doc.OriginalProjectID, doc.S3FileName);

                if (await _s3Client.VerifyVideoUpload(key))
                {
                    // Only confirmed uploads are cached, so unconfirmed videos are checked again
                    // on a later run.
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
        /// The result is ConflictHandled when at least one missing video was re-enqueued. It is
        /// Success when none were.
        /// </summary>
        private EstimateQueueTaskResult HandleMissingVideos(IEnumerable<IProjVideoDoc> missingVideos)
        {
            var result = EstimateQueueBridgeResult.Success;

            foreach (var videoDoc in missingVideos)
            {
                if (HandleMissingVideo(videoDoc))
                {
                    result = EstimateQueueBridgeResult.ConflictHandled;
                }
            }

            return new EstimateQueueTaskResult { Type = result };
        }

        private bool HandleMissingVideo(IProjVideoDoc videoDoc)
        {
            var rootPath = ProjectModel.GetFullVideosPath(EstKey);
            var fullPath = _fileSystem.Path.Combine(rootPath, videoDoc.S3FileName);

            // Both the existence and the length check go through the injected file system; an
            // absent or zero-length file is only logged.
            if (_fileSystem.File.Exists(fullPath) && _fileSystem.FileInfo.FromFileName(fullPath).Length > 0)
            {
                MediaLogger.MissingVideosFound();
                EnqueueAttachment(videoDoc.S3FileName);
                return true;
            }
            else
            {
                MediaLogger.MissingVideosNotFound();
                return false;
            }
        }

        /// <summary>
        /// Builds a single video AWS attachment task through the IoC-resolved builder and puts it
        /// on the estimate queue.
        /// </summary>
        private void EnqueueAttachment(string fileName)
        {
            var estimateQueueManager = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
            var builder = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
            builder.EstKey = EstKey;
            builder.AddAttachmentAWSQueueTask(fileName, AttachmentTypeEnum.Video, false);

            var taskItem = builder.Build();

            estimateQueueManager.Enqueue(taskItem);
        }
        
        /// <summary>
        /// Equality compares only Type, so any two verify-video tasks are equal whatever their
        /// EstKey.
        /// </summary>
        public bool Equals(IEstimateQueueTaskData other) => Type == other.Type;

        /// <summary>
        /// Throws a LocalError carrying the loader's message when the estimate data can't be
        /// loaded.
        /// </summary>
        private EstimateDoc LoadEstimate()
        {
            var estData = _xm8Operations.LoadEstDataFromTable(EstKey, out var message);
            if (estData == null)
            {
                throw new SyncQueueTaskException(SyncQueueTaskException.ErrorType.LocalError, message);
            }

            return estData.EstimateDoc;
        }
    }
}
