/*
 * Drives a record-payments dialog for a payment tracker. It takes a list of coverage groups, shows
 * the ACV, deferred, overpayment and total amounts computed from them, and either posts a combined
 * payment or produces a preview that is voided again. Initialize must run before anything else: it
 * stores the coverage list, the amount and notes delegates and the callbacks, builds the displayed
 * groups and hooks the two background workers. Preview and Submit each run on their own
 * BackgroundWorker, which gets the caller's culture, and IsBusy is set while the work runs. Submit
 * checks coverage limits, posts the payment, saves the print options and then closes; FinalCleanUp
 * detaches the handlers and callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Rpt.DataParse.PaymentTracker;

namespace Ixrerio.MP.Proj.ViewModel.PaymentTracker
{
    /// <summary>
    /// State lives in private fields shared by the UI thread and the two worker threads; most
    /// public setters raise OnChange with the property name, which is how bound controls refresh.
    /// </summary>
    public class RecordPaymentsViewModel : PTViewModelBase
    {
        #region ViewModelProperties
        /// <summary>
        /// Raised by OnSubmit with no null check, so a handler must be attached before Submit can
        /// run on a collaboration assignment.
        /// </summary>
        public event Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowYesNoMessage;
        /// <summary>
        /// Called with false at the start of every submit attempt, even when a submit is already
        /// running.
        /// </summary>
        public event Action<bool> UpdateCanClose;

        /// <summary>
        /// When a handler is attached, the preview path passes it to the print options and runs it
        /// on the dispatcher.
        /// </summary>
        public event PrintViewerHandler PrintPreview;
        /// <summary>
        /// Queried only once, on the first preview that produces a PDF; the object it returns is
        /// kept in _owner and reused as the owner window of every later preview.
        /// </summary>
        public event Func<object> GetIwin32Window;

        [NotNull]
        public RelayCommand PreviewCommand { get; private set; }
        [NotNull]
        public RelayCommand SubmitCommand { get; private set; }
        [NotNull]
        public RelayCommand CancelCommand { get; private set; }


        /// <summary>
        /// These label properties read the resource string on every get and never raise a change
        /// notification.
        /// </summary>
        public string DateText { get { return RS.RECORD_PAYMENTS_DATE_COLON; } }
        public string CheckNumberText { get { return RS.RECORD_PAYMENTS_CHECK_NUMBER_COLON; } }
        public string CoveragesText { get { return RS.RECORD_PAYMENTS_COVERAGES_COLON; } }
        public string ACVPaymentText { get { return RS.RECORD_PAYMENTS_ACV_PAYMENT_COLON; } }
        public string DeferredPaymentText { get { return RS.RECORD_PAYMENTS_DEFERRED_PAYMENT_COLON; } }
        public string OverpaymentText { get { return RS.RECORD_PAYMENTS_OVERPAYMENT_COLON; } }
        public string TotalPaymentText { get { return RS.RECORD_PAYMENTS_TOTAL_PAYMENT_COLON; } }
        public string IncludeLineItemNotesText { get { return RS.RECORD_PAYMENTS_INCLUDE_LINE_ITEM_NOTES; } }
        public string IncludeSystemNotesText { get { return RS.RECORD_PAYMENTS_INCLUDE_SYSTEM_NOTES; } }
        public string IncludeInternalNotesText { get { return RS.RECORD_PAYMENTS_INCLUDE_INTERNAL_NOTES; } }
        public string NotesCommentsText { get { return RS.RECORD_PAYMENTS_NOTES_COMMENTS_COLON; } }
        public string PaymentPreviewText { get { return RS.RECORD_PAYMENTS_PAYMENT_PREVIEW; } }
        public string RecordPaymentText { get { return RS.RECORD_PAYMENTS_RECORD_PAYMENT; } }
        public string RecordPaymentsText { get { return RS.RECORD_PAYMENTS_RECORD_PAYMENTS; } }
        public string CancelText { get { return RS.RECORD_PAYMENTS_CANCEL; } }

        /// <summary>
        /// Both backing strings start empty rather than null, so checks such as _checkNum.Length in
        /// CanSubmit are valid before any input arrives.
        /// </summary>
        [NotNull]
        private string _note = "";
        [NotNull]
        private string _checkNum = "";

        [NotNull]
        public ObservableCollection<CovGroupModel> CovGroups { get; set; }

        /// <summary>
        /// Submit needs at least one selected coverage and, when Initialize was given requireCheck,
        /// a non-empty check number; for example requireCheck true with CheckNum "" gives false
        /// even if every coverage is selected.
        /// </summary>
        public bool CanSubmit { get { return (!_requireCheck || _checkNum.Length > 0) && CoverageSelected(); } }

        /// <summary>
        /// Preview only needs a selected coverage; the check number plays no part in it.
        /// </summary>
        public bool CanPreviewPayment { get { return CoverageSelected(); } }

        public bool IncludeLineNumbers
        {
            get
            {
                return _inclLineNumber;
            }
            set
            {
                _inclLineNumber = value;
                OnChange("IncludeLineNumbers");
            }
        }

        /// <summary>
        /// System and internal notes depend on this flag, so their change notifications are raised
        /// here as well, letting bound check boxes update their effective values.
        /// </summary>
        public bool IncludeItemNotes
        {
            get
            {
                return _inclItemNotes;
            }
            set
            {
                _inclItemNotes = value;
                OnChange("IncludeItemNotes");
                OnChange("IncludeSystemNotes");
                OnChange("IncludeInternalNotes");
            }
        }

        public bool IncludeSystemNotes
        {
            // The effective value is the stored flag AND the item-notes flag: with
            // _inclSystemNotes true and _inclItemNotes false this returns false, while the stored
            // true value stays in the field for when item notes are turned back on.
            get
            {
                return _inclSystemNotes && _inclItemNotes;
            }
            set
            {
                _inclSystemNotes = value;
                OnChange("IncludeSystemNotes");
            }
        }

        public bool IncludeInternalNotes
        {
            // Same rule as IncludeSystemNotes: true only when both the stored flag and
            // IncludeItemNotes are true.
            get
            {
                return _inclInternalNotes && _inclItemNotes;
            }
            set
            {
                _inclInternalNotes = value;
                OnChange("IncludeInternalNotes");
            }
        }

        [NotNull]
        public XWDateTime Date
        {
            get
            {
                return _checkDate;
            }
            // Raises both Date and DisplayDate, because DisplayDate is computed from the same
            // field and would otherwise look stale.
            set
            {
                _checkDate = value;
                OnChange("Date");
                OnChange("DisplayDate");
            }
        }

        public DateTime DisplayDate
        {
            get
            {
                return _checkDate.Date;
            }
            // A date picked in the UI is wrapped in a new XWDateTime with SaveFormat.DateTime and
            // routed through Date, so both notifications fire.
            set
            {
                Date = new XWDateTime(value, SaveFormat.DateTime);
            }
        }

        [NotNull]
        public string CheckNum
        {
            get
            {
                return _checkNum;
            }
            set
            {
                _checkNum = value;
                OnChange("CheckNumber");
            }
        }

        /// <summary>
        /// Reads give the value as a currency string in the current culture. Writes go through
        /// Double.TryParse in the current culture and raise a notification only when the parse
        /// succeeds.
        /// </summary>
        [NotNull]
        public string ACVPayment
        {
            get { return _acvPayment.ToString("C"); }
            set
            {
                if (Double.TryParse(value, out _acvPayment))
                    OnChange("ACVPayment");
            }
        }

        /// <summary>
        /// The numeric form that SetAmounts writes; the notification it raises names the string
        /// property, since that is the one the view shows.
        /// </summary>
        public Double ACVPaymentVal
        {
            get { return _acvPayment; }
            set
            {
                _acvPayment = value;
                OnChange("ACVPayment");
            }
        }

        [NotNull]
        public string DefPayment
        {
            get { return _defPayment.ToString("C"); }
            set
            {
                if (Double.TryParse(value, out _defPayment))
                    OnChange("DefPayment");
            }
        }

        public Double DefPaymentVal
        {
            get { return _defPayment; }
            set
            {
                _defPayment = value;
                OnChange("DefPayment");
            }
        }

        [NotNull]
        public string OverPayment
        {
            get { return _overPayment.ToString("C"); }
            set
            {
                if (Double.TryParse(value, out _overPayment))
                    OnChange("OverPayment");
            }
        }

        public Double OverPaymentVal
        {
            get { return _overPayment; }
            set
            {
                _overPayment = value;
                OnChange("OverPayment");
            }
        }

        [NotNull]
        public string TotalPayment
        {
            get { return _totPayment.ToString("C"); }
            set
            {
                if (Double.TryParse(value, out _totPayment))
                    OnChange("TotalPayment");
            }
        }

        public Double TotalPaymentVal
        {
            get { return _totPayment; }
            set
            {
                _totPayment = value;
                OnChange("TotalPayment");
            }
        }

        /// <summary>
        /// Initialize fills this field with its notes argument and then with the result of
        /// _getRecNotes. Every later coverage change replaces it again, so text typed here is lost
        /// when the selection changes.
        /// </summary>
        [NotNull]
        public string Notes
        {
            get
            {
                return _note;
            }
            set
            {
                _note = value;
                OnChange("Notes");
            }
        }

        public bool IsBusy
        {
            get { return _isbusy; }
            // The equality guard stops a duplicate notification when the same value is set again.
            set
            {
                if (_isbusy == value)
                    return;
                _isbusy = value;
                OnChange("IsBusy");
            }
        }


        #endregion

        #region private variables

        /// <summary>
        /// Each worker guards itself with IsBusy, so a second click while a submit or a preview is
        /// running is ignored rather than queued.
        /// </summary>
        private BackgroundWorker _recordPaymentsBackgroundWorker = new BackgroundWorker();
        private BackgroundWorker _paymentPreviewBackgroundWorker = new BackgroundWorker();

        [NotNull]
        private IXm8State _xm8State;

        private bool _inclLineNumber;
        private bool _inclItemNotes;
        private bool _inclSystemNotes;
        private bool _inclInternalNotes;

        private Double _acvPayment;
        private Double _defPayment;
        private Double _overPayment;
        private Double _totPayment;

        [NotNull]
        private PTInfo _ptInfo;
        [NotNull]
        private XWDateTime _checkDate;
        private bool _requireCheck;
        [NotNull]
        private Translator _translator;
        /// <summary>
        /// Guards SetChanged so the document is marked modified only on the first submit through
        /// this dialog.
        /// </summary>
        private bool _changed; // Record if anything changed                                            
        private readonly bool _uniqueChecks; // Are we verifying unique check numbers?                  
        /// <summary>
        /// Called after a posted payment; FinalCleanUp sets it to null so nothing more is sent once
        /// the dialog is torn down.
        /// </summary>
        private Action<bool, bool, bool> _dataChangedCallback;
        private Action<bool> _titleChangeCallback;
        /// <summary>
        /// A writable clone of the current culture's number format, used only for the amounts in
        /// the limit-warning text, so the pattern changes made in Initialize don't affect the
        /// shared culture.
        /// </summary>
        private NumberFormatInfo _amtFmt;
        [NotNull]
        private ObservableCollection<PTUICovGroup> _covs;
        [NotNull]
        private RecalcPaymentAmounts _recalcAmounts;
        private GetReceiptNotes _getRecNotes;
        private bool _closeFromSubmit;

        //To control window closure behaviour.
        private bool _package;

        //To control Payment tracker window/page closure behaviour.
        private bool _closePaymentTracker;

        //To control window closure
        private bool _canClose;

        /// <summary>
        /// Used by the preview callback to run the preview handler on the dispatcher's thread,
        /// since the callback runs from the worker.
        /// </summary>
        private Dispatcher _dispatcher;
        private bool _isbusy;
        /// <summary>
        /// Starts null and is filled lazily from GetIwin32Window on the first preview.
        /// </summary>
        private object _owner;
        #endregion

        /// <summary>
        /// Only the commands are wired here; everything else needs Initialize. With _uniqueChecks
        /// false, BadCheckNum never looks up earlier check numbers.
        /// </summary>
        public RecordPaymentsViewModel()
        {
            PreviewCommand = new RelayCommand(OnPreview);
            SubmitCommand = new RelayCommand(OnSubmit);
            CancelCommand = new RelayCommand(OnCancel);
            _uniqueChecks = false;
        }

        /// <summary>
        /// Runs on a worker thread during preview and after a successful submit. It writes each
        /// include flag and the matching exclude flag, which is its inverse: for example
        /// _inclItemNotes true sets PTIncludeLINotes true and ExcludeLineItemNote false.
        /// </summary>
        private void SavePrintOptions()
        {
            var printOpts = ((ProjectDoc)_ptInfo.EstData).Setting.PrintOpts ?? new PrintOptionSettings();

            printOpts.PTIncludeLineNumbers = _inclLineNumber;
            printOpts.PTIncludeLINotes = _inclItemNotes;
            printOpts.PTIncludeSystemNotes = _inclSystemNotes;
            printOpts.PTIncludeInternalNotes = _inclInternalNotes;
            printOpts.ExcludeLineItemNote = !_inclItemNotes;
            printOpts.ExcludeInternalNotes = !_inclInternalNotes;
            printOpts.ExcludeLineNumbers = !_inclLineNumber;
        }

        /// <summary>
        /// Line numbers are turned on every time, whatever was saved; only the item-notes choice is
        /// read back. The system and internal note flags keep their default false.
        /// </summary>
        private void LoadPrintOptions()
        {
            var printOpts = ((ProjectDoc)_ptInfo.EstData).Setting.PrintOpts ?? new PrintOptionSettings();

            IncludeLineNumbers = true;
            IncludeItemNotes = printOpts.PTIncludeLINotes;
        }

        /// <summary>
        /// The caller's delegate computes all four totals from the current coverage list; each is
        /// then assigned through its Val property so the formatted text refreshes.
        /// </summary>
        private void SetAmounts()
        {
            Double acvPayment, defPayment, overPayment, totPayment;
            _recalcAmounts(_covs, out acvPayment, out defPayment, out overPayment, out totPayment);

            ACVPaymentVal = acvPayment;
            DefPaymentVal = defPayment;
            OverPaymentVal = overPayment;
            TotalPaymentVal = totPayment;
        }

        /// <summary>
        /// With applyLimits true the box offers only OK, so the method returns true and posting
        /// goes on after the message. With OKCancel, choosing Cancel returns false and the submit
        /// stops.
        /// </summary>
        private bool ShowPayWarning([NotNull] string msg, [NotNull] string title, bool applyLimits)
        {
            var result = applyLimits ? MessageBox.Show(msg, title, MessageBoxButton.OK) :
                                       MessageBox.Show(msg, title, MessageBoxButton.OKCancel);

            return result == MessageBoxResult.OK;
        }

        /// <summary>
        /// CanSubmit and CanPreviewPayment are computed, so they are refreshed here whenever
        /// coverage selection may have changed.
        /// </summary>
        private void SetCovDisplay()
        {
            OnChange("CanSubmit");
            OnChange("CanPreviewPayment");
        }

        /// <summary>
        /// Returns false for an empty list or when every entry is null or unselected.
        /// </summary>
        private bool CoverageSelected()
        {
            return _covs.Any(cov => cov != null && cov.Selected);
        }

        /// <summary>
        /// The order matters. _recalcAmounts and _getRecNotes must be set, and CovGroups created,
        /// before PushThroughCoverages, because it clears CovGroups and calls both delegates
        /// through UpdateFromCoverageChange.
        /// </summary>
        public void Initialize([NotNull] IXm8State xm8State, [NotNull] PTInfo ptInfo, [NotNull] string notes, bool requireCheck, [NotNull] ObservableCollection<PTUICovGroup> covs, [NotNull] RecalcPaymentAmounts recalcAmounts, [NotNull] GetReceiptNotes getRecNotes, Action<bool, bool, bool> submitCallback, Action<bool> titleChangedCallback, Dispatcher dispatcher)
        {
            // Uses the state's translator when there is one, otherwise builds one from the same
            // state.
            _translator = xm8State.Translator ?? new Translator(xm8State);
            _xm8State = xm8State;
            _ptInfo = ptInfo;
            // The check date defaults to a new XWDateTime built with true.
            Date = new XWDateTime(true);
            _amtFmt = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();
            // For this profile code in US English, the standard .NET pattern values 1 and 0 make a
            // negative amount format as "-$12.50" and a positive one as "$12.50".
            if (_ptInfo.EstData.Xm8State.ProfileCode == "72" && SysLang.IsEnglishUS(_ptInfo.EstData.Xm8State.CultureCode))
            {
                _amtFmt.CurrencyNegativePattern = 1;
                _amtFmt.CurrencyPositivePattern = 0;
            }
            _covs = covs;
            // Every coverage starts selected, so Submit and Preview are enabled at first whenever
            // the list holds a non-null group.
            foreach (var cov in _covs)
                cov.Selected = true;
            CovGroups = new ObservableCollection<CovGroupModel>();
            _recalcAmounts = recalcAmounts;
            Notes = notes;
            _getRecNotes = getRecNotes;
            PushThroughCoverages();
            _requireCheck = requireCheck;
            _dataChangedCallback = submitCallback;
            _titleChangeCallback = titleChangedCallback;
            _dispatcher = dispatcher;

            // Handlers are attached here and removed in FinalCleanUp; the two calls are meant to
            // pair once per dialog.
            _recordPaymentsBackgroundWorker.DoWork += RecordPaymentsWorkerDoWork;
            _recordPaymentsBackgroundWorker.RunWorkerCompleted += RecordPaymentsWorkerRunWorkerCompleted;

            _paymentPreviewBackgroundWorker.DoWork += PaymentPreviewBackgroundWorkerDoWork;
            _paymentPreviewBackgroundWorker.RunWorkerCompleted += PaymentPreviewBackgroundWorkerRunWorkerCompleted;


            // Runs the refresh a second time, after _requireCheck is stored, so CanSubmit is
            // raised with the check requirement in effect.
            UpdateFromCoverageChange();
            LoadPrintOptions();
        }

        /// <summary>
        /// Rebuilds the display list from _covs, skipping null groups and those whose CanSubmit is
        /// false, and labels each with the translator's display text for its coverage string.
        /// </summary>
        private void PushThroughCoverages()
        {
            CovGroups.Clear();
            foreach (var cov in _covs)
            {
                if (cov == null || !cov.CanSubmit)
                    continue;
                CovGroups.Add(new CovGroupModel(cov, _translator.CoverageDescToDisplay(cov.CovStr)));
            }

            UpdateFromCoverageChange();
        }

        /// <summary>
        /// Shared by Initialize and by callers after a coverage toggle. It refreshes the enable
        /// flags, recomputes the amounts and replaces Notes with the notes the delegate returns for
        /// the current coverages.
        /// </summary>
        public void UpdateFromCoverageChange()
        {
            SetCovDisplay();
            SetAmounts();
            Notes = _getRecNotes(_covs);
        }

        /// <summary>
        /// Runs after the preview worker ends; any exception from DoWork arrives here as e.Error
        /// and is shown in a message box.
        /// </summary>
        void PaymentPreviewBackgroundWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsBusy = false;
            if (e.Error != null)
                MessageBox.Show(e.Error.Message, RS.PT_PAY_ERROR);
        }


        private void OnPreview()
        {
            if (_paymentPreviewBackgroundWorker.IsBusy == false)
            {
                IsBusy = true;
                // The calling thread's culture is passed as the argument so the worker formats
                // dates and amounts the same way the UI does.
                _paymentPreviewBackgroundWorker.RunWorkerAsync(Thread.CurrentThread.CurrentCulture);
            }

        }

        /// <summary>
        /// Builds the preview by posting a real combined payment for the selected coverages,
        /// opening its PDF, and then voiding and removing that payment, so the preview leaves no
        /// recorded payment behind.
        /// </summary>
        private void PaymentPreviewBackgroundWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            Thread.CurrentThread.CurrentCulture = (CultureInfo)e.Argument;
            Thread.CurrentThread.CurrentUICulture = (CultureInfo)e.Argument;

            SavePrintOptions();

            var covIDs = new CoverageIDList();
            // Null and unselected groups are skipped; the selected groups' coverage IDs are merged
            // into one list for the post.
            foreach (var cov in _covs)
            {
                if (cov == null || !cov.Selected)
                    continue;
                covIDs.AddRange(cov.CovIDList);
            }

            // Notes is read once into a local so the post gets a single value.
            var notes = Notes;
            PTReport.PostCombinedACVRCDeferredPayments(_ptInfo, covIDs, Date, _checkNum, notes, Cultures.Current, () =>
                                                                                    {
                                                                                        PTPaymentDoc paymentDoc = null;
                                                                                        try
                                                                                        {
                                                                                            // Takes the last payment in the tracker as the one
                                                                                            // the post produced; the preview opens only when
                                                                                            // that payment has a PDF report.
                                                                                            if (_ptInfo.PaymentTracker.Payments.GetLast(out paymentDoc) && paymentDoc != null && paymentDoc.PDFReport != null)
                                                                                            {
                                                                                                var pdfFile = paymentDoc.GetPDFFileFromPDFReport();

                                                                                                var options = new PrintLibOptions(Cultures.Current) {PrintFile = pdfFile};
                                                                                                if (_owner == null)
                                                                                                {
                                                                                                    var m = GetIwin32Window;
                                                                                                    if (m != null)
                                                                                                    {
                                                                                                        _owner = m();
                                                                                                    }
                                                                                                }
                                                                                                options.WindowOwner = _owner;
                                                                                                options.Xm8State = _xm8State;
                                                                                                options.ReportDesc = RS.PT_PAYMENT_PREVIEW;
                                                                                                options.SaveAsOption = false;
                                                                                                var printPrev = PrintPreview;
                                                                                                if (printPrev != null)
                                                                                                {
                                                                                                    options.PreviewHandler = printPrev;
                                                                                                }

                                                                                                // The handler is queued on the dispatcher, not
                                                                                                // called directly, because the callback runs on the
                                                                                                // worker thread. Without a dispatcher or a handler,
                                                                                                // no preview appears, but the payment is still
                                                                                                // voided.
                                                                                                if (options.PreviewHandler != null && _dispatcher != null)
                                                                                                    _dispatcher.BeginInvoke((Action)(() => options.PreviewHandler(options)));
                                                                                            }
                                                                                        }
                                                                                        finally
                                                                                        {
                                                                                            // The finally block voids and removes the payment
                                                                                            // even when getting the PDF or setting the options
                                                                                            // throws. Note that paymentDoc can be filled by
                                                                                            // GetLast even when it has no PDF report.
                                                                                            if (paymentDoc != null)
                                                                                            {
                                                                                                _ptInfo.VoidPayment(paymentDoc);
                                                                                                _ptInfo.PaymentTracker.Payments.Remove(paymentDoc);
                                                                                            }
                                                                                        }
                                                                                    });
        }

        /// <summary>
        /// Detaching the worker handlers and clearing the callbacks stops a worker that is still
        /// running from reaching back into the owner after this call.
        /// </summary>
        public override void FinalCleanUp()
        {
            _dataChangedCallback = null;
            _titleChangeCallback = null;

            _recordPaymentsBackgroundWorker.DoWork -= RecordPaymentsWorkerDoWork;
            _recordPaymentsBackgroundWorker.RunWorkerCompleted -= RecordPaymentsWorkerRunWorkerCompleted;

            _paymentPreviewBackgroundWorker.DoWork -= PaymentPreviewBackgroundWorkerDoWork;
            _paymentPreviewBackgroundWorker.RunWorkerCompleted -= PaymentPreviewBackgroundWorkerRunWorkerCompleted;
        }



        /// <summary>
        /// Collaboration assignments ask before posting: Yes posts with package and
        /// closePaymentTracker both true, No posts with both false. All other projects post with
        /// package true and closePaymentTracker false.
        /// </summary>
        private void OnSubmit()
        {
            var info = ((ProjectDoc)_ptInfo.EstData).Info;
            if (info.IsAsgn && info.Collaborate)   // Package when there's a COLLABORATION            
            {
                var msg = RS.ARE_YOU_FINISHED_ENTERING_RECEIPTS_WITH_THIS_COLLABORATION;
                ShowYesNoMessage(msg, (result, messageModel) =>
                {
                    if (result == Core.MP.Model.Result.Yes)
                        DoRecordPayments(true, true);
                    else
                        DoRecordPayments(false, false);
                });

                return;
            }
            DoRecordPayments(true, false);
        }

        /// <summary>
        /// The two flags are stored before the worker starts, so that Package and
        /// ClosePaymentTracker show the choice for this submit once the dialog closes.
        /// </summary>
        private void DoRecordPayments(bool package, bool closePaymentTracker)
        {
            UpdateCanClose(false);

            if (_recordPaymentsBackgroundWorker.IsBusy == false)
            {
                IsBusy = true;
                _package = package;
                _closePaymentTracker = closePaymentTracker;
                _recordPaymentsBackgroundWorker.RunWorkerAsync(Thread.CurrentThread.CurrentCulture);
            }

        }

        /// <summary>
        /// Each early return below leaves _canClose false, so the completed handler keeps the
        /// dialog open after a duplicate check number or a cancelled warning.
        /// </summary>
        void RecordPaymentsWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            if (e.Argument != null)
            {
                Thread.CurrentThread.CurrentCulture = (CultureInfo)e.Argument;
                Thread.CurrentThread.CurrentUICulture = (CultureInfo)e.Argument;
            }
            _canClose = false;
            if (BadCheckNum(CheckNum)) // Does unique check verification                   
                return;

            if (!_changed)
                SetChanged();

            // The selected coverage IDs are taken from a list copy of the shared collection.
            var covIDs = PTUICovGroup.GetSelectedCovIDs(new List<PTUICovGroup>(_covs));

            var applyPymtLimits = true;
            PTExceedsCoverageLimitList list;
            // The limit check runs only when the project applies coverage limits and the tracker
            // reports that the combined payment would exceed them; the list then holds one entry
            // per coverage or subcoverage involved.
            if (((ProjectDoc)_ptInfo.EstData).Adm.CoverageLossInfo.Coverages.ApplyLimits && _ptInfo.WillCombinedACVRCDeferredPaymentExceedCoverageLimits(covIDs, out list))
            {
                // Build warning string
                var warnStr = RS.PMT_TRACKER_EXCEED_AMT_WARN;
                var singleWarningStr = RS.PMT_TRACKER_EXCEED_SINGLE_AMT_WARN;
                var totalExceeded = false;
                var singleExceeded = false;
                // Two sections are built: amounts over the total limit, and single items over the
                // per-item limit. For example, an entry with Amount 150 and no subcoverage adds
                // "\r\n\t" plus the coverage name, " - " and "$150.00".
                for (var i = 0; i < (list == null ? 0 : list.Count); i++)
                {
                    if (list == null)
                        continue;
                    var info = list[i];
                    if (info == null)
                        continue;
                    // A subcoverage ID below 1 means no subcoverage, so the description is just
                    // the coverage name; otherwise ", " and the subcoverage name are appended.
                    var subName = info.SubCoverageID < 1 ? string.Empty : _ptInfo.EstData.GetSubCovName(info.CoverageID, info.SubCoverageID);
                    var covDesc = _ptInfo.EstData.GetCovNameFromID(info.CoverageID) + (subName.Length > 0 ? ", " + subName : string.Empty);
                    if (info.Amount > 0)
                    {
                        warnStr += "\r\n\t" + covDesc + " - " + info.Amount.ToString("C", _amtFmt);
                        totalExceeded = true;
                    }
                    if (info.ItemsExceedingSingleLimitCount <= 0)
                        continue;
                    // Under each coverage's single-item limit, each offending item is listed on a
                    // line indented twice, with its description and cost per unit; a null item
                    // gives empty text.
                    var count = info.ItemsExceedingSingleLimitCount;
                    singleWarningStr += "\r\n\t" + covDesc + " - " + _ptInfo.EstData.GetSubCovSingleLimit(info.CoverageID, info.SubCoverageID).ToString("C", _amtFmt);
                    for (var j = 0; j < count; j++)
                    {
                        var itemExceedingSingleLimit = info.GetNthItemExceedingSingleLimit(j);
                        singleWarningStr += "\r\n\t\t" + (itemExceedingSingleLimit == null ? "" : itemExceedingSingleLimit.Desc) + "  " + (itemExceedingSingleLimit == null ? "" : itemExceedingSingleLimit.CostPerUnit.ToString("C", _amtFmt));
                    }
                    singleExceeded = true;
                }

                // Only the sections that have entries are shown, and a blank line separates them
                // when both do.
                string displayStr = string.Empty;
                if (totalExceeded)
                {
                    displayStr += warnStr;
                }

                if (singleExceeded)
                {
                    if (totalExceeded)
                    {
                        displayStr += "\r\n\r\n";
                    }
                    displayStr += singleWarningStr;
                }

                applyPymtLimits = ((ProjectDoc)_ptInfo.EstData).Adm.CoverageLossInfo.Coverages.ApplyLimits;

                if (!ShowPayWarning(displayStr, applyPymtLimits ? RS.PT_PAY_ERROR : "Payment Warning", applyPymtLimits)) // Put up warning dialog
                    return;
            }

            // Highlight flags on the worksheet rows of the paid coverages are cleared before
            // posting.
            ClearHighlightFlags(covIDs);
            var notes = Notes;
            // The completion callback reports the change to the owner, marks the close as coming
            // from Submit, saves the print options and finally sets _canClose, which tells the
            // completed handler to close the dialog.
            PTReport.PostCombinedACVRCDeferredPayments(_ptInfo, covIDs, Date, CheckNum, notes, Cultures.Current, () =>
                                                                                                            {
                                                                                                                if (_dataChangedCallback != null)
                                                                                                                    _dataChangedCallback(true, true, false);
                                                                                                                _closeFromSubmit = true;
                                                                                                                // To Save Included Line numbers/ Notes Option.
                                                                                                                SavePrintOptions();
                                                                                                                _canClose = true;
                                                                                                            });
        }

        /// <summary>
        /// Runs after the submit worker; an exception is shown first, and the dialog closes only
        /// when the posting callback set _canClose.
        /// </summary>
        void RecordPaymentsWorkerRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsBusy = false;
            if (e.Error != null)
                MessageBox.Show(e.Error.Message, RS.PT_PAY_ERROR);
            // To Close Record Payment Window and back to Payment Tracker.
            if (_canClose)
            {
                OnClose();
            }
        }

        /// <summary>
        /// Lets the owner tell, after the dialog closes, whether a payment was posted or the dialog
        /// was cancelled.
        /// </summary>
        public bool CloseFromSubmit
        {
            get
            {
                return _closeFromSubmit;
            }
        }

        public bool Package
        {
            get
            {
                return _package;
            }
        }

        public bool ClosePaymentTracker
        {
            get
            {
                return _closePaymentTracker;
            }
        }

        /// <summary>
        /// For each paid coverage, clears Highlight on every worksheet row; coverages with no data
        /// or no worksheet rows are skipped. Does nothing when _ptInfo is null.
        /// </summary>
        private void ClearHighlightFlags(CoverageIDList covIDs)
        {
            if (_ptInfo != null)
            {
                foreach (var id in covIDs)
                {
                    var covData = _ptInfo.Amounts.CovDataList[id];
                    if (covData == null || covData.WSData == null)
                        continue;
                    foreach (var itemDetailRow in covData.WSData)
                    {
                        itemDetailRow.Highlight = false;
                    }
                }
            }
        }

        private void OnCancel()
        {
            OnClose();
        }

        /// <summary>
        /// Returns true only when unique checks are on and the number was used before;
        /// DuplicateCheckDialog always returns true after its message, so it adds the message but
        /// never changes the result.
        /// </summary>
        private bool BadCheckNum([NotNull] string checkNum) // Checks against duplicate check numbers
        {
            return _uniqueChecks && (_ptInfo.HasCheckNumberBeenUsed(checkNum) && DuplicateCheckDialog());
        }

        private bool DuplicateCheckDialog()
        {
            MessageBox.Show(RS.PMT_TRACKER_USED_CHECK_NUM);
            return true;
        }

        /// <summary>
        /// Marks the document modified, stamps the last-modified time with the GMT offset from the
        /// project's zip, and lets the owner update its title through the callback.
        /// </summary>
        private void SetChanged()
        {
            _changed = true;
            _ptInfo.EstData.Changed = true;
            ((ProjectDoc)_ptInfo.EstData).Info.DateTimeLastModified = new XWDateTime(true, SaveFormat.DateTime);
            var gmtOffset = "";
            bool daylightSaving;
            _ptInfo.EstData.GetZipGmtOffset(out gmtOffset, out daylightSaving);
            ((ProjectDoc)_ptInfo.EstData).Info.GMTOffset = gmtOffset;
            if (_titleChangeCallback != null)
                _titleChangeCallback(_changed);
        }
    }
}
