namespace Sketch.UI {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Core.Data;
    using Core.Sys;
    using Core.Sys.Drawing;
    using Core.UI;
    using Core.Win32;
    using Sketch.Data.Res;
    using Sketch.Interface;
    using Sketch.Sys;
    using Color = System.Windows.Media.Color;
    using Rect = System.Windows.Rect;
    using Sketch.UI.Settings;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Primitives;
    using Telerik.Windows.Controls.RibbonView;
    using CoreRS = Core.Data.Res.RS;

    /// <summary>
    /// ToolBar settings and event handlers.
    /// Builds the sketch ribbon tab buttons into the panel given to Initialize.
    /// </summary>
    public class SketchToolBar : IDisposable {

        //--------------------------------------------------------------------------------

        #region -------- Build UI Methods --------

        /// <summary>
        /// Color Selector buttons width and height
        /// </summary>
        const int IMAGE_WIDTH_SIZE = 100;
        const int IMAGE_HEIGHT_SIZE = 16;

        /// <summary>
        /// Height values for a normal or a condensed ribbon bar tab
        /// </summary>
        private const int NORMAL_TAB_HEIGHT = 48;
        private const int CONDENSED_TAB_HEIGHT = 25;
        private int SketchTabHeight => ToolBarState != RibbonBarState.Condensed ? NORMAL_TAB_HEIGHT : CONDENSED_TAB_HEIGHT;

        const int BUFFER_BETWEEN_COLUMNS = 5;

        private Color _fillColor = Colors.Black;
        private Color _lineColor = Colors.Black;
        private int _lineWidth = 1;

        private IHost _iHost;
        private Daddy _daddy;
        private StackPanel _buttons;
        private MeasureRounding _measureRoundingCtrl;
        private FontSizeControl _fontSizeCtrl;
        private RadMenuItem[] _subGroupLabelItems;
        private List<RadMenuItem> _templateMenuItems;
        private List<RadMenuItem> _macroMenuItems;
        private List<RadMenuItem> _windowsMenuItems;
        private List<RadMenuItem> _doorsMenuItems;
        private List<RadMenuItem> _viewsMenuItems;
        private RadRibbonSplitButton _macroSplitButton;
        private RadRibbonButton _wallBtn;
        private RadMenuItem _showCatlogItem;
        private RadMenuItem _showPhotosItem;
        private RadMenuItem _showItemItem;
        private RadMenuItem _showSymbolItem;
        private Dictionary<MESSAGE_ID, object> _sketchSplitMenus;
        private bool _useMetric;

        //--------------------------------------------------------------------------------

        // used to adjust buttons in case of multiple-column arrangement. 
        // since button text lengths are dynamic, we adjust these 
        private List<ContentControl> _allButtons;
        private Dictionary<ContentControl, ContentControl> _pairOfButtons;
        private ContentControl _msmtButton;
        
        // Custom roof menu item
        private RadMenuItem _customRoofItem;

        /// <summary>
        /// Spacer panel placed in front of the sub groups of the current tab
        /// </summary>
        private StackPanel _buttonPanel;

        /// <summary>
        /// Current visibility of sketch planview styling panes within the aerial sketch flow
        /// </summary>
        private bool _searchPaneVisible, _itemPaneVisible, _photoPanevisible, _symbolPaneVisible;

        /// <summary>
        /// Gets or sets the state (normal or condensed) of the ribbon bar
        /// </summary>
        public RibbonBarState ToolBarState {
            get; set;
        }

        /// <summary>
        /// Creates the tool bar.
        /// </summary>
        public SketchToolBar() {
            _allButtons = new List<ContentControl>();
        }

        /// <summary>
        /// Stores the host, the workspace and the panel that receives the buttons, along with the initial settings
        /// </summary>
        /// <param name="iHost">The host.</param>
        /// <param name="daddy">The sketch workspace.</param>
        /// <param name="panel">Panel receiving the sub groups.</param>
        /// <param name="useMetric">Whether metric measures are used.</param>
        /// <param name="searchVisible">If set to <c>true</c> search pane visible.</param>
        /// <param name="itemVisible">If set to <c>true</c> item pane visible.</param>
        /// <param name="photoVisible">If set to <c>true</c> photo pane visible.</param>
        /// <param name="symbolVisible">If set to <c>true</c> symbol pane visible.</param>
        public void Initialize([NotNull] IHost iHost, [NotNull] Daddy daddy, [NotNull] StackPanel panel, bool useMetric, bool searchVisible, bool itemVisible, bool photoVisible, bool symbolVisible) {
            _iHost = iHost;
            _daddy = daddy;
            _buttons = panel;
            _useMetric = useMetric;
            _searchPaneVisible = searchVisible;
            _itemPaneVisible = itemVisible;
            _photoPanevisible = photoVisible;
            _symbolPaneVisible = symbolVisible;
            if(_daddy != null) {
                _sketchSplitMenus = _daddy.SplitDropDownMenus;
            }
        }

        /// <summary>
        /// Rebuilds the buttons of the given ribbon tab.
        /// </summary>
        /// <param name="tab">Text of the tab to build.</param>
        /// <remarks>Which groups are shown follows the host (RibbonBarMenu.GetMainGroups takes its SolveLio flag), as the
        /// company type decided it in another version.</remarks>
        public void ResetSketchTab(string tab) {
            // Both lists are cleared before rebuilding, so old buttons are not resized or handed
            // to the workspace again.
            _buttons.Children.Clear();
            _allButtons.Clear();
            bool isNormal = ToolBarState != RibbonBarState.Condensed;
            // The groups depend on the company type and on whether the bar is condensed, so this
            // must be called again after either one changes.
            List<IMenuGroup> groups = RibbonBarMenu.GetMainGroups(_iHost != null && _iHost.IsSolveLio, isNormal, _iHost);
            foreach(IMenuGroup group in groups) {
                if(group.GroupText == tab) {
                    _buttonPanel = new StackPanel();
                    _buttonPanel.Height = SketchTabHeight;
                    _buttonPanel.Width = BUFFER_BETWEEN_COLUMNS;
                    _buttons.Children.Add(_buttonPanel);
                    // Pairs are collected only for the matching tab. If no group matches, the
                    // previous dictionary is kept.
                    _pairOfButtons = new Dictionary<ContentControl, ContentControl>();
                    foreach(IMenuSubGroup subGroup in group.SubGroups) {
                        Border subGroupBorder;
                        if(subGroup.SubGroupID == ToolBarGroupID.OptionsSubGrpText) {
                            subGroupBorder = CreatbrimeRelTextToolSubGroup(subGroup.Items);
                        } else {
                            subGroupBorder = CreatbrimeRelToolSubGroup(subGroup.Items);
                        }
                        subGroupBorder.Tag = subGroup.SubGroupText;
                        _buttons.Children.Add(subGroupBorder);
                    }
                    // Alignment waits for Loaded because button widths are unknown until the new
                    // groups have been laid out.
                    _buttonPanel.Loaded += MainPanelOnLoaded;
                    break;
                }
            }

            // The workspace receives the same button list this class tracks, replacing what it
            // held for the previous tab.
            _daddy.AllButtons.Clear();
            _daddy.AllButtons.AddRange(_allButtons);
            _daddy.UpdateToolBarState();
            InitializeGroupTextValues();
            // The possibly updated split menu map is handed back so the workspace and every later
            // rebuild share the latest menus.
            _daddy.SplitDropDownMenus = _sketchSplitMenus;
        }

        #region Dynamic button resizing

        /// <summary>
        /// Gets an event that is called when the exit aerial sketch mode button is clicked
        /// </summary>
        public event Action ExitAerialSketchEvent;

        /// <summary>
        /// Stores info about a pair of buttons to be adjusted together
        /// </summary>
        private class DynamicButtonAlignmentData {

            /// <summary>
            /// Horizontal size at maximum zoom.
            /// </summary>
            public double ExpandedDistance;

            /// <summary>
            /// First button
            /// </summary>
            [NotNull]
            public ContentControl Control1;

            /// <summary>
            /// Second button, if there is a column pair
            /// </summary>
            [CanBeNull]
            public ContentControl Control2;


            /// <summary>
            /// Reduces width of the pair of buttons, or sets them to their expanded with, depending on how the window resized
            /// </summary>
            public void AdjustWidth(double changeWidthBy) {
                // A NaN width means no explicit width has been set yet, so the button is treated
                // as being at its expanded size.
                double currentWidth = double.IsNaN(Control1.Width) ? ExpandedDistance : Control1.Width;

                currentWidth += changeWidthBy;

                // The result is always clamped between MinButtonShrinkSize (60) and the width
                // measured when tracking began. For example, with an expanded width of 120, a
                // change of -80 gives 60, and a change of +30 from 110 gives 120.
                if(currentWidth > ExpandedDistance) {
                    currentWidth = ExpandedDistance;
                } else if(currentWidth < SketchToolBar.MinButtonShrinkSize) {
                    currentWidth = SketchToolBar.MinButtonShrinkSize;
                }

                // Both buttons of a column pair get the same width, so their text stays aligned.
                Control1.Width = currentWidth;
                Control1.UpdateLayout();
                if(Control2 != null) {
                    Control2.Width = currentWidth;
                    Control2.UpdateLayout();
                }
            }
        }


        /// <summary>
        /// Information about each row of buttons (if there are more than one) to allow resizing
        /// to be done correctly 
        /// </summary>
        private readonly List<DynamicButtonAlignmentData> _dynBtnAdjustmentList = new List<DynamicButtonAlignmentData>(8);

        /// <summary>
        /// Only column buttons with a width larger than this need to be tracked for dynamic resizing
        /// </summary>
        private const int MaxButtonWidthAcceptable = 90;

        /// <summary>
        /// Button width at minimum zoom levels, that the space needs to be divided evenly between
        /// </summary>
        private const int MinButtonShrinkSize = 60;

        /// <summary>
        /// Width of line from which we know the window has reached minimum size
        /// </summary>
        private const double MinWindowWidthNoCaptionLine = 1024;

        private System.Windows.FrameworkElement _dynBtnParentContainer;
        private double _dynBtnLastWindowSize;

        /// <summary>
        /// Sets up for dynamic/responsive button programming by looking through the list of buttons
        /// and figuring out which ones need to be watched
        /// </summary>
        private void SetupDynamicButtonResizing() {
            double buttonSize = GetButtonBoarderSize();

            //If the buttons are narrow enough, nothing needs to be adjusted
            if(buttonSize <= 1100) {
                return;
            }

            _dynBtnAdjustmentList.Clear();

            //Keeps track of the buttons that have already been found
            HashSet<ContentControl> alreadyFound = new HashSet<ContentControl>();

            foreach(ContentControl ctrl in _allButtons) {
                //if ctrl.Width < MaxButtonWidthAcceptable, we don't need to worry about tracking
                // 
                // Also, if we have previously found that one of the column buttons, don't make it its own entry

                if(ctrl.ActualWidth >= MaxButtonWidthAcceptable && !alreadyFound.Contains(ctrl)) {
                    ContentControl otherOne;

                    if(_pairOfButtons.TryGetValue(ctrl, out otherOne)) {
                        //ignore this button
                        if(alreadyFound.Contains(otherOne)) {
                            // The partner already owns an entry. Its second control was recorded
                            // when that entry was made.
                            continue;
                        } else {
                            alreadyFound.Add(otherOne);
                        }
                    }

                    DynamicButtonAlignmentData data =
                        new DynamicButtonAlignmentData {
                            Control1 = ctrl,
                            Control2 = otherOne,
                            ExpandedDistance = ctrl.ActualWidth
                        };
                    _dynBtnAdjustmentList.Add(data);
                    alreadyFound.Add(data.Control1);
                }
            }

            //if there's no buttons that need to be repositioned, stop
            if(_dynBtnAdjustmentList.Any() == false) {
                return;
            }


            //must be a framework element to have the size-changed event
            FrameworkElement tmpParent = _buttonPanel;
            // This walks up to the highest ancestor that is still a FrameworkElement. That
            // element's SizeChanged tracks the window, not the panel, whose size the adjustments
            // themselves would change.
            for(; tmpParent.Parent != null; tmpParent = tmpParent.Parent as FrameworkElement) {
                if((tmpParent.Parent is FrameworkElement) == false) {
                    break;
                }
            }
            _dynBtnParentContainer = tmpParent;

            if(_dynBtnParentContainer != null) {
                _dynBtnParentContainer.SizeChanged += SizeChangedAdjustButtons;

                int diffAllowed;
                //When you open the program and manually resize the window, the last window size has to already start
                //as less than the window size.
                if((_dynBtnParentContainer.ActualWidth - buttonSize) < 0) {
                    //if adjustment when window so thin that it goes to near full size, detect that it grew
                    diffAllowed = 1;
                } else {
                    diffAllowed = -1;
                }

                _dynBtnLastWindowSize = _dynBtnParentContainer.ActualWidth + diffAllowed;

                // This applies the first adjustment right away instead of waiting for the window
                // to resize.
                SizeChangedAdjustButtons(null, null);
            }
        }

        /// <summary>
        /// Change size of appropriate buttons as the window resizes, depending on if window grew or shrank
        /// </summary>
        /// <param name="sender">ignored</param>
        /// <param name="args">ignored</param>
        private void SizeChangedAdjustButtons(object sender, SizeChangedEventArgs args) {
            double curWindowSize = _dynBtnParentContainer.ActualWidth;

            double buttonSizeNeeded;

            // With nothing to track, the handler detaches itself so later resizes cost nothing.
            if(_dynBtnAdjustmentList.Any() == false) {
                _dynBtnParentContainer.SizeChanged -= SizeChangedAdjustButtons;
                return;
            }

            buttonSizeNeeded = GetButtonBoarderSize();
            double diff = curWindowSize - buttonSizeNeeded;

            // Growth and shrink are decided by comparing against the previous call, and space is
            // shared out only when the buttons overflow (on shrink) or there is room left over (on
            // growth).
            if(curWindowSize < _dynBtnLastWindowSize) {
                // distribute negative space
                if(diff < 0) {
                    // Shrinking happens only while the buttons need more than 1024 in total. Below
                    // that, the window is taken to be at its minimum size and the buttons keep
                    // their width.
                    if(buttonSizeNeeded > MinWindowWidthNoCaptionLine) {
                        // The overflow is split evenly across tracked entries. For example, an
                        // overflow of -120 across 3 entries shrinks each entry by 40, subject to
                        // the 60 minimum.
                        diff = diff / _dynBtnAdjustmentList.Count;
                        _dynBtnAdjustmentList.ForEach(var => var.AdjustWidth(diff));
                    }
                }
            } else if(curWindowSize > _dynBtnLastWindowSize && diff > 0) {
                //Distribute positive space

                diff = diff / _dynBtnAdjustmentList.Count;
                _dynBtnAdjustmentList.ForEach(var => var.AdjustWidth(diff));
            }

            _dynBtnLastWindowSize = curWindowSize;
        }

        /// <summary>
        /// Counter of how many ticks of the timer have been used
        /// </summary>
        private int _ticksWaitingForOnLoaded = 0;

        /// <summary>
        /// Timer to be used if buttons need to wait for size calculations to happen
        /// </summary>
        private System.Windows.Threading.DispatcherTimer _panelOnLoadedTimer = null;

        private void MainPanelOnLoadedTimerTick(object sender, EventArgs eventArgs) {
            // The timer is discarded after a single tick. MainPanelOnLoaded creates a new one if
            // another wait is needed.
            _panelOnLoadedTimer.Stop();
            _panelOnLoadedTimer.Tick -= MainPanelOnLoadedTimerTick;
            _panelOnLoadedTimer = null;
            // The measurement is retried at most 4 times, 100 ms apart. After that the alignment
            // pass is not started from here.
            if(++_ticksWaitingForOnLoaded <= 4) {
                MainPanelOnLoaded(null, null);
            }
        }

        /// <summary>
        /// After the OnLoaded event, if everything below it is ready to be aligned, set the widths of the buttons
        /// that are part of 2-column manager
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="eventArgs">Ignored.</param>
        private void AdjustAllButtons(object sender, EventArgs eventArgs)
        {
            if(_panelOnLoadedTimer != null)
            {
                _panelOnLoadedTimer.Stop();
                _panelOnLoadedTimer.Tick -= AdjustAllButtons;
            }

            foreach(ContentControl ctrl in _allButtons)
            {
                // This must run before widths are compared, because it changes alignment and
                // trimming inside each button.
                ButtonAlignmentFix(ctrl);
            }
            foreach(KeyValuePair<ContentControl, ContentControl> item in _pairOfButtons) {
                // take the wider one and setting it to other one
                // check for 0 because ActualWidth is 0 in splitButton before rendering
                double width1 = item.Key.ActualWidth;
                double width2 = item.Value.ActualWidth;
                // Both buttons of a pair get the wider of the two widths. A width of 0 means a
                // split button that has not been rendered yet, and it is left alone so both are
                // not set to 0.
                if(width1 > width2) {
                    if(width1 != 0) {
                        item.Value.Width = width1;
                        item.Key.Width = width1;
                    }
                }
                else {
                    if(width2 != 0) {
                        item.Value.Width = width2;
                        item.Key.Width = width2;
                    }
                }
            }

            // Dynamic resizing is set up only after pair widths are equal, because it records the
            // current widths as the expanded sizes.
            SetupDynamicButtonResizing();
            // Clearing the timer lets BeginTimerToAdjustAllButtons start a new pass, for example
            // after aerial subgroups change visibility.
            _panelOnLoadedTimer = null;
        }

        /// <summary>
        /// if the timer wasn't going already, make sure to start it up in case everything hasn't been adjusted yet
        /// </summary>
        /// <param name="sender">Ignored</param>
        /// <param name="args">Ignored.</param>
        private void MainPanelOnLoaded(object sender, RoutedEventArgs args) {
            double borderSize = GetButtonBoarderSize();
            // ActualWidth is 0 before layout, so a total this small (only margins plus one) means
            // the groups have not been measured yet, and aligning would use zero widths.
            if (borderSize <= 16) {
                if(_panelOnLoadedTimer != null) {
                    // A wait is already pending, so a second timer is not started.
                    return; //already set to go, we just haven't rendered everything yet
                }

                _panelOnLoadedTimer = new System.Windows.Threading.DispatcherTimer {
                    Interval = TimeSpan.FromMilliseconds(100)
                };
                _ticksWaitingForOnLoaded = 0;
                _panelOnLoadedTimer.Tick += MainPanelOnLoadedTimerTick;
                _panelOnLoadedTimer.Start();
            } else {
                BeginTimerToAdjustAllButtons();
            }
        }

        /// <summary>
        /// Begin a timer to set the widths of buttons properly, but wait a few ticks for the right information to be gathered. If the timer
        /// has already started, then don't start it again
        /// </summary>
        private void BeginTimerToAdjustAllButtons() {
            // If a timer is already running, that run covers this request as well. This also keeps
            // AdjustAllButtons from being queued twice.
            if(_panelOnLoadedTimer != null) {
                return;
            }

            _panelOnLoadedTimer = new System.Windows.Threading.DispatcherTimer {
                Interval = TimeSpan.FromMilliseconds(10)
            };
            _ticksWaitingForOnLoaded = 0;

            _panelOnLoadedTimer.Tick += AdjustAllButtons;
            _panelOnLoadedTimer.Start();
        }

        /// <summary>
        /// Finds the total width including buffer between boarders
        /// </summary>
        /// <returns>The boarder size.</returns>
        private double GetButtonBoarderSize() {
            if(_buttons == null) {
                return 0;
            }

            // Only Border children count. These are the sub group borders, and the spacer
            // StackPanel at the front is excluded.
            double totalWidth =
                _buttons.Children.OfType<Border>()
                .Sum(brd => brd.ActualWidth + brd.BorderThickness.Left + brd.BorderThickness.Right);
            totalWidth += _buttons.Margin.Left + _buttons.Margin.Right;

            // One extra unit is added and the total is rounded up so fractional widths never
            // under-count. For example, borders summing to 1098.3 with margins of 2 give 1101.3,
            // which rounds up to 1102.
            totalWidth += 1;
            return Math.Ceiling(totalWidth);
        }

        #endregion

        /// <summary>
        /// Sets the initial states of the button menus
        /// </summary>
        private void InitializeGroupTextValues() {
            if(_daddy == null) {
                return;
            }

            //if a certain setting doesn't exist, don't try to display it
            if(_measureRoundingCtrl != null) {
                // Each setting is read as a list whose first element is the value. The rounding
                // values must be double and the font sizes int, or the casts throw.
                _measureRoundingCtrl.MsrRounding = (double)((List<object>)_daddy.GetMessageData(MESSAGE_ID.SKE_MEASUREMENT_ROUNDING))[0];
                _measureRoundingCtrl.RoofMsrRounding = (double)((List<object>)_daddy.GetMessageData(MESSAGE_ID.SKE_ROOF_MEASUREMENT_ROUNDING))[0];
            }

            if(_fontSizeCtrl != null) {
                _fontSizeCtrl.LabelFontSize = (int)((List<object>)_daddy.GetMessageData(MESSAGE_ID.LABEL_ENGLISH_POINT_SIZE))[0];
                _fontSizeCtrl.MeasurementFontSize = (int)((List<object>)_daddy.GetMessageData(MESSAGE_ID.MEASUREMENT_ENGLISH_POINT_SIZE))[0];
            }

            if(_subGroupLabelItems != null) {
                for(int i = 0; i < _subGroupLabelItems.Length; i++) {
                    // The workspace list must have at least as many entries as there are label
                    // items, matched by position.
                    _subGroupLabelItems[i].IsChecked = (bool)((List<object>)_daddy.GetMessageData(MESSAGE_ID.SUBGROUP_LABEL_ENG))[i];
                }
            }
        }

        /// <summary>
        /// Updates the specialized aerial sketch toolbar buttons if already initialized
        /// </summary>
        public void UpdateAerialSketchToolBar() {
            if( _buttons != null && _buttons.Children != null && _buttons.Children.Count > 0 ) {
                var daddy = _daddy;
                if(daddy != null && daddy.IsMessageOn(MESSAGE_ID.AERIAL_SKETCH_MODE, null)) {
                    bool isDetailMode = daddy.IsMessageOn( MESSAGE_ID.AERIAL_SKETCH_DETAIL_MODE, null );

                    bool anyChangesMade = false;
                    foreach( object child in _buttons.Children ) {
                        var subGroup = child as Border;
                        if( subGroup != null ) {
                            string tagStr = subGroup.Tag as string;
                            //We can always make subgroups appear, but in legacy mode the detail mode ones should disappear
                            if( RibbonBarMenu.IsAerialSketchSubGroup( tagStr ) ) {
                                bool isSubGrpVisible = RibbonBarMenu.IsAerialSketchSubGrpVisible( tagStr , isDetailMode );

                                // Visibility is changed only when it differs, so a re-alignment is
                                // queued only for real changes.
                                if( isSubGrpVisible && subGroup.Visibility != Visibility.Visible ) {
                                    subGroup.Visibility = Visibility.Visible;
                                    anyChangesMade = true;
                                } else if( !isSubGrpVisible && subGroup.Visibility != Visibility.Collapsed ) {
                                    subGroup.Visibility = Visibility.Collapsed;
                                    anyChangesMade = true;
                                }
                            }
                        }
                    }

                    if(anyChangesMade) {
                        // Showing or collapsing subgroups changes the total width, so button
                        // widths are recalculated.
                        BeginTimerToAdjustAllButtons();
                    }
                }
            }
        }

        /// <summary>
        /// Creates the sketch tool sub group.
        /// </summary>
        /// <returns>The sketch tool sub group.</returns>
        /// <param name="items">Items.</param>
        private Border CreatbrimeRelToolSubGroup([NotNull] IEnumerable<IMenuItem> items) {
            Border bd = new Border();
            bd.BorderThickness = new Thickness(.5);
            bd.BorderBrush = new SolidColorBrush(Colors.Gray);
            bd.Background = new SolidColorBrush(Colors.Transparent);
            int cnt = 0;
            var newItems = new List<IMenuItem>(items);
            Grid mainPanel = new Grid();
            mainPanel.Height = SketchTabHeight;
            mainPanel.ShowGridLines = false;
            
            RowDefinition row1 = new RowDefinition();
            mainPanel.RowDefinitions.Add(row1);
            if(ToolBarState != RibbonBarState.Condensed) {
                RowDefinition row2 = new RowDefinition();
                mainPanel.RowDefinitions.Add(row2);
            }
            mainPanel.UseLayoutRounding = true;
            bd.Child = mainPanel;

            //First button of the current pair of buttons in one column
            ContentControl dummy = new ContentControl();

            for(int j = 0; j < newItems.Count; j++) {
                IMenuItem itm = newItems[j];
                cnt++;
                // A new grid column is added only for the first item of each pair in the normal
                // layout, and for every item in the condensed layout. The column indices set below
                // rely on this count.
                if(cnt % 2 != 0 || ToolBarState == RibbonBarState.Condensed) {
                    ColumnDefinition col = new ColumnDefinition();
                    mainPanel.ColumnDefinitions.Add(col);
                }
                
                Border brd = new Border();
                brd.Margin = new Thickness(1, 0, 1, 0);
                brd.Background = new SolidColorBrush(Colors.Transparent);
                ToolTipService.SetToolTip(brd, itm.ToolTip);

                int columnIndex;
                int rowIndex;
                if(ToolBarState == RibbonBarState.Condensed) {
                    columnIndex = j;
                    rowIndex = 0;
                } else {
                    // In the normal layout, items fill two rows per column, and every odd grid
                    // column holds the spacer added further down. For example, items 0 and 1 go to
                    // column 0, and items 2 and 3 go to column 2, leaving column 1 as the spacer.
                    // In the condensed layout each item gets its own column in a single row.
                    columnIndex = (int)Math.Floor((double)j / 2) * 2;
                    rowIndex = j % 2;
                }
                Grid.SetColumn(brd, columnIndex);
                Grid.SetRow(brd, rowIndex);
                brd.HorizontalAlignment = HorizontalAlignment.Left;
                mainPanel.Children.Add(brd);
                switch(itm.BtnType) {
                case ButtonType.BTN_SPLIT: {
                        RadRibbonSplitButton btn = new RadRibbonSplitButton();
                        AddSplitDropDownMenu(btn, itm);
                        btn.Tag = itm.Msg;
                        btn.SmallImage = SktRC.GetImageResource(itm.IconSource);
                        if(ToolBarState != RibbonBarState.Condensed) {
                            btn.Text = itm.MenuText;
                        } else {
                            btn.Width = 35;
                        }
                        btn.Size = ButtonSize.Medium;
                        btn.MaxHeight = 25;

                        btn.Click += ToolButtonClick;
                        brd.Child = btn;

                        _allButtons.Add(btn);
                    }
                    break;
                case ButtonType.BTN_NORMAL: {
                        RadRibbonButton btn = new RadRibbonButton();
                        btn.Tag = itm.Msg;
                        btn.SmallImage = SktRC.GetImageResource(itm.IconSource);
                        if(ToolBarState != RibbonBarState.Condensed) {
                            btn.Text = itm.MenuText;
                        }
                        btn.Size = ButtonSize.Medium;
                        btn.MaxHeight = 25;

                        btn.Click += ToolButtonClick;
                        brd.Child = btn;

                        _allButtons.Add(btn);
                        if(itm.Msg == MESSAGE_ID.SKE_WALL) {
                            _wallBtn = btn;
                        }
                    }
                    break;
                case ButtonType.BTN_DROPDOWN: {
                        RadRibbonDropDownButton btn = new RadRibbonDropDownButton();
                        AddDropDownMenu(btn, itm);
                        btn.Tag = itm.Msg;
                        btn.SmallImage = SktRC.GetImageResource(itm.IconSource);
                        btn.HorizontalContentAlignment = HorizontalAlignment.Left;

                        if(ToolBarState != RibbonBarState.Condensed) {
                            btn.Text = itm.MenuText;
                        } else {
                            btn.Width = 35;
                        }
                        btn.Size = ButtonSize.Medium;
                        btn.MaxHeight = 25;

                        _allButtons.Add(btn);
                        brd.Child = btn;
                    }
                    break;
 
                case ButtonType.BTN_COLOR_PICKER: {
                        RadRibbonDropDownButton btn = new RadRibbonDropDownButton();
                        btn.DropDownContent = new RadColorSelector();
                        ((RadColorSelector)btn.DropDownContent).SelectedColorChanged += SelectedColorChanged;
                        ((RadColorSelector)btn.DropDownContent).NoColorText = CoreRS.COLOR_PICKER_AUTOMATIC;
                        ((RadColorSelector)btn.DropDownContent).MainPaletteHeaderText = CoreRS.COLOR_PICKER_THEME_COLORS;
                        ((RadColorSelector)btn.DropDownContent).RecentColorsHeaderText = CoreRS.COLOR_PICKER_RECENT_COLORS;
                        ((RadColorSelector)btn.DropDownContent).StandardPaletteHeaderText = CoreRS.COLOR_PICKER_STANDARD_COLORS;

                        btn.Tag = itm.Msg;
                        btn.SmallImage = SktRC.GetImageResource(itm.IconSource);
                        if(ToolBarState != RibbonBarState.Condensed) {
                            btn.Text = itm.MenuText;
                        }
                        btn.Size = ButtonSize.Medium;
                        btn.MaxHeight = 25;

                        _allButtons.Add(btn);
                        brd.Child = btn;
                    }
                    break;
                case ButtonType.BTN_LINE_WIDTH: {
                        RadRibbonDropDownButton btn = new RadRibbonDropDownButton();
                        RadContextMenu contextMenu = new RadContextMenu();
                        // This builds the line widths 1 to 5, and their order matches the widths.
                        for(int i = 1; i < 6; i++) {
                            contextMenu.Items.Add(CreateLineWidthButton(i));
                        }
                        btn.DropDownContent = contextMenu;
                        btn.Tag = itm.Msg;
                        btn.SmallImage = SktRC.GetImageResource(itm.IconSource);
                        if(ToolBarState != RibbonBarState.Condensed) {
                            btn.Text = itm.MenuText;
                        }
                        btn.Size = ButtonSize.Medium;
                        btn.MaxHeight = 25;
                        btn.VerticalAlignment = VerticalAlignment.Center;
                        btn.VerticalContentAlignment = VerticalAlignment.Center;

                        _allButtons.Add(btn);
                        brd.Child = btn;

                        // Width 1 is selected up front, which also sends SKT_LINE_WIDTH to the
                        // workspace while the group is being built.
                        LineWidthClick(contextMenu.Items[0], null);
                    }
                    break;
                }

                // The second item of a column is paired both ways with the first one, which dummy
                // holds at this point. This lets later width adjustments treat the two as one
                // unit. Pairs are made only in the Normal state.
                if(ToolBarState == RibbonBarState.Expanded && (cnt % 2 == 0)) {
                    var button = (ContentControl)brd.Child;
                    if(!_pairOfButtons.ContainsKey(button)) {
                        _pairOfButtons.Add(button, dummy);
                    }

                    if(!_pairOfButtons.ContainsKey(dummy)) {
                        _pairOfButtons.Add(dummy, button);
                    }

                    // to achieve seperation of two columns of buttons, one should spacing between the buttons on the same rows
                    if(cnt != newItems.Count) {
                        ColumnDefinition col = new ColumnDefinition();
                        col.Width = new GridLength(BUFFER_BETWEEN_COLUMNS);
                        mainPanel.ColumnDefinitions.Add(col);
                    }
                } 
                else {
                    // This remembers the first button of the column so the next item can be paired
                    // with it. In the condensed layout it is simply overwritten on every item.
                    dummy = (ContentControl)brd.Child;
                }
            }

            return bd;
        }

        /// <summary>
        /// Aligns the text of a ribbon button to the left and trims it with an ellipsis.
        /// </summary>
        /// <param name="sender">The button to align</param>
        private void ButtonAlignmentFix( [NotNull] object sender ) {
            var currentRadContentControl = sender as ContentControl;
            if( currentRadContentControl == null ) {
                return;
            }

            var childTextBlock = currentRadContentControl.ChildrenOfType<TextBlock>().FirstOrDefault(txt => txt.Text.Any());
            if( childTextBlock != null ) {
                if( currentRadContentControl is RadRibbonButton ) {
                    if( !ReferenceEquals(childTextBlock.Parent, currentRadContentControl) && childTextBlock.Parent is FrameworkElement ) {
                        var btnContentControl = childTextBlock.Parent as FrameworkElement;
                        btnContentControl.HorizontalAlignment = HorizontalAlignment.Left;
                        btnContentControl.VerticalAlignment = VerticalAlignment.Center;
                    }
                } else if( currentRadContentControl is RadRibbonSplitButton ) {

                    currentRadContentControl.HorizontalContentAlignment = HorizontalAlignment.Left;
                } else if( currentRadContentControl is RadRibbonDropDownButton ) {
                    if( !ReferenceEquals(childTextBlock.Parent, currentRadContentControl) && childTextBlock.Parent is FrameworkElement ) {
                        var dropDownBtnContentControl = childTextBlock.Parent as FrameworkElement;
                        dropDownBtnContentControl.HorizontalAlignment = HorizontalAlignment.Stretch;
                        dropDownBtnContentControl.VerticalAlignment = VerticalAlignment.Center;
                    }
                }

                childTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
                childTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
                childTextBlock.VerticalAlignment = VerticalAlignment.Center;
            }
        }

        /// <summary>
        /// Create the sketch text tool sub group.
        /// </summary>
        /// <returns>The sketch text tool sub group.</returns>
        /// <param name="items">Items to add</param>
        private Border CreatbrimeRelTextToolSubGroup([NotNull] IEnumerable<IMenuItem> items) {
            Border bd = new Border();
            bd.BorderThickness = new Thickness(.5);
            bd.BorderBrush = new SolidColorBrush(Colors.Gray);
            StackPanel mainPanel = new StackPanel();
            mainPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            mainPanel.UseLayoutRounding = true;
            bd.Child = mainPanel;
            int cnt = 0;
            StackPanel panel = new StackPanel();
            var newItems = new List<IMenuItem>(items);

            foreach(IMenuItem itm in newItems) {
                cnt++;
                // Text tools stack two per column in the normal layout and one per column when
                // condensed.
                if(cnt % 2 == 1 || ToolBarState == RibbonBarState.Condensed) {
                    panel = new StackPanel();
                    panel.Height = SketchTabHeight;
                    panel.Orientation = System.Windows.Controls.Orientation.Vertical;
                }
                if(itm.Msg == MESSAGE_ID.SKETCH_MEASUREMENT_ROUNDING) {
                    AddMeasurementDropDown(panel, itm);
                } else if(itm.Msg == MESSAGE_ID.SKETCH_FONT_SIZE) {
                    AddFontSizeDropDown(panel, itm);
                } else if(itm.Msg == MESSAGE_ID.SKE_SUBROOM_LABELING) {
                    AddSubGroupLabelingDropDown(panel, itm);
                }

                if(cnt % 2 == 0 || cnt == newItems.Count || ToolBarState == RibbonBarState.Condensed) {
                    mainPanel.Children.Add(panel);
                  
                    // A spacer is added between columns but not after the last one.
                    if(cnt != newItems.Count && ToolBarState == RibbonBarState.Expanded) {
                        StackPanel panel1 = new StackPanel();
                        panel1.Height = SketchTabHeight;
                        panel1.Width = BUFFER_BETWEEN_COLUMNS;
                        mainPanel.Children.Add(panel1);
                    }
                }
            }

            return bd;
        }

        /// <summary>
        /// Adds the measurement rounding drop down to the panel.
        /// </summary>
        /// <param name="panel">Panel.</param>
        /// <param name="itm">Itm.</param>
        private void AddMeasurementDropDown(StackPanel panel, IMenuItem itm) {
            Border dummyBorder = new Border();
            dummyBorder.Background = new SolidColorBrush(Colors.Transparent);
            ToolTipService.SetToolTip(dummyBorder, SktRC.GetString("MEASUREMENT_ROUNDING"));
            RadRibbonDropDownButton btn = new RadRibbonDropDownButton();
            _measureRoundingCtrl = new MeasureRounding();
            _measureRoundingCtrl.Init(_useMetric);
            btn.SmallImage = SktRC.GetImageResource(itm.IconSource);
            btn.Tag = itm.Msg;
            btn.DropDownContent = _measureRoundingCtrl;
            _measureRoundingCtrl.MsrChanged += MeasureRoundingCtrlChanged;
            _measureRoundingCtrl.RoofMsrChanged += RoofMeasureRoundingCtrlChanged;
            if(ToolBarState != RibbonBarState.Condensed) {
                btn.Text = SktRC.GetString("MEASUREMENTS");
            }
            btn.Size = ButtonSize.Medium;
            btn.MaxHeight = 25;
            btn.VerticalAlignment = VerticalAlignment.Center;
            btn.VerticalContentAlignment = VerticalAlignment.Center;

            _allButtons.Add(btn);
            _msmtButton = btn;
            dummyBorder.Child = btn;

            panel.Children.Add(dummyBorder);
        }

        /// <summary>
        /// Creates a font size drop down panel group.
        /// </summary>
        /// <param name="panel">Panel.</param>
        /// <param name="itm">The menu item to make dropdown anchored.</param>
        private void AddFontSizeDropDown(StackPanel panel, IMenuItem itm) {
            Border dummyBorder = new Border();

            dummyBorder.Background = new SolidColorBrush(Colors.Transparent);
            ToolTipService.SetToolTip(dummyBorder, SktRC.GetString("FONT_SIZE"));
            RadRibbonDropDownButton btn = new RadRibbonDropDownButton();
            btn.SmallImage = SktRC.GetImageResource(itm.IconSource);
            _fontSizeCtrl = new FontSizeControl();
            btn.DropDownContent = _fontSizeCtrl;
            btn.Tag = itm.Msg;
            _fontSizeCtrl.LabelFontSizeChanged += LabelFontSizeCtrlChanged;
            _fontSizeCtrl.MeasurementFontSizeChanged += MeasurementFontSizeCtrlChanged;

            if(ToolBarState != RibbonBarState.Condensed) {
                btn.Text = SktRC.GetString("FONT_SIZE");
            }
            btn.Size = ButtonSize.Medium;
            btn.MaxHeight = 25;
            btn.VerticalAlignment = VerticalAlignment.Center;
            btn.VerticalContentAlignment = VerticalAlignment.Center;
            btn.HorizontalContentAlignment = HorizontalAlignment.Left;
            _allButtons.Add(btn);
            // The font size button is paired with the most recently built measurement button. This
            // relies on the measurement item coming first in the text tool group.
            if(!_pairOfButtons.ContainsKey(btn)) {
                _pairOfButtons.Add(btn, _msmtButton);
            }

            if(!_pairOfButtons.ContainsKey(_msmtButton)) {
                _pairOfButtons.Add(_msmtButton, btn);
            }
            dummyBorder.Child = btn;

            panel.Children.Add(dummyBorder);
        }

        /// <summary>
        /// Adds the subgroup labeling drop down.
        /// </summary>
        /// <param name="panel">Panel.</param>
        /// <param name="itm">Iconic menu item to produce for sketching.</param>
        private void AddSubGroupLabelingDropDown( StackPanel panel , IMenuItem itm ) {
            Border dummyBorder = new Border();

            dummyBorder.Background = new SolidColorBrush(Colors.Transparent);
            ToolTipService.SetToolTip(dummyBorder, SktRC.GetString("SUBGROUP_LABELING"));

            RadRibbonDropDownButton btn = new RadRibbonDropDownButton();
            btn.SmallImage = SktRC.GetImageResource(itm.IconSource);

            IReadOnlyList<IMenuItem> items = RibbonBarMenu.SubGroupLabelItems;

            // The label items keep the order of RibbonBarMenu.SubGroupLabelItems.
            // InitializeGroupTextValues reads the workspace data in that same order.
            _subGroupLabelItems = new RadMenuItem[items.Count];
            for(int i = 0; i < items.Count; i++) {
                IMenuItem item = items[i];
                RadMenuItem rmi = new RadMenuItem() {
                    Header = item.MenuText,
                    Tag = item.SubTag
                };
                _subGroupLabelItems[i] = rmi;
            }
            {
                RadContextMenu contextMenu = new RadContextMenu();
                for(int i = 0; i < _subGroupLabelItems.Length; i++) {
                    _subGroupLabelItems[i].Click += MenuItemClicked;
                    contextMenu.Items.Add(_subGroupLabelItems[i]);
                }
                contextMenu.Tag = MESSAGE_ID.SUBGROUP_LABEL_ENG;
                btn.DropDownContent = contextMenu;
                btn.Tag = itm.Msg;
                if(ToolBarState != RibbonBarState.Condensed) {
                    btn.Text = SktRC.GetString("SUBGROUP_LABELING");
                }
                btn.Size = ButtonSize.Medium;
                btn.MaxHeight = 25;
                btn.VerticalAlignment = VerticalAlignment.Center;
                btn.VerticalContentAlignment = VerticalAlignment.Center;

                _allButtons.Add(btn);
                dummyBorder.Child = btn;
                panel.Children.Add(dummyBorder);
            }
        }

        /// <summary>
        /// The specific logic that adds various subitems for dropdown button menus that the user should click on to choose
        /// </summary>
        /// <param name="button">Button.</param>
        /// <param name="item">Item.</param>
        private void AddSplitDropDownMenu([NotNull] RadRibbonSplitButton button, [NotNull] IMenuItem item) {
            var contextMenu = new RadContextMenu();

            // Setup button-specific handling
            switch(item.Msg) {
            case MESSAGE_ID.SKE_ROOM:
                button.DropDownOpening += RoomDropDownOpening;
                break;
            case MESSAGE_ID.SKE_ROOF:
                button.LostFocus += RoofButtonLostFocus;
                break;
            case MESSAGE_ID.SKETCH_TEMPLATE:
                button.DropDownOpening += TemplateDropDownOpening;
                _templateMenuItems = new List<RadMenuItem>();
                break;
            case MESSAGE_ID.SKETCH_MACRO:
                button.DropDownOpening += MacroDropDownOpening;
                _macroMenuItems = new List<RadMenuItem>();
                _macroSplitButton = button;
                break;
            case MESSAGE_ID.SKE_WINDOW:
                _windowsMenuItems = new List<RadMenuItem>();
                button.DropDownOpening += WindowsDropDownOpening;
                break;
            case MESSAGE_ID.SKE_DOORWAY:
                _doorsMenuItems = new List<RadMenuItem>();
                button.DropDownOpening += DoorDropDownOpening;
                break;
            case MESSAGE_ID.SKE_ROTATE:
                var nextUserPrefs = SysCore.GetUserPrefs(_iHost.StateVars);
                int cnt = item.SubItems.Count;
                // The stored rotate mode selects the default sub item only when it is a valid
                // index. Otherwise the defaults from the menu definition are kept.
                if(cnt > nextUserPrefs.RotateMode) {
                    for(int i = 0; i < cnt; i++) {
                        item.SubItems[i].IsDefault = false;
                    }
                    item.SubItems[nextUserPrefs.RotateMode].IsDefault = true;
                }
                break;
            }

            //Done setting up specifics

            if(item.Msg == MESSAGE_ID.SKE_WINDOW || item.Msg == MESSAGE_ID.SKE_DOORWAY) {
                AddDoorWindowSplitDropDownMenu(item, contextMenu);
            }
            else {
                foreach(IMenuItem subItem in item.SubItems) {
                    RadMenuItem newItem = new RadMenuItem {
                        Header = subItem.MenuText,
                        Tag = subItem.SubTag
                    };

                    if(subItem.IsDefault) {
                        newItem.IsChecked = true;
                    }
                    if(subItem.SubTag != null && subItem.SubTag.MenuType == SubMenuType.Seperator) {
                        newItem.IsSeparator = true;
                    }

                    if(subItem.SubItems != null) {
                        foreach(IMenuItem subSubItem in subItem.SubItems) {
                            RadMenuItem newSubItem = new RadMenuItem {
                                Header = subSubItem.MenuText,
                                Tag = subSubItem.SubTag
                            };
                            newSubItem.Click += SubMenuItemClicked;

                            newItem.Items.Add(newSubItem);
                        }
                        // Only an item that has sub items is treated as the custom roof entry. Its
                        // children send a pair of indices through SubMenuItemClicked instead of
                        // MenuItemClicked.
                        _customRoofItem = newItem;
                    }
                    else {
                        newItem.Click += MenuItemClicked;
                    }
                    contextMenu.Items.Add(newItem);

                    //Keep the recent template and macro items to update them when the drop down opens
                    if(item.Msg == MESSAGE_ID.SKETCH_TEMPLATE) {
                        // The template and macro items are kept in menu order so
                        // UpdateRecentMenuItems can relabel them by position.
                        _templateMenuItems.Add(newItem);
                    } else if( item.Msg == MESSAGE_ID.SKETCH_MACRO ) {
                        _macroMenuItems.Add( newItem );
                    }
                }
            }

            contextMenu.Tag = item.Msg;
            button.DropDownContent = contextMenu;

            // Only messages listed in IsSplitDropDownMessage are shared through _sketchSplitMenus.
            // All other menus stay local to their button.
            if(!IsSplitDropDownMessage(item.Msg)) {
                // Check if the button is a SplitDropDown button,
                return;
            } else if(_sketchSplitMenus != null && _sketchSplitMenus.ContainsKey(item.Msg)) {
                //Synchronize drop down menus
                
                bool foundChecked = false;
                List<string> headers = new List<string>();
                int foundInDifferentGroup = 0;
                // An earlier menu for the same message exists, for example one built for another
                // tab. Its checks are copied onto the new menu by header text, and the new menu
                // then replaces it in the map.
                RadContextMenu tagContextMenu = _sketchSplitMenus[item.Msg] as RadContextMenu;
                if(tagContextMenu != null) {
                    //Find the checked item that needs to be unchecked
                    foreach(RadMenuItem tagItem in tagContextMenu.Items) {
                        if(tagItem.IsChecked) {
                            // A checked sub item is cleared and remembered as well, so that the new menu
                            // takes over the checks of the sub menus too.
                            if(tagItem.HasItems)
                            {
                                foreach(RadMenuItem subitem in tagItem.Items)
                                {
                                    if(subitem.IsChecked)
                                    {
                                        subitem.IsChecked = false;
                                        headers.Add(subitem.Header as string);
                                        foundChecked = true;
                                        ++foundInDifferentGroup;
                                        break;
                                    }
                                }
                            }

                            if(foundChecked == false)
                            {
                                headers.Add(tagItem.Header as string);
                                ++foundInDifferentGroup;
                            }
                        }
                    }

                    if (headers.Any()) {
                        // The new menu's default checks are cleared first, so only the
                        // carried-over selection remains checked.
                        foreach(RadMenuItem newItem in contextMenu.Items) {
                            if(newItem.IsChecked) {
                                newItem.IsChecked = false;
                                if(newItem.HasItems) {
                                    foreach(RadMenuItem newSubItem in newItem.Items) {
                                        newSubItem.IsChecked = false;
                                    }
                                }
                            }
                            if(foundChecked == false) {
                                string test = newItem.Header as string;
                                if(test != null && headers.Contains(test)) {
                                    newItem.IsChecked = true;
                                    --foundInDifferentGroup;
                                }
                            }
                            else if(newItem.HasItems) {
                                foreach(RadMenuItem subItem in newItem.Items) {
                                    string test = subItem.Header as string;
                                    if(test != null && headers.Contains(test)) {
                                        subItem.IsChecked = true;
                                        --foundInDifferentGroup;
                                        // A matching sub item also checks its parent, so
                                        // GetMessageData finds the parent and then the sub item.
                                        newItem.IsChecked = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                
                // This replaces the stored menu with the newly built one and returns before the
                // Add below, which would throw on a duplicate key.
                _sketchSplitMenus[item.Msg] = contextMenu;
                return; //replaced button contents to stay in sync
            } else if(_sketchSplitMenus == null) {
                _sketchSplitMenus = new Dictionary<MESSAGE_ID, object>();
            }
            // This is the first menu for this message, so it is recorded for later rebuilds to
            // sync against.
            _sketchSplitMenus.Add(item.Msg, contextMenu);
        }

        /// <summary>
        /// Handles window parameter settings opened from the context menu on the ribbon tab
        /// </summary>
        /// <param name="item">Item to handle</param>
        /// <param name="menu">Menu to search</param>
        private void AddDoorWindowSplitDropDownMenu(IMenuItem item, RadContextMenu menu) {
            var nextUserPrefs = SysCore.GetUserPrefs(_iHost.StateVars);

            Daddy workSpace = _daddy;

            foreach(IMenuItem subItem in item.SubItems) {
                var newSubItem = new RadMenuItem {
                    Header = subItem.MenuText,
                    Tag = subItem.SubTag
                };
                // Each check mark is taken from the user preferences through the workspace when
                // the menu is built, not from the menu definition.
                newSubItem.IsChecked = workSpace.IsMenuItemChecked(nextUserPrefs, subItem, newSubItem);
                newSubItem.Click += MenuItemClicked;
                menu.Items.Add(newSubItem);

                if(item.Msg == MESSAGE_ID.SKE_WINDOW) {
                    _windowsMenuItems.Add(newSubItem);
                } else if(item.Msg == MESSAGE_ID.SKE_DOORWAY) {
                    _doorsMenuItems.Add(newSubItem);
                }
            }
        }

        /// <summary>
        /// Creates the line width button.
        /// </summary>
        /// <returns>The line width button.</returns>
        /// <param name="lineWidth">Line width.</param>
        private RadRibbonButton CreateLineWidthButton( int lineWidth ) {
            Image img = new Image();
            img.Width = IMAGE_WIDTH_SIZE;
            img.Height = IMAGE_HEIGHT_SIZE;
            img.Source = CreateButtonImage(lineWidth, Colors.Transparent);

            RadRibbonButton newBtn = new RadRibbonButton();
            newBtn.Content = img;
            newBtn.Tag = lineWidth;
            newBtn.Click += LineWidthClick;

            return newBtn;
        }

        #endregion

        #region -------- Event Handling Methods --------

        /// <summary>
        /// Handles event when tool button clicked.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The RoutedEventArgs event.</param>
        private void ToolButtonClick( object sender, RoutedEventArgs e ) {
            ContentControl btn = sender as ContentControl;
            MESSAGE_ID msg;
            //Prevent any methods from attempting to do anything if the sender isn't a button
            if(btn != null) {
                // Every button wired to this handler must carry its MESSAGE_ID in Tag, or the cast
                // throws.
                msg = (MESSAGE_ID)btn.Tag;
            } else {
                return;
            }
            List<object> data = GetSpecialMenuData(btn, msg);

            _daddy.SendSketchMessage(msg, data);

            // These commands can switch between aerial detail and legacy mode, so subgroup
            // visibility is checked again afterwards.
            if(msg == MESSAGE_ID.SKE_PLAN_VIEW || msg == MESSAGE_ID.SKE_ELEVATION_VIEW || msg == MESSAGE_ID.SKT_COMMIT) {
                UpdateAerialSketchToolBar();
            }

            if(msg == MESSAGE_ID.EXIT_AERIAL_SKETCH && ExitAerialSketchEvent != null) {
                ExitAerialSketchEvent();
            }
        }

        /// <summary>
        /// Collects the data that goes with the message of a clicked button
        /// </summary>
        /// <returns>The special menu data.</returns>
        /// <param name="button">Button.</param>
        /// <param name="m">The message to analyze.</param>
        private List<object> GetSpecialMenuData( ContentControl button , MESSAGE_ID m ) {
            var data = new List<object>();
            RadContextMenu dropDownContent = null;
            RadSplitButton dropDown = button is RadSplitButton ? (RadSplitButton)button : null;
            if( dropDown != null ) {
                dropDownContent = (RadContextMenu)dropDown.DropDownContent;
            }

            switch(m) {
            case MESSAGE_ID.SKE_LINE:
            case MESSAGE_ID.SKE_ARC:
            case MESSAGE_ID.SKT_RECTANGLE:
            case MESSAGE_ID.SKT_CIRCLE:
                // Drawing tools receive the last colour and width chosen in the pickers as an ARGB
                // value and an integer width.
                data.Add(_lineColor.ToArgb());
                data.Add(_lineWidth);
                break;
            case MESSAGE_ID.SKE_FILL:
                data.Add(_fillColor.ToArgb());
                break;
            case MESSAGE_ID.SKE_ROOF:
                if(dropDownContent != null) {
                    // The roof sends one value: the enum-mapped roof position, possibly offset by
                    // the checked custom sub item.
                    data = GetMessageData(dropDownContent.Items, 1, m);
                }
                break;
            case MESSAGE_ID.SKE_ROOM:
                if(dropDownContent != null) {
                    data = GetMessageData(dropDownContent.Items, 1, m);
                }
                break;
            case MESSAGE_ID.SKE_WINDOW:
                if(dropDownContent != null) {
                    // A window sends up to three checked positions and a door up to two, which
                    // matches what MenuItemClicked sends for the same menus.
                    data = GetMessageData(dropDownContent.Items, 3, m);
                }
                break;
            case MESSAGE_ID.SKE_DOORWAY:
                if(dropDownContent != null) {
                    data = GetMessageData(dropDownContent.Items, 2, m);
                }
                break;
            case MESSAGE_ID.ROOF_PITCH:
            case MESSAGE_ID.SKE_ROTATE:
            case MESSAGE_ID.SKETCH_OPENING:
            case MESSAGE_ID.SKETCH_TEMPLATE:
            case MESSAGE_ID.SKETCH_MACRO:
            case MESSAGE_ID.SKETCH_COLORS:
                if(dropDownContent != null) {
                    data = GetMessageData(dropDownContent.Items, 1, m);
                }
                break;
            case MESSAGE_ID.ADD_SOFFIT:
            case MESSAGE_ID.ADD_FASCIA:
                // Soffit and fascia pass the button itself as their data.
                data.Add(button);
                break;
            }
            // An empty list is turned into null, so the workspace receives null when there is no
            // extra data.
            return data.Count != 0 ? data : null;
        }

        /// <summary>
        /// Changes a position in menu to an enum value of roof type
        /// </summary>
        /// <returns>The menu position to enume identifier.</returns>
        /// <param name="MenuPos">Menu position.</param>
        private static RoofType RoofMenuPosToEnumID( int MenuPos ) {
            // MenuPos must be a valid index into ROOF_ORDER. Because it is taken after the
            // separator adjustment, it is the position within the roof section of the menu.
            return EnumMethods.ROOF_ORDER[MenuPos];
        }

        /// <summary>
        /// Gets the message data.
        /// Looks for the positions of the checked items within a menu.
        /// </summary>
        /// <returns>The message data.</returns>
        /// <param name="items">Collection of items inside this button's notional list</param>
        /// <param name="numToFind">Number to find.</param>
        /// <param name="message">Message.</param>
        private static List<object> GetMessageData([NotNull] ItemCollection items, int numToFind, MESSAGE_ID message) {
            var returnData = new List<object>(numToFind);

            int cnt = items.Count;
            int Index_Adjustment = 0;
            for(int i = 0; i < cnt; i++) {
                var itm = (RadMenuItem)items[i];
                if(itm != null && itm.IsChecked) {
                    // The value sent is the item's position counted from just after the most
                    // recent separator, not its raw index. For example, in the items [A, B,
                    // separator, C, D] the separator sits at index 2, so the adjustment becomes 3
                    // and a checked C (index 3) yields 0. Checked items before any separator keep
                    // their raw index.
                    int dataVal = i - Index_Adjustment;
                    if(message == MESSAGE_ID.SKE_ROOF) {
                        dataVal = (int)RoofMenuPosToEnumID(dataVal);
                        // For the custom roof, the position of the first checked sub item is added
                        // to the enum value, so sub item 2 gives CUSTOM_ROOF + 2. If no sub item
                        // is checked, the plain CUSTOM_ROOF value is sent.
                        if(dataVal == (int)RoofType.Custom && itm.Items != null) { //custom roof, where the checked sub item gives the offset
                            int customCnt = itm.Items.Count;
                            for(int j = 0; j < customCnt; j++) {
                                var customItem = itm.Items[j] as RadMenuItem;
                                if(customItem != null && customItem.IsChecked == true) {
                                    dataVal += j;
                                    break;
                                }

                            }
                        }
                    }
                    returnData.Add(dataVal);
                    // Collection stops once numToFind checked items are found. Window menus ask
                    // for 3, door menus for 2 and the rest for 1, so any further checked items are
                    // ignored. The list may hold fewer values than asked for, and it is empty when
                    // nothing is checked.
                    if(returnData.Count < numToFind) {
                        continue;
                    } else {
                        break;
                    }
                } else if(itm != null) {
                    if(itm.IsSeparator) { //Have to take the separator into account in roof context menu index
                        // Any position reported after this point is measured from the item that
                        // follows the separator. A later separator replaces the adjustment rather
                        // than adding to it.
                        Index_Adjustment = i + 1; //skip the separator location
                    }
                }
            }
            return returnData;
        }

        /// <summary>
        /// Adds an initial value to the button's context menu with its message
        /// Simpler than split button.
        /// </summary>
        /// <param name="button">Button.</param>
        /// <param name="item">Item data.</param>
        private void AddDropDownMenu([NotNull] RadRibbonDropDownButton button, [NotNull] IMenuItem item) {
            var contextMenu = new RadContextMenu();
            // The estimate window options menu is built separately so its pane items can reflect
            // and store check state.
            if(item.Msg != MESSAGE_ID.ESTIMATE_WINDOW_SHOW_OPTIONS) {
                foreach(IMenuItem subItem in item.SubItems) {
                    var newItem = new RadMenuItem {
                        Header = subItem.MenuText,
                        Tag = subItem.Msg
                    };
                    newItem.Click += DropDownMenuItemClicked;
                    contextMenu.Items.Add(newItem);
                }

                //populate _viewsMenuItems if the dropdown is for 3D view and define the event
                if(item.Msg == MESSAGE_ID.VIEW) {
                    _viewsMenuItems = new List<RadMenuItem>();
                    foreach(RadMenuItem subItem in contextMenu.Items) {
                        _viewsMenuItems.Add(subItem);
                    }
                    button.DropDownOpening += LoadViewDropDownOpening;
                }
            } else {
                AddEstimateWindowMenuItems(item, contextMenu);
            }
            button.DropDownContent = contextMenu;

            if(item.Msg == MESSAGE_ID.SKE_IMPORT || item.Msg == MESSAGE_ID.EST_IMPORT_EXPORT) {
                button.DropDownOpening += ImportExportDropDownOpening;
            }
        }

        /// <summary>
        /// Sends the chosen color to the sketch and remembers it as line or fill color
        /// </summary>
        /// <param name="sender">The color selector.</param>
        /// <param name="e">Ignored.</param>
        private void SelectedColorChanged( object sender , EventArgs e ) {
            Color color = ((RadColorSelector)sender).SelectedColor;

            RadRibbonDropDownButton btn = ((RadColorSelector)sender).ParentOfType<RadRibbonDropDownButton>();
            if(btn != null) {
                if(_daddy != null) {
                    var data = new List<object>();
                    data.Add(color);
                    _daddy.SendSketchMessage((MESSAGE_ID)btn.Tag, data);
                }
                // The chosen colour is remembered so later line tools and fills reuse it in
                // GetSpecialMenuData.
                if((MESSAGE_ID)btn.Tag == MESSAGE_ID.SKE_PEN_COLOR) {
                    _lineColor = color;
                } else if((MESSAGE_ID)btn.Tag == MESSAGE_ID.SKT_BACK_COLOR) {
                    _fillColor = color;
                }
            }
        }

        /// <summary>
        /// Selects a line width, marks its button and sends it to the sketch.
        /// </summary>
        /// <param name="sender">The line width button.</param>
        /// <param name="e">Ignored.</param>
        private void LineWidthClick( object sender , RoutedEventArgs e ) {
            RadRibbonButton rb = (RadRibbonButton)sender;
            _lineWidth = (int)rb.Tag;
            // This assumes the button sits directly in the line width context menu, and it marks
            // only the chosen width with an orange border.
            RadContextMenu parent = (RadContextMenu)rb.Parent;
            foreach(RadRibbonButton itm in parent.Items) {
                itm.BorderBrush = new SolidColorBrush(Colors.Transparent);
            }
            rb.BorderBrush = new SolidColorBrush(Colors.Orange);
            if(_daddy != null) {
                var data = new List<object>();
                data.Add(_lineWidth);
                _daddy.SendSketchMessage(MESSAGE_ID.SKE_LINE_WIDTH, data);
            }
        }

        /// <summary>
        /// Measures the rounding control changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The Selected Changed List.</param>
        private void MeasureRoundingCtrlChanged( object sender , SelectionChangedEventArgs e ) {
            // Only the first newly selected option is sent, so the event must carry at least one
            // added item.
            var data = new List<object>() {
                ((RoundingOpt)e.AddedItems[0]).Value
            };

            _daddy.SendSketchMessage(MESSAGE_ID.SKE_MEASUREMENT_ROUNDING, data);
        }

        /// <summary>
        /// Roofs the measure rounding control changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">The Selected Changed List.</param>
        private void RoofMeasureRoundingCtrlChanged( object sender , SelectionChangedEventArgs e ) {
            var data = new List<object>() {
                ((RoundingOpt)e.AddedItems[0]).Value
            };

            _daddy.SendSketchMessage(MESSAGE_ID.SKE_ROOF_MEASUREMENT_ROUNDING, data);
        }

        /// <summary>
        /// Labels the font size control changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">The Selected Changed List.</param>
        private void LabelFontSizeCtrlChanged( object sender , SelectionChangedEventArgs e ) {
            var data = new List<Object>() {
                e.AddedItems[0]
            };

            _daddy.SendSketchMessage(MESSAGE_ID.LABEL_ENGLISH_POINT_SIZE, data);
        }

        /// <summary>
        /// Measurements the font size control changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">The Selected Changed List.</param>
        private void MeasurementFontSizeCtrlChanged( object sender , SelectionChangedEventArgs e ) {
            var data = new List<Object>() {
                e.AddedItems[0]
            };

            _daddy.SendSketchMessage(MESSAGE_ID.MEASUREMENT_ENGLISH_POINT_SIZE, data);
        }

        /// <summary>
        /// Menus the item clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args created when a selection on the menu happens.</param>
        private void MenuItemClicked( object sender , RoutedEventArgs e ) {
            RadMenuItem menuItem = sender as RadMenuItem;
            if(menuItem != null) {
                RadContextMenu parent = (RadContextMenu)menuItem.Parent;
                // Only menus tagged with a MESSAGE_ID and items tagged with ISubMenuItemTag take
                // part. Other items only resynchronise the workspace map below.
                if(parent.Tag is MESSAGE_ID && menuItem.Tag is ISubMenuItemTag) {
                    var menuTag = (MESSAGE_ID)parent.Tag;
                    var subTag = (ISubMenuItemTag)menuItem.Tag;
                    //uncheck all others of this ISubMenuItemTag type so there are not multiple violations with different variables
                    // of the same tag
                    foreach(RadMenuItem newMenuItem in parent.Items) {
                        // Every item in a tagged menu must carry an ISubMenuItemTag, including
                        // separators, or this cast throws.
                        if(((ISubMenuItemTag)newMenuItem.Tag).MenuType == subTag.MenuType) {
                            newMenuItem.IsChecked = false;
                            //Cleanup old checkmarks
                            if(newMenuItem.HasItems) {
                                foreach(RadMenuItem subItem in newMenuItem.Items) {
                                    if(subItem.IsChecked) {
                                        subItem.IsChecked = false;
                                    }
                                }
                            }
                        }
                    }
                    //Make the current one checked
                    menuItem.IsChecked = true;
                    List<object> data = new List<object>();
                    if(menuTag == MESSAGE_ID.SKE_WINDOW) {
                        data = GetMessageData(parent.Items, 3, menuTag);
                        WindowItemSelected(data);
                    }
                    else if(menuTag == MESSAGE_ID.SKE_DOORWAY) {
                        data = GetMessageData(parent.Items, 2, menuTag);
                        DoorItemSelected(data);
                    }
                    else {
                        // Other menus send the item's own Index rather than its position in the
                        // menu.
                        data.Add(subTag.Index);
                    }

                    _daddy.SendSketchMessage(menuTag, data);
                }
            }
            // This always runs, so the workspace sees the current menu map after any click.
            _daddy.SplitDropDownMenus = _sketchSplitMenus;
        }

        /// <summary>
        /// Passes the selected window options to the workspace
        /// </summary>
        /// <param name="data">Positions of the checked window items.</param>
        private void WindowItemSelected([CanBeNull] List<object> data) {
            _daddy.WindowItemSelected(data, _windowsMenuItems);
        }

        /// <summary>
        /// Passes the selected door options to the workspace
        /// </summary>
        /// <param name="data">Positions of the checked door items.</param>
        private void DoorItemSelected([CanBeNull] List<object> data) {
            _daddy.DoorItemSelected(data, _doorsMenuItems);
        }

        /// <summary>
        /// Template drop down opens: refreshes the recent templates.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void TemplateDropDownOpening( object sender , RoutedEventArgs e ) {
            UpdateRecentMenuItems(false);
        }

        /// <summary>
        /// Rooms drop down open.
        /// </summary>
        private void RoomDropDownOpening(object sender, RoutedEventArgs e) {
            RadRibbonSplitButton btn = sender as RadRibbonSplitButton;
            if(btn != null) {
                RadContextMenu menu = btn.DropDownContent as RadContextMenu;
                if(menu != null) {
                    foreach(var item in menu.Items) {
                        RadMenuItem itm = item as RadMenuItem;
                        // The dimension room item is found by its header text, so it depends on
                        // the header matching the DIMENSION_ROOM string.
                        if(itm != null && (string)itm.Header == SktRC.GetString("DIMENSION_ROOM")) {
                            //Disable the dimension room item if the sketch mode is locked
                            itm.IsEnabled = _iHost.SkMode != SketchMode.Locked;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the recent menu items.
        /// </summary>
        /// <param name="isMacro">Is the item recent macro.</param>
        private void UpdateRecentMenuItems(bool isMacro) {
            string[] items;
            List<RadMenuItem> menuItems;
            if(isMacro) {
                // The last macro item is excluded from the recent list, and missing entries are
                // padded with empty strings to fill the other slots.
                int btnCount = _macroMenuItems.Count - 1;
                items = _iHost.GetRecentMacroList();
                int lenItems = items.Length;
                if( lenItems < btnCount ) {
                    Array.Resize(ref items, btnCount);
                }
                for(int i = lenItems; i < btnCount; i++) {
                    items[i] = "";
                }
                menuItems = _macroMenuItems;
            } else {
                var nextUserPrefs = SysCore.GetUserPrefs(_iHost.StateVars);
                items = nextUserPrefs.RecentTemplates;
                menuItems = _templateMenuItems;
            }
            int btnCount1 = menuItems.Count;
            for(int i = 0; i < btnCount1; i++) {
                // All checks are cleared, and then exactly one is set below: the first recent
                // entry when one exists, otherwise the last item.
                menuItems[i].IsChecked = false;
            }
            if( !menuItems[btnCount1 - 1].IsChecked && items.Length > 0 && items[0].Length > 0 ) {
                menuItems[0].IsChecked = true;
            } else {
                menuItems[btnCount1 - 1].IsChecked = true;
            }

            // The last item is never relabelled. Empty entries collapse their item so no blank
            // rows show.
            for(int i = 0; i < items.Length && i < btnCount1 - 1; i++) {
                if(items[i].Length > 0) {
                    if(!isMacro) {
                        // Template names are translated for display, and the translated text
                        // replaces the array entry that is then shown.
                        _iHost.TranslatbrimeRelTemplateFromDisplay(items[i], out items[i]);
                    }
                    menuItems[i].Header = items[i];
                    menuItems[i].Visibility = Visibility.Visible;
                } else {
                    menuItems[i].Header = string.Empty;
                    menuItems[i].Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Macro drop down box has opened.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void MacroDropDownOpening( object sender , RoutedEventArgs e ) {
            UpdateRecentMenuItems( true );
        }

        /// <summary>
        /// Windows items drop down opens.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void WindowsDropDownOpening(object sender, RoutedEventArgs e) {
            _daddy.WindowsDropDownOpening(_windowsMenuItems);
        }

        /// <summary>
        /// Doors drop down opening
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void DoorDropDownOpening(object sender, RoutedEventArgs e) {
            _daddy.DoorDropDownOpening(_doorsMenuItems);
        }

        /// <summary>
        /// Event Handler for a Submenu clicked
        ///     Such as clicking on a roof materal type - Shingles, Tiles, ...
        /// </summary>
        /// <param name="sender">Sending object.</param>
        /// <param name="e">Routed Event args.</param>
        private void SubMenuItemClicked(object sender, RoutedEventArgs e) {
            RadMenuItem subItem = sender as RadMenuItem;
            if(subItem != null && subItem.Tag != null && subItem.Tag is ISubMenuItemTag) {
                ISubMenuItemTag subTag = (ISubMenuItemTag)subItem.Tag;
                int subIndex = subTag.Index;
                // This expects the sub item's parent to be a menu item inside a context menu,
                // which is the custom roof layout built in AddSplitDropDownMenu.
                RadMenuItem parent = (RadMenuItem)subItem.Parent;
                if(parent != null && parent.Tag != null && parent.Tag is ISubMenuItemTag) {
                    foreach(RadMenuItem checkedItem in parent.Items) {
                        checkedItem.IsChecked = false;
                    }
                    subItem.IsChecked = true;

                    var parentRealItem = (RadContextMenu)parent.Parent;
                    //The top-most context menu tag holds the message we are giving information to
                    if(parentRealItem.Tag is MESSAGE_ID) {
                        var menuTag = (MESSAGE_ID)parentRealItem.Tag;
                        var subTag2 = (ISubMenuItemTag)parent.Tag;
                        //uncheck all others of this ISubMenuItemTag type so there are not multiple violations with different variables
                        // of the same tag
                        foreach(RadMenuItem newMenuItem in parentRealItem.Items) {
                            if(((ISubMenuItemTag)newMenuItem.Tag).MenuType == subTag2.MenuType) {
                                newMenuItem.IsChecked = false;
                            }
                        }
                        //Make the current one checked
                        parent.IsChecked = true;

                        var data = new List<object>();
                        data.Add(subTag2.Index);
                        // Two values are sent: the parent's index, then the chosen sub item's
                        // index.
                        data.Add(subIndex);
                        _daddy.SendSketchMessage(menuTag, data);
                    }
                }
            }
        }

        /// <summary>
        /// When mouse clicks outside the roof button, the context menu has to be manually closed or it does not close correctly
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments ignored.</param>
        private void RoofButtonLostFocus(object sender, RoutedEventArgs e) {
            // The roof menu must already be in the map, because the indexer throws on a missing
            // key. The menu is closed only when the mouse is over it as focus leaves.
            RadContextMenu context = (RadContextMenu)_sketchSplitMenus[MESSAGE_ID.SKE_ROOF];
            if(context == null || context.IsMouseDirectlyOver == false || _allButtons == null) {
                return;
            }
            
            //To make sure that the context menu is for the roof dropdown button
            int findBtn = _allButtons.FindIndex(FindRoofButton);        
            if(findBtn > -1 && _allButtons[findBtn] != null) {
                var btn = _allButtons[findBtn] as RadRibbonSplitButton;
                if(btn != null) {
                    btn.IsOpen = false;
                }
            } 
        }

        /// <summary>
        /// Finds the ribbon bar roof button.
        /// </summary>
        /// <returns><c>true</c>, if roof button was found, <c>false</c> otherwise.</returns>
        /// <param name="btn">Bt.</param>
        private bool FindRoofButton( ContentControl btn ) {
            //Comparing with the text of the button
            if(btn is RadRibbonSplitButton && ((RadRibbonSplitButton)btn).Text == RS.STRUCT_BTN_TEXT_ROOF) {
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Determines if is split drop down message the specified msg.
        /// </summary>
        /// <returns>Determination of whether an item is a message with a context menu.</returns>
        /// <param name="msg">Message type to evaluate.</param>
        private static bool IsSplitDropDownMessage( MESSAGE_ID msg ) {
            if(msg == MESSAGE_ID.SKE_ROOM ||
                msg == MESSAGE_ID.SKE_WALL ||
                msg == MESSAGE_ID.SKETCH_TEMPLATE ||
                msg == MESSAGE_ID.SKE_ROOF ||
                msg == MESSAGE_ID.SKE_ROTATE ||
                msg == MESSAGE_ID.SKETCH_MACRO ||
                msg == MESSAGE_ID.ROOF_PITCH ||
                msg == MESSAGE_ID.SKE_DOORWAY ||
                msg == MESSAGE_ID.SKE_WINDOW ||
                msg == MESSAGE_ID.SKETCH_OPENING ||
                msg == MESSAGE_ID.SKETCH_COLORS) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates the button image.
        /// </summary>
        /// <returns>The button image.</returns>
        /// <param name="lineWidth">Line width.</param>
        /// <param name="transparentColor">Transparent color.</param>
        private static RenderTargetBitmap CreateButtonImage(int lineWidth, Color transparentColor) {
            // The image is rendered at 96 DPI, so its pixel size equals the 100 by 16 button
            // image.
            var bmp = new RenderTargetBitmap(IMAGE_WIDTH_SIZE, IMAGE_HEIGHT_SIZE, 96, 96, PixelFormats.Default);
            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext drawingContext = drawingVisual.RenderOpen();
            drawingContext.DrawRectangle(
                           new SolidColorBrush(transparentColor), null,
                           new Rect(0, 0, IMAGE_WIDTH_SIZE, IMAGE_HEIGHT_SIZE));
            LineGeometry lineGeometry = new LineGeometry(
                            new Point(0, checked(IMAGE_HEIGHT_SIZE/2 - lineWidth/2)),
                            new Point(IMAGE_WIDTH_SIZE, checked(IMAGE_HEIGHT_SIZE/2 - lineWidth/2)));
            drawingContext.DrawGeometry(
                new SolidColorBrush(Colors.Black),
                new Pen(new SolidColorBrush(Colors.Black), lineWidth),
                lineGeometry);
            drawingContext.Close();
            bmp.Render(drawingVisual);

            return bmp;
        }

        /// <summary>
        /// Closes the drop down and sends the message of the clicked menu item to the sketch.
        /// </summary>
        /// <param name="sender">The clicked menu item.</param>
        /// <param name="e">Ignored.</param>
        private void DropDownMenuItemClicked( object sender , RoutedEventArgs e ) {
            // The drop-down is closed before the message is sent, and the message carries no data.
            var container = (sender as FrameworkElement).ParentOfType<RadRibbonDropDownButton>();
            if(container != null) {
                container.IsOpen = false;
            }
            var btn = sender as RadMenuItem;
            if(btn != null && btn.Tag is MESSAGE_ID) {
                _daddy.SendSketchMessage((MESSAGE_ID)btn.Tag, null);
            }
        }

        /// <summary>
        /// Event to load the view dropdown opening.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void LoadViewDropDownOpening(object sender, RoutedEventArgs e) {
            if(_daddy != null && _viewsMenuItems != null) {
                List<string> controlTextList = _daddy.GetViewList();
                // Exactly ten view items are assumed, and any views beyond ten are not shown.
                for(int i = 0; i < 10; i++) {
                    if(i < controlTextList.Count) {
                        _viewsMenuItems[i].Header = FormatViewName(i, controlTextList[i]);
                        _viewsMenuItems[i].Visibility = Visibility.Visible;
                    } else {
                        _viewsMenuItems[i].Header = string.Empty;
                        _viewsMenuItems[i].Visibility = Visibility.Collapsed;
                    }
                }
            }
        }


        /// <summary>
        /// Import/Export dropdown menu opening.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="routedEventArgs">Routed Event Args.</param>
        private void ImportExportDropDownOpening(object sender, RoutedEventArgs routedEventArgs) {
            if(sender == null || _daddy == null) {
                return;
            }

            RadRibbonDropDownButton btn = sender as RadRibbonDropDownButton;
            if(btn != null && btn.DropDownContent is RadContextMenu) {
                RadContextMenu contextMenu = (RadContextMenu)btn.DropDownContent;
                foreach(RadMenuItem item in contextMenu.Items) {
                    if(item.Tag is MESSAGE_ID) {
                        bool isAvailable = _daddy.IsMessageAvailable((MESSAGE_ID)item.Tag);
                        // Unavailable commands are hidden, while available but currently invalid
                        // ones are shown disabled. This is checked every time the menu opens.
                        item.Visibility = isAvailable ? Visibility.Visible : Visibility.Collapsed;
                        item.IsEnabled = _daddy.IsMessageValid((MESSAGE_ID)item.Tag);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the estimate window menu items.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <param name="menu">Menu.</param>
        private void AddEstimateWindowMenuItems([NotNull] IMenuItem item, [NotNull] RadContextMenu menu) {
            foreach(IMenuItem subItem in item.SubItems) {
                var newItem = new RadMenuItem {
                    Header = subItem.MenuText,
                    Tag = subItem.Msg
                };
                newItem.Click += DropDownMenuItemClicked;
                switch(subItem.Msg) {
                case MESSAGE_ID.SHOW_CATLOG:
                    _showCatlogItem = newItem;
                    newItem.IsChecked = _searchPaneVisible;
                    break;
                case MESSAGE_ID.SHOW_PHOTOS:
                    _showPhotosItem = newItem;
                    newItem.IsChecked = _photoPanevisible;
                    break;
                case MESSAGE_ID.SHOW_ITEM:
                    _showItemItem = newItem;
                    newItem.IsChecked = _itemPaneVisible;
                    break;
                case MESSAGE_ID.SHOW_SYMBOL:
                    _showSymbolItem = newItem;
                    newItem.IsChecked = _symbolPaneVisible;
                    
                    if (_iHost != null) {
                        // The symbol item is shown only when the host has the CompPriceInSketch
                        // feature. Without a host it keeps its default visibility.
                        newItem.Visibility = _iHost.HasFeature( ClientFeature.CompPriceInSketch ) ? Visibility.Visible : Visibility.Collapsed;
                    }
                    break;
                }

                menu.Items.Add(newItem);
            }
        }


        /// <summary>
        /// Used to synchronize check states between the 'region checkboxes' within the different switches for menu docking
        /// </summary>
        /// <param name="searchPaneVisible">If set to <c>true</c> search pane visible.</param>
        /// <param name="itemPaneVisible">If set to <c>true</c> item pane visible.</param>
        /// <param name="photoPaneVisible">If set to <c>true</c> photo pane visible.</param>
        /// <param name="symbolPaneVisible">If set to <c>true</c> symbol pane visible.</param>
        public void UpdatbrimeRelViewWindows(bool searchPaneVisible, bool itemPaneVisible, bool photoPaneVisible, bool symbolPaneVisible) {
            if(_showCatlogItem != null) {
                _showCatlogItem.IsChecked = searchPaneVisible;
            }

            if(_showItemItem != null) {
                _showItemItem.IsChecked = itemPaneVisible;
            }

            if(_showPhotosItem != null) {
                _showPhotosItem.IsChecked = photoPaneVisible;
            }

            if(_showSymbolItem != null) {
                _showSymbolItem.IsChecked = symbolPaneVisible;
            }
        }

        /// <summary>
        /// Closes the macro button drop down.
        /// </summary>
        public void CloseMacroBtnDropDown() {
            if(_macroSplitButton != null) {
                _macroSplitButton.IsOpen = false;
            }
        }

        /// <summary>
        /// The wall button text is not changed.
        /// </summary>
        /// <param name="isExterior">Is the wall exterior?.</param>
        public void UpdateWallButton(bool isExterior) {
        }


        /// <summary>
        /// Formats the view name for the view dropdown button in the sketch flow.
        /// </summary>
        /// <returns>The view name in format "x name" where x is the relative position of the view.</returns>
        /// <param name="inx">Inx.</param>
        /// <param name="viewName">View name.</param>
        private static string FormatViewName(int inx, string viewName) {
            string format = viewName;
            // Positions are 1-based. For example, index 0 with "Front" gives "1 Front", and index
            // 9 gives "10 Front".
            if(checked(inx + 1) == 10) {
                format = string.Format("10 {0}", format);
            } else {
                format = string.Format("{0} {1}", (checked(inx + 1)).ToString(), format);
            }
            return format;
        }



        //--------------------------------------------------------------------------------

        #region -------- IDisposable imlementation -----------

        /// <summary>
        /// Implements the IDisposable pattern
        /// </summary>
        public void Dispose() {
            Dispose(true);
        }

        /// <summary>
        /// Disposes the Ribbon Bar and all reference variables.
        /// </summary>
        /// <param name="disposing">Need dispose or not.</param>
        protected virtual void Dispose(bool disposing) {
            // The dispose logic runs only once. Event handlers are detached separately by
            // UnhookEventHandlers.
            if(!Disposed) {
                if(disposing && _macroSplitButton != null) {
                    (_macroSplitButton as System.IDisposable)?.Dispose();
                }
                Disposed = true;
            }
        }

        /// <summary>
        /// Disposed flag.
        /// </summary>
        protected bool Disposed {
            get; private set;
        }

        #endregion

        #region -------- Event Unhooking --------

        public void UnhookEventHandlers() {
            if(_buttonPanel != null) {
                _buttonPanel.Loaded -= MainPanelOnLoaded;
            }
            if(_dynBtnParentContainer != null) {
                _dynBtnParentContainer.SizeChanged -= SizeChangedAdjustButtons;
            }

            if(_fontSizeCtrl != null) {
                _fontSizeCtrl.LabelFontSizeChanged -= LabelFontSizeCtrlChanged;
                _fontSizeCtrl.MeasurementFontSizeChanged -= MeasurementFontSizeCtrlChanged;
            }

            if(_measureRoundingCtrl != null) {
                _measureRoundingCtrl.MsrChanged -= MeasureRoundingCtrlChanged;
                _measureRoundingCtrl.RoofMsrChanged -= RoofMeasureRoundingCtrlChanged;
            }

            if(_customRoofItem != null && 
                _customRoofItem.Items != null) {
                foreach(RadMenuItem customSubItem in _customRoofItem.Items) {
                    customSubItem.Click -= SubMenuItemClicked;
                }
            }

            // Each control is unhooked through the first type test it matches, and then the loop
            // moves on.
            foreach(var ctrl in _allButtons) {
                var rdb = ctrl as RadDropDownButton;
                if(rdb != null) {
                    rdb.Click -= ToolButtonClick;
                    object dd = rdb.DropDownContent;
                    if(dd != null) {
                        var selector = dd as RadColorSelector;
                        if(selector != null) {
                            selector.SelectedColorChanged -= SelectedColorChanged;
                        }
                        var rcm = dd as RadContextMenu;
                        if(rcm != null) {
                            rdb.DropDownOpening -= LoadViewDropDownOpening;

                            foreach(var i in rcm.Items) {
                                var mmi = i as RadMenuItem;
                                if(mmi != null) {
                                    mmi.Click -= DropDownMenuItemClicked;
                                }
                            }
                        }
                    }

                    if(rdb.Tag is MESSAGE_ID && 
                        ((MESSAGE_ID)rdb.Tag == MESSAGE_ID.SKE_IMPORT || (MESSAGE_ID)rdb.Tag == MESSAGE_ID.EST_IMPORT_EXPORT)) {
                        rdb.DropDownOpening -= ImportExportDropDownOpening;
                    }
                    continue;
                }

                var rbTest = ctrl as RadRibbonButton;
                if(rbTest != null) {
                    rbTest.Click -= ToolButtonClick;
                    rbTest.Click -= LineWidthClick;
                    continue;
                }

                var rTgs = ctrl as RadRibbonToggleButton;
                if(rTgs != null) {
                    rTgs.Click -= ToolButtonClick;
                    continue;
                }

                var rbs = ctrl as RadRibbonSplitButton;
                if(rbs != null) {
                    rbs.Click -= ToolButtonClick;
                    var cm = rbs.DropDownContent as RadContextMenu;
                    if(cm != null) {
                        foreach(object itm in cm.Items) {
                            var contentItem = itm as RadMenuItem;
                            if(contentItem != null) {
                                contentItem.Click -= MenuItemClicked;
                            }
                        }
                    }

                    if(rbs.Tag is MESSAGE_ID) {
                        switch((MESSAGE_ID)rbs.Tag) {
                        case MESSAGE_ID.SKE_ROOM:
                            rbs.DropDownOpening -= RoomDropDownOpening;
                            break;
                        case MESSAGE_ID.SKE_ROOF:
                            rbs.LostFocus -= RoofButtonLostFocus;
                            break;
                        case MESSAGE_ID.SKETCH_TEMPLATE:
                            rbs.DropDownOpening -= TemplateDropDownOpening;
                            break;
                        case MESSAGE_ID.SKETCH_MACRO:
                            rbs.DropDownOpening -= MacroDropDownOpening;
                            break;
                        case MESSAGE_ID.SKE_WINDOW:
                            rbs.DropDownOpening -= WindowsDropDownOpening;
                            break;
                        case MESSAGE_ID.SKE_DOORWAY:
                            rbs.DropDownOpening -= DoorDropDownOpening;
                            break;
                        }
                    }
                }
            }

            if(_subGroupLabelItems != null) {
                foreach(RadMenuItem i in _subGroupLabelItems) {
                    i.Click -= MenuItemClicked;
                }
            }
            
        }

        #endregion
    }
}
