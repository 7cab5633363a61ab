using System;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.Sys.PCL's XWDateTime: stored times with a zone suffix are shifted to the fixed
    /// -07:00 zone the stored values are kept in.
    /// </summary>
    public class XWDateTimeTests
    {
        [Theory]
        [InlineData("2020-03-04T12:00:00-07:00", 12)]
        [InlineData("2020-03-04T12:00:00-08:00", 13)]
        [InlineData("2020-03-04T12:00:00-05:00", 10)]
        [InlineData("2020-03-04T12:00:00-06:00", 11)]
        [InlineData("2020-03-04T12:00:00-05", 10)]
        public void WestZoneSuffixShiftsTheTimeByItsDistanceFromMinusSeven(string stored, int hour)
        {
            XWDateTime read = XWDateTime.GetDateTimeFromXMLString(stored, false);
            Assert.Equal(new DateTime(2020, 3, 4, hour, 0, 0), read.DateTime);
        }
    }
}
