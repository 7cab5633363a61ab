namespace Sketch.UI
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Controls.Primitives;
    using System.Windows.Interop;
    using System.Windows.Threading;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.Docking;
    using Telerik.Windows.Controls.GridView;

    using Core.Busi;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP;
    using Core.Sys;
    using Core.Sys.ScaledXML;
    using Core.UI;
    using Sketch.Busi;
    using Sketch.Busi.Data;
    using Sketch.Busi.Render2D;
    using Sketch.Data.Res;
    using Sketch.Interface;
    using Sketch.MP.Settings;
    using Sketch.Sys;
    using Sketch.UI.Logic;
    // Color (WPF / Sketch.Sys), Document (Core.Sys.ScaledXML / Sketch.Busi) and InstanceType (Core.Data / Core.Sys) stand
    // in two imported namespaces each; this window means WPF's colours, the imported roof XML and Core.Data's instance type.
    using Color = System.Windows.Media.Color;
    using Document = Core.Sys.ScaledXML.Document;
    using InstanceType = Core.Data.InstanceType;

    /// <summary>
    /// Implementation of an Estimate window.
    /// </summary>
    public partial class Daddy : ControlBase, ISketchWorkspace, IWindowHandle
    {
        #region FIELDS
        /// <summary>
        /// Buttons whose mode is on get this fill in UpdateToolBarState; buttons whose mode is off
        /// go transparent.
        /// </summary>
        private static readonly Color HIGHLIGHT_COLOR = Colors.Orange;
        private static readonly Color HIGHLIGHT_BORDER = Colors.Black;

        private Telerik.Windows.Controls.RadContextMenu _tabCms = new Telerik.Windows.Controls.RadContextMenu();

        private SketchMode _skMode;
        private AppDocument _appDoc;
        private List<Workspace> _workspaces;
        private RadDocumentPane _workspacePane;
        private RadDocumentPane _workspacePane2;
        private int _currWSIndex;
        private double _width;
        private double _height;
        private bool _readOnly;
        private SplitScreen _splitMode;
        private bool _inAerialSketch;
        private bool _aerialDownloadAllowed;
        private string _normalDockInfo;
        private string _aerialDockInfo;
        private int _screen1WkspInx;
        private int _screen2WkspInx;

        private Color _fillColor = Colors.Black;
        private Color _lineColor = Colors.Black;
        private int _lineWidth = 1;

        private UIElement _sketchView;
        private PointD _sketchViewBounds;

        private DispatcherTimer _aerialVideoTimer;

        /// <summary>
        /// Always two entries. The setter below writes to user preferences and leaves this array as
        /// it is.
        /// </summary>
        private string[] _recentTemplates = new string[] { "", "" };

        private SketchToolBar _newToolbar;
        #endregion FIELDS

        #region INIT

        /// <summary>
        /// Initializes a new instance of the Daddy class.
        /// </summary>
        public Daddy()
        {
            this.InitializeComponent();

            LanguageReplacer.Replace("Sketch.UI.Daddy", this);
            
            SplitDropDownMenus = new Dictionary<MESSAGE_ID, object>();
            _newToolbar = new SketchToolBar();

            // Passing true as the last argument makes the handler run even when an inner control
            // has already marked the selection change handled.
            _workspacesRpg.AddHandler(
                RadTabControlBase.SelectionChangedEvent,
                new RoutedEventHandler(this.OnSelectionChanged),
                true);
            _workspaces2Rpg.AddHandler(
                RadTabControlBase.SelectionChangedEvent,
                new RoutedEventHandler(this.OnSelectionChanged),
                true);
            _workspacesRpg.GotFocus += this.WorkspaceRpg1_GotFocus;
            _workspaces2Rpg.GotFocus += this.WorkspaceRpg2_GotFocus;
            // A right click also moves focus to the pane's screen, so a context menu opened in
            // split mode acts on the sketch under the mouse.
            _workspacesRpg.MouseRightButtonDown += this.WorkspaceRpg1_GotFocus;
            _workspaces2Rpg.MouseRightButtonDown += this.WorkspaceRpg2_GotFocus;
        }

        /// <summary>
        /// Initializes itself with a given product data.
        /// </summary>
        /// <param name="iDoc">The product data.</param>
        /// <param name="width">width value.</param>
        /// <param name="height">height value.</param>
        public void Initialize(IDocument iDoc, double width, double height)
        {
            // Every path below dereferences _appDoc, so a document that is not an AppDocument
            // cannot be initialised.
            _appDoc = iDoc as AppDocument;
            // Falls back to the standard mode when there is no host.
            _skMode = _appDoc != null && _appDoc.Host != null
                ? _appDoc.Host.SkMode
                : SketchMode.IXRERIO;
            _height = height;
            _width = width;
            _currWSIndex = 0;
            _splitMode = SplitScreen.NO_SPLIT;

            int count = _appDoc.DocCount;
            _workspaces = new List<Workspace>(count);

            // Workspaces must exist before docking is set up, because the docking step puts
            // _workspaces[_currWSIndex] into the first pane. This needs at least one sketch
            // document.
            LoadWorkspacesFromAppDoc();
            SetupDefaultDocking();
            // These lists start empty here. UpdateToolBarState adds both lists together, so
            // neither may be null once buttons are added.
            AllButtons = new List<ContentControl>();
            QuickReferenceButtons = new List<ContentControl>();

            if (_workspaces.Count > 0)
            {
                this.SetFocusToWorkspace();
                _workspaces[_currWSIndex].ResetSelectedStructure();
            }

            var iPriceList = _appDoc != null && _appDoc.Host != null
                ? _appDoc.Host.GetIPriceList(false)
                : null;
            if (iPriceList != null)
            {
                iPriceList.LoadPLItemsTagsCache();
            }

            UserPreferences userPrefs = SysCore.GetUserPrefs(_appDoc.StateVars);
            // Seeds the ribbon sub-menus with the user's last door and window choices, so the
            // drop-downs open with them checked.
            RibbonBarMenu.setDefaultSubmenuIndex(SubMenuType.DoorStyle, userPrefs.DoorStyle);
            RibbonBarMenu.setDefaultSubmenuIndex(SubMenuType.DoorType, userPrefs.DoorType);
            RibbonBarMenu.setDefaultSubmenuIndex(SubMenuType.Window, userPrefs.Window);
            RibbonBarMenu.setDefaultSubmenuIndex(SubMenuType.WindowType, userPrefs.WindowType);
            RibbonBarMenu.setDefaultSubmenuIndex(SubMenuType.WindowShape, userPrefs.WindowShape);

            // Aerial download buttons are shown if either the global override is on or the core
            // state grants aerial imagery. When the state objects are missing, only the override
            // counts.
            _aerialDownloadAllowed = Core.Interface.ITables.AvailableOverrides.AerialImageryTools == true
                || (HostCoreState != null && HostCoreState.IsAvailable(Core.Interface.ITables.AvailableEnum.AerialImageryTools));
        }

        /// <summary>
        /// The host's core state. 286's StateVariables (what IHost.StateVars and the document give) holds none, so it is
        /// read from the host where it offers one (Core.Interface.ITables.IHasCoreState); null otherwise.
        /// </summary>
        private Core.Interface.ITables.ICoreState HostCoreState
        {
            get { return (_appDoc?.Host as Core.Interface.ITables.IHasCoreState)?.GetCoreState(); }
        }

        /// <summary>
        /// Returns all of the document names.
        /// </summary>
        [CanBeNull]
        private List<string> DocNames
        {
            // Returns null when no application document is loaded, and otherwise one name per
            // document in document order.
            get
            {
                if (_appDoc == null)
                {
                    return null;
                }

                List<string> docNames = new List<string>();

                for (int i = 0; i < _appDoc.DocCount; i++)
                {
                    WrapDocument wDoc = _appDoc.GetWrapDoc(i);
                    docNames.Add(wDoc.SktDoc.Name);
                }

                return docNames;
            }
        }

        public string[] RecentTemplates
        {
            get { return _recentTemplates; }
            // The new value goes only to user preferences. The getter keeps returning the local
            // array.
            set
            {
                UserPreferences userPrefs = SysCore.GetUserPrefs(_appDoc.StateVars);
                if (userPrefs != null)
                {
                    userPrefs.RecentTemplates = value;
                }
            }
        }

        [CanBeNull]
        public Dictionary<MESSAGE_ID, object> SplitDropDownMenus { get; set; }
        #endregion

        #region Public Methods

        public void CleanUp()
        {
            if (_sketchView != null)
            {
                _sketchView = null;
            }
        }
        #endregion

        public int Screen1WkspInx
        {
            get
            {
                return _screen1WkspInx;
            }
            set
            {
                // The document code is stored along with the index. UpdateCurrentWorkspaceIndex
                // uses it to find the screen's sketch again after the workspace list has been
                // rebuilt and indexes have shifted.
                _screen1WkspInx = value;
                Screen1WkspCode = _workspaces[value].DocCode;
            }
        }

        public int Screen2WkspInx
        {
            get
            {
                return _screen2WkspInx;
            }
            set
            {
                // Same pairing of index and code as screen 1. The index must be valid in
                // _workspaces when this is set.
                _screen2WkspInx = value;
                Screen2WkspCode = _workspaces[value].DocCode;
            }
        }

        public string Screen1WkspCode { get; set; }

        public string Screen2WkspCode { get; set; }

        public bool SketchNeedsFocus
        {
            set
            {
                _workspaces[_currWSIndex].SetSketchNeedsFocus(value);
            }
        }

        public List<System.Windows.Controls.ContentControl> AllButtons { get; set; }

        public List<System.Windows.Controls.ContentControl> QuickReferenceButtons { get; set; }

        public string AerialDockInfo
        {
            get
            {
                return GetAerialDockInfo();
            }

            set
            {
                SetAerialDockInfo(value);
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return _readOnly;
            }

            set
            {
                SetReadOnly(value);
            }
        }

        public string NormalDockInfo
        {
            get
            {
                return GetNormalDockInfo();
            }

            set
            {
                SetNormalDockInfo(value);
            }
        }

        public bool Speech
        {
            get;
            set;
        }

        public IntPtr Handle
        {
            get
            {
                // Zero when the control is not yet hosted in a window that has a native handle.
                WindowInteropHelper helper = new WindowInteropHelper(Window.GetWindow(this));
                return helper.Handle;
            }
        }
        #region Properties
        [CanBeNull] // IStaircaseRefWindow
        public IStaircaseRefWin IStairRefWindow { get; set; }
        #endregion Properties

        public void UpdateToolBarState()
        {
            // Runs after every sketch message, so cost grows with the number of buttons times the
            // workspace queries made for each one.
            if (AllButtons != null)
            {
                List<System.Windows.Controls.ContentControl> all = new List<System.Windows.Controls.ContentControl>();

                all.AddRange(AllButtons);
                all.AddRange(QuickReferenceButtons);
                foreach (System.Windows.Controls.ContentControl cc in all)
                {
                    // Each button's Tag must hold a boxed MESSAGE_ID. Any other tag makes this
                    // cast throw.
                    MESSAGE_ID id = (MESSAGE_ID)cc.Tag;
                    cc.Visibility = IsMessageAvailable(id) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                    // A button is enabled only if its message is both available and valid in the
                    // current workspace. An unavailable button stays disabled even when hidden.
                    cc.IsEnabled = IsMessageAvailable(id) && IsMessageValid(id);

                    // The two auto-dimension toggles show their state through IsChecked rather
                    // than the highlight colour used by the other buttons.
                    if (id == MESSAGE_ID.DrawAutoDimOnOff || id == MESSAGE_ID.AutoDimOnOff)
                    {
                        RadRibbonToggleButton ribbonToggle = cc as RadRibbonToggleButton;
                        if (ribbonToggle != null)
                        {
                            if (id == MESSAGE_ID.DrawAutoDimOnOff)
                            {
                                ribbonToggle.IsChecked = IsMessageOn(MESSAGE_ID.DrawAutoDimOnOff, null);
                            }
                            else if (id == MESSAGE_ID.AutoDimOnOff)
                            {
                                ribbonToggle.IsChecked = IsMessageOn(MESSAGE_ID.AutoDimOnOff, null);
                            }
                        }
                    }

                    // Buttons wrapped in a Border carry their visibility onto the wrapper, so a
                    // hidden button leaves no empty frame behind.
                    if (cc.Parent is System.Windows.Controls.Border)
                    {
                        ((System.Windows.Controls.Border)cc.Parent).Visibility = cc.Visibility;
                    }

                    // The calculation toggle shows its state by swapping its image, so its
                    // background is always cleared instead of highlighted.
                    if (id == MESSAGE_ID.SKE_CALC_MODE && cc is RadRibbonButton)
                    {
                        RadRibbonButton calcOffOn = (RadRibbonButton)cc;
                        cc.Background = new System.Windows.Media.SolidColorBrush(Colors.Transparent);
                        cc.BorderBrush = new System.Windows.Media.SolidColorBrush(Colors.Transparent);
                        ToggleImage(calcOffOn);
                    }
                    else
                    {
                        List<object> data = new List<object>();

                        if (IsMessageOn(id, data))
                        {
                            cc.Background = new System.Windows.Media.SolidColorBrush(HIGHLIGHT_COLOR);
                            cc.BorderBrush = new System.Windows.Media.SolidColorBrush(HIGHLIGHT_BORDER);
                        }
                        else
                        {
                            cc.Background = new System.Windows.Media.SolidColorBrush(Colors.Transparent);
                            cc.BorderBrush = new System.Windows.Media.SolidColorBrush(Colors.Transparent);
                        }
                    }

                    // This runs after the visibility set above, so the licence check overrides the
                    // workspace's availability answer for the two aerial download buttons.
                    if(id == MESSAGE_ID.AerialImageDownloadVisible || id == MESSAGE_ID.AerialImageDownloadCurrent)
                    {
                        if (!_aerialDownloadAllowed)
                        {
                            cc.Visibility = System.Windows.Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        public void UpdateWindowMenuState()
        {
            // Does nothing unless the windows-styles drop-down has been registered in
            // SplitDropDownMenus as a RadContextMenu.
            if (SplitDropDownMenus != null
                && SplitDropDownMenus.ContainsKey(MESSAGE_ID.WindowsStylesDropDown)
                && SplitDropDownMenus[MESSAGE_ID.WindowsStylesDropDown] != null
                && ((RadContextMenu)SplitDropDownMenus[MESSAGE_ID.WindowsStylesDropDown]).Items != null)
            {
                RadContextMenu rev = (RadContextMenu)SplitDropDownMenus[MESSAGE_ID.WindowsStylesDropDown];
                var items = rev.Items;
                foreach (RadMenuItem menuItem in items)
                {
                    List<object> data = new List<object>();
                    // The item header is passed as data, so validity is decided for each style by
                    // its displayed text.
                    data.Add(menuItem.Header);
                    menuItem.IsEnabled = IsMessageValid(MESSAGE_ID.WindowsStylesDropDown, data);
                    // A checked style that has become invalid loses its check, and the first item
                    // is checked instead. This keeps one valid choice selected.
                    if (menuItem.IsChecked && !menuItem.IsEnabled)
                    {
                        menuItem.IsChecked = false;
                        ((RadMenuItem)((RadContextMenu)SplitDropDownMenus[MESSAGE_ID.WindowsStylesDropDown]).Items[0]).IsChecked = true;
                    }
                }

                // Keyboard focus in the menu is placed on the first item each time the state is
                // refreshed.
                FocusManager.SetFocusedElement(
                    ((RadContextMenu)SplitDropDownMenus[MESSAGE_ID.WindowsStylesDropDown]),
                    (RadMenuItem)((RadContextMenu)SplitDropDownMenus[MESSAGE_ID.WindowsStylesDropDown]).Items[0]
                );
            }
        }

        [CanBeNull]
        private List<object> GetMenuData(MESSAGE_ID m)
        {
            List<object> data = new List<object>();

            switch (m)
            {
                case MESSAGE_ID.DrawLn:
                case MESSAGE_ID.DrawRoofLn:
                case MESSAGE_ID.DrawSoffitLn:
                case MESSAGE_ID.DrawHiddenLn:
                {
                    // Packs the colour as ARGB into one int. Black (A=255, R=G=B=0) packs to
                    // 0xFF000000, which as a signed int is -16777216. Any opaque colour gives a
                    // negative value.
                    int c = _lineColor.A << 24 | _lineColor.R << 16 | _lineColor.G << 8 | _lineColor.B;
                    data.Add(c);
                    // Line commands carry two values: the packed colour, then the width in pixels.
                    data.Add(_lineWidth);
                    break;
                }

                case MESSAGE_ID.DrawPaint:
                {
                    int c = _fillColor.A << 24 | _fillColor.R << 16 | _fillColor.G << 8 | _fillColor.B;
                    data.Add(c);
                    break;
                }

                case MESSAGE_ID.ShapeDropDown:
                case MESSAGE_ID.DrawShapeDropDown:
                case MESSAGE_ID.AddRoofLineFromCalc:
                case MESSAGE_ID.WindowShapeDropDown:
                case MESSAGE_ID.DoorStylesDropDown:
                case MESSAGE_ID.WindowsStylesDropDown:
                case MESSAGE_ID.DrawRmPlanLn:
                case MESSAGE_ID.DrawRmStepLn:
                case MESSAGE_ID.DrawHiddenRoofLn:
                {
                    if (SplitDropDownMenus != null
                        && SplitDropDownMenus.ContainsKey(m)
                        && (SplitDropDownMenus[m] is Telerik.Windows.Controls.RadContextMenu))
                    {
                        // The number passed on is how many checked items to collect. Shapes take
                        // 1, door styles 2 and window styles 3, one for each checked group in the
                        // menu.
                        switch (m)
                        {
                            case MESSAGE_ID.ShapeDropDown:
                            case MESSAGE_ID.DrawShapeDropDown:
                            case MESSAGE_ID.AddRoofLineFromCalc:
                            case MESSAGE_ID.WindowShapeDropDown:
                            case MESSAGE_ID.DrawRmPlanLn:
                            case MESSAGE_ID.DrawRmStepLn:
                            case MESSAGE_ID.DrawHiddenRoofLn:
                                return GetMessageData(((Telerik.Windows.Controls.RadContextMenu)SplitDropDownMenus[m]).Items, 1, m);
                            case MESSAGE_ID.DoorStylesDropDown:
                                return GetMessageData(((Telerik.Windows.Controls.RadContextMenu)SplitDropDownMenus[m]).Items, 2, m);
                            case MESSAGE_ID.WindowsStylesDropDown:
                                return GetMessageData(((Telerik.Windows.Controls.RadContextMenu)SplitDropDownMenus[m]).Items, 3, m);
                        }
                    }

                    break;
                }

                case MESSAGE_ID.DrawMacroSymbol:
                {
                    if (SplitDropDownMenus != null
                        && SplitDropDownMenus.ContainsKey(m)
                        && (SplitDropDownMenus[m] is Telerik.Windows.Controls.RadContextMenu))
                    {
                        return GetMessageData(((Telerik.Windows.Controls.RadContextMenu)SplitDropDownMenus[m]).Items, 1, m);
                    }
                    else
                    {
                        // When no macro menu is registered, the default value 10 is sent.
                        data.Add(10);
                    }

                    break;
                }
            }

            return data.Count > 0 ? data : null;
        }

        [NotNull]
        private static List<object> GetMessageData([NotNull] ItemCollection items, int numToFind, MESSAGE_ID message)
        {
            List<object> list = new List<object>(numToFind);
            int countTotal = items.Count;
            int separatorOffset = 0;
            for (int i = 0; i < countTotal; i++)
            {
                RadMenuItem mi = (RadMenuItem)items[i];

                //if is a checked item
                if (mi != null && mi.IsChecked)
                {
                    // Indexes restart after each separator. For items [A, B, sep, C, D], the
                    // separator at position 2 sets the offset to 3, so C counts as 0 and D as 1.
                    int rIndex = i - separatorOffset;
                    int temp;
                    switch(message)
                    {
                        case MESSAGE_ID.AddRoofLineFromCalc:
                            // Roof lines map their position through ROOF_ORDER rather than using
                            // the raw index. An index beyond that table throws.
                            temp = (int) EnumMethods.ROOF_ORDER[rIndex];
                            // A roof item with exactly two sub-items can override the mapping: the
                            // checked sub-item with tag index 0 gives 10, any other index gives
                            // 11.
                            if (mi.Items != null && mi.Items.Count == 2)
                            {
                                foreach (var subMenuItem in mi.Items)
                                {
                                    var subRadItem = subMenuItem as RadMenuItem;
                                    if (subRadItem != null && subRadItem.IsChecked
                                        && subRadItem.Tag != null && subRadItem.Tag is ISubMenuItemTag)
                                    {
                                        temp = ((ISubMenuItemTag)subRadItem.Tag).Index == 0
                                            ? 10
                                            : 11;
                                    }
                                }
                            }
                            break;
                        default:
                            temp = rIndex;
                            break;
                    }
                    list.Add(temp);

                    // Stops at the first numToFind checked items, so any later checked item in
                    // another group is ignored.
                    if (list.Count >= numToFind)
                    {
                        break;
                    }
                } 
                else if (mi != null && mi.IsSeparator)
                {
                    separatorOffset = i + 1;
                }
            }

            return list;
        }

        public void SetPrintToScaleBusyIndicator(bool busy)
        {
            _workspaces[_currWSIndex].SetPrintToScaleBusyIndicator(busy);
        }

        public void OnLeavbrimeRelTab()
        {
            // Leaving the sketch tab closes the level drawer and any popup, so neither is still
            // open when the user returns.
            if (_workspaces[_currWSIndex].IsLevelDrawerOpen)
            {
                _workspaces[_currWSIndex].IsLevelDrawerOpen = false;
            }
            _workspaces[_currWSIndex].ClosePopupWindow(true);
        }

        public void RibbonBarTabChanged(object id, Action<bool> completed)
        {
            // Set inside the licence callback as well. It only affects the
            // UpdateBottomRightButtons call below if the callback has already run by then.
            bool resetImage = false;

            // The tab is recognised by its localised caption, so the id passed in must be the same
            // localised string.
            if (id is string && ((string)id) == RC.GetStr("AERIAL_SKETCH"))
            {
                // Workspaces already in the aerial-only mode skip the licence check.
                if (_workspaces[_currWSIndex].SkMode != SketchMode.AerialSketchOnly)
                {
                    Action<bool> onComplete = delegate(bool success)
                    {
                        if (success)
                        {
                            EnterSkyNet();
                            resetImage = true;
                        }
                        if (completed != null)
                        {
                            completed(success);
                        }
                    };

                    // Enters aerial mode only if the licence is accepted. The caller's callback
                    // receives the result either way.
                    CheckLicense(onComplete);
                }
                else
                {
                    EnterSkyNet();
                    resetImage = true;
                }
            }
            else
            {
                // Leaving the aerial tab turns the orthographic and elevation views off and
                // returns to the plan view, but only if they were on.
                _inAerialSketch = false;
                if (IsMessageOn(MESSAGE_ID.OrthogAndElevViewsVisible, null))
                {
                    GoToPlanView();
                    this.SendSketchMessage(MESSAGE_ID.OrthogAndElevViewsVisibleOff, null);
                    if (completed != null) { completed(false); }
                    resetImage = true;
                }
            }

            _workspaces[_currWSIndex].UpdateBottomRightButtons(resetImage);
            UpdateWallButton(null);
        }

        private void UpdateWallButton(List<object> data)
        {
            bool val;
            if (data != null && data.Count > 0 && data[0] is bool)
            {
                val = (bool)data[0];
            }
            else
            {
                val = _workspaces[_currWSIndex].IsExtLevelSelected;
            }

            _newToolbar.UpdateWallButton(val);
        }

        private void CheckLicense(Action<bool> onComplete)
        {
            // The prompt appears only when the host has no accepted licence and the aerial sketch
            // feature is not already available. Otherwise the callback runs at once with true.
            if (!_appDoc.Host.AerialSketchLicenseAccepted && HostCoreState?.IsAvailable(Core.Interface.ITables.AvailableEnum.AerialSketch) != true)
            {
                var presenter = new Core.MP.Presenter.AerialSketchLicensePresenter();
                AerialSketchLicenseDialog dialog = new AerialSketchLicenseDialog();
                dialog.Initialize(presenter);
                // Acceptance is saved on the host first, so a later tab change skips the dialog.
                presenter.OnAccept += (accepted) => { _appDoc.Host.AerialSketchLicenseAccepted = accepted; onComplete(accepted); };
                dialog.SetOwnerControl(this._workspaces[_currWSIndex]);
                dialog.ShowDialog();
            }
            else
            {
                onComplete(true);
            }
        }

        private void EnterSkyNet()
        {
            // The drawer is closed before switching to plan view so that it does not cover the
            // aerial views.
            _workspaces[_currWSIndex].IsLevelDrawerOpen = false;
            _inAerialSketch = true;
            GoToPlanView();
            SendSketchMessage(MESSAGE_ID.OrthogAndElevViewsVisibleOn, null);
            try
            {
                // The help prompt is shown only when the preference asks for it. The null check
                // prevents a second pending timer if the tab is entered again before the first one
                // fires.
                if (_appDoc.Host.AerialSketchHelpPreference && _aerialVideoTimer == null)
                {
                    _aerialVideoTimer = new DispatcherTimer();
                    _aerialVideoTimer.Tick += _aerialVideoTimer_Tick;
                    // The constructor takes ticks, so 200 means 20 microseconds. The timer fires
                    // on the dispatcher's next pass, which shows the dialog after the tab switch
                    // has finished instead of in the middle of it.
                    _aerialVideoTimer.Interval = new TimeSpan(200);
                    _aerialVideoTimer.Start();
                }
            }
            catch
            {

            }
        }

        void _aerialVideoTimer_Tick(object sender, EventArgs e)
        {
            // Single shot: stopping, detaching and clearing the timer lets a later entry to aerial
            // mode create a new one.
            _aerialVideoTimer.Stop();
            _aerialVideoTimer.Tick -= _aerialVideoTimer_Tick;
            _aerialVideoTimer = null;
            try
            {
                ShowAerialSketchHelpDlg();
            }
            catch
            {
            }
        }

        private void ShowAerialSketchHelpDlg()
        {
            StackPanel container = new StackPanel();

            TextBlock text = new TextBlock
            {
                Text = RC.GetStr("AERIAL_SKETCH_VIEW_TRAINING_VIDEOS"),
                TextWrapping = TextWrapping.Wrap,
                Width = 375
            };
            text.Padding = new Thickness(0, 0, 0, 10);

            CheckBox checkBox = new CheckBox 
            {
                Content = RC.GetStr("AERIAL_SKETCH_DONT_SHOW_AGAIN"),
                IsChecked = !_appDoc.Host.AerialSketchHelpPreference
            };

            container.Children.Add(text);
            container.Children.Add(checkBox);

            DialogParameters parameters = new DialogParameters()
            {
                Content = container,
                Closed = (object sender, WindowClosedEventArgs e) => 
                {
                    if (e.DialogResult == true)
                    {
                        // The video is launched only on OK. The product, instance and company
                        // arguments are passed but not used by the launcher.
                        LaunchAerialSketchVideo(HostCoreState.InstanceProduct, HostCoreState.InstanceType, HostCoreState.CompanyType);
                    }
                    // The preference is written on every close, including cancel, so unticking or
                    // ticking the box always takes effect.
                    _appDoc.Host.AerialSketchHelpPreference = !checkBox.IsChecked.GetValueOrDefault(false);
                },
                Header = RC.GetStr("AERIAL_SKETCH"),
                OkButtonContent = RC.GetStr("AERIAL_SKETCH_SHOW_VIDEO"),
                CancelButtonContent = RC.GetStr("AERIAL_SKETCH_DONT_SHOW_VIDEO"),
            };

            Window wind = Window.GetWindow(this);

            // Without a host window the confirm dialog opens with no owner.
            if (wind != null)
            {
                parameters.Owner = wind;
            }

            RadWindow.Confirm(parameters);
        }

        private static void LaunchAerialSketchVideo(BuildProductEnum instanceProduct, InstanceType instanceType, CompanyTypeEnum companyType)
        {
            string failure;
            // A launch failure is returned through failure and ignored here.
            App.LaunchAppForFile(RealTTrainBusi.GetAerialSketchHelpPath(), out failure);
        }

        public static List<RadMenuItem> GetMenuItem([NotNull] List<IMenuItem> items, Workspace wksp)
        {
            List<RadMenuItem> newItems = new List<RadMenuItem>();
            bool prevIsSeparator = false;

            for (int i = 0; i < items.Count; i++)
            {
                IMenuItem itm = items[i];
                MESSAGE_ID msg = itm.Msg;
                RadMenuItem newItem = new RadMenuItem();

                // msg == int.MaxValue --> Separator Id
                newItem.Tag = msg;
                // A Msg of int.MaxValue marks a separator rather than a command.
                if (msg != (MESSAGE_ID)int.MaxValue)
                {
                    newItem.Header = RC.GetStrNoAmpersand(itm.MenuText);
                    string hotKey = items[i].HotKeyText;

                    // The hotkey text is left off parent items that open sub-menus, and it is
                    // added to each sub-item instead.
                    if (!string.IsNullOrEmpty(hotKey) && itm.SubItems == null)
                    {
                        newItem.Header += "    (" + hotKey + ")";
                    }
                }
                else
                {
                    newItem.IsSeparator = true;

                    // A separator that directly follows another visible separator is left out of
                    // the result, so runs of separators collapse into one.
                    if (prevIsSeparator == true)
                    {
                        newItem.Visibility = System.Windows.Visibility.Collapsed;
                        continue;
                    }
                }

                if (itm.SubItems != null)
                {
                    foreach (IMenuItem sub in itm.SubItems)
                    {
                        RadMenuItem subItem = new RadMenuItem();
                        subItem.Tag = sub.Msg;

                        subItem.Header = RC.GetStrNoAmpersand(sub.MenuText);
                        string subhotKey = sub.HotKeyText;
                        if (!string.IsNullOrEmpty(subhotKey))
                        {
                            subItem.Header += "    (" + subhotKey + ")";
                        }

                        bool isAvailable = wksp.IsMessageAvailable(sub.Msg);
                        bool isEnabled = wksp.IsMessageValid(sub.Msg);

                        subItem.Visibility = isAvailable ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        // An unavailable item is always disabled. An available one follows the
                        // workspace's validity check.
                        subItem.IsEnabled = (isAvailable == false) ? false : isEnabled;
                        newItem.Items.Add(subItem);
                    }
                }

                {
                    bool isAvailable = wksp.IsMessageAvailable(msg);
                    bool isEnabled = wksp.IsMessageValid(msg);

                    newItem.Visibility = isAvailable ? Visibility.Visible : Visibility.Collapsed;
                    newItem.IsEnabled = (isAvailable == false) ? false : isEnabled;

                    // Only visible items update the run tracker, so hidden commands between two
                    // separators still let the second separator be dropped.
                    if (isAvailable)
                    {
                        prevIsSeparator = newItem.IsSeparator;
                    }

                    newItems.Add(newItem);
                }
            }

            return newItems;
        }

        private void LoadWorkspacesFromAppDoc()
        {
            // Appends one workspace per document in order, so workspace i matches document i only
            // if the list was empty beforehand.
            NameCodeCheckCallback callback = this.AreNameAndCodeUniqueAcrossDocs;

            for (int i = 0; i < _appDoc.DocCount; i++)
            {
                CreateNewWorkspace(callback, i);
            }

            UpdateWorkspacesDocNames(null);
        }

        private void AddWorkspacesForPrevLosses()
        {
            // Only runs when there are more documents than workspaces. Documents are matched by
            // name, and unmatched ones are added at the end of the list.
            if (_appDoc.DocCount <= _workspaces.Count)
            {
                return;
            }

            NameCodeCheckCallback callback = this.AreNameAndCodeUniqueAcrossDocs;

            for (int i = 0; i < _appDoc.DocCount; i++)
            {
                bool exists = false;
                foreach (Workspace ws in _workspaces)
                {
                    if (_appDoc.GetWrapDoc(i).SktDoc.Name == ws.DocName)
                    {
                        exists = true;
                        break;
                    }
                }

                if (!exists)
                {
                    CreateNewWorkspace(callback, i);
                }
            }

            UpdateWorkspacesDocNames(null);
        }
        
        private void CreateNewWorkspace(NameCodeCheckCallback nameCodeCheckCB, int inx)
        {
            // WireAreaID and the index passed to Open are both 0 here, unlike CreateWorkspaceArea,
            // which passes the document index.
            Workspace area = Workspace.Open(_appDoc.GetWrapDoc(inx), nameCodeCheckCB, 0, _width, _height, 0, this.DocNames);
            area.GotFocus += new RoutedEventHandler(this.WorkspaceGotFocus);
            area.SkMode = _skMode;
            // Aerial mode starts with the level drawer closed so that it does not cover the
            // imagery.
            if (_skMode == SketchMode.AerialSketch)
            {
                area.IsLevelDrawerOpen = false;  // Don't show the drawer for aerial sketch mode by default
            }
            area.WireAreaID = 0;
            area.SetSplitMode(_splitMode);
            _workspaces.Add(area);
        }

        private void UpdateWorkspacesDocNames(List<object> data)
        {
            // Rename data must be exactly [workspace index, code, new tab text]. Any other shape
            // only refreshes the name lists.
            if (data != null && data.Count == 3)
            {
                int inx = (int)data[0];
                string code = (string)data[1];
                string newTxt = (string)data[2];

                _workspaces[inx].TabTextNew = newTxt;
                _workspaces[inx].DocCode = code;
            }

            // Every workspace receives a freshly built name list, because the uniqueness and
            // naming checks inside each one depend on it.
            for (int i = 0; i < _workspaces.Count; i++)
            {
                _workspaces[i].DocNames = this.DocNames;
            }
        }

        /// <summary>
        /// Check if there are any tabs in the pane. Checks tab index == 1. Don't add on spot 1.
        /// </summary>
        /// <param name="rpg">rad pane group.</param>
        /// <returns>true or false.</returns>
        private static bool HasDocuments(RadPaneGroup rpg)
        {
            return rpg.Items.Cast<object>().Any(t => ((RadPane)t).CanDockInDocumentHost);
        }

        /// <summary>
        /// Initialize the default docking of the application.
        /// </summary>
        private void SetupDefaultDocking()
        {
            this.InitailizeWorkspaceDockingContent();
        }

        private void InitailizeWorkspaceDockingContent()
        {
            _workspacePane = new RadDocumentPane
            {
                PaneHeaderVisibility = Visibility.Collapsed,
                Visibility = Visibility.Collapsed
            };

            _workspacePane.MouseRightButtonDown += this.SetContextMenuPane;
            _workspacePane.MouseLeftButtonDown += this.OnSelectionChanged;
            // The document host would otherwise let a middle click close the pane together with
            // the sketch inside it.
            _workspacePane.CanUserClose = false; // Disable middle mouse button delete from closing sketch document
            _workspacePane.Content = _workspaces[_currWSIndex];

            this.HookUpToWorkspaceArea();
            // The first pane group receives the pane that shows the current workspace. The second
            // group is filled only when the screen is split.
            _workspacesRpg.AddItem(_workspacePane, DockPosition.Top);
        }

        private int CreateNewSketchDoc(string name)
        {
            // The undo point is recorded before the document is created, so undo removes the new
            // sketch.
            _appDoc.Host.AddUndo();

            _appDoc.CreateNewDoc(name);

            int idx = this.CreateWorkspaceArea();

            // Every workspace except the new one at the end adds its document and child groups to
            // the grouping, so the groupings stay in sync across all sketches.
            for (int i = _workspaces.Count, j = 0; j < i - 1; j++)
            {
                _workspaces[j].AddDocWithChildrenToGrouping();
            }

            this.UpdateWorkspacesDocNames(null);
            this.UpdateCurrentWorkspaceIndex();
            _appDoc.Host.SetChanged();
            return idx;
        }

        private void AddDeletedSketchDoc(int docIndex)
        {
            NameCodeCheckCallback callback = this.AreNameAndCodeUniqueAcrossDocs;
            // The recovered sketch is inserted at its original document index rather than
            // appended, so workspace positions keep matching document positions.
            Workspace wksp = Workspace.Open(_appDoc.GetWrapDoc(docIndex), callback, 0, _width, _height, docIndex, this.DocNames);
            _appDoc.CurrDocIndex = docIndex;
            _workspaces.Insert(docIndex, wksp);
            wksp.Focus();

            this.UpdateWorkspacesDocNames(null);
            this.UpdateCurrentWorkspaceIndex();
        }

        private int CreateWorkspaceArea()
        {
            return this.CreateWorkspaceArea(_workspaces.Count, true);
        }

        private int CreateWorkspaceArea(int docIdx, bool show)
        {
            NameCodeCheckCallback callback = this.AreNameAndCodeUniqueAcrossDocs;
            Workspace area = Workspace.Open(_appDoc.GetWrapDoc(docIdx), callback, 0, _width, _height, docIdx, this.DocNames);
            area.SetSplitMode(_splitMode);
            _workspaces.Add(area);

            if (show)
            {
                _appDoc.CurrDocIndex = docIdx;
            }

            return docIdx;
        }

        private void SetContextMenuPane(object sender, MouseButtonEventArgs e)
        {
            // Right clicks on a document pane always show the tab context menu, and marking the
            // event handled stops it from reaching the sketch.
            RadContextMenu.SetContextMenu((RadDocumentPane)sender, _tabCms);
            e.Handled = true;
        }

        /// <summary>
        /// Fails if either the name or the code matches an existing workspace. The comparison is
        /// culture-aware and case-sensitive. A workspace with a null name or code never matches on
        /// that field.
        /// </summary>
        public bool AreNameAndCodeUniqueAcrossDocs(string name, string code)
        {
            bool unique = true;

            for (int i = _workspaces.Count, j = 0; j < i; j++)
            {
                string n = _workspaces[j].DocName;
                string id = _workspaces[j].DocCode;

                if ((n != null && string.Compare(n, name) == 0) ||
                    (id != null && string.Compare(id, code) == 0))
                {
                    unique = false;
                    break;
                }
            }

            return unique;
        }

        /// <summary>
        ///  Delete the docs workspace and all the important parts.
        /// </summary>
        private void DeleteCurrentSketchDoc()
        {
            // The undo point comes first, so the whole delete can be undone, including the
            // grouping removal.
            _appDoc.Host.AddUndo();
            int deletedIndex = _currWSIndex;
            WrapDocument wDoc = _appDoc.GetWrapDoc(_currWSIndex);
            // This flag is held on the host only while the grouping and document are removed.
            // Host-side handlers can use it to tell a sketch delete from other grouping changes.
            _appDoc.Host.DeleteFromSketch = true;
            this.RemoveDocAndChildrenFromGrouping(wDoc.SktDoc);
            _workspaces.RemoveAt(_currWSIndex);
            _appDoc.RemoveDoc(_currWSIndex);
            _appDoc.Host.DeleteFromSketch = false;

            int count = _workspaces.Count;

            for (int i = 0; i < count; i++)
            {
                _workspaces[i].Index = i;
            }
            // Rebuilds the entire workspace list from the documents and resets the current index
            // to 0. The call below then restores the index from the stored screen code.
            this.UpdateWorkspacesRPG();
            _appDoc.Host.SetChanged();

            this.UpdateCurrentWorkspaceIndex();

            // Without a split the view goes to the first sketch. With a split, the pane that lost
            // its sketch is given another one.
            if (_splitMode == SplitScreen.NO_SPLIT)
            {
                ChangeCurrentWorkspace(0);
            }
            else
            {
                ChangeCurrentWorkspaceAfterDeleteInSplitMode(deletedIndex);
            }
            
            this.SetFocusToWorkspace();
        }

        private void DeleteSelectedSketchDoc(int index)
        {
            _appDoc.Host.AddUndo();
            UnHookFromWorkspaceArea(index);
            WrapDocument wDoc = _appDoc.GetWrapDoc(index);
            _appDoc.Host.DeleteFromSketch = true;
            this.RemoveDocAndChildrenFromGrouping(wDoc.SktDoc);
            _workspaces.RemoveAt(index);
            _appDoc.RemoveDoc(index);
            _appDoc.Host.DeleteFromSketch = false;

            int count = _workspaces.Count;
            for (int i = 0; i < count; i++)
            {
                _workspaces[i].Index = i;
            }
            this.UpdateWorkspacesRPG();
            _appDoc.Host.SetChanged();

            // Update Current workspace Index
            this.UpdateCurrentWorkspaceIndex();

            if (_splitMode == SplitScreen.NO_SPLIT)
            {
                ChangeCurrentWorkspace(0);
            }
            else
            {
                ChangeCurrentWorkspaceAfterDeleteInSplitMode(index);
            }

            this.SetFocusToWorkspace();
        }

        private void ChangeCurrentWorkspaceAfterDeleteInSplitMode(int index)
        {
            if (_splitMode == SplitScreen.NO_SPLIT)
            {
                return;
            }

            // With only one sketch left, a split view cannot stay, so the second screen is closed
            // and the remaining sketch is shown full size.
            if (_workspaces.Count == 1)
            {
                //cannot be split anymore.
                ExitSplitModeCommon();
                _workspacePane.Content = _workspaces[0];
                ChangeCurrentWorkspace(_workspacePane, 0);
            }
            else if (_workspaces.Count > 1)
            {
                // The screen that lost its sketch is given index 0 or 1, whichever the other
                // screen is not already showing.
                if (index == Screen1WkspInx)
                {
                    if (Screen2WkspInx == 0)
                    {
                        Screen1WkspInx = 1;
                        ChangeCurrentWorkspace(_workspacePane, 1);
                    }
                    else
                    {
                        Screen1WkspInx = 0;
                        ChangeCurrentWorkspace(_workspacePane, 0);
                    }
                }
                else if (index == Screen2WkspInx)
                {
                    if (Screen1WkspInx == 0)
                    {
                        Screen2WkspInx = 1;
                        ChangeCurrentWorkspace(_workspacePane2, 1);
                    }
                    else
                    {
                        Screen2WkspInx = 0;
                        ChangeCurrentWorkspace(_workspacePane2, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Only delete the specified doc without saving the doc (only used for undo/redo operations).
        /// </summary>
        /// <param name="docInx">the document index.</param>
        private void DeleteAddedSketchDoc(int docInx)
       {
            // Used during undo to remove a workspace whose document is already gone. Nothing is
            // saved and no undo point is added.
            _workspaces.RemoveAt(docInx);

            int count = _workspaces.Count;
            for (int i = 0; i < count; i++)
            {
                _workspaces[i].Index = i;
            }
            this.UpdateWorkspacesRPG();
            _appDoc.Host.SetChanged();

            // Update Current workspace Index
            this.UpdateCurrentWorkspaceIndex();
            if (_splitMode == SplitScreen.NO_SPLIT)
            {
                ChangeCurrentWorkspace(0);
            }
            else
            {
                ChangeCurrentWorkspaceAfterDeleteInSplitMode(docInx);
            }
        }

        private void UpdateWorkspacesRPG()
        {
            // Every workspace is recreated, so subscriptions and state held by the old instances
            // are not carried over.
            _workspaces.Clear();
            this.LoadWorkspacesFromAppDoc();
            _currWSIndex = 0;
        }

        /// <summary>
        /// Recursive. Call until getting only the children groups.
        /// </summary>
        /// <param name="group">group being searched.</param>
        protected void RemoveDocAndChildrenFromGrouping(Group group)
        {
            // Removes grouping elements depth first: child groups are removed before the group
            // that contains them. Nothing is removed when there is no host.
            if (_appDoc.Host == null)
            {
                return;
            }

            // The group's child groups (of Group or a type derived from it).
            var innerGrps = new List<Group>(group.ChildrenOfType<Group>());
            foreach (Group g in innerGrps)
            {
                this.RemoveDocAndChildrenFromGrouping(g);
            }

            GroupingElement ele = new GroupingElement();
            group.InitializeGrpElem(ele);
            _appDoc.Host.DeleteGroupingElement(ele, true);
        }

        private void ChangeCurrentWorkspace(int workspaceIdx)
        {
            this.ChangeCurrentWorkspace(_workspacePane, workspaceIdx);
        }

        private void ChangeCurrentWorkspace(RadDocumentPane pane, int workspaceIdx)
        {
            // Tell current workspace area to unhook and save variables
            this.UnHookFromWorkspaceArea(_currWSIndex);

            // Set new one
            _currWSIndex = workspaceIdx;
            _appDoc.CurrDocIndex = _currWSIndex;
            this.HookUpToWorkspaceArea();
            pane.Content = _workspaces[_currWSIndex];
            // In split mode the screen index is updated for whichever pane received the sketch,
            // which also stores its code.
            if (_splitMode != SplitScreen.NO_SPLIT)
            {
                if (pane == _workspacePane)
                {
                    Screen1WkspInx = workspaceIdx;
                }
                else if (pane == _workspacePane2)
                {
                    Screen2WkspInx = workspaceIdx;
                }
            }

            // Every workspace switch re-applies the aerial view state, since each workspace keeps
            // its own view settings.
            if (_inAerialSketch)
            {
                SendSketchMessage(MESSAGE_ID.OrthogAndElevViewsVisibleOn, null);
            }
            else
            {
                SendSketchMessage(MESSAGE_ID.OrthogAndElevViewsVisibleOff, null);
            }
            // Refresh screen
            this.DoRefresh(true, false, false);
        }

        public void SetReadOnly(bool readOnly)
        {
            // Only a real change is pushed to every workspace.
            if (_readOnly != readOnly)
            {
                _readOnly = readOnly;
                int count = _workspaces.Count;

                for (int i = 0; i < count; i++)
                {
                    _workspaces[i].SetReadOnly(_readOnly);
                }
            }
        }

        public void DoRefresh(bool refreshOnlyCurrent, bool fromUndo, bool prevLossesAdded)
        {
            if (!refreshOnlyCurrent)
            {
                // Case: need to delete
                if (fromUndo)
                {
                    this.DoRefereshAfterUndo();
                }

                // Synchronize workspaces with sketch docs
                this.RefreshWorkspaces(prevLossesAdded);
            }

            // Then refresh the current area
            bool refreshDone = _currWSIndex < _appDoc.DocCount && _currWSIndex < _workspaces.Count;

            if (refreshDone)
            {
                var currWS = _workspaces[_currWSIndex];

                currWS.UpdateWrapDoc(_appDoc.GetWrapDoc(_currWSIndex), true);
            }

            UpdateToolBarState();
            // Photos are refreshed last, after the toolbar has picked up the refreshed state.
            OnRefreshPhotos();
        }

        private void RefreshWorkspaces(bool prevLossesAdded)
        {
            if (_appDoc.DocCount != _workspaces.Count)
            {
                // After a previous-losses import only the missing sketches are added. Otherwise
                // all workspaces are rebuilt.
                if (prevLossesAdded)
                {
                    this.AddWorkspacesForPrevLosses();
                }
                else
                {
                    UpdateWorkspacesRPG();
                }
            }

            for (int i = 0; i < _appDoc.DocCount; i++)
            {
                // The current workspace is skipped here because DoRefresh updates it straight
                // afterwards.
                if (_currWSIndex != i)
                {
                    _workspaces[i].UpdateWrapDoc(_appDoc.GetWrapDoc(i), true);
                }
            }
        }

        private void DoRefereshAfterUndo()
        {
            // Only a difference of exactly one document is handled. Larger differences are left to
            // RefreshWorkspaces.
            if (_appDoc.DocCount == (_workspaces.Count + 1))
            {
                int idx = this.GetBeingRecoveredSketchDocInx();
                AddDeletedSketchDoc(idx);
            }
            else if (_appDoc.DocCount == (_workspaces.Count - 1))
            {
                int idx = this.GetBeingDeletedSketchDocInx();
                DeleteAddedSketchDoc(idx);
            }
        }

        // Gets sketch doc index in appDoc based on sketch doc code (works cause only one diff for undos)
        private int GetBeingRecoveredSketchDocInx()
        {
            for (int i = 0; i < _appDoc.DocCount; i++)
            {
                string code = _appDoc.GetWrapDoc(i).SktDoc.Code;
                int j = 0;
                for (; j < _workspaces.Count; j++)
                {
                    if (code == _workspaces[j].DocCode)
                    {
                        // Setting j past the end ends the inner loop as a break would. Afterwards
                        // j equals Count only when no workspace had this code.
                        j = _workspaces.Count + 1;
                    }
                }

                if (j == _workspaces.Count)
                {
                    return i;
                }
            }

            // -1 means every document already has a workspace.
            return -1;
        }

        // Gets sketch doc index in workspaces based on sketch doc code (works cause only one diff for undos)
        private int GetBeingDeletedSketchDocInx()
        {
            for (int i = 0; i < _workspaces.Count; i++)
            {
                int j = 0;
                for (; j < _appDoc.DocCount; j++)
                {
                    string code = _appDoc.GetWrapDoc(j).SktDoc.Code;
                    if (code == _workspaces[i].DocCode)
                    {
                        // Same exit trick as above. j equals DocCount only when this workspace's
                        // code matched no document.
                        j = _appDoc.DocCount + 1;
                    }
                }

                if (j == _appDoc.DocCount)
                {
                    return i;
                }
            }

            return -1;
        }

        #region EVENTS
        public void _tabCms_Open(object sender, RoutedEventArgs e)
        {
           foreach(var item in _tabCms.Items)
           {
               RadMenuItem mi = (RadMenuItem)item;
               if (mi.Tag != null && mi.Tag.GetType() == typeof(MESSAGE_ID))
               {
                   if ((MESSAGE_ID)mi.Tag == MESSAGE_ID.SKE_SKETCH_DELETE)
                   {
                       // Deleting is offered only while more than one sketch exists, so the last
                       // sketch cannot be removed.
                       mi.IsEnabled = _workspaces.Count > 1;
                   }
               }                 
           }

           
        }

        private void WorkspaceGotFocus(object sender, EventArgs rea)
        {
            _workspaces[_currWSIndex].ClearAndInvalidate();
        }

        private void WorkspaceRpg2_GotFocus(object sender, RoutedEventArgs e)
        {
            // In split mode, focusing a screen makes its sketch the current one. The index check
            // avoids re-switching, and with it re-hooking and refreshing, when the sketch is
            // already current.
            if (_splitMode != SplitScreen.NO_SPLIT && _currWSIndex != Screen2WkspInx)
            {
                ChangeCurrentWorkspace(_workspacePane2, Screen2WkspInx);
            }
        }

        private void WorkspaceRpg1_GotFocus(object sender, RoutedEventArgs e)
        {
            if (_splitMode != SplitScreen.NO_SPLIT && _currWSIndex != Screen1WkspInx)
            {
                ChangeCurrentWorkspace(_workspacePane, Screen1WkspInx);
            }
        }

        private void OnSelectionChanged(object sender, RoutedEventArgs rea)
        {
            RadSelectionChangedEventArgs e = rea as RadSelectionChangedEventArgs;
            if (e != null && e.AddedItems.Count == 1)
            {
                RadDocumentPane pane = e.AddedItems[0] as RadDocumentPane;
                Workspace ws = null;
                if (pane != null && pane.Content is Workspace)
                {
                    ws = (Workspace)pane.Content;
                }

                if (ws != null)
                {
                    // IndexOf gives -1 for a workspace not in the list, and the range check below
                    // then ignores it.
                    int wsIndex = _workspaces.IndexOf(ws);

                    if (wsIndex >= 0 && wsIndex < _workspaces.Count)
                    {
                        _currWSIndex = wsIndex;
                        _workspaces[_currWSIndex].ClearAndInvalidate();
                        this.SetFocusToWorkspace();
                    }
                }
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            _workspaces[_currWSIndex].HandleKeyUp(e.Key);
            // Key-up is always marked handled, so it never travels beyond this control.
            e.Handled = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            bool handled = false;

            // While the level drawer is open, or in the strip foam aging mode, keys are left
            // unhandled for other controls to process.
            if (_workspaces[_currWSIndex].IsLevelDrawerOpen ||
                _workspaces[_currWSIndex].SkMode == SketchMode.StripFoamAging )
            {
                return;
            }

            // CtrlKey + Letter or -
            MESSAGE_ID msg = _workspaces[_currWSIndex].GetKeyboardShortcutMessage(e.Key);
            // Shortcut messages above 60000 are sent as commands with their menu data, but only
            // while valid. Lower values go to the workspace as plain key handling.
            if ((int)msg > 60000)
            {
                if (_workspaces[_currWSIndex].IsMessageValid(msg, null))
                {
                    handled = SendSketchMessage(msg, this.GetMenuData(msg));
                }
            }
            else
            {
                handled = _workspaces[_currWSIndex].HandleKeyDown(e.Key);
            }

            e.Handled = handled;
        }

        public void HandleKeyDown(object e)
        {
            if (e is KeyEventArgs)
            {
                this.OnKeyDown((KeyEventArgs)e);
            }
        }

        #endregion EVENTS
        #region ISketchWorkspace Inteface methods
        public void SendCommand(MESSAGE_ID message, List<object> data)
        {
            SendSketchMessage(message, data);
        }

        private void FinishSendCommand(MESSAGE_ID message, [CanBeNull] List<object> data, bool handled)
        {
        }

        public bool SendSketchMessage(MESSAGE_ID message, [CanBeNull] List<object> data)
        {
            // Any command first closes the level drawer.
            if (_workspaces[_currWSIndex].IsLevelDrawerOpen)
            {
                _workspaces[_currWSIndex].IsLevelDrawerOpen = false;
            }
            // This control's own handlers get first chance. Only messages it does not claim reach
            // the workspace.
            bool handled = HandlbrimeRelMessageInDaddy(message, data);
            if (!handled)
            {
                handled = _workspaces[_currWSIndex].SendSketchMessage(message, data);
            }

            // Update button state if anything has changed
            UpdateToolBarState();

            return handled;
        }

        public void PlayRecording(object info)
        {
            _workspaces[_currWSIndex].PlayRecording(info);
        }
        #endregion ISketchWorkspace Inteface
        /// <summary>
        /// Returns true when the message was consumed here. A break falls through to the final
        /// return true, so every listed case counts as handled.
        /// </summary>
        private bool HandlbrimeRelMessageInDaddy(MESSAGE_ID m, List<object> data)
        {
            switch (m)
            {
                case MESSAGE_ID.ShowSearchWindow:
                case MESSAGE_ID.ShowItemWindow:
                case MESSAGE_ID.ShowPhotoWindow:
                case MESSAGE_ID.ShowSymbolWindow:
                case MESSAGE_ID.ShowPropertiesWindow:
                case MESSAGE_ID.ShowLevelsWindow:
                {
                    ShowSketchWindow(m);
                    SetFocusToWorkspace();
                    break;
                }

                case MESSAGE_ID.AddMeasurement:
                {
                    AddLineItem(false, null, null, null);
                    break;
                }

                case MESSAGE_ID.DrawMacroSymbol:
                {
                    LoadMacroSmartList(data);
                    return true;
                }

                case MESSAGE_ID.AerialImageDownloadVisible:
                case MESSAGE_ID.AerialImageDownloadCurrent:
                {
                    DownloadAerialImage(m);
                    return true;
                }

                case MESSAGE_ID.ToggleAerialSketchRibbon:
                {
                    RibbonStateBtnClicked();
                    return true;
                }
                
                case MESSAGE_ID.SKE_ADD_NEW_SKETCH:
                {
                    CreateNewSketchDoc(null);
                    break;
                }

                case MESSAGE_ID.AutoDimOnOff:
                {
                    // data[0] must be the ribbon toggle that was clicked. Its state is read before
                    // the workspace flips the mode, and the toggle is then set to the opposite
                    // value.
                    var ribbonToggle = (RadRibbonToggleButton)data[0];
                    var val = IsMessageOn(MESSAGE_ID.AutoDimOnOff, null);
                    _workspaces[_currWSIndex].SendMessage(MESSAGE_ID.AutoDimOnOff, null);
                    _workspaces[_currWSIndex].IsTabletShiftFromClick = !val;
                    ribbonToggle.IsChecked = !val;
                    break;
                }

                case MESSAGE_ID.DrawAutoDimOnOff:
                {
                    var ribbonToggle = (RadRibbonToggleButton)data[0];
                    var val = IsMessageOn(MESSAGE_ID.DrawAutoDimOnOff, null);
                    _workspaces[_currWSIndex].SendMessage(MESSAGE_ID.DrawAutoDimOnOff, null);
                    _workspaces[_currWSIndex].IsTabletCtrlFromClick = !val;
                    // Turning on drawing auto-dimensions clears the mobile copy flag. The
                    // auto-continue toggle below clears the tablet control flag. The two sets of
                    // flags are kept from being on together.
                    _workspaces[_currWSIndex].IsMobileCopy = false;
                    ribbonToggle.IsChecked = !val;
                    break;
                }

                case MESSAGE_ID.ToggleAutoContinueWalls:
                {
                    var val = IsMessageOn(MESSAGE_ID.ToggleAutoContinueWalls, null);
                    _workspaces[_currWSIndex].IsTabletCtrlFromClick = false;
                    _workspaces[_currWSIndex].IsMobileCopy = !val;
                    _workspaces[_currWSIndex].SendMessage(m, null);
                    break;
                }

                case MESSAGE_ID.DrawFillColorDrop:
                {
                    if (data != null && data.Count > 0)
                    {
                        // Colour and width are only stored here. They are packed into later draw
                        // commands by GetMenuData.
                        _fillColor = (Color)data[0];
                    }
                    break;
                }

                case MESSAGE_ID.DrawColorDrop:
                {
                    if (data != null && data.Count > 0)
                    {
                        _lineColor = (Color)data[0];
                    }
                    break;
                }

                case MESSAGE_ID.DrawLnWidthDrop:
                {
                    if (data != null && data.Count > 0)
                    {
                        _lineWidth = (int)data[0];
                    }
                    break;
                }

                case MESSAGE_ID.SKE_SKETCH_DELETE:
                {
                    DeleteCurrentSketchDoc();
                    break;
                }

                case MESSAGE_ID.SKE_SAVE_ESTIMATE:
                {
                    SaveEstimate();
                    break;
                }

                default:
                    return false;
            }

            return true;
        }

        private void ShowAgainChangedEvent(bool show)
        {
            // The stored preference is the inverse of the "show" value.
            _appDoc.Host.AerialSketchHelpPreference = !show;
        }

        public void AddLineItems(bool modify, List<ISketchTransferItemDoc> transferItems)
        {
            // Items are not added while the workspace is read-only.
            if (!this.IsReadOnly)
            {
                _workspaces[_currWSIndex].AddItemsToEstimate(modify, transferItems);
            }
        }

        public void LoadStylus(Boolean doubleClick, ISketchTransferItemDoc item)
        {
            if (!this.IsReadOnly)
            {
                _workspaces[_currWSIndex].LoadStylusWithItem(doubleClick, item);
            }
        }

        public void InsertAsUnderlay(int imageId)
        {
            _workspaces[_currWSIndex].ImportUnderlayImage(imageId);
        }

        public void InsertIcon(int imageId)
        {
            _workspaces[_currWSIndex].LoadStylusWithImage(imageId, imageId, (int)MESSAGE_ID.PhotoVideoDrawing);
        }

        public void InsertAsReference(int imageId)
        {
            _workspaces[_currWSIndex].LoadStylusWithImage(imageId);
        }

        public void InsertSymbol(int symbolId)
        {
            _workspaces[_currWSIndex].LoadStylusWithImage(symbolId, 0, (int)MESSAGE_ID.PhotoVideoInsertSymbol);
        }

        public void ImageSelectionChanged(int imageId)
        {
            List<object> data = new List<object>() { imageId };
            // Selection changes are forwarded only while a macro symbol mode or photo placement
            // mode is active.
            if (_workspaces[_currWSIndex].IsModeOn(MESSAGE_ID.PhotoVideoMacroSymbol, null) ||
                _workspaces[_currWSIndex].IsModeOn(MESSAGE_ID.PhotoPlacementBasicVis, null))
            {
                this.SendSketchMessage(MESSAGE_ID.PhotoVideoSelectionMacroSymbol, data);
            }
        }
        #region ISketchWorkspace implementation
        public List<object> GetMessageData(MESSAGE_ID message)
        {
            return _workspaces[_currWSIndex].GetMessageData(message);
        }

        public bool IsMessageOn(MESSAGE_ID message, List<object> data)
        {
            return _workspaces[_currWSIndex].IsModeOn(message, data);
        }

        public bool IsMessageValid(MESSAGE_ID message)
        {
            return this.IsMessageValid(message, null);
        }

        protected bool IsMessageValid(MESSAGE_ID message, List<object> data)
        {
            return _workspaces[_currWSIndex].IsMessageValid(message, data);
        }

        public bool IsMessageAvailable(MESSAGE_ID message)
        {
            return this.IsMessageAvailable(message, null);
        }

        public bool IsMessageAvailable(MESSAGE_ID message, List<string> data)
        {
            return _workspaces[_currWSIndex].IsMessageAvailable(message, data);
        }

        private void HookUpToWorkspaceArea()
        {
            // Removing before adding keeps the handler from being attached twice when the same
            // workspace is hooked again.
            _workspaces[_currWSIndex].MessageToDaddy -= this.OnDaddyMessage;
            _workspaces[_currWSIndex].MessageToDaddy += this.OnDaddyMessage;
        }

        private void UnHookFromWorkspaceArea(int index)
        {
            // Tolerates -1 and indexes past the end, so it can be called with a stale index after
            // deletions.
            if (_workspaces.Count > index && index != -1)
            {
                _workspaces[index].MessageToDaddy -= this.OnDaddyMessage;
                _workspaces[index].UnHookEvents();
            }
        }

        private void OnDaddyMessage(object sender, DaddyMessageEventArgs e)
        {
            switch (e.Message)
            {
                case DaddyMessage.Daddy_ProcessMessage:
                    if (e.Data != null && e.Data.Count > 0 && e.Data[0] is MESSAGE_ID)
                    {
                        ProcessMessage((MESSAGE_ID)e.Data[0]);
                    }

                    break;

                case DaddyMessage.Daddy_PrintToScale:
                    {
                        if (e.Data != null && e.Data.Count > 0 && e.Data[0] is PrintToScaleEventArgs)
                        {
                            PrintToScale((PrintToScaleEventArgs)e.Data[0]);
                        }

                        break;
                    }

                case DaddyMessage.Workspace_UpdateToolbars:
                {
                    UpdateToolBarState();
                    break;
                }

                case DaddyMessage.Workspace_UpdateWindowMenu:
                {
                    UpdateWindowMenuState();
                    break;
                }

                case DaddyMessage.Workspace_UpdateWallBtn:
                {
                    UpdateWallButton(e.Data);
                    break;
                }

                case DaddyMessage.Workspace_LoadImportedDocs:
                case DaddyMessage.Workspace_LoadImportedRoofXML:
                {
                    if (e.Data != null && e.Data.Count > 0 && e.Data[0] is Document)
                    {
                        // The provider is optional and defaults to empty. For roof XML, the third
                        // item chooses between the current sketch and a new one.
                        string provider = string.Empty;
                        if (e.Data.Count > 1 && e.Data[1] is string)
                        {
                            provider = (string)e.Data[1];
                        }

                        Workspace ws = sender as Workspace;
                        if (e.Message == DaddyMessage.Workspace_LoadImportedDocs)
                        {
                            LoadImportedDocs((Document)e.Data[0], provider, ws);
                        }
                        else
                        {
                            bool onCurLevel = false;
                            if (e.Data.Count > 2 && e.Data[2] is bool)
                            {
                                onCurLevel = (bool)e.Data[2];
                            }
                            LoadImportedRoofXML((Document)e.Data[0], provider, ws, onCurLevel);
                        }
                    }
                    break;
                }

                case DaddyMessage.Daddy_UpdateCorrespond:
                    OnRefreshPhotos();
                    break;

                case DaddyMessage.AddNewSketch:
                    this.CreateNewSketchDoc(null);

                    // A new sketch is always placed at the end of the list. In split mode it goes
                    // into the pane passed in the data, or into the first pane.
                    if (_splitMode == SplitScreen.NO_SPLIT)
                    {
                        ChangeCurrentWorkspace(_workspaces.Count - 1);
                    }
                    else
                    {
                        RadDocumentPane spane;
                        if (_splitMode != SplitScreen.NO_SPLIT && e.Data != null && e.Data.Count > 0 && e.Data[0] is RadDocumentPane)
                        {
                            spane = (RadDocumentPane)e.Data[0];
                        }
                        else
                        {
                            spane = _workspacePane;
                        }
                        ChangeCurrentWorkspace(spane, _workspaces.Count - 1);
                    }
                    this.SetFocusToWorkspace();

                    _workspaces[_currWSIndex].ResetSelectedStructure();
                    // Set current workspace's split screen settings
                    _workspaces[_currWSIndex].SetSplitMode(_splitMode);

                    // Set other workspace's bottom toolbar based on split screen setting
                    // For example: 'Set screen1 bottom toolbar based on screen2 docCode
                    if (_splitMode != SplitScreen.NO_SPLIT)
                    {
                        this.UpdateBottomToolBarSplitScreen();
                    }
                    break;

                case DaddyMessage.Workspace_StructureSelectionChanged:
                    {
                        int selected = 0;
                        if (e.Data != null && e.Data.Count > 0)
                        {
                            // The selected index comes as a boxed int, and 0 is used when none is
                            // given.
                            selected = (int)e.Data[0];
                        }

                        Workspace wksp = sender as Workspace;
                        this.CurrentWorkspaceChanged(wksp, selected);
                        break;
                    }

                case DaddyMessage.Workspace_DeletbrimeRel:
                {
                    int idx = -1;
                    if (e.Data != null && e.Data.Count > 0)
                    {
                        // With no index given, -1 goes through to the delete.
                        idx = (int)e.Data[0];
                    }
                    this.DeleteSelectedSketchDoc(idx);

                    // Set other workspace's bottom toolbar based on split screen setting
                    // For example: 'Set screen1 bottom toolbar based on screen2 docCode
                    if (_splitMode != SplitScreen.NO_SPLIT)
                    {
                        this.UpdateBottomToolBarSplitScreen();
                    }

                    break;
                }

                case DaddyMessage.Workspace_RenambrimeRel:
                    this.UpdateWorkspacesDocNames(e.Data);
                    break;

                case DaddyMessage.Workspace_SplitScreen:
                {
                    // A split request carries exactly one value: the direction.
                    if (e.Data.Count == 1)
                    {
                        SplitScreen direction = (SplitScreen)e.Data[0];
                        this.SplitSketchScreen(direction);
                    }
                    break;
                }

                case DaddyMessage.Workspace_ExitSplitMode:
                {
                    this.ExitSplitMode(e.Data);
                    break;
                }

                case DaddyMessage.Daddy_GetSketchBounds:
                {
                    // data[0] must be a callback. It receives the last view set through
                    // SetSketchViewBounds, with its width and height.
                    Action<UIElement, double, double> cb = e.Data[0] as Action<UIElement, double, double>;

                    if (cb != null)
                    {
                        cb(_sketchView, _sketchViewBounds.X, _sketchViewBounds.Y);
                    }

                    break;
                }

                case DaddyMessage.Workspace_AddLineItem:
                case DaddyMessage.Workspace_ModifyScopeItem:
                    {
                        ISketchTransferItemDoc item = null;
                        List<ISketchTransferItemDoc> items = null;
                        var sketchData = e.Data;
                        GroupingElementCollection grps = null;
                        if (sketchData == null || sketchData.Count == 0)
                        {
                            item = null;
                        }
                        else
                        {
                            // Data layout: [item, groups, related items], with the trailing
                            // entries optional.
                            item = (ISketchTransferItemDoc)sketchData[0];
                            if (sketchData.Count > 1)
                            {
                                grps = (GroupingElementCollection)sketchData[1];
                            }
                            if (sketchData.Count > 2)
                            {
                                items = (List<ISketchTransferItemDoc>)sketchData[2];
                            }
                        }
                       
                        AddLineItem(e.Message == DaddyMessage.Workspace_ModifyScopeItem, grps, item, items);
                        break;
                    }
                case DaddyMessage.Workspace_GlobalEstChange:
                    LaunchGlobalEstimateChange();
                    break;
                case DaddyMessage.Workspace_GetStairRefWin:
                    GetStaircaseRefWindow();
                    break;
                case DaddyMessage.Workspace_ViewRefImage:
                    {
                        var stairData = e.Data;
                        if (stairData == null || stairData.Count == 0)
                        {
                            return;
                        }

                        // The image number must be boxed as uint. Any other boxed type makes this
                        // unboxing throw.
                        uint imageNum = (uint)stairData[0];
                        LaunchSingleImageViewer((int)imageNum);

                        break;
                    }
                case DaddyMessage.RefreshLinList:
                    this.RefreshItemList();
                    break;
                case DaddyMessage.Workspace_MouseDown:
                    WkspMouseDown();
                    break;
                case DaddyMessage.Workspace_SetBusy:
                    {
                        var busyData = e.Data;
                        // Busy data must contain exactly one bool, and otherwise the message is
                        // dropped.
                        if (busyData == null || busyData.Count != 1)
                        {
                            return;
                        }

                        var isBusy = (bool)busyData[0];
                        SetBusyEstimate(isBusy);

                        break;
                    }
                case DaddyMessage.Workspace_AnimationStarted:
                    AnimationStarted();
                    break;
            }
        }
        #endregion ISketchWorkspace implementation
        #region Split Screen methods
        private void SplitSketchScreen(SplitScreen direction)
        {
            // The second pane group is made visible before the new pane is added to it.
            _workspaces2Rpg.Visibility = Visibility.Visible;
            _workspaces2Rpg.ShowAllPanes();
            _splitMode = direction;

            if (direction == SplitScreen.VERTICAL)
            {
                _mainContaner.Orientation = System.Windows.Controls.Orientation.Horizontal;
            }
            else
            {
                _mainContaner.Orientation = System.Windows.Controls.Orientation.Vertical;
            }

            // Create pane and set current workspace in that pane
            _workspacePane2 = new RadDocumentPane
            {
                PaneHeaderVisibility = Visibility.Collapsed,
                Visibility = Visibility.Collapsed
            };

            _workspacePane2.MouseRightButtonDown += this.SetContextMenuPane;
            _workspacePane2.MouseLeftButtonDown += this.OnSelectionChanged;
            _workspacePane2.CanUserClose = false; // Disable middle mouse button delete from closing sketch document

            // Store of curr index of sketch to pane1 settings
            this.Screen1WkspInx = _currWSIndex;

            // Find another sketch doc
            for (int i = 0; i < _workspaces.Count; i++)
            {
                if (i != _currWSIndex)
                {
                    _workspaces[_currWSIndex].SketchIndex = i;
                    break;
                }
            }

            // Store of curr index of sketch to pane2 settings
            _currWSIndex = _workspaces[_currWSIndex].SketchIndex;
            this.Screen2WkspInx = _currWSIndex;

            _workspacePane2.Content = _workspaces[_currWSIndex];

            // Hooks up the second document pane's properties to the workspace
            this.HookUpToWorkspaceArea();

            _workspaces[_currWSIndex].ResetSelectedStructure();

            // The second group is cleared so that repeated splits do not pile up panes.
            _workspaces2Rpg.Items.Clear();
            _workspaces2Rpg.AddItem(_workspacePane2, DockPosition.Top);

            _workspaces[_currWSIndex].Focus();

            // Set all the workspaces to splitmode
            foreach (Workspace wsp in _workspaces)
            {
                wsp.SetSplitMode(_splitMode);
            }

            // Set new second workspace area's bottom toolbar docCode
            this.UpdateBottomToolBarSplitScreen();
        }

        private void ExitSplitMode([CanBeNull] List<object> data)
        {
            ExitSplitModeCommon();

            // After leaving split mode the sketch from screen 1 becomes current. An optional
            // message in data[0] is then sent to it.
            ChangeCurrentWorkspace(_workspacePane, Screen1WkspInx);
            if (data != null && data.Count > 0 && data[0] is MESSAGE_ID)
            {
                SendSketchMessage((MESSAGE_ID)data[0], null);
            }
        }

        /// <summary>
        /// Common Handling Happens Here
        /// </summary>
        private void ExitSplitModeCommon()
        {
            _workspaces2Rpg.HideAllPanes();

            // The sketch is detached from the hidden pane, so the same workspace can later be
            // shown in another pane.
            _workspacePane2.Content = null;

            _workspacePane2.Visibility = Visibility.Collapsed;
            _workspaces2Rpg.Visibility = Visibility.Collapsed;

            _splitMode = SplitScreen.NO_SPLIT;

            foreach (Workspace wsp in _workspaces)
            {
                wsp.SetSplitMode(_splitMode);
            }

            //update bottom tool bar
            this.UpdateBottomToolBarSplitScreen();
        }
        #endregion Split Screen methods

        private void UpdateCurrentWorkspaceIndex()
        {
            // Update Current workspace Index --------
            for (int i = 0; i < _workspaces.Count; i++)
            {
                Workspace wksp = _workspaces[i];
                if (wksp.DocCode.Equals(Screen1WkspCode))
                {
                    _currWSIndex = i;
                }

                if (_splitMode != SplitScreen.NO_SPLIT)
                {
                    if (wksp.DocCode.Equals(Screen1WkspCode))
                    {
                        Screen1WkspInx = i;
                    }

                    if (wksp.DocCode.Equals(Screen2WkspCode))
                    {
                        Screen2WkspInx = i;
                    }
                }
            }
        }

        private void UpdateBottomToolBarSplitScreen()
        {
            // Set other workspace's bottom toolbar based on split screen setting
            // For example: 'Set screen1 bottom toolbar based on screen2 docCode
            if (_splitMode != SplitScreen.NO_SPLIT)
            {
                // Each screen's bottom toolbar is told both its own index and the other screen's
                // index.
                _workspaces[Screen1WkspInx].UpdateBottomToolBarSplitScreen(Screen1WkspInx, Screen2WkspInx);
                _workspaces[Screen2WkspInx].UpdateBottomToolBarSplitScreen(Screen2WkspInx, Screen1WkspInx);
            }
        }

        private void LoadImportedDocs(Document docsXML, string provider, [CanBeNull] Workspace wksp)
        {
#if false // AppDocument.LoadImportedSketchDocs takes an ISketchXMLDocument, and no part converts this imported Core.Sys.ScaledXML.Document to one; nothing in the tree sends Workspace_LoadImportedDocs.
            List<int> docIndexes;
            // The imported indexes are expected at the end of the list: CreateWorkspaceArea
            // appends, so _workspaces[i] lines up only if every new document comes after the
            // existing ones.
            if (_appDoc.LoadImportedSketchDocs(docsXML, provider, out docIndexes))
            {
                int count = _appDoc.DocCount;
                for (int i = 0; i < count; i++)
                {
                    if (docIndexes.Contains(i))
                    {
                        // Create new workspace screen
                        this.CreateWorkspaceArea(i, true);
                        _workspaces[i].AddImportedDocToGrouping();
                    }
                    else
                    {
                        _workspaces[i].UpdateWrapDoc(_appDoc.GetWrapDoc(i), true);
                        _workspaces[i].AddDocWithChildrenToGrouping();
                    }
                }

                _appDoc.Host.SetChanged();
            }

            // The first imported sketch becomes current. If nothing was imported, the current one
            // stays.
            int curSketchIdx = docIndexes.Count > 0 ? docIndexes[0] : _currWSIndex;
            this.CurrentWorkspaceChanged(wksp, curSketchIdx);

            //after importing xml, we want to zoom to extents on the level that should go back to active but that happens after this so we set this flag to do so
            _workspaces[_currWSIndex].ZoomExtentOnNewDoc = true;
#endif
        }

        private void LoadImportedRoofXML([NotNull] Document docXML, [CanBeNull] string provider, [CanBeNull] Workspace wksp, bool useCurrentDoc)
        {
            if (useCurrentDoc)
            {
                _workspaces[_currWSIndex].ImportRoofXML(docXML, provider, false);
            }
            else
            {
                // Importing as a new sketch creates the document first, using the provider as its
                // name, and then loads the roof into it.
                int curSketchIdx = this.CreateNewSketchDoc(provider);
                _workspaces[curSketchIdx].ImportRoofXML(docXML, provider, true);

                this.CurrentWorkspaceChanged(wksp, curSketchIdx);
            }

            //after importing xml, we want to zoom to extents on the level that should go back to active but that happens after this so we set this flag to do so
            _workspaces[_currWSIndex].ZoomExtentOnNewDoc = true;
        }

        public Document GetRoofExportCurrentLevel()
        {
            return _workspaces[_currWSIndex].GetRoofExportCurrentLevel();
        }

        private void CurrentWorkspaceChanged([CanBeNull] Workspace wksp, int index)
        {
            // In split mode the target pane is the screen that the sending workspace is shown on.
            // A sender not on screen 1, including null, goes to screen 2.
            RadDocumentPane pane = (_splitMode != SplitScreen.NO_SPLIT)
                ? (_workspaces.IndexOf(wksp) == Screen1WkspInx ? _workspacePane : _workspacePane2)
                : _workspacePane;

            ChangeCurrentWorkspace(pane, index);
            this.SetFocusToWorkspace();
            _workspaces[_currWSIndex].ResetSelectedStructure();

            // Set other workspace's bottom toolbar based on split screen setting
            // For example: 'Set screen1 bottom toolbar based on screen2 docCode
            if (_splitMode != SplitScreen.NO_SPLIT)
            {
                this.UpdateBottomToolBarSplitScreen();
            }
        }

        #region IWindowCommandHandler

        public string GetNormalDockInfo()
        {
            // Never returns null.
            if (!String.IsNullOrEmpty(_normalDockInfo))
            {
                return _normalDockInfo;
            }

            return "";
        }

        public void SetNormalDockInfo(string dockInfo)
        {
            _normalDockInfo = dockInfo;
            if (String.IsNullOrEmpty(_normalDockInfo))
            {
                _normalDockInfo = "";
            }
        }

        public string GetAerialDockInfo()
        {
            if (!String.IsNullOrEmpty(_aerialDockInfo))
            {
                return _aerialDockInfo;
            }
            else
            {
                return "";
            }
        }

        public void SetAerialDockInfo(string dockInfo)
        {
            _aerialDockInfo = dockInfo;
        }

        public void ClientModifiedSketch()
        {
            if (_workspaces != null && _currWSIndex >= 0 && _currWSIndex < _workspaces.Count)
            {
                _workspaces[_currWSIndex].ClientModifiedSketch();
            }
        }

        public void Deactivated()
        {
            int count = _workspaces.Count;
            for (int i = 0; i < count; i++)
            {
                _workspaces[i].Deactivated();
            }
        }

        public bool DisplayViewProperties(IntPtr parentWin, int viewID, bool hideRoofAnnotations)
        {
            // Returns false when there are no sketches.
            if (_workspaces.Count == 0)
            {
                return false;
            }

            return _workspaces[_currWSIndex].ShowViewProps(parentWin, viewID, hideRoofAnnotations);
        }
        #endregion IWindowCommandHandler

        #region STATUS BAR
        public void ProcessMessage(MESSAGE_ID message)
        {
            List<object> data = null;

            // Menu data is gathered only for messages known to carry it, so other commands go out
            // with null.
            if (MessageHasData(message))
            {
                data = this.GetMenuData(message);
            }

            SendCommand(message, data);

            UpdateToolBarState();
        }

        public void ToggleImage(RadRibbonButton button)
        {
            if (_workspaces[_currWSIndex].IsModeOn(MESSAGE_ID.SKE_CALC_MODE, null))
            {
                button.SmallImage = RC.GetImageResource("ToolBars.MainToolBar.toggle_calculations_on.png");
            }
            else
            {
                button.SmallImage = RC.GetImageResource("ToolBars.MainToolBar.toggle_calculations_off.png");
            }
        }

        public static bool MessageHasData(MESSAGE_ID message)
        {
            bool hasData = false;

            switch (message)
            {
                case MESSAGE_ID.ShapeDropDown:
                case MESSAGE_ID.DrawShapeDropDown:
                case MESSAGE_ID.AddRoofLineFromCalc:
                case MESSAGE_ID.DrawLn:
                case MESSAGE_ID.DrawRoofLn:
                case MESSAGE_ID.DrawSoffitLn:
                case MESSAGE_ID.DrawHiddenLn:
                case MESSAGE_ID.DrawPaint:
                case MESSAGE_ID.WindowShapeDropDown:
                case MESSAGE_ID.DoorStylesDropDown:
                case MESSAGE_ID.WindowsStylesDropDown:
                case MESSAGE_ID.DrawRmPlanLn:
                case MESSAGE_ID.DrawRmStepLn:
                case MESSAGE_ID.DrawMacroSymbol:
                case MESSAGE_ID.DrawHiddenRoofLn:
                    hasData = true;
                    break;
            }

            return hasData;
        }
        #endregion STATUS BAR

        public void SetFocusToWorkspace()
        {
            _workspaces[_currWSIndex].Focus();
        }

        /// <summary>
        /// Update the doc tab.
        /// </summary>
        public void UpdateDocTab(GroupingElement ele)
        {
            int docInx = -1;

            for (int i = 0; i < _appDoc.DocCount; i++)
            {
                WrapDocument wDoc = _appDoc.GetWrapDoc(i);
                // The sketch that owns the group is found by group id. The first match wins, and
                // if none matches the tabs are left as they are.
                if (wDoc.SktDoc != null && wDoc.SktDoc.GetGroupByGrpID(ele.ID) != null)
                {
                    // Yes its the doc that was changed
                    docInx = i;
                    break;
                }
            }

            if (docInx != -1)
            {
                List<object> l = new List<object>();
                // Layout must match what UpdateWorkspacesDocNames expects: [index, code,
                // description].
                l.Add(docInx);
                l.Add(ele.Code);
                l.Add(ele.Description);
                this.UpdateWorkspacesDocNames(l);
            }
        }

        public void UpdateLevelTab(GroupingElement ele)
        {
            if (_workspaces != null && _workspaces.Count > _currWSIndex)
            {
                _workspaces[_currWSIndex].UpdateLevelName(ele);
            }
        }

        /// <summary>
        /// Zoom extents to a group.
        /// </summary>
        /// <param name="id">specified id.</param>
        /// <param name="sketch">specified sketch doc.</param>
        /// <param name="toExtents">zoom to extents or select the group.</param>
        public void ZoomToGroup(int id, string sketch, bool toExtents)
        {
            int count = 0;

            // The tab text is looked up only when there are several sketches. Even then, the zoom
            // acts on the current workspace, not on the sketch that was found.
            if (_workspaces.Count > 1)
            {
                for (; count < _workspaces.Count; count++)
                {
                    if (_workspaces[count].TabTextNew == sketch)
                    {
                        break;
                    }
                }

                if (count == _workspaces.Count)
                {
                    // Sketch doc not found. Should never be here
                    return;
                }
            }

            if (_currWSIndex >= 0 && _currWSIndex < _workspaces.Count)
            {
                if (toExtents)
                {
                    _workspaces[_currWSIndex].ZoomExtents((int)id);
                }
                else
                {
                    // zoom window to select group
                    _workspaces[_currWSIndex].SelectAndZoomToGrp(new List<uint>() { (uint)id } );
                }
            }
        }

        public override void CleanUpControl()
        {
            // The toolbar is unhooked before the workspaces are cleaned up.
            _newToolbar.UnhookEventHandlers();
            for (int i = 0; i < _workspaces.Count; i++)
            {
                _workspaces[i].CleanUpControl();
            }

            if (_sketchView != null)
            {
                _sketchView = null;
            }

            base.CleanUpControl();
        }

        public void CloseImageDisplay()
        {
            ImagePopup.CloseDisplay();
        }

        public void ClosePopupWindow(bool leavbrimeRel)
        {
            _workspaces[_currWSIndex].ClosePopupWindow(leavbrimeRel);
        }
        public void DeleteLevel(long levelID)
        {
            // should have gotten the right index. but this is a hack
            _workspaces[_currWSIndex].DeleteLevel();
        }

        public void RefreshCtrl(bool refreshOnlyCurrent, bool fromUndo, bool prevLossesAdded)
        {
            this.DoRefresh(refreshOnlyCurrent, fromUndo, prevLossesAdded);
        }
        public void SendMsg(MESSAGE_ID msg)
        {
            ProcessMessage(msg);
        }
        public void SendScript(List<object> call)
        {
            this.SendCommand(MESSAGE_ID.DrawMacroHierarchical, call);
        }

        public void SetFocus()
        {
            this.SetFocusToWorkspace();
        }
        public void GoToPlanView()
        {
            if (_workspaces[_currWSIndex].IsModeOn(MESSAGE_ID.SKE_PLAN_VIEW, null) == false)
            {
                _workspaces[_currWSIndex].ChangeViewType(MESSAGE_ID.SKE_PLAN_VIEW);
            }
        }

        public List<string> GetViewList()
        {
            return _workspaces[_currWSIndex].GetViewList();
        }

        public void SetSketchViewBounds(UIElement element, double width, double height)
        {
            _sketchView = element;
            // The view and its size are stored for later replies to Daddy_GetSketchBounds. The
            // third coordinate is unused and set to 0.
            _sketchViewBounds = new PointD(width, height, 0);
        }

        public event Action<List<object>> MacroSmartlistEvent;

        private void LoadMacroSmartList(List<object> data)
        {
            if (MacroSmartlistEvent != null)
            {
                MacroSmartlistEvent(data);
            }
        }

        public event Action<MESSAGE_ID> AerialImageDownloadEvent;

        private void DownloadAerialImage(MESSAGE_ID msg)
        {
            if (AerialImageDownloadEvent != null)
            {
                AerialImageDownloadEvent(msg);
            }
        }

        public event Action RibbonStateBtnClickedEvent;

        private void RibbonStateBtnClicked()
        {
            if (RibbonStateBtnClickedEvent != null)
            {
                RibbonStateBtnClickedEvent();
            }
        }

        public event Action WkspMouseDownEvent;
        public void WkspMouseDown()
        {
            if (WkspMouseDownEvent != null)
            {
                WkspMouseDownEvent();
            }
        }

        public event Action RefreshLinListEvent;
        public void RefreshItemList()
        {
            if (RefreshLinListEvent != null)
            {
                RefreshLinListEvent();
            }
        }

        public event Action<bool> SetBusyEstimateEvent;
        private void SetBusyEstimate(bool isBusy)
        {
            if (SetBusyEstimateEvent != null)
            {
                SetBusyEstimateEvent(isBusy);
            }
        }

        public event Action SaveEstimateEvent;
        private void SaveEstimate()
        {
            if (SaveEstimateEvent != null)
            {
                SaveEstimateEvent();
            }
            _workspaces[_currWSIndex].RefreshSelectPrim();
        }

        public event Action GetStairRefWinEvent;
        private void GetStaircaseRefWindow()
        {
            if (GetStairRefWinEvent != null)
            {
                GetStairRefWinEvent();
            }

            _workspaces[_currWSIndex].SetIStairRefWindow(this.IStairRefWindow);
        }

        public event Action<bool, GroupingElementCollection, ISketchTransferItemDoc, List<ISketchTransferItemDoc>> AddLineItemEvent;

        private void AddLineItem(bool modify, GroupingElementCollection grps, [CanBeNull] ISketchTransferItemDoc transferItem, [CanBeNull] List<ISketchTransferItemDoc> relatedItems)
        {
            if (AddLineItemEvent != null)
            {
                AddLineItemEvent(modify, grps, transferItem, relatedItems);
            }
        }
        public event Action GlobalEstChangeEvent;
        private void LaunchGlobalEstimateChange()
        {
            if (GlobalEstChangeEvent != null)
            {
                GlobalEstChangeEvent();
            }
        }
        public event Action<int> SingleImageViewerEvent;
        private void LaunchSingleImageViewer(int imageID)
        {
            // The handler is copied locally so that it cannot change between the null check and
            // the call.
            Action<int> e = SingleImageViewerEvent;
            if (e != null)
            {
                e(imageID);
            }
        }

        public void OnMouseWheel(double mouseX, double mouseY, int delta)
        {
            PointD pt = new PointD(mouseX, mouseY, 0);
            if (_workspaces != null && _workspaces.Count > _currWSIndex)
            {
                _workspaces[_currWSIndex].OnMouseWheel(pt, MButtonStates.MIDDLE, delta);
            }
        }

        public event Action<bool, bool> RefreshPhotos;
        private void OnRefreshPhotos()
        {
            if (RefreshPhotos != null)
            {
                // First value: aerial views shown. Second value: neither photo placement mode is
                // active.
                RefreshPhotos(IsMessageOn(MESSAGE_ID.OrthogAndElevViewsVisible, null), !IsMessageOn(MESSAGE_ID.PhotoPlacementBasicVis, null) && !IsMessageOn(MESSAGE_ID.PhotoVideoMacroSymbol, null));
            }
        }

        public event Action<MESSAGE_ID> ShowSketchWindowEvent;
        private void ShowSketchWindow(MESSAGE_ID msg)
        {
            if (ShowSketchWindowEvent != null)
            {
                ShowSketchWindowEvent(msg);
            }
        }

        public event Action<PrintToScaleEventArgs> PrintToScaleEvent;
        private void PrintToScale([NotNull] PrintToScaleEventArgs e)
        {
            Action<PrintToScaleEventArgs> evt = PrintToScaleEvent;
            if (evt != null) { evt(e); }
        }

        public bool IsMenuItemChecked(UserPreferences userPrefs, IMenuItem itm, object newItem)
        {
            var isChecked = false;
            // With preferences and a sub-tag, the check mark follows the saved preference for that
            // menu type. Otherwise it follows the item's default flag.
            if (userPrefs != null && itm.SubTag != null)
            {
                switch (itm.SubTag.MenuType)
                {
                    case SubMenuType.Seperator:
                        {
                            if (newItem is RadMenuItem)
                            {
                                ((RadMenuItem)newItem).IsSeparator = true;
                            }
                            break;
                        }
                    case SubMenuType.Window:
                        isChecked = itm.SubTag.Index == userPrefs.Window;
                        break;

                    case SubMenuType.WindowType:
                        isChecked = itm.SubTag.Index == userPrefs.WindowType;
                        break;

                    case SubMenuType.WindowShape:
                        isChecked = itm.SubTag.Index == userPrefs.WindowShape;
                        break;

                    case SubMenuType.DoorStyle:
                        isChecked = itm.SubTag.Index == userPrefs.DoorStyle;
                        break;

                    case SubMenuType.DoorType:
                        isChecked = itm.SubTag.Index == userPrefs.DoorType;
                        break;
                }
            }
            else
            {
                isChecked = itm.IsDefault;
            }
            return isChecked;
        }

        public void WindowItemSelected([CanBeNull] List<object> data, object menuItems)
        {
            var items = menuItems as List<RadMenuItem>;
            if (items == null)
            {
                return;
            }
            // Applies when data is [0, window style, shape] and the style is not standard windows.
            // The shape is reset to 0 and only shape item 0 stays checked.
            if (data != null && data.Count == 3 && data[0] is int
                && (int) data[0] == 0 && data[1] is int
                && (WindowStyleID)data[1] != WindowStyleID.Std_Windows)
            {
                data.RemoveAt(2);
                data.Add(0);

                foreach (RadMenuItem menuItem in items)
                {
                    if (menuItem != null && menuItem.Tag is ISubMenuItemTag)
                    {
                        ISubMenuItemTag tag = (ISubMenuItemTag)menuItem.Tag;
                        if (tag.MenuType == SubMenuType.WindowShape)
                        {
                            menuItem.IsChecked = tag.Index == 0;
                        }
                    }
                }
            }
        }

        public void DoorItemSelected([CanBeNull] List<object> data, object menuItems)
        {
            var items = menuItems as List<RadMenuItem>;
            if (items == null)
            {
                return;
            }
            // if Standard door is chosen, then need to uncheck casements
            if (data != null && data.Count == 2 && data[0] is int
                && (int)data[0] == 5 && data[1] is int
                && (int)data[1] > (int)DoorStyleID.STANDARD)
            {
                data.RemoveAt(1);
                data.Add(0);

                foreach (RadMenuItem menuItem in items)
                {
                    if (menuItem != null && menuItem.Tag is ISubMenuItemTag)
                    {
                        ISubMenuItemTag tag = (ISubMenuItemTag)menuItem.Tag;
                        if (tag.MenuType == SubMenuType.DoorStyle)
                        {
                            menuItem.IsChecked = tag.Index == 0;
                        }
                    }
                }
            }
        }

        public void ShowMessageWindow(string message)
        {
            _workspaces[_currWSIndex].ShowMessageWindow(message);
        }

        public void WindowsDropDownOpening(object menuItems)
        {
            var items = menuItems as List<RadMenuItem>;
            if (items == null)
            {
                return;
            }
            bool autoWalls = false;
            bool isStdWindowOn = false;
            foreach (RadMenuItem radMenuItem in items)
            {
                if (radMenuItem != null && radMenuItem.Tag is ISubMenuItemTag)
                {
                    ISubMenuItemTag menuTag = (ISubMenuItemTag)radMenuItem.Tag;
                    // Window item 0 turns on automatic walls, and type item 0 is the standard
                    // window. Together they gate the items below.
                    if (menuTag.MenuType == SubMenuType.Window && menuTag.Index == 0)
                    {
                        autoWalls = radMenuItem.IsChecked;
                    }
                    if (menuTag.MenuType == SubMenuType.WindowType && menuTag.Index == 0)
                    {
                        isStdWindowOn = radMenuItem.IsChecked;
                    }
                }  
            }

            foreach (RadMenuItem radMenuItem in items)
            {
                if (radMenuItem != null && radMenuItem.Tag is ISubMenuItemTag)
                {
                    ISubMenuItemTag menuTag = (ISubMenuItemTag)radMenuItem.Tag;

                    if (menuTag.MenuType == SubMenuType.Window)
                    {
                        bool isReadOnly = IsMessageOn(MESSAGE_ID.StandardWallsReadOnly, null);
                        // When standard walls are read-only, only window item 0 can be picked.
                        radMenuItem.IsEnabled = isReadOnly ? (menuTag.Index == 0) : true;
                    }

                    if (menuTag.MenuType == SubMenuType.WindowType)
                    {
                        radMenuItem.IsEnabled = autoWalls;
                    }

                    if (menuTag.MenuType == SubMenuType.WindowShape)
                    {
                        if (menuTag.Index == 0)
                        {
                            radMenuItem.IsEnabled = autoWalls;
                        }
                        else
                        {
                            // Shapes other than index 0 also require the standard window type.
                            radMenuItem.IsEnabled = autoWalls && isStdWindowOn;
                        }
                    }
                }
            }
        }

        public void DoorDropDownOpening(object menuItems)
        {
            var items = menuItems as List<RadMenuItem>;
            if (items == null)
            {
                return;
            }
            bool isStdDoorOn = false;
            foreach (RadMenuItem radMenuItem in items)
            {
                if (radMenuItem.Tag is ISubMenuItemTag)
                {
                    ISubMenuItemTag menuTag = (ISubMenuItemTag)radMenuItem.Tag;
                    // Door type 5 being checked disables door styles 2 to 4.
                    if (menuTag.MenuType == SubMenuType.DoorType && menuTag.Index == 5)
                    {
                        isStdDoorOn = radMenuItem.IsChecked;
                        break;
                    }
                }
            }
            foreach (RadMenuItem radMenuItem in items)
            {
                if (radMenuItem.Tag is ISubMenuItemTag)
                {
                    ISubMenuItemTag tag = (ISubMenuItemTag)radMenuItem.Tag;
                    if (tag.MenuType == SubMenuType.DoorStyle)
                    {
                        if (tag.Index == 2 || tag.Index == 3 || tag.Index == 4)
                        {
                            radMenuItem.IsEnabled = !isStdDoorOn;
                        }
                    }
                }
            }
        }

        public void ResetSketchTab(StackPanel panel, string tab, bool useMetric, bool searchVisible, bool itemVisible, bool photoVisible, bool symbolVisible)
        {
            // A new toolbar is built, but the previous ribbon state is carried over.
            RibbonBarState oldState = _newToolbar.ToolBarState;
            _newToolbar = new SketchToolBar();
            _newToolbar.Initialize(_appDoc.Host, this, panel, useMetric, searchVisible, itemVisible, photoVisible, symbolVisible);
            _newToolbar.ToolBarState = oldState;
            _newToolbar.ResetSketchTab(tab);
            _newToolbar.ExitAerialSketchEvent += this.ExitAerialSketch;
        }

        public event Action ExitAerialSketchEvent;

        private void ExitAerialSketch()
        {
            // The toolbar is detached only when someone handled the exit. Otherwise it stays
            // subscribed.
            if (ExitAerialSketchEvent != null)
            {
                ExitAerialSketchEvent();
                _newToolbar.ExitAerialSketchEvent -= this.ExitAerialSketch;
            }
        }

        public void UpdateRibbonBarState(RibbonBarState state)
        {
            _newToolbar.ToolBarState = state;
            UpdateToolBarState();
        }
        
        public void UpdateAerialSketchToolBar()
        {
             _newToolbar.UpdateAerialSketchToolBar();
        }

        public void UpdatbrimeRelViewWindows(bool searchPaneVisible, bool itemPaneVisible, bool photoPaneVisible, bool symbolPaneVisible)
        {
            _newToolbar.UpdatbrimeRelViewWindows(searchPaneVisible, itemPaneVisible, photoPaneVisible, symbolPaneVisible);
        }

        public void CloseMacroBtnDropDown()
        {
            this._newToolbar.CloseMacroBtnDropDown();
        }

        public void ChangeCameraView(MESSAGE_ID msg)
        {
            this.SendSketchMessage(msg, null);
        }

        public void StopAnimation()
        {
            _workspaces[_currWSIndex].StopAnimation();
        }

        public void RestartAnimation()
        {
            _workspaces[_currWSIndex].RestartAnimation();
        }

        public long ImportPIDataToPITab(Document roof)
        {
            // Returns -1 for a null roof, or when there is no first sketch to import into.
            if (roof == null)
            {
                return -1;
            }

            long id = -1;

            if (this._appDoc != null && this._appDoc.DocCount > 0)
            {
                // Data is always imported into the first sketch, whichever one is current.
                WrapDocument wDoc = this._appDoc.GetWrapDoc(0);
#if false // PiDataImport.ImportPiData takes an ISketchXMLDocument (and an import ID), and no part converts this Core.Sys.ScaledXML.Document to one; nothing in the tree calls ImportPIDataToPITab.
                if (wDoc != null && wDoc.SktDoc != null)
                {
                    id = PiDataImport.ImportPiData(wDoc.SktDoc, roof);
                }
#endif
            }
            return id;
        }

        public event Action AnimationStartedEvent;
        private void AnimationStarted()
        {
            Action e = AnimationStartedEvent;
            if (e != null)
            {
                e();
            }
        }

        #region ISketchWorkspace members of 287's newer interface
        // Declared for the host's panes (Valbenix items, image inspection, scripts, templates); nothing in this window
        // raises them.
        public event Action LaunchTemplateGalleryEvent;
        public event Action ImageDropped;
        public event Action<bool> ShowValbenixTabEvent;
        public event Action<bool> EnableValbenixTabEvent;
        public event Action<List<ValbenixItemsScript>> UpdateAvailableScriptsEvent;
        public event Action<ValbenixItemsScript> UpdateSelectedScriptEvent;
        public event Action<bool> ShowImageTabEvent;
        public event Action<bool> ShowAerialSketchTabEvent;
        public event Action<string> ChangbrimeRelSubTabEvent;
        public event Action ExitValbenixItemsTabEvent;
        public event Action NotifyValbenixItemsOfPropertyChangeEvent;
        public event Action<IEnumerable<IValbenixItemsLineItem>, IEnumerable<IValbenixItemsLineItem>> NotifyValbenixItemsOfDisplayChangeEvent;
        public event Action NotifyValbenixItemsOfConflictResNeededEvent;
        public event Action<object, bool, int> NotifyValbenixItemsActionOfDisplayChangeEvent;
        public event Action<bool> NotifyValbenixItemsActionOfAnnotationChangeEvent;
        public event Action<bool> AddValbenixItemsIsValidEvent;
        public event Action NotifyValbenixItemsActionOfUndoEvent;
        public event Action<bool, bool> NotifyValbenixItemsActionOfCanUndoRedoEvent;
        public event Action<ValbenixItemsActionPaneTab, bool> NotifyValbenixItemsActionPaneTabSelectedEvent;
        public event Action NotifyValbenixItemsActionItemToggleEvent;
        public event Action<bool> NotifyValbenixItemsActionPaneProfileDefsTabActiveEvent;
        public event Action<string, string, int, bool> SetValbenixItemsStringWidthsAndIndentLevelEvent;
        public event Action<object> NotifyValbenixItemsUserSettingsOfChangeEvent;
        public event Action ValbenixItemsUserSettingsEvent;
        public event Action LaunchValbenixItemsUserSettingsEvent;
        public event Action<List<object>, List<object>, List<string>, SktID, string> UpdateImageInspectionDataEvent;
        public event Action<List<object>> NotifyImageInspectionOfFaceSelectionEvent;
        public event Action<SktFaceID> NotifyImageInspectionOfFaceChangeEvent;
        public event Action<string> NotifyImageInspectionOfImageChangeEvent;
        public event Action<bool> NotifyImageInspectionNextPrevElevationEvent;
        public event Action<string, bool> NotifyImageInspectionImageViewedChangedEvent;
        public event Action<bool> NotifyEnterImageModeEvent;
        public event Action<bool, double> NotifyImageAlignModeEvent;
        public event Action<bool> NotifyImageAllowResectionEvent;
        public event Action NotifyImageUndoImagePointEvent;
        public event Action<List<Tuple<long, double[]>>> NotifyImageSendModelPointsAndIDsToImageEvent;
        public event Action NotifyImageSendModelPointsAndIDsToSketchEvent;
        public event Action<List<object>> NotifyImageInspectionFaceUpdatedEvent;
        public event Action<SktFaceID, int, string> NotifyImageInspectionFaceValbenixItemsActionUpdateEvent;

        /// <summary>
        /// The script last chosen through SetSelectedScript; null until then.
        /// </summary>
        private ValbenixItemsScript _selectedScript;

        /// <summary>
        /// The version of the selected script as the current sketch stores it (142's action pane shows it); empty while no
        /// script is selected.
        /// </summary>
        public string ValbenixItemsVersion
        {
            get
            {
                if (_selectedScript == null)
                {
                    return string.Empty;
                }
                int scriptVer;
                _appDoc.GetValbenixItemsScriptOnCurrDoc(_selectedScript.EngineVersion, _selectedScript.ScriptType, out scriptVer);
                return scriptVer.ToString();
            }
        }

        public void SetSelectedScript(ValbenixItemsScript script)
        {
            _selectedScript = script;
            // The controller keeps the active script type from this message (WorkspaceController_SendSketchMessage).
            if (script != null)
            {
                this.SendSketchMessage(MESSAGE_ID.MSG_1VALBENIX_ITEMS_NEW_SCRIPTER_TYPE_SELECTED, new List<object>() { script.ScriptType });
            }
        }

        public ScriptType GetActiveScriptType()
        {
            return _selectedScript != null ? _selectedScript.ScriptType : ScriptType.None;
        }

        public string GetValbenixItemsScriptOnCurrDoc(int engineVer, ScriptType scriptType, out int scriptVer)
        {
            return _appDoc.GetValbenixItemsScriptOnCurrDoc(engineVer, scriptType, out scriptVer);
        }

        public string GetValbenixItemsProfileDefaultsOnCurrDoc(int engineVer, ScriptType scriptType, out int scriptVer)
        {
            return _appDoc.GetValbenixItemsProfileDefaultsOnCurrDoc(engineVer, scriptType, out scriptVer);
        }

        public string GetValbenixItemUserDefaultsOnCurrDoc()
        {
            return _appDoc.GetValbenixItemUserDefaultsOnCurrDoc();
        }

        public void SetValbenixItemUserDefaultsOnCurrDoc(string userDefaults)
        {
            _appDoc.SetValbenixItemUserDefaultsOnCurrDoc(userDefaults);
        }

        /// <summary>
        /// The Valbenix items pane is the host's (149); nothing hands this window its line items, so there are none to
        /// give (284's ValbenixItemsAnnotation then leaves its labels as they are).
        /// </summary>
        public IEnumerable<IValbenixItemsLineItem> GetValbenixItemsForSelectedSketchObjects()
        {
            return null;
        }

        public void GroupFilterModified(List<int> grpIDs)
        {
            _appDoc.GroupFilterModified(grpIDs);
            this.DoRefresh(false, false, false);
        }

        public void ZoomToExtents()
        {
            this.SendSketchMessage(MESSAGE_ID.SKE_ZOOM_EXTENTS, null);
        }

        public void RefreshView()
        {
            this.DoRefresh(true, false, false);
        }

        public void ClearSelections()
        {
            _workspaces[_currWSIndex].ClearSelections();
        }

        void ISketchWorkspace.UpdateToolBarState(bool updateWindow, bool updateDoorway)
        {
            // This window's toolbar update covers the window and door buttons with the rest.
            UpdateToolBarState();
        }

        public void ImageInspectionImageDblClick(int imageId)
        {
            LaunchSingleImageViewer(imageId);
        }

        public void FlooringCutsDialogImport(object matGroup)
        {
            _workspaces[_currWSIndex].FlooringCutsDialogImport(matGroup);
        }

        public bool FlooringCutsDialogExport(List<object> matGroups)
        {
            return _workspaces[_currWSIndex].FlooringCutsDialogExport(matGroups);
        }

        public void UpdateFlooringCuts(List<object> data, bool runAlgorithm)
        {
            _workspaces[_currWSIndex].UpdateFlooringCuts(data, runAlgorithm);
        }

        public bool IsRecordingEvents()
        {
            return _workspaces[_currWSIndex].IsRecordingEvents();
        }

        public bool IsPlayingBack()
        {
            return _workspaces[_currWSIndex].IsPlayingBack();
        }

        /// <summary>
        /// Line items are the host's: it moves them (IHost.MoveLineItems, which 284's Dimensioned calls), so this window
        /// moves none.
        /// </summary>
        public bool MoveLineItems(object dimSrc, object fromSketchGroup, object toSketchGroup)
        {
            return false;
        }

        // This window has no pane layout to pre-set and no scrollbars of its own (the pad scrolls its view); nothing calls
        // these.
        public void SetPanePreState(bool isFullScreen)
        {
        }

        public void SetScrollbarVisiblity(bool visible)
        {
        }
        #endregion
    }
}
