using Sketch.CoreEnumerations;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using static Sketch.Sys.PolygonIntersect;

namespace Sketch.Busi
{
    /// <summary>
    /// A Free 2D drawing Edit Primitive that can be used to define
    /// location of an AffectedArea
    /// </summary>
    public class AffectedAreaPrim : EditPrimitive, IMeasurable
    {
        public bool IsCeiling { get; set; }

        Polygon _poly = new Polygon();
        /// <summary>
        /// Stays at the error value until a mouse point is supplied, and measurements are
        /// suppressed until then.
        /// </summary>
        PointD _mousePt = PointD.Error; ///< Last mouse pt (cursor)
        bool _isRectangleMode;


        public AffectedAreaPrim(SKT_EP_TYPE type, Document document)
            : base(type, document)
        {
        }

        /// <summary>
        /// Adds the specified point to the polygon.
        /// </summary>
        /// <param name="point">The point.</param>
        public void AddPoint(Sketch.Sys.PointD point)
        {
            _poly.AddPoint(point);
        }

        /// <summary>
        /// Gets the polygon of the custom shape
        /// </summary>
        /// <returns>A copy of the polygon of the custom shape </returns>
        public Polygon GetPolygon()
        {
            return new Sketch.Sys.Polygon(_poly);
        }

        /// <summary>
        /// Sets the polygon of the custom shape
        /// </summary>
        public void SetPolygon(Polygon poly)
        {
            _poly = new Sketch.Sys.Polygon(poly);
        }

        /// <summary>
        /// Create AffectedAera instances inside each room that intersects
        /// with polygon of this EditPrimitive
        /// </summary>
        /// <param name="level"></param>
        /// <param name="areas"></param>
        /// <returns></returns>
        public IEnumerable<Room> CreateAffectedShapes(Level level, out List<AffectedArea> areas)
        {
            // Sector rooms are excluded, so an area is never clipped to a sector.
            IEnumerable<Room> rooms = level.GetRoomsNoSectors();
            Dictionary<Room, Polygons> new_ints = new Dictionary<Room, Polygons>();
            areas = new List<AffectedArea>();

            //
            // 1. Collect all intersections between affected shape and room polygons.
            //

            //foreach room
            foreach (Room r in rooms)
            {
                Polygons ints = new Polygons();
                Polygon rp = r.GetPolygon();

                PolyIntFlag flag;

                // The drawn outline is clipped to the room in XY; the flag says whether one
                // polygon is mostly inside the other, which adds the whole shape rather than its
                // pieces.
                _poly.IntersectXY(rp, ints, out flag);

                // The drawn shape lies within this room, so the whole shape becomes the room's
                // area.
                if (flag == PolyIntFlag.PIF_A_INSIDE_B ||
                    flag == PolyIntFlag.PIF_A_INSIDE_B_PT_ON_SIDE)
                {
                    ints.Add(_poly);
                }
                else if (flag == PolyIntFlag.PIF_B_INSIDE_A ||
                        flag == PolyIntFlag.PIF_NO_INTERSECT)
                {
                    // The room lies within the shape, or the two share no area, so the full room
                    // polygon is used.
                    ints.Add(rp);
                }
                //**add to the list
                new_ints[r] = ints;
            }

            //
            // 2. Create AffectedArea instances and append them to Room/Level hierarchy
            //
            bool del_all = false;
            // All rooms are processed in one pass; a single overlap with an existing area stops
            // the loop.
            foreach (KeyValuePair<Room, Polygons> pair in new_ints)
            {
                foreach (Polygon p in pair.Value)
                {
                    List<AffectedArea> shapes;
                    AddAreaToRoomFloor(p, pair.Key, out shapes);

                    if (shapes != null)
                    {
                        areas.AddRange(shapes);
                    }
                    else
                    {
                        // One rejected polygon cancels the whole operation, so areas are not left
                        // added to only some rooms.
                        del_all = true;
                        break;
                    }
                }

                if (del_all)
                    break;
            }


            if (del_all)
            {
                // Areas already added to the level in this call are deleted in reverse order,
                // leaving the level as it was before.
                for (int i = areas.Count - 1; i >= 0; i--)
                {
                    level.DeleteChild(areas[i]);
                }
                areas.Clear();
            }

            // Every room on the level is returned, including rooms that got no area, whether or
            // not the operation was rolled back.
            return new_ints.Keys;
        }

        /// <summary>
        /// Creates a new affected area and fills in the room's floor where the passed
        /// point is inside the room.
        /// </summary>
        /// <param name="level">Current level of the building.</param>
        /// <param name="point">The point to indicate to fill a room.</param>
        /// <param name="areas">Affected list of list of areas.</param>
        /// <returns></returns>
        public Room FillRoomAtPointWithAffectedShape(Level level, PointD point, out List<AffectedArea> areas)
        {
            IEnumerable<Room> rooms = level.GetRoomsNoSectors();

            Room room = null;
            Polygon roomPoly = null;
            areas = null;

            // The first room containing the point wins; with overlapping rooms, later ones are
            // never filled.
            foreach (Room r in rooms)
            {
                Polygon p = r.GetPolygon();

                if (p.IsPtInside(point))
                {
                    room = r;
                    roomPoly = p;
                    break;
                }
            }

            // The areas list stays null when no room contains the point, or when the fill is
            // rejected as an overlap.
            if (room != null)
            {
                AddAreaToRoomFloor(roomPoly, room, out areas);
                return room;
            }

            return null;
        }

        #region IMeasurable Interface
        /// <summary>
        /// Gets the measurements.
        /// </summary>
        /// <param name="is3d">if set to <c>true</c> [is3d].</param>
        /// <param name="mousePoint">The mouse point.</param>
        /// <param name="isRectangleMode">if set to <c>true</c> [is rectangle mode].</param>
        public void GetMeasurements(bool is3d, PointD mousePoint, bool isRectangleMode)
        {
            _measurements.Clear();
            _mousePt = mousePoint;
            _isRectangleMode = isRectangleMode;

            // The first sets argument of zero starts the measurement IDs at edge 0.
            if (GetMeasurements(_measurements, 0, is3d))
                _measurements.Update();
        }

        /// <summary>
        /// Gets the current measurements3d.
        /// </summary>
        /// <returns></returns>
        public Measurements GetCurrMeasurements3d()
        {
            return _measurements;
        }

        /// <summary>
        /// Shoulds the display measurements.
        /// </summary>
        /// <returns></returns>
        public bool ShouldDisplayMeasurements()
        {
            return _measurements.Count > 0;
        }

        /// <summary>
        /// Gets the measurements.
        /// </summary>
        /// <param name="mmts">The MMTS.</param>
        /// <param name="sets">The sets.</param>
        /// <param name="is3D">if set to <c>true</c> [is3 d].</param>
        /// <returns></returns>
        public bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            if (this._mousePt.IsError())
                return false;

            if (_poly.Count < 1)
                return false;

            // Rectangle mode shows only two sides, the width and height of the box from the first
            // point to the cursor.
            if (_isRectangleMode)
            {
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_BREAK, is3D, _doc));
                mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_A_IN, is3D, _doc));
            }
            else
            {
                // Adds one measurement per fixed edge, with the edge index used as the measurement
                // ID; the last ID is the live edge from the final point to the cursor.
                for (int i = 0; i < _poly.Count - 1; ++i)
                {
                    mmts.Add(new LinearMeasurement(this, (MSR_TYPE)i, is3D, _doc));
                }

                mmts.Add(new LinearMeasurement(this, (MSR_TYPE)(_poly.Count - 1), is3D, _doc));
            }

            return true;
        }

        /// <summary>
        /// Gets the measurement dimensions.
        /// </summary>
        /// <param name="mmt">The MMT.</param>
        /// <param name="pt0">The pt0.</param>
        /// <param name="pt1">The pt1.</param>
        /// <returns></returns>
        public bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
        {
            pt0 = pt1 = PointD.Origin;
            if (mmt == null)
                return false;

            if (this._mousePt.IsError())
                return false;

            if (_poly.Count < 1)
                return false;

            int i = (int)mmt.GetID();

            if (_isRectangleMode)
            {
                if (i < 0 || i > 1)
                    return false;

                // The rectangle is the XY box of the segment from the first point to the cursor,
                // and measurements 0 and 1 are two of its sides.
                LineSeg l = new LineSeg(_poly[0], _mousePt);
                BoundingCube b = l.GetBoundingCube();
                Polygon p = b.GetPolygonXY(0.0);
                LineSeg side = (LineSeg)p.GetSide(i);

                pt0 = side.P0;
                pt1 = side.P1;
            }
            else
            {
                // IDs below Count-1 map to fixed polygon edges; ID Count-1 is the rubber-band edge
                // to the cursor, so three points give IDs 0, 1 and 2.
                if (i < _poly.Count - 1)
                {
                    LineSeg side = (LineSeg)_poly.GetSide(i);
                    pt0 = side.P0;
                    pt1 = side.P1;
                }
                else if (i == _poly.Count - 1)
                {
                    pt0 = _poly.LastPoint;
                    pt1 = _mousePt;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the measurement vector.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="pt">The point.</param>
        /// <param name="vec">The vec.</param>
        /// <returns></returns>
        public bool GetAngularMeasurement(MSR_TYPE id, out PointD pt, out PointD vec)
        {
            pt = vec = PointD.Origin;
            return false;
        }

        /// <summary>
        /// Gets the linear arc measurement.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="arcInfo">The arc information.</param>
        /// <param name="dispFlags">The disp flags.</param>
        /// <returns></returns>
        public bool GetLinearArcMeasurement(MSR_TYPE id, ref Arc arcInfo, ref uint dispFlags)
        {
            return false;
        }

        #endregion  // IMeasurable Interface

        /// <summary>
        /// Adds the floor areas and returns a list of areas added.
        /// </summary>
        /// <param name="poly">Orignal polygon of a widget.</param>
        /// <param name="room">The current level's room.</param>
        /// <param name="shapes">List of areas added.</param>
        private void AddAreaToRoomFloor(Polygon poly, Room room, out List<AffectedArea> shapes)
        {
            List<AffectedArea> invalidAreas;
            // A polygon overlapping an existing area of the same kind is refused, and the caller
            // receives null shapes.
            if (!ValidateAffectedArea(poly, room.GetLevel(), out invalidAreas))
            {
                shapes = null;
                return;
            }

            shapes = new List<AffectedArea>();

            // Floor polygons are stored with an upward normal, so a polygon drawn clockwise is
            // reversed in place.
            if (poly.GetSurfaceNormal().Z < 0.0)
            {
                poly.Reverse();
            }

            if (!IsCeiling)
            {
                AffectedArea area = room.GetLevel().AddChildObject<AffectedArea>();
                area.SetContainObject(room);
                area.SetInteriorPolygon(poly);
                area.AreaType = AffectedAreaType.Floor;
                shapes.Add(area);
            }
            else
            {
                AddAreaToRoomCeiling(poly, room, shapes);
            }
        }
        private void AddAreaToRoomCeiling(Polygon poly, Room room, List<AffectedArea> shapes)
        {
            // Tray ceilings are skipped, so no ceiling areas are created for them and the shapes
            // list stays empty.
            if (room.CeilingType == CeilingTypeID.TRAY_CEILING)
                return;

            // The outline and each ceiling face are flattened to Z=0, so they are compared purely
            // in plan view.
            Polygon trans = new Polygon(poly);
            trans.SetZs(0.0);
            Polygons ceilingPolys = AffectedArea3dPrim.GetCeilingPolygons(room);
            foreach(Polygon ceilingPoly in ceilingPolys) {
                Polygon trans2 = new Polygon(ceilingPoly);
                trans2.SetZs(0.0);
                // The plane comes from the unflattened face, so the clipped pieces can later be
                // lifted back onto the sloped ceiling.
                PlaneEq plane = ceilingPoly.CalcPlaneEquation();
                BoundingCube bcFloor = trans.GetBoundingCube();
                BoundingCube bcCeiling = trans2.GetBoundingCube();
                // The cheap bounding-box test skips the polygon intersection for faces that cannot
                // overlap.
                bool valInts = bcFloor.OverlapsXY(ref bcCeiling, 0.0, true);
                if (valInts)
                {
                    Polygons intPolys = PolygonsEpsilon.IntersectAllPolysXY(trans, trans2, Sketch.Interface.Extras.SktMath.DBL_EPSILON);
                    foreach (Polygon newPoly in intPolys)
                    {
                        // The piece is projected onto its face's plane and then stored without
                        // further projection, keeping the sloped height.
                        newPoly.ProjectZToPlane(plane);
                        if (newPoly.GetSurfaceNormal().Z < 0.0)
                        {
                            newPoly.Reverse();
                        }

                        AffectedArea area = room.GetLevel().AddChildObject<AffectedArea>();
                        area.SetContainObject(room);
                        area.AreaType = AffectedAreaType.Ceiling;
                        area.SetInteriorPolygonNoProjection(newPoly);
                        shapes.Add(area);
                    }
                }
            }
        }


        /// <summary>
        /// Validates the affected area (mainly used by Delete on demand mode).
        /// </summary>
        /// <param name="poly">The poly.</param>
        /// <param name="level">The level.</param>
        /// <returns></returns>
        public bool ValidateAffectedArea(Polygon poly, Level level, out List<AffectedArea> invalidAAs)
        {
            invalidAAs = new List<AffectedArea>();
            bool valid = true;

            if (level == null)
                return false;

            // Fewer than three points is not an area and is rejected, so callers treat it like an
            // overlap.
            if (poly.Count < 3)
                return false;

            IEnumerable<AffectedArea> aa = level.ChildrenOfType<AffectedArea>();
            // The candidate and the existing areas go through the same flop matrix, so the XY
            // overlap test compares them in one frame.
            Mat4 flopBack = poly.GetFlopXYMatrix();
            Polygon test = new Polygon(poly);
            test.Transform(flopBack);

            foreach (var area in aa)
            {
                // Only areas of the same kind as this primitive, ceiling or floor, count as
                // overlaps; a floor area may sit under a ceiling area.
                AffectedAreaType cmp = IsCeiling ? AffectedAreaType.Ceiling : AffectedAreaType.Floor;
                if (area.AreaType == cmp)
                {
                    Polygon test2 = ((Shape)area).Poly;
                    test2.Transform(flopBack);
                    BoundingCube bc1 = test.GetBoundingCube();
                    BoundingCube bc2 = test2.GetBoundingCube();
                    bool valInts = bc1.OverlapsXY(ref bc2, 0.0, true);

                    if (valInts)
                    {
                        // Any intersection piece within the 1e-3 tolerance marks the existing area
                        // as conflicting; every conflict is collected, not only the first.
                        Polygons intPolys = PolygonsEpsilon.IntersectAllPolysXY(test, test2, 1e-3);
                        if (intPolys.Count > 0)
                        {
                            valid = false;
                            invalidAAs.Add(area);
                        }
                    }
                }
            }

            return valid;
        }
    }
}
