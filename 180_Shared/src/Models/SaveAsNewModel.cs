/*
 * Saves a stored estimate as a new project on the server and writes the returned estimate into the
 * local tables, reporting upload progress and the in-progress codes through public properties and
 * a callback. SaveAsNewProject and UpdateNewProject both load the original estimate, raise
 * UpdateQueuedImagesHandler with its GUID and images, and save the new estimate with status Open;
 * UpdateNewProject takes bytes already received and also raises DeleteEstimateHandler. The static
 * helpers copy attachment files between the two projects' Attachments folders through
 * CryptoFileSystem, matching images by ID. Operations run against the global state or a copy bound
 * to a requested instance.
 */
using Core.Sys;
using Core.Sys.XactDocs;
using Newtonsoft.Json;
using Shared.Cryptography;
using Shared.Data;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Logging;
using Shared.Managers;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TinyMessenger;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Shared.Xm8Operations;

namespace Shared.Models
{
    public class SaveAsNewModel
    {
        /// <summary>
        /// Resolved on first use of MessengerHub, after registering the messenger in the IoC
        /// container if needed.
        /// </summary>
        private ITinyMessengerHub _messengerHub;

        public Action ProgressUpdateHandler;

        public Action<string, string, string, ProjImagesDoc, EstData> UpdateQueuedImagesHandler;

        public Action<string, string> DeleteEstimateHandler;

        /// <summary>
        /// Last value received from the network progress callback; clearing the in-progress codes
        /// does not reset it.
        /// </summary>
        public float UpdateProgress { get; private set; }

        /// <summary>
        /// Set at the start of SaveAsNewProject and cleared to empty strings by TaskInProgressReset
        /// before either of its returns.
        /// </summary>
        public string ProfileCodeInProgress { get; private set; }

        public string ProjectCodeInProgress { get; private set; }

        private ITinyMessengerHub MessengerHub
        {
            get
            {
                if (_messengerHub == null)
                {
                    TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
                    _messengerHub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
                }

                return _messengerHub;
            }
        }

        private Xm8EstimateOperations MakeOperations(int? instanceId, out IXm8State newXm8State)
        {
            newXm8State = GetXm8State(instanceId);
            return new Xm8EstimateOperations(newXm8State);
        }

        /// <summary>
        /// Without an instance id, or with one equal to the global state's instance, the global
        /// state is used as is; otherwise a copy is made and bound to the requested instance, e.g.
        /// id 3 against global instance 1 yields a copy set to 3.
        /// </summary>
        private IXm8State GetXm8State(int? instanceId)
        {
            var state = GlobalXm8StateWrapper.Xm8State;
            if (instanceId.HasValue && instanceId != state.Instance)
            {
                state = state.ConstructICopy() as IXm8State;
                if (state != null)
                {
                    state.SetInstance(instanceId.Value);
                }
            }

            return state;
        }

        /// <summary>
        /// Attempts to save as new, and retrieves a <see cref="ProjectResponse"/>.
        /// </summary>
        /// <param name="profileCode">Local profile code.</param>
        /// <param name="projectCode">Local project code.</param>
        /// <param name="instanceId">Optional instance id to operate in a specific instance.</param>
        /// <returns>Returns a <see cref="ProjectResponse"/> instance.</returns>
        public async Task<ProjectResponse> SaveAsNewProject(string profileCode, string projectCode, int? instanceId = null)
        {
            // A fresh response is kept so that a caught network error can be recorded on it and
            // returned rather than thrown.
            var response = new ProjectResponse();
            ProfileCodeInProgress = profileCode;
            ProjectCodeInProgress = projectCode;
            IXm8State xm8State;
            var xm8Operations = MakeOperations(instanceId, out xm8State);
            // The request body is the original estimate's stored bytes, read from the table of the
            // chosen state.
            var bytes = xm8Operations.LoadEstBytesFromTable(profileCode, projectCode);

            try
            {
                response = await NetworkApi.Resolve<IProjectApi>().Execute(api => api.SaveAsNew(bytes, instanceId), ProgressHandler);
            }
            catch (NetworkTaskException exception)
            {
                // Generic errors keep the exception's own message; other error types are mapped to
                // a standard network message.
                if (exception.Error == NetworkTaskException.ErrorType.Generic)
                {
                    response.ErrorMessage = exception.Message;
                }
                else
                {
                    response.ErrorMessage = NetworkTaskException.GetMessageForNetworkError(exception.Error);
                }
            }

            if (string.IsNullOrEmpty(response.ErrorMessage))
            {
                var saveAsEstData = new EstData(xm8State);
                // With no error but no estimate data in the response, nothing is saved locally and
                // the response is returned unchanged.
                if (response.ProjectEstData != null)
                {
                    saveAsEstData.EstimateDoc.Load(response.ProjectEstData, true);

                    string error;
                    // The original is loaded for its project GUID and image list; if that fails,
                    // its load error becomes the response message and the codes are cleared before
                    // returning.
                    var originalEstData = xm8Operations.LoadEstDataFromTable(profileCode, projectCode, out error);
                    if (originalEstData == null)
                    {
                        response.ErrorMessage = error;
                        TaskInProgressReset();
                        return response;
                    }

                    UpdateQueuedImages(profileCode, projectCode, originalEstData.EstimateDoc.Info.ProjectGUID, originalEstData.EstimateDoc.Images, saveAsEstData);

                    // The server's checked-out user and last-synced time replace the loaded values
                    // only when present; a failed local save turns into a generic save error
                    // message.
                    if (!SaveEstimateLocally(saveAsEstData, response.CheckedOutBy, response.DateTimeLastSynced))
                    {
                        response.ErrorMessage = Res.RS.SAVE_PROJECT_ERROR;
                    }
                }
            }

            TaskInProgressReset();
            return response;
        }

        /// <summary>
        /// Takes the project code before the profile code, and DeleteEstimateHandler receives them
        /// in that same order. If the original estimate cannot be loaded, neither handler runs and
        /// the new estimate is not saved.
        /// </summary>
        public void UpdateNewProject(string originalProjectCode, string originalProfileCode, byte[] newEstimateData, int? instanceId = null)
        {
            IXm8State xm8State;
            var xm8Operations = MakeOperations(instanceId, out xm8State);

            var saveAsEstData = new EstData(xm8State);
            saveAsEstData.EstimateDoc.Load(newEstimateData, true);

            string error;
            var originalEstData = xm8Operations.LoadEstDataFromTable(originalProfileCode, originalProjectCode, out error);
            
            if (originalEstData != null)
            {
                UpdateQueuedImages(originalProfileCode, originalProjectCode, originalEstData.EstimateDoc.Info.ProjectGUID, originalEstData.EstimateDoc.Images, saveAsEstData);
                DeleteEstimateHandler?.Invoke(originalProjectCode, originalProfileCode);

                // The new estimate is saved only after both handlers have returned.
                UpdateEstimate(saveAsEstData);
            }
        }

        /// <summary>
        /// Passed to the network call; records the value and then notifies the listener, which can
        /// read UpdateProgress when notified.
        /// </summary>
        private void ProgressHandler(float percentage)
        {
            UpdateProgress = percentage;

            if (ProgressUpdateHandler != null)
            {
                ProgressUpdateHandler();
            }
        }

        private enum EstimateImageType
        {
            Image,
            Annotation,
            Thumbnail,
        }

        private void UpdateQueuedImages(string profileCode, string projectCode, string projectGUID, ProjImagesDoc images, EstData saveAsEstData)
        {
            if (UpdateQueuedImagesHandler != null)
            {
                UpdateQueuedImagesHandler(profileCode, projectCode, projectGUID, images, saveAsEstData);
            }
        }

        private void TaskInProgressReset()
        {
            ProjectCodeInProgress = string.Empty;
            ProfileCodeInProgress = string.Empty;
        }

        /// <summary>
        /// Returns false for null data; otherwise copies a non-blank checked-out user and a
        /// non-empty sync time onto the info and returns the result of saving.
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
        /// Forces status Open on every new estimate saved here, then saves through operations built
        /// on the estimate's own state, so an instance-bound copy stays in use.
        /// </summary>
        private bool UpdateEstimate(EstData estData)
        {
            estData.EstimateDoc.Info.Status = ProjectStatus.Open;

            var xm8Operations = new Xm8EstimateOperations(estData.Xm8State);

            return xm8Operations.SaveEstimate(estData);
        }

        /// <summary>
        /// For each source image, the image and annotation files are copied only when their names
        /// appear in fileNames, while the thumbnail is always attempted; each file goes to the
        /// target image with the same ID. Both folders are DataDir/&lt;project
        /// GUID&gt;/Attachments.
        /// </summary>
        public static void MoveAndAttachEstDataImages(List<string> fileNames, string fromProjectGUID, ProjImagesDoc fromImages, EstData toEstData)
        {
            var preferences = FactoryManager.PreferenceFactory.Create();
            string fromAttachmentsPath = Path.Combine(preferences.DataDir, fromProjectGUID, "Attachments");
            string toAttachmentsPath = Path.Combine(preferences.DataDir, toEstData.EstimateDoc.Info.ProjectGUID, "Attachments");
            foreach (var fromImageDoc in fromImages.Items)
            {
                var imgDoc = (ProjImageDoc)fromImageDoc;
                MoveAttachedImages(fileNames, imgDoc, fromAttachmentsPath, toAttachmentsPath, toEstData);
                var thumbnailBytes = GetImageBytes(imgDoc.GetThumbnailImageFile(), fromAttachmentsPath);

                UpdateTargetEstimate(thumbnailBytes, imgDoc.ID, toEstData, toAttachmentsPath, EstimateImageType.Thumbnail);
            }
        }

        private static void MoveAttachedImages(List<string> fileNames, ProjImageDoc imgDoc, string fromAttachmentsPath, string toAttachmentsPath, EstData toEstData)
        {
            // An empty list skips the image and annotation copies, but the caller still copies the
            // thumbnail.
            if (fileNames.Count == 0)
            {
                return;
            }

            var imageFileName = imgDoc.GetImageFile();

            if (fileNames.Contains(imageFileName))
            {
                UpdateTargetEstimate(GetImageBytes(imageFileName, fromAttachmentsPath), imgDoc.ID, toEstData, toAttachmentsPath, EstimateImageType.Image);
            }

            imageFileName = imgDoc.GetAnnotationImageFile();

            if (fileNames.Contains(imageFileName))
            {
                UpdateTargetEstimate(GetImageBytes(imageFileName, fromAttachmentsPath), imgDoc.ID, toEstData, toAttachmentsPath, EstimateImageType.Annotation);
            }
        }

        /// <summary>
        /// Missing or empty source bytes, no target image with the same ID, or no target file name
        /// all leave the target untouched. The name comes from the target image doc, so the copied
        /// file follows the new project's naming.
        /// </summary>
        private static void UpdateTargetEstimate(byte[] bytes, int id, EstData target, string attachmentsPath, EstimateImageType type)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return;
            }

            var image = target.EstimateDoc.Images.Items.FirstOrDefault(img => img.ID == id);

            var targetImagePath = FileNameForImageDoc(image as ProjImageDoc, type, target.Estimate.Info.ProjectGUID);
            if (image != null && !string.IsNullOrEmpty(targetImagePath))
            {
                WriteImageBytesToPath(bytes, attachmentsPath, targetImagePath);
            }
        }

        private static string FileNameForImageDoc(ProjImageDoc imgDoc, EstimateImageType type, string projectGuid)
        {
            switch (type)
            {
                case EstimateImageType.Image:
                    return imgDoc?.GetImageFile();

                case EstimateImageType.Annotation:
                    return imgDoc?.GetAnnotationImageFile();

                case EstimateImageType.Thumbnail:

                    // ImgDoc is not model as doc, so calling GetThumbnailImageFile without any param won't build the Thumbnail file name, so we need to do it explicitly.
                    var imageFile = imgDoc?.GetThumbnailImageFile();

                    if (string.IsNullOrEmpty(imageFile))
                    {
                        var options = new CreateAttachmentOptions(projectGuid);
                        imageFile = imgDoc?.GetThumbnailImageFile(options);
                    }

                    return imageFile;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns null for an empty name or a file that does not exist, which UpdateTargetEstimate
        /// treats as nothing to copy.
        /// </summary>
        private static byte[] GetImageBytes(string fileName, string attachmentsPath)
        {
            var cryptoFileSystem = new CryptoFileSystem();
            if (!string.IsNullOrEmpty(fileName))
            {
                var imagePath = cryptoFileSystem.Path.Combine(attachmentsPath, fileName);
                if (cryptoFileSystem.File.Exists(imagePath))
                {
                    return cryptoFileSystem.File.ReadAllBytes(imagePath);
                }
            }

            return null;
        }

        /// <summary>
        /// Creates the folder when absent; an existing file is never overwritten and false is
        /// returned, with true returned only after a write.
        /// </summary>
        private static bool WriteImageBytesToPath(byte[] imageBytes, string attachmentsPath, string fileName)
        {
            var cryptoFileSystem = new CryptoFileSystem();
            if (!cryptoFileSystem.Directory.Exists(attachmentsPath))
            {
                cryptoFileSystem.Directory.CreateDirectory(attachmentsPath);
            }

            var filePath = cryptoFileSystem.Path.Combine(attachmentsPath, fileName);
            if (!cryptoFileSystem.File.Exists(filePath))
            {
                cryptoFileSystem.File.WriteAllBytes(filePath, imageBytes);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Yields a one-entry map from old to new only when both are non-empty and differ; for
        /// example "A","B" gives {A: B}, while "A","A" or an empty value gives an empty map.
        /// </summary>
        public static Dictionary<string, string> GetGUIDPairIfDifferent(string oldGUID, string newGUID)
        {
            var roofingGUIDMap = new Dictionary<string, string>();
            if (!oldGUID.IsNullOrEmpty() && !newGUID.IsNullOrEmpty() && oldGUID != newGUID)
            {
                roofingGUIDMap.Add(oldGUID, newGUID);
            }

            return roofingGUIDMap;
        }
    }
}
