/*
 * Builds the option lists for a view-filter editor from an estimate and turns the user's picks
 * back into filter settings. The constructor works on a clone of the supplied FilterOptions. It
 * scans every item of the estimate once to collect the categories, selectors, users and tag values
 * that actually occur, and wraps each one as a selectable entry, pre-checked if the clone already
 * filters on it. Save copies the checked entries back into the clone for the active filters only.
 * Cancel swaps back to the instance that was passed in, so relational and tag filters added or
 * removed meanwhile are dropped with the clone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.MP;
using Ixrerio.Busi.EstimateData;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data.Res;
using Core.MP.ExtensionMethods;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Core.Interface.IDatabase;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.Transfer;
using Core.Sys;
using TagFilter = Ixrerio.Busi.EstimateData.TagFilter;


namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Keeps the estimate, the edited FilterOptions clone and the untouched original, plus one
    /// observable list of selectable entries per filter kind for the UI to bind to.
    /// </summary>
    public class ViewFiltersModel : IModel
    {
        #region Constructors

        /// <summary>
        /// Builds filter options from the estimate alone, with nothing pre-selected beyond what a
        /// fresh FilterOptions for the estimate holds.
        /// </summary>
        public ViewFiltersModel(EstData ed)
            : this(ed, null)
        {
        }

        /// <summary>
        /// A null filterOptions is replaced by a new FilterOptions for the estimate, so both Cancel
        /// and the edited copy always have an instance to work on.
        /// </summary>
        public ViewFiltersModel(EstData ed, FilterOptions filterOptions)
        {

            _ed = ed;

            if (filterOptions == null)
            {
                filterOptions = new FilterOptions(ed);
            }
            // The original is kept as-is for Cancel, and all edits go to the clone below; the
            // option lists read their initial check states from the clone.
            _previousFilterOptions = filterOptions;
            FilterOptions = (FilterOptions)filterOptions.Clone();

            // Must run after FilterOptions is assigned, because every list reads its check states
            // from it.
            SetupLists();
        }

        private void SetupLists()
        {
            #region Setup Lists

            // Both dictionaries and FilterOptionsList must exist before SetupUsedLists runs, since
            // its tag loop writes into all three. That is also why tag filter entries follow the
            // fixed filters in FilterOptionsList.
            PickListOptions = new Dictionary<string, ObservableCollection<ISelectable>>();
            AvailableTextTagOptions = new Dictionary<string, HashSet<string>>();
            SetupFilterOptionsList();
            SetupUsedLists();
            SetupUsedCoveragesList();
            SetupActivitiesList();
            SetupStatusList();
            // Sorting runs last, once every list is filled.
            SortLists();

            #endregion
        }

        /// <summary>
        /// Sorts the category, selector and user lists and each tag pick list with
        /// SelectableComparer. Activities, Statuses and UsedCoverages keep the order in which they
        /// were added.
        /// </summary>
        private void SortLists()
        {
            SelectableComparer comparer = new SelectableComparer();

            UsedCategories.SortObservableCollection(comparer);
            UsedSelectors.SortObservableCollection(comparer);
            DepreciationChangedByUsers.SortObservableCollection(comparer);
            PricedByUsers.SortObservableCollection(comparer);
            AddedByUsers.SortObservableCollection(comparer);
            LastModifiedByUsers.SortObservableCollection(comparer);
            foreach (KeyValuePair<string, ObservableCollection<ISelectable>> kvp in PickListOptions)
            {
                kvp.Value.SortObservableCollection(comparer);
            }
        }

        /// <summary>
        /// Four fixed custom-status entries; each is checked when the current
        /// FilterOptions.Statuses already contains that status.
        /// </summary>
        private void SetupStatusList()
        {
            Statuses = new ObservableCollection<ISelectable>();

            Statuses.Add(new SelectItem<FilterOptions.CustomStatusEnum>(RS.EWD2_CUSTOM_1, FilterOptions.Statuses.Contains(FilterOptions.CustomStatusEnum.CUSTOM_1), FilterOptions.CustomStatusEnum.CUSTOM_1));
            Statuses.Add(new SelectItem<FilterOptions.CustomStatusEnum>(RS.EWD2_CUSTOM_2, FilterOptions.Statuses.Contains(FilterOptions.CustomStatusEnum.CUSTOM_2), FilterOptions.CustomStatusEnum.CUSTOM_2));
            Statuses.Add(new SelectItem<FilterOptions.CustomStatusEnum>(RS.EWD2_CUSTOM_3, FilterOptions.Statuses.Contains(FilterOptions.CustomStatusEnum.CUSTOM_3), FilterOptions.CustomStatusEnum.CUSTOM_3));
            Statuses.Add(new SelectItem<FilterOptions.CustomStatusEnum>(RS.EWD2_CUSTOM_4, FilterOptions.Statuses.Contains(FilterOptions.CustomStatusEnum.CUSTOM_4), FilterOptions.CustomStatusEnum.CUSTOM_4));
        }

        /// <summary>
        /// Seven fixed activity codes. The translator supplies the display text, while the raw code
        /// is stored as the key that Save writes back into FilterOptions.Activities.
        /// </summary>
        private void SetupActivitiesList()
        {
            Translator t = Xm8State.Translator;

            Activities = new ObservableCollection<ISelectable>();
            Activities.Add(new SelectItem<string>(t.ActCodeToDisplay("+"), FilterOptions.Activities.Contains("+"), "+"));
            Activities.Add(new SelectItem<string>(t.ActCodeToDisplay("-"), FilterOptions.Activities.Contains("-"), "-"));
            Activities.Add(new SelectItem<string>(t.ActCodeToDisplay("&"), FilterOptions.Activities.Contains("&"), "&"));
            Activities.Add(new SelectItem<string>(t.ActCodeToDisplay("F"), FilterOptions.Activities.Contains("F"), "F"));
            Activities.Add(new SelectItem<string>(t.ActCodeToDisplay("R"), FilterOptions.Activities.Contains("R"), "R"));
            Activities.Add(new SelectItem<string>(t.ActCodeToDisplay("M"), FilterOptions.Activities.Contains("M"), "M"));
            Activities.Add(new SelectItem<string>(t.ActCodeToDisplay("I"), FilterOptions.Activities.Contains("I"), "I"));
       }

        /// <summary>
        /// One entry per coverage row the estimate returns, keyed and labelled by coverage name. No
        /// de-duplication happens here, so a name returned twice appears twice.
        /// </summary>
        private void SetupUsedCoveragesList()
        {
            UsedCoverages = new ObservableCollection<ISelectable>();

            List<CoverageDataRow> usedCovs = _ed.GetCoveragesUsedInEstimate(true, false, true, true);
            foreach (CoverageDataRow usedCov in usedCovs)
            {
                UsedCoverages.Add(new SelectItem<string>(usedCov.Name, FilterOptions.Coverages.Contains(usedCov.Name), usedCov.Name));
            }
        }

        /// <summary>
        /// A single pass over all items fills the selector, category, added-by, last-modified-by,
        /// priced-by and depreciation-changed-by lists, plus the tag pick lists, text tag values
        /// and tag filter entries.
        /// </summary>
        private void SetupUsedLists()
        {
            AddedByUsers = new ObservableCollection<ISelectable>();
            UsedSelectors = new ObservableCollection<ISelectable>();
            UsedCategories = new ObservableCollection<ISelectable>();
            PricedByUsers = new ObservableCollection<ISelectable>();
            DepreciationChangedByUsers = new ObservableCollection<ISelectable>();
            LastModifiedByUsers = new ObservableCollection<ISelectable>();

            // Tracks tag names that already have a filter entry, so each tag name gets one entry
            // whatever its value.
            HashSet<string> uniqueTags = new HashSet<string>();
            // Each "seen" set starts with the empty string, so HashSet.Add returns false for an
            // empty value and blank codes or users never become options. The paired "AlreadyAdded"
            // variables are the clone's own sets, read only to decide the initial check state.
            HashSet<string> uSelUsed = new HashSet<string>() { "" };
            HashSet<string> uSelUiAlreadyAdded = FilterOptions.Selectors;
            HashSet<string> uCatUsed = new HashSet<string>() { "" };
            HashSet<string> uCatUiAlreadyAdded = FilterOptions.Categories;
            HashSet<string> uDepChangedUsed = new HashSet<string>() { "" };
            HashSet<string> uDepChangedUiAlreadyAdded = FilterOptions.DepreciationChangedBy;
            HashSet<string> uPriceUsed = new HashSet<string>() { "" };
            HashSet<string> uPriceUiAlreadyAdded = FilterOptions.PricedBy;
            HashSet<string> uAddUsed = new HashSet<string>() { "" };
            HashSet<string> uAddUiAlreadyAdded = FilterOptions.AddedBy;
            HashSet<string> uLastModUsed = new HashSet<string>() { "" };
            HashSet<string> uLastModUiAlreadyAdded = FilterOptions.LastModifiedByUsers;
            

            // Go through all of our items to build the used lists:
            // Categories
            // Selectors
            // Users who added, last modified or priced an item
            // Users who changed depreciation
            List<TransferItemDoc> items = _ed.GetAllItems().ToList();

            Translator t = Xm8State.Translator;
            // Only a placeholder for the out argument; _ed.Get reassigns it for every item.
            SessionDoc sDoc = new SessionDoc();

            foreach (TransferItemDoc item in items)
            {
                // Loads the session that last modified the item; its UserID feeds the
                // last-modified-by list.
                _ed.Get(item.LastModifiedSessionID, out sDoc);

                // Trailing '+', '-', '>' and '<' characters are removed so variants of one
                // selector share an entry. For example "ABC+>" and "ABC-" both become "ABC".
                string tPricer = item.Sel.TrimEnd(new char[] { '+', '-', '>', '<' });
                string tCat = item.Cat;
                string tAddedBy = item.AddedByUser;
                string tLastModifiedBy = sDoc.UserID;

                // Selectors are de-duplicated by code alone. The display text uses the category of
                // the first item that introduced the code, even if later items pair it with other
                // categories.
                if (uSelUsed.Add(tPricer))
                {
                    UsedSelectors.Add(new SelectItem<string>(t.SelCodeToDisplay(tCat, tPricer), uSelUiAlreadyAdded.Contains(tPricer), tPricer));
                }

                if (uCatUsed.Add(tCat))
                {
                    UsedCategories.Add(new SelectItem<string>(t.CatCodeToDisplay(tCat), uCatUiAlreadyAdded.Contains(tCat), tCat));
                }
                if (uAddUsed.Add(tAddedBy))
                {
                    AddedByUsers.Add(new SelectItem<string>(tAddedBy, uAddUiAlreadyAdded.Contains(tAddedBy), tAddedBy));
                }
                if (uLastModUsed.Add(tLastModifiedBy))
                {
                    LastModifiedByUsers.Add(new SelectItem<string>(tLastModifiedBy, uLastModUiAlreadyAdded.Contains(tLastModifiedBy), tLastModifiedBy));
                }

                // History entries of the two depreciation-setting types feed the
                // depreciation-changed-by list, and pricing entries feed the priced-by list. For
                // any other type the short-circuit means uPriceUsed.Add is never called.
                foreach (ModificationDoc m in item.History)
                {
                    string tModUser = m.User;
                    if (m.ModificationType == ModificationDoc.ModificationTypeEnum.ManualCoverageDepreciationSet ||
                        m.ModificationType == ModificationDoc.ModificationTypeEnum.UnitDepreciationPercentageSet)
                    {
                        if (uDepChangedUsed.Add(tModUser))
                        {
                            DepreciationChangedByUsers.Add(new SelectItem<string>(tModUser, uDepChangedUiAlreadyAdded.Contains(tModUser), tModUser));
                        }
                    }
                    else if (m.ModificationType == ModificationDoc.ModificationTypeEnum.ItemPricingAddedOrUpdated &&
                             uPriceUsed.Add(tModUser))
                    {
                        PricedByUsers.Add(new SelectItem<string>(tModUser, uPriceUiAlreadyAdded.Contains(tModUser), tModUser));
                    }
                }

                // Go through item tags
                foreach (Tag tag in item.Tags)
                {
                    // Add tag pick list options
                    if (tag.Type == TagTypeEnum.PickList)
                    {
                        // Pick-list values are gathered per tag name, without duplicates, into
                        // PickListOptions.
                        AddTagPickListOption(tag);
                    }
                    // Add tag text options
                    else if (tag.Type == TagTypeEnum.Text)
                    {
                        // Text tag values are gathered per tag name. GetNewTagFilter later hands
                        // this set to new text tag filters.
                        string tagName = tag.Name;
                        if (!AvailableTextTagOptions.ContainsKey(tagName))
                        {
                            AvailableTextTagOptions.Add(tagName, new HashSet<string>());
                        }
                        AvailableTextTagOptions[tagName].Add(tag.TagStringValue);
                    }

                    // Only the first tag seen with a given name creates a filter entry, so that
                    // tag's Type decides the entry's TagType even if later tags with the same name
                    // have another type.
                    if (uniqueTags.Add(tag.Name))
                    {
                        AddTagFilterOption(tag);
                    }
                }
            }
        }

        /// <summary>
        /// The first value for a tag name creates its list. Later values are added only when no
        /// existing entry has the same string (compared with string.Compare, which is
        /// case-sensitive), so each distinct value appears once per tag name.
        /// </summary>
        protected void AddTagPickListOption(Tag tag)
        {
            string tVal = tag.TagStringValue;
            string tName = tag.Name;
            if (!PickListOptions.ContainsKey(tag.Name))
            {
                PickListOptions.Add(tName, new ObservableCollection<ISelectable> 
                    { 
                        new SelectItem<string>(tVal, GetIsTagPickListValueSelected(tName, tVal), tVal) 
                    });
            }
            else if (!(from s in PickListOptions[tName]
                       where string.Compare(((SelectItem<string>)s).Value, tVal) == 0
                       select s).Any())
            {
                PickListOptions[tName].Add(new SelectItem<string>(tVal, GetIsTagPickListValueSelected(tName, tVal), tVal));
            }
        }

        /// <summary>
        /// Only the first TagFilter with a matching name is consulted. Its FirstValue is treated as
        /// a List&lt;string&gt; of selected values; with no matching filter the value starts
        /// unchecked.
        /// </summary>
        protected bool GetIsTagPickListValueSelected(string tagName, string tagStringValue)
        {
            foreach (TagFilter tf in FilterOptions.TagFilters)
            {
                if (string.Compare(tf.TagName, tagName) == 0)
                {
                    return ((List<string>)tf.FirstValue).Contains(tagStringValue);
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the fixed filter kinds in this order, which is the order they appear in
        /// FilterOptionsList. Per-tag entries are appended later by SetupUsedLists.
        /// </summary>
        protected void SetupFilterOptionsList()
        {
            FilterOptionsList = new ObservableCollection<SelectableFilter>();

            AddFilterToFilterOptions(FilterOptions.Filter.Activity);
            AddFilterToFilterOptions(FilterOptions.Filter.AddedBy);
            AddFilterToFilterOptions(FilterOptions.Filter.Age);
            AddFilterToFilterOptions(FilterOptions.Filter.Category);
            AddFilterToFilterOptions(FilterOptions.Filter.Coverage);
            AddFilterToFilterOptions(FilterOptions.Filter.Status);
            AddFilterToFilterOptions(FilterOptions.Filter.DepreciationAmount);
            AddFilterToFilterOptions(FilterOptions.Filter.DepreciationChanged);
            AddFilterToFilterOptions(FilterOptions.Filter.DepreciationChangedBy);
            AddFilterToFilterOptions(FilterOptions.Filter.DepreciationPercentage);
            AddFilterToFilterOptions(FilterOptions.Filter.LastModifiedByUser);
            AddFilterToFilterOptions(FilterOptions.Filter.PricedBy);
            AddFilterToFilterOptions(FilterOptions.Filter.PricedItems);
            AddFilterToFilterOptions(FilterOptions.Filter.Quantity);
            AddFilterToFilterOptions(FilterOptions.Filter.Replacement);
            AddFilterToFilterOptions(FilterOptions.Filter.Selector);
            AddFilterToFilterOptions(FilterOptions.Filter.SkippedItems);
            AddFilterToFilterOptions(FilterOptions.Filter.Taxable);
            AddFilterToFilterOptions(FilterOptions.Filter.TotalRCVAmount);
        }

        #endregion

        /// <summary>
        /// Localized captions, read once per instance and used by AddFilterToFilterOptions and
        /// AddTagFilterOption as the filter descriptions.
        /// </summary>
        public readonly string CATEGORY         = RS.EWD2_VIEWFILTER_CATEGORY;
        public readonly string SELECTOR         = RS.EWD2_VIEWFILTER_SELECTOR;
        public readonly string COVERAGE         = RS.EWD2_VIEWFILTER_COVERAGE;
        public readonly string QUANTITY         = RS.EWD2_VIEWFILTER_QUANTITY;
        public readonly string AGE              = RS.EWD2_VIEWFILTER_AGE;
        public readonly string ACTIVITY         = RS.EWD2_VIEWFILTER_ACTIVITY;
        public readonly string TOTAL_RCV_AMOUNT = RS.EWD2_VIEWFILTER_TOTAL_RCV_AMOUNT;
        public readonly string DEPRECIATION_AMOUNT = RS.EWD2_VIEWFILTER_DEPRECIATION_AMOUNT;
        public readonly string DEPRECIATION_PERCENTAGE = RS.EWD2_VIEWFILTER_DEPRECIATION_PERCENTAGE;
        public readonly string TAXABLE          = RS.EWD2_VIEWFILTER_TAXABLE;
        public readonly string REPLACEMENT      = RS.EWD2_VIEWFILTER_REPLACEMENT;
        public readonly string PRICED_ITEMS     = RS.EWD2_VIEWFILTER_PRICED_ITEMS;
        public readonly string PRICED_BY        = RS.EWD2_VIEWFILTER_PRICED_BY;
        public readonly string SKIPPED_ITEMS    = RS.EWD2_VIEWFILTER_SKIPPED_ITEMS;
        public readonly string ADDED_BY         = RS.EWD2_VIEWFILTER_ADDED_BY;
        public readonly string LAST_MODIFIED_BY = RS.EWD2_VIEWFILTER_LAST_MODIFIED_BY_USER;
        public readonly string DEPRECIATION_CHANGED = RS.EWD2_VIEWFILTER_DEPRECIATION_CHANGED;
        public readonly string DEPRECIATION_CHANGED_BY = RS.EWD2_VIEWFILTER_DEPRECIATION_CHANGED_BY;
        public readonly string STATUS           = RS.EWD2_VIEWFILTER_CUSTOM_STATUS;
        public readonly string TAG              = RS.EWD2_VIEWFILTER_TAG;
        public readonly string SELECT_ALL       = RS.EWD2_VIEWFILTER_SELECT_ALL;

        private EstData _ed;

        #region Properties

        /// <summary>
        /// Every filter kind the user can choose from: the fixed kinds first, then one entry per
        /// distinct tag name.
        /// </summary>
        public ObservableCollection<SelectableFilter> FilterOptionsList { get; set; }
        
        
        /// <summary>
        /// Keys:
        /// - Tag Name
        /// </summary>
        private Dictionary<string, HashSet<string>> AvailableTextTagOptions { get; set; }
        /// <summary>
        /// Keyed by tag name; each list holds one selectable entry per distinct pick-list value
        /// found on the items.
        /// </summary>
        public Dictionary<string, ObservableCollection<ISelectable>> PickListOptions { get; set; }

        public ObservableCollection<ISelectable> Activities { get; set; }
        public ObservableCollection<ISelectable> Statuses { get; set; }
        
        public ObservableCollection<ISelectable> UsedCategories { get; set; }
        public ObservableCollection<ISelectable> UsedSelectors { get; set; }
        public ObservableCollection<ISelectable> UsedCoverages { get; set; }
        
        public ObservableCollection<ISelectable> PricedByUsers { get; set; }
        public ObservableCollection<ISelectable> AddedByUsers { get; set; }
        
        private ObservableCollection<ISelectable> _LastModifiedByUsers;
        [NotNull]
        public ObservableCollection<ISelectable> LastModifiedByUsers 
        { 
            [NotNull]
            get
            {
                return _LastModifiedByUsers;
            }
            [NotNull]
            set
            {
                _LastModifiedByUsers = value;
            }
        }

        public ObservableCollection<ISelectable> DepreciationChangedByUsers { get; set; }

        /// <summary>
        /// The working clone that the UI edits. Cancel replaces it with the original instance.
        /// </summary>
        public FilterOptions FilterOptions { get; set; }
        private FilterOptions _previousFilterOptions;

         #endregion

        #region Methods

        /// <summary>
        /// Acts only when the filter is active. It then clears the target set and refills it with
        /// the keys of checked entries, so an inactive filter keeps whatever values it had. Every
        /// entry in uiList must be a SelectItem&lt;T&gt;, because the foreach casts each one.
        /// </summary>
        protected void UpdateFilterOption<T>(FilterOptions.Filter filter, ObservableCollection<ISelectable> uiList, HashSet<T> filterOptionsList)
        {
            if (FilterOptions.ActiveFilters.Contains(filter))
            {
                filterOptionsList.Clear();
                foreach (SelectItem<T> categoryOption in uiList)
                {
                    if (categoryOption.ItemIsSelected)
                    {
                        filterOptionsList.Add(categoryOption.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Each tag pick list overwrites the value list of every PickList tag filter with the same
        /// name. If two filters share a name, both receive the same checked values.
        /// </summary>
        protected void UpdateTagPickLists()
        {
            // Update our existing tag pick lists
            foreach (string tagPickListName in PickListOptions.Keys)
            {
                foreach (TagFilter tf in FilterOptions.TagFilters)
                {
                    if (tf.TagType == TagTypeEnum.PickList && string.Compare(tf.TagName, tagPickListName) == 0)
                    {
                        // The filter's FirstValue list is cleared and refilled in place, so
                        // anything holding that list sees the new selection.
                        List<string> filterList = (List<string>)tf.FirstValue;
                        filterList.Clear();
                        foreach (SelectItem<string> pickItem in PickListOptions[tagPickListName])
                        {
                            if (pickItem.ItemIsSelected)
                            {
                                filterList.Add(pickItem.Value);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ActiveFilters must be set before UpdateFilterOptions, because each UpdateFilterOption
        /// call checks that set to decide whether to overwrite its values.
        /// </summary>
        public void Save(HashSet<FilterOptions.Filter> activeFilters)
        {
            FilterOptions.ActiveFilters = activeFilters;
            UpdateFilterOptions();
        }

        /// <summary>
        /// Restores the reference captured in the constructor. The option lists are not rebuilt, so
        /// their check marks still show the abandoned edits.
        /// </summary>
        public void Cancel()
        {
            FilterOptions = _previousFilterOptions;
        }

        /// <summary>
        /// Copies the checked entries of every list into the matching FilterOptions set, then
        /// refreshes the tag pick-list filters.
        /// </summary>
        private void UpdateFilterOptions()
        {
            UpdateFilterOption<string>(FilterOptions.Filter.PricedBy, PricedByUsers, FilterOptions.PricedBy);
            UpdateFilterOption<string>(FilterOptions.Filter.DepreciationChangedBy, DepreciationChangedByUsers, FilterOptions.DepreciationChangedBy);
            UpdateFilterOption<string>(FilterOptions.Filter.AddedBy, AddedByUsers, FilterOptions.AddedBy);
            UpdateFilterOption<string>(FilterOptions.Filter.LastModifiedByUser, LastModifiedByUsers, FilterOptions.LastModifiedByUsers);
            UpdateFilterOption<string>(FilterOptions.Filter.Category, UsedCategories, FilterOptions.Categories);
            UpdateFilterOption<string>(FilterOptions.Filter.Selector, UsedSelectors, FilterOptions.Selectors);
            UpdateFilterOption<string>(FilterOptions.Filter.Coverage, UsedCoverages, FilterOptions.Coverages);
            UpdateFilterOption<string>(FilterOptions.Filter.Activity, Activities, FilterOptions.Activities);
            UpdateFilterOption<FilterOptions.CustomStatusEnum>(FilterOptions.Filter.Status, Statuses, FilterOptions.Statuses);

            UpdateTagPickLists();
        }

        #endregion

        #region Methods Based on Functionality

        #region Relational Filters

        /// <summary>
        /// Creates a condition of GreaterThanEqual with both values at 0 and adds it to the clone's
        /// list for that filter straight away. For a filter not listed in the switch, the item is
        /// returned without being stored anywhere.
        /// </summary>
        public RelationalItem GetNewRelationalItem(FilterOptions.Filter filter)
        {
            RelationalItem newItem = new RelationalItem(ComparisonEnum.GreaterThanEqual, 0, 0);
            switch (filter)
            {
                case FilterOptions.Filter.Age:
                    FilterOptions.Age.Add(newItem);
                    break;
                case FilterOptions.Filter.Quantity:
                    FilterOptions.Quantity.Add(newItem);
                    break;
                case FilterOptions.Filter.TotalRCVAmount:
                    FilterOptions.TotalRCV.Add(newItem);
                    break;
                case FilterOptions.Filter.DepreciationAmount:
                    FilterOptions.Depreciation.Add(newItem);
                    break;
                case FilterOptions.Filter.DepreciationPercentage:
                    FilterOptions.DepreciationPercentage.Add(newItem);
                    break;
            }

            return newItem;
        }

        /// <summary>
        /// Delegates to the estimate, so the translators used while building the lists come from
        /// _ed.
        /// </summary>
        protected internal IXm8State Xm8State
        {
            get { return _ed.Xm8State; }
        }
        #endregion

        #region Tag Options

        /// <summary>
        /// Text tag filters receive the set of values seen for that tag name as SecondValue. That
        /// set is the one held in AvailableTextTagOptions, not a copy. The filter is added to the
        /// clone at once, so Cancel discards it.
        /// </summary>
        public TagFilter GetNewTagFilter(string tagName, TagTypeEnum tagType)
        {
            TagFilter newFilter = new TagFilter(tagName, tagType);
            if(tagType == TagTypeEnum.Text && AvailableTextTagOptions.ContainsKey(tagName))
            {
                newFilter.SecondValue = AvailableTextTagOptions[tagName];
            }
            
            FilterOptions.TagFilters.Add(newFilter);
            
            return newFilter;
        }

        #endregion

        #region Removing Filters

        /// <summary>
        /// Removes the item from the clone's list that matches the filter kind; other kinds leave
        /// all lists unchanged.
        /// </summary>
        public void RemoveRelationalItem(FilterOptions.Filter filter, RelationalItem item)
        {
            switch (filter)
            {
                case FilterOptions.Filter.Age:
                    FilterOptions.Age.Remove(item);
                    break;
                case FilterOptions.Filter.Quantity:
                    FilterOptions.Quantity.Remove(item);
                    break;
                case FilterOptions.Filter.TotalRCVAmount:
                    FilterOptions.TotalRCV.Remove(item);
                    break;
                case FilterOptions.Filter.DepreciationAmount:
                    FilterOptions.Depreciation.Remove(item);
                    break;
                case FilterOptions.Filter.DepreciationPercentage:
                    FilterOptions.DepreciationPercentage.Remove(item);
                    break;
            }
        }
        public void RemoveTagFilter(TagFilter tagFilter)
        {
            FilterOptions.TagFilters.Remove(tagFilter);
        }
        /// <summary>
        /// Needs no filter kind: it tries the Age, Quantity, TotalRCV and Depreciation lists in
        /// turn.
        /// </summary>
        public void RemoveRelationalItem(RelationalItem item)
        {
            FilterOptions.Age.Remove(item);
            FilterOptions.Quantity.Remove(item);
            FilterOptions.TotalRCV.Remove(item);
            FilterOptions.Depreciation.Remove(item);
        }
        #endregion

        #region List Filter Options

        /// <summary>
        /// Maps each fixed filter kind to its caption. A kind without a case, such as Tag, ends up
        /// with an empty description and is skipped, and so is any kind whose caption is empty.
        /// </summary>
        protected void AddFilterToFilterOptions(FilterOptions.Filter filter)
        {
            string filterDescription = string.Empty;
            switch (filter)
            {
                case FilterOptions.Filter.Replacement: filterDescription = REPLACEMENT; break;
                case FilterOptions.Filter.Taxable: filterDescription = TAXABLE; break;
                case FilterOptions.Filter.PricedItems: filterDescription = PRICED_ITEMS; break;
                case FilterOptions.Filter.Selector: filterDescription = SELECTOR; break;
                case FilterOptions.Filter.Category: filterDescription = CATEGORY; break;
                case FilterOptions.Filter.Coverage: filterDescription = COVERAGE; break;
                case FilterOptions.Filter.AddedBy: filterDescription = ADDED_BY; break;
                case FilterOptions.Filter.LastModifiedByUser: filterDescription = LAST_MODIFIED_BY; break;
                case FilterOptions.Filter.DepreciationChangedBy: filterDescription = DEPRECIATION_CHANGED_BY; break;
                case FilterOptions.Filter.PricedBy: filterDescription = PRICED_BY; break;
                case FilterOptions.Filter.Age: filterDescription = AGE; break;
                case FilterOptions.Filter.Activity: filterDescription = ACTIVITY; break;
                case FilterOptions.Filter.Quantity: filterDescription = QUANTITY; break;
                case FilterOptions.Filter.TotalRCVAmount: filterDescription = TOTAL_RCV_AMOUNT; break;
                case FilterOptions.Filter.DepreciationAmount: filterDescription = DEPRECIATION_AMOUNT; break;
                case FilterOptions.Filter.DepreciationPercentage: filterDescription = DEPRECIATION_PERCENTAGE; break;
                case FilterOptions.Filter.SkippedItems: filterDescription = SKIPPED_ITEMS; break;
                case FilterOptions.Filter.DepreciationChanged: filterDescription = DEPRECIATION_CHANGED; break;
                case FilterOptions.Filter.Status: filterDescription = STATUS; break;
            }

            if (string.IsNullOrEmpty(filterDescription))
            {
                return;
            }

            FilterOptionsList.Add(new SelectableFilter(filter, filterDescription));
        }

        /// <summary>
        /// The description combines the TAG caption with the translated tag name, giving "caption:
        /// name". The entry also records the tag name and type so GetFilterOption and
        /// ToggleFilterOptionIsSelectable can tell tag entries apart.
        /// </summary>
        protected void AddTagFilterOption(Tag tag)
        {
            string filterDescription = string.Format("{0}: {1}", TAG, _ed.Translator.TagTypeDescToDisplay(tag.Name));

            SelectableFilter sf = new SelectableFilter(FilterOptions.Filter.Tag, filterDescription);
            sf.TagName = tag.Name;
            sf.TagType = tag.Type;

            FilterOptionsList.Add(sf);
        }

        /// <summary>
        /// Returns the first entry of that kind when tagName is null, or the entry for that kind
        /// whose TagName matches. Returns null when nothing matches. For Tag with a null name this
        /// is simply the first tag entry in the list.
        /// </summary>
        public SelectableFilter GetFilterOption(FilterOptions.Filter filter, string tagName = null)
        {
            foreach (SelectableFilter sf in FilterOptionsList)
            {
                if (filter == sf.Filter)
                {
                    if (tagName == null)
                    {
                        return sf;
                    }
                    else if (tagName == sf.TagName)
                    {
                        return sf;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Relational filters, and Text, Number, Date, Unspecified and Currency tag entries, never
        /// change their selectable flag here. Pick-list tags and every other kind fall through and
        /// take the given value.
        /// </summary>
        public void ToggleFilterOptionIsSelectable(SelectableFilter filterOption, bool isSelectable)
        {
            switch (filterOption.Filter)
            {
                case FilterOptions.Filter.Quantity:
                case FilterOptions.Filter.Age:
                case FilterOptions.Filter.TotalRCVAmount:
                case FilterOptions.Filter.DepreciationAmount:
                case FilterOptions.Filter.DepreciationPercentage:
                    return;                    
                case FilterOptions.Filter.Tag:
                    switch (filterOption.TagType)
                    {
                        case TagTypeEnum.Text:
                        case TagTypeEnum.Number:
                        case TagTypeEnum.Date:
                        case TagTypeEnum.Unspecified:
                        case TagTypeEnum.Currency:
                            return;
                    }
                    break;
            }
            filterOption.IsSelectable = isSelectable;
        }
        #endregion
        #endregion
    }
}
