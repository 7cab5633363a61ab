/*
 * Creates custom albums by name and deletes them, returning an int.
 */
namespace Shared.Project
{
    public interface IPhotoAlbumManager
    {
        IPhotoAlbumModel CreateCustomAlbum(string name);
        int DeleteCustomAlbum(IPhotoAlbumModel album);
    }
}
