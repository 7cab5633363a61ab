/*
 * Wraps one video document for editing and sync. Date taken, taker, description and name are
 * copied out at construction and written back only by SaveDataFields. File name, duration, ID and
 * origin fields read and write the document directly. Save pushes the copied fields, queues the
 * file for upload when dirty, and can save the estimate. Thumbnail and still image names are
 * derived from the video file name, and their bytes are loaded lazily from the attachments folder.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using Core.Interface.ITables;
using Core.Sys;
using Shared.Caching;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Ixrerio.Data.ProjDoc;

namespace Shared.Project
{
    public class VideoModel : IVideoModel
    {
        private readonly string _projectGUID;
        private readonly ProjVideoDoc _video;
        private readonly IFileSystem _fileSystem;
        private readonly string _attachmentsPath;
        private readonly IEstimateSaver _estimateSaver;
        private byte[] _videoBytes;
        private byte[] _thumbnailBytes;
        private byte[] _stillImageBytes;

        public VideoModel(string projectGUID, ProjVideoDoc video, System.IO.Abstractions.IFileSystem fileSystem, string attachmentsPath, IEstimateSaver estimateSaver = null)
        {
            _projectGUID = projectGUID;
            _video = video;
            _fileSystem = fileSystem;
            _attachmentsPath = attachmentsPath;
            _estimateSaver = estimateSaver;
            // Starting dirty means the first Save on any new instance queues an upload, even if
            // Bytes was never assigned.
            IsDirty = true;
            DateTaken = new XWDateTime(_video.DateTaken);
            TakenBy = _video.TakenBy;
            Description = _video.Desc;
            Name = _video.Type;
        }

        public bool IsDirty { get; private set; }

        public int ID => _video.ID;

        public string FilterID => _video.FilterID;

        /// <summary>
        /// Videos never report an annotation.
        /// </summary>
        public bool HasAnnotation => false;

        public string ThumbnailFileName => DetermineThumbnailFileName(FileName);

        /// <summary>
        /// Returns the derived name without checking that the file exists.
        /// </summary>
        public string ExistingThumbnailFileName => ThumbnailFileName;

        /// <summary>
        /// Will return just filename (without full path) of placeholder image
        /// </summary>
        public string StillImageName => DetermineStillFileName(FileName);

        /// <summary>
        /// Returns full file path
        /// </summary>
        public string Path => _fileSystem.Path.Combine(_attachmentsPath, FileName);

        /// <summary>
        /// Full thumbnail path (attachmentsPath + thumbnailFileName)
        /// </summary>
        public string ThumbnailPath => _fileSystem.Path.Combine(_attachmentsPath, ThumbnailFileName);

        /// <summary>
        /// Full placeholder path (attachmentsPath + stillFileName)
        /// </summary>
        public string StillImagePath => _fileSystem.Path.Combine(_attachmentsPath, StillImageName);


        public string FileExtension
        {
            get => System.IO.Path.GetExtension(FileName);
            // Rewrites the document's file name, so "a.mp4" set to ".mov" becomes "a.mov". The
            // derived thumbnail and still names follow the change.
            set => FileName = System.IO.Path.ChangeExtension(FileName, value);
        }

        public int Duration
        {
            get => _video.Duration;
            set => _video.Duration = value;
        }

        public byte[] Bytes
        { 
            get => _videoBytes;
            set
            {
                _videoBytes = value;
                // Marks the model so the next Save queues the file for upload.
                IsDirty = true;
            }
        }

        public byte[] ThumbnailBytes
        {
            get
            {
                if (_thumbnailBytes == null)
                {
                    // Loaded on first read. A missing file yields null, so a later read tries the
                    // disk again.
                    _thumbnailBytes = GetImageBytes(ThumbnailPath);
                }

                return _thumbnailBytes;
            }
            // Assigning replaces the cached bytes without writing any file.
            set => _thumbnailBytes = value;
        }

        public byte[] StillImageBytes
        {
            get
            {
                if (_stillImageBytes == null)
                {
                    // Same lazy load as the thumbnail; a missing file leaves the cache null for
                    // another attempt.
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
            get => _video.S3FileName;
            set => _video.S3FileName = value;
        }

        public string ApplicationId
        {
            get => _video.OriginalApplicationID;
            set => _video.OriginalApplicationID = value;
        }

        public string ProjectID
        {
            get => _video.OriginalProjectID;
            set => _video.OriginalProjectID = value;
        }

        public bool FileExists => _fileSystem.File.Exists(Path);

        internal ProjVideoDoc VideoDoc => _video;

        public void Save(bool saveToEstimate = true)
        {
            // Fields are copied into the document before the estimate save below, so that save
            // includes them.
            SaveDataFields();
            SaveVideoIfDirty();

            if (saveToEstimate)
            {
                // Bulk callers pass false and save the estimate once themselves.
                _estimateSaver?.SaveEstimate();
            }
        }

        /// <summary>
        /// Does not delete the video record, only deletes actual file
        /// </summary>
        public void DeleteFile()
        {
            if (FileExists)
            {
                _fileSystem.File.Delete(Path);
            }
        }

        public void SaveDataFields()
        {
            _video.DateTaken = DateTaken;
            _video.TakenBy = TakenBy;
            _video.Desc = Description;
            _video.Type = Name;
        }

        private void SaveVideoIfDirty()
        {
            if (IsDirty)
            {
                AddMediaToSyncQueue(FileName);
                // Cleared only after the enqueue returns, so an exception while queueing leaves
                // the model dirty.
                IsDirty = false;
            }
        }

        private byte[] GetImageBytes(string path)
        {
            return _fileSystem.File.Exists(path) ? _fileSystem.File.ReadAllBytes(path) : null;
        }

        public void AddMediaToSyncQueue(string fileName)
        {
            var queueManager = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
            var taskBuilder = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
            // Services are resolved on each call. The builder needs the project GUID before the
            // attachment task is added, and Build yields the item that is queued.
            taskBuilder.ProjectGUID = _projectGUID;
            taskBuilder.AddAttachmentAWSQueueTask(fileName, Core.Data.AttachmentTypeEnum.Video);
            var queueItem = taskBuilder.Build();
            queueManager.Enqueue(queueItem);
        }

        public static string DetermineThumbnailFileName(string videoFileName)
        {
            // Passing null strips the extension: "abc.mp4" becomes "abc", giving "abc_TN.jpg".
            var fileNameWithoutExtension = System.IO.Path.ChangeExtension(videoFileName, null);
            return fileNameWithoutExtension + "_TN.jpg";
        }

        public static string DetermineStillFileName(string videoFileName)
        {
            var fileNameWithoutExtension = System.IO.Path.ChangeExtension(videoFileName, null);
            // "abc.mp4" gives "abc.jpg".
            return fileNameWithoutExtension + ".jpg";
        }
    }
}
