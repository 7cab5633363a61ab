/*
 * Runs a preferences dialog. The model raises ChangePage with a page name, and the presenter
 * builds that page's model and presenter and passes the presenter out through the matching
 * Show...Page event. Each page model gets a shallow copy of its change-flag set from the shared
 * PreferenceChanges object on _model. When the page is left, before a save, or through
 * LeaveAndSaveAsync, the active page's ChangeFlags value is read by reflection and ORed back into
 * that shared object, so flags build up across page visits. The _activePageModel field ties these
 * steps together and is cleared once the flags have been merged for a save. Model events are
 * hooked in the constructor and unhooked in CleanUpPresenter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using static Core.Sys.Settings;
using Sketch.Interface;
using Sketch.MP.Settings.Model;
using Sketch.MP.Settings.Presenter;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Proj.Model.Preferences.Sketch;
using Ixrerio.MP.Proj.Model.Preferences.System;
using Ixrerio.MP.Proj.Presenter.Preferences.Sketch;
using Ixrerio.MP.Proj.Presenter.Preferences.System;
using Res = Ixrerio.Data.Res.RS;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Proj.Presenter.Preferences
{
    /// <summary>
    /// Generic over the dialog model so a derived PreferenceDialogModel can be used. Nearly every
    /// data property below just reads through to _model, which holds the documents, lookup lists,
    /// page-name strings and the shared PreferenceChanges.
    /// </summary>
    public class PreferenceDialogPresenter<M> : Presenter<M> where M : PreferenceDialogModel
    {
        #region Events

        /// <summary>
        /// Each event carries a newly built page presenter. ChangePage or ChangePagbrimeRel raises
        /// at most one of these per recognised page name and leaves showing the page to the
        /// subscriber.
        /// </summary>
        public event Action<SystemGeneralPresenter> ShowSystemGeneralPage;
        public event Action<SystemConfigurationDefaultsPresenter> ShowSystemConfigDefaultsPage;
        public event Action<SystemSecuritySetupPresenter> ShowSystemSecuritySetupPage;

        public event Action<LossDefaultsPresenter> ShowLossDefaultsPage;
        public event Action<ProjectDefaultsPresenter> ShowProjectDefaultsPage;
        public event Action<DepreciationOptionListPresenter> ShowDepreciationSettingsPage;
        public event Action<FeesContainerPresenter> ShowAdditionalChargeSettingsPage;
        public event Action<StatementsPresenter> ShowStatementDefaultsPage;

        public event Action<SketchSystemPresenter> ShowSketchSystemDefaultsPage;
        public event Action<SketchDocumentDefaultsPresenter> ShowSketchDocumentDefaultsPage;
        public event Action<SketchViewPresenter> ShowSketchViewDefaultsPage;
        public event Action<SketchConstructionPresenter> ShowSketchConstructionDefaultsPage;
        public event Action<SketchDoorAndWindowDefaultsPresenter> ShowSketchDoorAndWindowDefaultsPage;
        public event Action<SketchCustomStaircaseDefaultsPresenter> ShowSketchStaircaseDefaultsPage;
        public event Action<SketchFlooringPropertiesPresenter> ShowSketchFlooringDefaultsPage;

        public event Action<ReportsPresenter> ShowReportsDefaultsPage;

        public event Action<SystemProfileInspectionRulesPresenter> ShowSystemInspectionSettingsPage;
        public event Action<SystemUsersPresenter> ShowSystemUsersPage;
        public event Action<SystemUserRolesPresenter> ShowSystemUserRolesPage;
        public event Action<SystemSecurityGroupsPresenter> ShowSystemSecurityGroupsPage;

        public event Action<XactContentsUserOptionsPresenter> ShowXactContentsUserOptionsPage;
        #endregion

        #region Fields/Props

        /// <summary>
        /// Model of the page now on screen. It is null before the first page is built, after
        /// PreSave and after a save completes. BeforeLeavePage, UpdateChangeFlags and CleanUp read
        /// it, and the page-building branches overwrite it.
        /// </summary>
        protected IModel _activePageModel;

        /// <summary>
        /// Role list from the latest GetRoleSelectionItems callback. DoShowSecurityGroupsPage and
        /// DoShowSystemSecurityPage read it, so it must be stored before either runs.
        /// </summary>
        private ObservableCollection<RolesSelectionItem> _securityRoles;

        public bool IsBusy
        {
            // Recomputed on every read from the model's busy reasons. For example, one pending
            // reason gives Count 1 and IsBusy true, and an empty list gives false. DoChangeBusy
            // raises the change notification for it.
            get { return _model.GetCurrentBusyReasons().Count > 0; }
        }

        public ObservableCollection<Tag> AllTags
        {
            get { return _model.AllTags; }
        }

        public ObservableCollection<string> Coverages
        {
            get { return _model.Coverages; }
        }

        public bool IsSystem
        {
            get { return _model.IsSystem; }
        }

        public ObservableCollection<TypeOfLossInfo> Losses
        {
            get { return _model.Losses; }
        }

        public Dictionary<string, ObservableCollection<CauseOfLoss>> Causes
        {
            get { return _model.Causes; }
        }

        public ObservableCollection<SetupShellPage> Pages
        {
            get { return _model.Pages; }
        }

        public bool PagesReadOnly
        {
            get { return _model.PagesReadOnly; }
        }

        public string PreferenceHeader
        {
            get
            {
                return Res.PREFERENCES;
            }
        }

        /// <summary>
        /// Built once in the constructor over the same _model. It supplies the reset-button hook,
        /// the CurrentPageChanged callback and PreferenceApplicationSettingPresenter, which the
        /// configuration page uses.
        /// </summary>
        public SetupShellPresenter<SetupShellModel> SetupShellPresenter { get; private set; }

        public ObservableCollection<ReportLanguageRecord> LanguageList
        {
            get { return _model.LanguageList; }
        }

        public IXm8State Xm8State
        {
            get { return _model.Xm8State; }
        }

        /// <summary>
        /// Stored on the model rather than here, so the model and this presenter share the same
        /// callback once the view assigns it.
        /// </summary>
        public Action<string> ShowWarningAction
        {
            get { return _model.ShowWarningAction; }
            set { _model.ShowWarningAction = value; }
        }

        /// <summary>
        /// Must be assigned before the user-reset button is used, because OnUserReset invokes this
        /// delegate directly with no null check.
        /// </summary>
        public Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowPromptAction
        {
            get { return _model.ShowPromptAction; }
            set { _model.ShowPromptAction = value; }
        }

        /// <summary>
        /// User settings set from the model. It is passed to the project defaults page and the
        /// sketch construction page.
        /// </summary>
        public SettingsUserSet SelectedUser
        {
            get { return _model.SelectedUserSet; }
        }
        #endregion

        #region Properties from the model

        #region Document properties

        /// <summary>
        /// Documents the page models are built over. They are protected internal, so derived
        /// presenters and the same assembly can reach them without making them public.
        /// </summary>
        protected internal SecurityMasterDoc MasterDoc
        {
            get { return _model.MasterDoc; }
        }

        protected internal ProjDefaultsDoc ProfileProjDefaultsDoc
        {
            get { return _model.ProfileProjDefaultsDoc; }
        }

        protected internal ProjDefaultsDoc UserProjDefaultsDoc
        {
            get { return _model.UserProjDefaultsDoc; }
        }

        protected internal Ixrerio.Data.ProjDoc.PermitsFeesDoc PermitsDoc
        {
            get { return _model.PermitsDoc; }
        }

        protected internal SystemSettingsDoc SystemSettings
        {
            get { return _model.SystemSettings; }
        }

        protected internal InspectionSettingsDoc InspectionSettings
        {
            get
            {
                return _model.InspectionSettings;
            }
        }

        /// <summary>
        /// ChangePagbrimeRel casts this to UserPreferences for every sketch page except
        /// construction. Any other IUserPreferences implementation would make those casts throw
        /// InvalidCastException.
        /// </summary>
        protected internal IUserPreferences SketchPreferences
        {
            get { return _model.SketchPreferences; }
        }
        #endregion

        #region Page names

        /// <summary>
        /// Page-name strings held by the model. ChangePage and ChangePagbrimeRel compare the
        /// incoming name against these with string equality to pick the branch, so a name that
        /// matches none of them builds no page.
        /// </summary>
        public string RcConfiguration
        {
            get { return _model.RcConfiguration; }
        }

        public  string RcGeneral
        {
            get { return _model.RcGeneral; }
        }

        public  string RcLossDefaults
        {
            get { return _model.RcLossDefaults; }
        }

        public  string RcOpeningClosingStatement
        {
            get { return _model.RcOpeningClosingStatement; }
        }

        public  string RcPermitFeesDefaults
        {
            get { return _model.RcPermitFeesDefaults; }
        }

        public  string RcProjectDefaults
        {
            get { return _model.RcProjectDefaults; }
        }

        public  string RcDepreciationDefaults
        {
            get { return _model.RcDepreciationDefaults; }
        }

        public  string RcProjectPath
        {
            get { return _model.RcProjectPath; }
        }

        public  string RcReports
        {
            get { return _model.RcReports; }
        }

        public  string RcSecuritySetup
        {
            get { return _model.RcSecuritySetup; }
        }

        public  string RcSketchConst
        {
            get { return _model.RcSketchConst; }
        }

        public  string RcSketchFlooringProperties
        {
            get { return _model.RcSketchFlooringProperties; }
        }

        public  string RcSketchGeneralDocument
        {
            get { return _model.RcSketchGeneralDocument; }
        }

        public  string RcSketchGeneralPath
        {
            get { return _model.RcSketchGeneralPath; }
        }

        public  string RcSketchGeneralSystem
        {
            get { return _model.RcSketchGeneralSystem; }
        }

        public  string RcSketchGeneralView
        {
            get { return _model.RcSketchGeneralView; }
        }

        public  string RcSketchPath
        {
            get { return _model.RcSketchPath; }
        }

        public  string RcSketchPlacementStairDefaults
        {
            get { return _model.RcSketchPlacementStairDefaults; }
        }

        public  string RcSketchPlacementWindowDoorDefaults
        {
            get { return _model.RcSketchPlacementWindowDoorDefaults; }
        }

        public  string RcSketchPlacePath
        {
            get { return _model.RcSketchPlacePath; }
        }

        public  string RcSystemPath
        {
            get { return _model.RcSystemPath; }
        }

        public  string RcXactContentsSystem
        {
            get { return _model.RcXactContentsSystem; }
        }

        public  string RcXactContentsUser
        {
            get { return _model.RcXactContentsUser; }
        }

        public  string RcRemoteServer
        {
            get { return _model.RcRemoteServer; }
        }

        public  string RcCashSettlementDefaults
        {
            get { return _model.RcCashSettlementDefaults; }
        }

        public  string RcThirdPartySettings
        {
            get { return _model.RcThirdPartySettings; }
        }

        public string RcAutomaticUploads
        {
            get { return _model.RcAutomaticUploads; }
        }

        public string RcValuationAgricultural
        {
            get { return _model.RcValuationAgricultural; }
        }

        public string RcValuationCommercial
        {
            get { return _model.RcValuationCommercial; }
        }

        public string RcValuationCondoBWI
        {
            get { return _model.RcValuationCondoBWI; }
        }

        public string RcValuationManufactured
        {
            get { return _model.RcValuationManufactured; }
        }

        public string RcValuationResidential
        {
            get { return _model.RcValuationResidential; }
        }

        public string RcInspectionSettings
        {
            get { return _model.RcInspectionSettings; }
        }

        #endregion

        #endregion

        /// <summary>
        /// Wires the presenter to the model's lifecycle events. Every subscription here is undone
        /// in CleanUpPresenter, so the two must be kept in step when adding a handler.
        /// </summary>
        public PreferenceDialogPresenter(M model) : base(model)
        {
            SetupShellPresenter = new SetupShellPresenter<SetupShellModel>(_model);

            _model.InitialDataReady += ModelFullyInitialized;
            _model.ChangePage += DoPageChange;
            _model.PreSave += PreSaveHandler;
            _model.SaveCompleteHandler += SaveCompleteHandler;
            _model.ChangeBusy += DoChangeBusy;
            // The shell's reset button is routed to OnUserReset, which prompts before clearing
            // anything.
            SetupShellPresenter.OnUserResetButtonClick = OnUserReset;
        }

        /// <summary>
        /// Passes null to ResetData to start a full reload of the model's data. When it is ready
        /// the model raises InitialDataReady, which is handled in ModelFullyInitialized.
        /// </summary>
        public void OnLoad()
        {
            _model.ResetData(null);
        }

        /// <summary>
        /// Mirror of the constructor. It removes each model handler and the reset hook, so the
        /// model no longer calls into this presenter. It does not touch the Show...Page events;
        /// CleanUp clears most of those.
        /// </summary>
        public void CleanUpPresenter()
        {
            _model.ChangePage -= DoPageChange;
            _model.InitialDataReady -= ModelFullyInitialized;
            _model.PreSave -= PreSaveHandler;
            _model.SaveCompleteHandler -= SaveCompleteHandler;
            _model.ChangeBusy -= DoChangeBusy;
            SetupShellPresenter.OnUserResetButtonClick = null;
        }

        /// <summary>
        /// Raised by the model once its initial data is loaded. It forwards readiness to the
        /// application-settings presenter inside the shell.
        /// </summary>
        private void ModelFullyInitialized()
        {
            SetupShellPresenter.PreferenceApplicationSettingPresenter.NotifyModelReady();
        }

        /// <summary>
        /// The busy-reason list is ignored. IsBusy re-reads the model's own list when the binding
        /// asks for it after this notification.
        /// </summary>
        private void DoChangeBusy([CanBeNull] List<string> busyReasons)
        {
            OnChange("IsBusy");
        }

        private void OnUserReset()
        {
            // The prompt text is built from the current user's code, and the answer is delivered
            // to OnUserResetPromptClosed.
            ShowPromptAction(Res.USER_RESET(((ICoreState)_model.Xm8State).UserCode), OnUserResetPromptClosed);
        }

        /// <summary>
        /// Only a Yes answer does anything. Any other result leaves preferences and the current
        /// page as they were.
        /// </summary>
        private void OnUserResetPromptClosed(Result result, MessageBoxModel messageBoxModel)
        {
            if (result == Result.Yes)
            {
                // Order matters: the stored user preferences are cleared first, then the model
                // reloads with ResetData, and only then is the shell told to redisplay the model's
                // current page so it shows the reloaded values.
                Xm8State.ClearUserPreferences();
                _model.ResetData(null);
                // CurrentPageChanged is an optional delegate on the shell, so it is only invoked
                // when something has assigned it.
                if (SetupShellPresenter.CurrentPageChanged != null)
                {
                    SetupShellPresenter.CurrentPageChanged(_model.CurrentPage);
                }
            }
        }

        /// <summary>
        /// Protected raise helpers for the system pages. ChangePage and the security helpers call
        /// these instead of the events directly, and derived presenters can use them too.
        /// </summary>
        protected void OnShowSystemGeneralPage(SystemGeneralPresenter presenter)
        {
            ShowSystemGeneralPage.RunAction(presenter);
        }

        protected void OnShowSystemUsersPage(SystemUsersPresenter presenter)
        {
            ShowSystemUsersPage.RunAction(presenter);
        }

        protected void OnShowSystemUserRolesPage(SystemUserRolesPresenter presenter)
        {
            ShowSystemUserRolesPage.RunAction(presenter);
        }

        protected void OnShowSystemSecurityGroupsPage(SystemSecurityGroupsPresenter presenter)
        {
            ShowSystemSecurityGroupsPage.RunAction(presenter);
        }

        protected void OnShowSystemConfigurationPage(SystemConfigurationDefaultsPresenter presenter)
        {
            ShowSystemConfigDefaultsPage.RunAction(presenter);
        }

        protected void OnShowSystemSecurityPage(SystemSecuritySetupPresenter presenter)
        {
            ShowSystemSecuritySetupPage.RunAction(presenter);
        }

        /// <summary>
        /// Called before another page is shown, before saving and from LeaveAndSaveAsync. At most
        /// one of the three type tests matches: the project defaults model updates its pane
        /// information, or either XactContents options model receives PageChange with the current
        /// state.
        /// </summary>
        protected void BeforeLeavePage()
        {
            var projPage = _activePageModel as ProjectDefaultsModel;
            if (projPage != null)
            {
                projPage.UpdatePaneModelInformation();
            }
            else
            {
                var xc = _activePageModel as XactContentsSystemOptionsModel;
                if (xc != null)
                {
                    xc.PageChange(Xm8State);
                }
                else
                {
                    var xcusr = _activePageModel as XactContentsUserOptionsModel;
                    if (xcusr != null)
                    {
                        xcusr.PageChange(Xm8State);
                    }
                }
            }
            // Runs whatever the active page type was, so every page that exposes ChangeFlags has
            // its flags merged when it is left.
            UpdateChangeFlags();
        }

        /// <summary>
        /// Merges the active page's ChangeFlags into the matching member of the shared
        /// PreferenceChanges. With no active page, or a page type without the property, nothing is
        /// merged.
        /// </summary>
        private void UpdateChangeFlags()
        {
            if (_activePageModel == null)
            {
                return;
            }
            var activePageType = _activePageModel.GetType();
            // Looked up by name on the runtime type, so any page model with a public ChangeFlags
            // property takes part without a common interface. Renaming that property on a page
            // model silently stops its flags from merging.
            PropertyInfo changeFlagInfo = activePageType.GetProperty("ChangeFlags");
            if (null == changeFlagInfo)
            {
                return;
            }

            PreferenceChanges prefModifications = _model.PreferenceModifications;
            // Read through reflection as object; the type tests below then decide which
            // accumulated set it is ORed into.
            object changeFlags = changeFlagInfo.GetValue(_activePageModel, null);
            // The first matching type wins. For example, leaving the loss defaults page yields
            // LossDefaultsChangeFlags, whose bits are ORed into
            // prefModifications.LossDefaultsChanges. Bits already set there stay set, because only
            // OR is applied.
            if (changeFlags is PreferenceChanges.AdditionalChargesChangeFlags)
            {
                prefModifications.AdditionalChargesChanges.LogicalOr((PreferenceChanges.AdditionalChargesChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.CashSettlementsChangeFlags)
            {
                prefModifications.CashSettlementsChanges.LogicalOr((PreferenceChanges.CashSettlementsChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.DepreciationChangeFlags)
            {
                prefModifications.DepreciationChanges.LogicalOr((PreferenceChanges.DepreciationChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.InspectionRuleSettingsChangeFlags)
            {
                prefModifications.InspectionRuleSettingsChanges.LogicalOr((PreferenceChanges.InspectionRuleSettingsChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.LossDefaultsChangeFlags)
            {
                prefModifications.LossDefaultsChanges.LogicalOr((PreferenceChanges.LossDefaultsChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.ProjectDefaultsChangeFlags)
            {
                prefModifications.ProjectDefaultsChanges.LogicalOr((PreferenceChanges.ProjectDefaultsChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.RemoteServerChangeFlags)
            {
                prefModifications.RemoteServerChanges.LogicalOr((PreferenceChanges.RemoteServerChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.ReportPreferencesChangeFlags)
            {
                prefModifications.ReportPreferencesChanges.LogicalOr((PreferenceChanges.ReportPreferencesChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.StatementPrefChangeFlags)
            {
                prefModifications.StatementPrefChanges.LogicalOr((PreferenceChanges.StatementPrefChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.SystemConfigDefaultsChangeFlags)
            {
                prefModifications.SystemConfigDefaultsChanges.LogicalOr((PreferenceChanges.SystemConfigDefaultsChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.SystemGeneralSettingsChangeFlags)
            {
                prefModifications.SystemGeneralSettingsChanges.LogicalOr((PreferenceChanges.SystemGeneralSettingsChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.SystemGeneralOnlineSettingsChangeFlags)
            {
                prefModifications.SystemGeneralOnlineSettingsChanges.LogicalOr((PreferenceChanges.SystemGeneralOnlineSettingsChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.SystemSecurityChangeFlags)
            {
                prefModifications.SystemSecurityChanges.LogicalOr((PreferenceChanges.SystemSecurityChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.ThirdPartyDefaultChangeFlags)
            {
                prefModifications.ThirdPartyChanges.LogicalOr((PreferenceChanges.ThirdPartyDefaultChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.WasteResequenceSettingsChangeFlags)
            {
                prefModifications.WasteResequenceSettingsChanges.LogicalOr((PreferenceChanges.WasteResequenceSettingsChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.XactContentPrefChangeFlags)
            {
                prefModifications.XactContentPrefChanges.LogicalOr((PreferenceChanges.XactContentPrefChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.XactContentSearchPrefChangeFlags)
            {
                prefModifications.XactContentSearchPrefChanges.LogicalOr((PreferenceChanges.XactContentSearchPrefChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.AltaBexOptionsChangeFlags)
            {
                prefModifications.AltaBexOptionsChanges.LogicalOr((PreferenceChanges.AltaBexOptionsChangeFlags)changeFlags);
            }
            else if (!UpdatbrimeRelChangeFlags(changeFlags, prefModifications))
            {
                UpdateValuationChangeFlags(changeFlags, prefModifications);
            }
        }

        /// <summary>
        /// Returns whether changeFlags matched one of the valuation flag types and merges it into
        /// that set. The agricultural test stands on its own, and the commercial, condo,
        /// manufactured and residential tests form a separate else-if chain.
        /// </summary>
        private static bool UpdateValuationChangeFlags(object changeFlags, PreferenceChanges prefModifications)
        {
            var found = false;
            if (changeFlags is PreferenceChanges.AgriculturalValuationChangeFlags)
            {
                found = true;
                prefModifications.AgriculturalValuationChanges.LogicalOr((PreferenceChanges.AgriculturalValuationChangeFlags)changeFlags);
            }
            if (changeFlags is PreferenceChanges.CommercialValuationChangeFlags)
            {
                found = true;
                prefModifications.CommercialValuationChanges.LogicalOr((PreferenceChanges.CommercialValuationChangeFlags)changeFlags);
            }else if (changeFlags is PreferenceChanges.CondoValuationChangeFlags)
            {
                found = true;
                prefModifications.CondoValuationChanges.LogicalOr((PreferenceChanges.CondoValuationChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.ManufacturedHomeValuationChangeFlags)
            {
                found = true;
                prefModifications.ManufacturedHomeValuationChanges.LogicalOr((PreferenceChanges.ManufacturedHomeValuationChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.ResidentialValuationChangeFlags)
            {
                found = true;
                prefModifications.ResidentialValuationChanges.LogicalOr((PreferenceChanges.ResidentialValuationChangeFlags)changeFlags);
            }
            return found;
        }

        /// <summary>
        /// Returns true after ORing changeFlags into the matching sketch flag set. It returns false
        /// when the value is none of these six types, which tells UpdateChangeFlags to try the
        /// valuation sets.
        /// </summary>
        private static bool UpdatbrimeRelChangeFlags(object changeFlags, PreferenceChanges prefModifications)
        {
            var found = false;
            if (changeFlags is PreferenceChanges.SketchCustomStaircaseDefaultsChangeFlags)
            {
                found = true;
                prefModifications.SketchCustomStaircaseDefaultsChanges.LogicalOr((PreferenceChanges.SketchCustomStaircaseDefaultsChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.SketchFlooringDefaultsChangeFlags)
            {
                found = true;
                prefModifications.SketchFlooringDefaultsChanges.LogicalOr((PreferenceChanges.SketchFlooringDefaultsChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.SketchGeneralDocumentChangeFlags)
            {
                found = true;
                prefModifications.SketchGeneralDocumentChanges.LogicalOr((PreferenceChanges.SketchGeneralDocumentChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.SketchGeneralSystemChangeFlags)
            {
                found = true;
                prefModifications.SketchGeneralSystemChanges.LogicalOr((PreferenceChanges.SketchGeneralSystemChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.SketchGeneralViewChangeFlags)
            {
                found = true;
                prefModifications.SketchGeneralViewChanges.LogicalOr((PreferenceChanges.SketchGeneralViewChangeFlags)changeFlags);
            }
            else if (changeFlags is PreferenceChanges.SketchPlaceDoorWindowDefaultsChangeFlags)
            {
                found = true;
                prefModifications.SketchPlaceDoorWindowDefaultsChanges.LogicalOr((PreferenceChanges.SketchPlaceDoorWindowDefaultsChangeFlags)changeFlags);
            }

            return found;
        }

        /// <summary>
        /// Shows the project defaults page again through ChangePage rather than DoPageChange. So
        /// BeforeLeavePage is not run, and the current page's flags are not merged first.
        /// </summary>
        public void RefreshPage()
        {
            ChangePage(RcProjectDefaults);
        }

        /// <summary>
        /// The model's ChangePage event lands here. The current page's flags are merged before the
        /// next page is built, so the new page's copied flags include them.
        /// </summary>
        protected void DoPageChange(string pageName)
        {
            BeforeLeavePage();
            ChangePage(pageName);
        }

        /// <summary>
        /// Builds the page named by pageName and records its model in _activePageModel. Names not
        /// handled here are passed to ChangePagbrimeRel.
        /// </summary>
        protected void ChangePage(string pageName)
        {
            // The read-only state, app state and shared change object are captured once. The
            // asynchronous branches below use these captured values when their callbacks run
            // later.
            var defaultsReadOnly = PagesReadOnly;
            var iState = Xm8State;
            PreferenceChanges prefModifications = _model.PreferenceModifications;
            // The general page builds nothing here and returns early, so _activePageModel keeps
            // pointing at the previous page's model.
            if (pageName == RcGeneral)
            {
                return;
            }
            
            if (pageName == _model.RcUsers)
            {
                // Built with a literal false and no EnableInputControls setting, unlike most
                // pages, so PagesReadOnly does not reach this page through this presenter.
                var usersModel = new SystemUsersModel(iState, false);
                var usersPresenter = new SystemUsersPresenter(usersModel);
                OnShowSystemUsersPage(usersPresenter);
                _activePageModel = usersModel;
            }
            else if(pageName == _model.RcUserRoles)
            {
                var systemUserRolesModel = new SystemUserRolesModel(iState, false);
                var systemUserRolesPresenter = new SystemUserRolesPresenter(systemUserRolesModel);
                OnShowSystemUserRolesPage(systemUserRolesPresenter);
                _activePageModel = systemUserRolesModel;
            }
            else if(pageName ==_model.RcSecurityGroups)
            {
                // Asynchronous: roles are loaded first and the groups page is built in the
                // callback. Until then _activePageModel still refers to the page that was left.
                GetRoleSelectionItems(roles=>
                {
                    _securityRoles = roles;
                    DoShowSecurityGroupsPage(iState, defaultsReadOnly);
                });
            }
            else if(pageName == RcConfiguration)
            {
                // Profile records and the selected profile come from the application-settings
                // presenter inside the shell, not from this presenter's model.
                var parentPresenter = SetupShellPresenter.PreferenceApplicationSettingPresenter;
                var configurationModel = new SystemConfigurationDefaultsModel(
                    false,
                    parentPresenter.ProfileRecords,
                    parentPresenter.SelectedProfileRecord,
                    iState,
                    prefModifications.SystemConfigDefaultsChanges.ShallowCopy());

                var configurationPresenter = new SystemConfigurationDefaultsPresenter(configurationModel)
                {
                    EnableInputControls = !defaultsReadOnly
                };
                OnShowSystemConfigurationPage(configurationPresenter);
                _activePageModel = configurationModel;
            }
            else if(pageName == RcSecuritySetup)
            {
                GetRoleSelectionItems(selectionItems=>
                {
                    _securityRoles = selectionItems;
                    DoShowSystemSecurityPage(defaultsReadOnly, prefModifications, iState);
                });
            }
            else if(pageName == RcInspectionSettings)
            {
                // Reads PagesReadOnly and Xm8State again instead of the captured locals. They hold
                // the same values at this point, since nothing runs in between.
                var inspectRulesModel = new SystemProfileInspectionRulesModel(
                    PagesReadOnly,
                    Xm8State,
                    InspectionSettings,
                    prefModifications.InspectionRuleSettingsChanges.ShallowCopy());
                var inspectRulesPresenter = new SystemProfileInspectionRulesPresenter(inspectRulesModel)
                {
                    EnableInputControls = !defaultsReadOnly
                };
                ShowSystemInspectionSettingsPage.RunAction(inspectRulesPresenter);
                _activePageModel = inspectRulesModel;
            }
            else if (pageName == RcLossDefaults)
            {
                // IsSystem chooses the document: the profile defaults document for a system
                // session, otherwise the user's own defaults document. The project defaults and
                // statements pages make the same choice.
                var lossDefaultsModel = new LossDefaultsModel(
                    IsSystem ? ProfileProjDefaultsDoc : UserProjDefaultsDoc,
                    Losses,
                    Causes,
                    iState,
                    prefModifications.LossDefaultsChanges.ShallowCopy());
                var lossDefaultsPresenter = new LossDefaultsPresenter(lossDefaultsModel)
                {
                    EnableInputControls = !defaultsReadOnly
                };
                ShowLossDefaultsPage.RunAction(lossDefaultsPresenter);
                _activePageModel = lossDefaultsModel;
            }
            else if (pageName == RcProjectDefaults)
            {
                var projectDefaultsModel = new ProjectDefaultsModel(
                    false,
                    IsSystem,
                    IsSystem ? ProfileProjDefaultsDoc : UserProjDefaultsDoc,
                    AllTags, iState,
                    prefModifications.ProjectDefaultsChanges.ShallowCopy(),
                    SelectedUser);
                var projectDefaultsPresenter = new ProjectDefaultsPresenter(projectDefaultsModel)
                {
                    EnableInputControls = !defaultsReadOnly
                };
                ShowProjectDefaultsPage.RunAction(projectDefaultsPresenter);
                _activePageModel = projectDefaultsModel;
            }
            else if (pageName == RcPermitFeesDefaults)
            {
                var state = iState;
                // The coverage list is created asynchronously. The fees page, its flags and
                // _activePageModel are only set inside the callback, using the captured state and
                // read-only flag.
                FeesContainerModel.CreateCoverageListAsync(state, covsFromSettings =>
                {
                    var feesModel = new FeesContainerModel(defaultsReadOnly, state, PermitsDoc, true, covsFromSettings);
                    var feesPresenter = new FeesContainerPresenter(feesModel)
                    {
                        EnableInputControls = !defaultsReadOnly
                    };
                    // Here the flags copy is assigned through the ChangeFlags property after
                    // construction rather than passed to the constructor, but UpdateChangeFlags
                    // later reads it the same way.
                    feesModel.ChangeFlags = prefModifications.AdditionalChargesChanges.ShallowCopy();
                    ShowAdditionalChargeSettingsPage.RunAction(feesPresenter);
                    _activePageModel = feesModel;
                });
            }
            else if (pageName == RcOpeningClosingStatement)
            {
                var docModel = new StatementsModel(defaultsReadOnly,
                                                           IsSystem,
                                                           IsSystem ? ProfileProjDefaultsDoc : UserProjDefaultsDoc,
                                                           iState,
                    Xm8State.ProfileCode,
                    prefModifications.StatementPrefChanges.ShallowCopy());
                var presenter = new StatementsPresenter(docModel)
                {
                    EnableInputControls = !defaultsReadOnly
                };
                ShowStatementDefaultsPage.RunAction(presenter);
                _activePageModel = docModel;
            }
            else if (pageName == RcCashSettlementDefaults)
            {
            }
            else if (pageName == RcDepreciationDefaults)
            {
                var depreciationContainer = new DepreciationOptionListModel(
                    Xm8State,
                    SystemSettings.DepreciationDefaults,
                    prefModifications.DepreciationChanges.ShallowCopy());
                var presenter = new DepreciationOptionListPresenter(depreciationContainer)
                {
                    EnableInputControls = !defaultsReadOnly
                };
                ShowDepreciationSettingsPage.RunAction(presenter);
                _activePageModel = depreciationContainer;
            }
            else if (pageName == RcReports)
            {
                // Whether Outlook is installed is checked each time the reports page is opened,
                // and the result is passed to the model.
                var outlookInstalled = Outlook.IsOutlookInstalled();
                var model = new ReportsModel(
                    defaultsReadOnly, SystemSettings,
                    outlookInstalled,
                    iState,
                    LanguageList,
                    prefModifications.ReportPreferencesChanges.ShallowCopy(),
                    prefModifications.WasteResequenceSettingsChanges);
                var presenter = new ReportsPresenter(model)
                {
                    EnableInputControls = !defaultsReadOnly
                };
                ShowReportsDefaultsPage.RunAction(presenter);
                _activePageModel = model;
            }
            else if (pageName == RcXactContentsUser)
            {
                // Gets a copy of the XactContents search flags. No EnableInputControls is set on
                // this presenter.
                var docModel = new XactContentsUserOptionsModel(Xm8State, prefModifications.XactContentSearchPrefChanges.ShallowCopy());
                var presenter = new XactContentsUserOptionsPresenter(docModel);
                ShowXactContentsUserOptionsPage.RunAction(presenter);
                _activePageModel = docModel;
            }
            else
            {
                // Any name not matched above is tried against the sketch pages. A name matched in
                // neither method leaves the view and _activePageModel unchanged.
                ChangePagbrimeRel(pageName);
            }
        }

        /// <summary>
        /// After a save the active page model is dropped, so a later BeforeLeavePage merges nothing
        /// from a page the save already covered.
        /// </summary>
        private void SaveCompleteHandler()
        {
            _activePageModel = null;
        }

        /// <summary>
        /// Called from the roles callback, so _securityRoles is already filled. The groups model
        /// receives the shared collection itself.
        /// </summary>
        private void DoShowSecurityGroupsPage(IXm8State state, bool pgReadOnly)
        {
            var docModel = new SystemSecurityGroupsModel(state, _securityRoles, pgReadOnly);
            var presenter = new SystemSecurityGroupsPresenter(docModel)
            {
                EnableInputControls = !pgReadOnly
            };
            OnShowSystemSecurityGroupsPage(presenter);
            _activePageModel = docModel;
        }

        private void DoShowSystemSecurityPage(bool pgReadOnly, PreferenceChanges prefModifications, IXm8State state)
        {
            // The setup page gets a new List built from the roles, so adding or removing entries
            // there does not change _securityRoles.
            var docModel = new SystemSecuritySetupModel(pgReadOnly,
                                                                MasterDoc,
                                                                new List<RolesSelectionItem>(_securityRoles),
                                                                prefModifications.SystemSecurityChanges.ShallowCopy(),
                                                                state);
            var presenter = new SystemSecuritySetupPresenter(docModel)
            {
                EnableInputControls = !pgReadOnly
            };
            OnShowSystemSecurityPage(presenter);
            _activePageModel = docModel;
        }

        /// <summary>
        /// Builds the sketch preference pages the same way ChangePage builds the others: a model
        /// over a copy of its flag set, a presenter whose input is disabled when pages are
        /// read-only, the matching event, then _activePageModel.
        /// </summary>
        protected void ChangePagbrimeRel(string pageName)
        {
            var defaultsReadOnly = PagesReadOnly;
            var sketchPreferences = SketchPreferences;
            var iState = Xm8State;
            // Passed to most sketch models as their last argument; taken from the core state's
            // IsGlobalVersion.
            var forGlobal = ((ICoreState)iState).IsGlobalVersion;
            PreferenceChanges prefModifications = _model.PreferenceModifications;
            if (pageName == RcSketchGeneralSystem)
            {
                // Only the sketch system page takes the read-only flag in its model, and CoreState
                // is set through an object initializer instead of the constructor.
                var sketchGeneralSystemModel = new SketchSystemModel(defaultsReadOnly,
                                                                             (UserPreferences)sketchPreferences,
                                                                             prefModifications.
                                                                                 SketchGeneralSystemChanges.
                                                                                 ShallowCopy())
                {CoreState = iState};
                var sketchGeneralSystemPresenter = new SketchSystemPresenter(sketchGeneralSystemModel)
                {
                    EnableInputControls = !defaultsReadOnly
                };
                ShowSketchSystemDefaultsPage.RunAction(sketchGeneralSystemPresenter);
                _activePageModel = sketchGeneralSystemModel;
            }
            else if (pageName == RcSketchGeneralDocument)
            {
                // The second argument is null for the document, door-and-window, staircase and
                // flooring models.
                var sketchGeneralDocModel = new SketchDocumentDefaultsModel(
                    (UserPreferences) sketchPreferences,
                    null,
                    prefModifications.SketchGeneralDocumentChanges.ShallowCopy(),
                    forGlobal);
                var sketchGeneralDocPresenter = new SketchDocumentDefaultsPresenter(sketchGeneralDocModel)
                {
                    EnableInputControls = !defaultsReadOnly
                };
                ShowSketchDocumentDefaultsPage.RunAction(sketchGeneralDocPresenter);
                _activePageModel = sketchGeneralDocModel;
            }
            else if (pageName == RcSketchGeneralView)
            {
                var sketchGeneralViewModel = new SketchViewModel(
                    (UserPreferences) sketchPreferences,
                    prefModifications.SketchGeneralViewChanges.ShallowCopy(),
                    forGlobal);
                var sketchGeneralViewPresenter = new SketchViewPresenter(sketchGeneralViewModel)
                {
                    EnableInputControls = !defaultsReadOnly
                };
                ShowSketchViewDefaultsPage.RunAction(sketchGeneralViewPresenter);
                _activePageModel = sketchGeneralViewModel;
            }
            else if (pageName == RcSketchConst)
            {
                // Always uses the profile defaults document, whatever IsSystem says, and is given
                // a copy of the project defaults flags rather than a sketch flag set.
                var docModel = new SketchConstructionModel(iState,
                                                                   defaultsReadOnly,
                                                                   ProfileProjDefaultsDoc,
                                                                   SelectedUser,
                                                                   prefModifications.ProjectDefaultsChanges.ShallowCopy
                                                                       ());
                var docPresenter = new SketchConstructionPresenter(docModel)
                {
                    EnableInputControls = !defaultsReadOnly
                };
                // The sub-model gets GetRegionContainerDoc as a loader and reads IsSystem from the
                // presenter just created, so it must be built after docPresenter.
                var slModel = new SketchConstructionSLModel(iState, GetRegionContainerDoc, docPresenter.IsSystem);
                var slPresenter = new SketchConstructionSLPresenter(slModel);

                // The sub-presenter is attached before the event is raised, so subscribers receive
                // a presenter with it already in place.
                docPresenter.SLPresenter = slPresenter;

                ShowSketchConstructionDefaultsPage.RunAction(docPresenter);
                _activePageModel = docModel;
            }
            else if (pageName == RcSketchPlacementWindowDoorDefaults)
            {
                var sketchPlacementDoorWindowModel = new SketchDoorAndWindowDefaultsModel(
                    (UserPreferences) sketchPreferences,
                    null,
                    prefModifications.SketchPlaceDoorWindowDefaultsChanges.ShallowCopy(),
                    forGlobal);
                var sketchPlacementDoorWindowPresenter =
                    new SketchDoorAndWindowDefaultsPresenter(sketchPlacementDoorWindowModel)
                        {EnableInputControls = !defaultsReadOnly};
                ShowSketchDoorAndWindowDefaultsPage.RunAction(sketchPlacementDoorWindowPresenter);
                _activePageModel = sketchPlacementDoorWindowModel;
            }
            else if (pageName == RcSketchPlacementStairDefaults)
            {
                var sketchPlacementStairModel = new SketchCustomStaircaseDefaultsModel(defaultsReadOnly,
                                                                                               (UserPreferences)
                                                                                               sketchPreferences, null,
                                                                                               prefModifications.
                                                                                                   SketchCustomStaircaseDefaultsChanges.
                                                                                                   ShallowCopy(),
                                                                                               forGlobal);
                var sketchPlacementStairPresenter = new SketchCustomStaircaseDefaultsPresenter(sketchPlacementStairModel)
                {
                    EnableInputControls = !defaultsReadOnly
                };
                ShowSketchStaircaseDefaultsPage.RunAction(sketchPlacementStairPresenter);
                _activePageModel = sketchPlacementStairModel;
            }
            else if (pageName == RcSketchFlooringProperties)
            {
                var sketchFlooringModel = new SketchFlooringPropertiesModel((UserPreferences)sketchPreferences,
                                                                                    null,
                                                                                    prefModifications.SketchFlooringDefaultsChanges.ShallowCopy(),
                                                                                    forGlobal);
                var sketchFlooringPresenter = new SketchFlooringPropertiesPresenter(sketchFlooringModel)
                {
                    EnableInputControls = !defaultsReadOnly
                };
                ShowSketchFlooringDefaultsPage.RunAction(sketchFlooringPresenter);
                _activePageModel = sketchFlooringModel;
            }
        }

        /// <summary>
        /// Loader handed to the sketch construction sub-model. It forwards to the asynchronous
        /// region settings fetch using the current state, and onComplete gets the result.
        /// </summary>
        private void GetRegionContainerDoc(bool isSystem, Action<RegionSettingsContainerDoc> onComplete)
        {
            RegionProperties.GetRegionSettingsContainerDocAsync(Xm8State, isSystem, onComplete);
        }

        /// <summary>
        /// Asks the core role table for selection items for the current application, passing a
        /// collection that holds the single string "--". OnComplete receives the resulting roles
        /// and must not be null.
        /// </summary>
        private void GetRoleSelectionItems([NotNull]Action<ObservableCollection<RolesSelectionItem>> OnComplete)
        {
            IXm8State state = Xm8State;
            ((ICoreState)state).CoreTables.Role.GetSelectionItemsAsync(
                ((ICoreState)state).Application,
                new ObservableCollection<string> { "--" },
                OnComplete);
        }

        /// <summary>
        /// Hands all twenty-one Show...Page events to TestEventList, then asks the model to
        /// refresh.
        /// </summary>
        public override void Initialized()
        {
            TestEventList(ShowSystemGeneralPage,
                ShowSystemConfigDefaultsPage,
                ShowSystemSecuritySetupPage,
                ShowSystemInspectionSettingsPage,
                ShowLossDefaultsPage,
                ShowProjectDefaultsPage,
                ShowAdditionalChargeSettingsPage,
                ShowStatementDefaultsPage,
                ShowDepreciationSettingsPage,
                ShowSketchSystemDefaultsPage,
                ShowSketchDocumentDefaultsPage,
                ShowSketchViewDefaultsPage,
                ShowSketchConstructionDefaultsPage,
                ShowSketchDoorAndWindowDefaultsPage,
                ShowSketchStaircaseDefaultsPage,
                ShowSketchFlooringDefaultsPage,
                ShowReportsDefaultsPage,
                ShowSystemUsersPage,
                ShowSystemUserRolesPage,
                ShowSystemSecurityGroupsPage,
                ShowXactContentsUserOptionsPage);

            _model.Refresh();
        }

        /// <summary>
        /// Saves with no completion callback.
        /// </summary>
        public void Save()
        {
            Save(null);
        }

        /// <summary>
        /// Merges the current page's flags first, then saves and calls onSaveComplete through
        /// SaveData.
        /// </summary>
        public void LeaveAndSaveAsync(Action onSaveComplete)
        {
            BeforeLeavePage();
            Save(onSaveComplete);
        }

        public void Save(Action onSaveComplete)
        {
            // The UI-document update is started with an empty callback, and SaveData is called
            // right after it rather than from inside that callback.
            _model.UpdateUIDocAsync(b=> { });
            _model.SaveData(onSaveComplete);
        }

        /// <summary>
        /// Handles the model's PreSave event. The shell takes focus first, then the active page's
        /// flags are merged. Clearing _activePageModel afterwards makes any later BeforeLeavePage
        /// skip the flag merge, since UpdateChangeFlags returns early on null.
        /// </summary>
        private void PreSaveHandler()
        {
            SetupShellPresenter.OnTakeFocus();
            BeforeLeavePage();
            _activePageModel = null;
        }


        /// <summary>
        /// Drops the listed event handlers and releases the active page. Only a
        /// ProjectDefaultsModel gets its own CleanUp called; other page models are just
        /// dereferenced.
        /// </summary>
        public virtual void CleanUp()
        {
            ShowSystemGeneralPage = null;
            ShowSystemConfigDefaultsPage = null;
            ShowSystemSecuritySetupPage = null;
            ShowSystemInspectionSettingsPage = null;
            ShowLossDefaultsPage = null;
            ShowProjectDefaultsPage = null;
            ShowAdditionalChargeSettingsPage = null;
            ShowStatementDefaultsPage = null;
            ShowDepreciationSettingsPage = null;
            ShowSketchSystemDefaultsPage = null;
            ShowSketchDocumentDefaultsPage = null;
            ShowSketchViewDefaultsPage = null;
            ShowSketchConstructionDefaultsPage = null;
            ShowSketchDoorAndWindowDefaultsPage = null;
            ShowSketchStaircaseDefaultsPage = null;
            ShowSketchFlooringDefaultsPage = null;
            ShowReportsDefaultsPage = null;
            ShowXactContentsUserOptionsPage = null;
            if (_activePageModel is ProjectDefaultsModel)
            {
                ((ProjectDefaultsModel) _activePageModel).CleanUp();
            }
            _activePageModel = null;
        }
    }
}
