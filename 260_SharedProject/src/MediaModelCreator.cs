/*
 * Creates photo and video entries in one estimate and stores their media. Each public method first
 * appends an empty image or video document, with the next available ID, to the estimate's
 * collections. It then wraps that document in a PhotoModel or VideoModel, fills in name, date and
 * taker, and saves it. The Recovered variants rebuild entries for files already on disk and queue
 * them for sync instead of writing bytes. The estimate key and both document collections are
 * captured at construction, so an instance stays tied to the estimate it was built from.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.XactDocs;
using Shared.Caching;
using Shared.Data;
using Shared.IoC;
using Shared.Managers;
using Shared.Networking;
using Shared.Res;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Project
{
    public class MediaModelCreator
    {
        readonly IFileSystem _fileSystem;
        readonly IAttachmentCache _attachmentCache;
        readonly IEstimateSaver _estimateSaver;
        readonly EstimateKeyPlus _estKey;
        readonly ProjImagesDoc _projImagesDoc;
        readonly ProjVideosDoc _projVideosDoc;

        string VideosAttachmentPath => ProjectModel.GetFullVideosPath(_estKey);

        string DefaultTakenByName
        {
            get
            {
                var userName = GlobalXm8StateWrapper.Xm8State.UserRecord.Name;
                if (!string.IsNullOrEmpty(userName))
                    return userName;
                var fendanexID = FactoryManager.PreferenceFactory.Create().FendanexID;
                if (!string.IsNullOrEmpty(fendanexID))
                    return new System.Net.Mail.MailAddress(fendanexID).User;
                return RS.DEMO;
            }
        }

        string ApplicationIdentifier => FactoryManager.PreferenceFactory.Create().ApplicationIdentifier;

        public MediaModelCreator(EstData estData, IFileSystem fileSystem, IAttachmentCache attachmentCache,
        IEstimateSaver estimateSaver = null
        )
        {
            _fileSystem = fileSystem;
            _attachmentCache = attachmentCache;
            _estimateSaver = estimateSaver;
            _estKey = estData.ToKeyPlus();
            _projImagesDoc = estData.EstimateDoc.Images;
            _projVideosDoc = estData.EstimateDoc.Videos;
        }

        void CreateDirectoryIfNeeded(string directory)
        {
            if (!_fileSystem.Directory.Exists(directory))
                _fileSystem.Directory.CreateDirectory(directory);
        }

        public IMediaModel CreateAndSavePhoto(byte[] imageBytes, byte[] thumbnailBytes, DateTime dateTaken)
        {
            var imageDoc = CreateAndAddEmptyImageDocToEstimate();
            var model = new PhotoModel(_estKey, imageDoc, _attachmentCache, _estimateSaver)
            {
                Name = RS.LBL_IMAGE + imageDoc.ID.ToString(),
                DateTaken = new XWDateTime(dateTaken),
                TakenBy = DefaultTakenByName
            };
            if (imageBytes != null)
                model.Bytes = imageBytes;
            // A supplied thumbnail wins. Otherwise one is built from the image bytes, but only
            // when an IThumbnailBuilder resolves, because the is-pattern is false for null. With
            // neither, no thumbnail is set.
            if (thumbnailBytes != null)
                model.ThumbnailBytes = thumbnailBytes;
            else if (IoCContainer.Instance.Resolve<IThumbnailBuilder>() is IThumbnailBuilder thumbBuilder)
                model.ThumbnailBytes = thumbBuilder.BuildThumbnail(imageBytes);
            model.Save(true);
            return model;
        }

        public void CreateAndSaveRecoveredPhoto(FileInfoBase fileInfo)
        {
            // Built from the recovered file's name without its extension plus a JPG extension,
            // scoped to the project ID. The same path becomes the model's FileName and the entry
            // queued for sync.
            var attachmentFilePath = new CreateAttachmentOptions(_estKey?.ProjectID)
            {
                FileName = _fileSystem.Path.GetFileNameWithoutExtension(fileInfo.Name),
                Extension = "JPG"
            };
            var imageDoc = CreateAndAddEmptyImageDocToEstimate();
            var model = new PhotoModel(_estKey, imageDoc, _attachmentCache, _estimateSaver)
            {
// So that we upload the correct file
                FileName = attachmentFilePath.GetAttachmentPath(),
                Name = RS.LBL_IMAGE + imageDoc.ID.ToString(),
                DateTaken = new XWDateTime(File.GetCreationTime(fileInfo.FullName)),
                TakenBy = DefaultTakenByName
            };

            model.Save(true);
            model.AddMediaToSyncQueue(model.FileName);
        }

        /// <summary>
        /// The new document joins the estimate's image collection immediately, before the model
        /// wrapping it is built or saved.
        /// </summary>
        ProjImageDoc CreateAndAddEmptyImageDocToEstimate()
        {
            var imageDoc = new ProjImageDoc
            {
                ID = _projImagesDoc.NextAvailableId()
            };
            _projImagesDoc.Items.Add(imageDoc);
            return imageDoc;
        }

        public IMediaModel CreateAndSaveVideo(string temporaryFilePath, byte[] thumbnailBytes, byte[] stillImageBytes,
                                   int duration)
        {
            // The videos folder must exist before the thumbnail, still image and video file are
            // written into it.
            CreateDirectoryIfNeeded(VideosAttachmentPath);

            var videoDoc = CreateAndAddEmptyDocToEstimate();
            // The stored name is a fresh GUID followed by the temporary file's extension, so a
            // .mp4 source gives a name like "<guid>.mp4".
            videoDoc.S3FileName = Guid.NewGuid() + Path.GetExtension(temporaryFilePath);

            var model = new VideoModel(_estKey, videoDoc, _fileSystem, VideosAttachmentPath, _estimateSaver)
            {
                Bytes = null,
                Name = RS.VIDEO + videoDoc.ID.ToString(),
                DateTaken = new XWDateTime(DateTime.Now),
                TakenBy = DefaultTakenByName,
                Duration = duration
            };

            // The thumbnail and still image are written before the copy, so the catch block below
            // can remove all three files if copying fails.
            _fileSystem.File.WriteAllBytes(model.ThumbnailPath, thumbnailBytes);
            _fileSystem.File.WriteAllBytes(model.StillImagePath, stillImageBytes);

            try
            {
                using (Stream originalFile = _fileSystem.File.OpenRead(temporaryFilePath))
                using (Stream newFile = _fileSystem.File.OpenWrite(model.Path))
                    originalFile.CopyTo(newFile);
            }
            catch
            {
                // On a failed copy, the partial video, the thumbnail and the still image are
                // deleted. The document is taken back out of the collection and the original
                // exception is rethrown, so nothing is saved.
                _fileSystem.File.Delete(model.Path);
                _fileSystem.File.Delete(model.ThumbnailPath);
                _fileSystem.File.Delete(model.StillImagePath);
                _projVideosDoc.Items.Remove(videoDoc);
                throw;
            }
            finally
            {
                // The temporary source is deleted whether the copy succeeded or failed, so callers
                // cannot reuse it afterwards.
                _fileSystem.File.Delete(temporaryFilePath);
            }

            model.Save(true);
            return model;
        }

        public void CreateAndSaveRecoveredVideo(FileInfoBase fileInfo)
        {
            var videoDoc = CreateAndAddEmptyDocToEstimate();
            // FileName is the recovered file's own name, so no bytes are copied here. The model is
            // built without an estimate saver and only the entry is saved and queued.
            var model = new VideoModel(_estKey, videoDoc, _fileSystem, VideosAttachmentPath)
            {
                FileName = fileInfo.Name,
                Name = RS.VIDEO + videoDoc.ID.ToString(),
                DateTaken = new XWDateTime(File.GetCreationTime(fileInfo.FullName)),
                TakenBy = DefaultTakenByName
            };
            model.Save(true);
            model.AddMediaToSyncQueue(model.FileName);
        }

        /// <summary>
        /// Every new video document gets filter ID "-2" and records the current application
        /// identifier and the project ID as its origin. The project ID is null when the estimate
        /// key is null.
        /// </summary>
        ProjVideoDoc CreateAndAddEmptyDocToEstimate()
        {
            var videoDoc = new ProjVideoDoc
            {
                ID = _projVideosDoc.NextAvailableId(),
                FilterID = "-2",
                OriginalApplicationID = ApplicationIdentifier,
                OriginalProjectID = _estKey?.ProjectID
            };

            _projVideosDoc.Items.Add(videoDoc);
            return videoDoc;
        }
    }
}
