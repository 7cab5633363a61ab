using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Core.Analytics.Windows;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Windows;

using Shared.Logging;

using Jalterel.Core.Project;

using Ixrerio.Busi;
using Ixrerio.Busi.Windows;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Global;
using Ixrerio.MP.Low;

namespace Ixrerio.MP.ControlCenter.Model
{
    /// <summary>
    /// IModel implmentation for the project filter window.
    /// </summary>
    public class ProjectFilterModel : IModel
    {
        /// <summary>
        /// Value of the assignments project type chip.
        /// </summary>
        private const string Assignment = "asign";

        #region Public Properties

        #region FilterName
        /// <summary>
        /// The name of the filter. Setting it also updates the name in the filter doc.
        /// </summary>
        public string FilterName
        {
            get => _currentRecord.Code;
            set
            {
                _currentRecord.Code = value;

                // Update the doc name in the filter.
                Filter.Name = value;
            }
        }
        #endregion FilterName

        /// <summary>
        /// Original data for the filter. This will only be populated if the dialog is being
        /// called for editing purposes.
        /// </summary>
        public UserDataData OriginalData { get; private set; }

        /// <summary>
        /// Returns the original name of the filter.
        /// </summary>
        public string OrigName => OriginalData?.Code ?? string.Empty;

        /// <summary>
        /// Returns whether this is an edit of a filter or a new one.
        /// </summary>
        public bool IsEdit => OriginalData != null;

        /// <summary>
        /// Returns whether the filter dialog was accepted.
        /// </summary>
        public bool DialogAccepted { get; set; }

        /// <summary>
        /// Returns whether the filter name was changed or not. This is only applicable during
        /// edit.
        /// </summary>
        public bool NameChanged => IsEdit && OrigName != FilterName;

        /// <summary>
        /// Returns whether it is a range or a filter such as: last 30 days.
        /// </summary>
        public bool RangeSelected { get; set; }

        /// <summary>
        /// Returns whether this filter is a duplicate of the filter you are trying to edit right now.
        /// If this is the case, then you will repopulate the dialog with the User data you were originally
        /// dealing with.
        /// </summary>
        public bool Duplicate { get; set; }

        /// <summary>
        /// Determines whether to delete the user data filter.
        /// </summary>
        public bool Delete { get; set; }

        /// <summary>
        /// Returns whether this model supports the cloud.
        /// </summary>
        public bool IsCloud { get; private set; }

        /// <summary>
        /// Returns the project filter for the current user data filter.
        /// </summary>
        public ProjFilterDoc Filter => _currentRecord.Doc as ProjFilterDoc;

        /// <summary>
        /// Returns the end date for the filter.
        /// </summary>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Returns the start date for the filter.
        /// </summary>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Returns the owner search values for the filter.
        /// </summary>
        public ObservableCollection<FilterChipItem> OwnerSearchItems { get; set; }

        /// <summary>
        /// Returns the selected owner values for the filter.
        /// </summary>
        public ObservableCollection<FilterChipItem> OwnerSelectedItems { get; set; }

        /// <summary>
        /// Returns the profile search values for the filter.
        /// </summary>
        public ObservableCollection<FilterChipItem> ProfileSearchItems { get; set; }

        /// <summary>
        /// Returns the profile selected values for the filter.
        /// </summary>
        public ObservableCollection<FilterChipItem> ProfileSelectedItems { get; set; }

        /// <summary>
        /// Returns the project status search values for the filter.
        /// </summary>
        public ObservableCollection<FilterChipItem> ProjectStatusSearchItems { get; set; }

        /// <summary>
        /// Returns the project status selected values for the filter.
        /// </summary>
        public ObservableCollection<FilterChipItem> ProjectStatusSelectedItems { get; set; }

        /// <summary>
        /// Returns the project type search values for the filter.
        /// </summary>
        public ObservableCollection<FilterChipItem> ProjectTypeSearchItems { get; set; }

        /// <summary>
        /// Returns the project type selected values for the filter.
        /// </summary>
        public ObservableCollection<FilterChipItem> ProjectTypeSelectedItems { get; set; }

        /// <summary>
        /// The selected project type values, or every offered one when none is selected.
        /// </summary>
        private ObservableCollection<FilterChipItem> ProjectTypeFilterItems =>
            ProjectTypeSelectedItems.Count == 0 ? ProjectTypeSearchItems : ProjectTypeSelectedItems;

        /// <summary>
        /// Returns the time period search values for the filter.
        /// </summary>
        public ObservableCollection<FilterChipItem> TimePeriodSearchItems { get; set; }

        /// <summary>
        /// Returns the time period selected value for the filter.
        /// </summary>
        public FilterChipItem TimePeriodSelectedItem { get; set; }

        /// <summary>
        /// Returns the IXm8State.
        /// </summary>
        public IXm8State Xm8State { get; private set; }

        #endregion Public Properties

        #region Private Properties

        /// <summary>
        /// Stores the current chip of the user.
        /// </summary>
        private FilterChipItem _currentChip = null;

        /// <summary>
        /// Stores the current cloud user chip.
        /// </summary>
        private FilterChipItem _curUserChip = null;

        /// <summary>
        /// Stores the current filter.
        /// </summary>
        private UserDataRecord _currentRecord = null;

        #endregion Private Properties

        #region Constructor

        /// <summary>
        /// The initializing constructor for the ProjectFilterModel.
        /// </summary>
        /// <param name="originalData">The data to initialize with.
        /// Null when intialize from start.</param>
        /// <param name="filter">The doc filter to retrieve data from.</param>
        /// <param name="xm8State">The current global Xm8State.</param>
        /// <param name="isCloud">Determines whether it is a cloud project.</param>
        public ProjectFilterModel(UserDataData originalData, ProjFilterDoc filter, IXm8State xm8State, bool isCloud)
        {
            Xm8State = xm8State;
            IsCloud = isCloud;
            Initialize (originalData, filter);
        }
        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Initializes the project filteration model.
        /// </summary>
        /// <param name="originalData">The data to initialize with.
        /// Null when intialize from start.</param>
        /// <param name="filter">The doc filter to retrieve data from.</param>
        public void Initialize(UserDataData originalData, ProjFilterDoc filter)
        {
            // Both fields are cleared first so that a second call, for example to repopulate after
            // a duplicate, does not keep the record or the edit state from an earlier call.
            OriginalData = null;
            _currentRecord = null;

            if (originalData != null)
            {
                // A separate copy is kept as the edit baseline, so OrigName and NameChanged
                // compare against the values that were loaded.
                OriginalData = new UserDataData(originalData);

                UserDataRecord newRecord = new UserDataRecord();

                string reason;
                if (newRecord.FromData(originalData, out reason))
                {
                    ProjFilterDoc newDoc = new ProjFilterDoc();

                    // The doc is cloned into a fresh ProjFilterDoc. This way the record always
                    // holds that type, and the Filter cast does not return null. If parsing or
                    // cloning fails, the passed filter is used and a new record is built below.
                    if (newDoc.CloneReferenceFrom(newRecord.Doc))
                    {
                        filter = newDoc;

                        // The doc name is kept in step with the record code, as the FilterName
                        // setter also does.
                        filter.Name = originalData.Code;
                        newRecord.Doc = filter;

                        _currentRecord = newRecord;
                    }
                }
            }

            if (filter == null)
            {
                filter = new ProjFilterDoc();
            }

            if (_currentRecord == null)
            {
                // A new filter gets key id 0 under the current user, typed as a project filter and
                // named after the doc.
                _currentRecord = new UserDataRecord(
                    new UserData2SelectionItem(
                        new UserDataKey(0, Xm8State.UserXid, string.Empty, UserDataType.ProjectFilter,
                                        filter.Name),
                        string.Empty),
                    filter);
            }

            // The default is range mode. InitializeValues switches it off if a saved day count
            // matches a chip, so this must be set before that call.
            RangeSelected = true;
            InitializeValues(Filter);
            Duplicate = false;
        }

        /// <summary>
        /// Initializes the filter values for the filter dialog.
        /// </summary>
        /// <param name="filter">The filter to initialize with.</param>
        private void InitializeValues(ProjFilterDoc filter)
        {
            InitializeDateValues(filter);
            InitializeOwnerValues (filter);
            InitializeProfileValues(filter);
            InitializeProjectStatusValues (filter);
            InitializeProjectTypeValues (filter);
        }

        /// <summary>
        /// Initialize the date values for the filter.
        /// </summary>
        /// <param name="filter">THe filter to initialize the values with.</param>
        private void InitializeDateValues(ProjFilterDoc filter)
        {
            TimePeriodSearchItems = new ObservableCollection<FilterChipItem>();

            CreateTimePeriodChip(3, filter);
            CreateTimePeriodChip(7, filter);
            CreateTimePeriodChip(10, filter);
            CreateTimePeriodChip(15, filter);
            CreateTimePeriodChip(30, filter);

            // A stored range is loaded only when both dates are present. One-sided dates are
            // ignored.
            if (!filter.FromDate.IsEmpty &&
                !filter.ToDate.IsEmpty)
            {
                StartDate = filter.FromDate.Date;
                EndDate = filter.ToDate.Date;
            }
        }

        /// <summary>
        /// Initialize the owner values for the filter.
        /// </summary>
        /// <param name="filter">The filter to initialize the values with.</param>
        private void InitializeOwnerValues(ProjFilterDoc filter)
        {
            OwnerSearchItems = new ObservableCollection<FilterChipItem>();
            OwnerSelectedItems = new ObservableCollection<FilterChipItem>();

            string currentString = RS.CURRENT1.ToUpper();
            // This inline "current" entry lets the user pick themselves without knowing their user
            // code. Its value is never written to the doc.
            _currentChip = new FilterChipItem("aaaa", currentString, currentString,
                                              FilterChipType.InlineChip, ProjectStatus.All, true);

            OwnerSearchItems.Add(_currentChip);

            bool isAvailable = Xm8State.IsAvailable(AvailableEnum.XN_PROJECTS);

            // The owner list is filled in a callback. Owner selections may therefore appear after
            // the constructor returns.
            Xm8State.Xm8Tables.Estimate.GetEstimateUserSelectionItemsAsync(isAvailable, items =>
            {
                string[] users = filter.GetUsers();

                foreach (var item in items)
                {
                    var chipItem = new FilterChipItem(item.User, item.User, FilterChipType.InlineChip, ProjectStatus.All, true);

                    OwnerSearchItems.Add(chipItem);

                    if (item.User.Equals(Xm8State.UserCode))
                    {
                        _curUserChip = chipItem;
                    }

                    if (users.Contains(item.User))
                    {
                        OwnerSelectedItems.Add(chipItem);
                    }
                }

                // The current user gets a chip even when the service does not list them. This
                // keeps _curUserChip non-null for the substitution done in UpdateFilter.
                if (_curUserChip == null)
                {
                    _curUserChip = new FilterChipItem(Xm8State.UserCode, Xm8State.UserCode, FilterChipType.InlineChip, ProjectStatus.All, true);

                    OwnerSearchItems.Add(_curUserChip);

                    if (users.Contains(Xm8State.UserCode))
                    {
                        OwnerSelectedItems.Add(_curUserChip);
                    }
                }

                return;
            });
        }

        /// <summary>
        /// Initialize the profile values for the filter.
        /// </summary>
        /// <param name="filter">The filter to initialize the values with.</param>
        private void InitializeProfileValues(ProjFilterDoc filter)
        {
            ProfileSearchItems = new ObservableCollection<FilterChipItem>();
            ProfileSelectedItems = new ObservableCollection<FilterChipItem>();

            string[] profiles = Xm8State.CoreTables.GetValidProfiles();
            string[] filterProfiles = filter.GetProfiles();

            foreach (var profile in profiles)
            {
                string profileName = ProfileUtils.GetProfileName(profile, Xm8State.CoreTables);
                var chipItem = new FilterChipItem(profile, profileName, profile, FilterChipType.InlineChip, ProjectStatus.All, true);

                ProfileSearchItems.Add(chipItem);

                if (filterProfiles.Contains(profile))
                {
                    ProfileSelectedItems.Add(chipItem);
                }
            }
        }

        /// <summary>
        /// Initialize the project status values for the filter.
        /// </summary>
        /// <param name="filter">The filter to initialize the values with.</param>
        private void InitializeProjectStatusValues(ProjFilterDoc filter)
        {
            ProjectStatusSearchItems = new ObservableCollection<FilterChipItem>();
            ProjectStatusSelectedItems = new ObservableCollection<FilterChipItem>();

            CreateProjectStatusChip(ProjectStatus.InProgress, filter.StatusInProgress);
            CreateProjectStatusChip(ProjectStatus.Completed, filter.StatusCompleted);
            CreateProjectStatusChip(ProjectStatus.Reassigned, filter.StatusReassigned);
            CreateProjectStatusChip(ProjectStatus.Closed, filter.StatusClosed);
            CreateProjectStatusChip(ProjectStatus.Review, filter.StatusReview);
            CreateProjectStatusChip(ProjectStatus.Pended, filter.StatusPended);
            CreateProjectStatusChip(ProjectStatus.Uploaded, filter.StatusUploaded);

            // When every status is selected, the selection is shown as empty, which the dialog
            // treats as "all".
            if (ProjectStatusSearchItems.Count == ProjectStatusSelectedItems.Count)
            {
                ProjectStatusSelectedItems.Clear();
            }
        }

        /// <summary>
        /// Initialize the project type values for the filter.
        /// </summary>
        /// <param name="filter">The filter to initialize the values with.</param>
        private void InitializeProjectTypeValues(ProjFilterDoc filter)
        {
            ProjectTypeSearchItems = new ObservableCollection<FilterChipItem>();
            ProjectTypeSelectedItems = new ObservableCollection<FilterChipItem>();

            // Estimates are always offered. The other types depend on licensed features.
            CreateProjectTypeChip(ProjectType.Standard, filter.Estimates, true);
            CreateChip(Assignment, RS.ASSIGNMENTS, "_asgn", filter.Assignments,
                       ProjectTypeSearchItems, ProjectTypeSelectedItems);
            CreateProjectTypeChip(ProjectType.Valuation, filter.Valuations, IsAvail(AvailableEnum.ValuationModules));
            CreateProjectTypeChip(ProjectType.Valuation360, filter.Valuations360, IsAvail(AvailableEnum.Valuation360));
            CreateProjectTypeChip(ProjectType.FemaFlood, filter.FemaFloods, IsAvail(AvailableEnum.FEMA_PROJECTS));

            // Only the available types get chips. A full selection is collapsed to empty, the same
            // as for statuses.
            if (ProjectTypeSearchItems.Count == ProjectTypeSelectedItems.Count)
            {
                ProjectTypeSelectedItems.Clear();
            }
        }

        /// <summary>
        /// Checks that a certain feature is available.
        /// </summary>
        /// <param name="avail">The feature to check for.</param>
        /// <returns>True if the feature is available.</returns>
        private bool IsAvail(AvailableEnum avail)
        {
            return Xm8State.IsAvailable(avail);
        }
        #endregion Public Methods

        #region Private Methods
        #region Static Utility Methods

        /// <summary>
        /// Creates a chip item and adds it to the selected and search items lists.
        /// </summary>
        /// <param name="value">The value of the chip item.</param>
        /// <param name="text">The text of the chip item.</param>
        /// <param name="autoId">The auto id of the chip item.</param>
        /// <param name="inFilter">Whether the chip item is in the filter or not.</param>
        /// <param name="search">The search items list to be added to.</param>
        /// <param name="selected">The selected items list to be added to.</param>
        /// <param name="status">The status of the chip item.</param>
        private static void CreateChip(object value, string text, string autoId, bool inFilter, ObservableCollection<FilterChipItem> search, ObservableCollection<FilterChipItem> selected, ProjectStatus status = ProjectStatus.All)
        {
            var searchChip = new FilterChipItem(
                value,
                text,
                autoId,
                FilterChipType.InlineChip,
                status,
                true);

            search.Add(searchChip);

            if (inFilter)
            {
                selected.Add(searchChip);
            }
        }

        /// <summary>
        /// Creates a project status chip and adds it to the project status search and selected lists.
        /// </summary>
        /// <param name="status">The project status to create the chip for.</param>
        /// <param name="inFilter">If the status is contained in the filter.</param>
        private void CreateProjectStatusChip(ProjectStatus status, bool inFilter)
        {
            string searchText = ProjectStatusData.ConvertStatusToString(status, IsCloud);

            CreateChip(status, searchText, searchText, inFilter, ProjectStatusSearchItems, ProjectStatusSelectedItems, status);
        }

        /// <summary>
        /// Creates a project type chip and adds it to the project type search and selected lists if any of these projects
        /// are available.
        /// </summary>
        /// <param name="type">The project type to create the chip for.</param>
        /// <param name="inFilter">Whether the project type is contained within the filter.</param>
        /// <param name="isAvail">Whether that project type is available.</param>
        private void CreateProjectTypeChip(ProjectType type, bool inFilter, bool isAvail)
        {
            if (!isAvail)
            {
                return;
            }

            string searchText = ProjectGridRow.ConvertTypeToString(type);

            CreateChip(type, searchText, searchText, inFilter, ProjectTypeSearchItems, ProjectTypeSelectedItems);
        }

        /// <summary>
        /// Creates a time period chip and adds it to the search time period list.
        /// </summary>
        /// <param name="num">The number of elapsed days.</param>
        /// <param name="filter">The current filter.</param>
        private void CreateTimePeriodChip(int num, ProjFilterDoc filter)
        {
            var chipItem = new FilterChipItem(num, RS.LAST_DAYS(num), "_" + num, FilterChipType.InlineChip, ProjectStatus.All, true);

            TimePeriodSearchItems.Add(chipItem);

            // This selects the chip only when the saved day count is exactly 3, 7, 10, 15 or 30.
            // Any other count leaves range mode on.
            if (filter.NumDays == num)
            {
                TimePeriodSelectedItem = chipItem;

                RangeSelected = false;
            }
        }

        /// <summary>
        /// Checks if a project status chip is selected.
        /// </summary>
        /// <param name="status">The project status.</param>
        /// <returns>True if the status chip is selected and false if it isn't.</returns>
        private bool StatusSelected(ProjectStatus status)
        {
            // An empty selection stands for every offered status.
            var items = ProjectStatusSelectedItems.Count == 0 ? ProjectStatusSearchItems : ProjectStatusSelectedItems;
            return items.Any(item => (ProjectStatus)item.Value == status);
        }

        /// <summary>
        /// Checks if a project type chip is selected.
        /// </summary>
        /// <param name="type">The project type.</param>
        /// <returns>True if the project type is selected and false if it isn't.</returns>
        private bool TypeSelected(ProjectType type)
        {
            // The assignment chip carries a string value and not a ProjectType. It is skipped
            // before the cast so the unboxing does not throw.
            return ProjectTypeFilterItems.Any(item => !Assignment.Equals(item.Value) && (ProjectType)item.Value == type);
        }

        /// <summary>
        /// Update the filter using all of the current values in the UI.
        /// </summary>
        /// <param name="doc">The ixrerio project filter doc to update.</param>
        private void UpdateFilter(ProjFilterDoc doc)
        {
            if (doc == null)
            {
                return;
            }

            //
            // Reset the filter and initialize the filter settings.
            //
            ProjFilterTypeEnum oldType = doc.FilterType;

            doc.ShowNone();

            doc.FilterOff = false;
            doc.UseFilter = true;

            doc.FilterType = oldType;

            //
            // Setup the date settings
            //
            if (RangeSelected)
            {
                if (StartDate.HasValue &&
                    EndDate.HasValue)
                {
                    doc.FromDate = new XWDateTime(StartDate.Value);
                    doc.ToDate = new XWDateTime(EndDate.Value);
                }
            }
            else if (TimePeriodSelectedItem != null &&
                     TimePeriodSelectedItem.Value is int)
            {
                doc.NumDays = (int)TimePeriodSelectedItem.Value;
            }


            //
            // Setup the owner selections.
            //
            List<string> users = new List<string>();

            // Picking the "current" chip stands for the signed-in user. It is swapped for that
            // user's own chip before the selection is saved, so the doc stores a real user code
            // and not the inline placeholder. The add is skipped when the user is already
            // selected, which keeps the list free of duplicates.
            if (OwnerSelectedItems.Contains(_currentChip))
            {
                OwnerSelectedItems.Remove(_currentChip);

                if (!OwnerSelectedItems.Contains(_curUserChip))
                {
                    OwnerSelectedItems.Add(_curUserChip);
                }
            }

            // The search list holds one extra entry, the "current" placeholder, so the full set of
            // real owners is Count - 1. For example, with five users plus the placeholder (6
            // items), picking all five counts as all users, and so does picking none.
            doc.AllUsers = OwnerSelectedItems.Count == 0 || OwnerSelectedItems.Count == (OwnerSearchItems.Count - 1);

            if (!doc.AllUsers)
            {
                users.AddRange(OwnerSelectedItems.Select(item => item.Value.ToString()));

                // When AllUsers is false at least one owner is selected, so this list is never
                // empty here.
                if (users.Count > 0)
                {
                    doc.SetUsers(users.ToArray());
                }
            }

            //
            // Setup the profile selections.
            //
            doc.AllProfiles = ProfileSelectedItems.Count == 0 || ProfileSearchItems.Count == ProfileSelectedItems.Count;

            List<string> profiles = new List<string>();

            if (!doc.AllProfiles)
            {
                profiles.AddRange(ProfileSelectedItems.Select(item => item.Value.ToString()));

                if (profiles.Count > 0)
                {
                    doc.SetProfiles(profiles.ToArray());
                }
            }

            //
            // Setup the project type selections.
            //
            doc.Estimates = TypeSelected(ProjectType.Standard);
            // Assignments are matched by the string chip value, because they have no ProjectType
            // of their own.
            doc.Assignments = ProjectTypeFilterItems.Any(item => Assignment.Equals(item.Value));
            doc.PricingTasks = TypeSelected(ProjectType.PricingTask);
            doc.Valuations = TypeSelected(ProjectType.Valuation);
            doc.Valuations360 = TypeSelected(ProjectType.Valuation360);
            doc.FemaFloods = TypeSelected(ProjectType.FemaFlood);

            //
            // Setup the project status selections.
            //
            doc.StatusInProgress = StatusSelected(ProjectStatus.InProgress);
            doc.StatusReassigned = StatusSelected(ProjectStatus.Reassigned);
            doc.StatusCompleted = StatusSelected(ProjectStatus.Completed);
            doc.StatusClosed = StatusSelected(ProjectStatus.Closed);
            doc.StatusReview = StatusSelected(ProjectStatus.Review);
            doc.StatusPended = StatusSelected(ProjectStatus.Pended);
            doc.StatusUploaded = StatusSelected(ProjectStatus.Uploaded);
            // No chip is ever created for New or PricingTask, so these lookups come back false
            // unless the selected lists are edited elsewhere.
            doc.StatusNew = StatusSelected(ProjectStatus.New);
        }

        #endregion Static Utility Methods

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Gets the current filter data from the UI.
        /// </summary>
        /// <param name="data">The data to retrieve from the UI.</param>
        /// <param name="reason">The reason for error if not successful.</param>
        /// <returns>True if successful and false if not.</returns>
        public bool GetCurrentData(out UserDataData data, out string reason)
        {
            // The current record's doc is written in place, so the saved data reflects the
            // dialog's current choices.
            UpdateFilter(Filter);

            return _currentRecord.ToData(out data, out reason);
        }

        /// <summary>
        /// Gets the filter for the current state of the model.
        /// </summary>
        /// <returns>Project filter of current state.</returns>
        public ProjFilterDoc GetFilter()
        {
            // This builds a fresh doc and leaves the record's own filter untouched.
            ProjFilterDoc filter = new ProjFilterDoc();

            UpdateFilter(filter);

            return filter;
        }
        #endregion Public Methods
    }
}
