/*
 * Drives interactive drawing of a stair run inside a room. A base wall fixes the stair width, and
 * the dragged wall (_pWall) is held perpendicular to it from their shared vertex. DragTo moves the
 * dragged end, then looks along the base wall's direction for the opposite room wall, and may
 * shift the end onto a nearby room vertex or a computed corner point before dragging again. The
 * other-wall lookup, corner-point search and bad-angle check share helpers that derive the run and
 * base directions from the shared end. They also chain start-room walls from a found wall back to
 * the base wall's far vertex. DisplayTreadLines reuses the same lookup to draw evenly spaced tread
 * lines across the run.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System.Collections;
using System.Collections.Generic;
using static System.Math;

namespace Sketch.Busi {
    /// <summary>
    /// Adds the base wall, the start room and an anchor point for the far side of the stair to the
    /// free-wall drawing; a null StartRoom switches off every room-wall lookup in DragTo and
    /// DisplayTreadLines.
    /// </summary>
    public class StairPrim : FreeWallPrim {
        /// <summary>
        /// Numeric values matter: DragTo casts the inherited drag's success bool to 0 or 1, so a
        /// plain successful drag is SUCCESS_ONE_WALL; SUCCESS_TWO_WALL is set only when no opposite
        /// room wall is accepted.
        /// </summary>
        public enum DragResult {
            FAILURE         = 0,
            SUCCESS_ONE_WALL,
            SUCCESS_TWO_WALL
        }
        public StairPrim(Document doc, SktID levelID, Action undo) : base(doc, levelID, false, undo) {
            LastLandingID = 0;
        }
        public Wall  ReferenceWall { get; set; }
        public Wall  BaseWall { get; set; }
        public Room  StartRoom { get; set; }
        public SktID LastLandingID { get; set; }
        /// <summary>
        /// The base wall's full length, or 0 before a base wall is set; GetSpecialPoint divides it
        /// by a sine to size its offset.
        /// </summary>
        public double StairWidth {
            get {
                double ret = 0;
                if (BaseWall != null) {
                    ret = BaseWall.GetLength();
                }
                return ret;
            }
        }
        /// <summary>
        /// Unless snapping is off, projects the point onto the line through the start vertex along
        /// the base wall's normal, which keeps the dragged wall perpendicular to the base wall.
        /// BaseWall is filled from ReferenceWall on first use here, so ReferenceWall must be set
        /// before the first snapped drag.
        /// </summary>
        protected override void SnapToStdAngle(ref PointD pt) {
            if (!_noSnap) {
                PointD baseVert = _pLevel.GetByID<LevelVertex>(_startVertID).Point;
                if (BaseWall == null) {
                    BaseWall = ReferenceWall;
                }
                PointD wallNormVect = BaseWall.GetNormal();
                PointD pt2          = baseVert + wallNormVect;
                LineSeg ls          = new LineSeg(baseVert, pt2);
                pt = ls.SnapPointXY(pt, 1e-06);
            }
        }
        public override void Display(DisplayParams dp) {
            if (BaseWall != null) {
                BaseWall.PlanDisplay(dp);
            }
            base.Display(dp);
        }
        /// <summary>
        /// Clears the room and both wall references after the inherited reset, so the next snapped
        /// drag takes BaseWall from ReferenceWall afresh.
        /// </summary>
        public override void Initialize() {
            base.Initialize();
            _noSnap       = false;
            StartRoom     = null;
            BaseWall      = null;
            ReferenceWall = null;
        }
        /// <summary>
        /// Adds a center-to-center dimension of the base wall on top of the inherited measurements.
        /// </summary>
        public override void GetMeasurements() {
            base.GetMeasurements();
            if (BaseWall != null) {
                _measurements.Add(new LinearMeasurement(BaseWall, MSR_TYPE.CENTER_TO_CENTER, BaseWall.Document));
                _measurements.Update();
            }
        }
        public void SetStartRoomByID(SktID roomID) {
            StartRoom = _pLevel.GetByID<Room>(roomID);
        }
        /// <summary>
        /// Returns FAILURE when the inherited drag fails. With a start room, otherPt receives the
        /// point found across the run. If an opposite wall is hit, a corner point from
        /// GetSpecialPoint (tried first) or else a room vertex near otherPt moves currPoint by the
        /// offset between that point and its projection on the currPoint–otherPt line, and the drag
        /// is redone. No opposite wall (zero-length run, nothing hit, or a bad angle) yields
        /// SUCCESS_TWO_WALL.
        /// </summary>
        public DragResult DragTo(ref PointD currPoint, SktID otherWallID, out PointD otherPt) {
            DragResult ret = (DragResult)(DragTo(ref currPoint, false) ? 1 : 0);
            if (ret > 0 && StartRoom != null) {
                Wall otherWall = GetOtherWall(currPoint, otherWallID, out otherPt);
                if (otherWall != null) {
                    PointD? specialPt = GetSpecialPoint(otherWall, currPoint);
                    PointD? closeVertPt = specialPt ?? GetCloseVertPoint(otherPt);
                    if (closeVertPt != null) {
                        PointD closeVertIntPt = closeVertPt.Value;
                        PointD intIntPt = PointD.Vector(new LineSeg(currPoint, otherPt).SnapPoint(closeVertIntPt, 1e-06), closeVertIntPt);
                        currPoint += intIntPt;
                        ret = (DragResult)(DragTo(ref currPoint, false) ? 1 : 0);
                    }
                }
                else {
                    ret = DragResult.SUCCESS_TWO_WALL;
                }
            }
            else {
                // otherPt must be assigned on every path; without a start room or after a failed
                // drag it is the origin.
                otherPt = PointD.Origin;
            }
            return ret;
        }
        public void SetWallToDefaultThickness() {
            if (_pWall != null) {
                _pWall.SetThickness(_doc.DocPrefs.WallThickness, true);
            }
        }
        public void SetOtherWallStartPoint(PointD otherPt) {
            _otherWallStartPoint = otherPt;
        }
        public LevelVertex GetEndVertex() {
            return _pLevel.GetByID<LevelVertex>(_endVertID);
        }
        public LevelVertex GetStartVertex() {
            return _pLevel.GetByID<LevelVertex>(_startVertID);
        }
        /// <summary>
        /// Ends a tread line that has no room wall to stop at: the anchor _otherWallStartPoint is
        /// projected onto the line through currPt along the base direction, so all such tread ends
        /// line up with the anchor.
        /// </summary>
        public void GetOtherWallEnd(PointD currPt, out PointD otherPt) {
            PointD baseVect = GetBaseVector();
            PointD baseEnd  = currPt + baseVect;
            LineSeg ls      = new LineSeg(currPt, baseEnd);
            otherPt = ls.SnapPointXY(_otherWallStartPoint, 1e-06);
        }
        /// <summary>
        /// A zero-length dragged wall short-circuits to the base wall's far end. Otherwise the
        /// nearest room wall face along the base direction is taken; if nothing is hit, otherIntPt
        /// falls back to the base wall's far end. If the chain back to the base wall turns at a bad
        /// angle, the wall is rejected and otherIntPt becomes the offending vertex.
        /// </summary>
        public Wall GetOtherWall(PointD currPt, SktID otherWallID, out PointD otherIntPt) {
            Wall    ret;
            PointD  basePt;
            if (_pWall.GetCenterLine().GetLengthXY() == 0) {
                int     sharedEnd = BaseWall.GetSharedEnd(_pWall);
                basePt = BaseWall.GetBaseLineEndPoint(sharedEnd.Other()); // other wall - closest to where we walking from
                otherIntPt = basePt;
                return null;
            }
            ret = GetClosestWall(currPt, otherWallID, out otherIntPt, true);
            if (ret == null) {    // nothing hit along the base direction, use the far end of the base wall
                otherIntPt = BaseWall.GetBaseLineEndPoint(BaseWall.GetSharedEnd(_pWall).Other());
            }
            if (ret != null) {    // see if we can go there...
                LevelVertex vert = CheckForBadAngle(ret);
                if (vert != null) {
                    otherIntPt = vert.Point;
                    ret = null;
                }
            }
            return ret;
        }
        /// <summary>
        /// Usable length is the dragged wall's length less half the default wall thickness.
        /// Example: length 106 with thickness 12 gives 100, and treadWidth 11 gives floor(100/11) =
        /// 9 treads of about 11.11. If that is below the minimum the count drops by one (only when
        /// above one); if above the maximum it rises by one; each check runs once.
        /// </summary>
        public void DisplayTreadLines(DisplayParams dp, double treadWidth) {
            if (BaseWall == _pWall) { return; }    // thought about landings and stuff, nah
            dp.engine.SetPenColor(SysCore.STDCOLOR_LIMEGREEN);
            double      intStairWidth   = _pWall.GetCenterLine().GetLengthXY() - (_doc.DocPrefs.WallThickness * 0.5);
            int         numWalls        = (int)(intStairWidth / treadWidth); ;
            // At least one tread, so the width division below never divides by zero.
            if (numWalls == 0) { ++numWalls; }
            double actTreadWidth = intStairWidth / numWalls;
            if (numWalls > 1 && actTreadWidth < DimDefs.MinTreadWidth) {
                --numWalls;
                actTreadWidth = intStairWidth / numWalls;
            }
            if (actTreadWidth > DimDefs.MaxTreadWidth) {
                ++numWalls;
                actTreadWidth = intStairWidth / numWalls;
            }
            int         sharedEnd       = _pWall.GetSharedEnd(BaseWall);
            // -1 means the dragged and base walls share no end, so there is no vertex to step
            // from.
            if (sharedEnd == -1) { return; }
            PointD      sharedVert      = _pWall.GetBaseLineEndPoint(sharedEnd);
            PointD      intVect         = GetOrientation() * actTreadWidth;
            PointD      sharedVertPt    = sharedVert + intVect;
            // Steps from the shared vertex along the run by the adjusted tread width, drawing one
            // line per step until the distance exceeds the usable length; with 9 treads of 11.11
            // over 100, lines fall at 11.11, 22.22 and onward to the end.
            while(sharedVertPt.Distance2D(sharedVert).LE(intStairWidth)) {
                PointD otherPt = PointD.Origin;
                // GetOtherWall is consulted only with a start room. Its fallback point, or the
                // origin without a room, seeds the anchor while it is still zero, and any tread
                // without an opposite wall is then ended by projecting that anchor.
                if (StartRoom == null || GetOtherWall(sharedVertPt, 0, out otherPt) == null) {
                    if (_otherWallStartPoint.IsZero()) {
                        _otherWallStartPoint = otherPt;
                    }
                    GetOtherWallEnd(sharedVertPt, out otherPt);
                }
                dp.engine.Line(sharedVertPt, otherPt);
                sharedVertPt  += intVect;
            }
        }
        /// <summary>
        /// First wall at the vertex that bounds the room, is not free-standing and is not the
        /// excluded wall; with several candidates the vertex's wall order decides, and null means
        /// none.
        /// </summary>
        static Wall RoomWallFromVert(LevelVertex vert, SktID thisRoomID, SktID notThisWallID) {
            foreach (Wall intWall in vert.GetWalls()) {
                if (intWall.ID != notThisWallID && !intWall.IsFreeStanding() && intWall.ContainsRoomID(thisRoomID)) {
                    return intWall;
                }
            }
            return null;
        }
        /// <summary>
        /// Looks for an end point near currPt where the stair clears a corner of the start room.
        /// The room-wall chain is walked from the base wall's far vertex until otherWall is
        /// reached. Only if another room wall meets otherWall's far vertex is a point computed, and
        /// that first case returns whether or not a point was found.
        /// </summary>
        PointD? GetSpecialPoint(WallBase otherWall, PointD currPt) {
            PointD?         ret = null;
            LevelVertex     baseVert    = GetOtherBaseVert();
            Stack<SktID>    intStack    = GetWallToVertIDStack(otherWall, baseVert);
            LevelVertex     prevVert    = baseVert;
            while (intStack.Count > 0) {
                SktID   currID      = intStack.Pop();
                Wall    intWall     = _pLevel.GetByID<Wall>(currID);
                bool    v0isBase    = intWall.V0 == prevVert.ID;
                LevelVertex intVert = v0isBase ? intWall.GetVertex(1) : intWall.GetVertex(0);
                if (intWall == otherWall) {
                    Wall roomWall = RoomWallFromVert(intVert, StartRoom.ID, otherWall.ID);
                    if (roomWall != null) {
                        // roomWall and otherWall go from above intVert away...
                        PointD  orientationVect = GetOrientation();
                        PointD  ccwVect         = -orientationVect;
                        // Direction of the adjoining room wall pointing away from the shared
                        // vertex intVert.
                        PointD  otherRmVect     = roomWall.GetVector(roomWall.V0 == intVert.ID);
                        PointD  baseVect        = GetBaseVector();
                        double  angFromOrToBase = Math.Acos(otherRmVect.DotProduct(baseVect));
                        // The acos of the dot product is read as the angle between the room wall
                        // and the base direction; under π/2 the room wall leans along the base
                        // direction and no point is offered.
                        if (angFromOrToBase < 1.5707963267948966) { return ret; }
                        // Half the angle between the room wall and the reversed run direction; it
                        // is used only between π/8 and π/2 (22.5° to 90°).
                        double ang = Math.Acos(otherRmVect.DotProduct(ccwVect)) * 0.5;
                        if (ang.GE(0.39269908169872414) && ang.LE(1.5707963267948966)) {
                            // The bisector meets the room wall at ang, so an offset of StairWidth
                            // / sin(ang) along it lands exactly StairWidth from the wall line.
                            // Example: a room wall at 90° to the reversed run gives ang = 45°, and
                            // StairWidth 36 gives about 50.9.
                            double  intLen      = StairWidth / Math.Sin(ang);
                            PointD  baseVertPt  = baseVert.Point;
                            PointD  farPoint    = baseVertPt + orientationVect * 1e6;
                            LineSeg projectLn   = new LineSeg(baseVertPt, farPoint);
                            PointD  rmVertPt;
                            uint    intinIndex;
                            bool    bo;
                            // The run line is cast from the base wall's far vertex along the run
                            // direction; the bisector offset is applied where it crosses the room
                            // wall's centerline.
                            if (roomWall.GetCenterLine().IntersectsXY(projectLn, out intinIndex, out bo, out rmVertPt)) {
                                // Summing the two directions points along their bisector.
                                PointD  testRmVect  = ccwVect + otherRmVect;
                                testRmVect = testRmVect.ScaledVector(intLen);
                                PointD  intPt       = rmVertPt + testRmVect;
                                double  dist        = intPt.Distance2D(currPt);
                                if (dist < FREE_VERT_SNAP) {
                                    ret = intPt;
                                }
                            }
                        }
                        return ret;
                    }
                }
                prevVert = intVert;
            }
            return ret;
        }
        /// <summary>
        /// Picks the start-room vertex nearest otherPt, skipping vertices of the dragged and base
        /// walls and any connected to a sector wall. Each vertex's snap radius is the larger of
        /// FREE_VERT_SNAP and its thickest wall, so a vertex on a 12-thick wall is caught up to 12
        /// away when FREE_VERT_SNAP is smaller. Null when none is in range.
        /// </summary>
        PointD? GetCloseVertPoint(PointD otherPt) {
            PointD? ret = null;
            LevelVerts verts        = StartRoom.GetVerts();
            double dist   = double.MaxValue;
            foreach (LevelVertex vert in verts) {
                SktID id    = vert.ID;
                if (!_pWall.HasVertexID(id) && !BaseWall.HasVertexID(id)) {
                    double snapDist = FREE_VERT_SNAP;
                    foreach (Wall wall in vert.GetWalls()) {
                        snapDist = Math.Max(snapDist, wall.Thickness);
                    }
                    PointD intPt = vert.Point;
                    double altDist = intPt.Distance2D(otherPt);
                    if (altDist <= snapDist && altDist < dist && !_pLevel.IsConnectedToSectorWall(vert)) {
                        dist = altDist;
                        ret = intPt;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Walks the chain of room walls from the base wall's far vertex toward closeWall,
        /// measuring each wall's direction from its near to its far vertex against the run angle,
        /// in the rotation sense from GetOrientationAngle. The first vertex whose wall is more than
        /// 45 and less than 180 off is returned. The walk also stops if a vertex is null; null
        /// overall means no such turn.
        /// </summary>
        LevelVertex CheckForBadAngle(WallBase closeWall) {
            // check for bad angle (< 90)...  start at vert on good wall opposite vert on close wall.
            LevelVertex ret = null;
            bool    ccw;
            double  orientationAngle    = GetOrientationAngle(out ccw);
            LevelVertex currVert        = GetOtherBaseVert();
            Stack<SktID>    intStack    = GetWallToVertIDStack(closeWall, currVert);
            while (intStack.Count > 0 && currVert != null) {
                SktID currID = intStack.Pop();
                Wall intWall    = _pLevel.GetByID<Wall>(currID);
                bool    goWith0 = intWall.V0 == currVert.ID;
                LevelVertex nextVert    = goWith0 ? intWall.GetVertex(1) : intWall.GetVertex(0);
                double otherAng = GetOtherAngle(currVert, nextVert);
                double offAng   = GetAngBasedOffAng(ccw, otherAng, orientationAngle);
                if (offAng > (90d / 2) && offAng < 180) {
                    ret = currVert;
                    break;
                }
                currVert = nextVert;
            }
            return ret;
        }
        /// <summary>
        /// How far otherAng lies from mainAng in one rotation sense, wrapping through 360. Example:
        /// ccw with mainAng 30 and otherAng 300 gives 300 − 360 = −60, then 30 − (−60) = 90; not
        /// ccw with mainAng 300 and otherAng 30 gives 390 − 300 = 90.
        /// </summary>
        static double GetAngBasedOffAng(bool ccw, double otherAng, double mainAng) {
            if (ccw) {
                if (otherAng > mainAng) { otherAng -= 360; }
                otherAng = mainAng - otherAng;
            }
            else {
                if (otherAng < mainAng) { otherAng += 360; }
                otherAng = otherAng - mainAng;
            }
            return otherAng;
        }
        /// <summary>
        /// Returns the closest wall of the start room along the base direction
        /// </summary>
        /// <param name="currPt">New end pt</param>
        /// <param name="closeWallInt">intersection point</param>
        /// <returns></returns>
        Wall GetClosestWall(PointD currPt, SktID otherWallID, out PointD closeWallInt, bool useSurface) {
            // Scaling by 1e6 makes the segment from currPt reach far along the base direction, so
            // walls well past the base wall's length are still tested.
            PointD baseVect = GetBaseVector() * 1e6;
            PointD farPoint = currPt + baseVect;
            LineSeg possLine = new LineSeg(currPt, farPoint);
            IEnumerable<Wall> walls     = StartRoom.GetWalls();
            Wall         ret       = null;
            closeWallInt = PointD.Origin;
            foreach (Wall intWall in walls) {
                // The dragged wall and the caller's excluded wall are skipped; with useSurface
                // both surface lines are tested, so the nearer face of a thick wall wins.
                if (intWall != _pWall && intWall.ID != otherWallID) {
                    int wallIter = 0;
                    while(wallIter < (useSurface ? 2 : 1)) {
                        LineSeg wallLine = useSurface ? intWall.GetSurfaceLine(wallIter) : intWall.GetCenterLine();
                        if (possLine.IntersectsXY(wallLine, out _, out _, out PointD intPt)) {
                            PointD startPt = currPt;
                            if (ret == null || intPt.Distance2D(startPt) < closeWallInt.Distance2D(startPt)) {
                                ret = intWall;
                                closeWallInt = intPt;
                            }
                        }
                        ++wallIter;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Builds two chains of start-room walls that begin with closeWall, one leaving its V0 and
        /// one leaving its V1, each followed until vert is reached or no wall qualifies. The last
        /// wall pushed, nearest vert, is on top, so popping walks from vert back to closeWall. Null
        /// if either argument is null.
        /// </summary>
        Stack<SktID> GetWallToVertIDStack(WallBase closeWall, LevelVertex vert) {
            if (closeWall == null || vert == null) { return null; }
            SktID       closeWallID         = closeWall.ID;
            Stack<SktID>ret                 = new Stack<SktID>();
            ret.Push(closeWallID);
            Stack<SktID>possOtherStack      = new Stack<SktID>();
            possOtherStack.Push(closeWallID);
            LevelVertex closeV0             = closeWall.GetVertex(0);
            LevelVertex closeV1             = closeWall.GetVertex(1);
            AddToStack(ret, closeV0, closeWallID, vert.ID);
            AddToStack(possOtherStack, closeV1, closeWallID, vert.ID);
            // The top of the V0 chain decides: the direction between its end away from vert and
            // vert is compared with the run direction, and unless it is opposite, the V1 chain is
            // returned.
            SktID       latestCloseWallRetID = ret.Peek();
            Wall        wallToTest      = _pLevel.GetByID<Wall>(latestCloseWallRetID);
            PointD      farPt           = (wallToTest.V0 == vert.ID ? wallToTest.GetVertex(1) : wallToTest.GetVertex(0)).Point;
            PointD      vertPt          = vert.Point;
            PointD      testVect        = PointD.NormalizedVector(farPt, vertPt);
            if (!GetOrientation().IsOpposite(testVect)) {
                return possOtherStack;
            }
            return ret;
        }
        /// <summary>
        /// Recursive step: at currVert it takes the first room wall that is not free-standing and
        /// not the wall just followed, pushes it and continues from that wall's other vertex. It
        /// stops at testVertID, a null vertex, or a vertex with no such wall. The vertex's wall
        /// order picks the branch where several qualify.
        /// </summary>
        void AddToStack(Stack<SktID> currStack, LevelVertex currVert, SktID currWallID, SktID testVertID) {
            if (currVert == null || currVert.ID == testVertID) { return; }
            foreach (Wall intWall in currVert.GetWalls()) {
                if (!intWall.IsFreeStanding() && intWall.ID != currWallID && intWall.ContainsRoomID(StartRoom.ID)) {
                    bool    v0isCurr    = intWall.V0 == currVert.ID;
                    currVert = v0isCurr ? intWall.GetVertex(1) : intWall.GetVertex(0);
                    SktID   currwallID  = intWall.ID;
                    currStack.Push(currwallID);
                    AddToStack(currStack, currVert, currwallID, testVertID);
                    return;
                }
            }
        }
        /// <summary>
        /// Base wall direction pointing away from the vertex shared with the dragged wall; the
        /// opposite-wall search and the tread ends run along it.
        /// </summary>
        PointD GetBaseVector() {
            int     sharedEnd       = BaseWall.GetSharedEnd(_pWall);
            return BaseWall.GetVector(sharedEnd == 0); // away from sharedVert
        }
        /// <summary>
        /// Run direction: the dragged wall pointing away from the shared vertex; treads are stepped
        /// along it.
        /// </summary>
        PointD GetOrientation() {
            int         sharedEnd       = _pWall.GetSharedEnd(BaseWall);
            return _pWall.GetVector(sharedEnd == 0);            // away from sharedVert
        }
        /// <summary>
        /// The base wall's end not shared with the dragged wall, where the room-wall chains start.
        /// </summary>
        LevelVertex GetOtherBaseVert() {
            int sharedEnd       = BaseWall.GetSharedEnd(_pWall);
            int otherBaseEnd    = sharedEnd.Other();
            return BaseWall.GetVertex(otherBaseEnd);
        }
        /// <summary>
        /// Returns the run direction's AngleArc. It sets ccw when the Atan2 difference (run minus
        /// base), wrapped into range, is negative, i.e. the base direction lies counterclockwise of
        /// the run. Example: run at 90° and base at 180° give −90°, so ccw is true; differences
        /// above π count as negative.
        /// </summary>
        double GetOrientationAngle(out bool ccw) {
            PointD  orientationVect = GetOrientation();
            PointD  baseVector      = GetBaseVector();
            double  ang             = Atan2(orientationVect.Y, orientationVect.X) -
                                      Atan2(baseVector.Y, baseVector.X);
            ccw = ( ang > -System.Math.PI && ang < 0) || ang > System.Math.PI;
            return orientationVect.AngleArc;
        }
        /// <summary>
        /// AngleArc of the direction from the first vertex to the second, compared with the run
        /// angle in CheckForBadAngle.
        /// </summary>
        static double GetOtherAngle(LevelVertex firstVert, LevelVertex secondVert) {
            PointD  firstPt     = firstVert.Point;
            PointD  otherPt     = secondVert.Point;
            PointD  possVect    = PointD.Vector(firstPt, otherPt);
            return possVect.AngleArc;
        }
        /// <summary>
        /// Anchor for tread ends that have no room wall; set by SetOtherWallStartPoint or seeded by
        /// DisplayTreadLines while still zero.
        /// </summary>
        PointD _otherWallStartPoint;
        /// <summary>
        /// When true, SnapToStdAngle leaves points unchanged; Initialize clears it.
        /// </summary>
        bool _noSnap;
    }
}
