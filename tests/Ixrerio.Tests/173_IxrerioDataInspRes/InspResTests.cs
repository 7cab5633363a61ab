/*
 * Checks that RC.TryGetStr fails and gives an empty string for a name that has no string.
 */
using Ixrerio.Data.InspRes;
using Xunit;

namespace Ixrerio.Tests
{
    public class InspResTests
    {
        [Fact]
        public void NameTheStringsLackIsNotFound()
        {
            Assert.False(RC.TryGetStr("RULES_ENGINE_MAXLABOR", out string text));
            Assert.Equal("", text);
        }
    }
}
