/*
 * Callback that is handed an Android View on initialization.
 */
using Android.Views;

namespace EldeRex.ProjectLists
{
    public interface IOnInitializeListener
    {
        void OnInitialize(View view);
    }
}
