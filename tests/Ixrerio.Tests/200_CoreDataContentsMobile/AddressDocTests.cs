/*
 * Checks AddressDoc.Format. For France and the UK it reads UK whatever is stored, while the USA
 * and Canada return the stored format.
 */
using Core.Data;
using Core.Data.ContentsMobile;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    public class AddressDocTests
    {
        [Theory]
        [InlineData(CountryType.FRANCE, AddressFormats.NorthAmerica, AddressFormats.UK)]
        [InlineData(CountryType.UK, AddressFormats.NorthAmerica, AddressFormats.UK)]
        [InlineData(CountryType.USA, AddressFormats.UK, AddressFormats.UK)]
        [InlineData(CountryType.CANADA, AddressFormats.NorthAmerica, AddressFormats.NorthAmerica)]
        public void FormatIsUkForUkLayoutCountriesElseTheStoredOne(CountryType country, AddressFormats stored, AddressFormats expected)
        {
            // With USA, a stored UK format stays UK.
            var address = new AddressDoc { Country = country, Format = stored };

            Assert.Equal(expected, address.Format);
        }
    }
}
