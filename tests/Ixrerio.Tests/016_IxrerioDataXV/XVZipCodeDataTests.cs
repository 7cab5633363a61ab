/*
 * Checks the range lookup of XVZipCodeData. Records are added keyed by the start of their range,
 * and FindZipCodeRecord reports whether a code falls within some record's StartZip to EndZip
 * range, returning that record or null. A US code with a four-digit suffix and a Canadian postal
 * code with its space are both matched against these ranges.
 */
using Ixrerio.Data.XV;
using Xunit;

namespace Ixrerio.Tests
{
    public class XVZipCodeDataTests
    {
        [Fact]
        public void ZipCodeFindsTheRangeThatHoldsIt()
        {
            var data = new XVZipCodeData();
            data.Add("99004", new XVZipCodeRecord { StartZip = "99004", EndZip = "99499", ClimateCode = 3 });
            data.Add("99500", new XVZipCodeRecord { StartZip = "99500", EndZip = "99599", ClimateCode = 7 });
            XVZipCodeRecord record;

            // The search lands on 99500's record; its range fails, so the record below is taken.
            Assert.True(data.FindZipCodeRecord("99024-1234", out record));
            Assert.Equal(3, record.ClimateCode);
            Assert.True(data.FindZipCodeRecord("99550", out record));
            Assert.Equal(7, record.ClimateCode);
            // 99700 lies above 99599, the end of the highest range, so the lookup fails and the
            // out record is set to null.
            Assert.False(data.FindZipCodeRecord("99700", out record));
            Assert.Null(record);
        }

        [Fact]
        public void CanadianPostalCodeMatchesItsForwardSortationRange()
        {
            var data = new XVZipCodeData { CountryCode = XVCountryCode.Canada };
            data.Add("K1A", new XVZipCodeRecord { StartZip = "K1A", EndZip = "K2C", ClimateCode = 5 });
            XVZipCodeRecord record;

            Assert.True(data.FindZipCodeRecord("K1B 2C3", out record));
            Assert.Equal(5, record.ClimateCode);
            // K2D sorts after the range end K2C, so it falls outside the only range.
            Assert.False(data.FindZipCodeRecord("K2D 0A1", out record));
        }
    }
}
