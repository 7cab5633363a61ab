/*
 * Drives a dialog that sends an estimate as a referral package to a referral program, to a typed
 * network address, or to both. On startup it loads roof-measurement addresses and then the matched
 * referral programs, both asynchronously. Picking a program copies that program's coverage,
 * category and return settings into the filter controls, and EnableDependentControls recomputes
 * the return-completed and send states after each relevant change. Viewing works on a clone of the
 * estimate, culled and tag-filtered, which is passed to a report delegate. Sending is a chain of
 * callbacks, from loading the referral filter list to packaging, guarded by _sendingInProgress,
 * while lists, messages, notes and reports go out through optional delegates the view sets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Core.Data;
using Core.Interface.ITables;
using Core.MP;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Presenter.Low;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Rpt.DataParse;
using Ixrerio.Rpt.ProjAB;
using TagFilter = Core.Data.TagFilter;

namespace Ixrerio.MP.Proj.Presenter {
    /// <summary>
    /// Presenter for the referral assignment dialog; most bound properties read and write straight
    /// through to ReferralAssignmentModel and raise change notifications so the view can refresh
    /// dependent enable states.
    /// </summary>
    public class ReferralAssignmentPresenter : PresenterDialog<ReferralAssignmentModel> {

        /// <summary>
        /// Builds the tag filter pane from every tag in the estimate and captures the current print
        /// tag filters so CleanUpMemory can put them back after a send has replaced them.
        /// </summary>
        public ReferralAssignmentPresenter([NotNull] ReferralAssignmentModel model) : base(model) {
            // With a null model the constructor stops here, so TagFilterPanePresenter and
            // _availableTags stay unset and any later member that reaches through _model or the
            // pane would fail.
            if (_model == null)
                return;

            TagFilterPanePresenter = new TagFilterEditorPanePresenter(new TagFilterEditorPaneModel(_model.State));

            // The available tags are kept in a field because TagFilterPaneEnabled depends on them:
            // a null or empty tag list disables tag filtering for both View and Send.
            _availableTags = _model.ED.GetListAllTags();
            TagFilterPanePresenter.SetTags(_availableTags);

            // This holds a reference to the live collection, not a copy; SendPart2 assigns a new
            // collection to the setting, which is why the original object must be remembered here.
            _backupPrintTagFilters = ((ProjectDoc)_model.ED).Setting.PrintFilters.TagFilters;

            // Runs once with the model's initial values so Send and Return Completed start in a
            // consistent state before any referral programs have arrived.
            EnableDependentControls();
        }

        #region Initialize

        /// <summary>
        /// Commands are created here rather than in the constructor; the async chain started at the
        /// end fills the roof-measurement list first and then the referral programs.
        /// </summary>
        public override void Initialized() {
            ContactsCmd = new RelayCommand(ContactsCmdHandler);
            CovSLCmd = new RelayCommand(CovSLCmdHandler);
            CatSLCmd = new RelayCommand(CatSLCmdHandler);
            AddProjNotesCmd = new RelayCommand(AddProjNotesCmdHandler);
            ViewCmd = new RelayCommand(ViewCmdHandler);
            SendCmd = new RelayCommand(SendCmdHandler);
            CloseCmd = new RelayCommand(CloseCmdHandler);

            // The roof-measurement address list must arrive before the referral programs, because
            // selecting the first program calls EnableDependentControls, which compares addresses
            // against this list.
            _model.State.Xm8Tables.Core.InstanceData.GetSelectionItemsAsync(InstanceDataType.RoofMeasurementXNAddr, OnCompleteGetSelectionItems);
        }

        /// <summary>
        /// Storing the addresses before requesting matched referrals keeps the ordering
        /// IsRoofMeasurementXnetAddress relies on when OnCompleteMatchedReferrals selects its first
        /// item.
        /// </summary>
        private void OnCompleteGetSelectionItems(System.Collections.ObjectModel.ObservableCollection<InstanceDataSelectionItem> items) {
            _model.RoofMeasXNAddrs = items;
            ReferralUtils.GetMatchedReferralsAsync(_model.ED, OnCompleteMatchedReferrals);
        }


        /// <summary>
        /// With, say, three matching programs, the first is preselected and its settings flow into
        /// the filter controls; with a null or empty list the program option is disabled and the
        /// selection cleared, which still runs EnableDependentControls through the setter.
        /// </summary>
        private void OnCompleteMatchedReferrals(bool allowSendReferralsToXnetAddress, List<ReferralDoc> referralProgramItems) {
            XactNetAddressEnabled = allowSendReferralsToXnetAddress;

            ReferralProgramItems = referralProgramItems;

            if (ReferralProgramItems != null && ReferralProgramItems.Count > 0) {
                ReferralProgramEnabled = true;
                ReferralProgramSelectedItem = ReferralProgramItems[0];
            }
            else {
                ReferralProgramEnabled = false;
                ReferralProgramSelectedItem = null;
            }
        }

        /// <summary>
        /// Puts back the print tag filters captured in the constructor, undoing the assignment made
        /// while sending; the in-memory estimate keeps its original filters even though the saved
        /// copy carried the referral's filters.
        /// </summary>
        public override void CleanUpMemory() {
            if (_model != null)
                ((ProjectDoc)_model.ED).Setting.PrintFilters.TagFilters = _backupPrintTagFilters;

            base.CleanUpMemory();
        }

        #endregion Initialize

        #region ICommand Implementations

        #region Command ContactsCmd

        /// <summary>Handler for ContactsCmd</summary>
        [NotNull]
        public ICommand ContactsCmd { get; private set; }

        /// <summary>
        /// Opens the administrative contact list with adding disabled; the chosen contact's address
        /// is applied in OnContactListClosed once the list window closes.
        /// </summary>
        private void ContactsCmdHandler() {
            IXm8State ixm8state = _model.State;
            AdministrativeSmartlistModel administrativeSmartlistModel = new AdministrativeSmartlistModel(SmartListModel.SmartListIDEnum.Administrative_List);
            administrativeSmartlistModel.Initialize(ContactTypeEnum.Administrative, ixm8state, ixm8state.Translator, new string[]
            {
                ""
            }, SmartListModel.SLFlags.SL_NO_ADD);

            ContactSmartListPresenter contactSmartListPresenter = new ContactSmartListPresenter(administrativeSmartlistModel);
            contactSmartListPresenter.WindowClosedEvent += new Presenter<ContactSmartListModel>.ClosedAction(OnContactListClosed);
            DoShowContactList(contactSmartListPresenter);
        }
        #endregion ContactsCmd

        #region Command CovSLCmd

        /// <summary>Handler for CovSLCmd</summary>
        [NotNull]
        public ICommand CovSLCmd { get; private set; }

        /// <summary>
        /// The coverage list starts from the model's marked coverages and allows several rows to be
        /// picked; the result is applied in OnCoverageSLClosed only when the list closes with OK.
        /// </summary>
        private void CovSLCmdHandler() {
            CoverageSLModel slModel = new CoverageSLModel(_model.Coverages, _model.ED, _model.MarkedCoverages, true, _model.State,
                SmartListModel.SLFlags.SL_NONE | SmartListModel.SLFlags.SL_OK_MULTIPLE); // HIDE_MARKED: SLFlags has no such flag and nothing reads it

            CoverageSLPresenter presenter = new CoverageSLPresenter(slModel);
            presenter.WindowClosedEvent += new Presenter<CoverageSLModel>.ClosedAction(OnCoverageSLClosed);
            DoShowCoverageSL(presenter);
        }
        #endregion CovSLCmd

        #region Command CatSLCmd

        /// <summary>Handler for CatSLCmd</summary>
        [NotNull]
        public ICommand CatSLCmd { get; private set; }

        /// <summary>
        /// Same pattern as the coverage list, for categories; the flag is OR-ed in so whatever
        /// flags CatSLModel set itself are kept.
        /// </summary>
        private void CatSLCmdHandler() {
            CatSLModel slModel = new CatSLModel(_model.Categories, _model.MarkedCategories, _model.State);
            slModel.Flags |= SmartListModel.SLFlags.SL_OK_MULTIPLE;

            CatSLPresenter presenter = new CatSLPresenter(slModel);
            presenter.WindowClosedEvent += new Presenter<CatSLModel>.ClosedAction(OnCategoriesSLClosed);
            DoShowCategoriesSL(presenter);
        }
        #endregion CatSLCmd

        #region Command AddProjNotesCmd

        /// <summary>Handler for AddProjNotesCmd</summary>
        [NotNull]
        public ICommand AddProjNotesCmd { get; private set; }

        /// <summary>
        /// Hands the project's notes text to the view to insert into the note pad, and records that
        /// this happened so every referral note written during Send is marked ProjNoteAdded.
        /// </summary>
        private void AddProjNotesCmdHandler() {
            DoAddToNotes(((ProjectDoc)_model.ED).Info.Notes);

            _model.ProjNoteAdded = true;
        }
        #endregion AddProjNotesCmd

        #region Command ViewCmd

        /// <summary>Handler for ViewCmd</summary>
        [NotNull]
        public ICommand ViewCmd { get; private set; }

        /// <summary>
        /// Builds a preview of what would be sent without touching the live estimate: the clone is
        /// culled by the coverage and category selections and given the tag filters, then passed to
        /// the report delegate.
        /// </summary>
        private void ViewCmdHandler() {
            string errors;
            EstData cloneED;
            // If cloning fails, the error text from Clone is shown as a serious error and no
            // report is produced.
            if (_model.ED.Clone(out cloneED, out errors)) {
                // The EDPL wrapper around the clone is what performs the summary item deletes
                // below, so culling affects only the copy.
                EDPL cloneEDPL = new EDPL(cloneED, null);

                //cull items from cloneED
                if (CovSelectChecked || CatSelectChecked) {
                    // Culling rule: an item is removed when Cov Select is on and its coverage name
                    // is not selected, or when Cat Select is on and its category is not selected;
                    // for example, with only coverage "A" selected, an item under coverage "B" is
                    // deleted whatever its category.
                    var sumItems = ((ProjectDoc)cloneED).SumItems;

                    SumItemDoc sumItemDoc;

                    // An empty summary list skips the loop entirely, leaving the clone unculled.
                    if (sumItems.GetFirst(out sumItemDoc)) {
                        bool endOfList;
                        do {
                            bool skip = false;
                            // Coverage IDs are turned into names because the selection lists hold
                            // coverage names, not IDs.
                            if (CovSelectChecked && !_model.SelectedCoverages.Contains(cloneED.GetCovNameFromID(sumItemDoc.CoverageID)))
                                skip = true;

                            if (!skip && CatSelectChecked && !_model.SelectedCategories.Contains(sumItemDoc.Cat))
                                skip = true;

                            SumItemDoc next = null;
                            // The successor is looked up before the current item can be deleted,
                            // and endOfList records whether one exists so the loop ends after the
                            // last item.
                            endOfList = !sumItems.GetNext(sumItemDoc, out next);

                            if (skip)
                                cloneEDPL.SUM_DeleteItem(sumItemDoc.ID, null);

                            // After the current item is handled, sumItemDoc is pointed at the
                            // successor found above, so the next pass examines that item.
                            if (!endOfList)
                                // restore clone reference (it got deleted above)
                                sumItemDoc.CloneReferenceFrom(next);

                        } while (endOfList == false);
                    }
                }

                #region Set print tag filters

                // set tag filters in the cloned ED in prep for creating a rough draft
                if (TagFilterPaneEnabled && TagFilterPanePresenter.TagFilters != null && TagFilterPanePresenter.TagFilters.NumTags > 0) {
                    // Only filters with a target name are copied, and the And/Or mode is kept; if
                    // none qualify, the clone keeps its existing print filters.
                    TagFilterCollection tagFilters = new TagFilterCollection();
                    tagFilters.FilterAnd = TagFilterPanePresenter.TagFilters.FilterAnd;

                    foreach (TagFilter filter in TagFilterPanePresenter.TagFilters) {
                        if (!string.IsNullOrEmpty(filter.TargetName))
                            tagFilters.Add(filter);
                    }
                    if (tagFilters.NumTags > 0)
                        ((ProjectDoc)cloneED).Setting.PrintFilters.TagFilters = tagFilters;
                }
                #endregion Set print tag filters

                string reportNameNoExt;
                string profileCode = ((ProjectDoc)cloneED).Info.ProfileCode;
                // The rough draft report name is derived from the clone's profile code, so the
                // preview uses the report matching the project's profile.
                string roughDraftName = Ixrerio.Rpt.DataParse.ReportUtils.GetRoughDraftName(profileCode, out reportNameNoExt);
                // DoViewReport clears IsBusy before calling the view's ViewReport delegate, if one
                // is set.
                DoViewReport(cloneED, roughDraftName);
            }
            else
                DoShowSeriousError(errors);
        }
        #endregion ViewCmd

        #region Command SendCmd

        /// <summary>Handler for SendCmd</summary>
        [NotNull]
        public ICommand SendCmd { get; private set; }

        /// <summary>
        /// Re-entry guard: a second click while a send chain is still running is ignored; the flag
        /// is cleared by whichever later step stops the chain, or by SendPart4 at the end.
        /// </summary>
        private void SendCmdHandler() {
            if (_sendingInProgress)
                return;
            _sendingInProgress = true;

            // load a referralsdoc for modifying if needed
            ReferralUtils.GetReferralFilterListAsync(_model.ED.Xm8Tables, false, OnCompleteGetReferralFilterList_SendPart2);
        }

        #endregion SendCmd

        #region Command CloseCmd

        /// <summary>Handler for CloseCmd</summary>
        [NotNull]
        public ICommand CloseCmd { get; private set; }

        /// <summary>
        /// Closes the dialog with no send; CleanUpMemory is where the print filters get restored.
        /// </summary>
        private void CloseCmdHandler() {
            CloseWindow();
        }
        #endregion CloseCmd

        #endregion ICommand Implementations

        #region delegates

        /// <summary>Delegate to show contacts</summary>
        [CanBeNull]
        public Action<ContactSmartListPresenter> ShowContactList { get; set; }

        /// <summary>
        /// Each Do* helper does nothing when the view has not assigned the matching delegate, so
        /// the presenter can run without a view attached.
        /// </summary>
        private void DoShowContactList([NotNull] ContactSmartListPresenter presenter) {
            if (ShowContactList != null)
                ShowContactList(presenter);
        }

        /// <summary>Delegate to show View Categories SL</summary>
        [CanBeNull]
        public Action<CatSLPresenter> ShowCategoriesSL { get; set; }

        private void DoShowCategoriesSL([NotNull] CatSLPresenter presenter) {
            if (ShowCategoriesSL != null)
                ShowCategoriesSL(presenter);
        }

        /// <summary>Delegate to show View Coverages SL</summary>
        [CanBeNull]
        public Action<CoverageSLPresenter> ShowCoverageSL { get; set; }

        private void DoShowCoverageSL([NotNull] CoverageSLPresenter presenter) {
            if (ShowCoverageSL != null)
                ShowCoverageSL(presenter);
        }

        /// <summary>Delegate to add project information to the plain text note</summary>
        [CanBeNull]
        public Action<string> AddToNotes { get; set; }

        /// <summary>
        /// Called by AddProjNotesCmd with the project's notes text; ProjNoteAdded is set even when
        /// no delegate is assigned.
        /// </summary>
        private void DoAddToNotes([NotNull] string text) {
            if (AddToNotes != null) AddToNotes(text);
        }

        /// <summary>Delegate to generate the report</summary>
        [CanBeNull]
        public Action<EstData, string> ViewReport { get; set; }

        /// <summary>
        /// IsBusy is cleared before the delegate runs so the busy overlay does not stay over the
        /// report or message that follows; the same applies to the three message helpers below.
        /// </summary>
        private void DoViewReport([NotNull] EstData estData, [NotNull] string reportName) {
            IsBusy = false;
            if (ViewReport != null)
                ViewReport(estData, reportName);
        }

        /// <summary>Delegate to show the info to the user in a message box to the user</summary>
        [CanBeNull]
        public Action<string> ShowInfo { get; set; }

        /// <summary>
        /// Used for the success message at the end of a send, just before the window closes.
        /// </summary>
        private void DoShowInfo([NotNull] string message) {
            IsBusy = false;
            if (ShowInfo != null)
                ShowInfo(message);
        }

        /// <summary>Delegate to show the warning to the user in a message box to the user</summary>
        [CanBeNull]
        public Action<string> ShowWarning { get; set; }

        /// <summary>
        /// Used when a picked contact has no network address.
        /// </summary>
        private void DoShowWarning([NotNull] string message) {
            IsBusy = false;
            if (ShowWarning != null)
                ShowWarning(message);
        }

        /// <summary>Delegate to show the error to the user in a message box to the user</summary>
        [CanBeNull]
        public Action<string> ShowSeriousError { get; set; }

        /// <summary>
        /// Used for clone failures and for every failure in the send chain, which also makes sure
        /// IsBusy is off after an aborted send.
        /// </summary>
        private void DoShowSeriousError([NotNull] string message) {
            IsBusy = false;
            if (ShowSeriousError != null)
                ShowSeriousError(message);
        }

        #endregion delegates

        #region Events
        /// <summary>Event fired when containning window is closed</summary>
        internal void OnContactListClosed([CanBeNull] ContactSmartListModel model) {
            // Only an administrative smart list model is handled; any other model type, or null,
            // is ignored.
            AdministrativeSmartlistModel administractiveSLModel = model as AdministrativeSmartlistModel;
            if (administractiveSLModel == null)
                return;
            // A cancelled list changes nothing; with several rows picked only the first row's
            // address is used.
            if (administractiveSLModel.DialogAccepted) {
                var admList = administractiveSLModel.SelectedRows;
                if (admList != null && admList.Count > 0) {
                    string xnet = admList[0].XactNetAddress;
                    // A contact without an address shows a warning and leaves the address checkbox
                    // and text untouched.
                    if (string.IsNullOrEmpty(xnet)) {
                        DoShowWarning(RS.CONTACT_NO_XNET_ADDR);
                        return;
                    }
                    // Checking the box and then setting the text each run EnableDependentControls,
                    // so Send and Return Completed reflect the new address.
                    XactNetAddressChecked = true;
                    XactNetAddressUnmaskedText = xnet;
                }
            }
        }

        /// <summary>
        /// Coverage selections are replaced only when the list returned Result.OK; the model
        /// converts the rows into its selected coverages and CovText is refreshed.
        /// </summary>
        private void OnCoverageSLClosed([CanBeNull] CoverageSLModel slModel) {
            if (slModel != null && slModel.DialogResult == Result.OK) {
                SetCoverages(slModel.GetSelectedRows());
            }
        }

        /// <summary>
        /// Categories use DialogAccepted rather than DialogResult; the rows replace the selected
        /// categories and CatText is refreshed.
        /// </summary>
        private void OnCategoriesSLClosed([CanBeNull] CatSLModel slModel) {
            if (slModel != null && slModel.DialogAccepted) {
                SetCategories(slModel.GetSelectedRows());
            }
        }
        #endregion Events

        #region Callbacks

        /// <summary>
        /// Layout of the two-slot ID array built during Send: slot 0 holds the referral program ID
        /// and slot 1 the typed network address; an empty slot means that target is not used.
        /// </summary>
        private const int NUM_IDS = 2;
        private const int REFERRAL_IDX = 0;
        private const int XNET_ADDR_IDX = 1;

        /// <summary>
        /// Sink for values the view writes to CovText and CatText; those texts come only from the
        /// model, so writes from the view are kept here and never read back.
        /// </summary>
        [CanBeNull] private string _throwAway;
        /// <summary>
        /// The print tag filters present when the dialog opened, restored by CleanUpMemory.
        /// </summary>
        [NotNull]
        private TagFilterCollection _backupPrintTagFilters;
        private bool _isBusy;
        /// <summary>
        /// Busy text shown until Send replaces it with a "creating package" message naming the
        /// targets.
        /// </summary>
        [NotNull] private string _busyContent = RS.IXRERIO_PLEASE_WAIT;
        /// <summary>
        /// Null or empty disables the tag filter pane; see TagFilterPaneEnabled.
        /// </summary>
        [CanBeNull]
        private List<TagCollection> _availableTags;

        /// <summary>
        /// True from the Send click until the chain stops or finishes; each step's finally block
        /// writes this flag.
        /// </summary>
        private bool _sendingInProgress;

        /// <summary>
        /// Second step of Send: checks the chosen targets, writes their IDs into the estimate and,
        /// when the referrals document loaded, creates or updates a ReferralDoc and a referral note
        /// for each target before starting the filter update.
        /// </summary>
        private void OnCompleteGetReferralFilterList_SendPart2(bool refsDocLoaded, ReferralsDoc refsDoc) {
            // stillSending stays false on every early return, so the finally block clears the
            // guard; it becomes true only once the next async step has been started.
            bool stillSending = false;
            try {
                string[] idValuesConcated = new string[2];
                // A checked program with no selected item stops the send before IsBusy is set.
                if (ReferralProgramChecked == true) {
                    ReferralDoc refDoc = ReferralProgramSelectedItem;
                    if (refDoc != null) {
                        idValuesConcated[REFERRAL_IDX] = refDoc.ID;
                    }
                    else {
                        DoShowSeriousError(RS.REFERRAL_INFORMATION_NOT_FOUND);
                        return;
                    }
                }

                // A checked address box with empty text also stops the send; an unchecked box
                // leaves slot 1 null.
                if (XactNetAddressChecked == true) {
                    idValuesConcated[XNET_ADDR_IDX] = XactNetAddressUnmaskedText;
                    if (string.IsNullOrEmpty(idValuesConcated[XNET_ADDR_IDX])) {
                        DoShowSeriousError(RS.DATA_XFER_EMPTY_XN_ADDR);
                        return;
                    }
                }

                // IsBusy is raised only after validation; every error path after this goes through
                // DoShowSeriousError, which lowers it again.
                IsBusy = true;

                // Busy text names the targets: program "P1" with address "X1" gives "P1, X1", "P1"
                // alone gives "P1", and with no program the address alone is used.
                if (!string.IsNullOrEmpty(idValuesConcated[REFERRAL_IDX])) {
                    if (!string.IsNullOrEmpty(idValuesConcated[XNET_ADDR_IDX])) {
                        BusyContent = RS.CREATING_REFERRAL_PACKAGE(idValuesConcated[REFERRAL_IDX] + ", " + idValuesConcated[XNET_ADDR_IDX]);
                    }
                    else BusyContent = RS.CREATING_REFERRAL_PACKAGE(idValuesConcated[REFERRAL_IDX]);
                }
                else BusyContent = RS.CREATING_REFERRAL_PACKAGE(idValuesConcated[XNET_ADDR_IDX]);

                var estData = _model.ED;
                // The estimate's referral list is rebuilt from scratch, so targets from an earlier
                // send are dropped; with "P1" and "X1" it becomes ["P1", "X1"].
                estData.Referrals = new List<string>();

                // put the referral id and/or xnet address in the ED
                for (int i = 0; i < NUM_IDS; i++) {
                    // Each non-empty slot is added to the estimate's referrals even when the
                    // referrals document did not load; the per-target ReferralDoc, note and filter
                    // updates below only happen when it did.
                    if (!string.IsNullOrEmpty(idValuesConcated[i])) {
                        estData.Referrals.Add(idValuesConcated[i]);

                        if (refsDocLoaded && refsDoc != null) {
                            // need an element to modify and save back to the doc
                            ReferralDoc refDoc;
                            // A program ID missing from the referrals document always ends in an
                            // error, here or at the lookup below; a missing address gets a new
                            // ReferralDoc.
                            if (!refsDoc.Get(idValuesConcated[i], out refDoc)) {
                                if (ReferralProgramChecked && !XactNetAddressChecked) {
                                    DoShowSeriousError(RS.REFERRAL_INFORMATION_NOT_FOUND);
                                    return;
                                }

                                // need the program referral id
                                int referralId = 0;
                                // A new address entry inherits the selected program's ReferralID
                                // when a program is also checked, and keeps 0 when the address is
                                // sent on its own.
                                if (ReferralProgramChecked) {
                                    ReferralDoc referralDoc;
                                    if (!refsDoc.Get(idValuesConcated[REFERRAL_IDX], out referralDoc)) {
                                        DoShowSeriousError(RS.REFERRAL_INFORMATION_NOT_FOUND);
                                        return;
                                    }
                                    referralId = referralDoc.ReferralID;
                                }

                                // The address serves as both the key and the target address of the
                                // new entry, which is flagged as going to a network address.
                                refDoc = new ReferralDoc() {
                                    XnetAddress = XactNetAddressUnmaskedText,
                                    ID = XactNetAddressUnmaskedText,
                                    ReferralID = referralId,
                                    ToXNetAddress = true
                                };

                                // The new entry is added to the referrals document here and
                                // written back later by UpdateFiltersAsync in this chain.
                                refsDoc.Add(refDoc);
                            }
                            else if (ReferralProgramChecked && XactNetAddressChecked) {
                                // If the Program and the XactNet Address have been entered restore the referral ID back to the pre-filled value
                                ReferralDoc referralProgramRefDoc;
                                // When an existing entry is found and both targets are checked,
                                // its ReferralID is set from the program's entry, so the address
                                // and program entries share one ReferralID.
                                if (refsDoc.Get(idValuesConcated[REFERRAL_IDX], out referralProgramRefDoc))
                                    refDoc.ReferralID = referralProgramRefDoc.ReferralID;
                            }

                            // create the notes entry
                            ReferralNoteDoc refNoteDoc;
                            // One note per target, keyed by the same ID as its slot; an existing
                            // note is reused and overwritten rather than duplicated.
                            if (!((ProjectDoc)estData).Info.ReferralNotes.Get(idValuesConcated[i], out refNoteDoc)) {
                                refNoteDoc = new ReferralNoteDoc();
                                refNoteDoc.ReferralID = idValuesConcated[i];
                                ((ProjectDoc)estData).Info.ReferralNotes.Add(refNoteDoc);
                            }

                            // ProjNoteAdded is only ever set to true here, never cleared, so an
                            // earlier flag on a reused note survives.
                            if (_model.ProjNoteAdded)
                                refNoteDoc.ProjNoteAdded = true;
                            // Every target's note gets the same note pad text.
                            refNoteDoc.Note = Note;

                            // Category and coverage choices are copied onto the entry only when
                            // their Select option is on; otherwise just the flag is written and
                            // the stored lists are left as they were.
                            refDoc.CategorySelect = CatSelectChecked;
                            if (refDoc.CategorySelect)
                                refDoc.PutCategoriesSelected(_model.SelectedCategories);

                            refDoc.CoverageSelect = CovSelectChecked;
                            if (refDoc.CoverageSelect)
                                refDoc.PutCoveragesSelected(_model.SelectedCoverages);

                            // Unlike View, these filters go unfiltered onto the live estimate,
                            // including entries with an empty target name; CleanUpMemory later
                            // restores the original filters.
                            TagFilterCollection tagFilters = TagFilterPanePresenter.TagFilters;
                            if (tagFilters != null && tagFilters.NumTags > 0)
                                ((ProjectDoc)estData).Setting.PrintFilters.TagFilters = tagFilters;

                            // Whatever ReturnCompletedChecked holds is stored, including the value
                            // EnableDependentControls forced on for roof-measurement addresses.
                            refDoc.Return = ReturnCompletedChecked;
                        }
                    }
                }

                stillSending = true;
                // The filter update is started even when refsDocLoaded is false, passing the
                // document as received.
                ReferralUtils.UpdateFiltersAsync(estData.Xm8Tables, refsDoc, OnCompleteUpdateFilters_SendPart3);
            }
            finally {
                _sendingInProgress = stillSending;
            }
        }

        /// <summary>
        /// Third step of Send: on success it saves the estimate and, once the save completes,
        /// starts packaging for the target address with the checkpoint price list name.
        /// </summary>
        private void OnCompleteUpdateFilters_SendPart3(bool success) {
            bool stillSending = false;
            try {
                // A failed update ends the chain here, and the finally block clears the send
                // guard.
                if (!success) {
                    DoShowSeriousError(RS.UNABLE_TO_UPDATE_REFERRAL);
                    return;
                }

                // Set before starting the save so the guard stays up while the save and packaging
                // run.
                stillSending = true;

                // save edpl and package edpl locally 
                PriceList checkPointPL = _model.Edpl.CheckPointPL;
                string checkPointPLCode;
                if (checkPointPL == null || checkPointPL.PLDoc.PLInfo == null)
                    checkPointPLCode = string.Empty;
                else
                    checkPointPLCode = checkPointPL.PLDoc.PLInfo.Name;

                // Packaging runs inside the save callback, so the package is built only after the
                // estimate with its new referrals, notes and filters has been saved.
                _model.ED.SaveAsync(delegate () {
                    // send package referral commands
                    EstCompleteService.PackageReferralsAsync(_model.ED, checkPointPLCode, GetTargetAddress(), OnCompletePackageEstimate_SendPart4);
                });
            }
            finally {
                _sendingInProgress = stillSending;
            }
        }

        /// <summary>
        /// Final step: an error is shown with the returned error text appended; success shows a
        /// confirmation and closes the dialog.
        /// </summary>
        private void OnCompletePackageEstimate_SendPart4(bool success, string error) {
            try {
                if (!success) {
                    DoShowSeriousError(RS.REFER_FAILED + error);
                    return;
                }
                DoShowInfo(RS.REFERRAL_ASSIGNMENT_CREATED);
                CloseWindow();
            }
            finally {
                // The guard is cleared on both outcomes, so a failed package leaves the dialog
                // ready for another Send.
                _sendingInProgress = false;
            }
        }

        #endregion Callbacks

        #region Properties

        /// <summary>
        /// Bound to the busy overlay; raised in SendPart2 and lowered by each Do* message or report
        /// helper.
        /// </summary>
        public bool IsBusy {
            get { return _isBusy; }
            set {
                _isBusy = value;
                OnChange("IsBusy");
            }
        }

        /// <summary>
        /// Null values are ignored, so BusyContent never loses its text.
        /// </summary>
        [NotNull]
        public string BusyContent {
            get { return _busyContent; }
            set {
                if (value != null) {
                    _busyContent = value;
                    OnChange("BusyContent");
                }
            }
        }

        //------------------------ Referral Programs ----------------------

        [NotNull]
        public bool ReferralProgramEnabled {
            // Private setter: only OnCompleteMatchedReferrals turns the program option on or off.
            get { return _model.ReferralProgramEnabled; }
            private set {
                _model.ReferralProgramEnabled = value;
                OnChange("ReferralProgramEnabled");
            }
        }


        // This sets the Coverage and Category fields in the filter tab
        //   to their respective values in the selected referral program
        //   combo box entry.

        public bool ReferralProgramChecked {
            get { return _model.ReferralProgramChecked; }
            // Checking the box re-assigns the current selected item to itself, which re-runs its
            // setter so the filter controls return to that program's coverage, category and note
            // settings.
            set {
                _model.ReferralProgramChecked = value;
                OnChange("ReferralProgramChecked");
                OnChange("ReferralProgramComboBoxEnabled");

                // reset coverage and category list selection back to what's in the referral program
                if (value)
                    ReferralProgramSelectedItem = ReferralProgramSelectedItem;

                EnableDependentControls();
            }
        }

        /// <summary>
        /// The program combo box is usable only when programs exist and the program box is checked.
        /// </summary>
        public bool ReferralProgramComboBoxEnabled {
            get { return ReferralProgramEnabled && ReferralProgramChecked; }
        }

        [CanBeNull]
        public List<ReferralDoc> ReferralProgramItems {
            get { return _model.ReferralProgramItems; }
            private set {
                _model.ReferralProgramItems = value;
                OnChange("ReferralProgramItems");
            }
        }

        /// <summary>
        /// Selecting a program copies its settings into the dialog; a null selection leaves the
        /// controls as they are and only refreshes the enable states.
        /// </summary>
        [CanBeNull]
        public ReferralDoc ReferralProgramSelectedItem {
            get { return _model.ReferralProgramSelectedItem; }
            set {
                _model.ReferralProgramSelectedItem = value;
                OnChange("ReferralProgramSelectedItem");

                if (value != null) {
                    // The All and Select options are kept as opposites, so a program without
                    // coverage selection leaves All Coverages checked.
                    bool covSelect = CovSelectChecked = value.CoverageSelect;
                    CovAllChecked = !covSelect;

                    var refCovsSelected = value.GetCoveragesSelected();
                    var ourCovsSelected = _model.SelectedCoverages;
                    // Selected coverages and categories are cleared before they are refilled, so
                    // choices from the previous program do not carry over.
                    ourCovsSelected.Clear();

                    bool catSelect = CatSelectChecked = value.CategorySelect;
                    CatAllChecked = !catSelect;

                    var refCatsSelected = value.GetCategoriesSelected();
                    var ourCatsSelected = _model.SelectedCategories;
                    ourCatsSelected.Clear();

                    // Pull out the coverage names and category codes from the referral program selection
                    if (covSelect || catSelect) {
                        // Only coverages and categories that occur in this estimate's summary
                        // items are kept; a program listing coverages "A" and "B" in an estimate
                        // holding only "A" items selects just "A".
                        var sumItemsDoc = ((ProjectDoc)_model.ED).SumItems;

                        SumItemDoc sumItemDoc;

                        // An estimate with no summary items leaves both selection lists empty.
                        if (sumItemsDoc.GetFirst(out sumItemDoc)) {
                            do {
                                string checkedCoverage = _model.ED.GetCovNameFromID(sumItemDoc.CoverageID);
                                string checkedCat = sumItemDoc.Cat;
                                // if the referral item makes it into our local estimate, check for duplicates
                                if (covSelect && refCovsSelected.Contains(checkedCoverage) && !ourCovsSelected.Contains(checkedCoverage)) {
                                    // The Contains check keeps a coverage that appears on many
                                    // summary items from being added more than once; the same
                                    // holds for categories below.
                                    ourCovsSelected.Add(checkedCoverage);
                                }

                                if (catSelect && refCatsSelected.Contains(checkedCat) && !ourCatsSelected.Contains(checkedCat)) {
                                    ourCatsSelected.Add(checkedCat);
                                }
                            } while (sumItemsDoc.GetNext(ref sumItemDoc));
                        }
                    }

                    // udpate text in control boxes in Filter tab
                    SetCoverages();
                    // Both parameterless Set methods refill the model's lists from its master data
                    // and raise the text change notifications for the Filter tab.
                    SetCategories();

                    // Any tag filters typed in the pane are cleared on each program change.
                    TagFilterPanePresenter.SetTagFilters(new TagFilterCollection());

                    ReferralNoteDoc noteDoc;
                    // The note pad shows the note saved earlier for this program's ID, or an empty
                    // string when there is none.
                    if (((ProjectDoc)_model.ED).Info.ReferralNotes.Get(value.ID, out noteDoc) && noteDoc != null) {
                        Note = noteDoc.Note;
                    }
                    else {
                        Note = "";
                    }
                }
                // Runs for both null and non-null selections, since the send rules depend on the
                // selected program.
                EnableDependentControls();
            }
        }

        //------------------------ .Net address  --------------------------
        public bool XactNetAddressEnabled {
            // Set once from the matched referral result; when false, the address text box stays
            // disabled even if checked.
            get { return _model.XactNetAddressEnabled; }

            private set {
                _model.XactNetAddressEnabled = value;
                OnChange("XactNetAddressEnabled");
            }
        }

        /// <summary>
        /// Checking or unchecking the address box changes which targets Send uses and refreshes the
        /// text box enable state and the send rules.
        /// </summary>
        public bool XactNetAddressChecked {
            get { return _model.XactNetAddressChecked; }
            set {
                _model.XactNetAddressChecked = value;
                OnChange("XactNetAddressChecked");
                OnChange("XactNetAddressTextBoxEnabled");
                EnableDependentControls();
            }
        }

        /// <summary>
        /// The text box is editable only when address sending is allowed and its box is checked.
        /// </summary>
        public bool XactNetAddressTextBoxEnabled {
            get { return XactNetAddressEnabled && XactNetAddressChecked; }
        }

        [NotNull]
        public string XactNetAddressMask {
            get {
                // The mask is the enum member's numeric value written with invariant culture,
                // followed by "C".
                return "" + ((byte)MaskType.InstanceData7Char).ToString(CultureInfo.InvariantCulture) + "C";
            }
        }

        /// <summary>XActNet Address (Unmasked text)</summary>
        [CanBeNull]
        public string XactNetAddressUnmaskedText {
            // Each edit re-runs EnableDependentControls, so Send turns on as soon as a checked
            // address box has text.
            get { return _model.XactNetAddressUnmaskedText; }
            set {
                _model.XactNetAddressUnmaskedText = value;
                OnChange("XactNetAddressUnmaskedText");
                EnableDependentControls();
            }
        }

        //----------------------- Return Completed ------------------------

        public bool ReturnCompletedEnabled {
            // Private setter: only EnableDependentControls decides whether Return Completed can be
            // changed.
            get { return _model.ReturnCompletedEnabled; }

            private set {
                _model.ReturnCompletedEnabled = value;
                OnChange("ReturnCompletedEnabled");
            }
        }

        /// <summary>
        /// Public so the user can toggle it, but EnableDependentControls overwrites it on every
        /// rule check.
        /// </summary>
        public bool ReturnCompletedChecked {
            get { return _model.ReturnCompletedChecked; }
            set {
                _model.ReturnCompletedChecked = value;
                OnChange("ReturnCompletedChecked");
            }
        }

        //---------------------- Coverage ---------------------------------

        public bool CovAllChecked {
            // CovTextEnabled depends only on CovSelectChecked, but both setters raise it because
            // the view switches between the two options.
            get { return _model.CovAllChecked; }
            set {
                _model.CovAllChecked = value;
                OnChange("CovAllChecked");
                OnChange("CovTextEnabled");
            }
        }

        public bool CovSelectChecked {
            get { return _model.CovSelectChecked; }
            set {
                _model.CovSelectChecked = value;
                OnChange("CovSelectChecked");
                OnChange("CovTextEnabled");
            }
        }

        /// <summary>
        /// The coverage text box is enabled exactly when Select Coverages is checked.
        /// </summary>
        public bool CovTextEnabled {
            get { return CovSelectChecked; }
        }

        /// <summary>
        /// Read-only in effect: the text comes from the model's selected coverages and writes from
        /// the view are discarded into _throwAway.
        /// </summary>
        [CanBeNull]
        public string CovText {
            get { return _model.CovText; }
            set { _throwAway = value; }
        }

        //---------------------- Category ---------------------------------

        public bool CatAllChecked {
            // Mirrors the coverage options; the category text box follows CatSelectChecked.
            get { return _model.CatAllChecked; }
            set {
                _model.CatAllChecked = value;
                OnChange("CatAllChecked");
                OnChange("CatTextEnabled");
            }
        }

        public bool CatSelectChecked {
            get { return _model.CatSelectChecked; }
            set {
                _model.CatSelectChecked = value;
                OnChange("CatSelectChecked");
                OnChange("CatTextEnabled");
            }
        }

        public bool CatTextEnabled {
            get { return CatSelectChecked; }
        }

        /// <summary>
        /// Same as CovText: the displayed value comes from the model and writes are ignored.
        /// </summary>
        [CanBeNull]
        public string CatText {
            get { return _model.CatText; }
            set { _throwAway = value; }
        }

        //--------------------- Tags ---------------------------------------
        public bool TagFilterPaneEnabled {
            // Tag filtering is offered only when the estimate has at least one tag.
            get { return _availableTags != null && _availableTags.Count > 0; }
        }

        /// <summary>
        /// Set once in the constructor; Send reads its filters directly, while View copies only the
        /// named ones.
        /// </summary>
        [NotNull]
        public TagFilterEditorPanePresenter TagFilterPanePresenter { get; private set; }

        //------------ Note Pad -------------------------
        [NotNull]
        public RtfEditorPresenter GetRtfEditorPresenter() {
            // A new note editor presenter is built on each call, sharing the model's state.
            return new RtfEditorPresenter(new RtfEditorModel(_model.State));
        }

        [NotNull]
        public string Note {
            // Null is stored and returned as an empty string, so Note is never null when written
            // into referral notes.
            get { return _model.Note ?? ""; }
            set {
                _model.Note = value ?? "";
                OnChange("Note");
            }
        }

        //------------- Send ------------------------------
        public bool SendEnabled {
            // Private setter: only EnableDependentControls enables Send.
            get { return _model.SendEnabled; }

            private set {
                _model.SendEnabled = value;
                OnChange("SendEnabled");
            }
        }

        #endregion Properties

        #region Methods
        /// <summary>Check for enabling or disabling based on the referral package rules</summary>
        private void EnableDependentControls() {
            // Rules: a checked program with a selected item enables Send and takes Return
            // Completed from that program; a checked address with text also enables Send. If
            // either address is a roof-measurement address, Return Completed is forced on and
            // locked.
            bool returnCompletedEnabled = true, returnCompletedChecked = ReturnCompletedChecked;
            bool sendEnabled = false;

            // Example: program checked, its address found in the roof-measurement list, address
            // box unchecked, so Send is on and Return Completed is checked and disabled.
            if (ReferralProgramChecked == true) {
                ReferralDoc refDoc = ReferralProgramSelectedItem;
                if (refDoc != null) {
                    sendEnabled = true;

                    // A program whose address is not a roof-measurement address supplies its own
                    // Return setting instead.
                    string xnetAddress = refDoc.XnetAddress;
                    if (IsRoofMeasurementXnetAddress(xnetAddress)) {
                        // if the '.Net address' in the job profile is used 
                        // then the 'return completed' must be checked and disabled

                        returnCompletedEnabled = false;
                        returnCompletedChecked = true;
                    }
                    else
                        returnCompletedChecked = refDoc.Return;
                }
            }

            // The address can only add to Send, never remove it; with only the address box checked
            // and empty text, Send stays off.
            if (XactNetAddressChecked == true) {
                sendEnabled |= !string.IsNullOrEmpty(XactNetAddressUnmaskedText);

                // Checked after the program, so a roof-measurement address typed here forces
                // Return Completed on even if the program's own setting was off.
                if (IsRoofMeasurementXnetAddress(XactNetAddressUnmaskedText)) {
                    // if the 'Send to .Net address' is the same as the roof measurement .Net address
                    // then the 'return completed' must be checked and disabled

                    returnCompletedEnabled = false;
                    returnCompletedChecked = true;
                }
            }

            // Return Completed starts from its current value, so with nothing checked it keeps
            // what the user last chose while being re-enabled.
            ReturnCompletedEnabled = returnCompletedEnabled;
            ReturnCompletedChecked = returnCompletedChecked;

            SendEnabled = sendEnabled;
        }

        /// <summary>Check to see if the given '.Net address' is a roof measurement '.Net address' or not.</summary>
        private bool IsRoofMeasurementXnetAddress([CanBeNull] string xnetAddress) {
            // Null or empty addresses, or a roof-measurement list that has not loaded yet, count
            // as not roof-measurement.
            if (!string.IsNullOrEmpty(xnetAddress)) {
                var items = _model.RoofMeasXNAddrs;
                if (items != null) {
                    // trim the given '.Net address'
                    string xnetAddressTrim = xnetAddress.Trim();

                    // Comparison trims the given address and ignores case against each item's
                    // Desc, so " abc " matches an item whose Desc is "ABC".
                    return items.Any(item => string.Compare(item.Desc, xnetAddressTrim, StringComparison.InvariantCultureIgnoreCase) == 0);
                }
            }

            return false;
        }

        /// <summary>Set the KeyList of categories,
        /// Converts from SmartListRow List to KeyList</summary>
        /// <param name="rows">SmartListRows List</param>
        private void SetCategories([NotNull] List<Core.Data.SmartListRow> rows) {
            // Replaces the selected categories from the rows picked in the category list and
            // refreshes CatText.
            _model.SetCategories(rows);
            OnChange("CatText");
        }

        /// <summary>Set the KeyList of categories,
        /// Gets the List from the master list</summary>
        private void SetCategories() {
            // Used after a program change, once the selected categories were rebuilt from the
            // program.
            _model.SetCategories();
            OnChange("CatText");
        }

        /// <summary>
        /// Lets the view refresh the category text without changing the selection.
        /// </summary>
        public void UpdateCatText() {
            OnChange("CatText");
        }

        /// <summary>Set the KeyList of coverages,
        /// Converts from SmartListRow List to KeyList</summary>
        /// <param name="rows">SmartListRows List</param>
        private void SetCoverages([NotNull] List<Core.Data.SmartListRow> rows) {
            // Replaces the selected coverages from the rows picked in the coverage list and
            // refreshes CovText.
            _model.SetCoverages(rows);
            OnChange("CovText");
        }

        /// <summary>Set the KeyList of coverages,
        /// Gets the List from the master list</summary>
        private void SetCoverages() {
            // Used after a program change, once the selected coverages were rebuilt from the
            // program.
            _model.SetCoverages();
            OnChange("CovText");
        }

        /// <summary>
        /// Lets the view refresh the coverage text without changing the selection.
        /// </summary>
        public void UpdateCovText() {
            OnChange("CovText");
        }


        /// <summary>Find the selected 'XactNet Address'</summary>
        [NotNull]
        private string GetTargetAddress() {
            // With the program box checked, the program's address is used even when an address was
            // also typed; otherwise the typed address is used. Both are trimmed and uppercased, so
            // " ab12 " becomes "AB12".
            string targetAddress = string.Empty;
            if (ReferralProgramChecked == true) {
                ReferralDoc refDoc = ReferralProgramSelectedItem;
                // A checked program with no selection yields an empty target address.
                if (refDoc != null) {
                    targetAddress = refDoc.XnetAddress.Trim().ToUpper();
                }
            }
            else {
                targetAddress = XactNetAddressUnmaskedText.Trim().ToUpper();
            }

            return targetAddress;
        }

        #endregion Methods
    }
}
