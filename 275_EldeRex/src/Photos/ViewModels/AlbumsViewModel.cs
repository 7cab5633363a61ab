/*
 * Exposes the current project's photo and video albums to Android screens as observable data, and
 * carries out album edits, imports, crops, annotation saves and attachment downloads for them. An
 * album builder made from the current project model holds the album tree, and every lookup and
 * change goes through it. Per-album thumbnail and media lists are created on first request and
 * then re-posted after each change that touches that album. Slow work runs in Task.Run and reports
 * back through posted values and single-fire events. A details composite tracks which (album,
 * media) pairs are currently shown.
 */
using Android.App;
using Android.Arch.Lifecycle;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.Provider;
using Core.Interface.ITables;
using Shared.Cryptography;
using Shared.Data;
using Shared.Caching;
using Shared.Logging;
using Shared.Networking.Errors;
using Shared.Project;
using Shared.Res;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.LiveData;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Photos.ViewModels.DisplayData;
using Ixdalor.Helpers.Media;
using Ixrerio.Data.Forms;
using RS = Shared.Res.RS;
using Uri = Android.Net.Uri;

namespace EldeRex.Photos.ViewModels
{
    public class AlbumsViewModel : AndroidViewModel
    {
        /// <summary>
        /// The all-photos album is identified by a null id, and that null is passed to the
        /// builder's GetAlbumById like any other id.
        /// </summary>
        public const string AllPhotosId = null;
        /// <summary>
        /// Reserved ids for the unassigned and videos albums. CanAlbumMoveMedia checks VideosId so
        /// that media is never moved out of the videos album.
        /// </summary>
        public const string UnassignedPhotosId = "-1";
        public const string VideosId = "-2";

        /// <summary>
        /// Wrapping the id in a struct lets AllPhotosId (null) be used as a dictionary key. A bare
        /// null string key would make Dictionary throw ArgumentNullException.
        /// </summary>
        private struct AlbumKey
        {
            public string AlbumId { get; set; }
        }

        /// <summary>
        /// Posted by PostAlbums from the builder's root album. The movable list below also has the
        /// unassigned album appended.
        /// </summary>
        private readonly MutableLiveData<IList<IAlbumDisplayData>> _albums = new MutableLiveData<IList<IAlbumDisplayData>>();
        public ILiveData<IList<IAlbumDisplayData>> Albums => _albums;

        private readonly MutableLiveData< IList<IAlbumDisplayData>> _albumsWithMoveableContent = new MutableLiveData<IList<IAlbumDisplayData>>();
        public ILiveData<IList<IAlbumDisplayData>> AlbumsWithMovableContent => _albumsWithMoveableContent;

        /// <summary>
        /// Entries are added on first request and never removed. Every album asked for once keeps
        /// being rebuilt by RefreshViewModel and by each change to that album.
        /// </summary>
        private readonly Dictionary<AlbumKey, MutableLiveData<IList<IThumbnailDisplayData>>> _thumbnails = new Dictionary<AlbumKey, MutableLiveData<IList<IThumbnailDisplayData>>>();
        private readonly Dictionary<AlbumKey, MutableLiveData<IList<IMediaDisplayData>>> _media = new Dictionary<AlbumKey, MutableLiveData<IList<IMediaDisplayData>>>();
        private readonly MutableLiveData<IMediaDetailsData> _mediaDetails = new MutableLiveData<IMediaDetailsData>();

        /// <summary>
        /// Holds the details of every observed (album, media) pair. After any entry changes, the
        /// whole composite is posted as one value.
        /// </summary>
        private readonly MediaDetailsComposite _mediaDetailsComposite = new MediaDetailsComposite();

        private readonly SingleLiveEvent _photoImportCompleted = new SingleLiveEvent();
        public ILiveData PhotoImportCompleted => _photoImportCompleted;

        private readonly SingleLiveEvent _videoImportCompleted = new SingleLiveEvent();
        public ILiveData VideoImportCompleted => _videoImportCompleted;

        private readonly SingleLiveEvent<MoveToAlbumResult> _moveToAlbumCompleted = new SingleLiveEvent<MoveToAlbumResult>();
        public ILiveData<MoveToAlbumResult> MoveToAlbumCompleted => _moveToAlbumCompleted;

        // The built album builder (Shared.Project's, 145's copy) makes no form albums, so it hides none.
        public bool IsHidingIncompatibleFormAlbums => false;

        public bool HasCustomAlbums => _builder.CustomAlbumsSection.PhotoAlbums.Any();

        private readonly SingleLiveEvent _cropCompleted = new SingleLiveEvent();
        public ILiveData CropCompleted => _cropCompleted;

        private readonly SingleLiveEvent<string> _cropError = new SingleLiveEvent<string>();
        public ILiveData<string> CropError => _cropError;

        public ILiveData<IMediaDetailsData> MediaDisplayData => _mediaDetails;

        /// <summary>
        /// A key with a null photo id is an album-wide fallback. GetImageAttachments posts to it
        /// when no event exists for the exact photo.
        /// </summary>
        private readonly Dictionary<(string AlbumId, string PhotoId), SingleLiveEvent<PhotoDownloadResult>> _photoDownloadCompleted = new Dictionary<(string AlbumId, string PhotoId), SingleLiveEvent<PhotoDownloadResult>>();

        private readonly MutableLiveData<bool> _isDownloadingPhotos = new MutableLiveData<bool>();
        public ILiveData<bool> IsDownloadingPhotos => _isDownloadingPhotos;

        /// <summary>
        /// Replaced on every RefreshViewModel. Background tasks read the field when they run, not
        /// when they are queued.
        /// </summary>
        private Shared.Project.PhotoAlbumBuilder _builder;
        /// <summary>
        /// Read from the current project model on each access, so it follows whichever project is
        /// current.
        /// </summary>
        private AttachmentCache _attachmentCache => ModelManager.CurrentProjectModel.PhotoAttachmentsCache;

        public AlbumsViewModel(Application application) : base(application)
        {
            // Runs before any other member, so _builder is never null afterwards. The dictionaries
            // are still empty here, so only the album lists are posted.
            RefreshViewModel();
        }

        public void RefreshViewModel()
        {
            // The live data objects are kept and only their contents are re-posted, so existing
            // observers stay subscribed across a refresh.
            _builder = MediaAlbumBuilderUtil.CreateBuilder(ModelManager.CurrentProjectModel, new CryptoFileSystem());

            PostAlbums();
            // The loops only post values and add no keys, so enumerating the dictionary keys while
            // posting is allowed.
            foreach (var key in _media.Keys)
            {
                var albumKey = key;
                PostMediaForAlbum(albumKey.AlbumId);
            }
            foreach (var key in _thumbnails.Keys)
            {
                var albumKey = key;
                PostThumbnailsForAlbum(albumKey.AlbumId);
            }
        }

        public ILiveData<IList<IThumbnailDisplayData>> GetThumbnailsLiveData(string albumId)
        {
            var key = new AlbumKey { AlbumId = albumId };

            // The first request creates the live data and fills it. Later requests get the same
            // instance, so two screens asking for UnassignedPhotosId share one list.
            if (!_thumbnails.ContainsKey(key))
            {
                _thumbnails.Add(key, new MutableLiveData<IList<IThumbnailDisplayData>>());
                PostThumbnailsForAlbum(albumId);
            }

            return _thumbnails[key];
        }

        public ILiveData<IList<IMediaDisplayData>> GetMediaLiveData(string albumId)
        {
            var key = new AlbumKey { AlbumId = albumId };

            if (!_media.ContainsKey(key))
            {
                _media.Add(key, new MutableLiveData<IList<IMediaDisplayData>>());
                PostMediaForAlbum(albumId);
            }

            return _media[key];
        }

        public void AddMediaDetailsToObserved(string albumId,
            string mediaId)
        {
            var key = (albumId, mediaId);

            // A pair that is already observed is not re-posted. The null placeholder makes
            // Contains true, which PostMediaDetails requires before it fills in the real data.
            if (!_mediaDetailsComposite.Contains(key))
            {
                _mediaDetailsComposite.AddMedia(key, null);
                PostMediaDetails(albumId, mediaId);
            }
        }

        public void RemoveMediaDetailsFromObserved(string albumId, string mediaId)
        {
            var key = (albumId, mediaId);
            _mediaDetailsComposite.RemoveMedia(key);
            // The composite is posted after the removal so observers stop showing that media.
            _mediaDetails.PostValue(_mediaDetailsComposite);
        }

        public void AddMediaDetailsToObserved(string albumId,
            int mediaIndex)
        {
            // An index is turned into the media's FileName, which serves as its id. An
            // out-of-range index gives null and the call does nothing.
            var mediaId = GetMediaGuidFromIndex(albumId, mediaIndex);

            if (mediaId != null)
            {
                AddMediaDetailsToObserved(albumId, mediaId);
            }

        }

        public void RemoveMediaDetailsFromObserved(string albumId,
            int mediaIndex)
        {
            var mediaId = GetMediaGuidFromIndex(albumId, mediaIndex);

            if (mediaId != null)
            {
                RemoveMediaDetailsFromObserved(albumId, mediaId);
            }
        }

        public void AddMediaDetailsAsOnlyObserved(string albumId,
            int mediaIndex)
        {
            var mediaId = GetMediaGuidFromIndex(albumId, mediaIndex);

            if (mediaId != null)
            {
                AddMediaDetailsAsOnlyObserved(albumId, mediaId);
            }
        }

        public void AddMediaDetailsAsOnlyObserved(string albumId, string mediaId)
        {
            var key = (albumId, mediaId);

            // Every other observed entry is cleared first, so afterwards the composite holds
            // exactly this one pair.
            _mediaDetailsComposite.ClearMedia();
            _mediaDetailsComposite.AddMedia(key, null);
            PostMediaDetails(albumId, mediaId);
        }

        public ILiveData<PhotoDownloadResult> GetPhotoDownloadLiveData(string albumId, string mediaId)
        {
            // Created on first request. GetPhotoDownloadLiveData(albumId) registers the (albumId,
            // null) album-wide fallback.
            if (!_photoDownloadCompleted.ContainsKey((albumId, mediaId)))
            {
                _photoDownloadCompleted.Add((albumId, mediaId),
                    new SingleLiveEvent<PhotoDownloadResult>());
            }
            return _photoDownloadCompleted[(albumId, mediaId)];
        }

        public ILiveData<PhotoDownloadResult> GetPhotoDownloadLiveData(string albumId)
        {
            return GetPhotoDownloadLiveData(albumId, null);
        }

        public bool IsEditEnabled(string albumId, int[] photoIndexes)
        {
            /* Description: disables the option to edit a photo if it is in a completed form album, or if it is linked to
             * any completed form            */
            return !IsCompletedFormAlbum(albumId) && !AnyPhotosLinkedToCompletedForm(albumId, photoIndexes);
        }

        private bool IsCompletedFormAlbum(string albumId)
        {
            // Only form albums can be completed, and the built album builder (145's copy) makes none.
            return false;
        }

        private bool AnyPhotosLinkedToCompletedForm(string albumId, int[] photoIndexes)
        {
            // The project's forms data, against which each selected photo's FilterID is checked.
            // Any stops at the first photo linked to a completed form.
            var formsData = ModelManager.CurrentProjectModel.EstimateData.FormsData;
            return photoIndexes.Any(index => AttachmentUtils.DoesImageFilterIdBelongToCompletedForm(GetMedia(albumId, index).FilterID, formsData));
        }

        public void UpdateCustomAlbumName(string albumId, string name)
        {
            // Renames the album object in place inside the builder's custom section. PostAlbums
            // then pushes the new name to both album lists.
            _builder.CustomAlbumsSection.PhotoAlbums.Find(x => x.ID == albumId).Name = name;
            PostAlbums();
        }

        public string CreateCustomAlbum(string name)
        {
            // The manager works on the current project and the builder. The new album's id is
            // returned so the caller can open it.
            var newAlbum = new PhotoAlbumManager(
                ModelManager.CurrentProjectModel,
                _builder).CreateCustomAlbum(name);
            PostAlbums();
            return newAlbum.ID;
        }

        public void DeleteCustomAlbum(string albumId)
        {
            var manager = new PhotoAlbumManager(
                ModelManager.CurrentProjectModel,
                _builder);
            // The album object is looked up by id because the manager deletes by object.
            var songToDelete = _builder.CustomAlbumsSection.PhotoAlbums.Find(x => x.ID == albumId);
            manager.DeleteCustomAlbum(songToDelete);
            PostAlbums();
        }

        public bool CanAlbumMoveMedia(string albumId)
        {
            // True only when media can be moved out of this album and somewhere exists to put it.
            // If every section under the movable root is empty, it returns false even for a normal
            // album.
            return 
                albumId != VideosId 
                && !IsCompletedFormAlbum(albumId)
                && _builder.MovableAlbumsRootAlbum.PhotoAlbums.Any(section => section.PhotoAlbums.Count > 0);
        }

        public void MoveToAlbum(string srcAlbumId,
                                string destAlbumId,
                                string photoGuid)
        { 
            MoveToAlbum(srcAlbumId, destAlbumId, new[] { photoGuid });
        }

        public void MoveToAlbum(string srcAlbumId,
                                string destAlbumId,
                                string[] mediaGuids)
        {
            // Runs off the calling thread. All results come back only through posted values.
            Task.Run(
                () =>
                {
                    var srcAlbum = _builder.GetAlbumById(srcAlbumId);
                    var destAlbum = _builder.GetAlbumById(destAlbumId);

                    bool moveToOrFromCompletedForm = IsCompletedFormAlbum(srcAlbumId) || IsCompletedFormAlbum(destAlbumId);
                    bool requiredObjectsNull = srcAlbum == null || destAlbum == null;

                    // Same-album moves, unknown albums and completed-form albums return silently.
                    // No MoveToAlbumCompleted event is posted, so the caller must not wait for
                    // one.
                    if (srcAlbumId == destAlbumId || requiredObjectsNull || moveToOrFromCompletedForm)
                    {
                        return;
                    }

                    // Select is lazy. ToList below resolves every guid against the source album's
                    // current list before UpdateMediaList changes it.
                    var iMediaModels = mediaGuids.Select((guid) =>
                    {
                        var mediaIndex = srcAlbum.GetMediaIndexFromGuid(guid);
                        return srcAlbum.GetMediaAtIndex(mediaIndex);
                    });

                    destAlbum.AddMediaToAlbum(iMediaModels.ToList());
                    // The source list is refreshed after the destination takes the media, so its
                    // indexes match what it now holds.
                    srcAlbum.UpdateMediaList();

                    // Both albums are re-posted. Only albums that already have live data actually
                    // post anything.
                    PostMediaForAlbum(srcAlbumId);
                    PostMediaForAlbum(destAlbumId);
                    PostThumbnailsForAlbum(srcAlbumId);
                    PostThumbnailsForAlbum(destAlbumId);

                    // The result carries the guids as they were passed in; they are not checked
                    // one by one.
                    _moveToAlbumCompleted.PostValue(new MoveToAlbumResult
                    {
                        DestinationAlbumId = destAlbumId,
                        DestinationAlbumName = destAlbum.Name,
                        MovedImageGuids = mediaGuids
                    });
                });
        }

        public void ImportPhotos(string[] imageIds,string albumId)
        {
            Task.Run(
                () =>
                {                    
                    // An unknown album id falls back to the all-images album. Thumbnails are still
                    // posted under the original albumId.
                    var album = _builder.GetAlbumById(albumId);
                    if (album == null)
                    {
                        album = _builder.AllImagesAlbum;
                    }

                    foreach (var imageId in imageIds)
                    {
                        Uri imageUri = MediaUtils.GetImageUriFromContentResolver(imageId);
                        var importedBy = GlobalXm8StateWrapper.Xm8State.UserRecord.Name;
                        var photoModel = MediaUtils.ImportPhoto(
                                                    album, imageUri, importedBy, RegionUtil.IsGlobal);

                        // Posting after each successful import lets the grid fill in as photos
                        // arrive. A null result skips the post without raising an error.
                        if (photoModel != null)
                        {
                            PostThumbnailsForAlbum(albumId);
                        }
                    }

                    // Both built albums are refreshed because an imported photo can also appear in
                    // them.
                    _builder.UnassignedAlbum?.UpdateMediaList();
                    _builder.AllImagesAlbum?.UpdateMediaList();
                    PostAlbums();
                    // Posted once after the loop, even if some or all imports returned null.
                    _photoImportCompleted.PostValue();
                });
        }


        public void ImportVideo(string uri)
        {
            Task.Run(
                () =>
                {
                    // If the path does not exist, nothing is imported, but the completion event at
                    // the end is still posted.
                    if (File.Exists(uri))
                    {
                        var project = ModelManager.CurrentProjectModel;
                        var crypto = new CryptoFileSystem();
                        MediaAlbumBuilderUtil.CreateDirectoriesIfNeeded(project, crypto);

                        var videoUri = Uri.Parse(uri);

                        // A micro-kind thumbnail is made from the file path. A separate frame from
                        // the metadata retriever becomes the still image for the timeline.
                        var thumbnail = ThumbnailUtils.CreateVideoThumbnail(
                            uri,
                            ThumbnailKind.MicroKind);

                        var importedBy = GlobalXm8StateWrapper.Xm8State.UserRecord.Name;

                        var durationInSeconds = MediaUtils.GetVideoDurationInSeconds(
                            Application as Context,
                            videoUri);

                        var thumbnailBytes = MediaUtils.GetJpegCompressedByteArrayFromBitmap(thumbnail);

                        MediaMetadataRetriever metaRetriver = new MediaMetadataRetriever();
                        metaRetriver.SetDataSource(uri);
                        var thumbnailTimelineIndicatorBytes = MediaUtils.GetJpegCompressedByteArrayFromBitmap(metaRetriver.FrameAtTime);

                        // The built videos album (145's) adds an empty video record; its files are written into
                        // the album's attachments folder and the upload is queued by Save (Bytes set).
                        var videoModel = _builder.VideosAlbum.AddNewMedia() as IVideoModel;
                        // If AddNewMedia does not return a video model, no files are written and
                        // nothing is re-posted. The whole file is read into memory as Bytes.
                        if (videoModel != null)
                        {
                            var fileSystem = _builder.VideosAlbum.FileSystem;
                            videoModel.Bytes = File.ReadAllBytes(uri);
                            // All three files are written under the model's paths before Duration
                            // is set and Save runs.
                            fileSystem.File.WriteAllBytes(videoModel.Path, videoModel.Bytes);
                            fileSystem.File.WriteAllBytes(videoModel.ThumbnailPath, thumbnailBytes);
                            fileSystem.File.WriteAllBytes(videoModel.StillImagePath, thumbnailTimelineIndicatorBytes);
                            videoModel.Duration = durationInSeconds;
                            videoModel.Save();
                        }

                        if (videoModel != null)
                        {
                            PostThumbnailsForAlbum(_builder.VideosAlbum.ID);
                            PostAlbums();
                        }
                    }
                    _videoImportCompleted.PostValue();
                });
        }

        public void DeleteMediaAtIndexes(int[] selectedMediaIndexes,
                                         string albumId)
        {
            // An unknown album is skipped by the null check. The posts still run and send an empty
            // list to any observers of that id.
            _builder.GetAlbumById(albumId)?.DeleteMediaAt(selectedMediaIndexes);

            PostThumbnailsForAlbum(albumId);
            PostMediaForAlbum(albumId);
        }

        public int GetMediaPositionInAlbumFromThumbnailId(string albumId, string thumbnailGuid)
        {
            // Returns -1 when the album is missing. Otherwise it returns whatever the album gives
            // for the thumbnail guid.
            return _builder.GetAlbumById(albumId)?.GetMediaIndexFromThumbnailGuid(thumbnailGuid) ?? -1;
        }

        public int GetMediaPositionInAlbumFromId(string albumId, string guid)
        {
            return _builder.GetAlbumById(albumId)?.GetMediaIndexFromGuid(guid) ?? -1;
        }

        public string GetMediaGuidFromIndex(string albumId,
            int photoIndex)
        {
            // FileName is the id used for media throughout this class: in details keys, download
            // keys and index lookups.
            return GetMedia(albumId, photoIndex)?.FileName;
        }

        public string GetThumbnailId(string albumId,
            int mediaIndex)
        {
            return GetMedia(albumId, mediaIndex)?.ThumbnailFileName;
        }

        public void CropImage(float rotation, Rect rect, string albumId, int photoIndex)
        {
            Task.Run(() =>
            {
                // The original bytes and path are read from the attachment cache by file name. A
                // null crop result is reported as an out-of-memory error.
                var attachment = ModelManager.CurrentProjectModel.PhotoAttachmentsCache;
                var album = _builder.GetAlbumById(albumId);
                if (GetMedia(albumId, photoIndex) is PhotoModel photoModel)
                {
                    var photoUri = MediaUtils.GetImageUriFromContentResolver(photoModel.ID.ToString());
                    var newPhotoBytes = MediaUtils.CropFromRect(rotation, rect, attachment.BytesFor(photoModel.FileName), attachment.PathFor(photoModel.FileName));

                    if (newPhotoBytes != null)
                    {
                        photoModel.Bytes = newPhotoBytes;
                        // The annotation is cropped with the same rotation and rectangle so it
                        // stays aligned with the photo. If that crop fails, the old annotation
                        // bytes are kept.
                        if (photoModel.AnnotationFileExists)
                        {
                            var newAnnotationBytes = MediaUtils.CropFromRect(rotation, rect, attachment.BytesFor(photoModel.ExistingAnnotationFileName), attachment.PathFor(photoModel.ExistingAnnotationFileName));
                            if (newAnnotationBytes != null)
                            {
                                photoModel.AnnotationBytes = newAnnotationBytes;
                            }
                        }

                        // The thumbnail is rebuilt at 256 by 256 from the cropped bytes, so grids
                        // show the new framing.
                        var thumbnail = MediaUtils.GenerateThumbnail(photoModel.Bytes, 256, 256);
                        photoModel.ThumbnailBytes = MediaUtils.GetJpegCompressedByteArrayFromBitmap(thumbnail);

                        photoModel.Save(true);
                    }
                    else
                    {
                        _cropError.PostValue(RS.ERROR_OUT_OF_MEMORY);
                    }
                }
                // These posts run even when the index is not a PhotoModel (a video or out of
                // range), so a completion event always follows.
                PostMediaForAlbum(album.ID);
                PostAlbums();
                _cropCompleted.PostValue();
            });                                                           
        }

        /// <summary>
        /// This overload keys the result event by the given photoId. The index overload below keys
        /// it by the media's FileName.
        /// </summary>
        public void DownloadFullImages(string albumId, string photoId)
        {
            var media = GetMedia(albumId, photoId);
            if (media != null)
            {
                var projectGuid = ModelManager.CurrentProjectModel.EstKey.ProjectID;
                var xssFileName = media.FileName;
                var annotationXssFileName = (media as PhotoModel)?.ExistingAnnotationFileName;
                GetImageAttachments(albumId, photoId, projectGuid, xssFileName, annotationXssFileName, _attachmentCache);
            }
        }
        public void DownloadFullImages(string albumId, int photoIndex)
        {
            var media = GetMedia(albumId, photoIndex);
            if (media != null)
            {
                var projectGuid = ModelManager.CurrentProjectModel.EstKey.ProjectID;
                var xssFileName = media.FileName;
                var annotationXssFileName = (media as PhotoModel)?.ExistingAnnotationFileName;
                GetImageAttachments(albumId, media.FileName, projectGuid, xssFileName, annotationXssFileName, _attachmentCache);
            }
        }

        public void GetImageAttachments(string albumId,
                string photoId,
                string projectGUID,
                string xssFileName,
                string annotationXssFileName,
                AttachmentCache attachments)
        {
            // IsDownloadingPhotos is set true for the whole download and set back to false after
            // the result is posted.
            Task.Run(async () =>
            {
                _isDownloadingPhotos.PostValue(true);
                var imageSuccess = false;
                var annotationSuccess = false;
                // Only files that are named and not yet cached are fetched. For example, a cached
                // photo with no annotation name needs no network call at all.
                bool needImage = !string.IsNullOrWhiteSpace(xssFileName) && !attachments.IsCached(xssFileName);
                bool needAnnotation = !string.IsNullOrWhiteSpace(annotationXssFileName) && !attachments.IsCached(annotationXssFileName);


                try
                {
                    if (needImage)
                    {
                        imageSuccess = await attachments.Download(projectGUID, xssFileName);
                    }
                    if (needAnnotation)
                    {
                        annotationSuccess = await attachments.Download(projectGUID, annotationXssFileName);
                    }
                    annotationSuccess = true;
                }
                catch (NetworkTaskException ex)
                {
                    if (ex.Error == NetworkTaskException.ErrorType.NotAuthorized)
                    {
                        BroadcastUtil.SendAuthenticationErrorBroadcast();
                    }

                }

                // The exact (album, photo) event is tried first, then the album-wide fallback. If
                // neither was registered, the result is dropped.
                _photoDownloadCompleted.TryGetValue((albumId, photoId), out var singleLiveEvent);
                if (singleLiveEvent == null)
                {
                    _photoDownloadCompleted.TryGetValue((albumId, null), out singleLiveEvent);
                }

                // Each success flag is true when nothing was needed. Otherwise PhotoSuccess also
                // requires the file to be in the cache. PhotoIndex is found through xssFileName
                // because FileName is the media id.
                singleLiveEvent?.PostValue(new PhotoDownloadResult
                {
                    PhotoSuccess = !needImage || (imageSuccess && attachments.IsCached(xssFileName)),
                    PhotoIndex = GetMediaPositionInAlbumFromId(albumId, xssFileName),
                    AnnotationSuccess = !needAnnotation || (annotationSuccess && (string.IsNullOrWhiteSpace(annotationXssFileName) || attachments.IsCached(annotationXssFileName)))
                });

                // The album's media is re-posted so displays pick up the newly cached files.
                PostMediaForAlbum(albumId);
                _isDownloadingPhotos.PostValue(false);
            });
        }

        public bool HasFullImages(string albumId, string photoId)
        {
            var photoModel = GetMedia(albumId, photoId) as PhotoModel;
            return photoModel != null && HasFullImages(photoModel);
        }

        public bool HasFullImages(string albumId, int photoIndex)
        {
            var photoModel = GetMedia(albumId, photoIndex) as PhotoModel;
            return photoModel != null && HasFullImages(photoModel);
        }

        private bool HasFullImages(PhotoModel photo)
        {
            // The built photo model (145's) keeps its files on the local disk; HasAnnotation tells that the image
            // names an annotation file.
            return photo.FileExists &&
                   (!photo.HasAnnotation || photo.AnnotationFileExists);
        }

        /// <summary>
        /// RS.MULTIPLE and an empty date mean "keep each item's own value" for a multi-selection.
        /// For example, three photos with different names show MULTIPLE, so saving keeps each name
        /// but applies a shared description to all three.
        /// </summary>
        public void SaveMediaDetailsToSelectedMedia(int[] selectedMediaIndexes,
                                                    MediaDetailsData detailsData,
                                                    string albumId)
        {
            foreach (var index in selectedMediaIndexes)
            {
                var mediaModel = GetMedia(albumId, index);
                if (mediaModel != null)
                {
                    mediaModel.Name = detailsData.Name == RS.MULTIPLE ? mediaModel.Name : detailsData.Name;
                    mediaModel.TakenBy = detailsData.TakenBy == RS.MULTIPLE ? mediaModel.TakenBy : detailsData.TakenBy;
                    mediaModel.DateTaken = detailsData.DateTaken.IsEmpty ? mediaModel.DateTaken : detailsData.DateTaken;
                    mediaModel.Description = detailsData.Description == RS.MULTIPLE ? mediaModel.Description : detailsData.Description;
                    mediaModel.SaveDataFields();
                    // Has an effect only when this media is in the details composite, because
                    // PostMediaDetails checks that first.
                    PostMediaDetails(albumId, mediaModel.FileName);
                }
            }
        }

        public void SaveAnnotations(string albumId, int photoIndex, Bitmap bitmap)
        {
            if (GetMedia(albumId, photoIndex) is IPhotoModel photo)
            {
                // The drawn bitmap is stored as JPEG annotation bytes and saved. The media list is
                // then re-posted so the annotation shows up.
                photo.AnnotationBytes = MediaUtils.GetJpegCompressedByteArrayFromBitmap(bitmap);
                photo.Save(true);
                PostMediaForAlbum(albumId);
            }
        }

        public void RemoveAnnotationFile(string albumId, int photoIndex)
        {
            if (GetMedia(albumId, photoIndex) is IPhotoModel photo)
            {
                photo.RemoveAnnotationFile();
                photo.Save(true);
                PostMediaForAlbum(albumId);
            }
        }

        /// <summary>
        /// The given path is passed straight to the attachment cache as its file name.
        /// </summary>
        public byte[] GetPhotoBytesForFilePath(string filePath)
        {
            return _attachmentCache.BytesFor(filePath);
        }

        /// <summary>
        /// Returns null when the album is missing, or when the index found for the guid is outside
        /// 0 to MediaCount-1, for example a negative one.
        /// </summary>
        private IMediaModel GetMedia(string albumId, string mediaId)
        {
            var album = _builder.GetAlbumById(albumId);
            var indexOrNull = album?.GetMediaIndexFromGuid(mediaId);

            // HasValue is checked first. A null index would make the lifted comparisons false
            // anyway, so the result would still be null.
            return (indexOrNull.HasValue && indexOrNull < album.MediaCount 
                                         && indexOrNull >= 0) 
                ? album.GetMediaAtIndex(indexOrNull.Value) 
                : null;
        }

        private IMediaModel GetMedia(string albumId, int mediaIndex)
        {
            var album = _builder.GetAlbumById(albumId);
            return (album != null
                                    && mediaIndex < album.MediaCount
                                    && mediaIndex >= 0)
                                        ? album.GetMediaAtIndex(mediaIndex)
                                        : null;

        }

        /// <summary>
        /// Builds display data from the root album and posts its top-level list. The movable list
        /// gets the unassigned album appended so that moving back to unassigned is offered.
        /// </summary>
        private void PostAlbums()
        {
            var albums = AlbumDisplayDataFactory
                .CreateAlbumDisplayDataFromAlbumModel(_builder.RootAlbum)
                .PhotoAlbums;
            _albums.PostValue(albums);

            var albumsWithMovableContent = AlbumDisplayDataFactory
                .CreateAlbumDisplayDataFromAlbumModel(_builder.MovableAlbumsRootAlbum)
                .PhotoAlbums;
            albumsWithMovableContent.Add(
                AlbumDisplayDataFactory.CreateAlbumDisplayDataFromAlbumModel(_builder.UnassignedAlbum));
            _albumsWithMoveableContent.PostValue(albumsWithMovableContent);
        }

        private void PostThumbnailsForAlbum(string albumId)
        {
            var key = new AlbumKey { AlbumId = albumId };
            if (_thumbnails.ContainsKey(key))
            {
                var album = _builder.GetAlbumById(albumId);
                var thumbnails = new List<IThumbnailDisplayData>();

                // A missing album posts an empty list so its observers clear instead of showing
                // stale items.
                if (album == null)
                {
                    _thumbnails[key].PostValue(thumbnails);
                    return;
                }

                // The album is refreshed before MediaCount is read, so the list matches the
                // album's current contents.
                album.UpdateMediaList();

                for (var i = 0; i < album.MediaCount; ++i)
                {
                    thumbnails.Add(
                        MediaDisplayDataFactory.CreateThumbnailDisplayDataFromMediaModel(
                            album.GetMediaAtIndex(i)));
                }

                _thumbnails[key].PostValue(thumbnails);
            }
        }

        private void PostMediaForAlbum(string albumId)
        {
            var key = new AlbumKey {AlbumId = albumId};
            if (_media.ContainsKey(key))
            {
                var album = _builder.GetAlbumById(albumId);
                var media = new List<IMediaDisplayData>();

                if (album == null)
                {
                    _media[key].PostValue(media);
                    return;
                }

                album.UpdateMediaList();

                for (var i = 0; i < album.MediaCount; ++i)
                {
                    // Media that is neither a photo nor a video is skipped, so the posted list
                    // then holds fewer items than MediaCount.
                    if (album.GetMediaAtIndex(i) is IPhotoModel photoModel)
                    {
                        media.Add(
                            MediaDisplayDataFactory.CreatePhotoDisplayDataFromPhotoModel(
                            photoModel));
                    }
                    else if (album.GetMediaAtIndex(i) is IVideoModel videoModel)
                    {

                        media.Add(
                            MediaDisplayDataFactory.CreateVideoDisplayDataFromVideoModel(
                            videoModel));
                    }
                }

                _media[key].PostValue(media);
            }
        }

        private void PostMediaDetails(string albumId, string mediaId)
        {
            var key = (albumId, mediaId);

            // Only pairs registered by the Add methods are updated. If the album is missing,
            // nothing is posted and the placeholder stays.
            if (_mediaDetailsComposite.Contains(key))
            {
                var album = _builder.GetAlbumById(albumId);
                var mediaModel = GetMedia(albumId, mediaId);
                if (album != null)
                {
                    _mediaDetailsComposite.UpdateMedia(key,
                        MediaDisplayDataFactory.CreateDetailsDisplayDataFromMediaModel(
                            mediaModel, album.Name, CanAlbumMoveMedia(album.ID)));
                    _mediaDetails.PostValue(_mediaDetailsComposite);
                }
            }
        }
    }
}
