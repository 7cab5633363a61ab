using Core.Data;
using Core.MP.VelmeRo;
using Xunit;

namespace Ixrerio.Tests
{
    public class CoreMPXactNetLicenseTests
    {
        // The licences dialog edits InstallInfo.Licenses and sends Requested (the change against the stored
        // counts) to XactNet; the stored counts stay as the baseline.
        [Fact]
        public void LicenceRequestIsTheChangeAgainstTheStoredCounts()
        {
            var adding = new InstallInfo(new LicenseCounts(new LicenseCount(2), new LicenseCount(3)));
            adding.Licenses.SetAssigned(new LicenseCount(4));
            Assert.Equal(2, adding.Requested.Value);
            Assert.Equal(2, adding.Original.Assigned.Value);

            var removing = new InstallInfo(new LicenseCounts(new LicenseCount(5), new LicenseCount(0)));
            removing.Licenses.SetAssigned(new LicenseCount(1));
            Assert.Equal(4, removing.Requested.Value);
        }
    }
}
