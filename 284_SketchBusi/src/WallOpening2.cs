namespace Sketch.Busi
{
    using System;
    using System.Collections.Generic;
    using Sketch.CoreEnumerations;
    using Sketch.Data.Res;
    using Sketch.Interface;
    using Sketch.Interface.Extras;
    using Sketch.Sys;

    /// <summary>
    /// Represents a doorway or window in a wall.
    /// </summary>
    public partial class WallOpening : Dimensioned, IHasPolygon, ICanMarkReplace, IDumpableObject
    {
        #region Methods

        /// <summary>
        /// Returns the opening end point on the surface of the wall.
        /// </summary>
        /// <param name="pWall">The parent wall.</param>
        /// <param name="surface">The wall surface (0 or 1)</param>
        /// <param name="end">The end (0 or 1).</param>
        /// <returns></returns>
        public PointD GetSurfaceEndPoint(Dimensioned pWall, int surface, int end)
        {
            int otherEnd = end.Other();

            PointD pt;

            // Do we use the wall surface or the opening center line?
            // If attached at ends, then we are following the wall shape
            // exactly.
            if (this.IsEndAttachedToVertex(pWall, end) == true) 
            {
                if (HelperIsArcedWall(pWall) == true)
                {
                    // A reversed opening runs opposite to the wall, so its end index is swapped
                    // before the wall's end geometry is looked up.
                    pt = HelperGetArcSurfacePt(pWall, surface, this.IsReversedOnWall() ? otherEnd : end);
                }
                else
                {
                    pt = HelperGetSurfacePt(pWall, surface, this.IsReversedOnWall() ? otherEnd : end);
                }

                // Use the base line z.
                pt = pt.SetZ(HelperGetBaseLineEndPoint(pWall, this.IsReversedOnWall() ? otherEnd : end).Z);

                // Add on the height of the wall.
                if (pWall.IsA(TypeID.WallBase) == true)
                {
                    var wallBase = (WallBase) pWall;
                    var delta = double.MinValue;

                    // Roof walls use only room side 0, while other walls check both sides. The
                    // highest floor level offset of any attached room is used. If no room is
                    // attached, no offset is added.
                    for (int roomSide = pWall.IsA(TypeID.RoofWall) ? 1 : 2, i = 0; i < roomSide; i++)
                    {
                        var room = wallBase.GetRoom(i);

                        if (room != null)
                        {
                            var offset = room.FloorLevelOffset;
                            if (offset > delta)
                            {
                                delta = offset;
                            }
                        }
                    }

                    pt = pt.AddZ(_baseHeight + (delta == double.MinValue ? 0 : delta));
                }
                else if (pWall.IsA(TypeID.ExteriorSurface) == true)
                {
                    pt = pt.SetZ(_baseElevationInSU);
                }
            }
            else
            {
                // Otherwise we're sliding along the wall.
                pt = this.GetBaseLineEndPoint(end);
                // In elevation the base line point is in elevation space; the inverse transform
                // brings it back to plan space before it is snapped to the arc or shifted.
                if (HelperViewedInElevation(pWall) == true)
                {
                    Transform t = new Transform();
                    Transform it = new Transform();
                    HelperGetElevationTransforms(pWall, t, it, surface);
                    pt = it.Matrix.Transform(pt);
                }

                if (HelperIsArcedWall(pWall) == true)
                {
                    HelperGetArcInfo(pWall, surface).SnapPoint(pt, out pt);
                }
                else if (pWall.IsA(TypeID.WallBase) == true)
                {
                    // Using Base line. Need to move from CL to inside or outside.
                    PointD shiftVec = this.GetSurfaceOffsetVectorXY(pWall, surface);
                    pt = pt + shiftVec;
                }
            }

            return pt;
        }

        /// <summary>
        /// Sets the width of the door opening.
        /// </summary>
        /// <param name="w"></param>
        public void SetWidth(double w)
        {
            var pWall = this.GetOwner();

            if (pWall != null && HelperViewedInElevation(pWall) == false)
            {
                PointD e0 = this.GetBaseLineEndPoint(0);
                PointD e1 = this.GetBaseLineEndPoint(1);

                PointD oldMid;
                PointD newMid;
                PointD newEnd0;
                PointD newEnd1;

                PointD tmp;

                double t0;
                double t1;

                if (HelperIsArcedWall(pWall) == true)
                {
                    Arc a = HelperGetArcInfo(pWall);
                    Arc aTmp = a.GetArcSplitOnPoints(e0, e1);
                    oldMid = aTmp.GetCenterPointOnArc();
                    newEnd0 = a.GetPointOnArc(oldMid, -w * 0.5);
                    newEnd1 = a.GetPointOnArc(oldMid, w * 0.5);
                    t0 = a.T(newEnd0);
                    t1 = a.T(newEnd1);
                    // If widening around the old midpoint would run past the arc start, the
                    // opening is anchored at the old midpoint and extends forward by the full
                    // width. A run past the end is handled the same way, extending backward.
                    if (t0 < 0)
                    {
                        t0 = a.T(oldMid);
                        t1 = a.T(a.GetPointOnArc(oldMid, w));
                    }
                    if (t1 > 1)
                    {
                        t1 = a.T(oldMid);
                        t0 = a.T(a.GetPointOnArc(oldMid, -w));
                    }
                }
                else
                {
                    oldMid = PointD.GetMidPoint(e0, e1);

                    PointD normal = HelperGetVector(pWall);
                    PointD vec = this.GetVector();
                    // The wall direction is flipped to match the opening's own direction. Without
                    // this, the new end 0 and end 1 could be swapped relative to the existing
                    // ends.
                    if (normal.DotProduct(vec) < 0)
                    {
                        normal = -normal;
                    }

                    normal *= w / 2;
                    newEnd0 = oldMid - normal;
                    newEnd1 = oldMid + normal;

                    PointD ep0 = HelperGetBaseLineEndPoint(pWall, 0);
                    PointD ep1 = HelperGetBaseLineEndPoint(pWall, 1);

                    var ls = new LineSeg(ep0, ep1);
                    t0 = ls.SnapT(newEnd0);
                    t1 = ls.SnapT(newEnd1);

                    // If either new end falls off the wall, both are shifted by the distance
                    // between the old and new end 0, toward the inside of the wall. This keeps the
                    // full width where possible instead of clipping one side.
                    if (t0 < 0 || t0 > 1 || t1 < 0 || t1 > 1)        // If off the end of the wall...
                    {
                        double d = newEnd0.Distance2D(e0);
                        normal = normal.ScaledVector(d);

                        if (t1 < 0 || t1 > 1)
                        {
                            normal = -normal;
                        }

                        t0 = ls.SnapT(newEnd0 + normal);
                        t1 = ls.SnapT(newEnd1 + normal);
                    }
                }

                // MoveEndPoint expects end 0 to lie at the lower wall parameter, so the parameters
                // are ordered first. Only the X of tmp is used; it is just a holder for the swap.
                if (t0 > t1)
                {
                    tmp = new PointD(t0, 0, 0);
                    t0 = t1;
                    t1 = tmp.X;
                }

                this.MoveEndPoint(0, t0, true, false, true);
                this.MoveEndPoint(1, t1, true, false, true);
            }
            else
            {
                // In elevation, or with no owner, the width is set directly on the center quad in
                // X around the midpoint of its bottom edge. Y and Z are kept as they are.
                PointD pt0 = _centerPoly.P0;
                PointD pt1 = _centerPoly.P1;
                PointD pt2 = _centerPoly.P2;
                PointD pt3 = _centerPoly.P3;

                PointD pic = PointD.GetMidPoint(pt0, pt1);
                double diff = w / 2;
                pt0 = new PointD(pic.X - diff, pt0.Y, pt0.Z);
                pt1 = new PointD(pic.X + diff, pt1.Y, pt1.Z);
                pt2 = new PointD(pic.X + diff, pt2.Y, pt2.Z);
                pt3 = new PointD(pic.X - diff, pt3.Y, pt3.Z);
                _centerPoly.SetAsQuad(pt0, pt1, pt2, pt3);
            }
        }

        /// <summary>
        /// Sets the opening height.  This only works when the height is set to variable.
        /// </summary>
        public void UpdateHeight()
        {
            if (this.GoesToTopOfWall == true)
            {
                var owner = this.GetOwner();

                if (owner != null && owner.IsA(TypeID.ExteriorSurface) == true)
                {
                    // Find the highest wall.
                    double h = _baseElevationInSU;
                    Dimensioneds list = this.GetAllOverlapingWalls();
                    for (int i = 0; i < list.Count; ++i)
                    {
                        Dimensioned d = list[i];
                        if (d.IsA(TypeID.WallBase) == true)
                        {
                            var wall = d as WallBase;
                            if (wall != null)
                            {
                                double elevInSU;
                                double level = this.GetHigherSurfaceHeight(wall, out elevInSU);
                                // The opening height becomes the highest top surface among
                                // overlapping walls, measured from the opening's base elevation.
                                // It is left unchanged when no wall rises above that base.
                                if (level + elevInSU > h)
                                {
                                    h = level + elevInSU;
                                }
                            }
                        }
                    }

                    if (SktMathExt.EQ(h, _baseElevationInSU) == false)
                    {
                        SetHeight(h - _baseElevationInSU);
                    }
                }
                else
                {
                    double elevInSU;
                    SetHeight(this.GetHigherSurfaceHeight(owner, out elevInSU) - _baseHeight);
                }
            }
        }

        /// <summary>
        /// Sets the Z height.
        /// </summary>
        /// <param name="h"></param>
        public void SetHeight(double h)
        {
            var pWall = this.GetOwner();

            PointD pt0 = PointD.Origin;
            PointD pt1 = PointD.Origin;
            PointD pt2 = PointD.Origin;

            // Fewer than four points leaves the three working points at the origin, so the top
            // edge is rebuilt from a zero base.
            if (_centerPoly.Count >= 4)
            {
                pt0 = _centerPoly.P0;
                pt1 = _centerPoly.P2;
                pt2 = _centerPoly.P3;
            }

            // In elevation, height runs along Y; in plan, it runs along Z. Only the top two
            // corners (P2, P3) are moved.
            if (pWall != null && HelperViewedInElevation(pWall) == true)
            {
                pt1 = new PointD(pt1.X,      pt0.Y + h, pt1.Z);
                pt2 = new PointD(pt2.X,      pt0.Y + h, pt2.Z);
            }
            else
            {
                pt1 = new PointD(pt1.X,      pt1.Y,     pt0.Z + h);
                pt2 = new PointD(pt2.X,      pt2.Y,     pt0.Z + h);
            }

            _centerPoly.P2 = pt1;
            _centerPoly.P3 = pt2;
        }

        /// <summary>
        /// Sets the base height, as the callers (opening defaults, placing, the floor-plan import)
        /// name it. With validate the BaseHeight property keeps the base within the owner (and
        /// stores it through this method without validate); without it the value is stored as given.
        /// </summary>
        public void SetBaseHeight(double baseHeight, bool validate)
        {
            if (validate)
                BaseHeight = baseHeight;
            else
                _baseHeight = baseHeight;
        }

        /// <summary>
        /// Sets the SIDE_A height.
        /// </summary>
        /// <param name="sideA">The height.</param>
        public void SetSide_A_Height(double sideA)
        {
            _sideAHeight = sideA;
        }

        /// <summary>
        /// Sets the SIDE_B height.
        /// </summary>
        /// <param name="sideB">The height.</param>
        public void SetSide_B_Height(double sideB)
        {
            _sideBHeight = sideB;
        }

        public double GetAppliedHeight(Dimensioned pWall, int surface)
        {
            Polygons polys = GetSurfacePolys(pWall, surface);
            // No surface polygons means an applied height of 0. Otherwise the height is the
            // bounding-box extent along Z in plan or along Y in elevation.
            if (polys.Count == 0)
            {
                return 0;
            }

            BoundingCube bc = new BoundingCube(polys);

            if (HelperViewedInElevation(pWall) == false)
            {
                return bc.DeltaZ;
            }
            return bc.DeltaY;
        }

        /// <summary>
        /// Returns the unit direction along the center line.
        /// </summary>
        /// <returns></returns>
        public PointD GetVector()
        {
            return _centerPoly.GetSideVectorXY(0);
        }

        /// <summary>
        /// Gets the direction pointing from inside wall to outside wall.
        /// </summary>
        /// <returns></returns>
        public PointD GetNormal()
        {
            return this.GetNormal(false);
        }

        /// <summary>
        /// Returns the normal.
        /// </summary>
        /// <param name="neg">false means outside is dir. true for opp.</param>
        /// <returns></returns>
        public PointD GetNormal(bool neg)
        {
            PointD pt = GetVector();
            // Rotating the center-line direction by -90° gives the outward normal. +90° gives the
            // inward one when neg is true.
            pt = pt.RotateXY(neg ? Angle.Turn.Deg90_0 : Angle.Turn.Neg90_0);
            return pt;
        }

        /// <summary>
        /// Gets the surface width of the wall opening.
        /// </summary>
        /// <param name="pWall"></param>
        /// <param name="surface"></param>
        /// <returns></returns>
        public double GetSurfaceWidth(Dimensioned pWall, int surface)
        {
            PointD pt0 = this.GetSurfaceEndPoint(pWall, surface, 0);
            PointD pt1 = this.GetSurfaceEndPoint(pWall, surface, 1);

            return pt0.Distance(pt1);
        }

        /// <summary>Gets the surface height of the wall opening.</summary>
        /// <param name="pWall">The wall that owns this opening</param>
        /// <param name="surface"></param>
        /// <returns></returns>
        public double GetSurfaceHeight(Dimensioned pWall, int surface)
        {
            if (this.GoesToTopOfWall == true)
            {
                // Openings that run to the top of the wall measure from their base height up to
                // the wall surface height, not from the center quad.
                return HelperGetSurfaceHeight(pWall, surface) - _baseHeight;
            }

            PointD pt3 = _centerPoly.P0;
            PointD pt2 = _centerPoly.P3;

            // The height is the Z difference between bottom-left (P0) and top-left (P3) of the
            // center quad.
            return pt2.Z - pt3.Z;
        }

        /// <summary>
        /// Returns a line that spans the surface.
        /// </summary>
        /// <param name="pWall">The owning wall.</param>
        /// <param name="side">The surface on the wall.</param>
        /// <returns></returns>
        public LineSeg GetSurfaceLine(Dimensioned pWall, int side)
        {
            PointD pt1 = this.GetSurfaceEndPoint(pWall, side, 0);
            PointD pt2 = this.GetSurfaceEndPoint(pWall, side, 1);

            return new LineSeg(pt1, pt2);
        }

        /// <summary>
        /// Returns a polygon in the same space as the wall surface.
        /// </summary>
        /// <param name="pWall">The owning wall.</param>
        /// <param name="surface">The wall surface, 0 or 1 (inside or outside)</param>
        /// <returns></returns>
        public Polygon GetSurfacePoly(WallBase pWall, int surface)
        {
            // Checking if shape-need-cut, if it is 0 then it is a simple rectangle
            if (_shape != WOPShapeID.SKT_WSH_RECT && this.OpeningPos == WOPPosID.WOP_POS_STANDARD)
            {
                if (_openingType == WOPTypeID.SKT_WOP_DOOR
                    || (_openingType == WOPTypeID.SKT_WOP_WINDOW
                    && _windowInfo.type == WindowStyleID.SKT_WT_FIXED))
                {
                    PointD shiftVec = this.GetSurfaceOffsetVectorXY(pWall, surface);
                    Polygon tempPoly = this.GetShapePoly();
                    tempPoly.Translate(shiftVec);
                    return tempPoly;
                }
            }

            PointD pt0 = this.GetSurfaceEndPoint(pWall, surface, 0);
            PointD pt1 = this.GetSurfaceEndPoint(pWall, surface, 1);

            double windowHeight = (this.GoesToTopOfWall == false) ? this.Height
                                  : HelperViewedInElevation(pWall) ? this.GetLowerSurfaceMaxHeight(pWall)
                                  : this.GetLowerSurfaceMaxHeight(pWall, true);

            Transform t = new Transform();
            Transform it = new Transform();
            HelperGetElevationTransforms(pWall, t, it, surface);

            Polygon op = new Polygon();

            // A staircase wall with a positioned opening follows the stair profile. The line is
            // put in plan space and at the stair start Z first, because
            // GetSurfacePolyUsingStaircase works from there.
            if (pWall.IsA(TypeID.StaircaseWall) && this.OpeningPos != WOPPosID.WOP_POS_STANDARD)
            {
                LineSeg ls = new LineSeg(pt0, pt1);
                if (HelperViewedInElevation(pWall))
                {
                    ls = ls.Transform(it);
                }

                PointD startPtStair = HelperGetBaseLineEndPoint(pWall, 0);
                ls = ls.SetZs(startPtStair.Z);
                op = this.GetSurfacePolyUsingStaircase(pWall, ls);
            }
            else
            {
                op.AddPoint(pt0);
                op.AddPoint(pt1);
                pt0 = pt0.AddZ(windowHeight);
                pt1 = pt1.AddZ(windowHeight);
                op.AddPoint(pt1);
                op.AddPoint(pt0);
            }

            bool isExteriorWall = pWall.IsA(TypeID.Wall) || pWall.IsA(TypeID.RoofWall);
            Polygon thisWall = isExteriorWall ? HelperGetSurfacePoly(pWall, surface) : new Polygon();

            op.Transform(t);
            // The winding is taken after the transform to elevation space, since
            // ResetOrientationAndShiftPoly uses it in that space.
            bool ccw = op.IsCCWXY();

            thisWall.Transform(t);

            // On exterior walls an opening that TestInsideOrOutside accepts against the wall
            // surface is returned as is, still in elevation space. The inverse transform is not
            // applied.
            if (isExteriorWall && TestInsideOrOutside(op, thisWall))
            {
                return op;
            }

            ResetOrientationAndShiftPoly(op, ccw);

            // A positioned opening viewed in elevation stays in elevation space; all other cases
            // go back to plan space.
            if (this.OpeningPos == WOPPosID.WOP_POS_STANDARD || HelperViewedInElevation(pWall) == false)
            {
                op.Transform(it);
            }
            return op;
        }

        /// <summary>
        /// Returns polygons that span the wall surface.  These polygons
        /// are after they've been transformed to elevation space and after
        /// they've been trimmed.   Only trimmed polygons are returned.
        /// If the wall opening is sloped, then this may contain more than
        /// one polygon.
        /// </summary>
        /// <param name="pWall">The wall the opening is on.</param>
        /// <param name="surface">The wall surface.</param>
        public Polygons GetSurfacePolys(Dimensioned pWall, int surface)
        {
            if (pWall == null)
            {
                return new Polygons();
            }

            Polygon op;

            // We want the surface (and outside/inside know) where the op will
            // be added using the owing structure.
            var owner = this.GetOwner();

            // If either are a wall-base, then they share the same space. The wall opening's
            // owner is always another wall base unless this opening is being drawn.   So,
            // we return the wallBase surface poly (elevation space).
            if (owner == null || owner.IsA(TypeID.WallBase) == true && pWall.IsA(TypeID.WallBase) == true)
            {
                Polygons list = new Polygons();

                var wallBase = (WallBase) pWall;
                Polygon tempPoly = this.GetSurfacePoly(wallBase, surface);
                if (tempPoly != null)
                {
                    list.Add(tempPoly);
                }

                return list;
            }

            op = this.GetShapePoly();

            if (op == null)
            {
                return new Polygons();
            }

            Polygon theWall;

            if (pWall.IsA(TypeID.RoofWall) == true)
            {
                var rw = (RoofWall) pWall;
                Polygons rwps = rw.GetPolys();
                // A roof wall with several pieces is merged first so the opening is clipped
                // against one outline. Only the first polygon is used.
                if (rwps.Count > 1)
                {
                    rw.CombineWallPolys();
                    rwps = rw.GetPolys();
                }
                theWall = rwps.Count > 0 ? new Polygon(rwps[0]) : new Polygon();
            }
            else if (pWall.IsA(TypeID.ExteriorSurface) == true)
            {
                var es = (ExteriorSurface) pWall;
                theWall = es.GetMergedPolyCopy(); 
            }
            else
            {
                theWall = HelperGetSurfacePoly(pWall, surface);
            }

            // This puts the opening polygon in the wall surface space of pWall, whether
            // pWall is THIS, or an overlapping wall.
            PointD shift = this.GetSurfaceOffsetVectorXY(pWall, surface);
            op.Translate(shift);

            Transform t = new Transform();
            Transform it = new Transform();
            HelperGetElevationTransforms(pWall, t, it, surface);

            // Transform to the model's elevation plane.
            bool isInElevation = HelperViewedInElevation(pWall);

            if (isInElevation == false)
            {
                theWall.Transform(t);
            }

            // The opening is moved to elevation space only when its own owner is not shown in
            // elevation. pWall can differ from the owner, so the two tests are separate.
            if (!HelperViewedInElevation(this.GetOwner()))
            {
                op.Transform(t);
            }

            BoundingCube bc1 = theWall.GetBoundingCube();
            BoundingCube bc2 = op.GetBoundingCube();
            // The quick bounding-box test, with a 0.001 tolerance, skips the polygon intersection
            // when the opening cannot touch this wall.
            if (bc1.OverlapsXY(ref bc2, 0.001, true) == false)
            {
                return new Polygons();
            }

            Polygons polys = PolygonsEpsilon.IntersectAllPolysXY(theWall, op, 0.0);

            for (int i = 0; i < polys.Count; i++)
            {
                Polygon pPoly = polys[i];
                var isCCW = pPoly.IsCCWXY();
                ResetOrientationAndShiftPoly(pPoly, isCCW);     // S_A and S_B work

                if (!isInElevation)
                {
                    pPoly.Transform(it);
                }
            }

            return polys;
        }

        /// <summary>
        /// Returns a polygon in 2-space that fits the orientation of the opening.
        /// </summary>
        /// <param name="pWall">The wall the opening is on.</param>
        public Polygon GetSurfacePoly2(Dimensioned pWall)
        {
            return this.GetSurfacePoly2(pWall, false);
        }

        /// <summary>
        /// Returns a polygon in 2-space that fits the orientation of the opening.
        /// This is used to check for overlap of parallel walls.
        /// </summary>
        /// <param name="pWall"></param>
        /// <param name="bAdjustForBaseline"></param>
        /// <returns></returns>
        public Polygon GetSurfacePoly2(Dimensioned pWall, bool bAdjustForBaseline)
        {
            Polygon wall;

            int surface = HelperViewedSurface(pWall);

            PointD p0 = _centerPoly.P0;
            PointD p1 = _centerPoly.P1;
            double windowHeight = this.GetLowerSurfaceMaxHeight(pWall);

            Polygon ls = new Polygon();
            ls.AddPoint(p0);
            ls.AddPoint(p1);
            p0 = new PointD(p0.X, p0.Y + windowHeight, p0.Z);
            p1 = new PointD(p1.X, p1.Y + windowHeight, p1.Z);
            ls.AddPoint(p1);
            ls.AddPoint(p0);

            if (pWall.IsA(TypeID.ExteriorSurface) == true)
            {
                var es = (ExteriorSurface) pWall;
                wall = es.GetSurfacePolyCopy();
            }
            else if (pWall.IsA(TypeID.WallBase) == true)
            {
                var wallBase = (WallBase) pWall;
                if (bAdjustForBaseline == true)
                {
                    int tmp;
                    // When adjusting for the baseline on an exterior wall whose exterior side is
                    // the viewed surface, the opposite surface is used for the wall outline.
                    if (wallBase.IsExterior(out tmp) == true && tmp == surface)
                    {
                        wall = wallBase.GetSurfacePoly(surface.Other());
                    }
                    else
                    {
                        wall = wallBase.GetSurfacePoly(surface);
                    }
                }
                else
                {
                    wall = wallBase.GetSurfacePoly(surface);
                }
            }
            else
            {
                wall = new Polygon();
            }

            Transform t = new Transform();
            HelperGetElevationTransforms(pWall, t, null, surface);

            wall.Transform(t);

            bool lsccw = ls.IsCCWXY();
            if (TestInsideOrOutside(ls, wall))
            {
                return ls;
            }
            ResetOrientationAndShiftPoly(ls, lsccw);
            return ls;
        }

        /// <summary>
        /// Determines if shape-supported on arc-ed wall.
        /// </summary>
        /// <param name="shape">The shape.</param>
        /// <returns></returns>
        public static bool IsShapeSupportedInArcedWall(WOPShapeID shape)
        {
            // These shapes are not built on arced walls. UpdateToShapeSupportedInArcedWall resets
            // them to a plain rectangle and returns true when it does.
            if (shape == WOPShapeID.SKT_WSH_ROUND ||
                shape == WOPShapeID.SKT_WSH_OCTAGON ||
                shape == WOPShapeID.SKT_WSH_TRIANGLE ||
                shape == WOPShapeID.SKT_WSH_TRAPEZOID)
            {
                return false;
            }

            return true;
        }

        public bool UpdateToShapeSupportedInArcedWall()
        {
            if (IsShapeSupportedInArcedWall(this.Shape) == false)
            {
                this.Shape = WOPShapeID.SKT_WSH_RECT;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the length of the header.
        /// </summary>
        /// <returns></returns>
        public double GetHeaderLength()
        {
            switch (_shape)
            {
                case WOPShapeID.SKT_WSH_RECT:
                    return LinearUnits(this.Width, this.GetIsMetric(), string.Empty);

                case WOPShapeID.SKT_WSH_OCTAGON:
                    Polygon p1 = this.GetShapePoly();
                    BoundingCube bbox = p1.GetBoundingCube();
                    LineSeg c = null;
                    for (int j = 0; j < p1.Count; j++)
                    {
                        LineSeg tmp = p1.GetSide(j);
                        // The header is the first horizontal side at the top Z of the outline's
                        // bounding box. If no side matches, c stays null.
                        if (SktMathExt.EQ(tmp.P0.Z, tmp.P1.Z) && SktMathExt.EQ(tmp.P0.Z, bbox.TopLeftXY.Z))
                        {
                            c = tmp;
                            break;
                        }
                    }

                    return LinearUnits(c.GetLengthXY(), this.GetIsMetric(), string.Empty);
            }

            return 0;
        }

        /// <summary>
        /// Gets the length of the footer.
        /// </summary>
        /// <returns></returns>
        public double GetFooterLength()
        {
            switch (_shape)
            {
                case WOPShapeID.SKT_WSH_RECT:
                    return LinearUnits(this.Width, this.GetIsMetric(), string.Empty);

                case WOPShapeID.SKT_WSH_OCTAGON:
                    Polygon p1 = this.GetShapePoly();
                    BoundingCube bbox = p1.GetBoundingCube();
                    for (int j = 0; j < p1.Count; j++)
                    {
                        LineSeg tmp = p1.GetSide(j);
                        if (SktMathExt.EQ(tmp.P0.Z, tmp.P1.Z) && SktMathExt.EQ(tmp.P0.Z, bbox.BottomLeftXY.Z))
                        {
                            return LinearUnits(tmp.GetLengthXY(), this.GetIsMetric(), string.Empty);
                        }
                    }
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Gets the length of the legs (height).
        /// </summary>
        /// <returns></returns>
        public double GetLegsLength()
        {
            switch (_shape)
            {
                case WOPShapeID.SKT_WSH_RECT:
                    // A plain rectangle has two legs, each the full opening height.
                    return LinearUnits(2 * this.Height, this.GetIsMetric(), string.Empty);

                case WOPShapeID.SKT_WSH_OCTAGON:
                    Polygon p1 = this.GetShapePoly();
                    p1.GetBoundingCube();
                    double totalLength = 0;
                    var axis = new PointD(0, 0, 1);
                    for (int j = 0; j < p1.Count; j++)
                    {
                        LineSeg tmp = p1.GetSide(j);
                        // Legs are sides running straight up or down along Z. All of them are
                        // summed, so an octagon's two vertical sides both count.
                        PointD vec = tmp.GetVector().Normalize();
                        if (vec.IsEqualOrOpposite(axis))
                        {
                            totalLength += tmp.GetLength();
                        }
                    }
                    return LinearUnits(totalLength, this.GetIsMetric(), string.Empty);
            }

            return 0;
        }

        public Polygon GetShapePoly()
        {
            return GetShapePoly(_centerPoly);
        }

        /// <summary>
        /// Returns the polygon representing the opening shape. Because these
        /// are transformed at a later time this will return the polygons
        /// that are correctly shaped to fit within the wall or a temp poly
        /// to measure the window if the item is being added to the project.
        /// </summary>
        /// <param name="startingPoly">Starting poly.</param>
        /// <returns></returns>
        public Polygon GetShapePoly(Polygon startingPoly)
        {
            Polygon poly;
            if ((_openingType == WOPTypeID.SKT_WOP_DOOR) ||
                (_openingType == WOPTypeID.SKT_WOP_WINDOW &&
                 _windowInfo.type == WindowStyleID.SKT_WT_FIXED))
            {
                bool reverse = false;

                switch (_shape)
                {
                    case WOPShapeID.SKT_WSH_RECT:
                        poly = new Polygon(startingPoly);
                        break;
                    case WOPShapeID.SKT_WSH_ROUND:
                    case WOPShapeID.SKT_WSH_ROUND_ARCH:
                    case WOPShapeID.WOP_SHAPE_GOTHIC:
                        poly = GetRoundShape(startingPoly);
                        reverse = true;
                        break;
                    case WOPShapeID.SKT_WSH_OCTAGON:
                        poly = GetOctagonShape(startingPoly);
                        reverse = true;
                        break;
                    case WOPShapeID.SKT_WSH_TRAPEZOID:
                        poly = GetTrapezoidShape(startingPoly);
                        break;
                    case WOPShapeID.SKT_WSH_TRIANGLE:
                        poly = GetTriangleShape(startingPoly);
                        break;
                    case WOPShapeID.SKT_WSH_CUSTOM:
                        poly = GetCustomPoly(startingPoly);
                        break;
                    default:
                        poly = new Polygon(startingPoly);
                        break;
                }

                // Round and octagon outlines are reversed so their winding matches the other
                // shapes. The argument 1 is passed to Reverse as given.
                if (reverse == true)
                {
                    poly = poly.Reverse(1);
                }
            }
            else
            {
                poly = new Polygon(startingPoly);
            }
            return poly;
        }

        /// <summary>
        /// Returns the polygon(s) representing the opening shapes. Because these
        /// are transformed at a later time this will return the polygons
        /// that are correctly shaped to fit within the wall or a temp poly
        /// to measure the window if the item is being added to the project.
        /// This variant is used for arcs to make the opening surface.
        /// </summary>
        /// <param name="polys">Polygon.</param>
        /// <param name="side">The side of an arced wall.</param>
        public void GetShapePolys(Polygons polys, int side)
        {
            var pWall = this.GetOwner();

            if (pWall != null && pWall.IsA(TypeID.WallBase) && HelperIsArcedWall(pWall))
            {
                var wallBase = (WallBase) pWall;
                LineSeg cl = this.GetCenterLine();

                PointD ptA = cl.P0;
                PointD ptB = cl.P1;

                Arc baseArc = HelperGetArcInfo(pWall);
                Arc newArc = HelperGetArcInfo(pWall, side);

                Arc arcTmp = baseArc.GetArcSplitOnPoints(ptA, ptB);
                // The opening's arc is moved by half the wall thickness toward the requested side.
                // A smaller side radius means the inner face, so the radius is reduced; otherwise
                // it is increased.
                Arc shiftedArc = newArc.Radius < baseArc.Radius
                                 ? arcTmp.GetArcWithDiffRadius(arcTmp.Radius - wallBase.Thickness * 0.5)
                                 : arcTmp.GetArcWithDiffRadius(arcTmp.Radius + wallBase.Thickness * 0.5);

                LineSeg li = this.GetSurfaceLine(pWall, side);
                GeomD pgon = HelperGetArcedSurfacePoints(pWall, side);

                if (pgon == null)
                {
                    return;
                }

                PointD pic1;
                PointD pic2;
                pgon = GetArcedOpeningSurfacePoints(li, pgon, pgon.Count, shiftedArc, out pic1, out pic2);

                var outPgon = new GeomD();
                double arcLength = shiftedArc.Length;

                // Positioned openings are built by GetSpecialShapePolys from the surface points,
                // so no strips are produced here.
                if (this.OpeningPos != WOPPosID.WOP_POS_STANDARD)
                {
                    var polyss = new Polygons();
                    GetSpecialShapePolys(polyss, pgon);
                    polys.AddRange(polyss);
                    return;
                }

                if (pgon.Count == 0)
                {
                    return;
                }

                outPgon.Set(pgon);

                double lowZ = this.GetLowestZ();
                double highZ = lowZ +  this.Height;
                pgon.SetZs(lowZ);
                outPgon.SetZs(highZ);

                if (_shape == WOPShapeID.SKT_WSH_ROUND_ARCH
                    || _shape == WOPShapeID.WOP_SHAPE_GOTHIC)
                {
                    // The header is drawn as a circle of this radius. Its center lies one radius
                    // below the top of the opening and halfway along the arc length, measured in
                    // unrolled (X, Z) space.
                    double headerCenterZ = this.GetArcRadius(arcLength);

                    var headerCenter = new PointD(ptA.X + 0.5 * arcLength, 0, lowZ + this.Height - headerCenterZ);
                    var ptGroup = new GeomD();
                    var zero = new PointD(ptA.X, 0, 0);
                    var lenWidth = new PointD(ptA.X + arcLength, 0, 0);
                    // Evenly spaced sample X positions along the unrolled arc length, one for each
                    // point in pgon. The first and last are set exactly to 0 and arcLength so
                    // rounding cannot move the ends.
                    PointD step = PointD.ScaledVector(zero, lenWidth, arcLength / (pgon.Count - 1));
                    PointD newPoint = zero;
                    ptGroup.AddPoint(zero);
                    for (int i = 0; i < pgon.Count - 2; i++)
                    {
                        newPoint += step;
                        ptGroup.AddPoint(newPoint);
                    }

                    ptGroup.AddPoint(lenWidth);

                    for (int i = 0; i < ptGroup.Count; i++)
                    {
                        newPoint = ptGroup[i];
                        double d = newPoint.Distance2D(headerCenter);

                        double z = 0;
                        // The EQ test stops the square root when a sample lies on the circle rim,
                        // leaving z at 0. A sample farther out than the radius would give NaN.
                        if (!SktMathExt.EQ(headerCenterZ, d))
                        {
                            z = Math.Sqrt(headerCenterZ * headerCenterZ - d * d);
                        }

                        PointD pt = outPgon.GetPoint(i);
                        pt = pt.SetZ(headerCenter.Z + z);
                        outPgon.SetPoint(i, pt);
                    }
                }

                // Each pair of neighbouring samples becomes one quad strip from the bottom arc
                // (pgon) to the top arc (outPgon). Zero-length sides are skipped so no degenerate
                // quads are made.
                for (int i = 0; i < pgon.Count - 1; i++)
                {
                    PointD op1, op2;
                    pgon.GetSide(i, out op1, out op2);
                    PointD ip1, ip2;
                    outPgon.GetSide(i, out ip1, out ip2);
                    if (op1 != op2)
                    {
                        // Openings that run to the top of the wall snap their top edge to the
                        // ceiling, so it follows the wall height rather than lowZ + Height.
                        if (this.GoesToTopOfWall)
                        {
                            HelperSnapZtoCeiling(pWall, ref ip2, -1);
                            HelperSnapZtoCeiling(pWall, ref ip1, -1);
                        }
                        var p = new Polygon(op1, op2, ip2, ip1);
                        polys.Add(p);
                    }
                }
            }
            else
            {
                Polygon poly = this.GetShapePoly();
                polys.Add(poly);
            }
        }

        /// <summary>
        /// Returns a surface on the arced wall that represents the opening.
        /// </summary>
        /// <param name="openingSurfaceLine">Opening surface line.</param>
        /// <param name="surfaceLinePoints">Surface line points of the arced wall.</param>
        /// <param name="divs">The number of divisions along the outer arc.</param>
        /// <param name="wallArc">Wall arc.</param>
        /// <param name="endPt0">EndPt0.</param>
        /// <param name="endPt1">EndPt1.</param>
        /// <returns></returns>
        private static GeomD GetArcedOpeningSurfacePoints(LineSeg openingSurfaceLine, GeomD surfaceLinePoints, int divs, Arc wallArc, out PointD endPt0, out PointD endPt1)
        {
            if (surfaceLinePoints == null)
            {
                endPt0 = endPt1 = PointD.Origin;
                return new GeomD();
            }

            var rv = new GeomD();
            endPt0 = PointD.Origin;
            endPt1 = PointD.Origin;

            int intNum0 = -1;
            int intNum1 = -1;
            for (int i = 0; i < surfaceLinePoints.Count; i++)
            {
                PointD p0, p1;

                surfaceLinePoints.GetSide(i, out p0, out p1);

                var wallLine = new LineSeg(p0, p1);
                PointD hitPt;
                bool isParallel;
                uint status;

                // The tolerance passed here is in the same units as the points. A segment counts
                // as hit when it comes within that distance of the opening surface line, not only
                // on an exact crossing.
                if (wallLine.IntersectsXY(openingSurfaceLine, out status, out isParallel, out hitPt, 63.5) == true)
                {
                    if (intNum0 < 0)
                    {
                        intNum0 = i;
                        // On the last segment the hit point is not used; the segment's start
                        // vertex is taken as the end point instead.
                        if (i < surfaceLinePoints.Count - 1)
                        {
                            endPt0 = hitPt;
                        }
                        else
                        {
                            endPt0 = p0;
                        }
                    }
                    else
                    {
                        intNum1 = i;
                        if (i < surfaceLinePoints.Count - 1)
                        {
                            endPt1 = hitPt;
                        }
                        else
                        {
                            endPt1 = p0;
                        }
                    }
                }
            }

            // Fewer than two surface-segment hits means the opening line does not span the arc;
            // the result is then divs zero points, so callers still get the expected point count
            // but a degenerate outline.
            if (intNum0 < 0 || intNum1 <= 0)
            {
                PointD zeroPt = new PointD(0, 0, 0);
            	
				for (int a = 0; a < divs; a++)
				{
					rv.AddPoint(zeroPt);
				}
				
                return rv;
            }

            // The arc distance between the two hits is split into divs equal steps. With divs - 1
            // inner points plus the two ends, the result holds divs + 1 points. For example, an
            // arc length of 120 with divs 4 gives steps of 30 and five points.
            double deltaDist = endPt0.DistanceAlongArc2D(endPt1, wallArc.Center) / divs;
            PointD pic = endPt0;
            rv.AddPoint(endPt0);

            for (int i = 0; i < divs - 1; i++)
            {
                pic = wallArc.GetPointOnArc(pic, deltaDist);
                rv.AddPoint(pic);
            }
            
            rv.AddPoint(endPt1);

            return rv;
        }

        /// <summary>
        /// Returns the arc radius.
        /// </summary>
        /// <param name="arcLength">Arc length.</param>
        public double GetArcRadius(double arcLength)
        {
            double z = this.Height;
            double r = z;
            bool flag;
            if (_shape == WOPShapeID.WOP_SHAPE_GOTHIC)
            {
                // A gothic arch starts from half the span as its radius. If that is already below
                // the opening height it is kept; otherwise the chord-and-rise formula replaces it.
                r = arcLength * 0.5;
                if (r < z)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                    // This is the radius of a circle through both ends of a chord of length
                    // arcLength that rises to height z at its middle: r = (c²/(4z) + z)/2. For
                    // example, c = 40 and z = 10 gives r = (1600/40 + 10)/2 = 25.
                    r = 0.5 * (arcLength * arcLength / (4 * z) + z);
                }
            }
            else
            {
                var mid = new PointD(arcLength * 0.5, 0, 0);
                int a0, a1;
                // CalcArchParams reports through flag whether its own radius is to be kept; when
                // flag is false, the chord-and-rise formula is used instead.
                this.CalcArchParams(out a0, out a1, ref mid, ref r, out flag);
                if (flag == false)
                {
                    r = 0.5 * (arcLength * arcLength / (4 * z) + z);
                }
            }

            return r;
        }

        public string GetDoorTypeUIName(DoorTypeID type)
        {
            switch (type)
            {
                // Unknown door types give an empty string rather than a resource lookup.
                case DoorTypeID.SKT_DT_STANDARD:  return RC.GetStr("STANDARD");
                case DoorTypeID.SKT_DT_BIFOLD:    return RC.GetStr("SKT_DT_BIFOLD");
                case DoorTypeID.SKT_DT_SLIDING:   return RC.GetStr("SKT_DT_SLIDING");
                case DoorTypeID.SKT_DT_DUTCH:     return RC.GetStr("SKT_DT_DUTCH");
                case DoorTypeID.SKT_DT_POCKET:    return RC.GetStr("SKT_DT_POCKET");
                case DoorTypeID.SKT_DT_OVERHEAD:  return RC.GetStr("SKT_DT_OVERHEAD");
                case DoorTypeID.SKT_DT_GATE:      return RC.GetStr("SKT_DT_GATE");
                
                default: return string.Empty;
            }
        }
        #endregion
    }
}
