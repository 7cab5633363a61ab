using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model;
using Jalterel.Core.Project;

namespace Ixrerio.MP.ControlCenter.Presenter
{
    /// <summary>
    /// Presenter for the FiltersDropdownView
    /// </summary>
    public class FiltersDropdownPresenter : PresenterBase
    {
        #region Public Properties

        /// <summary>
        /// Handler for showing the project filter view.
        /// </summary>
        public Action<ProjectFilterPresenter> ShowProjFilterView;

        /// <summary>
        /// Handles a Request XA call.
        /// </summary>
        public Action<LordeVexRequestPresenter> ShowRequestXa { get; set; }

        /// <summary>
        /// Handles getting the search text.
        /// </summary>
        public Func<string> GetSearchText { get; set; }

        /// <summary>
        /// Available options for project selection.
        /// </summary>
        public List<string> ProjectOptions { get; } = new List<string> { RS.ALL_PROJECTS, Shared.Res.RS.MY_PROJECTS };

        /// <summary>
        /// Local action to trigger when the chip is selected.
        /// </summary>
        private Action<FilterChipItem> SelectAction { get; }
        /// <summary>
        /// Local action to trigger when the chip is edited.
        /// </summary>
        private Action<FilterChipItem> EditAction { get; }

        /// <summary>
        /// An action to be executed when the 'My' Projects filter changes.
        /// </summary>
        public Action ProjectFilterChanged { get; set; }


        /// <summary>
        /// A read only observable collection of pre built filter types (last 30 days, open claims, etc)
        /// </summary>
        public ObservableCollection<FilterChipItem> PrebuiltFilterChips { get; private set; }

        /// <summary>
        /// A list of all the current prebuilt filter names.
        /// </summary>
        public List<string> PrebuiltFilterChipNames
        {
            // Built once on first read and cached, so it reflects only the prebuilt chips that
            // exist at that moment. PrebuiltFilterChips is only assigned once, so the cache does
            // not go stale.
            get { return _prebuiltFilterChipNames ?? (_prebuiltFilterChipNames = (from chip in PrebuiltFilterChips select chip.Text).ToList()); }
        }

        /// <summary>
        /// The custom filter chip items for the current user.  These are static so
        /// that edits etc are updated the next time the user displays filters
        /// </summary>
        public static ObservableCollection<FilterChipItem> CustomFilterChips { get; private set; }

        /// <summary>
        /// The action chip items.  Such as Lordevex etc.
        /// </summary>
       public List<FilterChipItem> FilterActionItems { get; private set; }

        /// <summary>
        /// Whether or not the flyout is open.
        /// </summary>
        public bool IsOpen { get { return _isOpen; } set { _isOpen = value; OnChange(() => IsOpen); } }

        /// <summary>
        /// Command to execute when user clicks the New Filter button
        /// </summary>
        public ICommand NewFilterClick { get; set; }

        /// <summary>
        /// Command to execute when user selects a chip.
        /// </summary>
        public ICommand SelectFilterClick { get; set; }

        /// <summary>
        /// The command for editing a filter.
        /// </summary>
        public ICommand EditFilterClick { get; set; }


        /// <summary>
        /// Gets or sets if we are in my projects mode.
        /// </summary>
        public bool MyProjects
        {
            get { return _myProjects; } 
            set
            {
                _myProjects = value;

                //hide the Unassigned chip in my projects mode
                if (_unassignChip != null)
                {
                    // The Unassigned chip is hidden in my-projects mode and shown in all-projects
                    // mode. It exists only in cloud mode; otherwise it stays null and nothing is
                    // toggled.
                    _unassignChip.IsVisible = !value;
                }

                // This fires on every set, even when the value is unchanged, so listeners may
                // refresh more than needed.
                ProjectFilterChanged?.Invoke();
            }
        }

        /// <summary>
        /// The text to use for the 'Projects' down arrow button.
        /// </summary>
        public string ProjectsText => MyProjects ? Shared.Res.RS.MY_PROJECTS : RS.ALL_PROJECTS;

        #endregion Public Properties

        #region Ctor / Dispose

        private readonly IXm8State _state;
        private bool _isOpen;
        private ProjectFilterPresenter _currentlySelectedPresenter;
        private List<string> _prebuiltFilterChipNames;
        private readonly bool _isCloud;

        private FilterChipItem _unassignChip;
        /// <summary>
        /// Defaults to my-projects mode, so the Unassigned chip starts hidden unless the
        /// constructor switches to all projects.
        /// </summary>
        private bool _myProjects = true;
        private readonly object _customFilterLock = new object();



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="state">The main application state.</param>
        /// <param name="selectFilterChipAction">What to do when a filter is selected</param>
        /// <param name="editFilterChipAction">What to do when a filter is edited</param>
        public FiltersDropdownPresenter(IXm8State state, [NotNull] Action<FilterChipItem> selectFilterChipAction, [NotNull] Action<FilterChipItem> editFilterChipAction, bool isCloud = true, bool isAllProjects = false)
        {
            // The state is kept because editing filters and loading custom filters both need it
            // after construction.
            _state = state; // Notice we are hanging on to this because we need the state for editing filters.
            _isCloud = isCloud;
            NewFilterClick = new RelayCommand(NewFilterClickHandler);

            SelectAction = selectFilterChipAction;
            EditAction = editFilterChipAction;
            SelectFilterClick = new Core.Sys.Windows.RelayCommand<FilterChipItem>(SelectFilterChip);
            EditFilterClick = new Core.Sys.Windows.RelayCommand<FilterChipItem>(EditFilterClickHandler);

            // Prebuilt chips must exist before MyProjects can be changed below, because the setter
            // toggles _unassignChip, which is only created here.
            GeneratePreBuiltFilterList();
            // This starts an async load and returns before the custom chips arrive. The shared
            // static collection fills in later.
            LoadCustomFilters();
            PopulateActionFilterItems();

            //disable the my projects mode.
            if (isAllProjects)
            {
                // The setter is used rather than the field, so the Unassigned chip becomes visible
                // and ProjectFilterChanged fires during construction.
                MyProjects = false;
            }
        }

        

        /// <summary>
        /// Releases event handles.
        /// </summary>
        public void Dispose()
        {
            ShowProjFilterView = null;

            NewFilterClick = null;
            SelectFilterClick = null;
            EditFilterClick = null;

            // Only the most recent presenter is unhooked. Presenters created earlier keep their
            // snackbar and close subscriptions.
            if (_currentlySelectedPresenter != null)
            {
                _currentlySelectedPresenter.ShowSnackbarEvent -= ShowSnackbar;
                _currentlySelectedPresenter.ShowSnackbarWithActionEvent -= ShowSnackbarWithAction;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Select the given filter chip
        /// </summary>
        /// <param name="filterChip">The chip to select</param>
        public void SelectFilterChip(FilterChipItem filterChip)
        {
            // leverage the action chip selection action if the chip is an action chip
            if (filterChip.ChipType == FilterChipType.ActionChip)
            {
                // grab the search text, ie claim number
                var searchText = GetSearchText?.Invoke();

                // dispatch the action with the current search text
                filterChip.SelectionAction?.Invoke(searchText);
            }
            else
            {
                // Custom chips may hold only a selection item, so the full doc is fetched first.
                // SelectAction runs only after the chip's value has been replaced with the doc.
                // That may be asynchronous, and it also runs when the fetch fails.
                GetDocFromChip(filterChip, (data, doc) => { SysAction.RunAction(SelectAction, filterChip); });
            }
        }



        /// <summary>
        /// Generates the PreBuilt Filter List from pre-defined strings.
        /// </summary>
        private void GeneratePreBuiltFilterList()
        {
            // This guard keeps a second call from rebuilding the list and replacing _unassignChip.
            if (PrebuiltFilterChips != null)
            {
                return;
            }

            ProjFilterDoc last7Days = GetNewProjFilterDoc(RS.PFD_PAST_DAYS(7));
            last7Days.NumDays = 7;

            ProjFilterDoc last30Days = GetNewProjFilterDoc(RS.PFD_PAST_DAYS(30));
            last30Days.NumDays = 30;

            ProjFilterDoc assignments = GetNewProjFilterDoc(RS.GLOBAL_ASSIGNMENTS);
            assignments.Assignments = true;

            ProjFilterDoc estimates = GetNewProjFilterDoc(RS.GLOBAL_ESTIMATES);
            estimates.Estimates = true;

            ProjFilterDoc openclaims = GetNewProjFilterDoc(RS.PROJECT_STATUS_IN_PROGRESS);
            openclaims.StatusInProgress = true;

            ProjFilterDoc completed = GetNewProjFilterDoc(RS.PROJECT_STATUS_COMPLETED);
            completed.StatusCompleted = true;

            ProjFilterDoc unassigned = GetNewProjFilterDoc(RS.UNASSIGNED);
            unassigned.ShowUnassignedUser();

            // The same 10000 threshold is used for the description text and the numeric limit.
            // Under en-US, "c0" formats it as "$10,000". Keep both pairs in sync so the label
            // matches the filter.
            ProjFilterDoc smallClaims = GetNewProjFilterDoc(RS.PREBUILT_FILTER_SMALL_CLAIMS, RS.PREBUILT_FILTER_SMALL_CLAIMS_DESC(10000.ToString("c0", CultureInfo.CurrentCulture)));
            // Small and large claims share the 10000 boundary through MaxTotal and MinTotal.
            // Whether a total of exactly 10000 falls into both depends on how ProjFilterDoc
            // compares totals.
            smallClaims.MaxTotal = 10000;

            ProjFilterDoc largeClaims = GetNewProjFilterDoc(RS.PREBUILT_FILTER_LARGE_CLAIMS, RS.PREBUILT_FILTER_LARGE_CLAIMS_DESC(10000.ToString("c0", CultureInfo.CurrentCulture)));
            largeClaims.MinTotal = 10000;

            var last7 = CreateChip(last7Days, isVisible: true);
            var last7_30 = CreateChip(last30Days, isVisible: true);
            var allAssignments = CreateChip(assignments, isVisible: true);
            var allEstimates = CreateChip(estimates, isVisible: true);
            var open = CreateChip(openclaims, FilterChipType.Status, ProjectStatus.Open, true);
            var completedChip = CreateChip(completed, FilterChipType.Status,
                ProjectStatus.Completed, true);

            // The chip's initial visibility follows the current mode, and the MyProjects setter
            // updates it later.
            _unassignChip = CreateChip(unassigned, isVisible: !MyProjects);
            var smallClaimsChip = CreateChip(smallClaims, isVisible: true);
            var largeClaimsChip = CreateChip(largeClaims, isVisible: true);

            // Only cloud mode includes the Unassigned chip. Non-cloud lists have the same order
            // without it.
            if (_isCloud)
            {
                PrebuiltFilterChips = new BatchObservableCollection<FilterChipItem>
                {
                    last7,
                    last7_30,
                    allAssignments,
                    allEstimates,
                    open,
                    completedChip,
                    _unassignChip,
                    smallClaimsChip,
                    largeClaimsChip
                };

                return;
            }

            PrebuiltFilterChips = new BatchObservableCollection<FilterChipItem>
            {
                last7,
                last7_30,
                allAssignments,
                allEstimates,
                open,
                completedChip,
                smallClaimsChip,
                largeClaimsChip
            };
        }

        /// <summary>
        /// Gets a new project filter doc with optional name and desc
        /// </summary>
        /// <param name="name">The default name for the filter doc</param>
        /// <param name="desc">The card desc</param>
        private ProjFilterDoc GetNewProjFilterDoc(string name = null, string desc = null)
        {
            if (name == null)
            {
                // The default name is computed from the current custom chips only, not from
                // prebuilt names.
                name = GetNewFilterName();
            }
            var filter = ProjFilterDocExtentions.CreateEmptyFilter(true);
            filter.Name = name;
            filter.ShortDescription = (desc ?? "");
            return filter;
        }

        /// <summary>
        /// Creates a FilterChipItem for the given doc
        /// </summary>
        /// <param name="doc">The project filter doc</param>
        /// <param name="isVisible">Whether the chip is visible</param>
        private FilterChipItem CreateChip([NotNull] ProjFilterDoc doc, bool isVisible)
        {
            return CreateChip(doc, FilterChipType.Status, ProjectStatus.NoneApplicable, isVisible);
        }

        /// <summary>
        /// Creates a FilterChipItem for the given doc
        /// </summary>
        private FilterChipItem CreateChip([NotNull] ProjFilterDoc doc, FilterChipType chipType = FilterChipType.Status,
            ProjectStatus status = ProjectStatus.NoneApplicable, bool isVisible = true)
        {
            // Null docs give a null chip. Callers that add chips to the collections do not check
            // for this.
            if (doc == null) return null;
            return new FilterChipItem(doc, doc.Name, doc.Name, chipType, status, isVisible);
        }

        /// <summary>
        /// Creates new chip from item
        /// </summary>
        private FilterChipItem CreateChip([NotNull] UserData2SelectionItem item)
        {
            // The description is preferred over the code for the display text. An item with
            // neither is dropped by returning null.
            var text = string.IsNullOrEmpty(item.Desc) ? item.Code : item.Desc;

            if (string.IsNullOrEmpty(text))
                return null;

            return new FilterChipItem(item, text, item.Code, FilterChipType.FilterChip, isVisible: true);
        }

        /// <summary>
        /// Gets the custom filters from the database and creates a list of custom FilterChipItems
        /// </summary>
        private void LoadCustomFilters()
        {
            // CustomFilterChips is static and shared by every instance, so only the first instance
            // in the process loads it. Later instances reuse it, and that is how edits persist
            // between displays.
            lock (_customFilterLock)
            {
                if (CustomFilterChips != null) return;
                CustomFilterChips = new ObservableCollection<FilterChipItem>();
            }

            // When the callback runs, if the load fails or returns null, the collection stays
            // empty and is never retried because it is no longer null.
            // The user data table here lists a user's records by user code and type; each is taken as a key with its
            // description.
            _state.CoreTables.UserData.GetSelectionItemsAsync(_state.UserCode, new List<UserDataType> { UserDataType.ProjectFilter }, records =>
            {
                if (records == null) return;
                var items = records.Where(record => record != null)
                    .Select(record => new UserData2SelectionItem(new UserDataKey(record.Instance, _state.UserXid, record.User, record.Type, record.Code), record.Desc));

                lock (_customFilterLock)
                {
                    // The async result replaces any contents wholesale, including chips added
                    // before the load finished.
                    CustomFilterChips.Clear();

                    // Items are sorted by Code with the default comparer, whereas
                    // AddSortedCustomChip inserts using an ordinal comparison of Text. The two
                    // orders can differ.
                    foreach (var newChip in items.Where(item => item != null).OrderBy(item => item.Code).ToList().Select(CreateChip).Where(newChip => newChip != null))
                    {
                        CustomFilterChips.Add(newChip);
                    }
                }
            });
        }

        private void PopulateActionFilterItems()
        {
            // Action chips exist only in cloud mode. Otherwise FilterActionItems stays null.
            if (_isCloud == false)
            {
                return;
            }

            FilterActionItems = new List<FilterChipItem>();
            //static at the moment because we dont need to check anything, add on to 'Custom' items
            FilterActionItems.Add(new FilterChipItem(RS.LORDEVEX, "search_xa",
                FilterChipType.ActionChip)
            {
                SelectionAction = text =>
                    ShowRequestXa?.Invoke(new LordeVexRequestPresenter(new LordeVexRequestModel())
                    {
                        ClaimNumber = text
                    })
            });
        }

        /// <summary>
        /// Adds a chip to CustomFilterChips at the valid sorted position
        /// </summary>
        /// <param name="chip">The chip to add</param>
        private void AddSortedCustomChip(FilterChipItem chip)
        {
            lock (_customFilterLock)
            {
                // The chip is inserted before the first chip whose Text sorts after it, using
                // ordinal comparison, so equal names go after existing ones. Example: inserting
                // "B" into [A, C] gives index 1. If no chip is larger, IndexOf(null) returns -1
                // and the chip is appended.
                var index =
                    CustomFilterChips.IndexOf(
                        CustomFilterChips.FirstOrDefault(c => string.CompareOrdinal(c.Text, chip.Text) > 0));
                if (index < 0)
                {
                    index = CustomFilterChips.Count;
                }

                CustomFilterChips.Insert(index, chip);
            }
        }

        /// <summary>
        /// Returns a list of all the filter names being used right now (prebuilt filters included)
        /// </summary>
        private List<string> GetUsedFilterNames()
        {
            // A copy is made so that adding custom names does not change the cached prebuilt name
            // list.
            var retval = new List<string>(PrebuiltFilterChipNames);

            lock (_customFilterLock)
            {
                retval.AddRange(CustomFilterChips.Select(chip => chip.Text).ToList());
            }

            return retval;
        }

        /// <summary>
        /// Gets a valid ProjectFilterPresenter
        /// </summary>
        /// <param name="data">The user data of the filter</param>
        /// <param name="doc">The filter doc</param>
        private ProjectFilterPresenter GetProjectFilterPresenter(UserDataData data, ProjFilterDoc doc = null)
        {
            var model = new ProjectFilterModel(data, doc ?? GetNewProjFilterDoc(), _state, _isCloud);
            // Each call replaces the tracked presenter. This is the one that Dispose will unhook.
            _currentlySelectedPresenter = new ProjectFilterPresenter(model, GetUsedFilterNames());
            _currentlySelectedPresenter.OnCloseProjFilter += OnFilterClosed;
            _currentlySelectedPresenter.ShowSnackbarEvent += ShowSnackbar;
            _currentlySelectedPresenter.ShowSnackbarWithActionEvent += ShowSnackbarWithAction;

            return _currentlySelectedPresenter;
        }

        /// <summary>
        /// Processes a filter close event.
        /// </summary>
        /// <param name="model">The model of the closed filter</param>
        private void OnFilterClosed(ProjectFilterModel model)
        {
            // Duplicate takes precedence over accept. It opens another dialog seeded from the
            // closed filter's doc.
            if (model.Duplicate)
            {
                CreateAndShowDuplicateFilter(model);
            }
            else if (model.DialogAccepted)
            {
                lock (_customFilterLock)
                {
                    // If the data cannot be read, the existing chip stays in place untouched.
                    if (!model.GetCurrentData(out UserDataData data, out string errors))
                    {
                        return;
                    }

                    // The chip is matched by its original key, so a rename still finds the old
                    // chip.
                    var chipItem = CustomFilterChips.FirstOrDefault(
                        c => c.Data is UserDataKey &&
                        ((UserDataKey)c.Data).Compare(model.OriginalData, Core.Interface.IDatabase.FieldsToCompareEnum.Key) == 0);

                    if (chipItem != null)
                    {
                        // The chip is removed first so it can be re-inserted at its new sorted
                        // position, or left out when it is deleted.
                        CustomFilterChips.Remove(chipItem);
                    }
                    else
                    {
                        // A new filter gets a new chip.
                        chipItem = CreateChip(data);
                    }

                    // An empty name drops the chip. If it was an existing chip, it has already
                    // been removed.
                    if (model.FilterName.IsNullOrEmpty())
                    {
                        return;
                    }

                    chipItem.SetData(data, model.Filter, model.FilterName);

                    if (model.Delete)
                    {
                        return;
                    }

                    // AddSortedCustomChip takes the same lock again. This is fine because Monitor
                    // locks are reentrant.
                    AddSortedCustomChip(chipItem);
                }
            }
        }

        /// <summary>
        /// Gets a "New_Filter" Name, incrementing the suffix if needed.
        /// </summary>
        private string GetNewFilterName()
        {
            var filterName = RS.CUSTOM_FILTER;

            var index = 0;

            List<string> usedNames;
            lock (_customFilterLock)
            {
                usedNames = (from item in CustomFilterChips select item.Text).ToList();
            }

            // This tries the base name, then base_1, base_2 and so on until an unused name is
            // found. Example: if the base and base_1 are taken, it returns base_2.
            while (usedNames.Contains(filterName))
            {
                index++;
                filterName = $"{RS.CUSTOM_FILTER}_{index}";
            }

            return filterName;
        }

        /// <summary>
        /// Makes sure the given chip's value holds the ProjFilter doc, then runs onComplete.  Handles if the chip's value is a doc,
        /// userdata data, or user data selection item (which needs to be fetched).
        /// </summary>
        /// <param name="chip">The chip to update</param>
        /// <param name="onComplete">What to do when done</param>
        public void UpdateChipValueWithFilterDoc(FilterChipItem chip, Action onComplete)
        {
            if (chip == null || onComplete == null)
            {
                return;
            }

            // Don't do anything if the chip isn't a filter chip or already has the doc as its value.
            if (chip.ChipType != FilterChipType.Status || chip.Value is ProjFilterDoc)
            {
                // Action chips and chips that already hold a doc complete immediately and
                // synchronously.
                SysAction.RunAction(onComplete);
                return;
            }

            // Get the doc from the chip and update it
            GetDocFromChip(chip, (data, doc) => { SysAction.RunAction(onComplete); });
        }

        /// <summary>
        /// Sends the given chip's data value to the onComplete with the ProjFilter doc, or nulls if data isn't found.  Handles if the chip's value is a doc,
        /// userdata data, or user data selection item (which needs to be fetched).
        /// </summary>
        /// <param name="chip">The chip to read</param>
        /// <param name="onComplete">What to do with the data and doc</param>
        private void GetDocFromChip(FilterChipItem chip, Action<UserDataData, ProjFilterDoc> onComplete)
        {
            if (onComplete == null)
            {
                return;
            }

            // Check if the chip has a ProjFilterDoc as its value.  This is basically the prebuilt filter.
            if (chip.Value is ProjFilterDoc doc)
            {
                // Run the delegate with the ProjFilterDoc
                SysAction.RunAction(onComplete, chip.Data as UserDataData, doc);
            }
            else if (chip.Value is UserDataData dataValue)
            {
                // Convert the UserDataData to a ProjFilterDoc
                doc = DataToDoc(dataValue);
                // Update the chip data
                chip.SetData(dataValue, doc, dataValue.Code);
                // Run the delegate with the ProjFilterDoc
                SysAction.RunAction(onComplete, dataValue, doc);
            }
            else if (chip.Value is UserData2SelectionItem itemValue)
            {
                // Query the UserData to get the complete filter because only client codes are sent from server.
                // These need to be translated to xids etc.
                _state.CoreTables.UserData.GetAsync(_state.UserCode, itemValue.Type, itemValue.Code, record =>
                {
                    var result = record != null && record.Result;
                    var data2 = result ? new UserDataData(itemValue, record.Doc) : null;
                    // On a failed fetch, both values passed to onComplete are null, so callers
                    // receive nulls rather than no call at all.
                    if (!result)
                    {
                        // Run with no values so we can send a report that we couldnt get this one.
                        SysAction.RunAction(onComplete, null, (ProjFilterDoc)null);
                        return;
                    }

                    // Convert the UserDataData to a ProjFilterDoc
                    doc = DataToDoc(data2);

                    // Update the chip with the new doc
                    chip.SetData(data2, doc, data2.Code);

                    // Run the delegate with the ProjFilterDoc
                    SysAction.RunAction(onComplete, data2, doc);
                });
            }
            else
            {
                // Send an error back that we couldn't get it.  Send null info.
                SysAction.RunAction(onComplete, null, (ProjFilterDoc)null);
            }
        }

        /// <summary>
        /// Converts the userData to a ProjFilterDoc.
        /// </summary>
        /// <param name="data">The user data to convert</param>
        private static ProjFilterDoc DataToDoc(UserDataData data)
        {
            if (data == null)
            {
                return null;
            }

            var record = new UserDataRecord();

            if (!record.FromData(data, out string errors))
            {
                return null;
            }

            var doc = new ProjFilterDoc();

            if (!doc.CloneReferenceFrom(record.Doc))
            {
                return null;
            }

            // The name comes from the data code, not from the stored doc.
            doc.Name = data.Code;
            return doc;
        }

        /// <summary>
        /// Returns true if this is a chip from CustomFilterChips, false if its a prebuilt filter chip
        /// </summary>
        /// <param name="chip">The chip to check</param>
        private bool IsChipCustomFilter(FilterChipItem chip)
        {
            return !PrebuiltFilterChips.Contains(chip);
        }

        private void EditFilterClickHandler(FilterChipItem chip)
        {
            GetDocFromChip(chip,
                (data, doc) =>
                {
                    // This assumes ShowProjFilterView shows the dialog modally, because
                    // DialogResult is read right after it. If data and doc are null after a failed
                    // fetch, the dialog opens as a new filter.
                    var closedPresenter = GetProjectFilterPresenter(data, doc);
                    ShowProjectsFilterView(closedPresenter);

                    if (closedPresenter.DialogResult == true)
                    {
                        // The chip is only renamed when the text actually differs, which avoids a
                        // redundant change notification.
                        if (string.Compare(chip.Text, closedPresenter.FilterName) != 0)
                            chip.Text = closedPresenter.FilterName;

                        EditAction?.Invoke(chip);
                    }
                });
        }

        /// <summary>
        /// Click handler for new filter button.
        /// </summary>
        public void NewFilterClickHandler()
        {
            var presenter = GetProjectFilterPresenter(null);
            ShowProjectsFilterView(presenter);
        }

        /// <summary>
        /// Creates and shows a duplicate filter.
        /// </summary>
        /// <param name="model">The model of the filter to duplicate</param>
        private void CreateAndShowDuplicateFilter(ProjectFilterModel model)
        {
            // The copy is named with the next free custom name, so it never reuses the source
            // filter's name.
            var duplicateFilter = new ProjFilterDoc(model.Filter)
            {
                Name = GetNewFilterName()
            };

            var presenter = GetProjectFilterPresenter(null, duplicateFilter);
            ShowProjectsFilterView(presenter);
        }

        /// <summary>
        /// Shows the given presenter in the ProjectsFilterView
        /// </summary>
        /// <param name="presenter">The presenter to show</param>
        private void ShowProjectsFilterView(ProjectFilterPresenter presenter)
        {
            ShowProjFilterView?.Invoke(presenter);
        }

        /// <summary>
        /// Refreshes and notifies that all properties changed.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            // A null property name tells WPF bindings that every property changed.
            OnChange((string)null);
        }

        #endregion
    }
}
