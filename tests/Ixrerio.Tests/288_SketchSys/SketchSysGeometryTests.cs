using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Sketch.Sys's geometry (sketch units are millimetres): area and perimeter, edge crossings,
    /// polygon clipping, triangulation of a floor with an opening, the self-intersection sweep
    /// for large outlines, the plot scale read from a print setting, and the VRML export.
    /// </summary>
    public class SketchSysGeometryTests
    {
        private static Polygon Square(double x0, double y0, double size)
        {
            return new Polygon(new PointD(x0, y0), new PointD(x0 + size, y0),
                new PointD(x0 + size, y0 + size), new PointD(x0, y0 + size));
        }

        /// <summary>
        /// The outline walked around a square in 400 steps a side, corners in the order given.
        /// </summary>
        private static Polygon Outline(params PointD[] corners)
        {
            var points = new List<PointD>();
            for (int c = 0; c < corners.Length; c++)
            {
                PointD a = corners[c], b = corners[(c + 1) % corners.Length];
                for (int i = 0; i < 400; i++)
                {
                    double t = i / 400.0;
                    points.Add(new PointD(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t));
                }
            }
            return new Polygon(points);
        }

        [Fact]
        public void RoomOutlineGivesAreaAndPerimeter()
        {
            var room = new Polygon(new PointD(0, 0), new PointD(4000, 0), new PointD(4000, 3000), new PointD(0, 3000));

            Assert.Equal(12000000, room.Area(), 3);
            Assert.Equal(14000, room.Perimeter(), 3);
        }

        [Fact]
        public void WallMeetingAnotherMidwayIsFoundAtItsStart()
        {
            var wall = new LineSeg(new PointD(0, 0), new PointD(4000, 0));
            var partition = new LineSeg(new PointD(2000, 0), new PointD(2000, 1500));

            Assert.True(wall.IntersectsXY(partition, out uint atEnd, out bool collinear, out PointD at));

            Assert.Equal(new PointD(2000, 0), at);
            Assert.False(collinear);
            Assert.Equal((uint)IntAtEndPoints.B0, atEnd); // on the partition's start, inside the wall
        }

        [Fact]
        public void OverlappingSquaresSplitIntoCommonAndRemainingParts()
        {
            var a = Square(0, 0, 10000);
            var b = Square(5000, 5000, 10000);
            var aMinusB = new Polygons();
            var aAndB = new Polygons();
            var bMinusA = new Polygons();

            Assert.True(a.IntersectXY(b, aMinusB, aAndB, bMinusA));

            Assert.Equal(25000000, aAndB.Sum(p => p.Area()), 0);
            Assert.Equal(75000000, aMinusB.Sum(p => p.Area()), 0);
            Assert.Equal(75000000, bMinusA.Sum(p => p.Area()), 0);
        }

        [Fact]
        public void FloorWithOpeningTriangulatesAroundIt()
        {
            Polygon floor = Square(0, 0, 10000);
            Polygon opening = Square(4000, 4000, 2000);

            Polygons triangles = PolygonTriangulator.TesselatePolyWithHoles(floor, new[] { opening }, 1e-6);

            Assert.All(triangles, t => Assert.Equal(3, t.Count));
            Assert.Equal(96000000, triangles.Sum(t => t.Area()), 0);
            Assert.DoesNotContain(triangles, t => t.IsPtInside(new PointD(5000, 5000)));
        }

        [Fact]
        public void LargeOutlineCrossingItselfIsFoundBySweep()
        {
            // 1600 points: more than the 1400 below which the quick pairwise test is used.
            Polygon square = Outline(new PointD(0, 0), new PointD(100000, 0), new PointD(100000, 100000), new PointD(0, 100000));
            Polygon bowTie = Outline(new PointD(0, 0), new PointD(100000, 100000), new PointD(100000, 0), new PointD(0, 100000));

            Assert.False(square.SelfIntersect());
            Assert.True(bowTie.SelfIntersect(out int edge0, out int edge1));
            // The two diagonals cross at their middles: edge 199 of the first, 1000 of the second.
            Assert.Equal(new[] { 199, 1000 }, new[] { edge0, edge1 }.OrderBy(e => e));
        }

        [Fact]
        public void PrintScaleFactorNamesThePlotScale()
        {
            Assert.Equal(PlotScaleEnum.OneEight, PrintHelper.GetScaleEnum(96));     // 1/8" = 1'
            Assert.Equal(PlotScaleEnum.OneEq200, PrintHelper.GetScaleEnum(200));   // metric 1:200
            Assert.Equal(PlotScaleEnum.Custom, PrintHelper.GetScaleEnum(97));
        }

        [Fact]
        public void VrmlExportSharesCoordinatesBetweenShapes()
        {
            string file = Path.Combine(Path.GetTempPath(), "SketchSysGeometryTests.wrl");
            var face = new GeomD();
            face.AddPoint(new PointD(0, 0, 0));
            face.AddPoint(new PointD(1000, 0, 0));
            face.AddPoint(new PointD(0, 1000, 0));

            var vrml = new RendVrml();
            vrml.Start(file);
            vrml.Polygon(face, new PointD(0, 0, 1), RenderFillType.RFT_FILL);
            vrml.Line(new PointD(1000, 0, 0), new PointD(0, 1000, 0));
            vrml.Finish();
            string text = File.ReadAllText(file);
            File.Delete(file);

            Assert.StartsWith("#VRML V2.0 utf8", text);
            Assert.Contains("point [\r\n\t0 0 0,\r\n\t1000 0 0,\r\n\t0 1000 0]", text);
            Assert.Contains("coordIndex [0, 1, 2, -1,", text);   // the face, then its reverse side
            Assert.Contains("coordIndex [1, 2, -1]", text);      // the line reuses the face's points
            Assert.Contains("translation -500 -500 0", text);    // centred on the drawing's bounds
        }
    }
}
