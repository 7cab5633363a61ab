/*
 * Checks that the sketch's price list interface finds items by their sketch tags and picks a
 * default item for each tag. Items carry '^'-separated tag entries. A SKDEFAULTS entry marks an
 * item as the default for the tag it names. Lookups can also be made per profile, as the
 * deck-joist case with profile "5R" shows.
 */
using System.Linq;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Xunit;
using Item = Core.Data.Item;

namespace Ixrerio.Tests
{
    public class PriceListSketchItemsTests
    {
        /// <summary>
        /// Builds an item from raw category and selector values, a description and a tag string,
        /// with no activities.
        /// </summary>
        static ItemDoc NewItem(string cat, string sel, string desc, string tags)
        {
            var item = new ItemDoc();
            item.SetRawCategory(cat);
            item.SetRawSelector(sel);
            item.Description = desc;
            item.Tags = tags;
            return item;
        }

        [Fact]
        public void TheSketchFindsTheTaggedStudsAndTheirDefaultThroughItsPriceListInterface()
        {
            var doc = new PLDoc();
            // Both tests set SketchTagsVersion to 3 before adding items, so the tags are read
            // under that version.
            doc.PLInfo.SketchTagsVersion = 3;
            doc.ItemTree.Items.AddItemBefore(null, NewItem("FRM", "2X4X8", "2x4 stud", "SKDDWS|0|^SKFRWD|0|3.5^SKDEFAULTS|0|SKDDWS"));
            doc.ItemTree.Items.AddItemBefore(null, NewItem("FRM", "2X6X8", "2x6 stud", "SKDDWS|0|^SKFRWD|0|5.5"));
            doc.ItemTree.Items.AddItemBefore(null, NewItem("DRY", "1/2", "1/2\" drywall", ""));
            // Held as Sketch.Interface.IPriceList so every call below goes through the interface
            // the sketch uses.
            Sketch.Interface.IPriceList pl = new PriceList(doc);

            string stud4 = Item.BuildCode("FRM", "2X4X8"), stud6 = Item.BuildCode("FRM", "2X6X8");
            // stud4 is the default because its tags end with a SKDEFAULTS entry naming SKDDWS.
            Assert.Equal(stud4, pl.GetDefaultPersistName("SKDDWS", "", null));
            var studs = pl.GetTaggedPLItemList("SKDDWS", "", null);
            // The list starts with an AUTO_OPTION entry, followed by the tagged studs in tree
            // order. The drywall item has no tags and is left out.
            Assert.Equal(new[] { "AUTO_OPTION", stud4, stud6 }, studs.Select(s => s.PersistName));
            // The 2X6X8 item's SKFRWD entry carries 5.5, which comes back as its Width.
            Assert.Equal(5.5, studs.FindItemCode(stud6).Width);
            Assert.Equal("2x6 stud", studs.FindItemCode(stud6).DisplayName);
            Assert.Equal("2x4 stud", pl.GetPLItem(stud4).Description);
        }

        [Fact]
        public void ProfileFiveRGetsItsOwnDeckJoistDefaultsApartFromOtherProfiles()
        {
            var doc = new PLDoc();
            doc.PLInfo.SketchTagsVersion = 3;
            doc.ItemTree.Items.AddItemBefore(null, NewItem("FRM", "2X8X8T", "2x8 treated joist", "SKDDDJ|0|"));
            doc.ItemTree.Items.AddItemBefore(null, NewItem("FRM", "2X6X8", "2x6 joist", "SKDDDJ|0|^SKDEFAULTS|0|SKDDDJ"));
            var pl = new PriceList(doc);

            string treated = Item.BuildCode("FRM", "2X8X8T");
            // The SKDEFAULTS entry sits on 2X6X8, so with no profile the treated joist is not the
            // default. With profile "5R" it is. Repeating the no-profile query afterwards shows
            // that asking for "5R" leaves other profiles' defaults unchanged.
            Assert.False(pl.GetTaggedPLItemList("SKDDDJ", "", null).FindItemCode(treated).IsDefault);
            Assert.True(pl.GetTaggedPLItemList("SKDDDJ", "5R", null).FindItemCode(treated).IsDefault);
            Assert.False(pl.GetTaggedPLItemList("SKDDDJ", "", null).FindItemCode(treated).IsDefault);
        }
    }
}
