/*
 * Represents one draggable handle on a selected sketch object or wall segment: where it sits, how
 * it draws itself in plan and 3D views, and how it answers a pick. Handles built from an
 * EditHandleInfo get their position from a rederive callback in RegenerateHotSpot, which also
 * builds the matrix that places 3D geometry. Init then resolves the owning wall, and
 * DecodeHandleToColorAndPrim picks the 3D colors and primitive from the handle type and the object
 * type. Display sends camera and 3D elevation views to CameraDisplay, which draws tessellated
 * polygons cached in a lazily created RenderList, and all other views to Display2D, which draws a
 * box, diamond, circle or correction glyph sized from GetHotPoly. IsPtInside uses the same
 * geometry: the render list for 3D ray tests, and the hot polygon widened by a border for 2D
 * picks. RegenerateHotSpot clears the render list after moving the hot spot, so the 3D geometry is
 * rebuilt on the next draw or pick.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi {
    /// <summary>
    /// Edit handles are those handles displayed when certain objects are selected, which the
    /// user can drag around to alter the shape of the object. This class encapsulates their
    /// behavior. Each instance either refers to an object, or to a wall segment.
    /// </summary>
    [Serializable]
    public class EditHandle {
        #region Constants

        /// <summary>
        /// Screen units added to the hot size in GetHotPolySize when a border is requested; the sum
        /// is then multiplied by 4.
        /// </summary>
        private const int HOT_BORDER = 2;
        /// <summary>
        /// Z-order for handle bodies; DrawArrows raises the z-order to EH_ARROW_Z_ORDER for its
        /// lines and sets it back to this value afterward.
        /// </summary>
        private const int EH_Z_ORDER = 10;
        private const int EH_ARROW_Z_ORDER = 11;

        /// <summary>
        /// Used as BUBBLE_HOTPOLY_FACTOR / 2 in IsPtInside; with integer division a value of 2
        /// gives a multiplier of 1 on the deflation amount.
        /// </summary>
        private const int BUBBLE_HOTPOLY_FACTOR = 2;

        private const double IMAGE_SIZE = 24;

        #endregion // Constants

        #region Enumerations

        /// <summary>
        /// 3D primitive drawn for a handle in camera views; DecodeHandleToColorAndPrim chooses one
        /// and FillRenderList builds its polygons.
        /// </summary>
        public enum PrimitiveShape {
            PrimCube,
            PrimPyramid,
            PrimPyramidDown,
            PrimPyramidPointer,
            PrimOctahedron
        }

        #endregion // Enumerations

        #region Attributes

        /// <summary>
        /// Raw object reference; read it through SketchObject, which reports a disconnected object
        /// as null.
        /// </summary>
        private Base _objPtr; // ptr to skObject edit handle is on
        private SKT_EH_TYPE_ID _type; // type of this edit handle
        /// <summary>
        /// Index of the handle within its object; Highlight and Update pass it back to the object,
        /// and the first constructor copies it into the rederive info as HandleIndex.
        /// </summary>
        private int _id; // specific edit handle id
        /// <summary>
        /// Handle position in sketch space; set by the constructors, RegenerateHotSpot and Update,
        /// and used as the center of the default 2D hot square and of 3D primitives placed without
        /// a matrix.
        /// </summary>
        private PointD _hotSpot; // location of edit handle in sketch
        /// <summary>
        /// Direction used to rotate measurement glyphs; the drawing code subtracts 90 from its
        /// Angle360, so a direction at 90 degrees leaves the glyph unrotated.
        /// </summary>
        private PointD _arrowDir;
        /// <summary>
        /// Drives both drawing and color choice; Init may change it from the object's own type to
        /// TypeID.Wall, and CycleOptions switches it between a labeled object and its label.
        /// </summary>
        private TypeID _objType;
        private readonly WallSegSel _pSegment; // Ptr to wall segment ref if segment handle 
        private readonly Break _pBreak; // Ptr to break ref for prebreak and showmove handles
        private readonly WALL_BREAK_SEG _segID; // ID of top,bottom,left,or right segment
        /// <summary>
        /// Bit 1 holds IsActive and bit 2 holds IsPrimary.
        /// </summary>
        private uint _flags; // bit flags
        /// <summary>
        /// Set by Init for wall objects and replaced by SetCompWall or UpdateCompWall; when it is
        /// non-null, Highlight goes to it instead of to the object.
        /// </summary>
        private CompositeWall _pCompWall; // ptr to composite wall, if one, which this handle is on               
        private bool _hilite; // is currently highlighted
        /// <summary>
        /// When true, correction handles are drawn with fill alpha 32 instead of 255 (see
        /// SetAlphaHiddenCorr).
        /// </summary>
        public bool _behind; // draw as hidden handles
        /// <summary>
        /// Excluded from serialization; both constructors set it, and GetHotPolySize reads the user
        /// preferences through it.
        /// </summary>
        [NonSerialized] private readonly StateVariables _pStateVars;
        /// <summary>
        /// Backing field for the RenderList property, which creates it on first use and caches the
        /// 3D handle geometry.
        /// </summary>
        private RenderList _renderList;
        /// <summary>
        /// Passed to the rederive callback, which fills in the position and rotation inputs; it
        /// also holds the GeometryTranslate matrix built in RegenerateHotSpot. The second
        /// constructor leaves it null.
        /// </summary>
        private readonly EditHandleRederiveInfo _rederiveInfo;
        /// <summary>
        /// Callback that recomputes the handle position; when it is null, RegenerateHotSpot returns
        /// false and the hot spot given at construction is kept.
        /// </summary>
        private readonly EditHandleInfo.DerivePosition _rederiveHotspot;
        /// <summary>
        /// Opaque value taken from EditHandleInfo; this class only stores and exposes it.
        /// </summary>
        public object DataReference { get; set; }

        /// <summary>
        /// The following properties are valid only for screen display, not for reports,
        /// and thus are not saved or loaded from file.
        /// </summary>
        public int CameraPenColor;

        /// <summary>
        /// Used as the fill only for SKT_EHT_MOVE handles in CameraDisplay; other types get a
        /// transparent fill and show only their pen color.
        /// </summary>
        public int CameraFillColor;
        public PrimitiveShape CameraPrmitiveShape;
        /// <summary>
        /// Line style applied by CameraDisplay before it renders the cached geometry.
        /// </summary>
        public RenderLineStyle LineStyle;

        // Handle Scale factor for scallability
        private static float _handleScale = 1.0f;

        /// <summary>
        ///   <para>Gets or sets the scaling factor for the handles size</para>
        /// </summary>
        public static float HandleScale {
            // Static and shared by all handles, so a change affects EditHandleSize and
            // GetHotPolySize for every handle; render lists that are already filled keep their old
            // size until they are cleared.
            get { return EditHandle._handleScale; }
            set { EditHandle._handleScale = value; }
        }

        public static double EditHandleSize() {
            // With HandleScale 1.0 this gives 762, and at 1.5 it gives 1143; CameraDisplay and
            // IsPtInside pass it as the primitive size when they fill the render list.
            return 30 * 25.4 * HandleScale; // 30 inches converted to mm.
        }

        /// <summary>
        /// Passed to the CORR_PERIMETER box; GetColorFromGradeG_Y_R clamps it to 0..1, so the
        /// default 1.0 gives the end color with red 0 and green 255.
        /// </summary>
        public double _grade = 1.0; // grade for EHT_CORR_SLOPE

        #region Construction API

        /// <summary>
        /// Builds a handle tied to an object. ehInfo.pObj must be set and connected, because its
        /// Document is read for the state variables. The hot spot starts as ehInfo.point and is
        /// replaced by RegenerateHotSpot when a rederive callback succeeds. Init runs last because
        /// it depends on the object and the handle type already being stored.
        /// </summary>
        public EditHandle(EditHandleInfo ehInfo) {
            SketchObject = ehInfo.pObj;
            _id = ehInfo.ehID;
            _type = ehInfo.ehType;
            _pBreak = ehInfo.pBrk;
            _hotSpot = ehInfo.point;
            _arrowDir = ehInfo.arrowDir;
            _rederiveHotspot = ehInfo.pRederive;
            _rederiveInfo = new EditHandleRederiveInfo();
            // Set before RegenerateHotSpot so that the info given to the callback carries this
            // handle's id.
            _rederiveInfo.HandleIndex = _id;
            DataReference = ehInfo.DataReference;
            RegenerateHotSpot(); // refreshes _hotspot from _rederiveInfo/_rederiveHotspot 
            _segID = WALL_BREAK_SEG.WALL_SEG_NONE;
            _pCompWall = null;
            _pSegment = null;
            _hilite = false;
            // SketchObject is read through the property, so a disconnected object makes this
            // dereference fail.
            _pStateVars = SketchObject.Document.Manager.StateVars;
            // Stored as bit 2 of _flags.
            IsPrimary = ehInfo.primary;
            Init();
        }


        /// <summary>
        /// Builds a wall-segment handle without an owning object. Init is not called, so the camera
        /// colors and primitive keep their field defaults, no composite wall is created and no
        /// rederive info exists.
        /// </summary>
        public EditHandle(SKT_EH_TYPE_ID tp, PointD spot, TypeID objTp, WallSegSel pSeg, WALL_BREAK_SEG sgID,
            StateVariables pStateVars) {
            _type = tp;
            _objType = objTp;
            _hotSpot = spot;
            _pSegment = pSeg;
            _segID = sgID;
            _pCompWall = null;
            SketchObject = null;
            _hilite = false;
            _id = 0;
            _pStateVars = pStateVars;
            DataReference = null;
        }

        #endregion // Construction API

        #region Internal API

        /// <summary>
        /// A disconnected object reads as null here, so every caller that null-checks SketchObject
        /// also skips objects that have been disconnected.
        /// </summary>
        private Base SketchObject {
            get {
                if (_objPtr == null) {
                    return null;
                }
                if (_objPtr.Disconnected) {
                    return null;
                }
                return _objPtr;
            }
            set { _objPtr = value; }
        }

        /// <summary>
        /// Resolves the object the handle acts on and derives the camera styling. A wall surface
        /// whose owning wall is a Wall is replaced by that wall, so the highlight, composite-wall
        /// and drawing code afterward see a Wall. A wall surface on any other kind of wall keeps
        /// its own type.
        /// </summary>
        private void Init() {
            // Keeps camera from creating EH before object is fully constructed.
            if (SketchObject == null) {
                return;
            }
            // The object's own type is the default; only the wall-surface redirect below overrides
            // it.
            _objType = SketchObject.SketchType;
            if (SketchObject.IsA(TypeID.WallSurface)) {
                WallBase wallBase = ((WallSurface)SketchObject).GetWall();
                if (wallBase.IsA(TypeID.Wall)) {
                    SketchObject = (Wall)wallBase;
                    _objType = TypeID.Wall;
                }
            }
            // Reached both by objects that were walls already and by surfaces redirected above,
            // and each gets a composite wall built around it.
            if (SketchObject.IsA(TypeID.Wall)) {
                _pCompWall = new CompositeWall((Wall)SketchObject);
            }
            // Must come after the redirect, because the object-type switch in
            // DecodeHandleToColorAndPrim reads _objType.
            DecodeHandleToColorAndPrim();
        }

        /// <summary>
        /// Makes a new handle on the same object with the same type, id and hot spot through the
        /// EditHandleInfo constructor, so Init and the color decoding run again. This handle's
        /// rederive callback, data reference and primary flag are not passed into the new
        /// EditHandleInfo.
        /// </summary>
        public EditHandle MultiOpCopy() {
            EditHandleInfo info = new EditHandleInfo(SketchObject, _type, _id, _hotSpot);
            info.pBrk = null;  // breaks would need to be copied, not referenced
            return new EditHandle(info);
        }


        /// <summary>
        /// Asks the rederive callback for a new position and rebuilds the 3D placement matrix.
        /// Returns false, leaving _hotSpot and the matrix as they were, when there is no callback
        /// or the callback reports failure. The matrix is composed in order: optional pre-rotation
        /// translation, then a rotation in the XY plane, then the move to the hot spot.
        /// </summary>
        public bool RegenerateHotSpot() {
            // obtain handle position via the rederive callback
            if (_rederiveHotspot == null) {
                return false;
            }
            // The callback fills _rederiveInfo in place; Position is read only after it returns
            // true.
            if (!_rederiveHotspot.Invoke(_rederiveInfo)) {
                return false;
            }
            _hotSpot = _rederiveInfo.Position;
            // for the 3d editor case, set up the geometry translation matrix
            if (_rederiveInfo.GeometryTranslate == null) {  // first time
                _rederiveInfo.GeometryTranslate = new Mat4();
            }
            else {
                _rederiveInfo.GeometryTranslate.Identity();
            }
            // A zero normal skips both the pre-rotation translation and the rotation, leaving only
            // the move to the hot spot.
            if (!_rederiveInfo.RotationNormal.IsZero()) {
                if (!_rederiveInfo.PreRotationTranslation.IsZero()) {
                    _rederiveInfo.GeometryTranslate.Translate(_rederiveInfo.PreRotationTranslation);
                }
                // Only normals with a zero Z component rotate. d is the dot product with +X, which
                // is the normal's X component, and s is the XY cross product of the normal with
                // +X.
                if (_rederiveInfo.RotationNormal.Z.EQ0()) {
                    PointD zeroRotPt = new PointD(1.0, 0.0, 0.0);
                    double d = _rederiveInfo.RotationNormal.DotProduct(zeroRotPt);
                    double s = PointD.CrossProductXY(_rederiveInfo.RotationNormal, zeroRotPt);
                    _rederiveInfo.GeometryTranslate.RotateXY(d, -s);
                }
            }
            // Applied last on every successful call, so the primitive built at the origin ends up
            // at the hot spot.
            _rederiveInfo.GeometryTranslate.Translate(_hotSpot);

            // Without this, CameraDisplay would keep drawing geometry that was built for the
            // previous position.
            ClearDrawingCache();
            return true;
        }

        /// <summary>
        /// Draw the handle in the current view.
        /// </summary>
        /// <param name="dp">Drawing parameters of the current view.</param>
        /// <param name="multi">Multiple edit handles are selected</param>
        public void Display(DisplayParams dp, bool multi) {
            // Invalid handles draw nothing in any view.
            if (_type == SKT_EH_TYPE_ID.SKT_EHT_INVALID) {
                return;
            }
            // Camera and 3D elevation views use the cached 3D primitives; every other view type
            // draws the flat glyphs.
            if (dp.view.Type == View.ViewType.Camera || dp.view.Type == View.ViewType.Elevation3D) // For True or Fish-Eye
            {
                CameraDisplay(dp, multi);
                return;
            }
            Display2D(dp, multi);
        }

        /// <summary>
        /// Chooses a flat glyph from the break, the object type and the handle type, all sized from
        /// the hot polygon without its border. Only RoofWireCorrespondencePoint leaves the
        /// object-type switch with break; every other case returns, so the correction glyphs at the
        /// end are drawn only for that object type.
        /// </summary>
        private void Display2D(DisplayParams dp, bool multi) {
            dp.engine.SetZOrder(EH_Z_ORDER);
            Polygon hotPoly = GetHotPoly(dp);
            // Break handles are handled before the object-type switch, so their shape depends only
            // on whether the type is EDGE_MOVE.
            if (_pBreak != null) {
                if (_type == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE) {
                    DrawBoxHandle(hotPoly, dp, multi, DrawingProps.EDGE_MOVE_EH);
                }
                else {
                    DrawDiamondHandle(hotPoly, dp, multi, DrawingProps.POINT_MOVE_EH);
                }
                return;
            }

            switch (_objType) {
                case TypeID.Wall:
                case TypeID.StaircaseWall:
                    // Walls draw only the measurement and copy-ghost types in 2D; other wall
                    // handle types draw nothing here.
                    switch (_type) {
                        case SKT_EH_TYPE_ID.SKT_EHT_MSR_EDGE:
                            DrawCircleBoxHandle(hotPoly, dp, DrawingProps.EDGE_MOVE_EH, _arrowDir);
                            break;

                        case SKT_EH_TYPE_ID.SKT_EHT_MSR_SIDE:
                            DrawCircleArrowHandle(hotPoly, dp, DrawingProps.EDGE_MOVE_EH, _type, false,
                                _arrowDir);
                            break;

                        case SKT_EH_TYPE_ID.SKT_EHT_MSR_DRAG:
                            DrawCircleArrowHandle(hotPoly, dp, DrawingProps.EDGE_MOVE_EH, _type, true, _arrowDir);
                            break;

                        case SKT_EH_TYPE_ID.SKT_EHT_COPY_GHOST:
                            DrawGhostHandle(hotPoly, dp, DrawingProps.EDGE_MOVE_EH);
                            break;
                    }
                    return;

                case TypeID.ExteriorSurface:
                    // Move and edge-move handles become boxes and point-move and surface-edge-drag
                    // handles become diamonds; any other type draws nothing.
                    if (_type == SKT_EH_TYPE_ID.SKT_EHT_MOVE || _type == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE) {
                        DrawBoxHandle(hotPoly, dp, multi, DrawingProps.EDGE_MOVE_EH);
                    }
                    else {
                        if (_type == SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE ||
                            _type == SKT_EH_TYPE_ID.SKT_EHT_SURFACE_EDGE_DRAG) {
                            DrawDiamondHandle(hotPoly, dp, multi, DrawingProps.POINT_MOVE_EH);
                        }
                    }
                    return;

                case TypeID.WallOpening:
                    // Attempting to prevent this handle from displaying.
                    if (_id != 0 && _id != 7 && _id != 3 && _id != 4 && _id != 5 && _id != 6) {
                        // Reached only for ids other than 0 and 3 through 7, for example 1 or 2; 0
                        // and 7 are the values of SEHID.EHID_ALLMOVE and EHID_ALLMOVE2.
                        DrawDiamondHandle(hotPoly, dp, multi, DrawingProps.POINT_MOVE_EH);
                    }
                    return;

                case TypeID.LevelVertex:
                    // Measurement corner handles get a circle, arrows and a diamond, and
                    // measurement side handles get a circle with a double arrow; all other vertex
                    // handles are plain diamonds.
                    if (_type == SKT_EH_TYPE_ID.SKT_EHT_MSR_CORNER) {
                        DrawCircleDiamondHandle(hotPoly, dp, DrawingProps.POINT_MOVE_EH, _type, _arrowDir);
                    }
                    else if (_type == SKT_EH_TYPE_ID.SKT_EHT_MSR_SIDE) {
                        DrawCircleArrowHandle(hotPoly, dp, DrawingProps.POINT_MOVE_EH, _type, false, _arrowDir);
                    }
                    else {
                        DrawDiamondHandle(hotPoly, dp, multi, DrawingProps.POINT_MOVE_EH);
                    }
                    return;

                case TypeID.StdRoof2:
                case TypeID.AnnoLineNew:
                case TypeID.AnnoArrow:
                case TypeID.AnnoRectNew:
                case TypeID.AnnoEllipse:
                case TypeID.AnnoFreeForm:
                case TypeID.RefLine:
                case TypeID.RefLineGeom:
                case TypeID.CoveringCutSketchObject:
                case TypeID.CoveringCutPolyInRoomDoodad:
                case TypeID.CoveringCutPolyOnRollDoodad:
                    if (_type == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE) {
                        DrawBoxHandle(hotPoly, dp,
                            multi && _type == SKT_EH_TYPE_ID.SKT_EHT_MOVE,
                            DrawingProps.EDGE_MOVE_EH);
                    }
                    else {
                        // Of the object types in this case, only StdRoof2 passes the test, so the
                        // multi-selection garnish survives only on StdRoof2 diamonds. Move handles
                        // on these objects draw nothing.
                        multi = multi && (_objType == TypeID.Roof2FP || _objType == TypeID.StdRoof2);
                        if (_type != SKT_EH_TYPE_ID.SKT_EHT_MOVE) {
                            DrawDiamondHandle(hotPoly, dp, multi, DrawingProps.POINT_MOVE_EH);
                        }
                    }
                    return;

                // Roof2FP also draws copy-ghost handles, and every other non-edge type becomes a
                // diamond. Multi passes the test below unchanged because _objType is Roof2FP.
                case TypeID.Roof2FP:
                    if (_type == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE) {
                        DrawBoxHandle(hotPoly, dp, multi && _type == SKT_EH_TYPE_ID.SKT_EHT_MOVE,
                            DrawingProps.EDGE_MOVE_EH);
                    }
                    else if (_type == SKT_EH_TYPE_ID.SKT_EHT_COPY_GHOST) {
                        DrawGhostHandle(hotPoly, dp, DrawingProps.EDGE_MOVE_EH);
                    }
                    else {
                        multi = multi && (_objType == TypeID.Roof2FP || _objType == TypeID.StdRoof2);
                        DrawDiamondHandle(hotPoly, dp, multi, DrawingProps.POINT_MOVE_EH);
                    }
                    return;

                case TypeID.Lbl:
                    // A label whose parent is a Labeled object other than a Level gets a diamond.
                    // Any other label, including one with no live object, gets a box.
                    if ((SketchObject != null) &&
                        SketchObject.Parent.IsA(TypeID.Labeled) &&
                        !SketchObject.Parent.IsA(TypeID.Level)) {
                        DrawDiamondHandle(hotPoly, dp, multi, DrawingProps.POINT_MOVE_EH);
                    }
                    else {
                        // Only a label's move handle keeps the multi-selection garnish.
                        if (_type != SKT_EH_TYPE_ID.SKT_EHT_MOVE) {
                            multi = false;
                        }
                        DrawBoxHandle(hotPoly, dp, multi, DrawingProps.POINT_MOVE_EH);
                    }
                    return;

                case TypeID.RoofWireFace:
                    // Draws only a move handle on a face in group mode that has no main group;
                    // every other wire-face handle draws nothing.
                    RoofWireFace pRWF = SketchObject as RoofWireFace;
                    if (pRWF != null && _type == SKT_EH_TYPE_ID.SKT_EHT_MOVE && pRWF.IsWireFaceGroupMode &&
                        pRWF.GetMainGroup() == null) {
                        // Instead of a box, draw a diamond at the roof plane.
                        DrawDiamondHandle(hotPoly, dp, multi, DrawingProps.POINT_MOVE_EH);
                    }
                    return;

                // The only case that continues to the correction drawing below.
                case TypeID.RoofWireCorrespondencePoint:
                    break;

                case TypeID.Deck:
                case TypeID.Room:
                case TypeID.Staircase:
                case TypeID.PeakedCeiling:
                case TypeID.SlopedCeiling:
                case TypeID.AtticCeiling:
                case TypeID.Dimensioned:
                case TypeID.Group:
                case TypeID.Roof2:
                case TypeID.Labeled:
                case TypeID.Sector:
                case TypeID.SectorWall:
                case TypeID.EditableDoodad:
                case TypeID.Doodad:
                case TypeID.DoodadLines:
                case TypeID.AnnoRectImageInspection:
                case TypeID.Photo:
                case TypeID.RefPoint:
                case TypeID.ObjectBuilder:
                case TypeID.ObjectBuilderGeom:
                case TypeID.SView:
                case TypeID.DocumentPrefsOld:
                case TypeID.PasteInfo:
                case TypeID.SnapLine:
                case TypeID.RoofRidge:
                case TypeID.Roof2HipEnd:
                case TypeID.LineItemPasteInfo:
                case TypeID.Item:
                case TypeID.WallSurface:
                case TypeID.RoofWall:
                case TypeID.WallBase:
                case TypeID.RailingWall:
                case TypeID.Fence:
                case TypeID.SharedHandrailProps:
                case TypeID.SharedBalusterProps:
                case TypeID.RoofWireFrameGroup:
                case TypeID.RoofWireFrame2:
                case TypeID.RoofWireFrame:
                case TypeID.RoofWireLine:
                case TypeID.RoofWirePoint:
                case TypeID.RoofWireCorrespondence:
                case TypeID.RoofWireHole:
                case TypeID.WireArea:
                case TypeID.LevelSlice:
                case TypeID.RoofLine:
                case TypeID.MaterialGroupSketchObject:
                case TypeID.CoveringCutDoodad:
                case TypeID.ExteriorLoop:
                case TypeID.CustomShape:
                case TypeID.DamagedAreaShape:
                case TypeID.Shape:
                case TypeID.MaterialShape:
                case TypeID.CustomReportGroup:
                case TypeID.RefShape:
                case TypeID.AffectedArea:
                default:
                    return;
            }

            // handling for corrections handles.  we'll only get these for SketchObject corrections
            int alpha = SetAlphaHiddenCorr(dp);
            // The fill alpha set by SetAlphaHiddenCorr stays on the engine for the glyph calls
            // below. Move and rotate share the black crossed-arrow box, skew uses the white-filled
            // variant, and any type not listed draws nothing.
            switch (_type) {
                case SKT_EH_TYPE_ID.SKT_EHT_CORR_SLOPE:
                    DrawDiamondHandleCorr(hotPoly, dp, alpha);
                    break;

                case SKT_EH_TYPE_ID.SKT_EHT_CORR_PERIMETER:
                    // Tinted from _grade through GetColorFromGradeG_Y_R.
                    DrawBoxHandleCorr(hotPoly, dp, _grade, alpha);
                    break;

                case SKT_EH_TYPE_ID.SKT_EHT_CORR_MOVE:
                    DrawCrossArrowedBoxHandleCorr(hotPoly, dp, true, alpha);
                    break;

                case SKT_EH_TYPE_ID.SKT_EHT_CORR_ROTATE:
                    DrawCrossArrowedBoxHandleCorr(hotPoly, dp, true, alpha);
                    break;

                case SKT_EH_TYPE_ID.SKT_EHT_CORR_SKEW:
                    DrawCrossArrowedBoxHandleCorr(hotPoly, dp, false, alpha);
                    break;

                case SKT_EH_TYPE_ID.SKT_EHT_CORR_EAVE:
                    DrawVertArrowedBoxHandleCorr(hotPoly, dp, alpha);
                    break;
            }
        }

        /// <summary>
        /// Draws the handle as cached 3D polygons. The render list is filled once, from the hot
        /// spot at EditHandleSize, and reused until ClearDrawingCache empties it. Colors are set
        /// again on every call, so a change to CameraInBadPosition or to the camera colors shows
        /// without rebuilding the geometry.
        /// </summary>
        private void CameraDisplay(DisplayParams dp, bool multi) {
            if (_type == SKT_EH_TYPE_ID.SKT_EHT_INVALID) {
                return;
            }
            dp.engine.SetZOrder(EH_Z_ORDER);
            // UseImageEditHandle returns false, so drawing continues to the render-list path.
            if (UseImageEditHandle()) {
                CameraDisplayImage(dp.engine);
                return;
            }

            // if its "new" then best to recompute the geometry here; otherwise, if we can used cached
            // geometry, why-not?  we want to use it.
            if (RenderList.IsEmpty()) {
                PointD posA = _hotSpot;
                // The size is read only here, so a later HandleScale change takes effect after the
                // list is cleared.
                FillRenderList(dp, posA, EditHandleSize());
            }
            if (!RenderList.ResetWasRenderedAlreadyCalled()) {
                RenderList.ResetWasRendered();
            }
            // Is it too close to camera position
            if (CameraInBadPosition) {
                dp.engine.SetFillColor(SysCore.STDCOLOR_DARKGRAY);
                dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
            }
            else {
                // Only move handles get the decoded fill; other types get a transparent fill so
                // only their outline shows.
                if (_type == SKT_EH_TYPE_ID.SKT_EHT_MOVE) {
                    dp.engine.SetFillColor(CameraFillColor);
                    dp.engine.SetPenColor(CameraPenColor);
                }
                else {
                    dp.engine.SetFillColor(SysCore.STDCOLOR_TRANSPARENT);
                    dp.engine.SetPenColor(CameraPenColor);
                }
            }
            dp.engine.SetLineStyle(LineStyle);
            dp.engine.SetLineWidth(1.0);
            RenderList.Render(0, dp.engine, dp.view.DisplayFlagsValue, RenderFillType.RFT_BOTH);
        }

        /// <summary>
        /// Hands the engine the image tag from GetImageID; a null engine does nothing.
        /// </summary>
        private void CameraDisplayImage(RenderEngine engine) {
            if (engine == null) {
                return;
            }
            engine.SetImageID((int)GetImageID());
        }


        private string GetImageResource() {
            string resourceName = null;
            if (_type == SKT_EH_TYPE_ID.SKT_EHT_MOVE) {
                resourceName = "Rend3D.move3D.png";
            }
            else {
                resourceName = "ToolBars.MainToolBar.unknown.png";
            }
            return resourceName;
        }

        /// <summary>
        /// Move handles map to ImageTags.Move and every other type maps to ImageTags.None.
        /// </summary>
        private SysCore.ImageTags GetImageID() {
            SysCore.ImageTags imageId = SysCore.ImageTags.Move;
            if (_type == SKT_EH_TYPE_ID.SKT_EHT_MOVE) {
                imageId = SysCore.ImageTags.Move;
            }
            else {
                imageId = SysCore.ImageTags.None;
            }
            return imageId;
        }

        /// <summary>
        /// Returns false, so CameraDisplay and IsPtInside use the render-list geometry.
        /// </summary>
        public bool UseImageEditHandle() {
            return false;
        }

        /// <summary>
        /// Returns the matrix held in _rederiveInfo, which RegenerateHotSpot creates on its first
        /// successful run and resets on later runs.
        /// </summary>
        public Mat4 GeometryTranslateInfo() {
            return _rederiveInfo.GeometryTranslate;
        }


        /// <summary>
        /// Builds the primitive at the origin, moves each polygon into world space, tessellates it
        /// and appends it to the render list. Placement prefers the GeometryTranslate matrix.
        /// Without the matrix, move handles only get an offset along the normal, because their
        /// shape may come from GetObjectPolygon, which is built from the object's own points rather
        /// than around the origin; other handles are translated to pos.
        /// </summary>
        private void FillRenderList(DisplayParams dp, PointD pos, double size) {
            Polygons polys = new Polygons();
            int numPoly;
            switch (CameraPrmitiveShape) {
                case PrimitiveShape.PrimCube:
                    GetCube(dp, size, polys);
                    break;

                case PrimitiveShape.PrimPyramid:
                    GetPyramid(dp, size, polys);
                    break;

                case PrimitiveShape.PrimPyramidDown:
                    GetPyramidDown(dp, size, polys);
                    break;

                case PrimitiveShape.PrimPyramidPointer:
                    GetPointerPyramid(dp, size, ref polys);
                    break;

                case PrimitiveShape.PrimOctahedron:
                    RenderBase3d.GetOctahedron(size, polys);
                    break;
            }
            numPoly = polys.Count;
            // Convert to world space
            for (int i = 0; i < numPoly; i++) {
                Polygon poly = polys[i];
                // The matrix takes priority over both fallbacks whenever RegenerateHotSpot has
                // built it.
                if (_rederiveInfo.GeometryTranslate != null) {
                    poly.Transform(_rederiveInfo.GeometryTranslate);
                }
                else if (_type == SKT_EH_TYPE_ID.SKT_EHT_MOVE) {
                    // force a z-offset of 5 (arbitrary) from the surface
                    poly.Translate(poly.GetSurfaceNormal() * 5);
                }
                else {
                    poly.Translate(pos);
                }
                // Each polygon is tessellated separately and added at index 0 of the render list.
                TessInfo info = new TessInfo();
                info.Tesselate(poly);
                RenderList.Polygon(info, 0);
            }
        }

        /// <summary>
        /// Sets the camera pen, fill, primitive and line style in three passes: defaults, then by
        /// handle type, then overrides by object type, so the object pass wins where both set the
        /// primitive. For example, an ExteriorSurface EXTENTS_HEIGHT handle gets PrimPyramid from
        /// the type pass, then PrimPyramidDown for id 0; it keeps PrimPyramid for id 2 and for any
        /// other id, and gets a red pen. Types named in neither switch keep the blue-pen,
        /// white-fill cube.
        /// </summary>
        public void DecodeHandleToColorAndPrim() {
            // DEFAULTS //////////////
            CameraPenColor = SysCore.STDCOLOR_BLUE;
            CameraFillColor = SysCore.STDCOLOR_WHITE;
            CameraPrmitiveShape = PrimitiveShape.PrimCube;
            LineStyle = RenderLineStyle.RLS_SOLID;

            // HANDLE TYPE /////////////
            switch (_type) {
                // Point-like handle types become octahedra unless the object pass below changes
                // them.
                case SKT_EH_TYPE_ID.SKT_EHT_CORNER_MOVE:
                case SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE:
                case SKT_EH_TYPE_ID.SKT_EHT_SURFACE_EDGE_DRAG:
                case SKT_EH_TYPE_ID.SKT_EHT_EXTENTS_WIDTH:
                case SKT_EH_TYPE_ID.SKT_EHT_PREBREAK_VERTEX:
                case SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_VERTEX:
                    CameraPrmitiveShape = PrimitiveShape.PrimOctahedron;
                    break;
                
                case SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE:
                case SKT_EH_TYPE_ID.SKT_EHT_EXTENTS_HEIGHT:
                    CameraPrmitiveShape = PrimitiveShape.PrimPyramid;
                    break;

                case SKT_EH_TYPE_ID.SKT_EHT_MOVE:
                case SKT_EH_TYPE_ID.SKT_EHT_NAME_MOVE:
                case SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE:
                case SKT_EH_TYPE_ID.SKT_EHT_WALL_ARC:
                case SKT_EH_TYPE_ID.SKT_EHT_ANGLED_TREAD_MOVE:
                case SKT_EH_TYPE_ID.SKT_EHT_CORR_PERIMETER:
                case SKT_EH_TYPE_ID.SKT_EHT_CORR_SLOPE:
                case SKT_EH_TYPE_ID.SKT_EHT_CORR_MOVE:
                case SKT_EH_TYPE_ID.SKT_EHT_CORR_ROTATE:
                case SKT_EH_TYPE_ID.SKT_EHT_CORR_SKEW:
                case SKT_EH_TYPE_ID.SKT_EHT_CORR_EAVE:
                case SKT_EH_TYPE_ID.SKT_EHT_PREBREAK:
                case SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_LINE:
                case SKT_EH_TYPE_ID.SKT_EHT_MSR_CORNER:
                case SKT_EH_TYPE_ID.SKT_EHT_MSR_EDGE:
                case SKT_EH_TYPE_ID.SKT_EHT_MSR_SIDE:
                case SKT_EH_TYPE_ID.SKT_EHT_MSR_DRAG:
                case SKT_EH_TYPE_ID.SKT_EHT_COPY_GHOST:
                    CameraPrmitiveShape = PrimitiveShape.PrimCube;
                    break;
            }

            // OBJ TYPE ///////////////
            switch (_objType) {
                // For these wall-attached types a point-move handle becomes a red pyramid,
                // replacing the octahedron set by the type pass.
                case TypeID.WallOpening:
                case TypeID.RoofWall:
                case TypeID.SectorWall:
                case TypeID.StaircaseWall:
                    switch (_type) {
                        case SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE:
                            CameraPenColor = SysCore.STDCOLOR_BLUE;
                            break;
                        case SKT_EH_TYPE_ID.SKT_EHT_MOVE:
                            CameraPenColor = SysCore.STDCOLOR_BLUE;
                            break;
                        case SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE:
                            CameraPrmitiveShape = PrimitiveShape.PrimPyramid;
                            CameraPenColor = SysCore.STDCOLOR_RED;
                            break;
                        case SKT_EH_TYPE_ID.SKT_EHT_CORNER_MOVE:
                            CameraPenColor = SysCore.STDCOLOR_RED;
                            break;
                        case SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE:
                            CameraPenColor = SysCore.STDCOLOR_BLACK;
                            break;
                        case SKT_EH_TYPE_ID.SKT_EHT_NAME_MOVE:
                            // DEFAULT
                            break;
                    }
                    break;

                // On exterior surfaces, width and surface-edge handles become pointer pyramids,
                // and height-change handles become pyramids with a red pen.
                case TypeID.ExteriorSurface:
                    switch (_type) {
                        case SKT_EH_TYPE_ID.SKT_EHT_MOVE:
                            CameraPenColor = SysCore.STDCOLOR_BLUE;
                            break;
                        case SKT_EH_TYPE_ID.SKT_EHT_SURFACE_EDGE_DRAG:
                        case SKT_EH_TYPE_ID.SKT_EHT_EXTENTS_WIDTH:
                            CameraPrmitiveShape = PrimitiveShape.PrimPyramidPointer;
                            CameraPenColor = SysCore.STDCOLOR_RED;
                            break;
                        case SKT_EH_TYPE_ID.SKT_EHT_EXTENTS_HEIGHT:
                            switch (_id) {
                                case 0:
                                    CameraPrmitiveShape = PrimitiveShape.PrimPyramidDown;
                                    break;
                                case 2:
                                    CameraPrmitiveShape = PrimitiveShape.PrimPyramid;
                                    break;
                            }
                            CameraPenColor = SysCore.STDCOLOR_RED;
                            break;

                        case SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE:
                            CameraPrmitiveShape = PrimitiveShape.PrimPyramid;
                            CameraPenColor = SysCore.STDCOLOR_RED;
                            break;
                        case SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE:
                            CameraPenColor = SysCore.STDCOLOR_RED;
                            break;
                        case SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE:
                        case SKT_EH_TYPE_ID.SKT_EHT_PREBREAK:
                        case SKT_EH_TYPE_ID.SKT_EHT_PREBREAK_VERTEX:
                        case SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_LINE:
                        case SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_VERTEX:
                            CameraPenColor = SysCore.STDCOLOR_BLUE;
                            break;
                        case SKT_EH_TYPE_ID.SKT_EHT_CORNER_MOVE:
                        case SKT_EH_TYPE_ID.SKT_EHT_NAME_MOVE:
                        case SKT_EH_TYPE_ID.SKT_EHT_WALL_ARC:
                        case SKT_EH_TYPE_ID.SKT_EHT_ANGLED_TREAD_MOVE:
                        case SKT_EH_TYPE_ID.SKT_EHT_CORR_PERIMETER:
                        case SKT_EH_TYPE_ID.SKT_EHT_CORR_SLOPE:
                        case SKT_EH_TYPE_ID.SKT_EHT_CORR_MOVE:
                        case SKT_EH_TYPE_ID.SKT_EHT_CORR_ROTATE:
                        case SKT_EH_TYPE_ID.SKT_EHT_CORR_SKEW:
                        case SKT_EH_TYPE_ID.SKT_EHT_CORR_EAVE:
                            // DEFAULT
                            break;
                    }
                    break;

                // For these objects, height-change handles get a black pen, point-move handles a
                // red pen, and every other type a blue pen.
                case TypeID.Room:
                case TypeID.Wall:
                case TypeID.Deck:
                case TypeID.RailingWall:
                    if (_type == SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE) {
                        CameraPenColor = SysCore.STDCOLOR_BLACK;
                    }
                    else {
                        if (_type == SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE) {
                            CameraPenColor = SysCore.STDCOLOR_RED;
                        }
                        else {
                            CameraPenColor = SysCore.STDCOLOR_BLUE;
                        }
                    }
                    break;

                // Every handle on a level vertex gets a red pen, whatever its type.
                case TypeID.LevelVertex:
                    CameraPenColor = SysCore.STDCOLOR_RED;
                    break;

                // Only point-move handles on a RefShape change color; other types keep the
                // defaults.
                case TypeID.RefShape:
                    if (_type == SKT_EH_TYPE_ID.SKT_EHT_POINT_MOVE) {
                        CameraPenColor = SysCore.STDCOLOR_RED;
                    }
                    break;

                case TypeID.Staircase:
                case TypeID.WallSurface:
                case TypeID.WallBase:
                    // DEFAULT
                    break;
            }
        }

        /// <summary>
        /// For a move handle, the object's outline from GetObjectPolygon replaces the cube; for
        /// wall-like objects, size becomes the width of the strip. An empty outline, as for any
        /// type GetObjectPolygon does not list, falls back to a cube with edge length size at the
        /// origin.
        /// </summary>
        private void GetCube(DisplayParams dp, double size, Polygons polys) {
            if (_type == SKT_EH_TYPE_ID.SKT_EHT_MOVE) {
                Polygon poly = new Polygon();

                GetObjectPolygon(out poly, size);
                if (!poly.IsEmpty()) {
                    polys.Add(poly);
                    return;
                }
            }
            PointD a = PointD.Origin, b = new PointD(0, 1, 0), c = new PointD(1, 0, 0), d = new PointD(0, 0, 1);
            dp.engine.Cube(a, b, c, d, size, size, size, polys);
        }

        private void GetPyramid(DisplayParams dp, double size, Polygons polys) {
            PointD atPt = PointD.Origin;
            dp.engine.Pyramid(atPt, size, size, size, polys);
        }

        private void GetPointerPyramid(DisplayParams dp, double size, ref Polygons polys) {
            PointD atPt = PointD.Origin;
            dp.engine.PyramidPointer(atPt, size, size, size, polys);
        }

        private void GetPyramidDown(DisplayParams dp, double size, Polygons polys) {
            PointD atPt = PointD.Origin;
            // The negated third size builds the pyramid inverted compared with GetPyramid.
            dp.engine.Pyramid(atPt, size, size, -size, polys);
        }

        /// <summary>
        /// Empties the cached 3D geometry; CameraDisplay and IsPtInside rebuild it on their next
        /// call.
        /// </summary>
        public void ClearDrawingCache() {
            RenderList.Clear();
        }

        /// <summary>
        /// Turn highlight on.
        /// </summary>
        /// <param name="dp">Drawing parameters of the current view.</param>
        public void Highlight(DisplayParams dp) {
            Highlight(dp, false);
        }

        /// <summary>
        /// Turn highlight on or off.
        /// </summary>
        /// <param name="dp">Drawing parameters of the current view.</param>
        /// <param name="off">Highlight should be turned off.</param>
        public void Highlight(DisplayParams dp, bool off) {
            // Sets _hilite and forwards the state to the composite wall if there is one, otherwise
            // to the object with this handle's type and id. Camera views are ignored entirely.
            // Break handles only record the flag, and _hilite is set even when the object turns
            // out to be null.
            if (_type == SKT_EH_TYPE_ID.SKT_EHT_INVALID) {
                return;
            }
            if (dp.view.Type == View.ViewType.Camera) {
                return;
            }
            // Since we allow EHs to be highlighted this way...
            _hilite = !off;
            if (_pBreak == null) {
                if (_pCompWall != null) {
                    _pCompWall.Highlight(dp, !off);
                }
                else {
                    if (SketchObject == null) {
                        return;
                    }
                    SketchObject.Highlight(dp, _type, _id, !off);
                }
            }
        }

        public void Unhighlight(DisplayParams dp) {
            Highlight(dp, true);
        }

        /// <summary>
        /// Update an edit handle.
        /// </summary>
        /// <param name="dp">Drawing parameters of the current view.</param>
        public void Update(DisplayParams dp) {
            // Reads the hot spot again from the object for this type and id, writing straight into
            // _hotSpot; the object must be non-null here. Camera views return before the read, and
            // the render list is not cleared.
            if (_type == SKT_EH_TYPE_ID.SKT_EHT_INVALID || dp.view.Type == View.ViewType.Camera) {
                return;
            }
            SketchObject.GetEditHandlePt(dp, _type, _id, out _hotSpot);
        }

        /// <summary>
        /// Cycle through Labeled -> Label
        /// </summary>
        public void CycleOptions() {
            // Toggles the handle between a labeled object's move handle and its label's name-move
            // handle. Starting from a Labeled move handle whose object has a label, the handle
            // moves onto the label, sets LblMove when the label is a Lbl, and becomes NAME_MOVE.
            // Starting from a Lbl name-move handle, LblMove is cleared and the handle goes back to
            // the label's parent as MOVE. Any other state is left unchanged.
            if (_type == SKT_EH_TYPE_ID.SKT_EHT_INVALID || SketchObject == null) {
                return;
            }

            // The cast to Labeled is reached only after IsTypeDerivedFrom has confirmed the type
            // and the handle is a move handle.
            if (Base.IsTypeDerivedFrom(_objType, TypeID.Labeled) && _type == SKT_EH_TYPE_ID.SKT_EHT_MOVE &&
                ((Labeled)SketchObject).GetLabel() != null) {
                // Cycle through Labeled -> Label
                SketchObject = ((Labeled)SketchObject).GetLabel();
                if (SketchObject.IsA(TypeID.Lbl)) {
                    ((Lbl)SketchObject).LblMove = true;
                }
                _objType = SketchObject.SketchType;
                _type = SKT_EH_TYPE_ID.SKT_EHT_NAME_MOVE;
            }
            else {
                if (_objType != TypeID.Lbl || _type != SKT_EH_TYPE_ID.SKT_EHT_NAME_MOVE) {
                    return;
                }
                if (SketchObject.IsA(TypeID.Lbl)) {
                    ((Lbl)SketchObject).LblMove = false;
                }
                // _objType is read again from the parent, so the reverse toggle lands on the
                // parent's real type.
                SketchObject = SketchObject.Parent;
                _objType = SketchObject.SketchType;
                _type = SKT_EH_TYPE_ID.SKT_EHT_MOVE;
            }
        }

        /// <summary>
        /// Set composite wall to a wall index. 
        /// </summary>
        /// <param name="pCompWall">Composite wall</param>
        public void SetCompWall(CompositeWall pCompWall) {
            // Moves this handle's wall from its current composite wall to pCompWall, keeping each
            // composite wall's references in step. The object must be a Wall and pCompWall must be
            // non-null, because both are cast or dereferenced. Passing the current composite wall
            // does nothing.
            if (_type == SKT_EH_TYPE_ID.SKT_EHT_INVALID) {
                return;
            }
            if (_pCompWall == pCompWall) {
                return;
            }
            if (_pCompWall != null) {
                // Removing from the old composite first means the wall is referenced by only one
                // of the two composite walls afterward.
                _pCompWall.RemoveWallSegRef((Wall)SketchObject);
            }
            _pCompWall = pCompWall;
            _pCompWall.AddWallSegRef((Wall)SketchObject);
        }

        /// <summary>
        /// Replaces the composite wall reference without adding or removing wall references, unlike
        /// SetCompWall. A null value makes Highlight fall back to the object.
        /// </summary>
        public void UpdateCompWall(CompositeWall compWall) {
            _pCompWall = compWall;
        }

        // For use in BaseView.UnProjectHittest();
        public bool IsPtInside(DisplayParams dp, in UnProjectData ptData) {
            // Convenience overload that discards the depth and the 2D distance.
            double depthSnapT;
            return IsPtInside(dp, in ptData, out depthSnapT);
        }

        // For use in UnProject3DHittest
        public bool IsPtInside(DisplayParams dp, in UnProjectData ptData, out double depthSnapT) {
            // Convenience overload that discards the 2D distance.
            double distanceSquared2D;
            return IsPtInside(dp, in ptData, out depthSnapT, out distanceSquared2D);
        }

        /// <summary>
        /// In camera and 3D elevation views, fills the render list if it is empty, marks it
        /// rendered, and tests the pick ray from NearPt to FarPt against it, returning the hit
        /// depth in depthSnapT. In other views depthSnapT is 0, the test uses the hot polygon with
        /// its border, and distanceSquared2D is the squared distance from the polygon center to the
        /// pick point, which gives callers a way to compare overlapping handles.
        /// </summary>
        public bool IsPtInside(DisplayParams dp, in UnProjectData ptData, out double depthSnapT,
            out double distanceSquared2D) {
            if (dp.view.Type == View.ViewType.Camera || dp.view.Type == View.ViewType.Elevation3D) {
                // A ray miss leaves depthSnapT at double.MaxValue.
                depthSnapT = double.MaxValue;
                distanceSquared2D = 0.0f;
                double depthKd;
                if (RenderList.IsEmpty() && !UseImageEditHandle()) {
                    PointD pos = _hotSpot;
                    FillRenderList(dp, pos, EditHandleSize());
                    RenderList.SetWasRendered(true);
                }
                PointD hitPt;
                // The render list answers the ray test directly, so the 3D pick area is the drawn
                // primitive itself.
                if (RenderList.RayIntersects(ptData.NearPt, ptData.FarPt, out hitPt, out depthKd)) {
                    depthSnapT = depthKd;
                    return true;
                }
                return false;
            }
            // A miss in 2D leaves distanceSquared2D at double.MaxValue.
            depthSnapT = 0.0f; // DEPTH SNAPPING ON ALREADY SELECTED
            distanceSquared2D = double.MaxValue;
            Polygon poly;
            // Measurement handles pick on the bordered box shrunk inward by a quarter of its first
            // side, times BUBBLE_HOTPOLY_FACTOR / 2: a bordered side of 40 gives a deflation of 40
            // × 0.25 × 1 = 10.
            if (!IsHandleMsrType) {
                poly = GetHotPoly(dp, true);
            }
            else {
                Polygon insidePoly = GetHotPoly(dp, true);
                double halfSideLength = insidePoly.GetSideLengthXY(0) * 0.25f;
                // The winding is made clockwise before DeflateXY, so the deflation is applied with
                // the same orientation every time.
                if (!insidePoly.IsCWXY()) {
                    insidePoly.Reverse();
                }
                insidePoly.DeflateXY(halfSideLength * (BUBBLE_HOTPOLY_FACTOR / 2) /* for better hot */);
                poly = insidePoly;
            }

            if (!poly.IsPtInside(ptData.Pt)) {
                return false;
            }
            PointD centerPt = poly.GetCenterPoint();
            distanceSquared2D = centerPt.DistanceSquared2D(ptData.Pt);
            return true;
        }

        /// <summary>
        /// The unbordered form, used for drawing.
        /// </summary>
        private Polygon GetHotPoly(DisplayParams dp) {
            return GetHotPoly(dp, false);
        }

        /// <summary>
        /// Returns the handle's 2D footprint, sized by GetHotPolySize. When the new label display
        /// is on and a move or name-move handle sits on a Labeled object that shows its label, or
        /// on a Lbl, the object's outline is used; if that outline is empty, the fallback square is
        /// shifted a further half radius in -X compared with the default square. Otherwise, move
        /// handles use the object's outline and all other handles a square of side radius around
        /// the hot spot.
        /// </summary>
        private Polygon GetHotPoly(DisplayParams dp, bool addBorder) {
            double radius = GetHotPolySize(dp, addBorder);
            Polygon poly;
            if (SketchObject != null) {
                if (_type == SKT_EH_TYPE_ID.SKT_EHT_MOVE || _type == SKT_EH_TYPE_ID.SKT_EHT_NAME_MOVE) {
                    if (dp.view.IsDisplayFlagOn(DisplayFlags.NewLabelDisplay)) {
                        if (SketchObject.IsA(TypeID.Labeled) && ((Labeled)SketchObject).ShowLabel ||
                            SketchObject.IsA(TypeID.Lbl)) {
                            GetObjectPolygon(out poly, radius);
                            if (!poly.IsEmpty()) {
                                return poly;
                            }
                            poly = Polygon.CreateRect(_hotSpot + new PointD(-radius, -(radius / 2), 0), radius, radius);
                            return poly;
                        }
                    }
                }
            }
            // Also reached by label-display cases that do not qualify above, so any move handle
            // with a non-empty object outline uses that outline.
            if (_type == SKT_EH_TYPE_ID.SKT_EHT_MOVE) {
                GetObjectPolygon(out poly, radius);
                if (!poly.IsEmpty()) {
                    return poly;
                }
            }
            poly = Polygon.CreateRect(_hotSpot + new PointD(-radius / 2, -(radius / 2), 0), radius, radius);
            return poly;
        }

        /// <summary>
        /// Worked example with a preference of 7 and HandleScale 1.5: 7 becomes 8, then (int)(1.5 ×
        /// 8) = 12; with a border, 12 + 2 = 14 and 14 × 4 = 56 screen units, which
        /// dp.view.UnProject1D turns into the returned length. A preference of 0 uses 8.
        /// </summary>
        private double GetHotPolySize(DisplayParams dp, bool addBorder) {
            // hotpoly needs to match actual drawing size so that the handle only hot if within
            // the box; however, we give some extra space, too, so that the handles are more easily hit
            UserPreferences prefs = SysCore.GetUserPrefs(_pStateVars);
            int scrnRadius = (prefs.EditHandleSize != 0) ? prefs.EditHandleSize : 8;
            scrnRadius += (scrnRadius % 2);  // force an even size; weird worldspace rounding errors otherwise
            // HandleScale multiplies the radius before the result is cast to int, so fractional
            // scales such as 0.5 or 1.5 change the hot size.
            scrnRadius = (int)(HandleScale * scrnRadius);
            if (addBorder) scrnRadius += HOT_BORDER;
            if (addBorder) scrnRadius *= 4;
            /* temporarily wider hot spot */

            return dp.view.UnProject1D(scrnRadius);
        }

        /// <summary>
        /// Sets the engine fill alpha for correction glyphs and returns the same value, so the
        /// glyph colors can use it too.
        /// </summary>
        private int SetAlphaHiddenCorr(DisplayParams dp) {
            int alpha = _behind ? 32 : 255;  // is hidden?
            dp.engine.SetFillAlpha(alpha);
            return alpha;
        }

        // GetObjectPolygon
        // Returns the object's polygon.
        // out poly - the out polygon returned.
        private void GetObjectPolygon(out Polygon polygon, double size) {
            // Returns the object's own outline for area-like types, a strip around the baseline
            // for wall-like and line annotation types, and an empty polygon for any other type or
            // a null object. GetCube and GetHotPoly fall back to a square when the result is
            // empty.
            if (SketchObject != null) {
                switch (SketchObject.SketchType) {
                    case TypeID.Room:
                    case TypeID.Staircase:
                    case TypeID.Sector:
                    case TypeID.Deck:
                        polygon = ((Room)SketchObject).InteriorPolygon;
                        break;

                    case TypeID.Roof2:
                    case TypeID.StdRoof2:
                        polygon = ((Roof2)SketchObject).GetFPPoly();
                        break;
                    case TypeID.RoofWireFrame:
                        polygon = ((RoofWireFrame)SketchObject).GetBoundingPolygon();
                        break;
                    case TypeID.RoofWireFrameGroup:
                        polygon = ((RoofWireFrameGroup)SketchObject).RWF2.GetBoundingPolygon();
                        break;

                    case TypeID.Wall:
                    case TypeID.SectorWall:
                    case TypeID.AnnoLineNew:
                    case TypeID.AnnoArrow:
                    case TypeID.RoofWall:
                    case TypeID.RailingWall:
                    case TypeID.StaircaseWall:
                    case TypeID.Fence:
                    {
                        PointD startPt, endPt, normal;
                        if (SketchObject.SketchType == TypeID.AnnoLineNew ||
                            SketchObject.SketchType == TypeID.AnnoArrow) {
                            // Only the first two control points are used, so the strip follows the
                            // segment between them.
                            GeomD points = ((AnnoLineNew)SketchObject).GetControlPoints();
                            startPt = points[0];
                            endPt = points[1];
                            normal = PointD.NormalizedVector(startPt, endPt);
                            normal = normal.RotateXYMinus90();
                        }
                        else {
                            WallBase wallBase = (WallBase)SketchObject;
                            startPt = wallBase.GetBaseLineEndPoint(0);
                            endPt = wallBase.GetBaseLineEndPoint(1);
                            normal = wallBase.GetNormal();
                        }
                        // The strip is size wide and centered on the line: a wall from (0,0) to
                        // (100,0) with normal (0,1) and size 10 gives corners (0,5), (0,-5),
                        // (100,-5) and (100,5).
                        PointD width = normal * (size / 2);
                        polygon = new Polygon(startPt + width, startPt - width, endPt - width, endPt + width);
                    }
                        break;

                    case TypeID.AnnoRectNew:
                    case TypeID.AnnoEllipse:
                    case TypeID.AnnoFreeForm:
                        // These shapes are cast to AnnoLineNew and use all of their control points
                        // as the polygon.
                        AnnoLineNew annoPoly = (AnnoLineNew)SketchObject;
                        polygon = annoPoly.GetControlPointsAsPoly();
                        break;
                    case TypeID.AffectedArea:
                    case TypeID.RefShape:
                        polygon = ((RefShape)SketchObject).Poly;
                        break;
                    default:
                        polygon = new Polygon();
                        break;
                }
            }
            else {
                polygon = new Polygon();
            }
        }


        /// <summary>
        /// Sets a solid pen and fill in the given color and draws an unrotated double arrow with
        /// run 0.2 × radius and rise 0.8 × radius. For radius 15, the bar spans ±15 in Y and each
        /// head line ends 3 to the side and 3 short of its tip.
        /// </summary>
        private static void DrawArrowedVertCorr(DisplayParams dp, PointD center, double radius, int color,
            double linewidth) {
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
            dp.engine.SetPenColor(color);
            dp.engine.SetFillColor(color);
            dp.engine.SetLineWidth(linewidth);
            double half = radius * 0.8;
            double sixth = radius * 0.2;

            DrawArrows(dp, center, radius, sixth, half);
        }


        /// <summary>
        /// Same as the vertical form with run and rise swapped (run 0.8 × radius, rise 0.2 ×
        /// radius). The bar from DrawArrows still lies along Y, so with radius 15 the top head
        /// lines run from (0,15) out to (±12,3).
        /// </summary>
        private static void DrawArrowedHorizontalCorr(DisplayParams dp, PointD center, double radius, int color,
            double linewidth) {
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
            dp.engine.SetPenColor(color);
            dp.engine.SetFillColor(color);
            dp.engine.SetLineWidth(linewidth);
            double half = radius * 0.8;
            double sixth = radius * 0.2;

            DrawArrows(dp, center, radius, half, sixth);
        }


        /// <summary>
        /// Draws both forms at the same center and radius, one on top of the other.
        /// </summary>
        private static void DrawArrowedCrossCorr(DisplayParams dp, PointD center, double radius, int color,
            double linewidth) {
            DrawArrowedHorizontalCorr(dp, center, radius, color, linewidth);
            DrawArrowedVertCorr(dp, center, radius, color, linewidth);
        }

        /// <summary>
        /// RADIUS is 1.5 times the box side, for example 15 for a side of 10, so the arrows reach
        /// past the box. With set, the box has an opaque black fill and a black pen with the given
        /// alpha; without it, the fill is white and the pen is blue with the given alpha. The
        /// arrows are drawn first but at z-order 11, one above the box's 10.
        /// </summary>
        private static void DrawCrossArrowedBoxHandleCorr(Polygon poly, DisplayParams dp, bool set, int alpha) {
            PointD center = poly.GetCenterPoint();
            double RADIUS = poly.GetSideLengthXY(0) * 0.5f * 3;

            // draw the outlined inside circle
            DrawArrowedCrossCorr(dp, center, RADIUS, SysCore.MakeArgb(alpha, 255, 255, 255), 1.0f);

            if (set) {
                DrawBoxHandleCorr(poly, dp,
                    SysCore.STDCOLOR_BLACK,
                    SysCore.MakeArgb(alpha, 0, 0, 0));
            }
            else {
                DrawBoxHandleCorr(poly, dp,
                    SysCore.STDCOLOR_WHITE,
                    SysCore.MakeArgb(alpha, 0, 0, 255));
            }
        }

        /// <summary>
        /// Same layout as the crossed form, with only the vertical arrow and the white-filled box.
        /// </summary>
        private static void DrawVertArrowedBoxHandleCorr(Polygon poly, DisplayParams dp, int alpha) {
            PointD center = poly.GetCenterPoint();
            double RADIUS = poly.GetSideLengthXY(0) * 0.5f * 3;

            // draw the outlined inside circle
            DrawArrowedVertCorr(dp, center, RADIUS, SysCore.MakeArgb(alpha, 255, 255, 255), 1.0f);

            DrawBoxHandleCorr(poly, dp,
                SysCore.STDCOLOR_WHITE,
                SysCore.MakeArgb(alpha, 0, 0, 255));
        }

        /// <summary>
        /// Renders a pseudo 3D box, with each color in the list representing an additional 'depth change' 
        /// for 3d'ness.  ordering is: back,down,right

        /// SPECIAL CASE: there can be 2 incoming colors, in which case they are presumed to be : border,fill
        /// for a 2D handle (like corrections.)
        /// </summary>
        /// <param name="poly"></param>
        /// <param name="dp"></param>
        /// <param name="colors"></param>
        private static void DrawBoxHandleCorr(Polygon poly, DisplayParams dp, params int[] colors) {
            // One color fills and outlines the box. With two or more colors, the colors at index 2
            // and up are outlined from last to first, each with a line width equal to its index;
            // then the box is filled with colors[0] and outlined with colors[1] at width 1. With
            // the three colors from the grade overload, the white outline is drawn first at width
            // 2, then the black border at width 1.
            if (colors == null || colors.Length == 0) {
                return;
            }
            if (colors.Length == 1) {
                dp.engine.SetPenColor(colors[0]);
                dp.engine.SetFillColor(colors[0]);
                dp.engine.SetLineWidth(1.0);
                dp.engine.Polygon(poly, RenderFillType.RFT_BOTH);
                return;
            }

            for (int i = colors.Length - 1; i > 1; i--) {
                dp.engine.SetPenColor(colors[i]);
                dp.engine.SetLineWidth(i);
                dp.engine.Polygon(poly, RenderFillType.RFT_OUTLINE);
            }

            dp.engine.SetPenColor(colors[1]);
            dp.engine.SetFillColor(colors[0]);
            dp.engine.SetLineWidth(1.0);
            dp.engine.Polygon(poly, RenderFillType.RFT_BOTH);
        }

        /// <summary>
        /// Render a box with a bunch of 3d-like effects
        /// </summary>
        /// <param name="poly"></param>
        /// <param name="dp"></param>
        /// <param name="grade">the level of 3d-ness</param>
        /// <param name="alpha"></param>
        private static void DrawBoxHandleCorr(Polygon poly, DisplayParams dp, double grade, int alpha) {
            // Passes the fill tinted by grade, a black border with the given alpha, and a white
            // outer outline with the given alpha.
            DrawBoxHandleCorr(poly, dp,
                GetColorFromGradeG_Y_R(grade),
                SysCore.MakeArgb(alpha, 0, 0, 0),
                SysCore.MakeArgb(alpha, 255, 255, 255));
        }


        /// <summary>
        /// Vertices go top, right, bottom, left at distance radius from the center, so the
        /// diamond's half-diagonal equals radius.
        /// </summary>
        private static Polygon CreateDiamondPoly(PointD centerPt, double radius) {
            Polygon diamondPoly = new Polygon();
            PointD p = centerPt + new PointD(0, radius);
            diamondPoly.AddPoint(p);
            p = centerPt + new PointD(radius, 0);
            diamondPoly.AddPoint(p);
            p = centerPt + new PointD(0, -radius);
            diamondPoly.AddPoint(p);
            p = centerPt + new PointD(-radius, 0);
            diamondPoly.AddPoint(p);
            return diamondPoly;
        }

        /// <summary>
        /// The half-diagonal is half the box side, so the diamond's points touch the midpoints of
        /// the square's sides. The pen is red with the given alpha and the fill is opaque.
        /// </summary>
        private static void DrawDiamondHandleCorr(Polygon poly, DisplayParams dp, int alpha) {
            PointD center = poly.GetCenterPoint();

            double widthRect = poly.GetSideLengthXY(0) / 2.0;

            Polygon diamondPoly = CreateDiamondPoly(center, widthRect);

            dp.engine.SetPenColor(SysCore.MakeArgb(alpha, 255, 0, 0));
            dp.engine.SetFillColor(SysCore.MakeArgb(255, 255, 255));
            dp.engine.SetLineWidth(1.0);
            dp.engine.Polygon(diamondPoly, RenderFillType.RFT_BOTH);
        }

        /// <summary>
        /// Clamps grade to 0..1 and sets green and blue to 255 × grade, with red fixed at 255: 0
        /// gives (255,0,0), 0.5 gives (255,127,127) and 1 gives (255,255,255).
        /// </summary>
        private static int GetColorFromGradeW_R(double grade) {
            double equation = grade > 1.0f ? 1.0f : grade;
            equation = grade < 0 ? 0 : equation;

            int comp = (int)(255.0f * equation);

            int r = 255;
            int g = comp;
            int b = comp;

            return SysCore.MakeArgb(r, g, b);
        }

        /// <summary>
        /// Given a grade, will return a color from green to yello to red
        /// </summary>
        /// <param name="grade">the grade level</param>
        /// <returns></returns>
        private static int GetColorFromGradeG_Y_R(double grade) {
            // The clamped grade is doubled. Up to 1, red stays 255 and green rises; above 1, green
            // stays 255 and red falls. Grade 0 gives (255,0,0), 0.25 gives (255,127,0), 0.5 gives
            // (255,255,0), 0.75 gives (127,255,0) and 1 gives (0,255,0).
            double equation = grade > 1.0f ? 1.0f : grade;
            equation = grade < 0 ? 0 : equation;
            equation *= 2.0f;

            int r, g;
            int b = 0;

            if (equation <= 1.0f) {
                r = 255;
                g = (int)(255.0f * equation);
            }
            else {
                equation -= 1.0f;
                r = (int)(255.0f * (1.0f - equation));
                g = 255;
            }
            return SysCore.MakeArgb(r, g, b);
        }

        /// <summary>
        /// Given a grade, will return a color from green to blue
        /// </summary>
        /// <param name="grade">the grade level</param>
        /// <returns></returns>
        private static int GetColorFromGradeG_B_R(double grade) {
            double equation = grade > 1.0f ? 1.0f : grade;
            equation = grade < 0 ? 0 : equation;
            equation *= 2.0f;

            int b, g, r;

            if (equation <= 1.0f) {
                b = (int)(255.0f * (1.0f - equation));
                g = 0;
                r = (int)(255.0f * equation);
            }
            else {
                equation -= 1.0f;
                b = 0;
                g = (int)(255.0f * equation);
                r = (int)(255.0f * (1.0f - equation));
            }
            return SysCore.MakeArgb(b, g, r);
        }

        /// <summary>
        /// Draws the hot polygon itself with the draw-prop colors and line width and leaves the
        /// fill alpha at 255. With multi, a vertical garnish line through the center spans the box
        /// height.
        /// </summary>
        private static void DrawBoxHandle(Polygon poly, DisplayParams dp, bool multi, DrawingProps drawPropID) {
            // Get render properties of requested draw prop type
            DrawProps prop = DrawProps.GetDrawProp(drawPropID);
            // Set render properties so that we can draw handle
            dp.engine.SetPenColor(prop.LineColor);
            dp.engine.SetFillColor(prop.FillColor);
            dp.engine.SetLineWidth(prop.LineWidth);
            dp.engine.SetFillAlpha(255);
            // Fill/draw box based on polygon
            dp.engine.Polygon(poly, RenderFillType.RFT_BOTH);
            if (multi) {
                DrawGarnish(poly.GetCenterPoint(), poly.GetSideLengthXY(0) / 2.0, dp, drawPropID);
            }
        }

        /// <summary>
        /// The circle's radius is twice half the side, that is the full box side, so the circle
        /// encloses the box. The passed polygon is rotated in place by arrowDir's angle minus 90
        /// before it is drawn, and the caller's fill alpha is restored before the arrows. Arrow
        /// length is 0.6 of half the side, with run and rise both half of that: a side of 10 gives
        /// a radius of 10, an arrow length of 3, and a run and rise of 1.5.
        /// </summary>
        private static void DrawCircleBoxHandle(Polygon poly, DisplayParams dp, DrawingProps drawPropID,
            PointD arrowDir) {
            DrawProps prop = DrawProps.GetDrawProp(drawPropID);
            PointD with = poly.GetCenterPoint();
            double width = poly.GetSideLengthXY(0) / 2.0;
            // First draw a circle outline, filled with white
            int currentAlpha = dp.engine.GetFillAlpha();
            dp.engine.SetPenColor(prop.LineColor);
            dp.engine.SetFillColor(SysCore.STDCOLOR_WHITE);
            dp.engine.SetLineWidth(prop.LineWidth);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
            dp.engine.SetFillAlpha(255);
            double radius = 2.0f * width;
            dp.engine.Arc(with, radius, RenderFillType.RFT_BOTH, 0, 360);
            // Draw a box representing the cube
            dp.engine.SetPenColor(prop.LineColor);
            dp.engine.SetFillColor(SysCore.STDCOLOR_WHITE);
            dp.engine.SetLineWidth(prop.LineWidth);
            dp.engine.SetFillAlpha(255);
            // Rotate the box to the arrow direction
            double arrowAngle = arrowDir.Angle360 - 90;
            PointD arrowCenter = poly.GetCentroidXY();
            poly.RotateXY(Angle.ToTurnDegrees(arrowAngle), arrowCenter);
            dp.engine.Polygon(poly, RenderFillType.RFT_BOTH);
            dp.engine.SetFillAlpha(currentAlpha);

            // Draw arrows
            double arrowLen = width * 0.6;
            double sixth = 0.5 * arrowLen;
            double half = 0.5 * arrowLen;
            DrawArrows(dp, with, arrowLen, half, sixth, false, arrowDir);
        }

        /// <summary>
        /// The diamond's half-diagonal is half of the hot polygon's GetSideLength(0). The fill
        /// alpha is not set here, so it keeps whatever value the engine holds.
        /// </summary>
        private static void DrawDiamondHandle(Polygon poly, DisplayParams dp, bool multi, DrawingProps drawPropID) {
            // Get render properties of requested draw prop type
            DrawProps prop = DrawProps.GetDrawProp(drawPropID);
            PointD center = poly.GetCenterPoint();
            double widthRect = poly.GetSideLength(0) / 2.0;
            Polygon diamondPoly = CreateDiamondPoly(center, widthRect);

            // Set render properties so that we can draw handle
            dp.engine.SetPenColor(prop.LineColor);
            dp.engine.SetFillColor(prop.FillColor);
            dp.engine.SetLineWidth(prop.LineWidth);
            // Fill/draw diamond based on center and polygon width
            dp.engine.Polygon(diamondPoly, RenderFillType.RFT_BOTH);

            if (multi) {
                DrawGarnish(center, widthRect, dp, drawPropID);
            }
        }

        /// <summary>
        /// Draws the circle and double arrow first, then a diamond whose half-diagonal is 1.414 ×
        /// half the side, rotated by arrowDir. The diamond uses whatever pen and fill
        /// DrawCircleArrowHandle left on the engine; for a side of 10 its points lie about 7.07
        /// from the center, inside the circle of radius 10.
        /// </summary>
        private static void DrawCircleDiamondHandle(Polygon poly, DisplayParams dp, DrawingProps drawPropID,
            SKT_EH_TYPE_ID ehtype, PointD arrowDir) {
            DrawCircleArrowHandle(poly, dp, drawPropID, ehtype, false, arrowDir);

            PointD center = poly.GetCenterPoint();
            double widthRect = poly.GetSideLengthXY(0) / 2.0 * 1.414; // making this larger than the circle radius
            Polygon diamondPoly = CreateDiamondPoly(center, widthRect);
            int currentAlpha = dp.engine.GetFillAlpha();
            dp.engine.SetFillAlpha(255);
            double arrowAngle = arrowDir.Angle360 - 90.0;
            PointD arrowCenter = diamondPoly.GetCentroidXY();
            diamondPoly.RotateXY(Angle.ToTurnDegrees(arrowAngle), arrowCenter);
            dp.engine.Polygon(diamondPoly, RenderFillType.RFT_BOTH);
            dp.engine.SetFillAlpha(currentAlpha);
        }

        /// <summary>
        /// A circle whose radius equals the box side, with a plus sign whose arms reach 0.4 of that
        /// radius: a side of 10 gives a radius of 10 and arms of 4. The fill alpha is left at 255.
        /// </summary>
        private static void DrawGhostHandle(Polygon hotPoly, DisplayParams dp, DrawingProps edgeMoveEh) {
            DrawProps prop = DrawProps.GetDrawProp(edgeMoveEh);
            PointD with = hotPoly.GetCenterPoint();
            double width = hotPoly.GetSideLengthXY(0) / 2.0;

            // First draw a circle outline, filled with white
            dp.engine.SetPenColor(SysCore.MakeArgb(75, 153, 255));
            dp.engine.SetFillColor(SysCore.STDCOLOR_WHITE);
            dp.engine.SetLineWidth(prop.LineWidth);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
            dp.engine.SetFillAlpha(255);
            double radius = 2.0f * width;
            dp.engine.Arc(with, radius, RenderFillType.RFT_BOTH, 0, 360);
            // Draw 2 lines crossing circle to make a plus
            double offset = radius * 0.4f;
            PointD top = with + new PointD(0, offset);
            PointD bottom = with + new PointD(0, -offset);
            PointD left = with + new PointD(-offset, 0);
            PointD right = with + new PointD(offset, 0);
            dp.engine.Line(top, bottom);
            dp.engine.Line(left, right);
        }

        /// <summary>
        /// Measurement side and drag handles get a fixed pen, a white fill and full alpha; other
        /// types use the draw-prop colors with the current alpha. The alpha is restored after the
        /// circle. Arrow length is 0.6 × 1.414 × half the side, with rise 0.6 and run 0.4 of that:
        /// a half side of 5 gives a length of about 4.24, a run of 1.70 and a rise of 2.55.
        /// </summary>
        private static void DrawCircleArrowHandle(Polygon poly, DisplayParams dp, DrawingProps drawPropID,
            SKT_EH_TYPE_ID ehtype,
            bool singleArrow, PointD arrowDir) {
            DrawProps prop = DrawProps.GetDrawProp(drawPropID);
            PointD with = poly.GetCenterPoint();
            double width = poly.GetSideLengthXY(0) / 2.0;
            // First draw a circle outline, filled with white
            int currentAlpha = dp.engine.GetFillAlpha();
            if (ehtype == SKT_EH_TYPE_ID.SKT_EHT_MSR_SIDE || ehtype == SKT_EH_TYPE_ID.SKT_EHT_MSR_DRAG) {
                dp.engine.SetPenColor(SysCore.MakeArgb(75, 153, 255));
                dp.engine.SetFillColor(SysCore.STDCOLOR_WHITE);
                dp.engine.SetFillAlpha(255);
            }
            else {
                dp.engine.SetPenColor(prop.LineColor);
                dp.engine.SetFillColor(prop.FillColor);
            }
            dp.engine.SetLineWidth(prop.LineWidth);
            dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
            double radius = 2.0f * width;
            dp.engine.Arc(with, radius, RenderFillType.RFT_BOTH, 0, 360);
            dp.engine.SetFillAlpha(currentAlpha);

            // Draw arrows
            double arrowLen = width * 0.6 * 1.414;
            double sixth = 0.6 * arrowLen;
            double half = 0.4 * arrowLen;
            DrawArrows(dp, with, arrowLen, half, sixth, singleArrow, arrowDir);
        }

        /// <summary>
        /// Unrotated double arrow: arrowDir is the origin, which the full overload treats as zero.
        /// </summary>
        private static void DrawArrows(DisplayParams dp, PointD centerPt, double arrowLen, double run, double rise) {
            DrawArrows(dp, centerPt, arrowLen, run, rise, PointD.Origin);
        }

        /// <summary>
        /// Forwards the call as a double arrow.
        /// </summary>
        private static void DrawArrows(DisplayParams dp, PointD centerPt, double arrowLen, double run, double rise,
            PointD arrowDir) {
            DrawArrows(dp, centerPt, arrowLen, run, rise, false, arrowDir);
        }

        /// <summary>
        /// Draws a bar of length 2 × arrowLen along Y through centerPt, with head lines from an end
        /// out to (±run, rise), or to (±run, -rise) at the bottom. A single arrow has only the top
        /// head and is always rotated; a double arrow is rotated only for a nonzero arrowDir. The
        /// angle is arrowDir's Angle360 minus 90, so a direction at 90 degrees leaves the bar along
        /// Y.
        /// </summary>
        private static void DrawArrows(DisplayParams dp, PointD centerPt, double arrowLen, double run, double rise,
            bool singleArrow, PointD arrowDir) {
            dp.engine.SetZOrder(EH_ARROW_Z_ORDER);
            if (singleArrow) {
                double arrowAngle = arrowDir.Angle360 - 90.0;
                PointD topBarEndPt = new PointD(0, arrowLen, 0);
                PointD bottomBarEndPt = new PointD(0, -arrowLen, 0);
                PointD leftEdgeEndPt = new PointD(-run, rise, 0);
                PointD rightEdgeEndPt = new PointD(run, rise, 0);

                // Rotate lines if there is an angle
                Angle.Turn arrowAngleDeg = Angle.ToTurnDegrees(arrowAngle);
                topBarEndPt = topBarEndPt.RotateXY(arrowAngleDeg);
                bottomBarEndPt = bottomBarEndPt.RotateXY(arrowAngleDeg);
                leftEdgeEndPt = leftEdgeEndPt.RotateXY(arrowAngleDeg);
                rightEdgeEndPt = rightEdgeEndPt.RotateXY(arrowAngleDeg);

                // Translate arrows to end of arc
                topBarEndPt += centerPt;
                bottomBarEndPt += centerPt;
                leftEdgeEndPt += centerPt;
                rightEdgeEndPt += centerPt;

                dp.engine.Line(topBarEndPt, bottomBarEndPt);
                dp.engine.Line(topBarEndPt, leftEdgeEndPt);
                dp.engine.Line(topBarEndPt, rightEdgeEndPt);
            }
            else {
                PointD topBarStartPt, bottomBarStartPt, leftEdgeStartPt, rightEdgeStartPt, topBarEndPt, bottomBarEndPt;
                if (arrowDir.IsZero()) {
                    topBarStartPt = centerPt + new PointD(0, arrowLen, 0);
                    bottomBarStartPt = centerPt + new PointD(0, -arrowLen, 0);
                    leftEdgeStartPt = centerPt + new PointD(-run, rise, 0);
                    rightEdgeStartPt = centerPt + new PointD(run, rise, 0);
                    topBarEndPt = centerPt + new PointD(run, -rise, 0);
                    bottomBarEndPt = centerPt + new PointD(-run, -rise, 0);
                }
                else {
                    double arrowAngle = arrowDir.Angle360 - 90.0;
                    topBarStartPt = new PointD(0, arrowLen, 0);
                    bottomBarStartPt = new PointD(0, -arrowLen, 0);
                    leftEdgeStartPt = new PointD(-run, rise, 0);
                    rightEdgeStartPt = new PointD(run, rise, 0);
                    topBarEndPt = new PointD(run, -rise, 0);
                    bottomBarEndPt = new PointD(-run, -rise, 0);

                    // Rotate lines if there is an angle
                    Angle.Turn arrowAngleDeg = Angle.ToTurnDegrees(arrowAngle);
                    topBarStartPt = topBarStartPt.RotateXY(arrowAngleDeg);
                    bottomBarStartPt = bottomBarStartPt.RotateXY(arrowAngleDeg);
                    leftEdgeStartPt = leftEdgeStartPt.RotateXY(arrowAngleDeg);
                    rightEdgeStartPt = rightEdgeStartPt.RotateXY(arrowAngleDeg);
                    topBarEndPt = topBarEndPt.RotateXY(arrowAngleDeg);
                    bottomBarEndPt = bottomBarEndPt.RotateXY(arrowAngleDeg);

                    // Translate arrows to end of arc
                    topBarStartPt += centerPt;
                    bottomBarStartPt += centerPt;
                    leftEdgeStartPt += centerPt;
                    rightEdgeStartPt += centerPt;
                    topBarEndPt += centerPt;
                    bottomBarEndPt += centerPt;
                }

                dp.engine.Line(topBarStartPt, bottomBarStartPt);
                dp.engine.Line(topBarStartPt, leftEdgeStartPt);
                dp.engine.Line(topBarStartPt, rightEdgeStartPt);
                dp.engine.Line(bottomBarStartPt, topBarEndPt);
                dp.engine.Line(bottomBarStartPt, bottomBarEndPt);
            }
            dp.engine.SetZOrder(EH_Z_ORDER);
        }

        /// <summary>
        /// Vertical line of length 2 × radius centered on pt; callers pass half the box side, so
        /// the line spans the box height.
        /// </summary>
        private static void DrawGarnish(PointD pt, double radius, DisplayParams dp, DrawingProps drawPropID) {
            DrawProps prop = DrawProps.GetDrawProp(drawPropID);
            PointD garnishTop = pt + new PointD(0, radius);
            PointD garnishBottom = pt + new PointD(0, -radius);
            dp.engine.SetPenColor(prop.LineColor);
            dp.engine.SetFillColor(prop.FillColor);
            dp.engine.Line(garnishTop, garnishBottom);
        }

        #endregion // Internal API

        #region Attribute API

        /// <summary>
        /// True for the four measurement types; IsPtInside uses it to shrink their pick area.
        /// </summary>
        public bool IsHandleMsrType {
            get {
                if (_type == SKT_EH_TYPE_ID.SKT_EHT_MSR_CORNER || _type == SKT_EH_TYPE_ID.SKT_EHT_MSR_EDGE ||
                    _type == SKT_EH_TYPE_ID.SKT_EHT_MSR_DRAG || _type == SKT_EH_TYPE_ID.SKT_EHT_MSR_SIDE) {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The type of edit handle this is.
        /// </summary>
        public SKT_EH_TYPE_ID HandleType {
            // Setting the type does not run DecodeHandleToColorAndPrim again or clear the render
            // list, so camera styling and cached geometry still reflect the earlier type.
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// The type of the sketchobject this edit handle is on.
        /// </summary>
        public TypeID ObjType {
            // some types of edit handles use short type
            get { return _objType; }
        }

        /// <summary>
        /// The sketchobject this edit handle is on.
        /// </summary>
        public Base ObjPtr {
            // Gets the base object
            get { return SketchObject; }
        }

        /// <summary>
        /// The id of the sketchobject this edit handle is on.
        /// </summary>
        public SktID GetObjID() {
            // Returns 0 when the object is null or disconnected.
            if (SketchObject != null) {
                return SketchObject.ID;
            }
            return 0;
        }

        /// <summary>
        /// Break on the sketchobject this edit handle is for.
        /// </summary>
        public Break BreakObj {
            get { return _pBreak; }
        }

        /// <summary>
        /// The hotspot at which the edit handle is located on the sketchobject.
        /// </summary>
        public PointD HotSpot {
            get { return _hotSpot; }
        }

        /// <summary>
        /// The wall segment this edit handle is for.
        /// </summary>
        public WallSegSel WallSegSel {
            get { return _pSegment; }
        }

        /// <summary>
        /// The id of the composite segment this edit handle is for.
        /// </summary>
        public WALL_BREAK_SEG WallBrkSeg {
            get { return _segID; }
        }

        /// <summary>
        /// The composite wall.
        /// </summary>
        public CompositeWall CompWall {
            get { return _pCompWall; }
        }

        /// <summary>
        /// Is the edit handle currently active?
        /// </summary>
        public bool IsActive {
            // Stored as bit 1 of _flags.
            get { return SktMath.IsFlagOn(_flags, 1u); }
            set { SktMath.AssignFlag(ref _flags, 1u, value); }
        }

        #region Edit Handle Selection Support API

        /// <summary>
        /// True, if this is a primary edit handle.
        /// </summary>
        public bool IsPrimary {
            // The first constructor sets this from ehInfo.primary.
            get { return SktMath.IsFlagOn(_flags, 2u); }
            set { SktMath.AssignFlag(ref _flags, 2u, value); }
        }

        #endregion // Edit Handle Selection Support API

        /// <summary>
        /// The edit handle id within the object.
        /// </summary>
        public int ID {
            // Changing the id does not update _rederiveInfo.HandleIndex, which keeps the value set
            // at construction.
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// True, if this edit handle is highlighted.
        /// </summary>
        public bool IsHighlighted {
            get { return _hilite; }
        }

        #endregion // Attribute API

        /// <summary>
        /// Created on first use, so CameraDisplay, IsPtInside and ClearDrawingCache never see a
        /// null list.
        /// </summary>
        protected RenderList RenderList {
            get {
                if (_renderList == null) {
                    _renderList = new RenderList();
                }

                return _renderList;
            }
        }

        /// <summary>
        /// Gets or sets whether this camera is too short for his size
        /// </summary>
        public bool CameraInBadPosition { get; set; }

        #endregion // EditHandle
    }

    /// <summary>
    /// Edit handle ids (EditHandle.ID) the ops test by name; no version held the enum. Values from
    /// WallOpening.GetEditHandleInfos: the center handle is 0 in plan views and 7 in 2D elevation.
    /// </summary>
    public enum SEHID
    {
        /// <summary>
        /// EHID_ALLMOVE and EHID_ALLMOVE2 are among the ids that the WallOpening case in Display2D
        /// leaves undrawn.
        /// </summary>
        EHID_ALLMOVE = 0,
        EHID_ALLMOVE2 = 7,
        // Named by 289 (MoveSkyNetOp): the break handles of a roof wire line; RoofWireLine.BreakLineSkyNet
        // switches on the same ids as LineSeg's part indexes.
        EHID_BREAK_LEFT = LineSeg.PartIndexLeft,
        /// <summary>
        /// These ids take their values from LineSeg's part indexes, so they compare directly with
        /// those indexes.
        /// </summary>
        EHID_BREAK_MID = LineSeg.PartIndexMiddle,
        EHID_BREAK_RIGHT = LineSeg.PartIndexRight,
    }
}
