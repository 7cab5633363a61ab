/*
 * Exercises Core.Db.Database on SQLite, each test inside its own temporary data folder that
 * Dispose deletes. A small Table subclass and its TableManager define one contacts table.
 * SaveSqliteSettings writes the config file, and every test then loads it into a fresh Settings
 * object before connecting. The main test walks the order the library needs: a connect that fails
 * on the missing database, creation of the database file and tables, a second connect, then
 * inserts, reads, an update and a check through a raw SQLite connection. The other tests repeat
 * that setup through NewContacts and cover a duplicate key, OR simplification and XML export.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;
using Xunit;
using Index = Core.Db.Database.Index;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.Db.Database on its own SQLite driver (Mono.Data.Sqlite), the way the program reaches it:
    /// the database settings (driver SQLite, a folder on this machine, a database name) are written
    /// to and read from core/config.xml under the data path by Core.Sys.Settings, a
    /// TableManagerCollection connects with them (Server, then Database), the database and its
    /// tables are created, and the rows go through the Table class.
    /// </summary>
    public class CoreDbDatabaseTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder and
        /// database file.
        /// </summary>
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "CoreDbDatabaseTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // A recursive delete removes the config file, the database file and any exports
            // together.
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>A table as the table parts declare theirs: columns, a primary index, a name.</summary>
        private sealed class Contacts : Table
        {
            /// <summary>
            /// Column positions, matching the order of the columns array in NewLayout. They serve
            /// as column indexes in ColumnValue, OrderBy, WhereCondition and the GetColumn calls.
            /// </summary>
            public const int Id = 0, Name = 1, City = 2, LastUpdated = 3;
            private readonly TableManager _manager;

            private static TableLayout NewLayout()
            {
                var columns = new[]
                {
                    new Column("id", Column.DataTypeEnum.Integer, false, 0, 0, false, true, null, StringCaseEnum.Unknown),
                    new Column("name", Column.DataTypeEnum.String, false, 64, 0, false, true, null, StringCaseEnum.Unknown),
                    new Column("city", Column.DataTypeEnum.String, true, 64, 0, false, true, null, StringCaseEnum.Unknown),
                    Column.LastUpdatedColumn("last_updated"),
                };
                // The only index covers id alone. It is the key that makes the second insert in
                // InsertOfAnExistingKeyFailsAndSaysSo fail.
                var indexes = new[] { new Index("i0", new[] { columns[Id] }, true, true) };
                return new TableLayout("contacts", columns, indexes);
            }

            public Contacts(TableManager manager) : base(NewLayout(), null, null)
            {
                _manager = manager;
            }

            /// <summary>
            /// The copy constructor carries the manager over, so that ConstructCopy returns a table
            /// tied to the same manager as the original.
            /// </summary>
            private Contacts(Contacts table) : base(table)
            {
                _manager = table._manager;
            }

            public override ITable ConstructCopy() => new Contacts(this);

            public override TableManager Manager => _manager;
        }

        private sealed class ContactTables : TableManager
        {
            public readonly Contacts Contacts;

            public ContactTables() : base("Contacts")
            {
                // The table is built in the constructor, so it exists before the base class asks
                // InitTableArray for it.
                Contacts = new Contacts(this);
            }

            protected override List<Table> InitTableArray(string[] subset, bool onlyOpenedTables)
            {
                // Returns the single table whatever subset or flag is passed.
                return new List<Table> { Contacts };
            }
        }

        /// <summary>Writes the database settings to core/config.xml as the program's setup does.</summary>
        private string SaveSqliteSettings(string databaseFolder)
        {
            // The config file goes under core, and the folder has to exist before SaveToXml writes
            // there.
            Directory.CreateDirectory(Path.Combine(_dataPath, "core"));
            var settings = new Settings(_dataPath, false)
            {
                Driver = DriverEnum.SQLite,
                Server = databaseFolder,
                Database = "ixrerio",
                Owner = "",
                User = "",
                // No password: the stored value is the encrypted empty text, as the setup writes it.
                Password = Server.Encrypt(""),
            };
            string reason;
            // If the save fails, reason becomes the assertion message.
            Assert.True(settings.SaveToXml(out reason), reason);
            return settings.Filename;
        }

        private static Dictionary<int, string> ReadCities(Contacts contacts)
        {
            DataRowCollection rows;
            // Reads id and city for all rows (no where conditions), ordered by id.
            Assert.True(contacts.GetDataRows(new[] { Contacts.Id, Contacts.City }, null, new[] { new OrderBy(Contacts.Id, false) }, out rows));
            var cities = new Dictionary<int, string>();
            foreach (DataRow row in rows)
                cities.Add(contacts.GetColumnAsInteger(Contacts.Id, row), contacts.GetColumnAsString(Contacts.City, row));
            return cities;
        }

        [Fact]
        public void SqliteDatabaseFromSettingsIsCreatedWrittenReadAndChanged()
        {
            string databaseFolder = Path.Combine(_dataPath, "db");
            Directory.CreateDirectory(databaseFolder);
            string configFile = SaveSqliteSettings(databaseFolder);
            Assert.Equal(Path.Combine(_dataPath, "core", "config.xml"), configFile);

            // A fresh Settings object reads the file back, so the connection uses what was stored
            // rather than the object that wrote it.
            var settings = new Settings(_dataPath, false);
            Assert.True(settings.LoadFromXml());
            Assert.Equal(DriverEnum.SQLite, settings.Driver);

            var tables = new ContactTables();
            var collection = new TableManagerCollection(new TableManager[] { tables });
            TableManager.ConnectFailureEnum failure;
            string info = null;

            // No database file yet: the connect names the database that is missing.
            Assert.False(collection.Connect(settings, out failure, ref info, null, false, false));
            Assert.Equal(TableManager.ConnectFailureEnum.DatabaseDoesntExist, failure);
            // The database file is the Database name plus .db3 inside the Server folder:
            // db/ixrerio.db3.
            string file = Path.Combine(databaseFolder, "ixrerio.db3");
            Assert.False(File.Exists(file));

            // After the failed connect the manager still holds a Database object, and Create makes
            // the file from it.
            Assert.True(tables.Database.Create());
            Assert.True(File.Exists(file));
            var failed = new List<TableResult>();
            var diffLayout = new List<Table>();
            // failed collects tables that could not be created, and diffLayout collects tables
            // whose stored layout differs. Both stay empty on a fresh database.
            Assert.True(collection.CreateAllTables(failed, diffLayout, null, true, true));
            Assert.Empty(failed);
            Assert.True(tables.Contacts.Exists());

            info = null;
            // This second connect succeeds now that the database and its tables exist. info gives
            // the reason if it does not.
            Assert.True(collection.Connect(settings, out failure, ref info, null, false, false), info);
            Contacts contacts = tables.Contacts;

            Assert.True(contacts.Insert(new[] { new ColumnValue(Contacts.Id, 1), new ColumnValue(Contacts.Name, "Ann Lee"), new ColumnValue(Contacts.City, "Provo") }));
            Assert.True(contacts.Insert(new[] { new ColumnValue(Contacts.Id, 2), new ColumnValue(Contacts.Name, "Bo Smith"), new ColumnValue(Contacts.City, "Orem") }));
            // With no where conditions and -1 as the second argument, Count covers every row: 2.
            Assert.Equal(2, contacts.Count(null, -1));
            Assert.Equal(new Dictionary<int, string> { { 1, "Provo" }, { 2, "Orem" } }, ReadCities(contacts));

            var whereBo = new WhereConditions(new WhereCondition(Contacts.Id, 2));
            // Update returns the number of rows it changed, 1 here, because only id 2 matches.
            Assert.Equal(1, contacts.Update(new[] { new ColumnValue(Contacts.City, "Lehi") }, whereBo));
            Assert.Equal(new Dictionary<int, string> { { 1, "Provo" }, { 2, "Lehi" } }, ReadCities(contacts));

            // The rows live in the SQLite file itself, as a second reader sees them.
            using (var connection = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                using (var command = new Mono.Data.Sqlite.SqliteCommand("select city from contacts where id = 2", connection))
                    Assert.Equal("Lehi", command.ExecuteScalar());
            }
        }

        [Fact]
        public void InsertOfAnExistingKeyFailsAndSaysSo()
        {
            Contacts contacts = NewContacts();

            // The same values are inserted twice, both times with id 7.
            var row = new[] { new ColumnValue(Contacts.Id, 7), new ColumnValue(Contacts.Name, "Cy Ray") };
            Assert.True(contacts.Insert(row));
            bool alreadyExists = false;
            string reason = null;
            // This overload reports the failure through its ref arguments. The test checks only
            // that a reason is given.
            Assert.False(contacts.Insert(row, ref alreadyExists, ref reason));
            Assert.False(string.IsNullOrEmpty(reason));
            // The failed insert adds nothing: one row remains.
            Assert.Equal(1, contacts.Count(null, -1));
        }

        /// <summary>A connected SQLite database with the contacts table created.</summary>
        private Contacts NewContacts()
        {
            string databaseFolder = Path.Combine(_dataPath, "db");
            Directory.CreateDirectory(databaseFolder);
            SaveSqliteSettings(databaseFolder);
            var settings = new Settings(_dataPath, false);
            Assert.True(settings.LoadFromXml());
            var tables = new ContactTables();
            var collection = new TableManagerCollection(new TableManager[] { tables });
            TableManager.ConnectFailureEnum failure;
            string info = null;
            // The result is ignored because the first connect fails on the missing database, yet
            // it leaves tables.Database ready for Create.
            collection.Connect(settings, out failure, ref info, null, false, false);
            Assert.True(tables.Database.Create());
            Assert.True(collection.CreateAllTables(new List<TableResult>(), new List<Table>(), null, true, true));
            return tables.Contacts;
        }

        [Fact]
        public void SimplifyingAnOrOfTwoRangesKeepsBothRanges()
        {
            Contacts contacts = NewContacts();
            foreach (int id in new[] { 1, 2, 3 })
                Assert.True(contacts.Insert(new[] { new ColumnValue(Contacts.Id, id), new ColumnValue(Contacts.Name, "Name " + id) }));

            // id < 2 or id > 2: every contact but 2.
            var where = new WhereConditions(new WhereCondition(Contacts.Id, WhereCondition.CompareTypeEnum.LessThan, 2));
            where.Or(new WhereCondition(Contacts.Id, WhereCondition.CompareTypeEnum.GreaterThan, 2));
            // Simplify must keep both ranges: ids 1 and 3 match, so the count is 2.
            Assert.Equal(2, contacts.Count(where.Simplify(), -1));
        }

        [Fact]
        public void OverwriteExportOfColumnsWithoutTheKeyWritesItsFiles()
        {
            Contacts contacts = NewContacts();
            Assert.True(contacts.Insert(new[] { new ColumnValue(Contacts.Id, 1), new ColumnValue(Contacts.Name, "Ann Lee"), new ColumnValue(Contacts.City, "Provo") }));
            string exportFolder = Path.Combine(_dataPath, "export");
            Directory.CreateDirectory(exportFolder);

            var files = new List<string>();
            string reason;
            // The exported column list leaves out id, the key column.
            var options = new ExportOptions(true, true, false, new[] { Contacts.Name, Contacts.City });
            Assert.True(contacts.WriteToXml(exportFolder, ExportStyleEnum.Xml, null, options, files, out reason), reason);
            // Even without the key column in the list, the export writes both contacts_keys.xml
            // and contacts_data.xml.
            Assert.True(File.Exists(Path.Combine(exportFolder, "contacts_keys.xml")));
            Assert.True(File.Exists(Path.Combine(exportFolder, "contacts_data.xml")));
        }
    }
}
