/*
 * Permission requester with an attachable host and a rationale listener that can be attached and
 * detached; requests are made by permission string and request code.
 */
using Android.Support.V7.App;

namespace EldeRex.AndroidShared.Permissions
{
    public interface IPermissionGranter
    {
        void AttachPermissionHost(IPermissionHost host);

        void AttachPermissionRationalResultListener(IPermissionRationalResultListener listener);
        void DetachPermissionRationalResultListener();

        void RequestPermission(string permission, int requestCode);
    }
}
