using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface;
using Sketch.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Sketch.Sys mends: image metadata loads from its JSON and turns an ortho image by its angle
    /// in degrees; Simplify keeps a leading minus and drops only the zero of "x-0"; an arc on an
    /// upper level still meets a line through it; a room whose listing starts just after a short
    /// jog gets the same wall check as any other listing; a symmetric room gets its label at the
    /// centre; and taking the loops out of a crossing outline lists each point once.
    /// </summary>
    public class SketchSysImagingAndCalcMendsTests
    {
        /// <summary>
        /// A map-aligned (ortho) image of 100 by 100 pixels covering 100 by 100 UTM metres, turned
        /// by the given angle.
        /// </summary>
        private static string OrthoJson(double rotAngle)
        {
            return "{\"image_id\":\"front\",\"orientation\":\"V\",\"projection\":\"UTM\"," +
                "\"raster_size_width\":100,\"raster_size_height\":100," +
                "\"bounds_lf\":0,\"bounds_rt\":100,\"bounds_tp\":100,\"bounds_bt\":0," +
                "\"rotAngle\":" + rotAngle + "}";
        }

        [Fact]
        public void ImageMetadataLoadsFromJson()
        {
            var metadata = new ImageMetadata(OrthoJson(0));

            Assert.True(metadata.Valid);
            Assert.Equal(ImageMetadata.Mode.Ortho, metadata.GetProjectionMode());
        }

        [Fact]
        public void OrthoImageTurnedNinetyDegreesMapsEastOffsetOntoPixelColumnOfTheCorner()
        {
            var metadata = new ImageMetadata(OrthoJson(90));

            // 10 m east of the top-left corner: a quarter turn puts it straight above or below
            // the corner pixel, 10 pixels away.
            PointD pixel = metadata.TransformWorldToPixel(new PointD(10, 100, 0));

            Assert.Equal(0, pixel.X, 6);
            Assert.Equal(10, Math.Abs(pixel.Y), 6);
        }

        [Fact]
        public void SimplifyKeepsLeadingMinus()
        {
            Assert.Equal("-F+W", new ExpressionEvaluator().Simplify("-F+W"));
        }

        [Fact]
        public void SimplifyOfMinusZeroKeepsTheOtherOperand()
        {
            Assert.Equal("F+W", new ExpressionEvaluator().Simplify("F-0+W"));
        }

        [Fact]
        public void ArcOnUpperLevelMeetsLineThroughIt()
        {
            // A half circle of radius 1000 whose centre sits 2500 up, crossed by a line through
            // the centre at right angles to its chord.
            var arc = new Arc(new PointD(0, 0, 2500), new PointD(1000, 0, 2500), new PointD(-1000, 0, 2500));

            int hits = arc.IntersectLine(new PointD(0, -2000, 0), new PointD(0, 2000, 0), out PointD at, out _);

            Assert.Equal(1, hits);
            Assert.Equal(0, at.X, 6);
            Assert.Equal(1000, Math.Abs(at.Y), 6);
        }

        [Fact]
        public void RoomCheckDoesNotDependOnWhereTheOutlineStarts()
        {
            // A 6000 by 3000 room whose bottom wall has a short jog: it runs east to (0,0), steps
            // back to (-200,100) and runs on east 100 higher.
            var fromJog = new List<PointD>
            {
                new PointD(-200, 100), new PointD(3000, 100), new PointD(3000, 3000),
                new PointD(-3000, 3000), new PointD(-3000, 0), new PointD(0, 0)
            };
            // The same outline listed from its bottom-left corner.
            var fromCorner = fromJog.Skip(4).Concat(fromJog.Take(4)).ToList();
            double minWallSeparation = DimDefs.GetDimDef(false).MinRoomSize;

            DataSelfIntersectPoly2D corner = DataCalculators.SelfIntersectPoly2D(new Polygon(fromCorner));
            DataSelfIntersectPoly2D jog = DataCalculators.SelfIntersectPoly2D(new Polygon(fromJog));

            Assert.False(corner.EvalutatorInsideOutRoom(3.0, 0.0, minWallSeparation, .001));
            Assert.False(jog.EvalutatorInsideOutRoom(3.0, 0.0, minWallSeparation, .001));
        }

        [Fact]
        public void LabelOfSymmetricRoomIsAtItsCentre()
        {
            // A 6000 by 2000 room with its four corners cut at a slant, symmetric about (3000, 1000).
            var room = new Polygon(new List<PointD>
            {
                new PointD(0, 1000), new PointD(1300, 0), new PointD(4700, 0),
                new PointD(6000, 1000), new PointD(4700, 2000), new PointD(1300, 2000)
            });

            PointD label = new FindLabelPosition().Find(room, 0.5);

            Assert.Equal(3000, label.X, 6);
            Assert.Equal(1000, label.Y, 6);
        }

        [Fact]
        public void RemovingLoopsListsEachPointOnce()
        {
            // A room outline whose last walls run back across the room and cross each other.
            var outline = new Polygon(new List<PointD>
            {
                new PointD(0, 0), new PointD(4000, 0), new PointD(4000, 3000),
                new PointD(0, 1000), new PointD(2000, 1000), new PointD(0, 3000)
            });

            Assert.True(new CarpetPolygonInflate().RemoveLoops(outline));

            var points = Enumerable.Range(0, outline.Count).Select(i => outline[i].X + "," + outline[i].Y).ToList();
            Assert.Equal(points.Count, points.Distinct().Count());
        }
    }
}
