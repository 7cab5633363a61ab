/*
 * Runs a caller-supplied SearchAction as the user types, either on every text change or throttled
 * through a lazily created DispatcherTimer. OnTextChanged is the entry point: it decides whether
 * to search now, starts the timer, and updates the magnifier, the clear button and HasText. The
 * tick handler and OnTextChanged share the HasTextChanged flag. The parameterless PerformSearch
 * resets that flag after pushing the bound text to its source and invoking the action. Dispose
 * detaches the tick handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Core.UI.Extended;
using Core.Sys.NoRes;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.UI.Proj {
    public partial class SearchBox : UserControl, IDisposable {
        private const double DEFAULT_TIMER_DELAY = 1.0;
        private DispatcherTimer _timer;
    
        /// <summary>
        /// Set on each text change and cleared by every search; the tick handler uses it to choose
        /// between searching again and stopping the timer.
        /// </summary>
        private bool HasTextChanged { get; set; }
    
        public Color BackgroundColor {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        [NotNull]
        public static DependencyProperty BackgroundColorProperty =
            DependencyProperty.Register("BackgroundColor", typeof(Color), typeof(SearchBox),
            new PropertyMetadata(Color.FromRgb(169, 169, 169))); //dark gray

        public Color BorderColor {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        [NotNull]
        public static DependencyProperty BorderColorProperty
            = DependencyProperty.Register(
                "BorderColor",
                typeof(Color),
                typeof(SearchBox),
                new PropertyMetadata(Color.FromRgb(0, 0, 0)));//Black : black

        public double Width {
            get { return (double)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }

        [NotNull]
        public static DependencyProperty WidthProperty
            = DependencyProperty.Register(
                "Width",
                typeof(double),
                typeof(SearchBox),
                new PropertyMetadata(125.0));//double : default 125.0

        public Thickness BorderThickness {
            get { return (Thickness)GetValue(BorderThicknessProperty); }
            set { SetValue(BorderThicknessProperty, value); }
        }

        [NotNull]
        public static DependencyProperty BorderThicknessProperty
            = DependencyProperty.Register(
                "BorderThickness",
                typeof(Thickness),
                typeof(SearchBox),
                new PropertyMetadata(new Thickness(2)));//Thickness : thinkness (2)

        public string Text {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        [NotNull]
        public static DependencyProperty TextProperty
            = DependencyProperty.Register(
                "Text",
                typeof (string),
                typeof (SearchBox),
                new UIPropertyMetadata(string.Empty));// string, default (empty string)

        /// <summary>
        /// Read-only to callers and refreshed in OnTextChanged from whether the box text is
        /// non-empty; it reads false until the first change, since no default is registered.
        /// </summary>
        public bool HasText {
            get { return (bool)GetValue(HasTextProperty); }
            private set { SetValue(HasTextProperty, value); }
        }

        [NotNull]
        public static DependencyProperty HasTextProperty
            = DependencyProperty.Register(
                "HasText",
                typeof (bool),
                typeof (SearchBox));//bool

        public static DependencyProperty HintTextProperty
            = DependencyProperty.Register("HintText", typeof(string), typeof(SearchBox),
                new UIPropertyMetadata(null));


        public static DependencyProperty HintTextColorProperty
            = DependencyProperty.Register("HintTextColor", typeof(Brush), typeof(SearchBox),
                new UIPropertyMetadata(new SolidColorBrush(Colors.LightGray)));

        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        public Brush HintTextColor
        {
            get { return (Brush)GetValue(HintTextColorProperty); }
            set { SetValue(HintTextColorProperty, value); }
        }

        /// <summary>
        /// Created on first use, so the interval comes from SearchDelay at that moment; changing
        /// SearchDelay afterwards leaves this timer's interval as it was.
        /// </summary>
        private DispatcherTimer Timer {
            get {
                if (_timer == null) {
                    _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(SearchDelay) };
                    _timer.Tick += PerformSearch;
                }
                return _timer;
            }
        }

        public static DependencyProperty SearchActionProperty
            = DependencyProperty.Register("SearchAction", typeof(Action), typeof(SearchBox),
                new UIPropertyMetadata(null)); //action

        public Action SearchAction {
            get { return (Action)GetValue(SearchActionProperty); }
            set { SetValue(SearchActionProperty, value); }
        }

        /// <summary>
        /// Lock &amp; uses one timer for search
        /// </summary>
        public static DependencyProperty DelaySearchProperty
            = DependencyProperty.Register("DelaySearch", typeof(bool), typeof(SearchBox),
            new UIPropertyMetadata(true)); //bool true/false

        /// <summary>
        /// When true, typing searches at once on the first keystroke and then at most once per
        /// SearchDelay seconds; when false, every text change searches immediately.
        /// </summary>
        public bool DelaySearch {
            get { return (bool)GetValue(DelaySearchProperty); }
            set { SetValue(DelaySearchProperty, value); }
        }

        public static DependencyProperty SearchDelayProperty
            = DependencyProperty.Register("SearchDelay", typeof(double), typeof(SearchBox),
                new PropertyMetadata(DEFAULT_TIMER_DELAY)); //double

        public double SearchDelay {
            get { return (double)GetValue(SearchDelayProperty); }
            set { SetValue(SearchDelayProperty, value); }
        }

        #region Initialization
        public SearchBox() {
            InitializeComponent();
        }

        #endregion Initialization

        /// <summary>
        /// Detaches the tick handler so later ticks no longer reach PerformSearch.
        /// </summary>
        public void Dispose() {
            if (_timer != null)
                _timer.Tick -= PerformSearch;
        }

        #region UI Events
        /// <summary>
        /// Clearing changes the text, which raises TextChanged, so the usual search and visibility
        /// updates follow from OnTextChanged.
        /// </summary>
        private void OnClearClicked(object sender, RoutedEventArgs e) {
            _searchTB.Clear();
        }

        public bool HasFocus() {
            return _searchTB.IsFocused;
        }

        public void SelectAll(bool overrideFocus = true) {
            // We don't want to steal the focus from whatever we last had focus on if we shouldn't be
            if (!overrideFocus && !_searchTB.IsFocused)
                return;

            // We need to switch the focus and all before the Select command executes below or we only
            // select the last last, currently focused, character callapsing the control on  selection
            Dispatcher.BeginInvoke(new Action(() => {
                _searchTB.Focus();
                _searchTB.SelectAll();
            }), System.Windows.Threading.DispatcherPriority.Loaded);
        }

        private void OnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs) {
            var textBox = sender as TextBox;
            if (textBox == null)
                return;
            if (DelaySearch) {
                // A search runs here only while the timer is idle: search at once for the leading
                // keystroke and start the timer; while it runs, changes only set HasTextChanged
                // for the next tick. Example with SearchDelay 1.0: typing "a" at 0 s searches and
                // starts the timer, "b" at 0.4 s only flags, the tick at 1.0 s searches "ab", and
                // the tick at 2.0 s sees no change and stops.
                if (!Timer.IsEnabled == true) {
                    PerformSearch();
                    Timer.Start();
                }
            }
            else {
                PerformSearch();
            }

            var newText = textBox.Text;
            // This is set after any search above, so even the keystroke that started the timer
            // leaves the flag true, and the first tick searches once more.
            HasTextChanged = true;
            // The magnifier and the clear button swap places: empty text shows the magnifier, and
            // any text shows the clear button.
            _magImg.Visibility = string.IsNullOrEmpty(newText) ? Visibility.Visible : Visibility.Collapsed;
            _clearBtn.Visibility = !string.IsNullOrEmpty(newText) ? Visibility.Visible : Visibility.Collapsed;
            HasText = !string.IsNullOrEmpty(newText);
        }

        private void PerformSearch() {
            // Pushes the TextBox text to its bound source first, so a binding that would otherwise
            // update only on lost focus is current when SearchAction reads it.
            var bindingExpression = _searchTB.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression != null) 
                bindingExpression.UpdateSource();
            if (SearchAction != null)
                SearchAction();
            HasTextChanged = false;
        }

        /// <summary>
        /// Tick handler: it searches once per interval while the text keeps changing and stops the
        /// timer after the first interval with no change, so the next keystroke again searches
        /// immediately.
        /// </summary>
        private void PerformSearch(object sender, EventArgs eventArgs) {
            var timer = sender as DispatcherTimer;
            if (timer == null)
                return;
            if (!HasTextChanged) {
                timer.Stop();
            }
            else {
                PerformSearch();
            }
        }
        #endregion UI Events
    }
}
