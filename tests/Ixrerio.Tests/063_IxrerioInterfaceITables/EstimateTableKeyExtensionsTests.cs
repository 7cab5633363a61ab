/*
 * Tests the estimate table's key-based members against a real SQLite database built in a temp
 * folder. NewDatabase writes connection settings to XML, connects, creates the database,
 * reconnects, creates every table and connects once more, then returns the Ixrerio tables. The
 * test adds two projects by profile and name. It then checks that a project-ID key gets, updates
 * and deletes only the matching row, as seen through the name-based members too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Sys;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The estimate table's members by key (EstimateTableKeyExtensions), on Ixrerio.Db.Tables' Estimate over the
    /// SQLite product database, as Shared's Xm8EstimateOperations calls them with the key GetEstKey makes from a
    /// project ID.
    /// </summary>
    public class EstimateTableKeyExtensionsTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "EstimateTableKeyExtensionsTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8Tables NewDatabase()
        {
            // Sets the shared data path only if no earlier test has set it.
            TestRun.SetDataPathIfUnset();
            string databaseFolder = Path.Combine(_dataPath, "db");
            Directory.CreateDirectory(databaseFolder);
            Directory.CreateDirectory(Path.Combine(_dataPath, "core"));
            // The settings point the SQLite driver at the db folder under this test's path, with
            // an empty owner and user.
            var saved = new Settings(_dataPath, false)
            {
                Driver = DriverEnum.SQLite,
                Server = databaseFolder,
                Database = "ixrerio",
                Owner = "",
                User = "",
                Password = Server.Encrypt(""),
            };
            string reason;
            // SaveToXml writes the settings that Connect then reads from _dataPath; reason becomes
            // the failure message.
            Assert.True(saved.SaveToXml(out reason), reason);
            var managers = new Xm8TableManagers(new Xm8Tables(new CoreTables(new SharedTables())));
            TableManager.ConnectFailureEnum failure;
            string info = null;
            // The result of this first connect is not checked. The database is created next, and
            // the connection is made again.
            managers.Connect(_dataPath, false, out failure, ref info, false, false);
            Assert.True(managers.Core.Database.Create());
            info = null;
            managers.Connect(_dataPath, false, out failure, ref info, false, false);
            var failed = new List<TableResult>();
            // failed collects each table that could not be created, and they are joined into the
            // assert message.
            Assert.True(managers.CreateAllTables(failed, new List<Table>(), null, true, true),
                string.Join("; ", failed.ConvertAll(f => f.ToString())));
            info = null;
            // This final connect must succeed. info is reset before each call because it is passed
            // by ref and would otherwise carry the previous call's text.
            Assert.True(managers.Connect(_dataPath, false, out failure, ref info, false, false), info);
            return managers.Ixrerio;
        }

        private static void AddProject(IEstimate estimates, string name, string projectID)
        {
            bool alreadyExists;
            // AddIfNotExist creates the row by profile and name, then UpdateRec fills in the
            // project ID that the key lookups match on.
            Assert.True(estimates.AddIfNotExist("00", name, "ADJ1", out alreadyExists));
            Assert.True(estimates.UpdateRec("00", name, new EstimateRecord { Profile = "00", Name = name, User = "ADJ1", ProjectID = projectID }));
        }

        [Fact]
        public void AProjectIDKeyFindsUpdatesAndDeletesOnlyItsProject()
        {
            Xm8Tables tables = NewDatabase();
            // Instance 3 matches the instance in the key below, which pairs a project ID with an
            // instance.
            tables.Instance = 3;
            IEstimate estimates = tables.EstimateTable;
            AddProject(estimates, "SMITH-ROOF", "p-smith");
            AddProject(estimates, "JONES-WATER", "p-jones");
            var key = new EstimatePrimaryKey("p-jones", 3);

            EstimateRecord found;
            Assert.True(estimates.Get(key, out found));
            Assert.Equal("JONES-WATER", found.Name);

            found.Description = "Water in the basement";
            Assert.True(estimates.UpdateRec(key, found));
            EstimateRecord read;
            Assert.True(estimates.Get("00", "JONES-WATER", out read));
            Assert.Equal("Water in the basement", read.Description);

            // Deleting by key removes only JONES-WATER: the name lookup misses it too, and
            // SMITH-ROOF remains.
            Assert.True(estimates.Delete(null, key));
            Assert.False(estimates.Exists(key));
            Assert.False(estimates.Exists("00", "JONES-WATER"));
            Assert.True(estimates.Exists("00", "SMITH-ROOF"));
            // An unknown project ID is simply reported as not existing.
            Assert.False(estimates.Exists(new EstimatePrimaryKey("p-unknown", 3)));
        }
    }
}
