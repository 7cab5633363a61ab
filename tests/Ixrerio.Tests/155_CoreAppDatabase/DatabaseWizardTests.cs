using System;
using System.IO;
using System.Windows.Forms;
using Core.App.Database;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Sys;
using Ixrerio.Db.Tables;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The Database Wizard's data location (DataLocation with its method, driver, server and
    /// database pages), given the setup answers SQLite and a folder on this machine, creates the
    /// product database and saves the choice to core/config.xml without showing a page; the
    /// product's table managers (Ixrerio.Db.Tables) then connect from those settings, the wizard's
    /// table check creates their tables, and a record is written.
    /// </summary>
    public class DatabaseWizardTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "DatabaseWizardTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        [Fact]
        public void SqliteAndAFolderCreateTheProductDatabaseThatTheTablesOpen()
        {
            TestRun.SetDataPathIfUnset();
            // The installed software folder, which the installer names in the registry.
            if (Core.Data.Paths.GetSoftwarePath() == null)
                Core.Data.Paths.SoftwarePath = Path.Combine(Path.GetTempPath(), "DatabaseWizardTests_Software") + Path.DirectorySeparatorChar;
            string folder = Path.Combine(_dataPath, "db");
            Directory.CreateDirectory(folder);
            Directory.CreateDirectory(Path.Combine(_dataPath, "core"));
            var answers = new DatabaseSetupValues { Method = "Standard", Driver = "SQLite", Server = folder, Database = "ixrerio", User = "" };
            var defaults = new Settings(_dataPath, false) { Driver = DriverEnum.SQLite, Server = folder, Database = "ixrerio" };

            using (var location = new DataLocation())
            {
                location.Initialize(_dataPath, false, true, ExistingDatabaseEnum.Allowed, defaults, answers, new[] { DriverEnum.SQLite }, null);
                Assert.Equal(DialogResult.OK, location.ShowIfNeeded(null));
                Assert.True(location.CreatedDatabase);
            }
            Assert.True(File.Exists(Path.Combine(folder, "ixrerio.db3")));

            var managers = new Xm8TableManagers(new Xm8Tables(new CoreTables(new SharedTables())));
            TableManager.ConnectFailureEnum failure;
            string info = null;
            managers.Connect(_dataPath, false, out failure, ref info, false, false);
            foreach (TableManager manager in managers.TableManagers)
                Assert.True(manager.CheckAndVerifyAllTables(ref info), info);
            info = null;
            Assert.True(managers.Connect(_dataPath, false, out failure, ref info, false, false), info);

            managers.Ixrerio.Instance = 3;
            bool alreadyExists;
            Assert.True(managers.Ixrerio.EstimateTable.AddIfNotExist("00", "WIZARD-1", "ADJ1", out alreadyExists));
            Assert.True(managers.Ixrerio.EstimateTable.Exists("00", "WIZARD-1"));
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
