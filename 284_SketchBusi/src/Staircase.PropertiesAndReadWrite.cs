/*
 * Keeps a staircase room's own state and derives stair dimensions from a few stored values,
 * chiefly total length, total rise and riser count, with tread count as riser count minus one.
 * Setters check their input, and some keep related values consistent, such as the ceiling type,
 * exterior settings or nearby stairs. CopyFrom and Transform rebuild the per-step list, each tread
 * polygon and the list of bad-step polygons from a source, then Transform maps the geometry
 * through the matrix. Read and Write move the same tagged fields to and from a stream. Wall
 * surfaces are clipped against a stepped ceiling, and plan display draws either the steps or the
 * interior polygon, then the orientation arrow.
 */
namespace Sketch.Busi {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Sketch.Sys;
    using Sketch.Utils;
    using CoreEnumerations;
    using Interface;
    using Interface.Extras;
    using static Sketch.Sys.SketchTag;
    using SMath = Interface.Extras.SktMath;
    using SMathExt = Interface.Extras.SktMathExt;

    public partial class Staircase : Room {

        public List<Stair> AllStairs {
            get { return _allStairs; }
            private set { _allStairs = value; }
        }

        /// <summary>
        /// The setter stores the flag before calling SetExteriorProps, so that call sees the new
        /// value.
        /// </summary>
        public bool IsExterior {
            get {
                return _exterior;
            }
            set {
                _exterior = value;
                this.SetExteriorProps(_exterior);
            }
        }

        /// <summary>
        /// Height of one riser, taken as total rise divided by the adjusted riser count. For
        /// example, a total rise of 2000 with 11 risers and a stair below gives 10 adjusted risers
        /// and a height of 200. Both getter and setter use AdjRiserCount, so a value set here reads
        /// back unchanged while that count stays the same.
        /// </summary>
        public double RiserHeight {
            get {
                if (_riserCount == 0 || AdjRiserCount == 0) {
                    return 0;
                } else {
                    return _totalRise / AdjRiserCount;
                }
            }
            set {
                // Negative values are ignored. When AdjRiserCount is 0, any accepted value sets
                // the total rise to 0.
                if (value >= 0.0) {
                    _totalRise = value * AdjRiserCount;
                }
            }
        }
        public uint RiserCount {
            get {
                return _riserCount;
            }
            set {
                // Values below DimDefs.MinRiserCount are dropped without change.
                if (value >= (long)DimDefs.MinRiserCount) {
                    _riserCount = value;
                    // Rooms with only one riser height cannot be balconies or decks
                    if (_riserCount == 0) {
                        if (this._ceilingType == CeilingTypeID.CREATE_ROOM_CEILING_TYPE_BALCONY ||
                            this._ceilingType == CeilingTypeID.CREATE_ROOM_CEILING_TYPE_DECK) {
                            this._ceilingType = CeilingTypeID.None;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Number of risers this staircase owns: one fewer when a stair sits below, which keeps the
        /// bottom riser out of the count. It is 0 when there are no risers at all, so the unsigned
        /// subtraction is never done on 0.
        /// </summary>
        public uint AdjRiserCount {
            get {
                uint count = 0;
                if (_riserCount > 0) {
                    count = (_stairBelow ? _riserCount - 1 : _riserCount);
                }
                return count;
            }
        }
        public double TotalLength {
            get {
                return _totalLength;
            }
        }
        /// <summary>
        /// With no risers the getter reports 0, whatever total rise is stored.
        /// </summary>
        public double TotalRise {
            get {
                if (_riserCount == 0) {
                    return 0;
                } else {
                    return _totalRise;
                }
            }
            set {
                // The lower limit is 0 when there are no risers and DimDefs.MinTotalRise
                // otherwise. Smaller values are ignored.
                var min = RiserCount == 0 ? 0.0 : DimDefs.MinTotalRise;
                if (value >= min) {
                    _totalRise = value;
                }
            }
        }
        /// <summary>
        /// One tread fewer than risers. With no risers it returns 0, so the unsigned value cannot
        /// wrap.
        /// </summary>
        public uint TreadCount {
            get {
                if (_riserCount <= 0) {
                    return 0;
                } else {
                    return _riserCount - 1;
                }
            }
        }
        /// <summary>
        /// Per-tread depth: nose-to-nose spacing plus the overhang. For example, a length of 3000,
        /// overhang 25 and 11 risers (10 treads) give 3000 / 10 + 25 = 325. With no treads the
        /// whole length is returned.
        /// </summary>
        public double TreadWidth {
            get {
                uint treadCount = TreadCount;
                if (treadCount > 0) {
                    return _totalLength / treadCount + _treadOverhang;
                }
                return _totalLength;
            }
            set {
                // A width no larger than the overhang, or whose run without overhang is longer
                // than the total length, is rejected.
                if (value <= _treadOverhang || value - _treadOverhang > _totalLength) {
                    return;
                }
                // The width is turned back into a riser count, and the cast truncates toward zero.
                // For example, 325 with overhang 25 on a length of 3000 gives 3000 / 300 + 1 = 11
                // risers, and 350 gives 9.23 + 1, which becomes 10. The result goes through
                // RiserCount, so its minimum still applies.
                RiserCount = (uint)(_totalLength / (value - _treadOverhang) + 1);
            }
        }
        public double TreadOverhang {
            get {
                // With no treads the getter reports 0 even though a stored overhang remains.
                if (TreadCount > 0) {
                    return _treadOverhang;
                }
                return 0;
            }
            set {
                // The limit is the current TreadWidth, which already includes the overhang stored
                // before this call.
                if (value <= this.TreadWidth) {
                    _treadOverhang = value;
                }
            }
        }

        public bool IsAdjustOtherStairs {
            get { return _isAdjustOtherStairs; }
            set { _isAdjustOtherStairs = value; }
        }

        public double TreadBaseHeight {
            get {
                return _treadBaseHeight;
            }
            set {
                // The old height and the change are taken before the field is written, so
                // AdjustOtherStairs receives both values from before the update.
                double delta = value - _treadBaseHeight;
                double origTreadBaseHeight = _treadBaseHeight;
                _treadBaseHeight = value;

                // Other stairs are shifted only for a real change (not zero under EQ0) and only
                // when IsAdjustOtherStairs is set.
                if (!SMathExt.EQ0(delta) && IsAdjustOtherStairs) {
                    AdjustOtherStairs(delta, origTreadBaseHeight);
                }
            }
        }
        public double StairOvercut {
            get {
                return _stairOvercut;
            }
            set {
                _stairOvercut = value;
            }
        }
        /// <summary>
        /// CalcAboveSurf and CalcTopSurfaces read and write the same _calcTopSurfaces field.
        /// </summary>
        public bool CalcAboveSurf {
            get {
                return _calcTopSurfaces;
            }
            set {
                _calcTopSurfaces = value;
            }
        }
        public double CeilingStepLength {
            get {
                return _ceilingStepLength;
            }
            set {
                _ceilingStepLength = value;
            }
        }
        public StaircaseFramingConstructionType StaircaseConstruction {
            get {
                return _staircaseConstruction;
            }
            set {
                _staircaseConstruction = value;
            }
        }
        public string RoughStringers {
            get {
                return _roughStringers;
            }
            set {
                _roughStringers = value;
            }
        }
        public string Risers {
            get {
                return _risers;
            }
            set {
                _risers = value;
            }
        }
        public string Treads {
            get {
                return _treads;
            }
            set {
                _treads = value;
            }
        }
        public string FinishedTreads {
            get {
                return _finishedTreads;
            }
            set {
                _finishedTreads = value;
            }
        }
        public string StartingStep {
            get {
                return _startingStep;
            }
            set {
                _startingStep = value;
            }
        }
        public string SkirtWall {
            get {
                return _skirtWall;
            }
            set {
                _skirtWall = value;
            }
        }
        public string SkirtOpen {
            get {
                return _skirtOpen;
            }
            set {
                _skirtOpen = value;
            }
        }
        public uint NumStringers {
            get {
                return _numRoughStringers;
            }
            set {
                _numRoughStringers = value;
            }
        }
        /// <summary>
        /// Tread spacing without the overhang: total length divided by tread count, or the whole
        /// length when there are no treads.
        /// </summary>
        public double NoseToNoseWidth {
            get {
                uint treadCount = TreadCount;
                if (treadCount > 0) {
                    return _totalLength / treadCount;
                }
                return _totalLength;
            }
        }
        public double TopCeilingHeight {
            get {
                return _topCeilingHeight;
            }
            set {
                _topCeilingHeight = value;
            }
        }
        /// <summary>
        /// Absolute ceiling level: ceiling height raised by the tread base height and the floor
        /// level offset.
        /// </summary>
        public double CeilingHeightLevel {
            get {
                return CeilingHeight + TreadBaseHeight + FloorLevelOffset;
            }
        }
        public bool CalcTopSurfaces {
            get {
                return _calcTopSurfaces;
            }
            set {
                _calcTopSurfaces = value;
            }
        }
        public bool HasRoomUnder {
            get {
                return _hasRoomUnder;
            }
            set {
                _hasRoomUnder = value;
            }
        }
        public bool IsUpholstered {
            get {
                return _isUpholstered;
            }
            set {
                _isUpholstered = value;
            }
        }
        public bool AngledTreads {
            get {
                return _angledTreads;
            }
        }

        /// <summary>
        /// The room polygon is fetched with its arc flag set to the inverse of _hasArcedWall. A
        /// null or empty polygon counts as not rectangular.
        /// </summary>
        public bool IsRectangular {
            get {
                bool isRectangular = false;
                Polygon polygon = GetRoomPolygon(false, false, !_hasArcedWall);
                if (!Polygon.NullOrEmpty(polygon)) {
                    isRectangular = polygon.IsRectangle(false);
                }
                return isRectangular;
            }
        }

        /// <summary>
        /// Width of the room polygon measured along the stair orientation. It is 0 when the polygon
        /// is null or empty.
        /// </summary>
        public double StringerExtent {
            get {
                double length = 0;
                Polygon polygon = GetRoomPolygon(false, false, !_hasArcedWall);
                if (!Polygon.NullOrEmpty(polygon)) {
                    length = polygon.GetExtentAlongVector(_orientation);
                }
                return length;
            }
        }
        /// <summary>
        /// Absolute height of the first step: floor elevation of the level plus tread base height
        /// plus floor level offset.
        /// </summary>
        public double StairStartHeight {
            get {
                return GetLevel().FloorElev + TreadBaseHeight + FloorLevelOffset;
            }
        }
        public bool MultipleStairsSelected { get; set; }
        public bool ContinuousCutsEnabled {
            get { return _continuousCutsEnabled; }
            // Continuous cuts are forced off for a landing or for angled treads, whatever value is
            // passed. The non-short-circuit & still gives false whenever either test fails.
            set { _continuousCutsEnabled = (!IsALanding() && !_angledTreads) & value; }
        }
        public int NumContinuousCuts {
            get {
                // When cuts are disabled the getter reports 0, but the stored count is kept and
                // comes back once cuts are enabled again.
                if (!ContinuousCutsEnabled) {
                    return 0;
                }
                return _numContinuousCuts;
            }
            set {
                // Negative counts are stored as 0.
                _numContinuousCuts = value > 0 ? value : 0;
            }
        }
        public bool IsStairOpen {
            get { return _isOpen; }
        }
        public bool WrapTreads {
            get { return _wrapTreads; }
        }

        /// <summary>
        /// Clips the top of one side of a wall to the stepped ceiling. For arced walls each surface
        /// polygon is clipped in place and the whole set is written back. For straight walls a copy
        /// of the single surface polygon is clipped and then set on that side's surface.
        /// </summary>
        private void SetCeilingContour(Wall pWall, PlaneEq stepPlaneEq, PlaneEq ceilingPlaneEq, int side, bool interior) {
            if (pWall.IsArcedWall) {
                Polygons wallPolys = new Polygons();
                foreach (Polygon poly in pWall.GetSurfacePolys(side)) {
                    GetWallClippedPoly(poly, stepPlaneEq, ceilingPlaneEq, interior, side);
                    wallPolys.Add(poly);
                }
                pWall.SetSurfacePolys(side, wallPolys);
            } else {
                Polygon wallPoly = new Polygon();
                wallPoly.Set(pWall.GetSurfacePoly(side));
                GetWallClippedPoly(wallPoly, stepPlaneEq, ceilingPlaneEq, interior, side);
                pWall.GetSurface(side).SetSurfacePoly(wallPoly);
            }
        }

        /// <summary>
        /// Rebuilds the polygon's top edge from P0 and P1. The points are projected in Z onto the
        /// step plane, the ceiling plane or both. They are added in the order P0, P1, then P1's
        /// projection, then P0's projection, which keeps the outline closed and in a consistent
        /// winding. The input polygon is overwritten with the result and also returned.
        /// </summary>
        private Polygon GetWallClippedPoly(Polygon clippedPoly, PlaneEq stepPlaneEq, PlaneEq ceilingPlaneEq, bool interior, int side) {
            Polygon outPoly = new Polygon();

            // The clipped wall polygon usually consists of 4 points (P0, P1, P2, P3).
            // P0 & P1 represent the top of the wall; these are the points that we want to clip.
            // P1 *might* not be attached to the ceiling if partial height walls are used, so it might remain unchanged.
            PointD p0 = clippedPoly.P0;
            PointD p1 = clippedPoly.P1;
            LineSeg lineTop = new LineSeg(p0, p1);
            outPoly.AddPoint(p0);
            outPoly.AddPoint(p1);

            Polygon polyAbove;
            Polygon polyBelow;
            // polyAbove and polyBelow split the plan in two along joinLine. The tests below use
            // them to decide which plane each top point belongs to.
            GetSteppedCeilingClipPolys(out polyAbove, out polyBelow, out LineSeg joinLine);
            if (joinLine != null) {
                if (polyAbove.IsPtInside(p0) && polyAbove.IsPtInside(p1)) {
                    // if both points are contained in the polygon, then both will be adjusted onto the step plane
                    PointD p = p1;
                    p = p.ProjectZToPlane(ref stepPlaneEq);
                    outPoly.AddPoint(p);
                    p = p0;
                    p = p.ProjectZToPlane(ref stepPlaneEq);
                    outPoly.AddPoint(p);
                } else if (polyBelow.IsPtInside(p0) && polyBelow.IsPtInside(p1)) {
                    // if both points are NOT contained in the polygon, then both will be adjusted onto the ceiling plane
                    PointD p = p1;
                    p = p.ProjectZToPlane(ref ceilingPlaneEq);
                    outPoly.AddPoint(p);
                    p = p0;
                    p = p.ProjectZToPlane(ref ceilingPlaneEq);
                    outPoly.AddPoint(p);
                } else {
                    // However, if only one is contained, then we'll have to do a couple of things:
                    // - the point clipped at the ceiling will have to be adjusted onto the ceiling plane
                    // - the point clipped at the step will have to be adjusted onto the step plane
                    // - additionally, a point will have to be added at the intersection poing of the wall & the step
                    PlaneEq aboveEq = ceilingPlaneEq;
                    PlaneEq belowEq = stepPlaneEq;
                    // By default P1 goes to the ceiling plane and P0 to the step plane. The swap
                    // reverses this when P0 lies in the lower region.
                    if (polyBelow.IsPtInside(p0)) {
                        // Swap the "above" & "below" plane eqs if the p0 is below the step
                        PlaneEq eq = aboveEq;
                        aboveEq = belowEq;
                        belowEq = eq;
                    }

                    PointD p = p1;
                    p = p.ProjectZToPlane(ref aboveEq);
                    outPoly.AddPoint(p);
                    // The wall's top edge is crossed with the join line in XY. The crossing point
                    // is then projected onto both planes, which gives the vertical jog where the
                    // step meets the ceiling.
                    joinLine.IntersectsXY(lineTop, out uint intersectCount, out bool isColinear, out PointD intersectPt);
                    p = intersectPt.ProjectZToPlane(ref aboveEq);
                    outPoly.AddPoint(p);
                    p = intersectPt.ProjectZToPlane(ref belowEq);
                    outPoly.AddPoint(p);
                    p = p0;
                    p = p.ProjectZToPlane(ref belowEq);
                    outPoly.AddPoint(p);
                }
            }

            // The input polygon takes the new point list, so the caller's reference sees the
            // clipped shape.
            clippedPoly.Set(outPoly);

            return clippedPoly;
        }

        /// <summary>
        /// Adds three points around arrowPt, each offset by ARROW_HEAD_OFFSET: one to the right of
        /// the orientation (rotated -90°), one straight ahead, and one to the left (rotated +90°).
        /// Z is dropped from arrowPt, so the head lies flat in plan.
        /// </summary>
        private static void CalcArrowHead(Polygon arrowHead, PointD arrowPt, PointD orientation) {
            const double ARROW_HEAD_OFFSET = 444.5;

            PointD arrowHeadPt = orientation.RotateXYMinus90() * ARROW_HEAD_OFFSET;
            PointD pt = arrowPt.NoZ() + arrowHeadPt;
            arrowHead.AddPoint(pt);

            arrowHeadPt = orientation * ARROW_HEAD_OFFSET;
            pt = arrowPt.NoZ() + arrowHeadPt;
            arrowHead.AddPoint(pt);

            arrowHeadPt = orientation.RotateXY90() * ARROW_HEAD_OFFSET;
            pt = arrowPt.NoZ() + arrowHeadPt;
            arrowHead.AddPoint(pt);
        }

        /// <summary>
        /// Staircases use the room hide and outline flags, and the true result tells the caller
        /// these flags apply.
        /// </summary>
        protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline) {
            hide = SelectiveViewFlags.ROOMS_HIDE;
            outline = SelectiveViewFlags.ROOMS_OUTLINE;
            return true;
        }

        #region Io

        /// <summary>
        /// Copies every staircase field from another staircase after the base copy succeeds. It
        /// returns false if the base copy fails or the source is not a staircase. Bad-step polygons
        /// and tread polygons are copied into new Polygon objects, so later edits to one staircase
        /// do not change the other's polygons. A null bad-step list on the source makes this one
        /// null as well.
        /// </summary>
        protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath) {
            if (!base.CopyFrom(srcObj, fixup, pPath)) {
                return false;
            }
            if (!srcObj.IsA(TypeID.Staircase)) {
                return false;
            }
            Staircase stair = (Staircase)srcObj;
            _totalLength = stair._totalLength;
            _totalRise = stair._totalRise;
            _riserCount = stair._riserCount;
            _treadOverhang = stair._treadOverhang;
            _orientation = stair._orientation;
            _lastOrientation = stair._lastOrientation;
            _topCeilingHeight = stair._topCeilingHeight;
            _ceilingStepLength = stair._ceilingStepLength;
            _calcTopSurfaces = stair._calcTopSurfaces;
            _staircaseConstruction = stair._staircaseConstruction;
            _roughStringers = stair._roughStringers;
            _risers = stair._risers;
            _treads = stair._treads;
            _finishedTreads = stair._finishedTreads;
            _startingStep = stair._startingStep;
            _skirtWall = stair._skirtWall;
            _skirtOpen = stair._skirtOpen;
            _numRoughStringers = stair._numRoughStringers;
            _exterior = stair._exterior;
            _angledTreadCenterPt = stair._angledTreadCenterPt;
            _angledTreads = stair._angledTreads;
            _angledTreadCW = stair._angledTreadCW;
            _treadBaseHeight = stair._treadBaseHeight;
            _isUpholstered = stair._isUpholstered;
            _hasRoomUnder = stair.HasRoomUnder;
            _startPt = stair._startPt;
            _endPt = stair._endPt;
            _stairBelow = stair._stairBelow;
            _stairOvercut = stair._stairOvercut;
            _numContinuousCuts = stair._numContinuousCuts;
            _continuousCutsEnabled = stair._continuousCutsEnabled;
            _isOpen = stair._isOpen;
            _wrapTreads = stair._wrapTreads;
            _renderMaterialRiser = stair._renderMaterialRiser;
            _renderMaterialTread = stair._renderMaterialTread;

            if (stair._badStairs != null) {
                if (_badStairs == null) {
                    _badStairs = new Polygons();
                } else {
                    _badStairs.Clear();
                }
                foreach (Polygon poly in stair._badStairs) {
                    _badStairs.Add(new Polygon(poly));
                }
            } else {
                _badStairs = null;
            }

            // The step list is cleared and rebuilt, not merged, so no step from before the copy
            // remains.
            AllStairs.Clear();

            foreach (Stair SrcStair in stair.AllStairs) {
                Stair dstStair = new Stair(SrcStair.Height, SrcStair.First, SrcStair.Last, SrcStair.IntersectLine) {
                    Tread = new Polygon(SrcStair.Tread),
                };

                // Riser lines are added one by one into the new stair's own list, not shared as a
                // list.
                foreach (var lSeg in SrcStair.RiserLines) {
                    dstStair.RiserLines.Add(lSeg);
                }
                this.AllStairs.Add(dstStair);
            }

            return true;
        }
        /// <summary>
        /// Reads the base room first and stops with false if that fails. Each staircase field is
        /// then read by its tag.
        /// </summary>
        public override bool Read(InStream stream) {
            if (!base.Read(stream)) {
                return false;
            }
            // Read rendering materials. If any material is Npn, just set it to Null.
            _renderMaterialRiser = SktMaterialInfo.Read(stream, ATTR_SKT_RENDER_MTL_RISER);
            _renderMaterialTread = SktMaterialInfo.Read(stream, ATTR_SKT_RENDER_MTL_TREAD);

            stream.ReadField(ATTR_SKT_FN_TOTAL_LENGTH, ref _totalLength);
            stream.ReadField(ATTR_SKT_FN_TOTAL_RISE, ref _totalRise);
            stream.ReadField(ATTR_SKT_FN_RISER_COUNT, ref _riserCount);

            stream.ReadField(ATTR_SKT_FN_TREAD_OVERHANG, ref _treadOverhang);
            stream.ReadField(ATTR_SKT_FN_TREAD_BASE_HEIGHT, ref _treadBaseHeight);
            stream.ReadField(ATTR_SKT_FN_STAIR_OVERCUT, ref _stairOvercut);

            stream.ReadField(ATTR_SKT_FN_ORIENTATION, ref _orientation);
            // Only the orientation is written to the stream, so the last orientation is restored
            // as a copy of it.
            _lastOrientation = _orientation;
            stream.ReadField(ATTR_SKT_FN_TOP_CEILING_HEIGHT, ref _topCeilingHeight);
            stream.ReadField(ATTR_SKT_FN_CEILING_STEP_LENGTH, ref _ceilingStepLength);
            stream.ReadBool(ATTR_SKT_FN_CALC_TOP_SURFACES, ref _calcTopSurfaces);

            // The enum and string fields are read through locals that start at the current value,
            // and whatever ReadField leaves there is stored back.
            int intVal = (int)_staircaseConstruction;
            stream.ReadField(ATTR_SKT_FN_STAIRCASE_CONSTRUCTION, ref intVal);
            _staircaseConstruction = (StaircaseFramingConstructionType)intVal;

            string strVal = _roughStringers;
            stream.ReadField(ATTR_SKT_FN_ROUGH_STRINGERS, ref strVal);
            _roughStringers = strVal;
            strVal = _risers;
            stream.ReadField(ATTR_SKT_FN_RISERS, ref strVal);
            _risers = strVal;
            strVal = _treads;
            stream.ReadField(ATTR_SKT_FN_TREADS, ref strVal);
            _treads = strVal;
            strVal = _finishedTreads;
            stream.ReadField(ATTR_SKT_FN_FINISHED_TREADS, ref strVal);
            _finishedTreads = strVal;
            strVal = _startingStep;
            stream.ReadField(ATTR_SKT_FN_STARTING_STEP, ref strVal);
            _startingStep = strVal;
            strVal = _skirtWall;
            stream.ReadField(ATTR_SKT_FN_SKIRT_WALL, ref strVal);
            _skirtWall = strVal;
            strVal = _skirtOpen;
            stream.ReadField(ATTR_SKT_FN_SKIRT_OPEN, ref strVal);
            _skirtOpen = strVal;

            stream.ReadField(ATTR_SKT_FN_NUM_ROUGH_STRINGERS, ref _numRoughStringers);
            stream.ReadBool(ATTR_SKT_FN_STAIRCASE_EXTERIOR, ref _exterior);
            stream.ReadBool(ATTR_SKT_FN_ANGLED_TREADS, ref _angledTreads);
            stream.ReadBool(ATTR_SKT_FN_ANGLED_TREADS_CW, ref _angledTreadCW);
            stream.ReadBool(ATTR_SKT_FN_STAIR_OPEN, ref _isOpen);
            stream.ReadBool(ATTR_SKT_FN_STAIR_WRAP_TREADS, ref _wrapTreads);

            var val = PointD.Origin;
            // The center point is assigned only when its field is actually read. Otherwise any
            // existing value is kept.
            if (stream.ReadField(ATTR_SKT_FN_ANGLED_TREAD_CENTER_PT, ref val)) {
                _angledTreadCenterPt = val;
            }

            // Both continuous-cut fields start at 0 and false before reading, not at values kept
            // from earlier, so a stream without these tags leaves cuts off.
            _numContinuousCuts = 0;
            stream.ReadField(ATTR_SKT_FN_STAIRCASE_NUM_CONTINUOUS_CUTS, ref _numContinuousCuts);
            _continuousCutsEnabled = false;
            stream.ReadBool(ATTR_SKT_FN_STAIRCASE_CONTINUOUS_CUTS_ENABLED, ref _continuousCutsEnabled);

            // Loading always marks the room as grouped as a staircase.
            GroupType = SktGroupingType.Staircase;
            return true;
        }
        [SktSketchSchemaSimpleType(TAG = "ATTR_SKT_FN_STAIRCASE_CONSTRUCTION", TypeOfData = SktTypeOfData.type_enumeration, FullEnumName = "Sketch.Interface.StaircaseFramingConstructionType")]
        public override void Write(OutStream stream) {
            base.Write(stream);
            _renderMaterialRiser?.Write(stream, ATTR_SKT_RENDER_MTL_RISER);
            _renderMaterialTread?.Write(stream, ATTR_SKT_RENDER_MTL_TREAD);

            stream.WriteField(ATTR_SKT_FN_TOTAL_LENGTH, _totalLength);
            stream.WriteField(ATTR_SKT_FN_TOTAL_RISE, _totalRise);
            stream.WriteField(ATTR_SKT_FN_RISER_COUNT, _riserCount);

            stream.WriteField(ATTR_SKT_FN_TREAD_OVERHANG, _treadOverhang);
            stream.WriteField(ATTR_SKT_FN_TREAD_BASE_HEIGHT, _treadBaseHeight);
            stream.WriteField(ATTR_SKT_FN_STAIR_OVERCUT, _stairOvercut);

            stream.WriteField(ATTR_SKT_FN_ORIENTATION, _orientation);
            stream.WriteField(ATTR_SKT_FN_TOP_CEILING_HEIGHT, _topCeilingHeight);
            stream.WriteField(ATTR_SKT_FN_CEILING_STEP_LENGTH, _ceilingStepLength);
            stream.WriteBool(ATTR_SKT_FN_CALC_TOP_SURFACES, _calcTopSurfaces);

            stream.WriteField(ATTR_SKT_FN_STAIRCASE_CONSTRUCTION, (int)_staircaseConstruction);
            stream.WriteField(ATTR_SKT_FN_ROUGH_STRINGERS, _roughStringers);
            stream.WriteField(ATTR_SKT_FN_RISERS, _risers);
            stream.WriteField(ATTR_SKT_FN_TREADS, _treads);
            stream.WriteField(ATTR_SKT_FN_FINISHED_TREADS, _finishedTreads);
            stream.WriteField(ATTR_SKT_FN_STARTING_STEP, _startingStep);
            stream.WriteField(ATTR_SKT_FN_SKIRT_WALL, _skirtWall);
            stream.WriteField(ATTR_SKT_FN_SKIRT_OPEN, _skirtOpen);

            stream.WriteBool(ATTR_SKT_FN_STAIR_OPEN, _isOpen);
            stream.WriteBool(ATTR_SKT_FN_STAIR_WRAP_TREADS, _wrapTreads);

            stream.WriteField(ATTR_SKT_FN_NUM_ROUGH_STRINGERS, _numRoughStringers);
            stream.WriteBool(ATTR_SKT_FN_STAIRCASE_EXTERIOR, _exterior);
            stream.WriteBool(ATTR_SKT_FN_ANGLED_TREADS, _angledTreads);
            stream.WriteBool(ATTR_SKT_FN_ANGLED_TREADS_CW, _angledTreadCW);

            // The center point is written only when it has a value, matching Read, which keeps the
            // current value when the tag is missing.
            if (_angledTreadCenterPt.HasValue) {
                stream.WriteField(ATTR_SKT_FN_ANGLED_TREAD_CENTER_PT, _angledTreadCenterPt.Value);
            }

            stream.WriteField(ATTR_SKT_FN_STAIRCASE_NUM_CONTINUOUS_CUTS, _numContinuousCuts);
            stream.WriteBool(ATTR_SKT_FN_STAIRCASE_CONTINUOUS_CUTS_ENABLED, _continuousCutsEnabled);
        }
        #endregion

        #region Transformation

        /// <summary>
        /// When a source is given, orientation, length, start and end points, steps and bad-step
        /// polygons are first reset from it. The matrix is then applied to those values, so the
        /// result is the source's geometry transformed rather than this object's. The base
        /// transform runs last.
        /// </summary>
        public override void Transform(Transform transform, Base pSource) {
            double origTotalLength = _totalLength;

            if (pSource != null) {
                Staircase SrcStair = (Staircase)pSource;
                _orientation = SrcStair._orientation;
                _totalLength = SrcStair._totalLength;
                // A source with no angled-tread center point leaves this staircase's own center
                // point in place.
                if (SrcStair._angledTreadCenterPt.HasValue) {
                    _angledTreadCenterPt = SrcStair._angledTreadCenterPt;
                }
                _startPt = SrcStair._startPt;
                _endPt = SrcStair._endPt;

                this.AllStairs.Clear();

                foreach (var stair in SrcStair.AllStairs) {
                    Stair dstStair = new Stair(stair.Height, stair.First, stair.Last, stair.IntersectLine) {
                        Tread = new Polygon(stair.Tread),
                    };
                    foreach (var lSeg in stair.RiserLines) {
                        dstStair.RiserLines.Add(lSeg);
                    }
                    this.AllStairs.Add(dstStair);
                }

                if (SrcStair._badStairs != null) {
                    if (_badStairs == null) {
                        _badStairs = new Polygons();
                    } else {
                        _badStairs.Clear();
                    }
                    foreach (Polygon poly in SrcStair._badStairs) {
                        _badStairs.Add(new Polygon(poly));
                    }
                } else {
                    _badStairs = null;
                }
            }

            if (_angledTreadCenterPt.HasValue) {
                PointD pt = _angledTreadCenterPt.Value;
                pt = transform.Matrix.Transform(pt);
                _angledTreadCenterPt = pt;
            }

            // Orientation times length is mapped together with the origin and the difference is
            // taken, so any translation cancels and only rotation and scale remain. For example, a
            // unit X orientation with length 100 under a uniform scale of 2 gives a vector of
            // length 200 along X.
            PointD ptOrigin = PointD.Origin;
            PointD ptEnd = _orientation * _totalLength;

            ptOrigin = transform.Matrix.Transform(ptOrigin);
            ptEnd = transform.Matrix.Transform(ptEnd);
            PointD v = PointD.Vector(ptOrigin, ptEnd);

            _totalLength = v.Magnitude;
            _orientation = v.Normalize();
            ptOrigin = PointD.Origin;
            // The last orientation is mapped the same way, and only its direction is kept.
            ptEnd = _lastOrientation * _totalLength;

            ptOrigin = transform.Matrix.Transform(ptOrigin);
            ptEnd = transform.Matrix.Transform(ptEnd);
            _lastOrientation = PointD.NormalizedVector(ptOrigin, ptEnd);

            // The ceiling step length scales by the same ratio as the total length. For example,
            // 100 becoming 200 doubles it. The EQ0 check avoids dividing by a zero original
            // length.
            if (!SMathExt.EQ0(origTotalLength)) {
                double scale = _totalLength / origTotalLength;
                _ceilingStepLength *= scale;
            }
            _startPt = transform.Matrix.Transform(_startPt);
            _endPt = transform.Matrix.Transform(_endPt);

            foreach (Stair stair in AllStairs) {
                stair.Tread.Transform(transform.Matrix);
                // Riser lines are transformed by index and written back, so each list entry is
                // replaced with its transformed segment.
                for (int i = 0, riserLineCount = stair.RiserLines.Count; i < riserLineCount; i++) {
                    LineSeg lSeg = stair.RiserLines[i];
                    lSeg = lSeg.Transform(transform.Matrix);
                    stair.RiserLines[i] = lSeg;
                }
            }
            if (this._badStairs != null) {
                foreach (Polygon poly in this._badStairs) {
                    poly.Transform(transform.Matrix);
                }
            }

            base.Transform(transform, pSource);
        }
        #endregion

        #region Selection

        #endregion

        #region Display

        /// <summary>
        /// Returns the rectangle's side across the orientation when isWidth is true, and the side
        /// along it otherwise. Both are 0 for a missing stair or one that is not a plain rectangle.
        /// For example, sides of 3000 along the orientation and 900 across give 3000 as length and
        /// 900 as width. If neither of the first two sides is parallel to the orientation, both
        /// stay 0.
        /// </summary>
        private static double GetWidthLength(Staircase stair, bool isWidth) {

            if (stair == null || !IsSimpleRegularStair(stair)) {
                return 0;
            }

            var poly = stair.GetStaircasePolygon();
            var o = stair.GetOrientation();
            var lSeg0 = poly.GetSide(0);
            var lSeg1 = poly.GetSide(1);
            double widthLength = 0.0;
            double length = 0.0;

            if (lSeg0.GetVector().IsEqualOrOpposite(o)) {
                length = lSeg0.GetLength();
                widthLength = lSeg1.GetLength();
            } else if (lSeg1.GetVector().IsEqualOrOpposite(o)) {
                length = lSeg1.GetLength();
                widthLength = lSeg0.GetLength();
            }

            return isWidth ? widthLength : length;
        }

        /// <summary>
        /// A staircase is simple when its polygon has exactly four points, forms a rectangle and
        /// the stair has no angled treads.
        /// </summary>
        private static bool IsSimpleRegularStair(Staircase stair) {
            if (stair == null) {
                return false;
            }
            Polygon poly = stair.GetStaircasePolygon();
            if (poly.Count != 4 || !poly.IsRectangle(false) || stair.AngledTreads) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Hidden staircases draw nothing, not even the base room display. Drawing goes behind
        /// walls at Z order 0 when translucent windows, clip-filter display or outline mode is on;
        /// otherwise steps use Z order 3 and the arrow uses 7. Clip-filter display draws the
        /// interior polygon at Z order 2 in place of the steps and skips the arrow.
        /// </summary>
        public override void PlanDisplay(DisplayParams dp) {

            SelectiveViewMode selVwMode = GetSelectiveViewMode(_piElementType, _piElementClass, dp, false);
            if (selVwMode == SelectiveViewMode.HIDE) {
                return;
            }

            RenderFillType renderType;

            bool bIsClDisplay = dp.view.IsDisplayFlagOn((uint)SktDisplayFlags.SKT_DSP_FLAG_CLIP_FILTER_DISPLAY);
            bool bIsWallDrawBehind = SMath.IsFlagOn((uint)dp.dispFlags, (uint)SktDisplayFlags.SKT_TRANSLUCENT_WINDOWS) |
                bIsClDisplay || selVwMode == SelectiveViewMode.OUTLINE;

            dp.engine.SetZOrder(bIsWallDrawBehind ? 0 : 3);

            DrawingProps drawingProps = (selVwMode != SelectiveViewMode.OUTLINE) ? DrawingProps.ROOM : DrawingProps.ROOM;

            if (StandardSetDrawProps(dp, (int)drawingProps, out renderType)) {

                // Outline mode changes the fill to an outline, whatever StandardSetDrawProps
                // returned.
                if (selVwMode == SelectiveViewMode.OUTLINE) {
                    renderType = RenderFillType.RFT_OUTLINE;
                }

                if (!bIsClDisplay) {
                    PlanDisplaySteps(dp);
                } else {
                    if (selVwMode != SelectiveViewMode.OUTLINE) {
                        DrawProps drawProps = DrawProps.GetDrawProp(DrawingProps.ROOM);
                        drawProps.SetProps(dp.engine);
                    }

                    dp.engine.SetZOrder(2);
                    dp.engine.Polygon(_interiorPoly, renderType);
                }
            }

            dp.engine.SetZOrder(bIsWallDrawBehind ? 0 : 7);

            // The orientation arrow is drawn only for a valid shape outside clip-filter display.
            // In outline mode it skips StandardSetDrawProps; otherwise it is drawn only if that
            // call allows it.
            if (IsValidShape() && !bIsClDisplay) {
                bool allowDisplay = selVwMode == SelectiveViewMode.OUTLINE || StandardSetDrawProps(dp, (int)DrawingProps.ROOM, out renderType);
                if (allowDisplay) {
                    DrawOrientation(dp);
                }
            }
            base.PlanDisplay(dp);
        }
        #endregion
    }
}
