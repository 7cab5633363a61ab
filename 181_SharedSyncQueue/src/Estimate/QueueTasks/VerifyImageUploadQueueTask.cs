/*
 * Checks, on mobile, that the image files an estimate references have reached the server, and
 * re-queues uploads for any that have not. Process loads the estimate, keeps images that are
 * present under the project's photos folder and not yet in the shared verified cache, and sends
 * their names to the project API in batches. Names the server confirms are added to the cache so
 * later runs skip them. A failed batch makes the whole task a retry, while names reported missing
 * are re-enqueued as attachment tasks when a non-empty local file is found.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Core.Data;
using Shared.IoC;
using Shared.Logging;
using Shared.Networking.Api;
using Shared.Networking.DataModel;
using Shared.Networking.S3;
using Shared.Project;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
    public class VerifyImageUploadQueueTask : IEstimateQueueTask
    {
        private readonly IFileSystem _fileSystem;
        private readonly IXm8EstimateOperations _xm8Operations;
        /// <summary>
        /// Shared record of image file names already confirmed by the server. It is read when
        /// choosing photos and added to after each successful batch.
        /// </summary>
        private readonly VerifiedFileCache<string> _verifiedImageCache;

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
        public EstimateQueueTaskType Type => EstimateQueueTaskType.VerifyImageUploadQueueTask;

        public VerifyImageUploadQueueTask(IXm8EstimateOperations xm8Operations, IFileSystem fileSystem,
            VerifiedFileCache<string> verifiedImageCache)
        {
            _xm8Operations = xm8Operations;
            _fileSystem = fileSystem;
            _verifiedImageCache = verifiedImageCache;
        }

        /// <summary>Processes the Queue Task.</summary>
        /// <returns>A task with the corresponding Queue Task response.</returns>
        public async Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
        {
            // On desktop the check is skipped and reported as success.
            if (MobileSpecific.IsDesktop)
            {
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.Success
                };
            }

            // Photos folder does not exist, return success
            if (!_fileSystem.Directory.Exists(ProjectModel.GetFullPhotosPath(ProjectGUID)))
            {
                return new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.Success
                };
            }

            var estimateDoc = LoadEstimate();

            // May be empty, for example when every referenced photo is cached as verified or
            // absent from disk, in which case no network call is made.
            var estimatePhotos = GetUnverifiedPhotos(estimateDoc);

            if (estimatePhotos.Any())
            {
                // Network calls
                var missingImages = await DoNetworkCalls(estimatePhotos);

                // Network call failed
                if (missingImages == null)
                {
                    // A null list means a batch failed. Images from earlier batches stay marked
                    // verified, so a retry sends only the rest.
                    return new EstimateQueueTaskResult
                    {
                        Type = EstimateQueueBridgeResult.RetryItem
                    };
                }

                // Network call succeeded
                return HandleMissingImages(missingImages);
            }

            return new EstimateQueueTaskResult
            {
                Type = EstimateQueueBridgeResult.Success
            };
        }

        /// <summary>
        /// Sends at most 50 names per call; 120 photos give batches of 50, 50 and 20 at skip values
        /// 0, 50 and 100. Returns null as soon as a batch reports an error or any unverifiable
        /// attachment, and otherwise returns the missing names from every batch.
        /// </summary>
        private async Task<List<string>> DoNetworkCalls(List<string> estimatePhotos)
        {
            string profileCode;
            var missingImages = new List<string>();
            var projectApi = NetworkApi.Resolve<IProjectApi>();
            // Only the profile code is needed here; the project code is discarded.
            _xm8Operations.GetProfileAndProjectCodes(ProjectGUID, out profileCode, out _);

            var skipAmount = 0;
            const int imageCountPerRequest = 50;

            while (skipAmount < estimatePhotos.Count)
            {
                var attachmentSubset = estimatePhotos.Skip(skipAmount).Take(imageCountPerRequest).ToList();

                var response = await projectApi.Execute(api => api.VerifyImageUploads(ProjectGUID, profileCode, attachmentSubset));

                if (response.ErrorCode != ErrorCode.NoError || response.UnverifiableAttachments != null && response.UnverifiableAttachments.Any())
                    return null;

                if (response.MissingAttachments != null)
                    missingImages.AddRange(response.MissingAttachments);

                // Every name in the batch that the server did not list as missing counts as
                // verified, and a null missing list marks the whole batch as verified.
                var verifiedImages = attachmentSubset.Except(response.MissingAttachments ?? new List<string>());
                _verifiedImageCache.MarkAsVerified(verifiedImages);

                skipAmount += imageCountPerRequest;
            }

            return missingImages;
        }

        /// <summary>
        /// Tries each missing name in turn, and each one found locally is queued for re-upload.
        /// </summary>
        private EstimateQueueTaskResult HandleMissingImages(List<string> missingImages)
        {
            var result = EstimateQueueBridgeResult.Success;
            
            foreach (var missingPhoto in missingImages)
            {
                var resu = HandleMissingImage(missingPhoto);

                if (resu)
                {
                    result = EstimateQueueBridgeResult.Success;
                }
            }

            return new EstimateQueueTaskResult { Type = result };
        }

        private bool HandleMissingImage(string fileName)
        {
            // Look for file in Photos directory
            var photosPath = ProjectModel.GetFullPhotosPath(ProjectGUID);
            var filePath = _fileSystem.Path.Combine(photosPath, fileName);

            // A missing or zero-length file cannot be re-uploaded, so it is only logged.
            if (!_fileSystem.File.Exists(filePath) || new FileInfo(filePath).Length <= 0)
            {
                MediaLogger.MissingPhotosNotFound();
                return false;
            }

            // Found file, reupload it
            MediaLogger.MissingPhotosFound();
            EnqueueAttachment(fileName);

            return true;
        }
        private void EnqueueAttachment(string fileName)
        {
            // The queue and builder are resolved from the container on every call. ProjectGUID is
            // set on the builder before the attachment task is added so that the built item
            // targets this project.
            var queue = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
            var builder = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();

            builder.ProjectGUID = ProjectGUID;
            builder.AddAttachmentTask(fileName, AttachmentTypeEnum.Image, false);
            var item = builder.Build();
            queue.Enqueue(item);
        }

        /// <summary>
        /// Takes the file name of each estimate image and drops names already in the verified
        /// cache; LINQ Except also removes duplicates. It then keeps only names that some file path
        /// anywhere under the photos folder ends with.
        /// </summary>
        private List<string> GetUnverifiedPhotos(EstimateDoc estimateDoc)
        {
            // Declarations
            var estimatePhotos = estimateDoc.Images.Items.Select(doc => doc.ImageReference.XssFileName);
            var photosPath = ProjectModel.GetFullPhotosPath(ProjectGUID);
            var files = _fileSystem.Directory.GetFiles(photosPath, "*", SearchOption.AllDirectories);
            return estimatePhotos
                .Except(_verifiedImageCache)
                .Where(xssFileName => files.Any(file => file.EndsWith(xssFileName)))
                .ToList();
        }

        /// <summary>Indicates whether the current object is equal to another object of the same type.</summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.</returns>
        public bool Equals(IEstimateQueueTaskData other)
        {
            // Equality compares only the task type, so any two tasks of this type count as equal.
            return Type == other.Type;
        }

        /// <summary>
        /// Looks up the profile and project codes for ProjectGUID and loads the stored estimate by
        /// its key. It throws CouldNotLoadProject with the loader's message when nothing is
        /// returned.
        /// </summary>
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
