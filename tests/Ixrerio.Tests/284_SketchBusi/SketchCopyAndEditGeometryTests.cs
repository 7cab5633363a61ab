/*
 * Each test builds its own small fixture, runs one Sketch.Busi operation on it and checks the
 * result, so no state passes between tests. The slice, roof wire and vertex break tests that need
 * a level get it from SketchBusiTests.NewSketchWithRoom. The roof import tests work on
 * free-standing polygons with no document at all. Coordinates are whole feet times Foot, so the
 * expected values read in feet.
 */
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    // Sketch.Busi: a level slice copied with its joist height, the arcs between roof wire lines
    // around a point, a vertex break near the end of an exterior surface side, and roof import
    // polygons copied onto and merged with other polygons.
    public class SketchCopyAndEditGeometryTests
    {
        /// <summary>
        /// Borrowed from SketchBusiTests so these coordinates use the same units as its room
        /// sketch: 1524 units a foot, so 10 * Foot is 15240.
        /// </summary>
        const double Foot = SketchBusiTests.Foot;

        [Fact]
        public void CopiedLevelSliceKeepsItsJoistHeight()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            var slice = level.AddChildObject<LevelSlice>();
            slice.Elevation = 8 * Foot;
            slice.JoistHeight = Foot;

            // The joist height was set to one foot (1524 units) before cloning, so a copy that
            // drops the field fails the check below.
            var copy = slice.CloneWithNewIDs<LevelSlice>();

            Assert.Equal(Foot, copy.JoistHeight);
        }

        [Fact]
        public void EveryArcAroundAPointRunsToTheNextLineInAngleOrder()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            // The frame is taken from a roof wire frame group added to the level, so its lines and
            // points belong to that level's document.
            var frame = level.AddChildObject<RoofWireFrameGroup>().RWF2;
            var center = new PointD(0, 0, 0);
            // Four lines out of one point, east, north, west and south.
            var lines = new[] { new PointD(10 * Foot, 0, 0), new PointD(0, 10 * Foot, 0), new PointD(-10 * Foot, 0, 0), new PointD(0, -10 * Foot, 0) }
                .Select(end => frame.AddLine(new LineSeg(center, end), 1, RoofWireLineType.Ridge)).ToArray();
            // All four lines start at the same center point; its ID is found by its position and
            // names the point the angles are measured around.
            SktID centerID = frame.FindPointXY(center, 1).ID;

            var angles = new LineAngles();
            // The east line, lines[0], is the main line whose arcs and neighbours are tested.
            Assert.True(angles.InitalizeAll(frame, lines[0], centerID, null));

            Assert.Equal(4, angles.Count);
            // Four lines spread evenly around the point split the full turn into four arcs of 360
            // / 4 = 90 degrees each.
            Assert.All(angles, a => Assert.Equal(90.0, a.AngleArc.SweepAngle, 6));
            RoofWireLines.LineAngle pre = null, post = null;
            Assert.True(angles.GetSaddlingLines(ref pre, ref post));
            // The main line's neighbours are the two lines at right angles to it, not the opposite one.
            Assert.Equal(new[] { lines[1].ID, lines[3].ID }, new[] { pre.Line.ID, post.Line.ID }.OrderBy(id => id).ToArray());
        }

        [Fact]
        public void VertexBreakNearTheEndOfASideCopiesTheEndCorner()
        {
            var square = new Polygon();
            square.AddPoint(new PointD(0, 0, 0));
            square.AddPoint(new PointD(10 * Foot, 0, 0));
            square.AddPoint(new PointD(10 * Foot, 10 * Foot, 0));
            square.AddPoint(new PointD(0, 10 * Foot, 0));
            var edit = new ManualEditPolygon(square);
            var side = new ExteriorSurface.ExSurfBreakOpData
            {
                OpType = ExteriorSurface.ExSurfBreakOpData.BreakRecordType.BreakManualEditVertex,
                SegmentId = 1,
                CopyOfLineSegment = square.GetSide(1),
            };
            // Within 25.4 units of the side's end corner (10', 10').
            double t = 1.0 - 10.0 / (10 * Foot);
            // The side is 10 * 1524 = 15240 units long, so t = 1 - 10 / 15240, about 0.99934, puts
            // the break 10 units short of the end corner. Both ends of the break use the same t.
            var record = new ExteriorSurface.PreExSurfBreakOpData(side, t, t);

            Assert.True(edit.DoBreak(record, true, false, out _, out _));

            // The four corners plus one new break vertex make five points, and the end corner is
            // expected unchanged at index 2.
            Assert.Equal(5, edit.EditedPoly.Count);
            Assert.Equal(new PointD(10 * Foot, 10 * Foot, 0), edit.EditedPoly[2]);
        }

        [Fact]
        public void RoofPolygonCopiedOntoAnotherHoldsOnlyTheSourceData()
        {
            var target = new RIPolygon();
            target.Lines.AddRange(new[] { "L1", "L2" });
            target.pointids.AddRange(new[] { "P1", "P2" });
            target.OtherTextureMaps.Add(new RIPolygon.TextureMap { TextureImageId = "old" });
            var source = new RIPolygon();
            source.AddPoint(new PointD(0, 0, 0));
            source.AddPoint(new PointD(Foot, 0, 0));
            source.AddPoint(new PointD(Foot, Foot, 0));
            source.Lines.AddRange(new[] { "L3", "L4", "L5" });
            source.pointids.AddRange(new[] { "P3", "P4", "P5" });
            source.OtherTextureMaps.Add(new RIPolygon.TextureMap { TextureImageId = "new" });

            // CopyFrom must replace the target's data, not add to it: the two old lines, the two
            // old point IDs and the "old" texture map must all be gone afterwards.
            target.CopyFrom(source);

            Assert.Equal(source.Lines, target.Lines);
            Assert.Equal(source.pointids, target.pointids);
            Assert.Equal(new[] { "new" }, target.OtherTextureMaps.Select(m => m.TextureImageId));
        }

        [Fact]
        public void RoofFacesMergedWithAnUnreportedAreaTotalTheirDrawnArea()
        {
            var merged = new RIPolygon();
            merged.AddPoint(new PointD(0, 0, 0));
            merged.AddPoint(new PointD(20 * Foot, 0, 0));
            merged.AddPoint(new PointD(20 * Foot, 10 * Foot, 0));
            merged.AddPoint(new PointD(0, 10 * Foot, 0));
            merged.ReportedArea = 100; // square feet of the reported half
            var unreported = new RIPolygon(); // ReportedArea stays -1

            // One part reports 100 square feet and the other reports nothing (-1).
            merged.MergeMemberData(unreported);
            var face = new RIFace();
            // The face's polygon is a copy of the merged 20 x 10 foot outline, so its drawn area
            // is 200 square feet.
            face.Poly.CopyFrom(merged);

            // Not 99 (100 + -1): with one part unreported the total comes from the outline.
            Assert.Equal(200.0, BusiCore.GetFaceTotals(new List<RIFace> { face }), 6);
        }
    }
}
