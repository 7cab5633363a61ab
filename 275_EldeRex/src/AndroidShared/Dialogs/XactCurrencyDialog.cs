/*
 * Asks for a currency amount in a save and cancel dialog and hands the result to an
 * ICurrencyDialogListener. The amount lives in Arguments: Create stores it, Initialize puts it in
 * the control, and OnPause saves the edited value back.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Controls;

namespace EldeRex.AndroidShared.Dialogs
{
    public class XactCurrencyDialog : XactDialogFragment
    {
        private XactCurrencyControl _currencyEdit;
        /// <summary>
        /// The listener is not kept in the bundle, so it must be set again through SetListener on a
        /// rebuilt dialog; without one, both buttons report nothing.
        /// </summary>
        private ICurrencyDialogListener _listener;
        private const string Key_Currency = "Currency";

        public interface ICurrencyDialogListener
        {
            void OnSave(double currencyAmount);
            void OnCancel();
        }

        public XactCurrencyDialog()
        {
            
        }

        private XactCurrencyDialog (string title) : base(Resource.Layout.Dlg_Input_Currency, title, Shared.Res.RS.SAVE, Shared.Res.RS.CANCEL)
		{ }

        public static XactCurrencyDialog Create(double currencyAmount, string title)
        {
            XactCurrencyDialog retVal = new XactCurrencyDialog(title);
            Bundle args = new Bundle();
            args.PutDouble(Key_Currency, currencyAmount);

            retVal.Arguments = args;
            
            return retVal;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            _currencyEdit = view.FindViewById<XactCurrencyControl>(Resource.Id.etInput);

            if (Arguments != null)
            {
                // When no amount is stored, GetDouble returns 0.
                _currencyEdit.CurrencyAmount = Arguments.GetDouble(Key_Currency);
            }

            AdjustDialogWidth(false);
        }

        public override void OnPositiveButton()
        {
            if (_listener != null)
            {
                _listener.OnSave(_currencyEdit.CurrencyAmount);
            }
        }

        public override void OnNegativeButton()
        {
            if (_listener != null)
            {
                _listener.OnCancel();
            }
        }

        public void SetListener(ICurrencyDialogListener listener)
        {
            _listener = listener;
        }

        public override void OnPause()
        {
            base.OnPause();

            // Saving the edited amount lets Initialize restore it when the dialog is rebuilt.
            Arguments.PutDouble(Key_Currency, this._currencyEdit.CurrencyAmount);
        }
    }

}
