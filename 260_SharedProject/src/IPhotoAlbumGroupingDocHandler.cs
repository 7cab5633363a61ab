/*
 * Maps custom album group ids to added albums and removal results.
 */
namespace Shared.Project
{
    public interface IPhotoAlbumGroupingDocHandler
    {
        IPhotoAlbumModel AddedCustomAlbum(int groupID);
        int RemovedCustomAlbum(int groupID);
    }
}
