using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends in Sketch.Sys's geometry: an arc added to a drawing path keeps its start angle,
    /// inflating an outline moves a vertex that sits between two collinear sides, clipping against
    /// several obstacles clips every piece, intersecting with a degenerate outline gives nothing,
    /// a segment covering another on both ends overlaps it, moving a downward-facing plane keeps
    /// its facing, points that differ by rounding are one key in a hash set, and the longest
    /// spread of a triangle counts its own corners only.
    /// </summary>
    public class SketchSysGeometryMendsTests
    {
        private static Polygon Box(double x0, double y0, double x1, double y1)
        {
            return new Polygon(new PointD(x0, y0), new PointD(x1, y0), new PointD(x1, y1), new PointD(x0, y1));
        }

        [Fact]
        public void ArcAddedToPathStartsAtItsStartAngle()
        {
            var arc = new Arc(new PointD(0, 0), new PointD(0, 1000), new PointD(-1000, 0));
            var path = new PathInfo();

            path.AddArc(ref arc, false);

            PathItem item = path.Figures[0][0];
            Assert.Equal(arc.StartAngle, item.StartAngle, 6);
            Assert.Equal(arc.SweepAngle, item.SweepAngle, 6);
        }

        [Fact]
        public void InflatedOutlineMovesVertexBetweenCollinearSides()
        {
            // A 4000 square whose bottom side is split in two at (2000, 0).
            var outline = new Polygon(new List<PointD>
            {
                new PointD(0, 0), new PointD(2000, 0), new PointD(4000, 0),
                new PointD(4000, 4000), new PointD(0, 4000)
            });

            Assert.True(outline.InflateUniformXY(500));

            Assert.Contains(Enumerable.Range(0, outline.Count), i => outline[i].IsEqual(new PointD(2000, -500), 1e-6));
            Assert.Equal(5000.0 * 5000.0, outline.Area(), 0);
        }

        [Fact]
        public void ClippingAgainstTwoObstaclesClipsEveryPiece()
        {
            var floor = Box(0, 0, 30000, 10000);
            // A strip across the middle splits the floor in two pieces.
            var strip = Box(10000, -1000, 20000, 11000);
            // A U passing under the strip notches the bottom of both pieces by 2000 x 2000.
            var u = new Polygon(new List<PointD>
            {
                new PointD(2000, -3000), new PointD(28000, -3000), new PointD(28000, 2000),
                new PointD(26000, 2000), new PointD(26000, -2000), new PointD(4000, -2000),
                new PointD(4000, 2000), new PointD(2000, 2000)
            });
            var pieces = new Polygons();

            Polygon.GetClipPolys(floor, new Polygons { strip, u }, pieces);

            Assert.Equal(2, pieces.Count);
            Assert.Equal(300000000.0 - 100000000.0 - 2 * 4000000.0, pieces.Sum(p => p.Area()), 0);
        }

        [Fact]
        public void IntersectingWithDegenerateOutlineGivesNothing()
        {
            var room = Box(0, 0, 1000, 1000);
            var line = new Polygon(new List<PointD> { new PointD(0, 0), new PointD(500, 500) });

            Polygons common = PolygonsEpsilon.IntersectAllPolysXY(room, line, 1e-3);

            Assert.Empty(common);
        }

        [Fact]
        public void SegmentCoveringAnotherOnBothEndsOverlapsAllOfIt()
        {
            var longTop = new LineSeg(new PointD(0, 0), new PointD(6000, 0));
            var shortTop = new LineSeg(new PointD(1000, 0), new PointD(4000, 0));

            Assert.True(LineSeg.OverlapOfTwoLines(longTop, shortTop, 0.0, out LineSeg overlap));

            Assert.True(overlap.IsEqual(shortTop));
        }

        [Fact]
        public void MovedDownwardPlaneKeepsItsFacing()
        {
            var ceiling = new PlaneEq(new PointD(0, 0, 1000), new PointD(0, 0, -1));

            PlaneEq moved = ceiling.Transform(new Transform());

            Assert.Equal(-1.0, moved.C, 6);
            Assert.Equal(ceiling.D, moved.D, 6);
        }

        [Fact]
        public void PointsDifferingByRoundingAreOneKey()
        {
            var corners = new HashSet<PointD> { new PointD(1000.1, 2000.2), new PointD(1000.1 + 1e-9, 2000.2) };

            Assert.Single(corners);
        }

        [Fact]
        public void LongestSpreadOfTriangleCountsItsCornersOnly()
        {
            // Built point by point, so the point array keeps room for a fourth point.
            var triangle = new Polygon();
            triangle.AddPoint(new PointD(10000, 10000));
            triangle.AddPoint(new PointD(13000, 10000));
            triangle.AddPoint(new PointD(10000, 14000));

            Assert.Equal(5000, triangle.GetLongestDistance(), 6);
        }
    }
}
