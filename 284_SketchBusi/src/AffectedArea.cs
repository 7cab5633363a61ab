/*
 * Represents an affected area on a floor, ceiling or wall, and measures it for damage work. The
 * constructor and the AreaType setter pick a fill color per area type. Read and Write persist the
 * type after the base fields. Floor and ceiling areas find their room through SurfaceID; wall
 * areas find it through their source WallSurface. The measuring methods cover full area, wall area
 * above or below a height, and length along touching walls, with openings optionally deducted.
 * Static helpers create new wall areas by slicing wall surface polygons at a flood line, using
 * fixed height steps per unit system.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
    public class AffectedArea : RefShape
    {
        /// <summary>
        /// Every instance built this way shares the static _typeIDs set, which is filled once by
        /// InitTypeIDs.
        /// </summary>
        public AffectedArea(ObjectsContainer container, SktID objID) :
            this(container, TypeID.AffectedArea, objID, _typeIDs)
        { }
        public AffectedArea(ObjectsContainer container, TypeID typeID, SktID objID, TypeIDs typeIDs)
            : base(container, typeID, objID, typeIDs)
        {
            // Here _areaType still holds its field default, the enum member with value zero, so
            // the color follows that value. Assigning AreaType later repeats the same lookup for
            // the real type.
            ShowLabel = false;
            switch(_areaType)
            {
                case AffectedAreaType.Floor:
                    _refAreaColor = DrawProps.GetDrawProp(DrawingProps.AFFECTED_AREA_FLOOR).FillColor;
                    break;
                case AffectedAreaType.Ceiling:
                    _refAreaColor = DrawProps.GetDrawProp(DrawingProps.AFFECTED_AREA_CEILING).FillColor;
                    break;
                case AffectedAreaType.Wall:
                    _refAreaColor = DrawProps.GetDrawProp(DrawingProps.AFFECTED_AREA_WALL).FillColor;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides the base static method: ancestor IDs are added first, then AffectedArea, so the
        /// set holds the whole type chain.
        /// </summary>
        protected static new void AddToTypeIDs(TypeIDs typeIDs)
        {
            RefShape.AddToTypeIDs(typeIDs);
            typeIDs.Add(TypeID.AffectedArea);
        }

        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AffectedArea.AddToTypeIDs(typeIDs);
            return typeIDs;
        }

		/// <summary>
		/// Reads base fields first, then the area type as an int, matching the order Write uses. A
		/// failed base read returns false before the type is read. The field is assigned directly,
		/// bypassing the AreaType setter, so _refAreaColor is not recomputed here.
		/// </summary>
		public override bool Read(InStream stream)
        {
            if (!base.Read(stream))
                return false;
            int nType = 0;
            stream.ReadField(SketchTag.ATTR_SKT_FN_AFFECTED_AREA_TYPE, ref nType);
            _areaType = (AffectedAreaType)nType;
            return true;
        }
        /// <summary>
        /// Base fields first, then the type as an int, in the order Read expects.
        /// </summary>
        public override void Write(OutStream stream)
        {
            base.Write(stream);
            stream.WriteField(SketchTag.ATTR_SKT_FN_AFFECTED_AREA_TYPE, (int)_areaType, false);
        }
        public override void CameraDisplay(DisplayParams dp)
        {
            // Ceiling areas are drawn only when the view has the CEILING_AFFECTED_AREA flag on;
            // floor and wall areas always go to the base.
            if (IsCeilingArea && !dp.view.IsDisplayFlagOn(ViewDisplayFlags.CEILING_AFFECTED_AREA))
                return;
            base.CameraDisplay(dp);
        }
        public override int CameraSelect(DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t)
        {
            // A hidden ceiling area reports no hit: it returns 0 and still fills both out values,
            // with t set to 2.0 and the point at the origin.
            if (IsCeilingArea && !dp.view.IsDisplayFlagOn(ViewDisplayFlags.CEILING_AFFECTED_AREA))
            {
                intersectPt = PointD.Origin;
                t = 2.0;
                return 0;
            }
            return base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
        }
        public override void SetInteriorPolygon(Polygon poly)
        {
            // Only ceiling areas get special handling. A null polygon is ignored, the surface link
            // is cleared while the base call runs, and the finally block restores it even if the
            // base throws.
            if (IsCeilingArea)
            {
                if (poly == null)
                    return;
                SktID surfaceID = SurfaceID;
                try
                {
                    _surfaceId = SktID.None;
                    // The polygon is reversed in place when its normal points down, so ceiling
                    // polygons reach the base with a non-negative normal Z. The caller's polygon
                    // object is changed.
                    if (poly.GetSurfaceNormal().Z < 0.0)
                        poly.Reverse();
                    base.SetInteriorPolygon(poly);
                }
                finally
                {
                    SurfaceID = surfaceID;
                }
            }
            else
            {
                base.SetInteriorPolygon(poly);
            }
        }
        public override bool ShouldDrawWithZoneColor()
        {
            // Without a resolvable room the area is never drawn with zone color.
            Room parentRoom = GetRoom();
            if (parentRoom == null)
                return false;

            return parentRoom.ShouldDrawWithZoneColor();
        }
        public override int GetZoneColor()
        {
            Room room = GetRoom();
            // Uses the room's zone color when a room exists, otherwise the base color.
            return room?.GetZoneColor() ?? base.GetZoneColor();
        }
        public WaterMitigationZone GetZone()
        {
            Room room = GetRoom();
            // Returns null when there is no room or the room's zone ID is not valid.
            if (room != null && room.WaterMitigationZoneId.IsValid())
                return GetByID<WaterMitigationZone>(room.WaterMitigationZoneId);
            return null;
        }
        public Room GetRoom()
        {
            // Wall areas reach the room through their source surface, and a source that is not a
            // WallSurface gives null. Floor and ceiling areas treat SurfaceID as the room's ID.
            // Any other type gives null.
            switch (AreaType)
            {
                case AffectedAreaType.Wall:
                    return (GetSourceSurface() as WallSurface)?.GetRoom();
                case AffectedAreaType.Floor:
                case AffectedAreaType.Ceiling:
                    return GetByID<Room>(SurfaceID);
                default:
                    return null;
            }
        }
        public double GetArea()
        {
            return Poly.Area();
        }


        public AffectedAreaType AreaType
        {
            get { return _areaType; }
            // Setting the type also refreshes _refAreaColor. A type outside the three cases keeps
            // the previous color.
            set
            {
                _areaType = value;
                switch (_areaType)
                {
                    case AffectedAreaType.Floor:
                        _refAreaColor = DrawProps.GetDrawProp(DrawingProps.AFFECTED_AREA_FLOOR).FillColor;
                        break;
                    case AffectedAreaType.Ceiling:
                        _refAreaColor = DrawProps.GetDrawProp(DrawingProps.AFFECTED_AREA_CEILING).FillColor;
                        break;
                    case AffectedAreaType.Wall:
                        _refAreaColor = DrawProps.GetDrawProp(DrawingProps.AFFECTED_AREA_WALL).FillColor;
                        break;
                    default:
                        break;
                }
            }
        }
        public bool IsFloorArea => AreaType == AffectedAreaType.Floor;
        public bool IsWallArea => AreaType == AffectedAreaType.Wall;
        public bool IsCeilingArea => AreaType == AffectedAreaType.Ceiling;

        /// <summary>
        /// Adds up the lengths of every segment from GetWallsTouchingEdges, including free end caps
        /// of free-standing walls. The result is 0 when the surface is not a room.
        /// </summary>
        public double GetLinearAffectedArea(bool deductOpenings, IEnumerable<WallBase> wallsToCheck = null)
        {
            double length = 0.0;
            foreach (KeyValuePair<WallBase, LineSegs> kvp in GetWallsTouchingEdges(deductOpenings, wallsToCheck))
            {
                foreach (LineSeg lineSeg in kvp.Value)
                {
                    length += lineSeg.GetLength();
                }
            }
            return length;
        }
        public double GetLowerAffectedArea(double height)
        {
            // Floor areas count in full as lower area, wall areas count only the part below
            // height, and ceiling areas count 0.
            switch(AreaType)
            {
                case AffectedAreaType.Floor:
                    return GetArea();
                case AffectedAreaType.Wall:
                    return GetWallAreaBelowHeight(height);
                default:
                    return 0;
            }
        }
        public double GetUpperAffectedArea(double height)
        {
            // Mirrors GetLowerAffectedArea: wall areas count above height, ceiling areas count in
            // full, and floor areas count 0.
            switch (AreaType)
            {
                case AffectedAreaType.Wall:
                    return GetWallAreaAboveHeight(height);
                case AffectedAreaType.Ceiling:
                    return GetArea();
                default:
                    return 0;
            }
        }
        public double GetTacklessStripLength()
        {
            // Tackless strip length is the touching-wall length over all room walls, with openings
            // deducted.
            return GetLinearAffectedArea(true, null);
        }
        /// <summary>
        /// Collects door openings that lie on a touching wall, sit at the room's floor elevation,
        /// and overlap one of this area's touching edges in XY. The result is empty when _surfaceId
        /// does not resolve to a Room.
        /// </summary>
        public WallOpenings GetTacklessStripGuardOpenings()
        {
            WallOpenings tacklessStripGuardOpenings = new WallOpenings();
            Room room = GetByID<Base>(_surfaceId) as Room;
            if (room != null)
            {
                // Floor elevation is taken as the lowest Z of the room's interior polygon. Door
                // bottoms are compared against it within EQ tolerance.
                double elev = room.InteriorPolygon.GetMinZ();
                
                IEnumerable<KeyValuePair<WallBase, LineSegs>> walls = GetWallsTouchingEdges(true, null);
                foreach (var wallInfo in walls)
                {
                    WallBase wall = wallInfo.Key;
                    LineSegs edgeSegments = wallInfo.Value;
                    IEnumerable<WallOpening> openings = wall.GetAllOverlappingWallOpenings();
                    foreach (var opening in openings)
                    {
                        if (opening.OpeningType == WOPTypeID.SKT_WOP_DOOR || opening.OpeningType == WOPTypeID.SKT_WOP_DOOR)
                        {
                            if (opening.GetCenterPoly().GetMinZ().EQ( elev))
                            {
                                LineSeg openingSegment = opening.GetSurfaceLine(wall, wall.GetSide(room.ID));
                                foreach (var edgeSeg in edgeSegments)
                                {
                                    // Overlap is tested in XY both ways: an endpoint of either
                                    // segment lying on the other. This catches partial overlap and
                                    // full containment. The break adds the opening once per wall,
                                    // at its first matching edge.
                                    if (openingSegment.IsPtOnSegXY( edgeSeg.P0) || openingSegment.IsPtOnSegXY(edgeSeg.P1) ||
                                        edgeSeg.IsPtOnSegXY(openingSegment.P0) || edgeSeg.IsPtOnSegXY(openingSegment.P1))
                                    {
                                        tacklessStripGuardOpenings.Add(opening);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return tacklessStripGuardOpenings;
        }
        /// <summary>
        /// Lists flood line heights from 0 in fixed steps while the height stays below maxHeight; a
        /// maxHeight of 0 or less gives an empty list. For example, a metric step of 750 with
        /// maxHeight 2000 gives 0, 750 and 1500. A list position is the index that
        /// SetFloodLineOption expects.
        /// </summary>
        public static List<string> GetFloodLineOptions(double maxHeight, bool isMetric)
        {
            SktUnitConvert uc = new SktUnitConvert(isMetric);
            SktConvertFormat docFormat = isMetric ? SktConvertFormat.Meters : SktConvertFormat.FtInch;
            double increment = isMetric ? FLOOD_LINE_INCREMENT_METRIC : FLOOD_LINE_INCREMENT_STANDARD;
            List<string> options = new List<string>();
            for (int i = 0; (increment * i) < maxHeight; i++)
            {
                double optionHeight = increment * i;
                options.Add(uc.MakeEnglishString(optionHeight, docFormat));
            }
            return options;
        }
        public static List<AffectedArea> SetFloodLineOption(Room room, int index)
        {
            List<AffectedArea> sufaces = new List<AffectedArea>();
            bool isMetric = room.Document.GetIsMetric();
            double increment = isMetric ? FLOOD_LINE_INCREMENT_METRIC : FLOOD_LINE_INCREMENT_STANDARD;
            // The cutoff is measured from the room base. For example, index 2 in standard units
            // gives 2 × 762 = 1524 above the room base height.
            double cutoffElev = index * increment + room.GetRoomBaseHeightInSketchUnits();
            // Wall areas are created for every interior wall surface of the room, and all of them
            // are returned together.
            foreach (WallSurface wallSurface in room.GetAllInteriorWallSurfaces())
            {
                List<AffectedArea> wallSufaces = SetFloodLineOptionHelper(wallSurface, cutoffElev);
                sufaces.AddRange(wallSufaces);
            }
            return sufaces;
        }
        public static List<AffectedArea> SetFloodLineOption(WallSurface surf, int index)
        {
            bool isMetric = surf.Document.GetIsMetric();
            double increment = isMetric ? FLOOD_LINE_INCREMENT_METRIC : FLOOD_LINE_INCREMENT_STANDARD;
            // Unlike the room overload, the cutoff here is measured from the bottom (LoZ) of this
            // surface's own polygon.
            double height = index * increment;
            BoundingCube bc = surf.GetSurfacePolyNoCopy().GetBoundingCube();
            double cutoffElev = height + bc.LoZ;
            return SetFloodLineOptionHelper(surf, cutoffElev);
        }
        private static List<AffectedArea> SetFloodLineOptionHelper(WallSurface surf, double cutoffElev)
        {
            List<AffectedArea> sufaces = new List<AffectedArea>();
            Polygon wallPoly = surf.GetPolygon();
            // Split transforms its polygon argument in place, so it is given a copy. That keeps
            // wallPoly unchanged for the fallback below.
            Polygon workingCopy = new Polygon(wallPoly);
            BoundingCube bc = workingCopy.GetBoundingCube();
            // A flood line above the wall top is clamped to the top, so the whole wall becomes
            // affected.
            if (bc.HiZ < cutoffElev)
                cutoffElev = bc.HiZ;
            LineSeg cutPlane = surf.GetSurfaceLine().SetZs(cutoffElev);
            Level wallLevel = surf.GetLevel();
            Polygons slicedPolys = Split(workingCopy, cutPlane);

            // If the cut produces no pieces, as when the line sits at the top, the whole wall
            // polygon is used instead.
            if (slicedPolys == null || slicedPolys.Count == 0)
            {
                Polygons copy = new Polygons();
                copy.Add(wallPoly);
                slicedPolys = copy;
            }

            foreach (Polygon slicedPoly in slicedPolys)
            {
                // Only pieces whose bounding-cube center lies below the cutoff are kept. For a
                // wall spanning Z 0 to 2438 cut at 762, the lower piece (center 381) is kept and
                // the upper piece (center 1600) is dropped.
                if (slicedPoly.GetBoundingCubeCenter().Z < cutoffElev)
                {
                    // Each kept piece becomes a new Wall-type child on the wall's level, contained
                    // by the wall surface. It is reversed in place before being set as the area's
                    // polygon.
                    AffectedArea area = wallLevel.AddChildObject<AffectedArea>();
                    area.AreaType = AffectedAreaType.Wall;
                    area.SetContainObject(surf);
                    slicedPoly.Reverse();
                    area.SetInteriorPolygon(slicedPoly);
                    sufaces.Add(area);
                }
            }
            return sufaces;
        }
        private double GetWallAreaBelowHeight(double height)
        {
            if (AreaType != AffectedAreaType.Wall)
                return 0;
            WallSurface wallSurface = GetSourceSurface() as WallSurface;
            if (wallSurface == null)
                return 0;
            // The cut height is relative to the room base height of the wall surface's room.
            double wallHeight = wallSurface.GetRoom().GetRoomBaseHeightInSketchUnits() + height;

            // If the whole area lies below the cut, its full area is returned without splitting.
            if (Poly.GetMaxZ() < wallHeight)
                return GetArea();
            double belowHeightArea = 0.0;
            LineSeg cutPlane = wallSurface.GetSurfaceLine().SetZs(wallHeight);
            Polygons slicedPolys = Split(cutPlane);
            foreach (Polygon poly in slicedPolys)
            {
                // Pieces are split between sides by their bounding-cube center. For example, an
                // area spanning Z 0 to 1000 cut at 600 counts the 0 to 600 piece (center 300).
                if (poly.GetBoundingCubeCenter().Z < wallHeight)
                    belowHeightArea += poly.Area();
            }
            return belowHeightArea;
        }
        private double GetWallAreaAboveHeight(double height)
        {
            if (AreaType != AffectedAreaType.Wall)
                return 0;
            WallSurface wallSurface = GetSourceSurface() as WallSurface;
            if (wallSurface == null)
                return 0;
            double wallHeight = wallSurface.GetRoom().GetRoomBaseHeightInSketchUnits() + height;

            // Mirrors the below-height case: if the whole area lies above the cut, its full area
            // is returned. Otherwise the pieces centered above the cut are summed.
            if (Poly.GetMinZ() > wallHeight)
                return GetArea();
            double aboveHeightArea = 0.0;
            LineSeg cutPlane = wallSurface.GetSurfaceLine().SetZs(wallHeight);
            Polygons slicedPolys = Split(cutPlane);
            foreach (Polygon poly in slicedPolys)
            {
                if (poly.GetBoundingCubeCenter().Z > wallHeight)
                    aboveHeightArea += poly.Area();
            }
            return aboveHeightArea;
        }
        /// <summary>
        /// Splits this area's own polygon, which Split transforms in place.
        /// </summary>
        private Polygons Split(LineSeg splitLine)
        {
            return Split(Poly, splitLine);
        }
        /// <summary>
        /// The flop matrix maps the polygon and the cut line into one frame, where the XY-only
        /// intersection can cut them. Each resulting piece is then mapped back with the inverse.
        /// The input polygon itself stays in the flopped frame.
        /// </summary>
        private static Polygons Split(Polygon polygon, LineSeg splitLine)
        {
            Polygons polygons;
            Mat4 flopMatrix;
            Mat4 invFlop;
            polygon.GetFlopXYMatrix(out flopMatrix, out invFlop);

            polygon.Transform(flopMatrix);
            var flopPoly = polygon;
            var flopSeg = splitLine.Transform(flopMatrix);
            polygons = new Polygons();
            // The same list is passed for both outputs, so pieces from both sides of the cut end
            // up together. Callers tell them apart by Z.
            flopPoly.LineIntersectXY(flopSeg, polygons, polygons);
            polygons.ForEach((Polygon poly) => { poly.Transform(invFlop); });
            return polygons;
        }
        /// <summary>
        /// Maps each room wall to the parts of this area's edges that run along it. The map is
        /// empty unless _surfaceId resolves to a Room, and wallsToCheck defaults to the room's
        /// walls.
        /// </summary>
        private Dictionary<WallBase, LineSegs> GetWallsTouchingEdges(bool deductOpenings, IEnumerable<WallBase> wallsToCheck = null)
        {
            Dictionary<WallBase, LineSegs> map = new Dictionary<WallBase, LineSegs>();
            LineSegs roomEdges = GetPolygon().GetSides();
            Room room = GetByID<Base>(_surfaceId) as Room;
            if (room != null)
            {
                double floorElev = GetLevel().FloorElev;
                if(wallsToCheck == null)
                    wallsToCheck = room.GetWalls();
                foreach (WallBase wall in wallsToCheck)
                {
                    IEnumerable<WallOpening> openings = deductOpenings ? wall.GetWallOpenings() : null;
                    // Free-standing walls are checked on both sides; other walls only on the side
                    // facing the room.
                    int sides = wall.IsFreeStanding() ? 2 : 1;
                    for (int i = 0; i < sides; ++i)
                    {
                        int side = wall.IsFreeStanding() ? i : wall.GetSide(room.ID);
                        LineSeg wallEdge = wall.GetSurfaceLine(side);
                        foreach (LineSeg edge in roomEdges)
                        {
                            // An area edge counts as touching a wall side when the two are
                            // parallel within 0.001 and one edge endpoint lies on the wall side
                            // line in XY.
                            if (edge.IsParallel(wallEdge, 0.001))
                            {
                                if (wallEdge.IsPtOnSegXY(edge.P0) ||
                                    wallEdge.IsPtOnSegXY(edge.P1))
                                {
                                    // The area edge is clipped onto the wall side line, so any
                                    // overhang past the wall ends does not count.
                                    LineSeg adjacentSideLineSeg = GetTouchingWallLineSeg(wallEdge, edge);
                                    // Openings are deducted only for floor areas. The cut
                                    // elevation is the level floor plus the room's floor offset.
                                    if (deductOpenings && IsFloorArea)
                                    {
                                        // Tackless strip length deducts openings; only openings at the
                                        // floor offset elevation are deducted.
                                        double cutoffElev = floorElev + room.FloorLevelOffset;
                                        PointD norm = edge.GetVectorXY();
                                        norm = norm.NormalizeXY();
                                        LineSegs lines = DeductOpeningsFromEdge(adjacentSideLineSeg, norm, openings, wall, side, cutoffElev);
                                        // A null result means openings took up the whole edge, so
                                        // nothing is added for this wall.
                                        if (lines != null)
                                        {
                                            LineSegs segs;
                                            if (!map.TryGetValue(wall, out segs))
                                            {
                                                segs = new LineSegs();
                                                map[wall] = segs;
                                            }
                                            segs.AddRange(lines);
                                            // Free-standing walls also contribute their free end
                                            // cap for the matched side, when one exists.
                                            if (wall.IsFreeStanding())
                                            {
                                                LineSeg freeEnd = wall.GetFreeEndCap(side);
                                                if (freeEnd != null)
                                                    segs.Add(freeEnd);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        LineSegs segs;
                                        if (!map.TryGetValue(wall, out segs))
                                        {
                                            segs = new LineSegs();
                                            map[wall] = segs;
                                        }
                                        segs.Add(adjacentSideLineSeg);
                                        if (wall.IsFreeStanding())
                                        {
                                            LineSeg freeEnd = wall.GetFreeEndCap(side);
                                            if (freeEnd != null)
                                                segs.Add(freeEnd);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return map;
        }
        /// <summary>
        /// Starts from the whole edge. For each deductible opening, every current section is
        /// replaced by what remains after removing that opening. Walking backward keeps the pieces
        /// just appended at the end from being revisited in the same pass. Returns null when
        /// nothing is left.
        /// </summary>
        private LineSegs DeductOpeningsFromEdge(LineSeg edge, PointD normEdgeVec, IEnumerable<WallOpening> openings, WallBase wall, int side, double floorElev)
        {
            LineSegs sectionsToDeductFrom = new LineSegs();
            sectionsToDeductFrom.Add(edge);
            foreach (var opening in openings)
            {
                if (opening.DeductOpening)
                {
                    for (int i = sectionsToDeductFrom.Count - 1; i >= 0; --i)
                    {
                        LineSeg sectionToDeductFrom = sectionsToDeductFrom[i];
                        sectionsToDeductFrom.RemoveAt(i);
                        LineSegs subSections = DeductOpeningFromEdge(opening, sectionToDeductFrom, normEdgeVec, wall, side, floorElev);
                        if (subSections != null)
                            sectionsToDeductFrom.AddRange(subSections);
                    }
                }
            }
            return sectionsToDeductFrom.Any() ? sectionsToDeductFrom : null;
        }
        private LineSegs DeductOpeningFromEdge(WallOpening opening, LineSeg edge, PointD normEdgeVec, WallBase wall, int side, double floorElev)
        {
            // Only openings whose surface line starts at the given elevation (EQ tolerance) are
            // cut out. Any other opening leaves the edge unchanged.
            LineSeg openingSeg = opening.GetSurfaceLine(wall, side);
            if (openingSeg.P0.Z.EQ(floorElev))
            {
                // Have to make sure the opening's seg is in the same direction as the edges so as to not invert the
                // snap result. GetSnapPointOrClosestEndPoint does not garauntee certain edges up front
                PointD openingNorm = openingSeg.GetVectorXY();
                openingNorm = openingNorm.NormalizeXY();
                if (openingNorm.IsOpposite(normEdgeVec))
                {
                    // Edges are reversed
                    openingSeg = openingSeg.Reverse();
                }
                // The opening ends become parameters along the edge, where 0 is edge.P0 and 1 is
                // edge.P1.
                double edgeP0t = edge.SnapT(openingSeg.P0);
                double edgeP1t = edge.SnapT(openingSeg.P1);
                // An opening covering the whole edge removes it. On an edge from 0 to 100, an
                // opening from 30 to 60 gives t values 0.3 and 0.6, which leaves 0 to 30 and 60 to
                // 100.
                if (edgeP0t.LE(0.0) && edgeP1t.GE(1.0))
                    return null;
                if (edgeP0t.GE(0.0) && edgeP0t.LE(1.0))
                {
                    var subSegments = new LineSegs();
                    if (edgeP0t.EQ(0.0))
                    {
                        subSegments.Add(new LineSeg(openingSeg.P1, edge.P1));
                    }
                    else
                    {
                        subSegments.Add(new LineSeg(edge.P0, openingSeg.P0));
                        if (edgeP1t.LT(1.0))
                            subSegments.Add(new LineSeg(openingSeg.P1, edge.P1));
                    }
                    return subSegments;
                }
                // Here the opening starts before the edge and ends inside it. An opening from -10
                // to 40 gives t values -0.1 and 0.4, which leaves 40 to 100. An opening entirely
                // past the edge falls through and keeps the edge whole.
                if (edgeP1t.GT(0.0) && edgeP1t.LE(1.0))
                {
                    var subSegments = new LineSegs();
                    subSegments.Add(new LineSeg(openingSeg.P1, edge.P1));
                    return subSegments;
                }
            }
            LineSegs offsets = new LineSegs();
            offsets.Add(edge);
            return offsets;
        }
        /// <summary>
        /// Projects both area edge endpoints onto the wall line, clamping them to the wall ends.
        /// </summary>
        private LineSeg GetTouchingWallLineSeg(LineSeg wallEdge, LineSeg edge)
        {
            PointD snapP0 = GetSnapPointOrClosestEndPoint(wallEdge, edge.P0);
            PointD snapP1 = GetSnapPointOrClosestEndPoint(wallEdge, edge.P1);
            return new LineSeg(snapP0, snapP1);
        }
        private PointD GetSnapPointOrClosestEndPoint(LineSeg lineSeg, PointD point)
        {
            // A projection inside [0,1] gives the point on the segment. Outside it, the nearer
            // endpoint by squared distance is used instead. For example, t = 1.3 snaps to P1.
            double t = lineSeg.SnapT(point);
            if (t.Range0_1())
                return lineSeg.GetPointByT(t);
            return lineSeg.P0.DistanceSquared(point) < lineSeg.P1.DistanceSquared(point) ? lineSeg.P0 : lineSeg.P1;
        }

        private const double FLOOD_LINE_INCREMENT_METRIC = 750;
        private const double FLOOD_LINE_INCREMENT_STANDARD = 762;
        /// <summary>
        /// Built once at type initialization. The constructor shares it among all instances.
        /// </summary>
        private static readonly TypeIDs _typeIDs = InitTypeIDs();
        private AffectedAreaType _areaType;
    }
}
