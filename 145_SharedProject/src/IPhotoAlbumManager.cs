using Ixrerio.Data.ProjDoc;

namespace Shared.Project
{
    /// <summary>
    /// Represents something which manages photo albums. Does not
    /// itself maintain photo albums, only performs operations on the
    /// systems which do maintain photo albums.
    /// </summary>
    public interface IPhotoAlbumManager
    {
        /// <summary>
        /// Creates a custom album, with a new ID, adds it to the
        /// collection of custom albums, and returns it.
        /// </summary>
        /// <param name="name">
        /// The name of the album.
        /// </param>
        IPhotoAlbumModel CreateCustomAlbum(string name);

        /// <summary>
        /// Deletes the given custom album, returning its ID
        /// in the album group.
        /// </summary>
        /// <param name="album">
        /// The album to be deleted.
        /// </param>
        int DeleteCustomAlbum(IPhotoAlbumModel album);
    }
}
