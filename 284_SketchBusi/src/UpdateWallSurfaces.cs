/*
 * Recomputes the surface geometry of the wall ends that meet at one vertex, then sets each wall
 * side's surface base from its room's floor level offset. GetWallverts gathers those ends into
 * _wallverts, reaching through zero-length walls, and sorts them; UpdateVertex then reads that
 * sorted list. UpdateVertex walks neighbouring ends in a circle, working out where their offset
 * surface lines or arcs meet and writing the points back into each end. A second pass handles ends
 * flagged by IsMissing: it trims their surfaces against the hard segments, arcs and caps collected
 * from the other ends. SurfaceIntersection picks the line/line, line/arc or arc/arc routine for
 * each pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
    //-----------------------------------------------------------------------------
    public class UpdateWallSurfaces
    {
        //=============================================================================
        private SktID _vertID;

        /// <summary>
        /// Snapshot of the walls passed to the constructor; both GetWallverts and UpdateSurfaces
        /// iterate it.
        /// </summary>
        private List<WallBase> _walls;

        /// <summary>
        /// One entry per wall end that touches the vertex set; GetWallverts rebuilds it on each
        /// call and UpdateVertex reads it in its sorted order.
        /// </summary>
        private List<WallVert> _wallverts = new List<WallVert>();

        //=============================================================================
        public UpdateWallSurfaces(SktID vertID, IEnumerable<WallBase> walls)
        {
            _vertID = vertID;
            // Copies the caller's sequence into a new list, so the set of walls is fixed at
            // construction.
            _walls = new List<WallBase>(walls);
        }

        //=============================================================================
        public void UpdateSurfaces()
        {
            // Must run first, because UpdateVertex relies on _wallverts being rebuilt and sorted.
            GetWallverts();
            // With zero or one qualifying end there is no pair to intersect, so the geometry is
            // left alone; the surface bases below are still updated.
            if (_wallverts.Count > 1)
            {
                UpdateVertex();
            }

            foreach (WallBase wall in _walls)
            {
                if (wall != null)
                {
                    // Each wall has sides 0 and 1; a side with no room ID, or whose room resolves
                    // to null, keeps its current surface base.
                    for (int side = 0; side < 2; side++)
                    {
                        if (!wall.GetRoomID(side).IsNone())
                        {
                            Room room = wall.GetRoom(side);
                            if (room != null)
                            {
                                // The surface base of this side follows the floor level offset of
                                // the room on that side.
                                wall.SetSurfaceBase(side, room.FloorLevelOffset);
                            }
                        }
                    }
                }
            }
        }

        //=============================================================================
        public LineStatus SurfaceIntersection(WallVert v1, WallVert v2, ref PointD intPt1, ref PointD intPt2)
        {
            // Four cases by arc-ness; the line/arc routine always takes the straight end first, so
            // its bool argument records whether the pair arrived in reversed order.
            if (!v1.IsArcedWall() && !v2.IsArcedWall())
            {
                return SurfaceLinesIntersection(v1, v2, ref intPt1, ref intPt2);
            }
            else if (v1.IsArcedWall() && !v2.IsArcedWall())
            {
                // swap is true here because v1 is the arc; it flips which side of each wall is
                // offset, so the result still matches the side convention used when v1 comes
                // first.
                return SurfaceLineArcIntersectionSwap(v2, v1, ref intPt1, ref intPt2, true);
            }
            else if (!v1.IsArcedWall() && v2.IsArcedWall())
            {
                return SurfaceLineArcIntersectionSwap(v1, v2, ref intPt1, ref intPt2, false);
            }
            else
            {
                // Both ends are arced, so the two offset arcs are intersected with each other.
                return SurfaceArcsIntersection(v1, v2, ref intPt1, ref intPt2);
            }
        }

        //=============================================================================
        private void GetWallverts()
        {
            // Starts from the target vertex and grows through zero-length walls. It makes one pass
            // in list order, so a zero-length wall is followed only if its known end was added by
            // itself or an earlier wall. Example: with target A, wall A-B of zero length adds B,
            // and a later wall B-C then qualifies through its B end.
            SktIDs vertIDs = new SktIDs();
            vertIDs.Add(_vertID);
            foreach (WallBase wall in _walls)
            {
                if (wall.IsZeroLength())
                {
                    if (vertIDs.Contains(wall.V0))
                    {
                        vertIDs.Add(wall.V1);
                    }
                    else if (vertIDs.Contains(wall.V1))
                    {
                        vertIDs.Add(wall.V0);
                    }
                }
            }
            
            // Clears entries from any earlier call, since the list is rebuilt from scratch.
            _wallverts.Clear();
            foreach (WallBase wall in _walls)
            {
                bool isZeroLength = wall.IsZeroLength();

                // Zero-length walls never produce entries, and neither do ends whose surface
                // calculation is inhibited. A wall with both ends in the set produces two entries,
                // one for index 0 and one for index 1.
                if (vertIDs.Contains(wall.V0) && !wall.IsSurfCalcInhibited(0) && !isZeroLength)
                {
                    _wallverts.Add(new WallVert(wall, 0));
                }
                if (vertIDs.Contains(wall.V1) && !wall.IsSurfCalcInhibited(1) && !isZeroLength)
                {
                    _wallverts.Add(new WallVert(wall, 1));
                }
            }
            // Arced ends get adjusted sort values before sorting, so they are ordered by that
            // adjusted value.
            UpdateArcSortValues();
            _wallverts.Sort(WallVert.CompareWallVerts);
        }

        //=============================================================================
        private void UpdateArcSortValues()
        {
            // Finds the shortest arc among the arced ends; it stays at MaxValue when there is
            // none, and the second loop then changes nothing.
            double minLen = double.MaxValue;
            for (int i = 0; i < _wallverts.Count; i++)
            {
                if (_wallverts[i].IsArcedWall())
                {
                    Arc arcInfo = _wallverts[i].GetArcInfo();
                    double arcLen = arcInfo.Length;
                    if (arcLen < minLen)
                    {
                        minLen = arcLen;
                    }
                }
            }
            for (int i = 0; i < _wallverts.Count; i++)
            {
                if (_wallverts[i].IsArcedWall())
                {
                    WallVert wallvert = _wallverts[i];
                    Arc arcInfo = wallvert.GetArcInfo();
                    double arcLen = arcInfo.Length;
                    // Only arcs longer than the shortest are adjusted. Each gets the direction
                    // from the vertex to the midpoint of a sub-arc of length minLen next to the
                    // vertex, so every arc is compared over the same length.
                    if (arcLen > minLen)
                    {
                        double newLen = minLen;
                        // The vertex point is treated as the arc's start unless it matches EndPt
                        // within distance tolerance.
                        PointD vertPt = wallvert.V0;
                        bool vertAtStart = true;
                        if (vertPt.IsEqualByDistanceXY(arcInfo.EndPt))
                        {
                            // Vertex at the end: with arcLen 10 and minLen 4, the point 6 along
                            // from StartPt begins a 4-long sub-arc that runs to EndPt. With the
                            // vertex at the start, the sub-arc runs from StartPt to the point 4
                            // along.
                            newLen = arcLen - minLen;
                            vertAtStart = false;
                        }
                        PointD newEndPt = arcInfo.GetPointOnArc(arcInfo.StartPt, newLen);
                        PointD begPt = vertAtStart ? arcInfo.StartPt : newEndPt;
                        PointD endPt = vertAtStart ? newEndPt : arcInfo.EndPt;
                        Arc newArc = new Arc(arcInfo.Center, begPt, endPt);
                        PointD vecFromVert = newArc.MidPoint - vertPt;
                        wallvert.SetSortval(vecFromVert.SortValue());
                    }
                }
            }
        }

        //=============================================================================
        private void TestZeroWidthColinearity(WallVert testVert, WallVert adjacent, out bool isSide0Colinear, out bool isSide1Colinear)
        {
            // Takes the dot products of the adjacent end's normal with unit vectors from
            // adjacent.V0 to each of the tested end's two points. The 0.01 tolerance applies to
            // these unit-length products.
            PointD vecAdj = adjacent.GetNormal();
            PointD origin = adjacent.V0;
            PointD pt0 = testVert.V0;
            PointD pt1 = testVert.V1;
            PointD vecPt0 = PointD.NormalizedVectorXY(origin, pt0);
            double dotWithPt0 = PointD.DotProductXY(vecAdj, vecPt0);
            PointD vecPt1 = PointD.NormalizedVectorXY(origin, pt1);
            double dotWithPt1 = PointD.DotProductXY(vecAdj, vecPt1);

            // Side 0 is set when both points lie on or behind the normal, and side 1 when both lie
            // on or ahead of it; a point on the line itself counts for both sides.
            isSide0Colinear = dotWithPt0.LE0(0.01) && dotWithPt1.LE0(0.01);
            isSide1Colinear = dotWithPt0.GE0(0.01) && dotWithPt1.GE0(0.01);
        }

        //=============================================================================
        private void UpdateVertex()
        {
            LineStatus status;
            WallVert firstVert = null, vert1, vert2;
            bool areAllPillars = true;
            bool isRtAngle = true;
            LineSegs surfaceSegs = new LineSegs();
            List<Arc> surfaceArcs = new List<Arc>();
            LineSegs capSegs = new LineSegs();

            int vertCount = _wallverts.Count;
            for (int i = 0; i < vertCount; i++)
            {
                // Colinear neighbour IDs from an earlier run are cleared, so only this run's pairs
                // set them.
                _wallverts[i].ClearAdjColinearID();
            }

            // Finds the first end that is not missing; firstVert ends up null when every end is
            // missing, and the main loop is then skipped.
            int ndx = 0;
            for (; ndx < _wallverts.Count; ndx++)
            {
                firstVert = _wallverts[ndx];
                if (!firstVert.IsMissing())
                {
                    break;
                }
                firstVert = null;
            }

            // ndx now indexes the candidate that follows firstVert.
            ndx++;

            PointD intPt1 = PointD.Origin, intPt2 = PointD.Origin;

            vert1 = firstVert;
            while (vert1 != null)
            {
                // Past the end of the list, vert2 wraps round to firstVert, which closes the ring.
                // Missing ends are skipped: vert1 stays put while ndx moves on.
                if (ndx < _wallverts.Count)
                {
                    vert2 = _wallverts[ndx];
                }
                else
                {
                    vert2 = firstVert;
                }
                // Reached when firstVert is the only non-missing end; areAllPillars then stays
                // true and that end is capped below.
                if (vert1.Equals(vert2))
                {
                    break;
                }
                if (!vert2.IsMissing())
                {
                    areAllPillars = false;
                    status = SurfaceIntersection(vert1, vert2, ref intPt1, ref intPt2);
                    if (status != LineStatus.INVALID)
                    {
                        // vert1's side 0 and vert2's side 1 face each other across the joint.
                        // intPt1 lies on vert1's outer line and intPt2 on vert2's.
                        vert1.UpdateSurfacePt(intPt1, intPt2, 0);
                        vert2.UpdateSurfacePt(intPt2, intPt1, 1);
                        bool isColinear = status == LineStatus.COLINEAR;
                        isRtAngle = IsRtAngle(vert1, vert2);
                        bool sideZeroColinear = isColinear, sideOneColinear = isColinear;
                        bool oppSideZeroColinear = isColinear, oppSideOneColinear = isColinear;

                        // Colinear flags start as isColinear. Each other end whose thickness is
                        // within 1 of zero then clears a side flag unless its points lie wholly on
                        // that side of vert1 (or of vert2, for the opp flags).
                        if (isColinear && _wallverts.Count > 2)
                        {
                            foreach (WallVert wv in _wallverts)
                            {
                                if ((!wv.Equals(vert1)) && (!wv.Equals(vert2)) &&  (wv.GetThickness().EQ0(1)))
                                {
                                    bool isSide0Zero, isSide1Zero;
                                    TestZeroWidthColinearity(wv, vert1, out isSide0Zero, out isSide1Zero);
                                    sideZeroColinear &= isSide0Zero;
                                    sideOneColinear  &= isSide1Zero;
                                    bool oppIsSide0Zero, oppIsSide1Zero;
                                    TestZeroWidthColinearity(wv, vert2, out oppIsSide0Zero, out oppIsSide1Zero);
                                    oppSideZeroColinear &= oppIsSide0Zero;
                                    oppSideOneColinear  &= oppIsSide1Zero;
                                }
                            }
                        }

                        // The bool argument tells the earlier end of the pair (true) from the
                        // later one (false); the adjacent ID is 0 unless the pair is colinear.
                        vert1.UpdateAdjInfo(true, isRtAngle, isColinear ? vert2.GetID() : 0, sideZeroColinear, sideOneColinear);
                        vert2.UpdateAdjInfo(false, isRtAngle, isColinear ? vert1.GetID() : 0, oppSideZeroColinear, oppSideOneColinear);
                    }
                    // Steps to the next non-missing end and stops once the walk has come back to
                    // firstVert.
                    vert1 = vert2;
                    if (vert1.Equals(firstVert))
                    {
                        break;
                    }
                }
                ndx++;
            }

            if (areAllPillars && firstVert != null)
            {
                firstVert.CapEnd();
            }

            // Collects the hard surfaces of every non-missing end: both sides as arcs or segments,
            // plus any cap segment. Missing ends are trimmed against these.
            int endCount = _wallverts.Count;
            for (ndx = 0; ndx < endCount; ndx++)
            {
                WallVert wallVert = _wallverts[ndx];
                if (!wallVert.IsMissing())
                {
                    if (wallVert.IsArcedWall())
                    {
                        surfaceArcs.Add(wallVert.GetArcSurface(0));
                        surfaceArcs.Add(wallVert.GetArcSurface(1));
                    }
                    else
                    {
                        surfaceSegs.Add(wallVert.GetSurfaceSeg(0));
                        surfaceSegs.Add(wallVert.GetSurfaceSeg(1));
                    }
                    if (wallVert.IsCapped())
                    {
                        capSegs.Add(wallVert.GetCapSeg());
                    }
                }
            }

            // Second pass over the list in sorted order; this time pairs that include a missing
            // end are processed.
            IEnumerator<WallVert> wallVerts = _wallverts.GetEnumerator();
            wallVerts.MoveNext();
            firstVert = vert1 = wallVerts.Current;
            while (vert1 != null)
            {
                wallVerts.MoveNext();
                // After the last element, MoveNext fails and a List enumerator's Current returns
                // null, so the last end pairs with the first.
                vert2 = wallVerts.Current;
                if (vert2 == null)      //yes, it can happen
                {
                    vert2 = firstVert;
                }
                if (vert1 == vert2)    //yes, it can happen
                {
                    break;
                }

                // Pairs with no missing end were settled in the first pass and are skipped here.
                if (vert1.IsMissing() || vert2.IsMissing())
                {
                    status = SurfaceIntersection(vert1, vert2, ref intPt1, ref intPt2);
                    bool isColinear = status == LineStatus.COLINEAR;
                    if (status != LineStatus.INVALID)
                    {
                        isRtAngle = IsRtAngle(vert1, vert2);

                        if (vert1.IsMissing())
                        {
                            bool ptWasModified;
                            PointD iPt;
                            if (vert1.IsArcedWall())
                            {
                                // Trims the missing end's surface against the hard surfaces; if
                                // any hit moved its endpoint, both points take that trimmed point.
                                ptWasModified = IntersectWithHardArcs(1, vert1, surfaceSegs, surfaceArcs, capSegs, out iPt);
                            }
                            else
                            {
                                ptWasModified = IntersectWithHardSegs(1, vert1, surfaceSegs, surfaceArcs, capSegs, out iPt);
                            }
                            if (ptWasModified)
                            {
                                intPt1 = iPt;
                                intPt2 = iPt;
                            }
                            // Same side convention as the first pass: side 0 for the earlier end,
                            // with arguments (intPt1, intPt2).
                            vert1.UpdateSurfacePt(intPt1, intPt2, 0);
                            vert1.UpdateAdjInfo(true, isRtAngle, isColinear ? vert2.GetID() : 0, isColinear, isColinear);
                        }
                        if (vert2.IsMissing())
                        {
                            bool ptWasModified;
                            PointD iPt;
                            if (vert2.IsArcedWall())
                            {
                                ptWasModified = IntersectWithHardArcs(0, vert2, surfaceSegs, surfaceArcs, capSegs, out iPt);
                            }
                            else
                            {
                                ptWasModified = IntersectWithHardSegs(0, vert2, surfaceSegs, surfaceArcs, capSegs, out iPt);
                            }
                            if (ptWasModified)
                            {
                                intPt1 = iPt;
                                intPt2 = iPt;
                            }
                            // The later end writes side 1 with the arguments reversed, matching
                            // vert2 in the first pass.
                            vert2.UpdateSurfacePt(intPt2, intPt1, 1);
                            vert2.UpdateAdjInfo(false, isRtAngle, isColinear ? vert1.GetID() : 0, isColinear, isColinear);
                        }
                    }
                }
                vert1 = vert2;
                if (vert1 == firstVert)    
                {
                    break;
                }
            }

            return;
        }

        //=============================================================================
        private static bool IntersectWithHardSegs(int side, WallVert v, LineSegs segs, List<Arc> arcs, LineSegs caps, out PointD intPt)
        {
            bool isModified = false;
            LineSeg surfaceSeg = v.GetSurfaceSeg(side);
            // Copies the hard segments and appends the caps, so the caller's collection is not
            // changed.
            List<LineSeg> intersectSegs = new LineSegs(segs);
            intersectSegs.AddRange(caps);

            foreach (LineSeg seg in intersectSegs)
            {
                PointD newOuterPt;
                // Each hit moves P0 to the intersection and keeps P1, so every later test runs
                // against the already shortened segment.
                if (seg.IntersectsXY(surfaceSeg, out uint isectCount, out bool isColinear, out newOuterPt))
                {
                    surfaceSeg = new LineSeg(newOuterPt, surfaceSeg.P1);
                    isModified = true;
                }
            }

            foreach (Arc arc in arcs)
            {
                PointD newOuterPt, iPt2;

                // For arcs, the first intersection point becomes the new P0.
                if (arc.IntersectLine(surfaceSeg, out newOuterPt, out iPt2) > 0)
                {
                    surfaceSeg = new LineSeg(newOuterPt, surfaceSeg.P1);
                    isModified = true;
                }
            }
            // Always returns the current P0, even when nothing moved; callers use it only when the
            // method returns true.
            intPt = surfaceSeg.P0;
            return isModified;
        }

        //=============================================================================
        private static bool IntersectWithHardArcs(int side, WallVert v, LineSegs segs, List<Arc> arcs, LineSegs caps, out PointD intPt)
        {
            bool isModified = false;
            Arc surfaceArc = v.GetArcSurface(side);
            // ArcStartIsZero decides whether StartPt or EndPt is the end being trimmed.
            bool isStart = v.ArcStartIsZero(in surfaceArc, side);
            List<LineSeg> intersectSegs = new LineSegs(segs);
            intersectSegs.AddRange(caps);
            PointD newOuterPt, iPt2;

            foreach (LineSeg seg in intersectSegs)
            {
                // Every hit against a segment or cap moves only that end to the first intersection
                // point, keeping the center and Flat, so later tests use the shortened arc.
                if (surfaceArc.IntersectLine(seg, out newOuterPt, out iPt2) > 0)
                {
                    if (isStart)
                    {
                        surfaceArc = new Arc(surfaceArc.Center, newOuterPt, surfaceArc.EndPt, surfaceArc.Flat);
                    }
                    else
                    {
                        surfaceArc = new Arc(surfaceArc.Center, surfaceArc.StartPt, newOuterPt, surfaceArc.Flat);
                    }
                    isModified = true;
                }
            }

            foreach (Arc arc in arcs)
            {
                PointD newOuterPt2;

                // Intersections with other hard arcs trim the same end the same way.
                if (surfaceArc.IntersectArc(arc, out newOuterPt, out newOuterPt2) > 0)
                {
                    if (isStart)
                    {
                        surfaceArc = new Arc(surfaceArc.Center, newOuterPt, surfaceArc.EndPt, surfaceArc.Flat);
                    }
                    else
                    {
                        surfaceArc = new Arc(surfaceArc.Center, surfaceArc.StartPt, newOuterPt, surfaceArc.Flat);
                    }
                    isModified = true;
                }
            }
            // Returns the trimmed end, or the untouched end when there were no hits.
            intPt = isStart ? surfaceArc.StartPt : surfaceArc.EndPt;
            return isModified;
        }

        //=============================================================================
        private static bool IsRtAngle(WallVert v1, WallVert v2)
        {
            // The pair is a right angle when v1's normal, rotated 90 degrees, equals v2's normal
            // under PointD's == operator.
            PointD vec1 = v1.GetNormal();
            PointD vec2 = v2.GetNormal();
            vec1 = vec1.RotateXY90();
            return vec1 == vec2;
        }

        //=============================================================================
        private static LineStatus SurfaceLinesIntersection(WallVert v1, WallVert v2, ref PointD intPt1, ref PointD intPt2)
        {
            LineStatus status;
            PointD norm1 = v1.GetNormal();
            double thick1 = v1.GetThickness();
            // v1 is offset by half its thickness along its normal, and v2 by half its thickness
            // against its own. With thickness 6 the offset is 3.
            PointD vecToSide = norm1 * thick1 * 0.5;
            PointD v1pt0Outer = v1.V0 + vecToSide;
            PointD v1pt1Outer = v1.V1 + vecToSide;
            LineSeg segOuter1 = new LineSeg(v1pt0Outer, v1pt1Outer);

            PointD norm2 = v2.GetNormal();
            double thick2 = v2.GetThickness();
            vecToSide = norm2 * thick2 * 0.5;
            PointD v2pt0Outer = v2.V0 - vecToSide;
            PointD v2pt1Outer = v2.V1 - vecToSide;
            LineSeg segOuter2 = new LineSeg(v2pt0Outer, v2pt1Outer);

            bool isColinear;

            bool didIntersect = segOuter1.IntersectsXY(segOuter2, out _, out isColinear, out intPt1);
            if (isColinear)
            {
                status = LineStatus.COLINEAR;
            }
            else if (!didIntersect)
            {
                // When the offset segments miss, both are extended 10000 in each direction and
                // intersected again.
                segOuter1 = segOuter1.Extend(10000, LineSeg.ExtendDirection.Both);
                segOuter2 = segOuter2.Extend(10000, LineSeg.ExtendDirection.Both);
                didIntersect = segOuter1.IntersectsXY(segOuter2, out _, out isColinear, out intPt1);
                if (didIntersect)
                {
                    // The extended hit counts only if it lies within 2 times the summed thickness
                    // of at least one offset endpoint. For thicknesses 4 and 6, maxDist is 20.
                    double maxDist = (thick1 + thick2) * 2;
                    if ((intPt1.Distance2D(v1pt0Outer).GT(maxDist)) && (intPt1.Distance2D(v1pt1Outer)).GT(maxDist) &&
                        (intPt1.Distance2D(v2pt0Outer).GT(maxDist)) && (intPt1.Distance2D(v2pt1Outer)).GT(maxDist))
                    {
                        status = LineStatus.INVALID;
                    }
                    else
                    {
                        status = LineStatus.OK;
                    }
                }
                else
                {
                    status = LineStatus.INVALID;
                }
            }
            else
            {
                status = LineStatus.OK;
            }
            // Any non-colinear status, INVALID included, becomes PARALLEL when the normals are
            // equal or opposite.
            if ((status != LineStatus.COLINEAR) && norm1.IsEqualOrOpposite(norm2))
            {
                status = LineStatus.PARALLEL;
            }

            if (status == LineStatus.INVALID)
            {
                // INVALID returns the walls' own V0 points.
                intPt1 = v1.V0;
                intPt2 = v2.V0;
            }
            else if ((status == LineStatus.COLINEAR) || (status == LineStatus.PARALLEL)) 
            {
                // COLINEAR and PARALLEL return the offset start points, each taking its Z from the
                // current intPt1 or intPt2.
                intPt1 = v1pt0Outer.SetZ(intPt1.Z);
                intPt2 = v2pt0Outer.SetZ(intPt2.Z);
            }
            else
            {
                // OK gives both outputs the intersection point, and intPt2 keeps its own Z.
                intPt2 = intPt1.SetZ(intPt2.Z);
            }
            return status;
        }

        //=============================================================================
        private static LineStatus SurfaceLineArcIntersectionSwap(WallVert vLine, WallVert vArc, ref PointD intPt1, ref PointD intPt2, bool swap)
        {
            LineStatus status = LineStatus.INVALID;

            //Calculate the outer segment of vLine
            PointD vecToSide = vLine.GetNormal() * vLine.GetThickness() * 0.5;
            // The line is offset along its normal, or against it when swap is set, matching the
            // side choice in SurfaceLinesIntersection.
            if (swap)
            {
                vecToSide = -vecToSide;
            }
            PointD v1Outer0 = vLine.V0 + vecToSide;
            PointD v1Outer1 = vLine.V1 + vecToSide;

            //Calculate the outer arc of vArc
            Arc arcInfo = vArc.GetArcInfo();
            PointD dirVec = vArc.GetNormal();
            PointD vecFromCenter = arcInfo.GetVecFromCenter(arcInfo.GetCenterPointOnArc());
            double dotProd = dirVec.DotProduct(vecFromCenter);              //Determines if direction vector is same as vec from arc center, i.e. drawn CW
            double newRadius;
            bool radiusIncreased;
            // With half thickness t, the sign choices below give: no swap with dotProd > 0 yields
            // R - t and a true flag; no swap with dotProd <= 0 yields R + t and a false flag; swap
            // reverses both. So radiusIncreased ends true exactly when the new radius is R - t.
            double thickness = vArc.GetThickness() * 0.5;
            if (swap)
            {
                thickness = -thickness;
                radiusIncreased = false;
            }
            else
            {
                radiusIncreased = true;
            }
            if (dotProd > 0)
            {
                thickness = -thickness;
            }
            else
            {
                radiusIncreased = !radiusIncreased;
            }
            newRadius = arcInfo.Radius + thickness;
            Arc newArc = arcInfo.GetArcWithDiffRadius(newRadius);

            // When no hit is counted but outPt1 is not the zero point, the candidate nearer
            // vLine.V0 is used and counted as one hit.
            int intCnt = newArc.IntersectLine(v1Outer0, v1Outer1, out PointD outPt1, out PointD outPt2);
            PointD v0 = vLine.V0;
            if (intCnt > 0)
            {
                intPt1 = outPt1;
                intPt2 = outPt1;
            }
            else if (!outPt1.IsZero())
            {
                PointD outPt = outPt1.Distance2D(v0) > outPt2.Distance2D(v0) ? outPt2 : outPt1;
                intPt1 = outPt;
                intPt2 = outPt;
                intCnt++;
            }

            // Fallback: the line side takes the offset line's V0 end. The offset arc is extended
            // by the arc wall's thickness and intersected with that wall's V0-V1 chord, and the
            // first point found becomes the arc side.
            if (radiusIncreased && (intCnt == 0))   //If radius is increasing and no intersection, extend vert
            {
                if (swap)
                {
                    intPt2 = v1Outer0;
                }
                else
                {
                    intPt1 = v1Outer0;
                }
                newArc = newArc.Extend(vArc.GetThickness());
                PointD outV0 = vArc.V0;
                PointD outV1 = vArc.V1;
                intCnt = newArc.IntersectLine(outV0, outV1, out outPt1, out outPt2);
                if (swap)
                {
                    intPt1 = outPt1;
                }
                else
                {
                    intPt2 = outPt1;
                }
            }

            // The status is OK only if some intersection, direct or from the fallback, was
            // counted.
            if (intCnt > 0)
            {
                status = LineStatus.OK;
            }

            return status;
        }

        //=============================================================================
        private static LineStatus SurfaceArcsIntersection(WallVert v1, WallVert v2, ref PointD intPt1, ref PointD intPt2)
        {
            LineStatus status = LineStatus.INVALID;

            Arc arcInfo = v1.GetArcInfo();
            PointD dirVec = v1.GetNormal();
            PointD vecFromCenter = arcInfo.GetVecFromCenter(arcInfo.GetCenterPointOnArc());
            double dotProd = dirVec.DotProduct(vecFromCenter);              //Determines if direction vector is same as vec from arc center, i.e. drawn CW
            double newRadius;
            bool radiusIncreased;
            // v1 gets R + t when dotProd > 0 and R - t otherwise, where t is half its thickness;
            // radiusIncreased is true only in the R - t case.
            if (dotProd > 0)
            {
                newRadius = arcInfo.Radius + (v1.GetThickness() * 0.5);
                radiusIncreased = false;
            }
            else
            {
                newRadius = arcInfo.Radius - (v1.GetThickness() * 0.5);
                radiusIncreased = true;
            }
            Arc newArc1 = arcInfo.GetArcWithDiffRadius(newRadius);

            arcInfo = v2.GetArcInfo();
            dirVec = v2.GetNormal();
            vecFromCenter = arcInfo.GetVecFromCenter(arcInfo.GetCenterPointOnArc());
            dotProd = dirVec.DotProduct(vecFromCenter);
            bool arc2IncreasesOp;
            // v2 uses the opposite sign rule; arc2IncreasesOp is true only when its radius shrinks
            // to R - t.
            if (dotProd > 0)
            {
                newRadius = arcInfo.Radius - (v2.GetThickness() * 0.5);
                arc2IncreasesOp = true;
            }
            else
            {
                newRadius = arcInfo.Radius + (v2.GetThickness() * 0.5);
                arc2IncreasesOp = false;
            }
            Arc newArc2 = arcInfo.GetArcWithDiffRadius(newRadius);

            int intCnt = newArc1.IntersectArc(newArc2, out PointD outPt1, out PointD outPt2, false);
            PointD v0 = v1.V0;
            if (intCnt > 0)
            {
                intPt1 = outPt1;
                intPt2 = outPt1;
            }
            else if (!outPt1.IsZero())
            {
                // As in the line/arc case, a nonzero outPt1 with no counted hit is replaced by the
                // candidate nearer v1.V0 and counted as one hit.
                PointD outPt = outPt1.Distance2D(v0) > outPt2.Distance2D(v0) ? outPt2 : outPt1;
                intPt1 = outPt;
                intPt2 = outPt;
                intCnt++;
            }

            // The fallback runs only when both offset arcs were shrunk and failed to meet. Each
            // offset arc is extended by its wall's thickness and intersected with its own wall's
            // V0-V1 line, extended by that thickness both ways; the second intersection is tried
            // only if the first hits.
            if (radiusIncreased && arc2IncreasesOp && (intCnt == 0))
            {
                newArc1 = newArc1.Extend(v1.GetThickness());
                newArc2 = newArc2.Extend(v2.GetThickness());
                LineSeg outLine = LineSeg.CreateExtended(v1.V0, v1.V1, v1.GetThickness(), LineSeg.ExtendDirection.Both);
                intCnt = newArc1.IntersectLine(outLine, out intPt1, out _);
                if (intCnt > 0)
                {
                    LineSeg outLineOp = LineSeg.CreateExtended(v2.V0, v2.V1, v2.GetThickness(), LineSeg.ExtendDirection.Both);
                    intCnt = newArc2.IntersectLine(outLineOp, out intPt2, out _);
                }
            }

            if (intCnt > 0)
            {
                status = LineStatus.OK;
            }
            return status;
        }
    }
}
