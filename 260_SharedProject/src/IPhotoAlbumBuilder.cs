/*
 * Exposes a project's media album tree: the root, a root for movable albums, and sections or
 * albums for unlabeled, all images, videos, unassigned, forms, custom and areas/rooms. It also
 * looks albums up by string id, gives the file system used and refreshes the unassigned album.
 */
using System.IO.Abstractions;
using Ixrerio.Busi.EstimateData;

namespace Shared.Project
{
    public interface IPhotoAlbumBuilder
    {
        IPhotoAlbumModel UnlabeledAlbumsSection { get; }
        IPhotoAlbumModel AllImagesAlbum { get; }
        IPhotoAlbumModel VideosAlbum { get; }
        IPhotoAlbumModel UnassignedAlbum { get; }
        IPhotoAlbumModel FormsSection { get; }
        IPhotoAlbumModel CustomAlbumsSection { get; }
        IPhotoAlbumModel AreasAndRoomsAlbumsSection { get; }
        IPhotoAlbumModel RootAlbum { get; }
        IPhotoAlbumModel MovableAlbumsRootAlbum { get; }
        IFileSystem FileSystem { get; }
        bool IsHidingIncompatibleFormAlbums { get; }

        void UpdateUnassignedAlbum();
        IPhotoAlbumModel GetAlbumById(string albumId);
    }
}
