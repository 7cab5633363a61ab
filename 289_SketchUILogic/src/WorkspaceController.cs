/*
 * Drives a sketch workspace. It holds the working View, the current edit op and select op, a
 * selection set and a group of modifier and mode flags, and turns UI commands into document and
 * view changes, reporting to the UI through SendUINotification. The constructor only stores the
 * document wrapper and runs CommonInit. PreEngineInit must run next to choose or create the
 * working view and build the select and 3D navigation ops, and PostEngineInit must run after that
 * to make one op current and set the level. Roof-height editing takes two calls: AdjustRoofHeight
 * records one undo point and adds up the offsets it applies, and CommitAdjustRoofHeight keeps or
 * reverses them. ChangeViewType switches the view type, installs the matching edit op and
 * refreshes the bottom bar and toolbars.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Sketch.Busi;
using Sketch.Busi.Data;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Geometry;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
    public partial class WorkspaceController : IWorkspaceController, IManualRoofCommitter
    {
        public event WorkspaceUIEventHandler UINotify;

        /// <summary>
        /// True when every selectable object found in pDoc for objIDs matches the type of the first
        /// selectable one, and at least one exists. IDs that resolve to nothing, and objects
        /// IsSelectable rejects, are skipped rather than failing the test. Each later object must
        /// pass IsA against the first type. For example, [unknown ID, note, note] gives true, while
        /// [note, railing line] returns false at the railing line.
        /// </summary>
        public static bool AreObjectsSameType(Document pDoc, SktIDs objIDs)
        {
            int itemCount = 0;
            TypeID type = TypeID.None;
            for (int i = 0; i < objIDs.Count; i++)
            {
                var obj = pDoc.GetByID<Base>(objIDs[i]);
                if (obj != null)
                {
                    if (IsSelectable(obj))
                    {
                        if (type == TypeID.None)
                        {
                            type = obj.SketchType;
                            // Floors and wall-polygon floors are recorded as kSktRoomRegion, so
                            // the rest of the list is tested with IsA(kSktRoomRegion) rather than
                            // against the floor's own type.
                            if (type == TypeID.Floor || type == TypeID.kSktWallPolygonFloor)
                                type = TypeID.kSktRoomRegion;

                            itemCount++;
                        }
                        else if (obj.IsA(type))
                            itemCount++;
                        else
                            return false;
                    }
                }
            }
            // An empty list, or one with no found selectable object, gives false.
            return itemCount > 0;
        }

        /// <summary>
        /// A fixed list of sketch types that count as selectable. Any type not listed gives false,
        /// including walls and wall openings.
        /// </summary>
        public static bool IsSelectable(Base pObj)
        {
            TypeID type = pObj.SketchType;
            switch (type)
            {
                case TypeID.kSktRoomRegion:
                case TypeID.Floor:
                case TypeID.kSktRailingLine:
                case TypeID.kSktNote:
                case TypeID.kSktRailingMainPost:
                case TypeID.kSktRailingStyle2:
                case TypeID.kSktRailingLandingObj:
                case TypeID.kSktExtElevationReportPage:
                case TypeID.kSktRailingVertPostObj:
                case TypeID.kSktRailingRunObj:
                case TypeID.kSktRailingRailObj:
                case TypeID.kSktDormer:
                case TypeID.kSktWallPolygonFloor:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Raised only from the IsBusy setter, and only when the value actually changes.
        /// </summary>
        private event EventHandler<BusyIndicatorEventArgs> BusyEvent;

        /// <summary>
        /// The current selection set. WopTypeModeOn and GetSelectionBounds walk it, and
        /// ChangeViewType clears it through ClearSelections.
        /// </summary>
        private Selections _pSelections { get; } = new Selections();

        public WrapDocument WrapDoc { get; set; }
        /// <summary>
        /// The working view, chosen by InitView during PreEngineInit. The ViewIs3D, ViewIsPlan,
        /// ViewIsElevation and ViewIsSuperDetail getters return false while it is null, but members
        /// such as ViewIs3D2D, CurrentObliqueImageID and ViewWidth read it directly.
        /// </summary>
        private View _pView;
        /// <summary>
        /// The op that receives input. PostEngineInit sets it to _currSelOp, or to _nav3DOp for a
        /// camera view, and IsImageAlignMode and CurrentOpType read its OpType.
        /// </summary>
        private EditOp _currEditOp;
        private SelectOp _currSelOp;
        private Nav3dOp _nav3DOp;
        public RenderEngine Engine { get; set; }

        private EHContainer _pEditHandles;
        private bool _noItems;
        private bool _refreshClient;
        private int _curWireAreaID;

        private PointD _handStart;
        PointD _startTopLeft;

        private bool _isBusy = false;
        private bool _validationErrorChangedCursor = false;

        private SketchMode _skMode;
        private bool _isAltMode = false;
        private bool _isCopyMode = false;
        private bool _isMultiSelectMode = false;
        private bool _isFullScreenMode = false;
        private ScriptType _scriptType;
        private bool _isShiftMode = false;

        private NameCodeCheckCallback _nameCheckCallback;
        private bool _grabFocusOnNewDoc;
        private FloorRollDirectionOp _floorRolldDirOp;
        private bool _viewedSuperDetail;

        public int CurrentSketchDocIndex { get; set; }
        public SktID CurrentSketchLevelID { get; set; }
        public SktID PrevSketchLevelID { get; set; }
        public bool IsMultiSelectByDefault { get; set; }

        private Dictionary<SktID, string> _nonHoverHighlightObjIDs = new Dictionary<SktID, string>();

        private bool IsImageAlignMode
        {
            get { return _currEditOp.OpType == SKT_OP_ID.SKT_OP_IMG_ALIGN; }
        }

        /// <summary>
        /// Only stores its arguments and runs CommonInit. The view and ops do not exist until
        /// PreEngineInit runs, so members that touch them have to wait for it.
        /// </summary>
        public WorkspaceController(WrapDocument wrapDoc, bool noItems, NameCodeCheckCallback nameCheckCallback)
        {
            WrapDoc = wrapDoc;
            _noItems = noItems;
            _refreshClient = true;
            _nameCheckCallback = nameCheckCallback;
            CommonInit();
        }

        /// <summary>
        /// Marks the host as having a sketch loaded, then sets the defaults: no split screen, no
        /// cursor change from validation, and multi-select on by default.
        /// </summary>
        private void CommonInit()
        {
            IHost.SketchLoaded = true;
            ScreenSplitMode = SplitScreen.NO_SPLIT;
            _validationErrorChangedCursor = false;
            IsMultiSelectByDefault = true;
            CreateIndirectLightTypeMapping();
        }

        private void CreateIndirectLightTypeMapping()
        {
        }

        /// <summary>
        /// Builds the current level's geo-sketch map before the level sets up its image-inspection
        /// data. The face and texture ID, both null by default, are passed through unchanged, and
        /// the level's result is returned.
        /// </summary>
        private bool InitImageInspection(RoofWireFace face = null, string imgTextureId = null)
        {
            Level level = GetCurrentLevel();
            level.PopulateGeoSketchMap();
            return level.SetUpImgInspCurrData(face, imgTextureId);
        }

        /// <summary>
        /// The second init step, which needs the ops built by PreEngineInit. The select op becomes
        /// current without being activated. In a camera view the 3D navigation op replaces it and
        /// is activated. The level the view points at is then made current.
        /// </summary>
        public void PostEngineInit()
        {
            _currEditOp = _currSelOp;
            if (_pView.Type == View.ViewType.Camera)
            {
                _currEditOp = _nav3DOp;
                _currEditOp.Activate();
            }
            SetCurrentLevel((long)_pView.LevelID, false, true, true, true);
        }

        /// <summary>
        /// The first init step. It chooses the working view, then creates the edit-handle
        /// container, the select op and the 3D navigation op that PostEngineInit relies on.
        /// </summary>
        public void PreEngineInit(long viewID)
        {
            InitView(viewID);
            _pEditHandles = new EHContainer();
            _currSelOp = new SelectOp(this);
            _nav3DOp = new Nav3dOp(this);
        }

        public bool ViewIs3D2D
        {
            // Read by Sketch.UI's (042) pad to pick its engine, as the setter stores it.
            get { return _pView.IsView3D2D; }
            set { _pView.IsView3D2D = value; }
        }

        public bool SendLineItemLossMessage { get; set; }

        public SketchMode SkMode
        {
            get { return _skMode; }
        }

        /// <summary>
        /// Any exception from GetView or the flag lookup is caught and read as false.
        /// </summary>
        public bool DisplayingAllLevels
        {
            get
            {
                try
                {
                    return GetView().IsDisplayFlagOn(View.SHOW_ALL_LEVELS);
                }
                catch
                {
                    return false;
                }
            }
        }

        public SplitScreen ScreenSplitMode { get; set; }

        private double _msrPickerWkspRatio;
        private double _topBarWkspRatio;

        public int OperationsPerSave = 5;
        private int _operationsPerSaveCurrentCount = 0;

        /// <summary>
        /// The setter mirrors the value into the working view when one exists. InitView also copies
        /// WireAreaID into the view it picks, so a value set before PreEngineInit still reaches the
        /// view.
        /// </summary>
        public int WireAreaID
        {
            get { return _curWireAreaID; }
            set
            {
                _curWireAreaID = value;
                if (_pView != null)
                {
                    _pView.WireAreaID = _curWireAreaID;
                }
            }
        }

        /// <summary>
        /// Camera and Elevation3D views both count as 3D.
        /// </summary>
        public bool ViewIs3D
        {
            get
            {
                if (_pView == null)
                {
                    return false;
                }
                return _pView.Type == View.ViewType.Camera || _pView.Type == View.ViewType.Elevation3D;
            }
        }

        public bool ViewIsPlan
        {
            get
            {
                if (_pView == null)
                {
                    return false;
                }
                return _pView.Type == View.ViewType.Plan;
            }
        }

        /// <summary>Written from Sketch.UI's (042) bottom tool bar, which shows the levels tab in elevation form; as ViewIsPlan.</summary>
        public bool ViewIsElevation
        {
            get
            {
                if (_pView == null)
                {
                    return false;
                }
                return _pView.Type == View.ViewType.Elevation;
            }
        }

        /// <summary>
        /// Reads the super-detail projection display flag of the working view.
        /// </summary>
        public bool ViewIsSuperDetail
        {
            get
            {
                if (_pView == null) 
                    return false;
                return _pView.IsDisplayFlagOn((uint)(View.ProjDispFlags.ePdfSuperDetail));
            }
        }

        public bool ReadOnly
        {
            get { return GetDoc().IsReadOnly(); }
            set { GetDoc().SetReadOnly(value);}
        }
        public Sketch.CoreInterface.DocumentPreferences DocPrefs
        {
            get { return SktDoc.DocPrefs; }
        }

        /// <summary>Written from Sketch.UI's (042) bottom tool bar (its proposed/existing menu item); as CurrentStructureIsExisting.</summary>
        public bool IsCurrentStructureProposed()
        {
            return GetCurrentStructure().StructureType == StructureType.Proposed;
        }

        /// <summary>Written from Sketch.UI's (042) sketch pad: the current structure's name, which it prints in the
        /// existing/proposed watermark beside CurrentStructureIsExisting.</summary>
        public string CurrentStructureName
        {
            get { return GetCurrentStructure().Name; }
        }

        /// <summary>Written from Sketch.UI's (042) sketch pad: readies an engine it draws the document with, as the
        /// controller readies its own Engine (the view's render configuration).</summary>
        public void ConfigureEngine(RenderEngine engine)
        {
            GetView().ConfigureRenderEngine(engine);
        }

        /// <summary>Written from Sketch.UI's (042) sketch pad, which outlines the highlighted object in the plan view:
        /// the plan (XY) outline of the object's bounding cube; null when the document has no such object or it has
        /// no extent.</summary>
        public Polygon GetBoundingPolyForObj(long id, RenderEngine engine)
        {
            // The object is looked up in the whole document. The bounds are computed with the
            // working view and the caller's engine, not the controller's own Engine.
            var obj = SktDoc.GetByID<Base>((SktID)id);
            if (obj == null)
                return null;
            var bc = obj.GetBoundingCube(new DisplayParams(0, GetView(), engine));
            return bc.IsEmpty() ? null : bc.GetPolygonXY();
        }

        /// <summary>Written from Sketch.UI's (042) tip box: the current edit op's tips and the index of the one shown.</summary>
        public List<string> GetTipInfo(out int currentIndex)
        {
            return _currEditOp.GetTipInfo(out currentIndex);
        }

        /// <summary>Written from Sketch.UI's (042) tip box (its next-tip button): moves the current edit op to its next tip.</summary>
        public void AdvanceCurrentOpToolTipIndex()
        {
            _currEditOp.AdvanceToolTipIndex();
        }

        /// <summary>Total height offset AdjustRoofHeight has applied since the roof-height dialog opened (0 when none).</summary>
        private double _roofHeightOffset;
        private bool _roofHeightAdjusting;

        /// <summary>
        /// Written from Sketch.UI's (042) roof-height dialog (RoofHtDlg), which calls it while its spinners change: raises
        /// (or lowers) the roof at the end of path by offset (StdRoof2.AdjustHeight: eaves, ridges and hip bases together)
        /// and hands back its new eave heights (sides A and B), its highest ridge and its lowest point. The first call
        /// records an undo point; CommitAdjustRoofHeight keeps or reverts the change. False when path names no roof.
        /// </summary>
        public bool AdjustRoofHeight(double offset, IDs path, ref double leftHeight, ref double rightHeight, ref double maxRidgeHeight, ref double minHeight)
        {
            // The roof is taken from the last ID in path, and earlier entries are ignored. A null
            // or empty path returns false before any undo point is recorded.
            var roof = path != null && path.Count > 0 ? SktDoc.GetByID<StdRoof2>((SktID)path[path.Count - 1]) : null;
            if (roof == null)
                return false;
            // Only the first call of a dialog session records an undo point and zeroes the running
            // total. Later calls add to the total, so offsets 0.5 then 0.25 leave
            // _roofHeightOffset at 0.75 with a single undo entry.
            if (!_roofHeightAdjusting)
            {
                AddUndo();
                _roofHeightAdjusting = true;
                _roofHeightOffset = 0;
            }
            // A failed adjustment returns false without adding to the total. The undo point and
            // adjusting flag set by a first call stay as they are.
            if (roof.AdjustHeight(offset).IsError())
                return false;
            _roofHeightOffset += offset;

            leftHeight = roof.GetEaveHeight(Roof2.Side.A);
            rightHeight = roof.GetEaveHeight(Roof2.Side.B);
            // The ridge maximum starts from the higher eave, so a roof with no ridges reports the
            // larger eave height. For example, eaves 8 and 9 with ridges 12 and 14 give 14.
            maxRidgeHeight = Math.Max(leftHeight, rightHeight);
            for (int i = 0; i < roof.RidgeCount; i++)
                maxRidgeHeight = Math.Max(maxRidgeHeight, roof.GetRidgeHeight(i));
            minHeight = roof.GetMinHeight();
            SendUINotification(UINotification.INVALIDATE);
            return true;
        }

        /// <summary>
        /// Written from Sketch.UI's (042) roof-height dialog, called when it closes: with commit the height changes
        /// AdjustRoofHeight made stay (with the undo point it recorded); without, they are taken back and the undo point
        /// dropped.
        /// </summary>
        public void CommitAdjustRoofHeight(bool commit, IDs path)
        {
            // Does nothing unless AdjustRoofHeight started a session, so a second call, or a close
            // with no adjustment, has no effect.
            if (!_roofHeightAdjusting)
                return;
            _roofHeightAdjusting = false;
            // On cancel, the negated total is applied to the roof path names; a total of 0.75
            // becomes AdjustHeight(-0.75). The undo point is then popped. If path no longer names
            // a roof, or the total is zero, only the undo point is dropped.
            if (!commit)
            {
                var roof = path != null && path.Count > 0 ? SktDoc.GetByID<StdRoof2>((SktID)path[path.Count - 1]) : null;
                if (roof != null && _roofHeightOffset != 0)
                    roof.AdjustHeight(-_roofHeightOffset);
                PopUndo();
            }
            // Reset on both branches so the next session starts from zero.
            _roofHeightOffset = 0;
            SendUINotification(UINotification.INVALIDATE);
        }

        public bool CurrentStructureIsExisting
        {
            get {
                return GetCurrentStructure().StructureType == StructureType.Existing;
            }
        }

        public Document SktDoc
        {
            get { return WrapDoc.SktDoc; }
        }

        public Sketch.Interface.IHost IHost
        {
            get { return SktDoc.Host; }
        }

        public bool IsMetric
        {
            get { return SktDoc.GetIsMetric(); }
        }

        public StateVariables StateVars
        {
            get { return SktDoc.Manager.StateVars; }
        }

        public SKT_OP_ID CurrentOpType
        {
            get
            {
                SKT_OP_ID opType = SKT_OP_ID.SKT_OP_INVALID;
                if (_currEditOp != null)
                {
                    opType = _currEditOp.OpType;
                }
                return opType;
            }
        }

        private double _origZoom;
        private PointD _zoomPt;

        private bool _imgInspectFaceChanged = false;
        private bool _imgInspectFaceChangedFromUndo = false;
        private bool _imgInspectImgChangedFromUndo = false;

        private bool isUndoingIn_aerial = false;
        public bool IsUndoingInAerial { set { this.isUndoingIn_aerial = value; } }

        /// <summary>
        /// Projection extents of the working view: right minus left for the width, and top minus
        /// bottom for the height.
        /// </summary>
        double ViewWidth { get { return _pView.GetProjRight() - _pView.GetProjLeft(); } }
        double ViewHeight { get { return _pView.GetProjTop() - _pView.GetProjBottom(); } }

        /// <summary>
        /// Splits a '|'-separated tip into its parts and keeps empty parts; "a|b|" gives "a", "b"
        /// and "". Null or empty input gives an empty list.
        /// </summary>
        private List<string> GetValbenixTip(string inTip)
        {
            List<string> tip = new List<string>(2);
            if (!string.IsNullOrEmpty(inTip))
            {
                foreach (string r in inTip.Split('|'))
                {
                    tip.Add(r);
                }
            }
            return tip;
        }

        private Rect padRect;

        /// <summary>
        /// Rectangle of the current crop.
        /// </summary>
        public Rect PadRect { get { return padRect; } }

        /// <summary>
        /// Flags whether the cropping is done. Dependent on whether
        /// we have set a value for the cropped rect yet.
        /// </summary>
        public bool IsCropDone { get { return GetAerialWorkingAnnoRect() != null; } }

        /// <summary>
        /// Flag indicating whether the aerial image includes a perimeter.
        /// </summary>
        public bool HasPerimeter { set; get; }

        long cropedAnnoRectID;

        /// <summary>
        /// ID of last cropped annotation rectangle.
        /// </summary>
        public long CroppedAnnoRectID { set { cropedAnnoRectID = value; } }

        /// <summary>
        /// Getter/Setter for CurrentObliqueImageID
        /// </summary>
        public int CurrentObliqueImageID
        {
            get
            {
                return _pView.CurrentObliqueImageID;
            }
            set
            {
                _pView.CurrentObliqueImageID = value;
            }
        }

        /// <summary>
        /// Setting the value the field already holds is ignored, so subscribers see one BusyEvent
        /// per real change.
        /// </summary>
        public bool IsBusy
        {
            set
            {
                if (_isBusy == value)
                {
                    return;
                }
                _isBusy = value;
                if (BusyEvent != null)
                {
                    BusyEvent(this, new BusyIndicatorEventArgs(_isBusy));
                }
            }
        }

        /// <summary>
        /// Null until the host's HasMeasurements callback reports back; after that it holds the
        /// host's answer.
        /// </summary>
        private bool? _displayThirdPartyRoofSymbol = null;

        /// <summary>
        /// While the answer is unknown, each read asks the host again and returns false. Once
        /// HasMeasurements has stored the answer, the symbol shows only if measurements exist and
        /// the Valbenix items tab is not selected.
        /// </summary>
        public bool DisplayThirdPartyRoofSymbol
        {
            get
            {
                if (_displayThirdPartyRoofSymbol.HasValue)
                    return _displayThirdPartyRoofSymbol == true && !IsValbenixItemsTabSelected;

                IHost.HasMeasurements(this.HasMeasurements);
                return false;
            }
        }

        /// <summary>
        /// The callback handed to the host. It caches the answer and requests a paint so the
        /// getter's new result appears on screen.
        /// </summary>
        private void HasMeasurements(bool hasMeasurements)
        {
            _displayThirdPartyRoofSymbol = hasMeasurements;
            SendUINotification(UINotification.PAINT);
        }
        public bool TabletMode
        {
            get { return SktDoc.Manager.GetUserPrefs().TabletMode; }
        }

        /// <summary>
        /// ZoomExtent after first load of document.
        /// </summary>
        public bool ZoomExtentOnNewDoc { get; set; }

        public bool IsAltMode
        {
            set { _isAltMode = value; }
            get { return _isAltMode; }
        }
        /// <summary>
        /// Reading sends UPDATE_MODIFIER_MODE unless SkipUpdate is set. In manual flooring cuts
        /// mode the getter returns false whatever value was set.
        /// </summary>
        public bool IsCopyMode
        {
            set
            {
                _isCopyMode = value;
            }
            get
            {
                if (!SkipUpdate)
                    SendUINotification(UINotification.UPDATE_MODIFIER_MODE);
                return SktDoc.ManualFlooringCutsMode ? false : _isCopyMode;
            }
        }
        /// <summary>
        /// True if the multi-select, copy or shift flag is set. It reads the raw _isCopyMode, so
        /// copy still counts here even when manual flooring cuts mode makes IsCopyMode return
        /// false. This getter sends UPDATE_MODIFIER_MODE on every read, whatever SkipUpdate says.
        /// </summary>
        public bool IsMultiSelectMode
        {
            get
            {
                SendUINotification(UINotification.UPDATE_MODIFIER_MODE);
                return _isMultiSelectMode || _isCopyMode || _isShiftMode;
            }
        }

        public bool IsCustomGroupingModeOn { get; private set; }

        /// <summary>
        /// The water mitigation zone command is on.
        /// </summary>
        public bool IsWaterMitigationZoneModeOn { get; private set; }
        /// <summary>
        /// Custom property playback document
        /// </summary>
        public ISketchXMLDocument PlaybackPropertyDoc { get { return this.playbackPropertyDoc; } }

        /// <summary>
        /// Custom property playback provider name
        /// </summary>
        public string PlaybackProviderName { get { return this.playbackProviderName; } }

        /// <summary>
        /// Like IsCopyMode, reading sends UPDATE_MODIFIER_MODE unless SkipUpdate is set.
        /// </summary>
        public bool IsShiftMode
        {
            get
            {
                if (!SkipUpdate)
                    SendUINotification(UINotification.UPDATE_MODIFIER_MODE);
                return _isShiftMode;
            }
            set { _isShiftMode = value; }
        }

        private bool skipUpdate = false;

        public bool SkipUpdate
        {
            get { return skipUpdate; }
        }

        public bool IsValbenixItemsTabSelected
        {
            get { return IsModeOn(MESSAGE_ID.IDM_VALBENIX_ITEMS_TAB_MODE); }
        }

        public bool IsImageInspectionTabSelected
        {
            get { return IsModeOn(MESSAGE_ID.IDM_VALBENIX_IMAGE_INSPECTION_MODE); }
        }

        public bool CanValbenixItemsRedo
        {
            get { return canValbenixItemsRedo; }
        }
        public bool CanValbenixItemsUndo
        {
            get { return canValbenixItemsUndo; }
        }
        public List<string> ValbenixItemsTip
        {
            set { valbenixItemsTip = value; }
        }

        private ISketchXMLDocument playbackPropertyDoc;
        private string playbackProviderName;
        private bool canValbenixItemsRedo;
        private bool canValbenixItemsUndo;
        private List<string> valbenixItemsTip = null;

        private ISketchLogger _logger;
        /// <summary>
        /// Logger for various debug actions
        /// </summary>
        public ISketchLogger Logger { get { return _logger; } }

        public Sketch.Geometry.RenderableGeometryBuilder GeometryBuilder()
        {
            // Returns null when the wrapper holds no document.
            return this.SktDoc?.GeometryBuilder;
        }

        /// <summary>
        /// With no viewID, takes the first view in the document marked as working. With an ID, uses
        /// that view; a view not marked as working is cloned with new IDs, moved under the
        /// document, renamed and marked as working, so edits go to the copy and the stored view
        /// keeps its state. If no view is found, or the ID names no view, a new one is created. The
        /// current WireAreaID is then copied in.
        /// </summary>
        private void InitView(long viewID)
        {
            bool viewFound = false;
            if (IDMethods.IsNone((SktID)viewID))
            {
                foreach (View pV in SktDoc.ChildrenOfType<View>())
                {
                    if (pV.IsWorkingView)
                    {
                        _pView = pV;
                        viewFound = true;
                        break;
                    }
                }
            }
            else
            {
                viewFound = true;
                _pView = SktDoc.GetView((SktID)viewID);
                if (_pView != null && !_pView.IsWorkingView)
                {
                    var v = _pView;
                    _pView = v.CloneWithNewIDs<View>(null);
                    _pView.MoveUnder(SktDoc);
                    _pView.Code = "--Internal Working View--";
                    // The IsWorkingView flag lets a later call without an ID find this copy again.
                    _pView.IsWorkingView = true;
                }
            }
            if (_pView == null || !viewFound)
            {
                _pView = CreateView();
            }
            _pView.WireAreaID = WireAreaID;
        }

        private View CreateView()
        {
            return View.CreateView(SktDoc);
        }

        private Structure GetCurrentStructure()
        {
            // The parent of the current level, cast to Structure. The cast throws if that parent
            // is some other type.
            return (Structure)GetCurrentLevel().Parent;
        }

        /// <summary>
        /// True only while the select op is current and every selected object is a wall opening
        /// whose kind matches msg. Standard openings need IDM_PLACE_OPENING, doors need SKE_DOORWAY
        /// and windows need SKE_WINDOW, while other opening kinds pass any msg. Any selected object
        /// that is not a wall opening gives false, and an empty selection gives true. Two windows
        /// with SKE_WINDOW give true; a window and a door give false for either message.
        /// </summary>
        private bool WopTypeModeOn(uint msg)
        {
            if (_currEditOp == _currSelOp)
            {
                foreach (Selection pSel in _pSelections)
                {
                    if (pSel.SktObject.SketchType != TypeID.WallOpening)
                    {
                        return false;
                    }
                    switch (((WallOpening)pSel.SktObject).OpeningType)
                    {
                        case WOPTypeID.SKT_WOP_STANDARD:
                            if (msg != (uint)MESSAGE_ID.IDM_PLACE_OPENING)
                            {
                                return false;
                            }
                            break;
                        case WOPTypeID.SKT_WOP_DOOR:
                            if (msg != (uint)MESSAGE_ID.SKE_DOORWAY)
                            {
                                return false;
                            }
                            break;
                        case WOPTypeID.SKT_WOP_WINDOW:
                            if (msg != (uint)MESSAGE_ID.SKE_WINDOW)
                            {
                                return false;
                            }
                            break;
                    }
                }
                return true;
            }
            return false;
        }

        private void ConvertNewRoofWireFrame()
        {
            // Undo is recorded first so the conversion can be undone. After converting, the view
            // zooms to extents, the selection primitives are refreshed, the document is marked
            // modified and the edit op is reset, all before the repaint.
            AddUndo();

            var f = GetRoofWireFrame();
            if (f != null)
            {
                f.ConvertToNewRoofWireFrame();

                ZoomExtents();
                RefreshSelectPrim();

                GetDoc().SetModified(true);
                ResetEditOp();

                SendUINotification(UINotification.INVALIDATE);
			}
        }

        /// <summary>
        /// In an elevation view (unless the free-standing-wall op is current) or a 3D elevation
        /// view (unless its own op is current), returns whether the view's elevation wall still
        /// exists on the current level and IsA tid. Outside those cases with tryNonElev set, it
        /// looks for any non-sector wall or roof wall on the current level, or on every level of
        /// the structure when all levels are shown. Otherwise it returns true.
        /// </summary>
        private bool WallExists(TypeID tid, bool tryNonElev)
        {
            if ((_pView.Type == View.ViewType.Elevation && _currEditOp.OpType != SKT_OP_ID.OP_FREE_STANDING_WALL) ||
                (_pView.Type == View.ViewType.Elevation3D && _currEditOp.OpType != SKT_OP_ID.OP_ELEVATION_VIEW_3D))
            {
                SktID wallID = _pView.ElevationWallID;
                WallBase wall = GetCurrentLevel().GetByID<WallBase>(wallID);

                if (wall == null)
                { // wall for this elevation no longer exists
                    return false;
                }
                return wall.IsA(tid);
            }
            else if (tryNonElev)
            {
                Level lev = GetCurrentLevel();
                if (!_pView.IsDisplayFlagOn(View.SHOW_ALL_LEVELS))
                {
                    return lev.GetWallsExceptSector().Any() ||
                        lev.GetRoofWalls().Any();
                }
                else
                {
                    foreach (Level l in lev.GetStructure().GetLevels())
                    {
                        if (l.GetWallsExceptSector().Any() ||
                        l.GetRoofWalls().Any())
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            return true;
        }

        private bool ElevationAvailable()
        {
            // True when the current level has a wall or pony-wall child, or when any StdRoof2
            // child of the level has a roof wall. Roofs are searched only through
            // ChildrenOfType<StdRoof2>.
            Level lev = GetCurrentLevel();
            TypeIDs wallTids = new TypeIDs(new TypeID[] { TypeID.Wall, TypeID.kSktPonyWall });
            if (lev.GetFirstChildOfTypes<Base>(wallTids) != null)
                return true;
            else
            {
                foreach (StdRoof2 pRoof in lev.ChildrenOfType<StdRoof2>())
                {
                    if (pRoof.GetFirstChildOfType<RoofWall>() != null)
                        return true;
                }
            }
            return false;
        }

        private static bool CanAddItem(Selection pSel)
        {
            // A null selection gives false. Otherwise the selected object must be a page layout or
            // an elevation report page.
            return (pSel != null
                && (pSel.SktObject.IsA(TypeID.kSktExtPageLayout) || 
                pSel.SktObject.IsA(TypeID.kSktExtElevationReportPage)));
        }

        /// <summary>
        /// Works on a logarithmic zoom scale. The current zoom's log is divided by
        /// LOG_OF_WKSP_ZOOM_UNIT and rounded to a whole step, numZooms steps are added or removed,
        /// and the literal base is raised to that power. Rounding first snaps a zoom that lies
        /// between steps onto the step grid. The result is clamped to between 1/64 and 32, so a
        /// power of 40 becomes 32 and 0.01 becomes 0.015625.
        /// </summary>
        private void Zoom2D(bool zoomIn, int numZooms)
        {
            double zoom = _pView.GetZoom();
            double dLogZoom = Math.Log(zoom) / LOG_OF_WKSP_ZOOM_UNIT;
            dLogZoom = SktMath.RoundDoubleToInt(dLogZoom) + (zoomIn ? numZooms : -numZooms);

            zoom = Math.Pow(1.18920711500272, dLogZoom);
            zoom = Math.Max(zoom, 1 / 64.0);
            zoom = Math.Min(zoom, 32.0);

            _pView.SetZoom(zoom);

            // After every zoom change, any view found under this name is deleted from the
            // document.
            View elevView = SktDoc.GetView("--Internal Plan View restore from Elevation View--");
            if (elevView != null)
            {
                SktDoc.DeleteByID(elevView.ID);
            }

            UpdateScrollbar();
        }

        private BoundingCube GetSelectionBounds()
        {
            // The bounds come from a processor run over the document for the selected object IDs
            // only, using the working view and the controller's Engine.
            DisplayParams dp = new DisplayParams(0, GetView(), Engine);
            BoundingCubeProcessor cubeProc = new BoundingCubeProcessor(this._pSelections.GetObjectIDs(), dp);
            cubeProc.Process(SktDoc);
            return cubeProc.GetBounds();
        }

        /// <summary>
        /// Generate a new level with the input wall data
        /// </summary>
        private void GenerateThisLevel(Level pNewLev, string name, Namespace nsCodes, double elev, Polygons unionPolys, LevelData levelData)
        {
            pNewLev.Name = name;
            // The code is derived from the name and checked against nsCodes.
            pNewLev.Code = Dimensioned.GetValidCodeFromName(IHost, name, nsCodes);
            pNewLev.FloorElev = elev;

            // One namespace is shared by every room added in this call, and AddRoomToLevelFromPoly
            // receives it for each room.
            Namespace usedNSCodes = new Namespace();

            foreach (Polygon polygon in unionPolys)
            {
                // Empty polygons are skipped. Each other polygon is rebuilt through new Polygon
                // and every Z is set to elev before it becomes a room with the level data's
                // ceiling and joist heights.
                if (polygon.Count > 0)
                {
                    // Make the polygon match the level floor level.
                    Polygon newPolygon = new Polygon(polygon);
                    newPolygon.SetZs(elev);

                    pNewLev.AddRoomToLevelFromPoly(newPolygon, usedNSCodes, levelData.CeilingHeight, levelData.JoistHeight);
                }
            }

            // Flooring and wall updates run once for the whole level, after all rooms are in.
            Property.UpdateAfterSetProperty(GetDoc(), pNewLev, UpdateType.FLOORING | UpdateType.WALL, null);
        }

        private void UpdateViewLevels(SktID delLevID)
        {
            // Every view whose level or underlay is delLevID is pointed at the structure's first
            // remaining level. If the structure has no level, nothing changes.
            Level remainingLev = SktDoc.GetStructure().GetFirstChildOfType<Level>() as Level;
            if (remainingLev == null)
                return;
            SktID remainingID = remainingLev.ID;
            foreach (View pView in SktDoc.ChildrenOfType<View>())
            {
                if (pView.LevelID == delLevID)
                {
                    pView.LevelID = remainingID;
                }
                if (pView.GetUnderlayID() == delLevID)
                {
                    pView.SetUnderlayID(remainingID);
                }
            }
        }

        /// <summary>
        /// Maps a view type to its message and always requests the levels-tab update. Plan, and any
        /// type not listed, goes to plan view.
        /// </summary>
        public void ChangeViewType(View.ViewType viewType)
        {
            switch (viewType)
            {
                case View.ViewType.Camera:
                    ChangeViewType(MESSAGE_ID.SKE_CAMERA_VIEW, true);
                    break;
                case View.ViewType.Elevation:
                    ChangeViewType(MESSAGE_ID.SKE_ELEVATION_VIEW, true);
                    break;
                case View.ViewType.Elevation3D:
                    ChangeViewType(MESSAGE_ID.SKE_ELEVATION_VIEW_3D, true);
                    break;
                default:
                    ChangeViewType(MESSAGE_ID.SKE_PLAN_VIEW, true);
                    break;
            }
        }

        /// <summary>
        /// Leaving an elevation view for any other message first reverses the elevation, and
        /// ViewChanged is told so. Plan, elevation and 3D elevation messages all set the view type
        /// to Plan, turn off all-levels display and, unless the Valbenix items tab is selected,
        /// select only the current level. The elevation ops are installed later through
        /// ResetEditOp. The 3D2D message produces a camera view flagged 3D2D. After ViewChanged and
        /// the type-change notice, each message sets up its op, then the bottom bar and toolbars
        /// are refreshed.
        /// </summary>
        public void ChangeViewType(MESSAGE_ID msg, bool updateLevelsTab)
        {
            bool changedFromEV = false;
            if (_pView.Type == View.ViewType.Elevation && msg != MESSAGE_ID.SKE_ELEVATION_VIEW)
            {
                ElevationReverse();
                changedFromEV = true;
            }

            // Cleared for every message; only IDM_3D2D_VIEW sets it again below.
            ViewIs3D2D = false;
            switch (msg)
            {
                case MESSAGE_ID.SKE_ELEVATION_VIEW:
                case MESSAGE_ID.SKE_PLAN_VIEW:
                    if (!IsValbenixItemsTabSelected)
                    {
                        ClearSelections();
                        AddSelection(GetCurrentLevel(), true);
                    }
                    _pView.Type = View.ViewType.Plan;
                    if (_pView.IsDisplayFlagOn(View.SHOW_ALL_LEVELS))
                        _pView.SetDisplayFlag(View.SHOW_ALL_LEVELS, false);
                    break;
                case MESSAGE_ID.IDM_3D2D_VIEW:
                    {
                        ViewIs3D2D = true;
                        _pView.Type = View.ViewType.Camera;
                        break;
                    }
                case MESSAGE_ID.SKE_CAMERA_VIEW:
                    {
                        // The SkyNet exterior is entered when perimeter mode is on and exited
                        // otherwise.
                        if (IsModeOn(MESSAGE_ID.IDM_PERIMETER))
                        {
                            EnterOrExitSkyNetExterior(true);
                        }
                        else
                        {
                            EnterOrExitSkyNetExterior(false);
                        }
                        _pView.Type = View.ViewType.Camera;
                    }
                    break;
                case MESSAGE_ID.SKE_ELEVATION_VIEW_3D:
                    if (!IsValbenixItemsTabSelected)
                    {
                        ClearSelections();
                        AddSelection(GetCurrentLevel(), true);
                    }
                    _pView.Type = View.ViewType.Plan;
                    if (_pView.IsDisplayFlagOn(View.SHOW_ALL_LEVELS))
                        _pView.SetDisplayFlag(View.SHOW_ALL_LEVELS, false);
                    break;
            }

            ViewChanged(false, changedFromEV);

            SendUINotification(UINotification.VIEW_TYPE_CHANGE);

            List<object> paramList;
            switch (msg)
            {
                case MESSAGE_ID.SKE_CAMERA_VIEW:
                    {
                        try
                        {
                            // reinit camera, which throws an execption at somepoint, so try to catch it
                            _pView.InitCamera(true);

                            ResetEditOp();
                            _nav3DOp.SetDefaults();
                            SetCamaraLookatToCurrentImageInspection();
                            _nav3DOp.Activate();


                            SendUINotification(UINotification.UPDATE_LEVELS_TAB);
                            SendUINotification(UINotification.PAINT);

                        }
                        catch (AccessViolationException)
                        {
                            ChangeViewType(MESSAGE_ID.SKE_PLAN_VIEW, updateLevelsTab);
                            SendUINotification(UINotification.WARNING_MESSAGE, RC.GetStr("VIEW_3D_INCOMPATIBLE"));
                            return;
                        }

                        break;
                    }
                case MESSAGE_ID.SKE_PLAN_VIEW:
                    ResetEditOp();
                    EnterOrExitSkyNetExterior(false);

                    SetPlanViewImgViewedImageInspection();

                    if (updateLevelsTab)
                    {
                        SendUINotification(UINotification.UPDATE_LEVELS_TAB);
                    }
                    break;
                case MESSAGE_ID.SKE_ELEVATION_VIEW:
                    // Elevation views clear the undo history before their op is installed.
                    ClearUndo();
                    ResetEditOp(new ElevationViewOp(this));
                    break;
                case MESSAGE_ID.SKE_ELEVATION_VIEW_3D:
                    ClearUndo();
                    ResetEditOp(new ElevationView3DOp(this));
                    break;
            }

            paramList = new List<object>();
            paramList.Add(updateLevelsTab);
            SendUINotification(UINotification.UPDATE_BOTTOM_BAR, paramList);

            SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.TOOLBARS);
        }

        /// <summary>
        /// Runs only when the view-around-image-inspection flag is on. It aims the camera at the
        /// current level's current inspection object: the geo map's transform for the current image
        /// texture turns the object's 3D polygon into look-from, look-at and up vectors. If the
        /// map, texture ID, transform or object is missing, or the computation fails, the camera
        /// stays where InitCamera put it.
        /// </summary>
        private void SetCamaraLookatToCurrentImageInspection()
        {
            if (!_pView.IsExtDisplayFlagOn(View.EDF_ViewAroundImgInspection))
                return;

            // first determine if there's a valid and current
            // image inspection object
            Level pLev = GetCurrentLevel();
            GeoSketchMap map = pLev.GeoSketchMapData;

            if (map == null)
                return;

            string imgTextureId = pLev.ImgInspGetCurrImgTextureId();

            if (String.IsNullOrEmpty(imgTextureId))
                return;

            GeoSketchTransform transform;
            if (!map.TryGetTransform(imgTextureId, out transform))
                return;

            // get image inspectable
            IImageInspectable obj = pLev.ImgInspGetCurrObj();

            if (obj == null)
                return;

            // get object polygon
            Polygon p = obj.Polygon3D();

            // now get camera settings
            PointD lookFrom, lookAt, up;
            if (!transform.GetCameraLookAtGivenPolygon(p, out lookFrom, out lookAt, out up))
                return;

            _pView.SetCamera(lookFrom, lookAt, up);
        }

        private void SetPlanViewImgViewedImageInspection()
        {
            // The plan-view counterpart. With the same flag on and both a current inspection
            // object and a texture ID present, it passes them to SetViewedAndUpdateImgInspect;
            // otherwise it does nothing.
            if (!_pView.IsExtDisplayFlagOn(View.EDF_ViewAroundImgInspection))
                return;

            // first determine if there's a valid and current
            // image inspection object
            Level current = GetCurrentLevel();
            var obj = current.ImgInspGetCurrObj();
            string imgTextureId = current.ImgInspGetCurrImgTextureId();

            if (obj == null || String.IsNullOrEmpty(imgTextureId))
                return;

            SetViewedAndUpdateImgInspect(obj, imgTextureId);
        }
    }
}
