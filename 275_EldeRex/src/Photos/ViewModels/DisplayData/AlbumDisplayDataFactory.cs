// Added for the build (not a file of the original): the album display data the photo screens' view model posts
// (AlbumsViewModel.PostAlbums), which the tree lacks. Made from the album models of Shared.Project's album builder.
using System.Collections.Generic;
using System.Linq;
using Shared.Project;

namespace EldeRex.Photos.ViewModels.DisplayData
{
    public static class AlbumDisplayDataFactory
    {
        /// <summary>
        /// A snapshot of the album and, recursively, its sub-albums. The thumbnail is the first medium's; an empty
        /// album has none.
        /// </summary>
        public static IAlbumDisplayData CreateAlbumDisplayDataFromAlbumModel(IPhotoAlbumModel album)
        {
            return new AlbumDisplayData
            {
                IsAlbumOfAlbums = album.IsAlbumOfAlbums,
                IsUnassignedPhotos = album.IsUnassignedPhotos,
                IsCustomAlbumsSection = album.IsCustomAlbumsSection,
                PhotoAlbums = album.PhotoAlbums.Select(CreateAlbumDisplayDataFromAlbumModel).ToList(),
                Id = album.ID,
                Name = album.Name,
                CanChangeName = album.CanChangeName,
                MediaCount = album.MediaCount,
                AlbumThumbnailPath = album.MediaCount > 0 ? album.GetMediaAtIndex(0)?.ThumbnailPath : null,
            };
        }

        class AlbumDisplayData : IAlbumDisplayData
        {
            public bool IsAlbumOfAlbums { get; set; }
            public bool IsUnassignedPhotos { get; set; }
            public bool IsCustomAlbumsSection { get; set; }
            public IList<IAlbumDisplayData> PhotoAlbums { get; set; }
            public string Id { get; set; }
            public string Name { get; set; }
            public bool CanChangeName { get; set; }
            public int MediaCount { get; set; }
            public string AlbumThumbnailPath { get; set; }
        }
    }
}
