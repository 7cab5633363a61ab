/*
 * Checks that the estimate's photos on this device are present on the server, and queues a fresh
 * upload for any the server lacks. On desktop it instead loads the estimate data and calls its own
 * XSS upload wait. On mobile, Process loads the estimate and picks photos that should exist
 * remotely, are not in the injected verified cache and have a local file. It sends their names to
 * VerifyImageUploads in batches of 50. Missing names with a non-empty local file are re-enqueued
 * as photo attachment tasks, and the other names in each batch are marked verified.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Shared.Caching;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.Project;
using Shared.SyncQueue.Interfaces;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Jalterel.Core.Project;
using Core.Data;
using Core.Interface.IDatabase;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
    public class VerifyImageUploadQueueTask : IEstimateQueueTask
    {
        /// <summary>
        /// Batch size for VerifyImageUploads; 120 photos are sent as batches of 50, 50 and 20.
        /// </summary>
        private const int MaxImagesPerRequest = 50;

        private readonly IFileSystem _fileSystem;
        private readonly IXm8EstimateOperations _xm8Operations;
        /// <summary>
        /// Names already confirmed on the server. GetUnverifiedPhotos skips them, and
        /// DoNetworkCalls adds to them after each successful batch.
        /// </summary>
        private readonly VerifiedFileCache<string> _verifiedImageCache;
        private AttachmentCache _photoAttachmentCache;

        public EstimateKeyPlus EstKey { get; set; }
        public int InstanceId { get; set; }
        public string UserCode { get; set; }
        public long UserXid { get; set; }
        public bool BypassWifiOnly { get; set; }
        public EstimateQueueTaskType Type => EstimateQueueTaskType.VerifyImageUpload;

        /// <summary>
        /// Built lazily from EstKey on first use, so EstKey must be set before photos are
        /// enumerated.
        /// </summary>
        private AttachmentCache PhotoAttachmentCache
        {
            get
            {
                if (_photoAttachmentCache == null)
                {
                    _photoAttachmentCache = ProjectModel.GetPhotoAttachmentCache(EstKey);
                }

                return _photoAttachmentCache;
            }
        }

        public VerifyImageUploadQueueTask(IXm8EstimateOperations xm8Operations, IFileSystem fileSystem, VerifiedFileCache<string> verifiedImageCache)
        {
            this._xm8Operations = xm8Operations;
            this._fileSystem = fileSystem;
            _verifiedImageCache = verifiedImageCache;
        }

        public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
        {
            // The desktop branch skips the server check: it runs InitXSSCache(true) and then
            // WaitForXSSUploads(-1) on the loaded data, and throws a LocalError with the loader's
            // message if loading fails.
            if (MobileSpecific.IsDesktop)
            {
                string message;
                var data = _xm8Operations.LoadEstDataFromTable(EstKey, out message);
                if (data == null)
                {
                    throw new SyncQueueTaskException(SyncQueueTaskException.ErrorType.LocalError, message);
                }

                data.InitXSSCache(true);
                data.WaitForXSSUploads(-1);

                return new EstimateQueueTaskResult { Type = EstimateQueueBridgeResult.Success };
            }

            // With no photos folder there is nothing local to verify, so the task succeeds at
            // once.
            if (!_fileSystem.Directory.Exists(ProjectModel.GetFullPhotosPath(EstKey)))
            {
                return new EstimateQueueTaskResult { Type = EstimateQueueBridgeResult.Success };
            }

            var estimateDoc = LoadEstimate();

            var unverifiedPhotos = GetUnverifiedPhotos(estimateDoc);

            // An empty list means every photo is verified already or has no local copy. A null
            // from DoNetworkCalls ends in Failure; otherwise the missing list, even an empty one,
            // decides between Success and ConflictHandled.
            if (unverifiedPhotos.Any())
            {
                var missingImages = await DoNetworkCalls(unverifiedPhotos);

                if (missingImages != null)
                {
                    return HandleMissingImages(missingImages);
                }

                IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Error, MessageSensitivity.None, $"Failed to process a {Type.ToString()}. There was an error retrieving the missing photo for ProjectGuid: {EstKey.ProjectID}");

                return new EstimateQueueTaskResult { Type = EstimateQueueBridgeResult.Failure };
            }

            return new EstimateQueueTaskResult { Type = EstimateQueueBridgeResult.Success };
        }

        /// <summary>
        /// Returns null as soon as a batch reports an error or any unverifiable attachment. Earlier
        /// batches stay marked verified, but their missing names are not returned in that case.
        /// </summary>
        private async Task<List<string>> DoNetworkCalls(List<string> estimatePhotos)
        {
            var missingImages = new List<string>();

            var bridge = NetworkApi.Resolve<IProjectApi>();

            for (var i = 0; i < estimatePhotos.Count; i += MaxImagesPerRequest)
            {
                var items = estimatePhotos.Skip(i).Take(MaxImagesPerRequest).ToList();

                var response = await bridge.Execute(api => api.VerifyImageUploads(EstKey.ProjectID, EstKey.ProfileCode, items));

                if (response.ErrorCode != ErrorCode.NoError || (response.UnverifiableAttachments?.Any() ?? false))
                {
                    return null;
                }

                if (response.MissingAttachments != null)
                {
                    missingImages.AddRange(response.MissingAttachments);
                }

                // Every sent name that is not reported missing is cached as verified, so a null
                // MissingAttachments verifies the whole batch.
                _verifiedImageCache.MarkAsVerified(items.Except(response.MissingAttachments ?? new List<string>()));
            }

            return missingImages;
        }

        /// <summary>
        /// The result is ConflictHandled when at least one missing photo was re-enqueued. It is
        /// Success when none were, including an empty list.
        /// </summary>
        private EstimateQueueTaskResult HandleMissingImages(IEnumerable<string> missingImages)
        {
            var result = EstimateQueueBridgeResult.Success;

            foreach (var fileName in missingImages)
            {
                if (HandleMissingImage(fileName))
                {
                    result = EstimateQueueBridgeResult.ConflictHandled;
                }
            }

            return new EstimateQueueTaskResult { Type = result };
        }

        private bool HandleMissingImage(string fileName)
        {
            var rootPath = ProjectModel.GetFullPhotosPath(EstKey);
            var fullPath = _fileSystem.Path.Combine(rootPath, fileName);

            // Only an existing file longer than zero bytes is queued again; an absent or empty
            // file is only logged.
            if (_fileSystem.File.Exists(fullPath) && new System.IO.FileInfo(fullPath).Length > 0)
            {
                MediaLogger.MissingPhotosFound();
                EnqueueAttachment(fileName);
                return true;
            }
            else
            {
                MediaLogger.MissingPhotosNotFound();
                return false;
            }
        }

        /// <summary>
        /// Builds a single photo attachment task for this estimate through the IoC-resolved builder
        /// and puts it on the estimate queue.
        /// </summary>
        private void EnqueueAttachment(string fileName)
        {
            var estimateQueueManager = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
            var builder = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
            builder.EstKey = EstKey;
            builder.AddAttachmentTask(fileName, AttachmentTypeEnum.Photo, false);

            var taskItem = builder.Build();

            estimateQueueManager.Enqueue(taskItem);
        }

        /// <summary>
        /// A photo counts as local when any file under the photos folder, at any depth, ends with
        /// its name. A name therefore matches any path that ends in it.
        /// </summary>
        private List<string> GetUnverifiedPhotos(EstimateDoc estimateDoc)
        {
            var estimatePhotos = estimateDoc.Images.Items
                .Select(doc => new PhotoModel(EstKey, (ProjImageDoc)doc, PhotoAttachmentCache, null))
                .Where(photoModel => photoModel.FileShouldExistRemotely)
                .Select(photoModel => photoModel.FileName);

            var fullPath = ProjectModel.GetFullPhotosPath(EstKey);
            var allFiles = _fileSystem.Directory.GetFiles(fullPath, "*", System.IO.SearchOption.AllDirectories);

            bool FileExists(string xssFileName) => allFiles.Any(file => file.EndsWith(xssFileName));

            return estimatePhotos.Except(_verifiedImageCache).Where(xssFileName => FileExists(xssFileName)).ToList();
        }

        /// <summary>
        /// Equality compares only Type, so any two verify-image tasks are equal whatever their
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
