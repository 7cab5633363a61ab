/*
 * Shows an account confirmation message with OK and Cancel buttons and a "don't show again" check
 * box, and reports the user's choice to a listener. The base XactDialogFragment builds the dialog
 * from the layout and resource strings passed to its constructor. Initialize fills in the message
 * and check box and makes them visible, and the button overrides forward to whatever listener
 * SetListener stored. With no listener, both buttons report nothing.
 */
using Android.Support.V4.App;
using Android.Widget;
using Shared.Res;

namespace EldeRex.AndroidShared.Dialogs
{
    public class PayPerEstimateDialog : XactDialogFragment
    {
        private const string FragmentTag = "PayPerEstimateDialogTag";

        private IPayPerEstimateDialogListener _listener;
        private CheckBox _dontShowAgainCheckBox;
        private TextView _messageTextView;

        public PayPerEstimateDialog() : base(
            Resource.Layout.payPerEstimateDialog,
            RS.ACCOUNT_CONFIRMATION,
            RS.OK,
            RS.CANCEL)
        {
            UniqueStringId = FragmentTag;
        }

        public static PayPerEstimateDialog Create()
        {
            return new PayPerEstimateDialog();
        }

        public override void Initialize(Android.OS.Bundle savedInstanceState, Android.Views.View view)
        {
            _messageTextView = view.FindViewById<TextView>(Resource.Id.dialog_message);
            _messageTextView.Text = RS.CONFIRM_PAY_PER_ESTIMATE;
            _messageTextView.Visibility = Android.Views.ViewStates.Visible;

            _dontShowAgainCheckBox = view.FindViewById<CheckBox>(Resource.Id.dontShowAgainCheckBox);
            _dontShowAgainCheckBox.Text = RS.DONT_SHOW_AGAIN;
            _dontShowAgainCheckBox.Visibility = Android.Views.ViewStates.Visible;
        }

        public void SetListener(IPayPerEstimateDialogListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// The check box state goes along with OK. _dontShowAgainCheckBox is assigned only in
        /// Initialize, so this depends on the view having been set up first.
        /// </summary>
        public override void OnPositiveButton()
        {
            if (_listener != null)
            {
                _listener.OnOk(this, _dontShowAgainCheckBox.Checked);
            }
        }

        public override void OnNegativeButton()
        {
            if (_listener != null)
            {
                _listener.OnCancel(this);
            }
        }
    }
}
