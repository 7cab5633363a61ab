/*
 * Gives view managers access to their host: whether it is attached, its support FragmentManager
 * and activity Context, permission requests, and starting activities for a result.
 */
using Android.Content;
using Android.Support.V4.App;

namespace EldeRex.AndroidShared.ViewManagers
{
    public interface IContextProvider
    {
        bool IsAddedToContext();

        FragmentManager GetFragmentManager();
        Context GetActivityContext();
        void RequestPermission(string permission, int requestCode);
        void LaunchActivityForResult(Intent intent, int requestCode);
    }
}
