/*
 * Recursive album entry: PhotoAlbums lists further IAlbumDisplayData entries. It also carries
 * three kind flags, id, name, rename permission, media count and thumbnail path.
 */
using System.Collections.Generic;

namespace EldeRex.Photos.ViewModels.DisplayData
{
    public interface IAlbumDisplayData
    {
        bool IsAlbumOfAlbums { get; }

        bool IsUnassignedPhotos { get; }

        bool IsCustomAlbumsSection { get; }

        IList<IAlbumDisplayData> PhotoAlbums { get; }

        string Id { get; }

        string Name { get; }

        bool CanChangeName { get; }

        int MediaCount { get; }

        string AlbumThumbnailPath { get; }
    }
}
