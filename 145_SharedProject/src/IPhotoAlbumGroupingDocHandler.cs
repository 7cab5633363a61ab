/*
 * Callbacks for custom albums added or removed, each keyed by group ID.
 */
namespace Shared.Project
{
    public interface IPhotoAlbumGroupingDocHandler
    {
        IPhotoAlbumModel AddedCustomAlbum(int groupID);
        int RemovedCustomAlbum(int groupID);
    }
}
