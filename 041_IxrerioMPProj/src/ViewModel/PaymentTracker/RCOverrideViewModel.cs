/*
 * Backs an override dialog where the user sets a deferred payment amount, either directly or
 * through an approved ARC figure, and submits it with a reason and notes. Initialize must run
 * first: it stores the state and callback, builds two linked currency calc boxes and fills the
 * reason list. Both boxes share one value-changed handler that keeps the ARC box equal to the
 * deferred amount plus a fixed offset, whichever box the user edits. Submit may check the reason,
 * then passes the deferred amount to the callback and closes; FinalCleanUp detaches the box
 * handlers and drops the callback.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.ViewModel.PaymentTracker {

    public class RCOverrideViewModel : PTViewModelBase {

        double _estimateTotal, _estimateRemaining;
        [NotNull]
        string _reason, _otherReason = String.Empty, _notes = String.Empty;
        bool _showReason;
        /// <summary>
        /// Rounded upper bound of the deferred amount, kept so ARCNotCovered can report how much of
        /// it is left.
        /// </summary>
        double _max;
        [NotNull]
        CalcBoxPresenter _newDeferedAmount;
        [NotNull]
        CalcBoxModel _newDeferedAmountModel;
        [NotNull]
        CalcBoxPresenter _approvedARC;
        [NotNull]
        CalcBoxModel _approvedARCModel;
        /// <summary>
        /// When null, the submit command does nothing and the dialog stays open.
        /// </summary>
        RCPaymentCallback _submitCallback;
        bool _ptBenefitsWithinCoverage;
        IXm8State _xm8State;
        public event Action<string> ShowMissingReasonMessage;
        
        public RCOverrideViewModel () {
            PayMaxCommand = new RelayCommand(OnPayMax);
            PayMinCommand = new RelayCommand(OnPayMin);
            SubmitCommand = new RelayCommand(OnSubmit);
            CancelCommand = new RelayCommand(OnCancel);
        }

        /// <summary>
        /// Sets up the dialog; every presenter, model and the state field used later are assigned
        /// here, so no other member may run before it. The ARC box range is the deferred range
        /// shifted up by acv.
        /// </summary>
        public void Initialize (IXm8State xm8State, double total, double remaining, double min, double max, double acv, double pendingPay, bool showReason, 
                                bool ptBenefitsWithinCoverage, [CanBeNull]RCPaymentCallback submitCallback) 
        {
            _xm8State = xm8State;
            EstimateTotalValue = total;
            EstimateRemainingValue = remaining;
            ShowReason = showReason;
            // The pay min/max buttons are hidden whenever projected coverage is available.
            ShowMaxAndMinButtons = !(xm8State.IsAvailable(AvailableEnum.PROJECTED_COVERAGE)); 
            PTBenefitsWithinCoverage = ptBenefitsWithinCoverage;
            _submitCallback = submitCallback;
            // Rounding to cents keeps the bounds consistent with the two-decimal format of the
            // calc boxes.
            max = SysMath.Round(max, 2);
            min = SysMath.Round(min, 2);
            _max = (double)max;
            //Init new defered amount Calc Box
            _newDeferedAmount = CalcBoxPresenterFactory(out _newDeferedAmountModel, max, min);
            _newDeferedAmountModel.ValueChanged += CalcBoxValueChanged;
            _newDeferedAmount.IsValidChanged += CalcBoxValidChanged;
            
            //Init approved ARC calc box
            _approvedARC = CalcBoxPresenterFactory(out _approvedARCModel, acv + max, acv + min);
            _approvedARCModel.ValueChanged += CalcBoxValueChanged;
            _approvedARC.IsValidChanged += CalcBoxValidChanged;

            // A pending payment is preloaded only when a minimum exists; otherwise the deferred
            // box keeps its factory value of 0.
            if (min > 0) {
                _newDeferedAmount.DoubleVal = pendingPay;
            }

            // The order here is the order shown in the reason list; the last entry is the one that
            // enables the free-text reason.
            Reasons = new ObservableCollection<string>() {
                RS.OVERRIDE_REASON_SHIPPING_AND_HANDLING,
                RS.OVERRIDE_REASON_ADDITIONAL_TAX,
                RS.OVERRIDE_REASON_ASSEMBLY_OR_SET_UP,
                RS.OVERRIDE_REASON_OVERRIDE_WITHIN_APPROVED_TOLERANCE,
                RS.OVERRIDE_REASON_PURCHASED_FROM_ALTERNATE_LOCATION,
                RS.OVERRIDE_REASON_INITIAL_AMOUNT_NOT_SUFFICIENT,
                RS.OVERRIDE_REASON_APPROVED_UPGRADE,
                RS.OVERRIDE_REASON_OTHER
            };
        }

        [NotNull]public CalcBoxPresenter ApprovedARCPresenter {
            get {
                return _approvedARC;
            }
        }

        [NotNull]public CalcBoxPresenter NewDeferedAmountPresenter {
            get {
                return _newDeferedAmount;
            }
        }

        /// <summary>
        /// Submission depends on box validity, so the binding is told to re-read CanSubmit whenever
        /// either box changes validity.
        /// </summary>
        void CalcBoxValidChanged (object sender, EventArgs eventArgs) {
            OnChange("CanSubmit");
        }

        /// <summary>
        /// Shared by both models; the sender decides which box follows the other.
        /// </summary>
        void CalcBoxValueChanged (object sender, [NotNull]ValueChangedEventArgs e) {
            CalcBoxModel model = sender as CalcBoxModel;
            // Values typed above the box maximum are pulled back down to it.
            if (model != null && e.DoubleValue > model.MaxValue) {
                model.DoubleVal = model.MaxValue;
            }

            // With acv 100 and min 10, an ARC of 130 gives 130 - 110 + 10 = 30 for the deferred
            // amount, and a deferred amount of 30 gives 30 + 110 - 10 = 130 for the ARC. Both
            // formulas reduce to adding or removing the acv offset.
            double totalDeductible = _approvedARCModel.DoubleVal - _approvedARCModel.MinValue + _newDeferedAmountModel.MinValue;
            double maxDeferedAmount = _newDeferedAmountModel.DoubleVal + _approvedARCModel.MinValue - _newDeferedAmountModel.MinValue;

            // Update calc boxes
            if (model == _approvedARCModel && Math.Abs(totalDeductible - _newDeferedAmount.DoubleVal) > .0001) {
                // The 0.0001 tolerance stops the two boxes from updating each other endlessly, and
                // from fighting over rounding noise, once they already agree.
                _newDeferedAmount.DoubleVal = totalDeductible;
            }
            // Same link in the other direction, applied only when the deferred box changed.
            if (model == _newDeferedAmountModel && Math.Abs(maxDeferedAmount - _approvedARC.DoubleVal) > .0001) {
                _approvedARC.DoubleVal = maxDeferedAmount;
            }
            // The uncovered amount depends on the deferred value, so it is refreshed after every
            // change to either box.
            OnChange("ARCNotCovered");
        }
        [NotNull]public RelayCommand PayMinCommand { get; private set; }
        [NotNull]public RelayCommand PayMaxCommand { get; private set; }
        [NotNull]public RelayCommand SubmitCommand { get; private set; }
        [NotNull]public RelayCommand CancelCommand { get; private set; }

        public double EstimateTotalValue {
            get {
                return _estimateTotal;
            }
            set {
                _estimateTotal = value;
                OnChange("EstimateTotalValue");
                OnChange("EstimateTotal");
            }
        }

        public double EstimateRemainingValue {
            get {
                return _estimateRemaining;
            }
            set {
                _estimateRemaining = value;
                OnChange("EstimateRemainingValue");
                OnChange("EstimateRemaining");
            }
        }

        [NotNull]
        public string EstimateTotal {
            // Formatted as currency in the current culture; the setter above raises this name too,
            // so the text follows the number.
            get { return string.Format("{0:C}", _estimateTotal); }
        }

        [NotNull]
        public string EstimateRemaining {
            get { return string.Format("{0:C}", _estimateRemaining); }
        }

        [NotNull]
        public string ARCNotCovered {
            get {
                // With max 50 and a deferred amount of 30, this shows 20 in currency form.
                return string.Format("{0:C}", _max - _newDeferedAmountModel.DoubleVal);
            }
        }

        [NotNull]
        public string OtherReason {
            get {
                // Ordinal comparison means only the exact Other text counts; with any other reason
                // the typed text is kept but reported as empty, so it is never submitted.
                if (!string.CompareOrdinal(_reason, RS.OVERRIDE_REASON_OTHER).Equals(0)) {
                    return String.Empty;
                }
                return _otherReason;
            }
            set {
                _otherReason = value;
                OnChange("OtherReason");
            }
        }

        [NotNull]
        public string Reason {
            get { return _reason; }
            set {
                // The visibility properties derive from Reason, so they are raised here as well.
                _reason = value;
                OnChange("Reason");
                OnChange("IsOtherSelected");
                OnChange("ShowReasonAndIsOtherSelected");
            }
        }

        [NotNull]
        public ObservableCollection<string> Reasons { get; private set; }

        public Visibility IsOtherSelected {
            get {
                if (!string.CompareOrdinal(Reason, RS.OVERRIDE_REASON_OTHER).Equals(0)) {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public bool ShowReason {
            get {
                return _showReason;
            }
            set {
                _showReason = value;
                OnChange("ShowReason");
                OnChange("IsReasonVisible");
                OnChange("ShowReasonAndIsOtherSelected");
            }
        }

        public bool ShowReasonAndIsOtherSelected {
            // True only when reasons are shown and the Other reason is selected.
            get { return ShowReason && IsOtherSelected == Visibility.Visible; }
        }

        public Visibility IsReasonVisible {
            get {
                if (!_showReason) {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        bool _showMaxAndMinButtons;
        public bool ShowMaxAndMinButtons {
            get { return _showMaxAndMinButtons; }
            set {
                _showMaxAndMinButtons = value;
                OnChange("ShowMaxAndMinButtons");
            }
        }

        public bool PTBenefitsWithinCoverage {
            get {
                return _ptBenefitsWithinCoverage;
            }
            set {
                // Notifies only on an actual change.
                if (_ptBenefitsWithinCoverage != value) {
                    _ptBenefitsWithinCoverage = value;
                    OnChange("PTBenefitsWithinCoverage");
                }
            }
        }

        public bool CanSubmit {
            get {
                // Only the deferred box's validity gates submission; the ARC box's validity is not
                // checked.
                return NewDeferedAmountPresenter.IsValid;
            }
        }

        [NotNull]
        public String Notes {
            get {
                return _notes;
            }
            set {
                _notes = value;
                OnChange("Notes");
            }
        }


        private void OnPayMin () {
            // Each box goes to its own minimum; because the ranges differ by acv, the two stay
            // consistent without relying on the value-changed link.
            _newDeferedAmount.DoubleVal = _newDeferedAmountModel.MinValue;
            _approvedARC.DoubleVal = _approvedARCModel.MinValue;
        }

        private void OnPayMax () {
            _newDeferedAmount.DoubleVal = _newDeferedAmountModel.MaxValue;
            _approvedARC.DoubleVal = _approvedARCModel.MaxValue;
        }

        public override void FinalCleanUp () {
            // Reverses the four subscriptions made in Initialize, so it needs Initialize to have
            // run.
            _newDeferedAmountModel.ValueChanged -= CalcBoxValueChanged;
            _newDeferedAmount.IsValidChanged -= CalcBoxValidChanged;
            _approvedARCModel.ValueChanged -= CalcBoxValueChanged;
            _approvedARC.IsValidChanged -= CalcBoxValidChanged;
            _submitCallback = null;
        }

        private void OnSubmit () {
            // The reason checks below apply only when the state flag is available and reasons are
            // shown; otherwise any reason, including none, is accepted.
            if (_submitCallback != null) {
                //if Xm8IsAvailable 341 && _showReason is true then we need to terminated this method if _reason and _otherReason are both not filled in
                if (_xm8State.IsAvailable(AvailableEnum.DOES_999999341_HAVE_THE_VALUE_999999143_YES) && _showReason) {
                    if (string.IsNullOrEmpty(Reason)) {
                        SysAction.RunAction(ShowMissingReasonMessage, RS.PLEASE_SELECT_AN_OVERRIDE_REASON);
                        return;
                    }

                    // Blocks submission when Other is chosen but no free text has been entered.
                    if (IsOtherSelected == Visibility.Visible && (string.IsNullOrEmpty(OtherReason))) {
                        SysAction.RunAction(ShowMissingReasonMessage, RS.PLEASE_ENTER_AN_OVERRIDE_REASON);
                        return;
                    }
                }

                // Only the deferred amount is passed on; the ARC value is not submitted. Notes and
                // reasons go out as currently entered, with OtherReason empty unless Other is
                // selected.
                _submitCallback(_newDeferedAmountModel.DoubleVal, Notes, Reason, OtherReason);
                OnClose();
            }
        }

        private void OnCancel () {
            OnClose();
        }

        /// <summary>
        /// Builds a two-decimal currency box with the given range and starting value; the defaults
        /// give 0 to 999999999999.99 starting at 0. Initialize passes only bounds, so both boxes
        /// start at 0.
        /// </summary>
        [NotNull]
        CalcBoxPresenter CalcBoxPresenterFactory ([NotNull] out CalcBoxModel model, double max = 999999999999.99, double min = 0, double val = 0) {

            //Calc Box model initialization
            model = new CalcBoxModel {
                Format = CalcBoxFormat.Currency,
                MinValue = min,
                NumDecimalPlaces = 2,
                NumDigits = 20,
                MaxValue = max,
                Formulas = null,
                ListData = null,
                Functions = null,
                NoParensOnFunctions = false
            };

            //Calc Box presenter initialization
            var presenter = new CalcBoxPresenter(model) {
                TextAlign = CoreHorizontalAlignment.Left,
                DoubleVal = val,
                AutoAdjustToMinMax = true
            };

            return presenter;
        }
    }
}
