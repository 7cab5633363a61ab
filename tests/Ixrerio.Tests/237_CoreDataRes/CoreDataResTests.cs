using Core.Data.Res;
using Xunit;

namespace Ixrerio.Tests
{
    public class CoreDataResTests
    {
        [Fact]
        public void CoreDataStringsLoadFromTheirTable()
        {
            Assert.Equal("", RS.APPLICATION_HAS_NOT_BEEN_ASSIGNED);
            Assert.Equal("", RS._0_MATCHING_ITEMS(3));
        }
    }
}
