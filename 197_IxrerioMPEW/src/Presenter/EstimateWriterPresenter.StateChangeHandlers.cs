/*
 * Handlers in this part of the estimate writer presenter turn estimate-state changes into UI
 * updates. The window title is rebuilt from the project code, with a " *" suffix while data is
 * unsaved. Connectivity changes are sent out as a message. A required currency change saves first
 * and then switches language. SetupAllowChanges computes AllowChanges from the read-only status
 * and OnReadOnlyChanged applies it to backstage items and commands, with the request-data item
 * later refined by an asynchronous lookup. SetupAutoSave builds a timer that starts disabled.
 */
namespace Ixrerio.MP.EW.Presenter {
	using System;
	using System.Collections.Generic;
    using System.Globalization;
	using System.Linq;
	using System.Threading;
	using System.Windows;
	using System.Windows.Controls;
    using System.Windows.Threading;
	using Core.Data;
	using Core.Interface.ITables;
	using Core.MP.Model;
	using Core.MP.Presenter;
	using Core.Sys;
	using Ixrerio.Busi;
	using Ixrerio.Busi.DataTransfer;
	using Ixrerio.Busi.EstimateData;
	using Ixrerio.Busi.ProjAccum;
	using Ixrerio.Busi.Transfer;
	using Ixrerio.Busi.XssCache;
	using Ixrerio.Data;
	using Ixrerio.Data.Contact;
	using Ixrerio.Data.PLDoc;
	using Ixrerio.Data.ProjDoc;
    using Ixrerio.Interface.ITables;
    using Ixrerio.Rpt;
    using Ixrerio.MP.Contact.Presenter;
    using Ixrerio.Data.Res;
    using Ixrerio.MP.Low.Presenter;
    using Ixrerio.MP.EWD.Presenter;
    using Ixrerio.MP.EW.Model;
    using Ixrerio.MP.EWD.ViewModel;
    using Ixrerio.MP.Print.Presenter;
    using Ixrerio.MP.EW.ViewModel;
    using Ixrerio.MP.Proj.Presenter;
    using System.Windows.Controls.Primitives;
    using Ixrerio.MP.Global.Presenter;
    using Ixrerio.MP.Global.Presenter.Low;
    using Ixrerio.MP.Proj.Presenter.VendorInvoice;
    using Ixrerio.MP.Proj.ViewModel;
    using Core.Sys.Extensions;
    using Ixrerio.Busi.Search;
    using GalaSoft.MvvmLight.CommandWpf;
    using System.Windows.Documents;

	public partial class EstimateWriterPresenter : Presenter<EstimateWriterModel>, IDisposable {
		#region Events

        public event Action<DamageEvalAndDeprPresenter> ShowDamageEvalAndDepr;
        public event Action<VendorInvoiceSLDialogPresenter> ShowVendorInvoice;
        public event Action<ScenarioSLPresenter> ShowScenarioSL;
        public event Action<MultAdmDLImportLogPresenter> ShowResultDialog;
        public event Action<RoofRequestNotePresenter> ShowRoofRequestNote;
        public event Action<SketchPresenter> UpdatbrimeRelWindows;
        public event Action<MaximumLimitsViewModel> ShowMaxLimits;
		public event Action UpdateToolbarAfterEstimateStatusChanged;
		public event Action<String, Action> WarningWithWaitForComplete;
        public event Action<SelectPLViewModel> ShowPLSelection;
        public event Action ShowXactContentsOnlineLaborMinimums;
        public event Action ClearFocus;
        public event Action SendFocusToGotoItem;
		public event Action<EWDestination> NavigateToDestination;
		public event Action<CultureItem> ChangeLanguage;
		public event Action<String, Result, Action<bool>> YesNoWithDefaultResult;
		public event Action<InventoryExportViewModel> OpenInventoryExportView;
		public event Action UpdateTabStrip;
        public event Action<ExportXmlPresenter> ShowExportXml;
        private event CleanUpDelegate CleanUpEvent;

		#endregion Events

		#region Properties
        public Int32 CurrentTab { get; private set; }
		public String CurrentTabIdentifier { get; set; }
        public Boolean ShouldSaveClearFocus { get; set; }
		#endregion Properties

		#region Methods

	    #region Private Methods

        /// <summary>
        /// Returns early when unsaved and the title already ends in " *", so repeated change
        /// notifications never stack markers. Otherwise it rebuilds the title from scratch, which
        /// also removes a stale marker once data is saved, and then appends " *" only if unsaved.
        /// </summary>
        private void EstDataChanged(bool unSavedEstData)
        {
            if (unSavedEstData && WindowTitle.EndsWith(" *"))
            {
                return;
            }

            SetupTitle();

            if (unSavedEstData)
            {
                WindowTitle += " *";
            }
        }

        private void InternetConnectionStatusChanged(bool isConnected)
        {
            // thread must have the css culture to display properly translated value.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(_model.EstData.Xm8State.CultureCode);
            // Read after the culture is set so the resource lookup returns text in the estimate's
            // culture; the message carries both the flag and that text.
            String msg = isConnected ? RS.INTERNET_CONNECTION_RESTORED : RS.INTERNET_CONNECTION_LOST;
            Messenger.Send(new Ixrerio.MP.EW.Presenter.Messages.InternetConnectionMessage(isConnected, msg));
        }

        private void OnRequiredCurrencyChange(CurrencyDoc newCurrencyDoc)
        {
            // Language changes only in the save callback, so it happens after the save. The target
            // culture is "en-GB" for the global version and "en-US" otherwise, passed with
            // Cultures.Current and the flag true.
            SaveAsync(()=> OnChangeLanguage(new CultureItem(Cultures.Current, EstData.Xm8State.IsGlobalVersion ? "en-GB" : "en-US"), true));    
        }

        //Clear Status from Dialogs or Dock windows that match this text
        private void ClearStatusFromEstimateDialogs(string message)
        {
            // Clears only when the current status still equals the given text, so a newer status
            // set meanwhile is kept.
            if (StatusMessage == message) {
                StatusMessage = string.Empty;
            }
        }

        private void SetStatusFromEstimateDialogs(string message)
        {
            StatusMessage = message;
        }

        private void SetupTitle()
        {
            WindowTitle = _model.EstData.Info.ProjCode + DefaultTitle;
        }

        #region SetupLanguageAvailability

	    /// <summary>
	    /// Each flag caches the result of _isAvailable for one culture-specific availability value.
	    /// </summary>
	    private void SetupLanguageAvailability() {
	        _isSpanishAvailable = _isAvailable(AvailableEnum.SpanishCSayOnly);
            _isFrenchAvailable = _isAvailable(AvailableEnum.FrenchCSayOnly);
	        _isFrFRAvailable = _isAvailable(AvailableEnum.FrFrCSayOnly);
            _isGbEnglishAvail = _isAvailable(AvailableEnum.EnGbCSayOnly);
            _isNetherlandsAvail = _isAvailable(AvailableEnum.NlCSayOnly);
            _isGermanAvailable = _isAvailable(AvailableEnum.DeCSayOnly);
	    }

	    #endregion SetupLanguageAvailability

	    public void SetupAllowChanges() {
			// Write access is the inverse of read-only status, and the change is then pushed to
			// the UI controls.
			AllowChanges = !_model.EstData.IsReadOnlyStatus();
			OnReadOnlyChanged();
		}

        private void ShowReferral()
        {
            // Calls _requestClose only when a handler is set; with none, nothing happens.
            if (_requestClose != null) _requestClose();
        }

	    private void OnReadOnlyChanged() {
		    // Until _backstageInit is true, the backstage item fields are left untouched.
		    if(_backstageInit == false)
		        return;
		    // A chained assignment gives every listed item and command the same AllowChanges
		    // value.
		    _copyFromProjBackstageItem.IsEnabled = _repriceBackstageItem.IsEnabled = _saveBackstageItem.IsEnabled = SaveCommand.IsEnabled = SaveAndExitCommand.IsEnabled = InspectCommand.IsEnabled =
		                                           _inspectionBackstageItem.IsEnabled = _makeScenarioPermBackstageItem.IsEnabled = _saveSnapshotBackstageItem.IsEnabled = _resequenceLineNumBackstageItem.IsEnabled = _lanneraSubmitBackstageItem.IsEnabled = 
		                                           AllowChanges;
		    // roof measurement backstage items
		    if(_roofMeasurementBackstageItems != null) {
		        // The foreach casts each child, so a child of any other type throws
		        // InvalidCastException.
		        foreach(TabStripBackstageItem item in _roofMeasurementBackstageItems.Children) {
		            item.IsEnabled = AllowChanges;
		        }
		    }

		    if(_requestDataBackstageItem != null) {
		        _requestDataBackstageItem.IsEnabled = AllowChanges;
                // The synchronous value set above can be lowered later when the asynchronous check
                // reports no request items.
                ResetRequestDataIsEnabledAsync();
		    }

		    // for tab strip ci buttons
		    SysAction.RunAction(UpdateTabStrip);
		}

        private void ResetRequestDataIsEnabledAsync() {
            if (EstData == null) return;

            // The check needs all four conditions: an assignment, a non-empty transaction ID, a
            // claim that is not blank after trimming (whitespace-only counts as missing) and write
            // access.
            bool isFromXact = EstData.Info.IsAsgn && EstData.XNetInfo.TransactionID.Length > 0 && EstData.Adm.CoverageLossInfo.Claim.Trim().Length > 0 && AllowChanges;
            if (isFromXact) {
                var xm8State = EstData.Xm8State;
                var profileCode = xm8State.ProfileCode;
                var xactNetType = xm8State.CompanyType;
                const RequestItemType ItemType = RequestItemType.EstimateSeries;
                var globalData = xm8State.CoreTables.GlobalData;
                // The callback may run after this method returns and enables the item only when
                // the lookup succeeded and returned at least one item.
                XnetXm8Utils.GetRequestDataAsync(profileCode, xactNetType, ItemType, globalData, (bool success, List<String> items) => _requestDataBackstageItem.IsEnabled = 
                    _requestDataBackstageItem.IsEnabled = success && items.Count > 0);
            } else {
                // Without the required estimate data the item is disabled immediately, with no
                // remote request.
                _requestDataBackstageItem.IsEnabled = _requestDataBackstageItem.IsEnabled = false;
            }
        }

		private void SetupAutoSave() {
			// The dispatcher is captured here and passed to the timer as its state object.
			Dispatcher dispatcher = Dispatcher.CurrentDispatcher; // must call while constructor@dispacher-thread
			// A checked multiplication throws OverflowException instead of wrapping when
			// BackupInterval minutes in milliseconds exceed Int32.MaxValue. For example, a
			// BackupInterval of 5 gives a period of 5 × MILLISECONDS_PER_MINUTE.
			Int32 autoSaveInterval = checked(_model.State.ProjDefaults.BackupInterval * MILLISECONDS_PER_MINUTE);
			// A due time of Timeout.Infinite creates the timer disabled, so AutoSaveCallBack never
			// fires until the timer is changed. The computed interval is the period once started.
			_autoSaveTimer = new Timer(AutoSaveCallBack, dispatcher, Timeout.Infinite, autoSaveInterval);
		}

        #endregion Private Methods

        #endregion Methods
	}
}
