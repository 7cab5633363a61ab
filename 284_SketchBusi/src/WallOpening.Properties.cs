/*
 * Geometry helpers and property accessors for a wall opening. The helpers measure the vertical
 * extent of the owner's surfaces, size arches, and build staircase-clipped polygons. The accessors
 * clamp or validate incoming values, store them in fields or as bits of the shared _flags word,
 * then mark the owner dirty, raise UpdateFlag bits and clear the render list or force a redraw.
 * Width and Height are not stored: they are read back from the first two sides of _centerPoly. The
 * _flags bits used are 16, 32, 64, 256, 512, 1024, 2048 and 4096. GoesToTopOfWall is the one that
 * writes bits 1024 and 2048, through GetLowerSurfaceMaxHeight.
 */
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Sys.Extras;
using System;
using System.Collections.Generic;
namespace Sketch.Busi
{
    public partial class WallOpening : Dimensioned, IHasPolygon, ICanMarkReplace, IDumpableObject
    {
        /// <summary>
        /// Returns the vertical overlap of the wall's two surfaces: the lower of the two tops minus
        /// the higher of the two bottoms. For example, tops 2400 and 2700 with bottoms 0 and 100
        /// give 2400 - 100 = 2300. Null owners and owners that are neither WallBase nor
        /// ExteriorSurface give 0.
        /// </summary>
        private double GetLowerSurfaceMaxHeight(Dimensioned pWall, bool setFlags) {
            if (pWall == null)
                return 0.0;
            Polygon surfacePoly1;
            if (pWall.IsA(TypeID.WallBase))
                surfacePoly1 = ((WallBase) pWall).GetSurface(0).GetSurfacePolyCopy();
            else if (pWall.IsA(TypeID.ExteriorSurface))
                surfacePoly1 = ((ExteriorSurface) pWall).GetSurfacePolyCopy();
            else
                return 0.0;
            // With setFlags, bits 1024 and 2048 are always cleared first. They are set again only
            // when GoesToTopOfWall is true, so otherwise they stay off.
            if (setFlags) {
                SktMath.ClearFlag(ref this._flags, 1024U);
                SktMath.ClearFlag(ref this._flags, 2048U);
                setFlags = this.GoesToTopOfWall;
            }
            BoundingCube boundingCube1 = surfacePoly1.GetBoundingCube();
            BoundingCube boundingCube2;
            if (pWall.IsA(TypeID.WallBase))
            {
                boundingCube2 = ((WallBase) pWall).GetSurface(1).GetSurfacePolyNoCopy().GetBoundingCube();
            }
            else
            {
                if (!pWall.IsA(TypeID.ExteriorSurface))
                    return 0.0;
                // An exterior surface has a single surface, so it is compared with itself. That
                // always lands in the equal branch, which sets both bits.
                boundingCube2 = boundingCube1;
            }
            double val1;
            // Bit 1024 marks surface 0 as having the lower top and bit 2048 marks surface 1. Both
            // bits are set when the tops are equal within tolerance.
            if (SktMathExt.LT(boundingCube1.Hi.Z, boundingCube2.Hi.Z))
            {
                if (setFlags)
                    SktMath.SetFlag(ref this._flags, 1024U);
                val1 = boundingCube1.Hi.Z;
            }
            else if (SktMathExt.LT(boundingCube2.Hi.Z, boundingCube1.Hi.Z))
            {
                if (setFlags)
                    SktMath.SetFlag(ref this._flags, 2048U);
                val1 = boundingCube2.Hi.Z;
            }
            else
            {
                if (setFlags)
                {
                    SktMath.SetFlag(ref this._flags, 1024U);
                    SktMath.SetFlag(ref this._flags, 2048U);
                }
                val1 = boundingCube2.Hi.Z;
            }
            // This picks the greater of the two bottom elevations, because cube 2's bottom is
            // taken whenever cube 1's is not above it.
            double lowerBottom = !SktMathExt.GT(boundingCube1.Lo.Z, boundingCube2.Lo.Z) ? boundingCube2.Lo.Z : boundingCube1.Lo.Z;
            return val1 - lowerBottom;
        }

        /// <summary>
        /// For a WallBase this returns the higher top minus the higher bottom, and reports that
        /// bottom through fromElevation. Tops 2400/2700 with bottoms 0/100 give 2600 from 100. An
        /// ExteriorSurface gives its own bottom and DeltaZ. Anything else gives 0 from
        /// _baseElevationInSU.
        /// </summary>
        private double GetHigherSurfaceHeight(Dimensioned pWall, out double fromElevation) {
            if (pWall == null) {
                fromElevation = this._baseElevationInSU;
                return 0.0;
            }
            if (pWall.IsA(TypeID.WallBase))
            {
                WallBase wallBase = (WallBase) pWall;
                Polygon surfacePolyNoCopy1 = wallBase.GetSurface(0).GetSurfacePolyNoCopy();
                Polygon surfacePolyNoCopy2 = wallBase.GetSurface(1).GetSurfacePolyNoCopy();
                BoundingCube boundingCube1 = surfacePolyNoCopy1.GetBoundingCube();
                BoundingCube boundingCube2 = surfacePolyNoCopy2.GetBoundingCube();
                double higherTop = Math.Max(boundingCube1.Hi.Z, boundingCube2.Hi.Z);
                fromElevation = Math.Max(boundingCube1.Lo.Z, boundingCube2.Lo.Z);
                return higherTop - fromElevation;
            }
            if (!pWall.IsA(TypeID.ExteriorSurface)) {
                fromElevation = this._baseElevationInSU;
                return 0.0;
            }
            BoundingCube boundingCube = ((ExteriorSurface) pWall).GetSurfacePolyCopy().GetBoundingCube();
            fromElevation = boundingCube.Lo.Z;
            return boundingCube.DeltaZ;
        }

        /// <summary>
        /// On entry wRadius is the horizontal radius vector and hRadius holds the requested arch
        /// height. On return wRadius is rescaled, hRadius is the vertical radius to draw with, and
        /// start/stop are the arc's angle indexes.
        /// </summary>
        private void CalcArchParams(out int start, out int stop, ref PointD wRadius, ref double hRadius, out bool hasSides) {
            double requestedHeight = hRadius;
            if (this._shape == WOPShapeID.SKT_WSH_ROUND_ARCH)
            {
                start = Angle.QuickAngle(0.0);
                stop = Angle.QuickAngle(180.0);
            }
            else
            {
                start = Angle.QuickAngle(55.0);
                stop = Angle.QuickAngle(125.0);
            }
            // Dividing by cos(start) makes the arc pass through the ends of the original vector
            // when it starts at 55 degrees. At 0 degrees cos is 1, so a round arch keeps its
            // radius.
            wRadius = wRadius * (1.0 / Angle.QuickCos(start));
            hRadius = wRadius.Magnitude;
            // Rise of the arc above its start point. For a round arch this is r * (1 - 0) = r. At
            // 55 degrees it is r * (1 - sin 55°), about 0.18r.
            double arcRise = hRadius * (1.0 - Angle.QuickSin(start));
            // A request taller than the natural arc keeps the circular radius and adds straight
            // sides, with stop moved one index further. Otherwise the vertical radius is rescaled
            // so the arc rises exactly the requested height. Example: a round arch with radius 500
            // and request 300 gives hRadius 300 and no sides.
            if (SktMath.DoubleGT(requestedHeight, arcRise))
            {
                hasSides = true;
                ++stop;
            }
            else
            {
                hasSides = false;
                double riseToMatch = requestedHeight;
                hRadius = riseToMatch / (1.0 - Angle.QuickSin(start));
            }
        }

        /// <summary>
        /// Forces the polygon's XY winding to match isCCW, then rotates its start to the vertex
        /// with the lowest Y. Because index2 only ever moves forward from index1, the start chosen
        /// is the first vertex found at that minimum within the comparison tolerance. An empty
        /// polygon shifts to 0.
        /// </summary>
        private static void ResetOrientationAndShiftPoly(Polygon poly, bool isCCW) {
            if (poly.IsCCWXY() != isCCW)
                poly.Reverse();
            int index1 = 0;
            int index2 = 0;
            double val1 = double.MaxValue;
            for (int index3 = 0; index3 < poly.Count; ++index3) {
                PointD point = poly[index3];
                if (SktMathExt.LT(point.Y, val1))
                {
                    index1 = index3;
                    index2 = index3;
                    val1 = point.Y;
                }
                else if (SktMathExt.EQ(point.Y, val1))
                    index2 = index3;
            }
            poly.ShiftStartTo(index2 >= index1 ? index1 : index2);
        }

        /// <summary>
        /// Builds the wall region along seg that the staircase bounds, shaped by OpeningPos. Owners
        /// that are not StaircaseWall, walls with no staircase at index 0 or 1, and an unusable
        /// stair profile all give an empty polygon.
        /// </summary>
        private Polygon GetSurfacePolyUsingStaircase(Dimensioned pWall, LineSeg seg) {
            Polygon polygon = new Polygon();
            StaircaseWall staircaseWall = !pWall.IsA(TypeID.StaircaseWall) ? (StaircaseWall) null : (StaircaseWall) pWall;
            if (staircaseWall == null)
                return polygon;
            PointD p0 = seg.P0;
            PointD p1 = seg.P1;
            PointD point1 = PointD.Origin;
            PointD point2 = PointD.Origin;
            double wallHeight = HelperWallHeight(pWall);
            Staircase staircase = null;
            // Takes the first non-null staircase of the wall's two slots. The loop body is empty
            // on purpose, because the search happens in the condition.
            for (int index = 0; index < 2 && (staircase = staircaseWall.GetStaircase(index, false)) == null; ++index)
            {
            }
            if (staircase != null)
            {
                Polygon stairProfile = staircase.IntersectStairs(seg, staircaseWall.Thickness, false, false, 0.0);
                if (Polygon.NullOrEmpty((GeomD)stairProfile, 2))
                    return new Polygon();
                // The profile must run from p0 to p1 so that the vertices chained on below form a
                // single closed outline.
                if (!stairProfile.P0.IsEqualXY(p0))
                    stairProfile.Reverse();
                // Only FULL and PARTIAL_MISSING_ABOVE_STAIRS set the top points. Other wall types
                // leave point1 and point2 at the origin.
                switch (staircaseWall.WallType)
                {
                    case StaircaseWallType.FULL:
                        point1 = p0.AddZ(wallHeight);
                        point2 = p1.AddZ(wallHeight);
                        break;
                    case StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS:
                        PlaneEq planeEq;
                        // The partial wall's top lies on a plane parallel to the stairs, offset by
                        // PartialMissingWallHeight. When TreadBaseHeight is 0, the first stair's
                        // height is added to that offset.
                        staircase.GetStairPlaneEq(out planeEq, (Polygon) null, new PointD?(new PointD(0.0, 0.0, staircase.TreadBaseHeight == 0.0 ? staircaseWall.PartialMissingWallHeight + staircase.AllStairs[0].Height : staircaseWall.PartialMissingWallHeight)));
                        point1 = p0.ProjectZToPlane(ref planeEq);
                        point2 = p1.ProjectZToPlane(ref planeEq);
                        break;
                }
                switch (this.OpeningPos)
                {
                    // Floor edge p0→p1, then the stair profile walked back from p1 to p0, giving
                    // the region under the stairs.
                    case WOPPosID.WOP_POS_MISSING_ABOVE_STAIR:
                        polygon.AddPoint(p0);
                        polygon.AddPoint(p1);
                        stairProfile.Reverse();
                        polygon.AddPoints((GeomD) stairProfile);
                        break;
                    // Stair profile p0→p1, then the top points from the p1 end back to p0, giving
                    // the region between the stairs and the wall top.
                    case WOPPosID.WOP_POS_MISSING_BELOW_STAIR:
                        polygon.AddPoints((GeomD) stairProfile);
                        polygon.AddPoint(point2);
                        polygon.AddPoint(point1);
                        break;
                    // Any position other than these three leaves the polygon empty.
                    case WOPPosID.WOP_POS_END_TO_END:
                        polygon.AddPoint(p0);
                        polygon.AddPoint(p1);
                        polygon.AddPoint(point2);
                        polygon.AddPoint(point1);
                        break;
                }
            }
            return polygon;
        }

        /// <summary>
        /// Intersects poly with wallSurf in XY and looks only at the polygons list passed third. If
        /// that list has pieces, poly is replaced by the first one and false is returned. If it is
        /// empty and no vertex of poly lies in wallSurf, poly is cleared and true is returned. If
        /// it is empty but some vertex lies inside, poly is left unchanged and false is returned.
        /// </summary>
        private static bool TestInsideOrOutside(Polygon poly, Polygon wallSurf) {
            Polygons a = new Polygons();
            Polygons b = new Polygons();
            Polygons polygons = new Polygons();
            poly.IntersectXY(wallSurf, a, polygons, b);
            if (((List<Polygon>) polygons).Count == 0)
            {
                bool anyVertexInside = false;
                foreach (PointD pD in (GeomD) poly)
                {
                    if (wallSurf.IsPtInside(pD, true))
                    {
                        anyVertexInside = true;
                        break;
                    }
                }
                if (!anyVertexInside)
                {
                    poly.Clear();
                    return true;
                }
            }
            else
                poly.Set((GeomD) ((List<Polygon>) polygons)[0]);
            return false;
        }

        /// <summary>
        /// Adds one staircase-derived polygon per segment of arcPts, but only for arced staircase
        /// walls. Any other owner adds nothing. Empty polygons from GetSurfacePolyUsingStaircase
        /// are still appended, so polys keeps one entry per segment.
        /// </summary>
        private void GetSpecialShapePolys(Polygons polys, GeomD arcPts) {
            Dimensioned owner = this.GetOwner();
            if (!owner.IsA(TypeID.StaircaseWall))
                return;
            if (HelperIsArcedWall(owner))
            {
                // Flattening every point to the first point's Z makes each segment lie in one
                // horizontal plane before it is clipped against the stairs.
                arcPts.SetZs(arcPts.P0.Z);
                for (int index = 0; index < arcPts.Count - 1; ++index)
                {
                    LineSeg seg = arcPts.GetSide(index);
                    Polygon surfacePolyUsingStaircase = this.GetSurfacePolyUsingStaircase(owner, seg);
                    ((List<Polygon>) polys).Add(surfacePolyUsingStaircase);
                }
            }
        }

        /// <summary>
        /// When the owning WallBase has shared snap records, each exterior surface snapped to it is
        /// asked to take openings from a list holding only this wall. The opening may therefore
        /// move to one of those surfaces.
        /// </summary>
        private void LetSnappedExteriorSurfaceStealMeIfNecessary() {
            Dimensioned owner1 = this.GetOwner();
            if (owner1 == null || !owner1.IsA(TypeID.WallBase))
                return;
            WallBase wallBase = (WallBase) owner1;
            if (((List<SktID>) wallBase.SharedSnapRecordIDs).Count == 0)
                return;
            WallBases ownerWalls = new WallBases();
            ownerWalls.Add(wallBase);
            foreach (ExteriorSurface exteriorSurface in wallBase.GetAllSnappedExteriorSurfaces())
                exteriorSurface.StealOpeningsFromSnappedWalls(ownerWalls);
        }

        /// <summary>
        /// Returns false when two overlapping non-roof WallBase walls have surface-0 polygons that
        /// overlap in XY within 0.001. The pair counts when both walls are on the same level, or
        /// when the second wall's floor lies in [first floor, first floor + first wall height).
        /// Owners that are not exterior surfaces, and empty lists, give true.
        /// </summary>
        private bool CheckIfWallsOnDifferentLevelsWithSameElevationOverlap() {
            Dimensioned owner1 = this.GetOwner();
            if (owner1 == null || !owner1.IsA(TypeID.ExteriorSurface))
                return true;
            Dimensioneds allOverlapingWalls = this.GetAllOverlapingWalls();
            // The outer loop stops one short because the last wall has no later partner. Each pair
            // is tested once, with index2 > index1.
            for (int index1 = 0; index1 < allOverlapingWalls.Count - 1; ++index1) {
                Dimensioned dimensioned = allOverlapingWalls[index1];
                int isNonRoofWall;
                if (dimensioned.IsA(TypeID.WallBase))
                {
                    isNonRoofWall = !dimensioned.IsA(TypeID.RoofWall) ? 1 : 0;
                }
                else
                {
                    isNonRoofWall = 0;
                }
                if (isNonRoofWall != 0)
                {
                    WallBase wallBase1 = (WallBase) dimensioned;
                    Level level1 = dimensioned.GetLevel();
                    double wallTopElev = level1.FloorElev + wallBase1.WallHeight;
                    Polygon surfacePoly1 = HelperGetSurfacePoly(dimensioned, 0);
                    Transform transform = new Transform();
                    HelperGetElevationTransforms(dimensioned, transform, (Transform) null, 0);
                    if (!HelperViewedInElevation(dimensioned))
                        surfacePoly1.Transform(transform);
                    BoundingCube boundingCube = surfacePoly1.GetBoundingCube();
                    for (int index2 = index1 + 1; index2 < allOverlapingWalls.Count; ++index2)
                    {
                        Dimensioned dimensioned1 = allOverlapingWalls[index2];
                        int otherIsNonRoofWall;
                        if (dimensioned1.IsA(TypeID.WallBase))
                        {
                            otherIsNonRoofWall = !dimensioned1.IsA(TypeID.RoofWall) ? 1 : 0;
                        }
                        else
                        {
                            otherIsNonRoofWall = 0;
                        }
                        if (otherIsNonRoofWall != 0)
                        {
                            Level level2 = ((WallBase) dimensioned1).GetLevel();
                            if (level2.ID == level1.ID || level2.FloorElev >= level1.FloorElev && level2.FloorElev < wallTopElev)
                            {
                                Polygon surfacePoly2 = HelperGetSurfacePoly(dimensioned1, 0);
                                if (!HelperViewedInElevation(dimensioned1))
                                    surfacePoly2.Transform(transform);
                                if (surfacePoly2.GetBoundingCube().OverlapsXY(ref boundingCube, 0.001, true))
                                    return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only for exterior-surface owners. It raises baseHeight so that it is measured from the
        /// host wall surface's bottom rather than from the surface's clipped bottom. Other owners
        /// get baseHeight back unchanged.
        /// </summary>
        private double CalcBaseHeightRelativeToWall(WallBase pWall, double baseHeight, int side) {
            Dimensioned owner = this.GetOwner();
            if (!owner.IsA(TypeID.ExteriorSurface))
                return baseHeight;
            ExteriorSurface surface = owner as ExteriorSurface;
            if (surface == null)
                return baseHeight;
            BoundingCube cubeFromClippedPolygon = surface.GetBoundingCubeFromClippedPolygon();
            double openingTopZ = this._centerPoly.GetMaxZ();
            int surfaceIndex;
            int surfaceEnd;
            // Values outside 0..2 scan surfaces 0 and 1, or only 0 for a RoofWall. Any other value
            // scans just that one surface.
            if (side < 0 || side > 2)
            {
                surfaceIndex = 0;
                surfaceEnd = !pWall.IsA(TypeID.RoofWall) ? 2 : 1;
            }
            else
            {
                surfaceIndex = side;
                surfaceEnd = side + 1;
            }
            double val2 = baseHeight;
            while (surfaceIndex < surfaceEnd) {
                Polygon surfacePolyNoCopy = pWall.GetSurfacePolyNoCopy(surfaceIndex);
                Room room = pWall.GetRoom(surfaceIndex);
                if (room != null)
                {
                    double roomFloorElev = room.GetLevel().FloorElev + room.FloorLevelOffset;
                    BoundingCube boundingCube = surfacePolyNoCopy.GetBoundingCube();
                    // A surface counts only if the opening's top Z falls within its Z range, and
                    // the clipped surface spans from at or below the room floor to at least the
                    // room floor plus the opening height.
                    if (SktMathExt.GE(openingTopZ, boundingCube.Lo.Z) && SktMathExt.LE(openingTopZ, boundingCube.Hi.Z) && SktMathExt.LE(cubeFromClippedPolygon.Lo.Z, roomFloorElev) && SktMathExt.GE(cubeFromClippedPolygon.Hi.Z, roomFloorElev + this.Height))
                    {
                        // Example: baseHeight 200, surface bottom 3000 and clipped bottom 0 give
                        // 3200. Negative candidates become 0, and the result is never below
                        // baseHeight because val2 starts there.
                        double val1 = baseHeight + boundingCube.Lo.Z - cubeFromClippedPolygon.Lo.Z;
                        if (SktMathExt.LE0(val1))
                            val1 = 0.0;
                        if (val1 > val2)
                            val2 = val1;
                    }
                }
                ++surfaceIndex;
            }
            return val2;
        }
        /// <summary>
        /// Given the current position of the Center Poly determine if an opening can be placed on a roof wall
        /// or if it's overlapping the roof.
        /// </summary>
        /// <param name="pWall"></param>
        /// <returns>True if the opening is on a valid portion of the roof or not on a roof.</returns>
        private bool ValidatePositionOnRoofWall(RoofWall pWall) {
            if (pWall == null)
                return true;
            //get the surface poly and the center poly of the opening.
            //if the wall is not viewed in elevation we need to transform the polygons.
            Polygon surfacePoly = HelperGetSurfacePoly((Dimensioned)pWall, 0);
            Polygon centerPoly = this.GetCenterPoly();
            // Both polygons must be in the same elevation frame before the containment test.
            if (!HelperViewedInElevation((Dimensioned)pWall)) {
                Transform xform = new Transform();
                pWall.GetElevationTransforms(xform, (Transform)null, 0);
                surfacePoly.Transform(xform);
                centerPoly.Transform(xform);
            }
            //Then test to see if any point, including the ends of the opening are located on the wall
            foreach (PointD p in (GeomD)centerPoly)
                if (surfacePoly.IsPtInside(p, false))
                    return true;
            return false;
        }

        public WallOpening ReplacedBy { get; set; }
        public SharedBalusterProps RailProps => SharedBalusterProps.GetRailProps(this);
        /// <summary>
        /// Setting false deletes every SharedBalusterProps child. Setting true goes through
        /// RailProps, which the getter resolves each time via GetRailProps.
        /// </summary>
        public bool HasRail {
            get => SharedBalusterProps.GetHasRail(this);
            set {
                if (!value)
                    this.DeleteChildrenByType(TypeID.SharedBalusterProps);
                else
                    this.RailProps.HasRail = true;
            }
        }

        public WOPTypeID OpeningType {
            get => this._openingType;
            set => this._openingType = value;
        }
        public WOPPosID OpeningPos { get; set; }
        /// <summary>
        /// Bit 16 is stored inverted: the bit on means end 0 and the bit off means end 1. Any
        /// nonzero value therefore reads back as 1.
        /// </summary>
        public int HingeEnd {
            get => !SktMath.IsFlagOn(this._flags, 16U) ? 1 : 0;
            set => SktMath.AssignFlag(ref this._flags, 16U, value == 0);
        }
        public double BaseHeight {
            // Gates always report 0, and the setter forces 0 for them as well.
            get => this.IsGate ? 0.0 : this._baseHeight;
            set {
                Dimensioneds dimensionedsToForceRedraw = (Dimensioneds) null;
                if (this.IsGate)
                    value = 0.0;
                Dimensioned owner = this.GetOwner();
                if (owner != null)
                {
                    if (owner.IsA(TypeID.ExteriorSurface))
                    {
                        ExteriorSurface exteriorSurface = (ExteriorSurface) owner;
                        // On an exterior surface the value is clamped to [0, surface height -
                        // opening height]. For example, surface 3000 and opening 2100 turn a
                        // request of 1200 into 900. The overlapping walls are collected here so
                        // they can be redrawn after the change.
                        if (value < 0.0)
                            value = 0.0;
                        double height = exteriorSurface.GetHeight();
                        if (value + this.Height > height)
                            value = height - this.Height;
                        dimensionedsToForceRedraw = this.GetAllOverlapingWalls();
                    }
                    else
                    {
                        double maxCeilingHeight = this.GetMaxRoomCeilingHeight();
                        double height = this.Height;
                        bool goesToTopOfWall = this.GoesToTopOfWall;
                        if (value < 0.0)
                            value = 0.0;
                        // The ceiling cap and the header validation are both skipped in effect
                        // when the opening goes to the top of the wall. A failed validation
                        // otherwise returns early, with nothing stored and the owner not dirtied.
                        if (value > maxCeilingHeight - height && !goesToTopOfWall)
                            value = maxCeilingHeight - height;
                        if (owner.IsA(TypeID.WallBase))
                        {
                            WallBase pWall = (WallBase) owner;
                            if (!WallBase.ValidateHeightBaseMaxHeightHeader(this.Host, pWall, this.Height, value, pWall.Bearing, maxCeilingHeight) && !goesToTopOfWall)
                                return;
                        }
                    }
                    owner.Dirty = true;
                }
                this.SetBaseHeight(value, false);
                this.UpdateFlag |= UpdateType.All;
                this.ClearRenderList();
                // Only the exterior-surface path collects walls, so only it forces a redraw of
                // overlapping walls.
                if (dimensionedsToForceRedraw == null)
                    return;
                this.ForceRedraw(dimensionedsToForceRedraw);
            }
        }
        public double BaseElevation {
            get => this._baseElevationInSU;
            // Converts an absolute elevation into a base height above the exterior surface's
            // minimum height. It then goes through BaseHeight, so the same clamping applies.
            // Owners of other types ignore the value.
            set {
                Dimensioned owner = this.GetOwner();
                if (owner == null || !owner.IsA(TypeID.ExteriorSurface))
                    return;
                Dimensioneds allOverlapingWalls = this.GetAllOverlapingWalls();
                this.BaseHeight = value - ((ExteriorSurface) owner).GetMinHeight();
                this.ForceRedraw(allOverlapingWalls);
            }
        }
        public double Width {
            get {
                Dimensioned owner = this.GetOwner();
                PointD p0 = ((GeomD) this._centerPoly).P0;
                PointD p1 = ((GeomD) this._centerPoly).P1;
                // On arced walls the width is the arc length between the first two center-poly
                // points rather than their straight 2D distance.
                return owner == null || !HelperIsArcedWall(owner) ? p0.Distance2D(p1) : HelperGetArcInfo(owner).GetArcSplitOnPoints(p0, p1).Length;
            }
            set {
                double width = this.Width;
                Dimensioned owner = this.GetOwner();
                // Values below 762, or longer than the owner, are ignored silently rather than
                // rejected with an error.
                if (value < 762.0 || owner != null && value > HelperGetLength(owner))
                    return;
                this.SetWidth(value);
                // If the new width leaves the opening invalid, the previous width is restored and
                // the opening is marked valid again.
                if (!this.IsValid)
                {
                    this.SetWidth(width);
                    this.IsValid = true;
                }
                if (owner != null)
                    owner.Dirty = true;
                this.UpdateFlag |= UpdateType.All;
                this.ClearRenderList();
            }
        }
        public double Height {
            get {
                Dimensioned owner = this.GetOwner();
                PointD normalizedVectorRaw = ((GeomD) this._centerPoly).GetSideNonNormalizedVector(1);
                // The second side of _centerPoly spans the opening's height. Its Y component is
                // used when the owner is viewed in elevation, and its Z component otherwise.
                return owner == null || !HelperViewedInElevation(owner) ? normalizedVectorRaw.Z : normalizedVectorRaw.Y;
            }
            set {
                double height = this.Height;
                double maxCeilingHeight = this.GetMaxRoomCeilingHeight();
                double baseHeight = this.BaseHeight;
                // Unlike Width, invalid heights throw ArgumentException with a resource message
                // instead of being ignored.
                if (value > maxCeilingHeight - baseHeight)
                    throw new ArgumentException(RC.GetStr("SKT_RESULT_HEIGHT_TOO_BIG"));
                bool pBearing = false;
                Dimensioned owner = this.GetOwner();
                if (owner != null && owner.IsA(TypeID.WallBase))
                    pBearing = ((WallBase) owner).Bearing;
                // A null owner is also validated, with the WallBase cast passing null.
                if (owner == null || owner.IsA(TypeID.WallBase))
                {
                    double newHeight = value;
                    double pBaseHeight = baseHeight;
                    int bearingAsInt = pBearing ? 1 : 0;
                    double pMaxCeilingHeight = maxCeilingHeight;
                    if (!WallBase.ValidateHeightBaseMaxHeightHeader(this.Host, (WallBase) owner, newHeight, pBaseHeight, bearingAsInt != 0, pMaxCeilingHeight))
                        throw new ArgumentException(RC.GetStr("SKT_RESULT_BASE_HEIGHT_WALL_HEIGHT"));
                }
                this.SetHeight(value);
                // As with Width, an invalid result rolls back to the old height.
                if (!this.IsValid)
                {
                    this.SetHeight(height);
                    this.IsValid = true;
                }
                if (owner != null)
                    owner.Dirty = true;
                this.UpdateFlag |= UpdateType.POSITION | UpdateType.UpdateBoundingCube;
                this.ClearRenderList();
            }
        }
        public bool DeductOpening {
            get => this.GetCalcDimVars();
            set {
                this.SetCalcDimVars(value);
                this.UpdateFlag |= UpdateType.POSITION | UpdateType.WALL;
                this.ClearRenderList();
            }
        }
        public double DeductOpeningArea { get; set; }
        public WOPShapeID Shape {
            get => this._shape;
            set {
                // Values outside 0..8, or equal to the current shape, are ignored, so no redraw
                // happens.
                if (this._shape == value || (int) value < 0 || (int) value > 8)
                    return;
                this._shape = value;
                this.UpdateFlag |= UpdateType.POSITION | UpdateType.UpdateBoundingCube;
                // Flat arches and triangles reset their side heights from the current height. A
                // height of 1000 gives side B 1000 and side A 500.
                if (this._shape == WOPShapeID.SKT_WSH_FLAT_ARCH || this._shape == WOPShapeID.SKT_WSH_TRIANGLE)
                {
                    double height = this.Height;
                    this._sideBHeight = height;
                    this._sideAHeight = height * 0.5;
                }
                // Only a custom shape keeps _customPoly, creating an empty one if needed. Every
                // other shape drops it.
                if (this._shape != WOPShapeID.SKT_WSH_CUSTOM)
                    this._customPoly = (Polygon) null;
                else if (this._customPoly == null)
                    this._customPoly = new Polygon();
                this.ForceRedraw((Dimensioneds) null);
            }
        }

        public WindowStyleID WindowType {
            get => this._windowInfo.type;
            set {
                this._windowInfo.type = value;
                this.UpdateFlag |= UpdateType.REDRAW;
                this.ForceRedraw((Dimensioneds) null);
            }
        }
        public bool WindowGrid
        {
            get => SktMath.IsFlagOn(this._flags, 512U);
            set
            {
                SktMath.AssignFlag(ref this._flags, 512U, value);
                this.ClearRenderList();
            }

        }

        public DoorTypeID DoorType {
            get => this._doorInfo.type;
            set {
                DoorStyleID doorStyle = this.DoorStyle;
                // Curtain doors cannot use the BiPass, Dutch or BiFold styles, and curtain or
                // pocket doors cannot be doubled. The new type is stored only after these
                // adjustments, so the DoorStyle and DoubleDoor setters still see the previous type
                // while they run.
                if (value == DoorTypeID.Curtain && (doorStyle == DoorStyleID.BiPass || doorStyle == DoorStyleID.Dutch || doorStyle == DoorStyleID.BiFold))
                    this.DoorStyle = DoorStyleID.Pivot;
                if ((value == DoorTypeID.Curtain || value == DoorTypeID.SKT_DT_POCKET) && this.DoubleDoor)
                    this.DoubleDoor = false;
                this.UpdateFlag |= UpdateType.REDRAW;
                this.ForceRedraw((Dimensioneds) null);
                this._doorInfo.type = value;
                this.ClearRenderList();
            }
        }
        public DoorStyleID DoorStyle {
            get => this._doorInfo.style;
            set {
                // Forces Pivot for styles a curtain door cannot use.
                if (this.DoorType == DoorTypeID.Curtain && (value == DoorStyleID.BiPass || value == DoorStyleID.BiFold || value == DoorStyleID.Dutch))
                    value = DoorStyleID.Pivot;
                this._doorInfo.style = value;
                this.ClearRenderList();
            }
        }
        public bool DoubleDoor {
            get => SktMath.IsFlagOn(this._flags, 256U);
            set {
                DoorTypeID doorType = this.DoorType;
                // Curtain and pocket doors always clear the request to false.
                if ((doorType == DoorTypeID.Curtain || doorType == DoorTypeID.SKT_DT_POCKET) & value)
                    value = false;
                // Once _doubleDoorManuallySet is on, bit 256 is left as it is, but the render list
                // is still cleared.
                if (!this._doubleDoorManuallySet)
                    SktMath.AssignFlag(ref this._flags, 256U, value);
                this.ClearRenderList();
            }
        }
        public bool DoorRotatesCW {
            get => SktMath.IsFlagOn(this._flags, 32U);
            set => SktMath.AssignFlag(ref this._flags, 32U, value);
        }
        public bool GoesToTopOfWall {
            get {
                Dimensioned owner = this.GetOwner();
                // Without an owner, the getter returns false regardless of bit 64.
                return owner != null && this.GetGoesToTopOfWall((Dimensioned) owner, false);
            }
            set {
                Dimensioned owner = this.GetOwner();
                // Turning the mode off restores the height saved when it was turned on, capped to
                // the room ceiling minus the base height. For example, saved 2400 with ceiling
                // 2700 and base 600 restores 2100. Turning it on saves the current height.
                if (!value)
                {
                    if (SktMath.IsFlagOn(this._flags, 64U) && this._heightBeforeGoesToCeiling.HasValue)
                    {
                        double val2 = this.GetMaxRoomCeilingHeight() - this.BaseHeight;
                        this.Height = this._heightBeforeGoesToCeiling.Value > val2 ? val2 : this._heightBeforeGoesToCeiling.Value;
                    }
                }
                else
                    this._heightBeforeGoesToCeiling = new double?(this.Height);
                SktMath.AssignFlag(ref this._flags, 64U, value);
                // Called only for its side effect of recomputing bits 1024/2048 now that bit 64
                // has changed. The returned height is discarded.
                this.GetLowerSurfaceMaxHeight((Dimensioned) owner, true);
                this.UpdateHeight();
                this.UpdateFlag |= UpdateType.POSITION | UpdateType.UpdateBoundingCube;
                this.ForceRedraw((Dimensioneds) null);
            }
        }
        public DoorAngleID DoorAngle {
            get => (DoorAngleID) this._doorInfo.angle;
            set {
                // Out-of-range angles are clamped to DimDefs' minimum and maximum rather than
                // rejected.
                if ((int) value < DimDefs.MinDoorAngle)
                    this._doorInfo.angle = (int) DimDefs.MinDoorAngle;
                else if ((int) value > DimDefs.MaxDoorAngle)
                    this._doorInfo.angle = (int) DimDefs.MaxDoorAngle;
                else
                    this._doorInfo.angle = (int) value;
                this.ClearRenderList();
            }
        }
        public DoorSwingID DoorSwing {
            get => !this.GetDoorRotatesCW() ? DoorSwingID.LEFT_HAND : DoorSwingID.RIGHT_HAND;
            set {
                // Right hand maps to clockwise rotation. A real change also flips the hinge end,
                // so both properties change together.
                if (this.DoorSwing != value)
                {
                    this.SetDoorRotatesCW(value == DoorSwingID.RIGHT_HAND);
                    this.HingeEnd = SktMathExt.Other(this.HingeEnd);
                }
                this.ClearRenderList();
            }
        }
        public int LastWall {
            get => this._lastWall;
            set => this._lastWall = value;
        }
        public int GetTextureID(View view) {
            // Gates take their texture from the owner's surface: surface 0 for a WallBase, the
            // surface texture for an ExteriorSurface, and 0 for any other owner. Ownerless gates
            // and non-gates use _textureID.
            if (this.IsGate) {
                Dimensioned owner = this.GetOwner();
                if (owner != null)
                {
                    if (owner.IsA(TypeID.WallBase))
                        return ((WallBase) owner).GetSurface(0).GetSurfaceTextureID(view);
                    return owner.IsA(TypeID.ExteriorSurface) ? ((ExteriorSurface) owner).GetSurfaceTexture(view) : 0;
                }
            }
            return this._textureID;
        }
        public int Color {
            get => this._color;
            set => this._color = value;
        }
        public SktMaterialInfo GetRenderMaterial() => this._renderMaterialOpening;
        public SktMaterialInfo GetRenderMaterialTrimInterior() => this._renderMaterialTrimInterior;
        public SktMaterialInfo GetRenderMaterialTrimExterior() => this._renderMaterialTrimExterior;
        public bool IsGate => this.OpeningType == WOPTypeID.SKT_WOP_DOOR && this.DoorType == DoorTypeID.SKT_DT_GATE;
        public bool IsMainDoor {
            get => SktMath.IsFlagOn(this._flags, 4096U);
            set => SktMath.AssignFlag(ref this._flags, 4096U, value);
        }
        public bool AllowMarkReplace => true;
        /// <summary>
        /// The notification fires only on an actual change, for both this flag and
        /// UserMarkedReplace.
        /// </summary>
        public bool MarkedReplace {
            get => this._markedReplace;
            set {
                if (value == this._markedReplace)
                    return;
                this._markedReplace = value;
                this.OnMarkReplaceChanged();
            }
        }
        public bool UserMarkedReplace {
            get => this._userMarkedReplace;
            set {
                if (value == this._userMarkedReplace)
                    return;
                this._userMarkedReplace = value;
                this.OnMarkReplaceChanged();
            }
        }
        /// <summary>
        /// Clears this opening's cached inspection drawing on its level, so the replace marking is
        /// drawn again.
        /// </summary>
        private void OnMarkReplaceChanged() => this.GetLevel().SetInspectionDrawCache(this.ID, (List<IRenderImageInspectionCache>) null);
        public bool IsContainmentBarrier {
            get => this._isContainmentBarrier;
            set => this._isContainmentBarrier = value;
        }
    }
}
