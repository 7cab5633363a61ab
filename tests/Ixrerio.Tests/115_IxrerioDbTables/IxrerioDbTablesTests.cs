using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The product database of Ixrerio.Db.Tables on Core.Db.Database's SQLite driver, joined as the
    /// program joins it: an Xm8TableManagers over Xm8Tables (on CoreTables and SharedTables)
    /// connects with the database settings (driver SQLite, a folder on this machine) that
    /// Core.Sys.Settings keeps in core/config.xml, the database and all of the managers' tables are
    /// created, and the rows go through the tables' own methods.
    /// </summary>
    public class IxrerioDbTablesTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "IxrerioDbTablesTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>New SQLite product database with every table of the managers created.</summary>
        private Xm8TableManagers NewDatabase(out string file)
        {
            TestRun.SetDataPathIfUnset();
            string databaseFolder = Path.Combine(_dataPath, "db");
            Directory.CreateDirectory(databaseFolder);
            Directory.CreateDirectory(Path.Combine(_dataPath, "core"));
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
            Assert.True(saved.SaveToXml(out reason), reason);

            var managers = new Xm8TableManagers(new Xm8Tables(new CoreTables(new SharedTables())));
            TableManager.ConnectFailureEnum failure;
            string info = null;
            // No database file yet: the connect names the database that is missing.
            Assert.False(managers.Connect(_dataPath, false, out failure, ref info, false, false));
            Assert.Equal(TableManager.ConnectFailureEnum.DatabaseDoesntExist, failure);
            // The connect stops at the first manager (the core tables), which creates the file.
            Assert.True(managers.Core.Database.Create());
            info = null;
            managers.Connect(_dataPath, false, out failure, ref info, false, false);
            Assert.NotNull(managers.Ixrerio.Database);
            var failed = new List<TableResult>();
            Assert.True(managers.CreateAllTables(failed, new List<Table>(), null, true, true),
                string.Join("; ", failed.ConvertAll(f => f.ToString())));
            info = null;
            Assert.True(managers.Connect(_dataPath, false, out failure, ref info, false, false), info);
            file = Path.Combine(databaseFolder, "ixrerio.db3");
            return managers;
        }

        private static string ReadScalar(string file, string sql)
        {
            using (var connection = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                using (var command = new Mono.Data.Sqlite.SqliteCommand(sql, connection))
                    return Convert.ToString(command.ExecuteScalar());
            }
        }

        [Fact]
        public void AnEstimateRecordIsWrittenAndReadBack()
        {
            string file;
            Xm8Tables tables = NewDatabase(out file).Ixrerio;
            // The program sets the instance on the tables set, which sets up the opened tables.
            tables.Instance = 3;
            Estimate estimates = tables.EstimateTable;

            bool alreadyExists;
            Assert.True(estimates.AddIfNotExist("00", "SMITH-ROOF", "ADJ1", out alreadyExists));
            Assert.False(alreadyExists);
            Assert.True(estimates.Exists("00", "SMITH-ROOF"));

            var rec = new EstimateRecord
            {
                Profile = "00",
                Name = "SMITH-ROOF",
                User = "ADJ1",
                Description = "Hail damage, north slope",
                GrandTotal = 1234.5,
            };
            Assert.True(estimates.UpdateRec("00", "SMITH-ROOF", rec));

            EstimateRecord read;
            Assert.True(estimates.Get("00", "SMITH-ROOF", out read));
            Assert.Equal("SMITH-ROOF", read.Name);
            Assert.Equal("ADJ1", read.User);
            Assert.Equal("Hail damage, north slope", read.Description);
            Assert.Equal(1234.5, read.GrandTotal);
            // The row is in the SQLite file under the instance.
            Assert.Equal("Hail damage, north slope", ReadScalar(file, "select description from estimates where instance = 3 and name = 'SMITH-ROOF'"));
        }

        /// <summary>
        /// The custom form templates (IXm8Tables.CustomForms, as 142's forms view models and 117's AddFormsModel reach
        /// them): each form's lists say which profiles and platforms it is for (or, excluding, not for). The form
        /// documents are given as raw bytes (CustomFormRecord.SetXml compresses, which the Xceed licence check refuses).
        /// </summary>
        [Fact]
        public void ACustomFormIsListedForTheProfilesAndPlatformsItIsFor()
        {
            string file;
            IXm8Tables tables = NewDatabase(out file).Ixrerio;
            ICustomForms forms = tables.CustomForms;

            // A form for profile XM on the desktop only, and one for every profile but 00.
            var roof = new CustomFormRecord { Name = "ROOF", Description = "Roof inspection", ProfilesExcludes = false, PlatformsExcludes = false, DocBytes = new byte[] { 1, 2, 3 } };
            roof.Profiles.Add("XM");
            roof.Platforms.Add(Jalterel.Core.Project.Platform.Desktop);
            var water = new CustomFormRecord { Name = "WATER", Description = "Water mitigation" };
            water.Profiles.Add("00");
            Assert.True(forms.Add(roof));
            Assert.True(forms.Add(water));

            Assert.Equal(new[] { "ROOF", "WATER" }, forms.GetSelectionItems("XM", null, null, null, Jalterel.Core.Project.Platform.Desktop).Select(i => i.Name));
            Assert.Equal(new[] { "WATER" }, forms.GetSelectionItems("XM", null, null, null, Jalterel.Core.Project.Platform.MobileAndroid).Select(i => i.Name));
            Assert.Equal(0, forms.Count("00", null, null, null, Jalterel.Core.Project.Platform.Desktop, 1));

            CustomFormRecord read;
            Assert.True(forms.Get("ROOF", out read));
            Assert.Equal("Roof inspection", read.Description);
            Assert.Equal(new byte[] { 1, 2, 3 }, read.DocBytes);
            Assert.True(read.Profiles.Contains("XM"));
            Assert.False(forms.Get("FENCE", out read));
        }

        /// <summary>
        /// A user's data in the product database (UserProfileData, keyed by instance, profile and
        /// user), written and read as raw bytes: the document forms compress through the Xceed
        /// licence check, which refuses here (so does Core.Db.Tables' User table, whose rows
        /// hold a compressed UserDoc).
        /// </summary>
        [Fact]
        public void AUsersDataIsWrittenAndReadBack()
        {
            string file;
            Xm8Tables tables = NewDatabase(out file).Ixrerio;
            tables.Instance = 3;
            tables.SetProfile("00");
            UserProfileData userData = tables.UserProfileDataTable;

            var bytes = new byte[] { 1, 2, 3, 4 };
            Assert.True(userData.Add("ADJ1", UserProfileDataType.UserSettings, "", "Ann Adjuster", bytes));
            Assert.True(userData.Exists("ADJ1", UserProfileDataType.UserSettings, ""));
            Assert.Equal(new List<string> { "ADJ1" }, userData.GetUsers(UserProfileDataType.UserSettings));

            string desc;
            byte[] read;
            Assert.True(userData.Get("ADJ1", UserProfileDataType.UserSettings, "", out desc, out read));
            Assert.Equal("Ann Adjuster", desc);
            Assert.Equal(bytes, read);
            // Another profile sees no data for the user.
            tables.SetProfile("01");
            Assert.False(userData.Exists("ADJ1", UserProfileDataType.UserSettings, ""));
        }
    }
}
