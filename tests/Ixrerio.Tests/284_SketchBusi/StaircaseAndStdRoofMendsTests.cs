using System.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    // Sketch.Busi: a gable roof raised on high eaves takes a new ridge height (the slope check
    // measures the rise above the eave), a turret's rafter length is taken with its peak height
    // locked, a roof's faces keep unique IDs when one face keeps its ID and a later one is renamed,
    // a roof read from a sketch without the framing-type field keeps a real framing type, a combine
    // with a chosen main group keeps that main after the selected subgroup is split off, an
    // orthographic camera view copied into another view stays orthographic, and photos and snap
    // lines offer no copy.
    public class StaircaseAndStdRoofMendsTests
    {
        const double Foot = SketchBusiTests.Foot;

        static Result Set(Base obj, PropID id, object value)
        {
            UpdateType flags = 0;
            return obj.SetProperty(new Property(id, value, false), ref flags, null);
        }

        // A gable roof added the way the dimension dialog adds one (AutoAddPrimitive).
        static StdRoof2 AddGableRoof(Level level, double length, double width, double slope)
        {
            var before = level.GetStdRoof2s().Select(r => r.ID).ToList();
            var add = new AutoAddPrimitive(level.Document, level);
            add.Shape = AutoAddShape.Gable;
            add.AutoPosition = true;
            add.Values[AutoAddValue.Length] = length;
            add.Values[AutoAddValue.Width] = width;
            add.Values[AutoAddValue.Slope] = slope;
            Assert.Equal(ResultCodes.RC_OK, add.AddPrim().Code);
            return level.GetStdRoof2s().Single(r => !before.Contains(r.ID));
        }

        // A flat room added the way the dimension dialog adds one.
        static Room AddRoom(Level level, double length, double width)
        {
            var before = level.GetRooms(false).Select(r => r.ID).ToList();
            var add = new AutoAddPrimitive(level.Document, level);
            add.Shape = AutoAddShape.Flat;
            add.AutoPosition = true;
            add.Values[AutoAddValue.Length] = length;
            add.Values[AutoAddValue.Width] = width;
            add.Values[AutoAddValue.Height] = 8 * Foot;
            Assert.Equal(ResultCodes.RC_OK, add.AddPrim().Code);
            return level.GetRooms(false).Single(r => !before.Contains(r.ID));
        }

        // A 6/12 gable on a 30 by 20 foot footprint, its eaves raised 40 feet: a ridge 6 feet
        // above the eaves is a gentle rise over either half-span, so the first case (slopes
        // change, the footprint stays) takes it, with no other measurement adjusted.
        [Fact]
        public void GableOnHighEavesTakesARidgeHeightWithoutMovingItsFootprint()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            var roof = AddGableRoof(level, 30 * Foot, 20 * Foot, 0.5 * Foot);
            roof.AdjustHeight(40 * Foot);
            double eave = roof.GetEaveHeight(Roof2.Side.A);
            Assert.Equal(40 * Foot, eave, 3);

            double area = roof.GetFPPoly().AreaXY();

            var result = Set(roof, PropID.RidgeHeight, eave + 6 * Foot);

            Assert.Equal(ResultCodes.RC_OK, result.Code);
            Assert.Equal(eave + 6 * Foot, roof.GetRidgeHeight(0), 3);
            Assert.Equal(area, roof.GetFPPoly().AreaXY(), 3);
        }

        // A gable changed to a turret, its peak height locked: a longer rafter is taken by widening
        // the turret, and the peak stays where it was.
        [Fact]
        public void TurretRafterLengthIsTakenWithThePeakHeightLocked()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            var roof = AddGableRoof(level, 30 * Foot, 20 * Foot, 0.5 * Foot);
            Assert.False(Set(roof, PropID.RoofType, RoofType.Turret).IsError());
            Roof2.UpdateRoofSurfaces(level, false, false, true, false);
            double peak = roof.GetRidgeHeight(0);
            roof.SetPropertyLocked(PropID.PeakHeights, true);

            var result = Set(roof, PropID.RafterLength, 20 * Foot);

            Assert.NotNull(result);
            Assert.False(result.IsError(), result.Code.ToString());
            Assert.Equal(peak, roof.GetRidgeHeight(0), 3);
            var rafter = new Property(PropID.RafterLength, false);
            Assert.True(roof.GetProperty(PropID.RafterLength, rafter));
            Assert.Equal(20 * Foot, (double)rafter.Value, 3);
        }

        // Of a roof's faces the first keeps its ID, free on the level, and the second collides
        // with the other roof's: the renamed face takes an ID no other face holds.
        [Fact]
        public void RoofFacesRenamedPastAKeptFaceStayUnique()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            var first = AddGableRoof(level, 30 * Foot, 20 * Foot, 0.5 * Foot);
            var second = AddGableRoof(level, 30 * Foot, 20 * Foot, 0.5 * Foot);
            var taken = first.GetFaceUniqueIDs();
            var free = Enumerable.Range(1, 100).Select(i => (SktFaceID)i).First(i => !taken.Contains(i));
            var faces = second.GetFaces();
            Assert.True(faces.Count >= 2);
            faces[0].SetUniqueID(free);
            faces[1].SetUniqueID(taken[0]);

            second.GiveFacesUniqueNames();

            var all = first.GetFaceUniqueIDs().Concat(second.GetFaceUniqueIDs()).ToList();
            Assert.Equal(all.Count, all.Distinct().Count());
            Assert.Equal(free, second.GetFaces()[0].GetUniqueID());
        }

        // A roof whose centers are 24 inches, read from a sketch written without the framing-type
        // field (as older sketches are), keeps the stick framing a new roof has.
        [Fact]
        public void RoofReadWithoutFramingTypeKeepsStickFraming()
        {
            var wrap = SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            var roof = AddGableRoof(level, 30 * Foot, 20 * Foot, 0.5 * Foot);
            roof.FrameCenterID = FramingCenterID.FRMC_TWENTIFOUR;
            roof.FrameCenterStickID = FramingCenterID.FRMC_TWENTIFOUR;
            var xml = new SketchXMLDocument();
            var xout = new XOutStream(xml);
            xout.WritbrimeRelDocumentsBegin();
            Assert.True(xout.Write(wrap.SktDoc));
            xout.WritbrimeRelNodeEnd();
            var element = (System.Xml.XmlElement)xml.InnerDocument.SelectSingleNode("//*[@roofFramingType]");
            element.RemoveAttribute("roofFramingType");

            var appDoc = (AppDocument)new WrapDocModule().CreateUnattachedAppDocument(new StateVariables());
            Assert.True(appDoc.OpenDocument(xml));

            var read = appDoc.GetWrapDoc(0).SktDoc.GetByID<StdRoof2>(roof.ID);
            Assert.Equal(RoofConstruction.RFT_STICK_FRAME, read.RoofFramingType);
            Assert.Equal(FramingCenterID.FRMC_TWENTIFOUR, read.FrameCenterStickID);
        }

        // A large room with a small subgroup and a second small room are combined into the second
        // room: the subgroup is first split off, and the chosen main stays the main.
        [Fact]
        public void CombineIntoAChosenMainKeepsItAfterSplittingASubgroup()
        {
            SketchBusiTests.NewSketchWithRoom(out Level level, out _);
            var big = AddRoom(level, 30 * Foot, 30 * Foot);
            var sub = AddRoom(level, 8 * Foot, 8 * Foot);
            var chosen = AddRoom(level, 10 * Foot, 10 * Foot);
            Assert.False(new SubGroup(level).Combine(new SktIDs { big.ID, sub.ID }, big.ID, 0, true, false).IsError());
            Assert.Equal(big.ID, sub.MainGroupID);

            var result = new SubGroup(level).Combine(new SktIDs { big.ID, sub.ID, chosen.ID }, chosen.ID, 0, true, false);

            Assert.False(result.IsError(), result.Code.ToString());
            Assert.Equal(chosen.ID, big.MainGroupID);
            Assert.False(chosen.IsSubGroup());
        }

        // A camera view drawn orthographically, copied into a new view (as printing copies the
        // working view), draws orthographically too.
        [Fact]
        public void OrthographicCameraViewCopiesAsOrthographic()
        {
            var wrap = SketchBusiTests.NewSketchWithRoom(out _, out _);
            var doc = wrap.SktDoc;
            var source = doc.AddChildObject<View>();
            source.Type = View.ViewType.Camera;
            source.Ortho = true;
            var copy = doc.AddChildObject<View>();

            Assert.True(copy.CopyFromWithNewIDs(source));

            Assert.Equal(View.ViewType.Camera, copy.Type);
            Assert.True(copy.Ortho);
        }

        // Photos and snap lines are placed with the paste tool but offer no copy or cut.
        [Fact]
        public void PhotosAndSnapLinesAreNotCopyable()
        {
            Assert.False(Validate.IsCopyable(TypeID.Photo));
            Assert.False(Validate.IsCopyable(TypeID.SnapLine));
            Assert.True(Validate.IsPasteable(TypeID.Photo));
        }
    }
}
