/*
 * Runs an interactive move of one vertex or one edge of an editable doodad, such as a roof
 * footprint, an area dimension or an annotation shape, on a cloned copy, and writes the result to
 * the real document only when the drag ends. SetupMove or SetupBreak finds the original object,
 * clones its document chain into a temporary document and picks the edit mode and index. BeginDrag
 * then builds the helper lines, each DragTo snaps, constrains and applies the pointer to the copy,
 * and EndDrag copies the copy back, or into a new roof when copying. Typed measurement edits
 * replay BeginDrag and EndDrag with a computed point. In multi-op mode every lookup goes to
 * InterRealDoc, which ConfirmMeasurement later copies into the main document.
 */
using System;
using System.Collections.Generic;
using Sketch;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Data.Res;
using Sketch.Utils;
using static Sketch.Busi.PropID;
using static Sketch.Busi.TypeID;
using static Sketch.Busi.SKT_EH_TYPE_ID;
using static Sketch.Busi.BusiNotifyID;
using static Sketch.Sys.ResultCodes;
using PointD = Sketch.Sys.PointD;
using Vector = Sketch.Sys.PointD;

namespace Sketch.Busi
{
    [Serializable]
    public class EditDoodad : EditPrimitive
    {
        #region Members

        // private data
        private LineSeg _coalesceSnapLine = LineSeg.Empty;          // snap line along the point being edited to coalesce points
        /// <summary>
        /// The constructor and Cleanup set EM_INVALID. SetupMove and SetupBreak choose EM_EDGE only
        /// for SKT_EHT_EDGE_MOVE; every other handle type becomes EM_POINT. CreateEditHandleInfo
        /// returns null while the mode is EM_INVALID.
        /// </summary>
        private enum EDIT_MODE
        {
            EM_INVALID = -1,
            EM_POINT = 0,
            EM_EDGE = 1
        }

        private EditableDoodad _origObj;             // real object being edited (document is not changed until EndDrag is called
        private Document _pTempDoc;                  // temporary document containing a copy of the document into which the object is being copied
        private EditableDoodad _tempObj;             // temporary object being edited;
        private double _zValue;                      // elevation of object being edited
        /// <summary>
        /// In edge mode, edge i runs from control point i to control point i+1, wrapping at the
        /// end; MoveEdge writes both of those points. AddBreakPoints, DoEdgeCopy and DragTo can
        /// move this index when the point list changes.
        /// </summary>
        private int _editIndex;                      // index to either edge or vertex 
        private EDIT_MODE _editMode;                 // mode of editing (e.g., moving edge or vertex) 
        /// <summary>
        /// Set only by DoEdgeCopy. While it is set, DragTo accepts the copy even if Validate fails
        /// and skips the roof-width checks, and EndDrag writes into a fresh clone of the parent
        /// instead of the original.
        /// </summary>
        private bool _isCopy;
        /// <summary>
        /// Set by SetupBreak. BeginDrag then rebuilds measurements, DragTo skips re-indexing the
        /// roof edge, and SetupMeasurements leaves out the plain edge measurements.
        /// </summary>
        private bool _isBreak;
        /// <summary>
        /// XY direction of the edited edge, captured in BeginDrag. MoveEdge keeps the dragged edge
        /// parallel to it and refuses any result that points the other way.
        /// </summary>
        private PointD _edgeVec;                      // only used if moving edge
        /// <summary>
        /// Index 0 is the line the edge's start point slides along, and index 1 is the line for its
        /// end point. GetEdgeMoveLines fills them at BeginDrag, and DragTo rebuilds them when a
        /// roof footprint changes its point count.
        /// </summary>
        private LineSeg[] _adjLines;                  // only used if moving edge
        /// <summary>
        /// Cleared at the start of each allowed DragTo and set only when the copy passes every
        /// check. EndDrag commits nothing while it is false, and RemoveControlPoint sets it after a
        /// successful removal.
        /// </summary>
        private bool _editObjValid;
        /// <summary>
        /// Built by SetupSnapPoints as fans of lines through the two neighbours of the dragged
        /// vertex. SnapPoint reads them during ortho-constrained point drags.
        /// </summary>
        private LineSegs _snapLines;                   // screen snap lines
        /// <summary>
        /// Set when DoEdgeCopy builds a roof copy. EndDrag then turns the new roof's orientation
        /// perpendicular to the copied edge.
        /// </summary>
        private bool _orientPerp;                     // flag only used for copies
        /// <summary>
        /// Elevation given to a copied roof footprint. When nonzero, EndDrag stores it on both
        /// sides as a height above the level's floor elevation.
        /// </summary>
        private double _eaveHeight;                   // only used for copies
        /// <summary>
        /// Break segment taken from the Break in SetupBreak. For roof footprints, DoEdgeCopy and
        /// AddBreakPoints measure the break positions along this segment rather than along the
        /// copy's edge.
        /// </summary>
        private LineSeg _roofSegs;                    // used if copying edge
        /// <summary>
        /// Follows the same rule as _editObjValid, but the constructor and Cleanup start it at
        /// true. It is exposed through LastDragValid so callers can tell whether the latest pointer
        /// position was accepted.
        /// </summary>
        private bool _lastDragValid;                  // result of last drag
        /// <summary>
        /// Midpoint of the edited edge when the drag began. UpdateMeasurement takes the normalized
        /// vector from this point to the edge's new midpoint as the direction in which the roof's
        /// dependent objects moved.
        /// </summary>
        private PointD _beginPt;
        /// <summary>
        /// True for turret roofs, recorded in SetupTempObj. Point drags then rescale the whole
        /// footprint through MoveScaling instead of moving one vertex, and ortho point snapping is
        /// skipped.
        /// </summary>
        private bool _cornerMove;
        /// <summary>
        /// Roof width measured from the original roof when the copy was set up. DragTo's trial
        /// passes it to SetPropsForNewWidth to decide whether the span may change.
        /// </summary>
        private double _intialRoofWidth;
        /// <summary>
        /// When null, ConstrainPoint returns the pointer unchanged. Otherwise the pointer is
        /// clamped onto this segment after all snapping is done.
        /// </summary>
        private LineSeg _lineConstraint;
        /// <summary>
        /// ID of the footprint created by a copy in EndDrag. CreateEditHandleInfo uses it once in
        /// multi-op mode and then resets it to 0.
        /// </summary>
        private SktID _nextDoodadID;
        /// <summary>
        /// When true, RealDoc resolves to InterRealDoc, so lookups, levels and commits all use that
        /// document. EndDrag then also leaves _origObj on the source roof after a copy.
        /// </summary>
        public bool IsMultiOp;
        public bool IsMultiOpPrimaryOp;
        public Document InterRealDoc;//this is real doc for multi op
        #endregion

        #region Class Members AllowDrag

        /// <summary>
        /// While false, DragTo returns before touching any state, and EndDrag reports success
        /// without committing when the copy is not valid. UpdateMeasurement sets it to true before
        /// replaying a drag.
        /// </summary>
        public bool AllowDrag { get; set; }
        #endregion
        #region Constructors

        /// <summary>
        /// Starts with no edit mode and a drag marked valid. Both adjacent lines are preset to
        /// empty segments, so the two-element array can be indexed before GetEdgeMoveLines fills
        /// it.
        /// </summary>
        public EditDoodad(Document doc) : base(SKT_EP_TYPE.SKT_EPT_EDIT_DOODAD, doc)
        {
            _snapLines = new LineSegs();
            _editMode = EDIT_MODE.EM_INVALID;
            _lastDragValid = true;
            _roofSegs = null;
            _adjLines = new LineSeg[2];
            _adjLines[0] = LineSeg.Empty;
            _adjLines[1] = LineSeg.Empty;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Copies the document containing the edited object to a temporary document so that
        /// snapping can to an object can be performed.  It then sets the '_tempObj' to the copy
        /// of the original edited object in the temporary document.
        /// </summary>
        private void SetupTempObj()
        {
            SktID origObjID = _origObj.ID;
            // The whole chain up to the document is cloned, so snapping and validation see the
            // other objects too. IDs survive in the copy, which is why the original ID finds the
            // temporary object.
            _pTempDoc = _origObj.CloneUpParentChain<Document>(false);
            _tempObj = _pTempDoc.GetByID<EditableDoodad>(origObjID);
            if (_tempObj == null)
                return;

            // internal working view not clonned with the event handler fixup in the original obj's parent chain
            View view = RealDoc.GetView("--Internal Working View--");
            // Sent with new IDs into the temporary document; when the real document has no such
            // view, nothing is copied.
            view?.CloneWithNewIDs<View>(null).MoveUnder(_tempObj.Document);

            // Because && binds tighter than ||, this matches either a RefLine under a Roof2 or a
            // BULK_HEAD under a GROUPED_WALL. The grandparent is recopied keeping IDs, and the
            // lookup is repeated so _tempObj points into the recopied tree.
            if (_origObj.Parent.IsA(TypeID.RefLine) && _origObj.Parent.Parent.IsA(TypeID.Roof2) || _origObj.Parent.IsA(BULK_HEAD) && _origObj.Parent.Parent.IsA(GROUPED_WALL))
            {
                _tempObj.Parent.Parent.CopyFromKeepIDs(_origObj.Parent.Parent);
                _tempObj = _pTempDoc.GetByID<EditableDoodad>(origObjID);
                if (_tempObj == null)
                    return;
            }
            // For roof footprints, every adjacent roof except this one is cloned keeping IDs under
            // the temporary level, and the original roof's walls are cloned into the temporary
            // roof. The roof-width and adjacency logic during the drag then sees the same
            // neighbours as the real level.
            if (_origObj.IsA(TypeID.Roof2FP))
            {
                var roof = (StdRoof2)_origObj.Parent;
                SktIDs adjRoofs = roof.GetAdjRoofIDs();
                Level myLevel = _tempObj.GetLevel();
                foreach (SktID id in adjRoofs)
                {
                    if (id != roof.ID)
                    {
                        StdRoof2 adjRoof = roof.GetByID<StdRoof2>(id);
                        adjRoof?.CloneKeepIDs<StdRoof2>().MoveUnder(myLevel);
                    }
                }
                Base myRoof = _tempObj.Parent;
                if (myRoof.IsA(TypeID.Roof2))
                {
                    var myRoof2 = (StdRoof2)myRoof;
                    foreach (RoofWall wall in roof.GetWalls())
                    {
                        wall.CloneKeepIDs<RoofWall>().MoveUnder(myRoof2);
                    }
                }
                // Width before any change and the turret flag; DragTo reads both when deciding how
                // a drag may change the roof.
                _intialRoofWidth = roof.CalcWidth();
                _cornerMove = (roof.RoofType == Sketch.CoreEnumerations.RoofType.Turret);
            }
        }
        #endregion

        #region Override Edit Methods

        public bool SetupMove(SktID objID, SKT_EH_TYPE_ID ehType, int ehID)
        {
            // Discards any earlier session first, so a failed lookup leaves no temporary state
            // behind.
            Cleanup();

            if (!GetOrigObj(objID))
                return false;

            // ehID is stored as given: for an edge move it is the index of the edge's start
            // vertex, for any other handle type a vertex index.
            _editMode = (ehType == SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE) ? EDIT_MODE.EM_EDGE : EDIT_MODE.EM_POINT;
            _editIndex = ehID;
            SetupTempObj();
            // Control point 0's Z becomes the fixed elevation that DragTo puts on every dragged
            // point, unless the parent is a RefLine. SetupMeasurements runs after SetupTempObj
            // because the measurements are attached to _tempObj.
            PointD point = _origObj.GetControlPoint(0);
            _zValue = point.Z;
            SetupMeasurements();
            return true;
        }

        public override void BeginDrag(View view, ref PointD point)
        {
            // For an edge move, the edge direction and midpoint are taken before the first DragTo
            // changes the copy, and the slide lines are built from the untouched points.
            if (_editMode == EDIT_MODE.EM_EDGE)
            {
                LineSeg lineSeg = _tempObj.GetEdge(_editIndex);
                _edgeVec = lineSeg.GetVectorXY();
                _beginPt = lineSeg.GetMidPoint();
                GetEdgeMoveLines();
            }
            // Snap fans are built only for point edits on Doodad types; SnapPoint casts the copy
            // to DoodadLines.
            if (_editMode == EDIT_MODE.EM_POINT && _tempObj.IsA(TypeID.Doodad))
                SetupSnapPoints();

            // Applies the start position at once, so the copy and its measurements reflect the
            // handle before any motion.
            DragTo(view, ref point);

            // Break setup changed the point list and the edit index, so the measurements are
            // rebuilt against the new layout.
            if (_isBreak)
                SetupMeasurements();
        }

        public override void DragTo(View view, ref PointD point)
        {
            // With dragging disabled, neither validity flag is cleared, so EndDrag acts on
            // whatever the last allowed drag left behind.
            if (!AllowDrag)
                return;

            _lastDragValid = false;
            _editObjValid = false;

            // Every adjustment goes to tmp, and the caller's point is never written back through
            // the ref parameter.
            PointD tmp = point;

            bool isRoof = _tempObj.IsA(TypeID.Roof2FP);

            // snapping
            if (!SkipSnapping)
            {
                // Point drags snap to the neighbour fans only under ortho constraint and not for
                // turret scaling. Edge drags run the level snap lines, then, for roofs moved by
                // pointer, the exterior walls of the underlay, then parallel sides. Each later
                // snap can override an earlier one.
                if (!_cornerMove && IsOrthoConstrain() && _editMode == EDIT_MODE.EM_POINT)
                    SnapPoint(ref tmp);
                else if (_editMode == EDIT_MODE.EM_EDGE)
                {
                    PointD vector = _tempObj.GetEdge(_editIndex).GetVectorXY();
                    SnapToLevelSnapLine(view, vector, ref tmp);
                    // A null or false result counts as a pointer move, and only then is the roof
                    // edge pulled onto underlay walls.
                    bool? move = IsArrowKeyMove();
                    if (_tempObj.IsA(TypeID.Roof2FP))
                    {
                        if (!move.HasValue || !move.Value)
                            SnapToExteriorWalls(view, ref tmp);
                    }
                    SnapToParallelLines(view, vector, ref tmp);
                }
            }

            // Points under a RefLine are projected onto its face plane; all others are flattened
            // to the elevation recorded at setup.
            if (_origObj.Parent != null && _origObj.Parent.IsA(TypeID.RefLine))
                ((RefLine)_origObj.Parent).ProjectPtToFacePlane(ref tmp);

            else
                tmp = tmp.SetZ(_zValue);

            StdRoof2 theRoof = null;
            double oldWidth = -1, newWidth;
            // For a moved (not copied) roof footprint, the change is first tried on a clone with
            // new IDs. If the width changes while the span is locked, a turret's radius is locked,
            // or the roof cannot accept the new width, a tooltip appears and the drag returns with
            // the copy unchanged and marked invalid.
            if (isRoof)
            {
                theRoof = (StdRoof2)((Roof2FP)_tempObj).Roof;
                oldWidth = theRoof.CalcWidth();
                int side = theRoof.GetRidgeSide(tmp);

                if (!_isCopy)
                {
                    StdRoof2 testRoof = theRoof.CloneWithNewIDs<StdRoof2>(null);
                    testRoof.BaseElev = theRoof.BaseElev;
                    ApplyChanges(testRoof.GetFP(), tmp);
                    newWidth = testRoof.CalcWidth();
                    if (!SktMathExt.EQ(oldWidth, newWidth))
                    {
                        if (theRoof.IsPropertyLocked(RoofSpan) || (theRoof.RoofType == Sketch.CoreEnumerations.RoofType.Turret && theRoof.IsPropertyLocked(Radius))
                            || testRoof.SetPropsForNewWidth(_intialRoofWidth, side, true).Code != RC_OK)
                        {
                            ShowToolTip(RC.GetStr("ROOF_SPAN_CANNOT_BE_MODIFIED"), 5000);
                            return;
                        }
                    }
                }
            }

            // The line constraint runs after snapping, so a constrained handle stays on its
            // segment even when a snap target lies elsewhere.
            tmp = ConstrainPoint(tmp);
            ApplyChanges(_tempObj, tmp);

            // A moved roof is refused when its control-point bounding box is narrower than
            // DimDefs.MinRoofWidthHeight in X or in Y, or when RoofOn3rdPartyRoof reports a
            // conflict on its level. In multi-op mode that level is taken from RealDoc.
            if (isRoof && !_isCopy)
            {
                BoundingCube bc = _tempObj.GetControlPoints().GetBoundingCube();
                if (!bc.IsEmpty())
                {
                    if (bc.DeltaX < DimDefs.MinRoofWidthHeight || bc.DeltaY < DimDefs.MinRoofWidthHeight)
                        return;
                }
                Level roofLevel = _origObj.GetLevel();
                if (IsMultiOp)
                    roofLevel = RealDoc.GetLevelByID(roofLevel.ID);
                if (RoofOn3rdPartyRoof((StdRoof2)((Roof2FP)_tempObj).Roof, null, roofLevel))
                    return;
            }
            // An area dimension is refused when any roof or wireframe face contains all of its
            // points. Under a RefLine on a wall surface, it is also refused unless the surface
            // reports every point inside.
            if (_tempObj.IsA(AREA_DIM))
            {
                GeomD pts = _tempObj.GetControlPoints();
                List<PointsInPoly> tabCode = PtInPoly.AllPointsInRoofOrWireFrameFace(_origObj.GetLevel(), pts);
                bool inFaceArea = false;
                for (int i = 0; i < tabCode.Count; i++)
                {
                    if (tabCode[i] == PointsInPoly.ALL_IN_POLY)
                    {
                        inFaceArea = true;
                        break;
                    }
                }
                if (inFaceArea)
                    return;

                // fix for 49335: we can't allow an area measurements to cross wall surfaces
                if (_origObj.Parent.IsA(TypeID.RefLine))
                {
                    Base parent = ((RefLine)_origObj.Parent).Parent;
                    // only applies to wall surfaces
                    if (parent.IsA(TypeID.WallSurface) && !((WallSurface)parent).ArePtsInside(pts, false))
                        return;
                }
            }

            // Copies skip the Validate result. Only past this point are the two validity flags set
            // and the roof data or measurements refreshed.
            if (_tempObj.Validate().Code == RC_OK || _isCopy)
            {
                _lastDragValid = true;
                _editObjValid = true;
                if (_tempObj.IsA(TypeID.Roof2FP))
                {
                    // After an edge move, ShapeChanged may add or remove footprint points. If the
                    // count changed, the first index whose XY position differs is found. The edit
                    // index becomes the edge before that index when that edge's normalized
                    // direction equals the old edited side, or stays at the index otherwise.
                    // Example: with the first difference at 4 and edge 3 parallel to the old side,
                    // editing continues on edge 3.
                    if (_editMode == EDIT_MODE.EM_EDGE && !_isBreak)
                    {
                        int numPoints = _tempObj.GetNumControlPoints();
                        GeomD tmpPoints = _tempObj.GetControlPoints();
                        _tempObj.ShapeChanged();
                        if (numPoints != _tempObj.GetNumControlPoints())
                        {
                            SetupMeasurements();
                            // Roof segment is constrained to change only in plan by the math above.  The Z position will never change.
                            int i = 0;
                            for (; i < _tempObj.GetNumControlPoints(); i++)
                            {
                                PointD oldPoint = tmpPoints.GetPoint(i);
                                PointD newPoint = _tempObj.GetControlPoint(i);
                                if (!oldPoint.IsEqualByDistanceXY(newPoint))
                                    break;
                            }
                            PointD sideVec = tmpPoints.GetSideVectorXY(_editIndex);
                            int prevIdx = _tempObj.CircIndex(i - 1);
                            PointD prevSide = _tempObj.GetEdgeVector((uint)prevIdx);
                            prevSide = prevSide.NormalizeXY();
                            _editIndex = sideVec == prevSide ? prevIdx : i;
                            // Slide lines are rebuilt from the new neighbours: index 0 runs along
                            // the edge before the edited one from its start, and index 1 along the
                            // edge after it, so later MoveEdge calls intersect the current shape.
                            prevIdx = _tempObj.CircIndex(_editIndex - 1);
                            PointD p = _tempObj.GetControlPoint(prevIdx);
                            PointD other = _tempObj.GetEdgeVector((uint)prevIdx) + p;
                            _adjLines[0] = new LineSeg(p, other);
                            prevIdx = _tempObj.CircIndex(_editIndex + 1);
                            p = _tempObj.GetControlPoint(prevIdx);
                            other = _tempObj.GetEdgeVector((uint)prevIdx) + p;
                            _adjLines[1] = new LineSeg(p, other);
                        }
                    }

                    // Shed roofs are marked dirty. A moved roof then recalculates its properties
                    // from the width it had before this drag step, on the ridge side of the
                    // pointer.
                    if (_tempObj.Parent is StdRoof2 tempRoof)
                    {
                        if (tempRoof.RoofType == Sketch.CoreEnumerations.RoofType.Shed)
                            tempRoof.Dirty = true; //see PrSetSlopeUSDA()
                        if (!_isCopy)
                            tempRoof.SetPropsForNewWidth(oldWidth, tempRoof.GetRidgeSide(tmp), false);
                    }
                }
                else
                    ApplyChanges(_tempObj, tmp);

                // The level's roof surfaces are regenerated from the copy before measurements
                // refresh, so the displayed values match the new shape.
                if (isRoof)
                    Roof2.UpdateRoofSurfaces(_tempObj.GetLevel(), true, false, true, false);

                _measurements.Update();
            }
        }

        public override bool EndDrag(View view, ref PointD point)
        {
            // The release point goes through the same checks as any drag. A refused or disallowed
            // final position skips the commit and returns true only when dragging was disabled.
            DragTo(view, ref point);
            if (!_editObjValid)
                return !AllowDrag;

            double targetSlope = 0;
            StdRoof2 roof2 = null;
            Level level = _origObj.GetLevel();
            SktID modGroupId = 0;

            // In multi-op mode the footprint is looked up again by ID in InterRealDoc, since
            // _origObj belongs to the main document.
            EditableDoodad origRoof2FP = _origObj;
            if (IsMultiOp && _origObj.IsA(TypeID.Roof2FP))
            {
                origRoof2FP = RealDoc.GetByID<Roof2FP>(_origObj.ID);
            }

            if (origRoof2FP == null)
                return false;

            if (origRoof2FP.IsA(TypeID.Roof2FP))
            {
                if (IsMultiOp)
                {
                    level = RealDoc.GetLevelByID(level.ID);
                    if (level == null)
                        return false;
                }
                roof2 = (StdRoof2)origRoof2FP.Parent;
                if (roof2 == null)
                    return false;

                // A target slope is computed only when copying. Gable, hip, Dutch hip and mansard
                // roofs use the slope on the ridge side of the release point, shed and flat roofs
                // use side 0, and any other type keeps 0.
                switch (roof2.RoofType)
                {
                    case Sketch.CoreEnumerations.RoofType.Gable:
                    case Sketch.CoreEnumerations.RoofType.Hip:
                    case Sketch.CoreEnumerations.RoofType.DutchHip:
                    case Sketch.CoreEnumerations.RoofType.Mansard:
                        if (_isCopy)
                            targetSlope = roof2.CalcSlope(roof2.GetRidgeSide(point));
                        break;
                    case Sketch.CoreEnumerations.RoofType.Shed:
                    case Sketch.CoreEnumerations.RoofType.Flat:
                        if (_isCopy)
                            targetSlope = roof2.CalcSlope(0);
                        break;
                }
            }
            // A copy never touches the source: the source's parent is cloned with new IDs, moved
            // under the level, and its first editable child becomes the commit target. The source
            // roof's group ID is kept for combining the copy into that group later.
            if (_isCopy)
            {
                Base pBase = origRoof2FP.Parent.CloneWithNewIDs<Base>(null);
                EditableDoodad eObj = pBase.GetFirstChildOfType<EditableDoodad>();
                if (eObj == null)
                    return false;

                if (_origObj.IsA(TypeID.Roof2FP))
                {
                    modGroupId = ((Dimensioned)((StdRoof2)origRoof2FP.Parent).GetGroup()).ID; //copy of CopyDoodad::PrDuplicatePrimaryRoof2() + oldGrpId
                }
                pBase.MoveUnder(level);
                origRoof2FP = eObj;

                if (origRoof2FP.IsA(TypeID.Roof2FP))
                {
                    roof2 = (StdRoof2)origRoof2FP.Parent;
                    _nextDoodadID = eObj.ID;
                }
            }

            // An annotation rectangle with an underlay image has its new image rectangle computed
            // from the edited corners and sent to the UI, and its image cache is cleared before
            // the scale signs are set.
            if (_origObj.IsA(TypeID.AnnoRectNew))
            {
                var recOrig = (AnnoRectNew)_origObj;
                if (recOrig.HasUnderLayImage &&
                    recOrig.GetImageResizeRect(_tempObj.GetControlPointsAsPoly(),
                   out Rect imgRectNew, _tempObj))
                {
                    SendBusiToUINotification(RESIZE_IMPORTED_UNDERLAY_IMAGE, new List<object>
                       {(object) recOrig.UnderLayImageID, imgRectNew});

                    recOrig.ClearImageCache();

                    // the rectangle can be upside down. We must keep the correct signs in this case!
                    Polygon origPoly = _origObj.GetControlPointsAsPoly();
                    Polygon editPoly = _tempObj.GetControlPointsAsPoly();
                    // The per-pixel scales are negated on the copy based on the original's signs.
                    // When the winding flipped and EditIndex is even, a positive X and a negative
                    // Y are negated; with an odd index the axes swap roles. Example: with the copy
                    // holding the original's values X=2 and Y=-2, an even index gives X=-2 and
                    // Y=2.
                    if (origPoly.IsCWXY() != editPoly.IsCWXY())
                    {
                        if (EditIndex % 2 == 0)
                        {
                            if (recOrig.UnderLayImageSkuPerPixelX > 0.0)
                                ((AnnoRectNew)_tempObj).UnderLayImageSkuPerPixelX *= -1;
                            if (recOrig.UnderLayImageSkuPerPixelY < 0.0)
                                ((AnnoRectNew)_tempObj).UnderLayImageSkuPerPixelY *= -1;
                        }
                        else
                        {
                            if (recOrig.UnderLayImageSkuPerPixelY > 0.0)
                                ((AnnoRectNew)_tempObj).UnderLayImageSkuPerPixelY *= -1;
                            if (recOrig.UnderLayImageSkuPerPixelX < 0.0)
                                ((AnnoRectNew)_tempObj).UnderLayImageSkuPerPixelX *= -1;
                        }
                    }
                    else
                    {
                        if (recOrig.UnderLayImageSkuPerPixelY < 0.0)
                            ((AnnoRectNew)_tempObj).UnderLayImageSkuPerPixelY *= -1;
                        if (recOrig.UnderLayImageSkuPerPixelX < 0.0)
                            ((AnnoRectNew)_tempObj).UnderLayImageSkuPerPixelX *= -1;
                    }
                    // Control point 0 of the edited copy becomes the image position, so the image
                    // follows the rectangle's first corner.
                    PointD point0 = _tempObj.GetControlPoint(0);
                    ((AnnoRectNew)_tempObj).UnderLayImagePos = point0;
                }
            }

            // Geometry and properties of the copy replace the target's while the target keeps its
            // own IDs, so references to it stay valid.
            origRoof2FP.CopyFromKeepIDs(_tempObj);

            // Ridges and eave heights come from the temporary roof. For a move, understructure
            // polygons are replaced with the temporary roof's, so they are neither lost nor
            // duplicated.
            if (roof2 != null)
            {
                roof2.CopyFromRidges((StdRoof2)_tempObj.Parent);
                roof2.CopyFromEaveHeights((StdRoof2)_tempObj.Parent);
                if (!_isCopy)
                {
                    //CopyFromKeepIDs would have cleared it if there were no break points.
                    //If there are break points, then it will already be copied
                    roof2.DeleteChildrenByType(UNDERSTRUCT_POLY);
                    roof2.CopyChildrenByType(_tempObj.Parent, UNDERSTRUCT_POLY);
                }
            }

            // The point count is taken before ShapeChanged, so a later difference can trigger
            // Cleanup of the now stale edit index.
            int cnt = origRoof2FP.GetNumControlPoints();
            Result result;
            if (origRoof2FP.IsA(TypeID.Roof2FP))
            {
                // The footprint is reversed when it does not wind clockwise in XY.
                result = ((Roof2FP)origRoof2FP).ShapeChanged(false);
                if (!origRoof2FP.GetControlPointsAsPoly().IsCWXY())
                    origRoof2FP.Reverse();
                // Finishing a copy: eave heights are stored relative to the level floor, so an
                // eave at 3000 on a floor at 500 becomes 2500 on both sides. The label is
                // auto-positioned and faces and walls get unique names.
                if (_isCopy && roof2 != null)
                {
                    roof2 = (StdRoof2)origRoof2FP.Parent;
                    if (roof2 == null)
                        return false;

                    if (_eaveHeight != 0)
                    {
                        roof2.SetEaveHeight(Roof2.Side.A, _eaveHeight - level.FloorElev);
                        roof2.SetEaveHeight(Roof2.Side.B, _eaveHeight - level.FloorElev);
                    }
                    // The footprint is re-read from the roof. Outside multi-op, _origObj moves to
                    // it, so the handle and later edits follow the copy.
                    origRoof2FP = roof2.GetFP();
                    if (!IsMultiOp)
                        _origObj = origRoof2FP;
                    roof2.GetLabel().IsAutoPosition = true;
                    roof2.GiveFacesUniqueNames(false, null);

                    foreach (RoofWall wall in roof2.GetWalls())
                        roof2.FixWallName(wall, false);
                }

                // The new roof's orientation is the copied edge's vector turned 90 degrees, with
                // the direction chosen by the footprint's winding.
                if (_orientPerp && roof2 != null)
                {
                    PointD vec = _tempObj.GetEdge(_editIndex).GetVector();
                    Polygon poly = roof2.GetFPPoly();
                    vec = vec.RotateXY(poly.IsCWXY() ? Angle.Turn.Neg90_0 : Angle.Turn.Deg90_0);
                    roof2.Orientation = vec;
                }

                //win PrEndMove.C Bldg_EndMoveOrCopyRoof2()
                if (_isCopy && level != null && roof2 != null)
                {
                    // Property locks are cleared so the copied slope can be applied, and hip-type
                    // roofs get their hip slope set first. The cleared name is made unique on the
                    // level, and the roof is inserted as a grouping element and combined into a
                    // subgroup under the source roof's group ID.
                    roof2.ClearRoofPropLocks();
                    switch (roof2.RoofType)
                    {
                        case Sketch.CoreEnumerations.RoofType.Hip:
                        case Sketch.CoreEnumerations.RoofType.DutchHip:
                        case Sketch.CoreEnumerations.RoofType.Mansard:
                            roof2.SetHipSlope(1, 0);
                            break;
                    }
                    roof2.SetSlopeIgnoreLocks(targetSlope);
                    roof2.Name = string.Empty;
                    level.MakeNamesUnique(roof2, true, true);
                    level.InsertGroupingElement(roof2);
                    SubGroup subGroup = new SubGroup(level);
                    SktIDs grpIDs = new SktIDs();
                    roof2.SetMainGroupID(0);
                    grpIDs.Add(roof2.ID);
                    subGroup.Combine(grpIDs, modGroupId, 0u, true, false, IsMultiOp);
                    // On sloped types, walls lying fully inside the new footprint and running
                    // opposite to the copied edge's vector (held in color) get an overhang offset
                    // of 0.
                    if (roof2.RoofType != Sketch.CoreEnumerations.RoofType.Shed && roof2.RoofType != Sketch.CoreEnumerations.RoofType.Flat)
                    {
                        LineSeg seg = _tempObj.GetEdge(_editIndex);
                        if (seg != null)
                        {
                            Polygon roofPoly = roof2.GetFPPoly();
                            PointD color = seg.GetVector();
                            foreach (RoofWall wall in roof2.GetWalls())
                            {
                                LineSeg wallLine = wall.DisplayLine;
                                if (wallLine != null)
                                {
                                    PointD wp0 = wallLine.P0;
                                    PointD wp1 = wallLine.P1;
                                    if (roofPoly.IsPtInside(wp0) && roofPoly.IsPtInside(wp1))
                                    {
                                        if (wallLine.GetVector().IsOpposite(color))
                                            wall.OverhangOffset = 0;
                                    }
                                }
                            }
                        }
                    }
                    roof2.UpdateLabelPosition();
                }
            }
            else
                result = origRoof2FP.ShapeChanged();

            // RC_RET_FPIND carries an edge index as a decimal string in Desc, and the edit
            // restarts as an edge move on that index; a non-numeric Desc makes Convert.ToInt32
            // throw. Otherwise a changed point count ends the session through Cleanup.
            if (result.Code == RC_RET_FPIND)
            {
                int index = Convert.ToInt32(result.Desc);
                SetupMove(_origObj.ID, SKT_EHT_EDGE_MOVE, index);
            }
            else if (origRoof2FP.GetNumControlPoints() != cnt)
                Cleanup();

            RealDoc.SetModified(true);
            return true;
        }

        public override void DisplayDrag(DisplayParams dp)
        {
            if (_tempObj != null)
            {
                // Drawing happens only between the engine's immediate-mode capture calls, showing
                // the edited copy rather than the original.
                dp.engine.BeginImmediateModeCapture();
                _tempObj.PlanDisplay(dp);
                dp.engine.EndImmediateModeCapture();
            }

        }

        public override bool IsOrthoConstrain()
        {
            // Annotation rectangles, ellipses and lines report no ortho constraint, so DragTo
            // never runs SnapPoint for them.
            TypeID tid = (_tempObj != null) ? _tempObj.SketchType : TypeID.None;
            if (tid == TypeID.AnnoRectNew || tid == TypeID.AnnoRectNew
                || tid == TypeID.AnnoEllipse || tid == TypeID.AnnoLineNew)
                return false;
            return base.IsOrthoConstrain();
        }

        public override bool UpdateMeasurement(View view, Measurement pMsr, double newValue, bool is3D, bool trial)
        {
            bool retVal = false;
            // Only linear measurements can be edited here; every other measurement type returns
            // false with nothing changed.
            if (pMsr.GetMsrType() == SKT_MSR_TYPE.MMT_LINEAR)
            {
                StdRoof2 roof2 = null;

                Level level = _origObj.GetLevel();
                if (IsMultiOp)
                    level = RealDoc.GetLevelByID(level.ID);

                if (level == null)
                    return false;

                if (_origObj.IsA(TypeID.Roof2FP))
                {
                    if (IsMultiOp)
                    {
                        var froonf2 = (StdRoof2)_origObj.Parent;
                        roof2 = RealDoc.GetByID<StdRoof2>(froonf2.ID);

                    }
                    else
                        roof2 = (StdRoof2)_origObj.Parent;
                    if (roof2 == null)
                        return false;
                }

                // When the measurement belongs to a Roof2, the roof applies the value itself. A
                // validation failure shows a tooltip, and success restarts the edit with the same
                // mode and index so the copy matches the new roof.
                if (roof2 != null && pMsr.GetObj() is Base msrObj && msrObj.IsA(TypeID.Roof2))
                {
                    Result res = roof2.MeasurementEdit((LinearMeasurement)pMsr, newValue, is3D);
                    if (res.Code == RC_VALIDATION_FAILED)
                    {
                        ShowToolTip(RC.GetStr("ROOF_DIM_CANNOT_BE_MODIFIED"), 5000);
                        return false;
                    }
                    if (res.Code == RC_OK)
                    {
                        SetupMove(_origObj.ID, ((_editMode == EDIT_MODE.EM_EDGE) ? SKT_EHT_EDGE_MOVE : SKT_EHT_POINT_MOVE), _editIndex);
                        UIExchangeFromSketch();
                        return true;
                    }
                    return false;
                }

                // Other linear values are applied by replaying a drag to a computed point.
                // Dragging is enabled first so the replayed DragTo is not ignored.
                AllowDrag = true;
                if (_editMode == EDIT_MODE.EM_EDGE)
                    retVal = UpdateEdgeMoveLinear(view, (LinearMeasurement)pMsr, newValue, is3D);
                else
                    retVal = UpdatePointMoveLinear(view, (LinearMeasurement)pMsr, newValue);

                // After the replay, the level is marked dirty. A roof with a valid copy still
                // present, because EndDrag may have run Cleanup, then gets its surfaces, dependent
                // objects, algorithms, label and grouping refreshed, using the move from _beginPt
                // to the edited edge's new midpoint.
                level.Dirty = true;
                if (roof2 != null) // has roof2
                {
                    if (_editObjValid && _tempObj != null)
                    {
                        Document doc = level.Document;
                        Roof2.UpdateRoofSurfaces(level, true, true, true, true); // win 19946
                        PointD end = _tempObj.GetEdge(_editIndex).GetMidPoint();
                        PointD vec = Vector.NormalizedVectorXY(_beginPt, end);
                        roof2.UpdateObjects(_editMode == EDIT_MODE.EM_POINT, vec, out _);
                        level.Cleanup();
                        new UpdateAlgorithmProcessor().Process(level);
                        roof2.UpdateLabelPosition();
                        roof2.UpdateGrouping(false);
                        doc.SetModified(true);
                        UIExchangeFromSketch();
                    }
                }

                // Area dimensions make the host recalculate quantities for the group that owns the
                // dimensioned parent.
                if (_origObj.IsA(AREA_DIM))
                {
                    IHost host = _origObj.Host;
                    if (_origObj.Parent is Dimensioned dim)
                    {
                        Group group = dim.GetGroup();
                        GroupingElement el = new GroupingElement();
                        group.InitializeGrpElem(el);
                        host.RecalculateAllQuantities(el);
                        UIExchangeFromSketch();
                    }
                }

                // Fix for #69344.
                level.GetGroup().UpdateGrouping(false);
            }

            return retVal;
        }
        #endregion

        #region Private Edit Methods

        private bool GetOrigObj(SktID id)
        {
            // The ID is resolved in RealDoc. A hit that is itself an editable doodad is used
            // directly; otherwise its first editable-doodad child is used, and a parent without
            // one makes the lookup fail.
            _origObj = null;
            Base obj = RealDoc.GetByID<Base>(id);
            if (obj.IsA(TypeID.EditableDoodad))
                _origObj = obj as EditableDoodad;
            else if (obj.HasChildren())
                _origObj = obj.GetFirstChildOfType<EditableDoodad>();

            return _origObj != null;
        }

        private void DoEdgeCopy(Break pBreak, int ehID)
        {
            // Roof footprints take the break segment; other types take the copy's current edited
            // edge.
            LineSeg seg = _origObj.IsA(TypeID.Roof2FP) ? _roofSegs : _tempObj.GetEdge(_editIndex);

            PointD p0, p1;
            // ehID chooses the piece to copy: 1 runs from the segment start to the first break
            // position, 3 between the two break positions, and 4 from the second break position to
            // the segment end. Min and Max order the break parameters regardless of how they are
            // stored, and any other ID collapses both ends to the origin.
            if (pBreak != null)
            {
                double startT = pBreak.GetStartT();
                double endT = pBreak.GetEndT();
                switch (ehID)
                {
                    case 1:
                        p0 = seg.P0;
                        p1 = seg.GetPointByT(Math.Min(startT, endT));
                        break;
                    case 3:
                        p0 = seg.GetPointByT(Math.Min(startT, endT));
                        p1 = seg.GetPointByT(Math.Max(startT, endT));
                        break;
                    case 4:
                        p0 = seg.GetPointByT(Math.Max(startT, endT));
                        p1 = seg.P1;
                        break;
                    default:
                        p0 = PointD.Origin;
                        p1 = PointD.Origin;
                        break;
                }
            }
            else
            {
                p0 = seg.P0;
                p1 = seg.P1;
            }

            // The copy starts as a zero-width quad p0, p1, p1, p0 with the edit on edge 0, so
            // dragging edge 0 pulls out a rectangle from the copied piece.
            _tempObj.ClearControlPoints();
            _tempObj.AddControlPoint(p0);
            _tempObj.AddControlPoint(p1);
            _tempObj.AddControlPoint(p1);
            _tempObj.AddControlPoint(p0);
            _editIndex = 0;

            // Roof copies get a real initial depth and elevation. In multi-op mode the roof is
            // read from RealDoc, and a missing roof leaves the zero-width quad.
            if (_origObj.IsA(TypeID.Roof2FP))
            {
                Roof2 roof = ((Roof2FP)_origObj).Roof;
                if (IsMultiOp)
                    roof = RealDoc.GetByID<StdRoof2>(roof.ID);
                if (roof == null)
                    return;

                if (roof.IsA(TypeID.Roof2))
                {
                    var stdRoof = (StdRoof2)roof;
                    switch (stdRoof.RoofType)
                    {
                        case Sketch.CoreEnumerations.RoofType.Hip:
                        case Sketch.CoreEnumerations.RoofType.Mansard:
                        case Sketch.CoreEnumerations.RoofType.DutchHip:
                        case Sketch.CoreEnumerations.RoofType.Shed:
                        case Sketch.CoreEnumerations.RoofType.Flat:
                        case Sketch.CoreEnumerations.RoofType.HalfHip:
                            // Hip, mansard, Dutch hip, shed, flat and half-hip roofs use the lower
                            // of the two endpoint Zs as eave height; other types take the lowest
                            // face height found along the copied points.
                            _eaveHeight = p0.Z < p1.Z ? p0.Z : p1.Z;
                            break;
                        default:
                            _eaveHeight = GetMinEaveHeight(stdRoof, _tempObj);
                            break;
                    }

                    PointD segVec = seg.GetVectorXY();
                    PointD orient = stdRoof.Orientation.Normalize();
                    // When the copied edge is not perpendicular to the roof orientation (shed and
                    // flat excluded), the quad is extended from the edge towards a ridge line.
                    // That line is placed on side 1 of the outer rectangle at the ridge position:
                    // index 1 for gambrel, 7 for half-hip, 0 otherwise.
                    if (!segVec.IsRightAngleTo(orient) && stdRoof.RoofType != Sketch.CoreEnumerations.RoofType.Shed && stdRoof.RoofType != Sketch.CoreEnumerations.RoofType.Flat)
                    {
                        Polygon fpPoly = roof.GetFPPoly();
                        GeomD outerRect = stdRoof.CalcOuterRect(fpPoly);
                        LineSeg side = outerRect.GetSide(1);
                        int ridgeIdx = 0;
                        if (stdRoof.RoofType == Sketch.CoreEnumerations.RoofType.Gambrel)
                            ridgeIdx = 1;
                        else if (stdRoof.RoofType == Sketch.CoreEnumerations.RoofType.HalfHip)
                            ridgeIdx = 7;
                        double ridgeDist = side.GetLength() * stdRoof.GetRidgePosition(ridgeIdx);
                        LineSeg ridgeLine = new LineSeg(side.P0 + side.GetVectorXY() * ridgeDist, orient, 1524.0);
                        PointD snap0 = ridgeLine.SnapPointXY(p0, 1e-06);
                        PointD snap1 = ridgeLine.SnapPointXY(p1, 1e-06);
                        // Depth is the nearer endpoint's distance to the ridge line minus a fixed
                        // 127. Example: distances 2000 and 2500 give a depth of 1873, applied
                        // along the edge direction turned minus 90 degrees.
                        double offset = Math.Min(snap1.Distance2D(p1), snap0.Distance2D(p0)) - 127.0;
                        PointD offsetVec = segVec.RotateXYMinus90() * offset;
                        _tempObj.ClearControlPoints();
                        _tempObj.AddControlPoint(p0);
                        _tempObj.AddControlPoint(p1);
                        PointD p2 = p1 + offsetVec;
                        PointD p3 = p0 + offsetVec;
                        _tempObj.AddControlPoint(p2);
                        _tempObj.AddControlPoint(p3);
                    }
                    else
                    {
                        // Otherwise, rays perpendicular to the edge from each endpoint are
                        // intersected with the outer rectangle's midlines, trying the 0-2 midline
                        // first and then the 1-3 one. Each hit keeps the Z of its own endpoint.
                        Polygon fpPoly = roof.GetFPPoly();
                        GeomD outerRect = stdRoof.CalcOuterRect(fpPoly);
                        PointD mid0 = outerRect.GetSideMidPoint(0);
                        PointD mid1 = outerRect.GetSideMidPoint(1);
                        PointD mid2 = outerRect.GetSideMidPoint(2);
                        PointD mid3 = outerRect.GetSideMidPoint(3);
                        LineSeg midLine02 = LineSeg.CreateExtended(mid0, mid2, 1.524e+06, LineSeg.ExtendDirection.Both);
                        LineSeg midLine13 = LineSeg.CreateExtended(mid1, mid3, 1.524e+06, LineSeg.ExtendDirection.Both);
                        _tempObj.ClearControlPoints();
                        _tempObj.AddControlPoint(p0);
                        _tempObj.AddControlPoint(p1);
                        PointD perp = segVec.RotateXY90();
                        perp *= 1524.0;
                        PointD hit0 = PointD.Origin;
                        PointD hit1 = PointD.Origin;
                        for (int i = 0; i < 2; i++)
                        {
                            PointD start = i == 0 ? p1 : p0;
                            PointD end = start + perp;
                            LineSeg ray = LineSeg.CreateExtended(start, end, 1.524e+06, LineSeg.ExtendDirection.Both);
                            PointD hit;
                            uint flags;
                            bool parallel;
                            if (!ray.IntersectsXY(midLine02, out flags, out parallel, out hit))
                                ray.IntersectsXY(midLine13, out flags, out parallel, out hit);
                            hit = hit.SetZ(i == 0 ? p1.Z : p0.Z);
                            if (i == 0)
                                hit1 = hit;
                            else
                                hit0 = hit;
                        }
                        // Far corners are placed half the edge length along each ray when both lie
                        // inside the footprint; otherwise the midline hits themselves are used.
                        // Example: a 4000 edge gives corners 2000 in.
                        double halfLen = p0.Distance2D(p1) * 0.5;
                        PointD pt1 = p1.Translate(PointD.VectorXY(p1, hit1), halfLen);
                        PointD pt0 = p0.Translate(PointD.VectorXY(p0, hit0), halfLen);
                        if (fpPoly.IsPtInside(pt1) && fpPoly.IsPtInside(pt0))
                        {
                            _tempObj.AddControlPoint(pt1);
                            _tempObj.AddControlPoint(pt0);
                        }
                        else
                        {
                            _tempObj.AddControlPoint(hit1);
                            _tempObj.AddControlPoint(hit0);
                        }
                    }
                    _orientPerp = true;
                }
                // All four points are flattened to the chosen eave height. _isCopy is set even for
                // non-roof objects, so EndDrag always takes the copy path after this.
                _tempObj.SetZs(_eaveHeight);
            }
            _isCopy = true;
        }

        private void AddBreakPoints(Break brk, int ehID)
        {
            // Break parameters are ordered so p0 is always the one nearer the segment start. For
            // roofs the break segment is measured, and the inserted points take control point 0's
            // Z.
            double startT = brk.GetStartT();
            double endT = brk.GetEndT();
            bool isRoof = _origObj.IsA(TypeID.Roof2FP);
            LineSeg seg = isRoof ? _roofSegs : _tempObj.GetEdge(_editIndex);

            PointD p0 = seg.GetPointByT(Math.Min(startT, endT));
            PointD p1 = seg.GetPointByT(Math.Max(startT, endT));
            if (isRoof)
            {
                PointD cp = _origObj.GetControlPoint(0);
                p0 = p0.SetZ(cp.Z);
                p1 = p1.SetZ(cp.Z);
            }

            // ehID chooses the points inserted after the edit vertex and where the edit index
            // lands. Doubled points leave zero-length edges, so the dragged piece can separate
            // from its neighbours. Example: with index 2 and ehID 3, indices 3 to 6 become p0, p0,
            // p1, p1 and the index becomes 4, the edge from p0 to p1. For ehID 5 the index wraps
            // onto the vertex that ended the original edge.
            switch (ehID)
            {
                case 0:
                    _tempObj.InsertControlPoint(_editIndex + 1, p0);
                    break;
                case 1:
                    _tempObj.InsertControlPoint(_editIndex + 1, p0);
                    _tempObj.InsertControlPoint(_editIndex + 2, p0);
                    break;
                case 2:
                    _tempObj.InsertControlPoint(_editIndex + 1, p0);
                    _editIndex++;
                    break;
                case 3:
                    _tempObj.InsertControlPoint(_editIndex + 1, p0);
                    _tempObj.InsertControlPoint(_editIndex + 2, p0);
                    _tempObj.InsertControlPoint(_editIndex + 3, p1);
                    _tempObj.InsertControlPoint(_editIndex + 4, p1);
                    _editIndex += 2;
                    break;
                case 4:
                    _tempObj.InsertControlPoint(_editIndex + 1, p1);
                    _tempObj.InsertControlPoint(_editIndex + 2, p1);
                    _editIndex += 2;
                    break;
                case 5:
                    _tempObj.InsertControlPoint(_editIndex + 1, p1);
                    _editIndex = _tempObj.CircIndex(_editIndex + 2);
                    break;
            }
        }

        private void SetupMeasurements()
        {
            // The list is rebuilt from scratch, and annotation lines get no measurements at all.
            _measurements.Clear();
            if (_tempObj.IsA(TypeID.AnnoLineNew))
                return;

            // Neighbours wrap around, so editing index 0 of a 5-point shape measures edge 4 as the
            // previous one.
            int prevIdx = _tempObj.CircIndex(_editIndex - 1);
            int nextIdx = _tempObj.CircIndex(_editIndex + 1);
            // A roof footprint outside a break measures the edge before the handle and either the
            // edge after it (edge mode) or the edited edge itself (point mode), using the
            // footprint's own measurement IDs.
            if (_tempObj.IsA(TypeID.Roof2FP) && _tempObj.Parent != null)
            {
                var roofFP = (Roof2FP)_tempObj;
                if (!_isBreak)
                {
                    _measurements.Add(new LinearMeasurement(_tempObj, (MSR_TYPE)(int)roofFP.GetEdgeMeasurementID((uint)prevIdx), _tempObj.Document));
                    _measurements.Add(new LinearMeasurement(_tempObj, (MSR_TYPE)(int)roofFP.GetEdgeMeasurementID((uint)(_editMode == EDIT_MODE.EM_EDGE ? nextIdx : _editIndex)), _tempObj.Document));
                    _measurements.SetEditable(true);
                }

                Roof2 roof = roofFP.Roof;
                // Edge moves and turrets refresh the roof shape and the level surfaces first,
                // because the segment measurements come from the regenerated physical segments.
                if (_editMode == EDIT_MODE.EM_EDGE || roof.RoofType == Sketch.CoreEnumerations.RoofType.Turret)
                {
                    Roof2 parentRoof = (Roof2)_tempObj.Parent;
                    roof.SetDirty();
                    roofFP.ShapeChanged(_isBreak);
                    _tempObj.GetLevel().UpdateSurfaces();

                    if (roof.RoofType != Sketch.CoreEnumerations.RoofType.Turret)
                    {
                        _measurements.SetEditable(true);
                        GeomD segList = roofFP.GetPhysicalSegList(prevIdx);
                        // segIdx picks the last segment of the previous edge's list, taken as
                        // point pairs: 6 points give 3 segments and segIdx 2. A segment whose
                        // point at segIdx is a hip point is shown but locked.
                        int segIdx = segList.Count / 2 - 1;
                        List<PointD> hipPoints = ((StdRoof2)parentRoof).GetHipPoints();
                        if (segIdx >= 0)
                        {
                            var prevMsr = new LinearMeasurement(_tempObj, (MSR_TYPE)(int)roofFP.GetSegMeasurementID((uint)prevIdx, (uint)segIdx), _tempObj.Document);
                            prevMsr.SetEditable(true);
                            if (segList.Count > 2)
                            {
                                PointD segPt = segList[segIdx];
                                if (hipPoints.Contains(segPt.NoZ()))
                                    prevMsr.SetEditable(false);
                            }
                            _measurements.Add(prevMsr);
                        }

                        // The next edge's first segment is measured too. Its list is flattened
                        // before the hip test, since the hip points are compared without Z.
                        var nextMsr = new LinearMeasurement(_tempObj, (MSR_TYPE)(int)roofFP.GetSegMeasurementID((uint)nextIdx, 0u), _tempObj.Document);
                        nextMsr.SetEditable(true);
                        GeomD nextSegList = roofFP.GetPhysicalSegList(nextIdx);
                        if (nextSegList.Count > 2 && segIdx >= 0)
                        {
                            nextSegList.SetZs(0);
                            PointD segPt = nextSegList.GetPoint(segIdx);
                            if (hipPoints.Contains(segPt))
                                nextMsr.SetEditable(false);
                        }
                        _measurements.Add(nextMsr);
                    }

                    // Every measurement of the parent roof is added after its own standard
                    // initialisation, so roof dimensions can be edited alongside the handle.
                    var roofMsrs = new Measurements();
                    parentRoof.GetMeasurements(roofMsrs, uint.MaxValue, false);
                    roofMsrs.StandardInit(false, false);
                    for (int i = 0; i < roofMsrs.Count; i++)
                    {
                        Measurement msr = roofMsrs[i];
                        _measurements.Add(msr);
                    }
                }
            }
            else if (_tempObj.IsA(AREA_DIM))
            {
                // Area dimensions do not wrap: the previous edge is measured only when the edit
                // index is at least 1.
                uint prevMsrID = (uint)prevIdx;
                uint nextMsrID = (uint)(_editMode == EDIT_MODE.EM_EDGE ? nextIdx : _editIndex);
                if (_editIndex - 1 >= 0)
                {
                    var prevMsr = new LinearMeasurement(_tempObj, (MSR_TYPE)(int)prevMsrID, _tempObj.Document);
                    prevMsr.SetEditable(true);
                    _measurements.Add(prevMsr);
                }

                // The next edge is measured for 2-point dimensions or when the edit's end index is
                // still inside the list. Example: 4 points in point mode at index 3 gives an end
                // index of 4, so no next measurement.
                uint lastIdx = (uint)(_editIndex + (_editMode == EDIT_MODE.EM_EDGE ? 2 : 1));
                if (_tempObj.GetNumControlPoints() == 2 || lastIdx < _tempObj.GetNumControlPoints())
                {
                    var nextMsr = new LinearMeasurement(_tempObj, (MSR_TYPE)(int)nextMsrID, _tempObj.Document);
                    nextMsr.SetEditable(true);
                    _measurements.Add(nextMsr);
                }
            }
            else
            {
                // Other types get the previous edge plus either the next edge (edge mode) or the
                // edited edge (point mode), both editable.
                var msr = new LinearMeasurement(_tempObj, (MSR_TYPE)prevIdx, _tempObj.Document);
                msr.SetEditable(true);
                _measurements.Add(msr);
                msr = new LinearMeasurement(_tempObj, (MSR_TYPE)(_editMode == EDIT_MODE.EM_EDGE ? nextIdx : _editIndex), _tempObj.Document);
                msr.SetEditable(true);
                _measurements.Add(msr);
            }

            // Angles are added only for point edits on Doodad types, after the linear ones are
            // initialised.
            _measurements.StandardInit(false);
            if (_editMode == EDIT_MODE.EM_POINT && _tempObj.IsA(TypeID.Doodad))
                SetupAngleMeasurements();
        }

        private void SetupAngleMeasurements()
        {
            AngularMeasurement angMsr;
            // Two angles are measured at the dragged vertex between its previous and outgoing
            // edges, each with the opposite vector negated, so both sides of the corner get a
            // value.
            if (!_tempObj.IsA(TypeID.AnnoLineNew) && !_tempObj.IsA(AREA_DIM))
            {
                angMsr = new AngularMeasurement(_tempObj, _tempObj, (MSR_TYPE)_tempObj.CircIndex(_editIndex - 1), (MSR_TYPE)_editIndex);
                angMsr.SetCenter(_editIndex);
                angMsr.NegateVector(0u);
                _measurements.Add(angMsr);
                angMsr = new AngularMeasurement(_tempObj, _tempObj, (MSR_TYPE)_editIndex, (MSR_TYPE)_tempObj.CircIndex(_editIndex - 1));
                angMsr.SetCenter(_editIndex);
                angMsr.NegateVector(1u);
                _measurements.Add(angMsr);
            }

            // The same pair of angles is added at the previous and the next vertex. On open lines,
            // the wrap-around neighbour of the first or last vertex is skipped; CircIndex(-1) is
            // the last index.
            for (int i = 0; i < 2; i++)
            {
                int adjIdx;
                if (i == 0)
                {
                    if (_editIndex != 0)
                        adjIdx = _editIndex - 1;
                    else
                    {
                        if (!((DoodadLines)_tempObj).IsLoop)
                            continue;
                        adjIdx = _tempObj.CircIndex(-1);
                    }
                }
                else if (_editIndex < _tempObj.CircIndex(-1))
                    adjIdx = _editIndex + 1;
                else
                {
                    if (!((DoodadLines)_tempObj).IsLoop)
                        continue;
                    adjIdx = 0;
                }

                if (!_tempObj.IsA(TypeID.AnnoLineNew) && !_tempObj.IsA(AREA_DIM))
                {
                    angMsr = new AngularMeasurement(_tempObj, _tempObj, (MSR_TYPE)adjIdx, (MSR_TYPE)_tempObj.CircIndex(adjIdx - 1));
                    angMsr.NegateVector(1u);
                    angMsr.SetCenter(adjIdx);
                    _measurements.Add(angMsr);
                    angMsr = new AngularMeasurement(_tempObj, _tempObj, (MSR_TYPE)_tempObj.CircIndex(adjIdx - 1), (MSR_TYPE)adjIdx);
                    angMsr.NegateVector(0u);
                    angMsr.SetCenter(adjIdx);
                    _measurements.Add(angMsr);
                }
            }
        }

        private void SetupSnapPoints()
        {
            // The coalesce line joins the two neighbours, so a loop vertex can be snapped back
            // onto the straight line between them.
            _snapLines.Clear();
            PointD prevPt = _tempObj.CircGetControlPoint(_editIndex - 1);
            PointD nextPt = _tempObj.CircGetControlPoint(_editIndex + 1);
            _coalesceSnapLine = new LineSeg(prevPt, nextPt);

            // Each neighbour gets a fan of lines from 0 up to, but not including, 180 degrees in
            // DimDefs.StdAngleIncr steps. An increment of 45 would give 4 lines per neighbour, 8
            // in all.
            for (int i = 0; i < 2; i++)
            {
                int idx = (i == 0) ? _tempObj.CircIndex(_editIndex - 1) : _tempObj.CircIndex(_editIndex + 1);
                for (double angle = 0; angle < 180; angle += DimDefs.StdAngleIncr)
                {
                    PointD origin = _tempObj.GetControlPoint(idx);
                    PointD dir;
                    // Open lines measure the angles from the X axis; loops measure them from the
                    // neighbour's outgoing edge. Each line is 1e6 long and shifted back half its
                    // length, so it is centred on the neighbour.
                    if (!((DoodadLines)_tempObj).IsLoop)
                        dir = new PointD(1, 0, 0);
                    else
                    {
                        dir = _tempObj.GetEdgeVector((uint)idx);
                        dir = dir.Normalize();
                    }
                    dir = dir.RotateXY(Angle.ToTurnDegrees(angle)) * 1e+06;
                    PointD end = origin + dir;
                    LineSeg line = new LineSeg(origin, end);
                    line = line.Translate(dir * -0.5);
                    _snapLines.Add(line);
                }
            }
        }

        private void GetEdgeMoveLines()
        {
            PointD pt, vec;
            int prevIdx, nextIdx;
            GeomD pts = _tempObj.GetControlPoints();
            // In loops both neighbours wrap. In open lines the first edge has no previous
            // neighbour and the last edge no next one, shown as -1.
            if (_tempObj.IsA(TypeID.Doodad) && ((DoodadLines)_tempObj).IsLoop)
            {
                prevIdx = pts.CircIndex(_editIndex - 1);
                nextIdx = pts.CircIndex(_editIndex + 1);
            }
            else
            {
                prevIdx = _editIndex > 0 ? _editIndex - 1 : -1;
                nextIdx = _editIndex < pts.Count - 2 ? _editIndex + 1 : -1;
            }

            // Neighbouring sides with zero XY length are treated as missing, since they give no
            // direction to slide along.
            if (prevIdx != -1)
            {
                vec = pts.GetSideNonNormalizedVector(prevIdx);
                vec = vec.NoZ();
                if (vec.IsZero(1e-06))
                    prevIdx = -1;
            }
            if (nextIdx != -1)
            {
                vec = pts.GetSideNonNormalizedVector(nextIdx);
                vec = vec.NoZ();
                if (vec.IsZero(1e-06))
                    nextIdx = -1;
            }

            // With no usable neighbour, both ends slide perpendicular to the edge, so the edge is
            // moved straight sideways.
            if (prevIdx == -1 && nextIdx == -1)
            {
                pt = pts.GetPoint(_editIndex);
                vec = _edgeVec.RotateXY90();
                PointD end = vec + pt;
                _adjLines[0] = new LineSeg(pt, end);
                pt = pts.GetPoint(_editIndex + 1);
                end = vec + pt;
                _adjLines[1] = new LineSeg(pt, end);
                return;
            }

            // The start slides along the previous side through the edit vertex, and the end along
            // the reversed next side through the following vertex.
            if (prevIdx != -1)
            {
                pt = pts.GetPoint(_editIndex);
                vec = pts.GetSideNonNormalizedVector(prevIdx);
                PointD end = vec + pt;
                _adjLines[0] = new LineSeg(pt, end);
            }
            if (nextIdx != -1)
            {
                pt = pts.CircGetPoint(_editIndex + 1);
                vec = pts.GetSideNonNormalizedVector(nextIdx);
                PointD end = -vec + pt;
                _adjLines[1] = new LineSeg(pt, end);
            }
            // A missing side copies the other end's direction. Example: on a 3-point open line,
            // editing edge 0 lets both ends slide parallel to edge 1.
            if (prevIdx == -1)
            {
                pt = pts.GetPoint(_editIndex);
                vec = _adjLines[1].GetVector();
                PointD end = vec + pt;
                _adjLines[0] = new LineSeg(pt, end);
            }
            if (nextIdx == -1)
            {
                pt = pts.CircGetPoint(_editIndex + 1);
                vec = _adjLines[0].GetVector();
                PointD end = vec + pt;
                _adjLines[1] = new LineSeg(pt, end);
            }
        }

        private void SnapPoint(ref PointD pt)
        {
            // Open lines project onto the nearest fan line. If no fan line exists, the point is
            // kept.
            if (!((DoodadLines)_tempObj).IsLoop)
            {
                if (_snapLines.Count > 0)
                {
                    PointD origPt = pt;
                    LineSeg nearest = _snapLines[0];
                    for (int i = 1; i < _snapLines.Count; i++)
                    {
                        LineSeg line = _snapLines[i];
                        if (line.DistanceSquaredXY(origPt) < nearest.DistanceSquaredXY(origPt))
                            nearest = line;
                    }
                    pt = nearest.SnapPointXY(origPt, 1e-06);
                }
            }
            else
            {
                // Loops use the crossings of every ordered pair of fan lines, and parallel pairs
                // add the midpoint of their start points instead. The nearest candidate wins
                // unless the projection onto the coalesce line is closer.
                GeomD candidates = new GeomD();
                for (int i = 0; i < _snapLines.Count; i++)
                {
                    for (int j = 0; j < _snapLines.Count; j++)
                    {
                        if (i != j)
                        {
                            LineSeg line1 = _snapLines[i];
                            LineSeg line2 = _snapLines[j];
                            bool parallel;
                            PointD hit;
                            uint flags;
                            if (line1.IntersectsXY(line2, out flags, out parallel, out hit))
                                candidates.AddPoint(hit);
                            else if (parallel)
                            {
                                hit = PointD.GetMidPoint(line1.P0, line2.P0);
                                candidates.AddPoint(hit);
                            }
                        }
                    }
                }

                PointD best = candidates.P0;
                for (int i = 1; i < candidates.Count; i++)
                {
                    PointD candidate = candidates[i];
                    if (pt.DistanceSquared2D(candidate) < pt.DistanceSquared2D(best))
                        best = candidate;
                }
                PointD coalescePt = _coalesceSnapLine.SnapPointXY(pt, 1e-06);
                if (pt.DistanceSquared2D(coalescePt) < pt.DistanceSquared2D(best))
                    best = coalescePt;
                pt = best;
            }
        }

        private PointD ConstrainPoint(PointD pt)
        {
            // Without a constraint the point passes through unchanged.
            if (_lineConstraint == null)
                return pt;

            PointD snapPt;
            // Projection beyond either end is clamped. Example: t of -0.2 returns P0 and 1.3
            // returns P1.
            double t = _lineConstraint.SnapPoint(pt, out snapPt, 1e-06);
            if (SktMathExt.LT0(t))
                snapPt = _lineConstraint.P0;
            else if (SktMathExt.GT1(t))
                snapPt = _lineConstraint.P1;
            return snapPt;
        }

        private void ApplyChanges(EditableDoodad pObj, PointD pt)
        {
            // Edge mode moves two points, turret corner moves rescale the footprint, and every
            // other case sets the one edited vertex.
            if (_editMode == EDIT_MODE.EM_EDGE)
            {
                MoveEdge(pObj, pt);
                return;
            }
            if (_cornerMove)
            {
                MoveScaling(pObj, pt);
                return;
            }
            pObj.SetControlPoint(_editIndex, pt);
        }

        private void MoveEdge(EditableDoodad pObj, PointD pt)
        {
            // The dragged edge is the line through the pointer along the recorded direction. Its
            // new ends are where that line crosses the two slide lines, flattened to the pointer's
            // Z.
            PointD edgeEnd = _edgeVec + pt;
            LineSeg edgeLine = new LineSeg(pt, edgeEnd);
            PointD p0;
            edgeLine.Intersects(_adjLines[0], out p0, false);
            p0 = p0.SetZ(pt.Z);
            PointD p1;
            edgeLine.Intersects(_adjLines[1], out p1, false);
            p1 = p1.SetZ(pt.Z);
            PointD newVec = PointD.Vector(p0, p1);
            // A collapsed or reversed edge leaves the object as it was. Example: pushing an edge
            // past the point where its slide lines meet flips the end vector, so the dot product
            // turns negative.
            if (newVec.IsZero() || newVec.DotProduct(_edgeVec) < 0)
                return;

            pObj.SetControlPoint(_editIndex, p0);
            pObj.CircSetControlPoint(_editIndex + 1, p1);
        }

        private static void MoveScaling(EditableDoodad pObj, PointD pt)
        {
            // Only roof footprints are scaled; any other object is left as it was.
            if (!(pObj is Roof2FP roofFP))
                return;

            Roof2 roof = roofFP.Roof;
            PointD center = roof.GetFPPoly().GetCenterPoint();
            // The new radius is the XY distance from the footprint's centre to the pointer, and
            // the roof rebuilds its turret footprint from it.
            double radius = center.Distance2D(pt);
            roof.SetTurretFP(radius, true);
        }

        private void Cleanup()
        {
            // Resets the per-edit state. _origObj, the measurement list, the line constraint and
            // the slide lines stay in place, so callers can still read OrigObj and restart with
            // its ID.
            _pTempDoc = null;
            _tempObj = null;
            _zValue = 0;
            _editIndex = 0;
            _editMode = EDIT_MODE.EM_INVALID;
            _isCopy = false;
            _editObjValid = false;
            _orientPerp = false;
            _eaveHeight = 0;
            _lastDragValid = true;
        }

        private bool UpdateEdgeMoveLinear(View view, LinearMeasurement msr, double newValue, bool is3D)
        {
            // The ID and display flags are saved because the original's GetLinearMeasurement call
            // fills in the endpoints, and the flags are set back afterwards.
            uint msrID = msr.GetID();
            uint displayFlags = msr.GetDisplayFlags();
            PointD p0, p1;
            _origObj.GetLinearMeasurement(msr, out p0, out p1);
            msr.SetDisplayFlags(displayFlags);
            bool isRoof = _tempObj.IsA(TypeID.Roof2FP);
            // Roof values edited in plan measure horizontal length, so the second endpoint is
            // given the first's Z.
            if (isRoof && !is3D)
                p1 = p1.SetZ(p0.Z);

            PointD vec = PointD.Vector(p0, p1);
            // delta is the change in length along the measured vector. Example: a 3000 span set to
            // 3500 gives 500 along the edge.
            PointD delta = vec.ScaledVector(newValue) - vec;
            int nextIdx = _origObj.CircIndex(_editIndex + 1);
            if (isRoof)
                SktMath.ClearFlag(ref msrID, 0x80000000u);
            // For roofs, the top bit of the ID is cleared first. A measurement on the next edge,
            // either directly or as a hundreds-coded segment ID such as 402 (402/100 - 1 = 3),
            // pushes the other way, so delta is negated.
            if (msrID == nextIdx || msrID >= 100u && msrID / 100u - 1u == nextIdx)
                delta = -delta;

            // The drag is replayed from the edited edge's start shifted by delta, which commits
            // the change through EndDrag.
            PointD newPt = _origObj.GetEdge(_editIndex).P0 + delta;
            BeginDrag(view, ref newPt);
            EndDrag(view, ref newPt);
            return true;
        }

        private bool UpdatePointMoveLinear(View view, LinearMeasurement msr, double newValue)
        {
            PointD pt = _tempObj.GetControlPoint(_editIndex);
            // For turrets the value is a side length. The radius is side / (2 sin(pi / n)): with 8
            // sides of 1000 the radius is about 1306.6, and the vertex moves along its ray from
            // the centre.
            if (_origObj.IsA(TypeID.Roof2FP) && ((Roof2FP)_origObj).Roof.RoofType == Sketch.CoreEnumerations.RoofType.Turret)
            {
                PointD center = _tempObj.GetControlPoints().GetCenterPoint();
                double segAngle = 2 * Math.PI / ((Roof2FP)_origObj).Roof.TurretSegmentCount;
                double radius = newValue / 2 / Math.Sin(segAngle / 2);
                pt = center.Translate(PointD.VectorXY(center, pt), radius);
            }
            else
            {
                // Otherwise the vertex moves by the change in the measured edge's length. The
                // change is negated when that edge starts at the edited vertex, so its far end
                // stays put.
                PointD edgeVec = _tempObj.GetEdgeVector(msr.GetID());
                PointD delta = edgeVec.ScaledVector(newValue) - edgeVec;
                if (msr.GetID() == _editIndex)
                    delta = -delta;
                pt += delta;
            }
            BeginDrag(view, ref pt);
            EndDrag(view, ref pt);
            return true;
        }

        private static double GetMinEaveHeight(StdRoof2 pRoof2, EditableDoodad pObj)
        {
            // Zero doubles as the not-yet-found marker, so the result is 0 when no control point
            // touches a face edge.
            double minHeight = 0;
            double tolerance = Angle.SIN_45_DEGREES;
            GeomD pts = pObj.GetControlPoints();
            List<Roof2.Face> faces = pRoof2.GetFaces();
            for (int faceCount = faces.Count, i = 0; i < faceCount; i++)
            {
                Roof2.Face face = faces[i];
                Polygons fpPolys = face.FPPolys;
                for (int polyCount = fpPolys.Count, j = 0; j < polyCount; j++)
                {
                    Polygon poly = fpPolys[j];
                    for (int ptCount = pObj.GetNumControlPoints(), k = 0; k < ptCount; k++)
                    {
                        PointD pt = pts.GetPoint(k);
                        int edgeIdx;
                        // Only the edge index reported by the test is used: a point on a face
                        // polygon's edge (within the given tolerance) is projected onto that
                        // face's plane and its height compared.
                        poly.IsPtInside(pt, true, out edgeIdx, tolerance);
                        if (edgeIdx != -1)
                        {
                            pt = pt.ProjectZToPlane(ref face.eq);
                            if (minHeight == 0 || pt.Z < minHeight)
                                minHeight = pt.Z;
                        }
                    }
                }
            }
            return minHeight;
        }

        private void SnapToParallelLines(View view, PointD vec, ref PointD pt)
        {
            // The snap range is three selection distances. Only sides parallel or anti-parallel to
            // the edge are tried, and the edited edge itself is skipped.
            double maxDist = view.GetSelectionDistance() * 3;
            double bestDist = double.MaxValue;
            PointD bestPt = PointD.Origin;
            GeomD pts = _tempObj.GetControlPoints();
            for (int i = 0; i < pts.Count; i++)
            {
                if (i == _editIndex)
                    continue;

                LineSeg side = pts.GetSide(i);
                PointD sideVec = side.GetVectorXY();
                // The nearest projection in range wins; if none is in range, the point is
                // unchanged.
                if (vec.IsEqualOrOpposite(sideVec))
                {
                    PointD snapPt = side.SnapPointXY(pt, 1e-06);
                    double dist = pt.Distance2D(snapPt);
                    if (dist < maxDist && dist < bestDist)
                    {
                        bestDist = dist;
                        bestPt = snapPt;
                    }
                }
            }
            if (bestDist < double.MaxValue)
                pt = bestPt;
        }

        private void SnapToLevelSnapLine(View view, PointD edgeVec, ref PointD pt)
        {
            PointD snapPos = PointD.Origin;
            PointD perp = edgeVec.RotateXYMinus90();
            // Only axis-aligned edges snap here. snapY means the perpendicular is vertical, so the
            // Y coordinate is replaced; a horizontal perpendicular replaces X; other edges return
            // at once.
            bool snapY = SktMathExt.EQ0(perp.X);
            if (!SktMathExt.EQ0(perp.Y) && !snapY)
                return;

            double maxDist = view.GetSelectionDistance() * 3;
            double bestDist = double.MaxValue;
            foreach (SnapLine snapLine in RealDoc.GetSnapLines())
            {
                PointD pos = snapLine.Position;
                // Each document snap line becomes a long line through its position in the edge's
                // direction. The nearest within three selection distances supplies its start
                // point's coordinate.
                PointD dir = perp.RotateXYMinus90() * 1e+09;
                PointD end = pos + dir;
                LineSeg line = new LineSeg(pos, end);
                double dist = line.DistanceXY(pt);
                if (dist < maxDist && dist < bestDist)
                {
                    bestDist = dist;
                    snapPos = line.P0;
                }
            }
            // Only one coordinate changes, so the edge stays under the pointer along its own
            // length.
            if (bestDist < double.MaxValue)
                pt = snapY ? new PointD(pt.X, snapPos.Y, pt.Z) : new PointD(snapPos.X, pt.Y, pt.Z);
        }

        private void SnapToExteriorWalls(View view, ref PointD pt)
        {
            SktID underlayID = view.GetUnderlayID();
            Level viewLevel = RealDoc.GetByID<Level>(view.LevelID);
            // Works only when display flag 2 is on and the view has an underlay that is not its
            // own level.
            if (!view.IsDisplayFlagOn(2u) || IDMethods.IsNone(underlayID) || underlayID == viewLevel.ID)
                return;

            PointD testPt = pt;
            Level underlayLevel = RealDoc.GetLevelByID(underlayID);
            // Exterior surface lines longer than 127 are collected from every room of the underlay
            // level; shorter ones are ignored.
            LineSegs wallLines = new LineSegs();
            double maxDist = view.GetSelectionDistance() * 3;
            if (underlayLevel != null)
            {
                foreach (Room room in underlayLevel.GetRoomsNoSectors())
                {
                    foreach (Wall wall in room.GetWalls())
                    {
                        int side;
                        if (wall.IsExterior(out side))
                        {
                            LineSeg surfaceLine = wall.GetSurfaceLine(side);
                            if (surfaceLine.GetLengthXY() > 127)
                                wallLines.Add(surfaceLine);
                        }
                    }
                }
            }

            int count = wallLines.Count;
            if (count == 0)
                return;

            PointD offset = PointD.Origin;
            bool found = false;
            Polygon underStructPoly = new Polygon();
            Roof2 roof = (StdRoof2)((Roof2FP)_tempObj).Roof;
            Polygon fpPoly = roof.GetFPPoly();
            roof.CalcUnderStructPoly(underStructPoly);
            // The test point is shifted by the offset from the footprint vertex to the
            // understructure side, so it is the understructure edge that lands on the wall.
            LineSeg underSide = underStructPoly.GetSide(_editIndex);
            PointD fpPt = fpPoly.GetPoint(_editIndex);
            PointD sidePt = underSide.SnapPointXY(fpPt, 1e-06);
            PointD shift = new LineSeg(fpPt, sidePt).GetNonNormalizedVector();
            testPt += shift;
            PointD perp = underSide.GetVector().RotateXYMinus90();
            PointD sideP0 = underSide.P0;
            PointD sideP1 = underSide.P1;
            double bestDist = double.MaxValue;
            for (int i = 0; i < count; i++)
            {
                LineSeg wallLine = wallLines[i];
                PointD wallVec = wallLine.GetVector();
                double dist = wallLine.DistanceXY(testPt);
                // A wall counts when it runs parallel to the understructure side and is nearer
                // than any earlier match within range. Of the side's two end parameters on the
                // wall, the one nearer the wall's middle is used to measure how far past the
                // wall's ends it falls.
                if (wallVec.IsRightAngleTo(perp) && dist < maxDist && dist < bestDist)
                {
                    double t0 = wallLine.SnapTXY(sideP0);
                    double t1 = wallLine.SnapTXY(sideP1);
                    // Ends on opposite sides of the wall start (parameters of different signs)
                    // count as overlapping.
                    bool straddles = t0 * t1 < 0;
                    double centerDist = Math.Abs(0.5 - t0);
                    if (Math.Abs(0.5 - t1) < centerDist)
                        t0 = t1;
                    PointD tPt = wallLine.GetPointByT(t0);
                    double overshoot = 0;
                    if (t0 < 0)
                        overshoot = tPt.Distance2D(wallLine.P0);
                    else if (t0 > 1)
                        overshoot = tPt.Distance2D(wallLine.P1);
                    // The wall is accepted when the overshoot is within range or the ends
                    // straddle, and the pointer is moved by the vector from the test point to the
                    // wall.
                    if (overshoot < maxDist || straddles)
                    {
                        bestDist = dist;
                        PointD wallPt = wallLine.SnapPointXY(testPt, 1e-06);
                        offset = new LineSeg(testPt, wallPt).GetNonNormalizedVector();
                        found = true;
                    }
                }
            }
            if (found)
                pt = pt + offset;
        }
        #endregion

        #region Class Members CanCopy

        public bool CanCopy(TypeID objType)
        {
            // Only roof footprints can be copied off an edge; every other type makes SetupBreak
            // insert break points instead.
            if (objType == TypeID.Roof2FP)
                return true;

            return false;
        }
        #endregion
        #region Class Members SetupBreak

        public bool SetupBreak(Break pBreak, SKT_EH_TYPE_ID ehType, int ehID)
        {

            // Passes copy as false, so the break inserts points into the existing shape.
            return SetupBreak(pBreak, ehType, ehID, false);
        }
        public bool SetupBreak(Break pBreak, SKT_EH_TYPE_ID ehType, int ehID, bool copy)
        {
            // The previous session is discarded, and a break on anything that is not an editable
            // doodad fails.
            Cleanup();
            _origObj = pBreak.GetObj() as EditableDoodad;
            if (_origObj == null)
                return false;

            // The temporary copy must exist before DoEdgeCopy or AddBreakPoints rewrite its
            // points. The break's edge index and segment are read first because both helpers use
            // them.
            SetupTempObj();
            _editMode = (ehType == SKT_EHT_EDGE_MOVE) ? EDIT_MODE.EM_EDGE : EDIT_MODE.EM_POINT;
            _editIndex = pBreak.GetEdgeIndex();
            _roofSegs = pBreak.GetBreakSeg();
            // Copy mode applies only to edge handles on copyable types; everything else inserts
            // break points.
            if (copy && _editMode == EDIT_MODE.EM_EDGE && CanCopy(_origObj.SketchType))
                DoEdgeCopy(pBreak, ehID);
            else
                AddBreakPoints(pBreak, ehID);

            _isBreak = true;

            // Measurements are not built here: BeginDrag rebuilds them because _isBreak is set.
            PointD point = _origObj.GetControlPoint(0);
            _zValue = point.Z;
            return true;
        }
        #endregion

        #region Class Members SetLineConstraint
        /// <summary>
        /// This method requires vertices to be constrained to a line.
        /// </summary>
        public void SetLineConstraint(LineSeg constraint)
        {
            // Kept until replaced, and ConstrainPoint applies it on every drag.
            _lineConstraint = constraint;
        }
        #endregion
        #region Class Members CreateEditHandleInfo

        public EditHandleInfo CreateEditHandleInfo(bool is3D)
        {
            // Builds the handle for the edit that follows a commit. The edge handle sits at the
            // edge's midpoint and the point handle at the vertex.
            PointD point;
            if (_editMode == EDIT_MODE.EM_EDGE)
            {
                EditableDoodad temp = _origObj;
                // In multi-op roof edits, a copy's new footprint is used once through
                // _nextDoodadID and the source footprint otherwise, both read from RealDoc. A
                // missing object yields null.
                if (IsMultiOp && _origObj.IsA(TypeID.Roof2FP))
                {
                    if (IDMethods.IsValid(_nextDoodadID))
                    {
                        temp = RealDoc.GetByID<Roof2FP>(_nextDoodadID);
                        _nextDoodadID = 0;
                    }
                    else
                        temp = RealDoc.GetByID<Roof2FP>(_origObj.ID);
                }
                if (temp == null)
                    return null;

                point = temp.GetEdge(_editIndex).GetMidPoint();
                // In 3D, roof handles get their height from the roof's edge lines.
                if (is3D && OrigObj.IsA(TypeID.Roof2FP) && OrigObj.Parent is StdRoof2 roof)
                    Roof2.GenerateRoofEditHandleHeight(ref point, SKT_EHT_EDGE_MOVE, roof.EdgeLines);

                return new EditHandleInfo(temp, SKT_EHT_EDGE_MOVE, _editIndex, point);
            }
            else if (_editMode == EDIT_MODE.EM_POINT)
            {
                // Point handles always refer to _origObj, which after a non-multi-op copy is
                // already the new footprint.
                point = _origObj.GetControlPoint(_editIndex);
                if (is3D && OrigObj.IsA(TypeID.Roof2FP) && OrigObj.Parent is StdRoof2 roof)
                    Roof2.GenerateRoofEditHandleHeight(ref point, SKT_EHT_POINT_MOVE, roof.EdgeLines);

                return new EditHandleInfo(_origObj, SKT_EHT_POINT_MOVE, _editIndex, point);
            }
            return null;
        }
        #endregion
        #region Class Members LastDragValid

        public bool LastDragValid()
        {
            // Reflects only the latest allowed DragTo; a refused step leaves false here while the
            // copy may still hold an earlier accepted shape.
            return _lastDragValid;
        }
        #endregion
        #region Class Members OrigObj

        public EditableDoodad OrigObj
        {
            // The object in the real document, or the new footprint after a non-multi-op copy.
            get { return _origObj; }
        }
        #endregion

        #region EditObj

        public EditableDoodad EditObj
        {
            // The working copy inside the temporary document, drawn by DisplayDrag; null after
            // Cleanup.
            get { return _tempObj; }
        }
        #endregion
        #region BeginPt
        public PointD BeginPt
        {
            // Meaningful only after an edge-mode BeginDrag.
            get { return _beginPt; }
        }
        #endregion

        #region EditIndex

        public int EditIndex
        {
            // Can differ from the index given at setup after break insertion, edge copy or a
            // footprint re-index in DragTo.
            get { return _editIndex; }
        }
        #endregion

        #region SkipSnapping

        /// <summary>
        /// When set, DragTo skips every snap, but the RefLine projection, the elevation and the
        /// line constraint still apply.
        /// </summary>
        public bool SkipSnapping { get; set; }

        #endregion
        #region Class Members RemoveControlPoint
        /// <summary>
        /// Public function to be used by the measurement handler
        /// </summary>
        /// <returns> 'true' if the control point was deleted; otherwise, 'false'</returns>
        public bool RemoveControlPoint()
        {
            // The removal is tried on a clone keeping IDs. Only a valid result updates the copy
            // and the original, then its shape, the level surfaces and, for roofs, the grouping.
            if (_editMode == EDIT_MODE.EM_POINT)
            {
                EditableDoodad clone = _tempObj.CloneKeepIDs<EditableDoodad>();
                clone.RemoveControlPoint(_editIndex);
                if (clone.Validate().Code == RC_OK)
                {
                    _editObjValid = true;
                    _tempObj.SetControlPoints(clone.GetControlPoints());
                    _origObj.CopyFromKeepIDs(_tempObj);
                    _origObj.ShapeChanged();
                    _origObj.GetLevel().UpdateSurfaces();
                    if (_origObj is Roof2FP roof2FP)
                        roof2FP.Roof.UpdateGrouping(false);
                    _measurements.Update();
                }

                // The session ends and the document is marked modified whether or not the removal
                // passed, and point mode returns true even when nothing was removed.
                Cleanup();
                RealDoc.SetModified(true);
                return true;
            }
            return false;
        }
        #endregion
        private Document RealDoc
        {
            get
            {
                // Every lookup and commit in this class goes through this property, so setting
                // IsMultiOp redirects them all to InterRealDoc.
                if (!IsMultiOp)
                    return _doc;
                return InterRealDoc;
            }
        }

        public void ConfirmMeasurement(SktID levelId)
        {
            // Copies the multi-op document's content into the main document, keeping IDs but not
            // views, then cleans the given level. The edited roof's label is repositioned using
            // the roof found by ID in the main document.
            if (InterRealDoc != null)
                _doc.CopyFromExcludeViewsKeepIDs(InterRealDoc);
            var level = _doc.GetLevelByID(levelId);
            level?.Cleanup();

            if (_origObj != null)
            {
                var roof = _origObj.Parent as StdRoof2;
                if (roof != null)
                {
                    roof = _doc.GetByID<StdRoof2>(roof.ID);
                    roof?.UpdateLabelPosition();
                }
            }

            _doc.SetModified(true);
            // Only when _updateDimFlag is set do the algorithm and grouping processors run over
            // the whole document before the UI refreshes.
            if (_updateDimFlag)
            {

                var upd = new UpdateAlgorithmProcessor();
                upd.Process(_doc);

                var proc = new UpdateGroupingProcessor(null);
                proc.Process(_doc);
                UIExchangeFromSketch();
            }
        }

    }
}
