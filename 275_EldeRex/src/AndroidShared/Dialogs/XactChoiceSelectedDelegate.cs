/*
 * Selection callback type that passes the choice dialog fragment, the chosen index and the chosen
 * value.
 */
using Android.OS;
using Android.Support.V4.App;

namespace EldeRex.AndroidShared.Dialogs
{
    public delegate void XactChoiceSelectedDelegate(XactChoiceDialogFragment sender, int selectedIndex, string selectedValue);
}
