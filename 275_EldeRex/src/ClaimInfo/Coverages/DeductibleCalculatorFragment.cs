/*
 * Dialog for editing the policy deductible and the deductible credit while showing the resulting
 * deductible for this loss. It floats as a dialog on large screens and is embedded in a
 * full-screen host activity on small screens. Values move from the model into the controls on
 * resume and back to the model on pause, and also whenever a control gains focus, after which the
 * amount row is reloaded from the model. The save and cancel flags set by the buttons decide, at
 * the next pause, whether the starting values are restored and whether the listener is told the
 * dialog closed.
 */
namespace EldeRex.ClaimInfo.Coverages
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Text;
    using Android.Views;
    using Android.Views.InputMethods;
    using Android.Widget;
    using Jalterel.Core.Project.Extensions.ProjDoc;
    using EldeRex.AndroidShared;
    using EldeRex.AndroidShared.Controls;
    using EldeRex.AndroidShared.Dialogs;
    using EldeRex.AndroidShared.InputFilters;
    using EldeRex.AndroidShared.Interfaces;
    using EldeRex.AndroidShared.Utilities;
    using RS = Shared.Res.RS;

    public class DeductibleCalculatorFragment : XactDialogFragment, VelroFenEditTextEditorActionListener, VelroFenEditTextFocusListener, ISaveCancelHandler
    {
        /// <summary>
        /// CoverageViewManager uses this tag to show the fragment, to name it for the full-screen
        /// host, and to find it again for reattaching.
        /// </summary>
        internal const string FragmentTag = "EldeRex.CoverageLoss.DeductibleCalculatorFragment";

        private XactCurrencyControl _policyDeductible;
        private XactCurrencyControl _availableDeductibleCredit;
        private XactCurrencyControl _deductibleCredit;
        private XactCurrencyControl _deductibleAmountRow;
        private Shared.Project.CoverageLossModel _coverageLossModel;
        private TextEditorActionHelper _actionHelper;

        /// <summary>
        /// Values captured when the fragment is created; a cancel writes them back.
        /// </summary>
        private double _initialPolicyDeductible;
        private double _initialDeductibleCredit;

        /// <summary>
        /// Set by the buttons or by the save/cancel handler calls, and read only in
        /// SaveDataToModel.
        /// </summary>
        private bool _cancelled;
        private bool _saved;

        /// <summary>
        /// Not kept when the fragment is recreated, so the owner must set it again through
        /// SetListener.
        /// </summary>
        private IDeductibleDialogClosedListener _dialogClosedListener;
        private ISetActionBarTitle _titleSetter;

        public DeductibleCalculatorFragment() : base(
            Resource.Layout.FragmentDeductibleCalculator,
            Ixrerio.Data.Res.RS.DEDUCTIBLE_CALCULATOR,
            RS.SAVE,
            RS.CANCEL)
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _coverageLossModel = ModelManager.CurrentProjectModel.Coverage;
            _initialPolicyDeductible = _coverageLossModel.PolicyDeductible;
            // The snapshot is taken before SetupDeductibleCredit runs, so a cancel restores the
            // credit as it was before that setup.
            _initialDeductibleCredit = _coverageLossModel.DeductibleCredit;
            _coverageLossModel.SetupDeductibleCredit();
            // On small screens the fragment is embedded rather than shown as a floating dialog.
            ShowsDialog = !Preferences.Instance.SmallScreen;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // Null when the host does not implement ISetActionBarTitle; the title is then not set.
            _titleSetter = context as ISetActionBarTitle;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);
            // A touch outside the dialog does not dismiss it.
            dialog.SetCanceledOnTouchOutside(false);
            AdjustDialogWidth(false);
            return dialog;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Small screens inflate the layout here and initialize directly, because the base
            // dialog path is not used.
            if (Preferences.Instance.SmallScreen)
            {
                var view = inflater.Inflate(Resource.Layout.FragmentDeductibleCalculator, container, attachToRoot: false);
                _titleSetter?.SetActionBarTitle(Ixrerio.Data.Res.RS.DEDUCTIBLE_CALCULATOR);
                Initialize(savedInstanceState, view);

                return view;
            }

            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void Initialize(Bundle savedInstanceState, View view)
        {
            base.Initialize(savedInstanceState, view);

            _policyDeductible = view.FindViewById<XactCurrencyControl>(Resource.Id.policy_deductible);
            _policyDeductible.SetFocusListener(this);
            _policyDeductible.Title = RS.POLICY_DEDUCTIBLE;

            _availableDeductibleCredit = view.FindViewById<XactCurrencyControl>(Resource.Id.available_credit);
            _availableDeductibleCredit.SetFocusListener(this);
            // Display only; its value and visibility come from the model in LoadDataFromModel.
            _availableDeductibleCredit.Enabled = false;

            _deductibleCredit = view.FindViewById<XactCurrencyControl>(Resource.Id.deductible_credit);
            _deductibleCredit.SetFocusListener(this);

            _deductibleAmountRow = view.FindViewById<XactCurrencyControl>(Resource.Id.for_this_loss);
            _deductibleAmountRow.InputFilters = new IInputFilter[] { new CurrencyInputFilter(8) };
            _deductibleAmountRow.Title = RS.LBL_COVERAGE_DEDUCTIBLE;
            // Display only; its value is reloaded from the model after each save.
            _deductibleAmountRow.Enabled = false;

            // Handles editor actions for the controls in the scroll view, and is disposed in
            // OnDestroy.
            _actionHelper = new TextEditorActionHelper(view.FindViewById<LinearLayout>(Resource.Id.scrollview), this);
        }

        public override void OnPause()
        {
            base.OnPause();
            // Every pause commits the controls to the model, including one caused by leaving the
            // app. The listener hears about it only once a button or handler has set a flag.
            SaveDataToModel();
        }

        public override void OnResume()
        {
            base.OnResume();
            LoadDataFromModel();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            _actionHelper.Dispose();
        }

        public override void OnPositiveButton()
        {
            base.OnPositiveButton();
            _saved = true;
        }

        public override void OnNegativeButton()
        {
            base.OnNegativeButton();
            _cancelled = true;
        }

        public void SetListener(IDeductibleDialogClosedListener dialogClosedListener)
        {
            _dialogClosedListener = dialogClosedListener;
        }

        private void LoadDataFromModel()
        {
            _policyDeductible.CurrencyAmount = _coverageLossModel.PolicyDeductible;

            _availableDeductibleCredit.Title = _coverageLossModel.DeductibleCreditAvailableLabel;
            _availableDeductibleCredit.CurrencyAmount = _coverageLossModel.AvailableDeductibleCredit;
            _availableDeductibleCredit.Visibility = _coverageLossModel.ShouldShowAvailableDeductibleCredit
                ? ViewStates.Visible
                : ViewStates.Gone;

            _deductibleCredit.Title = _coverageLossModel.DeductibleCreditLabel;
            _deductibleCredit.CurrencyAmount = _coverageLossModel.DeductibleCredit;

            LoadDeductibleAmountFromModel();
        }

        private void LoadDeductibleAmountFromModel()
        {
            _deductibleAmountRow.CurrencyAmount = _coverageLossModel.Deductible;
        }

        private void SaveDataToModel()
        {
            // Example: the policy deductible starts at 500 and the user types 1000, then cancels;
            // the pause writes 500 back. Without a cancel, the typed 1000 is kept.
            _coverageLossModel.PolicyDeductible = _cancelled ? _initialPolicyDeductible : _policyDeductible.CurrencyAmount;
            _coverageLossModel.DeductibleCredit = _cancelled ? _initialDeductibleCredit : _deductibleCredit.CurrencyAmount;

            // A pause with neither flag set, such as backgrounding, saves values but does not
            // report a close.
            if (_cancelled || _saved)
            {
                _dialogClosedListener?.OnDeductibleDialogClosed();
            }
        }

        public void OnFocusChange(XactEditText sender, bool hasFocus)
        {
            if (hasFocus)
            {
                // Moving focus to any control commits all edits, then refreshes only the amount
                // row. So after changing the credit and tapping another field, the row shows the
                // model's updated deductible.
                SaveDataToModel();
                LoadDeductibleAmountFromModel();
            }
        }

        public void OnEditorAction(VelroFenEditText sender, ImeAction actionId)
        {
            // Done removes focus from the control instead of moving it to the next field.
            if (actionId == ImeAction.Done && sender is View view)
            {
                view.ClearFocus();
            }
        }

        public bool OnSaved(Bundle bundle)
        {
            // Marks a save so that the next pause reports the close to the listener.
            _saved = true;
            return false;
        }

        public bool OnCancelled()
        {
            // Marks a cancel so that the next pause restores the starting values and reports the
            // close.
            _cancelled = true;
            return false;
        }
    }
}
