using Jalterel.Core.ResourceStrings.Report;
using Xunit;

namespace Ixrerio.Tests
{
    public class ReportResourcesTests
    {
        [Fact]
        public void ReportTextAndImagesComeFromTheirOwnRoots()
        {
            Assert.Equal("", RS.RES_TOK_2895);
            Assert.Equal("", RC.GetCultureStr("RES_TOK_2895", ""));
            Assert.Equal("", RC.GetCultureStr("RES_TOK_2895", "fr-CA"));
            Assert.NotEmpty(RC.GetImageResource(RC.Replace));
        }
    }
}
