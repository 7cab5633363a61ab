/*
 * Callback type for one multi-choice toggle: the fragment, the item position, and whether that
 * item is selected.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Widget;

namespace EldeRex.AndroidShared.Dialogs
{
    public delegate void XactMultiChoiceSelectedDelegate(XactMultiChoiceDialogFragment sender, int position, bool isSelected);
}
