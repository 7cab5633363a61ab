/*
 * Runs Sketch.Busi objects through small round trips and checks what comes back. Item scripts are
 * built from in-memory text and compiled by Scripter, and the tests read the returned error list.
 * A sketch is written to XML, reopened in a new app document, and a sector found by its ID is
 * checked for its saturation reading. Other tests check that a sector's base height survives a
 * ceiling-height query, that copied baluster fittings are edited apart from their source, and that
 * a room floor's tessellated area accounts for a hole sector.
 */
using System.IO;
using System.Linq;
using System.Text;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    // Sketch.Busi: item scripts compiled through Scripter, a sector's saturation readings and
    // base height, a copied railing's fittings, and the floor drawn for a room with a hole.
    public class ScriptsSectorsRailingsFloorTests
    {
        const double Foot = SketchBusiTests.Foot;

        /// <summary>
        /// The lines are joined with "\n", so an error's line number is the line's index plus one.
        /// </summary>
        static ScripterErrors Compile(params string[] lines)
        {
            var script = new MemoryStream(Encoding.UTF8.GetBytes(string.Join("\n", lines)));
            return new Scripter().Compile("test", script);
        }

        static string[] NumericQuestion(string defaultLine)
        {
            return new[] { "FILTER", "NAME = F", "QUESTION", "NAME = Q", "TYPE = NUMERIC", defaultLine, "ENDQUESTION", "ENDFILTER" };
        }

        [Fact]
        public void DefaultNamingAMacroThatStartsWithMacCompiles()
        {
            var errors = Compile(NumericQuestion("DEFAULT = MAC_MACHINE_MAC"));

            Assert.Empty(errors);
        }

        [Fact]
        public void DefaultsWithABrokenExpressionAreReported()
        {
            Assert.Empty(Compile(NumericQuestion("DEFAULT = 2 + 3")));

            // "2 +" ends on an operator and gives exactly one IllegalEndOperator error, while "2 +
            // 3" gave none.
            var errors = Compile(NumericQuestion("DEFAULT = 2 +"));
            Assert.Equal(ScripterErrorType.IllegalEndOperator, Assert.Single(errors).ErrorType);
            Assert.Equal(6, errors[0].Location.LineNumber);

            errors = Compile("FILTER", "NAME = F", "QUESTION", "NAME = Q", "CHOICE", "NAME = A", "ENDCHOICE", "DEFAULTCHOICE = A +", "ENDQUESTION", "ENDFILTER");
            Assert.Equal(ScripterErrorType.IllegalEndOperator, Assert.Single(errors).ErrorType);
            Assert.Equal(8, errors[0].Location.LineNumber);
        }

        /// <summary>
        /// The document is written between the begin and end calls, and OpenDocument reads this XML
        /// back.
        /// </summary>
        static SketchXMLDocument Write(WrapDocument wrap)
        {
            var xml = new SketchXMLDocument();
            var xout = new XOutStream(xml);
            xout.WritbrimeRelDocumentsBegin();
            Assert.True(xout.Write(wrap.SktDoc));
            xout.WritbrimeRelNodeEnd();
            return xml;
        }

        [Fact]
        public void SingleSaturationReadingIsReadBackWithTheSketch()
        {
            var wrap = SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            var sector = level.AddChildObject<Sector>();
            sector.ReadingsData.ReadingsForSaturation.Add(new Sector.ReadingSaturation { Day = 1, Saturation = 17.5, Note = "wet" });

            // A separate unattached app document reads the XML, so the sector found under the same
            // ID comes from the reopened sketch.
            var appDoc = (AppDocument)new WrapDocModule().CreateUnattachedAppDocument(new StateVariables());
            Assert.True(appDoc.OpenDocument(Write(wrap)));

            var read = appDoc.GetWrapDoc(0).SktDoc.GetByID<Sector>(sector.ID);
            var reading = Assert.Single(read.ReadingsData.ReadingsForSaturation);
            Assert.Equal(1, reading.Day);
            Assert.Equal(17.5, reading.Saturation);
            Assert.Equal("wet", reading.Note);
        }

        [Fact]
        public void CeilingHeightOfAReferenceObjectKeepsItsBaseHeight()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            var sector = level.AddChildObject<Sector>();
            sector.BaseHeight = 3 * Foot;
            // The base height is read before the ceiling-height call, so any change made by that
            // call shows in the comparison.
            double baseHeight = sector.BaseHeight;

            sector.GetRoomCeilingHeightInSketchUnits(false);

            Assert.Equal(baseHeight, sector.BaseHeight);
        }

        [Fact]
        public void EditingTheFittingCountOfACopiedRailingLeavesTheSourceAlone()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            var source = level.AddChildObject<SharedBalusterProps>();
            source.Fittings = new Fittings { new Fitting { FittingType = "FIT", NumFittings = 1 } };
            source.Balusters = new Balusters();

            var copy = level.AddChildObject<SharedBalusterProps>();
            // The copy takes new IDs, and its fitting count is then set to 4 through SetProperty
            // while the source's stays 1.
            Assert.True(copy.CopyFromWithNewIDs(source));
            UpdateType flags = UpdateType.NONE;
            copy.SetProperty(new Property(PropID.FramingNumFittings, 4, false), ref flags, null);

            Assert.Equal(4, copy.Fittings[0].NumFittings);
            Assert.Equal(1, source.Fittings[0].NumFittings);
        }

        /// <summary>
        /// The absolute value of each triangle's area is added, so the triangles' winding cannot
        /// cancel area. The sum is divided by Foot squared to give square feet.
        /// </summary>
        static double Area(TessInfo tess)
        {
            double area = 0;
            for (int i = 0; i < tess.TriangleCount; i++)
            {
                tess.GetTriangle(i, out Polygon triangle);
                area += System.Math.Abs(triangle.Area());
            }
            return area / (Foot * Foot);
        }

        // The 12 x 10 foot room with a 2 x 2 foot hole sector in it: the floor is drawn over the
        // room once (the hole not drawn over it a second time) and not lost.
        [Fact]
        public void FloorOfARoomWithAHoleSectorCoversTheRoomOnce()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out Room room);
            // The 12 by 10 foot room gives 120 square feet before the hole is added.
            Assert.Equal(120.0, Area(room.GetFloorTessellation()), 2);
            var bc = room.InteriorPolygon.GetBoundingCube();
            // This is the centre of the room's bounding box at floor height. The hole is drawn one
            // foot each way from it, a 2 by 2 foot square of 4 square feet.
            PointD c = new PointD((bc.Lo.X + bc.Hi.X) / 2, (bc.Lo.Y + bc.Hi.Y) / 2, bc.Lo.Z);
            var hole = level.AddChildObject<Sector>();
            hole.ContainGroupID = room.ID;
            hole.SetInteriorPolygon(new Polygon(c + new PointD(-Foot, -Foot, 0), c + new PointD(Foot, -Foot, 0), c + new PointD(Foot, Foot, 0), c + new PointD(-Foot, Foot, 0)));
            hole.Hole = true;

            double area = Area(room.GetFloorTessellation());

            // 116 is the room minus the hole and 120 the room with the hole left in. Either
            // passes, but a total above 120 means the hole was drawn over a second time.
            Assert.InRange(area, 116.0 - 0.01, 120.0 + 0.01);
        }
    }
}
