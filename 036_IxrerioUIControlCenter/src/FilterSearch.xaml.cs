/*
 * A search box built on the combo box _searchCombo lets the user pick filter chips from a
 * drop-down, and the chips chosen so far are kept in SelectedFilterChips. Typing goes to
 * OnTextChanged, which either starts the debouncing SearchTimer or searches at once. PerformSearch
 * then either filters PossibleSearchResults on a background task (SetSearchResults and
 * FilterSearchResults) and posts the results back to the dispatcher, or hands the search to the
 * host through InitiateSearch and appends ActionItems when the host calls back. Choosing an item
 * goes through AddFilterItem, which updates SelectedFilterChips and triggers InitiateAction either
 * directly or through SearchActionTimer. Collection-changed handlers follow whichever
 * SearchResults and SelectedFilterChips collections are current and are detached in Dispose, while
 * the timers subscribe to their Tick events the first time their properties are read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Core.MP.ExtensionMethods;
using Core.Sys.Windows;
using Core.UI;
using Telerik.Windows.Controls;
using Jalterel.Core.ResourceStrings.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.MP.ControlCenter.Presenter;

namespace Ixrerio.UI.ControlCenter
{
    public partial class FilterSearch : ControlBase, IDisposable
    {
        #region Private Member Variables

        /// <summary>
        /// Owner type passed to every DependencyProperty.Register call below.
        /// </summary>
        private static readonly Type ControlType = typeof(FilterSearch);
        /// <summary>
        /// Static, so one lock is shared by every FilterSearch instance; background filtering tasks
        /// from all instances run one at a time.
        /// </summary>
        private static readonly object SearchLock = new object();
        /// <summary>
        /// Created on first read of SearchTimer; its Tick runs PerformSearch(object, EventArgs).
        /// </summary>
        private DispatcherTimer _searchTimer;
        /// <summary>
        /// Created on first read of SearchActionTimer; its Tick runs PerformSearchAction.
        /// </summary>
        private DispatcherTimer _searchActionTimer;
        private TextBox _searchTextBox;
        /// <summary>
        /// Set once SetSearchResults has run; OnDropdownBtnClick runs a first search while this is
        /// false and only toggles the popup afterwards.
        /// </summary>
        private bool _resultsLoaded;
        private FilterChipItem _focusedChipItem;
        /// <summary>
        /// Set when the Right arrow leaves the last chip for the text box, so that OnSearchGotFocus
        /// keeps the caret where it is; OnSearchGotFocus resets it.
        /// </summary>
        private bool _rightKeyChangeFocus;
        /// <summary>
        /// Template parts found lazily by the private properties below and cached after the first
        /// successful lookup.
        /// </summary>
        private ListBox _selectedChipsControl;
        private Grid _searchGrid;
        private ScrollViewer _selectedChipsControlSv;
        /// <summary>
        /// Fraction of the chip scroll extent at the centre of the viewport, recorded by
        /// OnScrollChanged and used to restore that centre when the extent width changes.
        /// </summary>
        private double _relativeXScrollLocation;
        /// <summary>
        /// Chip whose text was just moved back into SearchText by OnSearchGotFocus; OnTextChanged
        /// skips one search when the new text equals its Text.
        /// </summary>
        private FilterChipItem _lastOldItem;
        /// <summary>
        /// Chip just created from the typed text by AddSearchTextAsChip; OnTextChanged skips one
        /// search when the old text equals its Text.
        /// </summary>
        private FilterChipItem _lastNewItem;

        #endregion

        #region Constants

        /// <summary>
        /// Half the viewport, used to place a remembered position at the centre rather than at the
        /// left edge.
        /// </summary>
        private const double _middleAdjustment = .50;
        /// <summary>
        /// Default cap on how many results with ExistingFilter set are shown.
        /// </summary>
        public const int DefaultMaxNumFilterResults =3;
        /// <summary>
        /// Default cap on the total number of results in FilterSearchResults, including the none
        /// chip at the front.
        /// </summary>
        public const int DefaultMaxNumResults = 6;
        /// <summary>
        /// Seconds between SearchTimer ticks.
        /// </summary>
        public const double DefaultTimerDelay = .25;
        /// <summary>
        /// Seconds of pause that SearchActionTimer waits before running InitiateAction.
        /// </summary>
        public const double DefaultKeystrokeTimerDelay = 1.0;
        public const int DefaultMinCharsToInitiateSearchDefault = 1;
        /// <summary>
        /// Pixels used both as the text box width when the text is empty and as the padding added
        /// to, and kept free beside, the text extent in SetSearchControlWidth.
        /// </summary>
        private const int MinSearchTextSize = 10;

        #endregion

        #region Public Properties

        /// <summary>
        /// Item currently highlighted in the drop-down, set by OnFocusedFilterChipChanged unless
        /// that handler moved the highlight away from a server item.
        /// </summary>
        public FilterChipItem FocusedChipItem
        {
            get { return _focusedChipItem; }
            set
            {
                _focusedChipItem = value;
                OnChange(() => FocusedChipItem); // Initiate a change event if one is necessary
            }
        }

        /// <summary>
        /// Set true by OnTextChanged and cleared when a search hands off or an item is added; the
        /// SearchTimer tick stops the timer when it finds this false, so the timer only keeps
        /// ticking while new text arrives.
        /// </summary>
        private bool HasTextChanged { get; set; }

        #endregion

        #region Dependency Properties

        /// <summary>
        /// Two-way bound text; every change runs OnTextChanged, which drives all searching.
        /// </summary>
        private static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register("SearchText", typeof(string),
            ControlType, new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextChanged));
        public string SearchText
        {
            get { return (string)GetValue(SearchTextProperty); }
            set { SetValue(SearchTextProperty, value); }
        }

        private static readonly DependencyProperty HintTextProperty = DependencyProperty.Register("HintText", typeof(string),
            ControlType, new UIPropertyMetadata(string.Empty));
        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        private static readonly DependencyProperty AutomationIdProperty = DependencyProperty.Register("AutomationId", typeof(string),
            ControlType, new UIPropertyMetadata(string.Empty));
        public string AutomationId
        {
            get { return (string) GetValue(AutomationIdProperty); }
            set { SetValue(AutomationIdProperty, value); }
        }

        /// <summary>
        /// Chip selected in the chip list, kept in step with that list's SelectedItem by
        /// ChangeSelectedFilterChip.
        /// </summary>
        private static readonly DependencyProperty SelectedFilterChipProperty = DependencyProperty.Register("SelectedFilterChip", typeof(FilterChipItem),
            ControlType, new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null));
        public FilterChipItem SelectedFilterChip
        {
            get { return (FilterChipItem)GetValue(SelectedFilterChipProperty); }
            set { SetValue(SelectedFilterChipProperty, value); }
        }

        /// <summary>
        /// Items shown in the drop-down; replacing the collection moves the CollectionChanged
        /// subscription through OnSearchResultsChanged.
        /// </summary>
        private static readonly DependencyProperty SearchResultsProperty = DependencyProperty.Register("SearchResults", typeof(ObservableCollection<FilterChipItem>),
            ControlType, new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSearchResultsChanged));
        public ObservableCollection<FilterChipItem> SearchResults
        {
            get { return (ObservableCollection<FilterChipItem>)GetValue(SearchResultsProperty); }
            set { SetValue(SearchResultsProperty, value); }
        }

        /// <summary>
        /// Extra items appended after every result set, in both internal and external search.
        /// </summary>
        private static readonly DependencyProperty ActionItemsProperty = DependencyProperty.Register("ActionItems", typeof(List<FilterChipItem>), ControlType);
        public List<FilterChipItem> ActionItems
        {
            get { return (List<FilterChipItem>)GetValue(ActionItemsProperty); }
            set { SetValue(ActionItemsProperty, value); }
        }

        /// <summary>
        /// Source list for internal search; GetSortedItems sorts it, and chips already selected are
        /// left out of the results.
        /// </summary>
        private static readonly DependencyProperty PossibleSearchResultsProperty = DependencyProperty.Register("PossibleSearchResults", 
            typeof(ObservableCollection<FilterChipItem>), ControlType);
        public ObservableCollection<FilterChipItem> PossibleSearchResults
        {
            get { return (ObservableCollection<FilterChipItem>)GetValue(PossibleSearchResultsProperty); }
            set { SetValue(PossibleSearchResultsProperty, value); }
        }

        /// <summary>
        /// Chips chosen so far; replacing the collection moves the CollectionChanged subscription,
        /// and each change to its contents can start a search.
        /// </summary>
        private static readonly DependencyProperty SelectedFilterChipsProperty = DependencyProperty.Register("SelectedFilterChips", typeof(ObservableCollection<FilterChipItem>),
            ControlType, new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedFilterChipsChanged));
        public ObservableCollection<FilterChipItem> SelectedFilterChips
        {
            get { return (ObservableCollection<FilterChipItem>)GetValue(SelectedFilterChipsProperty); }
            set { SetValue(SelectedFilterChipsProperty, value); }
        }

        /// <summary>
        /// Used when UseInternalSearch is false: the host receives a continuation, and calling it
        /// appends ActionItems to SearchResults on the dispatcher and opens or closes the popup.
        /// </summary>
        private static readonly DependencyProperty InitiateSearchProperty = DependencyProperty.Register("InitiateSearch", typeof(Action<Action>),
            ControlType);
        public Action<Action> InitiateSearch
        {
            get { return (Action<Action>)GetValue(InitiateSearchProperty); }
            set { SetValue(InitiateSearchProperty, value); }
        }

        /// <summary>
        /// Optional hook run before a chip is added; when it is set, the chip is only added once
        /// the host calls the Action it receives.
        /// </summary>
        private static readonly DependencyProperty UpdateChipValueWithFilterDocProperty = DependencyProperty.Register("UpdateChipValueWithFilterDoc", typeof(Action<FilterChipItem, Action>),
            ControlType);
        public Action<FilterChipItem, Action> UpdateChipValueWithFilterDoc
        {
            get { return (Action<FilterChipItem, Action>)GetValue(UpdateChipValueWithFilterDocProperty); }
            set { SetValue(UpdateChipValueWithFilterDocProperty, value); }
        }

        /// <summary>
        /// Host action run by InitiateSearchAction, either at once or on a SearchActionTimer tick.
        /// </summary>
        private static readonly DependencyProperty InitiateActionProperty = DependencyProperty.Register("InitiateAction", typeof (Action),
            ControlType);
        public Action InitiateAction
        {
            get { return (Action) GetValue(InitiateActionProperty); }
            set { SetValue(InitiateActionProperty, value); }
        }

        /// <summary>
        /// When true, typing starts SearchTimer; when false, every text change searches at once.
        /// </summary>
        private static readonly DependencyProperty DelaySearchProperty = DependencyProperty.Register("DelaySearch", typeof (bool),
            ControlType, new UIPropertyMetadata(true));
        public bool DelaySearch
        {
            get { return (bool)GetValue(DelaySearchProperty); }
            set { SetValue(DelaySearchProperty, value); }
        }

        /// <summary>
        /// Read when SearchActionTimer is created and each time InitiateSearchAction resets the
        /// timer's interval.
        /// </summary>
        private static readonly DependencyProperty MinimumDelayBetweenKeystrokesBeforeSearchProperty = DependencyProperty.Register("MinimumDelayBetweenKeystrokesBeforeSearch", typeof(double),
            ControlType, new UIPropertyMetadata(DefaultKeystrokeTimerDelay));
        public double MinimumDelayBetweenKeystrokesBeforeSearch
        {
            get { return (double)GetValue(MinimumDelayBetweenKeystrokesBeforeSearchProperty); }
            set { SetValue(MinimumDelayBetweenKeystrokesBeforeSearchProperty, value); }
        }

        /// <summary>
        /// When true, every keystroke restarts SearchActionTimer, so InitiateAction runs only after
        /// a pause in typing; when false, PerformSearch and RemoveSelectedFilter run the action at
        /// once.
        /// </summary>
        private static readonly DependencyProperty UseKeystrokeDelaySearchProperty = DependencyProperty.Register("UseKeystrokeDelaySearch", typeof(bool),
            ControlType, new UIPropertyMetadata(false));
        public bool UseKeystrokeDelaySearch
        {
            get { return (bool)GetValue(UseKeystrokeDelaySearchProperty); }
            set { SetValue(UseKeystrokeDelaySearchProperty, value); }
        }

        /// <summary>
        /// Chooses between filtering PossibleSearchResults here and delegating to InitiateSearch.
        /// </summary>
        private static readonly DependencyProperty UseInternalSearchProperty = DependencyProperty.Register("UseInternalSearch", typeof(bool),
            ControlType, new UIPropertyMetadata(true));
        public bool UseInternalSearch
        {
            get { return (bool)GetValue(UseInternalSearchProperty); }
            set { SetValue(UseInternalSearchProperty, value); }
        }

        /// <summary>
        /// After an internal search, the drop-down preselects index 1 when there are two or more
        /// results, skipping a leading none chip, and index 0 when there is one.
        /// </summary>
        private static readonly DependencyProperty AutoSelectResultProperty = DependencyProperty.Register("AutoSelectResult", typeof(bool),
            ControlType, new UIPropertyMetadata(true));
        public bool AutoSelectResult
        {
            get { return (bool)GetValue(AutoSelectResultProperty); }
            set { SetValue(AutoSelectResultProperty, value); }
        }

        private static readonly DependencyProperty ShowMagIconProperty = DependencyProperty.Register("ShowMagIcon", typeof(bool),
            ControlType, new UIPropertyMetadata(false));
        public bool ShowMagIcon
        {
            get { return (bool)GetValue(ShowMagIconProperty); }
            set { SetValue(ShowMagIconProperty, value); }
        }

        /// <summary>
        /// In external search, when there are zero results the popup opens only if this is false.
        /// </summary>
        private static readonly DependencyProperty ShowNoResultsProperty = DependencyProperty.Register("ShowNoResults", typeof(bool),
            ControlType, new UIPropertyMetadata(true));
        public bool ShowNoResults
        {
            get { return (bool)GetValue(ShowNoResultsProperty); }
            set { SetValue(ShowNoResultsProperty, value); }
        }

        /// <summary>
        /// Turns on chip-list keyboard handling and turns typed text into a chip on Return, on
        /// losing focus and on most grid resizes.
        /// </summary>
        private static readonly DependencyProperty ShowSelectedFilterChipsProperty = DependencyProperty.Register("ShowSelectedFilterChips", typeof(bool),
            ControlType, new UIPropertyMetadata(false));
        public bool ShowSelectedFilterChips
        {
            get { return (bool)GetValue(ShowSelectedFilterChipsProperty); }
            set { SetValue(ShowSelectedFilterChipsProperty, value); }
        }

        /// <summary>
        /// Read only when SearchTimer is created, so later changes do not alter the tick interval.
        /// </summary>
        private static readonly DependencyProperty SearchDelayProperty = DependencyProperty.Register("SearchDelay", typeof(double), ControlType,
            new PropertyMetadata(DefaultTimerDelay));

        public double SearchDelay
        {
            get { return (double)GetValue(SearchDelayProperty); }
            set { SetValue(SearchDelayProperty, value); }
        }

        private static readonly DependencyProperty MaxNumberFilterResultsProperty = DependencyProperty.Register("MaxNumberFilterResults",
            typeof (int), ControlType, new PropertyMetadata(DefaultMaxNumFilterResults));
        public int MaxNumberFilterResults
        {
            get { return (int) GetValue(MaxNumberFilterResultsProperty); }
            set { SetValue(MaxNumberFilterResultsProperty, value);}
        }

        /// <summary>
        /// Counts the none chip that FilterSearchResults puts at index 0.
        /// </summary>
        private static readonly DependencyProperty MaxNumberResultsProperty = DependencyProperty.Register("MaxNumberResults",
            typeof(int), ControlType, new PropertyMetadata(DefaultMaxNumResults));
        public int MaxNumberResults
        {
            get { return (int)GetValue(MaxNumberResultsProperty); }
            set { SetValue(MaxNumberResultsProperty, value); }
        }

        /// <summary>
        /// Checked only when a search neither opens the popup nor is forced; with openPopup true, a
        /// search runs even with empty text.
        /// </summary>
        private static readonly DependencyProperty MinCharsToInitiateSearchProperty = DependencyProperty.Register("MinCharsToInitiateSearch",
            typeof (int), ControlType, new PropertyMetadata(DefaultMinCharsToInitiateSearchDefault));
        public int MinCharsToInitiateSearch
        {
            get { return (int) GetValue(MinCharsToInitiateSearchProperty); }
            set { SetValue(MinCharsToInitiateSearchProperty, value); }
        }

        /// <summary>
        /// Sorts PossibleSearchResults by Value instead of Text.
        /// </summary>
        private static readonly DependencyProperty SortByValueProperty = DependencyProperty.Register("SortByValue", typeof(bool),
            ControlType, new UIPropertyMetadata(false));
        public bool SortByValue
        {
            get { return (bool)GetValue(SortByValueProperty); }
            set { SetValue(SortByValueProperty, value); }
        }

        /// <summary>
        /// When true, choosing a chip replaces SelectedFilterChips with a new single-item
        /// collection.
        /// </summary>
        private static readonly DependencyProperty UseSingleSelectionProperty = DependencyProperty.Register("UseSingleSelection", typeof(bool),
            ControlType, new PropertyMetadata(false));
        public bool UseSingleSelection
        {
            get { return (bool)GetValue(UseSingleSelectionProperty); }
            set { SetValue(UseSingleSelectionProperty, value); }
        }

        /// <summary>
        /// OnDropdownBtnClick moves focus to the text box only when this is true.
        /// </summary>
        private static readonly DependencyProperty AllowSearchingProperty = DependencyProperty.Register("AllowSearching", typeof(bool),
            ControlType, new PropertyMetadata(true));
        public bool AllowSearching
        {
            get { return (bool)GetValue(AllowSearchingProperty); }
            set { SetValue(AllowSearchingProperty, value); }
        }

        #endregion

        #region Public Commands

        /// <summary>
        /// Bound commands; a click on a chip focuses the text box, and DismissCommand removes its
        /// chip through RemoveFilterChip.
        /// </summary>
        public RelayCommand<FilterChipItem> ChipClickCommand { get; private set; }
        public RelayCommand<FilterChipItem> DismissCommand { get; private set; }

        #endregion

        #region Private Properties

        /// <summary>
        /// First TextBox found under _searchCombo, cached once found.
        /// </summary>
        private TextBox SearchBox
        {
            get { return _searchTextBox ?? (_searchTextBox = _searchCombo.FindChildByType<TextBox>()); }
        }

        /// <summary>
        /// Named part of the combo box template; its width bounds the text box width in
        /// SetSearchControlWidth.
        /// </summary>
        private Grid SearchGrid
        {
            get { return _searchGrid ?? (_searchGrid = _searchCombo.Template.FindName("_searchGrid", _searchCombo) as Grid); }
        }

        private ListBox SelectedChipsControl
        {
            get { return _selectedChipsControl ?? (_selectedChipsControl = _searchCombo.FindChildByType<ListBox>()); }
        }

        private ScrollViewer SelectedChipsControlSv
        {
            get { return _selectedChipsControlSv ?? (_selectedChipsControlSv = _searchCombo.FindChildByType<ScrollViewer>()); }
        }

        /// <summary>
        /// The setter is queued on the dispatcher at Loaded priority, so a read right after a write
        /// still returns the old state.
        /// </summary>
        private bool PopupOpen
        {
            get { return _searchCombo.IsDropDownOpen; }
            set { Dispatcher.BeginInvoke(new Action(() => { _searchCombo.IsDropDownOpen = value; }), DispatcherPriority.Loaded); }
        }

        /// <summary>
        /// The interval is fixed from SearchDelay at creation and never changed afterwards.
        /// </summary>
        private DispatcherTimer SearchTimer
        {
            get
            {
                if (_searchTimer == null)
                {
                    _searchTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(SearchDelay) };
                    _searchTimer.Tick += PerformSearch;
                }

                return _searchTimer;
            }
        }

        /// <summary>
        /// InitiateSearchAction resets this interval each time it stops or restarts the timer.
        /// </summary>
        private DispatcherTimer SearchActionTimer
        {
            get
            {
                if (_searchActionTimer == null)
                {
                    _searchActionTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(MinimumDelayBetweenKeystrokesBeforeSearch) };
                    _searchActionTimer.Tick += PerformSearchAction;
                }

                return _searchActionTimer;
            }
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Gives the horizontal offset that puts the fraction relBefore of the extent at the
        /// viewport centre; e.g. extent 400, viewport 200, relBefore 0.5 gives 200 - 100 = 100,
        /// while relBefore 0.1 gives -60, so half the scrollable width is used instead.
        /// </summary>
        private static double CalculateOffset(double extent, double viewPort, double scrollWidth, double relBefore)
        {
            double doubleOffset = relBefore*extent - _middleAdjustment*viewPort;
            if (doubleOffset < 0) doubleOffset = _middleAdjustment*scrollWidth;
            return doubleOffset;
        }

        #endregion

        #region FilterChipItem

        /// <summary>
        /// One instance per control, put at index 0 of result lists; choosing it clears every
        /// selected chip.
        /// </summary>
        private readonly FilterChipItem _noneChip = new FilterChipItem(RS.NONE, "none", FilterChipType.None);

        #endregion

        #region Constructor

        /// <summary>
        /// The commands are assigned before InitializeComponent and raise no change notification,
        /// so bindings created while the XAML loads see them.
        /// </summary>
        public FilterSearch()
        {
            DismissCommand = new RelayCommand<FilterChipItem>(RemoveFilterChip);
            ChipClickCommand = new MenuRelayCommand<FilterChipItem>(ChipClick);
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Detaches the handlers this control attached to its timers and to the current
        /// SearchResults and SelectedFilterChips collections.
        /// </summary>
        public void Dispose()
        {
            if (_searchTimer != null)
            {
                _searchTimer.Tick -= PerformSearch;
            }

            if (_searchActionTimer != null)
            {
                _searchActionTimer.Tick -= PerformSearchAction;
            }

            if (SelectedFilterChips != null)
            {
                SelectedFilterChips.CollectionChanged -= OnSelectedFilterChipsCollectionChanged;
            }
            if (SearchResults != null)
            {
                SearchResults.CollectionChanged -= OnSearchResultsCollectionChanged;
            }
        }

        /// <summary>
        /// Falls back to the element Name when no AutomationId was given.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (string.IsNullOrEmpty(AutomationId))
            {
                AutomationId = Name;
            }
        }

        #endregion

        #region Private Methods

        #region Selected Filter

        /// <summary>
        /// After removal the chip now at the same index gets selected, or the last one if the
        /// removed chip was last; e.g. removing C from [A,B,C] selects B, and removing A selects B.
        /// InitiateSearchAction then runs the action at once unless keystroke-delay mode only
        /// starts the timer.
        /// </summary>
        private void RemoveSelectedFilter(FilterChipItem chipItem, bool selectNext=true)
        {
            if (chipItem == null) return;

            int index = SelectedFilterChips.IndexOf(chipItem);
            if (index == -1) return;

            SelectedFilterChips.Remove(chipItem);
            if (selectNext && SelectedFilterChips.Count > 0)
            {
                ChangeSelectedFilterChip(index >= SelectedFilterChips.Count ? SelectedFilterChips[SelectedFilterChips.Count - 1] : SelectedFilterChips[index]);
            }
            InitiateSearchAction(!UseKeystrokeDelaySearch);
        }

        /// <summary>
        /// Sets both the dependency property and the list's SelectedItem so that the two stay in
        /// step.
        /// </summary>
        private void ChangeSelectedFilterChip(FilterChipItem chipItem, bool scrollToSelected=true, bool focusFilterChip=true)
        {
            SelectedFilterChip = chipItem;
            SelectedChipsControl.SelectedItem = chipItem;

            if (scrollToSelected)
                ScrollToSelectedFilterChip(focusFilterChip);
        }

        /// <summary>
        /// Queued on the dispatcher so the text box has been laid out and ExtentWidth is current.
        /// Example: extent 80 gives 90, but a grid 60 wide caps it at 50; empty text gives 10.
        /// Without keyboard focus, MinWidth is set to MaxWidth.
        /// </summary>
        private void SetSearchControlWidth(TextBoxBase tb)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (tb != null)
                {
                    if (tb.IsKeyboardFocusWithin)
                    {
                        double extentWidth = tb.ExtentWidth + MinSearchTextSize;
                        double maxExtent = SearchGrid.ActualWidth - MinSearchTextSize;
                        double width = (extentWidth > maxExtent) ? maxExtent : extentWidth;
                        tb.MinWidth = string.IsNullOrEmpty(SearchText) ? MinSearchTextSize : width;
                        if (ShowSelectedFilterChips)
                        {
                            SelectedChipsControlSv.ScrollToRightEnd();
                        }
                    }
                    else
                    {
                        tb.MinWidth = tb.MaxWidth;
                    }
                }
            }));
        }

        private void ChipClick(FilterChipItem item)
        {
            SearchBox.Focus();
        }

        #endregion

        #region Search Functions

        /// <summary>
        /// Queued at Loaded priority so it works during layout; the caret goes to the end of the
        /// text before focusing.
        /// </summary>
        public void FocusSearch()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                SearchBox.CaretIndex = string.IsNullOrEmpty(SearchBox.Text) ? 0 : SearchBox.Text.Length;
                SearchBox.Focus();
            }), DispatcherPriority.Loaded);
        }

        /// <summary>
        /// Three modes: ignoreTimer runs the action now and cancels any pending tick; restartTimer
        /// restarts the countdown so the action waits for a pause; otherwise the timer is started
        /// only if it is idle, so a running countdown is not extended.
        /// </summary>
        private void InitiateSearchAction(bool ignoreTimer = true, bool restartTimer = false)
        {
            Action action = InitiateAction;
            if (action == null) return;

            if (ignoreTimer)
            {
                action();
                SearchActionTimer.Stop();
                SearchActionTimer.Interval = TimeSpan.FromSeconds(MinimumDelayBetweenKeystrokesBeforeSearch);
                return;
            }

            if (restartTimer)
            {
                SearchActionTimer.Stop();
                SearchActionTimer.Interval = TimeSpan.FromSeconds(MinimumDelayBetweenKeystrokesBeforeSearch);
                SearchActionTimer.Start();
                return;
            }

            if (!SearchActionTimer.IsEnabled)
            {
                SearchActionTimer.Start();
            }
        }

        /// <summary>
        /// Whitespace-only text counts as length 0. InitiateSearchAction runs before the
        /// minimum-length check, so the host action fires even when the search itself is skipped.
        /// </summary>
        private void PerformSearch(bool openPopup = true, bool forceSearch = false)
        {
            int textLength = string.IsNullOrWhiteSpace(SearchText) ? 0 : SearchText.Length;
            InitiateSearchAction(!UseKeystrokeDelaySearch);
            if (!openPopup && textLength < MinCharsToInitiateSearch && !forceSearch) return;
            if (UseInternalSearch)
            {
                SetSearchResults(openPopup);
            }
            else
            {
                // Copied to a local once so the null check and the call use the same delegate.
                Action<Action> searchAction = InitiateSearch;
                if (searchAction != null)
                {
                    searchAction(() =>
                    {
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // Appends to the current SearchResults rather than replacing it, so
                            // that collection must exist here; AddFilterItem clears it in external
                            // mode.
                            SearchResults.AddRange(ActionItems ?? new List<FilterChipItem>());
                            if (openPopup)
                            {
                                PopupOpen = SearchResults.Count > 0 || (!ShowNoResults && SearchResults.Count == 0);
                                // No item is preselected in external mode.
                                _searchCombo.SelectedIndex = -1;
                            }
                            else
                            {
                                PopupOpen = false;
                            }
                        }));
                    });
                    // Cleared as soon as the search is handed off, before the host calls back.
                    HasTextChanged = false;
                }
            }
        }

        /// <summary>
        /// Every dependency property value is copied into locals here on the UI thread, because the
        /// background task below must not touch the DependencyObject from another thread.
        /// </summary>
        private void SetSearchResults(bool openPopup = true)
        {
            _resultsLoaded = true;
            IOrderedEnumerable<FilterChipItem> sortedPossibleItems = GetSortedItems();
            ObservableCollection<FilterChipItem> possibleItems = sortedPossibleItems != null ? new ObservableCollection<FilterChipItem>(sortedPossibleItems) : new ObservableCollection<FilterChipItem>();
            ObservableCollection<FilterChipItem> selectedItems = SelectedFilterChips == null ? new ObservableCollection<FilterChipItem>() : new ObservableCollection<FilterChipItem>(SelectedFilterChips);
            ObservableCollection<FilterChipItem> filterResults = new ObservableCollection<FilterChipItem>();
            // Only leading spaces are removed; trailing text stays part of the match.
            string localSearchText = (!string.IsNullOrEmpty(SearchText)) ? SearchText.TrimStart(' ') : SearchText;
            int maxFilters = MaxNumberFilterResults;
            int maxNumResults = MaxNumberResults;
            Task.Factory.StartNew(() =>
            {
                lock (SearchLock)
                {
                    // Chips that are already selected are left out of the results.
                    foreach (FilterChipItem item in selectedItems)
                    {
                        possibleItems.Remove(item);
                    }
                    // With no text: the none chip comes first, then every item in sorted order,
                    // except that items with ExistingFilter past the first maxFilters are skipped;
                    // e.g. with a cap of 3, five such items leave the first three and no total cap
                    // applies.
                    if (string.IsNullOrEmpty(localSearchText))
                    {
                        possibleItems.Insert(0, _noneChip);
                        int filterCount = 0;
                        foreach (FilterChipItem item in possibleItems)
                        {
                            if (item.ExistingFilter)
                            {
                                filterCount++;
                                if (filterCount > maxFilters) continue;
                            }
                            filterResults.Add(item);
                        }
                    }
                    else
                    {
                        filterResults = FilterSearchResults(possibleItems, localSearchText, maxFilters, maxNumResults);
                    }
                    // Results are assigned back on the UI thread, since SearchResults and the
                    // combo box belong to it.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        filterResults.AddRange(ActionItems ?? new List<FilterChipItem>());
                        SearchResults = filterResults;
                        if (AutoSelectResult && SearchResults != null && SearchResults.Count > 0)
                        {
                            _searchCombo.SelectedIndex = (SearchResults.Count > 1) ? 1 : ((SearchResults.Count == 1) ? 0 : -1);
                        }
                        HasTextChanged = false;
                        // Opens or closes the popup as requested once results are in place.
                        PopupOpen = openPopup;
                    }));
                }
            });
        }

        /// <summary>
        /// Returns null when there is no source list; otherwise the items are sorted by Value or by
        /// Text with the default comparer.
        /// </summary>
        private IOrderedEnumerable<FilterChipItem> GetSortedItems()
        {
            if (PossibleSearchResults != null)
            {
                return SortByValue ? PossibleSearchResults.OrderBy(x => x.Value) : PossibleSearchResults.OrderBy(x => x.Text);
            }
            return null;
        }

        /// <summary>
        /// Matching is case-insensitive through ToLower: prefix matches come first, then substring
        /// matches, and None-type items always count as prefix matches. The none chip is then put
        /// at index 0 and the list is cut to maxResults; e.g. with 9 matches and a cap of 6, the
        /// none chip and the first 5 matches are kept.
        /// </summary>
        private ObservableCollection<FilterChipItem> FilterSearchResults(ObservableCollection<FilterChipItem> possibleResults, string searchText, int maxFilters, int maxResults)
        {
            if (string.IsNullOrEmpty(searchText))
            {
                // With empty text the list comes back unfiltered and uncapped, with the none chip
                // added only when the list has items.
                if (possibleResults != null && possibleResults.Count > 0)
                {
                    possibleResults.Insert(0, _noneChip);
                }
                return possibleResults;
            }
            var startingResults = new ObservableCollection<FilterChipItem>();
            var containingResults = new ObservableCollection<FilterChipItem>();
            string lowerSearchText = searchText.ToLower();
            int filterCount = 0;
            foreach (var item in possibleResults)
            {
                // Once maxFilters items with ExistingFilter have matched, every further such item
                // is skipped before it is tested.
                if (item.ExistingFilter && filterCount == maxFilters) continue;
                string itemText = item.Text.ToLower();
                // Items with empty text never match.
                if (string.IsNullOrEmpty(itemText)) continue;

                if (itemText.StartsWith(lowerSearchText) || item.ChipType == FilterChipType.None)
                {
                    startingResults.Add(item);
                    if (item.ExistingFilter)
                        filterCount++;
                }
                else if (itemText.Contains(lowerSearchText))
                {
                    containingResults.Add(item);
                    if (item.ExistingFilter)
                        filterCount++;
                }
            }

            var results = new Core.Sys.BatchObservableCollection<FilterChipItem>(startingResults);
            results.AddRange(containingResults);
            // The none chip is inserted after combining, so it counts toward maxResults.
            results.Insert(0, _noneChip);
            
            return new Core.Sys.BatchObservableCollection<FilterChipItem>(results.Count <= maxResults ? results : new Core.Sys.BatchObservableCollection<FilterChipItem>(results.ToList().GetRange(0, maxResults)));
        }

        /// <summary>
        /// The typed text is saved and cleared first; tempText keeps it for DescriptionSearch
        /// chips. isTextAsChip is true only from AddSearchTextAsChip.
        /// </summary>
        private void AddFilterItem(FilterChipItem item, bool isTextAsChip = false)
        {
            if (item == null) return;
            string tempText = SearchText;
            PopupOpen = false;
            // Clearing the text runs OnTextChanged, which sets HasTextChanged; resetting it on the
            // next line makes a pending SearchTimer tick stop without searching.
            SearchText = string.Empty;
            HasTextChanged = false;
            if (SelectedFilterChips == null)
            {
                SelectedFilterChips = new ObservableCollection<FilterChipItem>();
            }
            // SearchText was just cleared, so in external mode the old results are always dropped
            // here.
            if (!UseInternalSearch && string.IsNullOrEmpty(SearchText))
            {
                SearchResults?.Clear();
            }
            if (item.ChipType == FilterChipType.DescriptionSearch)
            {
                // The typed text goes to the item's SelectionAction, and the item is not added as
                // a chip.
                item?.SelectionAction(tempText);
            }
            else if(item.ChipType == FilterChipType.None)
            {
                // Choosing the none chip clears every chip and runs a forced search without
                // opening the popup.
                PopupOpen = false;
                SelectedFilterChip = null;
                SelectedFilterChips.Clear();
                PerformSearch(false, true);
            }
            else if(UseSingleSelection)
            {
                SelectedFilterChip = item;

                if (UpdateChipValueWithFilterDoc == null)
                {
                    SelectedFilterChips = new ObservableCollection<FilterChipItem>{item};
                    PerformSearch(false, false);
                }
                else
                {
                    UpdateChipValueWithFilterDoc(item, () =>
                    {
                        SelectedFilterChips = new ObservableCollection<FilterChipItem>{item};
                        PerformSearch(false, false);
                    });
                }

            }
            else
            {
                // Adding to the collection also raises OnSelectedFilterChipsCollectionChanged,
                // which runs a forced search without the popup.
                if (UpdateChipValueWithFilterDoc == null)
                {
                    SelectedFilterChips.Add(item);
                    InitiateSearchAction(false, false);
                }
                else
                {
                    UpdateChipValueWithFilterDoc(item, () =>
                    {
                        SelectedFilterChips.Add(item);
                        // A chip made from typed text does not start the action timer here; the
                        // search started by the collection change still calls
                        // InitiateSearchAction.
                        if (!isTextAsChip) InitiateSearchAction(false, false);
                    });
                }

                // Removing the chosen item from the visible results keeps it from being chosen
                // twice.
                if (SearchResults != null)
                {
                    SearchResults.Remove(item);
                }
            }

            // HomeOwner chips, the kind built from typed text, leave focus where it is.
            if (item.ChipType != FilterChipType.HomeOwner)
            {
                SearchBox.Focus();
            }
        }

        /// <summary>
        /// Clears SelectedFilterChip when it is the dismissed chip; removing the chip from the
        /// collection then starts a search through the collection-changed handler.
        /// </summary>
        private void RemoveFilterChip(FilterChipItem item)
        {
            if (SelectedFilterChip == item)
            {
                SelectedFilterChip = null;
            }
            if (SelectedFilterChips != null && item != null)
            {
                SelectedFilterChips.Remove(item);
            }
        }

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Changes between null and empty are ignored.
        /// </summary>
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var search = d as FilterSearch;
            var oldText = e.OldValue as string;
            var newText = e.NewValue as string;
            if (search == null || (string.IsNullOrEmpty(oldText) && string.IsNullOrEmpty(newText)))
            {
                return;
            }

            // Skips one search for the text swap made when a typed-text chip is created or taken
            // back for editing. E.g. OnSearchGotFocus puts "abc" back as the new text while
            // _lastOldItem.Text is "abc", or AddSearchTextAsChip clears "abc" while
            // _lastNewItem.Text is "abc". Both markers are then cleared.
            if ((search._lastOldItem != null && string.Compare(search._lastOldItem.Text, newText) == 0) ||
                (search._lastNewItem != null && string.Compare(search._lastNewItem.Text, oldText) == 0))
            {
                search._lastOldItem = null;
                search._lastNewItem = null;
                return;
            }

            if (search.UseKeystrokeDelaySearch)
            {
                search.InitiateSearchAction(false, true);
            }

            // A running SearchTimer is not restarted, so while typing continues a search runs once
            // per SearchDelay rather than after a pause.
            if (search.DelaySearch)
            {
                if (!search.SearchTimer.IsEnabled)
                {
                    search.SearchTimer.Start();
                }
            }
            else
            {
                search.PerformSearch();
            }

            // Tells the next SearchTimer tick that there is new text to search for.
            search.HasTextChanged = true;
        }

        /// <summary>
        /// The default arguments mean ignoreTimer is true, so the host action runs now and the
        /// timer stops.
        /// </summary>
        private void PerformSearchAction(object sender, EventArgs eventArgs)
        {
            if (!(sender is DispatcherTimer))
                return;

            InitiateSearchAction();
        }

        /// <summary>
        /// With no new text since the last search the timer stops; otherwise it searches and opens
        /// the popup.
        /// </summary>
        private void PerformSearch(object sender, EventArgs eventArgs)
        {
            var timer = sender as DispatcherTimer;
            if (timer == null) return;
            if (!HasTextChanged)
            {
                timer.Stop();
                return;
            }
            PerformSearch();
        }

        private void OnSearchKeyDown(object sender, KeyEventArgs e)
        {
            int index = _searchCombo.SelectedIndex;
            // Down with the popup closed runs a search that opens it, in internal mode.
            if (e.Key == Key.Down && !PopupOpen && UseInternalSearch)
            {
                PerformSearch();
                e.Handled = true;
                return;
            }
            if (ShowSelectedFilterChips)
            {
                // These keys act on the chips only when the caret is at position 0 with nothing
                // selected: Left moves to the last chip, and Backspace removes the last chip
                // without selecting another.
                if (SearchBox.SelectionStart == 0 && SearchBox.SelectionLength == 0 && SelectedFilterChips != null && SelectedFilterChips.Count > 0)
                {
                    if (e.Key == Key.Left)
                    {
                        ChangeSelectedFilterChip(SelectedFilterChips[SelectedFilterChips.Count - 1]);
                        e.Handled = true;
                        return;
                    }
                    if (e.Key == Key.Back && SelectedFilterChips.Count > 0)
                    {
                        RemoveSelectedFilter(SelectedFilterChips[SelectedFilterChips.Count - 1], false);
                        return;
                    }
                }
                // Return adds the highlighted item while the popup is open; otherwise the typed
                // text becomes a chip.
                if (e.Key == Key.Return)
                {
                    if (index != -1 && PopupOpen)
                    {
                        AddFilterItem(_searchCombo.SelectedItem as FilterChipItem);
                        return;
                    }
                    if (AddSearchTextAsChip()) return;
                }
            }
            if (e.Key == Key.Down || e.Key == Key.Up)
            {
                if (PopupOpen)
                {
                    if (index == -1)
                    {
                        _searchCombo.SelectedIndex = 0;
                        e.Handled = true;
                        return;
                    }
                    // Up and Down wrap around; e.g. with 4 results, Down from index 3 goes to 0
                    // and Up from 0 goes to 3.
                    if (e.Key == Key.Down)
                        _searchCombo.SelectedIndex = (index == SearchResults.Count - 1) ? 0 : index + 1;
                    else
                        _searchCombo.SelectedIndex = (index == 0) ? SearchResults.Count - 1 : index - 1;

                    e.Handled = true;
                    return;
                }
            }
            // Return handling when the chip display is off, or when the chip branch above did not
            // return.
            if (e.Key == Key.Return && index != -1 && PopupOpen)
            {
                AddFilterItem(_searchCombo.SelectedItem as FilterChipItem);
            }
        }

        /// <summary>
        /// Each result row's Grid carries its item as DataContext, and a left press adds that item.
        /// </summary>
        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var grid = sender as Grid;
            if (grid == null) return;
            var chipItem = grid.DataContext as FilterChipItem;
            AddFilterItem(chipItem);
        }

        /// <summary>
        /// Hovering over a row highlights it, so Return then adds the row under the mouse.
        /// </summary>
        private void OnMouseMoveComboBoxItem(object sender, MouseEventArgs e)
        {
            var grid = sender as Grid;
            if (grid != null && _searchCombo.SelectedItem != grid.DataContext)
            {
                _searchCombo.SelectedItem = grid.DataContext;
            }
        }

        /// <summary>
        /// Clearing the text box runs OnTextChanged. Chips are cleared only in single-selection or
        /// chip-display mode, the chip selection is dropped without scrolling, and a search runs
        /// without opening the popup.
        /// </summary>
        private void OnClearClick(object sender, RoutedEventArgs e)
        {
            if (SearchBox != null)
            {
                SearchBox.Clear();
                if (SelectedFilterChips != null)
                {
                    if (UseSingleSelection || ShowSelectedFilterChips)
                    {
                        SelectedFilterChips.Clear();
                    }
                }
                ChangeSelectedFilterChip(null, false);
                PerformSearch(false);
                SearchBox.Focus();
            }
        }

        /// <summary>
        /// The first click loads results and opens the popup; later clicks only toggle it.
        /// </summary>
        private void OnDropdownBtnClick(object sender, EventArgs e)
        {
            if (!_resultsLoaded)
            {
                PerformSearch();
            }
            else
            {
                PopupOpen = !PopupOpen;
            }
            if (AllowSearching && SearchBox != null)
            {
                SearchBox.Focus();
            }
        }

        /// <summary>
        /// Only the current results collection is observed; the old one is released.
        /// </summary>
        private static void OnSearchResultsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as FilterSearch;
            if (control != null)
            {
                var oldResults = e.OldValue as ObservableCollection<FilterChipItem>;
                var newResults = e.NewValue as ObservableCollection<FilterChipItem>;
                if (oldResults != null)
                {
                    oldResults.CollectionChanged -= control.OnSearchResultsCollectionChanged;
                }
                if (newResults != null)
                {
                    newResults.CollectionChanged += control.OnSearchResultsCollectionChanged;
                }

            }
        }

        /// <summary>
        /// Only the current chip collection is observed, so chip changes in a replaced collection
        /// no longer start searches.
        /// </summary>
        private static void OnSelectedFilterChipsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as FilterSearch;
            if (control != null)
            {
                var oldChips = e.OldValue as ObservableCollection<FilterChipItem>;
                var newChips = e.NewValue as ObservableCollection<FilterChipItem>;
                if (oldChips != null)
                {
                    oldChips.CollectionChanged -= control.OnSelectedFilterChipsCollectionChanged;
                }
                if (newChips != null)
                {
                    newChips.CollectionChanged += control.OnSelectedFilterChipsCollectionChanged;
                }
            }
        }

        /// <summary>
        /// Takes the last added and last removed item of the change; a Reset from Clear has
        /// neither, so it always searches.
        /// </summary>
        private void OnSelectedFilterChipsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var newFilter = (e.NewItems != null && e.NewItems.Count > 0) ? e.NewItems[e.NewItems.Count - 1] as FilterChipItem : null;
            var oldFilter = (e.OldItems != null && e.OldItems.Count > 0) ? e.OldItems[e.OldItems.Count - 1] as FilterChipItem : null;

            // No search when a typed-text chip is added with empty text, or removed while its text
            // is in SearchText; OnSearchGotFocus sets the text before removing the chip, so that
            // removal is skipped too.
            if (newFilter != null && newFilter.ChipType == FilterChipType.HomeOwner && string.IsNullOrEmpty(SearchText)) return;
            if (oldFilter != null && oldFilter.ChipType == FilterChipType.HomeOwner && string.Compare(oldFilter.Text, SearchText) == 0) return;

            // Forced search so the results drop or restore chips, without opening the popup.
            PerformSearch(false, true);

        }

        /// <summary>
        /// In external mode the popup follows the result count, set later through the dispatcher.
        /// </summary>
        private void OnSearchResultsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!UseInternalSearch)
            {
                PopupOpen = SearchResults.Count > 0;
            }
        }

        /// <summary>
        /// While no chips are selected, a Server-type item is not left highlighted: with 5 results,
        /// if the previous highlight was at index 4 the highlight moves to index 1, and otherwise
        /// it moves to index 4.
        /// </summary>
        private void OnFocusedFilterChipChanged(object sender, SelectionChangedEventArgs e)
        {
            var removedItems = e.RemovedItems;
            var addedItems = e.AddedItems;

            var newFilter = (addedItems != null && addedItems.Count > 0) ? addedItems[0] as FilterChipItem : null;

            if (SelectedFilterChips != null && SelectedFilterChips.Count == 0 && newFilter != null && newFilter.SearchType == FilterSearchType.Server)
            {
                //We are trying to not select something like a Search for description.
                var oldFilter = ((removedItems != null && removedItems.Count > 0) ? removedItems[0] : null) as FilterChipItem;

                if (oldFilter != null)
                {
                    int selectedIndex = _searchCombo.Items.IndexOf(oldFilter);
                    if (selectedIndex != -1)
                    {
                        _searchCombo.SelectedIndex = (selectedIndex == SearchResults.Count - 1) ? 1 : SearchResults.Count - 1;
                    }
                }
            }
            else
            {
                FocusedChipItem = newFilter;
            }
        }

        /// <summary>
        /// Uses the container of SelectedFilterChip, or of the last chip when none is selected; no
        /// container means nothing happens. It scrolls only when the chip is not fully visible, and
        /// focus is queued until layout settles.
        /// </summary>
        private void ScrollToSelectedFilterChip(bool focusFilterChip = true)
        {
            FrameworkElement chipItem = null;
            if (SelectedFilterChip != null)
            {
                chipItem = SelectedChipsControl.ItemContainerGenerator.ContainerFromItem(SelectedFilterChip) as FrameworkElement;
            }
            else if (SelectedFilterChips != null && SelectedFilterChips.Count > 0)
            {
                chipItem =
                    SelectedChipsControl.ItemContainerGenerator.ContainerFromItem(SelectedFilterChips[SelectedFilterChips.Count - 1]) as FrameworkElement;
            }

            if (chipItem != null)
            {
                if (!IsElementVisible(chipItem, SelectedChipsControl))
                {
                    chipItem.BringIntoView();
                }

                if (focusFilterChip)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        var filterChip = chipItem.FindChildByType<FilterChip>();
                        if (filterChip != null)
                        {
                            filterChip.Focus();
                        }
                    }), DispatcherPriority.Loaded);
                }
            }
        }

        /// <summary>
        /// Visible means both corners of the element's bounds lie inside the container; the element
        /// must be a descendant of the container for TransformToAncestor.
        /// </summary>
        private bool IsElementVisible(FrameworkElement element, FrameworkElement container)
        {
            if (!element.IsVisible)
            {
                return false;
            }
            Rect bounds = element.TransformToAncestor(container).TransformBounds(new Rect(0.0, 0.0, element.ActualWidth, element.ActualHeight));
            var rect = new Rect(0.0, 0.0, container.ActualWidth, container.ActualHeight);
            return rect.Contains(bounds.TopLeft) && rect.Contains(bounds.BottomRight);
        }

        /// <summary>
        /// Keeps the selected or last chip in view after a resize, without taking focus.
        /// </summary>
        private void OnResizeSelectedChips(object sender, SizeChangedEventArgs e)
        {
            ScrollToSelectedFilterChip(false);
        }

        private void OnSelectedItemKeyUp(object sender, KeyEventArgs e)
        {
            // Return, Delete or Backspace removes the selected chip and selects its neighbour;
            // when no chips remain, focus returns to the text box.
            if (e.Key == Key.Return || e.Key == Key.Delete || e.Key == Key.Back)
            {
                RemoveSelectedFilter(SelectedFilterChip);
                if (SelectedFilterChips != null && SelectedFilterChips.Count == 0)
                {
                    SearchBox.Focus();
                }
                e.Handled = true;
                return;
            }
            // Right on the last chip leaves the chip list for the text box, and the flag keeps
            // OnSearchGotFocus from moving the caret.
            if (e.Key == Key.Right && SelectedFilterChips != null && SelectedFilterChips.Count - 1 == SelectedChipsControl.SelectedIndex)
            {
                ChangeSelectedFilterChip(null, false);
                _rightKeyChangeFocus = true;
                SearchBox.Focus();
                e.Handled = true;
            }
        }

        private void OnSearchGotFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            if (ShowSelectedFilterChips)
            {
                // A last chip of type HomeOwner is turned back into editable text when the text
                // box gets focus.
                FilterChipItem lastItem = SelectedFilterChips != null && SelectedFilterChips.Count > 0
                    ? SelectedFilterChips[SelectedFilterChips.Count - 1]
                    : null;
                if (lastItem != null && lastItem.ChipType == FilterChipType.HomeOwner)
                {
                    // Set before SearchText so that OnTextChanged skips the search for this swap.
                    _lastOldItem = lastItem;
                    SearchText = lastItem.Text;
                    SelectedFilterChips.Remove(lastItem);
                    if (!_rightKeyChangeFocus)
                    {
                        SearchBox.CaretIndex = string.IsNullOrEmpty(SearchBox.Text) ? 0 : SearchBox.Text.Length;
                    }
                    _rightKeyChangeFocus = false;
                }
                SetSearchControlWidth(sender as TextBox);
            }
        }

        private bool AddSearchTextAsChip()
        {
            // Returns true only when typed text was turned into a chip.
            if (ShowSelectedFilterChips && !string.IsNullOrWhiteSpace(SearchText))
            {
                string tempText = SearchText;
                // The filter document carries the typed text with search turned on, and the chip
                // wraps it with type HomeOwner.
                var filter = new ProjFilterDoc();
                filter.ShowNone();
                filter.FilterType = ProjFilterTypeEnum.PlannerJob;
                filter.FilterData = SearchText;
                filter.UseSearch = true;
                filter.FilterOff = false;
                FilterChipItem chipItem = new FilterChipItem(filter, tempText, "inline", FilterChipType.HomeOwner);
                // Set before the text is cleared so that OnTextChanged skips the search for this
                // swap.
                _lastNewItem = chipItem;
                SearchText = "";
                AddFilterItem(chipItem, true);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Leaving the text box commits any typed text as a chip.
        /// </summary>
        private void OnSearchLostFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            if (ShowSelectedFilterChips)
            {
                AddSearchTextAsChip();
                SetSearchControlWidth(sender as TextBox);
            }
        }

        private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            SetSearchControlWidth(sender as TextBox);
        }

        /// <summary>
        /// Pixel tolerance for treating two widths as equal.
        /// </summary>
        private const double ScrollTolerance = 0.05;

        private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var scrollViewer = sender as ScrollViewer;
            if (scrollViewer == null) return;

            // When the extent width changes, the saved centre is restored; otherwise the centre is
            // recorded. E.g. offset 100, viewport 200, extent 800 records (100+100)/800 = 0.25; if
            // the extent grows to 1000, the offset becomes 250 - 100 = 150.
            if (Math.Abs(e.ExtentWidthChange) > ScrollTolerance)
                scrollViewer.ScrollToHorizontalOffset(CalculateOffset(e.ExtentWidth, e.ViewportWidth, scrollViewer.ScrollableWidth, _relativeXScrollLocation));
            else
                _relativeXScrollLocation = Math.Abs(e.ExtentWidth) > ScrollTolerance ? (e.HorizontalOffset + _middleAdjustment*e.ViewportWidth)/e.ExtentWidth : 0;
        }

        private void OnSearchGridLeftClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                // A double click selects all of the text.
                if (e.ClickCount == 2)
                {
                    SearchBox.SelectAll();
                    SearchBox.Focus();
                }
                else if(SearchBox.IsKeyboardFocusWithin)
                {
                    // Shift-click extends the selection from its start to the end of the text.
                    if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                    {
                        var min = SearchBox.SelectionStart;
                        var max = string.IsNullOrEmpty(SearchBox.Text) ? 0 : SearchBox.Text.Length;
                        if (min != max)
                        {
                            SearchBox.Select(SearchBox.SelectionStart, max);
                        }
                    }
                    else
                    {
                        // A plain click captures the mouse and puts the caret at the end.
                        SearchBox.CaptureMouse();
                        SearchBox.CaretIndex = string.IsNullOrEmpty(SearchBox.Text) ? 0 : SearchBox.Text.Length;
                    }
                }
                else
                {
                    SearchBox.Focus();   
                }
                
                // Reopens the popup when results exist for non-empty text.
                if (SearchResults != null && SearchResults.Count > 0 && !PopupOpen && !string.IsNullOrEmpty(SearchText))
                {
                    PopupOpen = true;
                }
            }
        }

        private void OnSearchGridRightClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Right)
            {
                SearchBox.CaptureMouse();
                SearchBox.CaretIndex = string.IsNullOrEmpty(SearchBox.Text) ? 0 : SearchBox.Text.Length;
                // After the caret moves to the end, the same right-click event is raised on the
                // text box.
                SearchBox.RaiseEvent(e);
            }
        }

        private void OnSearchGridSizeChanged(object sender, SizeChangedEventArgs e)
        {
            const double horizontalToLeave = 24.0;
            // A width change of exactly 24 px, within tolerance, is ignored, e.g. 300 to 276; any
            // other resize commits typed text as a chip and scrolls to the selected chip.
            if (Math.Abs(Math.Abs(e.PreviousSize.Width - e.NewSize.Width) - horizontalToLeave) < ScrollTolerance) return;
            AddSearchTextAsChip();
            ScrollToSelectedFilterChip();
        }

        private void OnSearchTbSizeChanged(object sender, ScrollChangedEventArgs e)
        {
            SetSearchControlWidth(SearchBox);
        }

        /// <summary>
        /// Leaving the chip list drops the chip selection without scrolling.
        /// </summary>
        private void OnSelectedFilterChipsLostFocus(object sender, RoutedEventArgs e)
        {
            ChangeSelectedFilterChip(null, false);
        }

        private void OnSearchBoxLeftMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking in the box reopens the popup when results exist for non-empty text.
            if (SearchResults != null && SearchResults.Count > 0 && !PopupOpen && !string.IsNullOrEmpty(SearchText))
            {
                PopupOpen = true;
            }
        }

        #endregion
    }
}
