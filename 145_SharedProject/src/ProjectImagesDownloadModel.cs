/*
 * Fetches a project's thumbnail attachments from the attachment API and writes them under
 * dataPath/projectGUID/Attachments. DownloadThumbNailImagesIfNeeded picks the names whose files
 * are absent, or every name when downloadAll is set. It marks the project as busy for the whole
 * run and works through the names in batches of 15, each batch being one request followed by one
 * save. Progress goes out as ProjectProcessMessage through the messenger hub, and OnImagesDownload
 * tells listeners which names to display, ending with an empty list once progress reaches full.
 */
using Shared.Data;
using Shared.IoC;
using Shared.Messages;
using Shared.Networking.Api;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using TinyMessenger;
using Jalterel.Core.Calculations;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Project
{
    public class ProjectImagesDownloadModel
    {
        private readonly string _dataPath;
        /// <summary>
        /// Resolved from the IoC container when the object is built; progress and error messages
        /// are published through it.
        /// </summary>
        private ITinyMessengerHub _messenger = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
        /// <summary>
        /// Last published progress fraction, from 0 to 1; UpdateProgress measures new progress
        /// against it.
        /// </summary>
        private float _downloadProgress;
        private readonly string _profileCode;
        private readonly string _projectCode;
        private readonly string _projectGUID;
        // The project's key, as the in-progress list and the project messages take it.
        private Ixrerio.Interface.ITables.EstimateKeyPlus EstKey => new Ixrerio.Interface.ITables.EstimateKeyPlus(GlobalXm8StateWrapper.Xm8State.Instance, _profileCode, _projectCode, _projectGUID);
        private IEnumerable<string> _thumbnailImageNames;
        /// <summary>
        /// Called with project GUID, profile code and image names.
        /// </summary>
        public Action<string, string, IEnumerable<string>> OnImagesDownload;


        public ProjectImagesDownloadModel(string dataPath, IEnumerable<string> thumbnailImageNames, string profileCode, string projectCode, string projectGuid)
        {
            _dataPath = dataPath;
            _profileCode = profileCode;
            _projectCode = projectCode;
            _projectGUID = projectGuid;

            _thumbnailImageNames = thumbnailImageNames;
        }


        /// <summary>
        /// Returns true when skipped, when nothing is missing or when every batch is saved. Returns
        /// false after publishing a ProjectErrorMessage for the first batch whose response has an
        /// error message.
        /// </summary>
        public async Task<bool> DownloadThumbNailImagesIfNeeded(bool downloadAll = false)
        {

            //don't download if the project is currently in progress
            if (ProjectsInProgress.IsInProgress(SelectedListTypeIndex.LocalList, EstKey, ProjectsInProgress.ProjectActionTypeEnum.DownloadEstimateImages))
            {
                // Another image download for the same key is already running, so this call reports
                // success without doing anything.
                return true;
            }
           
            var attachmentsPath = Path.Combine(_dataPath, _projectGUID, "Attachments");

            var attachmentsPathExists = Directory.Exists(attachmentsPath);

            // When the folder is missing, every name is selected; null names pass the first
            // filter, because FileExists returns false for them, and are dropped by the second.
            var imageNames =
                _thumbnailImageNames.Where(name => downloadAll || (!attachmentsPathExists || ! FileExists(attachmentsPath, name))).Where(x => x != null).ToList();

            var imagesToDownload = imageNames.Count;

            //if no images to download return 
            if(imagesToDownload == 0)
            {
                // Listeners are still told, with an empty list, so they know nothing is pending.
                ImagesDownloadHandler(_projectGUID, _profileCode, imageNames);
                return true;
            }

            try
            {
                //don't want to interupt if a different action on the project is taking place
                ProjectsInProgress.Add(SelectedListTypeIndex.LocalList, EstKey, ProjectsInProgress.ProjectActionTypeEnum.DownloadEstimateImages);

                //force icons to update with what we have for now, new ones will be loaded when we get the images so we don't end up with broken images
                ImagesDownloadHandler(_projectGUID, _profileCode, _thumbnailImageNames);

                _downloadProgress = 0;

                // Ceiling division, e.g. 31 images give 2 full batches plus 1, so 3 batches and
                // totalSteps 6.
                var batchCount = imagesToDownload / 15;
                if (imagesToDownload % 15 != 0)
                {
                    batchCount++;
                }

                var totalSteps = batchCount * 2;

                var completedSteps = 0;

                while (true)
                {
                    // Always the front of the remaining list; the list is shortened at the end of
                    // each pass.
                    var batchSize = imageNames.Take(15);

                    var response = await DownloadThumbNailImages(batchSize.ToList());

                    if (!string.IsNullOrEmpty(response.ErrorMessage))
                    {
                        _messenger.PublishAsync(new ProjectErrorMessage(this, response.ErrorMessage, EstKey, null));
                        return false;
                    }

                    completedSteps++;
                    UpdateProgress(totalSteps, completedSteps, 0);

                    // Per-image progress inside this call fills the step between the two
                    // increments.
                    SaveXssImagesToPath(response, totalSteps, completedSteps);

                    completedSteps++;
                    UpdateProgress(totalSteps, completedSteps, 0);

                    // With 31 names, the first pass leaves 16, the second leaves 1, and the third
                    // breaks, matching the 3 batches counted above.
                    var remainingImages = imageNames.Count;
                    if (remainingImages <= 15)
                    {
                        //exit when we have completed all batches
                        break;
                    }
                    imageNames = imageNames.GetRange(15, remainingImages - 15);
                }
            }
            finally
            {
                // Runs on error returns and exceptions too, so the project is not left marked as
                // busy.
                ProjectsInProgress.Remove(SelectedListTypeIndex.LocalList, EstKey, ProjectsInProgress.ProjectActionTypeEnum.DownloadEstimateImages);
            }

            return true;
        }


        protected static bool SaveFileToPath(string filePath, string attachmentFileName, byte[] bytes)
        {
            return FileUtil.SaveFileToPath(filePath, attachmentFileName, bytes);
        }

        protected static bool FileExists(string filePath, string imageFileName)
        {
            if(imageFileName == null)
            {
                return false;
            }
            
            // Wraps the real file system for this single check.
            var fileSystem = new FileSystem();

            var fullPath = Path.Combine(filePath, imageFileName);

            return fileSystem.File.Exists(fullPath);
        }

        private Task<AttachmentsDownloadResponse> DownloadThumbNailImages(List<string> attachmentFilenames)
        {
            var networkProxy = NetworkApi.Resolve<IAttachmentApi>();

            var data = new AttachmentsDownloadRequest
            {
                ProfileCode = _profileCode,
                ProjectId = _projectGUID,
                AttachmentXssFilenames = attachmentFilenames,
            };

            return networkProxy.Execute(api => api.GetProjectAttachments(data));
        }

        private void SaveXssImagesToPath(AttachmentsDownloadResponse response, int totalSteps, int completedSteps)
        {
            // An empty response writes nothing and reports no per-image progress.
            if (response.Attachments == null || response.Attachments.Count == 0)
            {
                return;
            }

            var filePath = Path.Combine(_dataPath, _projectGUID, "Attachments");
            var numImages = response.Attachments.Count;
            var curImageIndex = 1;
            foreach (var attachment in response.Attachments)
            {
                // Only names that resolve inside the Attachments folder are written; skipped ones
                // still count toward progress.
                if (IsWithinFolder(filePath, attachment.Key))
                {
                    SaveFileToPath(filePath, attachment.Key, attachment.Value);
                }
                // Fraction of this batch handled so far, e.g. the 2nd of 4 attachments gives 0.5.
                UpdateProgress(totalSteps, completedSteps, (float)curImageIndex / numImages);
                curImageIndex++;
            }
        }

        private static bool IsWithinFolder(string folder, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            // The trailing separator keeps a sibling folder whose name merely starts the same,
            // such as "Attachments2", from matching.
            var basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(folder, fileName));

            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private void UpdateProgress(int totalSteps, int completedSteps, float curPercentage)
        {
            // Example: totalSteps 6, completedSteps 3, curPercentage 0.5 give 0.5/6 + 3/6, about
            // 0.583.
            var percentOfTotal = 1.0f / totalSteps;
            var accountedFor = percentOfTotal * completedSteps;
            var currentTotal = curPercentage * percentOfTotal + accountedFor;
            var showImages = false;

            // Reaching or passing 1 clamps to 1 and marks the download complete.
            if (SysMath.CompareFloats(currentTotal, 1.0f) >= 0)
            {
                currentTotal = 1.0f;
                showImages = true;
            }

            var progressChange = currentTotal - _downloadProgress;
            // Publishes only when progress has risen by at least 0.05 since the last message, or
            // on completion.
            if (showImages || SysMath.CompareFloats(progressChange, 0.05f) >= 0)
            {
                _messenger.PublishAsync(new ProjectProcessMessage(this, EstKey, currentTotal));
                _downloadProgress = currentTotal;
            }

            //indicate download complete
            //pass progress 100 followed by clear iamges
            if (showImages)
            {
                // An empty list tells listeners the download has finished.
                ImagesDownloadHandler(_projectGUID, _profileCode, new List<string>());
            }
        }

        private void ImagesDownloadHandler(string projectGUID, string projectProfile, IEnumerable<string> thumbnailGuids)
        {
            OnImagesDownload?.Invoke(projectGUID, projectProfile, thumbnailGuids);
        }
    }
}
