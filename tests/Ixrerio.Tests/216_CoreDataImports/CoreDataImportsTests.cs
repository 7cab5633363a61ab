using Core.Data.Imports;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The machine identifier comes from the HardwareID library beside the program; where that
    /// library is missing there is no identifier.
    /// </summary>
    public class CoreDataImportsTests
    {
        [Fact]
        public void NoHardwareIdWithoutItsLibrary()
        {
            Assert.False(ThirdPartyDLLFunctions.GetHardwareIDString(out string hardwareID, out string reason));
            Assert.Null(hardwareID);
            Assert.NotNull(reason);
        }
    }
}
