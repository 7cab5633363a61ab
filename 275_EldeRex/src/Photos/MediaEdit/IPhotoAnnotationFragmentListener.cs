/*
 * Action-bar title setter that is notified on finish with a photo index and asked to set an int
 * bottom-sheet state.
 */
using EldeRex.AndroidShared.Interfaces;

namespace EldeRex.Photos.MediaEdit
{
    public interface IPhotoAnnotationFragmentListener : ISetActionBarTitle
    {
        void OnFinished(int photoIndex);
        void SetBottomSheetBehaviorState(int state);
    }
}
