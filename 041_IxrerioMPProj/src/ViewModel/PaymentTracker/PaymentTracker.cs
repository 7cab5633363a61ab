/*
 * Two payment-tracker dialog view models built on PTViewModelBase. RecutPaymentViewModel is filled
 * from one PTPayRow by Initialize, and on Reissue it hands the entered check number, date and
 * notes plus the row to the caller's handler, then closes. SuppCorrViewModel is set up by
 * Initialize from an EstData's state flags and loads its supplement and correction reason lists
 * asynchronously, one after the other. Its OK command checks that a reason is given when reasons
 * are available. It then either runs the submit callback at once or first asks ShowChangeWarning
 * for a Yes, and closes only after submitting.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Core.MP.Model;
using Ixrerio.Data.Res;
using Ixrerio.MP.Low;
using System.Collections.ObjectModel;

namespace Ixrerio.MP.Proj.ViewModel.PaymentTracker
{
    /// <summary>
    /// Dialog state for reissuing an existing payment; Initialize must run before ReissueCommand is
    /// used, since it sets the row and the handler.
    /// </summary>
    public class RecutPaymentViewModel : PTViewModelBase
    {
        [NotNull]
        private string _notes;

        [NotNull]
        private string _checkNumber;

        private double _payment;

        private DateTime _date;

        /// <summary>
        /// Handler arguments in order: check number, date, notes and the payment row being
        /// reissued.
        /// </summary>
        public event Action<string, DateTime, string, PTPayRow> ReissuePayment;

        private PTPayRow _subject;

        public RecutPaymentViewModel()
        {
            ReissueCommand = new RelayCommand(OnReissue);
            CancelCommand = new RelayCommand(OnCancel);
        }

        /// <summary>
        /// Each call adds reissue as another subscriber; the dialog starts with the row's notes and
        /// amount and today's date.
        /// </summary>
        public void Initialize([NotNull] Action<string, DateTime, string, PTPayRow> reissue, [NotNull] PTPayRow row)
        {
            _subject = row;
            Notes = row.Notes;
            Payment = row.Amt;
            // Date part only, so the time is midnight of the local current day.
            Date = DateTime.Now.Date;

            ReissuePayment += reissue;
        }


        [NotNull]
        public string Notes
        {
            get { return _notes; }
            set
            {
                _notes = value;
                OnChange("Notes");
            }
        }

        [NotNull]
        public string CheckNumber
        {
            get { return _checkNumber; }
            set
            {
                _checkNumber = value;
                OnChange("CheckNumber");
            }
        }

        public double Payment
        {
            get { return _payment; }
            set
            {
                _payment = value;
                OnChange("Payment");
            }
        }

        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                OnChange("Date");
            }
        }

        [NotNull]
        public RelayCommand ReissueCommand { get; private set; }

        [NotNull]
        public RelayCommand CancelCommand { get; private set; }

        private void OnReissue()
        {
            // Local copy so the null check and the call see the same delegate.
            var handler = ReissuePayment;
            if (handler != null)
            {
                // Payment is not among the arguments; the handler gets the original row instead.
                handler(CheckNumber, Date, Notes, _subject);
            }

            // Removing the full snapshot taken above clears every handler subscribed at that
            // moment, so a second Reissue would invoke nothing.
            ReissuePayment -= handler;

            // Closes whether or not any handler was subscribed.
            OnClose();
        }

        /// <summary>
        /// Closes without invoking or removing the reissue handler.
        /// </summary>
        private void OnCancel()
        {
            OnClose();
        }
     
        public override void FinalCleanUp()
        {
            
        }
    }

    /// <summary>
    /// Dialog state for marking an estimate change as a supplement or a correction, with a reason
    /// and an on-site inspection choice for supplements.
    /// </summary>
    public class SuppCorrViewModel : PTViewModelBase
    {
        private bool _supplement;

        private bool _onSiteInspection;

        [NotNull]
        private string _suppReason;

        [NotNull]
        private string _corrReason;

        /// <summary>
        /// Source of the availability flags, culture code, translator and profile lists used by
        /// Initialize and SetReasons.
        /// </summary>
        [NotNull]
        private Ixrerio.Interface.ITables.IXm8State _state;

        /// <summary>
        /// Whether reason lists are offered at all; taken from the state's suppCorReasons
        /// availability.
        /// </summary>
        private bool _showReasons;

        private bool _showOnsite;

        /// <summary>
        /// When true, only the option matching the preset Type is shown (see ShowSupp and
        /// ShowCorr).
        /// </summary>
        private bool _lockSelection;

        /// <summary>
        /// Created lazily by PTInfo.
        /// </summary>
        private PTInfo _ptInfo;

        private Action<SuppCorrViewModel> _submitCallback;

        /// <summary>
        /// Set by the view to show a confirmation; it receives a continuation that must be called
        /// with the user's answer for OK to go on.
        /// </summary>
        public Action<Action<Result>> ShowChangeWarning;

        public SuppCorrViewModel()
        {
            ReasonsSupp = new ObservableCollection<string>();
            ReasonsCorr = new ObservableCollection<string>();

            OKCommand = new RelayCommand(OnOKCommand);
            CancelCommand = new RelayCommand(OnCancelCommand);
        }

        /// <summary>
        /// Sets _lockSelection before Type, resets the on-site choice without notification, and
        /// then fills the reason lists. onComplete runs after both lists are loaded, or straight
        /// away when reasons are unavailable.
        /// </summary>
        public void Initialize([NotNull] EstData estData, bool lockSelection, EstChangeType type, [CanBeNull] Action<SuppCorrViewModel> callback, [CanBeNull] Action onComplete)
        {
            _submitCallback = callback;
            _state = estData.Xm8State;
            EstData = estData;
            _showReasons = estData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.suppCorReasons);
            _showOnsite = estData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.onSiteInspection);
            _lockSelection = lockSelection;
            Type = type;
            _onSiteInspection = false;

            SetReasons(onComplete);
        }

        public bool PayIfSup { get; set; }

        public bool ResetUpload { get; set; }

        public EstData EstData { get; private set; }

        public PTInfo PTInfo 
        { 
            // Built on first read from the EstData held at that moment, then kept even if a later
            // Initialize sets a different EstData.
            get { return _ptInfo ?? (_ptInfo = new PTInfo(EstData)); }
        }

        public bool TrackSuppCorr { get; set; }

        /// <summary>
        /// Supplement and Corrected are two views of the single _supplement flag, so either setter
        /// raises the same set of changes, including the reason and on-site enabled states that
        /// depend on it.
        /// </summary>
        public bool Supplement
        {
            get { return _supplement; }
            set
            {
                _supplement = value;

                OnChange("Supplement");
                OnChange("Corrected");
                OnChange("SuppReasonsVisibility");
                OnChange("CorrReasonsVisibility");
                OnChange("SuppReasonsEnabled");
                OnChange("CorrReasonsEnabled");
                OnChange("OnSiteEnabled");
            }
        }

        public bool Corrected
        {
            get { return !_supplement; }
            set
            {
                _supplement = !value;

                OnChange("Supplement");
                OnChange("Corrected");
                OnChange("SuppReasonsVisibility");
                OnChange("CorrReasonsVisibility");
                OnChange("SuppReasonsEnabled");
                OnChange("CorrReasonsEnabled");
                OnChange("OnSiteEnabled");
            }
        }

        /// <summary>
        /// Maps onto the same flag: Supplement gives true, and any other value counts as a
        /// correction. Only Supplement and Corrected are notified here.
        /// </summary>
        public EstChangeType Type
        {
            get { return _supplement ? EstChangeType.Supplement : EstChangeType.Correction; }
            set
            {
                _supplement = value == EstChangeType.Supplement;

                OnChange("Supplement");
                OnChange("Corrected");
            }
        }

        /// <summary>
        /// OnSiteInspection and NoOnSiteInspection share one flag, which lets two radio buttons
        /// bind to opposite values.
        /// </summary>
        public bool OnSiteInspection
        {
            get { return _onSiteInspection; }
            set
            {
                _onSiteInspection = value;

                OnChange("OnSiteInspection");
                OnChange("NoOnSiteInspection");
            }
        }

        public bool NoOnSiteInspection
        {
            get { return !_onSiteInspection; }
            set
            {
                _onSiteInspection = !value;

                OnChange("OnSiteInspection");
                OnChange("NoOnSiteInspection");
            }
        }

        [NotNull]
        public string SuppReason
        {
            get { return _suppReason; }
            set
            {
                _suppReason = value;
                OnChange("SuppReason");
            }
        }

        [NotNull]
        public string CorrReason
        {
            get { return _corrReason; }
            set
            {
                _corrReason = value;
                OnChange("CorrReason");
            }
        }

        /// <summary>
        /// Routes to the reason of the current type; for example, with _supplement true, setting
        /// "X" changes only SuppReason and leaves CorrReason as it was.
        /// </summary>
        [NotNull]
        public string Reason
        {
            get { return _supplement ? SuppReason : CorrReason; }
            set
            {
                if (_supplement)
                {
                    SuppReason = value;
                }
                else
                {
                    CorrReason = value;
                }
                OnChange("CorrReason");
                OnChange("SuppReason");
            }
        }

        public bool ShowSupp
        {
            // True when selection is unlocked; when locked, true only if the type is Supplement.
            // ShowCorr below is the mirror image.
            get { return (_lockSelection && Supplement) || !_lockSelection; }
        }

        public bool ShowCorr
        {
            get { return (_lockSelection && Corrected) || !_lockSelection; }
        }

        public Visibility SuppReasonsVisibility
        {
            get { return (!_showReasons || !ShowSupp) ? Visibility.Collapsed : Visibility.Visible; }
        }

        public Visibility CorrReasonsVisibility
        {
            get { return (!_showReasons || !ShowCorr) ? Visibility.Collapsed : Visibility.Visible; }
        }

        public Visibility OnSiteVisibility
        {
            // SuppReasonsEnabled already requires _showReasons, ShowSupp and a supplement, so this
            // is visible only when on-site is available and all of those hold.
            get { return (!_showOnsite || !ShowSupp || !SuppReasonsEnabled) ? Visibility.Collapsed : Visibility.Visible; }
        }

        public bool SuppReasonsEnabled
        {
            get { return _showReasons && ShowSupp && _supplement; }
        }

        public bool CorrReasonsEnabled
        {
            get { return _showReasons && ShowCorr && !_supplement; }
        }

        public bool OnSiteEnabled
        {
            get { return _showOnsite && ShowSupp && SuppReasonsEnabled; }
        }

        [NotNull]
        public ObservableCollection<string> ReasonsSupp { get; private set; }

        [NotNull]
        public ObservableCollection<string> ReasonsCorr { get; private set; }

        [NotNull]
        public RelayCommand OKCommand { get; private set; }

        [NotNull]
        public RelayCommand CancelCommand { get; private set; }

        /// <summary>
        /// OK does nothing when validation fails. With TrackSuppCorr set, it also does nothing if
        /// no ShowChangeWarning is attached, and any answer but Yes leaves the dialog open.
        /// </summary>
        private void OnOKCommand()
        {
            if (!DataValid())
            {
                return;
            }
            if (TrackSuppCorr)
            {
                if (ShowChangeWarning != null)
                {
                    ShowChangeWarning(result =>
                    {
                        if (result == Result.Yes)
                        {
                            // Passes this model to the submit callback before closing, so the
                            // callback reads the final Type, Reason and flags.
                            SysAction.RunAction(_submitCallback, this);
                            OnClose();
                        }
                    });
                }
            }
            else
            {
                SysAction.RunAction(_submitCallback, this);
                OnClose();
            }
        }

        private void OnCancelCommand()
        {
            OnClose();
        }

        /// <summary>
        /// Falls back to an empty list when the state has no core tables or profile lists, so
        /// onComplete still gets a sequence to iterate.
        /// </summary>
        private void GetListAsync(Core.Interface.ITables.ProfileListType type, Action<IEnumerable<Core.Interface.ITables.ProfileListsSelectionItem>> onComplete)
        {
            if (_state.CoreTables != null && _state.CoreTables.ProfileLists != null)
            {
                _state.CoreTables.ProfileLists.GetSelectionItemsAsync(type, onComplete);
            }
            else
            {
                SysAction.RunAction(onComplete, new List<Core.Interface.ITables.ProfileListsSelectionItem>());
            }
        }

        /// <summary>
        /// The correction request is issued only inside the supplement callback, so the supplement
        /// list fills first and onComplete runs after both. Items are appended without clearing, so
        /// a repeated Initialize adds to the existing entries.
        /// </summary>
        private void SetReasons(Action onComplete)
        {
            if (_showReasons)
            {
                GetListAsync(Core.Interface.ITables.ProfileListType.SupplementReason, suppList =>
                {
                    foreach (var item in suppList)
                    {
                        if (item != null)
                        {
                            // For any culture other than "en-US", each code goes through the
                            // state's translator, or a new one built from the state; for "en-US"
                            // the raw code is listed.
                            if (_state.CultureCode != "en-US")
                            {
                                var code = item.Code;
                                ReasonsSupp.Add((_state.Translator ?? new Ixrerio.Interface.ITables.Translator(_state)).SuppReasonsDescToDisplay(code));
                            }
                            else
                            {
                                ReasonsSupp.Add(item.Code);
                            }
                        }
                    }

                    GetListAsync(Core.Interface.ITables.ProfileListType.CorrectionReason, corrList =>
                    {
                        foreach (var item in corrList)
                        {
                            if (item != null)
                            {
                                if (_state.CultureCode != "en-US")
                                {
                                    var code = item.Code;
                                    // The correction list uses the same SuppReasonsDescToDisplay
                                    // translation as the supplement list.
                                    ReasonsCorr.Add((_state.Translator ?? new Ixrerio.Interface.ITables.Translator(_state)).SuppReasonsDescToDisplay(code));
                                }
                                else
                                {
                                    ReasonsCorr.Add(item.Code);
                                }
                            }
                        }

                        SysAction.RunAction(onComplete);
                    });
                });
            }
            else
            {
                SysAction.RunAction(onComplete);
            }
        }

        /// <summary>
        /// Validation applies only when reasons are shown; a null or empty reason for the current
        /// type shows RS.PT_NO_REASON and returns false.
        /// </summary>
        private bool DataValid()
        {
            var valid = true;

            if (_showReasons)
            {
                valid = !string.IsNullOrEmpty(Reason);

                if (!valid)
                {
                    ShowInfoWithNoParent(RS.PT_NO_REASON);
                }
            }

            return valid;
        }
    }
}
