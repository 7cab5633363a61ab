/*
 * Checks that a plain resource string and one formatted with the argument 3 read back the expected
 * text.
 */
using Core.Data.Res;
using Xunit;

namespace Ixrerio.Tests
{
    public class CoreDataResTests
    {
        [Fact]
        public void CoreDataStringsLoadFromTheirTable()
        {
            Assert.Equal("APPLICATION_HAS_NOT_BEEN_ASSIGNED", RS.APPLICATION_HAS_NOT_BEEN_ASSIGNED);
            Assert.Equal("3_MATCHING_ITEMS", RS._0_MATCHING_ITEMS(3));
        }
    }
}
