/*
 * Finds video files in a project's local videos folder that the project's estimate does not list,
 * and adds them to the estimate so they get synced. Process skips the work on desktop or when the
 * folder is absent. Otherwise it loads the estimate through LoadEstimate and compares the folder
 * with the estimate's videos in GetMissingVideos. For each unlisted file it creates a media entry
 * and queues the file for sync. It then saves the estimate once and returns SaveAndReenqueue; if
 * nothing is missing it returns Success.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Core.Sys;
using Shared.Logging;
using Shared.Project;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
    public class MissingVideoCheckQueueTask : IEstimateQueueTask
    {
        private readonly IFileSystem _fileSystem;
        private readonly IXm8EstimateOperations _xm8Operations;

        public string ProjectGUID { get; set; }

        public EstimateQueueTaskType Type
        {
            get { return EstimateQueueTaskType.MissingVideoCheckQueueTask; }
        }

        public int InstanceId { get; set; }

        public string UserCode { get; set; }

        public long UserXid { get; set; }

        public bool BypassWifiOnly { get; set; }

        public MissingVideoCheckQueueTask (IXm8EstimateOperations xm8Operations, IFileSystem fileSystem)
        {
            _xm8Operations = xm8Operations;
            _fileSystem = fileSystem;
        }

        /// <summary>
        /// Only the task type is compared, so any two instances of this task are equal whatever
        /// their ProjectGUID.
        /// </summary>
        public bool Equals(IEstimateQueueTaskData other)
        {
            return Type == other.Type;
        }
        
        public Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
        {
            // On desktop the task succeeds at once, without touching the file system or the
            // estimate.
            if (MobileSpecific.IsDesktop)
            {
                return Task.FromResult(new EstimateQueueTaskResult { Type = EstimateQueueBridgeResult.Success });
            }

            var videosPath = ProjectModel.GetFullVideosPath(ProjectGUID);

            // With no videos folder there is nothing to compare, so this counts as success rather
            // than an error.
            if (!_fileSystem.Directory.Exists(videosPath))
            {
                return Task.FromResult(new EstimateQueueTaskResult { Type = EstimateQueueBridgeResult.Success });
            }

            // Throws SyncQueueTaskException from LoadEstimate if the estimate cannot be loaded;
            // Process does not catch it.
            var estimateData = LoadEstimate();
            var estimateDoc = estimateData.EstimateDoc;

            var missingVideos = GetMissingVideos(estimateDoc);

            if (missingVideos.Any())
            {
                MediaLogger.VideosMissingFromEstimate();

                // Every missing file gets its model from this one helper, which is built over the
                // loaded estimate's Videos collection and the same videos path.
                var videoCollectionHelper = new VideoCollectionHelper(ProjectGUID, estimateData.EstimateDoc.Videos, _fileSystem, videosPath, "-2", null);

                foreach (var missingVideo in missingVideos)
                {
                    var videoModel = videoCollectionHelper.AddNewMedia();

                    videoModel.FileName = missingVideo.Name;
                    // FileName keeps the name found on disk, and Name becomes the new model's ID
                    // as text.
                    videoModel.Name = videoModel.ID.ToString();
                    // The creation time is read by full path through System.IO.File, not through
                    // the injected _fileSystem.
                    videoModel.DateTaken = new XWDateTime(System.IO.File.GetCreationTime(missingVideo.FullName));
                    videoModel.TakenBy = estimateData.Xm8State.UserRecord.Name;
                    videoModel.Save(true);
                    videoModel.AddMediaToSyncQueue(videoModel.FileName);
                }

                // The estimate is saved once, after all the new models are added, rather than once
                // per video.
                var saver = new Xm8EstimateOperationsEstimateSaver(_xm8Operations, estimateData);
                saver.SaveEstimate();

                return Task.FromResult(new EstimateQueueTaskResult { Type = EstimateQueueBridgeResult.SaveAndReenqueue });
            }

            return Task.FromResult(new EstimateQueueTaskResult { Type = EstimateQueueBridgeResult.Success });
        }

        private IList<IFileInfo> GetMissingVideos(EstimateDoc estimateDoc)
        {
            var videosOnDisk = GetVideosOnDisk();
            var estimateVideos = GetVideosFromEstimate(estimateDoc);

            // List.Contains compares strings exactly and case-sensitively, so a disk file "a.mp4"
            // is still reported missing if the estimate lists "A.mp4".
            return videosOnDisk.Where(x => !estimateVideos.Contains(x.Name)).ToList();
        }

        private IEnumerable<IFileInfo> GetVideosOnDisk()
        {
            var viidesPath = ProjectModel.GetFullVideosPath(ProjectGUID);
            // GetFiles() with no arguments lists only the top level of the folder, so files in
            // subfolders are never checked.
            var localFiles = _fileSystem.DirectoryInfo.FromDirectoryName(viidesPath).GetFiles();

            // Empty files are skipped, and the suffix test is case-sensitive: "clip.mp4" passes,
            // but "clip.MP4" and "clip.mov.tmp" do not.
            return localFiles.Where(file => file.Length > 0 && (file.Name.EndsWith(".mp4", StringComparison.InvariantCulture)
                                                                || file.Name.EndsWith(".mov", StringComparison.InvariantCulture))).ToList();
        }

        private IEnumerable<string> GetVideosFromEstimate(EstimateDoc estimateDoc)
        {
            // The estimate is matched on each video's S3FileName, not on its Name or FileName.
            return estimateDoc.Videos.Items.Select(video => video.S3FileName).ToList();
        }

        private EstData LoadEstimate()
        {
            string profileCode;
            string projectCode;

            // The profile and project codes are looked up from ProjectGUID, because the estimate
            // table is keyed by the codes and not by the GUID.
            _xm8Operations.GetProfileAndProjectCodes(ProjectGUID, out profileCode, out projectCode);

            string message;
            var estimateData = _xm8Operations.LoadEstDataFromTable(_xm8Operations.GetEstKey(profileCode, projectCode), out message);

            if (estimateData == null)
            {
                // The loader's message is carried into the exception as CouldNotLoadProject.
                throw new SyncQueueTaskException(SyncQueueTaskException.ErrorType.CouldNotLoadProject, message);
            }

            return estimateData;
        }
    }
}
