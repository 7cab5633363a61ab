/*
 * On mobile, finds .mp4 and .mov files in an estimate's videos folder that no video record names,
 * recreates records for them, and saves the estimate. Process checks the folder before loading the
 * estimate, so estimates without videos are never loaded. It returns Dirty when recovery happened,
 * otherwise Complete.
 */
using System;
using VALDANOR.Forms.Busi.FormActions;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.IO.Abstractions;
using Shared.Logging;
using Shared.Project;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Xm8Operations;


namespace Shared.SyncQueue.Estimate.QueueTasks
{
    public class MissingVideoCheckQueueTask : IEstimateQueueTask
    {
        private readonly IFileSystem _fileSystem;
        private readonly IXm8EstimateOperations _xm8Operations;

        public MissingVideoCheckQueueTask(IXm8EstimateOperations xm8Operations, IFileSystem fileSystem)
        {
            _xm8Operations = xm8Operations;
            _fileSystem = fileSystem;
        }

        public EstimateKeyPlus EstKey { get; set; }

        public EstimateQueueTaskType Type => EstimateQueueTaskType.MissingVideoCheck;

        public int InstanceId { get; set; }
        public string UserCode { get; set; }
        public long UserXid { get; set; }
        public bool BypassWifiOnly { get; set; }

        /// <summary>
        /// Matching is by task type only, as in the image check.
        /// </summary>
        public bool Equals(IEstimateQueueTaskData other)
        {
            return Type == other.Type;
        }

        public Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
        {
            if (MobileSpecific.IsDesktop)
            {
                // Not needed on desktop
                var noNeedBecauseDesktopResult = new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.Complete
                };
                return Task.FromResult(noNeedBecauseDesktopResult);
            }

            var path = ProjectModel.GetFullVideosPath(EstKey);

            // A missing videos folder ends the check as Complete without loading the estimate.
            if (!_fileSystem.Directory.Exists(path))
            {
                var noVideosDirResult = new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.Complete
                };
                return Task.FromResult(noVideosDirResult);
            }

            var estData = LoadEstimate();
            var estimateDoc = estData.EstimateDoc;

            var missingVideos = GetMissingVideos(estimateDoc);
            if (missingVideos.Any())
            {
                MediaLogger.VideosMissingFromEstimate();
                // No attachment cache is passed, unlike the image check.
                var mediaModelCreator = new MediaModelCreator(estData, _fileSystem, null, null);

                foreach (var missingFile in missingVideos)
                {
                    mediaModelCreator.CreateAndSaveRecoveredVideo(missingFile);
                }

                // The estimate is saved once after every recovered video is added, and Dirty
                // reports the change.
                new Xm8EstimateOperationsEstimateSaver(_xm8Operations, estData).SaveEstimate();
                var videosRecoveredResult = new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.Dirty
                };

                return Task.FromResult(videosRecoveredResult);
            }

            var result = new EstimateQueueTaskResult
            {
                Type = EstimateQueueBridgeResult.Complete
            };

            return Task.FromResult(result);
        }

        private IList<FileInfoBase> GetMissingVideos(EstimateDoc estimateDoc)
        {
            var videosOnDisk = GetVideosOnDisk();
            var estimateVideos = GetVideosFromEstimate(estimateDoc);

            // Names are compared exactly and case-sensitively with each record's S3FileName. For
            // example, clip.MP4 on disk with a record for clip.mp4 counts as missing.
            var missingPhotos = videosOnDisk.Where(x => !estimateVideos.Contains(x.Name)).ToList();

            return missingPhotos;
        }

        private IEnumerable<FileInfoBase> GetVideosOnDisk()
        {
            var path = ProjectModel.GetFullVideosPath(EstKey);

            // Only files that are not empty and end in .mp4 or .mov, in any letter case, are
            // considered.
            var photosOnDisk = _fileSystem.DirectoryInfo.FromDirectoryName(path).GetFiles()
                .Where(file => file.Length > 0 && (file.Name.EndsWith(".mp4", StringComparison.OrdinalIgnoreCase) || file.Name.EndsWith(".mov", StringComparison.OrdinalIgnoreCase)))
                .ToList();

            return photosOnDisk;
        }

        private IEnumerable<string> GetVideosFromEstimate(EstimateDoc estimateDoc)
        {
            // Each video record contributes its S3FileName as stored, with no path stripping.
            var videoNames = estimateDoc.Videos.Items.Select(video => video.S3FileName).ToList();
            return videoNames;
        }

        private EstData LoadEstimate()
        {
            var estData = _xm8Operations.LoadEstDataFromTable(EstKey, out var errMsg);

            if (estData == null)
            {
                // A null estimate becomes a Complete-type task exception carrying the loader's
                // error message.
                throw new SyncQueueTaskException(SyncQueueTaskException.ErrorType.Complete, errMsg);
            }

            return estData;
        }
    }
}
