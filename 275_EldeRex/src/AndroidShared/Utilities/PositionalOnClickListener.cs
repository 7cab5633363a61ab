/*
 * Turns a click on any view inside a row into a call with that row's position, found by walking up
 * to the first view whose Tag implements IPositionable. With a confirmation message, the position
 * goes into the bundle of an OK/Cancel dialog, and the delegate runs only from that dialog's
 * positive button. With no message, the delegate runs at once. The dialog is looked up again by a
 * fixed fragment tag, and the context must be an AppCompatActivity for that path.
 */
using EldeRex.AndroidShared.Dialogs;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Java.Lang;
using Shared.IoC;
using Shared.Res;
using EldeRex.Documents;
using Object = Java.Lang.Object;

namespace EldeRex.AndroidShared.Utilities
{
    public class PositionalOnClickListener : Object,
        View.IOnClickListener
    {
        private const string CONFIRM_DIALOG_TAG = "EldeRex.util.ConfirmDialogTag";
        private const string CurrentPositionKey = ".CurrentPosition";

        private readonly Context _context;
        private string _confirmationMessage;

        private PositionClickDelegate _actionDelegate;

        public PositionalOnClickListener(Context context, string confirmationMessage, PositionClickDelegate actionDelegate)
        {
            _context = context;
            _confirmationMessage = confirmationMessage;
            _actionDelegate = actionDelegate;
        }
        
        public void OnClick(View v)
        {
            // The clicked view is checked first, then each parent in turn. If no ancestor carries
            // an IPositionable tag, the click is ignored.
            for (View current = v; current != null; current = current.Parent as View)
            {
                var positionable = current.Tag as IPositionable;
                if (positionable != null)
                {
                    OnClick(positionable.Position);
                    break;
                }
            }
        }

        public void OnClick(int position)
        {
            if (!string.IsNullOrEmpty(_confirmationMessage))
            {
                // While a dialog with this tag is already attached, further taps are dropped, so
                // rapid taps cannot stack confirmations.
                if (ConfirmDialog == null)
                {
                    // The position is carried in the dialog's own callback bundle rather than a
                    // field, so each dialog acts on the row it was opened for.
                    Bundle callbackData = new Bundle();
                    callbackData.PutInt(CurrentPositionKey, position);

                    var dlg = XactMessageDialogFragment.CreateDismissing(null, _confirmationMessage, RS.OK, RS.CANCEL, callbackData);
                    dlg.OnPositiveButton = OnConfirmDialogButtonClick;
                    dlg.Show(((AppCompatActivity) _context).SupportFragmentManager, CONFIRM_DIALOG_TAG);
                }
            }
            else
            {
                if (_actionDelegate != null)
                {
                    _actionDelegate(position);
                }
            }
        }

        public void OnConfirmDialogButtonClick(Bundle callbackData)
        {
            // Bundle.GetInt returns 0 when the key is absent.
            var currentPos = callbackData.GetInt(CurrentPositionKey);

            if (_actionDelegate != null)
            {
                _actionDelegate(currentPos);
            }
        }

        /// <summary>
        /// Null when no fragment has the tag or when the fragment is not an XactDialogFragment.
        /// </summary>
        private XactDialogFragment ConfirmDialog => ((AppCompatActivity) _context).SupportFragmentManager.FindFragmentByTag(CONFIRM_DIALOG_TAG) as XactDialogFragment;
    }
}
