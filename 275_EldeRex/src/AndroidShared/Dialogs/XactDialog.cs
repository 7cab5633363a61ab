/*
 * Callback type for dialog buttons, passing the XactDialogFragment sender and an integer event id.
 */
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
namespace EldeRex.AndroidShared.Dialogs
{
    public delegate void XactDialogButtonDelegate(XactDialogFragment sender, int eventId);
}
