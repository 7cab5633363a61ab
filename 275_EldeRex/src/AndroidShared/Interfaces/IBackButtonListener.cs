/*
 * Back-button hook whose boolean result goes back to whoever dispatches the back press.
 */
using Android.App;

namespace EldeRex.AndroidShared.Interfaces
{
    public interface IBackButtonListener
    {
        bool OnBackButton();
    }
}
