/*
 * Derives measurements for a staircase room (wall perimeters against ceiling or floor shapes,
 * volumes, and wall and ceiling areas above and below the stairs), each divided by a unit factor
 * picked by the metric flag. It also keeps adjoining staircases level with one another.
 * AdjustOtherStairs reaches neighbouring staircases through non-full staircase walls and calls
 * AdjustRise on them, which can call AdjustOtherStairs again, and a shared list of visited IDs
 * stops a stair from being revisited. The stepped-ceiling helpers build a cutting segment from the
 * stair start and use it to split the room outline into a lower ceiling, an upper step surface and
 * a vertical face. DoAngledTreadAdjustments turns a landing between two connected stairs into a
 * flight, or a flight into a landing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Sketch.Utils;
using Sketch.Sys;
using System.Windows;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using static Sketch.Sys.PointD;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;
using Newtonsoft.Json.Linq;

namespace Sketch.Busi
{
    public partial class Staircase : Room
    {
        //************************************************************
        private static LineSeg GetWallPerimStraightStair(Polygon origWallPoly, Polygon fcsPoly)
        {
            // Stays LineSeg.Empty when the wall and ceiling planes do not intersect or when no
            // clipped wall side lies on the ceiling plane.
            LineSeg retValue = LineSeg.Empty;

            // Each branch below adds exactly one entry, so the outer foreach runs once.
            List<Polygons[]> foscWallPolys = new List<Polygons[]>();

            PlaneEq fcPlaneEq = fcsPoly.CalcPlaneEquation();
            PlaneEq owPlaneEq = origWallPoly.CalcPlaneEquation();

            PointD isLoc, isDir;
            // Parallel planes give no intersection line, so the method returns Empty here.
            if (!owPlaneEq.CalcIntersection(fcPlaneEq, out isLoc, out isDir)) return retValue;
            PointD isLoc2 = isDir + isLoc;
            LineSeg fsIsectSegment = new LineSeg(isDir, isLoc2);

            PointD normal = origWallPoly.GetSurfaceNormal();
            BoundingCube fcBC = origWallPoly.GetBoundingCube();
            Transform toXYTrans = null, fromXYTrans = null;
            // These transforms move the wall into the XY plane so the 2D clip can be used;
            // fromXYTrans carries the pieces back into 3D.
            Sketch.Sys.Transform.DeprecatedGetXYTransforms(normal, ref fcBC, out toXYTrans, out fromXYTrans);

            Polygon xyOWPoly = new Polygon(origWallPoly);
            xyOWPoly.Transform(toXYTrans);
            // The cutting segment has to be in the same flattened frame as the wall polygon before
            // LineIntersectXY is called.
            fsIsectSegment = fsIsectSegment.Transform(toXYTrans);

            Polygons clippedWalls = new Polygons();
            Polygons leftCwClippedWalls = new Polygons();
            // When the segment crosses the wall, clippedWalls and leftCwClippedWalls receive the
            // pieces on its two sides; both sets are mapped back to 3D.
            if (xyOWPoly.LineIntersectXY(fsIsectSegment, clippedWalls, leftCwClippedWalls))
            {
                clippedWalls.Transform(fromXYTrans);
                leftCwClippedWalls.Transform(fromXYTrans);
                foscWallPolys.Add(new Polygons[] { clippedWalls, leftCwClippedWalls });
            }
            else  // Didn't intersect ceiling line segment.
                foscWallPolys.Add(new Polygons[] { new Polygons() { origWallPoly } });

            foreach (Polygons[] foscPolys in foscWallPolys)
            {
                // Groups are tried in order, and the loop stops after the first group in which a
                // side matched.
                for (int i = 0; i < foscPolys.Length; i++)
                {
                    bool findLine = false;
                    foreach (Polygon poly in foscPolys[i])
                    {
                        for (int j = 0; j < poly.Count; j++)
                        {
                            poly.GetSide(j, out PointD p0, out PointD p1);
                            PointD ip0 = p0.ProjectZToPlane(ref fcPlaneEq);
                            PointD ip1 = p1.ProjectZToPlane(ref fcPlaneEq);
                            // A side lies on the ceiling when projecting both endpoints vertically
                            // onto the ceiling plane leaves their Z unchanged. Later matches
                            // overwrite earlier ones, so the last matching side of the group is
                            // returned.
                            if (ip0.Z.EQ(p0.Z) && ip1.Z.EQ(p1.Z))
                            {
                                retValue = new LineSeg(ip0, ip1);
                                findLine = true;
                            }
                        }
                    }
                    // This break leaves only the group loop.
                    if (findLine) break;
                }
            }
            return retValue;
        }
        //***********************************************************
        private static void GetLineSegInPoly(Polygon poly, ref LineSeg segment, LineSegs segmentsInPoly)
        {
            // A null polygon or segment leaves segmentsInPoly untouched.
            if (poly == null || segment == null)
                return;

            Mat4 xyIC = new Mat4(), xyII = new Mat4();
            // xyIC flattens the polygon into the XY plane and xyII maps it back.
            poly.DeprecatedGetFlopXYMatrix(xyIC, xyII);
            poly.Transform(xyIC);
            segment = segment.Transform(xyIC);
            segment.IntersectsXY(poly, segmentsInPoly, true);
            // Both poly and the ref segment were changed in place, so they are mapped back to
            // their original frame before returning.
            poly.Transform(xyII);
            segment = segment.Transform(xyII);
        }

        //*************************************************************
        private double CalcPC(bool isMetric, bool above)
        {
            // Above the stairs the shapes come from the ceiling type; below, the under-stairs
            // ceiling pieces are used.
            Polygons ceilingPolys;
            double wallPerimeter = 0;

            if (above)
            {
                ceilingPolys = new Polygons();
                switch (_ceilingType)
                {
                    case CeilingTypeID.FLAT_CEILING:
                        // A flat ceiling is a copy of the interior outline raised by
                        // CeilingHeight.
                        Polygon p = new Polygon(_interiorPoly);
                        PointD vector = new PointD(0.0, 0.0, CeilingHeight);
                        p.Translate(vector);
                        ceilingPolys.Add(p);
                        break;
                    case CeilingTypeID.SLOPED_CEILING:
                        ceilingPolys.Add(GetSlopedCeilingPoly(false));
                        break;
                    case CeilingTypeID.STEPPED_CEILING:
                        Polygon stepPoly = new Polygon(4), ceilingPoly = new Polygon(4), vertPoly = new Polygon(4);
                        GetSteppedCeilingPolys(stepPoly, ceilingPoly, vertPoly);
                        // The lower ceiling piece is only used when the step has a positive length
                        // and the base ceiling is not level with the top of the stairs plus the
                        // top ceiling height.
                        if (_ceilingStepLength > 0.0 && !_baseCeilingHeight.EQ(_totalRise + _topCeilingHeight))
                        {
                            // The vertical step face's side 1 adds its plan length to the
                            // perimeter only when its start Z is at or below the top of the stairs
                            // (plus the top ceiling height when top surfaces are counted).
                            double minClipHeight = _totalRise + StairStartHeight;
                            if (_calcTopSurfaces)
                                minClipHeight += _topCeilingHeight;
                            
                            ceilingPolys.Add(ceilingPoly);
                            LineSeg line = vertPoly.GetSide(1);
                            if (minClipHeight.GE(line.P0.Z))
                                wallPerimeter += line.GetLengthXY();
                        }
                        ceilingPolys.Add(stepPoly);
                        break;
                    default:
                        // An unrecognised ceiling type gives a perimeter of zero.
                        return 0;
                }
            }
            else
                ceilingPolys = GetUnderStairsCeilingPolys();

            foreach (Wall wall in GetWalls())
            {
                // Above the stairs only full walls count; below, every wall counts.
                if (above && wall.WallType != StaircaseWallType.FULL)
                    continue;
                wallPerimeter += GetWallPerim(wall, ceilingPolys);
            }

            // Example: a total of 3048 in non-metric mode gives 3048 / 1524 = 2.0.
            return wallPerimeter / (isMetric ? 5000.0 : 1524.0);
        }
        //*************************************************************
        private double CalcPF(bool isMetric, bool above)
        {
            Polygons ceilingPolys;
            // When not above, the interior outline at its own height is used; when above, the
            // under-stairs ceiling pieces are used. The wall perimeters against these shapes are
            // summed and divided by the same factor as in CalcPC.
            if (!above)
            {
                ceilingPolys = new Polygons();
                ceilingPolys.Add(new Polygon(_interiorPoly));
            }
            else
                ceilingPolys = GetUnderStairsCeilingPolys();
            
            double volume = 0.0;
            foreach (Wall wall in GetWalls())
            {
                if (above && wall.WallType != StaircaseWallType.FULL)
                    continue;
                volume += GetWallPerim(wall, ceilingPolys);
            }
            return volume / (isMetric ? 5000.0 : 1524.0);
        }
        //***********************************************************
        private double CalcV(bool isMetric, bool above)
        {
            double volume = 0.0;
            // CalculateVolume takes this plane as its reference. Below the stairs it is set here;
            // above the stairs it is filled in afterwards from the same under-stairs pieces.
            PlaneEq? plane = null;
            Polygons ceilingPolys = new Polygons();

            if (above)
            {
                switch (_ceilingType)
                {
                    case CeilingTypeID.FLAT_CEILING:
                        Polygon p = new Polygon(_interiorPoly);
                        // The flat ceiling here uses the absolute ceiling height plus the floor
                        // level offset, not CeilingHeight as in CalcPC.
                        PointD vector = new PointD(0.0, 0.0, AbsoluteCeilingHeight + FloorLevelOffset);
                        p.Translate(vector);
                        ceilingPolys.Add(p);
                        break;
                    case CeilingTypeID.SLOPED_CEILING:
                        ceilingPolys.Add(GetSlopedCeilingPoly(false));
                        break;
                    case CeilingTypeID.STEPPED_CEILING:
                        Polygon stepPoly = new Polygon(4), ceilingPoly = new Polygon(4), vertPoly = new Polygon(4);
                        GetSteppedCeilingPolys(stepPoly, ceilingPoly, vertPoly);
                        // Both stepped pieces are always added here, whatever the step length.
                        ceilingPolys.Add(stepPoly);
                        ceilingPolys.Add(ceilingPoly);
                        break;
                    default:
                        return 0.0;
                }
            }
            else
            {
                Polygons polys = GetUnderStairsCeilingPolys();
                // This requires GetUnderStairsCeilingPolys to return at least one polygon.
                plane = polys[0].CalcPlaneEquation();

                // With angled treads, the under-stairs pieces are replaced by one room outline
                // projected onto their plane.
                if (AngledTreads)
                {
                    Polygon poly = GetRoomPolyProjectedToMidPlane(plane ?? new PlaneEq());
                    ceilingPolys.Add(poly);
                }
                else
                    ceilingPolys.AddRange(polys);
            }

            if (!plane.HasValue)
            {
                Polygons polys = GetUnderStairsCeilingPolys();
                plane = polys[0].CalcPlaneEquation();
            }

            volume += CalculateVolume(ceilingPolys, plane, above);
            // Volume is divided by the cube of the linear factor, e.g. 1524³ in non-metric mode.
            volume /= (isMetric ? 5000.0 * 5000.0 * 5000.0 : 1524.0 * 1524.0 * 1524.0);
            return volume;
        }
        //***********************************************************

        private Polygon GetRoomPolyProjectedToMidPlane(PlaneEq plane)
        {
            // Each vertex of the room outline gets the plane's Z at its own XY position.
            Polygon retValue = GetRoomPolygon(false, false, false, true, null);
            retValue.ProjectZToPlane(plane);
            return retValue;
        }
        //***********************************************************
        private double CalcStepCeilingWall()
        {
            // Builds the vertical face between the lower ceiling and the step, clips it to the top
            // surfaces, and returns its raw area; CalcWAS applies the unit scaling.
            Polygon stepPoly = new Polygon(4), ceilingPoly = new Polygon(4), vertPoly = new Polygon(4);
            GetSteppedCeilingPolys(stepPoly, ceilingPoly, vertPoly);
            ClipTopSurfaces(vertPoly);
            double retValue = vertPoly.Area();
            return retValue;
        }

        //***********************************************************
        private double CalcWAS(bool isMetric)
        {
            double wallCeilingArea = 0;
            foreach (SktID wallID in _walls)
            {
                // CalcWallArea takes isMetric and returns an already scaled area, so only the step
                // face needs scaling below.
                CalcWallArea(wallID, out double area, isMetric, false);
                wallCeilingArea += area;
            }
            if (_ceilingType == CeilingTypeID.STEPPED_CEILING)
            {
                double ccArea = CalcStepCeilingWall();
                // The raw step-face area is divided by 25000·1000 in metric mode or 1524²
                // otherwise.
                wallCeilingArea += ccArea / (isMetric ? 25000.0 * 1000.0 : 1524.0 * 1524.0);
            }
            return wallCeilingArea;
        }

        //***********************************************************
        private double CalcCUS(bool isMetric)
        {
            double ceilingArea = 0.0;
            // Sums the raw areas of the under-stairs ceiling pieces and scales them with the same
            // divisor as the step face.
            GetUnderStairsCeilingPolys().ForEach(poly => { ceilingArea += poly.Area(); });
            return ceilingArea / (isMetric ? 25000.0 * 1000.0 : 1524.0 * 1524.0);
        }

        //***********************************************************
        private double CalcWUS(bool isMetric)
        {
            double usWallArea = 0.0;
            foreach (SktID wallID in _walls)
            {
                // Same walk as CalcWAS but with the under-stairs flag set, and with no step face
                // added.
                CalcWallArea(wallID, out double area, isMetric, true);
                usWallArea += area;
            }
            return usWallArea;

        }
        //*************************************************************
        private void AdjustOtherStairs(double heightChange, double oldHeight)
        {
            // Convenience overload: no restriction to stairs above, and a fresh visited list.
            AdjustOtherStairs(heightChange, oldHeight, false, new SktIDs());
        }


        private void AdjustOtherStairs(double heightChange, double oldHeight, bool onlyAbove, SktIDs ignoreIDs)
        {
            // ignoreIDs is shared down the whole AdjustRise/AdjustOtherStairs recursion; adding
            // this ID first keeps neighbours from coming back to it.
            ignoreIDs.Add(ID);
            foreach (Wall wall in GetWalls())
            {
                // Only a non-full staircase wall can join this stair to another staircase.
                if (wall.WallType != StaircaseWallType.FULL && wall.IsA(TypeID.StaircaseWall))
                {
                    for (int sr = 0; sr < 2; sr++)
                    {
                        Room stairs = wall.GetRoom(sr);
                        if (stairs != null && stairs.IsA(TypeID.Staircase) && !ignoreIDs.Contains(stairs.ID))
                        {
                            Staircase s = (Staircase)stairs;
                            PointD orient = s.GetOrientation();
                            // A neighbour running parallel or antiparallel is skipped unless the
                            // shared wall's normal is also along this stair's orientation, so
                            // side-by-side flights are ignored.
                            if (orient.IsEqualOrOpposite(_orientation) && !wall.GetNormal().IsEqualOrOpposite(_orientation))
                                continue;

                            // stairAboveMe is true when the wall midpoint lies ahead of s's centre
                            // along s's orientation (if s has risers), or behind this stair's
                            // centre along its own orientation (if only this stair has risers). If
                            // neither has risers it stays false.
                            bool stairAboveMe = false;
                            if (s.RiserCount != 0)
                            {
                                PointD pc = s.InteriorPolygon.GetCenterPoint();
                                PointD pc2 = pc.Translate(orient, 100);
                                LineSeg orientationSeg = new LineSeg(pc, pc2);
                                PointD wcp = wall.GetCenterLine().GetMidPoint();
                                stairAboveMe = orientationSeg.SnapT(wcp) > 0;
                            }
                            else if (RiserCount != 0)
                            {
                                PointD pc = InteriorPolygon.GetCenterPoint();
                                PointD pc2 = pc.Translate(_orientation, 100);
                                LineSeg orientationSeg = new LineSeg(pc, pc2);
                                PointD wcp = wall.GetCenterLine().GetMidPoint();
                                stairAboveMe = orientationSeg.SnapT(wcp) < 0;
                            }
                            // Neighbours whose top lies on the wrong side of the old height, by
                            // more than the 381.0 tolerance, are left alone. Example: stairAboveMe
                            // with a top at 3000 and oldHeight 2500 is skipped.
                            if ((stairAboveMe && (s.TreadBaseHeight + s.TotalRise).GT(oldHeight, 381.0)) ||
                                (!stairAboveMe && (s.TreadBaseHeight + s.TotalRise).LT(oldHeight, 381.0)))
                                continue;

                            // ok2Change is passed to AdjustRise as its below argument: a neighbour
                            // that starts under the old height keeps its base and changes its
                            // total rise instead.
                            bool ok2Change = s.TreadBaseHeight < oldHeight;
                            bool needChange = false;
                            if (s.RiserCount > 0)
                            {
                                // A change is needed when the neighbour's top or base meets the
                                // old height within tolerance. If not, this stair's risers are
                                // used: the neighbour's base is compared with the old height or
                                // with the old height plus TotalRise.
                                needChange = (stairAboveMe && (s.TreadBaseHeight + s.TotalRise).EQ(oldHeight, 381.0)) ||
                                    (!stairAboveMe && s.TreadBaseHeight.EQ(oldHeight, 381.0));
                            }
                            if (!needChange && RiserCount > 0)
                            {
                                needChange = (stairAboveMe && s.TreadBaseHeight.EQ(oldHeight, 381.0)) ||
                                    (!stairAboveMe && s.TreadBaseHeight.EQ(oldHeight + TotalRise, 381.0));
                            }
                            // With onlyAbove set, neighbours that start below the old height are
                            // not adjusted.
                            if (needChange && (!onlyAbove || !ok2Change))
                                s.AdjustRise(heightChange, ok2Change, onlyAbove, ignoreIDs);
                            // The neighbour's walls are marked dirty even when it was not
                            // adjusted, and only the first qualifying staircase on each wall is
                            // handled.
                            stairs.SetWallsDirty();
                            break;
                        }
                    }
                }
            }
        }

        //*************************************************************
        protected void AdjustRise(double heightChange, bool below, bool baseHeightOnly, SktIDs ignoreIDs)
        {
            if (!below)
                _treadBaseHeight += heightChange;

            if (baseHeightOnly)
            {
                // A count of one means only the initiating stair is in the list, so this is the
                // first neighbour reached. It absorbs one riser: e.g. heightChange 200 and
                // RiserHeight 180 reduce _totalRise by 180 and pass 20 on.
                if (ignoreIDs.Count == 1) // base height change only!
                {
                    bool connectedStairBelow = GetConnectedStairBelow() != null;
                    double rh = RiserHeight;
                    double heightAdjust = (heightChange > 0 ? rh : -rh);
                    _totalRise -= heightAdjust;
                    // _stairBelow records whether a connected stair is below after an upward
                    // change, and the inverse after a downward one.
                    _stairBelow = heightChange > 0 ? connectedStairBelow : !connectedStairBelow;
                    heightChange -= heightChange > 0 ? rh : -rh;
                }
                ignoreIDs.Add(ID);
                // Neighbours are compared against _treadBaseHeight minus the remaining change.
                AdjustOtherStairs(heightChange, _treadBaseHeight - heightChange, true, ignoreIDs);
                return;
            }
            // A landing has no rise to change, so only its base height moved.
            if (_riserCount == 0)
                return;
            _totalRise -= below ? -heightChange : heightChange;
            // Total rise is clamped at zero, and the riser count is then recomputed from it.
            if (_totalRise < 0.0)
                _totalRise = 0.0;
            AdjustRiserCount(true, true);
        }
        //*************************************************************
        public bool IsALanding()
        {
            // A landing is a staircase with zero risers.
            return RiserCount == 0;
        }
        //*************************************************************
        public Wall GetWallAtTopOfStairs()
        {
            foreach (Wall wall in GetWalls())
            {
                PointD po = GetOrientation();
                PointD wo = GetOrientationFromWallIntoRoom(wall);
                // The top wall is the first wall whose direction into the room is opposite to the
                // stair orientation; null if there is none.
                if (po.IsOpposite(wo))
                    return wall;
            }
            return null;
        }
        //*************************************************************
        public Wall GetWallAtBottomOfStairs()
        {
            foreach (Wall wall in GetWalls())
            {
                PointD po = GetOrientation();
                PointD wo = GetOrientationFromWallIntoRoom(wall);
                // The bottom wall needs an exact match between the wall-into-room direction and
                // the orientation.
                if (po == wo)
                    return wall;
            }
            return null;
        }
        //*************************************************************
        public Room GetRoomAtTopOfStairs()
        {
            return GetOtherRoom(GetWallAtTopOfStairs());
        }
        //*************************************************************
        public Room GetRoomAtBottomOfStairs()
        {
            return GetOtherRoom(GetWallAtBottomOfStairs());
        }
        //*************************************************************
        Staircase GetConnectedStairBelow()
        {
            // Returns the first adjoining staircase with risers whose base height is at or below
            // this one, reached through non-full staircase walls; null if there is none.
            Staircase connectedStair = null;
            foreach (Wall wall in GetWalls())
            {
                if (wall.WallType == StaircaseWallType.FULL) continue;
                if (wall.IsA(TypeID.StaircaseWall))
                {
                    PointD wallNormal = wall.GetNormal();
                    for (int i = 0; i < 2; i++)
                    {
                        Room room = wall.GetRoom(i);
                        if (room != null && room.IsA(TypeID.Staircase) && room.ID != ID)
                        {
                            Staircase stair = (Staircase)room;
                            PointD stairOrient = stair.GetOrientation();
                            // A parallel neighbour counts only through a wall that faces along the
                            // orientation. A stair without angled treads also needs the wall
                            // normal to lie along its own orientation.
                            if (stairOrient.IsEqualOrOpposite(_orientation) && !wallNormal.IsEqualOrOpposite(_orientation))
                                continue;
                            if (!_angledTreads && !wallNormal.IsEqualOrOpposite(_orientation))
                                continue;
                            if (!stair.AngledTreads && !wallNormal.IsEqualOrOpposite(stairOrient))
                                continue;
                            if (stair.RiserCount != 0)
                            {
                                Staircase connStair = (Staircase)room;
                                if (connStair.TreadBaseHeight.LE(TreadBaseHeight))
                                {
                                    connectedStair = connStair;
                                    // Stops the side loop; the check below stops the wall loop.
                                    break;
                                }
                            }
                        }
                    }
                    if (connectedStair != null)
                        break;
                }
            }
            return connectedStair;
        }

        //*************************************************************
        Walls GetConnectingStairWalls()
        {
            IEnumerable<Wall> walls = GetWalls();
            Walls connectingStairWalls = new Walls();
            foreach (Wall wall in walls)
            {
                // A wall qualifies when either side is another staircase and the wall type is
                // MISSING.
                bool ok = false;
                for (int i = 0; i < 2; i++)
                {
                    Room room = wall.GetRoom(i);
                    if (room != null && room.ID != ID && room.IsA(TypeID.Staircase))
                    {
                        ok = true;
                        break;
                    }
                }
                if (ok && wall.WallType == StaircaseWallType.MISSING)
                    connectingStairWalls.Add(wall);
            }
            return connectingStairWalls;
        }
        //*************************************************************
        private void DoAngledTreadAdjustments()
        {
            // An angled landing joined to two connecting walls becomes a turning flight. A
            // straight flight between two joined connecting walls becomes a landing.
            if (_angledTreads && _riserCount == 0)
            {
                Walls connWalls = GetConnectingStairWalls();
                if (connWalls.Count == 2)
                {
                    // The two walls meet at a corner, so the treads turn around their shared
                    // vertex.
                    if (connWalls[0].IsConnectedToWall(connWalls[1].ID))
                    {
                        int end0 = connWalls[0].GetSharedEnd(connWalls[1]);
                        PointD midPt = connWalls[0].GetVertex(end0).Point;
                        PointD side0Dir = connWalls[0].GetVector(end0 == 1);
                        int end1 = connWalls[1].GetSharedEnd(connWalls[0]);
                        PointD side1Dir = connWalls[1].GetVector(end1 == 1);

                        double thickness = DefaultWallThickness;
                        PointD thick;
                        PointD treadCenterPt;
                        // For opposite wall directions the tread centre is offset sideways by half
                        // the wall thickness, and moved to the other side if the first try lies
                        // inside the room outline. Otherwise it is offset along the sum of both
                        // directions.
                        if (side0Dir.IsOpposite(side1Dir))
                        {
                            thick = side0Dir.RotateXY90() * (thickness * 0.5);
                            treadCenterPt = midPt + thick;
                            if (GetRoomPolygon(false, false, !_hasArcedWall).IsPtInside(treadCenterPt))
                                treadCenterPt = midPt - thick;
                        }
                        else
                        {
                            thick = (side0Dir + side1Dir) * (thickness * 0.5);
                            treadCenterPt = midPt + thick;
                        }
                        _angledTreadCenterPt = treadCenterPt.NoZ();
                        // segCenter runs from the corner away from the offset, 100 times its
                        // length, and acts as the reference line for the turn direction.
                        PointD ep2 = midPt + (-thick * 100);
                        LineSeg segCenter = new LineSeg(midPt, ep2);
                        Wall connectingTopDoor = null;
                        // The last connecting wall whose staircase starts at or above this stair's
                        // base gives the end point; failing that, _endPt is used.
                        foreach (Wall cw in connWalls)
                        {
                            for (int i = 0; i < 2; i++)
                            {
                                Room room = cw.GetRoom(i);
                                if (room != null)
                                {
                                    if (room.ID != ID && room.IsA(TypeID.Staircase) && ((Staircase)room).TreadBaseHeight.GE(TreadBaseHeight))
                                        connectingTopDoor = cw;
                                }
                            }
                        }
                        PointD stairEndpoint;
                        if (connectingTopDoor != null)
                            stairEndpoint = connectingTopDoor.GetCenterLine().GetMidPoint();
                        else
                            stairEndpoint = _endPt;

                        // The treads turn clockwise unless the end point is counter-clockwise of
                        // segCenter.
                        _angledTreadCW = !segCenter.CCW(stairEndpoint);
                        Polygon poly = GetRoomPolygon(false, false, !_hasArcedWall, true, null);
                        GetStartAndEndPoints(poly, _angledTreads, out PointD sp, out PointD ep);

                        double angle = midPt.AngularDistanceXY(sp, ep, _angledTreadCW);
                        // Example: an angle of 90 gives (int)89/45+1 = 2, and 180 gives 4. An
                        // angle of 44 gives 1, which the next check raises to 2.
                        int riserCount = (int)(angle - 1) / 45 + 1;
                        if (riserCount == 1 && angle > 43)
                            riserCount++;

                        // RiserCount is one more than riserCount, while TotalRise uses riserCount:
                        // 2 gives 3 risers and twice the desired riser height.
                        RiserCount = (uint)(riserCount + 1);
                        double desiredRiserHeight = DocPrefs.StairDesiredRiserHeight;
                        TotalRise = riserCount * desiredRiserHeight;
                        SktIDs ignoreIDs = new SktIDs();
                        // Stairs above are raised by the new total rise, measured from this
                        // stair's base.
                        AdjustOtherStairs(TotalRise, TreadBaseHeight, true, ignoreIDs);
                    }
                    else
                    {
                        // If the walls do not share a corner, the landing becomes a straight
                        // flight of 4 risers with a rise of 3 × the desired height; it returns
                        // early if no start and end points are found.
                        Polygon poly = GetRoomPolygon(false, false, !_hasArcedWall, true, null);
                        if (!GetStartAndEndPoints(poly, false, out PointD sp, out PointD ep))
                            return;
                        SetDefaultAngleTreadCenterPT(sp, ep);
                        RiserCount = 4;
                        double desiredRiserHeight = DocPrefs.StairDesiredRiserHeight;
                        TotalRise = (RiserCount - 1) * desiredRiserHeight;
                        SktIDs ignoreIDs = new SktIDs();
                        AdjustOtherStairs(TotalRise, TreadBaseHeight, true, ignoreIDs);
                    }
                }
            }
            else if (!_angledTreads && _riserCount > 0)
            {
                Walls connWalls = GetConnectingStairWalls();
                if (connWalls.Count == 2 && connWalls[0].IsConnectedToWall(connWalls[1].ID))
                {
                    // Stairs above are lowered by the former total rise before the risers are
                    // cleared.
                    double deltaH = TotalRise;
                    SktIDs ignoreIDs = new SktIDs();
                    AdjustOtherStairs(-deltaH, TreadBaseHeight, true, ignoreIDs);
                    RiserCount = 0;
                }
            }
        }
        //***********************************************************
        private void GetSteppedCeilingClipPolys(out Polygon stepPoly, out Polygon ceilingPoly, out LineSeg stepSegment)
        {
            // Builds two very large quads on either side of the step segment: ceilingPoly reaches
            // back against the orientation and stepPoly forward along it. With no segment, both
            // are empty.
            stepSegment = GetSteppedIsectSeg();
            if (stepSegment != null)
            {
                LineSeg ceilingLineSeg = stepSegment.ExtendLarge();
                PointD tVector = _orientation * 1.524e7;
                PointD p0 = ceilingLineSeg.P0, p1 = ceilingLineSeg.P1;
                PointD pm0 = p1 - tVector, pm1 = p0 - tVector;
                ceilingPoly = new Polygon(p0, p1, pm0, pm1);

                PointD pb0 = p1 + tVector, pb1 = p0 + tVector;
                stepPoly = new Polygon(p0, p1, pb0, pb1);
            }
            else
            {
                ceilingPoly = new Polygon();
                stepPoly = new Polygon();
            }
        }

        //***********************************************************
        private LineSeg GetSteppedIsectSeg()
        {
            // Returns null when there are no stairs.
            if (AllStairs.Count > 0)
            {
                Polygon poly = GetRoomPolygon(false, false, !_hasArcedWall, true, null);
                Stair stairBottom = AllStairs[0];
                Stair stairTop = AllStairs[AllStairs.Count - 1];

                GetStartAndEndPoints(poly, _angledTreads, out PointD pc1, out PointD pc2);

                GeomD isPoly = new Polygon();
                // The start Z comes from the bottom stair's first riser line, or from its tread
                // start when a stair is connected below.
                if (!_stairBelow)
                {
                    if (stairBottom.RiserLines.Count > 0 && stairBottom.RiserLines[0] != null)
                    {
                        pc1 = pc1.SetZ(stairBottom.RiserLines[0].P0.Z);
                    }
                }
                else if (_stairBelow)
                {
                    if (stairBottom.Tread.Count > 0)
                    {
                        pc1 = pc1.SetZ(stairBottom.Tread.P0.Z);
                    }
                }
                if (stairTop.RiserLines.Count > 0 && stairTop.RiserLines[0] != null)
                {
                    pc2 = pc2.SetZ(stairTop.RiserLines[0].P0.Z);
                }

                isPoly.AddPoint(pc1);
                isPoly.AddPoint(pc2);

                // The cutting line runs through the stair start, square to the orientation, and is
                // extended long. It is then moved along the orientation by _ceilingStepLength (a
                // unit step when that is zero). Example: a step length of 1000 puts it 1000 past
                // the start.
                PointD p0 = pc1, p1 = pc1 + _orientation.RotateXY90() * 1524.0;
                LineSeg isectSegment = LineSeg.CreateExtended(p0, p1, 1.524e6);
                PointD tVector = _orientation.Normalize();
                if (!_ceilingStepLength.EQ0())
                    tVector *= _ceilingStepLength;
                LineSeg tempSegment = isectSegment.Translate(tVector);
                LineSeg retValue = tempSegment;
                return retValue;
            }
            return null;
        }


        //***********************************************************
        private void GetSteppedCeilingPolys(Polygon stepPoly, Polygon ceilingPoly, Polygon vertPoly)
        {
            Polygon poly = GetRoomPolygon(false, false, !_hasArcedWall, true, null);
            // The outline is flattened to Z 0, so the crossing points below carry no height of
            // their own before AddZ.
            poly.SetZs(0);
            // Start height uses the same order as GetSteppedIsectSeg: bottom riser, then bottom
            // tread if a stair is below, otherwise floor elevation plus tread base height.
            double startZ;
            if (AllStairs.Count > 0)
            {
                Stair stairBottom = AllStairs[0];
                GetStartAndEndPoints(poly, false, out PointD _, out PointD _);
                if (!_stairBelow && stairBottom.RiserLines.Count > 0 && stairBottom.RiserLines[0] != null)
                {
                    startZ = stairBottom.RiserLines[0].P0.Z;
                }
                else if (_stairBelow && stairBottom.Tread.Count > 0)
                {
                    startZ = stairBottom.Tread.P0.Z;
                }
                else
                    startZ = GetLevel().FloorElev + TreadBaseHeight;
            }
            else
                startZ = GetLevel().FloorElev + TreadBaseHeight;

            LineSeg isSegment = GetSteppedIsectSeg();
            if (isSegment != null)
            {
                Polygons clip = new Polygons(), stairPolys = new Polygons();
                if (poly.LineIntersectXY(isSegment, clip, stairPolys))
                {
                    PointD[] intersections = new PointD[2];
                    int count = 0;
                    // Takes the first two non-parallel crossings of the outline's sides; they form
                    // the footprint of the vertical face.
                    for (int i = 0; i < poly.Count && count < 2; i++)
                    {
                        LineSeg seg = poly.GetSide(i);
                        bool paraFlag; PointD ip;
                        if (isSegment.IntersectsXY(seg, out _, out paraFlag, out ip) && !paraFlag)
                            intersections[count++] = ip;
                    }
                    // Example: startZ 0, base ceiling 2400, TotalRise 2700 and top ceiling 2400
                    // give lowerZ 2400 and upperZ 5100.
                    double lowerZ = _baseCeilingHeight + startZ, upperZ = TotalRise + _topCeilingHeight + startZ;
                    // vertPoly runs bottom, top, top, bottom across the two crossings.
                    PointD p = intersections[0].AddZ(lowerZ); vertPoly.P0 = p;
                    p = intersections[0].AddZ(upperZ); vertPoly.P1 = p;
                    p = intersections[1].AddZ(upperZ); vertPoly.P2 = p;
                    p = intersections[1].AddZ(lowerZ); vertPoly.P3 = p;
                    stepPoly.Set(stairPolys[0]);
                    p = new PointD(0.0, 0.0, upperZ);
                    stepPoly.Translate(p);
                    ceilingPoly.Set(clip[0]);
                    p = new PointD(0.0, 0.0, lowerZ);
                    ceilingPoly.Translate(p);
                    // Every output polygon is made counter-clockwise in XY.
                    if (ceilingPoly.IsCWXY())
                        ceilingPoly.Reverse();
                    if (vertPoly.IsCWXY())
                        vertPoly.Reverse();
                    if (stepPoly.IsCWXY())
                        stepPoly.Reverse();
                }
                else
                {
                    // With no crossing, both ceiling and step become the flat outline at floor
                    // elevation plus TopCeilingHeight, and vertPoly is left as it was passed in.
                    poly.SetZs(GetLevel().FloorElev + TopCeilingHeight);
                    ceilingPoly.Set(poly);
                    stepPoly.Set(poly);
                }
            }
        }
    }
}
