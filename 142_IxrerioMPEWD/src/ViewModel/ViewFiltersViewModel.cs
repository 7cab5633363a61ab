/*
 * Backs a dialog for filtering the items of an estimate. It clones the EDPL's
 * ItemViewFilterOptions, turns the clone into editable filter rows and multi-select option lists,
 * and on OK writes the rows back into the clone and assigns it to the EDPL; Cancel drops the
 * clone. The constructor has to run its fill steps in order: rule keys and tag keys are registered
 * in FilterTypesCache, and option collections are built from every estimate item, before
 * FillFilters rebuilds rows from the saved filters. Each row is a FilterBindingObject whose
 * removal, contact-list and property events are wired back here, and select-all entries are kept
 * in step through PropertyChanged. Several lookup tables are static, so every instance shares them
 * and each new instance replaces them.
 */
namespace Ixrerio.MP.EWD.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using Core.Data;
    using Core.Sys;
    using Core.Sys.MVVM;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.Contact.Model;
    using Ixrerio.MP.Contact.Presenter;
    using Ixrerio.MP.Global;
    using Res = Ixrerio.Data.Res.RS;
    using CoreRes = Core.Data.Res.RS;
    using TagFilter = Ixrerio.Busi.EstimateData.TagFilter;
    using FilterRuleTypes = Ixrerio.MP.EWD.ViewModel.Search.FilterRuleTypes;

    public class ViewFiltersViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        #region Fields

        /// <summary>
        /// Signature of the availability check handed to every FilterKey. It takes a rule key and
        /// says whether that rule may be picked for another row.
        /// </summary>
        public delegate bool IsFilterRuleAvailableDelegate(string key);

        /// <summary>
        /// Maps each rule key (a display string) to its option type and base type. It is static and
        /// rebuilt by every constructor. The PropertyChanged handlers and SaveFilters look keys up
        /// here, so a key missing from this map throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, FilterRuleTypes> FilterTypesCache { get; set; }

        /// <summary>
        /// The clone being edited. The EDPL's own options are replaced by it only in OnOk.
        /// </summary>
        private FilterOptions _filterOptions;
        private EstData _estData;
        private EDPL _edpl;
        public EventHandler OnShowContactSmartList;
        private bool _isPassAllFilter;
        /// <summary>
        /// Maps each generated tag key back to the raw tag name. SaveFilters uses it so that stored
        /// TagFilters hold the tag name and not its display text.
        /// </summary>
        private Dictionary<string, string> tagNames;
        /// <summary>
        /// Set while a select-all change or an item change is being applied. It stops the
        /// select-all entry from pushing its state onto every item again while that is happening.
        /// </summary>
        private bool _performingSelection;
        /// <summary>
        /// Kept in a field so that every FilterKey gets the same delegate instance, pointing at
        /// IsFilterRuleAvailable.
        /// </summary>
        private IsFilterRuleAvailableDelegate _isFilterRuleAvailable;
        /// <summary>
        /// These resource strings are shown to the user and also used as dictionary keys in
        /// FilterTypesCache and MultiSelectCollections. Two of them with the same text would share
        /// one entry, because AddFilterRuleOption ignores a duplicate key.
        /// </summary>
        private readonly string CATEGORY = Res.EWD2_VIEWFILTER_CATEGORY;
        private readonly string ACTIVITY = Res.EWD2_VIEWFILTER_ACTIVITY;
        private readonly string ADDED_BY = Res.EWD2_VIEWFILTER_ADDED_BY;
        private readonly string AGE = Res.EWD2_VIEWFILTER_AGE;
        private readonly string COVERAGE = Res.EWD2_VIEWFILTER_COVERAGE;
        private readonly string CUSTOM_STATUS = Res.EWD2_VIEWFILTER_CUSTOM_STATUS;
        private readonly string DEPRECIATION_AMOUNT = Res.EWD2_VIEWFILTER_DEPRECIATION_AMOUNT;
        private readonly string DEPRECIATION_CHANGED = Res.EWD2_VIEWFILTER_DEPRECIATION_CHANGED;
        private readonly string DEPRECIATION_CHANGED_BY = Res.EWD2_VIEWFILTER_DEPRECIATION_CHANGED_BY;
        private readonly string DEPRECIATION_PERCENTAGE = Res.EWD2_VIEWFILTER_DEPRECIATION_PERCENTAGE;
        private readonly string LAST_MODIFIED_BY = Res.EWD2_VIEWFILTER_LAST_MODIFIED_BY_USER;
        private readonly string PRICED_BY = Res.EWD2_VIEWFILTER_PRICED_BY;
        private readonly string PRICED_ITEMS = Res.EWD2_VIEWFILTER_PRICED_ITEMS;
        private readonly string QUANTITY = Res.EWD2_VIEWFILTER_QUANTITY;
        private readonly string REPLACEMENT = Res.EWD2_VIEWFILTER_REPLACEMENT;
        private readonly string SELECTOR = Res.EWD2_VIEWFILTER_SELECTOR;
        private readonly string SKIPPED_ITEMS = Res.EWD2_VIEWFILTER_SKIPPED_ITEMS;
        private readonly string TAXABLE = Res.EWD2_VIEWFILTER_TAXABLE;
        private readonly string TOTAL_RCV_AMOUNT = Res.EWD2_VIEWFILTER_TOTAL_RCV_AMOUNT;
        private readonly string SELECT_ALL = Res.EWD2_VIEWFILTER_SELECT_ALL;
        private readonly string TAG = Res.EWD2_VIEWFILTER_TAG;
        /// <summary>
        /// Tag rule keys collected while items are scanned. FillUsedCollections sorts them and
        /// appends them after the built-in rule keys.
        /// </summary>
        private List<string> TagKeys = new List<string>();
        /// <summary>
        /// Backing store for Status. Being static, it is shared by all instances.
        /// </summary>
        internal static Dictionary<FilterOptions.CustomStatusEnum, MultiSelectObject> StatusOptions;
        /// <summary>
        /// Set by OnOk or OnCancel so that the dialog finishes only once, even if a command fires
        /// twice.
        /// </summary>
        private bool closed;
        /// <summary>
        /// Backing field for InvalidFilters.
        /// </summary>
        private bool _invalidFilters;
        /// <summary>
        /// Created on first request in GetContactSLPresenter and then reused.
        /// </summary>
        private ContactSmartListPresenter _contactSLPresenter;
        /// <summary>
        /// The row that ContactSLSelected writes the chosen contact into. It is null when the
        /// contact list was opened without a target row.
        /// </summary>
        private FilterBindingObject _bindingObject;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Takes a copy of the current filter options to edit, then fills the lookup tables and
        /// rows. FilterKeys, AvailableTextTagOptions and MultiSelectCollections must exist before
        /// the fill methods run, because those methods add to them.
        /// </summary>
        public ViewFiltersViewModel([NotNull] EDPL edpl)
        {
            _edpl = edpl;
            EstData = _edpl.ED;
            _isFilterRuleAvailable = IsFilterRuleAvailable;
            // Edits go to a clone, so cancelling leaves the EDPL's options as they were.
            _filterOptions = (FilterOptions)_edpl.ItemViewFilterOptions.Clone();
            IsPassAllFilter = _filterOptions.IsPassAllFilter;

            tagNames = new Dictionary<string, string>();

            FilterKeys = new ObservableCollection<FilterKey>();
            AvailableTextTagOptions = new Dictionary<string, HashSet<string>>();
            MultiSelectCollections = new Dictionary<string, ObservableCollection<MultiSelectObject>>();

            FillStatusCollection();
            // Registers the built-in rule keys first, so they come before the tag keys that
            // FillUsedCollections appends.
            InitializeFilterTypes();
            InitializeComparisonTypes();
            // Has to run before FillFilters, because it adds the tag keys that saved tag filters
            // are looked up by.
            FillUsedCollections();

            FillCoveragesCollection();
            FillActivitiesCollection();
            // Runs last among the fill steps: it needs FilterTypesCache and the option collections
            // to be complete.
            FillFilters();

            InitializeCommands();
        }
        #endregion Constructors

        public bool IsPassAllFilter
        {
            get { return _isPassAllFilter; }
            set { _isPassAllFilter = value; }
        }

        /// <summary>
        /// Builds the comparison choices shown for each base type. Text-like rules get the string
        /// comparisons, while Amount and DateTime rules share the numeric ones: equals, less than,
        /// greater than and between.
        /// </summary>
        private void InitializeComparisonTypes()
        {
            ComparisonTypes = new Dictionary<string, ComparisonEnum>();
            ComparisonTypes.Add(CoreRes.FILTER_COMPARISON_EQUALS, ComparisonEnum.Equals);
            ComparisonTypes.Add(CoreRes.FILTER_COMPARISON_LESS_THAN, ComparisonEnum.LessThan);
            ComparisonTypes.Add(CoreRes.FILTER_COMPARISON_GREATER_THAN, ComparisonEnum.GreaterThan);
            ComparisonTypes.Add(CoreRes.FILTER_COMPARISON_BETWEEN, ComparisonEnum.Between);

            StringComparisonTypes = new Dictionary<string, ComparisonEnum>();
            StringComparisonTypes.Add(CoreRes.FILTER_COMPARISON_EQUALS, ComparisonEnum.Equals);
            StringComparisonTypes.Add(CoreRes.FILTER_COMPARISON_CONTAINS, ComparisonEnum.Contains);
            StringComparisonTypes.Add(CoreRes.FILTER_COMPARISON_BEGINS_WITH, ComparisonEnum.BeginsWith);
            StringComparisonTypes.Add(CoreRes.FILTER_COMPARISON_ENDS_WITH, ComparisonEnum.EndsWith);

            // Static and replaced by each new instance. Base types not listed here, such as
            // MultiSelect or TrueFalse, have no comparison list.
            AvailableComparisonTypes = new Dictionary<FilterBindingObject.FilterBaseType, IEnumerable<ComparisonEnum>>();
            AvailableComparisonTypes.Add(FilterBindingObject.FilterBaseType.StringValue, StringComparisonTypes.Values);
            AvailableComparisonTypes.Add(FilterBindingObject.FilterBaseType.Amount, ComparisonTypes.Values);
            AvailableComparisonTypes.Add(FilterBindingObject.FilterBaseType.DateTime, ComparisonTypes.Values);
        }

        /// <summary>
        /// Registers the built-in rules in the order they will appear in FilterKeys. Each one maps
        /// a resource label to an option type and to the kind of editor it uses.
        /// </summary>
        private void InitializeFilterTypes()
        {
            FilterTypesCache = new Dictionary<string, FilterRuleTypes>();

            AddFilterRuleOption(ACTIVITY, FilterOptions.Filter.Activity, FilterBindingObject.FilterBaseType.MultiSelect);
            AddFilterRuleOption(ADDED_BY, FilterOptions.Filter.AddedBy, FilterBindingObject.FilterBaseType.MultiSelect);
            AddFilterRuleOption(AGE, FilterOptions.Filter.Age, FilterBindingObject.FilterBaseType.Amount);
            AddFilterRuleOption(CATEGORY, FilterOptions.Filter.Category, FilterBindingObject.FilterBaseType.MultiSelect);
            AddFilterRuleOption(COVERAGE, FilterOptions.Filter.Coverage, FilterBindingObject.FilterBaseType.MultiSelect);
            AddFilterRuleOption(CUSTOM_STATUS, FilterOptions.Filter.Status, FilterBindingObject.FilterBaseType.Status);
            AddFilterRuleOption(DEPRECIATION_AMOUNT, FilterOptions.Filter.DepreciationAmount, FilterBindingObject.FilterBaseType.Amount);
            AddFilterRuleOption(DEPRECIATION_CHANGED, FilterOptions.Filter.DepreciationChanged, FilterBindingObject.FilterBaseType.TrueFalse);
            AddFilterRuleOption(DEPRECIATION_CHANGED_BY, FilterOptions.Filter.DepreciationChangedBy, FilterBindingObject.FilterBaseType.MultiSelect);
            AddFilterRuleOption(DEPRECIATION_PERCENTAGE, FilterOptions.Filter.DepreciationPercentage, FilterBindingObject.FilterBaseType.Amount);
            AddFilterRuleOption(LAST_MODIFIED_BY, FilterOptions.Filter.LastModifiedByUser, FilterBindingObject.FilterBaseType.MultiSelect);
            AddFilterRuleOption(PRICED_BY, FilterOptions.Filter.PricedBy, FilterBindingObject.FilterBaseType.MultiSelect);
            AddFilterRuleOption(PRICED_ITEMS, FilterOptions.Filter.PricedItems, FilterBindingObject.FilterBaseType.TrueFalse);
            AddFilterRuleOption(QUANTITY, FilterOptions.Filter.Quantity, FilterBindingObject.FilterBaseType.Amount);
            AddFilterRuleOption(REPLACEMENT, FilterOptions.Filter.Replacement, FilterBindingObject.FilterBaseType.TrueFalse);
            AddFilterRuleOption(SELECTOR, FilterOptions.Filter.Selector, FilterBindingObject.FilterBaseType.MultiSelect);
            AddFilterRuleOption(SKIPPED_ITEMS, FilterOptions.Filter.SkippedItems, FilterBindingObject.FilterBaseType.TrueFalse);
            AddFilterRuleOption(TAXABLE, FilterOptions.Filter.Taxable, FilterBindingObject.FilterBaseType.TrueFalse);
            AddFilterRuleOption(TOTAL_RCV_AMOUNT, FilterOptions.Filter.TotalRCVAmount, FilterBindingObject.FilterBaseType.Amount);
        }

        /// <summary>
        /// Adds a rule key once and ignores any later call with the same key, so the first base
        /// type registered for a key wins. Tag keys are held back in TagKeys for sorting; every
        /// other key is appended straight to FilterKeys.
        /// </summary>
        private void AddFilterRuleOption(string key, FilterOptions.Filter filterOptionsType, FilterBindingObject.FilterBaseType baseType)
        {
            if (!FilterTypesCache.ContainsKey(key))
            {
                FilterTypesCache.Add(key, new FilterRuleTypes(filterOptionsType, baseType));

                if (filterOptionsType == FilterOptions.Filter.Tag)
                {
                    TagKeys.Add(key);
                }
                else
                {
                    FilterKeys.Add(new FilterKey(key, _isFilterRuleAvailable));
                }
            }
        }

        /// <summary>
        /// Rebuilds one row per saved rule. Relational types (Age, DepreciationAmount,
        /// DepreciationPercentage, Quantity, TotalRCVAmount) give one row per stored
        /// RelationalItem, and tag filters give one row each. Any other type gives a single row
        /// whose selections come from the shared option collections. If nothing was saved, one
        /// blank row is added.
        /// </summary>
        private void FillFilters()
        {
            Filters = new ObservableCollection<FilterBindingObject>();
            List<RelationalItem> relationalItems = null;
            FilterBindingObject filter;

            foreach (FilterOptions.Filter type in _filterOptions.ActiveFilters)
            {
                switch (type)
                {
                    case FilterOptions.Filter.Age:
                        relationalItems = _filterOptions.Age;
                        break;

                    case FilterOptions.Filter.DepreciationAmount:
                        relationalItems = _filterOptions.Depreciation;
                        break;

                    case FilterOptions.Filter.DepreciationPercentage:
                        relationalItems = _filterOptions.DepreciationPercentage;
                        break;

                    case FilterOptions.Filter.Quantity:
                        relationalItems = _filterOptions.Quantity;
                        break;

                    case FilterOptions.Filter.TotalRCVAmount:
                        relationalItems = _filterOptions.TotalRCV;
                        break;

                    case FilterOptions.Filter.Tag:
                        // The saved tag filter's base type decides how its row is restored. Amount
                        // and DateTime go through AddRelationalFilter with casts of the stored
                        // values. True/false, text and contact tags get a blank row with the
                        // stored value set. Picklist selections are already held in
                        // MultiSelectCollections.
                        foreach (TagFilter tag in _filterOptions.TagFilters)
                        {
                            var key = GetTagKey(tag);
                            // A saved tag filter can only be restored if the tag was found on a
                            // current item in FillUsedCollections. Otherwise the key is not in
                            // FilterTypesCache and the saved filter is skipped.
                            if (!FilterTypesCache.ContainsKey(key))
                            {
                                continue;
                            }

                            // The cast of FirstValue and SecondValue assumes the values were
                            // stored for this same base type. SaveFilters stores them that way:
                            // doubles for Amount and XWDateTime for DateTime.
                            switch (FilterTypesCache[GetTagKey(tag)].FilterBaseType)
                            {
                                case FilterBindingObject.FilterBaseType.Amount:
                                    AddRelationalFilter(key, type, tag.Comparison, (double)tag.FirstValue, (double)tag.SecondValue);
                                    break;
                                case FilterBindingObject.FilterBaseType.DateTime:
                                    AddRelationalFilter(key, type, tag.Comparison, (XWDateTime)tag.FirstValue, (XWDateTime)tag.SecondValue);
                                    break;
                                default:
                                    // The row is added and wired before its key is set, so the
                                    // FilterKey change notifies OnFilterPropertyChanged and
                                    // updates which rules can still be picked.
                                    filter = FilterBindingObject.CreateBlankFilter();

                                    Filters.Add(filter);
                                    WireUpFilterEvents(filter);

                                    filter.FilterKey = GetTagKey(tag);

                                    FilterRuleTypes ruleType = FilterTypesCache[filter.FilterKey];
                                    switch (ruleType.FilterBaseType)
                                    {
                                        case FilterBindingObject.FilterBaseType.TrueFalse:
                                            filter.TrueFalseFilterSelectedValue = (bool)tag.FirstValue;
                                            break;

                                        case FilterBindingObject.FilterBaseType.StringValue:
                                        case FilterBindingObject.FilterBaseType.Contact:
                                            filter.StringValue = (string)tag.FirstValue;
                                            filter.ComparisonType = tag.Comparison;
                                            break;
                                    }
                                    break;
                            }
                        }
                        break;

                    default:
                        // Finds the rule key registered for this option type. Only Taxable and
                        // Replacement carry a stored value to restore here; multi-select and
                        // status rows read their selections from the shared collections.
                        foreach (KeyValuePair<string, FilterRuleTypes> item in FilterTypesCache)
                        {
                            if (item.Value.FilterOptionType == type)
                            {
                                filter = FilterBindingObject.CreateBlankFilter();

                                Filters.Add(filter);
                                WireUpFilterEvents(filter);

                                filter.FilterKey = item.Key;

                                switch (type)
                                {
                                    case FilterOptions.Filter.Taxable:
                                        filter.TrueFalseFilterSelectedValue = _filterOptions.Taxable;
                                        break;

                                    case FilterOptions.Filter.Replacement:
                                        filter.TrueFalseFilterSelectedValue = _filterOptions.Replacement;
                                        break;
                                }
                            }
                        }
                        break;
                }

                // Only the relational cases set relationalItems. It is reset to null afterwards so
                // that the next type in the loop does not reuse it.
                if (relationalItems != null)
                {
                    string selectedKey = null;

                    // Scans for the key of this option type. If more than one key matched, the
                    // last match would be used; each built-in type is registered only once.
                    foreach (KeyValuePair<string, FilterRuleTypes> item in FilterTypesCache)
                    {
                        if (item.Value.FilterOptionType == type)
                        {
                            selectedKey = item.Key;
                        }
                    }

                    foreach (RelationalItem item in relationalItems)
                    {
                        AddRelationalFilter(selectedKey, type, item.RelationalOperator, item.FirstValue, item.SecondValue);
                    }

                    relationalItems = null;
                }
            }

            // Keeps at least one row, so the dialog always shows a row to edit.
            if (this.Filters.Count == 0)
            {
                AddEmptyFilter();
            }
        }

        /// <summary>
        /// Scans every estimate item once and builds the option lists for category, selector, added
        /// by, last modified by, depreciation changed by and priced by. Each value is added once
        /// and is preselected if the saved options contain it. The scan also collects picklist and
        /// text tag values and registers one rule key per tag name. Each list is sorted by display
        /// text, with its select-all entry placed first.
        /// </summary>
        private void FillUsedCollections()
        {
            string all = SELECT_ALL;

            ObservableCollection<MultiSelectObject> categoryCollection = new ObservableCollection<MultiSelectObject>();
            // Select-all entries start unselected. Their real state is set at the end, once the
            // collections are registered.
            var categoryAll = new MultiSelectObject(all, all, CATEGORY, false, true);
            categoryAll.PropertyChanged += SelectableObject_PropertyChanged;
            // Stays true only while every value found so far is in the saved selection. For
            // example, saved categories {A} with items in categories A and B leaves B unselected,
            // so this becomes false.
            bool categoryAllSelected = true;
            HashSet<string> addedCategories = new HashSet<string>();
            {
                // Seeding the set with the empty string makes a blank value fail HashSet.Add, so
                // items with no value in this field add no option.
                addedCategories.Add(string.Empty);
            }

            ObservableCollection<MultiSelectObject> selectorCollection = new ObservableCollection<MultiSelectObject>();
            var selectorAll = new MultiSelectObject(all, all, SELECTOR, false, true);
            selectorAll.PropertyChanged += SelectableObject_PropertyChanged;
            bool selectorAllSelected = true;
            HashSet<string> addedSelectors = new HashSet<string>();
            {
                addedSelectors.Add(string.Empty);
            }

            ObservableCollection<MultiSelectObject> addedCollection = new ObservableCollection<MultiSelectObject>();
            var addedByAll = new MultiSelectObject(all, all, ADDED_BY, false, true);
            addedByAll.PropertyChanged += SelectableObject_PropertyChanged;
            bool addedAllSelected = true;
            HashSet<string> addedValues = new HashSet<string>();
            {
                addedValues.Add(string.Empty);
            }

            ObservableCollection<MultiSelectObject> lastModifiedCollection = new ObservableCollection<MultiSelectObject>();
            var lastModifiedAll = new MultiSelectObject(all, all, LAST_MODIFIED_BY, false, true);
            lastModifiedAll.PropertyChanged += SelectableObject_PropertyChanged;
            bool lastModifiedAllSelected = true;
            HashSet<string> lastModifiedValues = new HashSet<string>();
            {
                lastModifiedValues.Add(string.Empty);
            }

            ObservableCollection<MultiSelectObject> depreciationChangedCollection = new ObservableCollection<MultiSelectObject>();
            var depreciationChangedAll = new MultiSelectObject(all, all, DEPRECIATION_CHANGED_BY, false, true);
            depreciationChangedAll.PropertyChanged += SelectableObject_PropertyChanged;
            bool depreciationChangedSelected = true;
            HashSet<string> depreciationChangedValues = new HashSet<string>();
            {
                depreciationChangedValues.Add(string.Empty);
            }

            ObservableCollection<MultiSelectObject> pricedByCollection = new ObservableCollection<MultiSelectObject>();
            var pricedByAll = new MultiSelectObject(all, all, PRICED_BY, false, true);
            pricedByAll.PropertyChanged += SelectableObject_PropertyChanged;
            bool pricedAllSelected = true;
            HashSet<string> pricedValues = new HashSet<string>();
            {
                pricedValues.Add(string.Empty);
            }

            HashSet<string> addedTags = new HashSet<string>();
            {
                addedTags.Add(string.Empty);
            }

            List<Busi.Transfer.TransferItemDoc> allItems = EstData.GetAllItems().ToList();
            Translator translator = this.EstData.Xm8State.Translator;
            for (int i = 0; i < allItems.Count; i++)
            {
                var item = allItems[i];

                SessionDoc session;
                // Looks up the session that last changed the item. Its UserID is used as the "last
                // modified by" value.
                EstData.Get(item.LastModifiedSessionID, out session);

                var lastModifiedByUser = session.UserID;
                var category = item.Cat;
                // Trailing '+', '-', '>' and '<' characters are dropped, so selectors such as "X+"
                // and "X-" share one "X" option.
                var selector = item.Sel.TrimEnd('+', '-', '>', '<');
                var addedByUser = item.AddedByUser;

                // HashSet.Add returns false for a value already seen, so each distinct category
                // gets exactly one option, built from its first item.
                if (addedCategories.Add(category))
                {
                    bool selected = _filterOptions.Categories.Contains(category);
                    categoryAllSelected = !selected ? false : categoryAllSelected;
                    MultiSelectObject categoryObject = new MultiSelectObject(
                        category,
                        translator.CatCodeToDisplay(category),
                        CATEGORY,
                        selected,
                        false);

                    categoryObject.PropertyChanged += SelectableObject_PropertyChanged;
                    categoryCollection.Add(categoryObject);
                }

                if (addedSelectors.Add(selector))
                {
                    bool selected = _filterOptions.Selectors.Contains(selector);
                    selectorAllSelected = !selected ? false : selectorAllSelected;
                    MultiSelectObject selectorObject = new MultiSelectObject(
                        selector,
                        translator.SelCodeToDisplay(category, selector),
                        SELECTOR,
                        selected,
                        false);

                    selectorObject.PropertyChanged += SelectableObject_PropertyChanged;
                    selectorCollection.Add(selectorObject);
                }

                if (addedValues.Add(addedByUser))
                {
                    bool selected = _filterOptions.AddedBy.Contains(addedByUser);
                    addedAllSelected = !selected ? false : addedAllSelected;
                    MultiSelectObject addedObject = new MultiSelectObject(
                        addedByUser,
                        addedByUser,
                        ADDED_BY,
                        selected,
                        false);

                    addedObject.PropertyChanged += SelectableObject_PropertyChanged;
                    addedCollection.Add(addedObject);
                }

                if (lastModifiedValues.Add(lastModifiedByUser))
                {
                    bool selected = _filterOptions.LastModifiedByUsers.Contains(lastModifiedByUser);
                    lastModifiedAllSelected = !selected ? false : lastModifiedAllSelected;
                    MultiSelectObject lastModifiedByObject = new MultiSelectObject(
                        lastModifiedByUser,
                        lastModifiedByUser,
                        LAST_MODIFIED_BY,
                        selected,
                        false);

                    lastModifiedByObject.PropertyChanged += SelectableObject_PropertyChanged;
                    lastModifiedCollection.Add(lastModifiedByObject);
                }

                // Each history entry of type depreciation adds its user to the "depreciation
                // changed by" list, and each entry of type price adds it to the "priced by" list.
                // Other modification types are ignored.
                foreach (ModificationDoc value in item.History)
                {
                    var user = value.User;
                    if (value.ModificationType == ModificationDoc.ModificationTypeEnum.depreciation)
                    {
                        if (depreciationChangedValues.Add(user))
                        {
                            bool selected = _filterOptions.DepreciationChangedBy.Contains(user);
                            depreciationChangedSelected = !selected ? false : depreciationChangedSelected;
                            MultiSelectObject depreciationChangedObject = new MultiSelectObject(
                                user,
                                user,
                                DEPRECIATION_CHANGED_BY,
                                selected,
                                false);

                            depreciationChangedObject.PropertyChanged += SelectableObject_PropertyChanged;
                            depreciationChangedCollection.Add(depreciationChangedObject);
                        }
                    }
                    else if (value.ModificationType == ModificationDoc.ModificationTypeEnum.price)
                    {
                        if (pricedValues.Add(user))
                        {
                            bool selected = _filterOptions.PricedBy.Contains(user);
                            pricedAllSelected = !selected ? false : pricedAllSelected;
                            MultiSelectObject pricedByObject = new MultiSelectObject(
                                user,
                                user,
                                PRICED_BY,
                                selected,
                                false);

                            pricedByObject.PropertyChanged += SelectableObject_PropertyChanged;
                            pricedByCollection.Add(pricedByObject);
                        }
                    }
                }

                // Picklist tags collect their distinct values into a multi-select list of their
                // own. Text tags collect their distinct values into AvailableTextTagOptions under
                // the tag key. Each tag name then registers one rule key, the first time it is
                // seen.
                foreach (Core.Data.Tag tag in item.Tags)
                {
                    if (tag.Type == TagTypeEnum.PickList)
                    {
                        AddTagPickListOption(tag);
                    }
                    else if (tag.Type == TagTypeEnum.Text)
                    {
                        var tagKey = GetTagKey(tag);
                        if (!AvailableTextTagOptions.ContainsKey(tagKey))
                        {
                            AvailableTextTagOptions.Add(tagKey, new HashSet<string>());
                        }

                        AvailableTextTagOptions[tagKey].Add(tag.TagStringValue);
                    }

                    if (addedTags.Add(tag.Name))
                    {
                        AddTagFilterOption(tag);
                    }
                }
            }

            // Tag keys are sorted by their display text and appended after the built-in keys.
            // Insert at Count is the same as adding at the end.
            TagKeys = TagKeys.OrderBy(x => x).ToList();
            foreach (var tag in TagKeys)
            {
                FilterKeys.Insert(this.FilterKeys.Count, new FilterKey(tag, _isFilterRuleAvailable));
            }

            // Sorting creates new collections. The select-all entries are inserted afterwards so
            // they stay at index 0.
            categoryCollection = new ObservableCollection<MultiSelectObject>(categoryCollection.OrderBy(x => x.DisplayValue));
            selectorCollection = new ObservableCollection<MultiSelectObject>(selectorCollection.OrderBy(x => x.DisplayValue));
            addedCollection = new ObservableCollection<MultiSelectObject>(addedCollection.OrderBy(x => x.DisplayValue));
            lastModifiedCollection = new ObservableCollection<MultiSelectObject>(lastModifiedCollection.OrderBy(x => x.DisplayValue));
            depreciationChangedCollection = new ObservableCollection<MultiSelectObject>(depreciationChangedCollection.OrderBy(x => x.DisplayValue));
            pricedByCollection = new ObservableCollection<MultiSelectObject>(pricedByCollection.OrderBy(x => x.DisplayValue));

            // Select-all must be at index 0. MultiSelectionValueChanged counts every entry after
            // it when deciding whether all items are selected.
            categoryCollection.Insert(0, categoryAll);
            selectorCollection.Insert(0, selectorAll);
            addedCollection.Insert(0, addedByAll);
            lastModifiedCollection.Insert(0, lastModifiedAll);
            depreciationChangedCollection.Insert(0, depreciationChangedAll);
            pricedByCollection.Insert(0, pricedByAll);

            MultiSelectCollections.Add(CATEGORY, categoryCollection);
            MultiSelectCollections.Add(SELECTOR, selectorCollection);
            MultiSelectCollections.Add(ADDED_BY, addedCollection);
            MultiSelectCollections.Add(LAST_MODIFIED_BY, lastModifiedCollection);
            MultiSelectCollections.Add(DEPRECIATION_CHANGED_BY, depreciationChangedCollection);
            MultiSelectCollections.Add(PRICED_BY, pricedByCollection);

            // Set only after the collections are registered. A PropertyChanged raised here makes
            // the handler look the collection up in MultiSelectCollections and the rule in
            // FilterTypesCache. When true, selecting every item again leaves them unchanged,
            // because true here means all were already selected.
            categoryAll.IsSelected = categoryAllSelected;
            selectorAll.IsSelected = selectorAllSelected;
            addedByAll.IsSelected = addedAllSelected;
            lastModifiedAll.IsSelected = lastModifiedAllSelected;
            depreciationChangedAll.IsSelected = depreciationChangedSelected;
            pricedByAll.IsSelected = pricedAllSelected;
        }

        /// <summary>
        /// Registers a rule for a tag, with the editor type taken from the tag's data type. A
        /// picklist key is already registered by AddTagPickListOption as MultiSelect, so this call
        /// has no effect for it.
        /// </summary>
        protected void AddTagFilterOption(Core.Data.Tag tag)
        {
            var key = GetTagKey(tag);
            AddFilterRuleOption(key, FilterOptions.Filter.Tag, GetBaseTypeFromTagType(tag.Type));
        }

        private string GetTagKey(Core.Data.Tag tag)
        {
            return GetTagKey(tag.Name);
        }

        private string GetTagKey(TagFilter tag)
        {
            return GetTagKey(tag.TagName);
        }

        /// <summary>
        /// Builds the key as the TAG label, a colon and a space, then the tag's display name; a tag
        /// shown as "Color" gets "&lt;TAG&gt;: Color". The first raw name seen for each key is
        /// recorded in tagNames, so two tag names with the same display text share one key and one
        /// recorded name.
        /// </summary>
        private string GetTagKey(string tagName)
        {
            var key = string.Format("{0}: {1}", TAG, EstData.Translator.TagTypeDescToDisplay(tagName));

            if (!tagNames.ContainsKey(key))
            {
                tagNames.Add(key, tagName);
            }
            return key;
        }

        /// <summary>
        /// Number and Currency tags share the Amount editor, Date and Year share DateTime, and Text
        /// and Phone share StringValue. An unlisted tag type gives None, which SaveFilters skips.
        /// </summary>
        private FilterBindingObject.FilterBaseType GetBaseTypeFromTagType(Core.Data.TagTypeEnum tagTypeEnum)
        {
            switch (tagTypeEnum)
            {
                case TagTypeEnum.Number:
                case TagTypeEnum.Currency:
                    return FilterBindingObject.FilterBaseType.Amount;

                case TagTypeEnum.Text:
                    return FilterBindingObject.FilterBaseType.StringValue;

                case TagTypeEnum.Contact:
                    return FilterBindingObject.FilterBaseType.Contact;

                case TagTypeEnum.Date:
                case TagTypeEnum.Year:
                    return FilterBindingObject.FilterBaseType.DateTime;

                case TagTypeEnum.PickList:
                    return FilterBindingObject.FilterBaseType.MultiSelect;

                case TagTypeEnum.Phone:
                    return FilterBindingObject.FilterBaseType.StringValue;
            }
            return FilterBindingObject.FilterBaseType.None;
        }

        /// <summary>
        /// Adds one value of a picklist tag to that tag's option list. The first value seen creates
        /// the list, with a select-all entry, and registers the tag's rule key as MultiSelect.
        /// Later values are added only if no entry already has that exact string.
        /// </summary>
        protected void AddTagPickListOption(Core.Data.Tag tag)
        {
            var tagValue = tag.TagStringValue;
            MultiSelectObject option;
            var tagName = tag.Name;
            var key = GetTagKey(tag);
            if (!MultiSelectCollections.ContainsKey(key))
            {
                ObservableCollection<MultiSelectObject> list = new ObservableCollection<MultiSelectObject>();

                // This select-all entry is created unselected and is not recalculated from the
                // saved selection here.
                var all = new MultiSelectObject(SELECT_ALL, SELECT_ALL, key, false, true);
                all.PropertyChanged += SelectableObject_PropertyChanged;
                list.Add(all);

                option = new MultiSelectObject(tagValue, tagValue, key, GetIsTagPickListValueSelected(tagName, tagValue), false);
                option.PropertyChanged += SelectableObject_PropertyChanged;
                list.Add(option);

                MultiSelectCollections.Add(key, list);

                AddFilterRuleOption(key, FilterOptions.Filter.Tag, FilterBindingObject.FilterBaseType.MultiSelect);
            }
            else
            {
                foreach (MultiSelectObject item in MultiSelectCollections[key])
                {
                    // Also compared with the select-all entry, whose Value is the SELECT_ALL text.
                    if (string.Compare(item.Value, tagValue) == 0)
                    {
                        return;
                    }
                }

                option = new MultiSelectObject(tagValue, tagValue, key, GetIsTagPickListValueSelected(tagName, tagValue), false);
                option.PropertyChanged += SelectableObject_PropertyChanged;
                MultiSelectCollections[key].Add(option);
            }
        }

        /// <summary>
        /// Uses the first saved tag filter whose name matches and returns whether its value list
        /// contains the value. FirstValue is cast to List&lt;string&gt;, which is the form
        /// SaveFilters stores for picklist tags.
        /// </summary>
        protected bool GetIsTagPickListValueSelected(string tagName, string tagStringValue)
        {
            foreach (TagFilter tag in _filterOptions.TagFilters)
            {
                if (string.Compare(tag.TagName, tagName) == 0)
                {
                    List<string> values = (List<string>)tag.FirstValue;
                    return values.Contains(tagStringValue);
                }
            }
            return false;
        }

        /// <summary>
        /// Runs on any property change of any option in MultiSelectCollections. It finds that
        /// option's list and its select-all entry, then keeps the two in step. First throws if the
        /// list has no select-all entry; each list built in this class adds one.
        /// </summary>
        private void SelectableObject_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var obj = sender as MultiSelectObject;
            if (obj != null)
            {
                var collection = MultiSelectCollections[obj.CollectionKey];
                var selectAll = collection.First(a => a.IsSelectAll);

                MultiSelectionValueChanged(collection, obj, selectAll, FilterTypesCache[obj.CollectionKey].FilterOptionType);
            }
        }

        /// <summary>
        /// Status options are not in MultiSelectCollections, so a change only refreshes the display
        /// text of Status rows.
        /// </summary>
        private void Status_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ResetDisplayTextForMultiSelect(FilterOptions.Filter.Status);
        }

        /// <summary>
        /// Keeps a list and its select-all entry consistent. Changing select-all copies its state
        /// to every entry, unless a change is already in progress. Selecting an item sets
        /// select-all when all other items are selected, and deselecting one clears select-all.
        /// With A, B and C all selected, unchecking B clears select-all, and because the guard is
        /// set, A and C keep their state.
        /// </summary>
        private void MultiSelectionValueChanged(
            [NotNull] ObservableCollection<MultiSelectObject> collection,
            [CanBeNull] MultiSelectObject selection,
            [NotNull] MultiSelectObject selectAllObject,
            FilterOptions.Filter type)
        {
            if (selection != null)
            {
                if (selection.IsSelectAll)
                {
                    if (!this._performingSelection)
                    {
                        this._performingSelection = true;
                        foreach (MultiSelectObject item in collection)
                        {
                            item.IsSelected = selection.IsSelected;
                        }
                        this._performingSelection = false;
                    }
                }
                else
                {
                    this._performingSelection = true;
                    if (selection.IsSelected)
                    {
                        bool all = true;
                        foreach (MultiSelectObject item in collection)
                        {
                            // Entries are visited in order, and the select-all entry at index 0
                            // resets the flag to true; after it, any unselected item makes the
                            // result false. For [All, A selected, B not selected] the result is
                            // false.
                            all = item.IsSelectAll || (item.IsSelected && all);
                        }
                        if (all)
                        {
                            selectAllObject.IsSelected = true;
                        }
                    }
                    else
                    {
                        selectAllObject.IsSelected = false;
                    }
                    this._performingSelection = false;

                    // Refreshes the text of rows of this type so that they show the new selection.
                    // This happens only for item changes, not for the select-all branch.
                    ResetDisplayTextForMultiSelect(type);
                }
            }
        }

        /// <summary>
        /// Rows of other types keep their display text.
        /// </summary>
        private void ResetDisplayTextForMultiSelect(FilterOptions.Filter type)
        {
            foreach (var filter in Filters)
            {
                if (filter.Type == type)
                {
                    filter.ResetDisplayText();
                }
            }
        }

        /// <summary>
        /// Builds the fixed list of seven activity codes, with text from the translator. Select-all
        /// is preselected when exactly seven activities are saved, which matches the number of
        /// codes listed here.
        /// </summary>
        private void FillActivitiesCollection()
        {
            ObservableCollection<MultiSelectObject> collection = new ObservableCollection<MultiSelectObject>();
            Translator translator = this.EstData.Xm8State.Translator;

            var all = new MultiSelectObject(SELECT_ALL, SELECT_ALL, ACTIVITY, _filterOptions.Activities.Count == 7, true);
            all.PropertyChanged += SelectableObject_PropertyChanged;
            collection.Add(all);

            var item = new MultiSelectObject("-", translator.ActCodeToDisplay("-"), ACTIVITY, _filterOptions.Activities.Contains("-"), false);
            item.PropertyChanged += SelectableObject_PropertyChanged;
            collection.Add(item);

            item = new MultiSelectObject("+", translator.ActCodeToDisplay("+"), ACTIVITY, _filterOptions.Activities.Contains("+"), false);
            item.PropertyChanged += SelectableObject_PropertyChanged;
            collection.Add(item);

            item = new MultiSelectObject("&", translator.ActCodeToDisplay("&"), ACTIVITY, _filterOptions.Activities.Contains("&"), false);
            item.PropertyChanged += SelectableObject_PropertyChanged;
            collection.Add(item);

            item = new MultiSelectObject("F", translator.ActCodeToDisplay("F"), ACTIVITY, _filterOptions.Activities.Contains("F"), false);
            item.PropertyChanged += SelectableObject_PropertyChanged;
            collection.Add(item);

            item = new MultiSelectObject("R", translator.ActCodeToDisplay("R"), ACTIVITY, _filterOptions.Activities.Contains("R"), false);
            item.PropertyChanged += SelectableObject_PropertyChanged;
            collection.Add(item);

            item = new MultiSelectObject("M", translator.ActCodeToDisplay("M"), ACTIVITY, _filterOptions.Activities.Contains("M"), false);
            item.PropertyChanged += SelectableObject_PropertyChanged;
            collection.Add(item);

            item = new MultiSelectObject("I", translator.ActCodeToDisplay("I"), ACTIVITY, _filterOptions.Activities.Contains("I"), false);
            item.PropertyChanged += SelectableObject_PropertyChanged;
            collection.Add(item);

            MultiSelectCollections.Add(ACTIVITY, collection);
        }

        /// <summary>
        /// Builds the coverage list from the coverages the estimate reports as used. Select-all is
        /// set at the end: true only if every coverage is in the saved selection, and also true
        /// when there are no coverages.
        /// </summary>
        private void FillCoveragesCollection()
        {
            ObservableCollection<MultiSelectObject> collection = new ObservableCollection<MultiSelectObject>();

            var all = new MultiSelectObject(SELECT_ALL, SELECT_ALL, COVERAGE, false, true);
            all.PropertyChanged += SelectableObject_PropertyChanged;
            collection.Add(all);

            bool allSelected = true;

            List<CoverageDataRow> list = EstData.GetCoveragesUsedInEstimate(true, false, true, true);

            foreach (CoverageDataRow row in list)
            {
                string name = row.Name;
                bool selected = _filterOptions.Coverages.Contains(name);
                allSelected = !selected ? false : allSelected;

                    var item = new MultiSelectObject(name, name, COVERAGE, selected, false);
                    item.PropertyChanged += SelectableObject_PropertyChanged;
                    collection.Add(item);
            }

            MultiSelectCollections.Add(COVERAGE, collection);

            all.IsSelected = allSelected;
        }

        /// <summary>
        /// Creates the four custom status options, each preselected if the saved statuses contain
        /// it. They have an empty collection key and their own handler, because they are not in
        /// MultiSelectCollections; SaveFilters reads them directly from Status.
        /// </summary>
        private void FillStatusCollection()
        {
            this.Status = new Dictionary<FilterOptions.CustomStatusEnum, MultiSelectObject>();

            string text = Res.EWD2_CUSTOM_1;
            MultiSelectObject option = new MultiSelectObject(text, text, string.Empty, _filterOptions.Statuses.Contains(FilterOptions.CustomStatusEnum.CUSTOM_1), false);
            option.PropertyChanged += Status_PropertyChanged;
            Status.Add(FilterOptions.CustomStatusEnum.CUSTOM_1, option);

            text = Res.EWD2_CUSTOM_2;
            option = new MultiSelectObject(text, text, string.Empty, _filterOptions.Statuses.Contains(FilterOptions.CustomStatusEnum.CUSTOM_2), false);
            option.PropertyChanged += Status_PropertyChanged;
            Status.Add(FilterOptions.CustomStatusEnum.CUSTOM_2, option);

            text = Res.EWD2_CUSTOM_3;
            option = new MultiSelectObject(text, text, string.Empty, _filterOptions.Statuses.Contains(FilterOptions.CustomStatusEnum.CUSTOM_3), false);
            option.PropertyChanged += Status_PropertyChanged;
            Status.Add(FilterOptions.CustomStatusEnum.CUSTOM_3, option);

            text = Res.EWD2_CUSTOM_4;
            option = new MultiSelectObject(text, text, string.Empty, _filterOptions.Statuses.Contains(FilterOptions.CustomStatusEnum.CUSTOM_4), false);
            option.PropertyChanged += Status_PropertyChanged;
            Status.Add(FilterOptions.CustomStatusEnum.CUSTOM_4, option);

        }

        #region Properties

        /// <summary>
        /// Gets or sets the estimate.
        /// </summary>
        /// <value>The estimate.</value>
        public EstData EstData
        {
            get
            {
                return _estData;
            }
            set
            {
                _estData = value;
            }
        }

        /// <summary>
        /// Gets or sets the language that has been selected by the user
        /// </summary>
        public string Language
        {
            get
            {
                // Reads the culture code from the estimate's state. The setter ignores any value
                // it is given.
                return EstData.Xm8State.CultureCode;
            }
            set
            {
                // Do nothing.
            }
        }

        /// <summary>
        /// Rules edited with a comparison (Amount, DateTime, StringValue) may appear in any number
        /// of rows. Every other rule, including Contact and MultiSelect, is available only while no
        /// row uses its key. The key must be in FilterTypesCache, or the lookup throws.
        /// </summary>
        private bool IsFilterRuleAvailable(string key)
        {
            FilterBindingObject.FilterBaseType type = FilterTypesCache[key].FilterBaseType;
            if (type == FilterBindingObject.FilterBaseType.Amount
                || type == FilterBindingObject.FilterBaseType.DateTime
                || type == FilterBindingObject.FilterBaseType.StringValue)
            {
                return true;
            }
            else
            {
                return Filters.FirstOrDefault(x => x.FilterKey == key) == null;
            }
        }

        [NotNull]
        public ObservableCollection<FilterBindingObject> Filters { get; private set; }

        [NotNull]
        public ObservableCollection<FilterKey> FilterKeys { get; private set; }

        [NotNull]
        public Dictionary<string, ComparisonEnum> ComparisonTypes { get; private set; }

        [NotNull]
        public Dictionary<string, ComparisonEnum> StringComparisonTypes { get; private set; }

        /// <summary>
        /// Static and shared by all instances. It maps each comparable base type to the comparisons
        /// it offers.
        /// </summary>
        [NotNull]
        static internal Dictionary<FilterBindingObject.FilterBaseType, IEnumerable<ComparisonEnum>> AvailableComparisonTypes { get; private set; }

        [NotNull]
        static internal Dictionary<string, ObservableCollection<MultiSelectObject>> MultiSelectCollections
        {
            get;
            set;
        }

        [NotNull]
        static internal Dictionary<string, HashSet<string>> AvailableTextTagOptions
        {
            get;
            set;
        }

        [NotNull]
        public Dictionary<FilterOptions.CustomStatusEnum, MultiSelectObject> Status
        {
            get
            {
                return StatusOptions;
            }
            // Writes the static backing field and raises a change notification, so the four
            // options become visible to bound views.
            private set
            {
                StatusOptions = value;
                OnChange(() => this.Status);
            }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Add creates a blank row. OK saves and closes, and Cancel closes without saving.
        /// </summary>
        private void InitializeCommands()
        {
            this.AddFilterCommand = new RelayCommand(AddEmptyFilter);
            this.OkCommand = new RelayCommand(OnOk);
            this.CancelCommand = new RelayCommand(OnCancel);
        }

        [NotNull]
        public ICommand AddFilterCommand { get; private set; }

        [NotNull]
        public ICommand OkCommand { get; private set; }

        [NotNull]
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Handlers are detached while the row is still in Filters, because UnwireFilterEvents
        /// finds it by index. A blank row replaces the last removed row, and every key rechecks
        /// whether it can be picked, since the removed row may have freed a single-use rule.
        /// </summary>
        private void RemoveFilter([NotNull] FilterBindingObject filter)
        {
            UnwireFilterEvents(filter);

            this.Filters.Remove(filter);

            if (this.Filters.Count == 0)
            {
                AddEmptyFilter();
            }

            foreach (var key in this.FilterKeys)
            {
                key.UpdateIsSelectable();
            }
        }

        /// <summary>
        /// Validates every row, then writes the rows into the clone and hands the clone to the
        /// EDPL. Filtering counts as enabled only if at least one row produced an active rule. If
        /// validation fails, the dialog stays open and closed stays false.
        /// </summary>
        private void OnOk()
        {
            if (closed)
            {
                return;
            }
            if (!CheckIsFormValid())
            {
                return;
            }

            closed = true;

            SaveFilters();
            // Handlers are detached before finishing, so the shared static option objects no
            // longer call into this instance.
            RemoveMultiSelectEvents();

            _filterOptions.Enabled = _filterOptions.ActiveFilters.Count > 0;
            _filterOptions.IsPassAllFilter = IsPassAllFilter;
            _edpl.ItemViewFilterOptions = _filterOptions;
            FinishWithViewModel(new ViewModelBaseEventArgs());
        }

        /// <summary>
        /// CheckIsValid is called on every row before the flag is combined, so each invalid row
        /// gets its own validity state, not only the first one. InvalidFilters then notifies the
        /// view.
        /// </summary>
        private bool CheckIsFormValid()
        {
            bool isValid = true;
            foreach (FilterBindingObject filter in Filters)
            {
                filter.CheckIsValid();
                isValid = isValid && filter.IsValid;
            }

            InvalidFilters = !isValid;
            return isValid;
        }

        public bool InvalidFilters
        {
            get
            {
                return _invalidFilters;
            }
            set
            {
                _invalidFilters = value;
                OnChange(() => this.InvalidFilters);
            }
        }

        /// <summary>
        /// Closes without changing the EDPL's filter options: the edited clone is simply dropped.
        /// </summary>
        public void OnCancel()
        {
            if (closed)
            {
                return;
            }

            closed = true;
            RemoveMultiSelectEvents();
            FinishWithViewModel(new ViewModelBaseEventArgs());
        }

        /// <summary>
        /// Removes this instance's handlers from every option in the static collections and from
        /// the status options. If the contact list was ever opened, its OK handler is removed too.
        /// </summary>
        private void RemoveMultiSelectEvents()
        {
            foreach (ObservableCollection<MultiSelectObject> collection in MultiSelectCollections.Values)
            {
                foreach (MultiSelectObject item in collection)
                {
                    item.PropertyChanged -= SelectableObject_PropertyChanged;
                }
            }

            foreach (MultiSelectObject item in Status.Values)
            {
                item.PropertyChanged -= Status_PropertyChanged;
            }

            if (_contactSLPresenter != null)
            {
                _contactSLPresenter.SlPresenter.OkButtonClick -= ContactSLSelected;
            }
        }

        /// <summary>
        /// Gets the selected contact from the latest smartlist instance.
        /// Will return null if the form has not been shown or the OK button has not been clicked on the contact smart list form.
        /// </summary>
        [CanBeNull]
        public string SelectedContact
        {
            get;
            private set;
        }

        /// <summary>
        /// Clears any earlier result, then creates the administrative contact list once and
        /// subscribes to its OK button. Later calls reuse that list. The given row, or null,
        /// becomes the target that receives the chosen name.
        /// </summary>
        public ContactSmartListPresenter GetContactSLPresenter(FilterBindingObject bindingObject = null)
        {
            SelectedContact = null;
            if (_contactSLPresenter == null)
            {
                var xm8State = _edpl.ED.Xm8State;
                AdministrativeSmartlistModel administrativeSmartlistModel =
                new AdministrativeSmartlistModel(
                    Core.MP.Model.SmartListModel.SmartListIDEnum.Administrative_List);
                administrativeSmartlistModel.Initialize(
                    ContactTypeEnum.Administrative, xm8State, xm8State.Translator, new string[] { string.Empty }, Core.MP.Model.SmartListModel.SLFlags.MayReturnToTransferForm);

                this._contactSLPresenter = new ContactSmartListPresenter(administrativeSmartlistModel);
                _contactSLPresenter.SlPresenter.OkButtonClick += ContactSLSelected;
            }
            _bindingObject = bindingObject;
            return this._contactSLPresenter;
        }

        /// <summary>
        /// Records the chosen name. If a target row was given, the name is also written into that
        /// row's text value.
        /// </summary>
        private void ContactSLSelected(object sender, EventArgs e)
        {
            string contact = _contactSLPresenter.SelectedName;
            SelectedContact = contact;
            if (_bindingObject != null)
            {
                _bindingObject.StringValue = contact;
            }
        }

        /// <summary>
        /// Rebuilds the saved state from the current rows. Active types, tag filters and relational
        /// lists are cleared first. A type's multi-select lists, statuses and true/false values are
        /// overwritten only when a row of that type exists; otherwise their old contents stay, but
        /// the type is not added to ActiveFilters. Each keyed row adds its type once, so two Age
        /// rows add Age twice.
        /// </summary>
        private void SaveFilters()
        {
            _filterOptions.ActiveFilters.Clear();
            _filterOptions.TagFilters.Clear();
            _filterOptions.Age.Clear();
            _filterOptions.Depreciation.Clear();
            _filterOptions.DepreciationPercentage.Clear();
            _filterOptions.Quantity.Clear();
            _filterOptions.TotalRCV.Clear();

            foreach (FilterBindingObject filter in Filters)
            {
                // A blank row with no chosen rule is skipped.
                if (string.IsNullOrEmpty(filter.FilterKey))
                {
                    continue;
                }

                FilterOptions.Filter type = FilterTypesCache[filter.FilterKey].FilterOptionType;
                _filterOptions.ActiveFilters.Add(type);
                switch (filter.BaseType)
                {
                    case FilterBindingObject.FilterBaseType.None:
                        break;

                    case FilterBindingObject.FilterBaseType.Amount:
                        if (filter.Type == FilterOptions.Filter.Tag)
                        {
                            // A tag row is stored under its raw tag name taken from tagNames.
                            // Amount tags are always stored as Number and DateTime tags as Date,
                            // whatever the tag's own type.
                            _filterOptions.TagFilters.Add(new TagFilter(tagNames[filter.FilterKey], TagTypeEnum.Number)
                            {
                                Comparison = filter.ComparisonType,
                                FirstValue = filter.Amount1,
                                SecondValue = filter.Amount2
                            });
                        }
                        else
                        {
                            AddRelationalItem(filter.Type, filter.ComparisonType, filter.Amount1, filter.Amount2);
                        }
                        break;

                    case FilterBindingObject.FilterBaseType.StringValue:
                        // Only tag rows use the string editor, so a non-tag row of this base type
                        // stores nothing.
                        if (filter.Type != FilterOptions.Filter.Tag)
                        {
                            break;
                        }
                        _filterOptions.TagFilters.Add(new TagFilter(tagNames[filter.FilterKey], TagTypeEnum.Text)
                        {
                            Comparison = filter.ComparisonType,
                            FirstValue = filter.StringValue
                        });
                        break;

                    case FilterBindingObject.FilterBaseType.Status:
                        // Status keeps one shared list, which is replaced by the currently
                        // selected status options.
                        _filterOptions.Statuses.Clear();
                        foreach (KeyValuePair<FilterOptions.CustomStatusEnum, MultiSelectObject> status in this.Status)
                        {
                            if (!status.Value.IsSelectAll && status.Value.IsSelected)
                            {
                                _filterOptions.Statuses.Add(status.Key);
                            }
                        }

                        break;

                    case FilterBindingObject.FilterBaseType.MultiSelect:
                        if (filter.Type == FilterOptions.Filter.Tag)
                        {
                            // A picklist tag is stored as the list of selected values, without
                            // select-all. An empty list is stored when nothing is selected.
                            List<string> values = new List<string>();
                            foreach (MultiSelectObject selection in filter.MultiSelectOptions)
                            {
                                if (!selection.IsSelectAll && selection.IsSelected)
                                {
                                    values.Add(selection.Value);
                                }
                            }
                            _filterOptions.TagFilters.Add(new TagFilter(tagNames[filter.FilterKey], TagTypeEnum.PickList)
                            {
                                FirstValue = values
                            });
                        }
                        else
                        {
                            AddMultiSelectFilter(filter.Type, filter.MultiSelectOptions);
                        }
                        break;

                    case FilterBindingObject.FilterBaseType.TrueFalse:
                        // Only Replacement and Taxable keep a value. Other true/false rules are
                        // saved only as entries in ActiveFilters.
                        AddTrueFalseFilter(filter.Type, filter.TrueFalseFilterSelectedValue);
                        break;

                    case FilterBindingObject.FilterBaseType.DateTime:
                        if (filter.Type != FilterOptions.Filter.Tag)
                        {
                            break;
                        }
                        _filterOptions.TagFilters.Add(new TagFilter(tagNames[filter.FilterKey], TagTypeEnum.Date)
                        {
                            Comparison = filter.ComparisonType,
                            FirstValue = filter.DateAmount1,
                            SecondValue = filter.DateAmount2
                        });
                        break;

                    case FilterBindingObject.FilterBaseType.Contact:
                        // Contact tags are always stored with an Equals comparison. Other contact
                        // rows store nothing.
                        if (filter.Type == FilterOptions.Filter.Tag)
                        {
                            _filterOptions.TagFilters.Add(new TagFilter(tagNames[filter.FilterKey], TagTypeEnum.Contact)
                            {
                                Comparison = ComparisonEnum.Equals,
                                FirstValue = filter.StringValue
                            });
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Replaces the list for this type with the Value of each selected option other than
        /// select-all. For example, [All, A selected, B] saved as Category sets Categories to {A}.
        /// Types with no list of their own are ignored.
        /// </summary>
        private void AddMultiSelectFilter(Busi.EstimateData.FilterOptions.Filter type, [NotNull] ObservableCollection<MultiSelectObject> values)
        {
            switch (type)
            {
                case FilterOptions.Filter.Activity:
                    _filterOptions.Activities.Clear();
                    break;

                case FilterOptions.Filter.AddedBy:
                    _filterOptions.AddedBy.Clear();
                    break;

                case FilterOptions.Filter.Category:
                    _filterOptions.Categories.Clear();
                    break;

                case FilterOptions.Filter.Coverage:
                    _filterOptions.Coverages.Clear();
                    break;

                case FilterOptions.Filter.DepreciationChangedBy:
                    _filterOptions.DepreciationChangedBy.Clear();
                    break;

                case FilterOptions.Filter.LastModifiedByUser:
                    _filterOptions.LastModifiedByUsers.Clear();
                    break;

                case FilterOptions.Filter.PricedBy:
                    _filterOptions.PricedBy.Clear();
                    break;

                case FilterOptions.Filter.Selector:
                    _filterOptions.Selectors.Clear();
                    break;

                case FilterOptions.Filter.SkippedItems:
                case FilterOptions.Filter.DepreciationChanged:
                case FilterOptions.Filter.Tag:
                case FilterOptions.Filter.Status:
                default:
                    break;
            }

            foreach (MultiSelectObject option in values)
            {
                if (!option.IsSelectAll && option.IsSelected)
                {
                    switch (type)
                    {
                        case Busi.EstimateData.FilterOptions.Filter.Status:
                        case Busi.EstimateData.FilterOptions.Filter.DepreciationChanged:
                        case Busi.EstimateData.FilterOptions.Filter.SkippedItems:
                        case Busi.EstimateData.FilterOptions.Filter.Tag:
                            break;
                        case FilterOptions.Filter.Activity:
                            _filterOptions.Activities.Add(option.Value);
                            break;

                        case FilterOptions.Filter.AddedBy:
                            _filterOptions.AddedBy.Add(option.Value);
                            break;

                        case FilterOptions.Filter.Category:
                            _filterOptions.Categories.Add(option.Value);
                            break;

                        case FilterOptions.Filter.Coverage:
                            _filterOptions.Coverages.Add(option.Value);
                            break;

                        case FilterOptions.Filter.DepreciationChangedBy:
                            _filterOptions.DepreciationChangedBy.Add(option.Value);
                            break;

                        case FilterOptions.Filter.LastModifiedByUser:
                            _filterOptions.LastModifiedByUsers.Add(option.Value);
                            break;

                        case FilterOptions.Filter.PricedBy:
                            _filterOptions.PricedBy.Add(option.Value);
                            break;

                        case FilterOptions.Filter.Selector:
                            _filterOptions.Selectors.Add(option.Value);
                            break;
                    }
                }
            }
        }

        private void AddTrueFalseFilter(FilterOptions.Filter type, bool value)
        {
            switch (type)
            {
                case FilterOptions.Filter.Replacement:
                    _filterOptions.Replacement = value;
                    break;

                case FilterOptions.Filter.Taxable:
                    _filterOptions.Taxable = value;
                    break;
            }
        }

        /// <summary>
        /// double.MinValue serves as the "no second value" marker; AddRelationalItem uses it to
        /// pick the single-value form.
        /// </summary>
        private void AddRelationalFilter(string key, FilterOptions.Filter type, ComparisonEnum relation, double value1, double value2 = double.MinValue)
        {
            FilterBindingObject filter = FilterBindingObject.CreateBlankFilter();

            filter.Type = type;
            filter.FilterKey = key;
            filter.ComparisonType = relation;
            filter.Amount1 = value1;
            filter.Amount2 = value2;

            // The row is added before it is wired, because WireUpFilterEvents finds it with
            // IndexOf. Its key is set before wiring, so no FilterKey change reaches
            // OnFilterPropertyChanged.
            this.Filters.Add(filter);

            WireUpFilterEvents(filter);
        }

        /// <summary>
        /// Same as the numeric overload, but for date values. A null second date means no second
        /// value.
        /// </summary>
        private void AddRelationalFilter(string key, FilterOptions.Filter type, ComparisonEnum relation, XWDateTime value1, XWDateTime value2 = null)
        {
            FilterBindingObject filter = FilterBindingObject.CreateBlankFilter();

            filter.Type = type;
            filter.FilterKey = key;
            filter.ComparisonType = relation;
            filter.DateAmount1 = value1;
            filter.DateAmount2 = value2;

            this.Filters.Add(filter);

            WireUpFilterEvents(filter);
        }

        /// <summary>
        /// LessThan 5 arrives with value2 equal to double.MinValue and gives
        /// RelationalItem(LessThan, 5). Between 2 and 8 gives the two-value form. The item goes to
        /// the list for its type; any other type drops it.
        /// </summary>
        private void AddRelationalItem(FilterOptions.Filter type, ComparisonEnum relation, double value1, double value2 = double.MinValue)
        {
            RelationalItem item;
            if (value2 == double.MinValue)
            {
                item = new RelationalItem(relation, value1);
            }
            else
            {
                item = new RelationalItem(relation, value1, value2);
            }

            switch (type)
            {
                case FilterOptions.Filter.Age:
                    _filterOptions.Age.Add(item);
                    break;

                case FilterOptions.Filter.DepreciationAmount:
                    _filterOptions.Depreciation.Add(item);
                    break;

                case FilterOptions.Filter.DepreciationPercentage:
                    _filterOptions.DepreciationPercentage.Add(item);
                    break;

                case FilterOptions.Filter.Quantity:
                    _filterOptions.Quantity.Add(item);
                    break;

                case FilterOptions.Filter.TotalRCVAmount:
                    _filterOptions.TotalRCV.Add(item);
                    break;
            }
        }

        /// <summary>
        /// Adds a row with no rule chosen. Used by the Add command and whenever the last row is
        /// removed.
        /// </summary>
        private void AddEmptyFilter()
        {
            FilterBindingObject filter = FilterBindingObject.CreateBlankFilter();

            this.Filters.Add(filter);

            WireUpFilterEvents(filter);
        }

        /// <summary>
        /// Passes a row's request for the contact list on to whoever subscribed to
        /// OnShowContactSmartList. If no one subscribed, nothing happens.
        /// </summary>
        private void OnShowSL(object sender, EventArgs args)
        {
            if (OnShowContactSmartList != null)
            {
                OnShowContactSmartList(sender, args);
            }
        }

        /// <summary>
        /// The row must already be in Filters: IndexOf returns -1 otherwise, and the indexer then
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private void WireUpFilterEvents([NotNull] FilterBindingObject filter)
        {
            Filters[Filters.IndexOf(filter)].Remove += RemoveFilter;
            Filters[Filters.IndexOf(filter)].OnShowContactSmartList += OnShowSL;
            Filters[Filters.IndexOf(filter)].PropertyChanged += OnFilterPropertyChanged;
        }

        /// <summary>
        /// Must run before the row leaves Filters, for the same IndexOf reason.
        /// </summary>
        private void UnwireFilterEvents([NotNull] FilterBindingObject filter)
        {
            Filters[Filters.IndexOf(filter)].Remove -= RemoveFilter;
            Filters[Filters.IndexOf(filter)].OnShowContactSmartList -= OnShowSL;
            Filters[Filters.IndexOf(filter)].PropertyChanged -= OnFilterPropertyChanged;
        }

        /// <summary>
        /// When a row's chosen rule changes, every FilterKey rechecks whether it can be picked.
        /// Each one was built with IsFilterRuleAvailable, so single-use rules now in use become
        /// unavailable and rules that were freed become available again.
        /// </summary>
        private void OnFilterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "FilterKey")
            {
                foreach (var key in this.FilterKeys)
                {
                    key.UpdateIsSelectable();
                }
            }
        }

        #endregion Commands
    }
}
