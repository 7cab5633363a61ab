/*
 * Presents an estimate's videos as an album, optionally narrowed to one FilterID. The helper works
 * on a cached list that stays empty until UpdateMediaList fills it from the videos document, and
 * all index arguments refer to that list. Adding stamps each video with the helper's FilterID,
 * saves the model without saving the estimate, and appends it. It then writes one audit entry,
 * raises MediaAdded and saves the estimate once per batch. Moving reorders both the document and
 * the list. Deleting removes the related files and the item from both.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO.Abstractions;
using Core.Sys;
using Shared.Res;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.Util;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Project
{
    public class VideoCollectionHelper : IMediaCollectionHelper
    {
        #region Class Variables
        private readonly EstimateKeyPlus _estKey;
        private readonly ProjVideosDoc _projVideosDoc;
        private readonly string _attachmentsPath;
        private readonly IEstimateSaver _estimateSaver;
        private readonly ProjectAuditTrailDelegate _auditTrailDelegate;
        private readonly IFileSystem _fileSystem;
        /// <summary>
        /// Starts empty and holds nothing until UpdateMediaList runs.
        /// </summary>
        private List<IProjVideoDoc> _videos = new List<IProjVideoDoc>();
        #endregion

        #region Init
        /// <summary>
        /// The project is passed on as the estimate saver, so adds and deletes save through it.
        /// </summary>
        public VideoCollectionHelper(
            IProjectModel project,
            IFileSystem fileSystem,
            string attachmentsPath,
            ProjectAuditTrailDelegate auditTrailDelegate,
            string filterID = null) : this(project.EstKey, project.EstimateData.EstimateDoc.Videos, fileSystem, attachmentsPath, auditTrailDelegate, filterID, project)
        {
        }

        public VideoCollectionHelper(
            EstimateKeyPlus estKey,
            ProjVideosDoc projVideosDoc,
            IFileSystem fileSystem,
            string attachmentsPath,
            ProjectAuditTrailDelegate auditTrailDelegate,
            string filterID = null,
            IEstimateSaver estimateSaver = null)
        {

            _estKey = estKey;
            _projVideosDoc = projVideosDoc;
            _attachmentsPath = attachmentsPath;
            _auditTrailDelegate = auditTrailDelegate;
            _estimateSaver = estimateSaver;
            _fileSystem = fileSystem;
            FilterID = filterID;
        }
        #endregion

        #region Properties
        public int MediaCount => _videos.Count;
        public string FilterID { get; set; }
        public Action MediaAdded { get; set; }
        #endregion
        #region Events
        public void UpdateMediaList()
        {
            // With a FilterID, only items whose FilterID matches exactly are listed; with null,
            // every item is listed.
            if (FilterID != null)
            {
                _videos = _projVideosDoc.Items.Where(videoDoc => videoDoc.FilterID == FilterID).ToList();
            }
            else
            {
                _videos = _projVideosDoc.Items.ToList();
            }
        }
        #endregion

        #region IMediaCollectionHelper Implementation
        public IMediaModel GetMediaAtIndex(int index)
        {
            // Builds a new VideoModel on each call, so buffered edits on one returned model are
            // not seen by another until saved.
            return new VideoModel(_estKey, (ProjVideoDoc)_videos[index], _fileSystem, _attachmentsPath, _estimateSaver);
        }

        public void AddMediaToAlbum(IMediaModel media)
        {
            AddMediaToAlbum(new List<IMediaModel> { media });
        }

        public void AddMediaToAlbum(ICollection<IMediaModel> media)
        {
            foreach(var mediaModel in media)
            {
                AddMediaToAlbumInternal(mediaModel);
            }

            // The audit entry, MediaAdded and the estimate save happen once per batch. They still
            // run when the batch is empty or holds no VideoModel.
            _auditTrailDelegate(AuditType.VideoAdded, string.Empty, "", "", "");
            MediaAdded?.Invoke();
            _estimateSaver?.SaveEstimate();
        }

        private void AddMediaToAlbumInternal(IMediaModel media)
        {
            var videoModel = media as VideoModel;
            
            if(videoModel == null)
            {
                return;
            }

            // Save(false) queues the upload but leaves the estimate save to the single call after
            // the batch.
            videoModel.VideoDoc.FilterID = FilterID;
            media.Save(false);
            _videos.Add(videoModel.VideoDoc);
        }

        public void MoveMedia(int fromIndex, int toIndex)
        {
            if(fromIndex == toIndex) { return; }

            var fromDoc = (ProjVideoDoc) _videos[fromIndex];
            var toDoc = (ProjVideoDoc) _videos[toIndex];
            // The document is reordered first and the list mirrors it. For [A,B,C] moving 0 to 2:
            // A.MoveAfter(C), remove at 0 gives [B,C], insert at 2 gives [B,C,A].
            if (toIndex < fromIndex)
            {
                fromDoc.MoveBefore(toDoc);
            }
            else
            {
                fromDoc.MoveAfter(toDoc);
            }
            _videos.RemoveAt(fromIndex);
            _videos.Insert(toIndex, fromDoc);
        }

        public void DeleteMediaAt(int index)
        {
            DeleteMediaAt(new [] { index });
        }

        public void DeleteMediaAt(int[] indexes)
        {
            // Deleting the highest index first keeps the remaining lower indexes pointing at the
            // same items.
            foreach(var index in indexes.OrderByDescending(index => index))
            {
                DeleteMediaAtInternal(index);
            }

            _estimateSaver?.SaveEstimate();
        }

        private void DeleteMediaAtInternal(int index)
        {
            if (index < 0 || index > _videos.Count) { throw new ArgumentOutOfRangeException(); }

            var video = _videos[index];

            // Removes the video file together with its derived still and thumbnail files from the
            // attachments folder before dropping the item.
            RemoveFile(video.S3FileName);
            RemoveFile(VideoModel.DetermineStillFileName(video.S3FileName));
            RemoveFile(VideoModel.DetermineThumbnailFileName(video.S3FileName));

            _projVideosDoc.Items.Remove(video);
            _videos.Remove(video);
        }

        private void RemoveFile(string file)
        {
            // Null or empty names are skipped, and files that do not exist are ignored.
            if (string.IsNullOrEmpty(file))
            {
                return;
            }

            var fullFilePath = System.IO.Path.Combine(_attachmentsPath, file);
            if (_fileSystem.File.Exists(fullFilePath))
            {
                _fileSystem.File.Delete(fullFilePath);
            }
        }

        public string GetAlbumInfo()
        {
            // Uses the singular resource for exactly one video and the counted form otherwise,
            // including zero.
            return MediaCount == 1 ? RS.ONE_VIDEO : RS.X_VIDEOS(MediaCount);
        }
        #endregion
    }
}
