/*
 * Loading a loss document keeps only complete id:value pairs from an item's attribute map. In
 * "12:3,15:" the id 15 has no value, so only {12: 3} reaches IPadAttributeIDMap.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Core.Data.ContentsMobile;
using Xunit;

namespace Ixrerio.Tests
{
    public class ItemDocTests
    {
        [Fact]
        public void AttributeMapDropsAPairWithoutItsValue()
        {
            var loss = new LossDoc();
            Assert.True(loss.Load(Encoding.UTF8.GetBytes("<LOSS><ROOMS><ROOM><ITEMS><ITEM ipadAttributeIDMap=\"12:3,15:\"/></ITEMS></ROOM></ROOMS></LOSS>"), false), loss.LastErrorMsg);

            // Single() also checks that the document has exactly one room holding exactly one
            // item.
            ItemDoc item = loss.Rooms.Single().Items.Single();

            Assert.Equal(new Dictionary<int, int> { { 12, 3 } }, item.IPadAttributeIDMap);
        }
    }
}
