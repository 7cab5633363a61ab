/*
 * Requests Android runtime permissions for a host activity along one of three paths. A permission
 * that is already granted is reported straight to the host. A permission that needs a rationale
 * gets a yes/no dialog, and any other permission goes to the system request. In the rationale
 * path, yes reports true to the attached listener and opens this app's system settings page, and
 * no reports false. PermissionMessage builds the rationale text for each permission.
 */
using System;
using Android;
using Android.App;
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Content;
using Android.Net;
using Android.Support.V4.Content;
using Android.OS;
using Shared.Res;
using Android.Support.V7.App;
using EldeRex.AndroidShared.Dialogs;

namespace EldeRex.AndroidShared.Permissions
{
    public static class PermissionMessage
    {
        public static string Get(string permission)
        {
            // An unlisted permission falls back to its raw permission string, so the text still
            // has content before the settings hint is appended.
            string message = permission;
            switch (permission)
            {
                case Manifest.Permission.AccessFineLocation:
                    message = RS.LOCATION_PERMISSION_MESSAGE;
                    break;
                case Manifest.Permission.CallPhone:
                    message = RS.PHONE_PERMISSION_MESSAGE;
                    break;
                case Manifest.Permission.Camera:
                    message = RS.CAMERA_PERMISSION_MESSAGE;
                    break;
                case Manifest.Permission.ReadExternalStorage:
                // Read and write storage share one message.
                case Manifest.Permission.WriteExternalStorage:
                    message = RS.STORAGE_PERMISSION_MESSAGE;
                    break;
                case Manifest.Permission.RecordAudio:
                    message = RS.MICROPHONE_PERMISSION_MESSAGE;
                    break;
                case Manifest.Permission.ReadContacts:
                    message = RS.CONTACT_PERMISSION_MESSAGE;
                    break;
            }

            return message + " " + RS.ENABLE_SETTINGS_PERMISSION_MESSAGE;
        }
    }

    public class XactPermissionGranter : IPermissionGranter
    {
        private const string PermissionDialogTag = "XactPermissionGranter.PermissionDialog";

        private IPermissionHost _permissionHost;
        private IPermissionRationalResultListener _permissionRationalResultListener;
        private XactMessageDialogFragment _requestPermissionRationaleDialog;

        public void AttachPermissionHost(IPermissionHost host)
        {
            _permissionHost = host;
        }

        public void AttachPermissionRationalResultListener(IPermissionRationalResultListener listener)
        {
            _permissionRationalResultListener = listener;
        }

        public void DetachPermissionRationalResultListener()
        {
            _permissionRationalResultListener = null;
        }

        public void RequestPermission(string permission, int requestCode)
        {
            // The object returned by GetHostActivity must itself be both an IPermissionHost and an
            // AppCompatActivity; otherwise the request is dropped with no callback.
            if (!(_permissionHost?.GetHostActivity() is IPermissionHost host))
                return;

            if (!(host is AppCompatActivity activity))
                return;

            if (ContextCompat.CheckSelfPermission(activity, permission) == Permission.Granted)
            {
                // Reports the grant synchronously through the host's result callback, with one
                // permission and one Granted entry, and skips the system dialog.
                host.PermissionsResult(requestCode, new[] { permission }, new[] { Permission.Granted });
                return;
            }

            if (ActivityCompat.ShouldShowRequestPermissionRationale(activity, permission))
            {
                string message = PermissionMessage.Get(permission);

                // In this path no system request is made; each button handler captures the
                // permission so the listener learns which one was answered.
                _requestPermissionRationaleDialog = 
                    XactMessageDialogFragment.CreateDismissing(string.Empty, message, RS.YES, RS.NO, null, null, true);
                _requestPermissionRationaleDialog.OnPositiveButton = 
                    (Bundle bundle) => PermissionDialogPositiveClick(permission);
                _requestPermissionRationaleDialog.OnNegativeButton =
                    (Bundle bundle) => PermissionDialogNegativeClick(permission);

                _requestPermissionRationaleDialog.Show(activity.SupportFragmentManager, PermissionDialogTag);
            }
            else
            {
                // The outcome comes back through the activity's permission result callback with
                // requestCode, not through this class.
                ActivityCompat.RequestPermissions(activity, new[] { permission }, requestCode);
            }
        }

        private void PermissionDialogPositiveClick(string permission)
        {
            _permissionRationalResultListener?.PermissionRationaleResult(permission, true);
            AppCompatActivity activity;
            if ((activity = _permissionHost?.GetHostActivity()) != null)
            {
                // A "package" URI with this app's package name makes the settings intent open the
                // app's own details page.
                var uri = Android.Net.Uri.FromParts("package", activity.PackageName, null);
                var intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, uri);
                activity.StartActivity(intent);
            }
        }

        private void PermissionDialogNegativeClick(string permission)
        {
            _permissionRationalResultListener?.PermissionRationaleResult(permission, false);
        }
    }
}
