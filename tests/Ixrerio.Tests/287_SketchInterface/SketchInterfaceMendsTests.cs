using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sketch.Busi;
using Sketch.Interface;
using Xunit;

namespace Ixrerio.Tests
{
    // Mends of Sketch.CoreInterface (286) and Sketch.Interface (287): a string-array preference
    // (recent templates) saved as name-value text and read back, railing fittings and balusters whose
    // item code holds '<' written to their XML and loaded back, UK framing sizes looked up with the
    // UK table active, the ribbon's default door type set before the groups are built, a vendor
    // sketch document imported into its own document, and a copy of exterior staircase options.
    // Runs alone: it switches HostSettings.IsGlobalProduct and sets the ribbon's shared default.
    [CollectionDefinition(nameof(SketchInterfaceMendsTests), DisableParallelization = true)]
    [Collection(nameof(SketchInterfaceMendsTests))]
    public class SketchInterfaceMendsTests
    {
        // Saved as the preference pages save it (SerializeToList) and read back into a new
        // instance (Deserialize); 286's Preferences.SetAll turns "^a^b" into the array.
        [Fact]
        public void RecentTemplatesComeBackAsSaved()
        {
            var saved = new UserPreferences { RecentTemplates = new[] { "Kitchen", "Bath", "" } };

            var loaded = new UserPreferences();
            loaded.Deserialize(saved.SerializeToList());
            var again = new UserPreferences();
            again.Deserialize(loaded.SerializeToList());

            Assert.Equal(new[] { "Kitchen", "Bath", "" }, again.RecentTemplates);
        }

        // SharedBalusterProps writes Fittings.ToStringXML into the sketch and reads it with
        // Fittings.Load; fitting types are price-list item codes, some of which end in '<'.
        [Fact]
        public void FittingWithLessThanInItsCodeSurvivesSaveAndLoad()
        {
            var fittings = new Fittings { new Fitting { FittingType = "FRM6SFBL<", NumFittings = 2 } };

            Fittings loaded = Fittings.Load(fittings.ToStringXML());

            Assert.Single(loaded);
            Assert.Equal("FRM6SFBL<", loaded[0].FittingType);
            Assert.Equal(2, loaded[0].NumFittings);
        }

        // The balusters go through the same write and load as the fittings.
        [Fact]
        public void BalusterWithLessThanInItsCodeSurvivesSaveAndLoad()
        {
            var balusters = new Balusters { new Baluster { BalusterType = "FRM6SFBL<", NumBalusters = 12 } };

            Balusters loaded = Balusters.Load(balusters.ToStringXML());

            Assert.Single(loaded);
            Assert.Equal("FRM6SFBL<", loaded[0].BalusterType);
            Assert.Equal(12, loaded[0].NumBalusters);
        }

        // Sizes read in millimetres against the UK 50mm x 100mm entry, so the check holds whichever
        // scale the tables were built with.
        [Fact]
        public void UkFramingSizesAreInMillimetres()
        {
            bool before = HostSettings.IsGlobalProduct;
            HostSettings.IsGlobalProduct = true;
            try
            {
                double mm = FramingMaterial.GetFM(FRAME_MATERIAL_ID.FRAMINGID_2x4).ActualWidth / 100;

                Assert.Equal(150, FramingMaterial.GetFM(FRAME_MATERIAL_ID.FRAMINGID_5_4x6H).ActualWidth / mm, 6);
                Assert.Equal(406.4, FramingMaterial.GetFM(FRAME_MATERIAL_ID.FRAMINGID_TRUSS_16).ActualWidth / mm, 6);
                Assert.Equal(45, FramingMaterial.GetFM(FRAME_MATERIAL_ID.FRAMINGID_BEAM_8).ActualDepth / mm, 6);
                Assert.Equal(25.4, FramingMaterial.GetFM(FRAME_MATERIAL_ID.FRAMINGID_1x1_PIPE).ActualWidth / mm, 6);
                Assert.Equal(100, FramingMaterial.GetFM(FRAME_MATERIAL_ID.FRAMINGID_2X4P_BOTTOM_RAIL).ActualWidth / mm, 6);
                Assert.Equal(285.75, FramingMaterial.GetFM(FRAME_MATERIAL_ID.FRAMINGID_TREAD_H).ActualWidth / mm, 6);
            }
            finally
            {
                HostSettings.IsGlobalProduct = before;
            }
        }

        // Sketch.UI's Daddy sets the user's door type with setDefaultSubmenuIndex, and the tool bar
        // builds its buttons from GetMainGroups and checks the sub-item marked default.
        [Fact]
        public void DefaultDoorTypeReachesTheRibbonDoorMenu()
        {
            RibbonBarMenu.setDefaultSubmenuIndex(SubMenuType.DoorType, 2);
            try
            {
                List<IMenuGroup> groups = RibbonBarMenu.GetMainGroups(false, true, null);
                IMenuItem[] doorTypes = groups.SelectMany(g => g.SubGroups).Where(s => s != null && s.Items != null)
                    .SelectMany(s => s.Items).Where(i => i.Msg == MESSAGE_ID.SKE_DOORWAY)
                    .SelectMany(i => i.SubItems).Where(i => i.SubTag != null && i.SubTag.MenuType == SubMenuType.DoorType).ToArray();

                Assert.NotEmpty(doorTypes);
                Assert.All(doorTypes, i => Assert.Equal(i.SubTag.Index == 2, i.IsDefault));
            }
            finally
            {
                RibbonBarMenu.setDefaultSubmenuIndex(SubMenuType.DoorType, 0);
            }
        }

        // A vendor file's sketch document is copied into a document of its own
        // (WrapDocument.Get3rdPartyImportDocs, as AppDocument's import takes it); each element's text
        // stays on that element only.
        [Fact]
        public void ImportedVendorSketchKeepsItsTextOnce()
        {
            string sketch = "<SKETCHDOCUMENT><LEVEL name=\"1\"><NAME>Main</NAME></LEVEL><NOTE>Rear</NOTE></SKETCHDOCUMENT>";
            var vendor = new SketchXMLDocument(Encoding.UTF8.GetBytes("<VENDOR><SKETCH_FILES>" + sketch + "</SKETCH_FILES></VENDOR>"));

            SketchXMLDocument imported = WrapDocument.Get3rdPartyImportDocs(vendor).Single();

            Assert.Equal(sketch, imported.OuterXml);
        }

        // PropertyPopupWin copies the host's staircase defaults before showing the railing window,
        // which picks exterior or interior lists from the copy.
        [Fact]
        public void CopiedStaircaseOptionsStayExterior()
        {
            var opts = new StaircaseConstrOpts { Exterior = true };

            Assert.True(opts.GetCopy().Exterior);
        }
    }
}
