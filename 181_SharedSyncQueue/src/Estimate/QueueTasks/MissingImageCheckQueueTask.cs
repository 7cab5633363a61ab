/*
 * Finds photo files in a project's photos folder that the estimate does not reference, adds them
 * to the estimate as new media, queues each one for sync and saves the estimate. Process returns
 * Success at once on desktop or when the folder does not exist. Otherwise it loads the estimate
 * and compares the file names on disk with those the estimate lists. It returns SaveAndReenqueue
 * after adding any missing photos, or Success when none are missing, and a failed load throws
 * CouldNotLoadProject.
 */
using System;
using System.Collections.Generic;
using System.IO.Abstractions;
using System.Linq;
using System.Threading.Tasks;
using Core.Sys;
using Core.Sys.XactDocs;
using Shared.Logging;
using Shared.Project;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Ixrerio;
using Xm8Operations;

namespace Shared.SyncQueue.Estimate.QueueTasks
{
    public class MissingImageCheckQueueTask : IEstimateQueueTask, IEstimateQueueTaskData
    {
        private IFileSystem _fileSystem;
        private IXm8EstimateOperations _xm8Operations;
        public string ProjectGUID { get; set; }
        /// <summary>
        /// Type is fixed and Equals compares Type only, so any two instances of this check compare
        /// equal.
        /// </summary>
        public EstimateQueueTaskType Type => EstimateQueueTaskType.MissingImageCheckQueueTask;
        public int InstanceId { get; set; }
        public string UserCode { get; set; }
        public long UserXid { get; set; }
        public bool BypassWifiOnly { get; set; }

        public MissingImageCheckQueueTask(IXm8EstimateOperations xm8Operations, IFileSystem fileSystem)
        {
            _xm8Operations = xm8Operations;
            _fileSystem = fileSystem;
        }

        public bool Equals(IEstimateQueueTaskData other)
        {
            return Type == other.Type;
        }

        public Task<EstimateQueueTaskResult> Process(IProgress<float> progress)
        {
            if (MobileSpecific.IsDesktop)
            {
                return Task.FromResult(new EstimateQueueTaskResult()
                {
                    Type = EstimateQueueBridgeResult.Success
                });
            }

            var pathToPhotoFolder = ProjectModel.GetFullPhotosPath(ProjectGUID);

            if (!_fileSystem.Directory.Exists(pathToPhotoFolder)) // No photos directory, nothing else to do!
            {
                return Task.FromResult(new EstimateQueueTaskResult()
                {
                    Type = EstimateQueueBridgeResult.Success
                });
            }

            var estimateData = LoadEstimate();
            var estimateDoc = estimateData.EstimateDoc;

            var missingPhotos = GetMissingPhotos(estimateDoc);
            // Example: the disk holds a.jpg and b.jpg, and the estimate lists a.jpg with its
            // thumbnail. b.jpg is missing, so one media entry is added.
            if (missingPhotos.Any())
            {
                MediaLogger.PhotosMissingFromEstimate();
                // One options object is reused for every file. FileName and Extension are
                // overwritten before each GetAttachmentPath call.
                var options = new CreateAttachmentOptions(ProjectGUID);
                var photoHelper = new PhotoCollectionHelper(ProjectGUID, estimateDoc.Images, _fileSystem, pathToPhotoFolder);
                foreach (var photoFile in missingPhotos)
                {
                    options.FileName = _fileSystem.Path.GetFileNameWithoutExtension(photoFile.Name);
                    // The extension is set to JPG for every file, whatever the file's own
                    // extension is.
                    options.Extension = "JPG";

                    // Each new media entry is named after its generated ID, dated from the file's
                    // creation time and credited to the current user record. It is then saved and
                    // queued for upload under its attachment path.
                    var photo = photoHelper.AddNewMedia();
                    photo.FileName = options.GetAttachmentPath();
                    photo.Name = photo.ID.ToString();
                    photo.DateTaken = new XWDateTime(System.IO.File.GetCreationTime(photoFile.FullName));
                    photo.TakenBy = estimateData.Xm8State.UserRecord.Name;
                    photo.Save(true);
                    photo.AddMediaToSyncQueue(photo.FileName);
                }

                // The estimate is saved once, after all additions.
                var saver = new Xm8EstimateOperationsEstimateSaver(_xm8Operations, estimateData);
                saver.SaveEstimate();

                // Re-enqueue is requested whenever anything was added.
                return Task.FromResult(new EstimateQueueTaskResult()
                {
                    Type = EstimateQueueBridgeResult.SaveAndReenqueue
                });
            }

            return Task.FromResult(new EstimateQueueTaskResult()
            {
                Type = EstimateQueueBridgeResult.Success
            });
        }

        private IList<IFileInfo> GetMissingPhotos(Ixrerio.Data.ProjDoc.EstimateDoc estimateDoc)
        {
            var photosOnDisk = GetPhotosOnDisk();
            var estimatePhotos = GetPhotosFromEstimate(estimateDoc);

            // Matching uses exact, case-sensitive file names without directories. A disk file
            // counts as missing when its name is absent from the estimate's list.
            return photosOnDisk.Where(x => !estimatePhotos.Contains(x.Name)).ToList();
        }

        private IEnumerable<IFileInfo> GetPhotosOnDisk()
        {
            var estimateDocPhotosPath = ProjectModel.GetFullPhotosPath(ProjectGUID);
            var dirInfo = _fileSystem.DirectoryInfo.FromDirectoryName(estimateDocPhotosPath);
            // Empty files and files whose names contain "_TN" are never treated as missing photos.
            var diskPhotos = dirInfo.GetFiles().Where(file => file.Length > 0).
                Where(file => !file.Name.Contains("_TN")).ToList();
            return diskPhotos;
        }

        /// <summary>
        /// For each image in the estimate, collects the file name, the thumbnail file name and,
        /// when the image has an annotation, the external annotation file name.
        /// </summary>
        private IEnumerable<string> GetPhotosFromEstimate(Ixrerio.Data.ProjDoc.EstimateDoc estimateDoc)
        {
            var estimateDocPhotosPath = ProjectModel.GetFullPhotosPath(ProjectGUID);
            var estimatePhotos = new List<string>();
            foreach (var imageDoc in estimateDoc.Images.Items.Cast<Ixrerio.Data.ProjDoc.ProjImageDoc>())
            {
                var photoHelper = new PhotoModel(ProjectGUID, imageDoc, _fileSystem, estimateDocPhotosPath);
                estimatePhotos.Add(_fileSystem.Path.GetFileName(photoHelper.FileName));
                if (photoHelper.HasAnnotation)
                {
                    estimatePhotos.Add(_fileSystem.Path.GetFileName(photoHelper.ExternalAnnotationFileName));
                }
                estimatePhotos.Add(_fileSystem.Path.GetFileName(photoHelper.ThumbnailFileName));
            }

            return estimatePhotos;
        }

        private Ixrerio.Busi.EstimateData.EstData LoadEstimate()
        {
            string profileCode;
            string projectCode;

            _xm8Operations.GetProfileAndProjectCodes(ProjectGUID, out profileCode, out projectCode);

            string errorMsg;
            // A null estimate becomes a SyncQueueTaskException carrying the error message from the
            // load.
            var estimateData =_xm8Operations.LoadEstDataFromTable(_xm8Operations.GetEstKey(profileCode, projectCode), out errorMsg);

            if (estimateData == null)
            {
                throw new SyncQueueTaskException(SyncQueueTaskException.ErrorType.CouldNotLoadProject, errorMsg);
            }

            return estimateData;
        }
    }
}
