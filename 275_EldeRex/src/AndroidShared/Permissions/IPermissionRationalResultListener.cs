/*
 * Receives which permission's rationale was answered and whether the positive button was clicked.
 */
using Android.Content;
using Android.Support.V4.App;

namespace EldeRex.AndroidShared.Permissions
{
    public interface IPermissionRationalResultListener
    {
        void PermissionRationaleResult(string permission, bool positiveButtonClicked);
    }
}
