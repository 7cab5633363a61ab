/*
 * Action-bar title setter that also hears finished, selected and index-change events, each
 * identified by an int media index.
 */
using EldeRex.AndroidShared.Interfaces;

namespace EldeRex.Photos.MediaEdit
{
    public interface IMediaEditListener : ISetActionBarTitle
    {
        void OnFinished(int mediaIndex);
        void NotifyMediaSelected(int mediaIndex);
        void NotifySelectedMediaChangedIndex(int newIndex);
    }
}
