using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using AndroidGraphics = Android.Graphics;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.Sketch.Sketching.Controls;
using EldeRex.AndroidShared.Utilities;
using SketchBusiness = Sketch.Busi;
using SketchCore = Sketch.Sys;
using SketchInterface = Sketch.Interface;
using SketchRender = Sketch.Sys;
using SketchSys = Sketch.Sys;
using SketchUILogic = Sketch.UI.Logic;
using Sketch.Sys;
using Ixrerio.Busi.PL;
using Core.Sys;
using Jalterel.Core.Calculations;
using Core.Interface;
using Jalterel.Core.ResourceStrings.Data;
using Shared.Project.ItemEntry;
using Android.Util;
using Jalterel.Core.ResourceStrings;
using EldeRex.Sketch.SelectionMenus.Preferences;
using Android.Support.V7.Preferences;
using Shared.Project;

using Sketch.Busi;
using Sketch.Interface;
using Sketch.UI.Logic;
using EldeRex.Sketch.Interfaces;
using Sketch.CoreInterface;
using View = Android.Views.View;
using Bitmap = Android.Graphics.Bitmap;

namespace EldeRex.Sketch
{
    public class SketchRenderView : View, ISketchWorkspaceViewListener, ISetupableView
    {
        public RenderEngine Engine { get; set; }
        public DisplayMetrics DispMetrics { get { return _metrics ?? (_metrics = new DisplayMetrics()); } private set { _metrics = value; } }
        public UserPreferences Prefs { get; set; }
        public ShowSketchSurfaceSelectionDelegate ShowSurfaceMenu { get; set; }
        public SetSketchTitleDelegate SetTitle { get; set; }
        /// <summary>
        /// Assigning the picker wires all of its callbacks to this view. Initialize does not set
        /// it, so it must be assigned before any picker event arrives.
        /// </summary>
        internal SketchTwoMeasureUnitPicker TwoMeasurementPicker { get { return _twoMeasurementPicker; }
                                                                   set { _twoMeasurementPicker = value;
                                                                         _twoMeasurementPicker.Canceled = WallSurfacePickerCancel;
                                                                         _twoMeasurementPicker.Done = WallSurfacePickerDone;
                                                                         _twoMeasurementPicker.WallSurfaceToggled = WallSurfaceToggled;
                                                                         _twoMeasurementPicker.UserMeasurementChanged = WallSurfaceMeasurementChange;
                                                                         _twoMeasurementPicker.ShowComplete = PickerShown;
                                                                         _twoMeasurementPicker.HideComplete = PickerHidden; } }
        public event Action ViewChanged;
        public event Action ToolCanceled;

        private const double HandleSizeInInches = 0.15;
        private const double MaxPickerIncrementValue = 1524000;
        private const string PrefsFileName = "SketchOptionPreferences";
        public event Action SetTo2d;
        private long _highlightID;
        private bool _touchUpWithTwoPointers;
        private SketchTouch _touch;
        private SketchEditView _sketchEditView;
        private WorkspaceController _controller;
        private SketchPreferenceModel _sharedPreferences;
        private DisplayMetrics _metrics;
        private UIInfo _uiInfo = new UIInfo();
        private DateTime _lastSave = DateTime.Now;
        private ProjectModel _projModel;
        private Bitmap _sketchBitmap;
        private SketchTwoMeasureUnitPicker _twoMeasurementPicker;
        private ValbenixItemsScripter _valbenixItemsScripter;

        public SketchRenderView(Context context)
            : base(context) { }
        public SketchRenderView(Context context, IAttributeSet attrs)
            : base(context, attrs) { }
        public SketchRenderView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle) { }
        protected SketchRenderView(IntPtr doNotUse, global::Android.Runtime.JniHandleOwnership transfer) : base(doNotUse, transfer)
        {
        }

        public void Initialize(DisplayMetrics metrics, ISketchTouch sketchTouch)
        {
            if (metrics == null)
            {
                DispMetrics = new DisplayMetrics() {};
            }
            else
            {
                DispMetrics = metrics;
            }

            // Edit handles scale with the font scale factor, so they keep a usable touch size on
            // dense screens.
            EditHandle.HandleScale = DispMetrics.ScaledDensity;

            _sketchEditView = RootView.FindViewById<SketchEditView>(Resource.Id.sketch_edit_control);

            _projModel = EldeRex.AndroidShared.ModelManager.CurrentProjectModel;
            _controller = _projModel.WorkspaceController;

            // Selections are taken before PreEngineInit and reapplied only if non-empty, so
            // reopening the view keeps what the user had selected.
            SketchBusiness.Selections previousSelections = _controller.GetSelections() ?? new SketchBusiness.Selections();

            _controller.PreEngineInit(0);

            //If the current sketch document isn't valid, set it to the first one
            if (_controller.CurrentSketchDocIndex >= _projModel.WorkspaceModel.AppDoc.DocCount)
            {
                _controller.CurrentSketchDocIndex = 0;
            }

            // Don't need to track importedFlag flags in this app. 
            _projModel.WorkspaceModel.GetWrapDoc(_controller.CurrentSketchDocIndex).SetFeatureFlag(3u, false);

            _touch = new SketchTouch(_controller, _uiInfo, Context, sketchTouch);
            _touch.ShowWallSurfaceMenu = OnShowSurfaceSelection;

            Engine = new EldeRex.Sketch.RenderDroid(Context, DispMetrics);
            _controller.Engine = Engine;
            // Dots per inch are truncated to integers for the controller.
            _controller.SetViewPPI((int)DispMetrics.Xdpi, (int)DispMetrics.Ydpi);
            SketchSys.Rect viewPort = new SketchSys.Rect(0, 0, DispMetrics.WidthPixels, DispMetrics.HeightPixels);
            _controller.SetViewPort(viewPort);
            InitializeViewPreferences();
            // DisplayingAllLevels is captured before PostEngineInit because that call resets it to
            // false; it is restored after the plan view and selections are set up.
            bool displayAllLevels = _controller.DisplayingAllLevels;
            _controller.PostEngineInit(); //Resets _controller.DisplayingAllLevels = false;

            if (!_controller.ViewIsPlan)
                _controller.ChangeViewType(SketchInterface.MESSAGE_ID.SKE_PLAN_VIEW, true);

            //Want to show Sketch by default when it is opened
            if (!_controller.CurrentStructureIsExisting)
            {
                _controller.ToggleExistingProposed();
            }

            if (previousSelections.Any())
                _controller.SetSelections(previousSelections);

            _controller.SetDisplayAllLevels(displayAllLevels);

            PriceList pl = (PriceList)(_projModel.WorkspaceController.IHost.GetIPriceList(false));
            if (pl != null)
            {
                pl.LoadPLItemsTagsCache();
            }

            ImportRoofData();

            if (_controller.IsValbenixItemsTabSelected)
            {
                SetupValbenixItemsScripter(_controller.IsValbenixItemsTabSelected);
            }

            _controller.ResetMeasurements();
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            _projModel = null;
        }

        private void OnSetTitle(string docName, string levelName)
        {
            string levelNameDisplay = _controller.SktDoc.Host.TranslateGroupNameToDisplay(levelName);
            string title = " " + docName + " - " + levelNameDisplay;
            if (SetTitle != null)
                SetTitle(title);
        }

        private void OnShowSurfaceSelection(UIInfo uiInfo, Base targetObject)
        {
            // Only wall surfaces that are not the reserved kind open the menu, and the current
            // edit op is reset first.
            if ((ShowSurfaceMenu != null) && (targetObject.IsA(TypeID.WallSurface)) && (!targetObject.IsA(TypeID.WALL_SURFACE_RESERVED)))
            {
                _controller.ResetEditOp();
                ShowSurfaceMenu(uiInfo, targetObject);
            }
        }

        private void InitializeViewPreferences()
        {
            _sharedPreferences = new SketchPreferenceModel(PreferenceManager.GetDefaultSharedPreferences(Context));
            Prefs = SysCore.GetUserPrefs(_controller.StateVars);
            Prefs.EditHandleSize = 25;
            Prefs.BaseFontSize = 14;
            Prefs.Labels = _sharedPreferences.ShowLabels;
            Prefs.ShowAllMeasurements = _sharedPreferences.ShowAllMeasurements;
            Prefs.RoofAnnotation = _sharedPreferences.ShowRoofAnnotation;
            Prefs.Footings = _sharedPreferences.ShowFootings;
            Prefs.Framing = _sharedPreferences.ShowFraming;
            Prefs.ViewDetail = _sharedPreferences.ViewDetailType;
            // The display flags are set from the stored user preferences each time the view is
            // initialized; the preference values override what the workspace held.
            _controller.GetView().SetDisplayFlag(2097152u, false);
            _controller.GetView().SetDisplayFlag(2048u, true);
            _controller.GetView().SetDisplayFlag(8192u, Prefs.Labels);
            _controller.GetView().SetDisplayFlag(16u, Prefs.ShowAllMeasurements);
            _controller.GetView().SetDisplayFlag(536870912u, Prefs.RoofAnnotation);
            _controller.GetView().SetDisplayFlag(8388608u, Prefs.Footings);
            _controller.GetView().SetDisplayFlag(16777216u, Prefs.Framing);
            _controller.GetView().SetDisplayFlag(128u, Prefs.ViewDetail == SketchInterface.ViewDetailOption.Outline);
            _controller.GetView().SetDisplayFlag(4096u, Prefs.ShowAnnotations);
        }

        private void SetCurrentWrappedSketchDocument(SketchBusiness.WrapDocument sketchDocument)
        {
            _controller.WrapDoc = sketchDocument;
            SketchBusiness.Selections previousSelections = new SketchBusiness.Selections();
            _controller.CopySelections(previousSelections);
            // If the document has no selection, the current level is selected so there is always a
            // selection target.
            if (!previousSelections.Any())
            {
                Level currentLevel = _controller.GetCurrentLevel();
                if (currentLevel != null)
                {
                    SketchBusiness.Selection selection = new SketchBusiness.Selection(currentLevel);
                    previousSelections.Add(selection);
                }
            }

            _controller.SetSelections(previousSelections);
        }

        public void OnSetupView()
        {
            _controller.UINotify += OnWorkspaceUIEvent;
            // If another estimate or child document became current while this view was away, the
            // workspace is switched to it before the title is read.
            if (_controller.CurrentSketchDocIndex != AndroidShared.ModelManager.CurrentProjectModel.WorkspaceModel.AppDoc.CurrDocIndex)
            {
                //Need sketch to reinit for new Estimate for ChildDocs
                ChangeWorkspaceDoc();
            }
            if (_controller.CurrentSketchLevelID != _controller.PrevSketchLevelID)
            {
                _controller.SetCurrentLevel((long)_controller.CurrentSketchLevelID);
            }

            OnSetTitle((_controller.WrapDoc.SktDoc).Name, _controller.GetCurrentLevel().Name);

            ImportRoofData();
        }

        public void OnTeardownView()
        {
            // This returns early when Initialize never ran, because _controller is only set there.
            if (_controller == null)
                return;

            _controller.UINotify -= OnWorkspaceUIEvent;
            // The current level is stored so that OnSetupView can restore it when the view is
            // shown again.
            _controller.PrevSketchLevelID = _controller.GetCurrentLevel().ID;
            if (TwoMeasurementPicker.IsShown)
                HideTwoMeasurementPopup();

            // The bitmap is released on teardown; OnDraw recreates it on the next draw because it
            // checks for null.
            if (_sketchBitmap != null)
            {
                _sketchBitmap.Recycle();
                _sketchBitmap.Dispose();
                _sketchBitmap = null;
            }
        }

        public void StartSelectionOver()
        {
            _controller.RefreshSelectPrim();
        }

        public void UpdatbrimeRelView(SketchBusiness.WrapDocument wrapDoc)
        {
            SetCurrentWrappedSketchDocument(wrapDoc);
            _controller.RefreshView();
            // This reads _metrics directly, so it needs Initialize or DispMetrics to have created
            // the metrics first.
            _controller.SetViewPPI((int)_metrics.Xdpi, (int)_metrics.Ydpi);
            SketchSys.Rect viewPort = new SketchSys.Rect(0, 0, DispMetrics.WidthPixels, DispMetrics.HeightPixels);
            _controller.SetViewPort(viewPort);
            _controller.ViewChanged(true);
            OnSetTitle((_controller.WrapDoc.SktDoc).Name, _controller.GetCurrentLevel().Name);

        }

        #region ISketchWorkspaceViewListener functions

        public void SizeChanged() { }

        public void InitUIInfoOffScreen()
        {
            // The position is parked far outside the window at (-5000, -5000), so the unprojected
            // world point lies off the visible sketch.
            _uiInfo.PosWin = new PointD(-5000, -5000);
            UnprojectPos(_uiInfo);
        }
        #endregion

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int width = MeasureWidthCalc(widthMeasureSpec);
            int height = MeasureHeightCalc(heightMeasureSpec);
            SetMeasuredDimension(width, height);
            SketchSys.Rect viewPort = new SketchSys.Rect(0, 0, width, height);
            if (_controller != null)
            {
                _controller.SetViewPort(viewPort);
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            RenderDroid droidEngine = _controller?.Engine as RenderDroid;
            if (_controller == null || droidEngine == null)
                return;
            if (canvas.Height <= 0 || canvas.Width <= 0)
                return;
            // The offscreen bitmap is reused while the canvas size is unchanged. On a resize the
            // old one is recycled and disposed first so its native memory is released before a new
            // ARGB_8888 bitmap is allocated.
            if (_sketchBitmap == null || _sketchBitmap.Width != canvas.Width || _sketchBitmap.Height != canvas.Height)
            {
                if (_sketchBitmap != null)
                {
                    _sketchBitmap.Recycle();
                    _sketchBitmap.Dispose();
                }
                _sketchBitmap = Bitmap.CreateBitmap(canvas.Width, canvas.Height, Bitmap.Config.Argb8888);
            }

            // The engine draws into the offscreen bitmap, which is then blitted to the view canvas
            // in one call.
            droidEngine.Canvas = new Canvas(_sketchBitmap);
            droidEngine.Bitmap = _sketchBitmap;

            DrawDocToBg();

            canvas.DrawBitmap(_sketchBitmap, 0, 0, null);
        }

        public override bool OnTouchEvent(MotionEvent motion)
        {
            // A release can come in as PointerUp, Up, Cancel, Pointer1Up or the raw action value
            // 262. Any of these with two pointers down, or while panning, sets a flag so the next
            // draw skips the select-op paint.
            bool touchUpWithTwoPointersActivated = motion.Action == MotionEventActions.PointerUp || motion.Action == MotionEventActions.Up || motion.Action == MotionEventActions.Cancel || motion.Action == MotionEventActions.Pointer1Up || (int)motion.Action == 262;
            if ((touchUpWithTwoPointersActivated && motion.PointerCount == 2) || (touchUpWithTwoPointersActivated && SketchTouch.PanMode))
                _touchUpWithTwoPointers = true;
            if (_touch != null && _touch.HandleMotionEvent(motion))
            {
                ClearAndInvalidate();
                return true;
            }

            return base.OnTouchEvent(motion);
        }

        public void ShowMeasurementPopup(double initialValue)
        {
            ShowTwoMeasurementPopup(initialValue, 0, false);
        }

        private void PickerShown()
        {
            _controller.WorkspacePickerSizeUpdated(Height, Width, _twoMeasurementPicker.Height, Width, 0);
            _controller.SendUINotification(UINotification.INVALIDATE);
        }

        private void PickerHidden()
        {
            _controller.SendUINotification(UINotification.INVALIDATE);
        }

        private void WallSurfaceMeasurementChange(double newValInSku)
        {
            _controller.CurrentEditOpUpdateMeasurement(newValInSku, LockOptions.None, true);
            _controller.SendUINotification(UINotification.INVALIDATE);
        }

        private void WallSurfacePickerDone()
        {
            _controller.CurrentEditOpConfirmMeasurement();
            HideTwoMeasurementPopup();
        }

        private void WallSurfacePickerCancel()
        {
            // Cancelling while a ceiling ridge line is the last selection also pops the undo entry
            // made for it, so the ridge does not stay half-created.
            Base lastObject = _controller.GetLastSelectedObject();
            if (lastObject != null && lastObject.IsA(TypeID.CEILING_RIDGE_LINE))
            {
                _controller.PopUndo();
            }

            _controller.CurrentEditOpCancelMeasurement();
            HideTwoMeasurementPopup();
        }

        private void WallSurfaceToggled()
        {
            _controller?.ToggleEditMsrSide();
            _controller?.SendUINotification(UINotification.INVALIDATE);
        }

        private void ShowMeasurementPopup(PointD srcPt, double initialValue, LockOptions lockOption)
        {
            ShowMeasurementPopup(initialValue);
        }

        private void HideTwoMeasurementPopup()
        {
            TwoMeasurementPicker.Hide();
        }

        private void UpdateTwoMeasurementPopup(double newValue0, double newValue1)
        {
            TwoMeasurementPicker.LiveUpdate(newValue0, newValue1);
            _controller.SendUINotification(UINotification.INVALIDATE);
        }

        private void UpdateTwoMeasurementPopupSingleMeasurement(double newValue0)
        {
            List<object> newValues = new List<object>(2) { newValue0 };
            TwoMeasurementPicker.LiveUpdate(newValue0, 0);
            _controller.SendUINotification(UINotification.INVALIDATE);
        }

        private void ShowTwoMeasurementPopup(double initialValue0, double initialValue1, bool hasTwoMeasurements)
        {
            TwoMeasurementPicker.Show();
            TwoMeasurementPicker.Update(initialValue0, initialValue1, hasTwoMeasurements);
            _controller.SendUINotification(UINotification.INVALIDATE);
        }

        #region SketchWorkspace Events
        /// <summary>
        /// Handles an events that come from the WorkspaceController to HostListener that
        /// need to be run on the UI thread.
        /// </summary>
        /// <param name="args">
        /// the arguments for the notification.  
        /// </param>
        protected void OnWorkspaceUIEvent(Object sender, SketchUILogic.WorkspaceUIEventArgs args)
        {
            //Get the reference to the Activity so that we can call RunOnUiThread
            var activity = Context as Android.App.Activity;
            if (activity != null)
            {
                // Controller notifications can arrive off the UI thread. They are marshalled to
                // it, and are dropped when Context is not an Activity.
                activity.RunOnUiThread(() => { HandleWorkspaceUIEvent(args); });
            }
        }

        private void HandleWorkspaceUIEvent(SketchUILogic.WorkspaceUIEventArgs args)
        {
            SketchUILogic.UINotification uiNotification = args.Notification;
            switch (uiNotification)
            {
                case (SketchUILogic.UINotification.FLAG_ONLY):
                    if (args.Flags == SketchUILogic.UIUpdateFlags.TOOLBARS)
                        _sketchEditView?.UpdateToolbars();
                    break;
                case (SketchUILogic.UINotification.INVALIDATE):
                    ClearAndInvalidate();
                    break;
                case (SketchUILogic.UINotification.VIEW_TYPE_CHANGE):
                    ViewChanged?.Invoke();
                    break;
                case (SketchUILogic.UINotification.FAKE_MOUSEMOVE):
                    _controller.CurrentEditOpMouseMove(_uiInfo);
                    break;
                case (SketchUILogic.UINotification.EDIT_MEASUREMENT):
                    List<object> measurementValues = (List<object>)args.Data;
                    // The popup shows element 1 of the data list; a list with one item or none
                    // shows nothing.
                    if (measurementValues.Count > 1)
                        ShowMeasurementPopup((Double)measurementValues[1]);
                    break;
                case (SketchUILogic.UINotification.SHOW_TEXT_ED):
                    ShowTextEditor();
                    break;
                case (SketchUILogic.UINotification.START_TIMER):
                    var values = (List<object>)args.Data;
                    _touch.StartTimer((int)values[0], (int)values[1]);
                    break;
                case (SketchUILogic.UINotification.STOP_TIMER):
                    // If the picker is still visible when the timer stops, the pending measurement
                    // is confirmed as if Done was pressed.
                    _touch.StopTimer((int)args.Data);
                    if (TwoMeasurementPicker.Visibility == ViewStates.Visible)
                    {
                        WallSurfacePickerDone();
                    }
                    break;
#if false // No version of UINotification holds a tool-cancelled notification, so the workspace never sends one.
                case (SketchUILogic.UINotification.ToolCanceledByWorkspace):
                    ToolCanceled?.Invoke();
                    break;
#endif
                case (SketchUILogic.UINotification.EDIT_TWO_SURFACE_MEASUREMENT):
                    List<object> valuesList = (List<object>)args.Data;
                    if (valuesList.Count == 2)
                    {
                        double val1 = (Double)valuesList[0];
                        double val2 = (Double)valuesList[1];
                        // Two equal values are shown as a single measurement; the second field
                        // appears only when they differ.
                        bool hasValue2 = !Core.Sys.SysMathExt.EQ(val1, val2);
                        ShowTwoMeasurementPopup(val1, val2, hasValue2);
                    }
                    else
                    {
                        ShowTwoMeasurementPopup((Double)valuesList[0], 0, false);
                    }
                    break;
                case (SketchUILogic.UINotification.CONFIRM_TWO_SURFACE_MEASUREMENT):
                    HideTwoMeasurementPopup();
                    break;
                case (SketchUILogic.UINotification.SEND_TWO_SURFACE_MEASUREMENT_VALUE):
                    List<object> valueList = (List<object>)args.Data;
                    if (valueList.Count == 2)
                    {
                        UpdateTwoMeasurementPopup((Double)valueList[0], (Double)valueList[1]);
                    }
                    else
                    {
                        UpdateTwoMeasurementPopupSingleMeasurement((Double)valueList[0]);
                    }
                    break;
                case (SketchUILogic.UINotification.NOTIFY_VALBENIX_ITEMS_ACTION_SELECTION_CHANGED):
                    try
                    {
                        _valbenixItemsScripter?.UpdateScripterSelectedObjs(_controller.GetSelectedObjs());
                    }
                    catch (Exception e)
                    {
                        Log.Error("SketchRenderView.HandleWorkspaceUIEvent", e.Message);
                    }
                    break;
            }
        }

        /// <summary>
        /// Initiates the text editing
        /// </summary>

        public void ShowTextEditor()
        {
            Base selectedBase = _controller.GetLastSelectedObject();
            if (selectedBase == null)
                return;
            if (!selectedBase.IsA(TypeID.Lbl))
                return;
            if ((selectedBase as Lbl).IsRoofAnnotation)
                return;
            Lbl selectedLabel = (Lbl)selectedBase;
            selectedLabel.IsMultiLine = true;
            // The font is enlarged by three times the edit view's line width minus 2. For example,
            // a line width of 4 and a 10 pt font give 10 + 6 = 16 pt.
            float textHeightMax = 3f * (_sketchEditView.LineWidth - 2);
            float calculatedMinSizeLabelFont = selectedLabel.FontPtSize + textHeightMax;
            selectedLabel.FontPtSize = (int)calculatedMinSizeLabelFont;
            // A null Text is replaced with an empty string so the dialog and the cancel check
            // below get a string.
            if (selectedLabel.Text == null)
                selectedLabel.Text = "";

            TextInputDialog dialog = TextInputDialog.Create(Shared.Res.RS.ANNOTATION, Shared.Res.RS.LBL_PHOTO_ANNOTATION_TEXT, selectedLabel.Text, Shared.Res.RS.OK, Shared.Res.RS.CANCEL, true);
            dialog.OnXactDialogButton += delegate (XactDialogFragment sender, int eventId)
            {
                switch (eventId)
                {
                    case XactDialogFragment.DialogEventPositiveButton:
                        string text = selectedLabel.LineLengthFilter(((TextInputDialog)sender).TextValue);
                        selectedLabel.Text = text;
                        _sketchEditView.SketchTouchUpEnd();
                        break;
                    case XactDialogFragment.DialogEventNegativeButton:
                        // Check if there is an existing name, as the user may clear a name by mistake when intending to cancel 
                        // No undo will be made if there is an existing name
                        if (selectedLabel.Text.IsNullOrEmpty())
                            _controller.Undo();
                        break;
                }
                // This runs for every button, including after OK has already called it.
                _sketchEditView.SketchTouchUpEnd();
            };

            dialog.Show(((Android.Support.V4.App.FragmentActivity)((AppCompatActivity)Context)).SupportFragmentManager, null);
        }
        #endregion
        #region Calculations
        private int InchesToPixels(double inches)
        {
            // The conversion uses DensityDpi. For example, 0.15 in at 320 dpi gives 48 px.
            return Convert.ToInt32(Math.Round(inches * Convert.ToDouble(DispMetrics.DensityDpi)));
        }
        private int MeasureHeightCalc(int spec)
        {
            var result = 0;
            var specMode = MeasureSpec.GetMode(spec);
            var specSize = MeasureSpec.GetSize(spec);
            // EXACTLY uses the parent size. Otherwise the full display height is used, capped by
            // the spec size under AT_MOST.
            if (specMode == MeasureSpecMode.Exactly)
                result = specSize;
            else
            {
                result = DispMetrics.HeightPixels;

                if (specMode == MeasureSpecMode.AtMost)
                    result = Math.Min(result, specSize);
            }
            return result;
        }
        private int MeasureWidthCalc(int spec)
        {
            var result = 0;
            var specMode = MeasureSpec.GetMode(spec);
            var specSize = MeasureSpec.GetSize(spec);
            if (specMode == MeasureSpecMode.Exactly)
                result = specSize;
            else
            {
                // This follows the same rule as the height: the display width, capped by the spec
                // size under AT_MOST.
                result = DispMetrics.WidthPixels;

                if (specMode == MeasureSpecMode.AtMost)
                    result = Math.Min(result, specSize);
            }

            return result;
        }
        #endregion

        #region Draw Sketch code
        private void DrawDocToBg()
        {
            if (_controller == null)
                return;
            _controller.ConfigureEngine(_controller.Engine);
            _controller.Engine.Start();

            //Clear background
            DrawProps drawProps = DrawProps.GetDrawProp(DrawingProps.BACKGROUND);
            _controller.Engine.Clear(drawProps.FillColor);

            // In SELECT, the edit op is painted only during a single-pointer touch that did not
            // end a two-pointer gesture. Any other op always paints.
            if (_controller.CurrentOpType == SketchBusiness.SKT_OP_ID.OP_SELECT && _touch.PointersDown == 1 && !_touchUpWithTwoPointers)
            {
                _controller.CurrentEditOpPaint(_uiInfo);
            }
            else if (_controller.CurrentOpType != SketchBusiness.SKT_OP_ID.OP_SELECT)
            {
                _controller.CurrentEditOpPaint(_uiInfo);
            }

            // The two-pointer flag is cleared after every draw, so it suppresses the select paint
            // for exactly one frame.
            _touchUpWithTwoPointers = false;

            //Draw grid
            if (_controller.GetView() != null && _controller.GetView().IsExtDisplayFlagOn(256u))
                _controller.Engine.Grid(SysCore.STDCOLOR_BLACK, _controller.DocPrefs.GridSize);

            _controller.DrawDoc(_controller.Engine);

            if (_highlightID != 0 && _controller.ViewIsPlan)
                HighlightObject(_highlightID, _controller.Engine);

            _controller.Engine.Finish();
        }

        private void HighlightObject(long id, RenderEngine engine)
        {
            Polygon poly = _controller.GetBoundingPolyForObj(id, engine);
            if (poly == null)
            {
                _highlightID = 0;
                return;
            }

            else
            {
                // The bounding polygon is grown by 254 in world units. An id with no polygon
                // clears the highlight so later draws stop trying.
                poly.InflateUniformXY(254);
                engine.SetLineWidth(2);
                engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
                engine.SetPenColor(SysCore.STDCOLOR_RED);
            }
        }

        private void UnprojectPos(UIInfo info)
        {
            // copy references to shorten the lines below
            RenderEngine engine = _controller.Engine;

            info.PosWorldNoSnap = engine.UnProject(info.PosWin);

            // Snap size 0 means no snapping. PosWorldNoSnap always keeps the raw position next to
            // the snapped PosWorld.
            double snapSize = 0;
            var pref = _controller.DocPrefs;
            if (pref.SnapGrid)
                snapSize = pref.SnapGridSize;
            info.PosWorld = engine.UnProject(info.PosWin, snapSize);
        }

        private void DoKeyDown(UIInfo info, MESSAGE_ID id)
        {
            _controller.CurrentEditOpKeyDown(info, id);
        }

        private void DoKeyUp(UIInfo info, MESSAGE_ID id)
        {
            _controller.CurrentEditOpKeyUp(info, id);
        }

        private void EventTimer(UIInfo info)
        {
            _controller.CurrentEditOpTimer(info);
        }
        #endregion

        public void ClearAndInvalidate()
        {
            ((Android.App.Activity)Context).RunOnUiThread(() => { Invalidate(); OnSetTitle((_controller.WrapDoc.SktDoc).Name, _controller.GetCurrentLevel().Name); });
            // Saving piggybacks on redraws and is throttled to at most once every 5 seconds. It is
            // skipped once the view is detached, because OnDetachedFromWindow nulls _projModel.
            if(DateTime.Now.Subtract(_lastSave).TotalSeconds > 5 && _projModel != null)
            {
                AndroidShared.ModelManager.CurrentProjectModel.EDPL.ED.SketchHost.SaveEstimate();
                _lastSave = DateTime.Now;
            }
        }

        private bool SendSketchMessage(MESSAGE_ID message, List<object> data)
        {
            bool result = true;
            switch (message)
            {
#if false // SM_* message ids of another sketch engine version: no version of MESSAGE_ID holds them, so nothing sends them.
                // A non-zero first data value only resets the current edit op; zero is forwarded
                // to the controller. The data list must hold at least one item.
                case MESSAGE_ID.SM_TOOLCHG:
                    if ((int)data[0] != 0)
                        _controller.ResetEditOp();
                    else
                        result = _controller.SendSketchMessage(message, data);
                    break;
                // Messages listed here return false without reaching the controller, so this view
                // does not handle them.
                case MESSAGE_ID.SM_CLEAR:
                    result = false;
                    break;
#endif
                case MESSAGE_ID.SKE_REDO:
                    result = false;
                    break;
#if false // SM_* message ids of another sketch engine version: no version of MESSAGE_ID holds them, so nothing sends them.
                case MESSAGE_ID.SM_READOLD:
                    result = false;
                    break;
                case MESSAGE_ID.SM_WALLMEASUREMENT:
                    result = false;
                    break;
                case MESSAGE_ID.SM_CEILMEASUREMENT:
                    result = false;
                    break;
                case MESSAGE_ID.SM_FLOORAREAMSR:
                    result = false;
                    break;
                case MESSAGE_ID.SM_ISOMETRICPOINT:
                    result = false;
                    break;
                case MESSAGE_ID.SM_DISPLAY_VALUES:
                    result = false;
                    break;
                case MESSAGE_ID.SM_HEIGHTMEASUREMENT:
                    result = false;
                    break;
                case MESSAGE_ID.SM_RECTEDIT:
                    result = false;
                    break;
                case MESSAGE_ID.SM_CIRCLER:
                    result = false;
                    break;
                case MESSAGE_ID.SM_TOJPG:
                    result = false;
                    break;
                case MESSAGE_ID.SM_LMSRWALL:
                    result = false;
                    break;
                case MESSAGE_ID.SM_CMSRCLG:
                    result = false;
                    break;
                case MESSAGE_ID.SM_LABELEDIT:
                    result = false;
                    break;
                case MESSAGE_ID.SM_POPUPSYMBOL:
                    result = false;
                    break;
                case MESSAGE_ID.SM_POPUPSYMBOLLABEL:
                    result = false;
                    break;
                case MESSAGE_ID.SM_SYMBOLTEXTEDIT:
                    result = false;
                    break;
                case MESSAGE_ID.SM_CREATELPOLY:
                    result = false;
                    break;
                case MESSAGE_ID.SM_SYMBOLROTATE:
                    result = false;
                    break;
                case MESSAGE_ID.SM_SYMBOLSNAP:
                    result = false;
                    break;
                case MESSAGE_ID.SM_MACROREPLACE:
                    result = false;
                    break;
                case MESSAGE_ID.SM_MACROUNDOCURR:
                    result = false;
                    break;
                case MESSAGE_ID.SM_CREATE_P_TEXT_MSR:
                    result = false;
                    break;
                case MESSAGE_ID.SM_CREATE_P_STAIR_MSR:
                    result = false;
                    break;
                case MESSAGE_ID.SM_CREATE_P_DBL_WALL_MSR:
                    result = false;
                    break;
                case MESSAGE_ID.SM_SKETCHOPTIONS:
                    result = false;
                    break;
                case MESSAGE_ID.SM_DEDUCTOBJECTSTOGGLE:
                    result = false;
                    break;
                case MESSAGE_ID.SM_CREATE_P_HID_VALLEY_MSR:
                    result = false;
                    break;
                case MESSAGE_ID.SM_SYMBOLVISIBILITYREQUEST:
                    result = false;
                    break;
                case MESSAGE_ID.SM_UNDOLASTORDER:
                    result = false;
                    break;
                case MESSAGE_ID.SM_ROTATEVIEW:
                    result = false;
                    break;
                case MESSAGE_ID.SM_DRAWINGSETTINGS:
                    result = false;
                    break;
                case MESSAGE_ID.SM_FLIPVIEW:
                    result = false;
                    break;
                case MESSAGE_ID.SM_DRAWINGSETTINGSGROUP:
                    result = false;
                    break;
                case MESSAGE_ID.SM_CONVERT_TO_CLIP:
                    result = false;
                    break;
                case MESSAGE_ID.SM_SCALEEDITOPEN:
                    result = false;
                    break;
                case MESSAGE_ID.SM_ZOOMCHNAGE:
                    result = false;
                    break;
                case MESSAGE_ID.SM_BACKUPSKETCH:
                    result = false;
                    break;
                case MESSAGE_ID.SM_DUMMYWALLMEASUREMENT:
                    result = false;
                    break;
                case MESSAGE_ID.SM_AUTOENUM_SELECTED_CHANGED:
                    result = false;
                    break;
                case MESSAGE_ID.SM_SYMBOLPROMPT:
                    result = false;
                    break;
                case MESSAGE_ID.SM_OPENINGS_RECT:
                    result = false;
                    break;
                case MESSAGE_ID.SM_STAIR_ACTION:
                    result = false;
                    break;
                case MESSAGE_ID.SM_ATTRENUM_FORBARRID:
                    result = false;
                    break;
                case MESSAGE_ID.SM_USOPENINGSWITHSTAIRL:
                    result = false;
                    break;
                case MESSAGE_ID.SM_ROOF2DMEASUREMENT:
                    result = false;
                    break;
                // This case saves the macro for the current group and returns true without
                // forwarding the message.
                case MESSAGE_ID.SM_AUTOCALC_PITCH:
                    _controller.IHost.SaveMacro(_controller.IHost.CurrentGrpID);
                    break;
                case MESSAGE_ID.SM_REVERSE_DIRECTION:
                    result = false;
                    break;
                case MESSAGE_ID.SM_GRAPHIC_PLAN_SCALE:
                case MESSAGE_ID.SM_GRAPHIC_ROTATION:
                    result = false;
                    break;
                case MESSAGE_ID.SM_PASTE_CLIP:
                    _controller.SendSketchMessage(message, data);
                    break;
                case MESSAGE_ID.SM_SELECT_CLIP_OBJECTS:
                    _controller.SendSketchMessage(message, data);
                    break;
                case MESSAGE_ID.SM_TEXTEDIT_OPEN:
                    break;
#endif
                default:
#if false // SM_MERGE_OBJECTS: see above; no version of MESSAGE_ID holds it.
                    // A merge gets two extra arguments: 0, then the rotate direction,
                    // counterclockwise while shift is active. A null list is replaced first so the
                    // adds cannot fail.
                    if (message == MESSAGE_ID.SM_MERGE_OBJECTS)
                    {
                        if (data == null)
                            data = new List<object>();
                        data.Add(0);
                        data.Add(_touch.ShiftActivated ? RotateDir.CCW : RotateDir.CW);
                    }
#endif
                    result = _controller.SendSketchMessage(message, data);
                    break;
            }

            return result;
        }

        public void RefreshCtrl(bool refreshOnlyCurrent, bool fromUndo, bool prevLossesAdded)
        {
            var activity = Context as Android.App.Activity;
            if (activity != null)
            {
                activity.RunOnUiThread(() => { UpdatbrimeRelView(AndroidShared.ModelManager.CurrentProjectModel.WorkspaceModel.GetWrapDoc(_controller.CurrentSketchDocIndex)); });
            }
        }

        public void ClientModifiedSketch()
        {
            _controller.ReSelect();
            _controller.ResetEditHandles();
            _controller.RefreshSelectPrim();
            _controller.ResetEditOp();
            ClearAndInvalidate();
        }

        public bool SendMessage(MESSAGE_ID msg, List<object> data)
        {
            return SendSketchMessage(msg, data);
        }

        public void ChangeWorkspaceDoc()
        {
            SketchFragment sketchFragment =  ((Android.Support.V4.App.FragmentActivity)((AppCompatActivity)Context)).SupportFragmentManager.FindFragmentByTag("SketchFragment") as SketchFragment;
            if (sketchFragment != null)
            {
                sketchFragment.ClearActiveTool();
            }

            SetTo2d?.Invoke();
            UpdatbrimeRelView(_projModel.WorkspaceModel.GetWrapDoc(_controller.CurrentSketchDocIndex));
            // View flags are reinitialized after the document switch so they match the newly shown
            // document.
#if false // 281's WorkspaceModel.InitializeViewFlags (under #if false there) sets another engine's view flags; the built Sketch.Busi holds none of them.
            _projModel.WorkspaceModel.InitializeViewFlags(_controller.CurrentSketchDocIndex);
#endif
            if (sketchFragment != null)
            {
                sketchFragment.UpdatbrimeRelTools();
            }
        }

        private void CreateNewSketchDoc(string name)
        {
            AddEditSketchModel newSketchModel = new AddEditSketchModel(_projModel.WorkspaceModel, _controller)
            {
                Name = name
            };
            newSketchModel.GenerateGroupingCodeIfNeeded();
            newSketchModel.CreateNewSketchDoc();
        }

        private void ImportRoofData()
        {
            ISketchXMLDocument xmlDocument;
            string providerName;
            MeasurementStatus status;
            // Each measurement is imported at most once. The imported marker and the audit entry
            // are written only after a successful load, and a null XML document leaves the
            // measurement to be retried on the next setup.
            foreach (RoofNameAndId est in _projModel.WorkspaceController.IHost.GetMeasurementNames(true))
            {
                // If the measurement has been imported before, don't try to import it again.
                if (!_projModel.WorkspaceController.IHost.HasSketchImportedMeasurementDoc(est.ID, est.Type))
                {
                    _projModel.EstimateData.SketchHost.GetMeasurement(est.ID, out xmlDocument, out providerName, est.Type, out status);

                    if (xmlDocument != null)
                    {
                        // An empty provider name falls back to the ROOF resource string, so the
                        // new sketch document always gets a name.
                        providerName = string.IsNullOrEmpty(providerName) ? Shared.Res.RS.ROOF : providerName; //Make sure we have a correct roof name. Since most programs do not export names.

                        if (LoadImportedRoofXML(xmlDocument, providerName))
                        {
                            _projModel.WorkspaceController.IHost.SaveHasSketchImportedMeasurementDoc(est.ID, est.Type);
                            _projModel.WorkspaceController.IHost.AddAuditTrailItem(SketchAuditType.ThirdPartyRoof, providerName); //add entry to log here...
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A new sketch document is created before ImportXML so the roof lands in its own document.
        /// ImportXML failing is only logged, and the method always returns true.
        /// </summary>
        private bool LoadImportedRoofXML(ISketchXMLDocument doc, string providerName)
        {
            CreateNewSketchDoc(providerName);

            List<string> errors;
            List<object> objectsToSelect;
            if (!_projModel.WorkspaceController.ImportXML(doc, providerName, 0, true, out errors, false, out objectsToSelect))
            {
                Console.WriteLine("bad variables generated from 3rd party roof");
            }
            SetupValbenixItemsScripter(_controller.IsValbenixItemsTabSelected);
            return true;
        }


        /// <summary>
        /// The scripter is created once and reused. A failure while constructing it is logged and
        /// leaves the field null, and callers use ?. on it.
        /// </summary>
        private void SetupValbenixItemsScripter(bool isValbenixTab)
        {
            try
            {
                if (_valbenixItemsScripter == null)
                {
                    _valbenixItemsScripter = new ValbenixItemsScripter(_projModel.WorkspaceModel.AppDoc.ToString());
                    _valbenixItemsScripter.ChangeEvent += ValbenixItemsScripterChangeEvent;
                }
            }
            catch (Exception ex)
            {
                Log.Error("SketchRenderView.SetupValbenixItemsScripter", ex.Message);
            }
        }

        private void ValbenixItemsScripterChangeEvent(ValbenixItemsScripterMessage message, List<object> data)
        {
        }
    }
}
