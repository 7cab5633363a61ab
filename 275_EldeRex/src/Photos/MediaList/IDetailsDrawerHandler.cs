/*
 * Shows, hides and saves details, with the save taking an int array of indexes, and updates the
 * bottom-sheet state.
 */
namespace EldeRex.Photos.MediaList
{
    public interface IDetailsDrawerHandler
    {
        bool IsDetailsDrawerVisible { get; }
        void ShowMediaDetails();
        void HideMediaDetails();
        void SaveMediaDetails(int[] indexes);
        void UpdateBottomSheetBehaviorState(int behaviorState);
    }
}
