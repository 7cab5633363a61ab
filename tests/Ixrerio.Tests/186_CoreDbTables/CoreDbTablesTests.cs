/*
 * Each test gets its own SQLite database in a temporary folder. NewDatabase saves the driver
 * settings to XML and loads them back, then confirms that the first connect fails on the missing
 * database. It creates the database and every core table, and connects again. The tests then work
 * through the CoreTables it returns, on the Lists, BlobFiles, SketchSymbols and ReportTemplate
 * tables, and some open the SQLite file through a second connection to check what a table wrote or
 * to change a stored row. Dispose removes the whole folder after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.Db.Tables on Core.Db.Database's SQLite driver, joined as the program joins it: a
    /// CoreTableManagers over CoreTables (built on its SharedTables) connects with the database
    /// settings (driver SQLite, a folder on this machine) that Core.Sys.Settings keeps in
    /// core/config.xml, the database and the core tables are created, and the rows go through the
    /// tables' own methods. (The shared tables are not created here: SharedTables opens its Config
    /// table, whose stored version comes from Core.Data's build list, which ships with no entry.)
    /// </summary>
    public class CoreDbTablesTests : IDisposable
    {
        /// <summary>
        /// Each test class instance gets a fresh folder name, and xUnit builds one instance per
        /// test, so no two tests share a database file; Dispose deletes the folder with all its
        /// contents.
        /// </summary>
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "CoreDbTablesTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The check lets Dispose pass quietly when a test failed before the folder was
            // created.
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>New SQLite database with every table of CoreTables created.</summary>
        private CoreTables NewDatabase(out string file)
        {
            // The program sets its data path at start-up (blob file directories are stored
            // relative to it).
            TestRun.SetDataPathIfUnset();
            string databaseFolder = Path.Combine(_dataPath, "db");
            Directory.CreateDirectory(databaseFolder);
            Directory.CreateDirectory(Path.Combine(_dataPath, "core"));
            // The settings are written by one object and read by a new one, so the connects below
            // use what core/config.xml holds rather than values still in memory.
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
            // SaveToXml reports why it failed through reason, which becomes the assertion message.
            Assert.True(saved.SaveToXml(out reason), reason);
            var settings = new Settings(_dataPath, false);
            Assert.True(settings.LoadFromXml());

            var managers = new CoreTableManagers(new CoreTables(new SharedTables()));
            TableManager.ConnectFailureEnum failure;
            string info = null;
            // No database file yet: the connect names the database that is missing.
            Assert.False(managers.Connect(settings, out failure, ref info, null, false, false));
            Assert.Equal(TableManager.ConnectFailureEnum.DatabaseDoesntExist, failure);
            // Creating the database makes the SQLite file; CreateAllTables then builds each table
            // of CoreTables and collects any table it could not make into failed, whose entries
            // are joined into the assertion message.
            Assert.True(managers.Core.Database.Create());
            var failed = new List<TableResult>();
            Assert.True(managers.CreateAllTables(failed, new List<Table>(), null, true, true),
                string.Join("; ", failed.ConvertAll(f => f.ToString())));
            // Both the return value and the failure list must show success.
            Assert.Empty(failed);
            // info is passed by ref and may still hold text from the failed first connect, so it
            // is cleared to let the second connect's own message reach the assertion.
            info = null;
            Assert.True(managers.Connect(settings, out failure, ref info, null, false, false), info);
            // The test expects the SQLite file to be named after the Database setting with a .db3
            // extension inside the Server folder, so db/ixrerio.db3 here.
            file = Path.Combine(databaseFolder, "ixrerio.db3");
            return managers.Core;
        }

        /// <summary>
        /// Opens a second, independent connection to the SQLite file and returns the first column
        /// of the first row as text; Convert.ToString turns a null result into an empty string, so
        /// a missing row reads as "".
        /// </summary>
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
        public void TablesAreCreatedAndAListItemIsWrittenFoundByKeyAndUpdated()
        {
            string file;
            CoreTables core = NewDatabase(out file);
            // Every table from GetAllTables must exist in the database, and a failure names the
            // missing table by its database name.
            foreach (ITable table in core.GetAllTables())
                Assert.True(((Table)table).Exists(), ((Table)table).GetName(NameStyleEnum.Database));

            // Instance scopes the rows the Lists table writes and reads; the raw query below
            // filters on instance = 7 to show the value reaches the stored row.
            core.Instance = 7;
            Lists lists = core.ListsTable;
            lists.Type = ListsType.ContactGroup;
            Assert.True(lists.AddItem("VEND", "Vendors"));
            Assert.True(lists.ItemExists("VEND"));
            Assert.Equal("Vendors", lists.GetDescription("VEND"));

            // UpdateItem takes the old code, the new code and the description; giving the same
            // code twice changes only the description.
            Assert.True(lists.UpdateItem("VEND", "VEND", "Trade vendors"));
            Assert.Equal("Trade vendors", lists.GetDescription("VEND"));
            // The row is in the SQLite file under the instance.
            Assert.Equal("Trade vendors", ReadScalar(file, "select description from lists where instance = 7 and code = 'VEND'"));
        }

        [Fact]
        public void AListTypesProtectedCodesAreNotDeleted()
        {
            string file;
            Lists lists = NewDatabase(out file).ListsTable;
            lists.Type = ListsType.AddressType;
            Assert.True(lists.AddItem("Billing", "Billing address"));
            Assert.True(lists.AddItem("Cabin", "Cabin address"));

            // Of the two codes added under AddressType, Billing is protected and Cabin is not, so
            // only Cabin's delete succeeds and GetItems is left with Billing alone.
            Assert.True(lists.IsNonDeletable("Billing"));
            Assert.False(lists.DeleteItem("Billing"));
            Assert.True(lists.DeleteItem("Cabin"));
            Assert.Equal(new[] { "Billing" }, lists.GetItems());
        }

        [Fact]
        public void BlobFileLookupByNameAlsoFindsTheFilesUnderIt()
        {
            string file;
            BlobFiles blobFiles = NewDatabase(out file).BlobFilesTable;
            // The names sit around the lookup's edge: est.1.doc extends est.1 after a dot, while
            // est.10 begins with est.1 but has no dot after it.
            foreach (string name in new[] { "est.1", "est.1.doc", "est.10" })
                Assert.True(blobFiles.Add(new BlobFileRecord { File = name, Directory = "/data/blobs", IsCurrent = true, LastModified = new XWDateTime(true) }));

            // With the last argument true the lookup returns est.1 and est.1.doc but not est.10,
            // so a longer name matches only where a dot follows the given name; with false, as
            // checked below, only the exact name comes back.
            List<BlobFileRecord> found = blobFiles.GetRecs(false, new List<string> { "est.1" }, true);
            List<string> names = found.ConvertAll(r => r.File);
            // Sorted so the assertion does not depend on the order the rows come back in.
            names.Sort(StringComparer.Ordinal);
            Assert.Equal(new[] { "est.1", "est.1.doc" }, names);
            Assert.Single(blobFiles.GetRecs(false, new List<string> { "est.1" }, false));
        }

        [Fact]
        public void ClearingTheCurrentFlagKeepsItOnTheGivenPriorityOnly()
        {
            string file;
            BlobFiles blobFiles = NewDatabase(out file).BlobFilesTable;
            // Three records for the same file, one for each priority from 0 to 2, each marked
            // current and kept in its own directory.
            for (int priority = 0; priority < 3; priority++)
                Assert.True(blobFiles.Add(new BlobFileRecord { File = "pl.zip", Priority = priority, Directory = "/data/p" + priority, IsCurrent = true, LastModified = new XWDateTime(true) }));

            // ClearCurrent clears the flag on every priority of pl.zip except the one given, so
            // only priority 1 stays current.
            Assert.True(blobFiles.ClearCurrent("pl.zip", 1));
            BlobFileRecord rec;
            for (int priority = 0; priority < 3; priority++)
            {
                Assert.True(blobFiles.Get(false, "pl.zip", priority, out rec));
                Assert.Equal(priority == 1, rec.IsCurrent);
            }
        }

        [Fact]
        public void MovingABlobFileRecordToTheTopPriorityPutsTheOldTopSecond()
        {
            string file;
            BlobFiles blobFiles = NewDatabase(out file).BlobFilesTable;
            for (int priority = 0; priority < 2; priority++)
                Assert.True(blobFiles.Add(new BlobFileRecord { File = "pl.zip", Priority = priority, Directory = "/data/p" + priority, IsCurrent = true, LastModified = new XWDateTime(true) }));

            // The two records are p0 at priority 0 and p1 at priority 1; moving priority 1 to the
            // top swaps them, so the old top record is then found at priority 1.
            Assert.True(blobFiles.MoveToTopPriority(false, "pl.zip", 1));
            BlobFileRecord rec;
            Assert.True(blobFiles.Get(false, "pl.zip", 0, out rec));
            Assert.EndsWith("p1", rec.Directory);
            Assert.True(blobFiles.Get(false, "pl.zip", 1, out rec));
            Assert.EndsWith("p0", rec.Directory);
        }

        [Fact]
        public void SketchSymbolsOfTwoInstancesAreReadAndDeletedTogether()
        {
            string file;
            SketchSymbols symbols = NewDatabase(out file).SketchSymbolsTable;
            // Keys are (Instance, ID): two symbols under instance 1 and one under instance 2.
            foreach (var key in new[] { new SketchSymbolKey(1, 5), new SketchSymbolKey(1, 7), new SketchSymbolKey(2, 3) })
                Assert.True(symbols.Add(new SketchSymbolRecord { Instance = key.Instance, ID = key.ID, Name = "Symbol " + key.ID, Thumbnail = new byte[] { 1 } }));

            // The key list spans both instances, so GetBytes and Delete must handle a mixed set;
            // (1, 7) is left out and must survive.
            var keys = new List<SketchSymbolKey> { new SketchSymbolKey(1, 5), new SketchSymbolKey(2, 3) };
            Assert.Equal(2, symbols.GetBytes(keys, true).Count);
            Assert.True(symbols.Delete(keys));
            SketchSymbolRecord rec;
            Assert.False(symbols.Get(new SketchSymbolKey(1, 5), out rec));
            Assert.False(symbols.Get(new SketchSymbolKey(2, 3), out rec));
            Assert.True(symbols.Get(new SketchSymbolKey(1, 7), out rec));
        }

        [Fact]
        public void ATemplateWhoseProfileListHasNoLeadingCommaIsShownForItsFirstProfile()
        {
            string file;
            CoreTables core = NewDatabase(out file);
            ReportTemplate templates = core.ReportTemplateTable;
            var rec = new ReportTemplateRec { DocRec = new ReportTemplateDocRec() };
            rec.Name = "Invoice";
            // SetProfilesString stores the list with a leading and a trailing comma.
            rec.SetProfilesString(",AB,CD,");
            string reason = null;
            Assert.True(templates.UpdateOrAdd(rec, ref reason), reason);
            // A list written by CreateProfilesString (an older layout's data) has no leading comma.
            using (var connection = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                using (var command = new Mono.Data.Sqlite.SqliteCommand("update rpttmps set profiles = 'AB,CD,'", connection))
                    Assert.Equal(1, command.ExecuteNonQuery());
            }

            // The lookup by profile AB must still find Invoice, so the match works whether or not
            // a comma comes before the first profile.
            List<ReportTemplateSelectionItem> items = templates.GetSelectionItems(null, "AB", null);
            Assert.NotNull(items);
            Assert.Equal(new[] { "Invoice" }, items.ConvertAll(i => i.Name));
        }
    }
}
