/*
 * Downloads the project's thumbnail attachments that are missing locally, in batches of 15, and
 * writes each returned file under the project's Attachments folder.
 * DownloadThumbNailImagesIfNeeded picks the names and marks the estimate as in progress. It then
 * loops: fetch a batch through the attachment API, save it, and advance two progress steps per
 * batch. UpdateProgress publishes ProjectProcessMessage only at 5% increments or on completion,
 * and on completion invokes OnImagesDownload with an empty list. An API error publishes
 * ProjectErrorMessage and stops the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using TinyMessenger;

using Shared.Data;
using Shared.IoC;
using Shared.Messages;
using Ixrerio.Data.NetworkingModels;
using Shared.Networking.Api;

using Jalterel.Core.Calculations;

using Ixrerio.Interface.ITables;
using System.IO.Abstractions;

using Path = System.IO.Path;
using Directory = System.IO.Directory;
using Shared.Util;

namespace Shared.Project
{
    public class ProjectImagesDownloadModel
    {
        /// <summary>
        /// Called with the full name list before downloading starts, and with an empty list when
        /// there is nothing to fetch or when progress reaches 100%.
        /// </summary>
        public Action<EstimateKeyPlus, IEnumerable<string>> OnImagesDownload; //Hooks for the platform to update UI

        readonly string _dataPath;
        /// <summary>
        /// Last published progress fraction, from 0 to 1; reset to zero at the start of each
        /// batched download.
        /// </summary>
        float _downloadProgress;

        readonly EstimateKeyPlus _estKey;
        IEnumerable<string> _thumbnailImageNames;
        private ITinyMessengerHub _messenger = IoCContainer.Instance.Resolve<ITinyMessengerHub>();

        /// <summary>
        /// A null name yields false, so the caller treats it as missing before its separate null
        /// filter removes it.
        /// </summary>
        protected static bool FileExists(string filePath, string imageFileName)
        {
            if (imageFileName == null)
                return false;
            var fs = new FileSystem();
            var path = Path.Combine(filePath, imageFileName);
            return fs.File.Exists(path);
        }

        protected static bool SaveFileToPath(string filePath, string attachmentFileName, byte[] bytes)
        {
            return FileUtil.SaveFileToPath(filePath, attachmentFileName, bytes);
        }

        /// <summary>
        /// Rejects empty names and names that resolve outside the folder, such as ones climbing out
        /// with "..". The trailing separator keeps a sibling folder whose name merely starts with
        /// the same text from matching.
        /// </summary>
        static bool IsInsideFolder(string folderPath, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return false;
            var root = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(folderPath, fileName));
            return fullPath.StartsWith(root, StringComparison.Ordinal);
        }

        public ProjectImagesDownloadModel(string dataPath, IEnumerable<string> thumbnailImageNames, EstimateKeyPlus estKey)
        {
            _dataPath = dataPath;
            _estKey = estKey;
            _thumbnailImageNames = thumbnailImageNames;
        }

        /// <summary>
        /// Returns true when a download for this estimate is already running, when nothing needs
        /// fetching, or when all batches succeed; returns false on an API error. With downloadAll,
        /// or when the Attachments folder is absent, every non-null name is fetched.
        /// </summary>
        public async Task<bool> DownloadThumbNailImagesIfNeeded(bool downloadAll = false)
        {

            //Check to see if a download is already happening
            if (ProjectsInProgress.IsInProgress(SelectedListTypeIndex.MyEstimates, _estKey))
                return true;

            var attachmentsPath = Path.Combine(_dataPath,
                _estKey.GetProjectIDFolder(),
                "Attachments"
            );

            var attachmentsPathExists = Directory.Exists(attachmentsPath);

            //Filter out any nulls as well
            var imageNames = _thumbnailImageNames
                .Where(name => downloadAll || !attachmentsPathExists || !FileExists(attachmentsPath, name))
                .Where(x => x != null)
                .ToList();

            var imgCount = imageNames.Count;

            //Return true if there are no images
            if (imgCount == 0)
            {
                // Nothing was added to the in-progress set yet, so returning here needs no
                // cleanup.
                ImagesDownloadHandler(_estKey, imageNames);
                return true;
            }

            try
            {
                //Add in progress
                ProjectsInProgress.Add(SelectedListTypeIndex.MyEstimates, _estKey);

                //Update the attachment sources
                ImagesDownloadHandler(_estKey, _thumbnailImageNames);

                //Initialize the downloadProgress
                _downloadProgress = 0.0f;

                //Calculate the total steps for the download progress
                int loops = imgCount / 15;

                //If the last group is not a perfect fit then add in another request 
                if (imgCount % 15 != 0)
                    loops++;

                // Each batch counts as two steps, fetch and save. For 32 images: 32 / 15 = 2,
                // remainder 2 adds a loop, so loops = 3 and totalSteps = 6.
                int totalSteps = loops * 2;
                int completedSteps = 0;

                //Download in chunks of 15
                while (true)
                {
                    var nameSubset = imageNames.Take(15);
                    // Batches run one after another; each awaits its response before the next
                    // request.
                    var result = await DownloadThumbNailImages(nameSubset.ToList());

                    if (!string.IsNullOrEmpty(result.ErrorMessage))
                    {
                        // The finally block still clears the in-progress mark, and no completion
                        // callback fires.
                        _messenger.PublishAsync(new ProjectErrorMessage(this, result.ErrorMessage, _estKey));
                        return false;
                    }


                    completedSteps++;
                    UpdateProgress(totalSteps, completedSteps, 0);

                    // Reports progress within the current step as each file is saved.
                    SaveXssImagesToPath(result, totalSteps, completedSteps);

                    completedSteps++;
                    UpdateProgress(totalSteps, completedSteps, 0);

                    var remaining = imageNames.Count;
                    // A remaining count of 15 or fewer means this batch was the last.
                    if (remaining <= 15)
                        break;

                    // Drops the batch just processed, so the next Take(15) reads the following
                    // names.
                    imageNames = imageNames.GetRange(15, remaining - 15);
                }
            }
            finally
            {
                ProjectsInProgress.Remove(SelectedListTypeIndex.MyEstimates, _estKey);
            }

            return true;
        }

        Task<AttachmentsDownloadResponse> DownloadThumbNailImages(List<string> attachmentFilenames)
        {
            var api = NetworkApi.Resolve<IAttachmentApi>();

            var startRequest = new AttachmentsDownloadRequest {
                ProfileCode = _estKey?.ProfileCode,
                ProjectId = _estKey?.ProjectID,
                AttachmentXssFilenames = attachmentFilenames
            };

            // Any error surfaces through ErrorMessage on the response, which the caller checks.
            return api.Execute(apiClass => apiClass.GetProjectAttachments(startRequest));
        }

        void SaveXssImagesToPath(AttachmentsDownloadResponse response, int totalSteps, int completedSteps)
        {
            if (response.Attachments == null || response.Attachments.Count == 0)
                return;

            var projPath = Path.Combine(_dataPath,
                _estKey.GetProjectIDFolder(),
                "Attachments"
            );

            int count = response.Attachments.Count;
            int iter = 1;

            foreach (var attachment in response.Attachments)
            {
                var xss = attachment.Key;
                var imageBits = attachment.Value;

                if (IsInsideFolder(projPath, xss))
                    SaveFileToPath(projPath, xss, imageBits);

                // Fraction of the current step. With three attachments it reports 1/3, 2/3 and 1,
                // so the last file of the last batch already reaches 100%.
                UpdateProgress(totalSteps, completedSteps, (float)iter / count);

                iter = checked(iter + 1);
            }            
        }

        /// <summary>
        /// For totalSteps 6, completedSteps 1 and curPercentage 0.5: the step is 1/6, so the
        /// combined value is 0.5/6 + 1/6 = 0.25.
        /// </summary>
        void UpdateProgress(int totalSteps, int completedSteps, float curPercentage)
        {
            var partialStepAmount = 1f / totalSteps;

            //Figure out overall percentage
            var overallPercentage = partialStepAmount * completedSteps;
            var combinePercentage = curPercentage * partialStepAmount + overallPercentage;

            var isDone = false;

            // Clamps the result to 1 and marks the download as finished.
            if (combinePercentage.CompareFloats(1f) >= 0)
            {
                combinePercentage = 1f;
                isDone = true;
            }

            //Check if over 5%
            var increment = combinePercentage - _downloadProgress;

            // Measures the rise against the last published value, not the previous call, so small
            // increments add up until they pass 5%.
            if (isDone || increment.CompareFloats(0.05f) >= 0)
            {
                _messenger.PublishAsync(new ProjectProcessMessage(this, _estKey, combinePercentage));
                _downloadProgress = combinePercentage;
            }

            // Completion can be reached both while the last file is saved and after the final
            // step, so this callback can run more than once per download.
            if (isDone)
                ImagesDownloadHandler(_estKey, new List<string>());
        }

        void ImagesDownloadHandler(EstimateKeyPlus estKey, IEnumerable<string> thumbnailGuids)
        {
            var handler = OnImagesDownload;
            if (handler != null)
                handler(estKey, thumbnailGuids);
        }
    }
}
