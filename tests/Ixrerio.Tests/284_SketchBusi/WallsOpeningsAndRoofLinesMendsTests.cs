using System.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    // Sketch.Busi walls, openings and roof lines: a wall's cavity insulation kept through saving and
    // reopening the sketch, the stud size left on auto by the default wall options, a door at the end
    // of a wall with no room on either side standing on the floor, a copied opening keeping its base
    // elevation, and a roof line's variables following the document's unit system.
    public class WallsOpeningsAndRoofLinesMendsTests
    {
        const double Foot = SketchBusiTests.Foot;

        // SketchBusiTests' sketch and room, with the level's surfaces brought up to date.
        static WrapDocument NewSketchWithRoom(bool metric, double floorElev, out Level level, out Room room)
        {
            var wrap = SketchBusiTests.NewSketchWithRoom(out level, out room, metric, floorElev);
            level.UpdateSurfaces(true, true);
            return wrap;
        }

        // The sketch written to XML and opened again through the document module.
        static Document SaveAndReopen(WrapDocument wrap)
        {
            var xml = new SketchXMLDocument();
            var xout = new XOutStream(xml);
            xout.WritbrimeRelDocumentsBegin();
            Assert.True(xout.Write(wrap.SktDoc));
            xout.WritbrimeRelNodeEnd();

            var appDoc = (AppDocument)new WrapDocModule().CreateUnattachedAppDocument(new StateVariables());
            Assert.True(appDoc.OpenDocument(xml));
            return appDoc.GetWrapDoc(0).SktDoc;
        }

        [Fact]
        public void CavityInsulationIsKeptWhenTheSketchIsSavedAndReopened()
        {
            var wrap = NewSketchWithRoom(false, 0, out _, out Room room);
            Wall wall = room.GetWalls().First();
            wall.CavityInsulation = "CAVINS";

            Document read = SaveAndReopen(wrap);

            Assert.Equal("CAVINS", read.GetByID<Wall>(wall.ID).CavityInsulation);
        }

        [Fact]
        public void DefaultWallOptionsLeaveTheStudSizeOnAuto()
        {
            // The default wall options choose auto studs, then a metal stud size; the metal choice
            // must not take the wood studs off auto.
            NewSketchWithRoom(false, 0, out _, out Room room);

            Assert.All(room.GetWalls(), w => Assert.True(w.IsStudSizeAuto));
        }

        [Fact]
        public void DoorAtTheEndOfAWallWithNoRoomStandsOnTheFloor()
        {
            NewSketchWithRoom(false, 10 * Foot, out Level level, out _);
            // A free-standing wall, joined to its two vertices the way the level joins a room's
            // walls (Level.InitRoomWall), with no room on either side.
            var v0 = level.AddChildObject<LevelVertex>();
            v0.Point = new PointD(0, 30 * Foot, level.FloorElev);
            var v1 = level.AddChildObject<LevelVertex>();
            v1.Point = new PointD(12 * Foot, 30 * Foot, level.FloorElev);
            var wall = level.AddChildObject<Wall>(TypeID.Wall);
            v0.AddWallID(wall.ID);
            v1.AddWallID(wall.ID);
            wall.SetVertexIDs(v0.ID, v1.ID);
            wall.SetEnd(v0.ID, v0.Point);
            wall.SetEnd(v1.ID, v1.Point);
            wall.InitializeFromUserPrefs(level.Document);
            GeomD center = wall.CenterPoly;
            center.SetZs(v0.Point.Z);
            center.AddZToPoint(2, level.DimDefs.DefaultCeilingHeight);
            center.AddZToPoint(3, level.DimDefs.DefaultCeilingHeight);
            level.UpdateSurfaces(true, true);

            WallOpening door = wall.AddOpening(0, 0.5, WOPTypeID.SKT_WOP_DOOR);
            Assert.NotNull(door);
            Assert.True(door.IsEndAttachedToVertex(wall, 0));

            Assert.Equal(10 * Foot, door.GetSurfaceEndPoint(wall, 0, 0).Z, 6);
        }

        [Fact]
        public void CopiedOpeningKeepsItsBaseElevation()
        {
            // A window on a level 10 feet up; reopening the sketch gives the window its base
            // elevation from its outline.
            var wrap = NewSketchWithRoom(false, 10 * Foot, out _, out Room room);
            WallOpening window = room.GetWalls().First().AddOpening(0.25, 0.75, WOPTypeID.SKT_WOP_WINDOW);
            Assert.NotNull(window);
            WallOpening readWindow = SaveAndReopen(wrap).GetByID<WallOpening>(window.ID);
            Assert.Equal(10 * Foot, readWindow.BaseElevation, 6);

            var copy = readWindow.CloneWithNewIDs<WallOpening>();

            Assert.Equal(readWindow.BaseElevation, copy.BaseElevation, 6);
        }

        [Fact]
        public void RoofLineVariablesFollowTheDocumentsUnitSystem()
        {
            NewSketchWithRoom(false, 0, out Level imperialLevel, out _);
            NewSketchWithRoom(true, 0, out Level metricLevel, out _);
            var imperialLine = imperialLevel.AddChildObject<RoofLine>();
            var metricLine = metricLevel.AddChildObject<RoofLine>();

            Assert.Equal(new[] { "LF" }, imperialLine.GetVariableDefs(false, false).Select(d => d.name));
            Assert.Equal(new[] { "LM" }, metricLine.GetVariableDefs(false, false).Select(d => d.name));
        }
    }
}
