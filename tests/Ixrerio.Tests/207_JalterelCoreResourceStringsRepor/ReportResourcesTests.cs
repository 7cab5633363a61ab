/*
 * Report strings resolve to their own key names, for the default culture and fr-CA alike, and the
 * Replace image resource comes back with content.
 */
using Jalterel.Core.ResourceStrings.Report;
using Xunit;

namespace Ixrerio.Tests
{
    public class ReportResourcesTests
    {
        [Fact]
        public void ReportTextAndImagesComeFromTheirOwnRoots()
        {
            Assert.Equal("RES_TOK_2895", RS.RES_TOK_2895);
            Assert.Equal("RES_TOK_2895", RC.GetCultureStr("RES_TOK_2895", ""));
            Assert.Equal("RES_TOK_2895", RC.GetCultureStr("RES_TOK_2895", "fr-CA"));
            Assert.NotEmpty(RC.GetImageResource(RC.Replace));
        }
    }
}
