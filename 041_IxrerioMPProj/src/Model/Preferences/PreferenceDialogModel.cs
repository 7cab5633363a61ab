namespace Ixrerio.MP.Proj.Model.Preferences
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using global::System.Linq;
    using global::System.Windows.Threading;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP.Model;
    using Core.Sys;
    using global::Sketch.Interface;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.Proj;

    /// <summary>
    /// Contains the business object to be used by the preference dialog shell.
    /// </summary>
    public class PreferenceDialogModel : PreferenceSetupShellModel
    {
        /// <summary>
        /// The busy reason when saving
        /// </summary>
        private const string BUSY_REASON_SAVING = "Save";

        /// <summary>
        /// The busy reason when changing profile
        /// </summary>
        private const string BUSY_REASON_CHANGE_PROFILE = "Profile";

        /// <summary>
        /// The busy reason when loading
        /// </summary>
        private const string BUSY_REASON_LOADING = "Load";

        /// <summary>
        /// The busy reason when changing user
        /// </summary>
        private const string BUSY_REASON_CHANGE_USER = "ChangeUser";

        /// <summary>
        /// The busy reason when changing page
        /// </summary>
        private const string BUSY_REASON_CHANGE_PAGE = "ChangePage";

        /// <summary>A delegate we use to save the data</summary>
        /// <param name="isSystem">True if the retrieved data is for a workspace</param>
        /// <param name="applyToAllIfSystem">True if the current user set is the system user set</param>
        /// <param name="profileCode">The current profile code</param>
        /// <param name="preferenceData">The preference data we want to save</param>
        /// <param name="preferenceChanges">The changes we want to save</param>
        /// <param name="OnAsyncSaveComplete">NB⇒ We should call this function on completion of async
        /// operations to properly shut down things</param>
        public delegate void SavePreferenceDelegate(
            bool isSystem,
            bool applyToAllIfSystem,
            string profileCode,
            PreferenceData preferenceData,
            PreferenceChanges preferenceChanges,
            [CanBeNull] Action OnAsyncSaveComplete);

        /// <summary>Makes it possible to tell listeners to show up busy</summary>
        internal event Action<List<string>> ChangeBusy;

        /// <summary>
        /// Occurs when save is complete
        /// </summary>
        internal event Action SaveCompleteHandler;

        /// <summary>Occurs when preference set page change is completed</summary>
        protected internal event Action<string> ChangePage;

        /// <summary>Occurs when preference set is pre save</summary>
        protected internal event Action PreSave;

        /// <summary>Notify when the initial data have been loaded and everything is initialized properly</summary>
        internal event Action InitialDataReady;

        /// <summary>
        /// Gets or sets the collection of known claim tags for the mitigation dialog, sorted by preferred company.
        /// </summary>
        public ObservableCollection<Tag> AllTags { get; set; }

        /// <summary>
        /// Gets or sets a sorted list of known coverages for the mitigation dialog.
        /// </summary>
        public ObservableCollection<string> Coverages { get; set; }

        /// <summary>
        /// Gets or sets a sorted list of known loss codes for the mitigation dialog.
        /// </summary>
        public ObservableCollection<TypeOfLossInfo> Losses { get; set; }

        /// <summary>
        /// Gets or sets a dictionary of cause of loss code lists.  The key is the loss code the cause list applies
        /// to. Valid loss codes are in the Losses collection.
        /// </summary>
        public Dictionary<string, ObservableCollection<CauseOfLoss>> Causes { get; set; }

        /// <summary>
        /// Gets a value indicating whether current selected user set is system.
        /// </summary>
        /// <value><c>true</c> if current selected user set is system; otherwise, <c>false</c>.</value>
        public bool IsSystem
        {
            // Only the User set counts as non-system. System and every other SettingsUserSet value
            // report true here, and that chooses which documents are loaded and saved.
            get { return SelectedUserSet != SettingsUserSet.CurrentUser; }
        }

        /// <summary>
        /// The Sketch Preferences
        /// </summary>
        public IUserPreferences SketchPreferences { get; set; }

        /// <summary>
        /// Gets the Xm8State
        /// </summary>
        [NotNull]
        public IXm8State Xm8State { get; private set; }

        /// <summary>Collection of language list records.</summary>
        public ObservableCollection<ReportLanguageRecord> LanguageList { get; set; }

        /// <summary>Gets or sets the list of modifications across all tabs.</summary>
        protected internal PreferenceChanges PreferenceModifications { get; protected set; }

        /// <summary>
        /// Gets or sets a value indicating whether the view model should prevent the view from getting a pagechange message.
        /// </summary>
        /// <value><c>true</c> if the view model is to prevent the view from getting a pagechange message; otherwise, <c>false</c>.</value>
        // ReSharper disable once MemberCanBeProtected.Global
        protected bool PreventPageChangeMessage { get; set; }

        /// <summary>Gets the ECS url data for this prefs dialog.</summary>
        protected internal ECSSettings ECSUrlSettings { get; private set; }

        /// <summary>Notify listener of data load completion</summary>
        public Action<PreferenceDialogModel> _dataLoaded;

        /// <summary>A delegate that we want to use to save the data to a place</summary>
        private SavePreferenceDelegate _savePreferences;

        internal Action<string> ShowWarningAction;

        internal Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowPromptAction;

        /// <summary>The action we use to load the preference data</summary>
        protected Action<bool, string, Action<PreferenceData>> _loadPreferences;

        /// <summary>The busy reasons</summary>
        protected internal readonly HashSet<string> _currentBusyReasons;

        /// <summary>The ui document accessible by all preferences pages</summary>
        protected readonly JalterelUIDoc _uiDoc;

        /// <summary>True only when we have been initialized</summary>
        private bool _initialized;

        /// <summary>Prevent some things from happening while changing profiles</summary>
        protected bool _changingProfile;

        /// <summary>
        /// The default start page
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        protected string _defaultStartPage;

        /// <summary>
        /// Determines if a call to reset all data has completed
        /// </summary>
        protected bool _isDataLoaded;

        /// <summary>
        /// Gets or sets a value indicating whether the sketch prefs are valid.
        /// </summary>
        /// <value>
        /// <c>true</c> if the sketch prefs are valid; otherwise, <c>false</c>.
        /// </value>
        private bool _sketchPreferencesValid;

        /// <summary>The original list of items for the ECS Url cbo.</summary>
        private List<string> _origECSUrlItems;

        /// <summary>The project related standard path</summary>
        private string _projectPath;

        /// <summary>the sketch setup standard path</summary>
        private string _rcSketchPath;

        /// <summary>The system related standard path</summary>
        private string _systemPath;

        /// <summary>The valuation related standard path</summary>
        private string _valuationRC;

        /// <summary>
        /// The security rc
        /// </summary>
        private string _rcSecurity;

        /// <summary>
        /// Gets or sets the Master Doc
        /// </summary>
        internal SecurityMasterDoc MasterDoc { get; private set; }

        /// <summary>
        /// Gets or sets the Profile Project Defaults
        /// </summary>
        internal ProjDefaultsDoc ProfileProjDefaultsDoc { get; private set; }

        /// <summary>
        /// Gets or sets the User Project Defaults
        /// </summary>
        internal ProjDefaultsDoc UserProjDefaultsDoc { get; private set; }

        /// <summary>
        /// Gets or sets the Permit Defaults
        /// </summary>
        internal PermitsFeesDoc PermitsDoc { get; private set; }

        /// <summary>
        /// Gets or sets the System Settings
        /// </summary>
        internal SystemSettingsDoc SystemSettings { get; private set; }

        /// <summary>
        /// Gets or sets the Inspection Settings
        /// </summary>
        internal InspectionSettingsDoc InspectionSettings { get; private set; }

        public CashSettlementRatesDoc CashSettlementsDoc { get; set; }

        #region Standard Paths
        public string RcAutomaticUploads
        {
            get { return RS.AUTOMATIC_UPLOAD; }
        }

        public string RcConfiguration
        {
            get { return RS.SETUP_SYSTEM_CONFIGURATION; }
        }

        public string RcGeneral
        {
            get { return RS.SETUP_SYSTEM_GENERAL; }
        }

        public string RcLossDefaults
        {
            get { return BuildPath(RcProjectPath, RS.SETUP_LOSS_DEFAULTS); }
        }

        public string RcCashSettlementDefaults
        {
            get { return BuildPath(RcProjectPath, RS.SETUP_CASH_SETTLEMENT_DEFAULTS); }
        }

        public string RcOpeningClosingStatement
        {
            get { return BuildPath(RcProjectPath, RS.SETUP_OPENING_CLOSING_STATEMENT); }
        }

        /// <summary>Gets the path for RcProjUIMos</summary>
        public string RcProjUIMos
        {
            get { return BuildPath(RcProjectPath, RS.PROJ_UI_MOS); }
        }

        public string RcPermitFeesDefaults
        {
            get { return BuildPath(RcProjectPath, RS.SETUP_PERMITS_FEES_DEFAULTS); }
        }

        public string RcProjectDefaults
        {
            get { return BuildPath(RcProjectPath, RS.SETUP_PROJECT_DEFAULTS); }
        }

        public string RcDepreciationDefaults
        {
            get { return BuildPath(RcSystemPath, RS.SETUP_DEPRECIATION_DEFAULTS); }
        }

        public string RcProjectPath
        {
            get
            {
                // The path is cached on first use. An empty cached value is fetched again on the
                // next read.
                if (string.IsNullOrEmpty(_projectPath))
                {
                    _projectPath = RS.SETUP_PROJECT;
                }

                return _projectPath;
            }
        }

        public string RcReports
        {
            get { return BuildPath(RcSystemPath, RS.REPORTS); }
        }

        public string RcRemoteServer
        {
            get { return RS.REMOTE_SERVER; }
        }

        public string RcSketchConst
        {
            get { return BuildPath(RcSketchPath, RS.SETUP_SK_CONST); }
        }

        public string RcSketchFlooringProperties
        {
            get { return BuildPath(RcSketchPath, RS.SETUP_SK_FLOORING_PROPERTIES); }
        }
        public string RcSketchGeneralDocument
        {
            get { return BuildPath(RcSketchGeneralPath, RS.SETUP_SK_GENERAL_DOCUMENT); }
        }

        public string RcSketchGeneralPath
        {
            get { return BuildPath(RcSketchPath, RS.SETUP_SK_GENERAL); }
        }

        public string RcSketchGeneralSystem
        {
            get { return BuildPath(RcSketchGeneralPath, RS.SETUP_SK_GENERAL_SYSTEM); }
        }

        public string RcSketchGeneralView
        {
            get { return BuildPath(RcSketchGeneralPath, RS.SETUP_SK_GENERAL_VIEW); }
        }

        public string RcSketchPath
        {
            get
            {
                if (string.IsNullOrEmpty(_rcSketchPath))
                {
                    // The sketch path is built once from the project path and cached.
                    _rcSketchPath = BuildPath(RcProjectPath, RS.SETUP_SKETCH);
                }

                return _rcSketchPath;
            }
        }

        public string RcSketchPlacementStairDefaults
        {
            get { return BuildPath(RcSketchPlacePath, RS.SETUP_SK_PLACEMENT_STAIR_DEFAULTS); }
        }

        public string RcSketchPlacementWindowDoorDefaults
        {
            get { return BuildPath(RcSketchPlacePath, RS.SETUP_SK_PLACEMENT_WINDOW_DOOR_DEFAULTS); }
        }

        public string RcSketchPlacePath
        {
            get { return BuildPath(RcSketchPath, RS.SETUP_SK_PLACEMENT); }
        }

        public string RcSystemPath
        {
            get
            {
                if (string.IsNullOrEmpty(_systemPath))
                {
                    _systemPath = RS.SETUP_SYSTEM;
                }

                return _systemPath;
            }
        }

        public string RcThirdPartySettings
        {
            get { return RS.THIRD_PARTY_SETUP; }
        }

        public string RcValuation
        {
            get
            {
                if (string.IsNullOrEmpty(_valuationRC))
                {
                    _valuationRC = RS.SETUP_UI_VALUATION;
                }

                return _valuationRC;
            }
        }

        public string RcValuationAgricultural
        {
            get { return BuildPath(RcValuation, RS.VALUATION_AGRICULTURAL); }
        }

        public string RcValuationCommercial
        {
            get { return BuildPath(RcValuation, RS.VALUATION_COMMERCIAL); }
        }

        public string RcValuationCondoBWI
        {
            get { return BuildPath(RcValuation, RS.VALUATION_CONDO_BWI); }
        }

        public string RcValuationManufactured
        {
            get { return BuildPath(RcValuation, RS.VALUATION_MANUFACTURED_HOME); }
        }

        public string RcValuationResidential
        {
            get { return BuildPath(RcValuation, RS.VALUATION_RESIDENTIAL); }
        }

        public string RcSecurity
        {
            get
            {
                // Unlike the other cached paths, only null triggers a refetch, so an empty value
                // stays cached.
                if (_rcSecurity == null)
                {
                    _rcSecurity = RS.PREFERENCES_SECURITY_SECTION;
                }

                return _rcSecurity;
            }
        }

        public string RcSecurityGroups
        {
            get { return BuildPath(RcSecurity, RS.PREFERENCES_SECURITY_GROUPS); }
        }

        public string RcUsers
        {
            get { return BuildPath(RcSecurity, RS.PREFERENCES_USERS); }
        }

        public string RcUserRoles
        {
            get { return BuildPath(RcSecurity, RS.PREFERENCES_USER_ROLES); }
        }

        public string RcSecuritySetup
        {
            get { return BuildPath(RcSecurity, RS.SETUP_SYSTEM_SEC_SETUP); }
        }

        public string RcInspectionSettings
        {
            get { return BuildPath(RcSystemPath, RS.SETUP_SYSTEM_PROFILE_INSPECTION_RULES); }
        }

        public string RcXactContentsSystem
        {
            get { return BuildPath(RS.XACTCONTENTS, RS.XC_SYSTEM_SETTINGS); }
        }

        public string RcXactContentsUser
        {
            get { return BuildPath(RS.XACTCONTENTS, RS.XC_USER_SETTINGS); }
        }
        #endregion Standard Paths

        /// <summary>The text of the 'none' item in the ECS url list</summary>
        private readonly string _noEcsUrl = Core.Data.Res.RS.GTNONELT;

        /// <summary>
        /// Initializes a new instance of the <see cref="PreferenceDialogModel"/> class.
        /// </summary>
        /// <param name="startAsSystemSettings">if set to <c>true</c> [start as system settings].</param>
        /// <param name="loadPreferences">Delegate we use to load the collected data.</param>
        /// <param name="savePreferences">A delegate we use to save the data..</param>
        /// <param name="onDataLoaded">Notify an owner of data load completion.</param>
        /// <param name="xm8State">A dependency object that supplies the database access.</param>
        /// <param name="uiDoc">Document where are stored some user interface information like tree expanded nodes.</param>
        public PreferenceDialogModel(
            bool startAsSystemSettings,
            [NotNull]Action<bool, string, Action<PreferenceData>> loadPreferences,
            SavePreferenceDelegate savePreferences,
            Action<PreferenceDialogModel> onDataLoaded,
            [NotNull] IXm8State xm8State,
            JalterelUIDoc uiDoc)
            : base(xm8State, xm8State.CoreTables.ProfileCode)
        {
            _uiDoc = uiDoc;
            _currentBusyReasons = new HashSet<string>();
            _defaultStartPage = string.Empty;

            // The dialog keeps working on the state returned by ConstructICopy rather than on the
            // passed xm8State, so edits live in this state until they are saved. If the result is
            // not an IXm8State, the cast leaves Xm8State null and FinishInitIfReady returns
            // without initializing.
            Xm8State = xm8State.ConstructICopy() as IXm8State;
            _savePreferences = savePreferences;
            _loadPreferences = loadPreferences;
            _dataLoaded = onDataLoaded;

            // we have our own save button.
            OkButtonIsVisible = false;
            CancelButtonIsVisible = false;

            // Are we initializing yet?
            FinishInitIfReady(startAsSystemSettings);
        }

        /// <summary>
        /// Initializes the tree.
        /// </summary>
        protected void InitializeTree()
        {
            // Without a selected profile only environment pages exist, and no profile pages are
            // added.
            if (SelectedProfileRecord == null)
            {
                // if no profile defined, display page for environment settings
                InitializeEnvironmentSettingsTree();
                return;
            }

            // Inspection, depreciation and report pages are shown only for system sets.
            if (IsSystem)
            {
                Pages.Add(new SetupShellPage(RcInspectionSettings));

                if (Xm8State.IsAvailable(AvailableEnum.XmDepreciationSchedule))
                {
                    Pages.Add(new SetupShellPage(RcDepreciationDefaults));
                }

                Pages.Add(new SetupShellPage(RcReports));
            }

            Pages.Add(new SetupShellPage(RcProjectDefaults));

            if (Xm8State.IsAvailable(AvailableEnum.Permit))
            {
                Pages.Add(new SetupShellPage(RcPermitFeesDefaults));
            }

            if (IsSystem && Xm8State.IsAvailable(AvailableEnum.GlobalSettlementRates))
            {
                Pages.Add(new SetupShellPage(RcCashSettlementDefaults));
            }

            if (Xm8State.IsAvailable(AvailableEnum.CauseOfLoss))
            {
                Pages.Add(new SetupShellPage(RcLossDefaults));
            }

            Xm8State.GetProfileDefaultsAsync(
                (success, projDefaultDoc) =>
                {
                    // This runs when the profile defaults callback fires, not during tree
                    // building. The opening/closing statement page is therefore appended after the
                    // sketch pages, whenever that callback arrives. On a failed fetch it shows
                    // only for system sets.
                    if (IsSystem || (success && !projDefaultDoc.IsProfileDefinedStatement))
                    {
                        Pages.Add(new SetupShellPage(RcOpeningClosingStatement));
                    }
                });

            // Sketch pages are left out when XactContents is online.
            if (!Xm8State.IsXactContentsOnline)
            {
                // Sketch
                Pages.Add(new SetupShellPage(RcSketchGeneralSystem));
                Pages.Add(new SetupShellPage(RcSketchGeneralDocument));
                Pages.Add(new SetupShellPage(RcSketchGeneralView));
                Pages.Add(new SetupShellPage(RcSketchConst));

                // Window and Door Placement Defaults
                Pages.Add(new SetupShellPage(RcSketchPlacementWindowDoorDefaults));

                // Stair Placement Defaults
                Pages.Add(new SetupShellPage(RcSketchPlacementStairDefaults));

                // Flooring Properties
                Pages.Add(new SetupShellPage(RcSketchFlooringProperties));
            }
        }

        /// <summary>
        /// Initializes the environment settings tree.
        /// </summary>
        protected void InitializeEnvironmentSettingsTree()
        {
            // Environment settings
            Pages.Add(new SetupShellPage(RcGeneral));
            Pages.Add(new SetupShellPage(RcConfiguration));

            // Security Section
            if (Xm8State.IsAvailable(AvailableEnum.SecuritySetup))
            {
                bool isNonCorporateSetup = true;
                if (isNonCorporateSetup && Xm8State.CompanyType != CompanyTypeEnum.Production)   // Not hybrid
                {
                    Pages.Add(new SetupShellPage(RcSecuritySetup));
                }

                Pages.Add(new SetupShellPage(RcSecurityGroups));
            }

            if (Xm8State.IsAvailable(AvailableEnum.UsersOption))
            {
                Pages.Add(new SetupShellPage(RcUsers));
            }

            // User roles are shown only for production companies, independent of the Users
            // feature.
            if (Xm8State.CompanyType == CompanyTypeEnum.Production)
            {
                Pages.Add(new SetupShellPage(RcUserRoles));
            }

            if (Xm8State.IsAvailable(AvailableEnum.XACTCONTENTS))
            {
                Pages.Add(new SetupShellPage(RcXactContentsSystem));
                Pages.Add(new SetupShellPage(RcXactContentsUser));
            }
        }

        /// <summary>
        /// Reinitializes the tree asynchronously.
        /// </summary>
        /// <param name="onComplete">The on complete.</param>
        private void ReinitializeTreeAsync(Action<bool> onComplete)
        {
            Xm8State.GetProfileDefaultsAsync(
                (success, projDefaultDoc) =>
                {
                    if (success)
                    {
                        ReinitializeTree();
                    }

                    if (onComplete != null)
                    {
                        onComplete(success);
                    }
                });
        }

        /// <summary>
        /// This rebuilds the tree.
        /// </summary>
        protected virtual void ReinitializeTree()
        {
            // Remember the current page by header so the selection can be restored after the
            // rebuild. An empty tree gives an empty header.
            string curHeader = (Pages.Count > 0) ? Pages[CurrentPageIndex].Header : string.Empty;

            Pages.Clear();
            InitializeTree();

            // If the rebuilt tree no longer holds the old header, for example after switching from
            // system to user pages, the selection falls back to the first page.
            CurrentPageIndex = (Pages.Contains(curHeader)) ? Pages.IndexOf(curHeader) : 0;

            OnTreeChanged();
        }

        /// <summary>
        /// Cleans up data members just before the dialog is destroyed.
        /// </summary>
        public void CleanUpModel()
        {
            _savePreferences = null;
            _loadPreferences = null;
            SaveCompleteHandler = null;
            ChangeBusy = null;
        }

        /// <summary>
        /// Saves the data.
        /// </summary>
        /// <param name="onSaveComplete">NB: This call is always the last thing we do so it is safe to mark that we are shut down. </param>
        public virtual void SaveData([NotNull] Action onSaveComplete)
        {
            // Nothing is saved until a load has completed. SetDataMembers clears this flag at the
            // start of every load. In that case onSaveComplete is never called, so callers waiting
            // on it do not continue.
            if (!_isDataLoaded)
            {
                return;
            }

            // A second save while one is in progress is dropped, and its onSaveComplete is not
            // called either.
            if (_currentBusyReasons.Contains(BUSY_REASON_SAVING))
            {
                return;
            }

            OnChangeBusy(BUSY_REASON_SAVING, true);

            // Let listeners know we are saving.
            Action handler = PreSave;
            if (handler != null)
            {
                handler();
            }

            bool isProfileDefined = !string.IsNullOrEmpty(Xm8State.ProfileCode);

            // Ensure that after we save, the changes are reset and the caller is notified on the UI thread.
            Action saveComplete = () =>
            {
                // Modifications are reset before listeners hear about the save. A handler that
                // inspects PreferenceModifications then sees an empty change set.
                PreferenceModifications = new PreferenceChanges();
                FinishedSaving();
                Action saveMethod =
                    () =>
                    {
                        // Call the completion action
                        SysAction.RunAction(onSaveComplete);

                        // Finally, clear the busy reason
                        OnChangeBusy(BUSY_REASON_SAVING, false);
                    };
                // _savePreferences may finish on a worker thread. The completion action and the
                // busy reset are marshalled to the dispatcher so the UI is only touched from its
                // own thread.
                if (_dispatcher.CheckAccess())
                {
                    saveMethod();
                }
                else
                {
                    _dispatcher.BeginInvoke(DispatcherPriority.Normal, saveMethod);
                }
            };

            var preferenceData = new PreferenceData();
            // The ECS URL must be copied in before the documents are saved, because it also sets
            // EcsUrlItemsChanged in PreferenceModifications, which is passed to _savePreferences
            // below.
            PutECSURlItemsInPreferenceData(preferenceData);

            byte[] temp;
            SystemSettings.Save(out temp, false);
            preferenceData.SystemSettings = temp;

            // Sketch options are written only for a profile whose sketch data came from a
            // successful load. This keeps a default UserPreferences from overwriting stored
            // options.
            if (isProfileDefined && SketchPreferences != null && _sketchPreferencesValid)
            {
                preferenceData.SketchOptions = SketchPreferences.SerializeToList();

                // Only the user set pushes the options into the state's sketch document. For
                // system sets the options travel only inside preferenceData.
                if (Xm8State.SketchOptionsDoc != null && !IsSystem)
                {
                    Xm8State.SketchOptionsDoc.Deserialize(preferenceData.SketchOptions);
                }

                string error = null;
                Xm8State.SavbrimeRelOptionsDoc(out error);
            }

            PermitsDoc.Save(out temp, false);
            preferenceData.PermitsFees = temp;

            string status;
            Xm8State.Save(out status);

            // System sets save the profile project defaults. User sets save the user's own project
            // defaults.
            if (IsSystem)
            {
                Xm8State.SaveProfileProjectDefaultsDoc(out status);
            }
            else
            {
                Xm8State.SaveProjectDefaultsDoc(out status);
            }

            _savePreferences(
                IsSystem,
                SettingsUserSet.NewUsers == SelectedUserSet,
                Xm8State.ProfileCode,
                preferenceData,
                PreferenceModifications,
                saveComplete);
        }

        /// <summary>Makes sure the new ECSUrl data gets passed along to be saved.</summary>
        /// <param name="data">A PreferenceData instance to receive the ECS Url data.</param>
        private void PutECSURlItemsInPreferenceData([NotNull] PreferenceData data)
        {
            // make sure we are putting a valid url or none in there, they are the only valid choices
            string url = ECSUrlSettings.EcsURL;
            // The stored URL must be one of the listed items and must parse. 'None', an unlisted
            // value or a malformed value is stored as an empty string, and IsValidUrl accepts
            // empty.
            if (_noEcsUrl == url || !ECSUrlSettings.EcsUrlItems.Contains(url) || !IsValidUrl(url))
            {
                url = string.Empty; // don't put garbage nor none choice in there
            }

            data.ECSUrl = url;

            // make sure items are sorted
            var items = new List<string>(ECSUrlSettings.EcsUrlItems);
            items.Sort();

            // Check the modifications to determine whether we need to send the new items along or not
            var changed = false;
            if (_origECSUrlItems != null)
            {
                // Both lists are sorted, so reordering alone does not count as a change. For
                // example, {None, a, b} against {None, b, a} compares equal. Comparison is
                // case-sensitive, so "A" and "a" differ.
                _origECSUrlItems.Sort();
                // This assignment records the result in the modifications and also sets the local
                // flag. If no original list was loaded, changed stays false and the items are not
                // sent.
                changed = PreferenceModifications.SystemGeneralSettingsChanges.EcsUrlItemsChanged = !ListsEqual(items, _origECSUrlItems);
            }

            // make sure it gets saved if it has changed
            if (changed)
            {
                var list = new ObservableCollection<string>(ECSUrlSettings.EcsUrlItems);
                // 'None' is a display-only entry inserted on load. It is removed so it is never
                // persisted as a URL.
                list.Remove(_noEcsUrl); // don't save 'None' item

                SimpleItemsDoc doc;
                // If any item fails URL validation, the method returns false and no item document
                // is attached. In that case the stored list stays as it was, even though the
                // change flag was set.
                if (SimpleItemsDocFromItems(list, out doc))
                {
                    byte[] bytes;
                    doc.Save(out bytes, true);
                    data.ECSUrlSimpleItemsDoc = bytes;
                }
            }
        }

        /// <summary>Loads up the ECS Url data as delivered by the PreferencesData supplied.</summary>
        /// <param name="data">A PreferencesData instance.</param>
        private void LoadECSURlItemsFromPreferenceData([NotNull] PreferenceData data)
        {
            // The settings object is reused when it exists, so bindings to EcsUrlItems keep the
            // same collection. Only its contents are replaced.
            if (ECSUrlSettings == null)
            {
                ECSUrlSettings = new ECSSettings();
            }
            else
            {
                ECSUrlSettings.EcsUrlItems.Clear();
            }

            // A null URL becomes empty, and surrounding whitespace is removed before comparing
            // against the items.
            ECSUrlSettings.EcsURL = (data.ECSUrl ?? string.Empty).Trim();

            var doc = new SimpleItemsDoc();
            doc.Load(data.ECSUrlSimpleItemsDoc, true);

            SimpleItemsDocToItems(ECSUrlSettings.EcsUrlItems, doc);
            // 'None' is always placed at index 0, ahead of the stored items. The original copy is
            // taken afterwards, so both lists in the later comparison contain it.
            ECSUrlSettings.EcsUrlItems.Insert(0, _noEcsUrl);

            // take a copy to know if modified
            _origECSUrlItems = new List<string>(ECSUrlSettings.EcsUrlItems);
        }

        /// <summary>
        /// Reloads current preference page
        /// </summary>
        internal void Refresh()
        {
            OnPageChange(CurrentPage);
        }

        /// <summary>
        /// Stores the last used profile and user set in the UI document and saves it for the current user.
        /// </summary>
        /// <param name="OnComplete">
        /// Called when the update is complete.
        /// </param>
        internal void UpdateUIDocAsync(Action<bool> OnComplete)
        {
            if (SelectedProfileRecord != null)
            {
                _uiDoc.PreferencesLastProfileCode = SelectedProfileRecord.Record.Profile.Code;
            }

            // Store the value to reopen always that user set
            _uiDoc.PreferencesLastUserSet = (int)SelectedUserSet;

            _uiDoc.IsPreferencesEnvironmentDefault = SelectedProfileRecord == null;
            // The saved UI document lets the next opening restore the same profile, user set and
            // environment view in FinishInitIfReady.
            Xm8State.CoreTables.UserData.AddOrUpdateAsync(
                null,
                Xm8State.UserCode,
                UserDataType.JalterelUIDoc,
                _uiDoc.Serialize(),
                OnComplete);
        }

        /// <summary>Notify other models who might be interested to know about a page change.</summary>
        /// <param name="pageName">Friendly name of the page that was changed</param>
        protected override void OnPageChange(string pageName)
        {
            // The page-change busy reason is set and cleared synchronously around the handler.
            // Listeners see it only while handlers run.
            OnChangeBusy(BUSY_REASON_CHANGE_PAGE, true);

            Action<string> handler = ChangePage;
            // Handlers are skipped while PreventPageChangeMessage is set, but the busy
            // notifications are still raised.
            if (handler != null && !PreventPageChangeMessage)
            {
                handler(pageName);
            }

            OnChangeBusy(BUSY_REASON_CHANGE_PAGE, false);
        }

        /// <summary>
        /// Finds the profile record with the given profile code.
        /// </summary>
        /// <param name="profileCode">The profile code to look for.</param>
        /// <returns>The matching profile record, or null if none is found.</returns>
        [CanBeNull]
        private JoinedProfileSelectionItem GetJoinedProfileSelectionItem([CanBeNull] string profileCode)
        {
            // A null list or empty code returns null, which the initialization treats as "no last
            // used profile".
            if (ProfileRecords != null && !string.IsNullOrEmpty(profileCode))
            {
                // Codes are matched with case-sensitive Equals, and the first match wins if codes
                // repeat.
                return ProfileRecords.FirstOrDefault(item => item.Record.Profile.Code.Equals(profileCode));
            }

            return null;
        }

        /// <summary>
        /// Finishes the init if ready.
        /// </summary>
        /// <param name="startAsSystemSettings">if set to <c>true</c> [start as system settings].</param>
        private void FinishInitIfReady(bool startAsSystemSettings)
        {
            // Initialization runs at most once. After _initialized is set, later calls do nothing.
            if (!_initialized)
            {
                if (Xm8State == null)
                {
                    // Have to wait for Xm8State
                    return;
                }

                // Find current profile
                LastUsedProfileRecord = GetJoinedProfileSelectionItem(_uiDoc.PreferencesLastProfileCode);

                // which item was selected last time / the default is never in profiles so if it's for the environment
                // workspace then pick nothing.
                var startNoProfile = _uiDoc.IsPreferencesEnvironmentDefault;
                // Profile choice order: the last used profile if it still exists, then the state's
                // current profile, then the first listed profile when the code is still empty.
                var profileCode = (LastUsedProfileRecord == null) ? Xm8State.ProfileCode : LastUsedProfileRecord.Record.Profile.Code;
                if (ProfileRecords != null &&
                    string.IsNullOrEmpty(profileCode) && ProfileRecords.Count > 0)
                {
                    // default to the top record if there is not one found
                    profileCode = ProfileRecords[0].Record.Profile.Code;
                }

                Xm8State.ChangeProfileAsCopyAsync(
                    profileCode,
                    (copy, reason) =>
                    {
                        // Everything after this point uses the copied state for the chosen profile
                        // instead of the one from the constructor.
                        Xm8State = (IXm8State)copy;
                        CurrentCoreState = Xm8State;

                        // The environment view is chosen from the UI document, even when a profile
                        // code was resolved above.
                        if (startNoProfile)
                        {
                            // Environment settings default
                            SelectedProfileRecord = null;
                        }
                        else
                        {
                            SetCurrentProfile(profileCode, ProfileRecords);
                        }

                        ProfileWasChanged();

                        // A system start is honoured only when system changes are allowed.
                        // Otherwise the last saved user set is used. If no option matches, the
                        // base class keeps its current selection.
                        var selectedUserSet = (startAsSystemSettings && AllowSystemChanges) ? SettingsUserSet.NewUsers : (SettingsUserSet)_uiDoc.PreferencesLastUserSet;
                        UserSetSelectionItem item = UserSetSelectionOptions.FirstOrDefault(v => v.UserSet == selectedUserSet);
                        if (item != null)
                        {
                            // environment settings do not have the possibility to start as a system setting
                            SelectedUserSet = item.UserSet;
                        }

                        ResetData(
                            () =>
                            {
                                // _initialized must be true before ChangeProfile and the tree
                                // rebuild. OnProfileSelectionChanged and
                                // OnSelectedUserSetWillChange ignore requests until then.
                                _initialized = true;
                                ChangeProfile(ProfileFinishedChanging);
                                ReinitializeTreeAsync(
                                    success =>
                                    {
                                        // Notify interested parties that the initial data is ready.
                                        SysAction.RunAction(InitialDataReady);

                                        // The notification is only raised once, so release the subscribers.
                                        InitialDataReady = null;

                                        OnPageChange(CurrentPage);
                                    });
                            });
                    });
            }
        }

        /// <summary>
        /// Set the data members to default
        /// </summary>
        protected void SetDataMembers()
        {
            // Clearing the loaded flag makes SaveData a no-op until PreferencesLoaded sets it
            // again, so half-reset documents are never saved.
            _isDataLoaded = false;
            MasterDoc = new SecurityMasterDoc();
            ProfileProjDefaultsDoc = new ProjDefaultsDoc();
            UserProjDefaultsDoc = new ProjDefaultsDoc();
            SystemSettings = new SystemSettingsDoc();
            InspectionSettings = new InspectionSettingsDoc();
            PermitsDoc = new PermitsFeesDoc();
            SketchPreferences = new UserPreferences();
            AllTags = new ObservableCollection<Tag>();
            Coverages = new ObservableCollection<string>();
            Losses = new ObservableCollection<TypeOfLossInfo>();
            Causes = new Dictionary<string, ObservableCollection<CauseOfLoss>>();
            PreferenceModifications = new PreferenceChanges();
            LanguageList = new ObservableCollection<ReportLanguageRecord>();
            ECSUrlSettings = new ECSSettings();
        }

        /// <summary>
        /// Determine if two strings are the same
        /// </summary>
        /// <param name="s1">The first string</param>
        /// <param name="s2">The second string</param>
        /// <returns>The True if our tests shows they are the same; false if not</returns>
        protected static bool StringsSame([CanBeNull] string s1, [CanBeNull] string s2)
        {
            // Two nulls compare as the same. A null and a non-null value do not. Comparison is
            // ordinal and case-sensitive.
            if (s1 == null && s2 == null)
            {
                return true;
            }

            if (s1 == null || s2 == null)
            {
                return false;
            }

            return s1.Equals(s2);
        }

        /// <summary>
        /// Sends a warning to be displayed in a "meaningful" fashion
        /// </summary>
        /// <param name="warning">The warning string to be sent.</param>
        protected void ShowWarning(string warning)
        {
            Action<string> handler = ShowWarningAction;
            // An empty or null warning is ignored. Callers such as ProfileFinishedChanging can
            // pass the outcome through without checking it.
            if (handler != null && !string.IsNullOrEmpty(warning))
            {
                handler(warning);
            }
        }

        /// <summary>
        /// Show the prompt for the given question. (ie confirm deletes)
        /// </summary>
        /// <param name="question">The String form of a question to be stated clearly</param>
        /// <param name="closedDelegate">The Action to be done when you're done</param>
        protected void ShowPrompt(string question, MessageBoxModel.MessageBoxDialogClosed closedDelegate)
        {
            Action<string, MessageBoxModel.MessageBoxDialogClosed> handler = ShowPromptAction;
            if (handler != null)
            {
                handler(question, closedDelegate);
            }
        }

        /// <summary>
        /// Called when the profile has finished changing.
        /// </summary>
        /// <param name="problem">Empty if all is well; a message to the user if there is a problem.</param>
        private void ProfileFinishedChanging(string problem)
        {
            // An empty or null problem means success. ChangeProfile passes null when no profile is
            // selected, which follows this path too.
            if (string.IsNullOrEmpty(problem))
            {
                ProfileWasChanged();
                ResetReadOnly();
                ResetData(() =>
                {
                    // The profile-change flag and busy reason are cleared only after the data for
                    // the new profile has been reloaded.
                    _changingProfile = false;
                    OnChangeBusy(BUSY_REASON_CHANGE_PROFILE, false);
                });
            }

            ShowWarning(problem);
        }

        /// <summary>
        /// Performs actions related to the profile selection changing from one to another.
        /// </summary>
        protected override void OnProfileSelectionChanged()
        {
            ResetReadOnly();

            // Selection changes before initialization only reset the read-only state. The initial
            // profile is handled by FinishInitIfReady.
            if (_initialized)
            {
                // Change the busy reason
                OnChangeBusy(BUSY_REASON_CHANGE_PROFILE, true);

                _changingProfile = true;

                // Save first
                SaveData(() => ChangeProfile(ProfileFinishedChanging));
            }
        }

        /// <summary>
        /// Mostly just encapsulates the calling of the "api" of changing profiles.
        /// </summary>
        /// <param name="callback">When done changing, call this.</param>
        protected void ChangeProfile([NotNull] Action<string> callback)
        {
            // Switching is asynchronous, and the callback receives the problem text.
            if (SelectedProfileRecord != null)
            {
                Xm8State.ChangeProfileAsync(SelectedProfileRecord.Record.Profile.Code, callback);
            }
            else
            {
                // With no profile selected (environment settings), no profile switch is needed,
                // and the callback runs synchronously with null, meaning success.
                callback(null);
            }
        }
        
        /// <summary>
        /// Called just before the selected user set will change.
        /// </summary>
        /// <param name="onCompleteTrueToCancel">If the request to change the user set, ought to be cancelled, call this and pass TRUE as the argument.</param>
        public override void OnSelectedUserSetWillChange(Action<bool> onCompleteTrueToCancel)
        {
            // Despite its name, abort passes false, so the user set change goes ahead after the
            // save completes.
            Action abort = () =>
                {
                    SysAction.RunAction(onCompleteTrueToCancel, false);
                };

            if (!_initialized)
            {
                // Before initialization every user set change is cancelled.
                SysAction.RunAction(onCompleteTrueToCancel, true);

                // ... and get out of dodge
                return;
            }

            // This busy reason is cleared in OnSelectedUserSetChanged, so it relies on that
            // override running after the change.
            OnChangeBusy(BUSY_REASON_CHANGE_USER, true);

            // The profile change reloads data itself, so saving again here would duplicate that
            // work.
            if (_changingProfile)
            {
                // If we are currently changing profiles, changing the profile will take care of things,
                // so let the user set change right away.
                SysAction.RunAction(onCompleteTrueToCancel, false);

                return;
            }

            // Not currently changing profiles, so save our changes
            SaveData(abort);
        }

        /// <summary>
        /// Performs actions related to the selected user set changing from one to another.
        /// </summary>
        protected override void OnSelectedUserSetChanged()
        {
            // Data is reloaded for the new user set only when no profile change is underway. The
            // profile change reloads the data itself.
            if (_initialized && !_changingProfile)
            {
                ResetData(null);
            }

            OnChangeBusy(BUSY_REASON_CHANGE_USER, false);
        }

        /// <summary>
        /// Asks the client to reload the pref data.
        /// </summary>
        public void ReloadData()
        {
            // The loaded data is not taken over here. The empty callback discards it, unlike
            // ResetData.
            _loadPreferences(
                IsSystem,
                Xm8State.ProfileCode,
                preferenceData => { });
        }

        /// <summary>
        /// Takes over the loaded preference data into the model and rebuilds the tree.
        /// </summary>
        /// <param name="data">The loaded preference data.</param>
        public void PreferencesLoaded([CanBeNull] PreferenceData data)
        {
            // The flag is cleared first, so sketch options are saved only when this load actually
            // supplied them.
            _sketchPreferencesValid = false;

            if (data != null)
            {
                bool isProfileDefined = !string.IsNullOrEmpty(Xm8State.ProfileCode);
                // Without a profile (environment settings), the profile documents keep the
                // defaults from SetDataMembers.
                if (isProfileDefined)
                {
                    SystemSettings = Xm8State.SystemSettings;
                    ProfileProjDefaultsDoc = Xm8State.ProfileProjDefaults;

                    if (IsSystem)
                    {
                        PermitsDoc.Load(data.PermitsFees, false);

                        // Empty sketch options leave the flag false, and SaveData then skips
                        // sketch options.
                        if (SketchPreferences != null && !string.IsNullOrEmpty(data.SketchOptions))
                        {
                            _sketchPreferencesValid = true;
                            SketchPreferences.Deserialize(data.SketchOptions);
                        }
                    }
                    else
                    {
                        UserProjDefaultsDoc = Xm8State.ProjDefaults;
                        PermitsDoc = Xm8State.PermitsFeesDefaults;

                        if (SketchPreferences != null && Xm8State.SketchOptionsDoc != null)
                        {
                            _sketchPreferencesValid = true;
                            SketchPreferences.Deserialize(Xm8State.SketchOptionsDoc.SerializeToList());
                        }
                    }

                    CashSettlementsDoc = Xm8State.ProfileProjDefaults.MideViaRates;
                }

                InspectionSettings = Xm8State.InspectionSettings;
                MasterDoc = Xm8State.SecurityMasterDoc;

                if (data.AllTags != null)
                {
                    AllTags = new ObservableCollection<Tag>(data.AllTags);
                }

                if (data.Coverages != null)
                {
                    Coverages = new ObservableCollection<string>(data.Coverages);
                }

                if (data.Losses != null)
                {
                    Losses = new ObservableCollection<TypeOfLossInfo>(data.Losses);
                }

                if (data.Causes != null)
                {
                    Causes = new Dictionary<string, ObservableCollection<CauseOfLoss>>();
                    Dictionary<string, ObservableCollection<CauseOfLoss>> causes = data.Causes;
                    foreach (string lossCode in causes.Keys)
                    {
                        // Duplicate loss codes are guarded against, so the first cause list for a
                        // code is kept.
                        if (!Causes.ContainsKey(lossCode))
                        {
                            Causes.Add(lossCode, new ObservableCollection<CauseOfLoss>(causes[lossCode]));
                        }
                    }
                }

                // The language list is taken as passed, which may be null when the loader supplies
                // none.
                LanguageList = data.LanguageList;
                LoadECSURlItemsFromPreferenceData(data);
                PreferenceModifications = new PreferenceChanges();
            }

            // The loaded flag is set even when data is null, which allows saving of the default
            // documents.
            _isDataLoaded = true;
            ReinitializeTreeAsync(
                success =>
                {
                    PreventPageChangeMessage = true;
                    PreventPageChangeMessage = false;
                    OnPageChange(CurrentPage);
                    // This clears the busy reason set in ResetData, once the tree has been
                    // rebuilt.
                    OnChangeBusy(BUSY_REASON_LOADING, false);
                });
        }

        /// <summary>
        /// Mainly here so that we can have a parameter to roll back a profile change... but could be used for other things, too.
        /// </summary>
        /// <param name="onComplete">An instance of the Action.</param> 
        internal void ResetData([CanBeNull] Action onComplete)
        {
            OnChangeBusy(BUSY_REASON_LOADING, true);

            Action<PreferenceData> onCompleteAction =
                preferenceData =>
                {
                    PreferencesLoaded(preferenceData);
                    SysAction.RunAction(onComplete);
                };

            // Documents are reset before loading, so a failed or partial load leaves defaults
            // rather than data from the previous profile or user set.
            SetDataMembers();
            _loadPreferences(IsSystem, Xm8State.ProfileCode, onCompleteAction);
        }

        /// <summary>
        /// The finished saving.
        /// </summary>
        protected void FinishedSaving()
        {
            var handler = SaveCompleteHandler;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Handles communication between child classes and the forms that display them.
        /// </summary>
        /// <param name="key">Key related to the action (eg. BUSY_REASON_CHANGE_PROFILE)</param>
        /// <param name="makeBusy">Turn on (true) of off (false).</param>
        private void OnChangeBusy([NotNull] string key, bool makeBusy)
        {
            if (makeBusy)
            {
                // Reasons are held in a set. Marking the same reason busy twice needs only one
                // release, and a single release clears it however many times it was set.
                _currentBusyReasons.Add(key);
            }
            else
            {
                _currentBusyReasons.Remove(key);
            }
            
            var handler = ChangeBusy;
            if (handler != null)
            {
                // ReSharper disable once ComplexConditionExpression
                handler(new List<string>(_currentBusyReasons));
            }
        }

        /// <summary>
        /// Get the collection of busy reasons
        /// </summary>
        /// <returns>A copy of the current busy reasons.</returns>
        internal List<string> GetCurrentBusyReasons()
        {
            // A copy is returned so callers cannot change the busy set.
            return new List<string>(_currentBusyReasons);
        }

        /// <summary>
        /// Copies the security master into the state and stores it.
        /// </summary>
        internal void UpdateSecurityMasterOnState()
        {
            SecurityMasterDoc doc = Xm8State.SecurityMasterDoc;
            // The dialog's master document is copied into the state's document, and the state's
            // document is what gets stored.
            doc.Assign(MasterDoc);

            string profile = doc.Profile;
            byte[] bytes;

            // Save them out to the table
            if (profile != null && doc.Save(out bytes, true) && bytes != null)
            {
                var masterData = Xm8State.CoreTables.SecurityMaster;
                masterData.AddOrUpdateAsync(doc.Application, profile, bytes, result => { });
            }
        }

        public static bool IsValidUrl([NotNull] string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                // Empty is accepted so that "no URL" passes validation. Any other string must
                // parse with UrlHelper.
                return true; // NB: Empty string is considered valid.
            }

            UrlHelper helper;
            return UrlHelper.TryParse(url, out helper);
        }

        /// <summary>
        /// Copies the valid urls of a list to a SimpleItemsDoc which we save with the users preferences.
        /// </summary>
        /// <param name="items">The items we would like to put in the simple items doc.</param>
        /// <param name="doc">The SimpleItemsDoc instance we would like to set the items.</param>
        /// <returns>True if all items were valid urls.</returns>
        protected static bool SimpleItemsDocFromItems(
            [CanBeNull] IList<string> items,
            out SimpleItemsDoc doc)
        {
            if (items == null)
            {
                doc = null;
                // A null list gives a null document but still reports success.
                return true;
            }

            doc = new SimpleItemsDoc();

            int invalid = 0;
            foreach (string item in items)
            {
                // Items are trimmed before validation and storage, so " a " is stored as "a".
                string url = item.Trim();
                if (!IsValidUrl(url))
                {
                    ++invalid; // count them but just don't copy them to the items doc.
                    continue;
                }

                doc.Add(new SimpleItemDoc { ItemName = url });
            }

            // For example, three items with one invalid give a document of two items and a return
            // of false.
            return invalid == 0;
        }

        /// <summary>
        /// Load the ECS Urls items from the SimpleItemsDoc to a list
        /// </summary>
        /// <param name="items">The list to receive url items.</param>
        /// <param name="doc">An instance of a SimpleItemsDoc class which contains the url items.</param>
        protected static void SimpleItemsDocToItems(
            [NotNull] IList<string> items,
            [NotNull] SimpleItemsDoc doc)
        {
            SimpleItemDoc item;
            // An empty document adds nothing, which leaves the list unchanged.
            if (doc.GetFirst(out item))
            {
                do
                {
                    items.Add(item.ItemName);
                }
                while (doc.GetNext(ref item));
            }
        }

        /// <summary>
        /// Tests two IList items for equality.
        /// </summary>
        /// <param name="list1">The one list to test.</param>
        /// <param name="list2">The other list to test.</param>
        /// <remarks>
        /// It is assumed that both lists had their items sorted before this call.
        /// If one or both lists are null, they are only equal when both are null.
        /// </remarks>
        /// <returns>True if the lists are equal.</returns>
        public static bool ListsEqual(IList<string> list1, IList<string> list2)
        {
            if (list1 == null || list2 == null)
            {
                // equal only if both are null
                return list1 == list2;
            }

            if (list1.Count != list2.Count)
            {
                return false;
            }

            for (int i = 0; i < list1.Count; ++i)
            {
                // This is ordinal, case-sensitive string equality, and it compares position by
                // position.
                if (list1[i] != list2[i])
                {
                    return false;
                }
            }

            // if the counts were the same and all the items were the same, then the lists
            // are equal in every respect.
            return true;
        }

        /// <summary>
        /// Determine whether assignment defaults are visible.
        /// </summary>
        /// <param name="xm8State">The providing state to use.</param>
        /// <returns>True if the assignment defaults are visible.</returns>
        public static bool AssignmentDefaultsVisible(IXm8State xm8State)
        {
            // Visibility depends only on the licensed feature.
            return xm8State.IsAvailable(AvailableEnum.XactAssignSetting);
        }

        /// <summary>
        /// Determine whether the archive defaults are visible.
        /// </summary>
        /// <param name="xm8State">The providing state to use.</param>
        /// <returns>True if the archive defaults are visible.</returns>
        public static bool ArchiveDefaultsVisible(IXm8State xm8State)
        {
            // Archive defaults appear only on a workstation of a production company.
            return Core.Data.ApplicationData.IsWorkStation && xm8State.CompanyType == CompanyTypeEnum.Production;
        }

        /// <summary>
        /// Determine whether the project upload defaults are visible.
        /// </summary>
        /// <param name="xm8State">The providing state to use.</param>
        /// <returns>True if the project upload defaults are visible.</returns>
        public static bool ProjectUploadDefaultsVisible(IXm8State xm8State)
        {
            return xm8State.IsAvailable(AvailableEnum.ProjectUploadSetting);
        }

        /// <summary>
        /// Determine if anything is visible.
        /// </summary>
        /// <param name="xm8State">The providing state to use.</param>
        /// <returns>True if anything is visible.</returns>
        public static bool AnythingVisible(IXm8State xm8State)
        {
           // True when at least one of the three default sections is visible.
           return ArchiveDefaultsVisible(xm8State)
               || AssignmentDefaultsVisible(xm8State)
               || ProjectUploadDefaultsVisible(xm8State);
        }
    }
}
