using System;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;

using Core.MP;
using Core.Interface.ITables;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.PL;
using static Ixrerio.Data.Access;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.Messages;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Global;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.Model.Project;
using Ixrerio.MP.Proj.Presenter.Project;
using Ixrerio.MP.EW.Model;
using Core.MP.Model;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Contact;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.EW.ViewModel;

namespace Ixrerio.MP.EW.Presenter
{
    public partial class EstimateWriterPresenter : Presenter<EstimateWriterModel>, IDisposable
    {


        void OnReprice([CanBeNull] string oldPLName, [CanBeNull] Action onComplete)
        {
            var estData = _model.EstDataPriceList.ED;
            var state = estData.Xm8State;

            // Editing is allowed with the general modify right, or with the own-estimate right
            // when the current user code matches the estimate's user.
            var allowedToEditEstimate = state.IsAvailable(AvailableEnum.ESTIMATE_MODIFY) || (state.UserCode == estData.Info.User && state.IsAvailable(AvailableEnum.EST_MODIFY_OWN));
            if (!allowedToEditEstimate)
            {
                SendWarning(RS.IXRERIO_INSUF_PRIV);
                return;
            }
            // An empty estimate or a missing price list stops the reprice before any dialog is
            // built, each with its own warning.
            if (estData.SumItems.Count == 0)
            {
                SendWarning(RS.NO_ITEMS_TO_REPRICE);
                return;
            }
            if (!_model.EstDataPriceList.PLExists())
            {
                SendWarning(RS.CANNOT_REPRICE_WO_PRICE_LISTS);
                return;
            }
            // With no old price list name given, the estimate's current price list is used as the
            // one being repriced from.
            string oldPriceList = string.IsNullOrEmpty(oldPLName)
                ? estData.Prm.PriceList
                : oldPLName;
            var pleModel = new PrepareEstimateRepriceModel(_model.EstDataPriceList, false, oldPriceList) { OnRepriceComplete = onComplete };
            _prepareEstimateRepricePresenter = new PrepareEstimateRepricePresenter(pleModel);
            // The closed handler is hooked before the dialog is shown so the presenter field can
            // be cleared when the window goes away.
            _prepareEstimateRepricePresenter.WindowClosedEvent += CleanUpPrepareEstimateRepricePresenter;
            SysAction.RunAction(OpenPrepareEstimateReprice, _prepareEstimateRepricePresenter);
        }
        void OnCopyFromProj()
        {
            var model = new CopyFromProjectModel(_model.EstDataPriceList);
            _copyFromProjectPresenter = new CopyFromProjectPresenter(model);
            // The copy dialog can start a reprice itself, through the same entry point and with
            // the same permission checks.
            _copyFromProjectPresenter.RepriceEstimate += OnReprice;
            _copyFromProjectPresenter.WindowClosedEvent += CopyFromProjectWindowClosed;
            SysAction.RunAction(OpenCopyFromProject, _copyFromProjectPresenter);
        }

        public void SavePrintChangesIfNeededAsync(Action<bool, string> onComplete)
        {
            var origEstData = this.EstData;

            // Equality with the snapshots taken earlier decides whether a database round trip is
            // needed at all.
            bool changedSettings = !_originalSettings.Equals(origEstData.Setting);
            bool changedAttachments = !_originalAttachments.Equals(origEstData.Attachments);

            //Nothing has changed - no need for a database access to save
            if (!changedAttachments && !changedSettings)
            {
                SysAction.RunAction(onComplete, true, string.Empty);
            }
            else
            {
                // Only the settings and attachments are copied from this window's estimate onto a
                // freshly selected copy, so the save writes those two documents and none of the
                // other in-memory edits.
                EstData.SelectEstDataAsync(origEstData.Xm8State, origEstData.Info.ProfileCode, origEstData.Info.ProjCode, (result, activeEst, reason) =>
                {
                    // A failed selection reports failure with its reason to the caller, and the
                    // original snapshots stay
                    // unreset.
                    if (!result)//error retrieving estimate
                    {
                        SysAction.RunAction(onComplete, false, reason);
                        return;
                    }

                    if (changedSettings)
                    {
                        // The changed document is cloned into a new object before it is assigned,
                        // so the selected estimate gets its own instance and not the one this
                        // window holds.
                        var origSettings = new ProjectSetting();
                        origSettings.CloneReferenceFrom(origEstData.Setting);
                        activeEst.Setting = origSettings;
                    }

                    if (changedAttachments)
                    {
                        var origAttachements = new AttachmentsDoc();
                        origAttachements.CloneReferenceFrom(origEstData.Attachments);
                        activeEst.Attachments = origAttachements;
                    }

                    XfrUtils.SaveWorkEstimateAsync(activeEst.Xm8State, activeEst, null, null, "", (saveResult, saveReason) =>
                    {
                        // The snapshots are reset before the caller is told, so a later comparison
                        // counts from what was just saved. This happens whether or not the save
                        // succeeded.
                        ResetOrigPrintSettings();
                        onComplete(saveResult, saveReason);
                    });
                });
            }
        }


#if false // HasPropeortyInSightData has no caller; it reads roof measurements through SketchClient members (GetRoofMeasurementNames, GetRoof) no version of the sketch host holds.
        /// <summary>
        /// Returns true only when at least one roof measurement in the sketch host has a head
        /// element tagged as a property measurement. With no sketch host or no roof measurements it
        /// returns false.
        /// </summary>
        public bool HasPropeortyInSightData()
        {
            if (EstData == null || EstData.SketchHost == null)
            {
                return false;
            }

            var host = this.EstData.SketchHost;
            if (EstData.RoofMeasurements != null && EstData.RoofMeasurements.Count > 0)
            {
                // Each measurement id is read back through the host, and the first property-tagged
                // document found ends the search.
                var names = host.GetRoofMeasurementNames(false);
                foreach (var pair in names)
                {
                    var roofMsrId = pair.Key;
                    ScaledXML.Document roofMeasurement = null;
                    string attachedObjects = null;
                    host.GetRoof(roofMsrId, ref roofMeasurement, ref attachedObjects);

                    if (roofMeasurement != null && roofMeasurement.HeadElement != null &&
                    roofMeasurement.HeadElement.Tag == XMLTagStrings.GetTag("PROPERTY"))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
#endif

        void OnHidePredictive()
        {
            if (_model.EstData != null)
            {
                var usettings = _model.EstData.UISettings;
                if (usettings != null)
                {
                    usettings.DisableQEDescPredictiveText = !usettings.DisableQEDescPredictiveText;
                    // Predictive search is refreshed only when the estimate has a project GUID.
                    // Without one the toggled setting is stored but nothing is told to reload.
                    if (_model.EstData.Info.ProjectGUID != null)
                        Messenger.Send(new RefreshPredictiveSearchMessage());
                }
            }
        }

        bool IsPredictiveSuggestTextDisabled
        {
            get
            {
                if(_model.EstData != null)
                {
                    var usettings = _model.EstData.UISettings;
                    if (usettings != null)
                        return usettings.DisableQEDescPredictiveText;
                }
                return false;
            }
        }

        /// <summary>
        /// The data and communication objects are held in locals before the model detaches from
        /// them, so they can still be passed on to rebuild the view.
        /// </summary>
        void OnResetView()
        {
            // Replacing the UI document drops every stored layout and view choice before the
            // search filters are reset.
            EstData.UI = new EstimateUIDoc();
            ResetSearchInfo();
            var edpl = _model.EstDataPriceList;
            var xnCom = _model.XactNetCommunication;
            _model.DetachFromData();
            SysAction.RunAction(_openXnetCommunication, edpl, xnCom);
        }

        void ResetSearchInfo()
        {
            var searchCache = EstData.GetSearchCriteriaCache();
            foreach (var dropDownItem in searchCache.DropDownItems)
            {
                ResetSearchDropDownItem(dropDownItem);
            }
        }

        /// <summary>
        /// Resets the search item and all child search items back to their default visibility setting
        /// </summary>
        void ResetSearchDropDownItem([CanBeNull] SearchDropDownItem item)
        {
            if (item != null)
            {
                item.Selected = true;
                if (item.SearchDropDownItems != null)
                {
                    foreach (var subItem in item.SearchDropDownItems)
                    {
                        ResetSearchDropDownItem(subItem);
                    }
                }
            }
        }

        void OnResetEstItemsLayout()
        {
            var ui = EstData.UI;
            SysAction.RunAction(EstimateViewPresenter.ResetLayout, ui);
        }

        void OnSetEstItemsLowResLayout()
        {
            var ui = EstData.UI;
            SysAction.RunAction(EstimateViewPresenter.SetLowResLayout, ui);
        }

        void OnShowStatusIndicator()
        {
            _model.EstData.Xm8State.ProfileLastUsed.ShowStatusIndicator = !_model.EstData.Xm8State.ProfileLastUsed.ShowStatusIndicator;
            TellXactContentsToRefreshWhenNextVisited();
        }
        
        bool ShowStatusIndicator
        {
            get
            {
                if (_model.EstData != null && _model.EstData.Xm8State != null)
                {
                    var uiLR = _model.EstData.Xm8State.ProfileLastUsed;
                    if (uiLR != null)
                    {
                        return uiLR.ShowStatusIndicator;
                    }
                }
                return false;
            }
        }

        void OnShowExcludedItems()
        {
            // The flag is kept on the estimate's UI document, so it goes with the estimate and not
            // with the window.
            var showExcludedItems = !EDPL.ED.UI.ShowExcluded;
            EDPL.ED.UI.ShowExcluded = showExcludedItems;
            if (_estimateViewPresenter != null)
            {
                _estimateViewPresenter.Refresh();
            }
            TellXactContentsToRefreshWhenNextVisited();
        }

        bool ShowExcludedItems
        {
            get
            {
                if (_model.EstData != null && _model.EstData.UI != null)
                {
                    var ui = _model.EstData.UI;
                    if (ui != null)
                    {
                        return ui.ShowExcluded;
                    }
                }
                return false;
            }
        }

        void OnViewStatusBar()
        {
            IsStatusBarVisible = !IsStatusBarVisible;
        }

        private void RoofRequest()
        {
            MeasurementRequest(false);
        }

        private void PropertyRequest()
        {
            MeasurementRequest(true);
        }

        private void MeasurementRequest(bool isProperty)
        {
            // When aerial images are downloaded by geocode, the coordinate note comes first,
            // followed by any notes already saved on the estimate.
            string note = string.Empty;
            if (EstData.Xm8State.ProjDefaults.UseGeoCodeDownloadAerialImages)
            {
                note += GetRoofRequestGeocodeNote();
            }

            note += EstData.Info.RoofMsrReqNotes ?? "";
            var model = new RoofRequestNoteModel(EstData.Xm8State)
            {
                Note = note,
                Title = RS.ROOF_MEASUREMENT_REQUEST_TITLE,
                NoteLabel = RS.NOTE_INSTRUCTION_FOR_ROOF_MSR_REQ,
                SubHeader = RS.ROOF_MEASUREMENT_REQUEST,
                Providers = _roofProviders,
                SelectedProvider = _selectedRoofProvider,
                IsProperty = isProperty
            };

            model.LoadAddressAndContact(false, EstData);

            _notePresenter = new RoofRequestNotePresenter(model);
            _notePresenter.WindowClosedEvent += OnNoteWindowClosed;
            SysAction.RunAction(ShowRoofRequestNote, _notePresenter);
        }

        /// <summary>
        /// Returns an empty string unless the property address has latitude and longitude that both
        /// parse to values other than zero, so a coordinate of exactly 0 on either axis is treated
        /// as unset.
        /// </summary>
        [NotNull]
        private string GetRoofRequestGeocodeNote()
        {
            AddressDoc prop;
            EstData.Client.Addresses.Get("Property", out prop);
            if (prop != null && !String.IsNullOrEmpty(prop.Latitude) && !String.IsNullOrEmpty(prop.Longitude))
            {
                double lat, lon;
                SysConvert.StringToDouble(prop.Latitude, out lat);
                SysConvert.StringToDouble(prop.Longitude, out lon);
                if (!SysMathExt.EQ(lat, 0) && !SysMathExt.EQ(lon, 0))
                {
                    return RS.GLOBAL_ROOF_MEASUREMENT_USER_SPECIFIED(RS.PROJ_UI_AERIAL_LAT_LON(lat, lon));
                }
            }
            return String.Empty;
        }

        private void OnNoteWindowClosed([NotNull] RoofRequestNoteModel model)
        {
            if (model.DialogResult)
            {
                // The chosen provider is kept for the next request from this window.
                _selectedRoofProvider = model.SelectedProvider;

                EstimateSelectionItem item = new EstimateSelectionItem()
                {
                    Name = EstData.Info.ProjCode,
                    Profile = EstData.Xm8State.ProfileCode,
                    AssignmentName = EstData.Info.AsgnCode,
                    ProjectType = EstData.Info.ProjType
                };

                var roofreqAsync = new RoofMeasurementRequestAsync();
                roofreqAsync.CreateRoofMeasurementRequestsAsync(model.IsProperty, EstData.Xm8State, _selectedRoofProvider.ProviderCode, _selectedRoofProvider.AllowNonAssignment,
                    model.Note, model.AddressXML, model.ContactXML, model.ClaimNumber, item, OnCreateRoofRequestComplete, EstData);
            }
            // The handler is removed whether the dialog was accepted or not, so a later request
            // never runs it twice.
            _notePresenter.WindowClosedEvent -= OnNoteWindowClosed;
        }

        /// <summary>
        /// Nothing is shown when there are no result lines. The outbox note and the refresh are
        /// added only when at least one request was valid.
        /// </summary>
        private void OnCreateRoofRequestComplete(int validItemsCount, [NotNull] ObservableCollection<string> resultStrings)
        {
            if (resultStrings.Count > 0)
            {
                // Concatenate them.
                string resultString = resultStrings.Aggregate("", (current, s) => current + (s + "\n"));
                if (validItemsCount > 0)
                {
                    JalterelMessage.Instance().RefreshXactNet();
                    resultString += ("\n" + RS.ROOF_MEASUREMENT_OUTBOX(validItemsCount) + "\n" +
                          RS.DATA_TRANS_GO_TO_OUTBOX_MSG);
                }

                ShowResult(RS.GLOBAL_ROOF_MEASUREMENT_REQUEST, RS.PL_UI_RESULT + ":", resultString);
            }
        }

        private void ShowResult(string title, string subTitle, string msg)
        {
            MultAdmDLImportLogModel model = new MultAdmDLImportLogModel(title, subTitle);
            model.Log = msg;
            MultAdmDLImportLogPresenter presenter = new MultAdmDLImportLogPresenter(model);
            SysAction.RunAction(ShowResultDialog, presenter);
        }

        void OnResequenceLineNumbers()
        {
            _model.EstData.ResequenceLineNumbers();
            TellXactContentsToRefreshWhenNextVisited();
        }

        void UpdatbrimeRelViewWindows()
        {
            SysAction.RunAction(UpdatbrimeRelWindows, SketchPresenter);
        }
        void OnLanneraSubmitClick()
        {
            var model = new LanneraSubmitModel(_model.EstData);
            var vm = new EWD.ViewModel.LanneraSubmitViewModel (model);
            SysAction.RunAction(_openLanneraSubmit, vm);
        }

        void OnSaveSnapshotOfEstimate()
        {
            SaveSnapshotModel model = new SaveSnapshotModel(_model.EstData, _model.EstData.Xm8State, false);
            var savePresenter = new SaveSnapshotPresenter(model);
            savePresenter.EventSetChanged += EstimateSetChanged;
            savePresenter.WindowClosedEvent += OnSnapshotPresenterClosed;
            SysAction.RunAction(_openSaveSnapshot, savePresenter);
        }

        void OnSnapshotPresenterClosed([NotNull] SaveSnapshotModel snapShotModel)
        {
            if (snapShotModel.RefreshProjectSL)
            {
                RefreshProjectSL(snapShotModel.QuickCopyProjCode);
            }

            if (snapShotModel.ViewSmartList)
            {
                SnapshotSLModel smartSLModel = new SnapshotSLModel(_model.EstData);
                var sNAPshotSLPresenter = new SnapshotSLPresenter(smartSLModel);
                sNAPshotSLPresenter.EventRefreshProjectSL += RefreshProjectSL;
                sNAPshotSLPresenter.EventSetChanged += EstimateSetChanged;
                SysAction.RunAction(_openSnapshotSL, sNAPshotSLPresenter);
            }
        }

        void RefreshProjectSL([NotNull] string quickcopyprojcode)
        {
            JalterelMessage.Instance().RefreshProjectSL();
        }

        void OnEmailVendorLinksClick()
        {
            var emailVendorModel = new EmailVendorItemsModel(_model.EstData.Xm8State, _model.EstData);
            var presenter = new EmailVendorItemsDialogPresenter(emailVendorModel);
            SysAction.RunAction(_openEmailVendorItems, presenter);
        }

        void OnSummaryTotalsClick() 
        {
            string report = "SUMMARY_TOTALS_REPORT";

            // Profile "2T" takes priority over the maintenance coverage check when picking the
            // report.
            if (_model.EstData.Info.ProfileCode == "2T")
            {
                report = "SUMMARY_TOTALS_REPORT_PSP_2T";
            }
            // If estimate has estimate's or maint coverage
            else if (_isAvailable(AvailableEnum.ESTIMATE_MAINT_COV))
            {
                report = "SUMMARY_TOTALS_70";
            }

            SysAction.RunAction(ShowPrint, _model.EstData, report);
        }
        #region Properties
        public bool IsExpressView
        {
            get
            {
                return _model.UseExpressView;
            }
        }
        
        public string WindowTitle
        {
            get { return _windowTitle; }
            set
            {
                _windowTitle = value;
                this.OnChange("WindowTitle");
            }
        }



        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (value != _isBusy)
                {
                    _isBusy = value;
                    this.OnChange(() => IsBusy);
                }
            }
        }

        public string DefaultTitle { get; set; }

        public bool DoECSDownload { get; set; }

        [NotNull]
        public EstimateUIDoc EstimateUIDoc
        {
            get
            {
                return EstData.UI;
            }
        }

        [NotNull]
        public ObservableCollection<BackstageItem> BackStageItems { get; set; }

        [NotNull]
        public ObservableCollection<TabViewModel> Tabs { get; set; }

        [NotNull]
        public INavigationMenuBarItem CurrentClaimInfoItem { get; set; }
        [NotNull]
        public INavigationMenuBarItem CurrentEstimateItem { get; set; }
        [NotNull]
        public INavigationMenuBarItem CurrentContentsItem { get; set; }

        [NotNull]
        public EstData EstData { get { return _model.EstData; } }
        [NotNull]
        public EDPL EDPL { get { return _model.EstDataPriceList; } }

        public string LimitExceeded { get { return _model.LimitExceeded; } }
        public string Explanation { get { return _model.Explanation; } }
        [NotNull]
        public AutoUpdateData AutoUpdate { get; private set; }

        public bool IsStatusMessageVisible
        {
            get
            {
                // Assumes the status message is never null, because Length is read directly.
                return StatusMessage.Length > 0;
            }
        }

        public bool AllowChanges
        {
            get { return _allowChanges; }
            // Each assignment raises the read-only hook, passes the value to child presenters and
            // sends a change notice for every property, even when the value has not changed.
            private set { _allowChanges = value; OnReadOnlyChanged(); PropagateAllowChanges(); OnChange(string.Empty); }
        }

        public bool ShowExit
        {
            get { return false; }
        }

        [NotNull]
        public Sketch.CoreInterface.IDocument SketchDocument
        {
            [NotNull]
            get
            {
                 return _model.EstData.SketchDocument;
            }
        }

        public bool IsStatusBarVisible
        {
            get { return _isStatusBarVisible; }
            set
            {
                _isStatusBarVisible = value;
                if (_statusBarBackstageItem != null)
                {
                    _statusBarBackstageItem.IsChecked = value;
                }
                OnChange(() => IsStatusBarVisible);
            }
        }

        public bool IsCoverageLimitWarningVisible
        {
            get { return _isCoverageLimitWarningVisible; }
            set
            {
                _isCoverageLimitWarningVisible = value;
                OnChange(() => IsCoverageLimitWarningVisible);
            }
        }

        public string StatusMessage
        {
            get { return _statusMessage; }
            set
            {
                _statusMessage = value;
                // The visibility notice is raised along with the message, because
                // IsStatusMessageVisible is derived from it.
                OnChange(() => IsStatusMessageVisible);
                OnChange(() => StatusMessage);
            }
        }

        public bool IsGroupingVisible
        {
            get
            {
                return EstimateViewPresenter.IsGroupingVisible;
            }
            set
            {
                EstimateViewPresenter.IsGroupingVisible = value;
                OnChange(()=>IsGroupingVisible);
            }
        }

        public bool IsMacrosVisible
        {
            get
            {
                return EstimateViewPresenter.IsMacrosPaneVisible;
            }
            set
            {
                EstimateViewPresenter.IsMacrosPaneVisible = value;
                OnChange(()=>IsMacrosVisible);
            }
        }

        public bool IsSearchVisible
        {
            get
            {
                return EstimateViewPresenter.IsSearchPaneVisible;
            }
            set
            {
                EstimateViewPresenter.IsSearchPaneVisible = value;
                OnChange(() => IsSearchVisible);
            }
        }

        public bool IsImageViewSearchResultsVisible
        {
            get
            {
                return _isImageViewSearchResultsVisible;
            }
            set
            {
                _isImageViewSearchResultsVisible = value;
                OnChange(() => IsImageViewSearchResultsVisible);
            }
        }
        #endregion



        private void HandleCheckItemInPriceListAsync(TransferItemDoc item, string plCode, bool promptForPLActPriceChange, Action<bool, PriceList> onUpdateComplete)
        {
            // The modify model is built on first use and then reused, so its callbacks stay tied
            // to the price list data held at that time.
            if (_modifyModel == null)
            {
                _modifyModel = new ModifyPriceListModel(SendWarning, AskYesNoQuestion, EDPL);
            }

            _modifyModel.CheckItemInPriceListAsync(plCode, item, EstData, promptForPLActPriceChange, onUpdateComplete);
        }

        private void HandleGetRetainDescriptionPriceAsync(Action<bool> runMethod)
        {
            if (_retainDescriptionPrice == null)
                _retainDescriptionPrice = new RetainDescriptionPrice();

            // Once "don't ask again" is checked, the stored answer is used for the rest of the
            // session with no prompt.
            if (!_retainDescriptionPrice.DontAskAgain)
            {
                string question = RS.SELECTOR_QUESTION;
                string dontAskAgain = RS.DONT_ASK_AGAIN_SESSION;
                Action<bool, bool> result = (answer, showAgain) =>
                {
                    _retainDescriptionPrice.RetainOriginalDescriptionAndPrice = answer;
                    _retainDescriptionPrice.DontAskAgain = showAgain;
                    // The caller's action runs before focus is sent back to the entry field.
                    SysAction.RunAction(runMethod, answer);
                    Messenger.Send(new GoToEnterPressedMessage());
                };
                AskYesNoQuestionWithShowAgainText(question, dontAskAgain, result);
            }
            else
            {
                SysAction.RunAction(runMethod, _retainDescriptionPrice.RetainOriginalDescriptionAndPrice);
            }
        }

        /// <summary>
        /// Listed statuses open the estimate read-only, an estimate in progress gets no access, and
        /// any other status gets full access.
        /// </summary>
        public AccessType AccessLevel
        {
            get
            {
                var claimStatus = _model.EstData.Info.Status;

                switch (claimStatus)
                {
                    case ProjectStatus.INITIALIZED:
                    case ProjectStatus.Assigned:
                    case ProjectStatus.Completed:
                    case ProjectStatus.TRANSFER_PENDING:
                    case ProjectStatus.CUST_APPROVED:
                    case ProjectStatus.NEEDS_UPDATE:
                    case ProjectStatus.READ_ONLY:
                        return AccessType.READ_ONLY;
                    case ProjectStatus.InProgress:
                        return AccessType.NONE;
                }
                return AccessType.READ_WRITE;
            }
        }

        public void TellXactContentsToRefreshWhenNextVisited()
        {
            Messenger.Send(new XCRefreshMessage(true, null) {RefreshWhenNextVisited = true});
        }
        public int GetLastActiveWin()
        {
            return EDPL.ED.UI.LastActiveWin;
        }


        void InProgressEstimate()
        {
        }


        public bool CheckForUnsavedChanges()
        {
            // Only edits that could still be saved count, so read-only or complete estimates never
            // report unsaved changes.
            return EstData.Changed && !EstData.IsReadOnly() && !EstData.IsComplete();
        }


        
    }
}
