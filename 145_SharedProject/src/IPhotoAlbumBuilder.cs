using Ixrerio.Data.ProjDoc;

namespace Shared.Project
{
    /// <summary>
    /// An interface used to abstract away the building and updating
    /// of <see cref="IPhotoAlbumModel"/> and its hierarchy of albums.
    /// </summary>
    public interface IPhotoAlbumBuilder
    {
        /// <summary>
        /// Gets the unlabeled album, the section parent of all albums
        /// one should not be aware of, such as custom albums.
        /// </summary>
        IPhotoAlbumModel UnlabeledAlbumsSection { get; }

        /// <summary>
        /// Gets the photo album which holds all photos.
        /// </summary>
        IPhotoAlbumModel AllImagesAlbum { get; }

        /// <summary>
        /// Gets the album which contains all video files.
        /// </summary>
        IPhotoAlbumModel VideosAlbum { get; }

        /// <summary>
        /// Gets the unassigned album, which contains all photos that
        /// have not been assigned to an area or room.
        /// </summary>
        IPhotoAlbumModel UnassignedAlbum { get; }

        /// <summary>
        /// Gets the preliminary report album, which contains all the photos
        /// with preliminary report as its category.
        /// </summary>
        IPhotoAlbumModel PreliminaryReportAlbum { get; }

        /// <summary>
        /// Gets the section photo album that contains all the custom albums.
        /// </summary>
        IPhotoAlbumModel CustomAlbumsSection { get; }

        /// <summary>
        /// Gets the photo album representing the area and rooms section.
        /// </summary>
        IPhotoAlbumModel AreasAndRoomsAlbumsSection { get; }

        /// <summary>
        /// Gets the root album, the top of the hierarchy.
        /// </summary>
        IPhotoAlbumModel RootAlbum { get; }

        /// <summary>
        /// Gets the root album above all the movable album sections.
        /// </summary>
        IPhotoAlbumModel MovableAlbumsRootAlbum { get; }

        /// <summary>
        /// Should be called by users of this class to update the
        /// unassigned album.
        /// </summary>
        void UpdateUnassignedAlbum();
    }
}
