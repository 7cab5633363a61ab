/*
 * Checks that the data strings load from their table, asserting on one known key and on one key
 * with no entry.
 */
using Jalterel.Core.ResourceStrings.Data;
using Xunit;

namespace Ixrerio.Tests
{
    public class DataResourcesTests
    {
        [Fact]
        public void DataStringsLoadFromTheirTable()
        {
            Assert.Equal("SKETCH_DOOR", RS.SKETCH_DOOR);
            Assert.Equal("", RC.GetStr("NO_SUCH_KEY", 1));
        }
    }
}
