using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Core.Busi;
using Core.Busi.XactNet;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.Busi;
using Ixrerio.Busi.Collaboration;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EW.Model;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.XactContents.Collaboration;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.XactNet.Model;
using Ixrerio.MP.XactNet.Presenter;

namespace Ixrerio.MP.EW.Presenter
{
    public partial class EstimateWriterPresenter : Presenter<EstimateWriterModel>, IDisposable
    {
        #region Import
#if false // only OnImportXML (itself out, no caller) runs this; EDPL.ValidateMappingXmlAsync is in no version of EDPL.
        void OnImportXMLFileOpenDialogComplete([NotNull] FileDialogArgs returnedArgs)
        {
            // When the dialog returns no file, the first entry is not read. A null file means the
            // user cancelled.
            FileInfo importFile = returnedArgs.FileInfos.Count > 0 ? returnedArgs.FileInfos[0] : null;
            if (importFile == null)
            {
                return;// Cancel was clicked in the File Open dialog.
            }

            // The path is kept in a field because the validation callback and
            // RespondToImportStatus use it after this method has returned, for the import name and
            // the template error message.
            _path = importFile.FullName;

            if (importFile.Exists)
            {
                byte[] fileBytes;
                using (FileStream fs = importFile.OpenRead())
                {
                    // A single Read may return fewer bytes than asked for. The return value is not
                    // checked, so a short read would leave zeros at the end of the buffer.
                    fileBytes = new byte[fs.Length];
                    fs.Read(fileBytes, 0, fileBytes.Length);
                }

                Action<bool> action = (isValid) =>
                {
                    if (!isValid)
                    {
                        SendWarning(RS.INVALID_DATA);
                    }
                    else
                    {
                        // The import name is the file name without its extension, for example
                        // "Kitchen" for "C:\\maps\\Kitchen.xml".
                        var svmImport = new SVMImport(fileBytes , true , Path.GetFileNameWithoutExtension(_path), EDPL);
                        GroupingDoc groupingDoc = svmImport.GetGroupingDocFromXML(EDPL);
                        if (groupingDoc == null)
                        {
                            SendWarning(RS.INVALID_DATA);
                            return;
                        }
                        var matchModel = new RoomMappingModel(EstData, ((ProjectDoc)EstData).RootGroup, groupingDoc);
                        var matchViewModel = new RoomMappingViewModel(matchModel, svmImport);
                        // The status is handled only after the room-mapping screen has run, so it
                        // reflects what the user did in that screen.
                        SysAction.RunAction<RoomMappingViewModel, Action>(_openRoomMapping, matchViewModel, () =>
                        {
                            RespondToImportStatus(matchViewModel.ImportStatus);
                        });
                    }
                };
                // Validation is asynchronous and the action runs when it finishes. The file bytes
                // are captured by the lambda, so they are read once here and reused for the
                // import.
                _model.EstDataPriceList.ValidateMappingXmlAsync(fileBytes, _path, action);
            }
        }
#endif

        void RespondToImportStatus(ImportStatus status)
        {
            switch (status)
            {
                case ImportStatus.UnableToAccessFile:
                    SysAction.RunAction(_showTextWithCaption, RS.EWD2_CANT_ACCESS_MIL_TEMPLATE(_path), "");
                    break;
                case ImportStatus.InvalidFormat:
                case ImportStatus.ownerAddressMissing:
                    SysAction.RunAction(_showTextWithCaption, RS.EWD2_WRONG_FORMAT_SVM_IMPORT(ApplicationData.GetApplicationForDisplay()), "");
                    break;
                case ImportStatus.EmptyQty:
                    SysAction.RunAction(_showTextWithCaption, RS.EWD2_MIL_NO_QUANTITY, "");
                    break;
                // Only a successful import saves. Every other status shows a message and leaves
                // the estimate unsaved, and a status not listed here does nothing.
                case ImportStatus.Ok:
                    const bool checkExistEstItem = true;
                    DoSave(false, false, checkExistEstItem);
                    break;
            }
        }

        void PropagateAllowChanges()
        {
            // Every child screen gets the same read-only flag, the inverse of AllowChanges. Each
            // presenter is checked for null because child screens are created only when they are
            // needed.
            var isReadOnly = !AllowChanges;

            if (_pmntTrackerLink != null)
            {
                // The payment tracker link depends only on whether the tracker is visible, not on
                // the read-only state.
                _pmntTrackerLink.IsEnabled = !ChangeStatusPresenter.PaymentTrackerIsVisible;
            }

            if (_adminInfoPresenter != null)
            {
                _adminInfoPresenter.SetReadOnly(isReadOnly);
            }

            if (_assignReferralPresenter != null)
            {
                _assignReferralPresenter.SetReadOnly(isReadOnly);
            }

            if (_coverageLossPresenter != null)
            {
                _coverageLossPresenter.SetReadOnly(isReadOnly);
            }

            if (_parameterInformationPresenter != null)
            {
                _parameterInformationPresenter.SetReadOnly(isReadOnly);
            }

            if (_reportManagementPresenter != null)
            {
                _reportManagementPresenter.SetReadOnly(isReadOnly);
            }

            if (_estimateViewPresenter != null)
            {
                _estimateViewPresenter.SetReadOnly(isReadOnly);
            }

            if (_propertyInsightPresenter != null)
            {
                _propertyInsightPresenter.SetReadOnly(isReadOnly);
            }

            if (_contentsViewModel != null)
            {
                _contentsViewModel.IsReadOnly = isReadOnly;
            }

            if (_sketchPresenter != null && _sketchPresenter.QuickEntryPresenter != null)
            {
                SketchPresenter.QuickEntryPresenter.IsReadOnly = isReadOnly;
            }

            SysAction.RunAction(UpdateEnabledOnReadonlyChange, AllowChanges);
        }

        #endregion Import

        #region methods


        void RunOnDispatcher([NotNull] Action toRun)
        {
            // With no dispatcher, or when already on the dispatcher thread, the action runs at
            // once. Otherwise it is queued and runs later, so callers must not rely on it having
            // finished when this returns.
            if (_dispatcher == null || _dispatcher.CheckAccess())
            {
                SysAction.RunAction(toRun);
            }
            else
            {
                _dispatcher.BeginInvoke(toRun);
            }
        }

        #endregion methods

        #region Export Ixrerio2.0
        void OnExportRoughDraftXmlClick()
        {
            // Launch the Export Xml Window

            // load Model, ViewModel
            var exportXmlModel = new ExportXmlModel(EstData, EstData.Xm8State);
            var exportXmlPresenter = new ExportXmlPresenter(exportXmlModel);

            SysAction.RunAction<ExportXmlPresenter>(ShowExportXml, exportXmlPresenter);
        }

        #endregion Export Ixrerio2.0

        #region Move Method to another Presenter

        void OnRequestData()
        {
            IXnetCommunication xnetCommunication = _model.XactNetCommunication;
            if (xnetCommunication == null)
            {
                return;
            }
            // The request form opens only for a registered company. A missing communication object
            // returns with no message, while an unregistered company gets a warning.
            if (!XactNetUtils.IsRegistered(_model.EstData.Xm8State))
            {
                SendWarning(RS.COMPANY_NOT_REGISTERED);
                return;
            }

            var requestModel = new Ixrerio.MP.VelmeRo.Model.RequestFormModel(EstData,
                                                    RequestItemType.Estimate ,
                                                    xnetCommunication);
            var requestPresenter = new RequestFormPresenter(requestModel)
            {
                IsInsideEstimate = true
            };
            // load Model, ViewModel
            SysAction.RunAction<RequestFormPresenter>(OpenRequestForm,
                                                      requestPresenter);
        }

        #endregion Move Method to another Presenter

        #region KeyboardSupport

        public void OnKeyUpDown(object sender, KeyEventArgs e)
        {
            bool ctrlOrCommandPressed = PlatformHelpers.IsControlOrCommandPressed();
            if (ctrlOrCommandPressed)
            {
                switch (e.Key)
                {
                    case Key.E:
                        {
                            // Estimate Change Log.
                            NavigateToDestination(EWDestination.EstimateChangeLog);
                            e.Handled = true;
                            return;
                        }
                    case Key.G:
                        {
                            SendFocusToGotoItem();
                            e.Handled = true;
                            return;
                        }
                    case Key.I://  This is a modeless dialog
                        {
                            OnImages();
                            e.Handled = true;
                            return;
                        }
                    case Key.K:
                        {
                            NavigateToDestination(EWDestination.AssignmentReferral);
                            e.Handled = true;
                            return;
                        }
                    case Key.L:
                        {
                            NavigateToDestination(EWDestination.PropertyInsight);
                            e.Handled = true;
                            return;
                        }
                    case Key.N:
                        {
                            NavigateToDestination(EWDestination.CompanyHeader);
                            e.Handled = true;
                            return;
                        }
                    case Key.P:
                        {
                            OpenPrintWindow();
                            e.Handled = true;
                            return;
                        }
                    case Key.O:
                        {
                            // The comments-for-insured screen opens only for a complete estimate,
                            // but the key is marked handled either way, so it never passes on to
                            // other handlers.
                            if (EDPL.ED.IsEstimateComplete())
                            {
                                NavigateToDestination(EWDestination.CommentsForInsured);
                            }
                            e.Handled = true;
                            return;
                        }
                    case Key.Q:
                        {
                            NavigateToDestination(EWDestination.Params);
                            e.Handled = true;
                            return;
                        }
                    case Key.R:
                        {
                            NavigateToDestination(EWDestination.ReportManagement);
                            e.Handled = true;
                            return;
                        }
                    case Key.S:
                        {
                            // Without the UD_EstDoc feature the whole estimate is saved. With it,
                            // a save iteration is done instead.
                            if (!EstData.Xm8State.IsAvailable(AvailableEnum.UD_EstDoc))
                            {
                                SaveEstimate();
                            }
                            else
                            {
                                DoSaveIteration();
                            }
                            e.Handled = true;
                            return;
                        }
                    case Key.T:
                        {
                            OnSummaryTotalsClick();
                            e.Handled = true;
                            return;
                        }
                    case Key.W:
                        {
                            //Cos 13232
                            if (_isAvailable(AvailableEnum.ChangeStatus))
                            {
                                NavigateToDestination(EWDestination.ChangeStatus);
                                e.Handled = true;
                            }
                            return;
                        }
                    case Key.Z:
                        {
                            //Cos 11780
                            string s = EstData.EstItemsGroupMarks.ToString();
                            // The group marks are saved as a string before undo and put back after
                            // it, so undo changes the items but keeps which groups were marked.
                            // The UI is refreshed both before and after the marks are restored, so
                            // the view shows the undone items and then the restored marks.
                            if (EDPL.Undo())
                            {
                                if (EstData.UIExchange != null) { EstData.UIExchange.Refresh(CommunicateMessage.AddNewItem | CommunicateMessage.OPENCHECKEDROOMS); }
                                EstData.EstItemsGroupMarks.SetFromString(s);
                                if (EstData.UIExchange != null) { EstData.UIExchange.Refresh(CommunicateMessage.AddNewItem | CommunicateMessage.OPENCHECKEDROOMS); }
                                Messenger.Send(new XCRefreshMessage(false));
                            }
                            e.Handled = true;
                            return;
                        }
                }
            }
        }

        #endregion KeyboardSupport

        private void ViewSampleEstimateRpt()
        {
            string s = "";
            string path;
            XactDoc doc;

            // The wait indicator stays up only while the report is found and launched. The warning
            // is shown after it is gone.
            using (new WaitIndicator())
            {
                if (EstData.Xm8State.Xm8Tables.ProfileData.Get(ProfileDataTypes.AttachedDocument, "SampleEstimate.pdf", out path, out doc) && File.Exists(path))
                {
                    if (App.LaunchAppForFile(path, out s))
                    {
                        return;
                    }
                    // A failed launch puts the launch message on its own paragraph under the
                    // warning text. If the report is not found, s stays empty and no warning is
                    // shown.
                    s = "\n\n" + s;
                }
            }

            if (!string.IsNullOrEmpty(s))
            {
                SendWarning(RC.GetStr("PMT_TRACKER_CANT_DISP_RPT") + s);
            }
        }

        #region Collaboration

        #region public properties

        public event Action<CollaborationViewModel> ShowCollaborationDialog;

        public event Action<CollaborationImportViewModel> OpenCollaborationImportLog;

        public event Action<Action<bool>> CollaborationProvideMissingClaimRepOrCompanyHeaderYesNoQuestion;

        /// <summary>
        /// Gets or sets the <see cref="RelayCommand"/> to use.
        /// </summary>
        [NotNull]
        public GalaSoft.MvvmLight.Command.RelayCommand LoadedCommand { get; private set; }

        /// <summary>
        /// Gets or sets the <see cref="RelayCommand"/> to use for the Collab Dialog.
        /// Implements ICommand to allow databinding to be used for it.
        /// </summary>
        [NotNull]
        public GalaSoft.MvvmLight.Command.RelayCommand ShowCollaborationDialogCommand { get; private set; }

        /// <summary>
        /// The status of CompanyHeader and/or ClaimRep.
        /// </summary>
        public string CompanyHeaderAndOrClaimRepHasNotBeenSelectedText
        {
            get { return RS.COMPANY_HEADER_AND_OR_CLAIM_REP_HAS_NOT_BEEN_SELECTED_FOR_THIS_ESTIMATE; }
        }

        /// <summary>
        /// Determines whether the button is shown.
        /// </summary>
        public bool ShowCollaborationButton
        {
            get
            {
                return _model.EstData.ShowCollaborationButton;
            }
        }

        /// <summary>
        /// Boolean to determine if this is an upload-able user license.
        /// </summary>
        public bool ContentsCollaborationIsAvailable
        {
            get
            {
                return _model.EstData.ContentsCollaborationIsAvailable;
            }
        }

        #endregion public properties

        #region public methods

        public void ExecuteLoadedCommand()
        {
            if (CollabUtils.IsCollabAssignment(EstData))
            {
                // Pending collaboration imports run only for collaboration assignments that are
                // not read-only, so opening a read-only estimate never imports.
                if (!EstData.IsReadOnly())
                {
                    CollabImportInfo collabImportInfo = CollabUtils.HasPendingImports(EstData);
                    bool containsInventory = CollaborationImportInfoContains(collabImportInfo, CollabImportInfo.Inventory);
                    bool containsAdditionalInfo = CollaborationImportInfoContains(collabImportInfo, CollabImportInfo.AdditionalInfo);
                    bool containsReceipts = CollaborationImportInfoContains(collabImportInfo, CollabImportInfo.Receipts);

                    // A Completed estimate with only receipts pending skips the status change and
                    // goes straight to the import below. Only inventory or additional info reopen
                    // the estimate.
                    if (EstData.IsCompleteStatus())
                    {
                        // PreCondition:  The estimate is Completed
                        //                The client has reopened the Inventory
                        //
                        // PostCondition: The estimate is InProgress
                        //                E4 has been imported inside of Ixrerio

                        if (containsInventory || containsAdditionalInfo)
                        {
                            // Changing the status to InProgress runs first and the import waits in
                            // its callback, so the import never starts while the estimate is still
                            // Completed. The cached change-status presenter is then dropped, so
                            // the next access to ChangeStatusPresenter gets a fresh one. Returning
                            // here keeps the import below from also running directly, which would
                            // run it twice.
                            ChangeStatusPresenter.ChangeStatus(ProjectStatus.InProgress, () => GoAheadWithImport(containsInventory, containsAdditionalInfo, containsReceipts));
                            _changeStatusPresenter = null;
                            return;
                        }
                    }

                    GoAheadWithImport(containsInventory, containsAdditionalInfo, containsReceipts);
                }
            }
        }

        /// <summary>
        /// Opens the import options dialog through OpenImportOptions (written from GoAheadWithImport, its one caller;
        /// the -1 goes to the presenter's help id as 142's Excel import passes it). onComplete gets the presenter when
        /// the dialog closes with OK, and null when it is cancelled.
        /// </summary>
        private void ShowImportDialog(int helpId, [NotNull] Action<ImportOptionsPresenter> onComplete)
        {
            var presenter = new ImportOptionsPresenter(new Ixrerio.MP.Proj.Model.ImportOptionsModel(false, EstData.Xm8State), helpId);
            SysAction.RunAction(OpenImportOptions, presenter, ip => onComplete(ip.DialogResult == true ? ip : null));
        }

        private void GoAheadWithImport(bool containsInventory, bool containsAdditionalInfo, bool containsReceipts)
        {
            if (containsInventory)
            {
                // Minus one is passed as the size to the import dialog.
                int projectSlSize = -1;
                ShowImportDialog(projectSlSize,
                                 presenter =>
                                 {
                                     // A null presenter means the import dialog was cancelled, so
                                     // nothing is imported.
                                     if (presenter != null)
                                     {
                                         if (EstData.IsReadOnlyStatus())
                                         {
                                             // Inventory can only be imported while the estimate
                                             // is InProgress, so a read-only status is changed
                                             // before the import.
                                             InProgressEstimate();// Need the estimate InProgress to do the import.
                                         }

                                         ImportCollaborationInventory(presenter, false);
                                     }
                                 });
            }

            // The purpose of this model dialog is to show what happened during the import process.
            if (containsAdditionalInfo)
            {
                ShowCollaborationImportLog(CollaborationImportType.AdditionalInfo);
            }

            if (containsReceipts)
            {
                ShowCollaborationImportLog(CollaborationImportType.Receipts);
            }
        }

        #endregion public methods

        #region private methods

        private static bool CollaborationImportInfoContains(CollabImportInfo importInfo, CollabImportInfo testValue)
        {
            // All bits of testValue must be set in importInfo, not just any one of them.
            return ((importInfo & testValue) == testValue);
        }


        /// <summary>
        /// Import the collaboration inventory.
        /// </summary>
        /// <param name="presenter"> import options to use for the import </param>
        /// <param name="reImport"> whether the inventory is imported again </param>
        void ImportCollaborationInventory([NotNull] ImportOptionsPresenter presenter, bool reImport)
        {
            XactContentsImportOptions importOptions = presenter.ImportOptions;
            // The import options come from the dialog, and the import data is fetched for the
            // inventory only.
            ImportData importData = CollabUtils.GetImportData(CollabImportInfo.Inventory, EstData, reImport);

            // The global search is set up once, the first time an inventory import needs it.
            if (!GlobalXCMILSearch.IsInitialized)
            {
                GlobalXCMILSearch.Initialize(EstData.Xm8State);
            }

            CollabUtils.ImportInventory(EDPL, importData, importOptions,
                                        (success, _) =>
                                        {
                                            // After a successful import the estimate is put
                                            // InProgress, a save iteration is done, and then the
                                            // status display is updated. A failed import changes
                                            // none of these.
                                            if (success)
                                            {
                                                InProgressEstimate();
                                                DoSaveIteration();
                                                // UpdateStatus(true) (another version's) -> 142's refresh of the status
                                                // links and texts, with the launch mode it uses for them.
                                                ChangeStatusPresenter.RefreshLinks(InspSettingsEnum.Required);
                                            }
                                        });
        }

        private void ShowCollaborationImportLog(CollaborationImportType importLogType)
        {
            var collaborationImportModel = new CollaborationImportModel(importLogType, EstData);
            var collaborationImportViewModel = new CollaborationImportViewModel(collaborationImportModel);
            collaborationImportViewModel.WindowClosedEvent += OnCollaborationImportLogClosed;

            SysAction.RunAction<CollaborationImportViewModel>(OpenCollaborationImportLog, collaborationImportViewModel);
        }

        private void OnCollaborationImportLogClosed([CanBeNull] ICollaborationImportModel model)
        {
            if (model != null)
            {
                if (model.ImportType == CollaborationImportType.AdditionalInfo)
                {
                    EstData.IsReadOnlyStatus();
                }

                // The import is carried out only if the log screen left import data, and the
                // contents view is refreshed when it finishes.
                if (model.ImportData != null)
                {
                    CollabUtils.Import(model.ImportInfo, EDPL, model.ImportData, x => Messenger.Send(new XCRefreshMessage(true)));
                }
            }
        }

        private void ExecuteShowCollaborationDialogCommand()
        {
            // A Completed estimate opens the dialog at once, without checking the claim rep and
            // company header.
            if (_model.EstData.IsCompleteStatus())
            {
                OnShowCollaborationDialogWithClaimRepAndCompanyHeaderVerified();
                return;
            }

            // Either code being empty counts as missing, and the user is asked whether to go and
            // fill it in. Answering no opens the dialog anyway.
            var noCompanyHeader = string.IsNullOrEmpty(((ProjectDoc)_model.EstData).Prm.CompanyHeader.Code);
            var noClaimRep = string.IsNullOrEmpty(((ProjectDoc)_model.EstData).Contacts.ClaimRep.QuickCode);
            if (noCompanyHeader || noClaimRep)
            {
                SysAction.RunAction(CollaborationProvideMissingClaimRepOrCompanyHeaderYesNoQuestion,
                                    result =>
                                    {
                                        if (result)
                                        {
                                            if (noClaimRep)
                                            {
                                                // Set Claim Rep
                                                SysAction.RunAction(NavigateToDestination, EWDestination.CompanyHeader);
                                            }
                                            else if (noCompanyHeader)
                                            {
                                                // Set Company Header
                                                SysAction.RunAction(NavigateToDestination, EWDestination.ReportManagement);
                                            }
                                        }
                                        else
                                        {
                                            OnShowCollaborationDialogWithClaimRepAndCompanyHeaderVerified();
                                        }
                                    });
            }
            else
            {
                OnShowCollaborationDialogWithClaimRepAndCompanyHeaderVerified();
            }
        }

        private void OnShowCollaborationDialogWithClaimRepAndCompanyHeaderVerified()
        {
            // With no selected items, an empty list is used so the dialog always gets an array.
            IDRefList setColabItems = EstData.SelectedEstimateItems ?? new IDRefList();
            SysAction.RunAction(ShowCollaborationDialog,
                                new CollaborationViewModel(new CollaborationModel(EDPL, setColabItems.ToArray())));
        }

        #endregion private methods

        #endregion Collaboration

        #region Event handlers

        void IsBusyChanged(bool isBusy)
        {
            IsBusy = isBusy;
        }

        void OnPaymentTrackerAccessAnswered(bool result)
        {
            if (result)
            {
                AccessPaymentTrackerMessageClosed(allValid =>
                {
                    // The inspection-complete callback is cleared before the tracker is shown, so
                    // it does not run again.
                    _onInspectionComplete = null;
                    if (allValid)
                    {
                        ShowPayTrackAfterMessage(true);
                    }
                });
            }
        }

        static void OnSaveImportTemplateComplete(SaveAsArgs returnArgs)
        {
            var templateFile = new FileInfo(Path.Combine(Paths.SoftwareXm8Path, "XactContents Import Template.xls"));
            // The template is copied only if it exists and the user picked a destination. An
            // existing file there is overwritten.
            if (templateFile.Exists && returnArgs != null)
            {
                templateFile.CopyTo(returnArgs.FileName, true);
            }
        }

        class RetainDescriptionPrice
        {
            /// <summary>
            /// Gets or sets a value indicating whether to retain original description and price.
            /// </summary>
            public bool RetainOriginalDescriptionAndPrice { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether to dont ask again.
            /// </summary>
            public bool DontAskAgain { get; set; }
        }
        #endregion Event handlers
    }
}
