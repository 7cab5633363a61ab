/*
 * Drives the control for opening or adding a project. Each keystroke stores the stripped text and
 * starts a dispatcher timer, and its tick runs a model query for that text. Results are cached
 * twice, once by query text and once by project code, and those caches decide which buttons are
 * visible, enabled and the default: open existing, add new, the ECS download variants and retrieve
 * online. Project and valuation types are kept only as the checked state of the ProjectTypes menu
 * items, read and written through ProjType and ValType. Button handlers chain asynchronous model
 * calls through callbacks, and UI updates made from callbacks go through the cached dispatcher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using Core.Busi;
using Core.Busi.SmartObjects;
using Core.Busi.XactNet;
using Core.Data;
using Core.Data.XactNet;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PLData;
using Ixrerio.Data;
using Ixrerio.Data.InspRes;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.XactNet.ViewModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.Proj.Presenter.App
{
    /// <summary>
    /// Presenter over OpenProjectsCntrlModel. The model holds the button controllers, the typed
    /// text, the busy flags, the selected profile and the selected type text. This class holds the
    /// query caches and the two timers.
    /// </summary>
    public class OpenProjectsCntrlPresenter : Presenter<OpenProjectsCntrlModel>
    {
        #region Constructor

        /// <summary>
        /// Width given to every button built in SetupButtons.
        /// </summary>
        private const int BUTTON_WIDTH = 150;
        /// <summary>
        /// Menu names are paired with resource headers in PopulateProjectTypes. ProjType, ValType
        /// and SelectProjectType compare only the header text, never these names.
        /// </summary>
        private const string GLOBAL_ESTIMATE_MENU = "GlobalEstimateMenu";
        private const string GLOBAL_FEMA_FLOOD_MENU = "FemaFloodMenu";
        private const string RESIDENTIAL_VAL_MENU = "ResidentialValMenu";
        private const string COMMERCIAL_VAL_MENU = "CommercialValMenu";
        private const string AGRI_VAL_MENU = "AgriValMenu";
        private const string CONDO_BARE_WALL_VAL_MENU = "CondoBareWallValMenu";
        private const string CONDO_AS_BUILT_VAL_MENU = "CondoAsBuiltValMenu";
        private const string MANUFACTURED_HOME_VAL_MENU = "ManufacturedHomeValMenu";


        private const string GLOBAL_RESIDENTIAL360_MENU = "ResidentialVal360Menu";
        private const string GLOBAL_COMMERCIAL360_MENU = "CommercialVal360Menu";
        private const string GLOBAL_AGRICULTURAL360_MENU = "AgriVal360Menu";
        private const string GLOBAL_CONDOBAREWALL360_MENU = "CondoBareWallVal360Menu";
        private const string GLOBAL_CONDOASBUILT360_MENU = "CondoAsBuiltVal360Menu";
        private const string GLOBAL_MANUFACTUREDHOME360_MENU = MANUFACTURED_HOME_VAL_MENU;

        /// <summary>
        /// How long to wait between keystrokes in the estimate box before running the query on suggestions/auto-complete to avoid the "grumbling from user interface" effect
        /// </summary>
        private const int MILLISECONDS_TO_WAIT_FOR_MORE_KEYSTROKES = 200;

        /// <summary>
        /// How long to keep old queries around before poofing them up
        /// </summary>
        private const int SECONDS_TO_CACHE_QUERY_RESULT = 300;

        /// <summary>
        /// How many max results to return from a db query
        /// </summary>
        private const int MAX_RESULTS_PER_QUERY = 100;

        /// <summary>
        /// Profiles the user can pick from
        /// </summary>
        private BatchObservableCollection<ProfileItem> _profiles;

        /// <summary>
        /// Dispatcher of the UI thread, used to update bound collections and buttons from background callbacks
        /// </summary>
        private readonly Dispatcher _dispatcher;

        /// <summary>
        /// Used to lag queries that happen too quickly
        /// </summary>
        private DispatcherTimer _textChangingTimer;
        /// <summary>
        /// Latest typed text with the mask tail removed. HandleProjectTextBoxChanged sets it and
        /// the timer tick reads it. It starts empty, so the tick run from the constructor takes the
        /// empty-text branch of DoSearch.
        /// </summary>
        private string _searchText;

        /// <summary>
        /// Cleans up the caches of results
        /// </summary>
        private DispatcherTimer _localCacheSanitationEngineerTimer;

        /// <summary>
        /// Keep track of queries for estimates that don't exist
        /// Keeps query for a few minutes so that we don't hammer the db too much
        /// projCode, lastQueried
        /// </summary>
        private readonly Dictionary<string, DateTime> _queriedProjectsThatDontExist;

        /// <summary>
        /// Results of recent queries, keyed by the query text
        /// </summary>
        private readonly Dictionary<string, List<ProjInfo>> _recentQueryResults;

        /// <summary>
        /// Keep track of all known existing projects, something found in the last query or added to this ixrerio instance during this execution
        /// This should be used to determine if we should add or open
        /// </summary>
        private readonly Dictionary<string, List<ProjInfo>> _allKnownExistingProjects;

        /// <summary>
        /// Start View Model Communication
        /// </summary>
        public event Action<IEnumerable<EstimateSelectionItem>, PagedQueryParams> ProjectTextBoxChanged;

        /// <summary>
        /// Raised just before a non-empty query so the view can mark the recent-projects list as
        /// busy.
        /// </summary>
        public event Action SetRecentProjectsBusy;

        /// <summary>
        /// Raised when the search text is empty. The view then runs its own recent-projects search
        /// and no model query is made.
        /// </summary>
        public event Action DoRecentProjectsSearch;

        /// <summary>
        /// Raised with a newly built presenter once the multi-download path passes both the version
        /// check and the registration check.
        /// </summary>
        public event Action<MultAdmDLPresenter> ShowMultAdmDLView;

        public event Action SetFocusOnProjectTextBox;

        /// <summary>
        /// Read by MaxEnterableChars for the text box limit. With no handler attached the limit
        /// counts as 0.
        /// </summary>
        public event Func<int> GetMaxEnterableChars;

        /// <summary>
        /// Always false, so for external companies every `!HideECS` branch below is the one taken.
        /// </summary>
        private bool HideECS
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Order matters here. SetupButtons must run before PopulateProfiles, because setting
        /// SelectedProfile can reach PopulateProjectTypes and SetDropdownVisibility, which use the
        /// button controllers, and PopulateProfiles may hide AddNewProjectButton.
        /// </summary>
        public OpenProjectsCntrlPresenter([NotNull] OpenProjectsCntrlModel model) : base(model)
        {
            AutoCompleteOptions = new ObservableCollection<string>();

            // The split buttons receive the ProjectTypes collection itself, so their dropdowns
            // show whatever PopulateProjectTypes later puts in it.
            SetupButtons();

            // We bothered to cache this as there were some cross threading issues
            _dispatcher = Dispatcher.CurrentDispatcher;

            // HandleProjectTextBoxChanged starts this timer and the tick handler stops it first.
            // It therefore fires once per start instead of repeating every 200 ms.
            _textChangingTimer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(MILLISECONDS_TO_WAIT_FOR_MORE_KEYSTROKES)
            };
            _textChangingTimer.Tick += OnTextChangeTimerTick;

            // Fires every 300 seconds, the same span used as the lifetime of not-found entries. An
            // entry can therefore live almost 600 seconds: one stamped just after a tick is under
            // 300 seconds old at the next tick and is removed at the one after.
            _localCacheSanitationEngineerTimer = new DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(SECONDS_TO_CACHE_QUERY_RESULT)
            };
            _localCacheSanitationEngineerTimer.Tick += CleanUpStaleCachedItems;
            _searchText = String.Empty;

            // The not-found cache maps a project code to the UTC time it was last reported
            // missing. ProjectExistsAsync reads it, and AddToAllKnownProjects removes a code from
            // it as soon as the code is seen.
            _queriedProjectsThatDontExist = new Dictionary<string, DateTime>();
            // Keyed by query text, but AddNewEstimateToCache also stores entries here under a
            // claim number, as if it had been a query.
            _recentQueryResults = new Dictionary<string, List<ProjInfo>>();
            // Keyed by project code. One code can hold several ProjInfo entries, and duplicates
            // are filtered with IsSameAs. Its keys are the auto-complete list.
            _allKnownExistingProjects = new Dictionary<string, List<ProjInfo>>();

            // Raised before profiles load. PopulateProfiles clears it at its end, and
            // SetupForProfile clears it again once the profile change completes.
            IsProfileBusy = true;
            // Populate the profiles, then do the initial query here
            PopulateProfiles();
            // Do initial query if needed to populate the search box
            OnTextChangeTimerTick(null, null);
            _localCacheSanitationEngineerTimer.Start();

        }
        #endregion Constructor

        #region Members

        /// <summary>
        /// Invoked when SetupForProfile finishes, letting the view move focus back to the profile
        /// picker.
        /// </summary>
        public Action SetFocusToProfiles;

        /// <summary>
        /// Takes the choice documents and a callback. OpenChoicesWindow supplies a callback that
        /// forwards the picked documents together with a "code-name" profile string.
        /// </summary>
        public Action<IEnumerable<RequestAssignmentChoiceDoc>, Action<IEnumerable<RequestAssignmentChoiceDoc>>> OpenChoiceWindow;

        /// <summary>
        /// Raised after a requested assignment object is generated. Its final Action&lt;bool&gt;
        /// reports whether the download happened, which selects the warning text shown.
        /// </summary>
        public event Action<IXm8State, XnetCommunicationViewModel, IEnumerable<string>, IEnumerable<string>, Action<bool>> DownloadAndAccept;
        #endregion

        #region Properties

        /// <summary>
        /// Bound to the clear button; SetupButtons wires it to DoClearProjectTextBox.
        /// </summary>
        public RelayCommand ClearTextBox { get; set; }

        /// <summary>
        /// Set when Add New is clicked and cleared by NewProjectWindowPoppedUp. While it is set,
        /// IsBusy is true and AddNewProjectClicked will not request another generated name.
        /// </summary>
        private bool _isNewProjectWindowBusyOpening;

        private bool _isLoadingFromOnlineMessageVisible;

        private string _statusMessage;

        #endregion Properties

        public override void Initialized() { }

        #region Private Methods

        /// <summary>
        /// Timer handler. The cutoff is the current UTC time minus 300 seconds. Not-found entries
        /// stamped before the cutoff are collected first and removed after the loop, because
        /// removing them inside the loop would change the dictionary while it is enumerated.
        /// Example: at 12:10:00 the cutoff is 12:05:00, so an entry stamped 12:04:59 is removed and
        /// one stamped 12:05:01 is kept.
        /// </summary>
        private void CleanUpStaleCachedItems(object sender, EventArgs args)
        {
            var oldQueryResults = new List<string>();

            DateTime cleanIfOlderThan = (DateTime.UtcNow - TimeSpan.FromSeconds(SECONDS_TO_CACHE_QUERY_RESULT));

            oldQueryResults.ForEach(key => _recentQueryResults.Remove(key));

            List<string> keysToRemoveFromDontExist = new List<string>();
            _queriedProjectsThatDontExist.ForEach(kvp =>
            {
                if (kvp.Value < cleanIfOlderThan)
                {
                    keysToRemoveFromDontExist.Add(kvp.Key);
                }
            });

            keysToRemoveFromDontExist.ForEach(key => _queriedProjectsThatDontExist.Remove(key));
        }

        /// <summary>
        /// Debounce tick, also called directly by the constructor. Stopping the timer first means
        /// typing must start it again before another tick can fire.
        /// </summary>
        private void OnTextChangeTimerTick(object sender, EventArgs args)
        {
            _textChangingTimer.Stop();

            // The case for blank is already somewhat covered, but due to the nature of the lagging throttle, if this stuff is here
            // the feedback is instant as opposed to blizzard of options waiting for the lag to expire before the box gets cleared and buttons update. 
            DisableAddOpen();

            // EnableAddOpen is passed as the completion, so the buttons are re-enabled only after
            // the query and the button layout finish. For empty text DoSearch never calls it and
            // sets the enabled state itself.
            DoSearch(_searchText, EnableAddOpen);
        }

        /// <summary>
        /// The open and add buttons are always toggled together. On the UI thread the change runs
        /// at once; from another thread it is posted with BeginInvoke, so it runs later, in
        /// dispatcher queue order.
        /// </summary>
        private void ToggleAllowAddOpen(bool allow)
        {
            Action toggle = () =>
            {
                _model.OpenExistingButton.IsEnabled = allow;
                _model.AddNewProjectButton.IsEnabled = allow;
            };
            if (_dispatcher.CheckAccess())
            {
                toggle();
            }
            else
            {
                _dispatcher.BeginInvoke(toggle);
            }
        }

        private void DisableAddOpen()
        {
            ToggleAllowAddOpen(false);
        }

        private void EnableAddOpen()
        {
            ToggleAllowAddOpen(true);
        }

        /// <summary>
        /// Records the text as the model's most recent query. Empty text runs no model query: the
        /// view's recent-projects search is raised and the buttons are set directly. Non-empty text
        /// asks the model for page 1 with up to 100 rows. The first callback feeds the caches, and
        /// the second passes selection items and paging parameters on to the view.
        /// </summary>
        private void DoSearch(string textToSearchFor, Action OnComplete)
        {
            _model.MostRecentQuery = textToSearchFor;

            if (string.IsNullOrEmpty(textToSearchFor))
            {
                SysAction.RunAction(DoRecentProjectsSearch);

                // When database projects are allowed, empty text leaves both buttons disabled and
                // shows Open Existing as the default. The return skips the Add New and ECS setup
                // below.
                if (_model.Xm8State.IsAvailable(AvailableEnum.AllowDatabaseProject))
                {
                    DisableAddOpen();
                    _model.OpenExistingButton.IsVisible = true;
                    SetDefaultButton(_model.OpenExistingButton);
                    return;
                }

                EnableAddOpen();
                _model.OpenExistingButton.IsVisible = false;
                // Add New is shown only when at least one profile was loaded.
                _model.AddNewProjectButton.IsVisible = Profiles.Count > 0;
                SetDefaultButton(_model.AddNewProjectButton);

                // External companies with empty text see only the multi-download button among the
                // ECS buttons, and it becomes the default in place of Add New, which was set just
                // above.
                if (_model.Xm8State.CompanyType == CompanyTypeEnum.External)
                {
                    if (!HideECS)
                    {
                        _model.AdminDownloadButton.IsVisible = false;
                        _model.AddlAdminDownloadButton.IsVisible = false;
                        _model.MultiAdminDownloadButton.IsVisible = true;
                        SetDefaultButton(_model.MultiAdminDownloadButton);
                    }
                }

                return;
            }

            SysAction.RunAction(SetRecentProjectsBusy);

            // textToSearchFor is captured by the callback, so results are cached under the text
            // actually searched even if _searchText has changed since.
            _model.DoEstimateQuery(textToSearchFor,
                1,
                MAX_RESULTS_PER_QUERY,
                (matchingProjInfos) => OnQueryComplete(textToSearchFor, matchingProjInfos, true, OnComplete),
                (enumerableSelectionItems, queryParams) =>
                    SysAction.RunAction(ProjectTextBoxChanged, enumerableSelectionItems, queryParams));
        }

        /// <summary>
        /// Stores the new result under its query text and indexes every match by code. It then
        /// drops from the index any project that was in the previous result for this same text but
        /// is missing from the new one. Example: "12" first gave A and B, now gives A and C. The
        /// old codes {A,B} minus the new codes {A,C} leave {B}, so B's entry is removed and C stays
        /// added.
        /// </summary>
        private void OnQueryComplete(string textToSearchFor, List<ProjInfo> matchingProjInfos, bool setFields, Action OnComplete)
        {
            List<ProjInfo> oldQuery = new List<ProjInfo>();
            var oldQueryProjCodes = new HashSet<string>();

            if (_recentQueryResults.ContainsKey(textToSearchFor))
            {
                oldQuery = _recentQueryResults[textToSearchFor];
                oldQueryProjCodes = new HashSet<string>(oldQuery.Select(item => item._projCode));
                _recentQueryResults[textToSearchFor] = matchingProjInfos;
            }
            else
            {
                _recentQueryResults.Add(textToSearchFor, matchingProjInfos);
            }

            // Adding runs before removal. Each add also clears any not-found record for that code.
            matchingProjInfos.ForEach(AddToAllKnownProjects);

            // These are the new projCodes, we want to see if we need to remove anything old
            var currentQueryProjCodes = new HashSet<string>(matchingProjInfos.Select(item => item._projCode));

            oldQueryProjCodes.ExceptWith(currentQueryProjCodes);

            // oldQueryProjCodes is now all of the query result projCodes that don't exist in the new query, this necessitates removal from _allKnownProjects 
            // if and only if the oldMatch doesn't exist anywhere else in the _allKnownProjects, thus RemoveProjInfoFromList doing a check for IsSameAs
            if (oldQueryProjCodes.Count > 0)
            {
                // Walks the old ProjInfo list rather than the code set, so the whole entry reaches
                // RemoveProjInfoFromList. There it is matched by IsSameAs, and the code key goes
                // only when its list becomes empty.
                oldQuery.ForEach(oldMatch =>
                {
                    var oldMatchProjCode = oldMatch._projCode;
                    if (oldQueryProjCodes.Contains(oldMatchProjCode))
                    {
                        RemoveProjInfoFromList(oldMatch, _allKnownExistingProjects);
                    }
                });
            }

            OnHaveQueryResults(setFields, OnComplete);
        }

        /// <summary>
        /// The auto-complete list is rebuilt from the index on every result. With setFields false
        /// the button layout is skipped and OnComplete runs directly; the only caller in this class
        /// passes true.
        /// </summary>
        private void OnHaveQueryResults(bool setFields, Action OnComplete)
        {
            ResetAutoCompleteOptions();

            if (setFields)
            {
                SetFieldsAsync(OnComplete);
            }
            else
            {
                SysAction.RunAction(OnComplete);
            }
        }

        /// <summary>
        /// Creates the code's list the first time the code is seen. An entry that IsSameAs an
        /// existing one is skipped, so repeated queries do not grow the list. Clearing the
        /// not-found record means ProjectExistsAsync reports the code as existing right away.
        /// </summary>
        private void AddToAllKnownProjects(ProjInfo projToAdd)
        {
            string projCode = projToAdd._projCode;

            List<ProjInfo> listWithMatchingProjCode;
            if (!_allKnownExistingProjects.TryGetValue(projCode, out listWithMatchingProjCode))
            {
                listWithMatchingProjCode = new List<ProjInfo>();
                _allKnownExistingProjects.Add(projCode, listWithMatchingProjCode);
            }

            bool alreadyExists = listWithMatchingProjCode.Any(projInfo => projInfo.IsSameAs(projToAdd));
            if (!alreadyExists)
            {
                listWithMatchingProjCode.Add(projToAdd);
            }

            _queriedProjectsThatDontExist.Remove(projCode);
        }

        /// <summary>
        /// ECS download of one claim. Every early return clears both busy flags. On the download
        /// path the flags stay set until OnAdminDownloadComplete clears them.
        /// </summary>
        private void AdminDownloadClicked()
        {
            IsEstimateBusy = true;
            IsLoadingFromOnlineMessageVisible = true;
            StatusMessage = RS.GLOBAL_ECS_DOWNLOAD;

            string error;
            if (!_model.AdminDownloadHandler.ValidateRemoteSeverVersion(out error))
            {
                SendWarning(error);
                IsEstimateBusy = false;
                IsLoadingFromOnlineMessageVisible = false;
                return;
            }

            // Create the projName by removing all spaces that are present in the masked text.
            string projName = MaskedText.Replace(" ", string.Empty);
            // Create the claim number by removing all hyphens.
            var claimNumber = projName.Replace("-", string.Empty);

            // Attempt to fix the proj name.
            if (!ValidProjData.IsProjNameCurrentFormat(projName, _model.Xm8State))
            {
                SendWarning(RS.IDS_ERR_PROJ_CODE_INVALID(projName));
                IsEstimateBusy = false;
                IsLoadingFromOnlineMessageVisible = false;
                return;
            }
            // This call may rewrite projName by reference. claimNumber was taken earlier, so it
            // keeps the unformatted characters.
            ValidProjData.SetProjNameCurrentFormat(ref projName, _model.Xm8State);

            // Valuation project names carry an extra trailing character that is not on the form.
            if (_model.SelectedProjectType.Contains("Valuation") && projName.Length == 12 &&
                projName[11] == 'V')
            {
                // Example: a 12-character name ending in V keeps its first 11 characters and gets
                // " V" appended, making 13 characters.
                projName = projName.Substring(0, 11) + " V";
            }

            // The download starts only when registration is confirmed. Passing true allows one
            // registration attempt inside CheckIfRegistered.
            CheckIfRegistered(true, () =>
            {
                // Option set to make all current workstation settings silent for ECS
                bool OptionDownloadSilent = ApplicationData.IsWorkStation;

                _model.AdminDownloadHandler.Download(new Dictionary<string, ECSProjDetails> { { projName, new ECSProjDetails { ClaimNumber = claimNumber, ProjectType = _model.SelectedProjectType } } }, OnAdminDownloadComplete, OptionDownloadSilent, true);
            });
        }

        /// <summary>
        /// Public entry point, called by the view on each text change. It only stores the stripped
        /// text and starts the timer; the search itself runs on the tick.
        /// </summary>
        public void HandleProjectTextBoxChanged([NotNull] String newProjectText)
        {
            _searchText = StripMaskEnd(newProjectText);
            _textChangingTimer.Start();
        }

        /// <summary>
        /// Keeps the text up to the first space. Example: "AB12 V" gives "AB12", "AB12" is returned
        /// unchanged, and a leading space gives an empty string.
        /// </summary>
        [NotNull]
        private static string StripMaskEnd([NotNull]string projectName)
        {
            var ver1Index = projectName.IndexOf(' ');
            if (ver1Index < 0)
            {
                return projectName;
            }

            return projectName.Substring(0, ver1Index) ?? String.Empty;
        }

        /// <summary>
        /// Records a project that was just downloaded or listed so it counts as existing and shows
        /// in auto-complete without a new query. A code already in the index is skipped entirely.
        /// The ProjInfo goes into the query cache under the claim number, so a later query for
        /// exactly that text replaces it.
        /// </summary>
        private void AddNewEstimateToCache([NotNull] string type, [NotNull] string claimNum)
        {
            ProjInfo projToAdd;

            if (_allKnownExistingProjects.ContainsKey(claimNum))
            {
                return;
            }

            ProjectType projType;

            // Type mapping: the estimate header gives Standard, any 360 header gives Valuation360,
            // FEMA flood gives FemaFlood, and every other text, including the base valuation
            // headers, gives Valuation.
            if (type == RS.GLOBAL_ESTIMATE)
            {
                projType = ProjectType.Standard;
            }
            else if (type == RS.XV_RESIDENTIAL_360)
            {
                projType = ProjectType.Valuation360;
            }
            else if (type == RS.XV_COMMERCIAL_360)
            {
                projType = ProjectType.Valuation360;
            }
            else if (type == RS.XV_AGRICULTURAL_360)
            {
                projType = ProjectType.Valuation360;
            }
            else if (type == RS.XV_CONDOBAREWALL_360)
            {
                projType = ProjectType.Valuation360;
            }
            else if (type == RS.XV_CONDOASBUILT_360)
            {
                projType = ProjectType.Valuation360;
            }
            else if (type == RS.XV_MANUFACTUREDHOME_360)
            {
                projType = ProjectType.Valuation360;
            }
            else if (type == RS.GLOBAL_FEMA_FLOOD)
            {
                projType = ProjectType.FemaFlood;
            }
            else
            {
                projType = ProjectType.Valuation;
            }


            // Estimate, FEMA flood and base residential map to Residential. The other base
            // valuation headers map to their own types. The 360 headers are not listed here, so
            // they stay Unknown.
            ValuationType valType = ValuationType.Unknown;
            if (type == RS.GLOBAL_ESTIMATE || type == RS.GLOBAL_FEMA_FLOOD || type == RS.XV_RESIDENTIAL)
            {
                valType = ValuationType.Residential;
            }
            else if (type == RS.XV_COMMERCIAL)
            {
                valType = ValuationType.Commercial;
            }
            else if (type == RS.XV_AGRICULTURAL)
            {
                valType = ValuationType.Agricultural;
            }
            else if (type == RS.XV_CONDOBAREWALL)
            {
                valType = ValuationType.CondoBareWallsIn;
            }
            else if (type == RS.XV_CONDOASBUILT)
            {
                valType = ValuationType.CondoAsBuilt;
            }
            else if (type == RS.XV_MANUFACTUREDHOME)
            {
                valType = ValuationType.ManufacturedHome;
            }

            List<ProjInfo> listWithMatchingProjCode;
            if (!_recentQueryResults.TryGetValue(claimNum, out listWithMatchingProjCode))
            {
                listWithMatchingProjCode = new List<ProjInfo>();
                _recentQueryResults.Add(claimNum, listWithMatchingProjCode);
            }

            // SelectedProfile is dereferenced, so a profile must be selected at this point.
            projToAdd = new ProjInfo(claimNum, SelectedProfile.ProfileCode, projType, valType, String.Empty);
            bool alreadyExists = listWithMatchingProjCode.Any(projInfo => projInfo.IsSameAs(projToAdd));
            if (!alreadyExists)
            {
                listWithMatchingProjCode.Add(projToAdd);
            }

            AddToAllKnownProjects(projToAdd);

            // AddToAllKnownProjects above updates the index, and this refresh puts the new code
            // into the auto-complete list.
            ResetAutoCompleteOptions();
        }

        /// <summary>
        /// Checks the privilege first. Non-empty text goes straight to validation. Empty text asks
        /// the model for a generated name for the selected profile. The busy-opening guard applies
        /// only to the generated-name path.
        /// </summary>
        private void AddNewProjectClicked()
        {
            // Warn the user if this user is not able to add a new project.
            if (!_model.Xm8State.IsAvailable(AvailableEnum.OPEN_NEW_PROJECT))
            {
                SendWarning(RS.IXRERIO_INSUF_PRIV);
                return;
            }

            // StripMask is applied before the check, so text made only of hyphens and spaces
            // counts as empty whenever the state strips hyphens.
            if (!string.IsNullOrWhiteSpace(StripMask(MaskedText)))
            {
                // Use current text.
                IsNewProjectWindowBusyOpening = true;
                ReallyAddNewProjectClicked();
                return;
            }

            // User didn't type anything for the new project, so generate one.
            if (!IsNewProjectWindowBusyOpening && SelectedProfile != null)
            {
                IsNewProjectWindowBusyOpening = true;

                // isCustomProjectName compares only lengths. If Project is empty, or the same
                // length as the generated name, the generated name is applied. Example: Project
                // "ABC" against an 8-character generated name is treated as custom and kept.
                _model.GetTempProjectNameAsync(
                    SelectedProfile.ProfileCode, projectName =>
                    {
                        // Check to see if they typed a custom name while generating.
                        if (!isCustomProjectName(Project, projectName))
                        {
                            MaskedText = projectName ?? string.Empty;
                            Project = StripMask(projectName) ?? string.Empty;
                        }

                        SetFocus();
                        IsProfileBusy = false;
                        ReallyAddNewProjectClicked();
                    });
            }
        }

        /// <summary>
        /// Marks the estimate busy and validates asynchronously; AfterValidateFields receives the
        /// outcome.
        /// </summary>
        private void ReallyAddNewProjectClicked()
        {
            IsEstimateBusy = true;
            ValidateFieldsAsync(AfterValidateFields);
        }

        /// <summary>
        /// Invalid input shows the reason and clears busy. Valid input saves the last-used
        /// settings, then marks the result NewProject and opens under the selected profile. The
        /// result must be set first, because PrepForOpenOrAdd reads it both before and after its
        /// asynchronous calls.
        /// </summary>
        private void AfterValidateFields(bool fieldsValid, string reasonInvalid)
        {
            if (!fieldsValid)
            {
                SendWarning(reasonInvalid);
                IsEstimateBusy = false;
                return;
            }

            SetLastUsed(result =>
            {
                _model.Result = ProjectResult.NewProject;

                // Open estimate for selected profile.
                OpenAddButtonClicked(SelectedProfile.ProfileCode);
                SetFocus();
            });
        }

        /// <summary>
        /// A null callback returns without changing the profile. The same profile code runs the
        /// callback inline. A different code changes the profile asynchronously, and the callback
        /// runs whatever reason the change reports, since the reason is ignored.
        /// </summary>
        private void ChangeProfile([CanBeNull] string profileCode, [NotNull] Action onComplete)
        {
            var handler = onComplete;
            if (handler == null)
            {
                return;
            }

            if (_model.Xm8State.ProfileCode != profileCode)
            {
                _model.Xm8State.ChangeProfileAsync(profileCode, (reason) => handler());
            }
            else
            {
                handler();
            }
        }

        /// <summary>
        /// A synchronous registration check. OnIsXactNetRegistered decides whether to run the
        /// action, attempt registration, or stop.
        /// </summary>
        private void CheckIfRegistered(bool firstTry, [NotNull] Action ifRegistered)
        {
            var result = XactNetUtils.IsRegistered(_model.Xm8State);
            OnIsXactNetRegistered(result, firstTry, ifRegistered);
        }

        /// <summary>
        /// Returns the header of the first checked menu item, or an empty string when none is
        /// checked.
        /// </summary>
        [NotNull]
        private string GetMenuSelectedString()
        {
            string s = string.Empty;
            foreach (ContextMenuController cmc in ProjectTypes)
            {
                if (cmc.IsChecked)
                {
                    s = cmc.Header;
                    break;
                }
            }

            return s;
        }

        /// <summary>
        /// Reads the handler into a local before calling it; with no handler the result is 0.
        /// </summary>
        private int MaxEnterableChars()
        {
            var getMaxEnterableChars = GetMaxEnterableChars;
            return (getMaxEnterableChars == null) ? 0 : getMaxEnterableChars();
        }

        /// <summary>
        /// Checks the version first and shows its error on failure. On success it confirms
        /// registration, then builds a model and presenter that share this state and download
        /// handler and passes them to the view. No busy flags are set on this path.
        /// </summary>
        private void MultiAdminClicked()
        {
            string error;
            if (_model.AdminDownloadHandler.ValidateRemoteSeverVersion(out error))
            {
                CheckIfRegistered(true, () =>
                {
                    var adminModel = new MultAdmDLModel(_model.Xm8State, _model.AdminDownloadHandler);
                    var adminPresenter = new MultAdmDLPresenter(adminModel);
                    SysAction.RunAction(ShowMultAdmDLView, adminPresenter);
                });
                return;
            }
            SendWarning(error);
        }

        /// <summary>
        /// Any result value other than the success text shows as a warning for that item. Each
        /// success is cached as a project of the currently selected type, with the result key as
        /// its code. The flags are then cleared and the buttons recomputed, so a downloaded code
        /// now shows as existing.
        /// </summary>
        private void OnAdminDownloadComplete([NotNull] Dictionary<string, string> results)
        {
            foreach (var messageBoxText in results)
            {
                if (0 != messageBoxText.Value.CompareTo(RS.ADMDL_DOWNLOAD_SUCCEEDED))
                {
                    SendWarning(messageBoxText.Value);
                    continue;
                }

                AddNewEstimateToCache(_model.SelectedProjectType, messageBoxText.Key);
            }

            IsEstimateBusy = false;
            IsLoadingFromOnlineMessageVisible = false;

            SetFields_DontCareAboutAsync();
        }

        /// <summary>
        /// If registered, the action runs. If not, and a retry is allowed and communication exists,
        /// registration is attempted and the check repeats with tryAgain false. That allows at most
        /// one attempt, and a second failure ends without running the action.
        /// </summary>
        private void OnIsXactNetRegistered(bool hasRegistered, bool tryAgain, [NotNull] Action ifRegistered)
        {
            if (hasRegistered)
            {
                SysAction.RunAction(ifRegistered);
            }
            else if (tryAgain && ControlCenterSingleton.Instance.XnetCommunication != null)
            {
                ControlCenterSingleton.Instance.XnetCommunication.DoRegister(() =>
                    CheckIfRegistered(false, ifRegistered), false);
            }
        }

        /// <summary>
        /// With multiple company profiles available and no company chosen yet, the first company
        /// alphabetically is fetched and stored in the model before continuing. Otherwise the
        /// current company is used directly.
        /// </summary>
        private void OpenAddButtonClicked([NotNull] string profile)
        {
            var company = _model.CompType;
            if (_model.Xm8State.IsAvailable(AvailableEnum.MultipleCompanyProfile) && company.Length == 0)
            {
                // Wait for company list to be retrieved.
                IsEstimateBusy = true;
                _model.GetFirstAlphabeticalCompany(result =>
                    {
                        _model.CompType = result;
                        PrepForOpenOrAdd(profile, result);
                    });
            }
            else
            {
                PrepForOpenOrAdd(profile, company);
            }
        }

        /// <summary>
        /// Returns early if any link from the model to the estimate table is null. After the
        /// last-used save, the trimmed text becomes the estimate table's partial name and is looked
        /// up in the index. Exactly one match opens as ExistingProject under that match's profile.
        /// Zero or several matches open as QUIET under the state's current profile.
        /// </summary>
        private void OpenExistingClicked()
        {
            if (_model == null || _model.Xm8State == null || _model.Xm8State.Xm8Tables == null || _model.Xm8State.Xm8Tables.Estimate == null)
            {
                return;
            }

            IsEstimateBusy = true;

            SetLastUsed(error =>
            {
                // open project
                var projCode = MaskedText.Trim();
                _model.Xm8State.Xm8Tables.Estimate.PartialName = projCode;

                var matchingProjInfos = GetMatchingProjInfos(projCode);
                if (matchingProjInfos != null && matchingProjInfos.Count == 1)
                {
                    _model.Result = ProjectResult.ExistingProject;
                    var matchingProjInfo = matchingProjInfos[0];
                    OpenAddButtonClicked(matchingProjInfo._profileCode);
                }
                else
                {
                    _model.Result = ProjectResult.QUIET;
                    OpenAddButtonClicked(_model.Xm8State.ProfileCode);
                }
            });
        }

        /// <summary>
        /// Rebuilds the menu. Estimate is always added first and checked. FEMA flood is added when
        /// available. Base valuation items need a non-global version, the valuation modules, and
        /// the matching flag in the profile methods. The five 360 items are added together when
        /// available.
        /// </summary>
        private void PopulateProjectTypes()
        {
            ProjectTypes.Clear();
            var pm = _model.Xm8State.CoreTables.ProfileMethods;
            ProjectTypes.Add(new ContextMenuController(GLOBAL_ESTIMATE_MENU, RS.GLOBAL_ESTIMATE,
                SelectProjectType, RS.GLOBAL_ESTIMATE) {IsCheckable = true, IsChecked = true});
            if (_model.Xm8State.IsAvailable(AvailableEnum.FEMAFlood))
            {
                ProjectTypes.Add(new ContextMenuController(GLOBAL_FEMA_FLOOD_MENU, RS.GLOBAL_FEMA_FLOOD,
                    SelectProjectType, RS.GLOBAL_FEMA_FLOOD) {IsCheckable = true});
            }

            if (!_model.Xm8State.IsGlobalVersion && _model.Xm8State.IsAvailable(AvailableEnum.ValuationModules))
            {
                if (pm.HasResidentialValuations)
                {
                    ProjectTypes.Add(new ContextMenuController(RESIDENTIAL_VAL_MENU, RS.XV_RESIDENTIAL,
                        SelectProjectType, RS.XV_RESIDENTIAL) {IsCheckable = true});
                }

                if (pm.HasCommercialValuations)
                {
                    ProjectTypes.Add(new ContextMenuController(COMMERCIAL_VAL_MENU, RS.XV_COMMERCIAL,
                        SelectProjectType, RS.XV_COMMERCIAL) {IsCheckable = true});
                }

                if (pm.HasAgriculturalValuations)
                {
                    ProjectTypes.Add(new ContextMenuController(AGRI_VAL_MENU, RS.XV_AGRICULTURAL,
                        SelectProjectType, RS.XV_AGRICULTURAL) {IsCheckable = true});
                }

                if (pm.HasCondoBWIValuations)
                {
                    ProjectTypes.Add(new ContextMenuController(CONDO_BARE_WALL_VAL_MENU, RS.XV_CONDOBAREWALL,
                        SelectProjectType, RS.XV_CONDOBAREWALL) {IsCheckable = true});
                }

                if (pm.HasCondoABValuations)
                {
                    ProjectTypes.Add(new ContextMenuController(CONDO_AS_BUILT_VAL_MENU, RS.XV_CONDOASBUILT,
                        SelectProjectType, RS.XV_CONDOASBUILT) {IsCheckable = true});
                }

                if (pm.HasManHomeValuations)
                {
                    ProjectTypes.Add(new ContextMenuController(MANUFACTURED_HOME_VAL_MENU, RS.XV_MANUFACTUREDHOME,
                        SelectProjectType, RS.XV_MANUFACTUREDHOME) {IsCheckable = true});
                }
            }

            if (_model.Xm8State.IsAvailable(AvailableEnum.Valuation360))
            {
                ProjectTypes.Add(new ContextMenuController(GLOBAL_RESIDENTIAL360_MENU, RS.XV_RESIDENTIAL_360,
                    SelectProjectType, RS.XV_RESIDENTIAL_360) { IsCheckable = true });

                ProjectTypes.Add(new ContextMenuController(GLOBAL_COMMERCIAL360_MENU, RS.XV_COMMERCIAL_360,
                    SelectProjectType, RS.XV_COMMERCIAL_360) { IsCheckable = true });

                ProjectTypes.Add(new ContextMenuController(GLOBAL_AGRICULTURAL360_MENU, RS.XV_AGRICULTURAL_360,
                    SelectProjectType, RS.XV_AGRICULTURAL_360) { IsCheckable = true });

                ProjectTypes.Add(new ContextMenuController(GLOBAL_CONDOBAREWALL360_MENU, RS.XV_CONDOBAREWALL_360,
                    SelectProjectType, RS.XV_CONDOBAREWALL_360) { IsCheckable = true });

                ProjectTypes.Add(new ContextMenuController(GLOBAL_CONDOASBUILT360_MENU, RS.XV_CONDOASBUILT_360,
                    SelectProjectType, RS.XV_CONDOASBUILT_360) { IsCheckable = true });
            }

            // If only one type is offered and it is not already checked, it is selected without
            // moving focus.
            if (ProjectTypes.Count == 1)
            {
                var onlyProjectType = ProjectTypes[0];
                if (onlyProjectType.IsEnabled && onlyProjectType.IsCheckable && !onlyProjectType.IsChecked)
                {
                    SelectProjectType(onlyProjectType.Header, false);
                }
            }

            // Dropdown arrows appear only when there is more than one type to pick.
            SetDropdownVisibility(_model.AddNewProjectButton);
            SetDropdownVisibility(_model.AdminDownloadButton);
            SetDropdownVisibility(_model.AddlAdminDownloadButton);
        }

        /// <summary>
        /// Controllers that are not ButtonDropDownBase are left unchanged.
        /// </summary>
        private void SetDropdownVisibility(ButtonController controller)
        {
            var buttonDropDown = controller as ButtonDropDownBase;
            if (buttonDropDown != null)
            {
                buttonDropDown.IsDropDownIndicatorVisible = ProjectTypes.Count > 1;
            }
        }

        /// <summary>
        /// Fetches the estimate record for the profile first. Opening an existing project stops if
        /// that lookup fails. MaskedText is read again inside the callbacks, so the open uses
        /// whatever the box holds at that time.
        /// </summary>
        private void PrepForOpenOrAdd([NotNull] string profile, [NotNull] string companyType)
        {
            IsEstimateBusy = true;
            _model.GetEstimateRecord(profile, (result, estRec) =>
            {
                if (_model.Result == ProjectResult.ExistingProject && !result)
                {
                    IsEstimateBusy = false;
                    return;
                }

                _model.AdminDownloadHandler.OpenProject(
                    profile, MaskedText.Trim(), ProjType, ValType,
                    companyType, _model.Result, estRec, false,
                    (success, warning, valuationId) => // If ExternalXmlProject downloaded, what the val inspection Id for locating existing
                    {
                        IsEstimateBusy = false;

                        if (success)
                        {
                            // A new project is indexed with the valuation ID returned by the open,
                            // so it counts as existing from then on.
                            if (_model.Result == ProjectResult.NewProject)
                            {
                                AddToAllKnownProjects(new ProjInfo(MaskedText.Trim(), profile, ProjType, ValType, valuationId));
                            }

                            // The text is cleared and the change handler runs, so the debounce
                            // tick recomputes the buttons for an empty box.
                            Project = string.Empty;
                            _model.Xm8State.Xm8Tables.Estimate.PartialName = string.Empty;
                            HandleProjectTextBoxChanged(Project);
                            ResetAutoCompleteOptions();
                        }
                        else
                        {
                            // A failed open with no warning text shows the generic error only for
                            // new projects; an existing project fails silently.
                            if (!String.IsNullOrEmpty(warning))
                            {
                                SendWarning(warning);
                            }
                            else if (_model.Result == ProjectResult.NewProject)
                            {
                                SendWarning(RS.IDS_ERR_PROJ_NEW_UNKNOWN);
                            }
                        }
                    });
            });
        }

        /// <summary>
        /// Each row is cast to ProjectSLRow by the foreach, so every row must be one or null; null
        /// rows are skipped.
        /// </summary>
        internal void ItemsAdded(List<IPagedSmartListRow> addedProjectInfo)
        {
            foreach (ProjectSLRow row in addedProjectInfo)
            {
                if (row == null)
                {
                    continue;
                }

                AddNewEstimateToCache(row.ProjectTypeDisplay, row.Name);
            }
        }

        /// <summary>
        /// Accepts DeletionRow items directly and converts ProjectSLRow items into one; any other
        /// row type is ignored. Each deleted project is removed from both caches and its name is
        /// removed from auto-complete.
        /// </summary>
        internal void ItemsDeleted(List<IPagedSmartListRow> deletedProjectInfo)
        {
            foreach (var iRow in deletedProjectInfo)
            {
                DeletionRow row = iRow as DeletionRow;
                if (row == null)
                {
                    var projRow = iRow as ProjectSLRow;
                    if (projRow != null)
                    {
                        row = new DeletionRow()
                        {
                            Name = projRow.Name,
                            ProfileCode = projRow.ProfileCode,
                            ProjectType = projRow.ProjectType
                        };
                    }
                }

                if (row != null)
                {
                    // Built from name, profile and type only, and matched against stored entries
                    // with IsSameAs.
                    RemoveProjInfoFromEstimates(new ProjInfo(row.Name, row.ProfileCode,
                        (ProjectType)row.ProjectType));
                    AutoCompleteOptions.Remove(row.Name);
                }
            }
        }

        /// <summary>
        /// The query cache is keyed by query text, so lookup by project code there hits only
        /// entries stored under that exact text, such as those added by AddNewEstimateToCache.
        /// </summary>
        private void RemoveProjInfoFromEstimates(ProjInfo projToRemove)
        {
            RemoveProjInfoFromList(projToRemove, _allKnownExistingProjects);
            RemoveProjInfoFromList(projToRemove, _recentQueryResults);
        }

        /// <summary>
        /// Removes the first stored entry that IsSameAs the given one. When the code's list becomes
        /// empty the key is removed too, so ContainsKey no longer reports the code as existing.
        /// </summary>
        private void RemoveProjInfoFromList(ProjInfo projToRemove,
                                            Dictionary<string, List<ProjInfo>> dictionaryToRemoveFrom)
        {
            string projCode = projToRemove._projCode;

            List<ProjInfo> projCodeMatchingProjInfos;
            if (dictionaryToRemoveFrom.TryGetValue(projCode, out projCodeMatchingProjInfos))
            {
                var projInfoToRemove = projCodeMatchingProjInfos.FirstOrDefault(projInfo => projInfo.IsSameAs(projToRemove));
                projCodeMatchingProjInfos.Remove(projInfoToRemove);
                if (projCodeMatchingProjInfos.Count < 1)
                {
                    dictionaryToRemoveFrom.Remove(projCode);
                }
            }
        }

        /// <summary>
        /// Validates the user's credentials with the full version text. On failure, or when no
        /// instances come back, any message is shown and the flags are cleared. Otherwise the key
        /// of the first instance in dictionary enumeration order is used to request one estimate,
        /// for the trimmed text under the current profile. OnRecieveComplete clears the flags.
        /// </summary>
        private void RetrieveFromServerClicked()
        {
            IsEstimateBusy = true;
            IsLoadingFromOnlineMessageVisible = true;
            StatusMessage = RS.CHECKING_ONLINE_FOR_PROJECT;

            var userRec = _model.Xm8State.UserRecord;
            DataTransferService.ValidateCredentials(
                 userRec,
                 ProfileVersionData.GetFullVersionText(_model.Xm8State, true),
                  (success, errorMsg, dictOfInstances) =>
                  {
                      int instanceID = -1;
                      if (!success || (dictOfInstances == null) || (dictOfInstances.Count <= 0))
                      {
                          if (!String.IsNullOrEmpty(errorMsg))
                          {
                              SendWarning(errorMsg);
                          }

                          IsEstimateBusy = false;
                          IsLoadingFromOnlineMessageVisible = false;
                          return;
                      }

                      foreach (var instanceStringPair in dictOfInstances)
                      {
                          instanceID = instanceStringPair.Key;
                          break;
                      }

                      List<XfrDownloadData> downloadList = new List<XfrDownloadData>();
                      List<XfrDownloadItem> downloadItems = new List<XfrDownloadItem> { new XfrDownloadItem() { Code = MaskedText.Trim(), Profile = _model.Xm8State.ProfileCode } };
                      downloadList.Add(new XfrDownloadData { DataType = XfrDataType.ESTIMATE, Items = downloadItems.ToArray() });

                      DataTransferService.RecieveFromOnline(instanceID, userRec.Xid, downloadList,  OnRecieveComplete);

                  });
        }

        /// <summary>
        /// If nothing came back, the user is asked whether to request the project; on yes, an
        /// assignment request is generated and then downloaded through DownloadAndAccept. If items
        /// came back, each data type is transferred with progress, and the loop stops on cancel,
        /// abort or a refused progress update. The finally block ends progress and closes the
        /// tracker even if a transfer throws.
        /// </summary>
        private void OnRecieveComplete([NotNull] Dictionary<XfrDataType, XfrItems> itemsToTransfer, [CanBeNull] string path, [CanBeNull] string log)
        {
            IsEstimateBusy = false;
            IsLoadingFromOnlineMessageVisible = false;

            if (itemsToTransfer.Count <= 0)
            {
                var message = RS.ASSIGN_NOT_EXIST_ONLINE_LORDEVEX;
                Action<bool> requestProject = (requestAgain) =>
                {
                    if (requestAgain)
                    {
                        var smartObjectService = new SmartObjectService(_model.Xm8State);
                        smartObjectService.GenerateSmartObjectForRequestedAssignmentAsync(new RequestDataContract { ClaimNumber = MaskedText.Trim(), Code = _model.Xm8State.ProfileCode, Profile = _model.Xm8State.ProfileCode },
                    new RequestObjectType[] { RequestObjectType.Estimate },
                    (success, stamps, idNumbers) =>
                    {
                        // Registered before DownloadAndAccept is raised, so a choices message sent
                        // during the download reaches OpenChoicesWindow. That handler unregisters
                        // itself and so handles one message per request.
                        Messenger<RequestAssignmentChoicesMessage>.Get().Register(OpenChoicesWindow);

                        var communication = ControlCenterSingleton.Instance.XnetCommunication as XnetCommunicationViewModel;
                        if (DownloadAndAccept != null)
                        {
                            DownloadAndAccept(_model.Xm8State, communication, stamps, idNumbers,
                                wasDownloaded =>
                                {
                                    SendWarning(wasDownloaded
                                        ? RS.AUDIT_DOWNLOADED
                                        : RS.REQUESTED_NOT_EXIST_LORDEVEX);
                                });
                        }
                    });
                    }
                };

                AskYesNoQuestion(message, requestProject);
            }
            else
            {
                XfrTracker tracker = TrackerHelper.OpenTracker(RS.GLOBAL_RETRIEVE, _model.Xm8State.UserCode, ControlCenterSingleton.Instance.XfrDelegates);
                // Progress counts data types, not items: the total is the number of dictionary
                // entries, and the count increases by one after each transfer.
                int currentProgress = 0;
                ProgressHelpers.Begin(tracker.Prog, RS.GLOBAL_RETRIEVE, itemsToTransfer.Count(), AllowCancelEnum.Yes);
                try
                {
                    foreach (KeyValuePair<XfrDataType, XfrItems> kvp in itemsToTransfer)
                    {
                        XfrData xfrData = new XfrData(kvp.Key, _model.Xm8State, null, _model.Xm8State, new ConflictActions(),
                                                      null, XfrAction.Receive, XfrDestinationType.Online, path, null)
                        {
                            Items = kvp.Value,
                            Prog = tracker.Prog,
                            LogFunction = tracker.WriteLog,
                            Path = path ?? string.Empty,
                        };
                        tracker.List.Add(xfrData);

                        // A false return from CurrentItem means the user cancelled, so no further
                        // data types are transferred.
                        if (!ProgressHelpers.CurrentItem(xfrData.Prog, xfrData.DisplayName)) { break; }

                        XfrEngine xfrEngine = new XfrEngine(xfrData.SourceXm8State, xfrData.TargetXm8State, xfrData.ConflictActions);
                        xfrEngine.DoTransfer(xfrData);

                        if (xfrData.Aborted) { break; }

                        if (!ProgressHelpers.SetValue(xfrData.Prog, ++currentProgress)) { break; }
                    }
                }
                finally
                {
                    ProgressHelpers.End(tracker.Prog);
                    TrackerHelper.CloseTracker(null, _model.Xm8State.CoreTables.ProfileMethods, ApplicationData.Silent, false, RS.GLOBAL_RETRIEVE);
                }

                JalterelMessage.Instance().RefreshPriceList();
                JalterelMessage.Instance().RefreshProjectSL();
                JalterelMessage.Instance().RefreshXactNet();

                // The download folder is deleted recursively once the transfer and refreshes are
                // done.
                if (!String.IsNullOrEmpty(path))
                {
                    if (Directory.Exists(path))
                    {
                        Directory.Delete(path, true);
                    }
                }

                // Opens the retrieved project through the open-existing path, using the text still
                // in the box.
                OpenExistingClicked();
            }

        }

        /// <summary>
        /// Unregisters first so the handler runs once. Example: profile code P1 named Main is
        /// passed on as "P1-Main".
        /// </summary>
        private void OpenChoicesWindow(RequestAssignmentChoicesMessage message)
        {
            var mainMessenger = Messenger<RequestAssignmentChoicesMessage>.Get();
            mainMessenger.Unregister(OpenChoicesWindow);

            var profile = string.Format("{0}-{1}", SelectedProfile.ProfileCode, SelectedProfile.Name);
            SysAction.RunAction(OpenChoiceWindow, message.Doc, doc => message.Callback(doc, profile));
        }

        /// <summary>
        /// Menu click overload; it always moves focus to the project field afterwards.
        /// </summary>
        private void SelectProjectType([NotNull] object projType)
        {
            SelectProjectType(projType, true);
        }

        /// <summary>
        /// Checks exactly the items whose header equals the text and unchecks all others. Text that
        /// matches no header leaves everything unchecked, and ProjType then reads Standard.
        /// </summary>
        private void SelectProjectType([NotNull] object projType, bool setFocusToProjectFieldWhenDone)
        {
            if (projType == null)
            {
                projType = RS.GLOBAL_ESTIMATES;
            }

            var newType = projType.ToString();
            foreach (ContextMenuController cmc in ProjectTypes)
            {
                cmc.IsChecked = cmc.Header == newType;
            }

            SetSelectedProjectType(newType, setFocusToProjectFieldWhenDone);
        }

        /// <summary>
        /// Clears the flag on all five buttons before setting it, so exactly one of them is default
        /// when the controller is one of the five.
        /// </summary>
        private void SetDefaultButton([NotNull] ButtonController controller)
        {
            _model.AddNewProjectButton.IsDefault = false;
            _model.AdminDownloadButton.IsDefault = false;
            _model.AddlAdminDownloadButton.IsDefault = false;
            _model.MultiAdminDownloadButton.IsDefault = false;
            _model.OpenExistingButton.IsDefault = false;
            controller.IsDefault = true;
        }

        /// <summary>
        /// Disables open and add, lays out the buttons, and re-enables them only when the layout
        /// callback completes.
        /// </summary>
        private void SetFields_DontCareAboutAsync()
        {
            DisableAddOpen();

            SetFieldsAsync(EnableAddOpen);
        }

        /// <summary>
        /// Text, stripped project and character limit are read before the existence check. Existing
        /// codes show Open Existing, pick the ECS button by claim pattern and disable retrieve.
        /// Missing codes with database projects allowed disable Open Existing and hide Add New,
        /// then return before OnComplete, so the completion's enable step does not run in that
        /// case.
        /// </summary>
        private void SetFieldsAsync(Action OnComplete)
        {
            var maskedProject = MaskedText.Trim();
            var project = (StripMask(maskedProject) ?? String.Empty).TrimEnd();
            var maxChars = MaxEnterableChars();

            ProjectExistsAsync(maskedProject, exists =>
            {
                if (exists)
                {
                    _model.OpenExistingButton.IsVisible = true;
                    _model.AddNewProjectButton.IsVisible = false;
                    SetDefaultButton(_model.OpenExistingButton);

                    if (_model.Xm8State.CompanyType == CompanyTypeEnum.External)
                    {
                        if (!HideECS)
                        {
                            _model.AdminDownloadButton.IsVisible = false;
                            if (ClaimNumberMatchesECSPattern(ProjType, project))
                            {
                                _model.AddlAdminDownloadButton.IsVisible = true;
                                _model.MultiAdminDownloadButton.IsVisible = false;
                            }
                            else
                            {
                                _model.AddlAdminDownloadButton.IsVisible = false;
                                _model.MultiAdminDownloadButton.IsVisible = true;
                            }
                        }
                        else
                        {
                            _model.AdminDownloadButton.IsVisible = false;
                            _model.AddlAdminDownloadButton.IsVisible = false;
                            _model.MultiAdminDownloadButton.IsVisible = false;
                        }
                    }

                    if (_model.RetrieveFromServerButton != null)
                    {
                        _model.RetrieveFromServerButton.IsEnabled = false;
                    }
                }
                else
                {
                    if (_model.Xm8State.IsAvailable(AvailableEnum.AllowDatabaseProject))
                    {
                        _model.OpenExistingButton.IsEnabled = false;
                        _model.AddNewProjectButton.IsVisible = false;
                        return;
                    }
                    else
                    {
                        _model.OpenExistingButton.IsVisible = false;

                        if (Profiles.Count > 0)
                        {
                            _model.AddNewProjectButton.IsVisible = true;
                            SetDefaultButton(_model.AddNewProjectButton);
                        }
                        else
                        {
                            _model.AddNewProjectButton.IsVisible = false;
                        }
                    }

                    if (_model.Xm8State.CompanyType == CompanyTypeEnum.External)
                    {
                        if (!HideECS)
                        {
                            if (ClaimNumberMatchesECSPattern(ProjType, project))
                            {
                                _model.AdminDownloadButton.IsVisible = true;
                                _model.AddlAdminDownloadButton.IsVisible = false;
                                _model.MultiAdminDownloadButton.IsVisible = false;
                                SetDefaultButton(_model.AdminDownloadButton);
                            }
                            else
                            {
                                // Example: with a limit of 12, a valuation project over 11
                                // characters, or any other over 10, makes Add New the default
                                // instead of the multi-download button.
                                int extraCharacters = (ProjType == ProjectType.Valuation) ? 1 : 2;

                                _model.AdminDownloadButton.IsVisible = false;
                                _model.AddlAdminDownloadButton.IsVisible = false;
                                _model.MultiAdminDownloadButton.IsVisible = true;
                                if (project.Length > (maxChars - extraCharacters))
                                {
                                    SetDefaultButton(_model.AddNewProjectButton);
                                }
                                else
                                {
                                    SetDefaultButton(_model.MultiAdminDownloadButton);
                                }
                            }
                        }
                        else
                        {
                            _model.AdminDownloadButton.IsVisible = false;
                            _model.AddlAdminDownloadButton.IsVisible = false;
                            _model.MultiAdminDownloadButton.IsVisible = false;
                            SetDefaultButton(_model.AddNewProjectButton);
                        }

                        if (_model.RetrieveFromServerButton != null)
                        {
                            // Example: with a limit of 12, retrieve is enabled once the stripped
                            // project reaches 10 characters.
                            _model.RetrieveFromServerButton.IsEnabled = project.Length >= maxChars - 2;
                        }
                    }
                }

                SysAction.RunAction(OnComplete);
            });
        }

        /// <summary>
        /// True only when the stripped claim is exactly 9 characters and the mask text has no space
        /// once trailing spaces are trimmed. For Valuation the mask's last character is dropped
        /// first. Example: "123456789" passes, while "1234 5678" fails because of the inner space.
        /// </summary>
        private bool ClaimNumberMatchesECSPattern(ProjectType type, string claimNum)
        {
            var claimNumberMask = MaskedText;
            if (type == ProjectType.Valuation)
            {
                claimNumberMask = (MaskedText.Length > 0) ? MaskedText.Substring(0, MaskedText.Length - 1) : string.Empty;
            }

            if ((claimNum.Length == 9) && !(claimNumberMask.TrimEnd().Contains(" ")))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Answers only from the caches and never queries. A code in the index gives true. Empty
        /// text, or a code reported missing within the last 300 seconds, gives false. Otherwise the
        /// code is not in the index, so it is stamped missing now and false is reported. Example: a
        /// code stamped at 10:00:00 is answered from the cache at 10:03:00 and restamped at
        /// 10:06:00.
        /// </summary>
        private void ProjectExistsAsync(string projCode, Action<bool> callback)
        {
            if (!String.IsNullOrEmpty(projCode) && _allKnownExistingProjects.ContainsKey(projCode))
            {
                callback(true);
                return;
            }

            DateTime whenLastChecked;
            if (String.IsNullOrEmpty(projCode) || (_queriedProjectsThatDontExist.TryGetValue(projCode, out whenLastChecked) &&
                DateTime.UtcNow < (whenLastChecked + TimeSpan.FromSeconds(SECONDS_TO_CACHE_QUERY_RESULT))))
            {
                callback(false);
                return;
            }

            bool exists = _allKnownExistingProjects.ContainsKey(projCode);
            if (!exists)
            {
                if (_queriedProjectsThatDontExist.ContainsKey(projCode))
                {
                    _queriedProjectsThatDontExist[projCode] = DateTime.UtcNow;
                }
                else
                {
                    _queriedProjectsThatDontExist.Add(projCode, DateTime.UtcNow);
                }
            }

            SysAction.RunAction(callback, exists);
        }

        public void SetFocus()
        {
            SysAction.RunAction(SetFocusOnProjectTextBox);
        }

        /// <summary>
        /// Writes the selected profile, the project type, the valuation type (only for Valuation)
        /// and the company (only with multiple company profiles and a non-empty value) into the
        /// last-used records. Old values are captured before each write. The state is saved only
        /// when a compared value differs; otherwise onComplete runs with null. SelectedProfile must
        /// be non-null.
        /// </summary>
        private void SetLastUsed([NotNull] Action<string> onComplete)
        {
            var profile = _model.Xm8State;

            var userLastUsed = profile.UserLastUsed;
            var oldProfile = userLastUsed.ProjectProfile;
            userLastUsed.ProjectProfile = SelectedProfile.ProfileCode;

            var profileLastUsed = profile.ProfileLastUsed;
            var oldProjectType = profileLastUsed.ProjectType;
            profileLastUsed.ProjectType = (int)ProjType;

            var oldValType = profileLastUsed.ValuationType;
            if (ProjType == ProjectType.Valuation)
            {
                profileLastUsed.ValuationType = (int)ValType;
            }

            var newCompanyProfile = _model.CompType;
            var oldCompanyType = profileLastUsed.ProfileCompany;
            if (profile.IsAvailable(AvailableEnum.MultipleCompanyProfile) && newCompanyProfile.Length > 0)
            {
                profileLastUsed.ProfileCompany = newCompanyProfile;
            }

            // Only save when something changed.
            if (newCompanyProfile != oldCompanyType ||
                oldValType != profileLastUsed.ValuationType ||
                oldProjectType != profileLastUsed.ProjectType ||
                oldProfile != userLastUsed.ProjectProfile)
            {
                _model.SaveXm8State(onComplete);
                return;
            }

            SysAction.RunAction(onComplete, null);
        }

        /// <summary>
        /// Clears Project, which notifies only if it was not already empty, then asks the view to
        /// focus the text box.
        /// </summary>
        public void DoClearProjectTextBox()
        {
            Project = string.Empty;

            SysAction.RunAction(SetFocusOnProjectTextBox);
        }
        #endregion

        #region Setup Methods

        /// <summary>
        /// Adds every button to AdminDownloadButtonList in a fixed order. The two ECS split buttons
        /// start hidden. Multi-download and retrieve start visible only for external companies. Add
        /// New starts with its dropdown arrow off until PopulateProjectTypes decides.
        /// </summary>
        private void SetupButtons()
        {
            bool isExternal = _model.Xm8State.CompanyType == CompanyTypeEnum.External;

            _model.AdminDownloadButton = new ButtonSplitController(true, RS.GLOBAL_ECS_DOWNLOAD,
                AdminDownloadClicked, ProjectTypes, null) { Width = BUTTON_WIDTH, Margin = new Thickness(0), IsVisible = false };
            _model.AddlAdminDownloadButton = new ButtonSplitController(true, RS.GLOBAL_ADDL_ECS_DOWNLOAD,
                AdminDownloadClicked, ProjectTypes, null) { Width = BUTTON_WIDTH, Margin = new Thickness(0), IsVisible = false };
            _model.AdminDownloadButtonList.CreateButton(_model.AdminDownloadButton);
            _model.AdminDownloadButtonList.CreateButton(_model.AddlAdminDownloadButton);
            _model.MultiAdminDownloadButton = new ButtonController(true, RS.GLOBAL_MULT_ECS_DOWNLOAD, MultiAdminClicked) { Width = BUTTON_WIDTH, Margin = new Thickness(0), IsVisible = isExternal };
            _model.AdminDownloadButtonList.CreateButton(_model.MultiAdminDownloadButton);

            _model.AddNewProjectButton = new ButtonSplitController(true, RS.ADD_NEW_PROJECT, AddNewProjectClicked, ProjectTypes, null) { Width = BUTTON_WIDTH, Margin = new Thickness(0), IsDropDownIndicatorVisible = false };
            _model.AdminDownloadButtonList.CreateButton(_model.AddNewProjectButton);

            _model.OpenExistingButton = new ButtonController(true, RS.OPEN_EXISTING_PROJECT, OpenExistingClicked) { Width = BUTTON_WIDTH, Margin = new Thickness(0), IsVisible = false };
            _model.AdminDownloadButtonList.CreateButton(_model.OpenExistingButton);

            _model.RetrieveFromServerButton = new ButtonController(true, RS.RETRIEVE_FROM_JALTEREL_ONLINE, RetrieveFromServerClicked) { Width = BUTTON_WIDTH, Margin = new Thickness(0), IsVisible = isExternal };
            _model.AdminDownloadButtonList.CreateButton(_model.RetrieveFromServerButton);

            ClearTextBox = new RelayCommand(DoClearProjectTextBox);
        }

        /// <summary>
        /// Does nothing without a profile. After the profile change the menu is rebuilt with
        /// Estimate checked, then ValType is set and then ProjType. Example for Valuation with
        /// Commercial: ValType sees ProjType Standard and checks only the base commercial item.
        /// ProjType Valuation then unchecks Estimate and the 360 items, and the selection reads the
        /// commercial header.
        /// </summary>
        private void SetupForProfile()
        {
            if (SelectedProfile == null)
            {
                return;
            }

            ChangeProfile(SelectedProfile.ProfileCode, () =>
            {
                PopulateProjectTypes();
                ValType = (ValuationType)_model.Xm8State.ProfileLastUsed.ValuationType;
                ProjType = (ProjectType)_model.Xm8State.ProfileLastUsed.ProjectType;
                SelectProjectType(GetMenuSelectedString(), false);
                IsProfileBusy = false;

                SysAction.RunAction(SetFocusToProfiles);
            });
        }
        #endregion

        #region Visible API Methods

        [CanBeNull]
        private string StripMask([CanBeNull] string maskedText)
        {
            // This rewrite happens only when the state reports PreventJalterelClaimID. For types
            // other than Estimate and FEMA flood, the last character of the mask is dropped first,
            // and then all hyphens are removed. For example, a valuation entry "12-34-56V" becomes
            // "123456". An empty or null input is returned as given.
            if (!String.IsNullOrEmpty(maskedText) && _model.Xm8State.IsAvailable(AvailableEnum.PreventJalterelClaimID))
            {
                if (_model.SelectedProjectType != RS.GLOBAL_ESTIMATE && _model.SelectedProjectType != RS.GLOBAL_FEMA_FLOOD)
                {
                    // A one-character input becomes empty here, before the hyphens are removed.
                    maskedText = maskedText.Substring(0, maskedText.Length - 1);
                }
                maskedText = maskedText.Replace("-", String.Empty);
            }

            return maskedText;
        }

        /// <summary>
        /// False when either name is null or empty, or when both have the same length; true only
        /// for two non-empty names of different lengths. Example: "ABC" and "ABCDEFGH" give true,
        /// "ABC" and "XYZ" give false.
        /// </summary>
        private bool isCustomProjectName([CanBeNull] string oldProjectName, [CanBeNull] string newProjectName)
        {
            if (String.IsNullOrEmpty(oldProjectName) ||
                String.IsNullOrEmpty(newProjectName) ||
                oldProjectName.Length == newProjectName.Length)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The valuation flag is true only for Valuation, not Valuation360. Status Ok means valid,
        /// and the reason text is passed through unchanged.
        /// </summary>
        private void ValidateFieldsAsync([NotNull] Action<bool, string> onComplete)
        {
            ProjectNameValidation.ValidateProjectNameAsync(ProjType == ProjectType.Valuation,
                                                           MaskedText.Trim(), SelectedProfile.ProfileCode, _model.Xm8State, (status, projCode, reason) =>
                                                           {
                                                               bool valid = status == ProjectNameStatusEnum.Ok;
                                                               SysAction.RunAction(onComplete, valid, reason);
                                                           });
        }

        [NotNull]
        public ButtonListModel AdminDownloadButtonList
        {
            get { return _model.AdminDownloadButtonList; }
        }

        [NotNull]
        public ObservableCollection<string> AutoCompleteOptions { get; private set; }

        /// <summary>
        /// The LINQ projection is lazy, so the index is read when doReset enumerates it. That can
        /// happen later through BeginInvoke, and the list then reflects the index at that time, in
        /// dictionary order.
        /// </summary>
        private void ResetAutoCompleteOptions()
        {
            var projectNames = _allKnownExistingProjects.Select(kvp => kvp.Key);
            Action doReset = () =>
            {
                AutoCompleteOptions.Clear();

                foreach (var projectName in projectNames)
                {
                    AutoCompleteOptions.Add(projectName);
                }
            };

            if (_dispatcher.CheckAccess())
            {
                doReset();
            }
            else
            {
                _dispatcher.BeginInvoke(doReset);
            }
        }

        /// <summary>
        /// Each of the three flag setters raises the IsBusy change, so the view re-reads this
        /// combined value.
        /// </summary>
        public bool IsBusy
        {
            get { return IsProfileBusy || IsEstimateBusy || IsNewProjectWindowBusyOpening; }
        }

        public bool IsEstimateBusy
        {
            get { return _model.IsEstimateBusy; }
            set
            {
                _model.IsEstimateBusy = value;
                OnChange("IsBusy");
            }
        }

        public bool IsProfileBusy
        {
            get { return _model.IsProfileBusy; }
            set
            {
                _model.IsProfileBusy = value;
                OnChange("IsBusy");
            }
        }

        public bool IsNewProjectWindowBusyOpening
        {
            get { return _isNewProjectWindowBusyOpening; }
            set
            {
                _isNewProjectWindowBusyOpening = value;
                OnChange("IsBusy");
            }
        }

        /// <summary>
        /// Shown together with StatusMessage during ECS and online retrieval.
        /// </summary>
        public bool IsLoadingFromOnlineMessageVisible
        {
            get { return _isLoadingFromOnlineMessageVisible; }
            set
            {
                _isLoadingFromOnlineMessageVisible = value;
                OnChange(() => IsLoadingFromOnlineMessageVisible);
            }
        }

        [NotNull]
        public string StatusMessage
        {
            get { return _statusMessage; }
            private set
            {
                _statusMessage = value;
                OnChange("StatusMessage");
            }
        }

        public bool IsProfileVisible
        {
            get { return _model.IsProfileVisible; }
            set
            {
                _model.IsProfileVisible = value;
                OnChange("IsProfileVisible");
            }
        }

        /// <summary>
        /// True when any checked item is not Estimate, FEMA flood or a 360 header, which in
        /// practice means a checked base valuation item.
        /// </summary>
        private bool IsValuationChecked
        {
            get
            {
                return (ProjectTypes.Any(item => item.Header != RS.GLOBAL_ESTIMATE &&
                                                 item.Header != RS.GLOBAL_FEMA_FLOOD &&
                                                 item.Header != RS.XV_RESIDENTIAL_360 &&
                                                 item.Header != RS.XV_COMMERCIAL_360 &&
                                                 item.Header != RS.XV_AGRICULTURAL_360 &&
                                                 item.Header != RS.XV_CONDOBAREWALL_360 &&
                                                 item.Header != RS.XV_CONDOASBUILT_360 &&
                                                 item.Header != RS.XV_MANUFACTUREDHOME_360 &&
                                                 item.IsChecked));
            }
        }

        private bool IsFemaFloodChecked
        {
            get { return (ProjectTypes.Any(item => item.Header == RS.GLOBAL_FEMA_FLOOD && item.IsChecked)); }
        }

        /// <summary>
        /// The raw box text including mask characters; Project holds the stripped code.
        /// </summary>
        [NotNull]
        public string MaskedText
        {
            get { return _model.MaskedText; }
            set { _model.MaskedText = value; }
        }

        [NotNull]
        public BatchObservableCollection<ProfileItem> Profiles
        {
            get { return _profiles; }
            set
            {
                _profiles = value;

                OnChange("Profiles");
            }
        }

        /// <summary>
        /// Raises a change only when the value actually differs.
        /// </summary>
        [NotNull]
        public string Project
        {
            get { return _model.Project; }
            set
            {
                if (_model.Project != value)
                {
                    _model.Project = value;
                    OnChange("Project");
                }
            }
        }

        [NotNull]
        public string ProjectMask
        {
            get { return _model.ProjectMask; }
            set
            {
                _model.ProjectMask = value;
                OnChange("ProjectMask");
            }
        }

        [NotNull]
        public ObservableCollection<ContextMenuController> ProjectTypes
        {
            get { return _model.ProjectTypes; }
        }

        /// <summary>
        /// The getter tests in order: base valuation, FEMA flood, any 360 item, then Standard. The
        /// setter for Valuation or Valuation360 only unchecks other families and checks nothing
        /// itself. The ValType setter is the one that checks the matching item.
        /// </summary>
        internal ProjectType ProjType
        {
            get
            {
                if (IsValuationChecked)
                {
                    return ProjectType.Valuation;
                }

                if (IsFemaFloodChecked)
                {
                    return ProjectType.FemaFlood;
                }

                if (ProjectTypes.Any(item => (item.Header == RS.XV_RESIDENTIAL_360 ||
                                              item.Header == RS.XV_COMMERCIAL_360 ||
                                              item.Header == RS.XV_AGRICULTURAL_360 ||
                                              item.Header == RS.XV_CONDOBAREWALL_360 ||
                                              item.Header == RS.XV_CONDOASBUILT_360 ||
                                              item.Header == RS.XV_MANUFACTUREDHOME_360) && item.IsChecked))
                {
                    return ProjectType.Valuation360;
                }

                return ProjectType.Standard;
            }
            set
            {
                if (value == ProjectType.FemaFlood)
                {
                    foreach (ContextMenuController cmc in ProjectTypes)
                    {
                        cmc.IsChecked = cmc.Header == RS.GLOBAL_FEMA_FLOOD;
                    }
                }
                else if (value == ProjectType.Valuation)
                {
                    foreach (ContextMenuController cmc in ProjectTypes)
                    {
                        if (cmc.Header == RS.GLOBAL_ESTIMATE
                            || cmc.Header == RS.XV_RESIDENTIAL_360
                            || cmc.Header == RS.XV_COMMERCIAL_360
                            || cmc.Header == RS.XV_AGRICULTURAL_360
                            || cmc.Header == RS.XV_CONDOBAREWALL_360
                            || cmc.Header == RS.XV_CONDOASBUILT_360
                            || cmc.Header == RS.XV_MANUFACTUREDHOME_360)
                        {
                            cmc.IsChecked = false;
                        }
                    }
                }
                else if (value == ProjectType.Valuation360)
                {
                    foreach (ContextMenuController cmc in ProjectTypes)
                    {
                        if (cmc.Header == RS.GLOBAL_ESTIMATE
                            || cmc.Header == RS.XV_RESIDENTIAL
                            || cmc.Header == RS.XV_COMMERCIAL
                            || cmc.Header == RS.XV_AGRICULTURAL
                            || cmc.Header == RS.XV_CONDOBAREWALL
                            || cmc.Header == RS.XV_CONDOASBUILT
                            || cmc.Header == RS.XV_MANUFACTUREDHOME)
                        {
                            cmc.IsChecked = false;
                        }
                    }
                }
                else
                {
                    foreach (ContextMenuController cmc in ProjectTypes)
                    {
                        cmc.IsChecked = cmc.Header == RS.GLOBAL_ESTIMATE;
                    }
                }
            }
        }

        /// <summary>
        /// Null is ignored. Any non-null value, even the current one, runs SetupForProfile. The
        /// change notice can fire before an asynchronous profile change has finished.
        /// </summary>
        public ProfileItem SelectedProfile
        {
            get { return _model.SelectedProfile; }
            set
            {
                if (value != null)
                {
                    _model.SelectedProfile = value;
                    IsProfileBusy = true;
                    SetupForProfile();
                    OnChange("SelectedProfile");
                }
            }
        }

        /// <summary>
        /// The mask takes the database form for every type except Estimate and FEMA flood, the 360
        /// types included. IsProfileBusy stays set until the last-used save completes and the
        /// buttons are laid out again.
        /// </summary>
        private void SetSelectedProjectType([CanBeNull] string value, bool setFocusToProjectFieldWhenDone)
        {
            _model.SelectedProjectType = value;
            var enableDatabaseProject = value != null && (value != RS.GLOBAL_ESTIMATE && value != RS.GLOBAL_FEMA_FLOOD);

            ProjectMask = ProjectUtils.GetProjCodeMask(enableDatabaseProject, _model.Xm8State.IsAvailable(AvailableEnum.PreventJalterelClaimID));

            IsProfileBusy = true;
            SetLastUsed((result) =>
            {
                IsProfileBusy = false;
                SetFields_DontCareAboutAsync();
                if (setFocusToProjectFieldWhenDone)
                {
                    SetFocus();
                }
            });
        }

        /// <summary>
        /// The getter maps the first checked header, treating a base header and its 360 header the
        /// same. The setter picks the 360 or base header from the current ProjType and checks only
        /// that item. Unknown maps to an empty header, which unchecks everything.
        /// </summary>
        internal ValuationType ValType
        {
            get
            {
                var val = string.Empty;
                foreach (ContextMenuController cmc in ProjectTypes.Where(item => item.IsChecked))
                {
                    val = cmc.Header;
                    break;
                }

                if (val == RS.XV_RESIDENTIAL || val == RS.XV_RESIDENTIAL_360)
                {
                    return ValuationType.Residential;
                }
                if (val == RS.XV_COMMERCIAL || val == RS.XV_COMMERCIAL_360)
                {
                    return ValuationType.Commercial;
                }
                if (val == RS.XV_AGRICULTURAL || val == RS.XV_AGRICULTURAL_360)
                {
                    return ValuationType.Agricultural;
                }
                if (val == RS.XV_CONDOBAREWALL || val == RS.XV_CONDOBAREWALL_360)
                {
                    return ValuationType.CondoBareWallsIn;
                }
                if (val == RS.XV_CONDOASBUILT || val == RS.XV_CONDOASBUILT_360)
                {
                    return ValuationType.CondoAsBuilt;
                }
                if (val == RS.XV_MANUFACTUREDHOME || val == RS.XV_MANUFACTUREDHOME_360)
                {
                    return ValuationType.ManufacturedHome;
                }
                
                return ValuationType.Unknown;
            }
            set
            {
                string newValType = string.Empty;

                if (value == ValuationType.Residential)
                {
                    newValType = ProjType == ProjectType.Valuation360 ? RS.XV_RESIDENTIAL_360 : RS.XV_RESIDENTIAL;
                }
                if (value == ValuationType.Commercial)
                {
                    newValType = ProjType == ProjectType.Valuation360 ? RS.XV_COMMERCIAL_360 : RS.XV_COMMERCIAL;
                }
                if (value == ValuationType.Agricultural)
                {
                    newValType = ProjType == ProjectType.Valuation360 ? RS.XV_AGRICULTURAL_360 : RS.XV_AGRICULTURAL;
                }
                if (value == ValuationType.CondoBareWallsIn)
                {
                    newValType = ProjType == ProjectType.Valuation360 ? RS.XV_CONDOBAREWALL_360 : RS.XV_CONDOBAREWALL;
                }
                if (value == ValuationType.CondoAsBuilt)
                {
                    newValType = ProjType == ProjectType.Valuation360 ? RS.XV_CONDOASBUILT_360 : RS.XV_CONDOASBUILT;
                }
                if (value == ValuationType.ManufacturedHome)
                {
                    newValType = ProjType == ProjectType.Valuation360 ? RS.XV_MANUFACTUREDHOME_360 : RS.XV_MANUFACTUREDHOME;
                }

                foreach (ContextMenuController cmc in ProjectTypes)
                {
                    cmc.IsChecked = cmc.Header == newValType;
                }
            }
        }
        #endregion
        #region Auto Complete

        /// <summary>
        /// Manipulates the Project, ProjType, and ValType given the textbox has focus and the up or down key was pressed
        /// </summary>
        /// <param name="down"><code>True</code> means that the down key was pressed as opposed to the up key (False).</param>
        public void ProjectUpDownKeyPressed(bool down)
        {
            // IndexOf gives -1 when Project is not in the list, so Down selects index 0, and Up
            // goes to -2, which is clamped to 0. Movement stops at the ends without wrapping: with
            // 3 options at index 2, Down stays at 2. ValType is set before ProjType so that
            // ProjType's unchecking applies last.
            var indexOf = AutoCompleteOptions.IndexOf(Project);

            int shift = down ? 1 : -1;
            int newIndex = indexOf + shift;

            var options = AutoCompleteOptions.Count;
            if (options < 1)
            {
                return;
            }

            if (newIndex >= options)
            {
                newIndex = options - 1;
            }

            if (newIndex < 0)
            {
                newIndex = 0;
            }

            var updatedProjCode = AutoCompleteOptions[newIndex];

            var firstProjInfo = GetFirstProjInfo(updatedProjCode);

            if (firstProjInfo != null)
            {
                var projInfo = firstProjInfo.Value;
                ValType = projInfo._valType;
                ProjType = projInfo._projType;
            }

            Project = updatedProjCode;
        }

        /// <summary>
        /// Returns the first stored entry for the code, or null when the code has no list or its
        /// list is empty.
        /// </summary>
        private ProjInfo? GetFirstProjInfo(string name)
        {
            var projInfosToSearch = GetMatchingProjInfos(name);

            return ((projInfosToSearch != null) && (projInfosToSearch.Count > 0)) ? projInfosToSearch[0] : (ProjInfo?)null;
        }

        /// <summary>
        /// Returns the stored list itself, so callers see later changes to the index.
        /// </summary>
        [CanBeNull]
        private List<ProjInfo> GetMatchingProjInfos(string name)
        {
            List<ProjInfo> projInfosToSearch;
            if (!_allKnownExistingProjects.TryGetValue(name, out projInfosToSearch))
            {
                return null;
            }

            return projInfosToSearch;
        }
        #endregion

        #region Event Handlers


        /// <summary>
        /// Clears the busy-opening flag, which allows another Add New with empty text.
        /// </summary>
        public void NewProjectWindowPoppedUp(object obj, RoutedEventArgs args)
        {
            IsNewProjectWindowBusyOpening = false;
        }

        /// <summary>
        /// Unhooks both tick handlers and drops the timers so they no longer call into this
        /// presenter.
        /// </summary>
        public void CleanUp()
        {
            _textChangingTimer.Tick -= OnTextChangeTimerTick;
            _textChangingTimer = null;
            _localCacheSanitationEngineerTimer.Tick -= CleanUpStaleCachedItems;
            _localCacheSanitationEngineerTimer = null;
        }
        #endregion Event Handlers

        #region Methods

        #region Public Methods

        /// <summary>
        /// Notifications are suppressed while filling. Each profile matching the last-used code is
        /// selected as it is seen, running SetupForProfile. Otherwise the first profile is used;
        /// with no profiles that is null, which the setter ignores. Zero profiles also hide Add
        /// New.
        /// </summary>
        public void PopulateProfiles()
        {
            int i = 0;
            Profiles = new BatchObservableCollection<ProfileItem>();
            Profiles.SuppressNotifications();
            var lastUsedProfileCode = _model.Xm8State.UserLastUsed.ProjectProfile;
            var potentialProfiles = _model.PopulateProfiles();
            foreach (var p in potentialProfiles)
            {
                ++i;
                Profiles.Add(p);
                if (p.ProfileCode == lastUsedProfileCode)
                {
                    SelectedProfile = p;
                }
            }
            if(SelectedProfile == null)
            {
                SelectedProfile = potentialProfiles.FirstOrDefault();
            }
            Profiles.StopSuppressingNotifications();
            // Example: with one profile the picker is hidden, and with two it is shown.
            IsProfileVisible = i > 1;

            if (i < 1)
            {
                _model.AddNewProjectButton.IsVisible = false;
            }

            IsProfileBusy = false;
        }
        #endregion Public Methods
        #endregion Methods

    }
}
