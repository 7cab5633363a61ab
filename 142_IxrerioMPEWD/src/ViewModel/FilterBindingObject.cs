using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Filter = Ixrerio.Busi.EstimateData.FilterOptions.Filter;

namespace Ixrerio.MP.EWD.ViewModel
{
    /// <summary>
    /// The wrapper class for the data being bound to the ItemsRecordsView filter area
    /// </summary>
    public class FilterBindingObject : INotifyPropertyChangedHandler
    {
        public EventHandler OnShowContactSmartList;

        private HashSet<string> _stringOptions;
        private string _filterKey;
        private FilterBaseType _baseType;
        private string _stringValue;
        public double _amount1, _amount2;
        private ComparisonEnum _comparisonType;
        private Dictionary<string, string> _options;
        private string _displayText;
        private bool _isValid = true;
        private ObservableCollection<MultiSelectObject> _multiSelectOptions;
        private NumberBoxFormat _amountsFormat;
        private bool _trueFalseFilterSelectedValue;

        /// <summary>
        /// Placeholder texts shown when a multi-select card has nothing selected; read once per
        /// instance from the resource strings.
        /// </summary>
        private readonly string SELECT_SELECTORS = RS.XC_VIEWFILTERS_LEFTBRACE_SELECT_SELECTORS_RIGHTBRACE;
        private readonly string SELECT_CATEGORIES = RS.XC_VIEWFILTERS_LEFTBRACE_SELECT_CATEGORIES_RIGHTBRACE;
        private readonly string SELECT_COVERAGES = RS.XC_VIEWFILTERS_LEFTBRACE_SELECT_COVERAGES_RIGHTBRACE; 
        private readonly string SELECT_USERS = RS.XC_VIEWFILTERS_LEFTBRACE_SELECT_USERS_RIGHTBRACE;
        private readonly string SELECT_ACTIVITIES = RS.XC_VIEWFILTERS_LEFTBRACE_SELECT_ACTIVITIES_RIGHTBRACE;
        private readonly string SELECT_FILTER = RS.XC_VIEWFILTERS_LEFTBRACE_SELECT_FILTER_RIGHTBRACE;
        private readonly string SELECT_STATUS = RS.XC_VIEWFILTERS_LEFTBRACE_SELECT_STATUS_RIGHTBRACE;

        /// <summary>
        /// Kind of value a FilterBindingObject is bound to
        /// </summary>
        public enum FilterBaseType
        {
            StringValue, 
            Amount, 
            TrueFalse, 
            Status, 
            DateTime, 
            MultiSelect,
            Contact,
            None
        };

        #region Constructors

        /// <summary>
        /// Constructor which doesn't set a road side or right side - allows filter clause to be incomplete
        /// </summary>
        private FilterBindingObject()
        {
            // The blank filter starts as None, which CheckIsValid always reports as invalid until
            // a key is chosen.
            this.BaseType = FilterBaseType.None;
            this.ComparisonType = ComparisonEnum.Equals;
            // Only this constructor creates the commands, so RemoveCommand and
            // ShowContactSLCommand stay null on objects built by the other constructors unless
            // InitializeCommands is called.
            this.InitializeCommands();
        }

        /// <summary>
        /// Constructor that sets a multi select options property to the collection specified
        /// </summary>
        public FilterBindingObject([NotNull] ObservableCollection<MultiSelectObject> collection)
        {
            this.BaseType = FilterBaseType.MultiSelect;
            // Commands are not initialized here; see InitializeCommands.
            MultiSelectOptions = collection;
        }

        /// <summary>
        /// Consturctor that sets the text tag value to the value specified
        /// </summary>
        public FilterBindingObject([NotNull] string value)
        {
            this.BaseType = FilterBaseType.StringValue;
            this.StringValue = value;
        }

        /// <summary>
        /// Initializes the commands used on the class
        /// </summary>
        public void InitializeCommands()
        {
            RemoveCommand = new RelayCommand(RemoveFilter);
            ShowContactSLCommand = new RelayCommand(OnShowContactSL);
        }



        public void OnShowContactSL()
        {
            // Does nothing when no smart-list handler is attached.
            if (OnShowContactSmartList != null)
                OnShowContactSmartList(this, new EventArgs());
        }

        /// <summary>
        /// Creates a Filter with no values
        /// </summary>
        /// <returns>FilterBindingObject with no true nor false object, but does have a road side.</returns>
        [NotNull]
        public static FilterBindingObject CreateBlankFilter()
        {
            return new FilterBindingObject();
        }

        #endregion

        #region Properties

        /// <summary>
        /// determines whether or not the dropdown for true/false is selectable
        /// </summary>
        public bool IsTrueFalseSelectable
        {
            // False when the collection is null, which CheckSetTrueFalseText sets for filters that
            // show no dropdown.
            get { return this.TrueFalseCollection != null && this.TrueFalseCollection.Count > 0; }
        }

        /// <summary>
        /// true/false dropdown options.
        /// </summary>
        [CanBeNull] public Dictionary<bool, string> TrueFalseCollection { get; private set; }

        /// <summary>
        /// list of options to be used in the dropdown.
        /// </summary>
        public HashSet<string> StringOptions 
        {
            get { return this._stringOptions; }
            private set { this._stringOptions = value; OnChange(() => this.StringOptions);}
        }

        /// <summary>
        /// Selected filter key - changing the filter key triggers updates to the values.
        /// </summary>
        public string FilterKey
        {
            get { return this._filterKey; }
            set 
            { 
                this._filterKey = value;
                // The key must be in FilterTypesCache or the indexer throws; both BaseType and
                // Type must be set before SetupBindingObject, which switches on them.
                BaseType = ViewFiltersViewModel.FilterTypesCache[value].FilterBaseType;
                Type = ViewFiltersViewModel.FilterTypesCache[value].FilterOptionType;
                SetupBindingObject();
                OnChange(() => this.FilterKey);
            }
        }

        // called when the filter is changed - checks and updates all values as needed.
        private void SetupBindingObject()
        {
            // Keeps the current comparison when it is still allowed for the new base type,
            // otherwise falls back to Equals; base types missing from the table keep theirs.
            if (ViewFiltersViewModel.AvailableComparisonTypes.ContainsKey(this.BaseType) && !ViewFiltersViewModel.AvailableComparisonTypes[BaseType].Contains(ComparisonType))
                this.ComparisonType = ComparisonEnum.Equals;
            switch (BaseType)
            {
                case FilterBaseType.MultiSelect:
                    // The collection is shared from the view model rather than copied, so
                    // selections are seen by every card using the same key.
                    MultiSelectOptions = ViewFiltersViewModel.MultiSelectCollections[FilterKey];
                    ResetDisplayText();
                    break;
                case FilterBaseType.Amount:
                    // Amounts reset to 0 on every key change, so values typed for a previous key
                    // are discarded.
                    Amount1 = 0;
                    Amount2 = 0;
                    SetAmountsFormat();
                    break;
                case FilterBaseType.Status:
                    ResetDisplayText();
                    break;
                case FilterBaseType.StringValue:
                    // Throws if the key has no text tag option entry.
                    StringOptions = ViewFiltersViewModel.AvailableTextTagOptions[FilterKey];
                    break;
                case FilterBaseType.TrueFalse:
                    CheckSetTrueFalseText();
                    // CheckSetTrueFalseText already sets this; repeated here so the dropdown
                    // starts on true.
                    TrueFalseFilterSelectedValue = true;
                    // TrueFalseCollection has a private setter without notification, so the
                    // derived flag is raised by hand.
                    OnChange(() => IsTrueFalseSelectable);
                    break; 
            }
        }

        public Filter Type { get; set; }

        /// <summary>
        /// Determines which controls will be available in the filter card.
        /// </summary>
        public FilterBaseType BaseType
        {
            get { return this._baseType; }
            set { this._baseType = value; OnChange(() => this.BaseType); }
        }

        /// <summary>
        /// STring value to be displayed in the text box
        /// </summary>
        [NotNull]
        public string StringValue
        {
            get { return this._stringValue; }
            set { this._stringValue = value; OnChange(() => this.StringValue); }
        }

        /// <summary>
        /// First amount entered for amount, can be used as the only amount based on the comparison type
        /// </summary>
        public double Amount1
        {
            get { return this._amount1; }
            set { this._amount1 = value; OnChange(() => this.Amount1); }
        }

        /// <summary>
        /// Second amount entered for amount, enabled when comparison type is Between
        /// </summary>
        public double Amount2
        {
            get { return this._amount2; }
            set { this._amount2 = value; OnChange(() => this.Amount2); }
        }

        /// <summary>
        /// comparison type selected.
        /// </summary>
        public ComparisonEnum ComparisonType
        {
            get { return this._comparisonType; }
            set
            {
                this._comparisonType = value;
                OnChange(() => this.ComparisonType);
                // HasTwoValues derives from the comparison, so it is notified together with it.
                OnChange(() => this.HasTwoValues);
            }
        }

        public bool HasTwoValues
        {
            get { return this.ComparisonType == ComparisonEnum.Between; }
        }

        /// <summary>
        /// Reference to the dictionary of filter types in the ItemsRecordView
        /// </summary>
        [NotNull]
        public Dictionary<string, Filter> FilterTypes { get; set; }

        /// <summary>
        /// Options to be used by the comboboxes to be bound.
        /// </summary>
        [NotNull]
        public Dictionary<string, string> Options 
        {
            get { return this._options; }
            set { this._options = value; OnChange(() => this.Options); }
        }

        /// <summary>
        /// STring to be used in the Display area for non-editable filter fields
        /// </summary>
        [CanBeNull]
        public string DisplayText 
        {
            get { return this._displayText; }
            set { this._displayText = value; OnChange(() => this.DisplayText); }
        }

        /// <summary>
        /// Sets of options to be used for multiselect filter types.
        /// </summary>
        [NotNull]
        public ObservableCollection<MultiSelectObject> MultiSelectOptions 
        {
            get { return this._multiSelectOptions; }
            set
            {
                this._multiSelectOptions = value;
                OnChange(() => this.MultiSelectOptions);
                // DisplayText is notified but not recomputed here; ResetDisplayText must be called
                // to rebuild it.
                OnChange(() => this.DisplayText);
            }
        }

        /// <summary>
        /// First date to be used in date or contact filters
        /// </summary>
        public XWDateTime DateAmount1 { get; set; }

        /// <summary>
        /// second date to be used in date or contact filters
        /// </summary>
        public XWDateTime DateAmount2 { get; set; }

        /// <summary>
        /// signal to view whether or not the binding object has returned any validation errors
        /// </summary>
        public bool IsValid
        {
            get { return this._isValid; }
            set
            {
                this._isValid = value; 
                OnChange(() => IsValid);
            }
        }

        /// <summary>
        /// Options that can be used by Text Tags.
        /// </summary>
        [NotNull]
        internal Dictionary<string, string> UsedOptions { get; set; }

        /// <summary>
        /// the original filter binding object that all filter options have been pulled from.
        /// </summary>
        [CanBeNull]
        internal FilterBindingObject Original { get; private set; } 

        /// <summary>
        /// format to be used for all amount textboxes.
        /// </summary>
        public NumberBoxFormat AmountsFormat
        {
            get { return this._amountsFormat; }
            private set { this._amountsFormat = value; OnChange(() => this.AmountsFormat);  }
        }

        /// <summary>
        /// statuses that are currently in use to be displayed in the smart viewer filter option.
        /// </summary>
        [NotNull]
        internal Dictionary<StatusColorEnum, string> UsedStatuses
        {
            get; set;
        }

        /// <summary>
        /// value selected in te dropdown (True/False selection, NOT the boolean value of the filter type)
        /// </summary>
        public bool TrueFalseFilterSelectedValue
        {
            get { return this._trueFalseFilterSelectedValue; }
            set { this._trueFalseFilterSelectedValue = value; OnChange(() => this.TrueFalseFilterSelectedValue);}
        }

        #endregion

        #region events and commands

        /// <summary>
        /// Alerts containing viewmodels that the filter card wants to be removed.
        /// </summary>
        public event Action<FilterBindingObject> Remove;

        /// <summary>
        /// Command executed when the filter card requests to be removed.
        /// </summary>
        [NotNull]
        public ICommand RemoveCommand { get; private set; }

        /// <summary>
        /// Command triggered when card requests smart list
        /// </summary>
        public ICommand ShowContactSLCommand { get; private set; }

        #endregion


        /// <summary>
        /// Sets the filled in text display for multi selector type filter results to a list of selected strings
        /// </summary>
        internal void ResetDisplayText()
        {
            List<string> displayText = new List<string>();
            string finalText = string.Empty;
            // Status filters read the shared StatusOptions instead of this card's own options.
            if (Type == Filter.Status)
            {
                foreach (MultiSelectObject selectableStatus in ViewFiltersViewModel.StatusOptions.Values)
                {
                    if (selectableStatus.IsSelected && !selectableStatus.IsSelectAll)
                        displayText.Add(selectableStatus.DisplayValue);
                }
            }
            else
            {
                foreach (MultiSelectObject selectableObject in this.MultiSelectOptions)
                {
                    if (selectableObject.IsSelected && !selectableObject.IsSelectAll)
                        displayText.Add(selectableObject.DisplayValue);
                }
            }
            

            for (int i = 0; i < displayText.Count; i++)
            {
                // Joins with ';' and no trailing separator, for example "A", "B", "C" gives
                // "A;B;C".
                finalText = finalText + displayText[i] + (i == displayText.Count - 1 ? string.Empty : ";");
            }

            // Status cards never list the chosen statuses; they show either nothing or the
            // select-status placeholder.
            if (Type == Filter.Status)
                finalText = string.Empty;

            // With nothing selected a placeholder replaces the text; types not listed get an empty
            // string.
            if (displayText.Count == 0)
            {
                switch (this.Type)
                {
                    case Filter.Status:
                        finalText = this.SELECT_STATUS;
                        break;
                    case Filter.Coverage:
                        finalText = this.SELECT_COVERAGES;
                        break;
                    case Filter.Category:
                        finalText = this.SELECT_CATEGORIES;
                        break;
                    case Filter.Selector:
                        finalText = this.SELECT_SELECTORS;
                        break;
                    case Filter.Activity:
                        finalText = this.SELECT_ACTIVITIES;
                        break;
                    // All user and context filters share the select-users placeholder.
                    case Filter.XactnetContext:
                    case Filter.ExcludeXactnetContext:
                    case Filter.IncludeUsers:
                    case Filter.ExcludeUsers:
                        finalText = this.SELECT_USERS;
                        break;
                }
            }

            this.DisplayText = finalText;
        }
        
        /// <summary>
        /// method to check on getting a new filter type whether or not the TF view should also be triggered.
        /// </summary>
        private void CheckSetTrueFalseText()
        {
            TrueFalseFilterSelectedValue = true;
            // hardcode to determine whether or not true/false should be False or true.
            if (this.BaseType == FilterBaseType.TrueFalse)
            {
                switch (this.Type)
                {
                    case Filter.ExcludePriceListItem:
                    case Filter.IncludePriceListItem:
                    case Filter.LinObjExists:
                        // These keys keep no dropdown options, which makes IsTrueFalseSelectable
                        // false.
                        TrueFalseCollection = null;
                        break;
                    case Filter.CanNoLongerBePriceListed:
                        TrueFalseCollection = new Dictionary<bool, string>();
                        TrueFalseCollection.Add(true, RS.YES);
                        TrueFalseCollection.Add(false, RS.NO);
                        // The property setter raises nothing, so the change is signalled here
                        // after the entries are added.
                        OnChange(() => TrueFalseCollection);
                        break;
                    case Filter.Taxable:
                        TrueFalseCollection = new Dictionary<bool, string>();
                        TrueFalseCollection.Add(true, RS.TAXABLE);
                        TrueFalseCollection.Add(false, RS.EXEMPT);
                        OnChange(() => TrueFalseCollection);
                        break;
                }
            }
            
        }

        /// <summary>
        /// Triggered by the remove command provided to the filter bidingobject
        /// </summary>
        private void RemoveFilter()
        {
            // Raises Remove with this card so the owning view model can drop it.
            SysAction.RunAction(Remove, this);
        }

        /// <summary>
        /// Sets the amounts format based on the filter type specified.
        /// </summary>
        private void SetAmountsFormat()
        {
            // Types not listed keep whatever format was set before.
            switch (this.Type)
            {
                case Filter.Reserve:
                case Filter.Overhead:
                    AmountsFormat = NumberBoxFormat.Percent;
                    break;
                case Filter.ExtPrice:
                    AmountsFormat = NumberBoxFormat.Currency;
                    break;
                case Filter.Labor:
                    AmountsFormat = NumberBoxFormat.Currency;
                    break;
                case Filter.Quantity:
                    AmountsFormat = NumberBoxFormat.Number;
                    break;
                case Filter.TotalActivityHours:
                    AmountsFormat = NumberBoxFormat.Percent;
                    break;

            }
        }

        #region INotifyPropertyChanged methods and variables

        /// <summary>
        /// Part of the INotifyPropertyChanged interface - triggers
        /// whenever a property changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event for the given property name.
        /// </summary>
        public void OnChange([CanBeNull]string property)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// Alternate way to call OnChange, using expression bodies to call STR constants
        /// directly: EX: OnChange(() => SomeTestString);
        /// </summary>
        public void OnChange<T>([CanBeNull]Expression<Func<T>> propertyExpression)
        {
            INotifyPropertyChangedExtensions.OnChange(this, propertyExpression);
        }

        #endregion

        /// <summary>
        /// Checks the validation of this filter binding object, and sets the appropriate property value.
        /// </summary>
        public void CheckIsValid()
        {
            switch (this.BaseType)
            {
                case FilterBaseType.TrueFalse:
                    // can't be anything other than 'true' or 'false' in a true/false dropdown.
                    IsValid = true; 
                    break;
                case FilterBaseType.Status:
                    // requires at least one status be selected
                    IsValid = ViewFiltersViewModel.StatusOptions.Count(x => x.Value.IsSelected) > 0;
                    break;
                case FilterBaseType.StringValue:
                    // requires a string value not be empty (textbox style)
                    IsValid = !string.IsNullOrEmpty(this.StringValue);
                    break;
                case FilterBaseType.Amount:
                    // True if it is not a comparison type, or it is a comparison type and amount2 has been changed to some value
                    IsValid = ((ComparisonType != ComparisonEnum.Between) || (Amount2 != double.MinValue));
                    break;
                case FilterBaseType.Contact:
                    // requires something be typed into the contact numberbox.
                    IsValid = !string.IsNullOrEmpty(this.StringValue);
                    break;
                case FilterBaseType.DateTime:
                    // the first date must not be empty, and if it is a comparison type it also requires a second date.'
                    IsValid = DateAmount1 != null && (ComparisonType != ComparisonEnum.Between || DateAmount2 != null);
                    break;
                case FilterBaseType.MultiSelect:
                    // requires at least one selectable be 'selected' in the list
                    IsValid = this.MultiSelectOptions.Count(x => x.IsSelected && !x.IsSelectAll) > 0;
                    break;
                case FilterBaseType.None:
                    // not a valid choice.
                    IsValid = false;
                    break;


            }
        }
    }
}
