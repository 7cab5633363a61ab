/*
 * Exercises Core.Db.Database on SQLite where blob columns live in files. Docs builds tables whose
 * layout varies by name, by a required note or by an id-only form. DocTables hands out whatever
 * tables the test has put in its list. Connect saves and reloads the settings and creates the
 * empty database, and NewBlobTables adds the tables plus one shared BlobFiles table. The tests
 * cover a layout difference found by CreateAllTables, long text, a failed column change and a
 * blob-only copy between tables. The last test drives the assembly list model with a stub state
 * object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ProjPLShared.Model;
using Xunit;
using Index = Core.Db.Database.Index;

namespace Ixrerio.Tests
{
    /// <summary>Core.Db.Database on SQLite (blobs in files tracked by Core.Db.Tables' blob_files), and 057's assembly list.</summary>
    public class DbDatabaseMendsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder, config and
        /// database.
        /// </summary>
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "DbDatabaseMendsTests-" + Guid.NewGuid().ToString("N"));

        public DbDatabaseMendsTests() => TestRun.SetDataPathIfUnset(); // the blob files go below the data folder

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>Rows with an id, a note and a document stored as a file; an older version had only the id.</summary>
        private sealed class Docs : Table
        {
            /// <summary>
            /// Column positions in the full layout. The old layout keeps only Id.
            /// </summary>
            public const int Id = 0, Note = 1, Doc = 2;
            private readonly TableManager _manager;

            private static TableLayout NewLayout(string name, bool noteRequired, bool old)
            {
                var columns = new[]
                {
                    new Column("id", Column.DataTypeEnum.Integer, false, 0, 0, false, true, null, StringCaseEnum.Unknown),
                    new Column("note", Column.DataTypeEnum.String, !noteRequired, -1, 0, false, true, null, StringCaseEnum.Unknown),
                    Column.BlobColumn("doc", true, -1, ".bin", false),
                };
                // Naming the index after the table keeps the index names distinct when two tables
                // share one database.
                return new TableLayout(name, old ? new[] { columns[Id] } : columns, new[] { new Index(name + "_i0", new[] { columns[Id] }, true, true) });
            }

            /// <summary>
            /// The defaults give the current layout with an optional note.
            /// </summary>
            public Docs(TableManager manager, string name, bool noteRequired = false, bool old = false)
                : base(NewLayout(name, noteRequired, old), null, null) => _manager = manager;

            private Docs(Docs table) : base(table) => _manager = table._manager;

            public override ITable ConstructCopy() => new Docs(this);

            public override TableManager Manager => _manager;

            /// <summary>Writes a row as the table parts do, cutting the note to its column's width.</summary>
            public bool Add(int id, string note, byte[] doc) =>
                Insert(new[] { new ColumnValue(Id, id), new ColumnValue(Note, TruncateIfNeeded(note, Note)), new ColumnValue(Doc, doc) });

            public byte[] ReadDoc(int id)
            {
                DataRowCollection rows;
                // Reads the row with the given id; rows[0] throws if no row matches.
                Assert.True(GetDataRows(new[] { Id, Doc }, new WhereConditions(new WhereCondition(Id, id)), null, out rows));
                return GetColumnAsBlob(Doc, rows[0]);
            }
        }

        private sealed class DocTables : TableManager
        {
            /// <summary>
            /// Tests fill this list before creating tables, and may clear or refill it later.
            /// </summary>
            public readonly List<Table> Tables = new List<Table>();

            public DocTables() : base("Docs") { }

            /// <summary>
            /// Returns a copy of the list as it is at each call, so a refilled list takes effect on
            /// the next CreateAllTables.
            /// </summary>
            protected override List<Table> InitTableArray(string[] subset, bool onlyOpenedTables) => new List<Table>(Tables);
        }

        /// <summary>Connects with the settings saved in core/config.xml and makes the (empty) database.</summary>
        private TableManagerCollection Connect(DocTables tables)
        {
            Directory.CreateDirectory(Path.Combine(_dataPath, "core"));
            string reason;
            // Server is the data folder itself, so the database file sits directly in it.
            Assert.True(new Settings(_dataPath, false) { Driver = DriverEnum.SQLite, Server = _dataPath, Database = "ixrerio", Owner = "", User = "", Password = Server.Encrypt("") }.SaveToXml(out reason), reason);
            var settings = new Settings(_dataPath, false);
            Assert.True(settings.LoadFromXml());
            var collection = new TableManagerCollection(new TableManager[] { tables });
            TableManager.ConnectFailureEnum failure;
            string info = null;
            // The result is ignored: the database does not exist yet, and Create follows.
            collection.Connect(settings, out failure, ref info, null, false, false);
            Assert.True(tables.Database.Create());
            return collection;
        }

        /// <summary>New tables whose blobs go to files, tracked in one blob_files table.</summary>
        private Docs[] NewBlobTables(params string[] names)
        {
            var tables = new DocTables();
            foreach (string name in names)
                tables.Tables.Add(new Docs(tables, name));
            Assert.True(Connect(tables).CreateAllTables(new List<TableResult>(), new List<Table>(), null, true, true));
            var blobFiles = new BlobFiles(tables.Database, null, null);
            // The BlobFiles table is created after the other tables and shared by all of them.
            Assert.True(blobFiles.Create());
            // BlobFiles is set on each table before it is returned, so every Docs table stores its
            // blobs through the same tracker.
            return Array.ConvertAll(tables.Tables.ToArray(), table => { table.BlobFiles = blobFiles; return (Docs)table; });
        }

        [Fact]
        public void CreateAllTablesStoppedAtALayoutDifferenceLeavesTheNextRunRight()
        {
            var tables = new DocTables();
            // The first run creates docs in the old, id-only layout.
            tables.Tables.Add(new Docs(tables, "docs", old: true));
            TableManagerCollection collection = Connect(tables);
            Assert.True(collection.CreateAllTables(new List<TableResult>(), new List<Table>(), null, true, true));

            tables.Tables.Clear();
            var docs = new Docs(tables, "docs");
            // docs now has the full layout, and drafts is new.
            tables.Tables.AddRange(new Table[] { docs, new Docs(tables, "drafts") });
            var diffLayout = new List<Table>();
            Assert.False(collection.CreateAllTables(new List<TableResult>(), diffLayout, null, true, true));
            // Only docs is reported as a layout difference; drafts, which does not exist yet, is
            // not.
            Assert.Equal(new Table[] { docs }, diffLayout);

            // The old database is given up: dropped, made anew and given its tables.
            Assert.True(collection.DropAllDatabases(false, new List<Core.Db.Database.Database>(), null, true));
            Assert.True(tables.Database.Create());
            diffLayout.Clear();
            // After the database is made anew, both tables are created with no differences, and an
            // insert into the full layout succeeds.
            Assert.True(collection.CreateAllTables(new List<TableResult>(), diffLayout, null, true, true));
            Assert.Empty(diffLayout);
            Assert.True(docs.Add(1, "first", null));
        }

        [Fact]
        public void UnlimitedTextIsWrittenWhole()
        {
            Docs docs = NewBlobTables("docs")[0];
            // A 300-character note. The note column's width of -1 must keep it whole through Add's
            // truncation.
            string note = new string('n', 300);
            Assert.True(docs.Add(1, note, null));

            DataRowCollection rows;
            Assert.True(docs.GetDataRows(new[] { Docs.Id, Docs.Note }, null, null, out rows));
            Assert.Equal(note, docs.GetColumnAsString(Docs.Note, rows[0]));
        }

        [Fact]
        public void FailedSqliteColumnChangeKeepsTheStoredBlobs()
        {
            Docs docs = NewBlobTables("docs")[0];
            // The row has no note but a 3-byte document.
            Assert.True(docs.Add(1, null, new byte[] { 1, 2, 3 }));

            // The note becomes required, but the stored row has none: the rebuilt table cannot take
            // the rows and the change is undone.
            var required = new Docs(docs.Manager, "docs", noteRequired: true) { BlobFiles = docs.BlobFiles };
            string reason;
            Assert.False(required.AlterColumn(Docs.Note, out reason));
            // The stored document still reads back byte for byte.
            Assert.Equal(new byte[] { 1, 2, 3 }, docs.ReadDoc(1));
        }

        [Fact]
        public void BlobOnlyUpdateFromAnotherTableCountsItsRow()
        {
            Docs[] tables = NewBlobTables("docs", "drafts");
            Assert.True(tables[1].Add(1, "draft", new byte[] { 9, 8, 7 }));
            // drafts holds document 9, 8, 7 and docs holds 1 under the same id.
            Assert.True(tables[0].Add(1, "doc", new byte[] { 1 }));

            // Only the file-stored document is taken over: the files are copied and no SQL runs.
            var key = new[] { new ColumnValue(Docs.Id, 1) };
            // The column map names only Doc, and no extra values are set. The data flows from
            // drafts into docs, and the result counts the one matched row.
            Assert.Equal(1, tables[0].UpdateColumnsFromTable(tables[1], tables[0], key, new ColumnValue[0], key, new ColumnMap { { Docs.Doc, Docs.Doc } }));
            Assert.Equal(new byte[] { 9, 8, 7 }, tables[0].ReadDoc(1));
        }

        [Fact]
        public void AssemblyWhoseComponentChangedIsUpdatedAgainAndDeleted()
        {
            var container = new TransferContainerDoc();
            // The values Add returns are used as the assembly's component ids.
            int carpenter = container.Components.LaborComponents.Add(new TransferLaborComponentDoc { Code = "CARP", Desc = "Carpenter" });
            int electrician = container.Components.LaborComponents.Add(new TransferLaborComponentDoc { Code = "ELEC", Desc = "Electrician" });
            TransferItemActivityDoc activity = container.Item.ItemActivities.CreateNewActivity("R&R");
            TransferItemAssemblyDoc assembly = activity.ItemAssemblies.CreateNewAssembly();
            assembly.CmpID = carpenter;
            var translator = new Ixrerio.Interface.ITables.Translator(new Core.Interface.ITables.Translator((Core.Interface.ITables.IGlobalData)null));
            // The stub state answers only the Translator getter with the translator; every other
            // member returns null.
            var model = new AssemblyItemsModel(EstimateSyncQueueTests.Stand<IXm8State>.Make((m, args) => m.Name == "get_Translator" ? translator : null), activity, container.Item);

            // The list's view reports the row selected; the item activity screen then changes the
            // component, then the yield.
            model.GetSelectedRows = () => new List<Core.Data.SmartListRow> { model.ListData[0] };
            model.RowSelectionChanged();
            assembly.CmpID = electrician;
            // UpdateSelectedRow runs after each change, first the component and then the yield, as
            // the activity screen does.
            model.UpdateSelectedRow(assembly);
            assembly.DirectYield = 2;
            model.UpdateSelectedRow(assembly);
            // The selected row's code now follows the new component's code.
            Assert.Equal("LELEC", model.GetSelectedRowCode());

            // Deleting by that code removes both the list row and the assembly from the activity.
            model.DeleteSelectedCode(model.GetSelectedRowCode());
            Assert.Equal(0, model.TotalRowCount);
            Assert.Equal(0, activity.ItemAssemblies.Count);
        }
    }
}
