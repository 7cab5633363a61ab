using System.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    // Sketch.Busi: a reference point's base height set through its properties (below the level,
    // and above an exterior surface), a wire line added to a roof wire area, a railing wall's post
    // spacing saved and reopened, and a dimension-dialog room reshaped to a diamond.
    public class RefPointRoofWireRailingAndRoomShapeTests
    {
        const double Foot = SketchBusiTests.Foot;

        static Result Set(Base obj, PropID id, object value, Properties dependent = null)
        {
            UpdateType flags = 0;
            return obj.SetProperty(new Property(id, value, false), ref flags, dependent);
        }

        // The point is put below the level, and the base height shown afterwards is committed as
        // the user sees it; the point stays below.
        [Fact]
        public void RefPointSwitchedBelowLevelStaysBelowWhenShownHeightIsCommitted()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            var pt = level.AddChildObject<RefPoint>();
            pt.Position = new PointD(Foot, Foot, level.FloorElev);
            Set(pt, PropID.BaseHeight, 2 * Foot);

            var shown = new Properties { new Property(PropID.BaseHeight, 2 * Foot, false) };
            Set(pt, PropID.FloorAbove, RELATION_TO_LEVEL.BELOW, shown);
            Assert.Equal(-2 * Foot, pt.BaseHeight, 6);

            Set(pt, PropID.BaseHeight, shown.Find(PropID.BaseHeight).Value);
            Assert.Equal(-2 * Foot, pt.BaseHeight, 6);
        }

        // An exterior surface 8 feet high from the floor of the exterior level: a point on it
        // given a base height of 20 feet lies above the surface and drops back to its base.
        [Fact]
        public void RefPointOnExteriorSurfaceRaisedAboveTheSurfaceDropsToItsBase()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            var ext = level.Parent.AddChildObject<Level>();
            ext.IsExteriorLevel = true;
            var surf = ext.AddChildObject<ExteriorSurface>();
            surf.Construct(new PointD(0, 0, 0), new PointD(12 * Foot, 0, 0), ext.FloorElev, 8 * Foot);
            var pt = surf.AddChildObject<RefPoint>();
            pt.Position = new PointD(6 * Foot, 0, ext.FloorElev + 2 * Foot);

            pt.BaseHeight = 20 * Foot;

            Assert.Equal(0.0, pt.BaseHeight, 6);
            Assert.Equal(ext.FloorElev, pt.Position.Z, 6);
        }

        // A line added to wire area 1 of a roof wire frame with no points yet gets two new end
        // points in that area.
        [Fact]
        public void WireLineAddedToAnAreaWithoutPointsGetsNewEndPointsInThatArea()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            var frame = level.AddChildObject<RoofWireFrameGroup>().RWF2;

            var line = frame.AddLine(new LineSeg(new PointD(0, 0, 0), new PointD(10 * Foot, 0, 0)), 1, RoofWireLineType.Ridge);

            var ends = frame.GetPoints(1).ToList();
            Assert.Equal(2, ends.Count);
            Assert.Equal(new[] { line.Pt0Id, line.Pt1Id }.OrderBy(i => i), ends.Select(p => p.ID).OrderBy(i => i));
        }

        // The post spacing of a railing wall is written with the sketch and read back when the
        // sketch is opened again.
        [Fact]
        public void RailingWallPostSpacingIsReadBackFromTheSavedSketch()
        {
            var wrap = SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            var railing = level.AddChildObject<RailingWall>();
            railing.RailingPostSpacing = 8 * Foot;

            var xml = new SketchXMLDocument();
            var xout = new XOutStream(xml);
            xout.WritbrimeRelDocumentsBegin();
            Assert.True(xout.Write(wrap.SktDoc));
            xout.WritbrimeRelNodeEnd();
            var appDoc = (AppDocument)new WrapDocModule().CreateUnattachedAppDocument(new StateVariables());
            Assert.True(appDoc.OpenDocument(xml));

            var read = appDoc.GetWrapDoc(0).SktDoc.GetByID<RailingWall>(railing.ID);
            Assert.NotNull(read);
            Assert.Equal(8 * Foot, read.RailingPostSpacing, 6);
        }

        // The 12 x 10 foot room reshaped to the same diamond, listed once from its bottom corner
        // and once from its right corner, ends up with the same vertices either way.
        [Fact]
        public void RoomReshapedToADiamondDoesNotDependOnTheDiamondsStartVertex()
        {
            string Reshape(params PointD[] diamond)
            {
                SketchBusiTests.NewSketchWithRoom(out Level level, out Room room);
                Assert.True(room.ManuallyUpdateGeometryOfStandAloneRoom(new Polygon(diamond)));
                return string.Join(" ", level.ChildrenOfType<LevelVertex>()
                    .Select(v => System.Math.Round(v.Point.X) + "," + System.Math.Round(v.Point.Y)).OrderBy(s => s));
            }
            var right = new PointD(10 * Foot, 0, 0);
            var top = new PointD(0, 10 * Foot, 0);
            var left = new PointD(-10 * Foot, 0, 0);
            var bottom = new PointD(0, -10 * Foot, 0);

            Assert.Equal(Reshape(bottom, right, top, left), Reshape(right, top, left, bottom));
        }
    }
}
