/*
 * Parses a country code, a semicolon, then comma-separated cultures whose dot-separated flags
 * follow the culture name.
 */
using Core.Data.XCMil;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    public class MilSearchCulturesTests
    {
        [Fact]
        public void Parse_KeepsCulturesOfTheCountryWithTheirFlags()
        {
            // Only nl-BE is expected to stay, since fr-FR is not Belgian; its flags map in order
            // to DoSearch, then IsDefault.
            var search = new MilSearchCultures("BE;nl-BE.True.False,fr-FR.True");

            Assert.Equal(CountryType.BELGIUM, search.Country);
            var culture = Assert.Single(search.Cultures);
            Assert.Equal("nl-BE", culture.CultureName);
            Assert.True(culture.DoSearch);
            Assert.False(culture.IsDefault);
        }

        [Fact]
        public void Parse_UnknownCountryCode_GivesUnknownAndNoCultures()
        {
            // An unrecognised code yields UNKNOWN, and then no culture is kept.
            var search = new MilSearchCultures("XX;en-US");

            Assert.Equal(CountryType.UNKNOWN, search.Country);
            Assert.Empty(search.Cultures);
        }
    }
}
