/*
 * Records a loss-of-use payment split across three coverage types: additional living expense, fair
 * rental and civil authority. `Initialize` builds one collection of `ALERow` objects per coverage
 * type, and all of them read and write amounts in a single shared `PTLossOfUseInfo`. The view
 * model sums those rows into formatted totals. It redraws them when the `PaymentTrackerMessages`
 * singleton raises `RefreshALETotals`. On submit it validates the entries, may ask a yes/no
 * question, posts the payment through `PTReport` and raises `CloseDialog`. Call `Initialize`
 * before binding or submitting, and call `FinalCleanUp` when the dialog is finished.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Rpt.DataParse.PaymentTracker;

namespace Ixrerio.MP.Proj.ViewModel.PaymentTracker {
    /// <summary>
    /// Gives payment tracker dialogs a close event and a cleanup hook that derived view models
    /// override.
    /// </summary>
    public class PTViewModelBase : ViewModelBase<ViewModelBaseEventArgs> {
        public virtual void FinalCleanUp() { }

        #region Events
        public event Action CloseDialog;
        #endregion

        /// <summary>
        /// Does nothing when no handler is attached to `CloseDialog`.
        /// </summary>
        protected void OnClose() {
            if(CloseDialog != null) {
                CloseDialog();
            }
        }
    }

    public class ALEPaymentViewModel : PTViewModelBase {

        #region Constructor

        public ALEPaymentViewModel() {
            this.SubmitCommand = new RelayCommand(this.OnSubmitCommand);
            this.CancelCommand = new RelayCommand(this.OnCancelCommand);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Resets the date to a new `XWDateTime(true)` on every call. A second call also adds a
        /// second `RefreshALETotals` subscription, because no unsubscribe happens first.
        /// </summary>
        public void Initialize(bool requireCheck, [NotNull] PTInfo ptInfo, [CanBeNull] Action<bool, bool, bool> dataChangedCallback) {
            this.Date = new XWDateTime(true);
            _requireCheck = requireCheck;

            _dataChangedCallback = dataChangedCallback;
            _ptInfo = ptInfo;
            _luInfo = new PTLossOfUseInfo(ptInfo);

            // All three collections wrap the same `_luInfo`, so an amount typed into any row ends
            // up in the one object that `DoRecordPayments` passes to `PTReport`.
            this.ALERows = ALERow.GetRows(_luInfo, LossOfUseCoverageType.ALE);
            this.FRRows = ALERow.GetRows(_luInfo, LossOfUseCoverageType.FairRental);
            this.CARows = ALERow.GetRows(_luInfo, LossOfUseCoverageType.CivilAuthority);

            // The singleton's event keeps a reference to this view model until `FinalCleanUp`
            // removes the handler.
            PaymentTrackerMessages.GetInstance().RefreshALETotals += this.RefreshGrandTotals;
        }

        #endregion

        #region Properties

        [NotNull]
        public RelayCommand SubmitCommand { get; private set; }

        [NotNull]
        public RelayCommand CancelCommand { get; private set; }

        /// <summary>
        /// `OnSubmitCommand` invokes this event without a null check. A handler must therefore be
        /// attached before submitting on a collaborating assignment.
        /// </summary>
        public event Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowYesNoMessage;

        [NotNull]
        public ObservableCollection<ALERow> ALERows { get; private set; }
        [NotNull]
        public ObservableCollection<ALERow> FRRows { get; private set; }
        [NotNull]
        public ObservableCollection<ALERow> CARows { get; private set; }

        /// <summary>
        /// Set only in `DoRecordPayments`, so it reads false until a payment has been recorded.
        /// </summary>
        private bool _package;
        public bool Package { get { return _package; } }

        private bool _closePaymentTracker;
        public bool ClosePaymentTracker { get { return _closePaymentTracker; } }

        /// <summary>
        /// Notifies only the three formatted grand totals; the per-coverage sums get no change
        /// notification here.
        /// </summary>
        private void RefreshGrandTotals() {
            this.OnChange("TotalPaid");
            this.OnChange("TotalAmount");
            this.OnChange("Total");
        }


        /// <summary>
        /// A null row counts as 0. For example, rows paid 100, null and 25 give 125.
        /// </summary>
        public decimal ALEPaid { get { return ALERows.Sum(aleRow => aleRow != null ? aleRow.PaidToDate : 0); } }
        public decimal FRPaid { get { return FRRows.Sum(frRow => frRow != null ? frRow.PaidToDate : 0); } }
        public decimal CAPaid { get { return CARows.Sum(caRow => caRow != null ? caRow.PaidToDate : 0); } }

        public decimal ALETotal { get { return ALERows.Sum(aleRow => aleRow != null ? aleRow.Total : 0); } }
        public decimal FRTotal { get { return FRRows.Sum(frRow => frRow != null ? frRow.Total : 0); } }
        public decimal CATotal { get { return CARows.Sum(caRow => caRow != null ? caRow.Total : 0); } }

        public decimal ALEAmount { get { return ALERows.Sum(aleRow => aleRow != null ? aleRow.AmountToPay : 0); } }
        public decimal FRAmount { get { return FRRows.Sum(frRow => frRow != null ? frRow.AmountToPay : 0); } }
        public decimal CAAmount { get { return CARows.Sum(caRow => caRow != null ? caRow.AmountToPay : 0); } }

        [NotNull]
        public string TotalPaid {
            // Formats with the current culture's currency format; in en-US, 100 + 50.5 + 0 shows
            // as "$150.50".
            get { return string.Format("{0:C}", (ALEPaid + FRPaid + CAPaid)); }
        }

        [NotNull]
        public string TotalAmount {
            get { return string.Format("{0:C}", (ALEAmount + FRAmount + CAAmount)); }
        }

        [NotNull]
        public string Total {
            get { return string.Format("{0:C}", (ALETotal + FRTotal + CATotal)); }
        }

        private XWDateTime _date;
        [NotNull]
        public XWDateTime Date {
            // Never returns null. While `_date` is unset, each read builds a fresh
            // `XWDateTime(true)` without storing it.
            get { return _date ?? new XWDateTime(true); }
            set {
                _date = value;
                this.OnChange("Date");
            }
        }

        /// <summary>Provides a DateTime representation of the underlying Date property for binding purposes.</summary>
        public DateTime DisplayDate {
            get { return (_date ?? new XWDateTime(true)).Date; }
            set {
                // Routes through `Date` so both "Date" and "DisplayDate" change notifications
                // fire, and the stored value is saved in the date format.
                this.Date = new XWDateTime(value, Core.Sys.SaveFormat.Date);
                this.OnChange("DisplayDate");
            }
        }

        private string _checkNumber;

        [NotNull]
        public string CheckNumber {
            // Null is read as "", so the `IsNullOrEmpty` test in submit effectively checks for an
            // empty string.
            get { return _checkNumber ?? ""; }
            set {
                _checkNumber = value;
                this.OnChange("CheckNumber");
            }
        }

        private string _notes;
        [NotNull]
        public string Notes {
            get { return _notes ?? ""; }
            set {
                _notes = value;
                this.OnChange("Notes");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Removes the singleton subscription added in `Initialize`.
        /// </summary>
        public override void FinalCleanUp() {
            PaymentTrackerMessages.GetInstance().RefreshALETotals -= this.RefreshGrandTotals;
        }

        private void OnSubmitCommand() {

            // Checks run in order: a total amount to pay of zero or less is rejected first, then a
            // missing check number when `_requireCheck` is set.
            if (ALEAmount + CAAmount + FRAmount <= 0) {
                MessageBox.Show(@"No amounts were entered, to enter a payment amount double click on an item from the ""Amount To Pay"" column and enter the amount, otherwise click cancel.", "Invalid Payment", MessageBoxButton.OK);
                return;
            }
            else if (_requireCheck && string.IsNullOrEmpty(this.CheckNumber)) {
                    MessageBox.Show(RS.PMT_TRACKER_MISSING_CHECK_NUMBER, RS.PMT_TRACKER_MISSING_CHECK_NUMBER_TITLE, MessageBoxButton.OK);
                    return;
            }

            // Throws `InvalidCastException` if `EstData` is not a `ProjectDoc`.
            var info = ((ProjectDoc)_ptInfo.EstData).Info;
            // Only an assignment that is also collaborating asks the question. Yes records with
            // package and close both true, No records with both false, and every other case
            // records with package true and close false.
            if (info.IsAsgn && info.Collaborate) {
                var message = RS.ARE_YOU_FINISHED_ENTERING_RECEIPTS_WITH_THIS_COLLABORATION;
                MessageBoxModel.MessageBoxDialogClosed messageCallBack =
                    (result, messageModel) => {
                        if (result == Result.Yes) {
                            DoRecordPayments(true, true);
                        }
                        else {
                            DoRecordPayments(false, false);
                        }
                    };
                this.ShowYesNoMessage(message, messageCallBack);
            }
            else {
                DoRecordPayments(true, false);
            }
        }

        /// <summary>
        /// Stores the flags before posting and closing, so code handling `CloseDialog` can read
        /// `Package` and `ClosePaymentTracker`.
        /// </summary>
        private void DoRecordPayments(bool package, bool closePaymentTracker) {
            _package = package;
            _closePaymentTracker = closePaymentTracker;
            PTReport.PostLossOfUsePayment(_ptInfo, this.Date, this.CheckNumber, this.Notes, _luInfo, null);
            // Always reports the first flag as true and the other two as false.
            if (_dataChangedCallback != null) _dataChangedCallback(true, false, false);
            this.OnClose();
        }

        private void OnCancelCommand() {
            this.OnClose();
        }

        #region Fields

        private bool _requireCheck;

        [NotNull]
        private PTLossOfUseInfo _luInfo;

        [NotNull]
        private PTInfo _ptInfo;

        [CanBeNull]
        private Action<bool, bool, bool> _dataChangedCallback;

        #endregion

        #endregion
    }

    /// <summary>
    /// One row per coverage and expense pair. Every value is read live from the shared
    /// `PTLossOfUseInfo` rather than cached.
    /// </summary>
    public class ALERow : INotifyPropertyChanged {

        #region Fields

        private readonly LossOfUseCoverageType _covType;
        private readonly LossOfUseExpenseType _expType;
        [NotNull]
        private readonly PTLossOfUseInfo _luInfo;
        private readonly int _strIdx;
        [NotNull]
        private static readonly string[] ExpGroups = {
            RS.PMT_TRACKER_0_HOUSING, RS.PMT_TRACKER_0_HOUSING, RS.PMT_TRACKER_0_HOUSING, RS.PMT_TRACKER_0_HOUSING, RS.PMT_TRACKER_0_HOUSING, RS.PMT_TRACKER_0_HOUSING,
						RS.PMT_TRACKER_1_SERVICES, RS.PMT_TRACKER_1_SERVICES, 
						RS.PMT_TRACKER_2_TRANSPORTATION, RS.PMT_TRACKER_2_TRANSPORTATION,
						RS.PMT_TRACKER_3_MISC, RS.PMT_TRACKER_3_MISC
        };

        [NotNull]
        private static readonly string[] ExpNames = { 
						RS.PMT_TRACKER_RENT_MORTGAGE, RS.PMT_TRACKER_MOTEL, RS.PMT_TRACKER_GAS_OIL, RS.PMT_TRACKER_ELECTRIC, RS.PMT_TRACKER_PHONE, RS.PMT_TRACKER_CABLE_INTERNET,
						RS.PMT_TRACKER_LAUNDRY, RS.PMT_TRACKER_KENNEL,
						RS.PMT_TRACKER_PARKING, RS.PMT_TRACKER_PUBLIC_TRANS,
						RS.PMT_TRACKER_FOOD, RS.PMT_TRACKER_OTHER
        };

        #endregion

        #region Constructor
        public ALERow([NotNull] PTLossOfUseInfo luInfo, LossOfUseCoverageType covType, LossOfUseExpenseType expType) {
            this._luInfo = luInfo;
            this._covType = covType;
            this._expType = expType;
            // Assumes the enum's integer values run from 0 in the same order as both arrays; a
            // value of 12 or more throws `IndexOutOfRangeException` in the string properties.
            this._strIdx = (int)expType;
        }
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Properties
        [NotNull]
        public virtual string ExpenseType { get { return ExpNames[_strIdx] ?? ""; } }
        [NotNull]
        public virtual string ExpenseGroupValue { get { return ExpGroups[_strIdx] ?? ""; } }
        public virtual decimal PaidToDate {
            get {
                return Convert.ToDecimal(_luInfo.GetPaidToDate(_covType, _expType));
            }
        }
        public virtual decimal AmountToPay {
            get {
                return Convert.ToDecimal(_luInfo.GetAmountToPay(_covType, _expType));
            }
            set {
                // A negative entry is stored as 0 and "AmountToPay" is raised so the bound cell
                // re-reads the clamped value. For example, -5 saves 0.0. A non-negative value
                // raises no "AmountToPay" notification.
                if (value < 0) {
                    value = 0;
                    OnChange("AmountToPay");
                }

                _luInfo.SetAmountToPay(_covType, _expType, Convert.ToDouble(value));
                OnChange("Total");
                // After storing the amount, raises the row's "Total" change and then the
                // singleton's `RefreshTotals`.
                PaymentTrackerMessages.GetInstance().RefreshTotals();
            }
        }

        public virtual decimal Total {
            get {
                // Comes from `GetTotalPaid`, so it is whatever that method derives for this pair.
                return Convert.ToDecimal(_luInfo.GetTotalPaid(_covType, _expType));
            }
        }
        #endregion

        #region Public Methods

        [NotNull]
        public static ObservableCollection<ALERow> GetRows([NotNull] PTLossOfUseInfo luInfo, LossOfUseCoverageType covType) {
            var result = new ObservableCollection<ALERow>();
            if(covType == LossOfUseCoverageType.FairRental)
                result.Add(new ALERow(luInfo, covType, LossOfUseExpenseType.Rent));
            else {
                foreach(var expType in Enum.GetValues(typeof(LossOfUseExpenseType))) {
                    result.Add(new ALERow(luInfo, covType, (LossOfUseExpenseType)expType));
                }
            }
            return result;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Copies the event to a local so a handler removed between the check and the call cannot
        /// cause a null invocation.
        /// </summary>
        private void OnChange([NotNull] string prop) {
            var handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(prop));
            }
        }

        #endregion
    }
}
