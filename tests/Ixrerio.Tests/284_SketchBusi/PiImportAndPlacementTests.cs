using System.Globalization;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Logic;
using Xunit;

namespace Ixrerio.Tests
{
    // Sketch.Busi: a property file imported by PiDataImport (aligned to the grid or not), the depth
    // measurements an exterior surface move shows (DepthMeasurementHelper), a shape moved with the
    // 3D place tool and a level slice dragged after its base slice is gone.
    public class PiImportAndPlacementTests
    {
        static Document NewDocument(bool isMetric)
        {
            var sv = new StateVariables();
            new WrapDocModule().CreateUnattachedAppDocument(sv);
            return new WrapDocument(isMetric, sv, new SketchClientNoOp(sv)).SktDoc;
        }

        static SketchXMLDocument PropertyFile(string body)
        {
            var xml = new SketchXMLDocument();
            xml.LoadXml("<PROPERTY>" + body + "</PROPERTY>");
            return xml;
        }

        // Two points and a wall line between them that runs 10 degrees off the X axis, so aligning
        // to the grid turns the points.
        const string SkewedWall =
            "<POINTS><POINT id=\"C1\" data=\"0,0,3\"/><POINT id=\"C2\" data=\"9.84807753,1.73648178,3\"/></POINTS>" +
            "<LINES><LINE id=\"L1\" type=\"WALL\" path=\"C1,C2\"/></LINES>";

        static PointD PointData(SketchXMLDocument xml, string id)
        {
            var data = xml.InnerDocument.SelectSingleNode("//POINT[@id='" + id + "']").Attributes["data"].Value;
            var v = data.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new PointD(v[0], v[1], v[2]);
        }

        // A property that has points but no lines, aligned to the grid, imports (the bearing count
        // read the missing lines element).
        [Fact]
        public void AlignToGridImportOfPointsWithoutLines()
        {
            var doc = NewDocument(false);
            var xml = PropertyFile("<POINTS><POINT id=\"C1\" data=\"0,0,0\"/><POINT id=\"C2\" data=\"10,0,0\"/></POINTS>");

            PiDataImport.ImportPiData(doc, xml, 1, true);

            Assert.True(doc.GetExteriorLevel().IsPiImported);
        }

        // Aligning to the grid turns the points in the file about their centre: their elevation and
        // the distance between them stay as they were, in an imperial and in a metric sketch (the
        // points were written back 100 or 30 file units lower, and a metric sketch's divided by 5000
        // where they had been scaled by 1524).
        [Fact]
        public void AlignToGridKeepsPointElevationsAndDistances()
        {
            foreach (bool isMetric in new[] { false, true })
            {
                var xml = PropertyFile(SkewedWall);

                PiDataImport.ImportPiData(NewDocument(isMetric), xml, 1, true);

                PointD c1 = PointData(xml, "C1"), c2 = PointData(xml, "C2");
                Assert.Equal(3.0, c1.Z, 6);
                Assert.Equal(3.0, c2.Z, 6);
                Assert.Equal(10.0, c1.Distance2D(c2), 6);
                Assert.Equal(0.0, c2.Y - c1.Y, 6);
            }
        }

        // Every polygon's orientation turns with the points once, the later siblings as much as the
        // first.
        [Fact]
        public void AlignToGridTurnsEachPolygonOrientationOnce()
        {
            var xml = PropertyFile(SkewedWall +
                "<EXTRA><POLYGON orientation=\"90\"/><POLYGON orientation=\"90\"/><POLYGON orientation=\"90\"/></EXTRA>");

            PiDataImport.ImportPiData(NewDocument(false), xml, 1, true);

            var orientations = xml.InnerDocument.SelectNodes("//POLYGON").Cast<System.Xml.XmlNode>()
                .Select(n => n.Attributes["orientation"].Value).ToArray();
            Assert.NotEqual("90.0", orientations[0]);
            Assert.Equal(new[] { orientations[0], orientations[0], orientations[0] }, orientations);
        }

        // The north given in the file's attributes turns the sketch's compass.
        [Fact]
        public void NorthFromTheFileSetsTheCompass()
        {
            var doc = NewDocument(false);
            var xml = PropertyFile("<ATTRIBUTES><ATTRIBUTE name=\"degreesFromNorth\" value=\"30\"/></ATTRIBUTES>");

            PiDataImport.ImportPiData(doc, xml, 1, false);

            Assert.Equal(330.0, doc.CompassRotation, 6);
        }

        const double Foot = SketchBusiTests.Foot;

        static PointD Ft(double x, double y)
        {
            return new PointD(x * Foot, y * Foot, 0);
        }

        // A wall 10 feet long on the X axis between two neighbouring walls, each given from its far
        // end; the helper is built as an exterior surface move builds it.
        static DepthMeasurementHelper DepthHelper(Document doc, PointD farEnd0, PointD farEnd1)
        {
            var line = new LineSeg(Ft(0, 0), Ft(10, 0));
            return new DepthMeasurementHelper(line, new LineSeg(farEnd0, line.P0), new LineSeg(farEnd1, line.P1),
                doc, 0, ExteriorSurface.EpsilonSamePoint);
        }

        static uint[] Ids(Measurements mmts)
        {
            return Enumerable.Range(0, mmts.Count).Select(i => mmts[i].GetID()).ToArray();
        }

        // A depth hidden while the moved wall's end sat level with the far end is shown again once
        // the far end falls within the wall.
        [Fact]
        public void HiddenDepthShowsAgainWhenTheSideTurnsAcute()
        {
            var doc = NewDocument(false);
            var helper = DepthHelper(doc, Ft(0, -5), Ft(10, -5));

            helper.Update(new LineSeg(Ft(0, 0), Ft(10, 5)));
            var hidden = new Measurements();
            helper.GetMeasurements(hidden, 0, false);
            Assert.DoesNotContain(Ids(hidden), id => id == (uint)MSR_TYPE.MSR_BREAK);

            helper.Update(new LineSeg(Ft(-2, 3), Ft(8, 3)));
            var shown = new Measurements();
            helper.GetMeasurements(shown, 0, false);
            Assert.Contains(Ids(shown), id => id == (uint)MSR_TYPE.MSR_BREAK);
        }

        // On an obtuse side the depth shown runs from the wall's end to the line through the far end;
        // entering a new depth moves the wall across by the difference.
        [Fact]
        public void DepthEnteredOnAnObtuseSideMovesTheWallAcross()
        {
            var doc = NewDocument(false);
            var helper = DepthHelper(doc, Ft(-4, -5), Ft(10, -5));
            var depth = new LinearMeasurement(helper, MSR_TYPE.MSR_BREAK, false, doc);
            Assert.True(helper.GetLinearMeasurement(depth, out PointD pt0, out PointD pt1));
            Assert.Equal(5 * Foot, pt0.Distance2D(pt1), 6);

            Assert.True(helper.UpdateMeasurementWork(depth, 8 * Foot, out PointD midPoint));

            Assert.Equal(5 * Foot, midPoint.X, 6);
            Assert.Equal(3 * Foot, midPoint.Y, 6);
        }

        // Moving a shape with the 3D place tool follows the cursor over the floor (the move
        // constructor left the tool's outline unmade).
        [Fact]
        public void ShapeMovedWithThePlaceToolFollowsTheCursor()
        {
            var wc = SketchTemplateTests.NewSketch();
            var doc = wc.SktDoc;
            var shape = wc.GetCurrentLevel().AddChildObject<RefShape>();
            shape.SetInteriorPolygon(new Polygon(new PointD(0, 0, 0), new PointD(1524, 0, 0), new PointD(1524, 1524, 0), new PointD(0, 1524, 0)));

            var place = new PlaceCustomShape3D(doc, shape);
            var dp = new DisplayParams(0, wc.GetView(), wc.Engine);
            place.DoHover(dp, null, new PointD(3048, 3048, 0), new PointD(3048, 3048, 0));

            Assert.True(place.LastPosValid);
        }

        // A reference line dragged out in 3D shows its length as it goes.
        [Fact]
        public void LineBeingPlacedShowsItsLength()
        {
            var wc = SketchTemplateTests.NewSketch();
            var level = wc.GetCurrentLevel();
            var place = new PlaceLine3D(wc.SktDoc) { DragObject = level };
            var dp = new DisplayParams(0, wc.GetView(), wc.Engine);

            place.DoHover(dp, level, Ft(0, 0), Ft(6, 8));

            var shown = place.GetCurrMeasurements3d();
            Assert.Equal(1, shown.Count);
            Assert.Equal(10 * Foot, shown[0].GetValue(true), 6);
        }

        // A slice dragged after the slices were applied (which removes the base slice) takes the
        // height under the cursor.
        [Fact]
        public void LevelSliceDraggedWithoutABaseSlice()
        {
            var wc = SketchTemplateTests.NewSketch();
            var view = wc.GetView();
            var prim = new LevelSlicePrim(SKT_EP_TYPE.ELTWORK, wc.SktDoc, wc.GetCurrentLevel(), view);
            prim.AddBaseElevationSlice(view, wc.GetCurrentLevel().FloorElev);
            prim.RemoveCurrentSlice();
            Assert.Null(prim.GetBaseSlice());

            var pt = new PointD(0, 0, 8 * Foot);
            prim.DragTo(view, ref pt);
            prim.DragTo(view, ref pt);

            Assert.False(prim.GetCurrentSliceBounds().IsEmpty());
        }
    }
}
