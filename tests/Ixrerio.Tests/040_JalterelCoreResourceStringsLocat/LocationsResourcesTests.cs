/*
 * Checks that the location resource strings load, by reading one entry and comparing its text.
 */
using Jalterel.Core.ResourceStrings.Locations;
using Xunit;

namespace Ixrerio.Tests
{
    public class LocationsResourcesTests
    {
        [Fact]
        public void LocationStringsLoadFromTheirTable()
        {
            Assert.Equal("ALASKA", RS.ALASKA);
        }
    }
}
