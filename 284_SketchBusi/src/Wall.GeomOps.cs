/*
 * Splits, trims, merges, snaps and measures walls whose shape is held in a four-point CenterPoly:
 * P0 and P1 are the base ends, and P3 and P2 lie over P0 and P1 at the top height. SingleBreak and
 * the ShortenFromEnd methods rewrite other walls' corner points using this wall's geometry.
 * GetWallMergeCandidates and the SnapVector methods project endpoints onto other walls, snap
 * lines, roof understructure edges or exterior planes, and rewrite a move vector owned by the
 * caller through ref. GetColinearWalls walks colinear neighbours through shared vertices.
 * GetVariable maps a variable name to a length, area, volume, height or opening total for the
 * sides facing a room, divided by metric or non-metric constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    partial class Wall
    {
        /// <summary>
        /// Splits this wall at pt into pWall0 (this wall's P0 to pt) and pWall2 (pt to this wall's
        /// P1), and optionally pWall1, which is collapsed to a zero-length quad at pt. pWall0 and
        /// pWall2 must be non-null; only pWall1 may be null. Every upper point takes the Z of this
        /// wall's P2, so all pieces share one top height even if this wall's P3 had a different Z.
        /// A piece whose IsArcedWallIncludeDegenerate is set while its ArcHeight is zero gets
        /// IsArcedWall set.
        /// </summary>
        public void SingleBreak(PointD pt, Wall pWall0, Wall pWall1, Wall pWall2)
        {
            // Shared snap record IDs are cleared on every piece first, because their corner points
            // are about to change.
            pWall0.ClearSharedSnapRecordIDs();
            if (pWall1 != null)
                pWall1.ClearSharedSnapRecordIDs();
            pWall2.ClearSharedSnapRecordIDs();

            // The top Z is read once, before any piece is rewritten, so all later SetZ calls use
            // the same height.
            PointD z = CenterPoly.P2;
            double dZ = z.Z;

            // x0 - pt
            z = CenterPoly.P0;
            pWall0.CenterPoly.P0 = z;
            pWall0.CenterPoly.P1 = pt;
            z = z.SetZ(dZ);
            pWall0.CenterPoly.P3 = z;
            // z now holds pt raised to the top height. The pWall1 block below reuses it, so this
            // block must run before that one.
            z = pt.SetZ(dZ);
            pWall0.CenterPoly.P2 = z;
            if (pWall0.IsArcedWallIncludeDegenerate && pWall0.ArcHeight.EQ0())
                pWall0.IsArcedWall = true;

            // v1 - pt
            if (pWall1 != null)
            {
                // Both lower points are pt and both upper points are the raised pt left in z by
                // the pWall0 block, which gives pWall1 zero length.
                pWall1.CenterPoly.SetAsQuad(pt, pt, z, z);
                if (pWall1.IsArcedWallIncludeDegenerate && pWall1.ArcHeight.EQ0())
                    pWall1.IsArcedWall = true;
            }

            // pt - v2
            pWall2.CenterPoly.P0 = pt;
            // pWall2 keeps this wall's original P1 as its far base end, and its P2 is that point
            // raised to the shared top Z.
            z = CenterPoly.P1;
            pWall2.CenterPoly.P1 = z;
            z = z.SetZ(dZ);
            pWall2.CenterPoly.P2 = z;
            z = pt.SetZ(dZ);
            pWall2.CenterPoly.P3 = z;
            if (pWall2.IsArcedWallIncludeDegenerate && pWall2.ArcHeight.EQ0())
                pWall2.IsArcedWall = true;
        }

        /// <summary>
        /// Snaps checkPoint onto this wall. Returns true only when GetSnap's returned value lies in
        /// [0,1], which keeps the closest point between the ends and off the extension, and the
        /// squared distance to that point is below minDist as given.
        /// </summary>
        public bool PointDistanceValidate(PointD checkPoint, double minDist)
        {
            PointD closestPoint;
            double d = GetSnap(checkPoint, out closestPoint);
            return (d >= 0 && d <= 1 && checkPoint.DistanceSquared(closestPoint) < minDist);
        }

        /// <summary>
        /// Decides whether this wall is a merge partner for mergeInfo.modWall. If it is, the method
        /// registers the wall through AddCandidate, sets mergeVector, and records on mergeInfo
        /// where modWall's end 0 and/or end 1 land on this wall. The rejection tests run in this
        /// order: too far away, arced walls that don't match, not in the search set, not parallel,
        /// sharing an interior room, freestanding with a railing, endpoint zones that don't
        /// overlap, outside the snap distance, and refusal by AddCandidate.
        /// </summary>
        public bool GetWallMergeCandidates(MergeInfo mergeInfo, ref PointD mergeVector, SktIDs pSrchIDs, bool allowSnapping)
        {
            PointD x0 = CenterPoly.P0;
            PointD x1 = CenterPoly.P1;
            PointD v0 = mergeInfo.modWall.CenterPoly.P0;
            // Squared distance from modWall's P0 to this wall's centreline, compared with the
            // squared radius. For example, with max(MaxWallThickness, grid) = 20 the limit is 400.
            double dv2l = LineSeg.DistanceSquaredXY(x0.X, x0.Y, x1.X, x1.Y, v0.X, v0.Y);
            double dMerge = Math.Max(DimDefs.MaxWallThickness, mergeInfo.mergeGridSize);
            dMerge = dMerge * dMerge;
            if (SktMath.DoubleGT(dv2l, dMerge))
                return false;
            // When both walls are arced, their arc centres must lie within one grid size of each
            // other. Both of this wall's centreline ends must also coincide with modWall's base
            // line ends, in either order.
            if (mergeInfo.modWall.IsArcedWall && IsArcedWall)
            {
                var arcPt = mergeInfo.modWall.GetArcCenter();
                if (arcPt.Distance2D(_arcCenter) > mergeInfo.mergeGridSize)
                    return false;
                var o0 = mergeInfo.modWall.GetBaseLineEndPoint(0);
                var o1 = mergeInfo.modWall.GetBaseLineEndPoint(1);
                if (((x0 != o0) && (x0 != o1)) ||
                    ((x1 != o0) && (x1 != o1)))
                    return false;
            }
            // A null pSrchIDs means no ID filter is applied.
            if (pSrchIDs != null)
            {
                if (!pSrchIDs.Contains(ID))
                    return false;
            }
            PointD n0 = mergeInfo.modWall.GetNormal();
            PointD nw = GetNormal();
            // The walls must be parallel, with normals either equal or opposite.
            if (!nw.IsEqualOrOpposite(n0))
                return false;
            if (SharesInteriorRoomWith(mergeInfo.modWall))
                return false;
            PointD p0 = CenterPoly.P0;
            PointD p1 = CenterPoly.P1;
            Sector locSector = null;
            // For a sector wall, the sector is Room0 when that ID is valid and Room1 otherwise.
            if (mergeInfo.modWall.IsA(TypeID.SectorWall))
            {
                SktID s0 = mergeInfo.modWall.Room0;
                SktID s1 = mergeInfo.modWall.Room1;
                SktID sector = s0.IsValid() ? s0 : s1;
                locSector = GetByID<Sector>(sector);
            }
            else if (mergeInfo.modWall.IsA(TypeID.RailingWall) && IsFreeStanding())
                return false;
            // For a sector, p0 and p1 are replaced by the first two points of the surface facing
            // the sector's containing group. A containing group equal to this wall's parent is
            // treated as None. An empty surface poly leaves the centreline ends in place.
            if (locSector != null)
            {
                var poly = new Polygon();
                SktID containID = locSector.ContainGroupID;
                if (containID == Parent.ID)
                    containID = SktID.None;
                // When both rooms match, the surface used is the one whose first two points are
                // closer to modWall, measured as the sum of their XY snap distances.
                if (Room0 == containID && Room1 == containID)
                {
                    Polygon poly0 = GetSurfacePoly(0);
                    Polygon poly1 = GetSurfacePoly(1);
                    PointD ord0 = poly0.P0;
                    PointD ord1 = poly0.P1;
                    PointD or0 = poly1.P0;
                    PointD or1 = poly1.P1;
                    mergeInfo.modWall.GetSnap(ord0, out var tp0);
                    mergeInfo.modWall.GetSnap(ord1, out var tp1);
                    mergeInfo.modWall.GetSnap(or0, out var tp2);
                    mergeInfo.modWall.GetSnap(or1, out var tp3);
                    double d0 = (tp0 - ord0).MagnitudeXY + (tp1 - ord1).MagnitudeXY;
                    double d1 = (tp2 - or0).MagnitudeXY + (tp3 - or1).MagnitudeXY;
                    poly = d0 < d1 ? poly0 : poly1;
                }
                else if (Room0 == containID)
                    poly = GetSurfacePoly(0);
                else if (Room1 == containID)
                    poly = GetSurfacePoly(1);
                if (poly.Count > 0)
                {
                    p0 = poly.P0;
                    p1 = poly.P1;
                }
            }
            // Snaps this wall's two ends onto modWall and classifies each returned value into a
            // PARMZONE. The test below relies on the enum's order.
            double d03 = mergeInfo.modWall.GetSnap(p0, out var pt0);
            double d1a = mergeInfo.modWall.GetSnap(p1, out var pt1);
            PARMZONE pz3 = ParmZone(d03);
            PARMZONE pz4 = ParmZone(d1a);
            // Both ends in the same zone is rejected, unless that zone is PZ_OINTV01.
            if ((pz3 == pz4) && (pz3 != PARMZONE.PZ_OINTV01))
                return false;
            // Rejects when the smaller of the two zones is PZ_EQONE or the larger is PZ_EQZERO. In
            // both cases the two walls can touch only at an endpoint or past it.
            if (pz3 > pz4)
            {
                if ((pz4 == PARMZONE.PZ_EQONE) || (pz3 == PARMZONE.PZ_EQZERO))
                    return false;
            }
            else if ((pz4 == PARMZONE.PZ_EQZERO) || (pz3 == PARMZONE.PZ_EQONE))
                return false;
            //get the closest snap
            double snapDist;
            // With snapping on, the limit is the sum of the two half-thicknesses plus a positive
            // grid size. For thicknesses 10 and 6 and a grid of 4, the limit is 5 + 3 + 4 = 12.
            // With snapping off, the limit is a fixed 3.
            if (allowSnapping)
            {
                if (mergeInfo.mergeGridSize > 0)
                    snapDist = _thickness / 2 + mergeInfo.modWall._thickness / 2 + mergeInfo.mergeGridSize;
                else
                    snapDist = _thickness / 2 + mergeInfo.modWall._thickness / 2;
            }
            else
                snapDist = 3;

            // d is the smaller squared end distance. Its square root is compared to snapDist with
            // a tolerance of 1.0.
            double d = Math.Min(p0.DistanceSquared(pt0), p1.DistanceSquared(pt1));
            if (Math.Sqrt(d).GT(snapDist, 1.0))
                return false;
            double distTrue = d;
            // modWall may be a moved copy. The wall with the same ID found through GetByID
            // supplies the distance to its current position. When no such wall is found, distTrue
            // stays equal to d.
            Wall modWallAtTrueOrigin = GetByID<Wall>(mergeInfo.modWall.ID);
            if (modWallAtTrueOrigin != null)
            {
                modWallAtTrueOrigin.GetSnap(p0, out var ot0);
                modWallAtTrueOrigin.GetSnap(p1, out var ot1);
                distTrue = Math.Min(p0.DistanceSquared(ot0), p1.DistanceSquared(ot1));
            }

            if (!mergeInfo.AddCandidate(this, d03, d1a, pt0, pt1, distTrue, 127.0))
                return false;
            // mergeVector is set only after AddCandidate accepts. It is the offset from modWall's
            // snap of p0 back to p0.
            mergeVector = p0 - pt0;
            PointD other;
            // These zone combinations place modWall's end 0 on this wall. That end is snapped onto
            // this wall and the result is stored as e0Intersect.
            if ((pz3 < pz4 && pz3 <= PARMZONE.PZ_EQZERO) || (pz3 > pz4 && pz4 <= PARMZONE.PZ_EQZERO))
            {
                other = mergeInfo.modWall.GetBaseLineEndPoint(0);
                d03 = GetSnap(other, out pt0);
                // If a non-arced wall at modWall's vertex 0 crosses this centreline within ArcDivs
                // of the snapped point, the crossing (at the end's Z) is snapped instead. The
                // first such wall found wins.
                LevelVertex son = mergeInfo.modWall.GetVertex(0);
                if (son != null)
                {
                    LineSeg myLine = GetCenterLine();
                    for (int cn = 0; cn < son.Count; cn++)
                    {
                        var wall = son.GetWall(cn) as Wall;
                        if (wall == null || wall.IsArcedWall)
                            continue;
                        LineSeg lineSeg = wall.GetCenterLine();
                        if (myLine.IntersectsXY(lineSeg, out _, out _, out PointD po))
                        {
                            if (po.Distance2D(pt0) < ArcDivs)
                            {
                                po = po.SetZ(other.Z);
                                d03 = GetSnap(po, out pt0);
                                break;
                            }
                        }
                    }
                }
                mergeInfo.e0Intersect = pt0;
                mergeInfo.e0IntersectT = d03;
                mergeInfo.e0IntersectID = ID;
            }
            // Same as the end-0 case, for modWall's end 1 and e1Intersect. Unlike the end-0 pass,
            // arced walls at the vertex are not skipped here.
            if ((pz3 < pz4 && pz4 >= PARMZONE.PZ_EQONE) || (pz3 > pz4 && pz3 >= PARMZONE.PZ_EQONE))
            {
                other = mergeInfo.modWall.GetBaseLineEndPoint(1);
                d1a = GetSnap(other, out pt1);
                LevelVertex son = mergeInfo.modWall.GetVertex(1);
                if (son != null)
                {
                    LineSeg myLine = GetCenterLine();
                    for (int cn = 0; cn < son.Count; cn++)
                    {
                        var wall = son.GetWall(cn) as Wall;
                        if (wall == null)
                            continue;
                        LineSeg lineSeg = wall.GetCenterLine();
                        if (myLine.IntersectsXY(lineSeg, out _, out _, out PointD po))
                        {
                            if (po.Distance2D(pt1) < ArcDivs)
                            {
                                po = po.SetZ(other.Z);
                                d1a = GetSnap(po, out pt1);
                                break;
                            }
                        }
                    }
                }
                mergeInfo.e1Intersect = pt1;
                mergeInfo.e1IntersectT = d1a;
                mergeInfo.e1IntersectID = ID;
            }
            return true;
        }

        /// <summary>
        /// A negative alpha is allowed only when Room1 is none, and a positive alpha only when
        /// Room0 is none. Zero alpha always returns false.
        /// </summary>
        public bool CanMoveMerge(double alpha)
        {
            if (alpha.LT0())
            {
                if (Room1.IsNone())
                    return true;
            }
            else if (alpha.GT0())
            {
                if (Room0.IsNone())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Moves shortWall's P0 and P3 to shortPoint's XY. The Z values come from this wall's P0
        /// and P3, not from shortWall's own points. shortWall is then marked Dirty.
        /// </summary>
        public void ShortenFromEnd0(Wall shortWall, PointD shortPoint)
        {
            PointD endOfLongWall = CenterPoly.P0;
            PointD endOfShortWall = CenterPoly.P3; //NOT p2
            endOfLongWall = shortPoint.SetZ(endOfLongWall.Z);
            endOfShortWall = shortPoint.SetZ(endOfShortWall.Z);
            shortWall.CenterPoly.P0 = endOfLongWall;
            shortWall.CenterPoly.P3 = endOfShortWall;
            shortWall.Dirty = true;
        }

        /// <summary>
        /// Mirror of ShortenFromEnd0 for shortWall's P1 and P2, taking the Z values from this
        /// wall's P1 and P2.
        /// </summary>
        public void ShortenFromEnd1(Wall shortWall, PointD shortPoint)
        {
            PointD endOfLongWall = CenterPoly.P1;
            PointD endOfShortWall = CenterPoly.P2; //NOT p3
            endOfLongWall = shortPoint.SetZ(endOfLongWall.Z);
            endOfShortWall = shortPoint.SetZ(endOfShortWall.Z);
            shortWall.CenterPoly.P1 = endOfLongWall;
            shortWall.CenterPoly.P2 = endOfShortWall;
            shortWall.Dirty = true;
        }

        /// <summary>
        /// Adds this wall, then follows colinear links out of end 0 and reverses the list, then
        /// follows end 1 and appends. The result is ordered from the far end-0 neighbour, through
        /// this wall, to the far end-1 neighbour. Each chain stops at a missing wall, a wall
        /// already in the list (which prevents cycles), or a wall hidden by its selective view
        /// flags.
        /// </summary>
        public void GetColinearWalls(Walls walls)
        {
            walls.Add(this);
            for (int e = 0; e < 2; e++)
            {
                Wall wall = this;
                for (int end = e; wall.GetColinearWallID(end).IsValid();)
                {
                    Wall loopWall = GetByID<Wall>(wall.GetColinearWallID(end));
                    if (loopWall == null)
                        break;
                    if (walls.Contains(loopWall))
                        break;
                    // No view is at hand here, so the wall's own hide flag is asked without one:
                    // it is on when an adjacent room is filtered out.
                    loopWall.GetSelectiveViewFlags(out SelectiveViewFlags loopHide, out _);
                    if (loopWall.IsSelectiveViewFlagOn((uint)loopHide, null))
                        break;
                    // If the next wall's same-numbered end sits on the same vertex, the two walls
                    // meet head to head, so the end to follow next is flipped.
                    if (loopWall.GetVertexID(end) == wall.GetVertexID(end))
                        end = end.Other(); //need to do it this way instead of GetOtherEnd for some stupid reason
                    // Walls of a different SketchType are walked through but not collected.
                    if (loopWall.SketchType == SketchType)
                        walls.Add(loopWall);
                    wall = loopWall;
                }
                if (e == 0) // so that it goes the right way!
                    walls.Reverse();
            }
        }

        /// <summary>
        /// Does nothing when oldVert is not one of this wall's ends, that is, when GetEnd returns a
        /// negative value.
        /// </summary>
        public void ReplaceVertexID(SktID oldVert, SktID newVert)
        {
            int end = GetEnd(oldVert);
            if (end < 0)
                return;
            SetVertexID(end, newVert);
        }

        /// <summary>
        /// Returns true for every testWall.
        /// </summary>
        public bool WallsOverlapZ(Wall testWall)
        {
            return true;
        }

        /// <summary>
        /// Returns PointD.Origin when the wall doesn't border roomID. Otherwise it returns a base
        /// point offset by len along the normal, negated when the room is on the Room1 side.
        /// </summary>
        public PointD MakeISOTestPoint(SktID roomID, double len, bool getArcPt, Polygon roomPoly)
        {
            if (ContainsRoomID(roomID) == false)
                return PointD.Origin;

            PointD norm = GetNormal() * len;
            if (Room1 == roomID)
                norm = -norm;

            PointD result = PointD.Origin;
            PointD p0 = CenterPoly.P0;
            PointD p1 = CenterPoly.P1;
            // For arcs, the base point starts at the arc control point. It is moved to the first
            // room polygon side crossed by the segment from the chord midpoint to that control
            // point.
            if (getArcPt)
            {
                result = _arcCntrlPt;
                double bX = (p0.X + p1.X) * 0.5;
                double bY = (p0.Y + p1.Y) * 0.5;
                LineSeg labelLineSeg = new LineSeg(new PointD(bX, bY, p0.Z), result);
                for (int cs = 0; cs < roomPoly.Count; cs++)
                    if (roomPoly.GetSide(cs).IntersectsXY(labelLineSeg, out _, out _, out PointD ot))
                    {
                        result = ot;
                        break;
                    }
            }
            else
                result = new PointD((p0.X + p1.X) * 0.5, (p0.Y + p1.Y) * 0.5, result.Z);

            return result + norm;
        }

        /// <summary>
        /// Only axis-aligned walls get grid snapping, and only along the axis they can move in. For
        /// example, with end 0 at Y 100 and a Y move of 37, if SnapYToGrid gives 125, the Y move
        /// becomes 25. Every wall then passes through SnapVertex.
        /// </summary>
        public void SnapVector(ref PointD actualMove, double gridSize)
        {
            PointD end0 = GetBaseLineEndPoint(0);
            PointD newEnd0 = end0 + actualMove;
            PointD norm = GetNormal();
            // if the wall is strictly horz or vert, then only one movement can occur
            // so attract the moving X or Y coord to the grid, recalc the vector and filter out the other move
            if (norm.X.EQ0())
            {
                newEnd0 = newEnd0.SnapYToGrid(gridSize);
                actualMove = new PointD(actualMove.X, newEnd0.Y - end0.Y, actualMove.Z);
            }
            else if (norm.Y.EQ0())
            {
                newEnd0 = newEnd0.SnapXToGrid(gridSize);
                actualMove = new PointD(newEnd0.X - end0.X, actualMove.Y, actualMove.Z);
            }
            SnapVertex(ref actualMove);
        }

        /// <summary>
        /// Works only for axis-aligned walls. For each snap line, a segment is built from its
        /// position, 1e9 long along this wall's direction. The nearest such segment within snapDist
        /// of the moved end 0 wins. Only the move component across the wall is replaced, so that
        /// end 0 lands on that segment's start coordinate.
        /// </summary>
        public bool SnapVectorToSnapLine(ref PointD actualMove, IEnumerable<SnapLine> snapLines, double snapDist)
        {
            PointD norm = GetNormal();
            bool isHorz = norm.X.EQ0();
            if (!norm.Y.EQ0() && !isHorz)
                return false;
            PointD attract = PointD.Origin;
            PointD end0 = PointD.Origin;
            double bestDist = double.MaxValue;
            // All walls on the level are gathered once per call for the exclusion test below.
            Walls walls = new Walls(GetLevel().ChildrenOfExactType<Wall>());
            LineSeg myLine = GetCenterLine();
            foreach (SnapLine snapLine in snapLines)
            {
                PointD target = snapLine.Position;
                PointD rotNorm = GetNormal();
                rotNorm = rotNorm.RotateXYMinus90() * 1e9;
                PointD p1 = target + rotNorm;
                LineSeg sl = new LineSeg(target, p1);
                PointD thisEnd = GetBaseLineEndPoint(0);
                PointD projPt = thisEnd + actualMove;
                double dist = sl.DistanceXY(projPt);
                if (dist < snapDist)
                {
                    if (dist < bestDist)
                    {
                        bool add = true;
                        PointD vectA = sl.GetVector();
                        // A snap line is skipped when another parallel wall's centreline passes
                        // within snapDist of the target and has an end within snapDist of either
                        // end of this wall.
                        foreach (var wall in walls)
                        {
                            if (wall.ID == ID) //we don't need to test ourselves
                                continue;
                            PointD tv = wall.GetVector();
                            if (tv.IsEqualOrOpposite(vectA))
                            {
                                LineSeg cl = wall.GetCenterLine();
                                if (cl.DistanceXY(target) < snapDist)
                                {
                                    PointD endA0 = myLine.P0;
                                    PointD endA1 = myLine.P1;
                                    PointD endB0 = cl.P0;
                                    PointD endB1 = cl.P1;
                                    if (endA0.Distance(endB0) < snapDist ||
                                        endA0.Distance(endB1) < snapDist ||
                                        endA1.Distance(endB0) < snapDist ||
                                        endA1.Distance(endB1) < snapDist
                                    )
                                        add = false;
                                }
                            }
                        }
                        if (add)
                        {
                            bestDist = dist;
                            end0 = thisEnd;
                            attract = sl.P0;
                        }
                    }
                }
            }
            if (bestDist < double.MaxValue)
            {
                actualMove = isHorz
                    ? new PointD(actualMove.X, attract.Y - end0.Y, actualMove.Z)
                    : new PointD(attract.X - end0.X, actualMove.Y, actualMove.Z);
                SnapVertex(ref actualMove);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works only for exterior walls, using the surface on the exterior side s. Both surface
        /// ends are moved by actualMove. Only understructure edges at right angles to the move
        /// direction, and within snapDist of the moved start end, are candidates. The closest
        /// candidate sets the attraction.
        /// </summary>
        public bool SnapVectorToRoofUnderstructure(ref PointD actualMove, Polygons roofUSPolys, double snapDist)
        {
            int s;
            int nPolys = roofUSPolys.Count;
            if (nPolys == 0 || !IsExterior(out s))
                return false;
            PointD attract = PointD.Origin;
            double bestDist = double.MaxValue;
            bool isSnapping = false;
            var s0 = GetSurfacePt(s, 0) + actualMove;
            var s1 = GetSurfacePt(s, 1) + actualMove;
            // the direction of the movement should be perpendicular to the US edge direction
            var moveDir = actualMove.Normalize();
            for (int p = 0; p < nPolys; p++)
            {
                var poly = roofUSPolys[p];
                int nSides = poly.Count;
                for (int n = 0; n < nSides; n++)
                {
                    var line = poly.GetSide(n);
                    var lineDir = line.GetVector();
                    double dist = line.DistanceXY(s0);
                    if (!lineDir.IsRightAngleTo(moveDir) || !(dist < snapDist) || !(dist < bestDist))
                        continue;

                    var t00 = line.SnapTXY(s0);
                    var t01 = line.SnapTXY(s1);
                    // A negative product means the two ends project on opposite sides of the
                    // edge's start. For example, parameters -0.2 and 0.6 give -0.12.
                    bool altIntersects = t00 * t01 < 0;
                    // The end whose parameter is nearer the middle of the edge is used for the
                    // projection.
                    var t0 = Math.Abs(0.5 - t00);
                    var t1 = Math.Abs(0.5 - t01);
                    PointD end;
                    if (t1 < t0)
                    {
                        t00 = t01;
                        end = s1;
                    }
                    else
                        end = s0;
                    var proj = line.GetPointByT(t00);

                    double distEnd = 0;
                    if (t00 < 0)
                    {
                        var t1E = line.P0;
                        distEnd = proj.Distance2D(t1E);
                    }
                    else if (t00 > 1)
                    {
                        var t1E = line.P1;
                        distEnd = proj.Distance2D(t1E);
                    }
                    // A projection that falls past the edge counts only when it is within snapDist
                    // of that edge's end point, or when the ends straddle the edge's start.
                    if (!(distEnd < snapDist) && !altIntersects)
                        continue;

                    bestDist = dist;
                    attract = proj - end;
                    isSnapping = true;
                }
            }
            if (!isSnapping)
                return false;
            //we've already moved to s0 or s1, but instead move the point along the constrained vector until it hits the line at a right angle
            attract = attract.ScaledVectorXY(bestDist);
            actualMove += attract;
            SnapVertex(ref actualMove);
            return true;
        }

        /// <summary>
        /// Works only for non-arced walls. It tries the exterior side, or else each existing
        /// surface, and returns at the first side that snaps. actualMove is replaced entirely, and
        /// SnapVertex is not called.
        /// </summary>
        public bool SnapVectorToExteriorSurfaces(ref PointD actualMove, ExteriorSurfaces extSurfs, double snapDist, bool is3D)
        {
            if (IsArcedWall || !extSurfs.Any())
                return false;
            var sides = new List<int>();

            int extSide;
            if (IsExterior(out extSide))
            {
                sides.Add(extSide);
            }
            else
            {
                for (int s = 0; s < 2; s++)
                {
                    var surf = GetSurface(s, false);
                    if (surf == null)
                        continue;
                    sides.Add(surf.Side);
                }
            }
            foreach (var sd in sides)
            {
                var surfPoly = GetSurface(sd).GetSurfacePolyCopy();
                double baseZ = surfPoly.P0.Z;
                double topZ = surfPoly.P3.Z;
                int es = extSurfs.Count;
                var attractPoint = actualMove;
                bool isWallsnapped = false;
                for (int n = 0; n < es; n++)
                {
                    var extSurf = extSurfs[n];
                    if (is3D)
                    {
                        extSurf.GetHeights(out var baseHt, out var topHt);
                        // In 3D, an exterior surface is skipped when its height range, from baseHt
                        // up to baseHt plus topHt, doesn't overlap this surface's base and top Z.
                        if (topZ < baseHt || baseZ > baseHt + topHt)
                            continue;
                    }
                    var pe = extSurf.GetPlaneEquation();
                    var pv = pe.GetNormal();
                    var wallPt = surfPoly.P0;
                    double dist = pe.Distance(wallPt + actualMove);
                    if (dist < snapDist && surfPoly.Count > 1)
                    {
                        var wallLineDir = surfPoly.P0 - surfPoly.P1;

                        if (wallLineDir.MagnitudeXY <= 0)
                            continue;

                        wallLineDir = wallLineDir.NormalizeXY();
                        var dd = wallLineDir.RotateXY90();
                        // The plane's normal must be within one degree of the wall line's
                        // perpendicular. snapDist then shrinks to this distance, so any later
                        // surface must be closer to win.
                        if (dd.IsParallelXY(pv, Angle.Turn.Deg1_0))
                        {
                            snapDist = dist;
                            // The move becomes the plane's normal scaled by minus the plane's
                            // value at the unmoved P0.
                            attractPoint = pv * -pe.Eval(wallPt);
                            isWallsnapped = true;
                        }
                    }
                }
                if (isWallsnapped)
                {
                    actualMove = attractPoint;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each vertex is looked up in tempDoc first and in realDoc as a fallback. Returns true
        /// only when both vertices are found.
        /// </summary>
        private bool GetVerticesFromDocs(Document tempDoc, Document realDoc, out LevelVertex v0, out LevelVertex v1)
        {
            SktID v0ID = GetVertexID(0);
            SktID v1ID = GetVertexID(1);
            v0 = (tempDoc.GetByID<LevelVertex>(v0ID) ?? realDoc.GetByID<LevelVertex>(v0ID));
            v1 = (tempDoc.GetByID<LevelVertex>(v1ID) ?? realDoc.GetByID<LevelVertex>(v1ID));
            return (v0 != null && v1 != null);
        }

        public bool IsReallyReallyShort() //used to kill walls that get created off intersection markers by kicker walls.
        {
            var p0 = GetBaseLineEndPoint(0);
            var p1 = GetBaseLineEndPoint(1);
            // The squared 2D length is compared with 16129, which is 127 squared, so no square
            // root is needed.
            return p0.DistanceSquared2D(p1) < 16129.0;
        }

        /// <summary>
        /// Narrows aRange for moving moveWall along its normal. A zero-length wall zeroes one
        /// direction: by move sign when both walls face the same rooms, otherwise by which side of
        /// moveWall holds the shared room. Flag 1 goes with zeroing the positive side and flag 2
        /// with the negative side.
        /// </summary>
        public void SetDistanceConstraint(Wall moveWall, SktID connectedVert, DistanceRange aRange, bool posMove, bool snapOnly)
        {
            if (IsZeroLength())
            {
                if (FaceSameRooms(moveWall))
                {
                    if (posMove)
                        aRange.SetZeroNegDist();
                    else
                        aRange.SetZeroPosDist();
                    aRange.SetSnapOnly(posMove ? 2u : 1u, snapOnly);
                }
                else
                {
                    SktID sharedID = GetSharedRoom(moveWall);
                    if (moveWall.Room0 == sharedID)
                    {
                        aRange.SetZeroPosDist();
                        aRange.SetSnapOnly(1u, snapOnly);
                    }
                    else
                    {
                        aRange.SetZeroNegDist();
                        aRange.SetSnapOnly(2u, snapOnly);
                    }
                }
                return;
            }
            PointD vect0 = GetNormal();
            PointD vectMe = moveWall.GetNormal();
            // Parallel walls impose no constraint.
            if (vect0.IsEqualOrOpposite(vectMe))
                return;
            PointD vect1 = GetNonNormVectorFromEnd(connectedVert);
            vectMe = vectMe.NoZ();
            // Signed projection of this wall's vector from connectedVert onto moveWall's normal,
            // with Z dropped from the normal only. For example, a wall 100 long at right angles to
            // moveWall gives ±100.
            double dotproduct = vect1.DotProduct(vectMe);
            if (!dotproduct.EQ0())
            {
                aRange.SetDist(dotproduct);
                // With snapOnly, the flag is set only when the new distance equals one of the
                // range's limits after SetDist.
                if (snapOnly)
                {
                    if (dotproduct.EQ(aRange.NegativeDistance))
                        aRange.SetSnapOnly(2u, true);
                    else if (dotproduct.EQ(aRange.PositiveDistance))
                        aRange.SetSnapOnly(1u, true);
                }
            }
        }

        //determines variable based upon adjacent room ID

        public bool GetVariable(string variable, SktID roomID, out double value, bool includeNonLineItemVariables)
        {
            // Forwards with null str1 and str2.
            return GetVariable(variable, roomID, out value, null, null, includeNonLineItemVariables);
        }

        /// <summary>
        /// Returns false with value 0 for a null name, for a room that is on neither side, and for
        /// an unrecognised name. The name is unformatted and uppercased, so matching ignores case.
        /// Lengths are divided by ArcDivs or 5000, areas by 2322576 or 25000000, and volume by
        /// 3539605824 or 1.25e11, chosen by GetIsMetric.
        /// </summary>
        public bool GetVariable(string variable, SktID roomID, out double value, string str1, string str2, bool includeNonLineItemVariables)
        {
            // begin special handling for missing elements.  these are to have legit walls but report zero for their 
            // qtys for at least those which will be over-counted when there's a vertical opening
            bool isMissing = IsMissing();
            // end special handling for missing elements

            if (variable == null || ContainsRoomID(roomID) == false)
            {
                value = 0;
                return false;
            }
            string lVariab = variable;
            UnformatVarName(ref lVariab);
            bool isMetric = GetIsMetric();

            value = 0;
            string lVarib = lVariab.ToUpper();
            if (lVarib.Equals("PF"))
            {
                // Sums each surface's PF whose side faces roomID, so both sides count when both
                // face it. A negative total is clamped to 0.
                for (int f = 0; f < 2; f++)
                {
                    if (GetRoomID(f) == roomID)
                    {
                        GetSurface(f).GetVariable("PF", out var barVal, null, includeNonLineItemVariables);
                        value += barVal;
                    }
                }
                if (value < 0.0)
                    value = 0.0;
                return true;
            }
            if (lVarib.Equals("PC"))
            {
                // For arced walls, PC is GetWallPC(-1) when either side is peaked or sloped, and
                // otherwise the arc length on the room's side. No clamping is done in this branch.
                if (IsArcedWall)
                {
                    if (IsPeakedOrSlopedWall(0) || IsPeakedOrSlopedWall(1))
                        value += GetWallPC(-1);
                    else
                        value += CalcArcPF(GetSide(roomID));
                    value /= (isMetric) ? 5000 : ArcDivs;
                    return true;
                }
                for (int f = 0; f < 2; f++)
                {
                    if (GetRoomID(f) == roomID)
                    {
                        GetSurface(f).GetVariable("PC", out var barVal, null, includeNonLineItemVariables);
                        value += barVal;
                    }
                }
                if (value < 0.0)
                    value = 0.0;
                return true;
            }
            if (lVarib.Equals("SF") || lVarib.Equals("M2"))
            {
                // IsCalculatingVars is raised around the area calculation and cleared afterwards.
                IsCalculatingVars = true;
                value = CalculateAreaQty();
                value /= (isMetric) ? 25000000 : 2322576;
                if (value < 0)
                    value = 0;
                IsCalculatingVars = false;
                return true;
            }
            if (lVarib.Equals("W") || lVarib.Equals("WC"))
            {
                // W and WC both return the clamped SF sum over the sides facing the room.
                value = GetSurfaceVar("SF", roomID);
                return true;
            }

            if (lVarib.Equals("WOSF") || lVarib.Equals("WOSFD") || lVarib.Equals("WOLF") || lVarib.Equals("WOP"))
            {
                value = GetOpeningVars(lVarib, roomID, isMetric, false, false);
                return true;
            }
            if (lVarib.Equals("WW"))
            {
                value = Thickness / ((isMetric) ? 5000 : 127.0);
                return true;
            }
            if (lVarib.Equals("LL"))
            {
                value = GetLength() / ((isMetric) ? 5000 : ArcDivs);
                return true;
            }
            if (lVarib.Equals("HH")) //wall height
            {
                IsCalculatingVars = true;
                // Uses the non-short-circuit &, so both checks always run. Height is reported as 0
                // only when the wall is missing and missing from top to bottom.
                if ((IsMissingTopToBottom() & isMissing))
                    value = 0;
                else
                {
                    value = GetMaxSurfaceHeight(true) / ((isMetric) ? 5000 : ArcDivs);
                }
                IsCalculatingVars = false;
                return true;
            }
            if (lVarib.Equals("V"))
            {
                IsCalculatingVars = true;
                    value = CalculateVolumeQty() / ((isMetric) ? 1.25e11 : 3539605824.0);
                IsCalculatingVars = false;
                return true;
            }
            if (lVarib.Equals("EW"))
            {
                if ((IsMissingTopToBottom() & isMissing))
                    value = 0;
                else
                {
                    IsCalculatingVars = true;
                    value = 0;
                    Room rm0 = GetRoom(0);
                    Room rm1 = GetRoom(1);
                    // A side with no room, or with a deck, contributes its SF. Side 0's value is
                    // saved before side 1's call overwrites value.
                    if (rm0 == null || rm0.IsA(TypeID.Deck))
                        GetSurface(0).GetVariable("SF", out value, null, includeNonLineItemVariables);
                    if (rm1 == null || rm1.IsA(TypeID.Deck))
                    {
                        double saveValue = value;
                        GetSurface(1).GetVariable("SF", out value, null, includeNonLineItemVariables);
                        value += saveValue;
                    }
                    IsCalculatingVars = false;
                }
                return true;
            }
            if (lVarib.Equals("LF") || lVarib.Equals("LM"))
            {
                if ((IsMissingTopToBottom() & isMissing))
                    value = 0;
                else
                {
                    value = GetLength();
                    value /= (isMetric) ? 5000 : ArcDivs;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sums the named variable over the sides facing roomID, excluding non-line-item variables,
        /// and clamps a negative total to 0.
        /// </summary>
        private double GetSurfaceVar(string variable, SktID roomID)
        {
            double d = 0;
            for (int f = 0; f < 2; f++)
            {
                if (GetRoomID(f) == roomID)
                {
                    GetSurface(f).GetVariable(variable, out double d0, null, false);
                    d += d0;
                }
            }
            if (d < 0)
                d = 0;
            return d;
        }

        /// <summary>
        /// Returns 0 for missing walls unless includeMissing is set. A BuildNumber below 900
        /// selects the older rule, where only sides facing roomID count and a side with no room
        /// counts as missing.
        /// </summary>
        public double GetOpeningVars(string variable, SktID roomID, bool isMetric, bool includeMissing, bool exteriorOnly)
        {
            if (!includeMissing)
                if (IsMissing())
                    return 0;

            double retVal = 0;
            bool oldWay = ((int)BuildNumber < 900);
            for (int s = 0; s < 2; s++)
            {
                bool isExterior = IsSideExterior(s);
                if (GetRoomID(s) != roomID)
                {
                    //new way, we addres missing rooms by only doing the exterior side from a opening surface perspective
                    if (!(!oldWay && roomID.IsNone() && isExterior)) 
                        continue;
                }
                Room rm = GetRoom(s);
                bool isMissingOrExt = oldWay ? (rm == null) : isExterior;
                if (!exteriorOnly || isMissingOrExt)
                {
                    // Staircase sides are skipped unless they are missing or exterior. Each
                    // qualifying side adds the whole wall's opening contribution.
                    if (isMissingOrExt || !rm.IsA(TypeID.Staircase))
                        retVal += GetWallOpeningContributions(variable, variable.Equals("WOSFD") || variable.Equals("EWOSFD"), false, 0);
                }
                if (variable.Equals("WOSF") || variable.Equals("WOSFD") || variable.Equals("EWOSF") || variable.Equals("EWOSFD"))
                    retVal /= (isMetric) ? 25000000 : 2322576;
                else
                    retVal /= (isMetric) ? 5000 : ArcDivs;
            }
            return retVal;
        }

        /// <summary>
        /// Returns the larger of the two sides' arc lengths, or 0 when neither is positive.
        /// </summary>
        public double CalcArcPF()
        {
            double d = 0;
            for (int s = 0; s < 2; s++)
            {
                if (CalcArcPF(s) > d)
                    d = CalcArcPF(s);
            }
            return d;
        }
        /// <summary>
        /// Arc length on one side, read from GetArcInfo.
        /// </summary>
        public double CalcArcPF(int side)
        {
            return GetArcInfo(side).Length;
        }
    }
}
