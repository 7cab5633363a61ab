namespace Ixrerio.UI.Low
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Collections;
    using System.Windows.Input;
    using MP.Low;
    using Core.Sys;
    using Telerik.Windows.Controls;
    using Data.ProjDoc;
    using Core.UI;
    // Core.UI has a Line control too; the strip draws WPF shape lines.
    using Line = System.Windows.Shapes.Line;

    /// <summary>
    ///   Navigation control.
    /// </summary>
    public class TabStrip : UserControl
    {
        #region Constant members

        /// <summary>
        /// Stroke thickness of every line made by L, and the one-pixel inset used for tab corners
        /// and button highlight rectangles.
        /// </summary>
        private const double BORDER_THICKNESS = 1.0;
        /// <summary>
        /// Left margin given to every link label except the first one.
        /// </summary>
        private const double BETWEEN_TABS     = 10.0;
        /// <summary>
        /// Gap left before each tab's background; ArrangeTab reserves it on both sides of the
        /// label, so a tab slot is its label width plus 20.
        /// </summary>
        private const double HORIZONTAL_BUFFER = 10.0;
        /// <summary>
        ///   Height of a single tab item.
        /// </summary>
        public const double  TAB_HEIGHT       = 20.0;
        /// <summary>
        /// Height of the button row under the tabs; Initialize also uses it as _tabBase when there
        /// is no quick-access callback, which puts the tabs at y 10..30.
        /// </summary>
        private const double BUTTON_STRIP_HEIGHT = 30.0;
        public const string DONT_REMOVE__ONLY_HIDE_TAG = "DoNotRemove_HideOnly";
        #endregion

        #region Fields

        /// <summary>
        ///   Container for actual content.
        /// </summary>
        Panel            _panel;
        /// <summary>
        ///   Layout container.
        /// </summary>
        readonly Grid             _grid;
        /// <summary>
        ///   All tab and button background and cool lines and shapes are rendered by canvas.
        /// </summary>
        readonly Canvas           _canvas; 
        /// <summary>
        /// Holds one LinkLabelView per TabStripLink, added in Initialize.
        /// </summary>
        readonly StackPanel       _linkPanel;
        /// <summary>
        /// Right-aligned row with the link labels followed by the status spinner, laid over the tab
        /// row inside the grid.
        /// </summary>
        readonly StackPanel       _rightSidePanel;
        /// <summary>
        ///   List of all defined main tabs.
        /// </summary>
        TabStripMainTab[]         _tabs;
        /// <summary>
        /// Fills the tab area from y 0 to _tabBase across the full width.
        /// </summary>
        readonly Rectangle        _background; 
        /// <summary>
        /// Shaded band behind the selected tab's context tabs; UpdateTabStates sizes it and
        /// collapses it when no context tab label is visible.
        /// </summary>
        readonly Rectangle        _context; 
        /// <summary>
        /// Background of the page-button and command row, starting at _tabBase; collapsed when the
        /// selected tab is the backstage or has no buttons.
        /// </summary>
        readonly Rectangle        _buttonStripBackground;

        /// <summary>
        /// Short connector between the end of the main tabs and the start of the context tabs; it
        /// is made on the first Arrange and shown only while a context tab label is visible.
        /// </summary>
        Line _betweenTabSetsLine;
        /// <summary>
        /// Base line from the end of the visible tabs to the right edge; UpdateTabStates moves both
        /// of its ends.
        /// </summary>
        Line       _lastLine;
        /// <summary>
        /// Line along the bottom of the strip at _totalHeight; Arrange stretches it to the current
        /// width.
        /// </summary>
        Line       _bottomLine;

        /// <summary>
        /// Main tab chosen by the latest SelectPageByIndices; the mouse-up handler compares against
        /// it so a click on the current tab does nothing.
        /// </summary>
        TabStripTab _lastSelTab;
        /// <summary>
        /// Tab reported as PreviousTab by TabChanged; HideOthersAndShow sets it to _lastSelTab
        /// after every page switch.
        /// </summary>
        TabStripTab _prevSelTab;

        /// <summary>
        /// Made once by DoRegenerateBackstageView and registered in _pages, so it is hidden and
        /// shown like any other page.
        /// </summary>
        RadRibbonBackstage _backstage;
        /// <summary>
        /// Null until the backstage is first selected; a non-null value means the host callback has
        /// already been started.
        /// </summary>
        ObservableCollection<TabStripBackstageItem> _backstageItems;

        /// <summary>
        /// Backstage item name queued by SelectBackstageItem while the backstage view doesn't exist
        /// yet; CheckForQueuedNavigation consumes it.
        /// </summary>
        string _backstageItemToNatigateTo;

        /// <summary>
        /// Host callback that fills the backstage item collection and calls the handler it is given
        /// when it is done.
        /// </summary>
        Action<ObservableCollection<TabStripBackstageItem>, EventHandler> _backstageInit;
        StatusSpinner _status;

        /// <summary>
        /// Every page Control this strip has shown; HideOthersAndShow removes all of them from the
        /// host panel before adding one, and PreparePage reuses them by exact runtime type.
        /// </summary>
        readonly List<Control> _pages = new List<Control>();

        /// <summary>
        /// Tells LazyInitPage how to initialize the next lazily supplied page; PreparePage sets it
        /// just before it calls a lazy init callback.
        /// </summary>
        TabStripInitType      _lazyInitType;

        /// <summary>
        /// Exists only when Initialize gets a quick-access callback; it sits at the canvas
        /// top-left, above the tabs.
        /// </summary>
        Panel _quickAccessToolBar;

        /// <summary>
        /// Strip height when the button row is shown: _tabBase plus BUTTON_STRIP_HEIGHT, 50 + 30 =
        /// 80, or 30 + 30 = 60 without quick access.
        /// </summary>
        double _tallHeight = 80;
        /// <summary>
        /// Y of the tab base line; tabs span from _tabBase - TAB_HEIGHT to _tabBase, so 30..50
        /// here, or 10..30 without quick access.
        /// </summary>
        double _tabBase = 50;
        /// <summary>
        /// Y of the bottom line; Initialize lowers it to 59 together with the other two heights.
        /// </summary>
        double _totalHeight = 79; // make up for borders
        #endregion

        #region Events

        /// <summary>
        /// Let's a host (other controller) know when a different tab is about to happen. 
        /// </summary>
        public event EventHandler<TabChangedEventArgs> TabChanging;
        /// <summary>
        /// Raised by SelectPageByIndices with the chosen main index, right after TabChanging.
        /// </summary>
        public event Action<int> SelectedIndexChanged;
        /// <summary>
        /// Raised with the text of a clicked main tab or page button that differs from the current
        /// one, before the switch takes place.
        /// </summary>
        public event Action<string> OnClickDifferentTab;
        /// <summary>
        /// Raised by HideOthersAndShow each time a page is put into the host panel.
        /// </summary>
        public event EventHandler<TabChangedEventArgs> TabChanged;
        #endregion

        /// <summary>
        /// Index of the first main tab whose Selected flag is set, or -1 if none is set; assigning
        /// it runs SelectPageByIndices with the tab's default sub-page.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                for (var i = 0; i < _tabs.Length; ++i)
                {
                    var tb = _tabs[i];
                    if (tb.Selected)
                    {
                        return i;
                    }
                }
                return -1;
            }

            set
            {
                SelectPageByIndices(value);
            }
        }

        /// <summary>
        /// Marks one main tab and a sub-index as selected, then raises TabChanging and
        /// SelectedIndexChanged, prepares the page, refills the tab-specific quick-access items and
        /// lays out command controls, in that order. The sub-index applies to both the context tabs
        /// and the page buttons of the chosen tab. Returns the shown page, or null for the
        /// backstage or when PreparePage creates nothing.
        /// </summary>
        public Control SelectPageByIndices(int mainIndex = 0, int? incomingSubIndex = null)
        {
            // Negative indexes become 0, so -3 selects the first tab.
            mainIndex = Math.Max(0, Math.Min(mainIndex, _tabs.Length));

            TabStripMainTab selTab = null;
            for (var i = 0; i < _tabs.Length; ++i)
            {
                var tb = _tabs[i];
                if (i == mainIndex) 
                {
                    int subIndex;

                    if (incomingSubIndex.HasValue)
                    {
                        // An explicit sub-index is clamped to the longer of Pages and ContextTabs:
                        // with 3 pages, no context tabs and 7 requested, min(7, 2) gives 2; when
                        // both lists are empty the result is 0. The clamped value is stored as the
                        // tab's default, so a later plain selection returns to it.
                        subIndex = Math.Max(0, Math.Min(incomingSubIndex.Value, Math.Max(tb.Pages.Length, tb.ContextTabs.Length) - 1));
                        SysAction.RunAction(tb.SetDefaultSubTabIndex, subIndex);
                    }
                    else
                    {
                        // Without an explicit index, the tab's own default is asked for with null
                        // as the fallback, and a null answer becomes 0.
                        incomingSubIndex = SysFunc.RunFunc(tb.GetDefaultSubTabIndex, (int?) null);
                        subIndex = incomingSubIndex.GetValueOrDefault(0);
                    }

                    selTab = tb;
                    tb.Selected = true;
                    // The old _lastSelTab moves to _prevSelTab so that TabChanged can name the tab
                    // the user came from.
                    _prevSelTab = _lastSelTab;
                    _lastSelTab = tb;

                    // The other tabs lose selection; a page button that was selected under them
                    // gets its Leave handler, and all their buttons become Hidden.
                    foreach (var otherTb in _tabs)
                    {
                        if (tb != otherTb)
                        {
                            DeselectTab(otherTb);
                        }
                    }

                    // The backstage, or a tab with neither page buttons nor command controls,
                    // shrinks the strip to _tabBase and hides the button row; any other tab grows
                    // the strip to _tallHeight so the row shows.
                    if (tb.IsBackstage || (tb.Pages.Length == 0 && tb.CommandControls.Length == 0))
                    {
                        _background.Height = _tabBase;
                        _buttonStripBackground.Visibility = Visibility.Collapsed;
                        _canvas.Height = _tabBase;
                        Height = _tabBase;

                    }
                    else
                    {
                        _background.Height = _tabBase;
                        _buttonStripBackground.Visibility = Visibility.Visible;
                        _canvas.Height = _tallHeight;
                        Height = _tallHeight; 
                    }

                    // The same subIndex drives both loops, so index 1 selects the second context
                    // tab and the second page button.
                    for (var j = 0; j < tb.ContextTabs.Length; ++j)
                    {
                        var ctb = tb.ContextTabs[j];
                        ctb.Selected = (j == subIndex); // if no subIndex, then dftlSubindex defaults to 0
                    }

                    for (var j = 0; j < tb.Pages.Length; ++j)
                    {
                        var ts = tb.Pages[j];
                        ts.State = (j == subIndex) ? TabStripButtonState.Selected : TabStripButtonState.Normal;
                    }

                    // Command controls are reset to Normal, which also brings back any that a
                    // HidesCommandControls page had set to Hidden.
                    for (var j = 0; j < tb.CommandControls.Length; ++j)
                    {
                        var cc = tb.CommandControls[j];
                        cc.State = TabStripButtonState.Normal;
                    }
                }
                else
                {
                    tb.Selected = false;
                }
            }

            Control page = null;
            if (selTab != null)
            {
                // TabChanging carries only the new tab's text; it runs after the selection flags
                // changed but before any page is prepared.
                var handler = TabChanging;
                if (handler != null)
                {
                    handler(this, new TabChangedEventArgs { CurrentTab = selTab.Text });
                }

                var selChangedHandler = SelectedIndexChanged;
                if (selChangedHandler != null)
                {
                    selChangedHandler(mainIndex);
                }

                // The page comes from the backstage first, then from the Selected page button, and
                // otherwise from the main tab's own PageType.
                if (selTab.IsBackstage)
                {
                    PrepareBackstage();
                }
                else if (selTab.Pages.Length > 0)
                {
                    // Only the button marked Selected above is prepared; PreparePage can change
                    // the type through its ref argument, and the type is written back so later
                    // selections reuse the same page instance.
                    foreach (var ts in selTab.Pages)
                    {
                        if (ts.State == TabStripButtonState.Selected)
                        {
                            var type = ts.PageType;
                            page = PreparePage(ref type, ts, ts.InitType, ts.DataContext, ts.LazyInit, ts.Refresh);
                            ts.PageType = type;
                        }
                    }
                }
                else
                {
                    var type = selTab.PageType;
                    page = PreparePage(ref type, null, selTab.InitType, selTab.DataContext, selTab.LazyInit, selTab.Refresh);
                    selTab.PageType = type;

                    // For a tab without page buttons, the first context tab's command runs with
                    // its CommandParameter each time the tab is selected, without a CanExecute
                    // check.
                    if (selTab.ContextTabs.Length > 0)
                    {
                        var ct = selTab.ContextTabs[0];
                        var cm = ct.Command;
                        if (cm != null)
                        {
                            cm.Execute(ct.CommandParameter);
                        }
                    }
                }

                // The tab-specific quick-access panel is emptied and then refilled by the tab's
                // OverrideQuickAccess, so items never carry over from the previous tab.
                if (TabSpecificQuickAccessToolBar != null)
                {
                    TabSpecificQuickAccessToolBar.Children.Clear();
                    if (selTab.OverrideQuickAccess != null)
                    {
                        selTab.OverrideQuickAccess(TabSpecificQuickAccessToolBar);
                    }
                }
                // Command controls are placed immediately here, because the delayed placement
                // scheduled by ArrangeTab happens only after an arrange pass.
                ArrangeCommandControls(selTab);
            }

            return page;
        }

        /// <summary>
        /// Resets a main tab that is losing selection: its context tabs are unselected, the
        /// selected page button's Leave is raised with this strip as sender, and every page button
        /// and command control becomes Hidden.
        /// </summary>
        void DeselectTab(TabStripMainTab otherTb)
        {
            otherTb.Selected = false;
            foreach (var ctb in otherTb.ContextTabs)
            {
                ctb.Selected = false;
            }

            foreach (var ts in otherTb.Pages)
            {
                var handler = ts.Leave;
                if ((ts.State == TabStripButtonState.Selected) &&
                    (handler != null))
                {
                    handler(this, EventArgs.Empty);
                }

                ts.State = TabStripButtonState.Hidden;
            }

            foreach (var cc in otherTb.CommandControls)
            {
                cc.State = TabStripButtonState.Hidden;
            }
        }

        /// <summary>
        /// Index of the Selected page button inside the first selected main tab; -1 when no tab is
        /// selected or none of its buttons is Selected, which includes tabs with no page buttons.
        /// </summary>
        public int SubSelectedIndex
        {
            get
            {
                foreach (var tb in _tabs)
                {
                    if (tb.Selected)
                    {
                        for (var i = 0; i < tb.Pages.Length; ++i)
                        {
                            var ts = tb.Pages[i];
                            if (ts.State == TabStripButtonState.Selected)
                            {
                                return i;
                            }
                        }
                        break;
                    }
                }

                return -1;
            }
        }

        /// <summary>
        ///   Get the panel that comes next to the tab strip to be used as QuickAccessToolBar-like functionality.  
        /// </summary>
        [CanBeNull] // when not specified, there's the old look
        public Panel TabSpecificQuickAccessToolBar { get; private set; }

        /// <summary>
        /// Spinner made in the constructor and placed after the link labels in the right-side row.
        /// </summary>
        [CanBeNull]
        public StatusSpinner StatusSpinner
        {
            get
            {
                return _status;
            }
        }

        #region CleanUp and top-level initializations

        /// <summary>
        /// Detaches the canvas mouse handlers, lets each tab clean up its own controls, and drops
        /// the tabs and the page list. Afterwards Rearrange and UpdateTabStates return early
        /// because _tabs is null; the pages are forgotten but are not removed from the host panel.
        /// </summary>
        public void CleanUp()
        {
            _canvas.MouseMove -= _canvas_MouseMove;
            _canvas.MouseLeave -= _canvas_MouseMove;
            _canvas.MouseLeftButtonDown -= _canvas_MouseDown;
            _canvas.MouseLeftButtonUp -= _canvas_MouseUp;
            if (_tabs != null)
            {
                foreach (var tb in _tabs)
                {
                    if (tb != null)
                    {
                        tb.CleanUpControl();
                    }
                }
                _tabs = null;
            }
            _pages.Clear();
        }

        /// <summary>
        /// Builds everything that doesn't depend on the tab model. Canvas children draw in
        /// insertion order, so the two backgrounds and the _context band added here lie beneath
        /// every tab and button visual added later.
        /// </summary>
        public TabStrip()
        {
            _grid = new Grid();
            Content = _grid;

            _canvas = new Canvas();
            _grid.Children.Add(_canvas);
            Background = TabStripResources.Current.TabBackgroundBrush;

            _background = new Rectangle();
            _background.Fill = TabStripResources.Current.BackgroundBrush;
            _canvas.Children.Add(_background);

            _buttonStripBackground = new Rectangle();
            _buttonStripBackground.Fill = TabStripResources.Current.TabBackgroundBrush;
            _canvas.Children.Add(_buttonStripBackground);

            _context = new Rectangle();
            _context.StrokeThickness = 2.0;
            _context.Fill = TabStripResources.Current.ContextBrush;
            _canvas.Children.Add(_context);

            _canvas.MouseMove += _canvas_MouseMove;
            // MouseLeave goes through the move handler as well; the position reported on leaving
            // normally lies outside every hit box, so hover highlights clear.
            _canvas.MouseLeave += _canvas_MouseMove;
            _canvas.MouseLeftButtonDown += _canvas_MouseDown;
            _canvas.MouseLeftButtonUp += _canvas_MouseUp;

            _status = new StatusSpinner {Name = "_statusSpinner", TakeUpSpaceWhenNotShown = true, Margin = new Thickness(10, 0, 0, 0)};

            _linkPanel = new StackPanel
                             {
                                 HorizontalAlignment = HorizontalAlignment.Right,
                                 Orientation = Orientation.Horizontal,
                             };

            // The top margin uses _tabBase as it is at construction, 50 - 20 = 30, which lines the
            // row up with the tab labels in the quick-access layout.
            _rightSidePanel = new StackPanel
                                  {
                                      HorizontalAlignment = HorizontalAlignment.Right,
                                      Orientation = Orientation.Horizontal,
                                      VerticalAlignment = VerticalAlignment.Top,
                                      Margin = new Thickness(0, _tabBase - TAB_HEIGHT, 0, 0),
                                      Height = TAB_HEIGHT,
                                  };

            _rightSidePanel.Children.Add(_linkPanel);
            _rightSidePanel.Children.Add(_status);
            _grid.Children.Add(_rightSidePanel);

            // In the designer, sample tabs are built so the control shows content without a host.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                SetupDesign();
            }
        }

        /// <summary>
        ///   Init needed during the declaration of the controll -- the stuff right under the normal construtor.
        /// </summary>
        public void Initialize(
            [NotNull] Panel panel,
            [NotNull] TabStripMainTab[] tabs,
            [NotNull] TabStripLink[] links,
            [NotNull] Action<ObservableCollection<TabStripBackstageItem>, EventHandler> backstageInit,
            [CanBeNull] QuickAccessInit defaultQuickAccess)
        {
            // Must run once before the first layout pass and before any selection. The height
            // choice comes first because BuildTab reads _tabBase to place each tab.
            if (defaultQuickAccess != null)
            {
                // The default quick-access items come first, and the tab-specific panel is
                // appended as the last child, so per-tab items appear after them.
                _quickAccessToolBar = new StackPanel { Orientation = Orientation.Horizontal, Name = "_quickAccessToolBar"};
                defaultQuickAccess(_quickAccessToolBar);

                TabSpecificQuickAccessToolBar = new StackPanel { Orientation = Orientation.Horizontal, Name = "TabSpecificQuickAccessToolBar" };
                _quickAccessToolBar.Children.Add(TabSpecificQuickAccessToolBar);

                _canvas.Children.Add(_quickAccessToolBar);
                Canvas.SetLeft(_quickAccessToolBar, 0);
                Canvas.SetTop(_quickAccessToolBar, 0);
            }
            else // there's no quickaccess list
            {
                // Without quick access the strip loses its top 20 pixels: tabs move from 30..50 to
                // 10..30, and the tall and bottom-line heights drop by the same amount.
                _tallHeight = 60;
                _tabBase = BUTTON_STRIP_HEIGHT;
                _totalHeight = 59;
            }

            _panel = panel;
            _tabs = tabs;
            _backstageInit = backstageInit;

            // Builds the label, background and button visuals for each main tab and for its
            // context tabs; their positions come later from Arrange.
            foreach (var tab in _tabs)
            {
                BuildTab(tab);

                foreach (var ctb in tab.ContextTabs)
                {
                    BuildTab(ctb);
                }
            }

            {
                // The first link sits flush and each later one gets a BETWEEN_TABS left margin;
                // each link model keeps its LinkLabelView in UiComponent.
                bool isFirst = true;
                foreach (var ts in links)
                {
                    var linkCtrl = new LinkLabelView
                                  {
                                      Text = ts.Text,
                                      VerticalAlignment = VerticalAlignment.Center,
                                      LinkCommand = ts.Command,
                                      LinkCommandParameter = ts.CommandParameter,
                                      Margin = new Thickness((isFirst ? 0 : BETWEEN_TABS),  0, 0, 0),
                                  };
                    isFirst = false;
                    ts.UiComponent = linkCtrl;
                    _linkPanel.Children.Add(linkCtrl);
                }
            }
        }

        /// <summary>
        /// Receives a page supplied through a lazy init callback. It sets the DataContext or calls
        /// Initialize according to the _lazyInitType that PreparePage set, registers the page in
        /// _pages and shows it. For any other _lazyInitType the page is registered and shown
        /// without initialization.
        /// </summary>
        public void LazyInitPage([NotNull] Control control, [NotNull] object dataContext)
        {
            switch (_lazyInitType)
            {
                case TabStripInitType.DataContext:
                    control.DataContext = dataContext;
                    break;
                case TabStripInitType.Initialize:
                    InitializePage(control, dataContext);
                    break;
                default:
                    /* Nothing to be done */
                    break;
            }

            _pages.Add(control);

            HideOthersAndShow(control);
        }

        /// <summary>
        /// Finds the main tab by exact Text; an empty or null subPage selects it with its default
        /// sub-page. For a backstage tab, only the named backstage item is selected and null is
        /// returned; the main selection is left as it is. Otherwise page buttons are matched by
        /// Text before context tabs, and the matching position is passed on as the shared
        /// sub-index. If nothing matches, the method returns null and changes nothing.
        /// </summary>
        public Control SelectPageByName(string mainPage, string subPage = "")
        {
            for (var i = 0; i < _tabs.Length; ++i)
            {
                var tab = _tabs[i];
                if (tab.Text == mainPage)
                {
                    if (String.IsNullOrEmpty(subPage))
                    {
                        return SelectPageByIndices(i);
                    }

                    if (tab.IsBackstage)
                    {
                        return SelectBackstageItem(subPage);
                    }
                    else
                    {
                        for (var j = 0; j < tab.Pages.Length; ++j)
                        {
                            var ts = tab.Pages[j];
                            if (ts.Text == subPage)
                            {
                                return SelectPageByIndices(i, j);
                            }
                        }

                        for (var j = 0; j < tab.ContextTabs.Length; ++j)
                        {
                            TabStripContextTab tc = tab.ContextTabs[j];
                            if (tc.Text == subPage)
                            {
                                return SelectPageByIndices(i, j);
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// True only when the Selected page button of the selected main tab has a PageType exactly
        /// equal to subPageType. A derived type doesn't match, and a button whose page was never
        /// created (null PageType) gives false.
        /// </summary>
        public Boolean IsSelected([NotNull] Type subPageType)
        {
            int mainIndex = SelectedIndex;
            if (MathUtilities.IsInRange(mainIndex, 0, _tabs.Length))
            {
                var tb = _tabs[mainIndex];
                if (tb != null)
                {
                    int subIndex = SubSelectedIndex;
                    if (MathUtilities.IsInRange(subIndex, 0, tb.Pages.Length))
                    {
                        var ts = tb.Pages[subIndex];
                        if ((ts != null) && (ts.PageType != null))
                        {
                            return ts.PageType == subPageType;
                        }
                    }
                }
            }
            return false;
        }
        #endregion
        
        /// <summary>
        /// Raises Leave on the selected page button of the selected main tab with this strip as
        /// sender, without changing any selection state.
        /// </summary>
        public void CloseOpenTab()
        {
            var selected = _tabs.FirstOrDefault(x => x.Selected);
            if (selected != null)
            {
                var tabInnerSelected = selected.Pages.FirstOrDefault(x => x.State == TabStripButtonState.Selected);
                if ((tabInnerSelected != null) && (tabInnerSelected.Leave != null))
                {
                    var innerTabLeave = tabInnerSelected.Leave;
                    if (innerTabLeave != null)
                    {
                        innerTabLeave(this, EventArgs.Empty);
                    }
                }
            }
        }

        #region Simulate (setup for Designer)

        /// <summary>
        /// Design-time sample with a backstage tab, a tab with page and command buttons, and tabs
        /// with context tabs. Initialize gets no panel, backstage callback or quick access here, so
        /// the shorter layout is used.
        /// </summary>
        void SetupDesign()
        {
            var tabS = new[]
                           {
new TabStripMainTab {Text = "Estimate", IsBackstage = true},

new TabStripMainTab
{
    Text = "Control Center",
    Selected = true,
    Pages = new[]
    {
        new TabStripPageButton {Text = "Dashboard", State = TabStripButtonState.Selected},
        new TabStripPageButton {Text = "Preferences"},
    },
    CommandControls = new TabStripControl[]
    {
        new TabStripCommandButton {Text = "Data Transfer"},
        new TabStripCommandButton {Text = "Connect"},
    },
},

new TabStripMainTab
{
    Text = "Projects",
    ContextTabs = new[]
    {
        new TabStripContextTab {Text = "Project Tools"},
        new TabStripContextTab {Text = "Project Tools"},
    },
},

new TabStripMainTab {Text = "Price List"},

new TabStripMainTab
{
    Text = "Project Management",
    ContextTabs = new[]
                      {
                          new TabStripContextTab {Text = "Project Management Tools"},
                      },
},
                           };

            var linkS = new[] {new TabStripLink {Text = "Log Out"},};
            Initialize(null, tabS, linkS, null, null);
        }

        /// <summary>
        /// Creates a tab's label TextBlock and its TAB_HEIGHT background rectangle at the tab row's
        /// y; the x positions are left to ArrangeTab. Main tabs also build their page buttons and
        /// command controls here. Backstage tabs get white text on the application tab brush.
        /// </summary>
        private void BuildTab([NotNull] TabStripTab tab)
        {
            bool isBackstage = tab is TabStripMainTab && ((TabStripMainTab)tab).IsBackstage;

            var ctrl = new TextBlock
                           {
                               Text = tab.Text,
                               Foreground = isBackstage ? TabStripResources.Current.WhiteBrush : TabStripResources.Current.FontBrush
                           };

            tab.UiComponent = ctrl;

            tab.Background = new Rectangle();
            tab.Background.Fill = isBackstage ? TabStripResources.Current.AppTabBackgroundBrush : TabStripResources.Current.TabBackgroundBrush;
            tab.Background.Height = TAB_HEIGHT; 
            Canvas.SetTop(tab.Background, _tabBase - TAB_HEIGHT);

            Canvas.SetLeft(ctrl, 0.0);
            // The label sits 2 pixels below the top of its background, for example y 32 when
            // _tabBase is 50.
            Canvas.SetTop(ctrl, _tabBase - TAB_HEIGHT + 2);
            _canvas.Children.Add(tab.Background);
            _canvas.Children.Add(ctrl);


            var mainTab = tab as TabStripMainTab;
            if (mainTab != null)
            {
                foreach (var button in mainTab.Pages)
                {
                    BuildButton(button);
                }

                foreach(var command in mainTab.CommandControls)
                {
                    BuildItem(command);
                }
            }
        }

        /// <summary>
        /// A command control that isn't a TabStripButton must already carry its own UiComponent,
        /// which is added to the canvas as it is; buttons get built visuals instead.
        /// </summary>
        private void BuildItem([NotNull] TabStripControl b)
        {
            var item = b as TabStripButton;
            if (item == null)
            {
                b.UiComponent.Margin = new Thickness(0, 2, 0, 0);
                _canvas.Children.Add(b.UiComponent);
            }
            else
            {
                BuildButton(item);
            }
        }

        /// <summary>
        /// A button is made of three canvas children: a rounded border rectangle, a rounded white
        /// highlight rectangle over it, and the label on top. AdjustButton sizes and places all
        /// three later.
        /// </summary>
        private void BuildButton([NotNull] TabStripButton b)
        {
            b.BackgroundRect = new Rectangle();
            b.BackgroundRect.Stroke = TabStripResources.Current.BorderBrush;
            b.BackgroundRect.RadiusX = 3.0;
            b.BackgroundRect.RadiusY = 3.0;
            _canvas.Children.Add(b.BackgroundRect);

            b.HighlightRect = new Rectangle();
            b.HighlightRect.Stroke = TabStripResources.Current.WhiteBrush;
            b.HighlightRect.RadiusX = 3.0;
            b.HighlightRect.RadiusY = 3.0;
            _canvas.Children.Add(b.HighlightRect);

            b.UiComponent = new TextBlock
                                {
                                    Text = b.Text,
                                    Foreground = TabStripResources.Current.FontBrush,
                                    Margin = new Thickness(0, 2, 0, 0),
                                };
            _canvas.Children.Add(b.UiComponent);
        }


        #endregion

        #region Events overrides

        /// <summary>
        ///   Window or container resized.
        /// </summary>
        void Rearrange(double width)
        {
            // Layout passes can start before Initialize has supplied tabs, so nothing happens
            // until then.
            if (_tabs != null)
            {
                Arrange(width);
                UpdateTabStates();
            }
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // A size change relays out the strip at the new width.
            Rearrange(sizeInfo.NewSize.Width);
        }


        protected override Size ArrangeOverride(Size finalSize)
        {
            // Each arrange pass relays out the strip at the width the base arrange returned.
            var answer = base.ArrangeOverride(finalSize);
            Rearrange(answer.Width);
            return answer;
        }

        /// <summary>
        /// Mouse down gives only pressed feedback inside the selected tab. The first unselected
        /// page button under the pointer is marked Selected, and each visible command control is
        /// marked Selected when hit and Normal otherwise. The page switch waits for mouse up, which
        /// relies on this mark.
        /// </summary>
        void _canvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var pos = e.GetPosition(_canvas);

            double tx, ty, tw;

            foreach (var tb in _tabs)
            {
                if (tb.Selected)
                {
                    foreach (var ts in tb.Pages)
                    {
                        tx = Canvas.GetLeft(ts.UiComponent);
                        ty = Canvas.GetTop(ts.UiComponent);
                        tw = ts.UiComponent.ActualWidth;

                        // A hit box runs across the label's ActualWidth from its left edge and
                        // TAB_HEIGHT down from its top: a label at left 15, top 55, 60 wide covers
                        // x 15..75 and y 55..75.
                        if ((pos.X >= tx) && (pos.X <= tx + tw) &&
                            (pos.Y >= ty) && (pos.Y <= ty + TAB_HEIGHT) &&
                            (ts.State != TabStripButtonState.Selected))
                        {
                            ts.State = TabStripButtonState.Selected;
                            break;
                        }
                    }

                    foreach(var cc in tb.CommandControls)
                    {
                        if (cc.State != TabStripButtonState.Hidden)
                        {
                            tx = Canvas.GetLeft(cc.UiComponent);
                            ty = Canvas.GetTop(cc.UiComponent);
                            tw = cc.UiComponent.ActualWidth;

                            if ((pos.X >= tx) && (pos.X <= tx + tw) &&
                                (pos.Y >= ty) && (pos.Y <= ty + TAB_HEIGHT))
                            {
                                cc.State = TabStripButtonState.Selected;
                            }
                            else
                            {
                                cc.State = TabStripButtonState.Normal;
                            }
                        }
                    }
                }
            }
            UpdateTabStates();
        }

        /// <summary>
        /// Mouse up performs the navigation. A hit on a main tab other than _lastSelTab selects it
        /// through SelectedIndex, and within the selected tab it handles hits on context tabs, page
        /// buttons and command buttons. Main tabs are tested in order, and the loop stops at the
        /// first main tab that is hit.
        /// </summary>
        void _canvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // the following resolves issue where tab strip stops responding to
            // key events after a mouse up event.
            var focusable = Focusable;
            Focusable = true;
            try
            {
                Focus();
            }
            catch (ArgumentNullException)
            {
                // no idea why, but that's what happens when you tab strip to focus
            }
            // Puts back the Focusable value that was in place before focus was forced.
            Focusable = focusable;

            var pos = e.GetPosition(_canvas);

            for (var i = 0; i < _tabs.Length; i++)
            {
                var tb = _tabs[i];
                double tx = Canvas.GetLeft(tb.UiComponent);
                double ty = Canvas.GetTop(tb.UiComponent);
                double tw = tb.UiComponent.ActualWidth;

                if ((pos.X >= tx) && (pos.X <= tx + tw) &&
                    (pos.Y >= ty) && (pos.Y <= ty + TAB_HEIGHT))
                {
                    // A click on the tab that is already selected does nothing more.
                    if (tb == _lastSelTab)
                    {
                        break;
                    }
                    // OnClickDifferentTab fires with the clicked tab's text before the switch.
                    SysAction.RunAction(OnClickDifferentTab, tb.Text);
                    SelectedIndex = i;
                    break;
                }

                if (tb.Selected)
                {
                    foreach (var ctb in tb.ContextTabs)
                    {
                        tx = Canvas.GetLeft(ctb.UiComponent);
                        // Context tabs share the main tab row, so the ty read from the main tab's
                        // label is reused.
                        tw = ctb.UiComponent.ActualWidth;

                        if ((pos.X >= tx) && (pos.X <= tx + tw) &&
                            (pos.Y >= ty) && (pos.Y <= ty + TAB_HEIGHT))
                        {
                            // Exactly one context tab stays selected, and its command runs with
                            // its parameter without a CanExecute check.
                            ctb.Selected = true;
                            foreach (var otherCtb in tb.ContextTabs)
                            {
                                if (ctb != otherCtb)
                                {
                                    otherCtb.Selected = false;
                                }
                            }
                            var cm = ctb.Command;
                            if (cm != null)
                            {
                                cm.Execute(ctb.CommandParameter);
                            }
                            break;
                        }
                    }

                    // pagesShown ends up as the HidesCommandControls of the last Selected button
                    // met before the loop stops; when the clicked button was also the one pressed,
                    // mouse down marked it Selected, so this is the clicked button's value.
                    var pagesShown = false;
                    for (var j = 0; j < tb.Pages.Length; ++j)
                    {
                        var ts = tb.Pages[j];
                        if (ts.State == TabStripButtonState.Selected)
                        {
                            pagesShown = ts.HidesCommandControls;
                        }

                        tx = Canvas.GetLeft(ts.UiComponent);
                        ty = Canvas.GetTop(ts.UiComponent);
                        tw = ts.UiComponent.ActualWidth;

                        if ((pos.X >= tx) && (pos.X <= tx + tw) &&
                            (pos.Y >= ty) && (pos.Y <= ty + TAB_HEIGHT))
                        {
                            // A click counts only if some other button is still Selected, which
                            // after a mouse down on a new button means the page shown until now.
                            // Clicking the page that is already shown finds no such button and
                            // stops here. In the accepted case the old page gets Leave, the tab
                            // stores j as its default sub-index, and every other button returns to
                            // Normal.
                            var clickAccepted = false;

                            foreach (var otherTs in tb.Pages)
                            {
                                if (ts != otherTs)
                                {
                                    if (otherTs.State == TabStripButtonState.Selected)
                                    {
                                        SysAction.RunAction(tb.SetDefaultSubTabIndex, j);
                                        SysAction.RunAction(OnClickDifferentTab, ts.Text);

                                        clickAccepted = true;

                                        var handler = otherTs.Leave;
                                        if (handler != null)
                                        {
                                            SysEventHandler.RunEvent(handler, otherTs, EventArgs.Empty);
                                        }
                                    }
                                    otherTs.State = TabStripButtonState.Normal;
                                }
                            }

                            if (!clickAccepted)
                            {
                                break;
                            }

                            ts.State = TabStripButtonState.Selected;

                            // The clicked page is prepared and shown, and its type is written back
                            // so the next visit reuses the same instance.
                            var type = ts.PageType;
                            PreparePage(ref type, ts, ts.InitType, ts.DataContext, ts.LazyInit, ts.Refresh);
                            ts.PageType = type;
                            break;
                        }
                    }

                    // If the page hides command controls, all of them are hidden. Otherwise a hit
                    // command button gets Highlight and its command runs when CanExecute allows,
                    // and other visible command buttons return to Normal. Non-button controls are
                    // left as they are.
                    foreach (var cc in tb.CommandControls)
                    {
                        if (pagesShown)
                        {
                            cc.State = TabStripButtonState.Hidden;
                        }
                        else if (cc.State != TabStripButtonState.Hidden)
                        {
                            var cb = cc as TabStripCommandButton;
                            if (cb != null)
                            {
                                tx = Canvas.GetLeft(cb.UiComponent);
                                ty = Canvas.GetTop(cb.UiComponent);
                                tw = cb.UiComponent.ActualWidth;

                                if ((pos.X >= tx) && (pos.X <= tx + tw) &&
                                    (pos.Y >= ty) && (pos.Y <= ty + TAB_HEIGHT))
                                {
                                    cb.State = TabStripButtonState.Highlight;
                                    var cmd = cb.Command;
                                    if (cmd != null)
                                    {
                                        if (cmd.CanExecute(cb.CommandParameter))
                                        {
                                            cmd.Execute(cb.CommandParameter);
                                        }
                                    }
                                }
                                else
                                {
                                    cb.State = TabStripButtonState.Normal;
                                }
                            }
                        }
                    }
                }
            }

            UpdateTabStates();
        }

        /// <summary>
        /// Recomputes hover state on every move. Main tabs and the selected tab's context tabs get
        /// Highlighted by hit test, and unselected page buttons switch between Highlight and
        /// Normal. Everything that belongs to an unselected main tab is hidden.
        /// </summary>
        void _canvas_MouseMove(object sender, MouseEventArgs e)
        {
            var pos = e.GetPosition(_canvas);

            double x, y, w;
            bool hide;

            foreach (var tb in _tabs)
            {
                x = Canvas.GetLeft(tb.UiComponent);
                y = Canvas.GetTop(tb.UiComponent);
                w = tb.UiComponent.ActualWidth;

                if ((pos.X >= x) && (pos.X <= x + w) &&
                    (pos.Y >= y) && (pos.Y <= y + TAB_HEIGHT))
                {
                    tb.Highlighted = true;
                }
                else
                {
                    tb.Highlighted = false;
                }

                if (tb.Selected)
                {
                    foreach (var ctb in tb.ContextTabs)
                    {
                        x = Canvas.GetLeft(ctb.UiComponent);
                        y = Canvas.GetTop(ctb.UiComponent);
                        w = ctb.UiComponent.ActualWidth;

                        if ((pos.X >= x) && (pos.X <= x + w) &&
                            (pos.Y >= y) && (pos.Y <= y + TAB_HEIGHT))
                        {
                            ctb.Highlighted = true;
                        }
                        else
                        {
                            ctb.Highlighted = false;
                        }
                    }

                    // hide takes HidesCommandControls from the Selected page button; the page loop
                    // finishes before the command controls are visited, so the order of the
                    // buttons doesn't matter.
                    hide = false;
                    foreach (var ts in tb.Pages)
                    {
                        if (ts.State == TabStripButtonState.Selected)
                        {
                            hide = ts.HidesCommandControls;
                        }
                        else
                        {
                            x = Canvas.GetLeft(ts.UiComponent);
                            y = Canvas.GetTop(ts.UiComponent);
                            w = ts.UiComponent.ActualWidth;

                            if ((pos.X >= x) && (pos.X <= x + w) &&
                                (pos.Y >= y) && (pos.Y <= y + TAB_HEIGHT))
                            {
                                ts.State = TabStripButtonState.Highlight;
                            }
                            else
                            {
                                ts.State = TabStripButtonState.Normal;
                            }
                        }
                    }

                    foreach (var cc in tb.CommandControls)
                    {
                        if (hide)
                        {
                            cc.State = TabStripButtonState.Hidden;
                        }
                        else
                        {
                            // Pressed (Selected) and Hidden command controls keep their state
                            // here; Hidden ones come back only through SelectPageByIndices.
                            if ((cc.State != TabStripButtonState.Hidden) &&
                                (cc.State != TabStripButtonState.Selected))
                            {
                                x = Canvas.GetLeft(cc.UiComponent);
                                y = Canvas.GetTop(cc.UiComponent);
                                w = cc.UiComponent.ActualWidth;

                                if ((pos.X >= x) && (pos.X <= x + w) &&
                                    (pos.Y >= y) && (pos.Y <= y + TAB_HEIGHT))
                                {
                                    cc.State = TabStripButtonState.Highlight;
                                }
                                else
                                {
                                    cc.State = TabStripButtonState.Normal;
                                }
                            }
                        }
                    }
                }
                else
                {
                    foreach (var ctb in tb.ContextTabs)
                    {
                        ctb.Highlighted = false;
                    }

                    foreach (var ts in tb.Pages)
                    {
                        ts.State = TabStripButtonState.Hidden;
                    }

                    foreach (var cc in tb.CommandControls)
                    {
                        cc.State = TabStripButtonState.Hidden;
                    }
                }
            }

            UpdateTabStates();
        }
        #endregion

        #region Arrange, ArrangeTab, ArrangeButton

        /// <summary>
        /// Positions the fixed backgrounds, then the main tabs from left to right starting at x 0
        /// on the base line at _tabBase; each ArrangeTab call returns the x where the next tab
        /// starts.
        /// </summary>
        void Arrange(double widthToUse)
        {
            double tb = 0.0; // tab breath -- The x value starting the next tab
            double ty = _tabBase; // tab line across

            // A NaN width falls back to the current ActualWidth.
            widthToUse = Double.IsNaN(widthToUse) ? ActualWidth : widthToUse;

            _background.Width = widthToUse;
            _background.Height = _tabBase;
            Canvas.SetLeft(_background, 0);
            Canvas.SetTop(_background, 0);
            
            _buttonStripBackground.Width = widthToUse;
            _buttonStripBackground.Height = BUTTON_STRIP_HEIGHT;
            Canvas.SetLeft(_buttonStripBackground, 0);
            Canvas.SetTop(_buttonStripBackground, _tabBase);

            foreach (var tab in _tabs)
            {
                tb = ArrangeTab(tab, tb, ty);
            }

            // The connector is made once, at the x reached on the first arrange, and runs
            // TAB_HEIGHT (20) further right along the base line; later arranges keep its
            // coordinates.
            if (_betweenTabSetsLine == null)
            {
                _betweenTabSetsLine = L(tb, ty, tb + TAB_HEIGHT, ty, TabStripResources.Current.BorderBrush);
            }

            {
                double mainTabX = tb;

                // Each main tab's context tabs start at the same x, 20 past the end of the main
                // tabs, so the sets overlap and SetSubTabState shows only those of the selected
                // tab. After the loop, tb is the end of the last tab's context tabs, or mainTabX +
                // 20 when that tab has none.
                foreach (var tab in _tabs)
                {
                    tb = mainTabX + TAB_HEIGHT; // This is the buffer between the main tabs
                                                // and where the context tabs show up

                    foreach (var ctb in tab.ContextTabs)
                    {
                        tb = ArrangeTab(ctb, tb, ty);
                    }
                }

                _context.Height = _tabBase;

                // Made once from the end of the context tabs; UpdateTabStates later moves both
                // ends.
                if (_lastLine == null)
                {
                    _lastLine = L(tb, ty, widthToUse, ty, TabStripResources.Current.BorderBrush);
                }

                if (_bottomLine == null)
                {
                    // Unlike the other lines, the bottom line follows the width on every arrange.
                    _bottomLine = L(0, _totalHeight, widthToUse, _totalHeight, TabStripResources.Current.BorderBrush);
                }
                else
                {
                    _bottomLine.X2 = widthToUse;
                }
                
            }
        }

        /// <summary>
        /// Places one tab's background and label starting at lastX and returns the next start,
        /// lastX plus the label width plus 2 * HORIZONTAL_BUFFER. For example, with lastX 0 and a
        /// 60-wide label, the background spans x 10..80, the label sits at 15, and 80 is returned.
        /// </summary>
        double ArrangeTab([NotNull] TabStripTab tb, double lastX, double y)
        {
            Canvas.SetLeft(tb.Background, lastX + HORIZONTAL_BUFFER);
            tb.Background.Width = tb.UiComponent.ActualWidth + 10;
            tb.Background.Height = TAB_HEIGHT;

            Canvas.SetLeft(tb.UiComponent, lastX + HORIZONTAL_BUFFER + 5);

            // in the following I noticed that the space between the running tab offset with this was
            // too great -- setting the buffer to equal the horizontal buffer closesthat gap noticeably.
            var newLastX = lastX + tb.UiComponent.ActualWidth + 2*HORIZONTAL_BUFFER;

            // Outline lines are built on the first arrange only, from the widths known at that
            // time; later arranges move only the background and the label. The leader covers the
            // 10-pixel gap before the tab, and the base line runs under the whole slot.
            if (tb.TabBorderLines.Count == 0)
            {
                tb.LeaderLine = L(lastX, y, lastX + HORIZONTAL_BUFFER, y, TabStripResources.Current.BorderBrush);
                tb.TabBorderLines.AddRange(MakeLines(lastX, newLastX, y)); // the lines that border the right and left borders of the tab
                tb.TabHighlightLines.AddRange(MakeLines(lastX, newLastX, y, true));
                var baseLine = L(lastX, y, newLastX, y, TabStripResources.Current.BorderBrush); // the line under the tab (connecting the other senses)
                tb.BaseLine = baseLine;
            }

            var mainTab = tb as TabStripMainTab;
            if (mainTab != null)
            {
                // Page buttons start at x 10 and step by label width + 12: labels 50 and 70 wide
                // are placed at 10 and 72.
                double runningX = 10.0;
                foreach (var button in mainTab.Pages)
                {
                    AdjustButton(button, runningX);
                    runningX += button.UiComponent.ActualWidth + 12;
                }

                // Every arrange pass schedules one such delayed call per main tab.
                var delay = 250;
                // layout the control, but don't know exact pixels of right arrangement-- so wait for updated layout
                Action action = () => ArrangeCommandControls(mainTab);

                XactTimer.SetTimeOut(delay, action);
            }

            return newLastX;
        }


        /// <summary>
        /// Right margin of the command area and the gap between command buttons.
        /// </summary>
        const double CompressionPadding = 12.0;
        /// <summary>
        /// Places the tab's command controls right-aligned, from the last to the first, starting 12
        /// pixels in from the right edge. Buttons move left by width + 12 and other controls by
        /// width + 6. For example, at ActualWidth 800 with buttons 40 and then 60 wide, the second
        /// goes to 788 - 72 = 716 and the first to 716 - 52 = 664.
        /// </summary>
        void ArrangeCommandControls(TabStripMainTab tabStripMainTab)
        {
            double runningX = ActualWidth - CompressionPadding;
            for (var i = tabStripMainTab.CommandControls.Length - 1; i >= 0; --i)
            {
                var cc = tabStripMainTab.CommandControls[i];
                var ct = cc.UiComponent;

                var width = ct.ActualWidth;
                // A control that hasn't been through layout reports ActualWidth 0, so DesiredSize
                // is tried next; if that is also 0, the control is measured with unlimited space.
                if (SysMath.CompareDoubles(0, width) == 0)
                {
                    // have to measure, because control is initially created as not visible
                    var size = ct.DesiredSize;
                    width = size.Width;
                    if (0 == SysMath.CompareDoubles(0, width))
                    {
                        ct.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                        width = ct.DesiredSize.Width;
                    }
                }

                if (cc is TabStripCommandButton)
                {
                    runningX -= width + CompressionPadding;
                }
                else
                {
                    runningX -= width + 6;
                }

                AdjustItem(cc, runningX);
            }
        }

        /// <summary>
        /// Controls that aren't command buttons only get a position: ContentControls sit 2 pixels
        /// below _tabBase and others 5 below. Command buttons get the full button layout.
        /// </summary>
        void AdjustItem([NotNull] TabStripControl b, double buttonX)
        {
            var item = b as TabStripCommandButton;
            if (item == null)
            {
                Canvas.SetLeft(b.UiComponent, buttonX);
                if (b.UiComponent is ContentControl)
                {
                    Canvas.SetTop(b.UiComponent, _tabBase + 2);
                }
                else
                {
                    Canvas.SetTop(b.UiComponent, _tabBase + BORDER_THICKNESS + 4);
                }
            }
            else
            {
                AdjustButton(item, buttonX);
            }
        }

        /// <summary>
        /// The border rectangle goes at _tabBase + 5, label width + 8 wide and 20 high, the
        /// highlight rectangle is inset 1 pixel on each side, and the label sits 4 pixels in. With
        /// _tabBase 50 and a 40-pixel label at x 10, the border covers 10..58 by 55..75 and the
        /// highlight 11..57 by 56..74.
        /// </summary>
        void AdjustButton([NotNull] TabStripButton b, double buttonX)
        {
            Canvas.SetLeft(b.BackgroundRect, buttonX);
            Canvas.SetTop(b.BackgroundRect, _tabBase + 5);
            b.BackgroundRect.Width = b.UiComponent.ActualWidth + 2 * BORDER_THICKNESS + 6;
            b.BackgroundRect.Height = TAB_HEIGHT; 

            Canvas.SetLeft(b.HighlightRect, buttonX + BORDER_THICKNESS);
            Canvas.SetTop(b.HighlightRect, _tabBase + 6);
            b.HighlightRect.Width = b.UiComponent.ActualWidth + 2 * BORDER_THICKNESS + 6 - 2;
            b.HighlightRect.Height = 18;

            Canvas.SetLeft(b.UiComponent, buttonX + 4);
            Canvas.SetTop(b.UiComponent, _tabBase + 5);
        }
        #endregion

        #region UpdateTabStates


        /// <summary>
        /// Paints every tab from its flags and tracks lastX, the furthest right edge of any visible
        /// label plus 5, which sets where _lastLine starts and how far _context reaches. It needs a
        /// prior Arrange, which creates _betweenTabSetsLine and _lastLine.
        /// </summary>
        void UpdateTabStates()
        {
            if (_tabs == null)
            {
                return;
            }

            double lastX = 0;
            bool showContext = false;

            foreach (var tb in _tabs)
            {
                SetMainTabState(tb, ref lastX);

                foreach (var ctb in tb.ContextTabs)
                {
                    // Context tabs are shown only under the selected main tab, which is passed in
                    // as show; showContext turns on as soon as any context label ends up Visible.
                    SetSubTabState(ctb, tb.Selected, ref lastX);
                    if (ctb.UiComponent.Visibility == Visibility.Visible)
                    {
                        showContext = true;
                    }
                }

                foreach (var ts in tb.Pages)
                {
                    ts.Update();
                }

                foreach (var tc in tb.CommandControls)
                {
                    tc.Update();
                }
            }

            _betweenTabSetsLine.Visibility = (showContext ? Visibility.Visible : Visibility.Hidden);
            _lastLine.X1 = lastX;
            // This works out to ActualWidth, so the line always ends at the right edge.
            _lastLine.X2 = lastX + (ActualWidth - lastX);

            // The shaded band spans from the connector's right end to 10 pixels past the last
            // visible label.
            if (showContext)
            {
                Canvas.SetLeft(_context, _betweenTabSetsLine.X2);
                _context.Width = lastX - _betweenTabSetsLine.X2 + 10;
                _context.Visibility = Visibility.Visible;

            }
            else
            {
                _context.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Paints a context tab. When selected, its background and leader show and its base line is
        /// removed; when hovered, its borders use the highlight brush. Otherwise its label and base
        /// line are Visible only when show is true and Hidden if not, and Hidden labels don't move
        /// lastX.
        /// </summary>
        static void SetSubTabState(
            [NotNull] TabStripTab tb,
            bool show,
            ref double lastX)
        {
            if (tb.Selected)
            {
                tb.UiComponent.Visibility = Visibility.Visible;
                tb.Background.Visibility = Visibility.Visible;
                tb.BaseLine.Visibility = Visibility.Collapsed;
                tb.LeaderLine.Visibility = Visibility.Visible;
                foreach (var border in tb.TabBorderLines)
                {
                    border.Stroke = TabStripResources.Current.BorderBrush;
                    border.Visibility = Visibility.Visible;
                }

                foreach (var border in tb.TabHighlightLines)
                {
                    border.Stroke = TabStripResources.Current.WhiteBrush;
                    border.Visibility = Visibility.Visible;
                }
            }
            else if (tb.Highlighted)
            {
                tb.UiComponent.Visibility = Visibility.Visible;
                tb.Background.Visibility = Visibility.Collapsed;
                tb.BaseLine.Visibility = Visibility.Visible;
                tb.LeaderLine.Visibility = Visibility.Collapsed;
                foreach (var border in tb.TabBorderLines)
                {
                    border.Stroke = TabStripResources.Current.TabHighlightBrush;
                    border.Visibility = Visibility.Visible;
                }

                foreach (var border in tb.TabHighlightLines)
                {
                    border.Stroke = TabStripResources.Current.WhiteBrush;
                    border.Visibility = Visibility.Visible;
                }
            }
            else
            {
                tb.UiComponent.Visibility = (show ? Visibility.Visible : Visibility.Hidden);
                tb.Background.Visibility = Visibility.Collapsed;
                tb.BaseLine.Visibility = show ? Visibility.Visible : Visibility.Hidden;
                tb.LeaderLine.Visibility = Visibility.Collapsed;
                foreach (var border in tb.TabBorderLines)
                {
                    border.Visibility = Visibility.Collapsed;
                }

                foreach (var border in tb.TabHighlightLines)
                {
                    border.Visibility = Visibility.Collapsed;
                }
            }

            // Only Visible labels push lastX, to 5 pixels past their right edge: a label at 15
            // that is 60 wide gives 80.
            if (tb.UiComponent.Visibility == Visibility.Visible)
            {
                lastX = Math.Max(lastX, Canvas.GetLeft(tb.UiComponent) + tb.UiComponent.ActualWidth + 5);
            }
        }

        /// <summary>
        /// Paints a main tab. The backstage tab keeps its background and only changes the fill,
        /// hides its base line only while selected, and shows its highlight lines while selected or
        /// hovered. A selected ordinary tab shows its background, with the leader shown when it has
        /// no context tabs and the base line when it has some. A hovered tab draws its borders in
        /// the highlight brush; otherwise only the base line remains.
        /// </summary>
        static void SetMainTabState(
            [NotNull] TabStripMainTab tb,
            ref double lastX)
        {
            if (tb.IsBackstage)
            {
                tb.BaseLine.Visibility = Visibility.Visible;

                if (tb.Highlighted && !tb.Selected)
                {
                    tb.Background.Fill = TabStripResources.Current.ContextBrush;
                }
                else
                {
                    tb.Background.Fill = TabStripResources.Current.AppTabBackgroundBrush;

                    if (tb.Selected)
                    {
                        tb.BaseLine.Visibility = Visibility.Collapsed;
                    }
                }

                foreach (var line in tb.TabHighlightLines)
                {
                    if (tb.Selected || tb.Highlighted)
                    {
                        line.Visibility = Visibility.Visible;
                        line.Stroke = TabStripResources.Current.WhiteBrush;
                    }
                    else
                    {
                        line.Visibility = Visibility.Collapsed;
                    }
                }
            }
            else if (tb.Selected)
            {
                tb.Background.Visibility = Visibility.Visible;
                tb.LeaderLine.Visibility = tb.ContextTabs.Length == 0 ? Visibility.Visible : Visibility.Hidden;
                tb.BaseLine.Visibility = tb.ContextTabs.Length > 0 ? Visibility.Visible : Visibility.Hidden;
                foreach (var line in tb.TabBorderLines)
                {
                    line.Stroke = TabStripResources.Current.BorderBrush;
                    line.Visibility = Visibility.Visible;
                }

                foreach (var line in tb.TabHighlightLines)
                {
                    line.Stroke = TabStripResources.Current.WhiteBrush;
                    line.Visibility = Visibility.Visible;
                }
            }
            else if (tb.Highlighted)
            {
                tb.Background.Visibility = Visibility.Collapsed;
                tb.BaseLine.Visibility = Visibility.Visible;
                foreach (var line in tb.TabBorderLines)
                {
                    line.Stroke = TabStripResources.Current.TabHighlightBrush;
                    line.Visibility = Visibility.Visible;
                }

                foreach (var line in tb.TabHighlightLines)
                {
                    line.Stroke = TabStripResources.Current.WhiteBrush;
                    line.Visibility = Visibility.Visible;
                }
            }
            else
            {
                tb.Background.Visibility = Visibility.Collapsed;
                tb.BaseLine.Visibility = Visibility.Visible;
                tb.LeaderLine.Visibility = Visibility.Collapsed;
                foreach (var line in tb.TabBorderLines)
                {
                    line.Visibility = Visibility.Collapsed;
                }

                foreach (var line in tb.TabHighlightLines)
                {
                    line.Visibility = Visibility.Collapsed;
                }
            }

            if (tb.UiComponent.Visibility == Visibility.Visible)
            {
                lastX = Math.Max(lastX, Canvas.GetLeft(tb.UiComponent) + tb.UiComponent.ActualWidth + 5);
            }
        }
        /// <summary>
        /// Builds the five segments of a tab outline between lowX and highX: left side, top-left
        /// corner, top, top-right corner and right side. With lowX 0, highX 80 and baseY 50 this
        /// gives x 10, 11, 79, 80 and y 50, 31, 30. The highlight variant moves 1 pixel inward and
        /// down, to x 11, 12, 78, 79 and y 50, 32, 31. All segments start with the border brush,
        /// and the state methods recolor them.
        /// </summary>
        [NotNull]
        IList<Line> MakeLines(
            double lowX,
            double highX,
            double baseY,
            bool isHightLight = false)
        {
            var x0 = lowX + HORIZONTAL_BUFFER + (isHightLight ? 1 : 0);
            var x0a = lowX + HORIZONTAL_BUFFER + BORDER_THICKNESS + (isHightLight ? 1 : 0);

            var x1 = highX - BORDER_THICKNESS - (isHightLight ? 1 : 0); // right edge padding:
            var x2 = highX - (isHightLight ? 1 : 0); // the last bump

            var y0 = baseY;
            var y1 = baseY - (TAB_HEIGHT - BORDER_THICKNESS) + (isHightLight ? 1 : 0); // left/right tab edge
            var y2 = baseY - TAB_HEIGHT + (isHightLight ? 1 : 0); // top line

            var lines = new List<Line>
                            {
                                L(x0, y0, x0, y1, TabStripResources.Current.BorderBrush),
                                L(x0, y1, x0a, y2, TabStripResources.Current.BorderBrush),
                                L(x0a, y2, x1, y2, TabStripResources.Current.BorderBrush),
                                L(x1, y2, x2, y1, TabStripResources.Current.BorderBrush),
                                L(x2, y1, x2, y0, TabStripResources.Current.BorderBrush),
                            };
            return lines;
        }

        /// <summary>
        /// Every call adds a new line to the canvas, so callers create each line once and keep a
        /// reference to it.
        /// </summary>
        [NotNull]
        Line L(double x1, double y1, double x2, double y2, [NotNull] SolidColorBrush brush)
        {
            var line = new Line
                           {
                               X1 = x1,
                               Y1 = y1,
                               X2 = x2,
                               Y2 = y2,
                               Stroke = brush,
                               StrokeThickness = BORDER_THICKNESS,
                           };
            _canvas.Children.Add(line);
            return line;
        }
        #endregion

        /// <summary>
        /// The first backstage selection only creates the item collection and starts the host
        /// callback; the view appears when that callback calls OnBackstageInit. Later selections
        /// show the existing view, and without a callback nothing happens.
        /// </summary>
        void PrepareBackstage()
        {
            if (_backstageInit != null)
            {
                if (_backstageItems == null)
                {
                    _backstageItems = new ObservableCollection<TabStripBackstageItem>();
                    _backstageInit(_backstageItems, OnBackstageInit);
                    return;
                }

                HideOthersAndShow(_backstage);
            }
        }

        /// <summary>
        /// Calls Refresh on every known page that implements IRefresh, whether it is shown or not.
        /// </summary>
        public void RefreshPages()
        {
            foreach (var ctrl in _pages)
            {
                var refresher = ctrl as IRefresh;
                if (refresher != null)
                {
                    refresher.Refresh();
                }
            }
        }

        /// <summary>
        /// Does nothing until the backstage has been requested once; otherwise it rebuilds the view
        /// on the UI thread.
        /// </summary>
        public void RegenerateBackstageView()
        {
            if (_backstageItems == null)
            {
                return;
            }

            Dispatch(DoRegenerateBackstageView);
        }

        /// <summary>
        /// Completion handler passed to the host callback: it builds the view, shows it, and then
        /// performs any navigation queued before the view existed.
        /// </summary>
        void OnBackstageInit(object sender, EventArgs e)
        {
            DoRegenerateBackstageView();
            HideOthersAndShow(_backstage);

            CheckForQueuedNavigation();
        }

        /// <summary>
        /// Rebuilds every backstage item from _backstageItems on each call, reusing one
        /// RadRibbonBackstage that is registered as a page when it is created.
        /// </summary>
        void DoRegenerateBackstageView()
        {
            if (_backstage == null)
            {
                _backstage = new RadRibbonBackstage();
                _pages.Add(_backstage);
            }

            _backstage.Items.Clear();
            foreach (var tsBackstageItem in _backstageItems)
            {
                // Only items with children are selectable and get content; invisible items are
                // Hidden rather than collapsed.
                var backstageTabItem = new RadRibbonBackstageItem
                                           {
                                               Header = tsBackstageItem.Text,
                                               IsSelectable = tsBackstageItem.Children.Count > 0,
                                               Visibility = tsBackstageItem.IsVisible ? Visibility.Visible : Visibility.Hidden,
                                               Command = tsBackstageItem.Command,
                                               IsEnabled = tsBackstageItem.IsEnabled,
                                           };

                // The content is the item's title in bold at TAB_HEIGHT font size, above a
                // two-column grid that InitGroups fills.
                if (tsBackstageItem.Children.Count > 0)
                {
                    var grandPanel = new StackPanel();
                    var innerBackstageHeader = new TextBlock
                                                   {
                                                       Text = tsBackstageItem.Text,
                                                       FontSize = TAB_HEIGHT,
                                                       FontWeight = FontWeights.Bold,
                                                       Margin = new Thickness(10, 10, 0, 0),
                                                   };

                    grandPanel.Children.Add(innerBackstageHeader);

                    var innerGrid = new Grid();
                    innerGrid.ColumnDefinitions.Add(new ColumnDefinition());
                    innerGrid.ColumnDefinitions.Add(new ColumnDefinition());

                    var left = new StackPanel();
                    Grid.SetColumn(left, 0);
                    var right = new StackPanel();
                    Grid.SetColumn(right, 1);

                    innerGrid.Children.Add(left);
                    innerGrid.Children.Add(right);

                    grandPanel.Children.Add(innerGrid);

                    InitGroups(left, right, tsBackstageItem.Children);

                    backstageTabItem.Content = grandPanel;
                }
                _backstage.Items.Add(backstageTabItem);
            }
        }

        void CheckForQueuedNavigation()
        {
            if (!String.IsNullOrEmpty(_backstageItemToNatigateTo))
            {
                // The queued name is cleared after one attempt, whether or not an item matched.
                SelectBackstageItem(_backstageItemToNatigateTo);
                _backstageItemToNatigateTo = null;
            }
        }

        /// <summary>
        /// Selects the first backstage item whose header text equals name; if the view doesn't
        /// exist yet, the name is queued instead. It always returns null, so SelectPageByName gives
        /// null for backstage targets.
        /// </summary>
        Control SelectBackstageItem(string name)
        {
            if (_backstage == null)
            {
                _backstageItemToNatigateTo = name;
            }
            else
            {
                for (int i = 0; i < _backstage.Items.Count; ++i)
                {
                    // Headers are compared through ToString, which matches the Text that
                    // DoRegenerateBackstageView put into each header.
                    var backstageItem = _backstage.Items[i] as RadRibbonBackstageItem;
                    if (backstageItem != null && (backstageItem.Header.ToString() == name))
                    {
                        backstageItem.IsSelected = true;
                        break;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Each child group becomes a panel placed in the column with the smaller running total of
        /// entries, with ties going left. For groups of 3, 2 and 4 entries: left (3), right (2),
        /// then right again because 3 &gt; 2, ending at 3 against 6.
        /// </summary>
        static void InitGroups([NotNull] Panel left, [NotNull] Panel right, [NotNull] List<TabStripBackstageItem> children)
        {
            int leftCounter = 0;
            int rightCounter = 0;
            for (var i = 0; i < children.Count; ++i)
            {
                var backstageItem = children[i];

                var panel = new StackPanel { Margin = new Thickness(10, 10, 10, 10) };
                if (leftCounter <= rightCounter)
                {
                    left.Children.Add(panel);
                    leftCounter += backstageItem.Children.Count;
                }
                else
                {
                    right.Children.Add(panel);
                    rightCounter += backstageItem.Children.Count;
                }

                var header = new TextBlock
                                 {
                                     Text = backstageItem.Text,
                                     FontSize = 16,
                                     FontWeight = FontWeights.Bold,
                                     Margin = new Thickness(10, 10, 0, 0),
                                 };
                panel.Children.Add(header);

                foreach(var childItem in backstageItem.Children)
                {
                    // Entries become separators, links or check boxes; any other type adds nothing
                    // to the panel.
                    switch (childItem.Type)
                    {
                        case TabStripBackstageItemType.Separator:
                            var sep = new Telerik.Windows.Controls.Separator();
                            sep.Margin = new Thickness(0, 10, 0, 0);
                            panel.Children.Add(sep);
                            break;
                        case TabStripBackstageItemType.Link:
                            var link = new LinkLabelView
                                           {
                                               Text = childItem.Text,
                                               Margin = new Thickness(10, 10, 0, 0),
                                               LinkCommand = childItem.Command,
                                               LinkCommandParameter = childItem.CommandParameter,
                                               IsEnabled = childItem.IsEnabled,
                                           };

                            // UpdateUI lets the item change the link's text and enabled state
                            // after the view has been built.
                            childItem.UpdateUI = (text, isEnabled) =>
                                                     {
                                                         link.Text = text;
                                                         link.IsEnabled = isEnabled;
                                                     };

                            panel.Children.Add(link);
                            break;
                        case TabStripBackstageItemType.CheckBox:
                            var box = new CheckBox
                                          {
                                              Content = childItem.Text,
                                              IsChecked = childItem.IsChecked,
                                              Command = childItem.Command,
                                              CommandParameter = childItem.CommandParameter,
                                              HorizontalAlignment = HorizontalAlignment.Left,
                                              IsEnabled = childItem.IsEnabled,
                                          };
                            // Indented check boxes start 40 pixels in instead of 10.
                            box.Margin = new Thickness(childItem.Indent ? 40 : 10, 10, 0, 0);
                            box.Width = 200;
                            panel.Children.Add(box);
                            // The two-way bindings write check box changes back to the item;
                            // changes made on the item reach the box when the item raises change
                            // notifications.
                            HookBinding(childItem, box, UIElement.IsEnabledProperty, "IsEnabled");
                            HookBinding(childItem, box, ToggleButton.IsCheckedProperty, "IsChecked");
                            break;
                    }
                }
            }
        }

        static void HookBinding(
            [NotNull] TabStripBackstageItem src,
            [NotNull] Control ctrl, [NotNull] DependencyProperty dp, 
            [NotNull] string name)
        {
            // Binds dp on ctrl two-way to the property named name on src.
            var binding = new Binding(name);
            binding.Source = src;
            binding.Mode = BindingMode.TwoWay;
            ctrl.SetBinding(dp, binding);
        }

        // assumption: called only when moving to new page, hence there's the explicit creation here
        [CanBeNull]
        Control PreparePage(
            ref Type pageType, 
            TabStripPageButton ts, 
            TabStripInitType initType, 
            object dataContext,
            TabStripPageButton.LazyInitFunc lazyInit,
            EventHandler refresh)
        {
            // Reuses the first known page whose type is exactly pageType, running refresh on it
            // and showing it; otherwise it creates a page according to initType. DataContext and
            // Initialize need a non-null dataContext and a parameterless constructor, and they
            // register and show the new page. The lazy kinds hand creation to lazyInit and return
            // its page without registering it here; in every case pageType is updated through ref
            // so the caller can store it.
            Control created = null;
            int i;

            if (pageType != null)
            {
                for (i = 0; i < _pages.Count; ++i)
                {
                    created = _pages[i];
                    // Only the exact runtime type matches, and the first match wins.
                    if (created.GetType() == pageType)
                    {
                        if (refresh != null)
                        {
                            refresh(created, EventArgs.Empty);
                        }

                        HideOthersAndShow(created);
                        return created;
                    }
                }
            }

            created = null;

            switch (initType)
            {
                case TabStripInitType.DataContext:
                    if (dataContext != null)
                    {
                        // Without a data context no page is created and null is returned.
                        created = (Control)Activator.CreateInstance(pageType);
                        created.DataContext = dataContext;
                    }
                    break;
                case TabStripInitType.Initialize:
                    if (dataContext != null)
                    {
                        created = (Control)Activator.CreateInstance(pageType);
                        InitializePage(created, dataContext);
                    }
                    break;
                case TabStripInitType.LazyDataContext:
                    if (lazyInit != null)
                    {
                        // _lazyInitType is set before the callback runs, so that LazyInitPage,
                        // when called for this page, applies the matching step.
                        _lazyInitType = TabStripInitType.DataContext;
                        created = lazyInit(this);
                        pageType = created.GetType();
                        return created;
                    }
                    break;
                case TabStripInitType.LazyInitialize:
                    if (lazyInit != null)
                    {
                        _lazyInitType = TabStripInitType.Initialize;
                        created = lazyInit(this);
                        if (ts != null)
                        {
                            // The page's DataContext is copied back into the button.
                            ts.DataContext = created.DataContext;
                        }
                        pageType = created.GetType();
                        return created;
                    }
                    break;
            }

            if (created != null)
            {
                _pages.Add(created);
                HideOthersAndShow(created);
            }

            return created;
        }

        /// <summary>
        /// Last page shown through HideOthersAndShow.
        /// </summary>
        public Control SelectedPage { get; private set; }

        /// <summary>
        /// Collapses and removes every known page from the host panel and then adds page, so the
        /// panel holds one known page at a time; controls not in _pages are left alone. After
        /// raising TabChanged it sets _prevSelTab to _lastSelTab, so a later switch within the same
        /// main tab reports that tab as PreviousTab.
        /// </summary>
        void HideOthersAndShow([NotNull] Control page)
        {
            var uiElements = _panel.Children;

            foreach (var child in _pages)
            {
                child.Visibility = Visibility.Collapsed;
                uiElements.Remove(child);
            }

            uiElements.Add(page);
            SelectedPage = page;
            page.Visibility = Visibility.Visible;

            var handler = TabChanged;
            if (handler != null)
            {
                // The event takes its names from the previously selected tab and from _tabs[SelectedIndex]. It
                // relies on a main tab being selected at this point, because SelectedIndex is used
                // directly as an index.
                handler(this, new TabChangedEventArgs
                                  {
                                      PreviousTab = (_prevSelTab ?? _lastSelTab).Text,
                                      CurrentTab = _tabs[SelectedIndex].Text,
                                  });
            }
            _prevSelTab = _lastSelTab;
        }

        /// <summary>
        /// Calls the page's public method named Initialize with the data context as its only
        /// argument; GetMethod(string) throws AmbiguousMatchException if several public methods
        /// share that name.
        /// </summary>
        static void InitializePage([NotNull] Control page, [NotNull] object dataContext)
        {
            var mi = page.GetType().GetMethod("Initialize");
            mi.Invoke(page, new[] {dataContext});
        }

        /// <summary>
        /// Lets every page implementing ISaveLayout write into the document, then records the
        /// selected main tab index; a null document skips both steps.
        /// </summary>
        public void SaveLayouts([CanBeNull] EstimateUIDoc uiDoc)
        {
            if (uiDoc != null)
            {

                foreach (var child in _pages)
                {
                    var sl = child as ISaveLayout;
                    if (sl != null)
                    {
                        sl.SaveLayout(uiDoc);
                    }
                }

                uiDoc.SelectedTabIndx = SelectedIndex;
            }
        }

        /// <summary>
        /// Runs action on this control's dispatcher thread: directly when the caller is already on
        /// it, otherwise through Dispatcher.Invoke, which blocks the caller until the action
        /// finishes.
        /// </summary>
        void Dispatch(Action action)
        {
            if (Dispatcher.CheckAccess())
            {
                SysAction.RunAction(action);
            }
            else
            {
                Dispatcher.Invoke(action);
            }
        }
    }
}
