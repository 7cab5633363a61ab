/*
 * Runs a "save as new" of a stored estimate and moves its image attachments across to the
 * resulting estimate. SaveAsNewProject loads the estimate's bytes, sends them to the project API
 * while reporting progress, and loads the returned data into a new EstData. It then passes the
 * original estimate's images to UpdateQueuedImagesHandler and saves the new estimate locally as
 * local-only. UpdateNewProject applies already-received estimate data the same way and then
 * deletes the original through DeleteEstimateHandler. The static helpers copy image, annotation
 * and thumbnail files between two projects' Attachments folders, matching images by ID.
 */
using Shared.Data;
using Shared.Managers;
using Shared.Interfaces;
using System.Threading.Tasks;
using Shared.Networking.Errors;
using Shared.Networking.Api;
using Shared.Res;
using System;
using System.Collections.Generic;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.NetworkingModels;
using Shared.Xm8Operations;
using System.IO;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Core.Sys.XactDocs;
using Core.Sys;
using Shared.Util;
using TinyMessenger;
using System.Linq;
using Shared.Cryptography;

namespace Shared.Models
{
    public class SaveAsNewModel
    {
        #region Internal Variables        

        /// <summary>
        /// Selects which file name of a ProjImageDoc FileNameForImageDoc returns.
        /// </summary>
        private enum EstimateImageType
        {
            Image,
            Annotation,
            Thumbnail
        }

        private ITinyMessengerHub _messengerHub;
        /// <summary>
        /// Raised on each progress report after UpdateProgress has been set, so listeners read the
        /// new value from UpdateProgress.
        /// </summary>
        public Action ProgressUpdateHandler;
        /// <summary>
        /// Supplied by the caller, which receives the original estimate's key and images together
        /// with the new EstData.
        /// </summary>
        public Action<EstimatePrimaryKey, ProjImagesDoc, EstData> UpdateQueuedImagesHandler; // estKey
        /// <summary>
        /// Called by UpdateNewProject to remove the original estimate once its queued images have
        /// been handed over.
        /// </summary>
        public Action<EstimatePrimaryKey> DeleteEstimateHandler; // estKey

        #endregion

        #region Public Variables

        public float UpdateProgress { get; private set; }

        /// <summary>
        /// Holds the key being saved while SaveAsNewProject runs and is reset to null on each of
        /// its return paths.
        /// </summary>
        public EstimateKeyPlus EstKeyInProgress { get; private set; }

        #endregion

        #region Private Properties

        /// <summary>
        /// Resolved lazily: the messenger is registered if needed before the IoC lookup, and the
        /// result is cached in _messengerHub.
        /// </summary>
        private ITinyMessengerHub MessengerHub
        {
            get
            {
                if (_messengerHub == null)
                {
                    TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
                    _messengerHub = Shared.IoC.IoCContainer.Instance.Resolve<ITinyMessengerHub>();
                }

                return _messengerHub;
            }
        }

        #endregion

        #region Private Methods

        private Xm8EstimateOperations MakeOperations(int? instanceId, out IXm8State newXm8State)
        {
            newXm8State = GetXm8State(instanceId);
            return new Xm8EstimateOperations(newXm8State);
        }

        /// <summary>
        /// Reuses the global state when no instance is given or it already matches; otherwise it
        /// works on a copy set to that instance, so the global state's instance is never changed.
        /// </summary>
        private IXm8State GetXm8State(int? instanceId)
        {
            IXm8State state = GlobalXm8StateWrapper.Xm8State;
            if (instanceId != null && instanceId != state.Instance)
            {
                state = GlobalXm8StateWrapper.Xm8State.ConstructICopy() as IXm8State;
                if (state != null)
                {
                    state.SetInstance((int)instanceId);
                }
            }

            return state;
        }

        /// <summary>
        /// Success is signalled by an empty ErrorMessage on the returned response. If the API
        /// returns no ProjectEstData, nothing is saved and the response comes back with no error.
        /// </summary>
        public async Task<ProjectResponse> SaveAsNewProject(EstimateKeyPlus estKey, int? instanceId = null)
        {
            ProjectResponse response = new ProjectResponse();
            EstKeyInProgress = estKey;

            Xm8EstimateOperations xm8Operations = MakeOperations(instanceId, out var xm8State);

            // load the estimate to save as new from the Ixrerio DB
            byte[] bytes = xm8Operations.LoadEstBytesFromTable(estKey);

            // Send the estimate data to the network
            try
            {
                // ProgressHandler receives upload progress, which updates UpdateProgress and
                // raises ProgressUpdateHandler.
                response = await Networking.Api.NetworkApi.Resolve<IProjectApi>().Execute(
                    api => api.SaveAsNew(bytes, instanceId),
                    ProgressHandler);
            }
            catch (NetworkTaskException error)
            {
                // Unknown means the API sent its own text, which is passed on unchanged; every
                // other error type is mapped to a stock message.
                if (error.Error == NetworkTaskException.ErrorType.Unknown) // we have an error string returned by the API
                {
                    response.ErrorMessage = error.Message;
                }
                else // we have an error enum from NetworkTask
                {
                    response.ErrorMessage = NetworkTaskException.GetMessageForNetworkError(error.Error);
                }
            }

            if (string.IsNullOrEmpty(response.ErrorMessage))
            {
                // Create an estdata object from the estimate data returned from the API
                EstData saveAsEstData = new EstData(xm8State);
                if (response.ProjectEstData != null)
                {
                    // The original estimate is only loaded after the new data has been parsed, so
                    // a failed load of the original leaves no new estimate saved.
                    saveAsEstData.EstimateDoc.Load(response.ProjectEstData, true);

                    // Load the orig. estData
                    // We need the proj images to update the queued_images table
                    string errMsg;
                    EstData origEstData = xm8Operations.LoadEstDataFromTable(estKey, out errMsg);
                    if (origEstData == null)
                    {
                        response.ErrorMessage = errMsg;
                        // The in-progress key must also be cleared on this early return.
                        TaskInProgressReset();
                        return response;
                    }

                    // update the queued images table
                    UpdateQueuedImages(origEstData.ToKey(), origEstData.EstimateDoc.Images, saveAsEstData);

                    // Save the estimate to the Ixrerio db
                    var didSaveEstimateLocally = SaveEstimateLocally(saveAsEstData, response.CheckedOutBy, response.DateTimeLastSynced);
                    // CheckedOutBy and DateTimeLastSynced from the response are applied before
                    // saving; a failed save is reported with a generic message.
                    if (!didSaveEstimateLocally)
                    {
                        response.ErrorMessage = RS.SAVE_PROJECT_ERROR;
                    }
                }
            }

            TaskInProgressReset();
            return response;
        }

        /// <summary>
        /// Nothing is done if the original estimate cannot be loaded, and its error message is
        /// discarded. Queued images are updated before the original is deleted, and the new
        /// estimate is saved last.
        /// </summary>
        public void UpdateNewProject(EstimateKeyPlus origEstKey, byte[] newEstimateData, int? instanceId = null)
        {
            Xm8EstimateOperations xm8Operations = MakeOperations(instanceId, out var xm8State);

            // Create an estdata object from the new estimate data
            EstData saveAsEstData = new EstData(xm8State);
            saveAsEstData.EstimateDoc.Load(newEstimateData, true);

            // Load the orig. estData
            // We need the proj images to update the queued_images table
            string errMsg;
            EstData origEstData = xm8Operations.LoadEstDataFromTable(origEstKey, out errMsg);
            if (origEstData != null)
            {
                UpdateQueuedImages(origEstKey, origEstData.EstimateDoc.Images, saveAsEstData);
                // Clear out the orig. estimate and associated records (queued db and actual images)
                DeleteEstimateHandler?.Invoke(origEstKey);
                UpdateEstimate(saveAsEstData);
            }
        }

        private void ProgressHandler(float percentage)
        {
            UpdateProgress = percentage;
            ProgressUpdateHandler?.Invoke();
        }

        private void UpdateQueuedImages(EstimatePrimaryKey estKey, ProjImagesDoc images, EstData saveAsEstData)
        {
            UpdateQueuedImagesHandler?.Invoke(estKey, images, saveAsEstData);
        }

        private void TaskInProgressReset()
        {
            EstKeyInProgress = null;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Blank CheckedOutBy values and null or empty sync times are ignored, so the existing
        /// values in the estimate are kept. A null estData returns false without saving.
        /// </summary>
        private bool SaveEstimateLocally(EstData estData, string checkedOutBy, XWDateTime lastDateTimeSynced)
        {
            if (estData != null)
            {
                if (!string.IsNullOrWhiteSpace(checkedOutBy))
                {
                    estData.EstimateDoc.Info.CheckedOutBy = checkedOutBy;
                }
                if (lastDateTimeSynced != null && !lastDateTimeSynced.IsEmpty)
                {
                    estData.EstimateDoc.Info.DateTimeLastSynced = lastDateTimeSynced;
                }

                return UpdateEstimate(estData);
            }

            return false;
        }

        /// <summary>
        /// Every estimate saved through this model is marked LocalOnly. It is saved through
        /// operations built on the estimate's own Xm8State.
        /// </summary>
        private bool UpdateEstimate(EstData estData)
        {
            // Change the status to local only
            estData.EstimateDoc.Info.Status = ProjectStatus.LocalOnly;

            // Save the estimate to the Ixrerio DB
            Xm8EstimateOperations xm8Operations = new Xm8EstimateOperations(estData.Xm8State);
            bool saved = xm8Operations.SaveEstimate(estData);
            return saved;
        }

        /// <summary>
        /// Image and annotation files are only copied when their names appear in fileNames. The
        /// thumbnail of each source image is copied whatever fileNames holds. Files are matched to
        /// the target estimate's images by image ID.
        /// </summary>
        public static void MoveAndAttachEstDataImages(List<string> fileNames, EstimatePrimaryKey fromEstKey, ProjImagesDoc fromImages, EstData toEstData)
        {
            // Prepare paths for moving the image files
            // Move... = copy from 1 path to another and delete from the orig. path
            IPreferences preferences = FactoryManager.PreferenceFactory.Create();
            string fromAttachmentsPath = Path.Combine(preferences.DataDir, fromEstKey.GetProjectIDFolder(), "Attachments");
            string toAttachmentsPath = Path.Combine(preferences.DataDir, toEstData.ToKey().GetProjectIDFolder(), "Attachments");

            foreach (ProjImageDoc image in fromImages.Items)
            {
                MoveAttachedImages(fileNames, image, fromAttachmentsPath, toAttachmentsPath, toEstData);
                // Update the thumbnail for the target estimate
                byte[] thumbnailBytes = GetImageBytes(image.GetThumbnailImageFile(false), fromAttachmentsPath);
                UpdateTargetEstimate(thumbnailBytes, image.ID, toEstData, toAttachmentsPath, EstimateImageType.Thumbnail);
            }
        }

        private static void MoveAttachedImages(List<string> fileNames, ProjImageDoc imgDoc, string fromAttachmentsPath, string toAttachmentsPath, EstData toEstData)
        {
            // With an empty list, no image or annotation file is copied, but the caller still
            // copies thumbnails.
            if (fileNames.Count == 0)
            {
                return;
            }

            string fromFileName;

            // Move the Attachments from the project into the new estimate
            // 1 - image file
            fromFileName = imgDoc.GetImageFile(false);
            if (fileNames.Contains(fromFileName))
            {
                byte[] imageBytes = GetImageBytes(fromFileName, fromAttachmentsPath);
                UpdateTargetEstimate(imageBytes, imgDoc.ID, toEstData, toAttachmentsPath, EstimateImageType.Image);
            }

            // 2 - annotation file
            fromFileName = imgDoc.GetAnnotationImageFile(false);
            if (fileNames.Contains(fromFileName))
            {
                byte[] annotationBytes = GetImageBytes(fromFileName, fromAttachmentsPath);
                UpdateTargetEstimate(annotationBytes, imgDoc.ID, toEstData, toAttachmentsPath, EstimateImageType.Annotation);
            }
        }

        /// <summary>
        /// Skips empty or missing source bytes, as well as IDs that have no image in the target.
        /// The file name comes from the target image, not the source.
        /// </summary>
        private static void UpdateTargetEstimate(byte[] bytes, int id, EstData target, string attachmentsPath, EstimateImageType type)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return;
            }

            var targetImgDoc = target.EstimateDoc.Images.Items.FirstOrDefault(image => image.ID == id);
            string filename = FileNameForImageDoc(targetImgDoc as ProjImageDoc, type, target.EstimateDoc.Info.ProjectGUID);
            if (targetImgDoc != null && !string.IsNullOrEmpty(filename))
            {
                WriteImageBytesToPath(bytes, attachmentsPath, filename);
            }
        }

        private static string FileNameForImageDoc(ProjImageDoc imgDoc, EstimateImageType type, string projectGuid)
        {
            if (type == EstimateImageType.Image)
            {
                return imgDoc?.GetImageFile(false);
            }

            if (type == EstimateImageType.Annotation)
            {
                return imgDoc?.GetAnnotationImageFile(false);
            }

            if (type == EstimateImageType.Thumbnail)
            {
                // When the target has no thumbnail name yet, one is requested using options built
                // from the target project's GUID.
                string thumbnailPath = imgDoc?.GetThumbnailImageFile(false);
                if (string.IsNullOrEmpty(thumbnailPath))
                {
                    CreateAttachmentOptions createAttachmentOptions = new CreateAttachmentOptions(projectGuid);
                    thumbnailPath = imgDoc?.GetThumbnailImageFile(createAttachmentOptions.Create);
                }
                return thumbnailPath;
            }

            return null;
        }

        /// <summary>
        /// Returns null for an empty name or a missing file, which UpdateTargetEstimate treats as
        /// nothing to copy.
        /// </summary>
        private static byte[] GetImageBytes(string fileName, string attachmentsPath)
        {
            var cipher = new CryptoFileSystem();

            if (!string.IsNullOrEmpty(fileName))
            {
                string transferFile = cipher.Path.Combine(attachmentsPath, fileName);
                if (cipher.File.Exists(transferFile))
                {
                    return cipher.File.ReadAllBytes(transferFile);
                }
            }

            return null;
        }

        /// <summary>
        /// Creates the folder if needed. An existing file is never overwritten; in that case false
        /// is returned and the file is left unchanged.
        /// </summary>
        private static bool WriteImageBytesToPath(byte[] imageBytes, string attachmentsPath, string fileName)
        {
            var cipher = new CryptoFileSystem();

            // Add the file bytes to the given path
            if (!cipher.Directory.Exists(attachmentsPath))
            {
                cipher.Directory.CreateDirectory(attachmentsPath);
            }

            string filePath = cipher.Path.Combine(attachmentsPath, fileName);
            if (!cipher.File.Exists(filePath))
            {
                cipher.File.WriteAllBytes(filePath, imageBytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns at most one pair. For example, ("A","B") gives {A→B}, while ("A","A") or an
        /// empty GUID gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> GetGUIDPairIfDifferent(string oldGUID, string newGUID)
        {
            Dictionary<string, string> guidReplacements = new Dictionary<string, string>();

            // Keep track of what the original guid was changed to
            if (!oldGUID.IsNullOrEmpty() && !newGUID.IsNullOrEmpty() && oldGUID != newGUID)
            {
                guidReplacements.Add(oldGUID, newGUID);
            }

            return guidReplacements;
        }

        #endregion
    }
}
