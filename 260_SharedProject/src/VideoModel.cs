/*
 * Wraps one video document for editing, file access and upload. Duration, FileName, ApplicationId
 * and ProjectID write straight through to the document. DateTaken, TakenBy, Description and Name
 * are buffered copies that reach the document only through SaveDataFields. Paths and the thumbnail
 * and still-image names are derived from the video file name under the attachments folder. Image
 * bytes are read lazily from those paths. IsDirty starts true, so the first Save queues an upload,
 * and setting Bytes marks the model dirty again.
 */
using System;
using Core.Sys;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using System.IO;
using Ixrerio.Data.ProjDoc;
using System.IO.Abstractions;
using Core.Data;
using Ixrerio.Interface.ITables;

namespace Shared.Project
{
    public class VideoModel : IVideoModel, IMediaModel
    {
        #region Class Variables
        private readonly EstimateKeyPlus _estKey;
        private readonly ProjVideoDoc _video;
        private readonly IFileSystem _fileSystem;
        private readonly string _attachmentsPath;
        private readonly IEstimateSaver _estimateSaver;
        private byte[] _videoBytes;
        private byte[] _thumbnailBytes;
        private byte[] _stillImageBytes;
        #endregion

        #region Init
        public VideoModel(
            EstimateKeyPlus estKey,
            ProjVideoDoc video,
            IFileSystem fileSystem,
            string attachmentsPath,
            IEstimateSaver estimateSaver = null)
        {
            _estKey = estKey;
            _video = video;
            _fileSystem = fileSystem;
            _attachmentsPath = attachmentsPath;
            _estimateSaver = estimateSaver;

            IsDirty = true; //Give it an initial push to S3
            
            // These four buffered fields go back to the document only in SaveDataFields, so
            // unsaved edits are lost if the model is discarded.
            DateTaken = new XWDateTime(_video.DateTaken);
            TakenBy = _video.TakenBy;
            Description = _video.Desc;
            Name = _video.Type;
        }
        #endregion

        #region Properties
        public bool IsDirty { get; private set; }
        public int ID => _video.ID;
        public string FilterID => _video.FilterID;
        public string ThumbnailFileName => DetermineThumbnailFileName(FileName);
        public string StillImageName => DetermineStillFileName(FileName);
        public string Path => _fileSystem.Path.Combine(_attachmentsPath, FileName);
        public string ThumbnailPath => _fileSystem.Path.Combine(_attachmentsPath, ThumbnailFileName);
        public string StillImagePath => _fileSystem.Path.Combine(_attachmentsPath, StillImageName);
        public string FileExtension
        {
            get
            {
                return System.IO.Path.GetExtension(FileName);
            }
            set
            {
                // For example, "clip.mp4" with ".mov" or "mov" becomes "clip.mov".
                FileName = System.IO.Path.ChangeExtension(FileName, value);
            }
        }
        public int Duration 
        {
            get { return _video.Duration; }
            set { _video.Duration = value; }
        }
        public byte[] Bytes
        {
            get { return _videoBytes; }
            set
            {
                _videoBytes = value;
                // Marks the model dirty, so the next Save queues another upload.
                IsDirty = true;
            }
        }
        public byte[] ThumbnailBytes
        {
            get
            {
                // A missing file leaves the cache null, so the read is retried on the next get.
                if (_thumbnailBytes == null)
                {
                    _thumbnailBytes = GetImageBytes(ThumbnailPath);
                }

                return _thumbnailBytes;
            }
            set { _thumbnailBytes = value; }
        }
        public byte[] StillImageBytes
        {
            get
            {
                if (_stillImageBytes == null)
                {
                    _stillImageBytes = GetImageBytes(StillImagePath);
                }

                return _stillImageBytes;
            }
        }
        public XWDateTime DateTaken { get; set; }
        public string TakenBy { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public string FileName
        {
            // Writes straight through to the document, so Path and the derived names change as
            // soon as this is set.
            get { return _video.S3FileName; }
            set { _video.S3FileName = value; }
        }
        public string ApplicationId
        {
            get { return _video.OriginalApplicationID; }
            set { _video.OriginalApplicationID = value; }
        }
        public string ProjectID
        {
            get { return _video.OriginalProjectID; }
            set { _video.OriginalProjectID = value; }
        }
        public bool FileExistsLocally => _fileSystem.File.Exists(Path);
        /// <summary>
        /// True whenever a file name is set; nothing remote is checked.
        /// </summary>
        public bool FileShouldExistRemotely => !string.IsNullOrEmpty(FileName);
        public bool ThumbnailFileExistsLocally => _fileSystem.File.Exists(ThumbnailPath);
        #endregion

        #region Internal Properties
        internal ProjVideoDoc VideoDoc => _video;
        #endregion

        #region IMediaModel Implementation
        public void Save(bool saveToEstimate = true)
        {
            // Fields are copied back first, then an upload is queued if dirty, then the estimate
            // is saved when asked. The album helper passes false so that it can save once per
            // batch.
            SaveDataFields();
            SaveVideoIfDirty();

            if (saveToEstimate)
            {
                _estimateSaver?.SaveEstimate();
            }
        }

        public void DeleteFile()
        {
            if (FileExistsLocally)
            {
                _fileSystem.File.Delete(Path);
            }
        }
        #endregion

        #region Internal Methods
        public void SaveDataFields()
        {
            _video.DateTaken = DateTaken;
            _video.TakenBy = TakenBy;
            _video.Desc = Description;
            _video.Type = Name;
        }
        #endregion

        #region Private Methods
        private void SaveVideoIfDirty()
        {
            if (IsDirty)
            {
                // Only the video file is queued here; the thumbnail and still image are not.
                AddMediaToSyncQueue(FileName);
                IsDirty = false;
            }
        }
        
        private byte[] GetImageBytes(string path)
        {
            return _fileSystem.File.Exists(path) ? _fileSystem.File.ReadAllBytes(path) : null;
        }

        public void AddMediaToSyncQueue(string fileName)
        {
            var estimateQueueManager = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
            var queueItemBuilder = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
            // EstKey must be set on the builder before the task is added and built. The builder
            // and queue manager are resolved from the IoC container on each call.
            queueItemBuilder.EstKey = _estKey;
            queueItemBuilder.AddAttachmentAWSQueueTask(fileName, AttachmentTypeEnum.Video, false);
            var queueItem = queueItemBuilder.Build();
            estimateQueueManager.Enqueue(queueItem);
        }
        #endregion
        #region Public Static Methods
        public static string DetermineThumbnailFileName(string videoFileName)
        {
            // For example, "clip.mp4" gives "clip_TN.jpg", and DetermineStillFileName gives
            // "clip.jpg".
            return System.IO.Path.ChangeExtension(videoFileName, null) + "_TN.jpg";
        }

        public static string DetermineStillFileName(string videoFileName)
        {
            return System.IO.Path.ChangeExtension(videoFileName, null) + ".jpg";
        }

        #endregion
    }
}
