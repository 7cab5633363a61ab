namespace Sketch.UI {
    using Sketch.UI.Controls;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Core.Sys;
    using Core.Sys.Drawing;
    using Core.UI;
    using Core.UI.Extended;
    using Core.Win32;
    using Core.MP.Model;
    using Core.Data;
    using Sketch.Busi;
    using Sketch.Busi.Render2D;
    using Sketch.Interface;
    using Sketch.Sys;
    using Sketch.UI.Logic;
    using Sketch.UI.Settings;
    using Sketch.MP.Presenter;
    using Sketch.Data.Res;
    using Telerik.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.DragDrop;
    using Result = Core.MP.Model.Result;

	/// <summary>
	/// Interaction logic for Workspace.xaml
	/// </summary>
    public partial class Workspace : Core.UI.ControlBase {
        public event DaddyMessageEventHandler MessageToDaddy;
        /// <summary>
        /// Added to a key code so a shortcut lookup can tell Ctrl and Shift combinations apart from
        /// the bare key; both bits sit above the range of the key value itself.
        /// </summary>
        public const int CTRL_KEY = 0x100;
        public const int SHIFT_KEY = 0x200;
        /// <summary>
        /// Level drawer height is the title plus one row per level, counting at least the minimum
        /// number, e.g. 25 + 4 * 51 = 229.
        /// </summary>
        public const int LEVEL_DRAWER_EACH_LEVEL_HEIGHT = 51;
        public const int LEVEL_DRAWER_TITLE_HEIGHT = 25;
        public const int LEVEL_DRAWER_MINIMUM_LEVEL_NUM = 4;
        private UIInfo _uiInfo = new UIInfo();
        /// <summary>
        /// Keyed by an int id, so each id holds at most one running timer.
        /// </summary>
        Dictionary<int, System.Windows.Threading.DispatcherTimer> _timers = new Dictionary<int, System.Windows.Threading.DispatcherTimer>();
        /// <summary>
        /// Imported images are scaled to fit within these per-side limits and within the overall
        /// area ceiling below.
        /// </summary>
        private const int IMAGE_HEIGHT_CEILING = 2560;
        private const int IMAGE_WIDTH_CEILING = 1900;
        // 1900 * 2560 = 4,864,000, above the "normal" roof image cap, but well below the gl texture limit and manageable
        private const double IMAGE_AREA_CEILING = 4194304; // 2048x2048 is a very common video card texture limit
        private const int ROOF_SYMBOL_IMAGE_SIZE = 32;
        ISketchPad _pad;
        IWorkspaceController _wc;
        Dictionary<System.Windows.Input.Key, MESSAGE_ID> _shortcutKeys;
        bool _inspectDialogOpen;
        InspectDlg _pInspectDlg;
        Inspect _pInspector;
#if false // PlotterSettingsView stays out of this build (another version's plot scales); this field is never used.
        private PlotterSettingsView _prop;
#endif
        /// <summary>
        /// Stays -1 until a third-party image is imported.
        /// </summary>
        int _origImageID = -1; // used to send usage info when importing third-party images

        // For Level Drawer and Other Levels
        private LevelsDrawer _levelDrawer;
#if false // PropertyPopupWin stays out (it shows 081's left-out property grid), and nothing reads this field.
        PropertyPopupWin _propPopup;
#endif

#if false // Its type is declared in no version of the tree, and nothing reads the field (its name says so).
        WindowsFormsHostHolder _unused_placeholder_never_declared;
#endif
            // ---- Members its callers use (Daddy, BottomToolBar, EditMeasure(Win), InspectDlg,
        // RenambrimeRelDocDlg, ScriptPlaybackDlg): the pad is sketchpad.xaml's SketchPad, the logic
        // 289's WorkspaceController, as in Daddy's neighbouring code.
        private WorkspaceController WC { get { return (WorkspaceController)_wc; } }
        private NameCodeCheckCallback _nameCodeCheck;
        private bool _readOnly;
        private bool _playback;
        private bool _sketchNeedsFocus;
        private IStaircaseRefWin _stairRefWin;

        public List<string> DocNames { get; set; }
        public string DocCode { get; set; }
        public string DocName { get { return WC.WrapDoc.SktDoc.Name; } }
        public string TabTextNew { get; set; }
        public int Index { get; set; }
        public int SketchIndex { get; set; } = -1;
        public bool IsLevelDrawerOpen { get; set; } = true;
        public bool IsMobileCopy { get; set; }
        public bool IsTabletCtrlFromClick { get; set; }
        public bool IsTabletShiftFromClick { get; set; }
        public SketchMode SkMode { get; set; }
        public int WireAreaID { get { return WC.WireAreaID; } set { WC.WireAreaID = value; } }
        public bool ZoomExtentOnNewDoc { get { return WC.ZoomExtentOnNewDoc; } set { WC.ZoomExtentOnNewDoc = value; } }
        public bool IsExtLevelSelected { get { return WC.IsExtLevelSelected; } }

        public static Workspace Open(WrapDocument wrapDoc, NameCodeCheckCallback nameCodeCheck, int wireAreaID, double width, double height, int index, List<string> docNames)
        {
            var wksp = new Workspace();
            wksp.InitializeComponent();
            wksp._nameCodeCheck = nameCodeCheck;
            var wc = new WorkspaceController(wrapDoc, false, nameCodeCheck == null ? null : new WorkspaceController.NameCodeCheckCallback(nameCodeCheck));
            wc.WireAreaID = wireAreaID;
            wksp._wc = wc;
            var pad = new SketchPad();
            Grid.SetRow(pad, 0);
            wksp.LayoutRoot.Children.Add(pad);
            pad.Initialize(wc);
            wksp._pad = pad;
            // The pad's pointer goes to the controller's current op through the workspace, in the UIInfo the pad paints with.
            pad.CurrentUIInfo = wksp._uiInfo;
            pad.MouseDown += wksp.PadMouseDown;
            pad.MouseUp += wksp.PadMouseUp;
            pad.MouseMove += wksp.PadMouseMove;
            pad.MouseEnter += wksp.PadMouseMove;
            pad.MouseLeave += wksp.PadMouseMove;
            // The pad's size is the view's viewport (as the other sketch view gives its size on each measure), then the pad is redrawn.
            pad.SizeChanged += (s, e) => { wc.SetViewPort(new Sketch.Sys.Rect(0, 0, e.NewSize.Width, e.NewSize.Height)); pad.ClearAndInvalidate(); };
            wksp.Width = width;
            wksp.Height = height;
            wksp.Index = index;
            wksp.SketchIndex = index;
            wksp.DocNames = docNames;
            wksp.DocCode = wrapDoc.SktDoc.Code;
            wksp.TabTextNew = wrapDoc.SktDoc.Name;
            wksp._bottomToolBar.Initialize(wksp, wc);
            wc.UINotify += wksp.OnUINotify;
            return wksp;
        }

        /// <summary>
        /// The controller's notifications to its UI. Handled here: redraws, the pointer replayed, the cursor, the pad's tip
        /// and scope tool tips, timers, messages and tool-bar refreshes; of the dialogs the controller
        /// asks for, the view properties, the room dimensions, the roof heights and the custom roof.
        /// </summary>
        private void OnUINotify(object sender, WorkspaceUIEventArgs args)
        {
            var list = args.Data as List<object>;
            switch (args.Notification)
            {
                case UINotification.INVALIDATE:
                    _pad.ClearAndInvalidate();
                    UpdateToolBarState();
                    break;
                case UINotification.INVALIDATE_ONLY:
                    _pad.InvalidateOnly();
                    break;
                case UINotification.INVALIDATE_GRID:
                    _pad.InvalidateGrid();
                    break;
                case UINotification.FLAG_ONLY:
                    UpdateToolBarState();
                    break;
                case UINotification.VIEW_TYPE_CHANGE:
                case UINotification.UPDATE_LEVELS_TAB:
                    _bottomToolBar.UpdateAfterViewChange();
                    UpdateToolBarState();
                    break;
                case UINotification.FOCUS:
                    SetFocusToSketchPad();
                    break;
                // A new op (a template to paste) takes the pointer where it last was.
                case UINotification.FAKE_MOUSEMOVE:
                    WC.CurrentEditOpMouseMove(_uiInfo);
                    break;
                case UINotification.SET_CURSOR:
                    _pad.SetCursor(System.Convert.ToInt32(args.Data), false);
                    break;
                case UINotification.UPDATE_TIP_BOX:
                    _pad.UpdateTipBox();
                    break;
                case UINotification.SHOW_SCOPE_TOOL_TIP:
                    _pad.ShowScopeToolTip(_uiInfo);
                    break;
                case UINotification.HIDE_SCOPE_TOOL_TIP:
                    _pad.HideScopeToolTip();
                    break;
                case UINotification.SCOPE_STATUS_TIMER:
                    _pad.ScopeStatusTimer((bool)list[0], (int)list[1]);
                    break;
                case UINotification.CLEAR_SCOPE_TOOL_TIP:
                    _pad.ClearScopeToolTip((bool)list[0], (bool)list[1]);
                    break;
                case UINotification.ADD_SCOPE_TOOL_TIP_LINE:
                    _pad.AddScopeToolTipLine((string)list[0], (bool)list[1], (bool)list[2], (int)list[3], (int)list[4]);
                    break;
                case UINotification.SHOW_TOOL_TIP:
                    _pad.ShowToolTip(System.Convert.ToInt32(list[1]));
                    break;
                case UINotification.START_TIMER:
                    StartTimer(System.Convert.ToInt32(list[0]), System.Convert.ToInt32(list[1]));
                    break;
                case UINotification.STOP_TIMER:
                    StopTimer(System.Convert.ToInt32(args.Data));
                    break;
                case UINotification.WARNING_MESSAGE:
                    System.Windows.MessageBox.Show((string)args.Data, "", MessageBoxButton.OK, MessageBoxImage.Warning);
                    break;
                case UINotification.INFO_MESSAGE:
                    System.Windows.MessageBox.Show((string)args.Data, "", MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
                // The dialogs the controller asks for.
                case UINotification.SHOW_VIEW_PROPS:
                    ShowViewProps(new System.Windows.Interop.WindowInteropHelper(Window.GetWindow(this)).Handle, (int)(long)WC.GetView().ID, false);
                    break;
                case UINotification.SHOW_DIM_ROOM_DLG:
                    {
                        var dlg = new DimensioningDlg();
                        dlg.Initialize(WC, WC.DocPrefs);
                        dlg.Owner = Window.GetWindow(this);
                        dlg.ShowDialog();
                    }
                    break;
                // The roof dialogs work on the selected roof. The roof-height dialog takes the roof's id as its path (the
                // controller finds the roof by the path's last id) and the heights AdjustRoofHeight hands back (the
                // eaves, and the highest of them and the ridges).
                case UINotification.SHOW_ROOF_HT_DLG:
                    if (WC.GetLastSelectedObject() is StdRoof2 htRoof)
                    {
                        double left = htRoof.GetEaveHeight(Roof2.Side.A), right = htRoof.GetEaveHeight(Roof2.Side.B);
                        var dlg = new RoofHtDlg();
                        dlg.Initialize(WC, new IDs((long)htRoof.ID), left, right,
                            Enumerable.Range(0, htRoof.RidgeCount).Select(htRoof.GetRidgeHeight).Concat(new[] { left, right }).Max());
                        dlg.Owner = Window.GetWindow(this);
                        dlg.ShowDialog();
                    }
                    break;
                case UINotification.SHOW_CUSTOM_ROOF_DLG:
                    if (WC.GetLastSelectedObject() is StdRoof2 customRoof)
                    {
                        var dlg = new CustomRoofDlg();
                        dlg.Initialize(new CustomRoofDlgPresenter(new Sketch.MP.Model.CustomRoofDlgModel(customRoof)), customRoof,
                            WC.IHost);
                        dlg.Owner = Window.GetWindow(this);
                        dlg.ShowDialog();
                        // The dialog sets the roof itself; the pad is redrawn after it closes, as after the roof-height
                        // dialog (CommitAdjustRoofHeight).
                        WC.SendUINotification(UINotification.INVALIDATE);
                    }
                    break;
            }
        }

        /// <summary>
        /// The pad's pointer as SketchPadWin hands it on: the point in pad coordinates, unprojected into the view (snapped
        /// to the grid where the document snaps), whether it lies inside the pad, and the buttons held.
        /// </summary>
        private UIInfo PadInfo(MouseEventArgs e)
        {
            var pos = e.GetPosition((SketchPad)_pad);
            _uiInfo.PosWin = new PointD(pos.X, pos.Y, 0);
            _uiInfo.PosWorldNoSnap = WC.Engine.UnProject(_uiInfo.PosWin);
            _uiInfo.PosWorld = WC.Engine.UnProject(_uiInfo.PosWin, WC.DocPrefs.SnapGrid ? WC.DocPrefs.SnapGridSize : 0.0);
            _uiInfo.MouseInsideClient = pos.X > 0 && pos.Y > 0 && pos.X < _pad.PadWidth && pos.Y < _pad.PadHeight;
            _uiInfo.MouseButtons = (e.LeftButton == MouseButtonState.Pressed ? MButtonStates.LEFT : MButtonStates.NONE)
                | (e.RightButton == MouseButtonState.Pressed ? MButtonStates.RIGHT : MButtonStates.NONE)
                | (e.MiddleButton == MouseButtonState.Pressed ? MButtonStates.MIDDLE : MButtonStates.NONE);
            return _uiInfo;
        }

        // A press tells Daddy (Workspace_MouseDown) and goes to the current op; the pad keeps the pointer until the
        // release, as a Windows Forms control does. A right press is the pad's own (not the pane's tab menu).
        private void PadMouseDown(object sender, MouseButtonEventArgs e)
        {
            var info = PadInfo(e);
            SendDaddyMessage(DaddyMessage.Workspace_MouseDown);
            ((SketchPad)_pad).CaptureMouse();
            e.Handled = e.ChangedButton == MouseButton.Right;
            if (e.ChangedButton == MouseButton.Left)
            {
                info.MouseDownWasFired = true;
                WC.CurrentEditOpLButtonDown(info);
            }
            else if (e.ChangedButton == MouseButton.Right)
            {
                WC.CurrentEditOpRButtonDown(info);
            }
        }

        // A right release with the left button up opens the pad's context menu; a right release is the pad's own.
        private void PadMouseUp(object sender, MouseButtonEventArgs e)
        {
            var info = PadInfo(e);
            ((SketchPad)_pad).ReleaseMouseCapture();
            e.Handled = e.ChangedButton == MouseButton.Right;
            if (e.ChangedButton == MouseButton.Left)
            {
                // The op is told the button that was let go, as a Windows Forms release names it.
                info.MouseButtons |= MButtonStates.LEFT;
                WC.CurrentEditOpLButtonUp(info);
                info.MouseDownWasFired = false;
            }
            else if (e.ChangedButton == MouseButton.Right && e.LeftButton == MouseButtonState.Released)
            {
                ShowPadContextMenu(info);
            }
        }

        // Moves, and the pointer entering or leaving the pad (which the ops read from MouseInsideClient).
        private void PadMouseMove(object sender, MouseEventArgs e)
        {
            WC.CurrentEditOpMouseMove(PadInfo(e));
        }

        /// <summary>
        /// The pad's context menu, as SketchPadWin builds it (289's SketchMode has no Detail mode, in which that pad showed
        /// none): none on a read-only sketch; else MenuDataNew's items for the object under the pointer (picked, and
        /// selected, in 2D views only; a roof's annotation label gets none), each item sending its message
        /// (ContextMenuItemClick).
        /// </summary>
        private void ShowPadContextMenu(UIInfo info)
        {
            if (WC.ReadOnly)
                return;
            Base item = WC.ViewIs3D ? null : WC.SelectObjForContextMenu(info);
            if (item is Lbl && ((Lbl)item).IsRoofAnnotation)
                return;
            var menu = new RadContextMenu();
            foreach (var menuItem in Daddy.GetMenuItem(new MenuDataNew().GetContextMenuItems(item), this))
                menu.Items.Add(menuItem);
            HookContextMenuEvents(menu.Items, true);
            menu.IsOpen = true;
        }

        // One timer per id (see _timers); each tick hands the id to the current edit op.
        private void StartTimer(int id, int milliseconds)
        {
            StopTimer(id);
            var timer = new DispatcherTimer { Interval = System.TimeSpan.FromMilliseconds(milliseconds) };
            timer.Tick += (s, e) => { _uiInfo.TimerID = id; WC.CurrentEditOpTimer(_uiInfo); };
            _timers[id] = timer;
            timer.Start();
        }

        private void StopTimer(int id)
        {
            DispatcherTimer timer;
            if (_timers.TryGetValue(id, out timer))
            {
                timer.Stop();
                _timers.Remove(id);
            }
        }

        private void WorkspaceLoaded(object sender, RoutedEventArgs e)
        {
            if (_sketchNeedsFocus) SetFocusToSketchPad();
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            ((SketchPad)_pad).OnSizeChanged((int)e.NewSize.Width, (int)e.NewSize.Height);
        }

        public void SendDaddyMessage(DaddyMessage message, List<object> data = null)
        {
            MessageToDaddy?.Invoke(this, new DaddyMessageEventArgs(message, data));
        }

        public bool SendSketchMessage(MESSAGE_ID message, List<object> data = null)
        {
            return WC.SendSketchMessage(message, data);
        }

        public void SendMessage(MESSAGE_ID message, List<object> data)
        {
            SendSketchMessage(message, data);
        }

        public bool IsModeOn(MESSAGE_ID message, List<object> data) { return WC.IsModeOn(message, data); }
        public bool IsMessageValid(MESSAGE_ID message, List<object> data = null) { return WC.IsMessageValid(message, data); }
        public bool IsMessageAvailable(MESSAGE_ID message, List<string> data = null) { return WC.IsMessageAvailable(message, data); }
        public List<object> GetMessageData(MESSAGE_ID message)
        {
            // The values a message would set, read back from the view (as SKE_*_ROUNDING sets them).
            switch (message)
            {
                case MESSAGE_ID.SKE_MEASUREMENT_ROUNDING: return new List<object> { WC.GetView().MsrRounding };
                case MESSAGE_ID.SKE_ROOF_MEASUREMENT_ROUNDING: return new List<object> { WC.GetView().RoofMsrRounding };
                default: return null;
            }
        }
        public bool IsReadOnly() { return _readOnly; }
        public void SetReadOnly(bool readOnly) { _readOnly = readOnly; WC.ReadOnly = readOnly; }
        public void ChangeViewType(MESSAGE_ID message) { WC.ChangeViewType(message, true); }
        public void ClearAndInvalidate() { _pad.ClearAndInvalidate(); }
        public void ClearSelections() { WC.ClearSelections(); }
        public void RefreshSelectPrim() { WC.RefreshSelectPrim(); }
        public void SetHighlight(long id) { _pad.HighlightID = id; _pad.ClearAndInvalidate(); }
        public void SetFocusToSketchPad() { ((SketchPad)_pad).Focus(); }
        public void SetSketchNeedsFocus(bool value) { _sketchNeedsFocus = value; if (value && IsLoaded) SetFocusToSketchPad(); }
        public void UpdateToolBarState() { SendDaddyMessage(DaddyMessage.Workspace_UpdateToolbars); }
        public void UpdateBottomRightButtons(bool resetImage) { _bottomToolBar.UpdateBottomRightButtons(resetImage); }
        public void UpdateBottomToolBarSplitScreen(int myIndex, int otherIndex) { _bottomToolBar.UpdateToolBarSplitScreen(myIndex, otherIndex); }
        public void UnderlayIndexChanged() { _bottomToolBar.UpdateUnderlayLevels(WC); }
        public void SetSplitMode(SplitScreen mode) { WC.ScreenSplitMode = mode; }
        public void ZoomExtents(int levelID) { WC.ZoomExtents(); }
        /// <summary>
        /// Daddy's mouse wheel (pt in window coordinates): zooms in (delta above 0) or out about pt, one step a wheel
        /// notch (120), as the controller's ZoomToWinPoint does for the zoom tool.
        /// </summary>
        public void OnMouseWheel(PointD pt, MButtonStates buttons, int delta)
        {
            if (delta != 0) WC.ZoomToWinPoint(delta > 0, pt, System.Math.Max(1, System.Math.Abs(delta) / 120));
        }
        public void SelectAndZoomToGrp(List<uint> ids) { WC.SelectGroups(ids); WC.ZoomSeletion(); }
        public void ResetSelectedStructure() { _bottomToolBar.UpdateAfterViewChange(); }
        public void DeleteLevel() { WC.HandleLevelDelete(); }
        public void StopAnimation() { foreach (var id in _timers.Keys.ToList()) StopTimer(id); } // stops every timer the ops started (START_TIMER)
        public void RestartAnimation() { WC.StartAnimation(); }
        public void Deactivated() { ClosePopupWindow(true); }
        public void ClientModifiedSketch() { WC.SetClientRefresh(true); }
        public void UpdateWrapDoc(WrapDocument wrapDoc, bool refresh) { WC.WrapDoc = wrapDoc; if (refresh) _pad.ClearAndInvalidate(); }
        public void UpdateLevelName(GroupingElement ele) { WC.RefreshView(); }
        public void SetIStairRefWindow(IStaircaseRefWin win) { _stairRefWin = win; }
        public void SetPrintToScaleBusyIndicator(bool busy) { SendDaddyMessage(DaddyMessage.Workspace_SetBusy, new List<object> { busy }); }
        public void UnHookEvents() { MessageToDaddy = null; }
        public void Show3DCursor() { _pad.ShowCursor(); }
        public void Hide3DCursor() { _pad.HideCursor(); }
        public void EditMeasureControlClosed() { SetFocusToSketchPad(); }
        public void CallLButtonDownFromEditMeasure() { WC.CurrentEditOpLButtonDown(_uiInfo); }
        public void PlaybackOn() { _playback = true; }
        public void PlaybackOff() { _playback = false; }
        public bool IsPlayingBack() { return _playback; }
        public bool IsRecordingEvents() { return false; } // 289's WorkspaceRecorder stays out of the build, so nothing records
        public List<string> GetViewList()
        {
            // The names of the document's views, for the tool bar's views drop-down (their codes, as Document.GetViewList lists them).
            var views = new List<View>();
            WC.SktDoc.GetViews(views, 1u);
            var names = new List<string>();
            foreach (var view in views) names.Add(view.Code);
            return names;
        }
        // The roof-XML export/import and the underlay-image import: 289's WorkspaceController holds none of them (another version's
        // controller; the roof XML there a Core.Sys.ScaledXML.Document, which no part of this tree converts to ISketchXMLDocument).
        public Core.Sys.ScaledXML.Document GetRoofExportCurrentLevel()
        {
#if false // 289's WorkspaceController has no GetRoofExportCurrentLevel (another version's controller).
            return WC.GetRoofExportCurrentLevel();
#endif
            return null;
        }
        public void ImportRoofXML(Core.Sys.ScaledXML.Document docXML, string provider, bool useCurrentDoc)
        {
#if false // 289's WorkspaceController has no ImportRoofXML (another version's controller).
            WC.ImportRoofXML(docXML, provider, useCurrentDoc);
#endif
        }
        public void ImportUnderlayImage(int imageId)
        {
#if false // 289's WorkspaceController has no ImportUnderlayImage (another version's controller).
            WC.ImportUnderlayImage(imageId);
#endif
        }
        public void LoadStylusWithImage(int index, int extraIndex = 0, int objID = 0) { WC.LoadStylusWithImage(index, extraIndex, objID); }
        public void LoadStylusWithItem(bool doubleClick, ISketchTransferItemDoc item)
        {
#if false // 289's WorkspaceController has no LoadStylusWithItem (only the left-out WorkspaceRecorder forwards to one).
            WC.LoadStylusWithItem(doubleClick, item);
#endif
        }
        public void AddItemsToEstimate(bool modify, List<ISketchTransferItemDoc> items)
        {
#if false // 289's WorkspaceController has no AddItemsToEstimate(modify, items) (another version's controller).
            WC.AddItemsToEstimate(modify, items);
#endif
        }
        /// <summary>Re-adds this sketch with its levels and groups to the host's grouping (WrapDocument.SyncGroupingWithSketchObjects).</summary>
        public void AddDocWithChildrenToGrouping() { WC.WrapDoc.SyncGroupingWithSketchObjects(); }
        /// <summary>Puts an imported sketch that has no grouping element yet into the grouping under a unique name, whatever the host's ShouldAddToGrouping says, with its levels that have one under it (WrapDocument.InsertSketchDocIntoGrouping).</summary>
        public void AddImportedDocToGrouping() { WC.WrapDoc.InsertSketchDocIntoGrouping(); }
        public void PlayRecording(object info)
        {
#if false // 289's WorkspaceController has no PlayRecording (the recorder, WorkspaceRecorder, stays out of 289).
            WC.PlayRecording(info);
#endif
        }
        public void ShowMessageWindow(string message) { System.Windows.MessageBox.Show(message); }
        /// <summary>
        /// Shows the view property dialog (ViewPropDlg) for the view viewID of this workspace's document, owned by
        /// parentWin; true when it was closed with OK.
        /// </summary>
        public bool ShowViewProps(System.IntPtr parentWin, int viewID, bool hideRoofAnnotations)
        {
            var dlg = new ViewPropDlg();
            dlg.Initialize(new IDs { viewID }, WC.SktDoc, hideRoofAnnotations, false);
            new System.Windows.Interop.WindowInteropHelper(dlg).Owner = parentWin;
            return dlg.ShowDialog() == true;
        }
        public void ClosePopupWindow(bool leaveDoc) { } // The property pop-up (PropertyPopupWin) stays out of this build, so no pop-up is ever open.
        /// <summary>
        /// Hooks (or unhooks) the bottom tool bar's structure menu: a leaf item's click sends the
        /// MESSAGE_ID in its Tag to the controller, as SketchPadWin's context menu does.
        /// </summary>
        public void HookContextMenuEvents(ItemCollection items, bool hook)
        {
            foreach (var item in items.OfType<RadMenuItem>())
            {
                if (item.Items.Count > 0)
                {
                    HookContextMenuEvents(item.Items, hook);
                    continue;
                }
                item.Click -= ContextMenuItemClick;
                if (hook) item.Click += ContextMenuItemClick;
            }
        }

        private void ContextMenuItemClick(object sender, RadRoutedEventArgs e)
        {
            var item = (RadMenuItem)sender;
            if (item.Tag is MESSAGE_ID)
            {
                SendSketchMessage((MESSAGE_ID)item.Tag);
            }
        }
        // The manual flooring-cuts mode: its only caller, the flooring-cuts dialog (FlooringCutsImpl), stays out, and 289's
        // WorkspaceController holds none of these members.
        public void FlooringCutsDialogImport(object matGroup)
        {
#if false // 289's WorkspaceController has no manual flooring-cuts mode.
            WC.FlooringCutsDialogImport(matGroup);
#endif
        }
        public bool FlooringCutsDialogExport(List<object> matGroups)
        {
#if false // 289's WorkspaceController has no manual flooring-cuts mode.
            return WC.FlooringCutsDialogExport(matGroups);
#endif
            return false;
        }
        public void UpdateFlooringCuts(List<object> data, bool runAlgorithm)
        {
#if false // 289's WorkspaceController has no manual flooring-cuts mode.
            WC.UpdateFlooringCuts(data, runAlgorithm);
#endif
        }
        public bool AreNameAndCodeUnique(string name, string code) { return _nameCodeCheck == null || _nameCodeCheck(name, code); }

        public MESSAGE_ID GetKeyboardShortcutMessage(Key key)
        {
            MESSAGE_ID msg;
            return _shortcutKeys != null && _shortcutKeys.TryGetValue(key, out msg) ? msg : 0;
        }

        private static MESSAGE_ID KeyMessage(Key key)
        {
            switch (key)
            {
                case Key.Escape: return MESSAGE_ID.SKE_ESCAPE;
                case Key.Delete: return MESSAGE_ID.SKE_DELETE;
                case Key.Tab: return MESSAGE_ID.SKE_TAB;
                case Key.Space: return MESSAGE_ID.SKE_SPACE;
                case Key.Up: return MESSAGE_ID.SKE_ARROW_UP;
                case Key.Down: return MESSAGE_ID.SKE_ARROW_DOWN;
                case Key.Left: return MESSAGE_ID.SKE_ARROW_LEFT;
                case Key.Right: return MESSAGE_ID.SKE_ARROW_RIGHT;
                case Key.PageUp: return MESSAGE_ID.SKE_PAGEUP;
                case Key.PageDown: return MESSAGE_ID.SKE_PAGEDOWN;
                case Key.LeftShift: case Key.RightShift: return MESSAGE_ID.SKE_SHIFT;
                case Key.LeftCtrl: case Key.RightCtrl: return MESSAGE_ID.SKE_CTRL;
                default: return 0;
            }
        }

        public bool HandleKeyDown(Key key)
        {
            var msg = KeyMessage(key);
            return msg != 0 && WC.CurrentEditOpKeyDown(_uiInfo, msg);
        }

        public void HandleKeyUp(Key key)
        {
            var msg = KeyMessage(key);
            if (msg != 0) WC.CurrentEditOpKeyUp(_uiInfo, msg);
        }
    }
}
