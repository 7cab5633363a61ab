/*
 * An editable Telerik combo box that turns typed text into suggestion rows from up to two
 * asynchronous sources, PLSuggest and MILSuggest, and reports the committed row through
 * SelectionMade. A key-up that changes the text to a qualifying value records it and starts a 250
 * ms dispatcher timer. The tick launches the searches, and each reply is marshalled to the
 * dispatcher and kept only if it belongs to the latest search. An interlocked counter publishes
 * the rows once every requested source has answered. Item containers report which row is
 * highlighted so Return or Tab can commit it, and CleanUp runs on Unloaded to detach the timer and
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ixrerio.Busi.Search;
using System.Windows.Controls;
using System.Windows;
using Core.Data;
using Core.UI;
using System.Threading;
using System.Windows.Input;
using System.Windows.Threading;
using Core.Sys;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Busi.Search.PL;

namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
    #region AutoSuggestSelectionEventArgs Class
    /// <summary>
    /// Carries the committed row; Result is null when the selection-changed path finds a
    /// SelectedItem that is not an ISuggestResult.
    /// </summary>
    public class AutoSuggestSelectionEventArgs : EventArgs
    {
        public ISuggestResult Result { get; private set; }
        public AutoSuggestSelectionEventArgs(ISuggestResult result)
        {
            Result = result;
        }
    }
    #endregion

    public class DescriptionColumnAutoSuggestResultsTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Chooses the row template by the item's runtime type, testing MILSuggestResult before
        /// PlSuggestResult; a null or any other item gets Default, and any of the three templates
        /// may itself be null.
        /// </summary>
        public override DataTemplate SelectTemplate([CanBeNull]object item, [CanBeNull]DependencyObject container)
        {
            if (item is MILSuggestResult)
                return MILItem;
            else if (item is PlSuggestResult)
                return PLItem;
            else
                return Default;

        }

        [CanBeNull]
        public DataTemplate MILItem { get; set; }
        [CanBeNull]
        public DataTemplate PLItem { get; set; }
        [CanBeNull]
        public DataTemplate Default { get; set; }
    }

    public class DescriptionColumnAutoSuggestBox : Telerik.Windows.Controls.RadComboBox
    {
        #region Constructor

        /// <summary>
        /// Delay between StartTimer and the search; TimerTick stops the timer, so each start yields
        /// at most one search.
        /// </summary>
        readonly TimeSpan INTERVAL = new TimeSpan(0, 0, 0, 0, 250);
        /// <summary>
        /// Weights for the pending counter: with both sources it starts at 3, a PL reply subtracts
        /// 2 and a MIL reply 1, so 3 → 1 → 0 or 3 → 2 → 0, and only the reply that reaches zero
        /// publishes, whichever arrives first.
        /// </summary>
        private const int NEED_MIL_RESULTS = 1;
        private const int NEED_PL_RESULTS = 2;

        /// <summary>
        /// Holds the weights of the sources still to answer for the current search; it is read and
        /// changed only through Interlocked.
        /// </summary>
        int _pendingResultsUseOnlyWithInterlock;
        /// <summary>
        /// Incremented for each search and captured by that search's callbacks, so replies from an
        /// older search can be recognised and dropped.
        /// </summary>
        int _searchGeneration;

        public DescriptionColumnAutoSuggestBox()
        {
            // The timer is created stopped; StartTimer starts it and TimerTick stops it.
            _timer = new System.Windows.Threading.DispatcherTimer() { Interval = INTERVAL };
            _timer.Tick += TimerTick;
            _timer.Stop();
            IsEditable = true;
            IsReadOnly = false;
            // Built-in text search, autocomplete, keyboard selection and filtering are off, so
            // rows change only through SetResults and selection comes from the user.
            IsTextSearchEnabled = false;
            CanAutocompleteSelectItems = false;
            CanKeyboardNavigationSelectItems = false;
            IsFilteringEnabled = false;
            SelectAllTextEvent = Telerik.Windows.Controls.SelectAllTextEvents.None;

            MaxDropDownHeight = 300;
            Query = "";
            // SetResults and OnDropDownClosed change this collection's contents rather than
            // replacing it.
            _collection = new BatchObservableCollection<ISuggestResult>();
            ItemsSource = _collection;
            AttachEvents();
        }

        #endregion

        #region Attach / Detach events

        public virtual void AttachEvents()
        {
            SelectionChanged += DescriptionColumnAutoSuggestBox_SelectionChanged;
            Unloaded += CleanUp;
        }

        public virtual void DetachEvents()
        {
            SelectionChanged -= DescriptionColumnAutoSuggestBox_SelectionChanged;
            Unloaded -= CleanUp;
        }

        #endregion

        #region CleanUp

        /// <summary>
        /// Runs the Unloaded handler directly with a null event argument, for owners that tear the
        /// control down themselves.
        /// </summary>
        public void CleanUp()
        {
            CleanUp(this, (RoutedEventArgs)null);
        }

        /// <summary>
        /// Afterwards the timer is null, so StartTimer no longer schedules searches. The selection
        /// and Unloaded handlers are removed, a running MIL request is cancelled and all cached
        /// rows are dropped.
        /// </summary>
        public void CleanUp(object sender, RoutedEventArgs e)
        {
            _timer.Tick -= TimerTick;
            _timer = null;
            if (MILSuggest != null)
                MILSuggest.CancelGetSuggestionResults();

            DetachEvents();

            if (_collection != null)
                _collection.Clear();

            if (_plResults != null)
                _plResults.Clear();

            if (_milResults != null)
                _milResults.Clear();
        }

        #endregion

        #region OnApplyTemplate and helper methods
        public override void OnApplyTemplate()
        {
            BeforeOnApplyTemplate();

            base.OnApplyTemplate();
        }

        /// <summary>
        /// Runs before the base template is applied and collapses the drop-down button part when
        /// the template has one.
        /// </summary>
        protected virtual void BeforeOnApplyTemplate()
        {
            //hide the dropdown button
            var _toggleButton = GetTemplateChild("PART_DropDownButton") as Telerik.Windows.Controls.RadToggleButton;
            if (_toggleButton != null)
                _toggleButton.Visibility = Visibility.Collapsed;
        }
        #endregion

        /// <summary>
        /// Each row container reports highlight changes back: a highlighted row becomes
        /// HighlightedRow and an unhighlighted one sets it to null, and that property is what
        /// Return or Tab commits.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new DescriptionColumnSearchResultItem { Highlighted = (row, highlighted) => HighlightedRow = highlighted ? row : null };
        }

        [CanBeNull]
        protected ISuggestResult HighlightedRow { get; set; }

        #region Properties
        public static readonly DependencyProperty CategoryProperty =
            DependencyProperty.Register("Category", typeof(string), typeof(DescriptionColumnAutoSuggestBox),
                                        new PropertyMetadata(""));

        [CanBeNull]
        public string Category
        {
            get { return (string)GetValue(CategoryProperty); }
            set { SetValue(CategoryProperty, value); }
        }

        public static readonly DependencyProperty MILSuggestProperty =
            DependencyProperty.Register("MILSuggest", typeof(MILSuggest), typeof(DescriptionColumnAutoSuggestBox),
                                        new PropertyMetadata(null));

        [CanBeNull]
        public MILSuggest MILSuggest
        {
            get { return (MILSuggest)GetValue(MILSuggestProperty); }
            set { SetValue(MILSuggestProperty, value); }
        }

        public static readonly DependencyProperty PLSuggestProperty =
            DependencyProperty.Register("PLSuggest", typeof(PlAutoSuggest), typeof(DescriptionColumnAutoSuggestBox),
                                        new PropertyMetadata(null));

        [CanBeNull]
        public PlAutoSuggest PLSuggest
        {
            get { return (PlAutoSuggest)GetValue(PLSuggestProperty); }
            set { SetValue(PLSuggestProperty, value); }
        }

        /// <summary>
        /// When false, text changes close the drop-down instead of scheduling a search.
        /// </summary>
        public static readonly DependencyProperty AllowAutoSuggestProperty =
            DependencyProperty.Register("AllowAutoSuggest", typeof(bool), typeof(DescriptionColumnAutoSuggestBox),
                                        new PropertyMetadata(true));

        public bool AllowAutoSuggest
        {
            get { return (bool)GetValue(AllowAutoSuggestProperty); }
            set { SetValue(AllowAutoSuggestProperty, value); }
        }

        [NotNull]
        private DispatcherTimer _timer { get; set; }

        [NotNull]
        protected BatchObservableCollection<ISuggestResult> _collection { get; set; }

        private List<PlSuggestResult> _plResults { get; set; }

        private List<MILSuggestResult> _milResults { get; set; }

        [NotNull]
        private string Query { get; set; }
        #endregion

        #region Selection Events

        /// <summary>
        /// Event raised when an item is selected
        /// </summary>
        public event AutoSuggestSelectionMadeHandler SelectionMade;

        /// <summary>
        /// Clears the local Text value before raising SelectionMade, so the typed query does not
        /// stay in the box once a row is committed.
        /// </summary>
        protected virtual void OnAutoSuggestSelectionMade(ISuggestResult result)
        {
            ClearValue(Telerik.Windows.Controls.RadComboBox.TextProperty);
            AutoSuggestSelectionMadeHandler handler = SelectionMade;
            if (handler != null) handler(this, new AutoSuggestSelectionEventArgs(result));
        }
        #endregion

        private bool skipSelectionMade;

        /// <summary>
        /// Return or Tab with the list open commits the highlighted row. skipSelectionMade stops
        /// the SelectionChanged handler from raising a second SelectionMade while SelectedItem is
        /// set; the event is then raised once and the key is marked handled. With no highlighted
        /// row the list still closes and the key goes to the base handler.
        /// </summary>
        protected override bool HandleKeyDown(Key systemKey, int platformKeyCode)
        {
            if ((systemKey == Key.Return || systemKey == Key.Tab) && IsDropDownOpen)
            {

                skipSelectionMade = true;
                var result = HighlightedRow;
                IsDropDownOpen = false;
                this.SelectedItem = result;
                skipSelectionMade = false;
                if (result != null)
                {
                    OnAutoSuggestSelectionMade(result);
                    return true;
                }
            }
            return base.HandleKeyDown(systemKey, platformKeyCode);
        }

        /// <summary>
        /// Stopping first also cancels any running MIL request from the previous search before the
        /// new one starts.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            StopTimer();
            PerformAutoSuggest();
        }

        private void PerformAutoSuggest()
        {
            // A Category of USR is written back as an empty string before the searches read it.
            Category = Category == "USR" ? "" : Category;
            var generation = ++_searchGeneration;

            // The counter is reset to the weights of the sources about to be queried; with neither
            // source set nothing runs and the counter keeps its old value.
            if (PLSuggest != null && MILSuggest != null)
            {
                Interlocked.Exchange(ref _pendingResultsUseOnlyWithInterlock, NEED_MIL_RESULTS + NEED_PL_RESULTS);
                PLSuggest.PerformAutoSuggestAsync(Category, Query, list => OnCurrentSearch(generation, () => CopyPLItemsToList(list)));
                MILSuggest.GetSuggestionsAsync(Category, Query, results => OnCurrentSearch(generation, () => CopyMILItemsToList(results)));
            }
            else if (PLSuggest != null)
            {
                Interlocked.Exchange(ref _pendingResultsUseOnlyWithInterlock, NEED_PL_RESULTS);
                PLSuggest.PerformAutoSuggestAsync(Category, Query, list => OnCurrentSearch(generation, () => CopyPLItemsToList(list)));
            }
            else if (MILSuggest != null)
            {
                Interlocked.Exchange(ref _pendingResultsUseOnlyWithInterlock, NEED_MIL_RESULTS);
                MILSuggest.GetSuggestionsAsync(Category, Query, results => OnCurrentSearch(generation, () => CopyMILItemsToList(results)));
            }
        }

        /// <summary>
        /// Stores the reply list itself; only the reply that brings the counter to zero or below
        /// publishes.
        /// </summary>
        private void CopyPLItemsToList([NotNull]List<PlSuggestResult> list)
        {
            _plResults = list;
            if (0 >= Interlocked.Add(ref _pendingResultsUseOnlyWithInterlock, -NEED_PL_RESULTS))
            {
                BeginInvokeSetResults();
            }
        }

        /// <summary>
        /// Wraps each SearchResultItem in a MILSuggestResult before storing it.
        /// </summary>
        private void CopyMILItemsToList([NotNull]List<SearchResultItem> results)
        {
            _milResults = results.Select(r => new MILSuggestResult(r)).ToList<MILSuggestResult>();
            if (0 >= Interlocked.Add(ref _pendingResultsUseOnlyWithInterlock, -NEED_MIL_RESULTS))
            {
                BeginInvokeSetResults();
            }
        }

        /// <summary>
        /// The generation check also protects the pending counter: every new search resets it, so a
        /// stale reply subtracting its weight could bring the new count to zero early and publish
        /// rows from mixed searches.
        /// </summary>
        private void OnCurrentSearch(int generation, [NotNull]Action copy)
        {
            // Replies are applied on the dispatcher thread, and only for the latest search.
            Dispatcher.BeginInvoke(new Action(() => { if (generation == _searchGeneration) copy(); }));
        }

        /// <summary>
        /// Replies already arrive on the dispatcher, so the first branch is the usual one; the lock
        /// on _collection pairs with OnDropDownClosed, which clears it under the same lock.
        /// </summary>
        private void BeginInvokeSetResults()
        {
            if (Dispatcher.CheckAccess())
            {
                lock (_collection) { SetResults(); }
            }
            else
            {
                Dispatcher.BeginInvoke(new Action(() => BeginInvokeSetResults()));
            }
        }

        /// <summary>
        /// Shows results at most once per StartTimer call, and not after IgnoreResults. Rows are
        /// replaced only if the text changed and still equals the text captured at the key-up that
        /// started the search; otherwise this search's results are discarded, because
        /// _searchStartedFromHere is already cleared.
        /// </summary>
        private void SetResults()
        {
            if (!_searchStartedFromHere || _overrideDisplayOnReturn) return;
            _searchStartedFromHere = false;

            if (_changed && _searchText == Text)
            {
                // Subclass hook that runs before the old rows are removed.
                SettingSearchResults();
                _collection.Clear();
                // Notifications are suppressed while rows are added and resumed afterwards, so the
                // list updates in one batch.
                _collection.SuppressNotifications();
                if (_plResults != null && _milResults != null)
                {
                    // When both sources answer, each is capped at 6 rows and the price-list rows
                    // come first, so the drop-down holds at most 12. A single source is shown in
                    // full. (No version of Core.Sys's BatchObservableCollection.AddRange takes the
                    // highlight flag these calls passed; the rows are added unmarked.)
                    _collection.AddRange(_plResults.Take(6));
                    _collection.AddRange(_milResults.Take(6));
                }
                else if (_plResults != null)
                {
                    _collection.AddRange(_plResults);
                }
                else if (_milResults != null)
                {
                    _collection.AddRange(_milResults);
                }
                _collection.StopSuppressingNotifications();

                if (!IsDropDownOpen)
                    IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Empty by default; override to react just before new rows are shown.
        /// </summary>
        protected virtual void SettingSearchResults()
        {
        }

        /// <summary>
        /// The text a search was started for; SetResults compares it with the current Text.
        /// </summary>
        private string _searchText;
        protected bool _changed;
        /// <summary>
        /// Text at the previous key-up, so key-ups that don't change the text are ignored.
        /// </summary>
        private string _oldText;
        private bool _overrideDisplayOnReturn;
        private bool _searchStartedFromHere;

        protected override void OnTextChanged(string oldValue, string newValue)
        {
            base.OnTextChanged(oldValue, newValue);
            _changed = true;
        }

        /// <summary>
        /// Only key-ups that changed the text act, so navigation keys leave the list alone. Text of
        /// at least three characters that is not all whitespace starts the timer when a source is
        /// set; for example, typing "ab" closes the list and "abc" schedules a search. Anything
        /// else closes the list.
        /// </summary>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            var text = Text;
            if (_oldText != text)
            {
                if (AllowAutoSuggest && !string.IsNullOrWhiteSpace(text) && text.Length >= 3 && _changed)
                {
                    if (PLSuggest != null || MILSuggest != null)
                    {
                        _searchText = Text;
                        StartTimer(text);
                    }
                    else
                    {
                        IsDropDownOpen = false;
                    }
                }
                else
                {
                    IsDropDownOpen = false;
                }
            }
            _oldText = text;
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Raises SelectionMade for any selection except the one HandleKeyDown makes itself; the
        /// selected item may be null or not a suggestion, giving a null Result.
        /// </summary>
        private void DescriptionColumnAutoSuggestBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!skipSelectionMade)
                OnAutoSuggestSelectionMade(SelectedItem as ISuggestResult);

            _changed = true;
        }

        /// <summary>
        /// Clearing under the lock keeps a closed list empty until the next search publishes.
        /// </summary>
        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);

            lock (_collection)
            {
                _collection.Clear();
            }
        }

        /// <summary>
        /// Clears an earlier IgnoreResults and arms SetResults for this search; Query is the text
        /// the tick will send.
        /// </summary>
        private void StartTimer([CanBeNull]string text)
        {
            _overrideDisplayOnReturn = false;
            _searchStartedFromHere = true;
            Query = text;
            if (_timer != null)
                _timer.Start();
        }

        /// <summary>
        /// Also cancels a running MIL request, so an owner can halt both the scheduled and the
        /// pending search.
        /// </summary>
        public void StopTimer()
        {
            if (MILSuggest != null)
                MILSuggest.CancelGetSuggestionResults();

            _timer.Stop();
        }

        /// <summary>
        /// Makes SetResults discard the current search's results; the next StartTimer clears the
        /// flag.
        /// </summary>
        public void IgnoreResults()
        {
            _overrideDisplayOnReturn = true;
        }

        /// <summary>
        /// Only a null argument selects the whole editable text; a call with a text composition
        /// changes nothing.
        /// </summary>
        public void PrepForEdit(TextCompositionEventArgs e)
        {
            if (e == null)
            {
                var tbx = GetTemplateChild("PART_EditableTextBox") as TextBox;
                if (tbx != null)
                    tbx.SelectAll();
            }
        }
    }
}
