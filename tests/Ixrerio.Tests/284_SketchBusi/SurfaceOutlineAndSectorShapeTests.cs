using System.Linq;
using Sketch.Busi;
using Sketch.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    // Sketch.Busi: the wall polygon made from a ring of exterior surfaces with its short jogs
    // squared off, a roof clipping line cut by a face outline that has a side parallel to it,
    // and every sector of a level turned into a reference shape.
    public class SurfaceOutlineAndSectorShapeTests
    {
        const double Foot = SketchBusiTests.Foot;

        [Fact]
        public void SixInchJogInTheSurfaceOutlineIsSquaredOffInTheWallPolygon()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            // A 20 x 10 foot outline of six surfaces whose back side steps out by half a foot
            // halfway along; the 9 inch corner squaring takes the step out.
            double h = Foot / 2;
            var pts = new[] { new PointD(0, 0, 0), new PointD(20 * Foot, 0, 0), new PointD(20 * Foot, 10 * Foot, 0),
                new PointD(10 * Foot, 10 * Foot, 0), new PointD(10 * Foot, 10 * Foot + h, 0), new PointD(0, 10 * Foot + h, 0) };
            var surfaces = new System.Collections.Generic.List<ExteriorSurface>();
            for (int i = 0; i < pts.Length; i++)
            {
                var s = level.AddChildObject<ExteriorSurface>();
                s.Construct(pts[i], pts[(i + 1) % pts.Length], 0, 8 * Foot);
                surfaces.Add(s);
            }
            var polys = level.GetExteriorWallPolysFromExSurfs(surfaces);
            var poly = Assert.Single(polys);
            Assert.Equal(4, poly.Count);
        }

        [Fact]
        public void LineIsCutWhereItCrossesTheOutlineNotAtTheEndsOfAParallelSide()
        {
            // A triangle whose base (side 0) runs parallel to the line; the line at half height
            // crosses the two slanted sides at 5 and 15 feet.
            var triangle = new Polygon();
            triangle.AddPoint(new PointD(0, 0, 0));
            triangle.AddPoint(new PointD(20 * Foot, 0, 0));
            triangle.AddPoint(new PointD(10 * Foot, 10 * Foot, 0));
            var record = new ExteriorSurfaceClip.ClippingRecord(new LineSeg(new PointD(-10 * Foot, 5 * Foot, 0), new PointD(30 * Foot, 5 * Foot, 0)), null);

            new ExteriorSurfaceClip.ClippingRecords().ClipLineByPoly2D(triangle, record,
                out var lowT, out var inside, out var highT, 0.001);

            Assert.NotNull(inside);
            Assert.Equal(5 * Foot, inside.Line.P0.X, 3);
            Assert.Equal(15 * Foot, inside.Line.P1.X, 3);
            Assert.Equal(5 * Foot, lowT.Line.P1.X, 3);
            Assert.Equal(15 * Foot, highT.Line.P0.X, 3);
        }

        [Fact]
        public void EverySectorOfTheLevelBecomesAReferenceShape()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            level.AddChildObject<Sector>();
            level.AddChildObject<Sector>();

            level.ConvertSectorsToShapes();

            Assert.Empty(level.GetSectors());
            Assert.Equal(2, level.ChildrenOfType<RefShape>().Count());
        }
    }
}
