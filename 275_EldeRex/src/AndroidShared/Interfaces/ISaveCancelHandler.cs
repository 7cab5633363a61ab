/*
 * Save and cancel handlers that each return a boolean, where only the save handler receives a
 * Bundle.
 */
using Android.OS;

namespace EldeRex.AndroidShared.Interfaces
{
    public interface ISaveCancelHandler
    {
        bool OnSaved(Bundle bundle);
        bool OnCancelled();
    }
}
