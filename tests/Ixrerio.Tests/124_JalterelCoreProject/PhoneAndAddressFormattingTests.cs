/*
 * Checks text formatting and validation in PhoneFormatting, ZipCodeFormatting and
 * AddressDocExtensions.FormatCityStatePostal. Each theory row gives raw input and the exact text
 * expected for a chosen phone format, address format or country.
 */
using Jalterel.Core.Project;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Project.Extensions.Contact;
using Xunit;

namespace Ixrerio.Tests
{
    public class PhoneAndAddressFormattingTests
    {
        [Theory]
        [InlineData("555.555.1234", "", PhoneFormats.NorthAmerica, false, "(555) 555-1234")]
        [InlineData("(555) 555-1234", "", PhoneFormats.NorthAmerica, true, "555-555-1234")]
        [InlineData("555-1234", "", PhoneFormats.NorthAmerica, false, "() 555-1234")]
        [InlineData("55512", "", PhoneFormats.NorthAmerica, false, "(555) 12-")]
        [InlineData("5555551234", "12", PhoneFormats.NorthAmerica, false, "(555) 555-1234 ext 12")]
        [InlineData("+44 20 7946 0000", "12", PhoneFormats.FreeForm, false, "+44 20 7946 0000 ext 12")]
        [InlineData("555.555.1234", "", PhoneFormats.FreeForm, false, "555.555.1234")]
        public void PhonesFormatByTheirFormat(string number, string ext, PhoneFormats format, bool dashForAreaCode, string expected)
        {
            // Digits are poured into the North American pattern in order. Ten digits fill "(555)
            // 555-1234", seven leave the area code parentheses empty, and five leave "(555) 12-".
            // With the last argument true the area code uses a dash. A non-empty extension appends
            // " ext 12" using the passed label. FreeForm leaves the number text as given.
            Assert.Equal(expected, PhoneFormatting.FormatPhone(number, ext, "ext", true, format, dashForAreaCode));
        }

        [Theory]
        [InlineData(PhoneFormats.NorthAmerica, "(555) 555-1234", true)]
        [InlineData(PhoneFormats.NorthAmerica, "555.1234", true)]
        [InlineData(PhoneFormats.NorthAmerica, "  ", true)]
        [InlineData(PhoneFormats.NorthAmerica, "55-1234", false)]
        [InlineData(PhoneFormats.NorthAmerica, "555-555-12345", false)]
        [InlineData(PhoneFormats.FreeForm, "55-1234", true)]
        public void OnlyNorthAmericanPhonesAreChecked(PhoneFormats format, string phone, bool expected)
        {
            // North American numbers pass with ten digits, seven digits or only blanks. Six or
            // eleven digits fail. FreeForm accepts every input shown.
            Assert.Equal(expected, PhoneFormatting.ValidatePhone(format, phone));
        }

        [Theory]
        [InlineData(AddressFormats.NorthAmerica, "84601 1234", "84601-1234")]
        [InlineData(AddressFormats.NorthAmerica, "k1a0b1", "K1A 0B1")]
        [InlineData(AddressFormats.NorthAmerica, "123456789", "12345-6789")]
        [InlineData(AddressFormats.UK, "123456789", "123456789")]
        [InlineData(AddressFormats.UK, "sw1a1aa", "SW1A 1AA")]
        [InlineData(AddressFormats.UK, "nl1234ab", "NL-1234 AB")]
        [InlineData(AddressFormats.UK, "f75001", "F-75001")]
        [InlineData(AddressFormats.UK, " - ", "")]
        public void PostalCodesFormatByAddressFormat(AddressFormats format, string code, string expected)
        {
            // North America turns nine digits into a hyphenated 5-4 code and uppercases an
            // alphanumeric code with a space after three characters. The UK format leaves pure
            // digits alone and uppercases letters. A letter prefix before digits gets a hyphen,
            // and text made only of separators gives "".
            Assert.Equal(expected, ZipCodeFormatting.FormatPostal(format, code));
        }

        [Theory]
        [InlineData("Provo", "UT", "846011234", "Utah", AddressFormats.NorthAmerica, CountryType.USA, "Provo, UT 84601-1234")]
        [InlineData("London", "", "sw1a 1aa", "Greater London", AddressFormats.UK, CountryType.UnitedKingdom, "London, Greater London SW1A 1AA")]
        [InlineData("Amsterdam", "", "1234 AB", "Noord-Holland", AddressFormats.UK, CountryType.Netherlands, "1234 AB Noord-Holland Amsterdam")]
        [InlineData("Provo", "", "", "", AddressFormats.NorthAmerica, CountryType.USA, "Provo")]
        public void CityStatePostalLineFollowsFormatAndCountry(string city, string state, string postal, string county, AddressFormats format, CountryType country, string expected)
        {
            // US rows give "City, ST" plus the formatted postal code. UK rows use the county when
            // the state is empty. The Netherlands puts the postal code first, then the county,
            // then the city. An empty state and postal code leave just the city with no trailing
            // comma.
            Assert.Equal(expected, AddressDocExtensions.FormatCityStatePostal(city, state, postal, county, format, country));
        }
    }
}
