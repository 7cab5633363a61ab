/*
 * Hosts the sketch editing screen: it finds its child widgets after inflation, switches between
 * 2D, 3D, carpet, symbol and annotation perspectives by sending mode messages to the shared
 * WorkspaceController, and shows one matching tool flyout. It also keeps the done button,
 * list-view toggle and contextual selection tools in step with the current selection. Initialize
 * must run before the first global layout pass and before any perspective or engine call, because
 * those paths use the controller it fetches from ModelManager. Selection changes fan out through a
 * listener list that always holds this view itself, so each broadcast lands back in
 * UpdateToolbars. Controller UI notifications are moved onto the UI thread to refresh undo state,
 * and OnSetupView and OnTeardownView add and remove that handler as a pair.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Logic;
using Shared.Res;
using Shared.Util;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.SketchCam.Shared;
using EldeRex.AndroidShared;
using EldeRex.Sketch.Sketching.Controls;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Controls.Flyout;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Permissions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Sketch.Interfaces;
using EldeRex.Sketch.SelectionMenus.Preferences;
using EldeRex.Sketch.SketchCam;
using EldeRex.Sketch.SketchTools;
using Ixrerio.Data.ProjDoc;
using Activity = Android.App.Activity;
using Color = Android.Graphics.Color;
using View = Android.Views.View;
using RS = Shared.Res.RS;

namespace EldeRex.Sketch
{
    /// <summary>
    /// The listener interfaces let the flyouts, buttons, seek bar and render view call back into
    /// this one view; OnFinishInflate and Init register it with them.
    /// </summary>
    public class SketchEditView : LinearLayout, ISketchTouch, ISetupableView, IBundleStorage, IDoneSelectionStateListener, IOnSketchSelectionChangedListener, View.IOnClickListener, IRestorable, FlyoutMenu.IOnFlyoutVisibilityListener, SeekBar.IOnSeekBarChangeListener
    {
        private const string ViewId = ".SketchEditView";
        public const string SetAnnotationColor = ".SketchEditView.SetAnnotationColor";
        public const string ActiveColor = ".SketchEditView.ActiveColor";

        /// <summary>
        /// Both suffixes are appended to the key the caller passes to Store and Retrieve, so the
        /// entries sit under whatever prefix the caller chooses.
        /// </summary>
        private const string CurrentlyProcessingMessageKey = ".CurrentlyProcessingMessage";
        private const string CurrentlyProcessingSubTypeKey = ".CurrentlyProcessingSubType";

        /// <summary>
        /// Compared in OnRequestResult against the RequestCode extra of a returned intent.
        /// </summary>
        public const int ItemsRequestCode = 1492;
        public const int PermissionRequestCode = 108;
        public const int SketchCamVideoRequestCode = 10;

        /// <summary>
        /// Static and shared by all instances; RequestPermission dereferences it, so it must be
        /// assigned before that call.
        /// </summary>
        public static IPermissionGranter PermissionGranter { get; set; }

        /// <summary>
        /// Makes sure OnFinishInflate subscribes OnGlobalLayout at most once.
        /// </summary>
        private bool _addedGlobalLayout;
        /// <summary>
        /// Makes OnGlobalLayout do its work only on the first layout pass, even if another event
        /// arrives before the unsubscribe takes effect.
        /// </summary>
        private bool _removedGlobalLayout;
        /// <summary>
        /// -1 means no subtype: Store skips writing it, and Retrieve falls back to it when the key
        /// is missing.
        /// </summary>
        private int _currentlyProcessingSubType = -1;
        private string _currentlyProcessingMessageId;
        private DisplayMetrics _metrics;
        private bool _showListViewToggle = true;
        /// <summary>
        /// The engine SetEngine hands to the controller while the view is 3D; one instance is
        /// created per view and reused on every switch.
        /// </summary>
        private readonly RenderOpengl _rend3D = new RenderOpengl();

        private WorkspaceController _controller;

        /// <summary>
        /// Kept free of duplicates by AddOnSelectionChangedListener; Init puts this view in it from
        /// every constructor.
        /// </summary>
        private readonly List<IOnSketchSelectionChangedListener> _selectionChangedListeners = new List<IOnSketchSelectionChangedListener>();

        #region Widgets

        /// <summary>
        /// Backing field of ActiveFlyout; it stays null until that property is first read or set.
        /// </summary>
        private SketchFlyout _activeFlyout;
        private SketchFlyout _sketch2DTools;
        private SketchFlyout _sketch3DTools;
        private SketchFlyout _homeSymbolsTools;
        private SketchFlyout _roadSymbolsTools;
        private CarpetFlyout _sketchCarpetTools;
        private AnnotationFlyout _annotationTools;

        private Sketch3D _sketch3D;

        private ViewSwitcher _viewSwitcher;

        /// <summary>
        /// Receives done-selection changes from SetDoneSelectionState; the ActiveFlyout setter
        /// points it at the newly active flyout.
        /// </summary>
        private IDoneSelectionStateListener _controlStateListener;
        private IOnUndoEnabledListener _undoEnabledListener;
        private IListViewClickListener _listViewToggleClickListener;

        private FloatingActionButton _doneButton;
        private FloatingActionButton _viewOtherSideButton;
        private TextView _title;
        private TextView _listViewToggle;
        private ImageView _titleImage;

        private ContextualSketchTools _contextualSketchTools;

        private SeekBar _lineWidthSeekBar;
        private ImageView _lineWidthIndicator;

        #endregion
        #region Properties

        public ShowSketchSurfaceSelectionDelegate ShowSurfaceSelection { get; set; }

        public System.Action ShowGenerateRooms
        {
            // Forwards to the contextual tools, so reading or writing it before OnFinishInflate
            // has found them throws a NullReferenceException.
            get => _contextualSketchTools.ShowGenerateRooms;
            set => _contextualSketchTools.ShowGenerateRooms = value;
        }

        public ISketchWorkspaceViewListener SketchWorkspace => SketchRenderView;

        public SketchRenderView SketchRenderView { get; private set; }

        /// <summary>
        /// Always returns a flyout: if nothing was assigned yet, it falls back to the 2D flyout.
        /// </summary>
        private SketchFlyout ActiveFlyout
        {
            get
            {
                //if _activeFlyout is not assigned before it's use 
                //your screen will appear blank and you will get a null reference exception while
                //trying to do certain operations since it's possible for _activeFlyout to be assigned 
                //to _sketch2DTools
                if (_activeFlyout == null)
                {
                    // The fallback writes the field directly, so unlike the setter it does not
                    // make the 2D flyout the control state listener.
                    _activeFlyout = _sketch2DTools;
                }

                return _activeFlyout;
            }
            set
            {
                _activeFlyout = value;
                SetControlStateListener(_activeFlyout);
            }
        }

        /// <summary>
        /// Raw seek bar progress, not a pixel width; ResizeLineWidthIndicator derives the pixel
        /// size from it.
        /// </summary>
        public int LineWidth => _lineWidthSeekBar.Progress;

        public bool IsSelectionMode
        {
            get
            {
                // With no controller, each lifted comparison against null is false, so the
                // property reads false before Initialize.
                return _controller?.CurrentOpType == SKT_OP_ID.DELETE ||
                    _controller?.CurrentOpType == SKT_OP_ID.IREDGE ||
                    _controller?.CurrentOpType == SKT_OP_ID.REDGE ||
                    _controller?.CurrentOpType == SKT_OP_ID.OP_PLACE_OPENING ||
                    _controller?.CurrentOpType == SKT_OP_ID.SKT_OP_WALL_ARC;
            }
        }

        public bool ShowListViewToggle
        {
            get => _showListViewToggle;
            set
            {
                // The stored flag only takes effect when neither the done button nor the
                // view-other-side button is showing.
                _showListViewToggle = value;
                ShowListViewToggleIfNeeded();
            }
        }
        #endregion

        /// <summary>
        /// Every constructor runs Init, so the view listens to its own selection broadcasts whether
        /// it is built in code, from XML or from a JNI handle.
        /// </summary>
        public SketchEditView(Context context) : base(context)
        {
            Init();
        }

        public SketchEditView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        protected SketchEditView(IntPtr doNotUse, JniHandleOwnership transfer) : base(doNotUse, transfer)
        {
            Init();
        }

        /// <summary>
        /// Runs once the child views are inflated. It looks up and wires every widget the rest of
        /// the class uses, so no other member may touch them before this point.
        /// </summary>
        protected override void OnFinishInflate()
        {
            _title = FindViewById<TextView>(Resource.Id.txt_title);
            _titleImage = FindViewById<ImageView>(Resource.Id.iv_title);
            _titleImage.SetColorFilter(new Color(ContextCompat.GetColor(Context, Resource.Color.xam_dark_blue)));
            SketchRenderView = FindViewById<SketchRenderView>(Resource.Id.SketchWorkSpaceRenderView);

            // The render view's events map onto this view: a view change re-picks the engine, a
            // cancelled tool acts like a done click, and SetTo2d runs the full 2D setup.
            SketchRenderView.ViewChanged += ViewChanged;
            SketchRenderView.ToolCanceled += OnClickDoneButton;
            SketchRenderView.SetTo2d += Setup2dPerspective;

            // The 2D, 3D, symbol and annotation flyouts report done state and visibility here; the
            // carpet flyout found later gets neither listener.
            _sketch2DTools = FindViewById<SketchFlyout>(Resource.Id.sketch_2d_tools);
            _sketch2DTools.SetDoneStateListener(this);
            _sketch2DTools.SetToolsVisibilityListener(this);

            _sketch3DTools = FindViewById<SketchFlyout>(Resource.Id.sketch_3d_tools);
            _sketch3DTools.SetDoneStateListener(this);
            _sketch3DTools.SetToolsVisibilityListener(this);

            _homeSymbolsTools = FindViewById<SketchFlyout>(Resource.Id.sketch_symbols_home);
            _homeSymbolsTools.SetDoneStateListener(this);
            _homeSymbolsTools.SetToolsVisibilityListener(this);

            _roadSymbolsTools = FindViewById<SketchFlyout>(Resource.Id.sketch_symbols_road);
            _roadSymbolsTools.SetDoneStateListener(this);
            _roadSymbolsTools.SetToolsVisibilityListener(this);

            _doneButton = FindViewById<FloatingActionButton>(Resource.Id.btn_done);
            _doneButton.SetOnClickListener(this);
            // The done button starts hidden and is shown only through OnDoneSelectionStateChange.
            _doneButton.Visibility = ViewStates.Gone;

            // The view-other-side button is looked up only under this flag, and every later use
            // checks the same flag first, so with the flag off the field stays null and is never
            // read.
            if (CoolNewFeatures.IsOn(CoolNewFeature.cf_AVPolylines_O_SK))
            {
                _viewOtherSideButton = FindViewById<FloatingActionButton>(Resource.Id.btn_view_other_side);
                _viewOtherSideButton.SetOnClickListener(this);
                _viewOtherSideButton.Visibility = ViewStates.Gone;
            }

            _listViewToggle = FindViewById<TextView>(Resource.Id.txt_list_view_toggle);
            _listViewToggle.Text = RS.LIST_VIEW;
            _listViewToggle.SetOnClickListener(this);

            _annotationTools = FindViewById<AnnotationFlyout>(Resource.Id.sketch_annotation_tools);
            _annotationTools.SetDoneStateListener(this);
            _annotationTools.SetToolsVisibilityListener(this);

            _lineWidthSeekBar = FindViewById<SeekBar>(Resource.Id.sb_line_width);
            _lineWidthSeekBar.SetOnSeekBarChangeListener(this);
            // Setting Progress in code reaches OnProgressChanged with fromUser false and is
            // ignored there; SetToAnnotations therefore sizes the indicator itself.
            _lineWidthSeekBar.Progress = 2;

            _lineWidthIndicator = FindViewById<ImageView>(Resource.Id.iv_line_width);
            SetLineWidthIndicatorColor(Resource.Color.xam_dark_text);

            _viewSwitcher = FindViewById<ViewSwitcher>(Resource.Id.sketch_view_switcher);

            SketchTwoMeasureUnitPicker twoMeasureUnitPicker = FindViewById<SketchTwoMeasureUnitPicker>(Resource.Id.two_measurement_picker);
            // Picks metric or imperial units from the current project document, so a project with
            // its estimate document must be loaded when the view inflates.
            twoMeasureUnitPicker.SetType(((ProjectDoc)ModelManager.CurrentProjectModel.EstimateData.EstimateDoc).Info.IsMetric);
            SketchRenderView.TwoMeasurementPicker = twoMeasureUnitPicker;
            // Invisible rather than Gone keeps the picker in the layout pass, so it gets a
            // measured height that OnGlobalLayout reads before hiding it.
            SketchRenderView.TwoMeasurementPicker.Visibility = ViewStates.Invisible;

            _contextualSketchTools = FindViewById<ContextualSketchTools>(Resource.Id.contextual_sketch_tools);
            _contextualSketchTools.SelectionsChanged = NotifySketchSelectionChange;
            // SetEngine may later swap this for the view-other-side button.
            _contextualSketchTools.DoneButton = _doneButton;
            _contextualSketchTools.ShowMeasurementPicker = ShowTwoMeasurmentPicker;
            _contextualSketchTools.ShowGenerateRooms = ShowGenerateRooms;
            _contextualSketchTools.UpdateForElevationView = UpdateForElevationView;

            _sketchCarpetTools = FindViewById<CarpetFlyout>(Resource.Id.sketch_carpet_tools);

            // Metrics cover the whole default display and require the Context to be an Activity;
            // Initialize and SetEngine use them for PPI and viewport.
            _metrics = new DisplayMetrics();
            ((Activity)Context).WindowManager.DefaultDisplay.GetMetrics(_metrics);

            if (!_addedGlobalLayout)
            {
                ViewTreeObserver.GlobalLayout += OnGlobalLayout;
                _addedGlobalLayout = true;
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // Runs after the base measure so the title and image are placed using the sizes from
            // this pass.
            CenterTitleVertically();
        }

        /// <summary>
        /// On the first layout pass only, reports the render view size and the picker's measured
        /// height to the controller, then unsubscribes and hides the picker; 0 and 80 are passed
        /// unchanged.
        /// </summary>
        public void OnGlobalLayout(object sender, EventArgs e)
        {
            if (!_removedGlobalLayout)
            {
                _removedGlobalLayout = true;
                // Needs _controller, which only Initialize sets, to be non-null by the time the
                // first global layout fires.
                _controller.WorkspacePickerSizeUpdated(SketchRenderView.Height,
                    SketchRenderView.Width,
                    SketchRenderView.TwoMeasurementPicker.Height, 0, 80);
                ViewTreeObserver.GlobalLayout -= OnGlobalLayout;
                SketchRenderView.TwoMeasurementPicker.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Fetches the controller from the current project, then, if the render view was found,
        /// hooks its surface menu, initializes it with the display metrics and this view, and picks
        /// the engine to match the controller's current 2D or 3D state.
        /// </summary>
        public void Initialize()
        {
            _controller = ModelManager.CurrentProjectModel.WorkspaceController;

            if (SketchRenderView != null)
            {
                SketchRenderView.ShowSurfaceMenu = OnShowSurfaceMenu;
                SketchRenderView.Initialize(_metrics, this);

                SetEngine(_controller.ViewIs3D);

                // Casting truncates the dpi values, for example 420.9 becomes 420. The viewport
                // spans the full display in pixels, not this view's size.
                _controller.SetViewPPI((int)_metrics.Xdpi, (int)_metrics.Ydpi);

                var rect = new Rect(0, 0, _metrics.WidthPixels, _metrics.HeightPixels);
                _controller.SetViewPort(rect);
            }
        }

        public void ClearUndo()
        {
            // The undo listener is told false even when there is no controller yet.
            _controller?.ClearUndo();
            _undoEnabledListener?.OnUndoEnabled(false);
        }

        public void SetControlStateListener(IDoneSelectionStateListener listener)
        {
            _controlStateListener = listener;
        }

        public void SetListViewClickListener(IListViewClickListener listViewClickListener)
        {
            _listViewToggleClickListener = listViewClickListener;
        }

        #region Perspective Tools
        public void ShowCarpetView()
        {
            if (!_controller.IsModeOn(MESSAGE_ID.SKE_SHOW_FLOORING))
            {
                // UpdateFlooring runs ahead of the mode message, and neither runs when flooring
                // mode is already on.
                _controller.UpdateFlooring();
                _controller.SendSketchMessage(MESSAGE_ID.SKE_SHOW_FLOORING);
            }

            // Flooring mode is turned on first. The flooring display flag is then cleared when the
            // document holds no flooring material group (CheckFlooring), and only in that case.
            if (!_controller.CheckFlooring())
            {
                _controller.GetView().SetDisplayFlag(DisplayFlags.DF_FLOORING_VIEW, false);
            }
        }

        /// <summary>
        /// Acts only while flooring mode is on. It hides the carpet flyout and clears the flooring
        /// display flag, but sends no mode message.
        /// </summary>
        public void LeaveCarpetView()
        {
            if (_controller.IsModeOn(MESSAGE_ID.SKE_SHOW_FLOORING))
            {
                _sketchCarpetTools.Visibility = ViewStates.Gone;
                ModelManager.CurrentProjectModel.WorkspaceController.GetView()
                    .SetDisplayFlag(DisplayFlags.DF_FLOORING_VIEW, false);
                SketchRenderView.Invalidate();
            }
        }

        public void LeaveAnnotationsView()
        {
            // SKE_SHOW_ANNOTATIONS is sent only while that mode is on. Prefs.ShowAnnotations is
            // then set to the negation of the mode as read back after the message.
            if (_controller.IsModeOn(MESSAGE_ID.SKE_SHOW_ANNOTATIONS))
            {
                _lineWidthIndicator.Visibility = ViewStates.Gone;
                _lineWidthSeekBar.Visibility = ViewStates.Gone;
                _controller.SendSketchMessage(MESSAGE_ID.SKE_SHOW_ANNOTATIONS);
                SketchRenderView.Prefs.ShowAnnotations = !_controller.IsModeOn(MESSAGE_ID.SKE_SHOW_ANNOTATIONS);
            }
        }

        #endregion

        #region Perspective Setters

        /// <summary>
        /// Unknown perspective values skip the setup step but still reset the done state and, by
        /// default, the undo history.
        /// </summary>
        public void SetPerspective(Perspective perspective, bool clearUndo = true)
        {
            switch (perspective)
            {
                case Perspective.PerspectiveCarpet:
                    SetupCarpetPerspective();
                    break;
                case Perspective.Perspective2d:
                    Setup2dPerspective();
                    break;
                case Perspective.Perspective3d:
                    Setup3dPerspective();
                    break;
                case Perspective.PerspectiveHomeSymbols:
                    SetupHomeSymbolsPerspective();
                    break;
                case Perspective.PerspectiveRoadSymbols:
                    SetupRoadSymbolsPerspective();
                    break;
                case Perspective.PerspectiveAnnotations:
                    SetupAnnotationsPerspective();
                    break;
                default:
                    break;
            }

            // Passing false tells the control state listener and also broadcasts the current
            // selection, which reaches UpdateToolbars through this view's own listener entry.
            SetDoneSelectionState(false);

            if (clearUndo)
            {
                ClearUndo();
            }
        }

        public void SetTo2D()
        {
            if (_controller.ViewIs3D)
            {
                // SKE_PLAN_VIEW is sent only while the view is in 3D. Sending it again from 2D
                // would toggle the view state once more.
                _controller.SendSketchMessage(MESSAGE_ID.SKE_PLAN_VIEW);
                _contextualSketchTools.Hide();
            }

            _titleImage.SetImageResource(Resource.Drawable.ic_2d_bw);
            // Makes the 2D flyout active and the only visible tool set; perspectives built on 2D
            // replace the tool set after this call.
            SetActiveToolSet(Perspective.Perspective2d);
        }

        public void SetTo3D()
        {
            // SKE_CAMERA_VIEW is sent only when the view is not already 3D; the icon and tool set
            // are updated either way.
            if (!_controller.ViewIs3D)
            {
                _controller.SendSketchMessage(MESSAGE_ID.SKE_CAMERA_VIEW);
            }

            _titleImage.SetImageResource(Resource.Drawable.ic_3d_bw);
            SetActiveToolSet(Perspective.Perspective3d);
        }

        public void TurnOffRoomsBelowStairs()
        {
            // The message is sent only while the mode is on, so a call while it is off changes
            // nothing.
            if (_controller.IsModeOn(MESSAGE_ID.MSG_SHOW_ROOMS_BELOW))
            {
                _controller.SendSketchMessage(MESSAGE_ID.MSG_SHOW_ROOMS_BELOW);
            }
        }

        public void SetToAnnotations()
        {
            // Selections are cleared before the mode message, and both steps are skipped when
            // annotations are already on.
            if (!_controller.IsModeOn(MESSAGE_ID.SKE_SHOW_ANNOTATIONS))
            {
                _controller.ClearSelections();
                _controller.SendSketchMessage(MESSAGE_ID.SKE_SHOW_ANNOTATIONS);
                SketchRenderView.Prefs.ShowAnnotations = !_controller.IsModeOn(MESSAGE_ID.SKE_SHOW_ANNOTATIONS);
            }

            _lineWidthSeekBar.Visibility = ViewStates.Visible;
            _lineWidthIndicator.Visibility = ViewStates.Visible;
            _titleImage.SetImageResource(Resource.Drawable.ic_annotations);
            // Sizes the indicator from the current progress, because progress set in code never
            // reaches OnProgressChanged.
            ResizeLineWidthIndicator(_lineWidthSeekBar.Progress);
            SetActiveToolSet(Perspective.PerspectiveAnnotations);
        }

        #endregion

        #region Engine and View Setters
        /// <summary>
        /// Handler for the render view's ViewChanged event; it follows the controller's ViewIs3D
        /// state rather than any argument.
        /// </summary>
        public void ViewChanged()
        {
            if (_controller.ViewIs3D)
            {
                if (_sketch3D == null)
                {
                    // Sent only when no 3D view is held, that is on the first switch to 3D and
                    // again after each return to 2D, before the 3D view is looked up.
                    _controller.SendSketchMessage(MESSAGE_ID.MSG_ELS_GET_INFO, null);
                    _sketch3D = FindViewById<Sketch3D>(Resource.Id.SketchWorkSpace3DView);
                }

                _sketch3D.Initialize(this);
                SetEngine(true);

                // The switcher is flipped only when the wanted child is not already showing, so
                // repeated calls keep the same child on screen.
                if (_viewSwitcher.CurrentView != _sketch3D)
                {
                    _viewSwitcher.ShowNext();
                }
            }
            else
            {
                if (_sketch3D != null)
                {
                    // The 3D view is stopped, disposed and cleared on leaving 3D, so the next 3D
                    // switch looks it up again.
                    _sketch3D.StopAnimating();
                    _sketch3D.Dispose();
                    _sketch3D = null;
                }

                SetEngine(false);

                if (_viewSwitcher.CurrentView != SketchRenderView)
                {
                    _viewSwitcher.ShowPrevious();
                }
            }
        }

        /// <summary>
        /// Chooses the 3D renderer or the render view's own engine, then re-applies PPI and
        /// viewport for the new engine.
        /// </summary>
        public void SetEngine(bool is3D)
        {
            _controller.Engine = is3D ? _rend3D : SketchRenderView.Engine;

            _controller.SetViewPPI((int)_metrics.Xdpi, (int)_metrics.Ydpi);

            var rect = new Rect(0, 0, _metrics.WidthPixels, _metrics.HeightPixels);
            _controller.SetViewPort(rect);

            // PostEngineInit is skipped while the current edit operation is a paste.
            if (!_controller.CurrentEditOpIsPaste())
            {
                _controller.PostEngineInit();
            }

            if (CoolNewFeatures.IsOn(CoolNewFeature.cf_AVPolylines_O_SK))
            {
                // In 3D with opposite wall lines on, the view-other-side button replaces the done
                // button for the contextual tools and the list toggle is hidden. Otherwise the
                // done button is restored, but the list toggle is not shown again here.
                if (is3D && _controller.IsModeOn(MESSAGE_ID.MSG_TOGGLE_OPPOSITE_WALL_LINES))
                {
                    _viewOtherSideButton.Visibility = ViewStates.Visible;
                    _listViewToggle.Visibility = ViewStates.Gone;
                    _contextualSketchTools.DoneButton = _viewOtherSideButton;
                }
                else
                {
                    _viewOtherSideButton.Visibility = ViewStates.Gone;
                    _contextualSketchTools.DoneButton = _doneButton;
                }
            }
        }
        #endregion

        public void AddOnSelectionChangedListener(IOnSketchSelectionChangedListener listener)
        {
            // A listener already in the list is not added again, so Init and a later external call
            // with the same object leave one entry.
            if (!_selectionChangedListeners.Contains(listener))
            {
                _selectionChangedListeners.Add(listener);
            }
        }

        public void SetOnUndoEnabledListener(IOnUndoEnabledListener listener)
        {
            _undoEnabledListener = listener;
        }

        #region Static Helpers
        public static bool IsConnected(Context c)
        {
            // Get network info
            ConnectivityManager connMgr1 = (ConnectivityManager)c.GetSystemService(Context.ConnectivityService);

            // True only when an active network exists and reports itself connected; a null active
            // network gives false.
            if (connMgr1.ActiveNetworkInfo != null && connMgr1.ActiveNetworkInfo.IsConnected)
            {
                // Is connected 
                return true;
            }

            return false;
        }

        /// <summary>
        /// The first launch goes to the SketchCam video while it has not been shown and a network
        /// is up, with SketchCamVideoRequestCode. Otherwise the camera activity starts with request
        /// code 0. The context must be an Activity, since the cast result starts the activity.
        /// </summary>
        public static void StartSketchCam(Context c, bool fromVideo)
        {
            Intent intent;
            int requestCode;
            var activity = c as Activity;

            if (!Preferences.Instance.SketchCamVideoShown && IsConnected(c))
            {
                intent = new Intent(activity, typeof(SketchCamVideoActivity));
                requestCode = SketchCamVideoRequestCode;
            }
            else
            {
                intent = new Intent(activity, typeof(SketchCamActivity));
                // bool.ToString stores "True" or "False" as a string extra, not a boolean extra.
                intent.PutExtra("StartCalibration", fromVideo.ToString());
                requestCode = 0;
            }

            activity.StartActivityForResult(intent, requestCode);
        }

        public static void RequestPermission(string permission)
        {
            // The result comes back through PermissionResult, which starts SketchCam when the
            // camera permission is granted.
            PermissionGranter.RequestPermission(permission, PermissionRequestCode);
        }

        #endregion

        public void SetLineWidthIndicatorColor(int colorId)
        {
            // colorId is a color resource id, resolved against this view's Context.
            var color = new Color(ContextCompat.GetColor(Context, colorId));
            _lineWidthIndicator.SetColorFilter(color);
        }

        public void PerformActiveToolIfRepeatable()
        {
            // Goes to the 2D flyout when no flyout has been made active yet.
            ActiveFlyout.PerformActiveToolIfRepeatable();
        }

        public void UpdateToolbars()
        {
            var nothingSelected = NothingSelected();
            var selectionMode = IsSelectionMode;

            // With nothing selected, visible contextual tools are hidden. With a selection, they
            // are refreshed only during a selection-mode operation while the done button is
            // hidden; in every other case they are left as they are.
            if (nothingSelected && _contextualSketchTools.Visibility == ViewStates.Visible)
            {
                _contextualSketchTools.Hide();
            }
            else if (!nothingSelected && selectionMode && _doneButton.Visibility != ViewStates.Visible)
            {
                var selections = ModelManager.CurrentProjectModel.SketchOperations.GetSelectedGroups();
                _contextualSketchTools.OnSketchSelectionChanged(selections);
            }
        }

        private void SetUndoVisibility()
        {
            // Undo is reported enabled exactly when the controller says SKE_UNDO is a valid
            // message.
            _undoEnabledListener?.OnUndoEnabled(_controller.IsMessageValid(MESSAGE_ID.SKE_UNDO));
        }

        private void Init()
        {
            AddOnSelectionChangedListener(this);
        }

        /// <summary>
        /// SetTo2D runs first, so a 3D view returns to plan view and the 2D flyout becomes active.
        /// SetActiveToolSet has no carpet case, so ActiveFlyout stays the 2D flyout while only the
        /// carpet flyout is visible.
        /// </summary>
        private void SetupCarpetPerspective()
        {
            SetTo2D();
            LeaveAnnotationsView();
            ShowCarpetView();
            _titleImage.SetImageResource(Resource.Drawable.ic_carpet);
            SetActiveToolSet(Perspective.PerspectiveCarpet);
        }

        /// <summary>
        /// Also the handler for the render view's SetTo2d event; SetTo2D itself sets the icon and
        /// tool set.
        /// </summary>
        private void Setup2dPerspective()
        {
            LeaveCarpetView();
            LeaveAnnotationsView();
            SetTo2D();
        }

        private void Setup3dPerspective()
        {
            LeaveCarpetView();
            LeaveAnnotationsView();
            SetTo3D();
            // Contextual tools are hidden unconditionally here, while SetTo2D hides them only when
            // leaving 3D.
            _contextualSketchTools.Hide();
        }

        private void SetupHomeSymbolsPerspective()
        {
            // SetTo2D shows the 2D tool set first; SetActiveToolSet at the end swaps in the symbol
            // flyout.
            SetTo2D();
            LeaveCarpetView();
            LeaveAnnotationsView();
            _titleImage.SetImageResource(Resource.Drawable.ic_symbol);
            SetActiveToolSet(Perspective.PerspectiveHomeSymbols);
        }

        private void SetupRoadSymbolsPerspective()
        {
            SetTo2D();
            LeaveCarpetView();
            LeaveAnnotationsView();
            _titleImage.SetImageResource(Resource.Drawable.ic_streetsign);
            SetActiveToolSet(Perspective.PerspectiveRoadSymbols);
        }

        private void SetupAnnotationsPerspective()
        {
            SetTo2D();
            LeaveCarpetView();
            // Annotations are not left first because they are being entered; SetToAnnotations sets
            // the tool set and icon.
            SetToAnnotations();
        }

        private void SetActiveToolSet(Perspective perspective)
        {
            // ClearActiveTool runs before ActiveFlyout changes, so the outgoing flyout, still the
            // control state listener, gets the done-state notice.
            ClearActiveTool();

            switch (perspective)
            {
                case Perspective.Perspective3d:
                    ActiveFlyout = _sketch3DTools;
                    break;
                case Perspective.Perspective2d:
                    ActiveFlyout = _sketch2DTools;
                    break;
                case Perspective.PerspectiveHomeSymbols:
                    ActiveFlyout = _homeSymbolsTools;
                    break;
                case Perspective.PerspectiveRoadSymbols:
                    ActiveFlyout = _roadSymbolsTools;
                    break;
                case Perspective.PerspectiveAnnotations:
                    ActiveFlyout = _annotationTools;
                    break;
            }

            ShowPerspectiveToolSet(perspective);
        }

        private void ShowPerspectiveToolSet(Perspective perspective)
        {
            // For each of the six listed perspectives exactly one flyout ends up visible; any
            // other value hides all six.
            _sketch2DTools.Visibility = GetToolsViewState(Perspective.Perspective2d, perspective);
            _sketch3DTools.Visibility = GetToolsViewState(Perspective.Perspective3d, perspective);
            _sketchCarpetTools.Visibility = GetToolsViewState(Perspective.PerspectiveCarpet, perspective);
            _homeSymbolsTools.Visibility = GetToolsViewState(Perspective.PerspectiveHomeSymbols, perspective);
            _roadSymbolsTools.Visibility = GetToolsViewState(Perspective.PerspectiveRoadSymbols, perspective);
            _annotationTools.Visibility = GetToolsViewState(Perspective.PerspectiveAnnotations, perspective);
        }

        private ViewStates GetToolsViewState(Perspective toolSetPerspective, Perspective perspective)
        {
            return toolSetPerspective == perspective ? ViewStates.Visible : ViewStates.Gone;
        }

        private static bool NothingSelected()
        {
            var selections = ModelManager.CurrentProjectModel.WorkspaceController.GetSelections();

            // TypeID None and UNKNOWN_OBJECT both count as an empty selection.
            return selections.ObjectType == TypeID.None ||
                selections.ObjectType == TypeID.UNKNOWN_OBJECT;
        }

        private void CenterTitleVertically()
        {
            // Integer division applies, for example Height 1000 and title width 301 give 500 + 150
            // = 650; the image then sits below the title by its own width.
            _title.SetY(Height / 2 + _title.Width / 2);

            _titleImage.SetY(_title.GetY() + _titleImage.Width);
        }

        private void OnSetTitle(string title)
        {
            _title.Text = title;
            CenterTitleVertically();
        }

        private void OnClickDoneButton()
        {
            // Passing the current visibility means a visible done button only notifies the
            // listener with true, while a hidden one sends false and also broadcasts the
            // selection.
            SetDoneSelectionState(_doneButton.Visibility == ViewStates.Visible);

            UpdateToolbars();
        }

        private void SetDoneSelectionState(bool visibility)
        {
            // Usually the active flyout, set through the ActiveFlyout setter.
            _controlStateListener?.OnDoneSelectionStateChange(visibility);

            if (!visibility)
            {
                NotifySketchSelectionChange();
            }
        }

        private void OnShowSurfaceMenu(UIInfo uiInfo, Base targetObject)
        {
            ShowSurfaceSelection?.Invoke(uiInfo, targetObject);
        }

        private void ResizeLineWidthIndicator(int progress)
        {
            // Progress 2 gives 2 * 2 + 2.5 = 6.5 before conversion; the converted value is
            // truncated to int and used for both width and height.
            var dp = (int)UiDisplayUtil.DpToPx((progress * 2) + 2.5f);
            var layout = _lineWidthIndicator.LayoutParameters;
            layout.Width = dp;
            layout.Height = dp;
            _lineWidthIndicator.LayoutParameters = layout;

            // Integer division halves the converted size, so a 13 pixel indicator gives an
            // annotation width of 6.
            _annotationTools.AnnoWidth = dp / 2;
        }

        private void NotifySketchSelectionChange()
        {
            // Reads the selected groups fresh from the project's sketch operations, so callers
            // need no selection of their own.
            var curSelectionIds = ModelManager.CurrentProjectModel.SketchOperations.GetSelectedGroups();
            NotifySketchSelectionChange(curSelectionIds);
        }

        private void NotifySketchSelectionChange(List<int> curSelectionIds)
        {
            // Listeners are called synchronously in the order they were added, this view first.
            foreach (var listener in _selectionChangedListeners)
            {
                listener.OnSketchSelectionChanged(curSelectionIds);
            }
        }

        #region Measurement picker
        private void ShowTwoMeasurmentPicker(double initValue)
        {
            // Given to the contextual tools as their measurement callback and forwards the initial
            // value to the render view's popup.
            SketchRenderView.ShowMeasurementPopup(initValue);
        }
        #endregion

        private void ShowListViewToggleIfNeeded()
        {
            // The list toggle hides while either floating button is showing; the view-other-side
            // check is evaluated only with the flag on.
            if (_doneButton.Visibility == ViewStates.Visible || 
                (CoolNewFeatures.IsOn(CoolNewFeature.cf_AVPolylines_O_SK) && 
                _viewOtherSideButton.Visibility == ViewStates.Visible))
            {
                _listViewToggle.Visibility = ViewStates.Gone;
            }
            else
            {
                _listViewToggle.Visibility = _showListViewToggle ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        private void UpdateForElevationView()
        {
            // Switches only the tool set to 3D and sends no view message to the controller.
            SetActiveToolSet(Perspective.Perspective3d);
        }

        private void OnClickViewOtherSideButton()
        {
            // Reachable only through OnClick, and only with the feature flag on.
            _controller.SendSketchMessage(MESSAGE_ID.MSG_TOGGLE_OPPOSITE_WALL_LINES);
        }

        #region IOnSketchSelectionChangedListener Members
        public void OnSketchSelectionChanged(List<int> newSelections)
        {
            // The passed ids are ignored; UpdateToolbars re-reads the selection from the
            // controller.
            UpdateToolbars();
        }
        #endregion

        #region View.IOnClickListener Members
        public void OnClick(View view)
        {
            // Views are matched by reference; the list toggle clears undo before notifying its
            // listener.
            if (view == _doneButton)
            {
                OnClickDoneButton();
            }
            else if (view == _listViewToggle)
            {
                ClearUndo();
                _listViewToggleClickListener?.OnListViewToggleClicked();
            }
            else if (CoolNewFeatures.IsOn(CoolNewFeature.cf_AVPolylines_O_SK) && view == _viewOtherSideButton)
            {
                OnClickViewOtherSideButton();
            }
        }
        #endregion

        #region FlyoutMenu.IOnFlyoutVisibilityListener Members

        public void OnFlyoutVisibilityChange(bool toolsFlyoutVisible)
        {
            // Only an opening flyout hides the contextual tools; a closing one leaves them as they
            // are.
            if (toolsFlyoutVisible && _contextualSketchTools.Visibility == ViewStates.Visible)
            {
                _contextualSketchTools.Hide();
            }
        }
        #endregion

        #region IDoneSelectionStateListener Members

        public void OnDoneSelectionStateChange(bool visible)
        {
            // The done button shows only outside selection-mode operations and only when asked to
            // be visible; RequestLayout then lays out the changed visibilities.
            if (!IsSelectionMode && visible)
            {
                _doneButton.Visibility = ViewStates.Visible;
                _listViewToggle.Visibility = ViewStates.Gone;
            }
            else
            {
                _doneButton.Visibility = ViewStates.Gone;
                ShowListViewToggleIfNeeded();
            }
            this.RequestLayout();
        }
        #endregion

        public void ClearActiveTool()
        {
            // Passing true notifies the control state listener without broadcasting the selection.
            SetDoneSelectionState(true);
        }

        public void SketchTouchUpEnd()
        {
            // Init always adds this view, so in practice the current selection is broadcast on
            // every touch-up.
            if (_selectionChangedListeners.Count > 0)
            {
                var newSelections = ModelManager.CurrentProjectModel.SketchOperations.GetSelectedGroups();
                NotifySketchSelectionChange(newSelections);
            }

            if (_doneButton.Visibility == ViewStates.Visible)
            {
                // The selection is copied before the repeatable tool runs and set back afterwards,
                // so the selection in effect after this call is the one from before the tool ran.
                // The display parameters and the multiple-selection flag are also taken before the
                // tool runs.
                var tmpSelections = new Selections();
                var dispParams = new DisplayParams(0, _controller.GetView(), _controller.Engine);
                var multi = _controller.GetSelections().Multiple();

                _controller.CopySelections(tmpSelections);
                ActiveFlyout.HideToolsAndCategories();
                ActiveFlyout.PerformActiveToolIfRepeatable();
                if (IsSelectionMode)
                {
                    OnDoneSelectionStateChange(false);
                    ActiveFlyout.ClearActiveTool();
                }
                _controller.SetSelections(tmpSelections);

                EHContainer ehs = _controller.GetEditHandles();
                for (var i = 0; i < ehs.Count; i++)
                {
                    // Each edit handle is redrawn with the parameters and flag captured before the
                    // tool ran.
                    ehs[i].Display(dispParams, multi);
                }
            }
            else
            {
                ActiveFlyout.HideToolsAndCategories();
                if (IsSelectionMode)
                {
                    OnDoneSelectionStateChange(false);
                    ActiveFlyout.ClearActiveTool();
                }
            }
        }

        #region Instance State methods
        public void Store(Bundle bundle, string key)
        {
            // Nothing is written while no message id is held, and the subtype is written only when
            // it is not -1.
            if (_currentlyProcessingMessageId != null)
            {
                bundle.PutString(key + CurrentlyProcessingMessageKey, _currentlyProcessingMessageId);
                if (_currentlyProcessingSubType != -1)
                {
                    bundle.PutInt(key + CurrentlyProcessingSubTypeKey, _currentlyProcessingSubType);
                }
            }
        }

        public void Retrieve(Bundle bundle, string key)
        {
            // Missing keys give null and -1, so a bundle saved without an operation restores the
            // idle state.
            _currentlyProcessingMessageId = bundle.GetString(key + CurrentlyProcessingMessageKey);
            _currentlyProcessingSubType = bundle.GetInt(key + CurrentlyProcessingSubTypeKey, -1);
        }

        public void SaveState(Bundle outState)
        {
            // Delegated to the active flyout, which is the 2D flyout if none was set.
            ActiveFlyout.SaveState(outState);
        }

        public void RestoreState(Bundle inState)
        {
            // A null bundle, as on a fresh start, leaves the flyout untouched.
            if (inState != null)
            {
                ActiveFlyout.RestoreState(inState);
            }
        }
        #endregion

        public void OnRequestResult(Intent intent)
        {
            // Reads the RequestCode extra with -1 as the default; only ItemsRequestCode clears and
            // redraws the render view.
            var resultCode = intent.GetIntExtra("RequestCode", -1);

            if (resultCode == ItemsRequestCode)
            {
                SketchRenderView.ClearAndInvalidate();
            }
        }

        #region ISeekBarChangeListener Members

        public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            // Only changes made by the user resize the indicator.
            if (fromUser)
            {
                ResizeLineWidthIndicator(seekBar.Progress);

                // The annotation flyout's repeatable tool runs again only while the done button is
                // visible, after AnnoWidth has been updated by the resize above.
                if (_doneButton.Visibility == ViewStates.Visible)
                {
                    _annotationTools.PerformActiveToolIfRepeatable();
                }
            }
        }

        public void OnStartTrackingTouch(SeekBar seekBar)
        {
        }

        public void OnStopTrackingTouch(SeekBar seekBar)
        {
        }
        #endregion
        #region ISetupableView

        /// <summary>
        /// Each call adds another UINotify handler, so it must be matched by one OnTeardownView;
        /// titles from the render view go to OnSetTitle.
        /// </summary>
        public void OnSetupView()
        {
            _controller.UINotify += OnWorkspaceUIEvent;
            SketchRenderView.SetTitle = OnSetTitle;
            SketchRenderView.OnSetupView();
        }

        public void OnTeardownView()
        {
            // Disposes the 3D view the same way ViewChanged does when leaving 3D, before
            // unsubscribing from the controller.
            if (_sketch3D != null)
            {
                _sketch3D.StopAnimating();
                _sketch3D.Dispose();
                _sketch3D = null;
            }

            _controller.UINotify -= OnWorkspaceUIEvent;
            SketchRenderView.OnTeardownView();
        }
        #endregion

        public void PermissionResult(XactPermissionResult result)
        {
            // Only a granted camera permission starts SketchCam, always with fromVideo false.
            if ((result.Permission == Android.Manifest.Permission.Camera) && result.IsPermissionGranted)
            {
                StartSketchCam(Context, false);
            }
        }

        protected void OnWorkspaceUIEvent(object sender, WorkspaceUIEventArgs args)
        {
            var activity = Context as Activity;
            // Events are moved onto the UI thread; when the Context is not an Activity they are
            // dropped.
            if (activity != null)
            {
                activity.RunOnUiThread(() =>
                {
                    HandleWorkspaceUIEvent(args);
                });
            }
        }

        private void HandleWorkspaceUIEvent(WorkspaceUIEventArgs args)
        {
            // Only UNTransaction notifications are acted on, and they refresh the undo state.
            if (args.Notification == UINotification.UNTransaction)
            {
                SetUndoVisibility();
            }
        }

        /// <summary>
        /// Receives undo availability: false from ClearUndo, and the controller's SKE_UNDO validity
        /// after each UNTransaction notification.
        /// </summary>
        public interface IOnUndoEnabledListener
        {
            void OnUndoEnabled(bool enabled);
        }
    }
}
