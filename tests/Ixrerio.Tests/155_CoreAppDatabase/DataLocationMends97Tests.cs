using System;
using System.IO;
using System.Windows.Forms;
using Core.App.Database;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    // Issue 97's mends of the Database Wizard's data location pages, run through DataLocation as
    // DatabaseWizardTests does (setup answers SQLite and a folder, so no page needs showing).
    public class DataLocationMends97Tests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "DataLocationMends97Tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        [Fact]
        public void SetupAnswersForAnotherDriverThanTheStoredOneFillTheServerPage()
        {
            TestRun.SetDataPathIfUnset();
            if (Core.Data.Paths.GetSoftwarePath() == null)
                Core.Data.Paths.SoftwarePath = Path.Combine(Path.GetTempPath(), "DatabaseWizardTests_Software") + Path.DirectorySeparatorChar;
            string folder = Path.Combine(_dataPath, "db");
            Directory.CreateDirectory(folder);
            Directory.CreateDirectory(Path.Combine(_dataPath, "core"));
            var answers = new DatabaseSetupValues { Method = "Standard", Driver = "SQLite", Server = folder, Database = "ixrerio", User = "", Owner = "" };
            // The stored (default) settings name SQL Server, not the driver the answers choose.
            var defaults = new Settings(_dataPath, false) { Driver = DriverEnum.SQLServer, Server = "OLDSERVER", Database = "ixrerio" };

            using (var location = new DataLocation())
            {
                location.Initialize(_dataPath, false, true, ExistingDatabaseEnum.Allowed, defaults, answers, new[] { DriverEnum.SQLite }, null);
                // Checked before ShowIfNeeded, which would otherwise wait on the shown page.
                Assert.True(location.CreatedDatabase);
                Assert.Equal(DialogResult.OK, location.ShowIfNeeded(null));
            }
            Assert.True(File.Exists(Path.Combine(folder, "ixrerio.db3")));
        }
    }
}
