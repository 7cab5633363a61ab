using System.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    // Sketch.Busi: a room added to a new sketch the way the dimension dialog adds one
    // (AutoAddPrimitive, which draws the room's walls and vertices), its area, perimeter and wall
    // lengths, and the sketch written to its XML and read back through the document module.
    public class SketchBusiTests
    {
        internal const double Foot = 1524.0; // sketch units a foot

        // A sketch with one level in its proposed structure (as Document.GetProposedStructure and
        // GenerateDefView make them; the new-sketch template the program starts from holds none)
        // and a 12 x 10 foot flat room on it; the sketch is metric and the level raised when asked.
        internal static WrapDocument NewSketchWithRoom(out Level level, out Room room, bool metric = false, double floorElev = 0)
        {
            var sv = new StateVariables();
            // The document module comes first, as in the program: AppDocument wires the sketch
            // algorithms (AlgorithmFactory) when it is first used.
            new WrapDocModule().CreateUnattachedAppDocument(sv);
            var wrap = new WrapDocument(metric, sv, new SketchClientNoOp(sv));
            var doc = wrap.SktDoc;
            var structure = doc.AddChildObject<Structure>();
            structure.StructureType = StructureType.Proposed;
            level = structure.AddChildObject<Level>();
            level.FloorElev = floorElev;

            var add = new AutoAddPrimitive(doc, level);
            add.Shape = AutoAddShape.Flat;
            add.AutoPosition = false;
            add.Values[AutoAddValue.Length] = 12 * Foot;
            add.Values[AutoAddValue.Width] = 10 * Foot;
            add.Values[AutoAddValue.Height] = 8 * Foot;
            Assert.Equal(ResultCodes.RC_OK, add.AddPrim().Code);

            int grpID = add.AddedGrpID;
            room = level.ChildrenOfType<Room>().Single(r => r.GrpID == grpID);
            return wrap;
        }

        // Every object of the sketch as id:type, in tree order, less the views (opening a sketch
        // adds its print views).
        static string[] Objects(Base parent)
        {
            return parent.AllChildren().Where(c => !(c is View)).SelectMany(c => new[] { c.ID + ":" + c.SketchType }.Concat(Objects(c))).ToArray();
        }

        static double Var(Dimensioned obj, string name)
        {
            Assert.True(obj.GetVariable(name, out double value, null, true));
            return value;
        }

        [Fact]
        public void RoomDrawnFromWallsGivesAreaPerimeterAndWallLengths()
        {
            NewSketchWithRoom(out _, out Room room);

            Assert.Equal(120.0, Var(room, "F"), 2);
            Assert.Equal(44.0, Var(room, "PF"), 2);
            var lengths = room.GetWalls().Select(w => System.Math.Round(Var(w, "LF"), 3)).OrderBy(l => l).ToArray();
            Assert.Equal(new[] { 10.0, 10.0, 12.0, 12.0 }, lengths);
        }

        [Fact]
        public void SketchWrittenToXmlAndReadBackIsEqual()
        {
            var wrap = NewSketchWithRoom(out Level level, out Room room);

            var xml = new SketchXMLDocument();
            var xout = new XOutStream(xml);
            xout.WritbrimeRelDocumentsBegin();
            Assert.True(xout.Write(wrap.SktDoc));
            xout.WritbrimeRelNodeEnd();

            var sv = new StateVariables();
            var appDoc = (AppDocument)new WrapDocModule().CreateUnattachedAppDocument(sv);
            Assert.True(appDoc.OpenDocument(xml));
            Assert.Equal(1, appDoc.DocCount);

            var read = appDoc.GetWrapDoc(0).SktDoc;
            var readRoom = read.GetByID<Room>(room.ID);
            Assert.NotNull(readRoom);
            Assert.Equal(Objects(wrap.SktDoc), Objects(read));
            Assert.Equal(Var(room, "F"), Var(readRoom, "F"), 6);
            Assert.Equal(Var(room, "PF"), Var(readRoom, "PF"), 6);
            Assert.Equal(room.GetWalls().Select(w => Var(w, "LF")), readRoom.GetWalls().Select(w => Var(w, "LF")));
            Assert.Equal(level.ChildrenOfType<LevelVertex>().Select(v => v.Point.X + "," + v.Point.Y + "," + v.Point.Z),
                read.GetByID<Level>(level.ID).ChildrenOfType<LevelVertex>().Select(v => v.Point.X + "," + v.Point.Y + "," + v.Point.Z));
        }

        [Fact]
        public void AerialImagesCountIsReadAndWrittenBackWithTheSketch()
        {
            var wrap = NewSketchWithRoom(out _, out _);
            var xml = new SketchXMLDocument();
            var xout = new XOutStream(xml);
            xout.WritbrimeRelDocumentsBegin();
            Assert.True(xout.Write(wrap.SktDoc));
            xout.WriteField(SketchTag.ATTR_SKT_FN_AERIAL_IMAGES_COUNT, 3, false);
            xout.WritbrimeRelNodeEnd();

            var appDoc = (AppDocument)new WrapDocModule().CreateUnattachedAppDocument(new StateVariables());
            Assert.True(appDoc.OpenDocument(xml));
            Assert.Equal(3, appDoc.AerialImagesCount);

            var saved = new SketchXMLDocument();
            Assert.True(appDoc.Write(saved, false));
            var reread = (AppDocument)new WrapDocModule().CreateUnattachedAppDocument(new StateVariables());
            Assert.True(reread.OpenDocument(saved));
            Assert.Equal(3, reread.AerialImagesCount);
        }
    }
}
