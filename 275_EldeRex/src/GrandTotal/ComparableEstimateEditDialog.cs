/*
 * Dialog for entering or editing one comparable estimate's name and amount; it reports the result
 * to an IComparableEstimateDialogListener. Create packs the index, name and amount into Arguments.
 * Initialize reads them back, preferring savedInstanceState, and OnSaveInstanceState writes the
 * current values when the dialog is recreated. Save validates first and dismisses only when both
 * fields pass. Delete is offered only when an existing index was given. The name is tracked
 * through change callbacks, while the amount is read from its control at validation.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;

namespace EldeRex.GrandTotal
{
    public class ComparableEstimateEditDialog : XactDialogFragment,
        VelroFenEditTextEditorActionListener,
        VelroFenEditTextFocusListener,
        VelroFenEditTextChangeListener
    {
        private const string TagId = "ComparableEstimateEditDialog";

        /// <summary>
        /// Marks a new estimate, and also serves as the fallback when the bundle has no index.
        /// </summary>
        private const int InvalidIndex = -1;

        private const string IndexKey = "IndexKey";
        private const string EstimateNameKey = "EstimateNameKey";
        private const string EstimateAmountKey = "EstimateAmountKey";

        private XactEditText _estimateNameField;
        private XactCurrencyControl _estimateAmountField;

        private string _estimateName;
        private double _estimateAmount;
        private int _index;

        private IComparableEstimateDialogListener _listener;

        /// <summary>
        /// Android needs a public parameterless constructor to recreate the fragment from saved
        /// state.
        /// </summary>
        public ComparableEstimateEditDialog() { }

        /// <summary>
        /// Supplies a Delete label for the neutral button only when editing an existing estimate;
        /// in add mode it passes null.
        /// </summary>
        private ComparableEstimateEditDialog(int index) : base(Resource.Layout.DialogEditComparableEstimate,
                Shared.Res.RS.COMPARABLE_ESTIMATE,
                Shared.Res.RS.LBL_SAVE,
                Shared.Res.RS.CANCEL,
                index != InvalidIndex ? Shared.Res.RS.DELETE : null)
        { }

        /// <summary>
        /// With no arguments the dialog opens in add mode with empty fields.
        /// </summary>
        public static ComparableEstimateEditDialog Create(int index = InvalidIndex, string estimateName = null, double estimateAmount = double.NaN)
        {
            var fragment = new ComparableEstimateEditDialog(index);
            var args = new Bundle();
            args.PutInt(IndexKey, index);
            args.PutString(EstimateNameKey, estimateName);
            args.PutDouble(EstimateAmountKey, estimateAmount);
            fragment.Arguments = args;
            return fragment;
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            Cancelable = true;
            // Save does not dismiss on its own, so failed validation leaves the dialog open;
            // OnPositiveButton dismisses it explicitly after a successful save.
            DismissOnPositiveButton = false;

            // After recreation the saved state takes priority over the original arguments.
            var args = savedInstanceState ?? Arguments;
            _index = args.GetInt(IndexKey, InvalidIndex);
            _estimateName = args.GetString(EstimateNameKey, null);
            _estimateAmount = args.GetDouble(EstimateAmountKey, double.NaN);

            _estimateNameField = view.FindViewById<XactEditText>(Resource.Id.tvComparableEstimate);
            _estimateNameField.InitialHint = Shared.Res.RS.COMPARABLE_NAME;
            _estimateNameField.AddOnEditorActionListener(this);
            _estimateNameField.SetFocusListener(this);
            _estimateNameField.SetChangeListener(this);

            _estimateAmountField = view.FindViewById<XactCurrencyControl>(Resource.Id.tvComparableAmount);
            _estimateAmountField.AddOnEditorActionListener(this);
            _estimateAmountField.SetFocusListener(this);

            if (_estimateName != null)
            {
                _estimateNameField.Text = _estimateName;
            }

            // A NaN amount means no value yet. The control shows 0, which validation rejects until
            // a positive amount is entered.
            if (!double.IsNaN(_estimateAmount))
            {
                _estimateAmountField.CurrencyAmount = _estimateAmount;
            }
            else
            {
                _estimateAmountField.CurrencyAmount = 0;
            }

            // Adjust the width to ensure that all text fields are wide enough
            AdjustDialogWidth(false);

            SetContentDescription(Resource.String.content_desc_comparable_estimate);
        }

        /// <summary>
        /// Saves the name as last edited through OnChange, and the amount as of the last
        /// validation.
        /// </summary>
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt(IndexKey, _index);
            outState.PutString(EstimateNameKey, _estimateName);
            outState.PutDouble(EstimateAmountKey, _estimateAmount);
        }

        public void SetComparableEstimateDialogListener(IComparableEstimateDialogListener listener)
        {
            _listener = listener;
        }

        public override void OnPositiveButton()
        {
            var valid = ValidateFields();
            if (!valid)
            {
                return;
            }

            var estimateName = _estimateNameField.Text;
            var estimateAmount = _estimateAmountField.CurrencyAmount;

            // With no listener, a valid save just closes the dialog.
            _listener?.OnSave(_index, estimateName, estimateAmount);

            Dismiss();
        }

        public override void OnNeutralButton()
        {
            // The index is passed as given; in add mode the neutral button has no label.
            _listener?.OnDelete(_index);
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            // Tells the listener on every dismissal, including cancel, so it can reset its
            // open-dialog guard.
            _listener?.OnDismiss();
        }

        /// <summary>
        /// Clears old errors, then checks both fields and flags each one that fails instead of
        /// stopping at the first. The amount must be positive and not NaN, so 0 or -5 fails.
        /// </summary>
        private bool ValidateFields()
        {
            _estimateNameField.HideError();
            _estimateAmountField.HideError();

            _estimateAmount = _estimateAmountField.CurrencyAmount;

            var valid = true;

            if (string.IsNullOrEmpty(_estimateName))
            {
                valid = false;
                _estimateNameField.ShowError(Shared.Res.RS.REQUIRED);
            }

            if (_estimateAmount <= 0 || double.IsNaN(_estimateAmount))
            {
                valid = false;
                _estimateAmountField.ShowError(Shared.Res.RS.REQUIRED);
            }

            return valid;
        }

        /// <summary>
        /// The keyboard action on the name field moves focus to the amount; on the amount field it
        /// submits as if Save were pressed.
        /// </summary>
        public void OnEditorAction(VelroFenEditText sender, ImeAction actionId)
        {
            if (sender == _estimateNameField)
            {
                _estimateAmountField.RequestFocus();
            }
            else if (sender == _estimateAmountField)
            {
                _estimateAmountField.ClearFocus();
                OnPositiveButton();
            }
        }

        /// <summary>
        /// Entering a field hides its error until the next validation.
        /// </summary>
        public void OnFocusChange(XactEditText sender, bool hasFocus)
        {
            if (hasFocus)
            {
                sender.HideError();
            }
        }

        public void OnChange(XactEditText sender)
        {
            if (sender == _estimateNameField)
            {
                _estimateName = _estimateNameField.Text;
            }
        }

        /// <summary>
        /// Index -1 in OnSave means a new estimate; otherwise it is the list position being edited
        /// or deleted.
        /// </summary>
        public interface IComparableEstimateDialogListener
        {
            void OnSave(int index, string comparableEstimateName, double comparableEstimateAmount);
            void OnDelete(int index);
            void OnDismiss();
        }
    }
}
