/*
 * Builds sketch floor-plan objects on a Level from interior-sensing data, and exterior surfaces
 * with their openings from exterior sensing data. The interior path checks a wire frame, tries to
 * prepare it for import, and if that fails expands and separates the rooms of a backup copy before
 * building. Building runs in a fixed sequence of stages: vertices, walls, rooms, wall-to-room
 * links, openings, then photos. Each stage reads the frame-ID-to-object maps that earlier stages
 * filled in a shared WorkBin. One Namespace in that WorkBin collects codes and names so that
 * objects created in the same pass get unique identifiers.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using static Sketch.Sys.InteriorSensing;
using System;
using System.Collections.Generic;
using System.IO;
using static Sketch.Sys.InteriorSensing.DataClass;
using static Sketch.Sys.InteriorSensing.Frame;

namespace Sketch.Busi
{
    public class GraphFloorPlan
    {
        /// <summary>
        /// Settings for one build; the fields are plain lengths used as given, except
        /// PhotoNameIdMap.
        /// </summary>
        public class Params
        {
            /// <summary>
            /// When left null, photos are created without an Lk value.
            /// </summary>
            public Dictionary<string, int> PhotoNameIdMap = null;
            public double WallThickness = 508;
            public double RoomHeight = 12192;
            /// <summary>
            /// A positive value turns on ExtendExtSurfaceDown with this length on every created
            /// wall; zero or a negative value turns it off.
            /// </summary>
            public double JoistHeight = 1524;
            /// <summary>
            /// Replaces the scanned height of Door-type openings whose height is at or below
            /// MinimumDoorHeight; for example a scanned 1000 becomes 10000, while a scanned 2000 is
            /// kept.
            /// </summary>
            public double DoorHeight = 10000;
            public double MinimumDoorHeight = 1524;
            /// <summary>
            /// Tolerance above the floor elevation within which a window base is snapped to the
            /// floor.
            /// </summary>
            public double MinimumFloorLevelError = 762;

            public Params() { }
            public Params(Dictionary<string, int> photoNameIdMap)
            {
                PhotoNameIdMap = photoNameIdMap;
            }
        }
        /// <summary>
        /// Carries state shared across the build stages, keyed by frame IDs. A later stage that
        /// looks up an ID never created (for example a line whose P0 is not in frame.Points) throws
        /// KeyNotFoundException from the dictionary indexer.
        /// </summary>
        public class WorkBin
        {
            public Namespace ns;
            public int DoorCount = 0;
            public readonly Dictionary<PointID, LevelVertex> LevelVerts = new Dictionary<PointID, LevelVertex>();
            public readonly Dictionary<LineID, Wall> LevelWalls = new Dictionary<LineID, Wall>();
            public readonly Dictionary<PolygonID, Room> LevelRooms = new Dictionary<PolygonID, Room>();
            public readonly Dictionary<DoorID, WallOpening> LevelDoors = new Dictionary<DoorID, WallOpening>();
            public readonly Dictionary<ImageID, Photo> LevelPhotos = new Dictionary<ImageID, Photo>();
        }

        /// <summary>
        /// Reads a frame from a fixed file and imports it with the level's document wall thickness.
        /// If preparation fails, it expands and separates rooms on a copy taken beforehand, so the
        /// fallback starts from the frame as read. Unlike the main workflow, it skips the up-front
        /// integrity check and does not act on the fallback's verification report.
        /// </summary>
        public static void TestInteriorRoomSensingImport(Level level)
        {
            double wallThickness = level.Document.DocPrefs.WallThickness;
            Frame frame = CreateTestframeFromFile();
            if (frame == null) { return; }
            Frame orgCopy = frame.GetFullCopy();

            Sketch.Sys.InteriorSensing.Params sensingParams = new Sketch.Sys.InteriorSensing.Params
            {
                WallThickness = wallThickness
            };
            if (InteriorSensing.TryPrepareFrameForSketchImport(frame, sensingParams, true, true, true))
            {
                Params graphParams = new Params
                {
                    WallThickness = wallThickness
                };
                CreateFloorPlan(frame, level, graphParams);
            }
            else
            {
                orgCopy.VerifyFrameIntegrity(sensingParams);

                orgCopy.ExpandRoomsForWallWidth(sensingParams);
                orgCopy.SeparateRooms(sensingParams);

                Params graphParams = new Params
                {
                    WallThickness = wallThickness
                };
                CreateFloorPlan(orgCopy, level, graphParams);
            }
        }

        /// <summary>
        /// Returns null when the file cannot be read, is empty, or does not parse; otherwise it
        /// returns the room wire frame of the parsed data.
        /// </summary>
        public static Frame CreateTestframeFromFile()
        {
            string jsonString = "";
            try
            {
                jsonString = File.ReadAllText(@"C:\Users\user\OneDrive - Seldatra Analytics\Desktop\InteriorRoomSensing\floorPlanJson.json");
            }
            catch (Exception) { return null; }
            if (string.IsNullOrEmpty(jsonString)) { return null; }
            DataClass data = DataClass.GetFromJSON(jsonString);
            if (data == null) { return null; }

            return data.GetRoomWireFrame();
        }

        /// <summary>
        /// Returns false only when the document has no exterior level and one cannot be added;
        /// otherwise it creates surfaces and returns true.
        /// </summary>
        public static bool CreateExteriorFloorPlan(DataClass sensingData, Document doc)
        {
            Level level = doc.GetExteriorLevel();
            if (level == null)
                level = Level.AddExteriorLevel(doc);
            if (level == null)
                return false;

            double levelElevation = level.FloorElev;

            foreach (DataClass.Exterior exterior in sensingData.exteriors)
            {
                // Each sensed surface becomes a new ExteriorSurface, constructed from its bottom
                // edge points, the lowest Z of its polygon and the polygon's height.
                foreach (DataClass.ExteriorSurface externalSurface in exterior.exteriorSurfaces)
                {
                    ExteriorSurface surface;
                    ExteriorSurface.CreateNewSurface(out surface, doc);

                    Sketch.Sys.Polygon poly = externalSurface.GetSketchPolygon();
                    // Points are shifted up by the level elevation before the bounding cube is
                    // taken, so bound.Lo.Z already includes the elevation.
                    poly.AddZToPoints(levelElevation);
                    Sketch.Sys.PointD p0, p1;
                    externalSurface.GetBottomPoints(out p0, out p1);

                    Sketch.Sys.BoundingCube bound = poly.GetBoundingCube();
                    surface.Construct(p0, p1, bound.Lo.Z, bound.Height, poly);
                    ImportExteriorOpenings(surface, externalSurface.openings);
                }
            }

            return true;
        }

        /// <summary>
        /// Stops with false before any building if there is no frame or the initial verification
        /// reports errors. The backup is copied before preparation so the fallback works from the
        /// unprepared frame.
        /// </summary>
        public static bool CreateFloorPlanMainWorkflow(DataClass sensingData, Level level, Sketch.Sys.InteriorSensing.Params sensingParams, Params graphParams)
        {
            Frame mainFrame = sensingData.GetRoomWireFrame();
            if (mainFrame == null) { return false; }
            var reportInitial = mainFrame.VerifyFrameIntegrity(sensingParams);
            if (reportInitial.Errors.Count > 0) { return false; }

            Frame backupFrame = mainFrame.GetFullCopy();
            if (InteriorSensing.TryPrepareFrameForSketchImport(mainFrame, sensingParams, true, true, true))
            {
                return CreateFloorPlan(mainFrame, level, graphParams);
            }
            else
            {
                return CreateFloorPlanFallbackSeperateAllRooms(backupFrame, level, sensingParams, graphParams);
            }
        }

        /// <summary>
        /// Creates one opening per sensed Window, MissingWall or Door on an exterior surface; any
        /// other type is skipped by the switch's continue.
        /// </summary>
        private static void ImportExteriorOpenings(ExteriorSurface extSurface, List<DataClass.Door> openings)
        {
            DimDefs dimDefs = DimDefs.GetDimDef(extSurface.GetIsMetric());
            foreach (DataClass.Door door in openings)
            {
                WallOpening newOpening = extSurface.GetLevel().Container.Manager.CreateTempObject<WallOpening>();
                double meshFloorElev = extSurface.GetLevel().FloorElev;
                switch (door.GetDoorType())
                {
                    case FDoorType.Window:
                        newOpening.OpeningType = WOPTypeID.SKT_WOP_WINDOW;
                        newOpening.Shape = WOPShapeID.SKT_WSH_RECT;
                        break;
                    case FDoorType.MissingWall:
                        newOpening.OpeningType = WOPTypeID.SKT_WOP_STANDARD;
                        newOpening.Shape = WOPShapeID.SKT_WSH_RECT;
                        break;
                    case FDoorType.Door:
                        newOpening.OpeningType = WOPTypeID.SKT_WOP_DOOR;
                        newOpening.DoorStyle = DoorStyleID.STANDARD;
                        break;
                    default: continue;
                }

                newOpening.InitializeFromUserPrefs(extSurface.Document);
                Sketch.Sys.PointD p0, p1;
                door.GetBottomPoints(out p0, out p1);
                // The rectangle's height is the Z difference of the bottom points, and both bottom
                // corners sit at p0.Z; for example p0.Z = 0 and p1.Z = 2000 give corners at Z 0
                // and the top edge at Z 2000.
                double doorHeight = p1.Z - p0.Z;
                double clickElevation = p0.Z;
                Sketch.Sys.PointD wp0 = p0.SetZ(clickElevation);
                Sketch.Sys.PointD wp1 = p1.SetZ(clickElevation);
                Sketch.Sys.PointD wp2 = wp1.AddZ(doorHeight);
                Sketch.Sys.PointD wp3 = wp0.AddZ(doorHeight);
                Sketch.Sys.Polygon poly = new Sketch.Sys.Polygon(wp0, wp1, wp2, wp3);
                // Reorders the corners to reverse the winding when the new polygon's normal
                // opposes the surface's edited polygon.
                if (poly.AreNormalsOppositeAndValid(extSurface.ManualEditPoly.EditedPoly))
                {
                    poly.SetAsQuad(wp1, wp0, wp3, wp2);
                }
                // The floor elevation is added after the orientation check, which only compares
                // directions.
                poly.AddZToPoints(meshFloorElev);
                newOpening.SetCenterPoly(poly);
                if (newOpening.OpeningType == WOPTypeID.SKT_WOP_DOOR)
                {
                    double width = p0.Distance2D(p1);
                    // The overhead check comes first, so a width that meets both thresholds gives
                    // an overhead door and not a double door.
                    if (width >= dimDefs.OverheadDoorWidth)
                        newOpening.DoorType = Interface.DoorTypeID.SKT_DT_OVERHEAD;
                    else if (width >= dimDefs.DoubleDoorWidth)
                        newOpening.DoubleDoor = true;
                }
                // A fresh Namespace is filled with the level's existing dimensioned names and
                // codes for each opening, so uniqueness is checked against the level, not against
                // a WorkBin.
                Namespace ns = new Namespace();
                extSurface.GetLevel().GetDimensionedNamesAndCodes(ns, ns);
                String name = newOpening.Name;
                ns.Uniquify(ref name);
                string code = Dimensioned.GetValidCodeFromName(extSurface.Host, name, ns);
                ns.Add(code);
                newOpening.Rename(name);
                newOpening.Code = code;
                extSurface.AddOpening(newOpening);
                bool e = newOpening.IsValid;
            }
        }

        /// <summary>
        /// Expands rooms for wall width, separates them, and re-verifies; returns false on any
        /// verification error, otherwise the result of building.
        /// </summary>
        public static bool CreateFloorPlanFallbackSeperateAllRooms(Frame backupFrame, Level level, Sketch.Sys.InteriorSensing.Params sensingParams, Params graphParams)
        {
            backupFrame.ExpandRoomsForWallWidth(sensingParams);
            backupFrame.SeparateRooms(sensingParams);
            var report = backupFrame.VerifyFrameIntegrity(sensingParams);
            if (report.Errors.Count > 0) { return false; }
            return CreateFloorPlan(backupFrame, level, graphParams);
        }
        /// <summary>
        /// Returns false only for null arguments and true otherwise. Rooms are inserted as grouping
        /// elements only after every stage has run, so walls, openings and photos already exist by
        /// then.
        /// </summary>
        public static bool CreateFloorPlan(Frame frame, Level level, Params options)
        {
            if (frame == null || level == null || options == null) return false;
            Namespace ns = new Namespace();
            WorkBin wk = new WorkBin
            {
                ns = ns
            };
            CreateFloorPlanVWRD(frame, level, options, wk);
            foreach (var room in wk.LevelRooms)
            {
                level.InsertGroupingElement(room.Value);
            }
            return true;
        }

        /// <summary>
        /// The stage order is required: walls look up vertices, rooms must exist before links are
        /// made, links use both walls and rooms, and openings are added to walls.
        /// </summary>
        private static void CreateFloorPlanVWRD(Frame frame, Level level, Params options, WorkBin workbin)
        {
            CreateFloorPlanVerts(frame, level, options, workbin);
            CreateFloorPlanWalls(frame, level, options, workbin);
            CreateFloorPlanRooms(frame, level, options, workbin);
            CreateFloorPlanConnectWallsToRooms(frame, level, options, workbin);
            CreateFloorPlanDoors(frame, level, options, workbin);
            CreateFloorPlanImages(frame, level, options, workbin);
        }

        private static void CreateFloorPlanVerts(Frame frame, Level level, Params options, WorkBin workbin)
        {
            foreach (var vert in frame.Points)
            {
                LevelVertex levelVertex = level.AddChildObject<LevelVertex>();
                // Every vertex takes the level floor elevation as Z.
                Sketch.Sys.PointD pd = new Sketch.Sys.PointD(vert.Value.X, vert.Value.Y, level.FloorElev);
                levelVertex.Point = pd;
                workbin.LevelVerts[vert.Key] = levelVertex;
            }
        }

        private static void CreateFloorPlanWalls(Frame frame, Level level, Params options, WorkBin workbin)
        {
            foreach (var wall in frame.Lines)
            {
                Wall levelWall = level.AddChildObject<Wall>(TypeID.Wall);
                // Thickness comes from the options, not from the document preferences.
                levelWall.SetThickness(options.WallThickness, true);
                InitRoomWall(level, levelWall, workbin.LevelVerts[wall.Value.P0], workbin.LevelVerts[wall.Value.P1]);
                if (options.JoistHeight > 0)
                {
                    levelWall.ExtendExtSurfaceDown = true;
                    levelWall.ExtendExtSurfaceDownLength = options.JoistHeight;
                }
                else
                {
                    levelWall.ExtendExtSurfaceDown = false;
                }

                // The uniquified code also becomes the wall name and is added to the namespace so
                // later walls, surfaces and rooms cannot reuse it.
                string code = levelWall.Code;
                workbin.ns.Uniquify(ref code);
                levelWall.Code = code;
                levelWall.Name = code;
                workbin.ns.Add(code);
                // Both faces of the wall get their own unique codes in the same namespace.
                MakeSurfaceNamesUnique(levelWall.GetSurface(0), workbin);
                MakeSurfaceNamesUnique(levelWall.GetSurface(1), workbin);
                workbin.LevelWalls[wall.Key] = levelWall;
            }
        }

        private static void CreateFloorPlanRooms(Frame frame, Level level, Params options, WorkBin workbin)
        {
            foreach (var room in frame.Polygons)
            {
                Room levelRoom = level.AddChildObject<Room>();
                Sketch.Sys.Polygon poly = room.Value.GetSketchPolygon(frame);
                // Orientation is normalized to non-clockwise in XY before the offset, so every
                // room's outline is offset by the same signed amount. With the default
                // WallThickness of 508 that amount is -254.
                if (poly.IsCWXY())
                {
                    poly.Reverse();
                }
                poly.DeflateXY(-options.WallThickness * 0.5);

                levelRoom.InitializeFromUserPrefs(level.Document);
                levelRoom.ShowLabel = true;
                levelRoom.SetInteriorPolygon(poly);
                // Ceiling height comes from the frame polygon scaled by GetCeilingHeight.
                levelRoom.CeilingHeight = GetCeilingHeight(room.Value);

                string name = GetRoomName(room.Value);
                // The name is uniquified before its case is changed. For example "KITCHEN" becomes
                // "Kitchen", and the default "ROOM1" becomes "Room1".
                workbin.ns.Uniquify(ref name);

                name = name.ToLower();
                string firstCap = name[0].ToString().ToUpper();
                name = name.Remove(0, 1);
                name = name.Insert(0, firstCap);

                // The code is derived from the recased name and checked against the shared
                // namespace. Only the code, not the name, is added to it.
                string code = Dimensioned.GetValidCodeFromName(level.Host, name, workbin.ns);
                workbin.ns.Add(code);
                levelRoom.Code = code;
                levelRoom.Name = name;
                workbin.LevelRooms[room.Key] = levelRoom;
            }
        }

        private static string GetRoomName(FPolygon poly)
        {
            string name = poly.Name;
            // Blank or whitespace-only names fall back to "ROOM1".
            if (string.IsNullOrWhiteSpace(name)) { return "Room1".ToUpper(); }
            return name;
        }

        static double GetCeilingHeight(FPolygon poly)
        {
            // Scales the frame value by 5000; for example 2.4 gives 12000.
            double ceilingHeight = poly.CeilingHeight * 5000;
            return ceilingHeight;
        }

        /// <summary>
        /// Every line of a room's frame polygon is listed on that room as one of its walls.
        /// GetWallSide chooses which side of the wall faces the room, and a negative result leaves
        /// the wall's room IDs untouched. A wall shared by two rooms is visited once from each
        /// room.
        /// </summary>
        private static void CreateFloorPlanConnectWallsToRooms(Frame frame, Level level, Params options, WorkBin workbin)
        {
            foreach (var room in workbin.LevelRooms)
            {
                Room levelRoom = room.Value;
                FPolygon framePoly = frame.Polygons[room.Key];
                foreach (var wallLineID in framePoly.Lines)
                {
                    Wall levelWall = workbin.LevelWalls[wallLineID];
                    levelRoom.AddWallID(levelWall.ID);
                    FLine wall = frame.Lines[wallLineID];
                    int wallRoomID = frame.GetWallSide(wall, framePoly);
                    if (wallRoomID >= 0)
                        levelWall.SetRoomID(wallRoomID, levelRoom.ID);
                }
            }
        }

        private static void CreateFloorPlanDoors(Frame frame, Level level, Params options, WorkBin workbin)
        {
            // Surfaces are refreshed before any openings are attached to the walls.
            level.UpdateSurfaces();
            DimDefs dimDefs = DimDefs.GetDimDef(level.GetIsMetric());
            foreach (var door in frame.Doors)
            {
                Wall doorWall = workbin.LevelWalls[door.Value.WallID];
                WallOpening doorOpening = (WallOpening)level.Document.Manager.CreateTempObject<WallOpening>();
                switch (door.Value.DoorType)
                {
                    case FDoorType.Window:
                        doorOpening.OpeningType = WOPTypeID.SKT_WOP_WINDOW;
                        doorOpening.Shape = WOPShapeID.SKT_WSH_RECT;
                        break;
                    case FDoorType.MissingWall:
                        doorOpening.OpeningType = WOPTypeID.SKT_WOP_STANDARD;
                        doorOpening.Shape = WOPShapeID.SKT_WSH_RECT;
                        break;
                    case FDoorType.Door:
                        doorOpening.OpeningType = WOPTypeID.SKT_WOP_DOOR;
                        doorOpening.DoorStyle = DoorStyleID.STANDARD;
                        break;
                    // Window, MissingWall and Door are the only types imported.
                    default:
                        //door also includes FUNKNOWN ignore
                        continue;
                }

                doorOpening.InitializeFromUserPrefs(level.Document);

                // Opening names are uniquified with validation off. Here the name is added to the
                // namespace, whereas rooms add their code.
                workbin.ns.SetValidation(false);
                string name = doorOpening.Name;
                workbin.ns.Uniquify(ref name);
                doorOpening.Code = doorOpening.GetValidCodeFromName(name);
                doorOpening.Name = name;
                workbin.ns.Add(name);

                // The instance returned by AddOpening is the one used from here on.
                doorOpening = doorWall.AddOpening(doorOpening);

                //Create an initial degenerate polygon to keep events from erroring before we get valid data.
                Sketch.Sys.PointD p0 = doorOpening.GetBaseLineEndPoint(0);
                Sketch.Sys.Polygon poly = new Sketch.Sys.Polygon(p0, p0, p0, p0);
                doorOpening.SetCenterPoly(poly);

                // T0 and T1 are passed to MoveEndPoint as the positions of the two ends along the
                // host wall. The reversed and attachment flags are refreshed only after both ends
                // have moved.
                double point0T = door.Value.T0;
                double point1T = door.Value.T1;
                doorOpening.MoveEndPoint(0, point0T, true, false, false);
                doorOpening.MoveEndPoint(1, point1T, true, false, false);
                doorOpening.UpdateReversedFlag();
                doorOpening.UpdateAttachmentFlags();

                // Only Door-type openings get the DoorHeight substitute; windows and missing walls
                // always keep the scanned height.
                if (door.Value.DoorType == FDoorType.Door && door.Value.Height <= options.MinimumDoorHeight)
                {
                    doorOpening.SetHeight(options.DoorHeight);
                }
                else
                {
                    doorOpening.SetHeight(door.Value.Height);
                }

                // A MissingWall keeps its scanned base height and a Door always sits on the floor.
                switch (door.Value.DoorType)
                {
                    case FDoorType.MissingWall:
                        doorOpening.SetBaseHeight(door.Value.BaseHeight, true);
                        break;
                    case FDoorType.Window:
                        // A window base at or below zero, or within MinimumFloorLevelError
                        // above the floor elevation, is placed at the floor; otherwise the scanned
                        // base height is kept.
                        if (SktMathExt.LE0(door.Value.BaseHeight) ||
                            door.Value.BaseHeight - level.FloorElev <= options.MinimumFloorLevelError)
                        {
                            doorOpening.SetBaseHeight(0, true);
                        }
                        else
                        {
                            doorOpening.SetBaseHeight(door.Value.BaseHeight, true);
                        }
                        break;

                    case FDoorType.Door:
                        doorOpening.SetBaseHeight(0, true);
                        break;
                }

                // Width is read after the endpoints have moved. The overhead threshold is tested
                // before the double-door one.
                if (doorOpening.OpeningType == WOPTypeID.SKT_WOP_DOOR)
                {
                    double width = doorOpening.Width;
                    if (width >= dimDefs.OverheadDoorWidth)
                        doorOpening.DoorType = Interface.DoorTypeID.SKT_DT_OVERHEAD;
                    else if (width >= dimDefs.DoubleDoorWidth)
                        doorOpening.DoubleDoor = true;
                }

                workbin.LevelDoors[door.Key] = doorOpening;
                var valid = doorOpening.IsValid;
            }
        }

        /// <summary>
        /// Links both vertices to the wall and the wall to both vertices and their points, then
        /// applies user preferences. Afterwards it sets the centre polygon's Zs to the first
        /// vertex's Z and raises points 2 and 3 by the default ceiling height.
        /// </summary>
        private static void InitRoomWall(Level level, Wall pWall, LevelVertex pVert0, LevelVertex pVert1)
        {
            pVert0.AddWallID(pWall.ID);
            pVert1.AddWallID(pWall.ID);
            pWall.SetVertexIDs(pVert0.ID, pVert1.ID);
            pWall.SetEnd(pVert0.ID, pVert0.Point);
            pWall.SetEnd(pVert1.ID, pVert1.Point);
            pWall.InitializeFromUserPrefs(level.Document);

            Sketch.Sys.Polygon centerPoly = pWall.CenterPoly;
            Sketch.Sys.GeomD g = centerPoly;
            g.SetZs(pVert0.Z);
            g.AddZToPoint(2, level.DimDefs.DefaultCeilingHeight);
            g.AddZToPoint(3, level.DimDefs.DefaultCeilingHeight);
            pWall.SetTempDisplay(false);
        }

        /// <summary>
        /// The uniquified surface code is used as both code and name and is added to the shared
        /// namespace.
        /// </summary>
        private static void MakeSurfaceNamesUnique(WallSurface wallSurface, WorkBin workbin)
        {
            string surfaceName = wallSurface.Code;
            workbin.ns.Uniquify(ref surfaceName);
            wallSurface.Code = surfaceName;
            wallSurface.Name = surfaceName;
            workbin.ns.Add(surfaceName);
        }

        /// <summary>
        /// Photos are coded img0, img1 and so on in frame order. Rotation is the Y Euler angle in
        /// degrees plus 90; for example an angle of 0 gives 90.
        /// </summary>
        private static void CreateFloorPlanImages(Frame frame, Level level, Params options, WorkBin workbin)
        {
            int count = 0;
            foreach (var image in frame.Images)
            {
                Photo levelPhoto = level.AddChildObject<Photo>();
                levelPhoto.InitializeFromUserPrefs(level.Document);
                levelPhoto.PhotoCode = "img" + count;
                levelPhoto.Position = image.Value.Position;
                levelPhoto.Rotation = image.Value.EulerAngles.Y.ToTurnRadians().Degrees + 90;
                workbin.LevelPhotos[image.Key] = levelPhoto;

                // Lk is set only when a map is supplied, the image name is in it, and the id is
                // non-negative; for example an id of -1 leaves Lk unset.
                if (options.PhotoNameIdMap != null && options.PhotoNameIdMap.TryGetValue(image.Value.ImageName, out int id) && id >= 0)
                {
                    levelPhoto.Lk = (uint)id;
                }

                count++;
            }
        }
    }
}
