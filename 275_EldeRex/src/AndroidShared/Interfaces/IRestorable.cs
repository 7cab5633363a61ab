/*
 * Saves state into an outgoing Bundle, restores it from an incoming one, and receives request
 * result Intents.
 */
using Android.Content;
using Android.OS;

namespace EldeRex.AndroidShared.Interfaces
{
    public interface IRestorable
    {
        void SaveState(Bundle outState);
        void RestoreState(Bundle inState);
        void OnRequestResult(Intent intent);
    }
}
