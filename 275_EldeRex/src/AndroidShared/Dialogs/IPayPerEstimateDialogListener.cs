/*
 * Result callbacks for a PayPerEstimateDialog: OK reports whether the don't-show-again option was
 * checked, and cancel passes only the dialog.
 */
using Android.App;
using Android.OS;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.AndroidShared.Dialogs
{
    public interface IPayPerEstimateDialogListener
    {
        void OnOk(PayPerEstimateDialog dlg, bool isCheckedDontShowAgain);
        void OnCancel(PayPerEstimateDialog dlg);
    }
}
