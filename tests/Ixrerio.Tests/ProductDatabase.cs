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
    /// A new SQLite product database in a data folder, as the program opens one: the data path's settings name it, the
    /// shared tables (installed profiles among them) connect first, as the program's DbConnect28 does, and live in the
    /// same database; every table of both is created.
    /// </summary>
    internal static class ProductDatabase
    {
        /// <summary>The database is named apart per test class: the shared tables' caches are kept per name and instance.</summary>
        public static Xm8TableManagers Create(string dataPath, string database)
        {
            TestRun.SetDataPathIfUnset();
            string databaseFolder = Path.Combine(dataPath, "db");
            Directory.CreateDirectory(databaseFolder);
            Directory.CreateDirectory(Path.Combine(dataPath, "core"));
            // The data path is set once a run, by the first test: its folder may be gone with that test.
            Directory.CreateDirectory(Path.Combine(Core.Data.Paths.GetDataPath(), "core"));
            var saved = new Settings(dataPath, false)
            {
                Driver = DriverEnum.SQLite, Server = databaseFolder, Database = database,
                Owner = "", User = "", Password = Server.Encrypt(""),
            };
            string reason;
            Assert.True(saved.SaveToXml(out reason), reason);
            var shared = new SharedTableManagers(new SharedTables());
            var managers = new Xm8TableManagers(new Xm8Tables(new CoreTables(shared.Shared)));
            TableManager.ConnectFailureEnum failure;
            string info = null;
            managers.Connect(dataPath, false, out failure, ref info, false, false);
            Assert.True(managers.Core.Database.Create());
            var failed = new List<TableResult>();
            foreach (TableManagerCollection collection in new TableManagerCollection[] { shared, managers })
            {
                info = null;
                Assert.True(collection.Connect(dataPath, false, out failure, ref info, false, false), info);
                Assert.True(collection.CreateAllTables(failed, new List<Table>(), null, true, true),
                    string.Join("; ", failed.ConvertAll(f => f.ToString())));
            }
            return managers;
        }

        /// <summary>The program's state over a new product database, on instance 3 and profile 00.</summary>
        public static Xm8State State(string dataPath, string database)
        {
            Xm8Tables tables = Create(dataPath, database).Ixrerio;
            tables.Instance = 3;
            tables.SetProfile("00");
            return new Xm8State(tables);
        }
    }
}
