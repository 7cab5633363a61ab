/*
 * Checks PriceList behaviour through its public calls on small PLDoc trees. The covered cases are
 * copying a price list, refusing a header whose item code is already taken, renaming a category,
 * filtering, removing supporting events, an async filter on an empty list, and combining split
 * prices. Each test builds its own PLDoc, wraps it in a PriceList, and looks items up by the code
 * that Item.BuildCode makes from a category and a selector.
 */
using System;
using Core.Data;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Xunit;

namespace Ixrerio.Tests
{
    public class PriceListMendsTests
    {
        /// <summary>
        /// Builds a named header holding the given items, added one after another with
        /// AddItemBefore(null, ...), so they can be nested in a price list's item tree.
        /// </summary>
        static HeaderDoc NewHeader(string name, params ItemDoc[] items)
        {
            var header = new HeaderDoc();
            header.Name = name;
            foreach (var item in items)
                header.Items.AddItemBefore(null, item);
            return header;
        }

        /// <summary>
        /// The code of the DRY/1/2 item that several tests add. Built once with Item.BuildCode so
        /// each lookup uses the same code form the price list uses.
        /// </summary>
        static readonly string Drywall = Item.BuildCode("DRY", "1/2");

        [Fact]
        public void AnEditThroughACopiedPriceListStaysInTheCopy()
        {
            var doc = new PLDoc();
            doc.ItemTree.Items.AddItemBefore(null, PlSearchProviderTests.NewItem("DRY", "1/2", "1/2\" drywall"));
            var pl = new PriceList(doc);

            // The copy is built from the first PriceList, not from the PLDoc. Editing an item
            // reached through the copy must leave the original's item unchanged, which the two
            // asserts below check.
            var copy = new PriceList(pl);
            copy.GetItem(Drywall).Description = "edited";

            Assert.Equal("1/2\" drywall", pl.GetItem(Drywall).Description);
            Assert.Equal("edited", copy.GetItem(Drywall).Description);
        }

        [Fact]
        public void AHeaderRefusedForADuplicateItemLeavesTheExistingItemFindable()
        {
            var doc = new PLDoc();
            doc.ItemTree.Items.AddItemBefore(null, PlSearchProviderTests.NewItem("DRY", "1/2", "1/2\" drywall"));
            doc.ItemTree.Items.AddItemBefore(null, PlSearchProviderTests.NewItem("DRY", "5/8", "5/8\" drywall"));
            var pl = new PriceList(doc);
            // Confirms the item is findable before the failing add, so the final assert shows the
            // refused header left it in place.
            Assert.NotNull(pl.GetItem(Drywall));

            // The header's only item has the same DRY/1/2 code as an item already in the list but
            // a different description, so AddHeaderToItems has to refuse it.
            var header = NewHeader("WALLS", PlSearchProviderTests.NewItem("DRY", "1/2", "copy"));
            Assert.ThrowsAny<Exception>(() => pl.AddHeaderToItems(doc.ItemTree.Items, header));

            // The ?. turns a lost item into a null that fails the assert, instead of a
            // NullReferenceException. The description shows the original item is still the one
            // found, not the header's copy.
            Assert.Equal("1/2\" drywall", pl.GetItem(Drywall)?.Description);
        }

        [Fact]
        public void RenamingACategoryReachesItemsInsideHeaders()
        {
            var doc = new PLDoc();
            var cat = new CategoryDoc();
            // A throwaway PriceList sets the category's code before the category goes into
            // doc.Categories, so the stored category already carries "DRY".
            new PriceList(doc).SetCategoryCode(cat, "DRY");
            doc.Categories.Add(cat);
            doc.ItemTree.Items.AddHeaderBefore(null, NewHeader("WALLS", PlSearchProviderTests.NewItem("DRY", "1/2", "1/2\" drywall")));
            var pl = new PriceList(doc);

            Assert.True(doc.Categories.Get("DRY", out CategoryDoc stored));
            pl.SetCategoryCode(stored, "DRW");

            // After the rename the DRY/1/2 item sits inside the WALLS header. It must no longer
            // answer to the old code and must answer to DRW/1/2 with Category "DRW".
            Assert.Null(pl.GetItem(Drywall));
            Assert.Equal("DRW", pl.GetItem(Item.BuildCode("DRW", "1/2"))?.Category);
        }

        [Fact]
        public void FilteringKeepsAnItemWhoseAddActivityHasAShownMaterial()
        {
            var doc = new PLDoc();
            var item = PlSearchProviderTests.NewItem("DRY", "1/2", "1/2\" drywall");
            doc.ItemTree.Items.AddItemBefore(null, item);
            var pl = new PriceList(doc);
            // Two material components get different contents flags. The item keeps only GYP under
            // its "+" activity and TILE under its "-" activity, so filtering has to look at the
            // "+" activity's material.
            var always = new MaterialComponentDoc();
            always.SetRawCode("GYP");
            always.SetContentsFlag(new[] { "1" });
            pl.AddMaterialComponent(always);
            var purchased = new MaterialComponentDoc();
            purchased.SetRawCode("TILE");
            purchased.SetContentsFlag(new[] { "77" });
            pl.AddMaterialComponent(purchased);
            // Activities go in at the front, so "+" comes before "-".
            var remove = new ItemActivityDoc { Act = "-" };
            item.Add(remove);
            pl.AddMaterialAssemblyToItemAct(remove, new AssemblyContents { component = "TILE", directYield = 1 });
            var add = new ItemActivityDoc { Act = "+" };
            item.Add(add);
            pl.AddMaterialAssemblyToItemAct(add, new AssemblyContents { component = "GYP", directYield = 1 });

            // All three filter arguments are null. The item must survive the filter because of the
            // GYP material on its "+" activity.
            pl.FilterPricelist(null, null, null);

            Assert.NotNull(pl.GetItem(Drywall));
        }

        [Fact]
        public void RemovingUnusedSupportingEventsRemovesAnUnusedEquipmentOne()
        {
            var pl = new PriceList(new PLDoc());
            // No item or component refers to CRANE, so it counts as unused for the removal call
            // below.
            pl.AddEquipmentSupportingEvent(new EquipmentSupportingEventDoc { Code = "CRANE" });

            pl.RemoveUnusedComponentsAndSupportingEvents(false, true);

            Assert.False(pl.GetEquipmentSupportingEvent("CRANE", out _));
        }

        [Fact]
        public void AnOldFilterOnAnEmptyPriceListStillCompletes()
        {
            var pl = new PriceList(new PLDoc());
            bool done = false;

            // The step callback passes straight on to next, and the completion callback sets done.
            // Asserting done right after the call means the whole run, with a Version 0 filter on
            // an empty list, has completed before FilterPricelistAsync returns.
            pl.FilterPricelistAsync(null, new PLFilterDoc { Version = 0 }, (doc, next) => next(), () => done = true);

            Assert.True(done);
        }

        /// <summary>
        /// Builds split pricing against the given doc. SharedCRC is taken from that same doc so
        /// Combine can match the two, and only the material and item price strings vary between
        /// tests.
        /// </summary>
        static SplitPricingPLDoc Split(PLDoc doc, string matPrices, string itemPrices) => new SplitPricingPLDoc
        {
            SharedCRC = doc.GetOrderedCRCDepricated(),
            MaterialComponentPricesStr = matPrices,
            LaborComponentPricesStr = "",
            EquipmentComponentPricesStr = "",
            ItemPricesStr = itemPrices,
            LaborMinimumAmountsStr = "",
        };

        [Fact]
        public void SplitPricesCombineIntoAListWithoutLaborOrEquipmentComponents()
        {
            var doc = new PLDoc();
            var pl = new PriceList(doc);
            var gyp = new MaterialComponentDoc();
            gyp.SetRawCode("GYP");
            pl.AddMaterialComponent(gyp);

            // One material component and the price string "12.5": Combine must succeed with empty
            // labor and equipment price strings and set GYP's UnitPrice to 12.5.
            Assert.True(pl.Combine(Split(doc, "12.5", "")));

            Assert.True(pl.GetMaterialComponent("GYP", out MaterialComponentDoc stored));
            Assert.Equal(12.5, stored.UnitPrice);
        }

        [Fact]
        public void ItemPricesShorterThanTheActivitiesFailTheCombine()
        {
            var doc = new PLDoc();
            var item = PlSearchProviderTests.NewItem("DRY", "1/2", "1/2\" drywall");
            doc.ItemTree.Items.AddItemBefore(null, item);
            item.Add(new ItemActivityDoc { Act = "-" });
            item.Add(new ItemActivityDoc { Act = "+" });
            var pl = new PriceList(doc);

            // The item has two activities but the item price string holds one value ("5"), so
            // Combine must return false.
            Assert.False(pl.Combine(Split(doc, "", "5")));
        }
    }
}
