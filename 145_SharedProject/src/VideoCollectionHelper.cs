/*
 * Manages an album view over a project's video documents. The working list _videos is a snapshot
 * of the document's items, rebuilt by UpdateMediaList according to FilterID. Add, remove, move and
 * delete update that snapshot together with the underlying document. Removing from an album only
 * clears a video's FilterID, while deleting removes its files and its document entry. Bulk
 * variants skip per-item estimate saves and call SaveEstimate once at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Data.ProjDoc;

namespace Shared.Project
{
    public class VideoCollectionHelper : IMediaCollectionHelper
    {
        private const string Mp4Extension = ".mp4";

        private readonly string _projectGUID;
        private readonly ProjVideosDoc _projVideosDoc;
        private readonly string _attachmentsPath;
        private readonly IEstimateSaver _estimateSaver;
       
        /// <summary>
        /// Takes the GUID and videos from the project and passes the project itself as the estimate
        /// saver.
        /// </summary>
        public VideoCollectionHelper(IProjectModel project, IFileSystem fileSystem, string attachmentsPath,  string filterID = null) :
            this(project.ProjectGUID, project.EstimateData.EstimateDoc.Videos, fileSystem, attachmentsPath, filterID, project)
        {

        }

        public VideoCollectionHelper(string projectGUID, ProjVideosDoc projVideosDoc,  IFileSystem fileSystem, string attachmentsPath, string filterID = null, IEstimateSaver estimateSaver = null)
        {
            _projectGUID = projectGUID;
            _projVideosDoc = projVideosDoc;
            _attachmentsPath = attachmentsPath;
            _estimateSaver = estimateSaver;
            FileSystem = fileSystem;
            FilterID = filterID;
        }

        /// <summary>
        /// Starts empty, so MediaCount is zero until UpdateMediaList runs.
        /// </summary>
        private List<Jalterel.Core.Project.ProjDoc.IProjVideoDoc> _videos = new List<Jalterel.Core.Project.ProjDoc.IProjVideoDoc>();

        public int MediaCount
        {
            get
            {
                return _videos.Count;
            }
        }

        public string FilterID { get; set; }

        public Action MediaListChanged { get; set; }

        public IFileSystem FileSystem { get; }

        public void UpdateMediaList()
        {
            if (FilterID != null)
            {
                // Uses exact equality on FilterID. With FilterID null every item is taken, so null
                // means the whole project rather than only unfiltered videos.
                _videos = _projVideosDoc.Items.Where(videoDoc => videoDoc.FilterID == this.FilterID).ToList();
            }
            else
            {
                _videos = _projVideosDoc.Items.ToList();
            }
        }

        public IMediaModel GetMediaAtIndex(int index)
        {
            // A new model wraps the document on each call; the item must be a ProjVideoDoc or the
            // cast throws.
            return new VideoModel(_projectGUID, (ProjVideoDoc)_videos[index], FileSystem, _attachmentsPath, _estimateSaver);
        }

        public void RemoveMediaFromAlbum(IMediaModel media)
        {
            // Media of any other model type are ignored.
            if (media is VideoModel videoModel)
            {
                // The document entry is kept, but its FilterID is cleared and saved.
                videoModel.VideoDoc.FilterID = null;
                videoModel.Save(true);
                // Only the snapshot loses the entry here, and MediaListChanged is not raised,
                // unlike in RemoveAllMediaFromAlbum.
                _videos.Remove(videoModel.VideoDoc);
            }
        }

        public void RemoveAllMediaFromAlbum()
        {
            // Must store the list before changing Videos
            var currentVideos = _videos;
            _videos = new List<Jalterel.Core.Project.ProjDoc.IProjVideoDoc>();

            //Remove all videos from album and remove FilterId
            currentVideos
                .Select(videoDoc => new VideoModel(_projectGUID, (ProjVideoDoc)videoDoc, FileSystem, _attachmentsPath, _estimateSaver))
                .ToList()
                .ForEach(videoModel =>
                {
                    videoModel.VideoDoc.FilterID = null;
                    // Each item saves without an estimate save; the single SaveEstimate below
                    // covers the whole batch.
                    videoModel.Save(false);
                });

             _estimateSaver?.SaveEstimate();
             MediaListChanged?.Invoke();
        }

        public void AddMediaToAlbum(IMediaModel media)
        {
            AddMediaToAlbum(media, false);
        }

        public void AddMediaToAlbum(IMediaModel media, bool isBulkMode)
        {
            if (media is VideoModel videoModel)
            {
                // The video takes this album's FilterID; a null FilterID leaves it unfiltered.
                videoModel.VideoDoc.FilterID = FilterID;
                // In bulk mode the estimate save is left to the caller.
                media.Save(saveToEstimate: !isBulkMode);
                _videos.Add(videoModel.VideoDoc);
                MediaListChanged?.Invoke();
            }
        }

        public void AddMediaToAlbum(IEnumerable<IMediaModel> media)
        {
            foreach (var eachMedia in media)
            {
                // Bulk mode defers the estimate save, but MediaListChanged is still raised once
                // per item.
                AddMediaToAlbum(eachMedia, true);
            }

            _estimateSaver?.SaveEstimate();
        }

        public IMediaModel AddNewMedia()
        {
            // Makes sure the attachments folder exists before a file name inside it is handed out.
            if (!FileSystem.Directory.Exists(_attachmentsPath))
            {
                FileSystem.Directory.CreateDirectory(_attachmentsPath);
            }

            var video = new ProjVideoDoc();
            // The ID comes from the whole document, not from the filtered snapshot.
            video.ID = _projVideosDoc.NextAvailableId();

            video.FilterID = FilterID;

            // A new GUID plus ".mp4" forms the file name, and the still and thumbnail names are
            // derived from it.
            video.S3FileName = Guid.NewGuid().ToString() + Mp4Extension;
            video.OriginalApplicationID = Shared.Managers.FactoryManager.PreferenceFactory.Create().ApplicationIdentifier;
            video.OriginalProjectID = _projectGUID;

            // Added to both the document and the snapshot, so the album shows it without a
            // rebuild.
            _projVideosDoc.Items.Add(video);
            _videos.Add(video);

            MediaListChanged?.Invoke();
            // The new model starts dirty, so its first Save queues the file for upload.
            return new VideoModel(_projectGUID, video, FileSystem, _attachmentsPath, _estimateSaver);
        }

        public void MoveMedia(int fromIndex, int toIndex)
        {
            if (fromIndex == toIndex)
            {
                return;
            }

            var movingDoc = (ProjVideoDoc)_videos[fromIndex];
            var idealNeighbor = (ProjVideoDoc)_videos[toIndex];

            // Moving up places the document before the target, and moving down places it after.
            // For [A,B,C,D] moving 1 to 3, B goes after D; RemoveAt(1) gives [A,C,D], and
            // Insert(3) gives [A,C,D,B], so document and snapshot agree.
            if (toIndex < fromIndex)
            {
                movingDoc.MoveBefore(idealNeighbor);
            }
            else // fromIndex < toIndex
            {
                movingDoc.MoveAfter(idealNeighbor);
            }

            _videos.RemoveAt(fromIndex);
            _videos.Insert(toIndex, movingDoc);
        }

        public void DeleteMediaAt(int index)
        {
            DeleteMediaAt(index, false);
        }

        public void DeleteMediaAt(int index, bool isBulkMode)
        {
            if (index < 0 || index > _videos.Count)
            {
                throw new ArgumentOutOfRangeException();
            }

            var video = _videos[index];

            // Deletes the video file and its derived still and thumbnail files from the
            // attachments folder.
            RemoveFile(video.S3FileName);
            RemoveFile(VideoModel.DetermineStillFileName(video.S3FileName));
            RemoveFile(VideoModel.DetermineThumbnailFileName(video.S3FileName));

            // Removes the entry from both the document and the snapshot; MediaListChanged is not
            // raised.
            _projVideosDoc.Items.Remove(video);
            _videos.Remove(video);

            if (!isBulkMode)
            {
                _estimateSaver?.SaveEstimate();
            }
        }

        public void DeleteMediaAt(int[] indexes)
        {
            // Deleting in descending order stops earlier removals from shifting later positions:
            // for {1,3}, index 3 goes first, then 1.
            foreach (var index in indexes.OrderByDescending(index => index))
            {
                DeleteMediaAt(index, true);
            }

            _estimateSaver?.SaveEstimate();
        }

        private void RemoveFile(string file)
        {
            // Null or empty names are skipped, and a path with no file is left alone.
            if (string.IsNullOrEmpty(file))
            {
                return;
            }

            var path = Path.Combine(_attachmentsPath, file);
            if (this.FileSystem.File.Exists(path))
            {
                this.FileSystem.File.Delete(path);
            }
        }

        public string GetAlbumInfo()
        {
            // Zero and any count above one both use the plural resource.
            if (MediaCount != 1)
            {
                return Shared.Res.RS.X_VIDEOS(MediaCount);
            }
            else
            {
                return Shared.Res.RS.ONE_VIDEO;
            }
        }
    }
}
