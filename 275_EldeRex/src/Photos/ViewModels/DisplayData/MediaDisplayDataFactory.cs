// Added for the build (not a file of the original): the media display data the photo screens show (AlbumsViewModel,
// PhotoSelectionActivity), which the tree lacks. Made from Shared.Project's photo and video models: media are named by
// their file names (the guids the albums look media up by), a medium's album is its filter ID.
using System.Linq;
using Android.Net;
using Shared.Project;
using Ixdalor.Helpers.Media;

namespace EldeRex.Photos.ViewModels.DisplayData
{
    public static class MediaDisplayDataFactory
    {
        public static IThumbnailDisplayData CreateThumbnailDisplayDataFromMediaModel(IMediaModel media)
        {
            return new ThumbnailDisplayData
            {
                Uri = Uri.FromFile(new Java.IO.File(media.ThumbnailPath)),
                Identifier = media.ThumbnailFileName,
            };
        }

        public static IPhotoDisplayData CreatePhotoDisplayDataFromPhotoModel(IPhotoModel photo)
        {
            return new PhotoDisplayData
            {
                AlbumId = photo.FilterID,
                MediaGuid = photo.FileName,
                ThumbnailGuid = photo.ThumbnailFileName,
                PhotoPath = photo.Path,
                AnnotationPath = photo.AnnotationPath,
                HasAvailableAnnotation = photo.AnnotationFileExists,
            };
        }

        /// <summary>
        /// A video's picture is its still image.
        /// </summary>
        public static IVideoDisplayData CreateVideoDisplayDataFromVideoModel(IVideoModel video)
        {
            return new VideoDisplayData
            {
                AlbumId = video.FilterID,
                MediaGuid = video.FileName,
                ThumbnailGuid = video.ThumbnailFileName,
                PhotoPath = video.StillImagePath,
                VideoFileExists = video.FileExists,
                VideoPath = video.Path,
                VideoFileName = video.FileName,
                ApplicationId = video.ApplicationId,
                ProjectId = video.ProjectID,
            };
        }

        public static IMediaDetailsData CreateDetailsDisplayDataFromMediaModel(IMediaModel media, string albumName, bool albumEnabled)
        {
            return new MediaDetailsData
            {
                Name = media?.Name,
                TakenBy = media?.TakenBy,
                Description = media?.Description,
                DateTaken = media?.DateTaken,
                AlbumName = albumName,
                AlbumEnabled = albumEnabled,
            };
        }

        class ThumbnailDisplayData : IThumbnailDisplayData
        {
            public Uri Uri { get; set; }
            public string Identifier { get; set; }
            public string Label => null;
        }

        class PhotoDisplayData : MediaDisplayData, IPhotoDisplayData
        {
            public string AnnotationPath { get; set; }
            public bool HasAvailableAnnotation { get; set; }

            protected override object[] Fields => base.Fields.Concat(new object[] { AnnotationPath, HasAvailableAnnotation }).ToArray();
        }

        class VideoDisplayData : MediaDisplayData, IVideoDisplayData
        {
            public bool VideoFileExists { get; set; }
            public string VideoPath { get; set; }
            public string VideoFileName { get; set; }
            public string ApplicationId { get; set; }
            public string ProjectId { get; set; }

            protected override object[] Fields => base.Fields.Concat(new object[] { VideoFileExists, VideoPath, VideoFileName, ApplicationId, ProjectId }).ToArray();
        }

        /// <summary>
        /// Equal when of the same kind with the same values (the lists' diff redraws the rows that changed).
        /// </summary>
        abstract class MediaDisplayData : IMediaDisplayData
        {
            public string AlbumId { get; set; }
            public string MediaGuid { get; set; }
            public string ThumbnailGuid { get; set; }
            public string PhotoPath { get; set; }

            protected virtual object[] Fields => new object[] { AlbumId, MediaGuid, ThumbnailGuid, PhotoPath };

            public string GetItemId() => MediaGuid;

            public bool Equals(IMediaDisplayData other) =>
                other is MediaDisplayData data && data.GetType() == GetType() && data.Fields.SequenceEqual(Fields);
        }
    }
}
