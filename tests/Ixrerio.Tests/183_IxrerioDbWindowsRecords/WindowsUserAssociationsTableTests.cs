using System;
using System.IO;
using Core.Data;
using Ixrerio.Db.Windows.Tables;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The offline sign-in check of 041's login (DesktopLoginModel.GetCanLoginOffline): after a sign-in the table links
    /// this system account to the Fendanex id, and only that id may then sign in offline here.
    /// </summary>
    public class WindowsUserAssociationsTableTests
    {
        [Fact]
        public void OnlyTheLastSignedInUserOfThisAccountMaySignInOffline()
        {
            TestRun.SetDataPathIfUnset();
            Directory.CreateDirectory(Paths.GetDataPath());
            var table = new WindowsUserAssociationsTable();
            string id = "user-" + Guid.NewGuid().ToString("N");

            Assert.True(table.AddOrUpdateCurrentUserRecord(id, "user@sso"));

            Assert.True(new WindowsUserAssociationsTable().FendanexIdMatchesCurrentWindowsUser(id.ToUpperInvariant()));
            Assert.False(table.FendanexIdMatchesCurrentWindowsUser("someone-else"));
            Assert.Equal("user@sso", table.GetAlternateId(Environment.UserName));
        }
    }
}
