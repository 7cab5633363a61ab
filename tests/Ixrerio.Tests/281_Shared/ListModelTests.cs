using System.Collections.Generic;
using System.Linq;
using Shared.Models;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Shared's list model (the project lists' base): merged items are placed among the rows by ListDisplayItem's
    /// order when no sort criteria are set.
    /// </summary>
    public class ListModelTests
    {
        class Keys : ListModel<ListDisplayItem>
        {
        }

        [Fact]
        public void MergedItemsKeepTheOrder()
        {
            var list = new Keys();
            list.LoadInNewListOfItems(new List<ListDisplayItem> { new ListDisplayItem("a"), new ListDisplayItem("c") });

            list.MergeInNewListItems(new[] { "a", "c", "b", "d" }.Select(k => new ListDisplayItem(k)).ToList());

            Assert.Equal(new[] { "a", "b", "c", "d" }, list.ListItems.Select(i => i.SortKey));
        }
    }
}
