/*
 * Lets the user choose where and in which direction flooring is laid in the selected room. Mouse
 * moves call Hover, which uses SetBasePoint to look up the room's floor polygons from the flooring
 * estimator. It takes a point on the side at _rotateFromSide, at end _curRotSegT, and fills _arrow
 * with three arrows that Paint draws in red. Button up records undo and calls the private Finish.
 * Finish writes the start point and normal into the room and, outside copy and shift mode, stamps
 * the direction on every room of the adjacent group. RotateRollDirection steps that side and end
 * state, which GetFloorPolygons resets whenever the selected room changes.
 */
using System;
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using static System.Math;

namespace Sketch.UI.Logic
{
    [Serializable]
    public class FloorRollDirectionOp : EditOp
    {
        /// <summary>
        /// Arrow outline rebuilt by each Hover; when it is empty, Paint draws nothing.
        /// </summary>
        private readonly Polygon _arrow;
        /// <summary>
        /// SetBasePoint always sets _basePt and _startPt to the same point; _startPt is what Finish
        /// stores in the room.
        /// </summary>
        private PointD _basePt;
        private PointD _startPt;
        /// <summary>
        /// Chosen from which end of the side is used and the polygon winding; it decides which way
        /// Hover shifts the arrows for seam overcut.
        /// </summary>
        private bool _negVec;
        /// <summary>
        /// Perpendicular to the chosen side, flipped for counter-clockwise polygons so it keeps the
        /// same orientation relative to the winding.
        /// </summary>
        private PointD _normal;
        /// <summary>
        /// A change of this ID sets _updateFlooringInSelectedRoom, which makes GetFloorPolygons
        /// reset the cached polygon and the rotation state.
        /// </summary>
        private SktID _selectedRoomID;
        private bool _updateFlooringInSelectedRoom;
        /// <summary>
        /// Side index into the floor polygon, always read through CircIndex so values past the
        /// vertex count wrap.
        /// </summary>
        private int _rotateFromSide;
        /// <summary>
        /// Only ever set to 0 or 1, so the base point is always taken at one end of the side.
        /// </summary>
        private double _curRotSegT;
        /// <summary>
        /// Polygon without openings, cached when the room changes and reused for later calls on the
        /// same room.
        /// </summary>
        private Polygon _floorWOOPolygon;
        /// <summary>
        /// Adjacent group that GetFloorPolygons last matched; Finish walks it to apply the group
        /// lay direction.
        /// </summary>
        private AdjacentGroup _adjGrp;
       
        /* constructors/destructors */
        public FloorRollDirectionOp(WorkspaceController wc) : base(SKT_OP_ID.OP_FLOORING_DIRECTION, wc)
        {
            _cursorID = 118;
            _arrow = new Polygon();
        }

        /* overriden functions */
        public override UiCore.EDIT_OP_RET Paint(UIInfo info)
        {
            DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
            dp.engine.SetFillColor(SysCore.STDCOLOR_RED);
            if(_arrow.Count > 0)
            {
                dp.engine.Polygon(_arrow, RenderFillType.RFT_BOTH);
            }
            return (UiCore.EDIT_OP_RET.OPR_SUCCESS);
        }

        public override UiCore.EDIT_OP_RET LButtonDown(UIInfo info, UiCore.PT_USE_TYPE dummy2)
        {
            return (UiCore.EDIT_OP_RET.OPR_SUCCESS);
        }
    
        private void Finish(out Room pRoom, out double materialWidth, bool isCopyMode, PointD pt)
        {
            Document doc = _wc.GetDoc();

            // Nothing is written to the room unless a side and base point can be established.
            if(SetBasePoint(pt, out pRoom, out materialWidth, out LineSeg ls, out bool isCW))
            {
                CoveringStartPoint csp;
                csp.Pt = _startPt;
                csp.Vec = _normal;
                csp.NegVec = _negVec;

                // Setting FloorUserLayDirection makes a later GetFloorPolygons rebuild the side
                // and end from FlooringRollFromHere.
                pRoom.FloorUserLayDirection = true;
                pRoom.FlooringRollFromHere = csp;

                if(!isCopyMode && !_wc.IsShiftMode)
                {
                    GroupStructs ll = _adjGrp.Groups();
                    int num = ll.Count;
                    // The first room in group order becomes GroupLayID for all; for groups [A, B,
                    // C] each room gets GroupLayID A.
                    SktID firstRoomInGroup = 0;
                    for(int i = 0; i < num; i++)
                    {
                        SktID nid = ll[i]._id;
                        if(i == 0)
                        {
                            firstRoomInGroup = nid;
                        }

                        // IDs that do not resolve to a Room are skipped.
                        if(pRoom.GetByID<Room>(nid) is Room room)
                        {
                            room.FloorGroupLayDirection = true;
                            room.GroupLayDirection = _normal;
                            room.GroupLayID = firstRoomInGroup;
                        }
                    }
                }

                // Flooring is recomputed before regrouping and reselecting so both see the new
                // start point.
                doc.UpdateFlooring();
                new UpdateGroupingProcessor(null).Process(doc);
                _wc.ReSelect();
            }
        }
        
        public override UiCore.EDIT_OP_RET LButtonUp(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            // Undo is taken before Finish changes the room.
            _wc.AddUndo();
            bool isCopyMode = _wc.IsCopyMode;
            PointD pt = info.GetCursorPos(usePtAs);

            Finish(out Room pRoom, out double materialWidth, isCopyMode, pt);

            // In copy mode the op stays active so another room can be set.
            if(!isCopyMode)
            {
                return (UiCore.EDIT_OP_RET.OPR_DONE);
            }
            else
            {
                return (UiCore.EDIT_OP_RET.OPR_SUCCESS);
            }
        }

        public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
        {
            PointD pt = info.GetCursorPos(usePtAs);
            Hover(pt, true);

            return (UiCore.EDIT_OP_RET.OPR_SUCCESS);
        }

        public override void Finish()
        {
            _wc.SendUINotification(UINotification.INVALIDATE);
        }
        /* miscellaneous functions */
        private bool SetBasePoint(PointD point, out Room ppRoom, out double materialWidth, out LineSeg lineSeg, out bool isCW)
        {
            // Outputs are set first because every early false return leaves them as they are.
            lineSeg = LineSeg.Empty;
            ppRoom = null;
            isCW = false;

            materialWidth = 0;
            Room room = GetSelectedRoom(point);
            if(room == null)
            {
                return (false);
            }

            // This call can also reset _rotateFromSide and _curRotSegT when a different room was
            // selected.
            if(!GetFloorPolygons(room, out Polygon floorWithOpenings, out Polygon floorWithoutOpenings, out materialWidth)) return false;
           
            // At least two vertices are needed to form a side.
            if(floorWithoutOpenings.Count < 2)
            {
                return (false);
            }

            // The incoming point is replaced by the end of the current side, so the result depends
            // on the rotation state rather than on the cursor.
            point = floorWithoutOpenings.GetSide(floorWithoutOpenings.CircIndex(_rotateFromSide)).GetPointByT(_curRotSegT);
            if(!GetSelection(point, out lineSeg, floorWithoutOpenings, room))
            {
                return (false);
            }
            
            bool isCopy = _wc.IsCopyMode;
            bool isShift = _wc.IsShiftMode;
            // The room itself is used when its group is Main or in copy or shift mode. Otherwise
            // its Room group is used, and ppRoom stays null if the room is not a Room.
            if(room.GetGroup().IsA(TypeID.Main) || isCopy || isShift)
            {
                ppRoom = room;
            }
            else if(room.IsA(TypeID.Room))
            {
                ppRoom = room.GetGroup() as Room;
            }

            _normal = lineSeg.GetVector();
            isCW = floorWithoutOpenings.IsCWXY();
            _normal = _normal.RotateXYMinus90();
            if(!isCW)
            {
                _normal = -_normal;
            }
         
            // Shift mode places the start exactly at the point snapped onto the side, with no
            // shift or half-width offset.
            if(isShift)
            {
                PointD basePt = lineSeg.SnapPointXY(point);
                _basePt = basePt;
                _startPt = basePt;
            }
            else
            {
                PointD pt0 = lineSeg.P0;
                PointD pt1 = lineSeg.P1;
                // Because the point is already a side end, this picks that end.
                bool nearP0 = pt0.Distance2D(point) < pt1.Distance2D(point);
                PointD pointOnTheLine = nearP0 ? pt0 : pt1;
                PointD basePt = CalcShiftAmount(room, floorWithOpenings, floorWithoutOpenings, lineSeg, pointOnTheLine);
                double materialHalfWidth = materialWidth / 2;

                // move basePt along the side by half the material width
                PointD mWidthVec = lineSeg.GetVector() * materialHalfWidth;
                // Moves half a width inward from the nearer end; with width 12 the base point sits
                // 6 along the side from P0, or 6 back from P1.
                if(nearP0)
                {
                    _negVec = isCW;
                    basePt += mWidthVec;
                    _basePt = basePt;
                }
                else
                {
                    _negVec = !isCW;
                    basePt -= mWidthVec;
                    _basePt = basePt;
                }

                _startPt = basePt;
            }

            return (true);

            /* compute actual shift based on pointOnLine */
            static PointD CalcShiftAmount(Room pRoom, Polygon floorWOPolygon, Polygon floorWOOPolygon, LineSeg lineSeg, PointD pointOnLine)
            {
                // The endpoint itself is returned whenever the adjoining wall is not perpendicular
                // or there is nothing to scan. Otherwise the end moves to the farthest projection
                // of the with-openings vertices lying between the side end and the adjoining
                // corner.
                PointD shiftAmount = pointOnLine;
                List<PointD> ptL = new List<PointD>();
                double longest = 0;
                int j = 0;
                int k;
                int staPt = 0;
                int endPt = 0;
                bool ccw;
                PointD normPt;
                PointD sPt = lineSeg.P0;
                normPt = pointOnLine != sPt ? sPt : lineSeg.P1;

                // If the point is not a vertex, j stays 0.
                int count = floorWOOPolygon.Count;
                for(int i = 0; i < count; i++)
                {
                    sPt = floorWOOPolygon[i];
                    if(sPt == pointOnLine)
                    {
                        j = i;
                        break;
                    }
                }

                sPt = floorWOOPolygon.CircGetPoint(j + 1);
                // The neighbour k is the vertex next to j that is not the side's other end,
                // wrapping so that j = 0 gives k = Count - 1; ccw records which way it lies.
                if(sPt == normPt)
                {
                    k = j - 1;
                    if(k < 0)
                    {
                        k = floorWOOPolygon.Count - 1;
                    }

                    ccw = false;
                }
                else
                {
                    k = j + 1;
                    if(k == floorWOOPolygon.Count)
                    {
                        k = 0;
                    }

                    ccw = true;
                }

                PointD ptA = pointOnLine;
                PointD ptB = floorWOOPolygon.GetPoint(k);
                PointD normVec = PointD.NormalizedVector(ptA, ptB);
                PointD dirVec = lineSeg.GetVector();
                // Only a right-angled adjoining wall can shift the start point.
                if(!dirVec.IsRightAngleTo(normVec))
                {
                    return (shiftAmount);
                }

                // Finds the same two corners in the polygon with openings; if either is absent its
                // index stays 0.
                count = floorWOPolygon.Count;
                for(int i = 0; i < count; i++)
                {
                    sPt = floorWOPolygon[i];
                    if(sPt == ptA)
                    {
                        staPt = i;
                    }
                    else if(sPt == ptB)
                    {
                        endPt = i;
                    }
                }

                // The swap makes the walk below go from staPt forward to endPt.
                if(!ccw)
                {
                    int tmp = staPt;
                    staPt = endPt;
                    endPt = tmp;
                }

                // Adjacent corners leave no vertices in between to test, and closets are never
                // shifted.
                if(staPt + 1 == endPt || staPt + 1 == floorWOPolygon.Count || pRoom.IsA(TypeID.Closet))
                {
                    return (shiftAmount);
                }

                int index = staPt + 1;
                normPt = floorWOPolygon.CircGetPoint(index);
                sPt = floorWOPolygon.GetPoint(endPt);
                // Collects the vertices strictly between the two corners, wrapping around the
                // polygon.
                while(normPt != sPt)
                {
                    ptL.Add(normPt);
                    normPt = floorWOPolygon.CircGetPoint(++index);
                }

                count = ptL.Count;
                // Only every fourth collected vertex is tested, starting at index 1; with 8
                // points, indices 1 and 5 are tested.
                for(int i = 1; i < count; i += 4)
                {
                    sPt = ptL[i];
                    double t = lineSeg.SnapPointXY(sPt, out PointD snapPt);
                    // Projections landing exactly on a side end are ignored.
                    if(t == 0f || t == 1f)
                    {
                        continue;
                    }

                    double d = pointOnLine.Distance2D(snapPt);
                    if(d > longest)
                    {
                        longest = d;
                        shiftAmount = snapPt;
                    }
                }

                return (shiftAmount);
            }
        }
        
        /// <summary>
        /// The argument is only null-checked. The room comes from the current selection, and the
        /// argument is overwritten by Finish.
        /// </summary>
        public bool RotateRollDirection(Room room)
        {
            if (room == null)
            {
                return false;
            }

            PointD point;
            point = new PointD();
            Room localRoom = GetSelectedRoom(point);
            if (localRoom == null)
            {
                return (false);
            }

            if(!GetFloorPolygons(localRoom, out Polygon floorWithOpenings, out Polygon floorWithoutOpenings, out double materialWidth))
            {
                return false;
            }

            if(floorWithoutOpenings.Count < 2)
            {
                return (false);
            }

            // Each call advances one step: from end 0 of a side to end 1, then to end 0 of the
            // next side that is not collinear. For example, side 0 t 0, then side 0 t 1, then side
            // 1 t 0.
            if(SktMathExt.LT(_curRotSegT, 1))
            {
                _curRotSegT = 1;
                point = floorWithoutOpenings.GetSide(floorWithoutOpenings.CircIndex(_rotateFromSide)).GetPointByT(_curRotSegT);
            }
            else
            {
                _curRotSegT = 0;
                LineSeg staLine = floorWithoutOpenings.GetSide(floorWithoutOpenings.CircIndex(_rotateFromSide));
                // Scans at most one full lap; if every side is collinear, the side index is
                // unchanged and point stays at the default origin.
                for(int i = 1; i <= floorWithoutOpenings.Count; i++)
                {
                    int side = floorWithoutOpenings.CircIndex(_rotateFromSide + i);
                    LineSeg nextLine = floorWithoutOpenings.GetSide(side);
                    if(!nextLine.IsColinearPerpDist(staLine, SktMath.DBL_EPSILON))
                    {
                        _rotateFromSide = side;
                        point = nextLine.GetPointByT(_curRotSegT);
                        break;
                    }
                }
            }

            // Rebuilds the arrows without a repaint, then applies the direction as a non-copy
            // Finish, so group propagation depends only on shift mode.
            Hover(point, false);
            Finish(out room, out materialWidth, false, point);
            return true;
        }

        private bool GetSelection(PointD point, out LineSeg line, Polygon poly, Room p)
        {
            // Always yields the side at _rotateFromSide and succeeds; the point, room and return
            // value play no part.
            line = poly.GetSide(poly.CircIndex(_rotateFromSide));
            return (true);
        }

        private void Hover(PointD point, bool redraw)
        {
            // Cleared first so that a failed SetBasePoint leaves no stale arrow.
            _arrow.Clear();
            if(SetBasePoint(point, out Room pRoom, out double materialWidth, out LineSeg lineSeg, out bool isCW))
            {
                double seamOvercut = pRoom.FloorSeamOvercut;
                PointD pt = _basePt;
                PointD normInXY = _normal;

                // On sides longer than the material, the width shrinks by the seam overcut and the
                // arrows shift half of it across the normal. With width 12 and overcut 1, the
                // width becomes 11 and the shift is 0.5.
                if(lineSeg.GetLength() > materialWidth)
                {
                    materialWidth -= seamOvercut;
                    PointD seamOvercutVec = _negVec ? _normal.RotateXY(Angle.Turn.Neg90_0) : _normal.RotateXY(Angle.Turn.Deg90_0);
                    seamOvercutVec *= seamOvercut / 2;
                    pt += seamOvercutVec;
                }

                // Draws arrows at the centre and half a width to either side, all passed the same
                // _arrow, which is cleared only at the top.
                CoverFloorDisplay.CalcArrowPts(normInXY, pt, _arrow);
                PointD vect = _normal.RotateXY90() * (materialWidth / 2);
                PointD pt1 = pt + vect;
                CoverFloorDisplay.CalcArrowPts(normInXY, pt1, _arrow);
                vect = _normal.RotateXYMinus90() * (materialWidth / 2);
                PointD pt2 = pt + vect;
                CoverFloorDisplay.CalcArrowPts(normInXY, pt2, _arrow);
            }

            if(redraw)
            {
                _wc.SendUINotification(UINotification.INVALIDATE_ONLY);
            }
        }

        /// <summary>
        /// The point is not used; the room comes only from the current selection, and only when the
        /// selected rooms are related.
        /// </summary>
        private Room GetSelectedRoom(PointD point)
        {
            if(_wc.GetSelectedObjs() == null)
            {
                return (null);
            }

            if (!_wc.AreSelectedRoomsRelated(out Room localRoom))
            {
                return (null);
            }

            if(localRoom.ID != _selectedRoomID)
            {
                _updateFlooringInSelectedRoom = true;
            }

            _selectedRoomID = localRoom.ID;
            return (localRoom);
        }

        /// <summary>
        /// Searches every material group's adjacent groups for the room ID or its main group ID. A
        /// main-group match keeps searching, while an exact room match stops. materialWidth comes
        /// from the material group where the search stopped, or from the last one.
        /// </summary>
        private bool GetFloorPolygons(Room pRoom, out Polygon floorWithOpenings, out Polygon floorWithoutOpenings, out double materialWidth)
        {
            SktID selectedRoomID = pRoom.ID;
            SktID selectedMainGroupID = pRoom.MainGroupID;
            bool found = false;
            floorWithoutOpenings = new Polygon();
            floorWithOpenings = new Polygon();
            materialWidth = 0;
            if (!(_wc.GetDoc().GetFlooringEstimator() is CoverFloor coveringEstimator))
            {
                return (false);
            }

            MaterialGroups matGroups = coveringEstimator.MaterialGroups();
            bool done = false;
            foreach(MaterialGroup mg in matGroups)
            {
                materialWidth = mg.GetMaterialWidth();
                foreach(AdjacentGroup adjGrp in mg.GetAdjacentGroups())
                {
                    GroupStructs ll = adjGrp.Groups();
                    int num = ll.Count;
                    for(int i = 0; i < num; i++)
                    {
                        SktID nid = ll[i]._id;
                        if(selectedRoomID == nid || selectedMainGroupID == nid)
                        {
                            floorWithoutOpenings.Set(ll[i]._withoutOpeningsPoly);
                            floorWithOpenings.Set(ll[i]._wOpeningsPoly);
                            _adjGrp = adjGrp;
                            found = true;
                            if(selectedRoomID == nid)
                            {
                                done = true;
                                break;
                            }
                        }
                    }

                    if(done)
                    {
                        break;
                    }
                }

                if(done)
                {
                    break;
                }
            }

            // A newly selected room caches its polygon and restarts at side 0, end 0. If a user
            // direction was saved, it instead picks the nearest side parallel to the saved vector
            // turned 90 degrees, with end 0 or 1 depending on whether the saved point projects
            // below half the side.
            if(_updateFlooringInSelectedRoom)
            {
                _floorWOOPolygon = new Polygon(floorWithoutOpenings);

                _updateFlooringInSelectedRoom = false;
                if(pRoom.FloorUserLayDirection)
                {
                    _rotateFromSide = 0;
                    _curRotSegT = 0;

                    if(_floorWOOPolygon.Count > 2)
                    {
                        double minDist = double.MaxValue;
                        PointD csPt = pRoom.FlooringRollFromHere.Pt;
                        PointD csVec = pRoom.FlooringRollFromHere.Vec;
                        csVec = csVec.RotateXY90();
                        csVec = csVec.NormalizeXY();
                        for(int i = 0; i < _floorWOOPolygon.Count; i++)
                        {
                            LineSeg seg = _floorWOOPolygon.GetSide(i);
                            PointD nVec = seg.GetNonNormalizedVector();
                            nVec = nVec.NormalizeXY();
                            if(nVec.IsEqualOrOpposite(csVec))
                            {
                                seg.SnapPointXY(csPt, out PointD snpPt);
                                double dist = (snpPt - csPt).Magnitude;
                                if(dist < minDist)
                                {
                                    minDist = dist;
                                    _rotateFromSide = i;
                                }
                            }
                        }

                        LineSeg ls = _floorWOOPolygon.GetSide(_rotateFromSide);
                        _curRotSegT = ls.SnapPointXY(csPt, out _).LT(0.5) ? 0 : 1;
                    }
                }
                else
                {
                    _rotateFromSide = 0;
                    _curRotSegT = 0;
                }
            }
            else
            {
                // Same room as before: the cached polygon replaces the one just found, so side
                // indices stay consistent between calls.
                floorWithoutOpenings.Set(_floorWOOPolygon);
            }

            return (found);
        }
    }
}
