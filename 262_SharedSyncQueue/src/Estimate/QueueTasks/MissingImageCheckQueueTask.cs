/*
 * On mobile, finds photo files in an estimate's photos folder that no image record references, and
 * adds them back to the estimate. Process loads the estimate, refuses estimates whose images still
 * rely on the externals directory, then compares file names on disk with the names the image
 * records expect. Each unreferenced file becomes a recovered photo, the estimate is saved, and the
 * result is Dirty; otherwise the result is Complete. Desktop runs, and estimates without a photos
 * folder, finish at once.
 */
using System;
using VALDANOR.Forms.Busi.FormActions;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.IO.Abstractions;
using Shared.Caching;
using Shared.Logging;
using Shared.Project;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Xm8Operations;


namespace Shared.SyncQueue.Estimate.QueueTasks
{
    public class MissingImageCheckQueueTask : IEstimateQueueTask
    {
        private readonly IFileSystem _fileSystem;
        private readonly IXm8EstimateOperations _xm8Operations;

        public MissingImageCheckQueueTask(IXm8EstimateOperations xm8Operations, IFileSystem fileSystem)
        {
            _xm8Operations = xm8Operations;
            _fileSystem = fileSystem;
        }

        public EstimateKeyPlus EstKey { get; set; }

        public EstimateQueueTaskType Type => EstimateQueueTaskType.MissingImageCheck;

        public int InstanceId { get; set; }
        public string UserCode { get; set; }
        public long UserXid { get; set; }
        public bool BypassWifiOnly { get; set; }

        /// <summary>
        /// Matching is by task type only, so any two missing-image checks count as equal whatever
        /// their estimate.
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

            // The estimate is loaded and checked for external files before the photos folder is
            // tested, so those exceptions can occur even when the folder is absent.
            var estData = LoadEstimate();

            var estimateDoc = estData.EstimateDoc;
            // Throwing here stops recovery before any records are created for an estimate in this
            // state.
            if (DoesEstimateContainUnexpectedMobileExternalFiles(estimateDoc))
            {
                throw new InvalidOperationException("An estimate on mobile contains external images that weren't properly migrated to XSS.");
            }

            var path = ProjectModel.GetFullPhotosPath(EstKey);

            if (!_fileSystem.Directory.Exists(path))
            {
                var noPhotosDirResult = new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.Complete
                };
                return Task.FromResult(noPhotosDirResult);
            }

            var missingPhotos = GetMissingPhotos(estimateDoc);
            if (missingPhotos.Any())
            {
                MediaLogger.PhotosMissingFromEstimate();
                // The attachment cache is rooted at the photos folder so recovered photos resolve
                // against the same files found on disk.
                var mediaModelCreator = new MediaModelCreator(estData, _fileSystem, new AttachmentCache(_fileSystem, path, string.Empty), null);

                foreach (var missingFile in missingPhotos)
                {
                    mediaModelCreator.CreateAndSaveRecoveredPhoto(missingFile);
                }

                // The save happens once, after all recovered records are added. Dirty signals that
                // the estimate changed.
                new Xm8EstimateOperationsEstimateSaver(_xm8Operations, estData).SaveEstimate();
                var photosRecoveredResult = new EstimateQueueTaskResult
                {
                    Type = EstimateQueueBridgeResult.Dirty
                };
                return Task.FromResult(photosRecoveredResult);
            }

            var result = new EstimateQueueTaskResult
            {
                Type = EstimateQueueBridgeResult.Complete
            };
            return Task.FromResult(result);
        }

        private IList<FileInfoBase> GetMissingPhotos(EstimateDoc estimateDoc)
        {
            var photosOnDisk = GetPhotosOnDisk();
            var estimatePhotos = GetPhotosFromEstimate(estimateDoc);

            // Names are compared exactly and case-sensitively. For example, with a.jpg, a_TN.jpg
            // and b.jpg on disk and only a.jpg referenced, b.jpg is returned, because a_TN.jpg was
            // already filtered out.
            var missingPhotos = photosOnDisk.Where(x => !estimatePhotos.Contains(x.Name)).ToList();

            return missingPhotos;
        }

        private IEnumerable<FileInfoBase> GetPhotosOnDisk()
        {
            var path = ProjectModel.GetFullPhotosPath(EstKey);

            // Files are skipped when they are empty, have "_TN" in their name, or have no name
            // before the extension, such as ".jpg".
            var photosOnDisk = _fileSystem.DirectoryInfo.FromDirectoryName(path).GetFiles()
                .Where(file => file.Length > 0
                               && !file.Name.Contains("_TN") && !string.IsNullOrEmpty(Path.GetFileNameWithoutExtension(file.Name)))
                .ToList();

            return photosOnDisk;
        }

        private IEnumerable<string> GetPhotosFromEstimate(EstimateDoc estimateDoc)
        {
            var cache = ProjectModel.GetPhotoAttachmentCache(EstKey);

            var photoNames = new List<string>();
            // For each image, the main file and the annotation are listed only when they should
            // exist remotely. A thumbnail is listed whenever it has a name. Directories are
            // stripped so the result matches FileInfoBase.Name.
            foreach (var imageRecord in estimateDoc.Images.Items.Cast<ProjImageDoc>())
            {
                var photo = new PhotoModel(EstKey, imageRecord, cache, null);

                if (photo.FileShouldExistRemotely)
                {
                    photoNames.Add(_fileSystem.Path.GetFileName(photo.FileName));
                }

                if (photo.AnnotationFileShouldExistRemotely)
                {
                    photoNames.Add(_fileSystem.Path.GetFileName(photo.AnnotationFileName));
                }

                if (!string.IsNullOrEmpty(photo.ThumbnailFileName))
                {
                    photoNames.Add(_fileSystem.Path.GetFileName(photo.ThumbnailFileName));
                }
            }

            return photoNames;
        }

        private EstData LoadEstimate()
        {
            var estData = _xm8Operations.LoadEstDataFromTable(EstKey, out var errMsg);

            if (estData == null)
            {
                // A failed load becomes a Complete-type task exception carrying the loader's
                // message.
                throw new SyncQueueTaskException(SyncQueueTaskException.ErrorType.Complete, errMsg);
            }

            return estData;
        }

        private bool DoesEstimateContainUnexpectedMobileExternalFiles(EstimateDoc estimateDoc)
        {
            var cache = ProjectModel.GetPhotoAttachmentCache(EstKey);

            foreach (var imageRecord in estimateDoc.Images.Items.Cast<ProjImageDoc>())
            {
                var photo = new PhotoModel(EstKey, imageRecord, cache, null);

                // True when the main image or its annotation is not expected remotely but its file
                // exists in the mobile externals directory.
                if ((!photo.FileShouldExistRemotely && photo.MobileFileExistsInExternalsDirectory) || !photo.AnnotationFileShouldExistRemotely && photo.MobileAnnotationFileExistsInExternalsDirectory)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
