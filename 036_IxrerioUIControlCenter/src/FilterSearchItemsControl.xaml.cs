/*
 * Search-box control that exposes its search settings and result lists as dependency properties
 * for its XAML and for bindings. SearchText and SelectedFilterChips bind two-way by default, so
 * changes made inside the control flow back to the bound source without Mode=TwoWay. The three
 * result lists are ObservableCollection<FilterChipItem>, the item type FilterChip binds to.
 * Code-behind adds one behaviour: when the template is applied, an empty AutomationId is filled
 * from the control's Name.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Markup;
using Core.UI;
using Ixrerio.MP.ControlCenter.Presenter;

namespace Ixrerio.UI.ControlCenter
{
    public partial class FilterSearchItemsControl : ControlBase, IComponentConnector
    {
        /// <summary>
        /// Owner type passed to every registration below.
        /// </summary>
        private static readonly Type _controlType = typeof(FilterSearchItemsControl);

        #region Dependency Properties

        /// <summary>
        /// Starts as an empty string rather than null; two-way by default, so typing writes back to
        /// the bound source.
        /// </summary>
        private static readonly DependencyProperty SearchTextProperty =DependencyProperty.Register("SearchText", typeof(string), _controlType, new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        private static readonly DependencyProperty HintTextProperty = DependencyProperty.Register("HintText", typeof(string), _controlType, new UIPropertyMetadata(string.Empty));
        /// <summary>
        /// Empty by default, which OnApplyTemplate treats as unset.
        /// </summary>
        private static readonly DependencyProperty AutomationIdProperty = DependencyProperty.Register("AutomationId", typeof(string), _controlType, new UIPropertyMetadata(string.Empty));
        /// <summary>
        /// DelaySearch, UseInternalSearch and AutoSelectResult all start true.
        /// </summary>
        private static readonly DependencyProperty DelaySearchProperty = DependencyProperty.Register("DelaySearch", typeof(bool), _controlType, new UIPropertyMetadata(true));
        private static readonly DependencyProperty UseInternalSearchProperty = DependencyProperty.Register("UseInternalSearch", typeof(bool), _controlType, new UIPropertyMetadata(true));
        private static readonly DependencyProperty AutoSelectResultProperty = DependencyProperty.Register("AutoSelectResult", typeof(bool), _controlType, new UIPropertyMetadata(true));
        private static readonly DependencyProperty ShowMagIconProperty = DependencyProperty.Register("ShowMagIcon", typeof(bool), _controlType, new UIPropertyMetadata(false));
        private static readonly DependencyProperty ShowDescriptiveResultIconProperty = DependencyProperty.Register("ShowDescriptiveResultIcon", typeof(bool), _controlType, new UIPropertyMetadata(false));

        /// <summary>
        /// Plain double defaulting to 0.25, registered without a validation or coercion callback,
        /// so any value, including zero or a negative one, is stored as given.
        /// </summary>
        private static readonly DependencyProperty SearchDelayProperty = DependencyProperty.Register("SearchDelay", typeof(double), _controlType, new PropertyMetadata(0.25));
        /// <summary>
        /// Defaults are 3 per filter and 6 overall; like the other counts here, they accept any
        /// int.
        /// </summary>
        private static readonly DependencyProperty MaxNumberFilterResultsProperty = DependencyProperty.Register("MaxNumberFilterResults", typeof(int), _controlType, new PropertyMetadata(3));
        private static readonly DependencyProperty MaxNumberResultsProperty = DependencyProperty.Register("MaxNumberResults", typeof(int), _controlType, new PropertyMetadata(6));
        /// <summary>
        /// Registered without metadata, so both lists stay null until a collection is assigned or
        /// bound.
        /// </summary>
        private static readonly DependencyProperty SearchResultsProperty = DependencyProperty.Register("SearchResults", typeof(ObservableCollection<FilterChipItem>), _controlType);
        private static readonly DependencyProperty PossibleSearchResultsProperty = DependencyProperty.Register("PossibleSearchResults", typeof(ObservableCollection<FilterChipItem>), _controlType);
        /// <summary>
        /// Null by default and two-way, so a collection assigned from inside the control is pushed
        /// back to the bound source.
        /// </summary>
        private static readonly DependencyProperty SelectedFilterChipsProperty = DependencyProperty.Register("SelectedFilterChips", typeof(ObservableCollection<FilterChipItem>), _controlType, new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Delegate that takes an Action argument; it is null unless set, and the property only
        /// stores it.
        /// </summary>
        private static readonly DependencyProperty InitiateSearchProperty = DependencyProperty.Register("InitiateSearch", typeof(Action<Action>), _controlType);
        /// <summary>
        /// The default of 1 means a single character is enough.
        /// </summary>
        private static readonly DependencyProperty MinCharsToInitiateSearchProperty = DependencyProperty.Register("MinCharsToInitiateSearch", typeof(int), _controlType, new PropertyMetadata(1));
        /// <summary>
        /// Off by default.
        /// </summary>
        private static readonly DependencyProperty SortByValueProperty = DependencyProperty.Register("SortByValue", typeof(bool), _controlType, new UIPropertyMetadata(false));

        #endregion

        #region Properties
        /// <summary>
        ///     String to search for.
        /// </summary>
        public string SearchText
        {
            // Read from the dependency property store, so a binding or style setter can supply the
            // value as well as this setter.
            get { return (string) GetValue(SearchTextProperty); }
            set { SetValue(SearchTextProperty, value); }
        }

        public string AutomationId
        {
            get { return (string)GetValue(AutomationIdProperty); }
            set { SetValue(AutomationIdProperty, value); }
        }

        /// <summary>
        ///     Indicates if the Magnify icon should be visible.
        ///     False by default
        /// </summary>
        public bool ShowMagIcon
        {
            get { return (bool) GetValue(ShowMagIconProperty); }
            set { SetValue(ShowMagIconProperty, value); }
        }

        /// <summary>
        ///     Text that is shown per default in search box (Greyed out)
        /// </summary>
        public string HintText
        {
            get { return (string) GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        public bool DelaySearch
        {
            // Unboxing cast; the registered defaults are bools, so an unset property reads its
            // default instead of null.
            get { return (bool) GetValue(DelaySearchProperty); }
            set { SetValue(DelaySearchProperty, value); }
        }

        public bool AutoSelectResult
        {
            get { return (bool)GetValue(AutoSelectResultProperty); }
            set { SetValue(AutoSelectResultProperty, value); }
        }

        public double SearchDelay
        {
            get { return (double) GetValue(SearchDelayProperty); }
            set { SetValue(SearchDelayProperty, value); }
        }

        /// <summary>
        ///     Determines how many results are shown within the filter result popup for each filter.
        /// </summary>
        public int MaxNumberFilterResults
        {
            get { return (int) GetValue(MaxNumberFilterResultsProperty); }
            set { SetValue(MaxNumberFilterResultsProperty, value); }
        }


        /// <summary>
        ///     Determines whether or not the result icon will be visible
        /// </summary>
        public bool ShowDescriptiveResultIcon
        {
            get { return (bool)GetValue(ShowDescriptiveResultIconProperty); }
            set { SetValue(ShowDescriptiveResultIconProperty, value); }
        }

        /// <summary>
        ///     Determines whether internal PossibleSearchResults should be searched through
        /// </summary>
        public bool UseInternalSearch
        {
            get { return (bool)GetValue(UseInternalSearchProperty); }
            set { SetValue(UseInternalSearchProperty, value); }
        }


        /// <summary>
        ///     Allows an external action to initate the search with a function
        /// </summary>
        public Action<Action> InitiateSearch
        {
            // Returns null unless a delegate has been assigned or bound.
            get { return (Action<Action>) GetValue(InitiateSearchProperty); }
            set { SetValue(InitiateSearchProperty, value); }
        }

        /// <summary>
        ///     Determines how many results are shown within the filter result popup
        /// </summary>
        public int MaxNumberResults
        {
            get { return (int) GetValue(MaxNumberResultsProperty); }
            set { SetValue(MaxNumberResultsProperty, value); }
        }


        /// <summary>
        ///     Determines the min required chars to initiate a search
        /// </summary>
        public int MinCharsToInitiateSearch
        {
            get { return (int) GetValue(MinCharsToInitiateSearchProperty); }
            set { SetValue(MinCharsToInitiateSearchProperty, value); }
        }

        /// <summary>
        ///     determines whether to sort by value after search
        /// </summary>
        public bool SortByValue
        {
            get { return (bool) GetValue(SortByValueProperty); }
            set { SetValue(SortByValueProperty, value); }
        }

        public ObservableCollection<FilterChipItem> PossibleSearchResults
        {
            get { return (ObservableCollection<FilterChipItem>) GetValue(PossibleSearchResultsProperty); }
            set { SetValue(PossibleSearchResultsProperty, value); }
        }

        public ObservableCollection<FilterChipItem> SelectedFilterChips
        {
            get { return (ObservableCollection<FilterChipItem>) GetValue(SelectedFilterChipsProperty); }
            set { SetValue(SelectedFilterChipsProperty, value); }
        }

        public ObservableCollection<FilterChipItem> SearchResults
        {
            get { return (ObservableCollection<FilterChipItem>) GetValue(SearchResultsProperty); }
            set { SetValue(SearchResultsProperty, value); }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Builds the XAML-defined content. The AutomationId fallback waits for OnApplyTemplate
        /// because a Name given in markup is set only after the constructor runs.
        /// </summary>
        public FilterSearchItemsControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Event Handler

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Runs each time the template is applied, but fills AutomationId only while it is null
            // or empty. For example, a control named SearchBox with no AutomationId gets
            // SearchBox, while an explicit AutomationId is kept; if Name is also empty,
            // AutomationId stays empty.
            if (string.IsNullOrEmpty(AutomationId))
            {
                AutomationId = Name;
            }
        }
        #endregion
    }
}
