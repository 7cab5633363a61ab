/*
 * Checks that GeneralTransferItemDocEqualityComparer matches items on Cat and Sel, ignoring Desc,
 * and that a super-item attribute offers null as a choice only when some item leaves it null.
 */
using System.Collections.Generic;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.NetworkingModels;
using Newtonsoft.Json;
using Shared.Project.ItemEntry;
using Shared.Project.ItemEntry.Extensions;
using Xunit;

namespace Ixrerio.Tests
{
    public class SharedProjectItemEntryTests
    {
        static TransferItemDoc Item(string cat, string sel, string desc)
        {
            return new TransferItemDoc { Cat = cat, Sel = sel, Desc = desc };
        }

        [Fact]
        public void ItemsBeingAddedMatchOnTheirCodeAlone()
        {
            var comparer = new GeneralTransferItemDocEqualityComparer();

            Assert.True(comparer.Equals(Item("DRY", "1/2", "Drywall"), Item("DRY", "1/2", "Other text")));
            Assert.False(comparer.Equals(Item("DRY", "1/2", "Drywall"), Item("DRY", "5/8", "Drywall")));
            // Two nulls compare unequal, so null entries never match each other.
            Assert.False(comparer.Equals(null, null));
        }

        [Fact]
        public void AnItemWhoseAttributeHasNoValueOffersNoValueAsAChoice()
        {
            var color = new SuperItemAttribute { Id = "COLOR", Values = new List<SuperItemAttributeValues>() };
            // A JSON null keeps the COLOR key but gives it no value.
            var unpainted = JsonConvert.DeserializeObject<SuperItemAttributes>("{\"Attributes\": {\"COLOR\": null}}");
            var white = JsonConvert.DeserializeObject<SuperItemAttributes>("{\"Attributes\": {\"COLOR\": \"WHITE\"}}");

            Assert.True(color.NullIsValidValue(new List<SuperItemAttributes> { white, unpainted }));
            // With only the WHITE item, no item lacks a value, so null is not offered.
            Assert.False(color.NullIsValidValue(new List<SuperItemAttributes> { white }));
        }
    }
}
