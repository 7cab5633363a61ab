/*
 * Back-button listener that also reports a title and the current media guid.
 */
using EldeRex.AndroidShared.Interfaces;

namespace EldeRex.Photos.MediaEdit
{
    public interface IChildMediaFragment : IBackButtonListener
    {
        string GetTitle();
        string CurrentMediaGuid();
    }
}
