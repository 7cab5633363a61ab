/*
 * Supplies its AppCompatActivity and receives the request code with arrays of permission names and
 * their Permission grant results.
 */
using Android.Content.PM;
using Android.Support.V7.App;

namespace EldeRex.AndroidShared.Permissions
{
    public interface IPermissionHost
    {
        AppCompatActivity GetHostActivity();

        void PermissionsResult(int requestCode, string[] permissions, Permission[] grantResults);
    }
}
