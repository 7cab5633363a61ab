/*
 * Rebuilds a level's wall, room, roof and exterior surface geometry after edits, and builds room
 * outlines from their ordered walls. UpdateSurfaces is the entry point: dirty walls and their
 * vertices lead to wall surfaces being recomputed, then the affected rooms get new interior
 * polygons and their stairs, decks or ceilings are updated, followed by railings, sectors, roofs,
 * snap records and exterior surfaces. The room polygon methods walk a room's walls through the
 * room's GetFirstWallID/GetNextWallID sequence and look up vertices on this level, falling back to
 * a second level when one is passed. The RIR methods collect vertex points and test them against
 * room interior polygons, adding validation errors to a document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using System.Threading.Tasks;

namespace Sketch.Busi
{
    public partial class Level : Group, IHasGroup, ICanHostShape, IHasPolygon
    {
        public void UpdateSurfaces(bool resetDirty, bool updateAll, bool roundSlopeLength, bool updateFraming, bool updateRoofSurfaces)
        {
            // A level with no children has no walls or rooms to update, so every later pass is
            // skipped.
            if (!HasChildren())
                return;
            //create wall suface polys.
            //above ground fixed arced walls and folded walls are used as 2d shadows to be displayed on lower levels
            //this must be done for any dirty wall and any wall above that is attached to a dirty
            //wall because surfaces could be affected by differing exterior materials, storey levels under roofs, changing floor heights

            Walls walls = new Walls(this.GetWalls(true));
            // For documents whose BuildNumber is below 1900, walls are reordered by
            // ComparePreviousReadOrder, which sets the order of every later pass over them.
            if ((int)BuildNumber < 1900)
                walls.Sort(Base.ComparePreviousReadOrder);

            // Collects the wall bases whose shared snap record IDs are rebuilt near the end of the
            // method.
            WallBases wallBases = new WallBases();

            // With updateAll, every wall is marked dirty, so each later pass that checks Dirty
            // treats all walls as changed.
            if (updateAll)
            {
                foreach (Wall wall in walls)
                    wall.Dirty = true;
                wallBases = new WallBases(walls);
            }
            else
            {
                foreach (Wall wall in walls)
                {
                    if (wall.Dirty)
                        wallBases.Add(wall);
                }
            }
            // Wall bases hosted by StdRoof2 roofs are always added, whether or not they are dirty.
            foreach (StdRoof2 roof in this.ChildrenOfType<StdRoof2>())
            {
                wallBases.AddRange(roof.ChildrenOfType<WallBase>());
            }


            HashSet<SktID> vertList1;
            HashSet<SktID> roomList;

            vertList1 = new HashSet<SktID>();
            roomList = new HashSet<SktID>();

            // Only dirty walls of TypeID.Wall have their raw surfaces reset and both end vertices
            // queued. The rooms on both sides of every dirty wall are queued, so roomList can hold
            // invalid IDs for a side with no room.
            foreach (Wall wall in walls)
            {
                if (wall.Dirty)
                {
                    if (wall.IsA(TypeID.Wall))
                    {
                        wall.InitRawSurfaces(false);
                        vertList1.Add(wall.V0);
                        vertList1.Add(wall.V1);
                    }
                    roomList.Add(wall.Room0);
                    roomList.Add(wall.Room1);
                }
            }

            //set up wall surface rawPoly from wall verts
            HashSet<SktID> staircaseIDs = new HashSet<SktID>();
            HashSet<SktID> railingIDs = new HashSet<SktID>();

            // Surfaces are rebuilt per vertex, not per wall, so walls that are not dirty but meet
            // a dirty wall at a shared vertex also get corrected mitred surfaces. Vertices that no
            // longer resolve are skipped.
            foreach (SktID id3 in vertList1)
            {
                LevelVertex v = this.GetByID<LevelVertex>(id3);
                if (v != null)
                {
                    IEnumerable<Wall> wallList3 = v.GetWalls();
                    UpdateWallSurfaces uws = new UpdateWallSurfaces(id3, wallList3);
                    uws.UpdateSurfaces();

                    //loop through vertex walls to see which need to be dirty & dirty their rooms
                    foreach (Wall wall2 in wallList3)
                    {
                        // Staircase walls at a touched vertex queue both of their rooms, so those
                        // staircases are reshaped in the room pass below.
                        if (wall2.IsA(TypeID.StaircaseWall))
                        {
                            staircaseIDs.Add(wall2.ID);
                            roomList.Add(wall2.Room0);
                            roomList.Add(wall2.Room1);
                        }
                        // Every wall at a touched vertex that passes IsA(TypeID.Wall) has its
                        // railing rebuilt after the rooms are updated.
                        if (wall2.IsA(TypeID.Wall))
                            railingIDs.Add(wall2.ID);
                    }
                }
            }

            //loop through all walls setting wall surface as valid or invalid
            foreach (Wall wall in walls)
            {
                if (wall.Dirty)
                {
                    // Each wall has two faces, indexes 0 and 1. Any face whose recomputed surface
                    // fails IsSurfaceValid is removed.
                    if (wall.IsA(TypeID.Wall, false))
                    {
                        for (int faceI = 0; faceI < 2; faceI++)
                        {
                            if (!wall.IsSurfaceValid(faceI))
                                RemoveInvalidWallSurface(wall, faceI);
                        }
                    }
                    // Dirty is cleared only after the vertex and surface-validity passes, because
                    // both of them select walls by the flag.
                    if (resetDirty)
                        wall.Dirty = false;
                }
            }

            // Dirty rooms are added even when none of their walls changed. Because roomList is a
            // HashSet, each room is processed once.
            foreach (Room room in GetRooms(true))
            {
                if (room.Dirty)
                    roomList.Add(room.ID);
            }

            // 9.2.9 Task: update interior (room) polygons as multi threaded operation
            Parallel.ForEach(roomList, groupID =>
            {
                // Invalid IDs come from wall sides that have no room. They, and IDs that do not
                // resolve to a Room, are skipped.
                if (!groupID.IsValid())
                    return;

                Room group2 = this.GetByID<Base>(groupID) as Room;
                if (group2 == null)
                    return;

                Polygon poly;
                // With tempDoc false, a sector's centre polygon is also stored by
                // GetRoomInteriorPolygon. For other rooms it comes from OrderWalls and
                // InteriorPolygon. Either way the result is then set on the room again here.
                GetRoomInteriorPolygon(out poly, groupID, null, false);
                group2.SetInteriorPolygon(poly);
            });

            // Runs only after Parallel.ForEach has returned, which happens once every iteration
            // has finished. So each room's interior polygon is already set when stair shapes, deck
            // framing and ceilings are updated from it.
            foreach (SktID id2 in roomList)
            {
                if (id2.IsValid())
                {
                    Room group3 = this.GetByID<Room>(id2);
                    if (group3 != null)
                    {
                        //set stair shape and interior polygon
                        if (group3.IsA(TypeID.Staircase))
                        {
                            // A staircase first updates its own shape. The walls of the room
                            // beneath it are then moved to match.
                            Staircase stair = (Staircase)group3;
                            stair.UpdateShape();
                            //move walls if required
                            group3.UpdateRoomUnderStaircaseWalls(stair);
                        }
                        else if (group3.IsA(TypeID.Deck, false))
                            ((Deck)group3).UpdateFraming();
                        else
                            group3.UpdateCeiling();


                        // Every queued room, whatever its type, gets the IDs of the staircase
                        // walls collected at the touched vertices.
                        group3.UpdateStaircaseWalls(staircaseIDs);

                        // A custom roof attached to a changed room is marked dirty so that later
                        // roof updates pick it up.
                        if (group3.CustomRoofAttached.IsValid())
                        {
                            Base roof = this.GetByID<Base>(group3.CustomRoofAttached);
                            if (roof != null)
                                roof.Dirty = true;
                        }

                        if (resetDirty)
                            group3.Dirty = false;
                    }
                }
            }

            // Railings are set up after the room pass. IDs whose wall no longer resolves are
            // skipped by the null-conditional call.
            foreach (SktID id1 in railingIDs)
            {
                Wall w = this.GetByID<Wall>(id1);
                w?.SetupRailing();
            }

            // Only sectors that are not vertical have their shapes rebuilt.
            foreach (Sector sector in this.ChildrenOfType<Sector>())
            {
                if (!sector.IsVertical)
                    sector.UpdateShape();
            }

            // Roof work runs only when requested. Surfaces are updated first, the framing drawing
            // cache is cleared if framing changed, and then the wire frames are rebuilt.
            if (updateRoofSurfaces)
            {
                //update roof surfaces
                Roof2.UpdateRoofSurfaces(this, roundSlopeLength, updateFraming, true, false);
                if (updateFraming)
                {
                    //need to clear roof framing drawing cache which is in the document file
                    //because changes may have been made which affect the framing slopes
                    //eg adding/removing valleys changes the type of rafters & change their slopes.
                    ClearRoofFramingDrawingCache();
                }
                RoofWireFrameGroup.UpdateRoofWireFrame(this, false);
                RoofWireFrame2.UpdateRoofSurfaces(this, updateFraming, true);
            }

            // Shared snap record IDs are cleared and rebuilt with the value 127.0 for each
            // collected wall base that is not disconnected. This includes the roof-hosted ones
            // added above.
            for (int i = 0; i < wallBases.Count; i++)
            {
                WallBase wb = wallBases[i];
                if (!wb.Disconnected)
                {
                    wb.ClearSharedSnapRecordIDs();
                    wb.BuildSharedSnapRecordIDs(127.0);
                }
            }

            // delete any exterior surfaces of non existent walls - do this for all exterior levels
            UpdateExteriorSurfaces();
        }

        /// <summary>
        /// First checks whether any level in the document is exterior, stopping at the first one
        /// found. If so, it gathers the ID of every wall base and every wall surface on every
        /// level, including walls under StdRoof2 roofs. It then strips from each exterior surface
        /// on each exterior level any shared snap record ID not found in that set.
        /// </summary>
        private void UpdateExteriorSurfaces()
        {
            // if this is an exterior level, need to check all exterior surfaces on this level and any exterior levels
            // above it to see if they are still valid, remove them if they are no longer connected to any exterior walls
            Levels exteriorLevels = new Levels(Document.GetAllLevels());
            bool haveExteriorLevels = false;
            foreach (Level level in exteriorLevels)
            {
                if (level.IsExteriorLevel)
                {
                    haveExteriorLevels = true;
                    break;
                }
            }
            if (haveExteriorLevels)
            {
                HashSet<SktID> allWallIDs = new HashSet<SktID>();
                // A local function so that both the roof-hosted and level-hosted wall bases feed
                // the same ID set.
                void AddIDs(IEnumerable<WallBase> levelWalls)
                {
                    foreach (WallBase wallBase in levelWalls)
                    {
                        allWallIDs.Add(wallBase.ID);
                        foreach (WallSurface surface in wallBase.GetWallSurfaces())
                        {
                            allWallIDs.Add(surface.ID);
                        }
                    }
                }

                foreach (Level level in exteriorLevels)
                {
                    //include walls attached to flat roofs &c
                    foreach (StdRoof2 roof in level.ChildrenOfType<StdRoof2>())
                        AddIDs(roof.ChildrenOfType<WallBase>());

                    AddIDs(level.ChildrenOfType<WallBase>());
                }
                foreach (Level level in exteriorLevels)
                {
                    if (level.IsExteriorLevel)
                    {
                        foreach (ExteriorSurface exterior in level.GetExteriorSurfaces())
                        {
                            SktIDs ext = exterior.SharedSnapRecordIDs;
                            // After a removal the list shifts left, so j and the count i both step
                            // back. For example, with ext = [a, b, c] and b missing: at j = 1, b
                            // is removed and j goes back to 0, so c (now at index 1) is checked
                            // next with i = 2.
                            for (int i = ext.Count, j = 0; j < i; j++)
                            {
                                if (!allWallIDs.Contains(ext[j]))
                                {
                                    ext.RemoveID(ext[j]);
                                    j--;
                                    i--;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The same field also supplies the Z of every corner in GetPolygon.
        /// </summary>
        public double FloorElev
        {
            get { return _floorElev; }
            set { _floorElev = value; }
        }

        /// <summary>
        /// Sectors, and any room when tempDoc is set, use the centre-line polygon from
        /// GetRoomCenterPolygon. That polygon is stored on the room only when tempDoc is false, so
        /// validation runs leave rooms untouched. Other rooms must first order their walls, and
        /// then their existing InteriorPolygon is returned. The result is true only for a polygon
        /// with at least 3 points.
        /// </summary>
        public bool GetRoomInteriorPolygon(out Polygon poly, SktID roomID, Level otherLevel, bool tempDoc)
                {
            poly = new Polygon();
            Room room = GetSafeChildByID<Room>(roomID, otherLevel);
            if (room.IsA(TypeID.Sector) | tempDoc)
            {
                if (!GetRoomCenterPolygon(roomID, otherLevel, poly))
                    return false;

                if (!tempDoc)
                    room.SetInteriorPolygon(poly);
            }
            else
            {
                if (!room.OrderWalls(otherLevel))
                    return false;

                poly = room.InteriorPolygon;
            }
            return poly.Count >= 3;
        }

        /// <summary>
        /// Returns a fixed square centred on the origin, reaching ±3810000.0 in X and Y, with every
        /// corner at this level's floor elevation. The corners run counter-clockwise from (−, −)
        /// when viewed with Y up.
        /// </summary>
        public Polygon GetPolygon()
        {
            Polygon poly = new Polygon();
            PointDs points = new PointDs();

            points.Add(new PointD(-3810000.0, -3810000.0, _floorElev));
            points.Add(new PointD(3810000.0, -3810000.0, _floorElev));
            points.Add(new PointD(3810000.0, 3810000.0, _floorElev));
            points.Add(new PointD(-3810000.0, 3810000.0, _floorElev));

            poly.AddPoints(points);
            return poly;
        }


        //From the top down
        public T GetSafeChildByID<T>(SktID id, Level pOtherLevel) where T : Base
        {
            //first, search this level
            T child = this.GetByID<T>(id);

            // The second level is searched only when this level has no match. With no second
            // level, a missing ID returns null.
            if (child == null)
            {
                //second, search the passed-in level
                if (pOtherLevel != null)
                    child = pOtherLevel.GetByID<T>(id);
            }
            return child;
        }

        /// <summary>
        /// Measures the direct children whose exact type is in the first list. When this level has
        /// none, it falls back to the current paste type. For a wall-opening paste, it uses the
        /// openings of the level's first wall when that wall passes IsA(TypeID.Wall), or the
        /// level's own openings when there are no walls. Every child is measured with
        /// UInt32.MaxValue as its sets, and the method returns true in all cases.
        /// </summary>
        public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
        {
            TypeIDs types = new TypeIDs(TypeID.StdRoof2, TypeID.Wall, TypeID.StaircaseWall, TypeID.RailingWall,
                TypeID.Sector, TypeID.RefLine, TypeID.RoofWireFrameGroup, TypeID.RoofWireFrame,
                TypeID.RoofWireFrame2, TypeID.ExteriorSurface, TypeID.Fence);

            TypeIDs types2 = new TypeIDs(TypeID.Wall, TypeID.StaircaseWall, TypeID.RailingWall);

            Base firstChild = GetFirstChildOfExactTypes<Base>(types);

            //9.1.1 Changed: Paste apply to walls fix: we need to explicitly include the wall with wall openings on paste (copy/cut & paste)
            IEnumerable<Base> children = ChildrenOfExactTypes<Base>(types);
            if (firstChild == null)
            {
                PasteInfo pi = Document.GetPasteInfo();
                if (pi != null)
                {
                    if (pi.PasteType != TypeID.WallOpening)
                    {
                        types.Clear();
                        types.Add(pi.PasteType);
                        children = ChildrenOfExactTypes<Base>(types);
                    }
                    else
                    {
                        types.Clear();
                        types.Add(TypeID.WallOpening);
                        Base firstWall = GetFirstChildOfExactTypes<Base>(types2);
                        if (firstWall == null)
                            children = ChildrenOfExactTypes<Base>(types);
                        else if (firstWall.IsA(TypeID.Wall))
                            children = ((Wall)firstWall).ChildrenOfExactTypes<Base>(types);
                    }
                }
            }

            foreach (Base child in children)
            {
                // Sectors with hidden measurements, and sectors or sector walls of the
                // PI_TYPE_TREE element type, add nothing.
                if (child.IsA(TypeID.Sector))
                {
                    Sector sector = (Sector)child;
                    if (sector.IsHideMeasurements())
                        continue;
                    if (sector.PIElementType == PI_TYPE_TREE)
                        continue;
                }
                else if (child.IsA(TypeID.SectorWall))
                {
                    Sector sector = ((SectorWall)child).GetSector();
                    if (sector != null && sector.PIElementType == PI_TYPE_TREE)
                        continue;
                }
                else if (child.IsA(TypeID.RoofWireFrameGroup))
                {
                    // A roof wire-frame group measures each of its RoofWireFrame lines, then falls
                    // through to measure itself as well.
                    foreach (RoofWireFrame roofLine in child.ChildrenOfType<RoofWireFrame>())
                    {
                        roofLine.GetMeasurements(mmts, UInt32.MaxValue, is3D);
                    }
                }

                child.GetMeasurements(mmts, UInt32.MaxValue, is3D);
            }

            return true;
        }

        /// <summary>
        /// Looks for a wall among v1's walls that has both vertex IDs, and does nothing if none is
        /// found. The wall is unlinked from both vertices, whose other walls are marked dirty. It
        /// is then removed from the rooms on both of its sides, skipping a side whose ID does not
        /// resolve, before the wall is deleted.
        /// </summary>
        private void RemoveSmallWall(LevelVertex v1, LevelVertex v2)
        {
            SktID v0i, v1i;
            Wall wall = null;
            bool found = false;


            foreach (Wall w in v1.GetWalls())
            {
                wall = w;
                if (wall.HasVertexIDs(v1.ID, v2.ID))
                {
                    found = true;
                    break;
                }
            }
            if (!found)
                return;

            SktID smID = wall.ID;
            v1.RemoveWallID(smID);
            v2.RemoveWallID(smID);
            v1.SetWallsDirty();
            v2.SetWallsDirty();

            v0i = wall.Room0;
            v1i = wall.Room1;


            Room room = GetByID<Room>(v0i);
            room?.DeleteWallID(smID);
            room = GetByID<Room>(v1i);
            room?.DeleteWallID(smID);

            DeleteByID(smID);
        }

        //get a wall that is common to wall and vertex
        public SktID GetConnectingWall(Wall wall, LevelVertex vert)
        {
            // Returns the default ID if either of the wall's end vertices cannot be found on this
            // level. Otherwise the wall shared with the vertex at V0 is preferred, and V1 is tried
            // only when that result is invalid.
            LevelVertex wv0 = GetByID<LevelVertex>(wall.V0), wv1 = GetByID<LevelVertex>(wall.V1);
            if (wv0 == null || wv1 == null)
                return default(SktID);
            SktID testID = vert.GetConnectingWall(wv0);

            if (testID.IsValid())
                return testID;
            testID = vert.GetConnectingWall(wv1);
            return testID;
        }

        public int TempOrderData { get; set; }

        /// <summary>
        /// Only the first wall ID on the vertex that resolves to a Wall is checked. The answer is
        /// whether that wall passes IsA(TypeID.SectorWall, false), and false if none resolves.
        /// </summary>
        public bool IsConnectedToSectorWall(LevelVertex testVert)
        {
            Wall wall = null;
            for (int i = testVert.Count, j = 0; j < i && wall == null; j++)
            {
                SktID wallID = testVert.GetWallID(j);
                wall = GetByID<Wall>(wallID);
            }
            if (wall == null)
                return false;

            return wall.IsA(TypeID.SectorWall, false);
        }

        /// <summary>
        /// Points are written at consecutive indexes from 0, so tempVertPoints and tempVertIDs stay
        /// aligned; vertices on sector walls are left out. With sharedIDs, the rooms on both sides
        /// of every wall, invalid ones included, are added once each to ignoreRoomIDs.
        /// </summary>
        public void GetTempRIRVertices(GeomD tempVertPoints, SktIDs tempVertIDs, SktIDs ignoreRoomIDs, bool sharedIDs)
        {
            int i = 0;
            foreach (LevelVertex vert in GetVerts())
            {
                if (!IsConnectedToSectorWall(vert))
                {
                    PointD p = vert.Point;
                    tempVertPoints.SetPoint(i++, p);
                    tempVertIDs.Add(vert.ID);
                }
            }

            if (sharedIDs)
            {
                foreach (Wall wall in ChildrenOfType<Wall>())
                {
                    ignoreRoomIDs.AppendUnique(wall.Room0);
                    ignoreRoomIDs.AppendUnique(wall.Room1);
                }
            }
        }

        /// <summary>
        /// A level whose first room is a sector is never checked. Otherwise each room not ignored
        /// gets a temporary interior polygon that is not stored on the room, and every point is
        /// tested against it. The first point found inside adds a RoomInsideRoom error showing that
        /// polygon and point, then the method stops.
        /// </summary>
        public bool RIRValidateTempVertexPoints(Document validationDoc, GeomD tempVertPoints, SktIDs tempVertIDs, ICollection<SktID> ignoreRoomIDs, bool sharedIDs, bool strictlyInside)
        {
            // returns true if validation fails
            Room firstRoom = GetFirstChildOfType<Room>();
            if (firstRoom != null && firstRoom.IsA(TypeID.Sector))
                return false;

            foreach (Room room in GetRooms(true))
            {
                if (sharedIDs && ignoreRoomIDs.Contains(room.ID))
                    continue;

                Polygon poly;
                GetRoomInteriorPolygon(out poly, room.ID, null, true);
                for (int i = 0; i < tempVertPoints.Count; i++)
                {
                    PointD vertPoint = tempVertPoints[i];
                    if (poly.IsPtInside(vertPoint, strictlyInside))
                    {
                        ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.RoomInsideRoom, new Polygons {poly }, 
                            null, new PointDs {vertPoint },
                            RS.VALIDATION_ERROR_ROOM_INSIDE_ROOM);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Skips vertices on a wall-on-wall connection or on a sector wall in a room. With
        /// sharedIDs, the IDs of the vertices of any wall that touches an ignored room are blanked
        /// in place, so indexes still line up with vertPoints. Both lists are then rebuilt with
        /// only the valid entries. For example, IDs [a, b, c] where b is blanked become [a, c] with
        /// the matching points.
        /// </summary>
        public void GetRIRVertices(GeomD vertPoints, SktIDs vertIDs, ICollection<SktID> ignoreRoomIDs, bool sharedIDs)
        {
            int i = 0;
            foreach (LevelVertex vert in GetVerts())
            {
                if (!vert.IsConnectedToWallOnWall() && !vert.IsConnectedToSectorWallInRoom())
                {
                    PointD p = vert.Point;
                    vertPoints.SetPoint(i++, p);
                    vertIDs.Add(vert.ID);
                }
            }

            if (sharedIDs)
            {
                foreach (Wall wall in ChildrenOfType<Wall>())
                {
                    SktID r0id = wall.Room0;
                    SktID r1id = wall.Room1;
                    if (ignoreRoomIDs.Contains(r0id) || ignoreRoomIDs.Contains(r1id))
                    {
                        SktID v0id = wall.V0;
                        SktID v1id = wall.V1;

                        int index = vertIDs.IndexOf(v0id);
                        if (index >= 0)
                            vertIDs.SetID(index, default(SktID));
                        index = vertIDs.IndexOf(v1id);
                        if (index >= 0)
                            vertIDs.SetID(index, default(SktID));
                    }
                }

                SktIDs tempIDs = new SktIDs(vertIDs);
                GeomD tempPoints = new GeomD(vertPoints);
                vertPoints.Clear();
                vertIDs.Clear();
                int count = 0;
                for (int j = 0; j < tempIDs.Count; j++)
                {
                    if (tempIDs[j].IsValid())
                    {
                        PointD p = tempPoints[j];
                        vertPoints.SetPoint(count++, p);
                        vertIDs.Add(tempIDs[j]);
                    }
                }
            }
        }

        public bool RIRValidateVertexPoints(
                            GeomD vertPoints, SktIDs vertIDs, SktID destLevID, 
                            Document regDoc,
                            ICollection<SktID> ignoreRoomIDs, bool sharedIDs, Document validationDoc)
        {
            // Without sharedIDs, the check runs against this level's own rooms with an empty
            // ignore list and strictly-inside testing.
            if (!sharedIDs)
            {
                SktIDs temp1 = new SktIDs(); 
                return RIRValidateTempVertexPoints(validationDoc, vertPoints, vertIDs, temp1, false, true);
            }

            // A destination level that cannot be found in regDoc passes validation.
            Level level = regDoc.GetByID<Level>(destLevID);
            if (level == null)
            {
                return false;
            }

            foreach (Room room in level.GetRoomsNoSectors())
            {
                if (ignoreRoomIDs.Contains(room.ID))
                    continue;

                Polygon poly;
                // The polygon is always built as temporary. Each room ID is looked up on this
                // level first and on the destination level only when missing here, and the polygon
                // is never stored on the room.
                GetRoomInteriorPolygon(out poly, room.ID, level, true);
                for (int i = 0; i < vertPoints.Count; i++)
                {
                    PointD vertPoint = vertPoints[i];
                    if (poly.IsPtInside(vertPoint, true))
                    {
                        // Unlike the room-inside-room check, the RoomsOverlap error is given every
                        // vertex point, not just the one found inside.
                        PointDs ps = new PointDs();
                        for (int j = 0; j < vertPoints.Count; j++)
                        {

                            ps.Add(vertPoints[j]);
                        }

                        ValidationErrorDisplayInfo.Add(validationDoc, ValidationErrorType.RoomsOverlap, new Polygons { poly }, 
                            null, ps, RS.VALIDATION_ERROR_ROOMS_OVERLAP);
                        return true;
                    }
                }
            }

            return false;
        }

        #region room polygon methods

        /// <summary>
        /// Advances the room's wall sequence, starting again at the first wall when first is true,
        /// until a wall that is not free-standing is found. It returns null when the IDs run out or
        /// an ID does not resolve, which ends the caller's walk.
        /// </summary>
        Wall GetNextNonFreeStandingRoomWall(Room room, Level pOtherLevel, bool first)
        {
            SktID wallID;
            if (first)
                wallID = room.GetFirstWallID();
            else
                wallID = room.GetNextWallID();

            while (wallID.IsValid())
            {
                Wall wall = GetSafeChildByID<Wall>(wallID, pOtherLevel);
                if (wall == null)
                    return null;
                if (!wall.IsFreeStanding())
                    return wall;
                else
                    wallID = room.GetNextWallID();
            }
            return null;
        }

        /// <summary>
        /// Builds the polygon through the vertices shared by consecutive walls that are not
        /// free-standing. It starts at the vertex joining the first two such walls, then adds the
        /// far end of each following wall. Arced walls contribute the points of their centre arc.
        /// It fails if any wall or vertex is missing, if two consecutive walls share no vertex, or
        /// if fewer than 3 points result.
        /// </summary>
        public bool GetRoomCenterPolygon(SktID roomID, Level pOtherLevel, Polygon roomPoly)
        {
            roomPoly.Clear();
            Room room = GetSafeChildByID<Room>(roomID, pOtherLevel);
            if (room == null)
                return false;

            Wall nextWall;
            Wall lastWall = GetByID<Wall>(room.GetLastWallID());
            Wall wall1 = GetByID<Wall>(room.GetFirstWallID());
            // When both the first and the last walls are free-standing, the walk starts at the
            // first wall as it is. Otherwise the first wall that is not free-standing is found.
            if (wall1 != null && lastWall != null && wall1.IsFreeStanding() && lastWall.IsFreeStanding())
            {
                nextWall = wall1;
            }
            else
            {
                nextWall = GetNextNonFreeStandingRoomWall(room, pOtherLevel, true);
            }

            if (nextWall == null)
                return false;

            Wall wall2 = GetNextNonFreeStandingRoomWall(room, pOtherLevel, false);
            if (wall2 == null)
                return false;

            SktID vertID = nextWall.GetSharedVert(wall2);
            if (!vertID.IsValid())
                return false;
            LevelVertex vert = GetSafeChildByID<LevelVertex>(vertID, pOtherLevel);
            if (vert == null)
                return false;
            PointD p = vert.Point;
            if (nextWall.IsArcedWall)
            {
                Polygons arcCenter = nextWall.GetArcCenterPolys();
                if (arcCenter.Count > 0)
                    AddArcWallPtToRoomPoly(roomPoly, p, arcCenter);
                else
                    roomPoly.AddPoint(p);
            }
            else
                roomPoly.AddPoint(p);

            SktID lastVertID = vertID;
            while (wall2 != null)
            {
                // The far end is whichever vertex of the wall differs from the one just added. For
                // example, if wall2 runs from V0 = A to V1 = B and A was the last vertex, B is
                // added next.
                vertID = wall2.V0;
                if (vertID == lastVertID)
                    vertID = wall2.V1;
                LevelVertex vert2 = GetSafeChildByID<LevelVertex>(vertID, pOtherLevel);
                if (vert2 == null)
                    return false;
                p = vert2.Point;

                if (wall2.IsArcedWall)
                {
                    Polygons arcCenter = wall2.GetArcCenterPolys();
                    // For a later arced wall, a missing centre arc fails the whole polygon. For
                    // the starting wall it only falls back to the plain vertex point.
                    if (arcCenter.Count < 1)
                        return false;
                    AddArcWallPtToRoomPoly(roomPoly, p, arcCenter);
                }
                else
                    roomPoly.AddPoint(p);

                lastVertID = vertID;
                wall2 = GetNextNonFreeStandingRoomWall(room, pOtherLevel, false);
            }

            if (roomPoly.Count < 3)
                return false;

            return true;
        }

        /// <summary>
        /// Builds an outline from the outer side of each non-free-standing wall, in room order.
        /// Exterior walls contribute their exterior surface edge or arc points. Other walls
        /// contribute the first side of a surface polygon. The result has near-duplicate points
        /// within 1e-06 removed and must keep at least 3 points.
        /// </summary>
        public bool GetRoomExteriorPolygon(SktID roomID, Level pOtherLevel, Polygon roomPoly)
        {
            roomPoly.Clear();
            Room room = GetSafeChildByID<Room>(roomID, pOtherLevel);
            if (room == null)
                return false;

            //get first non free standing wall
            SktID wallID = room.GetFirstWallID();
            Wall wall = GetSafeChildByID<Wall>(wallID, pOtherLevel);
            if (wall == null)
                return false;
            // Unlike the centre polygon, a missing wall while skipping free-standing ones fails
            // the whole outline.
            while (wall.IsFreeStanding())
            {
                wallID = room.GetNextWallID();
                wall = GetSafeChildByID<Wall>(wallID, pOtherLevel);
                if (wall == null)
                    return false;
            }

            //get second non free standing wall
            wallID = room.GetNextWallID();
            Wall nextWall = GetSafeChildByID<Wall>(wallID, pOtherLevel);
            if (nextWall == null)
                return false;
            while (nextWall.IsFreeStanding())
            {
                wallID = room.GetNextWallID();
                nextWall = GetSafeChildByID<Wall>(wallID, pOtherLevel);
                if (nextWall == null)
                    return false;
            }

            SktID vertID = wall.GetSharedVert(nextWall);
            if (!vertID.IsValid())
                return false;
            LevelVertex vert = GetSafeChildByID<LevelVertex>(vertID, pOtherLevel);
            if (vert == null)
                return false;
            PointD p = vert.Point;

            int face;
            if (wall.IsExterior(out face))
            {
                WallSurface surface = wall.GetSurface(face);
                if (wall.IsArcedWall)
                {
                    Polygons arcSurface = surface.GetArcedSurfacePolys();
                    if (arcSurface.Count == 0)
                        return false;
                    AddExtArcWallPtToRoomPoly(roomPoly, p, arcSurface);
                }
                else
                {
                    Polygon wallSurface = surface.GetSurfacePolyNoCopy();
                    if (wallSurface.Count > 1)
                    {
                        roomPoly.AddPoint(wallSurface.P0);
                        roomPoly.AddPoint(wallSurface.P1);
                    }
                }
            }
            else
            {
                // For a first wall that is not exterior, the first side of the surface on the face
                // opposite this room is used.
                int oppFace = wall.GetOtherSide(roomID);
                LineSeg wallSurfaceSeg = wall.GetSurfacePolyNoCopy(oppFace).GetSide(0);
                roomPoly.AddPoints(wallSurfaceSeg);
            }

            SktID lastVertID = vertID;
            while (nextWall != null)
            {
                vertID = nextWall.V0;
                if (vertID == lastVertID)
                    vertID = nextWall.V1;

                LevelVertex vert2 = GetSafeChildByID<LevelVertex>(vertID, pOtherLevel);
                if (vert2 == null)
                    return false;
                p = vert2.Point;
                if (nextWall.IsExterior(out face))
                {
                    WallSurface surface = nextWall.GetSurface(face);
                    if (nextWall.IsArcedWall)
                    {
                        Polygons arcSurface = surface.GetArcedSurfacePolys();
                        if (arcSurface.Count == 0)
                            return false;

                        AddExtArcWallPtToRoomPoly(roomPoly, p, arcSurface);
                    }
                    else
                    {
                        Polygon wallSurface = surface.GetSurfacePolyNoCopy();
                        if (wallSurface.Count > 1)
                        {
                            roomPoly.AddPoint(wallSurface.P0);
                            roomPoly.AddPoint(wallSurface.P1);
                        }
                    }
                }
                else
                {
                    // For an inner wall, face1 is the endpoint of surface 0 nearer the last added
                    // point, and otherVertPoint is the opposite-index endpoint of surface 1. When
                    // that point projects beyond curVertPoint along the line from the last point
                    // (SnapT above 1.0), surface 1's first side is added; otherwise surface 0's.
                    PointD lastP = roomPoly.LastPoint;
                    Polygon surf0 = nextWall.GetSurfacePolyNoCopy(0);
                    Polygon surf1 = nextWall.GetSurfacePolyNoCopy(1);
                    PointD pSurf0p0 = surf0.P0;
                    PointD pSurf0p1 = surf0.P1;
                    int face1 = lastP.DistanceSquared2D(pSurf0p0) < lastP.DistanceSquared2D(pSurf0p1) ? 0 : 1;

                    int otherFace;

                    if (face1 == 0) otherFace = 1;
                    else otherFace = 0;

                    PointD curVertPoint = surf0.GetPoint(face1);
                    PointD otherVertPoint = surf1.GetPoint(otherFace);
                    LineSeg vertCheckSeg = new LineSeg(lastP, curVertPoint);
                    if (vertCheckSeg.SnapT(otherVertPoint) > 1.0)
                    {
                        roomPoly.AddPoints(surf1.GetSide(0));
                    }
                    else
                    {
                        roomPoly.AddPoints(surf0.GetSide(0));
                    }
                }
                lastVertID = vertID;
                wallID = room.GetNextWallID();
                nextWall = GetSafeChildByID<Wall>(wallID, pOtherLevel);
                // Free-standing walls are skipped. A missing wall here ends the loop normally
                // instead of failing.
                while (nextWall != null && nextWall.IsFreeStanding())
                {
                    wallID = room.GetNextWallID();
                    nextWall = GetSafeChildByID<Wall>(wallID, pOtherLevel);
                }
            }

            roomPoly.RemoveDuplicatePoints(true, 1e-06);

            if (roomPoly.Count < 3)
                return false;

            return true;
        }

        /// <summary>
        /// Adds an arced wall's centre arc so that it runs away from the vertex already in the
        /// polygon. If the vertex is not at the first segment's start, each segment's end point is
        /// added in forward order. Otherwise each segment's start point is added in reverse order.
        /// For segments A→B, B→C, C→D and vertex D, this adds B, C, D; for vertex A, it adds C, B,
        /// A.
        /// </summary>
        private static void AddArcWallPtToRoomPoly(Polygon roomPoly, PointD vertPoint, Polygons centerp)
        {
            PointD p = centerp[0].P0;
            if (!vertPoint.IsEqualByDistanceXY(p))
            {
                foreach (Polygon p2 in centerp)
                {
                    p = p2.P1;
                    roomPoly.AddPoint(p);
                }
            }
            else
            {
                for (int k3 = centerp.Count - 1; k3 >= 0; k3--)
                {
                    p = centerp[k3].P0;
                    roomPoly.AddPoint(p);
                }
            }
        }
        #endregion
    }
}
