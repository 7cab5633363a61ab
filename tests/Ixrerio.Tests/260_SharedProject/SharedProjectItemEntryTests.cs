using Ixrerio.Busi.Transfer;
using Shared.Project.ItemEntry;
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
            Assert.False(comparer.Equals(null, null));
        }
    }
}
