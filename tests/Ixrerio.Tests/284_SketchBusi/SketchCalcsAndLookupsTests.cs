using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    // Sketch.Busi: the carpet breakdown of a room, a custom shape's square yards, an underlay image's pixels after a
    // mirror, the vars JSON export, a wall chain after one of its walls is deleted, and the formula evaluator.
    public class SketchCalcsAndLookupsTests
    {
        const double Foot = SketchBusiTests.Foot;

        // A plus-shaped room (a 5 foot square with four 20 x 5 foot arms) in carpet mode is cut into pieces; before, each
        // inside corner was skipped as a notch because the arm's two long sides are equal, whatever their length.
        [Fact]
        public void CarpetBreakdownSplitsAPlusShapedRoom()
        {
            var poly = new Polygon();
            foreach (var (x, y) in new[] { (20, 0), (25, 0), (25, 20), (45, 20), (45, 25), (25, 25), (25, 45), (20, 45), (20, 25),
                (0, 25), (0, 20), (20, 20) })
                poly.AddPoint(new PointD(x * Foot, y * Foot, 0));
            var pieces = new Polygons();

            AreaCalcs.GetBreakdownPolys(poly, pieces, 0.0, 90.0, true);

            Assert.True(pieces.Count > 1, pieces.Count + " piece(s)");
            Assert.Equal(425.0, pieces.Sum(p => p.AreaXY()) / (Foot * Foot), 6);
        }

        // A 3 x 3 metre custom shape in a metric sketch is 9 square metres, 10.764 square yards (was 9.84).
        [Fact]
        public void MetricCustomShapeGivesSquareYards()
        {
            var sv = new StateVariables();
            new WrapDocModule().CreateUnattachedAppDocument(sv);
            var wrap = new WrapDocument(true, sv, new SketchClientNoOp(sv));
            var shape = wrap.SktDoc.AddChildObject<CustomShape>();
            foreach (var (x, y) in new[] { (0, 0), (15000, 0), (15000, 15000), (0, 15000) })
                shape.Poly.AddPoint(new PointD(x, y, 0));

            Assert.True(shape.GetVariable("SY", out double sy, null, true));
            Assert.Equal(9 * 1.09361 * 1.09361, sy, 6);
        }

        // An underlay image mirrored once has a negative X scale: world points still map to their pixels and back
        // (before, every point gave pixel 0,0).
        [Fact]
        public void MirroredUnderlayImageMapsWorldPointsToPixels()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            var rect = level.AddChildObject<AnnoRectNew>();
            rect.UnderLayImageSkuPerPixelX = -2.0;
            rect.UnderLayImageSkuPerPixelY = 2.0;

            rect.WorldPtToImagePt(new PointD(-20, -10, 0), out int x, out int y, PointD.Origin, false);

            Assert.Equal((10, 5), (x, y));
            PointD back = rect.ImagePtToWorldPt(x, y, PointD.Origin, false);
            Assert.Equal((-20.0, -10.0), (back.X, back.Y));
        }

        // The vars JSON of a sketch measured to the half inch is valid JSON on a machine with a decimal comma.
        [Fact]
        public void VarsJsonIsValidUnderADecimalCommaCulture()
        {
            var wrap = SketchBusiTests.NewSketchWithRoom(out _, out _);
            View.CreateView(wrap.SktDoc).MsrRounding = 63.5;

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            string json;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                json = wrap.SktDoc.GetAllVarsJSON();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            JObject vars = JObject.Parse(json);
            Assert.Equal(0.5, (double)vars["measurementRoundingInches"]);
            Assert.Single(vars["SKETCHLEVEL"]);
        }

        // A wall chain whose second wall has been deleted from the sketch answers its vertex look-ups for the walls
        // left (before, each threw a null reference).
        [Fact]
        public void WallChainLookupsSkipADeletedWall()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out Room room);
            Wall[] walls = room.GetWalls().ToArray();
            var chain = new CompositeWall(walls[0]);
            chain.AddWallSegRef(walls[1]);
            level.DeleteByID(walls[1].ID);
            Assert.Null(level.Document.GetByID<Wall>(walls[1].ID));

            var noVertex = (SktID)999999;
            var pairs = new List<KeyValuePair<SktID, SktID>> { new KeyValuePair<SktID, SktID>((SktID)999998, (SktID)999997) };
            Assert.False(chain.ContainsVertex(noVertex));
            Assert.False(chain.ContainsVertex(noVertex, pairs, null));
            Assert.Null(chain.GetAttachedWallSegRef(noVertex));
        }

        // The evaluator (internal to Sketch.Busi) with no flags.
        static object Calculate(string expression)
        {
            Assembly busi = typeof(Base).Assembly;
            System.Type handlerType = busi.GetType("Sketch.Busi.Data.SktEvalHandler", true);
            System.Type flagsType = busi.GetType("Sketch.Busi.Data.SktEvaluatorFlags", true);
            object handler = System.Activator.CreateInstance(handlerType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new[] { System.Enum.ToObject(flagsType, 0) }, null);
            MethodInfo calculate = busi.GetType("Sketch.Busi.Data.SktEvaluator", true)
                .GetMethod("Calculate", new[] { typeof(string), handlerType, typeof(string) });
            try
            {
                return calculate.Invoke(null, new[] { expression, handler, null });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        // A power after a closing parenthesis that follows a power still binds right to left: 2^(3)^2 = 2^9 (was 64).
        [Fact]
        public void PowerAfterParenthesisBindsRightToLeft()
        {
            Assert.Equal(512.0, (double)Calculate("2^(3)^2"), 9);
        }

        // A function written right after a number multiplies it: 2 ABS(-3) = 6 (before, the 2 was dropped, giving 3).
        [Fact]
        public void FunctionAfterNumberIsMultiplied()
        {
            Assert.Equal(6.0, (double)Calculate("2 ABS(-3)"), 9);
            Assert.Equal(14.0, (double)Calculate("2+4 ABS(-3)"), 9);
        }
    }
}
