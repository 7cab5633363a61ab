/*
 * Downloads missing thumbnail images for a project's videos from S3 into the project's Videos
 * folder. The constructor builds one S3 key per video and fixes the target folder and whether that
 * folder existed at construction. DownloadThumbNailImagesIfNeededAsync then picks the keys that
 * need a download and registers the project as in progress. It raises OnVideoThumbnailsDownload
 * with the picked keys' DelimitedIds, then downloads the thumbnails one at a time while publishing
 * progress through the messenger. A call made while the project is registered returns at once.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Shared.Data;
using Shared.Messages;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Project.ProjDoc;
using Shared.Networking.S3;
using TinyMessenger;
using Shared.IoC;
using Shared.Networking.Api;

namespace Shared.Project
{
    public class ProjectVideoThumbnailsDownloadModel
    {
        /// <summary>
        /// Raised once per download run, before any file is fetched, with the estimate key and the
        /// DelimitedIds of every key about to be downloaded.
        /// </summary>
        public Action<EstimateKeyPlus, IEnumerable<string>> OnVideoThumbnailsDownload;

        private readonly string _dataPath;
        private readonly EstimateKeyPlus _estKey;
        private readonly string _videosPath;
        /// <summary>
        /// Checked once in the constructor; when the folder was absent then, every key counts as
        /// missing for the life of this instance, even if the folder appears later.
        /// </summary>
        private readonly bool _videosPathExists;
        private IEnumerable<S3AttachmentKey> _s3AttachmentKeys;
        private IS3Client _s3Client;
        /// <summary>
        /// Read once when the instance is created and passed to every thumbnail download.
        /// </summary>
        private int InstanceId = Shared.Data.GlobalXm8StateWrapper.Xm8State.Instance;
        private ITinyMessengerHub _messenger = IoCContainer.Instance.Resolve<ITinyMessengerHub>();

        /// <summary>
        /// A null or empty name returns false without touching the disk; otherwise the name is
        /// joined to the folder and checked.
        /// </summary>
        protected static bool FileExists(string filePath, string thumbnailFileName)
        {
            if (String.IsNullOrEmpty(thumbnailFileName))
            {
                return false;
            }

            FileSystem fileSystem = new FileSystem();
            string path = fileSystem.Path.Combine(filePath, thumbnailFileName);
            return fileSystem.File.Exists(path);
        }

        public ProjectVideoThumbnailsDownloadModel(string dataPath, IEnumerable<IProjVideoDoc> videos, EstimateKeyPlus estKey)
        {
            _dataPath = dataPath;
            _estKey = estKey;
            // The target folder is the project's ID folder under the data path, with Videos
            // appended.
            _videosPath = System.IO.Path.Combine(_dataPath, estKey.GetProjectIDFolder(), "Videos");
            _videosPathExists = System.IO.Directory.Exists(_videosPath);
            // The keys are copied into a list here, so each later filter pass enumerates the same
            // fixed set.
            _s3AttachmentKeys = GetKeys(videos);
            _s3Client = NetworkApi.ResolveS3Client();
        }

        private IEnumerable<S3AttachmentKey> GetKeys(IEnumerable<IProjVideoDoc> projVideos)
        {
            List<S3AttachmentKey> list = new List<S3AttachmentKey>();
            foreach (IProjVideoDoc projVideo in projVideos)
            {
                list.Add(new S3AttachmentKey(projVideo.OriginalApplicationID, projVideo.OriginalProjectID, projVideo.S3FileName));
            }
            return list;
        }

        public async Task<bool> DownloadThumbNailImagesIfNeededAsync(bool downloadAll = false)
        {
            // Returns true without downloading anything, so callers cannot tell a skipped run from
            // a completed one.
            if (ProjectsInProgress.IsInProgress(SelectedListTypeIndex.LocalList, _estKey, ProjectsInProgress.ProjectActionTypeEnum.DownloadEstimateVideoThumbnails))
            {
                return true;
            }

            // A key is kept when downloadAll is set, when the Videos folder was missing at
            // construction, or when its thumbnail file is absent. ToList runs the filter once so
            // the loop below can index it.
            List<S3AttachmentKey> s3Keys = _s3AttachmentKeys.Where(key => downloadAll || (!_videosPathExists || !FileExists(_videosPath, VideoModel.DetermineThumbnailFileName(key.FileName)))).ToList();
            List<string> thumbnailGuids = s3Keys.Select(key => key.DelimitedIds).ToList();
            int videoCount = s3Keys.Count;
            if (videoCount == 0)
            {
                return true;
            }

            // Registered only after there is work, so the early returns above leave no in-progress
            // marker behind.
            ProjectsInProgress.Add(SelectedListTypeIndex.LocalList, _estKey, ProjectsInProgress.ProjectActionTypeEnum.DownloadEstimateVideoThumbnails);

            VideoThumbnailsDownloadHandler(_estKey, thumbnailGuids);

            for (int iter = 0; iter < videoCount; ++iter)
            {
                try
                {
                    // Downloads run one after another; when one throws, its progress update is
                    // skipped and the loop moves to the next key.
                    await DownloadVideoThumbnail(s3Keys[iter]);
                    UpdateProgress(iter + 1, videoCount);
                }
                catch
                {
                }
            }

            // Clearing the marker lets a later call run again.
            ProjectsInProgress.Remove(SelectedListTypeIndex.LocalList, _estKey, ProjectsInProgress.ProjectActionTypeEnum.DownloadEstimateVideoThumbnails);
            return true;
        }

        private async Task DownloadVideoThumbnail(S3AttachmentKey s3key)
        {
            var path = System.IO.Path.Combine(_videosPath, VideoModel.DetermineThumbnailFileName(s3key.FileName));
            await _s3Client.DownloadThumbnailAsync(s3key, path, InstanceId);
        }

        private void UpdateProgress(int completeCount, int totalCount)
        {
            // Publishes on every even count and on the last one; for 5 thumbnails, messages go out
            // at 2, 4 and 5, with fractions 0.4, 0.8 and 1.0.
            if (completeCount == totalCount || completeCount % 2 == 0)
            {
                _messenger.PublishAsync(new ProjectProcessMessage(this, _estKey, (float)completeCount / totalCount));
            }
        }

        private void VideoThumbnailsDownloadHandler(EstimateKeyPlus estKey, IEnumerable<string> thumbnailGuids)
        {
            OnVideoThumbnailsDownload?.Invoke(estKey, thumbnailGuids);
        }
    }
}
