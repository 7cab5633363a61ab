/*
 * Host callbacks for media details: bottom sheet state, moving to an album, data updates and peek
 * clicks.
 */
using Ixdalor.Helpers.Media;

namespace EldeRex.Photos
{
    public interface IMediaDetailsFragmentListener
    {
        int BottomSheetState { get; }

        void ShowMoveToAlbum();
        void OnDetailsDataUpdated(MediaDetailsData data);
        void OnClickPeek();
    }
}
